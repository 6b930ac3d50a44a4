using System.Windows;
using System.Windows.Controls;
using ZalnoZo.Controller;
using ZalnoZo.DataAccess;
using ZalnoZo.Data.Globals;
using ZalnoZo.Helpers;
using ZalnoZo.View;
using System.Windows.Forms;
using ZalnoZo.View.ProgressBar;
using ZalnoZo.ViewModel;
using ZalnoZo.Model.Fehlercount.Verzeichnis;
using ZalnoZo.Data.Verzeichnis;
using ZalnoZo.Controller.Ruffunktionen.DTMF;
using ZalnoZo.DataAccess.Language;
using ZalnoZo.Helpers.Datatypes;
using ZalnoZo.Helpers.Analyze;

namespace ZalnoZo.ViewModel.Ruffunktionen
{
    /// <summary>
    /// Workspace for the call functions; it sets only the help index and builds no toolbar of its
    /// own.
    /// </summary>
    class RufcontrollerViewModel : WorkspaceViewModel
    {                
        public RufcontrollerViewModel()
        {
            this.HelpIndex = "33000";
        }      
    }
}
