/*
 * Runs the bus library's jobs through VabusTL and its VabusAL1 layer against a simulated bus whose
 * units are set through the VABUS32_UNITS environment variable before each port is opened. Each
 * test opens its own bus with OffenerBus, subscribes to a job's result event through Ergebnisse,
 * starts the job and takes the result code with Naechstes. Naechstes waits because a result may
 * arrive on another thread. Block jobs are checked through their progress positions and the bytes
 * read back, so a write and a later read in one test share the unit's memory. VabusFehlerTests
 * reuses these helpers for rejected input and for address 0x30, which the variable does not list.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Tallavel.Vabus;
using Tallavel.Vabus.Interfaces;
using Xunit;

namespace Tests.Vabus
{
    /// <summary>
    /// The bus library's jobs through VabusTL / VabusAL on the driver stand-in, with the units
    /// 0x20 and 0x21 on the simulated bus (0x30 is not on it). The classes share a collection, as
    /// Mono's GDI+ may crash when two threads lay out controls at once.
    /// </summary>
    [Collection("Vabus")]
    public class VabusTests
    {
        internal static VabusTL OffenerBus()
        {
            // The variable must be set before VabusTL is constructed and opened; each entry is
            // address=info, and the info text is what a status reply carries (see the Substring
            // check in B2).
            Environment.SetEnvironmentVariable("VABUS32_UNITS", "20=000104DRM 21=000200DIM");
            var bus = new VabusTL();
            Assert.Equal((ushort)VabusOpenPortReturnValues.Ok, bus.Open("1"));
            return bus;
        }

        // Results are raised on the caller's thread or on the driver's receive thread.
        internal static BlockingCollection<int> Ergebnisse(Action<StatusChangedEventHandler> abonnieren)
        {
            var liste = new BlockingCollection<int>();
            // Every subscribed event feeds the same collection, so a caller that hooks several
            // events gets one shared stream of result codes.
            abonnieren((s, e) => liste.Add(e.Result));
            return liste;
        }

        internal static int Naechstes(BlockingCollection<int> liste)
        {
            int ergebnis;
            // TryTake waits at most 3000 ms, so a missing event fails the test instead of hanging
            // it.
            Assert.True(liste.TryTake(out ergebnis, 3000), "no result event");
            return ergebnis;
        }

        internal static byte[] Bytes(int von, int anzahl)
        {
            // Bytes(1, 40) yields 1, 2, ..., 40, which gives every position in a block a distinct
            // value.
            return Enumerable.Range(von, anzahl).Select(i => (byte)i).ToArray();
        }

        [Fact]
        public void B1_OeffnetUndSchliesstDenPort()
        {
            var bus = OffenerBus();
            Assert.True(bus.VabusAL1.Connected);
            Assert.True(bus.Close());
            Assert.False(bus.VabusAL1.Connected);
        }

        [Fact]
        public void B2_SendetUndEmpfaengtTelegramme()
        {
            var bus = OffenerBus();
            var ret = bus.TransmitDataAndWaitForReceive(0x20, 0x02, 0xF0, new byte[0], 500);
            Assert.Equal(0, ret.SendStatus);
            Assert.Equal(0, ret.ReceiveStatus);
            Assert.Equal(new byte[] { 0xF0, 0x10, 0x20 }, ret.ReceiveTelebytes.Take(3));
            // The reply starts with three header bytes, so the unit's info text from VABUS32_UNITS
            // begins at index 3 and is 9 characters long.
            Assert.Equal("000104DRM", ret.ReceiveTeleString.Substring(3, 9));

            var empfangen = new BlockingCollection<ReceiveTelegrammeEventArgs>();
            bus.VabusAL1.ReceiveTelegramme += (s, e) => empfangen.Add(e);
            Assert.Equal(6, bus.VabusAL1.SendTelegram(0x21, 0x02, 0xF0, new byte[0]).Status);
            ReceiveTelegrammeEventArgs telegramm;
            Assert.True(empfangen.TryTake(out telegramm, 3000));
            Assert.Equal(new byte[] { 0x10, 0x21 }, new[] { telegramm.Function, telegramm.Source });

            // With event mode off the reply is fetched through WaitForReceive and is not raised as
            // ReceiveTelegramme, which is why the collection is still empty.
            bus.VabusAL1.UseEventMode = false;
            Assert.Equal(6, bus.VabusAL1.SendTelegram(new byte[] { 0x20, 0x02, 0xF0 }).Status);
            var gewartet = bus.VabusAL1.WaitForReceive(1000);
            Assert.Equal(new byte[] { 0x10, 0x20 }, new[] { gewartet.Function, gewartet.Source });
            Assert.Empty(empfangen);
        }

        [Fact]
        public void B3_StatusEinerUndAllerEinheiten()
        {
            var bus = OffenerBus();
            var ergebnisse = Ergebnisse(h => bus.StatusOfAddressResultEvent += h);
            var fortschritt = new List<byte>();
            bus.StatusOfBroadcastProgressEvent += (s, e) => fortschritt.Add(e.Percent);

            bus.GetStatusOfAddress(0x20);
            Assert.Equal(0, Naechstes(ergebnisse));
            // A single-address request leaves exactly one entry in DeviceStatus.
            Assert.Equal(new[] { "ADR:20 INFO:30 30 30 31 30 34 44 52 4D 00 00 00 " }, bus.DeviceStatus);

            bus.MaxWaitTimeForBroadcastRequest = 2;
            // 0xFF addresses every unit, so both 0x20 and 0x21 answer.
            bus.GetStatusOfAddress(0xFF, 0x02);
            Assert.Equal(0, Naechstes(ergebnisse));
            // Only the first six characters are compared and they are sorted, because the order in
            // which units answer a broadcast is not fixed.
            Assert.Equal(new[] { "ADR:20", "ADR:21" }, bus.DeviceStatus.Select(d => d.Substring(0, 6)).OrderBy(d => d));
            // The list collects progress from both requests above, not from the broadcast alone.
            Assert.Equal(new byte[] { 100, 0, 100 }, fortschritt);
        }

        [Fact]
        public void B4_LiestDatenUndDatenblock()
        {
            var bus = OffenerBus();
            var daten = Bytes(1, 40);
            bus.WriteDataBlock(0x20, new byte[] { 0x01, 0x00 }, daten);
            var lesen = Ergebnisse(h => bus.ReadDataResultEvent += h);
            var block = Ergebnisse(h => bus.ReadDataBlockResultEvent += h);
            var fortschritt = new List<int>();
            bus.ReadDataBlockProgressEvent += (s, e) => fortschritt.Add(e.Position);

            bus.ReadData(0x20, new byte[] { 0x01, 0x10 });
            Assert.Equal(0, Naechstes(lesen));
            // The block was written from 0x0100, so address 0x0110 is offset 16: ReadData returns
            // bytes 17 to 32, sixteen values.
            Assert.Equal(daten.Skip(16).Take(16), bus.ReadDataValues);

            bus.ReadDataBlock(0x20, new byte[] { 0x01, 0x00 }, 40);
            Assert.Equal(0, Naechstes(block));
            Assert.Equal(daten, bus.ReadDataBlockValues);
            // 40 bytes are read in 16-byte parts starting at positions 0, 16 and 32 (16 + 16 + 8).
            Assert.Equal(new[] { 0, 16, 32 }, fortschritt);
        }

        [Fact]
        public void B5_SchreibtDatenUndDatenblock()
        {
            var bus = OffenerBus();
            var schreiben = Ergebnisse(h => bus.WriteDataResultEvent += h);
            var block = Ergebnisse(h => bus.WriteDataBlockResultEvent += h);
            var fortschritt = new List<int>();
            bus.WriteDataBlockProgressEvent += (s, e) => fortschritt.Add(e.Position);

            bus.WriteData(0x21, new byte[] { 0x00, 0x00, 0x20 }, new byte[] { 0xAA, 0xBB });
            Assert.Equal(0, Naechstes(schreiben));
            bus.WriteDataBlock(0x21, new byte[] { 0x00, 0x30 }, Bytes(1, 20));
            Assert.Equal(0, Naechstes(block));
            // 20 bytes give parts at positions 0 and 16.
            Assert.Equal(new[] { 0, 16 }, fortschritt);

            bus.ReadDataBlock(0x21, new byte[] { 0x00, 0x20 }, 36);
            // Reading 36 bytes from 0x20 covers AA BB at 0x20–0x21, fourteen unwritten bytes read
            // as 0xFF up to 0x2F, then the 20 bytes written at 0x30: 2 + 14 + 20 = 36.
            Assert.Equal(new byte[] { 0xAA, 0xBB }.Concat(Enumerable.Repeat((byte)0xFF, 14)).Concat(Bytes(1, 20)), bus.ReadDataBlockValues);
        }

        [Fact]
        public void B6_LoeschtSpeichersektoren()
        {
            var bus = OffenerBus();
            var loeschen = new BlockingCollection<int>();
            // A result handler that takes its time, as a view's update does.
            bus.DeleteMemoryResultEvent += (s, e) => { System.Threading.Thread.Sleep(50); loeschen.Add(e.Result); };

            bus.DeleteMemory(0x20, new byte[] { 0x03, 0x04 });
            Assert.Equal(0, Naechstes(loeschen));
            // Even with a handler that sleeps, the job reports exactly one result.
            Assert.Empty(loeschen);
        }

        [Fact]
        public void B7_Systemcheck()
        {
            var bus = OffenerBus();
            var pruefen = Ergebnisse(h => bus.SystemCheckResultEvent += h);

            bus.DoSystemCheck(0x20, 0x02);
            Assert.Equal(0, Naechstes(pruefen));
            // status 1 and the CRC-32 of erased memory, low byte first
            Assert.Equal(new byte[] { 1, 0xAA, 0xBF, 0xD6, 0xE0 }, bus.SystemCheckStatus);
        }

        [Fact]
        public void B8_Betriebsarten()
        {
            var bus = OffenerBus();
            var auslieferung = Ergebnisse(h => bus.ActivateDeliveryConfigurationResultEvent += h);
            Assert.True(bus.StartConfigurationMode(0x20));
            // 0xFF here addresses all units at once.
            Assert.True(bus.StopConfigurationMode(0xFF));
            Assert.True(bus.ActivateTransparentMode(0x21, true));
            Assert.True(bus.ResetAddress(0x21));
            bus.ActivateDeliveryConfiguration(0x20);
            Assert.Equal(0, Naechstes(auslieferung));
        }
    }

    /// <summary>
    /// The error paths the library checks itself.
    /// </summary>
    [Collection("Vabus")]
    public class VabusFehlerTests
    {
        [Fact]
        public void FehlendeAdresseIstEinEingabefehler()
        {
            var bus = VabusTests.OffenerBus();
            var ergebnisse = VabusTests.Ergebnisse(h =>
            {
                bus.ReadDataResultEvent += h;
                bus.ReadDataBlockResultEvent += h;
                bus.WriteDataResultEvent += h;
                bus.WriteDataBlockResultEvent += h;
            });
            bus.ReadData(0x20, null);
            bus.ReadDataBlock(0x20, null, 16);
            bus.WriteData(0x20, null, new byte[] { 1 });
            bus.WriteDataBlock(0x20, null, new byte[] { 1 });
            // Enumerating a BlockingCollection does not wait, so all four codes must already be
            // present: the input check reports before each call returns.
            Assert.Equal(Enumerable.Repeat(VabusErrorCode.ERROR_INPUT_PARAMETER, 4), ergebnisse.Take(4));
        }

        [Fact]
        public void AdresseUeberAchtBytesWirdAbgewiesen()
        {
            var bus = VabusTests.OffenerBus();
            var ergebnisse = VabusTests.Ergebnisse(h =>
            {
                bus.ReadDataBlockResultEvent += h;
                bus.WriteDataBlockResultEvent += h;
            });
            bus.ReadDataBlock(0x20, new byte[9], 16);
            bus.WriteDataBlock(0x20, new byte[9], new byte[] { 1 });
            // A nine-byte address exceeds the eight-byte limit and is reported as
            // ERROR_DEVICE_STATUS by both block jobs, again before the calls return.
            Assert.Equal(new[] { VabusErrorCode.ERROR_DEVICE_STATUS, VabusErrorCode.ERROR_DEVICE_STATUS }, ergebnisse.Take(2));
        }

        [Fact]
        public void EinheitNichtAmBus()
        {
            var bus = VabusTests.OffenerBus();
            var status = VabusTests.Ergebnisse(h => bus.StatusOfAddressResultEvent += h);
            var schreiben = VabusTests.Ergebnisse(h => bus.WriteDataResultEvent += h);
            var block = VabusTests.Ergebnisse(h => bus.WriteDataBlockResultEvent += h);

            // 0x30 is not listed in VABUS32_UNITS, so no unit answers.
            bus.GetStatusOfAddress(0x30);
            Assert.Equal((int)SendTelegramStatusValues.NoAnswerReceived, VabusTests.Naechstes(status));
            // A failed status request leaves DeviceStatus null.
            Assert.Null(bus.DeviceStatus);
            bus.WriteData(0x30, new byte[] { 0, 0, 0 }, new byte[] { 1 });
            Assert.Equal(VabusErrorCode.ERROR_SEND_TELEGRAM, VabusTests.Naechstes(schreiben));
            // Each part is tried MaxRetryValue + 1 times.
            bus.WriteDataBlock(0x30, new byte[] { 0, 0, 0 }, new byte[] { 1 }, 100);
            Assert.Equal(VabusErrorCode.ERROR_CRC_DATA_BLOCK, VabusTests.Naechstes(block));
            // Event mode is still on after the failed block write, so later jobs keep raising
            // events.
            Assert.True(bus.VabusAL1.UseEventMode);
            var lesen = VabusTests.Ergebnisse(h => bus.ReadDataBlockResultEvent += h);
            bus.ReadDataBlock(0x30, new byte[] { 0, 0, 0 }, 16, 100);
            Assert.Equal((int)VabusReadDataBlockReturnValues.PartReadError, VabusTests.Naechstes(lesen));
            Assert.False(bus.StartConfigurationMode(0x30));
            // The synchronous call reports the failure in ReceiveStatus rather than through an
            // event.
            Assert.Equal(0xF001, bus.TransmitDataAndWaitForReceive(0x30, 0x02, 0xF0, new byte[0], 100).ReceiveStatus);
        }

        [Fact]
        public void GeloeschteSektorenMuessenZurAnfrageStimmen()
        {
            var bus = VabusTests.OffenerBus();
            var loeschen = VabusTests.Ergebnisse(h => bus.DeleteMemoryResultEvent += h);
            // The unit reports 1 deleted sector (0xFF names none), VabusTL asked for 2.
            bus.DeleteMemory(0x20, new byte[] { 0x03, 0xFF });
            // The result packs the reported count into the high byte and the requested count into
            // the low byte: (1 << 8) | 2 = 258.
            Assert.Equal((1 << 8) | 2, VabusTests.Naechstes(loeschen));
        }
    }
}
