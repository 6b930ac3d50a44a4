/*
 * Reads the door station's EC memory over the bus into a temporary file, turns that file into
 * tempXML project entries, and scans two fixed address ranges for ELM and FPM readers. leseECPriv
 * chains the read: sucheECPriv, then leseECPage for the highest page, then leseECData, which
 * writes 16-byte blocks to Globals.ECDATAFILE_READ. insertDataFromFileForEC consumes that file
 * later: it clears the ECCOM, ELMKarten and FPMFinger entries, parses the file through leseECSets
 * and deletes it. The bus methods run inside a BackgroundWorker and report progress through the
 * shared RCSpeicherzellenAuslesen_PGB_Info object. They end the worker through the beendeBGWorker
 * helpers, and the two search methods write their findings into the door objects loaded from
 * tempXML.
 */
using Tallavel.Vabus.Interfaces;
using System;
using System.ComponentModel;
using System.IO;
using System.Windows;
using ZalnoZo.Controller.VaBus;
using ZalnoZo.Controller.VaBus.HelferDatenModels;
using ZalnoZo.DataAccess;
using ZalnoZo.Data;
using ZalnoZo.Helpers;
using ZalnoZo.Helpers.Datatypes;
using ZalnoZo.Model.Allgemein;
using ZalnoZo.ViewModel;
using ZalnoZo.ViewModel.Zutrittskontrolle;
using ZalnoZo.Resources;
using System.Reflection;

namespace ZalnoZo.Controller
{
    /// <summary>
    /// VABUS Kontrollerklasse zur Steuerung der Schnittstelle und Updates. Inkl. Updatecenter
    /// </summary>
    public partial class VABusController : MainModelNotificationClass
    {
        //EC


        /// <summary>
        /// Methode zum lesen aller Comfort-Stellen des Türstations.
        /// </summary>
        /// <param name="worker">BGWorker als referenz um etwaige aufträge abzubrechen.</param>
        /// <param name="e">DoWorkEventArgs für evtl. Übergabe von WorkAfter</param>
        /// <param name="page">Seitenwert gibt an, bis zu welcher COMFORT-Stelle gelesen werden soll.</param>
        /// <param name="EndAfterRead">MarkerVal ob der BGWorker nach erfolgreichen lesen beendet werden soll.</param>
        private bool leseECData(BackgroundWorker worker, DoWorkEventArgs e, int page, bool EndAfterRead)
        {
            // Returns true once the block loop has run out, whether by passing end or by stopping
            // at the all-255 block. Returns false only when an exception reaches the outer catch,
            // which also ends the worker.
            LoggingHandler.Instance.WriteToLog(new Log(Globals.START, MethodBase.GetCurrentMethod(), Globals.TypeMessageBox.Info, page, EndAfterRead), Globals.LogLevel.Info);

            try
            {
                // Config mode is switched off before the direct read telegrams are sent; the
                // boolean this call returns is not checked here.
                _BusConnector.inConfigModusSetzen(false);

                RCSpeicherzellenAuslesen_PGB_Info.Überschrift = Resources.Informessages.VABUSECREAD;


                int start = 0;
                int end = 0;
                //Lösche alte FIle
                if (File.Exists(Globals.ECDATAFILE_READ))
                {
                    // If file found, delete it    
                    File.Delete(Globals.ECDATAFILE_READ);

                }

                // FileMode.Create starts an empty file. File offset 0 always holds the block read
                // at address start, not address 0.
                using (FileStream fs = new FileStream(Globals.ECDATAFILE_READ, FileMode.Create))
                {
                    LoggingHandler.Instance.WriteToLog(new Log("{" + fs.Name + "},FileStream geöffnet", Globals.TypeMessageBox.Info), Globals.LogLevel.Info);

                    int fileZelle = 0;
                    // Each page spans 16384 addresses. Example: page 2 gives start 16384 and end
                    // 32768. Because the loop tests i <= end, the block at end is requested too,
                    // so one page means up to 1025 requests of 16 bytes.
                    start = (page-1) * 16384;
                    end = page * 16384;

                    // i is the address of the current block. Setting it to end + 1 inside the body
                    // makes the condition fail after the next increment.
                    for (int i = start; i <= end; i = i + GlobalHelpers.HexToDec("10"))
                    {       //Im 10er-Schritt wegen Lesefunktion bzw. wird pro Telegramm nur 
                            //16 Bytes Daten gelesen. Darum muss später Datensatz für Datensatz 
                            //aus Quelldaten rausgesucht werden.

                        int errorcount = 0;

                        // Reset on every attempt. A non-empty value after the try marks this
                        // attempt as failed and sends it to the retry dialog.
                        string propverwendeterFehlerStringProInstanzierung = "";

                        // Stays true until a block is written. errorcount is never changed in this
                        // method, so on repeated failure the while loop ends only through the
                        // values showInfoFehlerDecisionMeldungRepeat writes back through its ref
                        // parameters.
                        bool DieseSeiteMussErneutAusgelesenWerden = true;

                        while (errorcount <= initMaxRetry && DieseSeiteMussErneutAusgelesenWerden)
                        {
                            propverwendeterFehlerStringProInstanzierung = "";

                            RCSpeicherzellenAuslesen_PGB_Info.Progress = GlobalHelpers.ProgressbarPercentageRechner(start, end, i - start);

                            // Splits the address into the two address bytes of the telegram.
                            // Example: i = 4656 (0x1230) gives highbyte 18 (0x12) and lowbyte 48
                            // (0x30). Only bits 8 to 15 of i reach highbyte.
                            int highbyte = (i & GlobalHelpers.HexToDec("FF00")) / 256;
                            int lowbyte = (i & GlobalHelpers.HexToDec("FF"));

                            // The bar shows the low byte before the high byte.
                            RCSpeicherzellenAuslesen_PGB_Info.BarText = Resources.Informessages.VABUS_ECSPEICHERZELLE + ": " + lowbyte + "/" + highbyte;
                            worker.ReportProgress(Convert.ToInt32(RCSpeicherzellenAuslesen_PGB_Info.Progress), RCSpeicherzellenAuslesen_PGB_Info);

                            try
                            {
                                // The first byte is the same value passed to
                                // checkIfDeviceIsConnected below, and in the search methods the
                                // first byte is the probed address. The third byte is the PC's bus
                                // address, and the last two carry the block address, high byte
                                // first.
                                byte[] readTele = new byte[] { (byte)GlobalHelpers.HexToDec("40"), (byte)3, (byte)_BusConnector.PCAddress, (byte)GlobalHelpers.HexToDec("1"), (byte)highbyte, (byte)lowbyte };

                                // Waits up to Globals.ECReadTime. The reply is used only when both
                                // the send and the receive status are 0.
                                SendAndReceiveReturn ret = _BusConnector.SendAndWaitForReceive(readTele, Globals.ECReadTime);

                                //Auswertung DirectModeReceiveStatus
                                if (ret.SendStatus == 0 && ret.ReceiveStatus == 0)
                                {
                                    // Only a reply whose byte 1 is 0x11 (17) is stored. Any other
                                    // reply fills the error text and leaves the block marked for
                                    // another attempt.
                                    if (Convert.ToInt32(_BusConnector.AXBusObject.get_ReceivedTeleBytes(1)) == GlobalHelpers.HexToDec("11"))
                                    {
                                        string SollBytes = GlobalHelpers.Right(_BusConnector.AXBusObject.ReceivedTeleString, 16);

                                        // The block's data bytes are taken from the received
                                        // telegram and turned into a string. The loop below writes
                                        // that string, not localBytes.
                                        byte[] localBytes = GlobalHelpers.readBytesFromBusTelegramForDRMAndRCandEC(4, 16, _BusConnector);

                                        string IstBytes = GlobalHelpers.ByteArrayToString(localBytes);

                                        SollBytes.Equals(IstBytes);


                                        // fileZelle advances only on success. If every attempt on
                                        // a block is abandoned, the block leaves no bytes and the
                                        // next block follows directly. Each char is cast to byte,
                                        // so only its low 8 bits are stored.
                                        fs.Seek(fileZelle, SeekOrigin.Begin);
                                        for (int j = 0; j < IstBytes.Length; j++)
                                        {
                                            fs.WriteByte((byte)IstBytes[j]);
                                        }

                                        fileZelle += IstBytes.Length;

                                        DieseSeiteMussErneutAusgelesenWerden = false;

                                        //Wenn Datensatz nur aus '255' besteht, ist Ende erreicht
                                        if (new String('ÿ', 16).Equals(IstBytes))
                                        {
                                            // 'ÿ' is U+00FF, so the end block is sixteen chars of
                                            // value 255. Raising i past end stops the for loop,
                                            // and break leaves the retry loop at once.
                                            i = end + 1;
                                            break;
                                        }

                                    }
                                    else
                                    {
                                        // The reread flag stays true here, so after the dialog the
                                        // same address is requested again.
                                        propverwendeterFehlerStringProInstanzierung = Resources.Informessages.VABUSECREAD1 + Environment.NewLine +
                                               GlobalHelpers.erstelleLesbareAusgabeEinesTelegramArraysFürFehlermeldung(
                                                   readTele,
                                                   Globals.TelegrammSendeArt.gesendet);

                                    }
                                }
                                else
                                {
                                    propverwendeterFehlerStringProInstanzierung = Resources.Informessages.VABUS_SEND_ERROR_QUIT +
                                        GlobalHelpers.erstelleLesbareAusgabeEinesTelegramArraysFürFehlermeldung(
                                            readTele,
                                            Globals.TelegrammSendeArt.gesendet);


                                    DieseSeiteMussErneutAusgelesenWerden = true;

                                    // Leftover telegrams are drained with the longer
                                    // PullTeleInTimeMax first, so that the connection check reads
                                    // a fresh answer from 0x40 and not a stale one.
                                    _BusConnector.pullAllTelegrammsLeft(Globals.PullTeleInTimeMax);
                                    if (_BusConnector.checkIfDeviceIsConnected(Convert.ToByte(GlobalHelpers.HexToDec("40"))))
                                    {
                                        DieseSeiteMussErneutAusgelesenWerden = true;
                                    }
                                    else
                                    {
                                        // If the device no longer answers, the local catch below
                                        // passes this exception on, and the read ends.
                                        throw (new Exception(Resources.Informessages.VABUS_DEVICE_DISCONNECTED));
                                    }

                                }
                            }
                            catch (Exception ex)
                            {
                                // The check compares message text, so any other exception that
                                // carries the same resource text is rethrown as well.
                                if (ex.Message == Resources.Informessages.VABUS_DEVICE_DISCONNECTED)
                                    throw;
                                // Any other exception inside one block attempt becomes an error
                                // text. That lets the user decide through the retry dialog instead
                                // of the whole read failing.
                                propverwendeterFehlerStringProInstanzierung = Resources.Informessages.VABUSECUnerwarteterFehler + Environment.NewLine + ex.Message;
                            }
                            // The retry test repeats the while condition. The dialog gets the
                            // worker, the error text and the open file stream by reference.
                            // Afterwards the shorter PullTeleInTime drain removes replies left
                            // from the failed attempt before the next request.
                            if (!string.IsNullOrEmpty(propverwendeterFehlerStringProInstanzierung) && errorcount <= initMaxRetry)
                            {
                                showInfoFehlerDecisionMeldungRepeat(ref errorcount, ref DieseSeiteMussErneutAusgelesenWerden, ref worker, "EC ", ref propverwendeterFehlerStringProInstanzierung, Resources.Informessages.VABUSRCREAD6, fs);

                                _BusConnector.pullAllTelegrammsLeft(Globals.PullTeleInTime);
                            }


                        }
                    }
                    // Close is called inside the using block. fs.Name can still be read for the
                    // log line after closing.
                    fs.Close();
                    LoggingHandler.Instance.WriteToLog(new Log("{" + fs.Name + "},FileStream geschlossen", Globals.TypeMessageBox.Info), Globals.LogLevel.Info);
                }

                // leseECPriv passes false here, so the worker keeps running after the read and
                // that method ends it itself.
                if (EndAfterRead)
                {
                    beendeBGWorkerEinheitlichundSicherOhneDisconnect(ref worker);
                }
            }
            catch (Exception ex)
            {
                // Any exception reaching here, including the rethrown disconnect, ends the worker
                // and returns false. The partly written file stays on disk.
                beendeBGWorkerEinheitlichundSicher(ref worker, "", ref ex);
                LoggingHandler.Instance.WriteToLog(new Log(Globals.END, MethodBase.GetCurrentMethod(), Globals.TypeMessageBox.Info), Globals.LogLevel.Info);
                return false;
            }
            LoggingHandler.Instance.WriteToLog(new Log(Globals.END, MethodBase.GetCurrentMethod(), Globals.TypeMessageBox.Info), Globals.LogLevel.Info);
            return true;
        }
        /// <summary>
        /// Methode zum lesen aller Comfort-Stellen des Türstations. ECPrivData.
        /// </summary>
        /// <param name="worker">BGWorker als referenz um etwaige aufträge abzubrechen.</param>
        /// <param name="e">DoWorkEventArgs für evtl. Übergabe von WorkAfter</param>
        /// <param name="isActionAfter">Legt fest ob nachfolgende Aktion weiter im BGWorker durchgeführt werden soll.(später mehr davon)</param>
        private void leseECPriv(BackgroundWorker worker, DoWorkEventArgs e, bool isActionAfter)
        {
            // Runs three steps in order, each in its own try: sucheECPriv, then leseECPage, then
            // leseECData up to the returned page. An exception in any step ends the worker,
            // cancels it and clears DoWorkAfterBB before returning. When sucheECPriv returns
            // false, the method returns without ending the worker here.
            int maxComfortPage = -1;

            try
            {
                if (!sucheECPriv(worker, e, true))
                {
                    return;
                }
            }
            catch (Exception e1)
            {
                beendeBGWorkerEinheitlichundSicher(ref worker, Resources.Informessages.VABUSECUnerwarteterFehler, ref e1);
                worker.CancelAsync();
                DoWorkAfterBB = false;
                return;
            }
            try
            {
                // A result of -1 or lower means no usable page. The worker is then ended without
                // disconnect and shows the page error text.
                maxComfortPage = leseECPage(worker, e, false);

                if (maxComfortPage <= -1)
                {
                    beendeBGWorkerEinheitlichundSicherOhneDisconnect(ref worker, Resources.Informessages.VABUSECPAGEERROR);
                    return;
                }
            }
            catch (Exception e1)
            {
                beendeBGWorkerEinheitlichundSicher(ref worker, Resources.Informessages.VABUSECUnerwarteterFehler, ref e1);
                worker.CancelAsync();
                DoWorkAfterBB = false;
                return;
            }
            try
            {
                // EndAfterRead is false, so leseECData does not end the worker on success. Its
                // result is stored in DoWorkAfterBB.
                if (leseECData(worker, e, maxComfortPage, false))
                {
                    DoWorkAfterBB = true;
                }
                else
                {
                    DoWorkAfterBB = false;
                }
            }
            catch (Exception e1)
            {
                beendeBGWorkerEinheitlichundSicher(ref worker, Resources.Informessages.VABUSECUnerwarteterFehler, ref e1);
                worker.CancelAsync();
                DoWorkAfterBB = false;
                return;
            }
            // On failure, leseECData has already ended the worker in its own catch; this call
            // still runs when isActionAfter is false.
            if (!isActionAfter)
            {
                //Backgroundworker wird nicht beendet wenn in einem Device noch Upload/Download folgt
                beendeBGWorkerEinheitlichundSicherOhneDisconnectOhneNachricht(ref worker);
            }
        }
        /// <summary>
        /// Methode die die gelesenen Daten des Türstationsspeichers interpretiert und in die DB einträgt.
        /// </summary>
        public bool insertDataFromFileForEC()
        {
            // Returns true only when the file existed and was parsed to the end. A missing file
            // shows an info box and returns false. Any exception returns false without the END log
            // entry.
            bool breturn = false;

            LoggingHandler.Instance.WriteToLog(new Log(Globals.START, MethodBase.GetCurrentMethod(), Globals.TypeMessageBox.Info), Globals.LogLevel.Info);
            try
            {
                if (File.Exists(Globals.ECDATAFILE_READ))
                {
                    //Löschen aller RCEC und FPM DAtensätze
                    ClearAllDataSetsforEC();

                    // The entries are cleared before the file is opened. If opening or parsing
                    // throws, they are already gone and the method returns false.
                    using (FileStream fs = new FileStream(Globals.ECDATAFILE_READ, FileMode.Open))
                    {
                        LoggingHandler.Instance.WriteToLog(new Log("{" + fs.Name + "},FileStream geöffnet", Globals.TypeMessageBox.Info), Globals.LogLevel.Info);
                        // Only leseECSets moves offset forward, through ref. The loop ends once
                        // offset reaches 0x10000 (65536), so each call must advance it or the loop
                        // does not end.
                        long offset = 0;

                        //16384 Zellen sind max. lesbar. Ende wenn Datensatz mit '255' beschrieben ist
                        do
                        {
                            //für jeden vorgefundenen Datensatz wird neue RCStelle angelegt.
                            leseECSets(fs, 0, ref offset);

                        } while (offset < GlobalHelpers.HexToDec("10000"));

                        //Ende wenn alle Zeilen ausgelesen sind. Textfile schließen.
                        fs.Close();

                    }
                    // The file is deleted after a successful parse, so a repeated call finds no
                    // file unless it has been written again.
                    breturn = true;
                    if (File.Exists(Globals.ECDATAFILE_READ))
                    {
                        // If file found, delete it    
                        File.Delete(Globals.ECDATAFILE_READ);
                    }

                }
                else
                {
                    MessageController.InfoBox(Resources.Informessages.VABUSFileNotFoundTitle + Environment.NewLine + Environment.NewLine + Resources.Informessages.VABUSFileNotFound + " " + Globals.ECDATAFILE_READ);
                    breturn = false;
                }
            }
            catch (Exception)
            {
                return false;
            }

            LoggingHandler.Instance.WriteToLog(new Log(Globals.END, MethodBase.GetCurrentMethod(), Globals.TypeMessageBox.Info, breturn), Globals.LogLevel.Info);
            return breturn;
        }

        /// <summary>
        /// Methode zum löschen aller Datensätze der importierten Datatypes.
        /// </summary>
        public void ClearAllDataSetsforEC()
        {
            // Works on the tempXML stores of the ECCOM, ELMKarten and FPMFinger entries, one type
            // after the other, fetching each store anew through its lade call at every step. For
            // FPMFinger, setFlagsForAllEntries runs last, after löscheAlleEinträge, so it acts on
            // the store as it is after deletion.
            LoggingHandler.Instance.WriteToLog(new Log(Globals.START, MethodBase.GetCurrentMethod(), Globals.TypeMessageBox.Info), Globals.LogLevel.Info);

            //Has to be read before deleting
            XMLProjectdataManager.Instance.ladeECCOMEinträge(Globals.XMLTypes.tempXML).fülleBeschreibungsDict();

            XMLProjectdataManager.Instance.ladeECCOMEinträge(Globals.XMLTypes.tempXML).löscheAlleEinträge();

            //Has to be read before deleting
            XMLProjectdataManager.Instance.ladeELMKartenEinträge(Globals.XMLTypes.tempXML).fülleBeschreibungsDict();

            XMLProjectdataManager.Instance.ladeELMKartenEinträge(Globals.XMLTypes.tempXML).löscheAlleEinträge();

            //Has to be read/set before deleting
            XMLProjectdataManager.Instance.ladeFPMFingerEinträge(Globals.XMLTypes.tempXML).fülleBeschreibungsDict();

            //Has to be read/set before deleting
            XMLProjectdataManager.Instance.ladeFPMFingerEinträge(Globals.XMLTypes.tempXML).fülleBQDict();

            //Has to be read/set before deleting
            XMLProjectdataManager.Instance.ladeFPMFingerEinträge(Globals.XMLTypes.tempXML).fülleMinutienDict();

            //Has to be read/set before deleting
            XMLProjectdataManager.Instance.ladeFPMFingerEinträge(Globals.XMLTypes.tempXML).fülleBestätigtDict();

            XMLProjectdataManager.Instance.ladeFPMFingerEinträge(Globals.XMLTypes.tempXML).löscheAlleEinträge();

            XMLProjectdataManager.Instance.ladeFPMFingerEinträge(Globals.XMLTypes.tempXML).setFlagsForAllEntries();

            LoggingHandler.Instance.WriteToLog(new Log(Globals.END, MethodBase.GetCurrentMethod(), Globals.TypeMessageBox.Info), Globals.LogLevel.Info);
        }

        #region Adressierung

        /// <summary>
        /// Methode zum durchsuchen des Busses nach ELM-Leser.
        /// </summary>
        /// <param name="worker">BGWorker als Referenz zum Abbrechen.</param>
        /// <param name="e">DoWorkEventArgs zur Ergebnisübergabe.</param>
        private void sucheELMPriv(BackgroundWorker worker, DoWorkEventArgs e)
        {
            // Probes eight addresses and maps address start + i + 1 to door Türstationsobjekt[i],
            // setting IsELMEnabled, ElmFirmeware and possibly Name on that door. The door array
            // needs at least eight entries; a shorter one throws inside the inner try.
            LoggingHandler.Instance.WriteToLog(new Log(Globals.END, MethodBase.GetCurrentMethod(), Globals.TypeMessageBox.Info), Globals.LogLevel.Info);

            RCSpeicherzellenAuslesen_PGB_Info.BarText = Resources.Informessages.ADRESSE + ": ";
            RCSpeicherzellenAuslesen_PGB_Info.Überschrift = Resources.Informessages.VABUSELMSUCHEN;
            RCSpeicherzellenAuslesen_PGB_Info.TextZeile1 = Resources.Informessages.VABUSREAD1;
            RCSpeicherzellenAuslesen_PGB_Info.TextZeile2 = "";

            // The quit button cancels the worker through cancelBGWorker with this worker and its
            // event args.
            RCSpeicherzellenAuslesen_PGB_Info.QuitProgress = new CommandViewModel("Ende", new RelayCommand(
                param => cancelBGWorker(worker, e, _BusConnector)
                ));

            RCSpeicherzellenAuslesen_PGB_Info.AbbruchEnableDisable = false;

            try
            {
                // The doors are loaded from tempXML and changed in place in this array; this
                // method does not write them back itself.
                TürModel[] Türstationsobjekt = XMLProjectdataManager.Instance.ladeTüren(Globals.XMLTypes.tempXML);

                // If this call returns false, no address is probed and the worker is still ended
                // without disconnect below.
                if (_BusConnector.inConfigModusSetzen(false))
                {
                    //Speicherzelle in '10' Hex am Anfang der Funkion ausgelesen. Deshalb wird die Funktion im für-Loop auch mit 'i=11' gestartet zum Auslesen.
                    SendTelegramReturn RepeatReturn = new SendTelegramReturn();

                    // start is 0x10 (16). Example: i = 0 gives address 17 (0x11), and i = 7 gives
                    // 24 (0x18).
                    int start = GlobalHelpers.HexToDec("10");

                    RCSpeicherzellenAuslesen_PGB_Info.Progress = GlobalHelpers.ProgressbarPercentageRechner(start, start + 7, 0);
                    RCSpeicherzellenAuslesen_PGB_Info.BarText = ViewUIStrings.ProgressBar1 + ": " + GlobalHelpers.DecToHex(start);
                    RCSpeicherzellenAuslesen_PGB_Info.TextZeile1 = ViewUIStrings.VAReadGeräte;
                    RCSpeicherzellenAuslesen_PGB_Info.TextZeile2 = "";

                    worker.ReportProgress(Convert.ToInt32(RCSpeicherzellenAuslesen_PGB_Info.Progress), RCSpeicherzellenAuslesen_PGB_Info);

                    for (int i = 0; i < 8; i++)
                    {   //Adresse für Zentraleinheit ist 'i=0'. Deshalb muss mit 'i=1' begonnen werden (gemäß Anleitung).

                        _BusConnector.inConfigModusSetzen(false); // muß immer sein, da auf Bus nun noch mehr Teilnehmer sein können.


                        // Cancellation throws CumstomEmptyException. The outer catch turns it into
                        // ending the worker with an empty message.
                        if (worker.CancellationPending)
                        {
                            throw new CumstomEmptyException();
                        }

                        int address = start + i + 1;

                        RCSpeicherzellenAuslesen_PGB_Info.Progress = GlobalHelpers.ProgressbarPercentageRechner(start, start + 7, i);
                        RCSpeicherzellenAuslesen_PGB_Info.BarText = ViewUIStrings.ProgressBar1 + ": " + GlobalHelpers.DecToHex(address);

                        worker.ReportProgress(Convert.ToInt32(RCSpeicherzellenAuslesen_PGB_Info.Progress), RCSpeicherzellenAuslesen_PGB_Info);

                        try
                        {
                            // Three-byte probe: target address, 2, PC address. Any answer with
                            // both statuses 0 first clears the door's ELM fields, so a device that
                            // answers but is not ELM ends up disabled.
                            byte[] checkDeviceIfValid = new byte[] { (byte)address, (byte)2, (byte)_BusConnector.PCAddress };

                            SendAndReceiveReturn ret = _BusConnector.SendAndWaitForReceive(checkDeviceIfValid, Globals.ELMSearch);

                            //Auswertung DirectModeReceiveStatus
                            if (ret.SendStatus == 0 && ret.ReceiveStatus == 0)
                            {
                                if (i >= 0)
                                {
                                    Türstationsobjekt[i].ElmFirmeware = "";
                                    Türstationsobjekt[i].IsELMEnabled = false;
                                }
                                // The device type is read from chars 9 to 11 of
                                // ReceivedTeleString. A string shorter than 12 chars throws and
                                // lands in the inner catch.
                                if (_BusConnector.AXBusObject.ReceivedTeleString.Substring(9, 3) == "ELM")
                                {
                                    if (i >= 0)
                                    {
                                        Türstationsobjekt[i].IsELMEnabled = true;

                                        if (Türstationsobjekt[i].Name == "")
                                        {
                                            // A door with an empty name gets a default name
                                            // numbered from 1, so index 0 becomes door 1.
                                            Türstationsobjekt[i].Name = ViewUIStrings.A7 + " " + (i + 1);
                                        }

                                        // Substring(3, 9) covers chars 3 to 11, so the stored
                                        // firmware text ends with the same three chars ELM.
                                        Türstationsobjekt[i].ElmFirmeware = _BusConnector.AXBusObject.ReceivedTeleString.Substring(3, 9);

                                        RCSpeicherzellenAuslesen_PGB_Info.TextZeile2 = Resources.Informessages.VABUS_SUCHEGERÄTE1 + " " + GlobalHelpers.DecToHex(address) + " " + Resources.Informessages.VABUS_SUCHEGERÄTE2 + " " + "ELM";
                                        worker.ReportProgress(Convert.ToInt32(RCSpeicherzellenAuslesen_PGB_Info.Progress), RCSpeicherzellenAuslesen_PGB_Info);
                                    }
                                }
                            }
                            else
                            {
                                // A failed send or receive also clears the door, so an ELM found
                                // earlier is dropped when it does not answer now.
                                if (i >= 0)
                                {
                                    Türstationsobjekt[i].ElmFirmeware = "";
                                    Türstationsobjekt[i].IsELMEnabled = false;
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // The worker is ended with an error, but the loop itself goes on to
                            // the next address once this call returns.
                            beendeBGWorkerEinheitlichundSicher(ref worker, Resources.Informessages.VABUSFPMSEARCH1ERROR, ref ex);
                        }
                    }
                }

                // Reached after all eight probes, or at once when the config-mode call returned
                // false.
                beendeBGWorkerEinheitlichundSicherOhneDisconnect(ref worker);
            }
            catch (Exception ex)
            {
                beendeBGWorkerEinheitlichundSicher(ref worker, "", ref ex);
                LoggingHandler.Instance.WriteToLog(new Log(Globals.END, MethodBase.GetCurrentMethod(), Globals.TypeMessageBox.Info), Globals.LogLevel.Info);
                return;
            }
            LoggingHandler.Instance.WriteToLog(new Log(Globals.END, MethodBase.GetCurrentMethod(), Globals.TypeMessageBox.Info), Globals.LogLevel.Info);
        }

        /// <summary>
        /// Methode zum durchsuchen des Busses nach FPM-Leser.
        /// </summary>
        /// <param name="worker">BGWorker als Referenz zum Abbrechen.</param>
        /// <param name="e">DoWorkEventArgs zur Ergebnisübergabe.</param>
        private void sucheFPMPriv(BackgroundWorker worker, DoWorkEventArgs e)
        {
            // Runs the same scan as sucheELMPriv, over 0xC1 to 0xC8 and looking for FPM. Config
            // mode is set only once, before the loop. An answer counts only if ReceiveTelebytes[1]
            // is 16. The method also collects one number per address and hands the array to the
            // caller through e.Argument.
            LoggingHandler.Instance.WriteToLog(new Log(Globals.START, MethodBase.GetCurrentMethod(), Globals.TypeMessageBox.Info), Globals.LogLevel.Info);

            RCSpeicherzellenAuslesen_PGB_Info.BarText = Resources.Informessages.ADRESSE + ": ";
            RCSpeicherzellenAuslesen_PGB_Info.Überschrift = Resources.Informessages.VABUSFPMSUCHEN;
            RCSpeicherzellenAuslesen_PGB_Info.TextZeile1 = Resources.Informessages.VABUSREAD1;
            RCSpeicherzellenAuslesen_PGB_Info.TextZeile2 = "";

            RCSpeicherzellenAuslesen_PGB_Info.QuitProgress = new CommandViewModel("Ende", new RelayCommand(
                param => cancelBGWorker(worker, e, _BusConnector)
                ));

            RCSpeicherzellenAuslesen_PGB_Info.AbbruchEnableDisable = false;

            try
            {
                // One slot per door index. Slots for addresses without an FPM answer keep their
                // default value 0.
                int[] intergerArray = new int[8];

                TürModel[] Türstationsobjekt = XMLProjectdataManager.Instance.ladeTüren(Globals.XMLTypes.tempXML);

                if (_BusConnector.inConfigModusSetzen(false))
                {
                    SendTelegramReturn RepeatReturn = new SendTelegramReturn();

                    // 0xC0 is 192, so address = 192 + i + 1 runs from 193 (0xC1) to 200 (0xC8).
                    int start = GlobalHelpers.HexToDec("C0");

                    RCSpeicherzellenAuslesen_PGB_Info.Progress = GlobalHelpers.ProgressbarPercentageRechner(start, start + 7, 0);
                    RCSpeicherzellenAuslesen_PGB_Info.BarText = ViewUIStrings.ProgressBar1 + ": " + GlobalHelpers.DecToHex(start);
                    RCSpeicherzellenAuslesen_PGB_Info.TextZeile1 = ViewUIStrings.VAReadGeräte;
                    RCSpeicherzellenAuslesen_PGB_Info.TextZeile2 = "";

                    worker.ReportProgress(Convert.ToInt32(RCSpeicherzellenAuslesen_PGB_Info.Progress), RCSpeicherzellenAuslesen_PGB_Info);

                    for (int i = 0; i < 8; i++)
                    {   //Adresse für Zentraleinheit ist 'i=0'. Deshalb muss mit 'i=1' begonnen werden (gemäß Anleitung).
                        if (worker.CancellationPending)
                        {
                            throw new CumstomEmptyException();
                        }

                        int address = start + i + 1;

                        RCSpeicherzellenAuslesen_PGB_Info.Progress = GlobalHelpers.ProgressbarPercentageRechner(start, start + 7, i);
                        RCSpeicherzellenAuslesen_PGB_Info.BarText = ViewUIStrings.ProgressBar1 + ": " + GlobalHelpers.DecToHex(address);

                        worker.ReportProgress(Convert.ToInt32(RCSpeicherzellenAuslesen_PGB_Info.Progress), RCSpeicherzellenAuslesen_PGB_Info);

                        try
                        {
                            byte[] checkDeviceIfValid = new byte[] { (byte)address, (byte)02, (byte)_BusConnector.PCAddress };

                            // The reply is used only when both statuses are 0 and byte 1 is 16.
                            // Otherwise, including a wrong byte 1, the else branch clears the
                            // door's FPM fields.
                            SendAndReceiveReturn ret = _BusConnector.SendAndWaitForReceive(checkDeviceIfValid, Globals.FPMSearch);

                            //Auswertung DirectModeReceiveStatus
                            if (ret.SendStatus == 0 && ret.ReceiveStatus == 0 && ret.ReceiveTelebytes[1] == 16)
                            {
                                if (i >= 0)
                                {
                                    Türstationsobjekt[i].FpmFirmeware = "";
                                    Türstationsobjekt[i].IsFPMEnabled = false;
                                }
                                if (_BusConnector.AXBusObject.ReceivedTeleString.Substring(9, 3) == "FPM")
                                {
                                    if (i >= 0)
                                    {
                                        Türstationsobjekt[i].IsFPMEnabled = true;

                                        if (Türstationsobjekt[i].Name == "")
                                        {
                                            Türstationsobjekt[i].Name = ViewUIStrings.A7 + " " + (i + 1);
                                        }

                                        // Bytes 12 to 14 of the reply form a big-endian 24-bit
                                        // value. Example: 0x01, 0x02, 0x03 give 65536 + 512 + 3 =
                                        // 66051. A reply shorter than 15 bytes throws into the
                                        // inner catch.
                                        long fpmWert = (ret.ReceiveTelebytes[12] << 16) + (ret.ReceiveTelebytes[13] << 8) + ret.ReceiveTelebytes[14];
                                        intergerArray[i] = (int)fpmWert;
                                        // As with ELM, Substring(3, 9) covers chars 3 to 11 and so
                                        // ends with the three chars FPM.
                                        Türstationsobjekt[i].FpmFirmeware = _BusConnector.AXBusObject.ReceivedTeleString.Substring(3, 9);

                                        RCSpeicherzellenAuslesen_PGB_Info.TextZeile2 = Resources.Informessages.VABUS_SUCHEGERÄTE1 + " " + GlobalHelpers.DecToHex(address) + " " + Resources.Informessages.VABUS_SUCHEGERÄTE2 + " " + "FPM";
                                        worker.ReportProgress(Convert.ToInt32(RCSpeicherzellenAuslesen_PGB_Info.Progress), RCSpeicherzellenAuslesen_PGB_Info);
                                    }
                                }
                            }
                            else
                            {
                                if (i >= 0)
                                {
                                    Türstationsobjekt[i].FpmFirmeware = "";
                                    Türstationsobjekt[i].IsFPMEnabled = false;
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // The worker is ended with an error, but the loop still continues with
                            // the remaining addresses after this call.
                            beendeBGWorkerEinheitlichundSicher(ref worker, Resources.Informessages.VABUSFPMSEARCH1ERROR, ref ex);
                        }
                    }
                }
                ((BGWorkerDataPassModel)e.Argument).IntArrayToTransFer = intergerArray;
                // By now intergerArray has been assigned to e.Argument, which must be a
                // BGWorkerDataPassModel or the cast throws into the outer catch. If the
                // config-mode call failed, the array handed over holds only zeros.
                beendeBGWorkerEinheitlichundSicherOhneDisconnect(ref worker);
                LoggingHandler.Instance.WriteToLog(new Log(Globals.END, MethodBase.GetCurrentMethod(), Globals.TypeMessageBox.Info), Globals.LogLevel.Info);
            }
            catch (Exception ex)
            {
                // Cancellation and any exception outside the per-address try end up here, and the
                // worker is ended with an empty message.
                LoggingHandler.Instance.WriteToLog(new Log(Globals.END, MethodBase.GetCurrentMethod(), Globals.TypeMessageBox.Info), Globals.LogLevel.Info);
                beendeBGWorkerEinheitlichundSicher(ref worker, "", ref ex);
            }
        }
        #endregion
    }
}
