/*
 * Describes each property of a Category as a shared descriptor object keyed by a
 * CategoryPropertyId, answering which type the property has, whether it can be set, which stored
 * table field backs it and how two categories compare on it. Ids this class handles itself are
 * switched on directly, and the rest fall through to the shared entity descriptor found by casting
 * the id to CitaviEntityPropertyId. The class creates 26 static instances once, and the lookups by
 * name, by enum and by list all hand back those instances. SetValueInternal and WillUpdate convert
 * knowledge-item input the same way, so a caller can first ask whether a value would change a
 * category and then apply it.
 */
using System.Collections.Generic;
using System;
using System.Globalization;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Resources;
using ZenlaNia.Citavi.Comparers;

namespace ZenlaNia.Citavi.Metadata
{
    /// <summary>
    /// Serialization writes only the component type name and the property id (see GetObjectData),
    /// so a descriptor travels as its id and not as object state.
    /// </summary>
    [Serializable]
    public sealed class CategoryPropertyDescriptor : CitaviPropertyDescriptor<Category>, ICitaviPropertyDescriptorInternal, ICitaviPropertyDescriptor, ISerializable, IEquatable<CategoryPropertyDescriptor>
    {
        #region Private Constructors

        /// <summary>
        /// Only the static fields at the end of the class call this constructor, so there is one
        /// descriptor per id; equality and hashing still go by PropertyId rather than by reference.
        /// </summary>
        private CategoryPropertyDescriptor(CategoryPropertyId propertyId) 
            => PropertyId = propertyId;

        #endregion Private Constructors

        #region Public Properties

        /// <inheritdoc></inheritdoc>
        public override bool CanSetValue
        {
            // Of the ids handled here only Name is writable, and every listed category-specific
            // property is read-only; ids not listed, such as Id or CreatedOn, take their answer
            // from the shared entity descriptor.
            get
            {
                switch (PropertyId)
                {
                    case CategoryPropertyId.Name: return true;
                    case CategoryPropertyId.CanDemote: return false;
                    case CategoryPropertyId.CanMoveDown: return false;
                    case CategoryPropertyId.CanMoveUp: return false;
                    case CategoryPropertyId.CanPromote: return false;
                    case CategoryPropertyId.Categories: return false;
                    case CategoryPropertyId.Classification: return false;
                    case CategoryPropertyId.HasChildren: return false;
                    case CategoryPropertyId.Index: return false;
                    case CategoryPropertyId.IsRootLevelCategory: return false;
                    case CategoryPropertyId.KnowledgeItems: return false;
                    case CategoryPropertyId.Level: return false;
                    case CategoryPropertyId.Parent: return false;
                    case CategoryPropertyId.ParentCategory: return false;
                    case CategoryPropertyId.References: return false;
                    case CategoryPropertyId.RootCategory: return false;
                    case CategoryPropertyId.StaticIds: return false;
                    default:
                        // The cast carries the number over unchanged, so the shared descriptor
                        // used is the one whose CitaviEntityPropertyId has the same numeric value
                        // as this id.
                        return CitaviPropertyDescriptorServices.GetPropertyDescriptor((CitaviEntityPropertyId)PropertyId).CanSetValue;
                }
            }
        }

        /// <inheritdoc></inheritdoc>
        public override Type ComponentType => typeof(Category);

        /// <summary>
        /// Links a property to its column in the category table. Only Id, CreatedBy, CreatedOn,
        /// ModifiedBy, ModifiedOn, Name and StaticIds have a stored field; derived, computed and
        /// navigation properties return null.
        /// </summary>
        internal override ITableFieldDescriptor<Category> CorrespondingTableFieldDescriptor
        {
            get
            {
                switch (PropertyId)
                {
                    case CategoryPropertyId.Id: return CategoryTableFieldDescriptor.ID;
                    case CategoryPropertyId.CreatedBy: return CategoryTableFieldDescriptor.CreatedBy;
                    case CategoryPropertyId.CreatedOn: return CategoryTableFieldDescriptor.CreatedOn;
                    case CategoryPropertyId.EntityLinks: return null;
                    case CategoryPropertyId.FullName: return null;
                    case CategoryPropertyId.IsBound: return null;
                    case CategoryPropertyId.ModifiedBy: return CategoryTableFieldDescriptor.ModifiedBy;
                    case CategoryPropertyId.ModifiedOn: return CategoryTableFieldDescriptor.ModifiedOn;
                    case CategoryPropertyId.Project: return null;
                    case CategoryPropertyId.CanDemote: return null;
                    case CategoryPropertyId.CanMoveDown: return null;
                    case CategoryPropertyId.CanMoveUp: return null;
                    case CategoryPropertyId.CanPromote: return null;
                    case CategoryPropertyId.Categories: return null;
                    case CategoryPropertyId.Classification: return null;
                    case CategoryPropertyId.HasChildren: return null;
                    case CategoryPropertyId.Index: return null;
                    case CategoryPropertyId.IsRootLevelCategory: return null;
                    case CategoryPropertyId.KnowledgeItems: return null;
                    case CategoryPropertyId.Level: return null;
                    case CategoryPropertyId.Name: return CategoryTableFieldDescriptor.Name;
                    case CategoryPropertyId.Parent: return null;
                    case CategoryPropertyId.ParentCategory: return null;
                    case CategoryPropertyId.References: return null;
                    case CategoryPropertyId.RootCategory: return null;
                    case CategoryPropertyId.StaticIds: return CategoryTableFieldDescriptor.StaticIDs;
                    // Every id that has a static instance is listed above, so reaching this means
                    // an enum member has no case here yet, and any caller asking for its table
                    // field gets NotImplementedException.
                    default: throw new NotImplementedException("Which CategoryPropertyId has been forgotten here?");
                }
            }
        }

        /// <inheritdoc></inheritdoc>
        public override Type DataType
        {
            get
            {
                // Collection and navigation properties report their concrete types here, so a
                // caller building columns or editors sees, for example,
                // CategoryKnowledgeItemCollection rather than a plain sequence.
                switch (PropertyId)
                {
                    case CategoryPropertyId.CanDemote: return typeof(bool);
                    case CategoryPropertyId.CanMoveDown: return typeof(bool);
                    case CategoryPropertyId.CanMoveUp: return typeof(bool);
                    case CategoryPropertyId.CanPromote: return typeof(bool);
                    case CategoryPropertyId.Categories: return typeof(CategoryCategoryCollection);
                    case CategoryPropertyId.HasChildren: return typeof(bool);
                    case CategoryPropertyId.Index: return typeof(int);
                    case CategoryPropertyId.IsRootLevelCategory: return typeof(bool);
                    case CategoryPropertyId.KnowledgeItems: return typeof(CategoryKnowledgeItemCollection);
                    case CategoryPropertyId.Level: return typeof(int);
                    case CategoryPropertyId.Parent: return typeof(ICategoryHierarchyParent);
                    case CategoryPropertyId.ParentCategory: return typeof(Category);
                    case CategoryPropertyId.References: return typeof(CategoryReferenceCollection);
                    case CategoryPropertyId.RootCategory: return typeof(Category);
                    case CategoryPropertyId.StaticIds: return typeof(IEnumerable<Guid>);
                    default:
                        // An unlisted id of 100 or more is treated as a string-valued category
                        // property and never reaches the shared descriptor; an unlisted id below
                        // 100 is looked up there by its number, the same boundary GetNameLocalized
                        // uses.
                        if ((int)PropertyId >= 100)
                        {
                            return typeof(string);
                        }
                        return CitaviPropertyDescriptorServices.GetPropertyDescriptor((CitaviEntityPropertyId)PropertyId).DataType;
                }
            }
        }

        /// <inheritdoc></inheritdoc>
        public bool IsPartOfKey => false;
        /// <summary>
        /// Set only by the constructor; nothing else in this class writes it, so every switch below
        /// reads a fixed id for the life of the instance.
        /// </summary>
        public CategoryPropertyId PropertyId { get; private set; }

        /// <inheritdoc></inheritdoc>
        public override Enum PropertyEnum => PropertyId;

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// Cleans the given <paramref name="value"/> from unwanted characters.
        /// </summary>
        /// <param name="value">A string value that should be cleaned.</param>
        public string Clean(string value)
        {
            // Only Name goes through StringUtility.Clean; for every other id the value, including
            // null, comes back untouched.
            switch (PropertyId)
            {
                case CategoryPropertyId.Name: return System.StringUtility.Clean(value);
                default:
                    return value;
            }
        }

        /// <inheritdoc></inheritdoc>
        public override int Compare(Category x, Category y)
        {
            // Null categories sort before any non-null one and equal to each other, so in a sorted
            // list they gather at the front.
            if (x == null)
            {
                return y == null ? 0 : -1;
            }
            if (y == null)
            {
                return 1;
            }
            // Each case compares one member of the two categories; a positive result puts x after
            // y, and ids not listed are compared by the shared entity descriptor.
            switch (PropertyId)
            {
                case CategoryPropertyId.CanDemote: return x.CanDemote.CompareTo(y.CanDemote);
                case CategoryPropertyId.CanMoveDown: return x.CanMoveDown.CompareTo(y.CanMoveDown);
                case CategoryPropertyId.CanMoveUp: return x.CanMoveUp.CompareTo(y.CanMoveUp);
                case CategoryPropertyId.CanPromote: return x.CanPromote.CompareTo(y.CanPromote);
                case CategoryPropertyId.Categories: return x.Categories.CompareTo(y.Categories);
                case CategoryPropertyId.Classification: return CompareClassificationValues(x, y);
                case CategoryPropertyId.HasChildren: return x.HasChildren.CompareTo(y.HasChildren);
                case CategoryPropertyId.Index: return x.Index.CompareTo(y.Index);
                // IsRootLevelCategory is backed by the Category member IsRootCategory, both here
                // and in GetValue.
                case CategoryPropertyId.IsRootLevelCategory: return x.IsRootCategory.CompareTo(y.IsRootCategory);
                case CategoryPropertyId.KnowledgeItems: return x.KnowledgeItems.CompareTo(y.KnowledgeItems);
                case CategoryPropertyId.Level: return x.Level.CompareTo(y.Level);
                // Both names are reduced to their compare values before a current-culture
                // comparison, so the order follows the culture the process runs under rather than
                // ordinal code points.
                case CategoryPropertyId.Name: return StringComparer.CurrentCulture.Compare(System.StringUtility.GetCompareValue(x.Name), System.StringUtility.GetCompareValue(y.Name));
                case CategoryPropertyId.Parent:
                    {
                        // Categories whose parent is a Category sort after those whose parent is
                        // something else; when both parents are categories, the ParentCategory
                        // descriptor decides by comparing x.ParentCategory with y.ParentCategory,
                        // and two non-Category parents count as equal.
                        if (x.Parent is Category)
                        {
                            return y.Parent is Category ? ParentCategory.Compare(x, y) : 1;
                        }
                        return y.Parent is Category ? -1 : 0;
                    }
                case CategoryPropertyId.ParentCategory: return x.ParentCategory.CompareTo(y.ParentCategory);
                case CategoryPropertyId.References: return x.References.CompareTo(y.References);
                case CategoryPropertyId.RootCategory: return x.RootCategory.CompareTo(y.RootCategory);
                // StaticIds are compared as whole sequences by CollectionUtility.CompareTo.
                case CategoryPropertyId.StaticIds: return System.Collections.Generic.CollectionUtility.CompareTo(x.StaticIds, y.StaticIds);
                default:
                    // Any id not listed, such as Id, CreatedOn or Project, is compared by the
                    // shared entity descriptor reached through the numeric cast.
                    return CitaviPropertyDescriptorServices.GetPropertyDescriptor((CitaviEntityPropertyId)PropertyId).Compare(x, y);
            }
        }

        /// <inheritdoc></inheritdoc>
        public override bool Equals(object obj) => Equals(obj as CategoryPropertyDescriptor);
        /// <inheritdoc></inheritdoc>
        public bool Equals(CategoryPropertyDescriptor other) => other is CategoryPropertyDescriptor ? (PropertyId == other.PropertyId) : false;
        /// <summary>
        /// Overload that passes no options; the internal overload decides what counts as a
        /// difference.
        /// </summary>
        public static List<CategoryPropertyDescriptor> GetDifferences(Category x, Category y) => GetDifferences(x, y, null);

        /// <summary>
        /// <para>Get all differences from <paramref name="x"/> and <paramref name="y"/> in relation with their corresponding <see cref="CategoryPropertyDescriptor"/>.</para>
        /// </summary>
        /// <param name="x">Base <see cref="Category"/>.</param>
        /// <param name="y">Proof <see cref="Category"/> with possible differences from <paramref name="x"/>.</param>
        /// <param name="options">The <see cref="CheckCategoryDifferenceOptions"/>.</param>
        /// <exception cref="ArgumentNullException"></exception>
        internal static List<CategoryPropertyDescriptor> GetDifferences(Category x, Category y, CheckCategoryDifferenceOptions options)
        {
            // Both categories are required, and a null on either side throws ArgumentNullException
            // rather than counting as a difference.
            if (x == null)
            {
                throw new ArgumentNullException(nameof(x));
            }
            if (y == null)
            {
                throw new System.ArgumentNullException("y");
            }
            var differences = new System.Collections.Generic.List<CategoryPropertyDescriptor>();
            // The full classification paths from GetPath(true) are compared ordinally; when they
            // differ, Classification is the single entry in the result, and otherwise the list is
            // empty.
            if (!x.GetPath(true).Equals(y.GetPath(true), StringComparison.Ordinal))
            {
                differences.Add(CategoryPropertyDescriptor.Classification);
            }
            return differences;
        }

        /// <inheritdoc></inheritdoc>
        public override int GetHashCode() => PropertyId.GetHashCode();
        /// <summary>
        /// Returns the ids of the knowledge items linked to the category straight from its backing
        /// _knowledgeItems collection, without building the public KnowledgeItems collection; any
        /// other property id throws NotImplementedException.
        /// </summary>
        internal IEnumerable<Guid> GetSubitemIds(Category category)
        {
            if (PropertyId == CategoryPropertyId.KnowledgeItems)
            {
                _ = category.Project.ProjectType;
                return category._knowledgeItems.GetIds();
            }
            throw new NotImplementedException();
        }

        /// <inheritdoc></inheritdoc>
        public override object GetValue(Category item)
        {
            // Category-specific ids read the matching Category member and return it boxed as
            // object; unlisted ids are read through the shared entity descriptor by numeric cast.
            switch (PropertyId)
            {
                case CategoryPropertyId.CanDemote: return item.CanDemote;
                case CategoryPropertyId.CanMoveDown: return item.CanMoveDown;
                case CategoryPropertyId.CanMoveUp: return item.CanMoveUp;
                case CategoryPropertyId.CanPromote: return item.CanPromote;
                case CategoryPropertyId.Categories: return item.Categories;
                case CategoryPropertyId.Classification: return item.Classification;
                case CategoryPropertyId.HasChildren: return item.HasChildren;
                case CategoryPropertyId.Index: return item.Index;
                case CategoryPropertyId.IsRootLevelCategory: return item.IsRootCategory;
                case CategoryPropertyId.KnowledgeItems: return item.KnowledgeItems;
                case CategoryPropertyId.Level: return item.Level;
                case CategoryPropertyId.Name: return item.Name;
                case CategoryPropertyId.Parent: return item.Parent;
                case CategoryPropertyId.ParentCategory: return item.ParentCategory;
                case CategoryPropertyId.References: return item.References;
                case CategoryPropertyId.RootCategory: return item.RootCategory;
                case CategoryPropertyId.StaticIds: return item.StaticIds;
                default:
                    return CitaviPropertyDescriptorServices.GetPropertyDescriptor((CitaviEntityPropertyId)PropertyId)
                        .GetValue(item);
            }
        }

        /// <inheritdoc></inheritdoc>
        public override void SetValue(Category item, object value)
        {
            // Only Name can be written through the public setter: a null value clears it and
            // anything else is stored through ToString, so the int 42 becomes "42". Every other id
            // throws NotImplementedException.
            switch (PropertyId)
            {
                case CategoryPropertyId.Name:
                    {
                        item.Name = value != null ? value.ToString() : null;
                        break;
                    }
                default:
                    throw new NotImplementedException($"{nameof(PropertyId)}.{PropertyId} is not implemented in {GetType().Name}.{nameof(SetValue)}.");
            }
        }

        /// <summary>
        /// Writer for properties that the public SetValue rejects. KnowledgeItems is replaced as a
        /// whole through ReplaceByItemRange, ParentCategory is accepted and ignored, and any other
        /// id throws NotImplementedException.
        /// </summary>
        internal void SetValueInternal(Category item, object value)
        {
            switch (PropertyId)
            {
                case CategoryPropertyId.KnowledgeItems:
                    {
                        // A null value clears the collection by replacing it with an empty range.
                        if (value == null)
                        {
                            item.KnowledgeItems.ReplaceByItemRange(Enumerable.Empty<KnowledgeItem>());
                        }
                        else if (value is IEnumerable<Guid> ids)
                        {
                            // Each Guid is looked up in the project's AllKnowledgeItems, and ids
                            // without a match are dropped without an error, so three ids of which
                            // one is unknown leave two knowledge items in the category.
                            item.KnowledgeItems.ReplaceByItemRange(ids.Select(id => new { id, knowledgeItem = item.Project.AllKnowledgeItems.FindId(id) }).Where(a => a.knowledgeItem != null).Select(a => a.knowledgeItem));
                        }
                        else if (value is string)
                        {
                            // A string is first turned into Guids by GuidUtility.ToGuids and then
                            // resolved against the project in the same way as a Guid sequence.
                            item.KnowledgeItems.ReplaceByItemRange(GuidUtility.ToGuids(value).Select(id => new { id, knowledgeItem = item.Project.AllKnowledgeItems.FindId(id) }).Where(a => a.knowledgeItem != null).Select(a => a.knowledgeItem));
                        }
                        else if (value is IEnumerable<KnowledgeItem> knowledgeItems)
                        {
                            // Knowledge items passed directly are used as given, with no lookup in
                            // the project.
                            item.KnowledgeItems.ReplaceByItemRange(knowledgeItems);
                        }
                        else
                        {
                            // Any other value type, an int for example, is rejected with
                            // NotSupportedException naming the type.
                            throw new NotSupportedException($"Cannot set {nameof(Category)}.{nameof(Category.KnowledgeItems)} from type {value.GetType().FullName}");
                        }
                        break;
                    }
                case CategoryPropertyId.ParentCategory:
                    {
                        // Do nothing, This is set automatically based on the Category.Parent.
                        break;
                    }
                default:
                    throw new NotImplementedException($"{nameof(PropertyId)}.{PropertyId} is not implemented in {GetType().Name}.{nameof(SetValueInternal)}.");
            }
        }

        /// <summary>
        /// This returns null for unknown names instead of throwing. Besides the property names, it
        /// also accepts the "...Id" and "...Ids" spellings as aliases of the collection and parent
        /// properties.
        /// </summary>
        public static CategoryPropertyDescriptor TryGetPropertyDescriptor(string propertyName)
        {
            // The switch matches names case-sensitively, and each name maps to the shared static
            // instance, so repeated lookups return the same object.
            // GetPropertyDescriptor(CategoryPropertyId) depends on every enum name appearing as a
            // case label here.
            switch (propertyName)
            {
                case nameof(CategoryPropertyDescriptor.CanDemote): return CategoryPropertyDescriptor.CanDemote;
                case nameof(CategoryPropertyDescriptor.CanMoveDown): return CategoryPropertyDescriptor.CanMoveDown;
                case nameof(CategoryPropertyDescriptor.CanMoveUp): return CategoryPropertyDescriptor.CanMoveUp;
                case nameof(CategoryPropertyDescriptor.CanPromote): return CategoryPropertyDescriptor.CanPromote;
                case nameof(CategoryPropertyDescriptor.Categories):
                case "CategoriesIds": return CategoryPropertyDescriptor.Categories;
                case nameof(CategoryPropertyDescriptor.Classification): return CategoryPropertyDescriptor.Classification;
                case nameof(CategoryPropertyDescriptor.CreatedBy): return CategoryPropertyDescriptor.CreatedBy;
                case nameof(CategoryPropertyDescriptor.CreatedOn): return CategoryPropertyDescriptor.CreatedOn;
                case nameof(CategoryPropertyDescriptor.EntityLinks): return CategoryPropertyDescriptor.EntityLinks;
                case nameof(CategoryPropertyDescriptor.FullName): return CategoryPropertyDescriptor.FullName;
                case nameof(CategoryPropertyDescriptor.HasChildren): return CategoryPropertyDescriptor.HasChildren;
                case nameof(CategoryPropertyDescriptor.Id): return CategoryPropertyDescriptor.Id;
                case nameof(CategoryPropertyDescriptor.Index): return CategoryPropertyDescriptor.Index;
                case nameof(CategoryPropertyDescriptor.IsBound): return CategoryPropertyDescriptor.IsBound;
                case nameof(CategoryPropertyDescriptor.IsRootLevelCategory): return CategoryPropertyDescriptor.IsRootLevelCategory;
                case nameof(CategoryPropertyDescriptor.KnowledgeItems):
                case "KnowledgeItemsIds": return CategoryPropertyDescriptor.KnowledgeItems;
                case nameof(CategoryPropertyDescriptor.Level): return CategoryPropertyDescriptor.Level;
                case nameof(CategoryPropertyDescriptor.ModifiedBy): return CategoryPropertyDescriptor.ModifiedBy;
                case nameof(CategoryPropertyDescriptor.ModifiedOn): return CategoryPropertyDescriptor.ModifiedOn;
                case nameof(CategoryPropertyDescriptor.Name): return CategoryPropertyDescriptor.Name;
                case nameof(CategoryPropertyDescriptor.Parent):
                case "ParentId": return CategoryPropertyDescriptor.Parent;
                case nameof(CategoryPropertyDescriptor.ParentCategory):
                case "ParentCategoryId": return CategoryPropertyDescriptor.ParentCategory;
                case nameof(CategoryPropertyDescriptor.Project): return CategoryPropertyDescriptor.Project;
                case nameof(CategoryPropertyDescriptor.References):
                case "ReferencesIds": return CategoryPropertyDescriptor.References;
                case nameof(CategoryPropertyDescriptor.RootCategory): return CategoryPropertyDescriptor.RootCategory;
                case nameof(CategoryPropertyDescriptor.StaticIds): return CategoryPropertyDescriptor.StaticIds;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Answers whether applying the value would change the category, without changing it. For
        /// KnowledgeItems it converts the value as SetValueInternal does, so both agree on what a
        /// given value means.
        /// </summary>
        internal bool WillUpdate(Category item, object value)
        {
            switch (PropertyId)
            {
                case CategoryPropertyId.KnowledgeItems:
                    {
                        // Null stays null, Guids and Guid strings are resolved against the project
                        // with unknown ids dropped, knowledge items are used as given, and any
                        // other type throws NotSupportedException, all in the same order as in
                        // SetValueInternal.
                        var changedKnowledgeItems = value is null            ? null
                                                  : value is IEnumerable<Guid> ? ((IEnumerable<Guid>)value).Select(id => new { id, knowledgeItem = item.Project.AllKnowledgeItems.FindId(id) }).Where(a => a.knowledgeItem != null).Select(a => a.knowledgeItem)
                                                  : value is string            ? GuidUtility.ToGuids(value).Select(id => new { id, knowledgeItem = item.Project.AllKnowledgeItems.FindId(id) }).Where(a => a.knowledgeItem != null).Select(a => a.knowledgeItem)
                                                  : value is IEnumerable<KnowledgeItem> ? (IEnumerable<KnowledgeItem>)value
                                                  : throw new NotSupportedException($"Cannot set {nameof(Category)}.{nameof(Category.KnowledgeItems)} from type {value.GetType().FullName}");

                        // The converted sequence is compared with the current collection by
                        // SequenceEqualityComparer, and a result of not equal means the update
                        // would change something.
                        return !SequenceEqualityComparer<KnowledgeItem>.Default.Equals(changedKnowledgeItems, item.KnowledgeItems);
                    }
                case CategoryPropertyId.Name:
                    {
                        // Null and empty names count as equal, so setting "" on a category whose
                        // name is null reports no change, while "abc" against "abd" reports one; a
                        // non-null value is compared through ToString.
                        return !NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value != null ? value.ToString() : null, item.Name);
                    }
                // these are set automatically based on the Category.Parent and Category.Index, 
                // hence should not be relevant for whether or not the object will be Updated after moving from remote to local
                case CategoryPropertyId.Index:
                case CategoryPropertyId.ParentCategory:
                    return false;
                default:
                    // Only KnowledgeItems, Name, Index and ParentCategory are answered here;
                    // asking about any other id throws NotImplementedException.
                    throw new NotImplementedException($"{nameof(PropertyId)}.{PropertyId} is not implemented in {GetType().Name}.{nameof(WillUpdate)}.");
            }
        }

        #endregion Public Methods

        #region Explicit Interface Methods

        /// <summary>
        /// The as casts turn any argument that is not a Category into null, so such objects sort
        /// first, just like null.
        /// </summary>
        int ICitaviPropertyDescriptor.Compare(object x, object y) => Compare(x as Category, y as Category);

        /// <inheritdoc></inheritdoc>
        string ICitaviPropertyDescriptor.GetNameLocalized(object item, bool shortVersion)
        {
            var category = item as Category;
            // The null check is on item, not on category. A non-null item that is not a Category passes
            // null on as the category.
            if (item == null)
            {
                // With no item the name is resolved for the property alone, through the overload
                // that takes only the short flag.
                return GetNameLocalized(shortVersion);
            }
            return GetNameLocalized(category, shortVersion);
        }

        /// <inheritdoc></inheritdoc>
        object ICitaviPropertyDescriptor.GetValue(object item)
        {
            var category = item as Category;
            // A null item yields null without reaching the typed GetValue; a non-null item that is
            // not a Category is passed on as null, as in GetNameLocalized.
            if (item == null)
            {
                return null;
            }
            return GetValue(category);
        }
        async Task<string> ICitaviPropertyDescriptor.GetValueAsStringAsync(object item)
        {
            // Any item that is not a Category, null included, yields an empty string rather than
            // an exception.
            if (!(item is Category entity))
            {
                return string.Empty;
            }
            else if (PropertyId == CategoryPropertyId.CreatedBy)
            {
                // CreatedBy and ModifiedBy are resolved by awaited lookups, and the FullName of
                // the returned record is used in place of the stored value.
                return (await entity.GetCreatedAsync()).FullName;
            }
            else if(PropertyId == CategoryPropertyId.ModifiedBy)
            {
                return (await entity.GetModifiedAsync()).FullName;
            }
            // All other properties fall back to the synchronous GetValueAsString.
            return GetValueAsString(entity);
        }

        /// <summary>
        /// The direct cast throws InvalidCastException for an item that is not a Category, unlike
        /// the as casts used by the interface's Compare and GetValue.
        /// </summary>
        void ICitaviPropertyDescriptor.SetValue(object item, object value) => SetValue((Category)item, value);

        /// <inheritdoc></inheritdoc>
        bool ICitaviPropertyDescriptorInternal.SetModifiedOnReset => CanSetValue;

        /// <summary>
        /// Exposes the typed table field mapping through the non-generic interface; null still
        /// means the property has no stored column.
        /// </summary>
        ITableFieldDescriptor ICitaviPropertyDescriptorInternal.CorrespondingTableFieldDescriptor => CorrespondingTableFieldDescriptor;

        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // SetType redirects deserialization to CategoryPropertyDescriptorSerializationHelper,
            // which receives only the two values written here, so these key names form the
            // contract with that helper.
            info.SetType(typeof(CategoryPropertyDescriptorSerializationHelper));
            info.AddValue("_componentType", ComponentType.Name);
            info.AddValue("_propertyId", PropertyId);
        }

        #endregion Explicit Interface Methods

        #region Private Methods

        /// <summary>
        /// Orders dotted numeric classifications segment by segment. Empty ones come first, and
        /// strings equal under the current culture return 0 before any parsing. The first differing
        /// segment decides numerically; if all shared segments match, the shorter classification
        /// comes first.
        /// </summary>
        private int CompareClassificationValues(Category x, Category y)
        {
            try
            {
                string anyClassification = x.Classification,
                       otherClassification = y.Classification;
                if (string.IsNullOrEmpty(anyClassification))
                {
                    // An empty or null classification sorts before any filled one, and two empty
                    // ones are equal.
                    return string.IsNullOrEmpty(otherClassification) ? 0 : -1;
                }
                else if (string.IsNullOrEmpty(otherClassification))
                {
                    return 1;
                }
                else if (StringComparer.CurrentCulture.Compare(anyClassification, otherClassification) == 0)
                {
                    return 0;
                }
                // Numbers are compared as integers, not as text: "1.2" against "1.10" compares 2
                // with 10 at the second segment and returns -1.
                string[] anyClassificationParts = anyClassification.Split(new char[] { '.' }),
                         otherClassificationParts = otherClassification.Split(new char[] { '.' });
                int count = Math.Min(anyClassificationParts.Length, otherClassificationParts.Length);
                int segmentComparison = 0;
                for (int i = 0; i < count; i++)
                {
                    segmentComparison = int.Parse(anyClassificationParts[i]).CompareTo(int.Parse(otherClassificationParts[i]));
                    if (segmentComparison != 0)
                    {
                        break;
                    }
                }
                // When every shared segment matches, the segment counts decide: "1.2" against
                // "1.2.1" compares 2 with 3 and returns -1.
                return segmentComparison == 0 ? anyClassificationParts.Length.CompareTo(otherClassificationParts.Length) : segmentComparison;
            }
            catch (Exception ex)
            {
                // A segment that is not an integer, or is too large for int, makes int.Parse
                // throw; the exception is reported to telemetry and the two categories are then
                // treated as equal.
                ApplicationInsights.Telemetry.TrackException(ex);
            }
            return 0; // A classification consists out of only integer values => lets assume that Citavi imported some dummy data with erroneous classification values :)
        }
        #endregion Private Methods

        #region Public Fields
        /// <summary>
        /// One shared descriptor for each property id. These are the instances every lookup
        /// returns, and all 26 of them are also yielded by GetPropertyDescriptors.
        /// </summary>
        public static readonly CategoryPropertyDescriptor Id = new CategoryPropertyDescriptor(CategoryPropertyId.Id);
        public static readonly CategoryPropertyDescriptor CreatedBy = new CategoryPropertyDescriptor(CategoryPropertyId.CreatedBy);
        public static readonly CategoryPropertyDescriptor CreatedOn = new CategoryPropertyDescriptor(CategoryPropertyId.CreatedOn);
        public static readonly CategoryPropertyDescriptor EntityLinks = new CategoryPropertyDescriptor(CategoryPropertyId.EntityLinks);
        public static readonly CategoryPropertyDescriptor FullName = new CategoryPropertyDescriptor(CategoryPropertyId.FullName);
        public static readonly CategoryPropertyDescriptor IsBound = new CategoryPropertyDescriptor(CategoryPropertyId.IsBound);
        public static readonly CategoryPropertyDescriptor ModifiedBy = new CategoryPropertyDescriptor(CategoryPropertyId.ModifiedBy);
        public static readonly CategoryPropertyDescriptor ModifiedOn = new CategoryPropertyDescriptor(CategoryPropertyId.ModifiedOn);
        public static readonly CategoryPropertyDescriptor Project = new CategoryPropertyDescriptor(CategoryPropertyId.Project);
        public static readonly CategoryPropertyDescriptor CanDemote = new CategoryPropertyDescriptor(CategoryPropertyId.CanDemote);
        public static readonly CategoryPropertyDescriptor CanMoveDown = new CategoryPropertyDescriptor(CategoryPropertyId.CanMoveDown);
        public static readonly CategoryPropertyDescriptor CanMoveUp = new CategoryPropertyDescriptor(CategoryPropertyId.CanMoveUp);
        public static readonly CategoryPropertyDescriptor CanPromote = new CategoryPropertyDescriptor(CategoryPropertyId.CanPromote);
        public static readonly CategoryPropertyDescriptor Categories = new CategoryPropertyDescriptor(CategoryPropertyId.Categories);
        public static readonly CategoryPropertyDescriptor Classification = new CategoryPropertyDescriptor(CategoryPropertyId.Classification);
        public static readonly CategoryPropertyDescriptor HasChildren = new CategoryPropertyDescriptor(CategoryPropertyId.HasChildren);
        public static readonly CategoryPropertyDescriptor Index = new CategoryPropertyDescriptor(CategoryPropertyId.Index);
        public static readonly CategoryPropertyDescriptor IsRootLevelCategory = new CategoryPropertyDescriptor(CategoryPropertyId.IsRootLevelCategory);
        public static readonly CategoryPropertyDescriptor KnowledgeItems = new CategoryPropertyDescriptor(CategoryPropertyId.KnowledgeItems);
        public static readonly CategoryPropertyDescriptor Level = new CategoryPropertyDescriptor(CategoryPropertyId.Level);
        public static readonly CategoryPropertyDescriptor Name = new CategoryPropertyDescriptor(CategoryPropertyId.Name);
        public static readonly CategoryPropertyDescriptor Parent = new CategoryPropertyDescriptor(CategoryPropertyId.Parent);
        public static readonly CategoryPropertyDescriptor ParentCategory = new CategoryPropertyDescriptor(CategoryPropertyId.ParentCategory);
        public static readonly CategoryPropertyDescriptor References = new CategoryPropertyDescriptor(CategoryPropertyId.References);
        public static readonly CategoryPropertyDescriptor RootCategory = new CategoryPropertyDescriptor(CategoryPropertyId.RootCategory);
        public static readonly CategoryPropertyDescriptor StaticIds = new CategoryPropertyDescriptor(CategoryPropertyId.StaticIds);

        #endregion Public Fields
        #region Public Methods
        /// <summary>A convenience method for accessing the localized description. The description is typically shown by Citavi in the Object pane or, for example, in a tooltip of controls like a <see cref="ZenlaNia.Controls.DynamicComboBox"/> or a <see cref="ZenlaNia.Controls.DynamicTextBox"/>)</summary>
        public string GetNameLocalized(bool shortVerion = false) => GetNameLocalized(shortVerion, culture: null);
        /// <summary>
        /// Returns the <see cref="CategoryPropertyDescriptor"/> from a <see cref="CategoryPropertyId"/>.
        /// </summary>
        /// <exception cref="KeyNotFoundException"></exception>
        public static CategoryPropertyDescriptor GetPropertyDescriptor(CategoryPropertyId propertyId)
        {
            // The id is turned into its enum name and resolved through the name switch, so
            // CategoryPropertyId.Name becomes "Name" and returns the Name instance; an id whose
            // name has no case there throws KeyNotFoundException.
            var propertyDescriptor = TryGetPropertyDescriptor(propertyId.ToString());
            if (propertyDescriptor == null)
            {
                throw new KeyNotFoundException($"PropertyDescriptor {propertyId} does not exist.");
            }
            return propertyDescriptor;
        }

        /// <summary>
        /// Gets the <see cref="CategoryPropertyDescriptor"/> from a <see cref="string"/>.
        /// </summary>
        /// <exception cref="KeyNotFoundException"></exception>
        public static CategoryPropertyDescriptor GetPropertyDescriptor(string propertyId)
        {
            // The string must first parse as a CategoryPropertyId, so an unparseable name throws
            // KeyNotFoundException instead of the null that TryGetPropertyDescriptor returns.
            if (System.StringUtility.TryParseEnum<CategoryPropertyId>(propertyId, out var id, false))
            {
                return GetPropertyDescriptor(id);
            }
            throw new KeyNotFoundException("PropertyDescriptor " + propertyId + " does not exist.");
        }

        /// <summary>
        /// Gets a <see cref="IEnumerable{T}"/> of all available <see cref="CategoryPropertyDescriptor"/>s.
        /// </summary>
        /// <param name="propertyNames">Limit the output list of <see cref="GetPropertyDescriptors"/> with an optional list of <see cref="Category"/> property names.</param>
        public static IEnumerable<CategoryPropertyDescriptor> GetPropertyDescriptors(IEnumerable<string> propertyNames)
        {
            // A null or empty name list selects nothing; it does not mean every descriptor.
            if (propertyNames == null || !propertyNames.Any())
            {
                return Enumerable.Empty<CategoryPropertyDescriptor>();
            }

            // "Reset" anywhere in the list overrides every other name and selects each descriptor
            // with CanSetValue, the same test that SetModifiedOnReset uses.
            if (propertyNames.Contains("Reset"))
            {
                return GetPropertyDescriptors().Where(propertyDescriptor => propertyDescriptor.CanSetValue);
            }

            // The mapping is lazy: an unknown name throws KeyNotFoundException only when
            // enumeration reaches it, not when this method returns.
            return propertyNames.Select(propertyName => GetPropertyDescriptor(propertyName));
        }

        /// <summary>
        /// Gets a <see cref="IEnumerable{T}"/> of all available <see cref="CategoryPropertyDescriptor"/>s.
        /// </summary>
        public static IEnumerable<CategoryPropertyDescriptor> GetPropertyDescriptors()
        {
            // All 26 static instances are yielded in alphabetical order of their names; a
            // descriptor left out here is also missed by the "Reset" selection.
            yield return CanDemote;
            yield return CanMoveDown;
            yield return CanMoveUp;
            yield return CanPromote;
            yield return Categories;
            yield return Classification;
            yield return CreatedBy;
            yield return CreatedOn;
            yield return EntityLinks;
            yield return FullName;
            yield return HasChildren;
            yield return Id;
            yield return Index;
            yield return IsBound;
            yield return IsRootLevelCategory;
            yield return KnowledgeItems;
            yield return Level;
            yield return ModifiedBy;
            yield return ModifiedOn;
            yield return Name;
            yield return Parent;
            yield return ParentCategory;
            yield return Project;
            yield return References;
            yield return RootCategory;
            yield return StaticIds;
        }

        /// <summary>
        /// A convenience method for accessing the localized description. The description is typically shown by Citavi in the Object pane or, for example, in a tooltip of controls like a <see cref="ZenlaNia.Controls.DynamicComboBox"/> or a <see cref="ZenlaNia.Controls.DynamicTextBox"/>)
        /// </summary>
        /// <param name="shortVersion"></param>
        /// <param name="culture"></param>
        public override string GetNameLocalized(bool shortVersion = false, CultureInfo culture = default(CultureInfo))
        {
            // Ids below 100 take their localized name from the shared entity descriptor with the
            // same number, the same boundary DataType uses for unlisted ids.
            if ((int)PropertyId < 100)
            {
                return CitaviPropertyDescriptorServices.GetPropertyDescriptor((CitaviEntityPropertyId)PropertyId)
                    .GetNameLocalized(shortVersion, culture);
            }
            // Category-specific ids are looked up in the resources by the type name "Category" and
            // the enum name, with the culture passed through as given, null included.
            return ResourceHelper.GetPropertyName(typeof(Category).Name, PropertyId.ToString(), culture);
        }

        #endregion Public Methods
    }
}
