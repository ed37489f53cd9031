/*
 * Builds short citation titles. BuildShortTitle lets an optional filter supply the result first;
 * otherwise it collects at most two author, editor or organization names, cuts the title with
 * Shorten, and adds the year. Shorten removes quotes and parentheses, cuts the text at an early
 * punctuation mark or a spaced dash, then keeps at most maxWords words and drops trailing stop
 * words. The only state the methods share is the punctuation array.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ZenlaNia.ApplicationInsights;

namespace ZenlaNia.Citavi
{
	public class ShortTitleHelper
	{
		private ShortTitleHelper()
		{
		}

		/// <summary>
		/// A match cuts the text only when it is the last character, is followed by whitespace, or
		/// is itself a line break.
		/// </summary>
		private static char[] PunctuationChars = { '.', ';', ':', '?', '!', ',', '\r', '\n', '/' };

		public static string Shorten(string text, int maxWords)
		{
			try
			{
				if (string.IsNullOrEmpty(text))
					return string.Empty;

				const int LOOP_PREVENT = 50;
				int loopCounter;

				//Remove all double spaces
				var resultText = text;
				loopCounter = 0;
				// Each pass roughly halves every run of spaces, so the cap of 50 passes bounds the
				// loop and still collapses any realistic run.
				while (resultText.IndexOf("  ") != -1)
				{
					resultText = resultText.Replace("  ", " ");
					loopCounter++;
					if (loopCounter > LOOP_PREVENT) break;
				}

				if (resultText.IndexOf("\"") != -1) resultText = resultText.Replace("\"", "");
				if (resultText.IndexOf("“") != -1) resultText = resultText.Replace("“", "");
				if (resultText.IndexOf("”") != -1) resultText = resultText.Replace("”", "");
				if (resultText.IndexOf("„") != -1) resultText = resultText.Replace("„", "");
				if (resultText.IndexOf("«") != -1) resultText = resultText.Replace("«", "");
				if (resultText.IndexOf("»") != -1) resultText = resultText.Replace("»", "");
				if (resultText.IndexOf("(") != -1) resultText = resultText.Replace("(", "");
				if (resultText.IndexOf(")") != -1) resultText = resultText.Replace(")", "");

				resultText = resultText.Trim();
				if (string.IsNullOrEmpty(resultText)) return string.Empty;

				// Cut the title at the first punctuation mark found after the first 10 characters
				var punctuationIndex = resultText.IndexOfAny(PunctuationChars, Math.Min(resultText.Length, 10));
				// The search starts at index 10, so early abbreviations survive: in 'U.S. History.
				// A Survey' the dots at 1 and 3 are skipped and the dot at 12 cuts the text to
				// 'U.S. History'.
				if (punctuationIndex > 0)
				{
					while (punctuationIndex > 0)
					{
						// Marks inside a token, such as '3.5' or 'and/or', are passed over, and
						// the search resumes after them.
						if (punctuationIndex == (resultText.Length - 1) || char.IsWhiteSpace(resultText[punctuationIndex + 1]) || resultText[punctuationIndex] == '\r' || resultText[punctuationIndex] == '\n')
						{
							resultText = resultText.Substring(0, punctuationIndex).Trim();
							break;
						}

						punctuationIndex = resultText.IndexOfAny(PunctuationChars, punctuationIndex + 1);
					}
				}

				// Only spaced hyphens and en dashes cut here, so hyphenated words stay whole.
				punctuationIndex = resultText.IndexOf(" - ");
				if (punctuationIndex > 0) resultText = resultText.Substring(0, punctuationIndex).Trim();

				punctuationIndex = resultText.IndexOf(" – ");
				if (punctuationIndex > 0) resultText = resultText.Substring(0, punctuationIndex).Trim();

				var titleParts = resultText.Split(' ');

				// A word count equal to maxWords goes to the else branch, where trailing stop
				// words can still be removed.
				if (titleParts.Length < maxWords)
				{
					return string.Join(" ", titleParts, 0, titleParts.Length).Trim(new char[] { '-', ' ', '–' });
				}
				else
				{
					// Remove all stop words that might exist on the last boundary index
					int shorttitleBoundaryIndex;
					// The walk starts at the maxWords-th word and moves back. With maxWords 5,
					// 'History of the Rise of Rome' keeps 'History of the Rise' if 'of' is a stop
					// word. The loop stops at index 0, so the first word is always kept.
					for (shorttitleBoundaryIndex = maxWords - 1; shorttitleBoundaryIndex > 0; shorttitleBoundaryIndex--)
					{
						if (!ShortTitleStopwords.IsStopword(titleParts[shorttitleBoundaryIndex]))
							break;
					}

					return string.Join(" ", titleParts, 0, shorttitleBoundaryIndex + 1).Trim(new char[] { '-', ' ', '–' });
				}
			}
			catch (Exception ex)
			{
				// Any failure is logged as a warning and swallowed, and the input text is returned
				// unchanged.
				Telemetry.TrackException(ex, SeverityLevel.Warning, ExceptionFlow.Eat);
				return text;
			}
		}

		public static string BuildShortTitle(Reference reference)
		{
			// The filter's text is used only when the filter reports that it applied.
			if (Reference.ShortTitleFilter != null)
			{
				bool resultApplied;
				var resultText = Reference.ShortTitleFilter.GetFilterResult(reference, out resultApplied);
				if (resultApplied) return resultText;
			}

			bool editorAsAuthor = false;
			string title = reference.Title;
			// A court decision without a title falls back to SpecificField2.
			if (string.IsNullOrEmpty(title) && reference.ReferenceType == ReferenceType.CourtDecision && !string.IsNullOrEmpty(reference.SpecificField2))
				title = reference.SpecificField2;

			if (string.IsNullOrEmpty(title))
				return string.Empty;

			IList<Person> authorsOrEditors = null;
			var authorsShortTitle = new StringBuilder(50);
			authorsOrEditors = reference.AuthorsOrEditorsOrOrganizations;
			editorAsAuthor = reference.AuthorsOrEditorsOrOrganizationsPersonRoleResolved == PersonRole.Editor;
			if (authorsOrEditors != null)
			{
				for (var i = 0; i < authorsOrEditors.Count; i++)
				{
					if (!string.IsNullOrEmpty(authorsOrEditors[i].LastName))
					{
						// The check uses the list position, not the number of names written, so a
						// nameless entry among the first two lowers how many names appear.
						if (i > 1)
						{
							authorsShortTitle.Append(" et al.");
							break;
						}
						else
						{
							if (string.IsNullOrEmpty(authorsOrEditors[i].Abbreviation))
								authorsShortTitle.Append(", " + authorsOrEditors[i].LastName);
							else
								authorsShortTitle.Append(", " + authorsOrEditors[i].Abbreviation);
						}
					}
				}
			}

			var titleShortTitle = ShortTitleHelper.Shorten(title, 5);
			var year = reference.YearResolved;

			if (authorsShortTitle.Length == 0)
			{
				if (string.IsNullOrEmpty(year)) return titleShortTitle;
				return String.Format("{0} {1}", titleShortTitle, year);
			}

			// Substring(2) removes the leading ', ' that each name was given, so ', Smith, Jones'
			// becomes 'Smith, Jones'.
			var cleanAuthors = authorsShortTitle.ToString().Substring(2);
			// Music albums never get the editor marker.
			editorAsAuthor = editorAsAuthor && reference.ReferenceType.ReferenceTypeId != ReferenceTypeId.MusicAlbum;
			if (string.IsNullOrEmpty(year))
			{
				return editorAsAuthor ? $"{cleanAuthors} ({Resources.Strings.Ed}) – {titleShortTitle}" : $"{cleanAuthors} – {titleShortTitle}";
			}
			else
			{
				return editorAsAuthor ? $"{cleanAuthors} ({Resources.Strings.Ed}) {year} – {titleShortTitle}" : $"{cleanAuthors} {year} – {titleShortTitle}";
			}
		}
	}
}
