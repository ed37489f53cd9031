/*
 * Finds chat keywords written as a colon plus the word, such as ":ref", ignoring case, and can
 * replace them; ChatKeywordEventArgs carries a found keyword and an optional replacement text to
 * handlers.
 */
using System;

namespace ZenlaNia.Citavi
{
  public class ChatKeyword
  {
    /// <summary>
    /// {0} receives the keyword, and \b on both sides makes it a whole word: ":ref" in "see :ref
    /// here" matches, but ":refs" does not.
    /// </summary>
    const string regex = @"[:]\b{0}\b";

    public string Keyword { get; private set; }

    internal ChatKeyword(string keyword)
    {
      this.Keyword = keyword;
    }

    internal bool HasMatch(string text)
    {
      return System.Text.RegularExpressions.Regex.IsMatch(text.ToLower(), System.StringUtility.FormatString(regex, this.Keyword.ToLower()));
    }

    internal bool FindNext(string text, out int index)
    {
      var match = System.Text.RegularExpressions.Regex.Match(text.ToLower(), System.StringUtility.FormatString(regex, this.Keyword.ToLower()));
      index = match.Index;
      return match.Success;
    }

    public string Replace(string text, string replacement, out int lastIndex)
    {
      lastIndex = 0;

      while (FindNext(text, out int index))
      {
        // Removes the colon and the keyword together (length + 1). Example: "a :ref b" with "X"
        // yields "a X b" and lastIndex 3; when nothing matches, lastIndex stays 0.
        text = text.Remove(index, this.Keyword.Length + 1);
        text = text.Insert(index, replacement);
        lastIndex = index + replacement.Length;
      }

      return text;
    }
  }

  public class ChatKeywordEventArgs : EventArgs
  {
    public ChatKeyword Keyword { get; private set; }
    public string ReplaceWith { get; set; }

    public ChatKeywordEventArgs(ChatKeyword keyword)
    {
      this.Keyword = keyword;
    }
  }
}
