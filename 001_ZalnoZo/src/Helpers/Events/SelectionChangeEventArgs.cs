using System;
using ZalnoZo.ViewModel;

namespace ZalnoZo.Helpers.Events
{
    /// <summary>
    /// Diese Class übermittelt dem Listeners die Events vom WorkspaveViewModel
    /// </summary>
    public class SelectionChangeEventArgs : EventArgs
    {
        /// <summary>
        /// Kapselt das Event um es clientseitig zu verwenden
        /// </summary>
        private int EventInfo;

        /// <summary>
        /// Kapsulation des Events
        /// </summary>
        /// <param name="nummer"></param>
        public SelectionChangeEventArgs(int nummer)
        {
            // The number is stored unchanged; listeners read it back only through GetInfo, since
            // the field is private.
            this.EventInfo = nummer;   
        }

        public int GetInfo()
        {
            return this.EventInfo;
        }
    }
}
