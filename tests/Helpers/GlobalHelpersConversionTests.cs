using System;
using System.IO;
using System.Linq;
using System.Xml;
using Xunit;
using ZalnoZo.Data;
using ZalnoZo.DataAccess;
using ZalnoZo.Helpers;
using ZalnoZo.Model;

namespace Tests.Helpers
{
    public class GlobalHelpersConversionTests
    {
        [Fact]
        public void HexUndDezimal_InBeideRichtungen()
        {
            // Literals as the telegram code writes them, with leading zeros (CRCHelper) and 8 digits.
            Assert.Equal(255, GlobalHelpers.HexToDec("FF"));
            Assert.Equal(200, GlobalHelpers.HexToDec("0000C8"));
            Assert.Equal(-1, GlobalHelpers.HexToDec("FFFFFFFF"));
            Assert.Equal("11259375", GlobalHelpers.HexToDecToString("ABCDEF"));

            // No padding, upper case; a negative CRC comes out in two's complement.
            Assert.Equal("FF", GlobalHelpers.DecToHex(255));
            Assert.Equal("FFFFFF", GlobalHelpers.DecToHex(0xFFFFFF));
            Assert.Equal("FFFFFFFF", GlobalHelpers.DecToHex(-1));
            Assert.Equal("0000001F", GlobalHelpers.DecToHexFormat8(0x1F));
            Assert.Equal("05", GlobalHelpers.DecToHexWith2Digits(5));

            // The stored compare string of a CRC equals the X8 text the FPM check compares it with.
            Assert.Equal(GlobalHelpers.DecToHexFormat8(0x00ABCDEF), GlobalHelpers.CreateHexCompareString(GlobalHelpers.DecToHexFormat8(0x00ABCDEF)));
            foreach (int wert in new[] { 0, 0x7FFE, int.MaxValue, int.MinValue })
            {
                Assert.Equal(wert, GlobalHelpers.HexToDec(GlobalHelpers.DecToHex(wert)));
            }
        }

        [Fact]
        public void HexToDec_KeinHextext_WirftFormatException()
        {
            Assert.Throws<FormatException>(() => GlobalHelpers.HexToDec("XY"));
        }

        [Fact]
        public void Bytefelder_UndText_InBeideRichtungen()
        {
            // 23-byte write telegram with 16 data bytes of erased memory at 7..22: the sender skips it.
            byte[] telegramm = new byte[7].Concat(Enumerable.Repeat((byte)0xFF, 16)).ToArray();
            Assert.Equal(new string('ÿ', 16), GlobalHelpers.Mid(GlobalHelpers.ByteArrayToString(telegramm), 7, 16));

            Assert.Equal("System halted by", GlobalHelpers.ByteArrayToString(GlobalHelpers.StringToByteArray("System halted by")));
            Assert.Equal("64|3|240|1", GlobalHelpers.ByteArrayToStringAsInternalInt(new byte[] { 64, 3, 240, 1 }));
            Assert.Equal("", GlobalHelpers.ByteArrayToStringAsInternalInt(null));

            // End index inclusive and clamped; past the end the part is empty.
            byte[] satz = { 10, 11, 12, 13, 14, 15, 16 };
            Assert.Equal(new byte[] { 13, 14 }, GlobalHelpers.getPartofByteArray(satz, 3, 4));
            Assert.Equal(new byte[] { 15, 16 }, GlobalHelpers.getPartofByteArray(satz, 5, 20));
            Assert.Empty(GlobalHelpers.getPartofByteArray(new[] { 1, 2 }, 2, 5));
            Assert.Equal(new byte[] { 1, 255 }, GlobalHelpers.convertIntArrayToByteArray(new[] { 1, 255 }));
        }

        [Fact]
        public void FingerTemplate_UeberXMLText_BleibtGleich()
        {
            // The way FPMFingerDataEintrag stores template data: characters -> numbers -> "a|b|c" and back.
            string template = "\u0000A\u00FF\u0010";
            string gespeichert = GlobalHelpers.convertIntArrayToString(GlobalHelpers.StringToIntArray(template), '|');
            Assert.Equal("0|65|255|16", gespeichert);
            string[] teile = gespeichert.Split('|');
            Assert.Equal(template, GlobalHelpers.convertIntArrayToCharArrayToFullString(GlobalHelpers.convertStringArrayToInt(teile, teile.Length)));

            // An empty attribute (no template IDs yet) loads as an empty list.
            string[] leer = "".Split('|');
            Assert.Empty(GlobalHelpers.convertStringArrayToInt(leer, leer.Length));
        }

        [Fact]
        public void LeftMidRight_ZaehlenAbNullUndBegrenzen()
        {
            string hilfe = "Bus|Text";
            Assert.Equal("Bus", hilfe.Left(hilfe.IndexOf("|")));
            Assert.Equal("Text", hilfe.Mid(4, hilfe.Length - 4));
            Assert.Equal("", hilfe.Left("x".IndexOf("|")));
            Assert.Equal("Bus|Text", GlobalHelpers.Left(hilfe, 25));
            Assert.Equal("", GlobalHelpers.Mid(hilfe, 8, 2));
            Assert.Equal("Text", GlobalHelpers.Right(hilfe, 4));
            Assert.Equal("Bus|Text", GlobalHelpers.Right(hilfe, 16));
        }

        [Fact]
        public void XMLSicheresErsetzen_UeberEineGespeicherteDatei_BleibtGleich()
        {
            // A line read from zeroed device memory holds '\0', which XML cannot store.
            string zeile = "Tür\u0000\u0000 A";
            XmlDocument dokument = new XmlDocument();
            XmlElement element = dokument.CreateElement("Zeile1");
            element.InnerText = GlobalHelpers.convertInvalidCharIntoValidStringForXMLSave(zeile);
            dokument.AppendChild(element);
            StringWriter datei = new StringWriter();
            dokument.Save(datei);

            XmlDocument geladen = new XmlDocument();
            geladen.LoadXml(datei.ToString());
            Assert.Equal(zeile, geladen.DocumentElement.InnerText.convertValidSafeStringBackToInvalidChar());
            Assert.Equal("ohne", GlobalHelpers.convertInvalidCharIntoValidStringForXMLSave("ohne"));
        }

        [Fact]
        public void stringtoBool_KenntDieGespeichertenWerte()
        {
            foreach (string wahr in new[] { "True", "true", "y", "1" })
            {
                Assert.True(wahr.stringtoBool(), wahr);
            }
            foreach (string falsch in new[] { "False", "n", "", null })
            {
                Assert.False(GlobalHelpers.stringtoBool(falsch), falsch ?? "null");
            }
        }

        [Fact]
        public void PCText_ZumBusUndZurueck()
        {
            // Padded with blanks or cut to the line length; the fill character 255 passes unchanged.
            Assert.Equal("AB  ", "AB".convertASCIIfromPCtoBUS(4));
            Assert.Equal("ABCD", GlobalHelpers.convertASCIIfromPCtoBUS("ABCDEF", 4));
            Assert.Equal(new string((char)255, 3), GlobalHelpers.convertASCIIfromPCtoBUS(new string((char)255, 3), 3));
            // Erased memory read back becomes blanks, which the readers trim.
            Assert.Equal("AB", GlobalHelpers.convertASCIIfromBUStoPC("AB" + (char)255, Globals.SystemSprache.Deutschland).Trim());

            // Every special character of the project language (no project loaded: Deutschland)
            // goes to its device code and comes back (a code listed twice maps to its first entry).
            VirtualKeyBoardBelegung tastatur = XMLProjectdataManager.Instance.getTallavelSystemLänderEinstellung(Globals.SystemSprache.Deutschland).Keyboard;
            Assert.NotEmpty(tastatur.PCASCIIZeichen);
            for (int i = 0; i < tastatur.PCASCIIZeichen.Count; i++)
            {
                if (tastatur.PCASCIIZeichen.IndexOf(tastatur.PCASCIIZeichen[i]) != i || tastatur.DIMASCIIZeichen.IndexOf(tastatur.DIMASCIIZeichen[i]) != i)
                    continue;
                string pc = ((char)tastatur.PCASCIIZeichen[i]).ToString();
                string bus = GlobalHelpers.convertASCIIfromPCtoBUS(pc, 1);
                Assert.Equal(((char)tastatur.DIMASCIIZeichen[i]).ToString(), bus);
                Assert.Equal(pc, GlobalHelpers.convertASCIIfromBUStoPC(bus, Globals.SystemSprache.Deutschland));
            }
        }

        [Fact]
        public void RCDatei_StringSchreiben_SeiteAuffuellen_Kopieren()
        {
            string pfad = Path.GetTempFileName();
            string ziel = Path.GetTempFileName();
            try
            {
                using (FileStream quelle = new FileStream(pfad, FileMode.Create))
                using (FileStream kopie = new FileStream(ziel, FileMode.Create))
                {
                    long position = GlobalHelpers.writeStringToFile(quelle, "\u00C1\u0001AB", 0);
                    Assert.Equal(4, position);
                    // The page is filled with 0xFF up to its boundary; the next page starts there.
                    GlobalHelpers.FillCharTOFile(255, quelle, ref position, 4096);
                    Assert.Equal(4096, position);
                    // The RC index is rewritten at byte 1 of the header copy.
                    GlobalHelpers.writeStringToFile(quelle, ((char)3).ToString(), 1);

                    GlobalHelpers.CopyFileToAnotherFile(quelle, kopie);
                }
                byte[] inhalt = File.ReadAllBytes(ziel);
                Assert.Equal(4096, inhalt.Length);
                Assert.Equal(new byte[] { 0xC1, 3, 65, 66, 255 }, inhalt.Take(5).ToArray());
                Assert.Equal(255, inhalt[4095]);
            }
            finally
            {
                File.Delete(pfad);
                File.Delete(ziel);
            }
        }
    }
}
