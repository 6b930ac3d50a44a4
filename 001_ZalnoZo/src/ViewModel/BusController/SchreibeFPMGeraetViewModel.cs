using ZalnoZo.Controller;
using ZalnoZo.DataAccess;
using ZalnoZo.Model.Allgemein;
using ZalnoZo.Helpers;
using System.Collections.Generic;
using System.Windows;
using ZalnoZo.Data;


namespace ZalnoZo.ViewModel.BusController
{
    /// <summary>
    /// View model for writing saved settings to several chosen FPM modules; it works the same way
    /// as the DRM write screen, using FPMsZumSchreiben.
    /// </summary>
    class SchreibeFPMGerätViewModel : WorkspaceViewModel
    {
        private XMLProjectdataManager _projectmanger = XMLProjectdataManager.Instance;
        private VABusController _VABuscontroller = VABusController.Instance;
        private ZalnoZo.Model.Allgemein.TürModel[] türen;

        /// <summary>
        /// Visible while the access node reports no FPM connection; it raises no change
        /// notification, so the view only updates when it re-reads the property.
        /// </summary>
        public Visibility IsVisibleHinweiß
        {
            get
            {
                if (!GeräteAccessNodeController.Instance.FPMConnected)
                {
                    return Visibility.Visible;
                }
                return Visibility.Collapsed;
            }
        }

        private CommandViewModel _LadeAusgewähltesGerät = new CommandViewModel();
        /// <summary>
        /// Snapshot of the access node's FPM state at construction; the setter does not notify the
        /// view.
        /// </summary>
        private bool _isEnableToWriteFPMButton;
        public CommandViewModel LadeAusgewähltesGerät
        {
            get { return _LadeAusgewähltesGerät; }
            set
            {
                _LadeAusgewähltesGerät = value;
                OnPropertyChanged("LadeAusgewähltesGerät");
            }
        }

        /// <summary>
        /// Slot n is filled from türen[n - 1].IsFPMEnabled at construction.
        /// </summary>
        private bool _isFPM1Connected;
        private bool _isFPM2Connected;
        private bool _isFPM3Connected;
        private bool _isFPM4Connected;
        private bool _isFPM5Connected;
        private bool _isFPM6Connected;
        private bool _isFPM7Connected;
        private bool _isFPM8Connected;
        /// <summary>
        /// These flags mirror the contents of FPMsZumSchreiben and change only through the
        /// IsSelectedFPMn setters.
        /// </summary>
        private bool _isSelectedFPM1;
        private bool _isSelectedFPM2;
        private bool _isSelectedFPM3;
        private bool _isSelectedFPM4;
        private bool _isSelectedFPM5;
        private bool _isSelectedFPM6;
        private bool _isSelectedFPM7;
        private bool _isSelectedFPM8;
        private string _FPMTuerName1 = "FPM 1";
        public string FPMTuerName1
        {
            get { return _FPMTuerName1; }
            set
            {
                _FPMTuerName1 = value;
                this.OnPropertyChanged("FPMTuerName1");
            }
        }
        private string _FPMTuerName2 = "FPM 2";
        public string FPMTuerName2
        {
            get { return _FPMTuerName2; }
            set
            {
                _FPMTuerName2 = value;
                this.OnPropertyChanged("FPMTuerName2");
            }
        }
        private string _FPMTuerName3 = "FPM 3";
        public string FPMTuerName3
        {
            get { return _FPMTuerName3; }
            set
            {
                _FPMTuerName3 = value;
                this.OnPropertyChanged("FPMTuerName3");
            }
        }
        private string _FPMTuerName4 = "FPM 4";
        public string FPMTuerName4
        {
            get { return _FPMTuerName4; }
            set
            {
                _FPMTuerName4 = value;
                this.OnPropertyChanged("FPMTuerName4");
            }
        }
        private string _FPMTuerName5 = "FPM 5";
        public string FPMTuerName5
        {
            get { return _FPMTuerName5; }
            set
            {
                _FPMTuerName5 = value;
                this.OnPropertyChanged("FPMTuerName5");
            }
        }
        private string _FPMTuerName6 = "FPM 6";
        public string FPMTuerName6
        {
            get { return _FPMTuerName6; }
            set
            {
                _FPMTuerName6 = value;
                this.OnPropertyChanged("FPMTuerName6");
            }
        }
        private string _FPMTuerName7 = "FPM 7";
        public string FPMTuerName7
        {
            get { return _FPMTuerName7; }
            set
            {
                _FPMTuerName7 = value;
                this.OnPropertyChanged("FPMTuerName7");
            }
        }
        private string _FPMTuerName8 = "FPM 8";
        public string FPMTuerName8 
        {
            get { return _FPMTuerName8; }
            set
            {
                _FPMTuerName8 = value;
                this.OnPropertyChanged("FPMTuerName8");
            }
        }

        /// <summary>
        /// Not raised through OnPropertyChanged, so later writes are not seen by a bound view.
        /// </summary>
        public bool IsEnableToWriteFPMButton
        {
            get { return _isEnableToWriteFPMButton; }
            set {      
                _isEnableToWriteFPMButton = value;
            }
        }

        public bool IsFPM1Connected
        {
            get
            {
                return this._isFPM1Connected;
            }
            set
            {
                this._isFPM1Connected = value;
                this.OnPropertyChanged("IsFPM1Connected");
            }
        }
        public bool IsFPM2Connected
        {
            get
            {
                return this._isFPM2Connected;
            }
            set
            {
                this._isFPM2Connected = value;
                this.OnPropertyChanged("IsFPM2Connected");
            }
        }
        public bool IsFPM3Connected
        {
            get
            {
                return this._isFPM3Connected;
            }
            set
            {
                this._isFPM3Connected = value;
                this.OnPropertyChanged("IsFPM3Connected");
            }
        }
        public bool IsFPM4Connected
        {
            get
            {
                return this._isFPM4Connected;
            }
            set
            {
                this._isFPM4Connected = value;
                this.OnPropertyChanged("IsFPM4Connected");
            }
        }
        public bool IsFPM5Connected
        {
            get
            {
                return this._isFPM5Connected;
            }
            set
            {
                this._isFPM5Connected = value;
                this.OnPropertyChanged("IsFPM5Connected");
            }
        }
        public bool IsFPM6Connected
        {
            get
            {
                return this._isFPM6Connected;
            }
            set
            {
                this._isFPM6Connected = value;
                this.OnPropertyChanged("IsFPM6Connected");
            }
        }
        public bool IsFPM7Connected
        {
            get
            {
                return this._isFPM7Connected;
            }
            set
            {
                this._isFPM7Connected = value;
                this.OnPropertyChanged("IsFPM7Connected");
            }
        }
        public bool IsFPM8Connected
        {
            get
            {
                return this._isFPM8Connected;
            }
            set
            {
                this._isFPM8Connected = value;
                this.OnPropertyChanged("IsFPM8Connected");
            }
        }
        
        /// <summary>
        /// True appends FPM1 and false removes one occurrence; setting true twice queues the module
        /// twice, and removing an absent entry does nothing.
        /// </summary>
        public bool IsSelectedFPM1
        {
            get
            {
                return this._isSelectedFPM1;
            }
            set
            {
                this._isSelectedFPM1 = value;
                this.OnPropertyChanged("IsSelectedFPM1");
                // The same add/remove rule holds for all eight FPM selection setters.
                if (value == true)
                {
                    FPMsZumSchreiben.Add(ZalnoZo.Data.Globals.FPMGeräte.FPM1);
                }
                else
                {
                    FPMsZumSchreiben.Remove(ZalnoZo.Data.Globals.FPMGeräte.FPM1);
                }
            }
        }
        public bool IsSelectedFPM2
        {
            get
            {
                return this._isSelectedFPM2;
            }
            set
            {
                this._isSelectedFPM2 = value;
                this.OnPropertyChanged("IsSelectedFPM2");
                if (value == true)
                {
                    FPMsZumSchreiben.Add(ZalnoZo.Data.Globals.FPMGeräte.FPM2);
                }
                else
                {
                    FPMsZumSchreiben.Remove(ZalnoZo.Data.Globals.FPMGeräte.FPM2);
                }
            }
        }
        public bool IsSelectedFPM3
        {
            get
            {
                return this._isSelectedFPM3;
            }
            set
            {
                this._isSelectedFPM3 = value;
                this.OnPropertyChanged("IsSelectedFPM3");
                if (value == true)
                {
                    FPMsZumSchreiben.Add(ZalnoZo.Data.Globals.FPMGeräte.FPM3);
                }
                else
                {
                    FPMsZumSchreiben.Remove(ZalnoZo.Data.Globals.FPMGeräte.FPM3);
                }
            }
        }
        public bool IsSelectedFPM4
        {
            get
            {
                return this._isSelectedFPM4;
            }
            set
            {
                this._isSelectedFPM4 = value;
                this.OnPropertyChanged("IsSelectedFPM4");
                if (value == true)
                {
                    FPMsZumSchreiben.Add(ZalnoZo.Data.Globals.FPMGeräte.FPM4);
                }
                else
                {
                    FPMsZumSchreiben.Remove(ZalnoZo.Data.Globals.FPMGeräte.FPM4);
                }
            }
        }
        public bool IsSelectedFPM5
        {
            get
            {
                return this._isSelectedFPM5;
            }
            set
            {
                this._isSelectedFPM5 = value;
                this.OnPropertyChanged("IsSelectedFPM5");
                if (value == true)
                {
                    FPMsZumSchreiben.Add(ZalnoZo.Data.Globals.FPMGeräte.FPM5);
                }
                else
                {
                    FPMsZumSchreiben.Remove(ZalnoZo.Data.Globals.FPMGeräte.FPM5);
                }
            }
        }
        public bool IsSelectedFPM6
        {
            get
            {
                return this._isSelectedFPM6;
            }
            set
            {
                this._isSelectedFPM6 = value;
                this.OnPropertyChanged("IsSelectedFPM6");
                if (value == true)
                {
                    FPMsZumSchreiben.Add(ZalnoZo.Data.Globals.FPMGeräte.FPM6);
                }
                else
                {
                    FPMsZumSchreiben.Remove(ZalnoZo.Data.Globals.FPMGeräte.FPM6);
                }
            }
        }
        public bool IsSelectedFPM7
        {
            get
            {
                return this._isSelectedFPM7;
            }
            set
            {
                this._isSelectedFPM7 = value;
                this.OnPropertyChanged("IsSelectedFPM7");
                if (value == true)
                {
                    FPMsZumSchreiben.Add(ZalnoZo.Data.Globals.FPMGeräte.FPM7);
                }
                else
                {
                    FPMsZumSchreiben.Remove(ZalnoZo.Data.Globals.FPMGeräte.FPM7);
                }
            }
        }
        public bool IsSelectedFPM8
        {
            get
            {
                return this._isSelectedFPM8;
            }
            set
            {
                this._isSelectedFPM8 = value;
                this.OnPropertyChanged("IsSelectedFPM8");
                if (value == true)
                {
                    FPMsZumSchreiben.Add(ZalnoZo.Data.Globals.FPMGeräte.FPM8);
                }
                else
                {
                    FPMsZumSchreiben.Remove(ZalnoZo.Data.Globals.FPMGeräte.FPM8);
                }
            }
        }

        /// <summary>
        /// Entries keep the order in which they were ticked, and that order reaches Schreibe_FPM
        /// unchanged.
        /// </summary>
        private List<Globals.FPMGeräte> FPMsZumSchreiben = new List<Globals.FPMGeräte>();

        /// <summary>
        /// Unlike the read screen, no access node refresh follows the search, so FPMConnected is
        /// taken as it stands at this point.
        /// </summary>
        public SchreibeFPMGerätViewModel()
        {
            _VABuscontroller.sucheFPM();
            // ladeTüren must return at least eight doors, or construction throws.
            türen = _projectmanger.ladeTüren(Globals.XMLTypes.tempXML);
            this._isFPM1Connected = türen[0].IsFPMEnabled;
            this._isFPM2Connected = türen[1].IsFPMEnabled;
            this._isFPM3Connected = türen[2].IsFPMEnabled;
            this._isFPM4Connected = türen[3].IsFPMEnabled;
            this._isFPM5Connected = türen[4].IsFPMEnabled;
            this._isFPM6Connected = türen[5].IsFPMEnabled;
            this._isFPM7Connected = türen[6].IsFPMEnabled;
            this._isFPM8Connected = türen[7].IsFPMEnabled;
            _isEnableToWriteFPMButton = ZalnoZo.Helpers.GeräteAccessNodeController.Instance.FPMConnected;
            // The only guard on writing is IstVerbunden; an empty selection is still passed on to
            // Schreibe_FPM.
            _LadeAusgewähltesGerät = new CommandViewModel("FPMSchreiben", new RelayCommand(param => this.schreibeAusgewählteFPMS(), param => this.checkIfVABUSFunktionIsAllowed()));            
        }
        private bool checkIfVABUSFunktionIsAllowed()
        {
            return VABusController.Instance.IstVerbunden;
        }
        /// <summary>
        /// Passes the live list rather than a copy.
        /// </summary>
        private void schreibeAusgewählteFPMS()
        {
            _VABuscontroller.Schreibe_FPM(FPMsZumSchreiben);
        }     
    }
}
