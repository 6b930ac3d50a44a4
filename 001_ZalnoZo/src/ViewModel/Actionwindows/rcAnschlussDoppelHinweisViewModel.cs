/*
 * Same structure as the logical-number duplicate notice: two lists of possible duplicates (entries
 * and service names), two tables collapsed until the ShowContent command runs makeVisible, and
 * canExecShowButton then disabling the button. Here makeVisible checks only for null, not for
 * rows, so one click shows both tables whenever the lists are set, even if they are empty.
 */
using System.Collections.ObjectModel;
using ZalnoZo.DataAccess;
using ZalnoZo.Model.Rufkontrolle.RCDIM;
using System.Windows;
using ZalnoZo.Helpers;


namespace ZalnoZo.ViewModel.Actionwindows
{
    class rcAnschlussDoppelHinweisViewModel : WorkspaceViewModel
    {
        /// <summary>
        /// Initialized empty and non-null, so makeVisible's null check passes unless the setter is
        /// given null.
        /// </summary>
        ObservableCollection<RD_DIM_DRM_COMEintragModel> _möglicheEintragsDublikate = new ObservableCollection<RD_DIM_DRM_COMEintragModel>();

        Visibility _servicenamenTabelleVisible = Visibility.Collapsed;
        public Visibility ServicenamenTabelleVisible
        {
            get
            {
                return _servicenamenTabelleVisible;
            }
            set
            {
                _servicenamenTabelleVisible = value;
                OnPropertyChanged("ServicenamenTabelleVisible");
            }
        }

        Visibility _einträgeTabelleVisible = Visibility.Collapsed;
        public Visibility EinträgeTabelleVisible
        {
            get
            {
                return _einträgeTabelleVisible;
            }
            set
            {
                _einträgeTabelleVisible = value;
                OnPropertyChanged("EinträgeTabelleVisible");
            }
        }




        public ObservableCollection<RD_DIM_DRM_COMEintragModel> MöglicheEintragsDublikate
        {
            get
            {
                return _möglicheEintragsDublikate;
            }
            set
            {
                _möglicheEintragsDublikate = value;
                OnPropertyChanged("MöglicheEintragsDublikate");

            }
        }


        ObservableCollection<DIMServiceName> _möglichServicenamenDublikate = new ObservableCollection<DIMServiceName>();

        public ObservableCollection<DIMServiceName> MöglichServicenamenDublikate
        {
            get
            {
                return _möglichServicenamenDublikate;
            }
            set
            {
                _möglichServicenamenDublikate = value;
                OnPropertyChanged("MöglichServicenamenDublikate");
            }
        }
        CommandViewModel _showContent = new CommandViewModel();

        /// <summary>
        /// The setter raises no change notification; the constructor's assignment replaces the
        /// default instance before the object is returned.
        /// </summary>
        public CommandViewModel ShowContent
        {
            get
            {
                return _showContent;
            }
            set
            {
                _showContent = value;
            }
        }

        // Konstruktor
        public rcAnschlussDoppelHinweisViewModel()
        {
            // Executing the button calls makeVisible; whether it is enabled is asked of
            // canExecShowButton.
            ShowContent = new CommandViewModel("Anzeigen",
                new RelayCommand(param => this.makeVisible(),
                    param => this.canExecShowButton()));

        }

        // Methoden
        public void makeVisible()
        {
            // ausgabe Bereich der RCDim-Namen mit dieser LN
            if (_möglicheEintragsDublikate != null)
            {
                // There is no Count check, so an empty but non-null list, such as the initial one,
                // still makes this table visible.
                EinträgeTabelleVisible = Visibility.Visible;
            }
            // Ausgabe Bereich Serivcenamenzuordnungsdatei 

            if (_möglichServicenamenDublikate != null)
            {
                ServicenamenTabelleVisible = Visibility.Visible;
            }
        }

        /// <summary>
        /// When neither list is null, one click makes both tables visible, so this returns false
        /// from then on.
        /// </summary>
        public bool canExecShowButton()
        {
            // Button Anzeigen nur aktiv solange noch keine Tabelle sichtbar ist
            if (EinträgeTabelleVisible == Visibility.Visible || ServicenamenTabelleVisible == Visibility.Visible)
                return false;

            return true;
        }
   }
}
