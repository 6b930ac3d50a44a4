/*
 * Code-behind for a WPF user control whose Loaded handler has its ECSchleusenViewModel data
 * context load devices from XMLTypes.tempXML. Text boxes wired to the focus handlers keep their
 * last non-blank value and get it back, or a default, when left blank. Non-minute fields fall back
 * to "6" rather than "3".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using ZalnoZo.ViewModel.Zutrittskontrolle.EC;
using static ZalnoZo.Data.Globals;

namespace ZalnoZo.View.Zutrittskontrolle.EC
{
    /// <summary>
    /// Interaktionslogik für ECSchleusenView.xaml
    /// </summary>
    public partial class ECSchleusenView : UserControl
    {
        public ECSchleusenView()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(onLoad);
        }
        /// <summary>
        /// Despite the Schaltkontakte wording of the locals, they hold this ECSchleusenView and its
        /// ECSchleusenViewModel, and this handler runs on every Loaded event.
        /// </summary>
        private void onLoad(object sender, EventArgs e)
        {
            ECSchleusenView ecSchaltkontaktenameView = sender as ECSchleusenView;
            ECSchleusenViewModel senderSchaltkontakteView = ecSchaltkontaktenameView.DataContext as ECSchleusenViewModel;
            senderSchaltkontakteView.LadeGeräte(XMLTypes.tempXML);
        }
        private void ECSchleuse_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }
        /// <summary>
        /// Static, so the lock is shared by all instances of this view.
        /// </summary>
        private static object bolt = new object();

        private Dictionary<TextBox, string> dic = new Dictionary<TextBox, string>();

        /// <summary>
        /// Records the text present on focus. Blank text is skipped, which keeps an older saved
        /// value.
        /// </summary>
        private void TextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            lock (bolt)
            {
                TextBox tb = sender as TextBox;

                if (!String.IsNullOrWhiteSpace(tb.Text))
                {
                    if (dic.ContainsKey(tb))
                    {
                        dic[tb] = tb.Text;
                    }
                    else
                    {
                        dic.Add(tb, tb.Text);
                    }
                }
            }
        }

        private void TextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            lock (bolt)
            {
                TextBox tb = sender as TextBox;

                // When the box is left blank, the saved text is restored. Otherwise names
                // containing "Minute" get "0" and all others get "6".
                if (String.IsNullOrWhiteSpace(tb.Text))
                {
                    if (dic.ContainsKey(tb))
                    {
                        tb.Text = dic[tb];
                    }
                    else
                    {
                        tb.Text = tb.Name.Contains("Minute") ? "0" : "6";
                    }
                }
            }
        }
    }
}
