/*
 * Bus-write selection window. It sets the thread cultures from settings, binds a
 * BusSchreibenAuswahlViewModel created with the constructor flag, then loads the markup and
 * applies the shared menu background.
 */
using System.Windows;
using ZalnoZo.Data;
using System.Threading;
using System.Globalization;
using ZalnoZo.Properties;
using System.Windows.Controls;
using ZalnoZo.ViewModel.Optionen.VABus;

namespace ZalnoZo.View.Optionen.VaBus
{
    /// <summary>
    /// Interaction logic for BusSchreibenAuswahl.xaml
    /// </summary>
    public partial class BusSchreibenAuswahl
    {
        public BusSchreibenAuswahl(bool darfGelesenWerden)
        {
			Thread.CurrentThread.CurrentUICulture = new CultureInfo(Settings.Default.CultureInfo);
			Thread.CurrentThread.CurrentCulture = new CultureInfo(Settings.Default.CultureInfo);
			// The constructor argument goes straight to the view model, and the view keeps no copy
			// of it.
			DataContext = new BusSchreibenAuswahlViewModel(darfGelesenWerden);
            InitializeComponent();
            Background = (System.Windows.Media.Brush)Globals.MENUBACKGROUND;
           
        }
        private void schreibeBus(object sender, RoutedEventArgs e)
        {

        }
    }
}
