/*
 * Base for the character translators. The constructor calls the subclass's Inititalize to fill
 * Dictionary1 (character to LaTeX) and, where needed, Dictionary2 (string replacements used to
 * read text back). The default methods use Dictionary1 alone to test, write and read back
 * characters. Validate finds a Dictionary1 value at a given position.
 */
using System;
using System.Collections.Generic;

namespace ZenlaNia.Citavi.DataExchange
{
    [Serializable]
    abstract class TeXTranslator
    {
        internal abstract void Inititalize();

        SortedList<char, string> _dic1 = new SortedList<char, string>();

        SortedList<string, string> _dic2 = new SortedList<string, string>();

        public TeXTranslator()
        {
            // The override runs before the subclass constructor body; the two lists already exist
            // because field initializers run first.
            Inititalize();
        }

        internal SortedList<char, string> Dictionary1
        {
            get { return _dic1; }
        }

        internal SortedList<string, string> Dictionary2
        {
            get { return _dic2; }
        }

        internal virtual bool CanTranslate(char c)
        {
           return Dictionary1.ContainsKey(c);
        }

        internal virtual void TranslateToUnicode(ref string text)
        {
            foreach (var ch in Dictionary1.Keys)
            {
                // Braced forms are handled first, so "{\'e}" yields "é" rather than "{é}".
                text = text.Replace("{" + Dictionary1[ch] + "}", ch.ToString());
                try
                {
                    string t = Dictionary1[ch];
                    // This matches the form with the last character braced: "\'e" becomes "\'{e}".
                    // An empty or null value throws here and the catch skips it.
                    t = t.Insert(t.Length - 1, "{");
                    t += "}";
                    text = text.Replace(t, ch.ToString());
                }
                catch { }
                if (!string.IsNullOrEmpty(Dictionary1[ch]))
                    text = text.Replace(Dictionary1[ch], ch.ToString());
            }
        }

        internal virtual void TranslateToLaTeX(ref int index, ref string text)
        {
            string latex = Dictionary1[text[index]];

            if (string.IsNullOrEmpty(latex))
                return;

           // Braces stop a command from merging with the next letter: 'é' in "é!" gives "{\'e}!",
           // and index moves to 4.
           if (latex.StartsWith("\\"))
              latex = "{" + latex + "}";

            int charsReplaced = index + 1;
            text = text.Remove(index, charsReplaced - index);
            text = text.Insert(index, latex);
            index = index + (latex.Length - 1);
        }

        /// <summary>
        /// Verifies if an algorithm led to a LaTeX command, some verification is necessary because of the reversable translation table.
        /// </summary>
        internal virtual bool Validate(ref int index, string text)
        {
            try
            {
                // Substrings of growing length are tried from index; with a SymbolTranslator at
                // "a\&b" and index 1, "\&" matches, index becomes 3 and false is returned. An
                // index past the end ends in the catch, and true is returned.
                for (int newindex = index; newindex <= text.Length; newindex++)
                {
                    string sub = text.Substring(index, newindex - index);
                    if (_dic1.Values.Contains(sub))
                    {
                        index = newindex;
                        return false;
                    }
                }
            }
            catch { }
            return true;
        }
    }
}
