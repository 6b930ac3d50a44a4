/*
 * Hosts a user control whose bindings resolve against a SpeicherbedarfSliderViewModel that the
 * control creates for itself.
 */
using System.Windows;
using System.Windows.Controls;
using ZalnoZo.Model;

namespace ZalnoZo.CustomControlls
{
    /// <summary>
    /// Interaction logic for SpeicherbedarfSlider.xaml
    /// </summary>
    public partial class SpeicherbedarfSlider : UserControl
    {
        public SpeicherbedarfSlider()
        {
            InitializeComponent();
            // Each instance gets its own new view model, which replaces any DataContext it would
            // otherwise inherit from its parent.
            this.DataContext = new Model.Zutrittskontrolle.FMP.SpeicherbedarfSliderViewModel();
        }
    }
}
