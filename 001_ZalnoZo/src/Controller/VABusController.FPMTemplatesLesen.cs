/*
 * Reads data from an FPM device over the bus connector from inside a BackgroundWorker: the
 * template ID list, the firmware version, the template flash contents and a CRC32 of the master
 * templates. Each of the four methods builds a new progress object in the shared
 * RCSpeicherzellenAuslesen_PGB_Info field and reports it through the worker. It then switches the
 * connector into config mode and sends request telegrams that start with device address, command
 * byte and PC address, waiting for each reply through SendAndWaitForReceive. A bad reply sets an
 * error text that is handed, with the retry counter and loop flag by ref, to
 * showInfoFehlerDecisionMeldungRepeat, and left-over telegrams are pulled before the next attempt.
 * Results go into the FPM setup model loaded from the temporary XML, into a ref array, or into the
 * return value; with endAfterFinisch set, a successful run ends the worker through
 * beendeBGWorkerEinheitlichundSicherOhneDisconnect.
 */
using System;
using System.Linq;
using System.IO;
using ZalnoZo.Resources;
using ZalnoZo.Controller.VaBus;
using ZalnoZo.Controller.VaBus.HelferDatenModels;
using ZalnoZo.Helpers;
using System.ComponentModel;
using System.Globalization;
using ZalnoZo.Data;
using ZalnoZo.DataAccess;
using ZalnoZo.Model.Zutrittskontrolle.FMP;
using System.Runtime.CompilerServices;
using Tallavel.Vabus.Interfaces;
using ZalnoZo.Helpers.Datatypes;
using ZalnoZo.ViewModel;
using ZalnoZo.ViewModel.Zutrittskontrolle;


namespace ZalnoZo.Controller
{
    public partial class VABusController : MainModelNotificationClass
    {
        /// <summary>
        /// Asks the device for its template ID list and stores the decoded IDs on the setup model
        /// loaded from the temporary XML. Send or receive failures throw to the caller. A reply
        /// whose second byte is not 0x11 is counted and resent, and it only reaches the user as a
        /// prompt once the count passes initMaxRetry. If config mode cannot be set, only the start
        /// and end log entries are written.
        /// </summary>
        private void ermittleTemplateIDs(BackgroundWorker worker, DoWorkEventArgs e, bool endAfterFinisch)
        {
            LoggingHandler.Instance.WriteToLog(new Log(Globals.START,
                                                       System.Reflection.MethodBase.GetCurrentMethod(),
                                                       Globals.TypeMessageBox.Info, endAfterFinisch)
                                                       , Globals.LogLevel.Info);

            // e.Argument must be a BGWorkerDataPassModel; the as-cast yields null for anything
            // else and the next statement then throws NullReferenceException.
            BGWorkerDataPassModel CallBackArrayDatas = e.Argument as BGWorkerDataPassModel;

            // The device address comes from the selected device; it is the first telegram byte and
            // also appears in hex in the progress texts.
            int FPMAdress = GlobalHelpers.getFPMAdress(CallBackArrayDatas.FPMGerätLesenOrderSchreiben);
            // Starts empty and grows by one element per decoded ID; IDs whose decoding throws are
            // skipped, so the array can end up shorter than FPMMasterDBUsers.
            int[] FPMMasterTemplateIDs = { };

            // A new progress object per step means texts and progress from an earlier step are not
            // reused; the Ende command cancels the worker through cancelBGWorker.
            RCSpeicherzellenAuslesen_PGB_Info = new CustomTransferModelFürProgessbarInfos();
            RCSpeicherzellenAuslesen_PGB_Info.BarText = "";
            RCSpeicherzellenAuslesen_PGB_Info.Überschrift = Informessages.VABUSFPMREAD2;
            RCSpeicherzellenAuslesen_PGB_Info.TextZeile1 = Informessages.VABUSREADFPMErmittleTemplateID;
            RCSpeicherzellenAuslesen_PGB_Info.TextZeile2 = Informessages.FPMString + " " + GlobalHelpers.DecToHex(FPMAdress);
            RCSpeicherzellenAuslesen_PGB_Info.QuitProgress = new CommandViewModel("Ende", new RelayCommand(param => cancelBGWorker(worker, e, _BusConnector)));

            // Config mode must be set before any telegram is sent; if it returns false the method
            // goes straight to the end log.
            if (_BusConnector.inConfigModusSetzen(false))
            {
                try
                {
                    //false=Nutzerdialog-Nachricht nicht anzeigen.
                    int MaxRetry = 0;
                    // Counts wrong replies starting at 1, so with initMaxRetry = 3 the counter
                    // reaches 4 on the third wrong reply, which produces the error text; it then
                    // restarts at 1.
                    int WaitAfterTelegramm = 1;
                    // The loop runs until a valid 0x11 reply clears doLoop, or the decision prompt
                    // changes it through its ref parameter.
                    bool doLoop = true;
                    string DoLoopErrorMessage = "";

                    do
                    {
                        // Cleared on each pass so the retry block below only reacts to an error
                        // from this pass.
                        DoLoopErrorMessage = "";
                        SendTelegramReturn SendStatus = new SendTelegramReturn();
                        int TelegrammStartAdress = FPMAdress;

                        // Only one request is sent in this step, so the range passed is a single
                        // address wide with offset 0.
                        RCSpeicherzellenAuslesen_PGB_Info.Progress = GlobalHelpers.ProgressbarPercentageRechner(TelegrammStartAdress, (TelegrammStartAdress + 1), 0);

                        RCSpeicherzellenAuslesen_PGB_Info.BarText = Informessages.ADRESSE + ": " + GlobalHelpers.DecToHex(TelegrammStartAdress);


                        worker.ReportProgress(Convert.ToInt32(RCSpeicherzellenAuslesen_PGB_Info.Progress), RCSpeicherzellenAuslesen_PGB_Info);

                        int TelestartArray = FPMAdress;
                        // Request telegram: device address, command byte 83, then the PC bus
                        // address; each value is cut to its low byte by the cast.
                        byte[] SendTelegArray = new byte[] { (byte)TelestartArray,
                                                83,
                                                (byte)_BusConnector.PCAddress
                                              };

                        // Both the send status and the receive status of the returned object are
                        // checked below; the reply content itself is read afterwards from the
                        // connector.
                        SendAndReceiveReturn RecieveStatus = _BusConnector.SendAndWaitForReceive(SendTelegArray, Globals.FPMErmittleTemplateIDs);

                        //Wenn Senden Und Empfangen Erfolgreich
                        if (RecieveStatus.SendStatus == Globals.SendErgebnis.SENDEN_ERFOLGREICH && RecieveStatus.ReceiveStatus == Globals.RecieveErgebnis.EMPFANGEN_ERFOLGREICH)
                        {
                            // Byte 1 of the reply holds the answer code; 0x11 is the only value
                            // accepted as a valid ID list.
                            byte FPMSendetAntwort = RecieveStatus.ReceiveTelebytes[1];

                            if (FPMSendetAntwort == 0x11)
                            {
                                // The IDs are written to this loaded model instance, and its
                                // FPMMasterDBUsers decides how many IDs are decoded.
                                FPMSetupModel aktuellesFPMSetUpModel = XMLProjectdataManager.Instance.ladeECFPMSetup(Globals.XMLTypes.tempXML);

                                string hex = "";


                                // Drops the first three characters of the received telegram
                                // string; the character codes of what remains are used as byte
                                // values below.
                                hex = GlobalHelpers.Right(_BusConnector.AXBusObject.ReceivedTeleString, BusConnector.AXBusObject.ReceivedTeleString.Length - 3);

                                for (int i = 0; i < aktuellesFPMSetUpModel.FPMMasterDBUsers; i++)
                                {
                                    try
                                    {
                                        // Each ID takes two characters, low part first: the code
                                        // of the character Mid returns for position i*2 is the low
                                        // byte, and the one for i*2+1 is multiplied by 256
                                        // (Math.Pow(2, 8)). Example: codes 0x05 then 0x01 give
                                        // 1*256 + 5 = 261. Concat builds a new array for every ID.
                                        FPMMasterTemplateIDs = FPMMasterTemplateIDs.Concat(new int[] { (GlobalHelpers.Mid(hex, i * 2 + 1, 1)[0] * (int)Math.Pow(2, 8)) + GlobalHelpers.Mid(hex, i * 2, 1)[0] }).ToArray();
                                    }
                                    catch (Exception)
                                    {
                                        // A telegram string too short for the user count makes Mid
                                        // or the [0] access throw; the ID is logged and skipped,
                                        // and the loop goes on with the next user.
                                        LoggingHandler.Instance.WriteToLog(new Log("Indexfehler bei ermittleTemplate, zuviele User für die Ids, kann nach Fingerlöschen Passieren, Fehler wird übersprungen", Globals.TypeMessageBox.Info), Globals.LogLevel.Info);
                                    }
                                }

                                // One decoded reply ends the loop, even when some IDs were
                                // skipped.
                                doLoop = false;

                                //Anzahl in der FPM Setup 
                                aktuellesFPMSetUpModel.FPMMasterTemplateIDs = FPMMasterTemplateIDs;
                            }
                            else
                            {
                                // A reply other than 0x11 does not stop the loop; the same request
                                // is sent again on the next pass.
                                WaitAfterTelegramm++;
                                
                                // Only when the counter passes initMaxRetry is an error text set,
                                // and only that text triggers the decision prompt below.
                                if (WaitAfterTelegramm > initMaxRetry)
                                {
                                    //FPM Sendet falsche Antwort,
                                    DoLoopErrorMessage = string.Format(CultureInfo.InvariantCulture, Informessages.VABUSIncorrectAnswerTelegramm, (byte)0x11, FPMSendetAntwort);

                                    //wenn falsch wait-Funktion aus Loop raus um vom Nutzer die Entscheidung zu holen, solange im Startmodus bleiben.
                                    WaitAfterTelegramm = 1;
                                }

                            }

                        }
                        else
                        {
                            // A failed send or receive is not retried here: the exception leaves
                            // the loop, the catch rethrows it, and the endAfterFinisch cleanup is
                            // skipped.
                            throw new Exception(Informessages.VABUSREADFPMErmittleTemplateIDFehler + Environment.NewLine + GlobalHelpers.erstelleLesbareAusgabeEinesTelegramArraysFürFehlermeldung(SendTelegArray, Globals.TelegrammSendeArt.gesendet));
                        }


                        //Fehlermeldung?, irgentwas schief gelaufen, Starten wir einen erneuten Versuch.
                        if (!String.IsNullOrEmpty(DoLoopErrorMessage) && (MaxRetry <= initMaxRetry))
                        {
                            // The retry counter and loop flag are passed by ref, so the prompt
                            // decides whether the loop goes on; left-over telegrams are then
                            // pulled from the connector before the request is sent again.
                            showInfoFehlerDecisionMeldungRepeat(ref MaxRetry, ref doLoop, ref worker, "FPM ", ref DoLoopErrorMessage, Informessages.VABUSRCREAD6);
                            _BusConnector.pullAllTelegrammsLeft(Globals.PullTeleInTime);
                        }
                    }//solange do-Loop Check wahr ist
                    while (doLoop);


                    // Reached only after the loop ended normally; with endAfterFinisch false the
                    // worker is left running for the caller.
                    if (endAfterFinisch)
                    {
                        beendeBGWorkerEinheitlichundSicherOhneDisconnect(ref worker);
                    }

                }
                catch (Exception exp)
                {
                    // Exceptions from the loop propagate to the caller of this method.
                    throw exp;
                }

            }

            // The end log is written whether or not config mode could be set.
            LoggingHandler.Instance.WriteToLog(new Log(Globals.END,
                                                       System.Reflection.MethodBase.GetCurrentMethod(),
                                                       Globals.TypeMessageBox.Info)
                                                       , Globals.LogLevel.Info);
        }
        /// <summary>
        /// Reads the device identification, decodes a six-digit firmware number from it and
        /// compares it with the number in StringArrayToTransFer[3]. Returns 0 when the device
        /// number is lower, -1 when it is equal or higher, and -2 when config mode fails or the
        /// default firmware file is missing. The device comes from the fpmGerät parameter, not from
        /// the worker argument.
        /// </summary>
        private int checkFPMFirmware(BackgroundWorker worker, DoWorkEventArgs e, Globals.FPMGeräte fpmGerät, bool endAfterFinisch)
        {

            // Only StringArrayToTransFer[3] is used from the worker argument; it must parse as an
            // int or Convert.ToInt32 throws.
            BGWorkerDataPassModel CallBackArrayDatas = e.Argument as BGWorkerDataPassModel;

            int FPMAdress = GlobalHelpers.getFPMAdress(fpmGerät);
            // Stays -2 when config mode cannot be set, because the loop then never runs.
            int returnValue = -2; //keine Firmwaredatei im Standardordner

            RCSpeicherzellenAuslesen_PGB_Info = new CustomTransferModelFürProgessbarInfos();
            RCSpeicherzellenAuslesen_PGB_Info.BarText = "";
            RCSpeicherzellenAuslesen_PGB_Info.Überschrift = Informessages.VABUSFPMREAD2;
            RCSpeicherzellenAuslesen_PGB_Info.TextZeile1 = Informessages.VABUSREADFPMFirmwareCheck;
            RCSpeicherzellenAuslesen_PGB_Info.TextZeile2 = Informessages.FPMString + " " + GlobalHelpers.DecToHex(FPMAdress);
            RCSpeicherzellenAuslesen_PGB_Info.QuitProgress = new CommandViewModel("Ende", new RelayCommand(param => cancelBGWorker(worker, e, _BusConnector)));
            

            if (_BusConnector.inConfigModusSetzen(false))
            {
                try
                {

                    int MaxRetry = 0;
                    bool doLoop = true;
                    string DoLoopErrorMessage = "";

                    do
                    {
                        // Reset on each pass so a value from an earlier pass is not returned.
                        returnValue = -2;
                        DoLoopErrorMessage = "";

                        SendTelegramReturn SendStatus = new SendTelegramReturn();

                        int TelegrammStartAdress = FPMAdress;

                        RCSpeicherzellenAuslesen_PGB_Info.Progress = GlobalHelpers.ProgressbarPercentageRechner(TelegrammStartAdress, (TelegrammStartAdress + 1), 0);

                        RCSpeicherzellenAuslesen_PGB_Info.BarText = Informessages.ADRESSE + ": " + GlobalHelpers.DecToHex(TelegrammStartAdress);

                        worker.ReportProgress(Convert.ToInt32(RCSpeicherzellenAuslesen_PGB_Info.Progress), RCSpeicherzellenAuslesen_PGB_Info);

                        int TelestartArray = FPMAdress;

                        // Request telegram: device address, command byte 2, PC address; the reply
                        // bytes are then read through AXBusObject rather than from the returned
                        // status object.
                        byte[] SendTelegArray = new byte[] { (byte)TelestartArray,
                                                2,
                                                (byte)_BusConnector.PCAddress
                                              };

                        SendAndReceiveReturn RecieveStatus = _BusConnector.SendAndWaitForReceive(SendTelegArray, Globals.FPMReadKennung);

                        //Wenn Senden Und Empfangen Erfolgreich
                        if (RecieveStatus.SendStatus == Globals.SendErgebnis.SENDEN_ERFOLGREICH && RecieveStatus.ReceiveStatus == Globals.RecieveErgebnis.EMPFANGEN_ERFOLGREICH)
                        {
                            // Each reply byte is masked to 0..255 and reduced by 0x30, which turns
                            // an ASCII digit into its value; bytes 7 and 8 give the two leading
                            // digits, 5 and 6 the middle ones, 3 and 4 the last ones. Example:
                            // '1','2' at 7,8, '0','3' at 5,6 and '0','7' at 3,4 give 120307.
                            int FirmwareVersionGetestet = ((_BusConnector.AXBusObject.get_ReceivedTeleBytes(7) & 255) - 0x30) * 100000
                                                        + ((_BusConnector.AXBusObject.get_ReceivedTeleBytes(8) & 255) - 0x30) * 10000
                                                        + ((_BusConnector.AXBusObject.get_ReceivedTeleBytes(5) & 255) - 0x30) * 1000
                                                        + ((_BusConnector.AXBusObject.get_ReceivedTeleBytes(6) & 255) - 0x30) * 100
                                                        + ((_BusConnector.AXBusObject.get_ReceivedTeleBytes(3) & 255) - 0x30) * 10
                                                        + ((_BusConnector.AXBusObject.get_ReceivedTeleBytes(4) & 255) - 0x30);

                            // Only the existence of the default firmware file is checked here; its
                            // content is not read in this method.
                            if (File.Exists(Globals.DefaultFirmwarePath_INI))
                            {
                                // Example: a device number of 120307 against a reference of 120400
                                // returns 0; against 120307 or less it returns -1.
                                if (FirmwareVersionGetestet < Convert.ToInt32(CallBackArrayDatas.StringArrayToTransFer[3]))
                                {
                                    returnValue = 0; //Update möglich
                                }
                                else
                                {
                                    returnValue = -1; //kein Update nötig
                                }
                            }
                            else
                            {
                                // The user is told the default file is missing and the method
                                // returns -2 at once, so the endAfterFinisch cleanup does not run
                                // on this path.
                                showInfoMeldung(ref worker,
                                    "FPM - " + Informessages.FirmwareprüfungString,
                                    Informessages.VABUSREADCheckFirmwareDefaultFileNotExistError,
                                    Globals.TypeMessageBox.Info);

                                return -2;
                            }

                            // Any successful send and receive ends the loop after one pass;
                            // failures throw instead.
                            doLoop = false;

                        }
                        else
                        {
                            // This exception leaves the loop and is rethrown to the caller by the
                            // catch below.
                            throw new Exception(Informessages.VABUSREADFPMAntwortIdentifikation + Environment.NewLine
                                + Informessages.VABUSREADCheckFirmwareError + Environment.NewLine
                                + GlobalHelpers.erstelleLesbareAusgabeEinesTelegramArraysFürFehlermeldung(SendTelegArray,
                                Globals.TelegrammSendeArt.gesendet));
                        }


                        //Fehlermeldung?, irgentwas schief gelaufen, Starten wir einen erneuten Versuch.
                        if (!String.IsNullOrEmpty(DoLoopErrorMessage) && (MaxRetry <= initMaxRetry))
                        {
                            showInfoFehlerDecisionMeldungRepeat(ref MaxRetry, ref doLoop, ref worker, "FPM ", ref DoLoopErrorMessage, Informessages.VABUSRCREAD6);
                            _BusConnector.pullAllTelegrammsLeft(Globals.PullTeleInTime);

                        }
                    }//solange do-Loop Check wahr ist
                    while (doLoop);

                    // Worker cleanup runs only after a completed check, not on the early -2
                    // return.
                    if (endAfterFinisch)
                    {
                        beendeBGWorkerEinheitlichundSicherOhneDisconnect(ref worker);
                    }
                }
                catch (Exception exp)
                {
                    throw exp;
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Reads the template flash area of the device block by block and appends every received
        /// block to deplateData. Returns true after the whole range was read, and false when config
        /// mode fails, the worker was cancelled or any exception was caught; caught exceptions also
        /// end the worker through beendeBGWorkerEinheitlichundSicher.
        /// </summary>
        private bool leseFPMData(BackgroundWorker worker, DoWorkEventArgs e, bool endAfterFinisch, ref int[] deplateData)
        {
            LoggingHandler.Instance.WriteToLog(new Log(Globals.START,
                                                       System.Reflection.MethodBase.GetCurrentMethod(),
                                                       Globals.TypeMessageBox.Info,
                                                       endAfterFinisch),
                                                       Globals.LogLevel.Info);

            BGWorkerDataPassModel CallBackArrayDatas = e.Argument as BGWorkerDataPassModel;
            int FPMAdress = GlobalHelpers.getFPMAdress(CallBackArrayDatas.FPMGerätLesenOrderSchreiben);
            bool ret = false;

            RCSpeicherzellenAuslesen_PGB_Info = new CustomTransferModelFürProgessbarInfos();
            RCSpeicherzellenAuslesen_PGB_Info.BarText = "";
            RCSpeicherzellenAuslesen_PGB_Info.Überschrift = Informessages.VABUSFPMREAD2;
            RCSpeicherzellenAuslesen_PGB_Info.TextZeile1 = Informessages.VABUSREAD1;
            RCSpeicherzellenAuslesen_PGB_Info.TextZeile2 = Informessages.FPMString + " " + GlobalHelpers.DecToHex(FPMAdress);
            RCSpeicherzellenAuslesen_PGB_Info.QuitProgress = new CommandViewModel("Ende", new RelayCommand(param => cancelBGWorker(worker, e, _BusConnector)));

            if (_BusConnector.inConfigModusSetzen(false))
            {
                try
                {
                    // Cancellation is checked only once, before the flash read starts; the thrown
                    // exception goes to the catch, which ends the worker and returns false.
                    if (worker.CancellationPending)
                    {
                        throw new CumstomEmptyException();
                    }

                    string caption = Globals.FPMDATAFILE_READ;

                    // OpenOrCreate creates the file if it is absent and does not truncate an
                    // existing one; the using block closes the stream even when an exception
                    // leaves the read.
                    using (System.IO.FileStream fileStreamer = new System.IO.FileStream(caption, System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.Write))
                    {
                        LoggingHandler.Instance.WriteToLog(new Log("{" + fileStreamer.Name + "},FileStream geöffnet", Globals.TypeMessageBox.Info), Globals.LogLevel.Info);

                        // Config mode is set a second time; failing here throws, which the catch
                        // turns into a false result.
                        if (_BusConnector.inConfigModusSetzen(false))
                        {
                            FPMSetupModel aktuellesFPMSetUpModel = XMLProjectdataManager.Instance.ladeECFPMSetup(Globals.XMLTypes.tempXML);

                            //wieder --> Erkennung ob Master oder nicht
                            FPMFingerDataEintrag FPMMasterIDConfiguration = aktuellesFPMSetUpModel.getMasterFPMID();
                            // Without a master entry, the entry whose ID is the device enum value
                            // plus one is taken and marked as master DB, e.g. enum value 0 gives
                            // ID 1.
                            if (FPMMasterIDConfiguration == null)
                            {
                                FPMMasterIDConfiguration = aktuellesFPMSetUpModel.getFPMConfigFromID(((int)CallBackArrayDatas.FPMGerätLesenOrderSchreiben + 1)); FPMMasterIDConfiguration.MasterDB = true;
                            }


                            // The master entry's template data is cleared on the model loaded
                            // above before the read starts.
                            FPMMasterIDConfiguration.TemplateData = "";

                            // End address is 0x30000 plus 620 per user; example: 10 users give
                            // 0x30000 + 6200 = 202808.
                            int FlashAddressEndeDONOTCHANGE_HEX = 0x00030000 + 620 * aktuellesFPMSetUpModel.FPMMasterDBUsers;

                            // The loop is inclusive and steps by 64, so the last block may reach
                            // past the end address; with 10 users blocks start at 196608, 196672,
                            // up to 202752, which is 97 blocks or 6208 bytes.
                            for (int actualFlashAdress = 0x00030000; actualFlashAdress <= FlashAddressEndeDONOTCHANGE_HEX; actualFlashAdress += 64)
                            {
                                // Reset for every block; the flag stays true until this block's
                                // reply is accepted or the prompt clears it.
                                int RCSpeicherzellenlesenCurrentRetries = 0;
                                bool RCSpeicherzellenlesenSchreiben = true;
                                string RCSpeicherzellenlesenErrorMessage = "";

                                do
                                {
                                    RCSpeicherzellenlesenErrorMessage = "";
                                    SendTelegramReturn SendStatus = new SendTelegramReturn();

                                    int TelegrammStartAdress = FPMAdress;
                                    // Telegram: device address, command 3, PC address, the flash
                                    // address as four bytes lowest first, then the block length.
                                    // Example: 0x30040 is sent as 0x40, 0x00, 0x03, 0x00.
                                    byte[] SendTelegArray = new byte[] { (byte)TelegrammStartAdress,
                                                                    (byte)GlobalHelpers.HexToDec("3"),
                                                                    (byte)_BusConnector.PCAddress,
                                                                    (byte)(actualFlashAdress & 255), // Adress Low
                                                                    (byte)(actualFlashAdress/256 & 255), // Adress Low mid
                                                                    (byte)(actualFlashAdress/65536 & 255), // Adress mid high
                                                                    (byte)(actualFlashAdress/16777216 & 255), // Adress high
                                                                    0 // Länge
                                                                  };

                                    // Limits the length so a block never runs past 0x3FFFF.
                                    // Example: at 0x3FFE0, adding 64 exceeds 0x3FFFF, so the
                                    // length becomes 0x3FFFF - 0x3FFE0 + 1 = 32.
                                    if ((actualFlashAdress + 64) > 0x3FFFF)
                                    {
                                        SendTelegArray[7] = (byte)(0x3FFFF - actualFlashAdress + 1);

                                    }
                                    else
                                    {
                                        SendTelegArray[7] = 64;
                                    }

                                    // The same second argument, Globals.FPMErmittleAnzahlUser, is
                                    // used by the CRC request further down.
                                    SendAndReceiveReturn RecieveStatus = _BusConnector.SendAndWaitForReceive(SendTelegArray, Globals.FPMErmittleAnzahlUser);

                                    //Wenn Senden Und Empfangen Erfolgreich
                                    if (RecieveStatus.SendStatus == Globals.SendErgebnis.SENDEN_ERFOLGREICH && RecieveStatus.ReceiveStatus == Globals.RecieveErgebnis.EMPFANGEN_ERFOLGREICH)
                                    {
                                        // Inside the success branch, a receive status equal to
                                        // 0xF3 or with the 0x1000 bit set is reported as a
                                        // checksum error and the block is requested again.
                                        if (RecieveStatus.ReceiveStatus == GlobalHelpers.HexToDec("F3") || (RecieveStatus.ReceiveStatus & GlobalHelpers.HexToDec("1000")) == GlobalHelpers.HexToDec("1000"))
                                        {
                                            RCSpeicherzellenlesenErrorMessage = Informessages.VABUSFPMREADCheckSumError;
                                        }
                                        else
                                        {
                                            // Byte 1 of the received telegram must be 0x11 for the
                                            // block to be accepted; any other code sets a flash
                                            // content error and leads to a retry.
                                            byte FPMDatenrückmeldung = (byte)_BusConnector.AXBusObject.get_ReceivedTeleBytes(1);

                                            if (FPMDatenrückmeldung == GlobalHelpers.HexToDec("11"))
                                            {
                                                short i = 0;

                                                byte[] testtest = new byte[BusConnector.AXBusObject.ReceivedTeleLen];

                                                for (i = 0; i < BusConnector.AXBusObject.ReceivedTeleLen; i++)
                                                {
                                                    testtest[i] = Convert.ToByte(BusConnector.AXBusObject.get_ReceivedTeleBytes(i));  //Converted den Wert des Empfangenen Bytes in den einE ByteArray
                                                }

                                                // The helper is given 3 and the bus connector and
                                                // returns this block's received data values as ints.
                                                int[] templateDataReceived = GlobalHelpers.readBytesFromBusTelegrammRight(3, BusConnector);


                                                // Concat copies into a new array per block and the
                                                // caller's array is replaced through ref, in request
                                                // order. deplateData must not be null on entry:
                                                // Concat then throws ArgumentNullException, and the
                                                // catch turns that into false.
                                                deplateData = deplateData.Concat(templateDataReceived).ToArray();

                                                // Clearing the flag accepts this block and moves on
                                                // to the next address.
                                                RCSpeicherzellenlesenSchreiben = false;
                                            }
                                            else
                                            {
                                                RCSpeicherzellenlesenErrorMessage = Informessages.VABUSFPMReadFlashInhaltCheck;
                                            }
                                        }


                                    }
                                    else
                                    {
                                        // A failed send or receive sets an error text and goes to
                                        // the prompt, where the ID and firmware reads throw
                                        // instead.
                                        RCSpeicherzellenlesenErrorMessage = Informessages.VABUSFPMREAD_ReadFlashError;
                                    }

                                    //Fehlermeldung?, irgentwas schief gelaufen, Starten wir einen erneuten Versuch.
                                    if (!String.IsNullOrEmpty(RCSpeicherzellenlesenErrorMessage) && (RCSpeicherzellenlesenCurrentRetries <= initMaxRetry))
                                    {
                                        // Each block has its own retry counter. Answering No,
                                        // or running out of retries, makes the prompt throw; the
                                        // catch below then ends the read with false.
                                        showInfoFehlerDecisionMeldungRepeat(ref RCSpeicherzellenlesenCurrentRetries, ref RCSpeicherzellenlesenSchreiben, ref worker,
                                                                             "FPM ", ref RCSpeicherzellenlesenErrorMessage, Informessages.VABUSRCREAD6);
                                        _BusConnector.pullAllTelegrammsLeft(Globals.PullTeleInTime);
                                    }
                                }//solange do-Loop Check wahr ist
                                while (RCSpeicherzellenlesenSchreiben);

                                // 196608 is 0x30000, so the third argument is the offset of the
                                // current block from the start of the range 0x30000 to the end
                                // address.
                                RCSpeicherzellenAuslesen_PGB_Info.Progress = GlobalHelpers.ProgressbarPercentageRechner(0x00030000, FlashAddressEndeDONOTCHANGE_HEX, actualFlashAdress - 196608);

                                // The bar text shows decimal addresses, e.g. 196672/202808.
                                RCSpeicherzellenAuslesen_PGB_Info.BarText = Informessages.VABUSFPMREADSpeicherZelle + ": " + actualFlashAdress + "/" + FlashAddressEndeDONOTCHANGE_HEX;

                                worker.ReportProgress(Convert.ToInt32(RCSpeicherzellenAuslesen_PGB_Info.Progress), RCSpeicherzellenAuslesen_PGB_Info);
                            }
                        }
                        else
                        {
                            // Thrown inside the using block, so the file is closed before the
                            // catch below handles it.
                            throw new Exception(Informessages.VABUSERRORReconnect);
                        }
                    }


                    // Worker cleanup runs only after every block was read.
                    if (endAfterFinisch)
                    {
                        beendeBGWorkerEinheitlichundSicherOhneDisconnect(ref worker);
                    }
                }
                catch (Exception exp)
                {
                    // Every exception, the cancellation one included, ends the worker with that
                    // exception and gives false; deplateData keeps the blocks appended so far.
                    beendeBGWorkerEinheitlichundSicher(ref worker, "", ref exp);
                    return false;
                }

                // ret only feeds the end log; the method returns the literal value.
                ret = true;

                LoggingHandler.Instance.WriteToLog(new Log(Globals.END,
                                                       System.Reflection.MethodBase.GetCurrentMethod(),
                                                       Globals.TypeMessageBox.Info,
                                                       ret),
                                                       Globals.LogLevel.Info);
                return true;
            }
            // Reached only when the first config mode switch failed; no worker cleanup runs on
            // this path.
            ret = false;

            LoggingHandler.Instance.WriteToLog(new Log(Globals.END,
                                                       System.Reflection.MethodBase.GetCurrentMethod(),
                                                       Globals.TypeMessageBox.Info,
                                                       ret),
                                                       Globals.LogLevel.Info);
            return false;
        }

        /// <summary>
        /// Asks the device for the CRC32 of its master template database and stores it as DataCRC32
        /// on the master entry of the setup model. Returns true after a valid reply, and false when
        /// config mode fails or the device answers with 0x02 in byte 3. Send or receive failures
        /// and unexpected replies go to the retry prompt instead of throwing.
        /// </summary>
        private bool ermittleCRC32DerTemplates(BackgroundWorker worker, DoWorkEventArgs e, bool endAfterFinisch)
        {
            LoggingHandler.Instance.WriteToLog(new Log(Globals.START,
                                                       System.Reflection.MethodBase.GetCurrentMethod(),
                                                       Globals.TypeMessageBox.Info),
                                                       Globals.LogLevel.Info);

            BGWorkerDataPassModel CallBackArrayDatas = e.Argument as BGWorkerDataPassModel;

            int FPMAdress = GlobalHelpers.getFPMAdress(CallBackArrayDatas.FPMGerätLesenOrderSchreiben);
            string hex = "";

            RCSpeicherzellenAuslesen_PGB_Info = new CustomTransferModelFürProgessbarInfos();
            RCSpeicherzellenAuslesen_PGB_Info.BarText = "";
            RCSpeicherzellenAuslesen_PGB_Info.Überschrift = Informessages.VABUSFPMREAD2;
            RCSpeicherzellenAuslesen_PGB_Info.TextZeile1 = Informessages.VABUSREADFPMErmittleCRC;
            RCSpeicherzellenAuslesen_PGB_Info.TextZeile2 = Informessages.FPMString + " " + GlobalHelpers.DecToHex(FPMAdress);
            RCSpeicherzellenAuslesen_PGB_Info.QuitProgress = new CommandViewModel("Ende", new RelayCommand(param => cancelBGWorker(worker, e, _BusConnector)));

            // Loaded before the config mode check, so it is read even when that check fails.
            FPMSetupModel aktuellesFPMSetUpModel = XMLProjectdataManager.Instance.ladeECFPMSetup(Globals.XMLTypes.tempXML);

            if (_BusConnector.inConfigModusSetzen(false))
            {
                try
                {
                    int MaxRetry = 0;
                    bool doLoop = true;
                    string DoLoopErrorMessage = "";



                    do
                    {
                        DoLoopErrorMessage = "";
                        SendTelegramReturn SendStatus = new SendTelegramReturn();

                        int TelegrammStartAdress = FPMAdress;
                        RCSpeicherzellenAuslesen_PGB_Info.Progress = GlobalHelpers.ProgressbarPercentageRechner(TelegrammStartAdress, (TelegrammStartAdress + 1), 0);

                        RCSpeicherzellenAuslesen_PGB_Info.BarText = Informessages.ADRESSE + ": " + GlobalHelpers.DecToHex(TelegrammStartAdress);

                        worker.ReportProgress(Convert.ToInt32(RCSpeicherzellenAuslesen_PGB_Info.Progress), RCSpeicherzellenAuslesen_PGB_Info);

                        int TelestartArray = FPMAdress;

                        // Telegram: device address, command 6, PC address and a fourth byte of 2.
                        byte[] SendTelegArray = new byte[] { (byte)TelestartArray,
                                                (byte)GlobalHelpers.HexToDec("6"),
                                                (byte)_BusConnector.PCAddress,
                                                2 //2 MasterDB
                                              };

                        SendAndReceiveReturn RecieveStatus = _BusConnector.SendAndWaitForReceive(SendTelegArray, Globals.FPMErmittleAnzahlUser);

                        //Wenn Senden Und Empfangen Erfolgreich
                        if (RecieveStatus.SendStatus == Globals.SendErgebnis.SENDEN_ERFOLGREICH && RecieveStatus.ReceiveStatus == Globals.RecieveErgebnis.EMPFANGEN_ERFOLGREICH)
                        {
                            //Empfangenes Telegramm prüfen - Kommt wirklich vom FPM bzw. von der erwartete Quelle   
                            int CheckSenderName = BusConnector.AXBusObject.get_ReceivedTeleBytes(0x00) & 255;
                            int CheckCommand = BusConnector.AXBusObject.get_ReceivedTeleBytes(0x01) & 255;
                            int CheckTargetAdress = BusConnector.AXBusObject.get_ReceivedTeleBytes(0x02) & 255;
                            int CheckMasterDBAdress = BusConnector.AXBusObject.get_ReceivedTeleBytes(0x03) & 255;

                            // The reply must be addressed back to the PC in byte 0, carry 0x12 in
                            // byte 1, name this device in byte 2 and hold 0x01 in byte 3 to be
                            // accepted; the same header with 0x02 in byte 3 is handled as the
                            // error reply below.
                            if (CheckSenderName == _BusConnector.PCAddress && CheckCommand == 0x12 && CheckTargetAdress == (byte)TelestartArray && CheckMasterDBAdress == 0x01)
                            {
                                // Bytes 4 to 7 of the reply are passed to the helper, which writes
                                // a hex string into hex by ref.
                                GlobalHelpers.extractCRC32CodeFom4Bytes(ref hex, (byte)BusConnector.AXBusObject.get_ReceivedTeleBytes(4), (byte)BusConnector.AXBusObject.get_ReceivedTeleBytes(5), (byte)BusConnector.AXBusObject.get_ReceivedTeleBytes(6), (byte)BusConnector.AXBusObject.get_ReceivedTeleBytes(7));

                                // Parsed as base 16 into a signed int, so values above 7FFFFFFF
                                // come out negative: FFFFFFFF gives -1, while 0000ABCD gives
                                // 43981.
                                int crc32 = Convert.ToInt32(hex, 16);

                                // The value goes to the console here and to the log further down.
                                Console.WriteLine("CRC CHECKSUM FROM FPM: {0}", crc32);

                                // If no entry is marked as master, the configuration of the
                                // selected device is used instead and marked as the master DB.
                                FPMFingerDataEintrag masterEintrag = aktuellesFPMSetUpModel.getMasterFPMID();
                                if (masterEintrag == null)
                                {
                                    masterEintrag = aktuellesFPMSetUpModel.getFPMConfigFromID(((int)CallBackArrayDatas.FPMGerätLesenOrderSchreiben + 1)); masterEintrag.MasterDB = true;
                                }
                                // The CRC is stored on the model instance loaded at the start of
                                // this method.
                                masterEintrag.DataCRC32 = crc32;

                                string aus = "Gelesene CRC-Nummer: " + masterEintrag.DataCRC32 + Environment.NewLine + "Hex: " + hex;

                                LoggingHandler.Instance.WriteToLog(new Log(aus, Globals.TypeMessageBox.Info), Globals.LogLevel.Info);

                                doLoop = false;
                            }
                            //Rückmeldung vom Fehler
                            else if (CheckSenderName == _BusConnector.PCAddress && CheckCommand == 0x12 && CheckTargetAdress == (byte)TelestartArray && CheckMasterDBAdress == 0x02)
                            {
                                // The user is warned and the method returns false at once, without
                                // the endAfterFinisch cleanup.
                                showInfoMeldung(ref worker, "FPM -", Informessages.VABUSFPMREADCRCTemplateBrockenError, Globals.TypeMessageBox.Warnung);
                                LoggingHandler.Instance.WriteToLog(new Log(Globals.END,
                                                       System.Reflection.MethodBase.GetCurrentMethod(),
                                                       Globals.TypeMessageBox.Info),
                                                       Globals.LogLevel.Info);
                                return false;
                            }
                            else
                            {
                                // Any other reply header counts as a wrong answer and leads to the
                                // retry prompt with the sent telegram in the message.
                                DoLoopErrorMessage = Informessages.VABUSFPMReadFlashInhaltCheck + Environment.NewLine
                                    + GlobalHelpers.erstelleLesbareAusgabeEinesTelegramArraysFürFehlermeldung(SendTelegArray, Globals.TelegrammSendeArt.gesendet);
                            }

                        }
                        else
                        {
                            // A failed send or receive is retried through the prompt here rather
                            // than thrown.
                            DoLoopErrorMessage = Informessages.VABUSREADCRC32Fehler + Environment.NewLine +
                                GlobalHelpers.erstelleLesbareAusgabeEinesTelegramArraysFürFehlermeldung(SendTelegArray, Globals.TelegrammSendeArt.gesendet);
                        }


                        //Fehlermeldung?, irgentwas schief gelaufen, Starten wir einen erneuten Versuch.
                        if (!String.IsNullOrEmpty(DoLoopErrorMessage) && (MaxRetry <= initMaxRetry))
                        {
                            showInfoFehlerDecisionMeldungRepeat(ref MaxRetry, ref doLoop, ref worker, "FPM ", ref DoLoopErrorMessage, Informessages.VABUSRCREAD6);
                            // Left-over telegrams are pulled through Instance.BusConnector here,
                            // where the other methods use _BusConnector.
                            Instance.BusConnector.pullAllTelegrammsLeft(Globals.PullTeleInTime);

                        }
                    }//solange do-Loop Check wahr ist
                    while (doLoop);

                    // Worker cleanup runs only after a CRC was stored.
                    if (endAfterFinisch)
                    {
                        beendeBGWorkerEinheitlichundSicherOhneDisconnect(ref worker);
                    }
                }
                catch (Exception exp)
                {

                    // Exceptions from the loop propagate to the caller.
                    throw exp;
                }
            }
            else
            {
                // Config mode could not be set, so no request was sent and the method returns
                // false.
                LoggingHandler.Instance.WriteToLog(new Log(Globals.END,
                                                  System.Reflection.MethodBase.GetCurrentMethod(),
                                                  Globals.TypeMessageBox.Info),
                                                  Globals.LogLevel.Info);
                return false;
            }

            LoggingHandler.Instance.WriteToLog(new Log(Globals.END,
                                                  System.Reflection.MethodBase.GetCurrentMethod(),
                                                  Globals.TypeMessageBox.Info),
                                                  Globals.LogLevel.Info);
            // Reached only after a CRC reply with 0x01 in byte 3 ended the loop.
            return true;
        }


    }
}
