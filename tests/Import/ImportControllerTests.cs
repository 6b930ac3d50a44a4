using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using ICSharpCode.SharpZipLib.Zip;
using Xunit;
using ZalnoZo.Controller;

namespace Tests.Import
{
    /// <summary>
    /// Das Entpacken eines Projektarchivs durch den ImportController, wie es der Importdialog
    /// startet: UncompressArchive entpackt im Hintergrund und meldet das Ergebnis über
    /// ArchiveUncompressed. Das Lesen der Access-Datenbanken (OLE DB) bleibt außen vor. Der
    /// Controller und der Projektmanager sind Singletons, daher laufen die Tests nacheinander.
    /// </summary>
    [Collection("XMLProjectdataManager")]
    public class ImportControllerTests
    {
        /// <summary>Das Zielverzeichnis, in das der Controller entpackt.</summary>
        private static readonly string ziel = Path.Combine(Path.GetTempPath(), @"Tallavel\BRIVOTO_602");

        /// <summary>
        /// Schreibt ein Archiv mit den Einträgen; eine Datei enthält ihren Namen als Text, ein
        /// Name mit "/" am Ende ist ein Verzeichnis.
        /// </summary>
        private static string Archiv(params string[] einträge)
        {
            string datei = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".zip");
            using (ZipOutputStream zip = new ZipOutputStream(File.Create(datei)))
            {
                foreach (string name in einträge)
                {
                    zip.PutNextEntry(new ZipEntry(name));
                    if (!name.EndsWith("/"))
                    {
                        byte[] inhalt = Encoding.UTF8.GetBytes(name);
                        zip.Write(inhalt, 0, inhalt.Length);
                    }
                }
            }
            return datei;
        }

        /// <summary>
        /// Entpackt wie der Dialog und wartet auf die Meldung des Controllers.
        /// </summary>
        private static bool Entpacke(string archiv)
        {
            ImportController import = ImportController.Instance;
            bool ergebnis = false;
            using (ManualResetEventSlim gemeldet = new ManualResetEventSlim())
            {
                Action<bool> melden = r => { ergebnis = r; gemeldet.Set(); };
                import.ArchiveUncompressed += melden;
                try
                {
                    import.UncompressArchive(archiv);
                    Assert.True(gemeldet.Wait(TimeSpan.FromSeconds(30)));
                }
                finally
                {
                    import.ArchiveUncompressed -= melden;
                    File.Delete(archiv);
                }
            }
            return ergebnis;
        }

        [Fact]
        public void Entpacken_LegtDieDatenbankenFrischImZielAb()
        {
            // A file left from an earlier import is gone afterwards: the folder is made anew.
            Directory.CreateDirectory(ziel);
            File.WriteAllText(Path.Combine(ziel, "alt.mdb"), "alt");

            // Larger than the 1 MB copy buffer, so it is written in several pieces.
            string archiv = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".zip");
            byte[] gross = Enumerable.Range(0, 1536 * 1024).Select(i => (byte)(i * 7)).ToArray();
            using (ZipOutputStream zip = new ZipOutputStream(File.Create(archiv)))
            {
                zip.PutNextEntry(new ZipEntry(ImportController.MASTERDB));
                zip.Write(Encoding.UTF8.GetBytes("Kunden"), 0, 6);
                zip.PutNextEntry(new ZipEntry(ImportController.CONTENTDB));
                zip.Write(gross, 0, gross.Length);
            }

            Assert.True(Entpacke(archiv));

            Assert.Equal("Kunden", File.ReadAllText(Path.Combine(ziel, ImportController.MASTERDB)));
            Assert.Equal(gross, File.ReadAllBytes(Path.Combine(ziel, ImportController.CONTENTDB)));
            Assert.False(File.Exists(Path.Combine(ziel, "alt.mdb")));
        }

        [Fact]
        public void Entpacken_UeberspringtEintraegeAusserhalbDesZiels()
        {
            // A folder beside the destination; neither it nor its file may be made.
            string ausserhalb = Guid.NewGuid().ToString("N");

            Assert.True(Entpacke(Archiv("../" + ausserhalb + "/vakonf.mdb", ImportController.MASTERDB)));

            Assert.False(Directory.Exists(Path.GetFullPath(Path.Combine(ziel, "..", ausserhalb))));
            Assert.Equal(ImportController.MASTERDB, File.ReadAllText(Path.Combine(ziel, ImportController.MASTERDB)));
        }

        [Fact]
        public void Entpacken_OhneDateienOderKeinArchiv_MeldetFehler()
        {
            // Only a folder: nothing the later steps could read.
            Assert.False(Entpacke(Archiv("leer/")));

            string keinArchiv = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".zip");
            File.WriteAllText(keinArchiv, "kein Archiv, nur Text");
            Assert.False(Entpacke(keinArchiv));
        }
    }
}
