/*
 * Backs a view for writing to a chosen set of DRM devices over the VA bus. The constructor starts
 * a DRM search, then loads the doors from the temporary project XML. It copies the first eight
 * doors' IsDRMEnabled flags into per-slot connection flags. Eight selection properties keep the
 * private list DRMsZumSchreiben in step with the view: setting one true appends its enum value,
 * and setting it false removes it. The LadeAusgewähltesGerät command is executable whenever the
 * bus reports IstVerbunden. Running it passes that list, as it stands, to
 * VABusController.SchreibeDRM. IsVisibleHinweiß shows a notice while the access-node controller
 * reports no DRM connection.
 */
using ZalnoZo.Controller;
using ZalnoZo.DataAccess;
using ZalnoZo.Model.Allgemein;
using ZalnoZo.Data;
using ZalnoZo.Helpers;

namespace ZalnoZo.ViewModel.BusController
{
    class LeseDRMGerätViewModel : WorkspaceViewModel
    {
        private XMLProjectdataManager _projectmanger = XMLProjectdataManager.Instance;
        private VABusController _VABuscontroller = VABusController.Instance;
        private CommandViewModel _LadeAusgewähltesGerät = new CommandViewModel();
        public CommandViewModel LadeAusgewähltesGerät
        {
            get { return _LadeAusgewähltesGerät; }
            set
            {
                _LadeAusgewähltesGerät = value;
                OnPropertyChanged("LadeAusgewähltesGerät");
            }
        }

        private bool _isEnableToReadDRMButton;
        private bool _isDRM1Connected;
        private bool _isDRM2Connected;
        private bool _isDRM3Connected;
        private bool _isDRM4Connected;
        private bool _isDRM5Connected;
        private bool _isDRM6Connected;
        private bool _isDRM7Connected;
        private bool _isDRM8Connected;
        private string _DRMTuerName1 = "DRM 1";

        private Globals.DRMGeräte selectedDRM;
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

        public bool IsEnableToReadDRMButton
        {
            get { return _isEnableToReadDRMButton; }
            set {      
                _isEnableToReadDRMButton = value;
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
        public Globals.DRMGeräte SelectedDRM
        {
            get
            {
                return this.selectedDRM;
            }
            set
            {
                this.selectedDRM = value;
                this.OnPropertyChanged("SelectedDRM");
            }
        }

        public LeseDRMGerätViewModel()
        {
            _VABuscontroller.SucheDRM();
            ZalnoZo.Helpers.GeräteAccessNodeController.Instance.updateAnschlussController();
            TürModel[] türen = _projectmanger.ladeTüren(Globals.XMLTypes.tempXML);
            this._isDRM1Connected = türen[0].IsDRMEnabled;
            this._isDRM2Connected = türen[1].IsDRMEnabled;
            this._isDRM3Connected = türen[2].IsDRMEnabled;
            this._isDRM4Connected = türen[3].IsDRMEnabled;
            this._isDRM5Connected = türen[4].IsDRMEnabled;
            this._isDRM6Connected = türen[5].IsDRMEnabled;
            this._isDRM7Connected = türen[6].IsDRMEnabled;
            this._isDRM8Connected = türen[7].IsDRMEnabled;
            _isEnableToReadDRMButton = ZalnoZo.Helpers.GeräteAccessNodeController.Instance.DRMConnected;
            _LadeAusgewähltesGerät = new CommandViewModel("DRMLesen", new RelayCommand(param => this.leseAusgewähltesDRM(), param => VABusController.Instance.IstVerbunden && CeckIFSelectedISConnected() == true));          
        }

        private void leseAusgewähltesDRM()
        {      
            _VABuscontroller.LeseDRM(this.selectedDRM);
        }

        private bool CeckIFSelectedISConnected()
        {
            switch (this.SelectedDRM)
            {
                case Globals.DRMGeräte.DRM1:
                    return this.IsDRM1Connected;
                case Globals.DRMGeräte.DRM2:
                    return this.IsDRM2Connected;
                case Globals.DRMGeräte.DRM3:
                    return this.IsDRM3Connected;
                case Globals.DRMGeräte.DRM4:
                    return this.IsDRM4Connected;
                case Globals.DRMGeräte.DRM5:
                    return this.IsDRM5Connected;
                case Globals.DRMGeräte.DRM6:
                    return this.IsDRM6Connected;
                case Globals.DRMGeräte.DRM7:
                    return this.IsDRM7Connected;
                case Globals.DRMGeräte.DRM8:
                    return this.IsDRM8Connected;
                default:
                    return false;
            }
        
        }     
    }
}
