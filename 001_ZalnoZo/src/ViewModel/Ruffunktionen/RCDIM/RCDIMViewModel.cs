/*
 * Holds the state behind a tabbed page for DIM devices, with one child view model per tab, and
 * points the shared toolbar at the commands and help index of the selected tab. The page's own
 * toolbar commands come from the command bar XML configured for the current user: each child node
 * becomes one CommandViewModel, and the node's id chooses its action. On construction the class
 * restores the last selected tab from the shared ViewModelUpdateController and picks that tab's
 * toolbar. Tab changes go through updateToolbarCommands, which ends every branch by asking the
 * update controller to refresh the toolbar.
 */
using System.Collections.ObjectModel;
using System.Windows.Controls;
using System.Xml;
using ZalnoZo.Controller;
using ZalnoZo.DataAccess;
using ZalnoZo.Helpers;
using ZalnoZo.View;
using ZalnoZo.View.Ruffunktionen.RCDRM;
using ZalnoZo.ViewModel.Ruffunktionen.DRM;
using ZalnoZo.ViewModel.Ruffunktionen.RCDIM;
using ZalnoZo.ViewModel.Ruffunktionen.RCDRM;
using ZalnoZo.Data;
using static ZalnoZo.Data.Globals;

namespace ZalnoZo.ViewModel.Ruffunktionen.RCDIM
{
    class RCDIMViewModel : WorkspaceViewModel
    {
        #region Initialisierung
        
        #region privateVar
        /// <summary>
        /// The page's own toolbar commands, built once in the constructor. The Default branch of
        /// updateToolbarCommands builds a fresh collection instead of reusing this one.
        /// </summary>
        private ObservableCollection<CommandViewModel> _siteCommands;

        private ConfigProvider _myConfigProvider = ConfigProvider.Instance;
        private XMLProjectdataManager manager = XMLProjectdataManager.Instance;

        
        /// <summary>
        /// Shared singleton that stores the last selected tab and redraws the toolbar after
        /// ToolbarCommands changes.
        /// </summary>
        private ViewModelUpdateController _updatecontroller = ViewModelUpdateController.Instance;
        private CommandController _commandcontroller = CommandController.Instance;

        /// <summary>
        /// The child view models are created by field initialisers, which run before the
        /// constructor body, so they already exist when the constructor calls
        /// updateToolbarCommands.
        /// </summary>
        private DRMSetupViewModel _setupViewModel = new DRMSetupViewModel();
        /// <summary>
        /// This view model and the diagnosis view model below are both built for the DIM connection
        /// type.
        /// </summary>
        private RC_DIMDRMCOMEinträgeViewModel _einträgeViewModel = new RC_DIMDRMCOMEinträgeViewModel(Globals.Geräteanschlüsse.DIM);
        private ServiceNamenViewModel _serviceNamenViewModel = new ServiceNamenViewModel();
        private RCDIMRuhetextViewModel _ruheTextViewModel = new RCDIMRuhetextViewModel();
        private RCDRMDiagnoseViewModel _RCDRMDiagnoseViewModel = new RCDRMDiagnoseViewModel(Globals.Geräteanschlüsse.DIM);

        

        #endregion

        #region Konstruktor

        public RCDIMViewModel()
        {
            
            // Starting help index. The Default tab keeps whatever HelpIndex is current, so with no
            // other change it stays "750".
            HelpIndex = "750";
            
            _siteCommands = buildSiteCommands(BRIVOTO64LifeCircleManager.Instance.CurrentUser);

            // The previous tab is restored only when both tab controllers exist; otherwise
            // ToolbarCommands and HelpIndex are left as they are.
            if (_updatecontroller.CurrentTabController != null && _updatecontroller.Mainviewmodel.CurrentTabController != null)
            {
                SelectedTabIndex = _updatecontroller.SelectedTab;
                SelectedTab = _updatecontroller.LastSelectedTabItem;

                // A missing tab item falls back to the page's own toolbar. For example, a restored
                // tab named for Setup sets HelpIndex to "105000", while a null tab keeps "750".
                if (SelectedTab != null)
                    updateToolbarCommands(GlobalHelpers.getTabnamesasEnum(SelectedTab.Name));
                else
                    updateToolbarCommands(TabNamen.Default);
            }
                
            
        }

        #endregion

        #region Properties

        public RCDIMRuhetextViewModel RuheTextViewModel
        {
            get
            {
                return _ruheTextViewModel;
            }
            set
            {
                _ruheTextViewModel = value;
            }
        }

        public ServiceNamenViewModel ServiceNamenViewModel
        {
            get
            {
                return _serviceNamenViewModel;
            }
            set
            {
                _serviceNamenViewModel = value;
            }
        }

        /// <summary>
        /// Only this child view model raises a change notification when it is replaced, so the view
        /// sees a new instance only for this property.
        /// </summary>
        public RC_DIMDRMCOMEinträgeViewModel EinträgeViewModel
        {
            get
            {
                return _einträgeViewModel;
            }
            set
            {
                _einträgeViewModel = value;
                OnPropertyChanged("EinträgeViewModel");
            }
        }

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

        #endregion

        #endregion

        #region View Methoden

        public void loadDefault()
        {
        }

        public void setBack()
        {
            
        }

        public void LadeGeräte(XMLTypes ConfigOrDefault)
        {
            
        }

        public void savePropertiesToXML()
        {
            
        }

        #endregion
        
        #region Toolbar

        public ObservableCollection<CommandViewModel> SiteCommands
        {
            get { return this._siteCommands; }
            set { this._siteCommands = value; }
        }
        
        /// <summary>
        /// Builds the command list in the order of the configured nodes, with one command per node.
        /// Each node needs an id attribute and Beschreibung, Icon1 and HilfeIndex child elements.
        /// Ids 10, 11, 13 and 17 also need an enable attribute, and the other ids need VisibleText
        /// and VisibleImageFull. A missing attribute or element yields null, and the access then
        /// throws.
        /// </summary>
        private ObservableCollection<CommandViewModel> buildSiteCommands(UserMode modus)
        {
            ObservableCollection<CommandViewModel> tmp = new ObservableCollection<CommandViewModel>();
            CommandViewModel temp = null;
            // The configuration is read for the current user from the lifecycle manager.
            XmlNode sitecommands = _myConfigProvider.getCommandBarConfig(BRIVOTO64LifeCircleManager.Instance.CurrentUser);
            
            foreach (XmlNode command in sitecommands.ChildNodes)
            {
                // Ids 10 and 11 open the read and write VaBus selection. Their can-execute check
                // follows VABusController.IstVerbunden, so both stay disabled until a connection
                // exists.
                if (command.Attributes["id"].Value == "10")
                {
                    // The Beschreibung text is used as a key and resolved through the GUI property
                    // file to get the shown name.
                    string name = GlobalHelpers.getFromProperties(command.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI);
                    temp = new CommandViewModel(name,
                    new RelayCommand(param => _commandcontroller.openLeseVaBusAuswahl(), param => VABusController.Instance.IstVerbunden),
                    command.Attributes["enable"].Value);
                }
                else if (command.Attributes["id"].Value == "11")
                {
                    string name = GlobalHelpers.getFromProperties(command.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI);
                    temp = new CommandViewModel(name,
                    
                    new RelayCommand(param => _commandcontroller.openSchreibeVaBusAuswahl(), param => VABusController.Instance.IstVerbunden),
                    command.Attributes["enable"].Value);
                    
                   
                }
                else if (command.Attributes["id"].Value == "13")
                {
                    // Ids 13 and 17 run this class's loadDefault and setBack, and their enabled
                    // flag comes from the node's enable attribute.
                    string name = GlobalHelpers.getFromProperties(command.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI);
                    temp = new CommandViewModel(name,
                    new RelayCommand(param => this.loadDefault()),
                    command.Attributes["enable"].Value);

                    
                }
                else if (command.Attributes["id"].Value == "17")
                {
                    string name = GlobalHelpers.getFromProperties(command.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI);
                    temp = new CommandViewModel(name,
                    new RelayCommand(param => this.setBack()),
                    command.Attributes["enable"].Value);

                }
                else if (command.Attributes["id"].Value == "100")
                {
                    // Id 100 is explicitly disabled, has a fixed width of 20, and takes its text
                    // and full-image visibility from the configuration.
                    string name = GlobalHelpers.getFromProperties(command.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI);
                    temp = new CommandViewModel(name,
                    new RelayCommand(param => this.nothing()));

                    temp.EnableDisableCommand = false;
                    temp.StandardBild = "/BRIVOTO602-02;component/" + command.SelectNodes("Icon1").Item(0).InnerText;
                    temp.HilfeIndex = command.SelectNodes("HilfeIndex").Item(0).InnerText;
                    temp.Width = "20";

                    temp.VisibTypeTextBox = GlobalHelpers.stringtoBool(command.SelectNodes("VisibleText").Item(0).InnerText);
                    temp.VisibTypeImageFull = GlobalHelpers.stringtoBool(command.SelectNodes("VisibleImageFull").Item(0).InnerText);
                    
                }

                else
                {
                    // Any other id is created with the enabled value "false" and also reads
                    // VisibleImage, which the other branches leave untouched.
                    string name = GlobalHelpers.getFromProperties(command.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI);
                    temp = new CommandViewModel(name,
                    new RelayCommand(param => this.nothing()), "false");

                    temp.StandardBild = "/BRIVOTO602-02;component/" + command.SelectNodes("Icon1").Item(0).InnerText;
                    temp.HilfeIndex = command.SelectNodes("HilfeIndex").Item(0).InnerText;

                    temp.VisibTypeTextBox = GlobalHelpers.stringtoBool(command.SelectNodes("VisibleText").Item(0).InnerText);
                    temp.VisibTypeImageFull = GlobalHelpers.stringtoBool(command.SelectNodes("VisibleImageFull").Item(0).InnerText);
                    temp.VisibTypeImage = GlobalHelpers.stringtoBool(command.SelectNodes("VisibleImage").Item(0).InnerText);
                    
                }

                // These three values are set for every command after its branch, overwriting the
                // identical values set in the last two branches. For example, an Icon1 of "a.png"
                // becomes "/BRIVOTO602-02;component/a.png".
                temp.Id = command.Attributes["id"].Value;
                temp.StandardBild = "/BRIVOTO602-02;component/" + command.SelectNodes("Icon1").Item(0).InnerText;
                temp.HilfeIndex = command.SelectNodes("HilfeIndex").Item(0).InnerText;

                tmp.Add(temp);
                temp = null;

            }

            
            return tmp;
        }

        /// <summary>
        /// Each tab takes its toolbar commands and help index from the matching child view model.
        /// The refresh call must come after ToolbarCommands is assigned, so the toolbar shows the
        /// new set.
        /// </summary>
        public void updateToolbarCommands(TabNamen tabname)
        {
           
            switch (tabname)
            {
                case TabNamen.Setup:
                    this.ToolbarCommands = this.SetupViewModel.SiteCommands;
                    this.HelpIndex = "105000";
                    _updatecontroller.updateSiteCommendsInToolbar();
                    break;
                    
                // Unlike the other tabs, Einträge rebuilds its command collection for the current
                // user on every switch instead of reusing a stored one.
                case TabNamen.Einträge:
                    this.ToolbarCommands = this._einträgeViewModel.buildSiteCommands(BRIVOTO64LifeCircleManager.Instance.CurrentUser);
                    this.HelpIndex = _einträgeViewModel.HelpIndex;
                    _updatecontroller.updateSiteCommendsInToolbar();
                    break;

                case TabNamen.Servicenamen:
                    this.ToolbarCommands = this._serviceNamenViewModel.SiteCommands;
                    this.HelpIndex = _serviceNamenViewModel.HelpIndex;
                    _updatecontroller.updateSiteCommendsInToolbar();
                    break;

                    case TabNamen.Diagnose:
                    this.ToolbarCommands = this._RCDRMDiagnoseViewModel.SiteCommands;
                    this.HelpIndex = _RCDRMDiagnoseViewModel.HelpIndex;
                    _updatecontroller.updateSiteCommendsInToolbar();
                    break;

                    // Both Ruhetexte and Ruhetext map to the same rest-text view model.
                    case TabNamen.Ruhetexte:
                    this.ToolbarCommands = this._ruheTextViewModel.SiteCommands;
                    this.HelpIndex = _ruheTextViewModel.HelpIndex;
                    _updatecontroller.updateSiteCommendsInToolbar();
                    break;

                    case TabNamen.Ruhetext:
                    this.ToolbarCommands = this._ruheTextViewModel.SiteCommands;
                    this.HelpIndex = _ruheTextViewModel.HelpIndex;
                    _updatecontroller.updateSiteCommendsInToolbar();
                    break;

                // Default and any unlisted tab rebuild the page's own commands and leave the help
                // index at its current value.
                case TabNamen.Default:
                    this.ToolbarCommands = this.buildSiteCommands(BRIVOTO64LifeCircleManager.Instance.CurrentUser);
                    this.HelpIndex = this.HelpIndex;
                    _updatecontroller.updateSiteCommendsInToolbar();
                    break;
                default:
                    this.ToolbarCommands = this.buildSiteCommands(BRIVOTO64LifeCircleManager.Instance.CurrentUser);
                    this.HelpIndex = this.HelpIndex;
                    _updatecontroller.updateSiteCommendsInToolbar();
                    break;
            }

        }
        #endregion

    }
}
