/*
 * Starts the WPF application from its own Main: it shows a splash image, builds the App and runs
 * it. On startup it hooks both unhandled-exception paths, creates the main file folder if needed
 * and refuses to run beside another process of the same name. It then logs the start and shows the
 * startup dialogs before creating the main window and its view model. The saved culture is applied
 * to every element's Language once, in the static constructor. Both exception handlers log,
 * report, stop the connection test thread and quit, unless the message mentions EditItem or
 * ShowDialog.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Globalization;
using System.Reflection;
using System.Windows.Markup;
using System.Windows.Media;
using ZalnoZo.Controller;
using ZalnoZo.Data;
using ZalnoZo.DataAccess;
using ZalnoZo.ViewModel;
using System.Diagnostics;
using System.Windows.Forms;
using ZalnoZo.Resources;
using ZalnoZo.Properties;
using Application = System.Windows.Application;

namespace ZalnoZo
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        static App()
        {
            // Overriding the metadata on FrameworkElement makes the saved culture the default
            // Language of every element, so WPF formatting follows it instead of its built-in
            // en-US default.
            FrameworkElement.LanguageProperty.OverrideMetadata(typeof(FrameworkElement), new FrameworkPropertyMetadata(XmlLanguage.GetLanguage(CultureLocal.IetfLanguageTag)));
        }

        #region Properties
        /// <summary>
        /// Read from the project data manager on every access and never cached, so a changed
        /// country setting shows on the next read.
        /// </summary>
        public string FontFürVarioZeichen1
        {
            get
            {
                return XMLProjectdataManager.Instance.getTallavelSystemLänderEinstellung().Schriftart;
            }

        }

        /// <summary>
        /// A new CultureInfo is built on each access from the saved setting string.
        /// </summary>
        public static CultureInfo CultureLocal
        {
            get
            {
                return new CultureInfo(Settings.Default.CultureInfo);
            }
        }
        #endregion
        #region Events
        protected override void OnStartup(StartupEventArgs e) //unhandled exceptions
        {

            // Registered first so that failures in folder creation, the dialogs or view model
            // construction still reach a handler.
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;

            Application.Current.DispatcherUnhandledException += new System.Windows.Threading.DispatcherUnhandledExceptionEventHandler(Application_UI_ThreadException);

           

            // A failure to create the folder is swallowed and startup goes on without it.
            try
            {
                if (!Directory.Exists(Globals.MainFileFolder))
                {
                    Directory.CreateDirectory(Globals.MainFileFolder);
                    LoggingHandler.Instance.WriteToLog(new Log(Globals.MainFileFolder + " erstellt", Globals.TypeMessageBox.Info), ZalnoZo.Data.Globals.LogLevel.ShowAll);
                }
            }
            catch (Exception ex)
            {

            }

            //prüfen ob schon eine Instanz von BRIVOTO602_02 läuft
            Process currentProcess = Process.GetCurrentProcess();
            // The list includes the current process, so a length above one means another process
            // with this name is already running.
            Process[] processesWithName = Process.GetProcessesByName(currentProcess.ProcessName);

            if (processesWithName.Length > 1)
            {
                LoggingHandler.Instance.WriteToLog(new Log(Globals.APPMULTISTARTSTRING, Globals.TypeMessageBox.Info), ZalnoZo.Data.Globals.LogLevel.ShowAll);
                // Flushed before the modal box and shutdown so the entry is written even if the
                // process ends right after.
                LoggingHandler.Instance.Flush();
                MessageController.InfoBoxasDialog(Informessages.E9);
                Application.Current.Shutdown();

                // Shutdown only requests the exit; the return keeps the dialogs and main window
                // from being created.
                return;
            }
            LoggingHandler.Instance.WriteToLog(new Log(Globals.APPSTARTSTRING, Globals.TypeMessageBox.Info), ZalnoZo.Data.Globals.LogLevel.ShowAll);
            LoggingHandler.Instance.Flush();



            base.OnStartup(e);

            // The language is chosen at the first start (no language saved yet), then the user logs
            // in: the main view model builds the command bars and the tree for that user. Until the
            // main window is shown, closing these dialogs must not end the application.
            ShutdownMode = ShutdownMode.OnExplicitShutdown;
            if (String.IsNullOrEmpty(Settings.Default.CultureInfo))
            {
                new View.Optionen.SprachoptionenStartup().ShowDialog();
            }
            new View.Optionen.BenutzeranmeldungView().ShowDialog();
            // Runs after login and before the main window is built, so the window picks up the
            // chosen language resources.
            Helpers.GlobalHelpers.setLANGResourcesInApplication();


            var window = new BRIVOTO64_Main();
            MainWindow = window;
            // Switched only after MainWindow is set, so closing the main window now ends the
            // application.
            ShutdownMode = ShutdownMode.OnLastWindowClose;

            var xmlfile = @"Data/customers.xml";
            var vm = new BRIVOTO64_MainViewModel(xmlfile);

            window.DataContext = vm;
            window.Show();

        }

        #region Error Hanlding
        /// <summary>
        /// Matching exceptions are marked handled and the app keeps running; others are logged and
        /// shown, and the app quits only if the error box returns OK.
        /// </summary>
        public static void Application_UI_ThreadException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
        {
            var flaga = true;

            DialogResult result = DialogResult.OK;

            try
            {
                

                // The match is on message text, so any exception whose message contains either
                // word is treated this way.
                if (e.Exception.Message.Contains("EditItem") || e.Exception.Message.Contains("ShowDialog"))
                {
                     flaga = false;
                     e.Handled = true;

                }
                else
                {

                    // Exception-Handling
                    LoggingHandler.Instance.WriteToLog(new Log(Globals.START, MethodInfo.GetCurrentMethod(), Globals.TypeMessageBox.Info), ZalnoZo.Data.Globals.LogLevel.ShowAll);
                    LoggingHandler.Instance.WriteToLog(new Log(e.Exception, e.Exception.StackTrace, Informessages.FATALERRORMESSASGE, Globals.TypeMessageBox.FATALError, false), ZalnoZo.Data.Globals.LogLevel.ShowAll);
                    LoggingHandler.Instance.Flush();

                    result =  MessageController.ErrorBox(e.Exception, Informessages.FATALERRORMESSASGE, false, Colors.Red);

                }

            }
            finally //Exit BRIVOTO602 if it is no MVVM exception
            {
                // Inside finally, so the thread is told to stop even if logging or the error box
                // throws.
                if (flaga == true)
                {
                    VABusController.Instance.RunConnectionTestThread = false;

                    if (result == System.Windows.Forms.DialogResult.OK)
                    { BRIVOTO64LifeCircleManager.Instance.QuitApplication(); }


                }
            }

        }

        /// <summary>
        /// These arguments have no Handled flag; for the EditItem or ShowDialog case this handler
        /// only skips logging and quitting.
        /// </summary>
        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            var flaga = true;
            try
            {
                Exception ex = (Exception)e.ExceptionObject;

                if (ex.Message.Contains("EditItem") || ex.Message.Contains("ShowDialog"))
                {
                    flaga = false;

                }
                else
                {
                    // Exception-Handling
                    LoggingHandler.Instance.WriteToLog(new Log(Globals.START, MethodInfo.GetCurrentMethod(), Globals.TypeMessageBox.Info), ZalnoZo.Data.Globals.LogLevel.ShowAll);
                    LoggingHandler.Instance.WriteToLog(new Log(ex, ex.StackTrace, Informessages.FATALERRORMESSASGE, Globals.TypeMessageBox.FATALError, false), ZalnoZo.Data.Globals.LogLevel.ShowAll);
                    LoggingHandler.Instance.Flush();

                    // The dialog result is ignored here, so the application quits whatever the
                    // user answers.
                    MessageController.ErrorBox(ex, Informessages.FATALERRORMESSASGE, false, Colors.Red);
                }

            }
            finally //Exit BRIVOTO602 if it is no MVVM exception
            {
                if (flaga == true)
                {
                    VABusController.Instance.RunConnectionTestThread = false;

                    BRIVOTO64LifeCircleManager.Instance.QuitApplication();
                }
            }

        }
        #endregion

        #endregion
        /// <summary>
        /// WPF requires its UI thread to be single-threaded apartment.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            var splashscreen = new SplashScreen("data/images/splashprs602_02.png");
            splashscreen.Show(true);

            var app = new App();
            // Loads the App.xaml resources before Run raises startup and calls OnStartup.
            app.InitializeComponent();

            app.Run();



        }


    }
}
