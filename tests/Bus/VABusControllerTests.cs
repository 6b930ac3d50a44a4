using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Tallavel.Vabus;
using Xunit;
using ZalnoZo.Controller;
using ZalnoZo.Controller.VaBus;
using ZalnoZo.Controller.VaBus.HelferDatenModels;
using ZalnoZo.Data;
using ZalnoZo.DataAccess;
using ZalnoZo.Helpers.Datatypes;
using ZalnoZo.Model.Rufkontrolle.DRM;
using ZalnoZo.Model.Zutrittskontrolle.EC;
using ZalnoZo.Model.Zutrittskontrolle.FMP;
using ZalnoZo.Helpers;
using ZalnoZo.Resources;

namespace Tests.Bus
{
    /// <summary>
    /// Runs alone: it shares the project singleton with the "XMLProjectdataManager" tests and
    /// creates the bus controls as the "Vabus" tests do.
    /// </summary>
    [CollectionDefinition("Busjobs", DisableParallelization = true)]
    public class Busjobs { }

    /// <summary>
    /// The program's bus jobs through VABusController's own sequence (backgroundWorker1_DoWork
    /// with the job's method type) against the driver stand-in. The controller is made without its
    /// constructor, which builds WPF parts, and gets its connector as the program gives it one.
    /// Messages the sequence shows are answered "No" (no retry) and collected.
    /// </summary>
    [Collection("Busjobs")]
    public class VABusControllerTests : IDisposable
    {
        private const BindingFlags Privat = BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
        private readonly VABusController controller;
        private readonly List<string> meldungen = new List<string>();
        private readonly Globals.UserMode benutzer = BRIVOTO64LifeCircleManager.Instance.CurrentUser;
        private readonly int warten = Globals.WAITTIMEAFTERFULLRESET;
        private readonly string firmware = Globals.DefaultFirmwarePath_INI;

        public VABusControllerTests()
        {
            Environment.SetEnvironmentVariable("VABUS32_UNITS", "21=000104DRM 40=000200EC C1=000300FPM");
            XMLProjectdataManager.Instance.createProject();
            // The units of the stand-in restart at once after a broadcast reset.
            Globals.WAITTIMEAFTERFULLRESET = 0;
            controller = (VABusController)FormatterServices.GetUninitializedObject(typeof(VABusController));
            Setze("instance", controller);
            Setze("RCSpeicherzellenAuslesen_PGB_Info", new CustomTransferModelFürProgessbarInfos());
            Setze("initMaxRetry", 3);
            var verbinder = (VABusConnector)FormatterServices.GetUninitializedObject(typeof(VABusConnector));
            verbinder.VabusWrapperTL = new VabusTL();
            verbinder.AXBusObject = verbinder.VabusWrapperTL.VabusAL1.AxVaBus321;
            verbinder.AXBusObject.UseEventNotification = false;
            verbinder.PCAddress = 240;
            verbinder.Baudrate = 0;
            verbinder.AXBusObject.CommPort = 1;
            Assert.Equal(0, verbinder.AXBusObject.OpenPort());
            controller.BusConnector = verbinder;
        }

        public void Dispose()
        {
            controller.BusConnector.AXBusObject.ClosePort();
            Setze("instance", null);
            BRIVOTO64LifeCircleManager.Instance.CurrentUser = benutzer;
            Globals.WAITTIMEAFTERFULLRESET = warten;
            Globals.DefaultFirmwarePath_INI = firmware;
        }

        private void Setze(string feld, object wert)
        {
            typeof(VABusController).GetField(feld, Privat).SetValue(controller, wert);
        }

        private object Lies(string feld)
        {
            return typeof(VABusController).GetField(feld, Privat).GetValue(controller);
        }

        private object Aufruf(string methode, params object[] argumente)
        {
            return typeof(VABusController).GetMethod(methode, Privat).Invoke(controller, argumente);
        }

        /// <summary>A worker as the program's, whose messages are answered and collected.</summary>
        private BackgroundWorker Worker()
        {
            var worker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
            worker.ProgressChanged += (s, a) =>
            {
                var info = a.UserState as CustomTransferModelFürProgessbarInfos;
                if (info != null && info.ShowErrorWindowDialog && controller.PauseBGWorker1)
                {
                    meldungen.Add(info.ErrorWindowDialogString + (info.MessageBoxType == Globals.TypeMessageBox.Error ? " " + info.TransferException : ""));
                    controller.InfoErrBoxResult = DialogResult.No;
                    controller.PauseBGWorker1 = false;
                }
            };
            return worker;
        }

        private void Lauf(BGWorkerDataPassModel auftrag)
        {
            Aufruf("backgroundWorker1_DoWork", Worker(), new DoWorkEventArgs(auftrag));
        }

        [Fact]
        public void DRM_Geschrieben_UndZurueckgelesen_GibtPasswortUndRuhetext()
        {
            XMLProjectdataManager projekt = XMLProjectdataManager.Instance;
            // Entry models reach WPF's dispatcher when they load: the project's entry list is empty.
            projekt.TempXML.GetElementsByTagName("DIMDRMCOMEintraege")[0].RemoveAll();
            projekt.ladeDRMSetup(Globals.XMLTypes.tempXML).DRMPasswort = "1357";
            DRMRuhetextModel ruhetext = projekt.ladeDRMRuhetext(Globals.XMLTypes.tempXML);
            ruhetext.Zeile1 = "Willkommen";
            ExpertenEinstellungenModel experten = projekt.ladeDRMExpertenEinstellungen(Globals.XMLTypes.tempXML);
            experten.BI_WenigEint = "12";
            Lauf(new BGWorkerDataPassModel(Globals.GBMethodType.W_DRM) { DRMGeräteSchreiben = new List<Globals.DRMGeräte> { Globals.DRMGeräte.DRM1 } });
            Assert.True(meldungen.Count == 0, string.Join("\n", meldungen));
            Assert.Equal(Globals.BusactionImageAnzeige.HOOK, projekt.DRMImage_W);

            projekt.ladeDRMSetup(Globals.XMLTypes.tempXML).DRMPasswort = "2222";
            ruhetext.Zeile1 = "";
            experten.BI_WenigEint = "0";
            Lauf(new BGWorkerDataPassModel(Globals.GBMethodType.R_DRM) { DRMGerätLesen = Globals.DRMGeräte.DRM1 });
            Assert.True(meldungen.Count == 0, string.Join("\n", meldungen));
            Assert.True((bool)Lies("DoWorkAfterBB"));
            // LeseDRM takes the read files into the project: the header as here; the data file's
            // import makes a new entry model, which reaches WPF's dispatcher.
            controller.schreibeDRMHeaderInformationAusDateiInProjekt(Globals.DRMHeaderFile_READ);
            Assert.Equal("1357", projekt.ladeDRMSetup(Globals.XMLTypes.tempXML).DRMPasswort);
            Assert.Equal("Willkommen", projekt.ladeDRMRuhetext(Globals.XMLTypes.tempXML).Zeile1.Trim());
            Assert.Equal("12", projekt.ladeDRMExpertenEinstellungen(Globals.XMLTypes.tempXML).BI_WenigEint);
        }

        [Fact]
        public void EC_Geschrieben_UndZurueckgelesen_GibtPasswortUndSperrzeit()
        {
            // W_ECSetup and R_EC first search the EC (sucheECPriv), which marks the project's EC
            // connected through a setter that updates the WPF tree: the steps after the search run.
            ECSetupModel setup = XMLProjectdataManager.Instance.ladeECSetup(Globals.XMLTypes.tempXML);
            setup.EcPasswort = "4711";
            setup.EcSperrZeitinMin = 5;
            var auftrag = new DoWorkEventArgs(new BGWorkerDataPassModel(Globals.GBMethodType.W_ECSetup));
            Assert.True((bool)Aufruf("schreibeECPriv", Worker(), auftrag, true, false, true));
            Assert.True(meldungen.Count == 0, string.Join("\n", meldungen));
            Assert.Equal(Globals.BusactionImageAnzeige.HOOK, XMLProjectdataManager.Instance.ECImage_W);

            setup.EcPasswort = "";
            setup.EcSperrZeitinMin = 1;
            auftrag = new DoWorkEventArgs(new BGWorkerDataPassModel(Globals.GBMethodType.R_EC));
            var worker = Worker();
            Assert.True((bool)Aufruf("leseECData", worker, auftrag, (int)Aufruf("leseECPage", worker, auftrag, false), false));
            Assert.True(meldungen.Count == 0, string.Join("\n", meldungen));
            Assert.True(controller.insertDataFromFileForEC());
            setup = XMLProjectdataManager.Instance.ladeECSetup(Globals.XMLTypes.tempXML);
            Assert.Equal("4711", setup.EcPasswort);
            Assert.Equal(5, setup.EcSperrZeitinMin);
        }

        /// <summary>
        /// Door 1 with an FPM, as the system page sets it. An expert skips the EC search before the
        /// FPM jobs, which reaches WPF as above.
        /// </summary>
        private void FPMAnTuer1()
        {
            var tuer = XMLProjectdataManager.Instance.TempXML.SelectSingleNode("//Tuer[@id='1']");
            tuer["Name"].InnerText = "Eingang";
            tuer["FPM"].SetAttribute("connected", "True");
            BRIVOTO64LifeCircleManager.Instance.CurrentUser = Globals.UserMode.Expert;
        }

        [Fact]
        public void FPM_Gelesen_GibtSchwellenUndSicherheitsstufeInsProjekt()
        {
            FPMAnTuer1();
            Assert.True(controller.WriteFPMSecurityLevel(4));
            Lauf(new BGWorkerDataPassModel(Globals.GBMethodType.R_ECFPM) { FPMGerätLesenOrderSchreiben = Globals.FPMGeräte.FPM1 });
            Assert.True(meldungen.Count == 0, string.Join("\n", meldungen));
            Assert.True((bool)Lies("DoWorkAfterBB"));
            FPMFingerDataEintrag fpm = XMLProjectdataManager.Instance.ladeECFPMSetup(Globals.XMLTypes.tempXML).getFPMConfigFromID(1);
            Assert.Equal(new[] { 30, 14, 30, 11 }, new[] { fpm.MinBQEnroll, fpm.MinMinEnroll, fpm.MinBQIdent, fpm.MinMinIdent });
            Assert.Equal(5, fpm.SecLvl);

            // Without a connection the level telegram cannot go out, and the write says so.
            controller.BusConnector.AXBusObject.ClosePort();
            Assert.False(controller.WriteFPMSecurityLevel(4));
        }

        [Fact]
        public void FPM_Gelesen_OhneFPMAnDerTuer_EndetOhneFehler()
        {
            // No door has an FPM, so the project has no master entry for the read CRC.
            FPMAnTuer1();
            XMLProjectdataManager.Instance.TempXML.SelectSingleNode("//Tuer[@id='1']")["FPM"].SetAttribute("connected", "False");
            var lauf = System.Threading.Tasks.Task.Run(() => Lauf(new BGWorkerDataPassModel(Globals.GBMethodType.R_ECFPM) { FPMGerätLesenOrderSchreiben = Globals.FPMGeräte.FPM1 }));
            Assert.True(lauf.Wait(60000));
            Assert.True(meldungen.Count == 0, string.Join("\n", meldungen));
            Assert.True((bool)Lies("DoWorkAfterBB"));
        }

        [Fact]
        public void FPM_EinzelnNachprogrammiert_SchreibtDasModulDerAdresse()
        {
            FPMAnTuer1();
            Assert.True(controller.WriteFPMSecurityLevel(4));
            Lauf(new BGWorkerDataPassModel(Globals.GBMethodType.R_ECFPM) { FPMGerätLesenOrderSchreiben = Globals.FPMGeräte.FPM1 });
            VabusTL bus = controller.BusConnector.VabusWrapperTL;
            Func<byte[]> schwellen = () => bus.TransmitDataAndWaitForReceive(0xC1, 0x5E, 0xF0, new byte[0], 500).ReceiveTelebytes.Skip(3).Take(5).ToArray();
            byte[] gelesen = schwellen();
            // The module has lost its thresholds and level, as one that the sync could not write.
            bus.TransmitDataAndWaitForReceive(0xC1, 0x60, 0xF0, new byte[] { 1, 0, 0, 0, 0, 0 }, 500);

            // The sync names the modules to write again by bus address; its pass model names none.
            var auftrag = new DoWorkEventArgs(new BGWorkerDataPassModel(Globals.GBMethodType.W_FPMSync));
            Assert.True((bool)Aufruf("schreibeEinzelneFPMAlleEinzeln", Worker(), auftrag, true, new[] { 0xC1 }, false, false, true));
            Assert.True(meldungen.Count == 0, string.Join("\n", meldungen));
            Assert.Equal(gelesen, schwellen());
        }

        [Fact]
        public void FPMFirmware_WirdAktualisiert()
        {
            FPMAnTuer1();
            GeräteAccessNodeController.Instance.updateAnschlussController();
            // The firmware shipped beside the program; the program's own path has Windows separators.
            Globals.DefaultFirmwarePath_INI = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "Firmware", "FPMFW.INI");
            string[] datei = GlobalHelpers.ReadFPMFirmwareIni(Globals.DefaultFirmwarePath_INI);
            Lauf(new BGWorkerDataPassModel(Globals.GBMethodType.Update_FPM)
            {
                // size and key bytes (low byte first) and the size, as the update dialog takes them from the file
                IntArrayToTransFer = new[] { 0x64, 0, 0, 0, 0, 0, 0, 0, 0x64 },
                StringArrayToTransFer = datei,
                FileName = Path.Combine(Path.GetDirectoryName(Globals.DefaultFirmwarePath_INI), datei[0])
            });
            Assert.Equal(new[] { Informessages.VABUSFirmwareUpdateOK }, meldungen);
        }
    }
}
