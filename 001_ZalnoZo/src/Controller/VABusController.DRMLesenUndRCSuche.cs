/*
 * Reads device memory over the VABus link on a BackgroundWorker thread. leseDRMPriv reads the DRM
 * header area and then a data area, one 16-byte cell at a time, into two files. leseRCPriv first
 * polls the eight RC bus addresses with sucheRCPriv and then calls leseRCPagesPriv. Every read
 * sends a short telegram through SendAndWaitForReceive and accepts a reply whose second byte is
 * 0x11, taking 16 data bytes from index 4. Failed sends or wrong replies go through a do/while
 * loop that checks the device is still connected and calls showInfoFehlerDecisionMeldungRepeat.
 * Progress reaches the UI through the shared RCSpeicherzellenAuslesen_PGB_Info object passed to
 * ReportProgress, and DoWorkAfterBB records whether the run ended successfully.
 */
using System;
using System.ComponentModel;
using System.Timers;
using Tallavel.Vabus;
using ZalnoZo.ViewModel;
using ZalnoZo.Resources;
using ZalnoZo.Data;
using ZalnoZo.Model;
using ZalnoZo.DataAccess;
using ZalnoZo.Helpers;
using System.IO;
using System.Windows;
using ZalnoZo.Model.Allgemein;
using System.Net.Sockets;
using Tallavel.Vabus.Interfaces;
using ZalnoZo.Controller.VaBus.HelferDatenModels;
using System.Reflection;
using ZalnoZo.ViewModel.Zutrittskontrolle;
using ZalnoZo.Controller.VaBus;
using static ZalnoZo.Data.Globals;
using ZalnoZo.Helpers.Datatypes;

namespace ZalnoZo.Controller
{
    /// <summary>
    /// VABus Controller Klasse / Model
    /// Verwendet das Singleton Prinzip
    /// Ist das Model für Bust funktionen
    /// </summary>
    public partial class VABusController : MainModelNotificationClass
    {

        #region DRM Speicher lesen

        /// <summary>
        /// DoWork handler for the DRM read, which runs in three stages: probe cell 0x0000, dump the
        /// header cells 0xC000 to 0xC150 into DRMHeaderFile_READ, then dump the data area into
        /// DRMDATAFILE_READ. Any exception, including a user cancel, ends in the outer catch, which
        /// calls beendeBGWorkerEinheitlichundSicher and clears DoWorkAfterBB. The worker must
        /// support progress reports, because ReportProgress is called throughout.
        /// </summary>
        private void leseDRMPriv(BackgroundWorker worker, DoWorkEventArgs e)
        {

            LoggingHandler.Instance.WriteToLog(new Log(ZalnoZo.Data.Globals.START, MethodBase.GetCurrentMethod(), Globals.TypeMessageBox.Info));
            try
            {

                // e.Argument is expected to be a BGWorkerDataPassModel. If it is not, DM is null
                // and reading DRMGerätLesen throws, so the outer catch ends the worker before
                // anything is sent.
                BGWorkerDataPassModel DM = e.Argument as BGWorkerDataPassModel;
                #region Globalhelper
                // fehlerkanal selects the data window read in the third stage. It stays 0 until
                // the probe stage begins, then becomes 1, and becomes 2 only if cell 0x0000 reads
                // as all 0xFF.
                int AdresseDRM = GlobalHelpers.getDRMAdress(DM.DRMGerätLesen);
                int fehlerkanal = 0;
                #endregion
                XMLProjectdataManager.Instance.ladeTüren(XMLTypes.tempXML);
                RCSpeicherzellenAuslesen_PGB_Info = new CustomTransferModelFürProgessbarInfos();
                RCSpeicherzellenAuslesen_PGB_Info.BarText = "";
                RCSpeicherzellenAuslesen_PGB_Info.Überschrift = Resources.Informessages.VABUSDRMREAD2;
                RCSpeicherzellenAuslesen_PGB_Info.TextZeile1 = Resources.Informessages.VABUSREAD1;
                RCSpeicherzellenAuslesen_PGB_Info.TextZeile2 = Resources.Informessages.DRMString + " " + GlobalHelpers.DecToHex(AdresseDRM);
                // The "Ende" command captures worker, e and the bus connector, so the UI can
                // cancel this specific run through cancelBGWorker. The command object is rebuilt
                // each time the progress object is replaced below.
                RCSpeicherzellenAuslesen_PGB_Info.QuitProgress = new CommandViewModel("Ende", new RelayCommand(param => this.cancelBGWorker(worker, e, _BusConnector)));

                // Everything below runs only when the bus accepts config mode. If it does not, the
                // method returns without the END log and without changing DoWorkAfterBB.
                if (_BusConnector.inConfigModusSetzen(false))
                {

                    #region SendTelegramReturn für receiven und sendstatus deklaration
                    SendAndReceiveReturn SendAndReceive;
                    #endregion
                    #region deklaration für ProgressbarRechnung
                    // 0x20 is 32, so the bar is placed at position 0 of the range 32 to 40 and the
                    // bar text shows the start value through DecToHex.
                    int StartProgBar = GlobalHelpers.HexToDec("20");
                    RCSpeicherzellenAuslesen_PGB_Info.Progress = GlobalHelpers.ProgressbarPercentageRechner(StartProgBar, StartProgBar + 8, 0);
                    RCSpeicherzellenAuslesen_PGB_Info.BarText = Resources.ViewUIStrings.ProgressBar1 + ": " + GlobalHelpers.DecToHex(StartProgBar);
                    worker.ReportProgress((System.Convert.ToInt32(RCSpeicherzellenAuslesen_PGB_Info.Progress)), RCSpeicherzellenAuslesen_PGB_Info);
                    #endregion
                    #region aktuellen DRM cmdlength auslesen
                    // From this point the data window defaults to 0x0000 to 0x8000 unless the
                    // probe below finds an erased first cell.
                    fehlerkanal = 1;
                    try
                    {
                        #region Abfrage ob PC Modus
                        _BusConnector.inConfigModusSetzen(false);
                        #endregion
                        #region Sendtelegramm definieren
                        // The probe telegram holds the DRM address, 0x03, the PC bus address,
                        // command byte 0x01, and two zero address bytes. The header and data loops
                        // fill the last two bytes with the high and low byte of the cell address,
                        // so this telegram asks for cell 0x0000.
                        byte[] Sendetelegramm = new byte[]{
                        (byte)AdresseDRM,
                        0x03,
                        (byte)_BusConnector.PCAddress,
                        (byte)GlobalHelpers.HexToDec("01"),
                        0x00,
                        0x00
                        };
                        #endregion
                        #region senden und empfangen
                        #endregion
                        #region empfangenes telegramm prüfen
                        #region variable deklarationen
                        string InfoHeaderDRMSpeicher = "";
                        int retry = 0;

                        bool trytoRepeat = false;
                        #endregion
                        // The loop repeats while trytoRepeat is true. Any reply with OK send and
                        // receive status ends it, even one whose second byte is not 0x11; in that
                        // case fehlerkanal simply stays 1.
                        do
                        {
                            InfoHeaderDRMSpeicher = "";
                            SendAndReceive = _BusConnector.SendAndWaitForReceive(Sendetelegramm, ZalnoZo.Data.Globals.LeseDRMTelegrammZeit);
                            #region Status abfrage
                            if (SendAndReceive.SendStatus == (int)xtrXFlags.xFlagOK && SendAndReceive.ReceiveStatus == (int)xtrXFlags.xFlagOK)
                            {
                                trytoRepeat = false;
                                //gesendet und entwpfangen ohne probleme
                                if (Convert.ToInt32(SendAndReceive.ReceiveTelebytes[1]) ==
                                    GlobalHelpers.HexToDec("11")
                                    )
                                {
                                    #region Falsche länge holen lesen bytes index von 1 bis 16 sind für antwort
                                    // Takes 16 bytes starting at index 4 of the received telegram.
                                    // These are the cell contents, while the leading bytes carry
                                    // the addressing.
                                    byte[] DataBytes = GlobalHelpers.readBytesFromBusTelegramForDRMAndRCandEC(4, 16, SendAndReceive.ReceiveTelebytes);
                                    #endregion

                                    string geleseneZelle = GlobalHelpers.ByteArrayToString(DataBytes);
                                    // A cell whose converted string is sixteen characters of code
                                    // 255 counts as erased. fehlerkanal 2 then shifts the later
                                    // data read to the window 0x8000 to 0x10000.
                                    if (geleseneZelle == new string((char)255, 16))
                                    {
                                        fehlerkanal = 2;
                                    }
                                }
                            }
                            else
                            {//Fehler     
                                // On a send or receive failure, config mode is set again and the
                                // device is pinged. A device that is still present keeps the loop
                                // going, while a missing device throws at once, without showing
                                // the retry dialog.
                                InfoHeaderDRMSpeicher = Resources.Informessages.VABUS_SEND_ERROR_QUIT + GlobalHelpers.erstelleLesbareAusgabeEinesTelegramArraysFürFehlermeldung(Sendetelegramm, Globals.TelegrammSendeArt.gesendet);
                                trytoRepeat = true;
                                _BusConnector.inConfigModusSetzen(false);
                                if (_BusConnector.checkIfDeviceIsConnected((byte)AdresseDRM) == true)
                                {
                                    trytoRepeat = true;
                                }
                                else
                                {
                                    throw new Exception(Resources.Informessages.VABUS_DEVICE_DISCONNECTED);
                                }
                            }

                            #endregion
                            // The dialog is shown only when an error text was set and retry has
                            // not passed initMaxRetry. retry and trytoRepeat are passed by
                            // reference, so the dialog helper decides whether the do/while runs
                            // again. The null argument means no file is open yet in this stage.
                            // pullAllTelegrammsLeft then collects telegrams still arriving within
                            // PullTeleInTime before the next send.
                            if (string.IsNullOrEmpty(InfoHeaderDRMSpeicher) == false && retry <= this.initMaxRetry)
                            {
                                showInfoFehlerDecisionMeldungRepeat(ref retry, ref trytoRepeat, ref worker, "DRM ", ref InfoHeaderDRMSpeicher, Resources.Informessages.VABUSRCREAD6, null);
                                _BusConnector.pullAllTelegrammsLeft(ZalnoZo.Data.Globals.PullTeleInTime);
                            }
                        } while (trytoRepeat == true);//solange Fehler do schleife
                        #endregion
                    }
                    catch (Exception ex)
                    {
                        // Every exception from the probe stage, including the disconnect
                        // exception, is replaced by one carrying VABUSDRMHeader3. The original
                        // message is lost before the outer catch sees it.
                        throw new Exception(Resources.Informessages.VABUSDRMHeader3);
                    }
                    #endregion

                    #region prüfen ob abbruch gefordert wird
                    // This is the only place the DRM read checks for a cancel request, between the
                    // probe and the header dump. The empty exception sends control to the outer
                    // catch, and DoWorkAfterBB stays false.
                    if (worker.CancellationPending)
                    {
                        DoWorkAfterBB = false;
                        throw new CumstomEmptyException();
                    }
                    #region übersichtseite resetten
                    // A new progress object replaces the old one, so the UI receives a fresh
                    // instance carrying the header-stage texts.
                    RCSpeicherzellenAuslesen_PGB_Info = new CustomTransferModelFürProgessbarInfos();
                    RCSpeicherzellenAuslesen_PGB_Info.BarText = "";
                    RCSpeicherzellenAuslesen_PGB_Info.Überschrift = Resources.Informessages.VABUSDRMREAD2;
                    RCSpeicherzellenAuslesen_PGB_Info.TextZeile1 = Resources.Informessages.VABUSREAD4;
                    RCSpeicherzellenAuslesen_PGB_Info.TextZeile2 = Resources.Informessages.DRMString + " " + GlobalHelpers.DecToHex(AdresseDRM);
                    RCSpeicherzellenAuslesen_PGB_Info.QuitProgress = new CommandViewModel("Ende", new RelayCommand(param => this.cancelBGWorker(worker, e, _BusConnector)));
                    #endregion
                    #endregion

                    ///Header     
                    #region aktuellen DRM Header auslesen                        
                    _BusConnector.inConfigModusSetzen(false);
                    #region schreiben    
                    // FileMode.Create truncates any earlier header file, so the file always holds
                    // only the cells read in this run.
                    FileStream headerWriter = new FileStream(Globals.DRMHeaderFile_READ, FileMode.Create);
                    try
                    {
                        LoggingHandler.Instance.WriteToLog(new Log("{" + headerWriter.Name + "},FileStream geöffnet", Globals.TypeMessageBox.Info));

                        #region deklaration
                        int cZIndex = 0;
                        // The names are used the other way round: HeaderBis is the start, 0xC000,
                        // and HeaderVon is the end, 0xC151. With an inclusive bound and a step of
                        // 0x10, ix takes the values 0xC000, 0xC010 and so on up to 0xC150, which
                        // is 22 cells.
                        int HeaderBis = GlobalHelpers.HexToDec("C000");
                        int HeaderVon = GlobalHelpers.HexToDec("C151");
                        #endregion
                        for (int ix = HeaderBis; ix <= HeaderVon; ix = ix + GlobalHelpers.HexToDec("10"))
                        {
                            int retry = 0;
                            string InfoHeaderDRMSpeicher = "";
                            // trytoRepeat starts true for each cell and is cleared only by an
                            // accepted 0x11 reply. A reply with OK status but the wrong second
                            // byte therefore repeats the same cell, unlike the probe loop.
                            bool trytoRepeat = true;
                            do
                            {
                                InfoHeaderDRMSpeicher = "";
                                #region BusProtokolleparte füllen
                                #region Anzeige Text aktuallsieren
                                // Progress is computed from the offset ix minus HeaderBis within
                                // the range HeaderBis to HeaderVon, so the bar moves from the
                                // start toward the end of the header area.
                                RCSpeicherzellenAuslesen_PGB_Info.Progress = GlobalHelpers.ProgressbarPercentageRechner(HeaderBis, HeaderVon, ix - HeaderBis);
                                RCSpeicherzellenAuslesen_PGB_Info.BarText = Resources.Informessages.DRMSpeicherzelle + ": " + GlobalHelpers.DecToHex(ix);
                                worker.ReportProgress((System.Convert.ToInt32(RCSpeicherzellenAuslesen_PGB_Info.Progress)), RCSpeicherzellenAuslesen_PGB_Info);
                                #endregion
                                #region speicheradressen umrechnen
                                // The cell address is split into a high and a low byte. For
                                // example, ix 0xC010 gives CUSadress 0xC0 and MSGadress 0x10.
                                int CUSadress = (ix & GlobalHelpers.HexToDec("FF00")) / 256;
                                int MSGadress = ix & GlobalHelpers.HexToDec("FF");
                                #endregion
                                #endregion
                                #region telegramm senden
                                #region TelegramArray schreiben
                                // The header telegram uses command byte 0xFF, where the probe and
                                // the data loop use 0x01. The two address bytes come last, high
                                // byte first.
                                byte[] sendTele = new byte[]{
                            (byte)AdresseDRM,
                            0x03,
                            (byte)_BusConnector.PCAddress,
                            (byte)GlobalHelpers.HexToDec("ff"),
                            (byte)CUSadress,
                            (byte)MSGadress
                        };
                                #endregion
                                #endregion
                                #region Daten empfangen
                                try
                                {
                                    #region senden und empfangen
                                    SendAndReceive = _BusConnector.SendAndWaitForReceive(sendTele, ZalnoZo.Data.Globals.LeseDRMTelegrammZeit);
                                    #endregion
                                    #region empfangenes telegramm analysieren
                                    if (SendAndReceive.SendStatus == (int)xtrXFlags.xFlagOK && SendAndReceive.ReceiveStatus == (int)xtrXFlags.xFlagOK)
                                    {
                                        //gesendet und entwpfangen ohne probleme
                                        if (Convert.ToInt32(SendAndReceive.ReceiveTelebytes[1]) ==
                                            GlobalHelpers.HexToDec("11")
                                            )
                                        {
                                            string empfangenesHeaderTele = GlobalHelpers.Right(_BusConnector.AXBusObject.ReceivedTeleString, 16);
                                            #region Schreiben der Datei
                                            #region Falsche länge holen lesen bytes index von 1 bis 16 sind für antwort
                                            byte[] DataBytes = GlobalHelpers.readBytesFromBusTelegramForDRMAndRCandEC(4, 16, SendAndReceive.ReceiveTelebytes);
                                            #endregion
                                            string geleseneZelle = GlobalHelpers.ByteArrayToString(DataBytes);
                                            empfangenesHeaderTele.Equals(geleseneZelle);
                                            // The file position advances only after an accepted
                                            // reply. A repeated attempt for the same cell
                                            // therefore writes to the same offset, and consecutive
                                            // cells are stored back to back.
                                            headerWriter.Seek(cZIndex, SeekOrigin.Begin);
                                            #region schreiben der bytes
                                            // Each character is cast to byte, so only its low 8
                                            // bits reach the file.
                                            for (int i = 0; i < geleseneZelle.Length; i++)
                                            {
                                                headerWriter.WriteByte((byte)geleseneZelle[i]);
                                            }
                                            #endregion
                                            // After 22 accepted header cells of 16 characters
                                            // each, cZIndex and the file length reach 352.
                                            cZIndex = cZIndex + geleseneZelle.Length; //16er schritte                                   
                                            #endregion
                                            trytoRepeat = false;
                                        }
                                        else
                                        {
                                            // The wrong-reply text leaves trytoRepeat true, so the
                                            // same cell is requested again after the dialog.
                                            InfoHeaderDRMSpeicher = Resources.Informessages.VABUSFPMReadFlashInhaltCheck + Environment.NewLine + GlobalHelpers.erstelleLesbareAusgabeEinesTelegramArraysFürFehlermeldung(sendTele, Globals.TelegrammSendeArt.gesendet);
                                        }
                                    }
                                    else
                                    {//Fehler     

                                        // This branch handles a failed send or receive the same
                                        // way as the probe stage: it re-enters config mode, checks
                                        // the device is connected, and throws at once if it is
                                        // gone.
                                        InfoHeaderDRMSpeicher = Resources.Informessages.VABUS_SEND_ERROR_QUIT + GlobalHelpers.erstelleLesbareAusgabeEinesTelegramArraysFürFehlermeldung(sendTele, Globals.TelegrammSendeArt.gesendet);
                                        trytoRepeat = true;
                                        _BusConnector.inConfigModusSetzen(false);
                                        if (_BusConnector.checkIfDeviceIsConnected((byte)AdresseDRM) == true)
                                        {
                                            trytoRepeat = true;
                                        }
                                        else
                                        {
                                            throw new Exception(Resources.Informessages.VABUS_DEVICE_DISCONNECTED);
                                        }
                                    }
                                    #endregion
                                }
                                catch (Exception ex)
                                {
                                    // The disconnect exception is recognized by its message text
                                    // and passed on, so it ends the whole method. Any other
                                    // exception becomes a retry text for the current cell.
                                    if (ex.Message == Resources.Informessages.VABUS_DEVICE_DISCONNECTED)
                                        throw;
                                    InfoHeaderDRMSpeicher = Resources.Informessages.VABUSDRMHeader3;
                                }
                                #endregion
                                if (string.IsNullOrEmpty(InfoHeaderDRMSpeicher) == false && retry <= this.initMaxRetry)
                                {
                                    // Unlike the probe stage, this call passes the open header
                                    // stream to the dialog helper.
                                    showInfoFehlerDecisionMeldungRepeat(ref retry, ref trytoRepeat, ref worker, "DRM ", ref InfoHeaderDRMSpeicher, Resources.Informessages.VABUSRCREAD6, headerWriter);
                                    _BusConnector.pullAllTelegrammsLeft(ZalnoZo.Data.Globals.PullTeleInTime);
                                }
                            } while (trytoRepeat == true);//solange Fehler do schleife
                        }
                        // The finally block below disposes the stream as well. That covers every
                        // path that throws before this Close is reached.
                        headerWriter.Close();
                        #endregion

                        LoggingHandler.Instance.WriteToLog(new Log("{" + headerWriter.Name + "},FileStream geschlossen", Globals.TypeMessageBox.Info));
                    }
                    finally
                    {
                        if (headerWriter != null)
                            ((IDisposable)headerWriter).Dispose();
                    }

                    #endregion



                    // The progress object is replaced a third time with the data-stage texts
                    // before the data loop starts.
                    RCSpeicherzellenAuslesen_PGB_Info = new CustomTransferModelFürProgessbarInfos();
                    RCSpeicherzellenAuslesen_PGB_Info.BarText = "";
                    RCSpeicherzellenAuslesen_PGB_Info.Überschrift = Resources.Informessages.VABUSDRMREAD2;
                    RCSpeicherzellenAuslesen_PGB_Info.TextZeile1 = Resources.Informessages.VABUSREAD2;
                    RCSpeicherzellenAuslesen_PGB_Info.TextZeile2 = Resources.Informessages.DRMString + " " + GlobalHelpers.DecToHex(AdresseDRM);
                    RCSpeicherzellenAuslesen_PGB_Info.QuitProgress = new CommandViewModel("Ende", new RelayCommand(param => this.cancelBGWorker(worker, e, _BusConnector)));
                    ///Data
                    #region DRM Inhalt auslesen

                    int ProgressvarBis = (fehlerkanal - 1) * GlobalHelpers.HexToDec("8000");
                    // fehlerkanal 1 gives the window 0x0000 to 0x8000, and fehlerkanal 2 gives
                    // 0x8000 to 0x10000. Both bounds are inclusive, so a full pass reads 0x8000 /
                    // 0x10 + 1 = 2049 cells.
                    int ProgressvarVon = fehlerkanal * GlobalHelpers.HexToDec("8000");
                    #region setDRMToConfigMode

                    _BusConnector.inConfigModusSetzen(false);
                    #endregion
                    #region schreiben    
                    // FileMode.Create truncates the data file from any earlier run, so its length
                    // reflects only the cells read now.
                    FileStream writer = new FileStream(Globals.DRMDATAFILE_READ, FileMode.Create);
                    try
                    {
                        LoggingHandler.Instance.WriteToLog(new Log("{" + writer.Name + "},FileStream geöffnet", Globals.TypeMessageBox.Info));
                        #region deklaration
                        int cZIndex = 0;
                        #endregion
                        // ix moves in 16-byte steps, matching the 16 data bytes each reply
                        // carries.
                        for (int ix = ProgressvarBis; ix <= ProgressvarVon; ix = ix + GlobalHelpers.HexToDec("10"))
                        {
                            int retry = 0;
                            string InfoHeaderDRMSpeicher = "";
                            bool trytoRepeat = true;
                            do
                            {
                                InfoHeaderDRMSpeicher = "";

                                #region BusProtokolleparte füllen
                                #region Anzeige Text aktuallsieren

                                // The address is split into high and low bytes exactly as in the
                                // header loop, but here with command byte 0x01.
                                int CUSadress = (ix & GlobalHelpers.HexToDec("FF00")) / 256;
                                int MSGadress = ix & GlobalHelpers.HexToDec("FF");
                                RCSpeicherzellenAuslesen_PGB_Info.Progress = GlobalHelpers.ProgressbarPercentageRechner(ProgressvarBis, ProgressvarVon, ix - ProgressvarBis);
                                RCSpeicherzellenAuslesen_PGB_Info.TextZeile2 = Resources.Informessages.ADRESSE + ": " + GlobalHelpers.DecToHex(ix);
                                // MSGadress and CUSadress are joined as decimal numbers, low byte
                                // first. For example, ix 0x1230 shows "48/18", while TextZeile2
                                // shows the address through DecToHex.
                                RCSpeicherzellenAuslesen_PGB_Info.BarText = Resources.Informessages.DRMSpeicherzelle + ": " + MSGadress + "/" + CUSadress;
                                worker.ReportProgress((System.Convert.ToInt32(RCSpeicherzellenAuslesen_PGB_Info.Progress)), RCSpeicherzellenAuslesen_PGB_Info);
                                #endregion
                                #endregion
                                #region telegramm senden


                                try
                                {
                                    #region TelegramArray schreiben
                                    byte[] sendTele = new byte[]{
                            (byte)AdresseDRM,
                            0x03,
                            (byte)_BusConnector.PCAddress,
                            (byte)GlobalHelpers.HexToDec("01"),
                            (byte)CUSadress,
                            (byte)MSGadress
                        };
                                    #endregion
                                    #region senden und empfangen
                                    SendAndReceive = _BusConnector.SendAndWaitForReceive(sendTele, ZalnoZo.Data.Globals.LeseDRMTelegrammZeit);
                                    #endregion
                                    #region State Prüfung
                                    if (SendAndReceive.SendStatus == (int)xtrXFlags.xFlagOK && SendAndReceive.ReceiveStatus == (int)xtrXFlags.xFlagOK)
                                    {
                                        //gesendet und entwpfangen ohne probleme
                                        if (Convert.ToInt32(SendAndReceive.ReceiveTelebytes[1]) ==
                                            GlobalHelpers.HexToDec("11")
                                            )
                                        {
                                            string empfangenesHeaderTele = GlobalHelpers.Right(_BusConnector.AXBusObject.ReceivedTeleString, 16);
                                            #region Schreiben der Datei
                                            #region Falsche länge holen lesen bytes index von 1 bis 16 sind für antwort
                                            // The 16 cell bytes are taken from index 4, as in the
                                            // other stages.
                                            byte[] DataBytes = GlobalHelpers.readBytesFromBusTelegramForDRMAndRCandEC(4, 16, SendAndReceive.ReceiveTelebytes);
                                            #endregion
                                            string geleseneZelle = GlobalHelpers.ByteArrayToString(DataBytes);
                                            empfangenesHeaderTele.Equals(geleseneZelle);
                                            // Only accepted cells are written, and each one lands
                                            // directly after the previous cell, so a repeated cell
                                            // does not leave a gap.
                                            writer.Seek(cZIndex, SeekOrigin.Begin);
                                            #region schreiben der bytes
                                            for (int i = 0; i < geleseneZelle.Length; i++)
                                            {
                                                writer.WriteByte((byte)geleseneZelle[i]);
                                            }
                                            #endregion
                                            cZIndex = cZIndex + geleseneZelle.Length; //16er schritte                                   
                                            #endregion              

                                            #region weiter oder nicht
                                            // The first all-0xFF cell ends the dump early, and
                                            // that cell has already been written. If the first
                                            // erased cell is at 0x0400, the file holds cells
                                            // 0x0000 to 0x0400, which is 65 × 16 = 1040 bytes.
                                            if (geleseneZelle == new string((char)255, 16) == true)
                                            {

                                                RCSpeicherzellenAuslesen_PGB_Info.TextZeile2 = Resources.Informessages.ADRESSE + ": " + GlobalHelpers.DecToHex(ix);
                                                RCSpeicherzellenAuslesen_PGB_Info.BarText = Resources.Informessages.DRMSpeicherzelle + ": " + MSGadress + "/" + CUSadress;
                                                worker.ReportProgress(100, RCSpeicherzellenAuslesen_PGB_Info);
                                                // Setting ix past ProgressvarVon makes the loop
                                                // condition fail after the for-step adds 0x10, so no
                                                // later cell is requested.
                                                ix = ProgressvarVon + 1;
                                                trytoRepeat = false;
                                            }
                                            #endregion
                                            // Any accepted 0x11 reply ends the retry loop for this
                                            // cell, whether the cell was erased or not.
                                            trytoRepeat = false;
                                        }
                                        else
                                        {//falsches Telegram zurück bekommen

                                            // A reply with OK status but the wrong second byte
                                            // keeps trytoRepeat at its initial true, so this cell
                                            // is requested again.
                                            InfoHeaderDRMSpeicher = Resources.Informessages.VABUSDRMREAD1 + Environment.NewLine + GlobalHelpers.erstelleLesbareAusgabeEinesTelegramArraysFürFehlermeldung(sendTele, Globals.TelegrammSendeArt.gesendet);
                                        }
                                    }
                                    else
                                    {//Fehler    

                                        InfoHeaderDRMSpeicher = Resources.Informessages.VABUS_SEND_ERROR_QUIT + GlobalHelpers.erstelleLesbareAusgabeEinesTelegramArraysFürFehlermeldung(sendTele, Globals.TelegrammSendeArt.gesendet);
                                        trytoRepeat = true;
                                        _BusConnector.inConfigModusSetzen(false);
                                        if (_BusConnector.checkIfDeviceIsConnected((byte)AdresseDRM) == true)
                                        {
                                            trytoRepeat = true;
                                        }
                                        else
                                        {
                                            // On disconnect the stream is closed and logged here
                                            // before throwing. The catch below passes the
                                            // exception on, and the finally disposes the
                                            // already-closed stream.
                                            writer.Close();
                                            LoggingHandler.Instance.WriteToLog(new Log("{" + writer.Name + "},FileStream geschlossen", Globals.TypeMessageBox.Info));
                                            throw new Exception(Resources.Informessages.VABUS_DEVICE_DISCONNECTED);
                                        }
                                    }
                                    #endregion
                                }
                                catch (Exception ex)
                                {
                                    // Disconnects end the method; every other exception in this
                                    // cell becomes the VABUSDRMREADDATA1 retry text.
                                    if (ex.Message == Resources.Informessages.VABUS_DEVICE_DISCONNECTED)
                                        throw;
                                    InfoHeaderDRMSpeicher = Resources.Informessages.VABUSDRMREADDATA1;
                                }
                                #endregion
                                if (string.IsNullOrEmpty(InfoHeaderDRMSpeicher) == false && retry <= this.initMaxRetry)
                                {

                                    // The open data stream is passed along, and leftover telegrams
                                    // are then collected within PullTeleInTime before the next
                                    // attempt.
                                    showInfoFehlerDecisionMeldungRepeat(ref retry, ref trytoRepeat, ref worker, "DRM ", ref InfoHeaderDRMSpeicher, Resources.Informessages.VABUSRCREAD6, writer);
                                    _BusConnector.pullAllTelegrammsLeft(ZalnoZo.Data.Globals.PullTeleInTime);
                                }
                            } while (trytoRepeat == true);//solange Fehler do schleife
                        }



                        // 100 percent is reported after the loop, whether it stopped at an erased
                        // cell or at ProgressvarVon.
                        worker.ReportProgress(100, RCSpeicherzellenAuslesen_PGB_Info);
                        #region schreiben beenden und stream schließen

                        writer.Close();
                        #endregion


                        LoggingHandler.Instance.WriteToLog(new Log("{" + writer.Name + "},FileStream geschlossen", Globals.TypeMessageBox.Info));
                    }
                    finally
                    {
                        if (writer != null)
                            ((IDisposable)writer).Dispose();
                    }
                    #endregion
                    #endregion
                    // END is logged only on the path where all three stages completed.
                    LoggingHandler.Instance.WriteToLog(new Log(ZalnoZo.Data.Globals.END, MethodBase.GetCurrentMethod(), TypeMessageBox.Info));
                    // The success path finishes with the OhneDisconnect variant, while the outer
                    // catch uses beendeBGWorkerEinheitlichundSicher with an empty text and the
                    // caught exception.
                    beendeBGWorkerEinheitlichundSicherOhneDisconnect(ref worker);
                    DoWorkAfterBB = true;

                }
            }
            catch (Exception ex)
            {
                // This catch receives disconnects, the wrapped probe error, the cancel exception
                // and any file error. It ends the worker and marks the run as not successful.
                beendeBGWorkerEinheitlichundSicher(ref worker, "", ref ex);
                DoWorkAfterBB = false;
            }

        }
        #endregion

        #region RC Tabelle auslesen
        /// <summary>
        /// DoWork handler for the RC read, which runs two steps in order. sucheRCPriv must succeed
        /// before leseRCPagesPriv runs, and each step has its own catch so a failure in either ends
        /// the worker with the VABUSRC1 text.
        /// </summary>
        private void leseRCPriv(BackgroundWorker worker, DoWorkEventArgs e)
        {
            #region LogHandler

            LoggingHandler.Instance.WriteToLog(new Log(ZalnoZo.Data.Globals.START, MethodBase.GetCurrentMethod(), TypeMessageBox.Info));

            #endregion
            try
            {
                // The search updates the RC list and leaves config mode in its own finally block
                // before the page read starts.
                sucheRCPriv(worker, e);
                // DoWorkAfterBB is cleared after a successful search, so it becomes true only if
                // the page read also succeeds.
                this.DoWorkAfterBB = false;
            }
            catch (Exception ex)
            {
                beendeBGWorkerEinheitlichundSicher(ref worker, Resources.Informessages.VABUSRC1, ref ex);
                // After a failed search the method cancels the worker and returns without reading
                // pages and without the END log. DoWorkAfterBB keeps whatever value it had before.
                worker.CancelAsync();
                return;
            }
            try
            {
                leseRCPagesPriv(worker, e);
                this.DoWorkAfterBB = true;
            }
            catch (Exception ex)
            {
                // After a failed page read, the flag is cleared and the method returns without
                // CancelAsync or the END log.
                this.DoWorkAfterBB = false;
                beendeBGWorkerEinheitlichundSicher(ref worker, Resources.Informessages.VABUSRC1, ref ex);
                return;
            }

            #region LogHandler

            LoggingHandler.Instance.WriteToLog(new Log(ZalnoZo.Data.Globals.END, MethodBase.GetCurrentMethod(), TypeMessageBox.Info));

            #endregion
            // On full success the END log is written and CancelAsync is requested on the worker.
            worker.CancelAsync();
        }

        /// <summary>
        /// Polls the bus addresses 0x51 to 0x58 and updates the RC entries from the temp project
        /// XML to match the devices that answer. Exceptions raised here abort the search and reach
        /// leseRCPriv. The finally block always resets the bar, leaves config mode and logs END.
        /// </summary>
        private void sucheRCPriv(BackgroundWorker worker, DoWorkEventArgs e)
        {
            #region LogHandler

            LoggingHandler.Instance.WriteToLog(new Log(ZalnoZo.Data.Globals.START, MethodBase.GetCurrentMethod(), TypeMessageBox.Info));

            #endregion
            // The existing progress object is modified rather than replaced, so
            // RCSpeicherzellenAuslesen_PGB_Info must already be assigned when the search starts.
            RCSpeicherzellenAuslesen_PGB_Info.BarText = Resources.Informessages.ADRESSE + ": ";
            RCSpeicherzellenAuslesen_PGB_Info.Überschrift = Resources.Informessages.RCSuchen;
            RCSpeicherzellenAuslesen_PGB_Info.TextZeile1 = Resources.Informessages.VABUSREAD1;
            RCSpeicherzellenAuslesen_PGB_Info.TextZeile2 = "";
            RCSpeicherzellenAuslesen_PGB_Info.QuitProgress = new CommandViewModel("Ende", new RelayCommand(param => this.cancelBGWorker(worker, e, _BusConnector)));
            // The cancel option is switched off for the whole search, and no cancel check is made
            // inside the loop.
            RCSpeicherzellenAuslesen_PGB_Info.AbbruchEnableDisable = false;
            #region RC Suchen
            try
            {
                #region RC Liste laden

                // RCList is indexed from 0 to 7 below, so the temp XML must supply at least eight
                // RC entries in bus-address order.
                BindingList<RCModel> RCList = XMLProjectdataManager.Instance.ladeRCs(XMLTypes.tempXML);

                #endregion
                // This check uses the BusConnector member, while the rest of the method uses
                // _BusConnector. If config mode is refused, no address is polled, but the finally
                // block still runs.
                if (BusConnector.inConfigModusSetzen(false))
                {
                    #region SendTelegramReturn für receiven und sendstatus deklaration
                    SendAndReceiveReturn SendAndReceive;
                    #endregion
                    #region deklaration für ProgressbarRechnung
                    // 0x50 + 1 is 0x51 (81), so the loop polls 81 to 88, that is 0x51 to 0x58, one
                    // address per RC slot.
                    int StartProgBar = GlobalHelpers.HexToDec("50") + 1;
                    RCSpeicherzellenAuslesen_PGB_Info.Progress = GlobalHelpers.ProgressbarPercentageRechner(StartProgBar, StartProgBar + 7, 0);
                    RCSpeicherzellenAuslesen_PGB_Info.BarText = Resources.Informessages.ADRESSE + ": " + GlobalHelpers.DecToHex(StartProgBar);
                    worker.ReportProgress((System.Convert.ToInt32(RCSpeicherzellenAuslesen_PGB_Info.Progress)), RCSpeicherzellenAuslesen_PGB_Info);
                    #endregion
                    #region RC-Suche
                    /// RC Suchen     
                    for (int i = 0; i < 8; i++)
                    {
                        int adress = StartProgBar + i;

                        // The search telegram has only three bytes: the target address, 0x02 and
                        // the PC bus address. It waits for the RCSearch time.
                        byte[] sendTele = new byte[]{
                            (byte)adress,
                            0x02,
                            (byte)_BusConnector.PCAddress
                            };

                        SendAndReceive = _BusConnector.SendAndWaitForReceive(sendTele, RCSearch);

                        if (SendAndReceive.SendStatus == (int)xtrXFlags.xFlagOK && SendAndReceive.ReceiveStatus == (int)xtrXFlags.xFlagOK)
                        {
                            // Characters 9 to 11 of the received string identify the device type,
                            // so the string must be at least 12 characters long. A DRM answering
                            // on an RC address aborts the search with VABUSRC3.
                            if (_BusConnector.AXBusObject.ReceivedTeleString.Substring(9, 3) == "DRM")
                            {
                                throw new Exception(Resources.Informessages.VABUSRC3);
                                //DRM Gerät gefunden
                            }
                            else
                            {
                                ///normale RCS gefunden
                                if (i != 0)
                                {
                                    // A device on any of the later addresses is accepted only
                                    // while slot 0 is checked. If the first address was silent and
                                    // unchecked, the first later device found aborts with
                                    // VABUSRC2.
                                    if (RCList[0].IsChecked == false)
                                    {
                                        throw new Exception(Resources.Informessages.VABUSRC2);
                                    }

                                }
                                // A device that answers is both enabled and checked in the list,
                                // which the UI bound to the BindingList can reflect.
                                RCList[i].IsEnabled = true;
                                RCList[i].IsChecked = true;
                                // Byte 14 of the reply becomes the Anzahl text only when it is
                                // 0x1F or lower. For example, 0x05 gives "5", while 0x20 or higher
                                // gives "0". The value is written only when it differs.
                                if (_BusConnector.AXBusObject.get_ReceivedTeleBytes(14) > 0x1F)
                                {
                                    if (RCList[i].Anzahl != "0")
                                    {
                                        RCList[i].Anzahl = "0";
                                    }

                                }
                                else
                                {
                                    if (RCList[i].Anzahl != _BusConnector.AXBusObject.get_ReceivedTeleBytes(14).ToString())
                                    { RCList[i].Anzahl = _BusConnector.AXBusObject.get_ReceivedTeleBytes(14).ToString(); }
                                }

                                // The firmware text is the nine characters from index 3 of the
                                // received string.
                                RCList[i].Firmeware = _BusConnector.AXBusObject.ReceivedTeleString.Substring(3, 9);
                                RCSpeicherzellenAuslesen_PGB_Info.TextZeile2 = Resources.Informessages.VABUS_SUCHEGERÄTE1 + " " + GlobalHelpers.DecToHex(adress) + " " + Resources.Informessages.VABUS_SUCHEGERÄTE2 + " RC";
                                worker.ReportProgress((System.Convert.ToInt32(RCSpeicherzellenAuslesen_PGB_Info.Progress)), RCSpeicherzellenAuslesen_PGB_Info);

                            }

                        }
                        else
                        {//RC nicht gefunden
                            // If slot 0 was checked but no longer answers, it is cleared and the
                            // search aborts. If it was unchecked and silent, the loop continues to
                            // the next address.
                            if (i == 0 && RCList[i].IsChecked == true)
                            {
                                RCList[i].IsChecked = false;
                                RCList[i].Anzahl = "0";
                                RCList[i].Firmeware = "";
                                throw new Exception(Resources.Informessages.VABUSRC2);

                            }
                            else
                            {
                                // For the other addresses, a silent slot that was checked is
                                // cleared without aborting, and a slot that was already unchecked
                                // stays unchanged.
                                if (RCList[i].IsChecked == true)
                                {
                                    RCList[i].IsChecked = false;
                                    RCList[i].Anzahl = "0";
                                    RCList[i].Firmeware = "";
                                }

                            }
                        }
                        // Progress uses i as the position in the range 0x51 to 0x58. The bar text
                        // shows the address just polled.
                        RCSpeicherzellenAuslesen_PGB_Info.Progress = GlobalHelpers.ProgressbarPercentageRechner(StartProgBar, StartProgBar + 7, i);
                        RCSpeicherzellenAuslesen_PGB_Info.BarText = Resources.Informessages.ADRESSE + ": " + GlobalHelpers.DecToHex(adress);
                        worker.ReportProgress((System.Convert.ToInt32(RCSpeicherzellenAuslesen_PGB_Info.Progress)), RCSpeicherzellenAuslesen_PGB_Info);
                    }
                    worker.ReportProgress(100, RCSpeicherzellenAuslesen_PGB_Info);
                    #endregion
                }
            }
            catch (Exception ex)
            {
                // The exception goes on to leseRCPriv after the finally block below has run.
                throw ex;
            }
            finally
            {
                // The finally block runs on success and on failure: it resets the bar to 0, takes
                // the bus out of config mode through ausConfigBenendenModusSetzen, and logs END.
                RCSpeicherzellenAuslesen_PGB_Info.BarText = "";
                worker.ReportProgress(0, RCSpeicherzellenAuslesen_PGB_Info);
                _BusConnector.ausConfigBenendenModusSetzen();
                #region LogHandler

                LoggingHandler.Instance.WriteToLog(new Log(ZalnoZo.Data.Globals.END, MethodBase.GetCurrentMethod(), TypeMessageBox.Info));
                #endregion
            }

            #endregion

        }


        #endregion
    }
}
