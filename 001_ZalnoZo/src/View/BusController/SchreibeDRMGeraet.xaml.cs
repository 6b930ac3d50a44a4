/*
 * Sets the configured culture, binds a new SchreibeDRMGerätViewModel, loads the XAML and applies
 * the menu background; the button closes it.
 */
using System.Windows;
using ZalnoZo.Properties;

namespace ZalnoZo.View.BusController
{
    /// <summary>
    ///     Interaction logic for SchreibeDRMGerät.xaml
    /// </summary>
    public partial class SchreibeDRMGerät
    {
        public SchreibeDRMGerät()
        {
            // Both cultures come from the same setting, so text formatting and resource lookup on
            // this thread follow one language.
            System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(Settings.Default.CultureInfo);
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo(Settings.Default.CultureInfo);

            DataContext = new ViewModel.BusController.SchreibeDRMGerätViewModel();
            InitializeComponent();
            Background = Data.Globals.MENUBACKGROUND;
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
