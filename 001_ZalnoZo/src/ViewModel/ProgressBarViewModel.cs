/*
 * Holds the state a progress display binds to: a headline, two text lines, a bar text, minimum,
 * maximum and current value, an in-progress flag with its inverse, whether cancelling is enabled,
 * and fields for an error dialog. Most setters raise OnPropertyChanged from
 * MainModelNotificationClass. ShowErrorWindowDialog, the two error strings, Witdh and Height only
 * store their value. The class has no logic of its own: a caller picks one of three constructors
 * and then pushes updates through the properties.
 */
using ZalnoZo.Helpers;
using ZalnoZo.Controller;
using static ZalnoZo.Data.Globals;
using ZalnoZo.ViewModel.Zutrittskontrolle;

namespace ZalnoZo.ViewModel
{
    /// <summary>
    /// ViewModel für die Fortschrittsanzeige
    /// </summary>
    class ProgressBarViewModel : MainModelNotificationClass
    {
        /// <summary>
        /// Signature of the callback taken by the single-argument constructor: no parameters and no
        /// return value.
        /// </summary>
        public delegate void beendeThread();
        #region fields
        
        /// <summary>
        /// Method zum abbrechen des akutellen Threads
        /// </summary>
        private beendeThread meinEndeThread;
       
        /// <summary>
        /// Befehl für ende
        /// </summary>
        private CommandViewModel _QuitProgress = new CommandViewModel();
        /// <summary>
        /// Momentaner Textwert
        /// </summary>
        private string _text = "";

        /// <summary>
        /// Momentan enabled
        /// </summary>
        private bool _abbruchEnableDisable;
       
       /// <summary>
        /// Momentane Warnung genereieren
        /// </summary>
        private bool _showErrorWindowDialog;

        /// <summary>
        /// Momentane Warnungsmeldung ob in progress
        /// </summary>
        private string _errorWindowDialogString = "";

        /// <summary>
        /// Momentane Warnungstitel wenn in progess
        /// </summary>
        private string _errorWindowDialogStringUberschrift = "";
        /// <summary>
        /// Text shown on the progress display; each one starts empty and is changed only through
        /// its notifying property.
        /// </summary>
        private string _Überschrift = "";
        private string _TextZeile1 = "";
        private string _TextZeile2 = "";
        /// <summary>
        /// Starts false; IsNotInProgress is computed from it rather than stored.
        /// </summary>
        private bool _IsInProgress = false;
        /// <summary>
        /// Range and current position of the bar. They start at 0 unless the size-and-range
        /// constructor sets them.
        /// </summary>
        private double _minum;
        private double _maximum;
        private double _value;
        /// <summary>
        /// Sizes are kept as strings and handed back unchanged; the class never parses them.
        /// </summary>
        private string _width = "";
        private string _height = "";



        

        #endregion fields
        #region Props
        /// <summary>
        /// Property für abfrage des AbfrageCommands
        /// </summary>
        public CommandViewModel QuitProgress{
            // Starts as an empty CommandViewModel from the field initializer; no constructor here
            // replaces it.
            get { return _QuitProgress; }
            set { _QuitProgress = value; OnPropertyChanged("QuitProgress"); }
            }

        public bool AbbruchEnableDisable 
        {
            get { return _abbruchEnableDisable; }
            set { _abbruchEnableDisable = value; OnPropertyChanged("AbbruchEnableDisable"); }
        }

        /// <summary>
        /// The setter stores the value without raising PropertyChanged; the two error strings below
        /// behave the same way.
        /// </summary>
        public bool ShowErrorWindowDialog
        {
            get { return _showErrorWindowDialog; }
            set { _showErrorWindowDialog = value; }
        }

        public string ErrorWindowDialogString
        {
            get { return _errorWindowDialogString; }
            set { _errorWindowDialogString = value; }
        }

        public string ErrorWindowDialogStringUberschrift
        {
            get { return _errorWindowDialogStringUberschrift; }
            set { _errorWindowDialogStringUberschrift = value; }
        }

        public string BarText
        {
            get { return _text; }
            set { _text = value; OnPropertyChanged("BarText"); }
        }

        public string Überschrift
        {
            get { return _Überschrift; }
            set { _Überschrift = value; OnPropertyChanged("Überschrift"); }
        }

        public string TextZeile1
        {
            get { return _TextZeile1; }
            set { _TextZeile1 = value; OnPropertyChanged("TextZeile1"); }
        }

        public string TextZeile2
        {
            get { return _TextZeile2; }
            set { _TextZeile2 = value; OnPropertyChanged("TextZeile2"); }
        }

        public double Minimum
        {
            get { return _minum; }
            set { _minum = value; OnPropertyChanged("Minimum"); }
        }
        /// <summary>
        /// Computed from IsInProgress on each read, for bindings that need the inverse state.
        /// </summary>
        public bool IsNotInProgress
        {
            get { return !IsInProgress; }
        }
        public bool IsInProgress
        {
            get { return _IsInProgress; }
            set { _IsInProgress = value; OnPropertyChanged("IsInProgress"); }
        }
        public double Maximum
        {
            get { return _maximum; }
            set { _maximum = value; OnPropertyChanged("Maximum"); }
        }
        public double  Value
        {
            get { return _value; }
            set { _value = value; OnPropertyChanged("Value"); }
        }
        /// <summary>
        /// Like Height, the setter stores the string without change notification.
        /// </summary>
        public string Witdh
        {
            get { return _width; }
            set { _width = value;  }
        }
        public string Height
        {
            get { return _height; }
            set { _height = value;  }
        }
        #endregion Props
        #region CTR
        /// <summary>
        /// Defaultctor
        /// </summary>
        public ProgressBarViewModel()
        {

        }
       
        /// <summary>
        /// OverloadCTR
        /// </summary>
        /// <param name="width"></param>
        /// <param name="heigth"></param>
        /// <param name="value"></param>
        /// <param name="min"></param>
        /// <param name="max"></param>
        /// <param name="text"></param>
        public ProgressBarViewModel(string width, string heigth, double value, double min, double max, string text)
        {
            // Writes the backing fields rather than the properties, so construction raises no
            // PropertyChanged events. Value, minimum and maximum are stored as given, with no
            // check that minimum ≤ value ≤ maximum; for example, a value of 150 with a maximum of
            // 100 is kept as 150.
            _width = width;
            _height = heigth;
            _value = value;
            _minum = min;
            _maximum = max;
        }

        /// <summary>
        /// OveroloadCTR mit Abbruchmeldung
        /// </summary>
        /// <param name="moep"></param>
        public ProgressBarViewModel(beendeThread moep)
        {
            // Only this constructor sets meinEndeThread; with the other two, it stays null.
            meinEndeThread = moep;
        }
        #endregion CTR
    }
}
