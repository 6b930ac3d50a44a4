/*
 * Lets the user edit a list of DIM service-name entries loaded from the temporary project XML.
 * Each entry is tied to an RC and to a "Klemme" and "KlemmeAn" choice. Selecting an entry through
 * AusgewählterEintrag copies its RC, KlemmeAn and Klemme into the view-model setters in that
 * order. Each setter writes the value back to the entry and, where needed, reloads the dependent
 * lists from the RC model that getRCHelper finds in the shared active-RC list. The command bar
 * entries are built from the per-user XML config. Navigation, add, delete and reset commands
 * delegate to AlleEinträgeModel and then resync the selected entry.
 */
using System;
using ZalnoZo.Model.Allgemein;
using System.Collections.ObjectModel;
using System.Xml;
using ZalnoZo.DataAccess;
using ZalnoZo.Controller;
using ZalnoZo.Data;
using ZalnoZo.Resources;
using ZalnoZo.Helpers;
using ZalnoZo.ViewModel.Allgemein;
using System.Windows;
using System.Windows.Controls;
using ZalnoZo.Model.Rufkontrolle.RCDIM;
using ZalnoZo.Model.Rufkontrolle;
using System.Windows.Controls;



namespace ZalnoZo.ViewModel.Ruffunktionen.RCDIM
{
    /// <summary>
    /// Holds the selection state for one workspace. Most collaborators are process-wide singletons,
    /// so any changes made through them are seen by other view models.
    /// </summary>
    class ServiceNamenViewModel : WorkspaceViewModel
    {
        private ConfigProvider _myConfigProvider = ConfigProvider.Instance;

        private XMLProjectdataManager _projectManager = XMLProjectdataManager.Instance;

        private CommandController _commandcontroller = CommandController.Instance;

        /// <summary>
        /// The active RC list from this shared instance is what getRCHelper searches, so the
        /// choices offered here follow whatever that checkbox view model currently marks as active.
        /// </summary>
        private RCCheckboxesUserControlViewModel _CheckboxListmodel = RCCheckboxesUserControlViewModel.Instance;


        #region "private member variables"
        /// <summary>
        /// Replaced in the constructor by the loaded setup. Its System string decides whether the
        /// RC or the DRM controls are visible.
        /// </summary>
        private SystemSetupModel _syssetup = new SystemSetupModel();

        
        private TürModel[] _türen;

        /// <summary>
        /// Written only in the constructor or through RCHidden, and neither path raises a change
        /// notification. DRMHidden is always computed as its inverse.
        /// </summary>
        private Visibility _RCHidden;

        private CommandViewModel backCoomand;

        private CommandViewModel forwardCoomand;

        private CommandViewModel firstCoomand;

        private CommandViewModel lastCoomand;

        private CommandViewModel createNewLogicalNumber;

        private CommandViewModel listenDruck;

        /// <summary>
        /// Starts false and is changed only through EnableRCDropDownRCConfig, which raises no
        /// change notification.
        /// </summary>
        private bool _enableRCDropDownRCConig = false;

        private ObservableCollection<string> _RCNummern = new ObservableCollection<string>();

        private ObservableCollection<string> _Klemmen = new ObservableCollection<string>();

        private ObservableCollection<string> _KlemmenAn = new ObservableCollection<string>();

        /// <summary>
        /// The RCDIM instance is a placeholder until the constructor replaces it with the entries
        /// loaded from the temporary XML.
        /// </summary>
        private DIMServiceNamenModel _alleEinträgeModel = new DIMServiceNamenModel(Globals.Geräteanschlüsse.RCDIM);

        /// <summary>
        /// An empty entry, so that the setters below can write to AusgewählterEintrag before any
        /// real entry has been selected.
        /// </summary>
        private DIMServiceName _ausgewählterEintrag = new DIMServiceName();

        /// <summary>
        /// These three fields start as "" rather than null because the setters call Equals on them
        /// and would throw on the first assignment if they were null.
        /// </summary>
        private string ausgewählter_RC = "";

        private string ausgewählte_Klemme = "";

        private string ausgewählte_KlemmeAn = "";


        #endregion


        #region "public member variables"

        public TürModel[] Türen
        {
            get { return _türen; }
            set
            {
                _türen = value;
                OnPropertyChanged("Türen");
            }
        }

        /// <summary>
        /// Like the three dropdown properties below, this asks GeräteAccessNodeController afresh on
        /// every read. Nothing here raises a change notification for it.
        /// </summary>
        public bool DRMLogInputEnable
        {
            get
            {
                return GeräteAccessNodeController.Instance.GetAccessForControl(Globals.DRM_Log_Nummer);
            }
        }


        public bool RCDropDown
        {
            get
            {
                return GeräteAccessNodeController.Instance.GetAccessForControl(Globals.RC_DROPDOWN);
            }
        } 
        public bool GerätDropDown
        {
            get
            {
                return GeräteAccessNodeController.Instance.GetAccessForControl(Globals.RC_GERAET_DROPDOWN);
            }
        }

        public bool KlemmeDropDown
        {
            get
            {
                return GeräteAccessNodeController.Instance.GetAccessForControl(Globals.RC_Klemme_DROPDOWN);
            }
        }

        public Visibility RCHidden
        {
            get { return _RCHidden; }
            set { _RCHidden = value; }
        }

        /// <summary>
        /// Derived from _RCHidden: Collapsed gives Visible, while Visible or Hidden gives
        /// Collapsed. So exactly one of the RC and DRM areas is shown.
        /// </summary>
        public Visibility DRMHidden
        {
            get
            {
                if (_RCHidden == Visibility.Collapsed)
                {
                    return Visibility.Visible;
                }
                else
                {
                    return Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// These command properties raise no change notification. They are filled by
        /// InitializeCommands during construction, before a view binds to them.
        /// </summary>
        public CommandViewModel BackCoomand
        {
            get { return backCoomand; }
            set { backCoomand = value; }
        }

        public CommandViewModel ForwardCoomand
        {
            get { return forwardCoomand; }
            set { forwardCoomand = value; }
        }

        public CommandViewModel FirstCoomand
        {
            get { return firstCoomand; }
            set { firstCoomand = value; }
        }

        public CommandViewModel LastCoomand
        {
            get { return lastCoomand; }
            set { lastCoomand = value; }
        }

        public CommandViewModel CreateNewLogicalNumber
        {
            get { return createNewLogicalNumber; }
            set { createNewLogicalNumber = value; }
        }

        public CommandViewModel ListenDruck
        {
            get { return listenDruck; }
            set { listenDruck = value; }
        }

        public bool EnableRCDropDownRCConfig
        {
            get { return _enableRCDropDownRCConig; }
            set { _enableRCDropDownRCConig = value; }
        }

        public ObservableCollection<string> RCNummerListe
        {
            get { return _RCNummern; }
            set
            {
                _RCNummern = value;
                OnPropertyChanged("RCNummerListe");
            }
        }

        public ObservableCollection<string> KlemmenListe
        {
            get { return _Klemmen; }
            set
            {
                _Klemmen = value;
                OnPropertyChanged("KlemmenListe");
            }
        }

        public ObservableCollection<string> KlemmenAnListe
        {
            get { return _KlemmenAn; }
            set
            {
                _KlemmenAn = value;
                OnPropertyChanged("KlemmenAnListe");
            }
        }

        public DIMServiceNamenModel AlleEinträgeModel
        {
            get { return _alleEinträgeModel; }
            set
            {
                _alleEinträgeModel = value;
                OnPropertyChanged("AlleEinträgeModel");
            }
        }

        /// <summary>
        /// After notifying, copies the entry's RC, then its KlemmeAn, then its Klemme through the
        /// view-model setters. The RC must come first so that the KlemmeAn and Klemme lists are
        /// rebuilt for the right RC. Values that are null or equal to the current ones are skipped
        /// by those setters. For example, moving between two entries that both use the same RC
        /// leaves the lists untouched.
        /// </summary>
        public DIMServiceName AusgewählterEintrag
        {
            get { return _ausgewählterEintrag; }
            set
            {
                _ausgewählterEintrag = value;
                OnPropertyChanged("AusgewählterEintrag");
                this.Ausgewählter_RC = _ausgewählterEintrag.Ausgewählter_RC;
                this.Ausgewählte_KlemmeAn = _ausgewählterEintrag.Ausgewählte_KlemmeAn;
                this.Ausgewählte_Klemme = _ausgewählterEintrag.Klemme;
            }
        }

        public String Ausgewählter_RC
        {

            get
            {
                return ausgewählter_RC;
            }
            set
            {
                // Ignores null and unchanged values. A new RC is stored on the entry, and the
                // matching RC model then supplies the KlemmeAn list and the Klemme list for the
                // current KlemmeAn. If no RC model is found, the entry's RC is cleared to "" while
                // this field keeps the new value. getRCHelper runs once per call here, and may
                // show its error box each time.
                if (value != null && !ausgewählter_RC.Equals(value))
                {
                    ausgewählter_RC = value;
                    AusgewählterEintrag.RC = value;
                    if (getRCHelper(_ausgewählterEintrag.RC) != null)
                    {
                        KlemmenAnListe = getRCHelper(_ausgewählterEintrag.RC).getKlemmenAnListe();
                        KlemmenListe = getRCHelper(_ausgewählterEintrag.RC).getKlemmenListe(ausgewählte_KlemmeAn);
                    }
                    else
                    {
                        AusgewählterEintrag.RC = "";
                    }
                    OnPropertyChanged("Ausgewählter_RC");
                }
            }
        }

        public String Ausgewählte_Klemme
        {

            get
            {
                return ausgewählte_Klemme;
            }
            set
            {
                // Only the entry's Klemme is updated. No list depends on it, so nothing is
                // reloaded.
                if (value != null && !ausgewählte_Klemme.Equals(value))
                {
                    ausgewählte_Klemme = value;
                    AusgewählterEintrag.Klemme = value;
                    OnPropertyChanged("Ausgewählte_Klemme");
                }
            }
        }

        public String Ausgewählte_KlemmeAn
        {

            get
            {
                return ausgewählte_KlemmeAn;
            }
            set
            {
                // The Klemme list is rebuilt for the new KlemmeAn before the value is stored on
                // the entry. If the entry's RC has no RC model, the old Klemme list stays as it
                // is.
                if (value != null && !ausgewählte_KlemmeAn.Equals(value))
                {
                    ausgewählte_KlemmeAn = value;
                    if (getRCHelper(_ausgewählterEintrag.RC) != null)
                    {

                        KlemmenListe = getRCHelper(_ausgewählterEintrag.RC).getKlemmenListe(ausgewählte_KlemmeAn);
                    }
                    AusgewählterEintrag.KlemmeAn = value;
                    OnPropertyChanged("Ausgewählte_KlemmeAn");
                }
            }
        }
        #endregion "public member variables"


        #region "public Methods"
        /// <summary>
        /// Loads the system setup and the doors, decides RC versus DRM visibility, builds both
        /// command sets, and loads the entries last. The view model's own selected entry is not set
        /// here. It stays the empty instance until navigation or loadDefault assigns one.
        /// </summary>
        public ServiceNamenViewModel() : base()
        {
            HelpIndex = "1350";
            _syssetup = _projectManager.ladeSystemSetup(Globals.XMLTypes.tempXML);
            _türen = _projectManager.ladeTüren(Globals.XMLTypes.tempXML);
            // An exact, case-sensitive string comparison. Any other System value collapses the RC
            // area and so makes DRMHidden return Visible.
            if (_syssetup.System != "1+n System 711")
            {
                this._RCHidden = Visibility.Collapsed;
            }
            else
            {
                this._RCHidden = Visibility.Visible;
            }
            // The command bar is built for the current user's mode, as reported by the lifecycle
            // manager.
            _siteCommands = buildSiteCommands(BRIVOTO64LifeCircleManager.Instance.CurrentUser);
            _CheckboxListmodel = RCCheckboxesUserControlViewModel.Instance;
            _syssetup = _projectManager.ladeSystemSetup(Globals.XMLTypes.tempXML);
            if (_syssetup.System != "1+n System 711")
            {
                this._RCHidden = Visibility.Collapsed;
            }
            InitializeCommands();

            _alleEinträgeModel = _projectManager.ladeDIMServiceNamen(Globals.XMLTypes.tempXML);
        }


        /// <summary>
        /// Returns null at once for "" without reading the list. Otherwise it scans the active RCs
        /// and returns the first whose Index equals the given value. If none matches, it reloads
        /// the system setup. When an RC is connected and the system is N1System, it shows an error
        /// box with the index appended, and then returns null. Example: index "3" with active RCs
        /// "1" and "2" gives null plus the message.
        /// </summary>
        private RCModel getRCHelper(string index)
        {
            ObservableCollection<RCModel> currentRCList = _CheckboxListmodel.getActiveRCsList();
            if (index == "")
            {
                return null;
            }
            foreach (RCModel rc in currentRCList)
            {
                if (rc.Index == index)
                {
                    return rc;
                }
            }
            Globals.TallavelBusAnlage systemT = _projectManager.ladeSystemSetup(Globals.XMLTypes.tempXML).SystemAsEnum;
            if (GeräteAccessNodeController.Instance.RCConnected && systemT.Equals(Globals.TallavelBusAnlage.N1System))
            {
                MessageController.ErrorBox(Informessages.RCNichtBelegtHinweisServicename + index);
            }
            return null;//bei einer neu angelegten datenbasis kann der RC ja noch nicht konfiguriert sein also einfach ein new und nicht in der liste gefunden ist normal
        }

        /// <summary>
        /// Replaces the entries and doors with fresh loads from the temporary XML, which raises
        /// their change notifications. It then refreshes the RC lists of the model's selected entry
        /// and generates a logical number for the current entry.
        /// </summary>
        public void LadeGeräte(Globals.XMLTypes ConfigOrDefault)
        {
            AlleEinträgeModel = _projectManager.ladeDIMServiceNamen(Globals.XMLTypes.tempXML);           
            Türen = _projectManager.ladeTüren(Globals.XMLTypes.tempXML); 
            AlleEinträgeModel.AusgewählterEintrag.RefreshAllRCLists();
            createNewLogicalNumberFor();
        }

        private void setUnsetDimTextforDoor(int id, bool setNotSet)
        {
        }



        /// <summary>
        /// Walks the child nodes of the user's command-bar config and maps each id attribute to an
        /// action. Ids 10 and 11 open the read and write selections and can run only while the
        /// VABus controller is connected. Id 13 runs loadDefault when the model allows it, 17 runs
        /// setBack and 14 runs delete. Id 100 and all other ids do nothing and are disabled. Each
        /// node needs id and enable attributes and Beschreibung, Icon1 and HilfeIndex children,
        /// plus more for ids that fall through to the last branch.
        /// </summary>
        public  System.Collections.ObjectModel.ObservableCollection<CommandViewModel> buildSiteCommands(ZalnoZo.Data.Globals.UserMode modus)
        {
            System.Collections.ObjectModel.ObservableCollection<CommandViewModel> tmpSite = new System.Collections.ObjectModel.ObservableCollection<CommandViewModel>();
            CommandViewModel cmdEintrag = null;
            XmlNode tmpNode = _myConfigProvider.getCommandBarConfig(BRIVOTO64LifeCircleManager.Instance.CurrentUser);

            foreach (XmlNode item in tmpNode.ChildNodes)
            {

                // Each node's "enable" attribute value is passed into the command view model,
                // except for the id 100 and fallback branches.
                if (item.Attributes["id"].Value == "10")
                {
                    string beschreibung = GlobalHelpers.getFromProperties(item.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI);

                    cmdEintrag = new CommandViewModel(beschreibung,
                        new RelayCommand(param => _commandcontroller.openLeseVaBusAuswahl(),
                        param => VABusController.Instance.IstVerbunden),
                                        item.Attributes["enable"].Value);
                }
                else if (item.Attributes["id"].Value == "11")
                {
                    string beschreibung = GlobalHelpers.getFromProperties(item.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI);

                    cmdEintrag = new CommandViewModel(beschreibung,
                        new RelayCommand(param => _commandcontroller.openSchreibeVaBusAuswahl(),
                        param => VABusController.Instance.IstVerbunden),
                                        item.Attributes["enable"].Value);
                }
                else if (item.Attributes["id"].Value == "13")
                {
                    string beschreibung = GlobalHelpers.getFromProperties(item.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI);

                    cmdEintrag = new CommandViewModel(beschreibung,
                        new RelayCommand(param => loadDefault(),
                        param => AlleEinträgeModel.HelpersCanAddNewEintragCommandBeExecuted()),
                                        item.Attributes["enable"].Value);
                }
                else if (item.Attributes["id"].Value == "17")
                {
                    string beschreibung = GlobalHelpers.getFromProperties(item.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI);

                    cmdEintrag = new CommandViewModel(beschreibung,
                        new RelayCommand(param => setBack()),
                                        item.Attributes["enable"].Value);
                }
                else if (item.Attributes["id"].Value == "14")
                {
                    string beschreibung = GlobalHelpers.getFromProperties(item.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI);

                    cmdEintrag = new CommandViewModel(beschreibung,
                        new RelayCommand(param => delete()),
                                        item.Attributes["enable"].Value);
                }
                else if (item.Attributes["id"].Value == "100")
                {
                    string beschreibung = GlobalHelpers.getFromProperties(item.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI);

                    cmdEintrag = new CommandViewModel(beschreibung,
                        new RelayCommand(param => nothing())
                        );
                    // Id 100 is the only entry narrowed to width 20. Its image and help index are
                    // set here and then set again after the branch.
                    cmdEintrag.EnableDisableCommand = false;

                    cmdEintrag.StandardBild = "/BRIVOTO602-02;component/" + item.SelectNodes("Icon1").Item(0).InnerText;
                    cmdEintrag.HilfeIndex = item.SelectNodes("HilfeIndex").Item(0).InnerText;
                    cmdEintrag.Width = "20";
                    cmdEintrag.VisibTypeTextBox = GlobalHelpers.stringtoBool(item.SelectNodes("VisibleText").Item(0).InnerText);
                    cmdEintrag.VisibTypeImageFull = GlobalHelpers.stringtoBool(item.SelectNodes("VisibleImageFull").Item(0).InnerText);
                }
                else
                {
                    // Any unknown id still gets its description and visibility flags from the XML,
                    // but its command does nothing and is passed "false".
                    string beschreibung = GlobalHelpers.getFromProperties(item.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI);

                    cmdEintrag = new CommandViewModel(beschreibung,
                        new RelayCommand(param => nothing()),
                                        "false");
                    cmdEintrag.StandardBild = "/BRIVOTO602-02;component/" + item.SelectNodes("Icon1").Item(0).InnerText;
                    cmdEintrag.HilfeIndex = item.SelectNodes("HilfeIndex").Item(0).InnerText;
                    cmdEintrag.VisibTypeTextBox = GlobalHelpers.stringtoBool(item.SelectNodes("VisibleText").Item(0).InnerText);
                    cmdEintrag.VisibTypeImageFull = GlobalHelpers.stringtoBool(item.SelectNodes("VisibleImageFull").Item(0).InnerText);
                    cmdEintrag.VisibTypeImage = GlobalHelpers.stringtoBool(item.SelectNodes("VisibleImage").Item(0).InnerText);


                }
                // These assignments apply to every entry and overwrite the icon and help index
                // that some branches already set, with the same XML values.
                cmdEintrag.Id = item.Attributes["id"].Value;
                cmdEintrag.StandardBild = "/BRIVOTO602-02;component/" + item.SelectNodes("Icon1").Item(0).InnerText;
                cmdEintrag.HilfeIndex = item.SelectNodes("HilfeIndex").Item(0).InnerText;
                tmpSite.Add(cmdEintrag);
                // Reset so that no branch can reuse the previous node's entry object.
                cmdEintrag = null;
            }

            return tmpSite;

        }



        #endregion

        #region "private Methods"
        private ObservableCollection<CommandViewModel> _siteCommands;

        public ObservableCollection<CommandViewModel> SiteCommands
        {
            get { return _siteCommands; }
            set { _siteCommands = value; }
        }

        /// <summary>
        /// Creates the navigation, logical-number and print commands. Only the print command takes
        /// its icon from the global command-bar config, from the node with id 12. If there is no
        /// such node, it keeps no icon.
        /// </summary>
        private void InitializeCommands()
        {
            do
            {
                BackCoomand = new CommandViewModel("Stepback", new RelayCommand(param => this.goOneItemBack()));
                LastCoomand = new CommandViewModel("getLast", new RelayCommand(param => this.gotToListEnd()));
                FirstCoomand = new CommandViewModel("getLast", new RelayCommand(param => this.goToListFirst()));
                ForwardCoomand = new CommandViewModel("getLast", new RelayCommand(param => this.gottoNextItem()));
                CreateNewLogicalNumber = new CommandViewModel("autoLogical", new RelayCommand(param => this.createNewLogicalNumberFor()));
                // Printing can run only while the CommandController allows it.
                ListenDruck = new CommandViewModel(ViewUIStrings.CDrucken, new RelayCommand(param => this.printEntryList(),
                    param => ZalnoZo.Controller.CommandController.Instance.canDruckenExecute())); ;
            }
            while (false);


            XmlNode tmpNode = _myConfigProvider.getCommandBarConfigGlobal(BRIVOTO64LifeCircleManager.Instance.CurrentUser);

            foreach (XmlNode item in tmpNode.ChildNodes)
            {

                if (item.Attributes["id"].Value == "12")
                {
                   ListenDruck.StandardBild = "/BRIVOTO602-02;component/" + item.SelectNodes("Icon1").Item(0).InnerText;
                }
            }

        }

        /// <summary>
        /// Adds an entry in the model, then assigns it through AusgewählterEintrag so that the RC
        /// and Klemme lists follow it, and finally generates its logical number.
        /// </summary>
        public void loadDefault()
        {
            AlleEinträgeModel.addNewEintrag();
            this.AusgewählterEintrag = AlleEinträgeModel.AusgewählterEintrag;
            createNewLogicalNumberFor();
        }
        /// <summary>
        /// Only the model's current entry is removed. The view model's AusgewählterEintrag is not
        /// reassigned here.
        /// </summary>
        public void delete()
        {
            AlleEinträgeModel.removeCurrentEintrag();
        }

        /// <summary>
        /// Writes directly to the model's selected entry rather than through this view model's
        /// setters. So ausgewählter_RC, the Klemme fields and the dependent lists keep their old
        /// values.
        /// </summary>
        public void setBack()
        {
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
            AlleEinträgeModel.AusgewählterEintrag.RC = "";
            AlleEinträgeModel.AusgewählterEintrag.Ausgewählte_KlemmeAn = "";
            AlleEinträgeModel.AusgewählterEintrag.Ausgewählte_Klemme = "";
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

        public void createNewEintrag()
        {

        }

        /// <summary>
        /// Like the three navigation methods below, this takes the entry the model moves to and
        /// assigns it through AusgewählterEintrag, which cascades the RC, KlemmeAn and Klemme
        /// selections.
        /// </summary>
        public void goOneItemBack()
        {
            this.AusgewählterEintrag = AlleEinträgeModel.goOneItemBack();
        }

        public void goToListFirst()
        {
            this.AusgewählterEintrag = AlleEinträgeModel.goToListFirst();
        }

        public void gotToListEnd()
        {
            this.AusgewählterEintrag = AlleEinträgeModel.gotToListEnd();
        }
        public void gottoNextItem()
        {
            this.AusgewählterEintrag = AlleEinträgeModel.gottoNextItem();
        }

        /// <summary>
        /// Passes true to the model's generator for the current entry. This method is called after
        /// loading and after adding an entry.
        /// </summary>
        public void createNewLogicalNumberFor()
        {
            this.AlleEinträgeModel.generateLogicalNumberForCurrent(true);
        }


        /// <summary>
        /// Printing is handed to the CommandController's print dialog. This view model passes it no
        /// data.
        /// </summary>
        public void printEntryList()
        {
            CommandController.Instance.showPrintDialog();
        }
        #endregion
    }
}
