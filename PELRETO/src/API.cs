using System;

namespace PELRETO
{
    /// <summary>
    /// String and number conversions used by the protocol and display code. Positions are
    /// 1-based as in VB's Mid, and hex text is upper case.
    /// </summary>
    public class API
    {
        /// <summary>
        /// One byte as a one-character string, e.g. 0x02 gives STX.
        /// </summary>
        public static string ConvByteToString(byte bValue)
        {
            return ((char)bValue).ToString();
        }

        /// <summary>
        /// Reads base-16 text. Text that is not hex gives 0, like TenKeyLibrary's ConvHexToInt.
        /// </summary>
        public static int ConvHexToInt(string szHexValue)
        {
            try
            {
                return Convert.ToInt32(szHexValue, 16);
            }
            catch
            {
                return 0;
            }
        }

        public static string Left(string szValue, int nLength)
        {
            if (szValue == null || nLength <= 0)
            {
                return string.Empty;
            }
            return szValue.Length <= nLength ? szValue : szValue.Substring(0, nLength);
        }

        public static string Right(string szValue, int nLength)
        {
            if (szValue == null || nLength <= 0)
            {
                return string.Empty;
            }
            return szValue.Length <= nLength ? szValue : szValue.Substring(szValue.Length - nLength, nLength);
        }

        /// <summary>
        /// The part from the 1-based position nStart, to the end or nLength characters long.
        /// </summary>
        public static string Mid(string szValue, int nStart, int nLength = int.MaxValue)
        {
            if (szValue == null || nStart < 1 || nStart > szValue.Length)
            {
                return string.Empty;
            }
            return Left(szValue.Substring(nStart - 1), nLength);
        }

        /// <summary>
        /// Hex text padded with zeros to at least nLength digits, e.g. 255 with 4 gives "00FF".
        /// </summary>
        public static string ToHex(uint nValue, int nLength)
        {
            return nValue.ToString("X").PadLeft(nLength, '0');
        }

        /// <summary>
        /// A 16-bit value as hex of nLength digits, negative values in two's complement.
        /// </summary>
        public static string ShortToHex(short sValue, int nLength)
        {
            return ToHex((ushort)sValue, nLength);
        }

        public static string ConvShortToHex(short sValue)
        {
            return ((ushort)sValue).ToString("X");
        }
    }
}
