/*
 * Hint window with a single close button. It sets the thread culture from settings, paints the
 * shared menu background and builds its XAML content. Once closed, it forces a garbage collection
 * and reports any error through MessageController.
 */
using System;
using System.Windows;
using ZalnoZo.Properties;
using ZalnoZo.Data;
using ZalnoZo.Controller;
using System.Threading;

namespace ZalnoZo.View.Actionwindows
{
    /// <summary>
    /// Hinweisfenster wenn beim Import DIM doppelte Lognummern identifiziert wurden
    /// </summary>
    public partial class doppelteLogNumerHinweisDIM : Window
    {
        #region constructor and init
        public doppelteLogNumerHinweisDIM()
        {
            // The culture must be in place before InitializeComponent runs, or localized XAML
            // strings load in the thread's previous culture.
            Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(Settings.Default.CultureInfo);
            Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo(Settings.Default.CultureInfo);

            // The background is assigned before InitializeComponent, so a Background set in the
            // XAML would replace it.
            this.Background = Globals.MENUBACKGROUND;
            InitializeComponent();
            this.Closed += new EventHandler(doppelteLogNumerHinweis_Closed);
        }
        #endregion

        #region Loader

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
            catch (Exception ex)
            {
                // On failure a second collection runs before the error box is shown, the reverse
                // of the order used in DIMListeView.
                GC.Collect();
                MessageController.ErrorBox(ex, "", true);
            }

        }
        #endregion
    }
}
