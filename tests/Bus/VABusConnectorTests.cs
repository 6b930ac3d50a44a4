using System;
using System.Linq;
using System.Runtime.Serialization;
using Tallavel.Vabus;
using Tallavel.Vabus.Interfaces;
using Xunit;
using ZalnoZo.Controller.VaBus;
using ZalnoZo.Data;
using ZalnoZo.Helpers;

namespace Tests.Bus
{
    /// <summary>
    /// The bus jobs of the program (P9) as far as they run without WPF: the telegram sequences that
    /// VABusController sends through VABusConnector, here against the driver stand-in with a DRM at
    /// 0x20, an RC at 0x51 and an FPM at 0xC1 (no unit at 0x21). VABusController itself holds a WPF window field,
    /// so Mono cannot load it; the sequences below are the ones its parts send (named at each test).
    /// </summary>
    [Collection("Vabus")]
    public class VABusConnectorTests
    {
        private const byte DRM = 0x20;
        private const byte KeinGerät = 0x21;

        /// <summary>
        /// The connector as VABusController holds it, on an open port. Its constructor takes the
        /// VabusTL from VaBusObject, a WPF control; here the connector gets the VabusTL through its
        /// own setters and the settings its constructor makes, and the port is opened as
        /// VABusController.SetComport and Connect do.
        /// </summary>
        private static VABusConnector OffenerVerbinder()
        {
            // RC with 2 pages: reply byte 14, the descriptor's last byte, is the RC count
            Environment.SetEnvironmentVariable("VABUS32_UNITS", "20=000104DRM 51=000300RC1\u0001\u0001\u0002 C1=000300FPM");
            var verbinder = (VABusConnector)FormatterServices.GetUninitializedObject(typeof(VABusConnector));
            verbinder.VabusWrapperTL = new VabusTL();
            verbinder.AXBusObject = verbinder.VabusWrapperTL.VabusAL1.AxVaBus321;
            verbinder.AXBusObject.UseEventNotification = false;
            verbinder.AXBusObject.PCAnswerMode = true;
            verbinder.AXBusObject.ReadyForReceive = true;
            verbinder.AXBusObject.TeleAllBytes = false;
            verbinder.PCAddress = 240;
            verbinder.Baudrate = 0;
            verbinder.AXBusObject.CommPort = 1;
            Assert.Equal(0, verbinder.AXBusObject.OpenPort());
            return verbinder;
        }

        /// <summary>leseGeräteListePriv (VABusController.4.cs): [Adresse, 02, PC] an jede Adresse,
        /// die Antwort gibt Firmware, Gerätetyp und bei RCs die Anzahl</summary>
        [Fact]
        public void Geräteliste_ErkenntDRMUndRC_UndKeinGerätOhneAntwort()
        {
            var verbinder = OffenerVerbinder();
            Assert.True(verbinder.inConfigModusSetzen(false));
            Assert.True(verbinder.InConfigModus);

            var drm = verbinder.SendAndWaitForReceive(new byte[] { DRM, 0x02, (byte)verbinder.PCAddress }, Globals.LeseGeräteListe);
            Assert.Equal(0, drm.SendStatus);
            Assert.Equal(0, drm.ReceiveStatus);
            Assert.Equal("DRM", verbinder.AXBusObject.ReceivedTeleString.Substring(9, 3));
            Assert.Equal("000104DRM", verbinder.AXBusObject.ReceivedTeleString.Substring(3, 9));

            var rc = verbinder.SendAndWaitForReceive(new byte[] { 0x51, 0x02, (byte)verbinder.PCAddress }, Globals.LeseGeräteListe);
            Assert.Equal(0, rc.ReceiveStatus);
            Assert.NotEqual("DRM", verbinder.AXBusObject.ReceivedTeleString.Substring(9, 3));
            Assert.Equal(2, rc.ReceiveTelebytes[14]);

            var keins = verbinder.SendAndWaitForReceive(new byte[] { KeinGerät, 0x02, (byte)verbinder.PCAddress }, Globals.LeseGeräteListe);
            Assert.False(keins.SendStatus == 0 && keins.ReceiveStatus == 0);
            Assert.True(verbinder.checkIfDeviceIsConnected(DRM));
            Assert.False(verbinder.checkIfDeviceIsConnected(KeinGerät));
        }

        /// <summary>
        /// Schreiben und Lesen eines DRM: löscheDRMSpeicherinhalte (VABusController.11.cs) löscht
        /// Sektor 3, sendeProgTelegrammsToDRMDevice_useDataVromTemp (VaBusController.12.cs) schreibt
        /// 16 Bytes je Telegramm und verlangt [PC, 1D, DRM, 10], leseDRMPriv (VABusController.5.cs)
        /// liest die Zelle mit [DRM, 03, PC, 01, hi, lo] und nimmt die Daten ab Stelle 4.
        /// </summary>
        [Fact]
        public void DRMSchreibenUndLesen_GibtDieGeschriebenenDatenZurück()
        {
            var verbinder = OffenerVerbinder();
            Assert.True(verbinder.inConfigModusSetzen(false));

            var löschen = verbinder.SendAndWaitForReceive(new byte[] { DRM, 0x05, 0xF0, 0x03, 0xFF, 0xFF, 0xFF }, Globals.SchreibeDRMTelegrammZeit);
            Assert.Equal(0, löschen.ReceiveStatus);
            Assert.Equal(DRM, löschen.ReceiveTelebytes[2]);
            Assert.Equal(1, löschen.ReceiveTelebytes[3]);

            byte[] daten = Enumerable.Range(0x41, 16).Select(b => (byte)b).ToArray();
            byte[] schreiben = new byte[] { DRM, 0x04, (byte)verbinder.PCAddress, 0x01, 0x01, 0x30, 16 }.Concat(daten).ToArray();
            Assert.True(verbinder.inConfigModusSetzen(true));
            var antwort = verbinder.SendAndWaitForReceive(schreiben, Globals.SchreibeDRMTelegrammZeit);
            Assert.Equal(0, antwort.SendStatus);
            Assert.Equal(0, antwort.ReceiveStatus);
            Assert.Equal(new byte[] { 0xF0, 0x1D, DRM, 0x10 }, antwort.ReceiveTelebytes.Take(4).ToArray());

            var lesen = verbinder.TransmitDataAndWaitForReceive(DRM, 0x03, (byte)verbinder.PCAddress, new byte[] { 0x01, 0x01, 0x30 }, Globals.LeseDRMTelegrammZeit);
            Assert.Equal(0, lesen.ReceiveStatus);
            Assert.Equal(0x11, lesen.ReceiveTelebytes[1]);
            Assert.Equal(daten, GlobalHelpers.readBytesFromBusTelegramForDRMAndRCandEC(4, 16, lesen.ReceiveTelebytes));
            Assert.Equal(daten, GlobalHelpers.readBytesFromBusTelegramForDRMAndRCandEC(4, 16, verbinder));
        }

        /// <summary>
        /// Ein DRM wird nach dem Schreiben zurückgesetzt (sendeResetBefehlAnGerät); antwortet die
        /// Adresse nicht, wiederholt der Verbinder und meldet dann den Fehler mit der Adresse.
        /// </summary>
        [Fact]
        public void ResetEinesDRM_GelingtNurWennDasGerätAntwortet()
        {
            var verbinder = OffenerVerbinder();
            Assert.True(verbinder.sendeResetBefehlAnGerät(DRM, false, false, null));
            Assert.True(verbinder.sendeResetBefehlAnGerät_WithoutCustomException(DRM, false, false));

            var fehler = Assert.Throws<Exception>(() => verbinder.sendeResetBefehlAnGerät(KeinGerät, false, false, null));
            Assert.Contains(GlobalHelpers.DecToHex(KeinGerät), fehler.Message);
            Assert.False(verbinder.sendeResetBefehlAnGerät_WithoutCustomException(KeinGerät, false, false));
        }

        /// <summary>
        /// WriteFPMSecurityLevel (VABusController.18.cs) sendet die Sicherheitsstufe an die
        /// FPM-Gruppe 0xCF; die FPMs am Bus quittieren sie.
        /// </summary>
        [Fact]
        public void FPMSicherheitsstufe_WirdVonDenFPMsQuittiert()
        {
            var verbinder = OffenerVerbinder();
            byte[] telegramm = { 207, 96, 240, 1, 30, 14, 30, 11, 0x48, 0 };
            var ergebnis = verbinder.SendTelegram(telegramm, Globals.ErmittleIdentifikationFPM);
            Assert.Equal(6, ergebnis.Status);
            Assert.True(verbinder.CheckIfReturnTelegramisOK(ergebnis));
        }
    }
}
