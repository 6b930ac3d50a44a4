using System;

namespace Tallavel.Vabus.Interfaces
{
    /// <summary>
    /// Carries only an int result code, which the handler matches against the return value enums.
    /// </summary>
    public class StatusChangedEventArgs : EventArgs //Definition der StatusChanged Eventargument (aktuell nur StatusInfos-Result)
    {
        int _Result;

        public int Result
        {
            get { return _Result; }
            set { _Result = value; }
        }

        public StatusChangedEventArgs(int result)  //Definition des Provider-Konstruktors
        {
            Result = result;
        }
    }
}
