using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Drawing;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Citations
{
	/// <summary>
	/// Static class encapsulating date and time formatting.
	/// </summary>
	public static class DateTimeFieldFormatter
	{
		/// <summary>
		/// RightToLeft makes Match find the last four-digit run, e.g. "2021/2022" yields 2022; the
		/// non-digit boundaries keep "20221" from matching.
		/// </summary>
		private static Regex FourDigitYearRegex = new Regex(@"(^|\D)(?<Year>\d{4})($|\D)", RegexOptions.RightToLeft | RegexOptions.Compiled | RegexOptions.CultureInvariant | RegexOptions.ExplicitCapture | RegexOptions.IgnoreCase);
		private const RegexOptions options = RegexOptions.RightToLeft | RegexOptions.Compiled | RegexOptions.CultureInvariant | RegexOptions.ExplicitCapture | RegexOptions.IgnoreCase;

		#region Methods

		/// <summary>
		/// Format the input text.
		/// </summary>
		/// <param name="citation">The citation to be formatted.</param>
		/// <param name="element">The date time element of the citation.</param>
		/// <param name="text">The date time text to be formatted.</param>
		/// <returns>The input text formatted according to the specified element properties.</returns>
		public static TextUnitCollection Format(Citation citation, DateTimeFieldElement element, string text)
		{
			FieldTextUnit dateTimeTextUnit;

			// citation formatter
			var textUnits = new TextUnitCollection();
			// Without a usable format string the text is output as given, apart from in-print
			// replacement.
			if (element.UseFormat && !string.IsNullOrEmpty(element.Format))
			{
				var dateTimeMatches = DateTimeInformation.Matches(text);

				if (!dateTimeMatches.Any())
				{
					if (element.ReplaceInPrintPlaceholder && StringUtility.ContainsInPrintInformation(text))
					{
						// An empty replacement suppresses the whole date, not just the
						// placeholder.
						if (string.IsNullOrEmpty(element.InPrintReplacement.Text))
							return null; // do not output any information if already published.
						// An empty unit still follows the replacement so the identifying letter
						// below has a target.
						dateTimeTextUnit = new FieldTextUnit(element, string.Empty);
                        textUnits.Add(element.InPrintReplacement.GetLiteralTextUnit());
                    }
                    else
					{
						dateTimeTextUnit = new FieldTextUnit(element, text);
					}
				}
				else
				{
					var result = new StringBuilder(text);
					// Matches are replaced from last to first so earlier match indexes stay valid
					// after the string length changes.
					for (var i = dateTimeMatches.Count - 1; i >= 0; i--)
					{
						var match = dateTimeMatches[i];
						if (match.MatchesFormat(element.Format))
						{
							result.Remove(match.Match.Index, match.Match.Length);
							try
							{
								var culture = element.Culture != null ? element.Culture : citation.CitationStyle.Culture;
								result.Insert(match.Match.Index, match.DateTime.ToString(element.Format, culture.DateTimeFormat));
							}
							catch (Exception exception)
							{
								Telemetry.TrackException(exception, SeverityLevel.Warning, ExceptionFlow.Eat);
								// A bad format string is reported inline in the output instead of
								// failing the citation.
								result.Insert(match.Match.Index, string.Format(Strings.InvalidDateFormatStringInComponent, element.Format, element.ComponentPart.Name));
							}
						}
					}
					dateTimeTextUnit = new FieldTextUnit(element, result.ToString());
				}
			}
			else
			{
				if (element.ReplaceInPrintPlaceholder && StringUtility.ContainsInPrintInformation(text))
				{
					if (string.IsNullOrEmpty(element.InPrintReplacement.Text))
						return null; // do not output any information if already published.

					// NOTE: When sentence views are calculated when the style is edited, we have no surrounding fields.
					// When we simply call Text = textFormatter.ReplaceInPrintPlaceHolder(Text); here the placeholders will be removed, 
					// even if the reference has not been published. Example: In print: can be changed to "in press" in the style manager

					// a) Previous behavior: Hard-code "in press" in this place; or "im Druck" in a German style / "en prensa" in a Spanish style
					// b) New behavior: Use the InPrintReplacement field of the template

					textUnits.Add(element.InPrintReplacement.GetLiteralTextUnit());
					return textUnits;
				}
				dateTimeTextUnit = new FieldTextUnit(element, text);
			}

			dateTimeTextUnit.FontStyle = element.FontStyle;
			textUnits.Add(dateTimeTextUnit);

			// Append identifying letter
			if (citation is PublicationCitation publicationCitation)
			{
				var correspondingBibliographyCitation = publicationCitation.CorrespondingBibliographyCitation;
				// The letter is added at most once per publication citation, even when several
				// date elements share its property.
				if (correspondingBibliographyCitation != null && !publicationCitation.IsIdentifyingLetterAppended)
				{
					if (publicationCitation.IdentifyingLetterPropertyId == element.PropertyId)
					{
						// Only append the identifying letter if it wasn't appended before and if
						// the current DateTimeFieldElement is used for the IdentifyingLetterPropertyId (normally "Year").
						if (publicationCitation.CitationStyle.AppendIdentifyingLetterTo == AppendIdentifyingLetterTo.None ||
							publicationCitation.CitationStyle.AppendIdentifyingLetterTo == AppendIdentifyingLetterTo.Both ||
							publicationCitation.CitationStyle.AppendIdentifyingLetterTo == AppendIdentifyingLetterTo.Year)
						{
							var dateTime = dateTimeTextUnit.Text;
							var match = FourDigitYearRegex.Match(dateTime);
							if (match.Success)
							{
								// We must replace the "Year" group as there could be another four digit group after the year (e.g. [n.d. 2022])
								var yearGroup = match.Groups["Year"];
								// The letter goes directly after the year, e.g. "[n.d. 2022]" with
								// "a" becomes "[n.d. 2022a]".
								dateTimeTextUnit.Text = dateTime.Substring(0, yearGroup.Index + yearGroup.Length) + correspondingBibliographyCitation.IdentifyingLetter + dateTime.Substring(yearGroup.Index + yearGroup.Length);
							}
							else
							{
								dateTimeTextUnit.Text = dateTime + correspondingBibliographyCitation.IdentifyingLetter;
							}

							// Don't change anything in filter component part clones (Live View). Preserving behavior from 5.6.7.
							if (!element.ComponentPart.IsFilterComponentPartClone)
								publicationCitation.IsIdentifyingLetterAppended = true;
						}
					}
				}
			}

			return textUnits;
		}

        #endregion Methods
    }
}
