/*
 * Maps Unicode characters to three-byte ANSEL sequences and back through two parallel lists that
 * are filled once from the AnselCharSet XML resource. Either lookup runs Initialize while the
 * lists are empty, and index k of one list pairs with index k of the other.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;

namespace ZenlaNia.Citavi.DataExchange
{
  internal static class AnselEncoding
  {
    #region Private Methods

    /// <summary>
    /// Splits the decimal UnicodeByte value into a low and a high byte by subtracting 256 per step:
    /// 321 leaves 65 with i = 1 and is stored as {65, 1}, the little-endian UTF-16 form.
    /// </summary>
    private static void Initialize()
    {
      var document = new XmlDocument();
      document.LoadXml(Properties.Resources.AnselCharSet);
      var unicodeInteger = 0;
      var i = 0;
      foreach (XmlElement element in document["AnselCharSet"])
      {
        var anselBytes = new byte[]
           {
              System.Convert.ToByte(element.Attributes["AnselByte1"].Value),
              System.Convert.ToByte(element.Attributes["AnselByte2"].Value),
              System.Convert.ToByte(element.Attributes["AnselByte3"].Value)
           };
        unicodeInteger = System.Convert.ToInt16(element.Attributes["UnicodeByte"].Value);
        for (; unicodeInteger > 255; unicodeInteger -= 256)
        {
          i++;
        }
        byte[] bytes;
        if (i > 0)
          bytes = new byte[] { System.Convert.ToByte(unicodeInteger), System.Convert.ToByte(i) };
        else
          bytes = new byte[] { System.Convert.ToByte(unicodeInteger), 0 };

        _anselBytes.Add(anselBytes);
        _unicodeString.Add(bytes);
        i = 0;
      }
    }
    #endregion

    #region Internal Methods
    /// <summary>
    /// Returns the ANSEL triple at the first index whose byte pair matches, or an empty array when
    /// none does.
    /// </summary>
    internal static byte[] GetBytes(char c)
    {
      if (!_unicodeString.Any())
        Initialize();

      int unicodeInteger = c;
      int i = 0;
      for (; unicodeInteger > 255; unicodeInteger -= 256)
      {
        i++;
      }
      int counter = 0;
      foreach (byte[] bytes in _unicodeString)
      {
        if (bytes[0] == (byte)unicodeInteger && bytes[1] == (byte)i)
          return _anselBytes[counter];
        counter++;
      }
      return new byte[0];
    }
    /// <summary>
    /// All three bytes must match, so shorter sequences are passed with trailing zero bytes.
    /// </summary>
    internal static string GetString(byte[] anselBytes)
    {
      if (!_unicodeString.Any())
        Initialize();

      int counter = 0;
      foreach (var anselByteArray in _anselBytes)
      {
        if (anselByteArray[0] == anselBytes[0] && anselByteArray[1] == anselBytes[1] && anselByteArray[2] == anselBytes[2])
          return Encoding.Unicode.GetString(_unicodeString[counter]);
        counter++;
        // Stops once an entry's first byte exceeds the query's, so the resource must list its
        // entries in ascending first-byte order.
        if (anselByteArray[0] > anselBytes[0])
          return null;
      }
      return null;
    }
    #endregion

    #region Private Fields
    static List<byte[]> _unicodeString = new List<byte[]>();
    static List<byte[]> _anselBytes = new List<byte[]>();
    #endregion
  }
}
