/*
 * Workspace view model with no state and only an empty constructor.
 */
namespace ZalnoZo.ViewModel.Ruffunktionen.DRM
{
    public class DRMDiagnoseViewModel : WorkspaceViewModel
    {
        public DRMDiagnoseViewModel()
        {
        }
    }
}
