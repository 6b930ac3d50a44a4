/*
 * Code-behind for a diagnosis control that, once loaded, takes its RCDRMDiagnoseViewModel from the
 * DataContext and asks it to load devices from the temporary XML.
 */
using System;
using System.Windows.Controls;
using System.Windows;

using System.Windows.Threading;
using ZalnoZo.ViewModel.Ruffunktionen.RCDRM;
using ZalnoZo.Data;


namespace ZalnoZo.View.Ruffunktionen.DRM
{
    /// <summary>
    /// Interaction logic for DRMDiagnose.xaml
    /// </summary>
    public partial class DRMDiagnose : UserControl
    {
        public DRMDiagnose()
        {
            this.Loaded += new RoutedEventHandler(this.onLoad);
            InitializeComponent();
            
        }

        private void onLoad(object sender , EventArgs e)
        {
            // The DataContext must already be an RCDRMDiagnoseViewModel when Loaded fires;
            // otherwise the as-cast yields null and the next call throws.
            RCDRMDiagnoseViewModel viewmodel = (this.DataContext as RCDRMDiagnoseViewModel);
            viewmodel.LadeGeräte(Globals.XMLTypes.tempXML);
        }
    }
}
