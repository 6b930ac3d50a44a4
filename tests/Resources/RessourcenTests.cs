/*
 * Checks the data the program ships with against the way its code reads them. Access rules from
 * the menu tree and the control permissions are gathered per user mode into a name-to-values map,
 * then compared between modes ordered by rights. Country presets are built for each system
 * language and their help lists and special characters checked. Image paths named in code and
 * configuration are looked up in the assembly's compiled resources. A default project extended
 * with one entry of each kind is validated against the project schema. The collection attribute
 * makes xUnit run this class one at a time with the other classes in that collection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Xml;
using Xunit;
using ZalnoZo.Data;
using ZalnoZo.DataAccess;
using ZalnoZo.Helpers;
using ZalnoZo.Model;

namespace Tests.Resources
{
    /// <summary>
    /// Die Daten, die das Programm mitbringt: Zugriffsregeln und Ländervoreinstellungen über den
    /// ConfigProvider, die Bilder hinter den Pack-URIs und das Schema der Projektdateien.
    /// </summary>
    [Collection("XMLProjectdataManager")]
    public class RessourcenTests
    {
        /// <summary>
        /// Zugriffsregeln für Reiter und Controls, wie TreeNode (Tabs im Menü) und
        /// GeräteAccessNodeController.loadControlberechtigungen (Austauschkonfiguration) sie in ein
        /// Wörterbuch lesen
        /// </summary>
        private static Dictionary<string, List<bool>> Zugriffsregeln(ConfigProvider config, Globals.UserMode modus)
        {
            // Each rule Name maps to every isEnabled value found for it, so a name listed twice
            // yields a list of two values instead of overwriting the first.
            var regeln = new Dictionary<string, List<bool>>();
            IEnumerable<XmlNode> tabs = config.getMenueConfigRoot(modus).SelectNodes(".//Node/Tabs/*").Cast<XmlNode>();
            IEnumerable<XmlNode> controls = config.getControlberechigungen(modus).ChildNodes.Cast<XmlNode>();
            // Tabs come before controls, so for a name present in both, the tab's value sits at
            // index 0.
            foreach (XmlNode regel in tabs.Concat(controls))
            {
                // A rule without a Name attribute makes the indexer return null and .Value throw,
                // which fails the calling test.
                string name = regel.Attributes["Name"].Value;
                if (!regeln.ContainsKey(name))
                    regeln[name] = new List<bool>();
                regeln[name].Add(GlobalHelpers.stringtoBool(regel.Attributes["isEnabled"].Value));
            }
            return regeln;
        }

        [Fact]
        public void Zugriffsregeln_JederAbgefragteSchluesselEinmal_ExpertDarfAllesWasDieAnderenDuerfen()
        {
            ConfigProvider config = ConfigProvider.Instance;
            // Die Schlüssel, nach denen die Ansichten GetAccessForControl fragen; ein fehlender gilt
            // als gesperrt.
            string[] abgefragt = { Globals.COM_EINGABEFORMULAR_TAB, Globals.COM_DIAGNOSE, Globals.DRM_SETUP_TAB, Globals.DRM_RUHETEXT_TAB,
                Globals.DRM_EINTRÄGE_TAB, Globals.DRM_DIAGNOSE_TAB, Globals.RCDRM_SETUP_TAB, Globals.RCDRM_RUHETEXT_TAB, Globals.RCDRM_EINTRÄGE_TAB,
                Globals.RCDRM_DIAGNOSE_TAB, Globals.DIM_SETUP_TAB, Globals.DIM_RUHETEXT_TAB, Globals.DIM_SERVICENAMEN_TAB, Globals.DIM_EINTRÄGE_TAB,
                Globals.DIM_DIAGNOSE_TAB, Globals.RC_DROPDOWN, Globals.RC_Klemme_DROPDOWN, Globals.RC_GERAET_DROPDOWN, Globals.DRM_Log_Nummer,
                Globals.DRM_ExpertButton, Globals.FIRMWAREUPDATE_EXPERT, Globals.FPM_KENNZIFFER, Globals.SYSTEM_GERÄTELISTE, Globals.SYSTEM_TÜRNAMEN };

            // Ohne Knoten für einen Benutzer bricht loadControlberechtigungen mit einer
            // NullReferenceException ab.
            foreach (Globals.UserMode modus in Enum.GetValues(typeof(Globals.UserMode)))
                Assert.NotNull(config.getControlberechigungen(modus));

            Dictionary<string, List<bool>> expert = Zugriffsregeln(config, Globals.UserMode.Expert);
            foreach (string schlüssel in abgefragt)
            {
                // Ein zweiter Eintrag mit anderem Wert lässt Dictionary.Add scheitern.
                Assert.True(expert.ContainsKey(schlüssel), schlüssel + " fehlt");
                // Comparing with { true } requires exactly one entry, and that entry enabled; a
                // key listed twice fails here even if both values are true.
                Assert.Equal(new[] { true }, expert[schlüssel]);
            }

            // Janitor hat die wenigsten Rechte, Expert die meisten (Globals.UserMode); None keine.
            Globals.UserMode[] aufsteigend = { Globals.UserMode.None, Globals.UserMode.Janitor, Globals.UserMode.Installateur, Globals.UserMode.Expert };
            // Starting at 1 compares each adjacent pair: None with Janitor, Janitor with
            // Installateur, Installateur with Expert.
            for (int i = 1; i < aufsteigend.Length; i++)
            {
                Dictionary<string, List<bool>> weniger = Zugriffsregeln(config, aufsteigend[i - 1]);
                Dictionary<string, List<bool>> mehr = Zugriffsregeln(config, aufsteigend[i]);
                // Only rules enabled in the lower mode are checked. Single() throws if the higher
                // mode lists the key twice, and mehr[r.Key] throws KeyNotFoundException if it
                // lacks the key, so both fail the test.
                Assert.All(weniger.Where(r => r.Value.Single()), r => Assert.True(mehr[r.Key].Single(), aufsteigend[i] + ": " + r.Key));

                XmlNode baumWeniger = config.getMenueConfigRoot(aufsteigend[i - 1]);
                foreach (XmlNode knoten in config.getMenueConfigRoot(aufsteigend[i]).SelectNodes(".//Node"))
                {
                    // Menu nodes are matched across modes by the text of their Name child element,
                    // searched anywhere in the lower mode's tree.
                    XmlNode gleicher = baumWeniger.SelectSingleNode(".//Node[Name='" + knoten["Name"].InnerText + "']");
                    Assert.NotNull(gleicher);
                    // Menu nodes hold the literal strings "y" and "n", compared directly: a node
                    // that is "y" for Janitor must also be "y" for Installateur.
                    if (gleicher.Attributes["isEnabled"].Value == "y")
                        Assert.Equal("y", knoten.Attributes["isEnabled"].Value);
                }
            }
            Assert.All(config.getMenueConfigRoot(Globals.UserMode.None).SelectNodes(".//Node").Cast<XmlNode>(),
                k => Assert.Equal("n", k.Attributes["isEnabled"].Value));
        }

        [Fact]
        public void Laendervoreinstellungen_JedeSystemspracheMitHilfetextenWieDeutschlandUndEigenenZeichen0bis7()
        {
            ConfigProvider config = ConfigProvider.Instance;
            // Germany is built once as the reference for the help list length of every other
            // language.
            var deutschland = new LänderVoreinstellungsModel(config.getSprachenVoreinstellung(Globals.SystemSprache.Deutschland), Globals.SystemSprache.Deutschland);
            foreach (Globals.SystemSprache sprache in Enum.GetValues(typeof(Globals.SystemSprache)))
            {
                if (sprache == Globals.SystemSprache.None)
                    continue;
                var land = new LänderVoreinstellungsModel(config.getSprachenVoreinstellung(sprache), sprache);

                // Der DRM-Kopf nimmt die Hilfetexte Deutschlands an gleicher Stelle der Liste.
                Assert.Equal(deutschland.HilfeTexteEintragListe.Count, land.HilfeTexteEintragListe.Count);

                // Zeichen mit Gerätecode 0..7 werden der Reihe nach in 64 Bytes (8 je Zeichen)
                // übertragen, der Platz im Block ist also der Code.
                List<int> eigene = land.Keyboard.DIMASCIIZeichen.Where(c => c >= 0 && c <= 7).ToList();
                // Codes 0..7 must form the gapless run 0, 1, 2, … in list order: [0, 1, 2] passes,
                // while [0, 2] fails against Range(0, 2) = [0, 1].
                Assert.Equal(Enumerable.Range(0, eigene.Count), eigene);
                Assert.InRange(eigene.Count, 0, 8);

                // Jedes Sonderzeichen hin und zurück eindeutig.
                Assert.Equal(land.Keyboard.PCASCIIZeichen.Count, land.Keyboard.PCASCIIZeichen.Distinct().Count());
                // Equal counts before and after Distinct mean no device code appears twice.
                Assert.Equal(land.Keyboard.DIMASCIIZeichen.Count, land.Keyboard.DIMASCIIZeichen.Distinct().Count());
            }
        }

        [Fact]
        public void Bilder_JedesGenannteBildIstImProgramm()
        {
            // Keys of the WPF ".g.resources" table are the lower-cased resource paths within the
            // assembly.
            var vorhanden = new HashSet<string>();
            Assembly programm = typeof(ConfigProvider).Assembly;
            // If the resource is missing, the stream is null and the ResourceReader constructor
            // throws, so the test cannot pass with an empty set.
            using (Stream stream = programm.GetManifestResourceStream(programm.GetName().Name + ".g.resources"))
            using (var leser = new ResourceReader(stream))
            {
                foreach (DictionaryEntry eintrag in leser)
                    vorhanden.Add((string)eintrag.Key);
            }

            // App.Main: der Startbildschirm; Menü und Befehlsleisten: "/BRIVOTO602-02;component/" +
            // Icon, Icon1, Icon2; MobileTastatur: ein Bild je Sonderzeichen.
            var genannt = new List<string> { "data/images/splashprs602_02.png" };
            XmlDocument menü = new XMLAccessor("DefaultKonfig", true).MyXMLDocument;
            // Icon texts are taken as they stand; they must therefore be the path within the
            // assembly, without the component prefix.
            genannt.AddRange(menü.SelectNodes("//Icon | //Icon1 | //Icon2").Cast<XmlNode>().Select(n => n.InnerText));
            XmlDocument länder = new XMLAccessor("InitConf", true).MyXMLDocument;
            // Each name attribute on a child of KeyBoard gives a path; for example "ae" becomes
            // "Data/Icons/Sonderzeichen/ae.png".
            genannt.AddRange(länder.SelectNodes("//KeyBoard/*/@name").Cast<XmlNode>().Select(n => "Data/Icons/Sonderzeichen/" + n.Value + ".png"));

            // Lower-casing matches the lower-cased resource keys, so differences in case within
            // the configuration do not matter.
            Assert.All(genannt, bild => Assert.Contains(bild.ToLowerInvariant(), vorhanden));
        }

        /// <summary>
        /// Hängt ein Element mit den Attributen und leeren Kindelementen an
        /// </summary>
        private static void Anhängen(XmlDocument projekt, string liste, string name, string attribute, params string[] kinder)
        {
            // Every space-separated attribute name gets the value "1", and every child element
            // gets the text "Text".
            XmlElement eintrag = projekt.CreateElement(name);
            foreach (string attribut in attribute.Split(' '))
                eintrag.SetAttribute(attribut, "1");
            foreach (string kind in kinder)
                eintrag.AppendChild(projekt.CreateElement(kind)).InnerText = "Text";
            // The entry goes under the first element with the list's tag name; if there is none,
            // the indexer returns null and AppendChild throws.
            projekt.GetElementsByTagName(liste)[0].AppendChild(eintrag);
        }

        [Fact]
        public void Projektschema_NimmtNeueEintraegeAn_LehntAndereDateienAb()
        {
            // The schema is addressed by appending its dotted name to whatever prefix
            // getCorrectSchemaPath returns.
            string schema = GlobalHelpers.getCorrectSchemaPath() + ".Data.DefaultProjectDataSchema.xsd";
            // These thirteen flags are shared by the code, card and finger entries below.
            const string markierungen = "sk1 sk2 sk3 sk4 sk5 sk6 sk7 sk8 schleu1 schleu2 schleu3 schleu4 sperre";
            const string anzeigen = "D1 D2 D3 D4 D5 D6 D7 D8";

            // Jede Art Eintrag so, wie XMLProjectdataManager sie anlegt (Add_…) und später ändert.
            XmlDocument projekt = new XMLAccessor("DefaultProjekt", true).MyXMLDocument;
            // The display flags D1 to D8 and the four line children are shared with ServiceName
            // below.
            Anhängen(projekt, "DIMDRMCOMEintraege", "DIMDRMCOMEintrag", "index eintragsnummer logischeNummer verbundenerRC klemmeanGeraet klemme sortPos sortKrit freeSortPos standardSortAuswahl " + anzeigen,
                "D1Z1", "D1Z2", "D2Z1", "D2Z2");
            Anhängen(projekt, "ServiceNamen", "ServiceName", "index eintragsnummer logischeNummer verbundenerRC klemmeanGeraet klemme " + anzeigen, "D1Z1", "D1Z2", "D2Z1", "D2Z2");
            Anhängen(projekt, "ECCOMEintraege", "ECCOMEintrag", "index eintragsnummer codeNummer " + markierungen, "Beschreibung");
            Anhängen(projekt, "ECELMKartenEintraege", "ECELMKartenEintrag", "index eintragsnummer kartennummer " + markierungen, "Beschreibung");
            Anhängen(projekt, "ECFPMFingerEintraege", "ECFPMFingerEintrag", "index eintragsnummer fingernummer fpmKennung bestaetigt bildQualitaet anzMinutien " + markierungen, "Beschreibung");
            // The finger database entry carries attributes only; no child names are passed.
            Anhängen(projekt, "FPMFingerDB", "FPMFingerDBEintrag", "FPMNr FPMKennung templateData dataCRC32 minBQEnroll minMinEnroll minBQIdent minMinIdent secLvl masterDB anzahlUser templateIDs");
            // All six new entries are present at once, so the schema has to accept each kind
            // alongside the default content.
            Assert.True(GlobalHelpers.validateXmlAgainstSchema(projekt, schema));

            // LoadProjektXMLFile übernimmt nur Projektdateien: eine andere XML-Datei und ein Projekt
            // mit unbekanntem Inhalt fallen durch.
            Assert.False(GlobalHelpers.validateXmlAgainstSchema(new XMLAccessor("DefaultKonfig", true).MyXMLDocument, schema));
            // "Fremd" is added only after the same document passed, so the failure on the next
            // line comes from that element alone.
            projekt.GetElementsByTagName("Tuer")[0].AppendChild(projekt.CreateElement("Fremd"));
            Assert.False(GlobalHelpers.validateXmlAgainstSchema(projekt, schema));
        }
    }
}
