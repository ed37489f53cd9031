/*
 * Describes each property of a Group as a shared descriptor keyed by GroupPropertyId, giving its
 * data type, whether it can be set, its table column, localized name, ordering, and get/set
 * access. Group-specific ids such as Name, Notes, DisplayType, Key and the collections are handled
 * here, while most members cast other ids below 100 to CitaviEntityPropertyId and defer to the
 * shared entity descriptor from CitaviPropertyDescriptorServices. Lookup by enum or string always
 * returns the static instances. Serialization writes only the component type name and the id,
 * through a helper type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading.Tasks;

namespace ZenlaNia.Citavi.Metadata
{
	/// <summary>
	/// Instances exist only as the static fields below, so equality and hashing depend solely on
	/// PropertyId.
	/// </summary>
	[Serializable]
	public sealed class GroupPropertyDescriptor : CitaviPropertyDescriptor<Group>, ICitaviPropertyDescriptorInternal, ICitaviPropertyDescriptor, ISerializable, IEquatable<GroupPropertyDescriptor>
	{
		#region Static Properties

		/// <summary>
		/// One shared instance per GroupPropertyId; GetPropertyDescriptors and
		/// TryGetPropertyDescriptor hand out these same objects.
		/// </summary>
		public static readonly GroupPropertyDescriptor Id = new GroupPropertyDescriptor(GroupPropertyId.Id);
		public static readonly GroupPropertyDescriptor CreatedBy = new GroupPropertyDescriptor(GroupPropertyId.CreatedBy);
		public static readonly GroupPropertyDescriptor CreatedOn = new GroupPropertyDescriptor(GroupPropertyId.CreatedOn);
		public static readonly GroupPropertyDescriptor EntityLinks = new GroupPropertyDescriptor(GroupPropertyId.EntityLinks);
		public static readonly GroupPropertyDescriptor FullName = new GroupPropertyDescriptor(GroupPropertyId.FullName);
		public static readonly GroupPropertyDescriptor IsBound = new GroupPropertyDescriptor(GroupPropertyId.IsBound);
		public static readonly GroupPropertyDescriptor ModifiedBy = new GroupPropertyDescriptor(GroupPropertyId.ModifiedBy);
		public static readonly GroupPropertyDescriptor ModifiedOn = new GroupPropertyDescriptor(GroupPropertyId.ModifiedOn);
		public static readonly GroupPropertyDescriptor Project = new GroupPropertyDescriptor(GroupPropertyId.Project);
		public static readonly GroupPropertyDescriptor Key = new GroupPropertyDescriptor(GroupPropertyId.Key);
		public static readonly GroupPropertyDescriptor DisplayType = new GroupPropertyDescriptor(GroupPropertyId.DisplayType);
		public static readonly GroupPropertyDescriptor KnowledgeItems = new GroupPropertyDescriptor(GroupPropertyId.KnowledgeItems);
		public static readonly GroupPropertyDescriptor Name = new GroupPropertyDescriptor(GroupPropertyId.Name);
		public static readonly GroupPropertyDescriptor Notes = new GroupPropertyDescriptor(GroupPropertyId.Notes);
		public static readonly GroupPropertyDescriptor References = new GroupPropertyDescriptor(GroupPropertyId.References);

		#endregion

		#region Constructors

		private GroupPropertyDescriptor(GroupPropertyId propertyId)
		{
			PropertyId = propertyId;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Name, Notes and DisplayType are editable; Key and the two collections are not. Any other
		/// id is cast to CitaviEntityPropertyId and the shared entity descriptor decides, so both
		/// enums must agree on those numeric values. This value also drives SetModifiedOnReset and
		/// the Reset selection in GetPropertyDescriptors.
		/// </summary>
		public override bool CanSetValue
		{
			get
			{
				switch (PropertyId)
				{
					case GroupPropertyId.Name:
					case GroupPropertyId.Notes:
					case GroupPropertyId.DisplayType:
						return true;


					case GroupPropertyId.Key:
					case GroupPropertyId.KnowledgeItems:
					case GroupPropertyId.References:
						return false;

					default:
						return CitaviPropertyDescriptorServices.GetPropertyDescriptor((CitaviEntityPropertyId)PropertyId).CanSetValue;
				}
			}
		}

		public override Type ComponentType => typeof(Group);

		/// <summary>
		/// Stored properties map to their GroupTableFieldDescriptor column; derived values, links
		/// and collections return null because they have no column of their own. An enum member
		/// missing from this switch reaches the throw.
		/// </summary>
		internal override ITableFieldDescriptor<Group> CorrespondingTableFieldDescriptor
		{
			get
			{
				switch (PropertyId)
				{
					case GroupPropertyId.Id:
						return GroupTableFieldDescriptor.ID;
					case GroupPropertyId.CreatedBy:
						return GroupTableFieldDescriptor.CreatedBy;
					case GroupPropertyId.CreatedOn:
						return GroupTableFieldDescriptor.CreatedOn;
					case GroupPropertyId.DisplayType:
						return GroupTableFieldDescriptor.DisplayType;
					case GroupPropertyId.ModifiedBy:
						return GroupTableFieldDescriptor.ModifiedBy;
					case GroupPropertyId.ModifiedOn:
						return GroupTableFieldDescriptor.ModifiedOn;
					case GroupPropertyId.Name:
						return GroupTableFieldDescriptor.Name;
					case GroupPropertyId.Notes:
						return GroupTableFieldDescriptor.Notes;
					case GroupPropertyId.EntityLinks:
					case GroupPropertyId.FullName:
					case GroupPropertyId.IsBound:
					case GroupPropertyId.Project:
					case GroupPropertyId.Key:
					case GroupPropertyId.KnowledgeItems:
					case GroupPropertyId.References:
						return null;
				}

				throw new NotImplementedException("Which GroupPropertyId has been forgotten here?");
			}
		}

		public override Type DataType
		{
			get
			{
				switch (PropertyId)
				{
					case GroupPropertyId.DisplayType:
						return typeof(GroupDisplayType);

					case GroupPropertyId.KnowledgeItems:
						return typeof(GroupKnowledgeItemCollection);

					case GroupPropertyId.References:
						return typeof(GroupReferenceCollection);

					default:
						// Any id of 100 or more not matched above is reported as string; lower ids
						// take their type from the shared entity descriptor.
						if ((int)PropertyId >= 100)
						{
							return typeof(string);
						}

						return CitaviPropertyDescriptorServices.GetPropertyDescriptor((CitaviEntityPropertyId)PropertyId).DataType;
				}
			}
		}

		/// <summary>
		/// Only Name counts toward the group's key.
		/// </summary>
		public bool IsPartOfKey
		{
			get
			{
				if (PropertyId == GroupPropertyId.Name)
				{
					return true;
				}

				return false;
			}
		}
		public GroupPropertyId PropertyId { get; private set; }

		public override Enum PropertyEnum => PropertyId;

		#endregion

		#region Methods

		/// <summary>
		/// Name loses the characters in IllegalCharacters.NameFields, Notes gets the default
		/// StringUtility.Clean, and every other property returns the input unchanged.
		/// </summary>
		public string Clean(string value)
		{
			switch (PropertyId)
			{
				case GroupPropertyId.Name:
					return StringUtility.Clean(value, IllegalCharacters.NameFields);
				case GroupPropertyId.Notes:
					return StringUtility.Clean(value);
				default:
					return value;
			}
		}

		/// <summary>
		/// Nulls order first: (null, null) gives 0, (null, g) gives -1 and (g, null) gives 1. Key
		/// compares ordinally ignoring case, Name and Notes compare their
		/// StringUtility.GetCompareValue forms in the current culture, and DisplayType and the
		/// collections use their own CompareTo. Ids under 100 defer to the shared descriptor; any
		/// other id treats all groups as equal.
		/// </summary>
		public override int Compare(Group x, Group y)
		{
			if (x == null)
			{
				if (y == null)
				{
					return 0;
				}
				return -1;
			}
			if (y == null)
			{
				return 1;
			}
			switch (PropertyId)
			{
				case GroupPropertyId.DisplayType:
					return x.DisplayType.CompareTo(y.DisplayType);
				case GroupPropertyId.Key:
					return StringComparer.OrdinalIgnoreCase.Compare(x.Key, y.Key);
				case GroupPropertyId.KnowledgeItems:
					return x.KnowledgeItems.CompareTo(y.KnowledgeItems);
				case GroupPropertyId.Name:
				case GroupPropertyId.Notes:
					return StringComparer.CurrentCulture.Compare(StringUtility.GetCompareValue(GetValue(x).ToString()), StringUtility.GetCompareValue(GetValue(y).ToString()));
				case GroupPropertyId.References:
					return x.References.CompareTo(y.References);
			}
			if ((int)PropertyId < 100)
			{
				return CitaviPropertyDescriptorServices.GetPropertyDescriptor((CitaviEntityPropertyId)PropertyId).Compare(x, y);
			}
			return 0;
		}

		public override bool Equals(object obj)
		{
			return Equals(obj as GroupPropertyDescriptor);
		}

		/// <summary>
		/// The cast to object bypasses any == overload, so a null argument returns false.
		/// </summary>
		public bool Equals(GroupPropertyDescriptor other)
		{
			if ((object)other == null)
			{
				return false;
			}
			return PropertyId == other.PropertyId;
		}

		public static List<GroupPropertyDescriptor> GetDifferences(Group x, Group y)
		{
			return GetDifferences(x, y, null);
		}

		/// <summary>
		/// Both groups must be non-null. Only DisplayType, Name and Notes are checked, reading the
		/// raw _valueData fields, and strings must match ordinally, so a change in case counts, as
		/// does null against empty. Results come in the order DisplayType, Name, Notes.
		/// </summary>
		internal static List<GroupPropertyDescriptor> GetDifferences(Group x, Group y, CheckGroupDifferenceOptions options)
		{
			if (x == null)
			{
				throw new ArgumentNullException("x");
			}
			if (y == null)
			{
				throw new ArgumentNullException("y");
			}
			List<GroupPropertyDescriptor> list = new List<GroupPropertyDescriptor>();
			if (x._valueData.DisplayType != y._valueData.DisplayType)
			{
				list.Add(DisplayType);
			}
			if (string.CompareOrdinal(x._valueData.Name, y._valueData.Name) != 0)
			{
				list.Add(Name);
			}
			if (string.CompareOrdinal(x._valueData.Notes, y._valueData.Notes) != 0)
			{
				list.Add(Notes);
			}
			return list;
		}

		public override int GetHashCode()
		{
			return PropertyId.GetHashCode();
		}

		/// <summary>
		/// Ids below 100 take the shared entity name; others are looked up in resources under the
		/// type name "Group" and the enum member name, with the culture passed through.
		/// </summary>
		public override string GetNameLocalized(bool shortVersion = false, System.Globalization.CultureInfo culture = null)
		{
			if ((int)PropertyId < 100)
			{
				return CitaviPropertyDescriptorServices.GetPropertyDescriptor((CitaviEntityPropertyId)PropertyId).GetNameLocalized(shortVersion, culture);
			}
			return ZenlaNia.Resources.ResourceHelper.GetPropertyName(typeof(Group).Name, PropertyId.ToString(), culture);
		}

		public string GetNameLocalized(bool shortVersion = false)
		{
			return GetNameLocalized(shortVersion, null);
		}

		/// <summary>
		/// Resolves through the enum name and TryGetPropertyDescriptor, so an enum value with no
		/// case there throws KeyNotFoundException instead of returning null.
		/// </summary>
		public static GroupPropertyDescriptor GetPropertyDescriptor(GroupPropertyId propertyId)
		{
			GroupPropertyDescriptor propertyDescriptor = TryGetPropertyDescriptor(propertyId.ToString());
			if (propertyDescriptor == null)
			{
				throw new KeyNotFoundException(string.Format("PropertyDescriptor {0} does not exist.", propertyId));
			}
			return propertyDescriptor;
		}

		/// <summary>
		/// A name that does not parse as a GroupPropertyId throws KeyNotFoundException;
		/// TryGetPropertyDescriptor returns null instead.
		/// </summary>
		public static GroupPropertyDescriptor GetPropertyDescriptor(string propertyId)
		{
			if (propertyId.TryParseEnum(out GroupPropertyId groupPropertyId))
			{
				return GetPropertyDescriptor(groupPropertyId);
			}
			throw new KeyNotFoundException("PropertyDescriptor " + propertyId + " does not exist.");
		}

		/// <summary>
		/// Null or empty input yields nothing. If any name is "Reset", the other names are ignored
		/// and every descriptor whose CanSetValue is true is returned. Otherwise names are mapped
		/// lazily, so an unknown name throws only when the result is enumerated.
		/// </summary>
		public static IEnumerable<GroupPropertyDescriptor> GetPropertyDescriptors(IEnumerable<string> propertyNames)
		{
			if (propertyNames == null || !propertyNames.Any())
			{
				return Enumerable.Empty<GroupPropertyDescriptor>();
			}
			if (propertyNames.Contains("Reset"))
			{
				return from propertyDescriptor in GetPropertyDescriptors()
					   where propertyDescriptor.CanSetValue
					   select propertyDescriptor;
			}
			return from propertyName in propertyNames
				   select GetPropertyDescriptor(propertyName);
		}

		/// <summary>
		/// Yields all fifteen descriptors in alphabetical order; a descriptor left out here is also
		/// left out of the Reset selection.
		/// </summary>
		public static IEnumerable<GroupPropertyDescriptor> GetPropertyDescriptors()
		{
			yield return CreatedBy;
			yield return CreatedOn;
			yield return DisplayType;
			yield return EntityLinks;
			yield return FullName;
			yield return Id;
			yield return IsBound;
			yield return Key;
			yield return KnowledgeItems;
			yield return ModifiedBy;
			yield return ModifiedOn;
			yield return Name;
			yield return Notes;
			yield return Project;
			yield return References;
		}

		/// <summary>
		/// Group-specific values come straight from the item's properties, ids under 100 use the
		/// shared descriptor, and any other id returns null.
		/// </summary>
		public override object GetValue(Group item)
		{
			switch (PropertyId)
			{
				case GroupPropertyId.DisplayType:
					return item.DisplayType;
				case GroupPropertyId.Key:
					return item.Key;
				case GroupPropertyId.KnowledgeItems:
					return item.KnowledgeItems;
				case GroupPropertyId.References:
					return item.References;
				case GroupPropertyId.Name:
					return item.Name;
				case GroupPropertyId.Notes:
					return item.Notes;
			}
			if ((int)PropertyId < 100)
			{
				return CitaviPropertyDescriptorServices.GetPropertyDescriptor((CitaviEntityPropertyId)PropertyId).GetValue(item);
			}
			return null;
		}

		/// <summary>
		/// Only DisplayType, Name and Notes can be written; every other id throws
		/// NotImplementedException. Name and Notes store value.ToString(), keeping null as null,
		/// while DisplayType is converted by SetEnumValue with GroupDisplayType.All passed
		/// alongside the setter.
		/// </summary>
		public override void SetValue(Group item, object value)
		{
			switch (PropertyId)
			{
				case GroupPropertyId.DisplayType:
					value.SetEnumValue(delegate (GroupDisplayType v)
					{
						item.DisplayType = v;
					}, GroupDisplayType.All);
					break;
				case GroupPropertyId.Name:
					item.Name = value?.ToString();
					break;
				case GroupPropertyId.Notes:
					item.Notes = value?.ToString();
					break;
				default:
					throw new NotImplementedException(string.Format("{0}.{1} is not implemented in {2}.{3}.", "PropertyId", PropertyId, GetType().Name, "SetValue"));
			}
		}

		/// <summary>
		/// Matches exact, case-sensitive names and returns null for anything else;
		/// KnowledgeItemsIds and ReferencesIds are accepted as aliases for the two collection
		/// descriptors.
		/// </summary>
		public static GroupPropertyDescriptor TryGetPropertyDescriptor(string propertyName)
		{
			switch (propertyName)
			{
				case "CreatedBy":
					return CreatedBy;
				case "CreatedOn":
					return CreatedOn;
				case "EntityLinks":
					return EntityLinks;
				case "DisplayType":
					return DisplayType;
				case "FullName":
					return FullName;
				case "Id":
					return Id;
				case "IsBound":
					return IsBound;
				case "Key":
					return Key;
				case "KnowledgeItems":
				case "KnowledgeItemsIds":
					return KnowledgeItems;
				case "ModifiedBy":
					return ModifiedBy;
				case "ModifiedOn":
					return ModifiedOn;
				case "Name":
					return Name;
				case "Notes":
					return Notes;
				case "Project":
					return Project;
				case "References":
				case "ReferencesIds":
					return References;
			}
			return null;
		}

		/// <summary>
		/// Predicts whether SetValue would change the item, covering the same three ids and
		/// throwing for the rest. Name and Notes compare the text of value with the current string
		/// using NullEqualsEmptyOrdinalStringEqualityComparer.
		/// </summary>
		internal bool WillUpdate(Group item, object value)
		{
			switch (PropertyId)
			{
				case GroupPropertyId.DisplayType:
					return value.WillUpdate(() => item.DisplayType, GroupDisplayType.All);
				case GroupPropertyId.Name:
					return !ZenlaNia.Citavi.Comparers.NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value?.ToString(), item.Name);
				case GroupPropertyId.Notes:
					return !ZenlaNia.Citavi.Comparers.NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value?.ToString(), item.Notes);
				default:
					throw new NotImplementedException(string.Format("{0}.{1} is not implemented in {2}.{3}.", "PropertyId", PropertyId, GetType().Name, "SetValue"));
			}
		}

		/// <summary>
		/// Arguments that are not Groups become null and so sort before any group.
		/// </summary>
		int ICitaviPropertyDescriptor.Compare(object x, object y)
		{
			return Compare(x as Group, y as Group);
		}

		string ICitaviPropertyDescriptor.GetNameLocalized(object item, bool shortVersion)
		{
			Group group = item as Group;
			if (item == null)
			{
				return GetNameLocalized(shortVersion);
			}
			return GetNameLocalized(group, shortVersion);
		}

		object ICitaviPropertyDescriptor.GetValue(object item)
		{
			Group group = item as Group;
			if (item == null)
			{
				return null;
			}
			return GetValue(group);
		}

		/// <summary>
		/// Null or non-Group items give an empty string. CreatedBy and ModifiedBy await the
		/// creating or modifying user and return its FullName; every other id uses the synchronous
		/// GetValueAsString.
		/// </summary>
		async Task<string> ICitaviPropertyDescriptor.GetValueAsStringAsync(object item)
		{
			Group group;
			if ((group = item as Group) == null)
			{
				return string.Empty;
			}
			if (PropertyId == GroupPropertyId.CreatedBy)
			{
				return (await group.GetCreatedAsync()).FullName;
			}
			if (PropertyId == GroupPropertyId.ModifiedBy)
			{
				return (await group.GetModifiedAsync()).FullName;
			}
			return GetValueAsString(group);
		}

		void ICitaviPropertyDescriptor.SetValue(object item, object value)
		{
			SetValue((Group)item, value);
		}

		/// <summary>
		/// A reset updates ModifiedOn for exactly the properties that can be set.
		/// </summary>
		bool ICitaviPropertyDescriptorInternal.SetModifiedOnReset => CanSetValue;

		ITableFieldDescriptor ICitaviPropertyDescriptorInternal.CorrespondingTableFieldDescriptor => CorrespondingTableFieldDescriptor;

		/// <summary>
		/// The stream records GroupPropertyDescriptorSerializationHelper as the type, together with
		/// the component type name and the id, so deserialization goes through that helper.
		/// </summary>
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.SetType(typeof(GroupPropertyDescriptorSerializationHelper));
			info.AddValue("_componentType", ComponentType.Name);
			info.AddValue("_propertyId", PropertyId);
		}

		#endregion
	}
}
