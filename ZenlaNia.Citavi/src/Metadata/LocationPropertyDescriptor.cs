/*
 * Describes each property of a Location as one shared descriptor object keyed by a
 * LocationPropertyId. For each property it gives the getter and setter, the data type, the table
 * column, the GUI position and a sort comparison. Any id not handled here is cast to
 * CitaviEntityPropertyId and handed to the entity-level descriptor from
 * CitaviPropertyDescriptorServices. Name lookups all end in TryGetPropertyDescriptor, and the enum
 * overload reaches it through the enum's text. GetDifferences compares two locations field by
 * field on their backing data, and WillUpdate repeats SetValue's value resolution to report
 * whether a write would change anything.
 */
using System;
using ZenlaNia.Citavi.Comparers;
using System.Collections.Generic;
using System.Data;
using System.Dynamic;
using System.Globalization;
using System.Linq;
using System.Runtime.Remoting.Messaging;
using System.Security.Principal;
using System.Threading.Tasks;

namespace ZenlaNia.Citavi.Metadata
{
	/// <summary>
	/// Equality and hashing use only PropertyId, so any two descriptors with the same id count as
	/// equal. Serialization writes a helper type in place of this class.
	/// </summary>
	[Serializable]
	public sealed class LocationPropertyDescriptor : CitaviPropertyDescriptor<Location>, ICitaviPropertyDescriptorInternal, ICitaviPropertyDescriptor, System.Runtime.Serialization.ISerializable, IEquatable<LocationPropertyDescriptor>
	{
		/// <summary>
		/// The constructor is private, so these static fields are the only instances this class
		/// creates; the lookup methods below hand them out.
		/// </summary>
		public static readonly LocationPropertyDescriptor Id = new LocationPropertyDescriptor(LocationPropertyId.Id);
		public static readonly LocationPropertyDescriptor CreatedBy = new LocationPropertyDescriptor(LocationPropertyId.CreatedBy);
		public static readonly LocationPropertyDescriptor CreatedOn = new LocationPropertyDescriptor(LocationPropertyId.CreatedOn);
		public static readonly LocationPropertyDescriptor EntityLinks = new LocationPropertyDescriptor(LocationPropertyId.EntityLinks);
		public static readonly LocationPropertyDescriptor FullName = new LocationPropertyDescriptor(LocationPropertyId.FullName);
		public static readonly LocationPropertyDescriptor FullText = new LocationPropertyDescriptor(LocationPropertyId.FullText);
		public static readonly LocationPropertyDescriptor IsBound = new LocationPropertyDescriptor(LocationPropertyId.IsBound);
		public static readonly LocationPropertyDescriptor ModifiedBy = new LocationPropertyDescriptor(LocationPropertyId.ModifiedBy);
		public static readonly LocationPropertyDescriptor ModifiedOn = new LocationPropertyDescriptor(LocationPropertyId.ModifiedOn);
		public static readonly LocationPropertyDescriptor Project = new LocationPropertyDescriptor(LocationPropertyId.Project);
		public static readonly LocationPropertyDescriptor Address = new LocationPropertyDescriptor(LocationPropertyId.Address);
		public static readonly LocationPropertyDescriptor Annotations = new LocationPropertyDescriptor(LocationPropertyId.Annotations);
		public static readonly LocationPropertyDescriptor CallNumber = new LocationPropertyDescriptor(LocationPropertyId.CallNumber);
		public static readonly LocationPropertyDescriptor Index = new LocationPropertyDescriptor(LocationPropertyId.Index);
		public static readonly LocationPropertyDescriptor IsDummy = new LocationPropertyDescriptor(LocationPropertyId.IsDummy);
		public static readonly LocationPropertyDescriptor Library = new LocationPropertyDescriptor(LocationPropertyId.Library);
		public static readonly LocationPropertyDescriptor LocationType = new LocationPropertyDescriptor(LocationPropertyId.LocationType);
		public static readonly LocationPropertyDescriptor MirrorsReferenceOnlineAddress = new LocationPropertyDescriptor(LocationPropertyId.MirrorsReferenceOnlineAddress);
		public static readonly LocationPropertyDescriptor Notes = new LocationPropertyDescriptor(LocationPropertyId.Notes);
		public static readonly LocationPropertyDescriptor PreviewBehaviour = new LocationPropertyDescriptor(LocationPropertyId.PreviewBehaviour);
		public static readonly LocationPropertyDescriptor Reference = new LocationPropertyDescriptor(LocationPropertyId.Reference);

		/// <summary>
		/// Used only by Compare for CallNumber, so call numbers are compared segment by segment as
		/// text and numbers instead of as plain strings; one static instance is configured once and
		/// shared.
		/// </summary>
		private static NumberStringComparer _callNumberComparer = new NumberStringComparer
		{
			CompareMode = NumberStringCompareMode.ByTextAndNumbersSegmentwise,
			UseAbsoluteNumbersOnly = true,
		};

		private LocationPropertyDescriptor(LocationPropertyId propertyId)
		{
			PropertyId = propertyId;
		}

		/// <summary>
		/// Exactly the five ids that return true are the ones SetValue handles; SetValue throws for
		/// every other id. GetPropertyDescriptors("Reset") and SetModifiedOnReset both rely on this
		/// answer.
		/// </summary>
		public override bool CanSetValue
		{
			get
			{
				switch (PropertyId)
				{
					case LocationPropertyId.Address:
					case LocationPropertyId.CallNumber:
					case LocationPropertyId.Library:
					case LocationPropertyId.Notes:
					case LocationPropertyId.PreviewBehaviour:
						return true;

					case LocationPropertyId.Annotations:
					case LocationPropertyId.Index:
					case LocationPropertyId.IsDummy:
					case LocationPropertyId.LocationType:
					case LocationPropertyId.MirrorsReferenceOnlineAddress:
					case LocationPropertyId.Reference:
					case LocationPropertyId.FullText:
						return false;

					default:
						// This cast gives the right shared descriptor only if the common ids have
						// the same numeric values in LocationPropertyId and
						// CitaviEntityPropertyId.
						return CitaviPropertyDescriptorServices.GetPropertyDescriptor((CitaviEntityPropertyId)PropertyId).CanSetValue;
				}
			}
		}

		public override Type ComponentType => typeof(Location);

		/// <summary>
		/// Returns null for computed and navigation properties that have no column of their own.
		/// The default branch throws, so any new LocationPropertyId member must get a case here.
		/// </summary>
		internal override ITableFieldDescriptor<Location> CorrespondingTableFieldDescriptor
		{
			get
			{
				switch (PropertyId)
				{
					case LocationPropertyId.Id:
						return LocationTableFieldDescriptor.ID;

					case LocationPropertyId.CreatedBy:
						return LocationTableFieldDescriptor.CreatedBy;

					case LocationPropertyId.CreatedOn:
						return LocationTableFieldDescriptor.CreatedOn;

					case LocationPropertyId.EntityLinks:
						return null;

					case LocationPropertyId.FullName:
					case LocationPropertyId.FullText:
						return null;
					case LocationPropertyId.IsBound:
						return null;

					case LocationPropertyId.ModifiedBy:
						return LocationTableFieldDescriptor.ModifiedBy;

					case LocationPropertyId.ModifiedOn:
						return LocationTableFieldDescriptor.ModifiedOn;

					case LocationPropertyId.Project:
						return null;

					case LocationPropertyId.Address:
						return LocationTableFieldDescriptor.Address;

					case LocationPropertyId.Annotations:
						return null;

					case LocationPropertyId.CallNumber:
						return LocationTableFieldDescriptor.CallNumber;

					case LocationPropertyId.Index:
						return null;

					case LocationPropertyId.IsDummy:
						return null;

					case LocationPropertyId.Library:
						// Library and Reference map to their foreign-key columns.
						// MirrorsReferenceOnlineAddress maps to the column that stores a reference
						// property id.
						return LocationTableFieldDescriptor.LibraryID;

					case LocationPropertyId.LocationType:
						return LocationTableFieldDescriptor.LocationType;

					case LocationPropertyId.MirrorsReferenceOnlineAddress:
						return LocationTableFieldDescriptor.MirrorsReferencePropertyId;

					case LocationPropertyId.Notes:
						return LocationTableFieldDescriptor.Notes;

					case LocationPropertyId.PreviewBehaviour:
						return LocationTableFieldDescriptor.PreviewBehaviour;

					case LocationPropertyId.Reference:
						return LocationTableFieldDescriptor.ReferenceID;

					default:
						throw new NotImplementedException("Which LocationPropertyId has been forgotten here?");
				}
			}
		}

		public override Type DataType
		{
			get
			{
				switch (PropertyId)
				{
					case LocationPropertyId.Address:
						return typeof(LinkedResource);

					case LocationPropertyId.Annotations:
						return typeof(LocationAnnotationCollection);

					case LocationPropertyId.FullText: return typeof(string);
					case LocationPropertyId.Index: return typeof(int);
					case LocationPropertyId.IsDummy: return typeof(bool);
					case LocationPropertyId.MirrorsReferenceOnlineAddress: return typeof(ReferencePropertyDescriptor);

					case LocationPropertyId.Library:
						return typeof(Library);

					case LocationPropertyId.LocationType:
						return typeof(LocationType);

					case LocationPropertyId.PreviewBehaviour:
						return typeof(PreviewBehaviour);

					case LocationPropertyId.Reference:
						return typeof(Reference);

					default:
						// Any unlisted id numbered 100 or higher reports string without asking the
						// entity-level descriptor. Lower ids defer to it.
						if ((int)PropertyId >= 100)
						{
							return typeof(string);
						}
						return CitaviPropertyDescriptorServices.GetPropertyDescriptor((CitaviEntityPropertyId)PropertyId).DataType;
				}
			}
		}

		/// <summary>
		/// Listed properties get fixed positions from 1 to 70, and all other properties keep the
		/// base position.
		/// </summary>
		public override int GuiPosition
		{
			get
			{
				switch (PropertyId)
				{
					case LocationPropertyId.FullName:
						return 1;
					case LocationPropertyId.LocationType:
						return 10;

					case LocationPropertyId.Address:
						return 20;

					case LocationPropertyId.Library:
						return 40;

					case LocationPropertyId.CallNumber:
						return 50;

					case LocationPropertyId.Notes:
						return 60;

					case LocationPropertyId.MirrorsReferenceOnlineAddress:
						return 70;

					default:
						return base.GuiPosition;
				}
			}
		}
		/// <summary>
		/// Library is the only property reported as holding another Citavi entity.
		/// </summary>
		public bool IsCitaviEntity
		{
			get
			{
				switch (PropertyId)
				{
					case LocationPropertyId.Library:
						return true;

					default:
						return false;
				}
			}
		}

		public bool IsPartOfKey => false;
		public LocationPropertyId PropertyId { get; private set; }

		public override Enum PropertyEnum => (Enum)PropertyId;

		/// <summary>
		/// Normalizes input text per property. Only Address, CallNumber and Notes are changed;
		/// every other id returns the value as given.
		/// </summary>
		public string Clean(string value)
		{
			switch (PropertyId)
			{
				case LocationPropertyId.Address:
					value = value.Clean(IllegalCharacters.CommaList | IllegalCharacters.ExtendedWhitespace);
					// Strips a surrounding pair of quotes, for example "\"a b.pdf\"" becomes a
					// b.pdf. Trim removes all leading and trailing spaces and quotes, not just one
					// pair. A value of exactly two quote characters is left as it is.
					if (value.Length > 2 && value[0] == '"' && value[value.Length - 1] == '"')
					{
						value = value.Trim(' ', '"');
					}
					return value;
				case LocationPropertyId.CallNumber: return value.Clean(IllegalCharacters.CommaList | IllegalCharacters.ExtendedWhitespace);
				case LocationPropertyId.Notes: return value.Clean();
				default: return value;
			}
		}

		/// <summary>
		/// A null location sorts before a non-null one: Compare(null, loc) is -1 and Compare(null,
		/// null) is 0.
		/// </summary>
		public override int Compare(Location x, Location y)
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
				case LocationPropertyId.Address:
					// When two addresses are equal, the owning reference breaks the tie.
					var result = x.Address.CompareTo(y.Address);
					if (result == 0)
					{
						result = x.Reference.CompareTo(y.Reference);
					}
					return result;

				case LocationPropertyId.Notes:
					// Notes are compared as culture-sensitive strings after GetCompareValue, while
					// call numbers use the segment-wise comparer.
					return StringComparer.CurrentCulture.Compare(GetValue(x).ToString().GetCompareValue(), GetValue(y).ToString().GetCompareValue());

				case LocationPropertyId.CallNumber:
					return _callNumberComparer.Compare(GetValue(x).ToString().GetCompareValue(), GetValue(y).ToString().GetCompareValue());

				case LocationPropertyId.Annotations:
				case LocationPropertyId.FullText:
					// Annotations and FullText have no order, so every pair counts as equal.
					return 0;
				case LocationPropertyId.Index:
					return x.Index.CompareTo(y.Index);
				case LocationPropertyId.LocationType:
					return x.LocationType.CompareTo(y.LocationType);
				case LocationPropertyId.IsDummy:
					return x.IsDummy.CompareTo(y.IsDummy);
				case LocationPropertyId.Library:
					// This null order is the opposite of the one used for locations: a location
					// without a library sorts after one that has a library (x null, y set gives
					// 1).
					if (x.Library == null)
					{
						if (y.Library == null)
						{
							return 0;
						}
						return 1;
					}
					if (y.Library == null)
					{
						return -1;
					}
					return x.Library.CompareTo(y.Library);

				case LocationPropertyId.MirrorsReferenceOnlineAddress:
					// Compares the referenced property ids, not the descriptor objects.
					return x.MirrorsReferenceOnlineAddress.PropertyId.CompareTo(y.MirrorsReferenceOnlineAddress.PropertyId);
				case LocationPropertyId.PreviewBehaviour:
					return x.PreviewBehaviour.CompareTo(y.PreviewBehaviour);
				case LocationPropertyId.Reference:
					return x.Reference.CompareTo(y.Reference);
			}
			// Any id with no case above, such as Id or CreatedOn, is compared by the entity-level
			// descriptor.
			return CitaviPropertyDescriptorServices.GetPropertyDescriptor((CitaviEntityPropertyId)PropertyId).Compare(x, y);
		}

		public override bool Equals(object obj) => Equals(obj as LocationPropertyDescriptor);

		public bool Equals(LocationPropertyDescriptor other)
		{
			if (other == null)
			{
				return false;
			}
			return PropertyId == other.PropertyId;
		}

		/// <summary>
		/// Uses default options: a null options argument is replaced by a new
		/// CheckLocationDifferenceOptions.
		/// </summary>
		public static List<LocationPropertyDescriptor> GetDifferences(Location x, Location y) => GetDifferences(x, y, null);

		/// <summary>
		/// Returns the descriptors of the properties whose values differ; an empty list means no
		/// difference was found. It reads backing fields and _valueData directly for most checks.
		/// Both locations must be non-null, otherwise it throws ArgumentNullException.
		/// </summary>
		internal static List<LocationPropertyDescriptor> GetDifferences(Location x, Location y, CheckLocationDifferenceOptions options)
		{
			if (x == null)
			{
				throw new ArgumentNullException(nameof(x));
			}
			if (y == null)
			{
				throw new ArgumentNullException(nameof(y));
			}
			if (options == null)
			{
				options = new CheckLocationDifferenceOptions();
			}

			var differences = new List<LocationPropertyDescriptor>();

			// In Normal mode, null and empty addresses count as the same. A difference is recorded
			// only when one side is empty or both are non-empty and unequal. Smart mode defers to
			// IsEqualSmart. A mode with no case here skips the address check entirely.
			switch (options.LinkedResourceComparisonMode)
			{
				case LinkedResourceComparisonMode.Normal:
					if (!LinkedResource.IsNullOrEmpty(x._address) || !LinkedResource.IsNullOrEmpty(y._address))
					{
						if (LinkedResource.IsNullOrEmpty(x._address) || LinkedResource.IsNullOrEmpty(y._address) || !x._address.Equals(y._address))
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

			// One backing collection being null while the other is set counts as a difference at
			// once. Otherwise the contents are compared through the public Annotations property.
			if ((x._annotations == null && y._annotations != null) || (x._annotations != null && y._annotations == null) || !CollectionUtility.ContentEquals(x.Annotations, y.Annotations, false))
			{
				differences.Add(Annotations);
			}

			// CompareOrdinal treats null and empty as different here, unlike WillUpdate, which
			// treats them as equal.
			if (String.CompareOrdinal(x._valueData.CallNumber, y._valueData.CallNumber) != 0)
			{
				differences.Add(CallNumber);
			}
			if (options.CheckLibrary)
			{
				// Turns off the library's own location check, so comparing two libraries here does
				// not in turn compare their locations.
				var libraryOptions = new CheckLibraryDifferenceOptions() { CheckLocations = false };
				// The same instance on both sides skips the deep comparison. Two distinct
				// libraries count as different only if LibraryPropertyDescriptor reports at least
				// one difference between them.
				if ((x._library == null && y._library != null) || (x._library != null && y._library == null) || (x._library != y._library && LibraryPropertyDescriptor.GetDifferences(x._library, y._library, libraryOptions).Any()))
				{
					differences.Add(Library);
				}
			}
			if (x._valueData.LocationType != y._valueData.LocationType)
			{
				differences.Add(LocationType);
			}
			if (x._valueData.MirrorsReferencePropertyId != y._valueData.MirrorsReferencePropertyId)
			{
				differences.Add(MirrorsReferenceOnlineAddress);
			}
			if (String.CompareOrdinal(x._valueData.Notes, y._valueData.Notes) != 0)
			{
				differences.Add(Notes);
			}
			if (x._valueData.PreviewBehaviour != y._valueData.PreviewBehaviour)
			{
				differences.Add(PreviewBehaviour);
			}
			return differences;
		}

		/// <summary>
		/// Hashes only PropertyId, which keeps it consistent with Equals.
		/// </summary>
		public override int GetHashCode()
		{
			return PropertyId.GetHashCode();
		}

		/// <summary>
		/// Looks the name up in resources by the entity name "Location" and the enum text of
		/// PropertyId.
		/// </summary>
		public override string GetNameLocalized(bool shortVersion = false, CultureInfo culture = null)
		{
			return Resources.ResourceHelper.GetPropertyName(nameof(Location), PropertyId.ToString(), culture);
		}

		public string GetNameLocalized(bool shortVersion = false) => GetNameLocalized(shortVersion, null);

		/// <summary>
		/// Goes through the name, so it works only while each enum name matches a case label in
		/// TryGetPropertyDescriptor. If none matches, it throws KeyNotFoundException.
		/// </summary>
		public static LocationPropertyDescriptor GetPropertyDescriptor(LocationPropertyId propertyId)
		{
			var descriptor = TryGetPropertyDescriptor(propertyId.ToString());
			if (descriptor == null)
			{
				throw new KeyNotFoundException($"PropertyDescriptor {propertyId} does not exist.");
			}
			return descriptor;
		}

		/// <summary>
		/// Text that does not parse as a LocationPropertyId throws KeyNotFoundException; text that
		/// parses is resolved like the enum overload.
		/// </summary>
		public static LocationPropertyDescriptor GetPropertyDescriptor(string propertyId)
		{
			if (propertyId.TryParseEnum(out LocationPropertyId result, false))
			{
				return GetPropertyDescriptor(result);
			}
			throw new KeyNotFoundException("PropertyDescriptor " + propertyId + " does not exist.");
		}

		/// <summary>
		/// A null or empty list gives no descriptors. If "Reset" appears anywhere in the list,
		/// every settable descriptor is returned and the other names are ignored. Otherwise names
		/// are resolved lazily, so an unknown name throws only when the result is enumerated.
		/// </summary>
		public static IEnumerable<LocationPropertyDescriptor> GetPropertyDescriptors(IEnumerable<string> propertyNames)
		{
			if (propertyNames == null || !propertyNames.Any())
			{
				return Enumerable.Empty<LocationPropertyDescriptor>();
			}

			if (propertyNames.Contains("Reset"))
			{
				return GetPropertyDescriptors().Where(propertyDescriptor => propertyDescriptor.CanSetValue);
			}

			return propertyNames.Select(propertyName => GetPropertyDescriptor(propertyName));
		}

		/// <summary>
		/// Yields all 21 static descriptors in alphabetical order of their names.
		/// </summary>
		public static IEnumerable<LocationPropertyDescriptor> GetPropertyDescriptors()
		{
			yield return Address;
			yield return Annotations;
			yield return CallNumber;
			yield return CreatedBy;
			yield return CreatedOn;
			yield return EntityLinks;
			yield return FullName;
			yield return FullText;
			yield return Id;
			yield return Index;
			yield return IsBound;
			yield return IsDummy;
			yield return Library;
			yield return LocationType;
			yield return MirrorsReferenceOnlineAddress;
			yield return ModifiedBy;
			yield return ModifiedOn;
			yield return Notes;
			yield return PreviewBehaviour;
			yield return Project;
			yield return Reference;
		}

		public override object GetValue(Location item)
		{
			switch (PropertyId)
			{
				case LocationPropertyId.Address:
					return item.Address;

				case LocationPropertyId.Annotations:
					return item.Annotations;

				case LocationPropertyId.CallNumber:
					return item.CallNumber;

				case LocationPropertyId.FullText:
					// FullText has no stored value, so it always reads as null.
					return null;

				case LocationPropertyId.Index:
					return item.Index;

				case LocationPropertyId.IsDummy:
					return item.IsDummy;

				case LocationPropertyId.Library:
					// workaround: access project in order to get EntityModelDummy resolved.
					var dummy = item.Project.ProjectType;
					return item.Library;

				case LocationPropertyId.LocationType:
					return item.LocationType;

				case LocationPropertyId.MirrorsReferenceOnlineAddress:
					return item.MirrorsReferenceOnlineAddress;

				case LocationPropertyId.Notes:
					return item.Notes;

				case LocationPropertyId.PreviewBehaviour:
					return item.PreviewBehaviour;

				case LocationPropertyId.Reference:
					return item.Reference;

				default:
					// Shared properties such as Id, CreatedOn or Project are read through the
					// entity-level descriptor.
					return CitaviPropertyDescriptorServices.GetPropertyDescriptor((CitaviEntityPropertyId)PropertyId).GetValue(item);
			}
		}

		public override void SetValue(Location item, object value)
		{
			switch (PropertyId)
			{
				case LocationPropertyId.Address:
					// Accepts a LinkedResource as it is. Any other value goes through its string
					// form and the explicit string-to-LinkedResource conversion, and null stays
					// null.
					var address = (value is LinkedResource) ? (LinkedResource)value : (LinkedResource)value?.ToString();
					item.Address = address;
					break;

				case LocationPropertyId.CallNumber:
					item.CallNumber = value?.ToString();
					break;

				case LocationPropertyId.Library:
					// The value may be one or more ids, or a Library object. Only the first id is
					// used and it is looked up in the project's libraries. Example: the id of a
					// library missing from the project sets item.Library to null, and it is
					// reported unless that id is marked deleted.
					var ids = GuidUtility.ToGuids(value);
					var dummy = item.Project.ProjectType;
					Library library = null;
					if (ids != null && ids.Any())
					{
						var libraryId = ids.FirstOrDefault();
						library = item.Project.Libraries.FindId(libraryId);

						if (library == null && item.Project.PersistenceManager?.GetEntityState(libraryId)?.HasFlag(Breeze.ContextProvider.EntityState.Deleted) != true)
						{
							ApplicationInsights.Telemetry.TrackException(new ProjectDatabaseInconsistencyException(string.Format("Inconsistency found. Library with ID {0} was not found in project.", libraryId)));
						}
					}
					else if (value is Library)
					{
						library = (Library)value;
					}
					item.Library = library;
					break;

				case LocationPropertyId.Notes:
					item.Notes = value?.ToString();
					break;

				case LocationPropertyId.PreviewBehaviour:
					// Auto is passed to SetEnumValue as the fallback value for PreviewBehaviour.
					value.SetEnumValue(v => item.PreviewBehaviour = v, Citavi.PreviewBehaviour.Auto);
					break;

				default:
					// Only the five ids that CanSetValue reports as settable have a case; every
					// other id throws here.
					throw new NotImplementedException($"{nameof(PropertyId)}.{this.PropertyId} is not implemented in {GetType().Name}.{nameof(SetValue)}.");
			}
		}

		/// <summary>
		/// Matches exact, case-sensitive names and also accepts the aliases "LibraryId" and
		/// "ReferenceId". An unknown name, or null, returns null instead of throwing.
		/// </summary>
		public static LocationPropertyDescriptor TryGetPropertyDescriptor(string propertyName)
		{
			switch (propertyName)
			{
				case nameof(Address):
					return Address;

				case nameof(Annotations):
					return Annotations;

				case nameof(FullText): return FullText;
				case nameof(CallNumber):
					return CallNumber;

				case nameof(CreatedBy):
					return CreatedBy;

				case nameof(CreatedOn):
					return CreatedOn;

				case nameof(EntityLinks):
					return EntityLinks;

				case nameof(FullName):
					return FullName;

				case nameof(Id):
					return Id;

				case nameof(Index):
					return Index;

				case nameof(IsBound):
					return IsBound;

				case nameof(IsDummy):
					return IsDummy;

				case nameof(Library):
				case "LibraryId":
					return Library;

				case nameof(LocationType):
					return LocationType;

				case nameof(MirrorsReferenceOnlineAddress):
					return MirrorsReferenceOnlineAddress;

				case nameof(ModifiedBy):
					return ModifiedBy;

				case nameof(ModifiedOn):
					return ModifiedOn;

				case nameof(Notes):
					return Notes;

				case nameof(PreviewBehaviour):
					return PreviewBehaviour;

				case nameof(Project):
					return Project;

				case "ReferenceId":
				case nameof(Reference):
					return Reference;

				default:
					return null;
			}
		}
		/// <summary>
		/// Resolves the value the same way SetValue does but assigns nothing, and reports whether
		/// the property would change. CallNumber and Notes treat null and empty as equal, so
		/// writing "" over null reports no update. The Library branch repeats the lookup and can
		/// send the same inconsistency report.
		/// </summary>
		internal bool WillUpdate(Location item, object value)
		{
			switch (PropertyId)
			{
				case LocationPropertyId.Address: return !item.Address.Equals((value is LinkedResource) ? (LinkedResource)value : (LinkedResource)value?.ToString());
				case LocationPropertyId.CallNumber: return !NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value?.ToString(), item._valueData.CallNumber);
				case LocationPropertyId.Library:
					var ids = GuidUtility.ToGuids(value);
					var dummy = item.Project.ProjectType;
					Library library = null;
					if (ids != null && ids.Any())
					{
						var libraryId = ids.FirstOrDefault();
						library = item.Project.Libraries.FindId(libraryId);

						if (library == null && item.Project.PersistenceManager?.GetEntityState(libraryId)?.HasFlag(Breeze.ContextProvider.EntityState.Deleted) != true)
						{
							ApplicationInsights.Telemetry.TrackException(new ProjectDatabaseInconsistencyException(string.Format("Inconsistency found. Library with ID {0} was not found in project.", libraryId)));
						}
					}
					else if (value is Library)
					{
						library = (Library)value;
					}
					return item.Library != library;
				case LocationPropertyId.Notes: return !NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value?.ToString(), item._valueData.Notes);
				case LocationPropertyId.PreviewBehaviour: return value.WillUpdate(() => item.PreviewBehaviour, Citavi.PreviewBehaviour.Auto);

				default:
					throw new NotImplementedException($"{nameof(PropertyId)}.{this.PropertyId} is not implemented in {GetType().Name}.{nameof(SetValue)}.");
			}
		}

		/// <summary>
		/// Arguments that are not a Location become null and so sort first.
		/// </summary>
		int ICitaviPropertyDescriptor.Compare(object x, object y)
		{
			return Compare(x as Location, y as Location);
		}

		string ICitaviPropertyDescriptor.GetNameLocalized(object item, bool shortVersion)
		{
			var location = item as Location;
			if (item == null)
			{
				return GetNameLocalized(shortVersion);
			}
			return GetNameLocalized(location, shortVersion);
		}

		object ICitaviPropertyDescriptor.GetValue(object item)
		{
			var location = item as Location;
			// A null item gives a null value.
			if (item == null)
			{
				return null;
			}

			return this.GetValue(location);
		}

		/// <summary>
		/// CreatedBy and ModifiedBy are resolved asynchronously to the user's full name. Every
		/// other property uses the synchronous string form, and a non-Location item gives an empty
		/// string.
		/// </summary>
		async Task<String> ICitaviPropertyDescriptor.GetValueAsStringAsync(object item)
		{
			var location = item as Location;
			if (location == null)
				return String.Empty;

			if (this.PropertyId == LocationPropertyId.CreatedBy)
				return (await location.GetCreatedAsync()).FullName;
			if (this.PropertyId == LocationPropertyId.ModifiedBy)
				return (await location.GetModifiedAsync()).FullName;

			return this.GetValueAsString(location);
		}

		void ICitaviPropertyDescriptor.SetValue(object item, object value)
		{
			// The direct cast throws for an item that is not a Location.
			SetValue((Location)item, value);
		}

		/// <summary>
		/// Only properties that can be set report that a reset sets the modified stamp.
		/// </summary>
		bool ICitaviPropertyDescriptorInternal.SetModifiedOnReset => CanSetValue;
		ITableFieldDescriptor ICitaviPropertyDescriptorInternal.CorrespondingTableFieldDescriptor => CorrespondingTableFieldDescriptor;
		#region Serialization

		void System.Runtime.Serialization.ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			// Writes the helper type, the component type name and the property id, so
			// deserialization goes through LocationPropertyDescriptorSerializationHelper and not
			// through this class.
			info.SetType(typeof(LocationPropertyDescriptorSerializationHelper));
			info.AddValue("_componentType", this.ComponentType.Name);
			info.AddValue("_propertyId", PropertyId);
		}

		#endregion Serialization
	}
}
