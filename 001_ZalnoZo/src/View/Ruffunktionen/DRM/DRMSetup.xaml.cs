using System.Windows.Controls;

namespace ZalnoZo.View.Ruffunktionen.DRM
{
    /// <summary>
    /// Interaction logic for DRMSetup.xaml
    /// </summary>
    public partial class DRMSetup : UserControl
    {
        /// <summary>
        /// Language setup screen; it has no load-time logic.
        /// </summary>
        public DRMSetup()
        {
            InitializeComponent();
        }
    }
}
