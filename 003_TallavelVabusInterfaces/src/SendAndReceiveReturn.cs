/*
 * Collects the outcome of one send-then-wait exchange: the send half (numeric status,
 * SendTeleStatus, time) and the receive half (numeric status, ReceiveTeleStatus, time, bytes,
 * text), all settable after the empty constructor.
 */
using System;


namespace Tallavel.Vabus.Interfaces
{
    public class SendAndReceiveReturn
    {
        /// <summary>
        /// Both numeric statuses start at 61441, which is 0xF001, and the enum statuses start at
        /// UndefinedError and TelegramNothingReceived.
        /// </summary>
        private ushort _sendStatus = 61441;
        /// <summary>
        /// The DateTime fields stay DateTime.MinValue until set.
        /// </summary>
        DateTime _sendDTTele;
        /// <summary>
        /// Starts as a 256-byte zero-filled array rather than null, so Length is 256 whatever the
        /// telegram length until a setter replaces it.
        /// </summary>
        private byte[] _recTelebytes = new byte[256];
        private ushort _recStatus = 61441;
        DateTime _recDTTele;
        ReceiveTelegramStatusEventValues _recTeleStatus = ReceiveTelegramStatusEventValues.TelegramNothingReceived;
        SendTelegramStatusValues _sndTeleStatus = SendTelegramStatusValues.UndefinedError;
        string _recTeleString;

        public SendAndReceiveReturn() //Definition des Provider-Konstruktors
        {
        }

        public ushort SendStatus
        {
            get { return _sendStatus; }
            set { _sendStatus = value; }
        }

        public DateTime SendTimeAndDateInfo
        {
            get { return _sendDTTele; }
            set { _sendDTTele = value; }
        }


        public ushort ReceiveStatus
        {
            get { return _recStatus; }
            set { _recStatus = value; }
        }
        
        public ReceiveTelegramStatusEventValues ReceiveTeleStatus
        {
            get { return _recTeleStatus; }
            set { _recTeleStatus = value; }
        }


        public SendTelegramStatusValues SendTeleStatus
        {
            get { return _sndTeleStatus; }
            set { _sndTeleStatus = value; }
        }

        public DateTime ReceiveTimeAndDateInfo
        {
            get { return _recDTTele; }
            set { _recDTTele = value; }
        }


        public byte[] ReceiveTelebytes
        {
            get { return _recTelebytes; }
            set { _recTelebytes = value; }
        }

        public string ReceiveTeleString
        {
            get { return _recTeleString; }
            set { _recTeleString = value; }
        }

    }
}
