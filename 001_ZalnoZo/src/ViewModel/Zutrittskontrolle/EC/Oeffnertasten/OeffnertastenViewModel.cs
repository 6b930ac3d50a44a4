/*
 * An empty workspace view model: its constructor does nothing, so all the state and behaviour it
 * has come from the WorkspaceViewModel base class.
 */
using System.Windows;
using System.Windows.Forms;
using System.Windows.Controls;
using ZalnoZo.Controller;
using ZalnoZo.DataAccess;
using static ZalnoZo.Data.Globals;
using ZalnoZo.Helpers;
using ZalnoZo.View;
using System.ComponentModel.Design;
using ZalnoZo.Model.Zutrittskontrolle.EC;
using ZalnoZo.Model;

namespace ZalnoZo.ViewModel.Zutrittskontrolle.EC.Oeffnertasten
{
    class OeffnertastenViewModel : WorkspaceViewModel
    {
        
        public OeffnertastenViewModel()
        {
            
        }
    }
}
