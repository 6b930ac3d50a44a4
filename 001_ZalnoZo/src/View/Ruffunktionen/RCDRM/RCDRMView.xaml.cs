/*
 * Hosts the four DRM tabs and enables each one from the access controller's answer for its
 * constant. It also passes the selected tab to the view model so the toolbar shows that tab's
 * commands.
 */
using System.Windows.Controls;
using ZalnoZo.Helpers;
using ZalnoZo.Data;
using ZalnoZo.ViewModel.Ruffunktionen.RCDRM;

namespace ZalnoZo.View.Ruffunktionen.RCDRM
{

	/// <summary>
	/// Interaction logic for RCDRMView.xaml
	/// </summary>
	public partial class RCDRMView : UserControl
	{
		public RCDRMView()
		{
			InitializeComponent();
      // This must follow InitializeComponent, which creates the named tab fields; access is read
      // only at construction.
      Enable_DisableControlls();
		}

    /// <summary>
    /// Enables and disables the controlls identified by there constant string
    /// </summary>
    private void Enable_DisableControlls()
    {
      // A false answer disables the whole tab and everything inside it.
      Setup.IsEnabled = GeräteAccessNodeController.Instance.GetAccessForControl(Globals.RCDRM_SETUP_TAB);
      Ruhetext.IsEnabled = GeräteAccessNodeController.Instance.GetAccessForControl(Globals.RCDRM_RUHETEXT_TAB);
      Einträge.IsEnabled = GeräteAccessNodeController.Instance.GetAccessForControl(Globals.RCDRM_EINTRÄGE_TAB);
      Diagnose.IsEnabled = GeräteAccessNodeController.Instance.GetAccessForControl(Globals.RCDRM_DIAGNOSE_TAB);
    }

		private void TabControl_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
		{
			TabControl parent = (TabControl)sender;
			TabItem item = parent.SelectedItem as TabItem;
			RCDRMViewModel parentViewModel = parent.DataContext as RCDRMViewModel;

			// Selections that are not TabItems, or a DataContext other than an RCDRMViewModel, are
			// ignored.
			if (item != null && parentViewModel != null)
			{
				if (item.Name == "Einträge")
				{
					parentViewModel.updateToolbarCommands(Globals.TabNamen.Einträge);
				}
				// The Ruhetext tab maps to TabNamen.Ruhetexte; names that match no tab leave the
				// toolbar unchanged.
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
