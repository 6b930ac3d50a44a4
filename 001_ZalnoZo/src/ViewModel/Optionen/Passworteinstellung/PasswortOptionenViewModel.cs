/*
 * Backs the password settings page. It exposes bound text fields with old, new and repeated
 * passwords for each user mode, plus flags that show inline success or failure messages. The
 * constructor wires three commands to RelayCommands. The two change commands are enabled only when
 * the new password is non-empty, matches its repetition, and the process runs as admin. Each
 * change method clears all message flags, checks the old password with VerschlüsselungsController,
 * encrypts the new one and writes it through the ConfigProvider singleton. The reset command
 * encrypts a master password constant for the user chosen by Readionbouttonauswahl, stores it and
 * reports the outcome in a dialog. The Enable properties read CurrentUser from the
 * BRIVOTO64LifeCircleManager singleton on every access.
 */
using System.IO.Ports;
using System;
using System.Windows;
using ZalnoZo.Helpers;
using ZalnoZo.ViewModel.Optionen.Passworteinstellung;
using ZalnoZo.Data;
using static ZalnoZo.Data.Globals;
using ZalnoZo.DataAccess;
using ZalnoZo.Properties;
using ZalnoZo.Controller;
using ZalnoZo.ViewModel.Zutrittskontrolle;
using ZalnoZo.Resources;
using ZalnoZo.SecurityandModus;

namespace ZalnoZo.ViewModel.Optionen.Passworteinstellung
{
    /// <summary>
    /// Every setter raises OnPropertyChanged with the property name as a string literal, so
    /// renaming a property means changing that literal too, or the view stops updating.
    /// </summary>
    public class PasswortOptionenViewModel : WorkspaceViewModel
    {
        #region fields

        /// <summary>
        /// Datacontroller zum Datenaustausch für Zutrittssystemprojekt zwischen den ViewMdodels und den DataProvider
        /// </summary>
        private ConfigProvider _configProvider = ConfigProvider.Instance;

        /// <summary>
        /// VerschlüsselungsController für gegenseitige Ver und Entschlüsselung
        /// </summary>
        private VerschlüsselungsController _vsController = new VerschlüsselungsController();

        /// <summary>
        /// Decides in setTODefaultMethode which master password constant is encrypted and for which
        /// user it is stored; until the view sets it, it holds the default value of UserMode.
        /// </summary>
        private UserMode _readionbouttonauswahl;

        /// <summary>
        /// These initializers create empty CommandViewModels; the constructor then replaces
        /// _changeJPW, _changeIPW and _setToDefault with instances backed by RelayCommands.
        /// </summary>
        private CommandViewModel _changeJPW = new CommandViewModel();
        private CommandViewModel _changeIPW = new CommandViewModel();
        private CommandViewModel _changeEPW = new CommandViewModel();
        private CommandViewModel _setToDefault = new CommandViewModel();
       

        /// <summary>
        /// Result flags for the two change forms. A change method ends with exactly one flag of its
        /// own pair set to true, and setAllInfosInvis clears all four at its start, so a message
        /// from an earlier attempt never stays visible next to a new one.
        /// </summary>
        private bool _JAshowMeldungChangeErfolgreich = false;
        private bool _IAshowMeldungChangeErfolgreich = false;          //Meldung nach Änderung Pw ob erfolgreich
        private bool _JAshowMeldungChangeNichtErfolgreich = false;
        private bool _IAshowMeldungChangeNichtErfolgreich = false;      //Meldung nach Änderung Pw ob erfolgreich


        /// <summary>
        /// _JAPassword is validated against the stored Janitor password, and _JNPassword is the
        /// value that gets encrypted and stored. _JNWPassword must equal _JNPassword before the
        /// change command can execute.
        /// </summary>
        private string _JAPassword = "";
        private string _JNPassword = "";
        private string _JNWPassword = "";

        /// <summary>
        /// Same roles as the fields above, used for UserMode.Installateur: _IAPassword is
        /// validated, and _INPassword must equal _INWPassword.
        /// </summary>
        private string _IAPassword = "";
        private string _INPassword = "";
        private string _INWPassword = "";

        private string _EAPassword = "";
        private string _ENPassword = "";
        private string _ENWPassword = "";

        #endregion fields

        #region Properties
        /// <summary>
        /// Auswahlbutton für welchen User das Password geändert werden soll 
        /// </summary>
        public UserMode Readionbouttonauswahl {
            get { return _readionbouttonauswahl; }
            set {
            _readionbouttonauswahl = value;
            OnPropertyChanged("Readionbouttonauswahl");
            }
        }

        /// <summary>
        /// Exposes the lifecycle manager's BGThreadPriority as an int so a view can bind it. The
        /// setter casts the int straight back to the enum, so any int is stored without a range
        /// check.
        /// </summary>
        public int BGThreadHighPrior
        {
            get
            {
                return (int)BRIVOTO64LifeCircleManager.Instance.BGThreadHighPrior; 
            }
            set
            {
                BRIVOTO64LifeCircleManager.Instance.BGThreadHighPrior = (BGThreadPriority)value ;
            }
        }

        /// <summary>
        /// Re-reads CurrentUser on each access, so it is true only while an Expert is logged in.
        /// </summary>
        public bool EnableThreadOptions
        {
            get
            {
                if (
                    BRIVOTO64LifeCircleManager.Instance.CurrentUser == UserMode.Expert
                    ) return true;
                else return false;
            }
        }
        /// <summary>
        /// Command für Änderung Password für Haumeister
        /// </summary>
        public CommandViewModel ChangeJPW
        {
            get { return _changeJPW; }
            set
            {
                _changeJPW = value; OnPropertyChanged("ChangeJPW");
            }
        }


        /// <summary>
        /// Command für Änderung Password für Installateur
        /// </summary>
        public CommandViewModel ChangeIPW
        {
            get { return _changeIPW; }
            set
            {
                _changeIPW = value; OnPropertyChanged("ChangeIPW");
            }
        }

        /// <summary>
        /// Command für Änderung Password für Expert
        /// </summary>
        public CommandViewModel ChangeEPW
        {
            get { return _changeEPW; }
            set
            {
                _changeEPW = value; OnPropertyChanged("ChangeEPW");
            }
        }

        /// <summary>
        /// Command für Setzen auf Defaultpasswort für Experte 
        /// </summary>
        public CommandViewModel SetToDefault
        {
            get
            {
                return _setToDefault;
            }
            set
            {
                _setToDefault = value;
                OnPropertyChanged("SetToDefault");
            }
        }

        /// <summary>
        /// Benötigte Variabeln für die verschiedenen PAsswortfelder
        /// </summary>
        public string JAPassword
        {
            get
            {
                return _JAPassword;
            }
            set
            {
                _JAPassword = value;
                OnPropertyChanged("JAPassword");
            }
        }
        public string JNPassword
        {
            get
            {
                return _JNPassword;
            }
            set
            {
                _JNPassword = value;
                OnPropertyChanged("JNPassword");
            }
        }
        public string JNWPassword
        {
            get
            {
                return _JNWPassword;
            }
            set
            {
                _JNWPassword = value;
                OnPropertyChanged("JNWPassword");
            }
        }
        public string IAPassword {
            get {
                return _IAPassword;
            }
            set
            {
                _IAPassword = value;
                OnPropertyChanged("IAPassword");
            }
        }
        public string INPassword {
            get {
                return _INPassword;
            }
            set
            {
                _INPassword = value;
                OnPropertyChanged("INPassword");
            }
        }
        public string INWPassword {
            get {
                return _INWPassword;
            }
            set
            {
                _INWPassword = value;
                OnPropertyChanged("INWPassword");
            }
        }
        public string EAPassword
        {
            get
            {
                return _EAPassword;
            }
            set
            {
                _EAPassword = value;
                OnPropertyChanged("EAPassword");
            }
        }
        public string ENPassword {
            get {
                return _ENPassword;
            }
            set
            {
                _ENPassword = value;
                OnPropertyChanged("ENPassword");
            }
        }
        public string ENWPassword {
            get {
                return _ENWPassword;
            }
            set
            {
                _ENWPassword = value;
                OnPropertyChanged("ENWPassword");
            }
        }
        //Informationsflags
        public bool JAshowMeldungChangeErfolgreich {
            get { return _JAshowMeldungChangeErfolgreich; }
            set { _JAshowMeldungChangeErfolgreich = value; OnPropertyChanged("JAshowMeldungChangeErfolgreich"); }
        }
        public bool IAshowMeldungChangeErfolgreich {
            get { return _IAshowMeldungChangeErfolgreich; }
            set
            {
                _IAshowMeldungChangeErfolgreich = value; OnPropertyChanged("IAshowMeldungChangeErfolgreich");
            }
        }

        public bool JAshowMeldungChangeNichtErfolgreich {
            get { return _JAshowMeldungChangeNichtErfolgreich; }
            set { _JAshowMeldungChangeNichtErfolgreich = value; OnPropertyChanged("JAshowMeldungChangeNichtErfolgreich"); }
        }

        public bool IAshowMeldungChangeNichtErfolgreich {
            get { return _IAshowMeldungChangeNichtErfolgreich; }
            set
            {
                _IAshowMeldungChangeNichtErfolgreich = value; OnPropertyChanged("IAshowMeldungChangeNichtErfolgreich");
            }
        }

        /// <summary>
        /// Gibt an ob das Programm als Admin läuft
        /// </summary>
        public bool ShowInfoIfNotAdmin
        {
            // Checked on every read, so the value is the admin state at the moment the binding
            // reads it.
            get { return GlobalHelpers.checkIFProcessIsRunningInAdminMode(); }
        }

        /// <summary>
        /// Gibt an ob der Experte angemeldet ist um Passworteinstellungen vorzunehmen
        /// </summary>
        public bool EnableExpertChangePWSettings
        {
            get
            {
                if (BRIVOTO64LifeCircleManager.Instance.CurrentUser == UserMode.Expert
                   )
                    return true;
                else return false;
            }
        }

        /// <summary>
        /// True for Expert or Installateur; Janitor and any other mode give false.
        /// </summary>
        public bool EnablePWOptionSettings
        {
            get
            {
                if (BRIVOTO64LifeCircleManager.Instance.CurrentUser == UserMode.Expert
                    || BRIVOTO64LifeCircleManager.Instance.CurrentUser == UserMode.Installateur
                    )
                    return true;
                else return false;
            }
        }

        #endregion Properties
        #region Ctor

        /// <summary>
        /// Ctor kreiert command
        /// </summary>
        public PasswortOptionenViewModel()
        {
            // Each CommandViewModel pairs a name with a RelayCommand; the second lambda is the
            // can-execute check that gates the button.
            _changeJPW = new CommandViewModel("JanitorChange", new RelayCommand(param => this.changeJanitorPasswortMethod(), param => this.canJanitorPWChange()));
            _changeIPW = new CommandViewModel("InstallerChange", new RelayCommand(param => this.changeInstallerPasswortMethod(), param => this.canInstallateurPWChange()));
            // Reset needs both admin mode and an Expert login. Unlike the change commands, it does
            // not look at any password field.
            _setToDefault = new CommandViewModel("SetDefaultExperte", new RelayCommand(param => this.setTODefaultMethode(), Param => (GlobalHelpers.checkIFProcessIsRunningInAdminMode() && EnableExpertChangePWSettings)));
        }
        #endregion Ctor

        #region Methoden
        /// <summary>
        /// Kann das Jansitzpasswort geändert werden?
        /// </summary>
        /// <returns></returns>
        private bool canJanitorPWChange()
        {
            // Example: new "abc" and repeat "abc" in admin mode give true. New "abc" and repeat
            // "abC" give false, because string.Equals compares ordinally and case-sensitively. An
            // empty new password gives false before Equals is reached, which also avoids a call on
            // null.
            if (
                !(string.IsNullOrEmpty(_JNPassword))
                && _JNPassword.Equals(_JNWPassword)
                && (GlobalHelpers.checkIFProcessIsRunningInAdminMode())
                )

                return true;
            return false;
        }

        /// <summary>
        /// Kann das Installateurspasswort geändert werden
        /// </summary>
        /// <returns></returns>
        private bool canInstallateurPWChange()
        {
            // Same rule as canJanitorPWChange, applied to the installer fields.
            if (
                !(string.IsNullOrEmpty(_INPassword))
                && _INPassword.Equals(_INWPassword) 
                && (GlobalHelpers.checkIFProcessIsRunningInAdminMode())
                )
                return true;
            return false;
        }

        /// <summary>
        /// Hasuemisterpasswort Änderungsmethode
        /// </summary>
        private void changeJanitorPasswortMethod()
        {
            // Clears every flag first, so the view only shows the outcome of this attempt.
            setAllInfosInvis();
            
            string encryptedPw = "";
            //erstes muss das User-Passwort verglichen werden
            if (!_vsController.validatePasswort(_JAPassword, UserMode.Janitor))
            {
                JAshowMeldungChangeNichtErfolgreich = true;
                JAshowMeldungChangeErfolgreich = false;
                return;
            }
            // An empty encryption result counts as failure, and the config is left untouched.
            encryptedPw = _vsController.verschlüsslePasswortJeNachUser(_JNPassword, UserMode.Janitor);
            if (string.IsNullOrEmpty(encryptedPw))
            {
                JAshowMeldungChangeNichtErfolgreich = true;
                JAshowMeldungChangeErfolgreich = false;
                return;
            }
           
            // The write happens only after both checks pass. If setUserPasswort throws, all four
            // flags are still false from setAllInfosInvis.
            _configProvider.setUserPasswort(UserMode.Janitor, encryptedPw);
            JAshowMeldungChangeNichtErfolgreich = false;
            JAshowMeldungChangeErfolgreich = true;
        }

        /// <summary>
        /// Installateurs Passwort änderungsmethode
        /// </summary>
        private void changeInstallerPasswortMethod()
        {
            // Same sequence as changeJanitorPasswortMethod, but for UserMode.Installateur with the
            // IA and IN fields and the IA result flags.
            setAllInfosInvis();
            
            string encryptedPw = "";
            //erstes muss das User-Passwort verglichen werden
            if (!_vsController.validatePasswort(_IAPassword, UserMode.Installateur))
            {
                IAshowMeldungChangeNichtErfolgreich = true;
                IAshowMeldungChangeErfolgreich = false;
                return;
            }
            encryptedPw = _vsController.verschlüsslePasswortJeNachUser(_INPassword, UserMode.Installateur);
            if (string.IsNullOrEmpty(encryptedPw))
            {
                IAshowMeldungChangeNichtErfolgreich = true;
                IAshowMeldungChangeErfolgreich = false;
                return;
            }

            _configProvider.setUserPasswort(UserMode.Installateur, encryptedPw);
           
            IAshowMeldungChangeNichtErfolgreich = false;
            IAshowMeldungChangeErfolgreich = true;
        }


        /// <summary>
        /// Methode für das Zurücksetzen von Pws auf Default. MasterPasswort vorgabe.
        /// </summary>
        private void setTODefaultMethode()
        {
            // Also clears the inline result flags, although this method reports its outcome
            // through a dialog.
            setAllInfosInvis();
            string encryptedPw = "";
            // Picks the master password constant that matches the selected user. For any UserMode
            // not listed here, no case runs, encryptedPw stays empty, and the error dialog is
            // shown.
            switch (Readionbouttonauswahl)
            {
                case UserMode.Janitor:
                    encryptedPw = _vsController.verschlüsslePasswortJeNachUser( Globals.MASTERPASSWORT_HAUSMEISTER, UserMode.Janitor);
                    break;
                case UserMode.Installateur:
                    encryptedPw = _vsController.verschlüsslePasswortJeNachUser( Globals.MASTERPASSWORT_INSTALLATEUR, UserMode.Installateur);
                    break;
                case UserMode.Expert:
                    encryptedPw = _vsController.verschlüsslePasswortJeNachUser( Globals.MASTERPASSWORT_EXPERT, UserMode.Expert);
                    break;
            }
            // Success is judged only by a non-empty encryption result. Either dialog appends the
            // user's localized name from getUserNameInLanguge to the resource message.
            if (!string.IsNullOrEmpty(encryptedPw))
            {
                _configProvider.setUserPasswort(Readionbouttonauswahl, encryptedPw);

                MessageController.InfoBoxasDialog(Informessages.SecurInfoExpert + " " + GlobalHelpers.getUserNameInLanguge(Readionbouttonauswahl));
            }
            else
            {
                MessageController.InfoBoxasDialog(Informessages.SecurErrExpert + " " +  GlobalHelpers.getUserNameInLanguge(Readionbouttonauswahl));
            }
        }

        /// <summary>
        /// Blendet alle Meldungen zur Passwortänderung aus
        /// </summary>
        private void setAllInfosInvis()
        {
            JAshowMeldungChangeErfolgreich = false;
            JAshowMeldungChangeNichtErfolgreich = false;
            IAshowMeldungChangeErfolgreich = false;
            IAshowMeldungChangeNichtErfolgreich = false;
        }
        #endregion Methoden

    }
}
