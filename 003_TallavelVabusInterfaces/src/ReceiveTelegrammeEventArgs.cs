/*
 * Holds one received telegram for the ReceiveTelegramme event: the constructor sets function,
 * destination, source, info, numeric status and timestamp, while ReceiveTeleStatus and
 * ReceiveTeleString change only through their setters.
 */
using System;

namespace Tallavel.Vabus.Interfaces
{
    public class ReceiveTelegrammeEventArgs : EventArgs //Definition der Transmittereventargument
    {
        byte _function;
        byte _destination;
        byte _source;
        byte[] _info;
        int _status = 61441;
        DateTime _DTTele;

        /// <summary>
        /// The constructor does not derive this from its status argument, so even a status of 6
        /// leaves it at TelegramNothingReceived until a caller sets it.
        /// </summary>
        ReceiveTelegramStatusEventValues _recTeleStatus = ReceiveTelegramStatusEventValues.TelegramNothingReceived;

        string _recTeleString;

        public ReceiveTelegrammeEventArgs(byte function, byte destination, byte source, byte[] info, int status, DateTime DTTele)  //Definition des Provider-Konstruktors
        {
            Function = function;
            Destination = destination;
            Source = source;
            // Stores the caller's array reference, not a copy, so later changes to that array show
            // through Info.
            Info = info;
            Status = status;
            DateAndTimeInfo = DTTele;
        }

        public byte Function
        {
            get { return _function; }
            set { _function = value; }
        }

        public byte Destination
        {
            get { return _destination; }
            set { _destination = value; }
        }

        public byte Source
        {
            get { return _source; }
            set { _source = value; }
        }

        public byte[] Info
        {
            get { return _info; }
            set { _info = value; }
        }

        /// <summary>
        /// Status is an int while the status enum is ushort-based, so a cast such as
        /// (ReceiveTelegramStatusEventValues)6 gives Ok.
        /// </summary>
        public int Status
        {
            get { return _status; }
            set { _status = value; }
        }

        public DateTime DateAndTimeInfo
        {
            get { return _DTTele; }
            set { _DTTele = value; }
        }

        public ReceiveTelegramStatusEventValues ReceiveTeleStatus
        {
            get { return _recTeleStatus; }
            set { _recTeleStatus = value; }
        } 
        
        
        public string ReceiveTeleString
        {
            get { return _recTeleString; }
            set { _recTeleString = value; }
        }



    }
}
