using System.Reflection;
using System.Resources;
using ZalnoZo.Resources;
using System;
using System.Diagnostics;
using static ZalnoZo.Data.Globals;
using ZalnoZo.Helpers;
using ZalnoZo.Controller;
using ZalnoZo.ViewModel.Zutrittskontrolle;

namespace ZalnoZo.ViewModel.Optionen
{
    /// <summary>
    /// ViewModel für Abfrage der ProgrammOptionen
    /// </summary>
    public class ProgrammbeschreibungViewModel : WorkspaceViewModel
    {
        #region Fields
        
        /// <summary>
        /// Command auf die Homepage des Herstellers
        /// </summary>
        private CommandViewModel openBrowser;    
                
        /// <summary>
        /// Command senden an die Email des Herstellers
        /// </summary>
        private CommandViewModel sendEmail;

        /// <summary>
        /// Buildnummber per Constant
        /// </summary>
        private string _buildNummer = "";

        /// <summary>
        /// Versionnummber aus der Assembly
        /// </summary>
        private string _Versionsnummer = "";

        /// <summary>
        /// Datum aus der Assemblyversion
        /// </summary>
        private string _datum = "";

        /// <summary>
        /// Relaseversion per Constant
        /// </summary>
        private string _RelaseVersion = "";

        /// <summary>
        /// Copyright per Constant
        /// </summary>
        private string _copyrightstring = "";

        #endregion Fields
        #region Ctr

        /// <summary>
        /// Versionsabfrage und setzen von commands
        /// </summary>
        public ProgrammbeschreibungViewModel()
        {
            //Hordware der DLL bzw programm
            Assembly myAssembly = Assembly.GetExecutingAssembly();  //aktuell laufende Programm Beschreibungen
            // Version and file version come from the running assembly; the file version supplies
            // the displayed number.
            Version myVersion = myAssembly.GetName().Version;

            FileVersionInfo myFileVersionInfo = FileVersionInfo.GetVersionInfo(myAssembly.Location);  //vollständige Versionsbeschreibung
            DateTime version = new DateTime(2000, 1, 1);
            // Build counts days since 1 Jan 2000 and Revision counts two-second steps
            // (864000000000 ticks per day, 20000000 per two seconds). Example: Build 100, Revision
            // 0 gives 11 Apr 2000.
            DateTime date = version.Add(new TimeSpan(myVersion.Build * 864000000000L + myVersion.Revision * 20000000L));
            // The date is formatted in the short date pattern of the current culture.
            _datum= date.ToShortDateString();
            _buildNummer = Data.Globals.BUILDNUMMBER;
            _RelaseVersion = Data.Globals.BuidState.Release + " Version";

            _Versionsnummer = string.Format("V {0}.{1}.{2}.{3}", myFileVersionInfo.ProductMajorPart, myFileVersionInfo.ProductMinorPart, myFileVersionInfo.ProductBuildPart, myFileVersionInfo.ProductPrivatePart);
            _copyrightstring = Data.Globals.COPYRIGHT + ViewUIStrings.O19;

            // Both commands have no CanExecute guard, so they are always enabled.
            openBrowser = new CommandViewModel(ViewUIStrings.O33,new RelayCommand(param => openBrowserWindow()));
            sendEmail = new CommandViewModel(ViewUIStrings.O34, new RelayCommand(param => sendEmailTo()));
        }
        #endregion Ctr
        #region Properties

        /// <summary>
        /// Method für Abfrage des Commands, zur Öffnung des Links im Browser
        /// </summary>
        public CommandViewModel OpenBrowser
        {
            get { return openBrowser; }
            set { openBrowser = value; }
        }

        /// <summary>
        /// Method für Abfrage des Commands zur Versendung einer Email an den Hersteller
        /// </summary>
        public CommandViewModel SendEmail
        {
            get { return sendEmail; }
            set { sendEmail = value; }
        }

        /// <summary>
        /// BuildNummber Hilfeproperty
        /// </summary>
        public string BuildNummer
        {
            get { return _buildNummer; }
            set { _buildNummer = value; OnPropertyChanged("BuildNummer"); }
        }

        /// <summary>
        /// Versionsnummer Hilfeproperty
        /// </summary>
        public string Versionsnummer
        {
            get { return _Versionsnummer; }
            set { _Versionsnummer = value; OnPropertyChanged("Versionsnummer"); }
        }

        /// <summary>
        /// Datum Hilfproperty
        /// </summary>
        public string Datum
        {
            get { return _datum; }
            set { _datum = value; OnPropertyChanged("Datum"); }
        }
        /// <summary>
        /// RelaseVersion Hilfeproperty
        /// </summary>
        public string RelaseVersion
        {
            get { return _RelaseVersion; }
            set { _RelaseVersion = value; OnPropertyChanged("RelaseVersion"); }
        }

        /// <summary>
        /// Copyright Hilfeproperty
        /// </summary>
        public string Copyrightstring
        {
            get { return _copyrightstring; }
            set { _copyrightstring = value; OnPropertyChanged("Copyrightstring"); }
        }
        #endregion Properties
        #region Methods

        /// <summary>
        /// Hilfemethode zum Öffnen des BrowserFensters mit link zur Webseite des Herstellers
        /// </summary>
        public void openBrowserWindow()
        {

            // Process.Start hands the link to the shell's default handler; a failure is shown in
            // an error box instead of being thrown.
            try
            {
                Process.Start("http://www.vendor.example");
            }
            catch (Exception ex)
            {
                MessageController.ErrorBox(ex.Message);
            }
        }

        /// <summary>
        /// Hilfsmethode zum Senden an die Email des Herstellers
        /// </summary>
        public void sendEmailTo()
        {
            try
            {
                // Opens the default mail client; errors are caught and reported the same way as
                // for the browser.
                Process.Start("mailto:info@vendor.example?subject=contact");
            }
            catch (Exception ex)
            {
                MessageController.ErrorBox(ex.Message);
            }
        }
        #endregion
    }
}
