/*
 * Hosts the COM tabs, disabling each tab the access controller denies. It also tells the view
 * model which tab is selected, so the toolbar shows that tab's commands.
 */
using System.Windows.Controls;
using ZalnoZo.Data;
using ZalnoZo.Helpers;
using ZalnoZo.ViewModel.Ruffunktionen.RCCOM;

namespace ZalnoZo.View.Ruffunktionen.RCCOM
{
	/// <summary>
	/// Interaction logic for RCCOMView.xaml
	/// </summary>
	public partial class RCCOMView : UserControl
	{
		public RCCOMView()
		{
			InitializeComponent();
			// This must follow InitializeComponent, because that call creates the named tab fields
			// used here.
			Enable_DisableControlls();
		}
 
    /// <summary>
    /// Enables and disables the controlls identified by there constant string
    /// </summary>
    private void Enable_DisableControlls()
    {
      Eingabeformular.IsEnabled = GeräteAccessNodeController.Instance.GetAccessForControl(Globals.COM_EINGABEFORMULAR_TAB);
      Diagnoseanzeige.IsEnabled = GeräteAccessNodeController.Instance.GetAccessForControl(Globals.COM_DIAGNOSE);
    }

		private void TabControl_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
		{
			TabControl parent = (TabControl)sender;
			TabItem item = parent.SelectedItem as TabItem;
			RCCOMViewModel parentViewModel = parent.DataContext as RCCOMViewModel;

			// Only a TabItem selection with an RCCOMViewModel DataContext is handled; anything
			// else is ignored.
			if (item != null && parentViewModel != null)
			{
				// Names are compared with each tab's Name exactly; a name that matches no tab
				// leaves the toolbar unchanged.
				if (item.Name == "Eingabeformular")
				{
					parentViewModel.updateToolbarCommands(Globals.TabNamen.Eingabeformular);
				}
				if (item.Name == "Diagnoseanzeige")
				{
					parentViewModel.updateToolbarCommands(Globals.TabNamen.Diagnoseanzeige);
				}
			}
		}

	}
}
