using System.Windows;

namespace ZalnoZo.View.Optionen.Drucken
{
    /// <summary>
    /// Interaction logic for DruckenAuswahlOptionen.xaml
    /// </summary>
    public partial class DruckenAuswahlOptionen
    {
        /// <summary>
        /// This window has no code-behind logic; its content comes only from the XAML.
        /// </summary>
        public DruckenAuswahlOptionen()
        {
            InitializeComponent();
        }
    }
}
