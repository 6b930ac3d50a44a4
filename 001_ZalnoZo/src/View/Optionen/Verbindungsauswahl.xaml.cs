/*
 * Connection selection window that binds a new VerbindungsauswahlViewModel and closes from a
 * button.
 */
using System.Windows;
using ZalnoZo.Data;
using ZalnoZo.ViewModel.Optionen;

namespace ZalnoZo.View.Optionen
{
    /// <summary>
    /// Interaction logic for Verbindungsauswahl.xaml
    /// </summary>
    public partial class Verbindungsauswahl
    {
        public Verbindungsauswahl()
        {
            // Both values are set before the XAML loads, so a Background given in the markup would
            // replace the shared menu brush.
            DataContext = new VerbindungsauswahlViewModel();
            Background = (System.Windows.Media.Brush)Globals.MENUBACKGROUND;
            InitializeComponent();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
