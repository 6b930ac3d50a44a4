/*
 * Sets the configured culture, binds a new SelectFPMGerätViewModel, loads the XAML and applies the
 * menu background; the button closes it.
 */
using System.Windows;
using ZalnoZo.Properties;

namespace ZalnoZo.View.BusController
{
    /// <summary>
    ///     Interaction logic for LeseFPMGeräteAuswahl.xaml
    /// </summary>
    public partial class LeseFPMGeräteAuswahl
    {
        public LeseFPMGeräteAuswahl()
        {
            System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(Settings.Default.CultureInfo);
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo(Settings.Default.CultureInfo);

            // DataContext is assigned before InitializeComponent, so bindings in the XAML find the
            // view model as soon as they are created.
            DataContext = new ViewModel.BusController.SelectFPMGerätViewModel();
            InitializeComponent();
            Background = Data.Globals.MENUBACKGROUND;
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
