/*
 * Code-behind for a WPF control that, once loaded, has its DRMRuhetexteViewModel load devices from
 * the temp XML.
 */
using System.Windows.Controls;

namespace ZalnoZo.View.Ruffunktionen.DRM
{
    /// <summary>
    /// Interaktionslogik für DRMRuhetext.xaml
    /// </summary>
    public partial class DRMRuhetext: UserControl
    {
        public DRMRuhetext()
        {
            Loaded += onLoad;
            InitializeComponent();
        }

        private void onLoad(object sender, System.EventArgs e)
        {
            // The DataContext must already be this view model when Loaded fires, because the cast
            // result is used without a check.
            ZalnoZo.ViewModel.Ruffunktionen.DRM.DRMRuhetexteViewModel ViewModel = DataContext as ZalnoZo.ViewModel.Ruffunktionen.DRM.DRMRuhetexteViewModel;
            ViewModel.LadeGeräte(Data.Globals.XMLTypes.tempXML);
        }
    }
}
