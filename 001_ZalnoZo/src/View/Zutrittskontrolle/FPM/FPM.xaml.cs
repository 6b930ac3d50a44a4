/*
 * Updates the FPM view model's toolbar commands to fit the tab the user selects.
 */
using static ZalnoZo.Data.Globals;
using ZalnoZo.ViewModel.Zutrittskontrolle.FPM;
using System.Windows.Controls;

namespace ZalnoZo.View.Zutrittskontrolle.FPM
{
    /// <summary>
    /// Interaktionslogik für FPM.xaml
    /// </summary>
    public partial class FPM : UserControl
    {
        public FPM()
        {
            InitializeComponent();
        }

        private void TabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            TabControl tabControl = (TabControl)sender;
            TabItem tabItem = tabControl.SelectedItem as TabItem;
            FPMViewModel viewModel = tabControl.DataContext as FPMViewModel;

            // Two tab names are recognised, ECFPM and Setup, each mapped to the TabNamen value of
            // the same name; any other tab, a selection that isn't a TabItem or a DataContext that
            // isn't an FPMViewModel leaves the toolbar unchanged.
            if (tabItem != null && viewModel != null)
            {
                if (tabItem.Name == "ECFPM") viewModel.updateToolbarCommands(TabNamen.ECFPM);
                if (tabItem.Name == "Setup") viewModel.updateToolbarCommands(TabNamen.Setup);
            }
        }
    }
}
