using System.Windows.Controls;

namespace ZalnoZo.View.Allgemein
{
    /// <summary>
    /// Interaction logic for EC602.xaml
    /// </summary>
    public partial class EC602 : UserControl
    {
        public EC602()
        {
            // Only loads the XAML, which holds the checkboxes ECCheckbox and ECE.
            InitializeComponent();
        }
    }
}
