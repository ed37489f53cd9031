/*
 * Describes each property of a KnowledgeItem through one shared static descriptor per
 * KnowledgeItemPropertyId. Reading, writing, comparing, naming, cleaning and change detection all
 * switch on that id, and most members forward ids they do not handle, cast to
 * CitaviEntityPropertyId, to the shared descriptor returned by CitaviPropertyDescriptorServices.
 * Callers look a descriptor up by name or id and then call GetValue, WillUpdate or SetValue on an
 * item. The collection properties resolve Guids, or semicolon-separated Guid strings, against the
 * item's project. GetDifferences walks two items field by field and returns the descriptors whose
 * values differ.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ZenlaNia.Citavi.Comparers;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Metadata
{
    /// <summary>
    /// Each instance is identified only by PropertyId. Equality, hashing and serialization all use
    /// that id, so two descriptors with the same id are interchangeable.
    /// </summary>
    [Serializable]
    public sealed class KnowledgeItemPropertyDescriptor : CitaviPropertyDescriptor<KnowledgeItem>, ICitaviPropertyDescriptorInternal, ICitaviPropertyDescriptor, System.Runtime.Serialization.ISerializable, IEquatable<KnowledgeItemPropertyDescriptor>
    {
        #region Constructors

        /// <summary>
        /// Private, so the static readonly fields below are the only instances.
        /// TryGetPropertyDescriptor and GetPropertyDescriptors hand out those shared objects.
        /// </summary>
        private KnowledgeItemPropertyDescriptor(KnowledgeItemPropertyId propertyId) => PropertyId = propertyId;

        #endregion Constructors

        #region Properties

        /// <summary>
        /// The ids answered true here are exactly the 13 that SetValue has a case for. Ids answered
        /// false are read-only. Any other id, for example CreatedOn, takes its answer from the
        /// shared entity descriptor.
        /// </summary>
        public override bool CanSetValue
        {
            get => PropertyId switch
            {
                KnowledgeItemPropertyId.Address => true,
                KnowledgeItemPropertyId.Categories => true,
                KnowledgeItemPropertyId.CoreStatement => true,
                KnowledgeItemPropertyId.CoreStatementUpdateType => true,
                KnowledgeItemPropertyId.ImageDescription => true,
                KnowledgeItemPropertyId.Groups => true,
                KnowledgeItemPropertyId.Keywords => true,
                KnowledgeItemPropertyId.PageRange => true,
                KnowledgeItemPropertyId.QuotationType => true,
                KnowledgeItemPropertyId.Relevance => true,
                KnowledgeItemPropertyId.Text => true,
                KnowledgeItemPropertyId.TextHtml => true,
                KnowledgeItemPropertyId.TextRtf => true,

                KnowledgeItemPropertyId.ModifiedBy => false,
                KnowledgeItemPropertyId.ModifiedOn => false,
                KnowledgeItemPropertyId.Annotation => false,
                KnowledgeItemPropertyId.KnowledgeItemType => false,
                KnowledgeItemPropertyId.MirrorsReferencePropertyId => false,
                KnowledgeItemPropertyId.QuotationIndex => false,
                KnowledgeItemPropertyId.Reference => false,
                KnowledgeItemPropertyId.StaticIds => false,
                KnowledgeItemPropertyId.TextComplexity => false,
                KnowledgeItemPropertyId.TextSourceTextFormat => false,

                _ => CitaviPropertyDescriptorServices.GetPropertyDescriptor((CitaviEntityPropertyId)PropertyId).CanSetValue
            };
        }

        public override Type ComponentType => typeof(KnowledgeItem);

        /// <summary>
        /// Maps each id to its table column descriptor. Null marks a property with no single column
        /// of its own, such as the Categories, Groups and Keywords collections, FullName or
        /// Project. Any id missing from the list throws, so a new enum member needs an entry here.
        /// </summary>
        internal override ITableFieldDescriptor<KnowledgeItem> CorrespondingTableFieldDescriptor
        {
            get
            {
                return PropertyId switch
                {
                    KnowledgeItemPropertyId.Id => KnowledgeItemTableFieldDescriptor.ID,
                    KnowledgeItemPropertyId.CreatedBy => KnowledgeItemTableFieldDescriptor.CreatedBy,
                    KnowledgeItemPropertyId.CreatedOn => KnowledgeItemTableFieldDescriptor.CreatedOn,
                    KnowledgeItemPropertyId.EntityLinks => null,
                    KnowledgeItemPropertyId.FullName => null,
                    KnowledgeItemPropertyId.IsBound => null,
                    KnowledgeItemPropertyId.ModifiedBy => KnowledgeItemTableFieldDescriptor.ModifiedBy,
                    KnowledgeItemPropertyId.ModifiedOn => KnowledgeItemTableFieldDescriptor.ModifiedOn,
                    KnowledgeItemPropertyId.Project => null,
                    KnowledgeItemPropertyId.Address => KnowledgeItemTableFieldDescriptor.Address,
                    KnowledgeItemPropertyId.Annotation => KnowledgeItemTableFieldDescriptor.AnnotationId,
                    KnowledgeItemPropertyId.Categories => null,
                    KnowledgeItemPropertyId.CoreStatement => KnowledgeItemTableFieldDescriptor.CoreStatement,
                    KnowledgeItemPropertyId.CoreStatementUpdateType => KnowledgeItemTableFieldDescriptor.CoreStatementUpdateType,
                    KnowledgeItemPropertyId.Groups => null,
                    KnowledgeItemPropertyId.ImageDescription => KnowledgeItemTableFieldDescriptor.ImageDescription,
                    KnowledgeItemPropertyId.Keywords => null,
                    KnowledgeItemPropertyId.KnowledgeItemType => KnowledgeItemTableFieldDescriptor.KnowledgeItemType,
                    KnowledgeItemPropertyId.MirrorsReferencePropertyId => null,
                    KnowledgeItemPropertyId.PageRange => KnowledgeItemTableFieldDescriptor.PageRange,
                    KnowledgeItemPropertyId.QuotationIndex => KnowledgeItemTableFieldDescriptor.QuotationIndex,
                    KnowledgeItemPropertyId.QuotationType => KnowledgeItemTableFieldDescriptor.QuotationType,
                    KnowledgeItemPropertyId.Reference => KnowledgeItemTableFieldDescriptor.ReferenceID,
                    KnowledgeItemPropertyId.Relevance => KnowledgeItemTableFieldDescriptor.Relevance,
                    KnowledgeItemPropertyId.StaticIds => KnowledgeItemTableFieldDescriptor.StaticIDs,
                    KnowledgeItemPropertyId.Text => KnowledgeItemTableFieldDescriptor.Text,
                    KnowledgeItemPropertyId.TextHtml => KnowledgeItemTableFieldDescriptor.TextHtml,
                    KnowledgeItemPropertyId.TextComplexity => KnowledgeItemTableFieldDescriptor.TextComplexity,
                    KnowledgeItemPropertyId.TextRtf => KnowledgeItemTableFieldDescriptor.TextFormatted,
                    KnowledgeItemPropertyId.TextSourceTextFormat => KnowledgeItemTableFieldDescriptor.TextSourceTextFormat,


                    _ => throw new NotImplementedException("Which KnowledgeItemPropertyId has been forgotten here?"),
                };
            }
        }

        /// <summary>
        /// Unlisted ids of 100 or more are reported as string, and lower ids get whatever type the
        /// shared entity descriptor gives. A new knowledge-item property that is not a string must
        /// therefore be listed here, or it will be typed as string.
        /// </summary>
        public override Type DataType
        {
            get
            {
                return PropertyId switch
                {
                    KnowledgeItemPropertyId.Address => typeof(LinkedResource),
                    KnowledgeItemPropertyId.Categories => typeof(KnowledgeItemCategoryCollection),
                    KnowledgeItemPropertyId.CoreStatementUpdateType => typeof(UpdateType),
                    KnowledgeItemPropertyId.KnowledgeItemType => typeof(KnowledgeItemType),
                    KnowledgeItemPropertyId.QuotationType => typeof(QuotationType),
                    KnowledgeItemPropertyId.TextSourceTextFormat => typeof(TextFormat),

                    // Collections
                    KnowledgeItemPropertyId.Groups => typeof(KnowledgeItemGroupCollection),
                    KnowledgeItemPropertyId.Keywords => typeof(KnowledgeItemKeywordCollection),

                    KnowledgeItemPropertyId.MirrorsReferencePropertyId => typeof(ReferencePropertyId),
                    KnowledgeItemPropertyId.PageRange => typeof(PageRange),
                    KnowledgeItemPropertyId.QuotationIndex => typeof(int),
                    KnowledgeItemPropertyId.Relevance => typeof(short),

                    KnowledgeItemPropertyId.Reference => typeof(Reference),
                    KnowledgeItemPropertyId.StaticIds => typeof(IEnumerable<Guid>),

                    KnowledgeItemPropertyId.TextComplexity => typeof(WordProcessing.ComplexityLevel),

                    _ => (int)PropertyId >= 100 ? typeof(string) : CitaviPropertyDescriptorServices.GetPropertyDescriptor((CitaviEntityPropertyId)PropertyId).DataType
                };
            }
        }

        /// <summary>
        /// Lower numbers place a property earlier in the UI, and every unlisted id uses the base
        /// class position. The gaps between values allow a new entry between two existing ones
        /// without renumbering.
        /// </summary>
        public override int GuiPosition
        {
            get
            {
                return PropertyId switch
                {
                    KnowledgeItemPropertyId.CoreStatement => 0,

                    KnowledgeItemPropertyId.KnowledgeItemType => 5,

                    KnowledgeItemPropertyId.Text => 10,

                    KnowledgeItemPropertyId.TextRtf => 15,

                    KnowledgeItemPropertyId.Address => 20,

                    KnowledgeItemPropertyId.ImageDescription => 35,

                    KnowledgeItemPropertyId.PageRange => 38,

                    KnowledgeItemPropertyId.Categories => 40,

                    KnowledgeItemPropertyId.Keywords => 50,

                    KnowledgeItemPropertyId.ModifiedBy => 60,

                    KnowledgeItemPropertyId.ModifiedOn => 70,

                    _ => base.GuiPosition,
                };
            }
        }

        /// <summary>
        /// True only for Categories, Groups and Keywords. These are the three properties that
        /// SetValue, WillUpdate and GetDifferences treat as lists of project entities.
        /// </summary>
        public bool IsManyToManySubCollection
        {
            get => PropertyId switch
            {
                KnowledgeItemPropertyId.Categories or
                KnowledgeItemPropertyId.Groups or
                KnowledgeItemPropertyId.Keywords => true,
                _ => false
            };
        }

        /// <summary>
        /// No knowledge-item property is reported as part of a key.
        /// </summary>
        public bool IsPartOfKey => false;

        #endregion Properties

        #region Methods

        /// <summary>
        /// Strips characters according to the property. Address, PageRange and CoreStatement drop
        /// the IllegalCharacters.RtfChars set, and ImageDescription and Text use the default Clean
        /// overload. Any other id returns the input unchanged, including null.
        /// </summary>
        public string Clean(string value)
        {
            return PropertyId switch
            {
                KnowledgeItemPropertyId.Address or
                KnowledgeItemPropertyId.PageRange => value.Clean(IllegalCharacters.RtfChars),
                KnowledgeItemPropertyId.CoreStatement => value.Clean(IllegalCharacters.RtfChars),
                KnowledgeItemPropertyId.ImageDescription => value.Clean(),
                KnowledgeItemPropertyId.Text => value.Clean(),
                _ => value
            };
        }

        /// <summary>
        /// Orders two items by this property's value. A null item sorts before any non-null item,
        /// and two nulls are equal. Text-like properties compare their string forms
        /// culture-sensitively after GetCompareValue, other values use their own CompareTo, and
        /// unlisted ids are forwarded to the shared entity descriptor.
        /// </summary>
        public override int Compare(KnowledgeItem x, KnowledgeItem y)
        {
            if (x is null) return y is null ? 0 : -1;
            if (y is null) return 1;

            // Reference has its own null rule: a missing Reference sorts after a present one. For
            // example, x without a reference and y with one gives 1, the opposite of the
            // item-level null rule above.
            return PropertyId switch
            {
                KnowledgeItemPropertyId.ModifiedOn => DateTime.Compare(x.ModifiedOn, y.ModifiedOn),

                KnowledgeItemPropertyId.ModifiedBy or
                KnowledgeItemPropertyId.Address or
                KnowledgeItemPropertyId.CoreStatement or
                KnowledgeItemPropertyId.ImageDescription or
                KnowledgeItemPropertyId.Text => StringComparer.CurrentCulture.Compare(GetValue(x).ToString().GetCompareValue(), GetValue(y).ToString().GetCompareValue()),

                KnowledgeItemPropertyId.CoreStatementUpdateType => x.CoreStatementUpdateType.CompareTo(y.CoreStatementUpdateType),

                KnowledgeItemPropertyId.Categories => x.Categories.CompareTo(y.Categories),

                KnowledgeItemPropertyId.Groups => x.Groups.CompareTo(y.Groups),

                KnowledgeItemPropertyId.Keywords => x.Keywords.CompareTo(y.Keywords),

                KnowledgeItemPropertyId.KnowledgeItemType => x.KnowledgeItemType.CompareTo(y.KnowledgeItemType),

                KnowledgeItemPropertyId.MirrorsReferencePropertyId => x.MirrorsReferencePropertyId.CompareTo(y.MirrorsReferencePropertyId),

                KnowledgeItemPropertyId.PageRange => x.PageRange.CompareTo(y.PageRange),

                KnowledgeItemPropertyId.QuotationIndex => x.QuotationIndex.CompareTo(y.QuotationIndex),

                KnowledgeItemPropertyId.QuotationType => x.QuotationType.CompareTo(y.QuotationType),

                KnowledgeItemPropertyId.Reference => x.Reference ==null? (y.Reference == null ? 0 : 1) : (y.Reference == null ? -1 : x.Reference.CompareTo(y.Reference)),

                KnowledgeItemPropertyId.Relevance => x.Relevance.CompareTo(y.Relevance),

                KnowledgeItemPropertyId.StaticIds => x.StaticIds.CompareTo(y.StaticIds),

                KnowledgeItemPropertyId.TextSourceTextFormat => x.TextSourceTextFormat.CompareTo(y.TextSourceTextFormat),

                KnowledgeItemPropertyId.TextHtml => x.TextHtml.CompareTo(y.TextHtml),

                KnowledgeItemPropertyId.TextComplexity => x.TextComplexity.CompareTo(y.TextComplexity),

                KnowledgeItemPropertyId.TextRtf => x.TextRtf.CompareRtf(y.TextRtf),

                _ => CitaviPropertyDescriptorServices.GetPropertyDescriptor((CitaviEntityPropertyId)PropertyId).Compare(x, y),
            };
        }

        /// <summary>
        /// Goes through the typed overload, so a null or non-descriptor argument yields false.
        /// </summary>
        public override bool Equals(object obj) => Equals(obj as KnowledgeItemPropertyDescriptor);

        /// <summary>
        /// Two descriptors are equal exactly when their ids match, independent of reference
        /// identity.
        /// </summary>
        public bool Equals(KnowledgeItemPropertyDescriptor other)
        {
            if (other is null) return false;
            return PropertyId == other.PropertyId;
        }

        /// <summary>
        /// Passes null options, which the internal overload replaces with default
        /// CheckKnowledgeItemDifferenceOptions.
        /// </summary>
        public static List<KnowledgeItemPropertyDescriptor> GetDifferences(KnowledgeItem x, KnowledgeItem y) => GetDifferences(x, y, (CheckKnowledgeItemDifferenceOptions) null);

        public static List<KnowledgeItemPropertyDescriptor> GetDifferences(KnowledgeItem x, KnowledgeItem y, bool allowCleaningOfControlChars) => GetDifferences(x, y, (CheckKnowledgeItemDifferenceOptions)null);

        /// <summary>
        /// Returns one descriptor per differing property, in a fixed order starting with Address,
        /// and both items must be non-null. Only the properties checked below can appear in the
        /// result. Annotation, QuotationIndex, Reference, TextHtml, TextComplexity,
        /// TextSourceTextFormat and base ids such as Id or CreatedOn are never reported.
        /// </summary>
        internal static List<KnowledgeItemPropertyDescriptor> GetDifferences(KnowledgeItem x, KnowledgeItem y, CheckKnowledgeItemDifferenceOptions options)
        {
            if (x is null) throw new ArgumentNullException(nameof(x));
            if (y is null) throw new ArgumentNullException(nameof(y));

            if (options is null)
            {
                options = new CheckKnowledgeItemDifferenceOptions();
            }

            var differences = new List<KnowledgeItemPropertyDescriptor>();
            // The address check depends on the options. Normal compares the raw _address fields,
            // while Smart delegates to LinkedResource.IsEqualSmart on the public Address values.
            // Any other mode skips the address entirely.
            switch (options.LinkedResourceComparisonMode)
            {
                case LinkedResourceComparisonMode.Normal:
                    // Two empty addresses count as equal and skip the inner test. When x is empty
                    // but y is not, the first clause reports a difference before Equals is called
                    // on x._address, which may be null. Otherwise x._address is non-empty and its
                    // Equals decides.
                    if ((!LinkedResource.IsNullOrEmpty(x._address)) || (!LinkedResource.IsNullOrEmpty(y._address)))
                    {
                        if ( LinkedResource.IsNullOrEmpty(x._address) && (!LinkedResource.IsNullOrEmpty(y._address))
                            || !x._address.Equals(y._address))
                        {
                            differences.Add(Address);
                        }
                    }
                    break;

                case LinkedResourceComparisonMode.Smart:
                    if (!LinkedResource.IsEqualSmart(x.Address, y.Address))
                    {
                        differences.Add(Address);
                    }
                    break;
            }

            // Categories differ when exactly one side is null or when the counts differ. Failing
            // this test also guarantees that both lists are non-null with equal counts before the
            // element loop runs.
            if (x._categories is null && y._categories is not null || (x._categories is not null && y._categories is null || x._categories is not null && x._categories.Count != y._categories.Count))
            {
                differences.Add(Categories);
            }
            else if (x._categories is not null && x._categories.Any())
            {
                // Both copies are sorted so the pairwise comparison ignores stored order. For
                // example, x holding [B, A] and y holding [A, B] both become [A, B] and are not
                // reported.
                var xList = x._categories.ToList();
                xList.Sort();
                var yList = y._categories.ToList();
                yList.Sort();

                for (int i = 0; i < x._categories.Count; i++)
                {
                    Category xItem = xList[i], yItem = yList[i];
                    // The same instance on both sides needs no check. Otherwise, any field
                    // difference found by CategoryPropertyDescriptor marks the whole collection as
                    // changed and stops the loop, so Categories appears at most once.
                    if (ReferenceEquals(xItem, yItem)) continue;
                    if (CategoryPropertyDescriptor.GetDifferences(xItem, yItem).Any())
                    {
                        differences.Add(Categories);
                        break;
                    }
                }
            }

            // Strings here are compared ordinally. "abc" and "ABC" differ, and null and "" differ
            // too, because CompareOrdinal orders null before every string.
            if (string.CompareOrdinal(x._valueData.CoreStatement, y._valueData.CoreStatement) != 0)
            {
                differences.Add(CoreStatement);
            }
            // Enum and numeric properties are compared with !=, so any change of value is
            // reported.
            if (x._valueData.CoreStatementUpdateType != y._valueData.CoreStatementUpdateType)
            {
                differences.Add(CoreStatementUpdateType);
            }
            // Groups are compared without null checks or sorting. Both _groups lists must exist,
            // and the same groups in a different order are reported as a difference.
            if (x._groups.Count != y._groups.Count)
            {
                differences.Add(Groups);
            }
            else
            {
                for (int i = 0; i < x._groups.Count; i++)
                {
                    Group xItem = x._groups[i], yItem = y._groups[i];
                    if (ReferenceEquals(xItem, yItem)) continue;
                    if (GroupPropertyDescriptor.GetDifferences(xItem, yItem).Any())
                    {
                        differences.Add(Groups);
                        break;
                    }
                }
            }

            // Keywords use the same null and count test as categories but compare pairs in stored
            // order without sorting. A reordering alone is therefore reported as a difference.
            if (x._keywords is null && y._keywords is not null || (x._keywords is not null && y._keywords is null || x._keywords is not null && x._keywords.Count != y._keywords.Count))
            {
                differences.Add(Keywords);
            }
            else if (x._keywords is not null && x._keywords.Any())
            {
                for (int i = 0; i < x._keywords.Count; i++)
                {
                    Keyword xItem = x._keywords[i], yItem = y._keywords[i];
                    if (ReferenceEquals(xItem, yItem)) continue;
                    if (KeywordPropertyDescriptor.GetDifferences(xItem, yItem).Any())
                    {
                        differences.Add(Keywords);
                        break;
                    }
                }
            }

            if (string.CompareOrdinal(x._valueData.ImageDescription, y._valueData.ImageDescription) != 0)
            {
                differences.Add(ImageDescription);
            }
            if (x._valueData.KnowledgeItemType != y._valueData.KnowledgeItemType)
            {
                differences.Add(KnowledgeItemType);
            }
            if (x._valueData.MirrorsReferencePropertyId != y._valueData.MirrorsReferencePropertyId)
            {
                differences.Add(MirrorsReferencePropertyId);
            }
            // Ordinal comparison here as well, so a ModifiedBy differing only in letter case
            // counts as changed.
            if (string.CompareOrdinal(x.ModifiedBy, y.ModifiedBy) != 0)
            {
                differences.Add(ModifiedBy);
            }
            // Both timestamps are trimmed to whole seconds first. So 10:15:30.200 and 10:15:30.900
            // count as equal, while 10:15:30.900 and 10:15:31.100 differ.
            if (DateTime.Compare(x.ModifiedOn.TrimToSecond(), y.ModifiedOn.TrimToSecond()) != 0)
            {
                differences.Add(ModifiedOn);
            }
            // PageRange is compared with its != operator, so whatever that operator treats as
            // equal is not reported.
            if (x.PageRange != y.PageRange)
            {
                differences.Add(PageRange);
            }
            // StaticIds are compared through CompareTo, and any non-zero result counts as a
            // difference.
            if (x.StaticIds.CompareTo(y.StaticIds) != 0)
            {
                differences.Add(StaticIds);
            }
            if (x.QuotationType != y.QuotationType)
            {
                differences.Add(QuotationType);
            }
            if (x.Relevance != y.Relevance)
            {
                differences.Add(Relevance);
            }
            // This parses as (!allowCleaning && rawDiffers) || cleanedDiffers. With cleaning
            // allowed, only the Clean(false) forms matter, so texts differing only in characters
            // that Clean removes are equal. Without it, either a raw or a cleaned difference is
            // reported.
            if (!options.AllowCleaningOfControlChars && string.CompareOrdinal(x._valueData.TextRtf, y._valueData.TextRtf) != 0 || string.CompareOrdinal(x._valueData.TextRtf.Clean(false), y._valueData.TextRtf.Clean(false)) != 0)
            {
                differences.Add(TextRtf);
            }
            // Same rule as for TextRtf, applied to the plain text value.
            if (!options.AllowCleaningOfControlChars && string.CompareOrdinal(x._valueData.TextText, y._valueData.TextText) != 0 || string.CompareOrdinal(x._valueData.TextText.Clean(false), y._valueData.TextText.Clean(false)) != 0)
            {
                differences.Add(Text);
            }

            return differences;
        }



        /// <summary>
        /// Hashes only PropertyId, which keeps it consistent with Equals.
        /// </summary>
        public override int GetHashCode() => PropertyId.GetHashCode();

        /// <summary>
        /// Ids of 100 or more are named by a resource lookup using the type name KnowledgeItem and
        /// the enum member name. Lower ids are cast to CitaviEntityPropertyId and named by the
        /// shared entity descriptor. shortVersion only takes effect on that second path.
        /// </summary>
        public override string GetNameLocalized(bool shortVersion = false, System.Globalization.CultureInfo culture = null)
        {
            if ((int)PropertyId >= 100)
            {
                return ResourceHelper.GetPropertyName(typeof(KnowledgeItem).Name, PropertyId.ToString(), culture);
            }
            else
            {
                return CitaviPropertyDescriptorServices.GetPropertyDescriptor((CitaviEntityPropertyId)PropertyId).GetNameLocalized(shortVersion, culture);
            }
        }

        /// <summary>
        /// Passes a null culture to the overload above, which hands it on to the resource or
        /// entity-descriptor lookup.
        /// </summary>
        public string GetNameLocalized(bool shortVersion = false)
        {
            return GetNameLocalized(shortVersion, null);
        }

        /// <summary>
        /// For a File-type item, the CoreStatement property is shown under the Caption string.
        /// Every other case falls back to the item-independent name.
        /// </summary>
        public override string GetNameLocalized(KnowledgeItem item, bool shortVersion = false)
        {
            if (PropertyId == KnowledgeItemPropertyId.CoreStatement && item.KnowledgeItemType == ZenlaNia.Citavi.KnowledgeItemType.File)
                return ZenlaNia.Resources.Strings.Caption;

            return GetNameLocalized(shortVersion);
        }

        /// <summary>
        /// Resolves through the enum member's name and TryGetPropertyDescriptor. An id without a
        /// name entry there throws KeyNotFoundException instead of returning null.
        /// </summary>
        public static KnowledgeItemPropertyDescriptor GetPropertyDescriptor(KnowledgeItemPropertyId propertyId)
        {
            KnowledgeItemPropertyDescriptor propertyDescriptor = TryGetPropertyDescriptor(propertyId.ToString());
            if (propertyDescriptor == null)
            {
                throw new System.Collections.Generic.KeyNotFoundException(string.Format("PropertyDescriptor {0} does not exist.", propertyId));
            }
            return propertyDescriptor;
        }

        /// <summary>
        /// Names that do not parse as a KnowledgeItemPropertyId throw KeyNotFoundException. A
        /// parsed id is then resolved by the enum overload, which can throw as well.
        /// </summary>
        public static KnowledgeItemPropertyDescriptor GetPropertyDescriptor(string propertyId)
        {
            if (propertyId.TryParseEnum(out KnowledgeItemPropertyId propertyDescriptorId, false))
            {
                return GetPropertyDescriptor(propertyDescriptorId);
            }

            throw new System.Collections.Generic.KeyNotFoundException("PropertyDescriptor " + propertyId + " does not exist.");
        }

        /// <summary>
        /// Null or empty input yields an empty sequence. If any name is "Reset", the other names
        /// are ignored and every settable descriptor from the full list is returned. Otherwise the
        /// result is a deferred query, so an unknown name throws only when the sequence is
        /// enumerated, not when this method returns.
        /// </summary>
        public static IEnumerable<KnowledgeItemPropertyDescriptor> GetPropertyDescriptors(IEnumerable<string> propertyNames)
        {
            if (propertyNames is null || !propertyNames.Any())
                return Enumerable.Empty<KnowledgeItemPropertyDescriptor>();

            if (propertyNames.Contains("Reset"))
            {
                return GetPropertyDescriptors().Where(propertyDescriptor => propertyDescriptor.CanSetValue);
            }

            return from propertyName in propertyNames
                   select GetPropertyDescriptor(propertyName);
        }

        /// <summary>
        /// Yields the shared descriptors in a fixed order. Annotation is the one static descriptor
        /// left out, so the Reset path above never returns it.
        /// </summary>
        public static IEnumerable<KnowledgeItemPropertyDescriptor> GetPropertyDescriptors()
        {
            yield return Address;
            yield return Categories;
            yield return CoreStatement;
            yield return CoreStatementUpdateType;
            yield return CreatedBy;
            yield return CreatedOn;
            yield return EntityLinks;
            yield return Groups;
            yield return FullName;
            yield return Id;
            yield return ImageDescription;
            yield return IsBound;
            yield return Keywords;
            yield return KnowledgeItemType;
            yield return MirrorsReferencePropertyId;
            yield return ModifiedBy;
            yield return ModifiedOn;
            yield return PageRange;
            yield return Project;
            yield return QuotationIndex;
            yield return QuotationType;
            yield return Reference;
            yield return Relevance;
            yield return StaticIds;
            yield return TextSourceTextFormat;
            yield return Text;
            yield return TextHtml;
            yield return TextComplexity;
            yield return TextRtf;
        }


        /// <summary>
        /// Returns the ids of the item's groups. Only the Groups descriptor supports this; every
        /// other id throws NotImplementedException.
        /// </summary>
        internal IEnumerable<Guid> GetSubitemIds(KnowledgeItem knowledgeItem)
        {
            if (PropertyId == KnowledgeItemPropertyId.Groups)
            {
                var type = knowledgeItem.Project.ProjectType;
                return knowledgeItem._groups.GetIds();
            }

            throw new NotImplementedException();
        }

        /// <summary>
        /// Throws for a null item. Otherwise returns the item's value for ids handled here and
        /// forwards any other id, such as Id or CreatedOn, to the shared entity descriptor.
        /// </summary>
        public override object GetValue(KnowledgeItem item)
        {
            if (item is null)
            {
                throw new NullReferenceException("KnowledgeItem must not be null");
            }

            if (PropertyId is KnowledgeItemPropertyId.Categories or KnowledgeItemPropertyId.Groups or KnowledgeItemPropertyId.Keywords or KnowledgeItemPropertyId.Reference)
            {
                _ = item.Project.ProjectType;
            }
            
            return PropertyId switch
            {
                KnowledgeItemPropertyId.Address => item.Address,
                KnowledgeItemPropertyId.CoreStatement => item.CoreStatement,
                KnowledgeItemPropertyId.CoreStatementUpdateType => item.CoreStatementUpdateType,
                KnowledgeItemPropertyId.Categories => item.Categories,
                KnowledgeItemPropertyId.Groups => item.Groups,
                KnowledgeItemPropertyId.ImageDescription => item.ImageDescription,
                KnowledgeItemPropertyId.Keywords => item.Keywords,
                KnowledgeItemPropertyId.KnowledgeItemType => item.KnowledgeItemType,
                KnowledgeItemPropertyId.MirrorsReferencePropertyId => item.MirrorsReferencePropertyId,
                KnowledgeItemPropertyId.ModifiedBy => item.ModifiedBy,
                KnowledgeItemPropertyId.ModifiedOn => item.ModifiedOn,
                KnowledgeItemPropertyId.PageRange => item.PageRange,
                KnowledgeItemPropertyId.QuotationIndex => item.QuotationIndex,
                KnowledgeItemPropertyId.QuotationType => item.QuotationType,
                KnowledgeItemPropertyId.Reference => item.Reference,
                KnowledgeItemPropertyId.Relevance => item.Relevance,
                KnowledgeItemPropertyId.StaticIds => item.StaticIds,
                KnowledgeItemPropertyId.TextSourceTextFormat => item.TextSourceTextFormat,
                KnowledgeItemPropertyId.Text => item.Text,
                KnowledgeItemPropertyId.TextHtml => item.TextHtml,
                KnowledgeItemPropertyId.TextComplexity => item.TextComplexity,
                KnowledgeItemPropertyId.TextRtf => item.TextRtf,

                _ => CitaviPropertyDescriptorServices.GetPropertyDescriptor((CitaviEntityPropertyId)PropertyId).GetValue(item)
            };
        }

        /// <summary>
        /// Converts the value to the property's type before writing it; the accepted input forms
        /// vary per case below. Ids outside the 13 settable ones throw NotImplementedException, so
        /// this switch and CanSetValue must stay in step.
        /// </summary>
        public override void SetValue(KnowledgeItem item, object value)
        {
            switch (PropertyId)
            {
                case KnowledgeItemPropertyId.Address:
                    // Accepts a LinkedResource directly. Any other value goes through its string
                    // form and LinkedResource's explicit string conversion, and null is passed to
                    // that conversion as a null string.
                    LinkedResource linkedResourceValue = value is LinkedResource ? (LinkedResource)value : (LinkedResource)value?.ToString();
                    item.Address = linkedResourceValue;
                    break;

                case KnowledgeItemPropertyId.CoreStatement:
                    item.CoreStatement = value?.ToString();
                    break;

                case KnowledgeItemPropertyId.CoreStatementUpdateType:
                    value.SetEnumValue<UpdateType>(v => item.CoreStatementUpdateType = v, UpdateType.Automatic);
                    break;

                case KnowledgeItemPropertyId.Categories:
                    {
                        var type = item.Project.ProjectType;
                        // Input forms: null clears the collection, and a Guid sequence is resolved
                        // against the project's AllCategories. A string is split on ';' and each
                        // token that parses as a Guid is resolved. Anything else is cast to a
                        // Category sequence, throwing InvalidCastException if it is none, and ids
                        // without a matching entity are dropped silently.
                        if (value is null)
                        {
                            item.Categories.Clear();
                        }
                        else if (value is IEnumerable<Guid>)
                        {
                            item.Categories.ReplaceBy(from id in (IEnumerable<Guid>)value
                                                      let entity = item.Project.AllCategories.FindId(id)
                                                      where entity != null
                                                      select entity);
                        }
                        else if (value is string)
                        {
                            Guid parsedGuid = Guid.Empty;
                            // parsedGuid is written by the TryParse filter and read by the
                            // following let for the same token. This works because the query
                            // streams one element at a time. Example: two valid Guids around an
                            // unparsable token keep both Guids and skip the token.
                            item.Categories.ReplaceBy(from id in value.ToString().Split(';').Where(id => Guid.TryParse(id, out parsedGuid))
                                                      let entity = item.Project.AllCategories.FindId(parsedGuid)
                                                      where entity != null
                                                      select entity);
                        }
                        else
                        {
                            item.Categories.ReplaceBy((IEnumerable<Category>)value);
                        }
                    }
                    break;

                case KnowledgeItemPropertyId.Groups:
                    {
                        var type = item.Project.ProjectType;
                        if (value is null)
                        {
                            item.Groups.Clear();
                        }
                        else if (value is IEnumerable<Guid>)
                        {
                            // Groups resolve against the project's Groups list; otherwise the same
                            // input rules as for Categories apply.
                            item.Groups.ReplaceBy(from id in (IEnumerable<Guid>)value
                                                  let entity = item.Project.Groups.FindId(id)
                                                  where entity != null
                                                  select entity);
                        }
                        else if (value is string)
                        {
                            Guid parsedGuid = Guid.Empty;
                            item.Groups.ReplaceBy(from id in value.ToString().Split(';').Where(id => Guid.TryParse(id, out parsedGuid))
                                                  let entity = item.Project.Groups.FindId(parsedGuid)
                                                  where entity != null
                                                  select entity);
                        }
                        else
                        {
                            item.Groups.ReplaceBy((IEnumerable<Group>)value);
                        }
                    }
                    break;

                case KnowledgeItemPropertyId.ImageDescription:
                    item.ImageDescription = value?.ToString();
                    break;

                case KnowledgeItemPropertyId.Keywords:
                    {
                        var type = item.Project.ProjectType;
                        if (value is null)
                        {
                            item.Keywords.Clear();
                        }
                        else if (value is IEnumerable<Guid>)
                        {
                            // Keywords resolve against the project's Keywords list, with the same
                            // input rules as for Categories.
                            item.Keywords.ReplaceBy(from id in (IEnumerable<Guid>)value
                                                    let entity = item.Project.Keywords.FindId(id)
                                                    where entity != null
                                                    select entity);
                        }
                        else if (value is string)
                        {
                            Guid parsedGuid = Guid.Empty;
                            item.Keywords.ReplaceBy(from id in value.ToString().Split(';').Where(id => Guid.TryParse(id, out parsedGuid))
                                                    let entity = item.Project.Keywords.FindId(parsedGuid)
                                                    where entity != null
                                                    select entity);
                        }
                        else
                        {
                            item.Keywords.ReplaceBy((IEnumerable<Keyword>)value);
                        }
                    }
                    break;

                case KnowledgeItemPropertyId.QuotationType:
                    value.SetEnumValue(v => item.QuotationType = v, ZenlaNia.Citavi.QuotationType.None);
                    break;

                case KnowledgeItemPropertyId.PageRange:
                    // Null goes through PageRange's explicit string conversion, and a PageRange
                    // value is stored as is. Any other value is turned into a string and passed to
                    // Update on the item's current range.
                    if (value is null)
                    {
                        item.PageRange = (PageRange)(string)null;
                    }
                    else
                    {
                        item.PageRange = value is ZenlaNia.PageRange ? (PageRange)value : item.PageRange.Update(value?.ToString());
                    }
                    break;

                case KnowledgeItemPropertyId.Relevance:
                    // Null means 0. Any other value must be a boxed short, because the unboxing
                    // cast throws InvalidCastException for a boxed int such as 3; callers must
                    // pass (short)3.
                    item.Relevance = value is null ? (short)0 : (short)value;
                    break;

                case KnowledgeItemPropertyId.Text:
                    item.Text = value?.ToString();
                    break;

                case KnowledgeItemPropertyId.TextHtml:
                    item.TextHtml = value?.ToString();
                    break;

                case KnowledgeItemPropertyId.TextRtf:
                    item.TextRtf = value?.ToString();
                    break;

                default:
                    throw new NotImplementedException($"{nameof(PropertyId)}.{PropertyId} is not implemented in {GetType().Name}.{nameof(SetValue)}.");
            }
        }

        internal void SetValueInternal(KnowledgeItem item, object value)
        {
            switch (PropertyId)
            {
                case KnowledgeItemPropertyId.MirrorsReferencePropertyId:
                    break;

                default:
                    throw new NotImplementedException($"{nameof(PropertyId)}.{PropertyId} is not implemented in {GetType().Name}.{nameof(SetValueInternal)}.");
            }
        }

        /// <summary>
        /// Exact, case-sensitive name lookup that also accepts the aliases AnnotationId,
        /// CategoriesIds, GroupsIds, KeywordsIds and ReferenceId. Unknown names, including null,
        /// return null instead of throwing.
        /// </summary>
        public static KnowledgeItemPropertyDescriptor TryGetPropertyDescriptor(string propertyName)
        {
            return propertyName switch
            {
                nameof(Annotation) or
                "AnnotationId" => Annotation,
                nameof(Address) => Address,
                nameof(Categories) or
                "CategoriesIds" => Categories,
                nameof(CoreStatement) => CoreStatement,
                nameof(CoreStatementUpdateType) => CoreStatementUpdateType,
                nameof(CreatedBy) => CreatedBy,
                nameof(CreatedOn) => CreatedOn,
                nameof(EntityLinks) => EntityLinks,
                nameof(Groups) or
                "GroupsIds" => Groups,
                nameof(FullName) => FullName,
                nameof(Id) => Id,
                nameof(ImageDescription) => ImageDescription,
                nameof(IsBound) => IsBound,
                nameof(Keywords) or
                "KeywordsIds" => Keywords,
                nameof(KnowledgeItemType) => KnowledgeItemType,
                nameof(MirrorsReferencePropertyId) => MirrorsReferencePropertyId,
                nameof(ModifiedBy) => ModifiedBy,
                nameof(ModifiedOn) => ModifiedOn,
                nameof(PageRange) => PageRange,
                nameof(Project) => Project,
                nameof(QuotationIndex) => QuotationIndex,
                nameof(QuotationType) => QuotationType,
                nameof(Reference) or
                "ReferenceId" => Reference,
                nameof(Relevance) => Relevance,
                nameof(StaticIds) => StaticIds,
                nameof(TextSourceTextFormat) => TextSourceTextFormat,
                nameof(Text) => Text,
                nameof(TextHtml) => TextHtml,
                nameof(TextComplexity) => TextComplexity,
                nameof(TextRtf) => TextRtf,
                _ => null,
            };
        }

        /// <summary>
        /// Predicts whether SetValue with the same value would change the item, mirroring
        /// SetValue's input conversions per property. Unsupported ids throw
        /// NotImplementedException.
        /// </summary>
        internal bool WillUpdate(KnowledgeItem item, object value)
        {
            switch (PropertyId)
            {
                case KnowledgeItemPropertyId.Address:
                    LinkedResource destinationAddress = value is LinkedResource ? (LinkedResource)value : (LinkedResource)value?.ToString();
                    return !object.Equals(destinationAddress, item._address);

                // A null or empty value never counts as an update here, even when the item already
                // has a core statement. Non-empty values are compared with a comparer that treats
                // null and empty as equal.
                case KnowledgeItemPropertyId.CoreStatement:
                    if (String.IsNullOrEmpty(value?.ToString()))
                        return false;

                    return !NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value?.ToString(), item.CoreStatement);

                case KnowledgeItemPropertyId.CoreStatementUpdateType:
                    return value.WillUpdate(() => item.CoreStatementUpdateType, UpdateType.Automatic);

                case KnowledgeItemPropertyId.Categories:
                    {
                        // Builds the collection SetValue would install from the same Guid, string
                        // and entity-sequence forms, then compares it with _categories through
                        // SimpleCollectionComparer. The string form here parses each token twice,
                        // once to filter and once to resolve, instead of sharing a variable.
                        var type = item.Project.ProjectType;
                        IEnumerable<Category> destinationCollection = value is null
                            ? null
                            : value is IEnumerable<Guid>
                                ? from id in (IEnumerable<Guid>)value
                                  let entity = item.Project.AllCategories.FindId(id)
                                  where entity != null
                                  select entity
                                : value is string
                                    ? (from id in value.ToString().Split(';').Where(id => Guid.TryParse(id, out Guid parsedGuid))
                                       let entity = item.Project.AllCategories.FindId(Guid.TryParse(id, out Guid parsedGuid) ? parsedGuid : Guid.Empty)
                                       where entity != null
                                       select entity)
                                    : (IEnumerable<Category>)value;
                        return !SimpleCollectionComparer<Category>.Default.Equals(destinationCollection, item._categories);
                    }

                case KnowledgeItemPropertyId.Groups:
                    {
                        var type = item.Project.ProjectType;
                        IEnumerable<Group> destinationCollection = value is null
                            ? null
                            : value is IEnumerable<Guid>
                                ? from id in (IEnumerable<Guid>)value
                                  let entity = item.Project.Groups.FindId(id)
                                  where entity != null
                                  select entity
                                : value is string
                                    ? (from id in value.ToString().Split(';').Where(id => Guid.TryParse(id, out Guid parsedGuid))
                                       let entity = item.Project.Groups.FindId(Guid.TryParse(id, out Guid parsedGuid) ? parsedGuid : Guid.Empty)
                                       where entity != null
                                       select entity)
                                    : (IEnumerable<Group>)value;
                        return !SimpleCollectionComparer<Group>.Default.Equals(destinationCollection, item._groups);
                    }

                case KnowledgeItemPropertyId.ImageDescription:
                    return !NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value?.ToString(), item.ImageDescription);

                case KnowledgeItemPropertyId.Keywords:
                    {
                        var type = item.Project.ProjectType;
                        IEnumerable<Keyword> destinationCollection = value is null
                            ? null
                            : value is IEnumerable<Guid>
                                ? from id in (IEnumerable<Guid>)value
                                  let entity = item.Project.Keywords.FindId(id)
                                  where entity != null
                                  select entity
                                : value is string
                                    ? (from id in value.ToString().Split(';').Where(id => Guid.TryParse(id, out Guid parsedGuid))
                                       let entity = item.Project.Keywords.FindId(Guid.TryParse(id, out Guid parsedGuid) ? parsedGuid : Guid.Empty)
                                       where entity != null
                                       select entity)
                                    : (IEnumerable<Keyword>)value;
                        return !SimpleCollectionComparer<Keyword>.Default.Equals(destinationCollection, item._keywords);
                    }

                // Always false, since SetValue has no case for this id.
                case KnowledgeItemPropertyId.MirrorsReferencePropertyId:
                    {
                        return false;
                    }

                case KnowledgeItemPropertyId.QuotationType:
                    return value.WillUpdate(() => item.QuotationType, ZenlaNia.Citavi.QuotationType.None);

                // A null value is an update only when the current range differs from
                // PageRange.Empty. Otherwise the prospective range is built the same way SetValue
                // builds it and then compared.
                case KnowledgeItemPropertyId.PageRange:
                    if (value is null)
                    {
                        return !item.PageRange.Equals(ZenlaNia.PageRange.Empty);
                    }
                    else
                    {
                        PageRange newPageRange = value is ZenlaNia.PageRange ? (PageRange)value : item.PageRange.Update(value?.ToString());
                        return !newPageRange.Equals(item.PageRange);
                    }

                case KnowledgeItemPropertyId.Relevance:
                    // Same conversion as in SetValue: null is 0, and any other value must be a
                    // boxed short.
                    return (value is null ? (short)0 : (short)value) != item.Relevance;

                case KnowledgeItemPropertyId.Text:
                    // Plain, HTML and RTF text all use a comparer under which null and empty
                    // strings are equal. Setting "" on an item whose text is null therefore
                    // reports no update.
                    return !NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value?.ToString(), item.Text);

                case KnowledgeItemPropertyId.TextHtml:
                    return !NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value?.ToString(), item.TextHtml);

                case KnowledgeItemPropertyId.TextRtf:
                    return !NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value?.ToString(), item.TextRtf);

                default:
                    throw new NotImplementedException($"{nameof(PropertyId)}.{PropertyId} is not implemented in {GetType().Name}.{nameof(SetValue)}.");
            }
        }

        #region ICitaviPropertyDescriptor Members

        /// <summary>
        /// Arguments that are not KnowledgeItems become null through the as casts, so they sort
        /// before any KnowledgeItem.
        /// </summary>
        int ICitaviPropertyDescriptor.Compare(object x, object y)
        {
            return Compare(x as KnowledgeItem, y as KnowledgeItem);
        }

        string ICitaviPropertyDescriptor.GetNameLocalized(object item, bool shortVersion)
        {
            if (item is not KnowledgeItem knowledgeItem)
            {
                return GetNameLocalized(shortVersion);
            }

            return GetNameLocalized(knowledgeItem, shortVersion);
        }

        /// <summary>
        /// Returns null rather than throwing when the object is not a KnowledgeItem, unlike the
        /// typed GetValue.
        /// </summary>
        object ICitaviPropertyDescriptor.GetValue(object item)
        {
            if (item is not KnowledgeItem knowledgeItem)
            {
                return null;
            }

            return GetValue(knowledgeItem);
        }

        /// <summary>
        /// Non-items give an empty string. CreatedBy and ModifiedBy resolve to the FullName of the
        /// result of the item's async lookups, and all other ids use the synchronous
        /// GetValueAsString.
        /// </summary>
        async Task<string> ICitaviPropertyDescriptor.GetValueAsStringAsync(object item)
        {
            if (item is not KnowledgeItem knowledgeItem)
            {
                return String.Empty;
            }

            return PropertyId switch
            {
                KnowledgeItemPropertyId.CreatedBy => (await knowledgeItem.GetCreatedAsync()).FullName,
                KnowledgeItemPropertyId.ModifiedBy => (await knowledgeItem.GetModifiedAsync()).FullName,
                _ => GetValueAsString(knowledgeItem),
            };
        }

        /// <summary>
        /// A direct cast, so an object that is not a KnowledgeItem throws InvalidCastException,
        /// while null reaches the typed SetValue as null.
        /// </summary>
        void ICitaviPropertyDescriptor.SetValue(object item, object value)
        {
            SetValue((KnowledgeItem)item, value);
        }

        #endregion ICitaviPropertyDescriptor Members

        #region ICitaviPropertyDescriptorInternal Members

        /// <summary>
        /// Ties SetModifiedOnReset to CanSetValue, so it is true for the same 13 settable ids.
        /// </summary>
        bool ICitaviPropertyDescriptorInternal.SetModifiedOnReset => CanSetValue;

        /// <summary>
        /// Exposes the typed table field descriptor through the non-generic interface, including
        /// its null results and its exception for unlisted ids.
        /// </summary>
        ITableFieldDescriptor ICitaviPropertyDescriptorInternal.CorrespondingTableFieldDescriptor => CorrespondingTableFieldDescriptor;

        #endregion ICitaviPropertyDescriptorInternal Members

        #region ISerializable Implementation

        /// <summary>
        /// SetType makes deserialization produce a
        /// KnowledgeItemPropertyDescriptorSerializationHelper, not a new instance of this class. It
        /// is built from the stored component type name and id; since equality rests on PropertyId
        /// alone, those two values carry a descriptor's whole identity.
        /// </summary>
        void System.Runtime.Serialization.ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            info.SetType(typeof(KnowledgeItemPropertyDescriptorSerializationHelper));
            info.AddValue("_componentType", ComponentType.Name);
            info.AddValue("_propertyId", PropertyId);
        }

        #endregion ISerializable Implementation

        #endregion Methods

        #region Fields

        /// <summary>
        /// One shared descriptor per id. The lookups and GetPropertyDescriptors return these
        /// instances, so reference identity and Equals agree for descriptors obtained through them.
        /// </summary>
        public static readonly KnowledgeItemPropertyDescriptor Id = new(KnowledgeItemPropertyId.Id);
        public static readonly KnowledgeItemPropertyDescriptor CreatedBy = new(KnowledgeItemPropertyId.CreatedBy);
        public static readonly KnowledgeItemPropertyDescriptor CreatedOn = new(KnowledgeItemPropertyId.CreatedOn);
        public static readonly KnowledgeItemPropertyDescriptor EntityLinks = new(KnowledgeItemPropertyId.EntityLinks);
        public static readonly KnowledgeItemPropertyDescriptor FullName = new(KnowledgeItemPropertyId.FullName);
        public static readonly KnowledgeItemPropertyDescriptor IsBound = new(KnowledgeItemPropertyId.IsBound);
        public static readonly KnowledgeItemPropertyDescriptor ModifiedBy = new(KnowledgeItemPropertyId.ModifiedBy);
        public static readonly KnowledgeItemPropertyDescriptor ModifiedOn = new(KnowledgeItemPropertyId.ModifiedOn);
        public static readonly KnowledgeItemPropertyDescriptor Project = new(KnowledgeItemPropertyId.Project);

        public static readonly KnowledgeItemPropertyDescriptor Annotation = new(KnowledgeItemPropertyId.Annotation);
        public static readonly KnowledgeItemPropertyDescriptor Address = new(KnowledgeItemPropertyId.Address);
        public static readonly KnowledgeItemPropertyDescriptor Categories = new(KnowledgeItemPropertyId.Categories);
        public static readonly KnowledgeItemPropertyDescriptor CoreStatement = new(KnowledgeItemPropertyId.CoreStatement);
        public static readonly KnowledgeItemPropertyDescriptor CoreStatementUpdateType = new(KnowledgeItemPropertyId.CoreStatementUpdateType);
        public static readonly KnowledgeItemPropertyDescriptor Groups = new(KnowledgeItemPropertyId.Groups);
        public static readonly KnowledgeItemPropertyDescriptor ImageDescription = new(KnowledgeItemPropertyId.ImageDescription);
        public static readonly KnowledgeItemPropertyDescriptor Keywords = new(KnowledgeItemPropertyId.Keywords);
        public static readonly KnowledgeItemPropertyDescriptor KnowledgeItemType = new(KnowledgeItemPropertyId.KnowledgeItemType);
        public static readonly KnowledgeItemPropertyDescriptor MirrorsReferencePropertyId = new(KnowledgeItemPropertyId.MirrorsReferencePropertyId);
        public static readonly KnowledgeItemPropertyDescriptor PageRange = new(KnowledgeItemPropertyId.PageRange);
        public static readonly KnowledgeItemPropertyDescriptor QuotationIndex = new(KnowledgeItemPropertyId.QuotationIndex);
        public static readonly KnowledgeItemPropertyDescriptor QuotationType = new(KnowledgeItemPropertyId.QuotationType);
        public static readonly KnowledgeItemPropertyDescriptor Reference = new(KnowledgeItemPropertyId.Reference);
        public static readonly KnowledgeItemPropertyDescriptor Relevance = new(KnowledgeItemPropertyId.Relevance);
        public static readonly KnowledgeItemPropertyDescriptor StaticIds = new(KnowledgeItemPropertyId.StaticIds);
        public static readonly KnowledgeItemPropertyDescriptor Text = new(KnowledgeItemPropertyId.Text);
        public static readonly KnowledgeItemPropertyDescriptor TextHtml = new(KnowledgeItemPropertyId.TextHtml);
        public static readonly KnowledgeItemPropertyDescriptor TextComplexity = new(KnowledgeItemPropertyId.TextComplexity);
        public static readonly KnowledgeItemPropertyDescriptor TextRtf = new(KnowledgeItemPropertyId.TextRtf);

        public static readonly KnowledgeItemPropertyDescriptor TextSourceTextFormat = new(KnowledgeItemPropertyId.TextSourceTextFormat);

        #endregion Fields

        /// <summary>
        /// Set only by the private constructor, so equality and hashing stay stable for the
        /// lifetime of each shared descriptor.
        /// </summary>
        public KnowledgeItemPropertyId PropertyId { get; private set; }
        /// <summary>
        /// Exposes the id to the base class as a plain Enum.
        /// </summary>
        public override Enum PropertyEnum => PropertyId;
    }
}
