/*
 * Hosts the five DIM tabs and enables each one only if the access controller grants its constant.
 * It also passes the selected tab to the view model so the toolbar shows that tab's commands.
 */
using System.Windows.Controls;
using ZalnoZo.Data;
using ZalnoZo.Helpers;
using ZalnoZo.ViewModel.Ruffunktionen.RCDIM;

namespace ZalnoZo.View.Ruffunktionen.RCDIM
{
	/// <summary>
	/// Interaction logic for RCDIMView.xaml
	/// </summary>
	public partial class RCDIMView : UserControl
	{
		public RCDIMView()
		{
			this.InitializeComponent();
			// This needs the named tab fields created by InitializeComponent, so it must follow
			// it. The rights are read once, at construction.
			Enable_DisableControlls();
		}
    
    /// <summary>
    /// Enables and disables the controlls identified by there constant string
    /// </summary>
    private void Enable_DisableControlls()
    {
      // A false answer disables the whole tab together with its contents.
      Setup.IsEnabled = GeräteAccessNodeController.Instance.GetAccessForControl(Globals.DIM_SETUP_TAB);
      Ruhetext.IsEnabled = GeräteAccessNodeController.Instance.GetAccessForControl(Globals.DIM_RUHETEXT_TAB);
      Servicenamen.IsEnabled = GeräteAccessNodeController.Instance.GetAccessForControl(Globals.DIM_SERVICENAMEN_TAB);
      Einträge.IsEnabled = GeräteAccessNodeController.Instance.GetAccessForControl(Globals.DIM_EINTRÄGE_TAB);
      Diagnose.IsEnabled = GeräteAccessNodeController.Instance.GetAccessForControl(Globals.DIM_DIAGNOSE_TAB);
    }

		private void TabControl_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
		{
			TabControl parent = (TabControl)sender;
			TabItem item = parent.SelectedItem as TabItem;
			RCDIMViewModel parentViewModel = parent.DataContext as RCDIMViewModel;

			// Ignores selections that are not TabItems, and views whose DataContext is not an
			// RCDIMViewModel.
			if (item != null && parentViewModel != null)
			{
				// Names are compared exactly and case-sensitively with each tab's Name; a name
				// that matches no tab leaves the toolbar as it was.
				if (item.Name == "Einträge")
				{
					parentViewModel.updateToolbarCommands(Globals.TabNamen.Einträge);
				}
				if (item.Name == "Servicenamen")
				{
					parentViewModel.updateToolbarCommands(Globals.TabNamen.Servicenamen);
				}
				// The tab is named Ruhetext but maps to TabNamen.Ruhetexte.
				if (item.Name == "Ruhetext")
				{
					parentViewModel.updateToolbarCommands(Globals.TabNamen.Ruhetexte);
				}
				if (item.Name == "Setup")
				{
					parentViewModel.updateToolbarCommands(Globals.TabNamen.Setup);
				}
				if (item.Name == "Diagnose")
				{
					parentViewModel.updateToolbarCommands(Globals.TabNamen.Diagnose);
				}
			}
		}

	}
}
