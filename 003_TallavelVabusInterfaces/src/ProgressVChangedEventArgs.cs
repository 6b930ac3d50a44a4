/*
 * Carries one progress report: Percent as a byte and Position as an int, both set by the
 * constructor and writable later; nothing keeps Percent at or below 100.
 */
using System;

namespace Tallavel.Vabus.Interfaces
{
    public class ProgressVChangedEventArgs : EventArgs //Definition der ProgressVChanged Eventargument
    {
        byte _Percent;
        int _Position;

        public byte Percent
        {
            get { return _Percent; }
            set { _Percent = value; }
        }

        public int Position
        {
            get { return _Position; }
            set { _Position = value; }
        }

        public ProgressVChangedEventArgs(byte percent, int position)  //Definition des Provider-Konstruktors
        {
            Percent = percent;
            Position = position;
        }
    }
}
