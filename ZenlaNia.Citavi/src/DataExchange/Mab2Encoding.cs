/*
 * Converts between single characters and three-byte MAB2 codes using a table loaded from an
 * embedded XML resource on first use. Initialize fills two parallel lists, three-byte codes and
 * code points split into low and high byte; GetBytes and GetString search one list linearly and
 * return the entry at the same index of the other. An unmapped character yields an empty array and
 * an unmapped code yields null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;

namespace ZenlaNia.Citavi.DataExchange
{
    [Serializable]
    static class Mab2Encoding
    {
        #region Fields

        /// <summary>
        /// Parallel to _mab2Bytes: entry i of both lists comes from the same XML element, stored as
        /// [low byte, high byte], the little-endian order that Encoding.Unicode reads.
        /// </summary>
        static List<byte[]> _unicodeString = new List<byte[]>();
        static List<byte[]> _mab2Bytes = new List<byte[]>();

        #endregion Fields

        #region Internal Methods

        internal static byte[] GetBytes(char c)
        {
            if (!_unicodeString.Any())
                Initialize();


            int value = c;
            int msb = 0;

            // Splits the code point into low and high byte; for U+0142, value ends as 0x42 and msb
            // as 1.
            while (value > 0xFF)
            {
                msb ++;
                value -= 0x100;
            }

            int index = 0;

            foreach (var unicodeString in _unicodeString)
            {
                if (unicodeString[0] == value && unicodeString[1] == msb)
                    return _mab2Bytes[index];
                index ++;
            }

            // An empty array means the character has no entry in the table.
            return new byte[] { };
        }

        internal static string GetString(byte[] mab2Bytes)
        {
            if (!_unicodeString.Any())
                Initialize();

            int index = 0;
            foreach (var bytes in _mab2Bytes)
            {
                // Only the first three bytes are compared, so the input needs at least three
                // bytes.
                if (bytes[0] == mab2Bytes[0] && bytes[1] == mab2Bytes[1] && bytes[2] == mab2Bytes[2])
                    return Encoding.Unicode.GetString(_unicodeString[index]);
                index ++;
            }

            return null;
        }

        static void Initialize()
        {
            var xmlDocument = new XmlDocument();
            xmlDocument.LoadXml(Properties.Resources.Mab2CharSet);

            byte[] mab2Bytes;
            byte[] unicodeString;
            int unicodeB;
            int msb = 0;

            foreach (XmlElement xmlElement in xmlDocument["MAB2CharSet"])
            {
                mab2Bytes = new byte[] {
                    Convert.ToByte(xmlElement.Attributes["MAB2Byte1"].Value),
                    Convert.ToByte(xmlElement.Attributes["MAB2Byte2"].Value),
                    Convert.ToByte(xmlElement.Attributes["MAB2Byte3"].Value) };

                // Convert.ToInt16 limits table values to 32767.
                unicodeB = Convert.ToInt16(xmlElement.Attributes["UnicodeByte"].Value);
                while (unicodeB > 255)
                {
                    msb ++;
                    unicodeB -= 256;
                }

                if (msb > 0)
                    unicodeString = new byte[] { Convert.ToByte(unicodeB), Convert.ToByte(msb) };
                else
                    unicodeString = new byte[] { Convert.ToByte(unicodeB), 0 };

                _mab2Bytes.Add(mab2Bytes);
                _unicodeString.Add(unicodeString);
                // msb is reset so the next element starts its split from zero.
                msb = 0;
            }
        }

        #endregion Internal Methods
    }
}
