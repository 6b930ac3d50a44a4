/*
 * Dialog for choosing firmware files, whose paths are written into an UpDateDialogViewModel. A
 * file picker opened in a firmware folder returns the chosen path, and the name of the clicked
 * TextBox or Button decides which path property (RC, EC, FPM or DRM) receives it. There are two
 * entry points, clicking a path box or clicking a browse button, with separate name schemes.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ZalnoZo.ViewModel.Allgemein.Firmwareupdate;
using WinForms = System.Windows.Forms;

namespace ZalnoZo.View.Allgemein.Firmwareupdate
{
    /// <summary>
    /// Interaction logic for FirmwareUpdateDialog.xaml
    /// </summary>
    public partial class FirmwareUpdateDialog : System.Windows.Window
    {
        public FirmwareUpdateDialog()
        {
            // The background is set before InitializeComponent, and unlike the other windows no
            // culture is applied here.
            this.Background = (System.Windows.Media.Brush)Data.Globals.MENUBACKGROUND;
            this.InitializeComponent();
        }

        /// <summary>
        /// Schließt den Dialog
        /// </summary>
        private void Button_Click_CLose(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Is called when a TextBox was clicked
        /// Retriev a Path, when textbox was a Pathbox
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TextBox_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Assumes the sender is a TextBox whose DataContext is an UpDateDialogViewModel;
            // otherwise viewModel is null.
            var viewModel = (sender as TextBox).DataContext as UpDateDialogViewModel;
            System.Windows.Controls.TextBox from = sender as System.Windows.Controls.TextBox;

            string path;
            string relativePath = "";

            // The setting value "initial" means no custom folder is stored, so the picker starts
            // in the Data\Firmware folder below the application's startup directory. Any other
            // value is used as the folder itself.
            if (Properties.Settings.Default.FirmwareSpeicherPfad == "initial")
            {
                path = WinForms.Application.StartupPath + "\\" + "Data" + "\\" + "Firmware";
            }
            else
            {
                path = Properties.Settings.Default.FirmwareSpeicherPfad;
            }
            if (from.Name == "RC")
            {
                viewModel.RCPfad = relativePath;
            }
            if (from.Name == "EC")
            {
                viewModel.ECPfad = relativePath;
            }
            if (from.Name == "FPM")
            {
                // Among the boxes, only FPM opens a picker, filtered to .ini files and starting in
                // path. Its result becomes the FPM path.
                relativePath = Controller.MessageController.opendFileDialog(".ini",path);
                viewModel.FPMPfad = relativePath;
            }
            // The USB box has no path property, so nothing is written for it.
            if (from.Name == "USB")
            {
                return;
            }
            if (from.Name == "DRM")
            {
                viewModel.DRMPfad = relativePath;
            }

        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {

            // Assumes the sender is a Button whose DataContext is an UpDateDialogViewModel.
            var viewModel = (sender as Button).DataContext as UpDateDialogViewModel;
            System.Windows.Controls.Button from = sender as System.Windows.Controls.Button;

            string path;
            string relativePath = "";

            if (Properties.Settings.Default.FirmwareSpeicherPfad == "initial")
            {
                path = WinForms.Application.StartupPath + "\\" + "Data" + "\\" + "Firmware";
            }
            else
            {
                path =  WinForms.Application.StartupPath + "\\" + "Data" + "\\" + "Firmware";
            }

            // BFPM picks an .ini file and every other button picks a .hex file. The picker opens
            // before the name dispatch below, so it appears for any button name.
            if(from.Name == "BFPM")
            {
                relativePath = Controller.MessageController.opendFileDialog(".ini",path);
            }
            else
            {
                relativePath = Controller.MessageController.opendFileDialog(".hex",path);
            }

            // Button names differ from the box names: DRM's button is "DRMB", whereas the others
            // carry a "B" prefix. Renaming a button in XAML requires changing these strings as
            // well.
            if (from.Name == "BRC")
            {
                viewModel.RCPfad = relativePath;
            }
            if (from.Name == "BEC")
            {
                viewModel.ECPfad = relativePath;
            }
            if (from.Name == "BFPM")
            {
                viewModel.FPMPfad = relativePath;
            }
            if (from.Name == "BUSB")
            {
                return;
            }
            if (from.Name == "DRMB")
            {
                viewModel.DRMPfad = relativePath;
            }

        }
    }
}
