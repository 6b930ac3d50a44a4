/*
 * Help window that takes its culture from the saved settings and uses the menu background. It
 * closes itself when it loses focus or keyboard focus, or when Escape is pressed.
 */
using System.Windows;
using System.Windows.Threading;
using System.Windows.Input;
using System.Windows.Media;
using System.Threading;
using System.Globalization;
using ZalnoZo.Properties;
using ZalnoZo.Controller;
using ZalnoZo.Data;

namespace ZalnoZo.View.Optionen
{
    /// <summary>
    /// Interaction logic for Hilfewindow.xaml
    /// </summary>
    public partial class Hilfewindow
    {
        
        public Hilfewindow()
        {
			Thread.CurrentThread.CurrentUICulture = new CultureInfo(Settings.Default.CultureInfo);
			Thread.CurrentThread.CurrentCulture = new CultureInfo(Settings.Default.CultureInfo);
			InitializeComponent();
            Background = (System.Windows.Media.Brush)Globals.MENUBACKGROUND;
            InitializeComponent();
            // One closeThis handler serves both focus events, because its EventArgs parameter
            // accepts both RoutedEventArgs and KeyboardFocusChangedEventArgs.
            KeyDown += new System.Windows.Input.KeyEventHandler(F1KeyDown);
            LostFocus += new RoutedEventHandler(closeThis);
            LostKeyboardFocus += new KeyboardFocusChangedEventHandler(closeThis);
        }

        private void closeThis(object sender, System.EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Only Escape closes the window. Every other key is ignored here.
        /// </summary>
        private void F1KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Escape)
            {
                Close();
            }
        }

    }
}
