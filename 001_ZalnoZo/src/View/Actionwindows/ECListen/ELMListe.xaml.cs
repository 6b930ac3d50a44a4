/*
 * User control around the data grid Kartenliste that scrolls whichever row becomes selected into
 * view, however the selection was changed.
 */
using System.Windows;
using System.Windows.Controls;
using ZalnoZo.Controller;

namespace ZalnoZo.View.Actionwindows.ECListen
{
    /// <summary>
    /// Interaction logic for ELMListeControl.xaml
    /// </summary>
    public partial class ELMListe : UserControl
    {
        public ELMListe()
        {
            InitializeComponent();
        }

        private void DataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectedItem is null once the selection is cleared, and then there is nothing to
            // scroll to.
            if (Kartenliste.SelectedItem != null)
            {
                Kartenliste.ScrollIntoView(Kartenliste.SelectedItem);
            }
        }
    }
}
