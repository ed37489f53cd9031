/*
 * Looks up a TeX command or TeX text and returns the matching Unicode character or string. The
 * static table is filled on first use and keyed by the TeX side, and ConvertFromUnicodeToMathTeX
 * returns the Unicode value whose key equals the whole input. A call with "\alpha" returns "α",
 * while "α" itself finds no key and returns an empty string, as do null, empty and unmatched
 * input. Matching is a linear scan with culture-sensitive string.Compare over keys in sorted
 * order, not a hashed or ordinal lookup.
 */
using System.Collections.Generic;
using System.Linq;

namespace ZenlaNia.Citavi.DataExchange
{
    /// <summary>
    /// All state is the static table below, shared by every caller in the process.
    /// </summary>
    public static class MathTeXEncoding
    {
        /// <summary>
        /// Key is the TeX text and value the Unicode text, because AddReplacementEntry swaps its
        /// arguments. SortedDictionary orders keys with the default string comparer, and Add throws
        /// on a duplicate, so each TeX string may appear only once in the table.
        /// </summary>
        private static SortedDictionary<string, string> _aMSTeXUnicodeMapping = new SortedDictionary<string, string>();

        /// <summary>
        /// Matches whole strings only: "\alpha x" or " \alpha" matches nothing. Every miss returns
        /// string.Empty rather than null, so callers cannot tell an unknown command from empty
        /// input.
        /// </summary>
        public static string ConvertFromUnicodeToMathTeX(string text)
        {
            if (string.IsNullOrEmpty(text))
                return string.Empty;

            // The table is empty only before its first fill, so later calls skip initialization.
            if (!_aMSTeXUnicodeMapping.Any())
                InitUnicodeMathTeXMapping();

            // Walks every key instead of using the dictionary's own lookup, so equality follows
            // string.Compare under the current culture; the first key in sorted order that
            // compares equal is returned.
            foreach (var key in _aMSTeXUnicodeMapping.Keys)
            {
                if (string.Compare(text, key) == 0)
                    return _aMSTeXUnicodeMapping[key];
            }

            return string.Empty;
        }

        #region Private methods

        /// <summary>
        /// Each call names the Unicode text first and the TeX text second, and AddReplacementEntry
        /// reverses them when storing. Groups run in order: accented letters, delimiter pairs,
        /// capital and small Greek letters, letter-like and miscellaneous symbols, large operators,
        /// binary operators, relations, negated relations, arrows, dots, typographic punctuation
        /// and special letters.
        /// </summary>
        private static void InitUnicodeMathTeXMapping()
        {
            // Accent commands are stored with one fixed letter, so "\hat{a}" gives "â" but
            // "\hat{e}" is not in the table.
            AddReplacementEntry("ā", @"\bar{a}");
            AddReplacementEntry("à", @"\grave{a}");
            AddReplacementEntry("á", @"\acute{a}");
            AddReplacementEntry("â", @"\hat{a}");
            AddReplacementEntry("ã", @"\tilde{a}");
            AddReplacementEntry("ä", @"\ddot{a}");
            AddReplacementEntry("ě", @"\check{e}");
            AddReplacementEntry("ĕ", @"\breve{e}");
            AddReplacementEntry("ṅ", @"\dot{n}");
            AddReplacementEntry("å", @"\mathring{a}");
            // Delimiter pairs contain the literal letter x: only the exact text "\left[x\right]"
            // maps to "[x]", not the same delimiters around other content.
            AddReplacementEntry("(x)", @"\left\(x\right\)");
            AddReplacementEntry("[x]", @"\left[x\right]");
            AddReplacementEntry("{x}", @"\left{x\right}");
            AddReplacementEntry("〈x〉", @"\left〈x\right〉");
            AddReplacementEntry("|x|", @"\left|x\right|");
            AddReplacementEntry("||x||", @"\left\|x\right\|");
            // Capital Greek commands differ from the small-letter ones only by case; the
            // comparison is case-sensitive, so "\Alpha" gives "Α" and "\alpha" gives "α".
            AddReplacementEntry("Α", @"\Alpha");
            AddReplacementEntry("Β", @"\Beta");
            AddReplacementEntry("Γ", @"\Gamma");
            AddReplacementEntry("Δ", @"\Delta");
            AddReplacementEntry("Ε", @"\Epsilon");
            AddReplacementEntry("Ζ", @"\Zeta");
            AddReplacementEntry("Η", @"\Eta");
            AddReplacementEntry("Θ", @"\Theta");
            AddReplacementEntry("Ι", @"\Iota");
            AddReplacementEntry("Κ", @"\Kappa");
            AddReplacementEntry("Λ", @"\Lambda");
            AddReplacementEntry("Μ", @"\Mu");
            AddReplacementEntry("Ν", @"\Nu");
            AddReplacementEntry("Ξ", @"\Xi");
            AddReplacementEntry("Ο", @"\Omicron");
            AddReplacementEntry("Π", @"\Pi");
            AddReplacementEntry("Ρ", @"\Rho");
            AddReplacementEntry("Σ", @"\Sigma");
            AddReplacementEntry("Τ", @"\Tau");
            AddReplacementEntry("Υ", @"\Upsilon");
            AddReplacementEntry("Φ", @"\Phi");
            AddReplacementEntry("Χ", @"\Chi");
            AddReplacementEntry("Ψ", @"\Psi");
            AddReplacementEntry("Ω", @"\Omega");
            // Small Greek letters; variant forms such as "\varphi", "\vartheta" and "\varpi" are
            // separate keys with their own characters.
            AddReplacementEntry("α", @"\alpha");
            AddReplacementEntry("β", @"\beta");
            AddReplacementEntry("ε", @"\epsilon");
            AddReplacementEntry("γ", @"\gamma");
            AddReplacementEntry("δ", @"\delta");
            AddReplacementEntry("ζ", @"\zeta");
            AddReplacementEntry("η", @"\eta");
            AddReplacementEntry("θ", @"\theta");
            AddReplacementEntry("ι", @"\iota");
            AddReplacementEntry("κ", @"\kappa");
            AddReplacementEntry("λ", @"\lambda");
            AddReplacementEntry("μ", @"\mu");
            AddReplacementEntry("ν", @"\nu");
            AddReplacementEntry("ξ", @"\xi");
            AddReplacementEntry("ο", @"\omicron");
            AddReplacementEntry("π", @"\pi");
            AddReplacementEntry("ρ", @"\rho");
            AddReplacementEntry("ς", @"\varsigma");
            AddReplacementEntry("σ", @"\sigma");
            AddReplacementEntry("τ", @"\tau");
            AddReplacementEntry("ϒ", @"\silon");
            AddReplacementEntry("φ", @"\varphi");
            AddReplacementEntry("χ", @"\chi");
            AddReplacementEntry("ψ", @"\psi");
            AddReplacementEntry("ω", @"\omega");
            AddReplacementEntry("ϐ", @"\varbeta");
            AddReplacementEntry("ϑ", @"\vartheta");
            AddReplacementEntry("υ", @"\upsilon");
            AddReplacementEntry("ϕ", @"\phi");
            AddReplacementEntry("ϖ", @"\varpi");
            AddReplacementEntry("Ϛ", @"\Stigma");
            AddReplacementEntry("Ϝ", @"\Digamma");
            AddReplacementEntry("Ϟ", @"\Koppa");
            AddReplacementEntry("Ϡ", @"\Sampi");
            AddReplacementEntry("ϰ", @"\varkappa");
            AddReplacementEntry("ϱ", @"\varrho");
            // Letter-like symbols: "\jmath" maps to the plain ASCII letter "j", and "\imath" to
            // the dotless "ı".
            AddReplacementEntry("Þ", @"\th");
            AddReplacementEntry("ℵ", @"\aleph");
            AddReplacementEntry("ℏ", @"\hbar");
            AddReplacementEntry("ı", @"\imath");
            AddReplacementEntry("j", @"\jmath");
            AddReplacementEntry("ℓ", @"\ell");
            AddReplacementEntry("℘", @"\wp");
            AddReplacementEntry("ℜ", @"\Re");
            AddReplacementEntry("ℑ", @"\Im");
            AddReplacementEntry("∂", @"\partial");
            AddReplacementEntry("∞", @"\infty");
            AddReplacementEntry("□", @"\Box");
            AddReplacementEntry("′", @"\prime");
            AddReplacementEntry("∅", @"\emptyset");
            AddReplacementEntry("∇", @"\nabla");
            AddReplacementEntry("√", @"\surd");
            AddReplacementEntry("⊤", @"\top");
            AddReplacementEntry("⊥", @"\bot");
            AddReplacementEntry("∥", @"\|");
            AddReplacementEntry("∠", @"\angle");
            // "\backslash" returns a single backslash character.
            AddReplacementEntry(@"\", @"\backslash");
            AddReplacementEntry("◇", @"\Diamond");
            AddReplacementEntry("∀", @"\forall");
            AddReplacementEntry("∃", @"\exists");
            AddReplacementEntry("♭", @"\flat");
            AddReplacementEntry("♮", @"\natural");
            AddReplacementEntry("♯", @"\sharp");
            AddReplacementEntry("♣", @"\clubsuit");
            AddReplacementEntry("♢", @"\diamondsuit");
            AddReplacementEntry("♡", @"\heartsuit");
            AddReplacementEntry("♠", @"\spadesuit");
            // Large operators, each mapped to one character, e.g. "\sum" gives "∑" and "\int"
            // gives "∫".
            AddReplacementEntry("∑", @"\sum");
            AddReplacementEntry("⋂", @"\bigcap");
            AddReplacementEntry("∏", @"\prod");
            AddReplacementEntry("∐", @"\coprod");
            AddReplacementEntry("⋃", @"\bigcup");
            AddReplacementEntry("∫", @"\int");
            AddReplacementEntry("⋁", @"\bigvee");
            AddReplacementEntry("∮", @"\oint");
            AddReplacementEntry("⋀", @"\bigwedge");
            // Binary operators; "\diamond" and "\Diamond" are distinct keys giving "⋄" and "◇".
            AddReplacementEntry("±", @"\pm");
            AddReplacementEntry("∩", @"\cap");
            AddReplacementEntry("∨", @"\vee");
            AddReplacementEntry("∓", @"\mp");
            AddReplacementEntry("∪", @"\cup");
            AddReplacementEntry("∧", @"\wedge");
            // "\setminus" maps to "∖" followed by a space, so its result is two characters long.
            AddReplacementEntry("∖ ", @"\setminus");
            AddReplacementEntry("⊎", @"\uplus");
            AddReplacementEntry("⊕", @"\oplus");
            AddReplacementEntry("⋅", @"\cdot");
            AddReplacementEntry("⊓", @"\sqcap");
            AddReplacementEntry("⊖", @"\ominus");
            AddReplacementEntry("×", @"\times");
            AddReplacementEntry("⊔", @"\sqcup");
            AddReplacementEntry("⊗", @"\otimes");
            AddReplacementEntry("∗", @"\ast");
            AddReplacementEntry("◁", @"\triangleleft");
            AddReplacementEntry("⊘", @"\oslash");
            AddReplacementEntry("⋆", @"\star");
            AddReplacementEntry("▷", @"\triangleright");
            AddReplacementEntry("⊙", @"\odot");
            AddReplacementEntry("⋄", @"\diamond");
            AddReplacementEntry("≀", @"\wr");
            AddReplacementEntry("†", @"\dagger");
            AddReplacementEntry("∘", @"\circ");
            AddReplacementEntry("◯", @"\bigcirc");
            AddReplacementEntry("‡", @"\ddagger");
            AddReplacementEntry("∙", @"\bullet");
            AddReplacementEntry("÷", @"\div");
            AddReplacementEntry("△", @"\bigtriangleup");
            AddReplacementEntry("▽", @"\bigtriangledown");
            AddReplacementEntry("⊴", @"\unlhd");
            AddReplacementEntry("⊲", @"\lhd");
            AddReplacementEntry("⊳", @"\rhd");
            AddReplacementEntry("⊵", @"\unrhd");
            // Relation symbols, one character per command, e.g. "\leq" gives "≤".
            AddReplacementEntry("≤", @"\leq");
            AddReplacementEntry("≥", @"\geq");
            AddReplacementEntry("≡", @"\equiv");
            AddReplacementEntry("≺", @"\prec");
            AddReplacementEntry("≻", @"\succ");
            AddReplacementEntry("∼", @"\sim");
            AddReplacementEntry("≼", @"\preceq");
            AddReplacementEntry("≽", @"\succeq");
            AddReplacementEntry("≃", @"\simeq");
            AddReplacementEntry("≪", @"\ll");
            AddReplacementEntry("≫", @"\gg");
            AddReplacementEntry("≍", @"\asymp");
            AddReplacementEntry("⊂", @"\subset");
            AddReplacementEntry("⊃", @"\supset");
            AddReplacementEntry("≈", @"\approx");
            AddReplacementEntry("⊆", @"\subseteq");
            AddReplacementEntry("⊇", @"\supseteq");
            AddReplacementEntry("≅", @"\cong");
            AddReplacementEntry("⊑", @"\sqsubseteq");
            AddReplacementEntry("⊒", @"\sqsupseteq");
            AddReplacementEntry("⋈", @"\bowtie");
            AddReplacementEntry("∈", @"\in");
            AddReplacementEntry("∋", @"\ni");
            AddReplacementEntry("∝", @"\propto");
            AddReplacementEntry("⊢", @"\vdash");
            AddReplacementEntry("⊣", @"\dashv");
            AddReplacementEntry("⊨", @"\models");
            AddReplacementEntry("⌣", @"\smile");
            AddReplacementEntry("∣", @"\mid");
            // "\parallel" returns two ASCII vertical bars, while "\|" gives the single "∥" and
            // "\mid" gives "∣".
            AddReplacementEntry("||", @"\parallel");
            AddReplacementEntry("≐", @"\doteq");
            AddReplacementEntry("⌢", @"\frown");
            AddReplacementEntry("⊏", @"\sqsubset");
            AddReplacementEntry("⊐", @"\sqsupset");
            // Negated relations are keyed with "\not" directly before the symbol or command, e.g.
            // "\not\leq" gives "≰"; a space or braces after "\not" prevents a match.
            AddReplacementEntry("≮", @"\not<");
            AddReplacementEntry("≯", @"\not>");
            AddReplacementEntry("≠", @"\not=");
            AddReplacementEntry("≰", @"\not\leq");
            AddReplacementEntry("≱", @"\not\geq");
            AddReplacementEntry("≢", @"\not\equiv");
            AddReplacementEntry("⊀", @"\not\prec");
            AddReplacementEntry("⊁", @"\not\succ");
            AddReplacementEntry("≁", @"\not\sim");
            AddReplacementEntry("⋠", @"\not\preceq");
            AddReplacementEntry("⋡", @"\not\succeq");
            AddReplacementEntry("≄", @"\not\simeq");
            AddReplacementEntry("⊄", @"\not\subset");
            AddReplacementEntry("⊅", @"\not\supset");
            AddReplacementEntry("≉", @"\not\approx");
            AddReplacementEntry("⊈", @"\not\subseteq");
            AddReplacementEntry("⊉", @"\not\supseteq");
            AddReplacementEntry("≇", @"\not\cong");
            AddReplacementEntry("⋢", @"\not\sqsubseteq");
            AddReplacementEntry("⋣", @"\not\sqsupseteq");
            AddReplacementEntry("≭", @"\not\asymp");
            // Arrow commands; each upper-case initial gives the double-line arrow, e.g.
            // "\Rightarrow" gives "⇒" and "\rightarrow" gives "→".
            AddReplacementEntry("←", @"\leftarrow");
            AddReplacementEntry("↑", @"\uparrow");
            AddReplacementEntry("⇐", @"\Leftarrow");
            AddReplacementEntry("⇑", @"\Uparrow");
            AddReplacementEntry("→", @"\rightarrow");
            AddReplacementEntry("↓", @"\downarrow");
            AddReplacementEntry("⇒", @"\Rightarrow");
            AddReplacementEntry("⇓", @"\Downarrow");
            AddReplacementEntry("↔", @"\leftrightarrow");
            AddReplacementEntry("↕", @"\updownarrow");
            AddReplacementEntry("⇔", @"\Leftrightarrow");
            AddReplacementEntry("⇕", @"\Updownarrow");
            AddReplacementEntry("↦", @"\mapsto");
            AddReplacementEntry("↗", @"\nearrow");
            AddReplacementEntry("↩", @"\hookleftarrow");
            AddReplacementEntry("↪", @"\hookrightarrow");
            AddReplacementEntry("↘", @"\searrow");
            AddReplacementEntry("↼", @"\leftharpoonup");
            AddReplacementEntry("⇀", @"\rightharpoonup");
            AddReplacementEntry("↙", @"\swarrow");
            AddReplacementEntry("↽", @"\leftharpoondown");
            AddReplacementEntry("⇁", @"\rightharpoondown");
            AddReplacementEntry("↖", @"\nwarrow");
            AddReplacementEntry("⇌", @"\rightleftharpoons");
            AddReplacementEntry("↝", @"\leadsto");
            // Dot commands, e.g. "\ldots" gives the single ellipsis character "…".
            AddReplacementEntry("⋮", @"\vdots");
            AddReplacementEntry("⋯", @"\cdots");
            AddReplacementEntry("⋱", @"\ddots");
            AddReplacementEntry("…", @"\ldots");
            // TeX spellings of punctuation map back to typographic characters: "``" gives a left
            // double quote, "--" an en dash and "---" an em dash. Each must be the whole input, so
            // "--" inside longer text is not converted.
            AddReplacementEntry("’", @"'");
            AddReplacementEntry("‘", @"`");
            AddReplacementEntry("”", @"''");
            AddReplacementEntry("“", @"``");
            AddReplacementEntry("‐", @"-");
            AddReplacementEntry("–", @"--");
            AddReplacementEntry("—", @"---");
            AddReplacementEntry("‴", @"'''");
            AddReplacementEntry("¡", @"!`");
            AddReplacementEntry("¿", @"?`");
            // Special letters and signs; "{\o}", "{\O}", "{\S}" and "{\P}" are keyed with their
            // braces, so plain "\o" finds nothing.
            AddReplacementEntry("œ", @"\oe");
            AddReplacementEntry("Œ", @"\OE");
            AddReplacementEntry("æ", @"\ae");
            AddReplacementEntry("Æ", @"\AE");
            AddReplacementEntry("Å", @"\AA");
            AddReplacementEntry("ø", @"{\o}");
            AddReplacementEntry("Ø", @"{\O}");
            AddReplacementEntry("ł", @"\l");
            AddReplacementEntry("Ł", @"\L");
            AddReplacementEntry("ß", @"\ss");
            AddReplacementEntry("§", @"{\S}");
            AddReplacementEntry("¶", @"{\P}");
            AddReplacementEntry("©", @"\copyright");
            AddReplacementEntry("£", @"\pounds");
        }

        private static void AddReplacementEntry(string unicodeString, string texString)
        {
            _aMSTeXUnicodeMapping.Add(texString, unicodeString);
        }
        #endregion
    }
}
