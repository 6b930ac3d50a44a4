/*
 * Runs a firmware update on every FPM on the VaBus and sets their security level, using the shared
 * _BusConnector and the progress object RCSpeicherzellenAuslesen_PGB_Info, which it reports
 * through the BackgroundWorker. updateFPMFirmware puts the bus into config mode and broadcasts
 * three reset rounds. It then reads the firmware file into memory, broadcasts an init telegram and
 * the data in chunks of at most 100 bytes, and counts the FPM answers on the bus. If too few
 * answer, it checks each FPM-enabled door through holeUndCheckeFPMIdentifikationUndFirmware, which
 * compares an identification reply with version text from the file info, and may repeat the whole
 * broadcast. After success it resets the FPMs while leaving config mode and counts their sign-on
 * telegrams; WriteFPMSecurityLevel stands apart and sends one broadcast write telegram.
 */
namespace ZalnoZo.Controller
{
    using Tallavel.Vabus.Interfaces;
    using ZalnoZo.Controller.VaBus;
    using ZalnoZo.Model.Allgemein;
    using ZalnoZo.Helpers.Datatypes;
    using System;
    using System.ComponentModel;
    using System.IO;
    using System.IO.Ports;
    using System.Linq;
    using System.Reflection;
    using System.Windows;
    using System.Windows.Forms;
    using ZalnoZo.ViewModel;
    using ZalnoZo.ViewModel.Zutrittskontrolle;
    using ZalnoZo.Data;
    using ZalnoZo.Helpers;
    using ZalnoZo.Controller.VaBus.HelferDatenModels;
    using ZalnoZo.Resources;
    using ZalnoZo.DataAccess;

    public partial class VABusController : MainModelNotificationClass
    {
        /// <summary>
        /// Returns 0 on success and a negative code otherwise: -3 when config mode cannot be set,
        /// -1 on an exception in the reset or data phase, -2 on one in the init phase, -6 when the
        /// file cannot be read, -4 when the file is longer than declared or the individual check
        /// fails, and -5 when the final reset fails three times.
        /// </summary>
        public int updateFPMFirmware(BackgroundWorker worker, DoWorkEventArgs e, bool endAfterFinisch)
        {
            // e.Argument must be a BGWorkerDataPassModel, or the cast throws InvalidCastException.
            // The int array needs at least nine entries: 0 to 7 go into the init telegram and 8 is
            // the firmware length in bytes. The string array is passed to the individual check,
            // which reads its entry 3.
            BGWorkerDataPassModel dataTranfers = (BGWorkerDataPassModel)e.Argument;
            LoggingHandler.Instance.WriteToLog(new Log(ZalnoZo.Data.Globals.START, MethodBase.GetCurrentMethod(), Globals.TypeMessageBox.Info, endAfterFinisch), Globals.LogLevel.Info);

            int[] FirmwareUpdateInfo = dataTranfers.IntArrayToTransFer;
            string[] FirmwareUpdateInfiFileInfos = dataTranfers.StringArrayToTransFer;
            string Dateipfad = dataTranfers.FileName;

            // result stays -1 until a phase sets it. Retrys, funktionOK and
            // SendTelegramErrorMelded are shared retry state reused by every send loop below. They
            // are reset only at the start of the init phase, so the data phase keeps counting from
            // the retries the init phase used.
            int result = -1;
            int Retrys = 0;
            bool funktionOK = true;
            string SendTelegramErrorMelded = "";

            // Nothing is sent unless config mode can be entered; otherwise control falls through
            // to the final log with -3.
            if (this._BusConnector.inConfigModusSetzen(false))
            {
                try
                {
                    // erst einmal 3 mal ein Reset an alle Geräte (207) senden, um aus allen denkbaren modies rauszukommen
                    for (int a = 0; a < 3; a++)
                    {
                        // The do-while repeats while funktionOK is true. A send with status 6 or 0
                        // counts as sent and clears it. After a failed send, the value left by
                        // showInfoFehlerDecisionMeldungRepeat (which gets Retrys and funktionOK by
                        // reference) or by an earlier pass decides. funktionOK is not reset
                        // between the three rounds, so rounds two and three start with it false.
                        do
                        {
                            SendTelegramErrorMelded = "";
                            byte[] TeleResetAllDevices = { 207, 8, (byte)(this._BusConnector.PCAddress) };
                            SendTelegramReturn SendResult = this._BusConnector.SendTelegram(TeleResetAllDevices);

                            if (SendResult.Status == 6 || SendResult.Status == 0)
                            {
                                //einen aus der vielzahl an rückmeldungen abholen und gut.. aber keine prüfung auf adressen. doof
                                // somit den Bus leeren aller verbleibenden telegramme
                                this._BusConnector.pullAllTelegrammsLeft(Globals.PullTeleInTime);
                                // Clearing funktionOK is what ends this do-while after a
                                // successful send.
                                funktionOK = false;
                            }
                            else
                            {
                                // A non-empty error text, made of the resource message and a
                                // readable dump of the telegram, is what triggers the retry dialog
                                // below.
                                SendTelegramErrorMelded = Informessages.VABUSTELESENDENNOTOK + System.Environment.NewLine + GlobalHelpers.erstelleLesbareAusgabeEinesTelegramArraysFürFehlermeldung(TeleResetAllDevices, Globals.TelegrammSendeArt.gesendet);
                            }

                            // The dialog is offered only while Retrys is at most initMaxRetry.
                            // Beyond that, no dialog is shown and the do-while is steered by
                            // funktionOK alone.
                            if (!String.IsNullOrEmpty(SendTelegramErrorMelded) && Retrys <= initMaxRetry)
                            {
                                showInfoFehlerDecisionMeldungRepeat(ref Retrys, ref funktionOK, ref worker, "FPM ", ref SendTelegramErrorMelded, Informessages.VABUSRCREAD6, null);
                                this._BusConnector.pullAllTelegrammsLeft(Globals.PullTeleInTime);
                            }
                        } while (funktionOK);

                        // Bus defintiv leerpullen
                        this._BusConnector.pullAllTelegrammsLeft(Globals.PullTeleInTimeMax);
                    }
                }
                catch (Exception ex)
                {
                    // Any exception in the reset rounds returns -1 at once, before the firmware
                    // file is touched.
                    return result = -1;
                }

                #region auslesen aus Datei

                // Progress bar Infos zusammenbauen
                this.RCSpeicherzellenAuslesen_PGB_Info.Überschrift = Informessages.VABUSProgressbarÜberschriftFPMUpdate;
                this.RCSpeicherzellenAuslesen_PGB_Info.TextZeile1 = Informessages.VABUSLeseFirmwareDatei;
                this.RCSpeicherzellenAuslesen_PGB_Info.BarText = "";
                this.RCSpeicherzellenAuslesen_PGB_Info.Progress = 4;
                // Progress starts at 4 before reading the file; the init phase adds to this value.
                worker.ReportProgress(Convert.ToInt32(RCSpeicherzellenAuslesen_PGB_Info.Progress), RCSpeicherzellenAuslesen_PGB_Info);

                // The buffer is sized exactly to the declared length in FirmwareUpdateInfo[8],
                // independent of the real file size.
                byte[] Firmware_Bytearray = new byte[FirmwareUpdateInfo[8]];

                try
                {
                    using (FileStream fsFirmwareFile = File.OpenRead(Dateipfad))
                    {
                        LoggingHandler.Instance.WriteToLog(new Log("{" + fsFirmwareFile.Name + "},FileStream geöffnet", Globals.TypeMessageBox.Info), Globals.LogLevel.Info);

                        for (int i = 0; i < FirmwareUpdateInfo[8]; i++)
                        {
                            // ReadByte returns -1 at end of stream, and the cast (unchecked by
                            // default) stores that as 255. A file shorter than the declared length
                            // therefore ends up with a tail of 255 bytes instead of an error.
                            Firmware_Bytearray[i] = (byte)fsFirmwareFile.ReadByte();
                        }

                        // After the declared length no further byte may exist. For example, a
                        // declared length of 250 and a 251-byte file returns -4.
                        if (fsFirmwareFile.ReadByte() != -1)
                        {
                            fsFirmwareFile.Close();
                            return result = -4; // die Datei hat mehr Daten als gedacht...
                        }

                        fsFirmwareFile.Close();
                        LoggingHandler.Instance.WriteToLog(new Log("{" + fsFirmwareFile.Name + "},FileStream geschlossen", Globals.TypeMessageBox.Info), Globals.LogLevel.Info);
                    };
                }
                catch (Exception ex)
                {
                    // Exceptions while opening or reading, such as a missing file or no access,
                    // show a message, log END and return -6.
                    showInfoMeldung(ref worker, "FPM - ", ex.Message, Globals.TypeMessageBox.Error);
                    LoggingHandler.Instance.WriteToLog(new Log(ZalnoZo.Data.Globals.END, MethodBase.GetCurrentMethod(), Globals.TypeMessageBox.Info, endAfterFinisch), Globals.LogLevel.Info);
                    return result = -6; // es konnte nicht gelesen werden..
                }

                #endregion auslesen aus Datei

                // One pass of this loop is init telegram, data broadcast and answer check. It
                // repeats only when the individual check fails and the user chooses to retry;
                // every other outcome clears doWhilebool or returns.
                bool doWhilebool = true;
                do
                {
                    #region SendeDateienVorbereitungBytearray

                    // Init telegram of eleven bytes: 207, 97, the PC address, then
                    // FirmwareUpdateInfo[0] to [7], each cast to byte, so only its low eight bits
                    // are kept.
                    byte[] FirmwareUpdateInitByteArray = new byte[] {
                        207
                        ,97
                        ,(byte)(this._BusConnector.PCAddress) // PCAdresse
                        ,(byte)FirmwareUpdateInfo[0]
                        ,(byte)FirmwareUpdateInfo[1]
                        ,(byte)FirmwareUpdateInfo[2]
                        ,(byte)FirmwareUpdateInfo[3]
                        ,(byte)FirmwareUpdateInfo[4]
                        ,(byte)FirmwareUpdateInfo[5]
                        ,(byte)FirmwareUpdateInfo[6]
                        ,(byte)FirmwareUpdateInfo[7]
                    };

                    #endregion SendeDateienVorbereitungBytearray

                    #region Initialisierungstelegramm an alle FPM

                    // Initialisierungstelegramm an alle Geräte
                    this.RCSpeicherzellenAuslesen_PGB_Info.Überschrift = Informessages.VABUSProgressbarÜberschriftFPMUpdate;
                    this.RCSpeicherzellenAuslesen_PGB_Info.TextZeile1 = Informessages.VABUSLeseFirmwareDateiSendeInitTele;
                    this.RCSpeicherzellenAuslesen_PGB_Info.BarText = "";
                    // Adds 5 to whatever the previous step left; on the first pass 4 becomes 9.
                    this.RCSpeicherzellenAuslesen_PGB_Info.Progress = this.RCSpeicherzellenAuslesen_PGB_Info.Progress + 5;
                    worker.ReportProgress(Convert.ToInt32(RCSpeicherzellenAuslesen_PGB_Info.Progress), RCSpeicherzellenAuslesen_PGB_Info);

                    LoggingHandler.Instance.WriteToLog(new Log("Initialisiere alle FPM für Firmwareupdate durch Initialtelegramm", Globals.TypeMessageBox.Info), Globals.LogLevel.Info);

                    // Fresh retry state for the init phase. adress is only used by the data phase
                    // that follows.
                    Retrys = 0;
                    funktionOK = true;
                    SendTelegramErrorMelded = "";
                    long adress = 0;

                    try
                    {
                        do
                        {
                            SendTelegramErrorMelded = "";
                            SendTelegramReturn sendTeleReturn = new SendTelegramReturn();

                            sendTeleReturn = this._BusConnector.SendTelegram(FirmwareUpdateInitByteArray);
                            if (sendTeleReturn.Status == 6 || sendTeleReturn.Status == 0)
                            {
                                //einen aus der vielzahl an rückmeldungen abholen und gut.. aber keine prüfung auf adressen. doof
                                // somit den Bus leeren aller verbleibenden telegramme
                                this._BusConnector.pullAllTelegrammsLeft(Globals.PullTeleInTime);
                                funktionOK = false;
                            }
                            else
                            {
                                SendTelegramErrorMelded = Informessages.VABUSTELESENDENNOTOK + System.Environment.NewLine + GlobalHelpers.erstelleLesbareAusgabeEinesTelegramArraysFürFehlermeldung(FirmwareUpdateInitByteArray, Globals.TelegrammSendeArt.gesendet);
                            }
                            if (!String.IsNullOrEmpty(SendTelegramErrorMelded) && Retrys <= initMaxRetry)
                            {
                                showInfoFehlerDecisionMeldungRepeat(ref Retrys, ref funktionOK, ref worker, "FPM ", ref SendTelegramErrorMelded, Informessages.VABUSRCREAD6, null);
                                this._BusConnector.pullAllTelegrammsLeft(Globals.PullTeleInTime);
                            }
                        } while (funktionOK);

                        // Bus defintiv leerpullen
                        this._BusConnector.pullAllTelegrammsLeft(Globals.PullTeleInTimeMax);
                    }
                    catch (Exception ex)
                    {
                        // An exception while sending the init telegram returns -2.
                        return result = -2;
                    }

                    #endregion Initialisierungstelegramm an alle FPM

                    #region Formwaredaten an alle FPMs senden

                    bool cancelWhileAll = false;
                    this.RCSpeicherzellenAuslesen_PGB_Info.Überschrift = Informessages.VABUSProgressbarÜberschriftFPMUpdate;
                    this.RCSpeicherzellenAuslesen_PGB_Info.TextZeile1 = Informessages.VABUSLeseFirmwareDateiSendeDaten;
                    this.RCSpeicherzellenAuslesen_PGB_Info.TextZeile2 = Informessages.VABUSLeseFirmwareDateiSendeDatenZeile2;
                    this.RCSpeicherzellenAuslesen_PGB_Info.BarText = Informessages.VABUSLeseFirmwareDateiBarText;
                    double percentageTeil1 = this.RCSpeicherzellenAuslesen_PGB_Info.Progress;

                    LoggingHandler.Instance.WriteToLog(new Log("Sende Firmwaredaten per Braodcast an alle Telegramme", Globals.TypeMessageBox.Info), Globals.LogLevel.Info);

                    // adress is the offset of the next chunk's first byte. It only advances after
                    // that chunk was sent with status 6 or 0.
                    adress = 0;

                    try
                    {
                        // The for loop has no increment of its own. i is left by the chunk loop
                        // below, and the loop ends once that value reaches the firmware length.
                        for (long i = adress; i < (FirmwareUpdateInfo[8]);)
                        {
                            this.RCSpeicherzellenAuslesen_PGB_Info.BarText = Informessages.VABUSLeseFirmwareDateiBarText + " " + i + " " + ZalnoZo.Resources.Informessages.VABUSInfoTeilstringVon + " " + FirmwareUpdateInfo[8];
                            // Percentage of bytes sent so far, computed by
                            // ProgressbarPercentageRechner from 0, the total length and the
                            // current offset.
                            this.RCSpeicherzellenAuslesen_PGB_Info.Progress = GlobalHelpers.ProgressbarPercentageRechner(0, (long)FirmwareUpdateInfo[8], i);
                            worker.ReportProgress(Convert.ToInt32(RCSpeicherzellenAuslesen_PGB_Info.Progress), RCSpeicherzellenAuslesen_PGB_Info);

                            do
                            {
                                // Setting i back to adress on every attempt makes a retried chunk
                                // start again from the same offset instead of the next one.
                                i = adress; //im fehlerfall, einen Schritt zurück gehen
                                SendTelegramErrorMelded = "";
                                // Data telegram header 207, 98 and the PC address, followed by up
                                // to 100 firmware bytes.
                                byte[] FirmwareUpdateBP1 = {
                                207
                                ,98
                                ,(byte)(this._BusConnector.PCAddress) // PCAdresse
                            };
                                byte[] FirmwareData = new byte[100];

                                // Trace with length 250: the chunks copy bytes 0–99, 100–199 and
                                // 200–249. In the third, k = 50 finds i = 250, so the array is cut
                                // and k is set to 100 to stop; i ends at 251 and the outer loop
                                // stops. With a length of exactly 200, the second chunk fills all
                                // 100 bytes and no cut happens.
                                for (int k = 0; k <= 99; k++)
                                {
                                    if (i >= FirmwareUpdateInfo[8])
                                    {
                                        FirmwareData[k] = 255;
                                        // k - 1 is the index of the last firmware byte copied into
                                        // this chunk, so the cut keeps indices 0 to k - 1.
                                        FirmwareData = GlobalHelpers.getPartofByteArray(FirmwareData, 0, (k - 1));
                                        k = 100;
                                    }
                                    else
                                    {
                                        FirmwareData[k] = Firmware_Bytearray[i];
                                    }

                                    i++;
                                }

                                if (cancelWhileAll)
                                {
                                    funktionOK = false;
                                    adress = i;
                                }
                                else
                                {
                                    // Header and chunk are joined into one telegram of at most 103
                                    // bytes.
                                    FirmwareUpdateBP1 = FirmwareUpdateBP1.Concat(FirmwareData).ToArray();
                                    SendTelegramReturn sendTeleReturn = this._BusConnector.SendTelegram(FirmwareUpdateBP1);
                                    if (sendTeleReturn.Status == 6 || sendTeleReturn.Status == 0)
                                    {
                                        //einen aus der vielzahl an rückmeldungen abholen und gut.. aber keine prüfung auf adressen. doof
                                        // somit den Bus leeren aller verbleibenden telegramme
                                        this._BusConnector.pullAllTelegrammsLeft(Globals.PullTeleInTime);
                                        funktionOK = false;
                                        // Moves the next chunk's start past this one and reports
                                        // progress at the new offset.
                                        adress = i;
                                        this.RCSpeicherzellenAuslesen_PGB_Info.Progress = GlobalHelpers.ProgressbarPercentageRechner(0, (long)FirmwareUpdateInfo[8], i);
                                        worker.ReportProgress(Convert.ToInt32(RCSpeicherzellenAuslesen_PGB_Info.Progress), RCSpeicherzellenAuslesen_PGB_Info);
                                    }
                                    else
                                    {
                                        SendTelegramErrorMelded = Informessages.VABUSTELESENDENNOTOK + System.Environment.NewLine + GlobalHelpers.erstelleLesbareAusgabeEinesTelegramArraysFürFehlermeldung(FirmwareUpdateBP1, Globals.TelegrammSendeArt.gesendet);
                                    }

                                    // Retrys is not reset per chunk, so the initMaxRetry limit
                                    // applies to the failures of all chunks together, counted on
                                    // from the init phase.
                                    if (!String.IsNullOrEmpty(SendTelegramErrorMelded) && Retrys <= initMaxRetry)
                                    {
                                        showInfoFehlerDecisionMeldungRepeat(ref Retrys, ref funktionOK, ref worker, "FPM ", ref SendTelegramErrorMelded, Informessages.VABUSRCREAD6, null);
                                        this._BusConnector.pullAllTelegrammsLeft(Globals.PullTeleInTime);
                                    }
                                }
                            } while (funktionOK);

                            // Bus defintiv leerpullen
                            this._BusConnector.pullAllTelegrammsLeft(Globals.PullTeleInTimeMax);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any exception during the data broadcast returns -1.
                        return result = -1;
                    }

                    #endregion Formwaredaten an alle FPMs senden

                    #region Aufuf Response alle FPMs

                    // iS counts matching answers; iSall records that the count reached
                    // FPMAnzahlConnected.
                    bool iSall = false;
                    uint iS = 0;

                    /*jeder FPM antwortet auf den befehl, das muss eingesammelt werden. Hier ersteinmal nur ein paar Empfangsversuche*/

                    LoggingHandler.Instance.WriteToLog(new Log("Bus nach Antworten aller FPM abfragen.", Globals.TypeMessageBox.Info), Globals.LogLevel.Info);

                    this.RCSpeicherzellenAuslesen_PGB_Info.Überschrift = Informessages.VABUSProgressbarÜberschriftFPMUpdate;
                    this.RCSpeicherzellenAuslesen_PGB_Info.TextZeile1 = Informessages.VABUSFPMUPDATEFPMRückmeldungNachUpdate;
                    this.RCSpeicherzellenAuslesen_PGB_Info.BarText = "";
                    this.RCSpeicherzellenAuslesen_PGB_Info.Progress = 0;

                    worker.ReportProgress(Convert.ToInt32(RCSpeicherzellenAuslesen_PGB_Info.Progress), RCSpeicherzellenAuslesen_PGB_Info);

                    uint waittimeMAX = 200;
                    // Up to 201 receive attempts (j from 0 to 200), each calling
                    // WaitForReceive(400); progress shows j out of 200.
                    for (uint j = 0; j <= waittimeMAX; j++)
                    {
                        this.RCSpeicherzellenAuslesen_PGB_Info.Progress = GlobalHelpers.ProgressbarPercentageRechner(0, (int)(waittimeMAX), (int)(j));
                        worker.ReportProgress(Convert.ToInt32(RCSpeicherzellenAuslesen_PGB_Info.Progress), RCSpeicherzellenAuslesen_PGB_Info);

                        this.BusConnector.AXBusObject.ReadyForReceive = true;
                        this.BusConnector.AXBusObject.WaitForReceive(400);
                        // Reads the first four bytes of the received telegram, each masked to
                        // 0..255, together with the receive status used in the check below.
                        int DeviceVABUSFPMAdresse = this.BusConnector.AXBusObject.get_ReceivedTeleBytes((short)0) & 0xFF;
                        int FPMFunktion = this.BusConnector.AXBusObject.get_ReceivedTeleBytes((short)1) & 0xFF;
                        int FPMAdresse = this.BusConnector.AXBusObject.get_ReceivedTeleBytes((short)2) & 0xFF;
                        int ReceivedBytes = this.BusConnector.AXBusObject.get_ReceivedTeleBytes((short)3) & 0xFF;
                        short RCRead = this.BusConnector.AXBusObject.ReceivedTeleStatus;

                        string SerialMonitorInfo = "VaBus Informationen FPM-Update, suche D1: Zähler:" + j; SerialMonitorInfo += " PCAdresse: {" + DeviceVABUSFPMAdresse + "} "; SerialMonitorInfo += " Funktion: {" + FPMFunktion + "} "; SerialMonitorInfo += " Senderadresse: {" + FPMAdresse + "} "; SerialMonitorInfo += " Anzahl Infobytes: {" + ReceivedBytes + "} "; SerialMonitorInfo += " Empfangsstatus: {" + RCRead + "} ";
                        LoggingHandler.Instance.WriteToLog(new Log(SerialMonitorInfo, Globals.TypeMessageBox.Info), Globals.LogLevel.Info);
                        // An answer counts when the status is 6, byte 0 is the PC address, byte 1
                        // is 0x1D, byte 2 lies in 0xC0–0xCF and byte 3 is nonzero. Answers are
                        // counted without tracking which sender they came from.
                        if (RCRead == 6 && DeviceVABUSFPMAdresse == (this._BusConnector.PCAddress) && FPMFunktion == 0x1D && (FPMAdresse & 0xF0) == 0xC0 && ReceivedBytes != 0)
                        {//0xC0 definiert den idenitifkations Antwort des FPM an den PC
                            LoggingHandler.Instance.WriteToLog(new Log("FPM-Antwort erhalten", Globals.TypeMessageBox.Info), Globals.LogLevel.Info);
                            iS++;
                            // The count is compared after the increment, so a connected count of 0
                            // never matches and all 201 attempts run. Setting j past 200 ends the
                            // for loop after this pass.
                            if (iS == (GeräteAccessNodeController.Instance.FPMAnzahlConnected))
                            {
                                LoggingHandler.Instance.WriteToLog(new Log("Alle FPM haben geantwortet. FPM soweit OK", Globals.TypeMessageBox.Info), Globals.LogLevel.Info);
                                j = (uint)(waittimeMAX + 1); // die while schleife abbrechen
                                iSall = true;
                            }
                        }
                        else
                        {
                            if (RCRead == 6)
                            {
                                LoggingHandler.Instance.WriteToLog(new Log("Telegramm empfangen. Keine Antwort eines FPM", Globals.TypeMessageBox.Info), Globals.LogLevel.Info);
                            }
                        }
                    }

                    // Becomes true if any FPM-enabled door fails the individual check.
                    bool EinzelPrüfungRechtSInfo = false;

                    if (iSall == true)
                    {
                        doWhilebool = false;
                        result = 0;
                    }
                    else
                    {
                        LoggingHandler.Instance.WriteToLog(new Log("Boradcastprüfung war nicht OK. FPM Einzelprüfung wird eingeleitet", Globals.TypeMessageBox.Info), Globals.LogLevel.Info);
                        // Doors come from the temp XML project data. Each door's Number is
                        // converted to int and reduced by one to give the FPMGeräte value, e.g.
                        // door "3" becomes (FPMGeräte)2. Each check runs without forcing config
                        // mode and without ending the worker; its exceptions are not caught here
                        // and leave this method.
                        TürModel[] FPMExpandeTüren = XMLProjectdataManager.Instance.ladeTüren(Globals.XMLTypes.tempXML);

                        foreach (TürModel T in FPMExpandeTüren)
                        {
                            if (T.IsFPMEnabled &&
                                this.holeUndCheckeFPMIdentifikationUndFirmware(worker, e, (Globals.FPMGeräte)(Convert.ToInt32(T.Number) - 1), FirmwareUpdateInfiFileInfos, false, false) == false)
                            { EinzelPrüfungRechtSInfo = true; }
                        }

                        // With Yes, doWhilebool stays true and result is -4, so the outer loop
                        // repeats from the init telegram. With No, -4 is returned at once,
                        // skipping the final reset.
                        if (EinzelPrüfungRechtSInfo)
                        {
                            doWhilebool = true;

                            //prüfen, ob es gewünscht ist.
                            System.Windows.Forms.DialogResult decision = showInfoDecisionMeldung(ref worker, "FPM - ", Informessages.VABUSUpdateRetryInfo, Globals.TypeMessageBox.Info);
                            if (decision.Equals(System.Windows.Forms.DialogResult.Yes))
                            {
                                result = -4; //einen retry im updatevorgang erzwingen.
                                LoggingHandler.Instance.WriteToLog(new Log("EINZELPRÜFUNG FPM fehlgeschlagen. Gesamter Updatevorgang wird wiederholt", Globals.TypeMessageBox.Info), Globals.LogLevel.Info);
                            }
                            else
                            {
                                result = -4;
                                LoggingHandler.Instance.WriteToLog(new Log("EINZELPRÜFUNG FPM fehlgeschlagen. Gesamter Updatevorgang wird nicht wieder holt -> Benutzer abbruch", Globals.TypeMessageBox.Info), Globals.LogLevel.Info);
                                return result;
                            }
                        }
                        else
                        {
                            // Reached when every check passed, including when no door has FPM
                            // enabled and the foreach sets nothing.
                            doWhilebool = false;
                            result = 0;
                        }
                    }

                    // The reset and sign-on check run only when the outer loop is about to end
                    // with result 0.
                    if (!doWhilebool)
                    {
                        #region Reset aller FPM im config Modus

                        // Up to three reset attempts. ausConfigBenendenModusSetzen() is evaluated
                        // again as an argument on each attempt, before sendeResetBefehlAnGerät
                        // runs, and the third failure returns -5.
                        int MaxRetrys = 3;
                        int retrys = 0;
                        bool repeatsend = true;
                        do
                        {
                            if (this._BusConnector.sendeResetBefehlAnGerät(207, this._BusConnector.ausConfigBenendenModusSetzen(), false, worker) == false)
                            {
                                retrys++;

                                if (retrys >= MaxRetrys)
                                {
                                    return result = -5; //-> keine FPM antworten. Aber da globaler Reset -> keine Kontrolle über dessen Erfolg
                                }
                            }
                            else
                            {
                                repeatsend = false;
                            }
                        } while (repeatsend);

                        #endregion Reset aller FPM im config Modus

                        #region Prüfung auf RC Response (0x29) aller FPMs

                        // Counts sign-on telegrams after the reset, like the first answer loop but
                        // with 201 attempts of WaitForReceive(200).
                        int successsfulFPMAnmeldungenAufEC = 0;
                        bool isFPMAllCommunication = false;
                        LoggingHandler.Instance.WriteToLog(new Log("Bus nach Antworttelegramm der FPM nach dem Reset der FPM abfragen.", Globals.TypeMessageBox.Info), Globals.LogLevel.Info);

                        #region Progressbar für Waiting

                        this.RCSpeicherzellenAuslesen_PGB_Info.Überschrift = Informessages.VABUSProgressbarÜberschriftFPMUpdate;
                        this.RCSpeicherzellenAuslesen_PGB_Info.TextZeile1 = Informessages.VABUSFPMUPDATEFPMResetRückmeldungNachUpdate;
                        this.RCSpeicherzellenAuslesen_PGB_Info.BarText = "";
                        this.RCSpeicherzellenAuslesen_PGB_Info.Progress = 0;

                        #endregion Progressbar für Waiting

                        waittimeMAX = 200;
                        for (uint j = 0; j <= waittimeMAX; j++)
                        {
                            #region Progressbar für Waiting

                            this.RCSpeicherzellenAuslesen_PGB_Info.Progress = GlobalHelpers.ProgressbarPercentageRechner(0, (int)(waittimeMAX), (int)(j));
                            worker.ReportProgress(Convert.ToInt32(RCSpeicherzellenAuslesen_PGB_Info.Progress), RCSpeicherzellenAuslesen_PGB_Info);

                            #endregion Progressbar für Waiting

                            this.BusConnector.AXBusObject.ReadyForReceive = true;
                            this.BusConnector.AXBusObject.WaitForReceive(200);

                            // Byte 0 is masked to its high nibble, and bytes 1 and 2 are taken
                            // unmasked; the log labels them sender, function and receiver.
                            int CheckByteCheckByte = this.BusConnector.AXBusObject.get_ReceivedTeleBytes((short)0) & 0xF0;
                            int PCADRESSEFPMAN = this.BusConnector.AXBusObject.get_ReceivedTeleBytes((short)1);
                            int Destination = this.BusConnector.AXBusObject.get_ReceivedTeleBytes((short)2);
                            short RCRead = this.BusConnector.AXBusObject.ReceivedTeleStatus;

                            string SerialMonitorInfo = "VaBus Informationen FPM-Update, suche 0x10: Zähler:" + j; SerialMonitorInfo += " Senderadresse: {" + CheckByteCheckByte + "} "; SerialMonitorInfo += " Funktion: {" + PCADRESSEFPMAN + "} "; SerialMonitorInfo += " Empfänger: {" + Destination + "} "; SerialMonitorInfo += " Empfangsstatus: {" + RCRead + "} ";

                            LoggingHandler.Instance.WriteToLog(new Log(SerialMonitorInfo, Globals.TypeMessageBox.Info), Globals.LogLevel.Info);

                            // A sign-on counts when the status is 6, byte 1 is 16 (0x10), byte 2
                            // is 64 and the high nibble of byte 0 is 192 (0xC0). As before,
                            // telegrams are counted, not matched per sender.
                            if (RCRead == 6 && Destination == 64 && PCADRESSEFPMAN == 16 && CheckByteCheckByte == 192)
                            { //0x10 definiert den idenitifkations Antwort des FPM nach dem Reset
                                LoggingHandler.Instance.WriteToLog(new Log("FPM-Anmeldung nach Reset auf Bus gefunden", Globals.TypeMessageBox.Info), Globals.LogLevel.Info);
                                successsfulFPMAnmeldungenAufEC++;

                                if (successsfulFPMAnmeldungenAufEC == (GeräteAccessNodeController.Instance.FPMAnzahlConnected))
                                {
                                    LoggingHandler.Instance.WriteToLog(new Log("Alle FPM haben Anmeldung am EC druchgeführt. FPM soweit OK", Globals.TypeMessageBox.Info), Globals.LogLevel.Info);
                                    j = (uint)(waittimeMAX + 1); // die while schleife abbrechen
                                    isFPMAllCommunication = true;
                                }
                            }
                            else
                            {
                                if (RCRead == 6)
                                {
                                    LoggingHandler.Instance.WriteToLog(new Log("Telegramm empfangen. Kein Identifikation eines FPM zum EC", Globals.TypeMessageBox.Info), Globals.LogLevel.Info);
                                }
                            }
                        }

                        // Missing sign-ons only produce an info message. result is still set to 0
                        // below, and the outer loop ends because doWhilebool is false.
                        if (!isFPMAllCommunication)
                        {
                            showInfoMeldung(ref worker, "FPM - ", Informessages.VABUSFPMUPDATEKeineFPMAnmledung, Globals.TypeMessageBox.Info);
                        }

                        result = 0;

                        #endregion Prüfung auf RC Response (0x29) aller FPMs
                    }

                    #endregion Aufuf Response alle FPMs
                } while (doWhilebool);
            }
            else
            {
                // Config mode could not be entered, so no telegram was sent and no file was read.
                result = -3; // Config Mode im Bus konte nicht erstellt werden..
            }

            LoggingHandler.Instance.WriteToLog(new Log(ZalnoZo.Data.Globals.END, MethodBase.GetCurrentMethod(), Globals.TypeMessageBox.Info, endAfterFinisch), Globals.LogLevel.Info);
            return result;
        }

        /// <summary>
        /// Returns true only when the FPM at the address from getFPMAdress replies with text whose
        /// first 12 characters match the expected text. A wrong reply returns false without retry;
        /// only a failed exchange (ReceiveStatus other than 0) leads to the retry dialog.
        /// </summary>
        public bool holeUndCheckeFPMIdentifikationUndFirmware(BackgroundWorker worker, DoWorkEventArgs e, Globals.FPMGeräte fpmGerät, string[] FirmwareUpdateInfiFileInfos, bool setExplicitintoConfMode, bool endAfterFinisch)
        {
            LoggingHandler.Instance.WriteToLog(new Log(ZalnoZo.Data.Globals.START, MethodBase.GetCurrentMethod(), Globals.TypeMessageBox.Info, endAfterFinisch), Globals.LogLevel.Info);

            int FPMVABUSAdresse = GlobalHelpers.getFPMAdress(fpmGerät);
            bool erfolgreicherRC = false;

            #region Progressbar Initialisierung

            // Replaces the shared progress object with a new one whose QuitProgress command
            // cancels the worker. When called from updateFPMFirmware, later progress there goes to
            // this new object, and that method sets its headings again in each following phase.
            this.RCSpeicherzellenAuslesen_PGB_Info = new CustomTransferModelFürProgessbarInfos();
            this.RCSpeicherzellenAuslesen_PGB_Info.BarText = "";
            this.RCSpeicherzellenAuslesen_PGB_Info.QuitProgress = new CommandViewModel("Ende", new RelayCommand((param) => { this.cancelBGWorker(worker, e, _BusConnector); }));

            #endregion Progressbar Initialisierung

            // With setExplicitintoConfMode, failing to enter config mode returns false at once.
            // Without it, the bus stays in whatever mode the caller left it, as updateFPMFirmware
            // does after its own switch.
            if ((setExplicitintoConfMode) && (!this._BusConnector.inConfigModusSetzen(false)))
            {
                erfolgreicherRC = false;

                LoggingHandler.Instance.WriteToLog(new Log(ZalnoZo.Data.Globals.END, MethodBase.GetCurrentMethod(), Globals.TypeMessageBox.Info, endAfterFinisch), Globals.LogLevel.Info);
                return erfolgreicherRC;
            }
            try
            {
                int Adress = FPMVABUSAdresse;
                this.RCSpeicherzellenAuslesen_PGB_Info.BarText = Informessages.ADRESSE + ": " + GlobalHelpers.DecToHex(Adress);
                worker.ReportProgress(Convert.ToInt32(RCSpeicherzellenAuslesen_PGB_Info.Progress), RCSpeicherzellenAuslesen_PGB_Info);

                int Retrys = 0;
                bool funktionOK = true;
                string SendTelegramErrorMelded = "";
                do
                {
                    SendTelegramErrorMelded = "";
                    SendTelegramReturn sendTeleReturn = new SendTelegramReturn();

                    // Identification request: target FPM address, 2, PC address, 2.
                    byte[] SendByteIdentifikationsTelegramm = new byte[4] { (byte)Adress, 2, (byte)(this._BusConnector.PCAddress), 2 };
                    SendAndReceiveReturn tempResult_ = this._BusConnector.SendAndWaitForReceive(SendByteIdentifikationsTelegramm, Globals.ErmittleIdentifikationFPM);
                    // Expected version text from FirmwareUpdateInfiFileInfos[3]: its right two
                    // characters, then Mid(…, 2, 2), then its left two, in that order.
                    string CompareString = GlobalHelpers.Right(FirmwareUpdateInfiFileInfos[3], 2) + GlobalHelpers.Mid(FirmwareUpdateInfiFileInfos[3], 2, 2) + GlobalHelpers.Left(FirmwareUpdateInfiFileInfos[3], 2);

                    //erster Teil der Antwortbytearray, herleitung mit DEC-Werten anstatt HEX, letztere machen ärger.
                    CompareString = (char)(this._BusConnector.PCAddress) + "" + (char)(0x10) + "" + (char)Adress + CompareString + "FPM";
                    if (tempResult_.ReceiveStatus == 0)
                    {
                        // Only the first 12 characters of the reply text are compared; anything
                        // after them is ignored.
                        if (GlobalHelpers.Left(GlobalHelpers.ByteArrayToString(tempResult_.ReceiveTelebytes), 12).Equals(CompareString))
                        {
                            LoggingHandler.Instance.WriteToLog(new Log("FPM hat mit aktuellen Daten geanwortet -> OK", Globals.TypeMessageBox.Info), Globals.LogLevel.Info);
                            this._BusConnector.pullAllTelegrammsLeft(Globals.PullTeleInTime);
                            funktionOK = false; // für while-schleife
                            erfolgreicherRC = true;
                        }
                        else
                        {
                            // A mismatching reply ends the loop with false and is only logged; no
                            // dialog is shown.
                            funktionOK = false;
                            erfolgreicherRC = false;
                            LoggingHandler.Instance.WriteToLog(new Log("FPM hat nicht mit aktuellen Daten geantwortet. -> " + GlobalHelpers.erstelleLesbareAusgabeEinesTelegramArraysFürFehlermeldung(tempResult_.ReceiveTelebytes, Globals.TelegrammSendeArt.empfangen), Globals.TypeMessageBox.Info), Globals.LogLevel.Info);
                        }
                    }
                    else
                    {
                        SendTelegramErrorMelded = Informessages.VABUSTELESENDENNOTOK + System.Environment.NewLine + GlobalHelpers.erstelleLesbareAusgabeEinesTelegramArraysFürFehlermeldung(SendByteIdentifikationsTelegramm, Globals.TelegrammSendeArt.gesendet);
                    }

                    if (!String.IsNullOrEmpty(SendTelegramErrorMelded) && Retrys <= initMaxRetry)
                    {
                        showInfoFehlerDecisionMeldungRepeat(ref Retrys, ref funktionOK, ref worker, "FPM ", ref SendTelegramErrorMelded, Informessages.VABUSRCREAD6, null);
                        this._BusConnector.pullAllTelegrammsLeft(Globals.PullTeleInTime);
                    }
                } while (funktionOK);

                // Bus defintiv leerpullen
                this._BusConnector.pullAllTelegrammsLeft(Globals.PullTeleInTimeMax);

                // Ends the worker only on request; updateFPMFirmware passes false, so its worker
                // keeps running.
                if (endAfterFinisch)
                {
                    beendeBGWorkerEinheitlichundSicherOhneDisconnect(ref worker);
                }
            }
            catch (Exception ex)
            {
                // Exceptions go back to the caller. From updateFPMFirmware the call sits outside
                // any try, so they propagate out of the update too.
                throw ex;
            }

            LoggingHandler.Instance.WriteToLog(new Log(ZalnoZo.Data.Globals.END, MethodBase.GetCurrentMethod(), Globals.TypeMessageBox.Info, endAfterFinisch), Globals.LogLevel.Info);

            return erfolgreicherRC;
        }

        /// <summary>
        /// Diese Methode schreibt das FPM-SecurityLevel für alle verbundenen FPM. (Broadcast-Telegramm)
        /// </summary>
        /// <param name="securityLevel">Definiert das FPM-Security-Level</param>
        public bool WriteFPMSecurityLevel(int securityLevel)
        {
            // Levels 0 to 6 each map to one byte. Level 3 and any other value, e.g. 7 or -1, give
            // 0x48. The starting value 0x30 is always overwritten, because default covers every
            // remaining case.
            byte b = 0x30;
            switch (securityLevel)
            {
                case 0: { b = 0x3F; break; }
                case 1: { b = 0x42; break; }
                case 2: { b = 0x45; break; }
                case 4: { b = 0x4B; break; }
                case 5: { b = 0x4E; break; }
                case 6: { b = 0x51; break; }
                case 3:
                default: { b = 0x48; break; }
            }

            // Ten-byte broadcast write telegram. The ninth byte later carries the level byte and
            // the tenth stays 0.
            byte[] aTelegram = {
                /* Byte  1 */  207                        // 207 = CF = Broadcast    (207 (Global alle Geräte im KS), 208 (Türadapter), 48 (Türmodule))
                /* Byte  2 */  ,96                         // 96 = 60                 Vorgabe VaBus
                /* Byte  3 */  ,240                        // Daten immer von "F0"    Vorgabe VaBus
                /* Byte  4 */  ,1                          // Ziel Sicherheitssystem = 1
                /* Byte  5 */  ,30                         // 30 = 1E = FPM           Vorgabe VaBus  (Ziel FPM / Reader)
                /* Byte  6 */  ,14                         // 14 = OE = Sicherheit    Vorgabe VaBus  (AT / PCIM / SPI / ... = 15)
                /* Byte  7 */  ,30                         // 30 = 1E = FPM           Vorgabe VaBus  (1E=FPM  / 0A=DEMO /16=Codeschalter)
                /* Byte  8 */  ,11                         // 11 = 0B = Schreibbefehl Vorgabe VaBus

                /* Byte  9 */  ,0                          // im diesem Fallwert für das Sicherheits-Level
                /* Byte 10 */  ,0
            };

            // Index 8 is the byte commented as Byte 9.
            aTelegram[8] = b;

            LoggingHandler.Instance.WriteToLog(new Log(String.Format("Schreibe FPM-Security-Level ({0}) in die verbundenen FPMs.", securityLevel), Globals.TypeMessageBox.Info), Globals.LogLevel.Info);
            // Only the send status is checked here; no reply from the FPMs is read.
            SendTelegramReturn tempResult = this._BusConnector.SendTelegram(aTelegram, Globals.ErmittleIdentifikationFPM);
            // Any status up to 61442 counts as success. A higher one logs a warning and returns
            // false.
            if (tempResult.Status <= 61442)
            {
                return true;
            }
            else
            {
                LoggingHandler.Instance.WriteToLog(new Log("Das Telegramm zum Setzen des Security-Levels konnte nicht auf den Bus gesendet werden.", Globals.TypeMessageBox.Error), Globals.LogLevel.Warining);
                return false;
            }
        }
    }
}
