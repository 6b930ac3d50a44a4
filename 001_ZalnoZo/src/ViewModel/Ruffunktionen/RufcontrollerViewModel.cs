/*
 * A workspace view model whose only behaviour of its own is setting its help index to "33000";
 * everything else comes from WorkspaceViewModel.
 */
using System.Windows;
using System.Windows.Controls;
using ZalnoZo.Controller;
using ZalnoZo.DataAccess;
using static ZalnoZo.Data.Globals;
using ZalnoZo.Helpers;
using ZalnoZo.View;
using System.Windows.Forms;
using ZalnoZo.ViewModel;
using ZalnoZo.Helpers.Datatypes;

namespace ZalnoZo.ViewModel.Ruffunktionen
{
    class RufcontrollerViewModel : WorkspaceViewModel
    {                
        public RufcontrollerViewModel()
        {
            this.HelpIndex = "33000";
        }      
    }
}
