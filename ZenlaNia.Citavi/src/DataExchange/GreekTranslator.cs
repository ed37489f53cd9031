/*
 * Converts Greek letters between Unicode and a LaTeX \textgreek{...} transliteration. Inititalize
 * fills Dictionary1 with a table from Greek character to ASCII spelling. It then builds
 * Dictionary2 as the inverse of that table, plus $\...$ math command spellings. TranslateToLaTeX
 * uses Dictionary1 to wrap a whole run of consecutive Greek characters in one \textgreek group,
 * and TranslateToUnicode uses Dictionary2 to turn each such group back into Greek. Both tables are
 * filled once, from the base constructor, and both directions share them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace ZenlaNia.Citavi.DataExchange
{
    class GreekTranslator : TeXTranslator
    {
        public GreekTranslator()
            : base() { }

        internal override void Inititalize()
        {
            // The base constructor already makes the first call, so any later call returns here;
            // without the guard SortedList.Add would throw ArgumentException on the first key
            // already present.
            if (Dictionary1.Count > 0)
                return;

            Dictionary1.Add('Α', @"A");
            Dictionary1.Add('Β', @"B");
            Dictionary1.Add('Γ', @"G");
            Dictionary1.Add('Δ', @"D");
            Dictionary1.Add('Ε', @"E");
            Dictionary1.Add('Ζ', @"Z");
            Dictionary1.Add('Η', @"H");
            Dictionary1.Add('Θ', @"J");
            Dictionary1.Add('Ι', @"I");
            Dictionary1.Add('Κ', @"K");
            Dictionary1.Add('Λ', @"L");
            Dictionary1.Add('Μ', @"M");
            Dictionary1.Add('Ν', @"N");
            Dictionary1.Add('Ξ', @"X");
            Dictionary1.Add('Ο', @"O");
            Dictionary1.Add('Π', @"P");
            Dictionary1.Add('Ρ', @"R");
            Dictionary1.Add('Σ', @"S");
            Dictionary1.Add('Τ', @"T");
            Dictionary1.Add('ϒ', @"U");
            Dictionary1.Add('Φ', @"F");
            Dictionary1.Add('Χ', @"Q");
            Dictionary1.Add('Ψ', @"Y");
            Dictionary1.Add('Ω', @"W");
            Dictionary1.Add('α', @"a");
            Dictionary1.Add('β', @"b");
            Dictionary1.Add('ε', @"e");
            Dictionary1.Add('γ', @"g");
            Dictionary1.Add('δ', @"d");
            Dictionary1.Add('ζ', @"z");
            Dictionary1.Add('η', @"h");
            Dictionary1.Add('θ', @"j");
            Dictionary1.Add('ι', @"i");
            Dictionary1.Add('κ', @"k");
            Dictionary1.Add('λ', @"l");
            Dictionary1.Add('μ', @"m");
            Dictionary1.Add('ν', @"n");
            Dictionary1.Add('ξ', @"x");
            Dictionary1.Add('ο', @"o");
            Dictionary1.Add('π', @"p");
            Dictionary1.Add('φ', @"f");
            Dictionary1.Add('ρ', @"r");
            // Final sigma and σ share the value "s", so an "s" read back from a \textgreek group
            // always becomes σ.
            Dictionary1.Add('ς', @"s");
            Dictionary1.Add('σ', @"s");
            Dictionary1.Add('τ', @"t");
            Dictionary1.Add('υ', @"u");
            Dictionary1.Add('χ', @"q");
            Dictionary1.Add('ψ', @"y");
            Dictionary1.Add('ω', @"w");
            Dictionary1.Add('ά', @"'a");
            Dictionary1.Add('ώ', @"'w");
            Dictionary1.Add('ό', @"'o");
            Dictionary1.Add('έ', @"'e");
            Dictionary1.Add('ί', @"'i");
            Dictionary1.Add('ύ', @"'u");
            Dictionary1.Add('ή', @"'h");
            Dictionary1.Add('Ά', @"'A");
            Dictionary1.Add('Έ', @"'E");
            Dictionary1.Add('Ή', @"'J");
            Dictionary1.Add('Ί', @"'I");
            Dictionary1.Add('Ό', @"'O");
            Dictionary1.Add('Ύ', @"'U");
            Dictionary1.Add('Ώ', @"'W");
            Dictionary1.Add('Ὰ', @"`A");
            Dictionary1.Add('Ὲ', @"`E");
            Dictionary1.Add('Ὴ', @"`J");
            Dictionary1.Add('Ὶ', @"`I");
            Dictionary1.Add('Ὸ', @"`O");
            Dictionary1.Add('Ὺ', @"`U");
            Dictionary1.Add('Ὼ', @"`W");
            Dictionary1.Add('ὰ', @"`a");
            Dictionary1.Add('ὼ', @"`w");
            Dictionary1.Add('ὸ', @"`o");
            Dictionary1.Add('ὲ', @"`e");
            Dictionary1.Add('ὶ', @"`i");
            Dictionary1.Add('ὺ', @"`u");
            Dictionary1.Add('ὴ', @"`h");
            Dictionary1.Add('Ᾰ', @"\u{A}");
            Dictionary1.Add('Ῐ', @"\u{I}");
            Dictionary1.Add('Ῠ', @"\u{U}");
            Dictionary1.Add('ᾰ', @"\u{a}");
            Dictionary1.Add('ῐ', @"\u{i}");
            Dictionary1.Add('ῠ', @"\u{u}");
            Dictionary1.Add('Ᾱ', @"\={A}");
            Dictionary1.Add('Ῑ', @"\={I}");
            Dictionary1.Add('Ῡ', @"\={U}");
            Dictionary1.Add('ᾱ', @"\={a}");
            Dictionary1.Add('ῑ', @"\={i}");
            Dictionary1.Add('ῡ', @"\={u}");
            Dictionary1.Add('ᾼ', @"\c{A}");
            Dictionary1.Add('ῌ', @"\c{H}");
            Dictionary1.Add('ῼ', @"\c{W}");
            Dictionary1.Add('ᾳ', @"\c{a}");
            Dictionary1.Add('ῃ', @"\c{h}");
            Dictionary1.Add('ῳ', @"\c{w}");
            Dictionary1.Add('ϊ', @"""i");
            Dictionary1.Add('ϋ', @"""u");
            Dictionary1.Add('Ϊ', @"""I");
            Dictionary1.Add('Ϋ', @"""U");

            #region Create Inverted Diectionary2

            // ς is skipped because its value "s" equals the value of σ, and adding it would give
            // Dictionary2 a duplicate key that makes Add throw; all other values in Dictionary1
            // are distinct.
            foreach (var key in Dictionary1.Keys)
                if (key != 'ς')
                    Dictionary2.Add(Dictionary1[key], key.ToString());

            // Math-mode spellings map to Greek characters too, so $\alpha$ inside a \textgreek
            // group is also converted; these keys all start with $, so none of them collides with
            // a transliteration key.
            Dictionary2.Add(@"$\Alpha$", "Α");
            Dictionary2.Add(@"$\Beta$", "Β");
            Dictionary2.Add(@"$\Gamma$", "Γ");
            Dictionary2.Add(@"$\Delta$", "Δ");
            Dictionary2.Add(@"$\Epsilon$", "Ε");
            Dictionary2.Add(@"$\Zeta$", "Ζ");
            Dictionary2.Add(@"$\Eta$", "Η");
            Dictionary2.Add(@"$\Theta$", "Θ");
            Dictionary2.Add(@"$\Iota$", "Ι");
            Dictionary2.Add(@"$\Kappa$", "Κ");
            Dictionary2.Add(@"$\Lambda$", "Λ");
            Dictionary2.Add(@"$\Mu$", "Μ");
            Dictionary2.Add(@"$\Nu$", "Ν");
            Dictionary2.Add(@"$\Xi$", "Ξ");
            Dictionary2.Add(@"$\Omicron$", "Ο");
            Dictionary2.Add(@"$\Pi$", "Π");
            Dictionary2.Add(@"$\Rho$", "Ρ");
            Dictionary2.Add(@"$\Sigma$", "Σ");
            Dictionary2.Add(@"$\Tau$", "Τ");
            Dictionary2.Add(@"$\Upsilon$", "ϒ");
            Dictionary2.Add(@"$\Phi$", "Φ");
            Dictionary2.Add(@"$\Chi$", "Χ");
            Dictionary2.Add(@"$\Psi$", "Ψ");
            Dictionary2.Add(@"$\Omega$", "Ω");
            Dictionary2.Add(@"$\alpha$", "α");
            Dictionary2.Add(@"$\beta$", "β");
            Dictionary2.Add(@"$\epsilon$", "ε");
            Dictionary2.Add(@"$\gamma$", "γ");
            Dictionary2.Add(@"$\delta$", "δ");
            Dictionary2.Add(@"$\zeta$", "ζ");
            Dictionary2.Add(@"$\eta$", "η");
            Dictionary2.Add(@"$\theta$", "θ");
            Dictionary2.Add(@"$\iota$", "ι");
            Dictionary2.Add(@"$\kappa$", "κ");
            Dictionary2.Add(@"$\lambda$", "λ");
            Dictionary2.Add(@"$\mu$", "μ");
            Dictionary2.Add(@"$\nu$", "ν");
            Dictionary2.Add(@"$\xi$", "ξ");
            Dictionary2.Add(@"$\omicron$", "ο");
            Dictionary2.Add(@"$\pi$", "π");
            Dictionary2.Add(@"$\rho$", "ρ");
            Dictionary2.Add(@"$\varsigma$", "ς");
            Dictionary2.Add(@"$\sigma$", "σ");
            Dictionary2.Add(@"$\tau$", "τ");
            Dictionary2.Add(@"$\silon$", "υ");
            Dictionary2.Add(@"$\varphi$", "φ");
            Dictionary2.Add(@"$\chi$", "χ");
            Dictionary2.Add(@"$\psi$", "ψ");
            Dictionary2.Add(@"$\omega$", "ω");
            Dictionary2.Add(@"$\varbeta$", "ϐ");
            Dictionary2.Add(@"$\vartheta$", "ϑ");
            Dictionary2.Add(@"$\upsilon$", "ύ");
            Dictionary2.Add(@"$\phi$", "ϕ");
            Dictionary2.Add(@"$\varpi$", "ϖ");
            Dictionary2.Add(@"$\Stigma$", "Ϛ");
            Dictionary2.Add(@"$\Digamma$", "Ϝ");
            Dictionary2.Add(@"$\Koppa$", "Ϟ");
            Dictionary2.Add(@"$\Sampi$", "Ϡ");
            Dictionary2.Add(@"$\varkappa$", "ϰ");
            Dictionary2.Add(@"$\varrho$", "ϱ");
            Dictionary2.Add(@"$\th$", "Þ");
            Dictionary2.Add(@"$\TH$", "þ");
            
            #endregion
        }

        internal override void TranslateToUnicode(ref string text)
        {
            // The match allows one level of inner braces, as in \u{a}, so a group ends at its own
            // closing '}'. The loop runs until no group is left.
            Regex regex = new Regex(@"\\textgreek\{(?:[^{}]|\{[^{}]*\})+\}");
            // Each pass rewrites the leftmost group, and the search then starts again from the
            // beginning of the text.
            while (regex.IsMatch(text))
            {
                Match m = regex.Match(text);
                string math = m.Value;
                // Replace drops the \textgreek{ prefix and Remove drops the closing brace, so
                // "\textgreek{ab}" leaves "ab".
                math = math.Replace(@"\textgreek{", string.Empty);
                math = math.Remove(math.Length - 1);
                // Keys are walked from longest to shortest. This tries longer transliterations
                // and command spellings before the single letters they contain.
                foreach (var key in Dictionary2.Keys.OrderByDescending(k => k.ToString().Length).ToList())
                    math = math.Replace(key.ToString(), Dictionary2[key]);
                text = text.Remove(m.Index, m.Length);
                text = text.Insert(m.Index, math);
            }
        }

        internal override void TranslateToLaTeX(ref int index, ref string text)
        {
            // The character at index must be a key of Dictionary1, otherwise the indexer throws
            // KeyNotFoundException.
            string latex = Dictionary1[text[index]];

            // A null or empty value leaves text and index unchanged.
            if (string.IsNullOrEmpty(latex))
                return;

            latex = latex.Insert(0, @"\textgreek{");
            // charsReplaced is the exclusive end of the run being converted and starts just after
            // the first character.
            int charsReplaced = index + 1;

            if (text.Length > charsReplaced)
            {
                // Following characters are appended while CanTranslate accepts them, so a run of
                // Greek letters becomes a single group; the length check stops the loop at the end
                // of text.
                while (CanTranslate(text[charsReplaced]))
                {
                    latex += Dictionary1[text[charsReplaced]];
                    charsReplaced++;
                    if (text.Length <= charsReplaced)
                        break;
                }
            }
            latex += @"}";
            // For "xαβy" with index 1 the run is αβ, so two characters are removed and
            // "\textgreek{ab}" (14 characters) is inserted, giving "x\textgreek{ab}y".
            text = text.Remove(index, charsReplaced - index);
            text = text.Insert(index, latex);
            // index ends on the last inserted character, here 1 + 13 = 14, the closing brace, so
            // the character after index is the one that followed the run.
            index = index + (latex.Length - 1);
        }
    }
}
