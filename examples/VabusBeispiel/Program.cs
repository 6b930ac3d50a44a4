/*
 * Parses hex arguments, opens the bus on a port and runs one fixed sequence of calls against a
 * single unit, printing each result. Result events print the values the bus object exposes once a
 * call completes. The exit code is 2 for a usage error, 1 if the port fails to open or the data
 * read back differs, and 0 if it matches.
 */
using System;
using System.Linq;
using Tallavel.Vabus;
using Tallavel.Vabus.Interfaces;

namespace VabusBeispiel
{
    /// <summary>
    /// Does a caller's part for the bus library: VabusBeispiel unit data [address] [port], all hex
    /// except the port number, e.g. "VabusBeispiel 20 0102030405".
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.WriteLine("VabusBeispiel <unit hex> <data hex> [address hex, default 0100] [port, default 1]");
                return 2;
            }
            // Convert.ToByte with base 16 throws if the text is not hex or is larger than FF;
            // nothing here catches it.
            var einheit = Convert.ToByte(args[0], 16);
            var daten = Hex(args[1]);
            // The default "0100" becomes the two-byte address {0x01, 0x00}.
            var adresse = Hex(args.Length > 2 ? args[2] : "0100");
            var port = args.Length > 3 ? args[3] : "1";

            var bus = new VabusTL();
            // The handlers are attached before Open, so results from every later call are printed;
            // a null DeviceStatus prints as an empty list.
            bus.StatusOfAddressResultEvent += (s, e) => Console.WriteLine("GetStatusOfAddress: {0} {1}", e.Result, string.Join(" | ", bus.DeviceStatus ?? new string[0]));
            bus.WriteDataBlockResultEvent += (s, e) => Console.WriteLine("WriteDataBlock:     {0}", e.Result);
            bus.ReadDataBlockResultEvent += (s, e) => Console.WriteLine("ReadDataBlock:      {0} {1}", e.Result, Text(bus.ReadDataBlockValues));
            bus.DeleteMemoryResultEvent += (s, e) => Console.WriteLine("DeleteMemory:       {0}", e.Result);
            bus.SystemCheckResultEvent += (s, e) => Console.WriteLine("DoSystemCheck:      {0} {1}", e.Result, Text(bus.SystemCheckStatus));

            var offen = bus.Open(port);
            Console.WriteLine("Open:               {0}", offen);
            // Any value other than Ok stops the run before any unit is addressed.
            if (offen != (ushort)VabusOpenPortReturnValues.Ok)
            {
                return 1;
            }
            bus.GetStatusOfAddress(einheit);
            Console.WriteLine("written:            {0}", Text(daten));
            bus.WriteDataBlock(einheit, adresse, daten);
            // Reads back exactly as many bytes as were written, from the same address.
            bus.ReadDataBlock(einheit, adresse, (uint)daten.Length);
            // The comparison is made right after the read, before the delete and the later calls
            // run.
            var gleich = bus.ReadDataBlockValues.SequenceEqual(daten);
            bus.DeleteMemory(einheit, new byte[] { 0x03 });
            bus.DoSystemCheck(einheit, 0x02);
            Console.WriteLine("StartConfiguration: {0}", bus.StartConfigurationMode(einheit));
            Console.WriteLine("StopConfiguration:  {0}", bus.StopConfigurationMode(einheit));
            Console.WriteLine("Close:              {0}", bus.Close());
            Console.WriteLine(gleich ? "read back equals written" : "read back differs from written");
            return gleich ? 0 : 1;
        }

        private static byte[] Hex(string text)
        {
            // Takes two characters per byte, so "0102030" gives {01, 02, 03}: a trailing odd
            // character is dropped, and an empty string gives an empty array.
            return Enumerable.Range(0, text.Length / 2).Select(i => Convert.ToByte(text.Substring(2 * i, 2), 16)).ToArray();
        }

        private static string Text(byte[] bytes)
        {
            // BitConverter gives "01-02-03", which becomes "01 02 03"; null prints as nothing.
            return bytes == null ? "" : BitConverter.ToString(bytes).Replace('-', ' ');
        }
    }
}
