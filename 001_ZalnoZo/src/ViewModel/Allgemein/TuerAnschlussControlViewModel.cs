/*
 * Internal view model with only an empty constructor and no state.
 */
namespace ZalnoZo.ViewModel.Allgemein
{
	internal class TürAnschlussControlViewModel
	{
		public TürAnschlussControlViewModel ()
		{
		}
	}
}
