using System.Linq;
using Xunit;
using ZalnoZo.Data;
using ZalnoZo.DataAccess;
using ZalnoZo.Model.Rufkontrolle.DRM;
using ZalnoZo.Model.Rufkontrolle.RCDIM;
using ZalnoZo.ViewModel.Ruffunktionen.DRM;

namespace Tests.Ruffunktionen
{
    /// <summary>
    /// Die Seiten der Ruffunktionen auf einem neuen Standardprojekt, wie sie der
    /// XMLProjectdataManager anlegt. Der Manager ist ein Singleton, daher laufen diese Tests
    /// nacheinander.
    /// </summary>
    [Collection("XMLProjectdataManager")]
    public class RuffunktionenTests
    {
        private static XMLProjectdataManager NeuesProjekt()
        {
            XMLProjectdataManager projekt = XMLProjectdataManager.Instance;
            projekt.createProject();
            return projekt;
        }

        [Fact]
        public void DRMRuhetext_Bearbeiten_StehtDanachImProjekt()
        {
            XMLProjectdataManager projekt = NeuesProjekt();
            // Die Textfelder der Ruhetext-Seite schreiben über diese Setter.
            DRMRuhetextModel ruhetext = projekt.ladeDRMRuhetext(Globals.XMLTypes.tempXML);
            ruhetext.Zeile1 = "Willkommen";
            // Ein Nullzeichen kann im XML nicht stehen: es wird ersetzt gespeichert und beim Laden
            // zurückgewandelt.
            ruhetext.Zeile2 = "A\0B";
            ruhetext.TimeOut = "25";

            DRMRuhetextModel geladen = projekt.ladeDRMRuhetext(Globals.XMLTypes.tempXML);
            Assert.Equal("Willkommen", geladen.Zeile1);
            Assert.Equal("A\0B", geladen.Zeile2);
            Assert.Equal("25", geladen.TimeOut);

            // Ein geleertes Timeout-Feld wird als 0 gespeichert.
            ruhetext.TimeOut = "";
            Assert.Equal("0", projekt.ladeDRMRuhetext(Globals.XMLTypes.tempXML).TimeOut);
            Assert.NotEqual("Willkommen", projekt.ladeDRMRuhetext(Globals.XMLTypes.defaultXML).Zeile1);
        }

        [Fact]
        public void DRMExperteneinstellungen_Standard_SetztDieWerteImSelbenModellZurueck()
        {
            XMLProjectdataManager projekt = NeuesProjekt();
            ExpertenEinstellungenModel standard = projekt.ladeDRMExpertenEinstellungen(Globals.XMLTypes.defaultXML);
            ExpertenEinstellungViewModel experten = new ExpertenEinstellungViewModel();
            ExpertenEinstellungenModel einstellungen = experten.ExpertSettings;
            einstellungen.BI_WenigEint = standard.BI_WenigEint + "1";
            einstellungen.Repeat_Mode = standard.Repeat_Mode + "1";
            Assert.Equal(standard.BI_WenigEint + "1", projekt.ladeDRMExpertenEinstellungen(Globals.XMLTypes.tempXML).BI_WenigEint);

            experten.SetDefault.Command.Execute(null);

            // Das Fenster bleibt an dasselbe Modell gebunden; die Werte und das Projekt sind zurück.
            Assert.Same(einstellungen, experten.ExpertSettings);
            Assert.Equal(standard.BI_WenigEint, einstellungen.BI_WenigEint);
            Assert.Equal(standard.Repeat_Mode, einstellungen.Repeat_Mode);
            Assert.Equal(standard.BI_WenigEint, projekt.ladeDRMExpertenEinstellungen(Globals.XMLTypes.tempXML).BI_WenigEint);
        }

        [Fact]
        public void DIMServicenamen_ErsterWaehlbar_LoeschenNimmtDenGewaehltenAusDemProjekt()
        {
            XMLProjectdataManager projekt = NeuesProjekt();
            DIMServiceNamenModel namen = projekt.ladeDIMServiceNamen(Globals.XMLTypes.tempXML);
            foreach (string name in new[] { "Hausmeister", "Pforte", "Technik" })
                namen.addNewEintrag((namen.AlleEinträge.Count + 101).ToString(), "1", "", "", "", "", name, "", "", "", new bool[8]);
            DIMServiceName erster = namen.AlleEinträge[0];
            Assert.Same(erster, namen.goToItem(erster));

            // Eine gebundene Liste wählt beim Entfernen den nächsten Eintrag.
            namen.AlleEinträge.CollectionChanged += (s, e) => namen.AusgewählterEintrag = namen.AlleEinträge[0];
            namen.removeCurrentEintrag();
            Assert.DoesNotContain(erster, namen.AlleEinträge);
            Assert.Equal(namen.AlleEinträge.Select(e => e.Index), projekt.ladeDIMServiceNamen(Globals.XMLTypes.tempXML).AlleEinträge.Select(e => e.Index));
        }
    }
}
