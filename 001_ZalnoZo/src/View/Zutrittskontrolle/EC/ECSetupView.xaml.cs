/*
 * Code-behind for a WPF user control that only builds its XAML-defined content and adds no logic
 * of its own.
 */
using System.Windows;
using System.Windows.Controls;
using ZalnoZo.ViewModel.Zutrittskontrolle.EC;

namespace ZalnoZo.View.Zutrittskontrolle.EC
{
    /// <summary>
    /// Interaktionslogik für ECSetupView.xaml
    /// </summary>
    public partial class ECSetupView : UserControl
    {
        public ECSetupView()
        {
            InitializeComponent();
        }
    }
}
