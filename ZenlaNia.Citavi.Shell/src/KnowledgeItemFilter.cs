/*
 * Decides whether a single knowledge item passes one filter criterion, and keeps that criterion's
 * display labels and change notifications current while it belongs to a KnowledgeItemFilterSet.
 * Each constructor picks a FilterTypeInternal and stores the one object that criterion needs, such
 * as a category, person, query, saved search or item list. IsMatchAsync switches on that type, and
 * Invert chooses a second switch with the opposite test. Name and Description build their labels
 * on first read and cache them in _name and _description. Assigning FilterSet calls Observe, which
 * subscribes to project collections or other sources. The handlers then clear the cached labels,
 * raise PropertyChanged, or remove the filter from its set when its target disappears.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Search;
using ZenlaNia.Citavi.WordAddIn.Interop;
using ZenlaNia.Collections;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Shell
{
  public class KnowledgeItemFilter : INotifyPropertyChanged<KnowledgeItemFilter>
  {
    #region Fields

    /// <summary>
    /// Stored only by the internal query constructor; no member shown here reads it.
    /// </summary>
    private String _queryInfo;
    /// <summary>
    /// Static, so it is shared by every instance: while true, the Category constructor ignores the
    /// Shift key and always builds a plain Category filter.
    /// </summary>
    internal static bool _ignoreShiftKey;
    /// <summary>
    /// Cache for Description, filled on first read and cleared by ResetDescription and by the
    /// project change handlers.
    /// </summary>
    String _description;
    /// <summary>
    /// Backing field for FilterSet; its setter allows one owning set at a time.
    /// </summary>
    KnowledgeItemFilterSet _filterSet;
    bool _invert;
    /// <summary>
    /// Label supplied by a constructor; when non-empty it takes precedence over every other source
    /// in Name and Description.
    /// </summary>
    String _givenName;
    /// <summary>
    /// Cache for Name, built on first read from the filter's target and cleared together with
    /// _description.
    /// </summary>
    String _name;

    #endregion

    #region Ctor

    /// <summary>
    /// Stores only the query and an optional label; FilterTypeInternal is not assigned here, so the
    /// query is evaluated by the default branches of IsMatchAsync and labelled by the Query
    /// branches of Name and Description.
    /// </summary>
    public KnowledgeItemFilter(Query query, string name = null)
    {
      Query = query;
      _givenName = name;
    }

    /// <summary>
    /// Lets internal callers pair a query with an explicit filter type.
    /// </summary>
    internal KnowledgeItemFilter(Query query, KnowledgeItemFilterTypeInternal filterTypeInternal, String queryInfo)
    {
      Query = query;
      FilterTypeInternal = filterTypeInternal;
      _queryInfo = queryInfo;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="KnowledgeItemFilter"/> class.
    /// </summary>
    /// <param name="knowledgeItems">The knowledgeItems.</param>
    /// <param name="exclude">if set to <c>true</c> the list of <see cref="KnowledgeItem"/> objects will be excluded from the search result.</param>
    public KnowledgeItemFilter(IList<KnowledgeItem> knowledgeItems, String name, Boolean exclude = false)
    {
      // An empty name is rejected as well as null, both with ArgumentNullException, because the
      // name is the only label this list filter gets.
      if (String.IsNullOrEmpty(name))
        throw new ArgumentNullException("name");

      // With exclude, the items go to ExcludeKnowledgeItems and the type is set to match. Without
      // it, only IncludeKnowledgeItems is filled and FilterTypeInternal is left unassigned.
      if (exclude)
      {
        FilterTypeInternal = KnowledgeItemFilterTypeInternal.ExcludeKnowledgeItems;
        // The list is passed into a NotificationCollection so that Observe can later subscribe to
        // its CollectionChanged event.
        ExcludeKnowledgeItems = new NotificationCollection<KnowledgeItem>(false, true, false, true, knowledgeItems);
      }
      else
        IncludeKnowledgeItems = new NotificationCollection<KnowledgeItem>(false, true, false, true, knowledgeItems);

      _givenName = name;
    }

    /// <summary>
    /// The items are the saved search's current hits. IsMatchAsync with requery later adds items to
    /// or removes items from IncludeKnowledgeItems, so the list is kept up to date one item at a
    /// time.
    /// </summary>
    internal KnowledgeItemFilter(IEnumerable<KnowledgeItem> knowledgeItems, SavedSearch savedSearch)
    {
      IncludeKnowledgeItems = new NotificationCollection<KnowledgeItem>(false, true, false, true, knowledgeItems);
      // Taking the saved search's name as the given name makes Name and Description return it
      // directly instead of building a label.
      _givenName = savedSearch.Name;
      SavedSearch = savedSearch;
      FilterTypeInternal = KnowledgeItemFilterTypeInternal.SavedSearch;
    }

    /// <summary>
    /// Every type other than ExcludeKnowledgeItems puts the list into IncludeKnowledgeItems, so the
    /// caller decides how the list is read.
    /// </summary>
    internal KnowledgeItemFilter(IList<KnowledgeItem> knowledgeItems, KnowledgeItemFilterTypeInternal filterTypeInternal)
    {
      FilterTypeInternal = filterTypeInternal;
      if (filterTypeInternal == KnowledgeItemFilterTypeInternal.ExcludeKnowledgeItems)
        ExcludeKnowledgeItems = new NotificationCollection<KnowledgeItem>(false, true, false, true, knowledgeItems);
      else
        IncludeKnowledgeItems = new NotificationCollection<KnowledgeItem>(false, true, false, true, knowledgeItems);
    }

    /// <summary>
    /// The kind of category filter depends on the keyboard at the moment of construction.
    /// </summary>
    public KnowledgeItemFilter(Category category)
    {
      Category = category;
      // Example: with _ignoreShiftKey false and Shift held, the test is false, so
      // CategoryAndSubcategories is chosen. Without Shift, or with _ignoreShiftKey true, a plain
      // Category filter results.
      FilterTypeInternal = (_ignoreShiftKey || (Control.ModifierKeys & Keys.Shift) != Keys.Shift) ? KnowledgeItemFilterTypeInternal.Category : KnowledgeItemFilterTypeInternal.CategoryAndSubcategories;
    }

    public KnowledgeItemFilter(Group group)
    {
      Group = group;
      FilterTypeInternal = KnowledgeItemFilterTypeInternal.Group;
    }

    public KnowledgeItemFilter(Keyword keyword)
    {
      Keyword = keyword;
      FilterTypeInternal = KnowledgeItemFilterTypeInternal.Keyword;
    }

    /// <summary>
    /// At least one of the two contacts is required; passing both as null throws
    /// NotSupportedException.
    /// </summary>
    public KnowledgeItemFilter(ContactInfo created, ContactInfo modified)
    {
      if (created == null && modified == null)
        throw new NotSupportedException("created or modifed must not be null");

      // Only the contact keys are kept; a missing side becomes null, and IsMatchAsync uses that
      // null to decide which field to compare.
      CreatedBy = created?.Key;
      ModifiedBy = modified?.Key;
      FilterTypeInternal = KnowledgeItemFilterTypeInternal.CreatedByModifiedBy;

      // Automatically generate a sensible name:
      if (created != null && modified != null)
      {
        // The same contact object on both sides gets one combined label, for example the
        // created-or-modified label followed by the full name. Different contacts get a label with
        // two parts joined by " / ".
        if (created == modified)
        {
          _givenName = Enums.VirtualSearchFieldType_CreatedOrModifiedBy + " " + created.FullName;
        }
        else
        {
          _givenName = Enums.VirtualSearchFieldType_CreatedBy + " " + created.FullName + " / " + Enums.VirtualSearchFieldType_ModifiedBy + " " + modified.FullName;
        }
      }
      else if (created != null)
      {
        _givenName = Enums.VirtualSearchFieldType_CreatedBy + " " + created.FullName;
      }
      else if (modified != null)
      {
        _givenName = Enums.VirtualSearchFieldType_ModifiedBy + " " + modified.FullName;
      }
    }

    public KnowledgeItemFilter(Periodical periodical)
    {
      Periodical = periodical;
      FilterTypeInternal = KnowledgeItemFilterTypeInternal.Periodical;
    }

    public KnowledgeItemFilter(Person person)
    {
      Person = person;
      FilterTypeInternal = KnowledgeItemFilterTypeInternal.Person;
    }

    public KnowledgeItemFilter(KnowledgeItemType knowledgeItemType)
    {
      KnowledgeItemType = knowledgeItemType;
      FilterTypeInternal = KnowledgeItemFilterTypeInternal.KnowledgeItemType;
    }

    public KnowledgeItemFilter(QuotationType quotationType)
    {
      QuotationType = quotationType;
      FilterTypeInternal = KnowledgeItemFilterTypeInternal.QuotationType;
    }

    public KnowledgeItemFilter(SeriesTitle seriesTitle)
    {
      SeriesTitle = seriesTitle;
      FilterTypeInternal = KnowledgeItemFilterTypeInternal.SeriesTitle;
    }
    /// <summary>
    /// Builds filters that need no target object; the Other type is rejected up front.
    /// </summary>
    public KnowledgeItemFilter(KnowledgeItemFilterType filterType)
    {
      if (filterType == KnowledgeItemFilterType.Other)
        throw new ArgumentException("Cannot create a knowledgeItem filter with filtertype 'Other'.");

      // FilterType is kept as given, and the switch maps it to the internal type used for
      // matching. A value not listed here leaves FilterTypeInternal unassigned.
      FilterType = filterType;
      switch (filterType)
      {
        case KnowledgeItemFilterType.KnowledgeItemsInPublication:
          FilterTypeInternal = KnowledgeItemFilterTypeInternal.KnowledgeItemsInPublication;
          break;
        case KnowledgeItemFilterType.KnowledgeItemsWithNoCategory:
          FilterTypeInternal = KnowledgeItemFilterTypeInternal.KnowledgeItemsWithNoCategory;
          break;
        case KnowledgeItemFilterType.KnowledgeItemsWithNoGroup:
          FilterTypeInternal = KnowledgeItemFilterTypeInternal.KnowledgeItemsWithNoGroup;
          break;
        case KnowledgeItemFilterType.KnowledgeItemsWithNoKeyword:
          FilterTypeInternal = KnowledgeItemFilterTypeInternal.KnowledgeItemsWithNoKeyword;
          break;
        case KnowledgeItemFilterType.KnowledgeItemTypeQuotation:
          FilterTypeInternal = KnowledgeItemFilterTypeInternal.Quotations;
          break;
        case KnowledgeItemFilterType.KnowledgeItemTypeThought:
          FilterTypeInternal = KnowledgeItemFilterTypeInternal.Thoughts;
          break;
      }
    }

    /// <summary>
    /// Matches knowledge items through their Reference, which is tested against the given reference
    /// filter set.
    /// </summary>
    public KnowledgeItemFilter(ReferenceFilterSet referenceFilterSet)
    {
      FilterTypeInternal = KnowledgeItemFilterTypeInternal.ReferenceFilterSet;
      ReferenceFilterSet = referenceFilterSet;
    }
    #endregion

    #region Properties

    public Category Category { get; private set; }

    public String CreatedBy { get; private set; }

    /// <summary>
    /// The order is: given name first, then a label built from Query, then a label built for the
    /// type and cached in _description. The Query label is built again on every read and is never
    /// cached.
    /// </summary>
    public String Description
    {
      get
      {
        // The given name is set by the constructor. So we must return early.
        if (!String.IsNullOrEmpty(_givenName))
          return _givenName;

        // When there is no given name, and the description is empty we can ask the filter:
        // If the filter contains a Query we construct the description from there.
        if (Query != null)
          return $"{ZenlaNia.Resources.Strings.Search}: {Query}";

        // The cached text is rebuilt only while it is empty, so a target renamed after the first
        // read keeps showing the old text until a handler or ResetDescription clears the cache.
        if (String.IsNullOrEmpty(_description))
        {
          switch (FilterTypeInternal)
          {
            case KnowledgeItemFilterTypeInternal.Category:
              _description = $"{Enums.KnowledgeItemFilterTypeInternal_Category}: {Category}";
              break;

            case KnowledgeItemFilterTypeInternal.CategoryAndSubcategories:
              _description = $"{Enums.KnowledgeItemFilterTypeInternal_CategoryAndSubcategories}: {Category}";
              break;

            case KnowledgeItemFilterTypeInternal.Group:
              _description = $"{Enums.KnowledgeItemFilterTypeInternal_Group}: {Group}";
              break;

            case KnowledgeItemFilterTypeInternal.Keyword:
              _description = $"{Enums.KnowledgeItemFilterTypeInternal_Keyword}: {Keyword}";
              break;

            case KnowledgeItemFilterTypeInternal.KnowledgeItemType:
              _description = $"{Enums.KnowledgeItemFilterTypeInternal_KnowledgeItemType}: {KnowledgeItemType.GetEnumName()}";
              break;

            case KnowledgeItemFilterTypeInternal.Periodical:
              _description = $"{Enums.KnowledgeItemFilterTypeInternal_Periodical}: {Periodical}";
              break;

            case KnowledgeItemFilterTypeInternal.Person:
              _description = $"{Enums.KnowledgeItemFilterTypeInternal_Person}: {Person}";
              break;

            case KnowledgeItemFilterTypeInternal.SavedSearch:
              _description = $"{Enums.KnowledgeItemFilterTypeInternal_SavedSearch}: {SavedSearch}";
              break;

            case KnowledgeItemFilterTypeInternal.SeriesTitle:
              _description = $"{Enums.KnowledgeItemFilterTypeInternal_SeriesTitle}: {SeriesTitle}";
              break;

            case KnowledgeItemFilterTypeInternal.QuotationType:
              // Unlike the other cases, the prefix comes from the enum name of the internal type,
              // not from a resource string.
              _description = $"{KnowledgeItemFilterTypeInternal.QuotationType.GetEnumName()}: {QuotationType.GetEnumName()}";
              break;

            case KnowledgeItemFilterTypeInternal.ReferenceFilterSet:
              // Uses the reference filter set's own description as the whole label, without a
              // prefix.
              _description = ReferenceFilterSet.Description;
              break;

            default:
              // Types without their own label fall back to Name, which then fills the _name cache
              // as well.
              _description = Name;
              break;
          }
        }
        return _description;
      }
    }

    public NotificationCollection<KnowledgeItem> ExcludeKnowledgeItems { get; private set; }

    /// <summary>
    /// Gets the FilterSet this filter belongs to. There must be only one filter set change. If you try to change this property to another filter that the old filter set this property is set to, this will cause an exception.
    /// </summary>
    public KnowledgeItemFilterSet FilterSet
    {
      get { return _filterSet; }
      // The setter is internal, so only code in this assembly can attach the filter to a set or
      // detach it.
      internal set
      {
        // Null and the current set are always accepted. Only a switch from one non-null set to a
        // different non-null set throws, for example set A followed by set B.
        if (value != null && _filterSet != null && _filterSet != value)
          throw new ArgumentException("Cannot change a the FilterSet value.");

        _filterSet = value;
        // Attaching starts observation of the target's sources. Detaching clears every
        // PropertyChanged subscriber and drops the item collections.
        Observe(_filterSet != null);
      }
    }

    /// <summary>
    /// Drives the switches in IsMatchAsync, Name, Description, Observe and ToString; the
    /// constructors set it and it never changes afterwards.
    /// </summary>
    internal KnowledgeItemFilterTypeInternal FilterTypeInternal { get; private set; }

    /// <summary>
    /// Set only by the constructor that takes a KnowledgeItemFilterType.
    /// </summary>
    public KnowledgeItemFilterType FilterType { get; private set; }

    public Group Group { get; private set; }

    public NotificationCollection<KnowledgeItem> IncludeKnowledgeItems { get; private set; }

    /// <summary>
    /// Selects the inverted switch in IsMatchAsync. Changing it raises PropertyChanged with the old
    /// value, so the owning set can re-evaluate.
    /// </summary>
    public Boolean Invert
    {
      get { return _invert; }
      set
      {
        // Setting the current value again raises no event.
        if (value != _invert)
        {
          bool oldValue = _invert;
          _invert = value;

          OnPropertyChanged(new PropertyChangedEventArgs<KnowledgeItemFilter>(KnowledgeItemFilterPropertyDescriptor.Invert, oldValue));
        }
      }
    }

    public Keyword Keyword { get; private set; }

    public KnowledgeItemType KnowledgeItemType { get; private set; }

    public String ModifiedBy { get; private set; }

    /// <summary>
    /// Follows the same order as Description, but without prefixes: given name, then the query
    /// text, then a label built from the target and cached in _name.
    /// </summary>
    public String Name
    {
      get
      {
        // The given name is set by the constructor. So we must return early.
        if (!String.IsNullOrEmpty(_givenName))
          return _givenName;

        // When there is no given name, and the description is empty we can ask the filter:
        // If the filter contains a Query we construct the description from there.
        if (Query != null)
          return Query.ToString();

        if (String.IsNullOrEmpty(_name))
        {
          switch (FilterTypeInternal)
          {
            case KnowledgeItemFilterTypeInternal.Category:
              _name = Category.ToString();
              break;

            case KnowledgeItemFilterTypeInternal.ExcludeKnowledgeItems:
              // A count of exactly one uses the singular resource. Any other count, for example 3,
              // is formatted into the plural resource as {0}.
              _name = ExcludeKnowledgeItems.Count == 1 ? Enums.KnowledgeItemFilterTypeInternal_ExcludeKnowledgeItems_Singular : string.Format(Enums.KnowledgeItemFilterTypeInternal_ExcludeKnowledgeItems, ExcludeKnowledgeItems.Count);
              break;

            case KnowledgeItemFilterTypeInternal.Group:
              _name = Group.ToString();
              break;

            case KnowledgeItemFilterTypeInternal.Keyword:
              _name = Keyword.ToString();
              break;

            case KnowledgeItemFilterTypeInternal.KnowledgeItemType:
              _name = KnowledgeItemType.GetEnumName();
              break;

            case KnowledgeItemFilterTypeInternal.Periodical:
              _name = Periodical.ToString();
              break;

            case KnowledgeItemFilterTypeInternal.Person:
              _name = Person.ToString();
              break;

            case KnowledgeItemFilterTypeInternal.SavedSearch:
              _name = SavedSearch.ToString();
              break;

            case KnowledgeItemFilterTypeInternal.QuotationType:
              _name = QuotationType.GetEnumName();
              break;

            case KnowledgeItemFilterTypeInternal.SeriesTitle:
              _name = SeriesTitle.ToString();
              break;

            case KnowledgeItemFilterTypeInternal.ReferenceFilterSet:
              _name = ReferenceFilterSet.Name;
              break;

            default:
              // Types without a target object, such as the "no category" filters, use the name of
              // the enum value.
              _name = FilterTypeInternal.GetEnumName();
              break;
          }
        }
        return _name;
      }
    }

    public Periodical Periodical { get; private set; }

    public Person Person { get; private set; }

    public Query Query { get; private set; }

    public QuotationType QuotationType { get; private set; }

    public SavedSearch SavedSearch { get; private set; }

    public SeriesTitle SeriesTitle { get; private set; }


    /// <summary>
    /// Gets or sets the reference filter set.
    /// </summary>
    /// <value>
    /// The reference filter set.
    /// </value>
    public ReferenceFilterSet ReferenceFilterSet { get; set; }

    #endregion

    #region Events

    /// <summary>
    /// The attribute targets the compiler-generated delegate field, so subscribers are not
    /// serialized with the filter.
    /// </summary>
    [field: NonSerialized]
    public event PropertyChangedEventHandler<KnowledgeItemFilter> PropertyChanged;

    /// <summary>
    /// The other overloads and the event handlers all raise PropertyChanged through this event, so
    /// subscribers see every change as one PropertyChangedEventArgs stream.
    /// </summary>
    protected virtual void OnPropertyChanged(PropertyChangedEventArgs<KnowledgeItemFilter> e)
    {
      PropertyChanged?.Invoke(this, e);
    }

    protected virtual void OnPropertyChanged(KnowledgeItemFilterPropertyDescriptor property, Object oldValue)
    {
      PropertyChanged?.Invoke(this, new PropertyChangedEventArgs<KnowledgeItemFilter>(property, oldValue));
    }

    /// <summary>
    /// Carries the collection change that caused the notification, so listeners can see which items
    /// were added or removed.
    /// </summary>
    protected virtual void OnPropertyChanged(KnowledgeItemFilterPropertyDescriptor property, Object oldValue, ICollectionChangedEventArgs collectionChangedTrigger)
    {
      PropertyChanged?.Invoke(this, new PropertyChangedEventArgs<KnowledgeItemFilter>(property, oldValue, collectionChangedTrigger));
    }
    #endregion

    #region Methods

    /// <summary>
    /// Cleared while IsMatchAsync re-runs a saved search. Changes it makes to IncludeKnowledgeItems
    /// then reach ExcludeOrIncludeKnowledgeItems_CollectionChanged but are ignored there.
    /// </summary>
    private bool _eventsEnabled = true;
    /// <summary>
    /// FilterSet must be set before this is called, because its IsSuspended flag is read first. A
    /// suspended set lets every item pass. Otherwise one of two switches runs, chosen by Invert.
    /// The inverted switch is not always the exact negation of the normal one: suspended tracking
    /// returns true in both, and several reference-based cases reject items without a Reference in
    /// both.
    /// </summary>
    public async System.Threading.Tasks.Task<bool> IsMatchAsync(KnowledgeItem knowledgeItem, bool requery = false)
    {
      if (FilterSet.IsSuspended)
        return true;

      if (Invert)
      {
        switch (FilterTypeInternal)
        {
          case KnowledgeItemFilterTypeInternal.All:
            return false;

          case KnowledgeItemFilterTypeInternal.Category:
            return !knowledgeItem.Categories.Contains(Category);

          case KnowledgeItemFilterTypeInternal.CategoryAndSubcategories:
            // Joins the item's categories with the categories that TraverseHierarchy yields from
            // Category, following Categories wherever HasChildren is true. Any shared element
            // counts as a hit, which the inverted case then negates.
            return !(knowledgeItem.Categories.Join(Category.TraverseHierarchy(c => c.HasChildren, c => c.Categories), c => c, kc => kc, (c, kc) => c).Any());

          case KnowledgeItemFilterTypeInternal.CreatedByModifiedBy:
            // Only a creator given: compare creators, with invariant culture and case ignored.
            // Only a modifier given: compare modifiers. Both given: the code below applies.
            if (String.IsNullOrEmpty(ModifiedBy))
              return !String.Equals(knowledgeItem.CreatedBy, CreatedBy, StringComparison.InvariantCultureIgnoreCase);

            if (String.IsNullOrEmpty(CreatedBy))
              return !String.Equals(knowledgeItem.ModifiedBy, ModifiedBy, StringComparison.InvariantCultureIgnoreCase);

            // With both sides given, the inverted filter keeps an item only when both the creator
            // and the modifier differ.
            return !String.Equals(knowledgeItem.CreatedBy, CreatedBy, StringComparison.InvariantCultureIgnoreCase) && !String.Equals(knowledgeItem.ModifiedBy, ModifiedBy, StringComparison.InvariantCultureIgnoreCase);

          case KnowledgeItemFilterTypeInternal.Group:
            return !knowledgeItem.Groups.Contains(Group);

          case KnowledgeItemFilterTypeInternal.ExcludeKnowledgeItems:
            // Inverted, the exclusion list becomes a whitelist: only the listed items pass.
            return ExcludeKnowledgeItems.Contains(knowledgeItem);

          case KnowledgeItemFilterTypeInternal.Keyword:
            return !knowledgeItem.Keywords.Contains(Keyword);

          case KnowledgeItemFilterTypeInternal.KnowledgeItemsWithNoCategory:
            // While the project suspends this tracking, the filter lets every item through, as the
            // normal branch does too.
            if (knowledgeItem.Project.IsTrackingOfKnowledgeItemsWithNoCategorySuspended)
              return true;

            return knowledgeItem.Categories.Any();

          case KnowledgeItemFilterTypeInternal.KnowledgeItemsWithNoGroup:
            if (knowledgeItem.Project.IsTrackingOfKnowledgeItemsWithNoGroupSuspended)
              return true;

            return knowledgeItem.Groups.Any();

          case KnowledgeItemFilterTypeInternal.KnowledgeItemsWithNoKeyword:
            if (knowledgeItem.Project.IsTrackingOfKnowledgeItemsWithNoKeywordSuspended)
              return true;

            return knowledgeItem.Keywords.Any();

          case KnowledgeItemFilterTypeInternal.KnowledgeItemType:
            return knowledgeItem.KnowledgeItemType != KnowledgeItemType;

          case KnowledgeItemFilterTypeInternal.KnowledgeItemsInPublication:
            // Publication membership is answered by WordAddInBridge.
            return !WordAddInBridge.ContainsPublicationKnowledgeItem(knowledgeItem);

          case KnowledgeItemFilterTypeInternal.Periodical:
            // An item matches the periodical only if it has a Reference that has the Periodical
            // core field and that field equals Periodical. Every other item passes the inverted
            // filter, including items without a Reference.
            return !(knowledgeItem.Reference != null && knowledgeItem.Reference.HasCoreField(ReferenceTypeCoreFieldId.Periodical) && knowledgeItem.Reference.Periodical == Periodical);

          case KnowledgeItemFilterTypeInternal.Person:
            // Items without a Reference pass the inverted person filter.
            return knowledgeItem.Reference == null || !knowledgeItem.Reference.GetPersons().Contains(Person);

          case KnowledgeItemFilterTypeInternal.SavedSearch:
            // With requery, the saved search is evaluated again for this one item, the cached hit
            // list is updated, and the new result is returned. Without requery, only the cached
            // IncludeKnowledgeItems list is consulted.
            if (requery && SavedSearch != null)
            {
              // Disable event notification for the query to avoid endless recursion
              // and extremely high CPU load.
              var eventsEnabledBefore = _eventsEnabled;
              try
              {
                _eventsEnabled = false;
                // The query text and the three match options all come from the saved search, so
                // this result follows the same rules as the original search.
                var query = QueryParser.Parse("full", SavedSearch.Query, false);
                var settings = QueryEngine.GetDefaultSettings(Program.Engine);
                settings.MatchCase = SavedSearch.MatchCase;
                settings.MatchEquivalentCharacters = SavedSearch.MatchEquivalentCharacters;
                settings.MatchWholeWord = SavedSearch.MatchWholeWord;
                // Collecting over an array with only this item means the result contains the item
                // exactly when it matches the query.
                var result = await QueryEngine.CollectAsync<KnowledgeItem>(new KnowledgeItem[] { knowledgeItem }, query, settings);
                if (result != null && result.Contains(knowledgeItem))
                {
                  // The membership checks avoid duplicate entries and removals of absent items.
                  // The notifications these edits cause are ignored because _eventsEnabled is
                  // false.
                  if (!IncludeKnowledgeItems.Contains(knowledgeItem)) IncludeKnowledgeItems.Add(knowledgeItem);
                  return false;
                }
                else
                {
                  if (IncludeKnowledgeItems.Contains(knowledgeItem)) IncludeKnowledgeItems.Remove(knowledgeItem);
                  return true;
                }
              }
              finally
              {
                // Runs even when parsing or collecting throws, so events are never left switched
                // off.
                _eventsEnabled = eventsEnabledBefore;
              }
            }
            else
            {
              return !IncludeKnowledgeItems.Contains(knowledgeItem);
            }

          case KnowledgeItemFilterTypeInternal.QuotationType:
            return knowledgeItem.QuotationType != QuotationType;

          case KnowledgeItemFilterTypeInternal.Quotations:
            return knowledgeItem.Reference == null;

          case KnowledgeItemFilterTypeInternal.ReferenceFilterSet:
            // Items without a Reference fail both the normal and the inverted reference-filter-set
            // test.
            return knowledgeItem.Reference != null && !ReferenceFilterSet.IsMatch(knowledgeItem.Reference);

          case KnowledgeItemFilterTypeInternal.SeriesTitle:
            return knowledgeItem.Reference == null || knowledgeItem.Reference.SeriesTitle != SeriesTitle;

          case KnowledgeItemFilterTypeInternal.Thoughts:
            return knowledgeItem.Reference != null;

          default:
            // Filters without a specific type are evaluated by their query first, then by their
            // include list. If neither exists, the inverted filter rejects every item.
            if (Query != null)
              return !await Query.IsMatchAsync(knowledgeItem);

            if (IncludeKnowledgeItems != null)
              return !IncludeKnowledgeItems.Contains(knowledgeItem);

            return false;
        }
      }
      else
      {
        switch (FilterTypeInternal)
        {
          case KnowledgeItemFilterTypeInternal.All:
            return true;

          case KnowledgeItemFilterTypeInternal.Category:
            return knowledgeItem.Categories.Contains(Category);

          case KnowledgeItemFilterTypeInternal.CategoryAndSubcategories:
            // Same hierarchy join as in the inverted branch: the item passes if any of its
            // categories is Category or a category reached from it.
            return knowledgeItem.Categories.Join(Category.TraverseHierarchy(c => c.HasChildren, c => c.Categories), c => c, kc => kc, (c, kc) => c).Any();

          case KnowledgeItemFilterTypeInternal.CreatedByModifiedBy:
            if (String.IsNullOrEmpty(ModifiedBy))
              return String.Equals(knowledgeItem.CreatedBy, CreatedBy, StringComparison.InvariantCultureIgnoreCase);

            if (String.IsNullOrEmpty(CreatedBy))
              return String.Equals(knowledgeItem.ModifiedBy, ModifiedBy, StringComparison.InvariantCultureIgnoreCase);

            // With both sides given, the normal filter keeps an item when either the creator or
            // the modifier matches; the inverted branch above is its exact negation.
            return String.Equals(knowledgeItem.CreatedBy, CreatedBy, StringComparison.InvariantCultureIgnoreCase) || String.Equals(knowledgeItem.ModifiedBy, ModifiedBy, StringComparison.InvariantCultureIgnoreCase);

          case KnowledgeItemFilterTypeInternal.Group:
            return knowledgeItem.Groups.Contains(Group);

          case KnowledgeItemFilterTypeInternal.ExcludeKnowledgeItems:
            // Items in the exclusion list are dropped; every other item passes.
            return !ExcludeKnowledgeItems.Contains(knowledgeItem);

          case KnowledgeItemFilterTypeInternal.Keyword:
            return knowledgeItem.Keywords.Contains(Keyword);

          case KnowledgeItemFilterTypeInternal.KnowledgeItemsWithNoCategory:
            if (knowledgeItem.Project.IsTrackingOfKnowledgeItemsWithNoCategorySuspended)
              return true;

            return !knowledgeItem.Categories.Any();

          case KnowledgeItemFilterTypeInternal.KnowledgeItemsWithNoGroup:
            if (knowledgeItem.Project.IsTrackingOfKnowledgeItemsWithNoGroupSuspended)
              return true;

            return !knowledgeItem.Groups.Any();

          case KnowledgeItemFilterTypeInternal.KnowledgeItemsWithNoKeyword:
            if (knowledgeItem.Project.IsTrackingOfKnowledgeItemsWithNoKeywordSuspended)
              return true;

            return !knowledgeItem.Keywords.Any();

          case KnowledgeItemFilterTypeInternal.KnowledgeItemType:
            return knowledgeItem.KnowledgeItemType == KnowledgeItemType;

          case KnowledgeItemFilterTypeInternal.KnowledgeItemsInPublication:
            return WordAddInBridge.ContainsPublicationKnowledgeItem(knowledgeItem);

          case KnowledgeItemFilterTypeInternal.Periodical:
            // Requires a Reference with the Periodical core field, so items without a Reference
            // never match.
            return knowledgeItem.Reference != null && knowledgeItem.Reference.HasCoreField(ReferenceTypeCoreFieldId.Periodical) && knowledgeItem.Reference.Periodical == Periodical;

          case KnowledgeItemFilterTypeInternal.Person:
            return knowledgeItem.Reference != null && knowledgeItem.Reference.GetPersons().Contains(Person);

          case KnowledgeItemFilterTypeInternal.SavedSearch:
            // Same requery path as in the inverted branch, with opposite return values; both
            // branches update IncludeKnowledgeItems in the same way.
            if (requery && SavedSearch != null)
            {
              // Disable event notification for the query to avoid endless recursion
              // and extremely high CPU load.
              var eventsEnabledBefore = _eventsEnabled;
              try
              {
                _eventsEnabled = false;
                var query = QueryParser.Parse("full", SavedSearch.Query, false);
                var settings = QueryEngine.GetDefaultSettings(Program.Engine);
                settings.MatchCase = SavedSearch.MatchCase;
                settings.MatchEquivalentCharacters = SavedSearch.MatchEquivalentCharacters;
                settings.MatchWholeWord = SavedSearch.MatchWholeWord;
                var result = await QueryEngine.CollectAsync<KnowledgeItem>(new KnowledgeItem[] { knowledgeItem }, query, settings);
                if (result != null && result.Contains(knowledgeItem))
                {
                  if (!IncludeKnowledgeItems.Contains(knowledgeItem)) IncludeKnowledgeItems.Add(knowledgeItem);
                  return true;
                }
                else
                {
                  if (IncludeKnowledgeItems.Contains(knowledgeItem)) IncludeKnowledgeItems.Remove(knowledgeItem);
                  return false;
                }
              }
              finally
              {
                _eventsEnabled = eventsEnabledBefore;
              }
            }
            else
            {
              // The cached hit list decides the result, and it changes only through the requery
              // path above.
              return IncludeKnowledgeItems.Contains(knowledgeItem);
            }

          case KnowledgeItemFilterTypeInternal.QuotationType:
            return knowledgeItem.QuotationType == QuotationType;

          case KnowledgeItemFilterTypeInternal.ReferenceFilterSet:
            // The reference filter set is consulted only for items that have a Reference.
            return knowledgeItem.Reference != null && ReferenceFilterSet.IsMatch(knowledgeItem.Reference);

          case KnowledgeItemFilterTypeInternal.SeriesTitle:
            return knowledgeItem.Reference != null && knowledgeItem.Reference.SeriesTitle == SeriesTitle;

          case KnowledgeItemFilterTypeInternal.Quotations:
            // Quotations are recognised by having a Reference, thoughts by having none.
            return knowledgeItem.Reference != null;

          case KnowledgeItemFilterTypeInternal.Thoughts:
            return knowledgeItem.Reference == null;

          default:
            if (Query != null)
              return await Query.IsMatchAsync(knowledgeItem);

            if (IncludeKnowledgeItems != null)
              return IncludeKnowledgeItems.Contains(knowledgeItem);

            // Without a query or an include list, the normal filter accepts every item.
            return true;
        }
      }
    }

    /// <summary>
    /// Called only from the FilterSet setter. start subscribes, and stopping unsubscribes and drops
    /// references. An item list, exclude list first, takes priority: when the exclude list exists,
    /// the type switch is never reached. When only the include list exists, the switch is reached
    /// only for SavedSearch filters.
    /// </summary>
    private void Observe(bool start)
    {
      // Stopping detaches every subscriber, not only those added by this class.
      if (!start)
        PropertyChanged = null;

      if (ExcludeKnowledgeItems != null)
      {
        if (start)
        {
          ExcludeKnowledgeItems.CollectionChanged += ExcludeOrIncludeKnowledgeItems_CollectionChanged;
        }
        else
        {
          // The handler is removed before Clear, so clearing does not reach
          // ExcludeOrIncludeKnowledgeItems_CollectionChanged. The "emptied" rule there would
          // otherwise try to remove this filter from its set.
          ExcludeKnowledgeItems.CollectionChanged -= ExcludeOrIncludeKnowledgeItems_CollectionChanged;
          ExcludeKnowledgeItems.Clear();
          ExcludeKnowledgeItems = null;
        }
      }
      else
      {
        if (IncludeKnowledgeItems != null)
        {
          if (start)
          {
            IncludeKnowledgeItems.CollectionChanged += ExcludeOrIncludeKnowledgeItems_CollectionChanged;
          }
          else
          {
            IncludeKnowledgeItems.CollectionChanged -= ExcludeOrIncludeKnowledgeItems_CollectionChanged;
            IncludeKnowledgeItems.Clear();
            IncludeKnowledgeItems = null;
          }

          // SavedSearch needs "Lazyload" of IncludeKnowledgeItems
          if (FilterTypeInternal != KnowledgeItemFilterTypeInternal.SavedSearch)
            return;
        }

        switch (FilterTypeInternal)
        {
          // These types need no outside subscription: they read only the item being tested, or
          // their own fixed values.
          case KnowledgeItemFilterTypeInternal.CategoryAndSubcategories:
          case KnowledgeItemFilterTypeInternal.CreatedByModifiedBy:
          case KnowledgeItemFilterTypeInternal.ExcludeKnowledgeItems:
          case KnowledgeItemFilterTypeInternal.QuotationType:
          case KnowledgeItemFilterTypeInternal.Quotations:
          case KnowledgeItemFilterTypeInternal.SelectedKnowledgeItems:
            break;

          case KnowledgeItemFilterTypeInternal.Category:
            if (start)
            {
              // A missing category, a missing project or a disposed project means there is nothing
              // to subscribe to, so observation is silently skipped.
              if (Category == null || Category.Project == null || Category.Project.IsDisposed)
                return;
              Category.Project.CategoriesChanged += Project_AllCategoriesChanged;
            }
            else
            {
              if (Category == null || Category.Project == null || Category.Project.IsDisposed)
                return;
              Category.Project.CategoriesChanged -= Project_AllCategoriesChanged;
              // Stopping also releases the target. After this, reading Name or Description for
              // this filter would rebuild the label from a null Category unless a cached or given
              // label exists.
              Category = null;
            }
            break;

          case KnowledgeItemFilterTypeInternal.Group:
            if (start)
            {
              if (Group == null || Group.Project == null || Group.Project.IsDisposed)
                return;
              Group.Project.Groups.CollectionChanged += ProjectGroups_CollectionChanged;
            }
            else
            {
              if (Group == null || Group.Project == null || Group.Project.IsDisposed)
                return;
              Group.Project.Groups.CollectionChanged -= ProjectGroups_CollectionChanged;
              Group = null;
            }
            break;

          case KnowledgeItemFilterTypeInternal.Keyword:
            if (start)
            {
              if (Keyword == null || Keyword.Project == null || Keyword.Project.IsDisposed)
                return;
              Keyword.Project.Keywords.CollectionChanged += ProjectKeywords_CollectionChanged;
            }
            else
            {
              if (Keyword == null || Keyword.Project == null || Keyword.Project.IsDisposed)
                return;
              Keyword.Project.Keywords.CollectionChanged -= ProjectKeywords_CollectionChanged;
              Keyword = null;
            }
            break;

          case KnowledgeItemFilterTypeInternal.KnowledgeItemsInPublication:
            if (start)
            {
              // This is a static event on WordAddInBridge. The matching unsubscribe on stop is
              // what releases this filter from it.
              WordAddInBridge.PublicationKnowledgeItemsChanged += WordAddInBridge_PublicationKnowledgeItemsChanged;
            }
            else
            {
              WordAddInBridge.PublicationKnowledgeItemsChanged -= WordAddInBridge_PublicationKnowledgeItemsChanged;
            }
            break;

          case KnowledgeItemFilterTypeInternal.Periodical:
            if (start)
            {
              if (Periodical == null || Periodical.Project == null || Periodical.Project.IsDisposed)
                return;
              Periodical.Project.Periodicals.CollectionChanged += ProjectPeriodicals_CollectionChanged;
            }
            else
            {
              if (Periodical == null || Periodical.Project == null || Periodical.Project.IsDisposed)
                return;
              Periodical.Project.Periodicals.CollectionChanged -= ProjectPeriodicals_CollectionChanged;
              Periodical = null;
            }
            break;

          case KnowledgeItemFilterTypeInternal.Person:
            if (start)
            {
              if (Person == null || Person.Project == null || Person.Project.IsDisposed)
                return;
              Person.Project.Persons.CollectionChanged += ProjectPersons_CollectionChanged;
            }
            else
            {
              if (Person == null || Person.Project == null || Person.Project.IsDisposed)
                return;
              Person.Project.Persons.CollectionChanged -= ProjectPersons_CollectionChanged;
              Person = null;
            }
            break;

          case KnowledgeItemFilterTypeInternal.SavedSearch:
            if (start)
            {
              // Saved search filters react only to reset notifications from their SavedSearch; see
              // SavedSearch_PropertyChanged.
              SavedSearch.PropertyChanged += SavedSearch_PropertyChanged;
            }
            else
            {
              SavedSearch.PropertyChanged -= SavedSearch_PropertyChanged;
            }
            break;

          case KnowledgeItemFilterTypeInternal.ReferenceFilterSet:
            if (start)
            {
              // Any change to the list of reference filters leads to a general notification
              // through ReferenceFilters_CollectionChanged.
              ReferenceFilterSet.Filters.CollectionChanged += ReferenceFilters_CollectionChanged;
            }
            else
            {
              ReferenceFilterSet.Filters.CollectionChanged -= ReferenceFilters_CollectionChanged;
            }
            break;

          case KnowledgeItemFilterTypeInternal.SeriesTitle:
            if (start)
            {
              if (SeriesTitle == null || SeriesTitle.Project == null || SeriesTitle.Project.IsDisposed)
                return;
              SeriesTitle.Project.SeriesTitles.CollectionChanged += ProjectSeriesTitles_CollectionChanged;
            }
            else
            {
              if (SeriesTitle == null || SeriesTitle.Project == null || SeriesTitle.Project.IsDisposed)
                return;
              SeriesTitle.Project.SeriesTitles.CollectionChanged -= ProjectSeriesTitles_CollectionChanged;
              SeriesTitle = null;
            }
            break;
        }
      }
    }

    /// <summary>
    /// Raises PropertyChanged with the one-argument event args constructed with true, the same form
    /// used by the publication and reference-filter handlers, so listeners can re-evaluate the
    /// filter.
    /// </summary>
    public void Refresh()
    {
      OnPropertyChanged(new PropertyChangedEventArgs<KnowledgeItemFilter>(true));
    }

    /// <summary>
    /// In some cases we want to reset the name and description when specific values x change between app starts.
    /// The we need to compare the old description with new description and there we need to reset.
    /// </summary>
    internal void ResetDescription()
    {
      _name = null;
      _description = null;
    }

    /// <summary>
    /// Builds a diagnostic summary from the given name, query, cached name and filter type, in that
    /// order.
    /// </summary>
    public override String ToString()
    {
      StringBuilder sb = new StringBuilder();
      if (!String.IsNullOrEmpty(_givenName))
        sb.AppendFormat("; _givenName: {0}", _givenName);

      if (Query != null)
        sb.AppendFormat("; Query: {0}", Query);

      if (!String.IsNullOrEmpty(_name))
      {
        sb.AppendFormat("; _name: {0}", _name);
      }

      // Every path through this switch appends one segment, so the builder always holds at least
      // the leading "; ".
      switch (FilterTypeInternal)
      {
        case KnowledgeItemFilterTypeInternal.All:
          sb.AppendFormat("; KnowledgeItemFilterTypeInternal.All");
          break;
        case KnowledgeItemFilterTypeInternal.Category:
          sb.AppendFormat("; KnowledgeItemFilterTypeInternal.Category = {0}", Category);
          break;
        case KnowledgeItemFilterTypeInternal.ExcludeKnowledgeItems:
          sb.AppendFormat("; KnowledgeItemFilterTypeInternal.ExcludeKnowledgeItems Count = {0}", ExcludeKnowledgeItems.Count);
          break;
        case KnowledgeItemFilterTypeInternal.Group:
          sb.AppendFormat("; ReferenceFilterTypeInternal.Group = {0}", Group);
          break;
        case KnowledgeItemFilterTypeInternal.Keyword:
          sb.AppendFormat("; KnowledgeItemFilterTypeInternal.Keyword = {0}", Keyword);
          break;
        case KnowledgeItemFilterTypeInternal.KnowledgeItemsWithNoCategory:
          sb.AppendFormat("; KnowledgeItemFilterTypeInternal.KnowledgeItemsWithNoCategory");
          break;
        case KnowledgeItemFilterTypeInternal.KnowledgeItemsWithNoGroup:
          sb.AppendFormat("; KnowledgeItemFilterTypeInternal.KnowledgeItemsWithNoGroup");
          break;
        case KnowledgeItemFilterTypeInternal.KnowledgeItemsWithNoKeyword:
          sb.AppendFormat("; KnowledgeItemFilterTypeInternal.KnowledgeItemsWithNoKeyword");
          break;
        case KnowledgeItemFilterTypeInternal.KnowledgeItemType:
          sb.AppendFormat("; KnowledgeItemFilterTypeInternal.KnowledgeItemType = {0}", KnowledgeItemType.ToString());
          break;
        case KnowledgeItemFilterTypeInternal.Other:
          sb.AppendFormat("; KnowledgeItemFilterTypeInternal.Other");
          break;
        case KnowledgeItemFilterTypeInternal.Periodical:
          sb.AppendFormat("; KnowledgeItemFilterTypeInternal.Periodical = {0}", Periodical);
          break;
        case KnowledgeItemFilterTypeInternal.Person:
          sb.AppendFormat("; KnowledgeItemFilterTypeInternal.Person = {0}", Person);
          break;
        case KnowledgeItemFilterTypeInternal.SavedSearch:
          sb.AppendFormat("; ReferenceFilterTypeInternal.SavedSearch = {0}", SavedSearch);
          break;
        case KnowledgeItemFilterTypeInternal.SeriesTitle:
          sb.AppendFormat("; KnowledgeItemFilterTypeInternal.SeriesTitle = {0}", SeriesTitle);
          break;
        case KnowledgeItemFilterTypeInternal.QuotationType:
          sb.AppendFormat("; KnowledgeItemFilterTypeInternal.QuotationType = {0}", QuotationType.ToString());
          break;
        case KnowledgeItemFilterTypeInternal.SelectedKnowledgeItems:
          sb.AppendFormat("; KnowledgeItemFilterTypeInternal.SelectedKnowledgeItems");
          break;
        default:
          sb.AppendFormat("; unknown KnowledgeItemFilterTypeInternal: {0}", FilterTypeInternal.GetEnumName());
          break;
      }

      // Each segment starts with "; ", and dropping the first two characters removes the leading
      // separator. Example: given name "A" on a Group filter gives "_givenName: A;
      // ReferenceFilterTypeInternal.Group = …".
      return sb.ToString().Substring(2);
    }

    #endregion

    #region Event handlers

    /// <summary>
    /// Forwards changes in the item lists as PropertyChanged, unless events are muted by a
    /// saved-search requery or the filter has no set.
    /// </summary>
    private void ExcludeOrIncludeKnowledgeItems_CollectionChanged(Object sender, CollectionChangedEventArgs<KnowledgeItem> e)
    {
      if (!_eventsEnabled)
        return;

      if (FilterSet == null)
        return;

      var col = sender as NotificationCollection<KnowledgeItem>;
      // Anything other than the exclude list is reported as an include-list change.
      var property = (col == ExcludeKnowledgeItems) ? KnowledgeItemFilterPropertyDescriptor.ExcludeKnowledgeItems : KnowledgeItemFilterPropertyDescriptor.IncludeKnowledgeItems;

      switch (e.ChangeType)
      {
        // An addition is always forwarded, with the collection change attached as the trigger.
        case CollectionChangeType.ItemAdded:
          OnPropertyChanged(property, null, e);
          break;

        case CollectionChangeType.ItemRemoved:
        case CollectionChangeType.Reset:

          // A list left empty by a removal or reset takes the filter out of its set instead of
          // notifying. Removal through FilterSet.Filters may in turn detach the filter through the
          // FilterSet setter.
          if (!col.Any())
          {
            FilterSet.Filters.Remove(this);
          }
          else
            OnPropertyChanged(property, null, e);

          break;
      }
    }

    /// <summary>
    /// Any change in the items used in the publication may change which items match, so a general
    /// notification is raised.
    /// </summary>
    private void WordAddInBridge_PublicationKnowledgeItemsChanged(Object sender, PublicationCitaviEntitiesChanged e)
    {
      OnPropertyChanged(new PropertyChangedEventArgs<KnowledgeItemFilter>(true));
    }

    /// <summary>
    /// Only two kinds of category change matter: changes to the filtered category itself, and
    /// repositioning of that category.
    /// </summary>
    private void Project_AllCategoriesChanged(Object sender, ProjectCategoriesEventArgs e)
    {
      switch (e.ChangeType)
      {
        case ProjectCategoriesChangeType.AllCategoriesCollectionChanged:
          switch (e.CollectionChangedEventArgs.ChangeType)
          {
            case CollectionChangeType.ItemsChanged:
              // If neither label has been built yet, there is no cache to invalidate, and the
              // event is skipped.
              if (String.IsNullOrEmpty(_description) && String.IsNullOrEmpty(_name))
                return;

              if (!e.CollectionChangedEventArgs.HasRecords)
                return;

              // Only the record for this filter's category is relevant. Changes to other
              // categories leave the labels untouched.
              var record = e.CollectionChangedEventArgs.Records.FirstOrDefault(r => r.Item == Category);
              if (record == null)
                return;

              // A reset or a rename of the category invalidates both cached labels. Listeners
              // receive the old description so they can compare it with the rebuilt one.
              if (record.Trigger.IsReset || record.Trigger.Property == CategoryPropertyDescriptor.Name)
              {
                var oldDescription = _description;
                _name = null;
                _description = null;

                OnPropertyChanged(KnowledgeItemFilterPropertyDescriptor.Description, oldDescription);
              }
              break;
          }

          break;

        case ProjectCategoriesChangeType.CategoryRepositioned:
          // Repositioning the filtered category also invalidates both labels, provided at least
          // one of them was built.
          if (e.RepositionedCategory == Category)
          {
            if (String.IsNullOrEmpty(_description) && String.IsNullOrEmpty(_name))
              return;

            var oldDescription = _description;
            _description = null;
            _name = null;

            OnPropertyChanged(KnowledgeItemFilterPropertyDescriptor.Description, oldDescription);
          }
          break;
      }
    }

    /// <summary>
    /// Invalidates the cached labels when the filtered group is reset or renamed; other group
    /// changes are ignored.
    /// </summary>
    private void ProjectGroups_CollectionChanged(Object sender, CollectionChangedEventArgs<Group> e)
    {
      switch (e.ChangeType)
      {
        case CollectionChangeType.ItemsChanged:
          if (String.IsNullOrEmpty(_description) && String.IsNullOrEmpty(_name))
            return;

          if (!e.HasRecords)
            return;

          var record = e.Records.FirstOrDefault(r => r.Item == Group);
          if (record == null)
            return;

          if (record.Trigger.IsReset || record.Trigger.Property == GroupPropertyDescriptor.Name)
          {
            var oldDescription = _description;
            _name = null;
            _description = null;

            OnPropertyChanged(KnowledgeItemFilterPropertyDescriptor.Description, oldDescription);
          }
          break;
      }
    }

    /// <summary>
    /// Invalidates the cached labels when the filtered keyword is reset or renamed; other keyword
    /// changes are ignored.
    /// </summary>
    private void ProjectKeywords_CollectionChanged(Object sender, CollectionChangedEventArgs<Keyword> e)
    {
      switch (e.ChangeType)
      {
        case CollectionChangeType.ItemsChanged:
          if (String.IsNullOrEmpty(_description) && String.IsNullOrEmpty(_name))
            return;

          if (!e.HasRecords)
            return;

          var record = e.Records.FirstOrDefault(r => r.Item == Keyword);
          if (record == null)
            return;

          if (record.Trigger.IsReset || record.Trigger.Property == KeywordPropertyDescriptor.Name)
          {
            var oldDescription = _description;
            _name = null;
            _description = null;

            OnPropertyChanged(KnowledgeItemFilterPropertyDescriptor.Description, oldDescription);
          }
          break;
      }
    }

    /// <summary>
    /// Besides renames, this handler also removes the filter from its set when the filtered
    /// periodical is deleted or a reset no longer contains it.
    /// </summary>
    private void ProjectPeriodicals_CollectionChanged(Object sender, CollectionChangedEventArgs<Periodical> e)
    {
      switch (e.ChangeType)
      {
        case CollectionChangeType.ItemsChanged:
          if (String.IsNullOrEmpty(_description) && String.IsNullOrEmpty(_name))
            return;

          if (!e.HasRecords)
            return;

          var record = e.Records.FirstOrDefault(r => r.Item == Periodical);
          if (record == null)
            return;

          // A change to the standard abbreviation invalidates the labels as well as a name change
          // does.
          if (record.Trigger.IsReset || record.Trigger.Property == PeriodicalPropertyDescriptor.Name || record.Trigger.Property == PeriodicalPropertyDescriptor.StandardAbbreviation)
          {
            var oldDescription = _description;
            _name = null;
            _description = null;

            OnPropertyChanged(KnowledgeItemFilterPropertyDescriptor.Description, oldDescription);
          }
          break;

        case CollectionChangeType.ItemRemoved:
          // When the removed records include the filtered periodical, the filter takes itself out
          // of its set, because it can no longer match anything.
          if (e.Records.Any(record => record.Item == Periodical))
            FilterSet.Filters.Remove(this);
          break;

        case CollectionChangeType.Reset:
          // After a reset, the owning set's project is checked to see whether the periodical still
          // exists. This relies on FilterSet being non-null, which holds while the subscription
          // from Observe is active.
          if (!FilterSet.Project.Periodicals.Contains(Periodical))
            FilterSet.Filters.Remove(this);
          break;
      }
    }

    /// <summary>
    /// Same pattern as the periodical handler, but for the filtered person: renames invalidate the
    /// labels, and deletion removes the filter.
    /// </summary>
    private void ProjectPersons_CollectionChanged(Object sender, CollectionChangedEventArgs<Person> e)
    {
      switch (e.ChangeType)
      {
        case CollectionChangeType.ItemsChanged:
          if (String.IsNullOrEmpty(_description) && String.IsNullOrEmpty(_name))
            return;

          if (!e.HasRecords)
            return;

          var record = e.Records.FirstOrDefault(r => r.Item == Person);
          if (record == null)
            return;

          // Any change to one of the five name parts counts as a rename, because the person's
          // label is built from its text form.
          if (record.Trigger.IsReset || record.Trigger.Property == PersonPropertyDescriptor.LastName || record.Trigger.Property == PersonPropertyDescriptor.FirstName || record.Trigger.Property == PersonPropertyDescriptor.MiddleName || record.Trigger.Property == PersonPropertyDescriptor.Prefix || record.Trigger.Property == PersonPropertyDescriptor.Suffix)
          {
            var oldDescription = _description;
            _name = null;
            _description = null;

            OnPropertyChanged(KnowledgeItemFilterPropertyDescriptor.Description, oldDescription);
          }
          break;

        case CollectionChangeType.ItemRemoved:
          if (e.Records.Any(record => record.Item == Person))
            FilterSet.Filters.Remove(this);
          break;

        case CollectionChangeType.Reset:
          if (!FilterSet.Project.Persons.Contains(Person))
            FilterSet.Filters.Remove(this);
          break;
      }
    }

    /// <summary>
    /// Same pattern for the filtered series title: a rename invalidates the labels, and deletion or
    /// absence after a reset removes the filter.
    /// </summary>
    private void ProjectSeriesTitles_CollectionChanged(Object sender, CollectionChangedEventArgs<SeriesTitle> e)
    {
      switch (e.ChangeType)
      {
        case CollectionChangeType.ItemsChanged:
          if (String.IsNullOrEmpty(_description) && String.IsNullOrEmpty(_name))
            return;

          if (!e.HasRecords)
            return;

          var record = e.Records.FirstOrDefault(r => r.Item == SeriesTitle);
          if (record == null)
            return;

          if (record.Trigger.IsReset || record.Trigger.Property == SeriesTitlePropertyDescriptor.Name)
          {
            var oldDescription = _description;
            _name = null;
            _description = null;

            OnPropertyChanged(KnowledgeItemFilterPropertyDescriptor.Description, oldDescription);
          }
          break;

        case CollectionChangeType.ItemRemoved:
          if (e.Records.Any(record => record.Item == SeriesTitle))
            FilterSet.Filters.Remove(this);
          break;

        case CollectionChangeType.Reset:
          if (!FilterSet.Project.SeriesTitles.Contains(SeriesTitle))
            FilterSet.Filters.Remove(this);
          break;
      }
    }

    /// <summary>
    /// Any change to the reference filters may change which knowledge items match, so a general
    /// notification is raised.
    /// </summary>
    private void ReferenceFilters_CollectionChanged(Object sender, CollectionChangedEventArgs<ReferenceFilter> e)
    {
      OnPropertyChanged(new PropertyChangedEventArgs<KnowledgeItemFilter>(true));
    }

    /// <summary>
    /// Other property changes of the saved search are ignored; only a reset leads to Refresh.
    /// </summary>
    void SavedSearch_PropertyChanged(Object sender, PropertyChangedEventArgs<SavedSearch> e)
    {
      if (e.IsReset)
        Refresh();
    }
    #endregion

  }
}
