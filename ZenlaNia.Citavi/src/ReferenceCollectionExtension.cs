/*
 * Extension methods for finding, deduplicating, filtering and labeling sequences of references. A
 * lookup by one identifier either dispatches on the identifier's type or tests which pattern a raw
 * string matches, then returns the first reference in the sequence that carries that value.
 * Duplicate detection either compares one reference with the others field by field, or uses
 * ReferenceDuplicateComparer to compare pairs across whole lists. The label methods change each
 * reference between SuspendNotification and ResumeNotification on the owning project's reference
 * list.
 */
using ZenlaNia.Citavi;
using System;
using System.Collections.Generic;
using System.Linq;
using ZenlaNia.Citavi.DataExchange;
using ZenlaNia.Collections;

namespace ZenlaNia.Citavi
{
	public static class ReferenceCollectionExtension
	{
		public static bool ContainsIdentifier(this IEnumerable<Reference> references, ReferenceIdentifier referenceIdentifier)
		{
			// Dispatches to the matching Find method and turns its result into a bool; an
			// identifier type with no case here yields false.
			switch (referenceIdentifier.Type)
			{
				case ReferenceIdentifierType.Arxiv:
					return references.FindArxivId(referenceIdentifier.Value) != null;
				case ReferenceIdentifierType.Doi:
					return references.FindDoi(referenceIdentifier.Value) != null;
				case ReferenceIdentifierType.Isbn:
					return references.FindIsbn(referenceIdentifier.Value) != null;
				case ReferenceIdentifierType.PmcId:
					return references.FindPmcId(referenceIdentifier.Value) != null;
				case ReferenceIdentifierType.PubMedId:
					return references.FindPubMedId(referenceIdentifier.Value) != null;
			}
			return false;
		}

		public static bool ContainsIdentifier(this IEnumerable<Reference> references, string identifier)
		{
			// Null, empty or whitespace-only input matches nothing. Otherwise the string is tried
			// as DOI, ISBN, PubMed id, PMC id and arXiv id in that order, and only the first
			// format that matches is searched, so a string that fits several formats is looked up
			// as the earliest one.
			if (String.IsNullOrWhiteSpace(identifier))
				return false;

			var match = ReferenceIdentifierSupport.DoiImportRegex.Match(identifier);
			if (match.Success)
				return references.FindDoi(match.Groups["DOI"].Value) != null;

			// For ISBN and PMC matches the whole input string is passed on, while DOI, PubMed and
			// arXiv lookups use the named capture group from their pattern.
			var isbn = new Isbn(identifier);
			if (isbn.IsValid)
				return references.FindIsbn(identifier) != null;

			match = ReferenceIdentifierSupport.PubMedIdRegex.Match(identifier);
			if (match.Success)
				return references.FindPubMedId(match.Groups["PMID"].Value) != null;

			match = ReferenceIdentifierSupport.PmcIdRegex.Match(identifier);
			if (match.Success)
				return references.FindPmcId(identifier) != null;

			match = ReferenceIdentifierSupport.ArxivRegex.Match(identifier);
			if (match.Success)
				return references.FindArxivId(match.Groups["ID"].Value) != null;

			return false;
		}

		public static Reference FindIdentifier(this IEnumerable<Reference> references, ReferenceIdentifier referenceIdentifier)
		{
			// Same dispatch as ContainsIdentifier, but returns the first matching reference, or
			// null for an unhandled type.
			switch (referenceIdentifier.Type)
			{
				case ReferenceIdentifierType.Arxiv:
					return references.FindArxivId(referenceIdentifier.Value);
				case ReferenceIdentifierType.Doi:
					return references.FindDoi(referenceIdentifier.Value);
				case ReferenceIdentifierType.Isbn:
					return references.FindIsbn(referenceIdentifier.Value);
				case ReferenceIdentifierType.PmcId:
					return references.FindPmcId(referenceIdentifier.Value);
				case ReferenceIdentifierType.PubMedId:
					return references.FindPubMedId(referenceIdentifier.Value);
			}
			return null;
		}

		public static Reference FindArxivId(this IEnumerable<Reference> references, string arxivId)
		{
			if (String.IsNullOrEmpty(arxivId))
				return null;

			// Prefix match: a stored id 1234.5678v2 is found by the query 1234.5678, and also by
			// 1234. No StringComparison is given, so StartsWith compares using the current
			// culture.
			return references.FirstOrDefault(item => item.ArxivId.StartsWith(arxivId));
		}

		public static Reference FindDoi(this IEnumerable<Reference> references, string doi)
		{
			if (String.IsNullOrEmpty(doi))
				return null;

			// DOIs compare ordinally and ignore case, so the query 10.1000/ABC finds a stored
			// 10.1000/abc.
			return references.FirstOrDefault(item => item.Doi.Equals(doi, StringComparison.OrdinalIgnoreCase));
		}

		/// <summary>
		/// Returns the first other reference that shares an ISBN, DOI, PubMed id, PMC id or arXiv
		/// id with the given one, checking those in that order for each item; the identity test
		/// skips the reference itself. An identifier that is empty on either side is never
		/// compared.
		/// </summary>
		public static Reference FindDuplicateByIdentifier(this IEnumerable<Reference> references, Reference reference)
		{
			foreach (var item in references)
			{
				if (item == reference)
					continue;

				if (reference.HasCoreField(ReferenceTypeCoreFieldId.Isbn) && !String.IsNullOrEmpty(reference.Isbn))
				{
					// The ISBN test runs only when both reference types have an ISBN core field,
					// and the comparison is exact.
					if (item.HasCoreField(ReferenceTypeCoreFieldId.Isbn) && item.Isbn.Equals(reference.Isbn)) return item;
				}

				if (!String.IsNullOrEmpty(reference.Doi) && !String.IsNullOrEmpty(item.Doi))
				{

					// Only the DOI test ignores case; the PubMed, PMC and arXiv ids below must
					// match ordinally.
					if (String.Compare(reference.Doi, item.Doi, StringComparison.OrdinalIgnoreCase) == 0) return item;
				}

				if (!String.IsNullOrEmpty(reference.PubMedId) && !String.IsNullOrEmpty(item.PubMedId))
				{
					if (String.CompareOrdinal(reference.PubMedId, item.PubMedId) == 0) return item;
				}

				if (!String.IsNullOrEmpty(reference.PmcId) && !String.IsNullOrEmpty(item.PmcId))
				{
					if (String.CompareOrdinal(reference.PmcId, item.PmcId) == 0) return item;
				}

				if (!String.IsNullOrEmpty(reference.ArxivId) && !String.IsNullOrEmpty(item.ArxivId))
				{
					if (String.CompareOrdinal(reference.ArxivId, item.ArxivId) == 0) return item;
				}
			}
			return null;
		}

		/// <summary>
		/// Returns every reference that the comparer finds equal to at least one other, grouped:
		/// the later members of each group come first, followed by the group's first member.
		/// </summary>
		public static List<Reference> FindDuplicates(this IList<Reference> collection)
		{
			var duplicates = new List<Reference>();
			var comparer = new ReferenceDuplicateComparer(collection);
			var duplicateIndices = new List<int>();

			// Work list of indices not yet placed in a group; each pass takes its head as the
			// group leader.
			for (var index = 0; index < collection.Count; index++)
			{
				duplicateIndices.Add(index);
			}

			while (duplicateIndices.Count > 0)
			{
				var foundDuplicate = false;
				var item1 = collection[duplicateIndices[0]];

				// Matched items are removed from the work list, so they never lead or join another
				// group; index-- compensates for the shift after RemoveAt. Example: for A, B and C
				// where only A and C compare equal, the first pass adds C and then A, B stays
				// alone, and the result is C, A.
				for (var index = 1; index < duplicateIndices.Count; index++)
				{
					var item2 = collection[duplicateIndices[index]];

					if (comparer.Compare(item1, item2) == 0)
					{
						duplicates.Add(item2);
						foundDuplicate = true;
						duplicateIndices.RemoveAt(index);
						index--;
					}
				}

				if (foundDuplicate)
				{
					duplicates.Add(item1);
				}

				// The leader is dropped whether or not it had duplicates, so each pass shortens
				// the list and the loop ends.
				duplicateIndices.RemoveAt(0);
			}

			return duplicates;
		}
		/// <summary>
		/// Returns each item of targetCollection that the comparer finds equal to some item of
		/// collection; the break stops at the first match, so each target item is added at most
		/// once. The comparer is built from collection, not from targetCollection.
		/// </summary>
		public static IEnumerable<Reference> FindDuplicatesAgainst(this IList<Reference> targetCollection, IList<Reference> collection)
		{
			var duplicates = new List<Reference>();
			var comparer = new ReferenceDuplicateComparer(collection);

			foreach (var item1 in targetCollection)
			{
				foreach (var item2 in collection)
				{
					if (comparer.Compare(item1, item2) == 0)
					{
						duplicates.Add(item1);
						break;
					}
				}
			}

			return duplicates;
		}

		/// <summary>
		/// Equality is decided by the reference's Isbn.Equals against an Isbn object built from the
		/// query, not by plain string comparison.
		/// </summary>
		public static Reference FindIsbn(this IEnumerable<Reference> references, string isbn)
		{
			var comparer = new Isbn(isbn);

			return references.Where(reference => reference.Isbn.Equals(comparer)).FirstOrDefault();
		}

		public static Reference FindPmcId(this IEnumerable<Reference> references, string pmcId)
		{
			if (String.IsNullOrEmpty(pmcId))
				return null;

			// A null or empty query returns null before scanning; PMC ids compare ordinally and
			// ignore case.
			return references.FirstOrDefault(item => item.PmcId.Equals(pmcId, StringComparison.OrdinalIgnoreCase));
		}

		public static Reference FindPubMedId(this IEnumerable<Reference> references, string pubmedId)
		{
			if (String.IsNullOrEmpty(pubmedId))
				return null;

			// PubMed ids use the same ordinal, case-insensitive match.
			return references.FirstOrDefault(item => item.PubMedId.Equals(pubmedId, StringComparison.OrdinalIgnoreCase));
		}

		/// <summary>
		/// Lazily yields the locations that point to PDF files. Only electronic addresses of the
		/// file and attachment kinds are considered. A remote attachment passes when the extension
		/// of its original string is .pdf. The other kinds are resolved to a FileInfo inside a
		/// Failable and are kept only when it has a value whose extension is .pdf, compared
		/// ignoring case. Nothing is resolved until the result is enumerated.
		/// </summary>
		public static IEnumerable<Location> GetPdfFileLocations(this IEnumerable<Reference> references)
		{
			return references.SelectMany(reference => reference.Locations, (reference, location) => new { reference, location })
				.Where(a => ((a.location.LocationType == LocationType.ElectronicAddress)
					 && (a.location.Address.LinkedResourceType == LinkedResourceType.AbsoluteFileUri
					 || a.location.Address.LinkedResourceType == LinkedResourceType.RelativeFileUri
					 || a.location.Address.LinkedResourceType == LinkedResourceType.AttachmentFile
					 || a.location.Address.LinkedResourceType == LinkedResourceType.AttachmentRemote)))
				.Select(a => new
				{
					a.reference,
					a.location,
					fileInfo = new Failable<System.IO.FileInfo>(() => a.location.Address.Resolve().GetFileInfo())
				})
				.Where(a => (a.location.Address.LinkedResourceType == LinkedResourceType.AttachmentRemote && System.IO.Path.GetExtension(a.location.Address.OriginalString)?.Equals(".pdf", StringComparison.OrdinalIgnoreCase) == true) ||
					(a.fileInfo.HasValue && a.fileInfo.Value?.Extension.Equals(".pdf", StringComparison.OrdinalIgnoreCase) == true))
				.Select(a => a.location);
		}

		/// <summary>
		/// Removes the label of a collection of items.
		/// </summary>
		/// <param name="references">The references to remove the label.</param>
		public static void RemoveLabel1(this IEnumerable<Reference> references)
		{
			// Only references that carry the label are collected, so an empty result returns
			// early, and the project is taken from the first labeled reference.
			var list = references.Where(reference => reference.HasLabel1).ToList();
			if (!list.Any())
				return;
			var project = list.First().Project;
			if (project != null)
			{
				// The finally block makes ResumeNotification run even if a setter throws, so the
				// project's reference list is not left suspended.
				try
				{
					project.References.SuspendNotification();
					foreach (var reference in list)
						reference.HasLabel1 = false;
				}
				finally
				{
					project.References.ResumeNotification();
				}
			}
			else
				foreach (var reference in list)
					reference.HasLabel1 = false;
		}

		/// <summary>
		/// Removes the label of a collection of items.
		/// </summary>
		/// <param name="references">The references to remove the label.</param>
		public static void RemoveLabel2(this IEnumerable<Reference> references)
		{
			// Same flow as RemoveLabel1, applied to the second label.
			var list = references.Where(reference => reference.HasLabel2).ToList();
			if (!list.Any())
				return;
			var project = list.First().Project;
			if (project != null)
			{
				try
				{
					project.References.SuspendNotification();
					foreach (var reference in list)
						reference.HasLabel2 = false;
				}
				finally
				{
					project.References.ResumeNotification();
				}
			}
			else
				foreach (var reference in list)
					reference.HasLabel2 = false;
		}

		/// <summary>
		/// Sets the label to a collection of items.
		/// </summary>
		/// <param name="references">The references to set the label.</param>
		public static void SetLabel1(this IEnumerable<Reference> references)
		{
			// Unlike RemoveLabel1, every reference is set whatever its current state, and the
			// project comes from the first reference in the sequence.
			if (!references.Any())
				return;
			var project = references.First().Project;
			if (project != null)
			{
				try
				{
					project.References.SuspendNotification();
					// ToList takes a snapshot of the sequence before the setters run.
					foreach (var reference in references.ToList())
						reference.HasLabel1 = true;
				}
				finally
				{
					project.References.ResumeNotification();
				}
			}
			else
				foreach (var reference in references.ToList())
					reference.HasLabel1 = true;
		}

		/// <summary>
		/// Sets the label to a collection of items.
		/// </summary>
		/// <param name="references">The references to set the label.</param>
		public static void SetLabel2(this IEnumerable<Reference> references)
		{
			// Same flow as SetLabel1, applied to the second label.
			if (!references.Any())
				return;
			var project = references.First().Project;
			if (project != null)
			{
				try
				{
					project.References.SuspendNotification();
					foreach (var reference in references.ToList())
						reference.HasLabel2 = true;
				}
				finally
				{
					project.References.ResumeNotification();
				}
			}
			else
				foreach (var reference in references.ToList())
					reference.HasLabel2 = true;
		}
	}
}
