using System;
using System.Windows.Controls;

namespace ZalnoZo.View.Ruffunktionen.RCDIM
{
	/// <summary>
	/// Interaction logic for RCDIMServicenamen.xaml
	/// </summary>
	public partial class RCDIMServicenamen : UserControl
	{
		/// <summary>
		/// Loaded is raised only after construction, so subscribing before InitializeComponent
		/// works the same as after it.
		/// </summary>
		public RCDIMServicenamen()
		{
			this.Loaded += new System.Windows.RoutedEventHandler(onLoad);
			this.InitializeComponent();
		}

		#region Comboboxen einbinden

		/// <summary>
		/// Der Combobox wird das aktuelle Gerät der Liste zugewiesen
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ComboBox_Loaded(object sender, System.Windows.RoutedEventArgs e)
		{
      ZalnoZo.ViewModel.Ruffunktionen.RCDIM.ServiceNamenViewModel threeWayCallingViewModel = ((ComboBox)sender).DataContext as ZalnoZo.ViewModel.Ruffunktionen.RCDIM.ServiceNamenViewModel;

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
      ZalnoZo.ViewModel.Ruffunktionen.RCDIM.ServiceNamenViewModel threeWayCallingViewModel = ((ComboBox)sender).DataContext as ZalnoZo.ViewModel.Ruffunktionen.RCDIM.ServiceNamenViewModel;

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
      ZalnoZo.ViewModel.Ruffunktionen.RCDIM.ServiceNamenViewModel threeWayCallingViewModel = ((ComboBox)sender).DataContext as ZalnoZo.ViewModel.Ruffunktionen.RCDIM.ServiceNamenViewModel;

      if (threeWayCallingViewModel != null)
      {
        threeWayCallingViewModel.initSelectedKlemme();
      }
    }
    #endregion

		/// <summary>
		/// The DataContext must already be a ServiceNamenViewModel here, since it is used
		/// unchecked. Loaded fires again whenever the page re-enters the visual tree, so devices
		/// reload from the working file each time.
		/// </summary>
		private void onLoad(object sender, EventArgs e)
		{
			ZalnoZo.ViewModel.Ruffunktionen.RCDIM.ServiceNamenViewModel dimViewModel = this.DataContext as ZalnoZo.ViewModel.Ruffunktionen.RCDIM.ServiceNamenViewModel;
			dimViewModel.LadeGeräte(Data.Globals.XMLTypes.tempXML);
		}
	}
}
