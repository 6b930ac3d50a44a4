/*
 * Shows a two- or three-button decision window on the menu background and maps the clicked button
 * to a Windows Forms DialogResult. ShowDialog and Show first hide the third button CANCLEBACK,
 * then set labels and a fallback result from the MessageBoxButtons mode stored in BoxArt. Only
 * YesNoCancel makes CANCLEBACK visible and uses the caller's three labels. Three click handlers
 * read BoxArt, write _dialogResult and close the window, after which the calling method logs the
 * result with the user-action prefix and returns it. Every close triggers a garbage collection.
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
    /// Interaktionslogik für CustomTripleDecisionMessageBox.xaml
    /// </summary>
    public partial class CustomTripleDecisionMessageBox : Window
    {
        /// <summary>
        /// Answer handed back to the caller; it is preset per mode before showing and replaced only
        /// by a click, so closing with the title bar returns the preset value.
        /// </summary>
        DialogResult _dialogResult = System.Windows.Forms.DialogResult.No;
        /// <summary>
        /// Defaults to YesNoCancel, but each Show or ShowDialog call overwrites it. Other modes
        /// such as OK keep the markup labels, and clicks then leave the result unchanged.
        /// </summary>
        public System.Windows.Forms.MessageBoxButtons BoxArt = System.Windows.Forms.MessageBoxButtons.YesNoCancel;
        
        public CustomTripleDecisionMessageBox()
        {
            InitializeComponent();
            this.Closed += OverallOptionWindow_Closed;
            this.Background = (System.Windows.Media.Brush)Globals.MENUBACKGROUND;
        }
        /// <summary>
        /// Wraps the colour in a solid brush so only the message text changes colour; the
        /// background still comes from the shared menu brush.
        /// </summary>
        public CustomTripleDecisionMessageBox(System.Windows.Media.Color textColor)
        {
            InitializeComponent();
            this.Closed += OverallOptionWindow_Closed;
            this.Background = (System.Windows.Media.Brush)Globals.MENUBACKGROUND;
            this.TextMessage.Foreground = (System.Windows.Media.Brush)new System.Windows.Media.SolidColorBrush(textColor);
        }


        /// <summary>
        /// B1 to B3 are used only in YesNoCancel mode and are placed in reverse: B1 labels
        /// CANCLEBACK, B2 labels NOCACLE and B3 labels YESOK. Example: in YesNoCancel mode,
        /// clicking NOCACLE gives No, and closing without a click gives the preset Cancel. A closed
        /// WPF window cannot be reopened, so one instance serves one question.
        /// </summary>
        public System.Windows.Forms.DialogResult ShowDialog(string Message, string Überschrift, System.Windows.Forms.MessageBoxButtons boxbuttons, string B1, string B2, string B3)
        {
            this.Title = Überschrift;
            // Hidden first so that only the YesNoCancel branch below ends with three buttons on
            // screen.
            CANCLEBACK.Visibility = Visibility.Hidden;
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
            else if (BoxArt.Equals(MessageBoxButtons.YesNoCancel))
            {
                // The third button returns Cancel, matching the preset, so clicking it or closing
                // the window both yield Cancel.
                CANCLEBACK.Visibility = Visibility.Visible;
                YESOK.Content = B3;
                NOCACLE.Content = B2;
                CANCLEBACK.Content = B1;
                _dialogResult = System.Windows.Forms.DialogResult.Cancel;
            }
            // Blocks in the parameterless Window.ShowDialog until a click handler or the user
            // closes the window, so _dialogResult is final when logged.
            this.ShowDialog();
            LoggingHandler.Instance.WriteToLog(new Log(Globals.BENUTZERAKTION+" "+_dialogResult.ToString(), Globals.TypeMessageBox.Info), Globals.LogLevel.Info);
            return _dialogResult;
        }
        public System.Windows.Forms.DialogResult Show(string Message, string Überschrift, System.Windows.Forms.MessageBoxButtons boxbuttons, string B1, string B2, string B3)
        {
            this.Title = Überschrift;
            this.TextMessage.Text = Message;
            CANCLEBACK.Visibility = Visibility.Hidden;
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
            else if (BoxArt.Equals(MessageBoxButtons.YesNoCancel))
            {
                CANCLEBACK.Visibility = Visibility.Visible;
                YESOK.Content = B3;
                NOCACLE.Content = B2;
                CANCLEBACK.Content = B1;
                _dialogResult = System.Windows.Forms.DialogResult.Cancel;
            }
            // Window.Show returns without waiting, so the value logged and returned is the preset
            // for the mode rather than a click.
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
            else if (BoxArt.Equals(MessageBoxButtons.YesNoCancel))
            {
                // In YesNoCancel the middle button means No, while Cancel comes only from the
                // third button or from a close without a click.
                _dialogResult = System.Windows.Forms.DialogResult.No;
            }
            this.Close();
        }
        /// <summary>
        /// In OKCancel and YesNo the third button is hidden; these branches give the same results
        /// as NOCACLE_Click.
        /// </summary>
        private void CANCLE_Click(object sender, RoutedEventArgs e)
        {
            if (BoxArt.Equals(MessageBoxButtons.OKCancel))
            {
                _dialogResult = System.Windows.Forms.DialogResult.Cancel;
            }
            else if (BoxArt.Equals(MessageBoxButtons.YesNo))
            {
                _dialogResult = System.Windows.Forms.DialogResult.No;
            }
            else if (BoxArt.Equals(MessageBoxButtons.YesNoCancel))
            {
                _dialogResult = System.Windows.Forms.DialogResult.Cancel;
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
            else if (BoxArt.Equals(MessageBoxButtons.YesNoCancel))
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
