/*
 * Same setup as the FPM reading selection, with its own new SelectFPMGerätViewModel instance; the
 * button handler only closes it.
 */
using System.Windows;
using ZalnoZo.Properties;

namespace ZalnoZo.View.BusController
{
    /// <summary>
    ///   Interaction logic for ResetFPMGeräteAuswahl.xaml
    /// </summary>
    public partial class ResetFPMGeräteAuswahl
    {
        public ResetFPMGeräteAuswahl()
        {
            System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(Settings.Default.CultureInfo);
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo(Settings.Default.CultureInfo);

            DataContext = new ViewModel.BusController.SelectFPMGerätViewModel();
            InitializeComponent();
            // Assigned after InitializeComponent, so this background replaces any Background set
            // in the XAML.
            Background = Data.Globals.MENUBACKGROUND;

        }




        private void Button_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

    }
}
