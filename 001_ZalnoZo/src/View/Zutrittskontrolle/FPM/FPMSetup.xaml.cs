using System.Windows.Controls;

namespace ZalnoZo.View.Zutrittskontrolle.FPM
{
    /// <summary>
    /// Interaction logic for FPMSetup.xaml
    /// </summary>
    public partial class FPMSetup : UserControl
    {
        /// <summary>
        /// The XAML holds only an empty Grid, so nothing is set up here.
        /// </summary>
        public FPMSetup()
        {
            InitializeComponent();
        }
    }
}
