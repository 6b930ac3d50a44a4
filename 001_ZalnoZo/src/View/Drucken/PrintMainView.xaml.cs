using System.Windows;
using System.Windows.Controls;
using ZalnoZo.ViewModel.Drucken;
using RationSelect = ZalnoZo.Data.Globals.RationSelect;

namespace ZalnoZo.View.Drucken
{
    /// <summary>
    /// Druckauswahl: alles oder die angehakten Teile; gedruckt wird über den PrintDialog.
    /// </summary>
    public partial class PrintMainView : Window
    {
        public PrintMainView()
        {
            InitializeComponent();
            DataContext = new PrintMainViewModel();
        }

        /// <summary>
        /// Druckt die Projekt- und Systemseite, wenn sie gewählt ist; für die übrigen Teile gibt
        /// es keine Druckseite.
        /// </summary>
        private void ButtonDruckenClick(object sender, RoutedEventArgs e)
        {
            PrintMainViewModel auswahl = (PrintMainViewModel)DataContext;
            bool projektSystem = auswahl.Druckauswahl.Equals(RationSelect.First)
                ? auswahl.EnableSystemProjekt_AllPrint
                : auswahl.ProjectSystemIsChecked;
            if (!projektSystem)
                return;

            PrintDialog dlg = new PrintDialog();
            if (dlg.ShowDialog() == true)
            {
                // Die Seite wird nie angezeigt, darum wird ihr Inhalt vor dem Druck auf die
                // bedruckbare Fläche gelegt.
                ProjektSystemView seite = new ProjektSystemView();
                seite.PrintBox.Measure(new Size(dlg.PrintableAreaWidth, dlg.PrintableAreaHeight));
                seite.PrintBox.Arrange(new Rect(seite.PrintBox.DesiredSize));
                dlg.PrintVisual(seite.PrintBox, Title);
                // Ein nie geschlossenes Fenster hielte das Programm nach dem Hauptfenster offen.
                seite.Close();
            }
        }

        private void ButtonCloseClick(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
