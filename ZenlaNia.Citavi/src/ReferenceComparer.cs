/*
 * Orders Reference objects for sorting, either through a PropertyComparer driven by an ordered
 * list of sort descriptors or through any IComparer<Reference> passed in. The static properties
 * hand out shared preset comparers, built by the static field initializers when the type is
 * initialized. Each Get…SortDescriptors method fills its static cache the first time it is called
 * and returns that cached collection afterwards. The parent-before-children comparer is not
 * descriptor-based: it delegates to the AuthorYearTitleAscending and Siblings presets at
 * comparison time. Calls through the non-generic IComparer are routed into the typed Compare.
 */
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Collections;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace ZenlaNia.Citavi
{
	/// <summary>
	/// Usable both with generic sorting APIs and with non-generic ones such as ArrayList.Sort,
	/// because it implements both comparer interfaces.
	/// </summary>
	public class ReferenceComparer : IComparer, IComparer<Reference>
	{
		#region Fields

		/// <summary>
		/// Set only by the PropertyComparer constructor; when present, Compare uses it and ignores
		/// _comparer.
		/// </summary>
		PropertyComparer<Reference> _propertyComparer;
		/// <summary>
		/// Set only by the IComparer constructor; consulted only when _propertyComparer is null.
		/// </summary>
		IComparer<Reference> _comparer;

		/// <summary>
		/// Lazily filled caches for the descriptor getters below; they have no initializers, so the
		/// getters fill them while the static comparers are being created.
		/// </summary>
		static IEnumerable<PropertySortDescriptor<Reference>> _authorYearAscendingTitleSortDescriptors;
		static IEnumerable<PropertySortDescriptor<Reference>> _authorYearTitleDescendingSortDescriptors;
		static IEnumerable<PropertySortDescriptor<Reference>> _shortTitleAscendingSortDescriptors;
		static IEnumerable<PropertySortDescriptor<Reference>> _shortTitleDescendingSortDescriptors;

		static IEnumerable<PropertySortDescriptor<Reference>> _siblingsSortDescriptors;

		/// <summary>
		/// Typed as List rather than IEnumerable because the YearAuthorTitle getters return List.
		/// </summary>
		static List<PropertySortDescriptor<Reference>> _yearAuthorTitleAscendingSortDescriptors;
		static List<PropertySortDescriptor<Reference>> _yearAuthorTitleDescendingSortDescriptors;
		#endregion

		#region Properties

		#region Static

		/// <summary>
		/// Gets a <see cref="ReferenceComparer"/> that compares Reference objects by Author, Year, Title, Volume and Number in ascending order.
		/// </summary>
		public static ReferenceComparer AuthorYearTitle => _authorYearTitleAscendingReferenceComparer;

		/// <summary>
		/// Gets a <see cref="ReferenceComparer"/> that compares Reference objects by Author, Year, Title, Volume and Number in ascending order.
		/// </summary>
		public static ReferenceComparer AuthorYearTitleAscending => _authorYearTitleAscendingReferenceComparer;

		/// <summary>
		/// Gets a <see cref="ReferenceComparer"/> that compares Reference objects by Author, Year, Title, Volume and Number in descending order.
		/// </summary>
		public static ReferenceComparer AuthorYearTitleDescending => _authorYearTitleDescendingReferenceComparer;

		/// <summary>
		/// Gets a <see cref="ReferenceComparer"/> that compares Reference objects by their locations in ascending order.
		/// </summary>
		public static ReferenceComparer Locations => _locationsReferenceComparer;

		/// <summary>
		/// Gets a <see cref="ReferenceComparer"/> that compares Reference objects ensuring that a <see cref="Reference"/> has <see cref="Reference.ParentReference"/> before its siblings.
		/// </summary>
		public static ReferenceComparer ParentBeforeChildren => _parentBeforeChildrenComparer;

		/// <summary>
		/// Gets a <see cref="ReferenceComparer"/> that compares Reference objects having the same <see cref="Reference.ParentReference"/> by their volume, pages and short titles
		/// </summary>
		public static ReferenceComparer Siblings => _siblingsReferenceComparer;

		/// <summary>
		/// Gets a <see cref="ReferenceComparer"/> that compares Reference objects by their short titles, volume and number.
		/// </summary>
		public static ReferenceComparer ShortTitleAscending => _shortTitleAscendingReferenceComparer;

		/// <summary>
		/// Gets a <see cref="ReferenceComparer"/> that compares Reference objects by their short titles, volume and number.
		/// </summary>
		public static ReferenceComparer ShortTitleDescending => _shortTitleDescendingReferenceComparer;

		/// <summary>
		/// Gets a <see cref="ReferenceComparer"/> that compares Reference objects by Year, Author, Title, Volume and Number in ascending order.
		/// </summary>
		public static ReferenceComparer YearAuthorTitleAscending => _yearAuthorTitleAscendingReferenceComparer;

		/// <summary>
		/// Gets a <see cref="ReferenceComparer"/> that compares Reference objects by Year, Author, Title, Volume and Number in descending order.
		/// </summary>
		public static ReferenceComparer YearAuthorTitleDescending => _yearAuthorTitleDescendingReferenceComparer;
		#endregion
		#endregion

		#region Static fields

		/// <summary>
		/// Static initializers run in textual order, so each of these calls its descriptor getter
		/// once during type initialization.
		/// </summary>
		static ReferenceComparer _authorYearTitleAscendingReferenceComparer = new ReferenceComparer(new PropertyComparer<Reference>(GetAuthorYearAscendingTitleSortDescriptors()));
		static ReferenceComparer _authorYearTitleDescendingReferenceComparer = new ReferenceComparer(new PropertyComparer<Reference>(GetAuthorYearDescendingTitleSortDescriptors()));

		/// <summary>
		/// A single key, so references with equal Locations compare as 0 and keep no defined
		/// relative order.
		/// </summary>
		static ReferenceComparer _locationsReferenceComparer = new ReferenceComparer(new PropertyComparer<Reference>(new List<PropertySortDescriptor<Reference>>
			{
				new PropertySortDescriptor<Reference>(ReferencePropertyDescriptor.Locations, ListSortDirection.Ascending),
			}));

		/// <summary>
		/// Keeps a child right after its parent, and places a child within the group of its parent
		/// when compared against other references. Example: child C of parent P against top-level Q
		/// gives AuthorYearTitleAscending.Compare(P, Q), so C lands wherever P lands relative to Q.
		/// The lambda reads AuthorYearTitleAscending and Siblings only when it runs, so
		/// _siblingsReferenceComparer being initialized after this field does no harm.
		/// </summary>
		static ReferenceComparer _parentBeforeChildrenComparer = new ReferenceComparer(Comparer<Reference>.Create((x, y) =>
		{
			// The casts to object force reference identity, bypassing any == overload on
			// Reference. The null check stops an unparented x from matching a null y and wrongly
			// returning 1.
			if (x.ParentReference != null && (object)x.ParentReference == (object)y)
				return 1;

			// The mirror case: y is a child of x, so y sorts after x.
			if (y.ParentReference != null && (object)y.ParentReference == (object)x)
				return -1;

			// At least one side is top-level, so the comparison is made between the top-level
			// ancestors.
			if (x.ParentReference == null || y.ParentReference == null)
			{
				// The parented side is replaced by its parent. If the parent and the other
				// reference compare as 0, the child and that reference end up with no defined
				// order between them.
				if (x.ParentReference != null && y.ParentReference == null)
					return AuthorYearTitleAscending.Compare(x.ParentReference, y);
				else if (x.ParentReference == null && y.ParentReference != null)
					return AuthorYearTitleAscending.Compare(x, y.ParentReference);

				// Both are top-level, so they are compared directly.
				return AuthorYearTitleAscending.Compare(x, y);
			}

			// Both have parents. Different parent objects mean different groups, ordered by the
			// parents themselves.
			if ((object)x.ParentReference != (object)y.ParentReference)
				return AuthorYearTitleAscending.Compare(x.ParentReference, y.ParentReference);

			// Still here? That means the parent references are equal, so sort by siblings.
			return Siblings.Compare(x, y);
		}));

		/// <summary>
		/// Orders children of one parent by Volume, then PageRange, then ShortTitle.
		/// </summary>
		static ReferenceComparer _siblingsReferenceComparer = new ReferenceComparer(new PropertyComparer<Reference>(GetSiblingsSortDescriptors()));

		static ReferenceComparer _shortTitleAscendingReferenceComparer = new ReferenceComparer(new PropertyComparer<Reference>(GetShortTitleAscendingSortDescriptors()));
		static ReferenceComparer _shortTitleDescendingReferenceComparer = new ReferenceComparer(new PropertyComparer<Reference>(GetShortTitleDescendingSortDescriptors()));

		/// <summary>
		/// These presets use three keys only: no Volume or Number tie-breakers, unlike the
		/// author-first presets.
		/// </summary>
		static ReferenceComparer _yearAuthorTitleAscendingReferenceComparer = new ReferenceComparer(new PropertyComparer<Reference>(GetYearAuthorTitleAscendingSortDescriptors()));
		static ReferenceComparer _yearAuthorTitleDescendingReferenceComparer = new ReferenceComparer(new PropertyComparer<Reference>(GetYearAuthorTitleDescendingSortDescriptors()));
		#endregion

		#region Constructors

		/// <summary>
		/// Compare will go through this PropertyComparer.
		/// </summary>
		public ReferenceComparer(PropertyComparer<Reference> propertyComparer)
		{
			_propertyComparer = propertyComparer;
		}

		/// <summary>
		/// Compare falls back to this comparer only because _propertyComparer stays null here.
		/// </summary>
		public ReferenceComparer(IComparer<Reference> comparer)
		{
			_comparer = comparer;
		}
		#endregion

		#region Methods

		/// <summary>
		/// Keys in priority order: AuthorsOrEditorsOrOrganizations, YearResolved, Title, Volume,
		/// Number, all ascending. The same array instance is returned on every call after the
		/// first.
		/// </summary>
		public static IEnumerable<PropertySortDescriptor<Reference>> GetAuthorYearAscendingTitleSortDescriptors()
		{
			if (_authorYearAscendingTitleSortDescriptors == null)
			{
				_authorYearAscendingTitleSortDescriptors = new PropertySortDescriptor<Reference>[]
				{
					new PropertySortDescriptor<Reference>(ReferencePropertyDescriptor.AuthorsOrEditorsOrOrganizations, ListSortDirection.Ascending),
					new PropertySortDescriptor<Reference>(ReferencePropertyDescriptor.YearResolved, ListSortDirection.Ascending),
					new PropertySortDescriptor<Reference>(ReferencePropertyDescriptor.Title, ListSortDirection.Ascending),
					new PropertySortDescriptor<Reference>(ReferencePropertyDescriptor.Volume, ListSortDirection.Ascending),
					new PropertySortDescriptor<Reference>(ReferencePropertyDescriptor.Number, ListSortDirection.Ascending),
				};
			}

			return _authorYearAscendingTitleSortDescriptors;
		}

		/// <summary>
		/// Identical to the ascending set except that YearResolved is descending, so one author's
		/// newest works come first.
		/// </summary>
		public static IEnumerable<PropertySortDescriptor<Reference>> GetAuthorYearDescendingTitleSortDescriptors()
		{
			if (_authorYearTitleDescendingSortDescriptors == null)
			{
				_authorYearTitleDescendingSortDescriptors = new PropertySortDescriptor<Reference>[]
				{
					new PropertySortDescriptor<Reference>(ReferencePropertyDescriptor.AuthorsOrEditorsOrOrganizations, ListSortDirection.Ascending),
					new PropertySortDescriptor<Reference>(ReferencePropertyDescriptor.YearResolved, ListSortDirection.Descending),
					new PropertySortDescriptor<Reference>(ReferencePropertyDescriptor.Title, ListSortDirection.Ascending),
					new PropertySortDescriptor<Reference>(ReferencePropertyDescriptor.Volume, ListSortDirection.Ascending),
					new PropertySortDescriptor<Reference>(ReferencePropertyDescriptor.Number, ListSortDirection.Ascending),
				};
			}

			return _authorYearTitleDescendingSortDescriptors;
		}

		/// <summary>
		/// The ShortTitle, Volume and Number keys, all ascending.
		/// </summary>
		public static IEnumerable<PropertySortDescriptor<Reference>> GetShortTitleAscendingSortDescriptors()
		{
			if (_shortTitleAscendingSortDescriptors == null)
			{
				_shortTitleAscendingSortDescriptors = new PropertySortDescriptor<Reference>[]
				{
					new PropertySortDescriptor<Reference>(ReferencePropertyDescriptor.ShortTitle, ListSortDirection.Ascending),
					new PropertySortDescriptor<Reference>(ReferencePropertyDescriptor.Volume, ListSortDirection.Ascending),
					new PropertySortDescriptor<Reference>(ReferencePropertyDescriptor.Number, ListSortDirection.Ascending),
				};
			}

			return _shortTitleAscendingSortDescriptors;
		}

		/// <summary>
		/// All three keys are descending, which fully reverses the ascending ShortTitle order.
		/// </summary>
		public static IEnumerable<PropertySortDescriptor<Reference>> GetShortTitleDescendingSortDescriptors()
		{
			if (_shortTitleDescendingSortDescriptors == null)
			{
				_shortTitleDescendingSortDescriptors = new PropertySortDescriptor<Reference>[]
				{
					new PropertySortDescriptor<Reference>(ReferencePropertyDescriptor.ShortTitle, ListSortDirection.Descending),
					new PropertySortDescriptor<Reference>(ReferencePropertyDescriptor.Volume, ListSortDirection.Descending),
					new PropertySortDescriptor<Reference>(ReferencePropertyDescriptor.Number, ListSortDirection.Descending),
				};
			}

			return _shortTitleDescendingSortDescriptors;
		}

		/// <summary>
		/// Gets the siblings <see cref="PropertySortDescriptor{Reference}">sort descriptors</see>.
		/// </summary>
		public static IEnumerable<PropertySortDescriptor<Reference>> GetSiblingsSortDescriptors()
		{
			// Filled on first call, here during type initialization for the Siblings preset.
			if (_siblingsSortDescriptors == null)
			{
				_siblingsSortDescriptors = new PropertySortDescriptor<Reference>[]
				{
					new PropertySortDescriptor<Reference>(ReferencePropertyDescriptor.Volume, ListSortDirection.Ascending),
					new PropertySortDescriptor<Reference>(ReferencePropertyDescriptor.PageRange, ListSortDirection.Ascending),
					new PropertySortDescriptor<Reference>(ReferencePropertyDescriptor.ShortTitle, ListSortDirection.Ascending),
				};
			}

			return _siblingsSortDescriptors;
		}

		/// <summary>
		/// YearResolved comes first, then author, then Title, all ascending.
		/// </summary>
		public static List<PropertySortDescriptor<Reference>> GetYearAuthorTitleAscendingSortDescriptors()
		{
			if (_yearAuthorTitleAscendingSortDescriptors == null)
			{
				_yearAuthorTitleAscendingSortDescriptors = new List<PropertySortDescriptor<Reference>>
				{
					new PropertySortDescriptor<Reference>(ReferencePropertyDescriptor.YearResolved, ListSortDirection.Ascending),
					new PropertySortDescriptor<Reference>(ReferencePropertyDescriptor.AuthorsOrEditorsOrOrganizations, ListSortDirection.Ascending),
					new PropertySortDescriptor<Reference>(ReferencePropertyDescriptor.Title, ListSortDirection.Ascending),
				};
			}

			return _yearAuthorTitleAscendingSortDescriptors;
		}

		/// <summary>
		/// Only YearResolved is descending; author and Title stay ascending, so within a year the
		/// order matches the ascending preset.
		/// </summary>
		public static List<PropertySortDescriptor<Reference>> GetYearAuthorTitleDescendingSortDescriptors()
		{
			if (_yearAuthorTitleDescendingSortDescriptors == null)
			{
				_yearAuthorTitleDescendingSortDescriptors = new List<PropertySortDescriptor<Reference>>
				{
					new PropertySortDescriptor<Reference>(ReferencePropertyDescriptor.YearResolved, ListSortDirection.Descending),
					new PropertySortDescriptor<Reference>(ReferencePropertyDescriptor.AuthorsOrEditorsOrOrganizations, ListSortDirection.Ascending),
					new PropertySortDescriptor<Reference>(ReferencePropertyDescriptor.Title, ListSortDirection.Ascending),
				};
			}

			return _yearAuthorTitleDescendingSortDescriptors;
		}

		/// <summary>
		/// Returns null for comparers built from a plain IComparer, such as ParentBeforeChildren.
		/// Otherwise ToList gives a new list, so adding or removing items in the result leaves the
		/// comparer's own descriptor collection unchanged.
		/// </summary>
		public List<PropertySortDescriptor<Reference>> GetSortDescriptors()
		{
			if (_propertyComparer == null || _propertyComparer.SortDescriptors == null)
				return null;

			return _propertyComparer.SortDescriptors.ToList();
		}
		#endregion

		/// <summary>
		/// The order of precedence is _propertyComparer, then _comparer. If both are null (a
		/// constructor was given null), every pair compares as 0.
		/// </summary>
		public int Compare(Reference x, Reference y)
		{
			if (_propertyComparer != null)
				return _propertyComparer.Compare(x, y);

			if (_comparer != null)
				return _comparer.Compare(x, y);

			return 0;
		}

		/// <summary>
		/// The as casts turn any argument that is not a Reference into null before the typed
		/// Compare sees it.
		/// </summary>
		int IComparer.Compare(object x, object y) => Compare(x as Reference, y as Reference);
	}
}
