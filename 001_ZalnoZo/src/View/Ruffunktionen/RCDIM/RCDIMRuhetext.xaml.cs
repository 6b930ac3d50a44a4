using System;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using System.Threading;

using ZalnoZo.ViewModel.Ruffunktionen.RCDIM;
using ZalnoZo.Controller;
using static ZalnoZo.Data.Globals;

namespace ZalnoZo.View.Ruffunktionen.RCDIM
{
    /// <summary>
    /// Interaktionslogik für RCDIMRuhetext.xaml
    /// </summary>
    public partial class RCDIMRuhetext : UserControl
    {
        private BackgroundWorker backgroundWorker1;
        private AnzeigenStatus _anzeigenstatus;

        public RCDIMRuhetext()
        {
            this.Loaded += new RoutedEventHandler(onLoad);
            backgroundWorker1 = new BackgroundWorker();
            InitializeBackgroundWorker();
            InitializeComponent();
            // GotFocus bubbles, so focusing any text box in this control starts the preview.
            this.GotFocus += new RoutedEventHandler(ONFocusRefesh);
            // Unloaded only requests cancellation. The loop sees it after its current 3.5 s sleep,
            // so the worker can run briefly after the view is gone.
            this.Unloaded += new RoutedEventHandler(OFFFocusRefesh);
        }
        private void InitializeBackgroundWorker()
        {
            backgroundWorker1.DoWork +=
                new DoWorkEventHandler(backgroundWorker1_DoWork);
            backgroundWorker1.ProgressChanged +=
                new ProgressChangedEventHandler(
            backgroundWorker1_ProgressChanged);

            // Indicate that the background worker reports progress   
            // and supports cancellation.   
            backgroundWorker1.WorkerReportsProgress = true;
            // CancelAsync throws InvalidOperationException unless this is true.
            backgroundWorker1.WorkerSupportsCancellation = true;
        }
        /// <summary>
        /// Wenn das Element den Focus bekommt starte den Hintergrund Thread
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ONFocusRefesh(object sender, EventArgs e)
        {
            // RunWorkerAsync throws while a run is active, so repeated focus events must not
            // restart it.
            if (!backgroundWorker1.IsBusy)
                backgroundWorker1.RunWorkerAsync();
        }
        /// <summary>
        /// Wenn das Element entladen wird Stoppe den Hintergrund Thread
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OFFFocusRefesh(object sender, EventArgs e)
        {
            if (backgroundWorker1.IsBusy)
                backgroundWorker1.CancelAsync();
        }

        /// <summary>
        /// Meldet alle 3,5 Sekunden einen Fortschritt,
        /// bis der Hintergrund Thread abgebrochen wird
        /// </summary>
        /// <param name="worker"></param>
        /// <param name="e"></param>
        public void meldeAnzeigewechsel(BackgroundWorker worker, DoWorkEventArgs e)
        {
            // The loop reports once before the first check, so the first page shows at once. Each
            // page then stays 3.5 s, so all three take 10.5 s.
            do
            {
                // ProgressChanged is raised on the UI thread that started the worker, so the
                // handler may set control text.
                worker.ReportProgress(1);
                Thread.Sleep(DISPLAY_CHANGE_MILLISEC);
            } while (!worker.CancellationPending);      
        }

        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                MessageController.InfoBoxasDialog(e.Error.Message);
            }
        }
        /// <summary>
        /// Hintergrund Thread funktion + Parameter
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = sender as BackgroundWorker;
            meldeAnzeigewechsel(worker, e);
        }
        /// <summary>
        /// Zeigt in der Vorschau reihum die Texte
        /// der drei Ruhetext-Displays an
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void backgroundWorker1_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Shows the page the state names, then advances: D1 shows text boxes 1-2, D2 boxes
            // 3-4, D3 boxes 5-6, then back to D1. Any other state leaves the preview unchanged.
            if (_anzeigenstatus == AnzeigenStatus.ShowD1)
            {
                VorschauZeile1.Text = D1TextZeile1.Text;
                VorschauZeile2.Text = D1TextZeile2.Text;
                _anzeigenstatus = AnzeigenStatus.ShowD2;
                return;
            }

            if (_anzeigenstatus == AnzeigenStatus.ShowD2)
            {
                VorschauZeile1.Text = D1TextZeile3.Text;
                VorschauZeile2.Text = D1TextZeile4.Text;
                _anzeigenstatus = AnzeigenStatus.ShowD3;
                return;
            }

            if (_anzeigenstatus == AnzeigenStatus.ShowD3)
            {
                VorschauZeile1.Text = D1TextZeile5.Text;
                VorschauZeile2.Text = D1TextZeile6.Text;
                _anzeigenstatus = AnzeigenStatus.ShowD1;
                return;
            }

        }

        /// <summary>
        /// Wenn die View geladen ist,
        /// lädt das ViewModel die Geräte aus der temporären XML
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void onLoad(object sender, EventArgs e)
        {
            // DataContext must be an RCDIMRuhetextViewModel when Loaded fires, or this call fails.
            RCDIMRuhetextViewModel modelView = this.DataContext as RCDIMRuhetextViewModel;
            modelView.LadeGeräte(XMLTypes.tempXML);
        }
    }
}
