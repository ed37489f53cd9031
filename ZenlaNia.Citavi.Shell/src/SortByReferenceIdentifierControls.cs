/*
 * Provides the grid-facing collections and cell conditions for identifier lookups and for group
 * lists. LookupReferenceIdentifierItemCollection wraps LookupReferenceIdentifierItem objects in an
 * ArrayList. It raises IBindingList ListChanged events when items are added, inserted, removed or
 * cleared. It also forwards each item's Changed event as ItemChanged with that item's index, and
 * it defines a fixed column order through ITypedList. GroupListDisplayCollection wraps Group
 * entities in GroupListDisplayItem objects, which build and cache nested reference and knowledge
 * item collections per group and dispose them when the group changes or the item is disposed. The
 * icon condition classes each test the KnowledgeItem behind a grid cell's row to decide whether an
 * icon applies.
 */
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using ZenlaNia.Citavi.DataExchange;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Collections;
using ZenlaNia.Controls;
using ZenlaNia.Resources;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using UltraGrid = ZenlaNia.Controls.UltraGrid;

namespace ZenlaNia.Citavi.Shell
{
    /// <summary>
    /// Binding consumers see this list through the explicit IBindingList and ITypedList members, so
    /// the grid gets change events and a fixed column layout while new rows and sorting are refused
    /// and removal is allowed.
    /// </summary>
    public sealed class LookupReferenceIdentifierItemCollection : ArrayList, IBindingList, ITypedList
    {
        #region Fields

        /// <summary>
        /// Created once in the constructor so that ObserveItem adds and removes the same delegate
        /// instance on every item.
        /// </summary>
        readonly EventHandler _itemChangedListener;

        /// <summary>
        /// isSorted and sortProperty are only recorded by AddIndex, RemoveIndex and RemoveSort; no
        /// member here reorders the items, and listSortDirection stays Ascending.
        /// </summary>
        private bool isSorted;
        private ListChangedEventHandler onListChanged;
        private ListSortDirection listSortDirection = ListSortDirection.Ascending;
        private PropertyDescriptor sortProperty = null;

        #endregion Fields

        #region Constructors

        public LookupReferenceIdentifierItemCollection()
            => _itemChangedListener = Item_Changed;

        #endregion Constructors

        #region implicit interface implementations for IBindingList

        /// <summary>
        /// Subscribers are stored in onListChanged and called through OnListChanged, which every
        /// add, insert, remove, clear and item change goes through.
        /// </summary>
        event ListChangedEventHandler IBindingList.ListChanged
        {
            add => onListChanged += value;

            remove => onListChanged -= value;
        }

        bool IBindingList.AllowEdit => false;

        bool IBindingList.AllowNew => false;

        bool IBindingList.AllowRemove => true;

        bool IBindingList.SupportsChangeNotification => true;

        bool IBindingList.SupportsSearching => false;

        bool IBindingList.SupportsSorting => false;

        object IBindingList.AddNew() => throw new NotSupportedException();

        bool IBindingList.IsSorted => isSorted;

        ListSortDirection IBindingList.SortDirection => listSortDirection;

        PropertyDescriptor IBindingList.SortProperty => sortProperty;

        /// <summary>
        /// Records the property and sets IsSorted, but the items keep their insertion order.
        /// </summary>
        void IBindingList.AddIndex(PropertyDescriptor property)
        {
            isSorted = true;
            sortProperty = property;
        }

        void IBindingList.ApplySort(PropertyDescriptor property, ListSortDirection direction)
            => throw new NotSupportedException();

        /// <summary>
        /// Always reports not found, matching SupportsSearching being false.
        /// </summary>
        int IBindingList.Find(PropertyDescriptor property, object key) => -1;

        /// <summary>
        /// Clears only the property; IsSorted stays as it was until RemoveSort resets both.
        /// </summary>
        void IBindingList.RemoveIndex(PropertyDescriptor property) => sortProperty = null;

        void IBindingList.RemoveSort()
        {
            isSorted = false;
            sortProperty = null;
        }

        #endregion implicit interface implementations for IBindingList

        #region implicit interface implementations for ITypedList

        /// <summary>
        /// The descriptors come from the LookupReferenceIdentifierItem type rather than from stored
        /// items, so the columns are the same for an empty list.
        /// </summary>
        PropertyDescriptorCollection ITypedList.GetItemProperties(PropertyDescriptor[] listAccessors)
        {
            var propertiesAll = new ArrayList(TypeDescriptor.GetProperties(typeof(LookupReferenceIdentifierItem)));

            return GetPropertyDescriptorCollection(propertiesAll);
        }

        /// <summary>
        /// With no accessors the list name is this class's name; otherwise it is built from the
        /// accessors' property type names, passed to ToString with "_".
        /// </summary>
        string ITypedList.GetListName(PropertyDescriptor[] listAccessors) =>
            listAccessors is null
                ? GetType().Name
                : listAccessors.Select(item => item.PropertyType.Name).ToString("_");

        /// <summary>
        /// Private helper method.
        /// </summary>
        /// <returns>Return the types of the properties used to build the binding columns</returns>
        private PropertyDescriptorCollection GetPropertyDescriptorCollection(ArrayList properties)
        {
            // One slot per column, and the slot index is the column order: Checked 0, TypeIcon 1,
            // ReferenceIdentifier 2, ResultIcon 3, Result 4, Author 5, Title 6. A slot whose
            // property is skipped stays null in the array handed to the collection, and properties
            // with any other name are dropped.
            var props = new PropertyDescriptor[7];

            foreach (PropertyDescriptor prop in properties)
            {
                // Properties whose BindableAttribute matches Bindable(false) are skipped before
                // the name is looked at, so they never fill a slot even if their name is listed
                // below.
                if (prop.Attributes.Matches(new BindableAttribute(false)))
                    continue;

                // Matching is on DisplayName, so a property whose display name differs from its
                // member name falls through the switch and gets no column.
                switch (prop.DisplayName)
                {
                    case nameof(LookupReferenceIdentifierItem.Title):
                        props.SetValue(prop, 6);
                        break;

                    case nameof(LookupReferenceIdentifierItem.ReferenceIdentifier):
                        props.SetValue(prop, 2);
                        break;

                    case nameof(LookupReferenceIdentifierItem.Author):
                        props.SetValue(prop, 5);
                        break;

                    case nameof(LookupReferenceIdentifierItem.ResultIcon):
                        props.SetValue(prop, 3);
                        break;

                    case nameof(LookupReferenceIdentifierItem.Result):
                        props.SetValue(prop, 4);
                        break;

                    case nameof(LookupReferenceIdentifierItem.TypeIcon):
                        props.SetValue(prop, 1);
                        break;

                    case nameof(LookupReferenceIdentifierItem.Checked):
                        props.SetValue(prop, 0);
                        break;
                }
            }

            return new PropertyDescriptorCollection(props);
        }

        /// <summary>
        /// Two nulls are equal and one null is not. Values of different runtime types throw, as do
        /// reference types other than string. Strings are compared after lowercasing in the current
        /// culture, so "ABC" and "abc" match; value types are compared with Comparer.Default, e.g.
        /// 3 and 3 match because Compare returns 0.
        /// </summary>
        private bool Match(object data, object searchValue)
        {
            if (data is null || searchValue is null)
                return data == searchValue;

            var stringCase = data is string;

            if (data.GetType() != searchValue.GetType())
                throw new ArgumentException("Objects must be of the same type");

            if (data.GetType().IsValueType is false && data is not string)
                throw new ArgumentException("Objects must be a value type");

            if (stringCase)
            {
                var typedData = ((string)data).ToLower(CultureInfo.CurrentCulture);
                var typedSearchValue = ((string)searchValue).ToLower(CultureInfo.CurrentCulture);
                return typedData == typedSearchValue;
            }

            return Comparer.Default.Compare(data, searchValue) == 0;
        }

        #endregion implicit interface implementations for ITypedList

        #region Methods

        /// <summary>
        /// The duplicate check runs before the new item is added, so the first occurrence keeps an
        /// empty result and each later equal identifier gets the doublet text: adding A, B, A marks
        /// only the third item.
        /// </summary>
        public int Add(ReferenceIdentifier referenceIdentifier)
        {
            var item = new LookupReferenceIdentifierItem();
            item.ReferenceIdentifier = referenceIdentifier;
            if (Contains(referenceIdentifier))
                item.Result = Strings.MassReferenceIdentifier_Doublet_List;
            ObserveItem(item, true);
            var result = base.Add(item);
            OnListChanged(new ListChangedEventArgs(ListChangedType.ItemAdded, result));
            return result;
        }

        /// <summary>
        /// Items are added one by one inside the loop, so Contains also sees earlier entries of the
        /// same list and duplicates within it are marked too. Only one Reset notification is raised
        /// at the end instead of an ItemAdded per item, so bound grids rebuild once.
        /// </summary>
        public void AddRange(List<ReferenceIdentifier> referenceIdentifierList)
        {
            foreach (var identifier in referenceIdentifierList)
            {
                var item = new LookupReferenceIdentifierItem();
                item.ReferenceIdentifier = identifier;
                ObserveItem(item, true);
                if (Contains(identifier))
                    item.Result = Strings.MassReferenceIdentifier_Doublet_List;
                base.Add(item);
            }

            OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
        }

        /// <summary>
        /// Unlike the identifier overload, an item added here is not checked for duplicates and
        /// keeps whatever Result it already has.
        /// </summary>
        public int Add(LookupReferenceIdentifierItem item)
        {
            ObserveItem(item, true);
            var result = base.Add(item);
            OnListChanged(new ListChangedEventArgs(ListChangedType.ItemAdded, result));
            return result;
        }

        /// <summary>
        /// Each item is unsubscribed before the list empties, so later changes on cleared items no
        /// longer raise ItemChanged on this list.
        /// </summary>
        public override void Clear()
        {
            for (int i = 0; i < Count; i++)
            {
                if (this[i] is LookupReferenceIdentifierItem item)
                    ObserveItem(item, false);
            }

            base.Clear();
            OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
        }

        /// <summary>
        /// Linear scan using ReferenceIdentifier.Equals on every element, so each call costs one
        /// pass and AddRange over n identifiers does about n²/2 comparisons.
        /// </summary>
        public bool Contains(ReferenceIdentifier referenceIdentifier)
        {
            foreach (object item in this)
            {
                if (((LookupReferenceIdentifierItem)item).ReferenceIdentifier.Equals(referenceIdentifier))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// The item is observed before it is inserted, and the notification carries the requested
        /// index.
        /// </summary>
        public void Insert(int index, LookupReferenceIdentifierItem item)
        {
            ObserveItem(item, true);
            base.Insert(index, item);
            OnListChanged(new ListChangedEventArgsEx(ListChangedType.ItemAdded, index));
        }

        private void ObserveItem(LookupReferenceIdentifierItem item, bool start)
        {
            if (start)
                item.Changed += _itemChangedListener;
            else
                item.Changed -= _itemChangedListener;
        }

        /// <summary>
        /// The index is read before removal because IndexOf returns -1 once the item is gone, and
        /// the ItemDeleted event needs the old position.
        /// </summary>
        private void Remove(LookupReferenceIdentifierItem item)
        {
            var index = IndexOf(item);
            base.Remove(item);
            ObserveItem(item, false);

            OnListChanged(new ListChangedEventArgsEx(ListChangedType.ItemDeleted, index));
        }

        /// <summary>
        /// The item is captured before removal so its Changed handler can still be detached
        /// afterwards.
        /// </summary>
        public override void RemoveAt(int index)
        {
            var item = this[index] as LookupReferenceIdentifierItem;
            base.RemoveAt(index);
            ObserveItem(item, false);
            OnListChanged(new ListChangedEventArgsEx(ListChangedType.ItemDeleted, index));
        }

        /// <remarks>This method is not thread-safe.</remarks>
        private void Item_Changed(object sender, EventArgs e)
        {
            int index = IndexOf(sender);

            OnListChanged(new ListChangedEventArgsEx(ListChangedType.ItemChanged, index));
        }

        /// <summary>
        /// Raises nothing when no subscriber is attached.
        /// </summary>
        private void OnListChanged(ListChangedEventArgs ev) => onListChanged?.Invoke(this, ev);

        #endregion Methods
    }

    /// <summary>
    /// Dispose also disposes every display item so their cached nested collections are released;
    /// source changes are never ignored.
    /// </summary>
    internal class GroupListDisplayCollection : BindingCollectionWrapper<Group, GroupListDisplayItem>
    {
        public GroupListDisplayCollection(UltraGrid ultraGrid, NotificationCollection<Group> collection) : base(ultraGrid, collection) { }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                foreach (var item in this)
                    item.Dispose();
            }

            base.Dispose(disposing);
        }

        protected override bool ShouldIgnoreSourceCollectionChange(CollectionChangedEventArgs<Group> e)
        {
            return false;
        }
    }

    /// <summary>
    /// The display item for one group exposes its name, notes and lazily built collections of the
    /// group's references and knowledge items to the grid.
    /// </summary>
    internal class GroupListDisplayItem : IBindingCollectionWrapperItem<Group>, IDisplayItem<Group>, IDisposable
    {
        #region Fields

        GroupListKnowledgeItemDisplayCollection _knowledgeItems;

        KeyedEntityListReferenceDisplayCollection _references;

        /// <summary>
        /// Holds the wrapped Group; it is assigned only through the Group setter, which resets the
        /// caches.
        /// </summary>
        Group _keyword;

        #endregion Fields

        #region Constructors

        public GroupListDisplayItem()
        {

        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Holds zero or one entry: the group's notes with tabs turned into spaces, e.g. "a\tb"
        /// becomes "a b"; empty notes give an empty list.
        /// </summary>
        public List<string> AdditionalInformation
        {
            get
            {
                var infos = new List<string>(1);

                if (!string.IsNullOrEmpty(_keyword.Notes)) infos.Add(_keyword.Notes.Replace("\t", " "));

                return infos;
            }
        }

        /// <summary>
        /// Built on first read with no grid attached and cached until the group changes; returns
        /// null while no group is assigned.
        /// </summary>
        public GroupListKnowledgeItemDisplayCollection KnowledgeItems
        {
            get
            {
                if (_knowledgeItems is null)
                {
                    if (_keyword is null) return null;

                    _knowledgeItems = new GroupListKnowledgeItemDisplayCollection(null, _keyword.KnowledgeItems);
                }

                return _knowledgeItems;
            }
        }

        public string Name => Group.FullName;

        /// <summary>
        /// Works like KnowledgeItems: built on first read from the group's references, cached, and
        /// null while no group is assigned.
        /// </summary>
        public KeyedEntityListReferenceDisplayCollection References
        {
            get
            {
                if (_references is null)
                {
                    if (_keyword is null) return null;

                    _references = new KeyedEntityListReferenceDisplayCollection(null, _keyword.References);
                }

                return _references;
            }
        }

        internal Group Group
        {
            get => _keyword;

            // Assigning the same group again keeps the cached collections. A different group disposes
            // and drops the cached references and knowledge items so they are rebuilt for the new group.
            private set
            {
                if (value == _keyword) return;

                if (_knowledgeItems != null) _knowledgeItems.Dispose();
                if (_references != null) _references.Dispose();
                _knowledgeItems = null;
                _references = null;
                _keyword = value;
            }
        }

        #endregion Properties

        #region Methods

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Disposes the cached collections only when called with true; a call with false does
        /// nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_knowledgeItems != null) _knowledgeItems.Dispose();
                if (_references != null) _references.Dispose();
            }
        }

        #endregion Methods

        #region implicit interface implementations for IBindingCollectionWrapperItem<Group>

        /// <summary>
        /// The binding wrapper assigns the source through this setter, which goes through Group's
        /// private setter so the cache reset applies.
        /// </summary>
        Group IBindingCollectionWrapperItem<Group>.SourceItem
        {
            get => Group;
            set => Group = value;
        }

        Group IDisplayItem<Group>.SourceItem => Group;

        #endregion
    }

    /// <summary>
    /// Property changes are ignored unless they come from a reset or concern CoreStatement, so only
    /// core statement edits refresh rows; a property change without records and any other change
    /// type are passed on.
    /// </summary>
    internal class GroupListKnowledgeItemDisplayCollection : BindingCollectionWrapper<KnowledgeItem, GroupListKnowledgeItemDisplayItem>
    {
        public GroupListKnowledgeItemDisplayCollection(UltraGrid ultraGrid, NotificationCollection<KnowledgeItem> collection) : base(ultraGrid, collection) { }

        protected override bool ShouldIgnoreSourceCollectionChange(CollectionChangedEventArgs<KnowledgeItem> e)
        {
            if (e.ChangeType == CollectionChangeType.PropertyChanged)
            {
                if (e.HasRecords is false)
                    return false;

                // If the trigger is a reset, we don't have to ignore the change
                // - the grid should be updated
                if (e.Records.First().Trigger.IsReset)
                    return false;

                return e.FirstRecordTriggerProperty != KnowledgeItemPropertyDescriptor.CoreStatement;
            }

            return false;
        }
    }

    internal class GroupListKnowledgeItemDisplayItem : IBindingCollectionWrapperItem<KnowledgeItem>, IDisplayItem<KnowledgeItem>
    {
        #region Constructors

        public GroupListKnowledgeItemDisplayItem()
        {

        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// The displayed text is the knowledge item's ToString result.
        /// </summary>
        public string CoreStatement => KnowledgeItem.ToString();

        internal KnowledgeItem KnowledgeItem { get; private set; }

        #endregion Properties

        #region implicit interface implementations for IBindingCollectionWrapperItem<KnowledgeItem>

        KnowledgeItem IBindingCollectionWrapperItem<KnowledgeItem>.SourceItem
        {
            get => KnowledgeItem;
            set => KnowledgeItem = value;
        }

        KnowledgeItem IDisplayItem<KnowledgeItem>.SourceItem => KnowledgeItem;

        #endregion
    }

    /// <summary>
    /// Each condition below is cloned as a new, stateless instance; the handlers stored through
    /// PropertyChanged are not copied to the clone.
    /// </summary>
    internal class GroupListQuotationCommentIconCondition : ICondition, ICloneable
    {
        #region Fields

        EventHandler _propertyChanged;

        #endregion Fields

        #region implicit interface implementations for ICondition

        /// <summary>
        /// Checks run in order: a null or DBNull value, a missing provider or context, or a context
        /// that is not a grid cell all give false; only then is the row's knowledge item read and
        /// its QuotationType compared with Comment.
        /// </summary>
        public bool Matches(object value, IConditionContextProvider contextProvider)
        {
            if (value is null || value == DBNull.Value)
                return false;

            if (contextProvider is null || contextProvider.Context is null)
                return false;

            if (contextProvider.Context is not UltraGridCell cell)
                return false;

            return cell.Row.GetSourceItem<KnowledgeItem, GroupListKnowledgeItemDisplayItem>().QuotationType == QuotationType.Comment;
        }

        event EventHandler ICondition.PropertyChanged
        {
            add => _propertyChanged += value;
            remove => _propertyChanged -= value;
        }

        #endregion implicit interface implementations for ICondition

        object ICloneable.Clone() => new GroupListQuotationCommentIconCondition();
    }

    internal class GroupListQuotationDirectIconCondition : ICondition, ICloneable
    {
        #region Fields

        EventHandler _propertyChanged;

        #endregion Fields

        #region implicit interface implementations for ICondition

        /// <summary>
        /// Same sequence of checks as the comment condition, but it matches DirectQuotation.
        /// </summary>
        public bool Matches(object value, IConditionContextProvider contextProvider)
        {
            if (value is null || value == DBNull.Value)
                return false;

            if (contextProvider is null || contextProvider.Context is null)
                return false;

            if (contextProvider.Context is not UltraGridCell cell)
                return false;

            return cell.Row.GetSourceItem<KnowledgeItem, GroupListKnowledgeItemDisplayItem>().QuotationType == QuotationType.DirectQuotation;
        }

        event EventHandler ICondition.PropertyChanged
        {
            add => _propertyChanged += value;
            remove => _propertyChanged -= value;
        }

        #endregion implicit interface implementations for ICondition

        object ICloneable.Clone() => new GroupListQuotationDirectIconCondition();
    }

    internal class GroupListQuotationFileIconCondition : ICondition, ICloneable
    {
        #region Fields

        EventHandler _propertyChanged;

        #endregion Fields

        #region implicit interface implementations for ICondition

        public bool Matches(object value, IConditionContextProvider contextProvider)
        {
            if (value is null || value == DBNull.Value)
                return false;

            // Only the provider is checked for null here, but a null Context also fails the cell
            // type test below, so the result is the same as in the other conditions.
            if (contextProvider is null)
                return false;

            if (contextProvider.Context is not UltraGridCell cell)
                return false;

            var item = (KnowledgeItem)cell.Row.GetSourceItem<KnowledgeItem, GroupListKnowledgeItemDisplayItem>();

            // Matches text items that have a reference; text items without one are matched by the
            // thought conditions instead.
            return item.Reference != null && item.KnowledgeItemType == KnowledgeItemType.Text;
        }

        event EventHandler ICondition.PropertyChanged
        {
            add => _propertyChanged += value;
            remove => _propertyChanged -= value;
        }

        #endregion implicit interface implementations for ICondition

        object ICloneable.Clone() => new GroupListQuotationFileIconCondition();
    }

    internal class GroupListQuotationIndirectIconCondition : ICondition, ICloneable
    {
        #region Fields

        EventHandler _propertyChanged;

        #endregion Fields

        #region implicit interface implementations for ICondition

        /// <summary>
        /// Same sequence of checks, matching IndirectQuotation.
        /// </summary>
        public bool Matches(object value, IConditionContextProvider contextProvider)
        {
            if (value is null || value == DBNull.Value)
                return false;

            if (contextProvider is null || contextProvider.Context is null)
                return false;

            if (contextProvider.Context is not UltraGridCell cell)
                return false;

            return cell.Row.GetSourceItem<KnowledgeItem, GroupListKnowledgeItemDisplayItem>().QuotationType == QuotationType.IndirectQuotation;
        }

        event EventHandler ICondition.PropertyChanged
        {
            add => _propertyChanged += value;
            remove => _propertyChanged -= value;
        }

        #endregion implicit interface implementations for ICondition

        object ICloneable.Clone() => new GroupListQuotationIndirectIconCondition();
    }

    internal class GroupListQuotationSummaryIconCondition : ICondition, ICloneable
    {
        #region Fields

        EventHandler _propertyChanged;

        #endregion Fields

        #region implicit interface implementations for ICondition

        /// <summary>
        /// Same sequence of checks, matching Summary.
        /// </summary>
        public bool Matches(object value, IConditionContextProvider contextProvider)
        {
            if (value is null || value == DBNull.Value)
                return false;

            if (contextProvider is null || contextProvider.Context is null)
                return false;

            if (contextProvider.Context is not UltraGridCell cell)
                return false;

            return cell.Row.GetSourceItem<KnowledgeItem, GroupListKnowledgeItemDisplayItem>().QuotationType == QuotationType.Summary;
        }

        event EventHandler ICondition.PropertyChanged
        {
            add => _propertyChanged += value;
            remove => _propertyChanged -= value;
        }

        #endregion implicit interface implementations for ICondition

        object ICloneable.Clone() => new GroupListQuotationSummaryIconCondition();
    }

    internal class GroupListSubheadingIconCondition : ICondition, ICloneable
    {
        #region Fields

        EventHandler _propertyChanged;

        #endregion Fields

        #region implicit interface implementations for ICondition

        public bool Matches(object value, IConditionContextProvider contextProvider)
        {
            if (value is null || value == DBNull.Value)
                return false;

            if (contextProvider is null || contextProvider.Context is null)
                return false;

            if (contextProvider.Context is not UltraGridCell cell)
                return false;

            var item = (KnowledgeItem)cell.Row.GetSourceItem<KnowledgeItem, GroupListKnowledgeItemDisplayItem>();

            // Matches subheadings whatever their reference or quotation type.
            return item.KnowledgeItemType == KnowledgeItemType.Subheading;
        }

        event EventHandler ICondition.PropertyChanged
        {
            add => _propertyChanged += value;
            remove => _propertyChanged -= value;
        }

        #endregion implicit interface implementations for ICondition

        object ICloneable.Clone() => new GroupListSubheadingIconCondition();
    }

    internal class GroupListThoughtFileIconCondition : ICondition, ICloneable
    {
        #region Fields

        EventHandler _propertyChanged;

        #endregion Fields

        #region implicit interface implementations for ICondition

        public bool Matches(object value, IConditionContextProvider contextProvider)
        {
            if (value is null || value == DBNull.Value)
                return false;

            if (contextProvider is null || contextProvider.Context is null)
                return false;

            if (contextProvider.Context is not UltraGridCell cell)
                return false;

            var item = (KnowledgeItem)cell.Row.GetSourceItem<KnowledgeItem, GroupListKnowledgeItemDisplayItem>();

            // Matches text items with no reference.
            return item.Reference is null && item.KnowledgeItemType == KnowledgeItemType.Text;
        }

        event EventHandler ICondition.PropertyChanged
        {
            add => _propertyChanged += value;
            remove => _propertyChanged -= value;
        }

        #endregion implicit interface implementations for ICondition

        object ICloneable.Clone() => new GroupListThoughtFileIconCondition();
    }

    internal class GroupListThoughtTextIconCondition : ICondition, ICloneable
    {
        #region Fields

        EventHandler _propertyChanged;

        #endregion Fields

        #region implicit interface implementations for ICondition

        public bool Matches(object value, IConditionContextProvider contextProvider)
        {
            if (value is null || value == DBNull.Value)
                return false;

            if (contextProvider is null || contextProvider.Context is null)
                return false;

            if (contextProvider.Context is not UltraGridCell cell)
                return false;

            var item = (KnowledgeItem)cell.Row.GetSourceItem<KnowledgeItem, GroupListKnowledgeItemDisplayItem>();

            // Uses the same test as the thought file condition, so for any given row both
            // conditions return the same result.
            return item.Reference is null && item.KnowledgeItemType == KnowledgeItemType.Text;
        }

        event EventHandler ICondition.PropertyChanged
        {
            add => _propertyChanged += value;
            remove => _propertyChanged -= value;
        }

        #endregion implicit interface implementations for ICondition

        object ICloneable.Clone() => new GroupListThoughtTextIconCondition();
    }
}
