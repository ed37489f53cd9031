/*
 * Describes each property of a Publisher through a fixed set of singleton descriptors, one per
 * PublisherPropertyId. Each descriptor reads, writes, compares, cleans and names its property. Ids
 * below Name are handed to the shared entity descriptor that CitaviPropertyDescriptorServices
 * returns after casting the id to CitaviEntityPropertyId, so the numeric values of both enums must
 * line up. Name and the ids above it are handled here directly. String lookups go through
 * TryGetPropertyDescriptor, and serialization writes only the component type name and the id,
 * leaving reconstruction to a helper type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using ZenlaNia.Citavi.Comparers;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Metadata
{
    [Serializable]
    public sealed class PublisherPropertyDescriptor : CitaviPropertyDescriptor<Publisher>, ICitaviPropertyDescriptorInternal, ICitaviPropertyDescriptor, ISerializable, IEquatable<PublisherPropertyDescriptor>
	{
		/// <summary>
		/// The constructor is private, so these fields are the only instances; equality still
		/// compares PropertyId, not references.
		/// </summary>
		public static readonly PublisherPropertyDescriptor Id = new PublisherPropertyDescriptor(PublisherPropertyId.Id);
		public static readonly PublisherPropertyDescriptor CreatedBy = new PublisherPropertyDescriptor(PublisherPropertyId.CreatedBy);
		public static readonly PublisherPropertyDescriptor CreatedOn = new PublisherPropertyDescriptor(PublisherPropertyId.CreatedOn);
		public static readonly PublisherPropertyDescriptor EntityLinks = new PublisherPropertyDescriptor(PublisherPropertyId.EntityLinks);
		public static readonly PublisherPropertyDescriptor FullName = new PublisherPropertyDescriptor(PublisherPropertyId.FullName);
		public static readonly PublisherPropertyDescriptor IsBound = new PublisherPropertyDescriptor(PublisherPropertyId.IsBound);
		public static readonly PublisherPropertyDescriptor ModifiedBy = new PublisherPropertyDescriptor(PublisherPropertyId.ModifiedBy);
		public static readonly PublisherPropertyDescriptor ModifiedOn = new PublisherPropertyDescriptor(PublisherPropertyId.ModifiedOn);
		public static readonly PublisherPropertyDescriptor Project = new PublisherPropertyDescriptor(PublisherPropertyId.Project);
		public static readonly PublisherPropertyDescriptor Key = new PublisherPropertyDescriptor(PublisherPropertyId.Key);
		public static readonly PublisherPropertyDescriptor Name = new PublisherPropertyDescriptor(PublisherPropertyId.Name);
		public static readonly PublisherPropertyDescriptor Notes = new PublisherPropertyDescriptor(PublisherPropertyId.Notes);
		public static readonly PublisherPropertyDescriptor Protected = new PublisherPropertyDescriptor(PublisherPropertyId.Protected);
		public static readonly PublisherPropertyDescriptor References = new PublisherPropertyDescriptor(PublisherPropertyId.References);

		#region Constructor

		private PublisherPropertyDescriptor(PublisherPropertyId propertyId)
		{
			PropertyId = propertyId;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Key and References are read-only and Name, Notes and Protected are writable; any other
		/// id takes its answer from the shared entity descriptor.
		/// </summary>
		public override bool CanSetValue
		{
			get
			{
				switch (PropertyId)
				{
					case PublisherPropertyId.Key:
					case PublisherPropertyId.References:
					{
						return false;
					}

					case PublisherPropertyId.Name:
					case PublisherPropertyId.Notes:
					case PublisherPropertyId.Protected:
					{
						return true;
					}
				}

				var propertyDescriptor = CitaviPropertyDescriptorServices.GetPropertyDescriptor((CitaviEntityPropertyId)PropertyId);
				return propertyDescriptor.CanSetValue;
			}
		}

		public override Type ComponentType { get { return typeof(Publisher); } }

		/// <summary>
		/// Maps the property to its column descriptor, or null where PublisherTableFieldDescriptor
		/// has no column for it, as for EntityLinks, FullName, Key or References.
		/// </summary>
		internal override ITableFieldDescriptor<Publisher> CorrespondingTableFieldDescriptor
		{
			get
			{
				switch (PropertyId)
				{
					case PublisherPropertyId.Id:
					{
						return PublisherTableFieldDescriptor.ID;
					}

					case PublisherPropertyId.CreatedBy:
					{
						return PublisherTableFieldDescriptor.CreatedBy;
					}

					case PublisherPropertyId.CreatedOn:
					{
						return PublisherTableFieldDescriptor.CreatedOn;
					}

					case PublisherPropertyId.EntityLinks:
					{
						return null;
					}

					case PublisherPropertyId.FullName:
					{
						return null;
					}

					case PublisherPropertyId.IsBound:
					{
						return null;
					}

					case PublisherPropertyId.ModifiedBy:
					{
						return PublisherTableFieldDescriptor.ModifiedBy;
					}

					case PublisherPropertyId.ModifiedOn:
					{
						return PublisherTableFieldDescriptor.ModifiedOn;
					}

					case PublisherPropertyId.Project:
					{
						return null;
					}

					case PublisherPropertyId.Key:
                    {
						return null;
					}

					case PublisherPropertyId.Name:
                    {
						return PublisherTableFieldDescriptor.Name;
					}

					case PublisherPropertyId.Notes:
                    {
						return PublisherTableFieldDescriptor.Notes;
					}

					case PublisherPropertyId.Protected:
					{
						return PublisherTableFieldDescriptor.Protected;
					}

					case PublisherPropertyId.References:
					{
						return null;
					}

					default:
						// Reached only by an id that has no case above, so a new
						// PublisherPropertyId value fails here until it is mapped.
						throw new NotImplementedException("Which PublisherPropertyId has been forgotten here?");
				}
			}
		}

		public override Type DataType
		{
			get
			{
				switch (PropertyId)
				{
					case PublisherPropertyId.Protected:
						return typeof(bool);
					case PublisherPropertyId.References:
						return typeof(KeyedEntityReferenceCollection<Publisher>);
				}
				// Ids from Name upward default to string, so Notes gives typeof(string), while an
				// id below Name, such as CreatedOn, takes its type from the shared descriptor.
				return PropertyId >= PublisherPropertyId.Name ? typeof(string) : CitaviPropertyDescriptorServices.GetPropertyDescriptor((CitaviEntityPropertyId)PropertyId).DataType;
			}
		}

	    /// <summary>
	    /// Only the Name property counts as part of the publisher's key.
	    /// </summary>
	    public bool IsPartOfKey => PropertyId == PublisherPropertyId.Name;

        public PublisherPropertyId PropertyId { get; private set; }

        public override Enum PropertyEnum => PropertyId;

        #endregion

        #region Methods

        /// <summary>
        /// Name is stripped of break, control and sort characters, Notes gets the default cleaning,
        /// and every other property's value is returned untouched.
        /// </summary>
        public string Clean(string value)
		{
			switch (PropertyId)
			{
				case PublisherPropertyId.Name:
				{
						return value.Clean(IllegalCharacters.Break | IllegalCharacters.Control | IllegalCharacters.Sort);
				}
				case PublisherPropertyId.Notes:
				{
						return value.Clean();
				}
				default:
					return value;
			}
		}

        /// <summary>
        /// Nulls sort first: (null, p) gives -1, (p, null) gives 1 and (null, null) gives 0, before
        /// any property is read.
        /// </summary>
        public override int Compare(Publisher x, Publisher y)
		{
			if (x == null)
			{
				return y == null
					? 0
					: -1;
			}

			if (y == null)
			{
				return 1;
			}

			switch (PropertyId)
			{
				case PublisherPropertyId.Key:
                {
                    return StringComparer.OrdinalIgnoreCase.Compare(x.Key, y.Key);
                }

				case PublisherPropertyId.Name:
                case PublisherPropertyId.Notes:
                {
                    // Both values go through GetCompareValue and are then compared in the current
                    // culture, so the order can differ between UI cultures.
                    return StringComparer.CurrentCulture.Compare((GetValue(x).ToString()).GetCompareValue(), (GetValue(y).ToString()).GetCompareValue());
                }

                case PublisherPropertyId.References:
                {
                    return x.References.CompareTo(y.References);
				}
			}

			// Ids below Name use the shared entity comparison; any other id not handled above
			// compares as equal and returns 0.
			return PropertyId < PublisherPropertyId.Name ? CitaviPropertyDescriptorServices.GetPropertyDescriptor((CitaviEntityPropertyId)PropertyId).Compare(x, y) : 0;
		}

		public override bool Equals(object obj) => Equals(obj as PublisherPropertyDescriptor);

		public bool Equals(PublisherPropertyDescriptor other)
		{
			if (other is null)
			{
				return false;
			}

			return PropertyId == other.PropertyId;
		}

		/// <summary>
		/// Compares the raw _valueData fields rather than the public properties and returns the
		/// changed descriptors in the order Name, Notes, Protected, or an empty list when all three
		/// match.
		/// </summary>
		public static List<PublisherPropertyDescriptor> GetDifferences(Publisher x, Publisher y)
		{
			if (x == null)
			{
				throw new ArgumentNullException(nameof(x));
			}

			if (y == null)
			{
				throw new ArgumentNullException(nameof(y));
			}

			List<PublisherPropertyDescriptor> differences = new List<PublisherPropertyDescriptor>();
			// CompareOrdinal counts null and "" as different, so a Name changing from null to ""
			// is reported.
			if (string.CompareOrdinal(x._valueData.Name, y._valueData.Name) != 0)
			{
				differences.Add(Name);
			}
			if (string.CompareOrdinal(x._valueData.Notes, y._valueData.Notes) != 0)
			{
				differences.Add(Notes);
			}
			if (x._valueData.Protected != y._valueData.Protected)
			{
				differences.Add(Protected);
			}
			return differences;
		}

		/// <summary>
		/// Hashes the same PropertyId that Equals compares, keeping the two consistent for use as
		/// dictionary keys.
		/// </summary>
		public override int GetHashCode() => PropertyId.GetHashCode();

        public override string GetNameLocalized(bool shortVersion = false, System.Globalization.CultureInfo culture = null)
        {
            // Ids below Name take the shared entity's localized name; others look up the resource
            // by the entity name "Publisher" and the id's enum name, without passing shortVersion.
            return PropertyId < PublisherPropertyId.Name ? CitaviPropertyDescriptorServices.GetPropertyDescriptor((CitaviEntityPropertyId)PropertyId).GetNameLocalized(shortVersion, culture) : ResourceHelper.GetPropertyName(nameof(Publisher), PropertyId.ToString(), culture);
        }

        /// <summary>
        /// Passes a null culture explicitly, which selects the full overload above.
        /// </summary>
        public string GetNameLocalized(bool shortVersion = false) => GetNameLocalized(shortVersion, culture: null);

        public static PublisherPropertyDescriptor GetPropertyDescriptor(PublisherPropertyId propertyId)
		{
			// Converts the id to its enum name and matches it against the field names, throwing
			// KeyNotFoundException when nothing matches.
			var propertyDescriptor = TryGetPropertyDescriptor(propertyId.ToString());
			return propertyDescriptor ?? throw new KeyNotFoundException($"PropertyDescriptor {propertyId} does not exist.");
		}

		public static PublisherPropertyDescriptor GetPropertyDescriptor(string propertyId)
		{
			// A string that does not parse as a PublisherPropertyId throws KeyNotFoundException; a
			// parsed one goes through the enum overload.
			return System.StringUtility.TryParseEnum(propertyId, out PublisherPropertyId propertyDescriptorId, false)
				? GetPropertyDescriptor(propertyDescriptorId)
				: throw new KeyNotFoundException("PropertyDescriptor " + propertyId + " does not exist.");
		}

		/// <summary>
		/// Null or empty input yields nothing. If any name is "Reset", every settable descriptor is
		/// returned and the other names are ignored. Otherwise each name maps to its descriptor,
		/// and because Select is lazy, an unknown name throws only when the result is enumerated.
		/// </summary>
		public static IEnumerable<PublisherPropertyDescriptor> GetPropertyDescriptors(IEnumerable<string> propertyNames)
		{
			if (propertyNames == null || !propertyNames.Any())
			{
				return Enumerable.Empty<PublisherPropertyDescriptor>();
			}

			return propertyNames.Contains("Reset")
				? GetPropertyDescriptors().Where(propertyDescriptor => propertyDescriptor.CanSetValue)
				: propertyNames.Select(GetPropertyDescriptor);
		}

		/// <summary>
		/// Yields all 14 descriptors in alphabetical order of their names.
		/// </summary>
		public static IEnumerable<PublisherPropertyDescriptor> GetPropertyDescriptors()
		{
			yield return CreatedBy;
			yield return CreatedOn;
			yield return EntityLinks;
			yield return FullName;
			yield return Id;
			yield return IsBound;
			yield return Key;
			yield return ModifiedBy;
			yield return ModifiedOn;
			yield return Name;
			yield return Notes;
			yield return Project;
			yield return Protected;
			yield return References;
		}

		/// <summary>
		/// Publisher's own properties are read directly; ids below Name delegate to the shared
		/// descriptor, and any remaining id yields null.
		/// </summary>
		public override object GetValue(Publisher item)
		{
			switch (PropertyId)
			{
				case PublisherPropertyId.Key:
				{
					return item.Key;
				}
				case PublisherPropertyId.Name:
				{
					return item.Name;
				}
				case PublisherPropertyId.Notes:
				{
					return item.Notes;
				}
				case PublisherPropertyId.Protected:
				{
					return item.Protected;
				}
				case PublisherPropertyId.References:
				{
					return item.References;
				}
				default:
				{
					return PropertyId < PublisherPropertyId.Name ? CitaviPropertyDescriptorServices.GetPropertyDescriptor((CitaviEntityPropertyId)PropertyId).GetValue(item) : null;
				}
			}
		}

		/// <summary>
		/// Name and Notes store the value's ToString, so null stays null; Protected treats null as
		/// false and unboxes anything else as bool. Every other id throws, including Key and
		/// References, which CanSetValue already reports as read-only.
		/// </summary>
		public override void SetValue(Publisher item, object value)
		{
			switch (PropertyId)
			{
				case PublisherPropertyId.Name:
				{
					item.Name = (value?.ToString());
					break;
				}
				case PublisherPropertyId.Notes:
				{
					item.Notes = (value?.ToString());
					break;
				}
				case PublisherPropertyId.Protected:
				{
					item.Protected = value != null && (bool)value;
					break;
				}
				default:
					throw new NotImplementedException($"{nameof(PropertyId)}.{ PropertyId } is not implemented in {GetType().Name}.{nameof(SetValue)}.");
			}
		}

		/// <summary>
		/// Matches the exact, case-sensitive field name and returns null for any other string, null
		/// included.
		/// </summary>
		public static PublisherPropertyDescriptor TryGetPropertyDescriptor(string propertyName)
		{
			switch (propertyName)
			{
				case nameof(CreatedBy):
				{
					return CreatedBy;
				}
				case nameof(CreatedOn):
				{
					return CreatedOn;
				}
				case nameof(EntityLinks):
				{
					return EntityLinks;
				}
				case nameof(FullName):
				{
					return FullName;
				}
				case nameof(Id):
				{
					return Id;
				}
				case nameof(IsBound):
				{
					return IsBound;
				}
				case nameof(Key):
				{
					return Key;
				}
				case nameof(ModifiedBy):
				{
					return ModifiedBy;
				}
				case nameof(ModifiedOn):
				{
					return ModifiedOn;
				}
				case nameof(Name):
				{
					return Name;
				}
				case nameof(Notes):
				{
					return Notes;
				}
				case nameof(Project):
				{
					return Project;
				}
				case nameof(Protected):
				{
					return Protected;
				}
				case nameof(References):
				{
					return References;
				}
			}

			return null;
		}

		/// <summary>
		/// Tells whether SetValue with this value would change the item. The strings are compared
		/// with NullEqualsEmptyOrdinalStringEqualityComparer, and Protected is checked through
		/// TableFieldDescriptor.WillUpdateBool. The same ids as SetValue are supported, and the
		/// rest throw.
		/// </summary>
		internal bool WillUpdate(Publisher item, object value)
		{
			switch (PropertyId)
			{
				case PublisherPropertyId.Name:
				{
					return !NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value?.ToString(), item.Name);
				}
				case PublisherPropertyId.Notes:
				{
					return !NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value?.ToString(), item.Notes);
				}
				case PublisherPropertyId.Protected:
				{
					return TableFieldDescriptor.WillUpdateBool(value, () => item.Protected, false);
				}
				default:
					throw new NotImplementedException($"{nameof(PropertyId)}.{ PropertyId } is not implemented in {GetType().Name}.{nameof(SetValue)}.");
			}
		}

		#endregion

		#region ICitaviPropertyDescriptor

		int ICitaviPropertyDescriptor.Compare(object x, object y)
		{
			// A value that is not a Publisher becomes null here and so sorts first.
			return Compare(x as Publisher, y as Publisher);
		}

		string ICitaviPropertyDescriptor.GetNameLocalized(object item, bool shortVersion)
		{
			var typedItem = item as Publisher;
			// A null item gets the plain property name; any other item goes to the item-aware
			// overload, with null passed when it is not a Publisher.
			return item == null ? GetNameLocalized(shortVersion) : GetNameLocalized(typedItem, shortVersion);
		}

		object ICitaviPropertyDescriptor.GetValue(object item)
		{
			var typedItem = item as Publisher;
			// Null stays null; an item of another type reaches GetValue as null.
			return item == null ? null : GetValue(typedItem);
		}
        /// <summary>
        /// Anything that is not a Publisher yields an empty string. CreatedBy and ModifiedBy await
        /// the related record and return its FullName, and every other id uses GetValueAsString.
        /// </summary>
        async Task<string>ICitaviPropertyDescriptor.GetValueAsStringAsync(object item)
        {
            if (!(item is Publisher publisher))
                return string.Empty;

            if (PropertyId == PublisherPropertyId.CreatedBy)
                return (await publisher.GetCreatedAsync()).FullName;

            if(PropertyId == PublisherPropertyId.ModifiedBy)
                return (await publisher.GetModifiedAsync()).FullName;

            return GetValueAsString(publisher);
        }
        void ICitaviPropertyDescriptor.SetValue(object item, object value)
		{
			// The direct cast throws InvalidCastException for an item that is not a Publisher.
			SetValue((Publisher)item, value);
        }
        #endregion

        #region ICitaviPropertyDescriptorInternal

        /// <summary>
        /// A reset counts as a modification exactly for the properties that can be set.
        /// </summary>
        bool ICitaviPropertyDescriptorInternal.SetModifiedOnReset => CanSetValue;

        ITableFieldDescriptor ICitaviPropertyDescriptorInternal.CorrespondingTableFieldDescriptor => CorrespondingTableFieldDescriptor;

        #endregion

        #region ISerializable

        /// <summary>
        /// SetType makes deserialization construct PublisherPropertyDescriptorSerializationHelper
        /// from the type name and id instead of creating this class.
        /// </summary>
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
	        info.SetType(typeof(PublisherPropertyDescriptorSerializationHelper));
	        info.AddValue("_componentType", ComponentType.Name);
	        info.AddValue("_propertyId", PropertyId);
        }
        #endregion
    }
}
