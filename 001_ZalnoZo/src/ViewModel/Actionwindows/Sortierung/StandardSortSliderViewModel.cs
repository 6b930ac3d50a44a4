/*
 * Exposes the entry model and selected entry of a wrapped entries view model to the view,
 * forwarding every read and write to that wrapped instance instead of keeping its own copy.
 * Setting the selection raises change notifications for both AusgewählterEintrag and ZeilenAuswahl
 * so bound controls refresh together. A private helper checks one character of a sort criterion
 * string against a global pattern.
 */
using static ZalnoZo.Data.Globals;
using ZalnoZo.Helpers;
using ZalnoZo.ViewModel.Ruffunktionen.RCDIM;
using ZalnoZo.Model.Rufkontrolle.RCDIM;

namespace ZalnoZo.ViewModel.Actionwindows.Sortierung
{
    /// <summary>
    /// ViewModel für Standardsortierungsliste in der FreeSortFormView
    /// </summary>
    public class StandardSortSliderViewModel : WorkspaceViewModel
    {
        #region MemberVariables

        /// <summary>
        /// Every property dereferences this instance, so the constructor must receive a non-null
        /// view model, or the first binding read throws NullReferenceException.
        /// </summary>
        private RC_DIMDRMCOMEinträgeViewModel _ViewModelzurWeiterLeitungDerEinträge;
        #endregion

        #region Properties
        public RC_DIM_DRM_COMEinträgeModel AlleEinträgeModel
        {
            get { return _ViewModelzurWeiterLeitungDerEinträge.AlleEinträgeModel; }
            set
            {
                _ViewModelzurWeiterLeitungDerEinträge.AlleEinträgeModel = value;
                OnPropertyChanged("AlleEinträgeModel");
            }
        }
        public RD_DIM_DRM_COMEintragModel AusgewählterEintrag
        {
            get { return _ViewModelzurWeiterLeitungDerEinträge.AlleEinträgeModel.AusgewählterEintrag; }
            set
            {
                // A null value is not stored; the change events are raised either way.
                if (value != null)
                {
                    _ViewModelzurWeiterLeitungDerEinträge.AlleEinträgeModel.AusgewählterEintrag = value;
                }
                OnPropertyChanged("AusgewählterEintrag");
                // ZeilenAuswahl is notified together with the selection so any binding to it
                // re-reads its value whenever the selected entry changes.
                OnPropertyChanged("ZeilenAuswahl");
            }

        }

        #endregion

        #region Konstructor
        public StandardSortSliderViewModel(RC_DIMDRMCOMEinträgeViewModel ViewModelMitEinträgen)
        {
            _ViewModelzurWeiterLeitungDerEinträge = ViewModelMitEinträgen;
            //createCommands
            initializeCommands();
        }
        #endregion

        #region Commands

        public void initializeCommands()
        {
            
        }

        #endregion
        #region Comandmethodes
        public void selectZeile(RationSelect auswahl)
        {
 
            if (auswahl.Equals(RationSelect.First))
            { 
            }
        }
        #endregion
        #region Methodes
        /// <summary>
        /// Returns false for a null or empty criterion; otherwise only the single character at
        /// index is tested against regExToValidSortKrit, e.g. "AB" with index 1 tests "B". Index
        /// must lie inside the string, or the indexer throws IndexOutOfRangeException.
        /// </summary>
        private bool canbeSorted(string sortkrit, int index)
        {
            bool val = false;
            
            if (string.IsNullOrEmpty(sortkrit))
            {
                return val;
            }
            if (!GlobalHelpers.isStringValid(sortkrit[index].ToString(), Data.Globals.regExToValidSortKrit))
            {
                return val;
            }
            return true;
            
        }

        #endregion


    }
}
