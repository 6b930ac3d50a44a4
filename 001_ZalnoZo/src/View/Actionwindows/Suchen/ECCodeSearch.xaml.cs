/*
 * Search window that applies the configured culture, builds its XAML, and uses the global menu
 * brush as its background. Pressing Return in a text box runs the search on the bound view model.
 * Closing the window, through its button or otherwise, forces a garbage collection.
 */
using System;
using System.Windows;
using System.Windows.Input;
using ZalnoZo.ViewModel.Actionwindows.Suchen;

namespace ZalnoZo.View.Actionwindows.Suchen
{
    /// <summary>
    /// Interaktionslogik für ECCodeSearch.xaml
    /// </summary>
    public partial class ECCodeSearch : System.Windows.Window
    {
        public ECCodeSearch()
        {
            // Set before InitializeComponent so the XAML builds under the configured culture. This
            // affects the entire UI thread.
            System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(Properties.Settings.Default.CultureInfo);
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo(Properties.Settings.Default.CultureInfo);
            this.InitializeComponent();
            this.Closed += new System.EventHandler(OverallOptionWindow_Closed);
            this.Background = (System.Windows.Media.Brush)Data.Globals.MENUBACKGROUND;
        }

        private void close_SuchFenster(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void OverallOptionWindow_Closed(object sender, EventArgs e)
        {
            try
            {
                GC.Collect();
            }
            catch (Exception ex)
            {
                GC.Collect();
                ZalnoZo.Controller.MessageController.ErrorBox(ex, "", true);
            }
        }

        private void TextBox_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Only the Return key starts a search; every other key passes through unchanged. The
            // type check also rejects a null DataContext, so a window without a
            // SearchBaseViewModel ignores Return.
            if (e.Key == Key.Return && this.DataContext is SearchBaseViewModel)
            {
                ((SearchBaseViewModel)this.DataContext).suchenCommand();
            }
        }

    }
}
