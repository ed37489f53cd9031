/*
 * Compares citations by walking an ordered list of reference property sort descriptors until one
 * tells the two apart. It also exposes shared comparers for the usual citation orders, each
 * created lazily. Person-list properties are handed to FormattedPersonsCitationComparer, which
 * compares names as the citation templates format them. Other reference properties compare the two
 * references directly. Each descriptor's result is negated for descending direction, and the first
 * non-zero result is returned.
 */
using System;
using System.Collections.Generic;
using ZenlaNia.Collections;
using ZenlaNia.Citavi.Metadata;

namespace ZenlaNia.Citavi.Citations
{
	public class CitationComparer : IComparer<Citation>
	{
		/// <summary>
		/// Stored as passed, and enumerated again on every Compare; the order of the sequence sets
		/// the priority of the keys.
		/// </summary>
		private IEnumerable<PropertySortDescriptor<Reference>> _referencePropertySortDescriptors;

		public CitationComparer(IEnumerable<PropertySortDescriptor<Reference>> properties)
		{
			// A null descriptor list is rejected at construction. An empty one is accepted and
			// makes every pair of non-null citations compare equal.
			if (properties == null)
			{
				throw new ArgumentNullException("No PropertySortDescriptors defined.");
			}

			_referencePropertySortDescriptors = properties;
		}

		/// <summary>
		/// A list of PropertySortDescriptors that will be used for comparison
		/// </summary>
		private IEnumerable<PropertySortDescriptor<Reference>> ReferencePropertySortDescriptors => _referencePropertySortDescriptors;

		public int Compare(Citation x, Citation y)
		{
			var result = 0;
			// Nulls are ordered here: a null citation sorts before a non-null one, and two nulls
			// are equal.
			if (x == null && y == null)
				result = 0;
			else if (x == null)
				result = -1;
			else if (y == null)
				result = 1;
			else
			{
				foreach (var sortDescriptor in ReferencePropertySortDescriptors)
				{
					// Ascending keeps the property's own result; descending flips its sign, so a
					// comparison result of -1 becomes 1.
					var factor = sortDescriptor.SortDirection == System.ComponentModel.ListSortDirection.Ascending ? 1 : -1;

					// For reference properties, we need to handle some in a special way
					if (sortDescriptor.PropertyDescriptor is ReferencePropertyDescriptor referenceProperty)
					{
						switch (referenceProperty.PropertyId)
						{
							case ReferencePropertyId.Authors:
							case ReferencePropertyId.AuthorsOrEditorsOrOrganizations:
							case ReferencePropertyId.Collaborators:
							case ReferencePropertyId.Editors:
							case ReferencePropertyId.Organizations:
							case ReferencePropertyId.OthersInvolved:
							case ReferencePropertyId.SeriesTitleEditors:
								// Person-list properties get a new
								// FormattedPersonsCitationComparer on each comparison, which
								// compares the names as each citation's template formats them.
								var formattedPersonsCitationComparer = new FormattedPersonsCitationComparer(referenceProperty);
								result = formattedPersonsCitationComparer.Compare(x, y) * factor;
								break;
							default:
								// All other properties compare only the two references and ignore
								// the templates.
								result = referenceProperty.Compare(x.Reference, y.Reference) * factor;
								break;
						}

						// The first descriptor that separates the citations ends the loop. A
						// descriptor whose property is not a ReferencePropertyDescriptor is
						// skipped and leaves result at 0.
						if (result != 0)
							break;
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Each shared comparer is created on the first read of its property, and the same instance
		/// is returned afterwards; Lazy's default mode runs the factory once.
		/// </summary>
		private static readonly Lazy<APACitationComparer> _apa = new(() => new APACitationComparer());

		public static APACitationComparer APA => _apa.Value;

		private static readonly Lazy<FirstAuthorOnlyThenYearAscendingThenTitleCitationComparer> _firstAuthorOnlyThenYearAscendingThenTitle = new(() => new FirstAuthorOnlyThenYearAscendingThenTitleCitationComparer());

		public static FirstAuthorOnlyThenYearAscendingThenTitleCitationComparer FirstAuthorOnlyThenYearAscendingThenTitle => _firstAuthorOnlyThenYearAscendingThenTitle.Value;

		private static readonly Lazy<FirstAuthorOnlyThenYearDescendingThenTitleCitationComparer> _firstAuthorOnlyThenYearDescendingThenTitle = new(() => new FirstAuthorOnlyThenYearDescendingThenTitleCitationComparer());

		public static FirstAuthorOnlyThenYearDescendingThenTitleCitationComparer FirstAuthorOnlyThenYearDescendingThenTitle => _firstAuthorOnlyThenYearDescendingThenTitle.Value;

		/// <summary>
		/// The descriptor lists for these instances come from ReferenceComparer, so their key order
		/// is defined there.
		/// </summary>
		private static readonly Lazy<CitationComparer> _authorYearAscendingTitleCitationComparer = new(() => new CitationComparer(ReferenceComparer.GetAuthorYearAscendingTitleSortDescriptors()));

		public static CitationComparer AuthorYearTitleAscending => _authorYearAscendingTitleCitationComparer.Value;

		private static readonly Lazy<CitationComparer> _authorYearDescendingTitleCitationComparer = new(() => new CitationComparer(ReferenceComparer.GetAuthorYearDescendingTitleSortDescriptors()));

		public static CitationComparer AuthorYearTitleDescending => _authorYearDescendingTitleCitationComparer.Value;

		private static readonly Lazy<AuthorYearTitleOrNoAuthorThenTitleYearAscendingCitationComparer> _authorYearTitleOrNoAuthorTHenTitleYearAscendingCitationComparer = new(() => new AuthorYearTitleOrNoAuthorThenTitleYearAscendingCitationComparer());
		public static AuthorYearTitleOrNoAuthorThenTitleYearAscendingCitationComparer AuthorYearTitleOrNoAuthorThenTitleYearAscending => _authorYearTitleOrNoAuthorTHenTitleYearAscendingCitationComparer.Value;

		private static readonly Lazy<AuthorYearTitleOrNoAuthorThenTitleAscendingYearDescendingCitationComparer> _authorYearTitleOrNoAuthorThenTitleAscendingYearDescendingCitationComparer = new(() => new AuthorYearTitleOrNoAuthorThenTitleAscendingYearDescendingCitationComparer());
		public static AuthorYearTitleOrNoAuthorThenTitleAscendingYearDescendingCitationComparer AuthorYearTitleOrNoAuthorThenTitleAscendingYearDescending => _authorYearTitleOrNoAuthorThenTitleAscendingYearDescendingCitationComparer.Value;

		private static readonly Lazy<CitationComparer> _yearAuthorTitleAscendingCitationComparer = new(() => new CitationComparer(ReferenceComparer.GetYearAuthorTitleAscendingSortDescriptors()));
		public static CitationComparer YearAuthorTitleAscending => _yearAuthorTitleAscendingCitationComparer.Value;

		private static readonly Lazy<CitationComparer> _yearAuthorTitleDescendingCitationComparer = new(() => new CitationComparer(ReferenceComparer.GetYearAuthorTitleDescendingSortDescriptors()));
		public static CitationComparer YearAuthorTitleDescending => _yearAuthorTitleDescendingCitationComparer.Value;
	}
}
