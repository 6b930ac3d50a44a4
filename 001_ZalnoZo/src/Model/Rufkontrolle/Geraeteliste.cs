/*
 * Declares the class Geräteliste with a public constructor that does nothing; its field, property,
 * method and command regions are all empty.
 */
using ZalnoZo.ViewModel;
namespace ZalnoZo.Model.Rufkontrolle
{
    /// <summary>
    /// Holds no state and no behaviour.
    /// </summary>
    class Geräteliste 
    {
        #region Fields
        #endregion

        #region Construktor
        public Geräteliste()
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
