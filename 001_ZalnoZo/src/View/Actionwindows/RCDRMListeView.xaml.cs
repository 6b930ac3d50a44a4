/*
 * Code-behind for a list window: it applies the culture from the settings, loads the XAML, sets
 * the shared menu background over any XAML value, closes through close_Listenansicht and forces a
 * garbage collection once the window has closed.
 */
using System;
using System.Globalization;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using ZalnoZo.Controller;
using ZalnoZo.Data;

namespace ZalnoZo.View.Actionwindows
{
    /// <summary>
    /// Interaction logic for RCDRMListeView.xaml
    /// </summary>
    public partial class RCDRMListeView : Window
    {
        public RCDRMListeView()
        {
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(Properties.Settings.Default.CultureInfo);
            Thread.CurrentThread.CurrentCulture = new CultureInfo(Properties.Settings.Default.CultureInfo);

            InitializeComponent();

            this.Background = Globals.MENUBACKGROUND;

            Closed += new EventHandler(OverallOptionWindow_Closed);
        }

        private void OverallOptionWindow_Closed(object sender, EventArgs e)
        {
            // If the collection throws, the exception is reported through
            // MessageController.ErrorBox with an empty text and true, then a second collection
            // runs.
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

        private void close_Listenansicht(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
