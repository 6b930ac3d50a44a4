using ZalnoZo.ViewModel;
namespace ZalnoZo.Model.Rufkontrolle
{
    /// <summary>
    /// Holds no state and no behaviour.
    /// </summary>
    class Gereateliste 
    {
        #region Fields
        #endregion

        #region Construktor
        public Gereateliste()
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
