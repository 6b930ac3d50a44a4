namespace ZalnoZo.Helpers.CRCBerechnung
{
    /// <summary>
    /// Die Tabellen für die tabellengestützte CRC-Berechnung des CRCHelpers (je 256 Einträge):
    /// CRC16 reflektiert mit dem Polynom 0xA001 (CRC-16/ARC), CRC32 reflektiert mit dem Polynom
    /// 0xEDB88320 (Standard-CRC-32). Start- und Endwerte setzt der CRCHelper.
    /// </summary>
    public class CRCTabellen
    {
        public int[] CRC16Table = new int[256];
        public int[] CRC32Table = new int[256];

        public CRCTabellen()
        {
            for (uint i = 0; i < 256; i++)
            {
                uint crc16 = i;
                uint crc32 = i;
                for (int bit = 0; bit < 8; bit++)
                {
                    crc16 = (crc16 & 1) != 0 ? (crc16 >> 1) ^ 0xA001 : crc16 >> 1;
                    crc32 = (crc32 & 1) != 0 ? (crc32 >> 1) ^ 0xEDB88320 : crc32 >> 1;
                }
                CRC16Table[i] = (int)crc16;
                CRC32Table[i] = unchecked((int)crc32);
            }
        }
    }
}
