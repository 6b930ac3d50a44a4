/*
 * Presents the choices for reading configuration from the bus and runs the chosen read. The view
 * binds to the enable flags, the visibility flags and the image properties. The constructor seeds
 * the flags from GeräteAccessNodeController and clears every read image in XMLProjectdataManager
 * to NONE. When the "lesen" command runs leseConfiguration, it calls CommandController,
 * VABusController or a modal dialog for the selected target. It then raises a change for the
 * matching image property so the view reads the new status from XMLProjectdataManager.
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
    /// <summary>
    /// Lesen Auswahl View Model Klasse
    /// Klasse spielt die rolle eine VM View
    /// </summary>
    public class BusLesenAuswahlViewModel : WorkspaceViewModel
    {
        //Der Global Status speichert und wird benötigt
        private bool enableLeseConfig;
        /// <summary>
        /// These flags decide which read targets the view offers. The constructor sets them from
        /// the connection state of GeräteAccessNodeController, and CheckDeviceList sets them again
        /// after each device-list read.
        /// </summary>
        private bool _isDRMConfigEnable;
        private bool _isRCConfigEnable;
        private bool _isECConfigEnable;
        private bool _isGeräteListeEnable;

        //Ein Referenz zu Vabus Controller
        private VABusController _busController = VABusController.Instance;
        
        /// <summary>
        /// Das "BeginneLesenCommand" startet das Lesen
        /// </summary>
        private CommandViewModel beginneLesenCommand = new CommandViewModel();
        /// <summary>
        /// The constructor replaces this empty default with the working "lesen" command. Assigning
        /// through the setter swaps that command out and raises no change notification.
        /// </summary>
        public CommandViewModel BeginneLesenCommand
        {
            get { return beginneLesenCommand; }
            set { beginneLesenCommand = value; }
        }
        /// <summary>
        /// The image properties hold no state of their own; each one passes through to the
        /// XMLProjectdataManager singleton. The view only picks up a new value when
        /// leseConfiguration raises a change for that name after an action.
        /// </summary>
        public BusactionImageAnzeige RCImage_R
        {
            get
            {
                return XMLProjectdataManager.Instance.RCImage_R;
            }
        }

        public BusactionImageAnzeige ECImage_R
        {
            get
            {
                return XMLProjectdataManager.Instance.ECImage_R;
            }
        }

        public BusactionImageAnzeige GeräteImage_R
        {
            get
            {
                return XMLProjectdataManager.Instance.GeräteImage_R;
            }
            
        }

        public BusactionImageAnzeige FPMImage_R
        {
            get
            {
                return XMLProjectdataManager.Instance.FPMImage_R;
            }
            
        }

        public BusactionImageAnzeige DRMImage_R
        {
            get
            {
                return XMLProjectdataManager.Instance.DRMImage_R;
            }
            
        }

        /// <summary>
        /// Defaults to visible. The constructor clears it, together with FPMWVisib, for the Janitor
        /// user mode by writing the field directly.
        /// </summary>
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


        public bool EnableLeseConfig
        {
            get { return enableLeseConfig; }
            set
            {
                enableLeseConfig = value;
                OnPropertyChanged("EnableLeseConfig");
            }
        }

        private VaBusLeseSchreibeAuswahl _leseGerätEinzelen = VaBusLeseSchreibeAuswahl.Single;

        /// <summary>
        /// Setting the mode also updates IsSingleEnable. For example, choosing All sets
        /// IsSingleEnable to false, so the single-target choices can be disabled, and choosing
        /// Single sets it back to true.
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
        /// The setter also raises IsFPMConfigEnable, because that getter is derived from this flag
        /// and would otherwise show a stale value.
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
            // FPM is offered only when EC is enabled and the controller reports FPM as connected.
            // For example, if EC is not connected, this is false even when FPM is connected.
            get { return _isECConfigEnable && GeräteAccessNodeController.Instance.FPMConnected; }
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

        private VaBusLeseSchreibeAuswahl _einzelLeseAuswahl = VaBusLeseSchreibeAuswahl.Geräteliste;

        /// <summary>
        /// Selects which single target is read when LeseGerätEinzelen is Single. It starts on the
        /// device list, which the constructor always enables.
        /// </summary>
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
        /// The command's CanExecute combines the bus connection state with canExcecuteAny. The
        /// fields below are written directly, so no change notifications fire during construction.
        /// </summary>
        public BusLesenAuswahlViewModel(bool isBusConnected)
        {
            //Intialisiert Command Object, das durch Starten im berechtigung hat.
            beginneLesenCommand = new CommandViewModel(
                "lesen",
                new RelayCommand(
                    param => this.leseConfiguration(), param => (VABusController.Instance.IstVerbunden && canExcecuteAny())
                    )
                );

            // Status-Updates auf Anzeige

            
            enableLeseConfig = isBusConnected;
            // The device list starts as enabled regardless of what is connected. RC, EC and DRM
            // mirror the controller's connected flags.
            _isGeräteListeEnable = true;
            _isRCConfigEnable = GeräteAccessNodeController.Instance.RCConnected;
            _isECConfigEnable = GeräteAccessNodeController.Instance.ECConnected;
            _isDRMConfigEnable = GeräteAccessNodeController.Instance.DRMConnected;

            //Reset Image
            XMLProjectdataManager.Instance.ECImage_R = BusactionImageAnzeige.NONE;
            XMLProjectdataManager.Instance.DRMImage_R = BusactionImageAnzeige.NONE;
            XMLProjectdataManager.Instance.RCImage_R = BusactionImageAnzeige.NONE;
            XMLProjectdataManager.Instance.FPMImage_R = BusactionImageAnzeige.NONE;
            XMLProjectdataManager.Instance.GeräteImage_R = BusactionImageAnzeige.NONE;

            // For Janitor, both EC and FPM are hidden and EC is disabled. Because
            // IsFPMConfigEnable depends on the EC field, FPM is disabled as well.
            if (BRIVOTO64LifeCircleManager.Instance.CurrentUser.Equals(UserMode.Janitor))
            {
                _FPMWVisib = false;
                _ECWVisib = false;
                _isECConfigEnable = false;
            }
        }

        /// <summary>
        /// Returns true as soon as any one target is enabled. Since the constructor sets the
        /// device-list flag to true, this check passes for as long as that flag stays true.
        /// </summary>
        public bool canExcecuteAny()
        {
            if (_isGeräteListeEnable || _isRCConfigEnable || _isECConfigEnable || _isDRMConfigEnable || (_isECConfigEnable && GeräteAccessNodeController.Instance.FPMConnected))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Diese Methode übernimmt die Konfigurationauswtung, die damit verbünden ist
        /// </summary>
        public void leseConfiguration()
        {
            // In All mode, the log entry names the mode itself. Otherwise it names the single
            // selected target.
            if (_leseGerätEinzelen == VaBusLeseSchreibeAuswahl.All)
            {
                LoggingHandler.Instance.WriteToLog(new Log("Lese auf dem Bus: " + _leseGerätEinzelen.ToString(), TypeMessageBox.Info), LogLevel.Info);
            }
            else
            {
                LoggingHandler.Instance.WriteToLog(new Log("Lese auf dem Bus: " + EinzelLeseAuswahl.ToString(), TypeMessageBox.Info), LogLevel.Info);
            }

            // Dispatches on the mode. In All mode, nothing is read beyond the log entry written
            // above.
            switch (_leseGerätEinzelen)
            {
                case VaBusLeseSchreibeAuswahl.All:
                    break;

                case VaBusLeseSchreibeAuswahl.Single:
                    switch (EinzelLeseAuswahl)
                    {
                        case VaBusLeseSchreibeAuswahl.Geräteliste:
                            // Reads the device list and then raises the image change, so the view
                            // shows the result of this read.
                            CommandController.Instance.leseGeräteListe();
                            OnPropertyChanged("GeräteImage_R");
                            // Runs after the device-list read, so that the RC, EC and DRM flags
                            // take the controller's connection state at that point.
                            CheckDeviceList();
                            break;
                        case VaBusLeseSchreibeAuswahl.DRMConfig:
                            // The DRM dialog opens modally only when the user answers OK or Yes.
                            // The image change is raised whatever the answer.
                            DialogResult res = MessageController.DecicionBoxOKCancle(Informessages.VA20, Informessages.HLInfo);
                            if (DialogResult.OK.Equals(res) || DialogResult.Yes.Equals(res))
                            {
                                LeseDRMGerät open = new LeseDRMGerät();
                                open.ShowDialog();
                            }
                            OnPropertyChanged("DRMImage_R");
                            break;
                        case VaBusLeseSchreibeAuswahl.RCConfig:
                            // RC and EC are read directly through VABusController, with no
                            // confirmation step.
                            _busController.LeseRC();
                            OnPropertyChanged("RCImage_R");
                            break;
                        case VaBusLeseSchreibeAuswahl.ECConfig:
                            _busController.LeseEC();

                            // After an EC read, the controller can request a warning. It is shown
                            // before the EC image is refreshed.
                            if (_busController.DisplayEcFpmSynchroWarning)
                            {
                                MessageController.WarnBox(Informessages.VABUSDefaultIndexNumer);
                            }
                            OnPropertyChanged("ECImage_R");
                            break;
                        case VaBusLeseSchreibeAuswahl.FPMConfig:
                            // The confirmation is asked first, but EC is read and its image
                            // refreshed regardless of the answer. Only the FPM device dialog
                            // depends on OK or Yes.
                            DialogResult res1 = MessageController.DecicionBoxOKCancle(Informessages.VABUSLeseFPMSicherheitsAbrage, Informessages.HLInfo);
                            _busController.LeseEC();
                            OnPropertyChanged("ECImage_R");
                            if (DialogResult.OK.Equals(res1) || DialogResult.Yes.Equals(res1))
                            {
                                LeseFPMGeräteAuswahl open = new LeseFPMGeräteAuswahl();
                                open.ShowDialog();
                            }
                            if (_busController.DisplayEcFpmSynchroWarning)
                            {
                                MessageController.WarnBox(Informessages.VABUSDefaultIndexNumer);
                            }
                            OnPropertyChanged("FPMImage_R");
                            break;
                    }
                    break;

            }
        }


        /// <summary>
        /// Uses the property setters so that bound controls are notified. Setting IsECConfigEnable
        /// also refreshes IsFPMConfigEnable.
        /// </summary>
        private void CheckDeviceList()
        {
            IsRCConfigEnable = GeräteAccessNodeController.Instance.RCConnected;
            IsECConfigEnable = GeräteAccessNodeController.Instance.ECConnected;
            IsDRMConfigEnable = GeräteAccessNodeController.Instance.DRMConnected;
        }

    }
}
