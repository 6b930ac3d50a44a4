/*
 * Program description window. It applies the saved culture, loads the markup, binds a
 * ProgrammbeschreibungViewModel and sets the menu background. One button closes it.
 */
using System.Windows;
using System.Threading;
using System.Globalization;
using ZalnoZo.Properties;
using ZalnoZo.ViewModel.Optionen;
using ZalnoZo.Data;

namespace ZalnoZo.View.Optionen
{
    /// <summary>
    /// Interaction logic for Programmbeschreibung.xaml
    /// </summary>
    public partial class Programmbeschreibung
    {
        public Programmbeschreibung()
        {
			Thread.CurrentThread.CurrentUICulture = new CultureInfo(Settings.Default.CultureInfo);
			Thread.CurrentThread.CurrentCulture = new CultureInfo(Settings.Default.CultureInfo);
			InitializeComponent();

            // The DataContext is assigned after InitializeComponent. Bindings start with no
            // context and update once it is set.
            DataContext = new ProgrammbeschreibungViewModel();

            Background = (System.Windows.Media.Brush)Globals.MENUBACKGROUND;
        }

        private void button1_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
