/*
 * Decides whether a reference belongs to a filtered view, using one criterion per filter: a
 * project entity such as a category, group, keyword, person or saved search, a fixed list of
 * references to include or exclude, a label or "no category/group/keyword" flag, or a search
 * query. Each constructor stores one criterion and sets FilterTypeInternal, which then picks the
 * branch taken in IsMatchAsync, Name, Description and ToString. Assigning FilterSet starts
 * observation. From then on the filter watches its reference list or the project collection that
 * holds its entity, refreshes its cached Name and Description when that entity is renamed, and
 * removes itself from FilterSet.Filters when the entity or its last listed reference goes away.
 * Setting FilterSet back to null undoes those subscriptions and clears the stored lists and
 * entities. Listeners learn of changes through PropertyChanged.
 */
using ZenlaNia.Collections;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell
{
	public class ReferenceFilter : ZenlaNia.Collections.INotifyPropertyChanged<ReferenceFilter>
	{
		#region Fields

		/// <summary>
		/// Text handed in by the internal query constructor. Name and ToString use it for Rating
		/// and Year filters in place of Query.ToString(), while Description still formats
		/// Query.ToString() for those same types.
		/// </summary>
		private string _queryInfo;
		internal static bool _ignoreShiftKey;
		/// <summary>
		/// Lazily built cache for Description. It stays valid until ResetDescription runs or one of
		/// the project handlers below sees the filtered entity renamed or repositioned and sets it
		/// back to null.
		/// </summary>
		private string _description;
		/// <summary>
		/// Owning set. The FilterSet setter lets it be attached to only one set at a time.
		/// </summary>
		private ReferenceFilterSet _filterSet;
		private bool _invert;
		/// <summary>
		/// User-supplied name. When it is non-empty it overrides every generated text in both Name
		/// and Description.
		/// </summary>
		private string _givenName;
		/// <summary>
		/// Lazily built cache for Name. It is cleared at the same points as _description.
		/// </summary>
		private string _name;

		#endregion

		/// <summary>
		/// Occurs when a property value changes.
		/// </summary>
		[field: NonSerialized]
		public event ZenlaNia.Collections.PropertyChangedEventHandler<ReferenceFilter> PropertyChanged;

		/// <summary>
		/// Raises the <see cref="E:PropertyChanged"/> event.
		/// </summary>
		/// <param name="e">The <see cref="ZenlaNia.Collections.PropertyChangedEventArgs{ReferenceFilter}"/> instance containing the event data.</param>
		protected virtual void OnPropertyChanged(ZenlaNia.Collections.PropertyChangedEventArgs<ReferenceFilter> e)
		{
			// A handler list with no subscribers is null, and invoking it directly would throw, so
			// the method returns early instead.
			if (PropertyChanged == null) return;
			PropertyChanged(this, e);
		}
		/// <summary>
		/// Raises the <see cref="E:PropertyChanged"/> event.
		/// </summary>
		/// <param name="property">The property.</param>
		/// <param name="oldValue">The old value.</param>
		protected virtual void OnPropertyChanged(ReferenceFilterPropertyDescriptor property, object oldValue)
		{
			if (PropertyChanged == null) return;
			// Wraps the changed property and its previous value into event args, so callers such
			// as the project handlers can report a Description change in one call.
			PropertyChanged(this, new ZenlaNia.Collections.PropertyChangedEventArgs<ReferenceFilter>(property, oldValue));
		}
		/// <summary>
		/// Raises the <see cref="E:PropertyChanged"/> event.
		/// </summary>
		/// <param name="property">The property.</param>
		/// <param name="oldValue">The old value.</param>
		/// <param name="collectionChangedTrigger">The collection changed trigger.</param>
		protected virtual void OnPropertyChanged(ReferenceFilterPropertyDescriptor property, object oldValue, ZenlaNia.Collections.ICollectionChangedEventArgs collectionChangedTrigger)
		{
			if (PropertyChanged == null) return;
			// Also carries the collection change that caused the property change.
			// ExcludeOrIncludeReferences_CollectionChanged uses this overload to pass the Add,
			// Remove or Reset args of a reference list on to listeners.
			PropertyChanged(this, new ZenlaNia.Collections.PropertyChangedEventArgs<ReferenceFilter>(property, oldValue, collectionChangedTrigger, null));
		}

		/// <summary>
		/// Cleared only while IsMatchAsync re-runs a saved search. The Add and Remove calls it
		/// makes on IncludeReferences are then ignored by
		/// ExcludeOrIncludeReferences_CollectionChanged. Without this, removing the last hit during
		/// a requery would make the filter remove itself from its FilterSet.
		/// </summary>
		private bool _eventsEnabled = true;

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="ReferenceFilter" /> class with a Query.
		/// </summary>
		/// <param name="query">The Query.</param>
		/// <param name="name">The given name.</param>
		public ReferenceFilter(ZenlaNia.Citavi.Search.Query query, string name = null)
		{
			// FilterTypeInternal is not assigned here, so it keeps the enum's default value.
			// Matching and naming therefore go through the Query-based branches whenever that
			// value has no case of its own.
			Query = query;
			_givenName = name;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ReferenceFilter" /> class internally with a Query and filterTypeInternal.
		/// </summary>
		/// <param name="query">The Query.</param>
		/// <param name="filterTypeInternal">The filterTypeInternal.</param>
		/// <param name="queryInfo">Additional query information used for creating the description.</param>
		internal ReferenceFilter(ZenlaNia.Citavi.Search.Query query, ReferenceFilterTypeInternal filterTypeInternal, string queryInfo)
		{
			// Internal variant for query filters that need a specific type. For Rating and Year,
			// queryInfo is what Name shows, formatted into the type's resource string.
			Query = query;
			FilterTypeInternal = filterTypeInternal;
			_queryInfo = queryInfo;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ReferenceFilter" /> class.
		/// </summary>
		/// <param name="references">The references.</param>
		/// <param name="name">The name.</param>
		/// <param name="exclude">if set to <c>true</c>, references will be excluded.</param>
		/// <exception cref="System.ArgumentNullException">name</exception>
		public ReferenceFilter(IEnumerable<Reference> references, string name, bool exclude = false)
		{
			// An empty name is rejected as well as null, both with ArgumentNullException, because
			// Name and Description would otherwise have nothing to show for a list filter.
			if (string.IsNullOrEmpty(name)) throw new System.ArgumentNullException("name");
			if (exclude)
			{
				// The list is filled from the given references. Only this path and the internal
				// ExcludeReferences constructor create ExcludeReferences, and Observe watches that
				// list alone when it exists.
				ExcludeReferences = new ZenlaNia.Collections.NotificationCollection<Reference>(false, true, false, true, references);
				FilterTypeInternal = ReferenceFilterTypeInternal.ExcludeReferences;
			}
			else
				IncludeReferences = new ZenlaNia.Collections.NotificationCollection<Reference>(false, true, false, true, references);
			// On the include path FilterTypeInternal is left unassigned. The given name is what
			// Name and Description return in both cases.
			_givenName = name;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ReferenceFilter" /> class for a saved search.
		/// </summary>
		/// <param name="references">The references.</param>
		/// <param name="savedSearch">The savedSearch.</param>
		internal ReferenceFilter(IEnumerable<Reference> references, SavedSearch savedSearch)
		{
			// IncludeReferences holds the saved search's current hits. IsMatchAsync answers from
			// it directly unless called with requery, and in that case it adds or removes the
			// tested reference to keep the list in step. Observe watches both this list and the
			// saved search itself.
			IncludeReferences = new ZenlaNia.Collections.NotificationCollection<Reference>(false, true, false, true, references);
			_givenName = savedSearch.Name;
			SavedSearch = savedSearch;
			FilterTypeInternal = ReferenceFilterTypeInternal.SavedSearch;
		}

		/// <summary>
		/// Initializes a new internal instance of the <see cref="ReferenceFilter" /> class with given references and a filter type.
		/// </summary>
		/// <param name="references">The references.</param>
		/// <param name="filterTypeInternal">The filterType.</param>
		internal ReferenceFilter(IEnumerable<Reference> references, ReferenceFilterTypeInternal filterTypeInternal)
		{
			// Only the ExcludeReferences type stores its references as an exclusion list. Every
			// other type, for example ChildReferences, puts them into IncludeReferences and
			// matches by membership.
			FilterTypeInternal = filterTypeInternal;
			if (filterTypeInternal == ReferenceFilterTypeInternal.ExcludeReferences)
				ExcludeReferences = new ZenlaNia.Collections.NotificationCollection<Reference>(false, true, false, true, references);
			else
				IncludeReferences = new ZenlaNia.Collections.NotificationCollection<Reference>(false, true, false, true, references);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ReferenceFilter" /> class.
		/// </summary>
		/// <param name="category">The category.</param>
		public ReferenceFilter(Category category)
		{
			Category = category;
			// The Shift key state is read from Windows Forms at construction time. Holding Shift
			// while the filter is created selects the category together with its whole subcategory
			// tree instead of the category alone.
			FilterTypeInternal = (Control.ModifierKeys & Keys.Shift) == Keys.Shift ? ReferenceFilterTypeInternal.CategoryAndSubcategories : ReferenceFilterTypeInternal.Category;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ReferenceFilter" /> class.
		/// </summary>
		/// <param name="group">The group.</param>
		public ReferenceFilter(Group group)
		{
			Group = group;
			FilterTypeInternal = ReferenceFilterTypeInternal.Group;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ReferenceFilter"/> class.
		/// </summary>
		/// <param name="importGroup">The ImportGroup.</param>
		public ReferenceFilter(ImportGroup importGroup)
		{
			ImportGroup = importGroup;
			FilterTypeInternal = ReferenceFilterTypeInternal.ImportGroup;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ReferenceFilter" /> class.
		/// </summary>
		/// <param name="keyword">The keyword.</param>
		public ReferenceFilter(Keyword keyword)
		{
			Keyword = keyword;
			FilterTypeInternal = ReferenceFilterTypeInternal.Keyword;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ReferenceFilter" /> class.
		/// </summary>
		/// <param name="library">The library.</param>
		public ReferenceFilter(Library library)
		{
			Library = library;
			FilterTypeInternal = ReferenceFilterTypeInternal.Library;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ReferenceFilter" /> class.
		/// </summary>
		/// <param name="periodical">The periodical.</param>
		public ReferenceFilter(Periodical periodical)
		{
			Periodical = periodical;
			FilterTypeInternal = ReferenceFilterTypeInternal.Periodical;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ReferenceFilter" /> class.
		/// </summary>
		/// <param name="person">The person.</param>
		public ReferenceFilter(Person person)
		{
			Person = person;
			FilterTypeInternal = ReferenceFilterTypeInternal.Person;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ReferenceFilter" /> class.
		/// </summary>
		/// <param name="publisher">The publisher.</param>
		public ReferenceFilter(Publisher publisher)
		{
			Publisher = publisher;
			FilterTypeInternal = ReferenceFilterTypeInternal.Publisher;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ReferenceFilter"/> class.
		/// </summary>
		/// <param name="referenceType">The ReferenceType instance.</param>
		public ReferenceFilter(ReferenceType referenceType)
		{
			ReferenceType = referenceType;
			FilterTypeInternal = ReferenceFilterTypeInternal.ReferenceType;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ReferenceFilter"/> class.
		/// </summary>
		/// <param name="seriesTitle">The series title.</param>
		public ReferenceFilter(SeriesTitle seriesTitle)
		{
			SeriesTitle = seriesTitle;
			FilterTypeInternal = ReferenceFilterTypeInternal.SeriesTitle;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ReferenceFilter" /> class.
		/// </summary>
		/// <param name="filterType">Type of the filter.</param>
		/// <exception cref="System.ArgumentException">Cannot create a reference filter with filtertype 'Other'.</exception>
		public ReferenceFilter(ReferenceFilterType filterType)
		{
			// Other is rejected up front. FilterType is stored as given, and a value without a
			// case in the switch below leaves FilterTypeInternal at its default.
			if (filterType == ReferenceFilterType.Other) throw new System.ArgumentException("Cannot create a reference filter with filtertype 'Other'.");
			FilterType = filterType;
			switch (filterType)
			{
			case ReferenceFilterType.Label1:
				FilterTypeInternal = ReferenceFilterTypeInternal.Label1;
				break;
			case ReferenceFilterType.Label2:
				FilterTypeInternal = ReferenceFilterTypeInternal.Label2;
				break;
			case ReferenceFilterType.ReferencesWithNoCategory:
				FilterTypeInternal = ReferenceFilterTypeInternal.ReferencesWithNoCategory;
				break;
			case ReferenceFilterType.ReferencesWithNoGroup:
				FilterTypeInternal = ReferenceFilterTypeInternal.ReferencesWithNoGroup;
				break;
			case ReferenceFilterType.ReferencesWithNoKeyword:
				FilterTypeInternal = ReferenceFilterTypeInternal.ReferencesWithNoKeyword;
				break;
			case ReferenceFilterType.ReferencesInPublication:
				FilterTypeInternal = ReferenceFilterTypeInternal.ReferencesInPublication;
				break;
			}
		}

		#endregion

		#region Properties
		
		/// <summary>
		/// Category if <see cref="ReferenceFilterTypeInternal.Category" /> or <see cref="ReferenceFilterTypeInternal.CategoryAndSubcategories" />. Otherwise <c>null</c>.
		/// </summary>
		public Category Category { 
			get;
			private set; }

		/// <summary>
		/// Gets a nice description of the <see cref="ReferenceFilter" /> object.
		/// </summary>
		/// <value>
		/// The description.
		/// </value>
		public string Description
		{
			get
			{
				// Precedence: a given name first, then a query-based text built fresh on every
				// call, then the cached entity text.
				if (!string.IsNullOrEmpty(_givenName)) return _givenName;

				if (Query != null)
				{
					switch (FilterTypeInternal)
					{
					case ReferenceFilterTypeInternal.Rating:
						// Rating and Year insert Query.ToString() into a localized format string.
						// Every other query filter is shown as the localized word for search, a
						// colon, and the query text. None of these results are cached.
						return string.Format(Resources.Enums.ReferenceFilterTypeInternal_Rating, Query.ToString());
					case ReferenceFilterTypeInternal.Year:
						return string.Format(Resources.Enums.ReferenceFilterTypeInternal_Year, Query.ToString());
					default:
						return string.Format("{0}: {1}", ZenlaNia.Resources.Strings.Search, Query.ToString());
					}
				}

				// Entity texts are built once and kept. The pattern is the localized type label,
				// ": ", then the entity's ToString(). For example, a Keyword filter yields the
				// keyword label followed by ": " and the keyword's text.
				if (string.IsNullOrEmpty(_description))
				{
					switch (FilterTypeInternal)
					{
					case ReferenceFilterTypeInternal.Category:
						_description = string.Format("{0}: {1}", Resources.Enums.ReferenceFilterTypeInternal_Category, this.Category.ToString());
						break;
					case ReferenceFilterTypeInternal.CategoryAndSubcategories:
						_description = string.Format("{0}: {1}", Resources.Enums.ReferenceFilterTypeInternal_CategoryAndSubcategories, this.Category.ToString());
						break;
					case ReferenceFilterTypeInternal.Group:
						_description = string.Format("{0}: {1}", Resources.Enums.ReferenceFilterTypeInternal_Group, this.Group.ToString());
						break;
					case ReferenceFilterTypeInternal.ImportGroup:
						_description = string.Format("{0}: {1}", Resources.Enums.ReferenceFilterTypeInternal_ImportGroup, this.ImportGroup.ToString());
						break;
					case ReferenceFilterTypeInternal.Keyword:
						_description = string.Format("{0}: {1}", Resources.Enums.ReferenceFilterTypeInternal_Keyword, this.Keyword.ToString());
						break;
					case ReferenceFilterTypeInternal.Library:
						_description = string.Format("{0}: {1}", Resources.Enums.ReferenceFilterTypeInternal_Library, this.Library.ToString());
						break;
					case ReferenceFilterTypeInternal.Periodical:
						_description = string.Format("{0}: {1}", Resources.Enums.ReferenceFilterTypeInternal_Periodical, this.Periodical.ToString());
						break;
					case ReferenceFilterTypeInternal.Person:
						_description = string.Format("{0}: {1}", Resources.Enums.ReferenceFilterTypeInternal_Person, this.Person.ToString());
						break;
					case ReferenceFilterTypeInternal.Publisher:
						_description = string.Format("{0}: {1}", Resources.Enums.ReferenceFilterTypeInternal_Publisher, this.Publisher.ToString());
						break;
					case ReferenceFilterTypeInternal.ReferenceType:
						// Reference types are shown by NameLocalized rather than ToString().
						_description = string.Format("{0}: {1}", Resources.Enums.ReferenceFilterTypeInternal_ReferenceType, this.ReferenceType.NameLocalized);
						break;
					case ReferenceFilterTypeInternal.SavedSearch:
						_description = string.Format("{0}: {1}", Resources.Enums.ReferenceFilterTypeInternal_SavedSearch, this.SavedSearch.ToString());
						break;
					case ReferenceFilterTypeInternal.SeriesTitle:
						_description = string.Format("{0}: {1}", Resources.Enums.ReferenceFilterTypeInternal_SeriesTitle, this.SeriesTitle.ToString());
						break;
					default:
						// Types without an entity fall back to Name, so the ExcludeReferences
						// count text or the localized enum name becomes the description. That
						// result is cached here as well.
						_description = Name;
						break;
					}
				}

				return _description;
			}
		}

		/// <summary>
		/// Gets the exclude references.
		/// </summary>
		/// <value>
		/// The exclude references.
		/// </value>
		public ZenlaNia.Collections.NotificationCollection<Reference> ExcludeReferences { get; private set; }
		/// <summary>
		/// The ReferenceFilterSet
		/// </summary>
		public ReferenceFilterSet FilterSet
		{
			get { return _filterSet; }
			internal set
			{
				// A filter can be attached to one set only. Assigning a different non-null set
				// while one is present throws. Assigning the same set again, or null, is allowed.
				if (value != null && _filterSet != null && _filterSet != value) throw new System.ArgumentException("Cannot change a the FilterSet value.");
				_filterSet = value;
				// Attaching subscribes to the watched lists and project collections, and detaching
				// (null) unsubscribes and clears the stored criterion.
				Observe(_filterSet != null);
			}
		}

		/// <summary>
		/// Gets the internal type of the filter.
		/// </summary>
		/// <value>
		/// The type of the filter.
		/// </value>
		internal ReferenceFilterTypeInternal FilterTypeInternal
		{
			get;
			private set;
		}

        /// <summary>
        /// Gets the type of the filter.
        /// </summary>
        /// <value>
        /// The type of the filter.
        /// </value>
        public ReferenceFilterType FilterType { 
			get; 
			private set; 
		}

		/// <summary>
		/// Gets the group.
		/// </summary>
		/// <value>
		/// The group.
		/// </value>
		public Group Group { get; private set; }
		/// <summary>
		/// Gets the ImportGroup.
		/// </summary>
		/// <value>
		/// The import group.
		/// </value>
		public ImportGroup ImportGroup { get; private set; }
		/// <summary>
		/// Gets the include references.
		/// </summary>
		/// <value>
		/// The include references.
		/// </value>
		public ZenlaNia.Collections.NotificationCollection<Reference> IncludeReferences { get; private set; }
		/// <summary>
		/// If set to true, the filter is being inverted.
		/// </summary>
		/// <value>
		///   <c>false</c> by default.
		/// </value>
		public bool Invert
		{
			get { return _invert; }
			set
			{
				// Setting the current value again raises no event. Otherwise listeners receive the
				// previous value in the event args.
				if (value == _invert) return;
				bool oldValue = _invert;
				_invert = value;
				OnPropertyChanged(new ZenlaNia.Collections.PropertyChangedEventArgs<ReferenceFilter>(ReferenceFilterPropertyDescriptor.Invert, oldValue));
			}
		}
		/// <summary>
		/// Gets the keyword.
		/// </summary>
		/// <value>
		/// The keyword.
		/// </value>
		public Keyword Keyword { get; private set; }
		/// <summary>
		/// Gets the library.
		/// </summary>
		/// <value>
		/// The library.
		/// </value>
		public Library Library { get; private set; }
		/// <summary>
		/// Gets the name description of the filter. This name is not user-defined but generated.
		/// </summary>
		/// <value>
		/// The name.
		/// </value>
		public string Name
		{
			get
			{	
				// Same precedence as Description: the given name first, then query text, then the
				// cached entity text.
				if (!string.IsNullOrEmpty(_givenName)) return _givenName;

				if (Query != null)
				{
					switch (FilterTypeInternal)
					{
					case ReferenceFilterTypeInternal.Rating:
						return string.Format(Resources.Enums.ReferenceFilterTypeInternal_Rating, _queryInfo);
					case ReferenceFilterTypeInternal.Year:
						return string.Format(Resources.Enums.ReferenceFilterTypeInternal_Year, _queryInfo);
					default:
						// Query filters other than Rating and Year are named by the bare query
						// text, without the prefix Description adds.
						return Query.ToString();
					}
				}

				if (string.IsNullOrEmpty(_name))
				{
					switch (FilterTypeInternal)
					{
					case ReferenceFilterTypeInternal.Category:
						_name = this.Category.ToString();
						break;
					case ReferenceFilterTypeInternal.ExcludeReferences:
						// One excluded reference uses the singular resource text. Three excluded
						// references format the plural resource with 3. The count is cached along
						// with the text, so it stays as first built until _name is cleared.
						_name = ExcludeReferences.Count == 1 ? Resources.Enums.ReferenceFilterTypeInternal_ExcludeReferences_Singular : string.Format(Resources.Enums.ReferenceFilterTypeInternal_ExcludeReferences, ExcludeReferences.Count);
						break;
					case ReferenceFilterTypeInternal.Group:
						_name = this.Group.ToString();
						break;
					case ReferenceFilterTypeInternal.ImportGroup:
						_name = this.ImportGroup.ToString();
						break;
					case ReferenceFilterTypeInternal.Keyword:
						_name = this.Keyword.ToString();
						break;
					case ReferenceFilterTypeInternal.Library:
						_name = this.Library.ToString();
						break;
					case ReferenceFilterTypeInternal.Periodical:
						_name = this.Periodical.ToString();
						break;
					case ReferenceFilterTypeInternal.Person:
						_name = this.Person.ToString();
						break;
					case ReferenceFilterTypeInternal.Publisher:
						_name = Publisher.ToString();
						break;
					case ReferenceFilterTypeInternal.SavedSearch:
						_name = SavedSearch.ToString();
						break;
					case ReferenceFilterTypeInternal.ReferenceType:
						_name = this.ReferenceType.NameLocalized;
						break;
					case ReferenceFilterTypeInternal.SeriesTitle:
						_name = SeriesTitle.ToString();
						break;
					default:
						// Types with no entity, such as Label1 or ReferencesWithNoGroup, are named
						// by the localized name of the enum value.
						_name = Resources.ResourceHelper.GetEnumName(FilterTypeInternal);
						break;
					}
				}
				return _name;
			}
		}
		/// <summary>
		/// Gets the periodical.
		/// </summary>
		/// <value>
		/// The periodical.
		/// </value>
		public Periodical Periodical { get; private set; }
		/// <summary>
		/// Gets the person.
		/// </summary>
		/// <value>
		/// The person.
		/// </value>
		public Person Person { get; private set; }
		/// <summary>
		/// Gets the publisher.
		/// </summary>
		/// <value>
		/// The publisher.
		/// </value>
		public Publisher Publisher { get; private set; }
		/// <summary>
		/// Gets a set of search options applied against every <see cref="Reference" />.
		/// </summary>
		/// <value>
		/// The query.
		/// </value>
		public ZenlaNia.Citavi.Search.Query Query { get; private set; }
		/// <summary>
		/// Gets the saved search.
		/// </summary>
		/// <value>
		/// The saved search.
		/// </value>
		public SavedSearch SavedSearch { get; private set; }
		/// <summary>
		/// Gets the <see cref="ZenlaNia.Citavi.ReferenceType" /> instance.
		/// </summary>
		/// <value>
		/// The <see cref="ReferenceType" /> instance.
		/// </value>
		public ReferenceType ReferenceType { get; private set; }
		/// <summary>
		/// Gets the series title.
		/// </summary>
		/// <value>
		/// The series title.
		/// </value>
		public SeriesTitle SeriesTitle { get; private set; }

		#endregion

		#region Methods

		/// <summary>
		/// Determines whether the specified reference matches this filter.
		/// </summary>
		/// <param name="reference">The reference.</param>
		/// <param name="requery">If set to <c>true</c>, a saved search is run again for the reference.</param>
		/// <returns>Task&lt;System.Boolean&gt;.</returns>
		public async Task<bool> IsMatchAsync(Reference reference, bool requery = false)
		{
			// A suspended set lets every reference through before Invert is considered. FilterSet
			// must be assigned before this is called, because it is dereferenced without a check.
			if (FilterSet.IsSuspended) return true;
			// The inverted branch returns the complement of the plain branch for most types.
			// Exceptions are noted at their cases: ReferencesWithNo* types return true when
			// tracking is suspended, and the default returns false when there is neither a query
			// nor a list.
			if (Invert)
			{
				switch (FilterTypeInternal)
				{
				case ReferenceFilterTypeInternal.All:
					// Inverting "all" matches nothing.
					return false;
				case ReferenceFilterTypeInternal.Category:
					return !reference.Categories.Contains(Category);
				case ReferenceFilterTypeInternal.CategoryAndSubcategories:
					// The hierarchy below Category is walked via HasChildren and Categories, and
					// the result is joined on identity with the reference's own categories.
					// Suppose the filter is on category A and the reference sits only in A's
					// subcategory B. The walk reaches B, the join yields B, Any() is true, and the
					// inverted result is false.
					return !Category.TraverseHierarchy(c => c.HasChildren,c => c.Categories).
						Join(reference.Categories, c => c, rc => rc, (c, rc) => c).
						Any();
				case ReferenceFilterTypeInternal.ExcludeReferences:
					// Inverting an exclusion list keeps exactly the listed references.
					return ExcludeReferences.Contains(reference);
				case ReferenceFilterTypeInternal.Group:
					return !reference.Groups.Contains(Group);
				case ReferenceFilterTypeInternal.Keyword:
					return !reference.Keywords.Contains(Keyword);
				case ReferenceFilterTypeInternal.ImportGroup:
					return !ImportGroup.References.Contains(reference);
				case ReferenceFilterTypeInternal.Label1:
					return !reference.HasLabel1;
				case ReferenceFilterTypeInternal.Label2:
					return !reference.HasLabel2;
				case ReferenceFilterTypeInternal.Library:
					return !reference.Locations.Any(item => item.Library == Library);
				case ReferenceFilterTypeInternal.Periodical:
					return !(reference.Periodical == Periodical);
				case ReferenceFilterTypeInternal.Person:
					return !reference.GetPersons().Contains(Person);
				case ReferenceFilterTypeInternal.Publisher:
					return !reference.Publishers.Contains(Publisher);
					case ReferenceFilterTypeInternal.ReferencesWithNoCategory:
					// While the project suspends no-category tracking, the filter passes
					// everything in both the inverted and the plain branch. Otherwise the inverted
					// filter keeps references that have at least one category.
					if(reference.Project.IsTrackingOfReferencesWithNoCategorySuspended) return true;
					return reference.Categories.Any();
				case ReferenceFilterTypeInternal.ReferencesWithNoGroup:
					if (reference.Project.IsTrackingOfReferencesWithNoGroupSuspended) return true;
					return reference.Groups.Any();
				case ReferenceFilterTypeInternal.ReferencesWithNoKeyword:
					if (reference.Project.IsTrackingOfReferencesWithNoKeywordSuspended) return true;
					return reference.Keywords.Any();
				case ReferenceFilterTypeInternal.ReferenceType:
					return reference.ReferenceType != ReferenceType;
				case ReferenceFilterTypeInternal.SavedSearch:
					// With requery the saved search is evaluated again for this one reference and
					// IncludeReferences is updated to match. Without requery, or when no saved
					// search is set, the stored hit list decides.
					if (requery && SavedSearch != null)
					{
						// The previous flag value is kept so that a nested or concurrent requery
						// restores what it found rather than forcing true.
						bool eventsEnabledBefore = _eventsEnabled;

						try
						{
							_eventsEnabled = false;
							// The saved search's query text is parsed fresh on every requery.
							ZenlaNia.Citavi.Search.Query query = Search.QueryParser.Parse("full", SavedSearch.Query, false);
							// The engine defaults are taken, then the saved search's match-case,
							// equivalent-character and whole-word options override them, so the
							// requery uses the same options as the saved search.
							var settings = Search.QueryEngine.GetDefaultSettings(Program.Engine);
							settings.MatchCase = SavedSearch.MatchCase;
							settings.MatchEquivalentCharacters = SavedSearch.MatchEquivalentCharacters;
							settings.MatchWholeWord = SavedSearch.MatchWholeWord;
							// The engine runs over a one-element array, so the result holds at
							// most this reference.
							List<Reference> result = await Search.QueryEngine.CollectAsync(new Reference[] { reference }, query, settings);
							// A null result is treated as no hit. A hit adds the reference to
							// IncludeReferences if it is missing, and the inverted filter then
							// rejects it.
							if (result != null && result.Contains(reference))
							{
								if (!IncludeReferences.Contains(reference)) IncludeReferences.Add(reference);
								return false;
							}
							// A miss removes the reference from the hit list if present, and the
							// inverted filter then keeps it.
							if (IncludeReferences.Contains(reference)) IncludeReferences.Remove(reference);
							return true;
						}
						finally
						{
							// Restored in finally, so an exception thrown while parsing or by the
							// awaited search does not leave list events switched off.
							_eventsEnabled = eventsEnabledBefore;
						}
					}
					// Without requery the inverted answer comes from the stored hit list alone.
					return !IncludeReferences.Contains(reference);
				case ReferenceFilterTypeInternal.SeriesTitle:
					return !(reference.SeriesTitle == SeriesTitle);
				case ReferenceFilterTypeInternal.ReferencesInPublication:
					// Membership in the current publication is answered by WordAddInBridge.
					// Observe subscribes to its change event so the filter refreshes when that set
					// changes.
					return !WordAddInBridge.ContainsPublicationReference(reference);
				case ReferenceFilterTypeInternal.ChildReferences:
					return !IncludeReferences.Contains(reference);
				default:
					// Types without a case of their own use the query if there is one, otherwise
					// an include list. With neither, the inverted filter matches nothing.
					if (Query != null) return !await Query.IsMatchAsync(reference);
					if (IncludeReferences != null) return !IncludeReferences.Contains(reference);
					return false;
				}
			}
			// Plain, non-inverted matching.
			switch (FilterTypeInternal)
			{
			case ReferenceFilterTypeInternal.All:
				return true;
			case ReferenceFilterTypeInternal.Category:
				return reference.Categories.Contains(Category);
			case ReferenceFilterTypeInternal.CategoryAndSubcategories:
				return Category.
					TraverseHierarchy(c => c.HasChildren, c => c.Categories).
						Join(reference.Categories, c => c, rc => rc, (c, rc) => c).
						Any();
			case ReferenceFilterTypeInternal.ExcludeReferences:
				return !ExcludeReferences.Contains(reference);
			case ReferenceFilterTypeInternal.Group:
				return reference.Groups.Contains(Group);
			case ReferenceFilterTypeInternal.Keyword:
				return reference.Keywords.Contains(Keyword);
			case ReferenceFilterTypeInternal.ImportGroup:
				return ImportGroup.References.Contains(reference);
			case ReferenceFilterTypeInternal.Label1:
				return reference.HasLabel1;
			case ReferenceFilterTypeInternal.Label2:
				return reference.HasLabel2;
			case ReferenceFilterTypeInternal.Library:
				// A reference matches when any of its locations points at the filtered library.
				return reference.Locations.Any(item => item.Library == Library);
			case ReferenceFilterTypeInternal.Periodical:
				return reference.Periodical == Periodical;
			case ReferenceFilterTypeInternal.Person:
				return reference.GetPersons().Contains(Person);
			case ReferenceFilterTypeInternal.Publisher:
				return reference.Publishers.Contains(Publisher);
			case ReferenceFilterTypeInternal.ReferencesInPublication:
				return WordAddInBridge.ContainsPublicationReference(reference);
				case ReferenceFilterTypeInternal.ReferencesWithNoCategory:
					// With tracking suspended the filter passes everything. Otherwise only
					// references with no categories match. The next two cases follow the same
					// pattern for groups and keywords.
					if (reference.Project.IsTrackingOfReferencesWithNoCategorySuspended) return true;
					return !reference.Categories.Any();
				case ReferenceFilterTypeInternal.ReferencesWithNoGroup:
					if (reference.Project.IsTrackingOfReferencesWithNoGroupSuspended) return true;
					return !reference.Groups.Any();
				case ReferenceFilterTypeInternal.ReferencesWithNoKeyword:
					if (reference.Project.IsTrackingOfReferencesWithNoKeywordSuspended) return true;
					return !reference.Keywords.Any();
				case ReferenceFilterTypeInternal.ReferenceType:
				return reference.ReferenceType == ReferenceType;
			case ReferenceFilterTypeInternal.SavedSearch:
				// Same requery procedure as in the inverted branch, with the results swapped: a
				// hit returns true, a miss returns false.
				if (requery && SavedSearch != null)
				{
					bool eventsEnabledBefore = _eventsEnabled;
					try
					{
						_eventsEnabled = false;
						ZenlaNia.Citavi.Search.Query query = Search.QueryParser.Parse("full", SavedSearch.Query, false);
						var settings = Search.QueryEngine.GetDefaultSettings(Program.Engine);
						settings.MatchCase = SavedSearch.MatchCase;
						settings.MatchEquivalentCharacters = SavedSearch.MatchEquivalentCharacters;
						settings.MatchWholeWord = SavedSearch.MatchWholeWord;
						List<Reference> result = await Search.QueryEngine.CollectAsync(new Reference[] { reference }, query, settings);
						if (result != null && result.Contains(reference))
						{
							if (!IncludeReferences.Contains(reference)) IncludeReferences.Add(reference);
							return true;
						}
						if (IncludeReferences.Contains(reference)) IncludeReferences.Remove(reference);
						return false;
					}
					finally
					{
						_eventsEnabled = eventsEnabledBefore;
					}
				}
				return IncludeReferences.Contains(reference);
			case ReferenceFilterTypeInternal.SeriesTitle:
				return reference.SeriesTitle == SeriesTitle;
			case ReferenceFilterTypeInternal.ChildReferences:
				return IncludeReferences.Contains(reference);
			default:
				// Fallback as in the inverted branch. With neither a query nor an include list,
				// every reference matches.
				if (Query != null) return await Query.IsMatchAsync(reference);
				if (IncludeReferences != null) return IncludeReferences.Contains(reference);
				return true;
			}
		}

		/// <summary>
		/// Starts or stops observing the filtered objects.
		/// </summary>
		/// <param name="start">if set to <c>true</c> [start].</param>
		private void Observe(bool start)
		{
			// Stopping first drops every PropertyChanged subscriber, so nothing that follows
			// reaches the filter's listeners.
			if (!start) PropertyChanged = null;

			// A filter with an exclusion list watches only that list and returns, whatever its
			// type.
			if (ExcludeReferences != null)
			{
				if (start)
				{
					ExcludeReferences.CollectionChanged += ExcludeOrIncludeReferences_CollectionChanged;
				}
				else
				{
					ExcludeReferences.CollectionChanged -= ExcludeOrIncludeReferences_CollectionChanged;
					// The handler is detached before Clear, so the clear does not reach
					// ExcludeOrIncludeReferences_CollectionChanged. That handler would otherwise
					// see an empty list and try to remove the filter from its set.
					ExcludeReferences.Clear();
					ExcludeReferences = null;
				}
				return;
			}
			else if (IncludeReferences != null)
			{
				if (start)
				{
					IncludeReferences.CollectionChanged += ExcludeOrIncludeReferences_CollectionChanged;
				}
				else
				{
					IncludeReferences.CollectionChanged -= ExcludeOrIncludeReferences_CollectionChanged;
					IncludeReferences.Clear();
					IncludeReferences = null;
				}

				// Include-list filters stop here, except SavedSearch, which goes on to the switch
				// to watch the saved search as well.
				if (FilterTypeInternal != ReferenceFilterTypeInternal.SavedSearch) return;
			}

			// Entity-based types watch the project collection that holds their entity. Removal or
			// reset there can drop the filter, and a rename clears the cached texts. Types with no
			// case here subscribe to nothing further.
			switch (FilterTypeInternal)
			{
			case ReferenceFilterTypeInternal.Category:
				if (start)
				{
					// Without a live project there is nothing to subscribe to. The same check on
					// stop also skips the unsubscribe, and in that case the Category reference is
					// kept.
					if (this.Category == null || this.Category.Project == null || this.Category.Project.IsDisposed) return;
					this.Category.Project.CategoriesChanged += Project_AllCategoriesChanged;
				}
				else
				{
					if (this.Category == null || this.Category.Project == null || this.Category.Project.IsDisposed) return;
					this.Category.Project.CategoriesChanged -= Project_AllCategoriesChanged;
					// Stopping also drops the entity reference once the handler is detached. The
					// other entity cases below do the same.
					this.Category = null;
				}
				break;
			case ReferenceFilterTypeInternal.Group:
				if (start)
				{
					if (Group == null || Group.Project == null || Group.Project.IsDisposed) return;
					Group.Project.Groups.CollectionChanged += ProjectGroups_CollectionChanged;
				}
				else
				{
					if (Group == null || Group.Project == null || Group.Project.IsDisposed) return;
					Group.Project.Groups.CollectionChanged -= ProjectGroups_CollectionChanged;
					Group = null;
				}
				break;
			case ReferenceFilterTypeInternal.ImportGroup:
				if (start)
				{
					if (ImportGroup == null || ImportGroup.Project == null || ImportGroup.Project.IsDisposed) return;
					ImportGroup.Project.ImportGroups.CollectionChanged += ProjectImportGroups_CollectionChanged;
				}
				else
				{
					if (ImportGroup == null || ImportGroup.Project == null || ImportGroup.Project.IsDisposed) return;
					ImportGroup.Project.ImportGroups.CollectionChanged -= ProjectImportGroups_CollectionChanged;
					ImportGroup = null;
				}
				break;
			case ReferenceFilterTypeInternal.Keyword:
				if (start)
				{
					if (Keyword == null || Keyword.Project == null || Keyword.Project.IsDisposed) return;
					Keyword.Project.Keywords.CollectionChanged += ProjectKeywords_CollectionChanged;
				}
				else
				{
					if (Keyword == null || Keyword.Project == null || Keyword.Project.IsDisposed) return;
					Keyword.Project.Keywords.CollectionChanged -= ProjectKeywords_CollectionChanged;
					Keyword = null;
				}
				break;
			case ReferenceFilterTypeInternal.Library:
				if (start)
				{
					if (Library == null || Library.Project == null || Library.Project.IsDisposed) return;
					Library.Project.Libraries.CollectionChanged += ProjectLibraries_CollectionChanged;
				}
				else
				{
					if (Library == null || Library.Project == null || Library.Project.IsDisposed) return;
					Library.Project.Libraries.CollectionChanged -= ProjectLibraries_CollectionChanged;
					Library = null;
				}
				break;
			case ReferenceFilterTypeInternal.Periodical:
				if (start)
				{
					if (Periodical == null || Periodical.Project == null || Periodical.Project.IsDisposed) return;
					Periodical.Project.Periodicals.CollectionChanged += ProjectPeriodicals_CollectionChanged;
				}
				else
				{
					if (Periodical == null || Periodical.Project == null || Periodical.Project.IsDisposed) return;
					Periodical.Project.Periodicals.CollectionChanged -= ProjectPeriodicals_CollectionChanged;
					Periodical = null;
				}
				break;
			case ReferenceFilterTypeInternal.Person:
				if (start)
				{
					if (Person == null || Person.Project == null || Person.Project.IsDisposed) return;
					Person.Project.Persons.CollectionChanged += ProjectPersons_CollectionChanged;
				}
				else
				{
					if (Person == null || Person.Project == null || Person.Project.IsDisposed) return;
					Person.Project.Persons.CollectionChanged -= ProjectPersons_CollectionChanged;
					Person = null;
				}
				break;
			case ReferenceFilterTypeInternal.Publisher:
				if (start)
				{
					if (Publisher == null || Publisher.Project == null || Publisher.Project.IsDisposed) return;
					Publisher.Project.Publishers.CollectionChanged += ProjectPublishers_CollectionChanged;
				}
				else
				{
					if (Publisher == null || Publisher.Project == null || Publisher.Project.IsDisposed) return;
					Publisher.Project.Publishers.CollectionChanged -= ProjectPublishers_CollectionChanged;
					Publisher = null;
				}
				break;
			case ReferenceFilterTypeInternal.ReferencesInPublication:
				if (start)
				{
					// Publication filters are refreshed whenever WordAddInBridge reports that the
					// publication's references changed.
					WordAddInBridge.PublicationReferencesChanged += WordAddInBridge_PublicationReferencesChanged;
				}
				else
				{
					WordAddInBridge.PublicationReferencesChanged -= WordAddInBridge_PublicationReferencesChanged;
				}
				break;
			case ReferenceFilterTypeInternal.SavedSearch:
				if (start)
				{
					// The saved search is watched for reset notifications. On stop it is
					// unsubscribed but kept, unlike the entity cases.
					SavedSearch.PropertyChanged += SavedSearch_PropertyChanged;
				}
				else
				{
					SavedSearch.PropertyChanged -= SavedSearch_PropertyChanged;
				}
				break;
			case ReferenceFilterTypeInternal.SeriesTitle:
				if (start)
				{
					if (SeriesTitle == null || SeriesTitle.Project == null || SeriesTitle.Project.IsDisposed) return;
					SeriesTitle.Project.SeriesTitles.CollectionChanged += ProjectSeriesTitles_CollectionChanged;
				}
				else
				{
					if (SeriesTitle == null || SeriesTitle.Project == null || SeriesTitle.Project.IsDisposed) return;
					SeriesTitle.Project.SeriesTitles.CollectionChanged -= ProjectSeriesTitles_CollectionChanged;
					SeriesTitle = null;
				}
				break;
			}
		}

		/// <summary>
		/// Refreshes this instance.
		/// </summary>
		public void Refresh()
		{
			// Raises a PropertyChanged with the reset-style args, the same kind
			// WordAddInBridge_PublicationReferencesChanged sends, so listeners re-evaluate the
			// filter as a whole.
			OnPropertyChanged(new ZenlaNia.Collections.PropertyChangedEventArgs<ReferenceFilter>(true));
		}

		/// <summary>
		/// Resets the name and description of the <see cref="ReferenceFilter" />. If the name and description have not been generated, they will be created again.
		/// </summary>
		internal void ResetDescription()
		{
			// Clears both caches without raising an event. The next read of Name or Description
			// rebuilds them from the current entity, count or resource text.
			this._name = null;
			this._description = null;
		}

		/// <summary>
		/// Returns a <see cref="System.String" /> that represents this instance.
		/// </summary>
		/// <returns>
		/// A <see cref="System.String" /> that represents this instance.
		/// </returns>
		public override string ToString()
		{
			// Builds a diagnostic string from "; "-prefixed parts. For example, a Keyword filter
			// given the name "Reading list" produces "; _givenName: Reading list;
			// ReferenceFilterTypeInternal.Keyword = " followed by the keyword's text.
			StringBuilder builder = new StringBuilder();

			if (!string.IsNullOrEmpty(_givenName)) builder.AppendFormat("; _givenName: {0}", _givenName);
			if (Query != null) builder.AppendFormat("; Query: {0}", Query.ToString());
			if (!string.IsNullOrEmpty(_name)) builder.AppendFormat("; _name: {0}", _name);

			switch (FilterTypeInternal)
			{
			case ReferenceFilterTypeInternal.All:
				builder.AppendFormat("; ReferenceFilterTypeInternal.All");
				break;
			case ReferenceFilterTypeInternal.Category:
				builder.AppendFormat("; ReferenceFilterTypeInternal.Category = {0}", Category.ToString());
				break;
			case ReferenceFilterTypeInternal.CategoryAndSubcategories:
				builder.AppendFormat("; ReferenceFilterTypeInternal.CategoryAndSubcategories = {0}", Category.ToString());
				break;
			case ReferenceFilterTypeInternal.CitedReferences:
				builder.AppendFormat("; ReferenceFilterTypeInternal.CitedReferences Count = {0}", IncludeReferences.Count.ToString());
				break;
			case ReferenceFilterTypeInternal.CopiedReferences:
				builder.AppendFormat("; ReferenceFilterTypeInternal.CopiedReferences Count = {0}", IncludeReferences.Count.ToString());
				break;
			case ReferenceFilterTypeInternal.DuplicateReferences:
				builder.AppendFormat("; ReferenceFilterTypeInternal.DuplicateReferences");
				break;
			case ReferenceFilterTypeInternal.ExcludeReferences:
				builder.AppendFormat("; ReferenceFilterTypeInternal.ExcludeReferences Count = {0}", ExcludeReferences.Count.ToString());
				break;
			case ReferenceFilterTypeInternal.Keyword:
				builder.AppendFormat("; ReferenceFilterTypeInternal.Keyword = {0}", Keyword.ToString());
				break;
			case ReferenceFilterTypeInternal.Group:
				builder.AppendFormat("; ReferenceFilterTypeInternal.Group = {0}", Group.ToString());
				break;
			case ReferenceFilterTypeInternal.ImportGroup:
				builder.AppendFormat("; ReferenceFilterTypeInternal.ImportGroup = {0}", ImportGroup.ToString());
				break;
			case ReferenceFilterTypeInternal.Label1:
				builder.AppendFormat("; ReferenceFilterTypeInternal.Label1");
				break;
			case ReferenceFilterTypeInternal.Label2:
				builder.AppendFormat("; ReferenceFilterTypeInternal.Label2");
				break;
			case ReferenceFilterTypeInternal.LastImport:
				builder.AppendFormat("; ReferenceFilterTypeInternal.LastImport");
				break;
			case ReferenceFilterTypeInternal.Library:
				builder.AppendFormat("; ReferenceFilterTypeInternal.Library = {0}", Library.ToString());
				break;
			case ReferenceFilterTypeInternal.LookupLocationsReferences:
				builder.AppendFormat("; ReferenceFilterTypeInternal.LookupLocationsReferences");
				break;
			case ReferenceFilterTypeInternal.MovedReferences:
				builder.AppendFormat("; ReferenceFilterTypeInternal.MovedReferences");
				break;
			case ReferenceFilterTypeInternal.Other:
				builder.AppendFormat("; ReferenceFilterTypeInternal.Other");
				break;
			case ReferenceFilterTypeInternal.Periodical:
				builder.AppendFormat("; ReferenceFilterTypeInternal.Periodical = {0}", Periodical.ToString());
				break;
			case ReferenceFilterTypeInternal.Person:
				builder.AppendFormat("; ReferenceFilterTypeInternal.Person = {0}", Person.ToString());
				break;
			case ReferenceFilterTypeInternal.Publisher:
				builder.AppendFormat("; ReferenceFilterTypeInternal.Publisher = {0}", Publisher.ToString());
				break;
			case ReferenceFilterTypeInternal.SavedSearch:
				builder.AppendFormat("; ReferenceFilterTypeInternal.SavedSearch = {0}", SavedSearch.ToString());
				break;
			case ReferenceFilterTypeInternal.Rating:
				builder.AppendFormat("; ReferenceFilterTypeInternal.Rating = {0}", _queryInfo);
				break;
			case ReferenceFilterTypeInternal.ReferencesWithNoCategory:
				builder.AppendFormat("; ReferenceFilterTypeInternal.ReferencesWithNoCategory");
				break;
				case ReferenceFilterTypeInternal.ReferencesWithNoKeyword:
					builder.AppendFormat("; ReferenceFilterTypeInternal.ReferencesWithNoKeyword");
					break;
				case ReferenceFilterTypeInternal.ReferenceType:
				// Reference types are shown here by their id, not by their localized name.
				builder.AppendFormat("; ReferenceFilterTypeInternal.ReferenceType = {0}", this.ReferenceType.ReferenceTypeId.ToString());
				break;
			case ReferenceFilterTypeInternal.SelectedReferences:
				builder.AppendFormat("; ReferenceFilterTypeInternal.SelectedReferences Count = {0}", IncludeReferences.Count.ToString());
				break;
			case ReferenceFilterTypeInternal.SeriesTitle:
				builder.AppendFormat("; ReferenceFilterTypeInternal.SeriesTitel = {0}", SeriesTitle.ToString());
				break;
			case ReferenceFilterTypeInternal.Year:
				builder.AppendFormat("; ReferenceFilterTypeInternal.Year = {0}", _queryInfo);
				break;
			default:
				// Every FilterTypeInternal value reaches some branch of this switch, the default
				// included. The builder is therefore never empty when the Substring below runs.
				builder.AppendFormat("; unknown ReferenceFilterTypeInternal: {0}", Resources.ResourceHelper.GetEnumName(FilterTypeInternal));
				break;
			}
			// Strips the leading "; " of the first part. In the example above the result starts
			// with "_givenName: Reading list".
			return builder.ToString().Substring(2);
		}
		#endregion

		#region Events

		/// <summary>
		/// Handles a changed exclude and include reference collection.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="ZenlaNia.Collections.CollectionChangedEventArgs<Reference>"/> instance containing the event data.</param>
		private void ExcludeOrIncludeReferences_CollectionChanged(object sender, ZenlaNia.Collections.CollectionChangedEventArgs<Reference> e)
		{
			// Changes made while a saved search is re-run are ignored.
			if (!_eventsEnabled) return;
			// Events from a filter not yet attached to a set, or already detached, are ignored.
			if (FilterSet == null) return;
			ZenlaNia.Collections.NotificationCollection<Reference> references = sender as ZenlaNia.Collections.NotificationCollection<Reference>;
			// The descriptor is chosen by comparing the sender with ExcludeReferences. Any other
			// sender is reported as an IncludeReferences change.
			ReferenceFilterPropertyDescriptor property = references == ExcludeReferences ? ReferenceFilterPropertyDescriptor.ExcludeReferences : ReferenceFilterPropertyDescriptor.IncludeReferences;
			switch (e.ChangeType)
			{
			case ZenlaNia.Collections.CollectionChangeType.Add:
				// Additions are forwarded together with the original collection args.
				OnPropertyChanged(property, null, e);
				break;
			case ZenlaNia.Collections.CollectionChangeType.Remove:
			case ZenlaNia.Collections.CollectionChangeType.Reset:
				// When a removal or reset leaves the list empty, the filter has nothing left to
				// select and takes itself out of its set instead of raising an event. Otherwise
				// the change is forwarded like an addition.
				if (!references.Any())
				{
					FilterSet.Filters.Remove(this);
				}
				else
					OnPropertyChanged(property, null, e);
				break;
			}
		}

		/// <summary>
		/// Handles changed publication references.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The e.</param>
		private void WordAddInBridge_PublicationReferencesChanged(object sender, ZenlaNia.Citavi.WordAddIn.Interop.PublicationCitaviEntitiesChanged e)
		{
			// Any change to the publication's references raises a reset-style change, so the set
			// re-runs matching for this filter.
			OnPropertyChanged(new ZenlaNia.Collections.PropertyChangedEventArgs<ReferenceFilter>(true));
		}

		/// <summary>
		/// Handles a changed all categories.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="ZenlaNia.Citavi.ProjectCategoriesEventArgs"/> instance containing the event data.</param>
		private void Project_AllCategoriesChanged(object sender, ProjectCategoriesEventArgs e)
		{
			// Category and CategoryAndSubcategories filters both route project category changes
			// through here once attached to a set.
			if (FilterSet == null) return;
			switch (e.ChangeType)
			{
			case ProjectCategoriesChangeType.AllCategoriesCollectionChanged:
				switch (e.CollectionChangedEventArgs.ChangeType)
				{
				case ZenlaNia.Collections.CollectionChangeType.PropertyChanged:
					// If neither Name nor Description has been generated yet, nothing stale is
					// cached, so a property change needs no handling.
					if (string.IsNullOrEmpty(_description) && string.IsNullOrEmpty(_name)) return;
					if (!e.CollectionChangedEventArgs.HasRecords) return;
					// Only a record about this filter's category matters. A reset of that record,
					// or a change to its Name property, invalidates both caches. Listeners then
					// receive a Description change with the old cached text.
					ZenlaNia.Collections.CollectionChangeRecord<Category> record = e.CollectionChangedEventArgs.Records.FirstOrDefault(r => r.Item == this.Category);
					if (record == null) return;
					if (record.Trigger.IsReset || record.Trigger.Property == ZenlaNia.Citavi.Metadata.CategoryPropertyDescriptor.Name)
					{
						string oldDescription = _description;
						_name = null;
						_description = null;
						OnPropertyChanged(ReferenceFilterPropertyDescriptor.Description, oldDescription);
					}
					break;
				case ZenlaNia.Collections.CollectionChangeType.Remove:
					// When the set handles category and keyword removals itself, this handler
					// leaves removal to the set.
					if (FilterSet.ProjectCategoryAndKeywordEventsHandledExternally) return;
					if (!e.CollectionChangedEventArgs.Records.Any(removedRecord => removedRecord.Item == this.Category)) return;
					// The filter removes itself when its category is among the removed records.
					FilterSet.Filters.Remove(this);
					break;
				case ZenlaNia.Collections.CollectionChangeType.Reset:
					if (FilterSet.ProjectCategoryAndKeywordEventsHandledExternally) return;
					// After a reset the whole category list may be new, so membership in the
					// project's AllCategories decides whether the filter stays.
					if (!FilterSet.Project.AllCategories.Contains(this.Category))
						FilterSet.Filters.Remove(this);
					break;
				}
				break;

			case ProjectCategoriesChangeType.CategoryRepositioned:
				// A reposition of this filter's category clears the caches in the same way as a
				// rename, but only when something has been cached.
				if (e.RepositionedCategory == this.Category)
				{
					if (string.IsNullOrEmpty(_description) && string.IsNullOrEmpty(_name)) return;
					string oldDescription = _description;
					_description = null;
					_name = null;
					OnPropertyChanged(ReferenceFilterPropertyDescriptor.Description, oldDescription);
				}
				break;
			}
		}

		/// <summary>
		/// Handles a changed collection of groups.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="ZenlaNia.Collections.CollectionChangedEventArgs<Group>"/> instance containing the event data.</param>
		private void ProjectGroups_CollectionChanged(object sender, ZenlaNia.Collections.CollectionChangedEventArgs<Group> e)
		{
			// Same pattern as the category handler for groups: a rename clears the caches, and
			// removal or reset drops the filter unless the set handles these events itself.
			if (FilterSet == null) return;
			switch (e.ChangeType)
			{
			case ZenlaNia.Collections.CollectionChangeType.PropertyChanged:
				if (string.IsNullOrEmpty(_description) && string.IsNullOrEmpty(_name)) return;
				if (!e.HasRecords) return;
				ZenlaNia.Collections.CollectionChangeRecord<Group> record = e.Records.FirstOrDefault(r => r.Item == this.Group);
				if (record == null) return;
				if (record.Trigger.IsReset || record.Trigger.Property == ZenlaNia.Citavi.Metadata.GroupPropertyDescriptor.Name)
				{
					string oldDescription = _description;
					_name = null;
					_description = null;
					OnPropertyChanged(ReferenceFilterPropertyDescriptor.Description, oldDescription);
				}
				break;
			case ZenlaNia.Collections.CollectionChangeType.Remove:
				if (FilterSet.ProjectCategoryAndKeywordEventsHandledExternally) return;
				if (!e.Records.Any(removedRecord => removedRecord.Item == this.Group)) return;
				FilterSet.Filters.Remove(this);
				break;
			case ZenlaNia.Collections.CollectionChangeType.Reset:
				if (FilterSet.ProjectCategoryAndKeywordEventsHandledExternally) return;
				if (!FilterSet.Project.Groups.Contains(this.Group))
					FilterSet.Filters.Remove(this);
				break;
			}
		}
		/// <summary>
		/// Handles a changed collection of ImportGroups.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="ZenlaNia.Collections.CollectionChangedEventArgs<ImportGroup>"/> instance containing the event data.</param>
		private void ProjectImportGroups_CollectionChanged(object sender, ZenlaNia.Collections.CollectionChangedEventArgs<ImportGroup> e)
		{
			// Import groups are checked only for removal and reset. Property changes are not
			// handled, so the cached name stays as first built.
			if (FilterSet == null) return;
			switch (e.ChangeType)
			{
			case ZenlaNia.Collections.CollectionChangeType.Remove:
				if (FilterSet.ProjectCategoryAndKeywordEventsHandledExternally) return;
				if (!e.Records.Any(removedRecord => removedRecord.Item == this.ImportGroup)) return;
				FilterSet.Filters.Remove(this);
				break;
			case ZenlaNia.Collections.CollectionChangeType.Reset:
				if (FilterSet.ProjectCategoryAndKeywordEventsHandledExternally) return;
				if (!FilterSet.Project.ImportGroups.Contains(this.ImportGroup))
					FilterSet.Filters.Remove(this);
				break;
			}
		}
		/// <summary>
		/// Handles a changed collection of keywords.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="ZenlaNia.Collections.CollectionChangedEventArgs<Keyword>"/> instance containing the event data.</param>
		private void ProjectKeywords_CollectionChanged(object sender, ZenlaNia.Collections.CollectionChangedEventArgs<Keyword> e)
		{
			// Keyword changes follow the same pattern as groups, including the
			// ProjectCategoryAndKeywordEventsHandledExternally check.
			if (FilterSet == null) return;
			switch (e.ChangeType)
			{
			case ZenlaNia.Collections.CollectionChangeType.PropertyChanged:
				if (string.IsNullOrEmpty(_description) && string.IsNullOrEmpty(_name)) return;
				if (!e.HasRecords) return;
				ZenlaNia.Collections.CollectionChangeRecord<Keyword> record = e.Records.FirstOrDefault(r => r.Item == this.Keyword);
				if (record == null) return;
				if (record.Trigger.IsReset || record.Trigger.Property == ZenlaNia.Citavi.Metadata.KeywordPropertyDescriptor.Name)
				{
					string oldDescription = _description;
					_name = null;
					_description = null;
					OnPropertyChanged(ReferenceFilterPropertyDescriptor.Description, oldDescription);
				}
				break;
			case ZenlaNia.Collections.CollectionChangeType.Remove:
				if (FilterSet.ProjectCategoryAndKeywordEventsHandledExternally) return;
				if (!e.Records.Any(removedRecord => removedRecord.Item == this.Keyword)) return;
				FilterSet.Filters.Remove(this);
				break;
			case ZenlaNia.Collections.CollectionChangeType.Reset:
				if (FilterSet.ProjectCategoryAndKeywordEventsHandledExternally) return;
				if (!FilterSet.Project.Keywords.Contains(this.Keyword))
					FilterSet.Filters.Remove(this);
				break;
			}
		}
		/// <summary>
		/// Handles a changed collection of libraries.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="ZenlaNia.Collections.CollectionChangedEventArgs<Library>"/> instance containing the event data.</param>
		private void ProjectLibraries_CollectionChanged(object sender, ZenlaNia.Collections.CollectionChangedEventArgs<Library> e)
		{
			// For libraries, a change to either Name or Abbreviation invalidates the caches.
			// Removal and reset drop the filter without consulting
			// ProjectCategoryAndKeywordEventsHandledExternally.
			if (FilterSet == null) return;
			switch (e.ChangeType)
			{
			case ZenlaNia.Collections.CollectionChangeType.PropertyChanged:
				if (string.IsNullOrEmpty(_description) && string.IsNullOrEmpty(_name)) return;
				if (!e.HasRecords) return;
				ZenlaNia.Collections.CollectionChangeRecord<Library> record = e.Records.FirstOrDefault(r => r.Item == this.Library);
				if (record == null) return;
				if (record.Trigger.IsReset || record.Trigger.Property == ZenlaNia.Citavi.Metadata.LibraryPropertyDescriptor.Name || record.Trigger.Property == ZenlaNia.Citavi.Metadata.LibraryPropertyDescriptor.Abbreviation)
				{
					string oldDescription = _description;
					_name = null;
					_description = null;
					OnPropertyChanged(ReferenceFilterPropertyDescriptor.Description, oldDescription);
				}
				break;
			case ZenlaNia.Collections.CollectionChangeType.Remove:
				// The filter removes itself whenever its library is among the removed records.
				if (!e.Records.Any(removedRecord => removedRecord.Item == this.Library)) return;
				FilterSet.Filters.Remove(this);
				break;
			case ZenlaNia.Collections.CollectionChangeType.Reset:
				if (!FilterSet.Project.Libraries.Contains(this.Library))
					FilterSet.Filters.Remove(this);
				break;
			}
		}

		/// <summary>
		/// Handles a changed collection of periodicals.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="ZenlaNia.Collections.CollectionChangedEventArgs<Periodical>"/> instance containing the event data.</param>
		private void ProjectPeriodicals_CollectionChanged(object sender, ZenlaNia.Collections.CollectionChangedEventArgs<Periodical> e)
		{
			// For periodicals, Name and StandardAbbreviation changes invalidate the caches.
			// Removal and reset drop the filter directly.
			if (FilterSet == null) return;
			switch (e.ChangeType)
			{
			case ZenlaNia.Collections.CollectionChangeType.PropertyChanged:
				if (string.IsNullOrEmpty(_description) && string.IsNullOrEmpty(_name)) return;
				if (!e.HasRecords) return;
				ZenlaNia.Collections.CollectionChangeRecord<Periodical> record = e.Records.FirstOrDefault(r => r.Item == this.Periodical);
				if (record == null) return;
				if (record.Trigger.IsReset || record.Trigger.Property == ZenlaNia.Citavi.Metadata.PeriodicalPropertyDescriptor.Name || record.Trigger.Property == ZenlaNia.Citavi.Metadata.PeriodicalPropertyDescriptor.StandardAbbreviation)
				{
					string oldDescription = _description;
					_name = null;
					_description = null;
					OnPropertyChanged(ReferenceFilterPropertyDescriptor.Description, oldDescription);
				}
				break;
			case ZenlaNia.Collections.CollectionChangeType.Remove:
				if (!e.Records.Any(removedRecord => removedRecord.Item == this.Periodical)) return;
				FilterSet.Filters.Remove(this);
				break;
			case ZenlaNia.Collections.CollectionChangeType.Reset:
				if (!FilterSet.Project.Periodicals.Contains(this.Periodical))
					FilterSet.Filters.Remove(this);
				break;
			}
		}
		/// <summary>
		/// Handles a changed collection of persons.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="ZenlaNia.Collections.CollectionChangedEventArgs<Person>"/> instance containing the event data.</param>
		private void ProjectPersons_CollectionChanged(object sender, ZenlaNia.Collections.CollectionChangedEventArgs<Person> e)
		{
			// For persons, a change to any of the five name parts (last, first, middle, prefix,
			// suffix) invalidates the caches, because Person.ToString() feeds Name and
			// Description.
			if (FilterSet == null) return;
			switch (e.ChangeType)
			{
			case ZenlaNia.Collections.CollectionChangeType.PropertyChanged:
				if (string.IsNullOrEmpty(_description) && string.IsNullOrEmpty(_name)) return;
				if (!e.HasRecords) return;
				ZenlaNia.Collections.CollectionChangeRecord<Person> record = e.Records.FirstOrDefault(r => r.Item == this.Person);
				if (record == null) return;
				if (record.Trigger.IsReset || record.Trigger.Property == ZenlaNia.Citavi.Metadata.PersonPropertyDescriptor.LastName || record.Trigger.Property == ZenlaNia.Citavi.Metadata.PersonPropertyDescriptor.FirstName || record.Trigger.Property == ZenlaNia.Citavi.Metadata.PersonPropertyDescriptor.MiddleName || record.Trigger.Property == ZenlaNia.Citavi.Metadata.PersonPropertyDescriptor.Prefix || record.Trigger.Property == ZenlaNia.Citavi.Metadata.PersonPropertyDescriptor.Suffix)
				{
					string oldDescription = _description;
					_name = null;
					_description = null;
					OnPropertyChanged(ReferenceFilterPropertyDescriptor.Description, oldDescription);
				}
				break;
			case ZenlaNia.Collections.CollectionChangeType.Remove:
				// A removed person drops the filter without consulting the set's external-handling
				// flag.
				if (!e.Records.Any(removedRecord => removedRecord.Item == this.Person)) return;
				FilterSet.Filters.Remove(this);
				break;
			case ZenlaNia.Collections.CollectionChangeType.Reset:
				if (!FilterSet.Project.Persons.Contains(this.Person))
					FilterSet.Filters.Remove(this);
				break;
			}
		}
		/// <summary>
		/// Handles a changed collection of publishers.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="ZenlaNia.Collections.CollectionChangedEventArgs<Publisher>"/> instance containing the event data.</param>
		private void ProjectPublishers_CollectionChanged(object sender, ZenlaNia.Collections.CollectionChangedEventArgs<Publisher> e)
		{
			// For publishers, only Name changes invalidate the caches. Removal and reset drop the
			// filter directly.
			if (FilterSet == null) return;
			switch (e.ChangeType)
			{
			case ZenlaNia.Collections.CollectionChangeType.PropertyChanged:
				if (string.IsNullOrEmpty(_description) && string.IsNullOrEmpty(_name)) return;
				if (!e.HasRecords) return;
				ZenlaNia.Collections.CollectionChangeRecord<Publisher> record = e.Records.FirstOrDefault(r => r.Item == this.Publisher);
				if (record == null) return;
				if (record.Trigger.IsReset || record.Trigger.Property == ZenlaNia.Citavi.Metadata.PublisherPropertyDescriptor.Name)
				{
					string oldDescription = _description;
					_name = null;
					_description = null;
					OnPropertyChanged(ReferenceFilterPropertyDescriptor.Description, oldDescription);
				}
				break;
			case ZenlaNia.Collections.CollectionChangeType.Remove:
				if (!e.Records.Any(removedRecord => removedRecord.Item == this.Publisher)) return;
				FilterSet.Filters.Remove(this);
				break;
			case ZenlaNia.Collections.CollectionChangeType.Reset:
				if (!FilterSet.Project.Publishers.Contains(this.Publisher))
					FilterSet.Filters.Remove(this);
				break;
			}
		}
		/// <summary>
		/// Handles a changed collection of series titles.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="ZenlaNia.Collections.CollectionChangedEventArgs<SeriesTitle>"/> instance containing the event data.</param>
		private void ProjectSeriesTitles_CollectionChanged(object sender, ZenlaNia.Collections.CollectionChangedEventArgs<SeriesTitle> e)
		{
			// For series titles, Name and StandardAbbreviation changes invalidate the caches.
			// Removal and reset drop the filter as for periodicals.
			if (FilterSet == null) return;
			switch (e.ChangeType)
			{
			case ZenlaNia.Collections.CollectionChangeType.PropertyChanged:
				if (string.IsNullOrEmpty(_description) && string.IsNullOrEmpty(_name)) return;
				if (!e.HasRecords) return;
				ZenlaNia.Collections.CollectionChangeRecord<SeriesTitle> record = e.Records.FirstOrDefault(r => r.Item == this.SeriesTitle);
				if (record == null) return;
				if (record.Trigger.IsReset || record.Trigger.Property == ZenlaNia.Citavi.Metadata.SeriesTitlePropertyDescriptor.Name || record.Trigger.Property == ZenlaNia.Citavi.Metadata.SeriesTitlePropertyDescriptor.StandardAbbreviation)
				{
					string oldDescription = _description;
					_name = null;
					_description = null;
					OnPropertyChanged(ReferenceFilterPropertyDescriptor.Description, oldDescription);
				}
				break;
			case ZenlaNia.Collections.CollectionChangeType.Remove:
				if (!e.Records.Any(removedRecord => removedRecord.Item == this.SeriesTitle)) return;
				FilterSet.Filters.Remove(this);
				break;
			case ZenlaNia.Collections.CollectionChangeType.Reset:
				if (!FilterSet.Project.SeriesTitles.Contains(this.SeriesTitle))
					FilterSet.Filters.Remove(this);
				break;
			}
		}

		/// <summary>
		/// Handles a changed saved search.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="ZenlaNia.Collections.PropertyChangedEventArgs<SavedSearch>"/> instance containing the event data.</param>
		private void SavedSearch_PropertyChanged(object sender, ZenlaNia.Collections.PropertyChangedEventArgs<SavedSearch> e)
		{
			// Only reset notifications from the saved search lead to Refresh. Individual property
			// changes of the saved search are ignored here.
			if (e.IsReset) Refresh();
		}
		#endregion
	}
}
