using System.Windows.Controls;

namespace ZalnoZo.View.Allgemein
{
    /// <summary>
    /// Interaction logic for BIM650View.xaml
    /// </summary>
    public partial class BIM650View : UserControl
    {
        public BIM650View()
        {
            // Only loads the XAML, which holds a single checkbox named EC.
            this.InitializeComponent();
        }
    }
}
