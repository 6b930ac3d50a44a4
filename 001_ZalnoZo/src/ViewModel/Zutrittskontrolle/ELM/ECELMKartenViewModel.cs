/*
 * Backs a card-entry screen: it holds a list model of ELM card entries loaded from the temporary
 * project XML, the entry currently selected, and the terminal labels and enable flags for eight
 * Schaltkontakt slots and four Schleuse slots. The constructor first builds the site commands from
 * the user's command-bar configuration. It then creates the navigation, print and card-reading
 * commands, loads the device labels, and finally loads the entry list. Navigation commands ask the
 * list model for the next entry to show and store it in AusgewählterEintrag. The card-reading,
 * list and search windows get either the list model field or this view model, so they work on the
 * same data the screen shows.
 */
namespace ZalnoZo.ViewModel.Zutrittskontrolle.ELM
{
    #region Using Directives
    
    using System;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using ZalnoZo.DataAccess;
    using ZalnoZo.Model.Allgemein;
    using ZalnoZo.Model.EC;
    using ZalnoZo.Model.Zutrittskontrolle.ELM;
    using ZalnoZo.Controller;
    using ZalnoZo.Helpers;
    using ZalnoZo.Data;

    using ZalnoZo.Resources;
    using System.Xml;
    using System.Windows.Data;
    #endregion // Using Directives


    /// <summary>
    /// Change notifications go through OnPropertyChanged inherited from WorkspaceViewModel; only
    /// the enable flags, the two model properties and the label refresh in updateSKBeschriftungen
    /// raise them.
    /// </summary>
    class ECELMKartenViewModel : WorkspaceViewModel
    {
        //Felder zum Laden der Controller..
        private XMLProjectdataManager _projectManager = XMLProjectdataManager.Instance;
        /// <summary>
        /// Singletons are captured when the instance is created; the site commands call
        /// _commandcontroller, while printing and its can-execute check go through
        /// CommandController.Instance directly.
        /// </summary>
        private CommandController _commandcontroller = CommandController.Instance;
        private ConfigProvider _myConfigProvider = ConfigProvider.Instance;

        /// <summary>
        /// experimentelle Felder
        /// </summary>
        #region Felder für NavigationsLeiste

        private CommandViewModel backCoomand = null;
        /// <summary>
        /// The four navigation commands are assigned once in InitializeCommands; their setters
        /// raise no notification, so replacing one after the view has bound to it leaves the view
        /// on the old command.
        /// </summary>
        public CommandViewModel BackCoomand
        {
            get { return backCoomand; }
            set { backCoomand = value; }
        }
        private CommandViewModel forwardCoomand = null;
        public CommandViewModel ForwardCoomand
        {
            get { return forwardCoomand; }
            set { forwardCoomand = value; }
        }
        private CommandViewModel firstCoomand = null;
        public CommandViewModel FirstCoomand
        {
            get { return firstCoomand; }
            set { firstCoomand = value; }
        }

        private CommandViewModel lastCoomand = null;
        public CommandViewModel LastCoomand
        {
            get { return lastCoomand; }
            set { lastCoomand = value; }
        }

        #endregion // Felder für NavigationsLeiste

        /// <summary>
        /// Felder für Commands der CommandBar
        /// </summary>
        #region Felder für UI-Commands

        private CommandViewModel listenDruck;
        /// <summary>
        /// The print command is enabled only while CommandController.Instance.canDruckenExecute()
        /// returns true; its button image comes from the command-bar node with id "12".
        /// </summary>
        public CommandViewModel ListenDruck
        {
            get { return listenDruck; }
            set { listenDruck = value; }
        }
        private CommandViewModel openLeseKartenDialog = null;
        /// <summary>
        /// The card-reading command can execute only while the ELM device and the VA bus both
        /// report a connection; if either is down the button is disabled.
        /// </summary>
        public CommandViewModel OpenLeseKartenDialog
        {
            get { return openLeseKartenDialog; }
            set { openLeseKartenDialog = value; }
        }
        #endregion // Felder für UI-Commands

        /// <summary>
        /// Felder für Data-Binding die die Beschriftung der Klemmen bestimmen
        /// </summary>
        #region Felder für Klemmenbeschriftungen

        private string[] _sk1Line = new string[3];
        /// <summary>
        /// The getter joins the three label parts with single spaces, and C# concatenation turns a
        /// null part into an empty string: parts {"SK1", "Tür 2", null} give "SK1 Tür 2 ". Before
        /// LadeGeräte runs, all three parts are null, so the result is two spaces. The array must
        /// hold at least three elements, or the getter throws IndexOutOfRangeException.
        /// </summary>
        public string Sk1Beschriftung
        {
            get
            {
                return _sk1Line[0] + " " + _sk1Line[1] + " " + _sk1Line[2];
            }
        }

        private string[] _sk2Line = new string[3];
        public string Sk2Beschriftung
        {
            get
            {
                return _sk2Line[0] + " " + _sk2Line[1] + " " + _sk2Line[2];
            }
        }

        private string[] _sk3Line = new string[3];
        public string Sk3Beschriftung
        {
            get
            {
                return _sk3Line[0] + " " + _sk3Line[1] + " " + _sk3Line[2];
            }
        }

        private string[] _sk4Line = new string[3];
        public string Sk4Beschriftung
        {
            get
            {
                return _sk4Line[0] + " " + _sk4Line[1] + " " + _sk4Line[2];
            }
        }
        private string[] _sk5Line = new string[3];
        public string Sk5Beschriftung
        {
            get
            {
                return _sk5Line[0] + " " + _sk5Line[1] + " " + _sk5Line[2];
            }
        }
        private string[] _sk6Line = new string[3];
        public string Sk6Beschriftung
        {
            get
            {
                return _sk6Line[0] + " " + _sk6Line[1] + " " + _sk6Line[2];
            }
        }
        private string[] _sk7Line = new string[3];
        public string Sk7Beschriftung
        {
            get
            {
                return _sk7Line[0] + " " + _sk7Line[1] + " " + _sk7Line[2];
            }
        }
        private string[] _sk8Line = new string[3];
        public string Sk8Beschriftung
        {
            get
            {
                return _sk8Line[0] + " " + _sk8Line[1] + " " + _sk8Line[2];
            }
        }

        /// <summary>
        /// The Schleuse labels follow the same three-part join as the Schaltkontakt labels. Their
        /// parts come from SetBeschriftungSchleuse, which is also given the Schaltkontakt list and
        /// the doors.
        /// </summary>
        private string[] _schleuseA = new string[3];
        public string SchleuseABeschriftung
        {
            get
            {
                return _schleuseA[0] + " " + _schleuseA[1] + " " + _schleuseA[2];
            }
        }

        private string[] _schleuseB = new string[3];
        public string SchleuseBBeschriftung
        {
            get
            {
                return _schleuseB[0] + " " + _schleuseB[1] + " " + _schleuseB[2];
            }
        }
        private string[] _schleuseC = new string[3];
        public string SchleuseCBeschriftung
        {
            get
            {
                return _schleuseC[0] + " " + _schleuseC[1] + " " + _schleuseC[2];
            }
        }

        private string[] _schleuseD = new string[3];
        public string SchleuseDBeschriftung
        {
            get
            {
                return _schleuseD[0] + " " + _schleuseD[1] + " " + _schleuseD[2];
            }
        }
        #endregion  // Felder für Klemmenbeschriftungen

        /// <summary>
        /// Felder für Linien-Aktivation...
        /// </summary>
        #region Felder für die Linien-Aktivation

        private bool _SK1Enable;
        /// <summary>
        /// Each enable flag raises its own change notification on every set, even when the value is
        /// unchanged; LadeGeräte sets it from isAktivForELM() of the matching Schaltkontakt.
        /// </summary>
        public bool SK1Enable
        {
            get
            {
                return _SK1Enable;
            }
            set
            {
                _SK1Enable = value;
                OnPropertyChanged("SK1Enable");
            }
        }
        private bool _SK2Enable;
        public bool SK2Enable
        {
            get
            {
                return _SK2Enable;
            }
            set
            {
                _SK2Enable = value;
                OnPropertyChanged("SK2Enable");
            }
        }
        private bool _SK3Enable;
        public bool SK3Enable
        {
            get
            {
                return _SK3Enable;
            }
            set
            {
                _SK3Enable = value;
                OnPropertyChanged("SK3Enable");
            }
        }
        private bool _SK4Enable;
        public bool SK4Enable
        {
            get
            {
                return _SK4Enable;
            }
            set
            {
                _SK4Enable = value;
                OnPropertyChanged("SK4Enable");
            }
        }
        private bool _SK5Enable;
        public bool SK5Enable
        {
            get
            {
                return _SK5Enable;
            }
            set
            {
                _SK5Enable = value;
                OnPropertyChanged("SK5Enable");
            }
        }
        private bool _SK6Enable;
        public bool SK6Enable
        {
            get
            {
                return _SK6Enable;
            }
            set
            {
                _SK6Enable = value;
                OnPropertyChanged("SK6Enable");
            }
        }
        private bool _SK7Enable;
        public bool SK7Enable
        {
            get
            {
                return _SK7Enable;
            }
            set
            {
                _SK7Enable = value;
                OnPropertyChanged("SK7Enable");
            }
        }
        private bool _SK8Enable;
        public bool SK8Enable
        {
            get
            {
                return _SK8Enable;
            }
            set
            {
                _SK8Enable = value;
                OnPropertyChanged("SK8Enable");
            }
        }

        /// <summary>
        /// The Schleuse flags work like the Schaltkontakt flags and come from isAktivForELM() of
        /// the Schleuse at index 0 to 3.
        /// </summary>
        private bool _SchleuseAEnable;
        public bool SchleuseAEnable
        {
            get
            {
                return _SchleuseAEnable;
            }
            set
            {
                _SchleuseAEnable = value;
                OnPropertyChanged("SchleuseAEnable");
            }
        }
        private bool _SchleuseBEnable;
        public bool SchleuseBEnable
        {
            get
            {
                return _SchleuseBEnable;
            }
            set
            {
                _SchleuseBEnable = value;
                OnPropertyChanged("SchleuseBEnable");
            }
        }
        private bool _SchleuseCEnable;
        public bool SchleuseCEnable
        {
            get
            {
                return _SchleuseCEnable;
            }
            set
            {
                _SchleuseCEnable = value;
                OnPropertyChanged("SchleuseCEnable");
            }
        }
        private bool _SchleuseDEnable;
        public bool SchleuseDEnable
        {
            get
            {
                return _SchleuseDEnable;
            }
            set
            {
                _SchleuseDEnable = value;
                OnPropertyChanged("SchleuseDEnable");
            }
        }
        #endregion // Felder für die Linien-Aktivation

        /// <summary>
        /// Starts as a model built with the RCDRM connection type so the property is never null.
        /// The constructor then replaces it with the entries loaded from the temporary XML. The
        /// card-reading dialog gets this field by reference.
        /// </summary>
        private ELMKartenEinträgeModel _alleEinträgeModel = new ELMKartenEinträgeModel(Globals.Geräteanschlüsse.RCDRM);
            public ELMKartenEinträgeModel AlleEinträgeModel
        {
            get
            {
                return _alleEinträgeModel;
            }
            set
            {
                _alleEinträgeModel = value;
                OnPropertyChanged("AlleEinträgeModel");
            }
        }
        /// <summary>
        /// Starts as an empty entry so bindings have an object before the first navigation step
        /// selects a real one.
        /// </summary>
        private ELMKartenEintragModel _ausgewählterEintrag = new ELMKartenEintragModel();
            public ELMKartenEintragModel AusgewählterEintrag
        {
            get
            {
                return _ausgewählterEintrag;
            }
            set
            {
                _ausgewählterEintrag = value;
                OnPropertyChanged("AusgewählterEintrag");
            }
        }


        /// <summary>
        /// The order of steps matters here. The site commands are built before the list is loaded,
        /// but their lambdas read AlleEinträgeModel only when invoked or queried, so they see the
        /// loaded model assigned at the end.
        /// </summary>
        public ECELMKartenViewModel()
        {
            //Hilfeindex aus der Klasse auslesen
            HelpIndex = "109000";
            // The site commands are stored in the field directly; the SiteCommands setter raises
            // no notification, so this must happen before any view binds.
            _siteCommands = buildSiteCommands(BRIVOTO64LifeCircleManager.Instance.CurrentUser);

            InitializeCommands();
            // Labels and enable flags are loaded from the same temporary XML as the entries;
            // LadeGeräte raises the label notifications itself.
            LadeGeräte(Globals.XMLTypes.tempXML);
            AlleEinträgeModel = _projectManager.ladeELMKartenEinträge(Globals.XMLTypes.tempXML);
            
        }

        public void createNewEintrag()
        {
            
        }

        #region Commands für die Navigation in der Liste
        /// <summary>
        /// Each navigation method lets the list model move its position and return the entry to
        /// show. Assigning it through the setter notifies the view, even when the model returns the
        /// same entry at a list boundary.
        /// </summary>
        public void goOneItemBack()
        {
            AusgewählterEintrag = AlleEinträgeModel.goOneItemBack();
        }

        public void goToListFirst()
        {
            AusgewählterEintrag = AlleEinträgeModel.goToListFirst();
        }

        public void gotToListEnd()
        {
            AusgewählterEintrag = AlleEinträgeModel.gotToListEnd();
        }

        public void gottoNextItem()
        {
            AusgewählterEintrag = AlleEinträgeModel.gottoNextItem();
        }
        #endregion // Commands für die Navigation in der Liste

        #region Commands für die Darstellung auf der UI

        /// <summary>
        /// Printing is handed to the command controller's print dialog; this view model passes none
        /// of its own data to it.
        /// </summary>
        public void printEntryList()
        {
            CommandController.Instance.showPrintDialog();
        }
        #endregion // Commands für die Darstellung auf der UI

        #region Initialize Commands

        /// <summary>
        /// The navigation commands have no can-execute predicate, so they are always enabled. The
        /// print and card-reading commands are disabled whenever their predicates return false.
        /// </summary>
        private void InitializeCommands()
        {
            BackCoomand = new CommandViewModel("Stepback",
                new RelayCommand(param => this.goOneItemBack()));
            LastCoomand = new CommandViewModel("getLast",
            new RelayCommand(param => this.gotToListEnd()));
            FirstCoomand = new CommandViewModel("getLast",
            new RelayCommand(param => this.goToListFirst()));
            ForwardCoomand = new CommandViewModel("getLast",
           new RelayCommand(param => this.gottoNextItem()));

            // The predicate is evaluated by the command infrastructure each time it re-queries, so
            // the button follows connection changes without extra code here.
            OpenLeseKartenDialog = new CommandViewModel("öffneLeseDialog", new RelayCommand(param => this.openKartenlesenDialog(),
                param => GeräteAccessNodeController.Instance.ELMConnected && VABusController.Instance.IstVerbunden));

            ListenDruck = new CommandViewModel(ViewUIStrings.CDrucken,
                new RelayCommand(param => this.printEntryList(),
                param => CommandController.Instance.canDruckenExecute()));

            //Setze Images für Command-Buttons auf der Komunickationsbar Links oben im GUI.

            XmlNode temp = _myConfigProvider.getCommandBarConfigGlobal(BRIVOTO64LifeCircleManager.Instance.CurrentUser);
            // Only the global command-bar node with id "12" is used, and only to set the print
            // button's image from its first Icon1 child. If no such node exists, the image stays
            // unset.
            foreach (XmlNode _node in temp.ChildNodes)
            {
                // Every child node must carry an id attribute. The attribute indexer returns null
                // for a missing attribute, and reading .Value on it then throws
                // NullReferenceException.
                if (_node.Attributes["id"].Value == "12")
                {
                    ListenDruck.StandardBild = "/BRIVOTO602-02;component/" + _node.SelectNodes("Icon1").Item(0).InnerText;
                }

            }

        }

        /// <summary>
        /// Funktionen für die Commands
        /// </summary>
        #region Methoden der InitializeCommands-Methode
        private void openKartenlesenDialog()
        {
            // ShowDialog is modal, so this method returns only after the card-reading dialog
            // closes.
            View.Actionwindows.ECEinlesen.ELM.LeseKartenDialog leseKartenDialog = new View.Actionwindows.ECEinlesen.ELM.LeseKartenDialog();
            // The list model field is passed by ref, so the dialog's view model can reassign the
            // field itself. Such a reassignment bypasses the AlleEinträgeModel setter and raises
            // no change notification from this class.
            ViewModel.Actionwindows.ECEinlesen.ELM.LeseKartenDialogViewModel newModel = new ViewModel.Actionwindows.ECEinlesen.ELM.LeseKartenDialogViewModel(ref _alleEinträgeModel);
            leseKartenDialog.DataContext = newModel;
            leseKartenDialog.ShowDialog();
        }
        #endregion // Methoden der InitializeCommands-Methode

        #endregion // InitializeCommands
        /// <summary>
        /// Settet die Beschriftung der TerminalKlemmen
        /// </summary>
        /// <param name="ConfigOrDefault"></param>
        public void LadeGeräte(Globals.XMLTypes ConfigOrDefault)
        {

            // Doors, Schleusen and Schaltkontakte are all read from the same XML source chosen by
            // the caller; the door array is only passed on to the label helpers.
            TürModel[] AlleTüren = _projectManager.ladeTüren(ConfigOrDefault);
            BindingList<SchleuseModel> AlleSchleusen = _projectManager.ladeSchleusen(ConfigOrDefault);
            BindingList<SchaltkontaktModel> AlleSchaltkontakte = _projectManager.ladeSchaltkontakte(ConfigOrDefault);

            // At least eight Schaltkontakt entries are required, because indexes 0 to 7 are read
            // and an index past the end throws ArgumentOutOfRangeException. Entries beyond index 7
            // are ignored.
            _sk1Line = GlobalHelpers.SetBeschriftungSK(AlleSchaltkontakte[0], Globals.Geräteanschlüsse.ELM, AlleTüren);
            _sk2Line = GlobalHelpers.SetBeschriftungSK(AlleSchaltkontakte[1], Globals.Geräteanschlüsse.ELM, AlleTüren);
            _sk3Line = GlobalHelpers.SetBeschriftungSK(AlleSchaltkontakte[2], Globals.Geräteanschlüsse.ELM, AlleTüren);
            _sk4Line = GlobalHelpers.SetBeschriftungSK(AlleSchaltkontakte[3], Globals.Geräteanschlüsse.ELM, AlleTüren);
            _sk5Line = GlobalHelpers.SetBeschriftungSK(AlleSchaltkontakte[4], Globals.Geräteanschlüsse.ELM, AlleTüren);
            _sk6Line = GlobalHelpers.SetBeschriftungSK(AlleSchaltkontakte[5], Globals.Geräteanschlüsse.ELM, AlleTüren);
            _sk7Line = GlobalHelpers.SetBeschriftungSK(AlleSchaltkontakte[6], Globals.Geräteanschlüsse.ELM, AlleTüren);
            _sk8Line = GlobalHelpers.SetBeschriftungSK(AlleSchaltkontakte[7], Globals.Geräteanschlüsse.ELM, AlleTüren);
            // At least four Schleuse entries are required (indexes 0 to 3); extra entries are
            // ignored.
            _schleuseA = GlobalHelpers.SetBeschriftungSchleuse(AlleSchleusen[0], Globals.Geräteanschlüsse.ELM, AlleSchaltkontakte, AlleTüren);
            _schleuseB = GlobalHelpers.SetBeschriftungSchleuse(AlleSchleusen[1], Globals.Geräteanschlüsse.ELM, AlleSchaltkontakte, AlleTüren);
            _schleuseC = GlobalHelpers.SetBeschriftungSchleuse(AlleSchleusen[2], Globals.Geräteanschlüsse.ELM, AlleSchaltkontakte, AlleTüren);
            _schleuseD = GlobalHelpers.SetBeschriftungSchleuse(AlleSchleusen[3], Globals.Geräteanschlüsse.ELM, AlleSchaltkontakte, AlleTüren);

            // These flag assignments notify the view one by one. The label fields above were
            // written without notification.
            SK1Enable = AlleSchaltkontakte[0].isAktivForELM();
            SK2Enable = AlleSchaltkontakte[1].isAktivForELM();
            SK3Enable = AlleSchaltkontakte[2].isAktivForELM();
            SK4Enable = AlleSchaltkontakte[3].isAktivForELM();
            SK5Enable = AlleSchaltkontakte[4].isAktivForELM();
            SK6Enable = AlleSchaltkontakte[5].isAktivForELM();
            SK7Enable = AlleSchaltkontakte[6].isAktivForELM();
            SK8Enable = AlleSchaltkontakte[7].isAktivForELM();
            SchleuseAEnable = AlleSchleusen[0].isAktivForELM();
            SchleuseBEnable = AlleSchleusen[1].isAktivForELM();
            SchleuseCEnable = AlleSchleusen[2].isAktivForELM();
            SchleuseDEnable = AlleSchleusen[3].isAktivForELM();
            // Must run after the label arrays are replaced, because the label getters compute
            // their text on demand and the view re-reads it only when notified.
            updateSKBeschriftungen();


        }

        #region Beschriftungen aktualisieren
        /// <summary>
        /// Raises a change notification for all twelve computed label properties, so bindings
        /// re-read the arrays. Call it after any code writes the label fields.
        /// </summary>
        public void updateSKBeschriftungen()
        {
            this.OnPropertyChanged("Sk1Beschriftung");
            this.OnPropertyChanged("Sk2Beschriftung");
            this.OnPropertyChanged("Sk3Beschriftung");
            this.OnPropertyChanged("Sk4Beschriftung");
            this.OnPropertyChanged("Sk5Beschriftung");
            this.OnPropertyChanged("Sk6Beschriftung");
            this.OnPropertyChanged("Sk7Beschriftung");
            this.OnPropertyChanged("Sk8Beschriftung");
            this.OnPropertyChanged("SchleuseABeschriftung");
            this.OnPropertyChanged("SchleuseBBeschriftung");
            this.OnPropertyChanged("SchleuseCBeschriftung");
            this.OnPropertyChanged("SchleuseDBeschriftung");
        }
        #endregion // Beschriftungen aktualisieren



        #region Sitecommands

        /// <summary>
        /// Commands für die Navigation im Code: Auffordern
        /// </summary>
        private ObservableCollection<CommandViewModel> _siteCommands;
        /// <summary>
        /// The collection is built once in the constructor; the setter raises no change
        /// notification.
        /// </summary>
        public ObservableCollection<CommandViewModel> SiteCommands
        {
            get
            {
                return _siteCommands;
            }
            set
            {
                _siteCommands = value;
            }
        }


        /// <summary>
        /// Initialisiert die Studio Commands in der Command View
        /// </summary>
        public ObservableCollection<CommandViewModel> buildSiteCommands(Globals.UserMode modus)
        {
            // Each child node of the user's command-bar configuration becomes exactly one
            // CommandViewModel. They are appended in document order, and the node's id attribute
            // selects the handler.
            ObservableCollection<CommandViewModel> tempCommands = new ObservableCollection<CommandViewModel>();
            CommandViewModel temp = null;

            // The configuration is fetched for the current user read from the life-cycle manager
            // singleton. Every child node needs an id attribute and first Beschreibung, Icon1 and
            // HilfeIndex children; XmlNodeList.Item(0) returns null when a child is missing, and
            // the following access then throws.
            XmlNode configNode = _myConfigProvider.getCommandBarConfig(BRIVOTO64LifeCircleManager.Instance.CurrentUser);
            foreach (XmlNode _node in configNode.ChildNodes)
            {
                // Ids "10" and "11" open the VA bus read and write selections. They are enabled
                // only while the bus is connected, and take their enable state from the node's
                // enable attribute.
                if (_node.Attributes["id"].Value == "10")
                {
                    string label = GlobalHelpers.getFromProperties(_node.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI);
                    temp = new CommandViewModel(label, new RelayCommand(param => this._commandcontroller.openLeseVaBusAuswahl(), param => VABusController.Instance.IstVerbunden), _node.Attributes["enable"].Value);
                }
                else if (_node.Attributes["id"].Value == "11")
                {
                    string label = GlobalHelpers.getFromProperties(_node.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI);
                     temp = new CommandViewModel(label, new RelayCommand(param => this._commandcontroller.openSchreibeVaBusAuswahl(), param => VABusController.Instance.IstVerbunden), _node.Attributes["enable"].Value);
                    
                }
                else if (_node.Attributes["id"].Value == "13")
                {
                    string label = GlobalHelpers.getFromProperties(_node.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI);
                    // Id "13" adds a new entry through loadDefault. Its can-execute check asks the
                    // current list model each time, so it follows whichever model
                    // AlleEinträgeModel holds.
                    temp = new CommandViewModel(label, new RelayCommand(param => this.loadDefault(), param => this.AlleEinträgeModel.HelpersCanAddNewEintragCommandBeExecuted()), _node.Attributes["enable"].Value);
                }
                else if (_node.Attributes["id"].Value == "15")
                {
                    string label = GlobalHelpers.getFromProperties(_node.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI);
                    temp = new CommandViewModel(label, new RelayCommand(param => this.showList()), _node.Attributes["enable"].Value);
                }
                else if (_node.Attributes["id"].Value == "16")
                {
                    string label = GlobalHelpers.getFromProperties(_node.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI);
                    temp = new CommandViewModel(label, new RelayCommand(param => this.search()), _node.Attributes["enable"].Value);
                }
                else if (_node.Attributes["id"].Value == "14")
                {
                    string label = GlobalHelpers.getFromProperties(_node.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI);
                    temp = new CommandViewModel(label, new RelayCommand(param => this.delete()), _node.Attributes["enable"].Value);
                }

                else if (_node.Attributes["id"].Value == "100")
                {
                    // Id "100" gets a command that does nothing, is marked disabled, has width
                    // "20" and reads the VisibleText and VisibleImageFull children, which must
                    // exist.
                    string label = GlobalHelpers.getFromProperties(_node.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI);
                    temp = new CommandViewModel(label, new RelayCommand(param => this.nothing()));
                    temp.EnableDisableCommand = false;
                    temp.StandardBild = "/BRIVOTO602-02;component/" + _node.SelectNodes("Icon1").Item(0).InnerText;
                    temp.HilfeIndex = _node.SelectNodes("HilfeIndex").Item(0).InnerText;
                    temp.Width = "20";
                    temp.VisibTypeTextBox = GlobalHelpers.stringtoBool(_node.SelectNodes("VisibleText").Item(0).InnerText);
                    temp.VisibTypeImageFull = GlobalHelpers.stringtoBool(_node.SelectNodes("VisibleImageFull").Item(0).InnerText);
                }
                else
                {
                    // Any other id gets a do-nothing command with enable "false". It reads
                    // VisibleText, VisibleImageFull and VisibleImage, so nodes in this branch must
                    // contain all three.
                    string label = GlobalHelpers.getFromProperties(_node.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI);
                    temp = new CommandViewModel(label, new RelayCommand(param => this.nothing()), "false");
                    temp.StandardBild = "/BRIVOTO602-02;component/" + _node.SelectNodes("Icon1").Item(0).InnerText;
                    temp.HilfeIndex = _node.SelectNodes("HilfeIndex").Item(0).InnerText;
                    temp.VisibTypeTextBox = GlobalHelpers.stringtoBool(_node.SelectNodes("VisibleText").Item(0).InnerText);
                    temp.VisibTypeImageFull = GlobalHelpers.stringtoBool(_node.SelectNodes("VisibleImageFull").Item(0).InnerText);
                    temp.VisibTypeImage = GlobalHelpers.stringtoBool(_node.SelectNodes("VisibleImage").Item(0).InnerText);
                }

                // Runs for every node whatever branch was taken. Id, image path (the component
                // assembly's resource prefix plus Icon1) and help index are set last, so these
                // values win over any set inside a branch.
                temp.Id = _node.Attributes["id"].Value;
                temp.StandardBild = "/BRIVOTO602-02;component/" + _node.SelectNodes("Icon1").Item(0).InnerText;
                temp.HilfeIndex = _node.SelectNodes("HilfeIndex").Item(0).InnerText;

                tempCommands.Add(temp);
                temp = null;
            }

            return tempCommands;
        }

        #endregion // Sitecommands

        /// <summary>
        /// Funktionen für die Studio-Controll-Commands
        /// </summary>
        #region StudioControllCommands.Methods

        public void loadDefault()
        {
            // Delegates entirely to the list model; which entry becomes selected afterwards is not
            // changed here.
            this.AlleEinträgeModel.addNewEintrag();
        }
        public void delete()
        {
            // Removes the list model's current entry. AusgewählterEintrag is not reassigned here,
            // so it keeps its previous value until the next navigation.
            this.AlleEinträgeModel.removeCurrentEintrag();
        }
        public void showList()
        {
            try
            {
                // The list window binds to this view model, so it shares the entry list and
                // AusgewählterEintrag with the main screen. ShowDialog blocks until the window
                // closes, and any exception from creating or showing it is caught and discarded.
                View.Actionwindows.ECListen.ECELMKartenListeView elmKartenListeView = new View.Actionwindows.ECListen.ECELMKartenListeView();
                elmKartenListeView.DataContext = this;
                elmKartenListeView.ShowDialog();
            }
            catch (Exception)
            {
            }
            
        }
        public void search()
        {
            // The search view model receives this instance so it can act on the screen's list and
            // selection. Show is non-modal, so the method returns at once, and each call opens
            // another search window.
            ViewModel.Actionwindows.Suchen.ECELMKartenSearchViewModel newModel = new ViewModel.Actionwindows.Suchen.ECELMKartenSearchViewModel(this);
            View.Actionwindows.Suchen.ECCodeSearch searchView = new View.Actionwindows.Suchen.ECCodeSearch();
            searchView.DataContext = newModel;
            searchView.Show();
        }

        #endregion // StudioControllCommands.Methods
    }
}
