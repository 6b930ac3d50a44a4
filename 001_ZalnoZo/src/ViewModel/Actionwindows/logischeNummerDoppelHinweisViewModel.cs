/*
 * Holds two lists of possible duplicates, entries and service names, which callers fill through
 * the public collection properties. The ShowContent command runs makeVisible, which shows a table
 * only if its list has rows. canExecShowButton keeps the command enabled until either table is
 * visible.
 */
using System.Collections.ObjectModel;
using ZalnoZo.DataAccess;
using ZalnoZo.Model.Rufkontrolle.RCDIM;
using System.Windows;
using ZalnoZo.Helpers;





namespace ZalnoZo.ViewModel.Actionwindows
{
    public class logischeNummerDoppelHinweisViewModel:WorkspaceViewModel
    {
        /// <summary>
        /// Starts as an empty collection, not null; the setter can replace it, and makeVisible
        /// reads whichever collection is current.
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
        /// <summary>
        /// The default instance from this initializer is replaced in the constructor before the
        /// object is returned.
        /// </summary>
        CommandViewModel _showContent = new CommandViewModel();

        /// <summary>
        /// Unlike the other properties, its setter raises no OnPropertyChanged.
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
        public logischeNummerDoppelHinweisViewModel() 
        {
            // The label and two delegates drive the button: executing it calls makeVisible, and
            // whether it is enabled comes from canExecShowButton.
            ShowContent = new CommandViewModel("Anzeigen",
                new RelayCommand(param => this.makeVisible(),
                    param => this.canExecShowButton()));
            
        }
 
        // Methoden
        public void makeVisible()
        {
            // ausgabe Bereich der RCDim-Namen mit dieser LN
            if (_möglicheEintragsDublikate != null && _möglicheEintragsDublikate.Count > 0 )
            { 
                 // A null or empty list leaves its table collapsed. For example, 2 entry
                 // duplicates and 0 service names show only the entries table.
                 EinträgeTabelleVisible = Visibility.Visible;
            }
            // Ausgabe Bereich Serivcenamenzuordnungsdatei 

            if (_möglichServicenamenDublikate != null && _möglichServicenamenDublikate.Count > 0 )
            { 
                ServicenamenTabelleVisible = Visibility.Visible;
            }
        }


        /// <summary>
        /// makeVisible never collapses a table, so this returns false for good after a click that
        /// shows anything. If both lists are empty, that click changes nothing and the button stays
        /// enabled.
        /// </summary>
        public bool canExecShowButton()
        {
            // Button Anzeigen nur aktiv solange noch keine Tabelle sichtbar ist
            if(EinträgeTabelleVisible ==Visibility.Visible || ServicenamenTabelleVisible ==Visibility.Visible)
               return false;
            return true;
        }
    }
}
