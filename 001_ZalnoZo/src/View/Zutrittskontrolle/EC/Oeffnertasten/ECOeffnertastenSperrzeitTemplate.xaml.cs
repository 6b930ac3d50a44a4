/*
 * Code-behind for a user control that only loads the layout defined in its XAML and adds no logic.
 */
using System.Windows.Controls;

namespace ZalnoZo.View.Zutrittskontrolle.EC.Oeffnertasten
{
    /// <summary>
    /// Interaktionslogik für ECOeffnertastenSperrzeitTemplate.xaml
    /// </summary>
    public partial class ECOeffnertastenSperrzeitTemplate : UserControl
    {
        public ECOeffnertastenSperrzeitTemplate()
        {
            InitializeComponent();
        }
    }
}
