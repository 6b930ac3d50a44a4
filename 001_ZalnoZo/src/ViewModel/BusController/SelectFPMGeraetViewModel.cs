/*
 * Backs a view for choosing one of eight FPM devices and reading or resetting it through the bus
 * controller. The constructor starts an FPM search, refreshes the tree view and the connection
 * controller, then copies IsFPMEnabled from the first eight doors of the temp XML into
 * IsFPM1Connected to IsFPM8Connected. The read and reset commands are enabled only while the bus
 * is connected, an FPM is reported connected, and the flag for SelectedFPM is true. Both commands
 * pass the selected FPM value to the shared VABusController instance.
 */
using ZalnoZo.DataAccess;
using ZalnoZo.Controller;
using ZalnoZo.Model;
using ZalnoZo.Model.Allgemein;
using ZalnoZo.Data;
using ZalnoZo.Helpers;
using ZalnoZo.Model.Rufkontrolle;

namespace ZalnoZo.ViewModel.BusController
{
    class SelectFPMGerätViewModel : WorkspaceViewModel
    {
        #region CTOR

        public SelectFPMGerätViewModel()
       {
           // The singleton fields used here are set by field initializers, which C# runs before
           // the constructor body, so they are ready at this point.
           _VABuscontroller.sucheFPM();
           ViewModelUpdateController.Instance.updateFullTreeViewandSetToIndexAgain();
           GeräteAccessNodeController.Instance.updateAnschlussController();


           // Needs at least eight doors: indices 0 to 7 are read without a length check, so a
           // shorter array throws IndexOutOfRangeException.
           TürModel[] AllTueren = _projectmanger.ladeTüren(Globals.XMLTypes.tempXML);

           // The door at index n sets the flag for FPM n+1; for example, AllTueren[2] sets
           // IsFPM3Connected. The flags are a snapshot taken at construction, and nothing in the
           // class reloads them.
           IsFPM1Connected = AllTueren[0].IsFPMEnabled;
           IsFPM2Connected = AllTueren[1].IsFPMEnabled;
           IsFPM3Connected = AllTueren[2].IsFPMEnabled;
           IsFPM4Connected = AllTueren[3].IsFPMEnabled;
           IsFPM5Connected = AllTueren[4].IsFPMEnabled;
           IsFPM6Connected = AllTueren[5].IsFPMEnabled;
           IsFPM7Connected = AllTueren[6].IsFPMEnabled;
           IsFPM8Connected = AllTueren[7].IsFPMEnabled;

           // Written to the field directly. The property's setter raises no notification either,
           // so bound controls see only this construction-time value.
           _isEnableToReadDRMButton = GeräteAccessNodeController.Instance.FPMConnected;

           // Replaces the default instance. The second lambda is the enable condition: it checks
           // the live bus and device state each time it is queried, but the per-FPM flag comes
           // from the snapshot above.
           _LadeAusgewähltesGerät = new CommandViewModel("FPMLesen",
               new RelayCommand(param => this.leseAusgewähltesFPM(),
                   param => ZalnoZo.Controller.VABusController.Instance.IstVerbunden && ZalnoZo.Helpers.GeräteAccessNodeController.Instance.FPMConnected && CeckIFSelectedISConnected()));


           // Same enable condition as the read command.
           _ResetAusgewähltesGerät = new CommandViewModel("FPMReset",
              new RelayCommand(param => this.resetAusgewähltesFPM(),
                  param => ZalnoZo.Controller.VABusController.Instance.IstVerbunden && ZalnoZo.Helpers.GeräteAccessNodeController.Instance.FPMConnected && CeckIFSelectedISConnected()));
       
       }

        #endregion CTOR

        #region Datacontext
        /// <summary>
        /// Singleton instances, fetched once per view model and used by the constructor and both
        /// commands.
        /// </summary>
        ZalnoZo.DataAccess.XMLProjectdataManager _projectmanger = XMLProjectdataManager.Instance;
        ZalnoZo.Controller.VABusController _VABuscontroller = VABusController.Instance;

        

        /// <summary>
        /// Placeholder until the constructor assigns the real read command.
        /// </summary>
        private CommandViewModel _LadeAusgewähltesGerät = new CommandViewModel();
        public CommandViewModel LadeAusgewähltesGerät
        {
            get
            {
                return _LadeAusgewähltesGerät;
            }
            set
            {
                _LadeAusgewähltesGerät = value;
                OnPropertyChanged("LadeAusgewähltesGerät");
            }
        }

        /// <summary>
        /// Placeholder until the constructor assigns the real reset command.
        /// </summary>
        private CommandViewModel _ResetAusgewähltesGerät = new CommandViewModel();
        public CommandViewModel ResetAusgewähltesGerät
        {
            get
            {
                return _ResetAusgewähltesGerät;
            }
            set
            {
                _ResetAusgewähltesGerät = value;
                OnPropertyChanged("ResetAusgewähltesGerät");
            }
        }
        /// <summary>
        /// Set by the radio-button selection. The enable check reads it through the property, while
        /// the read and reset methods pass this backing field to the bus controller.
        /// </summary>
        private Globals.FPMGeräte selectedFPM;
        public Globals.FPMGeräte SelectedFPM
        {
            get
            {
                return selectedFPM;
            }
            set
            {
                selectedFPM = value;
                OnPropertyChanged("SelectedFPM");
            }
        }

        /// <summary>
        /// The default labels run from FPM 1 to FPM 8; only the setters change them.
        /// </summary>
        private string _FPMTuerName1 = "FPM 1";
        public string FPMTuerName1
        {
            get { return _FPMTuerName1; }
            set
            {
                _FPMTuerName1 = value;
                OnPropertyChanged("FPMTuerName1");
            }
        }

        private string _FPMTuerName2 = "FPM 2";
        public string FPMTuerName2
        {
            get { return _FPMTuerName2; }
            set
            {
                _FPMTuerName2 = value;
                OnPropertyChanged("FPMTuerName2");
            }
        }

        private string _FPMTuerName3 = "FPM 3";
        public string FPMTuerName3
        {
            get { return _FPMTuerName3; }
            set
            {
                _FPMTuerName3 = value;
                OnPropertyChanged("FPMTuerName3");
            }
        }

        private string _FPMTuerName4 = "FPM 4";
        public string FPMTuerName4
        {
            get { return _FPMTuerName4; }
            set
            {
                _FPMTuerName4 = value;
                OnPropertyChanged("FPMTuerName4");
            }
        }

        private string _FPMTuerName5 = "FPM 5";
        public string FPMTuerName5
        {
            get { return _FPMTuerName5; }
            set
            {
                _FPMTuerName5 = value;
                OnPropertyChanged("FPMTuerName5");
            }
        }

        private string _FPMTuerName6 = "FPM 6";
        public string FPMTuerName6
        {
            get { return _FPMTuerName6; }
            set
            {
                _FPMTuerName6 = value;
                OnPropertyChanged("FPMTuerName6");
            }
        }

        private string _FPMTuerName7 = "FPM 7";
        public string FPMTuerName7
        {
            get { return _FPMTuerName7; }
            set
            {
                _FPMTuerName7 = value;
                OnPropertyChanged("FPMTuerName7");
            }
        }

        private string _FPMTuerName8 = "FPM 8";
        public string FPMTuerName8
        {
            get { return _FPMTuerName8; }
            set
            {
                _FPMTuerName8 = value;
                OnPropertyChanged("FPMTuerName8");
            }
        }

        /// <summary>
        /// Mirrors FPMConnected as it was at construction.
        /// </summary>
        private bool _isEnableToReadDRMButton = false;
        public bool IsEnableToReadDRMButton
        {
            get { return _isEnableToReadDRMButton; }
            set { _isEnableToReadDRMButton = value; }
        }

        // sobald die Türen 1 - 8 am FPM angeschlossen sind TRUE
        private bool _isFPM1Connected = false;
        /// <summary>
        /// Set once in the constructor from door index 0; the setter notifies so bound controls
        /// update.
        /// </summary>
        public bool IsFPM1Connected
        {
            get { return _isFPM1Connected; }
            set
            {
                _isFPM1Connected = value;
                OnPropertyChanged("IsFPM1Connected");
            }
        }
        private bool _isFPM2Connected = false;
        public bool IsFPM2Connected
        {
            get { return _isFPM2Connected; }
            set
            {
                _isFPM2Connected = value;
                OnPropertyChanged("IsFPM2Connected");
            }
        }
        private bool _isFPM3Connected = false;
        public bool IsFPM3Connected
        {
            get { return _isFPM3Connected; }
            set
            {
                _isFPM3Connected = value;
                OnPropertyChanged("IsFPM3Connected");
            }
        }
        private bool _isFPM4Connected = false;
        public bool IsFPM4Connected
        {
            get { return _isFPM4Connected; }
            set
            {
                _isFPM4Connected = value;
                OnPropertyChanged("IsFPM4Connected");
            }
        }
        private bool _isFPM5Connected = false;
        public bool IsFPM5Connected
        {
            get { return _isFPM5Connected; }
            set
            {
                _isFPM5Connected = value;
                OnPropertyChanged("IsFPM5Connected");
            }
        }
        private bool _isFPM6Connected = false;
        public bool IsFPM6Connected
        {
            get { return _isFPM6Connected; }
            set
            {
                _isFPM6Connected = value;
                OnPropertyChanged("IsFPM6Connected");
            }
        }
        private bool _isFPM7Connected = false;
        public bool IsFPM7Connected
        {
            get { return _isFPM7Connected; }
            set
            {
                _isFPM7Connected = value;
                OnPropertyChanged("IsFPM7Connected");
            }
        }
        private bool _isFPM8Connected = false;
        public bool IsFPM8Connected
        {
            get { return _isFPM8Connected; }
            set
            {
                _isFPM8Connected = value;
                OnPropertyChanged("IsFPM8Connected");
            }
        }

        #endregion Datacontext

        #region Methods

        private void leseAusgewähltesFPM()
        {
                // Hands the selected FPM to the bus controller's leseFPM.
                _VABuscontroller.leseFPM(selectedFPM);
        }

        /// <summary>
        /// Prüft ob das ausgwählte Radiobuttonelement verbunden ist
        /// </summary>
        private bool CeckIFSelectedISConnected()
        {
            // Maps the selected enum value to its flag. Any value other than FPM1 to FPM8 gives
            // false, which disables both commands.
            switch (SelectedFPM)
            {
                case Globals.FPMGeräte.FPM1:
                    {
                        return IsFPM1Connected;
                    }
                case Globals.FPMGeräte.FPM2:
                    {
                        return IsFPM2Connected;
                    }
                case Globals.FPMGeräte.FPM3:
                    {
                        return IsFPM3Connected;
                    }
                case Globals.FPMGeräte.FPM4:
                    {
                        return IsFPM4Connected;
                    }
                case Globals.FPMGeräte.FPM5:
                    {
                        return IsFPM5Connected;
                    }
                case Globals.FPMGeräte.FPM6:
                    {
                        return IsFPM6Connected;
                    }

                case Globals.FPMGeräte.FPM7:
                    {
                        return IsFPM7Connected;
                    }
                case Globals.FPMGeräte.FPM8:
                    {
                        return IsFPM8Connected;
                    }
                default:
                    {
                        return false;
                    }
            }
        }

        private void resetAusgewähltesFPM()
        {
            // Hands the selected FPM to ResetToDefault_FPM on the bus controller.
            _VABuscontroller.ResetToDefault_FPM(selectedFPM);
        }

        #endregion Methodes
    }
}
