/*
 * Searches the entries of an RC_DIMDRMCOMEinträgeViewModel forward or backward for a search string
 * under the selected criterion, and makes the found entry the model's selected entry. The
 * criterion list depends on whether a DIM is connected, and the same flag decides whether the
 * Zeile2Nach field takes part in matching. Two base-class values carry state between calls.
 * CurrentSearchIndex holds the position of the last hit, and SearchInProgress says that this index
 * was already reported, so the next call steps past it instead of finding the same entry again.
 */
using static ZalnoZo.Data.Globals;
using ZalnoZo.Helpers;
using ZalnoZo.Model.Rufkontrolle.RCDIM;
using ZalnoZo.ViewModel.Ruffunktionen.RCDRM;
using System;
using System.Linq;

namespace ZalnoZo.ViewModel.Actionwindows.Suchen
{
    class RC_DRM_DIM_EinträgeSearchViewModel:SearchBaseViewModel
    {

        /// <summary>
        /// The view model whose AlleEinträgeModel is searched and whose selected entry is set on a
        /// hit; its model is fetched again on every search call.
        /// </summary>
        private ZalnoZo.ViewModel.Ruffunktionen.RCDIM.RC_DIMDRMCOMEinträgeViewModel _ViewModelDasEinträgeBeeinhaltetsZUmDruchsuchen;
        
        public RC_DRM_DIM_EinträgeSearchViewModel(ZalnoZo.ViewModel.Ruffunktionen.RCDIM.RC_DIMDRMCOMEinträgeViewModel ViewModelMitEinträgen)
        {
               // The DIM and DRM criterion lists are chosen once here, so a later change of the
               // DIM connection does not change the offered criteria, though Search checks the
               // flag again on each match.
               if (GeräteAccessNodeController.Instance.DIMConnected) 
	            {             
                    SuchKriteriumsliste = GlobalHelpers.getRC_DRM_DIMSuchkritList_DIM();	          
	            }	       

                   else
               {
                   SuchKriteriumsliste = GlobalHelpers.getRC_DRM_DIMSuchkritList_DRM(); 
               }


            // Starts with the first criterion, so the chosen list must hold at least one entry.
            CurrentSearchKrit = SuchKriteriumsliste[0];
            _ViewModelDasEinträgeBeeinhaltetsZUmDruchsuchen = ViewModelMitEinträgen;
            

            
        }

        /// <summary>
        /// Upper bound for the search UI, taken from the model's own entry count.
        /// </summary>
        public override int MaxEinträge
        {
            
        get
            {
                
            return _ViewModelDasEinträgeBeeinhaltetsZUmDruchsuchen.AlleEinträgeModel.GetNumerOfEntries(); ;
            }
        }

        public override void suchenVorwärts()
        {
            RC_DIM_DRM_COMEinträgeModel modelZumDurchsuchen = _ViewModelDasEinträgeBeeinhaltetsZUmDruchsuchen.AlleEinträgeModel;


            // With no entries nothing happens, and the index and flag keep their values.
            if (modelZumDurchsuchen.AlleEinträge.Count > 0)
            {



                // Forward wrap: once the index is on the last entry or beyond, the search restarts
                // at 0 with the flag cleared, so entry 0 is tested itself. With 5 entries and a
                // last hit at 4, the next call searches from 0.
                if (CurrentSearchIndex >= modelZumDurchsuchen.AlleEinträge.Count() - 1)
                {
                    CurrentSearchIndex = 0;
                    SearchInProgress = false;
                }




                // After a hit the index still points at that hit, and stepping one further keeps
                // it from being found again. Example: a hit at 2 makes the next call start at 3.
                if (SearchInProgress)
                {
                    CurrentSearchIndex++;
                }


                 for (int integer = CurrentSearchIndex; integer < modelZumDurchsuchen.AlleEinträge.Count(); integer++)
                {

                    if (Search(CurrentSearchKrit.SearchKritKey, modelZumDurchsuchen.AlleEinträge[integer], Suchstring) != null)
                    {
                        CurrentSearchIndexOfSelected = integer;
                        CurrentSearchIndex = integer;
                        _ViewModelDasEinträgeBeeinhaltetsZUmDruchsuchen.AlleEinträgeModel.AusgewählterEintrag = modelZumDurchsuchen.AlleEinträge[integer];
                        SearchInProgress = true;
                        return;
                    }


                    SearchInProgress = true;

                }

                // No hit up to the end: the index goes back to 0 with the flag cleared, so the
                // next call tests from entry 0 without skipping it.
                CurrentSearchIndex = 0;
                SearchInProgress = false;
            }
           
        }

        public override void suchenRückwärts()
        {


            RC_DIM_DRM_COMEinträgeModel modelZumDurchsuchen = _ViewModelDasEinträgeBeeinhaltetsZUmDruchsuchen.AlleEinträgeModel;


            if (modelZumDurchsuchen.AlleEinträge.Count > 0)
            {

         
                // At index 0 or below, or past the end of the list, the backward search wraps to
                // the last entry, and the flag is cleared so that entry is tested itself.
                if (CurrentSearchIndex <= 0 || CurrentSearchIndex >= modelZumDurchsuchen.AlleEinträge.Count())
                {
                    CurrentSearchIndex = modelZumDurchsuchen.AlleEinträge.Count() - 1;
                    SearchInProgress = false;

                }


                if (SearchInProgress)
                {
                    // Steps back past the previous hit; a hit at 3 makes the next call start at 2.
                    CurrentSearchIndex--;
                }


                for (int integer = CurrentSearchIndex; integer >= 0 ; integer--)
                {

                    if (Search(CurrentSearchKrit.SearchKritKey, modelZumDurchsuchen.AlleEinträge[integer], Suchstring) != null)
                    {
                        CurrentSearchIndexOfSelected = integer;
                        CurrentSearchIndex = integer;                       

                        _ViewModelDasEinträgeBeeinhaltetsZUmDruchsuchen.AlleEinträgeModel.AusgewählterEintrag = modelZumDurchsuchen.AlleEinträge[integer];



                        SearchInProgress = true;
                        return;
                    }


                    SearchInProgress = true;

                }

                // No hit down to 0: the index becomes 0 with the flag cleared, so the next
                // backward call wraps to the last entry through the check above.
                CurrentSearchIndex = 0;
                SearchInProgress = false;
            }




        }

        /// <summary>
        /// Returns the given entry when its field for the criterion passes InsContains with the
        /// search string, otherwise null; the search loops only test for null.
        /// </summary>
        public RD_DIM_DRM_COMEintragModel Search(OverallSearchKritENUM suchart, RD_DIM_DRM_COMEintragModel eintragzumDruchsuchen, String suchstring)
        {
            switch (suchart)
            {
                case OverallSearchKritENUM.logische_Nummer:
                    {
                        // The logical number is compared through its string form.
                        if (InsContains(eintragzumDruchsuchen.LogischeNummer.ToString(), suchstring))
                        {
                            return eintragzumDruchsuchen;
                        }
                        break;
                    }

                case OverallSearchKritENUM.Zeile1Vor:
                    if (InsContains(eintragzumDruchsuchen.Zeile1Vor, suchstring))
                    {
                        return eintragzumDruchsuchen;
                    }
                    break;

                case OverallSearchKritENUM.Zeile2Vor:
                    if (InsContains(eintragzumDruchsuchen.Zeile2Vor, suchstring))
                    {
                        return eintragzumDruchsuchen;
                    }
                    break;

                case OverallSearchKritENUM.Zeile1Nach:
                    if (InsContains(eintragzumDruchsuchen.Zeile1Nach, suchstring))
                    {
                        return eintragzumDruchsuchen;
                    }
                    break;

                case OverallSearchKritENUM.Zeile2Nach:
                    // Zeile2Nach only counts while a DIM is connected; otherwise this criterion
                    // never matches.
                    if (GeräteAccessNodeController.Instance.DIMConnected)
                    {
                        if (InsContains(eintragzumDruchsuchen.Zeile2Nach, suchstring))
                        {
                            return eintragzumDruchsuchen;
                        }

                    }

                    break;


                case OverallSearchKritENUM.Alle:
                    // Tries the single criteria in order and returns on the first match, so Alle
                    // matches when any field does; Zeile2Nach again counts only with a DIM
                    // connected.
                    if (Search(OverallSearchKritENUM.logische_Nummer, eintragzumDruchsuchen, suchstring) != null)
                    {
                        return eintragzumDruchsuchen;
                    }

                    else if (Search(OverallSearchKritENUM.Zeile1Vor, eintragzumDruchsuchen, suchstring) != null)
                    {
                        return eintragzumDruchsuchen;
                    }

                    else if (Search(OverallSearchKritENUM.Zeile2Vor, eintragzumDruchsuchen, suchstring) != null)
                    {
                        return eintragzumDruchsuchen;
                    }

                    else if (Search(OverallSearchKritENUM.Zeile1Nach, eintragzumDruchsuchen, suchstring) != null)
                    {
                        return eintragzumDruchsuchen;
                    }

                    else if (GeräteAccessNodeController.Instance.DIMConnected && Search(OverallSearchKritENUM.Zeile2Nach, eintragzumDruchsuchen, suchstring) != null)
                    {
                        return eintragzumDruchsuchen;
                    }
                    break;
            }


            return null;
        }

        private int useSearchIndex(String feld)
        {
            return 0;
        }





    }

}
