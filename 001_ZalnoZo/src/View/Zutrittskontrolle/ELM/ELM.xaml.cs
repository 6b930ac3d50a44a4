/*
 * Updates the ELM view model's toolbar commands when the user switches tabs.
 */
using static ZalnoZo.Data.Globals;
using ZalnoZo.ViewModel.Zutrittskontrolle.ELM;
using System.Windows.Controls;

namespace ZalnoZo.View.Zutrittskontrolle.ELM
{
    /// <summary>
    /// Interaktionslogik für ELM.xaml
    /// </summary>
    public partial class ELM : UserControl
    {
        public ELM()
        {
            InitializeComponent();
        }

        private void TabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            TabControl tabControl = (TabControl)sender;
            TabItem tabItem = tabControl.SelectedItem as TabItem;
            ELMViewModel viewModel = tabControl.DataContext as ELMViewModel;

            // Only a TabItem named ECELM changes the toolbar; any other tab, a selection that
            // isn't a TabItem or a DataContext that isn't an ELMViewModel leaves it unchanged.
            if (tabItem != null && viewModel != null)
            {
                if (tabItem.Name == "ECELM") viewModel.updateToolbarCommands(TabNamen.ECELM);
            }
        }
    }
}
