/*
 * On load, the control loads devices from the temporary XML type through whichever of
 * ECExterneOeffnertastenViewModel or ECInterneOeffnertastenViewModel is its data context.
 */
using System;
using System.Windows.Controls;
using ZalnoZo.Data;
using ZalnoZo.ViewModel.Zutrittskontrolle.EC;

namespace ZalnoZo.View.Zutrittskontrolle.EC
{
    public partial class ECOeffnertastenView : UserControl
    {
        public ECOeffnertastenView()
        {
            InitializeComponent();
            this.Loaded += onLoad;
        }


        private void onLoad(object sender, EventArgs e)
        {
            var uc = sender as ECOeffnertastenView;
            var vm = uc.DataContext as ECExterneOeffnertastenViewModel;
            if (vm != null)
            {
                vm.LadeGeräte(Globals.XMLTypes.tempXML);
            }
            else
            {
                // The internal view model is tried only when the data context is not the external
                // one; if neither matches, nothing is loaded.
                var vm_int = uc.DataContext as ECInterneOeffnertastenViewModel;
                if (vm_int != null)
                {
                    vm_int.LadeGeräte(Globals.XMLTypes.tempXML);
                }
            }
        }
    }
}
