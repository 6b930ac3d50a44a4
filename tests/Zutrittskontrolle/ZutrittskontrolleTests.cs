using System.Linq;
using System.Runtime.Serialization;
using Xunit;
using ZalnoZo.Data;
using ZalnoZo.DataAccess;
using ZalnoZo.Helpers;
using ZalnoZo.Model.Zutrittskontrolle.EC;
using ZalnoZo.Model.Zutrittskontrolle.FMP;
using ZalnoZo.ViewModel.Actionwindows.Suchen;
using ZalnoZo.ViewModel.Zutrittskontrolle.COM;
using ZalnoZo.ViewModel.Zutrittskontrolle.EC;

namespace Tests.Zutrittskontrolle
{
    /// <summary>
    /// Die Zutrittskontrolle auf einem neuen Standardprojekt, wie es der XMLProjectdataManager
    /// anlegt. Die Seiten-View-Models bauen im Konstruktor ihre Befehlsleisten über den
    /// CommandController, der WPF-Typen hält und unter Mono nicht lädt; sie entstehen hier daher
    /// ohne Konstruktor und bekommen ihre Daten so, wie der Konstruktor sie lädt. Der Manager ist
    /// ein Singleton, daher laufen diese Tests nacheinander.
    /// </summary>
    [Collection("XMLProjectdataManager")]
    public class ZutrittskontrolleTests
    {
        private static XMLProjectdataManager NeuesProjekt()
        {
            XMLProjectdataManager projekt = XMLProjectdataManager.Instance;
            projekt.createProject();
            return projekt;
        }

        private static T OhneKonstruktor<T>()
        {
            return (T)FormatterServices.GetUninitializedObject(typeof(T));
        }

        /// <summary>
        /// Die Code-Seite mit den Codes 112, 205 und 312. Das Standardprojekt bringt einen leeren
        /// Eintrag mit; die Seite zeigt ihn, und was dort eingegeben wird, steht im Projekt.
        /// </summary>
        private static ECCOMEinträgeViewModel CodeSeite(XMLProjectdataManager projekt)
        {
            ECCOMEinträgeViewModel seite = OhneKonstruktor<ECCOMEinträgeViewModel>();
            seite.AlleEinträgeModel = projekt.ladeECCOMEinträge(Globals.XMLTypes.tempXML);
            Assert.Single(seite.AlleEinträgeModel.AlleEinträge);
            seite.AlleEinträgeModel.AusgewählterEintrag.CodeNummer = "112";
            seite.AlleEinträgeModel.AusgewählterEintrag.Beschreibung = "Haupteingang";
            seite.AlleEinträgeModel.addNewEintrag("205", "Keller");
            seite.AlleEinträgeModel.addNewEintrag("312", "Büro");
            return seite;
        }

        private static string[] Codes(XMLProjectdataManager projekt)
        {
            return projekt.ladeECCOMEinträge(Globals.XMLTypes.tempXML).AlleEinträge.Select(e => e.CodeNummer).ToArray();
        }

        [Fact]
        public void ECCodes_BlaetternUndLoeschen_DieSeiteZeigtDieAuswahlDesModells()
        {
            XMLProjectdataManager projekt = NeuesProjekt();
            ECCOMEinträgeViewModel seite = CodeSeite(projekt);
            Assert.Equal(new[] { "112", "205", "312" }, Codes(projekt));

            // Die Pfeile der Seite: Anfang, weiter, Ende (am Ende bleibt es dort), zurück.
            seite.goToListFirst();
            Assert.Equal("112", seite.AusgewählterEintrag.CodeNummer);
            seite.gottoNextItem();
            Assert.Equal("205", seite.AusgewählterEintrag.CodeNummer);
            seite.gotToListEnd();
            seite.gottoNextItem();
            Assert.Equal("312", seite.AusgewählterEintrag.CodeNummer);
            seite.goOneItemBack();
            Assert.Same(seite.AlleEinträgeModel.AusgewählterEintrag, seite.AusgewählterEintrag);
            Assert.Equal("205", seite.AusgewählterEintrag.CodeNummer);

            // Löschen nimmt den gewählten Code aus Liste und Projekt, die folgenden rücken mit ihrer
            // Eintragsnummer auf, gewählt ist dann der Eintrag davor.
            seite.delete();
            Assert.Equal(new[] { "112", "312" }, Codes(projekt));
            Assert.Equal(new[] { 1, 2 }, seite.AlleEinträgeModel.AlleEinträge.Select(e => e.getEintragsnummer));
            Assert.Equal("112", seite.AlleEinträgeModel.AusgewählterEintrag.CodeNummer);

            // Ein neuer Eintrag (Befehl 13) ist ohne Code und kann nicht gespeichert werden.
            seite.loadDefault();
            Assert.Equal(3, seite.AlleEinträgeModel.AlleEinträge.Count);
            Assert.Equal("", seite.AlleEinträgeModel.AusgewählterEintrag.CodeNummer);
            Assert.False(seite.AlleEinträgeModel.AusgewählterEintrag.ItemCanBeSaved);
        }

        [Fact]
        public void FPMFinger_NachFingernummerGefundenUndGeloescht()
        {
            XMLProjectdataManager projekt = NeuesProjekt();
            FPMEinträgeModel finger = projekt.ladeFPMFingerEinträge(Globals.XMLTypes.tempXML);
            finger.addNewEintrag(5, "Anna");
            finger.addNewEintrag(7, "Bernd");
            // Die Busjobs suchen die Einträge eines Fingers über seine Nummer; eine Nummer, die kein
            // Eintrag hat, löscht nichts.
            Assert.Equal("Bernd", finger.getalleEinträgeMitFingerNummer(7).Single().Beschreibung);
            int[] vorher = finger.AlleEinträge.Select(e => e.FingerNummer).ToArray();
            finger.löscheEintrag(9);
            Assert.Equal(vorher, finger.AlleEinträge.Select(e => e.FingerNummer));
        }

        [Fact]
        public void FPMSetup_OhneKennziffer_BekommtEineUndBehaeltDieGespeichertenWerte()
        {
            // Das Standardprojekt hat noch keine Kennziffer ("-1") und die Sicherheitsstufe 3.
            XMLProjectdataManager projekt = NeuesProjekt();
            FPMSetupModel setup = projekt.ladeECFPMSetup(Globals.XMLTypes.tempXML);
            Assert.NotEqual("-1", setup.FPMKennziffer);
            Assert.Equal(3, setup.SliderIndex);
            Assert.Equal("3", projekt.TempXML.SelectSingleNode("//ECFPMSetup/@sicherheitslevel").Value);
        }

        [Fact]
        public void ECCodeSuche_NachKriterium_VorwaertsMitUmlaufUndRueckwaerts()
        {
            XMLProjectdataManager projekt = NeuesProjekt();
            ECCOMEinträgeViewModel seite = CodeSeite(projekt);
            // So öffnet die Seite das Suchfenster (Befehl 16); das erste Kriterium ist die Codenummer.
            ECCodeSearchViewModel suche = new ECCodeSearchViewModel(seite);
            Assert.Equal(Globals.OverallSearchKritENUM.Codenummer, suche.CurrentSearchKrit.SearchKritKey);

            // "12" steckt in 112 und 312, nicht in 205; nach dem letzten Treffer geht es vorn weiter.
            suche.Suchstring = "12";
            string[] treffer = Enumerable.Range(0, 3).Select(i =>
            {
                suche.WeitersuchenCommand.Command.Execute(null);
                return seite.AlleEinträgeModel.AusgewählterEintrag.CodeNummer;
            }).ToArray();
            Assert.Equal(new[] { "112", "312", "112" }, treffer);
            Assert.Equal(1, suche.CurrentPostitionForView);

            // Rückwärts vom Listenanfang aus beginnt die Suche beim letzten Eintrag.
            suche.SuchRichtung = Globals.RationSelect.Second;
            suche.SucheListenAnfangCommand.Command.Execute(null);
            Assert.Equal("312", seite.AlleEinträgeModel.AusgewählterEintrag.CodeNummer);
            suche.WeitersuchenCommand.Command.Execute(null);
            Assert.Equal("112", seite.AlleEinträgeModel.AusgewählterEintrag.CodeNummer);

            // Die Beschreibung wird ohne Groß-/Kleinschreibung verglichen; die Codenummer kennt den
            // Text nicht, dann bleibt die Auswahl, wo sie ist.
            suche.SuchRichtung = Globals.RationSelect.First;
            suche.CurrentSearchKrit = suche.SuchKriteriumsliste.Single(k => k.SearchKritKey == Globals.OverallSearchKritENUM.Beschreibung);
            suche.Suchstring = "KELLER";
            suche.SucheListenAnfangCommand.Command.Execute(null);
            Assert.Equal("205", seite.AlleEinträgeModel.AusgewählterEintrag.CodeNummer);
            suche.CurrentSearchKrit = suche.SuchKriteriumsliste[0];
            suche.SucheListenAnfangCommand.Command.Execute(null);
            Assert.Equal("205", seite.AlleEinträgeModel.AusgewählterEintrag.CodeNummer);

            // "Alle" findet über Code oder Beschreibung.
            suche.CurrentSearchKrit = suche.SuchKriteriumsliste.Single(k => k.SearchKritKey == Globals.OverallSearchKritENUM.Alle);
            suche.Suchstring = "büro";
            suche.SucheListenAnfangCommand.Command.Execute(null);
            Assert.Equal("312", seite.AlleEinträgeModel.AusgewählterEintrag.CodeNummer);

            // Bei offenem Suchfenster gelöscht: rückwärts beginnt die Suche beim letzten Eintrag
            // der kürzeren Liste.
            seite.delete();
            seite.delete();
            suche.SuchRichtung = Globals.RationSelect.Second;
            suche.Suchstring = "12";
            suche.WeitersuchenCommand.Command.Execute(null);
            Assert.Equal("112", seite.AlleEinträgeModel.AusgewählterEintrag.CodeNummer);
        }

        [Fact]
        public void Oeffnertasten_HakenStehenImProjekt_ZuruecksetzenLoeschtSie_SperreExternGibtDenRufFrei()
        {
            XMLProjectdataManager projekt = NeuesProjekt();
            ECInterneOeffnertastenViewModel intern = OhneKonstruktor<ECInterneOeffnertastenViewModel>();
            intern.Öffnertasten = projekt.ladeÖffnertastenIntern(Globals.XMLTypes.tempXML);

            // Die Haken der Seite schreiben über die Setter ins Projekt.
            ÖffnertasteModel taste = intern.Öffnertasten[0];
            taste.ÖffnertasteSchaltkontakt3isChecked = true;
            taste.Sperre = true;
            ÖffnertasteModel geladen = projekt.ladeÖffnertastenIntern(Globals.XMLTypes.tempXML)[0];
            Assert.True(geladen.ÖffnertasteSchaltkontakt3isChecked);
            Assert.False(geladen.ÖffnertasteSchaltkontakt4isChecked);
            Assert.True(geladen.Sperre);

            // Zurücksetzen (Befehl 17).
            intern.setBack();
            geladen = projekt.ladeÖffnertastenIntern(Globals.XMLTypes.tempXML)[0];
            Assert.False(geladen.ÖffnertasteSchaltkontakt3isChecked);
            Assert.False(geladen.Sperre);

            // Die Sperre der externen Öffnertaste gibt den Ruf mit externer Öffnertaste frei, solange
            // ein COM angeschlossen ist; die der internen Taste nicht. (Das Häkchen an der Tür baut
            // den Navigationsbaum neu und braucht WPF, daher hier nur die Meldung "COM angeschlossen".)
            GeräteAccessNodeController.Instance.COMConnected = true;
            ÖffnertasteModel externeTaste = projekt.ladeÖffnertastenExtern(Globals.XMLTypes.tempXML)[0];
            externeTaste.Sperre = true;
            Assert.True(GeräteAccessNodeController.Instance.ExterneÖffnerRufEnabled);
            taste.Sperre = false;
            Assert.True(GeräteAccessNodeController.Instance.ExterneÖffnerRufEnabled);
            externeTaste.Sperre = false;
            Assert.False(GeräteAccessNodeController.Instance.ExterneÖffnerRufEnabled);
            externeTaste.Sperre = true;
            GeräteAccessNodeController.Instance.COMConnected = false;
            Assert.False(GeräteAccessNodeController.Instance.ExterneÖffnerRufEnabled);
        }
    }
}
