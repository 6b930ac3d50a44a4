/*
 * Abstract ViewModelBase subclass adding only a protected parameterless constructor.
 */
namespace ZalnoZo.ViewModel
{
    public abstract class BaseWorkspaceTab : ViewModelBase
    {

        protected BaseWorkspaceTab()
        {
        }
    }
}
