using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using Xunit;
using ZalnoZo.Controller;
using ZalnoZo.Data;
using ZalnoZo.DataAccess;
using ZalnoZo.Helpers;
using ZalnoZo.Resources;
using ZalnoZo.ViewModel;

namespace Tests.Start
{
    /// <summary>
    /// Start and project jobs as far as they load under Mono: the log file, the navigation tree
    /// from the menu configuration, the configuration of both command bars and a project saved and
    /// loaded again by XMLProjectdataManager. CommandController, ToolBarViewModel and
    /// ViewModelUpdateController hold WPF types and do not load here. XMLProjectdataManager is a
    /// singleton shared with other tests, hence the collection.
    /// </summary>
    [Collection("XMLProjectdataManager")]
    public class StartTests
    {

        /// <summary>
        /// The keys ContentViewModelProvider turns into a page view model.
        /// </summary>
        private static readonly string[] Seitenschlüssel = { "MProjekt", "MSystem", "MRuffunktion", "MRC", "MDRM", "MRCCOM",
            "MRCDRM", "MRCDIM", "MZutrittskontrolle", "MEC", "MECCOM", "MECELM", "MECFPM" };

        private readonly ConfigProvider _config;

        public StartTests()
        {
            _config = ConfigProvider.Instance;
        }

        [Fact]
        public void Log_StehtMitZeitUndTextInDerTagesdatei()
        {
            // As App.OnStartup: folder, start line with ShowAll, then Flush.
            Directory.CreateDirectory(Globals.MainFileFolder);
            var eintrag = new Log("Starttest " + Guid.NewGuid().ToString("N"), Globals.TypeMessageBox.Info);
            LoggingHandler.Instance.WriteToLog(eintrag, Globals.LogLevel.ShowAll);
            LoggingHandler.Instance.Flush();

            string datei = Globals.MainFileFolder + "\\" + eintrag.LogDate + "_" + Globals.LOGFILENAME;
            Assert.Contains(eintrag.LogTime + "\t" + eintrag.Message, File.ReadAllLines(datei));
        }

        [Fact]
        public void Navigationsbaum_JederKnotenJedesBenutzersOeffnetEineSeite()
        {
            try
            {
                foreach (Globals.UserMode modus in Enum.GetValues(typeof(Globals.UserMode)))
                {
                    // Command 0 as LoadDefaultHelper runs it: the default project, then the tree of
                    // updateFullTreeViewAndSelectFirstRoot with the access rules TreeNode registered.
                    BRIVOTO64LifeCircleManager.Instance.CurrentUser = modus;
                    XMLProjectdataManager.Instance.createProject();
                    var baum = new TreeViewViewModel();
                    GeräteAccessNodeController.Instance.updateAnschlussController();
                    GeräteAccessNodeController.Instance.setAccessToNodes(baum.RootNotes, Globals.ProjectCommandFunktion.SaveAs);

                    Assert.NotEmpty(baum.RootNotes);
                    var knoten = new List<TreeNodeViewModel>(baum.RootNotes);
                    for (int i = 0; i < knoten.Count; i++)
                        knoten.AddRange(knoten[i].Childnodes);
                    Assert.All(knoten, k => Assert.Contains(k.MappingKey, Seitenschlüssel));
                    // The first page, the project data, opens for every user with rights.
                    Assert.Equal("MProjekt", baum.RootNotes[0].MappingKey);
                    Assert.Equal(modus != Globals.UserMode.None, baum.RootNotes[0].isEnabled);
                }
            }
            finally
            {
                BRIVOTO64LifeCircleManager.Instance.CurrentUser = Globals.UserMode.None;
                XMLProjectdataManager.Instance.closeProject();
            }
        }

        [Fact]
        public void Befehlsleisten_JederBenutzerHatBeideMitAllemWasDerAufbauLiest()
        {
            string[] bekannteIds = { "0", "1", "2", "3", "4", "5", "6", "7", "8", "9", "12", "14", "21", "22", "23", "24", "25", "100", "101" };
            foreach (Globals.UserMode modus in Enum.GetValues(typeof(Globals.UserMode)))
            {
                // CommandController.buildGlobalCommands: a missing element ends the bar there.
                XmlNode global = _config.getCommandBarConfigGlobal(modus);
                Assert.NotNull(global);
                foreach (XmlNode befehl in global.ChildNodes)
                {
                    Braucht(befehl, "@id", "Beschreibung", "Icon1", "HilfeIndex", "Toolbar");
                    Beschriftet(befehl);
                    string id = befehl.Attributes["id"].Value;
                    if (id == "5")
                        Braucht(befehl, "Beschreibung2", "Icon2");
                    if (new[] { "21", "22", "23", "24", "25" }.Contains(id))
                        Braucht(befehl, "@enable");
                    if (id == "100")
                        Braucht(befehl, "VisibleText", "VisibleImageFull");
                    if (id == "21" || !bekannteIds.Contains(id))
                        Braucht(befehl, "VisibleText", "VisibleImageFull", "VisibleImage");
                }

                // ToolBarViewModel.buildSiteCommands: id 0 would leave its entry null.
                XmlNode seite = _config.getCommandBarConfig(modus);
                Assert.NotNull(seite);
                foreach (XmlNode befehl in seite.ChildNodes)
                {
                    Braucht(befehl, "@id", "Beschreibung", "Icon1", "HilfeIndex", "VisibleText", "VisibleImageFull");
                    Beschriftet(befehl);
                    Assert.NotEqual("0", befehl.Attributes["id"].Value);
                    if (befehl.Attributes["id"].Value != "100")
                        Braucht(befehl, "@enable", "VisibleImage");
                }
            }
        }

        [Fact]
        public void Projekt_StandardprojektOeffnenAendernSpeichernLaden_BehaeltDieDaten()
        {
            const string name = "Halle <A> & \"Süd\"";
            string ordner = Path.Combine(Path.GetTempPath(), "StartTests" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(ordner);
            XMLProjectdataManager manager = XMLProjectdataManager.Instance;
            try
            {
                // Command 0: the default project.
                manager.createProject();
                Assert.True(manager.IsStillDefaultProject);
                Assert.False(manager.IsProjectLoaded);
                // Its sluices start on the unassigned switching contact.
                Assert.All(manager.ladeSchleusen(Globals.XMLTypes.tempXML), s => Assert.Equal(Globals.SchaltkontaktNameUnbelegt, s.Schaltausgang1));

                // Written as "save as" writes it (.xml appended), then opened (command 1).
                var speicherer = new XMLAccessor();
                Assert.True(speicherer.SaveXMLfile(manager.TempXML, Path.Combine(ordner, "Anlage")));
                Assert.True(manager.LoadProjektXMLFile(Path.Combine(ordner, speicherer.XmlFileName)));
                Assert.True(manager.IsProjectLoaded);
                Assert.False(manager.IsStillDefaultProject);
                Assert.Equal("Anlage.xml", manager.Projektfilename);

                // The project page changes the name, command 2 saves to the project's own file.
                manager.ladeProjektdaten(Globals.XMLTypes.tempXML).ProjektName = name;
                Assert.False(manager.IsConfigSaved);
                Assert.True(manager.fullSaveProjectData());
                Assert.True(manager.IsConfigSaved);

                // Opened again. The program joins folder and file with a backslash; under Mono that
                // is part of the file name, which XmlReader would read as a separator, so the
                // saved file is opened under a plain name.
                string gespeichert = manager.ProjektspeicherOrt + "\\" + manager.Projektfilename;
                string wieder = Path.Combine(ordner, "Wieder.xml");
                File.Copy(gespeichert, wieder);
                File.Delete(gespeichert);
                Assert.True(manager.LoadProjektXMLFile(wieder));
                Assert.Equal(name, manager.ladeProjektdaten(Globals.XMLTypes.orginalXML).ProjektName);
                Assert.EndsWith(" - Wieder.xml - [" + name + "]", manager.Projektname);

                // Command 4 leaves neither a project nor the default project.
                manager.closeProject();
                Assert.False(manager.IsProjectLoaded || manager.IsStillDefaultProject);
            }
            finally
            {
                Directory.Delete(ordner, true);
            }
        }

        /// <summary>
        /// Asserts that the command's label (Beschreibung) has a text in ViewUIStrings.
        /// </summary>
        private static void Beschriftet(XmlNode befehl)
        {
            string schlüssel = befehl["Beschreibung"].InnerText;
            Assert.True(ViewUIStrings.ResourceManager.GetString(schlüssel) != null, schlüssel + " hat keinen Text");
        }

        /// <summary>
        /// Asserts that the node has the named attributes (@name) and child elements.
        /// </summary>
        private static void Braucht(XmlNode knoten, params string[] namen)
        {
            foreach (string name in namen)
            {
                bool da = name.StartsWith("@") ? knoten.Attributes?[name.Substring(1)] != null : knoten[name] != null;
                Assert.True(da, knoten.OuterXml + " braucht " + name);
            }
        }
    }
}
