/*
 * Window that sets the thread culture from settings, binds to a new SchreibeFPMGerätViewModel,
 * loads its XAML and closes itself on a button click.
 */
using System.Windows;
using System.Windows.Controls;
using System.Threading;

namespace ZalnoZo.View.BusController
{
    /// <summary>
    /// Interaktionslogik für SchreibeFPMGerät.xaml
    /// </summary>
    public partial class SchreibeFPMGerät : Window
    {
        public SchreibeFPMGerät()
        {
            // Set before InitializeComponent so culture-dependent lookups made while loading the
            // XAML use the configured culture.
            Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(Properties.Settings.Default.CultureInfo);
            Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo(Properties.Settings.Default.CultureInfo);
            this.DataContext = new ViewModel.BusController.SchreibeFPMGerätViewModel();
            InitializeComponent();
            // Assigned after InitializeComponent, so it replaces any background set in the XAML.
            this.Background = ZalnoZo.Data.Globals.MENUBACKGROUND;
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
