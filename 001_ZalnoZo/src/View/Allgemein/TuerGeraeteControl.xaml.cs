/*
 * Shows the names of one door's devices, built from a door number that starts at 1: COM, DIM, DRM,
 * ELM and FPM, each followed by that number. The five names are computed on every read and store
 * nothing, so the DoorNumber setter is the one place that must announce them to bindings.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using ZalnoZo.Data;

namespace ZalnoZo.View.Allgemein
{
    /// <summary>
    /// Interaction logic for TuerGeräteControl.xaml
    /// </summary>
    public partial class TuerGeräteControl : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Backing value for DoorNumber; with the default 1 the names read "COM 1", "DIM 1" and so
        /// on before anything is set.
        /// </summary>
        int doorNumber = 1;
        public TuerGeräteControl()
        {
            InitializeComponent();
        }
        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        public int DoorNumber
        {
            get
            {
                return this.doorNumber;
            }
            set
            {
                this.doorNumber = value;
                // There is no equality check, so assigning the same number raises all six notices
                // again.
                this.OnPropertyChanged("DoorNumber");
                this.OnPropertyChanged("COMName");
                this.OnPropertyChanged("DIMName");
                this.OnPropertyChanged("DRMName");
                this.OnPropertyChanged("ELMName");
                this.OnPropertyChanged("FPMName");
            }
        }

        public string COMName
        {
            get { return String.Format("COM {0}", this.DoorNumber); }
        }
        public string DIMName
        {
            get { return String.Format("DIM {0}", this.DoorNumber); }
        }
        public string DRMName
        {
            get { return String.Format("DRM {0}", this.DoorNumber); }
        }
        public string ELMName
        {
            get { return String.Format("ELM {0}", this.DoorNumber); }
        }
        public string FPMName
        {
            get { return String.Format("FPM {0}", this.DoorNumber); }
        }


        private void OnPropertyChanged(string prop)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(prop));
            }
        }
    }
}
