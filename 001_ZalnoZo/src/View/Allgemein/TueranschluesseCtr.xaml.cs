/*
 * Edits one door's device connections through the TuerProp dependency property, which binds
 * two-way by default. Most wrapper getters read the door in TuerProp, while the five ...Sr names
 * read _internalTuer; the setters change _internalTuer and assign it back to TuerProp. When
 * TuerProp receives a new value, OnTuerPropertyChanged takes it over as _internalTuer, turns the
 * DIM and DRM rows on or off from its DRMDIMNone mode and raises change notices for the wrapper
 * properties.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using ZalnoZo.Model.Allgemein;
using ZalnoZo.Data;

namespace ZalnoZo.View.Allgemein
{
    /// <summary>
    /// Interaction logic for TueranschluesseCtr.xaml
    /// </summary>
    public partial class TueranschluesseCtr : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Registered under the name "TuerProp" to match the wrapper below; one TürModel created at
        /// registration is the default value, and _internalTuer starts as a separate object until
        /// the callback runs.
        /// </summary>
        private static DependencyProperty TuerProperty =
    DependencyProperty.Register("TuerProp", typeof(TürModel), typeof(TueranschluesseCtr), new FrameworkPropertyMetadata(new TürModel(), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnTuerPropertyChanged));


        public TürModel TuerProp
        {
            get { return (TürModel)GetValue(TuerProperty); }
            set { SetValue(TuerProperty, value); }
        }



        /// <summary>
        /// Both row flags start enabled, the same state the NONE mode gives.
        /// </summary>
        bool _isDRMRowEnabled = true;
        bool _isDIMRowEnabled = true;

        /// <summary>
        /// Reads from TuerProp but writes to _internalTuer; unlike the other setters it raises no
        /// "TuerProp" notice itself, so a notice for Number comes only through the callback when
        /// WPF sees the assigned door as a new value.
        /// </summary>
        public string Number
        {
            get
            {
                return this.TuerProp.Number;
            }
            set
            {
                this._internalTuer.Number = value;
                this.TuerProp = this._internalTuer;
            }
        }

        /// <summary>
        /// Device name taken from _internalTuer rather than TuerProp; the two are the same object
        /// once the callback has run.
        /// </summary>
        public string DrmSr
        {
            get
            {
                return this._internalTuer.DRMName;
            }
            set 
            { 
            }
        }
        public string ComSr
        {
            get
            {
                return this._internalTuer.COMName;
            }
            set
            {
            }
        }
        public string DimSr
        {
            get
            {
                return this._internalTuer.DIMName;
            }
            set
            {
            }
        }
        public string ElmSr
        {
            get
            {
                return this._internalTuer.ELMName;
            }
            set 
            { 
            }
        }
        public string FpmSr
        {
            get
            {
                return this._internalTuer.FPMName;
            }
            set
            {
            }
        }
        /// <summary>
        /// Working copy the setters edit; after OnTuerPropertyChanged it refers to the very object
        /// held in TuerProp, so edits change the bound door in place.
        /// </summary>
        TürModel _internalTuer = new TürModel();
        /// <summary>
        /// Mode of the last door passed to the callback; setDIMOrDRMorNone reads the door's
        /// DRMDIMNone directly rather than this field.
        /// </summary>
        Globals.DIMORDRM _drimOrDRMorNone  = Globals.DIMORDRM.NONE; 
        public TueranschluesseCtr()
        {
            InitializeComponent();
        }


        public string Ueberschrift
        {
            get
            {
                return this.TuerProp.Name;
            }
            set
            {
                // Writes Name on _internalTuer, which is then assigned to TuerProp like the
                // other setters.
                this._internalTuer.Name = value;
                this.TuerProp = this._internalTuer;
                // Raised here as well because the callback only runs when WPF sees the assigned
                // door as different from the one TuerProp already held.
                this.OnPropertyChanged("TuerProp");
            }
        }

        /// <summary>
        /// The getter shows ComFirmewareAnzeige of the bound door while the setter stores the
        /// assigned value in ComFirmeware, so a binding displays the door's display form rather
        /// than exactly what was written; the other four firmware properties follow the same
        /// pattern.
        /// </summary>
        public string ComFirmeware
        {
            get
            {
                return this.TuerProp.ComFirmewareAnzeige;
            }
            set
            {
                this._internalTuer.ComFirmeware = value;
                this.TuerProp = this._internalTuer;
                this.OnPropertyChanged("TuerProp");
            }
        }

        public string DimFirmeware
        {
            get
            {
                return this.TuerProp.DimFirmewareAnzeige;
            }
            set
            {
                this._internalTuer.DimFirmeware = value;
                this.TuerProp = this._internalTuer;
                this.OnPropertyChanged("TuerProp");
            }
        }

        public string DrmFirmeware
        {
            get
            {
                return this.TuerProp.DrmFirmewareAnzeige;
            }
            set
            {
                this._internalTuer.DrmFirmeware = value;
                this.TuerProp = this._internalTuer;
                this.OnPropertyChanged("TuerProp");
            }

        }

        public string ElmFirmeware
        {
            get
            {
                return this.TuerProp.ElmFirmewareAnzeige;
            }
            set
            {
                this._internalTuer.ElmFirmeware = value;
                this.TuerProp = this._internalTuer;
                this.OnPropertyChanged("TuerProp");
            }
        }

        public string FpmFirmeware
        {
            get
            {
                return this.TuerProp.FpmFirmewareAnzeige;
            }
            set
            {
                this._internalTuer.FpmFirmeware = value;
                this.TuerProp = this._internalTuer;
                this.OnPropertyChanged("TuerProp");
            }
        }

        /// <summary>
        /// Each of the five device flags writes the matching Is...Enabled flag on the door and
        /// raises "TuerProp", not its own name; its own notice comes from OnNotifyChangeall when
        /// the callback runs.
        /// </summary>
        public bool Drm
        {
            get
            {
                return this.TuerProp.IsDRMEnabled;
            }
            set
            {
                this._internalTuer.IsDRMEnabled = value;
                this.TuerProp = this._internalTuer;
                this.OnPropertyChanged("TuerProp");
            }
        }

        public bool Elm
        {
            get
            {
                return this.TuerProp.IsELMEnabled;
            }
            set
            {
                this._internalTuer.IsELMEnabled = value;
                this.TuerProp = this._internalTuer;
                this.OnPropertyChanged("TuerProp");
           
            }
        }

        public bool Com
        {
            get
            {
                return this.TuerProp.IsCOMEnabled;
            }
            set
            {
                this._internalTuer.IsCOMEnabled = value;
                this.TuerProp = this._internalTuer;
                this.OnPropertyChanged("TuerProp");
            }
        }

        public bool Dim
        {
            get
            {
                return this.TuerProp.IsDIMEnabled;
            }
            set
            {
                this._internalTuer.IsDIMEnabled = value;
                this.TuerProp = this._internalTuer;
                this.OnPropertyChanged("TuerProp");

            }
        }
        
        public bool Fpm
        {
            get
            {
                return this.TuerProp.IsFPMEnabled;
            }
            set
            {
                this._internalTuer.IsFPMEnabled = value;
                this.TuerProp = this._internalTuer;
                this.OnPropertyChanged("TuerProp");
            }
        }

        /// <summary>
        /// Row state for the DRM line, set from the door's mode by setDIMOrDRMorNone.
        /// </summary>
        public bool IsDRMRowEnabled
        {
            get
            {
                return _isDRMRowEnabled;
            }
            set
            {
                _isDRMRowEnabled = value;
                OnPropertyChanged("IsDRMRowEnabled");
            }
        }

        public bool IsDIMRowEnabled
        {
            get
            {
                return _isDIMRowEnabled;
            }
            set
            {
                _isDIMRowEnabled = value;
                OnPropertyChanged("IsDIMRowEnabled");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Runs after WPF stores a new TuerProp value. Order matters: _internalTuer must point at
        /// the new door before setDIMOrDRMorNone reads its mode, and the row flags are settled
        /// before OnNotifyChangeall makes bindings read every wrapper again. Example: on an unbound
        /// control, setting Ueberschrift assigns _internalTuer, a different object from the
        /// registered default, so this runs and the control then works on that object.
        /// </summary>
        static void OnTuerPropertyChanged(DependencyObject source, DependencyPropertyChangedEventArgs tuerproperty)
        {
            TueranschluesseCtr uc = source as TueranschluesseCtr;
            TürModel m = (TürModel)tuerproperty.NewValue;
            uc._internalTuer = m;
            uc._drimOrDRMorNone = uc._internalTuer.DRMDIMNone;
            uc.setDIMOrDRMorNone();
            uc.OnNotifyChangeall();
        }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        /// <summary>
        /// Raises notices for the seventeen wrapper names so bindings re-read them after the door
        /// is swapped; the row flags and TuerProp are announced by setDIMOrDRMorNone instead.
        /// </summary>
        public void OnNotifyChangeall()
        {

            OnPropertyChanged("Dim");
            OnPropertyChanged("Fpm");
            OnPropertyChanged("Drm");
            OnPropertyChanged("Elm");
            OnPropertyChanged("Com");
            OnPropertyChanged("DimSr");
            OnPropertyChanged("FpmSr");
            OnPropertyChanged("DrmSr");
            OnPropertyChanged("ElmSr");
            OnPropertyChanged("ComSr");
            OnPropertyChanged("Number");
            OnPropertyChanged("ComFirmeware");
            OnPropertyChanged("DimFirmeware");
            OnPropertyChanged("ElmFirmeware");
            OnPropertyChanged("FpmFirmeware");
            OnPropertyChanged("DrmFirmeware");
            OnPropertyChanged("Ueberschrift");
            
        }


        /// <summary>
        /// Turns both rows back on, the state the NONE mode gives; the flags' setters already raise
        /// their names, so the two calls after them raise each a second time.
        /// </summary>
        void setBoxestoEnable()
        {
            this.IsDIMRowEnabled = true;
            this.IsDRMRowEnabled = true;
            this.OnPropertyChanged("IsDIMRowEnabled");
            this.OnPropertyChanged("IsDRMRowEnabled");
        }
        
       /// <summary>
       /// NONE enables both rows, DIM only the DIM row and DRM only the DRM row. Any other value
       /// leaves the flags as they were. The flags are set through their properties, so each
       /// IsDIMRowEnabled and IsDRMRowEnabled change is raised.
       /// </summary>
       void setDIMOrDRMorNone()
        {
            // Each branch returns after its match, so at most one mode applies per call.
            if(_internalTuer.DRMDIMNone == Globals.DIMORDRM.NONE)
            {
                this.IsDIMRowEnabled = true;
                this.IsDRMRowEnabled = true;
                this.OnPropertyChanged("TuerProp");
                return;
            }
            if(_internalTuer.DRMDIMNone == Globals.DIMORDRM.DIM)
            {
                this.IsDIMRowEnabled = true;
                this.IsDRMRowEnabled = false;
                this.OnPropertyChanged("TuerProp");
                return;
            }
            if(this._internalTuer.DRMDIMNone == Globals.DIMORDRM.DRM)
            {
                this.IsDIMRowEnabled = false;
                this.IsDRMRowEnabled = true;
                this.OnPropertyChanged("TuerProp");
                return;
            }
        }





    }
}
