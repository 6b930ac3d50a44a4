using System.Windows.Controls;

namespace ZalnoZo.View.Zutrittskontrolle.EC.Oeffnertasten
{
    /// <summary>
    /// Interaktionslogik für ECOeffnertastenSchleusenTemplate.xaml
    /// </summary>
    public partial class ECOeffnertastenSchleusenTemplate : UserControl
    {
        /// <summary>
        /// The view holds only the four airlock check boxes, A to D.
        /// </summary>
        public ECOeffnertastenSchleusenTemplate()
        {
            InitializeComponent();
        }
    }
}
