/*
 * Code-behind for a WPF control that leaves its work to its view model. When the control loads,
 * the view model loads devices from the temp XML. As each of three combo boxes loads, the view
 * model sets up that box's selection. Each handler finds the view model by casting a DataContext.
 */
using System.Windows.Controls;

namespace ZalnoZo.View.Ruffunktionen.DRM
{
    /// <summary>
    /// Interaktionslogik für DRMEintraege.xaml
    /// </summary>
    public partial class DRMEintraege : UserControl
    {
        public DRMEintraege()
        {
            Loaded += onLoad;
            InitializeComponent();
        }

        private void ComboBox_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // Uses the combo box's own DataContext. If it is not this view model, the cast yields
            // null and no selection is set up.
            var viewModel = (sender as ComboBox).DataContext as ZalnoZo.ViewModel.Ruffunktionen.RCDIM.RC_DIMDRMCOMEinträgeViewModel;
            if (viewModel != null)
            {
                viewModel.initSelectedRC();
            }
        }

        private void ComboBox_Loaded_1(object sender, System.Windows.RoutedEventArgs e)
        {
            var viewModel = (sender as ComboBox).DataContext as ZalnoZo.ViewModel.Ruffunktionen.RCDIM.RC_DIMDRMCOMEinträgeViewModel;
            if (viewModel != null)
            {
                viewModel.initSelectedKelemmeAn();
            }
        }

        private void ComboBox_Loaded_2(object sender, System.Windows.RoutedEventArgs e)
        {
            var viewModel = (sender as ComboBox).DataContext as ZalnoZo.ViewModel.Ruffunktionen.RCDIM.RC_DIMDRMCOMEinträgeViewModel;
            if (viewModel != null)
            {
                viewModel.initSelectedKlemme();
            }
        }

        private void onLoad(object sender, System.EventArgs e)
        {
            // The control's DataContext must already be this view model when Loaded fires, because
            // the cast result is used directly.
            ZalnoZo.ViewModel.Ruffunktionen.RCDIM.RC_DIMDRMCOMEinträgeViewModel ViewModel = DataContext as ZalnoZo.ViewModel.Ruffunktionen.RCDIM.RC_DIMDRMCOMEinträgeViewModel;
            ViewModel.LadeGeräte(Data.Globals.XMLTypes.tempXML);
        }
    }
}
