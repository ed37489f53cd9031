/*
 * Describes each ImportGroup property as a shared descriptor that reads, writes, cleans, compares,
 * names and maps it to a table field. ImportGroupType, Notes, References and Source are handled in
 * this class. In most members, other ids numbered 100 or above get fixed defaults, and the rest
 * are cast to CitaviEntityPropertyId and delegated to the shared entity descriptor from
 * CitaviPropertyDescriptorServices. SetValue and WillUpdate accept only Notes and Source. Name and
 * id lookups return the static instances declared near the end, and descriptors are equal when
 * their property ids match.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading.Tasks;

namespace ZenlaNia.Citavi.Metadata
{
	/// <summary>
	/// Serialization goes through ISerializable.GetObjectData, which writes the component type name
	/// and property id under a helper type.
	/// </summary>
	[Serializable]
	public sealed class ImportGroupPropertyDescriptor : CitaviPropertyDescriptor<ImportGroup>, ICitaviPropertyDescriptorInternal, ICitaviPropertyDescriptor, ISerializable, IEquatable<ImportGroupPropertyDescriptor>
	{
		#region Private constructors
		/// <summary>
		/// Private, so descriptors are obtained from the static fields or the lookup methods rather
		/// than constructed by callers.
		/// </summary>
		private ImportGroupPropertyDescriptor(ImportGroupPropertyId propertyId)
		{
			PropertyId = propertyId;
		}
		#endregion

		#region Public properties

		public override bool CanSetValue
		{
			get
			{
				// Notes and Source are writable, matching SetValue, while ImportGroupType and
				// References are read-only. Every other id defers to the shared entity descriptor.
				switch (PropertyId)
				{
					case ImportGroupPropertyId.Notes:
					case ImportGroupPropertyId.Source:
						return true;

					case ImportGroupPropertyId.ImportGroupType:
					case ImportGroupPropertyId.References:
						return false;
				}

				return (CitaviPropertyDescriptorServices.GetPropertyDescriptor((CitaviEntityPropertyId)PropertyId)).CanSetValue;
			}
		}

		public override Type ComponentType => typeof(ImportGroup);

		internal override ITableFieldDescriptor<ImportGroup> CorrespondingTableFieldDescriptor
		{
			get
			{
				// Stored properties map to ImportGroupTableFieldDescriptor fields, while
				// EntityLinks, FullName, IsBound, Project and References return null, meaning no
				// table field. An id without a case reaches the exception, so a new
				// ImportGroupPropertyId needs a case here.
				switch (PropertyId)
				{
					case ImportGroupPropertyId.Id:
						return ImportGroupTableFieldDescriptor.ID;

					case ImportGroupPropertyId.CreatedBy:
						return ImportGroupTableFieldDescriptor.CreatedBy;

					case ImportGroupPropertyId.CreatedOn:
						return ImportGroupTableFieldDescriptor.CreatedOn;

					case ImportGroupPropertyId.EntityLinks:
						return null;

					case ImportGroupPropertyId.FullName:
						return null;

					case ImportGroupPropertyId.ImportGroupType:
						return ImportGroupTableFieldDescriptor.ImportGroupType;

					case ImportGroupPropertyId.IsBound:
						return null;

					case ImportGroupPropertyId.ModifiedBy:
						return ImportGroupTableFieldDescriptor.ModifiedBy;

					case ImportGroupPropertyId.ModifiedOn:
						return ImportGroupTableFieldDescriptor.ModifiedOn;

					case ImportGroupPropertyId.Project:
						return null;

					case ImportGroupPropertyId.Notes:
						return ImportGroupTableFieldDescriptor.Notes;

					case ImportGroupPropertyId.References:
						return null;

					case ImportGroupPropertyId.Source:
						return ImportGroupTableFieldDescriptor.Source;
				}

				throw new NotImplementedException("Which ImportGroupPropertyId has been forgotten here?");
			}
		}

		/// <summary>
		/// Exposes the typed field descriptor through the non-generic internal interface.
		/// </summary>
		ITableFieldDescriptor ICitaviPropertyDescriptorInternal.CorrespondingTableFieldDescriptor => CorrespondingTableFieldDescriptor;

		public override Type DataType
		{
			get
			{
				// Notes and Source have no case here, so their type comes from the checks below.
				switch (PropertyId)
				{
					case ImportGroupPropertyId.ImportGroupType:
						return typeof(ImportGroupType);

					case ImportGroupPropertyId.References:
						return typeof(ImportGroupReferenceCollection);
				}

				// Unhandled ids from 100 upward are typed as string. Lower ids are cast on the
				// assumption that they share numeric values with CitaviEntityPropertyId.
				if ((int)PropertyId >= 100)
					return typeof(string);

				return (CitaviPropertyDescriptorServices.GetPropertyDescriptor((CitaviEntityPropertyId)PropertyId)).DataType;
			}
		}

		/// <summary>
		/// No import group property is reported as part of a key.
		/// </summary>
		public bool IsPartOfKey => false;

		public ImportGroupPropertyId PropertyId { get; private set; }

		public override Enum PropertyEnum => PropertyId;
		#endregion

		#region Public methods

		/// <summary>
		/// Normalizes text for a property. Notes goes through StringUtility.Clean with its default
		/// rules and Source through the IllegalCharactersOriginalSource set. Any other property's
		/// value is returned unchanged.
		/// </summary>
		public string Clean(string value)
		{
			switch (PropertyId)
			{
				case ImportGroupPropertyId.Notes:
					return StringUtility.Clean(value);

				case ImportGroupPropertyId.Source:
					return StringUtility.Clean(value, StringUtility.IllegalCharactersOriginalSource);

				default:
					return value;
			}
		}

		public override int Compare(ImportGroup x, ImportGroup y)
		{
			// Nulls are ordered first: a null x gives -1 against a non-null y, a null y gives 1,
			// and two nulls give 0.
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
				case ImportGroupPropertyId.ImportGroupType:
					return x.ImportGroupType.CompareTo(y.ImportGroupType);

				case ImportGroupPropertyId.Notes:
				case ImportGroupPropertyId.Source:
					// Notes and Source are compared by StringUtility.GetCompareValue of their
					// string forms under the current culture, so the sort order can change with
					// CurrentCulture.
					return StringComparer.CurrentCulture.Compare(StringUtility.GetCompareValue(GetValue(x).ToString()), StringUtility.GetCompareValue(GetValue(y).ToString()));

				case ImportGroupPropertyId.References:
					// References are ordered by the collection's own CompareTo.
					return x.References.CompareTo(y.References);
			}

			// Only ids below 100 are delegated. Unhandled ids from 100 upward compare as equal.
			if ((int)PropertyId < 100)
				return (CitaviPropertyDescriptorServices.GetPropertyDescriptor((CitaviEntityPropertyId)PropertyId)).Compare(x, y);

			return 0;
		}

		public override bool Equals(object obj)
		{
			return Equals(obj as ImportGroupPropertyDescriptor);
		}

		/// <summary>
		/// Equality depends only on PropertyId, and GetHashCode hashes the same id so the two stay
		/// consistent.
		/// </summary>
		public bool Equals(ImportGroupPropertyDescriptor other)
		{
			if ((object)other == null)
				return false;

			return PropertyId == other.PropertyId;
		}

		/// <summary>
		/// Lists the properties whose stored values differ, reading _valueData directly;
		/// ImportGroupType, Notes and Source are examined in that order. The text fields use an
		/// ordinal comparison, so a change of letter case counts as a difference, and so does a
		/// null text against an empty one.
		/// </summary>
		internal static List<ImportGroupPropertyDescriptor> GetDifferences(ImportGroup x, ImportGroup y)
		{
			if (x == null)
				throw new ArgumentNullException(nameof(x));

			if (y == null)
				throw new ArgumentNullException(nameof(y));

			var result = new List<ImportGroupPropertyDescriptor>();

			if (x._valueData.ImportGroupType != y._valueData.ImportGroupType)
				result.Add(ImportGroupType);

			if (string.CompareOrdinal(x._valueData.Notes, y._valueData.Notes) != 0)
				result.Add(Notes);

			if (string.CompareOrdinal(x._valueData.Source, y._valueData.Source) != 0)
				result.Add(Source);

			return result;
		}

		public override int GetHashCode()
		{
			return PropertyId.GetHashCode();
		}

		public override string GetNameLocalized(bool shortVersion = false, CultureInfo culture = null)
		{
			// Ids from 100 upward take a resource name keyed by the type name and enum member
			// name, ignoring shortVersion. Lower ids use the shared entity descriptor's name.
			if ((int)PropertyId >= 100)
				return ZenlaNia.Resources.ResourceHelper.GetPropertyName(typeof(ImportGroup).Name, PropertyId.ToString(), culture);

			return (CitaviPropertyDescriptorServices.GetPropertyDescriptor((CitaviEntityPropertyId)PropertyId)).GetNameLocalized(shortVersion, culture);
		}

		public string GetNameLocalized(bool shortVersion = false)
		{
			return GetNameLocalized(shortVersion, null);
		}

		/// <summary>
		/// Resolves through the enum member's name and TryGetPropertyDescriptor, throwing
		/// KeyNotFoundException when no case matches.
		/// </summary>
		public static ImportGroupPropertyDescriptor GetPropertyDescriptor(ImportGroupPropertyId propertyId)
		{
			var result = TryGetPropertyDescriptor(propertyId.ToString());

			if (result == null)
				throw new KeyNotFoundException(string.Format("PropertyDescriptor {0} does not exist.", propertyId));

			return result;
		}

		public static ImportGroupPropertyDescriptor GetPropertyDescriptor(string propertyId)
		{
			// Text that StringUtility.TryParseEnum rejects throws KeyNotFoundException rather than
			// returning null.
			if (StringUtility.TryParseEnum(propertyId, out ImportGroupPropertyId importGroupPropertyId, false))
				return GetPropertyDescriptor(importGroupPropertyId);

			throw new KeyNotFoundException($"PropertyDescriptor {propertyId} does not exist.");
		}

		public static IEnumerable<ImportGroupPropertyDescriptor> GetPropertyDescriptors(IEnumerable<string> propertyNames)
		{
			// Null or empty input yields nothing. If any name is "Reset", the list is replaced by
			// every descriptor reporting CanSetValue true. That set includes Notes and Source,
			// plus any shared ids whose descriptors report themselves writable.
			if (!(propertyNames?.Any() ?? false))
				return Enumerable.Empty<ImportGroupPropertyDescriptor>();

			if (propertyNames.Contains("Reset"))
				return GetPropertyDescriptors().Where(propertyDescriptor => propertyDescriptor.CanSetValue);

			// Select is evaluated lazily, so an unknown name throws only when the sequence is
			// enumerated.
			return propertyNames.Select(propertyName => GetPropertyDescriptor(propertyName));
		}

		/// <summary>
		/// Yields all thirteen static descriptors in alphabetical order of their names.
		/// </summary>
		public static IEnumerable<ImportGroupPropertyDescriptor> GetPropertyDescriptors()
		{
			yield return CreatedBy;
			yield return CreatedOn;
			yield return EntityLinks;
			yield return FullName;
			yield return Id;
			yield return ImportGroupType;
			yield return IsBound;
			yield return ModifiedBy;
			yield return ModifiedOn;
			yield return Notes;
			yield return Project;
			yield return References;
			yield return Source;
		}

		/// <summary>
		/// Returns the ids stored in the backing _references field. Only References has sub-items;
		/// any other property throws NotImplementedException.
		/// </summary>
		internal IEnumerable<Guid> GetSubitemIds(ImportGroup importGroup)
		{
			if (PropertyId == ImportGroupPropertyId.References)
			{
				// ProjectType is read and discarded first, so a group whose Project is null throws
				// NullReferenceException before the ids are read.
				_ = importGroup.Project.ProjectType;
				return importGroup._references.GetIds();
			}

			throw new NotImplementedException();
		}

		public override object GetValue(ImportGroup item)
		{
			switch (PropertyId)
			{
				case ImportGroupPropertyId.ImportGroupType:
					return item.ImportGroupType;

				case ImportGroupPropertyId.Notes:
					return item.Notes;

				case ImportGroupPropertyId.References:
					// The same read of Project.ProjectType happens before References is returned.
					_ = item.Project.ProjectType;
					return item.References;

				case ImportGroupPropertyId.Source:
					return item.Source;
			}

			// Unhandled ids from 100 upward have no value and give null.
			if ((int)PropertyId >= 100)
				return null;

			return (CitaviPropertyDescriptorServices.GetPropertyDescriptor((CitaviEntityPropertyId)PropertyId)).GetValue(item);
		}

		object ICitaviPropertyDescriptor.GetValue(object item)
		{
			// A null or non-ImportGroup item gives null instead of throwing.
			if (!(item is ImportGroup importGroup))
				return null;

			return GetValue(importGroup);
		}

		public override void SetValue(ImportGroup item, object value)
		{
			// Stores the value's ToString() text, so null stays null and a non-string such as the
			// integer 42 becomes "42". This method does not call Clean itself.
			switch (PropertyId)
			{
				case ImportGroupPropertyId.Notes:
					item.Notes = value?.ToString();
					return;

				case ImportGroupPropertyId.Source:
					item.Source = value?.ToString();
					return;
			}

			// Every id other than Notes and Source ends here.
			throw new NotImplementedException($"{nameof(PropertyId)}.{PropertyId} is not implemented in {GetType().Name}.{nameof(SetValue)}.");
		}

		void ICitaviPropertyDescriptor.SetValue(object item, object value)
		{
			// A direct cast is used here, so an item that is not an ImportGroup throws
			// InvalidCastException.
			SetValue((ImportGroup)item, value);
		}

		public static ImportGroupPropertyDescriptor TryGetPropertyDescriptor(string propertyName)
		{
			// Matches exact, case-sensitive field names and returns null for unknown names.
			switch (propertyName)
			{
				case nameof(CreatedBy): return CreatedBy;
				case nameof(CreatedOn): return CreatedOn;
				case nameof(EntityLinks): return EntityLinks;
				case nameof(FullName): return FullName;
				case nameof(Id): return Id;
				case nameof(ImportGroupType): return ImportGroupType;
				case nameof(IsBound): return IsBound;
				case nameof(ModifiedBy): return ModifiedBy;
				case nameof(ModifiedOn): return ModifiedOn;
				case nameof(Notes): return Notes;
				case nameof(Project): return Project;

				case nameof(References):
				// "ReferencesIds" is accepted as an extra name for References.
				case "ReferencesIds":
					return References;

				case nameof(Source): return Source;
			}

			return null;
		}

		/// <summary>
		/// Follows CanSetValue, so only writable properties report true.
		/// </summary>
		bool ICitaviPropertyDescriptorInternal.SetModifiedOnReset => CanSetValue;

		/// <summary>
		/// Predicts whether SetValue would change the text by comparing value?.ToString() with the
		/// current Notes or Source through NullEqualsEmptyOrdinalStringEqualityComparer. For
		/// example, passing 42 when Notes is "42" gives false. Other ids throw
		/// NotImplementedException.
		/// </summary>
		internal bool WillUpdate(ImportGroup item, object value)
		{
			switch (PropertyId)
			{
				case ImportGroupPropertyId.Notes:
					return !Comparers.NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value?.ToString(), item.Notes);

				case ImportGroupPropertyId.Source:
					return !Comparers.NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value?.ToString(), item.Source);
			}

			throw new NotImplementedException($"{nameof(PropertyId)}.{PropertyId} is not implemented in {GetType().Name}.{nameof(SetValue)}.");
		}

		/// <summary>
		/// Arguments that are not ImportGroup become null and sort as nulls.
		/// </summary>
		int ICitaviPropertyDescriptor.Compare(object x, object y) => Compare(x as ImportGroup, y as ImportGroup);

		string ICitaviPropertyDescriptor.GetNameLocalized(object item, bool shortVersion)
		{
			var importGroup = item as ImportGroup;

			// A null item falls back to the name that does not depend on an item.
			if (item == null)
				return GetNameLocalized(shortVersion);

			return GetNameLocalized(importGroup, shortVersion);
		}

		async Task<string> ICitaviPropertyDescriptor.GetValueAsStringAsync(object item)
		{
			if (!(item is ImportGroup importGroup))
				return string.Empty;

			// CreatedBy and ModifiedBy are resolved asynchronously and reported by the FullName of
			// the returned object. Other properties use GetValueAsString, and a non-ImportGroup
			// item gives an empty string.
			if (PropertyId == ImportGroupPropertyId.CreatedBy)
				return (await importGroup.GetCreatedAsync()).FullName;

			if (PropertyId == ImportGroupPropertyId.ModifiedBy)
				return (await importGroup.GetModifiedAsync()).FullName;

			return GetValueAsString(importGroup);
		}
		#endregion

		#region Public fields
		/// <summary>
		/// One shared instance per handled ImportGroupPropertyId, returned by every lookup method.
		/// </summary>
		public static readonly ImportGroupPropertyDescriptor Id = new ImportGroupPropertyDescriptor(ImportGroupPropertyId.Id);
		public static readonly ImportGroupPropertyDescriptor CreatedBy = new ImportGroupPropertyDescriptor(ImportGroupPropertyId.CreatedBy);
		public static readonly ImportGroupPropertyDescriptor CreatedOn = new ImportGroupPropertyDescriptor(ImportGroupPropertyId.CreatedOn);
		public static readonly ImportGroupPropertyDescriptor EntityLinks = new ImportGroupPropertyDescriptor(ImportGroupPropertyId.EntityLinks);
		public static readonly ImportGroupPropertyDescriptor FullName = new ImportGroupPropertyDescriptor(ImportGroupPropertyId.FullName);
		public static readonly ImportGroupPropertyDescriptor ImportGroupType = new ImportGroupPropertyDescriptor(ImportGroupPropertyId.ImportGroupType);
		public static readonly ImportGroupPropertyDescriptor IsBound = new ImportGroupPropertyDescriptor(ImportGroupPropertyId.IsBound);
		public static readonly ImportGroupPropertyDescriptor ModifiedBy = new ImportGroupPropertyDescriptor(ImportGroupPropertyId.ModifiedBy);
		public static readonly ImportGroupPropertyDescriptor ModifiedOn = new ImportGroupPropertyDescriptor(ImportGroupPropertyId.ModifiedOn);
		public static readonly ImportGroupPropertyDescriptor Project = new ImportGroupPropertyDescriptor(ImportGroupPropertyId.Project);
		public static readonly ImportGroupPropertyDescriptor Notes = new ImportGroupPropertyDescriptor(ImportGroupPropertyId.Notes);
		public static readonly ImportGroupPropertyDescriptor References = new ImportGroupPropertyDescriptor(ImportGroupPropertyId.References);
		public static readonly ImportGroupPropertyDescriptor Source = new ImportGroupPropertyDescriptor(ImportGroupPropertyId.Source);
		#endregion

		#region Public implemented ISerializable
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Redirects the serialized type to ImportGroupPropertyDescriptorSerializationHelper
			// and writes only the component type name and property id. Deserialization therefore
			// goes through that helper.
			info.SetType(typeof(ImportGroupPropertyDescriptorSerializationHelper));
			info.AddValue("_componentType", ComponentType.Name);
			info.AddValue("_propertyId", PropertyId);
		}
		#endregion
	}
}
