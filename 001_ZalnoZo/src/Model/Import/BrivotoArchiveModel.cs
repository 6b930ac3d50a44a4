/*
 * Carries an archive name that only the class itself can set; the constructor sets nothing.
 */
using System.Data.OleDb;

namespace ZalnoZo.Model.Import
{
    class BrivotoArchiveModel
    {
        public BrivotoArchiveModel()
        { 
        }

        #region Properties

        public string ArchiveName { get; private set; }
        
        #endregion
    }
}
