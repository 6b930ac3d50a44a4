/*
 * On load, the control asks an ECCOMEinträgeViewModel data context to load its devices from the
 * temporary XML type.
 */
using System;
using System.Windows.Controls;
using ZalnoZo.Data;
using ZalnoZo.ViewModel.Zutrittskontrolle.COM;

namespace ZalnoZo.View.Zutrittskontrolle.COM
{
    public partial class ECCodesView : UserControl
    {
        public ECCodesView()
        {
            // Subscribing before InitializeComponent works because Loaded is raised later, once
            // the control enters the visual tree.
            this.Loaded += onLoad;
            InitializeComponent();
        }


        void onLoad(object sender, EventArgs e)
        {
            var vm = this.DataContext as ECCOMEinträgeViewModel;
            if (vm != null)
                vm.LadeGeräte(Globals.XMLTypes.tempXML);
        }
    }
}
