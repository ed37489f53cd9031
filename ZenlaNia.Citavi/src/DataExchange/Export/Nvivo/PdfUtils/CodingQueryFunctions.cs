/*
 * Decides whether a single character counts as part of a word. Letters, digits, combining marks,
 * letter numbers, the apostrophe variants and '#' and '@' count. OtherLetter characters count only
 * when they fall outside the ranges that IsSingleCharacterWord lists, so those characters stop a
 * word from extending through them.
 */
using System.Globalization;

namespace ZenlaNia.Citavi.DataExchange.Export.Nvivo.PdfUtils
{
    public class CodingQueryFunctions
  {
    public static bool IsCountingCharacter(char aChar, UnicodeCategory aCodeCat)
    {
      // The apostrophe and symbol checks come before the category checks that would reject those
      // characters, so "don't" and "#tag" stay one word each.
      return aCodeCat == UnicodeCategory.LowercaseLetter
          || aCodeCat == UnicodeCategory.UppercaseLetter
          || aCodeCat == UnicodeCategory.DecimalDigitNumber
          || aCodeCat == UnicodeCategory.NonSpacingMark
          || aCodeCat == UnicodeCategory.ModifierLetter
          || aCodeCat == UnicodeCategory.LetterNumber
          || aCodeCat == UnicodeCategory.SpacingCombiningMark
          || CodingQueryFunctions.IsApostrophe(aChar)
          || CodingQueryFunctions.IsValidSymbol(aChar)
          || (aCodeCat == UnicodeCategory.OtherLetter && !CodingQueryFunctions.IsSingleCharacterWord(aChar));
    }

    public static bool IsApostrophe(char aChar)
    {
      switch (aChar)
      {
        case '\'':
        case '\u2019':
        case '\u02BC':
        case '\u02BB':
        case '\u02EE':
        case '\u055A':
        case '\uA78B':
        case '\uA78C':
          return true;
        default:
          return false;
      }
    }

    /// <summary>
    /// Only '#' and '@' return true; every other character falls through to the comparison with '@'
    /// and returns false.
    /// </summary>
    public static bool IsValidSymbol(char aChar)
    {
      if (aChar != '#')
        return aChar == '@';
      return true;
    }

    /// <summary>For the given character, returns true if and only if it can be considered to constitute a single-character word.</summary>
    public static bool IsSingleCharacterWord(char aChar)
    {
      // The eight bounds are inclusive. Since a char is a single UTF-16 unit, only characters in
      // the Basic Multilingual Plane can match.
      return (aChar >= '\u3040' && aChar <= '\u309F')
          || (aChar >= '\u30A0' && aChar <= '\u30FF')
          || (aChar >= '\u3100' && aChar <= '\u312F')
          || (aChar >= '\u31A0' && aChar <= '\u31BF')
          || (aChar >= '\u31F0' && aChar <= '\u31FF')
          || (aChar >= '\u3400' && aChar <= '\u4DBF')
          || (aChar >= '\u4E00' && aChar <= '\u9FAF')
          || (aChar >= '\uF900' && aChar <= '\uFAFF');
    }
  }
}
