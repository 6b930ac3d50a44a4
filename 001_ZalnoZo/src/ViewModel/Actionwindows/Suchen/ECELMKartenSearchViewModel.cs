using System;
using System.Linq;
using ZalnoZo.ViewModel.Zutrittskontrolle.ELM;
using ZalnoZo.Helpers;
using ZalnoZo.Model.Zutrittskontrolle.ELM;
using static ZalnoZo.Data.Globals;

namespace ZalnoZo.ViewModel.Actionwindows.Suchen
{
    /// <summary>
    /// Search over ELM card entries; same navigation as ECCodeSearchViewModel with card number in
    /// place of code number.
    /// </summary>
    class ECELMKartenSearchViewModel : SearchBaseViewModel
    {
        private ECELMKartenViewModel _ViewModelDasEinträgeBeeinhaltetsZUmDruchsuchen;

        //  Der Konstruktor dient in der Generierung lediglich zum Initialisieren der notwendigen Eigenschaften die im Abstrakten
        //  Konstruktor der Basisklasse erzeugt werden.
        // ViewModel mit zu suchenden Einträgen wird übergeben.
        public ECELMKartenSearchViewModel(ECELMKartenViewModel ViewModelMitEinträgen)
        {
            this.SuchKriteriumsliste = GlobalHelpers.getECELMSuchkritList();
            // The criteria list must hold at least one item, or this index throws.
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
            ELMKartenEinträgeModel einträgeM = _ViewModelDasEinträgeBeeinhaltetsZUmDruchsuchen.AlleEinträgeModel;

            //  Nachsehen ob einträge vorhanden sind
            if (einträgeM.AlleEinträge.Count > 0)
            {
                //  letze Eintrag erreicht? Wenn ja Index auf  0 setzen.
                if (CurrentSearchIndex >= einträgeM.AlleEinträge.Count() - 1)
                {
                    // Wraps at the last entry; a single entry is checked again on each call.
                    CurrentSearchIndex = 0;
                    this.SearchInProgress = false;  // wieder Neu beginnen
                }

                // Wenn in derSuche Suche schon wurde ein Eintrag gefunden und angezeigt so muss im Index einen weiter gesetzt werden.
                if (SearchInProgress == true)
                {
                    // Skips the previous hit so repeated calls step from match to match.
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
                        // Selecting on the model moves the selection in the cards view.
                        _ViewModelDasEinträgeBeeinhaltetsZUmDruchsuchen.AlleEinträgeModel.AusgewählterEintrag = einträgeM.AlleEinträge[i];

                        //  wird benötigt für nächsten Startindex der Sich und wenn Suche ohne Einträge beginnt
                        this.SearchInProgress = true;
                        return;
                    }
                    //  Wenn nichts gefunden dann SearchInProgress auf true setzen - ansonsten wird die Suche wieder bei Index 0 beginnen
                    else this.SearchInProgress = true;
                }

                // die Suchergebniss waren nach der for(i.. schleife nicht erfolgreich daher SearchInProgress und Index an den Anfang setzen
                CurrentSearchIndex = 0; // will muss Suche wieder am Anfang beginnen
                // A full miss resets the index, so the next call searches from the start.
                this.SearchInProgress = false;
            }
        }

        /// <summary>
        /// Walks downward from the entry before the last hit and wraps to the end at index 0 or past
        /// the end of the list.
        /// </summary>
        public override void suchenRückwärts()
        {
            ELMKartenEinträgeModel einträgeM = _ViewModelDasEinträgeBeeinhaltetsZUmDruchsuchen.AlleEinträgeModel;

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
                    // After a wrap SearchInProgress is false, so the last entry is itself
                    // searched.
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
        /// Returns the entry on a match, otherwise null; criteria outside these three never match.
        /// </summary>
        public ELMKartenEintragModel Search(OverallSearchKritENUM suchart, ELMKartenEintragModel eintragzumDruchsuchen, string suchstring)
        {
            if (suchart == OverallSearchKritENUM.Kartenkennung)
            {
                // The card number is matched as text, so a partial number such as "45" finds 1453.
                if (InsContains(eintragzumDruchsuchen.KartenNummer.ToString(), suchstring))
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
                // Alle matches on either card number or description.
                if (Search(OverallSearchKritENUM.Kartenkennung, eintragzumDruchsuchen, suchstring) != null)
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
