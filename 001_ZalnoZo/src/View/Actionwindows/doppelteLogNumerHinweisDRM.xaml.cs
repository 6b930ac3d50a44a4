/*
 * Hint window that closes on its button. It applies the configured culture to the current thread,
 * sets the shared menu background and loads its XAML. When it closes, a forced garbage collection
 * runs, and any exception is shown through MessageController.
 */
using System;
using System.Windows;
using ZalnoZo.Properties;
using ZalnoZo.Data;
using System.Windows.Controls;
using ZalnoZo.Controller;
using System.Threading;

namespace ZalnoZo.View.Actionwindows
{
    /// <summary>
    /// Interaction logic for doppelteLogNumerHinweisDRM.xaml
    /// </summary>
    public partial class doppelteLogNumerHinweisDRM : Window
    {
        #region constructor and init
        public doppelteLogNumerHinweisDRM()
        {
            // Both cultures are set first so that InitializeComponent loads localized XAML
            // resources in the configured culture for this thread.
            Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(Settings.Default.CultureInfo);
            Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo(Settings.Default.CultureInfo);
            // Because this runs before InitializeComponent, a Background given in the XAML would
            // override the shared menu brush.
            this.Background = Globals.MENUBACKGROUND;
            InitializeComponent();
            this.Closed += new EventHandler(doppelteLogNumerHinweis_Closed);
        }
        #endregion
       
        #region methods
        /// <summary>
        /// Schließt das Fenster mit Button
        /// </summary>
        /// <param name="sender">Sender des Events</param>
        /// <param name="e">Button</param>
        private void Button_Click(Object sender, RoutedEventArgs e)
        {
            this.Close();
        }
        #endregion
        #region events
        private void doppelteLogNumerHinweis_Closed(object sender, EventArgs e)
        {
            ViewModelUpdateController updateController = ViewModelUpdateController.Instance;
            try
            {
                GC.Collect();
            }
            catch(Exception ex)
            {
                // If collecting throws, it is retried once before the error box appears, matching
                // the DIM hint window.
                GC.Collect();
                MessageController.ErrorBox(ex, "", true);
            }
        }
        #endregion
    }
}
