using System.IO;
using System.Runtime.Serialization;
using Xunit;
using ZalnoZo.Controller;
using ZalnoZo.Data;
using ZalnoZo.DataAccess;
using ZalnoZo.Model.Rufkontrolle.DRM;

namespace Tests.Bus
{
    /// <summary>
    /// The DRM header file that VABusController builds from the project for a DRM write, read back
    /// into the project the way a DRM read does. The controller is made without its constructor,
    /// which starts the bus connector (a WPF control); the file methods don't use it.
    /// </summary>
    [Collection("XMLProjectdataManager")]
    public class DRMDateiTests
    {
        [Fact]
        public void DRMKopfdatei_ZurueckGelesen_GibtPasswortUndRuhetext()
        {
            XMLProjectdataManager projekt = XMLProjectdataManager.Instance;
            projekt.createProject();
            // Entry models reach WPF's dispatcher when they load (RefreshAllRCLists), which Mono
            // cannot load: the header is built for a project whose entry list is empty.
            projekt.TempXML.GetElementsByTagName("DIMDRMCOMEintraege")[0].RemoveAll();
            projekt.ladeDRMSetup(Globals.XMLTypes.tempXML).DRMPasswort = "1357";
            DRMRuhetextModel ruhetext = projekt.ladeDRMRuhetext(Globals.XMLTypes.tempXML);
            ruhetext.Zeile1 = "Willkommen";
            ruhetext.Zeile2 = "Haus 4";
            string datei = Path.GetTempFileName();
            try
            {
                var controller = (VABusController)FormatterServices.GetUninitializedObject(typeof(VABusController));
                controller.erstelleDRMHeaderDateiAusProjekt(0, datei);

                projekt.ladeDRMSetup(Globals.XMLTypes.tempXML).DRMPasswort = "2222";
                ruhetext.Zeile1 = "";
                ruhetext.Zeile2 = "";
                controller.schreibeDRMHeaderInformationAusDateiInProjekt(datei);

                Assert.Equal("1357", projekt.ladeDRMSetup(Globals.XMLTypes.tempXML).DRMPasswort);
                DRMRuhetextModel gelesen = projekt.ladeDRMRuhetext(Globals.XMLTypes.tempXML);
                Assert.Equal("Willkommen", gelesen.Zeile1.Trim());
                Assert.Equal("Haus 4", gelesen.Zeile2.Trim());
            }
            finally
            {
                File.Delete(datei);
            }
        }
    }
}
