using System;
using System.Windows.Controls;

namespace ZalnoZo.View.Ruffunktionen.RCCOM
{
	/// <summary>
	/// Interaction logic for Eingabeformular.xaml
	/// </summary>
	public partial class Eingabeformular : UserControl
	{
		/// <summary>
		/// Loaded is raised only after construction, so the handler order here has no effect.
		/// </summary>
		public Eingabeformular()
		{
			InitializeComponent();
			#region Parameter für das ViewModel laden
			this.Loaded += new System.Windows.RoutedEventHandler(onLoad);

			#endregion

		}

		#region Comboboxen einbinden

		/// <summary>
		/// Der Combobox wird das aktuelle Gerät der Liste zugewiesen
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ComboBox_Loaded(object sender, System.Windows.RoutedEventArgs e)
		{
			ZalnoZo.ViewModel.Ruffunktionen.RCDIM.RC_DIMDRMCOMEinträgeViewModel threeWayCallingViewModel = ((ComboBox)sender).DataContext as ZalnoZo.ViewModel.Ruffunktionen.RCDIM.RC_DIMDRMCOMEinträgeViewModel;

			if (threeWayCallingViewModel != null)
			{
				threeWayCallingViewModel.initSelectedRC();
			}
		}

		/// <summary>
		/// Der Combobox wird das aktuelle Gerät der Liste zugewiesen
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ComboBox_Loaded_1(object sender, System.Windows.RoutedEventArgs e)
		{
      ZalnoZo.ViewModel.Ruffunktionen.RCDIM.RC_DIMDRMCOMEinträgeViewModel threeWayCallingViewModel = ((ComboBox)sender).DataContext as ZalnoZo.ViewModel.Ruffunktionen.RCDIM.RC_DIMDRMCOMEinträgeViewModel;

      if (threeWayCallingViewModel != null)
      {
        threeWayCallingViewModel.initSelectedKelemmeAn();
      }
		}

    /// <summary>
		/// Der Combobox wird das aktuelle Gerät der Liste zugewiesen
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
    private void ComboBox_Loaded_2(object sender, System.Windows.RoutedEventArgs e)
    {
      ZalnoZo.ViewModel.Ruffunktionen.RCDIM.RC_DIMDRMCOMEinträgeViewModel threeWayCallingViewModel = ((ComboBox)sender).DataContext as ZalnoZo.ViewModel.Ruffunktionen.RCDIM.RC_DIMDRMCOMEinträgeViewModel;

      if (threeWayCallingViewModel != null)
      {
        threeWayCallingViewModel.initSelectedKlemme();
      }
    }


    #endregion

		/// <summary>
		/// The DataContext must be an RC_DIMDRMCOMEinträgeViewModel, since it is used without a
		/// null check. Each repeated Loaded reloads devices from the working file.
		/// </summary>
		private void onLoad(object sender, EventArgs e)
		{
			ZalnoZo.ViewModel.Ruffunktionen.RCDIM.RC_DIMDRMCOMEinträgeViewModel dimViewModel = this.DataContext as ZalnoZo.ViewModel.Ruffunktionen.RCDIM.RC_DIMDRMCOMEinträgeViewModel;
			dimViewModel.LadeGeräte(Data.Globals.XMLTypes.tempXML);
		}
	}
}
