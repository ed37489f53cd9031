/*
 * Builds the text units for a numeric field: an optional prefix, the field text, an optional
 * ordinal abbreviation and an optional suffix, in that order. Whether the text parses as a
 * decimal, and whether it equals 1, picks the singular, plural or text prefix and suffix. Prefixes
 * that contain a superscript tag are split by ApplySuperscript into plain and superscript units.
 */
using System;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Drawing;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Citations
{
    internal static class NumericFieldFormatter
	{
		public static TextUnitCollection Format(Citation citation, NumericFieldElement element, string text)
		{
			var result = new TextUnitCollection();

			// Parse failure does not stop output: the raw text is still emitted, only with the
			// text prefix and suffix and without an abbreviation.
			var success = decimal.TryParse(text, out var number);
			if (success)
			{
				// Only exactly 1 counts as singular, so 0, 1.5 and 2 all take the plural prefix.
				if (number == 1)
				{
					// Prefix "Singular"
					if (!string.IsNullOrEmpty(element.SingularPrefix.Text))
					{
						if (element.SingularPrefix.Text.Contains("<super>"))
						{
							ApplySuperscript(element.SingularPrefix, result);
						}
						else
						{
							result.Add(element.SingularPrefix.GetLiteralTextUnit());
						}
					}
				}
				else
				{
					// Prefix "Plural"
					if (!string.IsNullOrEmpty(element.PluralPrefix.Text))
					{
						if (element.PluralPrefix.Text.Contains("<super>"))
						{
							ApplySuperscript(element.PluralPrefix, result);
						}
						else
						{
							result.Add(element.PluralPrefix.GetLiteralTextUnit());
						}
					}
				}
			}
			else
			{
				// Prefix "Text"
				if (!string.IsNullOrEmpty(element.TextPrefix.Text))
				{
					if (element.TextPrefix.Text.Contains("<super>"))
					{
						ApplySuperscript(element.TextPrefix, result);
					}
					else
					{
						result.Add(element.TextPrefix.GetLiteralTextUnit());
					}
				}
			}

            FieldTextUnit textUnit;

            textUnit = new FieldTextUnit(element, text);
            textUnit.FontStyle = element.FontStyle;
            result.Add(textUnit);

            // Without the try block, abbreviationText stays the whole text, e.g. "4" looks up key
            // "4" and falls back to the default abbreviation if that key is absent.
            if (element.UseNumericAbbreviations & success)
			{
                var abbreviationText = text;
                try
                {
	                // Above 20 only the last digit is looked up, and only when the dictionary maps
	                // it to the English "st", "nd" or "rd". Example: "21" with "1"→"st" becomes
	                // key "1" and gives "21st"; numbers up to 20 such as "11" keep their full key.
	                if (number > 20)
                    {
						var lastcharacter = text.Substring(text.Length - 1);
						if (element.SpecialNumericAbbreviationsDictionary.ContainsKey(lastcharacter))
						{
							if ((lastcharacter == "1" && element.SpecialNumericAbbreviationsDictionary["1"] == "st") || (lastcharacter == "2" && element.SpecialNumericAbbreviationsDictionary["2"] == "nd") || (lastcharacter == "3" && element.SpecialNumericAbbreviationsDictionary["3"] == "rd"))
								abbreviationText = lastcharacter;
						}
					}
				}
				catch (Exception exception)
				{
					// Any exception is logged and swallowed, leaving abbreviationText as the
					// unchanged text.
					Telemetry.TrackException(exception, SeverityLevel.Error, ExceptionFlow.Eat);
				}

				if (element.SpecialNumericAbbreviationsDictionary.ContainsKey(abbreviationText))
				{
					textUnit = new FieldTextUnit(element, element.SpecialNumericAbbreviationsDictionary[abbreviationText]);
					textUnit.FontStyle = element.SpecialNumericAbbreviations.FontStyle;
					result.Add(textUnit);

				}
				else
				{
					textUnit = new FieldTextUnit(element, element.DefaultNumericAbbreviation.Text);
                    textUnit.FontStyle = element.DefaultNumericAbbreviation.FontStyle;
                    result.Add(textUnit);
				}
			}

			// Suffixes are added as plain literals, with no superscript splitting.
			if (success)
			{
				// Suffix "Singular"
				if (number == 1)
				{
					if (!string.IsNullOrEmpty(element.SingularSuffix.Text))
					{
						result.Add(element.SingularSuffix.GetLiteralTextUnit());
					}
				}
				else
				{
					// Suffix "Plural"
					if (!string.IsNullOrEmpty(element.PluralSuffix.Text))
					{
						result.Add(element.PluralSuffix.GetLiteralTextUnit());
					}
				}
			}
			else
			{
				// Suffix "Text"
				if (!string.IsNullOrEmpty(element.TextSuffix.Text))
				{
					result.Add(element.TextSuffix.GetLiteralTextUnit());
				}
			}

			return result;
        }

		/// <summary>
		/// Splits a literal around the first "&lt;super&gt;"…"&lt;/super&gt;" pair; 7 and 8 are the
		/// tag lengths. Example: "No.&lt;super&gt;s&lt;/super&gt;x" gives "No.", superscript "s",
		/// then "x". If there is no close tag, nothing is added for this literal.
		/// </summary>
		static void ApplySuperscript(LiteralElement element, TextUnitCollection textUnits)
		{
			var indexOfOpenTag = element.Text.IndexOf("<super>", StringComparison.Ordinal);
			var indexOfCloseTag = element.Text.IndexOf("</super>", StringComparison.Ordinal);
			if (indexOfCloseTag != -1)
			{
				if (indexOfOpenTag > 0)
				{
					textUnits.Add(new LiteralTextUnit(element.Text.Substring(0, indexOfOpenTag), element.FontStyle));
				}
				textUnits.Add(new LiteralTextUnit(element.Text.Substring(indexOfOpenTag + 7, indexOfCloseTag - (indexOfOpenTag +7)), element.FontStyle | FontStyle.Superscript));
				if (element.Text.Length > indexOfCloseTag + 8)
				{
					textUnits.Add(new LiteralTextUnit(element.Text.Substring(indexOfCloseTag + 8, element.Text.Length - (indexOfCloseTag + 8)), element.FontStyle));
				}
			}
        }
	}
}
