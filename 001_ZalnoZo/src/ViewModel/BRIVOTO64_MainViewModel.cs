/*
 * Main window view model that ties the shared ViewModelUpdateController singleton to the toolbar
 * and the navigation tree. The constructor registers itself as the controller's main view model,
 * creates the toolbar for the current user and stores the ELM card limit in Globals. Selection
 * flows through CurrentTabController: its setter stores the chosen TreeNodeViewModel in the
 * controller, logs name changes and raises change notifications for the content and both command
 * lists, while its getter returns that node's cached content view. Commands, TabControllers and
 * CloseCommand are created lazily on first read, and CloseCommand raises RequestClose.
 */
using System;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Windows.Input;
using ZalnoZo.Data;
using System.Windows;
using ZalnoZo.Controller;
using ZalnoZo.Model;
using ZalnoZo.Helpers;

using System.IO;
using ZalnoZo.DataAccess;
using Microsoft.Windows.Themes;

namespace ZalnoZo.ViewModel
{
    public class BRIVOTO64_MainViewModel : WorkspaceViewModel
    {
        #region Private Attribute

        private XMLProjectdataManager _tallavelProjektmanager;
        private ReadOnlyCollection<CommandViewModel> _commands;
        private ObservableCollection<WorkspaceViewModel> _workspaceTabControllers;
        private VABusController _BRIVOTOController;
        private RelayCommand _closeCommand;
        private ClassicBorderDecorator borderdecorator = new ClassicBorderDecorator();
        #endregion // Fields

        private ViewModelUpdateController _Controller = ViewModelUpdateController.Instance;

        #region Constructors

        public BRIVOTO64_MainViewModel(string customerDataFile)
        {
            // This registers with the shared controller before the toolbar is built, so the
            // toolbar is created for BRIVOTO64LifeCircleManager's current user.
            _Controller.Mainviewmodel = this;
            _Controller.Toolbar = new ToolBarViewModel(BRIVOTO64LifeCircleManager.Instance.CurrentUser);
            System.Threading.Thread.CurrentThread.GetApartmentState();
            base.DisplayName = ZalnoZo.Properties.Strings.MainWindowViewModel_DisplayName;
            _BRIVOTOController = VABusController.Instance;
            _tallavelProjektmanager = XMLProjectdataManager.Instance;
            string ZentefenTestDatenFile = Path.Combine(System.Windows.Forms.Application.StartupPath, @"Data\Testdaten\ProjectDatenZentefen.xml");
            // ELMKartenanzahl einlesen
            int KartenanzahlELm = ConfigProvider.Instance.GetMaxELMCards();
            // The limit from ConfigProvider is copied into the static Globals.KMaxELMKarten, so
            // every reader of that static sees the value stored by the most recently constructed
            // main view model.
            Globals.KMaxELMKarten = KartenanzahlELm;

            

        }
        #endregion
    

        #region Properties
        public ClassicBorderDecorator Borderdecorator
        {
            get { return borderdecorator; }
            set { this.borderdecorator = value; }
        }
        public XMLProjectdataManager TallavelProjektmanager
        {
            get { return _tallavelProjektmanager; }
        }
        public System.Windows.Media.SolidColorBrush MenuebackgroundColor
        {
            get
            { return Globals.MENUBACKGROUND; }
        }
        public VABusController BRIVOTOController
        {
            get { return _BRIVOTOController; }
            set { _BRIVOTOController = value; }
        }
        public ObservableCollection<CommandViewModel> ToolbarTopCommandsList
        {
            get
            {
                // Reads and writes go to the shared toolbar's Commands, so every holder of
                // ViewModelUpdateController.Toolbar sees the same list.
                return _Controller.Toolbar.Commands;
            }
            set
            {
                _Controller.Toolbar.Commands = value;
                this.OnPropertyChanged("ToolbarTopCommandsList");
            }
        }
        public ObservableCollection<CommandViewModel> GloablFixCommandList
        {
            get
            {
                return this._Controller.Toolbar.GlobalFixCommands;
            }
        }
        public TreeNodeViewModel SelectedViewItemName
        {
            // Unlike CurrentTabController, this returns the selected TreeNodeViewModel itself
            // rather than its content view. The setter passes through CurrentTabController, which
            // also logs the change.
            get
            { return this.Controller.CurrentTabController; }
            set
            {
                this.CurrentTabController = value;
                this.OnPropertyChanged("SelectedViewItemName");
            }
        }
        public WorkspaceViewModel CurrentTabController
        {
            get
            {
                // With no selected node this returns null. Otherwise it returns the node's
                // ThisViewContent, which is still null if no view has been assigned to it.
                if (_Controller.CurrentTabController == null)
                {
                    return null;
                }
                return _Controller.CurrentTabController.ThisViewContent;
              
            }
            set
            {
                // Auszulesendes Ergebnis
                var LogWrite = "";

                // The previous node name is captured before the selection changes, so the log
                // below is written only when the name differs. With no previous node, LogWrite
                // stays empty.
                if ((this.Controller.CurrentTabController != null) && (!(string.IsNullOrEmpty(this.Controller.CurrentTabController.NodeName))))
                {
                    LogWrite = _Controller.CurrentTabController.NodeName;
                }

                // The direct cast requires a TreeNodeViewModel or null. Any other
                // WorkspaceViewModel throws InvalidCastException here, before anything is logged
                // or notified.
                _Controller.CurrentTabController = (TreeNodeViewModel)value;

                // LOGGER
                if (this.Controller.CurrentTabController != null)
                {
                    if (_Controller.CurrentTabController.NodeName != null)
                    {
                        // Example: switching from node "A" to "B" logs "B", and reselecting "A"
                        // after "A" logs nothing. A first selection named "" matches the empty
                        // LogWrite and is not logged either.
                        if (LogWrite != _Controller.CurrentTabController.NodeName)
                        {
                            LoggingHandler.Instance.WriteToLog(new Log("Ausgewählte Node" + Globals.SETTO + _Controller.CurrentTabController.NodeName, Globals.TypeMessageBox.Info), Globals.LogLevel.Info);
                        }
                    }
                    else
                    {
                        // A selected node whose name is null is logged as "None" every time,
                        // because no comparison is made for it.
                        LoggingHandler.Instance.WriteToLog(new Log("Ausgewählte Node" + Globals.SETTO + "None", Globals.TypeMessageBox.Info), Globals.LogLevel.Info);
                    }
                }

             

                // Raised so bindings re-read the content view and both command lists for the new
                // selection; updateGlobalCommands replaces the global list before it gets here.
                OnPropertyChanged("CurrentTabController");
                OnPropertyChanged("ToolbarTopCommandsList");
                OnPropertyChanged("GloablFixCommandList");

              }
            
        }
        public WorkspaceViewModel SelectedContent { get; set; }

        public ViewModelUpdateController Controller
        {
            get
            {
                // Every read while RootNodes is empty raises a CurrentTabController change
                // notification. This includes reads made through NaviTree, SelectedViewItemName
                // and the CurrentTabController setter.
                if (_Controller.RootNodes.Count <= 0)
                {
                    OnPropertyChanged("CurrentTabController");
                }  


                return _Controller; }
            set { ; }
        }
        public TreeViewViewModel NaviTree
        {
            get { return this.Controller.NaviTree; }
        }
        public ReadOnlyCollection<CommandViewModel> Commands
        {
            get
            {
                // Built once on first read. CreateCommands returns an empty list, so Commands is
                // an empty read-only collection.
                if (_commands == null)
                {
                    List<CommandViewModel> cmds = this.CreateCommands();
                    _commands = new ReadOnlyCollection<CommandViewModel>(cmds);
                }
                return _commands;
            }
        }

        public ObservableCollection<WorkspaceViewModel> TabControllers
        {
            get
            {
                // Created on first read and kept afterwards, and OnWorkspaceRequestClose removes
                // closed workspaces from this same instance.
                if (_workspaceTabControllers == null)
                {
                    _workspaceTabControllers = new ObservableCollection<WorkspaceViewModel>();
                    
                }
                return _workspaceTabControllers;
            }
        }

        /// <summary>
        /// Returns the command used to close the workspace.
        /// </summary>
        public ICommand CloseCommand
        {
            get
            {
                // Created once and reused. Executing it ignores its parameter and raises
                // RequestClose.
                if (_closeCommand == null)
                {
                    _closeCommand = new RelayCommand(param => this.OnRequestClose());
                }
                return _closeCommand;
            }
        }

        #endregion
      
        #region Events
        void Refresh(object sender, RoutedEventArgs args)
        {

        }
        private void OnWorkspaceRequestClose(object sender, EventArgs e)
        {
            // The sender is disposed before it is taken out of TabControllers. A sender that is
            // not a WorkspaceViewModel becomes null, and Dispose then throws.
            WorkspaceViewModel workspace = sender as WorkspaceViewModel;
            workspace.Dispose();
            this.TabControllers.Remove(workspace);
        }

        #endregion // Commands

        #region Functions

        #endregion
          

        #region Private Helpers

        List<CommandViewModel> CreateCommands()
        {
            return new List<CommandViewModel>
            {
                
            };
        }

        #endregion

        //Handles the RequestClose event of the event. passed into the WorkspaceViewModel Class to define close actions of the specific workspace.
        public event EventHandler RequestClose;

        private void OnRequestClose()
        {
            // The handler is copied to a local first, so a subscriber removed between the null
            // check and the call cannot cause a NullReferenceException.
            EventHandler handler = this.RequestClose;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
