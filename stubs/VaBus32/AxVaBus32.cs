/* Stand-in for the ActiveX bus driver AxVABUS32Lib.AxVaBus32 (VABUS32 control), which cannot be had here.
 * It holds only the members that VabusAL (002) and the program (001) call. Instead of a serial port it
 * simulates the bus in memory: the units named in the environment variable VABUS32_UNITS answer the
 * telegrams sent to them. The setting lists hex unit addresses, each optionally followed by "=" and the
 * unit's device descriptor text (version digits and type, e.g. "20=000104DRM C1=000300FPM").
 * A unit's memory starts erased (0xFF), as flash does, and holds what was written to it; deleting a
 * sector erases it again. A fingerprint module (0xC0 block) also keeps its finger templates there
 * (620 bytes each from 0x30000, the first two bytes the finger number, low byte first), its ID at
 * 0x1F0000 and the thresholds and security level it was sent at 0x1F0004; it reports, deletes,
 * compacts and counts its templates, and its delete names areas (1 configuration, 2 templates).
 * After a reset it registers at the EC (0x40), whose answer passes the PC on the bus.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace AxVABUS32Lib
{
    public class AxVaBus32 : Control, ISupportInitialize
    {
        // Statuses as the callers read them (SendTelegramStatusValues / ReceiveTelegramStatusEventValues).
        private const short Quittiert = 6;
        private const short KeineAntwort = unchecked((short)0xF001);
        private const short UngueltigerPort = unchecked((short)0xF001);
        private const short PortSchonOffen = unchecked((short)0xF002);
        private const short KeineVerbindung = unchecked((short)0xF003);
        private const short UngueltigeEinstellung = unchecked((short)0xF003);
        private const short Sendefehler = unchecked((short)0xF005);

        private readonly object sync = new object();
        private readonly object zustellung = new object();
        private readonly List<Einheit> einheiten = new List<Einheit>();
        private readonly Queue<short[]> eingang = new Queue<short[]>();
        private short[] sendeTelegramm = new short[0];
        private short[] empfangen = new short[0];
        private int baudrate = 9600;
        private short commPort = -1;

        public AxVaBus32()
        {
            PCAdr = 0xF0;
            UseEventNotification = true;
            ReceivedTeleStatus = KeineAntwort;
            var wert = Environment.GetEnvironmentVariable("VABUS32_UNITS") ?? "";
            foreach (var teil in wert.Split(new[] { ' ', ',', ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                var p = teil.Split(new[] { '=' }, 2);
                einheiten.Add(new Einheit(Convert.ToByte(p[0], 16), p.Length > 1 ? p[1] : ""));
            }
        }

        #region properties
        public int Baudrate { set { baudrate = value; } }
        public short CommPort { set { commPort = value; } }
        public short PCAdr { get; set; }
        public bool PCAnswerMode { get; set; }
        public bool UseEventNotification { get; set; }
        public bool Connected { get; private set; }
        // Only the normal data interface is simulated, the interface test always passes and every
        // telegram is taken, so these settings change nothing here.
        public bool TeleAllBytes { set { } }
        public bool TestForInterface { set { } }
        public bool ReadyForReceive { set { } }
        public AxHost.State OcxState { set { } }

        public short[] TransmitTeleArray { set { sendeTelegramm = value; } }
        public short TransmitTeleStatus { get; private set; }
        public DateTime TransmitTeleTimeDate { get; private set; }
        public int TransmitTeleTimerTicks { get; private set; }

        // The last received telegram stays until the next one is received; while a receive that timed
        // out is reported, its length reads 0.
        public short ReceivedTeleStatus { get; private set; }
        public short ReceivedTeleLen { get { return ReceivedTeleStatus == Quittiert ? (short)empfangen.Length : (short)0; } }
        public short[] ReceivedTeleBytes { get { return empfangen; } }
        public string ReceivedTeleString { get { return new string(empfangen.Select(b => (char)b).ToArray()); } }
        public DateTime ReceivedTeleTimeDate { get; private set; }
        public int ReceivedTeleTimerTicks { get; private set; }

        public short get_ReceivedTeleBytes(short index)
        {
            return empfangen[index];
        }
        #endregion

        #region functions
        public short OpenPort()
        {
            if (Connected) return PortSchonOffen;
            if (commPort < 1) return UngueltigerPort;
            if (baudrate <= 0) return UngueltigeEinstellung;
            Connected = true;
            return 0;
        }

        public short ClosePort()
        {
            Connected = false;
            return 0;
        }

        /// <summary>
        /// Sends only; the units' replies arrive after their transfer time as TeleReceived (event
        /// notification on) or for WaitForReceive.
        /// </summary>
        public void TransmitTele()
        {
            Zustellen(Senden(), 0);
        }

        /// <summary>
        /// Sends and takes the first reply as the received telegram. Without a reply from a unit that
        /// acknowledged, it waits msWaitTime first.
        /// </summary>
        public void TransmitAndReceive(int msWaitTime)
        {
            var antworten = Senden();
            if (antworten.Count == 0 && (TransmitTeleStatus == 0 || TransmitTeleStatus == Quittiert))
            {
                Thread.Sleep(msWaitTime);
            }
            lock (sync)
            {
                Empfange(antworten.FirstOrDefault());
            }
            Zustellen(antworten, 1);
        }

        public void WaitForReceive(int msWaitTime)
        {
            lock (sync)
            {
                var ende = DateTime.Now.AddMilliseconds(msWaitTime);
                TimeSpan rest;
                while (eingang.Count == 0 && (rest = ende - DateTime.Now) > TimeSpan.Zero)
                {
                    Monitor.Wait(sync, rest);
                }
                Empfange(eingang.Count > 0 ? eingang.Dequeue() : null);
            }
        }

        // Receive filters are not simulated: every telegram to PCAdr is received.
        public void ChangeFilters(short filter, short wert)
        {
        }

        public void AboutBox()
        {
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
        #endregion

        public event EventHandler TeleReceived;

        #region simulated bus
        /// <summary>
        /// Puts the telegram on the bus: 0xFF reaches every unit, xF (e.g. 0xCF) the units of that
        /// block. Returns the replies addressed to this PC.
        /// </summary>
        private List<short[]> Senden()
        {
            var tele = sendeTelegramm;
            var antworten = new List<short[]>();
            TransmitTeleTimeDate = DateTime.Now;
            TransmitTeleTimerTicks = Environment.TickCount;
            if (!Connected || tele.Length < 3)
            {
                TransmitTeleStatus = Connected ? Sendefehler : KeineVerbindung;
                return antworten;
            }
            var ziel = (byte)tele[0];
            var hoerer = einheiten.Where(e => ziel == 0xFF || e.Adresse == ziel ||
                                              ((ziel & 0x0F) == 0x0F && (e.Adresse & 0xF0) == (ziel & 0xF0))).ToList();
            TransmitTeleStatus = ziel == 0xFF ? (short)0 : hoerer.Count > 0 ? Quittiert : KeineAntwort;
            foreach (var einheit in hoerer)
            {
                short[] antwort;
                lock (einheit)
                {
                    antwort = einheit.Antwort(tele.Select(b => (byte)b).ToArray());
                }
                if (antwort != null && antwort[0] == (PCAdr & 0xFF))
                {
                    antworten.Add(antwort);
                }
                // A reset FPM asks the EC for its status; the EC's answer passes the PC on the bus.
                var ec = einheiten.FirstOrDefault(e => e.Adresse == 0x40);
                if (tele[1] == 0x01 && (einheit.Adresse & 0xF0) == 0xC0 && ec != null)
                {
                    lock (ec) antworten.Add(ec.Antwort(new byte[] { 0x40, 0x02, einheit.Adresse }));
                }
            }
            return antworten;
        }

        private void Zustellen(List<short[]> antworten, int ab)
        {
            var anfrage = sendeTelegramm.Length;
            for (var i = ab; i < antworten.Count; i++)
            {
                var antwort = antworten[i];
                // Transfer time of request and reply at 11 bits per byte, one reply after the other.
                var verzug = (i + 1) * ((anfrage + antwort.Length) * 11000 / baudrate + 1);
                new Thread(() =>
                {
                    Thread.Sleep(verzug);
                    Ankunft(antwort);
                }) { IsBackground = true }.Start();
            }
        }

        private void Ankunft(short[] antwort)
        {
            lock (zustellung)
            {
                if (!Connected) return;
                if (UseEventNotification)
                {
                    lock (sync)
                    {
                        Empfange(antwort);
                    }
                    var teleReceived = TeleReceived;
                    if (teleReceived != null) teleReceived(this, EventArgs.Empty);
                }
                else
                {
                    lock (sync)
                    {
                        eingang.Enqueue(antwort);
                        Monitor.PulseAll(sync);
                    }
                }
            }
        }

        private void Empfange(short[] tele)
        {
            empfangen = tele ?? empfangen;
            ReceivedTeleStatus = tele != null ? Quittiert : KeineAntwort;
            ReceivedTeleTimeDate = DateTime.Now;
            ReceivedTeleTimerTicks = Environment.TickCount;
        }

        /// <summary>
        /// A simulated unit: its device descriptor and its memory in 64 KiB sectors.
        /// </summary>
        private class Einheit
        {
            public readonly byte Adresse;
            private readonly byte[] kennung = new byte[12];
            private readonly Dictionary<long, byte[]> sektoren = new Dictionary<long, byte[]>();
            private const int Konfiguration = 0x1F0000;
            private const long Vorlagen = 0x30000;
            private const int Vorlage = 620;

            public Einheit(byte adresse, string kennung)
            {
                Adresse = adresse;
                var text = Encoding.ASCII.GetBytes(kennung);
                Array.Copy(text, this.kennung, Math.Min(text.Length, 12));
            }

            /// <summary>
            /// The reply to a telegram [destination, function, source, info...], or null when the unit
            /// only acknowledges. Addresses are big-endian; an FPM (0xC0 block) sends 4 bytes
            /// little-endian followed by the length.
            /// </summary>
            public short[] Antwort(byte[] tele)
            {
                var info = tele.Skip(3).ToArray();
                var fpm = (Adresse & 0xF0) == 0xC0;
                switch (tele[1])
                {
                    case 0x02:
                        return Telegramm(tele, 0x10, fpm ? kennung.Take(9).Concat(Enumerable.Range(Konfiguration, 3).Select(a => Lies(a))).ToArray() : kennung);
                    case 0x03:
                        if (fpm && info.Length < 5) return null;
                        var lesen = fpm ? info[4] : 16;
                        var von = Zahl(info, fpm ? 4 : info.Length, fpm);
                        return Telegramm(tele, 0x11, Enumerable.Range(0, lesen).Select(i => Lies(von + i)).ToArray());
                    case 0x04:
                        // Address bytes, count, data: the address ends where the count matches the rest;
                        // addresses of 3 bytes and more (as the program and VabusTL send) are tried first.
                        var k = fpm ? 4 : Enumerable.Range(3, 6).Concat(Enumerable.Range(1, 2)).FirstOrDefault(j => j < info.Length && info[j] == info.Length - j - 1);
                        if (k == 0 || k >= info.Length || info[k] != info.Length - k - 1) return null;
                        var nach = Zahl(info, k, fpm);
                        for (var i = 0; i < info[k]; i++) Schreib(nach + i, info[k + 1 + i]);
                        return Telegramm(tele, 0x1D, new[] { info[k] });
                    case 0x05:
                        // An FPM names areas: 1 its configuration sector, 2 its templates (sectors 3 to 28).
                        var geloescht = info.Where(s => s != 0xFF).ToArray();
                        foreach (var s in geloescht.SelectMany(b => !fpm ? new[] { (int)b } : b == 2 ? Enumerable.Range(3, 26) : new[] { Konfiguration >> 16 })) sektoren.Remove(s);
                        return Telegramm(tele, 0x1D, new[] { (byte)geloescht.Length }.Concat(geloescht).ToArray());
                    case 0x06:
                        // Type 3: the number of fingers; else status 1 and the CRC-32 of the template
                        // area (0x30000, 1703936 bytes), low byte first.
                        var n = Finger().Count();
                        if (info.Length > 0 && info[0] == 3) return Telegramm(tele, 0x12, new byte[] { 1, 0, (byte)n, (byte)(n >> 8) });
                        var crc = 0xFFFFFFFF;
                        for (long a = Vorlagen; a < Vorlagen + 0x1A0000; a++)
                        {
                            crc ^= Lies(a);
                            for (var b = 0; b < 8; b++) crc = (crc >> 1) ^ (0xEDB88320 & (0u - (crc & 1)));
                        }
                        return Telegramm(tele, 0x12, new byte[] { 1, (byte)~crc, (byte)(~crc >> 8), (byte)(~crc >> 16), (byte)(~crc >> 24) });
                    case 0x53 when fpm:
                        return Telegramm(tele, 0x11, Finger().SelectMany(p => new[] { Lies(p), Lies(p + 1) }).ToArray());
                    case 0x5A when fpm:
                        // Finger number low, high; 0 deletes all. Status 1: deleted, 0: not found.
                        var weg = Finger().Where(p => info[0] + info[1] == 0 || (Lies(p) == info[0] && Lies(p + 1) == info[1])).ToList();
                        foreach (var p in weg) for (var i = 0; i < Vorlage; i++) Schreib(p + i, 0xFF);
                        return Telegramm(tele, 0x1D, new[] { (byte)(weg.Count > 0 ? 1 : 0) });
                    case 0x5E when fpm:
                        return Telegramm(tele, 0x5F, Enumerable.Range(Konfiguration + 4, 5).Select(a => Lies(a)).ToArray());
                    case 0x60 when fpm:
                        // 01, then enrol quality and minutiae, identify quality and minutiae, security level
                        for (var i = 0; i < 5; i++) Schreib(Konfiguration + 4 + i, info[1 + i]);
                        return Telegramm(tele, 0x1D, new byte[] { 1 });
                    case 0x62 when fpm:
                        // A block of the new firmware: the count of bytes taken.
                        return Telegramm(tele, 0x1D, new[] { (byte)info.Length });
                    case 0x71 when fpm:
                        // Compacts the templates to the front of the area.
                        var vorlagen = Finger().Select(p => Enumerable.Range(0, Vorlage).Select(i => Lies(p + i)).ToArray()).ToList();
                        for (var i = 0; i < 0x10000; i++) Schreib(Vorlagen + i, i < vorlagen.Count * Vorlage ? vorlagen[i / Vorlage][i % Vorlage] : (byte)0xFF);
                        return Telegramm(tele, 0x1D, new byte[] { 1 });
                    default:
                        return null;
                }
            }

            /// <summary>
            /// The addresses of the templates in use (finger number not 0xFFFF).
            /// </summary>
            private IEnumerable<long> Finger()
            {
                return Enumerable.Range(0, 0x10000 / Vorlage).Select(i => Vorlagen + i * Vorlage).Where(p => Lies(p) != 0xFF || Lies(p + 1) != 0xFF);
            }

            private short[] Telegramm(byte[] anfrage, byte funktion, byte[] info)
            {
                return new short[] { anfrage[2], funktion, Adresse }.Concat(info.Select(b => (short)b)).ToArray();
            }

            private static long Zahl(byte[] info, int anzahl, bool littleEndian)
            {
                long adresse = 0;
                for (var i = 0; i < anzahl; i++)
                {
                    adresse = (adresse << 8) | info[littleEndian ? anzahl - 1 - i : i];
                }
                return adresse;
            }

            private byte Lies(long adresse)
            {
                byte[] sektor;
                return sektoren.TryGetValue(adresse >> 16, out sektor) ? sektor[adresse & 0xFFFF] : (byte)0xFF;
            }

            private void Schreib(long adresse, byte wert)
            {
                byte[] sektor;
                if (!sektoren.TryGetValue(adresse >> 16, out sektor))
                {
                    sektor = sektoren[adresse >> 16] = Enumerable.Repeat((byte)0xFF, 0x10000).ToArray();
                }
                sektor[adresse & 0xFFFF] = wert;
            }
        }
        #endregion
    }
}
