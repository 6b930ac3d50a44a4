/*
 * Code-behind for a user control that builds its XAML content and asks for keyboard focus when
 * constructed; its Loaded handler does nothing.
 */
using ZalnoZo.Controller;
using ZalnoZo.Data;
using ZalnoZo.DataAccess;
using ZalnoZo.Helpers;
using System.Windows;
using System.Windows.Controls;

namespace ZalnoZo.View.Projekt
{
    /// <summary>
    /// Interaction logic for Projekt.xaml
    /// </summary>
    public partial class Projekt : UserControl
    {
        public Projekt()
        {
            InitializeComponent();
            this.Focus(); 
            
           
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            
        }
    }
}
