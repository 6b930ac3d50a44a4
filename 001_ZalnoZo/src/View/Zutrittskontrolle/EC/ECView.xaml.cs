/*
 * Switches the EC view model's toolbar commands to match the tab the user selects, by mapping each
 * known tab's XAML name to a TabNamen value.
 */
using static ZalnoZo.Data.Globals;
using ZalnoZo.ViewModel.Zutrittskontrolle.EC;
using System.Windows.Controls;

namespace ZalnoZo.View.Zutrittskontrolle.EC
{
    /// <summary>
    /// Interaktionslogik für ECView.xaml
    /// </summary>
    public partial class ECView : UserControl
    {
        public ECView()
            : base()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Runs on each selection change of the tab control; nothing happens unless the selected
        /// item is a TabItem and the DataContext is an ECViewModel.
        /// </summary>
        private void TabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            TabControl tabControl = (TabControl)sender;
            TabItem tabItem = tabControl.SelectedItem as TabItem;
            ECViewModel viewModel = tabControl.DataContext as ECViewModel;

            if (tabItem != null && viewModel != null)
            {
                // Tab names are compared exactly, and a tab whose name matches none of these
                // leaves the toolbar as it was; note that ExterneÖffnerRuf maps to
                // RufExtÖffnertaste.
                if (tabItem.Name == "Setup") viewModel.updateToolbarCommands(TabNamen.Setup);
                if (tabItem.Name == "Schaltkontakte") viewModel.updateToolbarCommands(TabNamen.Schaltkontakte);
                if (tabItem.Name == "Schleusen") viewModel.updateToolbarCommands(TabNamen.Schleusen);
                if (tabItem.Name == "ExterneÖffner") viewModel.updateToolbarCommands(TabNamen.ExterneÖffnertaste);
                if (tabItem.Name == "InterneÖffner") viewModel.updateToolbarCommands(TabNamen.InterneÖffnertaste);
                if (tabItem.Name == "ExterneÖffnerRuf") viewModel.updateToolbarCommands(TabNamen.RufExtÖffnertaste);
            }
        }
    }
}
