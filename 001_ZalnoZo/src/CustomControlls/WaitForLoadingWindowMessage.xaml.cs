/*
 * Loading-message window that pauses the thread creating it, applies the configured culture to
 * that thread, then builds its XAML and sets a shared menu background.
 */
using System.Windows;
using System.Windows.Controls;

namespace ZalnoZo.CustomControlls
{
	public partial class WaitForLoadingWindowMessage : Window
	{
        public WaitForLoadingWindowMessage()
		{
            // Blocks the calling thread for one second before anything is built; if this runs on
            // the UI thread, the interface does not respond during that time.
            System.Threading.Thread.Sleep(1000);
            // Runs before InitializeComponent and changes the culture for the whole thread, not
            // just this window; a culture name that is not recognised throws
            // CultureNotFoundException.
            System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(ZalnoZo.Properties.Settings.Default.CultureInfo);
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo(ZalnoZo.Properties.Settings.Default.CultureInfo);
			this.InitializeComponent();
            // Assigned after InitializeComponent, so it overrides any Background set in the XAML.
            this.Background = ZalnoZo.Data.Globals.MENUBACKGROUND;
		}
	}
}
