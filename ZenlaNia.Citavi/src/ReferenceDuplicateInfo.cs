/*
 * Turns one Reference into the comparison keys that ReferenceDuplicateComparer reads, all computed
 * once at construction. Identifiers are pulled out with regexes and stay null when absent or
 * unmatched. Text keys are lower-cased and stripped of non-word characters, so punctuation and
 * spacing do not affect the distance.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using ZenlaNia.Citavi.DataExchange;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi
{
	internal class ReferenceDuplicateInfo
	{
		internal string Doi;
		internal Isbn Isbn;
		internal string Issn;
		internal string Edition;
		internal string PubMedId;
		internal string PmcId;
		internal string ArxivId;
		internal string PersonLevenshteinString;
		internal string TitleLevenshteinString;
		internal string SubtitleLevenshteinString;
		internal string Year;
		internal string OtherFieldsString;
		internal string PatentNumber;

		public ReferenceDuplicateInfo(Reference reference)
		{
			var people = new List<Person>();
			// Takes at most 10 authors and 10 editors, so up to 20 people, and sorts them by
			// Person's default order so the order of the author list does not change the key.
			if (reference.HasCoreField(ReferenceTypeCoreFieldId.Authors))
				people.AddRange(reference.Authors.Take(10));
			if (reference.HasCoreField(ReferenceTypeCoreFieldId.Editors))
				people.AddRange(reference.Editors.Take(10));

			people.Sort();

			var personLevenshteinStringBuilder = new StringBuilder();
			foreach (var person in people)
			{
				// Each person adds their last name plus the first initial; for example, last name
				// "Ab" and first name "Cd" give "abc" after normalizing.
				personLevenshteinStringBuilder.Append(person.LastName);
				if (!string.IsNullOrEmpty(person.FirstName))
					personLevenshteinStringBuilder.Append(person.FirstName[0]);
			}

			// \W removes everything that is not a word character, spaces included, so the names
			// run together into one string.
			PersonLevenshteinString = Regex.Replace(personLevenshteinStringBuilder.ToString().ToLowerInvariant(), @"\W", string.Empty);

			if (!string.IsNullOrEmpty(reference.Isbn))
				Isbn = reference.Isbn;

			if (!string.IsNullOrEmpty(reference.Doi))
			{
				// The DOI is lower-cased so the comparer's ordinal equality ignores case.
				var doiMatch = ReferenceIdentifierSupport.DoiImportRegex.Match(reference.Doi);
				if (doiMatch.Success)
					Doi = doiMatch.Groups["DOI"].Value.ToLowerInvariant();
			}

			if (!string.IsNullOrEmpty(reference.PubMedId))
			{
				var pubMedMatch = ReferenceIdentifierSupport.PubMedIdRegex.Match(reference.PubMedId);
				if (pubMedMatch.Success)
					PubMedId = pubMedMatch.Groups["PMID"].Value;
			}

			if (!string.IsNullOrEmpty(reference.PmcId))
			{
				var pmcMatch = ReferenceIdentifierSupport.PmcIdRegex.Match(reference.PmcId);
				if (pmcMatch.Success)
					PmcId = pmcMatch.Groups["PMC"].Value;
			}

			if (!string.IsNullOrEmpty(reference.ArxivId))
			{
				var arxivMatch = ReferenceIdentifierSupport.ArxivRegex.Match(reference.ArxivId);
				if (arxivMatch.Success)
					ArxivId = arxivMatch.Groups["ID"].Value;
			}

			if (reference.Periodical != null && !string.IsNullOrEmpty(reference.Periodical.Issn))
				Issn = reference.Periodical.Issn.Replace("-", string.Empty);

			if (reference.ReferenceType.ReferenceTypeId == ReferenceTypeId.Patent && !string.IsNullOrEmpty(reference.Number))
				PatentNumber = reference.Number;

			Edition = reference.EditionNumberResolved.ToLowerInvariant();
			Year = reference.YearResolved.ToLowerInvariant();

			// Occurrences of the Strings.Duplicate resource text are removed before normalizing.
			var title = reference.Title.Replace(Strings.Duplicate, string.Empty);
			TitleLevenshteinString = Regex.Replace(title.ToLowerInvariant(), @"\W", string.Empty);

			SubtitleLevenshteinString = Regex.Replace(reference.Subtitle.ToLowerInvariant(), @"\W", string.Empty);

			// The fields are joined with no separator and lower-cased; this string is used only as
			// the last comparison step.
			OtherFieldsString =
			$"{reference.Organizations}{reference.PlaceOfPublication}{reference.Publishers}{reference.OnlineAddress}{reference.Volume}{reference.Number}{reference.Edition}{reference.SeriesTitle?.Name ?? string.Empty}"
				.ToLowerInvariant();
		}
	}
}
