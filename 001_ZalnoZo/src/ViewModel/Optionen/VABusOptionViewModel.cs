/*
 * Backs the VA bus serial port option. The view binds a list of port names and a selected port;
 * picking a different port logs it and passes it to the VABusController singleton through
 * SetComport. The constructor remembers the controller's FullComPortName at creation time.
 * initSelected, called directly or through ResetCommand, re-selects that remembered port when the
 * list contains it. The port lists are filled from GlobalHelpers.getPortCollection when the object
 * is built.
 */
using System.Collections.ObjectModel;
using System.IO.Ports;
using System.Windows.Media;
using System.Windows.Input;
using System;
using ZalnoZo.Controller;
using static ZalnoZo.Data.Globals;
using ZalnoZo.Helpers;

namespace ZalnoZo.ViewModel.Optionen
{
    /// <summary>
    /// ViewModel für Abfrage der VABus-Datenschcnittstellenoption.
    /// </summary>
    public class VABusOptionViewModel : WorkspaceViewModel
    {
        #region fields

        /// <summary>
        /// VABUsController für Verarbeitung von Schnittstellenbefehlen
        /// </summary>
        private VABusController _vABusController = VABusController.Instance;

        /// <summary>
        /// Command zum Setzen des beim Start eingestellten Com-Ports
        /// </summary>
        CommandViewModel cm = new CommandViewModel();

        /// <summary>
        /// Beim Programmstart eingestellter Com-Port
        /// </summary>
        private string saveforstartup = "";
        /// <summary>
        /// Both lists are filled once, at construction. _currentSystemComports is reassigned from
        /// SerialPort.GetPortNames when isOnlyOneComObjectAccessable runs.
        /// </summary>
        private ObservableCollection<string> _currentSystemComports = GlobalHelpers.getPortCollection();
        private ObservableCollection<string> _currentVAComPortList = GlobalHelpers.getPortCollection();
        private string _selectedVABusPort = "";

        #endregion fields

        #region ctr

        /// <summary>
        /// Ctor, merkt sich den eingestellten Com-Port und erstellt den Refresh-Command
        /// </summary>
        public VABusOptionViewModel()
        {
            saveforstartup = _vABusController.FullComPortName;
            // The refresh command only re-applies the remembered startup port; it does not rebuild
            // either port list.
            cm = new CommandViewModel("refresh", new RelayCommand(param => initSelected()));
        }

        #endregion ctr

        #region properties

        /// <summary>
        /// Hintergrundfarbe für Menüinhalt
        /// </summary>
        public SolidColorBrush MenuebackgroundColor
        {
            get { return Data.Globals.MENUBACKGROUND; }
        }

        public ICommand ResetCommand
        {
            get { return cm.Command; }
        }

        private  ObservableCollection<string> CurrentSystemComports
        {
            get { return _currentSystemComports; }
            set { _currentSystemComports = value; }
        }

        public ObservableCollection<string> CurrentVAComPortList
        {
            get { return _currentVAComPortList; }
            set { _currentVAComPortList = value; }
        }

        public string SelectedBusComPort
        {
            get { return _selectedVABusPort; }
            set {
                // Null and an unchanged name are ignored, so choosing the current port again
                // neither logs nor reconfigures the controller. SetComport runs before the field
                // is updated, so if it throws, the stored selection keeps its old value.
                if (value != null
                    && !_selectedVABusPort.Equals(value))
                {
                    LoggingHandler.Instance.WriteToLog(
                        new Log("SelectedBusComPort" + Data.Globals.SETTO + value.ToString(), TypeMessageBox.Info),
                        Data.Globals.LogLevel.Info);
                    _vABusController.SetComport(value);
                    _selectedVABusPort = value;
                    OnPropertyChanged("SelectedBusComPort");
                }
            }
        }

        /// <summary>
        /// Returns the inverse of IstVerbunden: true while the controller reports no connection,
        /// false while connected.
        /// </summary>
        public bool isConnectedToBus
        {
            get
            {
                if (VABusController.Instance.IstVerbunden)
                    return false;
                else
                    return true;
            }
        }

            #endregion properties

        #region methods

        /// <summary>
        /// If the remembered port is missing from the list, for example after the device was
        /// removed, the selection stays as it is. If it is already selected, the setter ignores it.
        /// </summary>
        public void initSelected()
        {
            if (_currentVAComPortList.Contains(saveforstartup))
            {
                SelectedBusComPort = saveforstartup;
            }
        }

        /// <summary>
        /// aktuell vorhandene Ports
        /// </summary>
        private void getCurrentsProts()
        {
            _currentSystemComports = new ObservableCollection<string>(SerialPort.GetPortNames());
        }


        /// <summary>
        /// Gibt an ob höchstens ein Com-Port im System vorhanden ist
        /// </summary>
        public bool isOnlyOneComObjectAccessable()
        {
            // Re-reads the system ports on every call. Zero or one port returns true; two or more
            // return false.
            _currentSystemComports = new ObservableCollection<string>(SerialPort.GetPortNames());
            if (_currentSystemComports.Count <= 1)
                return true;
            return false;
        }

        /// <summary>
        /// Prüfung auf Schnittstellen die mehrfach benutzt werden
        /// </summary>
        /// <returns></returns>
        public bool checkIfSamePorts()
        {
            return true;
        }
        #endregion methods
    }
}
