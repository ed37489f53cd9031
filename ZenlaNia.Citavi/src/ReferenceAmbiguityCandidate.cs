using System;
using ZenlaNia.Citavi.Citations;

namespace ZenlaNia.Citavi
{
	/// <summary>
	/// Represents a reference which potentially has the same AuthorYear string as an other reference based on matching the
	/// sanitized authors (<see cref="Reference.AuthorsSanitized"/>), sanitized editors (<see cref="Reference.EditorsSanitized"/>)
	/// or sanitized organizations (<see cref="Reference.OrganizationsSanitized"/>) and the <see cref="Reference.Year"/>.
	/// </summary>
	/// <remarks>
	/// If the sanitized authors are match, only the authors are compared, if the sanitized editors match, only the
	/// sanitized editors are compared, if sanitized organizations match, only the organizations are compared.
	/// </remarks>
	class ReferenceAmbiguityCandidate : IComparable<ReferenceAmbiguityCandidate>
	{
		#region Constructors

		/// <summary>
		/// Settings are captured once; later changes to the settings object do not reach an
		/// existing candidate.
		/// </summary>
		public ReferenceAmbiguityCandidate(Reference reference, BibliographyViewSettings settings)
		{
			CitationFormat = settings.CitationFormat;
			AmbiguityResolving = settings.AmbiguityResolving;
			Reference = reference;
			// Computed once at construction, so later edits to names or year leave the key stale
			// until a new candidate is built.
			SearchKey = GetSearchKey(reference);
		}

		#endregion

		#region Properties

		public CitationFormat CitationFormat { get; }

		public AmbiguityResolving AmbiguityResolving { get; }

		public Reference Reference { get; }

		public string SearchKey { get; }

		#endregion

		#region Methods

		/// <summary>
		/// Only the first non-blank group counts, in the order authors, editors, organizations.
		/// Example: authors "Miller" and year 2020 give "Miller_2020". Blank in all three gives "",
		/// which means no key.
		/// </summary>
		static string GetSearchKey(Reference reference)
		{
			string sanitizedPersons;
			if (!reference.AuthorsSanitized.SanitizedString.IsNullOrWhiteSpace())
				sanitizedPersons = reference.AuthorsSanitized.SanitizedString;
            else if (!reference.EditorsSanitized.SanitizedString.IsNullOrWhiteSpace())
                sanitizedPersons = reference.EditorsSanitized.SanitizedString;
            else if (!reference.OrganizationsSanitized.SanitizedString.IsNullOrWhiteSpace())
                sanitizedPersons = reference.OrganizationsSanitized.SanitizedString;
            // if there is no name => there is no search key
			else return "";

			return sanitizedPersons + "_" + reference.Year;
		}

		#endregion

		#region IComparable

		public int CompareTo(ReferenceAmbiguityCandidate other)
		{
			return Reference.UniqueId.CompareTo(other.Reference.UniqueId);
		}

		#endregion
	}
}
