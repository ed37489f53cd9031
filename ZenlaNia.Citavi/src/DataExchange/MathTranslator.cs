/*
 * Converts single-character superscripts and subscripts between Unicode and math-mode LaTeX.
 * Dictionary2 maps two-character forms such as "^2" to '²' and is inverted into Dictionary1, so
 * the base TranslateToLaTeX writes '²' as "$^2$". TranslateToUnicode rewrites $...$ spans back to
 * Unicode.
 */
using System;
using System.Text.RegularExpressions;

namespace ZenlaNia.Citavi.DataExchange
{
    class MathTranslator : TeXTranslator
    {
        internal override void Inititalize()
        {
            Dictionary2.Add("^0", "⁰");
            Dictionary2.Add("^1", "¹");
            Dictionary2.Add("^2", "²");
            Dictionary2.Add("^3", "³");
            Dictionary2.Add("^4", "⁴");
            Dictionary2.Add("^5", "⁵");
            Dictionary2.Add("^6", "⁶");
            Dictionary2.Add("^7", "⁷");
            Dictionary2.Add("^8", "⁸");
            Dictionary2.Add("^9", "⁹");
            Dictionary2.Add("^+", "⁺");
            Dictionary2.Add("^-", "⁻");
            Dictionary2.Add("^=", "⁼");
            Dictionary2.Add("^(", "⁽");
            Dictionary2.Add("^)", "⁾");
            Dictionary2.Add("^n", "ⁿ");
            Dictionary2.Add("_0", "₀");
            Dictionary2.Add("_1", "₁");
            Dictionary2.Add("_2", "₂");
            Dictionary2.Add("_3", "₃");
            Dictionary2.Add("_4", "₄");
            Dictionary2.Add("_5", "₅");
            Dictionary2.Add("_6", "₆");
            Dictionary2.Add("_7", "₇");
            Dictionary2.Add("_8", "₈");
            Dictionary2.Add("_9", "₉");
            Dictionary2.Add("_+", "₊");
            Dictionary2.Add("_-", "₋");
            Dictionary2.Add("_=", "₌");
            Dictionary2.Add("_(", "₍");
            Dictionary2.Add("_)", "₎");
            // Convert.ToChar needs a one-character string, and each value above is exactly one
            // distinct character, so every inverse Add succeeds.
            foreach (string key in Dictionary2.Keys)
                Dictionary1.Add(Convert.ToChar(Dictionary2[key]), "$" + key + "$");
        }

        internal override void TranslateToUnicode(ref string text)
        {
            // The lazy match takes the shortest $...$ span; each pass strips the dollars of that
            // span, so the loop ends.
            Regex regex = new Regex(@"\$.+?\$");
            while (regex.IsMatch(text))
            {
                var m = regex.Match(text);
                string math = m.Value;
                math = math.Replace("$", string.Empty);
                // Only listed two-character forms convert: "$a^2$" becomes "a²", while "^{10}"
                // stays as typed.
                for (int i = Dictionary2.Count - 1; i >= 0; i--)
                    math = math.Replace(Dictionary2.Keys[i].ToString(), Dictionary2.Values[i]);
                text = text.Remove(m.Index, m.Length);
                text = text.Insert(m.Index, math);
            }
            // An unpaired $ left after the loop is dropped.
            text = text.Replace("$", string.Empty);
        }
    }
}
