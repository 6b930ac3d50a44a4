/*
 * Each time the control is loaded, loads the device list from the temporary XML into its entries
 * view model, which is of the RCDIM entries type.
 */
using System;
using System.Windows.Controls;

namespace ZalnoZo.View.Ruffunktionen.RCDRM
{
	/// <summary>
	/// Interaction logic for RCDRMEintraege.xaml
	/// </summary>
	public partial class RCDRMEintraege : UserControl
	{
		public RCDRMEintraege()
		{
			this.Loaded += new System.Windows.RoutedEventHandler(onLoad);
			InitializeComponent();
		}
		private void onLoad(object sender, EventArgs e)
		{
			// Any other DataContext type makes the as-cast null, and the next call then throws.
			ZalnoZo.ViewModel.Ruffunktionen.RCDIM.RC_DIMDRMCOMEinträgeViewModel dimViewModel = this.DataContext as ZalnoZo.ViewModel.Ruffunktionen.RCDIM.RC_DIMDRMCOMEinträgeViewModel;
			dimViewModel.LadeGeräte(Data.Globals.XMLTypes.tempXML);
		}
	}
}
