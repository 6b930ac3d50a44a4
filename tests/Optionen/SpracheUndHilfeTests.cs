using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using Xunit;
using ZalnoZo.Helpers;
using ZalnoZo.Properties;
using ZalnoZo.Resources;

namespace Tests.Optionen
{
    /// <summary>
    /// Sprache und Kontexthilfe, ohne WPF: SpracheinstellungenViewModel, HelpProvider und Hilfewindow
    /// halten WPF-Typen und laden unter Mono nicht; getestet wird, was sie in den Settings und den
    /// Ressourcen lesen und schreiben.
    /// </summary>
    public class SpracheUndHilfeTests
    {
        [Fact]
        public void Sprachauswahl_WirdInDenSettingsGespeichertUndWiedergelesen()
        {
            string vorher = Settings.Default.CultureInfo;
            // Erster Start: ohne gespeicherte Kultur ist keine Sprache vorgewählt, so dass auch
            // die Wahl von Deutsch eine Änderung ist und gespeichert wird.
            Assert.DoesNotContain(GlobalHelpers.uiCulturstringIntoLanguage(""), GlobalHelpers.getLanguageCollection());
            try
            {
                foreach (string sprache in GlobalHelpers.getLanguageCollection())
                {
                    // wie SpracheinstellungenViewModel.SprachAuswahl
                    Settings.Default.CultureInfo = GlobalHelpers.uiLanguageIntoCulturstring(sprache);
                    Settings.Default.Save();
                    Settings.Default.Reload();

                    // wie der Konstruktor des View Models und jedes Fenster beim Öffnen
                    Assert.Equal(sprache, GlobalHelpers.uiCulturstringIntoLanguage(Settings.Default.CultureInfo));
                    Assert.Equal(Settings.Default.CultureInfo, new CultureInfo(Settings.Default.CultureInfo).Name);
                }
            }
            finally
            {
                Settings.Default.CultureInfo = vorher;
                Settings.Default.Save();
            }
        }

        [Fact]
        public void JederHilfeIndex_LiefertSeinenKontextHilfetext()
        {
            // Die Seiten setzen HelpIndex = KontextHilfeText.<Eintrag>, in der Kultur, die die Fenster
            // aus den Settings setzen.
            CultureInfo vorher = Thread.CurrentThread.CurrentUICulture;
            try
            {
                Thread.CurrentThread.CurrentUICulture = new CultureInfo(Settings.Default.CultureInfo);
                var einträge = typeof(KontextHilfeText).GetProperties(BindingFlags.Public | BindingFlags.Static)
                    .Where(p => p.PropertyType == typeof(string)).ToList();
                Assert.NotEmpty(einträge);
                Assert.All(einträge, p => Assert.False(string.IsNullOrWhiteSpace((string)p.GetValue(null)), p.Name));
            }
            finally
            {
                Thread.CurrentThread.CurrentUICulture = vorher;
            }
        }
    }
}
