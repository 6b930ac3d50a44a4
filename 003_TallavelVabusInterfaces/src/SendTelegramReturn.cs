/*
 * Holds one send result: numeric Status and SendTeleStatus both start at undefined error (61455 is
 * 0xF00F), plus a send time.
 */
using System;

namespace Tallavel.Vabus.Interfaces
{
    public class SendTelegramReturn
    {
        ushort _status = 61455;
        SendTelegramStatusValues _sndTeleStatus = SendTelegramStatusValues.UndefinedError;
        DateTime _DTTele;

        public SendTelegramReturn() //Definition des Provider-Konstruktors
        {
        }


        public int Status
        {
            get { return _status; }
            // The value is stored as ushort, so in an unchecked context -1 becomes 65535 and 65536
            // becomes 0.
            set { _status = (ushort)value; }
        }

        public SendTelegramStatusValues SendTeleStatus
        {
            get { return _sndTeleStatus; }
            set { _sndTeleStatus = value; }
        }

        public DateTime TimeAndDateInfo
        {
            get { return _DTTele; }
            set { _DTTele = value; }
        }
    }
}
