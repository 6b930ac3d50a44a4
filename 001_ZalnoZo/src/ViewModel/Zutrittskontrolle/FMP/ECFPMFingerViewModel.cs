/*
 * Backs a screen that browses and edits fingerprint-module entries and shows the labels and
 * enabled state of eight switch contacts and four locks. The constructor builds the command bar
 * from the current user's configuration, creates the navigation, print and read-finger commands,
 * loads device labels from the temporary project XML and then loads the entries. Navigation,
 * adding and deleting all go to AlleEinträgeModel, and the navigation methods store the entry it
 * returns in AusgewählterEintrag. After a dialog reports a module reset, a static flag shared by
 * every instance blocks further reads until a one-shot 15-second timer clears it.
 */
using ZalnoZo.Controller;
using ZalnoZo.DataAccess;
using ZalnoZo.Helpers;
using ZalnoZo.Model.Allgemein;
using ZalnoZo.Model.EC;
using ZalnoZo.Model.Zutrittskontrolle.FMP;
using ZalnoZo.Properties;
using ZalnoZo.View.Actionwindows.ECEinlesen.FPM;
using ZalnoZo.View.Actionwindows.ECListen;
using ZalnoZo.View.Actionwindows.Suchen;
using ZalnoZo.ViewModel.Actionwindows.ECEinlesen.FPM;
using ZalnoZo.ViewModel.Actionwindows.Suchen;
using System;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Xml;
using ZalnoZo.Data;
using ZalnoZo.Resources;
using System.Windows.Forms;
using System.Timers;

namespace ZalnoZo.ViewModel.Zutrittskontrolle.FMP
{
    /// <summary>
    /// View model whose state is the entry collection, the selected entry and twelve device label
    /// and enable pairs. Commands created in the constructor read this state through lambdas, so
    /// they always act on the current AlleEinträgeModel.
    /// </summary>
    public class ECFPMFingerViewModel : WorkspaceViewModel
    {
        /// <summary>
        /// Shared by all instances. It is set on the UI thread in openFingerlesenDialog and cleared
        /// on a thread-pool thread in timerBlock_Elapsed, and volatile makes the cleared value
        /// visible to the UI thread.
        /// </summary>
        private static volatile bool blockFingerLearining = false;
        private CommandViewModel backCoomand;
        private CommandViewModel forwardCoomand;
        private CommandViewModel firstCoomand;
        private CommandViewModel lastCoomand;
        private CommandViewModel listenDruck;
        private CommandViewModel openLeseFingerDialog;
        private bool _SK1Enable = false;
        private bool _SK2Enable = false;
        private bool _SK3Enable = false;
        private bool _SK4Enable = false;
        private bool _SK5Enable = false;
        private bool _SK6Enable = false;
        private bool _SK7Enable = false;
        private bool _SK8Enable = false;
        private bool _SchleuseAEnable = false;
        private bool _SchleuseBEnable = false;
        private bool _SchleuseCEnable = false;
        private bool _SchleuseDEnable = false;
        /// <summary>
        /// The interval is in milliseconds, so 15000 means 15 seconds. The constructor sets
        /// AutoReset to false, so each Start fires Elapsed once.
        /// </summary>
        private System.Timers.Timer timerBlock = new System.Timers.Timer(15000);

        private ZalnoZo.DataAccess.XMLProjectdataManager _projectManager = XMLProjectdataManager.Instance;
        private CommandController _commandcontroller = CommandController.Instance;
        private ObservableCollection<CommandViewModel> _siteCommands;
        private FPMEintragModel _ausgewählterEintrag = new FPMEintragModel();
        /// <summary>
        /// Only a placeholder, because the constructor replaces it with the entries loaded from the
        /// temporary XML.
        /// </summary>
        private FPMEinträgeModel _alleEinträgeModel = new FPMEinträgeModel(Globals.Geräteanschlüsse.RCDRM);
        private ConfigProvider _myConfigProvider = ConfigProvider.Instance;

        /// <summary>
        /// Each label array holds three parts that the Beschriftung getters join. The arrays are
        /// replaced wholesale in LoadDevices, and until then their elements are null, which
        /// concatenates as empty text and gives a label of two spaces.
        /// </summary>
        private string[] _sk1Line = new string[3];
        private string[] _sk2Line = new string[3];
        private string[] _sk3Line = new string[3];
        private string[] _sk4Line = new string[3];
        private string[] _sk5Line = new string[3];
        private string[] _sk6Line = new string[3];
        private string[] _sk7Line = new string[3];
        private string[] _sk8Line = new string[3];
        private string[] _schleuseA = new string[3];
        private string[] _schleuseB = new string[3];
        private string[] _schleuseC = new string[3];
        private string[] _schleuseD = new string[3];

        public ECFPMFingerViewModel()
        {
            //wichtige Helpwindowsvariable setzen
            this.HelpIndex = "110000"; //muss jedesmal gemacht werden, wenn das VM neu aufgerufen wird.
            //CommandBar-Commands aufbauen:
            _siteCommands = this.buildSiteCommands(BRIVOTO64LifeCircleManager.Instance.CurrentUser);
            InitializeCommands();
            //Einstellungs Items etc. ergänzen
            this.LoadDevices(Globals.XMLTypes.tempXML);
            // Uses the property setter so that bound views are told the whole collection changed.
            AlleEinträgeModel = _projectManager.ladeFPMFingerEinträge(Globals.XMLTypes.tempXML);
            timerBlock.Elapsed += timerBlock_Elapsed;
            timerBlock.AutoReset = false;
            // The static block is not cleared here: a pause started by an earlier instance runs
            // on until that instance's timer ends it, also when this screen is opened again.
        }

        /// <summary>
        /// The setter notifies bindings. openFingerlesenDialog passes the backing field by ref, so
        /// an assignment made through that reference reaches the field without going through this
        /// setter.
        /// </summary>
        public FPMEinträgeModel AlleEinträgeModel
        {
            get {return _alleEinträgeModel;}
            set
            {
                _alleEinträgeModel = value;
                OnPropertyChanged("AlleEinträgeModel");
            }
        }

        /// <summary>
        /// Set by the four navigation methods to the entry returned by the collection model.
        /// </summary>
        public FPMEintragModel AusgewählterEintrag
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
        /// The command properties raise no change notification, so they are meant to be assigned
        /// once in InitializeCommands.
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

        public CommandViewModel ListenDruck
        {
            get { return listenDruck; }
            set { listenDruck = value; }
        }

        public CommandViewModel OpenLeseFingerDialog
        {
            get { return openLeseFingerDialog; }
            set { openLeseFingerDialog = value; }
        }

        /// <summary>
        /// Recomputed on each read by joining the three parts with single spaces. For example,
        /// parts "A", "B" and "C" give "A B C". The view only re-reads it when
        /// updateSKBeschriftungen raises the change.
        /// </summary>
        public string Sk1Beschriftung
        {
            get { return _sk1Line[0] + " " + _sk1Line[1] + " " + _sk1Line[2]; }
        }

        public string Sk2Beschriftung
        {
            get { return _sk2Line[0] + " " + _sk2Line[1] + " " + _sk2Line[2]; }
        }

        public string Sk3Beschriftung
        {
            get { return _sk3Line[0] + " " + _sk3Line[1] + " " + _sk3Line[2]; }
        }

        public string Sk4Beschriftung
        {
            get { return _sk4Line[0] + " " + _sk4Line[1] + " " + _sk4Line[2]; }
        }

        public string Sk5Beschriftung
        {
            get { return _sk5Line[0] + " " + _sk5Line[1] + " " + _sk5Line[2]; }
        }

        public string Sk6Beschriftung
        {
            get { return _sk6Line[0] + " " + _sk6Line[1] + " " + _sk6Line[2]; }
        }

        public string Sk7Beschriftung
        {
            get { return _sk7Line[0] + " " + _sk7Line[1] + " " + _sk7Line[2]; }
        }

        public string Sk8Beschriftung
        {
            get { return _sk8Line[0] + " " + _sk8Line[1] + " " + _sk8Line[2]; }
        }

        public string SchleuseABeschriftung
        {
            get { return _schleuseA[0] + " " + _schleuseA[1] + " " + _schleuseA[2]; }
        }

        public string SchleuseBBeschriftung
        {
            get { return _schleuseB[0] + " " + _schleuseB[1] + " " + _schleuseB[2]; }
        }

        public string SchleuseCBeschriftung
        {
            get { return _schleuseC[0] + " " + _schleuseC[1] + " " + _schleuseC[2]; }
        }

        public string SchleuseDBeschriftung
        {
            get { return _schleuseD[0] + " " + _schleuseD[1] + " " + _schleuseD[2]; }
        }

        /// <summary>
        /// Each enable flag notifies bindings on every set, even when the value does not change.
        /// </summary>
        public bool SK1Enable
        {
            get { return _SK1Enable; }
            set { _SK1Enable = value; OnPropertyChanged("SK1Enable"); }
        }

        public bool SK2Enable
        {
            get { return _SK2Enable; }
            set { _SK2Enable = value; OnPropertyChanged("SK2Enable"); }
        }

        public bool SK3Enable
        {
            get { return _SK3Enable; }
            set { _SK3Enable = value; OnPropertyChanged("SK3Enable"); }
        }

        public bool SK4Enable
        {
            get { return _SK4Enable; }
            set { _SK4Enable = value; OnPropertyChanged("SK4Enable"); }
        }

        public bool SK5Enable
        {
            get { return _SK5Enable; }
            set { _SK5Enable = value; OnPropertyChanged("SK5Enable"); }
        }

        public bool SK6Enable
        {
            get { return _SK6Enable; }
            set { _SK6Enable = value; OnPropertyChanged("SK6Enable"); }
        }

        public bool SK7Enable
        {
            get { return _SK7Enable; }
            set { _SK7Enable = value; OnPropertyChanged("SK7Enable"); }
        }

        public bool SK8Enable
        {
            get { return _SK8Enable; }
            set { _SK8Enable = value; OnPropertyChanged("SK8Enable"); }
        }

        public bool SchleuseAEnable
        {
            get { return _SchleuseAEnable; }
            set { _SchleuseAEnable = value; OnPropertyChanged("SchleuseAEnable"); }
        }

        public bool SchleuseBEnable
        {
            get { return _SchleuseBEnable; }
            set { _SchleuseBEnable = value; OnPropertyChanged("SchleuseBEnable"); }
        }

        public bool SchleuseCEnable
        {
            get { return _SchleuseCEnable; }
            set { _SchleuseCEnable = value; OnPropertyChanged("SchleuseCEnable"); }
        }

        public bool SchleuseDEnable
        {
            get { return _SchleuseDEnable; }
            set { _SchleuseDEnable = value; OnPropertyChanged("SchleuseDEnable"); }
        }

        /// <summary>
        /// Without a SynchronizingObject, System.Timers.Timer raises Elapsed on a thread-pool
        /// thread. The flag is therefore cleared there, and the cursor is restored through the
        /// cross-thread helper.
        /// </summary>
        void timerBlock_Elapsed(object sender, ElapsedEventArgs e)
        {
            blockFingerLearining = false;
            GlobalHelpers.releaseMouseCursorForDifferentThread();
        }

        public void createNewEintrag()
        {
        }

        public void goOneItemBack()
        {
            // The collection model moves its own position and returns the new current entry, which
            // becomes the selection.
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

        public void printEntryList()
        {
            // Printing is handled entirely by the shared command controller.
            CommandController.Instance.showPrintDialog();
        }

        /// <summary>
        /// The four navigation commands have no can-execute predicate, so they are always enabled.
        /// Reading fingers needs both the fingerprint module and the bus to be connected, and
        /// printing follows the controller's rule.
        /// </summary>
        private void InitializeCommands()
        {
            BackCoomand = new CommandViewModel("Stepback", new RelayCommand((param) => this.goOneItemBack()));
            LastCoomand = new CommandViewModel("getLast", new RelayCommand((param) => this.gotToListEnd()));
            FirstCoomand = new CommandViewModel("getLast", new RelayCommand((param) => this.goToListFirst()));
            ForwardCoomand = new CommandViewModel("getLast", new RelayCommand((param) => this.gottoNextItem()));
            OpenLeseFingerDialog = new CommandViewModel("öffneLeseDialog", new RelayCommand((param) => this.openFingerlesenDialog(), (param) => GeräteAccessNodeController.Instance.FPMConnected && VABusController.Instance.IstVerbunden));
            ListenDruck = new CommandViewModel(ViewUIStrings.CDrucken, new RelayCommand((param) => this.printEntryList(), (param) => _commandcontroller.canDruckenExecute()));
            //durchsuche die Properties nach den Resourcen
            XmlNode CommandNodesGlobal = _myConfigProvider.getCommandBarConfigGlobal(BRIVOTO64LifeCircleManager.Instance.CurrentUser); //alle sind drinn
            // Scans the global command-bar configuration only to give the print command the icon
            // configured for id "12". ListenDruck must therefore already exist here. If several
            // nodes carry that id, the last one wins.
            foreach (XmlNode singleNode in CommandNodesGlobal.ChildNodes)
            {
                // Every child node needs an "id" attribute, and a matching node needs an Icon1
                // element, or this line throws.
                if (singleNode.Attributes["id"].Value == "12") //Drucken
                { ListenDruck.StandardBild = "/BRIVOTO602-02;component/" + singleNode.SelectNodes("Icon1").Item(0).InnerText; }
            }
        }

        private void openFingerlesenDialog()
        {
            // While a reset pause is running, the request is dropped silently and no dialog opens.
            if (blockFingerLearining) { return; }
            try
            {
                LeseFingerDialog leseDialog = new LeseFingerDialog();
                // Passing the field by ref lets the dialog's view model work on the same entry
                // collection this screen shows.
                leseDialog.DataContext = new LeseFingerDialogViewModel(ref this._alleEinträgeModel);
                // ShowDialog is modal, so the reset check below runs only after the dialog has
                // closed.
                leseDialog.ShowDialog();
                if ((leseDialog.DataContext as LeseFingerDialogViewModel).FPMResetTriggered)
                {
                    // The flag is set before the timer starts, so Elapsed, which clears it, always
                    // comes after this set. The wait cursor stays until Elapsed restores it.
                    blockFingerLearining = true;
                    timerBlock.Start();
                    GlobalHelpers.setMouseCursorForDifferentThread();
                }
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Reads doors, locks and switch contacts from the chosen XML source and derives each label
        /// and enable flag from the fingerprint module's point of view. Indexes 0 to 7 and 0 to 3
        /// are fixed, so the contact list needs at least eight items and the lock list at least
        /// four, or the indexer throws ArgumentOutOfRangeException.
        /// </summary>
        public void LoadDevices(Globals.XMLTypes ConfigOrDefault)
        {
            TürModel[] tempTürCollection = _projectManager.ladeTüren(ConfigOrDefault);
            BindingList<SchleuseModel> tempSchleusenCollection = _projectManager.ladeSchleusen(ConfigOrDefault);
            BindingList<SchaltkontaktModel> tempSchaltkontaktCollection = _projectManager.ladeSchaltkontakte(ConfigOrDefault);

            // The door collection is passed so the helper can use doors when composing a contact's
            // label.
            _sk1Line = GlobalHelpers.SetBeschriftungSK(tempSchaltkontaktCollection[0], Globals.Geräteanschlüsse.FPM, tempTürCollection);
            _sk2Line = GlobalHelpers.SetBeschriftungSK(tempSchaltkontaktCollection[1], Globals.Geräteanschlüsse.FPM, tempTürCollection);
            _sk3Line = GlobalHelpers.SetBeschriftungSK(tempSchaltkontaktCollection[2], Globals.Geräteanschlüsse.FPM, tempTürCollection);
            _sk4Line = GlobalHelpers.SetBeschriftungSK(tempSchaltkontaktCollection[3], Globals.Geräteanschlüsse.FPM, tempTürCollection);
            _sk5Line = GlobalHelpers.SetBeschriftungSK(tempSchaltkontaktCollection[4], Globals.Geräteanschlüsse.FPM, tempTürCollection);
            _sk6Line = GlobalHelpers.SetBeschriftungSK(tempSchaltkontaktCollection[5], Globals.Geräteanschlüsse.FPM, tempTürCollection);
            _sk7Line = GlobalHelpers.SetBeschriftungSK(tempSchaltkontaktCollection[6], Globals.Geräteanschlüsse.FPM, tempTürCollection);
            _sk8Line = GlobalHelpers.SetBeschriftungSK(tempSchaltkontaktCollection[7], Globals.Geräteanschlüsse.FPM, tempTürCollection);

            // Lock labels can depend on both contacts and doors, so both collections are passed
            // along.
            _schleuseA = GlobalHelpers.SetBeschriftungSchleuse(tempSchleusenCollection[0], Globals.Geräteanschlüsse.FPM, tempSchaltkontaktCollection, tempTürCollection);
            _schleuseB = GlobalHelpers.SetBeschriftungSchleuse(tempSchleusenCollection[1], Globals.Geräteanschlüsse.FPM, tempSchaltkontaktCollection, tempTürCollection);
            _schleuseC = GlobalHelpers.SetBeschriftungSchleuse(tempSchleusenCollection[2], Globals.Geräteanschlüsse.FPM, tempSchaltkontaktCollection, tempTürCollection);
            _schleuseD = GlobalHelpers.SetBeschriftungSchleuse(tempSchleusenCollection[3], Globals.Geräteanschlüsse.FPM, tempSchaltkontaktCollection, tempTürCollection);

            this.SK1Enable = tempSchaltkontaktCollection[0].isAktivForFPM();
            this.SK2Enable = tempSchaltkontaktCollection[1].isAktivForFPM();
            this.SK3Enable = tempSchaltkontaktCollection[2].isAktivForFPM();
            this.SK4Enable = tempSchaltkontaktCollection[3].isAktivForFPM();
            this.SK5Enable = tempSchaltkontaktCollection[4].isAktivForFPM();
            this.SK6Enable = tempSchaltkontaktCollection[5].isAktivForFPM();
            this.SK7Enable = tempSchaltkontaktCollection[6].isAktivForFPM();
            this.SK8Enable = tempSchaltkontaktCollection[7].isAktivForFPM();

            this.SchleuseAEnable = tempSchleusenCollection[0].isAktivForFPM();
            this.SchleuseBEnable = tempSchleusenCollection[1].isAktivForFPM();
            this.SchleuseCEnable = tempSchleusenCollection[2].isAktivForFPM();
            this.SchleuseDEnable = tempSchleusenCollection[3].isAktivForFPM();

            // The label properties are get-only and raise nothing themselves, so without this call
            // bound text would keep showing the old values.
            updateSKBeschriftungen();
        }

        /// <summary>
        /// Public, so other code that changes device data can make the view re-read all twelve
        /// labels without reloading.
        /// </summary>
        public void updateSKBeschriftungen()
        {
            OnPropertyChanged("Sk1Beschriftung");
            OnPropertyChanged("Sk2Beschriftung");
            OnPropertyChanged("Sk3Beschriftung");
            OnPropertyChanged("Sk4Beschriftung");
            OnPropertyChanged("Sk5Beschriftung");
            OnPropertyChanged("Sk6Beschriftung");
            OnPropertyChanged("Sk7Beschriftung");
            OnPropertyChanged("Sk8Beschriftung");
            OnPropertyChanged("SchleuseABeschriftung");
            OnPropertyChanged("SchleuseBBeschriftung");
            OnPropertyChanged("SchleuseCBeschriftung");
            OnPropertyChanged("SchleuseDBeschriftung");
        }

        #region SiteCommand Actions

        public ObservableCollection<CommandViewModel> SiteCommands
        {
            get { return _siteCommands; }
            set { this._siteCommands = value; }
        }

        /// <summary>
        /// Builds one command for each child node of the current user's command-bar configuration,
        /// in document order, and chooses the action by the node's id attribute. The node's
        /// "enable" attribute passes its text through for ids 10, 11, 13, 14, 15 and 16, while
        /// unknown ids get a no-op command fixed to "false". After the branch, every command gets
        /// its Id, icon path and help index from the node. For example, a node with id "14" becomes
        /// a delete command with the icon "/…;component/" followed by its Icon1 text.
        /// </summary>
        public ObservableCollection<CommandViewModel> buildSiteCommands(Globals.UserMode modus)
        {
            ObservableCollection<CommandViewModel> erstellteCommands = new ObservableCollection<CommandViewModel>();
            CommandViewModel einCommand = null;
            XmlNode CommandNodes = _myConfigProvider.getCommandBarConfig(BRIVOTO64LifeCircleManager.Instance.CurrentUser);
            foreach (XmlNode singleNode in CommandNodes.ChildNodes)
            {
                if (singleNode.Attributes["id"].Value == "10")
                {
                    String identifier = GlobalHelpers.getFromProperties(singleNode.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI);
                    // Ids 10 and 11 open the bus read and write selections and can run only while
                    // the bus is connected.
                    einCommand = new CommandViewModel(identifier, new RelayCommand((param) => _commandcontroller.openLeseVaBusAuswahl(), (param) => VABusController.Instance.IstVerbunden), singleNode.Attributes["enable"].Value);
                }

                else if (singleNode.Attributes["id"].Value == "11")
                {
                    String identifier = GlobalHelpers.getFromProperties(singleNode.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI);
                    einCommand = new CommandViewModel(identifier, new RelayCommand((param) => _commandcontroller.openSchreibeVaBusAuswahl(), (param) => VABusController.Instance.IstVerbunden), singleNode.Attributes["enable"].Value);
                }

                else if (singleNode.Attributes["id"].Value == "13")
                {
                    String identifier = GlobalHelpers.getFromProperties(singleNode.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI);
                    // Id 13 adds an entry, and the collection model decides when that is allowed.
                    einCommand = new CommandViewModel(identifier, new RelayCommand((param) => this.loadDefault(), (param) => { return this.AlleEinträgeModel.HelpersCanAddNewEintragCommandBeExecuted(); }), singleNode.Attributes["enable"].Value);
                }
                else if (singleNode.Attributes["id"].Value == "15")
                {
                    String identifier = GlobalHelpers.getFromProperties(singleNode.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI);
                    einCommand = new CommandViewModel(identifier, new RelayCommand((param) => this.showList()), singleNode.Attributes["enable"].Value);
                }
                else if (singleNode.Attributes["id"].Value == "16")
                {
                    String identifier = GlobalHelpers.getFromProperties(singleNode.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI);
                    einCommand = new CommandViewModel(identifier, new RelayCommand((param) => this.search()), singleNode.Attributes["enable"].Value);
                }
                else if (singleNode.Attributes["id"].Value == "14")
                {
                    String identifier = GlobalHelpers.getFromProperties(singleNode.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI);
                    einCommand = new CommandViewModel(identifier, new RelayCommand((param) => this.delete()), singleNode.Attributes["enable"].Value);
                }
                else if (singleNode.Attributes["id"].Value == "100") //LoadingAnimation
                {
                    String identifier = GlobalHelpers.getFromProperties(singleNode.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI);
                    einCommand = new CommandViewModel(identifier, new RelayCommand((param) => this.nothing()));
                    einCommand.EnableDisableCommand = false;
                    einCommand.StandardBild = "/BRIVOTO602-02;component/" + singleNode.SelectNodes("Icon1").Item(0).InnerText;
                    einCommand.HilfeIndex = singleNode.SelectNodes("HilfeIndex").Item(0).InnerText;
                    einCommand.Width = "20";
                    einCommand.VisibTypeTextBox = GlobalHelpers.stringtoBool(singleNode.SelectNodes("VisibleText").Item(0).InnerText);
                    einCommand.VisibTypeImageFull = GlobalHelpers.stringtoBool(singleNode.SelectNodes("VisibleImageFull").Item(0).InnerText);
                }
                else
                {
                    String identifier = GlobalHelpers.getFromProperties(singleNode.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI);
                    // Any id not listed above gives a command that is always disabled and does
                    // nothing, whatever the node's enable attribute says.
                    einCommand = new CommandViewModel(identifier, new RelayCommand((param) => this.nothing()), "false");
                    einCommand.StandardBild = "/BRIVOTO602-02;component/" + singleNode.SelectNodes("Icon1").Item(0).InnerText;
                    einCommand.HilfeIndex = singleNode.SelectNodes("HilfeIndex").Item(0).InnerText;
                    einCommand.VisibTypeTextBox = GlobalHelpers.stringtoBool(singleNode.SelectNodes("VisibleText").Item(0).InnerText);
                    einCommand.VisibTypeImageFull = GlobalHelpers.stringtoBool(singleNode.SelectNodes("VisibleImageFull").Item(0).InnerText);
                    einCommand.VisibTypeImage = GlobalHelpers.stringtoBool(singleNode.SelectNodes("VisibleImage").Item(0).InnerText);
                }
                // These three assignments run for every branch, so per-branch values for icon and
                // help index are overwritten with the same node data.
                einCommand.Id = singleNode.Attributes["id"].Value;
                einCommand.StandardBild = "/BRIVOTO602-02;component/" + singleNode.SelectNodes("Icon1").Item(0).InnerText;
                einCommand.HilfeIndex = singleNode.SelectNodes("HilfeIndex").Item(0).InnerText;
                erstellteCommands.Add(einCommand);
                einCommand = null;
            }
            return erstellteCommands;
        }

        public void loadDefault()
        {
            // Adds a new entry to the shared collection model and does not reload anything from
            // XML.
            AlleEinträgeModel.addNewEintrag();
        }

        public void delete()
        {
            // The entry is only marked as deleted in the model, not removed from the collection
            // here.
            AlleEinträgeModel.markEntryAsDeleted();
        }

        public void showList()
        {
            // The list window gets this view model as its DataContext, so it sees the same entries
            // and selection. ShowDialog blocks until the list is closed.
            ECFPMFingerListeView showMe = new ECFPMFingerListeView();
            showMe.DataContext = this;
            showMe.ShowDialog();
        }

        public void search()
        {
            // The search view model receives this instance and the window is shown non-modal, so
            // the screen stays usable while searching.
            ECFPMFingerSearchViewModel searchMe = new ECFPMFingerSearchViewModel(this);
            ECCodeSearch searchView = new ECCodeSearch();
            searchView.DataContext = searchMe;
            searchView.Show();
        }
        #endregion
    }
}
