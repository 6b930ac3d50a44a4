/*
 * Shows a modal or modeless two-button window on the menu background and turns the chosen
 * MessageBoxButtons mode into a Windows Forms DialogResult. ShowDialog and Show label the YESOK
 * and NOCACLE buttons, store the mode in BoxArt and preset a fallback result. The two click
 * handlers read BoxArt, overwrite _dialogResult and close the window. The result is then logged
 * with the user-action prefix and returned, and every close triggers a garbage collection.
 */
using System.Windows.Media;
using System.Windows.Media.Animation;
using ZalnoZo.Resources;
using System.Windows.Controls;
using ZalnoZo.Data;
using System.Windows.Controls.Primitives;
using System.Windows;
using Microsoft.Win32;
using System.Windows.Threading;
using ZalnoZo.Controller;
using System;
using System.Windows.Forms;
using System.Drawing;


namespace ZalnoZo.CustomControlls
{
    /// <summary>
    /// Interaktionslogik für CustomDecisionMessageBox.xaml
    /// </summary>
    public partial class CustomDecisionMessageBox : Window
    {
        /// <summary>
        /// Answer handed back to the caller; it is preset per mode before showing and replaced only
        /// by a click, so closing the window any other way returns the preset.
        /// </summary>
        DialogResult _dialogResult = System.Windows.Forms.DialogResult.No;
        /// <summary>
        /// Read by both click handlers; modes other than OKCancel and YesNo keep the labels from
        /// the markup and leave clicks without effect on the result.
        /// </summary>
        public System.Windows.Forms.MessageBoxButtons BoxArt = System.Windows.Forms.MessageBoxButtons.YesNo;
        
        public CustomDecisionMessageBox()
        {
            InitializeComponent();
            this.Closed += OverallOptionWindow_Closed;
            this.Background = (System.Windows.Media.Brush)Globals.MENUBACKGROUND;
        }
        /// <summary>
        /// Wraps the colour in a solid brush so that only the message text changes colour; the
        /// background still comes from the shared menu brush.
        /// </summary>
        public CustomDecisionMessageBox(System.Windows.Media.Color textColor)
        {
            InitializeComponent();
            this.Closed += OverallOptionWindow_Closed;
            this.Background = (System.Windows.Media.Brush)Globals.MENUBACKGROUND;
            this.TextMessage.Foreground = (System.Windows.Media.Brush)new System.Windows.Media.SolidColorBrush(textColor);
        }


        /// <summary>
        /// Example: in YesNo mode the user clicks YESOK, so YESOK_Click sets Yes and closes, the
        /// modal call returns, and Yes is logged and returned. Closing via the title bar returns
        /// the preset No instead. A closed WPF window cannot be shown again, so each question needs
        /// a new instance.
        /// </summary>
        public System.Windows.Forms.DialogResult ShowDialog(string Message, string Überschrift, System.Windows.Forms.MessageBoxButtons boxbuttons)
        {
            this.Title = Überschrift;
            this.TextMessage.Text = Message;
            BoxArt = boxbuttons;
            if (BoxArt.Equals(MessageBoxButtons.OKCancel))
            {
                YESOK.Content = ViewUIStrings.Button1;
                NOCACLE.Content = ViewUIStrings.Button2;
                _dialogResult = System.Windows.Forms.DialogResult.Cancel;
            }
            else if(BoxArt.Equals(MessageBoxButtons.YesNo))
            {
                YESOK.Content = ViewUIStrings.JABUTTON;
                NOCACLE.Content = ViewUIStrings.NEINBUTTON;
                _dialogResult = System.Windows.Forms.DialogResult.No;
            }
            // Calls the parameterless Window.ShowDialog, which blocks until a click handler or the
            // user closes the window, so _dialogResult is final when logged.
            this.ShowDialog();
            LoggingHandler.Instance.WriteToLog(new Log(Globals.BENUTZERAKTION+" "+_dialogResult.ToString(), Globals.TypeMessageBox.Info), Globals.LogLevel.Info);
            return _dialogResult;
        }
        public System.Windows.Forms.DialogResult Show(string Message, string Überschrift, System.Windows.Forms.MessageBoxButtons boxbuttons)
        {
            this.Title = Überschrift;
            this.TextMessage.Text = Message;
            BoxArt = boxbuttons;
            if (BoxArt.Equals(MessageBoxButtons.OKCancel))
            {
                YESOK.Content = ViewUIStrings.Button1;
                NOCACLE.Content = ViewUIStrings.Button2;
                _dialogResult = System.Windows.Forms.DialogResult.Cancel;
            }
            else if (BoxArt.Equals(MessageBoxButtons.YesNo))
            {
                YESOK.Content = ViewUIStrings.JABUTTON;
                NOCACLE.Content = ViewUIStrings.NEINBUTTON;
                _dialogResult = System.Windows.Forms.DialogResult.No;
            }
            // Window.Show returns at once without waiting for a click, so the value logged and
            // returned here is the preset chosen above.
            this.Show();
            LoggingHandler.Instance.WriteToLog(new Log(Globals.BENUTZERAKTION + " " + _dialogResult.ToString(), Globals.TypeMessageBox.Info), Globals.LogLevel.Info);
            return _dialogResult;
        }
   
        private void NOCACLE_Click(object sender, RoutedEventArgs e)
        {
            if (BoxArt.Equals(MessageBoxButtons.OKCancel))
            {
                _dialogResult = System.Windows.Forms.DialogResult.Cancel;
            }
            else if (BoxArt.Equals(MessageBoxButtons.YesNo))
            {
                _dialogResult = System.Windows.Forms.DialogResult.No;
            }
            this.Close();
        }
        private void YESOK_Click(object sender, RoutedEventArgs e)
        {
            if (BoxArt.Equals(MessageBoxButtons.OKCancel))
            {
                _dialogResult = System.Windows.Forms.DialogResult.OK;
            }
            else if (BoxArt.Equals(MessageBoxButtons.YesNo))
            {
                _dialogResult = System.Windows.Forms.DialogResult.Yes;
            }
            this.Close();
        }
  

        /// <summary>
        /// Runs after every close. If the collection throws, it collects once more and passes the
        /// exception to the application's error box.
        /// </summary>
        private void OverallOptionWindow_Closed(object sender, EventArgs e)
        {
            try
            {
                GC.Collect();
            }
            catch (Exception err)
            {
                GC.Collect();
                MessageController.ErrorBox(err, "", true);
            }

        }

    }
}
