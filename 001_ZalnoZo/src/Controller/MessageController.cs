/*
 * Shows information, warning, error and decision messages and a file-open dialog, and writes each
 * message to the log before showing it. Every box method checks the apartment state of the calling
 * thread: on an STA thread it creates one of the custom message boxes, optionally with a text
 * colour, and on any other thread it falls back to the standard Windows Forms MessageBox. Both
 * paths return a DialogResult, so callers handle them the same way. Errors are logged at the
 * Exception level and warnings at the warning level; info and decision messages use Info.
 */
using System;
using System.Windows.Forms;
using ZalnoZo.CustomControlls;
using ZalnoZo.Data;
using ZalnoZo.Helpers.Datatypes;
using ZalnoZo.Resources;

namespace ZalnoZo.Controller
{
    /// <summary>
    /// All members are static and keep no state of their own; they share only the LoggingHandler
    /// singleton.
    /// </summary>
    static public class MessageController
    {
        #region Message
        /// <summary>
        /// Logs first, then returns the button the user chose. Creating UI objects in WPF and
        /// Windows Forms needs an STA thread, which is why the custom box is only built there;
        /// thread-pool threads, such as those of a background worker, are MTA and get the plain
        /// MessageBox with the HLInfo caption.
        /// </summary>
        static public DialogResult InfoBoxasDialog(String nachrichten)
        {
            LoggingHandler.Instance.WriteToLog(new Log(nachrichten, Globals.TypeMessageBox.Info, true), Globals.LogLevel.Info);

            if(System.Threading.Thread.CurrentThread.GetApartmentState()==System.Threading.ApartmentState.STA)
            {
                CustomMessageBox myBox = new CustomMessageBox();
                return myBox.ShowDialog(nachrichten, Informessages.HLInfo, MessageBoxButtons.OK);
            }
            return System.Windows.Forms.MessageBox.Show(nachrichten, Informessages.HLInfo);

        }
        /// <summary>
        /// Same as InfoBoxasDialog, except that the custom box's button shows the ButtonContinue
        /// text; the fallback box keeps its standard OK button.
        /// </summary>
        static public DialogResult InfoBoxasDialogWithContinue(String nachrichten)
        {
            LoggingHandler.Instance.WriteToLog(new Log(nachrichten, Globals.TypeMessageBox.Info, true), Globals.LogLevel.Info);
            if (System.Threading.Thread.CurrentThread.GetApartmentState() == System.Threading.ApartmentState.STA)
            {
                CustomMessageBox myBox = new CustomMessageBox();
                myBox.ButtonContent = Resources.ViewUIStrings.ButtonContinue;
                return myBox.ShowDialog(nachrichten, Informessages.HLInfo, MessageBoxButtons.OK);
            }
            return System.Windows.Forms.MessageBox.Show(nachrichten, Informessages.HLInfo);

        }
        /// <summary>
        /// Colour overload: the colour goes to the custom box's constructor and is not used on the
        /// fallback path.
        /// </summary>
        static public DialogResult InfoBoxasDialog(String nachrichten,System.Windows.Media.Color textcolor)
        {
            LoggingHandler.Instance.WriteToLog(new Log(nachrichten, Globals.TypeMessageBox.Info, true), Globals.LogLevel.Info);
            if (System.Threading.Thread.CurrentThread.GetApartmentState() == System.Threading.ApartmentState.STA)
            {
                CustomMessageBox myBox = new CustomMessageBox(textcolor);
                return myBox.ShowDialog(nachrichten, Informessages.HLInfo, MessageBoxButtons.OK);
            }
            return System.Windows.Forms.MessageBox.Show(nachrichten, Informessages.HLInfo);
        }

        /// <summary>
        /// Unlike InfoBoxasDialog, calls the custom box's Show instead of ShowDialog; the return
        /// value is still handed back as a DialogResult.
        /// </summary>
        static public DialogResult InfoBox(String nachrichten)
        {
            LoggingHandler.Instance.WriteToLog(new Log(nachrichten, Globals.TypeMessageBox.Info, true), Globals.LogLevel.Info);
            if (System.Threading.Thread.CurrentThread.GetApartmentState() == System.Threading.ApartmentState.STA)
            {
                CustomMessageBox myBox = new CustomMessageBox();
                return myBox.Show(nachrichten, Informessages.HLInfo, MessageBoxButtons.OK);
            }

            return System.Windows.Forms.MessageBox.Show(nachrichten, Informessages.HLInfo);
        }
        static public DialogResult InfoBox(String nachrichten, System.Windows.Media.Color textColor)
        {
            LoggingHandler.Instance.WriteToLog(new Log(nachrichten, Globals.TypeMessageBox.Info, true), Globals.LogLevel.Info);
            if (System.Threading.Thread.CurrentThread.GetApartmentState() == System.Threading.ApartmentState.STA)
            {
                CustomMessageBox myBox = new CustomMessageBox(textColor);
                return myBox.Show(nachrichten, Informessages.HLInfo, MessageBoxButtons.OK);
            }
            return System.Windows.Forms.MessageBox.Show(nachrichten, Informessages.HLInfo);
        }

        /// <summary>
        /// Error variant with the HLError caption, logged at the Exception level.
        /// </summary>
        static public DialogResult ErrorBox(String nachrichten)
        {
            LoggingHandler.Instance.WriteToLog(new Log(nachrichten, Globals.TypeMessageBox.Error, true), Globals.LogLevel.Exception);

            if (System.Threading.Thread.CurrentThread.GetApartmentState() == System.Threading.ApartmentState.STA)
            {
                CustomMessageBox myBox = new CustomMessageBox();
                return myBox.ShowDialog(nachrichten, Informessages.HLError, MessageBoxButtons.OK);
            }
            return System.Windows.Forms.MessageBox.Show(nachrichten, Informessages.HLError);
        }
        static public DialogResult ErrorBox(String nachrichten,System.Windows.Media.Color textColor)
        {
            LoggingHandler.Instance.WriteToLog(new Log(nachrichten, Globals.TypeMessageBox.Error, true), Globals.LogLevel.Exception);
            if (System.Threading.Thread.CurrentThread.GetApartmentState() == System.Threading.ApartmentState.STA)
            {
                CustomMessageBox myBox = new CustomMessageBox(textColor);
                return myBox.ShowDialog(nachrichten, Informessages.HLError, MessageBoxButtons.OK);
            }
            return System.Windows.Forms.MessageBox.Show(nachrichten, Informessages.HLError);
        }

        /// <summary>
        /// Builds the text from the caller's context string and the exception message joined by a
        /// single space, plus the stack trace when stacktrace is true: str "Load failed" and
        /// message "Access denied" give "Load failed Access denied". E must not be null, since its
        /// type is read right after logging.
        /// </summary>
        static public DialogResult ErrorBox(Exception E, String str, Boolean stacktrace)
        {
            LoggingHandler.Instance.WriteToLog(new Log(E, str, "", Globals.TypeMessageBox.Error, true), Globals.LogLevel.Exception);
            // Exceptions whose runtime type is exactly CumstomEmptyException are logged but not
            // shown, and OK is returned at once; GetType().Equals does not match derived types.
            if (E.GetType().Equals(typeof(CumstomEmptyException)))
            {
                return System.Windows.Forms.DialogResult.OK;
            }
            else
            {

                if (stacktrace)
                {
                    if (System.Threading.Thread.CurrentThread.GetApartmentState() == System.Threading.ApartmentState.STA)
                    {
                        CustomMessageBox myBox = new CustomMessageBox();
                        return myBox.ShowDialog(str + " " + E.Message + " " + E.StackTrace, Informessages.HLError, MessageBoxButtons.OK);
                    }
                    else
                        return System.Windows.Forms.MessageBox.Show(str + " " + E.Message + " " + E.StackTrace, Informessages.HLError);
                }
                else
                {
                    if (System.Threading.Thread.CurrentThread.GetApartmentState() == System.Threading.ApartmentState.STA)
                    {
                        CustomMessageBox myBox = new CustomMessageBox();
                        return myBox.ShowDialog(str + " " + E.Message, Informessages.HLError, MessageBoxButtons.OK);
                    }
                    return System.Windows.Forms.MessageBox.Show(str + " " + E.Message, Informessages.HLError);
                }

            }

        }
        /// <summary>
        /// Same as the three-argument ErrorBox, with the colour passed only to the custom box.
        /// </summary>
        static public DialogResult ErrorBox(Exception E, String str, Boolean stacktrace,System.Windows.Media.Color textColor)
        {
            LoggingHandler.Instance.WriteToLog(new Log(E, str, "", Globals.TypeMessageBox.Error, true), Globals.LogLevel.Exception);
            if (E.GetType().Equals(typeof(CumstomEmptyException)))
            {
                return System.Windows.Forms.DialogResult.OK;
            }
            else
            {

                if (stacktrace)
                {
                    if (System.Threading.Thread.CurrentThread.GetApartmentState() == System.Threading.ApartmentState.STA)
                    {
                        CustomMessageBox myBox = new CustomMessageBox(textColor);
                        return myBox.ShowDialog(str + " " + E.Message + " " + E.StackTrace, Informessages.HLError, MessageBoxButtons.OK);
                    }
                    return System.Windows.Forms.MessageBox.Show(str + " " + E.Message + " " + E.StackTrace, Informessages.HLError);
                }
                else
                {
                    if (System.Threading.Thread.CurrentThread.GetApartmentState() == System.Threading.ApartmentState.STA)
                    {
                        CustomMessageBox myBox = new CustomMessageBox(textColor);
                        return myBox.ShowDialog(str + " " + E.Message, Informessages.HLError, MessageBoxButtons.OK);
                    }
                    return System.Windows.Forms.MessageBox.Show(str + " " + E.Message, Informessages.HLError);
                }

            }
        }

        /// <summary>
        /// Warning variant: HLWarning caption and warning log level.
        /// </summary>
        static public DialogResult WarnBox(String nachrichten)
        {
            LoggingHandler.Instance.WriteToLog(new Log(nachrichten, Globals.TypeMessageBox.Warnung, true), Globals.LogLevel.Warining);
            if (System.Threading.Thread.CurrentThread.GetApartmentState() == System.Threading.ApartmentState.STA)
            {
                CustomMessageBox myBox = new CustomMessageBox();
                return myBox.ShowDialog(nachrichten, Informessages.HLWarning, MessageBoxButtons.OK);
            }
            return System.Windows.Forms.MessageBox.Show(nachrichten, Informessages.HLWarning);
        }

        /// <summary>
        /// On STA threads shows three buttons labelled b1, b2 and b3 with YesNoCancel results.
        /// Elsewhere it falls back to the two-button Yes/No box, so Cancel cannot come back and the
        /// labels are not used; that fallback also logs the message a second time.
        /// </summary>
        static public DialogResult DecicionTripleBoxYesNoCancleOrVar(String nachrichten, String caption,String b1,String b2,String b3)
        {
            LoggingHandler.Instance.WriteToLog(new Log(nachrichten, Globals.TypeMessageBox.Info, true), Globals.LogLevel.Info);
            if (System.Threading.Thread.CurrentThread.GetApartmentState() == System.Threading.ApartmentState.STA)
            {
                CustomTripleDecisionMessageBox myBox = new CustomTripleDecisionMessageBox();
                return myBox.ShowDialog(nachrichten, caption, MessageBoxButtons.YesNoCancel, b1, b2, b3);
            }
            return DecicionBoxYesNoForBG(nachrichten, caption);
        }

        #region Entscheidung
        /// <summary>
        /// Two-button Yes/No decision; callers compare the result with DialogResult.Yes or No.
        /// Non-STA threads go through DecicionBoxYesNoForBG, which logs the message again.
        /// </summary>
        static public DialogResult DecicionBoxYesNo(String nachrichten, String caption)
        {
            LoggingHandler.Instance.WriteToLog(new Log(nachrichten, Globals.TypeMessageBox.Info, true), Globals.LogLevel.Info);
            if (System.Threading.Thread.CurrentThread.GetApartmentState() == System.Threading.ApartmentState.STA)
            {
                CustomDecisionMessageBox myBox = new CustomDecisionMessageBox();
                return myBox.ShowDialog(nachrichten, caption, MessageBoxButtons.YesNo);
            }
            return DecicionBoxYesNoForBG(nachrichten, caption);
        }

        /// <summary>
        /// Colour overload; the colour reaches only the custom box.
        /// </summary>
        static public DialogResult DecicionBoxYesNo(String nachrichten, String caption,System.Windows.Media.Color textColor)
        {
            LoggingHandler.Instance.WriteToLog(new Log(nachrichten, Globals.TypeMessageBox.Info, true), Globals.LogLevel.Info);
            if (System.Threading.Thread.CurrentThread.GetApartmentState() == System.Threading.ApartmentState.STA)
            {
                CustomDecisionMessageBox myBox = new CustomDecisionMessageBox(textColor);
                return myBox.ShowDialog(nachrichten, caption, MessageBoxButtons.YesNo);
            }
            return DecicionBoxYesNoForBG(nachrichten, caption);
        }

        /// <summary>
        /// OK/Cancel decision with the same STA split, falling back to DecicionBoxOKCancleForBG.
        /// </summary>
        static public DialogResult DecicionBoxOKCancle(String nachrichten, String caption)
        {
            LoggingHandler.Instance.WriteToLog(new Log(nachrichten, Globals.TypeMessageBox.Info, true), Globals.LogLevel.Info);

            if (System.Threading.Thread.CurrentThread.GetApartmentState() == System.Threading.ApartmentState.STA)
            {
                CustomDecisionMessageBox myBox = new CustomDecisionMessageBox();
                return myBox.ShowDialog(nachrichten, caption, MessageBoxButtons.OKCancel);
            }
            return DecicionBoxOKCancleForBG(nachrichten, caption);
        }
        /// <summary>
        /// Skips the apartment check and always uses the standard MessageBox, so it can be called
        /// directly from a background thread; the other Yes/No decision methods also end up here
        /// off STA.
        /// </summary>
        static public DialogResult DecicionBoxYesNoForBG(String nachrichten, String caption)
        {
            LoggingHandler.Instance.WriteToLog(new Log(nachrichten, Globals.TypeMessageBox.Info, true), Globals.LogLevel.Info);
            return System.Windows.Forms.MessageBox.Show(nachrichten, caption, MessageBoxButtons.YesNo);
        }
        /// <summary>
        /// OK/Cancel counterpart of DecicionBoxYesNoForBG.
        /// </summary>
        static public DialogResult DecicionBoxOKCancleForBG(String nachrichten, String caption)
        {
            LoggingHandler.Instance.WriteToLog(new Log(nachrichten, Globals.TypeMessageBox.Info, true), Globals.LogLevel.Info);
            return System.Windows.Forms.MessageBox.Show(nachrichten, caption, MessageBoxButtons.OKCancel);
        }
        #endregion

        static private void TextHelper(int messagenumber)
        {
        }
        #endregion

        #region FileDialog
        /// <summary>
        /// Opens the WPF-namespace OpenFileDialog limited to one extension and returns the full
        /// path of the chosen file, or an empty string when the user cancels or closes the dialog.
        /// The extension is used verbatim in the filter: ".xml" gives "Files (.xml)|*.xml".
        /// </summary>
        public static string opendFileDialog(string dateiendung, string pfad)
        {
            LoggingHandler.Instance.WriteToLog(new Log("FileDialog geöffnet", System.Reflection.MethodBase.GetCurrentMethod().ToString(), Globals.TypeMessageBox.Info, true), Globals.LogLevel.Info);
            string fullpath = "";
            Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();
            dlg.FileName = "";
            dlg.DefaultExt = dateiendung;
            dlg.Filter = "Files (" + dateiendung + ")|*" + dateiendung;
            dlg.InitialDirectory = pfad;

            // Show open file dialog box
            Nullable<bool> result = dlg.ShowDialog();

            // Process open file dialog box results 
            if (result == true)
            {
                // ShowDialog returns a nullable bool; only true counts as a choice, so false and
                // null leave fullpath empty.
                fullpath = dlg.FileName;
            }
            // The chosen path is logged even when empty, so a cancelled dialog shows up as an
            // empty selection in the log.
            LoggingHandler.Instance.WriteToLog(new Log("File gewählt: " + fullpath, System.Reflection.MethodBase.GetCurrentMethod().ToString(), Globals.TypeMessageBox.Info, true), Globals.LogLevel.Info);
            return fullpath;
        }
        #endregion


    }
}
