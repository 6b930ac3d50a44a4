/*
 * Loads the device list from the temporary XML into the diagnosis view model each time the control
 * is loaded.
 */
using System;
using System.Windows.Controls;

namespace ZalnoZo.View.Ruffunktionen.RCCOM
{
	/// <summary>
	/// Interaction logic for Diagnoseanzeige.xaml
	/// </summary>
	public partial class Diagnoseanzeige : UserControl
	{
		public Diagnoseanzeige()
		{
			InitializeComponent();
			this.Loaded += new System.Windows.RoutedEventHandler(onLoad);
		}

		private void onLoad(object sender, EventArgs e)
		{
			// If DataContext is not an RCDRMDiagnoseViewModel, the as-cast yields null and the
			// next line throws.
			ZalnoZo.ViewModel.Ruffunktionen.RCDRM.RCDRMDiagnoseViewModel diagnoseViewModel = this.DataContext as ZalnoZo.ViewModel.Ruffunktionen.RCDRM.RCDRMDiagnoseViewModel;
			diagnoseViewModel.LadeGeräte(Data.Globals.XMLTypes.tempXML);
		}
	}
}
