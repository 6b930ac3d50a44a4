/*
 * Window code-behind that applies the shared menu background before building its XAML content and
 * closes when its button is clicked.
 */
using System.Windows;
using ZalnoZo.Data;

namespace ZalnoZo.View.Ruffunktionen.DRM
{
    public partial class DRMExpertenSetting : Window
    {
        public DRMExpertenSetting()
        {
            Background = Globals.MENUBACKGROUND;
            InitializeComponent();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
