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

        /// <summary>
        /// Opens the firmware update dialog, as the page command with id 8 does.
        /// </summary>
        private void Firmwareupdate_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            ZalnoZo.Controller.CommandController.Instance.openFirmwareUpdateDialog();
        }
    }
}
