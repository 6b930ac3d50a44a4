using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using AxVABUS32Lib;
using ZalnoZo.Controller.VaBus;
using ZalnoZo.Data;
using ZalnoZo.DataAccess;
using ZalnoZo.Model;
using ZalnoZo.Model.EC;
using ZalnoZo.Model.Rufkontrolle;
using ZalnoZo.Model.Rufkontrolle.DRM;
using ZalnoZo.Model.Rufkontrolle.RCDIM;
using ZalnoZo.Model.Zutrittskontrolle.COM;
using ZalnoZo.Model.Zutrittskontrolle.EC;
using ZalnoZo.Model.Zutrittskontrolle.ELM;
using ZalnoZo.Model.Zutrittskontrolle.FMP;
using ZalnoZo.Resources;

// Die Tests bauen die Datensätze über die internen Satzbausteine, ohne geladenes Projekt.
[assembly: InternalsVisibleTo("Tests")]

namespace ZalnoZo.Helpers
{
    /// <summary>
    /// Telegramm- und Datensatzbausteine: die Datensätze, die in die Geräte geschrieben werden
    /// (EC-Datei, RC- und DRM-Einträge, Kopfkennungen), und das Zerlegen der Bytes, die aus den
    /// Geräten gelesen werden. Jeder Baustein legt die Bytes so ab, wie sie der Leser im Programm
    /// wieder auseinandernimmt (EC: VABusController.ECSetsEinlesenUndWiederholdialoge.cs leseECSets,
    /// RC: VABusController.RCDateienEinlesen.cs, DRM: VABusController.ECDateiErstellenUndDRMDateienEinlesen.cs).
    /// </summary>
    public static partial class GlobalHelpers
    {
        #region EC-Datei (Globals.ECDATAFILE_WRITE)

        // Jeder Datensatz beginnt mit seiner Satzart; gültige Sätze tragen die Satzart + 128
        // (Globals.kEC*), 0xFF ist gelöschter Speicher und Ende der Daten. Bei den Berechtigungen
        // heißt ein gelöschtes Bit "erlaubt" bzw. "angeschlossen".

        /// <summary>
        /// Systemsatz der EC (7 Bytes): [0] kECSystemDS, [1..5] Passwort, [6] Sperrzeit in Minuten
        /// </summary>
        public static byte[] erstelleECSetupBytes()
        {
            ECSetupModel setup = XMLProjectdataManager.Instance.ladeECSetup(Globals.XMLTypes.tempXML);
            return erstelleECSetupSatz(setup.EcPasswort, setup.EcSperrZeitinMin);
        }

        internal static byte[] erstelleECSetupSatz(string passwort, int sperrZeitInMin)
        {
            // Die Lage des Passworts zeigt der Code nicht: es steht wie die Codes als Ziffern mit
            // 'F' aufgefüllt, in den fünf Bytes zwischen Satzart und Sperrzeit (0-8 Ziffern).
            byte[] satz = new byte[7];
            satz[0] = Globals.kECSystemDS;
            Array.Copy(erstelleZiffernBytesMitF(passwort, 5), 0, satz, 1, 5);
            satz[6] = (byte)sperrZeitInMin;
            return satz;
        }

        /// <summary>
        /// Liest das Passwort aus Byte 1 bis 5 des Systemsatzes (Umkehrung von erstelleECSetupBytes)
        /// </summary>
        public static string getECPasswort(byte[] set)
        {
            return leseZiffernMitF(set.Skip(1).Take(5));
        }

        /// <summary>
        /// Schaltkontaktsatz (2 Bytes): [0] kECRelais, [1] Bit n-1 gesetzt = Kontakt n lokal
        /// </summary>
        public static byte[] erstelleECSchalkontaktBytes()
        {
            List<int> lokaleKontakte = new List<int>();
            foreach (SchaltkontaktModel kontakt in XMLProjectdataManager.Instance.ladeSchaltkontakte(Globals.XMLTypes.tempXML))
            {
                if (kontakt.ID_AsInt != 0 && kontakt.BereichAsEnum == Globals.SchaltkontakteBereich.lokal)
                {
                    lokaleKontakte.Add(kontakt.ID_AsInt);
                }
            }
            return erstelleECSchaltkontaktSatz(lokaleKontakte);
        }

        internal static byte[] erstelleECSchaltkontaktSatz(IEnumerable<int> lokaleKontakte)
        {
            byte bereiche = 0;
            foreach (int kontakt in lokaleKontakte)
            {
                bereiche |= (byte)(1 << (kontakt - 1));
            }
            return new byte[] { Globals.kECRelais, bereiche };
        }

        /// <summary>
        /// Je aktivierter Schleuse 3 Bytes: [0] kECSchleuse, [1] Schleuse + 9 (A..D = 10..13),
        /// [2] Schaltkontakt 1 im oberen, Schaltkontakt 2 im unteren Halbbyte. Null ohne Schleuse.
        /// </summary>
        public static byte[] erstelleECSchleusenBytes()
        {
            List<byte> bytes = new List<byte>();
            foreach (SchleuseModel schleuse in XMLProjectdataManager.Instance.ladeSchleusen(Globals.XMLTypes.tempXML))
            {
                if (schleuse.Aktiviert)
                {
                    bytes.AddRange(erstelleECSchleusenSatz(schleuse.ID_AsNumber, kontaktNummer(schleuse.SchaltkontaktID1), kontaktNummer(schleuse.SchaltkontaktID2)));
                }
            }
            return bytes.Count > 0 ? bytes.ToArray() : null;
        }

        internal static byte[] erstelleECSchleusenSatz(int schleuse, int schaltkontakt1, int schaltkontakt2)
        {
            return new byte[] { Globals.kECSchleuse, (byte)(schleuse + 9), (byte)((schaltkontakt1 << 4) | (schaltkontakt2 & 0x0F)) };
        }

        /// <summary>
        /// Je Code 8 Bytes: [0] kECCode, [1] laufende Nummer, [2] Schaltkontakte, [3] Schleusen und
        /// Sperre, [4..7] der Code als Ziffern, links mit 'F' aufgefüllt. Null ohne Code.
        /// </summary>
        public static byte[] erstelleECCodeBytes()
        {
            List<byte> bytes = new List<byte>();
            int nummer = 0;
            foreach (COMEintragModel eintrag in XMLProjectdataManager.Instance.ladeECCOMEinträge(Globals.XMLTypes.tempXML).AlleEinträge)
            {
                if (eintrag.ItemCanBeSaved)
                {
                    bytes.AddRange(erstelleECCodeSatz(nummer++, eintrag.CodeNummer,
                        new[] { eintrag.IsSK1Checked, eintrag.IsSK2Checked, eintrag.IsSK3Checked, eintrag.IsSK4Checked, eintrag.IsSK5Checked, eintrag.IsSK6Checked, eintrag.IsSK7Checked, eintrag.IsSK8Checked },
                        new[] { eintrag.IsSchleuseAChecked, eintrag.IsSchleuseBChecked, eintrag.IsSchleuseCChecked, eintrag.IsSchleuseDChecked },
                        eintrag.IsSperreMitEingangChecked));
                }
            }
            return bytes.Count > 0 ? bytes.ToArray() : null;
        }

        internal static byte[] erstelleECCodeSatz(int nummer, string code, bool[] schaltkontakte, bool[] schleusen, bool sperre)
        {
            // Byte 1 liest leseECSets nicht; es trägt die laufende Nummer des Codes (ab 0).
            return erstelleECBerechtigungsSatz(Globals.kECCode, nummer, schaltkontakte, schleusen, sperre, erstelleZiffernBytesMitF(code, 4));
        }

        /// <summary>
        /// Je ELM-Karte 9 Bytes: [0] kEC_Card0..3, [1] Platz, [2]/[3] wie bei den Codes (Bit 5 von [3]
        /// frei = Transponder), [4..8] die Kartenkennung. Null ohne Karte.
        /// </summary>
        public static byte[] erstelleECKartenBytes()
        {
            List<byte> bytes = new List<byte>();
            int platz = 0;
            foreach (ELMKartenEintragModel eintrag in XMLProjectdataManager.Instance.ladeELMKartenEinträge(Globals.XMLTypes.tempXML).AlleEinträge)
            {
                if (eintrag.ItemCanBeSaved)
                {
                    bytes.AddRange(erstelleECKartenSatz(platz++, eintrag.KartenNummer,
                        new[] { eintrag.IsSK1Checked, eintrag.IsSK2Checked, eintrag.IsSK3Checked, eintrag.IsSK4Checked, eintrag.IsSK5Checked, eintrag.IsSK6Checked, eintrag.IsSK7Checked, eintrag.IsSK8Checked },
                        new[] { eintrag.IsSchleuseAChecked, eintrag.IsSchleuseBChecked, eintrag.IsSchleuseCChecked, eintrag.IsSchleuseDChecked },
                        eintrag.IsSperreMitEingangChecked));
                }
            }
            return bytes.Count > 0 ? bytes.ToArray() : null;
        }

        internal static byte[] erstelleECKartenSatz(int platz, string kartenKennung, bool[] schaltkontakte, bool[] schleusen, bool sperre)
        {
            // Karten und Finger teilen sich 999 Plätze (Globals.KMaxELMKarten): die Satzart 168..171
            // nimmt das obere, Byte 1 das untere Byte des Platzes auf. Beides liest leseECSets nicht.
            return erstelleECBerechtigungsSatz(Globals.kEC_Card0 + (platz >> 8), platz, schaltkontakte, schleusen, sperre, erstelleKartenKennungsBytes(kartenKennung));
        }

        /// <summary>
        /// Je FPM-Finger 9 Bytes: [0] kEC_Card0..3, [1] Platz, [2]/[3] wie bei den Karten mit Bit 5
        /// von [3] gesetzt (Finger), [4..6] FPM-Kennung (höchstes Byte zuerst), [7]/[8] Fingernummer
        /// (niedriges Byte zuerst). Null ohne Finger.
        /// </summary>
        public static byte[] erstelleECFingerBytes()
        {
            List<byte> bytes = new List<byte>();
            // Die Finger belegen die Plätze hinter den Karten.
            int platz = Globals.KMaxELMKarten;
            foreach (FPMEintragModel eintrag in XMLProjectdataManager.Instance.ladeFPMFingerEinträge(Globals.XMLTypes.tempXML).AlleEinträge)
            {
                if (eintrag.ItemCanBeSaved)
                {
                    bytes.AddRange(erstelleECFingerSatz(platz++, eintrag.FPMKennung, eintrag.FingerNummer,
                        new[] { eintrag.IsSK1Checked, eintrag.IsSK2Checked, eintrag.IsSK3Checked, eintrag.IsSK4Checked, eintrag.IsSK5Checked, eintrag.IsSK6Checked, eintrag.IsSK7Checked, eintrag.IsSK8Checked },
                        new[] { eintrag.IsSchleuseAChecked, eintrag.IsSchleuseBChecked, eintrag.IsSchleuseCChecked, eintrag.IsSchleuseDChecked },
                        eintrag.IsSperreMitEingangChecked));
                }
            }
            return bytes.Count > 0 ? bytes.ToArray() : null;
        }

        internal static byte[] erstelleECFingerSatz(int platz, int fpmKennung, int fingerNummer, bool[] schaltkontakte, bool[] schleusen, bool sperre)
        {
            byte[] kennung = fpmKennung.ToThreeByteArray().Concat(new[] { (byte)(fingerNummer & 0xFF), (byte)((fingerNummer >> 8) & 0xFF) }).ToArray();
            byte[] satz = erstelleECBerechtigungsSatz(Globals.kEC_Card0 + (platz >> 8), platz, schaltkontakte, schleusen, sperre, kennung);
            // Bit 5 gesetzt und Bit 6 frei kennzeichnet den Finger
            satz[3] |= 0x20;
            return satz;
        }

        /// <summary>
        /// Öffnertastensatz (4 Bytes) der ersten internen oder externen Öffnertaste: [0] kECDoormatik,
        /// [1] kInterneOeKennung ('I') oder kExterneOeKennung ('E'), [2]/[3] wie bei den Codes
        /// </summary>
        public static byte[] erstelleECInterneOrExterneOeffnertastenBytes(bool intern)
        {
            ÖffnertasteModel taste = intern ? XMLProjectdataManager.Instance.ladeÖffnertastenIntern(Globals.XMLTypes.tempXML)[0]
                                            : XMLProjectdataManager.Instance.ladeÖffnertastenExtern(Globals.XMLTypes.tempXML)[0];
            return erstelleECÖffnertastenSatz(intern,
                new[] { taste.ÖffnertasteSchaltkontakt1isChecked, taste.ÖffnertasteSchaltkontakt2isChecked, taste.ÖffnertasteSchaltkontakt3isChecked, taste.ÖffnertasteSchaltkontakt4isChecked,
                        taste.ÖffnertasteSchaltkontakt5isChecked, taste.ÖffnertasteSchaltkontakt6isChecked, taste.ÖffnertasteSchaltkontakt7isChecked, taste.ÖffnertasteSchaltkontakt8isChecked },
                new[] { taste.ÖffnertasteSchleuseAAngeschlossen, taste.ÖffnertasteSchleuseBAngeschlossen, taste.ÖffnertasteSchleuseCAngeschlossen, taste.ÖffnertasteSchleuseDAngeschlossen },
                taste.Sperre);
        }

        internal static byte[] erstelleECÖffnertastenSatz(bool intern, bool[] schaltkontakte, bool[] schleusen, bool sperre)
        {
            return erstelleECBerechtigungsSatz(Globals.kECDoormatik, intern ? Globals.kInterneOeKennung : Globals.kExterneOeKennung, schaltkontakte, schleusen, sperre, new byte[0]);
        }

        /// <summary>
        /// Je Schaltkontakt und aktivierter Schleuse 4 Bytes: [0] kECZeiten, [1] Kontakt 1..8 oder
        /// Schleuse + 9 (10..13), [2] Minuten, [3] Sekunden
        /// </summary>
        public static byte[] erstelleECWaittimeBytes()
        {
            List<byte> bytes = new List<byte>();
            foreach (SchaltkontaktModel kontakt in XMLProjectdataManager.Instance.ladeSchaltkontakte(Globals.XMLTypes.tempXML).Where(k => k.ID_AsInt != 0))
            {
                bytes.AddRange(erstelleECZeitSatz(kontakt.ID_AsInt, Convert.ToInt32(kontakt.SchaltzeitenMin), Convert.ToInt32(kontakt.SchaltzeitenSec)));
            }
            foreach (SchleuseModel schleuse in XMLProjectdataManager.Instance.ladeSchleusen(Globals.XMLTypes.tempXML))
            {
                if (schleuse.Aktiviert)
                {
                    bytes.AddRange(erstelleECZeitSatz(schleuse.ID_AsNumber + 9, Convert.ToInt32(schleuse.SchleusenverzögerungszeitenMin), Convert.ToInt32(schleuse.SchleusenverzögerungszeitenSec)));
                }
            }
            return bytes.Count > 0 ? bytes.ToArray() : null;
        }

        internal static byte[] erstelleECZeitSatz(int kennung, int minuten, int sekunden)
        {
            return new byte[] { Globals.kECZeiten, (byte)kennung, (byte)minuten, (byte)sekunden };
        }

        /// <summary>
        /// Je Ruf mit externem Öffner (Kontakt 1..8) 8 Bytes: [0] kECExtRuf, [1] Kontakt, [2..3]
        /// 0xFF, [4..7] die logische Nummer (wie extractLogNumerFrom2Bytes sie liest)
        /// </summary>
        public static byte[] erstelleECExtRufBytes()
        {
            ÖffnerTasteExtRufModel ruf = XMLProjectdataManager.Instance.ladeÖffnertasteRufExternModel(Globals.XMLTypes.tempXML);
            string[] nummern = { ruf.SkExt1RufLogNumber, ruf.SkExt2RufLogNumber, ruf.SkExt3RufLogNumber, ruf.SkExt4RufLogNumber,
                                 ruf.SkExt5RufLogNumber, ruf.SkExt6RufLogNumber, ruf.SkExt7RufLogNumber, ruf.SkExt8RufLogNumber };
            List<byte> bytes = new List<byte>();
            for (int i = 0; i < nummern.Length; i++)
            {
                bytes.AddRange(erstelleECExtRufSatz(i + 1, nummern[i]));
            }
            return bytes.ToArray();
        }

        internal static byte[] erstelleECExtRufSatz(int kontakt, string logNummer)
        {
            // Byte 2 und 3 liest leseECSets nicht; sie bleiben wie gelöschter Speicher 0xFF.
            byte[] satz = { Globals.kECExtRuf, (byte)kontakt, 0xFF, 0xFF, 0, 0, 0, 0 };
            Array.Copy(erstelleZiffernBytesMitF(logNummer, 4), 0, satz, 4, 4);
            return satz;
        }

        /// <summary>
        /// Berechtigungssatz der Codes, Karten, Finger und Öffnertasten: [0] Satzart, [1] Nummer,
        /// [2] Bit 0-7 gesetzt = Schaltkontakt 1-8 nicht erlaubt, [3] Bit 0-3 gesetzt = Schleuse A-D
        /// nicht erlaubt, Bit 4 gesetzt = keine Sperre, ab [4] die Kennung
        /// </summary>
        private static byte[] erstelleECBerechtigungsSatz(int satzArt, int nummer, bool[] schaltkontakte, bool[] schleusen, bool sperre, byte[] kennung)
        {
            byte[] satz = new byte[4 + kennung.Length];
            satz[0] = (byte)satzArt;
            satz[1] = (byte)(nummer & 0xFF);
            for (int i = 0; i < 8; i++)
            {
                if (!schaltkontakte[i])
                {
                    satz[2] |= (byte)(1 << i);
                }
            }
            for (int i = 0; i < 4; i++)
            {
                if (!schleusen[i])
                {
                    satz[3] |= (byte)(1 << i);
                }
            }
            if (!sperre)
            {
                satz[3] |= 0x10;
            }
            Array.Copy(kennung, 0, satz, 4, kennung.Length);
            return satz;
        }

        /// <summary>
        /// Schaltkontakt-ID einer Schleuse als Zahl; leer heißt unbelegt (Globals.SchaltkontaktIDUnbelegt)
        /// </summary>
        private static int kontaktNummer(string id)
        {
            return string.IsNullOrEmpty(id) ? Convert.ToInt32(Globals.SchaltkontaktIDUnbelegt) : Convert.ToInt32(id);
        }

        #endregion

        #region Ziffern, Kennungen und Prüfsummen in Bytes

        /// <summary>
        /// Ziffernfolge (Code, Passwort, logische Nummer) in <paramref name="anzahlBytes"/> Bytes:
        /// zwei Ziffern je Byte, links mit 'F' aufgefüllt; "1234" in 4 Bytes gibt FF FF 12 34, so
        /// bleiben führende Nullen erhalten ("0012" gibt FF FF 00 12).
        /// </summary>
        private static byte[] erstelleZiffernBytesMitF(string ziffern, int anzahlBytes)
        {
            string hex = (ziffern ?? "").PadLeft(anzahlBytes * 2, 'F');
            byte[] bytes = new byte[anzahlBytes];
            for (int i = 0; i < anzahlBytes; i++)
            {
                bytes[i] = (byte)HexToDec(hex.Substring(i * 2, 2));
            }
            return bytes;
        }

        /// <summary>
        /// Umkehrung von erstelleZiffernBytesMitF, so wie leseECSets die Codes liest: zwei
        /// Hexziffern je Byte, dann jedes 'F' entfernt
        /// </summary>
        private static string leseZiffernMitF(IEnumerable<byte> bytes)
        {
            StringBuilder ziffern = new StringBuilder();
            foreach (byte b in bytes)
            {
                ziffern.Append(DecToHexWith2Digits(b));
            }
            return ziffern.ToString().Replace("F", "");
        }

        /// <summary>
        /// Logische Rufnummer (bis 8 Ziffern) aus den zwei Bytepaaren eines RC-, DRM- oder
        /// EC-Rufsatzes; vier Bytes 0xFF geben "".
        /// </summary>
        public static string extractLogNumerFrom2Bytes(byte[] teil1, byte[] teil2)
        {
            // Der Code zeigt die Kodierung nicht; sie folgt den EC-Codes (Ziffern, links 'F'), so dass
            // führende Nullen der Rufnummer (BRIVOTOExtensions.GetIntCallNumber) erhalten bleiben.
            return leseZiffernMitF(teil1.Concat(teil2));
        }

        /// <summary>
        /// Kartenkennung aus den 5 Bytes einer Karte (höchstes Byte zuerst), als Zahl mit
        /// Globals.KartenKennungMaxChar (20) Stellen
        /// </summary>
        public static void extractKartenKennungVon5Bytes(ref string kennung, byte b0, byte b1, byte b2, byte b3, byte b4)
        {
            // Das Textformat zeigt der Code nicht, nur die Mindestlänge 20 (ELMKartenEintragModel):
            // die 40 Bit als Dezimalzahl mit führenden Nullen, 20 Stellen wie ein UInt64.
            ulong wert = ((ulong)b0 << 32) | ((ulong)b1 << 24) | ((ulong)b2 << 16) | ((ulong)b3 << 8) | b4;
            kennung = wert.ToString("D" + Globals.KartenKennungMaxChar, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Umkehrung von extractKartenKennungVon5Bytes
        /// </summary>
        /// <exception cref="Exception">ECKartenKennungKonvError, wenn die Kennung keine Zahl bis 2^40-1 ist</exception>
        private static byte[] erstelleKartenKennungsBytes(string kennung)
        {
            ulong wert;
            if (!ulong.TryParse(kennung, NumberStyles.None, CultureInfo.InvariantCulture, out wert) || wert > 0xFFFFFFFFFFUL)
            {
                throw new Exception(Informessages.ECKartenKennungKonvError + " {" + kennung + "} " + Informessages.ECKartenKennungKonvError1);
            }
            return new byte[] { (byte)(wert >> 32), (byte)(wert >> 24), (byte)(wert >> 16), (byte)(wert >> 8), (byte)wert };
        }

        /// <summary>
        /// FPM-Kennung aus drei Bytes, höchstes Byte zuerst (0xFFFFFF = keine Kennung)
        /// </summary>
        public static void extractFPMKennungVon3Bytes(ref int kennung, byte hoch, byte mitte, byte niedrig)
        {
            kennung = (hoch << 16) | (mitte << 8) | niedrig;
        }

        /// <summary>
        /// Anzahl der Benutzer in der Master-Datenbank eines FPM aus zwei Bytes (trotz des Namens)
        /// </summary>
        public static void extractFPMUserVon3Bytes(ref int anzahl, byte hoch, byte niedrig)
        {
            anzahl = hoch * 256 + niedrig;
        }

        /// <summary>
        /// CRC32 aus den Bytes 4 bis 7 der FPM-Antwort als achtstelliger Hexadezimaltext
        /// </summary>
        public static void extractCRC32CodeFom4Bytes(ref string hex, byte b4, byte b5, byte b6, byte b7)
        {
            // Das FPM sendet die CRC niedriges Byte zuerst: nach dem Löschen antwortet es AA BF D6 E0
            // (VABusController.FPMSpeicherLoeschen.cs), und CRCHelper.berechneCRC32ViaTable gibt für den leeren
            // (mit 0xFF gefüllten) Speicher 0xE0D6BFAA.
            hex = DecToHexWith2Digits(b7) + DecToHexWith2Digits(b6) + DecToHexWith2Digits(b5) + DecToHexWith2Digits(b4);
        }

        /// <summary>
        /// Wie extractCRC32CodeFom4Bytes. Beide Formen müssen für dieselben Bytes dasselbe geben,
        /// ihre Ergebnisse werden miteinander verglichen (VABusController.FPMCRCPruefungUndDRMSchreiben.cs); was der Schalter
        /// sonst bedeutet, zeigt der Code nicht, er ändert das Ergebnis nicht.
        /// </summary>
        public static void extractCRC32CodeFom4Bytes(ref string hex, byte b4, byte b5, byte b6, byte b7, bool schalter)
        {
            extractCRC32CodeFom4Bytes(ref hex, b4, b5, b6, b7);
        }

        /// <summary>
        /// Die vier Bytes, die als FPM-Kennung ins FPM geschrieben werden (Telegrammbytes 8 bis 11),
        /// aus dem sechsstelligen Hexadezimaltext der Kennziffer
        /// </summary>
        public static byte[] createFPMKennungsByteVonInt(string hexKennziffer)
        {
            // Die Kennung steht, wie das FPM sie in den Bytes 12 bis 14 seiner Antwort meldet und wie
            // der EC-Fingersatz sie trägt, mit dem höchsten Byte zuerst; das vierte Byte zeigt der
            // Code nicht und bleibt auf 0xFF, womit der Aufrufer das Feld vorbelegt (VABusController.FPMKennzifferUndSicherheitslevel.cs).
            byte[] kennung = HexToDec(hexKennziffer).ToThreeByteArray();
            return new byte[] { kennung[0], kennung[1], kennung[2], 0xFF };
        }

        #endregion

        #region RC- und DRM-Datensätze

        /// <summary>
        /// Ein Eintrag als RC-Satz (73 Bytes) oder DRM-Satz (63 Bytes), ein Zeichen je Byte:
        /// [0] gültig, [1] RCE-Nummer (0 = am RC), [2] RC im oberen, Klemme - 1 im unteren Halbbyte,
        /// [3..6] logische Nummer, [7] Anzeige auf DIM 1-8 (Bit 0-7), dann die Zeilen (RC: 4 x 16,
        /// DRM: Zeile1Vor, Zeile2Vor, Zeile1Nach zu je 18) und das Sortierbyte.
        /// Füllzeichen und Dateiposition bleiben unverändert: der Satz hat keine Füllbytes, und die
        /// Aufrufer schreiben ihn selbst an die Position, die sie übergeben.
        /// </summary>
        public static string createDRMOrRCEintragasString(RD_DIM_DRM_COMEintragModel eintrag, SystemSetupModel system, DRMSetupModel drmSetup, RCDIMSetupModel rcdimSetup,
            LänderVoreinstellungsModel land, ref byte fuellzeichen, Globals.Geräteanschlüsse gerät, ref long dateiposition)
        {
            bool[] anzeige = { eintrag.AnzeigeDIM1, eintrag.AnzeigeDIM2, eintrag.AnzeigeDIM3, eintrag.AnzeigeDIM4,
                               eintrag.AnzeigeDIM5, eintrag.AnzeigeDIM6, eintrag.AnzeigeDIM7, eintrag.AnzeigeDIM8 };
            // Sortierbyte wie es die Leser auswerten: Position ab 1, + 0x80 für die zweite Zeile
            int sortierByte = eintrag.SortPos_FürBus + (eintrag.StandardSortAuswahlZeile == Globals.RationSelect.Second ? 0x80 : 0);

            if (gerät == Globals.Geräteanschlüsse.DRM)
            {
                return erstelleRufSatz(eintrag.LogischeNummer, eintrag.RC, eintrag.KlemmeAn, eintrag.Klemme, anzeige,
                    new[] { eintrag.Zeile1Vor_asBusASCII_DRM, eintrag.Zeile2Vor_asBusASCII_DRM, eintrag.Zeile1Nach_asBusASCII_DRM },
                    Globals.EINTRAG_ZEILENNÄNGE_DRM, sortierByte);
            }
            return erstelleRufSatz(eintrag.LogischeNummer, eintrag.RC, eintrag.KlemmeAn, eintrag.Klemme, anzeige,
                new[] { eintrag.Zeile1Vor_asBusASCII_RC, eintrag.Zeile2Vor_asBusASCII_RC, eintrag.Zeile1Nach_asBusASCII_RC, eintrag.Zeile2Nach_asBusASCII_RC },
                Globals.EINTRAG_ZEILENNÄNGE_RC, sortierByte);
        }

        /// <summary>
        /// Ein DIM-Servicename als RC-Satz (73 Bytes, Aufbau wie createDRMOrRCEintragasString); das
        /// Sortierbyte ist 0, der Leser übergeht es bei Servicenamen.
        /// </summary>
        public static string createDIMServiceNameasString(DIMServiceName servicename, SystemSetupModel system, RCDIMSetupModel rcdimSetup, DRMSetupModel drmSetup,
            LänderVoreinstellungsModel land, ref byte fuellzeichen, ref long dateiposition)
        {
            bool[] anzeige = { servicename.AnzeigeDIM1, servicename.AnzeigeDIM2, servicename.AnzeigeDIM3, servicename.AnzeigeDIM4,
                               servicename.AnzeigeDIM5, servicename.AnzeigeDIM6, servicename.AnzeigeDIM7, servicename.AnzeigeDIM8 };
            return erstelleRufSatz(servicename.LogischeNummer, servicename.RC, servicename.KlemmeAn, servicename.Klemme, anzeige,
                new[] { servicename.Zeile1Vor_asBusASCII_RC, servicename.Zeile2Vor_asBusASCII_RC, servicename.Zeile1Nach_asBusASCII_RC, servicename.Zeile2Nach_asBusASCII_RC },
                Globals.EINTRAG_ZEILENNÄNGE_RC, 0);
        }

        internal static string erstelleRufSatz(string logNummer, string rc, string klemmeAn, string klemme, bool[] anzeigeDIM, string[] zeilen, int zeilenLänge, int sortierByte)
        {
            // Zuordnung zum RC: "RC" mit Klemme "7.n" oder "RCE m" mit Klemme "n". Ohne vollständige
            // Zuordnung bleiben beide Bytes 0, dann lassen die Leser RC, Gerät und Klemme leer.
            int rcNummer = 0, rceNummer = 0, klemmenNummer = 0;
            bool zugeordnet = int.TryParse(rc, out rcNummer)
                && !string.IsNullOrEmpty(klemme) && int.TryParse(klemme.Substring(klemme.IndexOf('.') + 1), out klemmenNummer)
                && (klemmeAn == Globals.RCGeräteString
                    || (klemmeAn != null && klemmeAn.StartsWith(Globals.RCEGeräteString) && int.TryParse(klemmeAn.Substring(Globals.RCEGeräteString.Length).Trim(), out rceNummer)));

            StringBuilder satz = new StringBuilder();
            // Den Wert des Gültigkeitsbytes prüft kein Leser; wie bei den EC-Sätzen (Satzart + 128)
            // kennzeichnet das gesetzte Bit 7 den gültigen Satz.
            satz.Append((char)0x80);
            satz.Append(zugeordnet ? (char)rceNummer : (char)0);
            satz.Append(zugeordnet ? (char)((rcNummer << 4) | ((klemmenNummer - 1) & 0x0F)) : (char)0);
            foreach (byte b in erstelleZiffernBytesMitF(logNummer, 4))
            {
                satz.Append((char)b);
            }
            int anzeige = 0;
            for (int i = 0; i < 8; i++)
            {
                if (anzeigeDIM[i])
                {
                    anzeige |= 1 << i;
                }
            }
            satz.Append((char)anzeige);
            foreach (string zeile in zeilen)
            {
                satz.Append(Left(zeile, zeilenLänge).PadRight(zeilenLänge));
            }
            satz.Append((char)sortierByte);
            return satz.ToString();
        }

        /// <summary>
        /// Hilfetext für eine feste Stelle der DRM-Kopfdatei: in Buszeichen, auf
        /// <paramref name="laenge"/> Zeichen gebracht
        /// </summary>
        public static string createHelpStringforDevice(string text, int laenge)
        {
            return convertASCIIfromPCtoBUS(text, laenge);
        }

        /// <summary>
        /// Die 2 Zeichen der Kennung an Stelle 2 und 3 der RC- und DRM-Köpfe und der RC-Seitenköpfe
        /// (Globals.kKennung), höchstes Byte zuerst
        /// </summary>
        public static string erstelleSKennungsStringFüerDRMundRCGeräte()
        {
            // Woher der Wert kommt, zeigt der Code nicht; der RC-Leser liest ihn und verwirft ihn.
            // Jede Erstellung bekommt eine neue Kennung: die Sekunden der Uhrzeit in 16 Bit.
            int kennung = (int)((DateTime.Now.Ticks / TimeSpan.TicksPerSecond) & 0xFFFF);
            return ((char)(kennung >> 8)).ToString() + (char)(kennung & 0xFF);
        }

        /// <summary>
        /// Alphabet des RC-Kopfes (50 Zeichen ab Globals.kAlpha): die Sortierzeichen aller Einträge
        /// (RD_DIM_DRM_COMEintragModel.getAlphaCharForDIMAlpha), jedes einmal, aufsteigend, mit
        /// (char)255 aufgefüllt; ohne Einträge 50 x (char)255.
        /// </summary>
        public static string erstelleAlphabetFuerRCKonfig()
        {
            SortedSet<char> zeichen = new SortedSet<char>();
            foreach (RD_DIM_DRM_COMEintragModel eintrag in XMLProjectdataManager.Instance.ladeRC_DIM_DRMCOMEinträge(Globals.XMLTypes.tempXML).AlleEinträge)
            {
                // getAlphaCharForDIMAlpha gibt den Buchstaben selbst oder den Zeichencode als Zahl
                string sortierZeichen = eintrag.getAlphaCharForDIMAlpha();
                int code;
                if (string.IsNullOrEmpty(sortierZeichen))
                {
                    continue;
                }
                if (sortierZeichen.Length == 1)
                {
                    zeichen.Add(sortierZeichen[0]);
                }
                else if (int.TryParse(sortierZeichen, out code))
                {
                    zeichen.Add((char)code);
                }
            }
            string alphabet = new string(zeichen.Take(50).ToArray());
            return alphabet + new string((char)255, 50 - alphabet.Length);
        }

        #endregion

        #region Empfangene Telegramme und Geräteadressen

        /// <summary>
        /// <paramref name="anzahl"/> Bytes des zuletzt empfangenen Telegramms ab der Stelle
        /// <paramref name="start"/>, von 1 an gezählt (4 ist das erste Datenbyte einer Leseantwort)
        /// </summary>
        public static byte[] readBytesFromBusTelegramForDRMAndRCandEC(int start, int anzahl, VABusConnector busConnector)
        {
            return readBytesFromBusTelegramForDRMAndRCandEC(start, anzahl, getFullBusTelegramAsBytes(busConnector));
        }

        /// <summary>
        /// <paramref name="anzahl"/> Bytes des Telegramms ab der Stelle <paramref name="start"/>, von 1
        /// an gezählt: die Leseantwort [F0, 11, Adresse, d0..d15] gibt mit (4, 16) d0..d15, wie
        /// Right(ReceivedTeleString, 16) (VABusController.ECLesenUndELMFPMSuche.cs).
        /// </summary>
        /// <exception cref="Exception">ReadFromBusObjectOffsettE6 bei einer Stelle unter 1,
        /// ReadFromBusObjectTelelängeE2, wenn das Telegramm zu kurz ist</exception>
        public static byte[] readBytesFromBusTelegramForDRMAndRCandEC(int start, int anzahl, byte[] telegramm)
        {
            if (start < 1)
            {
                throw new Exception(Informessages.ReadFromBusObjectOffsettE6 + " {" + start + "}");
            }
            if (telegramm == null || start - 1 + anzahl > telegramm.Length)
            {
                throw new Exception(Informessages.ReadFromBusObjectTelelängeE2 + " {" + (telegramm == null ? 0 : telegramm.Length) + "}");
            }
            byte[] teil = new byte[anzahl];
            Array.Copy(telegramm, start - 1, teil, 0, anzahl);
            return teil;
        }

        /// <summary>
        /// Die empfangenen Bytes ab dem Index <paramref name="start"/> (von 0 an gezählt) bis zum Ende
        /// des Telegramms; mit 3 die Daten hinter Ziel, Funktion und Quelle
        /// </summary>
        public static int[] readBytesFromBusTelegrammRight(int start, VABusConnector busConnector)
        {
            return getFullBusTelegramAsBytes(busConnector).Skip(start).Select(b => (int)b).ToArray();
        }

        /// <summary>
        /// Alle Bytes des zuletzt empfangenen Telegramms (leer, wenn nichts empfangen wurde)
        /// </summary>
        public static byte[] getFullBusTelegramAsBytes(VABusConnector busConnector)
        {
            AxVaBus32 bus = busConnector.AXBusObject;
            byte[] telegramm = new byte[Math.Max((int)bus.ReceivedTeleLen, 0)];
            for (short i = 0; i < telegramm.Length; i++)
            {
                telegramm[i] = (byte)bus.get_ReceivedTeleBytes(i);
            }
            return telegramm;
        }

        /// <summary>
        /// Lesbarer Text eines gesendeten oder empfangenen Telegramms für Fehlermeldungen; beginnt mit
        /// einem Zeilenumbruch, da die Aufrufer ihn an ihre Meldung hängen.
        /// </summary>
        public static string erstelleLesbareAusgabeEinesTelegramArraysFürFehlermeldung(byte[] telegramm, Globals.TelegrammSendeArt art)
        {
            bool gesendet = art == Globals.TelegrammSendeArt.gesendet;
            string bytes = telegramm == null ? "" : string.Join(" ", telegramm.Select(b => DecToHexWith2Digits(b)));
            return Environment.NewLine + (gesendet ? Informessages.VABUS_TELEGRAMMINFO_SEND : Informessages.VABUS_TELEGRAMMINFO_RECEIVE)
                + " " + (gesendet ? Informessages.VABUS_TELEGRAMMINFO_SEND1 : Informessages.VABUS_TELEGRAMMINFO_RECEIVE1)
                + " {" + bytes + "}";
        }

        /// <summary>
        /// Gerätename zu einer Busadresse, z.B. "ELM 3 (13)"; der Block 0x20 heißt "DIM/DRM", da DIM
        /// und DRM dort die gleichen Adressen haben (der Name enthält so Globals.DRMGeräteString).
        /// </summary>
        public static string returnDeviceNameOfAdress(int adresse)
        {
            if (adresse == Globals.kAdrBrdcstasInt)
            {
                return "Broadcast";
            }
            if (adresse == Globals.kAdrFPMBrdcstasInt)
            {
                return Globals.kFPMIdent + " Broadcast";
            }
            string name;
            switch (adresse & 0xF0)
            {
                case Globals.kAdrCOMasInt: name = Globals.kCOMIdent; break;
                case Globals.kAdrELMasInt: name = Globals.kELMIdent; break;
                case Globals.kAdrDIMasInt: name = Globals.kDIMIdent + "/" + Globals.kDRMIdent; break;
                case Globals.kAdrECasInt: name = Globals.kECIdent; break;
                case Globals.kAdrRCasInt: name = Globals.RCGeräteString; break;
                case Globals.kAdrCONasInt: name = "CON"; break;
                case Globals.kAdrTME640asInt: name = "TME640"; break;
                case Globals.kAdrTLC640asInt: name = "TLC640"; break;
                case Globals.kAdrBIMasInt: name = Globals.kBIMIdent; break;
                case Globals.kAdrFPMasInt: name = Globals.kFPMIdent; break;
                case Globals.kAdrPCasInt: name = "PC"; break;
                default: return DecToHex(adresse);
            }
            int nummer = adresse & 0x0F;
            return (nummer > 0 ? name + " " + nummer : name) + " (" + DecToHexWith2Digits((byte)adresse) + ")";
        }

        /// <summary>
        /// Busadresse eines FPM: 0xC0 + Nummer (FPM1 = 0xC1)
        /// </summary>
        public static int getFPMAdress(Globals.FPMGeräte fpm)
        {
            return Globals.kAdrFPMasInt + (int)fpm + 1;
        }

        /// <summary>
        /// Busadresse eines DRM: 0x20 + Nummer (DRM1 = 0x21)
        /// </summary>
        public static int getDRMAdress(Globals.DRMGeräte drm)
        {
            return Globals.kAdrDRMasInt + (int)drm + 1;
        }

        #endregion
    }
}
