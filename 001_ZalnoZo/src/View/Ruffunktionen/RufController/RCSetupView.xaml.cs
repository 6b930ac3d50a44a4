/*
 * Setup control code-behind: when its combo box loads, it asks a DRMSetupViewModel data context to
 * initialise the selected system.
 */
using System.Windows;
using System.Windows.Controls;
using ZalnoZo.ViewModel.Ruffunktionen.DRM;

namespace ZalnoZo.View.Ruffunktionen.RufController
{
    public partial class RCSetupView : UserControl
    {
        public RCSetupView()
        {
            InitializeComponent();
        }
        
        private void ComboBox_Loaded(object sender, RoutedEventArgs e)
        {
            // For any other data context the as-cast gives null, so the init call is skipped.
            var vm = (sender as ComboBox).DataContext as DRMSetupViewModel;
            if (vm != null)
                vm.initSelectedSystem();
        }

        private void ComboBox_Loaded_1(object sender, RoutedEventArgs e)
        {

        }
    }
}
