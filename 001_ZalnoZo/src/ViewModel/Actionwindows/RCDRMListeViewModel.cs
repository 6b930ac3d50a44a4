/*
 * Exposes the global menu background brush to a view; the class holds no other state, and its
 * constructor does nothing.
 */
using System.Windows;
using System.Windows.Threading;
using System.Windows.Interop;
using System.Windows.Media;
using ZalnoZo.Model.Rufkontrolle.RCDIM;

using ZalnoZo.DataAccess;
using ZalnoZo.Data;
using static ZalnoZo.Data.Globals;
using ZalnoZo.Helpers;

namespace ZalnoZo.ViewModel.Actionwindows
{
    class RCDRMListeViewModel

    {

        #region Eigenschaften

        public SolidColorBrush MenuebackgroundColor
        {
            get
            {
                // Read from Globals on every get; there is no setter and no change notification.
                return Globals.MENUBACKGROUND;
            }
        }

        #endregion


        // Konstruktor
        public RCDRMListeViewModel() { }
    }
}
