/*
 * On load, the control asks an ECExterneOeffnertastenViewModel data context to load its devices
 * from the temporary XML type.
 */
using System;
using System.Windows.Controls;
using ZalnoZo.Data;
using ZalnoZo.ViewModel.Zutrittskontrolle.EC;

namespace ZalnoZo.View.Zutrittskontrolle.EC
{
    public partial class ECExterneOeffnertastenView : UserControl
    {
        public ECExterneOeffnertastenView()
        {
            InitializeComponent();
            Loaded += onLoad;
        }


        private void onLoad(object sender, EventArgs e)
        {
            // The handler is attached to this control's own Loaded event, so the sender is this
            // control.
            var uc = sender as ECExterneOeffnertastenView;
            var vm = uc.DataContext as ECExterneOeffnertastenViewModel;
            if (vm != null)
            {
                vm.LadeGeräte(Globals.XMLTypes.tempXML);
            }
        }
    }
}
