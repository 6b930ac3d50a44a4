/*
 * A message box window that hands back Windows Forms DialogResult values. A caller creates it, may
 * set ButtonContent, then calls ShowDialog or Show with text, title and button set. These write
 * the text, choose the YESOK label and preset the result. Clicking YESOK stores that result again
 * and closes the window. Both methods log the result before returning it, and every close forces a
 * garbage collection.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using ZalnoZo.Controller;
using ZalnoZo.Data;
using ZalnoZo.Resources;

namespace ZalnoZo.CustomControlls
{
    /// <summary>
    /// Interaction logic for CustomMessageBox.xaml
    /// </summary>
    public partial class CustomMessageBox : Window      
       
    {
        /// <summary>
        /// Result handed back to callers; it stays No unless a branch below sets it, as with button
        /// sets that no branch handles.
        /// </summary>
        System.Windows.Forms.DialogResult _dialogResult = System.Windows.Forms.DialogResult.No;
        /// <summary>
        /// Public and overwritten by each Show or ShowDialog call; YESOK_Click reads it to choose
        /// the result.
        /// </summary>
        public System.Windows.Forms.MessageBoxButtons BoxArt = System.Windows.Forms.MessageBoxButtons.YesNo;
        
        public CustomMessageBox()
        {

            
     
            this.InitializeComponent();
            // An empty value makes ShowDialog keep the label chosen from the button set.
            this.ButtonContent = string.Empty;
            
            this.Closed += new EventHandler(OverallOptionWindow_Closed);

            this.Background = Globals.MENUBACKGROUND;
  
        }


        public CustomMessageBox(System.Windows.Media.Color textColor)
            : this()
        {
            
            // Chains to the parameterless constructor first, so TextMessage already exists when
            // its brush is replaced.
            TextMessage.Foreground = new System.Windows.Media.SolidColorBrush(textColor);

        }
        public string ButtonContent { get; set; }


        public System.Windows.Forms.DialogResult ShowDialog(string message, string header, System.Windows.Forms.MessageBoxButtons boxbuttons)
        {
            Title = header;
            TextMessage.Text = message;
            BoxArt = boxbuttons;
            
            
            // Example: YesNo gives the JABUTTON label and presets Yes, while OKCancel and OK both
            // give Button1 and OK. Any other button set leaves the label and result as they were.
            if (BoxArt.Equals(System.Windows.Forms.MessageBoxButtons.OKCancel))
            {
                YESOK.Content = ViewUIStrings.Button1;
                _dialogResult = System.Windows.Forms.DialogResult.OK;

            }
            else if (BoxArt.Equals(System.Windows.Forms.MessageBoxButtons.YesNo))
            {
                YESOK.Content = ViewUIStrings.JABUTTON;
                _dialogResult = System.Windows.Forms.DialogResult.Yes;

            }
            else if (BoxArt.Equals(System.Windows.Forms.MessageBoxButtons.OK))
            {
                YESOK.Content = ViewUIStrings.Button1;
                _dialogResult = System.Windows.Forms.DialogResult.OK;
            }
            

            //Wenn auf die MessageBox ein eigener Content / Text  gesetzt werden soll der zuvor auch als leer deklariert wurde...
            if (!string.IsNullOrEmpty(ButtonContent))
            {
              // Runs after the button-set branch so a custom label replaces the preset one; the
              // result value is not touched.
              this.YESOK.Content = ButtonContent;
            }


            // Blocks until the window closes; the result logged afterwards is what YESOK_Click or
            // the preset left.
            this.ShowDialog();
            LoggingHandler.Instance.WriteToLog(new Log(Globals.BENUTZERAKTION+" "+_dialogResult.ToString(), Globals.TypeMessageBox.Info));
            return _dialogResult;
        }
        
        public System.Windows.Forms.DialogResult Show(string Message, 
                                                      string Überschrift, 
                                                      System.Windows.Forms.MessageBoxButtons boxbuttons)
        {

           

            Title = Überschrift;
            TextMessage.Text = Message;
            BoxArt = boxbuttons;


            if (BoxArt.Equals(System.Windows.Forms.MessageBoxButtons.OKCancel))
            {
                YESOK.Content = ViewUIStrings.Button1;
                _dialogResult = System.Windows.Forms.DialogResult.OK;

            }
            else if (BoxArt.Equals(System.Windows.Forms.MessageBoxButtons.YesNo))
            {
                YESOK.Content = ViewUIStrings.JABUTTON;
                _dialogResult = System.Windows.Forms.DialogResult.Yes;

            }
            else if (BoxArt.Equals(System.Windows.Forms.MessageBoxButtons.OK))
            {
                YESOK.Content = ViewUIStrings.Button1;
                _dialogResult = System.Windows.Forms.DialogResult.OK;
            }

            // Returns at once without waiting for the user, so the value logged and returned is
            // the preset from above. ButtonContent is not applied on this path.
            this.Show();
            LoggingHandler.Instance.WriteToLog(new Log(Globals.BENUTZERAKTION + " " + _dialogResult.ToString(), Globals.TypeMessageBox.Info));
            return _dialogResult;
        }

        private void YESOK_Click(object sender, RoutedEventArgs e)
        {
            if (this.BoxArt.Equals(System.Windows.Forms.MessageBoxButtons.OKCancel))
            {
                _dialogResult = System.Windows.Forms.DialogResult.OK;
            }
            else if (this.BoxArt.Equals(System.Windows.Forms.MessageBoxButtons.YesNo))
            {
                _dialogResult = System.Windows.Forms.DialogResult.Yes;
            }
            else if (this.BoxArt.Equals(System.Windows.Forms.MessageBoxButtons.OK))
            {
                _dialogResult = System.Windows.Forms.DialogResult.OK;
            }

            this.Close();
        }

        void OverallOptionWindow_Closed(object sender, EventArgs e)
        {
            try
            {
                // If the collection throws, it collects again and reports the exception through
                // MessageController.ErrorBox.
                GC.Collect();
            }
            catch (Exception ex)
            {
                GC.Collect();
                MessageController.ErrorBox(ex, "", true);
                
            }
        }

        
    }
}
