using System.Windows.Controls;

namespace ZalnoZo.View.Zutrittskontrolle.EC.Oeffnertasten
{
    /// <summary>
    /// Interaktionslogik für ECOeffnertastenSchleusenTemplate.xaml
    /// </summary>
    public partial class ECOeffnertastenSchleusenTemplate : UserControl
    {
        /// <summary>
        /// The view holds the four airlock check boxes, A to D, each with its second contact's name.
        /// </summary>
        public ECOeffnertastenSchleusenTemplate()
        {
            InitializeComponent();
        }
    }
}
