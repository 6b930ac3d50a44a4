using System.ComponentModel;
using System.Linq;
using Xunit;
using ZalnoZo.Data;
using ZalnoZo.DataAccess;
using ZalnoZo.Helpers;
using ZalnoZo.Model.Allgemein;
using ZalnoZo.Model.EC;

namespace Tests.Helpers
{
    /// <summary>
    /// Die Abfragen und Prüfungen von GlobalHelpers auf einem kleinen Projekt, das wie im Programm
    /// über den XMLProjectdataManager angelegt wird (Standardprojekt, dann Änderungen über die
    /// Modelle). Der Manager ist ein Singleton, daher laufen diese Tests nacheinander. Die
    /// Prüfungen auf doppelte logische Nummern und RC-Ausgänge der Ruf-Einträge brauchen Einträge,
    /// deren Modelle WPF (Application.Current) aufrufen; sie laufen unter Mono nicht. Die
    /// Dublettensuche wird daher über die EC-Codes geprüft.
    /// </summary>
    [Collection("XMLProjectdataManager")]
    public class GlobalHelpersProjektdatenTests
    {
        /// <summary>
        /// Neues Standardprojekt. Im Multi-System sind doppelte Nummern und Ausgänge erlaubt, die
        /// Prüfungen melden dann nur ihr Ergebnis und öffnen keinen Hinweis.
        /// </summary>
        private static XMLProjectdataManager NeuesProjekt()
        {
            XMLProjectdataManager projekt = XMLProjectdataManager.Instance;
            projekt.createProject();
            projekt.ladeSystemSetup(Globals.XMLTypes.tempXML).SystemAsEnum = Globals.TallavelBusAnlage.MULTISYSTEM;
            return projekt;
        }

        [Fact]
        public void AktiveRCs_NurAngeschlosseneInIndexFolge_MitAnzahlUndSucheNachIndex()
        {
            XMLProjectdataManager projekt = NeuesProjekt();
            BindingList<RCModel> rcs = projekt.ladeRCs(Globals.XMLTypes.tempXML);
            foreach (RCModel rc in rcs)
            {
                rc.IsCheckedOhnePropertyChange = rc.Index == "1" || rc.Index == "3";
            }

            Assert.Equal(new[] { "1", "3" }, GlobalHelpers.getActiveRCsList(rcs).Select(rc => rc.Index));
            Assert.Equal(new[] { "1", "3" }, GlobalHelpers.getIndexofActiveRCsList(rcs));
            Assert.Equal(2, GlobalHelpers.getNumberOfActiveRCs());
            // A RC that is not connected is still found by its index; an unknown index gives null.
            Assert.Equal("2", GlobalHelpers.getRCWithIndex(rcs, 2).Index);
            Assert.Null(GlobalHelpers.getRCWithIndex(rcs, 9));

            // The list is in index order whatever order the RCs come in, so [0] is RC 1.
            BindingList<RCModel> ungeordnet = new BindingList<RCModel> { new RCModel("3", true, "0"), new RCModel("2", false, "0"), new RCModel("1", true, "0") };
            Assert.Equal(new[] { "1", "3" }, GlobalHelpers.getActiveRCsList(ungeordnet).Select(rc => rc.Index));
        }

        [Fact]
        public void BenötigteRCs_545DatensätzeJeRC_MindestensEiner()
        {
            Assert.Equal(1, GlobalHelpers.berechneAnzahlBenötigterRCs(0, 0));
            Assert.Equal(1, GlobalHelpers.berechneAnzahlBenötigterRCs(540, 5));
            Assert.Equal(2, GlobalHelpers.berechneAnzahlBenötigterRCs(541, 5));
            Assert.Equal(8, GlobalHelpers.berechneAnzahlBenötigterRCs(Globals.kMaxRCEntries, 5));
        }

        [Fact]
        public void DoppelteCodes_GefundenNurWennEineNummerMehrfachVorkommt()
        {
            XMLProjectdataManager projekt = NeuesProjekt();
            var codes = projekt.ladeECCOMEinträge(Globals.XMLTypes.tempXML);
            codes.addNewEintrag("112", "Haupteingang");
            codes.addNewEintrag("205", "Keller");
            Assert.False(codes.checkForDoubleLogicalNumbers());

            codes.addNewEintrag("112", "Nebeneingang");
            Assert.True(codes.checkForDoubleLogicalNumbers());
            Assert.Equal(new[] { "112" }, GlobalHelpers.SimleFindDuplicatesLogicalNumbers(codes.getCodeNumbersList()));
            // Die Beschreibungen der Codes nehmen bei doppelter Nummer die erste.
            codes.fülleBeschreibungsDict();
            Assert.Equal("Haupteingang", codes.CodeBeschreibungsDict["112"]);
        }

        [Fact]
        public void SchleusenSchaltkontakt_BelegtWennDoppeltOderInAndererSchleuse()
        {
            XMLProjectdataManager projekt = NeuesProjekt();
            BindingList<SchaltkontaktModel> schaltkontakte = projekt.ladeSchaltkontakte(Globals.XMLTypes.tempXML);
            foreach (SchleuseModel schleuse in projekt.ladeSchleusen(Globals.XMLTypes.tempXML))
            {
                schleuse.SchaltkontaktID1 = Globals.SchaltkontaktIDUnbelegt;
                schleuse.SchaltkontaktID2 = Globals.SchaltkontaktIDUnbelegt;
            }
            GlobalHelpers.getSchleuseOfID(projekt.ladeSchleusen(Globals.XMLTypes.tempXML), 1)
                .ImportData(0, 5, GlobalHelpers.getSchaltKontaktofID(schaltkontakte, "1"), GlobalHelpers.getSchaltKontaktofID(schaltkontakte, "2"));

            Assert.True(GlobalHelpers.checkIfSchleuseSKisAlreadyInUse("3", "3", 2));
            Assert.True(GlobalHelpers.checkIfSchleuseSKisAlreadyInUse("1", "4", 2));
            Assert.False(GlobalHelpers.checkIfSchleuseSKisAlreadyInUse("3", "4", 2));
            // Schleuse A may keep its own contacts, and "0" is no contact at all.
            Assert.False(GlobalHelpers.checkIfSchleuseSKisAlreadyInUse("1", "2", 1));
            Assert.False(GlobalHelpers.checkIfSchleuseSKisAlreadyInUse("0", "0", 2));
        }
    }
}
