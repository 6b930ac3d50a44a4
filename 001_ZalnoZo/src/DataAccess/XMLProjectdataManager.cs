/*
 * Keeps one project as three XmlDocument instances: the state last loaded or written (original), a
 * working copy that every edit goes to (temp), and a fresh default template. It moves data between
 * them and the UI models. Create, load, close and the two save methods swap these documents and
 * clear cached models through the IsProjectLoaded setter. saveObjectinXML and the Add and remove
 * methods change only the working copy, and the lade methods build models from whichever document
 * the caller names, caching several of them for the working copy. Writes compare old and new text
 * first, so _isConfigSaved turns false only on a real change.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Xml;
using System.Windows;
using ZalnoZo.Controller;
using ZalnoZo.Helpers;
using System.IO;
using ZalnoZo.Data;
using ZalnoZo.Resources;
using System.Reflection;
using ZalnoZo.Helpers.Datatypes;
using ZalnoZo.Model.Rufkontrolle.RCDIM;
using ZalnoZo.Model.Zutrittskontrolle.FMP;
using ZalnoZo.ViewModel.Zutrittskontrolle;
using System.Diagnostics;
using System.Windows.Threading;
using System.Windows.Forms;
using TypeMessageBox = ZalnoZo.Data.Globals.TypeMessageBox;
using LogLevel = ZalnoZo.Data.Globals.LogLevel;

namespace ZalnoZo.DataAccess
{
    //Singleton
    public sealed class XMLProjectdataManager : MainModelNotificationClass
    {
        #region Fields
        /// <summary>
        /// Created lazily inside the lock in Instance; every caller gets this one object, so all
        /// fields below are state shared by every part of the program that uses the manager.
        /// </summary>
        private static XMLProjectdataManager instance = null;
        /// <summary>
        /// Lock object used only by Instance; being private and static, no outside code can take
        /// the same lock and block creation.
        /// </summary>
        private static readonly object padlock = new object();
        /// <summary>
        /// True once a project file is loaded or saved, and after any saveObjectinXML call that
        /// runs without an exception; turning it false through the property is what clears the
        /// cached models.
        /// </summary>
        private bool isProjectLoaded=false;
        private ConfigProvider configprovider =ConfigProvider.Instance;

        //Projektspeicherung
        private string _projektfilename = "DefaultProjectTallavelBRIVOTO64";
        /// <summary>
        /// Starts at the Projekte folder under the roaming application data folder; the constructor
        /// replaces it with the stored setting unless that setting still holds the marker
        /// "initial".
        /// </summary>
        private string _projektspeicherOrt = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\Projekte";
        /// <summary>
        /// Project name taken from the header data; empty means the title shows only the window
        /// title and the file name.
        /// </summary>
        private string projektname = "";
        /// <summary>
        /// Base text of the composed window title that Projektname returns.
        /// </summary>
        private string _windowTitle = ViewUIStrings.VolleProgrammbezeichnung;

        //StatusbarInformation
        private bool showSystemInStatusbar = false;

        //Testflags
        private bool _mussFPMSynchoronisieren=false;
        /// <summary>
        /// Plain flags with logging setters; they raise no change notification, so bound controls
        /// see new values only when they read again.
        /// </summary>
        private bool wasECRead = false;
        private bool wasFPMRead = false;
        #endregion

        #region Instanzierung
        //Instanzierung
        private XMLProjectdataManager() {
            // The setting keeps the marker "initial" until a project is loaded or saved under a
            // new name; LoadProjektXMLFile and fullSaveProjectDataAsNewFile store the chosen
            // file's folder there, so a later run of the program starts in that folder.
            if(Properties.Settings.Default.ProjektSpeicherfad=="initial")
                ProjektspeicherOrt = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\Projekte";
            else ProjektspeicherOrt = Properties.Settings.Default.ProjektSpeicherfad;
        }

        //Zugriff auf Instanz
        public static XMLProjectdataManager Instance {
            get {
                // The lock makes the null check and the creation one step, so two threads calling
                // at the same time still get a single instance; every read takes the lock, also
                // after creation.
                lock (padlock) {
                    if (instance == null) {
                        instance = new XMLProjectdataManager();
                    }
                    return instance;
                }
            }
        }
        #endregion

        #region Ausgabe für Statusleiste
        //Anzeige des Projektbussystem
        public bool ShowSystemInStatusbar {
            get { return showSystemInStatusbar; }
            // Setting the flag raises ProjectBusSystem rather than its own name, because the
            // status bar shows the derived text, which switches between the system name and "--".
            set { showSystemInStatusbar = value;
            OnPropertyChanged("ProjectBusSystem");
            }
        }
        //Einstellung zur Synchroniesierung fpmMaster2FPMData
        public bool MussFPMSynchoronisieren {
            get { return _mussFPMSynchoronisieren; }
            set {
                // The value is stored and mirrored into the working copy only while a project file
                // or the default project is active; otherwise the assignment is dropped, but the
                // notification below still fires, so the bound control rereads the unchanged
                // value.
                if (isProjectLoaded||_isStillDefaultProject) {
                    LoggingHandler.Instance.WriteToLog(
                        new Log("MussFPMSynchoronisieren" + Globals.SETTO + value.ToString(), TypeMessageBox.Info)
                        , LogLevel.Info);
                    _mussFPMSynchoronisieren = value;
                    // Writes straight into the first ECFPMSetup element without
                    // checkIfHasToSaveMethodAttribute, so _isConfigSaved stays as it was;
                    // bool.ToString gives "True" or "False", which ladeFPMSynchroFlagOnly parses
                    // back.
                    XmlNode ecsetupNode = _tempXML.GetElementsByTagName("ECFPMSetup")[0];
                    ecsetupNode.Attributes["mussFPMSynchor"].Value = _mussFPMSynchoronisieren.ToString();
                }
                OnPropertyChanged("MussFPMSynchoronisieren");
            }
        }
        //EC-gelesen
        public bool WasECRead {
            get { return wasECRead; }
            // Every assignment writes a log line, even when the value does not change; there is no
            // change notification.
            set { 
                wasECRead = value;
                LoggingHandler.Instance.WriteToLog(
                        new Log("wasECRead" + Globals.SETTO + value.ToString(), TypeMessageBox.Info)
                        , LogLevel.Info);
            }
        }
        //EC-gelesen mit fpmMaster2FPMData
      public bool WasFPMRead {
            get { return wasFPMRead; }
            // Works like WasECRead; IsProjectLoaded(false) resets this flag through the property,
            // so that reset is logged, while wasECRead is reset through its field without a log
            // entry.
            set {
                wasFPMRead = value;
                LoggingHandler.Instance.WriteToLog(
                        new Log("wasFPMRead" + Globals.SETTO + value.ToString(), TypeMessageBox.Info)
                        , LogLevel.Info);
            }
        }
        // Held as int, so the class loads where WPF is missing (the tests under Mono).
        private int _ShowECBrückenInfotext = (int)System.Windows.Visibility.Hidden;
        public System.Windows.Visibility ShowECBrückenInfotext {
            get {
                // The stored int is cast back to Visibility on each read; the setter logs but
                // raises no PropertyChanged, so bindings pick up a change only when they read
                // again.
                return (System.Windows.Visibility)_ShowECBrückenInfotext;
            }
            set {
                _ShowECBrückenInfotext = (int)value;
                LoggingHandler.Instance.WriteToLog(
                        new Log("ShowECBrückenInfotext" + Globals.SETTO + value.ToString(), TypeMessageBox.Info)
                        , LogLevel.Info);
            }
        }
        //Gibt Wert an
        public String ProjectBusSystem {
            get { 
                // Each read builds a new SystemSetupModel from the first SystemSetup element of
                // the working copy, so unsaved edits show at once; saveObjectinXML raises this
                // property after writing a SystemSetupModel so the status bar refreshes.
                if (showSystemInStatusbar) return Instance.ladeSystemSetup(Globals.XMLTypes.tempXML).System;
                else return "--";
            }
        }

        //ACTIVITY-IMAGES in Statusbar
        private Globals.BusactionImageAnzeige _GeräteImage_R;
        private Globals.BusactionImageAnzeige _RCImage_R;
        /// <summary>
        /// Read images for EC, FPM and DRM start as CROSS; the device and RC read images have no
        /// initializer and start at the enum's default value.
        /// </summary>
        private Globals.BusactionImageAnzeige _ECImage_R = Globals.BusactionImageAnzeige.CROSS;
        private Globals.BusactionImageAnzeige _FPMImage_R = Globals.BusactionImageAnzeige.CROSS;
        private Globals.BusactionImageAnzeige _DRMImage_R = Globals.BusactionImageAnzeige.CROSS;

        /// <summary>
        /// Write images all start at the enum's default value; they change only through their
        /// properties below.
        /// </summary>
        private Globals.BusactionImageAnzeige _DRMImage_W;
        private Globals.BusactionImageAnzeige _RCImage_W;
        private Globals.BusactionImageAnzeige _ECImage_W;
        private Globals.BusactionImageAnzeige _FPMImage_W;
        private Globals.BusactionImageAnzeige _FPMSyncImage_W;

        /// <summary>
        /// Each image property raises its own name on every set, even when the value is the same,
        /// so the status bar bindings redraw.
        /// </summary>
        public Globals.BusactionImageAnzeige GeräteImage_R {
            get { return _GeräteImage_R; }
            set { _GeräteImage_R = value; OnPropertyChanged("GeräteImage_R"); }
        }

        public Globals.BusactionImageAnzeige RCImage_R {
            get { return _RCImage_R; }
            set { _RCImage_R = value; OnPropertyChanged("RCImage_R"); }
        }

        public Globals.BusactionImageAnzeige ECImage_R {
            get { return _ECImage_R; }
            set { _ECImage_R = value; OnPropertyChanged("ECImage_R"); }
        }

        public Globals.BusactionImageAnzeige FPMImage_R {
            get { return _FPMImage_R; }
            set { _FPMImage_R = value; OnPropertyChanged("FPMImage_R"); }
        }

        public Globals.BusactionImageAnzeige DRMImage_R {
            get { return _DRMImage_R; }
            set { _DRMImage_R = value; OnPropertyChanged("DRMImage_R"); }
        }

        public Globals.BusactionImageAnzeige DRMImage_W {
            get { return _DRMImage_W; }
            set { _DRMImage_W = value; OnPropertyChanged("DRMImage_W"); }
        }

        public Globals.BusactionImageAnzeige RCImage_W {
            get { return _RCImage_W; }
            set { _RCImage_W = value; OnPropertyChanged("RCImage_W"); }
        }

        public Globals.BusactionImageAnzeige ECImage_W {
            get { return _ECImage_W; }
            set { _ECImage_W = value; OnPropertyChanged("ECImage_W"); }
        }

        public Globals.BusactionImageAnzeige FPMImage_W {
            get { return _FPMImage_W; }
            set { _FPMImage_W = value; OnPropertyChanged("FPMImage_W"); }
        }
        public Globals.BusactionImageAnzeige FPMSyncImage_W {
            get { return _FPMSyncImage_W; }
            set { _FPMSyncImage_W = value; OnPropertyChanged("FPMSyncImage_W"); }
        }
        #endregion


        #region Überprüfung & Managergetter/-setter
        //XML-Projekt existiert
        public bool IsProjectLoaded {
            get { return isProjectLoaded; }
            set { 
                isProjectLoaded = value;
                // Only false does work: connection controllers go back to their defaults, every
                // cached model field is set to null so the next lade call with tempXML rebuilds it
                // from the current working copy, and both access rule collections are emptied.
                // Setting true changes nothing here, which is why LoadProjektXMLFile assigns false
                // and then true to force this reset.
                if (!isProjectLoaded) {
                    //Anschlüsse entweder bus oder rs232
                    GeräteAccessNodeController.Instance.setAnschlussControllerToDefault();
                    //Puffersetzten
                    Türen = null;
                    RCListe = null;
                    // The field is cleared directly instead of through MussFPMSynchoronisieren, so
                    // nothing is written into the working copy during the reset.
                    _mussFPMSynchoronisieren = false;
                    WasFPMRead = false;
                    wasECRead = false;
                    FPMDataEinträgeTemp = null;
                    RCDIMDRMCOMEinträgeModel = null;
                    COMEinträgeModel = null;
                    ELMMEinträgeModel = null;
                    FPMEinträgeModelTemp = null;
                    SchleusenListe = null;
                    DRMSetupProject = null;
                    RCDIMModelProject = null;
                    FPMSetupModelTemp = null;
                    if (ViewModel.Allgemein.RCCheckboxesUserControlViewModel.Instance != null)
                        ViewModel.Allgemein.RCCheckboxesUserControlViewModel.Instance.setInstancetoNull();
                    //ZugriffstabellenVMController clear
                    GeräteAccessNodeController.Instance.ZugriffsRegelWerkfürBaum.Clear();
                    GeräteAccessNodeController.Instance.ZugriffsRegelWerkfürControls.Clear();
                    LoggingHandler.Instance.WriteToLog(
                        new Log("isProjectLoaded" + Globals.SETTO + value.ToString(), TypeMessageBox.Info)
                        , LogLevel.Info);
                }
                // Raised for true and false alike, because ProjectBusSystem reads from the working
                // copy that the load state refers to.
                OnPropertyChanged("ProjectBusSystem");
            }
        }
        /// <summary>
        /// True after create, load and a successful save; the two write helpers set it false when a
        /// value really changes, and saveObjectinXML sets it false when it catches an exception.
        /// The property raises no notification.
        /// </summary>
        private bool _isConfigSaved=true;
        //Konfiguration gespeicher
        public bool IsConfigSaved {
            get { return _isConfigSaved; }
            set { _isConfigSaved = value; }
        }
        
        //XML-Defaultprojekt existiert
        private bool _isStillDefaultProject=false;
        /// <summary>
        /// True from createProject until a file is loaded or saved as a new file; while set,
        /// fullSaveProjectData shows a message instead of writing (unless a project is also marked
        /// loaded), and MussFPMSynchoronisieren still writes into the working copy.
        /// </summary>
        public bool IsStillDefaultProject {
            get { return _isStillDefaultProject; }
            set { _isStillDefaultProject = value; }
        }
        #endregion

        #region Projektspeicherung
        //Original-XML
        private XmlDocument _originalXML = null;
        /// <summary>
        /// Snapshot of the project as loaded or last written; lade calls with orginalXML read from
        /// it, as the load and save methods do for the project name and the FPM flag.
        /// </summary>
        public XmlDocument OriginalXML {
            get { return _originalXML; }
            set { _originalXML = value; }
        }
        //Temp-XML
        private XmlDocument _tempXML = null;
        /// <summary>
        /// Working copy: saveObjectinXML, the Add methods and the remove methods edit only this
        /// document, and the two save methods write it to disk.
        /// </summary>
        public XmlDocument TempXML {
            get { return _tempXML; }
            set { _tempXML = value; }
        }
        //DefaultXML
        private XmlDocument _defaultXML = null;
        /// <summary>
        /// Default template, read again on create and on each load; lade calls with defaultXML read
        /// from it.
        /// </summary>
        public XmlDocument DefaultXML {
            get { return _defaultXML; }
            set { _defaultXML = value; }
        }
        //Projektspeicherort
        public String ProjektspeicherOrt {
            // Folder used by fullSaveProjectData together with Projektfilename; set from the
            // settings in the constructor and after each load or save as a new file.
            get { return _projektspeicherOrt; }
            set { _projektspeicherOrt = value; }
        }
        //Projektname
        public String Projektname {
            get { 
                // The first else belongs to the inner if, despite the indentation. With title T
                // and file F: no project name gives "T - F", no project name and an empty file
                // name gives "T", project name P gives "T - F - [P]".
                if(projektname=="")
                    if(Projektfilename!="")
                return _windowTitle + " - " + Projektfilename;
                else return _windowTitle;
                else return _windowTitle + " - " +Projektfilename + " - [" + projektname + "]"; }
            // The setter stores the bare name while the getter returns the composed title, so
            // reading back does not return what was set.
            set { projektname = value;
            OnPropertyChanged("Projektname");}
        }
        //Projektdateiname
        public String Projektfilename {
            get { return _projektfilename; }
            // Raises Projektname because the composed title includes the file name.
            set { _projektfilename = value;
            OnPropertyChanged("Projektname");
            }
        }
        //XMLAccessor XSD
        private String XMLSchemaPath = GlobalHelpers.getCorrectSchemaPath() + ".Data.DefaultProjectDataSchema.xsd";
        //Neues Projekt erstellen
        public void createProject() {
            // Setting IsProjectLoaded false first clears the cached models and access rules before
            // the documents are replaced, so no model built from the previous project survives.
            IsProjectLoaded = false;
            IsStillDefaultProject = false;
            // Each of the three documents comes from its own XMLAccessor over the default project;
            // the accessor whose document becomes the original is kept in _accessor.
            _accessor = new XMLAccessor("DefaultProjekt",true);
            _originalXML = _accessor.MyXMLDocument;
            _tempXML = (new XMLAccessor("DefaultProjekt",true)).MyXMLDocument;
            _defaultXML = (new XMLAccessor("DefaultProjekt",true)).MyXMLDocument;
            Projektfilename = "DefaultProjectTallavelBRIVOTO64";
            _isConfigSaved = true;
            // The default-project flag goes true before MussFPMSynchoronisieren is assigned,
            // because that setter writes into the working copy only while a project file or the
            // default project is active.
            IsStillDefaultProject = true;  
            // The flag is read from the original default document and mirrored into the working
            // copy by the setter.
            MussFPMSynchoronisieren=ladeFPMSynchroFlagOnly(Globals.XMLTypes.orginalXML);
            LoggingHandler.Instance.WriteToLog(new Log(Globals.START, MethodInfo.GetCurrentMethod(), TypeMessageBox.Info, Projektfilename,IsProjectLoaded,_isStillDefaultProject,_isConfigSaved));
        }


        public void closeProject() {
            LoggingHandler.Instance.WriteToLog(new Log("Zurücksetzten in Default-Zustand des Managers mit: createProject()", TypeMessageBox.Info));
            // createProject loads the default template and sets the default-project flag; the
            // lines below clear that flag again, so after closing neither flag is set,
            // fullSaveProjectData shows PM3 and returns false, and MussFPMSynchoronisieren
            // assignments are ignored.
            createProject();
            // IsProjectLoaded is already false after createProject; assigning it again runs the
            // reset in the setter a second time.
            IsProjectLoaded = false;
            _isStillDefaultProject = false;
            // Clearing the name leaves the title as window title plus the default file name.
            Projektname = "";
            LoggingHandler.Instance.WriteToLog(new Log(Globals.START, MethodInfo.GetCurrentMethod(), TypeMessageBox.Info, Projektfilename, IsProjectLoaded, _isStillDefaultProject, _isConfigSaved));
            //Statusbar zurücksetzen
            ShowSystemInStatusbar = false;
        }
        /// <summary>
        /// Accessor of the current original document; replaced on load and save, and put back when
        /// a loaded file fails the schema check.
        /// </summary>
        private XMLAccessor _accessor = null;
        //Laden einer Projektdatei
        public bool LoadProjektXMLFile(String filepath) {
            // The old accessor is kept so that a file failing validation leaves the manager
            // exactly as it was.
            LoggingHandler.Instance.WriteToLog(new Log(Globals.START, MethodInfo.GetCurrentMethod(), TypeMessageBox.Info, filepath), LogLevel.Info);
            //alter Accessor
            XMLAccessor oldaccessor=_accessor;
            //neuen erzeugen
            _accessor=new XMLAccessor(filepath);
            // The file is checked against the schema before anything is replaced; on failure the
            // previous accessor comes back and the documents, file name, flags and settings stay
            // untouched.
            if(GlobalHelpers.validateXmlAgainstSchema(_accessor.MyXMLDocument, XMLSchemaPath)){
                //Original-XML Überspeichern
                _originalXML = _accessor.MyXMLDocument;
                Projektfilename = _accessor.XmlFileName;
                // The folder is saved to the settings here and again after the load state is set;
                // the constructor reads it when the manager is created.
                Properties.Settings.Default.ProjektSpeicherfad = Path.GetDirectoryName(filepath);
                Properties.Settings.Default.Save();
                ProjektspeicherOrt = Properties.Settings.Default.ProjektSpeicherfad;
                // A fresh default template is read for each loaded project.
                _defaultXML = (new XMLAccessor("DefaultProjekt", true)).MyXMLDocument;
                _tempXML = (new XMLAccessor(filepath)).MyXMLDocument;
                _isConfigSaved = true;
                IsStillDefaultProject = false;
                // False then true: the false assignment runs the reset in the IsProjectLoaded
                // setter and drops models cached from the previous project; true then marks the
                // new file as loaded and raises ProjectBusSystem.
                IsProjectLoaded = false;
                IsProjectLoaded = true;
                //Hostpfad
                Properties.Settings.Default.ProjektSpeicherfad = Path.GetDirectoryName(filepath);
                Properties.Settings.Default.Save();
                // The project name comes from the original document; if the header nodes are
                // missing the loader returns null and the previous name stays.
                Model.Projektdaten.ProjektdatenModel tempDM = this.ladeProjektdaten(Globals.XMLTypes.orginalXML);
                if (tempDM != null) { 
                    Projektname= tempDM.ProjektName; }
                // Read after the project is marked loaded, so the setter also writes the flag back
                // into the working copy's ECFPMSetup element.
                MussFPMSynchoronisieren=ladeFPMSynchroFlagOnly(Globals.XMLTypes.orginalXML);
                return true;
            }else{
                //Alter XML-Accessor wieder herstellen
                _accessor=oldaccessor;
            MessageController.WarnBox(ViewUIStrings.FalscheProjektDatei);                
            return false;
            } 
        }
        //Temp-Datei aktualisieren
        public void tempSavcProjectData() { 
        }


        //Schließen und speichern des Projektes
        public bool fullSaveProjectData() {
            LoggingHandler.Instance.WriteToLog(new Log(Globals.START, MethodInfo.GetCurrentMethod(), TypeMessageBox.Info),LogLevel.Info);

            // FPM ids are aligned and the working copy checked before writing; _accessor is
            // cleared first and rebuilt only after the write succeeds.
            ValidateFPMIds();
            validateTempXML();
            _accessor = null;
            if (isProjectLoaded)
            {
                //Speicheroperation
                XMLAccessor saver = new XMLAccessor();
                // If writing fails the method returns false at once, leaving _accessor null and
                // _isConfigSaved unchanged.
                if (!saver.SaveXMLfile(_tempXML, ProjektspeicherOrt, Projektfilename))
                    return false;
                //Neuing originale erstellen
                _originalXML = (new XMLAccessor(ProjektspeicherOrt, Projektfilename)).MyXMLDocument;
                _accessor = new XMLAccessor(ProjektspeicherOrt, Projektfilename);
                LoggingHandler.Instance.WriteToLog(new Log(Globals.START, MethodInfo.GetCurrentMethod(), TypeMessageBox.Info, ProjektspeicherOrt, Projektfilename), LogLevel.Info);

                Model.Projektdaten.ProjektdatenModel tempDM = this.ladeProjektdaten(Globals.XMLTypes.orginalXML);
                if (tempDM != null) {
                    Projektname = tempDM.ProjektName;
                }
                _isConfigSaved = true;
                return true;
            }
            else if (_isStillDefaultProject && !isProjectLoaded)
            {
                // Default project that was never marked loaded: only a message is shown, no file
                // is written, and the call still counts as success.
                MessageController.InfoBoxasDialog(Informessages.PM6);
                return true;
            }
            else
            {
                // Neither loaded nor default, as after closeProject: nothing is written and false
                // is returned.
                MessageController.InfoBoxasDialog(Informessages.PM3);
                return false;
            }
        }

        //Schließen und speichern des Projektes
        public bool fullSaveProjectDataAsNewFile(String projektspeicherOrtFull)
        {
            LoggingHandler.Instance.WriteToLog(new Log(Globals.START, MethodInfo.GetCurrentMethod(), TypeMessageBox.Info), LogLevel.Info);
            // Same preparation as fullSaveProjectData, but the write goes to the full path given,
            // whether or not a project file was loaded.
            ValidateFPMIds();
            validateTempXML();
            

            //Speicheroperation
            XMLAccessor saver = new XMLAccessor();
            // On failure nothing else changes; _accessor keeps its previous value because it is
            // cleared only after a successful write.
            if (!saver.SaveXMLfile(_tempXML, projektspeicherOrtFull))
                return false;
            _accessor = null;
            // The file name is taken from the saver, so the title shows the name that was actually
            // written.
            Projektfilename = saver.XmlFileName;
            Properties.Settings.Default.ProjektSpeicherfad = Path.GetDirectoryName(projektspeicherOrtFull);
            Properties.Settings.Default.Save();
            ProjektspeicherOrt = Properties.Settings.Default.ProjektSpeicherfad;
            //Neuing originale erstellen
            _originalXML = (new XMLAccessor(projektspeicherOrtFull)).MyXMLDocument;
            _accessor = new XMLAccessor(ProjektspeicherOrt, Projektfilename);

            Model.Projektdaten.ProjektdatenModel tempDM = this.ladeProjektdaten(Globals.XMLTypes.orginalXML);
            if (tempDM != null)
                Projektname = tempDM.ProjektName;

            _isConfigSaved = true;
            IsStillDefaultProject = false;
            // The field is set directly, not through the property, so the reset in IsProjectLoaded
            // does not run and no ProjectBusSystem change is raised; models cached from the
            // working copy stay in use.
            isProjectLoaded = true;
            LoggingHandler.Instance.WriteToLog(new Log(Globals.END, MethodInfo.GetCurrentMethod(), TypeMessageBox.Info, ProjektspeicherOrt, Projektfilename), LogLevel.Info);
            // The confirmation dialog appears only on this success path.
            MessageController.InfoBoxasDialog(Informessages.PM2);
            return true;
        }
        
        //Überprüft ob FPM-Kennungen in den FPM-Daten und FPM-Finger gleich sind
        public void ValidateFPMIds()
        {
            try
            {
                // Both models come from the working copy, as the cached instances when they exist,
                // so changes below land on the models the UI holds, not on _tempXML itself.
                FPMSetupModel fpmsetup = ladeECFPMSetup(Globals.XMLTypes.tempXML);
                FPMEinträgeModel fpmdata = ladeFPMFingerEinträge(Globals.XMLTypes.tempXML);
                // The start value is overwritten by TryParse, which stores 0 when parsing fails;
                // the loop runs only when parsing succeeded.
                int fpmkenn = 0xffffff;
                bool konvertOK = Int32.TryParse(fpmsetup.FPMKennziffer, out fpmkenn);
                if (konvertOK)
                {
                    // Example: FPMKennziffer "12" with entries holding FPMKennung 12, 7 and 0
                    // leaves the first unchanged and sets the other two to 12, logging each by
                    // finger number. A Kennziffer such as "x" changes nothing.
                    foreach (FPMEintragModel fpmEintrag in fpmdata.AlleEinträge)
                    {
                        if (fpmEintrag.FPMKennung != fpmkenn)
                        {
                            fpmEintrag.FPMKennung = fpmkenn;
                            LoggingHandler.Instance.WriteToLog(new Log(string.Format("FPM-Kennung von Eintrag {0} an Projekt-Kennung angepasst", fpmEintrag.FingerNummer), TypeMessageBox.Info), LogLevel.Info);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, including a missing setup node, is logged with its type and full
                // text and then swallowed, so the save that called this method carries on.
                StringBuilder sb = new StringBuilder(String.Format("Während des Abgleichs der FPM-Kennungen ist eine '{0}' aufgetreten", ex.GetType()));
                sb.Append(ex);
                LoggingHandler.Instance.WriteToLog(new Log(sb.ToString(), TypeMessageBox.Error), LogLevel.Exception);
            }
        }
        #endregion

        #region Schreiben von Inhalten
        //Speichert ein einzelnes Zeile einegegebenes Objekt
        public void saveObjectinXML(Object customobject) {
            // Dispatch compares the exact runtime type with typeof, so a subclass of a listed
            // model matches no branch and ends in the error box. Each branch finds its nodes in
            // the working copy by tag name and writes through the checkIfHasToSave helpers, which
            // change a value only when it differs and then mark the configuration unsaved. A null
            // customobject throws at GetType and lands in the catch below.
            try {

                #region ÖffnerTastenModel
                // ÖffnertastenArt is used as the tag name, and only the children of the first
                // matching element are walked. Contact child "nr" 1 to 8 maps to
                // ÖffnertasteSchaltkontakt1 to 8, lock child "nr" 1 to 4 maps to
                // ÖffnertasteSchleuseA to D.
                if (typeof(Model.Zutrittskontrolle.EC.ÖffnertasteModel) == customobject.GetType()) {
                    Model.Zutrittskontrolle.EC.ÖffnertasteModel _model = customobject as Model.Zutrittskontrolle.EC.ÖffnertasteModel;
                    XmlNodeList _unRoot = _tempXML.GetElementsByTagName(_model.ÖffnertastenArt);
                    // Children with other names are skipped; OeffnertasteSchaltkontakt and
                    // OeffnertasteSchleuse children must carry an nr attribute, or the lookup
                    // throws and the catch at the end reports it.
                    foreach (XmlNode root in _unRoot[0].ChildNodes) {

                        if (root.Name == "OeffnertasteSchaltkontakt") {
                            if (root.Attributes["nr"].Value == "1") {
                                checkIfHasToSaveMethodAttribute(root, "angeschlossen", _model.ÖffnertasteSchaltkontakt1.Angeschlossen.ToString());
                                checkIfHasToSaveMethodAttribute(root, "tuereId", _model.ÖffnertasteSchaltkontakt1.TüreId);
                                checkIfHasToSaveMethodAttribute(root, "schaltkontaktId", _model.ÖffnertasteSchaltkontakt1.SchaltkontaktId);
                            }
                            if (root.Attributes["nr"].Value == "2") {
                                checkIfHasToSaveMethodAttribute(root, "angeschlossen", _model.ÖffnertasteSchaltkontakt2.Angeschlossen.ToString());
                                checkIfHasToSaveMethodAttribute(root, "tuereId", _model.ÖffnertasteSchaltkontakt2.TüreId);
                                checkIfHasToSaveMethodAttribute(root, "schaltkontaktId", _model.ÖffnertasteSchaltkontakt2.SchaltkontaktId);
                            }
                            if (root.Attributes["nr"].Value == "3") {
                                checkIfHasToSaveMethodAttribute(root, "angeschlossen", _model.ÖffnertasteSchaltkontakt3.Angeschlossen.ToString());
                                root.Attributes["angeschlossen"].Value = _model.ÖffnertasteSchaltkontakt3.Angeschlossen.ToString();
                                checkIfHasToSaveMethodAttribute(root, "tuereId", _model.ÖffnertasteSchaltkontakt3.TüreId);
                                root.Attributes["tuereId"].Value = _model.ÖffnertasteSchaltkontakt3.TüreId;
                                checkIfHasToSaveMethodAttribute(root, "schaltkontaktId", _model.ÖffnertasteSchaltkontakt3.SchaltkontaktId);
                                root.Attributes["schaltkontaktId"].Value = _model.ÖffnertasteSchaltkontakt3.SchaltkontaktId;
                            }
                            if (root.Attributes["nr"].Value == "4") {
                                checkIfHasToSaveMethodAttribute(root, "angeschlossen", _model.ÖffnertasteSchaltkontakt4.Angeschlossen.ToString());
                                checkIfHasToSaveMethodAttribute(root, "tuereId", _model.ÖffnertasteSchaltkontakt4.TüreId);
                                checkIfHasToSaveMethodAttribute(root, "schaltkontaktId", _model.ÖffnertasteSchaltkontakt4.SchaltkontaktId);
                            }
                            if (root.Attributes["nr"].Value == "5") {
                                checkIfHasToSaveMethodAttribute(root, "angeschlossen", _model.ÖffnertasteSchaltkontakt5.Angeschlossen.ToString());
                                checkIfHasToSaveMethodAttribute(root, "tuereId", _model.ÖffnertasteSchaltkontakt5.TüreId);
                                checkIfHasToSaveMethodAttribute(root, "schaltkontaktId", _model.ÖffnertasteSchaltkontakt5.SchaltkontaktId);
                            }
                            if (root.Attributes["nr"].Value == "6") {
                                checkIfHasToSaveMethodAttribute(root, "angeschlossen", _model.ÖffnertasteSchaltkontakt6.Angeschlossen.ToString());
                                checkIfHasToSaveMethodAttribute(root, "tuereId", _model.ÖffnertasteSchaltkontakt6.TüreId);
                                checkIfHasToSaveMethodAttribute(root, "schaltkontaktId", _model.ÖffnertasteSchaltkontakt6.SchaltkontaktId);
                            }
                            if (root.Attributes["nr"].Value == "7") {
                                checkIfHasToSaveMethodAttribute(root, "angeschlossen", _model.ÖffnertasteSchaltkontakt7.Angeschlossen.ToString());
                                checkIfHasToSaveMethodAttribute(root, "tuereId", _model.ÖffnertasteSchaltkontakt7.TüreId);
                                checkIfHasToSaveMethodAttribute(root, "schaltkontaktId", _model.ÖffnertasteSchaltkontakt7.SchaltkontaktId);
                            }
                            if (root.Attributes["nr"].Value == "8") {
                                checkIfHasToSaveMethodAttribute(root, "angeschlossen", _model.ÖffnertasteSchaltkontakt8.Angeschlossen.ToString());
                                checkIfHasToSaveMethodAttribute(root, "tuereId", _model.ÖffnertasteSchaltkontakt8.TüreId);
                                checkIfHasToSaveMethodAttribute(root, "schaltkontaktId", _model.ÖffnertasteSchaltkontakt8.SchaltkontaktId);
                            }
                           
                        }

                        if (root.Name == "OeffnertasteSchleuse") {
                            if (root.Attributes["nr"].Value == "1") {
                                checkIfHasToSaveMethodAttribute(root, "angeschlossen", _model.ÖffnertasteSchleuseA.Angeschlossen.ToString());
                                checkIfHasToSaveMethodAttribute(root, "schleuseId", _model.ÖffnertasteSchleuseA.SchleuseId);
                            }
                            if (root.Attributes["nr"].Value == "2") {
                                checkIfHasToSaveMethodAttribute(root, "angeschlossen", _model.ÖffnertasteSchleuseB.Angeschlossen.ToString());
                                checkIfHasToSaveMethodAttribute(root, "schleuseId", _model.ÖffnertasteSchleuseB.SchleuseId);
                            }
                            if (root.Attributes["nr"].Value == "3") {
                                checkIfHasToSaveMethodAttribute(root, "angeschlossen", _model.ÖffnertasteSchleuseC.Angeschlossen.ToString());
                                checkIfHasToSaveMethodAttribute(root, "schleuseId", _model.ÖffnertasteSchleuseC.SchleuseId);
                            }
                            if (root.Attributes["nr"].Value == "4") {
                                checkIfHasToSaveMethodAttribute(root, "angeschlossen", _model.ÖffnertasteSchleuseD.Angeschlossen.ToString());
                                checkIfHasToSaveMethodAttribute(root, "schleuseId", _model.ÖffnertasteSchleuseD.SchleuseId);
                            }
                            
                        }

                        if (root.Name == "Sperre") {
                            checkIfHasToSaveMethodAttribute(root, "aktiv", _model.Sperre.ToString());

                            //extern mode
                            if (_model.ÖffnertastenArt == "OeffnertasteExtern") {
                                GeräteAccessNodeController.Instance.ExterneÖffnerRufEnabled = _model.Sperre;
                            }
                        }
                    }
                    
                } 
                #endregion

                #region TürModel
                else if (typeof(Model.Allgemein.TürModel) == customobject.GetType()) {


                    // Doors are matched by comparing the id attribute with Number; if several Tuer
                    // elements had the same id, each would be updated.
                    Model.Allgemein.TürModel _model = (Model.Allgemein.TürModel)customobject;
                    XmlNodeList _unRoot = _tempXML.GetElementsByTagName("Tuer");
                    foreach (XmlNode root in _unRoot) {
                        if (root.Attributes["id"].Value == _model.Number) {

                            // The DRMDIM connection is one setting for all doors, written only
                            // when door "1" is saved; ladeTüren hands the same value to every door
                            // model.
                            if (_model.Number == "1") {
                                XmlNodeList _tempList = _tempXML.GetElementsByTagName("DRMDIM");
                                checkIfHasToSaveMethodAttribute(_tempList[0],"anschluss", _model.DRMDIMNone.ToString());
                            }

                            checkIfHasToSaveMethodInnterText(root, "Name", _model.Name);
                            // A module element (COM, DIM, EM, FPM, DRM) missing under the door
                            // makes the indexer return null, which the helper skips without
                            // writing; the EM element holds the ELM values.
                            checkIfHasToSaveMethodAttribute(root["COM"],"connected", _model.IsCOMEnabled.ToString());
                            checkIfHasToSaveMethodAttribute(root["COM"], "firmware", _model.ComFirmeware.ToString());
                            checkIfHasToSaveMethodAttribute(root["DIM"], "connected", _model.IsDIMEnabled.ToString());
                            checkIfHasToSaveMethodAttribute(root["DIM"], "firmware", _model.DimFirmeware.ToString());
                            checkIfHasToSaveMethodAttribute(root["EM"], "connected", _model.IsELMEnabled.ToString());
                            checkIfHasToSaveMethodAttribute(root["EM"], "firmware", _model.ElmFirmeware.ToString());
                            checkIfHasToSaveMethodAttribute(root["FPM"], "connected", _model.IsFPMEnabled.ToString());
                            checkIfHasToSaveMethodAttribute(root["FPM"], "firmware", _model.FpmFirmeware.ToString());
                            checkIfHasToSaveMethodAttribute(root["DRM"], "connected", _model.IsDRMEnabled.ToString());
                            checkIfHasToSaveMethodAttribute(root["DRM"], "firmware", _model.DrmFirmeware.ToString());
                            checkIfHasToSaveMethodAttribute(root, "isConnected", _model.IsConnected.ToString());
                        }
                    }
                } 
                #endregion

                #region SchaltkontaktModel
                else if (typeof(Model.EC.SchaltkontaktModel) == customobject.GetType()) {

                    // Switch contacts are matched on id; the id attribute is then written with the
                    // value it already has, so it never counts as a change.
                    Model.EC.SchaltkontaktModel _model = (Model.EC.SchaltkontaktModel)customobject;
                    XmlNodeList _unRoot = _tempXML.GetElementsByTagName("Schaltkontakt");
                    foreach (XmlNode root in _unRoot) {
                        if (root.Attributes["id"].Value == _model.ID) {

                            checkIfHasToSaveMethodAttribute(root, "id", _model.ID);
                            checkIfHasToSaveMethodAttribute(root, "angeschlossen", _model.Angeschlossen.ToString());
                            checkIfHasToSaveMethodInnterText(root, "Name", _model.Name);
                            // Area stores BereichToSave, and the two Schaltzeiten attributes keep
                            // minutes and seconds as separate text values.
                            checkIfHasToSaveMethodInnterText(root, "Area", _model.BereichToSave);
                            checkIfHasToSaveMethodAttribute(root["Schaltzeiten"], "min", _model.SchaltzeitenMin);
                            checkIfHasToSaveMethodAttribute(root["Schaltzeiten"], "sec", _model.SchaltzeitenSec);
                        }
                    }
                } 
                #endregion

                #region SchleuseModel
                else if (typeof(Model.EC.SchleuseModel) == customobject.GetType()) {

                    // Locks are matched on id; Schaltausgang1 and Schaltausgang2 store the ids of
                    // the two switch contacts the lock uses, as text of child elements.
                    Model.EC.SchleuseModel _model = (Model.EC.SchleuseModel)customobject;
                    XmlNodeList _unRoot = _tempXML.GetElementsByTagName("Schleuse");
                    foreach (XmlNode root in _unRoot) {
                        if (root.Attributes["id"].Value == _model.ID) {
                            checkIfHasToSaveMethodAttribute(root, "id", _model.ID);
                            checkIfHasToSaveMethodAttribute(root, "aktiviert", _model.Aktiviert.ToString());
                            checkIfHasToSaveMethodAttribute(root, "angeschlossen", _model.Angeschlossen.ToString());
                            checkIfHasToSaveMethodInnterText(root, "Name", _model.Name);
                            checkIfHasToSaveMethodInnterText(root, "Schaltausgang1", _model.SchaltkontaktID1);
                            checkIfHasToSaveMethodInnterText(root, "Schaltausgang2", _model.SchaltkontaktID2);
                            checkIfHasToSaveMethodAttribute(root["Schleusenverzoegerungszeiten"], "min", _model.SchleusenverzögerungszeitenMin);
                            checkIfHasToSaveMethodAttribute(root["Schleusenverzoegerungszeiten"], "sec", _model.SchleusenverzögerungszeitenSec);
                        }
                    }
                } 
                #endregion
             
             
                //ProjektKopfdaten
                #region ProjektdatenModel
                else if (typeof(Model.Projektdaten.ProjektdatenModel) == customobject.GetType()) {
                    // Walks every ProjektKopfdaten element and its Projekt, Kunde and
                    // Ansprechpartner children; the customer name goes both to kunde on Projekt
                    // and to kundename on Kunde, so the two stay equal.
                    XmlNodeList _unRoot = _tempXML.GetElementsByTagName("ProjektKopfdaten");
                    Model.Projektdaten.ProjektdatenModel _model = (Model.Projektdaten.ProjektdatenModel)customobject;
                    foreach (XmlNode root in _unRoot) {
                        foreach (XmlNode subroot in root.ChildNodes) {
                            if (subroot.Name == "Projekt") {
                                checkIfHasToSaveMethodAttribute(subroot, "id", _model.Projektnummer);
                                checkIfHasToSaveMethodAttribute(subroot, "kunde", _model.Kundendaten.Kundename);
                                checkIfHasToSaveMethodInnterText(subroot, "Name", _model.ProjektName);
                                checkIfHasToSaveMethodInnterText(subroot, "Gebiet", _model.Gebiet);
                                checkIfHasToSaveMethodInnterText(subroot, "Sachbearbeiter", _model.Sachbearbeiter);
                                checkIfHasToSaveMethodInnterText(subroot, "Straße", _model.Straße);
                                checkIfHasToSaveMethodInnterText(subroot, "PLZ", _model.Plz);
                                checkIfHasToSaveMethodInnterText(subroot, "Ort", _model.Ort);
                                checkIfHasToSaveMethodInnterText(subroot, "Telefon", _model.Telefon);
                            }
                            if (subroot.Name == "Kunde") {
                                checkIfHasToSaveMethodAttribute(subroot, "kundename", _model.Kundendaten.Kundename);
                                checkIfHasToSaveMethodAttribute(subroot, "kundennummer", _model.Kundendaten.KundenNr);
                                checkIfHasToSaveMethodInnterText(subroot, "FirmaZ1", _model.Kundendaten.Firmaz1);
                                checkIfHasToSaveMethodInnterText(subroot, "FirmaZ2", _model.Kundendaten.Firmaz2);
                                checkIfHasToSaveMethodInnterText(subroot, "Abteilung", _model.Kundendaten.Abteilung);
                                checkIfHasToSaveMethodInnterText(subroot, "Straße", _model.Kundendaten.Straße);
                                checkIfHasToSaveMethodInnterText(subroot, "PLZO", _model.Kundendaten.PlzO);
                                checkIfHasToSaveMethodInnterText(subroot, "PLZP", _model.Kundendaten.PlzP);
                                checkIfHasToSaveMethodInnterText(subroot, "Postfach", _model.Kundendaten.Postfach);
                                checkIfHasToSaveMethodInnterText(subroot, "Ort", _model.Kundendaten.Ort);
                                checkIfHasToSaveMethodInnterText(subroot, "Land",_model.Kundendaten.Land);
                            }
                            if (subroot.Name == "Ansprechpartner") {
                                checkIfHasToSaveMethodAttribute(subroot, "anrede", _model.Ansprechpartner.Anrede);
                                checkIfHasToSaveMethodInnterText(subroot, "Titel", _model.Ansprechpartner.Titel);
                                checkIfHasToSaveMethodInnterText(subroot, "Vorname", _model.Ansprechpartner.Vorname);
                                checkIfHasToSaveMethodInnterText(subroot, "Nachname", _model.Ansprechpartner.Nachname);
                                checkIfHasToSaveMethodInnterText(subroot, "Funktion", _model.Ansprechpartner.Funktion);
                                checkIfHasToSaveMethodInnterText(subroot, "Abteilung", _model.Ansprechpartner.Abteilung);
                                checkIfHasToSaveMethodInnterText(subroot, "Telefon", _model.Ansprechpartner.Telefon);
                                checkIfHasToSaveMethodInnterText(subroot, "Telefax", _model.Ansprechpartner.Telefax);
                            }
                        }
                    }
                } 
                #endregion
             
                #region AnsprechpartnerModel
                else if (typeof(Model.Projektdaten.AnsprechpartnerModel) == customobject.GetType()) {
                    // Targets the first Ansprechpartner element in document order, because the
                    // model carries no key to choose another one.
                    XmlNodeList _unRoot = _tempXML.GetElementsByTagName("Ansprechpartner");
                    Model.Projektdaten.AnsprechpartnerModel _model = (Model.Projektdaten.AnsprechpartnerModel)customobject;


                    checkIfHasToSaveMethodAttribute(_unRoot[0], "anrede", _model.Anrede);
                    checkIfHasToSaveMethodInnterText(_unRoot[0], "Titel", _model.Titel);
                    checkIfHasToSaveMethodInnterText(_unRoot[0], "Vorname", _model.Vorname);
                    checkIfHasToSaveMethodInnterText(_unRoot[0], "Nachname", _model.Nachname);
                    checkIfHasToSaveMethodInnterText(_unRoot[0], "Funktion", _model.Funktion);
                    checkIfHasToSaveMethodInnterText(_unRoot[0], "Abteilung", _model.Abteilung);
                    checkIfHasToSaveMethodInnterText(_unRoot[0], "Telefon", _model.Telefon);
                    checkIfHasToSaveMethodInnterText(_unRoot[0], "Telefax", _model.Telefax);

                } 
                #endregion

                #region KundendatenModel
                else if (typeof(Model.Projektdaten.KundendatenModel) == customobject.GetType()) {
                    // Same pattern for the first Kunde element: two attributes and nine text
                    // children.
                    XmlNodeList _unRoot = _tempXML.GetElementsByTagName("Kunde");
                    Model.Projektdaten.KundendatenModel _model = (Model.Projektdaten.KundendatenModel)customobject;


                    checkIfHasToSaveMethodAttribute(_unRoot[0], "kundename", _model.Kundename);
                    checkIfHasToSaveMethodAttribute(_unRoot[0], "kundennummer", _model.KundenNr);
                    checkIfHasToSaveMethodInnterText(_unRoot[0], "FirmaZ1", _model.Firmaz1);
                    checkIfHasToSaveMethodInnterText(_unRoot[0], "FirmaZ2", _model.Firmaz2);
                    checkIfHasToSaveMethodInnterText(_unRoot[0], "Abteilung", _model.Abteilung);
                    checkIfHasToSaveMethodInnterText(_unRoot[0], "Straße", _model.Straße);
                    checkIfHasToSaveMethodInnterText(_unRoot[0], "PLZO", _model.PlzO);
                    checkIfHasToSaveMethodInnterText(_unRoot[0], "PLZP", _model.PlzP);
                    checkIfHasToSaveMethodInnterText(_unRoot[0], "Postfach", _model.Postfach);
                    checkIfHasToSaveMethodInnterText(_unRoot[0], "Ort", _model.Ort);
                    checkIfHasToSaveMethodInnterText(_unRoot[0], "Land", _model.Land);
                } 
                #endregion
                //Geraeteeintraege
                #region RCModel

                else if (typeof(Model.Allgemein.RCModel) == customobject.GetType()) {
                    
                    // RC elements are matched by comparing id with Index; anzahlRCEC stores Anzahl
                    // as text.
                    XmlNodeList _unRoot = _tempXML.GetElementsByTagName("RC");
                    Model.Allgemein.RCModel _model = (Model.Allgemein.RCModel)customobject;
                    foreach (XmlNode root in _unRoot) {
                        if (root.Attributes["id"].Value == _model.Index) {
                            checkIfHasToSaveMethodAttribute(root,"connected", _model.IsChecked.ToString());
                            checkIfHasToSaveMethodAttribute(root, "anzahlRCEC", _model.Anzahl.ToString());
                            checkIfHasToSaveMethodAttribute(root, "firmware", _model.Firmeware);
                        }
                    }
                } 
                #endregion

                #region ECModel
                else if (typeof(Model.Allgemein.ECModel) == customobject.GetType()) {

                    // Only the first EC602 element is written: connected, enableECE and firmware.
                    XmlNodeList _unRoot = _tempXML.GetElementsByTagName("EC602");
                    Model.Allgemein.ECModel _model = (Model.Allgemein.ECModel)customobject;
                    checkIfHasToSaveMethodAttribute(_unRoot[0],"connected", _model.IsConnected.ToString());
                    checkIfHasToSaveMethodAttribute(_unRoot[0], "enableECE", _model.IsConnectedwithECE.ToString());
                    checkIfHasToSaveMethodAttribute(_unRoot[0], "firmware", _model.Firmeware);
                    
                } 
                #endregion

                #region BIM650Model
                else if (typeof(Model.Allgemein.BIM650Model) == customobject.GetType()) {
                    XmlNodeList _unRoot = _tempXML.GetElementsByTagName("BIM650");
                    Model.Allgemein.BIM650Model _model = (Model.Allgemein.BIM650Model)customobject;
                    checkIfHasToSaveMethodAttribute(_unRoot[0], "connected", _model.IsConnected.ToString());
                    checkIfHasToSaveMethodAttribute(_unRoot[0], "firmware", _model.Firmeware);
                } 
                #endregion

                #region RCDIMSetupModel
                else if (typeof(Model.Rufkontrolle.RCDIM.RCDIMSetupModel) == customobject.GetType()) {
                    // The alphabet attribute stores DIMFunktionsweise as the text ToString gives
                    // for it.
                    XmlNodeList _unRoot = _tempXML.GetElementsByTagName("DIMSetup");
                    Model.Rufkontrolle.RCDIM.RCDIMSetupModel _model = (Model.Rufkontrolle.RCDIM.RCDIMSetupModel)customobject;
                    checkIfHasToSaveMethodAttribute(_unRoot[0], "alphabet", _model.DIMFunktionsweise.ToString());
                } 
                #endregion

                #region DRMSetupModel
                else if (typeof(Model.Rufkontrolle.DRM.DRMSetupModel) == customobject.GetType()) {
                    XmlNodeList _unRoot = _tempXML.GetElementsByTagName("DRMSetup");
                    Model.Rufkontrolle.DRM.DRMSetupModel _model = (Model.Rufkontrolle.DRM.DRMSetupModel)customobject;
                    // The password goes through the attribute helper, whose log replaces values of
                    // attributes named passwort with ***.
                    checkIfHasToSaveMethodAttribute(_unRoot[0], "passwort", _model.DRMPasswort);

                    checkIfHasToSaveMethodAttribute(_unRoot[0], "standardsortierung", _model.Standardsortierung.ToString());
                    checkIfHasToSaveMethodAttribute(_unRoot[0], "zusatztextanzeige", _model.Zusatzanzeige.ToString());
                } 
                #endregion

                #region SystemSetupModel
                else if (typeof(Model.Rufkontrolle.SystemSetupModel) == customobject.GetType()) {
                    XmlNodeList _unRoot = _tempXML.GetElementsByTagName("SystemSetup");
                    Model.Rufkontrolle.SystemSetupModel _model = (Model.Rufkontrolle.SystemSetupModel)customobject;
                    checkIfHasToSaveMethodInnterText(_unRoot[0], "System", _model.System);
                    // Land stores the integer value of the SystemSprache enum, not its name;
                    // ProjectBusSystem is raised afterwards because the status bar reads System
                    // from this node.
                    checkIfHasToSaveMethodInnterText(_unRoot[0], "Land", ((int)_model.Ländereinstellung.SystemSprache).ToString());
                    OnPropertyChanged("ProjectBusSystem");
                } 
                #endregion

                #region DRMRuhetextModel
                else if (typeof(Model.Rufkontrolle.DRM.DRMRuhetextModel) == customobject.GetType()) {
                    XmlNodeList _unRoot = _tempXML.GetElementsByTagName("DRMRuhetext");
                    Model.Rufkontrolle.DRM.DRMRuhetextModel _model = (Model.Rufkontrolle.DRM.DRMRuhetextModel)customobject;
                    // Display lines pass through convertInvalidCharIntoValidStringForXMLSave
                    // before the comparison, so an unchanged line compares against its stored
                    // converted form and is not rewritten; timeOut is stored without conversion.
                    checkIfHasToSaveMethodInnterText(_unRoot[0], "Zeile1", GlobalHelpers.convertInvalidCharIntoValidStringForXMLSave(_model.Zeile1));
                    checkIfHasToSaveMethodInnterText(_unRoot[0], "Zeile2", GlobalHelpers.convertInvalidCharIntoValidStringForXMLSave(_model.Zeile2));
                    checkIfHasToSaveMethodInnterText(_unRoot[0], "Zeile3", GlobalHelpers.convertInvalidCharIntoValidStringForXMLSave(_model.Zeile3));
                    checkIfHasToSaveMethodInnterText(_unRoot[0], "timeOut", _model.TimeOut.ToString());
                } 
                #endregion

                #region DIMRuheTextModel
                else if (typeof(Model.Rufkontrolle.RCDIM.DIMRuheTextModel) == customobject.GetType()) {
                    XmlNodeList _unRoot = _tempXML.GetElementsByTagName("DIMRuhetext");
                    Model.Rufkontrolle.RCDIM.DIMRuheTextModel _model = (Model.Rufkontrolle.RCDIM.DIMRuheTextModel)customobject;
                    // The six DIM idle lines get the same conversion as the DRM lines before they
                    // are compared and stored.
                    checkIfHasToSaveMethodInnterText(_unRoot[0], "Zeile1", GlobalHelpers.convertInvalidCharIntoValidStringForXMLSave(_model.Zeile1));
                    checkIfHasToSaveMethodInnterText(_unRoot[0], "Zeile2", GlobalHelpers.convertInvalidCharIntoValidStringForXMLSave(_model.Zeile2));
                    checkIfHasToSaveMethodInnterText(_unRoot[0], "Zeile3", GlobalHelpers.convertInvalidCharIntoValidStringForXMLSave(_model.Zeile3));
                    checkIfHasToSaveMethodInnterText(_unRoot[0], "Zeile4", GlobalHelpers.convertInvalidCharIntoValidStringForXMLSave(_model.Zeile4));
                    checkIfHasToSaveMethodInnterText(_unRoot[0], "Zeile5", GlobalHelpers.convertInvalidCharIntoValidStringForXMLSave(_model.Zeile5));
                    checkIfHasToSaveMethodInnterText(_unRoot[0], "Zeile6", GlobalHelpers.convertInvalidCharIntoValidStringForXMLSave(_model.Zeile6));
                } 
                #endregion

                #region RD_DIM_DRM_COMEinträgeModel
                else if (typeof(Model.Rufkontrolle.RCDIM.RD_DIM_DRM_COMEintragModel) == customobject.GetType()) {
                    // Walks the children of the first DIMDRMCOMEintraege element and updates the
                    // one whose index attribute equals Index; each child must carry an index
                    // attribute, otherwise the lookup throws and the catch reports it.
                    XmlNodeList _unRoot = _tempXML.GetElementsByTagName("DIMDRMCOMEintraege");
                    Model.Rufkontrolle.RCDIM.RD_DIM_DRM_COMEintragModel _model = (Model.Rufkontrolle.RCDIM.RD_DIM_DRM_COMEintragModel)customobject;
                    foreach (XmlNode root in _unRoot[0]) {
                        if (root.Attributes["index"].Value == _model.Index.ToString()) {

                            checkIfHasToSaveMethodInnterText(root, "D1Z1", GlobalHelpers.convertInvalidCharIntoValidStringForXMLSave(_model.Zeile1Vor));
                            checkIfHasToSaveMethodInnterText(root, "D1Z2", GlobalHelpers.convertInvalidCharIntoValidStringForXMLSave(_model.Zeile2Vor));
                            checkIfHasToSaveMethodInnterText(root, "D2Z1", GlobalHelpers.convertInvalidCharIntoValidStringForXMLSave(_model.Zeile1Nach));
                            checkIfHasToSaveMethodInnterText(root, "D2Z2", GlobalHelpers.convertInvalidCharIntoValidStringForXMLSave(_model.Zeile2Nach));

                            checkIfHasToSaveMethodAttribute(root, "sortPos", _model.SortPos.ToString());
                            checkIfHasToSaveMethodAttribute(root, "sortKrit", _model.SortKrit.ToString());
                            checkIfHasToSaveMethodAttribute(root, "freeSortPos", _model.FreieSortPos.ToString());

                            // A real entry number is written as a change; the default number goes
                            // through the variant that leaves _isConfigSaved alone, so resetting
                            // an entry to the default alone does not mark the project unsaved.
                            if (_model.getEintragsnummer.ToString() != Globals.EinträgeNummerDefault.ToString()) {
                                checkIfHasToSaveMethodAttribute(root, "eintragsnummer", _model.getEintragsnummer.ToString());
                            }
                            else {
                                checkIfHasToSaveMethodAttributeNotSaveCheck(root, "eintragsnummer", _model.getEintragsnummer.ToString());
                            }

                            checkIfHasToSaveMethodAttribute(root, "standardSortAuswahl", _model.StandardSortAuswahlZeile.ToString());
                            // logischeNummer stores the integer call number from GetIntCallNumber,
                            // not the model object.
                            checkIfHasToSaveMethodAttribute(root, "logischeNummer", _model.LogischeNummer.GetIntCallNumber().ToString());
                            checkIfHasToSaveMethodAttribute(root, "verbundenerRC", _model.RC);
                            checkIfHasToSaveMethodAttribute(root, "klemmeanGeraet", _model.KlemmeAn);
                            checkIfHasToSaveMethodAttribute(root, "klemme", _model.Klemme);



                            checkIfHasToSaveMethodAttribute(root, "D1", _model.AnzeigeDIM1.ToString());
                            checkIfHasToSaveMethodAttribute(root, "D2", _model.AnzeigeDIM2.ToString());
                            checkIfHasToSaveMethodAttribute(root, "D3", _model.AnzeigeDIM3.ToString());
                            checkIfHasToSaveMethodAttribute(root, "D4", _model.AnzeigeDIM4.ToString());
                            checkIfHasToSaveMethodAttribute(root, "D5", _model.AnzeigeDIM5.ToString());
                            checkIfHasToSaveMethodAttribute(root, "D6", _model.AnzeigeDIM6.ToString());
                            checkIfHasToSaveMethodAttribute(root, "D7", _model.AnzeigeDIM7.ToString());
                            checkIfHasToSaveMethodAttribute(root, "D8", _model.AnzeigeDIM8.ToString());
                            
                        } //root atribut valuecheck
                    } //unroot foreach
                } 
                #endregion

                #region DIMServiceName
                else if (typeof(Model.Rufkontrolle.RCDIM.DIMServiceName) == customobject.GetType()) {
                    // Same layout as the DIMDRMCOM entries without the sort attributes; here a
                    // default entry number is not written at all, so the stored number stays as it
                    // was.
                    XmlNodeList _unRoot = _tempXML.GetElementsByTagName("ServiceNamen");
                    Model.Rufkontrolle.RCDIM.DIMServiceName _model = (Model.Rufkontrolle.RCDIM.DIMServiceName)customobject;
                    foreach (XmlNode root in _unRoot[0]) {
                        if (root.Attributes["index"].Value == _model.Index.ToString()) {

                            checkIfHasToSaveMethodInnterText(root, "D1Z1", GlobalHelpers.convertInvalidCharIntoValidStringForXMLSave(_model.Zeile1Vor));
                            checkIfHasToSaveMethodInnterText(root, "D1Z2", GlobalHelpers.convertInvalidCharIntoValidStringForXMLSave(_model.Zeile2Vor));
                            checkIfHasToSaveMethodInnterText(root, "D2Z1", GlobalHelpers.convertInvalidCharIntoValidStringForXMLSave(_model.Zeile1Nach));
                            checkIfHasToSaveMethodInnterText(root, "D2Z2", GlobalHelpers.convertInvalidCharIntoValidStringForXMLSave(_model.Zeile2Nach));

                            if (_model.getEintragsnummer.ToString() != Globals.EinträgeNummerDefault.ToString()) {
                                checkIfHasToSaveMethodAttribute(root, "eintragsnummer", _model.getEintragsnummer.ToString());
                            }

                            checkIfHasToSaveMethodAttribute(root, "logischeNummer", _model.LogischeNummer.GetIntCallNumber().ToString());
                            checkIfHasToSaveMethodAttribute(root, "verbundenerRC", _model.RC);
                            checkIfHasToSaveMethodAttribute(root, "klemmeanGeraet", _model.KlemmeAn);
                            checkIfHasToSaveMethodAttribute(root, "klemme", _model.Klemme);

                            checkIfHasToSaveMethodAttribute(root, "D1", _model.AnzeigeDIM1.ToString());
                            checkIfHasToSaveMethodAttribute(root, "D2", _model.AnzeigeDIM2.ToString());
                            checkIfHasToSaveMethodAttribute(root, "D3", _model.AnzeigeDIM3.ToString());
                            checkIfHasToSaveMethodAttribute(root, "D4", _model.AnzeigeDIM4.ToString());
                            checkIfHasToSaveMethodAttribute(root, "D5", _model.AnzeigeDIM5.ToString());
                            checkIfHasToSaveMethodAttribute(root, "D6", _model.AnzeigeDIM6.ToString());
                            checkIfHasToSaveMethodAttribute(root, "D7", _model.AnzeigeDIM7.ToString());
                            checkIfHasToSaveMethodAttribute(root, "D8", _model.AnzeigeDIM8.ToString());
                        } //root atribut valuecheck
                    } //unroot foreach
                } 
                #endregion

                #region COMEintragModel
                else if (typeof(Model.Zutrittskontrolle.COM.COMEintragModel) == customobject.GetType()) {
                    // COM entries are matched by index; codeNummer is text and the access flags
                    // sk1 to sk8, schleu1 to schleu4 and sperre are stored as the text of the
                    // model's booleans.
                    XmlNodeList _unRoot = _tempXML.GetElementsByTagName("ECCOMEintraege");
                    Model.Zutrittskontrolle.COM.COMEintragModel _model = (Model.Zutrittskontrolle.COM.COMEintragModel)customobject;
                    foreach (XmlNode root in _unRoot[0]) {

                        if (root.Attributes["index"].Value == _model.Index.ToString()) {
                            checkIfHasToSaveMethodInnterText(root, "Beschreibung", _model.Beschreibung);
                            // Entries that still hold the default entry number keep whatever
                            // eintragsnummer the file has.
                            if (_model.getEintragsnummer.ToString() != Globals.EinträgeNummerDefault.ToString())
                                checkIfHasToSaveMethodAttribute(root, "eintragsnummer", _model.getEintragsnummer.ToString());

                            checkIfHasToSaveMethodAttribute(root, "codeNummer", _model.CodeNummer);


                            checkIfHasToSaveMethodAttribute(root, "sk1", _model.IsSK1Checked.ToString());
                            checkIfHasToSaveMethodAttribute(root, "sk2", _model.IsSK2Checked.ToString());
                            checkIfHasToSaveMethodAttribute(root, "sk3", _model.IsSK3Checked.ToString());
                            checkIfHasToSaveMethodAttribute(root, "sk4", _model.IsSK4Checked.ToString());
                            checkIfHasToSaveMethodAttribute(root, "sk5", _model.IsSK5Checked.ToString());
                            checkIfHasToSaveMethodAttribute(root, "sk6", _model.IsSK6Checked.ToString());
                            checkIfHasToSaveMethodAttribute(root, "sk7", _model.IsSK7Checked.ToString());
                            checkIfHasToSaveMethodAttribute(root, "sk8", _model.IsSK8Checked.ToString());
                            checkIfHasToSaveMethodAttribute(root, "schleu1", _model.IsSchleuseAChecked.ToString());
                            checkIfHasToSaveMethodAttribute(root, "schleu2", _model.IsSchleuseBChecked.ToString());
                            checkIfHasToSaveMethodAttribute(root, "schleu3", _model.IsSchleuseCChecked.ToString());
                            checkIfHasToSaveMethodAttribute(root, "schleu4", _model.IsSchleuseDChecked.ToString());
                            checkIfHasToSaveMethodAttribute(root, "sperre", _model.IsSperreMitEingangChecked.ToString());
                        } //root atribut valuecheck
                    } //unroot foreach
                } 
                #endregion

                #region ELMKartenEintragModel
                else if (typeof(Model.Zutrittskontrolle.ELM.ELMKartenEintragModel) == customobject.GetType()) {
                    // Card entries follow the COM pattern, with kartennummer in place of
                    // codeNummer.
                    XmlNodeList _unRoot = _tempXML.GetElementsByTagName("ECELMKartenEintraege");
                    Model.Zutrittskontrolle.ELM.ELMKartenEintragModel _model = (Model.Zutrittskontrolle.ELM.ELMKartenEintragModel)customobject;
                    foreach (XmlNode root in _unRoot[0]) {

                        if (root.Attributes["index"].Value == _model.Index.ToString()) {
                            checkIfHasToSaveMethodInnterText(root, "Beschreibung", _model.Beschreibung);
                            if (_model.getEintragsnummer.ToString() != Globals.EinträgeNummerDefault.ToString())
                                checkIfHasToSaveMethodAttribute(root, "eintragsnummer", _model.getEintragsnummer.ToString());
                            checkIfHasToSaveMethodAttribute(root, "kartennummer", _model.KartenNummer.ToString());


                            checkIfHasToSaveMethodAttribute(root, "sk1", _model.IsSK1Checked.ToString());
                            checkIfHasToSaveMethodAttribute(root, "sk2", _model.IsSK2Checked.ToString());
                            checkIfHasToSaveMethodAttribute(root, "sk3", _model.IsSK3Checked.ToString());
                            checkIfHasToSaveMethodAttribute(root, "sk4", _model.IsSK4Checked.ToString());
                            checkIfHasToSaveMethodAttribute(root, "sk5", _model.IsSK5Checked.ToString());
                            checkIfHasToSaveMethodAttribute(root, "sk6", _model.IsSK6Checked.ToString());
                            checkIfHasToSaveMethodAttribute(root, "sk7", _model.IsSK7Checked.ToString());
                            checkIfHasToSaveMethodAttribute(root, "sk8", _model.IsSK8Checked.ToString());
                            checkIfHasToSaveMethodAttribute(root, "schleu1", _model.IsSchleuseAChecked.ToString());
                            checkIfHasToSaveMethodAttribute(root, "schleu2", _model.IsSchleuseBChecked.ToString());
                            checkIfHasToSaveMethodAttribute(root, "schleu3", _model.IsSchleuseCChecked.ToString());
                            checkIfHasToSaveMethodAttribute(root, "schleu4", _model.IsSchleuseDChecked.ToString());
                            checkIfHasToSaveMethodAttribute(root, "sperre", _model.IsSperreMitEingangChecked.ToString());
                        } //root atribut valuecheck
                    } //unroot foreach
                } 
                #endregion

                #region FPMEintragModel
                else if (typeof(Model.Zutrittskontrolle.FMP.FPMEintragModel) == customobject.GetType()) {
                    // fpmKennung takes the model value, which ValidateFPMIds may have changed
                    // before a save; bildQualitaet and anzMinutien, written when the entry is
                    // added, are not updated here.
                    XmlNodeList _unRoot = _tempXML.GetElementsByTagName("ECFPMFingerEintraege");
                    Model.Zutrittskontrolle.FMP.FPMEintragModel _model = (Model.Zutrittskontrolle.FMP.FPMEintragModel)customobject;

                    
                    foreach (XmlNode root in _unRoot[0]) {

                        if ((root.Attributes["index"].Value) == _model.Index.ToString()) {
                            checkIfHasToSaveMethodInnterText(root, "Beschreibung", _model.Beschreibung);
                            if (_model.getEintragsnummer.ToString() != Globals.EinträgeNummerDefault.ToString())
                                checkIfHasToSaveMethodAttribute(root, "eintragsnummer", _model.getEintragsnummer.ToString());
                            checkIfHasToSaveMethodAttribute(root, "fingernummer", _model.FingerNummer.ToString());
                            checkIfHasToSaveMethodAttribute(root, "fpmKennung", _model.FPMKennung.ToString());


                            checkIfHasToSaveMethodAttribute(root, "sk1", _model.IsSK1Checked.ToString());
                            checkIfHasToSaveMethodAttribute(root, "sk2", _model.IsSK2Checked.ToString());
                            checkIfHasToSaveMethodAttribute(root, "sk3", _model.IsSK3Checked.ToString());
                            checkIfHasToSaveMethodAttribute(root, "sk4", _model.IsSK4Checked.ToString());
                            checkIfHasToSaveMethodAttribute(root, "sk5", _model.IsSK5Checked.ToString());
                            checkIfHasToSaveMethodAttribute(root, "sk6", _model.IsSK6Checked.ToString());
                            checkIfHasToSaveMethodAttribute(root, "sk7", _model.IsSK7Checked.ToString());
                            checkIfHasToSaveMethodAttribute(root, "sk8", _model.IsSK8Checked.ToString());
                            checkIfHasToSaveMethodAttribute(root, "bestaetigt", _model.EintragBestätig.ToString());
                            checkIfHasToSaveMethodAttribute(root, "schleu1", _model.IsSchleuseAChecked.ToString());
                            checkIfHasToSaveMethodAttribute(root, "schleu2", _model.IsSchleuseBChecked.ToString());
                            checkIfHasToSaveMethodAttribute(root, "schleu3", _model.IsSchleuseCChecked.ToString());
                            checkIfHasToSaveMethodAttribute(root, "schleu4", _model.IsSchleuseDChecked.ToString());
                            checkIfHasToSaveMethodAttribute(root, "sperre", _model.IsSperreMitEingangChecked.ToString());
                        } //root atribut valuecheck
                    } //unroot foreach
                } 
                #endregion

                #region ExpertenEinstellungenModel
                else if (typeof(Model.Rufkontrolle.DRM.ExpertenEinstellungenModel) == customobject.GetType()) {
                    // All ten expert values are strings, written as attributes of the first
                    // DRMExpertenSetup element.
                    XmlNode tempNode = _tempXML.GetElementsByTagName("DRMExpertenSetup")[0];
                    Model.Rufkontrolle.DRM.ExpertenEinstellungenModel _model = (Model.Rufkontrolle.DRM.ExpertenEinstellungenModel)customobject;

                    checkIfHasToSaveMethodAttribute(tempNode, "Alph_Rep_Verz", _model.Alph_Rep_Verz);
                    checkIfHasToSaveMethodAttribute(tempNode, "BI_Alphabet", _model.BI_Alphabet);
                    checkIfHasToSaveMethodAttribute(tempNode, "BI_Beschl_Zeich", _model.BI_Beschl_Zeich);
                    checkIfHasToSaveMethodAttribute(tempNode, "BI_Langsam", _model.BI_Langsam);
                    checkIfHasToSaveMethodAttribute(tempNode, "BI_Schnell", _model.BI_Schnell);
                    checkIfHasToSaveMethodAttribute(tempNode, "BI_Schnell_Zeich", _model.BI_Schnell_Zeich);
                    checkIfHasToSaveMethodAttribute(tempNode, "BI_Viele_Eintraege", _model.BI_Viele_Einträge);
                    checkIfHasToSaveMethodAttribute(tempNode, "BI_WenigEint", _model.BI_WenigEint);
                    checkIfHasToSaveMethodAttribute(tempNode, "BILangsamZeich", _model.BILangsamZeich);
                    checkIfHasToSaveMethodAttribute(tempNode, "Repeat_Mode", _model.Repeat_Mode);
                } 
                #endregion

                #region ÖffnerTasteExtRufModel
                else if (typeof(Model.Zutrittskontrolle.EC.ÖffnerTasteExtRufModel) == customobject.GetType()) {
                    // ske1 to ske8 take SkExt1RufLogNumber to SkExt8RufLogNumber in that order, on
                    // the first OeffnertastenExternRufBelegung element.
                    XmlNode unRoot = _tempXML.GetElementsByTagName("OeffnertastenExternRufBelegung")[0];
                    Model.Zutrittskontrolle.EC.ÖffnerTasteExtRufModel _model = (Model.Zutrittskontrolle.EC.ÖffnerTasteExtRufModel)customobject;

                    checkIfHasToSaveMethodAttribute(unRoot, "ske1", _model.SkExt1RufLogNumber);
                    checkIfHasToSaveMethodAttribute(unRoot, "ske2", _model.SkExt2RufLogNumber);
                    checkIfHasToSaveMethodAttribute(unRoot, "ske3", _model.SkExt3RufLogNumber);
                    checkIfHasToSaveMethodAttribute(unRoot, "ske4", _model.SkExt4RufLogNumber);
                    checkIfHasToSaveMethodAttribute(unRoot, "ske5", _model.SkExt5RufLogNumber);
                    checkIfHasToSaveMethodAttribute(unRoot, "ske6", _model.SkExt6RufLogNumber);
                    checkIfHasToSaveMethodAttribute(unRoot, "ske7", _model.SkExt7RufLogNumber);
                    checkIfHasToSaveMethodAttribute(unRoot, "ske8", _model.SkExt8RufLogNumber);
                    
                } 
                #endregion

                #region ECSetupModel
                else if (typeof(Model.Zutrittskontrolle.EC.ECSetupModel) == customobject.GetType()) {
                    // sperrzeit stores EcSperrZeitinMin as text; passwort is masked in the save
                    // log by the helper.
                    XmlNode unRoot = _tempXML.GetElementsByTagName("ECSetup")[0];
                    Model.Zutrittskontrolle.EC.ECSetupModel _model = (Model.Zutrittskontrolle.EC.ECSetupModel)customobject;

                    checkIfHasToSaveMethodAttribute(unRoot, "sperrzeit", _model.EcSperrZeitinMin.ToString());
                    checkIfHasToSaveMethodAttribute(unRoot, "passwort", _model.EcPasswort);
                } 
                #endregion

                #region FPMSetupModel
                else if (typeof(Model.Zutrittskontrolle.FMP.FPMSetupModel) == customobject.GetType()) {
                    // sicherheitslevel stores the slider index; mussFPMSynchor on the same element
                    // is written only by the MussFPMSynchoronisieren setter.
                    XmlNode unRoot = _tempXML.GetElementsByTagName("ECFPMSetup")[0];
                    Model.Zutrittskontrolle.FMP.FPMSetupModel _model = (Model.Zutrittskontrolle.FMP.FPMSetupModel)customobject;

                    checkIfHasToSaveMethodAttribute(unRoot, "FPMKennziffer", _model.FPMKennziffer.ToString());
                    checkIfHasToSaveMethodAttribute(unRoot, "sicherheitslevel", _model.SliderIndex.ToString());
                    checkIfHasToSaveMethodAttribute(unRoot, "farbschema", _model.Farbschema.ToString());
                    checkIfHasToSaveMethodAttribute(unRoot, "FPMForProjectReadYet", _model.FPMForProjectReadYet.ToString());
                    
                } 
                #endregion

                #region FPMFingerDataEintrag
                else if (typeof(Model.Zutrittskontrolle.FMP.FPMFingerDataEintrag) == customobject.GetType()) {
                    // Finger database entries are matched by comparing FPMNr with FPMTürNr;
                    // templateIDs and templateData store the model's prepared text forms.
                    XmlNodeList _unRoot = _tempXML.GetElementsByTagName("FPMFingerDB");
                    Model.Zutrittskontrolle.FMP.FPMFingerDataEintrag _model = (Model.Zutrittskontrolle.FMP.FPMFingerDataEintrag)customobject;

                    foreach (XmlNode tempNode in _unRoot[0]) {
                        if (tempNode.Attributes["FPMNr"].Value == _model.FPMTürNr.ToString()) {
                            checkIfHasToSaveMethodAttribute(tempNode, "FPMKennung", _model.FPMKennziffer.ToString());
                            checkIfHasToSaveMethodAttribute(tempNode, "dataCRC32", _model.DataCRC32.ToString());
                            checkIfHasToSaveMethodAttribute(tempNode, "minBQEnroll", _model.MinBQEnroll.ToString());
                            checkIfHasToSaveMethodAttribute(tempNode, "minMinEnroll", _model.MinMinEnroll.ToString());
                            checkIfHasToSaveMethodAttribute(tempNode, "minBQIdent", _model.MinBQIdent.ToString());
                            checkIfHasToSaveMethodAttribute(tempNode, "minMinIdent", _model.MinMinIdent.ToString());
                            checkIfHasToSaveMethodAttribute(tempNode, "secLvl", _model.SecLvl.ToString());
                            checkIfHasToSaveMethodAttribute(tempNode, "masterDB", _model.MasterDB.ToString());
                            checkIfHasToSaveMethodAttribute(tempNode, "anzahlUser", _model.AnzahlUser.ToString());
                            checkIfHasToSaveMethodAttribute(tempNode, "templateIDs", _model.TemplateIDs_AsString);

                            checkIfHasToSaveMethodAttribute(tempNode, "templateData", _model.TemplateData_ForSave);
                        }
                    }
                } 
                #endregion
				
                #region ELSE
                else {
                // Any other type shows an error naming it; execution then goes on, so
                // IsProjectLoaded is still set true below.
                MessageController.ErrorBox(Informessages.E2 + " " + Informessages.E3 + customobject.GetType().ToString());
                } 
                #endregion
                // Reached after every branch that runs without an exception. Setting true does not
                // clear caches; it marks the project loaded and raises ProjectBusSystem, so after
                // an edit to the default project fullSaveProjectData takes the file-writing path.
                IsProjectLoaded = true;
            }
            catch (Exception _ex) {
                // Any exception, such as a missing node or a null customobject, shows the stack
                // trace and marks the configuration unsaved; the load state is not changed on this
                // path.
                MessageController.ErrorBox("XMLPrjectDataManager: " + Informessages.E2 + _ex.StackTrace);
                _isConfigSaved = false;
            }
        }
        #endregion

        #region Neue Einträge schreiben
        //neuen RC_DIM_DRM_COMEinträgeModel Eintrag speichern
        public void Add_RD_DIM_DRM_COMEintrag(RD_DIM_DRM_COMEintragModel NeuerEintrag) {
            // Appends a new DIMDRMCOMEintrag under the first DIMDRMCOMEintraege element with four
            // text lines and every attribute the save branch updates; the save helpers throw on a
            // missing attribute, so both lists must stay in step.
            LoggingHandler.Instance.WriteToLog(new Log(Globals.START, MethodInfo.GetCurrentMethod(), TypeMessageBox.Info, NeuerEintrag), LogLevel.Info);
            XmlNode _unRoot = _tempXML.GetElementsByTagName("DIMDRMCOMEintraege")[0];
            // A null namespace gives an element in no namespace, matching the plain tag names that
            // lookups elsewhere in the class use.
            XmlNode _neueNode = _tempXML.CreateNode(XmlNodeType.Element, "DIMDRMCOMEintrag", null);
            XmlNode d1z1 = _tempXML.CreateNode(XmlNodeType.Element, "D1Z1", null);
            XmlNode d1z2 = _tempXML.CreateNode(XmlNodeType.Element, "D1Z2", null);
            XmlNode d2z1 = _tempXML.CreateNode(XmlNodeType.Element, "D2Z1", null);
            XmlNode d2z2 = _tempXML.CreateNode(XmlNodeType.Element, "D2Z2", null);
            // The four display lines get the same character conversion the save branch applies, so
            // a later save finds them unchanged.
            d1z1.InnerText = GlobalHelpers.convertInvalidCharIntoValidStringForXMLSave(NeuerEintrag.Zeile1Vor);
            d1z2.InnerText = GlobalHelpers.convertInvalidCharIntoValidStringForXMLSave(NeuerEintrag.Zeile2Vor);
            d2z1.InnerText = GlobalHelpers.convertInvalidCharIntoValidStringForXMLSave(NeuerEintrag.Zeile1Nach);
            d2z2.InnerText = GlobalHelpers.convertInvalidCharIntoValidStringForXMLSave(NeuerEintrag.Zeile2Nach);
            _neueNode.AppendChild(d1z1);
            _neueNode.AppendChild(d1z2);
            _neueNode.AppendChild(d2z1);
            _neueNode.AppendChild(d2z2);
            XmlAttribute a1 = _tempXML.CreateAttribute("index");
            a1.Value = NeuerEintrag.Index.ToString();

            XmlAttribute a2 = _tempXML.CreateAttribute("eintragsnummer");
            // The entry number is written as given, default or not, unlike the save branch which
            // may skip it.
            a2.Value = NeuerEintrag.getEintragsnummer.ToString();

            XmlAttribute a3 = _tempXML.CreateAttribute("logischeNummer");
            a3.Value =NeuerEintrag.LogischeNummer.GetIntCallNumber().ToString();

            XmlAttribute a4 = _tempXML.CreateAttribute("verbundenerRC");
            a4.Value = NeuerEintrag.RC;

            XmlAttribute a5 = _tempXML.CreateAttribute("klemmeanGeraet");
            a5.Value = NeuerEintrag.KlemmeAn;

            XmlAttribute a6 = _tempXML.CreateAttribute("klemme");
            a6.Value = NeuerEintrag.Klemme;


            XmlAttribute a7 = _tempXML.CreateAttribute("sortPos");
            a7.Value = NeuerEintrag.SortPos.ToString();

            XmlAttribute a8 = _tempXML.CreateAttribute("sortKrit");
            // SortKrit is assigned without ToString, so it is already a string; the save branch
            // writes its ToString, which gives the same text.
            a8.Value = NeuerEintrag.SortKrit;

            XmlAttribute a9 = _tempXML.CreateAttribute("freeSortPos");
            a9.Value = NeuerEintrag.FreieSortPos.ToString();

            //anzeige1-8
            XmlAttribute a10 = _tempXML.CreateAttribute("standardSortAuswahl");
            a10.Value = NeuerEintrag.StandardSortAuswahlZeile.ToString();
            XmlAttribute dim1 = _tempXML.CreateAttribute("D1");
            dim1.Value = NeuerEintrag.AnzeigeDIM1.ToString();

            XmlAttribute dim2 = _tempXML.CreateAttribute("D2");
            dim2.Value = NeuerEintrag.AnzeigeDIM2.ToString();

            XmlAttribute dim3 = _tempXML.CreateAttribute("D3");
            dim3.Value = NeuerEintrag.AnzeigeDIM3.ToString();

            XmlAttribute dim4 = _tempXML.CreateAttribute("D4");
            dim4.Value = NeuerEintrag.AnzeigeDIM4.ToString();

            XmlAttribute dim5 = _tempXML.CreateAttribute("D5");
            dim5.Value = NeuerEintrag.AnzeigeDIM5.ToString();

            XmlAttribute dim6 = _tempXML.CreateAttribute("D6");
            dim6.Value = NeuerEintrag.AnzeigeDIM6.ToString();

            XmlAttribute dim7 = _tempXML.CreateAttribute("D7");
            dim7.Value = NeuerEintrag.AnzeigeDIM7.ToString();

            XmlAttribute dim8 = _tempXML.CreateAttribute("D8");
            dim8.Value = NeuerEintrag.AnzeigeDIM8.ToString();

            // Attributes are appended in a fixed order, which is the order they appear in the
            // element when the document is saved.
            _neueNode.Attributes.Append(a1);
            _neueNode.Attributes.Append(a2);
            _neueNode.Attributes.Append(a3);
            _neueNode.Attributes.Append(a4);
            _neueNode.Attributes.Append(a5);
            _neueNode.Attributes.Append(a6);
            _neueNode.Attributes.Append(a7);
            _neueNode.Attributes.Append(a8);
            _neueNode.Attributes.Append(a9);
            _neueNode.Attributes.Append(a10);

            _neueNode.Attributes.Append(dim1);
            _neueNode.Attributes.Append(dim2);
            _neueNode.Attributes.Append(dim3);
            _neueNode.Attributes.Append(dim4);
            _neueNode.Attributes.Append(dim5);
            _neueNode.Attributes.Append(dim6);
            _neueNode.Attributes.Append(dim7);
            _neueNode.Attributes.Append(dim8);
            
            // Appending does not change _isConfigSaved; the entry reaches disk with the next save
            // of the working copy.
            _unRoot.AppendChild(_neueNode);

        }

        /// <summary>
        /// Same construction as Add_RD_DIM_DRM_COMEintrag for a ServiceName under the first
        /// ServiceNamen element, without the sort attributes, matching what the DIMServiceName save
        /// branch updates.
        /// </summary>
        public void addnewDIMServiceNamen(DIMServiceName NeuerEintrag) {
            LoggingHandler.Instance.WriteToLog(new Log(Globals.START, MethodInfo.GetCurrentMethod(), TypeMessageBox.Info, NeuerEintrag), LogLevel.Info);
            XmlNode _unRoot = _tempXML.GetElementsByTagName("ServiceNamen")[0];
            XmlNode _neueNode = _tempXML.CreateNode(XmlNodeType.Element, "ServiceName", null);
            XmlNode d1z1 = _tempXML.CreateNode(XmlNodeType.Element, "D1Z1", null);
            XmlNode d1z2 = _tempXML.CreateNode(XmlNodeType.Element, "D1Z2", null);
            XmlNode d2z1 = _tempXML.CreateNode(XmlNodeType.Element, "D2Z1", null);
            XmlNode d2z2 = _tempXML.CreateNode(XmlNodeType.Element, "D2Z2", null);
            d1z1.InnerText = GlobalHelpers.convertInvalidCharIntoValidStringForXMLSave(NeuerEintrag.Zeile1Vor);
            d1z2.InnerText = GlobalHelpers.convertInvalidCharIntoValidStringForXMLSave(NeuerEintrag.Zeile2Vor);
            d2z1.InnerText = GlobalHelpers.convertInvalidCharIntoValidStringForXMLSave(NeuerEintrag.Zeile1Nach);
            d2z2.InnerText = GlobalHelpers.convertInvalidCharIntoValidStringForXMLSave(NeuerEintrag.Zeile2Nach);
            _neueNode.AppendChild(d1z1);
            _neueNode.AppendChild(d1z2);
            _neueNode.AppendChild(d2z1);
            _neueNode.AppendChild(d2z2);
            XmlAttribute a1 = _tempXML.CreateAttribute("index");
            a1.Value = NeuerEintrag.Index.ToString();

            XmlAttribute a2 = _tempXML.CreateAttribute("eintragsnummer");
            a2.Value = NeuerEintrag.getEintragsnummer.ToString();

            XmlAttribute a3 = _tempXML.CreateAttribute("logischeNummer");
            a3.Value = NeuerEintrag.LogischeNummer.GetIntCallNumber().ToString();

            XmlAttribute a4 = _tempXML.CreateAttribute("verbundenerRC");
            a4.Value = NeuerEintrag.RC;

            XmlAttribute a5 = _tempXML.CreateAttribute("klemmeanGeraet");
            a5.Value = NeuerEintrag.KlemmeAn;

            XmlAttribute a6 = _tempXML.CreateAttribute("klemme");
            a6.Value = NeuerEintrag.Klemme;

            //anzeige1-8
            XmlAttribute dim1 = _tempXML.CreateAttribute("D1");
            dim1.Value = NeuerEintrag.AnzeigeDIM1.ToString();
            XmlAttribute dim2 = _tempXML.CreateAttribute("D2");
            dim2.Value = NeuerEintrag.AnzeigeDIM2.ToString();
            XmlAttribute dim3 = _tempXML.CreateAttribute("D3");
            dim3.Value = NeuerEintrag.AnzeigeDIM3.ToString();
            XmlAttribute dim4 = _tempXML.CreateAttribute("D4");
            dim4.Value = NeuerEintrag.AnzeigeDIM4.ToString();
            XmlAttribute dim5 = _tempXML.CreateAttribute("D5");
            dim5.Value = NeuerEintrag.AnzeigeDIM5.ToString();
            XmlAttribute dim6 = _tempXML.CreateAttribute("D6");
            dim6.Value = NeuerEintrag.AnzeigeDIM6.ToString();
            XmlAttribute dim7 = _tempXML.CreateAttribute("D7");
            dim7.Value = NeuerEintrag.AnzeigeDIM7.ToString();
            XmlAttribute dim8 = _tempXML.CreateAttribute("D8");
            dim8.Value = NeuerEintrag.AnzeigeDIM8.ToString();

            _neueNode.Attributes.Append(a1);
            _neueNode.Attributes.Append(a2);
            _neueNode.Attributes.Append(a3);
            _neueNode.Attributes.Append(a4);
            _neueNode.Attributes.Append(a5);
            _neueNode.Attributes.Append(a6);
            _neueNode.Attributes.Append(dim1);
            _neueNode.Attributes.Append(dim2);
            _neueNode.Attributes.Append(dim3);
            _neueNode.Attributes.Append(dim4);
            _neueNode.Attributes.Append(dim5);
            _neueNode.Attributes.Append(dim6);
            _neueNode.Attributes.Append(dim7);
            _neueNode.Attributes.Append(dim8);
            _unRoot.AppendChild(_neueNode);
        }

        //neuen COMEintragModel Ergänzen
        public void Add_new_EC_COMEintrag(Model.Zutrittskontrolle.COM.COMEintragModel NeuerEintrag) {
            // Builds an ECCOMEintrag with a Beschreibung child and the index, eintragsnummer and
            // codeNummer attributes plus the 13 flag attributes the COM save branch updates.
            LoggingHandler.Instance.WriteToLog(new Log(Globals.START, MethodInfo.GetCurrentMethod(), TypeMessageBox.Info, NeuerEintrag), LogLevel.Info);
            XmlNode _unRoot = _tempXML.GetElementsByTagName("ECCOMEintraege")[0];
            XmlNode _neueNode = _tempXML.CreateNode(XmlNodeType.Element, "ECCOMEintrag", null);
            XmlNode _description = _tempXML.CreateNode(XmlNodeType.Element, "Beschreibung", null);
            // The description is stored as given, without the character conversion applied to
            // display lines.
            _description.InnerText = NeuerEintrag.Beschreibung;
            _neueNode.AppendChild(_description);
            XmlAttribute a1 = _tempXML.CreateAttribute("index");
            a1.Value = NeuerEintrag.Index.ToString();

            XmlAttribute a2 = _tempXML.CreateAttribute("eintragsnummer");
            a2.Value = NeuerEintrag.getEintragsnummer.ToString();

            XmlAttribute a3 = _tempXML.CreateAttribute("codeNummer");
            a3.Value = NeuerEintrag.CodeNummer.ToString();

            XmlAttribute a4 = _tempXML.CreateAttribute("sk1");
            a4.Value = NeuerEintrag.IsSK1Checked.ToString();

            XmlAttribute a5 = _tempXML.CreateAttribute("sk2");
            a5.Value = NeuerEintrag.IsSK2Checked.ToString();

            XmlAttribute a6 = _tempXML.CreateAttribute("sk3");
            a6.Value = NeuerEintrag.IsSK3Checked.ToString();

            XmlAttribute a7 = _tempXML.CreateAttribute("sk4");
            a7.Value = NeuerEintrag.IsSK4Checked.ToString();

            XmlAttribute a8 = _tempXML.CreateAttribute("sk5");
            a8.Value = NeuerEintrag.IsSK5Checked.ToString();

            XmlAttribute a9 = _tempXML.CreateAttribute("sk6");
            a9.Value = NeuerEintrag.IsSK6Checked.ToString();

            XmlAttribute a10 = _tempXML.CreateAttribute("sk7");
            a10.Value = NeuerEintrag.IsSK7Checked.ToString();

            XmlAttribute a11 = _tempXML.CreateAttribute("sk8");
            a11.Value = NeuerEintrag.IsSK8Checked.ToString();

            XmlAttribute u2 = _tempXML.CreateAttribute("schleu1");
            u2.Value = NeuerEintrag.IsSchleuseAChecked.ToString();
            XmlAttribute u3 = _tempXML.CreateAttribute("schleu2");
            u3.Value = NeuerEintrag.IsSchleuseBChecked.ToString();
            XmlAttribute u4 = _tempXML.CreateAttribute("schleu3");
            u4.Value = NeuerEintrag.IsSchleuseCChecked.ToString();
            XmlAttribute u5 = _tempXML.CreateAttribute("schleu4");
            u5.Value = NeuerEintrag.IsSchleuseDChecked.ToString();
            XmlAttribute u6 = _tempXML.CreateAttribute("sperre");
            u6.Value = NeuerEintrag.IsSperreMitEingangChecked.ToString();

            _neueNode.Attributes.Append(a1);
            _neueNode.Attributes.Append(a2);
            _neueNode.Attributes.Append(a3);
            _neueNode.Attributes.Append(a4);
            _neueNode.Attributes.Append(a5);
            _neueNode.Attributes.Append(a6);
            _neueNode.Attributes.Append(a7);
            _neueNode.Attributes.Append(a8);
            _neueNode.Attributes.Append(a9);
            _neueNode.Attributes.Append(a10);
            _neueNode.Attributes.Append(a11);
            _neueNode.Attributes.Append(u2);
            _neueNode.Attributes.Append(u3);
            _neueNode.Attributes.Append(u4);
            _neueNode.Attributes.Append(u5);
            _neueNode.Attributes.Append(u6);
            _unRoot.AppendChild(_neueNode);
        }

        //neuen ELM Eintrag Ergänzen
        public void Add_new_EC_ELMKartenEintrag(Model.Zutrittskontrolle.ELM.ELMKartenEintragModel NeuerEintrag) {
            // Same structure as the COM entry, with kartennummer in place of codeNummer, under the
            // first ECELMKartenEintraege element.
            LoggingHandler.Instance.WriteToLog(new Log(Globals.START, MethodInfo.GetCurrentMethod(), TypeMessageBox.Info, NeuerEintrag), LogLevel.Info);
            XmlNode _unRoot = _tempXML.GetElementsByTagName("ECELMKartenEintraege")[0];
            XmlNode _neueNode = _tempXML.CreateNode(XmlNodeType.Element, "ECELMKartenEintrag", null);
            XmlNode _description = _tempXML.CreateNode(XmlNodeType.Element, "Beschreibung", null);
            _description.InnerText = NeuerEintrag.Beschreibung;
            _neueNode.AppendChild(_description);
            XmlAttribute a1 = _tempXML.CreateAttribute("index");
            a1.Value = NeuerEintrag.Index.ToString();

            XmlAttribute a2 = _tempXML.CreateAttribute("eintragsnummer");
            a2.Value = NeuerEintrag.getEintragsnummer.ToString();

            XmlAttribute a3 = _tempXML.CreateAttribute("kartennummer");
            a3.Value = NeuerEintrag.KartenNummer.ToString();

            XmlAttribute a4 = _tempXML.CreateAttribute("sk1");
            a4.Value = NeuerEintrag.IsSK1Checked.ToString();

            XmlAttribute a5 = _tempXML.CreateAttribute("sk2");
            a5.Value = NeuerEintrag.IsSK2Checked.ToString();

            XmlAttribute a6 = _tempXML.CreateAttribute("sk3");
            a6.Value = NeuerEintrag.IsSK3Checked.ToString();

            XmlAttribute a7 = _tempXML.CreateAttribute("sk4");
            a7.Value = NeuerEintrag.IsSK4Checked.ToString();

            XmlAttribute a8 = _tempXML.CreateAttribute("sk5");
            a8.Value = NeuerEintrag.IsSK5Checked.ToString();

            XmlAttribute a9 = _tempXML.CreateAttribute("sk6");
            a9.Value = NeuerEintrag.IsSK6Checked.ToString();

            XmlAttribute a10 = _tempXML.CreateAttribute("sk7");
            a10.Value = NeuerEintrag.IsSK7Checked.ToString();

            XmlAttribute a11 = _tempXML.CreateAttribute("sk8");
            a11.Value = NeuerEintrag.IsSK8Checked.ToString();

            XmlAttribute u2 = _tempXML.CreateAttribute("schleu1");
            u2.Value = NeuerEintrag.IsSchleuseAChecked.ToString();
            XmlAttribute u3 = _tempXML.CreateAttribute("schleu2");
            u3.Value = NeuerEintrag.IsSchleuseBChecked.ToString();
            XmlAttribute u4 = _tempXML.CreateAttribute("schleu3");
            u4.Value = NeuerEintrag.IsSchleuseCChecked.ToString();
            XmlAttribute u5 = _tempXML.CreateAttribute("schleu4");
            u5.Value = NeuerEintrag.IsSchleuseDChecked.ToString();
            XmlAttribute u6 = _tempXML.CreateAttribute("sperre");
            u6.Value = NeuerEintrag.IsSperreMitEingangChecked.ToString();

            _neueNode.Attributes.Append(a1);
            _neueNode.Attributes.Append(a2);
            _neueNode.Attributes.Append(a3);
            _neueNode.Attributes.Append(a4);
            _neueNode.Attributes.Append(a5);
            _neueNode.Attributes.Append(a6);
            _neueNode.Attributes.Append(a7);
            _neueNode.Attributes.Append(a8);
            _neueNode.Attributes.Append(a9);
            _neueNode.Attributes.Append(a10);
            _neueNode.Attributes.Append(a11);
            _neueNode.Attributes.Append(u2);
            _neueNode.Attributes.Append(u3);
            _neueNode.Attributes.Append(u4);
            _neueNode.Attributes.Append(u5);
            _neueNode.Attributes.Append(u6);
            _unRoot.AppendChild(_neueNode);
        }

        //neuen FPM Eintrag Ergänzen
        public void Add_new_EC_FPMFingerEintrag(Model.Zutrittskontrolle.FMP.FPMEintragModel NeuerEintrag) {
            // Adds bestaetigt as well as the FPM identifier and finger number, and two attributes
            // the save branch never touches.
            LoggingHandler.Instance.WriteToLog(new Log(Globals.START, MethodInfo.GetCurrentMethod(), TypeMessageBox.Info, NeuerEintrag), LogLevel.Info);
            XmlNode _unRoot = _tempXML.GetElementsByTagName("ECFPMFingerEintraege")[0];
            XmlNode _neueNode = _tempXML.CreateNode(XmlNodeType.Element, "ECFPMFingerEintrag", null);
            XmlNode _description = _tempXML.CreateNode(XmlNodeType.Element, "Beschreibung", null);
            _description.InnerText = NeuerEintrag.Beschreibung;
            _neueNode.AppendChild(_description);
            XmlAttribute a1 = _tempXML.CreateAttribute("index");
            a1.Value = NeuerEintrag.Index.ToString();

            XmlAttribute a2 = _tempXML.CreateAttribute("eintragsnummer");
            a2.Value = NeuerEintrag.getEintragsnummer.ToString();

            XmlAttribute a3 = _tempXML.CreateAttribute("fingernummer");
            a3.Value = NeuerEintrag.FingerNummer.ToString();

            XmlAttribute a4 = _tempXML.CreateAttribute("fpmKennung");
            a4.Value = NeuerEintrag.FPMKennung.ToString();

            XmlAttribute a5 = _tempXML.CreateAttribute("sk1");
            a5.Value = NeuerEintrag.IsSK1Checked.ToString();

            XmlAttribute a6 = _tempXML.CreateAttribute("sk2");
            a6.Value = NeuerEintrag.IsSK2Checked.ToString();

            XmlAttribute a7 = _tempXML.CreateAttribute("sk3");
            a7.Value = NeuerEintrag.IsSK3Checked.ToString();

            XmlAttribute a8 = _tempXML.CreateAttribute("sk4");
            a8.Value = NeuerEintrag.IsSK4Checked.ToString();

            XmlAttribute a9 = _tempXML.CreateAttribute("sk5");
            a9.Value = NeuerEintrag.IsSK5Checked.ToString();

            XmlAttribute a10 = _tempXML.CreateAttribute("sk6");
            a10.Value = NeuerEintrag.IsSK6Checked.ToString();

            XmlAttribute a11 = _tempXML.CreateAttribute("sk7");
            a11.Value = NeuerEintrag.IsSK7Checked.ToString();

            XmlAttribute a12 = _tempXML.CreateAttribute("sk8");
            a12.Value = NeuerEintrag.IsSK8Checked.ToString();

            XmlAttribute a13 = _tempXML.CreateAttribute("bestaetigt");
            a13.Value = NeuerEintrag.EintragBestätig.ToString();

            XmlAttribute u2 = _tempXML.CreateAttribute("schleu1");
            u2.Value = NeuerEintrag.IsSchleuseAChecked.ToString();
            XmlAttribute u3 = _tempXML.CreateAttribute("schleu2");
            u3.Value = NeuerEintrag.IsSchleuseBChecked.ToString();
            XmlAttribute u4 = _tempXML.CreateAttribute("schleu3");
            u4.Value = NeuerEintrag.IsSchleuseCChecked.ToString();
            XmlAttribute u5 = _tempXML.CreateAttribute("schleu4");
            u5.Value = NeuerEintrag.IsSchleuseDChecked.ToString();
            XmlAttribute u6 = _tempXML.CreateAttribute("sperre");
            u6.Value = NeuerEintrag.IsSperreMitEingangChecked.ToString();

            // Image quality and minutiae count are written only here, when the entry is created.
            XmlAttribute bildQua = _tempXML.CreateAttribute("bildQualitaet");
            bildQua.Value = NeuerEintrag.BildQualität.ToString();


            XmlAttribute bildMin = _tempXML.CreateAttribute("anzMinutien");
            bildMin.Value = NeuerEintrag.AnzMinutien.ToString();


            _neueNode.Attributes.Append(a1);
            _neueNode.Attributes.Append(a2);
            _neueNode.Attributes.Append(a3);
            _neueNode.Attributes.Append(a4);
            _neueNode.Attributes.Append(a5);
            _neueNode.Attributes.Append(a6);
            _neueNode.Attributes.Append(a7);
            _neueNode.Attributes.Append(a8);
            _neueNode.Attributes.Append(a9);
            _neueNode.Attributes.Append(a10);
            _neueNode.Attributes.Append(a11);
            _neueNode.Attributes.Append(a12);
            _neueNode.Attributes.Append(a13);
            _neueNode.Attributes.Append(u2);
            _neueNode.Attributes.Append(u3);
            _neueNode.Attributes.Append(u4);
            _neueNode.Attributes.Append(u5);
            _neueNode.Attributes.Append(u6);
            _neueNode.Attributes.Append(bildQua);
            _neueNode.Attributes.Append(bildMin);
            _unRoot.AppendChild(_neueNode);
        }

        //neuen FPMData-Eintrag erstellen
        public void Add_new_EC_FPMFingerData(Model.Zutrittskontrolle.FMP.FPMFingerDataEintrag NeuerEintrag) {
            LoggingHandler.Instance.WriteToLog(new Log(Globals.START, MethodInfo.GetCurrentMethod(), TypeMessageBox.Info, NeuerEintrag), LogLevel.Info);
            // A new finger database entry is added under the first FPMFingerDB element, with every
            // attribute that the save branch updates.
            XmlNode _unRoot = _tempXML.GetElementsByTagName("FPMFingerDB")[0];
            XmlNode _neueNode = _tempXML.CreateNode(XmlNodeType.Element, "FPMFingerDBEintrag", null);
            XmlAttribute a1 = _tempXML.CreateAttribute("FPMNr");
            a1.Value = NeuerEintrag.FPMTürNr.ToString();

            XmlAttribute a2 = _tempXML.CreateAttribute("FPMKennung");
            a2.Value = NeuerEintrag.FPMKennziffer.ToString();

            XmlAttribute a3 = _tempXML.CreateAttribute("templateData");
            a3.Value = NeuerEintrag.TemplateData.ToString();

            XmlAttribute a4 = _tempXML.CreateAttribute("dataCRC32");
            a4.Value = NeuerEintrag.DataCRC32.ToString();

            XmlAttribute a5 = _tempXML.CreateAttribute("minBQEnroll");
            a5.Value = NeuerEintrag.MinBQEnroll.ToString();

            XmlAttribute a6 = _tempXML.CreateAttribute("minMinEnroll");
            a6.Value = NeuerEintrag.MinMinEnroll.ToString();

            XmlAttribute a7 = _tempXML.CreateAttribute("minBQIdent");
            a7.Value = NeuerEintrag.MinBQIdent.ToString();

            XmlAttribute a8 = _tempXML.CreateAttribute("minMinIdent");
            a8.Value = NeuerEintrag.MinMinIdent.ToString();

            XmlAttribute a9 = _tempXML.CreateAttribute("secLvl");
            a9.Value = NeuerEintrag.SecLvl.ToString();

            XmlAttribute a10 = _tempXML.CreateAttribute("masterDB");
            a10.Value = NeuerEintrag.MasterDB.ToString();

            XmlAttribute a11 = _tempXML.CreateAttribute("anzahlUser");
            a11.Value = NeuerEintrag.AnzahlUser.ToString();

            XmlAttribute a12 = _tempXML.CreateAttribute("templateIDs");
            // templateIDs uses the same TemplateIDs_AsString text that the save branch later
            // compares against.
            a12.Value = NeuerEintrag.TemplateIDs_AsString;

            _neueNode.Attributes.Append(a1);
            _neueNode.Attributes.Append(a2);
            _neueNode.Attributes.Append(a3);
            _neueNode.Attributes.Append(a4);
            _neueNode.Attributes.Append(a5);
            _neueNode.Attributes.Append(a6);
            _neueNode.Attributes.Append(a7);
            _neueNode.Attributes.Append(a8);
            _neueNode.Attributes.Append(a9);
            _neueNode.Attributes.Append(a10);
            _neueNode.Attributes.Append(a11);
            _neueNode.Attributes.Append(a12);
            _unRoot.AppendChild(_neueNode);
        }

        //ENTFERNEN, einzelner Model
        //einzelnen RC_DIM_DRM_COMEinträgeModel Eintrag löschen
        public void removeRC_DIM_DRM_COMEinträgeModelEintrag(RD_DIM_DRM_COMEintragModel NeuerEintrag, bool islastone) {
            // Removes the DIMDRMCOMEintrag whose index attribute equals Index; when islastone is
            // true nothing is removed, so this method leaves the last remaining entry in the XML.
            LoggingHandler.Instance.WriteToLog(new Log(Globals.START, MethodInfo.GetCurrentMethod(), TypeMessageBox.Info, NeuerEintrag), LogLevel.Info);
            if (NeuerEintrag != null) {
                if (!islastone) {
                    // The path starts at the document, so the root element must be DB with
                    // Geraeteeintraege/Geraete/DIMDRMCOMEintraege below it; if that chain is
                    // missing SelectSingleNode returns null and the next lookup throws.
                    XmlNode _unRoot = _tempXML.SelectSingleNode("DB/Geraeteeintraege/Geraete/DIMDRMCOMEintraege");
                    // Index is put straight into the XPath predicate; for Index 5 the query is
                    // descendant::DIMDRMCOMEintrag[@index='5'].
                    XmlNode _nohit = _unRoot.SelectSingleNode("descendant::DIMDRMCOMEintrag[@index='" + NeuerEintrag.Index + "']");
                    if (_nohit != null)
                        _unRoot.RemoveChild(_nohit);
                    else {
                        // No match is reported as inconsistent data and the document stays
                        // unchanged.
                        MessageController.InfoBoxasDialog("Inkonsistente Daten. Eintrag mit FPMTürNr " + NeuerEintrag.Index + "nicht in der XMLDatei gespeichert.");
                    }
                }
            }
            else {
                MessageController.InfoBoxasDialog("Kein Eintrag ausgewählt");
            }
        }

        public void removeDIMServicenamen(DIMServiceName NeuerEintrag, bool islastone) {
            // Path DB/Geraeteeintraege/Geraete/DIM/ServiceNamen; a non-null entry is required when
            // islastone is false, because Index is read to build the query.
            LoggingHandler.Instance.WriteToLog(new Log(Globals.START, MethodInfo.GetCurrentMethod(), TypeMessageBox.Info, NeuerEintrag), LogLevel.Info);
            if (!islastone) {
                XmlNode _unRoot = _tempXML.SelectSingleNode("DB/Geraeteeintraege/Geraete/DIM/ServiceNamen");
                XmlNode _nohit = _unRoot.SelectSingleNode("descendant::ServiceName[@index='" + NeuerEintrag.Index + "']");
                if (_nohit != null)
                    _unRoot.RemoveChild(_nohit);
                else {
                    MessageController.InfoBoxasDialog("Inkonsistente Daten. DIM-Servicename mit FPMTürNr " + NeuerEintrag.Index + "nicht in der XMLDatei gespeichert.");
                }
            }
        }

        //einzelnen COMEintragModel Eintrag löschen
        public void removeEC_COMEinträgeModelEintrag(Model.Zutrittskontrolle.COM.COMEintragModel NeuerEintrag, bool islastone) {
            // Same pattern for ECCOMEintrag elements under
            // DB/Geraeteeintraege/Geraete/ECCOMEintraege, matched on index.
            LoggingHandler.Instance.WriteToLog(new Log(Globals.START, MethodInfo.GetCurrentMethod(), TypeMessageBox.Info, NeuerEintrag), LogLevel.Info);
            if (NeuerEintrag != null) {
                if (!islastone) {
                    XmlNode _unRoot = _tempXML.SelectSingleNode("DB/Geraeteeintraege/Geraete/ECCOMEintraege");
                    XmlNode _nohit = _unRoot.SelectSingleNode("descendant::ECCOMEintrag[@index='" + NeuerEintrag.Index + "']");
                    if (_nohit != null)
                        _unRoot.RemoveChild(_nohit);
                    else {
                        MessageController.InfoBoxasDialog("Inkonsistente Daten. Eintrag mit FPMTürNr " + NeuerEintrag.Index + "nicht in der XMLDatei gespeichert.");
                    }
                }
            }
            else {
                MessageController.InfoBoxasDialog("Kein Eintrag ausgewählt");
            }
        }

        //einzelnen ELMKartenEinträgeModel Eintrag löschen
        public void removeEC_ELMKartenEinträgeModelEintrag(Model.Zutrittskontrolle.ELM.ELMKartenEintragModel NeuerEintrag, bool islastone) {
            // Same pattern for ECELMKartenEintrag elements under ECELMKartenEintraege, matched on
            // index.
            LoggingHandler.Instance.WriteToLog(new Log(Globals.START, MethodInfo.GetCurrentMethod(), TypeMessageBox.Info, NeuerEintrag), LogLevel.Info);
            if (NeuerEintrag != null) {
                if (!islastone) {
                    XmlNode _unRoot = _tempXML.SelectSingleNode("DB/Geraeteeintraege/Geraete/ECELMKartenEintraege");
                    XmlNode _nohit = _unRoot.SelectSingleNode("descendant::ECELMKartenEintrag[@index='" + NeuerEintrag.Index + "']");
                    if (_nohit != null)
                        _unRoot.RemoveChild(_nohit);
                    else {
                        MessageController.InfoBoxasDialog("Inkonsistente Daten. Eintrag mit FPMTürNr " + NeuerEintrag.Index + "nicht in der XMLDatei gespeichert.");
                    }
                }
            }
            else {
                MessageController.InfoBoxasDialog("Kein Eintrag ausgewählt");
            }
        }
        

        //einzelnen FPMEinträgeModel Eintrag löschen
        public void removeEC_FPMEinträgeModelEintrag(Model.Zutrittskontrolle.FMP.FPMEintragModel NeuerEintrag, bool islastone) {
            // Same pattern for ECFPMFingerEintrag elements under ECFPMFingerEintraege, matched on
            // index.
            LoggingHandler.Instance.WriteToLog(new Log(Globals.START, MethodInfo.GetCurrentMethod(), TypeMessageBox.Info, NeuerEintrag), LogLevel.Info);
            if (NeuerEintrag != null) {
                if (!islastone) {
                    XmlNode _unRoot = _tempXML.SelectSingleNode("DB/Geraeteeintraege/Geraete/ECFPMFingerEintraege");
                    XmlNode _nohit = _unRoot.SelectSingleNode("descendant::ECFPMFingerEintrag[@index='" + NeuerEintrag.Index + "']");
                    if (_nohit != null)
                        _unRoot.RemoveChild(_nohit);
                    else {
                        MessageController.InfoBoxasDialog("Inkonsistente Daten. Eintrag mit FPMTürNr " + NeuerEintrag.Index + "nicht in der XMLDatei gespeichert.");
                    }
                }
            }
            else {
                MessageController.InfoBoxasDialog("Kein Eintrag ausgewählt");
            }
        }

        //einzelnen FPMData-Eintrag löschen
        public void removeEC_FPMDataModelEintrag(Model.Zutrittskontrolle.FMP.FPMFingerDataEintrag NeuerEintrag, bool islastone) {
            // Finger database entries sit directly under DB/FPMFingerDB and are matched on FPMNr
            // instead of index; for FPMTürNr 2 the query is
            // descendant::FPMFingerDBEintrag[@FPMNr='2'].
            LoggingHandler.Instance.WriteToLog(new Log(Globals.START, MethodInfo.GetCurrentMethod(), TypeMessageBox.Info, NeuerEintrag), LogLevel.Info);
            if (NeuerEintrag != null) {
                if (!islastone) {
                    XmlNode _unRoot = _tempXML.SelectSingleNode("DB/FPMFingerDB");
                    XmlNode _nohit = _unRoot.SelectSingleNode("descendant::FPMFingerDBEintrag[@FPMNr='" + NeuerEintrag.FPMTürNr + "']");
                    if (_nohit != null)
                        _unRoot.RemoveChild(_nohit);
                    else {
                        MessageController.InfoBoxasDialog("Inkonsistente Daten. Eintrag mit FPMNr " + NeuerEintrag.FPMTürNr + "nicht in der XMLDatei gespeichert.");
                    }
                }
            }
            else {
                MessageController.InfoBoxasDialog("Kein Eintrag ausgewählt");
            }
        }
        #endregion

        #region Models laden
        //Test: TuerModel
        private Model.Allgemein.TürModel[] Türen;
        public Model.Allgemein.TürModel[] ladeTüren(Globals.XMLTypes fromConfigOrDefault) {
            // Eight fixed slots: a Tuer with id "1" to "8" goes to index 0 to 7, other ids are
            // skipped, and missing ids leave null slots.
            Model.Allgemein.TürModel[] _result = new Model.Allgemein.TürModel[8];
            XMLAccessor _accessor = null;
            _accessor = configOrDefaultAccessor(fromConfigOrDefault);
            XmlNodeList _unRootTür = _accessor.getAllNodesLike("Tuer");
            // Only the first DRMDIM element is used; its anschluss text is parsed into DIMORDRM
            // again for each door.
            XmlNodeList _unRootDRMDIM = _accessor.getAllNodesLike("DRMDIM");
            // Only NullReferenceException is caught, as for a door without id; an anschluss text
            // that is not a DIMORDRM name makes Enum.Parse throw ArgumentException out of the
            // method.
            try {
                foreach (XmlNode childnode in _unRootTür) {
                    if (childnode.Attributes["id"].Value == "1") _result[0] = new Model.Allgemein.TürModel(childnode, (Globals.DIMORDRM)Enum.Parse(typeof(Globals.DIMORDRM), _unRootDRMDIM[0].Attributes["anschluss"].Value));
                    if (childnode.Attributes["id"].Value == "2") _result[1] = new Model.Allgemein.TürModel(childnode, (Globals.DIMORDRM)Enum.Parse(typeof(Globals.DIMORDRM), _unRootDRMDIM[0].Attributes["anschluss"].Value));
                    if (childnode.Attributes["id"].Value == "3") _result[2] = new Model.Allgemein.TürModel(childnode, (Globals.DIMORDRM)Enum.Parse(typeof(Globals.DIMORDRM), _unRootDRMDIM[0].Attributes["anschluss"].Value));
                    if (childnode.Attributes["id"].Value == "4") _result[3] = new Model.Allgemein.TürModel(childnode, (Globals.DIMORDRM)Enum.Parse(typeof(Globals.DIMORDRM), _unRootDRMDIM[0].Attributes["anschluss"].Value));
                    if (childnode.Attributes["id"].Value == "5") _result[4] = new Model.Allgemein.TürModel(childnode, (Globals.DIMORDRM)Enum.Parse(typeof(Globals.DIMORDRM), _unRootDRMDIM[0].Attributes["anschluss"].Value));
                    if (childnode.Attributes["id"].Value == "6") _result[5] = new Model.Allgemein.TürModel(childnode, (Globals.DIMORDRM)Enum.Parse(typeof(Globals.DIMORDRM), _unRootDRMDIM[0].Attributes["anschluss"].Value));
                    if (childnode.Attributes["id"].Value == "7") _result[6] = new Model.Allgemein.TürModel(childnode, (Globals.DIMORDRM)Enum.Parse(typeof(Globals.DIMORDRM), _unRootDRMDIM[0].Attributes["anschluss"].Value));
                    if (childnode.Attributes["id"].Value == "8") _result[7] = new Model.Allgemein.TürModel(childnode, (Globals.DIMORDRM)Enum.Parse(typeof(Globals.DIMORDRM), _unRootDRMDIM[0].Attributes["anschluss"].Value));
                }
                // The array is kept in Türen, but each call reads the document again.
                Türen = _result;
                return _result;
            }
            catch (NullReferenceException ex) {
                if (_unRootTür != null)
                    MessageController.ErrorBox(ViewUIStrings.ProjectManagerErrorXMLLoad + " " + ex.Message + _unRootTür.ToString());
                else
                    MessageController.ErrorBox(ViewUIStrings.ProjectManagerErrorXMLLoad + " " + ex.Message);
                // After the error box the partly filled array is returned, so callers can meet
                // null slots.
                return _result;
            }
        }



        public BindingList<Model.Zutrittskontrolle.EC.ÖffnertasteModel> ladeÖffnertastenIntern(Globals.XMLTypes fromConfigOrDefault) {
            BindingList<Model.Zutrittskontrolle.EC.ÖffnertasteModel> _result = new BindingList<Model.Zutrittskontrolle.EC.ÖffnertasteModel>();
            XMLAccessor _accessor = null;
            // Doors, switch contacts and locks are loaded from the same document first, because
            // each button model is built against those lists.
            _accessor = configOrDefaultAccessor(fromConfigOrDefault);
            Model.Allgemein.TürModel[] _TürModelList = ladeTüren(fromConfigOrDefault);
            BindingList<Model.EC.SchaltkontaktModel> _SchaltkontaktModelListe = ladeSchaltkontakte(fromConfigOrDefault);
            // With tempXML, ladeSchleusen may return its cached list instead of reading the
            // document.
            BindingList<Model.EC.SchleuseModel> _SchleusenModelListe = ladeSchleusen(fromConfigOrDefault);
            XmlNodeList _unRoot = _accessor.getAllNodesLike("OeffnertasteIntern");
            try {
                foreach (XmlNode childnode in _unRoot) {
                    _result.Add(new Model.Zutrittskontrolle.EC.ÖffnertasteModel(childnode, _TürModelList, _SchaltkontaktModelListe, _SchleusenModelListe));
                }
                return _result;
            }
            catch (NullReferenceException ex) {
                if (_unRoot != null)
                    MessageController.ErrorBox(ViewUIStrings.ProjectManagerErrorXMLLoad + " " + ex.Message + _unRoot.ToString());
                else
                    MessageController.ErrorBox(ViewUIStrings.ProjectManagerErrorXMLLoad + " " + ex.Message);
                return _result;
            }
        }

        public BindingList<Model.Zutrittskontrolle.EC.ÖffnertasteModel> ladeÖffnertastenExtern(Globals.XMLTypes fromConfigOrDefault) {
            BindingList<Model.Zutrittskontrolle.EC.ÖffnertasteModel> _result = new BindingList<Model.Zutrittskontrolle.EC.ÖffnertasteModel>();
            XMLAccessor _accessor = null;
            _accessor = configOrDefaultAccessor(fromConfigOrDefault);
            // Same preparation as for the internal buttons: doors, contacts and locks from the
            // same source.
            Model.Allgemein.TürModel[] _TürModelList = ladeTüren(fromConfigOrDefault);
            BindingList<Model.EC.SchaltkontaktModel> _SchaltkontaktModelListe = ladeSchaltkontakte(fromConfigOrDefault);
            BindingList<Model.EC.SchleuseModel> _SchleusenModelListe = ladeSchleusen(fromConfigOrDefault);
            XmlNodeList _unRoot = _accessor.getAllNodesLike("OeffnertasteExtern");

            try {
                foreach (XmlNode childnode in _unRoot) {
                    _result.Add(new Model.Zutrittskontrolle.EC.ÖffnertasteModel(childnode, _TürModelList, _SchaltkontaktModelListe, _SchleusenModelListe));
                }
                // The first external entry's Sperre flag is pushed to GeräteAccessNodeController;
                // with no OeffnertasteExtern element the index throws ArgumentOutOfRangeException,
                // which this catch does not handle.
                GeräteAccessNodeController.Instance.ExterneÖffnerRufEnabled = _result[0].Sperre;
                return _result;
            }
            catch (NullReferenceException ex) {
                if (_unRoot != null)
                    MessageController.ErrorBox(ViewUIStrings.ProjectManagerErrorXMLLoad + " " + ex.Message + _unRoot.ToString());
                else
                    MessageController.ErrorBox(ViewUIStrings.ProjectManagerErrorXMLLoad + " " + ex.Message);
                return _result;
            }
        }

        public Model.Zutrittskontrolle.EC.ÖffnerTasteExtRufModel ladeÖffnertasteRufExternModel(Globals.XMLTypes fromConfigOrDefault) {
            Model.Zutrittskontrolle.EC.ÖffnerTasteExtRufModel _result = new Model.Zutrittskontrolle.EC.ÖffnerTasteExtRufModel();
            XMLAccessor _accessor = null;
            _accessor = configOrDefaultAccessor(fromConfigOrDefault);
            XmlNodeList _unRoot = _accessor.getAllNodesLike("OeffnertastenExternRufBelegung");
            try {
                // Built from the first OeffnertastenExternRufBelegung element; the parameterless
                // model made above is returned if construction throws NullReferenceException.
                _result = new Model.Zutrittskontrolle.EC.ÖffnerTasteExtRufModel(_unRoot[0]);
                return _result;
            }
            catch (NullReferenceException ex) {
                if (_unRoot[0] != null)
                    MessageController.ErrorBox(ViewUIStrings.ProjectManagerErrorXMLLoad + " " + ex.Message + _unRoot[0].ToString());
                else
                    MessageController.ErrorBox(ViewUIStrings.ProjectManagerErrorXMLLoad + " " + ex.Message);
                return _result;
            }
        }



        //Test: SchleuseModel
        private BindingList<Model.EC.SchleuseModel> SchleusenListe;
        public BindingList<Model.EC.SchleuseModel> ladeSchleusen(Globals.XMLTypes fromConfigOrDefault) {
            // Caching rule shared by several lade methods: for tempXML a cached model is reused
            // once built; any other source always rebuilds and overwrites the cache, so a later
            // tempXML call returns the model built from that other document until
            // IsProjectLoaded(false) clears it.
            if (SchleusenListe == null || fromConfigOrDefault != Globals.XMLTypes.tempXML) {
                BindingList<Model.EC.SchleuseModel> _result = new BindingList<Model.EC.SchleuseModel>();
                XMLAccessor _accessor = null;
                _accessor = configOrDefaultAccessor(fromConfigOrDefault);
                XmlNodeList _unRoot = _accessor.getAllNodesLike("Schleuse");
                BindingList<Model.EC.SchaltkontaktModel> _SchaltkontaktModelListe = ladeSchaltkontakte(fromConfigOrDefault);
                try {
                    foreach (XmlNode childnode in _unRoot) {
                        // Locks with id A to D are added in document order; any other id is
                        // ignored.
                        if (childnode.Attributes["id"].Value == "A") _result.Add(new Model.EC.SchleuseModel(childnode, _SchaltkontaktModelListe));
                        if (childnode.Attributes["id"].Value == "B") _result.Add(new Model.EC.SchleuseModel(childnode, _SchaltkontaktModelListe));
                        if (childnode.Attributes["id"].Value == "C") _result.Add(new Model.EC.SchleuseModel(childnode, _SchaltkontaktModelListe));
                        if (childnode.Attributes["id"].Value == "D") _result.Add(new Model.EC.SchleuseModel(childnode, _SchaltkontaktModelListe));
                    }
                    SchleusenListe = _result;
                    return _result;
                }
                catch (NullReferenceException ex) {
                    if (_unRoot != null)
                        MessageController.ErrorBox(ViewUIStrings.ProjectManagerErrorXMLLoad + " " + ex.Message + _unRoot.ToString());
                    else
                        MessageController.ErrorBox(ViewUIStrings.ProjectManagerErrorXMLLoad + " " + ex.Message);
                    return _result;
                }
            }
            else {
                // On the cached path each lock rereads its switch contact names, so renamed
                // contacts show up without rebuilding the list.
                foreach (Model.EC.SchleuseModel _temp in SchleusenListe) {
                    _temp.reloadSKNamen();
                }
                return SchleusenListe;
            }
        }

        //Test: SchaltkontaktModel
        public BindingList<Model.EC.SchaltkontaktModel> ladeSchaltkontakte(Globals.XMLTypes fromConfigOrDefault) {
            // Not cached: each call builds new models. Ids "0" to "8" are accepted in document
            // order, so the contact with id 0 sits wherever its element is; other ids are skipped.
            BindingList<Model.EC.SchaltkontaktModel> _result = new BindingList<Model.EC.SchaltkontaktModel>();
            XMLAccessor _accessor = null;
            _accessor = configOrDefaultAccessor(fromConfigOrDefault);
            XmlNodeList _unRoot = _accessor.getAllNodesLike("Schaltkontakt");
            try {
                foreach (XmlNode childnode in _unRoot) {
                    if (childnode.Attributes["id"].Value == "1") {
                        _result.Add(new Model.EC.SchaltkontaktModel(childnode));
                    }
                    if (childnode.Attributes["id"].Value == "2") {
                        _result.Add(new Model.EC.SchaltkontaktModel(childnode));
                    }
                    if (childnode.Attributes["id"].Value == "3") {
                        _result.Add(new Model.EC.SchaltkontaktModel(childnode));
                    }
                    if (childnode.Attributes["id"].Value == "4") {
                        _result.Add(new Model.EC.SchaltkontaktModel(childnode));
                    }
                    if (childnode.Attributes["id"].Value == "5") {
                        _result.Add(new Model.EC.SchaltkontaktModel(childnode));
                    }
                    if (childnode.Attributes["id"].Value == "6") {
                        _result.Add(new Model.EC.SchaltkontaktModel(childnode));
                    }
                    if (childnode.Attributes["id"].Value == "7") {
                        _result.Add(new Model.EC.SchaltkontaktModel(childnode));
                    }
                    if (childnode.Attributes["id"].Value == "8") {
                        _result.Add(new Model.EC.SchaltkontaktModel(childnode));
                    }
                    if (childnode.Attributes["id"].Value == "0") {
                        _result.Add(new Model.EC.SchaltkontaktModel(childnode));
                    }
                }
                return _result;
            }
            catch (NullReferenceException ex) {
                if (_unRoot != null)
                    MessageController.ErrorBox(ViewUIStrings.ProjectManagerErrorXMLLoad + " " + ex.Message + _unRoot.ToString());
                else
                    MessageController.ErrorBox(ViewUIStrings.ProjectManagerErrorXMLLoad + " " + ex.Message);
                return _result;
            }

        }

        //Test: RCModel
        private BindingList<Model.Allgemein.RCModel> RCListe;
        public BindingList<Model.Allgemein.RCModel> ladeRCs(Globals.XMLTypes fromConfigOrDefault) {
            // Cached for tempXML like ladeSchleusen; every RC element is taken in document order,
            // without any filter on id.
            if (RCListe == null || fromConfigOrDefault != Globals.XMLTypes.tempXML) {
                BindingList<Model.Allgemein.RCModel> _result = new BindingList<Model.Allgemein.RCModel>();
                XMLAccessor _accessor = null;
                _accessor = configOrDefaultAccessor(fromConfigOrDefault);
                XmlNodeList RCList = null;
                try {
                    RCList = _accessor.getAllNodesLike("RC");
                    int i = 0;
                    foreach (XmlNode childnode in RCList) {
                        _result.Add(new Model.Allgemein.RCModel(childnode));
                        i++;
                    }
                    RCListe = _result;
                    return _result;
                }
                catch (NullReferenceException ex) {
                    if (RCList != null)
                        MessageController.ErrorBox(ViewUIStrings.ProjectManagerErrorXMLLoad + " " + ex.Message + RCList.ToString());
                    else
                        MessageController.ErrorBox(ViewUIStrings.ProjectManagerErrorXMLLoad + " " + ex.Message);
                    return _result;
                }
            }
            else
                return RCListe;
        }

        //Test: ECModel
        public Model.Allgemein.ECModel ladeEC(Globals.XMLTypes fromConfigOrDefault) {
            // If construction fails with NullReferenceException the result is null, not an empty
            // model, so callers need a null check.
            Model.Allgemein.ECModel _result = null;
            XMLAccessor _accessor = null;
            _accessor = configOrDefaultAccessor(fromConfigOrDefault);
            XmlNodeList _unRoot = null;
            try {
                _unRoot = _accessor.getAllNodesLike("EC602");
                _result = new Model.Allgemein.ECModel(_unRoot[0]);
                return _result;
            }
            catch (NullReferenceException ex) {
                if (_unRoot[0] != null)
                    MessageController.ErrorBox(ViewUIStrings.ProjectManagerErrorXMLLoad + " " + ex.Message + _unRoot[0].ToString());
                else
                    MessageController.ErrorBox(ViewUIStrings.ProjectManagerErrorXMLLoad + " " + ex.Message);
                return _result;
            }
        }

        //Test: ProjektdatenModel
        public Model.Projektdaten.ProjektdatenModel ladeProjektdaten(Globals.XMLTypes fromConfigOrDefault) {
            Model.Projektdaten.ProjektdatenModel _result = null;
            XMLAccessor _accessor = null;
            _accessor = configOrDefaultAccessor(fromConfigOrDefault);
            XmlNodeList _unRoot = null;
            try {
                // Takes the first Kunde, Ansprechpartner and Projekt elements anywhere in the
                // document and passes them in the order Projekt, Ansprechpartner, Kunde.
                _unRoot = _accessor.getAllNodesLike("Kunde");
                XmlNode _KundeNode = _unRoot[0];
                _unRoot = _accessor.getAllNodesLike("Ansprechpartner");
                XmlNode _ApNode = _unRoot[0];
                _unRoot = _accessor.getAllNodesLike("Projekt");
                XmlNode _ProjektNode = _unRoot[0];
                _result = new Model.Projektdaten.ProjektdatenModel(_ProjektNode, _ApNode, _KundeNode);
                // LoadProjektXMLFile and both save methods take the project name only from a
                // non-null result.
                return _result;
            }
            catch (NullReferenceException ex) {
                if (_unRoot[0] != null)
                    MessageController.ErrorBox(ViewUIStrings.ProjectManagerErrorXMLLoad + " " + ex.Message + _unRoot[0].ToString());
                else
                    MessageController.ErrorBox(ViewUIStrings.ProjectManagerErrorXMLLoad + " " + ex.Message);
                return _result;
            }
        }

        //Test: BIM650Model
        public Model.Allgemein.BIM650Model ladeBIM(Globals.XMLTypes fromConfigOrDefault) {
            // Starts with a parameterless model that is returned if building from the first BIM650
            // element throws NullReferenceException.
            Model.Allgemein.BIM650Model _result = new Model.Allgemein.BIM650Model();
            XMLAccessor _accessor = null;
            _accessor = configOrDefaultAccessor(fromConfigOrDefault);
            XmlNodeList _unRoot = _accessor.getAllNodesLike("BIM650");
            try {
                _result = new Model.Allgemein.BIM650Model(_unRoot[0]);
                return _result;
            }
            catch (NullReferenceException ex) {
                if (_unRoot[0] != null)
                    MessageController.ErrorBox(ViewUIStrings.ProjectManagerErrorXMLLoad + " " + ex.Message + _unRoot[0].ToString());
                else
                    MessageController.ErrorBox(ViewUIStrings.ProjectManagerErrorXMLLoad + " " + ex.Message);
                return _result;
            }
        }

        //Test: SystemSetup
        public Model.Rufkontrolle.SystemSetupModel ladeSystemSetup(Globals.XMLTypes fromConfigOrDefault) {
            // Not cached: ProjectBusSystem and getProjectsCurrentSystemLanguage call this on every
            // read and get a new model each time.
            Model.Rufkontrolle.SystemSetupModel _result = new Model.Rufkontrolle.SystemSetupModel();
            XMLAccessor _accessor = null;
            _accessor = configOrDefaultAccessor(fromConfigOrDefault);
            XmlNodeList _unRoot = _accessor.getAllNodesLike("SystemSetup");
            try {
                _result = new Model.Rufkontrolle.SystemSetupModel(_unRoot[0]);
                return _result;
            }
            catch (NullReferenceException ex) {
                if (_unRoot[0] != null)
                    MessageController.ErrorBox(ViewUIStrings.ProjectManagerErrorXMLLoad + " " + ex.Message + _unRoot[0].ToString());
                else
                    MessageController.ErrorBox(ViewUIStrings.ProjectManagerErrorXMLLoad + " " + ex.Message);
                return _result;
            }
        }

        //Test: DRMSetupModel
        private Model.Rufkontrolle.DRM.DRMSetupModel DRMSetupProject;
        public Model.Rufkontrolle.DRM.DRMSetupModel ladeDRMSetup(Globals.XMLTypes fromConfigOrDefault) {
            // Cached for tempXML; the field is assigned only after the model was built from the
            // first DRMSetup element, so a failed build is retried next time.
            if (DRMSetupProject == null || fromConfigOrDefault != Globals.XMLTypes.tempXML) {
                Model.Rufkontrolle.DRM.DRMSetupModel _result = new Model.Rufkontrolle.DRM.DRMSetupModel();
                XMLAccessor _accessor = null;
                _accessor = configOrDefaultAccessor(fromConfigOrDefault);
                XmlNodeList _unRoot = _accessor.getAllNodesLike("DRMSetup");
                try {
                    _result = new Model.Rufkontrolle.DRM.DRMSetupModel(_unRoot[0]);
                    DRMSetupProject = _result;
                    return _result;
                }
                catch (NullReferenceException ex) {
                    if (_unRoot[0] != null)
                        MessageController.ErrorBox(ViewUIStrings.ProjectManagerErrorXMLLoad + " " + ex.Message + _unRoot[0].ToString());
                    else
                        MessageController.ErrorBox(ViewUIStrings.ProjectManagerErrorXMLLoad + " " + ex.Message);
                    return _result;
                }
            } else return DRMSetupProject;
        }

        //Test: RCDIMSetupModel
        private Model.Rufkontrolle.RCDIM.RCDIMSetupModel RCDIMModelProject;
        public Model.Rufkontrolle.RCDIM.RCDIMSetupModel ladeRCDIMSetup(Globals.XMLTypes fromConfigOrDefault) {
            // Same cache pattern for the first DIMSetup element.
            if (RCDIMModelProject == null || fromConfigOrDefault != Globals.XMLTypes.tempXML) {
                Model.Rufkontrolle.RCDIM.RCDIMSetupModel _result = new Model.Rufkontrolle.RCDIM.RCDIMSetupModel();
                XMLAccessor _accessor = null;
                _accessor = configOrDefaultAccessor(fromConfigOrDefault);
                XmlNodeList _unRoot = _accessor.getAllNodesLike("DIMSetup");
                try {
                    _result = new Model.Rufkontrolle.RCDIM.RCDIMSetupModel(_unRoot[0]);
                    RCDIMModelProject = _result;
                    return _result;
                }
                catch (NullReferenceException ex) {
                    if (_unRoot[0] != null)
                        MessageController.ErrorBox(ViewUIStrings.ProjectManagerErrorXMLLoad + " " + ex.Message + _unRoot[0].ToString());
                    else
                        MessageController.ErrorBox(ViewUIStrings.ProjectManagerErrorXMLLoad + " " + ex.Message);
                    return _result;
                }
            } else return RCDIMModelProject;
        }

        //Test: DRMRuhetextModel
        public Model.Rufkontrolle.DRM.DRMRuhetextModel ladeDRMRuhetext(Globals.XMLTypes fromConfigOrDefault) {
            // Not cached; a new model is built from the first DRMRuhetext element each time, with
            // the empty model as fallback.
            Model.Rufkontrolle.DRM.DRMRuhetextModel _result = new Model.Rufkontrolle.DRM.DRMRuhetextModel();
            XMLAccessor _accessor = null;
            _accessor = configOrDefaultAccessor(fromConfigOrDefault);
            XmlNodeList _unRoot = _accessor.getAllNodesLike("DRMRuhetext");
            try {
                _result = new Model.Rufkontrolle.DRM.DRMRuhetextModel(_unRoot[0]);
                return _result;
            }
            catch (NullReferenceException ex) {
                if (_unRoot[0] != null)
                    MessageController.ErrorBox(ViewUIStrings.ProjectManagerErrorXMLLoad + " " + ex.Message + _unRoot[0].ToString());
                else
                    MessageController.ErrorBox(ViewUIStrings.ProjectManagerErrorXMLLoad + " " + ex.Message);
                return _result;
            }
        }

        //Test: DIMRuheTextModel
        public Model.Rufkontrolle.RCDIM.DIMRuheTextModel ladeDIMRuhetext(Globals.XMLTypes fromConfigOrDefault) {
            // Not cached; a new model is built from the first DIMRuhetext element each time.
            Model.Rufkontrolle.RCDIM.DIMRuheTextModel _result = new Model.Rufkontrolle.RCDIM.DIMRuheTextModel();
            XMLAccessor _accessor = null;
            _accessor = configOrDefaultAccessor(fromConfigOrDefault);
            XmlNodeList _unRoot = _accessor.getAllNodesLike("DIMRuhetext");
            try {
                _result = new Model.Rufkontrolle.RCDIM.DIMRuheTextModel(_unRoot[0]);
                return _result;
            }
            catch (NullReferenceException ex) {
                if (_unRoot[0] != null)
                    MessageController.ErrorBox(ViewUIStrings.ProjectManagerErrorXMLLoad + " " + ex.Message + _unRoot[0].ToString());
                else
                    MessageController.ErrorBox(ViewUIStrings.ProjectManagerErrorXMLLoad + " " + ex.Message);
                return _result;
            }
        }

        //Test: RC_DIM_DRM_COMEinträgeModel
        private Model.Rufkontrolle.RCDIM.RC_DIM_DRM_COMEinträgeModel RCDIMDRMCOMEinträgeModel;
        public Model.Rufkontrolle.RCDIM.RC_DIM_DRM_COMEinträgeModel ladeRC_DIM_DRMCOMEinträge(Globals.XMLTypes fromConfigOrDefault) {
            if (RCDIMDRMCOMEinträgeModel == null || fromConfigOrDefault != Globals.XMLTypes.tempXML) {
                // The cursor is set before the build and released in the finally block, so it is
                // restored on every return and on any exception.
                GlobalHelpers.setMouseCursorForDifferentThread();
                try {
                    Model.Rufkontrolle.RCDIM.RC_DIM_DRM_COMEinträgeModel _result = new Model.Rufkontrolle.RCDIM.RC_DIM_DRM_COMEinträgeModel();
                    XMLAccessor _accessor = null;
                    _accessor = configOrDefaultAccessor(fromConfigOrDefault);
                    XmlNodeList _unRoot = _accessor.getAllNodesLike("DIMDRMCOMEintraege");
                    try {
                        // The model reads the whole first DIMDRMCOMEintraege element; the cache is
                        // set only when that succeeds.
                        _result = new Model.Rufkontrolle.RCDIM.RC_DIM_DRM_COMEinträgeModel(_unRoot[0]);
                        RCDIMDRMCOMEinträgeModel = _result;
                        return _result;
                    }
                    catch (NullReferenceException ex) {
                        if (_unRoot[0] != null)
                            MessageController.ErrorBox(ViewUIStrings.ProjectManagerErrorXMLLoad + " " + ex.Message + _unRoot[0].ToString());
                        else
                            MessageController.ErrorBox(ViewUIStrings.ProjectManagerErrorXMLLoad + " " + ex.Message);
                        return _result;
                    }
                }
                finally {
                    GlobalHelpers.releaseMouseCursorForDifferentThread();
                }
            }
            else return RCDIMDRMCOMEinträgeModel;
        }

        //Test: DIMServiceNamenModel
        public Model.Rufkontrolle.RCDIM.DIMServiceNamenModel ladeDIMServiceNamen(Globals.XMLTypes fromConfigOrDefault) {
            // Not cached, unlike the DIMDRMCOM entries: each call builds a new model from the
            // first ServiceNamen element.
            Model.Rufkontrolle.RCDIM.DIMServiceNamenModel _result = new Model.Rufkontrolle.RCDIM.DIMServiceNamenModel();
            XMLAccessor _accessor = null;
            _accessor = configOrDefaultAccessor(fromConfigOrDefault);
            XmlNodeList _unRoot = _accessor.getAllNodesLike("ServiceNamen");
            try {
                _result = new Model.Rufkontrolle.RCDIM.DIMServiceNamenModel(_unRoot[0]);
                return _result;
            }
            catch (NullReferenceException ex) {
                if (_unRoot[0] != null)
                    MessageController.ErrorBox(ViewUIStrings.ProjectManagerErrorXMLLoad + " " + ex.Message + _unRoot[0].ToString());
                else
                    MessageController.ErrorBox(ViewUIStrings.ProjectManagerErrorXMLLoad + " " + ex.Message);
                return _result;
            }
        }

        //Test: ExpertenEinstellungenModel
        public Model.Rufkontrolle.DRM.ExpertenEinstellungenModel ladeDRMExpertenEinstellungen(Globals.XMLTypes fromConfigOrDefault) {
            // Not cached; built from the first DRMExpertenSetup element.
            Model.Rufkontrolle.DRM.ExpertenEinstellungenModel _result = new Model.Rufkontrolle.DRM.ExpertenEinstellungenModel();
            XMLAccessor _accessor = null;
            _accessor = configOrDefaultAccessor(fromConfigOrDefault);
            XmlNodeList _unRoot = _accessor.getAllNodesLike("DRMExpertenSetup");
            try {
                _result = new Model.Rufkontrolle.DRM.ExpertenEinstellungenModel(_unRoot[0]);
                return _result;
            }
            catch (NullReferenceException ex) {
                if (_unRoot[0] != null)
                    MessageController.ErrorBox(ViewUIStrings.ProjectManagerErrorXMLLoad + " " + ex.Message + _unRoot[0].ToString());
                else
                    MessageController.ErrorBox(ViewUIStrings.ProjectManagerErrorXMLLoad + " " + ex.Message);
                return _result;
            }
        }

        //Test: COMEinträgeModel
        private Model.Zutrittskontrolle.COM.COMEinträgeModel COMEinträgeModel;
        public Model.Zutrittskontrolle.COM.COMEinträgeModel ladeECCOMEinträge(Globals.XMLTypes fromConfigOrDefault) {
            // Cached for tempXML; built from the first ECCOMEintraege element.
            if (COMEinträgeModel == null || fromConfigOrDefault != Globals.XMLTypes.tempXML) {
                Model.Zutrittskontrolle.COM.COMEinträgeModel _result = new Model.Zutrittskontrolle.COM.COMEinträgeModel();
                XMLAccessor _accessor = null;
                _accessor = configOrDefaultAccessor(fromConfigOrDefault);
                XmlNodeList _unRoot = _accessor.getAllNodesLike("ECCOMEintraege");
                try {
                    _result = new Model.Zutrittskontrolle.COM.COMEinträgeModel(_unRoot[0]);
                    COMEinträgeModel = _result;
                    return _result;
                }
                catch (NullReferenceException ex) {
                    if (_unRoot[0] != null)
                        MessageController.ErrorBox(ViewUIStrings.ProjectManagerErrorXMLLoad + " " + ex.Message + _unRoot[0].ToString());
                    else
                        MessageController.ErrorBox(ViewUIStrings.ProjectManagerErrorXMLLoad + " " + ex.Message);
                    return _result;
                }
            }
            else return COMEinträgeModel;
        }

        //Test: ELMKartenEinträgeModel
        private Model.Zutrittskontrolle.ELM.ELMKartenEinträgeModel ELMMEinträgeModel;
        public Model.Zutrittskontrolle.ELM.ELMKartenEinträgeModel ladeELMKartenEinträge(Globals.XMLTypes fromConfigOrDefault) {
            // Cached for tempXML; built from the first ECELMKartenEintraege element.
            if (ELMMEinträgeModel == null || fromConfigOrDefault != Globals.XMLTypes.tempXML) {
                Model.Zutrittskontrolle.ELM.ELMKartenEinträgeModel _result = new Model.Zutrittskontrolle.ELM.ELMKartenEinträgeModel();
                XMLAccessor _accessor = null;
                _accessor = configOrDefaultAccessor(fromConfigOrDefault);
                XmlNodeList _unRoot = _accessor.getAllNodesLike("ECELMKartenEintraege");
                try {
                    _result = new Model.Zutrittskontrolle.ELM.ELMKartenEinträgeModel(_unRoot[0]);
                    ELMMEinträgeModel = _result;
                    return _result;
                }
                catch (NullReferenceException ex) {
                    if (_unRoot[0] != null)
                        MessageController.ErrorBox(ViewUIStrings.ProjectManagerErrorXMLLoad + " " + ex.Message + _unRoot[0].ToString());
                    else
                        MessageController.ErrorBox(ViewUIStrings.ProjectManagerErrorXMLLoad + " " + ex.Message);
                    return _result;
                }
            }
            else return ELMMEinträgeModel;
        }

        //Test: FPMEinträgeModel
        private Model.Zutrittskontrolle.FMP.FPMEinträgeModel FPMEinträgeModelTemp;
        public Model.Zutrittskontrolle.FMP.FPMEinträgeModel ladeFPMFingerEinträge(Globals.XMLTypes fromConfigOrDefault) {
            if (FPMEinträgeModelTemp == null || fromConfigOrDefault != Globals.XMLTypes.tempXML) {
                // The cursor is set and released in the finally block, as in the DIMDRMCOM loader.
                GlobalHelpers.setMouseCursorForDifferentThread();
                try
                {
                    Model.Zutrittskontrolle.FMP.FPMEinträgeModel _result = new Model.Zutrittskontrolle.FMP.FPMEinträgeModel();
                    XMLAccessor _accessor = null;
                    
                    _accessor = configOrDefaultAccessor(fromConfigOrDefault);
                    
                    XmlNodeList _unRoot = _accessor.getAllNodesLike("ECFPMFingerEintraege");
                    try
                    {

                        _result = new Model.Zutrittskontrolle.FMP.FPMEinträgeModel(_unRoot[0]);
                        // Flags are set on all entries before caching, so the cached model and a
                        // fresh build look the same to callers.
                        _result.setFlagsForAllEntries();
                        FPMEinträgeModelTemp = _result;
                        return _result;
                    }
                    catch (NullReferenceException ex)
                    {
                        if (_unRoot[0] != null)
                            MessageController.ErrorBox(ViewUIStrings.ProjectManagerErrorXMLLoad + " " + ex.Message + _unRoot[0].ToString());
                        else
                            MessageController.ErrorBox(ViewUIStrings.ProjectManagerErrorXMLLoad + " " + ex.Message);
                        return _result;
                    }
                }
                finally
                {
                    GlobalHelpers.releaseMouseCursorForDifferentThread();
                }
            }
            else return FPMEinträgeModelTemp;
        }

        //Test: ECSetupModel
        public Model.Zutrittskontrolle.EC.ECSetupModel ladeECSetup(Globals.XMLTypes fromConfigOrDefault) {
            // Not cached; built from the first ECSetup element.
            Model.Zutrittskontrolle.EC.ECSetupModel _result = new Model.Zutrittskontrolle.EC.ECSetupModel();
            XMLAccessor _accessor = null;
            _accessor = configOrDefaultAccessor(fromConfigOrDefault);
            XmlNodeList _unRoot = _accessor.getAllNodesLike("ECSetup");
            try {
                _result = new Model.Zutrittskontrolle.EC.ECSetupModel(_unRoot[0]);
                return _result;
            }
            catch (NullReferenceException ex) {
                if (_unRoot[0] != null)
                    MessageController.ErrorBox(ViewUIStrings.ProjectManagerErrorXMLLoad + " " + ex.Message + _unRoot[0].ToString());
                else
                    MessageController.ErrorBox(ViewUIStrings.ProjectManagerErrorXMLLoad + " " + ex.Message);
                return _result;
            }
        }

        //Test: FPMSetupModel
        private Model.Zutrittskontrolle.FMP.FPMSetupModel FPMSetupModelTemp;
        public Model.Zutrittskontrolle.FMP.FPMSetupModel ladeECFPMSetup(Globals.XMLTypes fromConfigOrDefault) {
            if (FPMSetupModelTemp == null || fromConfigOrDefault != Globals.XMLTypes.tempXML) {
                // The cache is given the empty model before parsing, so if construction throws,
                // later tempXML calls return that empty model instead of reading again.
                FPMSetupModelTemp = new Model.Zutrittskontrolle.FMP.FPMSetupModel();
                XMLAccessor _accessor = null;
                _accessor = configOrDefaultAccessor(fromConfigOrDefault);
                XmlNodeList _unRoot = _accessor.getAllNodesLike("ECFPMSetup");
                try {
                    FPMSetupModelTemp = new Model.Zutrittskontrolle.FMP.FPMSetupModel(_unRoot[0]);
                    return FPMSetupModelTemp;
                }
                catch (NullReferenceException ex) {
                    if (_unRoot[0] != null)
                        MessageController.ErrorBox(ViewUIStrings.ProjectManagerErrorXMLLoad + " " + ex.Message + _unRoot[0].ToString());
                    else
                        MessageController.ErrorBox(ViewUIStrings.ProjectManagerErrorXMLLoad + " " + ex.Message);
                    return FPMSetupModelTemp;
                }
            }
            else return FPMSetupModelTemp;
        }

        public bool ladeFPMSynchroFlagOnly(Globals.XMLTypes fromConfigOrDefault) {
            // Not cached: reads mussFPMSynchor from the first ECFPMSetup element on each call.
            // Boolean.Parse accepts "True" or "false" in any letter case; other text throws
            // FormatException, which this catch does not handle. A missing attribute returns false
            // after the error box.
            Boolean _result = false;
            XMLAccessor _accessor = null;
            _accessor = configOrDefaultAccessor(fromConfigOrDefault);
            XmlNodeList _unRoot = _accessor.getAllNodesLike("ECFPMSetup");
            try {
                _result = Boolean.Parse(_unRoot[0].Attributes["mussFPMSynchor"].Value);
                return _result;
            }
            catch (NullReferenceException ex) {
                if (_unRoot[0] != null)
                    MessageController.ErrorBox(ViewUIStrings.ProjectManagerErrorXMLLoad + " " + ex.Message + _unRoot[0].ToString());
                else
                    MessageController.ErrorBox(ViewUIStrings.ProjectManagerErrorXMLLoad + " " + ex.Message);
                return false;
            }
        }

        private SafeObservableCollection<FPMFingerDataEintrag> FPMDataEinträgeTemp;
        public SafeObservableCollection<FPMFingerDataEintrag> ladeFPMDataConfigurations(Globals.XMLTypes fromConfigOrDefault) {
            if (FPMDataEinträgeTemp == null || fromConfigOrDefault != Globals.XMLTypes.tempXML) {
                GlobalHelpers.setMouseCursorForDifferentThread();
                try
                {
                    // The cache is replaced by a new collection before filling; every
                    // FPMFingerDBEintrag element anywhere in the document becomes one entry.
                    FPMDataEinträgeTemp = new SafeObservableCollection<FPMFingerDataEintrag>();
                    XMLAccessor _accessor = null;
                    _accessor = configOrDefaultAccessor(fromConfigOrDefault);
                    XmlNodeList _unRoot = _accessor.getAllNodesLike("FPMFingerDBEintrag");
                    try
                    {
                        foreach (XmlNode childnode in _unRoot)
                        {
                            FPMDataEinträgeTemp.Add(new FPMFingerDataEintrag(childnode));
                        }
                        return FPMDataEinträgeTemp;
                    }
                    catch (NullReferenceException ex)
                    {
                        // If an element fails, the caller gets a new empty collection while the
                        // cache keeps the entries added so far.
                        if (_unRoot != null)
                            MessageController.ErrorBox(ViewUIStrings.ProjectManagerErrorXMLLoad + " " + ex.Message + _unRoot.ToString());
                        else
                            MessageController.ErrorBox(ViewUIStrings.ProjectManagerErrorXMLLoad + " " + ex.Message);
                        return new SafeObservableCollection<FPMFingerDataEintrag>();
                    }
                }
                finally
                {
                    GlobalHelpers.releaseMouseCursorForDifferentThread();
                }
            } else return FPMDataEinträgeTemp;
        }

        public void isanyRCConnected() {
        }

        public void isanyRECConnected() { 
        
        }
        #endregion

        #region Hilfsmethoden XML & System
        //gibt den type des accessors ab
        private XMLAccessor configOrDefaultAccessor(Globals.XMLTypes configOrDefault) {
            XMLAccessor _accessor;
            // Wraps the chosen document in a new XMLAccessor on each call, through the public
            // properties; any other enum value gives null, and callers that go straight on to
            // getAllNodesLike then throw.
            switch (configOrDefault) {
                case Globals.XMLTypes.tempXML:
                    _accessor = new XMLAccessor(TempXML);
                    return _accessor;
                case Globals.XMLTypes.defaultXML:
                    _accessor = new XMLAccessor(DefaultXML);
                    return _accessor;
                case Globals.XMLTypes.orginalXML:
                    _accessor = new XMLAccessor(OriginalXML);
                    return _accessor;
                default:
                    break;
            }
            return null;
        }

        //Sprache des aktuellen Projekts gibt die systemsprache zurück
        public Globals.SystemSprache getProjectsCurrentSystemLanguage() {
            // Falls back to Deutschland while no project file is marked loaded, including for the
            // default project.
            if (isProjectLoaded) {
                Model.Rufkontrolle.SystemSetupModel system = ladeSystemSetup(Globals.XMLTypes.tempXML);
                return system.Ländereinstellung.SystemSprache;
            }
            else
                return Globals.SystemSprache.Deutschland;
        }

        public Model.LänderVoreinstellungsModel getTallavelSystemLänderEinstellung() {
            ConfigProvider config = ConfigProvider.Instance;
            // The project language is looked up twice, each time from the working copy when a
            // project is loaded, and passed both to the preset lookup and to the model.
            Model.LänderVoreinstellungsModel result = new Model.LänderVoreinstellungsModel(config.getSprachenVoreinstellung(getProjectsCurrentSystemLanguage()), getProjectsCurrentSystemLanguage());
            return result;
        }

        public Model.LänderVoreinstellungsModel getTallavelSystemLänderEinstellung(Globals.SystemSprache systemsprache) {
            ConfigProvider config = ConfigProvider.Instance;
            // None is treated as Deutschland before the preset lookup.
            if (systemsprache.Equals(Globals.SystemSprache.None))
                systemsprache = Globals.SystemSprache.Deutschland;
            Model.LänderVoreinstellungsModel result = new Model.LänderVoreinstellungsModel(config.getSprachenVoreinstellung(systemsprache), systemsprache);
            return result;
        }

        /// <summary>
        /// Compares the attribute text with exact, case-sensitive string equality and writes only
        /// on a difference, then clears _isConfigSaved; stored "True" and value "true" count as a
        /// change. A null node is skipped, a missing attribute throws NullReferenceException.
        /// Returns the node it got.
        /// </summary>
        private XmlNode checkIfHasToSaveMethodAttribute(XmlNode _eintragNode, String templateName, String value) {
            if (_eintragNode != null)
                if (!_eintragNode.Attributes[templateName].Value.Equals(value)) {
                    _eintragNode.Attributes[templateName].Value = value;
                    _isConfigSaved = false;
                    if (Globals.LogHardSave) {
                        StringBuilder stb = new StringBuilder("WERT GESPEICHERT: ");
                        stb.Append(" Node:");
                        stb.Append(_eintragNode.ToString());
                        stb.Append(" Value: {");
                        // Values of attributes named passwort are logged as ***, so this helper
                        // keeps passwords out of the log.
                        stb.Append(templateName == "passwort" ? "***" : value);
                        stb.Append("}");
                        LoggingHandler.Instance.WriteToLog(new Log(stb.ToString(), TypeMessageBox.Info, false));
                    }

                }
            return _eintragNode;
        }

        /// <summary>
        /// Same comparison and write, but _isConfigSaved stays as it is and values are logged
        /// unmasked; used for an entry number reset to the default.
        /// </summary>
        private XmlNode checkIfHasToSaveMethodAttributeNotSaveCheck(XmlNode _eintragNode, String templateName, String value) {
            if (_eintragNode != null)
                if (!_eintragNode.Attributes[templateName].Value.Equals(value)) {
                    _eintragNode.Attributes[templateName].Value = value;
                    if (Globals.LogHardSave) {
                        StringBuilder stb = new StringBuilder("WERT GESPEICHERT NOSave: ");
                        stb.Append(" Node:");
                        stb.Append(_eintragNode.ToString());
                        stb.Append(" Value: {");
                        stb.Append(value);
                        stb.Append("}");
                        LoggingHandler.Instance.WriteToLog(new Log(stb.ToString(), TypeMessageBox.Info, false));
                    }

                }
            return _eintragNode;
        }

        /// <summary>
        /// Works on the first child element named templateName and its InnerText; a missing child
        /// throws NullReferenceException. Setting InnerText replaces that child's content with one
        /// text node.
        /// </summary>
        private XmlNode checkIfHasToSaveMethodInnterText(XmlNode _eintragNode, String templateName, String value) {
            if (_eintragNode != null)
                if (!_eintragNode[templateName].InnerText.Equals(value)) {
                    _eintragNode[templateName].InnerText = value;
                    _isConfigSaved = false;
                    if (Globals.LogHardSave) {
                        StringBuilder stb = new StringBuilder("WERT GESPEICHERT: ");
                        stb.Append(" Node:");
                        stb.Append(_eintragNode.ToString());
                        stb.Append(" Value: {");
                        stb.Append(value);
                        stb.Append("}");
                        LoggingHandler.Instance.WriteToLog(new Log(stb.ToString(), TypeMessageBox.Info, false));
                    }
                }
            return _eintragNode;
        }

        //validateXmlAgainstSchema TempXML
        private void validateTempXML() {
            // Checks the working copy against the same schema path LoadProjektXMLFile uses to
            // accept a file.
            GlobalHelpers.validateXmlAgainstSchema(_tempXML, XMLSchemaPath);
        }
        #endregion

    }
}
