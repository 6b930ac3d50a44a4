/*
 * Window whose XAML binds to a new PrintMainDataViewModel, created right after the markup loads.
 */
using System.Windows;
using ZalnoZo.ViewModel.Drucken;

namespace ZalnoZo.View.Drucken
{
    public partial class ProjektSystemView : Window
    {
        public ProjektSystemView()
        {
            InitializeComponent();
            DataContext = new PrintMainDataViewModel();
        }
    }
}
