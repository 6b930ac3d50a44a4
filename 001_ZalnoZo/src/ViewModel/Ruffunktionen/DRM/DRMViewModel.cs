/*
 * Workspace view model for a DRM page that holds four child view models (setup, Ruhetexte,
 * Einträge, diagnosis) and swaps the shared toolbar between their command lists and its own. The
 * constructor builds its own commands from the current user's command bar XML and recreates the
 * child view models. If the update controller and the main view model both have a tab controller,
 * it then restores the remembered tab and loads that tab's toolbar. updateToolbarCommands picks
 * the command list and help index for a tab name and then has the update controller refresh the
 * toolbar.
 */
using ZalnoZo.Controller;
using ZalnoZo.Data;
using ZalnoZo.DataAccess;
using ZalnoZo.Helpers;
using ZalnoZo.ViewModel.Ruffunktionen.RCDRM;
using ZalnoZo.ViewModel.Ruffunktionen.RCDIM;
using System.Windows.Controls;
using System.Windows;
using System.Collections.ObjectModel;
using System.Windows.Threading;
using System.Xml;
using ZalnoZo.View.Ruffunktionen.DRM;

namespace ZalnoZo.ViewModel.Ruffunktionen.DRM
{
    public class DRMViewModel : WorkspaceViewModel
    {
        

        #region Member
        /// <summary>
        /// Shared singletons: the config provider supplies the command bar XML, and the update
        /// controller holds the remembered tab state and refreshes the toolbar.
        /// </summary>
        private ConfigProvider _myConfigProvider = ConfigProvider.Instance;
        XMLProjectdataManager manager = XMLProjectdataManager.Instance;
        ViewModelUpdateController _updatecontroller = ViewModelUpdateController.Instance;
        CommandController _commandcontroller = CommandController.Instance;
        /// <summary>
        /// The field initializers create the child view models, but the constructor replaces each
        /// of them before it returns.
        /// </summary>
        DRMSetupViewModel _setupViewModel = new DRMSetupViewModel();
        DRMRuhetexteViewModel _ruhetextViewModel = new DRMRuhetexteViewModel();
        RC_DIMDRMCOMEinträgeViewModel _einträgeViewModel = new RC_DIMDRMCOMEinträgeViewModel(Globals.Geräteanschlüsse.DRM);
        RCDRMDiagnoseViewModel _RCDRMDiagnoseViewModel = new RCDRMDiagnoseViewModel(Globals.Geräteanschlüsse.DRM);
        #endregion

        #region Properties
        public DRMSetupViewModel SetupViewModel
        {
            get { return _setupViewModel; }
            set { _setupViewModel = value; OnPropertyChanged("SetupViewModel"); }
        }
        public DRMRuhetexteViewModel DRMRuhetextViewModel
        {
            get { return _ruhetextViewModel; }
            set { _ruhetextViewModel = value; OnPropertyChanged("DRMRuhetextViewModel"); }
        }
        public RC_DIMDRMCOMEinträgeViewModel EinträgeViewModel
        {
            get { return _einträgeViewModel; }
            set { _einträgeViewModel = value; OnPropertyChanged("EinträgeViewModel"); }
        }
        public RCDRMDiagnoseViewModel RCDRMDiagnoseViewModel
        {
            get { return _RCDRMDiagnoseViewModel; }
            set { _RCDRMDiagnoseViewModel = value; OnPropertyChanged("RCDRMDiagnoseViewModel"); }
        }
        /// <summary>
        /// Own command list built from the command bar XML; unlike the child view model setters,
        /// its setter raises no PropertyChanged.
        /// </summary>
        private ObservableCollection<CommandViewModel> _siteCommands;
        public ObservableCollection<CommandViewModel> SiteCommands
        {
            get { return _siteCommands; }
            set { _siteCommands = value; }
        }
        #endregion



        //Konstruktor
        public DRMViewModel()
        {
            // Starting help index; the Default and fallback branches of updateToolbarCommands keep
            // whatever HelpIndex already holds, so a restored Default tab shows this one.
            HelpIndex = "5500";
            // Built before the child view models are replaced; it reads only the config XML and
            // singletons.
            _siteCommands = buildSiteCommands(Controller.BRIVOTO64LifeCircleManager.Instance.CurrentUser);
            
            // Goes through the setters so PropertyChanged is raised for each replaced child view
            // model.
            SetupViewModel = new DRMSetupViewModel();
            DRMRuhetextViewModel = new DRMRuhetexteViewModel();
            EinträgeViewModel = new RC_DIMDRMCOMEinträgeViewModel(Globals.Geräteanschlüsse.DRM);
            RCDRMDiagnoseViewModel = new RCDRMDiagnoseViewModel(Globals.Geräteanschlüsse.DRM);

            // Tab state is restored only when both tab controllers exist; otherwise the
            // constructor does not set ToolbarCommands at all.
            if (_updatecontroller.CurrentTabController != null  && _updatecontroller.Mainviewmodel.CurrentTabController != null)
            {
                SelectedTabIndex = _updatecontroller.SelectedTab;
                SelectedTab = _updatecontroller.LastSelectedTabItem;
                if (SelectedTab != null)
                {
                    // The tab item's Name is mapped to a TabNamen value, which picks the toolbar;
                    // for example, a name mapped to Diagnose loads the diagnosis commands.
                    updateToolbarCommands(
                    GlobalHelpers.getTabnamesasEnum(SelectedTab.Name));
                }
                else
                {
                    // With no remembered tab item, this view model's own commands are used.
                    updateToolbarCommands(Globals.TabNamen.Default);
                }

            }
            

            

        }
        #region Methoden
        public void loadDefault()
        {

        }

        public void setBack()
        { }

        public void LadeGeräte(Globals.XMLTypes ConfigOrDefault)
        {
            
        }

        public void savePropertiesToXML()
        {

        }
        
        

     
     
        /// <summary>
        /// Turns each child node of the command bar XML into a CommandViewModel, in document order.
        /// Every node needs an id attribute and Beschreibung, Icon1 and HilfeIndex child elements,
        /// because those are read unconditionally; ids 10, 11, 13 and 17 also read an enable
        /// attribute, while the others read visibility elements instead.
        /// </summary>
        private ObservableCollection<CommandViewModel> buildSiteCommands(Globals.UserMode modus)
        {
            ObservableCollection<CommandViewModel> siteCommands = new ObservableCollection<CommandViewModel>();

            CommandViewModel cviewmodel = null;

            // The XML is fetched for the lifecycle manager's current user.
            XmlNode test = _myConfigProvider.getCommandBarConfig(Controller.BRIVOTO64LifeCircleManager.Instance.CurrentUser);
            foreach (XmlNode node in test.ChildNodes)
            {
                if (node.Attributes["id"].Value == "10")
                {
                    // The Beschreibung text is a key that is looked up in the GUI properties to
                    // get the display name.
                    string name = GlobalHelpers.getFromProperties(node.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI);
                    // Ids 10 and 11 open the read and write VaBus selection, and they can execute
                    // only while VABusController reports a connection.
                    cviewmodel = new CommandViewModel(name,
                   new RelayCommand(param => _commandcontroller.openLeseVaBusAuswahl(), param => VABusController.Instance.IstVerbunden), node.Attributes["enable"].Value);
                }
                else if (node.Attributes["id"].Value == "11")
                {
                    string name = GlobalHelpers.getFromProperties(node.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI);
                    cviewmodel = new CommandViewModel(name,
                    new RelayCommand(param => _commandcontroller.openSchreibeVaBusAuswahl(), param => VABusController.Instance.IstVerbunden), node.Attributes["enable"].Value);
                }
                else if (node.Attributes["id"].Value == "13")
                {
                    string name = GlobalHelpers.getFromProperties(node.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI);
                    // Ids 13 and 17 call loadDefault and setBack, with no can-execute delegate
                    // passed.
                    cviewmodel = new CommandViewModel(name, new RelayCommand(param => this.loadDefault()), node.Attributes["enable"].Value);
                }
                else if (node.Attributes["id"].Value == "17")
                {
                    string  name = GlobalHelpers.getFromProperties(node.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI);
                    cviewmodel = new CommandViewModel(name, new RelayCommand(param => this.setBack()), node.Attributes["enable"].Value);
                }
                else if (node.Attributes["id"].Value == "100")
                {
                    string name = GlobalHelpers.getFromProperties(node.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI);
                    // Id 100 gets a command with EnableDisableCommand false and a width of 20, and
                    // it reads VisibleText and VisibleImageFull but not VisibleImage.
                    cviewmodel = new CommandViewModel(name, new RelayCommand(param => this.nothing()));
                    cviewmodel.EnableDisableCommand = false;
                    cviewmodel.StandardBild = "/BRIVOTO602-02;component/" + node.SelectNodes("Icon1").Item(0).InnerText;
                    cviewmodel.HilfeIndex = node.SelectNodes("HilfeIndex").Item(0).InnerText;
                    cviewmodel.Width = "20";
                    cviewmodel.VisibTypeTextBox = GlobalHelpers.stringtoBool(node.SelectNodes("VisibleText").Item(0).InnerText);
                    cviewmodel.VisibTypeImageFull = GlobalHelpers.stringtoBool(node.SelectNodes("VisibleImageFull").Item(0).InnerText);
                }
                else
                {
                    string name = GlobalHelpers.getFromProperties(node.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI);
                    // Any other id is built with the enable value "false", and it is the only
                    // branch that also reads VisibleImage.
                    cviewmodel = new CommandViewModel(name, new RelayCommand(param => this.nothing()), "false");


                    cviewmodel.StandardBild = "/BRIVOTO602-02;component/" + node.SelectNodes("Icon1").Item(0).InnerText;
                    cviewmodel.HilfeIndex = node.SelectNodes("HilfeIndex").Item(0).InnerText;
                    cviewmodel.VisibTypeTextBox = GlobalHelpers.stringtoBool(node.SelectNodes("VisibleText").Item(0).InnerText);
                    cviewmodel.VisibTypeImageFull = GlobalHelpers.stringtoBool(node.SelectNodes("VisibleImageFull").Item(0).InnerText);
                    cviewmodel.VisibTypeImage = GlobalHelpers.stringtoBool(node.SelectNodes("VisibleImage").Item(0).InnerText);
                }

                // Id is copied for every node, whichever branch was taken.
                cviewmodel.Id = node.Attributes["id"].Value;
                // This is applied to every id after the branches, so it overrides the values set
                // above. For example, Icon1 "Icons/a.png" gives
                // "/BRIVOTO602-02;component/Icons/a.png".
                cviewmodel.StandardBild = "/BRIVOTO602-02;component/" + node.SelectNodes("Icon1").Item(0).InnerText;
                cviewmodel.HilfeIndex = node.SelectNodes("HilfeIndex").Item(0).InnerText;
                // The collection keeps the order of the XML child nodes.
                siteCommands.Add(cviewmodel);
                cviewmodel = null;
            }

            return siteCommands;
        }
        #endregion

        /// <summary>
        /// Symbole in der Toolbar anpassen
        /// </summary>
        /// <param name="tabname"></param>
        public void updateToolbarCommands(Globals.TabNamen tabname)
        {
            // Every case except Servicenamen sets ToolbarCommands and then calls
            // updateSiteCommendsInToolbar on the shared update controller.
            switch (tabname)
            {
                case Globals.TabNamen.Setup:
                    ToolbarCommands = SetupViewModel.SiteCommands;
                    HelpIndex = SetupViewModel.HelpIndex;
                    _updatecontroller.updateSiteCommendsInToolbar();
                    break;
                case Globals.TabNamen.Einträge:
                    // Unlike the other children, the Einträge commands are rebuilt from XML for
                    // the current user on each call instead of reusing a stored list.
                    ToolbarCommands = _einträgeViewModel.buildSiteCommands(Controller.BRIVOTO64LifeCircleManager.Instance.CurrentUser);
                    HelpIndex = _einträgeViewModel.HelpIndex;
                    _updatecontroller.updateSiteCommendsInToolbar();
                    break;
                case Globals.TabNamen.Ruhetexte:
                    ToolbarCommands = _ruhetextViewModel.SiteCommands;
                    HelpIndex = _ruhetextViewModel.HelpIndex;
                    _updatecontroller.updateSiteCommendsInToolbar();
                    break;
                // Ruhetext and Ruhetexte share the same commands and help index.
                case Globals.TabNamen.Ruhetext:
                    ToolbarCommands = _ruhetextViewModel.SiteCommands;
                    HelpIndex = _ruhetextViewModel.HelpIndex;
                    _updatecontroller.updateSiteCommendsInToolbar();
                    break;
                case Globals.TabNamen.Diagnose:
                    ToolbarCommands = _RCDRMDiagnoseViewModel.SiteCommands;
                    HelpIndex = _RCDRMDiagnoseViewModel.HelpIndex;
                    _updatecontroller.updateSiteCommendsInToolbar();
                    break;
                //Toolbarbefehle zum xml initialisieren
                case Globals.TabNamen.Default:
                   // Rebuilt on each call instead of reusing SiteCommands; HelpIndex is left as it
                   // was.
                   ToolbarCommands = buildSiteCommands(Controller.BRIVOTO64LifeCircleManager.Instance.CurrentUser);
                   HelpIndex = HelpIndex;
                   _updatecontroller.updateSiteCommendsInToolbar();
                    break;
                case Globals.TabNamen.Servicenamen:
                    // Servicenamen leaves the toolbar, the commands and the help index unchanged.
                    break;
                default:
                    //Toolbarbefehle zum xml initialisieren
                    ToolbarCommands = buildSiteCommands(Controller.BRIVOTO64LifeCircleManager.Instance.CurrentUser);
                    _updatecontroller.updateSiteCommendsInToolbar();
                    HelpIndex = HelpIndex;
                    break;
            }
            
        }

    }
}
