/*
 * Backs the editing page for the RC, DIM, DRM and COM entry list. The constructor picks the help
 * topic from the connected device, decides whether RC or DRM controls show, builds the
 * configurable command bar and the fixed navigation commands, and loads entries, DRM setup and
 * doors from the temporary project XML. Navigation and edit commands delegate to the entries
 * model, which keeps its own current entry, and navigation results are copied into
 * AusgewählterEintrag so bindings update. LadeGeräte reloads the same data from a chosen source,
 * and the sort-mode properties all read the DRM setup's Standardsortierung, so changing it
 * re-announces the dependent visibility properties.
 */
namespace ZalnoZo.ViewModel.Ruffunktionen.RCDIM
{
    using ZalnoZo.ViewModel.Allgemein;
    using ZalnoZo;
    using ZalnoZo.Controller;
    using ZalnoZo.Data;
    using static ZalnoZo.Data.Globals;
    using ZalnoZo.DataAccess;
    using ZalnoZo.Helpers;
    using ZalnoZo.Model.Allgemein;
    using ZalnoZo.Model.Rufkontrolle.RCDIM;
    using ZalnoZo.Model.Rufkontrolle.DRM;
    using ZalnoZo.Resources;
    using ZalnoZo.View.Actionwindows.Sortierung;
    using ZalnoZo.ViewModel;
    using ZalnoZo.ViewModel.Actionwindows;
    using ZalnoZo.ViewModel.Actionwindows.Sortierung;
    using ZalnoZo.ViewModel.Actionwindows.Suchen;
    using System;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using System.Xml;
    using ZalnoZo.Model.Rufkontrolle;

    /// <summary>
    /// Derives from WorkspaceViewModel, whose OnPropertyChanged, HelpIndex and ToolTip members this
    /// class uses for bindings and context help.
    /// </summary>
    public class RC_DIMDRMCOMEinträgeViewModel : WorkspaceViewModel
    {
        #region Fields

        // Util Objects //
        private ConfigProvider _myConfigProvider = ConfigProvider.Instance;
        private XMLProjectdataManager _projectManager = XMLProjectdataManager.Instance;
        private CommandController _commandcontroller = CommandController.Instance;
        /// <summary>
        /// Device the page was opened for; it is set in every constructor branch and read by
        /// showList to choose which list window opens.
        /// </summary>
        private Geräteanschlüsse aufgerufenes_gerät;

        // Member
        private DRMSetupModel _drmsetupdModel = new DRMSetupModel();

        /// <summary>
        /// Exposed as RCNummerListe, KlemmenListe and KlemmenAnListe; swapping a whole list through
        /// its setter raises the property notification, while edits inside a list notify through
        /// ObservableCollection itself.
        /// </summary>
        private ObservableCollection<string> _RCNummern = new ObservableCollection<string>();
        private ObservableCollection<string> _Klemmen = new ObservableCollection<string>();
        private ObservableCollection<string> _KlemmenAn = new ObservableCollection<string>();
        private TürModel[] _türen;
        /// <summary>
        /// Entry currently shown by this view model; navigation methods set it from the entries
        /// model's result, whereas setBack and LadeGeräte work on the entries model's own
        /// AusgewählterEintrag.
        /// </summary>
        private RD_DIM_DRM_COMEintragModel _ausgewählterEintrag = new RD_DIM_DRM_COMEintragModel();
        private SystemSetupModel _syssetup = new SystemSetupModel();
        /// <summary>
        /// Replaced by the XML load in the constructor, so the RCDRM instance created here is not
        /// the one the page edits.
        /// </summary>
        private RC_DIM_DRM_COMEinträgeModel _alleEinträgeModel = new RC_DIM_DRM_COMEinträgeModel(Geräteanschlüsse.RCDRM);
        private RCCheckboxesUserControlViewModel _CheckboxListmodel = RCCheckboxesUserControlViewModel.Instance;
        private StandardSortSliderViewModel _standardSliderViewModel;
        private bool _enableRCDropDownRCConig;

        /// <summary>
        /// Visibility of the RC-only controls, fixed in the constructor; DRMHidden is derived from
        /// it.
        /// </summary>
        private Visibility _RCHidden;

        // Commands //
        private CommandViewModel backCoomand;
        private CommandViewModel forwardCoomand;
        private CommandViewModel firstCoomand;
        private CommandViewModel lastCoomand;
        private CommandViewModel createNewLogicalNumber;
        private CommandViewModel listenDruck;
        private CommandViewModel openFreeSortList;

        private ObservableCollection<CommandViewModel> _siteCommands;
        #endregion

        #region Constructor

        public RC_DIMDRMCOMEinträgeViewModel(Geräteanschlüsse gerät)
        {
            // The help topic follows the connection state: DIM first, then RC, then plain DRM; the
            // tooltip flag is cleared only in the DIM and RC cases.
            if (GeräteAccessNodeController.Instance.DIMConnected == true)
            {
                this.HelpIndex = KontextHilfeText.RC_DIM_Einträge;
                ToolTip = false;
                this.aufgerufenes_gerät = gerät;
            }
            else
            {
                if (GeräteAccessNodeController.Instance.RCConnected)
                {
                    this.HelpIndex = KontextHilfeText.RC_DRM_Einträge;
                    ToolTip = false;
                }
                else
                {
                    this.HelpIndex = KontextHilfeText.DRM_Einträge;
                }
                this.aufgerufenes_gerät = gerät;
            }

            _syssetup = _projectManager.ladeSystemSetup(XMLTypes.tempXML);
            // RC controls show only when the project system is the literal "1+n System 711" and
            // the page was not opened for DRM; e.g. that system with RCDRM gives Visible, while
            // the same system with DRM, or any other system text, gives Collapsed.
            if (_syssetup.System != "1+n System 711" || gerät.Equals(Geräteanschlüsse.DRM))
            {
                _RCHidden = System.Windows.Visibility.Collapsed;
            }
            else
            {
                _RCHidden = System.Windows.Visibility.Visible;
            }

            // The command bar is built before the entries load; its lambdas read AlleEinträgeModel
            // when they run, so they act on the model loaded below and on any model LadeGeräte
            // assigns later.
            _siteCommands = this.buildSiteCommands(BRIVOTO64LifeCircleManager.Instance.CurrentUser);
            _CheckboxListmodel = RCCheckboxesUserControlViewModel.Instance;
            InitializeCommands();

            // Every load in the constructor reads the temporary XML; LadeGeräte lets the caller
            // choose the source instead.
            _alleEinträgeModel = _projectManager.ladeRC_DIM_DRMCOMEinträge(XMLTypes.tempXML);
            _drmsetupdModel = _projectManager.ladeDRMSetup(XMLTypes.tempXML);

            _türen = _projectManager.ladeTüren(XMLTypes.tempXML);

            // The slider view model receives this page as its constructor argument.
            this._standardSliderViewModel = new StandardSortSliderViewModel(this);

            // Support loading entries saved with old settings
            if (GeräteAccessNodeController.Instance.DIMConnected)
            {
                foreach (RD_DIM_DRM_COMEintragModel item in _alleEinträgeModel.AlleEinträge)
                {
                    // Only entries whose EintragDIMGerecht flag is false are converted; without a
                    // DIM connection the loop is skipped and entries stay as loaded.
                    if (!item.EintragDIMGerecht)
                    {
                        item.macheEintragDimGerecht();
                    }
                }
            }
        }

        #endregion

        #region View Stuffs

        public System.Windows.Media.SolidColorBrush MenuebackgroundColor
        {
            get
            {
                return Globals.MENUBACKGROUND;
            }
        }

        /// <summary>
        /// Each of these access flags asks the access controller on every read, using a key from
        /// Globals; none raises a change notification, so a binding sees a new answer only when it
        /// re-reads.
        /// </summary>
        public bool DRMLogInputEnable
        {
            get
            {
                return (GeräteAccessNodeController.Instance.GetAccessForControl(Globals.DRM_Log_Nummer));
            }
        }

        public bool RCDropDown
        {
            get
            {
                return (GeräteAccessNodeController.Instance.GetAccessForControl(Globals.RC_DROPDOWN));
            }
        }

        public bool GerätDropDown
        {
            get
            {
                return (GeräteAccessNodeController.Instance.GetAccessForControl(Globals.RC_GERAET_DROPDOWN));
            }
        }

        public bool KlemmeDropDown
        {
            get
            {
                return (GeräteAccessNodeController.Instance.GetAccessForControl(Globals.RC_Klemme_DROPDOWN));
            }
        }

        public StandardSortSliderViewModel StandardSliderViewModel
        {
            get { return this._standardSliderViewModel; }
            set { this._standardSliderViewModel = value; }
        }

        public TürModel[] Türen
        {
            get { return this._türen; }
            set
            {
                this._türen = value;
                this.OnPropertyChanged("Türen");
            }
        }

        public Visibility RCHidden
        {
            get { return this._RCHidden; }
            set { this._RCHidden = value; }
        }

        /// <summary>
        /// Visible exactly when RCHidden is Collapsed and Collapsed otherwise, so the RC and DRM
        /// control groups are never shown together.
        /// </summary>
        public Visibility DRMHidden
        {
            get
            {
                if (this._RCHidden == Visibility.Collapsed)
                {
                    return Visibility.Visible;
                }
                else
                {
                    return Visibility.Collapsed;
                }
            }
        }

        public RC_DIM_DRM_COMEinträgeModel AlleEinträgeModel
        {
            get { return this._alleEinträgeModel; }
            set
            {
                this._alleEinträgeModel = value;
                this.OnPropertyChanged("AlleEinträgeModel");
            }
        }

        public RD_DIM_DRM_COMEintragModel AusgewählterEintrag
        {
            get { return this._ausgewählterEintrag; }
            set
            {
                this._ausgewählterEintrag = value;
                this.OnPropertyChanged("AusgewählterEintrag");
            }
        }

        public bool EnableRCDropDownRCConfig
        {
            get { return this._enableRCDropDownRCConig; }
            set { this._enableRCDropDownRCConig = value; }
        }

        public ObservableCollection<string> RCNummerListe
        {
            get { return this._RCNummern; }
            set
            {
                this._RCNummern = value;
                this.OnPropertyChanged("RCNummerListe");
            }
        }

        public ObservableCollection<string> KlemmenListe
        {
            get { return this._Klemmen; }
            set
            {
                this._Klemmen = value;
                this.OnPropertyChanged("KlemmenListe");
            }
        }

        public ObservableCollection<string> KlemmenAnListe
        {
            get { return this._KlemmenAn; }
            set
            {
                this._KlemmenAn = value;
                this.OnPropertyChanged("KlemmenAnListe");
            }
        }

        #endregion

        #region Commands

        /// <summary>
        /// These command properties hold the instances built once by InitializeCommands during
        /// construction.
        /// </summary>
        public CommandViewModel BackCoomand
        {
            get { return this.backCoomand; }
            set { this.backCoomand = value; }
        }

        public CommandViewModel ForwardCoomand
        {
            get { return this.forwardCoomand; }
            set { this.forwardCoomand = value; }
        }

        public CommandViewModel FirstCoomand
        {
            get { return this.firstCoomand; }
            set { this.firstCoomand = value; }
        }

        public CommandViewModel LastCoomand
        {
            get { return this.lastCoomand; }
            set { this.lastCoomand = value; }
        }

        public CommandViewModel CreateNewLogicalNumber
        {
            get { return this.createNewLogicalNumber; }
            set { this.createNewLogicalNumber = value; }
        }

        public CommandViewModel ListenDruck
        {
            get { return this.listenDruck; }
            set { this.listenDruck = value; }
        }

        public CommandViewModel OpenFreeSortList
        {
            get { return this.openFreeSortList; }
            set { this.openFreeSortList = value; }
        }

        /// <summary>
        /// Command bar items produced by buildSiteCommands for the user who was current when the
        /// page was constructed.
        /// </summary>
        public ObservableCollection<CommandViewModel> SiteCommands
        {
            get { return this._siteCommands; }
            set { this._siteCommands = value; }
        }

        #endregion

        #region Combobox Einträge

        /// <summary>
        /// Stored in the DRM setup model rather than in this class, so LadeGeräte replacing that
        /// model changes what this returns; the setter also re-announces the two visibility
        /// properties that depend on it.
        /// </summary>
        public RationSelect DRMStandarsortierung
        {
            get { return _drmsetupdModel.Standardsortierung; }
            set
            {
                _drmsetupdModel.Standardsortierung = value;
                OnPropertyChanged("DRMStandarsortierung");
                OnPropertyChanged("ShowRCStandardSortierung");
                OnPropertyChanged("ShowFreieSortierung");
            }
        }

        /// <summary>
        /// Getter with a side effect: without a DIM connection free sorting is allowed; with DIM it
        /// is allowed only if the RC-DIM setup in the temporary XML, reloaded on each read, has
        /// DIMFunktionsweise true. Otherwise the getter forces the standard sort back to First
        /// through the setter, raising its notifications, and returns false.
        /// </summary>
        public bool FreieSortierungEnable
        {
            get
            {
                if (!GeräteAccessNodeController.Instance.DIMConnected)
                {
                    return true;
                }

                if (GeräteAccessNodeController.Instance.DIMConnected)
                {
                    if (_projectManager.ladeRCDIMSetup(XMLTypes.tempXML).DIMFunktionsweise.Equals(true))
                    {
                        return true;
                    }
                }

                this.DRMStandarsortierung = RationSelect.First;
                return false;
            }
        }

        /// <summary>
        /// Visible only for First. The getter also raises ShowFreieSortierung so that panel
        /// re-reads alongside it; e.g. Second gives Collapsed here and Visible there.
        /// </summary>
        public Visibility ShowRCStandardSortierung
        {
            get
            {
                if (this.DRMStandarsortierung.Equals(RationSelect.First))
                {
                    this.OnPropertyChanged("ShowFreieSortierung");
                    return Visibility.Visible;
                }
                else
                {
                    this.OnPropertyChanged("ShowFreieSortierung");
                    return Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// Visible only for Second, so with First the RC standard-sort panel shows and this one
        /// hides.
        /// </summary>
        public Visibility ShowFreieSortierung
        {
            get
            {
                if (this.DRMStandarsortierung.Equals(RationSelect.Second))
                {
                    return Visibility.Visible;
                }
                else
                {
                    return Visibility.Collapsed;
                }
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Reloads the page from the given source. The DRM setup loads first because
        /// DRMStandarsortierung reads from it, and reassigning its own value through the property
        /// raises the notifications. Entries come from the given source, but doors always come from
        /// the temporary XML. FreieSortierungEnable is announced after loading so its getter can
        /// reset the sort to First when DIM mode forbids free sorting.
        /// </summary>
        public void LadeGeräte(XMLTypes ConfigOrDefault)
        {
            this._drmsetupdModel = _projectManager.ladeDRMSetup(ConfigOrDefault);
            RationSelect sel = this._drmsetupdModel.Standardsortierung;
            this.DRMStandarsortierung = sel;

            this.AlleEinträgeModel = _projectManager.ladeRC_DIM_DRMCOMEinträge(ConfigOrDefault);
            this.Türen = _projectManager.ladeTüren(XMLTypes.tempXML);

            this.OnPropertyChanged("FreieSortierungEnable");
            this.OnPropertyChanged("DRMStandarsortierung");

            // Runs after the new entries model is assigned, so the RC lists refreshed are those of
            // the freshly loaded model's selected entry.
            this.AlleEinträgeModel.AusgewählterEintrag.RefreshAllRCLists();
        }

        public void savePropertiesToXML()
        {
        }

        /// <summary>
        /// Delegates entirely to GlobalHelpers without passing this page's model.
        /// </summary>
        public void createFullSetofEntries()
        {
            GlobalHelpers.createFullSetofEntries();
        }

        public void löscheAlleEinträge()
        {
            this.AlleEinträgeModel.löscheAlleEinträge();
        }

        /// <summary>
        /// Adding is delegated to the entries model; command bar id 13 enables it through the
        /// model's HelpersCanAddNewEintragCommandBeExecuted check.
        /// </summary>
        public void erstelleNeuenEintrag()
        {
            this.AlleEinträgeModel.addNewEintrag();
        }

        /// <summary>
        /// Method to delete the selected entry.
        /// </summary>
        public void delete()
        {
            // Removal acts on the entries model's current entry, and command bar id 14 enables it
            // through HelpersCanDeleteEintragCommandBeExecuted.
            this.AlleEinträgeModel.removeCurrentEintrag();
        }

        /// <summary>
        /// Search for items
        /// </summary>
        public void search()
        {
            // The search view model gets this page as its constructor argument; Show opens the
            // window non-modally and returns at once.
            RC_DRM_DIM_EinträgeSearchViewModel wmodel = new RC_DRM_DIM_EinträgeSearchViewModel(this);
            View.Actionwindows.Suchen.ECCodeSearch choosekindview = new View.Actionwindows.Suchen.ECCodeSearch();
            choosekindview.DataContext = wmodel;
            choosekindview.Show();
        }

        public void goOneItemBack()
        {
            // Each navigation step lets the entries model move its position and return the entry
            // now current; assigning it here raises AusgewählterEintrag's notification for the
            // view.
            this.AusgewählterEintrag = this.AlleEinträgeModel.goOneItemBack();
        }

        public void goToListFirst()
        {
            this.AusgewählterEintrag = this.AlleEinträgeModel.goToListFirst();
        }

        public void gotToListEnd()
        {
            this.AusgewählterEintrag = this.AlleEinträgeModel.gotToListEnd();
        }

        public void gottoNextItem()
        {
            this.AusgewählterEintrag = this.AlleEinträgeModel.gottoNextItem();
        }

        /// <summary>
        /// Create a new logical number for the current entry
        /// </summary>
        public void createNewLogicalNumberFor()
        {
            // The number is generated for the entries model's current entry.
            this.AlleEinträgeModel.generateLogicalNumberForCurrent();
        }

        public void showList()
        {
            // RCDRM and DRM open the RC/DRM list window, COM and DIM the DIM list window, and any
            // other device value opens nothing. Both windows bind directly to this object, so
            // edits there change the same model.
            switch (this.aufgerufenes_gerät)
            {
                case Geräteanschlüsse.RCDRM:
                case Geräteanschlüsse.DRM:
                    View.Actionwindows.RCDRMListeView eintraegeliste_window = new View.Actionwindows.RCDRMListeView();
                    eintraegeliste_window.DataContext = this;
                    eintraegeliste_window.Show();
                    break;
                case Geräteanschlüsse.COM:
                case Geräteanschlüsse.DIM:
                    View.Actionwindows.DIMListeView eintraegeliste_window2 = new View.Actionwindows.DIMListeView();
                    eintraegeliste_window2.DataContext = this;
                    eintraegeliste_window2.Show();
                    break;
            }
        }

        public void openFreeSortListMethod()
        {
            freieSortListeViewModel wmodel = new freieSortListeViewModel(this);
            freieSortierungsListe sAuswahlWindow = new freieSortierungsListe();
            sAuswahlWindow.DataContext = wmodel;
            // ShowDialog blocks until the free-sort list window closes, unlike the list and search
            // windows.
            sAuswahlWindow.ShowDialog();
        }

        /// <summary>
        /// Set selected entry to standard
        /// </summary>
        public void setBack()
        {
            // Resets the entries model's selected entry: sort position 0, all eight DIM display
            // flags off, the four before/after text lines empty, the standard sort line set to
            // First, and the RC and both terminal selections emptied.
            AlleEinträgeModel.AusgewählterEintrag.SortPos = 0;
            AlleEinträgeModel.AusgewählterEintrag.AnzeigeDIM1 = false;
            AlleEinträgeModel.AusgewählterEintrag.AnzeigeDIM2 = false;
            AlleEinträgeModel.AusgewählterEintrag.AnzeigeDIM3 = false;
            AlleEinträgeModel.AusgewählterEintrag.AnzeigeDIM4 = false;
            AlleEinträgeModel.AusgewählterEintrag.AnzeigeDIM5 = false;
            AlleEinträgeModel.AusgewählterEintrag.AnzeigeDIM6 = false;
            AlleEinträgeModel.AusgewählterEintrag.AnzeigeDIM7 = false;
            AlleEinträgeModel.AusgewählterEintrag.AnzeigeDIM8 = false;
            
            AlleEinträgeModel.AusgewählterEintrag.Zeile1Vor = "";
            AlleEinträgeModel.AusgewählterEintrag.Zeile2Vor = "";
            AlleEinträgeModel.AusgewählterEintrag.Zeile1Nach = "";
            AlleEinträgeModel.AusgewählterEintrag.Zeile2Nach = "";
            AlleEinträgeModel.AusgewählterEintrag.StandardSortAuswahlZeile = RationSelect.First;
            AlleEinträgeModel.AusgewählterEintrag.RC = "";
            AlleEinträgeModel.AusgewählterEintrag.Ausgewählte_KlemmeAn = "";
            AlleEinträgeModel.AusgewählterEintrag.Ausgewählte_Klemme = "";
        }

        public void printEntryList()
        {
            // Opens the shared print dialog; the ListenDruck command allows this only while
            // CommandController.canDruckenExecute returns true.
            ZalnoZo.Controller.CommandController.Instance.showPrintDialog();
        }

        #endregion

        #region Private Helpers

        /// <summary>
        /// Builds one command bar entry per child node of the current user's command bar
        /// configuration, dispatching on the id attribute. Every node must carry id, Beschreibung,
        /// Icon1 and HilfeIndex, and several branches also read enable and the visibility children;
        /// a missing attribute or child makes .Value, Item(0) or InnerText throw
        /// NullReferenceException, which aborts the whole bar. Each description text is resolved
        /// through the GUI property file.
        /// </summary>
        public ObservableCollection<CommandViewModel> buildSiteCommands(UserMode modus)
        {
            ObservableCollection<CommandViewModel> commandList = new ObservableCollection<CommandViewModel>();
            CommandViewModel curent_command = null;
            XmlNode commandConfig = _myConfigProvider.getCommandBarConfig(BRIVOTO64LifeCircleManager.Instance.CurrentUser);
            foreach (XmlNode command in commandConfig.ChildNodes)
            {
                // Ids 10 and 11 run openLeseVaBusAuswahl and openSchreibeVaBusAuswahl and can
                // execute only while VABusController reports IstVerbunden.
                if (command.Attributes["id"].Value == "10")
                {
                    string commandBeschreibung = GlobalHelpers.getFromProperties(command.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI);
                    curent_command = new CommandViewModel(
                        commandBeschreibung,
                        new RelayCommand(param => this._commandcontroller.openLeseVaBusAuswahl(), param => VABusController.Instance.IstVerbunden), command.Attributes["enable"].Value);
                }
                else if (command.Attributes["id"].Value == "11")
                {
                    string commandBeschreibung = GlobalHelpers.getFromProperties(command.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI);
                    curent_command = new CommandViewModel(
                        commandBeschreibung,
                        new RelayCommand((param) => this._commandcontroller.openSchreibeVaBusAuswahl(), param => VABusController.Instance.IstVerbunden), command.Attributes["enable"].Value);
                }
                else if (command.Attributes["id"].Value == "13")
                {
                    // Id 13 adds an entry, guarded by the model's add check; its enable attribute
                    // is also parsed into EnableDisableCommand.
                    string commandBeschreibung = GlobalHelpers.getFromProperties(command.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI);
                    curent_command = new CommandViewModel(
                        commandBeschreibung,
                        new RelayCommand(param => this.erstelleNeuenEintrag(), param => this.AlleEinträgeModel.HelpersCanAddNewEintragCommandBeExecuted()), command.Attributes["enable"].Value);
                    curent_command.EnableDisableCommand = GlobalHelpers.stringtoBool(command.Attributes["enable"].Value);
                    curent_command.Command.CanExecute(canexec());
                }
                else if (command.Attributes["id"].Value == "17")
                {
                    // Id 17 resets the selected entry through setBack, with its enable attribute
                    // also parsed into EnableDisableCommand.
                    string commandBeschreibung = GlobalHelpers.getFromProperties(command.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI);
                    curent_command = new CommandViewModel(
                        commandBeschreibung,
                        new RelayCommand(param => this.setBack()), command.Attributes["enable"].Value);
                    curent_command.EnableDisableCommand = GlobalHelpers.stringtoBool(command.Attributes["enable"].Value);
                }
                else if (command.Attributes["id"].Value == "15")
                {
                    // Id 15 opens the list window and id 16 the search window; their enable string
                    // goes only to the CommandViewModel constructor.
                    string commandBeschreibung = GlobalHelpers.getFromProperties(command.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI);
                    curent_command = new CommandViewModel(
                        commandBeschreibung,
                        new RelayCommand(param => this.showList()), command.Attributes["enable"].Value);
                }
                else if (command.Attributes["id"].Value == "16")
                {
                    string commandBeschreibung = GlobalHelpers.getFromProperties(command.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI);
                    curent_command = new CommandViewModel(
                        commandBeschreibung,
                        new RelayCommand(param => this.search()), command.Attributes["enable"].Value);
                }
                else if (command.Attributes["id"].Value == "14")
                {
                    // Id 14 deletes the current entry, guarded by the model's delete check.
                    string commandBeschreibung = GlobalHelpers.getFromProperties(command.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI);
                    curent_command = new CommandViewModel(
                        commandBeschreibung,
                        new RelayCommand(param => this.delete(), param => this.AlleEinträgeModel.HelpersCanDeleteEintragCommandBeExecuted()), command.Attributes["enable"].Value);
                    curent_command.EnableDisableCommand = GlobalHelpers.stringtoBool(command.Attributes["enable"].Value);
                }
                else if (command.Attributes["id"].Value == "18")
                {
                    // Id 18 deletes all entries; it is marked non-global and also reads its text,
                    // full-image and image visibility flags from the node.
                    string commandBeschreibung = GlobalHelpers.getFromProperties(command.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI);
                    curent_command = new CommandViewModel(
                        commandBeschreibung,
                        new RelayCommand(param => this.löscheAlleEinträge()), command.Attributes["enable"].Value);
                    curent_command.IsGlobal = false;
                    curent_command.EnableDisableCommand = GlobalHelpers.stringtoBool(command.Attributes["enable"].Value);
                    curent_command.StandardBild = @"/BRIVOTO602-02;component/" + command.SelectNodes("Icon1").Item(0).InnerText;
                    curent_command.HilfeIndex = command.SelectNodes("HilfeIndex").Item(0).InnerText;
                    curent_command.VisibTypeTextBox = GlobalHelpers.stringtoBool(command.SelectNodes("VisibleText").Item(0).InnerText);
                    curent_command.VisibTypeImageFull = GlobalHelpers.stringtoBool(command.SelectNodes("VisibleImageFull").Item(0).InnerText);
                    curent_command.VisibTypeImage = GlobalHelpers.stringtoBool(command.SelectNodes("VisibleImage").Item(0).InnerText);
                }
                else if (command.Attributes["id"].Value == "100")
                {
                    // Id 100 is bound to nothing(), disabled and fixed to width "20"; it reads the
                    // text and full-image visibility flags but not VisibleImage.
                    string commandBeschreibung = GlobalHelpers.getFromProperties(command.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI);
                    curent_command = new CommandViewModel(
                        commandBeschreibung,
                        new RelayCommand(param => this.nothing()));
                    curent_command.EnableDisableCommand = false;
                    curent_command.StandardBild = @"/BRIVOTO602-02;component/" + command.SelectNodes("Icon1").Item(0).InnerText;
                    curent_command.HilfeIndex = command.SelectNodes("HilfeIndex").Item(0).InnerText;
                    curent_command.Width = "20";
                    curent_command.VisibTypeTextBox = GlobalHelpers.stringtoBool(command.SelectNodes("VisibleText").Item(0).InnerText);
                    curent_command.VisibTypeImageFull = GlobalHelpers.stringtoBool(command.SelectNodes("VisibleImageFull").Item(0).InnerText);                              
                }
                else
                {
                    // Any other id is bound to nothing() and created with the enable string
                    // "false", taking its icon, help index and three visibility flags from the
                    // node.
                    string commandBeschreibung = GlobalHelpers.getFromProperties(command.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI);
                    curent_command = new CommandViewModel(
                        commandBeschreibung,
                        new RelayCommand(param => this.nothing()), "false");
                    curent_command.StandardBild = @"/BRIVOTO602-02;component/" + command.SelectNodes("Icon1").Item(0).InnerText;
                    curent_command.HilfeIndex = command.SelectNodes("HilfeIndex").Item(0).InnerText;
                    curent_command.VisibTypeTextBox = GlobalHelpers.stringtoBool(command.SelectNodes("VisibleText").Item(0).InnerText);
                    curent_command.VisibTypeImageFull = GlobalHelpers.stringtoBool(command.SelectNodes("VisibleImageFull").Item(0).InnerText);
                    curent_command.VisibTypeImage = GlobalHelpers.stringtoBool(command.SelectNodes("VisibleImage").Item(0).InnerText);                   
                }
                // Shared tail for every node: it sets Id and reassigns StandardBild and
                // HilfeIndex, so the copies set inside branches are overwritten with the same
                // values. Icon paths are the node's Icon1 text prefixed with a component resource
                // path.
                curent_command.Id = command.Attributes["id"].Value;
                curent_command.StandardBild = @"/BRIVOTO602-02;component/" + command.SelectNodes("Icon1").Item(0).InnerText;
                curent_command.HilfeIndex = command.SelectNodes("HilfeIndex").Item(0).InnerText;
                commandList.Add(curent_command);
                curent_command = null;
            }

            return commandList;
        }

        public void initSelectedRC()
        {
        }

        public void initSelectedKelemmeAn()
        {
        }

        public void initSelectedKlemme()
        {
        }

        /// <summary>
        /// Creates the fixed navigation, logical-number, free-sort and print commands; only the
        /// print command gets a can-execute predicate. The global command bar config is scanned
        /// afterwards because listenDruck must exist before its icon is set; if several nodes carry
        /// id 12, the last one's icon wins.
        /// </summary>
        private void InitializeCommands()
        {
            backCoomand = new CommandViewModel(
                   "Stepback",
                   new RelayCommand(param => this.goOneItemBack()));
            this.lastCoomand = new CommandViewModel(
                   "getLast",
                   new RelayCommand(param => this.gotToListEnd()));
            this.firstCoomand = new CommandViewModel(
                   "getLast",
                   new RelayCommand(param => this.goToListFirst()));
            this.forwardCoomand = new CommandViewModel(
                   "getLast",
                   new RelayCommand(param => this.gottoNextItem()));
            this.createNewLogicalNumber = new CommandViewModel(
                   "autoLogical",
                   new RelayCommand(param => this.createNewLogicalNumberFor()));
            this.OpenFreeSortList = new CommandViewModel(
                   "freeSortList",
                   new RelayCommand(param => this.openFreeSortListMethod()));

            this.listenDruck = new CommandViewModel(
                  ZalnoZo.Resources.ViewUIStrings.CDrucken,
                  new RelayCommand(param => this.printEntryList(), param => CommandController.Instance.canDruckenExecute()));

            XmlNode standardCommandConfig = _myConfigProvider.getCommandBarConfigGlobal(BRIVOTO64LifeCircleManager.Instance.CurrentUser);
            foreach (XmlNode gloableCommand in standardCommandConfig.ChildNodes)
            {
                if (gloableCommand.Attributes["id"].Value == "12")
                {
                    this.listenDruck.StandardBild = @"/BRIVOTO602-02;component/" + gloableCommand.SelectNodes("Icon1").Item(0).InnerText;
                }
            }                
        }

        /// <summary>
        /// Loads RCs from the temporary XML, keeps the active ones and returns the first whose
        /// Index matches exactly; an empty index or no match returns null.
        /// </summary>
        private RCModel getRCHelper(string index)
        {
            ObservableCollection<RCModel> switchitems = GlobalHelpers.getActiveRCsList(_projectManager.ladeRCs(XMLTypes.tempXML));

            if (index == "")
            {
                return null;
            }

            foreach (RCModel item in switchitems)
            {
                if (item.Index == index)
                {
                    return item;
                }
            }

            TallavelBusAnlage anlage = _projectManager.ladeSystemSetup(XMLTypes.tempXML).SystemAsEnum;

            if (GeräteAccessNodeController.Instance.RCConnected)
            {
                if (anlage.Equals(TallavelBusAnlage.N1System))
                {
                    return null;
                }
                else
                {
                    return null;
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Returns false only when the entry count has reached Globals.kMaxDRMEntries while a DRM
        /// is connected without an RC; e.g. a count equal to the limit with only DRM gives false,
        /// the same count with an RC connected gives true, and any count below the limit gives
        /// true.
        /// </summary>
        private bool canexec()
        {
            if (AlleEinträgeModel.GetNumerOfEntries() >= Globals.kMaxDRMEntries && 
                (GeräteAccessNodeController.Instance.DRMConnected && !GeräteAccessNodeController.Instance.RCConnected))
            {
                return false;
            }

            return true;
        }
        #endregion
    }
}
