/*
 * Hosts the FPM page, which combines the setup view model and the finger view model. It decides
 * which toolbar commands and help index are shown. The constructor creates both child view models
 * and builds a small toolbar of its own. When the update controller has an active tab controller,
 * it also restores the previously selected tab and switches the toolbar to match.
 * updateToolbarCommands copies the chosen child's SiteCommands and HelpIndex into the inherited
 * properties and then asks ViewModelUpdateController to refresh the toolbar.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Controls;
using ZalnoZo.Controller;
using ZalnoZo.DataAccess;
using static ZalnoZo.Data.Globals;
using ZalnoZo.Helpers;
using ZalnoZo.View;
using System.Xml;
using ZalnoZo.ViewModel.Zutrittskontrolle.FMP;

namespace ZalnoZo.ViewModel.Zutrittskontrolle.FPM
{
    class FPMViewModel : WorkspaceViewModel
    {
        /// <summary>
        /// Child view models created in the constructor. updateToolbarCommands reads them, so they
        /// must exist before it runs.
        /// </summary>
        FPMSetupViewModel _setupviewModel;
        ECFPMFingerViewModel _FPMFingerViewModel;
        ConfigProvider _myConfigProvider = ConfigProvider.Instance;
        XMLProjectdataManager _projectmanager = XMLProjectdataManager.Instance;
        ViewModelUpdateController _updatecontroller = ViewModelUpdateController.Instance;
        CommandController _commandcontroller = CommandController.Instance;

        private ObservableCollection<CommandViewModel> _siteCommands;
        /// <summary>
        /// These setters swap the child without notification and without updating the toolbar
        /// commands already taken from it.
        /// </summary>
        public FPMSetupViewModel FPMSetupViewModel { get { return _setupviewModel; } set { _setupviewModel = value; } }
        public ECFPMFingerViewModel FPMFingerViewModel { get { return _FPMFingerViewModel; } set { _FPMFingerViewModel = value; } }
        /* Constructor*/
        public FPMViewModel()
        {
            // Creating the setup view model loads its state from the temporary XML and builds its
            // own toolbar.
            _setupviewModel = new FPMSetupViewModel();
            _FPMFingerViewModel = new ECFPMFingerViewModel();
            // Help index 750 stays in effect only until updateToolbarCommands picks a tab that
            // replaces it.
            HelpIndex = "750";
            _siteCommands = buildSiteCommands(BRIVOTO64LifeCircleManager.Instance.CurrentUser);
            // Both tab controllers must be present; otherwise the tab selection and toolbar stay
            // as just built.
            if (_updatecontroller.CurrentTabController != null && _updatecontroller.Mainviewmodel.CurrentTabController != null)
            {
                // Copies the last selected tab index and tab item from the shared update
                // controller.
                SelectedTabIndex = _updatecontroller.SelectedTab;
                SelectedTab = _updatecontroller.LastSelectedTabItem;
                // A null item falls back to TabNamen.Default, which matches no case in
                // updateToolbarCommands and leaves the toolbar unchanged.
                if (SelectedTab != null)
                    updateToolbarCommands(ZalnoZo.Helpers.GlobalHelpers.getTabnamesasEnum(SelectedTab.Name));
                else
                    updateToolbarCommands(TabNamen.Default);
            }
        }

        public ObservableCollection<CommandViewModel> SiteCommands
        {
            get { return _siteCommands; }
            set { _siteCommands = value; }
        }
        
        /// <summary>
        /// Only ids 10 and 100 are handled specially here; every other id becomes a placeholder
        /// with enable "false". Each child node needs id, Beschreibung, Icon1 and HilfeIndex, or
        /// the lookups throw.
        /// </summary>
        private ObservableCollection<CommandViewModel> buildSiteCommands(UserMode modus)
        {
            ObservableCollection<CommandViewModel> erg = new ObservableCollection<CommandViewModel>();
            CommandViewModel temp = null;
            XmlNode config = _myConfigProvider.getCommandBarConfig(BRIVOTO64LifeCircleManager.Instance.CurrentUser);
            foreach (XmlNode node in config.ChildNodes)
            {
                /* GUI-kram das oben nicht irrelevant ist, wird in dem Attribut geparst, allerdings für den View Teil*/
                if (node.Attributes["id"].Value == "10")
                {
                    String _label = GlobalHelpers.getFromProperties(node.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI);
                    temp = new CommandViewModel(
                      _label,
               new RelayCommand(param => _commandcontroller.openLeseVaBusAuswahl(), param => VABusController.Instance.IstVerbunden), node.Attributes["enable"].Value); 
                }

                else if (node.Attributes["id"].Value == "100")
                {
                    String _label = GlobalHelpers.getFromProperties(node.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI);
                    temp = new CommandViewModel(
                                            _label,
                                            new RelayCommand(param => nothing()));
                    temp.EnableDisableCommand = false;
                    temp.StandardBild = "/BRIVOTO602-02;component/" + node.SelectNodes("Icon1").Item(0).InnerText;
                    temp.HilfeIndex = node.SelectNodes("HilfeIndex").Item(0).InnerText;
                    temp.Width = "20";
                    temp.VisibTypeTextBox = GlobalHelpers.stringtoBool(node.SelectNodes("VisibleText").Item(0).InnerText);
                    temp.VisibTypeImageFull = GlobalHelpers.stringtoBool(node.SelectNodes("VisibleImageFull").Item(0).InnerText);
                }
                else
                {
                    String _label = GlobalHelpers.getFromProperties(node.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI);
                    temp = new CommandViewModel(
                                            _label,
                                            new RelayCommand(param => nothing()), "false");
                    temp.StandardBild = "/BRIVOTO602-02;component/" + node.SelectNodes("Icon1").Item(0).InnerText;
                    temp.HilfeIndex = node.SelectNodes("HilfeIndex").Item(0).InnerText;
                    temp.VisibTypeTextBox = GlobalHelpers.stringtoBool(node.SelectNodes("VisibleText").Item(0).InnerText);
                    temp.VisibTypeImageFull = GlobalHelpers.stringtoBool(node.SelectNodes("VisibleImageFull").Item(0).InnerText);
                    temp.VisibTypeImage = GlobalHelpers.stringtoBool(node.SelectNodes("VisibleImage").Item(0).InnerText);
                }
                temp.Id = node.Attributes["id"].Value;
                temp.StandardBild = "/BRIVOTO602-02;component/" + node.SelectNodes("Icon1").Item(0).InnerText;
                temp.HilfeIndex = node.SelectNodes("HilfeIndex").Item(0).InnerText;
                erg.Add(temp);
                temp = null;
            }
            return erg;
        }
        /// <summary>
        /// Only ECFPM and Setup change anything. Any other tab name leaves ToolbarCommands and
        /// HelpIndex as they were and skips the refresh call.
        /// </summary>
        public void updateToolbarCommands(TabNamen tabname)
        {
            switch (tabname)
            {
                case TabNamen.ECFPM:
                    // In both cases the commands and help index are assigned before
                    // updateSiteCommendsInToolbar is called.
                    ToolbarCommands = FPMFingerViewModel.SiteCommands;
                    HelpIndex = FPMFingerViewModel.HelpIndex;
                    _updatecontroller.updateSiteCommendsInToolbar();
                    break;
                // Setup takes its commands from the FPMSetupViewModel property. That view model
                // returns the collection built in its constructor, unless it was replaced through
                // its setter.
                case TabNamen.Setup:
                    ToolbarCommands = this.FPMSetupViewModel.SiteCommands;
                    HelpIndex = this.FPMSetupViewModel.HelpIndex;
                    _updatecontroller.updateSiteCommendsInToolbar();
                    break;
            }
        }
    }
}
