/*
 * Converts text between Unicode and other representations: ANSEL and MAB2 byte sequences carried
 * one byte per character, ANSEL and MAB2 hex escapes, HTML decimal references, {u…} hex escapes
 * and TeX. ANSEL and MAB2 decoding share one routine, and each public entry point wraps it so that
 * any exception logs a warning and returns the input unchanged. TeX work goes to a TeXEncoding
 * that is created on first use and kept for the instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ApplicationInsights = ZenlaNia.ApplicationInsights;

namespace ZenlaNia.Citavi.DataExchange
{
  class CharSetConverter
  {
    /// <summary>
    /// Created lazily by either TeX method and then reused for both directions.
    /// </summary>
    TeXEncoding _teXEncoding;

    public CharSetConverter()
    {
    }

    public string ConvertFromAnselString(string encodingText)
    {
      try
      {
        return ConvertFromAnselOrMab2(encodingText, true);
      }
      catch (Exception ex)
      {
        ApplicationInsights.Telemetry.TrackException(ex, ApplicationInsights.SeverityLevel.Warning);
        return encodingText;
      }
    }
    public string ConvertFromMab2String(string encodingText)
    {
      try
      {
        return ConvertFromAnselOrMab2(encodingText, false);
      }
      catch (Exception ex)
      {
        ApplicationInsights.Telemetry.TrackException(ex, ApplicationInsights.SeverityLevel.Warning);
        return encodingText;
      }
    }

    internal string ConvertFromTeXString(string teXString)
    {
      if (_teXEncoding == null)
        _teXEncoding = new TeXEncoding();
      return _teXEncoding.GetUnicodeString(teXString);
    }

    /// <summary>
    /// Walks the UTF-16LE bytes of the original text two at a time, so only even indices do work,
    /// while charPosition tracks the same spot in encodingText as that string shrinks. For each low
    /// byte above 160 it tries a three-character lookup, then a two-character one, then a
    /// one-character one, each built from the low bytes of this character and the ones after it, so
    /// the longest table match wins. A matched run is replaced by the single decoded character.
    /// </summary>
    private string ConvertFromAnselOrMab2(string encodingText, bool isAnsel)
    {
      var bytes = Encoding.Unicode.GetBytes(encodingText);
      var unicodeBytes = new byte[3];
      var charPosition = 0;
      for (int i = 0; i < bytes.Length; i++)
      {
        if (i % 2 == 0)
        {

          // A non-zero high byte means a character above 255. It is deleted, and the decrement
          // cancels the increment below so that charPosition stays on the next character.
          if (bytes[i + 1] != 0) //there are no unicode characters with high order byte
          {
            encodingText = encodingText.Remove(charPosition, 1);
            charPosition -= 1;
          }
          else if (bytes[i] > 160) //characters above this are always two- oder three-place
          {
            var replaced = false;

            // i + 4 < length means at least two more characters follow. On a hit, i += 4 plus the
            // loop's i++ moves to the even index after the third character, e.g. from 0 to 6.
            if (i + 4 < bytes.Length)// there is a three-place character
            {
              unicodeBytes.SetValue(bytes[i], 0);
              unicodeBytes.SetValue(bytes[i + 2], 1);
              unicodeBytes.SetValue(bytes[i + 4], 2);
              if (isAnsel)
              {
                if (AnselEncoding.GetString(unicodeBytes) != null)
                {
                  encodingText = encodingText.Remove(charPosition, 3);
                  encodingText = encodingText.Insert(charPosition, AnselEncoding.GetString(unicodeBytes));
                  i += 4;
                  replaced = true;
                }
              }
              else
              {
                if (Mab2Encoding.GetString(unicodeBytes) != null)
                {
                  encodingText = encodingText.Remove(charPosition, 3);
                  encodingText = encodingText.Insert(charPosition, Mab2Encoding.GetString(unicodeBytes));
                  i += 4;
                  replaced = true;
                }
              }
            }
            // Tried when the triple failed or when fewer than two characters follow. The third
            // slot is cleared to 0 so the three-byte comparison can match a two-byte entry.
            if (!replaced && i + 2 < bytes.Length)
            {// there is a two-place character
              unicodeBytes.SetValue(bytes[i], 0);
              unicodeBytes.SetValue(bytes[i + 2], 1);
              unicodeBytes.SetValue(null, 2);
              if (isAnsel)
              {
                if (AnselEncoding.GetString(unicodeBytes) != null)
                {
                  encodingText = encodingText.Remove(charPosition, 2);
                  encodingText = encodingText.Insert(charPosition, AnselEncoding.GetString(unicodeBytes));
                  i += 2;
                  replaced = true;
                }
              }
              else
              {
                if (Mab2Encoding.GetString(unicodeBytes) != null)
                {
                  encodingText = encodingText.Remove(charPosition, 2);
                  encodingText = encodingText.Insert(charPosition, Mab2Encoding.GetString(unicodeBytes));
                  i += 2;
                  replaced = true;
                }
              }
            }
            // If even the single byte has no entry, the character is left as it is.
            if (!replaced) //There is a one-place character
            {
              unicodeBytes.SetValue(bytes[i], 0);
              unicodeBytes.SetValue(null, 1);
              unicodeBytes.SetValue(null, 2);
              if (isAnsel)
              {
                if (AnselEncoding.GetString(unicodeBytes) != null)
                {
                  encodingText = encodingText.Remove(charPosition, 1);
                  encodingText = encodingText.Insert(charPosition, AnselEncoding.GetString(unicodeBytes));
                }
              }
              else
              {
                if (Mab2Encoding.GetString(unicodeBytes) != null)
                {
                  encodingText = encodingText.Remove(charPosition, 1);
                  encodingText = encodingText.Insert(charPosition, Mab2Encoding.GetString(unicodeBytes));
                }
              }
            }
          }
          // Every kept or replaced character occupies one position in encodingText, so the cursor
          // moves by one.
          charPosition++;
        }
      }
      return encodingText;
    }

    /// <summary>
    /// Characters up to 127 are copied. Each other character is written as one \xhh escape per byte
    /// of its ANSEL entry, using lowercase digits from kDigits: byte 0xE9 gives hi 14 and lo 9, so
    /// "\xe9". A character with no entry is copied unchanged.
    /// </summary>
    internal static string ConvertToAnselHexString(string s)
    {
      var stringBuilder = new StringBuilder();
      foreach (char c in s.ToCharArray())
      {
        if (c > 127)
        {
          var bytes = AnselEncoding.GetBytes(c);
          for (int i = 0; i < bytes.Length; i++)
          {
            int b = (bytes[i] + 256) % 256;
            int hi = b >> 4;
            int lo = b & 0xF;
            stringBuilder.Append(string.Format(@"\x{0}{1}", kDigits[hi], kDigits[lo]));
          }
          if (bytes.Length == 0)
            stringBuilder.Append(c);
        }
        else
        {
          stringBuilder.Append(c);
        }
      }
      return stringBuilder.ToString();
    }

    /// <summary>
    /// Same escaping as ConvertToAnselHexString, with the bytes taken from Mab2Encoding.
    /// </summary>
    internal static string ConvertToMab2HexString(string s)
    {
      var stringBuilder = new StringBuilder();
      foreach (char c in s.ToCharArray())
      {
        if (c > 127)
        {
          var bytes = Mab2Encoding.GetBytes(c);
          for (int i = 0; i < bytes.Length; i++)
          {
            int b = (bytes[i] + 256) % 256;
            int hi = b >> 4;
            int lo = b & 0xF;
            stringBuilder.Append(string.Format(@"\x{0}{1}", kDigits[hi], kDigits[lo]));
          }
          if (bytes.Length == 0)
            stringBuilder.Append(c);
        }
        else
        {
          stringBuilder.Append(c);
        }
      }
      return stringBuilder.ToString();
    }

    internal static string ConvertToHTMLString(string text)
    {
      var retVal = new StringBuilder();
      var textArray = text.ToCharArray();

      for (int i = 0; i < text.Length; i++)
      {
        if (textArray[i] > 127)
        {
          // Writes a decimal character reference, e.g. 'é' (233) becomes "&#233;". A surrogate
          // pair is written as two separate references.
          retVal.AppendFormat("&#{0};", ((int)textArray[i]).ToString());
        }
        else
        {
          retVal.Append(textArray[i]);
        }
      }
      return retVal.ToString();
    }

    /// <summary>
    /// Each character above 127 becomes its code in uppercase hex without padding, e.g. 'é' (233)
    /// gives "{uE9}"; ASCII characters are copied.
    /// </summary>
    internal static string ConvertUnicodeToHexString(string s)
    {
      var stringBuilder = new StringBuilder();
      foreach (char c in s.ToCharArray())
      {
        if (c > 127)
        {
          stringBuilder.Append("{u" + ((int)c).ToString("X") + "}");
        }
        else
        {
          stringBuilder.Append(c);
        }
      }
      return stringBuilder.ToString();
    }

    internal string ConvertToTeXString(string unicodeString)
    {
      if (_teXEncoding == null)
        _teXEncoding = new TeXEncoding();

      return _teXEncoding.GetTeXString(unicodeString);
    }

    static readonly char[] kDigits = new char[] { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9', 'a', 'b', 'c', 'd', 'e', 'f' };
  }
}
