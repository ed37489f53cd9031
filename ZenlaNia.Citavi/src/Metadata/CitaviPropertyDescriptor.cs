/*
 * Maps an entity name or entity type to that entity's property descriptors. It does this by
 * dispatching to one descriptor class per entity kind, and it also collects the table fields
 * behind a set of properties. It resolves JSON entity type names of the form "Name:#Namespace" to
 * runtime types, after checking them against an allow list built once by reflection. That list
 * holds CitaviEntity subclasses of this assembly plus two persistence types. The generic
 * CitaviPropertyDescriptor<T> is the abstract base for per-entity descriptors and supplies
 * defaults that subclasses override: no table field, GUI position 1000, a per-item name equal to
 * the general name, and a group header equal to the value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace ZenlaNia.Citavi.Metadata
{
    public static class CitaviPropertyDescriptor
    {
        #region PUBLIC Methods
        /// <summary>
        /// Public entry point: returns the internal descriptor typed as the public interface. It
        /// keeps the same behaviour, including the ArgumentException for an unknown entity name.
        /// </summary>
        public static ICitaviPropertyDescriptor GetPropertyDescriptor(string entityName, string propertyName)
        {
            return GetPropertyDescriptorInternal(entityName, propertyName);
        }

        internal static ICitaviPropertyDescriptorInternal GetPropertyDescriptorInternal(string entityName, string propertyName)
        {
            // The entity name must exactly match one of the fifteen class names listed
            // (case-sensitive string switch). The property lookup itself, and any failure on an
            // unknown property name, belongs to the per-entity GetPropertyDescriptor.
            switch (entityName)
            {
                case nameof(Annotation): return AnnotationPropertyDescriptor.GetPropertyDescriptor(propertyName);
                case nameof(Category): return CategoryPropertyDescriptor.GetPropertyDescriptor(propertyName);
                case nameof(EntityLink): return EntityLinkPropertyDescriptor.GetPropertyDescriptor(propertyName);
                case nameof(Group): return GroupPropertyDescriptor.GetPropertyDescriptor(propertyName);
                case nameof(ImportGroup): return ImportGroupPropertyDescriptor.GetPropertyDescriptor(propertyName);
                case nameof(Keyword): return KeywordPropertyDescriptor.GetPropertyDescriptor(propertyName);
                case nameof(KnowledgeItem): return KnowledgeItemPropertyDescriptor.GetPropertyDescriptor(propertyName);
                case nameof(Library): return LibraryPropertyDescriptor.GetPropertyDescriptor(propertyName);
                case nameof(Location): return LocationPropertyDescriptor.GetPropertyDescriptor(propertyName);
                case nameof(Periodical): return PeriodicalPropertyDescriptor.GetPropertyDescriptor(propertyName);
                case nameof(Person): return PersonPropertyDescriptor.GetPropertyDescriptor(propertyName);
                case nameof(Publisher): return PublisherPropertyDescriptor.GetPropertyDescriptor(propertyName);
                case nameof(Reference): return ReferencePropertyDescriptor.GetPropertyDescriptor(propertyName);
                case nameof(SeriesTitle): return SeriesTitlePropertyDescriptor.GetPropertyDescriptor(propertyName);
                case nameof(TaskItem): return TaskItemPropertyDescriptor.GetPropertyDescriptor(propertyName);
                default: throw new ArgumentException("The specified entityName does not match a CitaviPropertyDescriptor");
            }
        }

        /// <summary>
        /// Lenient counterpart of GetPropertyDescriptorInternal: it routes to the per-entity
        /// TryGetPropertyDescriptor so an unknown property name can yield null. The base name
        /// "CitaviEntity" returns null, not a descriptor. An unknown entity name still throws,
        /// exactly as in the strict version.
        /// </summary>
        internal static ICitaviPropertyDescriptorInternal TryGetPropertyDescriptorInternal(string entityName, string propertyName)
        {
            switch (entityName)
            {
                case nameof(Annotation): return AnnotationPropertyDescriptor.TryGetPropertyDescriptor(propertyName);
                case nameof(Category): return CategoryPropertyDescriptor.TryGetPropertyDescriptor(propertyName);
                case nameof(EntityLink): return EntityLinkPropertyDescriptor.TryGetPropertyDescriptor(propertyName);
                case nameof(Group): return GroupPropertyDescriptor.TryGetPropertyDescriptor(propertyName);
                case nameof(ImportGroup): return ImportGroupPropertyDescriptor.GetPropertyDescriptor(propertyName);
                case nameof(Keyword): return KeywordPropertyDescriptor.TryGetPropertyDescriptor(propertyName);
                case nameof(KnowledgeItem): return KnowledgeItemPropertyDescriptor.TryGetPropertyDescriptor(propertyName);
                case nameof(Library): return LibraryPropertyDescriptor.TryGetPropertyDescriptor(propertyName);
                case nameof(Location): return LocationPropertyDescriptor.TryGetPropertyDescriptor(propertyName);
                case nameof(Periodical): return PeriodicalPropertyDescriptor.TryGetPropertyDescriptor(propertyName);
                case nameof(Person): return PersonPropertyDescriptor.TryGetPropertyDescriptor(propertyName);
                case nameof(Publisher): return PublisherPropertyDescriptor.TryGetPropertyDescriptor(propertyName);
                case nameof(Reference): return ReferencePropertyDescriptor.TryGetPropertyDescriptor(propertyName);
                case nameof(SeriesTitle): return SeriesTitlePropertyDescriptor.TryGetPropertyDescriptor(propertyName);
                case nameof(TaskItem): return TaskItemPropertyDescriptor.TryGetPropertyDescriptor(propertyName);
                case "CitaviEntity":
                    return null;
                default: throw new ArgumentException("The specified entityName does not match a CitaviPropertyDescriptor");
            }
        }

        public static IEnumerable<ICitaviPropertyDescriptor> GetPropertyDescriptors(Type citaviEntityType)
        {
            return GetPropertyDescriptorsInternal(citaviEntityType);
        }

        /// <summary>
        /// Matches on Type.Name only, so the namespace plays no part. For example,
        /// typeof(Reference) selects ReferencePropertyDescriptor.GetPropertyDescriptors(). Any
        /// other type throws NotImplementedException, not ArgumentException.
        /// </summary>
        internal static IEnumerable<ICitaviPropertyDescriptorInternal> GetPropertyDescriptorsInternal(Type citaviEntityType)
        {
            switch (citaviEntityType.Name)
            {
                case nameof(Annotation): return AnnotationPropertyDescriptor.GetPropertyDescriptors();
                case nameof(Category): return CategoryPropertyDescriptor.GetPropertyDescriptors();
                case nameof(EntityLink): return EntityLinkPropertyDescriptor.GetPropertyDescriptors();
                case nameof(Group): return GroupPropertyDescriptor.GetPropertyDescriptors();
                case nameof(ImportGroup): return ImportGroupPropertyDescriptor.GetPropertyDescriptors();
                case nameof(Keyword): return KeywordPropertyDescriptor.GetPropertyDescriptors();
                case nameof(KnowledgeItem): return KnowledgeItemPropertyDescriptor.GetPropertyDescriptors();
                case nameof(Library): return LibraryPropertyDescriptor.GetPropertyDescriptors();
                case nameof(Location): return LocationPropertyDescriptor.GetPropertyDescriptors();
                case nameof(Periodical): return PeriodicalPropertyDescriptor.GetPropertyDescriptors();
                case nameof(Person): return PersonPropertyDescriptor.GetPropertyDescriptors();
                case nameof(Publisher): return PublisherPropertyDescriptor.GetPropertyDescriptors();
                case nameof(Reference): return ReferencePropertyDescriptor.GetPropertyDescriptors();
                case nameof(SeriesTitle): return SeriesTitlePropertyDescriptor.GetPropertyDescriptors();
                case nameof(TaskItem): return TaskItemPropertyDescriptor.GetPropertyDescriptors();
                default: throw new NotImplementedException();
            }
        }

        internal static List<ITableFieldDescriptor> GetScalarTableFieldDescriptors(List<ICitaviPropertyDescriptorInternal> properties)
        {
            // Keeps only properties that have a backing table field, in input order. Properties
            // whose CorrespondingTableFieldDescriptor is null, the base default, are dropped.
            var tableFieldDescriptors = new List<ITableFieldDescriptor>(properties.Select(property => new { property, tableFieldDescriptor = property.CorrespondingTableFieldDescriptor }).Where(a => a.tableFieldDescriptor != null).Select(a => a.tableFieldDescriptor));

            // An entity link's Source and Target each need an extra type column next to their id
            // column. For example, [Source, Target] yields their two fields plus SourceType and
            // TargetType, four in all.
            if (properties.Contains(EntityLinkPropertyDescriptor.Source))
                tableFieldDescriptors.Add(EntityLinkTableFieldDescriptor.SourceType);
            if (properties.Contains(EntityLinkPropertyDescriptor.Target))
                tableFieldDescriptors.Add(EntityLinkTableFieldDescriptor.TargetType);
            // Sorted by FieldName with string.CompareTo, a culture-sensitive comparison, so the
            // result order does not depend on the order of the input properties.
            tableFieldDescriptors.Sort((x, y) => x.FieldName.CompareTo(y.FieldName));
            return tableFieldDescriptors;
        }


        /// <summary>
        /// Cache from the raw JSON type name to its resolved Type. Only names that passed the
        /// allow-list check are stored.
        /// </summary>
        readonly static Dictionary<string, Type> _jsonEntityTypeNameDictionary = new();

        /// <summary>
        /// Expects "Name:#Namespace"; the example below becomes
        /// "ZenlaNia.Citavi.Persistence.KnowledgeItemCategory". Input with no '#' throws
        /// IndexOutOfRangeException.
        /// </summary>
        public static Type GetTypeFromJsonEntityTypeName(string jsonEntityTypeName)
        {
            // Cache hit returns at once. On a miss the string is parsed, checked and resolved, so
            // a rejected name throws again on every call.
            if (!_jsonEntityTypeNameDictionary.TryGetValue(jsonEntityTypeName, out var type))
            {
                //"EntityType":"KnowledgeItemCategory:#ZenlaNia.Citavi.Persistence"
                var entityTypeNameSplit = jsonEntityTypeName.Split('#');
                // For "KnowledgeItemCategory:#ZenlaNia.Citavi.Persistence", the split gives
                // ["KnowledgeItemCategory:", "ZenlaNia.Citavi.Persistence"]. TrimEnd removes the
                // trailing ':' and the parts are joined namespace-first.
                var stringType = entityTypeNameSplit[1] + "." + entityTypeNameSplit[0].TrimEnd(':');
                // The allow-list check comes before Type.GetType, so no name outside the list is
                // ever resolved to a type.
                if (!AllowedJsonEntityTypes.Contains(stringType))
                    throw new NotSupportedException($"Not allowed to deserialize JObject of type \"{stringType}\"");
                // Type.GetType with a plain full name searches the calling assembly and the core
                // library. Whatever it returns is cached under the original JSON name.
                type = Type.GetType(stringType);
                _jsonEntityTypeNameDictionary[jsonEntityTypeName] = type;
            }

            return type;
        }
        #endregion

        #region Private properties
        /// <summary>
        /// Backing field for the allow list. LazyInitializer fills it once through the field
        /// initializer below, and every later read sees the same set.
        /// </summary>
        static HashSet<string> _allowedJsonEntityTypes;
        static HashSet<string> AllowedJsonEntityTypes
        = LazyInitializer.EnsureInitialized(ref _allowedJsonEntityTypes,
                () =>
                {
                    var allowedJsonEntityTypes = new HashSet<string>();
                    Type[] assemblyTypes;
                    try
                    {
                        assemblyTypes = System.Reflection.Assembly.GetExecutingAssembly().GetTypes();
                    }
                    catch (System.Reflection.ReflectionTypeLoadException ex)
                    {
                        // If some types in the assembly cannot be loaded, the loadable ones are
                        // still used. The null entries for failed types are filtered out.
                        assemblyTypes = ex.Types.Where(t => t != null).ToArray();
                    }
                    // Only strict subclasses pass: IsSubclassOf is false for CitaviEntity itself,
                    // so the base type is never allowed.
                    var citaviEntityTypes = assemblyTypes.Where(type => type.IsSubclassOf(typeof(CitaviEntity)));
                    allowedJsonEntityTypes.AddRange(citaviEntityTypes.Select(type => type.FullName));
                    // These two persistence types are allowed explicitly because they are not
                    // picked up by the subclass scan above.
                    allowedJsonEntityTypes.Add(typeof(ZenlaNia.Citavi.Persistence.KnowledgeItemCategory).FullName);
                    allowedJsonEntityTypes.Add(typeof(ZenlaNia.Citavi.Persistence.KnowledgeItemKeyword).FullName);
                    return allowedJsonEntityTypes;
                });
        #endregion
    }

    /// <summary>
    /// Abstract base for the per-entity descriptors over items of type T. DataType must be supplied
    /// by each subclass.
    /// </summary>
    public abstract class CitaviPropertyDescriptor<T> : ZenlaNia.Collections.PropertyDescriptor<T>
    {
        #region Public Properties
        public abstract Type DataType { get; }
        #endregion

        #region Internal properties
        /// <summary>
        /// Null by default, meaning the property has no scalar table column.
        /// GetScalarTableFieldDescriptors relies on this to skip such properties.
        /// </summary>
        internal virtual ITableFieldDescriptor<T> CorrespondingTableFieldDescriptor => null;
        #endregion

        /// <summary>
        /// Default display order. Subclasses that return a smaller number come earlier.
        /// </summary>
        public virtual int GuiPosition => 1000;
        #region Public Methods
        /// <summary>
        /// Shows the enum member name of the property, for example "Title", not a localized name.
        /// </summary>
        public override string ToString() => PropertyEnum.ToString();

        /// <summary>
        /// The localized name as shown for <paramref name="item"/>; by default the same for every item.
        /// </summary>
        public virtual string GetNameLocalized(T item, bool shortVersion = false) => GetNameLocalized(shortVersion);

        /// <summary>
        /// The value a grouped list shows as the group header of <paramref name="item"/>; by default its value.
        /// </summary>
        public virtual object GetValueAsGroupHeader(T item) => GetValue(item);
        #endregion

        #region Internal methods
        /// <summary>
        /// The default ignores textFormat and falls back to the plain string form. Subclasses
        /// override it when formatting matters.
        /// </summary>
        internal virtual string GetValueAsString(T item, TextFormat textFormat) => GetValueAsString(item);
        #endregion
    }
}
