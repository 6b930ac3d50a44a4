/*
 * Workspace view model whose only setup is setting HelpIndex to "32000".
 */
namespace ZalnoZo.ViewModel.Zutrittskontrolle
{
    class Zutrittskontrolle : WorkspaceViewModel
    {
        public Zutrittskontrolle()
        {
            HelpIndex = "32000";
        }
    }
}
