/*
 * Tab-control code-behind that, when the tab named Codes becomes selected, makes the
 * ECCOMViewModel data context refresh its toolbar commands for Globals.TabNamen.ECCom.
 */
using System.Windows.Controls;
using ZalnoZo.Data;
using ZalnoZo.ViewModel.Zutrittskontrolle.COM;

namespace ZalnoZo.View.Zutrittskontrolle.COM
{
    public partial class ECCode : UserControl
    {
        public ECCode()
        {
            InitializeComponent();
        }


        private void TabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

            var tabControl = (TabControl)sender;
            var selectedTabitem = (tabControl).SelectedItem as TabItem;
            var vm = tabControl.DataContext as ECCOMViewModel;

            if (selectedTabitem != null)
            {
                if (vm != null)
                {
                    // The match is on the TabItem's XAML Name, so renaming that tab in XAML
                    // silently stops the refresh; a null selection, another data context or any
                    // other tab does nothing.
                    if (selectedTabitem.Name == "Codes")
                    {
                        vm.updateToolbarCommands(Globals.TabNamen.ECCom);
                    }
                }
            }
        }
    }
}
