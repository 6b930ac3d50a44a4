/*
 * User control whose tab selection decides which toolbar commands the bound AllgemeinViewModel
 * exposes. The selected tab's Name is matched to a Globals.TabNamen value.
 */
using System.Windows.Controls;
using ZalnoZo.Data;
using ZalnoZo.ViewModel.Allgemein;

namespace ZalnoZo.View.Allgemein
{
    /// <summary>
    /// Interaktionslogik für AllgemeinView.xaml
    /// </summary>
    public partial class AllgemeinView : System.Windows.Controls.UserControl
    {
        public AllgemeinView()
        {
            this.InitializeComponent();
        }

        private void TabControl_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Hard cast, so the handler must only be attached to TabControl instances.
            System.Windows.Controls.TabControl tabControl = (System.Windows.Controls.TabControl)sender;
            // Copies the selected index onto the control named Tabcontrol, keeping it in step with
            // the sender.
            this.Tabcontrol.SelectedIndex = tabControl.SelectedIndex;

            System.Windows.Controls.TabItem tab1 = tabControl.SelectedItem as System.Windows.Controls.TabItem;
            AllgemeinViewModel allViewModel = tabControl.DataContext as AllgemeinViewModel;
            // Nothing happens when the selection is not a TabItem or the DataContext is not an
            // AllgemeinViewModel.
            if (tab1 != null && allViewModel != null)
            {
                // Names must match exactly, including the umlauts. A tab with any other name
                // leaves the toolbar as it was.
                if (tab1.Name == "Setup")
                {
                    allViewModel.updateToolbarCommands(Globals.TabNamen.Setup);
                }
                if (tab1.Name == "Türnamen")
                {
                    allViewModel.updateToolbarCommands(Globals.TabNamen.Türnamen);
                }
                if (tab1.Name == "Geräteliste")
                {
                    allViewModel.updateToolbarCommands(Globals.TabNamen.Geräteliste);
                }
            }
        }

    }
}
