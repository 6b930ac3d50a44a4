using System.Windows;

namespace ZalnoZo.View.Actionwindows
{
    /// <summary>
    /// Interaction logic for CustomWaitDialog.xaml
    /// </summary>
    public partial class CustomWaitDialog : Window
    {
        public CustomWaitDialog()
        {
            // The code-behind only loads the XAML. The window is topmost, borderless and centered
            // as set there.
            InitializeComponent();
        }
    }
}
