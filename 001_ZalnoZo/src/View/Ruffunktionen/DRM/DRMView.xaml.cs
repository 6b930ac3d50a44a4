/*
 * Code-behind for the DRM tab control. On construction it enables or disables the Setup, Ruhetext,
 * Einträge and Diagnose tabs, using the access controller's answer for each tab's key. When the
 * selected tab changes, it maps the tab item's name to a tab-name enum value and passes it to the
 * DRMViewModel found in the tab control's DataContext, so the toolbar shows that tab's commands.
 */
using System.Windows.Controls;
using ZalnoZo.Data;
using ZalnoZo.ViewModel;
using ZalnoZo.ViewModel.Ruffunktionen.DRM;
using ZalnoZo.Helpers;

namespace ZalnoZo.View.Ruffunktionen.DRM
{
    /// <summary>
    /// Interaction logic for DRMView.xaml
    /// </summary>
    public partial class DRMView : UserControl
    {
        public DRMView()
        {
            InitializeComponent();

            // This must run after InitializeComponent, because the named tab items it sets only
            // exist once the XAML has been loaded.
            this.Enable_DisableControlls();
        }

        private void Enable_DisableControlls() 
        {
           // A tab is enabled only when the access check for its key returns true; otherwise it
           // stays visible but disabled.
           this.Setup.IsEnabled = GeräteAccessNodeController.Instance.GetAccessForControl(Globals.DRM_SETUP_TAB);
           this.Ruhetext.IsEnabled = GeräteAccessNodeController.Instance.GetAccessForControl(Globals.DRM_RUHETEXT_TAB);
           this.Einträge.IsEnabled = GeräteAccessNodeController.Instance.GetAccessForControl(Globals.DRM_EINTRÄGE_TAB);
           this.Diagnose.IsEnabled = GeräteAccessNodeController.Instance.GetAccessForControl(Globals.DRM_DIAGNOSE_TAB);
        }

        private void TabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            TabControl _current = (TabControl)sender;
            TabItem currentItem = _current.SelectedItem as TabItem;
            DRMViewModel _myModel = _current.DataContext as DRMViewModel;

            // If there is no selected tab item, or the DataContext is not a DRMViewModel, nothing
            // is updated.
            if (currentItem != null && _myModel != null)
            {
                // Matching uses the tab item's Name. The "Ruhetext" tab maps to the Ruhetexte enum
                // value, and a name matching none of the four leaves the toolbar as it was.
                if (currentItem.Name == "Einträge")
                {
                    _myModel.updateToolbarCommands(Globals.TabNamen.Einträge);
                }
                
                if(currentItem.Name == "Ruhetext")
                {
                    _myModel.updateToolbarCommands(Globals.TabNamen.Ruhetexte);
                }

                if(currentItem.Name == "Setup")
                {
                    _myModel.updateToolbarCommands(Globals.TabNamen.Setup);
                }

                if(currentItem.Name == "Diagnose")
                {
                    _myModel.updateToolbarCommands(Globals.TabNamen.Diagnose);
                }
            }
        }
    }
}
