using System.ComponentModel;
using System.Linq;
using Xunit;
using ZalnoZo.Data;
using ZalnoZo.DataAccess;
using ZalnoZo.Helpers;
using ZalnoZo.Model.Allgemein;
using ZalnoZo.Model.EC;
using ZalnoZo.Model.Rufkontrolle.RCDIM;

namespace Tests.Helpers
{
    /// <summary>
    /// Die Abfragen und Prüfungen von GlobalHelpers auf einem kleinen Projekt, das wie im Programm
    /// über den XMLProjectdataManager angelegt wird (Standardprojekt, dann Änderungen über die
    /// Modelle). Der Manager ist ein Singleton, daher laufen diese Tests nacheinander.
    /// </summary>
    [Collection("XMLProjectdataManager")]
    public class GlobalHelpersProjektdatenTests
    {
        private static readonly bool[] alleDIMs = { true, true, true, true, true, true, true, true };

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

        private static RD_DIM_DRM_COMEintragModel NeuerEintrag(XMLProjectdataManager projekt, string nummer, string rc, string klemmeAn, string klemme, string text)
        {
            RC_DIM_DRM_COMEinträgeModel einträge = projekt.ladeRC_DIM_DRMCOMEinträge(Globals.XMLTypes.tempXML);
            einträge.addNewEintrag(nummer, rc, klemmeAn, klemme, "0", "", Globals.RationSelect.First, 0, text, "", "", "", alleDIMs);
            return einträge.AlleEinträge.Last();
        }

        private static void NeuerServicename(XMLProjectdataManager projekt, string nummer)
        {
            projekt.ladeDIMServiceNamen(Globals.XMLTypes.tempXML).addNewEintrag(nummer, "1", "", "", "0", "", "Service", "", "", "", alleDIMs);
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
        public void LogischeNummer_DoppeltNurWennEinAndererEintragOderServicenameSieTraegt()
        {
            XMLProjectdataManager projekt = NeuesProjekt();
            RD_DIM_DRM_COMEintragModel a = NeuerEintrag(projekt, "101", "", "", "", "Anton");
            RD_DIM_DRM_COMEintragModel b = NeuerEintrag(projekt, "102", "", "", "", "Berta");
            NeuerServicename(projekt, "201");
            bool doppelt = false;

            GlobalHelpers.prüfeOBLogischeNummerDoppeltBelegt("101", ref doppelt, b, Globals.EintragsArt.rc_dim_drm);
            Assert.True(doppelt);

            GlobalHelpers.prüfeOBLogischeNummerDoppeltBelegt("201", ref doppelt, a, Globals.EintragsArt.rc_dim_drm);
            Assert.True(doppelt);

            GlobalHelpers.prüfeOBLogischeNummerDoppeltBelegt("103", ref doppelt, b, Globals.EintragsArt.rc_dim_drm);
            Assert.False(doppelt);

            // The entry that holds the number does not count against itself.
            GlobalHelpers.prüfeOBLogischeNummerDoppeltBelegt("101", ref doppelt, a, Globals.EintragsArt.rc_dim_drm);
            Assert.False(doppelt);
        }

        [Fact]
        public void RCAusgang_DoppeltNurMitAndererNummerAufDemselbenVollstaendigenAusgang()
        {
            XMLProjectdataManager projekt = NeuesProjekt();
            NeuerEintrag(projekt, "101", "1", "RC", "7.1", "Anton");
            bool doppelt = false;

            GlobalHelpers.checkForDoubleRCwithServicename("1", "RC", "7.1", "102", ref doppelt);
            Assert.True(doppelt);

            // The same number on the same output is the same call.
            GlobalHelpers.checkForDoubleRCwithServicename("1", "RC", "7.1", "101", ref doppelt);
            Assert.False(doppelt);

            GlobalHelpers.checkForDoubleRCwithServicename("1", "RC", "7.2", "102", ref doppelt);
            Assert.False(doppelt);

            GlobalHelpers.checkForDoubleRCwithServicename("1", "RC", "", "102", ref doppelt);
            Assert.False(doppelt);
        }

        [Fact]
        public void NeueLogischeNummer_IstDieHoechsteAusEintraegenUndServicenamenPlusEins()
        {
            XMLProjectdataManager projekt = NeuesProjekt();
            NeuerEintrag(projekt, "101", "", "", "", "Anton");
            NeuerEintrag(projekt, "102", "", "", "", "Berta");
            NeuerServicename(projekt, "205");

            Assert.Equal("206", GlobalHelpers.getAutoGeneratedLogicalNumberForDIM(false));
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
