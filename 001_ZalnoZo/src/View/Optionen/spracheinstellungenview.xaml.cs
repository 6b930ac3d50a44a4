/*
 * Language settings page. When its language combo box loads, the page tells the
 * SpracheinstellungenViewModel in the box's DataContext to set up its selection. The view does not
 * create that view model itself.
 */
using System.Windows;
using System.Windows.Controls;
using ZalnoZo.Data;
using ZalnoZo.ViewModel.Optionen;

namespace ZalnoZo.View.Optionen
{
    /// <summary>
    /// Interaction logic for SpracheinstellungenView.xaml
    /// </summary>
    public partial class SpracheinstellungenView
    {
        public SpracheinstellungenView()
        {
            this.Background = (System.Windows.Media.Brush)Globals.MENUBACKGROUND;
            InitializeComponent();
        }

        /// <summary>
        /// Ignores senders that are not a ComboBox, and DataContexts of any other type.
        /// </summary>
        private void SPrachenListe_Loaded(object sender, RoutedEventArgs e)
        {
            var cb = sender as ComboBox;
            if (cb == null) return;
            var model = cb.DataContext as SpracheinstellungenViewModel;
            if (model != null) model.initSelected();

        }
    }
}
