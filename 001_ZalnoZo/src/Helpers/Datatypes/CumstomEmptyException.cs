/*
 * Exception subclass that keeps its text in CustomMessage next to a ThrowInfoMessage flag, and
 * also serves as an empty placeholder exception.
 */
using System;

namespace ZalnoZo.Helpers.Datatypes
{
    class CumstomEmptyException : Exception
    {
        private bool throwInfoMessage;

        public bool ThrowInfoMessage
        {
            get { return throwInfoMessage; }
            set { throwInfoMessage = value; }
        }

        private string customMessage = "";

        public string CustomMessage
        {
            get { return customMessage; }
            set { customMessage = value; }
        }

        /// <summary>
        /// The text goes only into CustomMessage and is never passed to the base class, so
        /// Exception.Message keeps its default.
        /// </summary>
        public CumstomEmptyException(string customM)
        {
            customMessage = customM;
        }

        public CumstomEmptyException()
        {

        }
    }
}
