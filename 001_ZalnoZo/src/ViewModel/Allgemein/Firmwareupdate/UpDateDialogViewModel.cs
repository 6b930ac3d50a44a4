/*
 * Backs the firmware update dialog, whose update action works on an FPM ini file. The
 * parameterless constructor restores stored paths from Settings and wires UpdateCommand to
 * updatemakeFirmwareupdate, gated by canEnable. canEnable needs an existing .ini path in FPMPfad
 * and a connected VABusController. On execution the ini is read and its first entry names the
 * firmware file beside the ini. Its next two entries become nine numbers, the FPM is searched for,
 * and the update is handed to VABusController.
 */
using System.Collections.ObjectModel;
using System;
using System.Windows.Controls;
using ZalnoZo.ViewModel;
using ZalnoZo.Properties;
using System.Windows.Media;
using ZalnoZo.Data;
using ZalnoZo.Controller;
using System.IO;
using ZalnoZo.Resources;
using ZalnoZo.Helpers;


namespace ZalnoZo.ViewModel.Allgemein.Firmwareupdate
{
    public class UpDateDialogViewModel : WorkspaceViewModel
    {
        private ObservableCollection<CommandViewModel> _globalcommands;
        private CommandViewModel _updateCommand = new CommandViewModel();
        private String _RCPfad = "";
        private String _ECPfad = "";
        private String _FPMPfad = "";
        private String _DRMPfad = "";
        private bool buttonendable = false;

        public SolidColorBrush MenuebackgroundColor
        {
            get { return Globals.MENUBACKGROUND; }
        }

        /// <summary>
        /// This constructor only stores the command collection. The paths stay empty and
        /// UpdateCommand stays the default CommandViewModel from the field initializer.
        /// </summary>
        public UpDateDialogViewModel(ObservableCollection<CommandViewModel> commands)
        {
            _globalcommands = commands;
        }

        public CommandViewModel UpdateCommand
        {
            get
            {
                return _updateCommand;
            }
            set
            {
                _updateCommand = value;
            }
        }

        public UpDateDialogViewModel()
        {
            // A stored path is taken over only if it is not "initial" and the file still exists.
            // Otherwise the field keeps its empty string. DRMPfad is not restored here.
            if (Settings.Default.RCFrimwareDatei != "initial" && File.Exists(Settings.Default.RCFrimwareDatei))
            {
                _RCPfad = Settings.Default.RCFrimwareDatei;
            }
            if (Settings.Default.ECFirmwareDatei != "initial" && File.Exists(Settings.Default.ECFirmwareDatei))
            {
                _ECPfad = Settings.Default.ECFirmwareDatei;
            }
            if (Settings.Default.FPMFirmwareDatei != "initial" && File.Exists(Settings.Default.FPMFirmwareDatei))
            {
                _FPMPfad = Settings.Default.FPMFirmwareDatei;
            }

            // canEnable is passed as the can-execute predicate, so availability follows the FPM
            // path and the bus connection at the moment it is queried.
            _updateCommand = new CommandViewModel("startUpdate", 
                new RelayCommand(param => this.updatemakeFirmwareupdate(),
                    param => this.canEnable()));
        }

        public ObservableCollection<CommandViewModel> Globalcommands
        {
            get
            {
                return _globalcommands;
            }
            set
            {
                _globalcommands = value;
            }
        }

        public bool UpdatenButtonEnable {
            get
            {
                return buttonendable;
            }
            set {
                buttonendable = value;
                OnPropertyChanged("UpdatenButtonEnable");
            }
        }

        #region Properties

        public String RCPfad
        {
            get
            {
                return _RCPfad;
            }
            set
            {
                // A path to a missing file is ignored: the old value stays and no notification is
                // raised. ECPfad and DRMPfad behave the same way.
                if (File.Exists(value))
                {
                    _RCPfad = value;
                    canEnable();
                    OnPropertyChanged("RCPfad");
                }
            }
        }

        public String ECPfad
        {
            get
            {
                return _ECPfad;
            }
            set
            {
                if (File.Exists(value))
                {
                    _ECPfad = value;
                    OnPropertyChanged("ECPfad");
                    canEnable();
                }
            }
        }

        public String FPMPfad
        {
            get
            {
                return _FPMPfad;
            }
            set
            {
                // Any value is stored here, including an empty string or a missing file. canEnable
                // rejects such paths afterwards.
                _FPMPfad = value;
                OnPropertyChanged("FPMPfad");
               canEnable();

            }
        }

        public String DRMPfad
        {
            get
            {
                return _DRMPfad;
            }
            set
            {
                if (File.Exists(value))
                {
                    _DRMPfad = value;
                    OnPropertyChanged("DRMPfad");
                    canEnable();
                }
            }
        }
        #endregion

        /// <summary>
        /// Returns true only when FPMPfad is non-empty, the file exists, it ends in ".ini" or
        /// ".INI" and VABusController reports a connection. Other casings such as ".Ini" give
        /// false. An existing fpm.ini with the bus disconnected also gives false.
        /// </summary>
        private bool canEnable ()
        {
            if (FPMPfad != "" && File.Exists(FPMPfad) && (FPMPfad.EndsWith(".ini") || FPMPfad.EndsWith(".INI")))
            {
                if (VABusController.Instance.IstVerbunden)
                {
                    return true;
                }
            }
            return false;
        }

        private void updatemakeFirmwareupdate()
        {
            if (File.Exists(FPMPfad))
            {
                String[] fpmdate = GlobalHelpers.ReadFPMFirmwareIni(FPMPfad);
                // A null result from the ini reader ends the update without any message.
                if (fpmdate != null)
                {
                    // The firmware file is the name in entry 0, resolved in the ini file's own
                    // directory.
                    if (File.Exists(Path.GetDirectoryName(FPMPfad) + "//" + fpmdate[0]))
                    {

                        // The first eight values are two-character pieces of entry 1 and then of
                        // entry 2, each taken at offsets 6, 4, 2 and 0 and converted with
                        // HexToDec. The ninth value is all of entry 1 converted at once, so
                        // fpmdate needs at least three entries.
                        int[] values = { GlobalHelpers.HexToDec(GlobalHelpers.Mid(fpmdate[1], 6, 2)), GlobalHelpers.HexToDec(GlobalHelpers.Mid(fpmdate[1], 4, 2)), 
                                               GlobalHelpers.HexToDec(GlobalHelpers.Mid(fpmdate[1], 2, 2)), GlobalHelpers.HexToDec(GlobalHelpers.Mid(fpmdate[1], 0, 2)), 
                                               GlobalHelpers.HexToDec(GlobalHelpers.Mid(fpmdate[2], 6, 2)), GlobalHelpers.HexToDec(GlobalHelpers.Mid(fpmdate[2], 4, 2)),
                                               GlobalHelpers.HexToDec(GlobalHelpers.Mid(fpmdate[2], 2, 2)), GlobalHelpers.HexToDec(GlobalHelpers.Mid(fpmdate[2], 0, 2)),
                                               GlobalHelpers.HexToDec(fpmdate[1])}; 

                        
                        // sucheFPM and updateAnschlussController run before FPMConnected is read,
                        // so the check below sees their results.
                        VABusController.Instance.sucheFPM();
                        GeräteAccessNodeController.Instance.updateAnschlussController();

                        if(GeräteAccessNodeController.Instance.FPMConnected)
                        {
                            VABusController.Instance.updateFPMFirmware(Path.GetDirectoryName(FPMPfad) + "//" + fpmdate[0], values, fpmdate);
                        }
                        else
                        {
                            MessageController.InfoBoxasDialog(Informessages.VABUSInfoFPMUpdateFPMNotFound);
                        }                      

                    }
                    else
                    {
                        MessageController.ErrorBox(Informessages.FirmwareFileNotFoundError + Environment.NewLine +  Path.GetDirectoryName(FPMPfad) + "//" + fpmdate[0]);
                    }
                }
            }
            else
            {
                // Reached when the ini file itself is missing. The message shows the configured
                // path.
                MessageController.ErrorBox(Informessages.FirmwareFileNotFoundErrorIni + Environment.NewLine + FPMPfad);
            }

        }
    }
}
