using System.ComponentModel;
using System.Globalization;
using System.Threading;
using System.Windows;
using ZalnoZo.Controller;
using ZalnoZo.Properties;
using ZalnoZo.ViewModel;

namespace ZalnoZo
{
    /// <summary>
    /// Hauptfenster: Navigationsbaum, Seite des gewählten Knotens, Befehlsleisten und Statusleiste.
    /// App.OnStartup setzt BRIVOTO64_MainViewModel nach dem Konstruktor als DataContext.
    /// </summary>
    public partial class BRIVOTO64_Main : Window
    {
        public BRIVOTO64_Main()
        {
            // The saved culture is applied before the XAML loads, as in every window.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(Settings.Default.CultureInfo);
            Thread.CurrentThread.CurrentCulture = new CultureInfo(Settings.Default.CultureInfo);
            InitializeComponent();
            DataContextChanged += BRIVOTO64_Main_DataContextChanged;
            Closing += BRIVOTO64_Main_Closing;
        }

        /// <summary>
        /// The view model's CloseCommand raises RequestClose; the window closes on it.
        /// </summary>
        private void BRIVOTO64_Main_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            BRIVOTO64_MainViewModel vm = e.NewValue as BRIVOTO64_MainViewModel;
            if (vm != null)
            {
                vm.RequestClose += (s, a) => Close();
            }
        }

        /// <summary>
        /// With a project open the lifecycle manager asks whether to save; any answer other than
        /// save or discard keeps the window open.
        /// </summary>
        private void BRIVOTO64_Main_Closing(object sender, CancelEventArgs e)
        {
            e.Cancel = !BRIVOTO64LifeCircleManager.Instance.CheckIfFullClose();
        }
    }
}
