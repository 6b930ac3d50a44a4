using System;
using System.Linq;
using ZalnoZo.ViewModel.Zutrittskontrolle.FMP;
using ZalnoZo.Helpers;
using ZalnoZo.Model.Zutrittskontrolle.FMP;
using static ZalnoZo.Data.Globals;


namespace ZalnoZo.ViewModel.Actionwindows.Suchen
{
    /// <summary>
    /// Search over FPM finger entries; same navigation as ECCodeSearchViewModel with finger number
    /// as the key field.
    /// </summary>
    class ECFPMFingerSearchViewModel : SearchBaseViewModel
    {
        private ECFPMFingerViewModel _ViewModelDasEinträgeBeeinhaltetsZUmDruchsuchen;

        //  Der Konstruktor dient in der Generierung lediglich zum Initialisieren der notwendigen Eigenschaften die im Abstrakten
        //  Konstruktor der Basisklasse erzeugt werden.
        // ViewModel mit zu suchenden Einträgen wird übergeben.
        public ECFPMFingerSearchViewModel(ECFPMFingerViewModel ViewModelMitEinträgen)
        {
            this.SuchKriteriumsliste = GlobalHelpers.getECFPMSuchkritList();
            // Needs a non-empty criteria list; the first item is the default.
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
                return anzZuDurchsuchendeEinträge;
            }
        }

        // "Hier in der abstrakten Methode spezialisiert
        public override void suchenVorwärts()
        {
            //  Jede ViewModel-Klasse hat ein eigennes Model. Dazu ist diese ViewModelklasse explizit zwecks sicherer
            //  Zuordnung in einer Variablen zu lesen.
            FPMEinträgeModel einträgeM = _ViewModelDasEinträgeBeeinhaltetsZUmDruchsuchen.AlleEinträgeModel;

            //  Nachsehen ob einträge vorhanden sind
            if (einträgeM.AlleEinträge.Count > 0)
            {
                //  letze Eintrag erreicht? Wenn ja Index auf  0 setzen.
                if (CurrentSearchIndex >= einträgeM.AlleEinträge.Count() - 1)
                {
                    // Wraps at the last entry, so a one-entry list is checked again on each call.
                    CurrentSearchIndex = 0;
                    this.SearchInProgress = false;  // wieder Neu beginnen
                }

                // Wenn in derSuche Suche schon wurde ein Eintrag gefunden und angezeigt so muss im Index einen weiter gesetzt werden.
                if (SearchInProgress == true)
                {
                    // Moves past the previous hit so the next match can be found.
                    CurrentSearchIndex += 1;
                }

                //  bei Index 0 müssen alle einträge durchsucht werden, außerdem  indexabhängig beachten wo gefundene werden müssen markiert werden
                for (int i = CurrentSearchIndex; i < einträgeM.AlleEinträge.Count(); i++)
                {
                    //  Search() sucht nach einem Eintrag der zumindest in einem Suchfeld den gesuchten String enthält.
                    //  Wenn ein Eintrag gefunden wird dann ist der Rückgabewert nicht Null 
                    if (Search(CurrentSearchKrit.SearchKritKey, einträgeM.AlleEinträge[i], this.Suchstring) != null)
                    {
                        this.CurrentSearchIndexOfSelected = i;   // zur Markierung des Musers
                        CurrentSearchIndex = i;
                        // Selecting on the model moves the selection in the finger view.
                        _ViewModelDasEinträgeBeeinhaltetsZUmDruchsuchen.AlleEinträgeModel.AusgewählterEintrag = einträgeM.AlleEinträge[i];

                        //  wird benötigt für nächsten Startindex der Sich und wenn Suche ohne Einträge beginnt
                        this.SearchInProgress = true;
                        return;
                    }
                    //  Wenn nichts gefunden dann SearchInProgress auf true ssetzen - ansonsten wir die Suche wieder bei Index 0 beginnen
                    else this.SearchInProgress = true;
                }

                // die Suchergebniss waren nach der for(i.. schleife nicht erfolgreich daher SearchInProgress und Index an den Anfang setzen
                CurrentSearchIndex = 0; // will muss Suche wieder am Anfang beginnen
                // No hit to the end: the next call begins again at 0 without skipping.
                this.SearchInProgress = false;
            }
        }

        /// <summary>
        /// Backward variant; it wraps to the last entry when at or before index 0 or past the end of
        /// the list.
        /// </summary>
        public override void suchenRückwärts()
        {
            FPMEinträgeModel einträgeM = _ViewModelDasEinträgeBeeinhaltetsZUmDruchsuchen.AlleEinträgeModel;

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
                    // After a wrap the last entry is searched itself, since the flag was cleared.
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
                this.SearchInProgress = false;
            }
        }

        /// <summary>
        /// Returns the entry on a match, otherwise null; other criteria never match.
        /// </summary>
        public FPMEintragModel Search(OverallSearchKritENUM suchart, FPMEintragModel eintragzumDruchsuchen, string suchstring)
        {
            if (suchart == OverallSearchKritENUM.FingerCode)
            {
                // The finger number is compared as text, so a search for "3" finds 3, 13 and 30.
                if (InsContains(eintragzumDruchsuchen.FingerNummer.ToString(), suchstring))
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
                // Alle matches when the finger number or the description contains the text.
                if (Search(OverallSearchKritENUM.FingerCode, eintragzumDruchsuchen, suchstring) != null)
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
