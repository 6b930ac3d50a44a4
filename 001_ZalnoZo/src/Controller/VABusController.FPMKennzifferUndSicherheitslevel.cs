/*
 * Writes configuration into fingerprint modules over the bus from a BackgroundWorker. It writes a
 * four-byte code, either to the fixed address 207 or to a module chosen by enum, and it writes the
 * master entry's minimum enrollment and identification values plus a security level to one module.
 * Each method first replaces and fills the shared RCSpeicherzellenAuslesen_PGB_Info progress
 * object. It then asks the bus connector to enter configuration mode and sends only if that
 * succeeds. A do/while loop resends until success or until the retry dialog clears retryB,
 * draining leftover telegrams between attempts. When endAfterFinisch is true the worker is ended
 * without disconnecting the bus; with false the worker keeps running for further calls.
 */
using Microsoft.Win32;
using Tallavel.Vabus;
using Tallavel.Vabus.Interfaces;
using ZalnoZo.Controller.VaBus;
using ZalnoZo.Data;
using ZalnoZo.DataAccess;
using ZalnoZo.Helpers;
using ZalnoZo.Helpers.Datatypes;
using ZalnoZo.Model;
using ZalnoZo.Model.Zutrittskontrolle.FMP;
using ZalnoZo.Resources;
using ZalnoZo.View;
using ZalnoZo.ViewModel;
using ZalnoZo.ViewModel.Zutrittskontrolle;
using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;

namespace ZalnoZo.Controller
{
    public partial class VABusController : MainModelNotificationClass
    {
        #region Funktionen FPM

        /// <summary>
        /// Sends the code as a plain telegram to the fixed address 207 without waiting for an
        /// answer, and returns true once the bus accepts the send. It returns false at once if
        /// configuration mode cannot be set.
        /// </summary>
        public Boolean writeFPMKennziffer_BC(BackgroundWorker worker, DoWorkEventArgs e, Boolean endAfterFinisch, string kennziffer)
        {
            LoggingHandler.Instance.WriteToLog(new Log(Globals.START, MethodInfo.GetCurrentMethod(), Globals.TypeMessageBox.Info, endAfterFinisch), Globals.LogLevel.Info);
            Boolean tempB = false;
            // A fresh progress object replaces the shared field, so a reference held from an
            // earlier call no longer sees the new values.
            RCSpeicherzellenAuslesen_PGB_Info = new CustomTransferModelFürProgessbarInfos();
            //die Infos (die aktuell ausgeben werden sollen) bauen
            RCSpeicherzellenAuslesen_PGB_Info.BarText = "";
            RCSpeicherzellenAuslesen_PGB_Info.Überschrift = Informessages.VABUSWRITEFPM;
            RCSpeicherzellenAuslesen_PGB_Info.TextZeile1 = Informessages.VABUSWRITEFPMKennziffer;
            // The "Ende" button calls cancelBGWorker with this worker, its event args and the bus
            // connector, all captured by the lambda.
            RCSpeicherzellenAuslesen_PGB_Info.QuitProgress = new CommandViewModel("Ende", new RelayCommand(param => this.cancelBGWorker(worker, e, _BusConnector), null));

            // Nothing is sent unless the bus enters configuration mode; otherwise the else branch
            // logs the end and returns false.
            if (_BusConnector.inConfigModusSetzen())
            {
                try
                {
                    // retry and retryB are passed by reference to the dialog helper, which updates
                    // them; retryB alone decides whether the loop runs again.
                    int retry = 0;
                    bool retryB = true;
                    string showFehler = "";
                    do
                    {
                        showFehler = "";
                        SendTelegramReturn sendTeleReturn = new SendTelegramReturn();
                        // Fixed target address 207 (0xCF), used as telegram byte 0 and shown in
                        // hex on the progress bar.
                        int i = 207;
                        //für Progressbar
                        RCSpeicherzellenAuslesen_PGB_Info.Progress = GlobalHelpers.ProgressbarPercentageRechner(i, i + 1, 0);
                        RCSpeicherzellenAuslesen_PGB_Info.BarText = Informessages.ADRESSE + ": " + GlobalHelpers.DecToHex(i);
                        worker.ReportProgress(Convert.ToInt32(RCSpeicherzellenAuslesen_PGB_Info.Progress), RCSpeicherzellenAuslesen_PGB_Info);

                        Byte[] newKennzahl = { 0xff, 0xff, 0xff, 0xff };
                        {
                            // A null or empty kennziffer falls back to the code stored in the
                            // temporary project XML. Either way createFPMKennungsByteVonInt yields
                            // the bytes copied into telegram bytes 8 to 11, and this is evaluated
                            // again on every retry.
                            if (String.IsNullOrEmpty(kennziffer))
                            {
                                var tempECFPM = XMLProjectdataManager.Instance.ladeECFPMSetup(Globals.XMLTypes.tempXML);
                                newKennzahl = GlobalHelpers.createFPMKennungsByteVonInt(tempECFPM.FPMKennziffer_AlsHex);
                            }
                            else
                            {
                                newKennzahl = GlobalHelpers.createFPMKennungsByteVonInt(kennziffer);
                            }
                        }

                        // Layout: byte 0 is the target address, byte 1 the value 4, and byte 2 the
                        // PC's bus address. Bytes 3 to 7 are fixed as 00 00 1F 00 04 and bytes 8
                        // to 11 carry the code. For address 207 and PC address 1, the header reads
                        // CF 04 01.
                        Byte[] byteToSend = new Byte[12]{
                        (Byte)i,
                        (Byte)GlobalHelpers.HexToDec("4"),
                        (Byte)_BusConnector.PCAddress,
                        0x00,
                        0x00, 
                        0x1F,
                        0x00,
                        0x04,
                        0x00,
                        0x00,
                        0x00,
                        0x00
                    };
                        // Only the first four bytes of newKennzahl are used.
                        byteToSend[8] = (Byte)newKennzahl[0];
                        byteToSend[9] = (Byte)newKennzahl[1];
                        byteToSend[10] = (Byte)newKennzahl[2];
                        byteToSend[11] = (Byte)newKennzahl[3];

                        sendTeleReturn = _BusConnector.SendTelegram(byteToSend);

                        // Both status 6 and status 0 count as success. Since no reply is awaited,
                        // the two pulls clear whatever the bus sent back before the loop ends.
                        if (sendTeleReturn.Status == 6 || sendTeleReturn.Status == 0)
                        {
                            _BusConnector.pullAllTelegrammsLeft(Globals.PullTeleInTime);
                            _BusConnector.pullAllTelegrammsLeft(Globals.PullTeleInTime);
                            retryB = false;
                            tempB = true;
                        }
                        else
                        {
                            showFehler = Informessages.VABUSTELESENDENNOTOK + Environment.NewLine + GlobalHelpers.erstelleLesbareAusgabeEinesTelegramArraysFürFehlermeldung(byteToSend, Globals.TelegrammSendeArt.gesendet);
                        }

                        // The retry dialog is shown only while retry has not passed initMaxRetry;
                        // showFehler is cleared again at the top of the next pass.
                        if (!String.IsNullOrEmpty(showFehler))
                        {
                            if (retry <= initMaxRetry)
                            {
                                this.showInfoFehlerDecisionMeldungRepeat(ref retry, ref retryB, ref worker, "FPM ", ref showFehler, Informessages.VABUSRCREAD6, null);
                                _BusConnector.pullAllTelegrammsLeft(Globals.PullTeleInTime);
                            }
                        }
                    } while (retryB == true);

                    // A longer final drain (PullTeleInTimeMax) empties the input before the worker
                    // may be ended.
                    _BusConnector.pullAllTelegrammsLeft(Globals.PullTeleInTimeMax);
                    if (endAfterFinisch == true)
                    {
                        // Ends the worker only; the bus connection stays open.
                        this.beendeBGWorkerEinheitlichundSicherOhneDisconnect(ref worker);
                    }
                }
                catch (Exception ex)
                {
                    // Any exception from sending or from the dialog is rethrown to the worker's
                    // caller.
                    throw ex;
                }
            }
            else
            {
                // Configuration mode failed, so nothing was sent.
                tempB = false;
                LoggingHandler.Instance.WriteToLog(new Log(Globals.END, MethodInfo.GetCurrentMethod(), Globals.TypeMessageBox.Info, endAfterFinisch), Globals.LogLevel.Info);
                return tempB;
            }
            LoggingHandler.Instance.WriteToLog(new Log(Globals.END, MethodInfo.GetCurrentMethod(), Globals.TypeMessageBox.Info, endAfterFinisch), Globals.LogLevel.Info);
            return tempB;
        }

        /// <summary>
        /// Sends the same telegram as writeFPMKennziffer_BC, but addresses it to the module chosen
        /// by fpmGerät. It uses SendAndWaitForReceive, so success depends on the reply status
        /// rather than the send status.
        /// </summary>
        public Boolean writeFPMKennzifferToFPM(BackgroundWorker worker, DoWorkEventArgs e, Globals.FPMGeräte fpmGerät, Boolean endAfterFinisch, string kennziffer)
        {
            LoggingHandler.Instance.WriteToLog(new Log(Globals.START, MethodInfo.GetCurrentMethod(), Globals.TypeMessageBox.Info, endAfterFinisch), Globals.LogLevel.Info);
            // getFPMAdress maps the enum value to the module's bus address, used for byte 0 and
            // the progress text.
            int adress = GlobalHelpers.getFPMAdress(fpmGerät);
            Boolean tempB = false;
            RCSpeicherzellenAuslesen_PGB_Info = new CustomTransferModelFürProgessbarInfos();
            //die Infos (die aktuell ausgeben werden sollen) bauen
            RCSpeicherzellenAuslesen_PGB_Info.BarText = "";
            RCSpeicherzellenAuslesen_PGB_Info.Überschrift = Informessages.VABUSWRITEFPM;
            RCSpeicherzellenAuslesen_PGB_Info.TextZeile1 = Informessages.VABUSWRITEFPMKennziffer;
            RCSpeicherzellenAuslesen_PGB_Info.QuitProgress = new CommandViewModel("Ende", new RelayCommand(param => this.cancelBGWorker(worker, e, _BusConnector), null));

            if (_BusConnector.inConfigModusSetzen())
            {
                try
                {
                    int i = adress;
                    int retry = 0;
                    bool retryB = true;
                    string showFehler = "";
                    do
                    {
                        showFehler = "";
                        SendTelegramReturn sendTeleReturn = new SendTelegramReturn();
                        //für Progressbar
                        RCSpeicherzellenAuslesen_PGB_Info.BarText = Informessages.ADRESSE + ": " + GlobalHelpers.DecToHex(i);
                        // Unlike the fixed-address variant, Progress is not computed here, so the
                        // report uses whatever value the fresh progress object holds.
                        worker.ReportProgress(Convert.ToInt32(RCSpeicherzellenAuslesen_PGB_Info.Progress), RCSpeicherzellenAuslesen_PGB_Info);

                        Byte[] newKennzahl = { 0xff, 0xff, 0xff, 0xff };
                        {
                            if (String.IsNullOrEmpty(kennziffer))
                            {
                                var tempECFPM = XMLProjectdataManager.Instance.ladeECFPMSetup(Globals.XMLTypes.tempXML);
                                newKennzahl = GlobalHelpers.createFPMKennungsByteVonInt(tempECFPM.FPMKennziffer_AlsHex);
                            }
                            else
                            {
                                newKennzahl = GlobalHelpers.createFPMKennungsByteVonInt(kennziffer);
                            }
                        }

                        // Same 12-byte layout as in writeFPMKennziffer_BC, with byte 0 set to the
                        // module's address instead of 207.
                        Byte[] telegramTemp = new Byte[12]{
                    (Byte)i,
                    (Byte)GlobalHelpers.HexToDec("4"),
                   (Byte)_BusConnector.PCAddress,
                        0x00,
                        0x00, 
                        0x1F,
                        0x00,
                        0x04,
                        0x00,
                        0x00,
                        0x00,
                        0x00
                    };

                        telegramTemp[8] = (Byte)newKennzahl[0];
                        telegramTemp[9] = (Byte)newKennzahl[1];
                        telegramTemp[10] = (Byte)newKennzahl[2];
                        telegramTemp[11] = (Byte)newKennzahl[3];

                        SendAndReceiveReturn sendAndReceiveTeleReturn;
                        // Globals.FPMLöscheDaten is passed as the second argument of
                        // SendAndWaitForReceive.
                        sendAndReceiveTeleReturn = _BusConnector.SendAndWaitForReceive(telegramTemp, Globals.FPMLöscheDaten);

                        // Only ReceiveStatus is checked; the reply bytes are not inspected, and a
                        // single pull clears the remaining traffic.
                        if (sendAndReceiveTeleReturn.ReceiveStatus == 0)
                        {
                            _BusConnector.pullAllTelegrammsLeft(Globals.PullTeleInTime);
                            retryB = false;
                            tempB = true;
                        }
                        else
                        {
                            showFehler = Informessages.VABUSTELESENDENNOTOK + Environment.NewLine + GlobalHelpers.erstelleLesbareAusgabeEinesTelegramArraysFürFehlermeldung(telegramTemp, Globals.TelegrammSendeArt.gesendet);
                        }

                        if (!String.IsNullOrEmpty(showFehler))
                        {
                            if (retry <= initMaxRetry)
                            {
                                this.showInfoFehlerDecisionMeldungRepeat(ref retry, ref retryB, ref worker, "FPM ", ref showFehler, Informessages.VABUSRCREAD6, null);
                                _BusConnector.pullAllTelegrammsLeft(Globals.PullTeleInTime);
                            }
                        }
                    } while (retryB == true);

                    _BusConnector.pullAllTelegrammsLeft(Globals.PullTeleInTimeMax);
                    if (endAfterFinisch == true)
                    {
                        this.beendeBGWorkerEinheitlichundSicherOhneDisconnect(ref worker);
                    }
                }
                catch (Exception ex)
                {
                    // Any exception from sending or from the dialog is rethrown to the worker's
                    // caller.
                    throw ex;
                }
            }
            else
            {
                tempB = false;
                LoggingHandler.Instance.WriteToLog(new Log(Globals.END, MethodInfo.GetCurrentMethod(), Globals.TypeMessageBox.Info, endAfterFinisch), Globals.LogLevel.Info);

                return tempB;
            }
            LoggingHandler.Instance.WriteToLog(new Log(Globals.END, MethodInfo.GetCurrentMethod(), Globals.TypeMessageBox.Info, endAfterFinisch), Globals.LogLevel.Info);
            return tempB;
        }

        /// <summary>
        /// Sends the master entry's minimum enrollment and identification values and the computed
        /// security level to one module, then checks the reply. On a matching acknowledgement it
        /// copies the setup's SliderIndex into that module's entry and returns true. It returns
        /// false when configuration mode fails, when no master entry exists, when the user cancels
        /// the retry dialog, or when the loop ends any other way.
        /// </summary>
        public bool writeSicherheitslvlInforMindUNDBQ(BackgroundWorker worker, DoWorkEventArgs e, Globals.FPMGeräte fpmGerät, Boolean endAfterFinisch)
        {
            LoggingHandler.Instance.WriteToLog(new Log(Globals.START, MethodInfo.GetCurrentMethod(), Globals.TypeMessageBox.Info, fpmGerät, endAfterFinisch), Globals.LogLevel.Info);
            int adress = GlobalHelpers.getFPMAdress(fpmGerät);
            RCSpeicherzellenAuslesen_PGB_Info = new CustomTransferModelFürProgessbarInfos();
            //die Infos (die aktuell ausgeben werden sollen) bauen
            RCSpeicherzellenAuslesen_PGB_Info.BarText = "";
            RCSpeicherzellenAuslesen_PGB_Info.Überschrift = Informessages.VABUSWRITEFPM;
            RCSpeicherzellenAuslesen_PGB_Info.TextZeile1 = Informessages.VABUSWRITEFPMLEVLEBQMIN;
            // The second text line names the target module by its hex address.
            RCSpeicherzellenAuslesen_PGB_Info.TextZeile2 = Informessages.FPMString + " " + GlobalHelpers.DecToHex(adress);
            RCSpeicherzellenAuslesen_PGB_Info.QuitProgress = new CommandViewModel("Ende", new RelayCommand(param => this.cancelBGWorker(worker, e, _BusConnector), null));

            if (_BusConnector.inConfigModusSetzen())
            {
                try
                {
                    int retry = 0;
                    bool retryB = true;
                    string showFehler = "";
                    do
                    {
                        showFehler = "";
                        SendTelegramReturn sendTeleReturn = new SendTelegramReturn();
                        //für Progressbar

                        int i = adress;
                        RCSpeicherzellenAuslesen_PGB_Info.Progress = GlobalHelpers.ProgressbarPercentageRechner(i, i + 1, 0);
                        RCSpeicherzellenAuslesen_PGB_Info.BarText = Informessages.ADRESSE + ": " + GlobalHelpers.DecToHex(i);
                        worker.ReportProgress(Convert.ToInt32(RCSpeicherzellenAuslesen_PGB_Info.Progress), RCSpeicherzellenAuslesen_PGB_Info);

                        int j = adress;
                        // Door numbers are the enum value plus one, so enum value 0 looks up door
                        // 1.
                        int fptIndex = (int)fpmGerät + 1;
                        // The setup is reloaded from the temporary XML on every pass, so a retry
                        // sends the current values.
                        FPMSetupModel fpmSetup = XMLProjectdataManager.Instance.ladeECFPMSetup(Globals.XMLTypes.tempXML);
                        // The thresholds always come from the master entry, not from the target
                        // module's own entry; fpmID is used only to store the security level after
                        // success.
                        FPMFingerDataEintrag fpmIDMaster = fpmSetup.getMasterFPMID();
                        FPMFingerDataEintrag fpmID = fpmSetup.getFPMIDWithTürNummer(fptIndex);

                        // Without a master entry an error message is shown and the method returns
                        // false, without sending and without ending the worker.
                        if (fpmIDMaster != null)
                        {
                            // Layout: byte 0 is the module address, byte 1 is 0x60, byte 2 the PC
                            // address and byte 3 the value 0x01. Bytes 4 to 7 are MinBQEnroll,
                            // MinMinEnroll, MinBQIdent and MinMinIdent, and byte 8 is the security
                            // level. Each value is cast to a byte, so only its low 8 bits are
                            // sent; for example, 300 becomes 44.
                            Byte[] byteToSend = new Byte[9]
                        {
                        (Byte)j,
                      0x60,
                      (Byte)_BusConnector.PCAddress,
                        0x01,
                        (Byte)fpmIDMaster.MinBQEnroll, 
                        (Byte)fpmIDMaster.MinMinEnroll,
                        (Byte)fpmIDMaster.MinBQIdent,
                        (Byte)fpmIDMaster.MinMinIdent,
                        (Byte)fpmSetup.getRealsSecLvlForFPM()
                        };

                            SendAndReceiveReturn sendAndReceiveTeleReturn;
                            // Globals.FPMLöscheKonfig is passed as the second argument of
                            // SendAndWaitForReceive.
                            sendAndReceiveTeleReturn = _BusConnector.SendAndWaitForReceive(byteToSend, Globals.FPMLöscheKonfig);

                            // Both the send and the receive must report 0 before the reply bytes
                            // are read.
                            if (sendAndReceiveTeleReturn.SendStatus == 0 && sendAndReceiveTeleReturn.ReceiveStatus == 0)
                            {
                                // The reply mirrors the sent telegram: byte 2 must be the module's
                                // address, and below, byte 0 must be the PC's address, byte 1 0x1D
                                // and byte 3 0x01. Since j equals adress, the next check passes
                                // whenever this one does.
                                if (sendAndReceiveTeleReturn.ReceiveStatus == 0 && sendAndReceiveTeleReturn.ReceiveTelebytes[2] == adress)
                                {
                                    if ((sendAndReceiveTeleReturn.ReceiveTelebytes[2] & 0xff) == j)
                                    {
                                        if ((sendAndReceiveTeleReturn.ReceiveTelebytes[0] & 0xff) == _BusConnector.PCAddress &&
                                            (sendAndReceiveTeleReturn.ReceiveTelebytes[1] & 0xff) == 0x1D &&
                                            (sendAndReceiveTeleReturn.ReceiveTelebytes[3] & 0xff) == 0x01)
                                        {
                                            // The only path that returns true. It stores
                                            // SliderIndex in the loaded model's entry for this
                                            // door and leaves directly, skipping the
                                            // endAfterFinisch step after the loop.
                                            retryB = false;
                                            fpmID.SecLvl = fpmSetup.SliderIndex;
                                            return true;
                                        }
                                        else
                                        {
                                            // A reply from the right module with unexpected
                                            // content keeps the loop going and reports the
                                            // flash-content message.
                                            retryB = true;
                                            showFehler = Informessages.VABUSFPMReadFlashInhaltCheck;
                                        }
                                    }
                                }
                                else
                                {
                                    // The reply came from a different address than the target
                                    // module.
                                    showFehler = Informessages.VABUSFPMReadFlashInhaltCheck;
                                }
                            }
                            else
                            {
                                // The send or receive failed; the message includes a readable dump
                                // of the sent telegram.
                                showFehler = Informessages.VABUSWRITEFPMLEVLEBQMINFehler + Environment.NewLine + GlobalHelpers.erstelleLesbareAusgabeEinesTelegramArraysFürFehlermeldung(byteToSend, Globals.TelegrammSendeArt.gesendet);
                            }

                            if (!String.IsNullOrEmpty(showFehler))
                            {
                                if (retry <= initMaxRetry)
                                {
                                    // This variant of the dialog returns whether the user
                                    // cancelled; a cancel ends the method with false after the
                                    // input has been drained.
                                    bool tempCancel = this.showInfoFehlerDecisionMeldungRepeatOhneException(ref retry, ref retryB, ref worker, "FPM - ", ref showFehler, Informessages.VABUSRCREAD6, null);
                                    _BusConnector.pullAllTelegrammsLeft(Globals.PullTeleInTime);
                                    if (tempCancel == true)
                                    {
                                        return false;
                                    }
                                }
                            }
                        }
                        else
                        {
                            this.showInfoMeldung(ref worker, Informessages.VABUSWRITEFPMNoMasterFPMTitle, Informessages.VABUSWRITEFPMNoMasterFPM, Globals.TypeMessageBox.Error);
                            return false;
                        }
                    } while (retryB == true);
                    // Reached only when the dialog clears retryB without a successful reply, so
                    // the method still returns false after optionally ending the worker.
                    if (endAfterFinisch == true)
                    {
                        this.beendeBGWorkerEinheitlichundSicherOhneDisconnect(ref worker);
                    }
                }
                catch (Exception ex)
                {
                    // Any exception from sending or from the dialog is rethrown to the worker's
                    // caller.
                    throw ex;
                }
            }
            else
            {
                // Configuration mode failed; unlike the other two methods, no end entry is logged
                // here.
                return false;
            }
            return false;
        }

        #endregion Funktionen FPM
    }
}
