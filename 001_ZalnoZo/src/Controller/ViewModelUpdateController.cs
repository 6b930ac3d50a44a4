/*
 * Process-wide singleton that ties the navigation tree, the selected node and the toolbar
 * together. The tree is rebuilt by creating a TreeViewViewModel, taking its RootNotes into
 * RootNodes and passing them through GeräteAccessNodeController.setAccessToNodes. Setting
 * CurrentTabController resolves the node's view model through ContentViewModelProvider by
 * MappingKey when needed and refreshes the toolbar from its ToolbarCommands;
 * updateSiteCommendsInToolbar then copies the node to the main view model. Toolbar and
 * Mainviewmodel have to be assigned before a node is selected or a tree is rebuilt with
 * reselection. The class also shows the open and save dialogs for project XML files and reports
 * expert-mode visibility.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using ZalnoZo.Controller;
using ZalnoZo.Controller.VaBus;
using static ZalnoZo.Data.Globals;
using ZalnoZo.Helpers;
using ZalnoZo.ViewModel;
using ZalnoZo.ViewModel.Zutrittskontrolle;
using ZalnoZo.Resources;


namespace ZalnoZo.Controller
{
    /// <summary>
    /// Der UpdateController ist die allzentrale Schalt- und Steuerstelle im BRIVOTO64 Konfigurator@DRM.
    /// 
    /// Er Spiegelt immer den Augenblick des Aktiven Daten-Sektion(Layer-ToolbarCommand, Behavior)-und ViewModell im Businesslayer wieder.
    /// </summary>
    public class ViewModelUpdateController : MainModelNotificationClass
    {
     #region SINGLETON
        /// <summary>
        /// Guards the lazy creation in Instance.
        /// </summary>
        private static readonly Object padlock = new Object();
        private static ViewModelUpdateController instance;

        private ViewModelUpdateController() 
        {
            createEmptyBlankTreeView();
        }

        /// <summary>
        /// Every access takes the lock; the first one builds the instance, whose constructor
        /// already runs the empty-tree pass through GeräteAccessNodeController.
        /// </summary>
        public static ViewModelUpdateController Instance 
        {
            get
            {
                lock (padlock)
                {
                    
                    if (instance == null)
                    {
                        instance = new ViewModelUpdateController();
                    }
                    return ViewModelUpdateController.instance;
                }
            }
        }


        #endregion
        /// <summary>
        /// Name of the node selected before a rebuild; it keeps its old value when no node is
        /// selected, so a later rebuild searches for that earlier name.
        /// </summary>
        private string nodenameofLasIndex = "";

        /// <summary>
        /// Plain accessor without OnPropertyChanged, like SelectedTab and LastSelectedTabItem
        /// below, so bindings are not told of changes.
        /// </summary>
        public string NodenameofLasIndex 
        {
            get { return nodenameofLasIndex; }
            set { nodenameofLasIndex = value; }
        }

        /// <summary>
        /// Tab index kept as a string, copied from the main view model's controller before a
        /// rebuild and pushed back onto the reselected node.
        /// </summary>
        private string selectedTab = "0";

        public string SelectedTab
        {
            get { return selectedTab; }
            set { selectedTab = value; }
        }

        private TabItem _selectedTab;

        public TabItem LastSelectedTabItem
        {
            get { return _selectedTab; }
            set { _selectedTab = value; }
        }
        
        /// <summary>
        /// Must be set before updateSiteCommendsInToolbar, clearViewModelOnClose or a rebuild with
        /// reselection runs, as these dereference it.
        /// </summary>
        private BRIVOTO64_MainViewModel _mainviewmodel;
        public BRIVOTO64_MainViewModel Mainviewmodel
        {
            get { return _mainviewmodel; }
            set { _mainviewmodel = value; }
        }
        #region Data Members
        #region 変数: _toolbar
        /// <summary>
        /// Ist der Data-Container des Toolbar ViewModell.
        /// </summary>
        private ZalnoZo.ViewModel.ToolBarViewModel _toolbar;
        /// <summary>
        /// Ist der Getter und Setter des ToolbarViewModel-Containers.
        /// </summary>
        public ZalnoZo.ViewModel.ToolBarViewModel Toolbar
        {
            get 
            { 
                return _toolbar; 
            }
            set
            {
                this._toolbar = value;
                this.OnPropertyChanged("Toolbar");
            }
        }
        #endregion
        #region Variablen: _naviTree,_naviTabModel
        /// <summary>
        /// Compared against UserMode.Expert by the visibility and enable helpers at the end of the
        /// class.
        /// </summary>
        private Data.Globals.UserMode userMode;
        /// <summary>
        /// Ist der Data Container für das TreeView-ViewModel.
        /// </summary>
        private ZalnoZo.ViewModel.TreeViewViewModel _naviTree;
        private TreeNodeViewModel _currentTabController;
        /// <summary>
        /// If the node already has view content, the toolbar is refreshed from its commands and a
        /// change is raised; otherwise the content is looked up by MappingKey first. If the lookup
        /// yields null, E1 is shown as an error box, the node stays stored and no change is raised.
        /// Setting null only clears the field, also without a change notification.
        /// </summary>
        public TreeNodeViewModel CurrentTabController
        {
            get
            {
                return this._currentTabController;
            }
            set
            {
                _currentTabController = value;
                if(_currentTabController != null)
                {
                    if (_currentTabController.ThisViewContent != null)
                    {
                        // Toolbar must be non-null here.
                        this.Toolbar.refreshMainControllBar(_currentTabController.ThisViewContent.ToolbarCommands);
                        OnPropertyChanged("CurrentTabController");
                        return;
                        
                    }
                    // The looked-up view model is cached on the node, so the next selection of the
                    // same node takes the branch above.
                    _currentTabController.ThisViewContent = ContentViewModelProvider.getSuitedViewModel(_currentTabController.MappingKey);
                    if (_currentTabController.ThisViewContent != null)
                    {
                        this.Toolbar.refreshMainControllBar(_currentTabController.ThisViewContent.ToolbarCommands);
                        OnPropertyChanged("CurrentTabController");
                        return;
                    }                                                 
                    MessageController.ErrorBox(Informessages.E1);                                       
                }                
            }
        }
        
               
        /// <summary>
        /// Aktualisiert die übergeordneten Container der Arbeitsflächen und passt auf derwn Layer-Index an.
        /// </summary>

        public void updateSiteCommendsInToolbar()
        {
            // Refreshes the global toolbar commands, then hands the current node to the main view
            // model so both hold the same selection.
            this.Toolbar.updateGlobalCommands();
            this._mainviewmodel.CurrentTabController = this._currentTabController;
        }

        /// <summary>
        /// Ist der Getter und Setter für das TreeViewModel-Container
        /// </summary>
        public ZalnoZo.ViewModel.TreeViewViewModel NaviTree
        {
            get
            {
                return this._naviTree;
            }
            set
            {
                this._naviTree = value;
                this.OnPropertyChanged("NaviTree");
            }
        }

        #endregion Data Members
        private ObservableCollection<TreeNodeViewModel> _rootNodes;

        /// <summary>
        /// A null value throws at the Count check; an empty collection also clears
        /// CurrentTabController before RootNodes is announced.
        /// </summary>
        public ObservableCollection<TreeNodeViewModel> RootNodes 
        {
            get
            {
                return this._rootNodes;
            }
            set
            {
                _rootNodes = value;
                if (_rootNodes.Count == 0)
                {
                    CurrentTabController = null;
                }
                OnPropertyChanged("RootNodes");
            }
        }

        /// <summary>
        /// Returns treelist unchanged.
        /// </summary>
        public ObservableCollection<TreeNodeViewModel> updateTreeViews(ObservableCollection<TreeNodeViewModel> treelist, String viewModelname)
        {
            return treelist;
        }

        /// <summary>
        /// Aktualisiert die Baumansicht in der Navigation
        /// </summary>

        public void updateFullTreeView()
        {
            // Rebuilds the tree and applies access rights but selects nothing;
            // CurrentTabController keeps its old node unless a list assigned here is empty.
            LoggingHandler.Instance.WriteToLog(new Log(Data.Globals.START, MethodBase.GetCurrentMethod(), Data.Globals.TypeMessageBox.Info), LogLevel.Info);
            _naviTree = new TreeViewViewModel();
            RootNodes = _naviTree.RootNotes;
            // The access pass returns the list that becomes RootNodes, so the setter's empty check
            // runs again on its result.
            RootNodes = GeräteAccessNodeController.Instance.setAccessToNodes(RootNodes, ProjectCommandFunktion.SaveAs);
        }

        /// <summary>
        /// Rebuilds the tree, refreshes the connection controller before access rights are applied
        /// and selects the first root; an empty tree throws at RootNodes[0].
        /// </summary>
        public void updateFullTreeViewAndSelectFirstRoot()
        {
            _naviTree = new TreeViewViewModel();
            RootNodes = _naviTree.RootNotes;

            GeräteAccessNodeController.Instance.updateAnschlussController();

            RootNodes = GeräteAccessNodeController.Instance.setAccessToNodes(RootNodes, ProjectCommandFunktion.SaveAs);
            // Content is resolved up front, so the CurrentTabController setter finds it and goes
            // straight to the toolbar refresh.
            RootNodes[0].ThisViewContent =  ContentViewModelProvider.getSuitedViewModel(RootNodes[0].MappingKey);
            CurrentTabController = RootNodes[0];
            updateSiteCommendsInToolbar();             
        }

        /// <summary>
        /// Rebuilds the tree and tries to reselect the node and tab that were active before. The
        /// rebuild and reselection only happen on an STA thread; on any other thread only
        /// updateAnschlussController and the forced garbage collection run.
        /// </summary>
        public void updateFullTreeViewandSetToIndexAgain()
        {
            LoggingHandler.Instance.WriteToLog(new Log(Data.Globals.START, MethodBase.GetCurrentMethod(), Data.Globals.TypeMessageBox.Info), LogLevel.Info);

            GeräteAccessNodeController.Instance.updateAnschlussController();

            // Begin der Lösung des  Multi-Threading Problems
            if (System.Threading.Thread.CurrentThread.GetApartmentState() == System.Threading.ApartmentState.STA)
            {
                if (CurrentTabController != null)
                {
                    // Speichern der Last index node
                    nodenameofLasIndex = CurrentTabController.NodeName;
                    LoggingHandler.Instance.WriteToLog(new Log("Ausgewählte Node " + CurrentTabController.NodeName, Data.Globals.TypeMessageBox.Info), LogLevel.Info); 
                    // Reads the tab from the main view model's controller, so Mainviewmodel and
                    // its CurrentTabController must be non-null whenever a node is selected here.
                    if (Mainviewmodel.CurrentTabController.SelectedTabIndex != null)
                    {
                        selectedTab = Mainviewmodel.CurrentTabController.SelectedTabIndex;
                        LastSelectedTabItem = Mainviewmodel.CurrentTabController.SelectedTab;
                        if (LastSelectedTabItem != null)
                        {
                            LoggingHandler.Instance.WriteToLog(new Log("Letzer selektierter Tab: " + LastSelectedTabItem.Name, Data.Globals.TypeMessageBox.Info), LogLevel.Info); 
                        }
                        else
                        {
                            LoggingHandler.Instance.WriteToLog(new Log("Letzer selektierter Tab: None", Data.Globals.TypeMessageBox.Info), LogLevel.Info); 
                        }
                    }

                }
                _naviTree = new TreeViewViewModel();
                RootNodes = _naviTree.RootNotes;

                RootNodes = GeräteAccessNodeController.Instance.setAccessToNodes(RootNodes, ProjectCommandFunktion.SaveAs);

                // Wiederherstellen des letzten Ausgewäheln Index
                foreach (TreeNodeViewModel tn in RootNodes)
                {
                    // A matching root ends the method whether or not it is enabled; when it is
                    // disabled, nothing is selected.
                    if (tn.NodeName == nodenameofLasIndex)
                    {
                        if (tn.isEnabled)
                        {
                            // Only freshly resolved content receives the saved tab index; content
                            // already present keeps its own.
                            if (tn.ThisViewContent == null)
                            {
                                tn.ThisViewContent = ContentViewModelProvider.getSuitedViewModel(tn.MappingKey);
                                if (tn.ThisViewContent == null)
                                {                                    
                                    MessageController.ErrorBox(ZalnoZo.Resources.Informessages.E1);
                                }
                                else
                                {
                                    tn.ThisViewContent.SelectedTabIndex = selectedTab;
                                }
                            }
                            // Root nodes always get selectedTab, even an empty string, unlike
                            // children below.
                            tn.SelectedTabIndex = selectedTab;
                            tn.isSelected = true;
                            CurrentTabController = tn;
                            updateSiteCommendsInToolbar();
                        }
                        return;
                    }
                    else
                    {
                        foreach (TreeNodeViewModel oc in tn.Childnodes)
                        {
                            // The enabled check is on the parent root, not the child. Example:
                            // saved name "A" with tab "2"; if "A" lies under an enabled root it
                            // becomes current with tab "2", under a disabled root the search moves
                            // on to the next root.
                            if (oc.NodeName == nodenameofLasIndex && tn.isEnabled == true)
                            {
                                if (oc.ThisViewContent == null)
                                {
                                    oc.ThisViewContent = ContentViewModelProvider.getSuitedViewModel(oc.MappingKey);
                                    if (oc.ThisViewContent == null)
                                    {                                            
                                        MessageController.ErrorBox(ZalnoZo.Resources.Informessages.E1);
                                    }
                                    else
                                    {
                                        oc.ThisViewContent.SelectedTabIndex = selectedTab;
                                    }
                                }
                                // An empty saved tab leaves the child's own tab index in place.
                                if (selectedTab != "")
                                {
                                    oc.SelectedTabIndex = selectedTab;
                                }
                                oc.isSelected = true;
                                CurrentTabController = oc;
                                updateSiteCommendsInToolbar();
                                return;
                            }
                        }
                    }
                }
            }
            // Reached only when no node matched or the thread is not STA, because a match returns
            // first; WaitForPendingFinalizers blocks until the finalizer queue has run.
            System.GC.Collect();
            System.GC.WaitForPendingFinalizers();

        }

        /// <summary>
        /// Zerstört die Baumansicht in der Navigation für komplette rekonstruktion
        /// </summary>
        public void createEmptyBlankTreeView()
        {
            // Assigning an empty collection clears CurrentTabController through the setter; the
            // add and remove that follow leave it empty again before the access pass.
            RootNodes = new ObservableCollection<TreeNodeViewModel>();
            RootNodes.Add(new TreeNodeViewModel());
            RootNodes.Remove(RootNodes.Last());

            RootNodes = GeräteAccessNodeController.Instance.setAccessToNodes(RootNodes, ProjectCommandFunktion.SaveAs);
        }

        // Ende
        #endregion Data Members

        /// <summary>
        /// Bereinigt die bei allen Open Projekt Einstiegen die Einstellungen auf Anfang. 
        /// Vermeidet das Fehlverhalten und Aufhängen beim Neuaufruf nach die letzte Datensektion
        /// aktiv war.
        /// </summary>
        public void clearViewModelOnClose()
        {
            // Both view models drop their selection, so Mainviewmodel must be set; the local
            // setter with null raises no change notification.
            Mainviewmodel.CurrentTabController = null;
            CurrentTabController = null;
        }

        /// <summary>
        /// Aufruf des Öffnen Dialoges. Nur im Expertmodus benutzt
        /// </summary>
        /// <returns></returns>
        public String opendFileDialog()
        {
            // Returns the chosen XML path, or an empty string when the dialog is cancelled or
            // closed.
            String filepath = "";
            // Configure open file dialog box
            Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();
            dlg.FileName = ""; // Default file name
            dlg.DefaultExt = ".xml"; // Default file extension
            dlg.Filter = "Xml Files (.xml)|*.xml"; // Filter files by extension

            // Starts in the Projekte folder under the user's roaming application data.
            dlg.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\Projekte";

            // Show open file dialog box
            Nullable<bool> result = dlg.ShowDialog();
            // GetValueOrDefault is true only for a true result, so HasValue adds no further case.
            if (result.GetValueOrDefault() && result.HasValue)
            {
                // Open document
                filepath = dlg.FileName;
            }

            return filepath;
        }



        /// <summary>
        /// Aufruf des Speichern Dialoges im Projekt-Speicherpfad.
        /// </summary>
        public String opendSelectDirDialog()
        {
            // Shows a save dialog starting in the ProjektSpeicherfad setting and returns the
            // chosen path or an empty string. The thread's UI culture and culture are logged
            // before and after the dialog; a failure while logging is itself logged and does not
            // stop the dialog.
            String filepath = "";
            try
            {
                System.Threading.Thread.CurrentThread.CurrentUICulture.ToString();
                LoggingHandler.Instance.WriteToLog(new Log("THREAD UI Abfrage:  UI-Culture:" + System.Threading.Thread.CurrentThread.CurrentUICulture.ToString() + ", Culture" + System.Threading.Thread.CurrentThread.CurrentCulture.ToString(),Data.Globals.TypeMessageBox.Info));
            }
            catch (Exception ef)
            {
                LoggingHandler.Instance.WriteToLog(new Log(ef, ef.StackTrace, ef.Message, Data.Globals.TypeMessageBox.Error, false), Data.Globals.LogLevel.Exception);
            }
            // Configure open file dialog box            
            Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();
            dlg.FileName = ""; // Default file name
            dlg.DefaultExt = ".xml"; // Default file extension
            dlg.Filter = "Xml Files (.xml)|*.xml"; // Filter files by extension
            dlg.InitialDirectory = ZalnoZo.Properties.Settings.Default.ProjektSpeicherfad;
            // Show open file dialog box
            Nullable<bool> result = dlg.ShowDialog();
            if (result.GetValueOrDefault() && result.HasValue)
            {
                // Open document
                filepath = dlg.FileName;
            }
            try
            {
                System.Threading.Thread.CurrentThread.CurrentUICulture.ToString();
                LoggingHandler.Instance.WriteToLog(new Log("THREAD UI Abfrage:  UI-Culture:" + System.Threading.Thread.CurrentThread.CurrentUICulture.ToString() + ", Culture" + System.Threading.Thread.CurrentThread.CurrentCulture.ToString(), Data.Globals.TypeMessageBox.Info));
            }
            catch (Exception ef)
            {
                LoggingHandler.Instance.WriteToLog(new Log(ef, ef.StackTrace, ef.Message, Data.Globals.TypeMessageBox.Error, false), Data.Globals.LogLevel.Exception);
            }
            return filepath;
        }

        /// <summary>
        /// Bereitstellung der Sichtbarkeit zum Binding an die XAML
        /// </summary>
        /// <returns></returns>
        public Visibility visibilityOfExpertItems() 
        {
            // Non-expert modes return Hidden, which keeps the element's layout space, not
            // Collapsed.
            if (this.userMode == Data.Globals.UserMode.Expert)
            {
                return Visibility.Visible;
            }
            return Visibility.Hidden;
        }

        /// <summary>
        /// Bereitstellung zur Aktivirung der Menuleiste des Programms. 
        /// </summary>
        /// <returns></returns>
        public bool enableOfExpertItems()
        {
            // Same expert test as visibilityOfExpertItems, given as a bool for enabling menu
            // items.
            if (this.userMode == Data.Globals.UserMode.Expert)
            {
                return true;
            }
            return false;
        }

    }
}
