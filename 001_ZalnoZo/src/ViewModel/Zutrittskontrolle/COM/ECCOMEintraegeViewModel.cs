/*
 * Backs a view that pages through the COM entries loaded from the temporary project XML. For eight
 * switch contacts and four sluices (Schleuse A to D), it shows a caption and an enabled flag. The
 * constructor first builds the toolbar commands from the current user's command bar configuration
 * and wires the navigation and print commands. It then loads doors, sluices and switch contacts to
 * fill the caption arrays and enable flags, and loads the entry model last. Navigation commands
 * delegate to the entry model, which returns the new current entry; that entry is stored in
 * AusgewählterEintrag so the view follows it. Captions are read-only properties computed from
 * three-element string arrays, so replacing the arrays must be followed by updateSKBeschriftungen
 * for bound views to refresh.
 */
using ZalnoZo.Controller;
using ZalnoZo.Data;
using ZalnoZo.DataAccess;
using ZalnoZo.Helpers;
using ZalnoZo.Model;
using ZalnoZo.Model.Allgemein;
using ZalnoZo.Model.EC;
using ZalnoZo.Model.Zutrittskontrolle.COM;
using ZalnoZo.Resources;
using ZalnoZo.View.Actionwindows.ECListen;
using ZalnoZo.View.Actionwindows.Suchen;
using ZalnoZo.ViewModel.Actionwindows.Suchen;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Xml;

namespace ZalnoZo.ViewModel.Zutrittskontrolle.COM
{
    /// <summary>
    /// Acts as the data context for the entry page, the modal code list window opened by showList,
    /// and the search view model created in search, so all three share one entry model and
    /// selection.
    /// </summary>
    public class ECCOMEinträgeViewModel : WorkspaceViewModel
    {
        #region Attribute
        /// <summary>
        /// Shared singleton instances; every load in this class goes through the project manager,
        /// and the command bar XML comes from the config provider.
        /// </summary>
        private XMLProjectdataManager _projectManager = XMLProjectdataManager.Instance;

        private CommandController _commandcontroller = CommandController.Instance;

        private ConfigProvider _myConfigProvider = ConfigProvider.Instance;

        //Model der Einträge
        private COMEinträgeModel _alleEinträgeModel = new COMEinträgeModel(Globals.Geräteanschlüsse.RCDRM);

        /// <summary>
        /// Starts as an empty entry, so bindings have an object before the first navigation call
        /// replaces it with what the entry model returns.
        /// </summary>
        private COMEintragModel _ausgewählterEintrag = new COMEintragModel();

        #region Commands
        /// <summary>
        /// Created once in InitializeCommands; these properties raise no change notification, so
        /// replacing one after the view has bound would not reach the view.
        /// </summary>
        private CommandViewModel backCoomand;
        private CommandViewModel forwardCoomand;
        private CommandViewModel firstCoomand;
        private CommandViewModel lastCoomand;
        private CommandViewModel listenDruck;

        #endregion

        #region Für die Beschriftungen
        /// <summary>
        /// Three caption parts per switch contact and per sluice. Each array is replaced wholesale
        /// in LadeGeräte by the GlobalHelpers results, and the matching Beschriftung property joins
        /// the three parts with single spaces. Until then, all elements are null, which string
        /// concatenation treats as empty, so a caption reads as just two spaces.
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
        #endregion

        /// <summary>
        /// Per-device enable flags, set in LadeGeräte from isAktivForCOM; unlike the captions,
        /// their setters raise change notifications themselves.
        /// </summary>
        private bool _SK1Enable;
        private bool _SK2Enable;
        private bool _SK3Enable;
        private bool _SK4Enable;
        private bool _SK5Enable;
        private bool _SK6Enable;
        private bool _SK7Enable;
        private bool _SK8Enable;
        private bool _SchleuseAEnable;
        private bool _SchleuseBEnable;
        private bool _SchleuseCEnable;
        private bool _SchleuseDEnable;

        /// <summary>
        /// Toolbar commands built once in the constructor; ECCOMViewModel reads them through
        /// SiteCommands when the ECCom tab is selected.
        /// </summary>
        private ObservableCollection<CommandViewModel> _siteCommands;

        #endregion

        #region Propertys
        /// <summary>
        /// Gibt alle Einträge zurück
        /// </summary>
        public COMEinträgeModel AlleEinträgeModel
        {
            get { return _alleEinträgeModel; }
            set
            {
                // The notification lets views bound to the entry list follow when the constructor
                // swaps in the model loaded from XML.
                _alleEinträgeModel = value;
                this.OnPropertyChanged("AlleEinträgeModel");
            }
        }

        /// <summary>
        /// Der Ausgewählte COM-Eintrag
        /// </summary>
        public COMEintragModel AusgewählterEintrag
        {
            get { return _ausgewählterEintrag; }
            set
            {
                // Every navigation method writes here, so this notification is what moves the
                // displayed entry in the view.
                _ausgewählterEintrag = value;

                this.OnPropertyChanged("AusgewählterEintrag");
            }
        }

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

        public string Sk1Beschriftung
        {
            // Example: parts "a", "b", "c" give "a b c"; parts "a", "", "c" give "a  c", because
            // the separating spaces are added even when a part is empty.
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

        /// <summary>
        /// Same three-part join as the switch contact captions, built from the array filled by
        /// SetBeschriftungSchleuse.
        /// </summary>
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
        /// All twelve enable properties follow one pattern: store the value and notify under the
        /// property's own name. The string passed to OnPropertyChanged must match the property name
        /// exactly, or bindings miss the change.
        /// </summary>
        public bool SK1Enable
        {
            get { return _SK1Enable; }
            set { _SK1Enable = value;
            this.OnPropertyChanged("SK1Enable");
            }
        }

        public bool SK2Enable
        {
            get { return _SK2Enable; }
            set
            {
                _SK2Enable = value;
                this.OnPropertyChanged("SK2Enable");
            }
        }

        public bool SK3Enable
        {
            get { return _SK3Enable; }
            set
            {
                _SK3Enable = value;
                this.OnPropertyChanged("SK3Enable");
            }
        }

        public bool SK4Enable
        {
            get { return _SK4Enable; }
            set
            {
                _SK4Enable = value;
                this.OnPropertyChanged("SK4Enable");
            }
        }

        public bool SK5Enable
        {
            get { return _SK5Enable; }
            set
            {
                _SK5Enable = value;
                this.OnPropertyChanged("SK5Enable");
            }
        }

        public bool SK6Enable
        {
            get { return _SK6Enable; }
            set
            {
                _SK6Enable = value;
                this.OnPropertyChanged("SK6Enable");
            }
        }

        public bool SK7Enable
        {
            get { return _SK7Enable; }
            set
            {
                _SK7Enable = value;
                this.OnPropertyChanged("SK7Enable");
            }
        }

        public bool SK8Enable
        {
            get { return _SK8Enable; }
            set
            {
                _SK8Enable = value;
                this.OnPropertyChanged("SK8Enable");
            }
        }

        public bool SchleuseAEnable
        {
            get { return _SchleuseAEnable; }
            set
            {
                _SchleuseAEnable = value;
                this.OnPropertyChanged("SchleuseAEnable");
            }
        }

        public bool SchleuseBEnable
        {
            get { return _SchleuseBEnable; }
            set
            {
                _SchleuseBEnable = value;
                this.OnPropertyChanged("SchleuseBEnable");
            }
        }

        public bool SchleuseCEnable
        {
            get { return _SchleuseCEnable; }
            set
            {
                _SchleuseCEnable = value;
                this.OnPropertyChanged("SchleuseCEnable");
            }
        }

        public bool SchleuseDEnable
        {
            get { return _SchleuseDEnable; }
            set
            {
                _SchleuseDEnable = value;
                this.OnPropertyChanged("SchleuseDEnable");
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// _siteCommands is built first. The can-execute delegate of its id 13 command reads
        /// AlleEinträgeModel only when evaluated, so it sees the model loaded at the end of this
        /// constructor rather than the initial one.
        /// </summary>
        public ECCOMEinträgeViewModel()
        {
            // ECCOMViewModel copies this help index when the ECCom tab becomes active.
            HelpIndex = "112000";
            _siteCommands = buildSiteCommands(BRIVOTO64LifeCircleManager.Instance.CurrentUser);

            InitializeCommands();
            // Devices and entries are both read with the temporary XML type, so the captions and
            // the entry list come from the same XML type.
            LadeGeräte(Globals.XMLTypes.tempXML);
            AlleEinträgeModel = _projectManager.ladeECCOMEinträge(Globals.XMLTypes.tempXML);


        }
        #endregion



        #region Commands

        public void createNewEintrag()
        {
           
        }

        /// <summary>
        /// Eine Stelle zurück in der Liste
        /// </summary>
        public void goOneItemBack()
        {
            // The model moves its own position and returns the entry that is now current;
            // assigning it through the property notifies the view.
            AusgewählterEintrag = AlleEinträgeModel.goOneItemBack();
        }

        /// <summary>
        /// Geht zur ersten Stelle der Liste
        /// </summary>
        public void goToListFirst()
        {
            // Same pattern as goOneItemBack: the model decides the new position, and this class
            // only stores and publishes the returned entry.
            AusgewählterEintrag = AlleEinträgeModel.goToListFirst();
        }

        public void gotToListEnd()
        {
            // There is no bounds check here; what happens at the end of the list depends entirely
            // on what the model returns.
            AusgewählterEintrag = AlleEinträgeModel.gotToListEnd();
        }

        public void gottoNextItem()
        {
            // Bound through ForwardCoomand; the result replaces AusgewählterEintrag like the other
            // navigation calls.
            AusgewählterEintrag = AlleEinträgeModel.gottoNextItem();
        }

        public void printEntryList()
        {
            
            // Only opens the print dialog through the shared controller; the print command's
            // can-execute check uses the same controller's canDruckenExecute.
            _commandcontroller.showPrintDialog();
        }

        #region private Hilfsmethoden
        /// <summary>
        /// Creates the four navigation commands, whose RelayCommands get no can-execute delegate,
        /// and the print command, whose execution is gated by CommandController.canDruckenExecute.
        /// It then takes the print icon from the global command bar configuration.
        /// </summary>
        private void InitializeCommands()
        {
            //Am Laufband rückwärts
            this.BackCoomand = new CommandViewModel(
                "Stepback", 
                new RelayCommand((param) => this.goOneItemBack()));

            this.LastCoomand = new CommandViewModel(
                "getLast",
                new RelayCommand((param) => this.gotToListEnd()));

            this.FirstCoomand = new CommandViewModel(
                "getLast",
                new RelayCommand((param) => this.goToListFirst()));

            this.ForwardCoomand = new CommandViewModel(
                "getLast", 
                new RelayCommand((param) => this.gottoNextItem()));

            // The print button's label comes from the resource string CDrucken rather than from
            // the XML configuration, unlike the toolbar commands.
            this.ListenDruck = new CommandViewModel(ViewUIStrings.CDrucken, new RelayCommand((param) => this.printEntryList(), (param) => CommandController.Instance.canDruckenExecute()));


            // The child whose id attribute is "12" sets the print command's image from its first
            // Icon1 element, prefixed with the component resource path. If several children have
            // id 12, the last one wins; a child without an id attribute makes Attributes["id"]
            // null, and the Value access throws.
            XmlNode toolbarKnoten = _myConfigProvider.getCommandBarConfigGlobal(BRIVOTO64LifeCircleManager.Instance.CurrentUser);
            foreach (XmlNode command in toolbarKnoten.ChildNodes)
            {
                if (command.Attributes["id"].Value == "12")
                {
                   ListenDruck.StandardBild = "/BRIVOTO602-02;component/" + command.SelectNodes("Icon1").Item(0).InnerText;
                }
            }

        }


        /// <summary>
        /// Loads doors, sluices and switch contacts from the given XML type. It builds a caption
        /// for each device for the COM connection, sets each enable flag from isAktivForCOM, and
        /// finally raises caption notifications. Switch contact indexes 0 to 7 and sluice indexes 0
        /// to 3 are read without checks, so the lists need at least eight and four items; fewer
        /// make the BindingList indexer throw ArgumentOutOfRangeException.
        /// </summary>
        public void LadeGeräte(Globals.XMLTypes ConfigOrDefault)
        {
            // All three lists are loaded before any caption is built, because the door list feeds
            // both caption helpers and the switch contact list also feeds the sluice helper.
            TürModel[] tempTürenListe;
            BindingList<SchleuseModel> tempSchleusenListe;
            BindingList<SchaltkontaktModel> tempSchaltkontakteListe;


           //Lade Türen
           tempTürenListe = _projectManager.ladeTüren(ConfigOrDefault);

            //Lade Schleusen
            tempSchleusenListe = _projectManager.ladeSchleusen(ConfigOrDefault);

            //Lade Schaltkontakte
            tempSchaltkontakteListe = _projectManager.ladeSchaltkontakte(ConfigOrDefault);

            #region Beschriftung Schaltkontakt 1
            //Eintrag in ViewModel pro Schbutton1
            _sk1Line = GlobalHelpers.SetBeschriftungSK(tempSchaltkontakteListe[0], Globals.Geräteanschlüsse.COM, tempTürenListe);
            #endregion

            #region Beschriftung Schaltkontakt 2
            //Eintrag in ViewModel pro Schbutton2
            _sk2Line = GlobalHelpers.SetBeschriftungSK(tempSchaltkontakteListe[1], Globals.Geräteanschlüsse.COM, tempTürenListe);
            #endregion

            #region Beschriftung Schaltkontakt 3
            //Eintrag in ViewModel pro Schbutton3
            _sk3Line = GlobalHelpers.SetBeschriftungSK(tempSchaltkontakteListe[2], Globals.Geräteanschlüsse.COM, tempTürenListe);
            #endregion

            #region Beschriftung Schaltkontakt 4
            //Eintrag in ViewModel pro Schbutton4
            _sk4Line = GlobalHelpers.SetBeschriftungSK(tempSchaltkontakteListe[3], Globals.Geräteanschlüsse.COM, tempTürenListe);
            #endregion

            #region Beschriftung Schaltkontakt 5
            //Eintrag in ViewModel pro Schbutton5
            _sk5Line = GlobalHelpers.SetBeschriftungSK(tempSchaltkontakteListe[4], Globals.Geräteanschlüsse.COM, tempTürenListe);
            #endregion

            #region Beschriftung Schaltkontakt 6
            //Eintrag in ViewModel pro Schbutton6
            _sk6Line = GlobalHelpers.SetBeschriftungSK(tempSchaltkontakteListe[5], Globals.Geräteanschlüsse.COM, tempTürenListe);
            #endregion

            #region Beschriftung Schaltkontakt 7
            //Eintrag in ViewModel pro Schbutton7
            _sk7Line = GlobalHelpers.SetBeschriftungSK(tempSchaltkontakteListe[6], Globals.Geräteanschlüsse.COM, tempTürenListe);
            #endregion

            #region Beschriftung Schaltkontakt 8
            //Eintrag in ViewModel pro Schbutton8
            _sk8Line = GlobalHelpers.SetBeschriftungSK(tempSchaltkontakteListe[7], Globals.Geräteanschlüsse.COM, tempTürenListe);
            #endregion

            #region Beschriftung Schleuse A
            // Unlike the per-contact calls above, sluice captions get the whole switch contact
            // list in addition to the doors. Sluice index i maps to letter A plus i, so 0 is A and
            // 3 is D.
            _schleuseA = GlobalHelpers.SetBeschriftungSchleuse(tempSchleusenListe[0], Globals.Geräteanschlüsse.COM, tempSchaltkontakteListe, tempTürenListe);
            #endregion

            #region Beschriftung Schleuse B
            _schleuseB = GlobalHelpers.SetBeschriftungSchleuse(tempSchleusenListe[1], Globals.Geräteanschlüsse.COM, tempSchaltkontakteListe, tempTürenListe);
            #endregion

            #region Beschriftung Schleuse C
            _schleuseC = GlobalHelpers.SetBeschriftungSchleuse(tempSchleusenListe[2], Globals.Geräteanschlüsse.COM, tempSchaltkontakteListe, tempTürenListe);
            #endregion

            #region Beschriftung Schleuse D
            _schleuseD = GlobalHelpers.SetBeschriftungSchleuse(tempSchleusenListe[3], Globals.Geräteanschlüsse.COM, tempSchaltkontakteListe, tempTürenListe);
            #endregion

            #region Sichtbarkeit


           
            // Enable flags go through the notifying setters, so the view updates these twelve at
            // once, while the caption arrays are plain fields and wait for updateSKBeschriftungen.
            SK1Enable = tempSchaltkontakteListe[0].isAktivForCOM();

            SK2Enable = tempSchaltkontakteListe[1].isAktivForCOM();

            SK3Enable = tempSchaltkontakteListe[2].isAktivForCOM();

            SK4Enable = tempSchaltkontakteListe[3].isAktivForCOM();

            SK5Enable = tempSchaltkontakteListe[4].isAktivForCOM();
           
            SK6Enable = tempSchaltkontakteListe[5].isAktivForCOM();

            SK7Enable = tempSchaltkontakteListe[6].isAktivForCOM();
   
            SK8Enable = tempSchaltkontakteListe[7].isAktivForCOM();

            SchleuseAEnable = tempSchleusenListe[0].isAktivForCOM();

            SchleuseBEnable = tempSchleusenListe[1].isAktivForCOM();

            SchleuseCEnable = tempSchleusenListe[2].isAktivForCOM();

            SchleuseDEnable = tempSchleusenListe[3].isAktivForCOM();

            #endregion



            // Needed because the caption properties have no setters, so replacing _sk1Line and the
            // other arrays raises nothing by itself.
            updateSKBeschriftungen();

        }

        /// <summary>
        /// Raises change notifications for all twelve computed captions so bindings re-read them.
        /// Each string must match a property name exactly, or that caption stays stale.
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

        #endregion
        #endregion

        #region CommandToolbar           
        /// <summary>
        /// Read by ECCOMViewModel.updateToolbarCommands for the ECCom tab; the setter raises no
        /// notification.
        /// </summary>
        public ObservableCollection<CommandViewModel> SiteCommands
        {
            get { return _siteCommands; }
            set { _siteCommands = value; }
        }

        /// <summary>
        /// Turns each child of the user's command bar configuration into a CommandViewModel in
        /// document order, choosing the action by the child's id attribute. Ids 10 and 11 open the
        /// bus read and write selection and can execute only while VABusController reports a
        /// connection. Id 13 adds an entry when the model allows it, 14 deletes, 15 opens the list,
        /// 16 opens search, and 100 builds a disabled gallery item; any other id becomes a
        /// placeholder passed "false" as its enable argument.
        /// </summary>
        public ObservableCollection<CommandViewModel> buildSiteCommands(Globals.UserMode modus)
        {
            ObservableCollection<CommandViewModel> commands = new ObservableCollection<CommandViewModel>();
            CommandViewModel cVM = null;
            XmlNode toolbarKnoten = _myConfigProvider.getCommandBarConfig(BRIVOTO64LifeCircleManager.Instance.CurrentUser);
            foreach (XmlNode command in toolbarKnoten.ChildNodes)
            {

                //COM-Port lesen...
                if (command.Attributes["id"].Value == "10")
                {
                    // The button text comes from passing the first Beschreibung element's text to
                    // getFromProperties with the GUI property file; the enable attribute string is
                    // handed to the CommandViewModel unchanged.
                    string ButtonString = GlobalHelpers.getFromProperties(command.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI);
                    cVM = new CommandViewModel(
                    ButtonString,
                    new RelayCommand(param => _commandcontroller.openLeseVaBusAuswahl(), param => VABusController.Instance.IstVerbunden), command.Attributes["enable"].Value);
                }
                //COM-Port für Schreiben öffnen
                else if (command.Attributes["id"].Value == "11")
                {
                    string ButtonString = GlobalHelpers.getFromProperties(command.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI);
                    cVM = new CommandViewModel(
                     ButtonString,
                    new RelayCommand(param => _commandcontroller.openSchreibeVaBusAuswahl(), param => VABusController.Instance.IstVerbunden), command.Attributes["enable"].Value);
                }

                else if (command.Attributes["id"].Value == "13")
                {
                    string ButtonString = GlobalHelpers.getFromProperties(command.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI);
                    cVM = new CommandViewModel(
                    ButtonString,
                    new RelayCommand(param => loadDefault(), param => AlleEinträgeModel.HelpersCanAddNewEintragCommandBeExecuted()), command.Attributes["enable"].Value);
                }

                else if (command.Attributes["id"].Value == "15")
                {
                    string ButtonString = GlobalHelpers.getFromProperties(command.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI);
                    cVM = new CommandViewModel(
                    ButtonString,
                    new RelayCommand(param => showList()), command.Attributes["enable"].Value);
                }

                else if (command.Attributes["id"].Value == "16")
                {
                    string ButtonString = GlobalHelpers.getFromProperties(command.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI);
                    cVM = new CommandViewModel(
                    ButtonString,
                    new RelayCommand(param => search()), command.Attributes["enable"].Value);
                }

                else if (command.Attributes["id"].Value == "14")
                {
                    string ButtonString = GlobalHelpers.getFromProperties(command.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI);
                    cVM = new CommandViewModel(
                    ButtonString,
                    new RelayCommand(param => delete()), command.Attributes["enable"].Value);
                }

                //Galerie...
                else if (command.Attributes["id"].Value == "100")
                {
                    string ButtonString = GlobalHelpers.getFromProperties(command.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI);
                    cVM = new CommandViewModel(
                        ButtonString,
                    new RelayCommand(param => nothing()));
                    // The gallery item gets EnableDisableCommand false and a fixed width of "20",
                    // and reads text and full-image visibility from VisibleText and
                    // VisibleImageFull.
                    cVM.EnableDisableCommand = false;
                    cVM.StandardBild = "/BRIVOTO602-02;component/" + command.SelectNodes("Icon1").Item(0).InnerText;
                    cVM.HilfeIndex = command.SelectNodes("HilfeIndex").Item(0).InnerText;
                    cVM.Width = "20";
                    cVM.VisibTypeTextBox = GlobalHelpers.stringtoBool(command.SelectNodes("VisibleText").Item(0).InnerText);
                    cVM.VisibTypeImageFull = GlobalHelpers.stringtoBool(command.SelectNodes("VisibleImageFull").Item(0).InnerText);
                }


                else
                {
                    //Command für alle UserTypen gleich..
                    string ButtonString = GlobalHelpers.getFromProperties(command.SelectNodes("Beschreibung").Item(0).InnerText, GlobalHelpers.PropertyDatei.GUI);
                    // Unrecognized ids still get a button, so every configured child appears in
                    // the toolbar; this is the only branch that reads VisibleImage.
                    cVM = new CommandViewModel(
                        ButtonString,
                    new RelayCommand(param => nothing()),"false");
                    cVM.StandardBild = "/BRIVOTO602-02;component/" + command.SelectNodes("Icon1").Item(0).InnerText;
                    cVM.HilfeIndex = command.SelectNodes("HilfeIndex").Item(0).InnerText;
                    cVM.VisibTypeTextBox = GlobalHelpers.stringtoBool(command.SelectNodes("VisibleText").Item(0).InnerText);
                    cVM.VisibTypeImageFull = GlobalHelpers.stringtoBool(command.SelectNodes("VisibleImageFull").Item(0).InnerText);
                    cVM.VisibTypeImage = GlobalHelpers.stringtoBool(command.SelectNodes("VisibleImage").Item(0).InnerText);
                }

                // Id, image and help index are set for every command whatever its id, so each
                // configured child must carry Icon1 and HilfeIndex elements. A missing element
                // makes Item(0) return null, and the InnerText access then throws.
                cVM.Id = command.Attributes["id"].Value;
                cVM.StandardBild = "/BRIVOTO602-02;component/" + command.SelectNodes("Icon1").Item(0).InnerText;
                cVM.HilfeIndex = command.SelectNodes("HilfeIndex").Item(0).InnerText;
                commands.Add(cVM);
                // Reset so that each loop pass starts without a reference to the command just
                // added.
                cVM = null;
           }
            return commands;
        }

        /// <summary>
        /// Invoked by the id 13 toolbar command, whose can-execute delegate is the model's
        /// HelpersCanAddNewEintragCommandBeExecuted.
        /// </summary>
        public void loadDefault()
        {
            AlleEinträgeModel.addNewEintrag();
        }

        /// <summary>
        /// Invoked by the id 14 toolbar command and acts on whichever entry the model treats as
        /// current; AusgewählterEintrag is not reassigned here.
        /// </summary>
        public void delete()
        {
            AlleEinträgeModel.removeCurrentEintrag();
        }

        /// <summary>
        /// Opens the code list window modally with this view model as its data context, so the
        /// window binds to the same entry model and selection; the call blocks until the window
        /// closes.
        /// </summary>
        public void showList()
        {

           ECCodeListe frmECCodeLst = new ECCodeListe();

            frmECCodeLst.DataContext = this;
            frmECCodeLst.ShowDialog();

        }

        /// <summary>
        /// Unlike showList, the search window is shown modeless, so this method returns at once;
        /// the search view model receives this instance in its constructor.
        /// </summary>
        public void search()
        {
        
           
                ECCodeSearchViewModel ecSearch = new ECCodeSearchViewModel(this);

                ECCodeSearch wndECCodeMerkmaleAuswählen = new ECCodeSearch();
                wndECCodeMerkmaleAuswählen.DataContext = ecSearch;
                wndECCodeMerkmaleAuswählen.Show();
            
        }
        #endregion
    }
}
