/*
 * A window shown for progress that sets the current thread's cultures from the CultureInfo
 * setting, then applies the shared menu background.
 */
using System.Windows;
using System.Windows.Controls;
using System.Globalization;
using System.Threading;
using ZalnoZo.Properties;
using ZalnoZo.Data;


namespace ZalnoZo.CustomControlls
{
    /// <summary>
    /// Interaction logic for CustomProgressBarWindow.xaml
    /// </summary>
    public partial class CustomProgressBarWindow : Window
    {
        public CustomProgressBarWindow()
        {
            // Both cultures belong to the thread, so they stay in effect for later code on it, not
            // just this window.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(Settings.Default.CultureInfo);
            Thread.CurrentThread.CurrentCulture = new CultureInfo(Settings.Default.CultureInfo);

            this.Background = Globals.MENUBACKGROUND;


            this.InitializeComponent();
        }
    }
}
