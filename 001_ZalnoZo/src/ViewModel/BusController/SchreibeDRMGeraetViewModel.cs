using ZalnoZo.Controller;
using ZalnoZo.DataAccess;
using ZalnoZo.Helpers;
using ZalnoZo.Model.Allgemein;
using System.Collections.Generic;
using System.Windows;
using ZalnoZo.Data;


namespace ZalnoZo.ViewModel.BusController
{
    /// <summary>
    /// View model for the screen that writes saved settings to several chosen DRM modules at once;
    /// the modules to write are collected in DRMsZumSchreiben as the technician ticks them.
    /// </summary>
    class SchreibeDRMGerätViewModel : WorkspaceViewModel
    {
        private XMLProjectdataManager _projectmanger = XMLProjectdataManager.Instance;
        private VABusController _VABuscontroller = VABusController.Instance;
        private ZalnoZo.Model.Allgemein.TürModel[] türen;
        /// <summary>
        /// Shows the hint while the access node reports no DRM connection; it is read on every
        /// binding evaluation and raises no change notification, so the view only sees a new value
        /// when it re-reads the property.
        /// </summary>
        public Visibility IsVisibleHinweiß
        {
            get
            {
                if (!GeräteAccessNodeController.Instance.DRMConnected)
                {
                    return Visibility.Visible;
                }
                return Visibility.Collapsed;
            }
        }
        private CommandViewModel _LadeAusgewähltesGerät = new CommandViewModel();
        /// <summary>
        /// Set once in the constructor from the access node's DRM state; the setter raises no
        /// change notification, so later writes are not seen by a bound view.
        /// </summary>
        private bool _isEnableToWriteDRMButton;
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
        /// One flag per door slot, taken from the temp project data at construction; slot n maps to
        /// türen[n - 1].
        /// </summary>
        private bool _isDRM1Connected;
        private bool _isDRM2Connected;
        private bool _isDRM3Connected;
        private bool _isDRM4Connected;
        private bool _isDRM5Connected;
        private bool _isDRM6Connected;
        private bool _isDRM7Connected;
        private bool _isDRM8Connected;
        /// <summary>
        /// Selection flags mirror the contents of DRMsZumSchreiben; they change only through the
        /// IsSelectedDRMn setters so the list and the flags stay in step.
        /// </summary>
        private bool _isSelectedDRM1;
        private bool _isSelectedDRM2;
        private bool _isSelectedDRM3;
        private bool _isSelectedDRM4;
        private bool _isSelectedDRM5;
        private bool _isSelectedDRM6;
        private bool _isSelectedDRM7;
        private bool _isSelectedDRM8;
        /// <summary>
        /// Default label until a door name is assigned; the eight name properties follow the same
        /// pattern and only notify the view.
        /// </summary>
        private string _DRMTuerName1 = "DRM 1";
        public string DRMTuerName1
        {
            get { return _DRMTuerName1; }
            set
            {
                _DRMTuerName1 = value;
                this.OnPropertyChanged("DRMTuerName1");
            }
        }
        private string _DRMTuerName2 = "DRM 2";
        public string DRMTuerName2
        {
            get { return _DRMTuerName2; }
            set
            {
                _DRMTuerName2 = value;
                this.OnPropertyChanged("DRMTuerName2");
            }
        }
        private string _DRMTuerName3 = "DRM 3";
        public string DRMTuerName3
        {
            get { return _DRMTuerName3; }
            set
            {
                _DRMTuerName3 = value;
                this.OnPropertyChanged("DRMTuerName3");
            }
        }
        private string _DRMTuerName4 = "DRM 4";
        public string DRMTuerName4
        {
            get { return _DRMTuerName4; }
            set
            {
                _DRMTuerName4 = value;
                this.OnPropertyChanged("DRMTuerName4");
            }
        }
        private string _DRMTuerName5 = "DRM 5";
        public string DRMTuerName5
        {
            get { return _DRMTuerName5; }
            set
            {
                _DRMTuerName5 = value;
                this.OnPropertyChanged("DRMTuerName5");
            }
        }
        private string _DRMTuerName6 = "DRM 6";
        public string DRMTuerName6
        {
            get { return _DRMTuerName6; }
            set
            {
                _DRMTuerName6 = value;
                this.OnPropertyChanged("DRMTuerName6");
            }
        }
        private string _DRMTuerName7 = "DRM 7";
        public string DRMTuerName7
        {
            get { return _DRMTuerName7; }
            set
            {
                _DRMTuerName7 = value;
                this.OnPropertyChanged("DRMTuerName7");
            }
        }
        private string _DRMTuerName8 = "DRM 8";
        public string DRMTuerName8
        {
            get { return _DRMTuerName8; }
            set
            {
                _DRMTuerName8 = value;
                this.OnPropertyChanged("DRMTuerName8");
            }
        }
        
        /// <summary>
        /// Not raised through OnPropertyChanged, so changing it after the view has bound has no
        /// visible effect.
        /// </summary>
        public bool IsEnableToWriteDRMButton
        {
            get { return _isEnableToWriteDRMButton; }
            set {      
                _isEnableToWriteDRMButton = value;
            }
        }

        public bool IsDRM1Connected
        {
            get
            {
                return this._isDRM1Connected;
            }
            set
            {
                this._isDRM1Connected = value;
                this.OnPropertyChanged("IsDRM1Connected");
            }
        }
        public bool IsDRM2Connected
        {
            get
            {
                return this._isDRM2Connected;
            }
            set
            {
                this._isDRM2Connected = value;
                this.OnPropertyChanged("IsDRM2Connected");
            }
        }
        public bool IsDRM3Connected
        {
            get
            {
                return this._isDRM3Connected;
            }
            set
            {
                this._isDRM3Connected = value;
                this.OnPropertyChanged("IsDRM3Connected");
            }
        }
        public bool IsDRM4Connected
        {
            get
            {
                return this._isDRM4Connected;
            }
            set
            {
                this._isDRM4Connected = value;
                this.OnPropertyChanged("IsDRM4Connected");
            }
        }
        public bool IsDRM5Connected
        {
            get
            {
                return this._isDRM5Connected;
            }
            set
            {
                this._isDRM5Connected = value;
                this.OnPropertyChanged("IsDRM5Connected");
            }
        }
        public bool IsDRM6Connected
        {
            get
            {
                return this._isDRM6Connected;
            }
            set
            {
                this._isDRM6Connected = value;
                this.OnPropertyChanged("IsDRM6Connected");
            }
        }
        public bool IsDRM7Connected
        {
            get
            {
                return this._isDRM7Connected;
            }
            set
            {
                this._isDRM7Connected = value;
                this.OnPropertyChanged("IsDRM7Connected");
            }
        }
        public bool IsDRM8Connected
        {
            get
            {
                return this._isDRM8Connected;
            }
            set
            {
                this._isDRM8Connected = value;
                this.OnPropertyChanged("IsDRM8Connected");
            }
        }
        
        /// <summary>
        /// Setting true appends DRM1 to the write list and false removes one occurrence. Setting
        /// true twice adds it twice, so the module would be written twice in one run; List.Remove
        /// on an absent entry just returns false.
        /// </summary>
        public bool IsSelectedDRM1
        {
            get
            {
                return this._isSelectedDRM1;
            }
            set
            {
                this._isSelectedDRM1 = value;
                this.OnPropertyChanged("IsSelectedDRM1");
                // The same add/remove rule applies to all eight selection setters below; each one
                // differs only in the module it adds.
                if (value == true)
                {
                    DRMsZumSchreiben.Add(ZalnoZo.Data.Globals.DRMGeräte.DRM1);
                }
                else
                {
                    DRMsZumSchreiben.Remove(ZalnoZo.Data.Globals.DRMGeräte.DRM1);
                }
            }
        }
        public bool IsSelectedDRM2
        {
            get
            {
                return this._isSelectedDRM2;
            }
            set
            {
                this._isSelectedDRM2 = value;
                this.OnPropertyChanged("IsSelectedDRM2");
                if (value == true)
                {
                    DRMsZumSchreiben.Add(ZalnoZo.Data.Globals.DRMGeräte.DRM2);
                }
                else
                {
                    DRMsZumSchreiben.Remove(ZalnoZo.Data.Globals.DRMGeräte.DRM2);
                }
            }
        }
        public bool IsSelectedDRM3
        {
            get
            {
                return this._isSelectedDRM3;
            }
            set
            {
                this._isSelectedDRM3 = value;
                this.OnPropertyChanged("IsSelectedDRM3");
                if (value == true)
                {
                    DRMsZumSchreiben.Add(ZalnoZo.Data.Globals.DRMGeräte.DRM3);
                }
                else
                {
                    DRMsZumSchreiben.Remove(ZalnoZo.Data.Globals.DRMGeräte.DRM3);
                }
            }
        }
        public bool IsSelectedDRM4
        {
            get
            {
                return this._isSelectedDRM4;
            }
            set
            {
                this._isSelectedDRM4 = value;
                this.OnPropertyChanged("IsSelectedDRM4");
                if (value == true)
                {
                    DRMsZumSchreiben.Add(ZalnoZo.Data.Globals.DRMGeräte.DRM4);
                }
                else
                {
                    DRMsZumSchreiben.Remove(ZalnoZo.Data.Globals.DRMGeräte.DRM4);
                }
            }
        }
        public bool IsSelectedDRM5
        {
            get
            {
                return this._isSelectedDRM5;
            }
            set
            {
                this._isSelectedDRM5 = value;
                this.OnPropertyChanged("IsSelectedDRM5");
                if (value == true)
                {
                    DRMsZumSchreiben.Add(ZalnoZo.Data.Globals.DRMGeräte.DRM5);
                }
                else
                {
                    DRMsZumSchreiben.Remove(ZalnoZo.Data.Globals.DRMGeräte.DRM5);
                }
            }
        }
        public bool IsSelectedDRM6
        {
            get
            {
                return this._isSelectedDRM6;
            }
            set
            {
                this._isSelectedDRM6 = value;
                this.OnPropertyChanged("IsSelectedDRM6");
                if (value == true)
                {
                    DRMsZumSchreiben.Add(ZalnoZo.Data.Globals.DRMGeräte.DRM6);
                }
                else
                {
                    DRMsZumSchreiben.Remove(ZalnoZo.Data.Globals.DRMGeräte.DRM6);
                }
            }
        }
        public bool IsSelectedDRM7
        {
            get
            {
                return this._isSelectedDRM7;
            }
            set
            {
                this._isSelectedDRM7 = value;
                this.OnPropertyChanged("IsSelectedDRM7");
                if (value == true)
                {
                    DRMsZumSchreiben.Add(ZalnoZo.Data.Globals.DRMGeräte.DRM7);
                }
                else
                {
                    DRMsZumSchreiben.Remove(ZalnoZo.Data.Globals.DRMGeräte.DRM7);
                }
            }
        }
        public bool IsSelectedDRM8
        {
            get
            {
                return this._isSelectedDRM8;
            }
            set
            {
                this._isSelectedDRM8 = value;
                this.OnPropertyChanged("IsSelectedDRM8");
                if (value == true)
                {
                    DRMsZumSchreiben.Add(ZalnoZo.Data.Globals.DRMGeräte.DRM8);
                }
                else
                {
                    DRMsZumSchreiben.Remove(ZalnoZo.Data.Globals.DRMGeräte.DRM8);
                }
            }
        }

        /// <summary>
        /// Order of entries is the order of ticking, and that is the order handed to SchreibeDRM.
        /// </summary>
        private List<Globals.DRMGeräte> DRMsZumSchreiben = new List<Globals.DRMGeräte>();

        /// <summary>
        /// The bus search is started before the project data is read, so the connection state used
        /// below reflects that search as far as SucheDRM completes it synchronously.
        /// </summary>
        public SchreibeDRMGerätViewModel()
        {
            _VABuscontroller.SucheDRM();
            // ladeTüren must return at least eight doors; fewer throws IndexOutOfRangeException
            // while the view model is built.
            türen = _projectmanger.ladeTüren(Globals.XMLTypes.tempXML);
            // Backing fields are set directly, so no change notifications fire; that is fine only
            // because no view is bound yet.
            this._isDRM1Connected = türen[0].IsDRMEnabled;
            this._isDRM2Connected = türen[1].IsDRMEnabled;
            this._isDRM3Connected = türen[2].IsDRMEnabled;
            this._isDRM4Connected = türen[3].IsDRMEnabled;
            this._isDRM5Connected = türen[4].IsDRMEnabled;
            this._isDRM6Connected = türen[5].IsDRMEnabled;
            this._isDRM7Connected = türen[6].IsDRMEnabled;
            this._isDRM8Connected = türen[7].IsDRMEnabled;
            // Snapshot of the access node's DRM state at construction; it is not refreshed
            // afterwards.
            _isEnableToWriteDRMButton = ZalnoZo.Helpers.GeräteAccessNodeController.Instance.DRMConnected;
            // The write command can run only while the bus reports IstVerbunden; which modules are
            // selected is not part of that check, so an empty list can still be passed on.
            _LadeAusgewähltesGerät = new CommandViewModel("DRMSchreiben", new RelayCommand(param => this.schreibeAusgewählteDRMS(), param => this.checkIfVABUSFunktionIsAllowed()));            
        }
        /// <summary>
        /// Used as the CanExecute of the write command; WPF re-queries it, so the button follows
        /// the live bus state.
        /// </summary>
        private bool checkIfVABUSFunktionIsAllowed()
        {
            return VABusController.Instance.IstVerbunden;
        }
        /// <summary>
        /// Passes the live list, not a copy, so selections changed while SchreibeDRM is running are
        /// visible to it.
        /// </summary>
        private void schreibeAusgewählteDRMS()
        {
            _VABuscontroller.SchreibeDRM(DRMsZumSchreiben);
        }     
    }
}
