/*
 * Acts as a single process-wide holder for the current user mode, a restart flag and a
 * background-thread priority, and decides how the application ends. doRestart logs the restart,
 * sets needRestart and replaces the running process. QuitApplication and CheckIfFullClose ask
 * whether a loaded project should be saved, using the flags of XMLProjectdataManager, and save
 * through CommandController before closing. needRestart is the shared state: when QuitApplication
 * or voidCheckIfRestart is called with no project loaded and the flag set, it clears the flag and
 * returns false, so only the first such call after a restart request sees it.
 */
using System.Windows.Media;
using ZalnoZo.DataAccess;
using ZalnoZo.ViewModel.Zutrittskontrolle;
using ZalnoZo.Resources;
using ZalnoZo.Data;

namespace ZalnoZo.Controller
{
    /// <summary>
    /// Derives from MainModelNotificationClass so that BGThreadHighPrior can raise PropertyChanged;
    /// CurrentUser and NeedRestart raise no notification when set.
    /// </summary>
    internal class BRIVOTO64LifeCircleManager : MainModelNotificationClass
    {
        /// <summary>
        /// Guards the lazy creation in Instance, so that concurrent first calls still create
        /// exactly one object.
        /// </summary>
        private static readonly object padlock = new object();
        private static BRIVOTO64LifeCircleManager instance;

        private Globals.UserMode currentUser = Globals.UserMode.None;
        /// <summary>
        /// Set by doRestart and cleared again by QuitApplication or voidCheckIfRestart when they
        /// find it set with no project loaded.
        /// </summary>
        private bool needRestart = false;
        private Globals.BGThreadPriority bGThreadHighPrior = Globals.BGThreadPriority.High;

        public Globals.BGThreadPriority BGThreadHighPrior
        {
            get { return bGThreadHighPrior; }
            // Raises PropertyChanged on every assignment, even when the value is unchanged.
            set { bGThreadHighPrior = value; OnPropertyChanged(nameof(BGThreadHighPrior)); }
        }

        public Globals.UserMode CurrentUser
        {
            get { return currentUser; }
            set { currentUser = value; }
        }

        public bool NeedRestart
        {
            get { return needRestart; }
            set { needRestart = value; }
        }

        public static BRIVOTO64LifeCircleManager Instance
        {
            get
            {
                // The lock is taken on every read, not only on the first one that creates the
                // instance.
                lock (padlock)
                {
                    if (instance == null)
                    {
                        instance = new BRIVOTO64LifeCircleManager();
                    }
                    return instance;
                }
            }
        }

        /// <summary>
        /// Re-Starts the application
        /// </summary>
        public void doRestart()
        {
            // LoggingHandler only writes its queue to disk after five entries or on Flush, so
            // flushing here keeps the restart entry from being lost when the process ends.
            LoggingHandler.Instance.WriteToLog(new Log(Globals.APPRESTARTSTRING, Globals.TypeMessageBox.Info), Globals.LogLevel.ShowAll);
            LoggingHandler.Instance.Flush();
            // Set before the main window closes, so that a later QuitApplication or
            // voidCheckIfRestart call with no project loaded returns false instead of exiting.
            needRestart = true;
            System.Windows.Application.Current.MainWindow.Close();
            // Restart starts a new instance of the executable, and Shutdown then ends the current
            // WPF application.
            System.Windows.Forms.Application.Restart();
            System.Windows.Application.Current.Shutdown();
        }

        /// <summary>
        /// With no project loaded, it exits the process unless a restart is pending, in which case
        /// it clears the flag and returns false. With a project loaded, it returns true when the
        /// user declines the synchronisation warning, cancels, or the save fails, and otherwise
        /// exits the process.
        /// </summary>
        public bool QuitApplication()
        {
            if (XMLProjectdataManager.Instance.IsProjectLoaded == false)
            {
                if (needRestart == false)
                {
                    LoggingHandler.Instance.WriteToLog(new Log(Globals.APPENDSTRING, Globals.TypeMessageBox.Info), Globals.LogLevel.ShowAll);
                    LoggingHandler.Instance.Flush();
                    // Clears the connection test flag on VABusController before the process ends.
                    VABusController.Instance.RunConnectionTestThread = false;
                    System.Environment.Exit(0);
                }
                else
                {
                    // Clearing the flag means the next call with no project loaded exits normally.
                    this.needRestart = false;
                    LoggingHandler.Instance.Flush();
                    return false;
                }

                VABusController.Instance.RunConnectionTestThread = false;
                return true;
            }
            else
            {
                // When the project still has to be synchronised, a red yes/no warning comes first,
                // and No ends the call before the save question is shown.
                if (XMLProjectdataManager.Instance.MussFPMSynchoronisieren)
                {
                    System.Windows.Forms.DialogResult result1 = MessageController.DecicionBoxYesNo(Informessages.FPMSynchroInfoNachricht, Informessages.HLQuestion, Colors.Red);

                    if (result1 == System.Windows.Forms.DialogResult.No)
                        return true;
                }
                
                System.Windows.Forms.DialogResult result = MessageController.DecicionTripleBoxYesNoCancleOrVar(Informessages.PM10, Informessages.HLQuestion,
                    Informessages.DrippleB1, Informessages.DrippleB2, Informessages.DrippleB3);
                // No leaves without saving and Yes saves first; both exit the process, so only
                // Cancel, another answer or a save that did not happen reaches the return.
                if (result == System.Windows.Forms.DialogResult.No)
                {
                    bool test = System.Windows.Application.Current.MainWindow.IsActive;
                    LoggingHandler.Instance.WriteToLog(new Log(Globals.APPENDSTRING, Globals.TypeMessageBox.Info), Globals.LogLevel.ShowAll);
                    LoggingHandler.Instance.Flush();
                    System.Environment.Exit(0);
                }
                else if (result == System.Windows.Forms.DialogResult.Yes)
                {
                    CommandController.Instance.saveProject();
                    // closeProject runs only after IsConfigSaved confirms the save; a failed or
                    // abandoned save returns true and leaves the application running.
                    if (!XMLProjectdataManager.Instance.IsConfigSaved)
                        return true;
                    XMLProjectdataManager.Instance.closeProject();
                    bool test = System.Windows.Application.Current.MainWindow.IsActive;
                    LoggingHandler.Instance.WriteToLog(new Log(Globals.APPENDSTRING, Globals.TypeMessageBox.Info), Globals.LogLevel.ShowAll);
                    LoggingHandler.Instance.Flush();
                    System.Environment.Exit(0);
                }
                
                return true;
            }
        }
        
        /// <summary>
        /// Returns false only when no project is loaded and a restart is pending, and it consumes
        /// the flag. For example, after doRestart with no project loaded, the first call returns
        /// false and a second call returns true.
        /// </summary>
        public bool voidCheckIfRestart()
        {
            if (XMLProjectdataManager.Instance.IsProjectLoaded == true)
            {
                return true;
            }
            else
            {
                if (needRestart == true)
                {
                    needRestart = false;
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }

        /// <summary>
        /// Returns true when the project may be closed and never exits the process. With no project
        /// loaded, it returns true without asking. Here No on the synchronisation warning returns
        /// false, whereas in QuitApplication the same answer returns true.
        /// </summary>
        public bool CheckIfFullClose()
        {
            if (XMLProjectdataManager.Instance.IsProjectLoaded == true)
            {
                if (XMLProjectdataManager.Instance.MussFPMSynchoronisieren)
                {
                    System.Windows.Forms.DialogResult result1 = MessageController.DecicionBoxYesNo(Informessages.FPMSynchroInfoNachricht, Informessages.HLQuestion, Colors.Red);

                    if (result1 == System.Windows.Forms.DialogResult.No)
                        return false;
                    
                    System.Windows.Forms.DialogResult result = MessageController.DecicionTripleBoxYesNoCancleOrVar(Informessages.PM10, Informessages.HLQuestion,
                    Informessages.DrippleB1, Informessages.DrippleB2, Informessages.DrippleB3);
                    // No closes without saving, Yes saves and closes the project first, and any
                    // other answer, or a save that did not happen, keeps the application open.
                    if (result == System.Windows.Forms.DialogResult.No)
                        return true;
                    else if (result == System.Windows.Forms.DialogResult.Yes)
                    {
                        CommandController.Instance.saveProject();
                        if (!XMLProjectdataManager.Instance.IsConfigSaved)
                            return false;
                        XMLProjectdataManager.Instance.closeProject();
                        return true;
                    }
                    return false;
                }

                // Same save question without the synchronisation warning: No returns true without
                // saving, Yes saves and then closes the project, and any other answer, or a save
                // that did not happen, returns false.
                System.Windows.Forms.DialogResult result2 = MessageController.DecicionTripleBoxYesNoCancleOrVar(Informessages.PM10, Informessages.HLQuestion,
                    Informessages.DrippleB1, Informessages.DrippleB2, Informessages.DrippleB3);
                if (result2 == System.Windows.Forms.DialogResult.No)
                    return true;
                else if (result2 == System.Windows.Forms.DialogResult.Yes)
                {
                    CommandController.Instance.saveProject();
                    if (!XMLProjectdataManager.Instance.IsConfigSaved)
                        return false;
                    XMLProjectdataManager.Instance.closeProject();
                    return true;
                }
                return false;
            }
            else
                return true;
        }
    }
}
