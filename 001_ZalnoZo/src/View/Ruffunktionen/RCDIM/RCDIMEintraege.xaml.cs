/*
 * Code-behind for a user control that, once loaded, has its view model load the devices from the
 * temporary XML. Three combo boxes each ask the same view model to set up one initial selection
 * when they finish loading.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using ZalnoZo.ViewModel.Ruffunktionen.RCDIM;
using static ZalnoZo.Data.Globals;

namespace ZalnoZo.View.Ruffunktionen.RCDIM
{
    /// <summary>
    /// Interaktionslogik für RCDIMEinträge.xaml
    /// </summary>
    public partial class RCDIMEinträge : UserControl
    {
        public RCDIMEinträge()
        {
            // onLoad runs when the control is loaded, not in the constructor, so the DataContext
            // it reads is the one present at that point.
            this.Loaded += new RoutedEventHandler(onLoad);
            InitializeComponent();
        }

        private void ComboBox_Loaded(object sender, RoutedEventArgs e)
        {
            // The combo box inherits its DataContext from the control; if it is another type, the
            // as-cast yields null and no selection is set.
            RC_DIMDRMCOMEinträgeViewModel viewModel = ((ComboBox)sender).DataContext as RC_DIMDRMCOMEinträgeViewModel;
            if (viewModel != null)
                viewModel.initSelectedRC();

        }
        private void ComboBox_Loaded_1(object sender, RoutedEventArgs e)
        {
            // Same pattern as ComboBox_Loaded, but sets up the Klemme-an selection.
            RC_DIMDRMCOMEinträgeViewModel viewModel = ((ComboBox)sender).DataContext as RC_DIMDRMCOMEinträgeViewModel;
            if (viewModel != null)
                viewModel.initSelectedKelemmeAn();

        }
        private void ComboBox_Loaded_2(object sender, RoutedEventArgs e)
        {
            // Same pattern again, for the Klemme selection.
            RC_DIMDRMCOMEinträgeViewModel viewModel = ((ComboBox)sender).DataContext as RC_DIMDRMCOMEinträgeViewModel;
            if (viewModel != null)
                viewModel.initSelectedKlemme();

        }
        /// <summary>
        /// Wenn die View geladen ist,
        /// lädt das ViewModel die Geräte aus der temporären XML
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void onLoad(object sender, EventArgs e)
        {
            RC_DIMDRMCOMEinträgeViewModel modelView = this.DataContext as RC_DIMDRMCOMEinträgeViewModel;
            modelView.LadeGeräte(XMLTypes.tempXML);
        }
    }
}
