using System;
using System.Security.Cryptography;
using System.Security;
using ZalnoZo.DataAccess;
using ZalnoZo.Controller;
using ZalnoZo.SecurityandModus;
using System.Windows;
using ZalnoZo.View.Optionen;
using UserMode = ZalnoZo.Data.Globals.UserMode;
using TypeMessageBox = ZalnoZo.Data.Globals.TypeMessageBox;
using LogLevel = ZalnoZo.Data.Globals.LogLevel;

namespace ZalnoZo.ViewModel.Optionen
{
    /// <summary>
    /// Login dialog: checks the entered password for the selected user role and sets the current
    /// user.
    /// </summary>
    class BenutzeranmeldungViewModel : WorkspaceViewModel
    {
        private CommandViewModel _AnmeldenCommand = new CommandViewModel();

        // Das eingegebene Passwort, das gegen den gespeicherten Wert geprüft wird
        private string _password="";

        public BenutzeranmeldungViewModel()
        {
            AnmeldenCommand = new CommandViewModel(
                "Anmelden",
                new RelayCommand(param => this.checkpassword(param)));
        }
        
        private UserMode readionbouttonauswahl;
       /// <summary>
        /// Befehl zum Anmelden des Benutzers.
       /// </summary>
        public CommandViewModel AnmeldenCommand
        {
            get
            {
                return _AnmeldenCommand;
            }
            set
            {
                _AnmeldenCommand = value;
                OnPropertyChanged("AnmeldenCommand");
            }
        }

        public string Password
        {
            get
            {
                return _password;
            }
            set
            {
                _password = value;
                OnPropertyChanged("Password");
            }
        }

        public UserMode Readionbouttonauswahl
        {
            get
            {
                return readionbouttonauswahl;
            }
            set
            {
                  readionbouttonauswahl = value;

                OnPropertyChanged("Readionbouttonauswahl");
            }
        }

        /// <summary>
        /// Always returns false and is not passed to the RelayCommand, which is built without a
        /// can-execute predicate.
        /// </summary>
        public bool canexecute() //Wann kann Befehl ausgeführt werden
        {
            return false;
        }

         /// <summary>
         /// parameter is expected to be the BenutzeranmeldungView. It is closed on success, and if
         /// it is any other type, the success path fails on messagebox being null.
         /// </summary>
         public void checkpassword(object parameter)
        {
            //Setzen von Authorized
            Boolean authorized = false;

            //Erstellen des VerschlüsselungsControllers, um das eingetragene Passwort zu prüfen.
            VerschlüsselungsController verschlüsselung = new VerschlüsselungsController();

            #region Properties
            BenutzeranmeldungView messagebox = parameter as BenutzeranmeldungView;
            #endregion

            // Only Janitor, Installateur and Expert are checked. Any other role, including None,
            // falls through with authorized still false and is treated as a wrong password.
            switch (Readionbouttonauswahl)
            {
                case UserMode.Janitor:
                    // Prüfen des PWs, wenn ja, dann authorized auf true, ansonsten auf false
                    if (verschlüsselung.validatePasswort(Password, Readionbouttonauswahl))
                    {
                        //Benutzer ist Hauswart.
                        authorized = true;
                    }
                    break;
                case UserMode.Installateur:
                    // Prüfen des PWs, wenn ja, dann authorized auf true, ansonsten auf false
                    if (verschlüsselung.validatePasswort(Password, Readionbouttonauswahl))
                    {
                        //Benutzer ist Installateur.
                        authorized = true;
                    }
                    break;
                case UserMode.Expert:
                    // Prüfen des PWs, wenn ja, dann authorized auf true, ansonsten auf false
                    if (verschlüsselung.validatePasswort(Password, Readionbouttonauswahl))
                    {
                        //Benutzer ist Experte.
                        authorized = true;
                    }
                    break;
            }

            //Überprüfung ist Nutzer erlaubt
            if (authorized == true)
            {
                // The role is written to the log before CurrentUser is changed, and the dialog is
                // closed only after the role has been set.
                LoggingHandler.Instance.WriteToLog(new Log("Benutzer erfolgreich angemeldet als: " + Readionbouttonauswahl.ToString(), TypeMessageBox.Info), LogLevel.Info);
                //Setzen des aktuellen Nutzers im LifeCircleManager
                BRIVOTO64LifeCircleManager.Instance.CurrentUser = Readionbouttonauswahl;
                
                messagebox.Close();
            }
            else
            {
                //Zurücksetzen des Nutzers auf keinen Nutzer
                BRIVOTO64LifeCircleManager.Instance.CurrentUser = UserMode.None;
                MessageController.InfoBoxasDialog(Resources.Informessages.FlaschesPW);
            }
        }
    }
}
