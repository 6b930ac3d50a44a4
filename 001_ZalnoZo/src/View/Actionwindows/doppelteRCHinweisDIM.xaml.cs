/*
 * Notice window that applies the culture from the settings, sets the menu background before
 * loading its XAML, closes on a button click and forces a garbage collection once closed,
 * reporting any exception from that through MessageController.ErrorBox.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Threading;
using System.Globalization;
using ZalnoZo.Controller;
using ZalnoZo.ViewModel.Actionwindows;
using ZalnoZo.Data;

namespace ZalnoZo.View.Actionwindows
{
    /// <summary>
    /// Interaction logic for doppelteRCHinweisDIM.xaml
    /// </summary>
    public partial class doppelteRCHinweisDIM : Window
    {
        public doppelteRCHinweisDIM()
        {
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(Properties.Settings.Default.CultureInfo);
            Thread.CurrentThread.CurrentCulture = new CultureInfo(Properties.Settings.Default.CultureInfo);

            // Assigned before InitializeComponent, so any Background set in the XAML takes
            // precedence over it.
            this.Background = Globals.MENUBACKGROUND;

            InitializeComponent();

            Closed += new EventHandler(doppelteRCBelegungHinweis_Closed);
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void doppelteRCBelegungHinweis_Closed(object sender, EventArgs e)
        {
            ViewModelUpdateController c = ViewModelUpdateController.Instance;

            // A failed collection is retried once, before the error box is shown.
            try
            {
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
