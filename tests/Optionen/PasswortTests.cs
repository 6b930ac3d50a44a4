using System;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using Xunit;
using ZalnoZo.Data;
using ZalnoZo.DataAccess;
using ZalnoZo.SecurityandModus;

namespace Tests.Optionen
{
    /// <summary>
    /// Benutzerpasswörter. Ein Test setzt sein Passwort über den Weg des Programms
    /// (VerschlüsselungsController, dann ConfigProvider.setUserPasswort, wie PasswortOptionenViewModel)
    /// und prüft es wie die Anmeldung (BenutzeranmeldungViewModel); die View Models selbst halten
    /// WPF-Typen und laden unter Mono nicht. ConfigProvider ist ein Singleton wie der
    /// XMLProjectdataManager, daher dieselbe Sammlung.
    /// </summary>
    [Collection("XMLProjectdataManager")]
    public class PasswortTests : IDisposable
    {
        private static readonly FieldInfo Instanz = typeof(ConfigProvider).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static);

        private readonly string _ordner = Path.Combine(Path.GetTempPath(), "PasswortTests_" + Guid.NewGuid().ToString("N"));
        private readonly ConfigProvider _config;
        private readonly VerschlüsselungsController _vs = new VerschlüsselungsController();

        public PasswortTests()
        {
            // Das Setzen eines Passworts schreibt die Austauschkonfiguration zurück. Damit die
            // gelieferte Datei unverändert bleibt, arbeitet der Test auf einer beschreibbaren Kopie,
            // dem einzigen Dokument, das die Passwörter brauchen.
            // Gelesen wird vor dem Anlegen des Ordners: fehlt die Datei, bleibt nichts zurück.
            byte[] geliefert = File.ReadAllBytes(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "CustomConfigBRIVOTO64.xml"));
            string kopie = Path.Combine(_ordner, "Data", "CustomConfigBRIVOTO64.xml");
            Directory.CreateDirectory(Path.GetDirectoryName(kopie));
            File.WriteAllBytes(kopie, geliefert);
            _config = (ConfigProvider)FormatterServices.GetUninitializedObject(typeof(ConfigProvider));
            typeof(ConfigProvider).GetField("_CustomConf", BindingFlags.NonPublic | BindingFlags.Instance)
                .SetValue(_config, new XMLAccessor(kopie));
            Instanz.SetValue(null, _config);
        }

        public void Dispose()
        {
            Instanz.SetValue(null, null);
            Directory.Delete(_ordner, true);
        }

        [Fact]
        public void GesetztesPasswort_WirdAngenommen_FalschesUndLeeresAbgewiesen()
        {
            string gespeichert = _vs.verschlüsslePasswortJeNachUser("Tür-Öffner 7", Globals.UserMode.Installateur);
            Assert.DoesNotContain("Tür-Öffner 7", gespeichert);
            _config.setUserPasswort(Globals.UserMode.Installateur, gespeichert);

            Assert.True(_vs.validatePasswort("Tür-Öffner 7", Globals.UserMode.Installateur));
            Assert.False(_vs.validatePasswort("tür-öffner 7", Globals.UserMode.Installateur));
            Assert.False(_vs.validatePasswort("Tür-Öffner 7 ", Globals.UserMode.Installateur));
            Assert.False(_vs.validatePasswort("", Globals.UserMode.Installateur));
        }

        [Fact]
        public void OhneGespeichertesPasswort_UndInAndererRolle_WirdAbgewiesen()
        {
            // Geliefert ist kein Passwort: weder leer noch der Platzhalter des Masterpassworts meldet an.
            Assert.False(_vs.validatePasswort("", Globals.UserMode.Expert));
            Assert.False(_vs.validatePasswort(Globals.MASTERPASSWORT_EXPERT, Globals.UserMode.Expert));

            // Der Wert gilt nur für die Rolle, für die er erzeugt wurde; None hat keinen Schlüssel.
            _config.setUserPasswort(Globals.UserMode.Janitor, _vs.verschlüsslePasswortJeNachUser("Hauswart", Globals.UserMode.Installateur));
            Assert.False(_vs.validatePasswort("Hauswart", Globals.UserMode.Janitor));
            Assert.Equal("", _vs.verschlüsslePasswortJeNachUser("Hauswart", Globals.UserMode.None));
        }
    }
}
