using System.Windows.Controls;

namespace ZalnoZo.View.Allgemein
{
    /// <summary>
    /// Interaktionslogik für GeraetelisteView.xaml
    /// </summary>
    public partial class GeraetelisteView : System.Windows.Controls.UserControl
    {
        public GeraetelisteView()
        {
            // Only loads the XAML, which holds the Firmwareupdate button.
            this.InitializeComponent();
        }
    }
}
