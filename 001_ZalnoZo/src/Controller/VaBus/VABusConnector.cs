/*
 * Drives a bus through an ActiveX control held in a wrapper object. The constructor takes the
 * control from a new VaBusObject and configures it. The public methods build a three-byte telegram
 * header (an address or 255, a function byte, then PCAddress), add info bytes where needed, and
 * send it. SendTelegram with one argument and SendAndWaitForReceive go through the wrapper's
 * VabusAL1; the other SendTelegram overloads write straight into the control's transmit
 * properties. Most callers count a transmit status of 0 or 6 as success, and the InConfigModus
 * flag is shared state that inConfigModusSetzen sets and ausConfigBenendenModusSetzen clears.
 */
using System;
using System.Linq;
using System.Text;
using System.Threading;
using ZalnoZo.Data;
using ZalnoZo.Helpers;
using VabusLocal = Tallavel.Vabus;
using AxVABUS32Lib;
using Messages = ZalnoZo.Resources.Informessages;
using TallavelVabus = Tallavel.Vabus.Interfaces;
using ZalnoZo.Helpers.Datatypes;
using System.Windows.Threading;
using System.Reflection;
using System.ComponentModel;

namespace ZalnoZo.Controller.VaBus
{
    public class VABusConnector
    {
        /// <summary>
        /// The control that the direct-send overloads, the receive checks and the property setters
        /// use. It is taken from the wrapper in the constructor, but setting AXBusObject later does
        /// not change the wrapper, so wrapper-routed calls keep using the wrapper's own control.
        /// </summary>
        private AxVaBus32 _AXBusObject;
        private VabusLocal.VabusTL _VabusWrapperTL;
        private bool _inConfigModus;
        /// <summary>
        /// Default PC address, written into the control in the constructor and put as the third
        /// byte of every telegram this class builds.
        /// </summary>
        private int _pcAddress = 240;
        /// <summary>
        /// Starts as Baudrate0 and reaches the control only when the Baudrate setter runs; the
        /// constructor sets no baud rate on the control.
        /// </summary>
        private TallavelVabus.BaudrateEnum _baudrate = TallavelVabus.BaudrateEnum.Baudrate0;
        /// <summary>
        /// Initiales befüllen des lokalen busobjekts beim instanzieren der Busklase 
        /// </summary>
        public VABusConnector()
        {
            // A failure here is only shown in an error box and is not rethrown, so the object can
            // be left with a null wrapper or control, and later members that use those fields will
            // then throw.
            try
            {
                VaBusObject vaBusObject = new VaBusObject();
                _VabusWrapperTL = vaBusObject.VABusControlonMain;
                _AXBusObject = _VabusWrapperTL.VabusAL1.AxVaBus321;
                _AXBusObject.UseEventNotification = false;
                _AXBusObject.PCAnswerMode = true;
                _AXBusObject.PCAdr = (Int16)_pcAddress;
                _AXBusObject.ReadyForReceive = true;
                _AXBusObject.TeleAllBytes = false;
            }
            catch (Exception ex)
            {
                MessageController.ErrorBox(ex.GetType().ToString() + ex.Message + ex.StackTrace + ex.InnerException);
            }
        }

        #region Properties
        /// <summary>
        /// Replacing the wrapper affects only SendTelegram(byte[]) and SendAndWaitForReceive;
        /// _AXBusObject keeps pointing at the old control until AXBusObject is set as well.
        /// </summary>
        public VabusLocal.VabusTL VabusWrapperTL
        {
            get { return _VabusWrapperTL; }
            set { _VabusWrapperTL = value; }
        }
        /// <summary>
        /// Plain flag with no bus traffic; it holds what the mode methods last concluded, and
        /// inConfigModusSetzen skips the handshake whenever it is true.
        /// </summary>
        public bool InConfigModus
        {
            get { return _inConfigModus; }
            set { _inConfigModus = value; }
        }
        public AxVABUS32Lib.AxVaBus32 AXBusObject
        {
            get { return _AXBusObject; }
            set { _AXBusObject = value; }
        }
        /// <summary>
        /// Zero is ignored without a log entry, so the address can never become 0 through this
        /// setter. Any other value is logged, stored and pushed to the control as Int16. Telegrams
        /// cast it to byte, so in the default unchecked context 300 goes out as 44.
        /// </summary>
        public int PCAddress
        {
            get { return _pcAddress; }
            set {
                if (value != 0)
                {
                    LoggingHandler.Instance.WriteToLog(new Log("PCAddress" + Globals.SETTO + value.ToString(), Globals.TypeMessageBox.Info), Globals.LogLevel.Info);
                    _pcAddress = value;
                    _AXBusObject.PCAdr = (Int16)_pcAddress;
                }
                
            }
        }

        /// <summary>
        /// Baudrate0 is mapped to Standard before it is stored, so once this setter has run the
        /// getter never returns Baudrate0; the control receives the enum's integer value.
        /// </summary>
        public TallavelVabus.BaudrateEnum Baudrate
        {
            get { return _baudrate; }
            set
            {
                if (value == TallavelVabus.BaudrateEnum.Baudrate0)
                {
                    _baudrate = TallavelVabus.BaudrateEnum.Standard;
                }
                else 
                {
                    _baudrate = value;
                }
                _AXBusObject.Baudrate = (int)_baudrate;
                LoggingHandler.Instance.WriteToLog(new Log("Baudrate" + Globals.SETTO + _baudrate.ToString(), Globals.TypeMessageBox.Info), Globals.LogLevel.Info);
            }
        }
        #endregion
        #region Buskommunikation Methodensammlung
        /// <summary>
        /// Setzt den PC in den Konfigurationsmodus. Fehler und Informationsausgaben schon aufgelöst.
        /// </summary>
        public bool inConfigModusSetzen(bool isDRM = false)
        {
            // When not yet in config mode, the same telegram is sent three times with a pause
            // after each send. If at least two sends report status 0 or 6, the receive side is
            // drained, sendeStatusmeldungandDIm runs, and the flag is set. Otherwise the user gets
            // a dialog with the count and the method returns false.
            LoggingHandler.Instance.WriteToLog(new Log(Globals.START, MethodInfo.GetCurrentMethod(), Globals.TypeMessageBox.Info), Globals.LogLevel.Info);
            try
            {
                if (!InConfigModus)
                {

                    int counter = 0;
                    // Function byte 7 with 255 first and PCAddress last; the same array is reused
                    // for all three sends.
                    byte[] Telegramm = new byte[3] { 255, 7, (byte)PCAddress };
                    TallavelVabus.SendTelegramReturn retSend = new TallavelVabus.SendTelegramReturn();
                    bool returnValue = false;
                    // Example: statuses 0, 5, 6 give a counter of 2, which passes the check below,
                    // while 5, 5, 0 give 1 and fail. returnValue from the loop is overwritten
                    // afterwards, so only the counter decides the result.
                    for (int i = 0; i <= 2; i++)
                    {
                        _AXBusObject.ReadyForReceive = true;
                        retSend = SendTelegram(Telegramm);
                        // Only a send with status 0 or 6 counts, so the counter holds the sends
                        // that went out.
                        if (retSend.Status != 0 && retSend.Status != 6)
                        {
                            returnValue = false;
                        }
                        else
                        {
                            returnValue = true;
                            counter += 1;
                        }
                        Thread.Sleep(Globals.DEFAULT_TELEGRAMM_WAITTIME_CONFIG);
                    }
                    // ChangeFilters(0, 1) runs after every handshake attempt, whether it succeeded
                    // or not.
                    _AXBusObject.ChangeFilters(0, 1);
                    _AXBusObject.ReadyForReceive = true;
                    // At least two of the three sends must have gone out; otherwise the dialog
                    // tells the user how many did.
                    if (counter > 1)
                    {
                        // Each drain allows up to 20 waits of 100 ms. Draining before and after
                        // the status telegrams means the control is not left reporting receive
                        // status 6 when the next send starts.
                        pullAllTelegrammsLeft(2000);
                        sendeStatusmeldungandDIm();
                        pullAllTelegrammsLeft(2000);      
                        returnValue = true;
                    }
                    else
                    {
                        returnValue = false;
                        MessageController.InfoBoxasDialog(Messages.VABUSFEHLERKONFIG1 + " " + Messages.VABUSFEHLERKONFIG2 + " " + counter.ToString() + " " + Environment.NewLine + Messages.VABUSFEHLERKONFIG3);
                    }
                    InConfigModus = returnValue;
                    return returnValue;
                }
                else
                {
                    // When the flag is already set, nothing is sent. The flag is returned as is,
                    // after a drain of up to 2000 ms unless isDRM is true.
                    if (!isDRM)
                    {
                        pullAllTelegrammsLeft(2000);
                    }
                    return InConfigModus;
                }
            }
            catch (Exception ex)
            {
                // The error box is shown first, and then the caller gets CumstomEmptyException
                // with the same message text.
                MessageController.ErrorBox(ex, Messages.VA25, true);
                throw new CumstomEmptyException(Messages.VA25);
            }

        }
        /// <summary>
        /// Sends the function-8 telegram three times. Each pass sets returnValue to true whatever
        /// the status, so after the loop InConfigModus is cleared and false is returned. An
        /// exception likewise clears the flag and returns false, with no message shown.
        /// </summary>
        public bool ausConfigBenendenModusSetzen()
        {
            LoggingHandler.Instance.WriteToLog(new Log(Globals.START, MethodInfo.GetCurrentMethod(), Globals.TypeMessageBox.Info), Globals.LogLevel.Info);
            try
            {
                TallavelVabus.SendTelegramReturn retSend = new TallavelVabus.SendTelegramReturn();

                bool returnValue = false;
                for (int i = 0; i <= 2; i++)
                {
                    byte[] Telegramm = new byte[3] { 255, 8, (byte)this.PCAddress };
                    retSend = this.SendTelegram(Telegramm);
                    if (retSend.Status == 0 && retSend.Status == 6)
                    {
                        System.Threading.Thread.Sleep(100);
                    }
                    returnValue = true;
                }

                if (returnValue)
                {
                    InConfigModus = false;
                    return InConfigModus;
                }
                else
                {
                    // hier prüfung auf verbundenesein
                    if (VABusController.Instance.IstVerbunden && InConfigModus)
                    {

                        VABusController.Instance.IstVerbunden = _AXBusObject.Connected;
                        InConfigModus = true;
                        return InConfigModus;
                    }
                    else if (VABusController.Instance.IstVerbunden)
                    {
                        VABusController.Instance.IstVerbunden = _AXBusObject.Connected;
                        InConfigModus = false;
                        return InConfigModus;
                    }
                    else
                    {
                        VABusController.Instance.IstVerbunden = _AXBusObject.Connected;
                        InConfigModus = VABusController.Instance.IstVerbunden;
                        return InConfigModus;
                    }
                }

            }
            catch (Exception)
            {
                InConfigModus = false;
                return false;
            }
        }
        /// <summary>
        /// Sends two telegrams with the header {255, 34, PCAddress}, each through the overload that
        /// appends info bytes and then sleeps 60 ms. Pending receive status is drained before,
        /// between and after them using Globals.PullTeleInTime, and no send status is checked.
        /// </summary>
        public void sendeStatusmeldungandDIm()
        {
            pullAllTelegrammsLeft(Globals.PullTeleInTime);
            LoggingHandler.Instance.WriteToLog(new Log(Globals.START, MethodInfo.GetCurrentMethod(), Globals.TypeMessageBox.Info), Globals.LogLevel.Info);
            byte[] fullStream = new byte[1];
            TallavelVabus.SendTelegramReturn retSend = new TallavelVabus.SendTelegramReturn();
            byte[] telehead = new byte[3] { 255, 34, (byte)this.PCAddress };
            // The first info block is four 255 bytes followed by the converted text, so its length
            // is 4 plus the text length. The second block adds a fifth byte, 160, before its text.
            byte[] infoStatus = GlobalHelpers.StringToByteArray("System halted by");
            fullStream = new byte[4 + infoStatus.Length];
            fullStream[0] = 255;
            fullStream[1] = 255;
            fullStream[2] = 255;
            fullStream[3] = 255;
            Array.Copy(infoStatus, 0, fullStream, 4, infoStatus.Length);
            this.SendTelegram(telehead, fullStream);
            infoStatus = GlobalHelpers.StringToByteArray("      PC       ");
            fullStream = new byte[5 + infoStatus.Length];
            fullStream[0] = 255;
            fullStream[1] = 255;
            fullStream[2] = 255;
            fullStream[3] = 255;
            fullStream[4] = 160;
            pullAllTelegrammsLeft(Globals.PullTeleInTime);
            Array.Copy(infoStatus, 0, fullStream, 5, infoStatus.Length);
            this.SendTelegram(telehead, fullStream);
            pullAllTelegrammsLeft(Globals.PullTeleInTime);
            
        
          }
        /// <summary>
        /// Sendet einen Resetbefehl an das Gerät
        /// </summary>
        public bool sendeResetBefehlAnGerät(byte geräteadresse, bool isKonfModeOn, bool useBroadcast, BackgroundWorker worker)
        {
            // Sends the function-1 telegram to one address, or to 255 when useBroadcast is set.
            // The send status is checked and retried only for a non-broadcast address whose device
            // name contains Globals.DRMGeräteString; any other address counts as success after one
            // send, whatever its status.
            LoggingHandler.Instance.WriteToLog(new Log(Globals.START, MethodInfo.GetCurrentMethod(), Globals.TypeMessageBox.Info, geräteadresse, isKonfModeOn, useBroadcast), Globals.LogLevel.Info);
            if (useBroadcast)
                geräteadresse = (byte)255;
            try
            {
                int counter = 0;
                string msg = "";
                bool reload = true;
                bool rückgabe = false;
                do
                {
                    // isKonfModeOn blocks the reset: msg is set without any send, so every pass
                    // fails until the counter exceeds 3 and the throw below fires.
                    if (!isKonfModeOn)
                    {

                        TallavelVabus.SendTelegramReturn retSend = new TallavelVabus.SendTelegramReturn();
                        byte[] Telegramm = new byte[3] { (byte)geräteadresse, 1, (byte)this.PCAddress };
                        retSend = SendTelegram(Telegramm);
                        string devName = GlobalHelpers.returnDeviceNameOfAdress((byte)geräteadresse);
                        // devName comes from a lookup on the address. The 255 check sends
                        // broadcasts to the else branch even when the name matches, so a broadcast
                        // reset is never retried.
                        if (devName.Contains(Globals.DRMGeräteString) && geräteadresse != (byte)255)
                        {
                            if (retSend.Status != 0 && retSend.Status != 6)
                            {
                                rückgabe = false;
                                msg = Messages.VABUSRESETDEVICE3;
                            }
                            else
                            {
                                rückgabe = true;
                                reload = false;
                                msg = "";
                            }
                        }
                        else
                        {
                            rückgabe = true;
                            reload = false;
                        }
                    }
                    else
                    {
                        msg = Messages.VABUS_CANT_RESET;
                    }


                    // The message is cleared on a successful send, so only failed passes retry.
                    // After 4 failed passes, about 400 ms, the method throws.
                    if (!String.IsNullOrEmpty(msg) && counter <= 3)
                    {
                        counter += 1;
                        reload = true;
                        Thread.Sleep(100);
                        if (counter > 3)
                        {
                            reload = false;
                            throw new Exception(Messages.VABUSREAD3 + Environment.NewLine + msg);
                        }
                    }
                } while (reload);
                // Only a broadcast reset with a worker waits here; a single-device reset returns
                // right after its send.
                if (worker != null)
                {
                    switch ((byte)geräteadresse)
                    {
                        case 255:
                            // Blocks this thread for WAITTIMEAFTERFULLRESET seconds while it
                            // reports progress, so the method returns only after that wait.
                            showIdelDialog(worker, (byte)geräteadresse, Globals.WAITTIMEAFTERFULLRESET);
                            break;
                    }
                }
                return rückgabe;
            }
            catch (Exception ex)
            {
                // Wraps both the retry-limit exception and any failure from the helpers, keeping
                // the original exception as InnerException.
                throw new Exception(Messages.VABUSRESETDEVICE1 + " " + GlobalHelpers.DecToHex((byte)geräteadresse) + " " + Messages.VABUSRESETDEVICE2, ex);
            }
        }
        /// <summary>
        /// Sleeps one second per step and reports progress after each, then reports 0 with the
        /// texts cleared. Example: maxSeconds 5 gives five reports one second apart, then the reset
        /// report, about 5 s in all. BackgroundWorker.ReportProgress throws
        /// InvalidOperationException when WorkerReportsProgress is false, so the worker must allow
        /// progress reports.
        /// </summary>
        private void showIdelDialog(BackgroundWorker worker, int geräteadresse, int maxSeconds)
        {
            if (worker != null)
            {
                CustomTransferModelFürProgessbarInfos transferModel = new CustomTransferModelFürProgessbarInfos();
                transferModel.Überschrift= Resources.ViewUIStrings.neustartDerGeräteInProgress;
                transferModel.TextZeile1 = "";
                for (int i = 1; i <= maxSeconds; i++)
                {
                    Thread.Sleep(1000);
                    transferModel.Progress=GlobalHelpers.ProgressbarPercentageRechner(1, maxSeconds, i);
                    transferModel.BarText = "";
                    worker.ReportProgress(Convert.ToInt32(transferModel.Progress), transferModel);
                }
                transferModel.Überschrift = "";
                transferModel.TextZeile1 = "";
                worker.ReportProgress(0, transferModel);
            }
        }

        /// <summary>
        /// Sendet einen Resetbefehl an das Gerät, ohne CustomException
        /// </summary>
        public bool sendeResetBefehlAnGerät_WithoutCustomException(byte geräteadresse, bool isKonfModeOn, bool useBroadcast)
        {
            // Uses the same send and DRM check as sendeResetBefehlAnGerät but reports through the
            // return value. A non-DRM or broadcast address returns true right after its send, and
            // four failed passes return false. The pauses are 30 ms instead of 100 ms, and no
            // progress wait follows a broadcast.
            LoggingHandler.Instance.WriteToLog(new Log(Globals.START, MethodInfo.GetCurrentMethod(), Globals.TypeMessageBox.Info, geräteadresse, isKonfModeOn, useBroadcast), Globals.LogLevel.Info);
            if (useBroadcast)
                geräteadresse = (byte)255;
            
            try
            {
                int counter = 0;
                string msg = "";
                bool reload = true;
                bool rückgabe = false;
                do
                {
                    if (!isKonfModeOn)
                    {
                        TallavelVabus.SendTelegramReturn retSend = new TallavelVabus.SendTelegramReturn();
                        byte[] Telegramm = new byte[3] { (byte)geräteadresse, 1, (byte)PCAddress };
                        retSend = SendTelegram(Telegramm);
                        string devName = GlobalHelpers.returnDeviceNameOfAdress((byte)geräteadresse);
                        if (devName.Contains(Globals.DRMGeräteString) && geräteadresse != (byte)255)
                        { 
                            if (retSend.Status != 0 && retSend.Status != 6)
                            {
                                rückgabe = false;
                                msg = Messages.VABUSRESETDEVICE3;
                            }
                            else
                            {
                                rückgabe = true;
                                reload = false;
                                msg = "";
                            }
                        }
                        else
                        {
                            // Returns from inside the loop, so rückgabe and the loop condition are
                            // bypassed for these addresses.
                            return true;
                            
                        }
                    }
                    else
                    {
                        msg = Messages.VABUS_CANT_RESET;
                    }


                    if (!String.IsNullOrEmpty(msg) && counter <= 3)
                    {
                        counter += 1;
                        reload = true;
                        Thread.Sleep(30);
                        if (counter > 3)
                        {
                            reload = false;
                            // Example: a DRM device answering with status 5 every time takes the
                            // counter to 1, 2, 3 and then 4. At 4 the method returns false after
                            // four sends and about 120 ms of pauses. In config mode the same count
                            // runs without any sends.
                            return false;
                        }
                    }
                } while (reload);
                return rückgabe;
            }
            catch (Exception ex)
            {
                // Only exceptions from the send and the name lookup get here, since the retry
                // limit returns false instead of throwing.
                throw new Exception(Messages.VABUSRESETDEVICE1 + " " + GlobalHelpers.DecToHex((byte)geräteadresse) + " " + Messages.VABUSRESETDEVICE2, ex);
            }
        }

        /// <summary>
        /// Prüft auf vorhandenen / noch wartenden Teletgrammen im Puffer.
        /// </summary>
        public bool pullAllTelegrammsLeft(int millisec)
        {
            // Waits in steps of 100 ms while the control reports receive status 6, calling
            // WaitForReceive each time. Returns true if the status left 6 within the budget or was
            // never 6, and false once millisec / 100 waits have passed. Example: 2000 gives 20
            // waits and 250 gives 2, because integer division drops the rest. Below 100 the limit
            // is 0, so one wait happens and false is returned if the status was 6.
            LoggingHandler.Instance.WriteToLog(new Log(Globals.START, MethodInfo.GetCurrentMethod(), Globals.TypeMessageBox.Info, millisec), Globals.LogLevel.Info);
            bool noMoretefPulled = true;
            int waitingTime = 100;
            int getMaxCountIteration = millisec / waitingTime;
            int i = 0;
            while (AXBusObject.ReceivedTeleStatus == 6 && noMoretefPulled != false)
            {
                AXBusObject.ReadyForReceive = true;
                AXBusObject.WaitForReceive(waitingTime);
                // The loop ends once the limit of waits is reached, and then returns false.
                i++;
                if (i >= getMaxCountIteration)
                {
                    noMoretefPulled = false;
                }
            }
            // ReadyForReceive is set again on every exit, including when the loop never ran.
            AXBusObject.ReadyForReceive = true;
            LoggingHandler.Instance.WriteToLog(new Log(Globals.END, MethodInfo.GetCurrentMethod(), Globals.TypeMessageBox.Info, millisec), Globals.LogLevel.Info);
            return noMoretefPulled;
        }
        /// <summary>
        /// Sends function 2 to the given address and waits Globals.DeviceCheck for a reply. Unlike
        /// the other checks here, status 6 does not count: the send status and the receive status
        /// must both be exactly 0.
        /// </summary>
        public bool checkIfDeviceIsConnected(byte vollGeräteadress)
        {
            LoggingHandler.Instance.WriteToLog(new Log(Globals.START, MethodInfo.GetCurrentMethod(), Globals.TypeMessageBox.Info, vollGeräteadress), Globals.LogLevel.Info);
            byte[] Telegramm = new byte[3] { vollGeräteadress, 2, (byte)this.PCAddress };
            TallavelVabus.SendAndReceiveReturn retSend = SendAndWaitForReceive(Telegramm, Globals.DeviceCheck);
            bool returnValue = false;
            if (retSend.SendStatus == 0 && retSend.ReceiveStatus == 0)
            {
                returnValue = true;
            }
            else
            {
                returnValue = false;
            }
            LoggingHandler.Instance.WriteToLog(new Log(Globals.END, MethodInfo.GetCurrentMethod(), Globals.TypeMessageBox.Info, vollGeräteadress, returnValue), Globals.LogLevel.Info);
            return returnValue;
        }

        /// <summary>
        /// Success means transmit status 0 or 6, the same rule the config and reset methods apply
        /// inline.
        /// </summary>
        public bool CheckIfReturnTelegramisOK(TallavelVabus.SendTelegramReturn sret)
        {
            LoggingHandler.Instance.WriteToLog(new Log(Globals.START, MethodInfo.GetCurrentMethod(), Globals.TypeMessageBox.Info, sret), Globals.LogLevel.Info);

            var returnValue = false;
            if (sret.Status != 0 && sret.Status != 6)
            {

                returnValue = false;
            }
            else
            {

                returnValue = true;
            }

            return returnValue;
        }

        #endregion
        #region Lokale send - receive  Vabus wrapper und low-level ocx communication
        /// <summary>
        /// Goes through the wrapper's VabusAL1 rather than the _AXBusObject field, logging the
        /// telegram bytes before the send and the status after it.
        /// </summary>
        public TallavelVabus.SendTelegramReturn SendTelegram(byte[] Telebytes)
        {
            LoggingHandler.Instance.WriteToLog(new Log("Telegramm wird gesendet:{Source|Funk|Dest|INFOBytes} -> {" + GlobalHelpers.ByteArrayToStringAsInternalInt(Telebytes) + "}", Globals.TypeMessageBox.Tele), Globals.LogLevel.Tele);
            var retSend = _VabusWrapperTL.VabusAL1.SendTelegram(Telebytes);
            LoggingHandler.Instance.WriteToLog(new Log("Empfangene Antwort:{TeleSendStatus} -> {" + retSend.Status + "}", Globals.TypeMessageBox.Tele), Globals.LogLevel.Tele);
            return retSend;
        }
        /// <summary>
        /// Writes directly to the control: each byte is widened to short for TransmitTeleArray. The
        /// method then sleeps millisec before it reads status and time. The timestamp adds the tick
        /// count modulo 1000 as milliseconds, so 12345 ticks add 345 ms to TransmitTeleTimeDate.
        /// </summary>
        public TallavelVabus.SendTelegramReturn SendTelegram(byte[] Telebytes, int millisec)
        {
            TallavelVabus.SendTelegramReturn sendWrap = new TallavelVabus.SendTelegramReturn();

            short[] teleFürVabusOCX = new short[Telebytes.Length];
            for (int i = 0; i < Telebytes.Length; i++)
            {
                teleFürVabusOCX[i] = Convert.ToInt16(Telebytes[i]);
            }
            _AXBusObject.TransmitTeleArray = teleFürVabusOCX;
            _AXBusObject.TransmitTele();
            Thread.Sleep(millisec);
            StringBuilder builder = new StringBuilder(String.Format("{0:X2}", _AXBusObject.TransmitTeleStatus), 0);
            sendWrap.Status = _AXBusObject.TransmitTeleStatus;
            DateTime uhrAkt = _AXBusObject.TransmitTeleTimeDate;
            uhrAkt = uhrAkt.AddMilliseconds((double)(_AXBusObject.TransmitTeleTimerTicks % 1000));
            sendWrap.TimeAndDateInfo = uhrAkt;
            return sendWrap;
        }
        /// <summary>
        /// Only the first three bytes of Telebytes are used: extra bytes are dropped and a shorter
        /// array throws IndexOutOfRangeException. Status and time are read right after
        /// TransmitTele, before the 60 ms sleep, so each call takes at least 60 ms.
        /// </summary>
        public TallavelVabus.SendTelegramReturn SendTelegram(byte[] Telebytes, byte[] Infos)
        {
            TallavelVabus.SendTelegramReturn sendWrap = new TallavelVabus.SendTelegramReturn();

            short[] telebytes = new short[Infos.Length + 3];
            telebytes[0] = Telebytes[0];
            telebytes[1] = Telebytes[1];
            telebytes[2] = Telebytes[2];
            for (int i = 0; i < Infos.Length; i++)
                telebytes[i + 3] = Convert.ToInt16(Infos[i]);
            _AXBusObject.TransmitTeleArray = telebytes;
            _AXBusObject.TransmitTele();
            sendWrap.Status = _AXBusObject.TransmitTeleStatus;
            DateTime uhrAkt = _AXBusObject.TransmitTeleTimeDate;
            uhrAkt = uhrAkt.AddMilliseconds((double)(_AXBusObject.TransmitTeleTimerTicks % 1000));
            sendWrap.TimeAndDateInfo = uhrAkt;
            System.Threading.Thread.Sleep(60);
            return sendWrap;
        }
        /// <summary>
        /// The wrapper performs the exchange, and its result is returned unchanged; the control is
        /// read afterwards only to feed the log.
        /// </summary>
        public TallavelVabus.SendAndReceiveReturn SendAndWaitForReceive(byte[] Telebytes, int msWaitTime)
        {
            LoggingHandler.Instance.WriteToLog(new Log("Telegramm wird gesendet:{WarteZeit},{Source|Funk|Dest|INFOBytes} -> {" + msWaitTime.ToString() + "},{" + GlobalHelpers.ByteArrayToStringAsInternalInt(Telebytes) + "}", Globals.TypeMessageBox.Tele), Globals.LogLevel.Tele);

            var returnValue = _VabusWrapperTL.VabusAL1.SendAndWaitForReceive(Telebytes, msWaitTime);//senden&empfangen
            int rxL = _AXBusObject.ReceivedTeleLen;
            try
            {

                // A negative length is logged as no answer. Otherwise the received bytes are
                // copied one by one for the log, and any exception while doing so is swallowed
                // with a short entry, so logging never changes the result.
                if (rxL < 0)
                {
                    LoggingHandler.Instance.WriteToLog(new Log("Keine Empfangene Antwort aus ocx:{ReceivedTeleLen},{TeleSendStatus},{ReceiveTeleStatus} -> {" + _AXBusObject.ReceivedTeleLen + "},{" + _AXBusObject.TransmitTeleStatus + "},{" + _AXBusObject.ReceivedTeleStatus + "}," , Globals.TypeMessageBox.Tele), Globals.LogLevel.Tele);
                }
                else
                {

                    byte[] bytesLocal = new byte[rxL];
                    for (short i = 0; i < _AXBusObject.ReceivedTeleLen; i++)
                    {
                        bytesLocal[i] = Convert.ToByte(this._AXBusObject.get_ReceivedTeleBytes(i));
                    }
                    LoggingHandler.Instance.WriteToLog(new Log("Empfangene Antwort aus ocx:{Transmitstatus},{ReceiveTeleStatus},{Source|Funk|Dest|INFOBytes} -> {" + _AXBusObject.TransmitTeleStatus + "},{" + _AXBusObject.ReceivedTeleStatus + "},{" + GlobalHelpers.ByteArrayToStringAsInternalInt(bytesLocal) + "}", Globals.TypeMessageBox.Tele), Globals.LogLevel.Tele);
                }
            }
            catch (Exception)
            {
                LoggingHandler.Instance.WriteToLog(new Log("Fehler beim Loginversuch der Empfangenen Antwort aus dem ocx:", Globals.TypeMessageBox.Tele), Globals.LogLevel.Tele);
            }

            LoggingHandler.Instance.WriteToLog(new Log("Empfangene Antwort aus SendAndReceiveReturn:{TeleSendStatus},{TeleReceiveStatus},{Source|Funk|Dest|INFOBytes} -> {" + returnValue.SendStatus + "},{" + returnValue.ReceiveStatus + "},{" + GlobalHelpers.ByteArrayToStringAsInternalInt(returnValue.ReceiveTelebytes) + "}", Globals.TypeMessageBox.Tele), Globals.LogLevel.Tele);
            return returnValue;

        }
        /// <summary>
        /// Builds the header {Address, Funktion, MyAddress} plus Information and passes
        /// DurationTicks on as the wait time for SendAndWaitForReceive. Example: two Information
        /// bytes give a 5-byte telegram. A null Information throws before anything is sent.
        /// </summary>
        public TallavelVabus.SendAndReceiveReturn TransmitDataAndWaitForReceive(byte Address, byte Funktion, byte MyAddress, byte[] Information, int DurationTicks)
        {
            byte[] Teleheaderbytes = new byte[3 + Information.Length];
            TallavelVabus.SendAndReceiveReturn sendAndReceiveReturn = new TallavelVabus.SendAndReceiveReturn();
            //Restliche Informationen anhängen
            Teleheaderbytes[0] = Address;
            Teleheaderbytes[1] = Funktion;
            Teleheaderbytes[2] = MyAddress;

            //Array mit Informationen anhängen
            Array.Copy(Information, 0, Teleheaderbytes, 3, Information.Length);

            sendAndReceiveReturn = SendAndWaitForReceive(Teleheaderbytes, DurationTicks);
            return sendAndReceiveReturn;
        }
        /// <summary>
        /// Works like the other overload, but the three header bytes come from the first three
        /// entries of Telebytes; any further entries are ignored.
        /// </summary>
        public TallavelVabus.SendAndReceiveReturn TransmitDataAndWaitForReceive(byte[] Telebytes, byte[] Information, int DurationTicks)
        {
            byte[] Teleheaderbytes = new byte[3 + Information.Length];
            TallavelVabus.SendAndReceiveReturn sendAndReceiveReturn = new TallavelVabus.SendAndReceiveReturn();
            //Restliche Informationen anhängen
            Teleheaderbytes[0] = Telebytes[0];
            Teleheaderbytes[1] = Telebytes[1];
            Teleheaderbytes[2] = Telebytes[2];
            //Array mit Informationen anhängen
            Array.Copy(Information, 0, Teleheaderbytes, 3, Information.Length);

            sendAndReceiveReturn = SendAndWaitForReceive(Teleheaderbytes, DurationTicks);
            return sendAndReceiveReturn;
        }
        #endregion
    }
}
