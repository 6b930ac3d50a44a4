/*
 * Deletes data on an FPM device over the bus and checks the result. Each method builds a telegram
 * of the form target address, command byte, PC address and payload, sends it with
 * `_BusConnector.SendAndWaitForReceive`, and accepts only a reply that comes from the addressed
 * device. Failed attempts go to a retry helper, and leftover telegrams are pulled before the next
 * try. The worker-based methods each replace the shared `RCSpeicherzellenAuslesen_PGB_Info` object
 * and report it to their `BackgroundWorker`. Every method sends only after
 * `inConfigModusSetzen(false)` returns true; otherwise it returns false without sending.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Media;
using System.Reflection;
using ZalnoZo.Controller.VaBus;
using static ZalnoZo.Data.Globals;
using ZalnoZo.Helpers;
using ZalnoZo.Helpers.Datatypes;
using ZalnoZo.Resources;
using Tallavel.Vabus.Interfaces;
using ZalnoZo.ViewModel;
using System.Windows;
using ZalnoZo.DataAccess;
using System.Windows.Forms;
using ZalnoZo.Model.Zutrittskontrolle.EC;
using System.Windows.Threading;
using ZalnoZo.Model.Zutrittskontrolle;
using ZalnoZo.Model.Zutrittskontrolle.FMP;
using System.Windows.Controls;
using ZalnoZo.ViewModel.Zutrittskontrolle;
using System.ComponentModel;

namespace ZalnoZo.Controller
{
    /// <summary>
    /// Diese Klasse dient zur Kommunikation mit dem Bus
    /// </summary>
    public partial class VABusController : MainModelNotificationClass
    {
        #region Funktionen

        /// <summary>
        /// Sends one erase telegram to the device's FPM address and repeats it until a reply
        /// arrives from that address or the retry helper stops the loop. Returns true on such a
        /// reply, or when the fallback check on the last retry confirms the templates are gone.
        /// When `endAfterFinisch` is true, the worker is ended after the loop.
        /// </summary>
        public bool löscheFPMKonfigurationsbereich(BackgroundWorker worker, DoWorkEventArgs e, FPMGeräte fpmGerät, bool endAfterFinisch)
        {
            // START is logged with the device. The matching END entry comes from the finally
            // block, or from the final lines when config mode cannot be set.
            LoggingHandler.Instance.WriteToLog(new Log(START, MethodBase.GetCurrentMethod(), TypeMessageBox.Info, fpmGerät), LogLevel.Info);
            bool state = false;

            #region Variablen init

            // This address is both the first byte of the sent telegram and the source byte a valid
            // reply must carry.
            int wert = GlobalHelpers.getFPMAdress(fpmGerät);

            #region Progress

            // Replaces the shared progress object. The nested call to
            // `checkeObFPMTemplatesGelöscht` below replaces it again, so later reports in this
            // loop update the object that method built.
            RCSpeicherzellenAuslesen_PGB_Info = new Helpers.Datatypes.CustomTransferModelFürProgessbarInfos();
            RCSpeicherzellenAuslesen_PGB_Info.BarText = "";
            RCSpeicherzellenAuslesen_PGB_Info.Überschrift = Informessages.VABUSWRITEFPM;
            RCSpeicherzellenAuslesen_PGB_Info.TextZeile1 = Informessages.VABUSREADFPMDeleteKonf;
            RCSpeicherzellenAuslesen_PGB_Info.TextZeile2 = Informessages.FPMString + " " + GlobalHelpers.DecToHex(wert);
            // The "Ende" command in the progress view cancels through `cancelBGWorker`, using the
            // worker and event args captured by this closure.
            RCSpeicherzellenAuslesen_PGB_Info.QuitProgress = new CommandViewModel("Ende", new RelayCommand(param =>
            {
                cancelBGWorker(worker, e, _BusConnector);
            }));
            #endregion
            #endregion

            // All bus traffic depends on config mode. If it cannot be set, the method skips to the
            // final log and returns false.
            if (_BusConnector.inConfigModusSetzen(false) == true)
            {
                #region
                try
                {
                    int controlCount = 0;
                    bool whileCtrl = true;
                    string info = "";

                    // Each pass is one send attempt. `info` stays empty on success and holds the
                    // message to show when the attempt failed.
                    do
                    {
                        info = "";
                        SendTelegramReturn rc;

                        #region Bar init
                        // Single-step progress with bounds `wert` to `wert + 1` and current value
                        // 0, reported on every attempt together with the hex address as bar text.
                        RCSpeicherzellenAuslesen_PGB_Info.Progress = GlobalHelpers.ProgressbarPercentageRechner(wert, wert + 1, 0);
                        RCSpeicherzellenAuslesen_PGB_Info.BarText = ZalnoZo.Resources.Informessages.ADRESSE + ": " + GlobalHelpers.DecToHex(wert);
                        worker.ReportProgress((int)Convert.ToInt32(RCSpeicherzellenAuslesen_PGB_Info.Progress), RCSpeicherzellenAuslesen_PGB_Info);
                        #endregion


                        #region Telegrammerstellung
                        int destin = wert;
                        // Telegram layout: byte 0 is the target FPM address, byte 1 the command
                        // from `HexToDec("5")`, byte 2 the PC address, and byte 3 the payload
                        // 0x01. For a device at 0x21 and a PC at 0x01 this gives {0x21, command,
                        // 0x01, 0x01}.
                        byte[] telebytes = new byte[] { (byte)wert, (byte)GlobalHelpers.HexToDec("5"), (byte)_BusConnector.PCAddress, 0x01 };

                        #endregion

                        // The telegram is passed together with `FPMLöscheKonfig`. The result
                        // carries separate send and receive status codes plus the received bytes.
                        var result = _BusConnector.SendAndWaitForReceive(telebytes, FPMLöscheKonfig);

                        #region Auswerten des Telegrammes
                        if (result.SendStatus == 0 && result.ReceiveStatus == 0) //gesendet und empfangen?
                        {
                            // Byte 2 of a reply is its source. Only a reply from the addressed
                            // device ends the loop; any other reply sets a message and leads to a
                            // retry.
                            if (result.ReceiveStatus == 0 && result.ReceiveTelebytes[2] == wert)//erhaltene Telegramm ok & Testmodi erhalten
                            {
                                int sour = result.ReceiveTelebytes[2];

                                // This repeats the source check with a mask. `destin` equals
                                // `wert`, so a matching reply sets success and stops the loop.
                                if ((sour&0xff) == destin)
                                {
                                    whileCtrl = false;
                                    state = true;
                                }
                            }
                            else
                            {
                                info = ZalnoZo.Resources.Informessages.VABUSFPMReadFlashInhaltCheck;
                            }
                        }
                        else
                        {
                            // The send or the receive failed. The message includes a readable dump
                            // of the telegram that was sent.
                            info = Informessages.VABUSREADFPMDeleteKonfigFehler + Environment.NewLine + GlobalHelpers.erstelleLesbareAusgabeEinesTelegramArraysFürFehlermeldung(telebytes,TelegrammSendeArt.gesendet);

                            // The deletion check is called only on the attempt where
                            // `controlCount` equals `initMaxRetry - 1`, because `&&`
                            // short-circuits. Passing false keeps the nested call from ending the
                            // worker. If the device confirms the deletion, the failed exchange
                            // counts as success and the message is cleared.
                            if (controlCount == initMaxRetry - 1 && checkeObFPMTemplatesGelöscht(worker, e, fpmGerät, false) == true)
                            {
                                info = "";
                                whileCtrl = false;
                                state = true;
                            }
                        
                        }
                        #endregion


                        #region Entscheidung ob Wiederholung
                        // A retry decision is needed only when a message was set and the counter
                        // has not passed `initMaxRetry`.
                        if (string.IsNullOrEmpty(info) == false && controlCount <= initMaxRetry)
                        {
                               // The helper gets the counter, loop flag and worker by reference,
                               // the "FPM - " prefix, the message and a resource text. It decides
                               // whether another attempt follows and returns false to abort.
                               bool stop = showInfoFehlerDecisionMeldungRepeatOhneException(ref controlCount, ref whileCtrl, ref worker, "FPM - ", ref info, Informessages.VABUSRCREAD6);
                            // Telegrams still pending from the failed attempt are pulled, with the
                            // `PullTeleInTime` window, before the next send.
                            _BusConnector.pullAllTelegrammsLeft(ZalnoZo.Data.Globals.PullTeleInTime);

                            // On abort the method returns false at once. The worker-ending step is
                            // skipped, but the finally block still logs END.
                            if (stop == false)
                            {
                                state = stop;
                                return stop;
                            }
                        }
                        #endregion

                    } while (whileCtrl == true);

                    // Abschluss des Vorgangs
                    if (endAfterFinisch == true)
                        beendeBGWorkerEinheitlichundSicherOhneDisconnect(ref worker);
                    // Reached only after the loop ended with `whileCtrl` false. `state` is true
                    // when a valid reply or the fallback check ended the loop.
                    return state;
                }
                catch (Exception ex)
                {

                    // The catch passes every exception on to the caller; the finally block still
                    // writes the END log first.
                    throw ex;
                }
                finally
                {

                    // Runs for every exit from the try block, including the early abort return and
                    // exceptions.
                    LoggingHandler.Instance.WriteToLog(new Log(END, MethodBase.GetCurrentMethod(), TypeMessageBox.Info, state), LogLevel.Info);
                }
                #endregion
            }
            // Reached only when config mode could not be set, so `state` is still false here.
            LoggingHandler.Instance.WriteToLog(new Log(END, MethodBase.GetCurrentMethod(), TypeMessageBox.Info, state), LogLevel.Info);
            return state;
        }


        /// <summary>
        /// Deletes all fingers marked in the temp XML from the FPM without a worker or progress
        /// display. When the master entry's user count equals the number of marked fingers, one
        /// delete-all telegram is sent; otherwise each finger is deleted on its own. Returns true
        /// only when no marked finger is left pending. Any exception leads to false.
        /// </summary>
        public bool löscheFingerTemplatesFromFPMundSynMitList_OhneBG(FPMGeräte fpmGerät)
        {
            LoggingHandler.Instance.WriteToLog(new Log(START, MethodBase.GetCurrentMethod(), TypeMessageBox.Info, fpmGerät), LogLevel.Info);
            #region Variablen init
            // Used as the target byte of every telegram and as the expected source byte of every
            // reply.
            int aktuelleFPMAdresse = GlobalHelpers.getFPMAdress(fpmGerät);
            bool validEnd = false;

            #endregion

            #region Code
            try
            {
                if (_BusConnector.inConfigModusSetzen(false) == true)
                {
                    #region
                    // The finger entries come from the temp XML. Confirmed deletions are removed
                    // from this loaded model.
                    FPMEinträgeModel tempFPMFingerEintraege = DataAccess.XMLProjectdataManager.Instance.ladeFPMFingerEinträge(XMLTypes.tempXML);
                    try
                    {
                        int controlCount = 0;
                        bool whileCtrl = true;
                        string info = "";

                        // The array stays fixed for iteration. The list copy tracks fingers still
                        // pending, and the method's result depends on that list becoming empty.
                        int[] alleMarkedForDeletion = tempFPMFingerEintraege.getMarkedAsDeletedFinger_FingerNumbers();
                        List<int> alleDeletionFingers = alleMarkedForDeletion.ToList();

                        //Aus der XML lesen welche Finger an dieser FPM mitwirkt
                        FPMSetupModel AlleFPMInfos = DataAccess.XMLProjectdataManager.Instance.ladeECFPMSetup(XMLTypes.tempXML);
                        // The master FPM entry from the temp XML setup decides between deleting
                        // all fingers at once and deleting them one by one.
                        FPMFingerDataEintrag masterFPMId = AlleFPMInfos.getMasterFPMID();

                        // Example: the master has `AnzahlUser` 3 and 3 fingers are marked, so one
                        // telegram deletes all of them. With 0 users, 2 marked fingers, or no
                        // master entry, the per-finger branch runs.
                        if ( masterFPMId != null && masterFPMId.AnzahlUser != 0 && masterFPMId.AnzahlUser == alleDeletionFingers.Count)
                        {
                            //alle Löschen



                            #region löschen aller

                            info = "";
                            SendTelegramReturn rc;

                            #region Telegrammerstellung
                            
                            byte wert = (byte)aktuelleFPMAdresse;

                            // The all-finger telegram uses command 0x5A with finger number bytes
                            // 0x00 0x00. It is sent once, without the retry loop that the
                            // per-finger branch uses.
                            byte[] telebytes = new byte[] { wert, 0x5A, (byte)_BusConnector.PCAddress, 0x00, 0x00 };

                            Log l = new Log("Sendet Telegramm zum Löschen aller Finger", TypeMessageBox.Info);
                            LoggingHandler.Instance.WriteToLog(l, LogLevel.Info);

                            #endregion

                            var result = _BusConnector.SendAndWaitForReceive(telebytes, FPMLöscheKonfig);

                            #region Auswerten des Telegrammes
                            if (result.SendStatus == 0 && result.ReceiveStatus == 0) //gesendet und empfangen?
                            {
                                // Only a reply whose byte 2 equals the FPM address is evaluated
                                // further. In every other case the pending list stays unchanged,
                                // so the result is false.
                                if (result.ReceiveStatus == 0 && (result.ReceiveTelebytes[2]) == aktuelleFPMAdresse)//erhaltene Telegramm ok & richtiges Telegramme erhalten
                                {
                                    // Reply layout: destination, command, source and status in
                                    // bytes 0 to 3.
                                    int dest = result.ReceiveTelebytes[0];
                                    int com = result.ReceiveTelebytes[1];
                                    int sour = result.ReceiveTelebytes[2];
                                    int stat = result.ReceiveTelebytes[3];

                                    // The reply must go to the PC, come from this FPM, carry
                                    // command 0x1D and have status 0x01. All marked entries are
                                    // then removed from the model and the pending list is cleared,
                                    // which makes the method return true.
                                    if (dest == _BusConnector.PCAddress && sour == wert && com == 0x1D && stat == 0x01)
                                    {
                                        for (int i = 0; i < alleMarkedForDeletion.Count(); i++)
                                        {
                                            tempFPMFingerEintraege.löscheEintrag(alleMarkedForDeletion[i]);
                                        }//alle darin enthaltenen inhalte löschen im Datenmodel
                                        alleDeletionFingers.Clear(); //alle darum auch löschen
                                    }
                                    else
                                    {//ungültiges Telegramm
                                        // Any other reply content sets a message. The pending list
                                        // stays full, so the method returns false.
                                        info = Informessages.VABUSREADFPMDeleteAllFingerNegativ + Environment.NewLine + GlobalHelpers.erstelleLesbareAusgabeEinesTelegramArraysFürFehlermeldung(telebytes, TelegrammSendeArt.gesendet);
                                        whileCtrl = false;
                                    }
                                }
                            }
                            else
                            {
                                // When the send or receive fails, the fingers stay pending and the
                                // result is false.
                                info = Informessages.VABUSREADFPMDeleteAlleFingerFehler + Environment.NewLine + GlobalHelpers.erstelleLesbareAusgabeEinesTelegramArraysFürFehlermeldung(telebytes, TelegrammSendeArt.gesendet);
                            }
                            #endregion

                            #endregion
                           
                        }
                        else
                        {

                            #region Einzeln löschen
                            // The loop walks the fixed array and skips numbers no longer in the
                            // pending list.
                            for (int i = 0; i < alleMarkedForDeletion.Count(); i++)
                            {
                                if (alleDeletionFingers.Contains(alleMarkedForDeletion[i]))
                                {
                                    // The counter and loop flag are reset so each finger gets its
                                    // own round of attempts.
                                    controlCount = 0;
                                    whileCtrl = true;


                                    do
                                    {
                                        info = "";
                                        SendTelegramReturn rc;

                                        #region Telegrammerstellung
                                        int destin = aktuelleFPMAdresse;
                                        // The finger number goes out low byte first, then high
                                        // byte. Finger 300 (0x012C) gives 0x2C and 0x01. Only the
                                        // lower 16 bits are sent.
                                        byte[] telebytes = new byte[] { (byte)destin, 0x5A, (byte)_BusConnector.PCAddress, (byte)(alleMarkedForDeletion[i] & 0xff), (byte)(((alleMarkedForDeletion[i] & 0xff00) / 256)) };

                                        Log l = new Log("Sendet Telegramm zum löschen des Fingers", TypeMessageBox.Info);
                                        LoggingHandler.Instance.WriteToLog(l, LogLevel.Info);

                                        #endregion

                                        var result = _BusConnector.SendAndWaitForReceive(telebytes, FPMLöscheKonfig);

                                        #region Auswerten des Telegrammes

                                        if (result.SendStatus == 0 && result.ReceiveStatus == 0) //gesendet und empfangen?
                                        {
                                            if (result.ReceiveStatus == 0 && result.ReceiveTelebytes[2] == aktuelleFPMAdresse)
                                            {
                                                int dest = result.ReceiveTelebytes[0];
                                                int com = result.ReceiveTelebytes[1];
                                                int sour = result.ReceiveTelebytes[2];
                                                int stat = result.ReceiveTelebytes[3];


                                                // Status 0x01 from this FPM with command 0x1D means
                                                // the finger counts as deleted. Its model entry and
                                                // pending number are removed, and the attempt loop
                                                // ends.
                                                if (((dest & 0xff)== _BusConnector.PCAddress) && (sour&0xff) == destin && (com&0xff) == GlobalHelpers.HexToDec("1D") && (stat&0xff) == 0x01)
                                                {
                                                    tempFPMFingerEintraege.löscheEintrag(alleMarkedForDeletion[i]);
                                                    alleDeletionFingers.Remove(alleMarkedForDeletion[i]);
                                                    whileCtrl = false;
                                                }
                                                else if ((dest&0xff) == _BusConnector.PCAddress && (sour&0xff) == destin && (com&0xff) == GlobalHelpers.HexToDec("1D") && (stat&0xff) == 0x00)
                                                {
                                                    // Status 0x00 also ends the attempt. The model entry
                                                    // is removed only if entries with that number still
                                                    // exist, and the finger leaves the pending list, so
                                                    // both statuses count toward a true result.
                                                    if (tempFPMFingerEintraege.getalleEinträgeMitFingerNummer(alleMarkedForDeletion[i]).Count != 0)
                                                        tempFPMFingerEintraege.löscheEintrag(alleMarkedForDeletion[i]);
                                                    if (alleDeletionFingers.Contains(alleMarkedForDeletion[i]))
                                                        alleDeletionFingers.Remove(alleMarkedForDeletion[i]);
                                                    whileCtrl = false;
                                                }
                                                else
                                                {//ungültiges Telegramm
                                                    // A well-addressed reply with other command or
                                                    // status bytes keeps the loop running and sets a
                                                    // message for the retry helper.
                                                    info = Informessages.VABUSFPMReadFlashInhaltCheck + Environment.NewLine + GlobalHelpers.erstelleLesbareAusgabeEinesTelegramArraysFürFehlermeldung(telebytes, TelegrammSendeArt.gesendet);
                                                    whileCtrl = true;
                                                }
                                            }
                                            else
                                            {//ungültiges Telegramm
                                                // A reply from another source sets the same message
                                                // and goes to the retry helper.
                                                info = Informessages.VABUSFPMReadFlashInhaltCheck + Environment.NewLine + GlobalHelpers.erstelleLesbareAusgabeEinesTelegramArraysFürFehlermeldung(telebytes, TelegrammSendeArt.gesendet);
                                            }
                                        }
                                        else
                                        {
                                            // When the send or receive fails, the message includes
                                            // the sent telegram.
                                            info = Informessages.VABUSREADFPMDeleteEinzelFingerFehler + Environment.NewLine + GlobalHelpers.erstelleLesbareAusgabeEinesTelegramArraysFürFehlermeldung(telebytes, TelegrammSendeArt.gesendet);
                                        }
                                        #endregion


                                        #region Entscheid ob Wiederholung
                                        // Retries are decided only when a message exists and the
                                        // counter has not passed `initMaxRetry`.
                                        if (string.IsNullOrEmpty(info) == false && controlCount <= initMaxRetry)
                                        {
                                            // This helper takes no worker and returns nothing. It
                                            // only updates the counter, loop flag and message by
                                            // reference.
                                            doWhileRepeterStopDecistionMeldung(ref controlCount, ref whileCtrl, ref info, Informessages.VABUSRCREAD6);
                                            // Leftover telegrams are pulled before the same finger
                                            // is sent again.
                                            _BusConnector.pullAllTelegrammsLeft(ZalnoZo.Data.Globals.PullTeleInTime);
                                        }
                                        #endregion

                                    } while (whileCtrl == true);
                                }

                            }

                            #endregion
                        
                        }

                        // Success means every marked finger was confirmed, through status 0x01 or
                        // 0x00, or through the all-finger reply.
                        if (alleDeletionFingers.Count == 0)
                        {
                            validEnd=true; 
                        }


                       
                        return validEnd;

                    }
                    catch (Exception e)
                    {
                        // The exception is logged with its stack trace and rethrown. The outer
                        // catch then turns it into a false return.
                        Log log = new Log(e, e.StackTrace.ToString(), "", TypeMessageBox.Error, false);
                        LoggingHandler.Instance.WriteToLog(log, LogLevel.Exception);

                        throw e;
                    }

                    #endregion
                }

                // Reached only when config mode could not be set.
                return validEnd;
            }
            catch (Exception)
            {
                // Exceptions are not passed on; callers see false, because `validEnd` is set only
                // right before the successful return.
                return validEnd;
            }
            finally
            {
                // END is logged with the result on every exit, including the exception path.
                LoggingHandler.Instance.WriteToLog(new Log(END, MethodBase.GetCurrentMethod(), TypeMessageBox.Info, validEnd), LogLevel.Info);
            }
            #endregion

        }

        /// <summary>
        /// Löscht alle markierten Finger aus der FPM und synchronisiert die Fingerliste
        /// </summary>
        /// <param name="fpmGerät">FPM für die der Vorgang angewendet werden soll.</param>
        /// <returns>True, wenn Vorgang erfolgreich endet. False im Fehlerfall.</returns>
        public bool löscheFingerTemplatesFromFPMundSynMitList(BackgroundWorker worker, DoWorkEventArgs e, FPMGeräte fpmGerät, bool endAfterFinisch)
        {
            // Unlike the variant without a worker, this method always deletes finger by finger and
            // reports progress for each finger.
            LoggingHandler.Instance.WriteToLog(new Log(START, MethodBase.GetCurrentMethod(), TypeMessageBox.Info, fpmGerät), LogLevel.Info);
            #region Progressbar
            #region Variablen Init

            // A fresh shared progress object is built and reported at 0 before config mode is even
            // checked.
            RCSpeicherzellenAuslesen_PGB_Info = new Helpers.Datatypes.CustomTransferModelFürProgessbarInfos();
            RCSpeicherzellenAuslesen_PGB_Info.BarText = "";

            RCSpeicherzellenAuslesen_PGB_Info.Überschrift = Informessages.VABUSREADFPMDeleteEinzelFinger;
            RCSpeicherzellenAuslesen_PGB_Info.TextZeile1 = "";
            RCSpeicherzellenAuslesen_PGB_Info.TextZeile2 = "";
            RCSpeicherzellenAuslesen_PGB_Info.Progress = 0;
            #endregion ende Variablen Init

            #region Custom Progressbar

            // The "Ende" command cancels through `cancelBGWorker` with the captured worker and
            // event args.
            RCSpeicherzellenAuslesen_PGB_Info.QuitProgress = new CommandViewModel("Ende", new RelayCommand(param =>
            {
                cancelBGWorker(worker, e, _BusConnector);
            }));

            worker.ReportProgress((int)Convert.ToInt32(RCSpeicherzellenAuslesen_PGB_Info.Progress), RCSpeicherzellenAuslesen_PGB_Info);
            #endregion
            #endregion


            // Used as the target byte of each telegram and as the expected source byte of each
            // reply.
            int aktuelleFPMAdresse = GlobalHelpers.getFPMAdress(fpmGerät);
            bool state = false;

            try
            {
                // Without config mode nothing is sent, and the code after this block clears the
                // heading and returns false.
                if (_BusConnector.inConfigModusSetzen(false))
                {
                    #region Code

                    // Confirmed deletions are removed from this model loaded from the temp XML.
                    FPMEinträgeModel tempFPMFingerEintraege = DataAccess.XMLProjectdataManager.Instance.ladeFPMFingerEinträge(XMLTypes.tempXML);

                    try
                    {


                        #region
                        int controlCount = 0;
                        bool whileCtrl = true;
                        string info = "";

                        // The fixed array drives iteration, and the list copy holds the fingers
                        // still waiting for a confirmed delete.
                        int[] alleMarkedForDeletion = tempFPMFingerEintraege.getMarkedAsDeletedFinger_FingerNumbers();

                        List<int> alleDeletionFingers = alleMarkedForDeletion.ToList();

                        for (int i = 0; i < alleMarkedForDeletion.Count(); i++)
                        {
                            #region ProgressBar
                            //===============================ProgressBar=========================================
                            RCSpeicherzellenAuslesen_PGB_Info.Progress = GlobalHelpers.ProgressbarPercentageRechner(0, alleMarkedForDeletion.Count(), i);
                            // Progress is reported before the pending check, so skipped fingers
                            // still advance the bar. Bounds run from 0 to the marked count, with
                            // the index as current value.
                            worker.ReportProgress((int)Convert.ToInt32(RCSpeicherzellenAuslesen_PGB_Info.Progress), RCSpeicherzellenAuslesen_PGB_Info);
                            //==================================================================================
                            #endregion

                            if (alleDeletionFingers.Contains(alleMarkedForDeletion[i]))
                            {
                                controlCount = 0;
                                whileCtrl = true;


                                // Repeats the telegram for the current finger until a reply ends
                                // the loop or the retry helper clears `whileCtrl`.
                                do
                                {
                                    info = "";
                                    SendTelegramReturn rc;

                                    #region Telegrammerstellung

                                    int destin = aktuelleFPMAdresse;
                                    // Command 0x5A with the finger number low byte first: finger
                                    // 300 gives 0x2C, 0x01.
                                    byte[] telebytes = new byte[] { (byte)destin, 0x5A, (byte)_BusConnector.PCAddress, (byte)(alleMarkedForDeletion[i] & 0xff), (byte)(((alleMarkedForDeletion[i] & 0xff00) / 256)) };

                                    Log l = new Log("Sendet Telegramm zum löschen des Fingers", TypeMessageBox.Info);
                                    LoggingHandler.Instance.WriteToLog(l, LogLevel.Info);

                                    #endregion

                                    // The per-finger telegram is passed together with
                                    // `FPMLöscheKonfig`, the same value the erase method uses.
                                    var result = _BusConnector.SendAndWaitForReceive(telebytes, FPMLöscheKonfig);

                                    #region Auswerten des Telegrammes
                                    
                                    if (result.SendStatus == 0 && result.ReceiveStatus == 0) //gesendet und empfangen?
                                    {
                                        // Only a reply whose source byte equals this FPM's address
                                        // is evaluated further.
                                        if (result.ReceiveStatus == 0 && result.ReceiveTelebytes[2] == aktuelleFPMAdresse)
                                        {
                                            int dest = result.ReceiveTelebytes[0];
                                            int com = result.ReceiveTelebytes[1];
                                            int sour = result.ReceiveTelebytes[2];
                                            int stat = result.ReceiveTelebytes[3];
                                            // Status 0x01 on a reply to the PC from this FPM with
                                            // command 0x1D confirms the deletion. The entry is
                                            // removed and the finger leaves the pending list.
                                            if (((dest & 0xff) == _BusConnector.PCAddress) && ((sour & 0xff) == destin) && ((com & 0xff) == GlobalHelpers.HexToDec("1D")) && ((stat & 0xff) == 0x01))
                                            {
                                                tempFPMFingerEintraege.löscheEintrag(alleMarkedForDeletion[i]);
                                                alleDeletionFingers.Remove(alleMarkedForDeletion[i]);
                                                whileCtrl = false;
                                            }
                                            else if (((dest & 0xff) == _BusConnector.PCAddress) && ((sour & 0xff) == destin) && ((com & 0xff) == GlobalHelpers.HexToDec("1D")) && ((stat & 0xff) == 0x00))
                                            {
                                                // Status 0x00 also finishes the finger. The model
                                                // entry is removed only if one still exists.
                                                if (tempFPMFingerEintraege.getalleEinträgeMitFingerNummer(alleMarkedForDeletion[i]).Count != 0)
                                                    tempFPMFingerEintraege.löscheEintrag(alleMarkedForDeletion[i]);
                                                if (alleDeletionFingers.Contains(alleMarkedForDeletion[i]))
                                                    alleDeletionFingers.Remove(alleMarkedForDeletion[i]);
                                                whileCtrl = false;
                                            }
                                            else
                                            {//ungültiges Telegramm
                                                // Other reply bytes keep the loop running and set a
                                                // message for the retry helper.
                                                info = Informessages.VABUSFPMReadFlashInhaltCheck + Environment.NewLine + GlobalHelpers.erstelleLesbareAusgabeEinesTelegramArraysFürFehlermeldung(telebytes, TelegrammSendeArt.gesendet);
                                                whileCtrl = true;
                                            }
                                        }
                                        else
                                        {//ungültiges Telegramm
                                            // A reply from another source is treated the same way:
                                            // message set, retry decided below.
                                            info = Informessages.VABUSFPMReadFlashInhaltCheck + Environment.NewLine + GlobalHelpers.erstelleLesbareAusgabeEinesTelegramArraysFürFehlermeldung(telebytes, TelegrammSendeArt.gesendet);
                                        }
                                    }
                                    else
                                    {
                                        // When the send or receive fails, the message includes the
                                        // sent telegram.
                                        info = Informessages.VABUSREADFPMDeleteEinzelFingerFehler + Environment.NewLine + GlobalHelpers.erstelleLesbareAusgabeEinesTelegramArraysFürFehlermeldung(telebytes, TelegrammSendeArt.gesendet);
                                    }
                                    #endregion

                                    #region Entscheid ob Wiederholung
                                    if (string.IsNullOrEmpty(info) == false && controlCount <= initMaxRetry)
                                    {
                                        // This helper also gets the worker and decides through the
                                        // referenced flag whether the finger is sent again.
                                        // `state` is reset to false here.
                                        showInfoFehlerDecisionMeldungRepeat(ref controlCount, ref whileCtrl, ref worker, "FPM ", ref info, Informessages.VABUSRCREAD6);
                                        state = false;
                                        // Leftover telegrams are pulled before the next attempt
                                        // for this finger.
                                        _BusConnector.pullAllTelegrammsLeft(ZalnoZo.Data.Globals.PullTeleInTime);
                                    }
                                    #endregion

                                } while (whileCtrl == true);
                            }
                        }//alle darin enthaltenen inhalte löschen im Datenmodel

                        // True only when every marked finger left the pending list.
                        if (alleDeletionFingers.Count == 0)
                        {
                            state = true;
                        }


                        return state;

                        #endregion

                    }
                    catch (Exception ex)
                    {
                        // Logged and rethrown; the outer catch at the end converts it into a false
                        // return.
                        Log log = new Log(ex, ex.StackTrace.ToString(), "", TypeMessageBox.Error, false);
                        LoggingHandler.Instance.WriteToLog(log, LogLevel.Exception);

                        throw ex;
                    }

                    #endregion
                }
                // Reached only when config mode failed. The heading is cleared and the progress
                // object is reported once more.
                RCSpeicherzellenAuslesen_PGB_Info.Überschrift = "";
                worker.ReportProgress((int)Convert.ToInt32(RCSpeicherzellenAuslesen_PGB_Info.Progress), RCSpeicherzellenAuslesen_PGB_Info);
                return state;
            }
            catch (Exception)
            {
                // Exceptions become a false return for the caller.
                return state;
            }
            finally
            {
                // END is logged with the result on every exit.
                LoggingHandler.Instance.WriteToLog(new Log(END, MethodBase.GetCurrentMethod(), TypeMessageBox.Info, state), LogLevel.Info);
            } 
        }


        /// <summary>
        /// Sends one query telegram through `FPMLöscheDaten` and returns true only when the reply
        /// matches a fixed eight-byte pattern. `löscheFPMKonfigurationsbereich` calls it on its
        /// last retry, with `endAfterFinisch` false.
        /// </summary>
        public bool checkeObFPMTemplatesGelöscht(BackgroundWorker worker, DoWorkEventArgs e, FPMGeräte fpmGerät, bool endAfterFinisch)
        {
            // START is logged with the device and the flag.
            LoggingHandler.Instance.WriteToLog(new Log(START, MethodBase.GetCurrentMethod(), TypeMessageBox.Info, fpmGerät, endAfterFinisch), LogLevel.Info);
            bool state = false;

            #region Variablen init
            int wert = GlobalHelpers.getFPMAdress(fpmGerät);


            #region ProgressBar init
            // Replaces the shared progress object, also when called from the erase method.
            RCSpeicherzellenAuslesen_PGB_Info = new CustomTransferModelFürProgessbarInfos();
            RCSpeicherzellenAuslesen_PGB_Info.BarText = "";
            RCSpeicherzellenAuslesen_PGB_Info.Überschrift = Informessages.VABUSFPMREAD2;
            RCSpeicherzellenAuslesen_PGB_Info.TextZeile1 = Informessages.VABUSREADFPMCeckDeleteData;
            RCSpeicherzellenAuslesen_PGB_Info.TextZeile2 = Informessages.FPMString + " " + GlobalHelpers.DecToHex(wert);
            RCSpeicherzellenAuslesen_PGB_Info.QuitProgress = new CommandViewModel("Ende", new RelayCommand(param =>
            {
                cancelBGWorker(worker, e, _BusConnector);
            }));
            #endregion
            #endregion

            // Without config mode nothing is sent and false is returned.
            if (_BusConnector.inConfigModusSetzen(false) == true)
            {
                #region Code


                try
                {
                    int controlCount = 0;
                    bool whileCtrl = true;
                    string info = "";

                    // Repeats the query until a matching reply returns, or until the retry helper
                    // clears `whileCtrl`.
                    do
                    {
                        info = "";
                        SendTelegramReturn rc;

                        #region ProgressBar
                        //===============================ProgressBar=========================================
                        RCSpeicherzellenAuslesen_PGB_Info.Progress = GlobalHelpers.ProgressbarPercentageRechner(wert, wert + 1, 0);
                        // Single-step progress for this address, with the hex address as bar text,
                        // reported on each attempt.
                        RCSpeicherzellenAuslesen_PGB_Info.BarText = ZalnoZo.Resources.Informessages.ADRESSE + ": " + GlobalHelpers.DecToHex(wert);
                        worker.ReportProgress((int)Convert.ToInt32(RCSpeicherzellenAuslesen_PGB_Info.Progress), RCSpeicherzellenAuslesen_PGB_Info);
                        //==================================================================================
                        #endregion


                        #region Telegrammerstellung
                        int destin = wert;
                        // Telegram: FPM address, the command from `HexToDec("6")`, PC address,
                        // payload 0x02.
                        byte[] telebytes = new byte[] { (byte)wert, (byte)GlobalHelpers.HexToDec("6"), (byte)_BusConnector.PCAddress, 0x02 };

                        #endregion

                        var result = _BusConnector.SendAndWaitForReceive(telebytes, FPMLöscheDaten);

                        #region Auswerten des Telegrammes
                        if (result.SendStatus == 0 && result.ReceiveStatus == 0) //gesendet und empfangen?
                        {
                            // Only a reply from the addressed FPM is compared against the pattern.
                            if (result.ReceiveStatus == 0 && result.ReceiveTelebytes[2] == wert)//erhaltene Telegramm ok & Testmodi erhalten
                            {
                                

                                // Bytes 0 to 7 must all match exactly: PC address, 0x12, the FPM
                                // address, 0x01 and four fixed bytes. A reply shorter than eight
                                // bytes makes the index access throw, and the catch passes that
                                // on.
                                if (result.ReceiveTelebytes[0] == _BusConnector.PCAddress
                                    && result.ReceiveTelebytes[1] == 0x12
                                    && result.ReceiveTelebytes[2] == destin
                                    && result.ReceiveTelebytes[3] == 0x01
                                    && result.ReceiveTelebytes[4] == 0xAA
                                    && result.ReceiveTelebytes[5] == 0xBF
                                    && result.ReceiveTelebytes[6] == 0xD6
                                    && result.ReceiveTelebytes[7] == 0xE0
                                    )
                                {
                                    whileCtrl = false;
                                    state = true;
                                    // Returns from inside the loop. On this path the worker-ending
                                    // step and the END log below are not reached.
                                    return state;
                                }
                                else
                                {
                                    // Any mismatch counts as failure and is passed to the retry
                                    // decision.
                                    info = Informessages.VABUSFPMReadFlashInhaltCheck;
                                    state = false;
                                }
                            }
                            else
                            {
                                info = Informessages.VABUSFPMReadFlashInhaltCheck;
                                state = false;
                            }
                        }
                        else
                        {
                            // When the send or receive fails, the message includes the sent
                            // telegram.
                            info = ZalnoZo.Resources.Informessages.VABUSREADFPMCeckDeleteDataError + Environment.NewLine + GlobalHelpers.erstelleLesbareAusgabeEinesTelegramArraysFürFehlermeldung(telebytes, TelegrammSendeArt.gesendet);
                        }
                        #endregion

                        #region Entscheidung ob Wiederholung
                        if (string.IsNullOrEmpty(info) == false && controlCount <= initMaxRetry)
                        {
                            // The retry helper gets the worker and decides by reference whether
                            // the query is sent again. `state` stays false.
                            showInfoFehlerDecisionMeldungRepeat(ref controlCount, ref whileCtrl, ref worker, "FPM ", ref info, Informessages.VABUSRCREAD6);
                            state = false;
                            // Pending telegrams are pulled before the query is repeated.
                            _BusConnector.pullAllTelegrammsLeft(ZalnoZo.Data.Globals.PullTeleInTime);

                        }
                        #endregion

                    } while (whileCtrl == true);

                    // Abschluss des Vorgangs
                    if (endAfterFinisch == true)
                        beendeBGWorkerEinheitlichundSicherOhneDisconnect(ref worker);
                }
                catch (Exception ex)
                {

                    // Exceptions go to the caller; in the erase method they leave its try block as
                    // well.
                    throw ex;
                }
                #endregion
            }
            // Reached when config mode failed or the loop ended without a matching reply. `state`
            // is false in both cases.
            LoggingHandler.Instance.WriteToLog(new Log(END, MethodBase.GetCurrentMethod(), TypeMessageBox.Info, state), LogLevel.Info);
            return state;
        }
        #endregion


    }
}
