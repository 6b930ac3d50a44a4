using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using System.Threading;

using ZalnoZo.Data;
using static ZalnoZo.Data.Globals;
using ZalnoZo.DataAccess;
using ZalnoZo.Model.Allgemein;
using ZalnoZo.Model.EC;
using ZalnoZo.Model.Zutrittskontrolle.FMP;
using ZalnoZo.Controller;
using ZalnoZo.Helpers;
using ZalnoZo.Resources;




namespace ZalnoZo.ViewModel.Actionwindows.ECEinlesen.FPM
{
    /// <summary>
    /// Diese Klasse ist das VierwModel, um die Finger für die FPM einzulesen
    /// </summary>
    public class LeseFingerDialogViewModel: WorkspaceViewModel
    {
        #region fileds

        /// <summary>
        /// Hilfeswert um zu steuern ob ein Reset am ende des einlesens ausgelöst werden muss
        /// </summary>
        private bool needFPMReste;



        /// <summary>
        /// Aktion welche die folge aktion (hardreset des vabus) steuert.
        /// </summary>
        private bool fpmResetNeeded;

        /// <summary>
        /// Command zum Starten des Einlesens
        /// </summary>
        private CommandViewModel starteEinlesen;

        /// <summary>
        /// Command zum Beenden des Einlesens
        /// </summary>
        private CommandViewModel beendeEinlesen;


        /// <summary>
        /// Das ziel FPM
        /// </summary>
        private FPMGeräte selectedFPM;

        private bool _isFPM1Connected;
        private bool _isFPM2Connected;
        private bool _isFPM3Connected;
        private bool _isFPM4Connected;
        private bool _isFPM5Connected;
        private bool _isFPM6Connected;
        private bool _isFPM7Connected;
        private bool _isFPM8Connected;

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
        /// Gibt an ob gerade eingelesen wird
        /// </summary>
        private bool isInReadMode;

        /// <summary>
        /// Die beim Start gefundenen FPM Kennungen
        /// </summary>
        private int[] fpmIds;

        #endregion

        #region Declarations

        //Alle notwendigen Manager
        /// <summary>
        /// Übergreifendes Objekt, welches alle notwendigen Maanager belinhaltet
        /// </summary>
        private XMLProjectdataManager _projectManager = XMLProjectdataManager.Instance;
        /// <summary>
        /// Controller für Comamnd Controller
        /// </summary>
        private CommandController _commandcontroller = CommandController.Instance;
        /// <summary>
        /// Für den Zugriff auf Konfigurationsverwaltung
        /// </summary>
        private ConfigProvider _myConfigProvider = ConfigProvider.Instance;

        /// <summary>
        /// ID für den nächsten finger
        /// </summary>
        private int nextFingerNumerForNextFinger = -1;

        /// <summary>
        /// Alle FPM Einträge
        /// </summary>
        private FPMEinträgeModel _alleEinträgeModel = new FPMEinträgeModel(Geräteanschlüsse.RCDRM);

        /// <summary>
        /// Text des Ausgabefensters
        /// </summary>
        private string textOutPut = "";

        /// <summary>
        /// Gibt an ob immer ein neuer Finger hinzugefügt wird
        /// </summary>
        private bool _AddAlwaysNewFingerIsChecked = true;

        #endregion



         /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="einträgemodel">FPm Einträge</param>
        public LeseFingerDialogViewModel(ref FPMEinträgeModel einträgemodel)
        {
            //Wenn es ein neues Projekt ist, dann müssen die adressen aus ec gelesen werden
            Boolean awdefaultnenwproject = _projectManager.IsStillDefaultProject;
            // The EC addresses are read only for a still-default project that has no entries yet,
            // so existing entries are never mixed with freshly read addresses.
            int idwe = einträgemodel.getNumerOfEnties();
            if(awdefaultnenwproject == true && idwe == 0) 
            {
                //Dann die Adressen lesen
                VABusController.Instance.LeseEC();
            }

            //Beim starten des VAbus wird nach allen FPm gesucht
            this.fpmIds = VABusController.Instance.sucheFPM();
            GeräteAccessNodeController.Instance.updateAnschlussController();
            ViewModelUpdateController.Instance.updateFullTreeViewandSetToIndexAgain();
            //Die einträge liegen initial schon vor
            this.AlleEinträgeModel = einträgemodel;

                //Commands initialisieren
                this.InitializeCommands();

                //Schaltkontakt-Model und Schleise Model holen
                TürModel[] templateTüren = _projectManager.ladeTüren(XMLTypes.tempXML);
                // The template holds at least eight doors, eight switch contacts and four locks,
                // read by fixed index; fewer entries throw while the dialog is being built.
                _isFPM1Connected = templateTüren[0].IsFPMEnabled;
                _isFPM2Connected = templateTüren[1].IsFPMEnabled;
                _isFPM3Connected = templateTüren[2].IsFPMEnabled;
                _isFPM4Connected = templateTüren[3].IsFPMEnabled;
                _isFPM5Connected = templateTüren[4].IsFPMEnabled;
                _isFPM6Connected = templateTüren[5].IsFPMEnabled;
                _isFPM7Connected = templateTüren[6].IsFPMEnabled;
                _isFPM8Connected = templateTüren[7].IsFPMEnabled;

                BindingList<SchleuseModel> templateSchleuse = _projectManager.ladeSchleusen(XMLTypes.tempXML);
                BindingList<SchaltkontaktModel> templateSchaltkontakte = _projectManager.ladeSchaltkontakte(XMLTypes.tempXML);
                SK1Enable = templateSchaltkontakte[0].isAktivForFPM();
                SK2Enable = templateSchaltkontakte[1].isAktivForFPM();
                SK3Enable = templateSchaltkontakte[2].isAktivForFPM();
                SK4Enable = templateSchaltkontakte[3].isAktivForFPM();
                SK5Enable = templateSchaltkontakte[4].isAktivForFPM();
                SK6Enable = templateSchaltkontakte[5].isAktivForFPM();
                SK7Enable = templateSchaltkontakte[6].isAktivForFPM();
                SK8Enable = templateSchaltkontakte[7].isAktivForFPM();
                SchleuseAEnable = templateSchleuse[0].isAktivForFPM();
                SchleuseBEnable = templateSchleuse[1].isAktivForFPM();
                SchleuseCEnable = templateSchleuse[2].isAktivForFPM();
                SchleuseDEnable = templateSchleuse[3].isAktivForFPM();
              
            //Wenn die Synchro benötigt wird, dann wird das mitgetielt.
            if (_projectManager.MussFPMSynchoronisieren)
            {
                addLineToTextOutput(Informessages.FPMSynchroInfoNachrichtOhneFrage);
                

            }

            // Nur bei neuen Installationen ohne vorhandene FPM Einträge
            if (VABusController.Instance.DisplayEcFpmSynchroWarning)
            {
                MessageController.WarnBox(Informessages.VABUSDefaultIndexNumer);

            }
  
        }

        #region Properties

        /// <summary>
        /// Command zum Starten des Einlesens
        /// </summary>
        public CommandViewModel StarteEinlesen
        {
            get { return starteEinlesen; }
            set { starteEinlesen = value; }
        }

        /// <summary>
        /// Command zum Beenden des Einlesens
        /// </summary>
        public CommandViewModel BeendeEinlesen
        {
            get { return beendeEinlesen; }
            set { beendeEinlesen = value; }
        }

        /// <summary>
        /// Alle FPM Einträge
        /// </summary>
        public FPMEinträgeModel AlleEinträgeModel
        {
            get { return _alleEinträgeModel; }
            set
            {
                _alleEinträgeModel = value;
                OnPropertyChanged("AlleEinträgeModel");
            }
        }

        /// <summary>
        /// Text des Ausgabefensters
        /// </summary>
        public string TextOutPut
        {
            get { return textOutPut; }
            set
            {
                textOutPut = value;
                OnPropertyChanged("TextOutPut");
            }
        }

        /// <summary>
        /// Hängt eine Zeile an den Text des Ausgabefensters an
        /// </summary>
        public string TextOutPut_AddeLine
        {
            get { return textOutPut; }
            set
            {
                // Appending is marshalled to the UI thread because bus events call this; Send
                // priority keeps the lines in order. The getter returns the text without the
                // pending line.
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    this.textOutPut = this.textOutPut + value + Environment.NewLine;
                    OnPropertyChanged("TextOutPut");
                }), System.Windows.Threading.DispatcherPriority.Send);
            }
        }

        /// <summary>
        /// Gibt an ob immer ein neuer Finger hinzugefügt wird
        /// </summary>
        public bool AddAlwaysNewFingerIsChecked
        {
            get { return _AddAlwaysNewFingerIsChecked; }
            set
            {
                _AddAlwaysNewFingerIsChecked = value;
                OnPropertyChanged("AddAlwaysNewFingerIsChecked");
            }
        }

        /// <summary>
        /// Gibt an ob gerade eingelesen wird
        /// </summary>
        public bool IsInReadMode
        {
            get { return isInReadMode; }
            set
            {
                isInReadMode = value;
                // Log every change of read mode and also update the button-enabled property, which
                // is derived from it.
                LoggingHandler.Instance.WriteToLog(new Controller.Log("IsInReadMode" + Globals.SETTO + value.ToString(), TypeMessageBox.Info), LogLevel.Info);
                OnPropertyChanged("IsInReadMode");
                OnPropertyChanged("EnableButtonsInWhileNotRead");
            }
        }

        /// <summary>
        /// Buttons sind nur aktiv, wenn nicht eingelesen wird
        /// </summary>
        public bool EnableButtonsInWhileNotRead
        {
            get { return !IsInReadMode; }
        }

        /// <summary>
        /// Gibt an ob ein Reset des FPM ausgelöst wurde
        /// </summary>
        public bool FPMResetTriggered
        {
            get { return fpmResetNeeded; }
        }

        /// <summary>
        /// Der ausgewählte FPM
        /// </summary>
        public FPMGeräte SelectedFPM
        {
            get { return selectedFPM; }
            set
            {
                selectedFPM = value;
                OnPropertyChanged("SelectedFPM");
            }
        }

        public bool IsFPM1Connected
        {
            get { return _isFPM1Connected; }
            set
            {
                _isFPM1Connected = value;
                OnPropertyChanged("IsFPM1Connected");
            }
        }

        public bool IsFPM2Connected
        {
            get { return _isFPM2Connected; }
            set
            {
                _isFPM2Connected = value;
                OnPropertyChanged("IsFPM2Connected");
            }
        }

        public bool IsFPM3Connected
        {
            get { return _isFPM3Connected; }
            set
            {
                _isFPM3Connected = value;
                OnPropertyChanged("IsFPM3Connected");
            }
        }

        public bool IsFPM4Connected
        {
            get { return _isFPM4Connected; }
            set
            {
                _isFPM4Connected = value;
                OnPropertyChanged("IsFPM4Connected");
            }
        }

        public bool IsFPM5Connected
        {
            get { return _isFPM5Connected; }
            set
            {
                _isFPM5Connected = value;
                OnPropertyChanged("IsFPM5Connected");
            }
        }

        public bool IsFPM6Connected
        {
            get { return _isFPM6Connected; }
            set
            {
                _isFPM6Connected = value;
                OnPropertyChanged("IsFPM6Connected");
            }
        }

        public bool IsFPM7Connected
        {
            get { return _isFPM7Connected; }
            set
            {
                _isFPM7Connected = value;
                OnPropertyChanged("IsFPM7Connected");
            }
        }

        public bool IsFPM8Connected
        {
            get { return _isFPM8Connected; }
            set
            {
                _isFPM8Connected = value;
                OnPropertyChanged("IsFPM8Connected");
            }
        }

        public bool SK1Enable
        {
            get { return _SK1Enable; }
            set
            {
                _SK1Enable = value;
                OnPropertyChanged("SK1Enable");
            }
        }

        public bool SK2Enable
        {
            get { return _SK2Enable; }
            set
            {
                _SK2Enable = value;
                OnPropertyChanged("SK2Enable");
            }
        }

        public bool SK3Enable
        {
            get { return _SK3Enable; }
            set
            {
                _SK3Enable = value;
                OnPropertyChanged("SK3Enable");
            }
        }

        public bool SK4Enable
        {
            get { return _SK4Enable; }
            set
            {
                _SK4Enable = value;
                OnPropertyChanged("SK4Enable");
            }
        }

        public bool SK5Enable
        {
            get { return _SK5Enable; }
            set
            {
                _SK5Enable = value;
                OnPropertyChanged("SK5Enable");
            }
        }

        public bool SK6Enable
        {
            get { return _SK6Enable; }
            set
            {
                _SK6Enable = value;
                OnPropertyChanged("SK6Enable");
            }
        }

        public bool SK7Enable
        {
            get { return _SK7Enable; }
            set
            {
                _SK7Enable = value;
                OnPropertyChanged("SK7Enable");
            }
        }

        public bool SK8Enable
        {
            get { return _SK8Enable; }
            set
            {
                _SK8Enable = value;
                OnPropertyChanged("SK8Enable");
            }
        }

        public bool SchleuseAEnable
        {
            get { return _SchleuseAEnable; }
            set
            {
                _SchleuseAEnable = value;
                OnPropertyChanged("SchleuseAEnable");
            }
        }

        public bool SchleuseBEnable
        {
            get { return _SchleuseBEnable; }
            set
            {
                _SchleuseBEnable = value;
                OnPropertyChanged("SchleuseBEnable");
            }
        }

        public bool SchleuseCEnable
        {
            get { return _SchleuseCEnable; }
            set
            {
                _SchleuseCEnable = value;
                OnPropertyChanged("SchleuseCEnable");
            }
        }

        public bool SchleuseDEnable
        {
            get { return _SchleuseDEnable; }
            set
            {
                _SchleuseDEnable = value;
                OnPropertyChanged("SchleuseDEnable");
            }
        }

        #endregion



         /// <summary>
        /// Initialisiert alle Comands.
        /// </summary>
        private void InitializeCommands()
        {
            this.BeendeEinlesen = new CommandViewModel
            (
                "beendeEinlesen",
                new RelayCommand(param => this.beendeEinlesenMethod(), (param) => this.checkEndParamEnable())
            );

            this.StarteEinlesen = new CommandViewModel
            (
                "startenEinlesen",
                new RelayCommand(param => this.starteEinlesenMethod(), (param) => this.checkStartParamEnable())
            );

            // No reset is pending when the dialog opens; only a telegram reporting a stored
            // template sets the flag.
            this.needFPMReste = false;
   
        }

        /// <summary>
        /// Methode ob Start aktiv ist.
        /// </summary>
        /// <returns>ture wenn aktiv</returns>
        private bool checkStartParamEnable()
        {

            //Prüfen mit status in tab lese umgebung setzen
            return VABusController.Instance.IstVerbunden && !this.IsInReadMode && CeckIFSelectedISConnected()
                && this.AlleEinträgeModel.getNumerOfEnties() < Globals.KMaxFPMFinger;
        }

        /// <summary>
        /// Methode ob Ende dash Einlesens aktiv ist.
        /// </summary>
        /// <returns>ture wenn aktiv</returns>
        private bool checkEndParamEnable()
        {
            //Prüfen mit status in tab lese umgebung setzen
            return VABusController.Instance.IstVerbunden && this.IsInReadMode;
        }

        /// <summary>
        /// beendet das einlesen der Finger in die FPMs
        /// </summary>
        private void beendeEinlesenMethod()
        {
            
             //verhindert das die FPM überschrieben werden und die Adresse immer auf 192 gesetzt wird.
            if (needFPMReste == true)
            {
                // Copied before the flag is cleared below, so FPMResetTriggered still reports the
                // reset to the caller after this method has run.
                fpmResetNeeded = true;
            }
         

            try
            {
                GlobalHelpers.setCurrentThreadPriorityFormSettings(BRIVOTO64LifeCircleManager.Instance.BGThreadHighPrior);


                if (this.IsInReadMode)
                {

                    // Unsubscribed before the helper as well, so a selection change during
                    // shutdown cannot send a new finger number to the reader.
                    this.AlleEinträgeModel.SelectionChanged -= triggerFingerNumerUpdate;

                    try
                    {

                        endFingereinlesenHelper();


                        if (needFPMReste == true)
                        {
                            //Fingerlesen muss nochmals gespeichtert werden
                            addLineToTextOutput(Informessages.VABUSOutPutTextFPMLesen);
                            // Templates enrolled in this session are read back into the project
                            // before the reader is reset, so the reset cannot discard them.
                            VABusController.Instance.leseFPM(this.selectedFPM);
                            if (VABusController.Instance.FpmWasReadForNextStep == false)
                            {
                                MessageController.WarnBox(Informessages.VABUSOutPutTextFPMFehler);
                                

                            }
                            VABusController.Instance.FpmWasReadForNextStep = false;

                        }




                        // Event-Modus deaktivieren mit ausKonfigUndErsteAdresseSetzen1
                        addLineToTextOutput(Informessages.VABUSOutPutTextEinlesenEndInit);



                        // ausConfigBenendenModusSetzen returns InConfigModus, so false means the
                        // devices left config mode. When leaving fails, the code logs "stop",
                        // switches event mode back on and returns, before IsInReadMode is cleared
                        // and before the reset is sent.
                        if (!VABusController.Instance.BusConnector.ausConfigBenendenModusSetzen())
                        {
                            addLineToTextOutput(Informessages.VABUSOutPutTextGeräteAusKonfig);

                        }
                        else
                        {
                            addLineToTextOutput(Informessages.VABUSOutPutTextEinlesenEndInitStop);
                            this.setInEvetnmode();
                            return;

                        }

                        if (needFPMReste == true)
                        {
                            if (!VABusController.Instance.BusConnector.sendeResetBefehlAnGerät_WithoutCustomException((byte)this.selectedFPMAdress(), false, false))
                            {
                                addLineToTextOutput(Informessages.VABUSOutPutTextEinlesenEndInitStop);
                                this.setInEvetnmode();
                                return;
                            }


                            addLineToTextOutput(Informessages.OutPutTextFPMResetInfo);
                            needFPMReste = false;

                        }





                        addLineToTextOutput(Informessages.VABUSOutPutTextEventModeDeak);
                        this.IsInReadMode = false;





                        addLineToTextOutput(Informessages.VABUSOutPutTextEinlesenEnd);
                        ViewModelUpdateController.Instance.updateSiteCommendsInToolbar();



                    }
                    catch (Exception)
                    {
                        // Any failure still leaves read mode so the start button becomes available
                        // again; the exception is discarded.
                        IsInReadMode = false;


                    }




                }
                else
                {


                    // Not in read mode: config mode is only left and a pending reset is only sent
                    // when the bus is connected. The handlers are detached in every case.
                    if (VABusController.Instance.IstVerbunden)
                    {




                        if (VABusController.Instance.BusConnector.InConfigModus)
                        {
                            VABusController.Instance.BusConnector.ausConfigBenendenModusSetzen();

                        }

                        if (needFPMReste == true)
                        {
                            VABusController.Instance.BusConnector.sendeResetBefehlAnGerät_WithoutCustomException((byte)this.selectedFPMAdress(), false, false);


                            MessageController.InfoBox(Informessages.OutPutTextFPMResetInfo);
                            needFPMReste = false;
                        }





                    }


                    endFingereinlesenHelper();



                    //Commands resetten
                    ViewModelUpdateController.Instance.updateSiteCommendsInToolbar();

                }
                // Runs after both paths, but it is skipped when the try block throws outside the
                // inner catch.
                XMLProjectdataManager.Instance.ValidateFPMIds();
            }
            finally
            {
                // The sync notice is repeated on every exit, and the thread priority is always
                // returned to normal.
                if (_projectManager.MussFPMSynchoronisieren)
                {
                    addLineToTextOutput(Informessages.FPMSynchroInfoNachrichtOhneFrage);
                
                }
                GlobalHelpers.setCurrentThreadPriorityFormSettings(BGThreadPriority.Normal);

            }
          
        }

        /// <summary>
        /// Hilfsmetode, um das ende einzulesen initialisieren
        /// </summary>
        private void endFingereinlesenHelper()
        {
            //Adresse droppen
            VABusController.Instance.BusConnector.VabusWrapperTL.VabusAL1.ReceiveTelegramme -= BusObject_TeleReceived_FingerEinleseTelegramm;

            // Event mode is switched off after the handler is detached, so no late telegram
            // reaches this dialog.
            VABusController.Instance.BusConnector.VabusWrapperTL.VabusAL1.UseEventMode = false;

            //EventHandler wieder dropen
            this.AlleEinträgeModel.SelectionChanged -= triggerFingerNumerUpdate;
        }

        //Starten des Einlese Prozesses

        private void starteEinlesenMethod()
        {
            // Set once the reader identity has been checked in the branch for a non-master reader,
            // so step 0.3 does not query it a second time.
            bool isproperitenwonicemetwo = false;

            try
            {

                GlobalHelpers.setCurrentThreadPriorityFormSettings(BRIVOTO64LifeCircleManager.Instance.BGThreadHighPrior);



                addLineToTextOutput(Informessages.VABUSOutPutTextEinlesenStart);


               // ----------------------------------------------------------------------
               //0. Schritt: Vorhandene Finger im FPM prüfen
                FPMFingerDataEintrag defaultfpm = XMLProjectdataManager.Instance.ladeECFPMSetup(XMLTypes.tempXML).getMasterFPMID();
                // Without a master reader in the project, the selected reader's templates are read
                // and become the master. If the project has not been read from a reader yet, that
                // read happens first as well.
                if (defaultfpm != null)
                {
                    //FPM lesen, wenn der FPM noch nicht im Projekt vorhanden ist
                    if (!XMLProjectdataManager.Instance.ladeECFPMSetup(XMLTypes.tempXML).FPMForProjectReadYet)
                    {
                        addLineToTextOutput(Informessages.VABUSOutPutTextFPMNeuEinlesen);
                        VABusController.Instance.leseFPM(this.selectedFPM);
                        if (VABusController.Instance.FpmWasReadForNextStep == false)
                        {
                            
                            beendenVonLeseInitialisierung(Informessages.VABUSOutPutTextFPMNoSynch);
                    
                            return;
                        }
                        VABusController.Instance.FpmWasReadForNextStep = false;

                      

                    }   else 
                    {
                        //Nur wenn ein anderer als der Master FPM ausgewählt ist, wird dieser geprüft.
                        if (defaultfpm.FPMTürNr != (int)SelectedFPM + 1)
                        {

                            if (!VABusController.Instance.readFPMKennungAndCheckIfItIsMasterFPM_OHNEBG(SelectedFPM, FPMKennzifferLeseArt.fingerEinlesen, false))
                            {
                                addLineToTextOutput(Informessages.VABUSOutPutTextEinlesenStart_Stop);
                                return;
                            }
                            isproperitenwonicemetwo = true;

                            // Auf gleiche FPm Id im Master Device im ausgewählten FPM prüfen
                            addLineToTextOutput(Informessages.VABUSOutPutTextFPMCRC32Abgleich);
                            // A checksum mismatch here means the reader comes from another
                            // project; it is reread instead of aborting, and the checksum is
                            // compared again in step 0.2.
                            if (!VABusController.Instance.ermittleCRC32UndVergleicheMitMasterFPM_OhneBG(this.selectedFPM))
                            {

                                //Wenn der Master FPM nicht aus demselben Projekt stammt, dann wird der Master FPM direkt erstetzt;
                                addLineToTextOutput(Informessages.VABUSOutPutTextFPMNeuEinlesen);
                                VABusController.Instance.leseFPM(this.selectedFPM);
                                if (VABusController.Instance.FpmWasReadForNextStep == false)
                                {
                                    beendenVonLeseInitialisierung(Informessages.VABUSOutPutTextFPMNoSynch);
                                    return;
                                }
                                VABusController.Instance.FpmWasReadForNextStep = false;
                                
                            }

                        }
                        
                    }

                }
                else
                {
                    //Wenn im Projekt kein FPM Master vorhanden ist, dann wird dieser aus dem aktuellen FPM gelesen
                    //und als MasterFPM gespreichert.
                    if (defaultfpm == null)
                    {
                        addLineToTextOutput(Informessages.VABUSOutPutTextFPMNeuEinlesen);
                        VABusController.Instance.leseFPM(this.selectedFPM);
                        if (VABusController.Instance.FpmWasReadForNextStep == false)
                        {
                            
                            beendenVonLeseInitialisierung(Informessages.VABUSOutPutTextFPMNoSynch);
                            return;
                        }
                        VABusController.Instance.FpmWasReadForNextStep = false;
                       
                    }
                   
                }
               
                 //0.2 Schritt:Abgleich CRC32
                addLineToTextOutput(Informessages.VABUSOutPutTextFPMCRC32Abgleich);
                // A second mismatch after any reread aborts the start; the comparison call has
                // already written the detail message.
                bool okbal = VABusController.Instance.ermittleCRC32UndVergleicheMitMasterFPM_OhneBG(this.selectedFPM);
                //Wenn rückgabe false ist, dann steht die Meldung schon drinn
                if (!okbal)
                {
                    beendenVonLeseInitialisierung(Informessages.VABUSFPMUC12);
                    return;
                }
               

                //0.3 Schritt: FPM prüfen ob es der Richtige ist.
                if (isproperitenwonicemetwo == false) {
                    if (!VABusController.Instance.readFPMKennungAndCheckIfItIsMasterFPM_OHNEBG(SelectedFPM, FPMKennzifferLeseArt.fingerEinlesen, false))
                    {
                        addLineToTextOutput(Informessages.VABUSOutPutTextEinlesenStart_Stop);
                        return;

                    }
                }

                //Projekt nr und die gelesene FPM Nr prüfen.
                if (!VerifyFPMIds())
                {
                    // Kennziffer im Projekt falsch - Einleseversuch abbrechen
                    addLineToTextOutput(Informessages.VABUSOutFPMKennzifferProjectDeviceDifferent);
                    addLineToTextOutput(Informessages.VABUSOutPutTextEinlesenStart_Stop);
                    return;
                }

                //0.4 Schritt: Alle Finger (Templates) dieses netzGeräts im FPM löschen
                if (!VABusController.Instance.löscheFingerTemplatesFromFPMundSynMitList_OhneBG(this.selectedFPM))
                {
                    beendenVonLeseInitialisierung(Informessages.VABUSOutPutTextFPMFingerLöschenFehler);

                    return;
                }

                // 0.5 Schritt: FPM Config-Modus aktivieren
                addLineToTextOutput(Informessages.VABUSOutPutTextAllDeviceKonf);
               
                // All devices go into config mode first, then the selected reader is taken out of
                // it. Every failure from here on has to leave config mode again, or the bus stays
                // blocked.
                VABusController.Instance.BusConnector.inConfigModusSetzen(false);

                //ZusatzInfo: Wenn der FPM im Konfigurationsmodus ist, dürfen nur die Telegramm-Typen 7, 8, 247 und 241 an den FPM gesendet werden.
                //Alle anderen Telegramme werden ignoriert
   
               
          

                // 0.6 Schritt: FPM im Config-Modus vorbereiten
                addLineToTextOutput(Informessages.VABUSOutPutTextDevicePrepare);
                if (!this.setzteFPMAusKonfModus())
                {
                    // Kein Bestätigungstelegramm vom FPM!
                    addLineToTextOutput(Informessages.VABUSOutPutTextNichtBereit);
                    if (VABusController.Instance.BusConnector.ausConfigBenendenModusSetzen())
                    {
                        addLineToTextOutput(Informessages.VABUSOutPutTextGeräteAusKonfig);
                       
                    }
                    addLineToTextOutput(Informessages.VABUSOutPutTextEinlesenStart_Stop);
                    return;

                }

                // 0.7 Schritt: Gelöschte Templates aus dem FPM entfernen
                addLineToTextOutput(Informessages.VABUSOutPutTextEinlesenKompprimierenFPMDB);
                if (!VABusController.Instance.komprimiereFPMDatenBank_OhneBG(this.selectedFPMAdress()))
                {
                    // Kompromiere-Befehl wurde vom FPM nicht bestätigt!
                    addLineToTextOutput(Informessages.VABUSOutPutTextNichtBereit);
                    if (VABusController.Instance.BusConnector.ausConfigBenendenModusSetzen())
                    {
                        addLineToTextOutput(Informessages.VABUSOutPutTextGeräteAusKonfig);
                        
                    }
                   

                   
                    addLineToTextOutput(Informessages.VABUSOutPutTextEinlesenStart_Stop);
                    return;

                }
              
                //0.7 Schritt: Event-Modus aktivieren
                setInEvetnmode();
                this.IsInReadMode = true;

                // Hole letzten freien Eintrag aus der Datenbank im FPM und reserviere ihn
                this.getIDForFingerToRead();
                addLineToTextOutput(Informessages.VABUSOutPutTextDeviceReady);

            }
            finally
            {       
                GlobalHelpers.setCurrentThreadPriorityFormSettings(BGThreadPriority.Normal);

            }
      

        }


        /// <summary>
        /// Setzt den Busanschluss "in den Event Mode".
        /// </summary>
        private void setInEvetnmode()
        {
            // Event-Modus des Busanschlusses aktivieren
            VABusController.Instance.BusConnector.VabusWrapperTL.VabusAL1.UseEventMode = true;

            // Nun sollten keine Rückmeldungstelegramme vom FPM oder EC mehr kommen, da diese per Event empfangen werden sollten!
            VABusController.Instance.BusConnector.VabusWrapperTL.VabusAL1.PCAnswerMode = true;

            addLineToTextOutput(Informessages.VABUSOutPutTextEventModeAkiv);


            // Event-Methode wird bei Tastendruck am FPM oder EC aufgerufen
            VABusController.Instance.BusConnector.VabusWrapperTL.VabusAL1.ReceiveTelegramme += BusObject_TeleReceived_FingerEinleseTelegramm;

           //Handler für die Auswahländerung anmelden
            this.AlleEinträgeModel.SelectionChanged += triggerFingerNumerUpdate;
           

        }


        /// <summary>
        /// Methode, welche ausgeführt wird, wenn das Initialisiert scheitern sollte.
        /// </summary>
        /// <param name="infomeldung">übergibt die Fehlermedlung, die daraufhin ausgegeben wird</param>
        private void beendenVonLeseInitialisierung(String infomeldung)
        {
            addLineToTextOutput(infomeldung);
            addLineToTextOutput(Informessages.VABUSOutPutTextEinlesenStart_Stop);
            // Always leaves config mode, even when the failure happened before config mode was
            // entered.
            VABusController.Instance.BusConnector.ausConfigBenendenModusSetzen();



        }
        
      


        //There are some helper methods

        /// <summary>
        /// Sendet die nächste gültige Finger ID!
        /// </summary>
        public void sendFPMMessageWhatFingerNummberIsNext()
        {
        }
        /// <summary>
        /// Fügt eine Zeile zum Outputtext hinzu
        /// </summary>
        /// <param name="line">Hinzuzufügende Zeile</param>
        public void addLineToTextOutput(String line)
        {


       
             LoggingHandler.Instance.WriteToLog(new Controller.Log("Text zu FPM-Outputtext hinzugefügt: " + line, TypeMessageBox.Info), LogLevel.Info);

             TextOutPut_AddeLine = line;

        }

        /// <summary>
        /// Löscht den Outputtext
        /// </summary>
        public void clearTextOutput()
        {
             LoggingHandler.Instance.WriteToLog(new Controller.Log("FPM-Outputfenster: Zeilen gelöscht ", TypeMessageBox.Info), LogLevel.Info);
            TextOutPut = "";

        }


        #region Event Methods




       
        /// <summary>
        /// Eventhandler von der VabusLib, welcher immer gerufen wird, wenn der FPM ein Telegram sendet
        /// </summary>
        /// <param name="sender">object, welches das event ruft</param>
        /// <param name="e">object welches die Events hält</param>
        private void BusObject_TeleReceived_FingerEinleseTelegramm(object sender, Tallavel.Vabus.Interfaces.ReceiveTelegrammeEventArgs e)
        {
        
             //Flag ob Leeres Template vorliegen muss
            bool passendePositionVorhanden = false;
            bool configneedstemplate = false;


            // Telegrams from any device other than the selected reader are logged and dropped
            // before any field of Info is read, so a keypress on another reader never changes the
            // entries.
            if (e.Source != this.selectedFPMAdress())
            {

                LoggingHandler.Instance.WriteToLog(new Controller.Log("Telegramm von falschen Absender empfangen: " + e.Source, TypeMessageBox.Info), LogLevel.Info);
                addLineToTextOutput(Informessages.VABUSOutPutTextEinlesenFalschesTele + " " + GlobalHelpers.DecToHex(e.Source));
                return;
            }
            // Function 0x6F with the first two Info bytes both zero needs a fresh template slot,
            // so the reserve/release cycle below runs even though no finger was recorded.
            if (e.Function == 0x6F && (e.Info[0] == 0x00) && (e.Info[1] == 0x00))
            {

                configneedstemplate = true;

            }
            else if ((e.Function == 0x6F) && (e.Info[0] == 0x00) && (e.Info[3] == nextFingerNumerForNextFinger - 1))
            {
                configneedstemplate = true;

            }
          
          
            
           
            // Die Templates-Datenbank im FPM enthält noch einen Eintrag:
            if (e.Function == 111 && (((e.Info[0] & 0xFF) == 0x01)))
            {
                // Once the reader reports a stored template, the reader has to be reread and reset
                // when enrollment ends; beendeEinlesenMethod checks this flag for both the reread
                // and the reset.
                needFPMReste = true;


                if (!XMLProjectdataManager.Instance.MussFPMSynchoronisieren)
                {
                    XMLProjectdataManager.Instance.MussFPMSynchoronisieren = true;
                }
                // Info bytes are masked to 0..255: byte 3 is the finger number, byte 2 the
                // minutiae count and byte 1 the image quality. Info must hold at least four bytes,
                // or the indexing throws on the bus event thread.
                int nextfingernr = (e.Info[3] & 0xFF);
                int anzFingerMkt = (e.Info[2] & 0xFF);
                int fingerbildqual = (e.Info[1] & 0xFF);


                // With "always add new" unchecked, a matching finger number overwrites the quality
                // and minutiae of the selected entry instead of adding a row. AusgewählterEintrag
                // must not be null here.
                if (this.AlleEinträgeModel.AusgewählterEintrag.FingerNummer == nextfingernr && _AddAlwaysNewFingerIsChecked == false)
                {
                    // Meldung im Outputtext
                    addLineToTextOutput(Informessages.VABUSOutPutTextEinlesenFingerFoundExists1 + " " + nextfingernr + " " + Informessages.VABUSOutPutTextEinlesenFingerOverride);
                    // Daten im Model aktualisieren
                    this.AlleEinträgeModel.AusgewählterEintrag.BildQualität = fingerbildqual;
                    this.AlleEinträgeModel.AusgewählterEintrag.AnzMinutien = anzFingerMkt;

                }
                else if (this.AlleEinträgeModel.AusgewählterEintrag.FingerNummer == nextfingernr && _AddAlwaysNewFingerIsChecked == true)
                {
                    //Ausgabe das finger schon vorhanden ist
                    addLineToTextOutput(Informessages.VABUSOutPutTextEinlesenFingerFoundExists1 + " " + nextfingernr + " " + Informessages.VABUSOutPutTextEinlesenKarteExists1);
                    addLineToTextOutput(Informessages.VABUSOutPutTextEinlesenFingerExists2);

                    // In "always add new" mode a number that is already selected is rejected, and
                    // the method returns before the next slot is requested, so the reader keeps
                    // the same target number.
                    return;

                }



                // Neuen Finger zum das gerade angeschossene Einträgemodel hinzufügen
                if (_AddAlwaysNewFingerIsChecked == true)
                {
                    // Duplicate finger numbers are never added. The entry is stamped with the
                    // reader ID from the project setup, converted from its hex form.
                    if (!this.AlleEinträgeModel.getallFingerNummern().Contains(nextfingernr))
                    {
                        this.AlleEinträgeModel.addNewEintrag(nextfingernr, GlobalHelpers.HexToDec(XMLProjectdataManager.Instance.ladeECFPMSetup(XMLTypes.tempXML).FPMKennziffer_AlsHex), "", anzFingerMkt, fingerbildqual, false, false, false, false, false, false, false, false, false, false, false, false, false, false);

                        addLineToTextOutput(Informessages.VABUSOutPutTextEinlesenFingerFoundExists1 + " " + nextfingernr + " " + Informessages.VABUSOutPutTextEinlesenKarteFound2);
                        configneedstemplate = true;
                    }
                    else
                    {
                        //Ausgabe das finger schon vorhanden ist
                        addLineToTextOutput(Informessages.VABUSOutPutTextEinlesenFingerFoundExists1 + " " + nextfingernr + " " + Informessages.VABUSOutPutTextEinlesenKarteExists1);
                        addLineToTextOutput(Informessages.VABUSOutPutTextEinlesenFingerExists2);

                        return;
                    }



                }


                passendePositionVorhanden = true;

            }
             

            

            // Reaching KMaxFPMFinger stops further slot reservation and, if still reading, ends
            // enrollment from inside this handler, which runs on the bus event thread rather than
            // the UI thread.
            if (this.AlleEinträgeModel.getNumerOfEnties() >= Globals.KMaxFPMFinger)
            {

                addLineToTextOutput(Informessages.MaxiAnzahlEinträge + ": " + Globals.KMaxFPMFinger);
                configneedstemplate = false;
                if (VABusController.Instance.IstVerbunden && this.IsInReadMode)
                {
                    this.beendeEinlesenMethod();                
   
                }
          
      

            }


            // Überprüfen ob noch mindestens ein leeres Template frei hält:

            if (configneedstemplate == true)
            {

                if (passendePositionVorhanden == true)
                {
                 
                    // After a real enrollment the reader needs time before it accepts the config
                    // telegram; the 2800 ms and 1000 ms waits block the receiving thread for about
                    // 3.8 s per finger.
                    Thread.Sleep(2800);

                    // Neuen verwendeten Platz reservieren
                    this.setzteFPMInKonfModus();
                    Thread.Sleep(1000);
                    passendePositionVorhanden = false;

                }
                else
                {
                    this.setzteFPMInKonfModus();
                }

                // The reader always leaves config mode again before the next finger number is
                // sent, because getIDForFingerToRead talks to it in normal mode.
                this.setzteFPMAusKonfModus();

                getIDForFingerToRead();

            }



            

        }

        /// <summary>
        /// Methode, welche Triggert, dass der nächste Finger eingeleesen werden muss, wenn ein anderer als letzter ausgewählt wurde.
        /// </summary>
        /// <param name="sender">object, welcher das event ruft</param>
        /// <param name="e">übergibt die Aktuellen EventArgs</param>
        private void triggerFingerNumerUpdate(object sender, EventArgs e)
        {
            getIDForFingerToRead();
        }

        #endregion

        #region Sendemethods

        /// <summary>
        /// Setzt den FPM aus dem Konfigurationsmodus
        /// </summary>
        /// <returns>Ob das setzten geklappt hat</returns>
        private bool setzteFPMAusKonfModus()
        {
             LoggingHandler.Instance.WriteToLog(new Log(Globals.START, System.Reflection.MethodInfo.GetCurrentMethod(), TypeMessageBox.Info), LogLevel.Info);



            // Telegram layout is address, function and subfunction. 0x08/0xF0 leaves config mode,
            // and 0x07/0xF0 in setzteFPMInKonfModus enters it.
            byte[] writetele = new byte[] { (byte)selectedFPMAdress(), 0x08, 0xF0 };

            Tallavel.Vabus.Interfaces.SendTelegramReturn retur = VABusController.Instance.BusConnector.SendTelegram(writetele);

            //Wenn der Finger nicht gefunden wird, dann wird das telegran nicht returniert.
            if (retur.Status == 6)
            {
                // Only status 6 counts as an acknowledgement; any other status, including a
                // timeout, is reported as failure.
                return true;
            }
            else
            {
                return false;

            }
         
        }


        /// <summary>
        /// Setzt den FPM in den Konfigurationsmodus.
        /// </summary>
        /// <returns>Ob das setzten geklappt hat</returns>
        private bool setzteFPMInKonfModus()
        {
             LoggingHandler.Instance.WriteToLog(new Log(Globals.START, System.Reflection.MethodInfo.GetCurrentMethod(), TypeMessageBox.Info), LogLevel.Info);

            // expandieren (D3)--->/
            byte[] writetele = new byte[3];
            writetele[0] = (byte)selectedFPMAdress();
            writetele[1] = 0x07;
            writetele[2] = 0xF0;

             Tallavel.Vabus.Interfaces.SendTelegramReturn retur = VABusController.Instance.BusConnector.SendTelegram(writetele);

             //Wenn der Finger nicht gefunden wird, dann wird das telegran nicht returniert.
             if (retur.Status == 6)
             {
                 return true;
             }
             else
             {
                 return false;

             }
            

        }

        #endregion

        #region Helpers

        /// <summary>
        /// Ermittelt die adresse, für den aktuell ausgewählten FPM
        /// </summary>
        /// <returns>Die Adresse des FPM</returns>
        private int selectedFPMAdress()
        {
            // The bus address is 0xC0 plus the 1-based reader number, so a SelectedFPM with enum
            // value 0 gives 0xC1 (193) and a value of 7 gives 0xC8 (200). This assumes the enum
            // values start at 0; otherwise every telegram goes to a different device.
            return GlobalHelpers.HexToDec("C0") + (int)SelectedFPM + 1;

        }

        /// <summary>
        /// Fragt die ID für den finger ab, wenn der Schreibmodus ist.
        /// </summary>
        private int getIDForFingerToRead()
        {
            // The checkbox decides the target number: the next free number for a new finger, or
            // the selected entry's own number to re-enroll it.
            if (_AddAlwaysNewFingerIsChecked == true)
            {
                // Nächste Fingernummer holen
                nextFingerNumerForNextFinger = this.AlleEinträgeModel.getNextFreeFingerNummer();

            }
            else
            {
                // Finger aus AlleEinträge oder aus der DB holen
                nextFingerNumerForNextFinger = this.AlleEinträgeModel.AusgewählterEintrag.FingerNummer;
            }

           
            // The reader is only told the number while read mode is active. Outside read mode, the
            // number is only stored for the comparison in the telegram handler.
            if (this.IsInReadMode == true)
            {

                //Im FPM Schreibmodus setzen damit der Finger stellvertretent für die Türe gelernt wird
                VABusController.Instance.sendeFPMMitteilungWelchenFingerNext(nextFingerNumerForNextFinger, this.selectedFPMAdress());
  
                addLineToTextOutput(Informessages.VABUSOutPutTextFPMEnroll + " "
                    + Informessages.VABUSOutPutTextNächsteFingernummerString + " " + nextFingerNumerForNextFinger.ToString());

            }

            return nextFingerNumerForNextFinger;

        }

        /// <summary>
        /// Überprüft ob der Ausgewählte FPM auch im System vorhanden ist
        /// </summary>
        /// <returns>ob die FPM Anschlauß vorhanden ist.</returns>
        private bool CeckIFSelectedISConnected()
        {
            // Any SelectedFPM outside FPM1..FPM8 counts as not connected, which keeps the start
            // command disabled.
            switch (this.SelectedFPM)
            {
                case FPMGeräte.FPM1:
                    return IsFPM1Connected;

                case FPMGeräte.FPM2:
                    return IsFPM2Connected;

                case FPMGeräte.FPM3:
                    return IsFPM3Connected;

                case FPMGeräte.FPM4:
                    return IsFPM4Connected;

                case FPMGeräte.FPM5:
                    return IsFPM5Connected;

                case FPMGeräte.FPM6:
                    return IsFPM6Connected;

                case FPMGeräte.FPM7:
                    return IsFPM7Connected;

                case FPMGeräte.FPM8:
                    return IsFPM8Connected;

                default:
                    return false;
            }
        }


        /// <summary>
        /// Prüft ob die id aus VABus mit der aus ec PRjoektmstamm liagen
        /// </summary>
        /// <returns>Ture wenn sie gleich sind</returns>
        private bool VerifyFPMIds()
        {
            FPMSetupModel fpmsetup = XMLProjectdataManager.Instance.ladeECFPMSetup(XMLTypes.tempXML);
            bool isempty = _projectManager.IsStillDefaultProject;


            // The check is skipped when no IDs were found at start or the project is still the
            // default one, so a new project never blocks enrollment.
            if (this.fpmIds != null && this.fpmIds.Length > 0 && isempty == false)
            {
                foreach (int entry in fpmIds)
                {

                    switch (entry)
                    {
                        // 0 and 0xFFFFFF are skipped as IDs to ignore. Every other found ID must
                        // equal the project's FPMKennziffer in decimal string form, or starting is
                        // refused.
                        case 0:
                            continue;

                        case 0xFFFFFF:
                            continue;
                    }

                    if (entry.ToString() != fpmsetup.FPMKennziffer)
                    {
                        return false;
                    }
                  
                }

            }
            else
            {
                return true;
            }
            return true;
        }

        #endregion

    }
}
