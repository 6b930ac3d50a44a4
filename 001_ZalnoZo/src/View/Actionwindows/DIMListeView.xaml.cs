/*
 * Window whose code sets the thread culture from settings, builds its XAML content, paints the
 * shared menu background and closes on its button. Closing it forces a garbage collection, and any
 * error from that is shown through MessageController.
 */
using System.Windows;
using ZalnoZo.Data;
using ZalnoZo.Controller;
using System;
using System.Windows.Controls;
using System.Threading;
using ZalnoZo.Model;
using ZalnoZo.Properties;

namespace ZalnoZo.View.Actionwindows
{
    /// <summary>
    /// Interaction logic for DIMListeView.xaml
    /// </summary>
    public partial class DIMListeView : Window
    {
        #region constructor and init
        public DIMListeView()
        {
            // Both cultures are set before InitializeComponent so localized resources in the XAML
            // resolve in the configured culture. The change is made on the calling thread and
            // stays there after this window closes.
            Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(Settings.Default.CultureInfo);
            Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo(Settings.Default.CultureInfo);

            InitializeComponent();

            this.Background = Globals.MENUBACKGROUND;
            this.Closed += new EventHandler(OverallOptionWindow_Closed);
        }
        #endregion

        #region events
        private void OverallOptionWindow_Closed(object sender, EventArgs e)
        {
            try
            {
                GC.Collect();
            }
            catch (Exception ex)
            {
                MessageController.ErrorBox(ex, "", true);
                GC.Collect();
            }

        }

        /// <summary>
        /// Händelroutine für Schließen Button, schließt einfach das Fenster
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Info zum Button</param>
        private void close_Listenansicht(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
        #endregion
    }
}
