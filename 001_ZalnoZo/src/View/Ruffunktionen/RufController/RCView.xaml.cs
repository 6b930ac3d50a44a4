/*
 * Tab-control code-behind that, when the tab named Setup becomes selected, makes the RCViewModel
 * data context refresh its toolbar commands for Globals.TabNamen.Setup.
 */
using System.Windows.Controls;
using ZalnoZo.Data;
using ZalnoZo.ViewModel.Ruffunktionen.RufController;


namespace ZalnoZo.View.Ruffunktionen.RufController
{
    public partial class RCView : UserControl
    {
        public RCView()
        {
            InitializeComponent();
        }


        private void TabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

            var tabControl = (TabControl)sender;
            var selectedTabitem = (tabControl).SelectedItem as TabItem;
            var vm = tabControl.DataContext as RCViewModel;

            if (selectedTabitem != null)
            {
                if (vm != null)
                {
                    // The match is on the TabItem's XAML Name, so renaming that tab in XAML
                    // silently stops the toolbar refresh; a null selection, another data context
                    // or any other tab does nothing.
                    if (selectedTabitem.Name == "Setup")
                    {
                        vm.updateToolbarCommands(Globals.TabNamen.Setup);
                    }
                }
            }
        }
    }
}
