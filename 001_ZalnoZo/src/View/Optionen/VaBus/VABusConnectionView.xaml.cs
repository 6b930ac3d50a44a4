/*
 * Code-behind for the VA bus connection page. Its only logic asks the combo box's view model to
 * set up its selection once the list has loaded.
 */
using System.Windows;
using System.Windows.Controls;
using ZalnoZo.ViewModel.Optionen;

namespace ZalnoZo.View.Optionen.VaBus
{
    /// <summary>
    /// Interaction logic for VABusConnectionView.xaml
    /// </summary>
    public partial class VABusConnectionView
    {
        public VABusConnectionView()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Does nothing unless the sender is a ComboBox whose DataContext is a
        /// VABusOptionViewModel.
        /// </summary>
        private void VabusComList_Loaded(object sender, RoutedEventArgs e)
        {
            var cb = sender as ComboBox;
            if (cb == null) return;
            var model = cb.DataContext as VABusOptionViewModel;
            if (model != null) model.initSelected();
        }
    }
}
