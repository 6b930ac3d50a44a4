/*
 * A user control whose constructor only loads its XAML layout and adds no logic of its own.
 */
using System.Windows;
using System.Windows.Controls;

namespace ZalnoZo.CustomControlls
{
    /// <summary>
    /// Interaction logic for MyCustomProgressBar.xaml
    /// </summary>
    public partial class MyCustomProgressBar : UserControl
    {
        public MyCustomProgressBar()
        {
            this.InitializeComponent();
        }
    }
}
