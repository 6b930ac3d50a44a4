/*
 * Code-behind for a dialog window that sets the thread culture from the settings, loads its XAML,
 * applies the shared menu background, closes on a button click and keeps a text box scrolled to
 * its newest text.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Threading;
using System.Globalization;
using ZalnoZo.Controller;
using ZalnoZo.ViewModel.Actionwindows.ECEinlesen.ELM;
using ZalnoZo.Data;

namespace ZalnoZo.View.Actionwindows.ECEinlesen.ELM
{
    /// <summary>
    /// Interaction logic for LeseKartenDialog.xaml
    /// </summary>
    public partial class LeseKartenDialog : Window
    {
        public LeseKartenDialog()
        {
            // Done before InitializeComponent so the configured culture is already in place while
            // the XAML loads.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(Properties.Settings.Default.CultureInfo);
            Thread.CurrentThread.CurrentCulture = new CultureInfo(Properties.Settings.Default.CultureInfo);

            InitializeComponent();

            this.Background = Globals.MENUBACKGROUND;

            Closed += new EventHandler(OverallOptionWindow_Closed);
        }

        private void OverallOptionWindow_Closed(object sender, EventArgs e)
        {
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // The handler expects to be attached to a TextBox only; any other sender leaves t null
            // and the next line throws.
            TextBox t = sender as TextBox;
            // Putting the caret after the last character and scrolling to the end keeps appended
            // text visible; a 120-character text puts the caret at 120.
            t.SelectionStart = t.Text.Length;
            t.ScrollToEnd();
        }
    }
}
