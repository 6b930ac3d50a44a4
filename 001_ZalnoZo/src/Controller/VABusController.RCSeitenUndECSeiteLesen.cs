/*
 * Reads stored data from devices on a bus through a shared bus connector, running on a
 * BackgroundWorker and reporting progress through the shared RCSpeicherzellenAuslesen_PGB_Info
 * model. leseRCPagesPriv puts the bus into config mode and deletes old output files. For each
 * enabled RC it then asks for the page count, sends a second probe, and reads the memory in
 * 16-byte blocks into one file per RC. sucheECPriv probes address 0x40 once and updates the loaded
 * EC model's connection, firmware and ECE fields, while leseECPage reads one 16-byte block from
 * that address and maps its content to a result code. Failed telegrams go to
 * showInfoFehlerDecisionMeldungRepeat, which gets the retry counter and loop flag by reference and
 * so decides whether a step repeats.
 */
using System;
using System.IO;
using ZalnoZo.Data;
using System.ComponentModel;
using System.Reflection;
using ZalnoZo.Model.Allgemein;
using ZalnoZo.ViewModel.Zutrittskontrolle;
using ZalnoZo.ViewModel;
using ZalnoZo.Resources;
using System.Windows;
using ZalnoZo.Helpers;
using ZalnoZo.DataAccess;
using System.Xml.Serialization;
using System.Windows.Forms;
using Tallavel.Vabus.Interfaces;
using ZalnoZo.Helpers.Datatypes;
using ZalnoZo.Controller.VaBus;

namespace ZalnoZo.Controller
{
    public partial class VABusController : MainModelNotificationClass
    {
        /// <summary>
        /// Runs on the worker thread. Any exception, including the one thrown on cancellation, is
        /// passed on after config mode is left, and the finally block closes the worker and writes
        /// the end log in every case.
        /// </summary>
        private void leseRCPagesPriv(BackgroundWorker worker, DoWorkEventArgs e)
        {
            LoggingHandler.Instance.WriteToLog(new Log(Globals.START, MethodBase.GetCurrentMethod(), Globals.TypeMessageBox.Info), Globals.LogLevel.Info);
            // filename is the base of every output name: base + "_" + RC position + "_" + count +
            // file ending. For example, the RC at position 1 with count 3 gives base_1_3 followed
            // by the ending.
            string filename = Globals.RCDATAFILE_READ;
            try
            {
                // If config mode cannot be set, nothing is deleted or read, but the finally block
                // still runs.
                if (BusConnector.inConfigModusSetzen(false))
                {
                    // The RC list comes from the temporary project XML, and its order gives the
                    // position j used in the file names.
                    BindingList<RCModel> RCs = XMLProjectdataManager.Instance.ladeRCs(Globals.XMLTypes.tempXML);
                    // For every loaded RC, this deletes the older output files for counts 0 up to
                    // and including MAX_ANZAHL_PER_RC. The writer below opens with OpenOrCreate,
                    // which does not truncate, so this deletion is what leaves a fresh file when
                    // Anzahl lies in that range.
                    for (int j = 0; j < RCs.Count; j++)
                    {
                        for (int i = 0; i <= Globals.MAX_ANZAHL_PER_RC; i++)
                        {
                            string filenameOut = filename + "_" + j.ToString() + "_" + i + Globals.BRIVOTO_64FILEENDING;
                            if (File.Exists(filenameOut))
                            {
                                File.Delete(filenameOut);
                                LoggingHandler.Instance.WriteToLog(new Log("Datei: " + filenameOut + " wurde gelöscht", Globals.TypeMessageBox.Info), Globals.LogLevel.Info);
                            }
                        }
                    }

                    // This is the main pass over the RCs. j is the position in RCs and also part
                    // of the file name, and the body can change j at its end.
                    int MaxRC = RCs.Count;
                    for (int j = 0; j < MaxRC; j++)
                    {
                        byte maxPage = 0;
                        // The device address is 0x50 plus the RC index, so index 2 gives 0x52. The
                        // cast to byte wraps for indexes above 0xAF.
                        byte bVanRc = (byte)(GlobalHelpers.HexToDec("50") + RCs[j].IndexAsInt);
                        byte actPage = 0;
                        // y receives the low nibble of the answer to the second probe and is
                        // compared with the first RC's index after this RC is handled.
                        byte z = 0;
                        byte y = 0;
                        string _errorMessage = "";
                        // A disabled RC gets no telegrams and no file. The index check at the end
                        // of the body still runs, with y left at its value from the last RC that
                        // was read, or 0 if none was read.
                        if (RCs[j].IsEnabled)
                        {
                            // The file name takes RCs[j].Anzahl as its count part, not a value
                            // read from the device.
                            string filenameOut = filename + "_" + j + "_" + RCs[j].Anzahl + Globals.BRIVOTO_64FILEENDING;
                            int i = 0;
                            // breakloop starts true, so the first probe repeats until a matching
                            // answer clears it or the retry handler ends the loop.
                            bool breakloop = true;
                            do
                            {
                                _errorMessage = "";
                                // This builds a six-byte read request: the device address, 3, the
                                // PC's bus address, 1, then two address bytes, here 0x00 0x00.
                                byte[] buffer = {bVanRc, Convert.ToByte(GlobalHelpers.HexToDec("3")), (byte)_BusConnector.PCAddress, Convert.ToByte(GlobalHelpers.HexToDec("1")), 0x00, 0x00};
                                // This first probe passes 6000 as its wait time, while the later
                                // reads use LeseRCTelegrammZeit.
                                SendAndReceiveReturn sendrec = _BusConnector.SendAndWaitForReceive(buffer, 6000);
                                if (sendrec.SendStatus == 0 && sendrec.ReceiveStatus == 0)//fehlerkontrolle && sendandWaitForReceive == 0
                                {
                                    //telegrammart ist 11?
                                    var telegrammType = (byte)_BusConnector.AXBusObject.get_ReceivedTeleBytes(1);
                                    if (telegrammType == GlobalHelpers.HexToDec("11"))
                                    {
                                        // Byte 4 of the answer carries the RC index. Only its low
                                        // 8 bits are compared with IndexAsInt, so an answer from
                                        // another RC sets an error message that shows both values.
                                        int index = _BusConnector.AXBusObject.get_ReceivedTeleBytes(4);
                                        if ((index & 0xff) != RCs[j].IndexAsInt)
                                        {
                                            _errorMessage = Informessages.VABUS_SEND_ERROR_ANSWERWRONG + Environment.NewLine +
                                                                 Informessages.VABUS_RCINDEX_WRONG + Environment.NewLine +
                                                                 Informessages.VABUS_RCINDEX_WRONG1 + " " + index + Environment.NewLine +
                                                                 Informessages.VABUS_RCINDEX_WRONG2 + " " + RCs[j].Index + Environment.NewLine +
                                                                 Informessages.VABUS_RCINDEX_WRONG3 + Environment.NewLine;
                                            breakloop = true;
                                        }
                                        else
                                        {
                                            //telegrammtype okay
                                            maxPage = (byte)(_BusConnector.AXBusObject.get_ReceivedTeleBytes(3) & 0xFF & 0xF);

                                            if (maxPage > 10)
                                            {
                                                _errorMessage = Informessages.VABUSREADRC1;
                                                breakloop = true;
                                            }
                                            // A matching index ends the probe loop. Any message
                                            // set just above still goes to the retry handler
                                            // below.
                                            breakloop = false;
                                        }
                                    }
                                    else
                                    {
                                        _errorMessage = Informessages.VABUSRCREAD2;
                                    }
                                }
                                else
                                {
                                    _errorMessage = Informessages.VABUSTELESENDENNOTOK;
                                }
                                // An error goes to the retry handler only while i is at most
                                // initMaxRetry. The progress is reset to 0 first, and the handler
                                // gets i and breakloop by reference.
                                if (!String.IsNullOrEmpty(_errorMessage) && (i <= initMaxRetry))
                                {
                                    RCSpeicherzellenAuslesen_PGB_Info.Progress = 0;
                                    showInfoFehlerDecisionMeldungRepeat(ref i, ref breakloop, ref worker, "RC ", ref _errorMessage, Informessages.VABUSRCREAD6);
                                }
                            } while (breakloop);
                            // The second probe starts i at zero again. breakloop still holds the
                            // value the first loop ended with, so this loop repeats only when the
                            // retry handler sets it.
                            i = 0;
                            do
                            {
                                _errorMessage = "";
                                //Schriftbox
                                byte[] buffer1 = {bVanRc, Convert.ToByte(GlobalHelpers.HexToDec("3")), (byte)_BusConnector.PCAddress, Convert.ToByte(GlobalHelpers.HexToDec("1")), 0x01, 0x31};
                                SendAndReceiveReturn sendrec = _BusConnector.SendAndWaitForReceive(buffer1, Globals.LeseRCTelegrammZeit);
                                if (sendrec.SendStatus == 0 && sendrec.ReceiveStatus == 0)//fehlerkontrolle && sendandWaitForReceive == 0
                                {
                                    var telegrammType1 = (byte)_BusConnector.AXBusObject.get_ReceivedTeleBytes(1);
                                    if (telegrammType1 == GlobalHelpers.HexToDec("11"))
                                    {
                                        // y takes the low nibble of byte 3 of the second probe's
                                        // answer. Its only use is the check after the memory read.
                                        y = (byte)(_BusConnector.AXBusObject.get_ReceivedTeleBytes(3) & 0xFF & 0xF);
                                    }
                                    else
                                    {
                                        _errorMessage = Informessages.VABUSDRMREAD1;
                                    }
                                }
                                else
                                {
                                    _errorMessage = Informessages.VABUSRCREAD2;
                                }
                                if (!String.IsNullOrEmpty(_errorMessage) && (i <= initMaxRetry))
                                {
                                    showInfoFehlerDecisionMeldungRepeat(ref i, ref breakloop, ref worker, "RC ", ref _errorMessage, Informessages.VABUSRCREAD6);
                                    // After a failed try, telegrams still waiting are pulled off
                                    // the bus within PullTeleInTime before the next try.
                                    _BusConnector.pullAllTelegrammsLeft(Globals.PullTeleInTime);
                                }
                            } while (breakloop);
                            // A fresh progress model replaces the one used during the probes. It
                            // is filled in and reported before the output file is opened.
                            RCSpeicherzellenAuslesen_PGB_Info = new CustomTransferModelFürProgessbarInfos();

                            // maxbytes is the number of bytes to read minus one, that is maxPage
                            // times 0x1000 minus one. For maxPage 2 this gives 8191, so the block
                            // loop runs c = 0, 16, …, 8176 for 512 requests. With maxPage 0 it is
                            // -1, the loop does not run, and the file stays empty.
                            int maxbytes = (maxPage * 0x10 * 0x100) - 1;
                            RCSpeicherzellenAuslesen_PGB_Info.Progress = (GlobalHelpers.ProgressbarPercentageRechner(0, maxbytes, 0));
                            RCSpeicherzellenAuslesen_PGB_Info.BarText = Informessages.VABUSRCREAD5 + ": " + 0;
                            RCSpeicherzellenAuslesen_PGB_Info.Überschrift = Informessages.VABUSRCREAD8;
                            RCSpeicherzellenAuslesen_PGB_Info.TextZeile1 = Informessages.VABUSREAD1;
                            RCSpeicherzellenAuslesen_PGB_Info.TextZeile2 = "";
                            // The Ende command calls cancelBGWorker. The cancellation takes effect
                            // at the CancellationPending checks, which throw CumstomEmptyException
                            // and leave through the outer catch.
                            RCSpeicherzellenAuslesen_PGB_Info.QuitProgress = new CommandViewModel("Ende", new RelayCommand(param => this.cancelBGWorker(worker, e, _BusConnector)));
                            RCSpeicherzellenAuslesen_PGB_Info.AbbruchEnableDisable = true;
                            worker.ReportProgress(Convert.ToInt32(RCSpeicherzellenAuslesen_PGB_Info.Progress), RCSpeicherzellenAuslesen_PGB_Info);
                            // This is checked once before the file is opened, so a cancel during
                            // the probes creates no file.
                            if (worker.CancellationPending)
                            {
                                throw new CumstomEmptyException();
                            }
                            // The file is opened once per RC and stays open for all blocks. The
                            // using block closes it even when a cancel or an error throws out of
                            // the loop.
                            using (FileStream writer = new FileStream(filenameOut, FileMode.OpenOrCreate, FileAccess.Write))
                            {
                                LoggingHandler.Instance.WriteToLog(new Log("{" + writer.Name + "},FileStream geöffnet", Globals.TypeMessageBox.Info), Globals.LogLevel.Info);
                                // Config mode is set again before the block reads. If that fails,
                                // the file is opened or created but nothing is written.
                                if (_BusConnector.inConfigModusSetzen(false))
                                {
                                    int offs = 0;
                                    // c is the start address of each 16-byte block, counting from
                                    // 0 up to maxbytes.
                                    for (int c = 0; c <= maxbytes; c += 0x10)
                                    {
                                        breakloop = true;
                                        i = 0;
                                        // c is split into a high and a low address byte. For
                                        // example, c = 0x1230 gives k = 0x12 and a low byte of
                                        // 0x30. Because maxPage is at most 15, c stays below
                                        // 0xF000, so the high byte loses no bits.
                                        byte k = (byte)((c & 0xFF00) / 0x100);
                                        byte pageadressezweittel = (byte)(c & 0xFF);
                                        byte[] buffer2 = {};
                                        // Each block has its own retry loop. breakloop was reset
                                        // to true above, so the loop ends only when the block is
                                        // written or when the retry handler ends it.
                                        do
                                        {
                                            _errorMessage = "";
                                            // Checking here, before every try, lets a cancel stop
                                            // the read within one block.
                                            if (worker.CancellationPending)
                                            {
                                                throw new CumstomEmptyException();
                                            }
                                            //Eintritt Loop
                                            buffer2 = new Byte[6] {bVanRc, Convert.ToByte(GlobalHelpers.HexToDec("3")), (byte)_BusConnector.PCAddress, Convert.ToByte(GlobalHelpers.HexToDec("1")), k, pageadressezweittel};
                                            //Auslesen Teil 1
                                            RCSpeicherzellenAuslesen_PGB_Info.TextZeile1 = ("RC#:" + GlobalHelpers.DecToHex(buffer2[0]));
                                            // The request differs from the probes only in the two
                                            // address bytes k and the low byte.
                                            SendAndReceiveReturn sendrec2 = _BusConnector.SendAndWaitForReceive(buffer2, Globals.LeseRCTelegrammZeit);
                                            if (sendrec2.SendStatus == 0 && sendrec2.ReceiveStatus == 0)//fehlerkontrolle && sendandWaitForReceive == 0
                                            {
                                                if ((sendrec2.ReceiveStatus == (GlobalHelpers.HexToDec("F3"))) || ((sendrec2.ReceiveStatus & GlobalHelpers.HexToDec("1000")) == GlobalHelpers.HexToDec("1000")))
                                                {
                                                    _errorMessage = Informessages.VABUSRCREAD3;
                                                }
                                                else
                                                {
                                                    //telegrammart ist 11?
                                                    var telegrammType2 = (byte)_BusConnector.AXBusObject.get_ReceivedTeleBytes(1);
                                                    if (telegrammType2 == GlobalHelpers.HexToDec("11"))
                                                    {
                                                        string str = _BusConnector.AXBusObject.ReceivedTeleString;

                                                        string erg = GlobalHelpers.Right(_BusConnector.AXBusObject.ReceivedTeleString, 16);
                                                        // The payload is taken as 16 bytes starting at
                                                        // telegram byte 4 and is turned into a string for
                                                        // writing.
                                                        byte[] erg2 = GlobalHelpers.readBytesFromBusTelegramForDRMAndRCandEC(4, 16, _BusConnector);
                                                        string erg3 = GlobalHelpers.ByteArrayToString(erg2);

                                                        try
                                                        {
                                                            // Each block is written at offs, which is the total
                                                            // length written so far, so blocks sit back to back
                                                            // in read order.
                                                            writer.Seek(offs, SeekOrigin.Begin);
                                                            for (int w = 0; w < erg3.Length; w++)
                                                            {
                                                                // Each char is cast to byte, which keeps only its
                                                                // low 8 bits.
                                                                writer.WriteByte((byte)erg3[w]);
                                                            }
                                                            // offs advances only after a successful write, so a
                                                            // retried block goes to the same place.
                                                            offs += erg3.Length;
                                                            breakloop = false;
                                                        }
                                                        catch (Exception ex)
                                                        {
                                                            throw ex;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        _errorMessage = Informessages.VABUSRCREAD1;
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                _errorMessage = Informessages.VABUSRCREAD2;
                                            }
                                            // Block read errors go through the same retry handler
                                            // as the probes, and pending telegrams are then pulled
                                            // off the bus.
                                            if (!String.IsNullOrEmpty(_errorMessage) && (i <= initMaxRetry))
                                            {
                                                showInfoFehlerDecisionMeldungRepeat(ref i, ref breakloop, ref worker, "RC ", ref _errorMessage, Informessages.VABUSRCREAD6);
                                                _BusConnector.pullAllTelegrammsLeft(Globals.PullTeleInTime);
                                            }
                                        } while (breakloop);
                                        // After each block, the progress is c as a share of
                                        // maxbytes. The bar text shows the low address byte, then
                                        // the high byte.
                                        RCSpeicherzellenAuslesen_PGB_Info.Progress = GlobalHelpers.ProgressbarPercentageRechner(0, maxbytes, c);
                                        RCSpeicherzellenAuslesen_PGB_Info.BarText = Informessages.VABUSRCREAD5 + ": " + pageadressezweittel + "/" + k;
                                        worker.ReportProgress(Convert.ToInt32(RCSpeicherzellenAuslesen_PGB_Info.Progress), RCSpeicherzellenAuslesen_PGB_Info);
                                    }
                                }
                            }
                        }
                        // When y equals the first RC's index, j is set to 9. After the loop
                        // increment j is 10, so only RCs at positions 10 and later would still be
                        // handled.
                        if (y == RCs[0].IndexAsInt)
                        {
                            j = 9;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // On any exception, config mode is left, progress is set to 100 and cancellation
                // is requested before the exception is thrown again.
                _BusConnector.ausConfigBenendenModusSetzen();
                worker.ReportProgress(100);
                worker.CancelAsync();
                throw ex;
            }
            finally
            {
                // This runs after success and failure alike, closing the worker without
                // disconnecting and without a message.
                beendeBGWorkerEinheitlichundSicherOhneDisconnectOhneNachricht(ref worker);
                LoggingHandler.Instance.WriteToLog(new Log(Globals.END, MethodBase.GetCurrentMethod(), Globals.TypeMessageBox.Info), Globals.LogLevel.Info);
            }
        }
        //Suche EC
        private bool sucheECPriv(BackgroundWorker worker, DoWorkEventArgs e, bool isanotherActionFollowing)
        {
            // The method returns true after a successful probe, and also when config mode cannot
            // be set, since then nothing is sent. It returns false after any exception. The worker
            // is closed here on failure, and on success only when isanotherActionFollowing is
            // false.
            LoggingHandler.Instance.WriteToLog(new Log(Globals.START, MethodBase.GetCurrentMethod(), Globals.TypeMessageBox.Info), Globals.LogLevel.Info);
            bool erg = false;

            RCSpeicherzellenAuslesen_PGB_Info.BarText = Informessages.ADRESSE + ": ";
            RCSpeicherzellenAuslesen_PGB_Info.Überschrift = Informessages.VABUSECSuchen;
            RCSpeicherzellenAuslesen_PGB_Info.TextZeile1 = Informessages.VABUS_SUCHEGERÄTE_RUN;
            RCSpeicherzellenAuslesen_PGB_Info.TextZeile2 = "";
            RCSpeicherzellenAuslesen_PGB_Info.QuitProgress = new CommandViewModel("Ende", new RelayCommand(param => this.cancelBGWorker(worker, e, _BusConnector)));
            // Unlike the RC read, AbbruchEnableDisable is set to false here.
            RCSpeicherzellenAuslesen_PGB_Info.AbbruchEnableDisable = false;

            try
            {
                if (BusConnector.inConfigModusSetzen(false))
                {
                    // Suche EC vorgang alt
                    SendTelegramReturn sendandwaitreceive = new SendTelegramReturn();
                    int bVanRc = GlobalHelpers.HexToDec("40");
                    // The progress range spans 0x40 to 0x47, and the value reported here is 0.
                    RCSpeicherzellenAuslesen_PGB_Info.Progress = GlobalHelpers.ProgressbarPercentageRechner(bVanRc, bVanRc + 7, 0);
                    RCSpeicherzellenAuslesen_PGB_Info.BarText = Informessages.ADRESSE + ": " + GlobalHelpers.DecToHex(bVanRc);
                    worker.ReportProgress(Convert.ToInt32(RCSpeicherzellenAuslesen_PGB_Info.Progress), RCSpeicherzellenAuslesen_PGB_Info);

                    // The EC model is loaded from the temporary project XML, and the fields set
                    // below change this loaded object.
                    ECModel EC = XMLProjectdataManager.Instance.ladeEC(Globals.XMLTypes.tempXML);
                    
                    int inhStringErg = bVanRc;
                    // This builds a three-byte request: address 0x40, 2, and the PC's bus address.
                    byte[] buf = { (byte)inhStringErg, 0x02, (byte)_BusConnector.PCAddress };
                    SendAndReceiveReturn test = _BusConnector.SendAndWaitForReceive(buf, Globals.ECSearchTime);
                    if (test.SendStatus == 0 && test.ReceiveStatus == 0)//fehlerkontrolle && sendandWaitForReceive == 0
                    {
                        EC.IsConnected = true;
                        // The firmware string is the 9 characters starting at index 3 of the
                        // received string. An answer shorter than 12 characters makes Substring
                        // throw, which leads to the catch and a result of false.
                        EC.Firmeware = _BusConnector.AXBusObject.ReceivedTeleString.Substring(3, 9);
                        // Byte 14 equal to 1 marks an ECE. The info message appears only when the
                        // model did not already have the ECE flag set.
                        if (_BusConnector.AXBusObject.get_ReceivedTeleBytes(14) == 1)
                        {
                            if (!EC.IsConnectedwithECE)
                            {
                                showInfoMeldung(ref worker, Informessages.VABUSEC_ECEFoundTitel, Informessages.VABUSEC_ECEFoundInfor, Globals.TypeMessageBox.Info);
                                EC.IsConnectedwithECE = true;
                            }
                        }
                        else if (EC.IsConnectedwithECE)
                        {
                            // If the model expected an ECE but the answer does not report one, the
                            // search fails with this exception.
                            throw new Exception(Informessages.VABUSECSuchenERROR_ECE);
                        }
                    }
                    else
                    {
                        // Without a valid answer, the connection flags and the firmware are
                        // cleared before the search fails.
                        EC.IsConnected = false;
                        EC.IsConnectedwithECE = false;
                        EC.Firmeware = "";
                        throw new Exception(Informessages.VABUSECSuchenERROR);
                    }

                    worker.ReportProgress(100, RCSpeicherzellenAuslesen_PGB_Info);
                }
                if (!isanotherActionFollowing)
                {
                    // When another action follows, the worker is left open for it.
                    beendeBGWorkerEinheitlichundSicherOhneDisconnect(ref worker);
                }
                erg = true;
                LoggingHandler.Instance.WriteToLog(new Log(Globals.END, MethodBase.GetCurrentMethod(), Globals.TypeMessageBox.Info, erg), Globals.LogLevel.Info);
                return erg;
            }
            catch (Exception ex)
            {
                erg = false;
                // On failure the worker is always closed here, with the exception passed on for
                // reporting.
                beendeBGWorkerEinheitlichundSicher(ref worker, "", ref ex);
                LoggingHandler.Instance.WriteToLog(new Log(Globals.END, MethodBase.GetCurrentMethod(), Globals.TypeMessageBox.Info, erg), Globals.LogLevel.Info);
                return erg;
            }
        }

        //EC auslesen
        private int leseECPage(BackgroundWorker worker, DoWorkEventArgs e, Boolean endTest)
        {
            // The method returns 1 for an ordinary block, 2 when all 16 bytes are 0xFF, and -1
            // when all are 0xFE or after any exception. The worker is closed when endTest is true
            // or on failure.
            LoggingHandler.Instance.WriteToLog(new Log(Globals.START, MethodBase.GetCurrentMethod(), Globals.TypeMessageBox.Info), Globals.LogLevel.Info);
            //Vorbereitung
            RCSpeicherzellenAuslesen_PGB_Info.BarText = Informessages.ADRESSE + ": ";
            RCSpeicherzellenAuslesen_PGB_Info.Überschrift = Informessages.VABUSECPage;
            RCSpeicherzellenAuslesen_PGB_Info.TextZeile1 = "";
            RCSpeicherzellenAuslesen_PGB_Info.TextZeile2 = "";
            RCSpeicherzellenAuslesen_PGB_Info.QuitProgress = new CommandViewModel("Ende", new RelayCommand(param => this.cancelBGWorker(worker, e, _BusConnector)));
            RCSpeicherzellenAuslesen_PGB_Info.AbbruchEnableDisable = false;
            // erg starts at 1, which is also the result when config mode cannot be set and nothing
            // is read.
            int erg = 1;

            try
            {
                int i = 0;
                string _errorMessage = "";
                Boolean breakloop = true;
                do
                {
                    _errorMessage = "";
                    if (BusConnector.inConfigModusSetzen(false))
                    {
                        //Frage nach EC's
                        SendTelegramReturn sendandwaitreceive = new SendTelegramReturn();
                        int bVanRc = GlobalHelpers.HexToDec("40");
                        RCSpeicherzellenAuslesen_PGB_Info.Progress = GlobalHelpers.ProgressbarPercentageRechner(bVanRc, bVanRc + 7, 0);
                        RCSpeicherzellenAuslesen_PGB_Info.BarText = Informessages.ADRESSE + ": " + GlobalHelpers.DecToHex(bVanRc);
                        worker.ReportProgress(Convert.ToInt32(RCSpeicherzellenAuslesen_PGB_Info.Progress), RCSpeicherzellenAuslesen_PGB_Info);
                        int temp = bVanRc;
                        // This uses the same six-byte read form as for the RC, sent to address
                        // 0x40 at address bytes 0x00 0x00.
                        byte[] buffer = { (byte)temp, 0x03, (byte)_BusConnector.PCAddress, Convert.ToByte(GlobalHelpers.HexToDec("1")), 0x00, 0x00 };
                        SendAndReceiveReturn sendrec = _BusConnector.SendAndWaitForReceive(buffer, Globals.ECReadTime);

                        if (sendrec.SendStatus == 0 && sendrec.ReceiveStatus == 0)//fehlerkontrolle && sendandWaitForReceive == 0
                        {
                            //telegrammart ist 11?
                            if ((_BusConnector.AXBusObject.get_ReceivedTeleBytes(1) & 0xff) == GlobalHelpers.HexToDec("11"))
                            {
                                // The 16 payload bytes start at telegram byte 4, as in the RC
                                // read.
                                byte[] auslesbyte1 = GlobalHelpers.readBytesFromBusTelegramForDRMAndRCandEC(4, 16, _BusConnector);
                                // The block is compared as a string with 16 characters of code
                                // 255.
                                if (GlobalHelpers.ByteArrayToString(auslesbyte1).Equals(new string((char)255, 16)))
                                {
                                    if (GlobalHelpers.ByteArrayToString(auslesbyte1).Equals(new string((char)254, 16)))
                                    {
                                        _BusConnector.ausConfigBenendenModusSetzen();
                                        _errorMessage = Informessages.VABUSECLesenPasswort1 + Environment.NewLine + Informessages.VABUSECLesenPasswort2;
                                        erg = -1;
                                    }
                                    else
                                    {
                                        erg = 2;
                                    }
                                }
                                else if (GlobalHelpers.ByteArrayToString(auslesbyte1).Equals(new string((char)254, 16)))
                                {
                                    _BusConnector.ausConfigBenendenModusSetzen();
                                    _errorMessage = Informessages.VABUSECLesenPasswort1 + Environment.NewLine + Informessages.VABUSECLesenPasswort2;
                                    erg = -1;
                                }
                                else
                                {
                                    erg = 1;
                                }
                            }
                            else
                            {
                                // A wrong telegram type is not retried: the exception goes
                                // straight to the catch, which returns -1.
                                throw new Exception(Informessages.VABUSECREAD_Flash);
                            }
                        }
                        else
                        {
                            _errorMessage = Informessages.VABUSRCREAD_Flash2;
                        }
                        // breakloop is cleared on every pass and set again only when an error is
                        // offered for retry, so a pass without an error ends the loop.
                        breakloop = false;
                        if (!String.IsNullOrEmpty(_errorMessage) && (i <= initMaxRetry))
                        {
                            breakloop = true;
                            showInfoFehlerDecisionMeldungRepeat(ref i, ref breakloop, ref worker, "EC ", ref _errorMessage, Informessages.VABUSRCREAD6);
                            _BusConnector.pullAllTelegrammsLeft(Globals.PullTeleInTime);
                        }
                    }
                    else
                    {
                        // If config mode cannot be set, the loop ends at once and erg keeps its
                        // last value.
                        breakloop = false;
                    }
                } while (breakloop);
                worker.ReportProgress(100, RCSpeicherzellenAuslesen_PGB_Info);

                if (endTest)
                {
                    // When endTest is true, the worker is closed here without disconnecting.
                    beendeBGWorkerEinheitlichundSicherOhneDisconnect(ref worker);
                }
                LoggingHandler.Instance.WriteToLog(new Log(Globals.END, MethodBase.GetCurrentMethod(), Globals.TypeMessageBox.Info, erg), Globals.LogLevel.Info);
                return erg;
            }
            catch (Exception ex)
            {
                // Any exception closes the worker with the exception passed on, and the result
                // becomes -1.
                beendeBGWorkerEinheitlichundSicher(ref worker, "", ref ex);
                erg = -1;

                LoggingHandler.Instance.WriteToLog(new Log(Globals.END, MethodBase.GetCurrentMethod(), Globals.TypeMessageBox.Info, erg), Globals.LogLevel.Info);
                return erg;
            }
        }
    }
}
