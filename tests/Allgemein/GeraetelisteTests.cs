using Xunit;
using ZalnoZo.Data;
using ZalnoZo.DataAccess;
using ZalnoZo.Helpers;
using ZalnoZo.Model.Allgemein;
using ZalnoZo.ViewModel.Allgemein;

namespace Tests.Allgemein
{
    /// <summary>
    /// Die Systemseite (MSystem) auf einem neuen Standardprojekt: die Geräteliste lädt die acht
    /// Türen, wie AllgemeinViewModel sie anlegt; der Türname wird über das Türmodell gespeichert,
    /// an das die Seite bindet. RC, EC und BIM melden jede Änderung dem ViewModelUpdateController,
    /// der WPF-Typen hält und unter Mono nicht lädt. Der Manager ist ein Singleton, daher laufen
    /// diese Tests nacheinander.
    /// </summary>
    [Collection("XMLProjectdataManager")]
    public class GeraetelisteTests
    {
        [Fact]
        public void Tuernamen_StehenUnterDerNummerDerGebundenenTuerImProjekt()
        {
            XMLProjectdataManager projekt = XMLProjectdataManager.Instance;
            projekt.createProject();
            GeraetelisteViewModel liste = new GeraetelisteViewModel(Globals.XMLTypes.tempXML);

            liste.Tuer3.Name = "Eingang Nord";

            TürModel[] türen = projekt.ladeTüren(Globals.XMLTypes.tempXML);
            Assert.Equal("Eingang Nord", türen[2].Name);
            Assert.Equal("", türen[1].Name);

            // Ein Türmodell, das nicht aus dem Projekt stammt (Nummer -1), trifft keine Tür: darum
            // benennt die Türnamen-Ansicht die gebundene Tür selbst um.
            new TürModel().Name = "Fremd";
            Assert.DoesNotContain(projekt.ladeTüren(Globals.XMLTypes.tempXML), t => t.Name == "Fremd");
        }

        [Fact]
        public void Anschluesse_DIMVorDRMUndTuerOhneModul_DIMBleibtAngeschlossen()
        {
            XMLProjectdataManager projekt = XMLProjectdataManager.Instance;
            projekt.createProject();
            // Benannte Türen: Tür 1 mit DIM, Tür 2 mit DRM, Tür 3 ohne Modul.
            for (int tür = 1; tür <= 3; tür++)
                projekt.TempXML.SelectSingleNode("//Tuer[@id='" + tür + "']/Name").InnerText = "Tür " + tür;
            ((System.Xml.XmlElement)projekt.TempXML.SelectSingleNode("//Tuer[@id='1']/DIM")).SetAttribute("connected", "True");
            ((System.Xml.XmlElement)projekt.TempXML.SelectSingleNode("//Tuer[@id='2']/DRM")).SetAttribute("connected", "True");
            GeräteAccessNodeController.Instance.updateAnschlussController();
            Assert.True(GeräteAccessNodeController.Instance.DIMConnected);
        }
    }
}
