/*
 * Once the control is loaded, has the ECELMKartenViewModel held in DataContext load its devices,
 * passing XMLTypes.tempXML.
 */
using static ZalnoZo.Data.Globals;
using ZalnoZo.ViewModel.Zutrittskontrolle.ELM;
using System.Windows.Controls;

namespace ZalnoZo.View.Zutrittskontrolle.ELM
{
    /// <summary>
    /// Interaction logic for ECKartenView.xaml
    /// </summary>
    public partial class ECKartenView : UserControl
    {
        public ECKartenView()
        {
            this.Loaded += new System.Windows.RoutedEventHandler(onLoad);
            InitializeComponent();
        }

        /// <summary>
        /// WPF can raise Loaded more than once, for example when the control is added to the visual
        /// tree again, and each time the devices load anew.
        /// </summary>
        private void onLoad(object sender, System.EventArgs e)
        {
            ECELMKartenViewModel viewModel = this.DataContext as ECELMKartenViewModel;
            viewModel.LadeGeräte(XMLTypes.tempXML);
        }
    }
}
