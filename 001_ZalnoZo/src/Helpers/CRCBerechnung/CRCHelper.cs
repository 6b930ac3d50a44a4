using System;
using System.ComponentModel;
using ZalnoZo.Helpers.Datatypes;
using ZalnoZo.Resources;

namespace ZalnoZo.Helpers.CRCBerechnung
{
    /// <summary>
    /// Diese Klasse dient der Berechnung der CRCs mit vorbereiteten Tabellenprüfung, base auf den HEX-Zahlen.
    /// </summary>
    public class CRCHelper
    {
        /// <summary>
        /// Instantitierung der CRCTabelle-Helperklasse die alle wichtige CRC-Tabellen beeinhaltet
        /// </summary>
        private CRCTabellen crcTabellen;

        /// <summary>
        /// Die Klasse enthält das Fehlerflag, ist standardmäßig FFFFFFFF
        /// </summary>
        private static int CCRCFehlerFlag = -1;

        /// <summary>
        /// The registers are instance fields and are set back to their start values at the start
        /// of each CRC calculation method.
        /// </summary>
        private int CRC32Reg = CCRCFehlerFlag;
        private int CRC16Reg;
        private short TempAsByte;
        private short charAsByte;

        private long TempAsByte32;
        private long charAsByte32;

        private int shiftedCRCRegValueBy8;
        private int shiftedCRCRegValueBy8_32;

        /// <summary>
        /// Default-Konstruktor
        /// </summary>
        public CRCHelper()
        {
            crcTabellen = new CRCTabellen();
        }

        /// <summary>
        /// Berechnung CRC16 via Table
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public int berechneCRC16ViaTable(string message)
        {
            // CRC16 goes over every character with no padding. The character code is XORed with
            // the low byte of the register to index the table.
            CRC16Reg = 0;

            for (int i = 1; i <= message.Length; i++)
            {
                charAsByte = (short)GlobalHelpers.Mid(message, i - 1, 1)[0];

                // Keeps the index in 0..255, provided the character codes are below 256.
                TempAsByte = (short)((CRC16Reg & GlobalHelpers.HexToDec("FF")) ^ charAsByte);

                shiftedCRCRegValueBy8 = this.shiftIntRight8Bits(CRC16Reg);

                CRC16Reg = shiftedCRCRegValueBy8 ^ crcTabellen.CRC16Table[TempAsByte];
            }         
            return this.CRC16Reg;
        }

        /// <summary>
        /// Berechnung CRC32 via Tabelle
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public int berechneCRC32ViaTable(string message)
        {
            // The CRC32 always covers all 1703936 entries: the message fills the front and the
            // rest stays 255. A message longer than that array throws IndexOutOfRangeException.
            CRC32Reg = CCRCFehlerFlag;
            int[] AsciiArrayZeros = this.getFFFilledArrayForCRCCheck();

            for (int i = 0; i < message.Length; i++)
            {
                AsciiArrayZeros[i] = GlobalHelpers.Mid(message, i, 1)[0];
            }
            
            for (int i = 0; i < AsciiArrayZeros.Length; i++)
            {
                charAsByte32 = (long)AsciiArrayZeros[i];

                TempAsByte32 = (CRC32Reg & GlobalHelpers.HexToDec("FF")) ^ charAsByte32;

				shiftedCRCRegValueBy8_32 = this.shifIntRightCustom(CRC32Reg,8);

                CRC32Reg =   shiftedCRCRegValueBy8_32 ^ crcTabellen.CRC32Table[TempAsByte32];
            }           

            // The final XOR with -1 inverts all 32 bits of the register.
            CRC32Reg ^= CCRCFehlerFlag;

            return CRC32Reg;
        }

        /// <summary>
        /// Berechnung CRC32 via Tabelle für das int -Array
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public int berechneCRC32ViaTable(int[] message)
        {
            // The same padding as for strings: the ints are copied to the front, and the remaining
            // entries keep 255.
            CRC32Reg = CCRCFehlerFlag;
            int[] AsciiArrayZeros = this.getFFFilledArrayForCRCCheck();

            for (int i = 0; i < message.Length; i++)
            {
                AsciiArrayZeros[i] = message[i];
            }

            for (int i = 0; i < AsciiArrayZeros.Length; i++)
            {
                charAsByte32 = (long)AsciiArrayZeros[i];

                TempAsByte32 = (CRC32Reg & GlobalHelpers.HexToDec("FF")) ^ charAsByte32;

                shiftedCRCRegValueBy8_32 = this.shifIntRightCustom(CRC32Reg, 8);

                CRC32Reg = shiftedCRCRegValueBy8_32 ^ crcTabellen.CRC32Table[TempAsByte32];
            }

            CRC32Reg ^= CCRCFehlerFlag;

            return CRC32Reg;
        }

        /// <summary>
        /// Berechnung des CRC32 via Tabelle für das INT-Array für den Progressbar
        /// </summary>
        /// <param name="worker"></param>
        /// <param name="RCSpeicherzellenAuslesen_PGB_Info"></param>
        /// <param name="e"></param>
        /// <param name="message"></param>
        /// <returns></returns>
        public int berechneCRC32ViaTable(ref BackgroundWorker worker, ref CustomTransferModelFürProgessbarInfos RCSpeicherzellenAuslesen_PGB_Info, System.ComponentModel.DoWorkEventArgs e, int[] message, String GerätInforText)
        {
            // Sets the progress texts before the long loop, because the worker passes this object
            // to ReportProgress.
            CRC32Reg = CCRCFehlerFlag;
            RCSpeicherzellenAuslesen_PGB_Info.BarText = "";
            RCSpeicherzellenAuslesen_PGB_Info.Überschrift = Informessages.VABUSCRCCheck;
            RCSpeicherzellenAuslesen_PGB_Info.TextZeile1 = Informessages.VABUSREADFPMErmittleCRC;
            RCSpeicherzellenAuslesen_PGB_Info.TextZeile2 = GerätInforText;

            int[] AsciiArrayZeros = getFFFilledArrayForCRCCheck();
            int i;            
            for (i = 0; i < message.Length; i++)
            {
                AsciiArrayZeros[i] = message[i];
            }

            double Schleifenzähler = AsciiArrayZeros.Length;

            for (int j = 0; j < AsciiArrayZeros.Length; j++)
            {
                charAsByte32 = (long)AsciiArrayZeros[j];

                TempAsByte32 = (CRC32Reg & GlobalHelpers.HexToDec("FF")) ^ charAsByte32;

                shiftedCRCRegValueBy8_32 = this.shifIntRightCustom(CRC32Reg, 8);

                CRC32Reg = shiftedCRCRegValueBy8_32 ^ crcTabellen.CRC32Table[TempAsByte32];

                // Progress is raised only when j is a multiple of the array length.
                if (j % Schleifenzähler == 0)
                {
                    RCSpeicherzellenAuslesen_PGB_Info.Progress += 1;
                    worker.ReportProgress(Convert.ToInt32(RCSpeicherzellenAuslesen_PGB_Info.Progress), RCSpeicherzellenAuslesen_PGB_Info);
                }
            }
            CRC32Reg ^= CCRCFehlerFlag;
            return CRC32Reg;
        }

        /// <summary>
        /// Berechnung des CRC32 via Tabelle für das TEXTBOX-Feld für den Progressbar
        /// </summary>
        /// <param name="worker"></param>
        /// <param name="RCSpeicherzellenAuslesen_PGB_Info"></param>
        /// <param name="e"></param>
        /// <param name="message"></param>
        /// <returns></returns>
        public int berechneCRC32ViaTable(ref BackgroundWorker worker, ref CustomTransferModelFürProgessbarInfos RCSpeicherzellenAuslesen_PGB_Info, System.ComponentModel.DoWorkEventArgs e, string message, String GerätInforText)
        {
            CRC32Reg = CCRCFehlerFlag;
            RCSpeicherzellenAuslesen_PGB_Info.BarText = "";
            RCSpeicherzellenAuslesen_PGB_Info.Überschrift = Informessages.VABUSCRCCheck;
            RCSpeicherzellenAuslesen_PGB_Info.TextZeile1 = Informessages.VABUSREADFPMErmittleCRC;
            RCSpeicherzellenAuslesen_PGB_Info.TextZeile2 = GerätInforText;

            int[] AsciiArrayZeros = getFFFilledArrayForCRCCheck();
            int i;
            for (i = 0; i < message.Length; i++)
            {
                AsciiArrayZeros[i] = GlobalHelpers.Mid(message, i, 1)[0];
            }

            double Schleifenzähler = AsciiArrayZeros.Length;

            for (int j = 0; j < AsciiArrayZeros.Length; j++)
            {
                charAsByte32 = (long)AsciiArrayZeros[j];

                TempAsByte32 = (CRC32Reg & GlobalHelpers.HexToDec("FF")) ^ charAsByte32;

                shiftedCRCRegValueBy8_32 = this.shifIntRightCustom(CRC32Reg, 8);

                CRC32Reg = shiftedCRCRegValueBy8_32 ^ crcTabellen.CRC32Table[TempAsByte32];

                if (j % Schleifenzähler == 0)
                {
                    RCSpeicherzellenAuslesen_PGB_Info.Progress += 1;
                    worker.ReportProgress(Convert.ToInt32(RCSpeicherzellenAuslesen_PGB_Info.Progress), RCSpeicherzellenAuslesen_PGB_Info);
                }
            }
            CRC32Reg ^= CCRCFehlerFlag;
            return CRC32Reg;
        }

		/// <summary>
		/// Gibt ein gefülltes FF - Array
		/// </summary>
		/// <returns></returns>
		public int[] getFFFilledArrayForCRCCheck()
		{
			// The fixed size decides how many values every CRC32 covers, whatever the input
			// length.
			int[] array_ = new int[1703936];

			for (int i = 0; i < array_.Length; i++)
			{
				array_[i] = 255;
			}

			return array_;
		}

        /// <summary>
        /// DEPRECEATED
        /// </summary>
        /// <param name="message"></param>
        public void berechneCRC16(String message)
        {
            
        }

        /// <summary>
        /// DEPRECEATED
        /// </summary>
        /// <param name="message"></param>
        public void berechneCRC32(String message)
        {
           
        }

        #region Bit Methods

        /// <summary>
		/// Verschiebt den 16Bit Binärwert um 8 bits by index, übernimmt 1 bit vom Vorwert laut Algorithmus
		/// </summary>
		/// <param name="x"></param>
		/// <returns></returns>
		private int shiftIntRight8Bits(int x)
		{
			// A right shift by 8 of the low 16 bits, where bit 15 becomes bit 7. For example,
			// 0x8123 gives (0x0123 / 256) ^ 0x80 = 0x81.
			int temporary = 0;

			temporary = ((x & 0x7fff) / 256);

			if ((x & 0x8000) != 0)
				temporary ^= 0x80;

			return temporary;
		}

		/// <summary>
		/// Verschiebt den Bin-Wert um singuliäre Anzahl von Bits
		/// </summary>
		/// <param name="x"></param>
		/// <param name="count"></param>
		/// <returns></returns>
		private int shifIntRightCustom(int x, int count)
		{
			bool back = false;

			// The int is widened to long, so for a negative x bit 31 stays set and this test sees
			// it.
			if ((x & 2147483648) == 2147483648) // get MSB
				back = true;

			// Clearing the sign bit before dividing makes this a logical shift. For example, -1
			// (0xFFFFFFFF) with count 8 gives 0x3FFFFFFF | 0x40000000 = 0x7FFFFFFF, and then / 128
			// = 0x00FFFFFF.
			x &= Int32.MaxValue;
			x /= 2; //right shift

			if (back) // set MSB again
				x |= 0x40000000;

			count -= 1;

			x = (int)(x / Math.Pow(2, count));

			int increment = GlobalHelpers.HexToDec("0000"+GlobalHelpers.DecToHex(x));

			return increment;
		}

        /// <summary>
        /// Rotiert Bits von Wert in linke Richtung um die angegebene Anzahl
        /// </summary>
        /// <param name="value">Wert der Rotiert werden soll</param>
        /// <param name="count">Anzahl der Rotationen</param>
        /// <returns>returniert rotierten Wert</returns>
        public uint RotateLeft(uint value, int count)
        {
            // C# masks the shift count to 5 bits, so a count of 0 or 32 returns the value
            // unchanged.
            return (value << count) | (value >> (32 - count));
        }

        /// <summary>
        /// Rotiert Bits von Wert in rechte Richtung um die angegebene Anzahl
        /// </summary>
        /// <param name="value">Wert der Rotiert werden soll</param>
        /// <param name="count">Anzahl der Rotationen</param>
        /// <returns>returniert rotierten Wert</returns>
        public uint RotateRight(uint value, int count)
        {
            return (value >> count) | (value << (32 - count));
        }

        /// <summary>
		/// Verschiebt den 16Bit Binärwert
		/// </summary>
		/// <param name="x"></param>
		/// <returns></returns>
		private uint shiftIntRight8Bits(uint x)
		{
			uint temporary = 0;

			temporary = ((x & 0x7fff) / 256);

			if ((x & 0x8000) != 0)
				temporary ^= 0x80;

			return temporary;
		}

        #endregion

    }
}
