/*
 * Code-behind for a diagnosis user control that, once the control has loaded, tells its view model
 * to load devices from the temporary XML source.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using ZalnoZo.ViewModel.Ruffunktionen.RCDRM;
using ZalnoZo.Helpers;
using ZalnoZo.ViewModel.Ruffunktionen;
using ZalnoZo.Controller;
using ZalnoZo.DataAccess;

namespace ZalnoZo.View.Ruffunktionen.RCDIM
{
    /// <summary>
    /// Interaction logic for RCDIMDiagnose.xaml
    /// </summary>
    public partial class RCDIMDiagnose : UserControl
    {
        

        #region Konstruktoren
        public RCDIMDiagnose()
        {
            InitializeComponent();
            // Loading waits for the Loaded event because the DataContext, usually inherited from
            // the parent, is not yet set while the constructor runs.
            this.Loaded += onLoad;
        }

        private void onLoad(object sender, EventArgs e)
        {
            // The DataContext must be an RCDRMDiagnoseViewModel by now, because the as-cast gives
            // null for any other type.
            RCDRMDiagnoseViewModel viewModel = this.DataContext as RCDRMDiagnoseViewModel;
            viewModel.LadeGeräte(Data.Globals.XMLTypes.tempXML);
        }

        #endregion
    }
}
