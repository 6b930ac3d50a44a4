/*
 * User control around the Fingerliste grid that brings items into view in two ways: automatically
 * when the selection changes, and on request from outside through the public ScrollIntoView
 * method.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using ZalnoZo.Controller;

namespace ZalnoZo.View.Actionwindows.ECListen
{
    /// <summary>
    /// Interaction logic for FPMListenControl.xaml
    /// </summary>
    public partial class FPMListenControl : UserControl
    {
        public FPMListenControl()
        {
            InitializeComponent();
        }

        public void ScrollIntoView(Object itemToView)
        {
            // A null item is ignored, so callers may pass an empty selection without checking it
            // first.
            if (itemToView != null)
            {
                Fingerliste.ScrollIntoView(itemToView);
            }
        }

        private void Fingerliste_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (Fingerliste.SelectedItem != null)
            {
                Fingerliste.ScrollIntoView(Fingerliste.SelectedItem);
            }
        }
    }
}
