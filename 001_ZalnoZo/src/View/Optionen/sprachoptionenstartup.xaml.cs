/*
 * First-start language window. Closing it any way other than through its button shuts the
 * application down via BRIVOTO64LifeCircleManager.QuitApplication, and any failure there is shown
 * in an error box.
 */
using ZalnoZo.Controller;
using ZalnoZo.Properties;
using System.Windows.Media;
using System.Threading;
using System.Globalization;
using System;

namespace ZalnoZo.View.Optionen
{
	/// <summary>
	/// Wird bei der ersten Anzeige aufgerufen
	/// </summary>
	public partial class SprachoptionenStartup
    {
        /// <summary>
        /// Becomes true only in Button_Click. The Closed handler reads it to tell a confirmed close
        /// from any other close, such as the title-bar button.
        /// </summary>
        private bool ok = false;

        public SprachoptionenStartup()
        {
            Background = (System.Windows.Media.Brush)Data.Globals.MENUBACKGROUND;
			Thread.CurrentThread.CurrentUICulture = new CultureInfo(Settings.Default.CultureInfo);
			Thread.CurrentThread.CurrentCulture = new CultureInfo(Settings.Default.CultureInfo);
			InitializeComponent();
            Closed += new System.EventHandler(OverallOptionWindow_Closed);
        }

        private void Button_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Set before Close, because Close raises Closed, which checks this flag.
            ok = true;
            Close();
        }

        private void OverallOptionWindow_Closed(object sender, System.EventArgs e)
        {
            var mgr = BRIVOTO64LifeCircleManager.Instance;
            if (!ok)
            {
                try
                {
                    mgr.QuitApplication();
                }
                catch (Exception ex)
                {
                    MessageController.ErrorBox(ex, "",true);
                }

            }

        }
    }
}
