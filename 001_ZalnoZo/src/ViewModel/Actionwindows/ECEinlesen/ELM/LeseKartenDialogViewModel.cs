/*
 * Lets the user read card identifiers from the selected ELM over the VABus and collect them into
 * an entries model handed in by the caller. The constructor scans the bus once and loads TürModel,
 * SchaltkontaktModel and SchleuseModel data from the temporary project XML into enable flags for
 * the view. The start command puts all devices into configuration mode, takes the selected ELM out
 * of it again, switches its LEDs to red and subscribes to incoming telegrams. Each accepted
 * telegram adds at most one new entry. The stop command, or reaching KMaxELMKarten entries,
 * unsubscribes, resets the LEDs and leaves reading mode; IsInReadMode decides which of the two
 * commands is enabled.
 */
using System;
using System.Linq;
using ZalnoZo.Controller;
using ZalnoZo.Helpers;
using ZalnoZo.Model.Allgemein;
using ZalnoZo.Model.EC;
using ZalnoZo.Data;

using System.ComponentModel;
using System.Reflection;
using Tallavel.Vabus.Interfaces;

using ZalnoZo.Model.Zutrittskontrolle.ELM;

namespace ZalnoZo.ViewModel.Actionwindows.ECEinlesen.ELM
{
    public class LeseKartenDialogViewModel : WorkspaceViewModel
    {
        #region members

        /// <summary>
        /// Created in InitializeCommands, which the constructor calls, so both are set before the
        /// view binds to them.
        /// </summary>
        CommandViewModel starteEinlesen;
        CommandViewModel beendeEinlesen;

        /// <summary>
        /// Singleton project data source, used only in the constructor to read the temporary XML.
        /// </summary>
        private ZalnoZo.DataAccess.XMLProjectdataManager _projectManager = ZalnoZo.DataAccess.XMLProjectdataManager.Instance;
        private CommandController _commandcontroller = CommandController.Instance;
        private ZalnoZo.DataAccess.ConfigProvider _myConfigProvider = ZalnoZo.DataAccess.ConfigProvider.Instance;

        #endregion


        #region properties
        public CommandViewModel StarteEinlesen
        {
            get { return starteEinlesen; }
            set { starteEinlesen = value; }
        }
        public CommandViewModel BeendeEinlesen
        {
            get { return beendeEinlesen; }
            set { beendeEinlesen = value; }
        }

        public string TextOutPut
        {
            get { return textOutPut; }
            set
            {
                textOutPut = value;
                this.OnPropertyChanged("TextOutPut");
            }
        }
        /// <summary>
        /// Write-only style helper: the setter appends the value plus a newline instead of
        /// replacing it, while the getter returns the whole accumulated text, e.g. setting "A" then
        /// "B" on empty text yields "A\nB\n" (with Environment.NewLine). It raises the change for
        /// TextOutPut, so views bound to TextOutPut see every appended line.
        /// </summary>
        public string TextOutPut_AddeLine
        {
            get { return textOutPut; }
            set
            {
                textOutPut = textOutPut + value + System.Environment.NewLine;
                this.OnPropertyChanged("TextOutPut");
            }
        }



        /// <summary>
        /// Holds the model passed to the constructor; the telegram handler looks up and adds
        /// entries here, and its entry count also gates the start command.
        /// </summary>
        public ELMKartenEinträgeModel AlleEinträgeModel
        {
            get { return _alleEinträgeModel; }
            set { _alleEinträgeModel = value; OnPropertyChanged("AlleEinträgeModel"); }
        }

        /// <summary>
        /// Chooses which ELM is addressed by every telegram and which connected flag the start
        /// command checks; until set it holds the enum's default value.
        /// </summary>
        public Globals.ELMGeräte SelectedELM {
            get { return selectedELM; }
            set { selectedELM = value; OnPropertyChanged("SelectedELM"); }
        }



        /// <summary>
        /// The eight connected flags are seeded from the first eight loaded TürModel entries; their
        /// setters notify, but the constructor writes the fields directly.
        /// </summary>
        public bool IsELM1Connected
        {
            get { return _isELM1Connected; }
            set { _isELM1Connected = value; OnPropertyChanged("IsELM1Connected"); }
        }
        public bool IsELM2Connected
        {
            get { return _isELM2Connected; }
            set { _isELM2Connected = value; OnPropertyChanged("IsELM2Connected"); }
        }
        public bool IsELM3Connected
        {
            get { return _isELM3Connected; }
            set { _isELM3Connected = value; OnPropertyChanged("IsELM3Connected"); }
        }
        public bool IsELM4Connected
        {
            get { return _isELM4Connected; }
            set { _isELM4Connected = value; OnPropertyChanged("IsELM4Connected"); }
        }
        public bool IsELM5Connected
        {
            get { return _isELM5Connected; }
            set { _isELM5Connected = value; OnPropertyChanged("IsELM5Connected"); }
        }
        public bool IsELM6Connected
        {
            get { return _isELM6Connected; }
            set { _isELM6Connected = value; OnPropertyChanged("IsELM6Connected"); }
        }
        public bool IsELM7Connected
        {
            get { return _isELM7Connected; }
            set { _isELM7Connected = value; OnPropertyChanged("IsELM7Connected"); }
        }
        public bool IsELM8Connected
        {
            get { return _isELM8Connected; }
            set { _isELM8Connected = value; OnPropertyChanged("IsELM8Connected"); }
        }



        /// <summary>
        /// Set in the constructor from isAktivForELM of the first eight loaded SchaltkontaktModel
        /// entries.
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


        /// <summary>
        /// Set in the constructor from isAktivForELM of the first four loaded SchleuseModel
        /// entries.
        /// </summary>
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

        #endregion


        bool _isELM1Connected;
        bool _isELM2Connected;
        bool _isELM3Connected;
        bool _isELM4Connected;
        bool _isELM5Connected;
        bool _isELM6Connected;
        bool _isELM7Connected;
        bool _isELM8Connected;
        bool _SK1Enable;
        bool _SK2Enable;
        bool _SK3Enable;
        bool _SK4Enable;
        bool _SK5Enable;
        bool _SK6Enable;
        bool _SK7Enable;
        bool _SK8Enable;
        bool _SchleuseAEnable;
        bool _SchleuseBEnable;
        bool _SchleuseCEnable;
        bool _SchleuseDEnable;

        string textOutPut = "";

        /// <summary>
        /// This default instance is replaced by the caller's model in the constructor, so it only
        /// matters if the constructor fails before that assignment.
        /// </summary>
        private ELMKartenEinträgeModel _alleEinträgeModel = new ELMKartenEinträgeModel(Globals.Geräteanschlüsse.RCDRM);
        Globals.ELMGeräte selectedELM;

        #region Constructors

        /// <summary>
        /// Performs the bus search and controller refreshes before reading any project data. The
        /// loaded door array must have at least eight elements, the switch contact list at least
        /// eight and the Schleusen list at least four, otherwise the indexing below throws.
        /// </summary>
        public LeseKartenDialogViewModel(ref ELMKartenEinträgeModel einträgemodel)
        {
            //einmalige Anschluss suche
            VABusController.Instance.sucheELM();
            GeräteAccessNodeController.Instance.updateAnschlussController();
            ViewModelUpdateController.Instance.updateFullTreeViewandSetToIndexAgain();

            // Assigned before InitializeCommands so the start command's CanExecute, which reads
            // the entry count, never sees an unset model.
            AlleEinträgeModel = einträgemodel;
            InitializeCommands();

            TürModel[] _tempTürArrayModel = _projectManager.ladeTüren(Globals.XMLTypes.tempXML);

            // Writes the backing fields without raising PropertyChanged; this is acceptable here
            // only because it runs inside the constructor, before any binding exists.
            _isELM1Connected = _tempTürArrayModel[0].IsELMEnabled;
            _isELM2Connected = _tempTürArrayModel[1].IsELMEnabled;
            _isELM3Connected = _tempTürArrayModel[2].IsELMEnabled;
            _isELM4Connected = _tempTürArrayModel[3].IsELMEnabled;
            _isELM5Connected = _tempTürArrayModel[4].IsELMEnabled;
            _isELM6Connected = _tempTürArrayModel[5].IsELMEnabled;
            _isELM7Connected = _tempTürArrayModel[6].IsELMEnabled;
            _isELM8Connected = _tempTürArrayModel[7].IsELMEnabled;


            BindingList<SchleuseModel> _tempSchleusenBindingList = _projectManager.ladeSchleusen(Globals.XMLTypes.tempXML);
            BindingList<SchaltkontaktModel> _tempSKBindingList = _projectManager.ladeSchaltkontakte(Globals.XMLTypes.tempXML);

            // These go through the property setters, so each also raises its PropertyChanged
            // event.
            SK1Enable = _tempSKBindingList[0].isAktivForELM();
            SK2Enable = _tempSKBindingList[1].isAktivForELM();
            SK3Enable = _tempSKBindingList[2].isAktivForELM();
            SK4Enable = _tempSKBindingList[3].isAktivForELM();
            SK5Enable = _tempSKBindingList[4].isAktivForELM();
            SK6Enable = _tempSKBindingList[5].isAktivForELM();
            SK7Enable = _tempSKBindingList[6].isAktivForELM();
            SK8Enable = _tempSKBindingList[7].isAktivForELM();

            SchleuseAEnable = _tempSchleusenBindingList[0].isAktivForELM();
            SchleuseBEnable = _tempSchleusenBindingList[1].isAktivForELM();
            SchleuseCEnable = _tempSchleusenBindingList[2].isAktivForELM();
            SchleuseDEnable = _tempSchleusenBindingList[3].isAktivForELM();
        }


        /// <summary>
        /// Wraps each method in a RelayCommand whose CanExecute predicate is re-evaluated by the
        /// command infrastructure, so the buttons follow bus state, IsInReadMode and the entry
        /// count.
        /// </summary>
        private void InitializeCommands()
        {


            BeendeEinlesen = new CommandViewModel("beendeEinlesen",
                new RelayCommand(param => beendeEinlesenMethod(),
                param => checkEndParamEnable()));

            StarteEinlesen = new CommandViewModel("startenEinlesen",
                new RelayCommand(param => starteEinlesenMethod(),
                param => checkStartParamEnable()));
        }
        /// <summary>
        /// Start requires a connected bus, not already reading, a connected selected ELM and room
        /// for another card. For example, with KMaxELMKarten entries already present, start stays
        /// disabled.
        /// </summary>
        private bool checkStartParamEnable() { return VABusController.Instance.IstVerbunden && !IsInReadMode && CeckIFSelectedISConnected() && (AlleEinträgeModel.getNumerOfEnties() < Globals.KMaxELMKarten); }
        /// <summary>
        /// Stop is offered only while reading and while the bus is connected.
        /// </summary>
        private bool checkEndParamEnable() { return VABusController.Instance.IstVerbunden && IsInReadMode; }
        #endregion

        bool isInReadMode = false;
        /// <summary>
        /// Central state flag: the setter logs every change and also announces
        /// EnableButtonsInWhileNotRead, because that property has no field of its own and would
        /// otherwise never refresh.
        /// </summary>
        public bool IsInReadMode
        {
            get { return isInReadMode; }
            set
            {
                isInReadMode = value;
                LoggingHandler.Instance.WriteToLog(new Log("IsInReadMode" + Globals.SETTO + value.ToString(), Globals.TypeMessageBox.Info), Globals.LogLevel.Info);
                OnPropertyChanged("IsInReadMode");
                OnPropertyChanged("EnableButtonsInWhileNotRead");
            }
        }

        /// <summary>
        /// Inverse of IsInReadMode, for controls that must be locked while reading.
        /// </summary>
        public bool EnableButtonsInWhileNotRead { get { return !IsInReadMode; } }



        #region methods

        /// <summary>
        /// Does nothing outside reading mode. Order matters: the telegram handler is removed and
        /// event mode switched off before the LED reset, so no further card telegram is processed
        /// while the ELM is being reset.
        /// </summary>
        private void beendeEinlesenMethod()
        {
            try
            {

                // Raised priority for the bus exchange; the finally block always restores Normal,
                // even on early return or exception.
                GlobalHelpers.setCurrentThreadPriorityFormSettings(BRIVOTO64LifeCircleManager.Instance.BGThreadHighPrior);

                if (IsInReadMode)
                {
                    LoggingHandler.Instance.WriteToLog(new Log(Globals.START, MethodBase.GetCurrentMethod(), Globals.TypeMessageBox.Info), Globals.LogLevel.Info); 

                    try
                    {
                        addLineToTextOutput(ZalnoZo.Resources.Informessages.VABUSOutPutTextEinlesenEndInit);

                        // A new delegate instance still removes the earlier subscription, because
                        // delegate equality compares target object and method.
                        VABusController.Instance.BusConnector.VabusWrapperTL.VabusAL1.ReceiveTelegramme -= new ReceiveTelegrammeEventHandler(BusObject_TeleReceived_KartenEinleseTelegramm);
                        VABusController.Instance.BusConnector.VabusWrapperTL.VabusAL1.UseEventMode = false;
                        LoggingHandler.Instance.WriteToLog(new Log("VABus-Eventmode dekativiert ", Globals.TypeMessageBox.Info), Globals.LogLevel.Info);

                        addLineToTextOutput(ZalnoZo.Resources.Informessages.VABUSOutPutTextEventModeDeak);

                        //Reset ELM
                        if (!setzteELMLeds(Globals.LEDBeleuchtungsZustand.kRedOff))
                        {
                            // On a failed LED reset the method returns while IsInReadMode stays
                            // true, so the stop command remains enabled and can be retried,
                            // although the handler is already removed.
                            addLineToTextOutput(ZalnoZo.Resources.Informessages.VABUSOutPutTextNichtBereit);
                            addLineToTextOutput(ZalnoZo.Resources.Informessages.VABUSOutPutTextREDOFF_Flase);
                            addLineToTextOutput(ZalnoZo.Resources.Informessages.VABUSOutPutTextEinlesenEndInitStop);
                            return;
                        }

                        //sage Geräten das ignorieren
                        if (!VABusController.Instance.BusConnector.ausConfigBenendenModusSetzen())
                        {
                            addLineToTextOutput(ZalnoZo.Resources.Informessages.VABUSOutPutTextGeräteAusKonfig);
                        }
                        else
                        {
                            addLineToTextOutput(ZalnoZo.Resources.Informessages.VABUSOutPutTextEinlesenEndInitStop);
                            return;
                        }


                        // Clearing the flag re-enables the start command through its CanExecute
                        // predicate.
                        IsInReadMode = false;

                        addLineToTextOutput(ZalnoZo.Resources.Informessages.VABUSOutPutTextEinlesenEnd);

                        LoggingHandler.Instance.WriteToLog(new Log(Globals.END, MethodBase.GetCurrentMethod(), Globals.TypeMessageBox.Info), Globals.LogLevel.Info);

                    }
                    catch (Exception)
                    {

                        // Any exception during shutdown repeats the unsubscribe and event-mode
                        // reset, then clears IsInReadMode so the dialog is not stuck in reading
                        // mode.
                        VABusController.Instance.BusConnector.VabusWrapperTL.VabusAL1.ReceiveTelegramme -= new ReceiveTelegrammeEventHandler(BusObject_TeleReceived_KartenEinleseTelegramm);
                        VABusController.Instance.BusConnector.VabusWrapperTL.VabusAL1.UseEventMode = false;
                        LoggingHandler.Instance.WriteToLog(new Log("VABus-Eventmode dekativiert ", Globals.TypeMessageBox.Info), Globals.LogLevel.Info);

                        IsInReadMode = false;
                    }
                }
            }
            finally
            {
                // Restores Normal priority on whatever thread ran the command or, when called from
                // the handler, the thread raising the telegram event.
                GlobalHelpers.setCurrentThreadPriorityFormSettings(Globals.BGThreadPriority.Normal);
            }
        }

        /// <summary>
        /// Each step must succeed before the next one runs. On failure, the method tries to take
        /// all devices out of configuration mode and returns without subscribing, so IsInReadMode
        /// stays false. There is no catch, so exceptions propagate after the finally block resets
        /// the priority.
        /// </summary>
        private void starteEinlesenMethod()
        {

            try
            {

                GlobalHelpers.setCurrentThreadPriorityFormSettings(BRIVOTO64LifeCircleManager.Instance.BGThreadHighPrior);

                LoggingHandler.Instance.WriteToLog(new Log(Globals.START, MethodBase.GetCurrentMethod(), Globals.TypeMessageBox.Info) , Globals.LogLevel.Info);

                // Each start begins with an empty output window; earlier session text is
                // discarded.
                clearTextOutput();
                addLineToTextOutput(ZalnoZo.Resources.Informessages.VABUSOutPutTextEinlesenStart);
                addLineToTextOutput(ZalnoZo.Resources.Informessages.VABUSOutPutTextAllDeviceKonf);

                // Broadcasts configuration mode to all devices first, so that only the selected
                // ELM is then taken out of it by setzteELMAusKonfModus.
                VABusController.Instance.BusConnector.inConfigModusSetzen(false/*setzten mit extended Broadcast*/);

                addLineToTextOutput(ZalnoZo.Resources.Informessages.VABUSOutPutTextDevicePrepare);

                //setze dem jeweiligen ELM aus Konfigurieren modus
                if (!setzteELMAusKonfModus())
                {
                    // Selected ELM did not accept the telegram: report, try to release all devices
                    // from configuration mode, then stop.
                    addLineToTextOutput(ZalnoZo.Resources.Informessages.VABUSOutPutTextNichtBereit);
                    //setzte alle geräte aus konfigurieren modus modus
                    if (VABusController.Instance.BusConnector.ausConfigBenendenModusSetzen())
                    {
                        addLineToTextOutput(ZalnoZo.Resources.Informessages.VABUSOutPutTextGeräteAusKonfig);
                    }
                    addLineToTextOutput(ZalnoZo.Resources.Informessages.VABUSOutPutTextEinlesenStart_Stop);
                    return;
                }

                //setze ELM-LEDs rot 
                if (!setzteELMLeds(Globals.LEDBeleuchtungsZustand.kRedOn))
                {
                    // Same recovery as above, used when the red LED telegram is not acknowledged.
                    addLineToTextOutput(ZalnoZo.Resources.Informessages.VABUSOutPutTextNichtBereit);
                    //setzte alle geräte aus konfigurieren modus modus
                    if (VABusController.Instance.BusConnector.ausConfigBenendenModusSetzen())
                    {
                        addLineToTextOutput(ZalnoZo.Resources.Informessages.VABUSOutPutTextGeräteAusKonfig);
                    }
                    addLineToTextOutput(ZalnoZo.Resources.Informessages.VABUSOutPutTextEinlesenStart_Stop);
                    return;
                }

                addLineToTextOutput(ZalnoZo.Resources.Informessages.VABUSOutPutTextREDON_True);

                //registriere für VABUs-Events
                VABusController.Instance.BusConnector.VabusWrapperTL.VabusAL1.UseEventMode = true;
                VABusController.Instance.BusConnector.VabusWrapperTL.VabusAL1.PCAnswerMode = true;

                LoggingHandler.Instance.WriteToLog(new Log("VABus-Eventmode aktiviert ", Globals.TypeMessageBox.Info), Globals.LogLevel.Info);

                addLineToTextOutput(ZalnoZo.Resources.Informessages.VABUSOutPutTextEventModeAkiv);
                // Subscribed only after event and answer mode are on and both ELM telegrams
                // succeeded, so the handler never runs for a half-prepared device.
                VABusController.Instance.BusConnector.VabusWrapperTL.VabusAL1.ReceiveTelegramme += new ReceiveTelegrammeEventHandler(BusObject_TeleReceived_KartenEinleseTelegramm);


                // Set last, so the stop command becomes available only once the subscription
                // exists.
                IsInReadMode = true;
                addLineToTextOutput(ZalnoZo.Resources.Informessages.VABUSOutPutTextDeviceReady);

                LoggingHandler.Instance.WriteToLog(new Log(Globals.END, MethodBase.GetCurrentMethod(), Globals.TypeMessageBox.Info), Globals.LogLevel.Info);
            }
            finally
            {
                // Runs on every exit path, including the early returns above.
                GlobalHelpers.setCurrentThreadPriorityFormSettings(Globals.BGThreadPriority.Normal);
            }
        }


        /// <summary>
        /// Every line shown to the user is also written to the log, then appended through
        /// TextOutPut_AddeLine.
        /// </summary>
        public void addLineToTextOutput(string line)
        {
            LoggingHandler.Instance.WriteToLog(new Log("Text zu ELM-Outputtext hinzugefügt: " + line, Globals.TypeMessageBox.Info), Globals.LogLevel.Info);
            TextOutPut_AddeLine = line;
        }

        /// <summary>
        /// Replaces the whole text; PropertyChanged for TextOutPut is raised by the setter.
        /// </summary>
        public void clearTextOutput()
        {
            LoggingHandler.Instance.WriteToLog(new Log("ELM-Outputfenster: Zeilen gelöscht ", Globals.TypeMessageBox.Info), Globals.LogLevel.Info);

            TextOutPut = "";
        }

        #endregion



        /// <summary>
        /// Telegram filter and card intake. Telegrams from any other source address or with a
        /// function other than 36 are reported in hex and skipped. For accepted ones, the card
        /// identifier is built from the first five Info bytes and added only if no entry with that
        /// number exists. When the count then reaches KMaxELMKarten, reading is ended.
        /// </summary>
        private void BusObject_TeleReceived_KartenEinleseTelegramm(object sender, ReceiveTelegrammeEventArgs e)
        {
            //prüfen, ob telegramm vom dem gewünschten ELm stammt
            if (e.Source != selectedELMAdress())
            {
                LoggingHandler.Instance.WriteToLog(new Log("Telegramm von falschen Absender empfangen: " + e.Source, Globals.TypeMessageBox.Info), Globals.LogLevel.Info);
                addLineToTextOutput(ZalnoZo.Resources.Informessages.VABUSOutPutTextEinlesenFalschesTele + " " + GlobalHelpers.DecToHex(e.Source));
                // Drains the telegrams still queued, with the value 2000 passed on, before
                // returning, so leftovers from a wrong sender are not handled one by one.
                VABusController.Instance.BusConnector.pullAllTelegrammsLeft(2000);
                return;
            }

            if (e.Function != 36)
            {
                LoggingHandler.Instance.WriteToLog(new Log("Telegramm mit falscher Funktion empfangen: " + e.Function, Globals.TypeMessageBox.Info), Globals.LogLevel.Info);
                addLineToTextOutput(ZalnoZo.Resources.Informessages.VABUSOutPutTextEinlesenFalscheFunk + " " + GlobalHelpers.DecToHex(e.Function));
                VABusController.Instance.BusConnector.pullAllTelegrammsLeft(2000);
                return;
            }

            // Also drained for an accepted telegram, before the LED answer is sent.
            VABusController.Instance.BusConnector.pullAllTelegrammsLeft(2000);
            //--------------
            //karte einlesen
            string kartenKennung = "";
            // e.Info must hold at least five bytes; the helper fills kartenKennung through the ref
            // parameter.
            GlobalHelpers.extractKartenKennungVon5Bytes(ref kartenKennung, e.Info[0], e.Info[1], e.Info[2], e.Info[3], e.Info[4]);

            //green-Flash2 setzt ddas ELM nach dem Lesen von 2 neuen Karten selbstständig in den Konfigurationsmodus  einzustellen
            setzteELMLeds(Globals.LEDBeleuchtungsZustand.kGreenFlash2);
            // A card already present is reported but not added twice; lookup is by the extracted
            // identifier string.
            ELMKartenEintragModel _tempEintrag = AlleEinträgeModel.getFirstEintragMitKartenNummer(kartenKennung);

            if (_tempEintrag == null)
            {
                // New entries start with an empty second text value and all thirteen flags false.
                AlleEinträgeModel.addNewEintrag(kartenKennung, "", false, false, false, false, false, false, false, false, false, false, false, false, false);
                addLineToTextOutput(ZalnoZo.Resources.Informessages.VABUSOutPutTextEinlesenKarteFoundExists1 + " " + kartenKennung + " " + ZalnoZo.Resources.Informessages.VABUSOutPutTextEinlesenKarteFound2);
            }
            else
            {
                addLineToTextOutput(ZalnoZo.Resources.Informessages.VABUSOutPutTextEinlesenKarteFoundExists1 + " " + kartenKennung + " " + ZalnoZo.Resources.Informessages.VABUSOutPutTextEinlesenKarteExists1);
                addLineToTextOutput(ZalnoZo.Resources.Informessages.VABUSOutPutTextEinlesenKarteExists2);
            }

            // Uses >= so reaching the limit exactly also triggers the stop.
            if (AlleEinträgeModel.getNumerOfEnties() >= Globals.KMaxELMKarten)
            {
                addLineToTextOutput(ZalnoZo.Resources.Informessages.MaxiAnzahlEinträge + ": " + Globals.KMaxELMKarten); 
                if (VABusController.Instance.IstVerbunden && IsInReadMode)
                {
                    // Stops only if still connected and reading, the same conditions as the stop
                    // command's CanExecute.
                    this.beendeEinlesenMethod();
                }
            }
        }



        /// <summary>
        /// Sends a three-byte telegram addressed to the selected ELM and treats only status 6 as
        /// success; any other status returns false.
        /// </summary>
        private bool setzteELMAusKonfModus()
        {
            LoggingHandler.Instance.WriteToLog(new Log(Globals.START, MethodBase.GetCurrentMethod(), Globals.TypeMessageBox.Info), Globals.LogLevel.Info); 

            //konfigurierung des Leser
            byte[] sendByteArray = { (byte)selectedELMAdress(), 8, 240 };
            // Fire-and-check send: only the returned status is inspected, no answer telegram is
            // awaited.
            SendTelegramReturn telegramSendret = VABusController.Instance.BusConnector.SendTelegram(sendByteArray);
            if (telegramSendret.Status == 6)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Builds one telegram from a fixed three-byte head with the ELM address plus a three-byte
        /// tail chosen by the state, for example kRedOn gives address, 38, 240, 4, 0, 0.
        /// </summary>
        private bool setzteELMLeds(Globals.LEDBeleuchtungsZustand zustand)
        {
            LoggingHandler.Instance.WriteToLog(new Log(Globals.START, MethodBase.GetCurrentMethod(), Globals.TypeMessageBox.Info, zustand.ToString()), Globals.LogLevel.Info); 

            byte[] sendByteArray = { (byte)selectedELMAdress(), 38, 240 };
            byte[] _sendPartLEDRedAn = { 4, 0, 0 };
            byte[] _sendPartLEDRedAus = { 3, 0, 0 };
            byte[] _sendPartLEDGreenFlash2 = { 2, 0x14, 0x0A };
            byte[] _sendPartLEDRedFlash = { 5, 0x14, 0 };

            // A state without a case sends only the three-byte head.
            switch (zustand)
            {
                case Globals.LEDBeleuchtungsZustand.kRedOn:
                    sendByteArray = sendByteArray.Concat(_sendPartLEDRedAn).ToArray();
                    break;
                case Globals.LEDBeleuchtungsZustand.kRedOff:
                    sendByteArray = sendByteArray.Concat(_sendPartLEDRedAus).ToArray();
                    break;
                case Globals.LEDBeleuchtungsZustand.kGreenFlash2:
                    sendByteArray = sendByteArray.Concat(_sendPartLEDGreenFlash2).ToArray();
                    break;
                case Globals.LEDBeleuchtungsZustand.kRedFlash:
                    sendByteArray = sendByteArray.Concat(_sendPartLEDRedFlash).ToArray();
                    break;

            }

            // Unlike setzteELMAusKonfModus this waits for an answer, passing 500 to the bus
            // connector.
            SendAndReceiveReturn sendAndReceiveRet = VABusController.Instance.BusConnector.SendAndWaitForReceive(sendByteArray, 500);

            // Success depends only on SendStatus; the content of any reply is not examined.
            if (sendAndReceiveRet.SendStatus == 0 /* = OK: "No Error" */)
            {
                return true;
            }
            return false;
        }




        private int selectedELMAdress()
        {
            // Address is the converted value of "10" plus the enum value plus one, so consecutive
            // enum members map to consecutive bus addresses. The same value is compared with
            // e.Source in the telegram handler and cast to byte for the telegrams.
            return GlobalHelpers.HexToDec("10") + (int)SelectedELM + 1;
        }

        /// <summary>
        /// Maps the selected enum value to its connected flag; any value other than ELM1 to ELM8
        /// counts as not connected and keeps start disabled.
        /// </summary>
        private bool CeckIFSelectedISConnected()
        {
            switch (selectedELM)
            {
                case Globals.ELMGeräte.ELM1:
                    return IsELM1Connected;
                case Globals.ELMGeräte.ELM2:
                    return IsELM2Connected;
                case Globals.ELMGeräte.ELM3:
                    return IsELM3Connected;
                case Globals.ELMGeräte.ELM4:
                    return IsELM4Connected;
                case Globals.ELMGeräte.ELM5:
                    return IsELM5Connected;
                case Globals.ELMGeräte.ELM6:
                    return IsELM6Connected;
                case Globals.ELMGeräte.ELM7:
                    return IsELM7Connected;
                case Globals.ELMGeräte.ELM8:
                    return IsELM8Connected;
                default:
                    return false;
            }
        }

    }
}
