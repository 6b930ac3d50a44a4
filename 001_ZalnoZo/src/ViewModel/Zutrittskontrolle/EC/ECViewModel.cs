/*
 * Builds the view model for one access-control workspace that holds six child tab view models and
 * a toolbar whose contents follow the selected tab. The constructor builds this view's own command
 * list from the command-bar XML for the current user. It then restores the last selected tab from
 * the shared update controller and calls updateToolbarCommands. That method copies the chosen
 * child's SiteCommands and HelpIndex into the inherited toolbar properties and asks the update
 * controller to refresh the toolbar. buildSiteCommands turns each XML child node into a
 * CommandViewModel, binding some ids to actions.
 */
using ZalnoZo.DataAccess;
using ZalnoZo.Helpers;
using System.Collections.ObjectModel;
using static ZalnoZo.Data.Globals;
using ZalnoZo.Controller;
using System.Windows.Forms;
using System.Xml;

namespace ZalnoZo.ViewModel.Zutrittskontrolle.EC
{
    /// <summary>
    /// Base-class members ToolbarCommands, HelpIndex, SelectedTab and SelectedTabIndex are what the
    /// toolbar and tab control bind to.
    /// </summary>
    class ECViewModel: WorkspaceViewModel
    {
        #region Fields

        private ConfigProvider _myConfigProvider = ConfigProvider.Instance;
        private XMLProjectdataManager _projectmanager = XMLProjectdataManager.Instance;
        private ViewModelUpdateController _updatecontroller = ViewModelUpdateController.Instance;
        private CommandController _commandcontroller = CommandController.Instance;

        /// <summary>
        /// Child view models are created by field initializers, so they exist before the
        /// constructor body runs and updateToolbarCommands can read their SiteCommands.
        /// </summary>
        private ECSetupViewModel _setupViewModel = new ECSetupViewModel();
        private ECSchaltkontakteViewModel _schaltkontakteViewModel = new ECSchaltkontakteViewModel();
        private ECSchleusenViewModel _schleusenViewModel = new ECSchleusenViewModel();
        private ECInterneOeffnertastenViewModel _intÖffnertastenViewModel = new ECInterneOeffnertastenViewModel();
        private ECRufMitExtTueroeffnertasteViewModel _rufMitExtTueroffnertastenViewModel = new ECRufMitExtTueroeffnertasteViewModel();
        private ECExterneOeffnertastenViewModel _extÖffnertastenViewModel = new ECExterneOeffnertastenViewModel();

        private ObservableCollection<CommandViewModel> _siteCommands;
        #endregion

        #region Constructor
        public ECViewModel()
        {
            // Built first so this view's own command list exists whether or not a tab is restored
            // below.
            _siteCommands = buildSiteCommands(BRIVOTO64LifeCircleManager.Instance.CurrentUser);

            // Both tab controllers must be non-null; otherwise no tab is restored and the toolbar
            // is left as it was.
            if (_updatecontroller.CurrentTabController != null && _updatecontroller.Mainviewmodel.CurrentTabController != null)
            {
                // Index and item come from the shared update controller, so the previously
                // selected tab carries over when this view is rebuilt.
                SelectedTabIndex = _updatecontroller.SelectedTab;
                SelectedTab = _updatecontroller.LastSelectedTabItem;

                if (SelectedTab != null)
                {
                    // The tab's Name is mapped to a TabNamen value, and that value picks which
                    // child's commands fill the toolbar.
                    updateToolbarCommands(GlobalHelpers.getTabnamesasEnum(SelectedTab.Name));
                }
                else
                {
                    // With no remembered tab item, the default branch shows this view's own
                    // commands.
                    updateToolbarCommands(TabNamen.Default);
                }
            }
        }
        #endregion

        #region Public Properties
        public ECSetupViewModel SetupViewModel
        {
            get { return _setupViewModel; }
            set
            {
                _setupViewModel = value;
            }
        }
        public ECExterneOeffnertastenViewModel ExtÖffnerTastenViewModel
        {
            get { return _extÖffnertastenViewModel; }
            set
            {
                _extÖffnertastenViewModel = value;
            }
        }
        public ECInterneOeffnertastenViewModel IntÖffnerTastenViewModel
        {
            get { return _intÖffnertastenViewModel; }
            set
            {
                _intÖffnertastenViewModel = value;
            }
        }
        public ECRufMitExtTueroeffnertasteViewModel RufMitExtTueroffnertastenViewModel
        {
            get { return _rufMitExtTueroffnertastenViewModel; }
            set
            {
                _rufMitExtTueroffnertastenViewModel = value;
            }
        }
        public ECSchaltkontakteViewModel SchaltkontakteViewModel
        {
            get { return _schaltkontakteViewModel; }
            set
            {
                _schaltkontakteViewModel = value;
            }
        }
        public ECSchleusenViewModel SchleusenViewModel
        {
            get { return _schleusenViewModel; }
            set
            {
                _schleusenViewModel = value;
            }
        }
        /// <summary>
        /// Each get returns the shared controller instance, so bindings on this property all reach
        /// the same object.
        /// </summary>
        public GeräteAccessNodeController ExterneÖffnerRufEnabled
        {
            get { return GeräteAccessNodeController.Instance; }
        }

        public ObservableCollection<CommandViewModel> SiteCommands
        {
            get { return _siteCommands; }
            set { _siteCommands = value; }
        }

        #endregion
        #region Public Methods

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

        /// <summary>
        /// Each branch sets ToolbarCommands and HelpIndex before calling
        /// updateSiteCommendsInToolbar, so the refresh sees the new values. The commands collection
        /// is shared by reference, not copied. For example, TabNamen.Schleusen puts
        /// SchleusenViewModel.SiteCommands into the toolbar.
        /// </summary>
        public void updateToolbarCommands(TabNamen tabname)
        {
            switch (tabname)
            {
                case TabNamen.Setup:
                    ToolbarCommands = SetupViewModel.SiteCommands;
                    HelpIndex = SetupViewModel.HelpIndex;
                    _updatecontroller.updateSiteCommendsInToolbar();
                    break;
                case TabNamen.Schaltkontakte:
                    ToolbarCommands = SchaltkontakteViewModel.SiteCommands;
                    HelpIndex = SchaltkontakteViewModel.HelpIndex;
                    _updatecontroller.updateSiteCommendsInToolbar();
                    break;
                case TabNamen.Schleusen:
                    ToolbarCommands = SchleusenViewModel.SiteCommands;
                    HelpIndex = SchleusenViewModel.HelpIndex;
                    _updatecontroller.updateSiteCommendsInToolbar();
                    break;
                case TabNamen.InterneÖffnertaste:
                    ToolbarCommands = IntÖffnerTastenViewModel.SiteCommands;
                    HelpIndex = IntÖffnerTastenViewModel.HelpIndex;
                    _updatecontroller.updateSiteCommendsInToolbar();
                    break;
                case TabNamen.ExterneÖffnertaste:
                    ToolbarCommands = ExtÖffnerTastenViewModel.SiteCommands;
                    HelpIndex = ExtÖffnerTastenViewModel.HelpIndex;
                    _updatecontroller.updateSiteCommendsInToolbar();
                    break;
                case TabNamen.RufExtÖffnertaste:
                    ToolbarCommands = RufMitExtTueroffnertastenViewModel.SiteCommands;
                    HelpIndex = RufMitExtTueroffnertastenViewModel.HelpIndex;
                    _updatecontroller.updateSiteCommendsInToolbar();
                    break;
                default:
                    // Builds a fresh collection from the command-bar XML instead of reusing
                    // _siteCommands, so the default toolbar is a new list each time this branch
                    // runs.
                    ToolbarCommands = buildSiteCommands(BRIVOTO64LifeCircleManager.Instance.CurrentUser);
                    HelpIndex = this.HelpIndex;
                    _updatecontroller.updateSiteCommendsInToolbar();
                    break;
            }
        }
        #endregion

        #region Private Helpers

        /// <summary>
        /// The XML node is fetched for the current user read again from the manager. The result
        /// keeps the document order of the child nodes. Every child must be an element with an id
        /// attribute and Beschreibung, Icon1 and HilfeIndex children, because a missing attribute
        /// or node gives null and the following .Value or .InnerText throws.
        /// </summary>
        private ObservableCollection<CommandViewModel> buildSiteCommands(UserMode modus)
        {

            ObservableCollection<CommandViewModel> siteCommands = new ObservableCollection<CommandViewModel>();

            CommandViewModel commandVM = null;

            XmlNode Parent = _myConfigProvider.getCommandBarConfig(BRIVOTO64LifeCircleManager.Instance.CurrentUser);

            // One CommandViewModel is added per child node; ids not matched below still get an
            // entry through the else branch.
            foreach (XmlNode Elem in Parent.ChildNodes)
            {
                if (Elem.Attributes["id"].Value == "10")
                {
                    string Content = GlobalHelpers.getFromProperties(Elem.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI);
                    // The label is the Beschreibung text looked up in the GUI properties. The
                    // command can execute only while VABusController reports IstVerbunden. The
                    // enable attribute is passed through as a string.
                    commandVM = new CommandViewModel(Content, new RelayCommand(param => _commandcontroller.openLeseVaBusAuswahl(), param => VABusController.Instance.IstVerbunden), Elem.Attributes["enable"].Value);
                }
                else if (Elem.Attributes["id"].Value == "11")
                {
                    string Content = GlobalHelpers.getFromProperties(Elem.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI);
                    commandVM = new CommandViewModel(Content, new RelayCommand(param => _commandcontroller.openSchreibeVaBusAuswahl(), param => VABusController.Instance.IstVerbunden), Elem.Attributes["enable"].Value);
                }
                else if (Elem.Attributes["id"].Value == "13")
                {
                    string Content = GlobalHelpers.getFromProperties(Elem.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI);
                    // Ids 13 and 17 run loadDefault and setBack on this instance and have no
                    // execute condition.
                    commandVM = new CommandViewModel(Content, new RelayCommand(param => loadDefault()), Elem.Attributes["enable"].Value);
                }
                else if (Elem.Attributes["id"].Value == "17")
                {
                    string Content = GlobalHelpers.getFromProperties(Elem.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI);
                    commandVM = new CommandViewModel(Content, new RelayCommand(param => setBack()), Elem.Attributes["enable"].Value);
                }
                else if (Elem.Attributes["id"].Value == "100")
                {
                    string Content = GlobalHelpers.getFromProperties(Elem.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI);
                    // Entry with id 100 is given a fixed width of "20" and its enable flag
                    // switched off. Its image-only visibility is not read from the XML.
                    commandVM = new CommandViewModel(Content, new RelayCommand(param => nothing()));
                    commandVM.EnableDisableCommand = false;
                    commandVM.StandardBild = "/BRIVOTO602-02;component/" + Elem.SelectNodes("Icon1").Item(0).InnerText;
                    commandVM.HilfeIndex = Elem.SelectNodes("HilfeIndex").Item(0).InnerText;
                    commandVM.Width = "20";
                    commandVM.VisibTypeTextBox = GlobalHelpers.stringtoBool(Elem.SelectNodes("VisibleText").Item(0).InnerText);
                    commandVM.VisibTypeImageFull = GlobalHelpers.stringtoBool(Elem.SelectNodes("VisibleImageFull").Item(0).InnerText);
                }
                else
                {

                    string Content = GlobalHelpers.getFromProperties(Elem.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI);
                    // Any other id becomes a command that does nothing, passed "false" as its
                    // enable string. All three visibility flags are read from the XML.
                    commandVM = new CommandViewModel(Content, new RelayCommand(param => nothing()), "false");
                    commandVM.StandardBild = "/BRIVOTO602-02;component/" + Elem.SelectNodes("Icon1").Item(0).InnerText;
                    commandVM.HilfeIndex = Elem.SelectNodes("HilfeIndex").Item(0).InnerText;
                    commandVM.VisibTypeTextBox = GlobalHelpers.stringtoBool(Elem.SelectNodes("VisibleText").Item(0).InnerText);
                    commandVM.VisibTypeImageFull = GlobalHelpers.stringtoBool(Elem.SelectNodes("VisibleImageFull").Item(0).InnerText);
                    commandVM.VisibTypeImage = GlobalHelpers.stringtoBool(Elem.SelectNodes("VisibleImage").Item(0).InnerText);
                }
                // Runs for every branch, so ids 10, 11, 13 and 17 get their icon path and help
                // index only here.
                commandVM.Id = Elem.Attributes["id"].Value;
                commandVM.StandardBild = "/BRIVOTO602-02;component/" + Elem.SelectNodes("Icon1").Item(0).InnerText;
                commandVM.HilfeIndex = Elem.SelectNodes("HilfeIndex").Item(0).InnerText;
                siteCommands.Add(commandVM);
                // Reset so no branch can reuse the previous entry's object.
                commandVM = null;
            }
            return siteCommands;

        }
        #endregion

    }
}
