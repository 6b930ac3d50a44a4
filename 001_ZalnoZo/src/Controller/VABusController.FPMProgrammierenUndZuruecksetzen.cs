/*
 * Writes the master entry's template data from the temporary project XML into device memory over
 * the bus, and resets or erases single FPM devices, all inside one BackgroundWorker run. Every bus
 * operation first needs `_BusConnector.inConfigModusSetzen(false)` to succeed; otherwise it sends
 * nothing. Programming walks addresses 0x30000 up to 262142 in fixed blocks: `proggFPMasBoradcast`
 * sends each block once with the fixed first byte 0xCF and waits for no reply, while
 * `proggFPM_Single` addresses one device and checks its reply. The methods share the
 * `RCSpeicherzellenAuslesen_PGB_Info` progress object, `_BusConnector` and the `initMaxRetry`
 * limit for their retry loops.
 */
using Tallavel.Vabus.Interfaces;
using ZalnoZo.Controller.VaBus;
using ZalnoZo.Controller.VaBus.HelferDatenModels;
using ZalnoZo.DataAccess;
using ZalnoZo.Helpers;
using ZalnoZo.Helpers.Datatypes;
using ZalnoZo.Model.Allgemein;
using ZalnoZo.Model.Zutrittskontrolle;
using ZalnoZo.Model.Zutrittskontrolle.FMP;
using ZalnoZo.Resources;
using ZalnoZo.View.Zutrittskontrolle;
using ZalnoZo.ViewModel;
using ZalnoZo.ViewModel.Zutrittskontrolle;
using System;
using System.Linq;
using System.Reflection;
namespace ZalnoZo.Controller
{
    public partial class VABusController : MainModelNotificationClass
    {
        /// <summary>
        /// In der Methode werden die FPMs programmiert.
        /// </summary>
        /// <param name="worker"></param>
        /// <param name="e"></param>
        /// <param name="endAfterFinisch"></param>
        private bool proggFPMasBoradcast(System.ComponentModel.BackgroundWorker worker, System.ComponentModel.DoWorkEventArgs e, bool endAfterFinisch)
        {
            #region Loggin
            // Returns true once every block from 0x30000 on has been sent or skipped, and false if
            // config mode fails, no master entry exists, or the user declines a retry. Blocks are
            // sent without waiting for a device reply.
            LoggingHandler.Instance.WriteToLog(new Log(Data.Globals.START, MethodInfo.GetCurrentMethod(), Data.Globals.TypeMessageBox.Info, endAfterFinisch), Data.Globals.LogLevel.Info);
            #endregion
            // Block size in bytes. The loop steps i by this value, so blocks start at 0x30000,
            // 0x30040 and so on, and each telegram carries at most 64 data bytes.
            int numOfBytesNeeded = 64;
            // If config mode cannot be set, nothing is read or sent and the method falls through
            // to return false.
            if (_BusConnector.inConfigModusSetzen(false))
            {
                try
                {
                    #region Daten aus ECXlM laden
                    // The template bytes come from the master entry of the FPM setup in the
                    // temporary XML. When there is no master, a warning is shown and false is
                    // returned before any telegram goes out.
                    FPMSetupModel fpmSetup = XMLProjectdataManager.Instance.ladeECFPMSetup(Data.Globals.XMLTypes.tempXML);
                    FPMFingerDataEintrag masterFPMID = fpmSetup.getMasterFPMID();
                    if (masterFPMID == null)
                    {
                        showInfoMeldung(ref worker, "FPM -", Informessages.VABUSWRITEFPMNoMasterFPMTitle + Environment.NewLine + Informessages.FPMSyncKeinMaster, Data.Globals.TypeMessageBox.Warnung);
                        return false;
                    }
                    #endregion
                    // 262142 is 0x3FFFE, so the last block start is the highest multiple of 64
                    // above 0x30000 that stays at or below it, which is 0x3FFC0.
                    int maxAdr = 262142;

                    #region Hintergrundwerte belegen
                    // This method does not create a new progress object. It clears the text lines
                    // of whatever object the shared field already holds.
                    RCSpeicherzellenAuslesen_PGB_Info.TextZeile1 = "";
                    RCSpeicherzellenAuslesen_PGB_Info.TextZeile2 = "";
                    #endregion
                    #region Adressen durchlaufen
                    // Example: block i = 0x31240 reads template offset 0x1240 (4672), since the
                    // template is indexed from 0x30000.
                    for (int i = 0x30000; i <= maxAdr; i = i + numOfBytesNeeded)
                    {
                        // The header splits i into bytes. Byte 3 is i & 0xFF, byte 4 is (i /
                        // 0x100) & 0xFF, byte 5 is (i / 0x10000) & 0xFF, and byte 6 is adrHigh.
                        // Because i stays below 0x1000000, adrHigh is 0 in every block and byte 5
                        // is 3. For i = 0x31240 the bytes are 0x40, 0x12, 0x03, 0x00.
                        int adrLow = i / 0x100;
                        int adrHigh = i / 0x1000000;
                        #region Backgroundwerte belegen
                        // Progress is computed from the range bounds and the offset from 0x30000,
                        // then reported together with the shared info object so the view shows the
                        // current address.
                        RCSpeicherzellenAuslesen_PGB_Info.Progress = GlobalHelpers.ProgressbarPercentageRechner(0x30000, maxAdr, i - 0x30000);
                        RCSpeicherzellenAuslesen_PGB_Info.BarText = Informessages.VABUSFPMREADSpeicherZelle + ": " + i + "/" + maxAdr;
                        // The quit command is rebuilt each block. It calls `cancelBGWorker` with
                        // this worker, its event args and the bus connector.
                        RCSpeicherzellenAuslesen_PGB_Info.QuitProgress = new CommandViewModel("Ende", new RelayCommand(
                                                (param) => this.cancelBGWorker(worker, e, _BusConnector)));
                        worker.ReportProgress(Convert.ToInt32(RCSpeicherzellenAuslesen_PGB_Info.Progress), RCSpeicherzellenAuslesen_PGB_Info);
                        #endregion
                        // Retry state is reset per block, so `repeat` counts attempts for the
                        // current address only.
                        int repeat = 0;
                        bool doRepeat = true;
                        string error = "";
                        do
                        {
                            error = "";
                            SendTelegramReturn returnStruktur = new SendTelegramReturn();
                            // Header layout: first byte 0xCF, command 4, the PC's bus address,
                            // four address bytes, then the data length at index 7, which is filled
                            // in below.
                            byte[] requestBytes = new byte[8] { 0xCF, (byte)GlobalHelpers.HexToDec("4"), (byte)_BusConnector.PCAddress, (byte)(0x00FF & i), (byte)(0x00FF & adrLow), (byte)(0x00FF & (i / 0x10000)), (byte)(0x00FF & adrHigh), 0x00 };
                            int lenBytes = 0x00;
                            #region Länge zum Senden bestimmen
                            // The length byte is limited so a block never runs past 262143. For
                            // the last block at 262080 (0x3FFC0), 262080 + 64 = 262144 exceeds the
                            // limit, so the length becomes 262143 - 262080 = 63.
                            if ((i + numOfBytesNeeded) <= 262143)
                                requestBytes[7] = (byte)numOfBytesNeeded;
                            else
                                requestBytes[7] = (byte)(262143 - i);
                            #endregion
                            #region Bytes für Telegramm aus Template herausziehen
                            lenBytes = requestBytes[7];
                            // Takes template offsets from i - 0x30000 through i - 0x30000 +
                            // lenBytes - 1. For example, the block at 0x30040 takes offsets 64 to
                            // 127.
                            int[] templateBytes = GlobalHelpers.getPartofByteArray(masterFPMID.TemplateDataAsIntArray, i - 0x30000, (i - 0x30000) + lenBytes - 1);
                            #endregion
                            // An empty slice means the block lies past the template's end. It is
                            // replaced by lenBytes values of 255, which the all-0xFF check below
                            // then skips, so such blocks send nothing.
                            if (templateBytes.Length == 0)
                            {
                                templateBytes = Enumerable.ToArray(Enumerable.Concat(templateBytes, GlobalHelpers.generateArray(lenBytes, 255)));
                            }

                            // When the slice comes back shorter than requested, the length byte
                            // and lenBytes are set to the actual count. For example, 36 returned
                            // bytes give a length byte of 36, keeping header and payload
                            // consistent.
                            if (lenBytes != templateBytes.Count())
                            {
                                #region logging
                                LoggingHandler.Instance.WriteToLog(new Log("Am Ende der Templatebytes angekommen. Anzahl der aus Templates ausgesuchten Bytes für das Telegramm is kleiner als: " + numOfBytesNeeded + "Anzahl wird für Telegramm angepasst von: " + (templateBytes.Count()).ToString(), Data.Globals.TypeMessageBox.Info), Data.Globals.LogLevel.Info);
                                #endregion
                                requestBytes[7] = (byte)templateBytes.Count();
                                lenBytes = requestBytes[7];
                            }

                            #region Pinguin mit leeren Daten abfangen, hier dürfen keine Bytes für das Telegramm kommen 
                            // A block whose data is entirely 0xFF is not sent. This covers both
                            // padded blocks and real template bytes that are all 0xFF.
                            bool isEmptyPinguin = true;
                            for (int c = 0; c < templateBytes.Length; c++)//Teldaten nur die aufgefüllen auf FF dürfen nicht gesendet werden
                            {
                                if (templateBytes[c] != 0xFF)
                                {
                                    isEmptyPinguin = false;
                                    break;
                                }
                            }
                            if (isEmptyPinguin)
                            {
                                // This break only leaves the retry loop. The drain after it still
                                // runs, and the for loop goes on with the next address.
                                break;
                            }
                            #endregion
                            // The payload is appended after the 8-byte header, so the telegram
                            // length is 8 plus the length byte.
                            requestBytes = Enumerable.ToArray(Enumerable.Concat(requestBytes, GlobalHelpers.convertIntArrayToByteArray(templateBytes)));

                            // `doRepeat` is cleared right after the send, so a block is sent once
                            // unless the error handling below turns repeating back on.
                            returnStruktur = this._BusConnector.SendTelegram(requestBytes);
                            doRepeat = false;
                            // Both sendOk and sendNoResponse count as success here, because no
                            // reply is expected. Any other status produces an error text that
                            // includes a readable dump of the sent telegram.
                            if ((returnStruktur.Status != (int)Data.Globals.ESendTelegramStatus.sendOk) &&
                                !(returnStruktur.Status == (int)Data.Globals.ESendTelegramStatus.sendNoResponse))//Telegrammausgabe baun            
                                error = Informessages.VABUSWRITEFPM_Tele_Fehler + Environment.NewLine + ZalnoZo.Helpers.GlobalHelpers.erstelleLesbareAusgabeEinesTelegramArraysFürFehlermeldung(requestBytes, Data.Globals.TelegrammSendeArt.gesendet);
                            if (!String.IsNullOrEmpty(error))
                            {
                                // Once `repeat` exceeds `initMaxRetry`, an error is no longer
                                // handled: `doRepeat` stays false and the method moves on to the
                                // next block.
                                if (repeat <= initMaxRetry)
                                {
                                    // The helper gets `repeat`, `doRepeat` and `error` by
                                    // reference and may change them. Its return value says whether
                                    // it handled the error itself; leftover telegrams are drained
                                    // after it.
                                    bool showWasHere = this.showInfoFehlerDecisionMeldungRepeatOhneException(ref repeat, ref doRepeat, ref worker, "FPM - ", ref error, Informessages.VABUSRCREAD6, null);
                                    _BusConnector.pullAllTelegrammsLeft(Data.Globals.PullTeleInTime);
                                    if (!showWasHere)
                                    {
                                        // When the helper did not handle it, the user is asked.
                                        // Yes restarts this block with `repeat` set to 1. Any
                                        // other answer returns false at once, leaving the
                                        // remaining blocks unwritten and skipping the worker
                                        // shutdown below.
                                        System.Windows.Forms.DialogResult tempResult = showInfoDecisionMeldung(ref worker, "FPM - ", Informessages.FPMBBSendFailError, Data.Globals.TypeMessageBox.Error);
                                        if (tempResult.Equals(System.Windows.Forms.DialogResult.Yes))
                                        {
                                            doRepeat = true;
                                            repeat = 1;
                                        }
                                        else
                                        {
                                            doRepeat = false;
                                            return false;
                                        }
                                    }
                                }
                            }
                        } while (doRepeat);

                        // Pending telegrams are drained with the longer `PullTeleInTimeMax` after
                        // each block, sent or skipped, before the next address is prepared.
                        _BusConnector.pullAllTelegrammsLeft(Data.Globals.PullTeleInTimeMax);
                    }
                    #endregion

                    // With `endAfterFinisch`, the worker is ended here without disconnecting the
                    // bus. Callers passing false keep the worker running for further steps.
                    if (endAfterFinisch) beendeBGWorkerEinheitlichundSicherOhneDisconnect(ref worker);
                }
                catch (Exception exx)
                {
                    // Exceptions from loading or sending are not handled here but passed on to the
                    // caller.
                    throw (exx);
                }
            }
            else return false;
            return true;
        }
        /// <summary>
        /// Schreibt die Templatedaten des Master-FPMs in ein einzelnes FPM.
        /// </summary>
        /// <param name="worker"></param>
        /// <param name="e"></param>
        /// <param name="fpmGerät"></param>
        /// <param name="endAfterFinisch"></param>
        private int proggFPM_Single(System.ComponentModel.BackgroundWorker worker, System.ComponentModel.DoWorkEventArgs e, Data.Globals.FPMGeräte fpmGerät, bool endAfterFinisch)
        {
            #region Loggin
            // Returns 0 when all blocks are written or skipped, -1 without a master entry, -2 when
            // the user declines a retry, and -3 when config mode cannot be set. Each block must be
            // acknowledged by the addressed device.
            LoggingHandler.Instance.WriteToLog(new Log(Data.Globals.START, MethodInfo.GetCurrentMethod(), Data.Globals.TypeMessageBox.Info, endAfterFinisch), Data.Globals.LogLevel.Info);
            #endregion

            // Blocks are 128 bytes, so starts are 0x30000, 0x30080 and so on. The last block at
            // 0x3FF80 (262016) gets 262143 - 262016 = 127 bytes.
            int numOfBytesNeeded = 128;
            int fpmABTastadr = GlobalHelpers.getFPMAdress(fpmGerät);
            // The device address is kept separately for checking byte 2 of each reply.
            int fpmCheckzAdr = fpmABTastadr;

            // Without config mode, nothing is sent and -3 is returned.
            if (_BusConnector.inConfigModusSetzen(false))
            {
                try
                {
                    #region Stuff lesen
                    FPMSetupModel fpmSetup = XMLProjectdataManager.Instance.ladeECFPMSetup(Data.Globals.XMLTypes.tempXML);
                    FPMFingerDataEintrag masterFPMID = fpmSetup.getMasterFPMID();
                    if (masterFPMID == null)
                    {
                        #region logging
                        LoggingHandler.Instance.WriteToLog(new Log("Kein MasterFPM beim Schreiben gefunden, diese Meldung wird kommen, wenn ein leeres Projekt verwendet wurde", Data.Globals.TypeMessageBox.Info), Data.Globals.LogLevel.Info);
                        #endregion
                        // Besides the log entry, the user sees a warning, and -1 is returned
                        // before any address is touched.
                        showInfoMeldung(ref worker, "FPM -", Informessages.VABUSWRITEFPMNoMasterFPMTitle + Environment.NewLine + Informessages.FPMWriteKeinMaster, Data.Globals.TypeMessageBox.Warnung);
                        return -1;
                    }
                    #endregion
                    int maxAdr = 262142;

                    #region Hintergrundwerte belegen
                    RCSpeicherzellenAuslesen_PGB_Info.TextZeile1 = "";
                    RCSpeicherzellenAuslesen_PGB_Info.TextZeile2 = "";
                    #endregion
                    #region Adressen durchlaufen
                    // Same address walk as the broadcast variant, with the larger block size.
                    // Progress and the quit command are refreshed for every block.
                    for (int i = 0x30000; i <= maxAdr; i = i + numOfBytesNeeded)
                    {
                        int adrLow = i / 0x100;
                        int adrHigh = i / 0x1000000;
                        #region Backgroundwerte belegen
                        RCSpeicherzellenAuslesen_PGB_Info.Progress = GlobalHelpers.ProgressbarPercentageRechner(0x30000, maxAdr, i - 0x30000);
                        RCSpeicherzellenAuslesen_PGB_Info.BarText = Informessages.VABUSFPMREADSpeicherZelle + ": " + i + "/" + maxAdr;
                        RCSpeicherzellenAuslesen_PGB_Info.QuitProgress = new CommandViewModel("Ende", new RelayCommand(
                                                (param) => this.cancelBGWorker(worker, e, _BusConnector)));
                        worker.ReportProgress(Convert.ToInt32(RCSpeicherzellenAuslesen_PGB_Info.Progress), RCSpeicherzellenAuslesen_PGB_Info);
                        #endregion

                        // Every block is cut from the same master entry.
                        var currentSourceZeile = masterFPMID;
                        int repeat = 0;
                        bool doRepeat = true;
                        string error = "";
                        do
                        {
                            error = "";
                            // The header layout matches the broadcast telegram, except that the
                            // first byte is the target device's address. Byte 5 is 3 and byte 6 is
                            // 0 for every block in this range.
                            byte[] requestBytes = new byte[8] { (byte)(fpmABTastadr), (byte)GlobalHelpers.HexToDec("4"), (byte)_BusConnector.PCAddress, (byte)(0x00FF & i), (byte)(0x00FF & adrLow), (byte)(0x00FF & (i / 0x10000)), (byte)(0x00FF & adrHigh), 0x00 };
                            int lenBytes = 0x00;
                            #region Länge zum Senden bestimmen
                            // For example, at i = 0x3FF80 the sum 262144 exceeds 262143, so the
                            // length byte becomes 127 instead of 128.
                            if ((i + numOfBytesNeeded) <= 262143)
                            {
                                requestBytes[7] = (byte)numOfBytesNeeded;
                            }
                            else
                            {
                                requestBytes[7] = (byte)(262143 - i);
                            }
                            lenBytes = requestBytes[7];
                            #endregion
                            #region Bytes für Telegramm aus Template herausziehen
                            // Template offsets start at i - 0x30000 and span lenBytes entries, as
                            // in the broadcast variant.
                            int[] templateBytes = GlobalHelpers.getPartofByteArray(currentSourceZeile.TemplateDataAsIntArray, i - 0x30000, (i - 0x30000) + lenBytes - 1);
                            #endregion
                            // An empty slice is padded with 255 values, so the all-0xFF check
                            // below skips blocks past the template's end.
                            if (templateBytes.Length == 0)
                            {
                                templateBytes = Enumerable.ToArray(Enumerable.Concat(templateBytes, GlobalHelpers.generateArray(lenBytes, 255)));
                            }
                            // A shorter slice at the template's end shrinks the length byte, which
                            // also changes the length the reply check below expects.
                            if (lenBytes != templateBytes.Count())
                            {
                                #region logging
                                LoggingHandler.Instance.WriteToLog(new Log("Am Ende der Templatebytes angekommen. Anzahl der aus Templates ausgesuchten Bytes für das Telegramm is kleiner als: " + numOfBytesNeeded + "Anzahl wird für Telegramm angepasst von: " + (templateBytes.Count()).ToString(), Data.Globals.TypeMessageBox.Info), Data.Globals.LogLevel.Info);
                                #endregion
                                requestBytes[7] = (byte)templateBytes.Count();
                                lenBytes = requestBytes[7];
                            }

                            #region Pinguin mit leeren Daten abfangen, hier dürfen keine Bytes für das Telegramm kommen 
                            bool isEmptyPinguin = true;
                            for (int c = 0; c < templateBytes.Length; c++)//Teldaten nur die aufgefüllen auf FF dürfen nicht gesendet werden
                            {
                                if (templateBytes[c] != 0xFF)
                                {
                                    isEmptyPinguin = false;
                                    break;
                                }
                            }
                            if (isEmptyPinguin)
                            {
                                // The break leaves only the retry loop. The drain after it still
                                // runs, and the next block follows.
                                break;
                            }
                            #endregion
                            requestBytes = Enumerable.ToArray(Enumerable.Concat(requestBytes, GlobalHelpers.convertIntArrayToByteArray(templateBytes)));
                            // Leftover telegrams are drained right before sending, so the bytes
                            // read after the send-and-wait are not an earlier telegram.
                            _BusConnector.pullAllTelegrammsLeft(Data.Globals.PullTeleInTime);
                            // Unlike the broadcast variant, this call waits for a reply, passing
                            // `Data.Globals.FPMProg`.
                            SendAndReceiveReturn returnStruktur = this._BusConnector.SendAndWaitForReceive(requestBytes, Data.Globals.FPMProg);
                            doRepeat = false;
                            // A block only counts as acknowledged when the send succeeded, a
                            // telegram was received, and the reply fields below match.
                            if (returnStruktur.SendStatus == (int)Data.Globals.ESendTelegramStatus.sendOk && returnStruktur.ReceiveStatus == (int)Data.Globals.ERecieveTelegrammStatus.emfpangOk)//Telegrammausgabe baun            
                            {
                                // The reply fields are read from `BusConnector.AXBusObject` rather
                                // than from `returnStruktur`, each masked to one byte.
                                byte adrres = Convert.ToByte(BusConnector.AXBusObject.get_ReceivedTeleBytes(0) & 0xff);
                                byte cmdres = Convert.ToByte(BusConnector.AXBusObject.get_ReceivedTeleBytes(1) & 0xff);
                                byte addres = Convert.ToByte(BusConnector.AXBusObject.get_ReceivedTeleBytes(2) & 0xff);
                                byte lenres = Convert.ToByte(BusConnector.AXBusObject.get_ReceivedTeleBytes(3) & 0xff);
                                // The reply must be addressed to the PC, carry 0x1D, name the
                                // programmed device, and echo the sent data length. For a 128-byte
                                // block, byte 3 must be 128. For the last 127-byte block, it must
                                // be 127.
                                if (adrres == _BusConnector.PCAddress && cmdres == 0x1D && addres == (byte)fpmCheckzAdr
                                    && lenres == lenBytes)
                                {
                                    doRepeat = false;
                                }
                                else
                                {
                                    // A reply that arrives but does not match counts as an error
                                    // and goes through the same retry handling as a failed send.
                                    error = Informessages.VABUSFPMReadFlashInhaltCheck + Environment.NewLine + ZalnoZo.Helpers.GlobalHelpers.erstelleLesbareAusgabeEinesTelegramArraysFürFehlermeldung(requestBytes, Data.Globals.TelegrammSendeArt.gesendet);
                                }
                            }
                            else
                            {
                                error = Informessages.VABUSWRITEFPM_Tele_Fehler + Environment.NewLine + ZalnoZo.Helpers.GlobalHelpers.erstelleLesbareAusgabeEinesTelegramArraysFürFehlermeldung(requestBytes, Data.Globals.TelegrammSendeArt.gesendet);
                            }
                            if (!String.IsNullOrEmpty(error))
                            {
                                // Past `initMaxRetry` no handling runs, and `doRepeat` stays false
                                // from above, so the block is left as it is and the walk
                                // continues.
                                if (repeat <= initMaxRetry)
                                {
                                    bool showWasHere = this.showInfoFehlerDecisionMeldungRepeatOhneException(ref repeat, ref doRepeat, ref worker, "FPM - ", ref error, Informessages.VABUSRCREAD6, null);
                                    _BusConnector.pullAllTelegrammsLeft(Data.Globals.PullTeleInTime);
                                    if (!showWasHere)
                                    {
                                        // Yes retries the block with `repeat` reset to 1. Any
                                        // other answer ends the method with -2, without ending the
                                        // worker.
                                        System.Windows.Forms.DialogResult tempResult = showInfoDecisionMeldung(ref worker, "FPM - ", Informessages.FPMBBSendFailError, Data.Globals.TypeMessageBox.Error);
                                        if (tempResult.Equals(System.Windows.Forms.DialogResult.Yes))
                                        {
                                            doRepeat = true;
                                            repeat = 1;
                                        }
                                        else
                                        {
                                            doRepeat = false;
                                            return -2;
                                        }
                                    }
                                }
                            }
                        } while (doRepeat);
                        // The longer drain after each block keeps late replies out of the next
                        // block's check.
                        _BusConnector.pullAllTelegrammsLeft(Data.Globals.PullTeleInTimeMax);

                    }
                    #endregion

                    // The worker is ended without disconnecting only when asked, so multi-step
                    // callers keep it alive.
                    if (endAfterFinisch) beendeBGWorkerEinheitlichundSicherOhneDisconnect(ref worker);
                }
                catch (Exception exx)
                {
                    throw (exx);
                }
            }
            else return -3;
            // 0 is also returned when every block was skipped as all-0xFF.
            return 0;
        }
        /// <summary>
        /// Löschen muss den ECPAGE vorher ausgelesen werden also sind hier schon durch leseECPage die Daten der angeschlossenen FPMs in den Setup eingetragen worden
        /// </summary>
        /// <param name="worker"></param>
        /// <param name="e"></param>
        public bool resetToDefaultFPMsPriv(System.ComponentModel.BackgroundWorker worker, System.ComponentModel.DoWorkEventArgs e)
        {
            #region Loggin
            // Reads the device list and EC page first, unless the user is an expert, and then
            // resets the single FPM named in the worker argument. Each failure ends or cancels the
            // worker and returns false.
            LoggingHandler.Instance.WriteToLog(new Log(Data.Globals.START, MethodInfo.GetCurrentMethod(), Data.Globals.TypeMessageBox.Info), Data.Globals.LogLevel.Info);
            #endregion
            // Holds the return value of `leseECPage`. It stays -1 for expert users, where the page
            // is not read.
            int numOfBytesNeeded = -1;
            bool needResetEC = true;
            // For expert users, search and page read are skipped and the reset follows directly.
            if (BRIVOTO64LifeCircleManager.Instance.CurrentUser == Data.Globals.UserMode.Expert)
                needResetEC = false;
            if (needResetEC)
            {
                try
                {
                    #region Schritt 1 : Gerätesuche
                    // The search step with `true` lets the EC page data be taken into the EC
                    // setup. A false result cancels the worker and stops here.
                    bool ergNotNull = this.sucheECPriv(worker, e, true); //Weil der Proggschritt schon die EC Page auslesen lässt und die Daten in den ECSetup übernimmt
                    if (!ergNotNull)
                    {
                        worker.CancelAsync();
                        return false;
                    }
                    #endregion
                }
                catch (Exception ex)
                {
                    // An exception during the search ends the worker with the generic EC error and
                    // cancels it.
                    beendeBGWorkerEinheitlichundSicher(ref worker, Informessages.VABUSECUnerwarteterFehler, ref ex);
                    worker.CancelAsync();
                    return false;
                }


                try
                {
                    // A result of -1 or below means the page could not be read. The worker is
                    // ended without disconnecting and false is returned.
                    numOfBytesNeeded = this.leseECPage(worker, e, false);
                    if (numOfBytesNeeded <= -1)
                    {
                        beendeBGWorkerEinheitlichundSicherOhneDisconnect(ref worker, Informessages.VABUSECPAGEERROR);
                        return false;
                    }
                }
                catch (Exception ex)
                {
                    beendeBGWorkerEinheitlichundSicher(ref worker, Informessages.VABUSECUnerwarteterFehler, ref ex);
                    worker.CancelAsync();
                    return false;
                }
            }
            #region Übergabeargumente prüfen
            try
            {
                // If the argument is not a `BGWorkerDataPassModel`, the `as` cast yields null and
                // the next line throws a NullReferenceException. The catch below turns that into
                // an error shutdown and false.
                BGWorkerDataPassModel argument = e.Argument as BGWorkerDataPassModel;
                Data.Globals.FPMGeräte fpmGerät = argument.FPMGerätLesenOrderSchreiben;
                // Resets every setting (`resetall` true) and ends the worker afterwards. The END
                // log entry is written only when this succeeds.
                if (this.resetToDefaultOneFPM(worker, e, fpmGerät, true, true))
                {
                    #region Loggin
                    LoggingHandler.Instance.WriteToLog(new Log(Data.Globals.END, MethodInfo.GetCurrentMethod(), Data.Globals.TypeMessageBox.Info), Data.Globals.LogLevel.Info);
                    #endregion
                    return true;
                }
                else return false;
            }
            catch (Exception ex)
            {
                // Errors from the argument or the reset end the worker with the reset error
                // message and cancel it.
                beendeBGWorkerEinheitlichundSicher(ref worker, Informessages.VABUSFPMResetUnerwarteterFehler, ref ex);
                worker.CancelAsync();
                return false;
            }



            #endregion
        }
        /// <summary>
        /// Erases the device's configuration area, then sends a default-settings telegram. Returns
        /// true only when that telegram got no response, which is treated as success here.
        /// </summary>
        public bool resetToDefaultOneFPM(System.ComponentModel.BackgroundWorker worker, System.ComponentModel.DoWorkEventArgs e, Data.Globals.FPMGeräte fpmGerät, bool endAfterFinisch, bool resetall)
        {
            // Stays false unless the reset telegram reports sendNoResponse, so every early exit
            // returns false.
            bool erfolg = false;
            int fpmPersonAdress = GlobalHelpers.getFPMAdress(fpmGerät);
            // Replaces the shared progress object with a fresh one for this reset, dropping
            // whatever a previous step left in it.
            RCSpeicherzellenAuslesen_PGB_Info = new CustomTransferModelFürProgessbarInfos();
            RCSpeicherzellenAuslesen_PGB_Info.BarText = "";
            RCSpeicherzellenAuslesen_PGB_Info.Überschrift = Informessages.VABUSWRITEFPM;
            RCSpeicherzellenAuslesen_PGB_Info.TextZeile1 = Informessages.VABUSFPMReset;
            RCSpeicherzellenAuslesen_PGB_Info.TextZeile2 = Informessages.FPMString + " " + GlobalHelpers.DecToHex(fpmPersonAdress);
            RCSpeicherzellenAuslesen_PGB_Info.QuitProgress = new CommandViewModel("Ende", new RelayCommand(
                                                (param) => this.cancelBGWorker(worker, e, _BusConnector)));
            // Without config mode, false is returned at once, with no message and without touching
            // the worker.
            if (_BusConnector.inConfigModusSetzen(false))
            {
                bool erfolg2 = true;
                try
                {
                    // If erasing the configuration area fails or throws, no reset telegram is sent
                    // and the method returns false without a message.
                    if (!löscheFPMKonfigurationsbereich(worker, e, fpmGerät, false))
                    {
                        erfolg2 = false;
                    }
                }
                catch (Exception)
                {
                    erfolg2 = false;
                }

                if (erfolg2)
                {
                    try
                    {
                        int repeat = 0;
                        bool doRepeat = true;
                        string error = "";
                        do
                        {
                            error = "";
                            SendTelegramReturn returnStruktur = new SendTelegramReturn();
                            int adr = fpmPersonAdress;
                            #region Backgroundwerte belegen
                            // Progress is computed from a range of one address with offset 0, and
                            // the bar shows the device address in hex.
                            RCSpeicherzellenAuslesen_PGB_Info.Progress = GlobalHelpers.ProgressbarPercentageRechner(adr, adr + 1, 0);
                            RCSpeicherzellenAuslesen_PGB_Info.BarText = Informessages.ADRESSE + ": " + GlobalHelpers.DecToHex(adr);
                            worker.ReportProgress(Convert.ToInt32(RCSpeicherzellenAuslesen_PGB_Info.Progress), RCSpeicherzellenAuslesen_PGB_Info);
                            #endregion
                            int destAdr = fpmPersonAdress;
                            byte[] sendTelegramToFPM = null;
                            // The last data byte selects the reset scope: 0x00 when `resetall` is
                            // true, 0x01 otherwise.
                            if (resetall)
                            {
                                sendTelegramToFPM = new byte[4] { (byte)destAdr, (int)Data.Globals.FPMBefehle.DefaultSettings, (byte)_BusConnector.PCAddress, 0x00 };
                            }
                            else
                            {
                                sendTelegramToFPM = new byte[4] { (byte)destAdr, (int)Data.Globals.FPMBefehle.DefaultSettings, (byte)_BusConnector.PCAddress, 0x01 };
                            }

                            returnStruktur = this._BusConnector.SendTelegram(sendTelegramToFPM);
                            // Only sendNoResponse counts as success. Any other status, sendOk
                            // included, produces an error with a readable dump of the telegram.
                            if (returnStruktur.Status == (int)Data.Globals.ESendTelegramStatus.sendNoResponse)
                            {
                                erfolg = true;
                                doRepeat = false;
                            }
                            else
                            {
                                error = Informessages.VABUSREADFPMResetDataFehler + Environment.NewLine + ZalnoZo.Helpers.GlobalHelpers.erstelleLesbareAusgabeEinesTelegramArraysFürFehlermeldung(sendTelegramToFPM, Data.Globals.TelegrammSendeArt.gesendet);
                            }
                            if (!String.IsNullOrEmpty(error))
                            {
                                // On an error, only this helper can clear `doRepeat` or change
                                // `repeat` through its reference parameters. The pending telegrams
                                // are drained after each call.
                                if (repeat <= initMaxRetry)
                                {
                                    this.showInfoFehlerDecisionMeldungRepeat(ref repeat, ref doRepeat, ref worker, "FPM ", ref error, Informessages.VABUSRCREAD6, null);
                                    _BusConnector.pullAllTelegrammsLeft(Data.Globals.PullTeleInTime);
                                }
                            }
                        } while (doRepeat);
                        // The worker is ended before the success message below is shown.
                        if (endAfterFinisch) beendeBGWorkerEinheitlichundSicherOhneDisconnect(ref worker);
                    }
                    catch (Exception exx)
                    {
                        throw (exx);
                    }
                }
            }
            else return erfolg;
            // The success message is shown only after a successful reset. On failure the method
            // returns false silently.
            if (erfolg)
            {
                #region Erfolgsmeldung
                showInfoMeldung(ref worker, "FPM - ", Informessages.SetFPMtoDefaultInfo, Data.Globals.TypeMessageBox.Info);
                #endregion
            }
            return erfolg;
        }
        /// <summary>
        /// Erases template memory on every FPM device whose door has FPM enabled in the temporary
        /// XML. It stops with false at the first device that does not return 0, and returns true
        /// when all succeed or none are enabled.
        /// </summary>
        private bool löscheDatenTempsAllerAngeschlossenenFPM(System.ComponentModel.BackgroundWorker worker, System.ComponentModel.DoWorkEventArgs e)
        {
            #region Loggin
            LoggingHandler.Instance.WriteToLog(new Log(Data.Globals.START, MethodInfo.GetCurrentMethod(), Data.Globals.TypeMessageBox.Info), Data.Globals.LogLevel.Info);
            #endregion
            #region Schritt1 : Türen holen
            // Doors come from the temporary project XML, the same source the programming methods
            // use.
            TürModel[] geladeneTüren = XMLProjectdataManager.Instance.ladeTüren(Data.Globals.XMLTypes.tempXML);
            #endregion
            #region Schritt2 : Alle Türen mit FPMs durchlaufen
            foreach (TürModel tür in geladeneTüren)
            {
                if (tür.IsFPMEnabled)
                {
                    // The FPM device is derived from the door number minus one. Door number 1 maps
                    // to enum value 0, door 2 to value 1.
                    Data.Globals.FPMGeräte fpmGerät = (Data.Globals.FPMGeräte)(Convert.ToInt32(tür.Number) - 1);
                    int fpmPersonAdress = GlobalHelpers.getFPMAdress(fpmGerät);
                    try
                    {
                        // `endAfterFinisch` is false, so the worker stays alive between devices.
                        // The first non-zero result returns false, and later doors are not erased.
                        int result = this.löscheFPMSpeicher(worker, e, fpmGerät, false);
                        if (result != 0)
                        {
                            return false;
                        }
                    }
                    catch (Exception ex)
                    {
                        // Exceptions are passed on to the caller, which also leaves later doors
                        // untouched.
                        throw (ex);
                    }
                }
            }
            #endregion
            return true;
        }
        /// <summary>
        /// Sends the erase telegram to one device and waits for its reply. Returns 0 when the reply
        /// names the device or the templates are found already erased, and -1 on failure.
        /// </summary>
        public int löscheFPMSpeicher(System.ComponentModel.BackgroundWorker worker, System.ComponentModel.DoWorkEventArgs e, Data.Globals.FPMGeräte fpmGerät, bool endAfterFinisch)
        {
            // -1 is the result unless a successful path sets 0. It is also returned when config
            // mode cannot be set.
            int erg = -1;
            #region Loggin
            LoggingHandler.Instance.WriteToLog(new Log(Data.Globals.START, MethodInfo.GetCurrentMethod(), Data.Globals.TypeMessageBox.Info, fpmGerät, endAfterFinisch), Data.Globals.LogLevel.Info);
            #endregion
            int fpmPersonAdress = GlobalHelpers.getFPMAdress(fpmGerät);
            // A fresh progress object is created for this device. This replaces the one shared
            // with the other steps.
            RCSpeicherzellenAuslesen_PGB_Info = new CustomTransferModelFürProgessbarInfos();
            RCSpeicherzellenAuslesen_PGB_Info.BarText = "";
            RCSpeicherzellenAuslesen_PGB_Info.Überschrift = Informessages.VABUSWRITEFPM;
            RCSpeicherzellenAuslesen_PGB_Info.TextZeile1 = Informessages.VABUSREADFPMDeleteData;
            RCSpeicherzellenAuslesen_PGB_Info.TextZeile2 = Informessages.FPMString + " " + GlobalHelpers.DecToHex(fpmPersonAdress);
            RCSpeicherzellenAuslesen_PGB_Info.QuitProgress = new CommandViewModel("Ende", new RelayCommand(
                                                (param) => this.cancelBGWorker(worker, e, _BusConnector)));
            // Without config mode, -1 is returned before the start log's matching END entry is
            // written.
            if (_BusConnector.inConfigModusSetzen(false))
            {
                try
                {
                    int repeat = 0;
                    bool doRepeat = true;
                    string error = "";
                    do
                    {
                        error = "";
                        int adr = fpmPersonAdress;
                        #region Backgroundwerte belegen
                        RCSpeicherzellenAuslesen_PGB_Info.Progress = GlobalHelpers.ProgressbarPercentageRechner(adr, adr + 1, 0);
                        RCSpeicherzellenAuslesen_PGB_Info.BarText = Informessages.ADRESSE + ": " + GlobalHelpers.DecToHex(adr);
                        worker.ReportProgress(Convert.ToInt32(RCSpeicherzellenAuslesen_PGB_Info.Progress), RCSpeicherzellenAuslesen_PGB_Info);
                        #endregion
                        int destFPMAdr = fpmPersonAdress;
                        // Erase telegram: device address, command 5, PC address and data byte
                        // 0x02.
                        byte[] teleToSendTest = new byte[4] { (byte)destFPMAdr, (byte)GlobalHelpers.HexToDec("5"), (byte)_BusConnector.PCAddress, 0x02 };

                        // The call waits for a reply, passing `Data.Globals.FPMLöscheDaten`.
                        SendAndReceiveReturn returnStruktur = this._BusConnector.SendAndWaitForReceive(teleToSendTest, Data.Globals.FPMLöscheDaten);
                        if (returnStruktur.SendStatus == (int)Data.Globals.ESendTelegramStatus.sendOk && returnStruktur.ReceiveStatus == (int)Data.Globals.ERecieveTelegrammStatus.emfpangOk)//Telegrammausgabe baun            
                        {
                            // The erase is taken as done when byte 2 of the received telegram
                            // equals the device's address.
                            if (returnStruktur.ReceiveStatus == (int)Data.Globals.ERecieveTelegrammStatus.emfpangOk && returnStruktur.ReceiveTelebytes[2] == fpmPersonAdress)
                            {
                                doRepeat = false;
                                erg = 0;
                            }
                            else
                            {
                                // A reply from a different address counts as an error and is
                                // retried like a failed send.
                                error = Informessages.VABUSFPMReadFlashInhaltCheck;
                            }
                        }
                        else
                        {
                            error = Informessages.VABUSREADFPMDeleteDataFehler + Environment.NewLine + ZalnoZo.Helpers.GlobalHelpers.erstelleLesbareAusgabeEinesTelegramArraysFürFehlermeldung(teleToSendTest, Data.Globals.TelegrammSendeArt.gesendet);
                            // On the send/receive failure at repeat == initMaxRetry - 1, the
                            // templates are checked directly. If they are already erased, the
                            // error is cleared. The loop then ends because doRepeat is set to
                            // false, and erg becomes 0.
                            if (repeat == (initMaxRetry - 1))
                            {
                                if (this.checkeObFPMTemplatesGelöscht(worker, e, fpmGerät, false))
                                {
                                    error = "";
                                    doRepeat = false;
                                    erg = 0;
                                }
                            }
                        }
                        if (!String.IsNullOrEmpty(error))
                        {
                            // Past `initMaxRetry`, the error is left unhandled. The loop then
                            // continues only as long as `doRepeat` still holds its previous value.
                            if (repeat <= initMaxRetry)
                            {
                                bool showWasHere = this.showInfoFehlerDecisionMeldungRepeatOhneException(ref repeat, ref doRepeat, ref worker, "FPM - ", ref error, Informessages.VABUSRCREAD6, null);
                                _BusConnector.pullAllTelegrammsLeft(Data.Globals.PullTeleInTime);
                                // Unlike the programming methods, no Yes/No question follows. When
                                // the helper did not handle the error, the loop ends with -1.
                                if (!showWasHere)
                                {
                                    doRepeat = false;
                                    erg = -1;
                                }
                            }
                        }
                    } while (doRepeat);

                    // The worker is ended without disconnecting only when requested.
                    // `löscheDatenTempsAllerAngeschlossenenFPM` passes false, keeping it running
                    // across devices.
                    if (endAfterFinisch) beendeBGWorkerEinheitlichundSicherOhneDisconnect(ref worker);
                }
                catch (Exception exx)
                {
                    throw (exx);
                }
            }
            else return erg;
            #region Loggin
            // The END entry logs the final result, 0 or -1, and is written for every path that got
            // past config mode.
            LoggingHandler.Instance.WriteToLog(new Log(Data.Globals.END, MethodInfo.GetCurrentMethod(), Data.Globals.TypeMessageBox.Info, erg), Data.Globals.LogLevel.Info);
            #endregion
            return erg;
        }
    }
}
