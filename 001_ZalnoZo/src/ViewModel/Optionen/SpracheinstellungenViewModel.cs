using System.Collections.ObjectModel;
using System.Windows.Media;
using ZalnoZo.Controller;
using static ZalnoZo.Data.Globals;
using ZalnoZo.DataAccess;
using ZalnoZo.Helpers;
using ZalnoZo.Properties;

namespace ZalnoZo.ViewModel.Optionen
{
    /// <summary>
    /// ViewModel zu den Spracheinstellungen der Anwendung. Die Properties geben die Verfügbaren Sprachen und die gerade eingestellte Sprache an.
    /// </summary>
    public class SpracheinstellungenViewModel : WorkspaceViewModel
    {
        #region fields
        
        /// <summary>
        /// Lebenszyklusmanager, merkt sich ob ein Neustart nötig ist
        /// </summary>
        private BRIVOTO64LifeCircleManager appManager = BRIVOTO64LifeCircleManager.Instance;

        /// <summary>
        /// Projektdatenvbwaltung
        /// </summary>
        private XMLProjectdataManager _manager = XMLProjectdataManager.Instance;

        /// <summary>
        /// Beim Programmstart eingestellte Sprache
        /// </summary>
        private string _saveforStartup = "";

        /// <summary>
        /// Liste der Sprachen
        /// </summary>
        private ObservableCollection<string> _sprachenListe = GlobalHelpers.getLanguageCollection();

        /// <summary>
        /// Ausgewählte Sprache. Ist abgeleitet von den Programmeinstellungen
        /// </summary>
        private string _SprachAuswahl = GlobalHelpers.uiCulturstringIntoLanguage(Settings.Default.CultureInfo);

        #endregion fields

        /// <summary>
        /// Hintergrundfarbe für Menüinhalt
        /// </summary>
        public SolidColorBrush MenuebackgroundColor
        {
            get { return Data.Globals.MENUBACKGROUND; }
        }

        /// <summary>
        /// True only when no project is loaded and the default project is no longer active; the
        /// name says the opposite.
        /// </summary>
        public bool isProjectLoaded
        {
            get
            {

                if (_manager.IsProjectLoaded || _manager.IsStillDefaultProject)
                {
                    return false;
                }
            return true;
            }
        }

        public ObservableCollection<string> SprachenListe
        {
            get { return _sprachenListe; }
            set { _sprachenListe = value;}
        }

        public string SprachAuswahl
        {
            get { return _SprachAuswahl; }
            set
            {

                // Null and the unchanged value are ignored; any other choice is written to the
                // user settings at once and applies after a restart.
                if (value != null
                    && !_SprachAuswahl.Equals(value))
                {
                    _SprachAuswahl = value;
                    Settings.Default.CultureInfo = GlobalHelpers.uiLanguageIntoCulturstring(_SprachAuswahl);
                    Settings.Default.Save();
                    LoggingHandler.Instance.WriteToLog(new Log("Programmsprache eingestellt auf: " + _SprachAuswahl.ToString(), TypeMessageBox.Info), Data.Globals.LogLevel.Info);

                    // A restart is requested only while the choice differs from the language set
                    // at startup; switching back clears it.
                    if (_saveforStartup == value)
                        appManager.NeedRestart = false;

                    else appManager.NeedRestart = true;
                        OnPropertyChanged("SprachAuswahl");
                }
            }
        }

        #region Methods
        /// <summary>
        /// Ctor setzung der Start-Sprache
        /// </summary>
        public SpracheinstellungenViewModel()
        {
            // The startup language is read from the same settings as the field initializer, before
            // any change is made.
            _saveforStartup = GlobalHelpers.uiCulturstringIntoLanguage(Settings.Default.CultureInfo);
        }

        /// <summary>
        /// Method wird aufgerufen wenn die View die initialisierung abgescholssen hat um die Combobox richtig setzten zu können
        /// </summary>
        public void initSelected()
        {
            // Called once the view has loaded, so the combobox can show the stored language; an
            // unknown language leaves it unselected.
            if (_sprachenListe.Contains(_saveforStartup))
            {
                SprachAuswahl = _saveforStartup;
            }
        }

        #endregion Methods
    }
}
