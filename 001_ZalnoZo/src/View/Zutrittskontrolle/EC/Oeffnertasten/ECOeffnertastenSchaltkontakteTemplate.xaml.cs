using System.Windows.Controls;

namespace ZalnoZo.View.Zutrittskontrolle.EC.Oeffnertasten
{
    /// <summary>
    /// Interaktionslogik für ECOeffnertastenSchaltkontakteTemplate.xaml
    /// </summary>
    public partial class ECOeffnertastenSchaltkontakteTemplate : UserControl
    {
        /// <summary>
        /// The view holds only the eight switching-contact check boxes.
        /// </summary>
        public ECOeffnertastenSchaltkontakteTemplate()
        {
            InitializeComponent();
        }
    }
}
