using System;
using System.Linq;
using Xunit;
using ZalnoZo.Data;
using ZalnoZo.Helpers;
using ZalnoZo.Helpers.CRCBerechnung;

namespace Tests.Helpers
{
    /// <summary>
    /// The records the program writes into the units, taken apart the way its readers do: leseECSets
    /// (VABusController.ECSetsEinlesenUndWiederholdialoge.cs) for the EC file, the RC reader
    /// (VABusController.RCDateienEinlesen.cs) and the DRM reader
    /// (VABusController.ECDateiErstellenUndDRMDateienEinlesen.cs). Those readers sit in the WPF controller, so the bytes are checked at
    /// the positions they read, through the pieces they call themselves (getECPasswort, extract*).
    /// </summary>
    public class GlobalHelpersTelegramTests
    {
        private static readonly bool[] Kontakte = { true, false, true, true, false, false, true, false };
        private static readonly bool[] Schleusen = { false, true, true, false };

        /// <summary>leseECSets: a cleared bit means allowed (or connected, or locked for bit 4)</summary>
        private static bool[] Erlaubt(byte wert, int anzahl)
        {
            return Enumerable.Range(0, anzahl).Select(i => (wert & (1 << i)) == 0).ToArray();
        }

        /// <summary>leseECSets: bit 5 set and bit 6 clear marks a finger, anything else a card</summary>
        private static bool IstFinger(byte[] satz)
        {
            return (satz[3] & 0x20) != 0 && (satz[3] & 0x40) == 0;
        }

        [Fact]
        public void ECSetupUndCode_GebenPasswortCodeUndBerechtigungenZurueck()
        {
            byte[] setup = GlobalHelpers.erstelleECSetupSatz("01234567", 200);
            Assert.Equal(7, setup.Length);
            Assert.Equal(Globals.kECSystemDS, setup[0]);
            Assert.Equal("01234567", GlobalHelpers.getECPasswort(setup));
            Assert.Equal(200, setup[6]);
            Assert.Equal("", GlobalHelpers.getECPasswort(GlobalHelpers.erstelleECSetupSatz("", 0)));

            byte[] code = GlobalHelpers.erstelleECCodeSatz(3, "0815", Kontakte, Schleusen, true);
            Assert.Equal(8, code.Length);
            Assert.Equal(Globals.kECCode, code[0]);
            // as leseECSets builds the code: two hex digits per byte 4..7, every 'F' dropped
            string gelesen = string.Concat(code.Skip(4).Select(b => GlobalHelpers.DecToHexWith2Digits(b))).Replace("F", "");
            Assert.Equal("0815", gelesen);
            Assert.Equal(Kontakte, Erlaubt(code[2], 8));
            Assert.Equal(Schleusen, Erlaubt(code[3], 4));
            Assert.True(Erlaubt(code[3], 5)[4]);
        }

        [Fact]
        public void KarteUndFinger_TeilenDieSatzarten_UndDerLeserTrenntSieAmBit5()
        {
            string gelesen = "";
            GlobalHelpers.extractKartenKennungVon5Bytes(ref gelesen, 0, 0, 0, 0, 1);
            // a card read from an ELM must pass the entry's length rule (ELMKartenEintragModel)
            Assert.Equal(Globals.KartenKennungMaxChar, gelesen.Length);

            string kennung = "00000001099511627775";
            byte[] karte = GlobalHelpers.erstelleECKartenSatz(300, kennung, Kontakte, Schleusen, false);
            Assert.Equal(9, karte.Length);
            Assert.Equal(Globals.kEC_Card1, karte[0]);
            Assert.False(IstFinger(karte));
            GlobalHelpers.extractKartenKennungVon5Bytes(ref gelesen, karte[4], karte[5], karte[6], karte[7], karte[8]);
            Assert.Equal(kennung, gelesen);
            Assert.Equal(Kontakte, Erlaubt(karte[2], 8));
            Assert.Equal(Schleusen, Erlaubt(karte[3], 4));
            Assert.False(Erlaubt(karte[3], 5)[4]);

            byte[] finger = GlobalHelpers.erstelleECFingerSatz(Globals.KMaxELMKarten, 0xABCDEF, 258, Kontakte, Schleusen, true);
            Assert.Equal(9, finger.Length);
            Assert.InRange(finger[0], Globals.kEC_Card0, Globals.kEC_Card3);
            Assert.True(IstFinger(finger));
            int fpm = 0;
            GlobalHelpers.extractFPMKennungVon3Bytes(ref fpm, finger[4], finger[5], finger[6]);
            Assert.Equal(0xABCDEF, fpm);
            Assert.Equal(258, finger[8] * 256 + finger[7]);
            Assert.Equal(Kontakte, Erlaubt(finger[2], 8));
        }

        [Fact]
        public void KleineECSaetze_SchaltkontakteSchleusenOeffnerZeitenUndExternerRuf()
        {
            // leseECSets: 0x05 makes contacts 1 and 3 local; 0x35 gives contacts "3" and "5" for sluice B (2 + 9)
            Assert.Equal(new byte[] { Globals.kECRelais, 0x05 }, GlobalHelpers.erstelleECSchaltkontaktSatz(new[] { 1, 3 }));
            Assert.Equal(new byte[] { Globals.kECSchleuse, 11, 0x35 }, GlobalHelpers.erstelleECSchleusenSatz(2, 3, 5));
            Assert.Equal(new byte[] { Globals.kECZeiten, 12, 1, 30 }, GlobalHelpers.erstelleECZeitSatz(12, 1, 30));

            byte[] intern = GlobalHelpers.erstelleECÖffnertastenSatz(true, Kontakte, Schleusen, true);
            byte[] extern_ = GlobalHelpers.erstelleECÖffnertastenSatz(false, Kontakte, Schleusen, false);
            Assert.Equal(4, intern.Length);
            Assert.Equal(Globals.kECDoormatik, intern[0]);
            // only 69 selects the external button
            Assert.NotEqual(Globals.kExterneOeKennung, intern[1]);
            Assert.Equal(Globals.kExterneOeKennung, extern_[1]);
            Assert.Equal(Kontakte, Erlaubt(intern[2], 8));
            Assert.Equal(Schleusen, Erlaubt(intern[3], 4));
            Assert.True(Erlaubt(intern[3], 5)[4]);
            Assert.False(Erlaubt(extern_[3], 5)[4]);

            byte[] ruf = GlobalHelpers.erstelleECExtRufSatz(4, "0042");
            Assert.Equal(8, ruf.Length);
            Assert.Equal(Globals.kECExtRuf, ruf[0]);
            Assert.Equal(4, ruf[1]);
            Assert.Equal("0042", GlobalHelpers.extractLogNumerFrom2Bytes(GlobalHelpers.getPartofByteArray(ruf, 4, 5), GlobalHelpers.getPartofByteArray(ruf, 6, 7)));
            byte[] leer = GlobalHelpers.erstelleECExtRufSatz(1, "");
            Assert.Equal("", GlobalHelpers.extractLogNumerFrom2Bytes(GlobalHelpers.getPartofByteArray(leer, 4, 5), GlobalHelpers.getPartofByteArray(leer, 6, 7)));
        }

        [Fact]
        public void RCUndDRMSaetze_LiegenWieDieLeserSieZerlegen()
        {
            bool[] anzeige = { true, false, false, false, false, false, false, true };

            // RC record, 73 bytes: entry on RC 2, "RCE 3", terminal 5, sorted on line 2 from position 2
            string rc = GlobalHelpers.erstelleRufSatz("00123", "2", "RCE 3", "5", anzeige, new[] { "MEIER", "HANS", "", "" }, Globals.EINTRAG_ZEILENNÄNGE_RC, 0x80 + 3);
            byte[] b = rc.Select(c => (byte)c).ToArray();
            Assert.Equal(Globals.kSetLen, b.Length);
            Assert.Equal(2, (b[2] & 0xF0) / 16);
            Assert.Equal(3, b[1] & 0x1F);
            Assert.Equal(5, (b[2] & 0x0F) + 1);
            Assert.Equal("00123", GlobalHelpers.extractLogNumerFrom2Bytes(GlobalHelpers.getPartofByteArray(b, 3, 4), GlobalHelpers.getPartofByteArray(b, 5, 6)));
            Assert.Equal(0x81, b[7]);
            Assert.Equal("HANS", rc.Substring(8 + 16, 16).Trim());
            Assert.Equal(0x83, b[72]);

            // on the RC itself the reader shows "7." + terminal: low five bits of byte 1 are 0
            string amRC = GlobalHelpers.erstelleRufSatz("1", "1", "RC", "7.4", anzeige, new[] { "", "", "", "" }, Globals.EINTRAG_ZEILENNÄNGE_RC, 1);
            Assert.Equal(0, amRC[1] & 0x1F);
            Assert.Equal(1, (amRC[2] & 0xF0) / 16);
            Assert.Equal(4, (amRC[2] & 0x0F) + 1);
            // without an RC the upper nibble stays 0, and the readers leave RC, device and terminal empty
            Assert.Equal(0, GlobalHelpers.erstelleRufSatz("7", "", "", "", anzeige, new[] { "", "", "", "" }, Globals.EINTRAG_ZEILENNÄNGE_RC, 0)[2] & 0xF0);

            // DRM record, 63 bytes: three lines of 18, then the sort byte
            string drm = GlobalHelpers.erstelleRufSatz("99999999", "1", "RC", "7.8", anzeige, new[] { "ZEILE 1", "ZEILE 2", "ZEILE 3" }, Globals.EINTRAG_ZEILENNÄNGE_DRM, 1);
            Assert.Equal(Globals.DRM_DATENSATZ_LÄNGE, drm.Length);
            Assert.Equal("ZEILE 3", drm.Substring(8 + 2 * 18, 18).Trim());
            Assert.Equal(1, drm[62]);
            Assert.Equal("99999999", GlobalHelpers.extractLogNumerFrom2Bytes(drm.Skip(3).Take(2).Select(c => (byte)c).ToArray(), drm.Skip(5).Take(2).Select(c => (byte)c).ToArray()));

            // the identifier fills header bytes 2 and 3 exactly (RC header: ruhetext at 91)
            string kennung = GlobalHelpers.erstelleSKennungsStringFüerDRMundRCGeräte();
            Assert.Equal(2, kennung.Length);
            Assert.All(kennung, c => Assert.True(c <= 0xFF));
        }

        [Fact]
        public void FPMAntwort_CRCKommtNiedrigesByteZuerst_UndKennungWirdWieGemeldetGeschrieben()
        {
            // After deleting its templates the FPM answers AA BF D6 E0 (VABusController.FPMSpeicherLoeschen.cs): the
            // CRC32 the program computes over the erased template memory.
            string hex = null;
            GlobalHelpers.extractCRC32CodeFom4Bytes(ref hex, 0xAA, 0xBF, 0xD6, 0xE0);
            Assert.Equal(new CRCHelper().berechneCRC32ViaTable(new int[0]), Convert.ToInt32(hex, 16));
            string hexMitSchalter = null;
            GlobalHelpers.extractCRC32CodeFom4Bytes(ref hexMitSchalter, 0xAA, 0xBF, 0xD6, 0xE0, true);
            Assert.Equal(hex, hexMitSchalter);

            byte[] geschrieben = GlobalHelpers.createFPMKennungsByteVonInt("ABCDEF");
            Assert.Equal(4, geschrieben.Length);
            int kennung = 0;
            GlobalHelpers.extractFPMKennungVon3Bytes(ref kennung, geschrieben[0], geschrieben[1], geschrieben[2]);
            Assert.Equal(0xABCDEF, kennung);

            // a reset of a DRM checks the send status only when the name says DRM (VABusConnector)
            Assert.Contains(Globals.DRMGeräteString, GlobalHelpers.returnDeviceNameOfAdress(GlobalHelpers.getDRMAdress(Globals.DRMGeräte.DRM3)));
        }

        [Fact]
        public void Leseantwort_DatenAbStelle4_ZuKurzeAntwortWirdAbgewiesen()
        {
            byte[] antwort = new byte[] { 0xF0, 0x11, 0x51 }.Concat(Enumerable.Range(100, 16).Select(i => (byte)i)).ToArray();
            Assert.Equal(antwort.Skip(3).ToArray(), GlobalHelpers.readBytesFromBusTelegramForDRMAndRCandEC(4, 16, antwort));
            Assert.ThrowsAny<Exception>(() => GlobalHelpers.readBytesFromBusTelegramForDRMAndRCandEC(4, 16, antwort.Take(18).ToArray()));
        }
    }
}
