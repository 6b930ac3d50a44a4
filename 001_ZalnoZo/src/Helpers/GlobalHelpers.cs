using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Reflection;
using System.Security.Principal;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml;
using System.Xml.Schema;
using ZalnoZo.Controller;
using ZalnoZo.Data;
using ZalnoZo.DataAccess;
using ZalnoZo.Helpers.Datatypes;
using ZalnoZo.Model;
using ZalnoZo.Properties;
using ZalnoZo.Resources;

namespace ZalnoZo.Helpers
{
    /// <summary>
    /// Allgemeine Hilfsfunktionen des Programms: Umwandlungen zwischen Text, Zahlen und Bytes,
    /// Datei- und Schemahilfen, UI- und Threadhilfen, Konstanten und Erweiterungsmethoden für
    /// Strings. Die Telegramm-Bausteine stehen in GlobalHelpers.Telegramme.cs, die Abfragen der
    /// Projektdaten in GlobalHelpers.Projektdaten.cs.
    /// </summary>
    public static partial class GlobalHelpers
    {
        #region Konstanten und Ressourcenschlüssel

        /// <summary>
        /// Auswahl der Ressourcendatei für getFromProperties
        /// </summary>
        public enum PropertyDatei
        {
            /// <summary>Beschriftungen der Oberfläche (Resources/ViewUIStrings)</summary>
            GUI
        }

        // Schlüssel der DynamicResources in den Hinweisfenstern zu doppelten logischen Nummern.
        // Die Texte stehen unter gleichem Namen in ViewUIStrings und werden von
        // setLANGResourcesInApplication in die Anwendungsressourcen eingetragen.
        public const string LANG_DIM_WindowInfo = "LANG_DIM_WindowInfo";
        public const string LANG_DIM_Info1 = "LANG_DIM_Info1";
        public const string LANG_DIM_Info2 = "LANG_DIM_Info2";
        public const string LANG_DIM_Info3 = "LANG_DIM_Info3";
        public const string LANG_DIM_DoubleIDs = "LANG_DIM_DoubleIDs";
        public const string LANG_DRM_DoubleIDS = "LANG_DRM_DoubleIDS";
        public const string LANG_ButtonClose = "LANG_ButtonClose";

        /// <summary>
        /// Zeichen, die das Gerät (IPS) ohne Sonderzeichentabelle darstellt. Liste aus dem Kommentar
        /// zu ersetztenAllerSonderzeichendurchFragezeichen, ergänzt um '0' und '?'.
        /// </summary>
        private const string IPSZeichensatz = " .\"#$%&'()+,-/<=>:;_^°0123456789?ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz\\[]";

        /// <summary>
        /// Liest einen Text der Oberfläche aus den Ressourcen. Fehlt der Schlüssel, wird er selbst
        /// zurückgegeben.
        /// </summary>
        /// <param name="key">Ressourcenschlüssel, z.B. aus der Menükonfiguration</param>
        /// <param name="datei">Ressourcendatei</param>
        public static string getFromProperties(string key, PropertyDatei datei)
        {
            string text = ViewUIStrings.ResourceManager.GetString(key, ViewUIStrings.Culture);
            return text ?? key;
        }

        /// <summary>
        /// Trägt die Texte der LANG_*-Schlüssel in der eingestellten Programmsprache in die
        /// Ressourcen der Anwendung ein. Wird beim Programmstart aufgerufen; ein Sprachwechsel
        /// wirkt erst nach dem Neustart.
        /// </summary>
        public static void setLANGResourcesInApplication()
        {
            CultureInfo sprache = new CultureInfo(Settings.Default.CultureInfo);
            foreach (string key in new[] { LANG_DIM_WindowInfo, LANG_DIM_Info1, LANG_DIM_Info2, LANG_DIM_Info3,
                LANG_DIM_DoubleIDs, LANG_DRM_DoubleIDS, LANG_ButtonClose })
            {
                System.Windows.Application.Current.Resources[key] = ViewUIStrings.ResourceManager.GetString(key, sprache) ?? key;
            }
        }

        #endregion

        #region Umwandlungen Text / Zahlen / Bytes

        /// <summary>
        /// Wandelt einen Wert aus XML ("True", "true", "y", "1") in bool; alles andere und null ist false.
        /// </summary>
        public static bool stringtoBool(this string value)
        {
            if (value == null)
                return false;
            string wert = value.Trim().ToLowerInvariant();
            return wert == "true" || wert == "y" || wert == "1";
        }

        /// <summary>
        /// Hexadezimaltext (bis 8 Stellen, führende Nullen erlaubt) in eine Zahl
        /// </summary>
        /// <exception cref="FormatException">wenn der Text keine Hexzahl ist</exception>
        public static int HexToDec(string hex)
        {
            try
            {
                return Convert.ToInt32(hex, 16);
            }
            catch (Exception ex)
            {
                throw new FormatException(Informessages.castStringToHexError + " {" + hex + "}", ex);
            }
        }

        /// <summary>
        /// Zahl in Hexadezimaltext, Großbuchstaben ohne führende Nullen (-1 gibt "FFFFFFFF")
        /// </summary>
        public static string DecToHex(int value)
        {
            return value.ToString("X");
        }

        /// <summary>
        /// Zahl in achtstelligen Hexadezimaltext
        /// </summary>
        public static string DecToHexFormat8(int value)
        {
            return value.ToString("X8");
        }

        /// <summary>
        /// Byte in zweistelligen Hexadezimaltext
        /// </summary>
        public static string DecToHexWith2Digits(byte value)
        {
            return value.ToString("X2");
        }

        /// <summary>
        /// Hexadezimaltext in Dezimaltext: "ABCDEF" gibt "11259375"
        /// </summary>
        public static string HexToDecToString(string hex)
        {
            return HexToDec(hex).ToString();
        }

        /// <summary>
        /// Vergleichstext einer CRC: achtstellig, Großbuchstaben (wie DecToHexFormat8)
        /// </summary>
        public static string CreateHexCompareString(string hex)
        {
            return hex.ToUpperInvariant().PadLeft(8, '0');
        }

        /// <summary>
        /// Die ersten <paramref name="length"/> Zeichen; kürzer, wenn der Text kürzer ist
        /// </summary>
        public static string Left(this string s, int length)
        {
            if (s == null || length <= 0)
                return "";
            return s.Substring(0, Math.Min(length, s.Length));
        }

        /// <summary>
        /// Teiltext ab der Position <paramref name="start"/> (von 0 an gezählt), am Textende abgeschnitten
        /// </summary>
        public static string Mid(this string s, int start, int length)
        {
            if (s == null || start < 0 || start >= s.Length || length <= 0)
                return "";
            return s.Substring(start, Math.Min(length, s.Length - start));
        }

        /// <summary>
        /// Die letzten <paramref name="length"/> Zeichen
        /// </summary>
        public static string Right(string s, int length)
        {
            if (s == null || length <= 0)
                return "";
            return length >= s.Length ? s : s.Substring(s.Length - length);
        }

        /// <summary>
        /// Jedes Byte wird das Zeichen mit gleichem Code (0xFF gibt 'ÿ')
        /// </summary>
        public static string ByteArrayToString(byte[] bytes)
        {
            StringBuilder sb = new StringBuilder(bytes.Length);
            foreach (byte b in bytes)
            {
                sb.Append((char)b);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Bytes als ASCII-Text
        /// </summary>
        public static string ByteArrayToStringAscII(byte[] bytes)
        {
            return Encoding.ASCII.GetString(bytes);
        }

        /// <summary>
        /// Bytes als Dezimalzahlen mit '|' getrennt, für das Telegrammlog: "64|3|240|1"
        /// </summary>
        public static string ByteArrayToStringAsInternalInt(byte[] bytes)
        {
            if (bytes == null)
                return "";
            return string.Join("|", bytes);
        }

        /// <summary>
        /// Ein Byte je Zeichen
        /// </summary>
        public static byte[] StringToByteArray(string s)
        {
            return s.Select(c => (byte)c).ToArray();
        }

        /// <summary>
        /// Zeichencodes des Textes; null gibt ein leeres Feld
        /// </summary>
        public static int[] StringToIntArray(string s)
        {
            if (s == null)
                return new int[0];
            return s.Select(c => (int)c).ToArray();
        }

        /// <summary>
        /// Umkehrung von StringToIntArray: jede Zahl wird das Zeichen mit diesem Code
        /// </summary>
        public static string convertIntArrayToCharArrayToFullString(int[] values)
        {
            return new string(values.Select(v => (char)v).ToArray());
        }

        /// <summary>
        /// Zahlen mit dem Trennzeichen verbunden, für das Speichern in XML; null gibt ""
        /// </summary>
        public static string convertIntArrayToString(int[] values, char separator)
        {
            if (values == null)
                return "";
            return string.Join(separator.ToString(), values);
        }

        /// <summary>
        /// Liest die ersten <paramref name="count"/> Teile als Zahlen; leere Teile (aus einem leeren
        /// XML-Wert) werden übergangen.
        /// </summary>
        public static int[] convertStringArrayToInt(string[] parts, int count)
        {
            return parts.Take(count).Where(p => p.Length > 0).Select(p => Convert.ToInt32(p)).ToArray();
        }

        /// <summary>
        /// Jede Zahl als Byte (untere 8 Bit)
        /// </summary>
        public static byte[] convertIntArrayToByteArray(int[] values)
        {
            return values.Select(v => (byte)v).ToArray();
        }

        /// <summary>
        /// Teil eines Feldes von <paramref name="von"/> bis einschließlich <paramref name="bis"/>;
        /// das Ende wird auf die Feldlänge begrenzt, hinter dem Feldende ist das Ergebnis leer.
        /// </summary>
        public static T[] getPartofByteArray<T>(T[] feld, int von, int bis)
        {
            int ende = Math.Min(bis, feld.Length - 1);
            if (von < 0 || von > ende)
                return new T[0];
            T[] teil = new T[ende - von + 1];
            Array.Copy(feld, von, teil, 0, teil.Length);
            return teil;
        }

        /// <summary>
        /// Feld der Länge <paramref name="length"/>, jedes Element <paramref name="value"/>
        /// </summary>
        public static int[] generateArray(int length, int value)
        {
            return Enumerable.Repeat(value, length).ToArray();
        }

        /// <summary>
        /// Wandelt Text vom Zeichensatz des PCs in den der Geräte und bringt ihn auf
        /// <paramref name="length"/> Zeichen (mit Leerzeichen aufgefüllt oder abgeschnitten).
        /// Sonderzeichen der Projektsprache werden über die Tastaturtabelle der Ländervoreinstellung
        /// übersetzt (PCASCIIZeichen -> DIMASCIIZeichen an gleicher Stelle). Übrige Zeichen bis 127
        /// und das Füllzeichen 255 bleiben, alle anderen werden '?'.
        /// </summary>
        public static string convertASCIIfromPCtoBUS(this string text, int length)
        {
            VirtualKeyBoardBelegung tastatur = XMLProjectdataManager.Instance.getTallavelSystemLänderEinstellung().Keyboard;
            StringBuilder sb = new StringBuilder(length);
            foreach (char c in Left(text, length))
            {
                int index = tastatur.PCASCIIZeichen.IndexOf(c);
                if (index >= 0)
                    sb.Append((char)tastatur.DIMASCIIZeichen[index]);
                else if (c <= 127 || c == 255)
                    sb.Append(c);
                else
                    sb.Append('?');
            }
            return sb.ToString().PadRight(length, ' ');
        }

        /// <summary>
        /// Umkehrung von convertASCIIfromPCtoBUS für Text, der in der Sprache
        /// <paramref name="sprache"/> aus einem Gerät gelesen wurde: Zeichen der Tastaturtabelle
        /// werden zurückübersetzt (DIMASCIIZeichen -> PCASCIIZeichen), gelöschter Speicher (0xFF) wird
        /// wieder zum Leerzeichen, alles andere bleibt.
        /// </summary>
        public static string convertASCIIfromBUStoPC(string busText, Globals.SystemSprache sprache)
        {
            VirtualKeyBoardBelegung tastatur = XMLProjectdataManager.Instance.getTallavelSystemLänderEinstellung(sprache).Keyboard;
            StringBuilder sb = new StringBuilder(busText.Length);
            foreach (char c in busText)
            {
                int index = tastatur.DIMASCIIZeichen.IndexOf(c);
                if (index >= 0)
                    sb.Append((char)tastatur.PCASCIIZeichen[index]);
                else if (c == 255)
                    sb.Append(' ');
                else
                    sb.Append(c);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Ersetzt Zeichen, die in XML nicht erlaubt sind (Steuerzeichen unter 0x20 außer Tab und
        /// Zeilenumbruch, z.B. '\0' aus dem Gerätespeicher), durch Globals.ValidSafeStringForInvalidChar.
        /// </summary>
        public static string convertInvalidCharIntoValidStringForXMLSave(string s)
        {
            if (string.IsNullOrEmpty(s))
                return s;
            StringBuilder sb = new StringBuilder(s.Length);
            foreach (char c in s)
            {
                if (c < 0x20 && c != '\t' && c != '\n' && c != '\r')
                    sb.Append(Globals.ValidSafeStringForInvalidChar);
                else
                    sb.Append(c);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Umkehrung von convertInvalidCharIntoValidStringForXMLSave: der Platzhalter wird wieder '\0'.
        /// </summary>
        public static string convertValidSafeStringBackToInvalidChar(this string s)
        {
            if (string.IsNullOrEmpty(s))
                return s;
            return s.Replace(Globals.ValidSafeStringForInvalidChar, "\0");
        }

        /// <summary>
        /// Ersetzt jedes Zeichen, das weder im Zeichensatz des Geräts (IPSZeichensatz) noch unter den
        /// Sonderzeichen der Projektsprache steht, durch '?'.
        /// </summary>
        public static string setQuestionSignForEspecialCharsInString(this string s)
        {
            if (string.IsNullOrEmpty(s))
                return s;
            List<int> sonderzeichen = XMLProjectdataManager.Instance.getTallavelSystemLänderEinstellung().Keyboard.PCASCIIZeichen;
            StringBuilder sb = new StringBuilder(s.Length);
            foreach (char c in s)
            {
                sb.Append(IPSZeichensatz.IndexOf(c) >= 0 || sonderzeichen.Contains(c) ? c : '?');
            }
            return sb.ToString();
        }

        /// <summary>
        /// Prüft den Text gegen einen regulären Ausdruck
        /// </summary>
        public static bool isStringValid(string s, string regex)
        {
            return Regex.IsMatch(s, regex);
        }

        /// <summary>
        /// Methode und Werte für das Log: "Methode: Klasse.Methode(name=wert, ...) ". Werte ohne
        /// passenden Parameter werden ohne Namen angehängt.
        /// </summary>
        public static string ParamsToString(MethodBase method, object[] values)
        {
            ParameterInfo[] parameter = method.GetParameters();
            object[] werte = values ?? new object[0];
            List<string> teile = new List<string>();
            for (int i = 0; i < werte.Length; i++)
            {
                string wert = werte[i] == null ? "null" : werte[i].ToString();
                teile.Add(i < parameter.Length ? parameter[i].Name + "=" + wert : wert);
            }
            string klasse = method.DeclaringType == null ? "" : method.DeclaringType.Name + ".";
            return "Methode: " + klasse + method.Name + "(" + string.Join(", ", teile) + ") ";
        }

        /// <summary>
        /// Fortschritt in Prozent (0..100): <paramref name="aktuell"/> zählt ab <paramref name="von"/>
        /// </summary>
        public static double ProgressbarPercentageRechner(long von, long bis, long aktuell)
        {
            if (bis == von)
                return 100;
            double prozent = aktuell * 100.0 / (bis - von);
            return Math.Max(0, Math.Min(100, prozent));
        }

        /// <summary>
        /// Wie oben, das Ende als Hexadezimaltext (z.B. "C8")
        /// </summary>
        public static double ProgressbarPercentageRechner(long von, string bisHex, long aktuell)
        {
            return ProgressbarPercentageRechner(von, HexToDec(bisHex), aktuell);
        }

        /// <summary>
        /// Hängt für jede Stelle, an der sich die gleich langen Felder unterscheiden, eine Zeile
        /// "Stelle i: a &lt;&gt; b" an <paramref name="meldung"/> an.
        /// </summary>
        public static void compareIntArraysAndReturnDifferecesAsMessage(int[] erstes, int[] zweites, ref string meldung)
        {
            StringBuilder sb = new StringBuilder(meldung);
            for (int i = 0; i < erstes.Length; i++)
            {
                if (erstes[i] != zweites[i])
                {
                    sb.Append("Stelle " + i + ": " + erstes[i] + " <> " + zweites[i] + Environment.NewLine);
                }
            }
            meldung = sb.ToString();
        }

        /// <summary>
        /// Hängt die Elemente der zweiten Collection an die erste an und gibt die erste zurück
        /// (wie ToolBarViewModel.mergeCollection).
        /// </summary>
        public static ObservableCollection<T> mergeCollection<T>(ObservableCollection<T> first, ObservableCollection<T> second)
        {
            try
            {
                foreach (T item in second)
                {
                    first.Add(item);
                }
            }
            catch (NullReferenceException ex)
            {
                MessageController.ErrorBox(new CumstomEmptyException(ex.Message), "", true);
                MessageController.ErrorBox(Informessages.HELPERS1);
            }
            return first;
        }

        /// <summary>
        /// Werte, die mehr als einmal vorkommen
        /// </summary>
        public static List<string> SimleFindDuplicatesLogicalNumbers(List<string> values)
        {
            return values.GroupBy(x => x).Where(g => g.Count() > 1).Select(g => g.Key).ToList();
        }

        /// <summary>
        /// Anzahl der RCs für Einträge und Servicenamen: ein RC fasst kRUCMaxSpeicher (545) Datensätze
        /// (erste Page 50, dann 9 Pages zu 55); mindestens einer.
        /// </summary>
        public static int berechneAnzahlBenötigterRCs(int anzahlEinträge, int anzahlServicenamen)
        {
            int gesamt = anzahlEinträge + anzahlServicenamen;
            return Math.Max(1, (gesamt + Globals.kRUCMaxSpeicher - 1) / Globals.kRUCMaxSpeicher);
        }

        #endregion

        #region Datei und Schema

        /// <summary>
        /// Namensanfang der eingebetteten Datendateien (Data/…) im Programm: der Stammnamespace,
        /// unter dem die Ressourcen als "ZalnoZo.Data.Datei" abgelegt sind.
        /// </summary>
        public static string getCorrectSchemaPath()
        {
            return typeof(GlobalHelpers).Namespace.Split('.')[0];
        }

        /// <summary>
        /// Prüft das Dokument gegen das eingebettete Schema <paramref name="schemaRessource"/>.
        /// Fehler werden ins Log geschrieben.
        /// </summary>
        /// <returns>true, wenn das Dokument dem Schema entspricht</returns>
        public static bool validateXmlAgainstSchema(XmlDocument dokument, string schemaRessource)
        {
            bool gültig = true;
            try
            {
                using (Stream xsd = Assembly.GetExecutingAssembly().GetManifestResourceStream(schemaRessource))
                {
                    dokument.Schemas = new XmlSchemaSet();
                    dokument.Schemas.Add(XmlSchema.Read(xsd, null));
                }
                dokument.Validate((sender, e) =>
                {
                    if (e.Severity == XmlSeverityType.Error)
                        gültig = false;
                    LoggingHandler.Instance.WriteToLog(new Log(e.Message, "validateXmlAgainstSchema", schemaRessource, Globals.TypeMessageBox.Warnung), Globals.LogLevel.Warining);
                });
            }
            catch (Exception ex)
            {
                LoggingHandler.Instance.WriteToLog(new Log(ex, ex.StackTrace, schemaRessource, Globals.TypeMessageBox.Error, false), Globals.LogLevel.Exception);
                gültig = false;
            }
            return gültig;
        }

        /// <summary>
        /// Schreibt die Bytes ab <paramref name="position"/> und gibt die Position danach zurück
        /// </summary>
        public static long writeBytesToFile(FileStream fs, byte[] daten, long position)
        {
            fs.Seek(position, SeekOrigin.Begin);
            fs.Write(daten, 0, daten.Length);
            return position + daten.Length;
        }

        /// <summary>
        /// Schreibt den Text, ein Byte je Zeichen, ab <paramref name="position"/> und gibt die Position
        /// danach zurück
        /// </summary>
        public static long writeStringToFile(FileStream fs, string daten, long position)
        {
            return writeBytesToFile(fs, StringToByteArray(daten), position);
        }

        /// <summary>
        /// Füllt die Datei ab <paramref name="position"/> bis vor <paramref name="endPosition"/> mit
        /// dem Füllzeichen; die Position steht danach auf <paramref name="endPosition"/>.
        /// </summary>
        public static void FillCharTOFile(int fuellzeichen, FileStream fs, ref long position, int endPosition)
        {
            if (position >= endPosition)
                return;
            byte[] füllung = Enumerable.Repeat((byte)fuellzeichen, (int)(endPosition - position)).ToArray();
            position = writeBytesToFile(fs, füllung, position);
        }

        /// <summary>
        /// Kopiert den Inhalt der Quelle ab <paramref name="quellPosition"/> in das Ziel ab
        /// <paramref name="zielPosition"/>; beide Streams bleiben offen.
        /// </summary>
        public static void CopyFileToAnotherFile(FileStream quelle, FileStream ziel, long quellPosition = 0, long zielPosition = 0)
        {
            quelle.Seek(quellPosition, SeekOrigin.Begin);
            ziel.Seek(zielPosition, SeekOrigin.Begin);
            quelle.CopyTo(ziel);
            ziel.Flush();
        }

        /// <summary>
        /// Liest die Beschreibung eines FPM-Firmwareupdates. Die Werte der Zeilen "Name=Wert" in
        /// Dateireihenfolge ([Abschnitte], Leerzeilen und ';'-Kommentare zählen nicht):
        /// [0] Dateiname des Images (im gleichen Ordner), [1] Größe in Bytes als 8 Hexstellen,
        /// [2] Kennwert für das Init-Telegramm als 8 Hexstellen, [3] Datum der Firmware (6 Zeichen).
        /// </summary>
        /// <returns>die Werte, oder null, wenn die Datei nicht lesbar ist oder weniger als 4 enthält</returns>
        public static string[] ReadFPMFirmwareIni(string iniPfad)
        {
            try
            {
                string[] werte = File.ReadAllLines(iniPfad)
                    .Select(zeile => zeile.Trim())
                    .Where(zeile => zeile.IndexOf('=') > 0 && !zeile.StartsWith(";") && !zeile.StartsWith("["))
                    .Select(zeile => zeile.Substring(zeile.IndexOf('=') + 1).Trim())
                    .ToArray();
                return werte.Length >= 4 ? werte : null;
            }
            catch (Exception ex)
            {
                LoggingHandler.Instance.WriteToLog(new Log(ex, ex.StackTrace, iniPfad, Globals.TypeMessageBox.Error, false), Globals.LogLevel.Exception);
                return null;
            }
        }

        #endregion

        #region UI und Threads

        /// <summary>
        /// Setzt den Warte-Mauszeiger aus einem Hintergrundthread
        /// </summary>
        public static void setMouseCursorForDifferentThread()
        {
            if (IstWpfAnwendung) setzeMauszeiger(true);
        }

        /// <summary>
        /// Gibt den Mauszeiger aus einem Hintergrundthread wieder frei
        /// </summary>
        public static void releaseMouseCursorForDifferentThread()
        {
            if (IstWpfAnwendung) setzeMauszeiger(false);
        }

        /// <summary>
        /// Ohne WPF-Anwendung im Prozess (ein Host ohne Oberfläche wie die Tests) gibt es keinen
        /// Mauszeiger; die WPF-Aufrufe stehen deshalb in einer eigenen Methode.
        /// </summary>
        private static bool IstWpfAnwendung
        {
            get { return AppDomain.CurrentDomain.GetAssemblies().Any(a => a.GetName().Name == "PresentationFramework"); }
        }

        private static void setzeMauszeiger(bool warten)
        {
            System.Windows.Application.Current.Dispatcher.Invoke(new Action(() => System.Windows.Input.Mouse.OverrideCursor = warten ? System.Windows.Input.Cursors.Wait : null));
        }

        /// <summary>
        /// Setzt die Priorität des aktuellen Threads nach der Einstellung
        /// </summary>
        public static void setCurrentThreadPriorityFormSettings(Globals.BGThreadPriority priorität)
        {
            switch (priorität)
            {
                case Globals.BGThreadPriority.High:
                    Thread.CurrentThread.Priority = ThreadPriority.AboveNormal;
                    break;
                case Globals.BGThreadPriority.Realtime:
                    Thread.CurrentThread.Priority = ThreadPriority.Highest;
                    break;
                default:
                    Thread.CurrentThread.Priority = ThreadPriority.Normal;
                    break;
            }
        }

        /// <summary>
        /// Die seriellen Schnittstellen des Systems
        /// </summary>
        public static ObservableCollection<string> getPortCollection()
        {
            return new ObservableCollection<string>(SerialPort.GetPortNames());
        }

        /// <summary>
        /// Gibt an, ob das Programm mit Administratorrechten läuft
        /// </summary>
        public static bool checkIFProcessIsRunningInAdminMode()
        {
            return new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator);
        }

        #endregion
    }
}
