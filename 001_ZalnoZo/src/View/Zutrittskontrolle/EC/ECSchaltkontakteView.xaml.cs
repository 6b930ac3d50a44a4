/*
 * Code-behind for a WPF user control. When the control loads, it tells its
 * ECSchaltkontakteViewModel data context to load devices from XMLTypes.tempXML. When each of eight
 * combo boxes loads, it asks the view model to initialise contact area 1 to 8. Text boxes wired to
 * the shared focus handlers remember their last non-blank text and get it back, or a default, when
 * they are left blank.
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
    /// Interaktionslogik für ECSchaltkontakteView.xaml
    /// </summary>
    public partial class ECSchaltkontakteView : UserControl
    {
        public ECSchaltkontakteView()
        {
            InitializeComponent();
            // The view model is read from DataContext in the Loaded handler rather than in the
            // constructor, once the control is part of the element tree.
            this.Loaded += new RoutedEventHandler(onLoad);
        }
      
        /// <summary>
        /// This runs on every Loaded event, so the devices are loaded again each time the control
        /// is loaded.
        /// </summary>
        private void onLoad(object sender, EventArgs e)
        {
            ECSchaltkontakteView ecSchaltkontaktenameView = sender as ECSchaltkontakteView;
            ECSchaltkontakteViewModel senderSchaltkontakteView = ecSchaltkontaktenameView.DataContext as ECSchaltkontakteViewModel;
            senderSchaltkontakteView.LadeGeräte(XMLTypes.tempXML);
        }
        /// <summary>
        /// The eight combo box handlers differ only in the area number they pass to
        /// initSchaltkontaktBereich.
        /// </summary>
        private void cbSchaltkontakte1_Loaded(object sender, RoutedEventArgs e)
        {
            // The as-cast yields null when the combo box's DataContext is not an
            // ECSchaltkontakteViewModel, and the initialisation is then skipped.
            var vm = (sender as ComboBox).DataContext as ECSchaltkontakteViewModel;
            if (vm != null)
            {
                vm.initSchaltkontaktBereich(1);
            }
        }
        private void cbSchaltkontakte2_Loaded(object sender, RoutedEventArgs e)
        {
            var vm = (sender as ComboBox).DataContext as ECSchaltkontakteViewModel;
            if (vm != null)
            {
                vm.initSchaltkontaktBereich(2);
            }
        }
        private void cbSchaltkontakte3_Loaded(object sender, RoutedEventArgs e)
        {
            var vm = (sender as ComboBox).DataContext as ECSchaltkontakteViewModel;
            if (vm != null)
            {
                vm.initSchaltkontaktBereich(3);
            }
        }
        private void cbSchaltkontakte4_Loaded(object sender, RoutedEventArgs e)
        {
            var vm = (sender as ComboBox).DataContext as ECSchaltkontakteViewModel;
            if (vm != null)
            {
                vm.initSchaltkontaktBereich(4);
            }
        }
        private void cbSchaltkontakte5_Loaded(object sender, RoutedEventArgs e)
        {
            var vm = (sender as ComboBox).DataContext as ECSchaltkontakteViewModel;
            if (vm != null)
            {
                vm.initSchaltkontaktBereich(5);
            }
        }
        private void cbSchaltkontakte6_Loaded(object sender, RoutedEventArgs e)
        {
            var vm = (sender as ComboBox).DataContext as ECSchaltkontakteViewModel;
            if (vm != null)
            {
                vm.initSchaltkontaktBereich(6);
            }
        }
        private void cbSchaltkontakte7_Loaded(object sender, RoutedEventArgs e)
        {
            var vm = (sender as ComboBox).DataContext as ECSchaltkontakteViewModel;
            if (vm != null)
            {
                vm.initSchaltkontaktBereich(7);
            }
        }
        private void cbSchaltkontakte8_Loaded(object sender, RoutedEventArgs e)
        {
            var vm = (sender as ComboBox).DataContext as ECSchaltkontakteViewModel;
            if (vm != null)
            {
                vm.initSchaltkontaktBereich(8);
            }
        }

        /// <summary>
        /// The field is static, so one lock object is shared by all instances of this view.
        /// </summary>
        private static object bolt = new object();

        /// <summary>
        /// Maps each text box instance to the last non-blank text it held when it gained focus.
        /// </summary>
        private Dictionary<TextBox, string> dic = new Dictionary<TextBox, string>();

        /// <summary>
        /// Blank text is not stored, so a value saved on an earlier focus survives for LostFocus to
        /// restore.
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

        /// <summary>
        /// Only blank or whitespace text is replaced when focus leaves, and any other input is kept
        /// as typed.
        /// </summary>
        private void TextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            lock (bolt)
            {
                TextBox tb = sender as TextBox;

                if (String.IsNullOrWhiteSpace(tb.Text))
                {
                    if (dic.ContainsKey(tb))
                    {
                        // Example: a box holds "5" when focused, the user clears it and leaves,
                        // and "5" is written back.
                        tb.Text = dic[tb];
                    }
                    else
                    {
                        // This is reached when the box was never focused with text in it. Names
                        // containing "Minute" get "0" and all others get "3".
                        tb.Text = tb.Name.Contains("Minute") ? "0" : "3";
                    }
                }
            }
        }
    }
}
