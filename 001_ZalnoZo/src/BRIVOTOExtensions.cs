using System;
using System.Text;

namespace ZalnoZo
{
    public static class BRIVOTOExtensions
    {
        /// <summary>
        /// Converts the given integer value into a 3 byte array whereas the 
        /// most significant byte is the first element (at index #0).
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static Byte[] ToThreeByteArray(this Int32 value)
        {
            // BitConverter returns four bytes for an Int32 in host order; the reversal makes them
            // big-endian so index 0 holds the most significant byte.
            Byte[] values = BitConverter.GetBytes(value);
            if (BitConverter.IsLittleEndian)
            {
                Array.Reverse(values);
            }
            Byte[] results = new Byte[3];
            // don't rely on the index here because in latest version of .Net 
            // the BitConverter never returns less than 4 byte! 
            switch (values.Length)
            {
                // Drops the top byte, so values above 0xFFFFFF lose their high part: 0x01ABCDEF
                // gives AB CD EF.
                case 4:
                    results[0] = values[1];
                    results[1] = values[2];
                    results[2] = values[3];
                    break;
                case 3:
                    results[0] = values[0];
                    results[1] = values[1];
                    results[2] = values[2];
                    break;
                case 2:
                    results[0] = 0x00;
                    results[1] = values[1];
                    results[2] = values[2];
                    break;
                case 1:
                    results[0] = 0x00;
                    results[1] = 0x00;
                    results[2] = values[1];
                    break;
                case 0:
                    results[0] = 0x00;
                    results[1] = 0x00;
                    results[2] = 0x00;
                    break;
                default:
                    results[0] = values[values.Length - 3];
                    results[1] = values[values.Length - 2];
                    results[2] = values[values.Length - 1];
                    break;
            }
            return results;
        }

        /// <summary>
        /// Converts the given integer value into the hex string representation 
        /// like it is used in the app level of the Tallavel Dimension language.
        /// 
        /// ATTENTION: Either this creatively named method or |ToThreeByteArray| can 
        /// be used for conversion!
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string ToHexString(this Int32 value)
        {
            byte[] bytes = ToThreeByteArray(value);
            return ToHexString(bytes);
        }

        /// <summary>
        /// Converts the Bytes into the Hex representation as is use in the TA-D Framework 
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string ToHexString(this Byte[] value)
        {
            StringBuilder sb = new StringBuilder();
            foreach (Byte b in value)
            {
                // Each byte gives exactly two uppercase digits, so leading zeros are kept.
                sb.Append(String.Format("{0:X02}", b));
            }
            return sb.ToString();
        }

        /// <summary>
        /// convert strings of the form ""000020218"" as Dimension notation to integer 
        /// whereas the number of leading zeros is stored as a multiple of 100000000.
        /// </summary>
        public static int GetIntCallNumber(this string number)
        {
            // no valid phone number - assuming it is a send action taht does not contain any recipients
            if (String.IsNullOrEmpty(number) || number.Length > 8)
            {
                return -1;
            }

            int LeadingZeros = 0;
            for (int i = 0; i < number.Length; i++)
            {
                if (number[i] != '0')
                {
                    break;
                }
                // All zeros count too: "000" gives 0 + 3 * 100000000 = 300000000.
                LeadingZeros++;
            }

            int intValue = -1;
            if (Int32.TryParse(number, out intValue))
            {
                // should be smaller than 99999999, otherwise something is wrongly coded
                if (intValue > 99999999)
                {
                    intValue = -1;
                }
                else
                {
                    intValue += LeadingZeros * 100000000;
                }
            }
            return intValue;
        }

        /// <summary>
        /// Reverses GetIntCallNumber: 200000123 gives 2 leading zeros and "123", so "00123".
        /// Negative input is not covered.
        /// </summary>
        public static string GetStringCallNumber(this Int32 number)
        {
            // first places count the leading zeros
            int LeadingZeros = number / 100000000;
            // the rest is the phone number
            string ZielString = (number % 100000000).ToString();
            // pad with zeros
            ZielString = ZielString.PadLeft(LeadingZeros + ZielString.Length, '0');
            // return new phone number
            return ZielString;
        }
    }
}
