/*
 * Code-behind of a WPF UserControl; the constructor only loads its XAML through
 * InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

namespace ZalnoZo.Controller
{
    /// <summary>
    /// Interaktionslogik für VaBusObject.xaml
    /// </summary>
    public partial class VaBusObject : UserControl
    {
        public VaBusObject()
        {
            InitializeComponent();       
        }
    }
}
