/*
 * Lets a program drive stations on a serial bus through a child VabusAL control. Each public
 * method builds a byte telegram and hands it to vabusAL1. The telegram holds the station address,
 * a function byte and the sender byte 0xF0, followed by the arguments. WriteData, DeleteMemory and
 * DoSystemCheck send once and then poll a shared wait flag in 10 ms steps, until
 * vabusAL1_ReceiveTelegramme decodes the reply, clears the flag and raises the result event.
 * ReadDataBlock and WriteDataBlock turn vabusAL1.UseEventMode off and exchange 16-byte chunks with
 * SendAndWaitForReceive. Results come back through events, and received data is kept in fields
 * exposed by properties.
 */
using System;
using System.Collections.Specialized;
using System.Drawing;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Tallavel.Vabus.Interfaces;





namespace Tallavel.Vabus
{
	public class VabusTL : System.Windows.Forms.UserControl, IVabusTL
	{
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Holds the 16 data bytes of the last ReadDataResponse; it is replaced only by
		/// vabusAL1_ReceiveTelegramme.
		/// </summary>
		private byte[] _readData;
		/// <summary>
		/// Reallocated with DataBlockSize bytes on every ReadDataBlock call that gets a non-null
		/// address. A chunk that times out leaves its slice zero.
		/// </summary>
		private byte[] _readDataBlock;
		private ushort _errorCode;
		/// <summary>
		/// One formatted string per descriptor reply that arrived during the last
		/// GetStatusOfAddress wait; null when that call failed to send.
		/// </summary>
		private string[] _deviceStatus;
		private byte[] _systemCheckStatus;
				
		/// <summary>
		/// Wait budget for one request, counted as _maxWaitTime * 100 sleeps of 10 ms, so 1 gives
		/// about 1 s and 3 gives about 3 s.
		/// </summary>
		private byte _maxWaitTime = 1;
		/// <summary>
		/// Broadcast wait runs value + 1 passes of 101 sleeps of 5 ms; 30 gives 31 * 505 ms, about
		/// 15.7 s. It is also the divisor of the progress percent, so it must not be zero.
		/// </summary>
		private byte _maxWaitTimeBrdCast = 30;
		/// <summary>
		/// Repeats allowed per chunk in WriteDataBlock after its first send. With 2, a chunk is
		/// sent at most three times before the block is abandoned.
		/// </summary>
		private byte _maxRetryValue = 2;
		/// <summary>
		/// Chooses which wait pattern GetStatusOfAddress uses after sending.
		/// </summary>
		private bool BroadcastTelegramSent;
		/// <summary>
		/// Collects descriptor replies from vabusAL1_ReceiveTelegramme. GetStatusOfAddress empties
		/// it into _deviceStatus after its wait.
		/// </summary>
		private StringCollection myCol = new StringCollection();
		private bool telegramReceived;
		/// <summary>
		/// The three wait flags below are set by the sending method and cleared either by the reply
		/// handler or by the sender's own timeout. The loops poll them without any lock.
		/// </summary>
		private bool waitForWriteDataReply;
		private bool waitForDeleteMemReply;
		private bool waitForSystemCheckReply;

		/// <summary>
		/// Receive the result code of every WriteDataResultEvent and ReadDataResultEvent through
		/// the handlers that the constructor subscribes.
		/// </summary>
		private ushort writeBlockPartEvent = 0;
		private ushort readBlockPartEvent = 0;
		/// <summary>
		/// Number of sector bytes passed to the last DeleteMemory call, from 0 to 4; it is compared
		/// with the count echoed in the 0x1D reply.
		/// </summary>
		private ushort countOfMemBlocksToDelete = 0;
        private Label label1;
        private VabusAL vabusAL1;
        /// <summary>
        /// Data length of the last WriteData call; a 0x1D reply must echo this count to be reported
        /// as success.
        /// </summary>
        private ushort countOfMemBytesToWrite = 0;

		public VabusTL() : base() 
		{
			InitializeComponent();
			WriteDataResultEvent += new StatusChangedEventHandler(WriteDataResultForBlockEvent);
			ReadDataResultEvent += new StatusChangedEventHandler(ReadDataResultForBlockEvent);
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}

			base.Dispose( disposing );
		}

		#region Component Designer generated code
		
		/// <summary>
		/// Creates the title label and the VabusAL transport. The transport is set to 9600 baud and
		/// PC address 240 (0xF0), the same sender byte the telegrams below write literally. Its
		/// ReceiveTelegramme event is wired to vabusAL1_ReceiveTelegramme, which is how event-mode
		/// replies reach this class.
		/// </summary>
		private void InitializeComponent()
		{
            this.label1 = new System.Windows.Forms.Label();
            this.vabusAL1 = new Tallavel.Vabus.VabusAL();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(12, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(85, 20);
            this.label1.TabIndex = 0;
            this.label1.Text = "Vabus TL";
            // 
            // vabusAL1
            // 
            this.vabusAL1.Baudrate = Tallavel.Vabus.Interfaces.BaudrateEnum.Baud9600;
            this.vabusAL1.Location = new System.Drawing.Point(31, 54);
            this.vabusAL1.Name = "vabusAL1";
            this.vabusAL1.PCAddress = ((byte)(240));
            this.vabusAL1.PCAnswerMode = false;
            this.vabusAL1.Size = new System.Drawing.Size(187, 172);
            this.vabusAL1.TabIndex = 1;
            this.vabusAL1.ReceiveTelegramme += new Tallavel.Vabus.Interfaces.ReceiveTelegrammeEventHandler(this.vabusAL1_ReceiveTelegramme);
            // 
            // VabusTL
            // 
            this.Controls.Add(this.vabusAL1);
            this.Controls.Add(this.label1);
            this.Name = "VabusTL";
            this.Size = new System.Drawing.Size(258, 244);
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		#endregion

		/// <summary>
		/// Buffer filled by ReadDataBlock; callers should read it after ReadDataBlockResultEvent.
		/// </summary>
		public byte[] ReadDataBlockValues 
		{
			get {	return _readDataBlock;
			}
			set {	_readDataBlock = value;
			}
		}
		public byte[] ReadDataValues
		{
			get { return _readData; }
			set { _readData = value; }
		}
		public ushort ErrorCode
		{
			get { return _errorCode; }
			set { _errorCode = value; }
		}
		public string[] DeviceStatus
		{
			get { return _deviceStatus; }
			set { _deviceStatus = value; }
		}
		public byte MaximumWaitTimeForRequest
		{
			get { return _maxWaitTime; }
			set { _maxWaitTime = value; }
		}
		public byte MaxWaitTimeForBroadcastRequest
		{
			get { return _maxWaitTimeBrdCast; }
			set { _maxWaitTimeBrdCast = value; }
		}

		public byte[] SystemCheckStatus
		{
			get { return _systemCheckStatus; }
			set { _systemCheckStatus = value; }
		}

		public byte MaxRetryValue
		{
			get { return _maxRetryValue; }
			set { _maxRetryValue = value; }
		}

		/// <summary>
		/// Gives callers direct access to the transport, including the UseEventMode flag that the
		/// block methods switch off and back on.
		/// </summary>
		public VabusAL VabusAL1
		{
			get{return this.vabusAL1;}
		}

		#region Public Functions

		//It opens the Port at the PC and initialize the VABus library.
		public ushort Open(string values)
		{
			ushort ErrCode = vabusAL1.Init(values);

			// A code from Init is returned only if it equals a value of VabusOpenPortReturnValues.
			// Any other code becomes 0xF00F, so callers see either a known code or that single
			// value.
			foreach(ushort erg in Enum.GetValues(typeof(VabusOpenPortReturnValues)))
			{
				if(erg == ErrCode)
				{					
					return erg;
				}				
			}
            return 0xF00F;
		}

		public bool Close()
		{
			return vabusAL1.Close(); 
		}


		//Reset a Station
		public bool ResetAddress(byte Address)
		{
			// The leading 0 is a placeholder, overwritten with the station address on the next
			// line. No reply is awaited, and a NOT_VERIFIED send still counts as success.
			byte[] Telegram = {0, (byte)ProtocolFunctions.ResetDevice, 0xF0};
			Telegram[0] = Address;
			SendTelegramReturn ret = new SendTelegramReturn();
			ret = vabusAL1.SendTelegram(Telegram);
			if((ret.Status != (ushort)SendTelegramReturnValues.SENDING_TELEGRAM_OK) && (ret.Status != (ushort)SendTelegramReturnValues.SENDING_TELEGRAM_NOT_VERIFIED))
			{
				return false;
			}
			return true;
		}


		public void GetStatusOfAddress(byte Address)
		{
			byte[] Telegram;
			
			SendTelegramReturn ret = new SendTelegramReturn();
			// The broadcast branch builds the same bytes as a call with 255 would anyway; the flag
			// only selects the longer wait below.
			if(Address == 255)
			{
				BroadcastTelegramSent = true;
				Telegram = new byte[] {0xFF , (byte)ProtocolFunctions.ReadDeviceDescriptor, 0xF0 };
			}
			else
			{
				BroadcastTelegramSent = false;
				Telegram = new byte[] {Address , (byte)ProtocolFunctions.ReadDeviceDescriptor, 0xF0 };
			}

			ret = vabusAL1.SendTelegram(Telegram);

			if((ret.Status == (ushort)SendTelegramReturnValues.SENDING_TELEGRAM_OK) || (ret.Status == (ushort)SendTelegramReturnValues.SENDING_TELEGRAM_NOT_VERIFIED))
			{
				
				if(BroadcastTelegramSent == true)
				{
					// One args object is reused for every event, so a handler that keeps it sees
					// its values change. Events fire at even i: with 30 that is i = 0, 2, …, 30,
					// giving 16 events and ending at 100. With an odd value such as 31, the last
					// event stops at 96.
					ProgressVChangedEventArgs progr_ev = new ProgressVChangedEventArgs(0,0);

					for(int i = 0;i <= _maxWaitTimeBrdCast ; i++) 
					{
						for(int j = 0; j <= 100; j++ ) 
						{
							Thread.Sleep(5);
						}
						if(i % 2 == 0) 
						{
							progr_ev.Position = i;
							progr_ev.Percent  = Convert.ToByte(i * 100 / _maxWaitTimeBrdCast );
							OnStatusOfBroadcastProgressEvent(progr_ev);
						}					
					}				
				}
				else
				{
					
					// Always sleeps the full _maxWaitTime * 100 * 10 ms; nothing ends this wait
					// early, because replies are only being collected into myCol meanwhile.
					for(int i = 0; i < (_maxWaitTime * 100);i++) 
					{
						Thread.Sleep(10);
					}
					ProgressVChangedEventArgs progr_ev = new ProgressVChangedEventArgs(100,1);	// send progress ready event with curPos=100 & progMasterId=1
					OnStatusOfBroadcastProgressEvent(progr_ev);
				}
				
                
				// Whatever descriptor replies arrived during the wait are taken here, and the
				// collection is cleared for the next call. If no station answered, the result is
				// an empty array and NO_ERROR is still reported.
				_deviceStatus = new string[myCol.Count];
				myCol.CopyTo(_deviceStatus, 0);
				myCol.Clear();

				StatusChangedEventArgs e = new StatusChangedEventArgs((ushort)VabusStatus.NO_ERROR);
				
				OnStatusOfAddressResultEvent(e);
			}
			else
			{	
				// A send failure passes the transport's own status code to the result event
				// instead of a VabusErrorCode.
				StatusChangedEventArgs e = new StatusChangedEventArgs(ret.Status);
				_deviceStatus = null;
				OnStatusOfAddressResultEvent(e);
				
			}

		}

		/// <summary>
		/// Same flow as the overload above, with Infobyte appended as the fourth telegram byte.
		/// </summary>
		public void GetStatusOfAddress(byte Address, byte Infobyte)
		{
			byte[] Telegram;
			
			SendTelegramReturn ret = new SendTelegramReturn();
			if(Address == 255)
			{
				BroadcastTelegramSent = true;
				Telegram = new byte[] {0xFF , (byte)ProtocolFunctions.ReadDeviceDescriptor, 0xF0, Infobyte};
			}
			else
			{
				BroadcastTelegramSent = false;
				Telegram = new byte[] {Address , (byte)ProtocolFunctions.ReadDeviceDescriptor, 0xF0 , Infobyte};
			}

			ret = vabusAL1.SendTelegram(Telegram);

			if((ret.Status == (ushort)SendTelegramReturnValues.SENDING_TELEGRAM_OK) || (ret.Status == (ushort)SendTelegramReturnValues.SENDING_TELEGRAM_NOT_VERIFIED))
			{
				
				if(BroadcastTelegramSent == true)
				{
					ProgressVChangedEventArgs progr_ev = new ProgressVChangedEventArgs(0,0);

					for(int i = 0;i <= _maxWaitTimeBrdCast ; i++) 
					{
						for(int j = 0; j <= 100; j++ ) 
						{
							Thread.Sleep(5);
						}
						if(i % 2 == 0) 
						{
							progr_ev.Position = i;
							progr_ev.Percent  = Convert.ToByte(i * 100 / _maxWaitTimeBrdCast );
							OnStatusOfBroadcastProgressEvent(progr_ev);
						}
					}				
				}
				else
				{
					
					for(int i = 0; i < (_maxWaitTime * 100);i++) 
					{
						Thread.Sleep(10);
					}
					ProgressVChangedEventArgs progr_ev = new ProgressVChangedEventArgs(100,1);	// send progress ready event with curPos=100 & progMasterId=1
					OnStatusOfBroadcastProgressEvent(progr_ev);
				}
				
                
				_deviceStatus = new string[myCol.Count];
				myCol.CopyTo(_deviceStatus, 0);
				myCol.Clear();

				StatusChangedEventArgs e = new StatusChangedEventArgs((ushort)VabusStatus.NO_ERROR);
				
				OnStatusOfAddressResultEvent(e);
			}
			else
			{	
				StatusChangedEventArgs e = new StatusChangedEventArgs(ret.Status);
				_deviceStatus = null;
				OnStatusOfAddressResultEvent(e);
				
			}

		}
		
		//Read Data from address in a station
		public void ReadData(byte VarioUnitAddress, byte[] Address)
		{
			if (Address != null)
			{
				// At least 3 address bytes, a shorter address gets leading zeros as in ReadDataBlock.
				byte[] LocTelegram = new byte[3 + Math.Max(Address.Length, 3)]; 
				LocTelegram[0] = VarioUnitAddress;
				LocTelegram[1] = (byte)ProtocolFunctions.ReadData;
				LocTelegram[2] = (byte)ProtocolFunctions.pcaddress;


				for (int i = 0; i < Address.Length ;i++)
				{
					// Copies the address right-aligned into the tail of the telegram. For {0x12,
					// 0x34} the telegram has 6 bytes and bytes 3..5 are 00 12 34. An empty array
					// sends 00 00 00.
					LocTelegram[LocTelegram.Length - Address.Length + i] = Address[i];
				}
				if (Address.Length < 3)
				{
					for (int j = 0; j < (3 - Address.Length) ;j++)
					{
						LocTelegram[3 + j] = 0x00;
					}
				}

				SendTelegramReturn ret = new SendTelegramReturn();
				
				ret = vabusAL1.SendTelegram(LocTelegram);

				// Only a send failure is reported here. A successful request returns at once, and
				// its data and ReadDataResultEvent arrive later from the ReadDataResponse case of
				// vabusAL1_ReceiveTelegramme.
				if ((ret.Status != (ushort)SendTelegramReturnValues.SENDING_TELEGRAM_OK) && (ret.Status != (ushort)SendTelegramReturnValues.SENDING_TELEGRAM_NOT_VERIFIED) )
				{
					StatusChangedEventArgs e = new StatusChangedEventArgs(VabusErrorCode.ERROR_SEND_TELEGRAM);
					OnReadDataResultEvent(e);
				}
			}
			else
			{
				// A null address sends nothing and reports ERROR_INPUT_PARAMETER.
				StatusChangedEventArgs e = new StatusChangedEventArgs(VabusErrorCode.ERROR_INPUT_PARAMETER);
				OnReadDataResultEvent(e);
			}

		}

		//Read Block of Data
		public void ReadDataBlock(byte VarioUnitAddress, byte[] Address, UInt32 DataBlockSize)
		{
			// Uses 2500 as the per-chunk wait passed to SendAndWaitForReceive.
			ReadDataBlock(VarioUnitAddress, Address, DataBlockSize, 2500);
		}

		public void ReadDataBlock(byte VarioUnitAddress, byte[] Address, UInt32 DataBlockSize, int PartWaitTime)
		{
			UInt64 Readadr = 0;

			if (Address != null)
			{
				// The buffer is allocated before the length check, so even the rejected case below
				// leaves a fresh zeroed array in ReadDataBlockValues.
				_readDataBlock = new byte[DataBlockSize];
			
				// More than 8 address bytes cannot be packed into the UInt64 start address.
				if (Address.Length >8)
				{
					StatusChangedEventArgs ev = new StatusChangedEventArgs(VabusErrorCode.ERROR_DEVICE_STATUS);
					OnReadDataBlockResultEvent(ev);
					return;
				}
				// Packs the address big-endian, so {0x01, 0x00, 0x20} gives 0x010020.
				for (int i = 0;i < Address.Length ;i++)
				{
					Readadr <<= 8;
					Readadr += Address[i];
				}
				
				ProgressVChangedEventArgs progr_ev = new ProgressVChangedEventArgs(0,0);

				SendAndReceiveReturn ret = new SendAndReceiveReturn();
				byte[] locReadadr = new byte[8];

				byte[] locTelegram = new byte[3 + Address.Length];
				
				UInt32 readblkpos = 0;
				
				// Splits the size into full 16-byte chunks and a remainder: 40 gives Div 2 and Mod
				// 8, so chunks of 16, 16 and 8 bytes. Sizes of 1,048,576 or more make Div exceed a
				// ushort, and Convert.ToUInt16 throws OverflowException.
				ushort DatablocksizeMod 	= Convert.ToUInt16(DataBlockSize % 16);				
				ushort DatablocksizeDiv 	= Convert.ToUInt16((DataBlockSize - DatablocksizeMod) / 16);
				byte   updatemaxwaittime;
				// _maxWaitTime is held at 3 during the loop and restored after it.
				updatemaxwaittime 	= _maxWaitTime;
				_maxWaitTime = 3;
				// Replies are taken from SendAndWaitForReceive's return value while this is off.
				// It is set back to true at the end, not to its earlier value.
				vabusAL1.UseEventMode = false;
				ushort blockStatus = (ushort)VabusStatus.NO_ERROR;
				// A size of 0 runs no iteration and reports NO_ERROR with an empty buffer.
				for (UInt64 locReadadrCounter = Readadr; locReadadrCounter < Readadr + DataBlockSize;locReadadrCounter += 16)
				{
					UInt64 localReadadr = locReadadrCounter;

					// Splits the current chunk address into 8 big-endian bytes.
					for (int i = 7; i >= 0 ;i--)
					{ 
						locReadadr[i] = (byte)(localReadadr & 0xff); 
						localReadadr >>= 8;
					}
					byte[] subReadAdr = new byte[8];
					Array.Copy(locReadadr, subReadAdr, 8); 

					// Drops leading zero bytes, at most five, so at least 3 address bytes stay.
					// 0x1230 becomes 00 12 30, and 0x01000000 becomes 01 00 00 00, because the
					// loop stops at the first nonzero byte by setting k past the end.
					for (int k= 0; k < (locReadadr.Length -3);k++)
					{
						if  (locReadadr[k] == 0x00)
						{
							subReadAdr = new byte[locReadadr.Length - k-1];
							Array.Copy(locReadadr, k+1, subReadAdr, 0, locReadadr.Length-k-1);
						}
						else
						{
							k = locReadadr .Length ; 
						}
					}  
					
					// The telegram is sized for the trimmed address, which has at least 3 bytes.
					locTelegram = new byte[3 + subReadAdr.Length];
					locTelegram[0] = VarioUnitAddress;		 
					locTelegram[1] = (byte)ProtocolFunctions.ReadData;
					locTelegram[2] = (byte)ProtocolFunctions.pcaddress;
					
					Array.Copy(subReadAdr, 0, locTelegram, 3, subReadAdr.Length ); 

					// Blocks until this chunk's reply arrives or PartWaitTime runs out.
					ret = vabusAL1.SendAndWaitForReceive(locTelegram, PartWaitTime );
				
					// A timed-out chunk is not sent again: its part of the block stays zero, the
					// later chunks keep their places and the result is PartReadError.
					if(ret.ReceiveStatus != (ushort)VabusStatus.ERROR_WAIT_FOR_RECEIVE) 
					{

						progr_ev.Position = (ushort)(locReadadrCounter - Readadr);
						// Percent is 100 − remaining / (size + 16) * 100, rounded by
						// Convert.ToByte. For 40 bytes from address 0 the steps are 29, 57 and 86,
						// so this event never reaches 100.
						progr_ev.Percent  = Convert.ToByte(100 - (((double)Readadr + (double)DataBlockSize - locReadadrCounter) / (DataBlockSize + 16 )) *100);
						OnReadDataBlockProgressEvent(progr_ev);
						
						if(readblkpos < DatablocksizeDiv) 
						{
							// Reply data starts after three bytes, the same count as the request
							// header. A reply shorter than 19 bytes makes Array.Copy throw
							// ArgumentException.
							Array.Copy(ret.ReceiveTelebytes , 3 ,  _readDataBlock , readblkpos*16, 16);
						}
						else
						{
							// Only the last chunk of a size that is not a multiple of 16 reaches
							// here. When Mod is 0, readblkpos stays below Div for every chunk.
							Array.Copy(ret.ReceiveTelebytes , 3 ,  _readDataBlock , readblkpos*16  , DatablocksizeMod );
						}
					}
					else
					{
						blockStatus = (ushort)VabusReadDataBlockReturnValues.PartReadError;
					}
					readblkpos++;
				}
				_maxWaitTime = updatemaxwaittime;
				vabusAL1.UseEventMode = true;
				StatusChangedEventArgs e = new StatusChangedEventArgs(blockStatus);
				OnReadDataBlockResultEvent(e);
			}
			else
			{
				StatusChangedEventArgs e = new StatusChangedEventArgs(VabusErrorCode.ERROR_INPUT_PARAMETER);
				OnReadDataBlockResultEvent(e);
			}
		}
				
		//Write a value at an address from a PV-station
		public void WriteData(byte VarioUnitAddress, byte[] Address, byte[] DataToWrite)
		{
			// Unlike ReadData, the address bytes are copied exactly as given, with no padding.
			// Address {00,10,00} and data {AA,BB} give [unit, WriteData, sender, 00, 10, 00, 02,
			// AA, BB].
			if((Address != null) && (DataToWrite != null)) 
			{
				byte[] LocTelegram = new byte[3 + Address.Length + 1 + DataToWrite.Length]; // need +1
				LocTelegram[0] = VarioUnitAddress;
                LocTelegram[1] = (byte)ProtocolFunctions.WriteData;
				LocTelegram[2] = (byte)ProtocolFunctions.pcaddress;

				for(int i = 0; i < Address.Length;i++) 
				{
					LocTelegram[3+i] = Address[i];
				}
                
				// More than 255 data bytes make Convert.ToByte throw OverflowException.
				LocTelegram[3 + Address.Length] = Convert.ToByte(DataToWrite.Length);	// write no of bytes to lastposition from ByteAddr	!!!
				
				for(int j = 0; j < DataToWrite.Length;j++) 
				{
					LocTelegram[3 + Address.Length + 1 + j] = DataToWrite[j];
				}	

                // Empty data sends nothing and reports ERROR_NO_ERROR.
                if(DataToWrite.Length != 0) 
				{
					// Stored before sending so the 0x1D handler can compare the echoed count with
					// it.
					countOfMemBytesToWrite = Convert.ToUInt16(DataToWrite.Length);
					SendTelegramReturn ret = new SendTelegramReturn();				
					ret = vabusAL1.SendTelegram(LocTelegram);
					// The handler only treats a 0x1D reply as a write result while this flag is
					// set and waitForDeleteMemReply is clear.
					waitForWriteDataReply = true;
					
					if((ret.Status != (ushort)SendTelegramReturnValues.SENDING_TELEGRAM_OK) && (ret.Status != (ushort)SendTelegramReturnValues.SENDING_TELEGRAM_NOT_VERIFIED))
					{
						waitForWriteDataReply = false;
						StatusChangedEventArgs e = new StatusChangedEventArgs(VabusErrorCode.ERROR_SEND_TELEGRAM);
						OnWriteDataResultEvent(e);
						return;
					}
					else
					{

						// Waits up to _maxWaitTime * 100 polls of 10 ms, about 1 s with the
						// default. On success this method raises nothing itself; the handler has
						// already raised WriteDataResultEvent.
						int tmppause = _maxWaitTime * 100;

						telegramReceived = false;

						while((waitForWriteDataReply ) && (tmppause > 0))
						{
							Thread.Sleep(10);
							tmppause--;
						}
						// A flag still set means no reply came in time. The result is code 61441,
						// the same timeout code used by DeleteMemory and DoSystemCheck.
						if (waitForWriteDataReply)
						{
							waitForWriteDataReply = false;
							StatusChangedEventArgs e = new StatusChangedEventArgs(61441);
							OnWriteDataResultEvent(e);
							return;
						}
					
					}
				}
				else
				{
					StatusChangedEventArgs e = new StatusChangedEventArgs(VabusErrorCode.ERROR_NO_ERROR);
					OnWriteDataResultEvent(e);
					return;
				}
				
			}
			else
			{
				StatusChangedEventArgs e = new StatusChangedEventArgs(VabusErrorCode.ERROR_INPUT_PARAMETER);
				OnWriteDataResultEvent(e);
			}
		}
		
		//Write data to station in block mode
		public void WriteDataBlock(byte VarioUnitAddress, byte[] Address, byte[] DataToWrite)
		{
			// Defaults are a per-chunk wait of 2500 and Options 0, so the echoed length is
			// checked.
			WriteDataBlock(VarioUnitAddress, Address, DataToWrite, 2500 , 0);
		}
		//Write data to station in block mode
		public void WriteDataBlock(byte VarioUnitAddress, byte[] Address, byte[] DataToWrite, int PartWaitTime)
		{
			WriteDataBlock(VarioUnitAddress, Address, DataToWrite, PartWaitTime, 0);
		}
		public void WriteDataBlock(byte VarioUnitAddress, byte[] Address, byte[] DataToWrite, int PartWaitTime, byte Options)
		{
			if((Address != null) && (DataToWrite != null)) 
			{
				UInt64 DatablocksizeTotal	= (UInt64)DataToWrite.Length;
				UInt64 DatablocksizeStart	= 0;								// startadr for block transmit
				byte[] BufWriteadr 			= new byte[8];						// byte to send for write adr
				byte[] Writeadr 			= new byte[16];						// hex array for send
				byte Retry					= 0;								// retry value
				bool Useeventmode;												// accept reply without length check
				bool Savedeventmode			= vabusAL1.UseEventMode;			// save tl internal event mode
					
				// Bit 0 of Options makes any reply accepted without comparing its echoed length;
				// the other bits are ignored.
				if((Options & 1) == 1) 											// write flag set
				{
					Useeventmode = true;
				}
				else
				{
					Useeventmode = false;
				}


				if (Address.Length >8)
				{
					StatusChangedEventArgs ev = new StatusChangedEventArgs(VabusErrorCode.ERROR_DEVICE_STATUS);
					OnWriteDataBlockResultEvent(ev);
					return;
				}

				// Chunk addresses keep the caller's address width, unlike ReadDataBlock, which
				// trims leading zero bytes.
				BufWriteadr = new byte[Address.Length];

				// Packs the address big-endian into the start address, e.g. {0x00, 0x10} gives
				// 0x10.
				for (int i = 0;i < Address.Length ;i++)
				{
					DatablocksizeStart <<= 8;
					DatablocksizeStart += Address[i];

				}
                
				
				vabusAL1.UseEventMode = false;

				// Empty data runs no iteration and reports NO_ERROR.
				for (UInt64 i = DatablocksizeStart; i < DatablocksizeStart+DatablocksizeTotal; i += 16)
				{ 
					for (int j = 0; j < Address.Length ;j++)
					{ 
						// Writes i back at the caller's width. With Address {0x00, 0x10} the
						// second chunk goes to {0x00, 0x20}. Bits above that width are dropped by
						// the byte cast.
						BufWriteadr[j] = (byte)(i >> ((Address.Length - 1 - j ) * 8));
					}
	
					// For 40 bytes the chunks are 16, 16 and 8; only the last one is shorter.
					if((i+16) > (DatablocksizeStart+DatablocksizeTotal) )			// send bytes as 16 bytes or rest
					{

						Writeadr = new byte[DatablocksizeStart + DatablocksizeTotal - i];
					}
					else
					{
						Writeadr = new byte[16];
					}	
		
					for (int j = 0; j < Writeadr.Length;j++)// fill databuffer 16byte or bytes left
					{
						// Takes data from offset i − start, so each chunk carries the bytes that
						// belong at its address.
						Writeadr[j]  = DataToWrite[(ulong)((long)(i - DatablocksizeStart) + j)];
					}

					byte[] LocTelegram = new byte[3 + BufWriteadr.Length + 1 + Writeadr.Length]; // need +1 for datalength
						   LocTelegram[0] = VarioUnitAddress;
						   LocTelegram[1] = (byte)ProtocolFunctions.WriteData ;
						   LocTelegram[2] = (byte)ProtocolFunctions.pcaddress;

						   Array.Copy(BufWriteadr, 0, LocTelegram, 3, BufWriteadr.Length ); 
						   LocTelegram[3 + BufWriteadr.Length] = (byte)(Writeadr.Length);	// write no of bytes to lastposition from ByteAddr	!!!
						   Array.Copy(Writeadr, 0, LocTelegram, 3 + BufWriteadr.Length + 1, Writeadr.Length );
						   
					SendAndReceiveReturn ret = vabusAL1.SendAndWaitForReceive(LocTelegram, PartWaitTime); 
						   
					// Both statuses must equal SENDING_TELEGRAM_OK. NOT_VERIFIED, accepted by the
					// single-telegram methods, counts as a failure here.
					if((ret.SendStatus == (ushort)SendTelegramReturnValues.SENDING_TELEGRAM_OK) && (ret.ReceiveStatus == (ushort)SendTelegramReturnValues.SENDING_TELEGRAM_OK)) 
					{
						// The first byte after the reply header is compared with the number of
						// bytes just sent.
						if((ret.ReceiveTelebytes[3] == Writeadr.Length) || (Useeventmode == true)	)
						{
							ProgressVChangedEventArgs progr_ev = new ProgressVChangedEventArgs(0,0);
							progr_ev.Position = (ushort)i - (ushort)DatablocksizeStart;
							// Same formula as in ReadDataBlock: 40 bytes from address 0 give 29,
							// 57 and 86.
							progr_ev.Percent  = Convert.ToByte(100 - (((double)DatablocksizeStart + (double)DataToWrite.Length - i) / (DataToWrite.Length + 16d)) *100);
							OnWriteDataBlockProgressEvent(progr_ev);	
							// Resetting here makes the retry limit count per chunk, not per block.
							Retry = 0;
						}
						else
						{
							if(Retry >= _maxRetryValue) 
							{
								vabusAL1.UseEventMode = Savedeventmode;				// restore tl internal event mode
								StatusChangedEventArgs ev = new StatusChangedEventArgs(VabusErrorCode.ERROR_CRC_DATA_BLOCK);
								OnWriteDataBlockResultEvent(ev);		
								return;			
							}
							Retry++;
							// Together with the loop's += 16 this resends the same chunk. At i = 0
							// the subtraction wraps in unchecked UInt64 arithmetic, and the += 16
							// wraps back to 0.
							i -=16;												// repeat write
						}
					}
					else
					{
						// Transport failures and length mismatches share the same Retry counter
						// and end with the same ERROR_CRC_DATA_BLOCK code.
						if(Retry >= _maxRetryValue) 
						{
							vabusAL1.UseEventMode = Savedeventmode;					// restore tl internal event mode
							StatusChangedEventArgs ev = new StatusChangedEventArgs(VabusErrorCode.ERROR_CRC_DATA_BLOCK);
							OnWriteDataBlockResultEvent(ev);		
							return;			
						}
						Retry++;
						i -=16;													// repeat write
					}
				}
				if(vabusAL1.UseEventMode != Savedeventmode) 
				{
					vabusAL1.UseEventMode = Savedeventmode;						// restore tl internal event mode
				}
				StatusChangedEventArgs e = new StatusChangedEventArgs((ushort)VabusStatus.NO_ERROR);
				OnWriteDataBlockResultEvent(e);													
			}
			else
			{
				StatusChangedEventArgs e = new StatusChangedEventArgs(VabusErrorCode.ERROR_INPUT_PARAMETER);
				OnWriteDataBlockResultEvent(e);
			}
		}

		//Delete Memory Bausteing / Paramsatz(ein oder alle) i.e. Clear PV1 & PV2 
		public void DeleteMemory(byte VarioUnitAddress, byte[] MemorySectors)
		{
			// Seven bytes: the header with function 0x05 and sender 0xF0, then four sector slots.
			byte[] LocTelegram = new byte[7];

			LocTelegram[1] = 0x05;
			LocTelegram[2] = 0xF0;
			// PC Adresse

			LocTelegram[0] = VarioUnitAddress;
			countOfMemBlocksToDelete = 0;//reset counter
			if (MemorySectors != null )
			{
				// Only the first four sectors are used. Empty slots get 0xFF, so {0x01} sends 01
				// FF FF FF with a count of 1.
				for(int i = 0; i <4 ;i++) 
				{
					if (MemorySectors.Length <= i ) //nix angegeben
					{
						LocTelegram[3+i] = 0xFF;
					}
					else
					{
						LocTelegram[3+i] = MemorySectors[i];
						countOfMemBlocksToDelete++;
					}
				}
			}
			else
			{
				// Null sectors send nothing and report ERROR_NO_ERROR.
				StatusChangedEventArgs e = new StatusChangedEventArgs(VabusErrorCode.ERROR_NO_ERROR);
				OnDeleteMemoryResultEvent(e);
				return;
			}
			SendTelegramReturn ret = new SendTelegramReturn();
			ret = vabusAL1.SendTelegram(LocTelegram);

			if((ret.Status != (ushort)SendTelegramReturnValues.SENDING_TELEGRAM_OK) && (ret.Status != (ushort)SendTelegramReturnValues.SENDING_TELEGRAM_NOT_VERIFIED))
			{
				waitForDeleteMemReply = false;
				StatusChangedEventArgs e = new StatusChangedEventArgs(VabusErrorCode.ERROR_SEND_TELEGRAM);
				OnDeleteMemoryResultEvent(e);
			}
			else
			{
				
				// The flag is raised only after a successful send. While it is set,
				// vabusAL1_ReceiveTelegramme routes 0x1D replies to this call before WriteData.
				waitForDeleteMemReply = true;

				int tmppause = _maxWaitTime * 100;

				telegramReceived = false;

				// Waits until the 0x1D handler has reported the result and cleared
				// waitForDeleteMemReply, or the time is up.
				while((waitForDeleteMemReply) && (tmppause > 0))
				{
					Thread.Sleep(10);
					tmppause--;
				}
				// A flag still set after the wait means the handler never answered, and code 61441
				// is reported.
				if (waitForDeleteMemReply)
				{
					waitForDeleteMemReply = false;
					StatusChangedEventArgs e = new StatusChangedEventArgs(61441);
					OnDeleteMemoryResultEvent(e);
				}
			}
		}

		//System Check
		public void DoSystemCheck(byte VarioUnitAddress, byte SystemCheckType)
		{

			// Function 0x06 with the check type as the fourth byte. Here the wait flag is raised
			// before sending, so a reply that arrives during SendTelegram is still matched.
			byte[] LocTelegram = new byte[] {VarioUnitAddress,0x06,0xF0,SystemCheckType};
							
			SendTelegramReturn ret = new SendTelegramReturn();		   
			waitForSystemCheckReply = true;						  
			ret = vabusAL1.SendTelegram(LocTelegram);
			
			if ((ret.Status != (ushort)SendTelegramReturnValues.SENDING_TELEGRAM_OK) && (ret.Status != (ushort)SendTelegramReturnValues.SENDING_TELEGRAM_NOT_VERIFIED))
			{
				waitForSystemCheckReply = false;
				StatusChangedEventArgs e = new StatusChangedEventArgs(VabusErrorCode.ERROR_SEND_TELEGRAM);
				OnSystemCheckResultEvent(e);
			
			}
			else
			{
				
				int timeout = _maxWaitTime * 100;
				telegramReceived = false;
				// Ends early once the DoSystemCheckResponse case clears the flag; that case also
				// raises the success event.
				while((waitForSystemCheckReply ) && (timeout > 0))
				{
					timeout--;
					Thread.Sleep(10);
				}
				if (waitForSystemCheckReply)
				{
					waitForSystemCheckReply = false;
					StatusChangedEventArgs e = new StatusChangedEventArgs(61441);
					OnSystemCheckResultEvent(e);
				}
			}
		}		
		
		//Starten des Hardware Konfig Modus
		public bool StartConfigurationMode(byte VarioUnitAddress)
		{
			// Function 0x07. Success means only that the telegram was sent; no reply is awaited.
			byte[] LocTelegram = new byte[3];

			LocTelegram[0] = VarioUnitAddress;
			LocTelegram[1] = 0x07;
			LocTelegram[2] = 0xF0;

			SendTelegramReturn ret = new SendTelegramReturn();				
			ret = vabusAL1.SendTelegram(LocTelegram);

			if((ret.Status != (ushort)SendTelegramReturnValues.SENDING_TELEGRAM_OK) && (ret.Status != (ushort)SendTelegramReturnValues.SENDING_TELEGRAM_NOT_VERIFIED))
			{
				return false;
			}
			return true;
		}
		
		//Beenden des Hardware Konfig Modus	
		public bool StopConfigurationMode(byte VarioUnitAddress)
		{
			// Function 0x08, with the same send-only success rule as StartConfigurationMode.
			byte[] LocTelegram = new byte[3];

			LocTelegram[0] = VarioUnitAddress;
			LocTelegram[1] = 0x08;
			LocTelegram[2] = 0xF0;

			SendTelegramReturn ret = new SendTelegramReturn();				
			ret = vabusAL1.SendTelegram(LocTelegram);

			if((ret.Status != (ushort)SendTelegramReturnValues.SENDING_TELEGRAM_OK) && (ret.Status != (ushort)SendTelegramReturnValues.SENDING_TELEGRAM_NOT_VERIFIED))
			{
				return false;
			}
			return true;
		}
		
		//Aktivierung der Geräte-Konfiguration
		public void ActivateDeliveryConfiguration(byte VarioUnitAddress)
		{
			// Blocks the calling thread for 5000 ms and then raises the result event. An exception
			// from the sleep is shown in a message box, and the event still fires.
			StatusChangedEventArgs e =  new StatusChangedEventArgs((ushort)VabusErrorCode.ERROR_NO_ERROR);
			try
			{
				Thread.Sleep(5000);
			}
			catch(Exception ex)
			{
				MessageBox.Show(this, "Exception ThreadSleep " + ex.Message);
			}
			OnActivateDeliveryConfigurationResultEvent(e);
		}
		
		//Starten / Beenden des Transparent Mode
		public bool ActivateTransparentMode(byte VarioUnitAddress, bool StartStop)
		{
			// Function 0x2E, whose fourth byte is 1 to start and 0 to stop; only the send status
			// is returned.
			byte[] LocTelegram = new byte[4];
			LocTelegram[1] = 0x2E;
			LocTelegram[2] = 0xF0;
			LocTelegram[0] = VarioUnitAddress;

			if(StartStop) 
			{
				LocTelegram[3] = 0x01;			// activate transparent mode
			}
			else
			{
				LocTelegram[3] = 0x00;			// deactivate transparent mode
			}
			
			SendTelegramReturn ret = new SendTelegramReturn();				
			ret = vabusAL1.SendTelegram(LocTelegram);

			if((ret.Status != (ushort)SendTelegramReturnValues.SENDING_TELEGRAM_OK) && (ret.Status != (ushort)SendTelegramReturnValues.SENDING_TELEGRAM_NOT_VERIFIED))
			{
				return false;
			}
			return true;
		}
		
		#endregion


		#region EVENTS
		#region StatusOfAddressResult
		/// <summary>
		/// Each raiser below calls its handlers synchronously. For reply results, that happens
		/// inside vabusAL1_ReceiveTelegramme.
		/// </summary>
		public event StatusChangedEventHandler StatusOfAddressResultEvent;

		protected void OnStatusOfAddressResultEvent(StatusChangedEventArgs e) 
		{
			if(this.StatusOfAddressResultEvent != null)this.StatusOfAddressResultEvent(this, e);	
		}
		#endregion

		#region Read Data Block
		public event StatusChangedEventHandler ReadDataBlockResultEvent;

		protected void OnReadDataBlockResultEvent(StatusChangedEventArgs e) 
		{
			if(this.ReadDataBlockResultEvent != null)this.ReadDataBlockResultEvent(this, e);		
		}
		#endregion
		#region Write Data Block
		public event StatusChangedEventHandler WriteDataBlockResultEvent;
		protected void OnWriteDataBlockResultEvent(StatusChangedEventArgs e) 
		{	
			if(this.WriteDataBlockResultEvent != null)this.WriteDataBlockResultEvent(this, e);				
		}
		#endregion
		#region Read Data
		public event StatusChangedEventHandler ReadDataResultEvent;

		protected void OnReadDataResultEvent(StatusChangedEventArgs e) 
		{
			if(this.ReadDataResultEvent != null)this.ReadDataResultEvent(this, e);		
		}
		#endregion

		#region Write Data
		public event StatusChangedEventHandler WriteDataResultEvent;
		protected void OnWriteDataResultEvent(StatusChangedEventArgs e) 
		{	
			if(this.WriteDataResultEvent != null)this.WriteDataResultEvent(this, e);				
		}
		#endregion
		
		#region Delete Memory Result
		public event StatusChangedEventHandler DeleteMemoryResultEvent;
		protected void OnDeleteMemoryResultEvent(StatusChangedEventArgs e) 
		{
			if(this.DeleteMemoryResultEvent != null)this.DeleteMemoryResultEvent(this, e);	
		}
		#endregion

		#region System Check Result
		public event StatusChangedEventHandler SystemCheckResultEvent;
		protected void OnSystemCheckResultEvent(StatusChangedEventArgs e) 
		{
			if(this.SystemCheckResultEvent != null)this.SystemCheckResultEvent(this, e);	
		}
		#endregion

		#region ACTIVATE Delivery Configuration  Result
		public event StatusChangedEventHandler ActivateDeliveryConfigurationResultEvent;
		protected void OnActivateDeliveryConfigurationResultEvent(StatusChangedEventArgs e) 
		{
			if(this.ActivateDeliveryConfigurationResultEvent != null)this.ActivateDeliveryConfigurationResultEvent(this, e);	
		}
		#endregion

		#region ProgressState Broadcast Event

		public event ProgressChangedEventHandler StatusOfBroadcastProgressEvent;
		protected void OnStatusOfBroadcastProgressEvent(ProgressVChangedEventArgs e) 
		{
			if(this.StatusOfBroadcastProgressEvent != null)this.StatusOfBroadcastProgressEvent(this, e);	
		}
		#endregion
		#region ProgressState Readdatablock Event

		public event ProgressChangedEventHandler ReadDataBlockProgressEvent;
		protected void OnReadDataBlockProgressEvent(ProgressVChangedEventArgs e) 
		{
			if(this.ReadDataBlockProgressEvent != null)this.ReadDataBlockProgressEvent(this, e);	
		}
		#endregion
		#region ProgressState Writedatablock Event

		public event ProgressChangedEventHandler WriteDataBlockProgressEvent;
		protected void OnWriteDataBlockProgressEvent(ProgressVChangedEventArgs e) 
		{
			if(this.WriteDataBlockProgressEvent != null)this.WriteDataBlockProgressEvent(this, e);	
		}
		#endregion

		#region StdEvent
		public event EventHandler StdEvent;

		protected void OnStdEvent(EventArgs e) 
		{
			if(this.StdEvent != null)this.StdEvent(this, e);	
		}
		#endregion


		#endregion

		#region EVENTS implementations

		
		#region WriteDataResultFOr
		private void WriteDataResultForBlockEvent(Object sender, StatusChangedEventArgs e)
		{
			writeBlockPartEvent = (ushort)e.Result;
		}
		#endregion	
		#region ReadDataResultFor
		private void ReadDataResultForBlockEvent(Object sender, StatusChangedEventArgs e)
		{
			readBlockPartEvent = (ushort)e.Result;
		}
		#endregion	

	
		#region receiveTelegramme
		/// <summary>
		/// Dispatches event-mode replies by function byte. Functions not listed are ignored.
		/// </summary>
		private void vabusAL1_ReceiveTelegramme(object sender, ReceiveTelegrammeEventArgs e)
		{
			StringBuilder tmpString = new StringBuilder();

			switch(e.Function)
			{
					
				case (byte)ProtocolFunctions.ReadDeviceDescriptorResponse:
					tmpString = new StringBuilder();
					// Formats each descriptor reply as hex text: source 0x12 with info {0x01,
					// 0xA0} becomes "ADR:12 INFO:01 A0 ", with a trailing space.
					tmpString.Append(String.Format("ADR:{0:X2} INFO:", e.Source));

					for(int i = 0; i <= e.Info.Length - 1; i++) 
					{
						tmpString.Append(String.Format("{0:X2} ", e.Info[i]));
					}
					myCol.Add(tmpString.ToString());					
					break;
  
				// Replies to both DeleteMemory and WriteData carry this function. A pending delete
				// takes precedence, and a reply with neither flag set is dropped.
				case 0x1D:
					if(waitForDeleteMemReply == true)
					{
                        telegramReceived = true;
                        if(e.Info[0] == countOfMemBlocksToDelete) 
						{
							StatusChangedEventArgs ev = new StatusChangedEventArgs(VabusErrorCode.ERROR_NO_ERROR);
							OnDeleteMemoryResultEvent(ev);	
						}
						else
						{
							// A count mismatch packs the echoed count into the high byte and the
							// requested count into the low byte. An echo of 2 for 3 requested
							// sectors gives 0x0203, which is 515.
							ushort delBlockError = Convert.ToUInt16(e.Info[0] << 8) ;
							delBlockError = (ushort)(delBlockError + countOfMemBlocksToDelete);
							StatusChangedEventArgs ev = new StatusChangedEventArgs(delBlockError);						
							OnDeleteMemoryResultEvent(ev);

						}
						// Clearing the flag ends DeleteMemory's polling loop; the event has
						// already been raised above.
						waitForDeleteMemReply  = false;
					}
					else if (waitForWriteDataReply)
					{
						telegramReceived = true;
						// The flag is cleared before the event is raised, so WriteData's loop
						// stops without reporting a timeout.
						waitForWriteDataReply = false;
						if (e.Info[0] == countOfMemBytesToWrite)
						{
							StatusChangedEventArgs ev = new StatusChangedEventArgs(VabusErrorCode.ERROR_NO_ERROR);
							OnWriteDataResultEvent(ev);
						}
						else
						{
							StatusChangedEventArgs ev = new StatusChangedEventArgs(61445);
							OnWriteDataResultEvent(ev);
						}
					}
					break;

				case (byte)ProtocolFunctions.ReadDataResponse:
					telegramReceived = true;
					// Only a 16-byte payload is accepted. Any other length reports 61445 and
					// leaves _readData unchanged.
					if (e.Info.Length == 16)
					{
						_readData = new byte[e.Info.Length];
						_readData = (byte[])e.Info.Clone();
                        StatusChangedEventArgs ev = new StatusChangedEventArgs((ushort)VabusStatus.NO_ERROR);
						OnReadDataResultEvent(ev);
					}
					else
					{
					StatusChangedEventArgs ev = new StatusChangedEventArgs(61445);
					OnReadDataResultEvent(ev);
					}
					break;

				// Accepted whether or not DoSystemCheck is waiting; the payload is copied byte by
				// byte into a new array.
				case (byte)ProtocolFunctions.DoSystemCheckResponse:
					telegramReceived = true;
					waitForSystemCheckReply = false;
					_systemCheckStatus = new byte[e.Info.Length];
					for (int i=0; i<e.Info.Length;i++)
					{
						_systemCheckStatus[i] = e.Info[i];
					}
					StatusChangedEventArgs ev1 = new StatusChangedEventArgs((ushort)VabusStatus.NO_ERROR);
					OnSystemCheckResultEvent(ev1);
					break;

				default:
					break;
			}

		}
		#endregion	


		#endregion

		//for internal usage, write subroutine to interface
		public SendAndReceiveReturn TransmitDataAndWaitForReceive(byte Address, byte Funktion, byte MyAddress, byte[] Information, int DurationTicks)
		{ 
			// The caller supplies all three header bytes, so the sender byte can differ from 0xF0.
			// UseEventMode is left as it is. A null Information throws before anything is sent.
			byte[] Data = new byte[3 + Information.Length];
			SendAndReceiveReturn ret = new SendAndReceiveReturn();
			Data[0] = Address;
			Data[1] = Funktion;
			Data[2] = MyAddress;
			Array.Copy(Information, 0, Data, 3, Information.Length);
			ret = vabusAL1.SendAndWaitForReceive(Data, DurationTicks);
			return ret;
		}
    }
}
