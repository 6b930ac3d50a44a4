/*
 * Reads the CRC32 checksum of an FPM's fingerprint template area over the bus and checks it
 * against a master checksum, or against one computed locally from stored template data. It also
 * erases and reprograms DRM devices. Every bus routine first enters config mode and then runs a
 * retry loop. Each pass sends a telegram with SendAndWaitForReceive, classifies the reply bytes,
 * and on failure builds FehlerText, asks the user whether to repeat, and drains leftover
 * telegrams. The background-worker variants report through the shared
 * RCSpeicherzellenAuslesen_PGB_Info progress model, while the OhneBG variants show dialogs
 * directly. For DRM, schreibeDRMPriv runs erase, then configuration programming, then reset for
 * each device in that order.
 */
namespace ZalnoZo.Controller
{
    #region Using Statements

    using Tallavel.Vabus.Interfaces;
    using ZalnoZo.Controller.VaBus;
    using ZalnoZo.Controller.VaBus.HelferDatenModels;
    using ZalnoZo.Data;
    using ZalnoZo.DataAccess;
    using ZalnoZo.Helpers;
    using ZalnoZo.Helpers.CRCBerechnung;
    using ZalnoZo.Helpers.Datatypes;
    using ZalnoZo.Model.Zutrittskontrolle.FMP;
    using ZalnoZo.Resources;
    using ZalnoZo.ViewModel;
    using ZalnoZo.ViewModel.Zutrittskontrolle;
    using System;
    using System.ComponentModel;
    using System.Reflection;
    using System.Threading;
    using System.Windows.Forms;
    using static ZalnoZo.Data.Globals;

    #endregion Using Statements

    /// <summary>
    /// Singleton class that handles all interactions with the bus device and the communication with all bus-devices.
    /// This class should not hold any information regarding a specific project. Only if the user trys to use a specific
    /// bus-device it should be handles here as the last chance for the program to not communicate with blocked bus-devices.
    /// </summary>
    public partial class VABusController : MainModelNotificationClass
    {
        /// <summary>
        /// Returns true only when the FPM answers with status 1 and its CRC equals the master
        /// entry's DataCRC32. It returns false when config mode cannot be entered, when the FPM
        /// reports status 2, or when the CRCs differ.
        /// </summary>
        public bool ermittleCRC32UndVergleicheMitMasterFPM_OhneBG(Globals.FPMGeräte fpmZumTesten)
        {
            bool blnCommandoSuccess = false;
            // The FPM enum value is mapped to its bus address, which is used both as the telegram
            // target and to check that the reply came from the same device.
            int fpmadresse = GlobalHelpers.getFPMAdress(fpmZumTesten);
            string CRCCode = "";
            // The temp project XML is loaded before any bus traffic, and setFPMAsMaster below acts
            // on this loaded instance.
            FPMSetupModel tmpModelMaster = XMLProjectdataManager.Instance.ladeECFPMSetup(Globals.XMLTypes.tempXML);

            // If config mode cannot be entered, no telegram is sent and the method returns false.
            if (_BusConnector.inConfigModusSetzen(false)== true)
            {
                try
                {
                    // numRetrying and tryIsNeeded are handed by ref to the retry dialog helper, so
                    // that helper can change both and decide whether the loop repeats.
                    int numRetrying = 0;
                    bool tryIsNeeded = true;
                    string FehlerText = "";
                    do
                    {
                        FehlerText = "";
                        SendTelegramReturn returnResultSendTelegram = new SendTelegramReturn();

                        int tmpadress = fpmadresse;
                        // The request telegram holds: target FPM address, the command byte
                        // converted from hex "6", the PC address as sender, and the value 2.
                        byte[] tmpTele = { (byte)tmpadress, (byte)GlobalHelpers.HexToDec("6"), (byte)_BusConnector.PCAddress, 2 };
                        // The timeout passed here is Globals.FPMErmittleAnzahlUser, the same value
                        // used by the background variant of this CRC request.
                        SendAndReceiveReturn resultSpezial = _BusConnector.SendAndWaitForReceive(tmpTele, Globals.FPMErmittleAnzahlUser);
                        if (resultSpezial.SendStatus == 0 && resultSpezial.ReceiveStatus == 0)
                        {
                            // The reply bytes are read from the ActiveX bus object, not from
                            // resultSpezial. Masking with 0xFF keeps only the low byte, so the
                            // comparisons against byte values below work.
                            int rcv_0 = BusConnector.AXBusObject.get_ReceivedTeleBytes((short)0) & 0xFF;
                            int rcv_1 = BusConnector.AXBusObject.get_ReceivedTeleBytes((short)1) & 0xFF;
                            int rcv_2 = BusConnector.AXBusObject.get_ReceivedTeleBytes((short)2) & 0xFF;
                            int rcv_3 = BusConnector.AXBusObject.get_ReceivedTeleBytes((short)3) & 0xFF;
                            // A reply counts only if it is addressed to the PC, has 18 in byte 1,
                            // and comes from the queried FPM. Byte 3 then selects the case: 1
                            // means the CRC is in bytes 4 to 7, 2 means the broken-template error,
                            // and any other value, including 0, falls into the retry branch.
                            if (rcv_0 == _BusConnector.PCAddress && rcv_1 == 18 && rcv_2 == (byte)tmpadress && rcv_3 == 1)
                            {
                                // Reply bytes 4 to 7 are combined into the hex string CRCCode,
                                // which is parsed as an integer further down.
                                GlobalHelpers.extractCRC32CodeFom4Bytes(ref CRCCode,
                                (byte)BusConnector.AXBusObject.get_ReceivedTeleBytes((short)4),
                                (byte)BusConnector.AXBusObject.get_ReceivedTeleBytes((short)5),
                                (byte)BusConnector.AXBusObject.get_ReceivedTeleBytes((short)6),
                                (byte)BusConnector.AXBusObject.get_ReceivedTeleBytes((short)7), true);

                                // Fall wenn noch nie ein FPM gelesen wurde, setze erstes als Master
                                if (tmpModelMaster.FPMForProjectReadYet == false || tmpModelMaster.getMasterFPMID() == null)
                                {
                                    // The enum value is shifted by one before being used as the
                                    // master ID, so an FPM with enum value 0 is registered as 1.
                                    tmpModelMaster.setFPMAsMaster((int)(fpmZumTesten + 1), true);
                                }

                                // The master CRC is taken as a stored integer, so both sides of
                                // the comparison below are plain signed ints.
                                int mastercrc = tmpModelMaster.getMasterFPMID().DataCRC32;
                                Console.WriteLine("MASTER CHECKSUM: " + mastercrc);

                                // Convert.ToInt32 with base 16 reads eight hex digits as a
                                // two's-complement value, so a CRC whose top bit is set becomes
                                // negative; for example, "FFFFFFFF" gives -1. The stored master
                                // value must follow the same convention for the check to pass.
                                int converted = Convert.ToInt32(CRCCode, 16);
                                Console.WriteLine("READ CHECKUSUM: " + converted);

                                // Both values are logged in decimal, so a mismatch can be traced
                                // after the dialog is gone.
                                string log = String.Format("FPM Checksum comparison: Internal CRC {0}, External CRC {1}", mastercrc, converted);
                                LoggingHandler.Instance.WriteToLog(new Log(log, TypeMessageBox.Info));

                                //If CRC matches, continue
                                if (mastercrc == converted)
                                {
                                    //Device can be programmed
                                    blnCommandoSuccess = true;
                                }

                                // Any status-1 reply ends the loop. A CRC mismatch is not retried
                                // and simply leaves the result false.
                                tryIsNeeded = false;
                            }
                            else if (rcv_0 == _BusConnector.PCAddress && rcv_1 == 18 && rcv_2 == (byte)tmpadress && rcv_3 == 2)
                            {
                                // Status 2 shows a modal box and ends the loop without a retry
                                // dialog, so the method returns false.
                                MessageController.InfoBoxasDialog(Informessages.VABUSFPMREADCRCTemplateBrockenError);
                                blnCommandoSuccess = false;
                                tryIsNeeded = false;
                            }
                            else
                            {
                                // An unexpected reply header is treated as an error. The message
                                // includes a readable dump of the telegram that was sent.
                                FehlerText = Informessages.VABUSFPMReadFlashInhaltCheck + Environment.NewLine + GlobalHelpers.erstelleLesbareAusgabeEinesTelegramArraysFürFehlermeldung(tmpTele, TelegrammSendeArt.gesendet);
                            }
                        }
                        else
                        {
                            // If send or receive status is non-zero, the transport failed, and the
                            // CRC read error text is used for the retry dialog.
                            FehlerText = Informessages.VABUSREADCRC32Fehler + Environment.NewLine + GlobalHelpers.erstelleLesbareAusgabeEinesTelegramArraysFürFehlermeldung(tmpTele, TelegrammSendeArt.gesendet);
                        }

                        // The retry dialog is shown only while an error text is set and the
                        // counter has not passed initMaxRetry. After it, leftover telegrams are
                        // pulled off the bus so an old reply is not taken as the answer to the
                        // next attempt.
                        if (!String.IsNullOrEmpty(FehlerText) && numRetrying <= initMaxRetry)
                        {
                            doWhileRepeterStopDecistionMeldung(ref numRetrying, ref tryIsNeeded, ref FehlerText, Informessages.VABUSRCREAD6);
                            Instance.BusConnector.pullAllTelegrammsLeft(Globals.PullTeleInTime);
                        }
                    } while (tryIsNeeded);
                }
                catch (Exception ex)
                {
                    // Exceptions from the bus calls or the hex parse go to the caller. The boolean
                    // result is then never returned.
                    throw ex;
                }
            }
            else
            {
                return blnCommandoSuccess;
            }
            return blnCommandoSuccess;
        }

        /// <summary>
        /// Ermittelt die CRC32 Checksumme des Finger-Template-Bereiches
        /// Darf Programmiermodus nicht verlassen bzw. kann für andere Auslesen zustätzlich aufgerufen werden
        /// Nutzt die Bakgroundworker Methode
        /// </summary>
        private bool ermittleCRC32DerTemplatesOhneSaveInMaster(BackgroundWorker worker, DoWorkEventArgs e, int fpmadresse, bool endAfterFinisch ,ref int CRCCode)
        {
            //Variablen Initilaisieren
            int adresseInt = 0;
            //Selbe Variablen definierne wie beim FPM-Lesen nachdem ANZAHL USER und bla gelesen wurde, mussen wir hier auch hexadresse setzen wegen Rückmeldungen
            if (e != null)
            {
                // When worker arguments are present, the address comes from the pass model and the
                // fpmadresse parameter is ignored. Otherwise the parameter is used, and e stays
                // null for the cancel command below.
                BGWorkerDataPassModel dataPass = e.Argument as BGWorkerDataPassModel;
                adresseInt = GlobalHelpers.getFPMAdress(dataPass.FPMGerätLesenOrderSchreiben);
            }
            else
            {
                adresseInt = fpmadresse;
            }

            // The hex string filled from the reply is parsed into the ref parameter CRCCode.
            // CRCCode keeps its incoming value on every path that never parses a CRC.
            String tmpCRCCode = "";
            // Erstelle ein HexCode für Rückgabe
            RCSpeicherzellenAuslesen_PGB_Info = new CustomTransferModelFürProgessbarInfos();
            RCSpeicherzellenAuslesen_PGB_Info.BarText = "";
            RCSpeicherzellenAuslesen_PGB_Info.Überschrift = Informessages.VABUSFPMREAD2;
            RCSpeicherzellenAuslesen_PGB_Info.TextZeile1 = Informessages.VABUSREADFPMErmittleCRC;
            RCSpeicherzellenAuslesen_PGB_Info.TextZeile2 = Informessages.FPMString + " " + GlobalHelpers.DecToHex(adresseInt);
            // The "Ende" button cancels through cancelBGWorker with this worker, its event args
            // and the bus connector.
            RCSpeicherzellenAuslesen_PGB_Info.QuitProgress = new CommandViewModel("Ende", new RelayCommand(param => cancelBGWorker(worker, e, _BusConnector)));

            FPMSetupModel tmpModelMaster = XMLProjectdataManager.Instance.ladeECFPMSetup(Globals.XMLTypes.tempXML);

            if (_BusConnector.inConfigModusSetzen(false) == true)
            {
                try
                {
                    int numRetrying = 0;
                    bool tryIsNeeded = true;
                    string FehlerText = "";
                    do
                    {
                        // Leftover telegrams are drained before every attempt, not only after
                        // errors as in the OhneBG variant, so the first reply read belongs to this
                        // request.
                        BusConnector.pullAllTelegrammsLeft(Globals.PullTeleInTime);

                        FehlerText = "";
                        SendTelegramReturn returnResultSendTelegram = new SendTelegramReturn();
                        int tmpadress = adresseInt;
                        RCSpeicherzellenAuslesen_PGB_Info.Progress = GlobalHelpers.ProgressbarPercentageRechner(tmpadress, tmpadress+1, 0);
                        RCSpeicherzellenAuslesen_PGB_Info.BarText = Informessages.ADRESSE + ": " + GlobalHelpers.DecToHex(tmpadress);
                        // Progress is reported as an int percentage, together with the info model
                        // the UI reads its texts from.
                        worker.ReportProgress(Convert.ToInt32(RCSpeicherzellenAuslesen_PGB_Info.Progress), RCSpeicherzellenAuslesen_PGB_Info);

                        // This is the same request telegram as in the OhneBG variant: target
                        // address, command byte from hex "6", PC address, and the value 2.
                        byte[] tmpTele = { (byte)tmpadress, (byte)GlobalHelpers.HexToDec("6"), (byte)_BusConnector.PCAddress, 2 };
                        SendAndReceiveReturn resultSpezial = _BusConnector.SendAndWaitForReceive(tmpTele, Globals.FPMErmittleAnzahlUser);
                        if (resultSpezial.SendStatus == 0 && resultSpezial.ReceiveStatus == 0)
                        {
                            int rcv_0 = BusConnector.AXBusObject.get_ReceivedTeleBytes((short)0) & 0xFF;
                            int rcv_1 = BusConnector.AXBusObject.get_ReceivedTeleBytes((short)1) & 0xFF;
                            int rcv_2 = BusConnector.AXBusObject.get_ReceivedTeleBytes((short)2) & 0xFF;
                            int rcv_3 = BusConnector.AXBusObject.get_ReceivedTeleBytes((short)3) & 0xFF;
                            // Unlike the OhneBG variant, both status 1 and status 0 are accepted
                            // here. Each parses bytes 4 to 7 into CRCCode and ends the loop.
                            if (rcv_0 == _BusConnector.PCAddress && rcv_1 == 18 && rcv_2 == (byte)tmpadress && rcv_3 == 1)
                            {
                                GlobalHelpers.extractCRC32CodeFom4Bytes(ref tmpCRCCode,
                                (byte)BusConnector.AXBusObject.get_ReceivedTeleBytes((short)4),
                                (byte)BusConnector.AXBusObject.get_ReceivedTeleBytes((short)5),
                                (byte)BusConnector.AXBusObject.get_ReceivedTeleBytes((short)6),
                                (byte)BusConnector.AXBusObject.get_ReceivedTeleBytes((short)7), true);
                                // The base-16 parse yields a negative int when the top bit of the
                                // CRC is set, matching the int that the comparison methods below
                                // expect.
                                CRCCode = Convert.ToInt32(tmpCRCCode, 16);
                                tryIsNeeded = false;
                            }
                            else if (rcv_0 == _BusConnector.PCAddress && rcv_1 == 18 && rcv_2 == (byte)tmpadress && rcv_3 == 0)
                            {
                                GlobalHelpers.extractCRC32CodeFom4Bytes(ref tmpCRCCode,
                                (byte)BusConnector.AXBusObject.get_ReceivedTeleBytes((short)4),
                                (byte)BusConnector.AXBusObject.get_ReceivedTeleBytes((short)5),
                                (byte)BusConnector.AXBusObject.get_ReceivedTeleBytes((short)6),
                                (byte)BusConnector.AXBusObject.get_ReceivedTeleBytes((short)7), true);
                                CRCCode = Convert.ToInt32(tmpCRCCode, 16);
                                tryIsNeeded = false;
                            }
                            else
                            {
                                // Status 2 shows a warning through the worker and returns false at
                                // once. The worker is not finished even when endAfterFinisch is
                                // true, and CRCCode is left unchanged.
                                if (rcv_0 == _BusConnector.PCAddress && rcv_1 == 18 && rcv_2 == (byte)tmpadress && rcv_3 == 2)
                                {
                                    showInfoMeldung(ref worker, "FPM -", Informessages.VABUSFPMREADCRCTemplateBrockenError, TypeMessageBox.Warnung);
                                    return false;
                                }

                                // Any other reply header is treated as a flash-content error and
                                // goes to the retry dialog.
                                FehlerText = Informessages.VABUSFPMReadFlashInhaltCheck + Environment.NewLine + GlobalHelpers.erstelleLesbareAusgabeEinesTelegramArraysFürFehlermeldung(tmpTele, TelegrammSendeArt.gesendet);
                            }
                        }
                        else
                        {
                            FehlerText = Informessages.VABUSREADCRC32Fehler + Environment.NewLine + GlobalHelpers.erstelleLesbareAusgabeEinesTelegramArraysFürFehlermeldung(tmpTele, TelegrammSendeArt.gesendet);
                        }

                        if (!String.IsNullOrEmpty(FehlerText) && numRetrying <= initMaxRetry)
                        {
                            // This is the worker-based retry dialog, labelled "FPM ". It receives
                            // the counter, the loop flag and the worker by ref.
                            showInfoFehlerDecisionMeldungRepeat(ref numRetrying, ref tryIsNeeded, ref worker,"FPM ", ref FehlerText, Informessages.VABUSRCREAD6);
                            Instance.BusConnector.pullAllTelegrammsLeft(Globals.PullTeleInTime);
                        }
                    } while (tryIsNeeded);
                    // The worker is finished (without disconnecting) only when the caller asks for
                    // it. Callers that chain more reads pass false so the programming session
                    // stays open.
                    if (endAfterFinisch == true)
                        beendeBGWorkerEinheitlichundSicherOhneDisconnect(ref worker);

                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
            else
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Methode sendet Mitteilung an FMP, welcher Finger nach NextMasterTemplateNeeded04 im Fpm sein soll  (addVal zu Startadresse von  MasterTemplate)
        /// </summary>
        public bool sendeFPMMitteilungWelchenFingerNext(int finger, int ausgewähltesFPM)
        {
            // If config mode cannot be entered, nothing is sent and false is returned.
            if (_BusConnector.inConfigModusSetzen(false) == true)
            {
                try
                {
                    int numRetrying = 0;
                    bool tryIsNeeded = true;
                    string FehlerText = "";
                    do
                    {
                        FehlerText = "";
                        SendTelegramReturn returnResultSendTelegram = new SendTelegramReturn();
                        int tmpadress = ausgewähltesFPM;
                        // Telegram: target FPM, command byte 82, PC address, finger number, 0.
                        // Convert.ToByte throws OverflowException for a finger outside 0 to 255,
                        // and the catch below passes that on.
                        byte[] tmpTele = { (byte)tmpadress, 82, (byte)_BusConnector.PCAddress, Convert.ToByte(finger), 0 };
                        // The wait uses Globals.FPMErmittleFingerTimeout.
                        SendAndReceiveReturn resultSpezial = _BusConnector.SendAndWaitForReceive(tmpTele, Globals.FPMErmittleFingerTimeout);
                        // Success depends only on the send status. The reply content is never
                        // examined, and leftover telegrams are drained before leaving the loop.
                        if (resultSpezial.SendStatus == 0)
                        {
                            BusConnector.pullAllTelegrammsLeft(Globals.PullTeleInTime);
                            tryIsNeeded = false;
                        }
                        else
                        {
                            // A send failure reuses the CRC32 read error text, followed by a dump
                            // of the sent telegram.
                            FehlerText = Informessages.VABUSREADCRC32Fehler + Environment.NewLine + GlobalHelpers.erstelleLesbareAusgabeEinesTelegramArraysFürFehlermeldung(tmpTele, TelegrammSendeArt.gesendet);
                        }

                        if (!String.IsNullOrEmpty(FehlerText) && numRetrying <= initMaxRetry)
                        {
                            // The Yes/No dialog is shown before the counter is checked. With
                            // initMaxRetry = 3, for example, the first two failures ask and retry
                            // on Yes. The third failure still shows the dialog, the counter then
                            // reaches 3, and false is returned whatever the answer.
                            DialogResult Result = MessageController.DecicionBoxYesNo(FehlerText, "FPM - " + Informessages.VABUSRCREAD6);
                            Instance.BusConnector.pullAllTelegrammsLeft(Globals.PullTeleInTime);
                            numRetrying++;

                            if (numRetrying >= initMaxRetry || Result == DialogResult.No)
                            {
                                return false;
                            }

                        }
                    } while (tryIsNeeded);
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
            else
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Computes the CRC over the master entry's TemplateData, reporting progress through the
        /// worker, and compares it as a hex string with DataCRC32_ForCompare. A null entry gives
        /// false. e must not be null, because e.Argument is read before the null check.
        /// </summary>
        private bool macheCRCGegenPrüfungMitEigenemCRC32(BackgroundWorker worker, DoWorkEventArgs e, bool endAfterFinisch, FPMFingerDataEintrag tempMasterFPM, String FPMOutPutInfo)
        {
            // This local progress model hides the shared field of the same name. The CRC helper
            // receives it by ref, so any progress updates go only to this copy.
            CustomTransferModelFürProgessbarInfos RCSpeicherzellenAuslesen_PGB_Info = new CustomTransferModelFürProgessbarInfos();
            BGWorkerDataPassModel dataPass = e.Argument as BGWorkerDataPassModel;
            int fpmadresse = GlobalHelpers.getFPMAdress(dataPass.FPMGerätLesenOrderSchreiben);

            if (tempMasterFPM != null)
            {
                int GeresseneCRCFromFPM = tempMasterFPM.DataCRC32;

                CRCHelper tmpcrcHelper = new CRCHelper();
                int crcError = tmpcrcHelper.berechneCRC32ViaTable(ref worker, ref RCSpeicherzellenAuslesen_PGB_Info, e, tempMasterFPM.TemplateData, FPMOutPutInfo);

                // The comparison is textual, so the DecToHex output must match the stored compare
                // string exactly, including case and padding. The overload that takes templateData
                // formats with DecToHexFormat8 instead.
                if (GlobalHelpers.DecToHex(crcError) == tempMasterFPM.DataCRC32_ForCompare)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Compares the CRC computed from the master entry's TemplateData with a CRC already read
        /// as an int, such as the value from ermittleCRC32DerTemplatesOhneSaveInMaster. Both sides
        /// are signed ints, so no hex formatting is involved.
        /// </summary>
        private bool macheCRCGegenPrüfungMitMasterDataUndGelesenemCRC32(BackgroundWorker worker, DoWorkEventArgs e, bool endAfterFinisch, FPMFingerDataEintrag tempMasterFPM, int gelesenerCRC, String FPMOutPutInfo)
        {
            CustomTransferModelFürProgessbarInfos RCSpeicherzellenAuslesen_PGB_Info = new CustomTransferModelFürProgessbarInfos();
            BGWorkerDataPassModel dataPass = e.Argument as BGWorkerDataPassModel;
            int fpmadresse = GlobalHelpers.getFPMAdress(dataPass.FPMGerätLesenOrderSchreiben);

            if (tempMasterFPM != null)
            {
                int GeresseneCRCFromFPM = tempMasterFPM.DataCRC32;

                CRCHelper tmpcrcHelper = new CRCHelper();
                // The CRC helper runs with worker progress and the FPMOutPutInfo text. A null
                // master entry never reaches it and yields false.
                int crcError = tmpcrcHelper.berechneCRC32ViaTable(ref worker, ref RCSpeicherzellenAuslesen_PGB_Info, e, tempMasterFPM.TemplateData, FPMOutPutInfo);
                if (gelesenerCRC == crcError)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Returns the CRC of the master entry's TemplateData without any worker or progress
        /// reporting, or -1 when no entry is given.
        /// </summary>
        private int brechneCRCVonMasterFPMDaten(bool endAfterFinisch, FPMFingerDataEintrag tempMasterFPM)
        {
            CustomTransferModelFürProgessbarInfos RCSpeicherzellenAuslesen_PGB_Info = new CustomTransferModelFürProgessbarInfos();
            if (tempMasterFPM != null)
            {
                int GeresseneCRCFromFPM = tempMasterFPM.DataCRC32;

                CRCHelper tmpcrcHelper = new CRCHelper();
                int crcError = tmpcrcHelper.berechneCRC32ViaTable(tempMasterFPM.TemplateData);
                return crcError;
            }
            else
            {
                return -1;
            }
        }

        /// <summary>
        /// Like the five-parameter overload, but the CRC is computed over the supplied
        /// templateData, such as data read from a device. The result is then checked against the
        /// master entry's stored compare string.
        /// </summary>
        private bool macheCRCGegenPrüfungMitEigenemCRC32(BackgroundWorker worker, DoWorkEventArgs e, bool endAfterFinisch, FPMFingerDataEintrag tempMasterFPM, int[] templateData, String FPMOutPutInfo)
        {
            CustomTransferModelFürProgessbarInfos RCSpeicherzellenAuslesen_PGB_Info = new CustomTransferModelFürProgessbarInfos();
            BGWorkerDataPassModel dataPass = e.Argument as BGWorkerDataPassModel;
            int fpmadresse = GlobalHelpers.getFPMAdress(dataPass.FPMGerätLesenOrderSchreiben);

            if (tempMasterFPM != null)
            {
                int GeresseneCRCFromFPM = tempMasterFPM.DataCRC32;

                CRCHelper tmpcrcHelper = new CRCHelper();
                int crcError = tmpcrcHelper.berechneCRC32ViaTable(ref worker, ref RCSpeicherzellenAuslesen_PGB_Info, e, templateData, FPMOutPutInfo);

                // Both values are printed to the console before the comparison, so a mismatch
                // shows both the read and the computed form.
                System.Console.WriteLine("Gelesene CRC-Nummer: {0}", tempMasterFPM.DataCRC32_ForCompare);
                System.Console.WriteLine("Errechnete CRC-Nummer: {0}", GlobalHelpers.DecToHexFormat8(crcError));
                // The computed CRC goes through DecToHexFormat8 both for the console output and
                // for the comparison, so the stored string must use that same format.
                if (GlobalHelpers.DecToHexFormat8(crcError) == tempMasterFPM.DataCRC32_ForCompare)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// The no-worker variant takes the master entry from the temp project XML and checks its
        /// TemplateData against DataCRC32_ForCompare. On a match it shows an info box and returns
        /// true; a missing master entry or a mismatch gives false.
        /// </summary>
        public bool macheCRCGegenPrüfungMitEigenemCRC32OhneBG()
        {
            FPMSetupModel tmpModelMaster = XMLProjectdataManager.Instance.ladeECFPMSetup(Globals.XMLTypes.tempXML);

            FPMFingerDataEintrag tempMasterFPM = tmpModelMaster.getMasterFPMID();

            if (tempMasterFPM != null)
            {
                int GeresseneCRCFromFPM = tempMasterFPM.DataCRC32;

                CRCHelper tmpcrcHelper = new CRCHelper();

                // This overload of the CRC helper takes no worker, so nothing reports progress
                // while the checksum is computed.
                int crcError = tmpcrcHelper.berechneCRC32ViaTable(tempMasterFPM.TemplateData);
                if (GlobalHelpers.DecToHex(crcError) == tempMasterFPM.DataCRC32_ForCompare)
                {
                    MessageController.InfoBox("FUCK YEAH");
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// For each device in dataPass.DRMGeräteSchreiben, the method erases the memory, programs
        /// header and data, then resets the device. The first exception stops the loop, skips the
        /// remaining devices, ends the worker through the error path and returns false. An empty
        /// list only logs, finishes the worker and returns true.
        /// </summary>
        private bool schreibeDRMPriv(BackgroundWorker worker, DoWorkEventArgs e)
        {
            bool blnCommandoSuccess = false;
            BGWorkerDataPassModel dataPass = e.Argument as BGWorkerDataPassModel;
            try
            {
                foreach (DRMGeräte zuProgrammierendesDRMGerät in dataPass.DRMGeräteSchreiben)
                {
                    // The start entry records the device address, so the log shows which device a
                    // later failure belongs to.
                    LoggingHandler.Instance.WriteToLog(new Log(Globals.START + " || Geräteadresse: " + GlobalHelpers.getDRMAdress(zuProgrammierendesDRMGerät), MethodBase.GetCurrentMethod(), TypeMessageBox.Info), LogLevel.Info);

                    #region OwnTryCatch

                    // 2.) ### Spezialmethoden ###
                    //
                    try
                    {
                        // A failed erase is passed on to the outer catch, so programming and reset
                        // are skipped for this device and for all following devices.
                        löscheDRMSpeicherinhalte(zuProgrammierendesDRMGerät, worker, e);
                    }
                    catch (Exception ex)
                    {
                        throw ex;
                    }

                    //
                    // 3.) ### Programmieren ###
                    //
                    try
                    {
                        // DRMKonfigProgrammieren throws when config mode cannot be entered, and
                        // that exception also ends the whole run here.
                        DRMKonfigProgrammieren(zuProgrammierendesDRMGerät, worker, e);
                    }
                    catch (Exception ex)
                    {
                        throw ex;
                    }

                    //
                    // 4.) Linie Resetten, aktuellen Tranferstatus prüfen, Bus wieder zum Laufen kriegen
                    //

                    try
                    {
                        // Arguments are evaluated before the call, so
                        // ausConfigBenendenModusSetzen() runs first and its result is passed to
                        // the reset of the device at this DRM address.
                        _BusConnector.sendeResetBefehlAnGerät((byte)GlobalHelpers.getDRMAdress(zuProgrammierendesDRMGerät), _BusConnector.ausConfigBenendenModusSetzen(), false, worker);
                    }
                    catch (Exception ex)
                    {
                        throw ex;
                    }
                }

                LoggingHandler.Instance.WriteToLog(new Log(Globals.END, MethodBase.GetCurrentMethod(), TypeMessageBox.Info), LogLevel.Info);
                //
                // 6.) Programm-Ende und evtl. abschlussmeldung aktivieren und UI entsprehende ausgaben übergeben
                //
                beendeBGWorkerEinheitlichundSicherOhneDisconnect(ref worker);
            }
            catch (Exception ex)
            {
                string FunktionsInformation = "";
                // The worker is ended through the error path with an empty function text; the
                // exception itself is handed over by ref.
                beendeBGWorkerEinheitlichundSicher(ref worker, FunktionsInformation, ref ex);
                blnCommandoSuccess = false;
                return blnCommandoSuccess;
            }

            #endregion OwnTryCatch

            blnCommandoSuccess = true;
            return blnCommandoSuccess;
        }

        /// <summary>
        /// The erase runs in two steps, each with its own retry loop and each only when config mode
        /// can be entered. Step a sends 03 FF FF FF and step b sends 04 05 06 07, with progress
        /// reported at 0, 50 and 100. A disconnect exception from either step propagates to the
        /// caller.
        /// </summary>
        private void löscheDRMSpeicherinhalte(DRMGeräte zuProgrammierendesDRMGerät, BackgroundWorker worker, DoWorkEventArgs e)
        {
            LoggingHandler.Instance.WriteToLog(new Log(Globals.START, MethodBase.GetCurrentMethod(), TypeMessageBox.Info, zuProgrammierendesDRMGerät), LogLevel.Info);

            RCSpeicherzellenAuslesen_PGB_Info.BarText = "";
            RCSpeicherzellenAuslesen_PGB_Info.Überschrift = Informessages.DRMLöschen;
            RCSpeicherzellenAuslesen_PGB_Info.TextZeile1 = Informessages.DRMLöschen1;
            RCSpeicherzellenAuslesen_PGB_Info.TextZeile2 = "";
            RCSpeicherzellenAuslesen_PGB_Info.QuitProgress = new CommandViewModel("Ende", new RelayCommand(param => cancelBGWorker(worker, e, _BusConnector)));
            // The cancel button is disabled while the erase runs, so the user cannot stop it
            // halfway through.
            RCSpeicherzellenAuslesen_PGB_Info.AbbruchEnableDisable = false;
            worker.ReportProgress(0, RCSpeicherzellenAuslesen_PGB_Info);

            try
            {
                int adresseDRMDevice = GlobalHelpers.getDRMAdress(zuProgrammierendesDRMGerät);
                RCSpeicherzellenAuslesen_PGB_Info.Progress = 0;
                //
                // 2.) ## Spezialaktionen besondere Logik (!!IM KONFIGMODUS!!) ###
                //

                //
                // a.) Schreibe $03 $FF $FF $FF auf die Header-Adresse des zu löschenden Gerätes
                //

                if (_BusConnector.inConfigModusSetzen(false) == true)
                {
                    // If config mode cannot be entered, step a is skipped without a message, and
                    // step b still tries on its own.
                    RCSpeicherzellenAuslesen_PGB_Info.TextZeile2 = Informessages.VABUSDELETEDRM5;
                    worker.ReportProgress(0, RCSpeicherzellenAuslesen_PGB_Info);
                    int numRetrying = 0;
                    string FehlerText = "";
                    bool tryIsNeeded = true;
                    byte[] tele = null;
                    do
                    {
                        FehlerText = "";

                        RCSpeicherzellenAuslesen_PGB_Info.TextZeile2 = Informessages.VABUSDELETEDRM5;
                        worker.ReportProgress(0, RCSpeicherzellenAuslesen_PGB_Info);

                        try
                        {
                            // The array starts as placeholders plus the payload 03 FF FF FF. The
                            // first three bytes are then set to the DRM address, the command byte
                            // from hex "5", and the PC address.
                            tele = new byte[] { 0, 0, 0, 0x3, 0xff, 0xff, 0xff };
                            tele[0] = (byte)adresseDRMDevice;
                            tele[1] = (byte)GlobalHelpers.HexToDec("5");
                            tele[2] = (byte)_BusConnector.PCAddress;

                            // Step a and step b use the same LöscheDRMGerätTelegrammZeit timeout.
                            SendAndReceiveReturn resultSpezial = _BusConnector.SendAndWaitForReceive(tele, Globals.LöscheDRMGerätTelegrammZeit);                            //
                            // c.) DRM-Gerät beantwortet vollständig mit $05 $06 $07 $08 $01 $00 Timeout 216s
                            //
                            if (resultSpezial.SendStatus == 0 && resultSpezial.ReceiveStatus == 0)
                            {
                                // Meldung prüfen, letzter byte = 01 blockierter Speicher
                                int tmpres = resultSpezial.ReceiveTelebytes[3] & 0xFF;
                                // The reply is read from resultSpezial.ReceiveTelebytes here, not
                                // from the ActiveX object as in the FPM methods, and only byte 3
                                // is examined.
                                if (tmpres != 0x01)
                                {
                                    FehlerText = Informessages.VABUSDELETEDRM1;
                                    tryIsNeeded = true;
                                }
                                // Whatever byte 3 holds, tryIsNeeded ends false here. A value
                                // other than 0x01 only leaves FehlerText set, so any repetition
                                // depends on the dialog helper, which receives tryIsNeeded by ref.
                                tryIsNeeded = false;
                            }
                            else
                            {
                                // The error text for a transport failure is the send-error message
                                // followed by the readable dump of the sent telegram.
                                FehlerText = Informessages.VABUS_SEND_ERROR_QUIT + GlobalHelpers.erstelleLesbareAusgabeEinesTelegramArraysFürFehlermeldung(tele, TelegrammSendeArt.gesendet);
                                tryIsNeeded = true;
                                // After a transport error config mode is entered again. If the
                                // device no longer answers, the exception thrown here is passed on
                                // by the catch just below, and the delete ends.
                                _BusConnector.inConfigModusSetzen(false);
                                if (!_BusConnector.checkIfDeviceIsConnected((byte)adresseDRMDevice))
                                {
                                    throw new Exception(Informessages.VABUS_DEVICE_DISCONNECTED);
                                }
                            }
                        }
                        catch (Exception ex2)
                        {
                            // The disconnect case is recognised by comparing message text. Any
                            // other exception, including one from SendAndWaitForReceive, becomes
                            // the step-a error text and goes to the retry dialog instead.
                            if (ex2.Message == Informessages.VABUS_DEVICE_DISCONNECTED)
                                throw;
                            FehlerText = Informessages.VABUSDELETEDRM3;
                        }

                        // Same worker-based retry dialog as in the FPM read, labelled "DRM ".
                        // Afterwards leftover telegrams are drained before the next attempt.
                        if (!String.IsNullOrEmpty(FehlerText) && numRetrying <= initMaxRetry)
                        {
                            showInfoFehlerDecisionMeldungRepeat(ref numRetrying, ref tryIsNeeded, ref worker, "DRM ", ref FehlerText, Informessages.VABUSRCREAD6);
                            _BusConnector.pullAllTelegrammsLeft(Globals.PullTeleInTime);
                        }
                    } while (tryIsNeeded);
                }






                //
                // b.) Sende $04 $05 $06 $07 an die Header-Adresse des zu löschenden Gerätes
                //
                if (_BusConnector.inConfigModusSetzen(false) == true)
                {
                        // Step b runs whenever config mode can be entered again, regardless of how
                        // step a ended.
                        RCSpeicherzellenAuslesen_PGB_Info.TextZeile2 = Informessages.VABUSDELETEDRM6;
                    worker.ReportProgress(50, RCSpeicherzellenAuslesen_PGB_Info);
                    int numRetrying = 0;
                    string FehlerText = "";
                    bool tryIsNeeded = true;
                    do
                    {
                        FehlerText = "";
                        try
                        {
                            // The payload is 04 05 06 07, and the first three bytes are filled in
                            // the same way as in step a.
                            byte[] tele = { 0, 0, 0, 0x4, 0x05, 0x06, 0x07 };
                            tele[0] = (byte)adresseDRMDevice;
                            tele[1] = (byte)GlobalHelpers.HexToDec("5");
                            tele[2] = (byte)_BusConnector.PCAddress;
                            SendAndReceiveReturn resultSpezial = _BusConnector.SendAndWaitForReceive(tele, Globals.LöscheDRMGerätTelegrammZeit);
                            //
                            // c.) DRM-Gerät beantwortet vollständig mit $05 $06 $07 $08 $01 $00 Timeout 216s
                            //
                            if (resultSpezial.SendStatus == 0 && resultSpezial.ReceiveStatus == 0)
                            {
                                // Byte 3 gibt interne Meldung,   = 0-gelöscht, = 4 Speicher leer
                                int rcv_1 = resultSpezial.ReceiveTelebytes[1];
                                int rcv_2 = resultSpezial.ReceiveTelebytes[2];
                                int rcv_3 = resultSpezial.ReceiveTelebytes[3];
                                int rcv_4 = resultSpezial.ReceiveTelebytes[4];

                                // Only 0x04 in byte 3 is accepted as success. Unlike step a, a
                                // mismatch here keeps tryIsNeeded true as well as setting the
                                // error text.
                                if ((rcv_3 & 0xFF) != 0x4)
                                {
                                    FehlerText = Informessages.VABUSDELETEDRM2;
                                    tryIsNeeded = true;
                                }
                                else
                                {
                                    tryIsNeeded = false;
                                }
                            }
                            else
                            {
                                // A transport failure is handled as in step a: config mode is
                                // entered again, and a device that no longer answers ends the
                                // erase.
                                FehlerText = Informessages.VABUS_SEND_ERROR_QUIT + GlobalHelpers.erstelleLesbareAusgabeEinesTelegramArraysFürFehlermeldung(tele, TelegrammSendeArt.gesendet);
                                tryIsNeeded = true;
                                _BusConnector.inConfigModusSetzen(false);
                                if (!_BusConnector.checkIfDeviceIsConnected((byte)adresseDRMDevice))
                                {
                                    throw new Exception(Informessages.VABUS_DEVICE_DISCONNECTED);
                                }
                            }
                        }
                        catch (Exception e2)
                        {
                            // Only the disconnect exception is rethrown. Every other exception
                            // becomes the step-b error text and leads to the retry dialog.
                            if (e2.Message == Informessages.VABUS_DEVICE_DISCONNECTED)
                                throw;
                            FehlerText = Informessages.VABUSDELETEDRM4;
                        }

                        if (!String.IsNullOrEmpty(FehlerText) && numRetrying <= initMaxRetry)
                        {
                            showInfoFehlerDecisionMeldungRepeat(ref numRetrying, ref tryIsNeeded, ref worker, "DRM ", ref FehlerText, Informessages.VABUSRCREAD6);
                            _BusConnector.pullAllTelegrammsLeft(Globals.PullTeleInTime);
                        }
                    } while (tryIsNeeded);
                    // The final 100 percent report is reached only when config mode was entered
                    // for step b and its loop has ended.
                    RCSpeicherzellenAuslesen_PGB_Info.TextZeile2 = Informessages.VABUSDELETEDRM7;
                    worker.ReportProgress(100, RCSpeicherzellenAuslesen_PGB_Info);
                }
            }
            catch (Exception ex)
            {
                // Disconnects and other errors reach schreibeDRMPriv, which stops the whole device
                // loop.
                throw ex;
            }
            // The end entry is written only when no exception left the method.
            LoggingHandler.Instance.WriteToLog(new Log(Globals.END, MethodBase.GetCurrentMethod(), TypeMessageBox.Info), LogLevel.Info);
        }

        /// <summary>
        /// The header file is sent before the data file. Each one is first built from the project
        /// into a temp file and then sent from there. If config mode cannot be entered, nothing is
        /// sent, and an exception ends the transfer.
        /// </summary>
        private void DRMKonfigProgrammieren(DRMGeräte zuProgrammierendesDRMGerät, BackgroundWorker worker, DoWorkEventArgs e)
        {
            LoggingHandler.Instance.WriteToLog(new Log(Globals.START, MethodBase.GetCurrentMethod(), TypeMessageBox.Info, zuProgrammierendesDRMGerät), LogLevel.Info);

            // The device address is resolved before config mode is checked, and both telegram
            // sends below target it.
            int adresseDRMDevice = GlobalHelpers.getDRMAdress(zuProgrammierendesDRMGerät);
            if (_BusConnector.inConfigModusSetzen(false) == true)
            {
                // The header file is built from the project for this device, with the enum value
                // passed as an int. The returned ID selects what the following send reads from the
                // temp file.
                int HeaderIDinAkutellemProjekt = erstelleDRMHeaderDateiAusProjekt((int)zuProgrammierendesDRMGerät, Globals.DRMHeaderFile_WRITE);
                sendeProgTelegrammsToDRMDevice_useDataVromTemp(Globals.DRMHeaderFile_WRITE, HeaderIDinAkutellemProjekt, 0, adresseDRMDevice, worker, Globals.Busaktion.Konfiguration);
                int DATAIDinAkutellemProjekt = erstelleDRMDatenDateiAusProjekt((int)zuProgrammierendesDRMGerät, Globals.DRMDATAFILE_WRITE);
                // The data file is sent with the Busaktion.Daten action, while the header above
                // used Busaktion.Konfiguration, so the two files are sent as different bus
                // actions.
                sendeProgTelegrammsToDRMDevice_useDataVromTemp(Globals.DRMDATAFILE_WRITE, DATAIDinAkutellemProjekt, 0, adresseDRMDevice, worker, Globals.Busaktion.Daten);
            }
            else
            {
                // The disconnect exception thrown here reaches schreibeDRMPriv's catch, which ends
                // the worker and returns false.
                throw new Exception(Informessages.VABUS_DEVICE_DISCONNECTED);
            }
            LoggingHandler.Instance.WriteToLog(new Log(Globals.END, MethodBase.GetCurrentMethod(), TypeMessageBox.Info), LogLevel.Info);
        }
    }
}
