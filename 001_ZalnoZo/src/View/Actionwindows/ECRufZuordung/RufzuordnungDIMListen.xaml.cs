/*
 * Selection dialog backed by its own new RufzuordnungDIMListenViewModel; the chosen value travels
 * in the Content of the HiddelValueTransporter element, which getSelectedValue reads as a string
 * once the dialog has been shown. Closing through closeOhneAuswahl clears that value first, while
 * Button_Click closes and leaves it as it is; on every close a garbage collection is forced, and
 * an exception from it is reported through MessageController.ErrorBox.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Threading;
using System.Globalization;
using ZalnoZo.Controller;
using ZalnoZo.ViewModel.Actionwindows.ECRufZuordung;
using System.Windows.Threading;
using ZalnoZo.Helpers;
using ZalnoZo.ViewModel.Actionwindows;
using ZalnoZo.Data;

namespace ZalnoZo.View.Actionwindows.ECRufZuordung
{
    /// <summary>
    /// Interaction logic for RufzuordnungDIMListen.xaml
    /// </summary>
    public partial class RufzuordnungDIMListen : Window
    {
        public RufzuordnungDIMListen()
        {
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(Properties.Settings.Default.CultureInfo);
            Thread.CurrentThread.CurrentCulture = new CultureInfo(Properties.Settings.Default.CultureInfo);

            // Set before InitializeComponent, so a background given in the XAML would replace it.
            this.Background = Globals.MENUBACKGROUND;

            InitializeComponent();

            this.DataContext = new RufzuordnungDIMListenViewModel();

            Closed += new EventHandler(doONClose);
        }

        public string getSelectedValue()
        {
            // Throws if Content is null; after closeOhneAuswahl the result is an empty string.
            return HiddelValueTransporter.Content.ToString();
        }

        private void closeOhneAuswahl(object sender, RoutedEventArgs e)
        {
            HiddelValueTransporter.Content = "";
            Close();
        }

        private void doONClose(object sender, EventArgs e)
        {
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

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
