using System.Windows.Controls;

namespace ZalnoZo.View.Zutrittskontrolle.EC.Oeffnertasten
{
    /// <summary>
    /// Interaktionslogik für ECOeffnertastenSchaltkontakteTemplate.xaml
    /// </summary>
    public partial class ECOeffnertastenSchaltkontakteTemplate : UserControl
    {
        /// <summary>
        /// The view holds the eight switching-contact check boxes, each with the name of its door.
        /// </summary>
        public ECOeffnertastenSchaltkontakteTemplate()
        {
            InitializeComponent();
        }
    }
}
