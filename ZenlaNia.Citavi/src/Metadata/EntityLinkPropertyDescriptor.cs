/*
 * Describes each property of an entity link through one shared descriptor instance per property
 * id, which can read, write, compare, name, clean and check for changes to that property on an
 * EntityLink. Ids below 100 are cast to CitaviEntityPropertyId with the same number, and any id
 * this class does not handle itself is passed to the common entity descriptor from
 * CitaviPropertyDescriptorServices. Ids of 100 and above are treated as link-specific. Lookups by
 * name or id resolve to the static fields at the end of the class. Serialization writes only the
 * id, and EntityLinkPropertyDescriptorSerializationHelper turns it back into that shared instance.
 */
#region Using Directives
using ZenlaNia.Collections;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using ZenlaNia.Citavi.Shell;
using StringComparer = ZenlaNia.Citavi.Comparers.NullEqualsEmptyOrdinalStringEqualityComparer;
#endregion
namespace ZenlaNia.Citavi.Metadata
{
	/// <summary>
	/// Instances exist only as the static fields below. All per-property behaviour is chosen by
	/// switching on PropertyId, not by subclassing.
	/// </summary>
	[Serializable]
	public sealed class EntityLinkPropertyDescriptor : CitaviPropertyDescriptor<EntityLink>, ICitaviPropertyDescriptorInternal, ICitaviPropertyDescriptor, ISerializable, IEquatable<EntityLinkPropertyDescriptor>
	{
		#region Constructors
		/// <summary>
		/// Private, so the static fields are the only instances. Equality still compares PropertyId
		/// rather than references.
		/// </summary>
		private EntityLinkPropertyDescriptor(EntityLinkPropertyId propertyId)
		{
			PropertyId = propertyId;
		}
		#endregion
		#region Properties

		/// <summary>
		/// The seven ids listed are exactly the ones SetValue and WillUpdate handle. Every other id
		/// takes the answer of the shared entity descriptor with the same number, and SetValue
		/// still throws for those ids.
		/// </summary>
		public override bool CanSetValue
		{
			get
			{
				switch (PropertyId)
				{
					case EntityLinkPropertyId.Source:
					case EntityLinkPropertyId.Target:
					case EntityLinkPropertyId.SourceData:
					case EntityLinkPropertyId.TargetData:
					case EntityLinkPropertyId.Notes:
					case EntityLinkPropertyId.RelationType:
					case EntityLinkPropertyId.Indication:
						return true;

					default:
						// Relies on the shared ids having the same numeric value in
						// EntityLinkPropertyId and CitaviEntityPropertyId.
						return CitaviPropertyDescriptorServices.GetPropertyDescriptor((CitaviEntityPropertyId)PropertyId).CanSetValue;
				}
			}
		}

		public override Type ComponentType
		{
			get { return typeof(EntityLink); }
		}

		/// <summary>
		/// Maps a property to its storage column. IsBound, FullName and Project have no column and
		/// yield null, so callers must allow for a null result.
		/// </summary>
		internal override ITableFieldDescriptor<EntityLink> CorrespondingTableFieldDescriptor
		{
			get
			{
				switch (PropertyId)
				{
					case EntityLinkPropertyId.Id:
						return EntityLinkTableFieldDescriptor.ID;
					case EntityLinkPropertyId.CreatedBy:
						return EntityLinkTableFieldDescriptor.CreatedBy;
					case EntityLinkPropertyId.CreatedOn:
						return EntityLinkTableFieldDescriptor.CreatedOn;
					case EntityLinkPropertyId.IsBound:
						return default;
					case EntityLinkPropertyId.FullName:
						return default;
					case EntityLinkPropertyId.ModifiedBy:
						return EntityLinkTableFieldDescriptor.ModifiedBy;
					case EntityLinkPropertyId.ModifiedOn:
						return EntityLinkTableFieldDescriptor.ModifiedOn;
					case EntityLinkPropertyId.Project:
						return default;
					case EntityLinkPropertyId.Source:
						return EntityLinkTableFieldDescriptor.SourceID;
					case EntityLinkPropertyId.SourceData:
						return EntityLinkTableFieldDescriptor.SourceData;
					case EntityLinkPropertyId.Indication:
						return EntityLinkTableFieldDescriptor.Indication;
					case EntityLinkPropertyId.Notes:
						return EntityLinkTableFieldDescriptor.Notes;
					case EntityLinkPropertyId.Target:
						return EntityLinkTableFieldDescriptor.TargetID;
					case EntityLinkPropertyId.TargetData:
						return EntityLinkTableFieldDescriptor.TargetData;
					case EntityLinkPropertyId.RelationType:
						return EntityLinkTableFieldDescriptor.RelationType;
					// Reached only by an id added to EntityLinkPropertyId without a matching case
					// here.
					default:
						throw new NotImplementedException("Which EntityLinkPropertyId has been forgotten here?");
				}
			}
		}

		/// <summary>
		/// Source and Target hold entities and RelationType holds its enum. For other ids, 100 and
		/// above gives string; for example, Notes, when not listed above, falls into this branch as
		/// a string. Lower ids use the shared descriptor's type.
		/// </summary>
		public override Type DataType
		{
			get
			{
				switch (PropertyId)
				{
					case EntityLinkPropertyId.Source:
					case EntityLinkPropertyId.Target:
						return typeof(ICitaviEntity);
					case EntityLinkPropertyId.RelationType:
						return typeof(EntityLinkRelationType);
					default:
						if ((int)PropertyId >= 100)
							return typeof(string);
						return CitaviPropertyDescriptorServices.GetPropertyDescriptor((CitaviEntityPropertyId)PropertyId).DataType;
				}
			}
		}

		/// <summary>
		/// Positions are spaced in tens (Source 10, SourceData 30, Target 40 …), so new fields can
		/// be placed between them. Indication and the shared ids fall back to the base position.
		/// </summary>
		public override int GuiPosition
		{
			get
			{
				switch (PropertyId)
				{
					case EntityLinkPropertyId.FullName:
						return 1;
					case EntityLinkPropertyId.Source:
						return 10;
					case EntityLinkPropertyId.SourceData:
						return 30;
					case EntityLinkPropertyId.Target:
						return 40;
					case EntityLinkPropertyId.TargetData:
						return 50;
					case EntityLinkPropertyId.RelationType:
						return 60;
					case EntityLinkPropertyId.Notes:
						return 70;
					default:
						return base.GuiPosition;
				}
			}
		}

		public bool IsPartOfKey
		{
			get { return false; }
		}

		/// <summary>
		/// Set only by the constructor, so a descriptor's id never changes. Equals, GetHashCode and
		/// serialization depend on that.
		/// </summary>
		public EntityLinkPropertyId PropertyId { get; private set; }

		public override Enum PropertyEnum
		{
			get { return PropertyId; }
		}
		#endregion
		#region Methods
		/// <summary>
		/// Only Indication and Notes are normalised, with different Clean overloads. Values of
		/// every other property pass through unchanged.
		/// </summary>
		public string Clean(string value)
		{
			switch (PropertyId)
			{
				case EntityLinkPropertyId.Indication:
					return value.Clean(true);
				case EntityLinkPropertyId.Notes:
					return value.Clean();

				default:
					return value;
			}
		}

		/// <summary>
		/// Null links sort before non-null ones, and two nulls are equal. The same rule is repeated
		/// for null Source and Target entities.
		/// </summary>
		public override int Compare(EntityLink x, EntityLink y)
		{
			if (x == null)
			{
				if (y == null)
					return 0;
				return -1;
			}
			if (y == null)
				return 1;

			switch (PropertyId)
			{
				case EntityLinkPropertyId.SourceData:
				case EntityLinkPropertyId.Indication:
				case EntityLinkPropertyId.Notes:
				case EntityLinkPropertyId.TargetData:
					// Compares the stored strings after GetCompareValue, using the current
					// culture. The result can therefore differ between UI cultures.
					return System.StringComparer.CurrentCulture.Compare(GetValue(x).ToString().GetCompareValue(), GetValue(y).ToString().GetCompareValue());

				case EntityLinkPropertyId.Source:
					if (x.Source == null)
					{
						if (y.Source == null)
							return 0;
						return -1;
					}
					if (y.Source == null)
						return 1;
					// Delegates to the entity's own CompareTo once both sides are known to be
					// non-null.
					return x.Source.CompareTo(y.Source);

				case EntityLinkPropertyId.Target:
					if (x.Target == null)
					{
						if (y.Target == null)
							return 0;
						return -1;
					}
					if (y.Target == null)
						return 1;
					return x.Target.CompareTo(y.Target);

				case EntityLinkPropertyId.RelationType:
					// Enum CompareTo orders by the underlying numeric value of the relation types,
					// not by their names.
					return x.RelationType.CompareTo(y.RelationType);

				default:
					// Shared properties such as CreatedOn or Id are compared by the common entity
					// descriptor, which receives the EntityLink itself.
					return CitaviPropertyDescriptorServices.GetPropertyDescriptor((CitaviEntityPropertyId)PropertyId).Compare(x, y);
			}
		}

		public override bool Equals(object obj)
		{
			return Equals(obj as EntityLinkPropertyDescriptor);
		}

		/// <summary>
		/// Two descriptors are equal when their ids match, even if one came from a separate
		/// deserialized copy.
		/// </summary>
		public bool Equals(EntityLinkPropertyDescriptor other)
		{
			if (other is null)
				return false;
			return PropertyId == other.PropertyId;
		}

		/// <summary>
		/// Public entry point. Passes null options to the internal overload.
		/// </summary>
		public static List<EntityLinkPropertyDescriptor> GetDifferences(EntityLink x, EntityLink y)
		{
			return GetDifferences(x, y, null);
		}

		/// <summary>
		/// Reports which editable value fields differ, by reading the links' raw _valueData.
		/// Source, Target and the shared fields are never compared here. Both links must be
		/// non-null.
		/// </summary>
		internal static List<EntityLinkPropertyDescriptor> GetDifferences(EntityLink x, EntityLink y, CheckEntityLinkDifferenceOptions options)
		{
			if (x == null)
				throw new ArgumentNullException("x");
			if (y == null)
				throw new ArgumentNullException("y");

			var diff = new List<EntityLinkPropertyDescriptor>();
			// Ordinal, so case counts ("a" vs "A" differs), and null vs "" also counts as a
			// difference. WillUpdate, by contrast, treats null and empty as equal.
			if (string.CompareOrdinal(x._valueData.SourceData, y._valueData.SourceData) != 0)
				diff.Add(SourceData);
			if (string.CompareOrdinal(x._valueData.Indication, y._valueData.Indication) != 0)
				diff.Add(Indication);
			if (string.CompareOrdinal(x._valueData.Notes, y._valueData.Notes) != 0)
				diff.Add(Notes);
			if (string.CompareOrdinal(x._valueData.TargetData, y._valueData.TargetData) != 0)
				diff.Add(TargetData);
			if (x._valueData.RelationType != y._valueData.RelationType)
				diff.Add(RelationType);
			return diff;
		}

		/// <summary>
		/// Consistent with Equals, since both use only PropertyId.
		/// </summary>
		public override int GetHashCode()
		{
			return PropertyId.GetHashCode();
		}

		/// <summary>
		/// Shared ids take their localized name from the common entity descriptor. Link-specific
		/// ids look up a resource keyed by the type name "EntityLink" and the enum member name.
		/// </summary>
		public override string GetNameLocalized(bool shortVersion = false, System.Globalization.CultureInfo culture = null)
		{
			if ((int)PropertyId < 100)
				return CitaviPropertyDescriptorServices.GetPropertyDescriptor((CitaviEntityPropertyId)PropertyId).GetNameLocalized(shortVersion, culture);
			return ZenlaNia.Resources.ResourceHelper.GetPropertyName(typeof(EntityLink).Name, PropertyId.ToString(), culture);
		}
		/// <summary>
		/// Convenience overload that uses the default culture.
		/// </summary>
		public string GetNameLocalized(bool shortVersion)
		{
			return GetNameLocalized(shortVersion, null);
        }

		/// <summary>
		/// Goes through the enum's name and TryGetPropertyDescriptor. An enum value with no case
		/// there raises KeyNotFoundException instead of returning null.
		/// </summary>
		public static EntityLinkPropertyDescriptor GetPropertyDescriptor(EntityLinkPropertyId propertyId)
		{
			var propertyDesc = TryGetPropertyDescriptor(propertyId.ToString());
			if (propertyDesc == null)
				throw new KeyNotFoundException($"PropertyDescriptor {propertyId} does not exist.");
			return propertyDesc;
		}

		/// <summary>
		/// The string is first parsed into the enum by StringUtility.TryParseEnum, so only names
		/// accepted by that parser reach the lookup. Anything else throws KeyNotFoundException.
		/// </summary>
		public static EntityLinkPropertyDescriptor GetPropertyDescriptor(string propertyId)
		{
			if (StringUtility.TryParseEnum<EntityLinkPropertyId>(propertyId, out EntityLinkPropertyId result))
				return GetPropertyDescriptor(result);
			throw new KeyNotFoundException($"PropertyDescriptor {propertyId} does not exist.");
		}

		/// <summary>
		/// Null or empty input gives an empty sequence.
		/// </summary>
		public static IEnumerable<EntityLinkPropertyDescriptor> GetPropertyDescriptors(IEnumerable<string> propertyNames)
		{
			if (propertyNames == null || !propertyNames.Any())
				return Enumerable.Empty<EntityLinkPropertyDescriptor>();
			// "Reset" anywhere in the list overrides all other names and selects every descriptor
			// whose CanSetValue is true.
			if (propertyNames.Contains("Reset"))
				return GetPropertyDescriptors().Where(propertyDescriptor => propertyDescriptor.CanSetValue);

			// Deferred: an unknown name throws KeyNotFoundException only when the result is
			// enumerated, not when this method returns.
			return propertyNames.Select(propertyName => GetPropertyDescriptor(propertyName));
		}

		/// <summary>
		/// Yields the 15 static descriptors in a fixed order. PassiveEntity is not yielded
		/// separately because it is the same instance as Source.
		/// </summary>
		public static IEnumerable<EntityLinkPropertyDescriptor> GetPropertyDescriptors()
		{
			yield return CreatedBy;
			yield return CreatedOn;
			yield return FullName;
			yield return Id;
			yield return IsBound;
			yield return ModifiedBy;
			yield return ModifiedOn;
			yield return Notes;
			yield return Source;
			yield return SourceData;
			yield return Indication;
			yield return Project;
			yield return Target;
			yield return TargetData;
			yield return RelationType;
		}

		/// <summary>
		/// Reads link-specific values straight from the item. The shared ids are read by the common
		/// entity descriptor. The item is assumed to be non-null.
		/// </summary>
		public override object GetValue(EntityLink item)
		{
			switch (PropertyId)
			{
				case EntityLinkPropertyId.Notes:
					return item.Notes;
				case EntityLinkPropertyId.Source:
					return item.Source;
				case EntityLinkPropertyId.SourceData:
					return item.SourceData;
				case EntityLinkPropertyId.Indication:
					return item.Indication;
				case EntityLinkPropertyId.Target:
					return item.Target;
				case EntityLinkPropertyId.TargetData:
					return item.TargetData;
				case EntityLinkPropertyId.RelationType:
					return item.RelationType;
				default:
					return CitaviPropertyDescriptorServices.GetPropertyDescriptor((CitaviEntityPropertyId)PropertyId).GetValue(item);
			}
		}
		/// <summary>
		/// Writes only the seven ids that CanSetValue lists directly. Any other id, including
		/// shared ones such as Id, throws NotImplementedException.
		/// </summary>
		public override void SetValue(EntityLink item, object value)
		{
			switch (PropertyId)
			{
				case EntityLinkPropertyId.Notes:
					// Any non-null value is stored as its ToString result, so a number 5 becomes
					// "5". Null clears the field.
					item.Notes = value != null ? value.ToString() : null;
					break;
				case EntityLinkPropertyId.Source:
					switch (value)
					{
						case null:
							item.Source = null;
							break;
						// A Guid is resolved through the item's Project, so the link must belong
						// to a project before it can be set by id. A non-Guid, non-entity value
						// makes the cast below throw InvalidCastException.
						case Guid guid:
							item.Source = item.Project.FindId(guid);
							break;
						default:
							item.Source = (ICitaviEntity)value;
							break;
					}
					break;
				case EntityLinkPropertyId.SourceData:
					item.SourceData = value != null ? value.ToString() : null;
					break;
				case EntityLinkPropertyId.Indication:
					item.Indication = value != null ? value.ToString() : null;
					break;
				case EntityLinkPropertyId.Target:
					switch (value)
					{
						case null:
							item.Target = null;
							break;
						case Guid guid:
							item.Target = item.Project.FindId(guid);
							break;
						default:
							item.Target = (ICitaviEntity)value;
							break;
					}
					break;
				case EntityLinkPropertyId.TargetData:
					item.TargetData = value != null ? value.ToString() : null;
					break;
				case EntityLinkPropertyId.RelationType:
					// EnumUtility converts the value and assigns it through the lambda, with
					// Neutral passed as the fallback relation type.
					EnumUtility.SetEnumValue(value, (EntityLinkRelationType v) => item.RelationType = v, EntityLinkRelationType.Neutral);
					break;
				default:
					throw new NotImplementedException($"{nameof(PropertyId)}.{PropertyId} is not implemented in {GetType().Name}.{nameof(SetValue)}.");
			}
		}

		/// <summary>
		/// Name matching is exact and case-sensitive. "SourceId" and "TargetId" are accepted as
		/// aliases for Source and Target, and an unknown name or null returns null rather than
		/// throwing.
		/// </summary>
		public static EntityLinkPropertyDescriptor TryGetPropertyDescriptor(string propertyName)
		{
			switch (propertyName)
			{
				case nameof(CreatedBy):
					return CreatedBy;
				case nameof(CreatedOn):
					return CreatedOn;
				case nameof(FullName):
					return FullName;
				case nameof(Id):
					return Id;
				case nameof(IsBound):
					return IsBound;
				case nameof(ModifiedBy):
					return ModifiedBy;
				case nameof(ModifiedOn):
					return ModifiedOn;
				case nameof(Notes):
					return Notes;
				case nameof(Source):
				case "SourceId":
					return Source;
				case nameof(SourceData):
					return SourceData;
				case nameof(Indication):
					return Indication;
				case nameof(Project):
					return Project;
				case nameof(Target):
				case "TargetId":
					return Target;
				case nameof(TargetData):
					return TargetData;
				case nameof(RelationType):
					return RelationType;
				default:
					return null;
			}
		}

		/// <summary>
		/// Predicts whether SetValue with the same value would change the item, resolving the value
		/// in the same way SetValue does.
		/// </summary>
		internal bool WillUpdate(EntityLink item, object value)
		{
			switch (PropertyId)
			{
				case EntityLinkPropertyId.Notes:
					// The null-equals-empty comparer means that replacing null with "" (or the
					// reverse) is not reported as an update.
					return !StringComparer.Default.Equals(value != null ? value.ToString() : null, item.Notes);
				case EntityLinkPropertyId.Source:
					ICitaviEntity source;
					if (value == null)
						source = null;
					else if (value is Guid)
						source = item.Project.FindId((Guid)value);
					else
						source = (ICitaviEntity)value;
					// ICitaviEntity is an interface, so != here is a reference comparison. A Guid
					// that resolves to the current entity therefore reports no change.
					return source != item.Source;
				case EntityLinkPropertyId.SourceData:
					return !StringComparer.Default.Equals(value != null ? value.ToString() : null, item.SourceData);
				case EntityLinkPropertyId.Indication:
					return !StringComparer.Default.Equals(value != null ? value.ToString() : null, item.Indication);
				case EntityLinkPropertyId.Target:
					ICitaviEntity target;
					if (value == null)
						target = null;
					else if (value is Guid)
						target = item.Project.FindId((Guid)value);
					else
						target = (ICitaviEntity)value;
					return target != item.Target;
				case EntityLinkPropertyId.TargetData:
					return !StringComparer.Default.Equals(value != null ? value.ToString() : null, item.TargetData);
				case EntityLinkPropertyId.RelationType:
					// RelationType uses the same Neutral fallback as SetValue, so the two stay
					// consistent.
					return EnumUtility.WillUpdate(value, () => item.RelationType, EntityLinkRelationType.Neutral);
				default:
					throw new NotImplementedException($"{nameof(PropertyId)}.{PropertyId} is not implemented in {GetType().Name}.{nameof(SetValue)}.");
			}
		}

		/// <summary>
		/// Any argument that is not an EntityLink becomes null and therefore sorts first under
		/// Compare's null rule.
		/// </summary>
		int ICitaviPropertyDescriptor.Compare(object x, object y)
		{
			return Compare(x as EntityLink, y as EntityLink);
		}

		/// <summary>
		/// With a null item, the name does not depend on any item. Otherwise the link is passed to
		/// an item-aware overload.
		/// </summary>
		string ICitaviPropertyDescriptor.GetNameLocalized(object item, bool shortVersion)
		{
			var link = item as EntityLink;
			if (item == null)
				return GetNameLocalized(shortVersion);
			return GetNameLocalized(link, shortVersion);
		}

		/// <summary>
		/// A null item yields null instead of reaching GetValue.
		/// </summary>
		object ICitaviPropertyDescriptor.GetValue(object item)
		{
			var link = item as EntityLink;
			if (item == null)
				return null;
			return GetValue(link);
		}

		/// <summary>
		/// CreatedBy and ModifiedBy are awaited so that the person's FullName is shown. All other
		/// ids use the synchronous string conversion, and a non-link item gives an empty string.
		/// </summary>
		async System.Threading.Tasks.Task<string> ICitaviPropertyDescriptor.GetValueAsStringAsync(object item)
		{
			var link = item as EntityLink;
			if (link == null)
				return string.Empty;
			if (PropertyId == EntityLinkPropertyId.CreatedBy)
				return (await link.GetCreatedAsync()).FullName;
			else if (PropertyId == EntityLinkPropertyId.ModifiedBy)
				return (await link.GetModifiedAsync()).FullName;
			else
				return GetValueAsString(link);
		}

		void ICitaviPropertyDescriptor.SetValue(object item, object value)
		{
			// The direct cast throws InvalidCastException for an item that is not an EntityLink.
			SetValue((EntityLink)item, value);
		}
		#endregion
		#region Interface
		/// <summary>
		/// A reset updates ModifiedOn exactly for the properties that can be set.
		/// </summary>
		bool ICitaviPropertyDescriptorInternal.SetModifiedOnReset
		{
			get { return CanSetValue; }
		}

		ITableFieldDescriptor ICitaviPropertyDescriptorInternal.CorrespondingTableFieldDescriptor
		{
			get { return CorrespondingTableFieldDescriptor; }
		}
		#endregion
		#region ISerializable
		/// <summary>
		/// Writes only the component type name and the id, and redirects deserialization to the
		/// helper type. Only the shared instance is ever exposed again.
		/// </summary>
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// SetType makes the formatter create the helper, whose GetRealObject then returns the
			// existing static descriptor.
			info.SetType(typeof(EntityLinkPropertyDescriptorSerializationHelper));
			info.AddValue("_componentType", ComponentType.Name);
			// The key "_propertyId" must match the helper's field name, or the id is not restored.
			info.AddValue("_propertyId", PropertyId);
		}
		#endregion
		/// <summary>
		/// Static fields initialise in textual order, so these must stay before any member that
		/// reads them during type initialisation.
		/// </summary>
		public static readonly EntityLinkPropertyDescriptor Id = new EntityLinkPropertyDescriptor(EntityLinkPropertyId.Id);
		public static readonly EntityLinkPropertyDescriptor CreatedBy = new EntityLinkPropertyDescriptor(EntityLinkPropertyId.CreatedBy);
		public static readonly EntityLinkPropertyDescriptor CreatedOn = new EntityLinkPropertyDescriptor(EntityLinkPropertyId.CreatedOn);
		public static readonly EntityLinkPropertyDescriptor IsBound = new EntityLinkPropertyDescriptor(EntityLinkPropertyId.IsBound);
		public static readonly EntityLinkPropertyDescriptor FullName = new EntityLinkPropertyDescriptor(EntityLinkPropertyId.FullName);
		public static readonly EntityLinkPropertyDescriptor ModifiedBy = new EntityLinkPropertyDescriptor(EntityLinkPropertyId.ModifiedBy);
		public static readonly EntityLinkPropertyDescriptor ModifiedOn = new EntityLinkPropertyDescriptor(EntityLinkPropertyId.ModifiedOn);
		public static readonly EntityLinkPropertyDescriptor Project = new EntityLinkPropertyDescriptor(EntityLinkPropertyId.Project);
		public static readonly EntityLinkPropertyDescriptor Source = new EntityLinkPropertyDescriptor(EntityLinkPropertyId.Source);
		public static readonly EntityLinkPropertyDescriptor SourceData = new EntityLinkPropertyDescriptor(EntityLinkPropertyId.SourceData);
		public static readonly EntityLinkPropertyDescriptor Indication = new EntityLinkPropertyDescriptor(EntityLinkPropertyId.Indication);
		public static readonly EntityLinkPropertyDescriptor Notes = new EntityLinkPropertyDescriptor(EntityLinkPropertyId.Notes);
		public static readonly EntityLinkPropertyDescriptor Target = new EntityLinkPropertyDescriptor(EntityLinkPropertyId.Target);
		public static readonly EntityLinkPropertyDescriptor TargetData = new EntityLinkPropertyDescriptor(EntityLinkPropertyId.TargetData);
		/// <summary>
		/// PassiveEntity, just below, copies Source at initialisation, so it must stay after Source
		/// or it would be null.
		/// </summary>
		public static readonly EntityLinkPropertyDescriptor RelationType = new EntityLinkPropertyDescriptor(EntityLinkPropertyId.RelationType);
		/// <summary>
		/// In a list of the links that point to an entity, the other (linking) entity: the link's source.
		/// </summary>
		public static readonly EntityLinkPropertyDescriptor PassiveEntity = Source;
	}

	#region ..SerializationHelper

	/// <exclude/>
	[Serializable()]
	class AnnotationPropertyDescriptorSerializationHelper : IObjectReference
	{
		/// <summary>
		/// Filled from the serialized "_propertyId" entry. GetRealObject swaps this helper for the
		/// shared descriptor with that id.
		/// </summary>
		AnnotationPropertyId _propertyId;
		public object GetRealObject(StreamingContext context)
		{
			return AnnotationPropertyDescriptor.GetPropertyDescriptor(_propertyId);
		}
	}

	/// <exclude/>
	[Serializable()]
	class CategoryPropertyDescriptorSerializationHelper : IObjectReference
	{
		/// <summary>
		/// Same pattern as the annotation helper: only the id is stored, and GetRealObject returns
		/// the category descriptor for that id.
		/// </summary>
		CategoryPropertyId _propertyId;
		public object GetRealObject(StreamingContext context)
		{
			return CategoryPropertyDescriptor.GetPropertyDescriptor(_propertyId);
		}
	}

	/// <exclude/>
	[Serializable()]
	class EntityLinkPropertyDescriptorSerializationHelper : IObjectReference
	{
		/// <summary>
		/// Receives the id written by EntityLinkPropertyDescriptor's GetObjectData. An id with no
		/// matching descriptor makes GetRealObject throw KeyNotFoundException.
		/// </summary>
		EntityLinkPropertyId _propertyId;
		public object GetRealObject(StreamingContext context)
		{
			return EntityLinkPropertyDescriptor.GetPropertyDescriptor(_propertyId);
		}
	}

	/// <exclude/>
	[Serializable()]
	class GroupPropertyDescriptorSerializationHelper : IObjectReference
	{
		/// <summary>
		/// Stores only the group property id. The real descriptor is looked up on deserialization.
		/// </summary>
		GroupPropertyId _propertyId;
		public object GetRealObject(StreamingContext context)
		{
			return GroupPropertyDescriptor.GetPropertyDescriptor(_propertyId);
		}
	}

	/// <exclude/>
	[Serializable()]
	class ImportGroupPropertyDescriptorSerializationHelper : IObjectReference
	{
		/// <summary>
		/// Stores only the import group property id, which is resolved to the shared descriptor.
		/// </summary>
		ImportGroupPropertyId _propertyId;
		public object GetRealObject(StreamingContext context)
		{
			return ImportGroupPropertyDescriptor.GetPropertyDescriptor(_propertyId);
		}
	}

	/// <exclude/>
	[Serializable()]
	class KeywordPropertyDescriptorSerializationHelper : IObjectReference
	{
		/// <summary>
		/// Stores only the keyword property id, which is resolved by GetRealObject.
		/// </summary>
		KeywordPropertyId _propertyId;
		public object GetRealObject(StreamingContext context)
		{
			return KeywordPropertyDescriptor.GetPropertyDescriptor(_propertyId);
		}
	}

	/// <exclude/>
	[Serializable()]
	class KnowledgeItemPropertyDescriptorSerializationHelper : IObjectReference
	{
		/// <summary>
		/// Stores only the knowledge item property id, which is resolved by GetRealObject.
		/// </summary>
		KnowledgeItemPropertyId _propertyId;
		public object GetRealObject(StreamingContext context)
		{
			return KnowledgeItemPropertyDescriptor.GetPropertyDescriptor(_propertyId);
		}
	}

	/// <exclude/>
	[Serializable()]
	class LibraryPropertyDescriptorSerializationHelper : IObjectReference
	{
		/// <summary>
		/// Stores only the library property id, which is resolved by GetRealObject.
		/// </summary>
		LibraryPropertyId _propertyId;
		public object GetRealObject(StreamingContext context)
		{
			return LibraryPropertyDescriptor.GetPropertyDescriptor(_propertyId);
		}
	}

	/// <exclude/>
	[Serializable()]
	class LocationPropertyDescriptorSerializationHelper : IObjectReference
	{
		/// <summary>
		/// Stores only the location property id, which is resolved by GetRealObject.
		/// </summary>
		LocationPropertyId _propertyId;
		public object GetRealObject(StreamingContext context)
		{
			return LocationPropertyDescriptor.GetPropertyDescriptor(_propertyId);
		}
	}

	/// <exclude/>
	[Serializable()]
	class PeriodicalPropertyDescriptorSerializationHelper : IObjectReference
	{
		/// <summary>
		/// Stores only the periodical property id, which is resolved by GetRealObject.
		/// </summary>
		PeriodicalPropertyId _propertyId;
		public object GetRealObject(StreamingContext context)
		{
			return PeriodicalPropertyDescriptor.GetPropertyDescriptor(_propertyId);
		}
	}

	/// <exclude/>
	[Serializable()]
	class PersonPropertyDescriptorSerializationHelper : IObjectReference
	{
		/// <summary>
		/// Stores only the person property id, which is resolved by GetRealObject.
		/// </summary>
		PersonPropertyId _propertyId;
		public object GetRealObject(StreamingContext context)
		{
			return PersonPropertyDescriptor.GetPropertyDescriptor(_propertyId);
		}
	}

	/// <exclude/>
	[Serializable()]
	class PublisherPropertyDescriptorSerializationHelper : IObjectReference
	{
		/// <summary>
		/// Stores only the publisher property id, which is resolved by GetRealObject.
		/// </summary>
		PublisherPropertyId _propertyId;
		public object GetRealObject(StreamingContext context)
		{
			return PublisherPropertyDescriptor.GetPropertyDescriptor(_propertyId);
		}
	}

	/// <exclude/>
	[Serializable()]
	class ReferencePropertyDescriptorSerializationHelper : IObjectReference
	{
		/// <summary>
		/// Stores only the reference property id, which is resolved by GetRealObject.
		/// </summary>
		ReferencePropertyId _propertyId;
		public object GetRealObject(StreamingContext context)
		{
			return ReferencePropertyDescriptor.GetPropertyDescriptor(_propertyId);
		}
	}

	/// <exclude/>
	[Serializable()]
	class SeriesTitlePropertyDescriptorSerializationHelper : IObjectReference
	{
		/// <summary>
		/// Stores only the series title property id, which is resolved by GetRealObject.
		/// </summary>
		SeriesTitlePropertyId _propertyId;
		public object GetRealObject(StreamingContext context)
		{
			return SeriesTitlePropertyDescriptor.GetPropertyDescriptor(_propertyId);
		}
	}

	/// <exclude/>
	[Serializable()]
	class TaskItemPropertyDescriptorSerializationHelper : IObjectReference
	{
		/// <summary>
		/// Stores only the task item property id, which is resolved by GetRealObject.
		/// </summary>
		TaskItemPropertyId _propertyId;
		public object GetRealObject(StreamingContext context)
		{
			return TaskItemPropertyDescriptor.GetPropertyDescriptor(_propertyId);
		}
	}

	#endregion

}
