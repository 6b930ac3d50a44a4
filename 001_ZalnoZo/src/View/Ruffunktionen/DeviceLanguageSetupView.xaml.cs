/*
 * Code-behind for a user control that only builds its XAML-defined content.
 */
using System.Windows;
using System.Windows.Controls;

namespace ZalnoZo.View.Ruffunktionen
{
    public partial class DeviceLanguageSetupView : UserControl
    {
        public DeviceLanguageSetupView()
        {
            InitializeComponent();
        }
    }
}
