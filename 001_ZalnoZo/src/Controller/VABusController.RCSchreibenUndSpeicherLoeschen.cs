/*
 * Writes binary images into bus devices block by block and erases device memory before they are
 * programmed. The work runs in a BackgroundWorker, and progress is reported through the shared
 * RCSpeicherzellenAuslesen_PGB_Info object. schreibeRCsPriv prepares the data files and loads the
 * active RCs from the temporary XML. For each RC it clears the data memory with
 * LöscheGeräteSpeichernInhalte_RC_EC, then passes either the RC's own file or a patched header
 * copy to ProgrammierenGeräte. Each send loop builds a telegram with the device address in byte 0
 * and the PC address in byte 2, sends it and checks the reply. A failed send throws if
 * checkIfDeviceIsConnected finds the device gone; otherwise showInfoFehlerDecisionMeldungRepeat
 * decides whether to retry.
 */
using Tallavel.Vabus.Interfaces;
using ZalnoZo.Controller.VaBus;
using ZalnoZo.DataAccess;
using ZalnoZo.Helpers;
using ZalnoZo.Helpers.Datatypes;
using ZalnoZo.Model;
using ZalnoZo.Model.Allgemein;
using ZalnoZo.Resources;
using ZalnoZo.View;
using ZalnoZo.View.Zutrittskontrolle;
using ZalnoZo.ViewModel;
using ZalnoZo.ViewModel.Zutrittskontrolle;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using static ZalnoZo.Helpers.Datatypes.CustomTransferModelFürProgessbarInfos;
using static ZalnoZo.Helpers.GlobalHelpers;

namespace ZalnoZo.Controller
{
    public partial class VABusController : MainModelNotificationClass
    {

        #region "Vabus Methoden"

        /// <summary>
        /// Streams the file from startPosition in 16-byte blocks, one write telegram per block, and
        /// repeats each block until it is acknowledged or the retry dialog ends the repeats.
        /// Busaktion.Konfiguration selects the configuration address form, and every other value,
        /// Alles included, uses the data form. It throws when the initial bus switch fails or when
        /// a failed send leaves the device unreachable. The stream is closed before the exception
        /// is passed on.
        /// </summary>
        private void sendeProgTelegrammsToDRMDevice_useDataVromTemp(string filename, int filesize, int startPosition, int geräteadresseDec, BackgroundWorker worker, Data.Globals.Busaktion busaktion)
        {
            int Pos_Max = 0;
            // This first report goes to the info object left by the previous operation, because a
            // new object replaces it further down.
            RCSpeicherzellenAuslesen_PGB_Info.Progress = 0;
            worker.ReportProgress(Convert.ToInt32(RCSpeicherzellenAuslesen_PGB_Info.Progress), RCSpeicherzellenAuslesen_PGB_Info);

            string text1 = "";
            string text2 = "";
            string text3 = "";
            // Only Konfiguration and Daten set texts here; for any other Busaktion all three text
            // lines stay empty.
            switch (busaktion)
            {
                case Data.Globals.Busaktion.Konfiguration:
                    RCSpeicherzellenAuslesen_PGB_Info = new CustomTransferModelFürProgessbarInfos();
                    text1 = Informessages.VABUS_PROG_DRM;
                    // The number shown is the bus address minus 32, e.g. address 33 is shown as 1.
                    text2 = Informessages.VABUS_PROG_DRMProgrammieren1 + " " + (geräteadresseDec - 32);
                    text3 = Informessages.VABUS_PROG_KONFIG;
                    break;
                case Data.Globals.Busaktion.Daten:
                    RCSpeicherzellenAuslesen_PGB_Info = new CustomTransferModelFürProgessbarInfos();
                    text1 = Informessages.VABUS_PROG_DRM;
                    text2 = Informessages.VABUS_PROG_DRMProgrammieren1 + " " + (geräteadresseDec - 32);
                    text3 = Informessages.VABUS_PROG_DATA;
                    break;
            }


            // A new info object is created again here, so the objects built in the switch are
            // discarded and only the three texts carry over.
            RCSpeicherzellenAuslesen_PGB_Info = new CustomTransferModelFürProgessbarInfos();
            RCSpeicherzellenAuslesen_PGB_Info.Überschrift = text1;
            RCSpeicherzellenAuslesen_PGB_Info.TextZeile1 = text2;
            RCSpeicherzellenAuslesen_PGB_Info.TextZeile2 = text3;

            // With OpenOrCreate, a missing file is created empty instead of raising an error.
            using (FileStream fs_massenProgrammierungReceive = new FileStream(filename, FileMode.OpenOrCreate, FileAccess.ReadWrite))
            {
                LoggingHandler.Instance.WriteToLog(new Log("{" + fs_massenProgrammierungReceive.Name + "},FileStream geöffnet", Data.Globals.TypeMessageBox.Info), Data.Globals.LogLevel.Info);
                try
                {
                    // Daten in den DRM Schreiben 
                    string errorcode = "";
                    // loadingcounter is declared outside the block loop, so the retry count handed
                    // to the dialog accumulates across all blocks of the file instead of
                    // restarting for each block.
                    int loadingcounter = 0;
                    bool reload = true;
                    // Pos_Max is the block total shown in the bar text, e.g. a filesize of 4096
                    // gives 256.
                    Pos_Max = filesize / 16;
                    int TelegrammCount = 0;

                    // Blocks are sent only if the bus can first be put in the state given by
                    // inConfigModusSetzen(false). Otherwise an exception ends the transfer.
                    if (_BusConnector.inConfigModusSetzen(false))
                    {

                        // The bound is inclusive, so a block also starts at PosCounter ==
                        // filesize; with startPosition 0 and filesize 4096 the loop visits 0, 16,
                        // …, 4096.
                        for (int PosCounter = startPosition; PosCounter <= filesize; PosCounter += 16)
                        {
                            RCSpeicherzellenAuslesen_PGB_Info.Progress = ProgressbarPercentageRechner(startPosition, Pos_Max, TelegrammCount);
                            RCSpeicherzellenAuslesen_PGB_Info.BarText = Informessages.VABUS_PROG_INFO_TELEGRAMMString + ": " + TelegrammCount + "/" + Pos_Max;
                            worker.ReportProgress(Convert.ToInt32(RCSpeicherzellenAuslesen_PGB_Info.Progress), RCSpeicherzellenAuslesen_PGB_Info);

                            // The same block is repeated while reload is true, and every pass
                            // rebuilds the telegram and reads the 16 bytes from the file again.
                            do
                            {
                                errorcode = "";
                                // Layout: device address, command byte, PC address, type byte,
                                // address high byte, address low byte, length, then 16 data bytes,
                                // 23 bytes in all.
                                byte[] telegramtosend = new byte[23];
                                telegramtosend[0] = (byte)geräteadresseDec;
                                telegramtosend[1] = (byte)GlobalHelpers.HexToDec("4");
                                telegramtosend[2] = (byte)_BusConnector.PCAddress;
                                if (Data.Globals.Busaktion.Konfiguration.Equals(busaktion))
                                {
                                    telegramtosend[3] = (byte)GlobalHelpers.HexToDec("FF");
                                    // Configuration form: only bits 8–15 of PosCounter are used,
                                    // ORed with 0xC0, e.g. PosCounter 0x0130 gives 0xC1 here and
                                    // 0x30 in byte 5; offsets above 0xFFFF wrap.
                                    telegramtosend[4] = (byte)(((PosCounter & 0xFF00) / Convert.ToInt32(Math.Pow(2, 8))) | 0xC0);
                                }
                                else
                                {
                                    telegramtosend[3] = (byte)GlobalHelpers.HexToDec("1");
                                    // Data form: the same split without the flag bits, e.g. 0x0130
                                    // gives 0x01 here and 0x30 in byte 5.
                                    telegramtosend[4] = (byte)((PosCounter & 0xFF00) / Convert.ToInt32(Math.Pow(2, 8)));
                                }

                                telegramtosend[5] = (byte)(PosCounter & 0xFF);
                                // The length byte is always 16, even when the last block is partly
                                // padded.
                                telegramtosend[6] = (byte)16;

                                for (int j = 0; j <= 15; j++)
                                {
                                    // The stream seeks before every byte, so the read position
                                    // does not depend on earlier reads or on what the retry dialog
                                    // did with the stream.
                                    fs_massenProgrammierungReceive.Seek(PosCounter + j, SeekOrigin.Begin);
                                    // Positions past filesize are filled with 0xFF, so a final
                                    // partial block still carries 16 bytes.
                                    if (PosCounter + j > filesize)
                                    {
                                        telegramtosend[7 + j] = (byte)0xff;
                                    }
                                    else
                                    {
                                        telegramtosend[7 + j] = (byte)fs_massenProgrammierungReceive.ReadByte();
                                    }

                                }

                                // If the 16-character slice of the telegram's string form equals
                                // sixteen 'ÿ' characters, the block counts as blank and is skipped
                                // without bus traffic. The result depends on how ByteArrayToString
                                // and Mid map the data bytes to characters.
                                if (GlobalHelpers.Mid(GlobalHelpers.ByteArrayToString(telegramtosend), 7, 16) != new string('ÿ', 16))
                                {
                                    // Config mode is switched on before each block is sent; if
                                    // that switch fails, no telegram goes out and the block is
                                    // retried.
                                    if (_BusConnector.inConfigModusSetzen(true))
                                    {
                                        SendAndReceiveReturn sendreturn;
                                        // The call waits up to SchreibeDRMTelegrammZeit, and the
                                        // reply bytes are examined only when both status values
                                        // are 0.
                                        sendreturn = _BusConnector.SendAndWaitForReceive(telegramtosend, Data.Globals.SchreibeDRMTelegrammZeit);
                                        if ((sendreturn.SendStatus == 0) && (sendreturn.ReceiveStatus == 0))
                                        {
                                            if (sendreturn.ReceiveStatus == GlobalHelpers.HexToDec("F3"))
                                            {
                                                errorcode = Informessages.VABUS_SEND_ERROR_ANSWER;
                                                reload = true;
                                            }
                                            else if (((int)sendreturn.ReceiveTelebytes[0] & 0xFF) != _BusConnector.PCAddress || ((int)sendreturn.ReceiveTelebytes[1] & 0xFF) != 0x1D ||
                                                ((int)sendreturn.ReceiveTelebytes[2] & 0xFF) != geräteadresseDec || ((int)sendreturn.ReceiveTelebytes[3] & 0xFF) != 0x10)
                                            {
                                                // This error is raised when the reply's bytes 0–3
                                                // are not PC address, 0x1D, device address and 0x10.
                                                // The message includes both the sent telegram and
                                                // the full received telegram.
                                                errorcode = Informessages.VABUS_SEND_ERROR_ANSWERWRONG + erstelleLesbareAusgabeEinesTelegramArraysFürFehlermeldung(telegramtosend, Data.Globals.TelegrammSendeArt.gesendet) + erstelleLesbareAusgabeEinesTelegramArraysFürFehlermeldung(getFullBusTelegramAsBytes(_BusConnector), Data.Globals.TelegrammSendeArt.empfangen);
                                                reload = true;
                                            }
                                            else
                                            {
                                                // The block was acknowledged, so the error is
                                                // cleared and this block's repeat loop ends.
                                                errorcode = "";
                                                reload = false;
                                            }

                                        }
                                        else
                                        {
                                            // The send or receive failed, so leftover telegrams
                                            // are drained and config mode is left before the
                                            // device is probed. If the device still answers, the
                                            // block is repeated; otherwise the transfer ends with
                                            // the disconnected exception.
                                            errorcode = Informessages.VABUS_SEND_ERROR_QUIT + erstelleLesbareAusgabeEinesTelegramArraysFürFehlermeldung(telegramtosend, Data.Globals.TelegrammSendeArt.gesendet);
                                            reload = true;
                                            _BusConnector.pullAllTelegrammsLeft(Data.Globals.PullTeleInTime);
                                            _BusConnector.inConfigModusSetzen(false);
                                            if (_BusConnector.checkIfDeviceIsConnected((byte)geräteadresseDec))
                                            {
                                                reload = true;
                                            }
                                            else
                                            {
                                                throw new Exception(Informessages.VABUS_DEVICE_DISCONNECTED);
                                            }
                                        }

                                    }
                                    else
                                    {
                                        // Failing to set config mode is reported like a failed
                                        // send, but the device is not probed.
                                        errorcode = Informessages.VABUS_SEND_ERROR_QUIT + erstelleLesbareAusgabeEinesTelegramArraysFürFehlermeldung(telegramtosend, Data.Globals.TelegrammSendeArt.gesendet);
                                        reload = true;
                                    }
                                }
                                else
                                {
                                    // The block is blank, so nothing is sent and the loop moves to
                                    // the next block.
                                    errorcode = "";
                                    reload = false;
                                }

                                // so Counter Checken und Fehlermeldung generiern.
                                if (!string.IsNullOrEmpty(errorcode) && !(loadingcounter > initMaxRetry))
                                {
                                    // Every error path above leaves reload true, so inside this
                                    // loop only this dialog, which gets both counters by ref and
                                    // the open stream, can end the repeats after an error. Once
                                    // loadingcounter exceeds initMaxRetry the dialog is no longer
                                    // called. Leftover replies are drained before the next
                                    // attempt.
                                    showInfoFehlerDecisionMeldungRepeat(ref loadingcounter, ref reload, ref worker, "DRM ", ref errorcode, Informessages.VABUSRCREAD6, fs_massenProgrammierungReceive);
                                    _BusConnector.pullAllTelegrammsLeft(Data.Globals.PullTeleInTime);
                                }


                            } while (reload);

                            // Blank blocks are counted as well, so the bar also advances for
                            // skipped blocks.
                            TelegrammCount++;
                        }

                        // file close
                        fs_massenProgrammierungReceive.Close();
                        LoggingHandler.Instance.WriteToLog(new Log("{" + fs_massenProgrammierungReceive.Name + "},FileStream geschlossen", Data.Globals.TypeMessageBox.Info), Data.Globals.LogLevel.Info);
                    }
                    else
                    {
                        // The initial switch failed, so no block is sent and the caller gets the
                        // disconnected exception.
                        throw new Exception(Informessages.VABUS_DEVICE_DISCONNECTED);
                    }

                }
                catch (Exception ex)
                {
                    // The stream is closed and the close is logged here before the rethrow; the
                    // using block also disposes it.
                    if (fs_massenProgrammierungReceive != null)
                    {
                        fs_massenProgrammierungReceive.Close();
                        LoggingHandler.Instance.WriteToLog(new Log("{" + fs_massenProgrammierungReceive.Name + "},FileStream geschlossen", Data.Globals.TypeMessageBox.Info), Data.Globals.LogLevel.Info);
                    }
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Prepares the RC data files, then erases and programs every active RC in list order, and
        /// ends the BackgroundWorker on every path. It returns true when the whole list was handled
        /// and false after a preparation warning or any exception.
        /// </summary>
        private bool schreibeRCsPriv(BackgroundWorker worker, DoWorkEventArgs e)
        {
            bool returnvalue = false;

            LoggingHandler.Instance.WriteToLog(new Log(Data.Globals.START, System.Reflection.MethodBase.GetCurrentMethod(), Data.Globals.TypeMessageBox.Info), Data.Globals.LogLevel.Info);
            try
            {
                int errorCheckWriteRCTelegramm;
                // A negative result from erstelleRCDatenDateiAusProjekt is a warning that stops
                // the run before any bus traffic; any other value goes on to programming.
                errorCheckWriteRCTelegramm = erstelleRCDatenDateiAusProjekt(worker);
                switch (errorCheckWriteRCTelegramm)
                {
                    // Each negative code shows its own warning, ends the worker without
                    // disconnecting and returns false.
                    case -1:
                        showInfoMeldung(ref worker, "RC - ", Informessages.WriteRCErrorsZeroEinträge, Data.Globals.TypeMessageBox.Warnung);
                        beendeBGWorkerEinheitlichundSicherOhneDisconnect(ref worker);
                        return false;
                    case -2:
                        showInfoMeldung(ref worker, "RC - ", Informessages.WriteRCErrorsLessRC, Data.Globals.TypeMessageBox.Warnung);
                        beendeBGWorkerEinheitlichundSicherOhneDisconnect(ref worker);
                        return false;
                    case -3:
                        showInfoMeldung(ref worker, "RC - ", Informessages.WriteRCErrorsNoMaster, Data.Globals.TypeMessageBox.Warnung);
                        beendeBGWorkerEinheitlichundSicherOhneDisconnect(ref worker);
                        return false;

                    default:
                        //Geräte mit ihren Werten (Parameter) holen
                        ObservableCollection<RCModel> alleRCs = GlobalHelpers.getActiveRCsList(XMLProjectdataManager.Instance.ladeRCs(Data.Globals.XMLTypes.tempXML));

                        // counter is the list position: at 0 it triggers the one-time header copy,
                        // and at Count - 1 it sets the end mark.
                        int counter = 0;
                        bool endOfProgramming = false;

                        // An empty list skips the loop, and the method still ends the worker and
                        // returns true.
                        foreach (RCModel rc in alleRCs)
                        {
                            LoggingHandler.Instance.WriteToLog(new Log("Beginne für RC: " + rc.Index, Data.Globals.TypeMessageBox.Info), Data.Globals.LogLevel.Info);

                            #region Quellen- Ziel-Datei auf der Platte festlegen
                            // This path always comes from alleRCs[0], so the header copy is taken
                            // from the first RC's binary whichever rc is current. For example,
                            // Index 3 and Anzahl 2 give RCDATAFILE_WRITE + "_3_2" + the file
                            // ending.
                            string filePath_sourceBinary = Data.Globals.RCDATAFILE_WRITE + "_" + alleRCs[0].Index + "_" + alleRCs[0].Anzahl + Data.Globals.BRIVOTO_64FILEENDING;
                            string filePath_targetHeader = Data.Globals.XHeaderCopy;
                            #endregion

                            // Copy Source File Header
                            if (counter == 0)
                            {
                                // XheaderKopie löschen, wenn diese schon vorhanden ist
                                if (File.Exists(filePath_targetHeader))
                                {
                                    // Überspeichern Ja.
                                    File.Delete(filePath_targetHeader);
                                }
                                // The header copy is created from scratch from the whole first RC
                                // binary, on the first pass only. If that binary is missing,
                                // FileMode.Open throws outside the inner try and the outer catch
                                // receives the exception.
                                using (FileStream fs_targetheader = new FileStream(filePath_targetHeader, FileMode.Create))
                                {
                                    using (FileStream fs_sourcebinary = new FileStream(filePath_sourceBinary, FileMode.Open))
                                    {
                                        LoggingHandler.Instance.WriteToLog(new Log("{" + fs_sourcebinary.Name + "},FileStream geöffnet", Data.Globals.TypeMessageBox.Info), Data.Globals.LogLevel.Info);
                                        try
                                        {
                                            // If the copy fails, both streams are closed and the
                                            // exception is passed on.
                                            CopyFileToAnotherFile(fs_sourcebinary, fs_targetheader, 0, 0);
                                            fs_sourcebinary.Close();
                                            LoggingHandler.Instance.WriteToLog(new Log("{" + fs_sourcebinary.Name + "},FileStream geschlossen", Data.Globals.TypeMessageBox.Info), Data.Globals.LogLevel.Info);
                                        }
                                        catch (Exception)
                                        {
                                            if (fs_sourcebinary != null)
                                            {
                                                fs_sourcebinary.Close();
                                                LoggingHandler.Instance.WriteToLog(new Log("{" + fs_sourcebinary.Name + "},FileStream geschlossen", Data.Globals.TypeMessageBox.Info), Data.Globals.LogLevel.Info);
                                            }
                                            if (fs_targetheader != null)
                                            {
                                                fs_targetheader.Close();
                                                LoggingHandler.Instance.WriteToLog(new Log("{" + fs_targetheader.Name + "},FileStream geschlossen", Data.Globals.TypeMessageBox.Info), Data.Globals.LogLevel.Info);
                                            }
                                            throw;
                                        }
                                    }
                                }
                            }
                            // Ende-Markierung buchen für das letzte Gerät der Liste.
                            if (counter == alleRCs.Count - 1)
                            {
                                // Only the last RC gets endOfProgramming set to true, and
                                // ProgrammierenGeräte receives it by ref.
                                endOfProgramming = true;
                            }


                            // This file name comes from the current rc, not from the first one.
                            string filePath_SourceBinary = Data.Globals.RCDATAFILE_WRITE + "_" + rc.Index + "_" + rc.Anzahl + Data.Globals.BRIVOTO_64FILEENDING;

                            // Whether the RC has its own binary decides which file it is
                            // programmed from.
                            if (File.Exists(filePath_SourceBinary))
                            {
                                // The data memory is erased first; a disconnect during the erase
                                // throws and ends the whole run through the outer catch.
                                LöscheGeräteSpeichernInhalte_RC_EC(rc.GeräteAdresse, worker, e, Data.Globals.Busaktion.Daten);
                                // The RC's own file is programmed with start position -1 and
                                // Busaktion.Alles.
                                ProgrammierenGeräte(rc.GeräteAdresse, filePath_SourceBinary, -1, worker, e, Data.Globals.Busaktion.Alles, ref endOfProgramming);
                            }
                            else
                            {
                                LöscheGeräteSpeichernInhalte_RC_EC(rc.GeräteAdresse, worker, e, Data.Globals.Busaktion.Daten);
                                // An RC without its own file is programmed from the shared header
                                // copy. Its index is first written into that copy as one
                                // character, e.g. IndexAsInt 5 becomes (char)5, with 1 passed as
                                // the last argument. The copy is rewritten like this for every
                                // such RC.
                                using (FileStream fs_targetheader = new FileStream(filePath_targetHeader, FileMode.Open))
                                {
                                    LoggingHandler.Instance.WriteToLog(new Log("{" + fs_targetheader.Name + "},FileStream geöffnet", Data.Globals.TypeMessageBox.Info), Data.Globals.LogLevel.Info);
                                    //nur für die erste RCI
                                    writeStringToFile(fs_targetheader, ((char)rc.IndexAsInt).ToString(), 1);
                                    fs_targetheader.Close();
                                    LoggingHandler.Instance.WriteToLog(new Log("{" + fs_targetheader.Name + "},FileStream geschlossen", Data.Globals.TypeMessageBox.Info), Data.Globals.LogLevel.Info);
                                }

                                // The patched header copy is programmed starting at 336.
                                ProgrammierenGeräte(rc.GeräteAdresse, filePath_targetHeader, 336, worker, e, Data.Globals.Busaktion.Alles, ref endOfProgramming);
                            }
                            counter++;
                        }
                        LoggingHandler.Instance.WriteToLog(new Log(Data.Globals.END, System.Reflection.MethodBase.GetCurrentMethod(), Data.Globals.TypeMessageBox.Info), Data.Globals.LogLevel.Info);
                        beendeBGWorkerEinheitlichundSicherOhneDisconnect(ref worker);
                        returnvalue = true;
                        break;
                }
            }
            catch (Exception ex)
            {
                // Any exception, including the disconnected one from the erase or programming
                // steps, ends the worker with the device error message, and the method returns
                // false.
                beendeBGWorkerEinheitlichundSicher(ref worker, Informessages.VABUS_PROGDEVICE_DEVICE_ERROR, ref ex);
                returnvalue = false;
            }
            return returnvalue;
        }

        /// <summary>
        /// Erases the configuration registers, the external data memory or both, depending on
        /// busAktion, and repeats each command until the device acknowledges or the retry dialog
        /// ends the repeats. It returns false only when the data erase is requested and config mode
        /// cannot be set for it; otherwise it returns true. A device that no longer answers ends
        /// the method with the disconnected exception.
        /// </summary>
        private bool LöscheGeräteSpeichernInhalte_RC_EC(int geräteadresseDec, BackgroundWorker worker, DoWorkEventArgs e, Data.Globals.Busaktion busAktion)
        {
            bool returnvalue = false;

            LoggingHandler.Instance.WriteToLog(new Log(Data.Globals.START, System.Reflection.MethodBase.GetCurrentMethod(), Data.Globals.TypeMessageBox.Info, geräteadresseDec, busAktion), Data.Globals.LogLevel.Info);

            bool delete_externeKonfigurationsRegister = false;

            bool delete_externesKOnfigurationsEEPROM = false;


            // Konfiguration clears only the registers, Daten only the data memory, and Alles or
            // any other value clears both.
            switch (busAktion)
            {
                case Data.Globals.Busaktion.Konfiguration:
                    delete_externesKOnfigurationsEEPROM = false;
                    delete_externeKonfigurationsRegister = true;
                    break;


                case Data.Globals.Busaktion.Daten:
                    delete_externesKOnfigurationsEEPROM = true;
                    delete_externeKonfigurationsRegister = false;

                    break;


                case Data.Globals.Busaktion.Alles:
                    delete_externesKOnfigurationsEEPROM = true;
                    delete_externeKonfigurationsRegister = true;
                    break;

                default:
                    //defaultwert
                    delete_externesKOnfigurationsEEPROM = true;
                    delete_externeKonfigurationsRegister = true;
                    break;
            }





            #region LöschCounter + Windowsinitialisiertung
            RCSpeicherzellenAuslesen_PGB_Info.BarText = "";
            RCSpeicherzellenAuslesen_PGB_Info.Überschrift = Informessages.VABUS_DELETEDEVICE_INFO;
            RCSpeicherzellenAuslesen_PGB_Info.TextZeile1 = Informessages.DRMLöschen1;
            RCSpeicherzellenAuslesen_PGB_Info.TextZeile2 = "";
            // The progress dialog gets an "Ende" command that calls cancelBGWorker with this
            // worker and event args, AbbruchEnableDisable is set to false, and the dialog is shown
            // at progress 0.
            RCSpeicherzellenAuslesen_PGB_Info.QuitProgress = new CommandViewModel("Ende",
                                                                                new RelayCommand(param => this.cancelBGWorker(worker, e, _BusConnector)));
            RCSpeicherzellenAuslesen_PGB_Info.AbbruchEnableDisable = false;
            worker.ReportProgress(0, RCSpeicherzellenAuslesen_PGB_Info);
            #endregion

            try
            {
                // return protected Memory vor programming // loescht nur die Resgiester nicht den speicher
                //low level reset

                RCSpeicherzellenAuslesen_PGB_Info.Progress = 0;
                // Because of &&, config mode is switched only when the register erase is wanted.
                // If the switch fails, this part is skipped without an error message and the
                // method continues.
                if (delete_externeKonfigurationsRegister && _BusConnector.inConfigModusSetzen(false))
                {
                    RCSpeicherzellenAuslesen_PGB_Info.TextZeile2 = Informessages.VABUSDELETEDRM5 + ": " + returnDeviceNameOfAdress(geräteadresseDec);
                    worker.ReportProgress(0, RCSpeicherzellenAuslesen_PGB_Info);

                    // The counter, message and flag are local to this loop, so the data erase
                    // below starts its retries from zero.
                    int delcounter = 0;
                    string delerrorcode = "";
                    bool delreload = true;

                    do
                    {
                        delerrorcode = "";
                        RCSpeicherzellenAuslesen_PGB_Info.TextZeile2 = Informessages.VABUSDELETEDRM5;
                        worker.ReportProgress(0, RCSpeicherzellenAuslesen_PGB_Info);

                        try
                        {
                            // Register erase telegram: device address, command byte, PC address,
                            // then 3 followed by three 0xFF bytes.
                            byte[] telegramtosend = new byte[7] { 0, 0, 0, 3, 0xff, 0xff, 0xff };

                            telegramtosend[0] = (byte)geräteadresseDec;
                            telegramtosend[1] = (byte)GlobalHelpers.HexToDec("5");
                            telegramtosend[2] = (byte)_BusConnector.PCAddress;


                            SendAndReceiveReturn sendreturn;
                            // A fixed 20000 is passed as the wait, unlike the Globals timeouts
                            // used by the other sends.
                            sendreturn = _BusConnector.SendAndWaitForReceive(telegramtosend, 20000);
                            if ((sendreturn.SendStatus == 0) && (sendreturn.ReceiveStatus == 0))
                            {
                                if (((int)sendreturn.ReceiveTelebytes[3] & 0xFF) != 1)
                                {
                                    delerrorcode = Informessages.VABUS_DELETEDEVICE_INFO_ERROR_Konf;
                                    delreload = true;
                                }
                                delreload = false;
                            }
                            else
                            {
                                // The send failed, so config mode is left and the device is
                                // probed; it is retried if it still answers and the method throws
                                // otherwise.
                                delerrorcode = Informessages.VABUS_SEND_ERROR_QUIT + erstelleLesbareAusgabeEinesTelegramArraysFürFehlermeldung(telegramtosend, Data.Globals.TelegrammSendeArt.gesendet);
                                delreload = true;
                                _BusConnector.inConfigModusSetzen(false);
                                if (_BusConnector.checkIfDeviceIsConnected((byte)geräteadresseDec))
                                {
                                    delreload = true;
                                }
                                else
                                {
                                    throw new Exception(Informessages.VABUS_DEVICE_DISCONNECTED);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // Only the disconnected exception, recognised by its message text,
                            // leaves the method; any other exception becomes a retry message.
                            if (ex.Message == Informessages.VABUS_DEVICE_DISCONNECTED)
                                throw;
                            // Datenbus konnte nicht initialisiert werden!
                            delerrorcode = Informessages.VABUS_DELETEDEVICE_INFO_ERROR_KON;
                        }

                        // so Counter Checken und Fehlermeldung generiern.
                        if (!string.IsNullOrEmpty(delerrorcode) && !(delcounter > initMaxRetry))
                        {
                            // Retries go through the dialog with no stream, and leftover telegrams
                            // are drained before the next attempt.
                            showInfoFehlerDecisionMeldungRepeat(ref delcounter, ref delreload, ref worker, "Vario Bus ", ref delerrorcode, Informessages.VABUSRCREAD6, null);
                            _BusConnector.pullAllTelegrammsLeft(Data.Globals.PullTeleInTime);
                        }
                    } while (delreload);
                }


                #region Data löschenENDPOINT v1.20
                // return write Speicher Restello einnschließend die erste Zelle in dem man das regsitieerte gerät 20 mal in den programmiermodis bringt.
                // wird genutz,  wenn inhalt vom flash oder eeprom gelöscht werden muss.
                // mit wiederholungsoption
                if (delete_externesKOnfigurationsEEPROM)
                {
                    // Unlike the register part, failing to switch config mode here makes the
                    // method return false at once.
                    if (_BusConnector.inConfigModusSetzen(false))
                    {
                        // Progress 50 marks the start of the data erase, and 100 is reported once
                        // its loop exits.
                        RCSpeicherzellenAuslesen_PGB_Info.TextZeile2 = Informessages.VABUSDELETEDRM6 + ": " + returnDeviceNameOfAdress(geräteadresseDec);
                        worker.ReportProgress(50, RCSpeicherzellenAuslesen_PGB_Info);

                        int delcounter = 0;
                        string delerrorcode = "";
                        bool delreload = true;

                        do
                        {
                            delerrorcode = "";
                            try
                            {
                                byte[] telegramtosend;
                                //Demo 64 handling
                                if (geräteadresseDec != 0x40)
                                {
                                    // Regular devices get 4, 5, 6, 7 after the address and command
                                    // bytes.
                                    telegramtosend = new byte[7] { 0, 0, 0, 4, 5, 0x6, 0x7 };
                                    telegramtosend[0] = (byte)geräteadresseDec;
                                    telegramtosend[1] = (byte)GlobalHelpers.HexToDec("5");
                                    telegramtosend[2] = (byte)_BusConnector.PCAddress;
                                }
                                else
                                {
                                    // Address 0x40 gets 4 and 5 followed by two 0xFF bytes
                                    // instead.
                                    telegramtosend = new byte[7] { 0, 0, 0, 4, 5, 0xFF, 0xFF };
                                    telegramtosend[0] = (byte)geräteadresseDec;
                                    telegramtosend[1] = (byte)GlobalHelpers.HexToDec("5");
                                    telegramtosend[2] = (byte)_BusConnector.PCAddress;
                                }

                                SendAndReceiveReturn sendreturn;
                                // The wait time here is LöscheRCGerätTelegrammZeit.
                                sendreturn = _BusConnector.SendAndWaitForReceive(telegramtosend, Data.Globals.LöscheRCGerätTelegrammZeit);
                                if ((sendreturn.SendStatus == 0) && (sendreturn.ReceiveStatus == 0))
                                {
                                    //Demo 64 handling
                                    if (geräteadresseDec != 0x40)
                                    {
                                        // Bytes 1, 2 and 4 are read, but only byte 3 decides the
                                        // result: it must be 4 for the erase to count as done.
                                        int PC_Add = sendreturn.ReceiveTelebytes[1];
                                        int adressereturn = sendreturn.ReceiveTelebytes[2];
                                        int code = sendreturn.ReceiveTelebytes[3];
                                        int empty = sendreturn.ReceiveTelebytes[4];

                                        if ((code & 0xFF) != 4)
                                        {
                                            delerrorcode = Informessages.VABUS_DELETEDEVICE_INFO_Daten;  //Return wert hat nicht gestimmt..
                                            delreload = true;
                                        }
                                        else
                                        {
                                            delreload = false;
                                        }
                                    }
                                    else
                                    {
                                        // 0xFF in rückgabetelegramm
                                        if (((int)sendreturn.ReceiveTelebytes[3] & 0xFF) != 2)
                                        {
                                            // For address 0x40, byte 3 must be 2. A value of 0xFE
                                            // selects the VABUS_ECPW_INFO message, and any other
                                            // value selects the general data message; both cases
                                            // are retried.
                                            if (((int)sendreturn.ReceiveTelebytes[3] & 0xFF) == GlobalHelpers.HexToDec("FE"))
                                            {
                                                delerrorcode = Informessages.VABUS_ECPW_INFO; //Return wert hat nicht gestimmt..
                                                delreload = true;
                                            }
                                            else
                                            {
                                                delerrorcode = Informessages.VABUS_DELETEDEVICE_INFO_Daten; //Return wert hat nicht gestimmt..
                                                delreload = true;
                                            }
                                        }
                                        else
                                        {
                                            delreload = false;
                                        }
                                    }
                                }
                                else
                                {
                                    // The send failed: same handling as in the register loop,
                                    // probing the device and throwing if it is gone.
                                    delerrorcode = Informessages.VABUS_SEND_ERROR_QUIT + erstelleLesbareAusgabeEinesTelegramArraysFürFehlermeldung(telegramtosend, Data.Globals.TelegrammSendeArt.gesendet);
                                    delreload = true;
                                    _BusConnector.inConfigModusSetzen(false);
                                    if (_BusConnector.checkIfDeviceIsConnected((byte)geräteadresseDec))
                                    {
                                        delreload = true;
                                    }
                                    else
                                    {
                                        throw new Exception(Informessages.VABUS_DEVICE_DISCONNECTED);
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                if (ex.Message == Informessages.VABUS_DEVICE_DISCONNECTED)
                                    throw;
                                // Other errors thrown in this attempt are turned into a retry
                                // message with the exception text. They only leave the loop
                                // through the user's choice in the dialog.
                                delerrorcode = Informessages.VABUS_DELETEDEVICE_INFO_ERROR_DATA + Environment.NewLine + ex.Message; // Vabus konnte nicht initialisiert werden!
                            }

                            // so Counter Checken und Fehlermeldung generiern.
                            if (!string.IsNullOrEmpty(delerrorcode) && !(delcounter > initMaxRetry))
                            {
                                // The dialog decides whether the data erase is repeated, and
                                // leftover telegrams are drained before the next attempt.
                                showInfoFehlerDecisionMeldungRepeat(ref delcounter, ref delreload, ref worker, "Vario Bus ", ref delerrorcode, Informessages.VABUSRCREAD6, null);
                                _BusConnector.pullAllTelegrammsLeft(Data.Globals.PullTeleInTime);
                            }
                        } while (delreload);
                        // This point is reached after a successful erase or when the dialog stops
                        // the repeats; the done text and 100 are reported in both cases.
                        RCSpeicherzellenAuslesen_PGB_Info.TextZeile2 = Informessages.VABUS_DELETEDEVICE_INFO1;
                        worker.ReportProgress(100, RCSpeicherzellenAuslesen_PGB_Info);
                        // Hauptprgramm weiter
                    }
                    else
                    {
                        // Config mode could not be set for the data erase, so the end is logged
                        // and false is returned without sending anything.
                        returnvalue = false;
                        LoggingHandler.Instance.WriteToLog(new Log(Data.Globals.END, System.Reflection.MethodBase.GetCurrentMethod(), Data.Globals.TypeMessageBox.Info, returnvalue), Data.Globals.LogLevel.Info);
                        return returnvalue;
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                // Every exception, the disconnected one included, is passed on to the caller.
                throw ex;
            }

            // This point is also reached when the register erase was skipped because its mode
            // switch failed; the result is still true.
            LoggingHandler.Instance.WriteToLog(new Log(Data.Globals.END, System.Reflection.MethodBase.GetCurrentMethod(), Data.Globals.TypeMessageBox.Info, returnvalue), Data.Globals.LogLevel.Info);
            returnvalue = true;
            return returnvalue;
        }
        #endregion
    }
}
