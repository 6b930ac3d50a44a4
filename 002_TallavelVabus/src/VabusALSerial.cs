/*
 * Wraps a VaBus ActiveX serial control in a Windows Forms user control and exposes port setup,
 * telegram sending, send-and-receive and receiving through it. The baud rate and PC address
 * properties keep their values in fields and also write them to the control, and Init writes all
 * settings again before it opens the port by number. Each send copies the caller's bytes into a
 * short array for the control, then reads status and timestamps back into a return object.
 * Telegrams arrive either through the blocking WaitForReceive or through the control's
 * TeleReceived event. That event raises ReceiveTelegramme, or in send-wait polling mode only sets
 * a flag that SendAndWaitForReceivePoll reads. After sends, receives and handled events,
 * ReadyForReceive is set again whenever InternalReadyForRecvHandling is true.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using AxVABUS32Lib;
using Tallavel.Vabus.Interfaces;

namespace Tallavel.Vabus
{
    /// <summary>
    /// Hosts a label and the ActiveX control created in InitializeComponent, and every property and
    /// operation below goes through that single control instance.
    /// </summary>
    public class VabusAL : UserControl, IVabusAL
    {
        /// <summary>
        /// The constructor applies this value, and the Baudrate setter also falls back to 9600 when
        /// it is given Baudrate0.
        /// </summary>
        public const BaudrateEnum DefaultBaudrate = BaudrateEnum.Baudrate9600;

        #region variables
        private BaudrateEnum _baudrate;
        private int _pcAddress;
	    /// <summary>
	    /// Chosen by UseSendWaitPolling, and read both by SendAndWaitForReceive to pick the polling
	    /// path and by the event handler to only flag receptions.
	    /// </summary>
	    private bool _useSendWaitPolling;
	    /// <summary>
	    /// Set by the TeleReceived handler in polling mode and cleared by SendAndWaitForReceivePoll
	    /// once it takes a telegram through any of its three receive branches.
	    /// </summary>
	    private bool _isTeleReceived;
        /// <summary>
        /// While false, none of these methods sets ReadyForReceive again, so the caller has to do
        /// it through the AxVaBus321 property.
        /// </summary>
        private bool _internalReadyForRecv = true;

        private Label label1;
        private AxVaBus32 axVaBus321;
        private Container components;
        #endregion

        #region c'tor
        public VabusAL()
        {
            // Must run first, because the Baudrate and PCAddress setters write to axVaBus321,
            // which is null until InitializeComponent creates it.
            InitializeComponent();
            Baudrate = DefaultBaudrate;
            // Goes through the setter, so both the field and the control's PCAdr start at 240.
            PCAddress = 240;
        }
        #endregion

        #region Dispose
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Control events
        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);
        }
        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof (VabusAL));
            this.label1 = new System.Windows.Forms.Label();
            this.axVaBus321 = new AxVABUS32Lib.AxVaBus32();
            ((System.ComponentModel.ISupportInitialize) (this.axVaBus321)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold,  System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            this.label1.Location = new System.Drawing.Point(12, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(82, 20);
            this.label1.TabIndex = 0;
            this.label1.Text = "VabusAL";
            // 
            // axVaBus321
            // 
            this.axVaBus321.Enabled = true;
            this.axVaBus321.Location = new System.Drawing.Point(36, 70);
            this.axVaBus321.Name = "axVaBus321";
            this.axVaBus321.OcxState = ((System.Windows.Forms.AxHost.State) (resources.GetObject("axVaBus321.OcxState")));
            this.axVaBus321.Size = new System.Drawing.Size(100, 50);
            this.axVaBus321.TabIndex = 1;
            this.axVaBus321.TeleReceived += new System.EventHandler(this.axVaBus321_TeleReceived);
            // 
            // VabusAL
            // 
            this.Controls.Add(this.axVaBus321);
            this.Controls.Add(this.label1);
            this.Name = "VabusAL";
            this.Size = new System.Drawing.Size(187, 172);
            ((System.ComponentModel.ISupportInitialize) (this.axVaBus321)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
        
        #region custom properties
        public BaudrateEnum Baudrate
        {
            set
            {
                // Baudrate0 is never stored: it becomes 9600 in both the field and the control, so
                // the getter never returns Baudrate0.
                if (value == BaudrateEnum.Baudrate0) {
                    _baudrate = BaudrateEnum.Baudrate9600;
                }
                else {
                    _baudrate = value;
                }
                // The enum value itself is passed to the control as an int, so the numbers in the
                // enum must be the ones the control expects.
                axVaBus321.Baudrate = (int) _baudrate;
            }
            get { return _baudrate; }    
        }
        

        public int PCAddress
        {
            set
            {
                // Zero is ignored: the previous address stays in both the field and the control,
                // and no error is raised.
                if(value != 0)
                {
                    _pcAddress = value;
                    // Narrowed to short, so a value outside the short range becomes a different
                    // number on the control than the one kept in the field.
                    axVaBus321.PCAdr = (short) _pcAddress;
                }
            }
            get { return _pcAddress; }
        }


        /// <summary>
        /// Unlike Baudrate and PCAddress, this has no backing field; it reads and writes the
        /// control directly.
        /// </summary>
        public bool PCAnswerMode
        {
            set
            {
                axVaBus321.PCAnswerMode = value;
            }
            get { return axVaBus321.PCAnswerMode; }
        }

        public bool UseEventMode
        {
            set
            {
                axVaBus321.UseEventNotification = value;
            }
            get { return axVaBus321.UseEventNotification; }
        }


        public bool Connected
        {
            get { return axVaBus321.Connected; }
        }


        /// <summary>
        /// Decides whether this class sets the control's ReadyForReceive again after each operation
        /// and event, or leaves that to the caller.
        /// </summary>
        public bool InternalReadyForRecvHandling
        {
            get { return _internalReadyForRecv; }
            set { _internalReadyForRecv = value; }
        }


        public bool UseSendWaitPolling
        {
            get { return _useSendWaitPolling; }
            set { _useSendWaitPolling = value; }
        }
        #endregion


        #region VabusAL_SerialEngine-R(ActiveX) SerialEngine-R.ocx properties, functions, events
        #region  properties SerialEngine-R
        /// <summary>
        /// Gives callers the raw control, for example to set ReadyForReceive themselves when
        /// internal handling is off.
        /// </summary>
        public AxVaBus32 AxVaBus321
        {
            get { return axVaBus321; }
        }
        #endregion

        #region functions SerialEngine-R
        /// <summary>
        /// Values must be a port number as text. Convert.ToInt16 throws FormatException for
        /// non-numeric text and OverflowException for numbers outside the short range, and both
        /// happen before the port is opened. The result is whatever OpenPort returns, cast to
        /// UInt16. Settings made before Init are applied again here, so the order of property sets
        /// and Init does not matter.
        /// </summary>
        public UInt16 Init(string values)
        {
            // sets the serialEngine 'normal' data interface (not as DLL)
            axVaBus321.TeleAllBytes = false;

            // tests the interface type before opening
            axVaBus321.TestForInterface = true;

            // opens the communication port of the 'serial engine'
            axVaBus321.CommPort = Convert.ToInt16(values);

            // sets baudrate of the interface driver
            axVaBus321.Baudrate = (int)Baudrate;

            // sets the PC address
            axVaBus321.PCAdr = (short)PCAddress;

            // sends the PC answer automatically
            axVaBus321.PCAnswerMode = PCAnswerMode;

            // uses event notify to inform about telegram reception
            axVaBus321.UseEventNotification = UseEventMode;

            // open VABUS-interface
            return (UInt16) axVaBus321.OpenPort();
        }


        public bool Close()
        {
            // closes the 'serial engine' communication port
            var status = axVaBus321.ClosePort();
            // Any non-zero status from ClosePort counts as failure, and the status code itself is
            // not passed to the caller.
            if(status != 0) {
                return false;
            }
            return true;
        }


        /// <summary>
        /// The choice depends only on UseSendWaitPolling at the moment of the call, and both paths
        /// take the same arguments.
        /// </summary>
        public SendAndReceiveReturn SendAndWaitForReceive(byte[] Telebytes, int msWaitTime)
        {
            if(_useSendWaitPolling) {
                return SendAndWaitForReceivePoll(Telebytes, msWaitTime);
            }
            return SendAndWaitForReceiveNormal(Telebytes, msWaitTime);
        }


        private SendAndReceiveReturn SendAndWaitForReceiveNormal(byte[] Telebytes, int msWaitTime)
        {
            var returnValues = new SendAndReceiveReturn();

            // TransmitTeleArray is a short array, so each byte is widened one by one; the values
            // stay in 0 to 255.
            var byteArray = new short[Telebytes.Length];
            for(var i = 0; i < Telebytes.Length; i++) {
                byteArray[i] = Convert.ToInt16(Telebytes[i]);
            }
            axVaBus321.TransmitTeleArray = byteArray;
            // Sends and waits in one call, up to msWaitTime, and the status properties read next
            // come from this exchange.
            axVaBus321.TransmitAndReceive(msWaitTime);

            returnValues.SendTeleStatus = (SendTelegramStatusValues) (UInt16) axVaBus321.TransmitTeleStatus;
			// Success depends on the transmit status and the first byte together. With first byte
			// 0x12, status 6 passes. With first byte 0xFF, only status 0 passes. Any other
			// combination goes to the failure branch.
			if(((axVaBus321.TransmitTeleStatus == 6) && (byteArray[0] != 0xff)) ||
			   ((axVaBus321.TransmitTeleStatus == 0) && (byteArray[0] == 0xff))) {
                returnValues.SendStatus = 0;//RCV_PASSED;
                returnValues.SendTimeAndDateInfo = axVaBus321.TransmitTeleTimeDate;
                returnValues.ReceiveTeleStatus = (ReceiveTelegramStatusEventValues) (UInt16) axVaBus321.ReceivedTeleStatus;

                // Receive bytes are copied only when the receive status is Ok; otherwise
                // ReceiveTelebytes and ReceiveTeleString keep their defaults even though
                // SendStatus is 0.
                if(returnValues.ReceiveTeleStatus == ReceiveTelegramStatusEventValues.Ok) {
                    var receiveTelebytes = new byte[axVaBus321.ReceivedTeleLen];
                    short i;
                    for(i = 0; i < axVaBus321.ReceivedTeleLen; i++) {
                        receiveTelebytes[i] = Convert.ToByte(axVaBus321.get_ReceivedTeleBytes(i));
                    }
                    returnValues.ReceiveTelebytes = receiveTelebytes;
                    returnValues.ReceiveTimeAndDateInfo = axVaBus321.ReceivedTeleTimeDate;
                    returnValues.ReceiveStatus = 0;//RCV_PASSED;

                    var sb = new StringBuilder();
                    foreach (byte aByte in returnValues.ReceiveTelebytes)
                    {
                        // Each byte is cast straight to a char with the same code, so this builds
                        // a Latin-1 style string with no text decoding.
                        sb.Append((char)aByte);
                    }

                    returnValues.ReceiveTeleString = sb.ToString();
                }
            } else {
                returnValues.SendStatus = 0xF001;//NO_RCV_PASSED;
                returnValues.ReceiveStatus = 0xF001;//NO_RCV_PASSED;
                returnValues.SendTimeAndDateInfo = axVaBus321.TransmitTeleTimeDate;
                // The same value 0xF001 is put into the receive status enum, even if no named enum
                // member has that value.
                returnValues.ReceiveTeleStatus = (ReceiveTelegramStatusEventValues) 0xF001;//NO_RCV_PASSED;
            }

            if(_internalReadyForRecv) {
                axVaBus321.ReadyForReceive = true;
            }

            return returnValues;
        }


        private SendAndReceiveReturn SendAndWaitForReceivePoll(byte[] Telebytes, int msWaitTime)
        {
            var returnValues = new SendAndReceiveReturn();
            var testReturn = new SendTelegramReturn();

            var byteArray = new short[Telebytes.Length];
            for(var i = 0; i < Telebytes.Length; i++) {
                byteArray[i] = Convert.ToInt16(Telebytes[i]);
            }

            // Set before sending so the control is ready to take the reply during the polls that
            // follow.
            axVaBus321.ReadyForReceive = true;
            axVaBus321.TransmitTeleArray = byteArray;
            axVaBus321.TransmitAndReceive(msWaitTime);

			const int pollTimeMs = 100;
			// Integer division: 1000 ms gives 10 polls of 100 ms. A wait under 100 ms gives 0
			// polls, so the loop never runs and every return field keeps its default.
			var pollCount = msWaitTime / pollTimeMs;
			for(var i = 1; i <= pollCount; i++) {
				axVaBus321.WaitForReceive(pollTimeMs);
				// Like the normal path, but the first byte is ORed with the PC address. With
				// address 240 (0xF0) and first byte 0x0F the result is 0xFF, so only transmit
				// status 0 passes. With first byte 0x01 the result is 0xF1, so status 6 passes.
				if(((axVaBus321.TransmitTeleStatus == 6) && ((byteArray[0] | axVaBus321.PCAdr) != 0xff)) ||
				   ((axVaBus321.TransmitTeleStatus == 0) && ((byteArray[0] | axVaBus321.PCAdr) == 0xff))) {
					var receiveInfo = new StringBuilder(string.Format("- {0:X4} - ", axVaBus321.ReceivedTeleStatus));

					// Receive status 6 and 0 each take the telegram at once. Any other status
					// takes it only when the event handler has set _isTeleReceived, and if none of
					// these apply, polling goes on to the next round.
					if((UInt16) axVaBus321.ReceivedTeleStatus == 6) {
						var receiveTelebytes = new byte[axVaBus321.ReceivedTeleLen];
						for(short j = 0; j < axVaBus321.ReceivedTeleLen; j++) {
							receiveTelebytes[j] = Convert.ToByte(axVaBus321.get_ReceivedTeleBytes(j));
						}

						returnValues.ReceiveTelebytes = receiveTelebytes;
						returnValues.ReceiveTimeAndDateInfo = axVaBus321.ReceivedTeleTimeDate;
						returnValues.ReceiveStatus = 0;//RCV_PASSED;
						// Setting i to pollCount makes the loop end after this round, while the
						// send status lines below still run for it.
						i = pollCount; // telegram received, exit polling
						_isTeleReceived = false;
					}
					else if((UInt16) axVaBus321.ReceivedTeleStatus == 0) {
						var receiveTelebytes = new byte[axVaBus321.ReceivedTeleLen];
						for(short j = 0; j < axVaBus321.ReceivedTeleLen; j++) {
							receiveTelebytes[j] = Convert.ToByte(axVaBus321.get_ReceivedTeleBytes(j));
						}
						returnValues.ReceiveTelebytes = receiveTelebytes;
						returnValues.ReceiveTimeAndDateInfo = axVaBus321.ReceivedTeleTimeDate;
						returnValues.ReceiveStatus = 0;//RCV_PASSED;
						i = pollCount; // telegram received, exit polling
						_isTeleReceived = false;
					}
					else if(_isTeleReceived) {
						var receiveTelebytes = new byte[axVaBus321.ReceivedTeleLen];
						for(short j = 0; j < axVaBus321.ReceivedTeleLen; j++) {
							receiveTelebytes[j] = Convert.ToByte(axVaBus321.get_ReceivedTeleBytes(j));
						}
						returnValues.ReceiveTelebytes = receiveTelebytes;
						returnValues.ReceiveTimeAndDateInfo = axVaBus321.ReceivedTeleTimeDate;
						returnValues.ReceiveStatus = 0;//RCV_PASSED;
						i = pollCount; // telegram received, exit polling
						_isTeleReceived = false;
					}

					returnValues.SendStatus = 0;//RCV_PASSED;
					returnValues.SendTimeAndDateInfo = axVaBus321.TransmitTeleTimeDate;
				}
				else if(i == pollCount) { //if last round
					returnValues.SendStatus = 0xF001;//NO_RCV_PASSED;
					returnValues.ReceiveStatus = 0xF001;//NO_RCV_PASSED;
					returnValues.SendTimeAndDateInfo = axVaBus321.TransmitTeleTimeDate;
				} //else leave in 
			}

			if(_internalReadyForRecv) {
                axVaBus321.ReadyForReceive = true;
            }

            return returnValues;
        }


        /// <summary>
        /// Sends without waiting for a reply and reports the transmit status and a timestamp.
        /// </summary>
        public SendTelegramReturn SendTelegram(byte[] Telebytes)
        {
            var returnValues = new SendTelegramReturn();

            var byteArray = new short[Telebytes.Length];
            for(var i = 0; i < Telebytes.Length; i++) {
                byteArray[i] = Convert.ToInt16(Telebytes[i]);
            }
            axVaBus321.TransmitTeleArray = byteArray;
            axVaBus321.TransmitTele();

            returnValues.Status = Convert.ToInt32(axVaBus321.TransmitTeleStatus);
            returnValues.SendTeleStatus = (SendTelegramStatusValues)(UInt16) returnValues.Status;
            var dt = axVaBus321.TransmitTeleTimeDate;
            // Only the millisecond part of the tick count is added: 12345 ticks adds 345 ms to the
            // control's timestamp.
            dt = dt.AddMilliseconds(axVaBus321.TransmitTeleTimerTicks % 1000);
            returnValues.TimeAndDateInfo = dt;

            if(_internalReadyForRecv) {
                axVaBus321.ReadyForReceive = true;
            }

            return returnValues;
        }


        /// <summary>
        /// Builds the telegram as Destination, Function and Source followed by Infos, so 2 info
        /// bytes give a 5-element array.
        /// </summary>
        public SendTelegramReturn SendTelegram(byte Destination, byte Function, byte Source, byte[] Infos)
        {
            var returnValues = new SendTelegramReturn();

            var byteArray = new short[Infos.Length + 3];
            byteArray[0] = Destination;
            byteArray[1] = Function;
            byteArray[2] = Source;
            for(var i = 0; i < Infos.Length; i++) {
                byteArray[i + 3] = Convert.ToInt16(Infos[i]);
            }
            axVaBus321.TransmitTeleArray = byteArray;
            axVaBus321.TransmitTele();

            returnValues.Status = Convert.ToInt32(axVaBus321.TransmitTeleStatus);
            returnValues.SendTeleStatus = (SendTelegramStatusValues)(UInt16) returnValues.Status;
            var dt = axVaBus321.TransmitTeleTimeDate;
            dt = dt.AddMilliseconds(axVaBus321.TransmitTeleTimerTicks % 1000);
            returnValues.TimeAndDateInfo = dt;

            if(_internalReadyForRecv) {
                axVaBus321.ReadyForReceive = true;
            }

            return returnValues;
        }


        public ReceiveTelegrammeEventArgs WaitForReceive(int msWaitTime)
        {
            // Blocks for up to msWaitTime and then reads whatever the control holds.
            axVaBus321.WaitForReceive(msWaitTime);

            // some information to receive?
            if(axVaBus321.ReceivedTeleStatus == 0xF001 || axVaBus321.ReceivedTeleLen <= 0) {
                // Returns null when the receive status is 0xF001 or the length is zero or less.
                // This exit skips the ReadyForReceive step at the end.
                return null;
            }

            // receive informations about destination, function and source index
            var receiveDestination = Convert.ToByte(axVaBus321.get_ReceivedTeleBytes(0));
            // Bytes 0 to 2 are the header in the order destination, function, source; note the
            // constructor below takes function first.
            var receiveFunction = Convert.ToByte(axVaBus321.get_ReceivedTeleBytes(1));
            var receiveSource = Convert.ToByte(axVaBus321.get_ReceivedTeleBytes(2));
            var receiveReceiveStatus = Convert.ToInt32(axVaBus321.ReceivedTeleStatus);
            var receiveTimeAndDateInfo = axVaBus321.ReceivedTeleTimeDate;
            receiveTimeAndDateInfo = receiveTimeAndDateInfo.AddMilliseconds(axVaBus321.ReceivedTeleTimerTicks % 1000);

            // and the telebytes
            const short startByte = 3;
            // Only bytes after the three header bytes become the payload, so a 7-byte telegram
            // gives a 4-byte array.
            var receiveTeleBytes = new byte[axVaBus321.ReceivedTeleLen - startByte];
            for(var i = startByte; i < axVaBus321.ReceivedTeleLen; i++) {
                receiveTeleBytes[i - startByte] = Convert.ToByte(axVaBus321.get_ReceivedTeleBytes(i));
            }

            var returnValues = new ReceiveTelegrammeEventArgs(receiveFunction, receiveDestination,
                                                              receiveSource, receiveTeleBytes, 
                                                              receiveReceiveStatus, receiveTimeAndDateInfo);

            var sb = new StringBuilder();
            // Unlike the event handler, this string covers the whole telegram, header bytes
            // included.
            for (short i = 0; i < axVaBus321.ReceivedTeleLen; i++)
            {
                sb.Append(Convert.ToChar(axVaBus321.get_ReceivedTeleBytes(i)));
            }

            returnValues.ReceiveTeleString = sb.ToString();

            returnValues.ReceiveTeleStatus = (ReceiveTelegramStatusEventValues) (UInt16) axVaBus321.ReceivedTeleStatus;

            if(_internalReadyForRecv) {
                axVaBus321.ReadyForReceive = true;
            }

            return returnValues;
        }

        public void AboutOcx()
        {
            axVaBus321.AboutBox();
        }
        #endregion

        #region events SerialEngine-R

        public event Interfaces.ReceiveTelegrammeEventHandler ReceiveTelegramme;

        /// <summary>
        /// A handler removed between the null check and the call cannot cause a call through null,
        /// because the local copy is invoked.
        /// </summary>
        protected void OnReceiveTelegramme(ReceiveTelegrammeEventArgs e)
        {
            // Copy to a temporary variable to be thread-safe.
            Interfaces.ReceiveTelegrammeEventHandler receiveTelegramme = ReceiveTelegramme;
            if(receiveTelegramme != null) {
                receiveTelegramme(this, e);
            }
        }


        /// <summary>
        /// Every early exit below still sets ReadyForReceive when internal handling is on, so
        /// ignoring a telegram does not leave the control unready.
        /// </summary>
        private void axVaBus321_TeleReceived(object sender, EventArgs e)
        {
            // if this class is used as polling and not as eventcallback
            if(!UseEventMode) {
                if(_internalReadyForRecv) {
                    axVaBus321.ReadyForReceive = true;
                }
                return;
            }

            if(_useSendWaitPolling) {
                // In polling mode the telegram is not decoded here; the flag lets
                // SendAndWaitForReceivePoll accept it when the receive status is neither 6 nor 0.
                _isTeleReceived = true;
                if(_internalReadyForRecv) {
                    axVaBus321.ReadyForReceive = true;
                }
                return;
            }

            // if we have no data received, exit
            if(axVaBus321.ReceivedTeleLen == 0) {
                if(_internalReadyForRecv) {
                    axVaBus321.ReadyForReceive = true;
                }
                return;
            }

            // receive informations about destination, function and source index
            var receiveDestination = Convert.ToByte(axVaBus321.get_ReceivedTeleBytes(0));
            var receiveFunction = Convert.ToByte(axVaBus321.get_ReceivedTeleBytes(1));
            var receiveSource = Convert.ToByte(axVaBus321.get_ReceivedTeleBytes(2));
            var receiveReceiveStatus = Convert.ToInt32(axVaBus321.ReceivedTeleStatus);
            var receiveTimeAndDateInfo = axVaBus321.ReceivedTeleTimeDate;
            receiveTimeAndDateInfo = receiveTimeAndDateInfo.AddMilliseconds(axVaBus321.ReceivedTeleTimerTicks % 1000);

            // and the telebytes
            short startByte = 3;

            // Same split as WaitForReceive: three header bytes and then the payload.
            var receiveTeleBytes = new byte[axVaBus321.ReceivedTeleLen - startByte];
            for (var i = startByte; i < axVaBus321.ReceivedTeleLen; i++)
            {
                receiveTeleBytes[i - startByte] = Convert.ToByte(axVaBus321.get_ReceivedTeleBytes(i));
            }

            var returnValues = new ReceiveTelegrammeEventArgs(receiveFunction, receiveDestination, 
                                                              receiveSource, receiveTeleBytes, 
                                                              receiveReceiveStatus, receiveTimeAndDateInfo);

            var sb = new StringBuilder();
            // Starts at startByte, so this string holds only the payload, unlike the full-telegram
            // string from WaitForReceive.
            for (var i = startByte; i < axVaBus321.ReceivedTeleLen; i++)
            {
                sb.Append(Convert.ToChar(axVaBus321.get_ReceivedTeleBytes(i)));
            }

            returnValues.ReceiveTeleString = sb.ToString();
            returnValues.ReceiveTeleStatus = (ReceiveTelegramStatusEventValues) (UInt16) axVaBus321.ReceivedTeleStatus;

            // Subscribers run inside this handler before ReadyForReceive is set below, so a slow
            // handler delays readiness for the next telegram.
            OnReceiveTelegramme(returnValues);

            if(_internalReadyForRecv) {
                axVaBus321.ReadyForReceive = true;
            }
        }
        #endregion
        #endregion
	}
}
