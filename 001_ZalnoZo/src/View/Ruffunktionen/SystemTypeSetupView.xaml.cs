/*
 * Code-behind whose system combo box, once loaded, asks a DRMSetupViewModel data context to
 * initialise the selected system; any other data context is ignored.
 */
using System.Windows;
using System.Windows.Controls;
using ZalnoZo.ViewModel.Ruffunktionen.DRM;

namespace ZalnoZo.View.Ruffunktionen
{
    public partial class SystemTypeSetupView : UserControl
    {
        public SystemTypeSetupView()
        {
            InitializeComponent();
        }

        private void SystemComboBoxLoaded(object sender, RoutedEventArgs e)
        {
            var vm = (sender as ComboBox).DataContext as DRMSetupViewModel;
            if (vm != null)
                vm.initSelectedSystem();
        }
    }
}
