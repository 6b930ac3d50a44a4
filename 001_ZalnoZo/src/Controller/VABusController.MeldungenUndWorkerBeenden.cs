/*
 * Background-worker helpers that hand a message box request to the GUI and block the worker until
 * it is answered, plus several ways of ending a worker run. Each message helper fills a
 * CustomTransferModelFürProgessbarInfos with text, type and buttons, sets PauseBGWorker, sends the
 * model through ReportProgress and then polls every 250 ms until PauseBGWorker is false again. The
 * shared RCSpeicherzellenAuslesen_PGB_Info is then reported once more so the progress display
 * resumes. The ending helpers reset the bus connector with ausConfigBenendenModusSetzen,
 * optionally show an error and disconnect first, report 100 with an empty model and call
 * CancelAsync.
 */
using System;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Windows;
using System.Diagnostics;
using System.Windows.Forms;
using ZalnoZo.ViewModel;
using ZalnoZo.Controller.VaBus;
using System.Reflection;
using ZalnoZo.ViewModel.Zutrittskontrolle;
using ZalnoZo.Controller.VaBus.HelferDatenModels;
using ZalnoZo.Helpers;
using ZalnoZo.Helpers.Datatypes;

namespace ZalnoZo.Controller
{
    public partial class VABusController : MainModelNotificationClass
    {
        private static readonly Object padlock = new Object();

        /// <summary>
        /// Asks a yes/no question from the worker thread and returns whatever InfoErrBoxResult
        /// holds once the pause has been lifted.
        /// </summary>
        private DialogResult showInfoDecisionMeldung(ref BackgroundWorker worker, String TitlePrefix, String fehlermeldung, Data.Globals.TypeMessageBox textType)
        {
            CustomTransferModelFürProgessbarInfos tempReporterForGUI = RCSpeicherzellenAuslesen_PGB_Info;
            // A fresh model is sent, so the shared progress model in
            // RCSpeicherzellenAuslesen_PGB_Info stays untouched and can be re-reported after the
            // dialog.
            tempReporterForGUI = new CustomTransferModelFürProgessbarInfos();
            tempReporterForGUI.ShowErrorWindowDialog = true;
            tempReporterForGUI.MessageBoxType = textType;
            tempReporterForGUI.ErrorWindowDialogString = fehlermeldung;
            tempReporterForGUI.MessageBoxButtons = MessageBoxButtons.YesNo;
            // Set before ReportProgress so the flag is already true when the GUI side handles the
            // request; the wait loop below only ends once other code sets it back to false.
            PauseBGWorker = true;
            // ReportProgress throws InvalidOperationException unless WorkerReportsProgress is true
            // on the worker; the model travels as the UserState.
            worker.ReportProgress(Convert.ToInt32(tempReporterForGUI.Progress), tempReporterForGUI);
            // While the worker waits, the whole process runs at the BelowNormal priority class.
            Process.GetCurrentProcess().PriorityClass = ProcessPriorityClass.BelowNormal;
            // There is no timeout: the worker stays in this loop for as long as PauseBGWorker
            // remains true.
            do
            {
                System.Threading.Thread.Sleep(250);
            } while (PauseBGWorker == true);

            // After the wait, the current thread's priority is set from the BGThreadHighPrior
            // setting through GlobalHelpers.
            GlobalHelpers.setCurrentThreadPriorityFormSettings(BRIVOTO64LifeCircleManager.Instance.BGThreadHighPrior);            
            // Re-reporting the shared model with its own progress value lets the display return to
            // the state it had before the question.
            worker.ReportProgress(Convert.ToInt32(RCSpeicherzellenAuslesen_PGB_Info.Progress), RCSpeicherzellenAuslesen_PGB_Info);
            return InfoErrBoxResult;
        }

        /// <summary>
        /// Same hand-off as the yes/no variant but with an OK button and no result; it leaves the
        /// process priority class unchanged while it waits.
        /// </summary>
        private void showInfoMeldung(ref BackgroundWorker worker, String TitlePrefix, String fehlermeldung, Data.Globals.TypeMessageBox textType)
        {
            LoggingHandler.Instance.WriteToLog(new Log(Data.Globals.START, System.Reflection.MethodBase.GetCurrentMethod(), Data.Globals.TypeMessageBox.Info), Data.Globals.LogLevel.Info);
            CustomTransferModelFürProgessbarInfos tempReporterForGUI = RCSpeicherzellenAuslesen_PGB_Info;
            tempReporterForGUI = new CustomTransferModelFürProgessbarInfos();
            tempReporterForGUI.ShowErrorWindowDialog = true;
            tempReporterForGUI.MessageBoxType = textType;
            tempReporterForGUI.ErrorWindowDialogString = fehlermeldung;
            tempReporterForGUI.MessageBoxButtons = MessageBoxButtons.OK;
            PauseBGWorker = true;
            worker.ReportProgress(Convert.ToInt32(tempReporterForGUI.Progress), tempReporterForGUI);
            do
            {
                System.Threading.Thread.Sleep(250);
            } while (PauseBGWorker == true);
            worker.ReportProgress(Convert.ToInt32(RCSpeicherzellenAuslesen_PGB_Info.Progress), RCSpeicherzellenAuslesen_PGB_Info);
        }

        /// <summary>
        /// Identical to the yes/no variant except for the OKCancel buttons sent to the GUI.
        /// </summary>
        private DialogResult showInfoDecisionMeldungOKCancle(ref BackgroundWorker worker, String TitlePrefix, String fehlermeldung, Data.Globals.TypeMessageBox textType)
        {
            CustomTransferModelFürProgessbarInfos tempReporterForGUI = RCSpeicherzellenAuslesen_PGB_Info;
            tempReporterForGUI = new CustomTransferModelFürProgessbarInfos();
            tempReporterForGUI.ShowErrorWindowDialog = true;
            tempReporterForGUI.MessageBoxType = textType;
            tempReporterForGUI.ErrorWindowDialogString = fehlermeldung;
            tempReporterForGUI.MessageBoxButtons = MessageBoxButtons.OKCancel;
            PauseBGWorker = true;
            worker.ReportProgress(Convert.ToInt32(tempReporterForGUI.Progress), tempReporterForGUI);
            Process.GetCurrentProcess().PriorityClass = ProcessPriorityClass.BelowNormal;
            do
            {
                System.Threading.Thread.Sleep(250);
            } while (PauseBGWorker == true);

            GlobalHelpers.setCurrentThreadPriorityFormSettings(BRIVOTO64LifeCircleManager.Instance.BGThreadHighPrior);
            worker.ReportProgress(Convert.ToInt32(RCSpeicherzellenAuslesen_PGB_Info.Progress), RCSpeicherzellenAuslesen_PGB_Info);
            return InfoErrBoxResult;
        }        

        /// <summary>
        /// Ends a run after an error: shows the message with ef, waits for confirmation, resets the
        /// bus connector, closes the port, reports 100 with a blank model and requests
        /// cancellation. ef is passed by reference but only read.
        /// </summary>
        private void beendeBGWorkerEinheitlichundSicher(ref BackgroundWorker worker, String fehlermeldung, ref Exception ef)
        {
            LoggingHandler.Instance.WriteToLog(new Log(Data.Globals.START, System.Reflection.MethodBase.GetCurrentMethod(), Data.Globals.TypeMessageBox.Info), Data.Globals.LogLevel.Info);
            // The shared field itself is replaced, so any report of
            // RCSpeicherzellenAuslesen_PGB_Info shows this error state until it is replaced again
            // further down.
            RCSpeicherzellenAuslesen_PGB_Info = new CustomTransferModelFürProgessbarInfos();
            RCSpeicherzellenAuslesen_PGB_Info.ShowErrorWindowDialog = true;
            RCSpeicherzellenAuslesen_PGB_Info.MessageBoxType = Data.Globals.TypeMessageBox.Error;
            RCSpeicherzellenAuslesen_PGB_Info.TransferException = ef;
            RCSpeicherzellenAuslesen_PGB_Info.ErrorWindowDialogString = fehlermeldung;
            RCSpeicherzellenAuslesen_PGB_Info.MessageBoxButtons = MessageBoxButtons.OK;
            PauseBGWorker = true;
            worker.ReportProgress(0, RCSpeicherzellenAuslesen_PGB_Info);
            Process.GetCurrentProcess().PriorityClass = ProcessPriorityClass.BelowNormal;
            do
            {
                System.Threading.Thread.Sleep(250);
            } while (PauseBGWorker == true);
           
            GlobalHelpers.setCurrentThreadPriorityFormSettings(BRIVOTO64LifeCircleManager.Instance.BGThreadHighPrior);
            // The bus connector is reset while the connection is still open; closePortasDisconnect
            // follows.
            _BusConnector.ausConfigBenendenModusSetzen();
            closePortasDisconnect();
            // A blank model reported at 100 takes the error request out of the display state.
            RCSpeicherzellenAuslesen_PGB_Info = new CustomTransferModelFürProgessbarInfos();
            worker.ReportProgress(100, RCSpeicherzellenAuslesen_PGB_Info);
            // CancelAsync only sets CancellationPending and throws InvalidOperationException
            // unless WorkerSupportsCancellation is true; the DoWork code still has to check the
            // flag and return.
            worker.CancelAsync();
            LoggingHandler.Instance.WriteToLog(new Log(Data.Globals.END, System.Reflection.MethodBase.GetCurrentMethod(), Data.Globals.TypeMessageBox.Info), Data.Globals.LogLevel.Info);
        }

        /// <summary>
        /// Ends a run without a message and without disconnecting: a blank model is reported at 0,
        /// the bus connector is reset and cancellation is requested, with no pause.
        /// </summary>
        private void beendeBGWorkerEinheitlichundSicherOhneDisconnect(ref BackgroundWorker worker)
        {
            LoggingHandler.Instance.WriteToLog(new Log(Data.Globals.START, System.Reflection.MethodBase.GetCurrentMethod(), Data.Globals.TypeMessageBox.Info), Data.Globals.LogLevel.Info);
            RCSpeicherzellenAuslesen_PGB_Info = new CustomTransferModelFürProgessbarInfos();
            worker.ReportProgress(0, RCSpeicherzellenAuslesen_PGB_Info);                                    
            _BusConnector.ausConfigBenendenModusSetzen();
            worker.CancelAsync();
            LoggingHandler.Instance.WriteToLog(new Log(Data.Globals.END, System.Reflection.MethodBase.GetCurrentMethod(), Data.Globals.TypeMessageBox.Info), Data.Globals.LogLevel.Info);
        }

        /// <summary>
        /// Shows fehlermeldung as an error and waits for confirmation before resetting the bus
        /// connector; the connection stays open.
        /// </summary>
        private void beendeBGWorkerEinheitlichundSicherOhneDisconnect(ref BackgroundWorker worker, String fehlermeldung)
        {
            LoggingHandler.Instance.WriteToLog(new Log(Data.Globals.START, System.Reflection.MethodBase.GetCurrentMethod(), Data.Globals.TypeMessageBox.Info), Data.Globals.LogLevel.Info);
            RCSpeicherzellenAuslesen_PGB_Info = new CustomTransferModelFürProgessbarInfos();
            RCSpeicherzellenAuslesen_PGB_Info.ShowErrorWindowDialog = true;
            RCSpeicherzellenAuslesen_PGB_Info.MessageBoxType = Data.Globals.TypeMessageBox.Error;
            // TransferException gets a CumstomEmptyException instance because this overload
            // receives no exception.
            RCSpeicherzellenAuslesen_PGB_Info.TransferException = new CumstomEmptyException();
            RCSpeicherzellenAuslesen_PGB_Info.ErrorWindowDialogString = fehlermeldung;
            RCSpeicherzellenAuslesen_PGB_Info.MessageBoxButtons = MessageBoxButtons.OK;
            PauseBGWorker = true;
            worker.ReportProgress(0, RCSpeicherzellenAuslesen_PGB_Info);
            Process.GetCurrentProcess().PriorityClass = ProcessPriorityClass.BelowNormal;
            do
            {
                System.Threading.Thread.Sleep(250);
            } while (PauseBGWorker == true);

            GlobalHelpers.setCurrentThreadPriorityFormSettings(BRIVOTO64LifeCircleManager.Instance.BGThreadHighPrior);
            _BusConnector.ausConfigBenendenModusSetzen();            
            RCSpeicherzellenAuslesen_PGB_Info = new CustomTransferModelFürProgessbarInfos();
            worker.ReportProgress(100, RCSpeicherzellenAuslesen_PGB_Info);
            worker.CancelAsync();
            LoggingHandler.Instance.WriteToLog(new Log(Data.Globals.END, System.Reflection.MethodBase.GetCurrentMethod(), Data.Globals.TypeMessageBox.Info), Data.Globals.LogLevel.Info);
        }

        /// <summary>
        /// No message and no report at 0: the bus connector is reset, a blank model is reported at
        /// 100 and cancellation is requested.
        /// </summary>
        private void beendeBGWorkerEinheitlichundSicherOhneDisconnectOhneNachricht(ref BackgroundWorker worker)
        {
            LoggingHandler.Instance.WriteToLog(new Log(Data.Globals.START, System.Reflection.MethodBase.GetCurrentMethod(), Data.Globals.TypeMessageBox.Info), Data.Globals.LogLevel.Info);                        
            _BusConnector.ausConfigBenendenModusSetzen();            
            RCSpeicherzellenAuslesen_PGB_Info = new CustomTransferModelFürProgessbarInfos();
            worker.ReportProgress(100, RCSpeicherzellenAuslesen_PGB_Info);
            worker.CancelAsync();
            LoggingHandler.Instance.WriteToLog(new Log(Data.Globals.END, System.Reflection.MethodBase.GetCurrentMethod(), Data.Globals.TypeMessageBox.Info), Data.Globals.LogLevel.Info);
        }
    }
}
