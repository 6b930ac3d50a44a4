/*
 * Presents the choices for writing configuration to the bus and runs the chosen write. The
 * constructor seeds the enable flags from GeräteAccessNodeController, applies the Janitor
 * restrictions, and picks a default single target. It also resets each write image in
 * XMLProjectdataManager to NONE. The "schreiben" command is enabled only while the bus is
 * connected and the selected target is enabled, which checkIFSelectionISEnable decides.
 * schreibeConfiguration then calls VABusController or opens a modal dialog, and raises the
 * matching image change.
 */
using System;
using ZalnoZo.Helpers;
using System.Windows.Forms;
using static ZalnoZo.Data.Globals;
using ZalnoZo.DataAccess;
using ZalnoZo.Resources;
using ZalnoZo.Controller;
using ZalnoZo.View.BusController;


namespace ZalnoZo.ViewModel.Optionen.VABus
{
    public class BusSchreibenAuswahlViewModel : WorkspaceViewModel
    {
        //Der Global Status speichert und wird benötigt
        private bool enableSchreibeConfig;
        /// <summary>
        /// These flags decide which write targets are offered and which ones
        /// checkIFSelectionISEnable accepts. They are set from the controller's connected flags in
        /// the constructor.
        /// </summary>
        private bool _isDRMConfigEnable;
        private bool _isRCConfigEnable;
        private bool _isECConfigEnable;
        private bool _isGeräteListeEnable;

        private CommandViewModel beginneSchreibenCommand = new CommandViewModel();
        private VABusController _busController = VABusController.Instance;

        /// <summary>
        /// Controls visibility of the EC/FPM synchronisation choice. The constructor hides it for
        /// Janitor.
        /// </summary>
        private bool _ECFPMSyncVisib = true;
        

        /// <summary>
        /// The constructor replaces this empty default with the working "schreiben" command. The
        /// setter raises no change notification.
        /// </summary>
        public CommandViewModel BeginneSchreibenCommand
        {
            get { return beginneSchreibenCommand; }
            set { beginneSchreibenCommand = value; }
        }

        /// <summary>
        /// Each image property passes through to the XMLProjectdataManager singleton. The view
        /// rereads it only after schreibeConfiguration raises that property's name.
        /// </summary>
        public BusactionImageAnzeige RCImage_W
        {
            get
            {
                return XMLProjectdataManager.Instance.RCImage_W;
            }
        }

        public BusactionImageAnzeige ECImage_W
        {
            get
            {
                return XMLProjectdataManager.Instance.ECImage_W;
            }
        }

        public BusactionImageAnzeige FPMImage_W
        {
            get
            {
                return XMLProjectdataManager.Instance.FPMImage_W;
            }
        }

        public BusactionImageAnzeige DRMImage_W
        {
            get
            {
                return XMLProjectdataManager.Instance.DRMImage_W;
            }
        }

        public BusactionImageAnzeige FPMSyncImage_W
        {
            get
            {
                return XMLProjectdataManager.Instance.FPMSyncImage_W;
            }
        }

        public bool EnableSchreibeConfig
        {
            get { return enableSchreibeConfig; }
            set
            {
                enableSchreibeConfig = value;
                OnPropertyChanged("EnableSchreibeConfig");
            }
        }

        public bool ECFPMSyncVisib
        {
            get{return _ECFPMSyncVisib;}
            set
            {
                _ECFPMSyncVisib = value;
                OnPropertyChanged("ECFPMSyncVisib");
            }
        }

        private bool _ECWVisib = true;

        public bool ECWVisib
        {
            get { return _ECWVisib; }
            set
            {
                _ECWVisib = value;
                OnPropertyChanged("ECWVisib");
            }
        }


        private bool _FPMWVisib = true;

        public bool FPMWVisib
        {
            get { return _FPMWVisib; }
            set
            {
                _FPMWVisib = value;
                OnPropertyChanged("FPMWVisib");
            }
        }

        private VaBusLeseSchreibeAuswahl _leseGerätEinzelen = VaBusLeseSchreibeAuswahl.Single;

        /// <summary>
        /// Setting the mode also drives IsSingleEnable. For example, choosing All makes
        /// IsSingleEnable false, and checkIFSelectionISEnable then returns false, so the write
        /// command is disabled.
        /// </summary>
        public VaBusLeseSchreibeAuswahl LeseGerätEinzelen
        {
            get { return _leseGerätEinzelen; }
            set
            {
                _leseGerätEinzelen = value;
                if (_leseGerätEinzelen.Equals(VaBusLeseSchreibeAuswahl.Single))
                {
                    IsSingleEnable = true;
                }
                else
                {
                    IsSingleEnable = false;
                }
                OnPropertyChanged("LeseGerätEinzelen");
            }
        }

        private bool _isSingleEnable = true;

        public bool IsSingleEnable
        {
            get { return _isSingleEnable; }
            set
            {
                _isSingleEnable = value;
                OnPropertyChanged("IsSingleEnable");
            }
        }

        public bool IsDRMConfigEnable
        {
            get { return _isDRMConfigEnable; }
            set
            {
                _isDRMConfigEnable = value;
                OnPropertyChanged("IsDRMConfigEnable");
            }
        }

        public bool IsRCConfigEnable
        {
            get { return _isRCConfigEnable; }
            set
            {
                _isRCConfigEnable = value;
                OnPropertyChanged("IsRCConfigEnable");
            }
        }

        /// <summary>
        /// The setter also raises IsFPMConfigEnable, because that getter depends on the EC flag.
        /// </summary>
        public bool IsECConfigEnable
        {
            get { return _isECConfigEnable; }
            set
            {
                _isECConfigEnable = value;
                OnPropertyChanged("IsECConfigEnable");
                OnPropertyChanged("IsFPMConfigEnable");
            }
        }

        public bool IsFPMConfigEnable
        {
            get
            {

                // FPM writing needs three things: the EC flag set, FPM connected, and the Expert
                // user mode. For example, with EC enabled and FPM connected, any other user mode
                // still yields false.
                bool tempUserMode = BRIVOTO64LifeCircleManager.Instance.CurrentUser.Equals(UserMode.Expert);
                if (_isECConfigEnable && GeräteAccessNodeController.Instance.FPMConnected)
                {
                    return tempUserMode;
                }
                return false;
            }
        }

        public bool IsGeräteListeEnable
        {
            get { return _isGeräteListeEnable; }
            set
            {
                _isGeräteListeEnable = value;
                OnPropertyChanged("IsGeräteListeEnable");
            }
        }

        /// <summary>
        /// Derived directly from the controller's FPM and EC connection state, not from the EC
        /// flag. For that reason, the Janitor change to the EC flag does not affect this value.
        /// </summary>
        public bool ISFPMSynEnable
        {
            get{
                return GeräteAccessNodeController.Instance.FPMConnected && GeräteAccessNodeController.Instance.ECConnected;
            }    
        }

        /// <summary>
        /// Starts on DRMConfig. That value is kept when none of DRM, RC or EC is enabled.
        /// </summary>
        private VaBusLeseSchreibeAuswahl _einzelLeseAuswahl = VaBusLeseSchreibeAuswahl.DRMConfig;

        public VaBusLeseSchreibeAuswahl EinzelLeseAuswahl
        {
            get { return _einzelLeseAuswahl; }
            set
            {
                _einzelLeseAuswahl = value;
                OnPropertyChanged("EinzelLeseAuswahl");
            }
        }


        /// <summary>
        /// CanExecute is evaluated through canWrite, so the command follows both the connection
        /// state and the current selection.
        /// </summary>
        public BusSchreibenAuswahlViewModel(bool isBusConnected)
        {
            //Intialisiert Command Object, das durch Starten im berechtigung hat.
            beginneSchreibenCommand = new CommandViewModel(
                "schreiben",
                new RelayCommand(
                    param => this.schreibeConfiguration(), param => canWrite()
                    )
                );

            // Status-Updates auf Anzeige
            enableSchreibeConfig = isBusConnected;

            // The device list starts as enabled. RC, EC and DRM mirror the controller's connected
            // flags.
            _isGeräteListeEnable = true;
            _isRCConfigEnable = GeräteAccessNodeController.Instance.RCConnected;
            _isECConfigEnable = GeräteAccessNodeController.Instance.ECConnected;
            _isDRMConfigEnable = GeräteAccessNodeController.Instance.DRMConnected;


            

            // For Janitor, the sync, FPM and EC choices are hidden and EC is disabled. This runs
            // before the default selection below, so EC can never become the Janitor's default.
            if (BRIVOTO64LifeCircleManager.Instance.CurrentUser.Equals(UserMode.Janitor))
            {
                _ECFPMSyncVisib = false;
                _FPMWVisib = false;
                _ECWVisib = false;
                _isECConfigEnable = false;
            }
            // Picks the first enabled target in the order DRM, RC, EC. For example, if DRM is
            // absent but RC is connected, RCConfig is chosen. Assignment goes through the
            // property, so a change is raised.
            if (_isDRMConfigEnable)
            {
               EinzelLeseAuswahl = VaBusLeseSchreibeAuswahl.DRMConfig;
            }else if(_isRCConfigEnable)
            {
                EinzelLeseAuswahl = VaBusLeseSchreibeAuswahl.RCConfig;
            }else if(_isECConfigEnable)
            {
                EinzelLeseAuswahl = VaBusLeseSchreibeAuswahl.ECConfig;
            }

            //Reset Image
            XMLProjectdataManager.Instance.ECImage_W = BusactionImageAnzeige.NONE;
            XMLProjectdataManager.Instance.DRMImage_W = BusactionImageAnzeige.NONE;
            XMLProjectdataManager.Instance.RCImage_W = BusactionImageAnzeige.NONE;
            XMLProjectdataManager.Instance.FPMImage_W = BusactionImageAnzeige.NONE;
            XMLProjectdataManager.Instance.FPMSyncImage_W = BusactionImageAnzeige.NONE;
        }

        /// <summary>
        /// Both the bus connection and the enabled state of the selected target must be true for
        /// the write command to run.
        /// </summary>
        private bool canWrite()
        {
            return VABusController.Instance.IstVerbunden && checkIFSelectionISEnable();
        }
        //DonCommand erlaubt nur die Auswahl dort möglich wo ein Gerät vorhanden ist!
        public bool checkIFSelectionISEnable()
        {
            // All mode is never writable here. In Single mode, the answer is the enable flag of
            // the selected target.
            switch (_leseGerätEinzelen)
            {
                case VaBusLeseSchreibeAuswahl.All:
                    return false;

                case VaBusLeseSchreibeAuswahl.Single:
                    switch (EinzelLeseAuswahl)
                    {
                        case VaBusLeseSchreibeAuswahl.DRMConfig:
                            return IsDRMConfigEnable;
                        case VaBusLeseSchreibeAuswahl.RCConfig:
                            return IsRCConfigEnable;
                        case VaBusLeseSchreibeAuswahl.ECConfig:
                            return IsECConfigEnable;
                        case VaBusLeseSchreibeAuswahl.FPMConfig:
                            return IsFPMConfigEnable;
                        case VaBusLeseSchreibeAuswahl.ECFPMSyncro:
                            return ISFPMSynEnable;
                        // Any other selection, such as Geräteliste, has no write path and returns
                        // false.
                        default:
                            return false;
                    }
                default:
                    return false;
                
            }
        }

        /// <summary>
        /// Diese Methode übernimmt die Konfigurationauswtung, die damit verbünden ist
        /// </summary>
        public void schreibeConfiguration()
        {
            // Writes a log entry naming either the All mode or the selected single target before
            // any write starts.
            if (_leseGerätEinzelen == VaBusLeseSchreibeAuswahl.All)
            {
                LoggingHandler.Instance.WriteToLog(new Log("Lese auf dem Bus: " + _leseGerätEinzelen.ToString(), TypeMessageBox.Info), LogLevel.Info);
            }
            else
            {
                LoggingHandler.Instance.WriteToLog(new Log("Lese auf dem Bus: " + EinzelLeseAuswahl.ToString(), TypeMessageBox.Info), LogLevel.Info);
            }
            // Only Single mode performs a write. The default branch does nothing.
            switch (_leseGerätEinzelen)
            {
                case VaBusLeseSchreibeAuswahl.Single:
                    switch (EinzelLeseAuswahl)
                    {
                        case VaBusLeseSchreibeAuswahl.DRMConfig:
                            // The DRM write dialog opens modally only on OK or Yes. The image
                            // change is raised whatever the answer.
                            DialogResult res = MessageController.DecicionBoxOKCancle(Informessages.VA21, Informessages.HLInfo);
                            if(DialogResult.OK.Equals(res) || DialogResult.Yes.Equals(res))
                            {
                                SchreibeDRMGerät open = new SchreibeDRMGerät();
                                open.ShowDialog();
                            }
                            OnPropertyChanged("DRMImage_W");
                            break;
                        case VaBusLeseSchreibeAuswahl.RCConfig:
                            // RC and EC are written directly through VABusController, with no
                            // confirmation step.
                            _busController.ProgrammiereRC();
                            OnPropertyChanged("RCImage_W");
                            break;
                        case VaBusLeseSchreibeAuswahl.ECConfig:
                            _busController.SchreibeEC();
                            OnPropertyChanged("ECImage_W");
                            break;
                        case VaBusLeseSchreibeAuswahl.FPMConfig:
                            // The FPM write dialog opens only on OK or Yes. FPMImage_W is raised
                            // in either case.
                            DialogResult res1 = MessageController.DecicionBoxOKCancle(Informessages.VABUSSchreibeFPMInformation, Informessages.HLInfo);
                            if (DialogResult.OK.Equals(res1) || DialogResult.Yes.Equals(res1))
                            {
                                SchreibeFPMGerät open = new SchreibeFPMGerät();
                                open.ShowDialog();
                            }
                            OnPropertyChanged("FPMImage_W");
                            break;
                        case VaBusLeseSchreibeAuswahl.ECFPMSyncro:
                            // Runs the EC/FPM synchronisation write and refreshes the sync image.
                            _busController.SchreibeEC_FPM();
                            OnPropertyChanged("FPMSyncImage_W");
                            break;
                    }
                    break;
                default:
                    break;
            }
        }


    }
}
