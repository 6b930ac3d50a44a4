/*
 * Declares an internal model class whose only member is an empty parameterless constructor.
 */
using ZalnoZo.ViewModel;
namespace ZalnoZo.Model
{
    class MainProjektModel
    {
        #region Fields
        #endregion

        #region Construktor
        public MainProjektModel()
        {

        }

        #region Properties
        #endregion

        #region Methoden
        #endregion

        #region CommandsMethoden
        #endregion
        #endregion
    }
}
