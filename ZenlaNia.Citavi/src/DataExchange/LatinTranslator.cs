/*
 * Supplies the Latin accent table, mapping each accented or special Latin character to a LaTeX
 * accent command such as \'e or \v{C}. Only Dictionary1 is filled, so both directions run through
 * the base TeXTranslator methods. TranslateToLaTeX wraps these backslash values in braces.
 * TranslateToUnicode turns the braced, inner-braced and bare forms back into the character.
 */
using ZenlaNia.Citavi;

namespace ZenlaNia.Citavi.DataExchange
{
    class LatinTranslator : TeXTranslator
    {
        internal LatinTranslator() : base() { }

        /// <summary>
        /// There is no Count guard here, so a second call would throw ArgumentException from
        /// SortedList.Add on the first repeated key; the base constructor makes the single call.
        /// </summary>
        internal override void Inititalize()
        {
            // Caron forms put the letter in braces; on output 'Č' becomes "{\v{C}}", and the base
            // TranslateToUnicode reads that text back through its "{value}" replacement.
            Dictionary1.Add('Č', @"\v{C}");
            Dictionary1.Add('Ď', @"\v{D}");
            Dictionary1.Add('Ě', @"\v{E}");
            Dictionary1.Add('Ľ', @"\v{L}");
            Dictionary1.Add('Ň', @"\v{N}");
            Dictionary1.Add('Ř', @"\v{R}");
            Dictionary1.Add('Š', @"\v{S}");
            Dictionary1.Add('Ť', @"\v{T}");
            Dictionary1.Add('Ž', @"\v{Z}");
            Dictionary1.Add('č', @"\v{c}");
            Dictionary1.Add('ě', @"\v{e}");
            Dictionary1.Add('ď', @"\v{d}");
            Dictionary1.Add('ľ', @"\v{l}");
            Dictionary1.Add('ň', @"\v{n}");
            Dictionary1.Add('ř', @"\v{r}");
            Dictionary1.Add('š', @"\v{s}");
            Dictionary1.Add('ž', @"\v{z}");
            // Single-symbol accents carry no braces; the base TranslateToUnicode also accepts the
            // form with the letter braced, so both "\`{A}" and "\`A" return 'À'.
            Dictionary1.Add('À', @"\`A");
            Dictionary1.Add('Á', @"\'A");
            Dictionary1.Add('Â', @"\^A");
            Dictionary1.Add('Ã', @"\~A");
            // In a verbatim string "" is one quote, so the value is backslash, quote, letter.
            Dictionary1.Add('Ä', @"\""A");
            Dictionary1.Add('Ç', @"\c{C}");
            Dictionary1.Add('È', @"\`E");
            Dictionary1.Add('É', @"\'E");
            Dictionary1.Add('Ê', @"\^E");
            Dictionary1.Add('Ė', @"\.{E}");
            Dictionary1.Add('Ë', @"\""E");
            Dictionary1.Add('Ì', @"\`I");
            Dictionary1.Add('Í', @"\'I");
            Dictionary1.Add('Î', @"\^I");
            Dictionary1.Add('Ï', @"\""I");
            Dictionary1.Add('Ñ', @"\~N");
            Dictionary1.Add('Ò', @"\`O");
            Dictionary1.Add('Ó', @"\'O");
            Dictionary1.Add('Ô', @"\^O");
            Dictionary1.Add('Õ', @"\~O");
            Dictionary1.Add('Ö', @"\""O");
            Dictionary1.Add('Ù', @"\`U");
            Dictionary1.Add('Ú', @"\'U");
            Dictionary1.Add('Û', @"\^U");
            Dictionary1.Add('Ü', @"\""U");
            Dictionary1.Add('Ý', @"\'Y");
            Dictionary1.Add('à', @"\`a");
            Dictionary1.Add('á', @"\'a");
            Dictionary1.Add('â', @"\^a");
            Dictionary1.Add('ã', @"\~a");
            Dictionary1.Add('ä', @"\""a");
            Dictionary1.Add('ç', @"\c{c}");
            Dictionary1.Add('è', @"\`e");
            Dictionary1.Add('é', @"\'e");
            Dictionary1.Add('ê', @"\^e");
            Dictionary1.Add('ë', @"\""e");
            Dictionary1.Add('ė', @"\.{e}");
            Dictionary1.Add('ì', @"\`i");
            Dictionary1.Add('í', @"\'i");
            Dictionary1.Add('î', @"\^i");
            Dictionary1.Add('ï', @"\""i");
            Dictionary1.Add('ñ', @"\~n");
            Dictionary1.Add('ò', @"\`o");
            Dictionary1.Add('ó', @"\'o");
            Dictionary1.Add('ô', @"\^o");
            Dictionary1.Add('õ', @"\~o");
            Dictionary1.Add('ö', @"\""o");
            Dictionary1.Add('ń', @"\'n");
            Dictionary1.Add('Ń', @"\'N");
            Dictionary1.Add('Ć', @"\'C");
            Dictionary1.Add('ć', @"\'c");
            Dictionary1.Add('ĉ', @"\^c");
            Dictionary1.Add('Ĉ', @"\^C");
            Dictionary1.Add('ù', @"\`u");
            Dictionary1.Add('ú', @"\'u");
            Dictionary1.Add('û', @"\^u");
            Dictionary1.Add('ü', @"\""u");
            Dictionary1.Add('ý', @"\'y");
            Dictionary1.Add('ů', @"\r{u}");
            // Letters that are whole commands, like \aa, take no argument; on output they are
            // wrapped as "{\aa}", which keeps the command apart from a letter that follows.
            Dictionary1.Add('å', @"\aa");
            Dictionary1.Add('Å', @"\AA");
            Dictionary1.Add('đ', @"\dj");
            Dictionary1.Add('Đ', @"\DJ");
            Dictionary1.Add('ð', @"\dh");
            Dictionary1.Add('þ', @"\th");
            Dictionary1.Add('Þ', @"\TH");
        }
    }
}
