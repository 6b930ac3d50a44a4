/*
 * Window for a data import: the constructor applies the culture from the settings, loads the XAML
 * and sets the shared menu background; the cancel button closes it without any further action in
 * this code-behind.
 */
using System.Windows;
using System.Windows.Controls;
using System.Threading;
using System.Globalization;
using ZalnoZo.Controller;
using ZalnoZo.ViewModel.Import;
using Microsoft.Win32;
using System.IO.Compression;

namespace ZalnoZo.View.Import
{
    /// <summary>
    /// Interaction logic for ImportDataView.xaml
    /// </summary>
    public partial class ImportDataView : Window
    {
        public ImportDataView()
        {
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(Properties.Settings.Default.CultureInfo);
            Thread.CurrentThread.CurrentCulture = new CultureInfo(Properties.Settings.Default.CultureInfo);

            InitializeComponent();

            // Set after InitializeComponent, overriding any background from the XAML.
            this.Background = Data.Globals.MENUBACKGROUND;
        }

        private void ButtonCancelClick(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
