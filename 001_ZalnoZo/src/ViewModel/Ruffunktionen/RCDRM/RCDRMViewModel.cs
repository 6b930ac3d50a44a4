/*
 * View model for the RCDRM page. It holds four child view models: setup, Ruhetexte, entries
 * created for the RCDRM connection, and diagnostics created for the DRM connection. It also holds
 * its own toolbar commands built from the current user's command-bar configuration. The
 * constructor restores the last selected tab from the shared update controller and chooses that
 * tab's toolbar. updateToolbarCommands maps a tab-name enum value to a child's commands and help
 * index, or to the page's own, then asks the update controller to refresh the shared toolbar.
 */
using System.Collections.ObjectModel;
using ZalnoZo.Data;
using ZalnoZo.DataAccess;
using System.Xml;
using System.Windows;
using ZalnoZo.Helpers;
using ZalnoZo.Controller;
using System.Windows.Forms;
using Microsoft.Win32;
using System;

using ZalnoZo.ViewModel.Ruffunktionen.DRM;
using ZalnoZo.ViewModel.Ruffunktionen.RCDIM;


namespace ZalnoZo.ViewModel.Ruffunktionen.RCDRM
{
    class RCDRMViewModel : WorkspaceViewModel
    {
        private ObservableCollection<CommandViewModel> _siteCommands;
        private ConfigProvider _myConfigProvider = ConfigProvider.Instance;
        private XMLProjectdataManager manager = XMLProjectdataManager.Instance;
        private ViewModelUpdateController _updatecontroller = ViewModelUpdateController.Instance;
        private CommandController _commandcontroller = CommandController.Instance;

        /// <summary>
        /// The setter raises no change notification, so a replaced setup view model does not reach
        /// bindings.
        /// </summary>
        public DRMSetupViewModel SetupViewModel
        {
            get
            {
                return _setupViewModel;
            }
            set
            {
                _setupViewModel = value;
            }
        }

        private DRMSetupViewModel _setupViewModel =  new DRMSetupViewModel();

        /// <summary>
        /// Of the four child properties, only this setter raises change notification.
        /// </summary>
        public DRMRuhetexteViewModel DRMRuhetextViewModel
        {
            get
            {
                return _ruhetextViewModel;
            }
            set
            {
                _ruhetextViewModel = value;
                this.OnPropertyChanged("DRMRuhetextViewModel");
            }
        }

        private DRMRuhetexteViewModel _ruhetextViewModel = new DRMRuhetexteViewModel();


        public RC_DIMDRMCOMEinträgeViewModel RealEinträgeViewModel
        {
            get
            {
                return _realEinträgeViewModel;
            }
            set
            {
                _realEinträgeViewModel = value;
            }
        }

        /// <summary>
        /// The entries view model is created for the RCDRM connection, while the diagnostics view
        /// model below uses the DRM connection.
        /// </summary>
        private RC_DIMDRMCOMEinträgeViewModel _realEinträgeViewModel = new RC_DIMDRMCOMEinträgeViewModel(Globals.Geräteanschlüsse.RCDRM);

        public RCDRMDiagnoseViewModel RCDRMDiagnoseViewModel
        {
            get
            {
                return _RCDRMDiagnoseViewModel;
            }
            set
            {
                _RCDRMDiagnoseViewModel = value;
            }
        }

        /// <summary>
        /// Field initialisers run before the constructor, so all four children exist by the time
        /// the constructor calls updateToolbarCommands.
        /// </summary>
        private RCDRMDiagnoseViewModel _RCDRMDiagnoseViewModel = new RCDRMDiagnoseViewModel(Globals.Geräteanschlüsse.DRM);
        public ObservableCollection<CommandViewModel> SiteCommands
        {
            get { return _siteCommands; }
            set { _siteCommands = value; }
        }

        public RCDRMViewModel
            ()
        {
            // This is the page's own help index. Child tabs overwrite it, and the Default and
            // fallback branches keep whatever value is current.
            this.HelpIndex = "5700";
            // This collection is stored, but the Default and fallback branches of
            // updateToolbarCommands build a fresh collection instead of reusing it.
            this._siteCommands = buildSiteCommands(BRIVOTO64LifeCircleManager.Instance.CurrentUser);

            // The toolbar is chosen only when both the update controller and its main view model
            // report a current tab controller; otherwise ToolbarCommands stays unset.
            if (this._updatecontroller.CurrentTabController != null && this._updatecontroller.Mainviewmodel.CurrentTabController != null)
            {
                // Restores the tab index and tab item last recorded by the shared update
                // controller.
                this.SelectedTabIndex = this._updatecontroller.SelectedTab;
                this.SelectedTab = this._updatecontroller.LastSelectedTabItem;


                if (this.SelectedTab != null)
                {
                    // The tab name is converted to the enum; any value without its own case below
                    // falls into the default branch.
                    this.updateToolbarCommands(GlobalHelpers.getTabnamesasEnum(this.SelectedTab.Name));
                }
                else
                {
                    this.updateToolbarCommands(Globals.TabNamen.Default);
                }
            }
        }

        public void loadDefault()
        {
        }

        public void setBack()
        {
        }



        public void LadeGeräte(Globals.XMLTypes ConfigOrDefault)
        {
        }

        public void savePropertiesToXML()
        {
        }

        /// <summary>
        /// Builds one CommandViewModel per child of the current user's command-bar node, keyed by
        /// its id attribute; the modus parameter is not read. Each child needs an id attribute and
        /// Beschreibung, Icon1 and HilfeIndex elements. Ids 10, 11, 13 and 17 also need an enable
        /// attribute.
        /// </summary>
        private ObservableCollection<CommandViewModel> buildSiteCommands(Globals.UserMode modus)
        {
            ObservableCollection<CommandViewModel> _commands = new ObservableCollection<CommandViewModel>();
            CommandViewModel command = null;
            System.Xml.XmlNode _ourconfigHead = _myConfigProvider.getCommandBarConfig(BRIVOTO64LifeCircleManager.Instance.CurrentUser);

            foreach (System.Xml.XmlNode CommandBarConfig in _ourconfigHead.ChildNodes)
            {
                if (CommandBarConfig.Attributes["id"].Value == "10")
                {
                    String Display = GlobalHelpers.getFromProperties(CommandBarConfig.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI);
                    // Ids 10 and 11 can only execute while VABusController reports a connection,
                    // on top of the enable attribute.
                    command = new CommandViewModel(Display, new RelayCommand(param => _commandcontroller.openLeseVaBusAuswahl(), param => VABusController.Instance.IstVerbunden), CommandBarConfig.Attributes["enable"].Value);
                }
                else if (CommandBarConfig.Attributes["id"].Value == "11")
                {
                    String Display = GlobalHelpers.getFromProperties(CommandBarConfig.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI);
                    command = new CommandViewModel(Display, new RelayCommand(param => _commandcontroller.openSchreibeVaBusAuswahl(), param => VABusController.Instance.IstVerbunden), CommandBarConfig.Attributes["enable"].Value);
                }
                else if (CommandBarConfig.Attributes["id"].Value == "13")
                {
                    String Display = GlobalHelpers.getFromProperties(CommandBarConfig.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI);
                    // Ids 13 and 17 are bound to loadDefault and setBack.
                    command = new CommandViewModel(Display, new RelayCommand(param => loadDefault()), CommandBarConfig.Attributes["enable"].Value);
                }
                else if (CommandBarConfig.Attributes["id"].Value == "17")
                {
                    String Display = GlobalHelpers.getFromProperties(CommandBarConfig.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI);
                    command = new CommandViewModel(Display, new RelayCommand(param => setBack()), CommandBarConfig.Attributes["enable"].Value);
                }
                else if (CommandBarConfig.Attributes["id"].Value == "100")
                {
                    String Display = GlobalHelpers.getFromProperties(CommandBarConfig.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI);
                    // Id 100 is a 20-wide entry with a command that runs nothing and
                    // EnableDisableCommand set to false.
                    command = new CommandViewModel(Display, new RelayCommand(param => nothing()));
                    command.EnableDisableCommand = false;
                    command.StandardBild = "/BRIVOTO602-02;component/" + CommandBarConfig.SelectNodes("Icon1").Item(0).InnerText;
                    command.HilfeIndex = CommandBarConfig.SelectNodes("HilfeIndex").Item(0).InnerText;
                    command.Width = "20";
                    command.VisibTypeTextBox = GlobalHelpers.stringtoBool(CommandBarConfig.SelectNodes("VisibleText").Item(0).InnerText);
                    command.VisibTypeImageFull = GlobalHelpers.stringtoBool(CommandBarConfig.SelectNodes("VisibleImageFull").Item(0).InnerText);
                }
                else
                {
                    String Display = GlobalHelpers.getFromProperties(CommandBarConfig.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI);
                    // Any other id is disabled through the fixed "false" enable value, and only
                    // this branch reads VisibleImage.
                    command = new CommandViewModel(Display, new RelayCommand(param => nothing()), "false");
                    command.StandardBild = "/BRIVOTO602-02;component/" + CommandBarConfig.SelectNodes("Icon1").Item(0).InnerText;
                    command.HilfeIndex = CommandBarConfig.SelectNodes("HilfeIndex").Item(0).InnerText;
                    command.VisibTypeTextBox = GlobalHelpers.stringtoBool(CommandBarConfig.SelectNodes("VisibleText").Item(0).InnerText);
                    command.VisibTypeImageFull = GlobalHelpers.stringtoBool(CommandBarConfig.SelectNodes("VisibleImageFull").Item(0).InnerText);
                    command.VisibTypeImage = GlobalHelpers.stringtoBool(CommandBarConfig.SelectNodes("VisibleImage").Item(0).InnerText);
                }


                // Applied to every entry after its branch, so the id 100 and fallback branches get
                // their image path and help index written a second time with the same values.
                command.Id = CommandBarConfig.Attributes["id"].Value;
                command.StandardBild = "/BRIVOTO602-02;component/" + CommandBarConfig.SelectNodes("Icon1").Item(0).InnerText;
                command.HilfeIndex = CommandBarConfig.SelectNodes("HilfeIndex").Item(0).InnerText;
                _commands.Add(command);
                command = null;
            }

            return _commands;
        }

        /// <summary>
        /// Selects the toolbar command collection and help index for the given tab name. Each case
        /// except Servicenamen then calls updateSiteCommendsInToolbar so the shared toolbar shows
        /// the new values.
        /// </summary>
        public void updateToolbarCommands(Globals.TabNamen tabname)
        {
            switch (tabname)
            {
                case Globals.TabNamen.Setup:
                        this.ToolbarCommands = SetupViewModel.SiteCommands;
                        this.HelpIndex = SetupViewModel.HelpIndex;
                        this._updatecontroller.updateSiteCommendsInToolbar();
                    break;

                case Globals.TabNamen.Einträge:
                        // Unlike the other child tabs, Einträge builds a new command collection
                        // from the entries view model on every switch, using the user who is
                        // current at that moment.
                        this.ToolbarCommands = _realEinträgeViewModel.buildSiteCommands(BRIVOTO64LifeCircleManager.Instance.CurrentUser);
                        this.HelpIndex = _realEinträgeViewModel.HelpIndex;
                        this._updatecontroller.updateSiteCommendsInToolbar();
                    break;

                // Ruhetexte and Ruhetext both select the Ruhetexte view model's commands, so
                // either enum value gives the same toolbar.
                case Globals.TabNamen.Ruhetexte:
                        this.ToolbarCommands = _ruhetextViewModel.SiteCommands;
                        this.HelpIndex = _ruhetextViewModel.HelpIndex;
                        this._updatecontroller.updateSiteCommendsInToolbar();
                    break;

                case Globals.TabNamen.Ruhetext:
                        this.ToolbarCommands = _ruhetextViewModel.SiteCommands;
                        this.HelpIndex = _ruhetextViewModel.HelpIndex;
                        this._updatecontroller.updateSiteCommendsInToolbar();
                    break;

                case Globals.TabNamen.Diagnose:
                        this.ToolbarCommands = RCDRMDiagnoseViewModel.SiteCommands;
                        this.HelpIndex = RCDRMDiagnoseViewModel.HelpIndex;
                        this._updatecontroller.updateSiteCommendsInToolbar();
                    break;

				case Globals.TabNamen.Default:
						// Default rebuilds this page's commands for the current user instead of
						// reusing _siteCommands, and the self-assignment keeps the current
						// HelpIndex.
						this.ToolbarCommands = buildSiteCommands(BRIVOTO64LifeCircleManager.Instance.CurrentUser);
						this.HelpIndex = this.HelpIndex;
						this._updatecontroller.updateSiteCommendsInToolbar();
					break;

                case Globals.TabNamen.Servicenamen:
                    // Servicenamen leaves ToolbarCommands and HelpIndex unchanged and does not
                    // refresh the toolbar.
                    break;

                default:
						// Every other tab name behaves like Default and rebuilds the page's own
						// commands.
						this.ToolbarCommands = buildSiteCommands(BRIVOTO64LifeCircleManager.Instance.CurrentUser);
						this.HelpIndex = this.HelpIndex;
						this._updatecontroller.updateSiteCommendsInToolbar();
                    break;
            }
        }
    }
}
