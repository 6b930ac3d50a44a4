/*
 * Login options window. It applies the saved culture to the current thread, binds a new
 * BenutzeranmeldungViewModel, loads the markup and paints the shared menu background. One button
 * closes it.
 */
using System.Windows;
using System.Windows.Controls;
using ZalnoZo.Controller;
using ZalnoZo.Data;
using ZalnoZo.ViewModel.Optionen;
using System.Threading;
using System.Globalization;
using ZalnoZo.Properties;

namespace ZalnoZo.View.Optionen
{
    /// <summary>
    /// Interaction logic for Benutzeranmeldungview.xaml
    /// </summary>
    public partial class BenutzeranmeldungView
    {
        public BenutzeranmeldungView()
        {
			// The culture change stays on the calling thread after the window closes. An unknown
			// culture name in the settings makes the CultureInfo constructor throw before the
			// window is built.
			Thread.CurrentThread.CurrentUICulture = new CultureInfo(Settings.Default.CultureInfo);
			Thread.CurrentThread.CurrentCulture = new CultureInfo(Settings.Default.CultureInfo);
			this.DataContext = new BenutzeranmeldungViewModel();
            InitializeComponent();
            Background = (System.Windows.Media.Brush) Globals.MENUBACKGROUND;
        }
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
        }
    }
}
