/*
 * Data holder that gathers in one object what a progress window shows: the progress value, header,
 * bar text and two info lines, the cancel command and whether cancelling is enabled, and an error
 * dialog's flag, texts, message type, buttons and exception. It has no logic: every property
 * stores and returns its field unchanged, and all text fields start empty rather than null.
 */
using System;
using ZalnoZo.ViewModel;
using System.Windows.Forms;


namespace ZalnoZo.Helpers.Datatypes
{
    public class CustomTransferModelFürProgessbarInfos
    {

        /// <summary>
        /// Starts as a new CommandViewModel, so QuitProgress is never null unless a caller assigns
        /// null.
        /// </summary>
        private CommandViewModel _QuitProgress = new CommandViewModel();


        public CommandViewModel QuitProgress
        {
            get { return _QuitProgress; }
            set
            {
                _QuitProgress = value;
            }
        }

        private double progress;

        /// <summary>
        /// No range is enforced; any double is stored as given, and the value starts at 0.
        /// </summary>
        public double Progress
        {
            get { return progress; }
            set { progress = value; }
        }


        private bool _showErrorWindowDialog = false;

        public bool ShowErrorWindowDialog
        {
            get { return _showErrorWindowDialog; }
            set { _showErrorWindowDialog = value; }
        }

        private Data.Globals.TypeMessageBox _MessageBoxType;

        public Data.Globals.TypeMessageBox MessageBoxType
        {
            get { return _MessageBoxType; }
            set { _MessageBoxType = value; }
        }

        private string _errorWindowDialogString = "";

        public string ErrorWindowDialogString
        {
            get { return _errorWindowDialogString; }
            set { _errorWindowDialogString = value; }
        }

        private string _errorWindowDialogStringUberschrift = "";

        public string ErrorWindowDialogStringUberschrift
        {
            get { return _errorWindowDialogStringUberschrift; }
            set { _errorWindowDialogStringUberschrift = value; }
        }

        /// <summary>
        /// Defaults to an empty CumstomEmptyException rather than null, so a reader can tell by the
        /// exception's type whether a real error was stored, without a null check.
        /// </summary>
        private Exception _transferException = new Helpers.Datatypes.CumstomEmptyException();

        /// <summary>
        /// Left at the enum default, which for System.Windows.Forms.MessageBoxButtons is OK.
        /// </summary>
        private MessageBoxButtons _MessageBoxButtons;

        public MessageBoxButtons MessageBoxButtons
        {
            get { return _MessageBoxButtons; }
            set { _MessageBoxButtons = value; }
        }


        public System.Exception TransferException
        {
            get { return _transferException; }
            set { _transferException = value; }
        }

        /// <summary>
        /// Gibt an ob der Progesswindow-Abbrechen-Menü-Eintrag enabled disabled werden soll;
        /// </summary>
        private bool _abbruchEnableDisable = false;

        public bool AbbruchEnableDisable
        {
            get { return _abbruchEnableDisable; }
            set { _abbruchEnableDisable = value; }
        }
        /// <summary>
        /// Text im Progressbar
        /// </summary>
        private string _text = "";

        public string BarText
        {
            get { return _text; }
            set { _text = value; }
        }

        /// <summary>
        /// Überschrift
        /// </summary>
        private string _Überschrift = "";

        public string Überschrift
        {
            get { return _Überschrift; }
            set { _Überschrift = value; }
        }

        /// <summary>
        /// Infozeile 1 im Progessbar
        /// </summary>
        private string _TextZeile1 = "";

        public string TextZeile1
        {
            get { return _TextZeile1; }
            set { _TextZeile1 = value; }
        }

        /// <summary>
        /// Infozeile 2 im Progessbar
        /// </summary>
        private string _TextZeile2 = "";

        public string TextZeile2
        {
            get { return _TextZeile2; }
            set { _TextZeile2 = value; }
        }

        public CustomTransferModelFürProgessbarInfos()
        { }

        /// <summary>
        /// Fills only the header, the two info lines and the bar text; the error, cancel and
        /// progress settings keep their defaults: no error dialog, cancelling disabled, progress 0.
        /// </summary>
        public CustomTransferModelFürProgessbarInfos(string überschrift, string textzeile1, string textzeile2, string bartext)
        {
            _Überschrift = überschrift;
            _text = bartext;
            _TextZeile1 = textzeile1;
            _TextZeile2 = textzeile2;
        }
    }

}
