using System;
using System.Linq;
using System.Threading;
using ZalnoZo.ViewModel;
using System.Windows;
using System.Windows.Threading;
using System.Diagnostics;
using ZalnoZo.ViewModel.Zutrittskontrolle;

using ZalnoZo.Data;
using System.ComponentModel;
using System.Reflection;
using ZalnoZo.Controller.VaBus;
using System.Windows.Interop;
using System.Xml.Serialization;
using System.Collections.ObjectModel;
using Microsoft.Win32;
using ZalnoZo.View;
using ZalnoZo.Model.Zutrittskontrolle;
using System.Globalization;
using ZalnoZo.Properties;
using ZalnoZo.View.Zutrittskontrolle.FPM;
using ZalnoZo.Helpers;
using ZalnoZo.Helpers.Datatypes;
using System.Windows.Forms;
using System.Windows.Controls;
using ZalnoZo.CustomControlls;
using ZalnoZo.CustomControlls;
using System.Windows.Threading;

using ZalnoZo.Model.Rufkontrolle;
using ZalnoZo.Model.Rufkontrolle.RCDIM;

namespace ZalnoZo.Controller
{
    /// <summary>
    /// Der Controller des VABus
    /// </summary>
    public partial class VABusController : MainModelNotificationClass
    {
        #region Felder
        #region public

        /// <summary>
        /// Public flag that other parts of the controller read and write directly, without logging.
        /// </summary>
        public bool isResetOfDeviceNeededAfterProblem = false;

        //was the fingerprintsensor read in last eeprom read
        private bool fpmWasReadForNextStep = false;

        /// <summary>
        /// Der Hintergrund-Worker, der den Fortschritt im ProgressBar anzeigt.
        /// </summary>
        private BackgroundWorker ProgressBarBackGorundWorker;

        #endregion
        #region private
        /// <summary>
        /// Die Inforückmeldung der Messagebox.
        /// </summary>
        private System.Windows.Forms.DialogResult _InfoErrBoxResult;
        /// <summary>
        /// Wird der Hintergrundworker nach der Verarbeitung ausgeführt?
        /// </summary>
        private bool DoWorkAfterBB = false;

        private bool PauseBGWorker = false;

        private bool processWithNextBusOperation = false;

        bool _EndBGWorker = false;
        #region public
        #region FPM

        /// <summary>
        /// Every change of these flags is logged at Info level. This shows in the log how the
        /// step-by-step bus operations moved along.
        /// </summary>
        public bool FpmWasReadForNextStep
        {
            get { return fpmWasReadForNextStep; }
            set
            {
                fpmWasReadForNextStep = value;
                LoggingHandler.Instance.WriteToLog(new Log("fpmWasReadForNextStep" +
                Globals.SETTO + value.ToString(), Globals.TypeMessageBox.Info), Globals.LogLevel.Info);
            }
        }

        public bool PauseBGWorker1
        {
            get { return PauseBGWorker; }
            set
            {
                PauseBGWorker = value;
                LoggingHandler.Instance.WriteToLog(new Log("PauseBGWorker" +
                Globals.SETTO + value.ToString(), Globals.TypeMessageBox.Info), Globals.LogLevel.Info);
            }
        }

        public bool ProcessWithNextBusOperation
        {
            get { return processWithNextBusOperation; }
            set
            {
                processWithNextBusOperation = value;
                LoggingHandler.Instance.WriteToLog(new Log("processWithNextBusOperation" +
                Globals.SETTO + value.ToString(), Globals.TypeMessageBox.Info), Globals.LogLevel.Info);
            }
        }

        #endregion
        #endregion



        #region IsVerbunden_preview
        bool _istVerbunden = false;
        #endregion
        #region IstComportAusgewählt_preview
        bool _istComportAusgewählt = false;
        #endregion
        #region SindGeräteVorhanden_preview
        bool _sindGeräteVorhanden = false;
        #endregion
        #region ThreadTestingConnection
        /// <summary>
        /// The Thread that tests the connection.
        /// </summary>
        public Thread _backGroundConnectionCeckThread;
        #endregion


        #endregion
        #endregion

        #region Eigenschaften
        #region public

        public bool EndBGWorker
        {
            get { return _EndBGWorker; }
            set
            {
                _EndBGWorker = value;
                LoggingHandler.Instance.WriteToLog(new Log("EndBGWorker" +
                Globals.SETTO + value.ToString(), Globals.TypeMessageBox.Info), Globals.LogLevel.Info);
            }
        }

        /// <summary>
        /// Die Inforückmeldung der Messagebox.
        /// </summary>
        public System.Windows.Forms.DialogResult InfoErrBoxResult
        {
            get { return _InfoErrBoxResult; }
            set
            {
                _InfoErrBoxResult = value;
                LoggingHandler.Instance.WriteToLog(new Log("InfoErrBoxResult" + Globals.SETTO
                + value.ToString(), Globals.TypeMessageBox.Info), Globals.LogLevel.Info);
            }
        }
        /// <summary>
        /// Sind wir mit dem Bus verbunden?
        /// </summary>
        public bool IstVerbunden
        {
            // The getter always reflects the live bus object. The setter stores _istVerbunden,
            // the state the program set (WorkThreadFunction compares it with the bus), and raises
            // PropertyChanged so bindings read the bus again.
            get { return _BusConnector.AXBusObject.Connected; }
            set
            {
                _istVerbunden = value;
                LoggingHandler.Instance.WriteToLog(new Log("IstVerbunden"+Globals.SETTO+value.ToString(), Globals.TypeMessageBox.Info), Globals.LogLevel.Info);
                OnPropertyChanged("IstVerbunden");
            }
        }

        /// <summary>
        /// Wurde ein Comport ausgewählt?
        /// </summary>
        public bool IstComportAusgewählt
        {
            get { return _istComportAusgewählt; }
            set
            {
                _istComportAusgewählt = value;
                LoggingHandler.Instance.WriteToLog(new Log("IstComportAusgewählt"+Globals.SETTO+value.ToString()
                    , Globals.TypeMessageBox.Info), Globals.LogLevel.Info);
                OnPropertyChanged("IstComportAusgewählt");
            }
        }

        /// <summary>
        /// Sind Viabusgeräte vorhanden?
        /// </summary>
        public bool SindGeräteVorhanden
        {
            get { return _sindGeräteVorhanden; }
            set
            {
                _sindGeräteVorhanden = value;
                LoggingHandler.Instance.WriteToLog(new Log("SindGeräteVorhanden"+Globals.SETTO+value.ToString()
                    , Globals.TypeMessageBox.Info), Globals.LogLevel.Info);
                OnPropertyChanged("SindGeräteVorhanden");
            }
        }
        /// <summary>
        /// The field starts from the stored default port name, not from the port that the
        /// constructor selects.
        /// </summary>
        String _fullComPortName = Settings.Default.comportDefault;

        public String FullComPortName
        {
            get { return _fullComPortName; }
            set
            {
                _fullComPortName = value;
                LoggingHandler.Instance.WriteToLog(new Log("FullComPortName"+Globals.SETTO+value.ToString()
                    , Globals.TypeMessageBox.Info), Globals.LogLevel.Info);
                OnPropertyChanged("FullComPortName");
            }
        }
        #endregion
        #region private
        #region Comports
        ObservableCollection<string> _currentSystemComports = new ObservableCollection<string>();

        /// <summary>
        /// Bindigs für die comports
        /// </summary>
        private ObservableCollection<string> CurrentSystemComports
        {
            get { return _currentSystemComports; }
            set
            {
                _currentSystemComports = value;
                LoggingHandler.Instance.WriteToLog(new Log("CurrentSystemComports"+Globals.SETTO+value.ToString()
                    , Globals.TypeMessageBox.Info), Globals.LogLevel.Info);
            }
        }
        #endregion
        #endregion
        #endregion

        #region Controller

        private static VABusController instance = null;

        private ZalnoZo.ViewModel.ProgressBarViewModel ProgressbarViewModel = new ProgressBarViewModel();

        private ZalnoZo.Controller.VaBus.VABusConnector _BusConnector;

        // Held as object, so the class loads where WPF is missing (the tests under Mono).
        private object myCustomProgressbar;

        /// <summary>
        /// The Busconnector.
        /// </summary>
        public ZalnoZo.Controller.VaBus.VABusConnector BusConnector
        {
            get { return _BusConnector; }
            set { _BusConnector = value; }
        }

        private ZalnoZo.Helpers.Datatypes.CustomTransferModelFürProgessbarInfos RCSpeicherzellenAuslesen_PGB_Info = new CustomTransferModelFürProgessbarInfos();
        #endregion

        #region Singleton
        /// <summary>
        /// The Thread that checks the connection status
        /// </summary>
        public Thread BackGroundConnectionCeckThread
        {
            get
            {
                return _backGroundConnectionCeckThread;
            }
        }
        /// <summary>
        /// Die einzige Instanz des VABusControllers.
        /// </summary>
        public static VABusController Instance
        {
            get
            {
                // The lock keeps two threads that ask for the instance at the same time from each
                // creating their own controller, and with it their own serial connector.
                lock (padlock)
                {
                    if (instance == null)
                    {
                        instance = new VABusController();
                    }

                    return instance;
                }
            }
        }
        #endregion

        #region Worker


        /// <summary>
        /// The return to make false or true for the connection.
        /// </summary>
        private ushort _portrückgabe = 15;
        /// <summary>
        /// -1 marks a connector that was never set up; it becomes 3 once the connector exists.
        /// </summary>
        private int initMaxRetry = -1;
        private short _comportNumber = -1;
        /// <summary>
        /// Setting this to false ends WorkThreadFunction's loop after its current pass, which can
        /// take up to one second.
        /// </summary>
        public bool RunConnectionTestThread { get { return runConnectionTestThread; } set { runConnectionTestThread = value; } }
        private bool runConnectionTestThread = true;

        #endregion

        #region Konstruktor
        /// <summary>
        /// Ein neuer Controller für den VABus.
        /// </summary>
        private VABusController()
        {
            // Culture is taken from the settings for the constructing thread, so that messages and
            // formatting created during setup follow the configured language.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(ZalnoZo.Properties.Settings.Default.CultureInfo);
            Thread.CurrentThread.CurrentCulture = new CultureInfo(ZalnoZo.Properties.Settings.Default.CultureInfo); 
            #region Backgroundworker

            this.ProgressBarBackGorundWorker = new BackgroundWorker();
            this.InitializeBackgroundWorker();

            #endregion

            #region Comport

            try
            {
                this._BusConnector = new ZalnoZo.Controller.VaBus.VABusConnector();
            }
            catch (Exception ex)
            {
                //kann sein, wenn der Embedded Interopps Vesion demnach nicht registriert ist
                MessageController.ErrorBox(ex.GetType().ToString() + ex.Message + ex.StackTrace + ex.InnerException);

                // Without a connector the constructor stops here: initMaxRetry stays -1, no port
                // is chosen, and _BusConnector stays null. The property getters that read
                // _BusConnector.AXBusObject would then throw.
                return;
            }
            this.initMaxRetry = 3;
            this._currentSystemComports = GlobalHelpers.getPortCollection();
            LoggingHandler.Instance.WriteToLog(new Log("CurrentSystemComports"+Globals.SETTO+_currentSystemComports.ToString()
                , Globals.TypeMessageBox.Info));

            #region COM
            // With no serial ports the flags for devices and selected port keep their default of
            // false.
            if (_currentSystemComports.Count() > 0)
            {
                this._sindGeräteVorhanden = true;
                // The last used port is taken only while it is still present on this system;
                // otherwise the first listed port is used, for example when an adapter was moved
                // to another port.
                if (_currentSystemComports.Contains(Settings.Default.recentVABusPort))
                {
                    // SetComport's result becomes the selection flag. It is assigned to the
                    // backing field, so no PropertyChanged is raised and nothing is logged during
                    // construction.
                    this._istComportAusgewählt = this.SetComport(ZalnoZo.Properties.Settings.Default.recentVABusPort);
                    
                }
                else
                {
                    this._istComportAusgewählt = this.SetComport(_currentSystemComports[0]);
                    
                }
            }
            #endregion

            #endregion
            DisplayEcFpmSynchroWarning = false;
        }


        #endregion

        #region Methoden

        /// <summary>
        /// The method of the working thread which checks the connection and updates the GUI after an unexpected disconnect
        /// </summary>
        public void WorkThreadFunction()
        {


            // Any exception ends the loop silently and the thread returns, after which the
            // connection is no longer watched until a new thread runs this method.
            try
            {
                do
                {
                    // IstVerbunden's getter reads AXBusObject.Connected itself, so the state the
                    // program last set is taken from _istVerbunden. The loop sleeps one second per
                    // pass until the bus drops a connection that the program still holds.
                    if (!_istVerbunden || _BusConnector.AXBusObject.Connected)
                    {
                        Thread.Sleep(1000);
                    }
                    else if (!_BusConnector.AXBusObject.Connected)
                    {
                        // Reached only when the bus reports no connection; -1 is handed to
                        // setIstVerbunden as the disconnected status.
                        setIstVerbunden(-1);
                        LoggingHandler.Instance.WriteToLog(new Log(
                            "Update Gui nach unverhergesehem Disconnect und setzt status auf disconnect"
                            , Globals.TypeMessageBox.Info), Globals.LogLevel.Info);
                        // The tree view belongs to the UI thread, so the refresh is queued on the
                        // application dispatcher at ContextIdle instead of running on this
                        // background thread. BeginInvoke returns at once, so the loop does not
                        // wait for the refresh to finish.
                        System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            ViewModelUpdateController.Instance.updateFullTreeViewandSetToIndexAgain();
                        }), DispatcherPriority.ContextIdle, null);
                    }
                } while (runConnectionTestThread);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The method to cancel the current background worker
        /// </summary>
        /// <param name="bgworker"></param>
        /// <param name="e"></param>
        /// <param name="connector"></param>
        public void cancelBGWorker(BackgroundWorker bgworker, DoWorkEventArgs e, VABusConnector connector)
        {
            // Cancel the asynchronous operation. 
            bgworker.CancelAsync();
            // Sleep for 250 milliseconds.
            Thread.Sleep(250);

            // If the cancelled flag is set, exit the work method.
            if (bgworker.CancellationPending)
            {
                // Reporting 100 lets the progress window reach its end state before the work
                // method stops. This needs WorkerReportsProgress, which InitializeBackgroundWorker
                // sets; otherwise ReportProgress throws InvalidOperationException.
                bgworker.ReportProgress(100);
                // Setting e.Cancel makes RunWorkerCompleted see Cancelled as true. The caller must
                // still return from its DoWork handler, because this method does not stop it.
                e.Cancel = true;
            }
        }


        /// <summary>
        /// Initialisiert den Hintergrundworker und Progressbar
        /// BackGorundWorker.IsBusy wird auch beim cancelln auf false gesetzt, was nur beim Beenden im Treeviewcontent.xaml geschieht
        /// </summary>
        private void InitializeBackgroundWorker()
        {
            // This repeats the culture setup from the constructor. It only affects the calling
            // thread, not the worker's thread-pool thread.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(ZalnoZo.Properties.Settings.Default.CultureInfo);
            Thread.CurrentThread.CurrentCulture = new CultureInfo(ZalnoZo.Properties.Settings.Default.CultureInfo); 
            LoggingHandler.Instance.WriteToLog(new Log(Globals.START,
                MethodBase.GetCurrentMethod(), Globals.TypeMessageBox.Info, new object[] { }), Globals.LogLevel.Info);
            // The progress window is created here, on the thread that builds the singleton. A WPF
            // window can only be used later from that thread's dispatcher.
            this.initializeProgressBarWindow();
            ProgressBarBackGorundWorker.DoWork +=
                new DoWorkEventHandler(backgroundWorker1_DoWork);
            ProgressBarBackGorundWorker.ProgressChanged +=
                new ProgressChangedEventHandler(
            backgroundWorker1_ProgressChanged);
            ProgressBarBackGorundWorker.RunWorkerCompleted +=
                new RunWorkerCompletedEventHandler(
            backgroundWorker1_RunWorkerCompleted);
            // Both flags must be true before ReportProgress or CancelAsync is called on this
            // worker, or those calls throw.
            ProgressBarBackGorundWorker.WorkerReportsProgress = true;
            ProgressBarBackGorundWorker.WorkerSupportsCancellation = true;

        }

        /// <summary>
        /// Die Formatierung des ProgressBar-Fensters bearbeitet.
        /// </summary>
        private void initializeProgressBarWindow()
        {
            // WindowStyle None removes the title bar, so the user cannot close the progress window
            // from it.
            CustomProgressBarWindow fenster = new CustomProgressBarWindow();
            fenster.WindowStyle = System.Windows.WindowStyle.None;
            fenster.DataContext = ProgressbarViewModel;
            this.myCustomProgressbar = fenster;
        }

        #endregion




    }

}
