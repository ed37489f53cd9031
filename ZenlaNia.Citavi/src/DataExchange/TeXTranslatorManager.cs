using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace ZenlaNia.Citavi.DataExchange
{
    /// <summary>
    /// Runs the character translators (Latin, Polish, Greek, math, symbols) over a text, either
    /// from Unicode to LaTeX or back.
    /// </summary>
    public class TeXTranslatorManager
    {
        #region Fields

        private readonly List<TeXTranslator> _translators = new List<TeXTranslator>
        {
            new LatinTranslator(),
            new PolnishTranslator(),
            new GreekTranslator(),
            new MathTranslator(),
            new SymbolTranslator()
        };

        #endregion

        #region Methods

        public string Translate(string text, TranslationType translationType)
        {
            if (string.IsNullOrEmpty(text))
                return text;

            if (translationType == TranslationType.Unicode)
            {
                foreach (var translator in _translators)
                    translator.TranslateToUnicode(ref text);

                return text;
            }

            for (int index = 0; index < text.Length; index++)
            {
                // A backslash may start a command that is LaTeX already; such a command is
                // skipped, not translated a second time.
                if (text[index] == '\\' && IsLaTeXCommand(ref index, text))
                    continue;

                foreach (var translator in _translators)
                {
                    if (translator.CanTranslate(text[index]))
                    {
                        translator.TranslateToLaTeX(ref index, ref text);
                        break;
                    }
                }
            }

            return text;
        }

        private bool IsLaTeXCommand(ref int index, string text)
        {
            foreach (var translator in _translators)
            {
                var commandIndex = index;
                if (!translator.Validate(ref commandIndex, text) && commandIndex > index)
                {
                    index = commandIndex - 1;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// LaTeX writes a page range with "--" between the pages, so every dash that joins two
        /// pages (hyphen or any dash) becomes a double hyphen.
        /// </summary>
        public static string TranslatePageRangeToLaTeX(string pageRange)
        {
            if (string.IsNullOrEmpty(pageRange))
                return pageRange;

            return Regex.Replace(pageRange, @"(?<=\w)\s*[-‐‑‒–—−]+\s*(?=\w)", "--");
        }

        #endregion
    }
}
