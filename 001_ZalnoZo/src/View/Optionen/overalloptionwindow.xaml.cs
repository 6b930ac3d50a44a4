/*
 * Main options window. Opening it clears the shared NeedRestart flag on the
 * BRIVOTO64LifeCircleManager singleton. When the window closes and the flag has been set in the
 * meantime, a warning box is shown and then doRestart runs. Errors in that step go to
 * MessageController.ErrorBox and do not leave the Closed handler.
 */
using ZalnoZo.Controller;
using ZalnoZo.Properties;
using ZalnoZo.View;
using System.Windows.Controls;
using System.Windows.Media;
using System.Threading;
using System.Globalization;
using System;

namespace ZalnoZo.View.Optionen
{
	/// <summary>
	/// Interaction logic for OverallOptionWindow.xaml
	/// </summary>
	public partial class OverallOptionWindow
    {
        public OverallOptionWindow()
        {
			Thread.CurrentThread.CurrentUICulture = new CultureInfo(Settings.Default.CultureInfo);
			Thread.CurrentThread.CurrentCulture = new CultureInfo(Settings.Default.CultureInfo);
			InitializeComponent();
            Background = (System.Windows.Media.Brush) Data.Globals.MENUBACKGROUND;
            Closed += new System.EventHandler(OverallOptionWindow_Closed);
            // The flag is reset here so that only changes made while this window is open can
            // trigger the restart on close.
            BRIVOTO64LifeCircleManager.Instance.NeedRestart = false;
        }

        private void OverallOptionWindow_Closed(object sender, System.EventArgs e)
        {
            var mgr = BRIVOTO64LifeCircleManager.Instance;
            try
            {
                if (mgr.NeedRestart)
                {
                    // The warning comes first, so the user sees it before doRestart runs.
                    MessageController.WarnBox(ZalnoZo.Resources.Informessages.O1);
                    mgr.doRestart();
                }
            }
            catch (Exception ex)
            {
                MessageController.ErrorBox(ex, "",true);
            }

        }

        private void button1_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            Close();
        }

        private void TabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }
    }
}
