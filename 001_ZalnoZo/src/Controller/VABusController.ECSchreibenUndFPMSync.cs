/*
 * Writes a file's bytes to a bus device in 16-byte telegrams, rebuilds the EC data file and writes
 * it to device 64, and synchronises the FPM units of all doors. Progress and results go through a
 * BackgroundWorker. ProgrammierenGeräte switches the device into config mode before each telegram,
 * checks each reply and resets to address 255 when it finishes or fails. schreibeECPriv and
 * syncAllFPMPriv return a result that callers must check. All three share _BusConnector, the
 * progress info object, the image flags in XMLProjectdataManager and the flags
 * isResetOfDeviceNeededAfterProblem and ProcessWithNextBusOperation.
 */
#region Usings

using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

using ZalnoZo.Data;
using ZalnoZo.DataAccess;
using ZalnoZo.Helpers;
using ZalnoZo.Helpers.Datatypes;
using ZalnoZo.Model.Allgemein;
using ZalnoZo.Model.Zutrittskontrolle.FMP;
using ZalnoZo.Resources;
using ZalnoZo.ViewModel.Zutrittskontrolle;

#endregion

namespace ZalnoZo.Controller
{
    public partial class VABusController : MainModelNotificationClass
    {
        #region Methoden

        /// <summary>
        /// Enthält die Method um die Programmdatei im VA-Bus-Programm
        /// </summary>
        /// <param name="geräteadresseDec"></param>
        /// <param name="filename"></param>
        /// <param name="endpositionAufDemGerät"></param>
        /// <param name="worker"></param>
        /// <param name="e"></param>
        /// <param name="busAktion"></param>
        /// <param name="doResetOfDevice"></param>
        private void ProgrammierenGeräte(int geräteadresseDec, string filename, int endpositionAufDemGerät,
                                               BackgroundWorker worker, DoWorkEventArgs e, Globals.Busaktion busAktion,
                                               ref bool doResetOfDevice)
        {
            LoggingHandler.Instance.WriteToLog(new Log(Globals.START, MethodBase.GetCurrentMethod(), Globals.TypeMessageBox.Info, geräteadresseDec, endpositionAufDemGerät, busAktion, doResetOfDevice), Globals.LogLevel.Info);

            // max is the number of 16-byte steps used in the progress text. It stays 0 when the
            // method returns early for an empty file.
            int max = 0;

            // The progress reset and this first report use the info object as it was before the
            // switch below replaces it, so this first report carries the previous headings.
            RCSpeicherzellenAuslesen_PGB_Info.Progress = 0;

            int startByte = 0;

            worker.ReportProgress(Convert.ToInt32(RCSpeicherzellenAuslesen_PGB_Info.Progress),
                                    RCSpeicherzellenAuslesen_PGB_Info);

            string UeberschriftText = "";
            string Zeile1Text = "";
            string Zeile2Text = "";

            // Every branch, including default, replaces the progress info object with a new one.
            // Only the three known actions fill the heading and lines, and they differ only in the
            // second line (configuration, data, or both). For any other action all three texts
            // stay empty.
            switch (busAktion)
            {
                case Globals.Busaktion.Konfiguration:
                    RCSpeicherzellenAuslesen_PGB_Info = new CustomTransferModelFürProgessbarInfos();
                    UeberschriftText = Informessages.VABUS_PROGDEVICE1;
                    Zeile1Text = Informessages.VABUS_PROGDEVICE_DEVICE + " " +
                                 GlobalHelpers.returnDeviceNameOfAdress(geräteadresseDec);
                    Zeile2Text = Informessages.VABUS_PROGDEVICE_KONF;
                    break;
                case Globals.Busaktion.Daten:
                    RCSpeicherzellenAuslesen_PGB_Info = new CustomTransferModelFürProgessbarInfos();
                    UeberschriftText = Informessages.VABUS_PROGDEVICE1;
                    Zeile1Text = Informessages.VABUS_PROGDEVICE_DEVICE + " " +
                                 GlobalHelpers.returnDeviceNameOfAdress(geräteadresseDec);
                    Zeile2Text = Informessages.VABUS_PROGDEVICE_DATA;
                    break;
                case Globals.Busaktion.Alles:
                    RCSpeicherzellenAuslesen_PGB_Info = new CustomTransferModelFürProgessbarInfos();
                    UeberschriftText = Informessages.VABUS_PROGDEVICE1;
                    Zeile1Text = Informessages.VABUS_PROGDEVICE_DEVICE + " " +
                                 GlobalHelpers.returnDeviceNameOfAdress(geräteadresseDec);
                    Zeile2Text = Informessages.VABUS_PROGDEVICE_KONFDATA;
                    break;
                default:
                    RCSpeicherzellenAuslesen_PGB_Info = new CustomTransferModelFürProgessbarInfos();
                    break;
            }

            RCSpeicherzellenAuslesen_PGB_Info.Überschrift = UeberschriftText;
            RCSpeicherzellenAuslesen_PGB_Info.TextZeile1 = Zeile1Text;
            RCSpeicherzellenAuslesen_PGB_Info.TextZeile2 = Zeile2Text;

            // With OpenOrCreate, a missing file is created empty instead of failing, which then
            // leads to the zero-length early return below. The using block disposes the stream on
            // every exit path, including after the explicit Close calls.
            using (FileStream filestream = new FileStream(filename, FileMode.OpenOrCreate, FileAccess.ReadWrite))
            {
                LoggingHandler.Instance.WriteToLog(new Log("{" + filestream.Name + "},FileStream geöffnet",Globals.TypeMessageBox.Info),Globals.LogLevel.Info);

                //Variablendeklaration
                string Ergebnis = "";
                // AnzTelNochmals counts retries of the current block and is reset for each block.
                // retryShowInfo decides whether the inner do-loop sends the same block again.
                int AnzTelNochmals = 0;
                bool retryShowInfo = true;

                try
                {
                    //Falls keine Endposition angegegzen, dann auf das Ende der Datei gehen
                    if (endpositionAufDemGerät <= 0)
                    {
                        // A non-positive end position means the whole file: -1 with a 100-byte
                        // file becomes 100.
                        endpositionAufDemGerät = Convert.ToInt32(filestream.Length);
                    }
                    //bei Endposition bzw Filelänge = 0 wieder zurückgehen
                    if (endpositionAufDemGerät <= 0)
                    {
                        // Only an empty file gets here. The method returns without touching the
                        // bus, so neither config mode nor the reset happens.
                        filestream.Close();
                        LoggingHandler.Instance.WriteToLog(new Log("{" + filestream.Name + "},FileStream geschlossen",Globals.TypeMessageBox.Info),Globals.LogLevel.Info);
                        return;
                    }

                    //max mit Anzahl Puffers versehen zus 1 519 = Page 00 und Page Fertig
                    max = endpositionAufDemGerät / 16;

                    int repCounter = 0;

                    //vorsichtshalber konfigmodus setzen
                    if (!(_BusConnector.inConfigModusSetzen(false)))
                    {
                        throw new Exception(Informessages.VABUS_DEVICE_DISCONNECTED);
                    }

                    //Füllbyte
                    for (int index = startByte; index <= endpositionAufDemGerät; index += 16)
                    {
                        AnzTelNochmals = 0;

                        RCSpeicherzellenAuslesen_PGB_Info.Progress = GlobalHelpers.ProgressbarPercentageRechner(startByte, max, repCounter);
                        RCSpeicherzellenAuslesen_PGB_Info.BarText =
                            Informessages.VABUS_PROG_INFO_TELEGRAMMString + ": " + repCounter + "/" +
                            max;

                        worker.ReportProgress(Convert.ToInt32(RCSpeicherzellenAuslesen_PGB_Info.Progress),
                                              RCSpeicherzellenAuslesen_PGB_Info);
                        do
                        {
                            //Variablendeklaration
                            Ergebnis = "";
                            Tallavel.Vabus.Interfaces.SendAndReceiveReturn Rückgabe;

                            // Telegram layout: byte 0 is the target device address, byte 1 is
                            // fixed at 4, byte 2 is the PC's bus address, byte 3 is fixed at 1,
                            // bytes 4 and 5 are the start address high and low, byte 6 is the
                            // payload length 16, and bytes 7 to 22 are the data.
                            byte[] telegramm = new byte[23];
                            telegramm[0] = (byte)geräteadresseDec;
                            telegramm[1] = (byte)GlobalHelpers.HexToDec("4");
                            telegramm[2] = (byte)_BusConnector.PCAddress;
                            telegramm[3] = (byte)GlobalHelpers.HexToDec("1");
                            // For index 304 (0x0130), byte 4 becomes 0x01 and byte 5 becomes 0x30.
                            // Only the low 16 bits of index are carried.
                            telegramm[4] = (byte)((index & 0xFF00) / Convert.ToInt32(Math.Pow(2, 8)));
                            telegramm[5] = (byte)(index & 0xFF);
                            telegramm[6] = 16;


                            for (int i = 0; i <= 15; i++)
                            {
                                // The stream is positioned again for every byte, so the read does
                                // not depend on where an earlier block or retry left it.
                                filestream.Seek(index + i, System.IO.SeekOrigin.Begin);
                                // Positions beyond the end are filled with 255. A position equal
                                // to the file length lies past EOF, where ReadByte returns -1, and
                                // the default unchecked byte cast also turns that into 255. With
                                // end 100, the last block (index 96) reads 96–99, gets 255 at 100
                                // and pads 101–111.
                                if ((index + i) > endpositionAufDemGerät)
                                {
                                    telegramm[7 + i] = 255;
                                }
                                else
                                {
                                    telegramm[7 + i] = (byte)filestream.ReadByte();
                                }
                            }


                            // The 16 data bytes, rendered as text, are compared with sixteen
                            // U+00FF characters. A block that is entirely 0xFF is not sent and
                            // counts as done, which skips blank memory.
                            if (GlobalHelpers.Mid(GlobalHelpers.ByteArrayToString(telegramm), 7, 16) != new string('ÿ', 16))
                            {
                                //vorsichtshalber konfigmodus setzen
                                if ((_BusConnector.inConfigModusSetzen(false)))
                                {
                                    Rückgabe = _BusConnector.SendAndWaitForReceive(telegramm,
                                                                                   Globals.SchreibeRCTelegrammZeit);
                                    // The reply is examined only when both the send status and the
                                    // receive status are 0.
                                    if ((Rückgabe.SendStatus == 0) && (Rückgabe.ReceiveStatus == 0))
                                    {
                                        if ((Rückgabe.ReceiveStatus == GlobalHelpers.HexToDec("F3")))
                                        {
                                            Ergebnis = Informessages.VABUS_SEND_ERROR_ANSWER;
                                            retryShowInfo = true;
                                        }
                                        else if (((Rückgabe.ReceiveTelebytes[0] & 0xFF) != _BusConnector.PCAddress) ||
                                                 ((Rückgabe.ReceiveTelebytes[1] & 0xFF) != 0x1D) ||
                                                 ((Rückgabe.ReceiveTelebytes[2] & 0xFF) != geräteadresseDec) ||
                                                 ((Rückgabe.ReceiveTelebytes[3] & 0xFF) != 0x10))
                                        {
                                            Ergebnis = Informessages.VABUS_SEND_ERROR_ANSWERWRONG +
                                                       GlobalHelpers.
                                                           erstelleLesbareAusgabeEinesTelegramArraysFürFehlermeldung
                                                           (telegramm, Globals.TelegrammSendeArt.gesendet) +
                                                       GlobalHelpers.
                                                           erstelleLesbareAusgabeEinesTelegramArraysFürFehlermeldung
                                                           (GlobalHelpers.getFullBusTelegramAsBytes(_BusConnector),
                                                            Globals.TelegrammSendeArt.empfangen);
                                            retryShowInfo = true;
                                        }
                                        else
                                        {
                                            // This branch and the blank-block branch are the only
                                            // places that clear retryShowInfo directly, which ends
                                            // the do-loop for this block.
                                            Ergebnis = ""; //kein Fehler, alles bestens
                                            retryShowInfo = false;
                                        }
                                    }
                                    else
                                    {
                                        // After a failed exchange, config mode is set again and
                                        // the device's presence is checked. If it still answers,
                                        // the block is retried. Otherwise the exception leaves
                                        // both loops and reaches the outer catch.
                                        Ergebnis = Informessages.VABUS_SEND_ERROR_QUIT +
                                                   GlobalHelpers.erstelleLesbareAusgabeEinesTelegramArraysFürFehlermeldung
                                                       (telegramm, Globals.TelegrammSendeArt.gesendet);
                                        retryShowInfo = true;


                                        _BusConnector.inConfigModusSetzen(false);
                                        if (_BusConnector.checkIfDeviceIsConnected((byte)geräteadresseDec))
                                        {
                                            retryShowInfo = true;
                                        }
                                        else{
                                            throw new Exception(Informessages.VABUS_DEVICE_DISCONNECTED);
                                        }

                                    }
                                }
                                else
                                {
                                    Ergebnis = Informessages.VABUS_SEND_ERROR_QUIT +
                                               GlobalHelpers.erstelleLesbareAusgabeEinesTelegramArraysFürFehlermeldung
                                                   (telegramm, Globals.TelegrammSendeArt.gesendet);
                                    retryShowInfo = true;
                                }
                            }
                            else
                            {
                                Ergebnis = "";
                                retryShowInfo = false;
                            }

                            //ErrorInfo bzw Retry-Frage
                            if ((!string.IsNullOrEmpty(Ergebnis)) && (AnzTelNochmals <= initMaxRetry))
                            {
                                showInfoFehlerDecisionMeldungRepeat(ref AnzTelNochmals, ref retryShowInfo, ref worker, "Vario Bus ", ref Ergebnis, Informessages.VABUSRCREAD6, filestream);
                                _BusConnector.pullAllTelegrammsLeft(Globals.PullTeleInTime);
                            }
                        } while (retryShowInfo);

                        // Counts blocks, including skipped blank ones, for the progress bar and
                        // text.
                        repCounter++;
                    }

                    filestream.Close();
                    LoggingHandler.Instance.WriteToLog(new Log("{" + filestream.Name + "},FileStream geschlossen",Globals.TypeMessageBox.Info),Globals.LogLevel.Info);

                    //Adresse im Download-modus auf 255-Reset
                    try
                    {
                        // The reset to address 255, using the result of ending config mode,
                        // happens only when the caller asks for it. Setting the ref flag to false
                        // tells the caller the reset is done; schreibeECPriv passes a local copy
                        // for this.
                        if (doResetOfDevice)
                        {
                            _BusConnector.sendeResetBefehlAnGerät(0xff, _BusConnector.ausConfigBenendenModusSetzen(),
                                                                  true,worker);
                            doResetOfDevice = false;
                        }
                    }
                    catch (Exception bex)
                    {
                        // An exception from the reset is rethrown into the outer catch, which
                        // sends the reset once more.
                        throw bex;
                    }
                }
                catch (Exception a)
                {
                    // Every failure inside the try ends here: a disconnected device, a failed
                    // config mode, a failed reset or a file error. The reset to 255 is sent after
                    // ending config mode, the stream is closed and the exception is rethrown to
                    // the caller.
                    _BusConnector.sendeResetBefehlAnGerät(0xff, _BusConnector.ausConfigBenendenModusSetzen(), true, worker);
                    if (filestream != null)
                    {
                        filestream.Close();
                        LoggingHandler.Instance.WriteToLog(new Log("{" + filestream.Name + "},FileStream geschlossen",Globals.TypeMessageBox.Info),Globals.LogLevel.Info);
                    }
                    throw a;

                }
            }
        }

        /// <summary>
        /// Hier werden die EC-Daten erstellt und auf das EC geschrieben
        /// </summary>
        /// <param name="worker"></param>
        /// <param name="e"></param>
        /// <param name="withReset"></param>
        /// <param name="isanotherActionFollowing"></param>
        /// <param name="updateAnzeigeImage"></param>
        /// <returns></returns>
        private bool schreibeECPriv(BackgroundWorker worker, DoWorkEventArgs e, bool withReset, bool isanotherActionFollowing, bool updateAnzeigeImage)
        {
            LoggingHandler.Instance.WriteToLog(new Log(Globals.START, MethodBase.GetCurrentMethod(), Globals.TypeMessageBox.Info,isanotherActionFollowing,withReset,updateAnzeigeImage), Globals.LogLevel.Info);

            try
            {
                //ValidateFPM-Ids entlang der FPMGerätenummer im projektfile
                XMLProjectdataManager.Instance.ValidateFPMIds();

                //aktuelle ECDatafile löschen
                if (File.Exists(Globals.ECDATAFILE_WRITE))
                {
                    // Deleting the old file first makes the existence check below refer to the
                    // newly created file, not to one left over from an earlier run.
                    File.Delete(Globals.ECDATAFILE_WRITE);
                }

                //aktuelle ECDatafile erstellen
                if (!createECSetupDataFile())
                {
                    if (updateAnzeigeImage) { XMLProjectdataManager.Instance.ECImage_W = Globals.BusactionImageAnzeige.CROSS; }
                    // A failed file creation throws CumstomEmptyException, which the catch below
                    // handles like any other error: the worker is finished with the device-error
                    // message and false is returned.
                    throw new CumstomEmptyException();
                }

                // ProgrammierenGeräte takes the reset flag by ref and clears it after resetting.
                // The local copy receives that change, while withReset keeps the caller's value.
                bool tempDoWithReset = withReset;

                //EC-Speicherzellenimage PageXX schreiben
                if (File.Exists(Globals.ECDATAFILE_WRITE))
                {
                    //FPM-Pages zuerst lesen
                    int startPosition = leseECPage(worker, e,false);
                    if (startPosition > 0)
                    {
                        //EEPROMXXXX zueest löschen
                        if (!LöscheGeräteSpeichernInhalte_RC_EC(
                                                                    64,
                                                                    worker,
                                                                    e,
                                                                    Globals.Busaktion.Daten
                                                                    ))
                        {
                            if (updateAnzeigeImage) { XMLProjectdataManager.Instance.ECImage_W = Globals.BusactionImageAnzeige.CROSS; }
                            return false;
                        }

                        //EC schreiben
                        ProgrammierenGeräte(64, Globals.ECDATAFILE_WRITE, -1, worker, e,Globals.Busaktion.Alles, ref tempDoWithReset);                  
                    }
                    else
                    {
                        if (updateAnzeigeImage) { XMLProjectdataManager.Instance.ECImage_W = Globals.BusactionImageAnzeige.CROSS; }
                        return false;
                    }
                }
                else
                {
                    showInfoMeldung(ref worker, "EC", Informessages.VABUSFileNotFound + System.Environment.NewLine + Globals.ECDATAFILE_WRITE + System.Environment.NewLine + Informessages.VABUSRCREAD7,Globals.TypeMessageBox.Error);
                    if (updateAnzeigeImage) { XMLProjectdataManager.Instance.ECImage_W = Globals.BusactionImageAnzeige.CROSS; }
                }

                // Set only when the try block finishes without an early return or exception.
                ProcessWithNextBusOperation = true;
            }
            catch (Exception a)
            {
                beendeBGWorkerEinheitlichundSicher(ref worker, Informessages.VABUS_PROGDEVICE_DEVICE_ERROR, ref a);
                if (updateAnzeigeImage) { XMLProjectdataManager.Instance.ECImage_W = Globals.BusactionImageAnzeige.CROSS; }
                return false;
            }
            // The worker is finished without disconnecting only when no further action follows, so
            // chained bus actions keep using the connection.
            if ((!isanotherActionFollowing))
            {
                beendeBGWorkerEinheitlichundSicherOhneDisconnect(ref worker);
            }
            LoggingHandler.Instance.WriteToLog(new Log(Globals.END, MethodBase.GetCurrentMethod(), Globals.TypeMessageBox.Info), Globals.LogLevel.Info);
            if (updateAnzeigeImage) { XMLProjectdataManager.Instance.ECImage_W = Globals.BusactionImageAnzeige.HOOK; }
            return true;
        }

        /// <summary>
        /// Returns 0 on success. -1 means deleting all FPM data failed or an exception occurred in
        /// the main part. -2 means broadcast programming failed, -3 means not every FPM passed the
        /// CRC check, -4 means the code check failed and -5 means the FPM setup is missing.
        /// Exceptions from the code check reach the caller. The ref array lists the bus addresses
        /// whose per-door write failed, and it can be non-empty when 0 is returned.
        /// </summary>
        public int syncAllFPMPriv(BackgroundWorker worker, DoWorkEventArgs e, ref int[] FPMBeiDenenSchreibenFehlgeschlagen, bool isActionAfter, bool doKennzifferTest)
        {
            LoggingHandler.Instance.WriteToLog(new Log(Globals.START, MethodBase.GetCurrentMethod(), Globals.TypeMessageBox.Info, FPMBeiDenenSchreibenFehlgeschlagen, isActionAfter));

            if (doKennzifferTest)
            {
                try
                {
                    // The check reads the doors and the FPM setup from the temporary project XML.
                    TürModel[] Türen = XMLProjectdataManager.Instance.ladeTüren(Globals.XMLTypes.tempXML);
                    FPMSetupModel FPMAnlageneinstellungen = XMLProjectdataManager.Instance.ladeECFPMSetup(Globals.XMLTypes.tempXML);

                    bool createErrorInFPMDetectionForFPMKennungsChecking = false;

                    if (FPMAnlageneinstellungen != null)
                    {
                        #region Gucken ob Kennziffer der FPM dieselben sind

                        foreach (TürModel tm in Türen)
                        {
                            // The flag is reset for each door, but both failure paths leave
                            // through break, so after the loop it is true only when the check
                            // failed.
                            createErrorInFPMDetectionForFPMKennungsChecking = false;
                            // Door numbers are 1-based: door 1 maps to enum value 0.
                            Globals.FPMGeräte geräteindex = (Globals.FPMGeräte)(Convert.ToInt32(tm.Number) - 1);
                            if (tm.IsFPMEnabled)
                            {
                                string kennung = "";

                                // Zugang 2
                                KennzifferCallBackHandler KXHandler = readAndHandleFPMKennung(worker, e, geräteindex, true, false, ref kennung,true);
                                if (KXHandler.ChangeKennung && !KXHandler.WasDefault)
                                {
                                    // On a mismatch the user decides: any answer other than No
                                    // moves on to the next door, while No marks the check as
                                    // failed and stops the loop.
                                    if (kennung != FPMAnlageneinstellungen.FPMKennziffer_AlsHex)
                                    {
                                        DialogResult dr = showInfoDecisionMeldung(ref worker, "FPM - ", Informessages.VABUSKennzifferUnterscheidetSich + System.Environment.NewLine +
                                    Informessages.VABUSAktuellKennzifferString + ": " + FPMAnlageneinstellungen.FPMKennziffer_AlsHex + System.Environment.NewLine +
                                    Informessages.VABUSGelesenKennzifferString + ": " + KXHandler.GeleseneKennziffer + System.Environment.NewLine +
                                    Informessages.VABUSKennzifferAnweisungenFürBenutzer1 + System.Environment.NewLine +
                                    Informessages.WollenSieFortFahrenString, Globals.TypeMessageBox.Info);

                                        if (dr != DialogResult.No){continue;}
                                        else
                                        {

                                            createErrorInFPMDetectionForFPMKennungsChecking = true;
                                            break;
                                        }
                                    }
                                }
                                else if (!KXHandler.ChangeKennung)
                                {
                                    // When the code cannot be changed, only an info message is
                                    // shown and the check fails at once, without asking.
                                    showInfoMeldung(ref worker, "FPM - ", Informessages.VABUSKennzifferUnterscheidetSich + System.Environment.NewLine +
                                    Informessages.VABUSAktuellKennzifferString + ": " + FPMAnlageneinstellungen.FPMKennziffer_AlsHex + System.Environment.NewLine +
                                    Informessages.VABUSGelesenKennzifferString + ": " + KXHandler.GeleseneKennziffer + System.Environment.NewLine +
                                    Informessages.VABUSKennzifferAnweisungenFürBenutzer1, Globals.TypeMessageBox.Info);
                                    createErrorInFPMDetectionForFPMKennungsChecking = true;
                                    break;
                                }
                            }
                        }
                        #endregion Gucken ob Kennziffer der FPM dieselben sind
                    }
                    else
                    {
                        // Without a setup the doors are not examined and no image flag is set.
                        return -5;
                    }

                    if (createErrorInFPMDetectionForFPMKennungsChecking)
                    {
                        // Only this failure sets the FPM image to the cross before returning.
                        XMLProjectdataManager.Instance.FPMImage_W = Globals.BusactionImageAnzeige.CROSS;
                        return -4;
                    }
                }
                catch (Exception ex)
                {
                    // This pre-check lies outside the main try, so its exceptions reach the caller
                    // instead of becoming -1.
                    throw ex;
                }
            }

            // The failure list is cleared only after the pre-check, so -4 and -5 leave the
            // caller's array as it was.
            FPMBeiDenenSchreibenFehlgeschlagen = new int[0];

            #region Hauptteil, der in seinem Aufbau zu mit der PageXX-checksummen zusammenpasst

            try
            {
                //Daten aus Tempfile lesen
                TürModel[] Türen = XMLProjectdataManager.Instance.ladeTüren(Globals.XMLTypes.tempXML);

                // doNext stays true throughout, so the code write below always runs and its result
                // does not change the flow.
                bool doNext = true;

                #region Deletebereich
                try
                {
                    //FPM-Inhalt löschen aller Türen,
                    if (!löscheDatenTempsAllerAngeschlossenenFPM(worker, e))
                    {
                        showInfoMeldung(ref worker, "", Informessages.VABUSDeleteAllFPMDataError,Globals.TypeMessageBox.Error);
                        // Like the success path, this sets the reset flag to true. Only the
                        // exception path sets it to false, and -2 and -3 leave it unchanged.
                        isResetOfDeviceNeededAfterProblem = true;
                        FPMBeiDenenSchreibenFehlgeschlagen = new int[0];
                        return -1;
                    }
                }
                catch (Exception ex)
                {
                    // Rethrown exceptions here and in the other inner catches reach the outer
                    // catch, which returns -1.
                    throw ex;
                }

                #endregion Deletebereich

                #region prüfen++ BroadCast
                try
                {
                    if (!proggFPMasBoradcast(worker, e, false))
                    {
                        FPMBeiDenenSchreibenFehlgeschlagen = new int[0];
                        return -2;
                    }
                }
                catch (Exception ex)
                {
                    throw ex;
                }
                #endregion prüfen++ BroadCast

                bool alleFPMsAufBusBipcheckbar = false;
                int[] problemFPMsAufBusWindowRestartTallavel = new int[0];

                // The CRC check fills the list with the bus addresses of problem FPMs, and those
                // are skipped in the per-door loop. Its boolean result is evaluated only after all
                // writes, where it yields -3.
                alleFPMsAufBusBipcheckbar = checkCRCofAllFPMOnBus(worker, ref problemFPMsAufBusWindowRestartTallavel, true);

                #region Kommissionier- und Checksummenschreibung
                foreach (TürModel t in Türen)
                {
                    Globals.FPMGeräte idAdress = (Globals.FPMGeräte)(Convert.ToInt32(t.Number) - 1);
                    // A door is processed only when its FPM is enabled and its bus address is not
                    // in the problem list.
                    if (!problemFPMsAufBusWindowRestartTallavel.Contains(GlobalHelpers.getFPMAdress(idAdress)) && t.IsFPMEnabled)
                    {
                        idAdress = (Globals.FPMGeräte)(Convert.ToInt32(t.Number) - 1);
                        int t2 = GlobalHelpers.getFPMAdress(idAdress);

                        #region FPM löschen
                        try
                        {
                            // On failure the address is added once and break stops the whole loop,
                            // so later doors are not processed. The method still goes on to the
                            // code broadcast and can return 0.
                            if (!(löscheFPMKonfigurationsbereich(worker, e, idAdress, false)))
                            {
                                if (!FPMBeiDenenSchreibenFehlgeschlagen.Contains(t2))
                                    FPMBeiDenenSchreibenFehlgeschlagen = FPMBeiDenenSchreibenFehlgeschlagen.Concat(new int[] { t2 }).ToArray();
                                break;
                            }
                        }
                        catch (Exception ex)
                        {
                            throw ex;
                        }

                        #endregion FPM löschen

                        #region sync SiLev, InfoRes, BQ

                        try
                        {
                            // Same handling as the delete step: the address is recorded once, the
                            // loop stops and the method carries on.
                            if (!writeSicherheitslvlInforMindUNDBQ(worker, e, idAdress, false))
                            {
                                if (!FPMBeiDenenSchreibenFehlgeschlagen.Contains(t2))
                                    FPMBeiDenenSchreibenFehlgeschlagen = FPMBeiDenenSchreibenFehlgeschlagen.Concat(new int[] { t2 }).ToArray();
                                break;
                            }
                        }
                        catch (Exception ex)
                        {
                            throw ex;
                        }
                        #endregion sync SiLev, InfoRes, BQ
                    }
                }
                #endregion Kommissionier- und Checksummenschreibung

                #region Sync Kennziffer++
                // The code is written by broadcast after the per-door writes, whatever they
                // returned.
                if (doNext && writeFPMKennziffer_BC(worker, e, false,null)){doNext = true;}
                #endregion Sync Kennziffer++

                #region ZusatzCheckPartII
                // The CRC result is checked only after all writes and the broadcast have run.
                if (!alleFPMsAufBusBipcheckbar)
                {
                    return -3;
                }
                #endregion ZusatzCheckPartII

                // As in schreibeECPriv, the worker is finished without disconnecting only when no
                // further action follows.
                if (!isActionAfter)
                {
                    beendeBGWorkerEinheitlichundSicherOhneDisconnect(ref worker);
                }
            }
            catch (Exception ex)
            {
                // On an exception the reset flag is set to false, the worker is finished with the
                // error message and asked to cancel, and the failure list is emptied before -1 is
                // returned.
                isResetOfDeviceNeededAfterProblem = false;
                beendeBGWorkerEinheitlichundSicher(ref worker, Informessages.VABUSFPMUnerwarteterFehler, ref ex);
                worker.CancelAsync();
                FPMBeiDenenSchreibenFehlgeschlagen = new int[0];
                return -1;
            }

            #endregion Hauptteil, der in seinem Aufbau zu mit der PageXX-checksummen zusammenpasst
            // The success path leaves the reset flag set to true before returning 0.
            isResetOfDeviceNeededAfterProblem = true;
            return 0;
        }

        #endregion Methoden
    }
}
