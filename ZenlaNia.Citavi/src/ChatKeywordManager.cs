/*
 * Checks chat input against a fixed list that holds only the "ref" keyword. It raises the static
 * KeywordFound event, with a null sender, once for each keyword that matches.
 */
using System;
using System.Collections.Generic;

namespace ZenlaNia.Citavi
{
  public static class ChatKeywordManager
  {
    public const string ReferenceKeyword = "ref";

    static IEnumerable<ChatKeyword> _keywords = new ChatKeyword[]
    {
      new ChatKeyword(ReferenceKeyword)
    };

    public static void HandleInput(string input)
    {
      foreach (var keyword in _keywords)
      {
        if (keyword.HasMatch(input))
          OnKeywordFound(keyword);
      }
    }

    public static event EventHandler<ChatKeywordEventArgs> KeywordFound;

    public static void OnKeywordFound(ChatKeyword keyword)
    {
      KeywordFound?.Invoke(null, new ChatKeywordEventArgs(keyword));
    }
  }
}
