/*
 * Code-behind for a list window: the constructor applies the culture from the application
 * settings, loads the XAML and sets the shared menu background, and close_Listenansicht closes the
 * window.
 */
using System;
using System.Globalization;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using ZalnoZo.Data;

namespace ZalnoZo.View.Actionwindows.ECListen
{
    /// <summary>
    /// Interaction logic for ECCodeListe.xaml
    /// </summary>
    public partial class ECCodeListe : Window
    {
        public ECCodeListe()
        {
            // Set before InitializeComponent so the configured culture is in effect while the XAML
            // loads.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(Properties.Settings.Default.CultureInfo);
            Thread.CurrentThread.CurrentCulture = new CultureInfo(Properties.Settings.Default.CultureInfo);

            InitializeComponent();
            
            // Set after InitializeComponent, so this local value replaces any background the XAML
            // assigns.
            this.Background = Globals.MENUBACKGROUND;

            Closed += new EventHandler(OverallOptionWindow_Closed);
        }

        private void OverallOptionWindow_Closed(object sender, EventArgs e)
        {

        }

        private void close_Listenansicht(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
