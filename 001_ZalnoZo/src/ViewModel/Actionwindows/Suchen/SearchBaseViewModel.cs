/*
 * Serves as the abstract base for search view models. It holds the search string, the criteria
 * list, the search direction, and the current and last-selected indices. Two commands either
 * continue the search or reset the index to 0 and search again; both dispatch by SuchRichtung to
 * forward and backward searches that derived classes implement along with MaxEinträge. InsContains
 * gives them a case-insensitive, culture-aware substring test that returns false instead of
 * throwing on null input.
 */
using ZalnoZo.Controller;
using ZalnoZo.Helpers.Datatypes;
using System.Collections.ObjectModel;
using System.Globalization;
using System;
using static ZalnoZo.Data.Globals;

namespace ZalnoZo.ViewModel.Actionwindows.Suchen
{
    public abstract class SearchBaseViewModel : WorkspaceViewModel
    {
        #region MemberVariables
        private ObservableCollection<CustomSearchType> _suchKriteriumsliste;
        /// <summary>
        /// Cleared directly through the field when restarting from the list start, so no change
        /// notification is raised for it.
        /// </summary>
        private bool searchInProgress=false;
        private CommandViewModel _weitersuchen = new CommandViewModel();
        /// <summary>
        /// Defaults to First, so the search runs forward until the direction is changed.
        /// </summary>
        private RationSelect _SuchRichtung = RationSelect.First;
        private int _currentSearchIndexOfSelected;
        private CommandViewModel _SucheListenAnfang = new CommandViewModel();
        private int _currentSearchIndex;
        private CustomSearchType _currentSearchKrit;
        private string _suchstring = "";
        #endregion
        #region Constructor
        public SearchBaseViewModel()
        {
            // Both commands ignore their parameter and only choose between continuing and
            // restarting.
            WeitersuchenCommand = new CommandViewModel("suche", new RelayCommand(param => this.suchenCommand()));
            SucheListenAnfangCommand = new CommandViewModel("suche", new RelayCommand(param => this.suchenCommandBeginneAnfang()));
        }

        #endregion

        #region logic-Properties

        public RationSelect SuchRichtung
        {
            get { return _SuchRichtung; }
            set { _SuchRichtung = value; OnPropertyChanged("SuchRichtung"); }
        }

        #endregion

        #region Commands



        public CommandViewModel WeitersuchenCommand
        {
            get { return _weitersuchen; }
            set { _weitersuchen = value; }
        }
        public CommandViewModel SucheListenAnfangCommand
        {
            get { return _SucheListenAnfang; }
            set { _SucheListenAnfang = value; }
        }
        #endregion

        #region ViewProperties



        public ObservableCollection<CustomSearchType> SuchKriteriumsliste
        {
            get { return _suchKriteriumsliste; }
            set { _suchKriteriumsliste = value; OnPropertyChanged("SuchKriteriumsliste"); }
        }
        public string Suchstring
        {
            get { return _suchstring; }
            set { _suchstring = value; OnPropertyChanged("Suchstring"); }
        }
        #endregion

        #region Search-Methodes

        public CustomSearchType CurrentSearchKrit
        {
            get { return _currentSearchKrit; }
            set { _currentSearchKrit = value; OnPropertyChanged("CurrentSearchKrit"); }
        }

        public int CurrentSearchIndex
        {
            get { return _currentSearchIndex; }
            set { _currentSearchIndex = value; OnPropertyChanged("CurrentSearchIndex"); }
        }
        /// <summary>
        /// variable die weniger ist als wie dei CurrentSearchIndex Eigenschaft, da am Listenanfang gestartet wird.
        /// stellt die zuletzt ausgewähl des Eintrag dar.
        /// </summary>
        public int CurrentSearchIndexOfSelected
        {
            get { return _currentSearchIndexOfSelected; }
            // Raises only CurrentPostitionForView, the one-based form of this value, so the view
            // refreshes the position it displays.
            set { _currentSearchIndexOfSelected = value; OnPropertyChanged("CurrentPostitionForView"); }
        }
        /// <summary>
        /// Returns current index of Selected
        /// </summary>
        public int CurrentPostitionForView
        {
            // Converts the zero-based index for display, e.g. a stored index 0 shows as 1.
            get { return CurrentSearchIndexOfSelected + 1; }
        }
        public bool SearchInProgress
        {
            get { return searchInProgress; }
            set { searchInProgress = value; }
        }
        public void suchenCommand()
        {
            // First searches forward and Second searches backward; any other direction value does
            // nothing.
            if (SuchRichtung.Equals(RationSelect.First))
            {
                suchenVorwärts();
            }
            else if (SuchRichtung.Equals(RationSelect.Second))
            {
                suchenRückwärts();
            }
        }

        /// <summary>
        /// Methode fürs Starten der Suche am Listenanfang. wird ebend als parameter im relaycommand benutzt. 
        /// </summary>

        public void suchenCommandBeginneAnfang()
        {
            // The index and flag are reset before delegating, so the derived search starts at the
            // beginning of the list.
            CurrentSearchIndex = 0;
            searchInProgress = false;
            if (SuchRichtung.Equals(RationSelect.First))
            {
                suchenVorwärts();
            }
            else if (SuchRichtung.Equals(RationSelect.Second))
            {
                suchenRückwärts();
            }
        }
        private int useSearchIndex(string feld)
        {
            return 0;
        }
        public abstract void suchenVorwärts();

        public abstract void suchenRückwärts();
        /// <summary>
        /// Uses the current UI culture with IgnoreCase, e.g. "Anschluss" contains "ANSCH" and
        /// returns true. An empty value yields index 0 and therefore true.
        /// </summary>
        protected bool InsContains(string full, string value)
        {
            int index = 0;
            try
            {
                index = CultureInfo.CurrentUICulture.CompareInfo.IndexOf(full, value, CompareOptions.IgnoreCase);

            }
            catch (ArgumentNullException)
            {
                // ArgumentNullException is a subclass of ArgumentException, so it must be caught
                // first; both map to -1 and make the method return false.
                index = -1;
            }
            catch (ArgumentException)
            {
                index = -1;
            }
            if (index < 0)
                return false;
            return true;
        }
        /// <summary>
        /// Derived classes supply the number of entries their search covers.
        /// </summary>
        public abstract int MaxEinträge { get; }
        #endregion
    }
}
