/*
 * Once the control is loaded, has the ECFPMFingerViewModel held in DataContext load its devices,
 * passing XMLTypes.tempXML.
 */
using static ZalnoZo.Data.Globals;
using ZalnoZo.ViewModel.Zutrittskontrolle.FMP;
using System.Windows.Controls;

namespace ZalnoZo.View.Zutrittskontrolle.FPM
{
    /// <summary>
    /// Interaction logic for ECFingerView.xaml
    /// </summary>
    public partial class ECFingerView : UserControl
    {
        public ECFingerView()
        {
            this.Loaded += new System.Windows.RoutedEventHandler(onLoad);
            InitializeComponent();
        }

        /// <summary>
        /// Loaded can fire again when the control re-enters the visual tree, and each time the
        /// devices are loaded anew.
        /// </summary>
        private void onLoad(object sender, System.EventArgs e)
        {
            ECFPMFingerViewModel viewModel = this.DataContext as ECFPMFingerViewModel;
            viewModel.LoadDevices(XMLTypes.tempXML);
        }
    }
}
