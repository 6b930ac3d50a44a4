/*
 * Lets the user move the selected entry up or down through the entries' free sort order by 1, 5,
 * 10 or all positions. The constructor counts the entries and takes the ascending list of free
 * sort positions once. It then builds eight move commands and sorts a sortable collection of the
 * same entries by FreieSortPos. Each move step swaps the selected entry's position with that of
 * the entry holding the neighbouring position, so the set of positions never changes and the list
 * captured at construction stays valid. The collection is re-sorted after the steps so the view
 * shows the new order.
 */
using static ZalnoZo.Data.Globals;
using ZalnoZo.Helpers.Datatypes;
using ZalnoZo.Model.Rufkontrolle.RCDIM;
using ZalnoZo.ViewModel.Ruffunktionen.RCDIM;
using System.Collections.Generic;
using System.Linq;
using ZalnoZo.Helpers;
using ZalnoZo.Controller;
using System.ComponentModel;

namespace ZalnoZo.ViewModel.Actionwindows.Sortierung
{
    /// <summary>
    /// This ViewModel Controlls DataBound InterAction in For the freieSortListe need in FreeSortFormView
    /// </summary>
    public class freieSortListeViewModel : WorkspaceViewModel
    {

        #region MemberVariables
        /// <summary>
        /// Captured once in the constructor and used as the step count for the begin and end
        /// commands; the move loop stops at the list boundary, so this count is enough to reach
        /// either end.
        /// </summary>
        int anzahlAllerEinträge;
        int kleinsteSortPos;
        /// <summary>
        /// Smallest and largest free sort positions; when the model reports no positions they stay
        /// at 0 and -1.
        /// </summary>
        int größteSortpos = -1;
        CommandViewModel _1PositionRauf = new CommandViewModel();
        CommandViewModel _5PositionRauf = new CommandViewModel();
        CommandViewModel _10PositionRauf = new CommandViewModel();
        CommandViewModel _BeginPosition = new CommandViewModel();
        CommandViewModel _1PositionRunter = new CommandViewModel();
        CommandViewModel _5PositionRunter = new CommandViewModel();
        CommandViewModel _10PositionRunter = new CommandViewModel();
        CommandViewModel _endPosition = new CommandViewModel();
        /// <summary>
        /// Ascending free sort positions from the model. Moves only swap existing values between
        /// entries, so this list matches the entries without being reloaded.
        /// </summary>
        List<int> allesortPos;
        private RC_DIMDRMCOMEinträgeViewModel _ViewModelzurWeiterLeitungDerEinträge;
        /// <summary>
        /// Sorted view of the entries, re-sorted by FreieSortPos after every move so the displayed
        /// order follows the swapped positions.
        /// </summary>
        private SortableObservableCollection<RD_DIM_DRM_COMEintragModel> sortablecollection;

        #endregion
        #region Properties

        public SortableObservableCollection<RD_DIM_DRM_COMEintragModel> Sortablecollection
        {
            get { return sortablecollection; }
            set { sortablecollection = value; }
        }
        public CommandViewModel EinePositionRauf
        {
            get { return _1PositionRauf; }
            set { _1PositionRauf = value; }
        }
        public CommandViewModel FünfPositionRauf
        {
            get { return _5PositionRauf; }
            set { _5PositionRauf = value; }
        }
        public CommandViewModel ZehnPositionRauf
        {
            get { return _10PositionRauf; }
            set { _10PositionRauf = value; }
        }
        public CommandViewModel BeginPosition
        {
            get { return _BeginPosition; }
            set { _BeginPosition = value; }
        }
        public CommandViewModel EinePositionRunter
        {
            get { return _1PositionRunter; }
            set { _1PositionRunter = value; }
        }
        public CommandViewModel FünfPositionRunter
        {
            get { return _5PositionRunter; }
            set { _5PositionRunter = value; }
        }
        public CommandViewModel ZehnPositionRunter
        {
            get { return _10PositionRunter; }
            set { _10PositionRunter = value; }
        }
        public CommandViewModel EndPosition
        {
            get { return _endPosition; }
            set { _endPosition = value; }
        }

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
                if (value != null)
                {
                    _ViewModelzurWeiterLeitungDerEinträge.AlleEinträgeModel.AusgewählterEintrag = value;
                    OnPropertyChanged("AusgewählterEintrag");
                }
            }

        }

        #endregion
        #region Konstructor
        public freieSortListeViewModel(RC_DIMDRMCOMEinträgeViewModel ViewModelMitEinträgen)
        {

            _ViewModelzurWeiterLeitungDerEinträge = ViewModelMitEinträgen;
            anzahlAllerEinträge = _ViewModelzurWeiterLeitungDerEinträge.AlleEinträgeModel.GetNumerOfEntries();
            Sortablecollection = new SortableObservableCollection<RD_DIM_DRM_COMEintragModel>(ViewModelMitEinträgen.AlleEinträgeModel.AlleEinträge);
            allesortPos = ViewModelMitEinträgen.AlleEinträgeModel.getSortedListWithallFreeSortIndexes();
            // Guard needed because First() and Last() throw InvalidOperationException on an empty
            // list.
            if (allesortPos.Count() > 0)
            {
                kleinsteSortPos = allesortPos.First();
                größteSortpos = allesortPos.Last();
            }
            initializeCommands();

            // Initial ascending sort so the list opens in free sort order before any move is made.
            Sortablecollection.Sort(RD_DIM_DRM_COMEintragModel => RD_DIM_DRM_COMEintragModel.FreieSortPos,
                                       ListSortDirection.Ascending);


        }
        #endregion
        #region Commands
        #region Eintrag vers
        /// <summary>
        /// Each command fixes a step count and direction in its lambda and ignores the command
        /// parameter. The begin and end commands read anzahlAllerEinträge when they run, and that
        /// value is set before this method is called.
        /// </summary>
        public void initializeCommands()
        {
            _1PositionRauf = new CommandViewModel("1Rauf", new RelayCommand(param => this.eintragVerschieben(1, Richtung.raufschieben)));
            _5PositionRauf = new CommandViewModel("5Rauf", new RelayCommand(param => this.eintragVerschieben(5, Richtung.raufschieben)));
            _10PositionRauf = new CommandViewModel("10Rauf", new RelayCommand(param => this.eintragVerschieben(10, Richtung.raufschieben)));
            _BeginPosition = new CommandViewModel("10Rauf", new RelayCommand(param => this.eintragVerschieben(anzahlAllerEinträge, Richtung.raufschieben)));
            _1PositionRunter = new CommandViewModel("1Rauf", new RelayCommand(param => this.eintragVerschieben(1, Richtung.runterschieben)));
            _5PositionRunter = new CommandViewModel("5Rauf", new RelayCommand(param => this.eintragVerschieben(5, Richtung.runterschieben)));
            _10PositionRunter = new CommandViewModel("10Rauf", new RelayCommand(param => this.eintragVerschieben(10, Richtung.runterschieben)));
            _endPosition = new CommandViewModel("10Rauf", new RelayCommand(param => this.eintragVerschieben(anzahlAllerEinträge, Richtung.runterschieben)));
        }
        /// <summary>
        /// Sets the wait cursor first and releases it in finally, so an early return or an
        /// exception still restores it. Each loop pass moves the selected entry exactly one slot in
        /// allesortPos.
        /// </summary>
        public void eintragVerschieben(int positionen, Richtung richtung)
        {
            GlobalHelpers.setMouseCursorForDifferentThread();
            try
            {
                RD_DIM_DRM_COMEintragModel ausgewählt = _ViewModelzurWeiterLeitungDerEinträge.AlleEinträgeModel.AusgewählterEintrag;
                if (richtung.Equals(Richtung.runterschieben))
                {

                    for (int i = 0; i < positionen; i++)
                    {
                        int AusgewählterFreieSortPos;
                        int neuerFreieSortPosDesAusgewählten;

                        // Re-read on every pass because the previous pass changed the selected
                        // entry's position.
                        AusgewählterFreieSortPos = _ViewModelzurWeiterLeitungDerEinträge.AlleEinträgeModel.AusgewählterEintrag.FreieSortPos;
                        //wenn eintrag schon am ende ist, dann abbruch
                        if (allesortPos.IndexOf(AusgewählterFreieSortPos) >= allesortPos.Count - 1)
                        {
                            i = positionen;
                            return;
                        }
                        // The next higher position in the list, e.g. with allesortPos [2, 5, 9]
                        // and the selection at 5, the target is 9.
                        neuerFreieSortPosDesAusgewählten = allesortPos[allesortPos.IndexOf(AusgewählterFreieSortPos) + 1];
                        // Finds the entry that currently holds the target position and swaps
                        // positions with it through the setter that skips XML and view updates, so
                        // each position stays held exactly once; break stops after the first
                        // match.
                        foreach (var item in _ViewModelzurWeiterLeitungDerEinträge.AlleEinträgeModel.AlleEinträge)
                        {
                            if (item.FreieSortPosOhneXMLundViewUpdate.Equals(neuerFreieSortPosDesAusgewählten))
                            {
                                item.FreieSortPosOhneXMLundViewUpdate = AusgewählterFreieSortPos;
                                _ViewModelzurWeiterLeitungDerEinträge.AlleEinträgeModel.AusgewählterEintrag.FreieSortPosOhneXMLundViewUpdate = neuerFreieSortPosDesAusgewählten;
                                break;
                            }
                        }

                        // Once the largest position is reached, setting i to positionen ends the
                        // loop early instead of running the remaining steps.
                        if (neuerFreieSortPosDesAusgewählten >= größteSortpos)
                        {
                            i = positionen;
                        }

                    }
                    // Sorting once after all steps avoids re-sorting the view after each single
                    // swap.
                    Sortablecollection.Sort(RD_DIM_DRM_COMEintragModel => RD_DIM_DRM_COMEintragModel.FreieSortPos, ListSortDirection.Ascending);
                    OnPropertyChanged("AusgewählterEintrag");

                }
                else
                {
                    // Mirrors the downward branch using the previous lower position, e.g. [2, 5,
                    // 9] with the selection at 9 and 5 steps: first to 5, then to 2, where
                    // reaching kleinsteSortPos stops the loop.
                    for (int i = 0; i < positionen; i++)
                    {
                        int AusgewählterFreieSortPos;
                        int neuerFreieSortPosDesAusgewählten;
                        AusgewählterFreieSortPos = _ViewModelzurWeiterLeitungDerEinträge.AlleEinträgeModel.AusgewählterEintrag.FreieSortPos;
                        //wenn eintrag schon am anfang ist, dann abbruch
                        if (allesortPos.IndexOf(AusgewählterFreieSortPos) <= 0)
                        {
                            i = positionen;
                            return;
                        }
                        neuerFreieSortPosDesAusgewählten = allesortPos[allesortPos.IndexOf(AusgewählterFreieSortPos) - 1];
                        foreach (var item in _ViewModelzurWeiterLeitungDerEinträge.AlleEinträgeModel.AlleEinträge)
                        {
                            if (item.FreieSortPosOhneXMLundViewUpdate.Equals(neuerFreieSortPosDesAusgewählten))
                            {
                                item.FreieSortPosOhneXMLundViewUpdate = AusgewählterFreieSortPos;
                                _ViewModelzurWeiterLeitungDerEinträge.AlleEinträgeModel.AusgewählterEintrag.FreieSortPosOhneXMLundViewUpdate = neuerFreieSortPosDesAusgewählten;
                                break;
                            }
                        }

                        if (neuerFreieSortPosDesAusgewählten <= kleinsteSortPos)
                        {
                            i = positionen;
                        }
                    }
                    Sortablecollection.Sort(RD_DIM_DRM_COMEintragModel => RD_DIM_DRM_COMEintragModel.FreieSortPos, ListSortDirection.Ascending);
                }
            }
            finally
            {
                // Always releases the cursor set at the start of the method.
                GlobalHelpers.releaseMouseCursorForDifferentThread();
            }
        }
        #endregion
        #endregion
    }
}
