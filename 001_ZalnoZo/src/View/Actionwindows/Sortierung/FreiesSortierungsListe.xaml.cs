/*
 * Window that applies the configured culture to the UI thread, builds its XAML content, takes its
 * background from a global brush, and forces a garbage collection when it closes. Its close
 * handler simply closes the window, which raises Closed and runs that collection.
 */
using System;
using System.Windows;

namespace ZalnoZo.View.Actionwindows.Sortierung
{
    /// <summary>
    /// Code-Behind für die FreiesSortierungsListe.xaml
    /// </summary>
    public partial class freieSortierungsListe : System.Windows.Window
    {
        public freieSortierungsListe()
        {
            // Both cultures are set before InitializeComponent so that the XAML and any resources
            // it loads use the configured culture. They apply to the whole current thread, not
            // just this window.
            System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(Properties.Settings.Default.CultureInfo);
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo(Properties.Settings.Default.CultureInfo);
            InitializeComponent();
            // The cast requires Globals.MENUBACKGROUND to hold a Brush. Any other object type
            // throws InvalidCastException here, inside the constructor.
            this.Background = (System.Windows.Media.Brush)Data.Globals.MENUBACKGROUND;
            // Subscribed once per instance, so each window triggers exactly one collection when it
            // closes.
            this.Closed += new System.EventHandler(OverallOptionWindow_Closed);
        }

        private void OverallOptionWindow_Closed(object sender, EventArgs e)
        {
            try
            {
                // Collection is requested right after the window closes, so the memory its visual
                // tree held can be reclaimed.
                GC.Collect();
            }
            catch (Exception ex)
            {
                GC.Collect();
                ZalnoZo.Controller.MessageController.ErrorBox(ex, "", true);
            }
        }

        private void CloseOnLoad(object sender, EventArgs e)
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

        private void close_Listenansicht(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void DataGrid_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
        }
    }
}
