/*
 * Code-behind for a user control that only builds its XAML content.
 */
using System.Windows.Controls;

namespace ZalnoZo.View.Zutrittskontrolle.EC
{
    public partial class BigListUserControll : UserControl
    {
        public BigListUserControll()
        {
            InitializeComponent();
        }
    }
}
