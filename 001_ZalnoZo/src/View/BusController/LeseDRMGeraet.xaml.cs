/*
 * Window that uses a new LeseDRMGerätViewModel as its data context, applies the configured culture
 * and menu background, and closes when its button is clicked.
 */
using System.Windows;
using ZalnoZo.Properties;

namespace ZalnoZo.View.BusController
{
    /// <summary>
    /// Interaction logic for LeseDRMGerät.xaml
    /// </summary>
    public partial class LeseDRMGerät : Window
    {
        public LeseDRMGerät()
        {

            // Culture is set before the view model and XAML are created, so both run with it; an
            // unknown name in Settings.Default.CultureInfo makes CultureInfo throw here.
            System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(Settings.Default.CultureInfo);
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo(Settings.Default.CultureInfo);


            this.DataContext = new ViewModel.BusController.LeseDRMGerätViewModel();
            InitializeComponent();
            this.Background = ZalnoZo.Data.Globals.MENUBACKGROUND; 
        }
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
