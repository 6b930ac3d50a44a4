using System;
using System.Linq;
using ZalnoZo.ViewModel.Zutrittskontrolle.COM;
using ZalnoZo.Helpers;
using ZalnoZo.Model.Zutrittskontrolle.COM;
using static ZalnoZo.Data.Globals;

namespace ZalnoZo.ViewModel.Actionwindows.Suchen
{
    /// <summary>
    /// Search view-model over the entries of one ECCOMEinträgeViewModel; navigation state lives in
    /// the base class.
    /// </summary>
    public class ECCodeSearchViewModel : SearchBaseViewModel
    {
        /// <summary>
        /// The view-model is held, not its model, so searches always see the model it holds at the
        /// time of the call.
        /// </summary>
        private ECCOMEinträgeViewModel _ViewModelDasEinträgeBeeinhaltetsZUmDruchsuchen;

        //  Der Konstruktor dient in der Generierung lediglich zum Initialisieren der notwendigen Eigenschaften die im Abstrakten
        //  Konstruktor der Basisklasse erzeugt werden.
        // ViewModel mit zu suchenden Einträgen wird übergeben.
        public ECCodeSearchViewModel(ECCOMEinträgeViewModel ViewModelMitEinträgen) 
        {
            this.SuchKriteriumsliste = GlobalHelpers.getECCodeSuchkritList();
            // Takes the first criterion as default, so the criteria list must not be empty or the
            // constructor throws.
            this.CurrentSearchKrit = SuchKriteriumsliste[0];
            _ViewModelDasEinträgeBeeinhaltetsZUmDruchsuchen = ViewModelMitEinträgen;
        }

        //  Abstrakte Eigenschaflt der Oberklasse
        public override int MaxEinträge
        {
            get
            {
                // Die zu durchsuchenden Einträg aus dem viewModel holen
                int anzZuDurchsuchendeEinträge = _ViewModelDasEinträgeBeeinhaltetsZUmDruchsuchen.AlleEinträgeModel.AlleEinträge.Count();
                // Counts the current list on every read, so the value follows additions and
                // removals.
                return anzZuDurchsuchendeEinträge;
            }
        }

        // "Hier in der abstrakten Methode spezialisiert
        public override void suchenVorwärts()
        {
            //  Jede ViewModel-Klasse hat ein eigennes Model. Dazu ist diese ViewModelklasse explizit zwecks sicherer
            //  Zuordnung in einer Variablen zu lesen.
            COMEinträgeModel einträgeM = _ViewModelDasEinträgeBeeinhaltetsZUmDruchsuchen.AlleEinträgeModel;

            //  Nachsehen ob einträge vorhanden sind
            if (einträgeM.AlleEinträge.Count > 0)
            {
                //  letze Eintrag erreicht? Wenn ja Index auf  0 setzen.
                if (CurrentSearchIndex >= einträgeM.AlleEinträge.Count() - 1)
                {
                    // Wraps to the start once the last entry has been reached; with one entry this
                    // happens on every call, so that entry is checked again each time.
                    CurrentSearchIndex = 0;
                    this.SearchInProgress = false;  // wieder Neu beginnen
                }

                // Wenn in derSuche Suche schon wurde ein Eintrag gefunden und angezeigt so muss im Index einen weiter gesetzt werden.
                if (SearchInProgress == true)
                {
                    // Skips the entry found last time; without this step the same hit would be
                    // found again on every call.
                    CurrentSearchIndex += 1;
                }

                //  bei Index 0 müssen alle einträge durchsucht werden, außerdem  indexabhängig beachten wo gefundene werden müssen markiert werden
                for (int i = CurrentSearchIndex; i < einträgeM.AlleEinträge.Count(); i++)
                {
                    //  Search() sucht nach einem Eintrag der zumindest in einem Suchfeld den gesuchten String enthält.
                    //  Wenn ein Eintrag gefunden wird dann ist der Rückgabewert nicht Null 
                    if (Search(CurrentSearchKrit.SearchKritKey, einträgeM.AlleEinträge[i], this.Suchstring) != null)
                    {                                                                            
                        // Selection index for the view and the search start point are set together
                        // so the next step continues from the hit.
                        this.CurrentSearchIndexOfSelected = i;   // zur Markierung des Musers
                        CurrentSearchIndex = i;
                        // Setting the selected entry on the model is what moves the selection in
                        // the entries view.
                        _ViewModelDasEinträgeBeeinhaltetsZUmDruchsuchen.AlleEinträgeModel.AusgewählterEintrag = einträgeM.AlleEinträge[i];

                        //  wird benötigt für nächsten Startindex der Sich und wenn Suche ohne Einträge beginnt
                        this.SearchInProgress = true;
                        // Stops at the first hit; later entries are only checked on the next call.
                        return;
                    }
                    //  Wenn nichts gefunden dann SearchInProgress auf true setzen - ansonsten wird die Suche wieder bei Index 0 beginnen
                    else this.SearchInProgress = true;
                }

                // die Suchergebniss waren nach der for(i.. schleife nicht erfolgreich daher SearchInProgress und Index an den Anfang setzen
                CurrentSearchIndex = 0; // will muss Suche wieder am Anfang beginnen
                // No hit up to the end: the next call starts a fresh pass from index 0 without
                // skipping.
                this.SearchInProgress = false;
            }
        }

        /// <summary>
        /// Mirror of suchenVorwärts: wraps to the last entry when at or before index 0 or past the
        /// end of the list, and walks down to index 0.
        /// </summary>
        public override void suchenRückwärts()
        {
            COMEinträgeModel einträgeM = _ViewModelDasEinträgeBeeinhaltetsZUmDruchsuchen.AlleEinträgeModel;

            if (einträgeM.AlleEinträge.Count > 0)
            {
                //  erster Eintrag erreicht oder Index außerhalb der Liste? Wenn ja Index auf den letzten Eintrag setzen.
                if (CurrentSearchIndex <= 0 || CurrentSearchIndex >= einträgeM.AlleEinträge.Count())
                {
                    CurrentSearchIndex = einträgeM.AlleEinträge.Count() - 1;
                    this.SearchInProgress = false;  // wieder Neu beginnen
                }

                // Wenn in derSuche Suche schon wurde ein Eintrag gefunden und angezeigt so muss im Index einen zurück gesetzt werden.
                if (SearchInProgress == true)
                {
                    // Steps before the last hit; when the previous call wrapped to the end, the
                    // last entry itself is searched because SearchInProgress was cleared.
                    CurrentSearchIndex -= 1;
                }

                //  bei Index 0 müssen alle einträge durchsucht werden, außerdem  indexabhängig beachten wo gefundene werden müssen markiert werden
                for (int i = CurrentSearchIndex; i >= 0; i--)
                {
                    //  Search() sucht nach einem Eintrag der zumindest in einem Suchfeld den gesuchten String enthält.
                    //  Wenn ein Eintrag gefunden wird dann ist der Rückgabewert nicht Null 
                    if (Search(CurrentSearchKrit.SearchKritKey, einträgeM.AlleEinträge[i], this.Suchstring) != null)
                    {
                        this.CurrentSearchIndexOfSelected = i;   // zur Markierung des Musers
                        CurrentSearchIndex = i;
                        _ViewModelDasEinträgeBeeinhaltetsZUmDruchsuchen.AlleEinträgeModel.AusgewählterEintrag = einträgeM.AlleEinträge[i];

                        //  wird benötigt für nächsten Startindex der Sich und wenn Suche ohne Einträge beginnt
                        this.SearchInProgress = true;
                        return;
                    }
                    //  Wenn nichts gefunden dann SearchInProgress auf true ssetzen - ansonsten wir die Suche wieder bei Index 0 beginnen
                    else this.SearchInProgress = true;
                }

                // die Suchergebniss waren nach der if i schleife nicht erfolgreich daher SearchInProgress und Index an den Anfang setzen
                CurrentSearchIndex = 0; // will muss Suche wieder am Anfang beginnen
                // After a miss the index goes to 0, so the next backward call wraps to the last
                // entry.
                this.SearchInProgress = false;
            }
        }

        /// <summary>
        /// Returns the entry when it matches the criterion, otherwise null; a criterion other than
        /// these three never matches.
        /// </summary>
        public COMEintragModel Search(OverallSearchKritENUM suchart, COMEintragModel eintragzumDruchsuchen, string suchstring)
        {
            if (suchart == OverallSearchKritENUM.Codenummer)
            {
                // The code number is compared as its decimal text, so "12" matches 112 and 1203.
                if (InsContains(eintragzumDruchsuchen.CodeNummer.ToString(), suchstring))
                {
                    return eintragzumDruchsuchen;
                }
            }
            else if (suchart == OverallSearchKritENUM.Beschreibung)
            {
                if (InsContains(eintragzumDruchsuchen.Beschreibung, suchstring))
                {
                    return eintragzumDruchsuchen;
                }
            }
            else if (suchart == OverallSearchKritENUM.Alle)
            {
                // Alle matches when either the code number or the description contains the search
                // text.
                if (Search(OverallSearchKritENUM.Codenummer, eintragzumDruchsuchen, suchstring) != null)
                {
                    return eintragzumDruchsuchen;
                }
                if (Search(OverallSearchKritENUM.Beschreibung, eintragzumDruchsuchen, suchstring) != null)
                {
                    return eintragzumDruchsuchen;
                }
            }
            return null;
        }


    #region private Methoden
        private int useSearchIndex(string feld)
        {
            return 0;
        }
    #endregion
    }
}
