/*
 * Base class for workspace view models: adds toolbar and global command collections with change
 * notification, a help index, tooltip flag and selected-tab state on top of ViewModelBase. Derived
 * dialogs such as the card reading view model inherit it and call OnPropertyChanged from it.
 */
using System.Collections.ObjectModel;
using System.Windows.Controls;

using System.Windows;
using ZalnoZo.Controller;
using ZalnoZo.Model;
using ZalnoZo.Helpers;
using ZalnoZo.Data;

namespace ZalnoZo.ViewModel
{
    public abstract class WorkspaceViewModel : ViewModelBase
    {



        /// <summary>
        /// Both collections exist from construction, so bindings never see null unless a caller
        /// assigns null.
        /// </summary>
        ObservableCollection<CommandViewModel> _toolbarCommands = new ObservableCollection<CommandViewModel>();
        ObservableCollection<CommandViewModel> _globalCommands = new ObservableCollection<CommandViewModel>();
        private ObservableCollection<BaseWorkspaceTab> tabControlls;
        public ObservableCollection<CommandViewModel> ToolbarCommands
        {
            get { return _toolbarCommands; }
            set { _toolbarCommands = value; OnPropertyChanged("ToolbarCommands"); }
        }
        public ObservableCollection<CommandViewModel> GlobalCommands
        {
            get { return _globalCommands; }
            set { _globalCommands = value; OnPropertyChanged("GlobalCommands"); }
        }

        /// <summary>
        /// Read-only; the backing field is not assigned in the code shown, so it returns null here.
        /// </summary>
        public ObservableCollection<BaseWorkspaceTab> _TabCompositeCollection
        {
            get
            {
                return tabControlls;
            }
        }
      
        protected WorkspaceViewModel() { }


        /// <summary>
        /// Defaults to "9500" and is set without change notification, unlike the command
        /// collections.
        /// </summary>
        public string HelpIndex
        {
            get
            {
                return _HelpIndex;
            }

            set
            {
                _HelpIndex = value;
            }
        }
        private string _HelpIndex = "9500";


        public bool ToolTip
        {
            get
            {
                return _ToolTip;
            }

            set
            {
                _ToolTip = value;
            }
        }
        private bool _ToolTip;



        /// <summary>
        /// Index kept as a string, starting at "0"; plain field setter with no notification.
        /// </summary>
        public string SelectedTabIndex
        {
            get
            {
                return _selectedTabIndex;
            }

            set
            {
                _selectedTabIndex = value;
            }
        }
        private string _selectedTabIndex = "0";

        /// <summary>
        /// The getter casts the stored object back; since the setter only accepts TabItem, the
        /// value is a TabItem or null.
        /// </summary>
        public TabItem SelectedTab
        {
            get
            {
                return (TabItem)_selectedTab;
            }

            set
            {
                _selectedTab = value;
            }
        }
        /// <summary>
        /// Held as object, so view models load where WPF is missing (the tests under Mono).
        /// </summary>
        private object _selectedTab;



        /// <summary>
        /// Shows a fixed info message through MessageController and returns nothing.
        /// </summary>
        public void nothing()
        {
            MessageController.InfoBoxasDialog("NIX");
        }
    }
}
