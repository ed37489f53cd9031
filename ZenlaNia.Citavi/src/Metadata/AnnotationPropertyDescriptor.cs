/*
 * Describes each Annotation property as a shared descriptor object that reads, writes, compares,
 * names and maps that property to its table field. Each descriptor wraps one AnnotationPropertyId.
 * Location, OriginalColor, Quads and Visible are handled directly in this class. In most members,
 * other ids numbered 100 or above get fixed defaults, and the remaining ids are cast to
 * CitaviEntityPropertyId and delegated to the common descriptor from
 * CitaviPropertyDescriptorServices. Name and id lookups return the static instances declared near
 * the end, and two descriptors are equal whenever their property ids match.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using ZenlaNia.Pdf.Analysis;

namespace ZenlaNia.Citavi.Metadata
{
	/// <summary>
	/// Serialization goes through ISerializable.GetObjectData at the end of the class, which writes
	/// the component type name and property id under a helper type instead of this class.
	/// </summary>
	[Serializable]
	public sealed class AnnotationPropertyDescriptor : CitaviPropertyDescriptor<Annotation>, ICitaviPropertyDescriptorInternal, ICitaviPropertyDescriptor, ISerializable, IEquatable<AnnotationPropertyDescriptor>
	{
		#region Private constructors
		/// <summary>
		/// Private, so callers get descriptors from the static fields or the lookup methods rather
		/// than constructing them.
		/// </summary>
		private AnnotationPropertyDescriptor(AnnotationPropertyId propertyId)
		{
			PropertyId = propertyId;
		}
		#endregion

		#region Public properties

		public override bool CanSetValue
		{
			get
			{
				// Location is read-only here and OriginalColor, Quads and Visible are writable,
				// matching the three cases SetValue handles. Every other id defers to the shared
				// entity descriptor's answer.
				switch (PropertyId)
				{
					case AnnotationPropertyId.Location:
						return false;

					case AnnotationPropertyId.OriginalColor:
					case AnnotationPropertyId.Quads:
					case AnnotationPropertyId.Visible:
						return true;
				}

				return (CitaviPropertyDescriptorServices.GetPropertyDescriptor((CitaviEntityPropertyId)PropertyId)).CanSetValue;
			}
		}

		public override Type ComponentType => typeof(Annotation);

		internal override ITableFieldDescriptor<Annotation> CorrespondingTableFieldDescriptor
		{
			get
			{
				// Ids with a stored column map to an AnnotationTableFieldDescriptor field, while
				// EntityLinks, FullName, IsBound and Project return null, meaning no table field.
				// An id without a case falls through to the exception, so a new
				// AnnotationPropertyId needs a case here.
				switch (PropertyId)
				{
					case AnnotationPropertyId.Id:
						return AnnotationTableFieldDescriptor.ID;

					case AnnotationPropertyId.CreatedBy:
						return AnnotationTableFieldDescriptor.CreatedBy;

					case AnnotationPropertyId.CreatedOn:
						return AnnotationTableFieldDescriptor.CreatedOn;

					case AnnotationPropertyId.EntityLinks:
						return null;

					case AnnotationPropertyId.FullName:
						return null;

					case AnnotationPropertyId.IsBound:
						return null;

					case AnnotationPropertyId.ModifiedBy:
						return AnnotationTableFieldDescriptor.ModifiedBy;

					case AnnotationPropertyId.ModifiedOn:
						return AnnotationTableFieldDescriptor.ModifiedOn;

					case AnnotationPropertyId.Project:
						return null;

					case AnnotationPropertyId.Location:
						return AnnotationTableFieldDescriptor.LocationID;

					case AnnotationPropertyId.OriginalColor:
						return AnnotationTableFieldDescriptor.OriginalColor;

					case AnnotationPropertyId.Quads:
						return AnnotationTableFieldDescriptor.Quads;

					case AnnotationPropertyId.Visible:
						return AnnotationTableFieldDescriptor.Visible;
				}

				throw new NotImplementedException("Which AnnotationPropertyId has been forgotten here?");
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
				switch (PropertyId)
				{
					case AnnotationPropertyId.Location:
						return typeof(Location);

					case AnnotationPropertyId.OriginalColor:
						return typeof(Color);

					case AnnotationPropertyId.Quads:
						return typeof(IEnumerable<Quad>);

					case AnnotationPropertyId.Visible:
						return typeof(bool);
				}

				// Ids from 100 upward that reach this point are typed as string. The cast below
				// relies on lower ids having the same numeric value as the matching
				// CitaviEntityPropertyId.
				if ((int)PropertyId >= 100)
					return typeof(string);

				return (CitaviPropertyDescriptorServices.GetPropertyDescriptor((CitaviEntityPropertyId)PropertyId)).DataType;
			}
		}

		/// <summary>
		/// No annotation property is reported as part of a key.
		/// </summary>
		public bool IsPartOfKey => false;

		public AnnotationPropertyId PropertyId { get; private set; }

		public override Enum PropertyEnum => PropertyId;
		#endregion

		#region Public methods

		public override int Compare(Annotation x, Annotation y)
		{
			// Nulls are ordered before any property is read: a null x gives -1 against a non-null
			// y, a null y gives 1, and two nulls give 0.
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
				case AnnotationPropertyId.Location:
					return x.Location.CompareTo(y.Location);

				case AnnotationPropertyId.OriginalColor:
					// Colors have no ordering here, so any two annotations compare as equal on
					// OriginalColor.
					return 0;

				case AnnotationPropertyId.Quads:
					return CollectionUtility.CompareTo(x.Quads, y.Quads);

				case AnnotationPropertyId.Visible:
					return x.Visible.CompareTo(y.Visible);
			}

			// Unhandled ids from 100 upward are treated as equal instead of being delegated.
			if ((int)PropertyId >= 100)
				return 0;

			return (CitaviPropertyDescriptorServices.GetPropertyDescriptor((CitaviEntityPropertyId)PropertyId)).Compare(x, y);
		}

		int ICitaviPropertyDescriptor.Compare(object x, object y)
		{
			// Arguments that are not Annotation become null through the as cast and then sort as
			// nulls.
			return Compare(x as Annotation, y as Annotation);
		}

		public override bool Equals(object obj)
		{
			return Equals(obj as AnnotationPropertyDescriptor);
		}

		/// <summary>
		/// Equality depends only on PropertyId, not on instance identity, and GetHashCode uses the
		/// same id so hash-based collections agree with Equals.
		/// </summary>
		public bool Equals(AnnotationPropertyDescriptor other)
		{
			if ((object)other == null)
				return false;

			return PropertyId == other.PropertyId;
		}

		/// <summary>
		/// Lists the properties whose stored values differ between x and y, reading the backing
		/// _valueData and _quads fields directly rather than the public properties. Only
		/// OriginalColor, Quads and Visible are examined, in that order. An empty list means those
		/// three match.
		/// </summary>
		public static List<AnnotationPropertyDescriptor> GetDifferences(Annotation x, Annotation y)
		{
			if (x == null)
				throw new ArgumentNullException(nameof(x));

			if (y == null)
				throw new ArgumentNullException(nameof(y));

			var result = new List<AnnotationPropertyDescriptor>();

			if (!x._valueData.OriginalColor.Equals(y._valueData.OriginalColor))
				result.Add(OriginalColor);

			// Quads are compared by their Newtonsoft JSON text using an ordinal string comparison.
			// Two quad lists therefore count as equal only when they serialize identically,
			// including element order.
			var xQuadsSerialized = Newtonsoft.Json.JsonConvert.SerializeObject(x._quads);
			var yQuadsSerialized = Newtonsoft.Json.JsonConvert.SerializeObject(y._quads);

			if (string.CompareOrdinal(xQuadsSerialized, yQuadsSerialized) != 0)
				result.Add(Quads);

			if (x._valueData.Visible != y._valueData.Visible)
				result.Add(Visible);

			return result;
		}

		public override int GetHashCode()
		{
			return PropertyId.GetHashCode();
		}

		public override string GetNameLocalized(bool shortVersion = false, CultureInfo culture = null)
		{
			// Ids from 100 upward take their name from resources, keyed by the type name and the
			// enum member name; shortVersion is not passed on for them. Lower ids use the shared
			// entity descriptor's name.
			if ((int)PropertyId >= 100)
				return ZenlaNia.Resources.ResourceHelper.GetPropertyName(typeof(Annotation).Name, PropertyId.ToString(), culture);

			return (CitaviPropertyDescriptorServices.GetPropertyDescriptor((CitaviEntityPropertyId)PropertyId)).GetNameLocalized(shortVersion, culture);
		}

		public string GetNameLocalized(bool shortVerion = false)
		{
			return GetNameLocalized(shortVerion, null);
		}

		/// <summary>
		/// Resolves through the enum member's name and TryGetPropertyDescriptor. An id whose name
		/// has no case there throws KeyNotFoundException instead of returning null.
		/// </summary>
		public static AnnotationPropertyDescriptor GetPropertyDescriptor(AnnotationPropertyId propertyId)
		{
			var result = TryGetPropertyDescriptor(propertyId.ToString());

			if (result == null)
				throw new KeyNotFoundException(string.Format("PropertyDescriptor {0} does not exist.", propertyId));

			return result;
		}

		public static AnnotationPropertyDescriptor GetPropertyDescriptor(string propertyId)
		{
			// Text that StringUtility.TryParseEnum does not accept throws KeyNotFoundException.
			// Parsed ids then go through the enum overload above.
			if (StringUtility.TryParseEnum(propertyId, out AnnotationPropertyId annotationPropertyId, false))
				return GetPropertyDescriptor(annotationPropertyId);

			throw new KeyNotFoundException($"PropertyDescriptor {propertyId} does not exist.");
		}

		public static IEnumerable<AnnotationPropertyDescriptor> GetPropertyDescriptors(IEnumerable<string> propertyNames)
		{
			// Null or empty input yields no descriptors. If any name equals "Reset", the other
			// names are ignored and every descriptor whose CanSetValue is true is returned.
			if (!(propertyNames?.Any() ?? false))
				return Enumerable.Empty<AnnotationPropertyDescriptor>();

			if (propertyNames.Contains("Reset"))
				return GetPropertyDescriptors().Where(propertyDescriptor => propertyDescriptor.CanSetValue);

			// Select is lazy, so an unknown name throws KeyNotFoundException only when the result
			// is enumerated, not when this method returns.
			return propertyNames.Select(propertyName => GetPropertyDescriptor(propertyName));
		}

		/// <summary>
		/// Yields all thirteen static descriptors in alphabetical order of their names. This is the
		/// set that the "Reset" request filters.
		/// </summary>
		public static IEnumerable<AnnotationPropertyDescriptor> GetPropertyDescriptors()
		{
			yield return CreatedBy;
			yield return CreatedOn;
			yield return EntityLinks;
			yield return FullName;
			yield return Id;
			yield return IsBound;
			yield return Location;
			yield return ModifiedBy;
			yield return ModifiedOn;
			yield return OriginalColor;
			yield return Project;
			yield return Quads;
			yield return Visible;
		}

		public override object GetValue(Annotation item)
		{
			switch (PropertyId)
			{
				case AnnotationPropertyId.Location:
					// ProjectType is read and discarded before Location is returned, so an
					// annotation whose Project is null throws NullReferenceException here.
					_ = item.Project.ProjectType;
					return item.Location;

				case AnnotationPropertyId.OriginalColor:
					return item.OriginalColor;

				case AnnotationPropertyId.Quads:
					return item.Quads;

				case AnnotationPropertyId.Visible:
					return item.Visible;
			}

			// Unhandled ids from 100 upward have no value and give null.
			if ((int)PropertyId >= 100)
				return null;

			return (CitaviPropertyDescriptorServices.GetPropertyDescriptor((CitaviEntityPropertyId)PropertyId)).GetValue(item);
		}

		object ICitaviPropertyDescriptor.GetValue(object item)
		{
			// A null or non-Annotation item gives null instead of throwing.
			if (!(item is Annotation annotation))
				return null;

			return GetValue(annotation);
		}

		public override void SetValue(Annotation item, object value)
		{
			// A null value stores the empty form of each property: Color.Empty, an empty quad
			// sequence, or false. Other values are cast directly, so a value of the wrong type
			// throws InvalidCastException.
			switch (PropertyId)
			{
				case AnnotationPropertyId.OriginalColor:
					item.OriginalColor = value == null ? Color.Empty : (Color)value;
					return;

				case AnnotationPropertyId.Quads:
					item.Quads = value == null ? Enumerable.Empty<Quad>() : (IEnumerable<Quad>)value;
					return;

				case AnnotationPropertyId.Visible:
					item.Visible = value != null && (bool)value;
					return;
			}

			// Every id other than the three writable ones ends here, including Location and all
			// delegated ids.
			throw new NotImplementedException($"{nameof(PropertyId)}.{PropertyId} is not implemented in {GetType().Name}.{nameof(SetValue)}.");
		}

		void ICitaviPropertyDescriptor.SetValue(object item, object value)
		{
			// Unlike the non-generic GetValue, a direct cast is used here, so an item that is not
			// an Annotation throws InvalidCastException.
			SetValue((Annotation)item, value);
		}

		public static AnnotationPropertyDescriptor TryGetPropertyDescriptor(string propertyName)
		{
			// Matches the exact, case-sensitive names of the static fields and returns null for
			// anything else. "LocationId" is accepted as an extra name for Location.
			switch (propertyName)
			{
				case nameof(CreatedBy): return CreatedBy;
				case nameof(CreatedOn): return CreatedOn;
				case nameof(EntityLinks): return EntityLinks;
				case nameof(FullName): return FullName;
				case nameof(Id): return Id;
				case nameof(IsBound): return IsBound;
				case nameof(Location): return Location;
				case nameof(ModifiedBy): return ModifiedBy;
				case nameof(ModifiedOn): return ModifiedOn;
				case nameof(OriginalColor): return OriginalColor;
				case nameof(Project): return Project;
				case nameof(Quads): return Quads;
				case nameof(Visible): return Visible;
				case "LocationId": return Location;
			}

			return null;
		}

		/// <summary>
		/// Follows CanSetValue, so only writable properties report true.
		/// </summary>
		bool ICitaviPropertyDescriptorInternal.SetModifiedOnReset => CanSetValue;

		/// <summary>
		/// Predicts whether SetValue(item, value) would change the stored value by applying the
		/// same null mapping first. For example, a null value for OriginalColor becomes
		/// Color.Empty, so the result is false when the annotation's color is already Color.Empty.
		/// Quads are compared element by element with the sequence comparer.
		/// </summary>
		internal bool WillUpdate(Annotation item, object value)
		{
			switch (PropertyId)
			{
				case AnnotationPropertyId.OriginalColor:
					return (value == null ? Color.Empty : (Color)value) != item.OriginalColor;

				case AnnotationPropertyId.Quads:
					return !Comparers.SequenceEqualityComparer<Quad>.Default.Equals(value == null ? Enumerable.Empty<Quad>() : (IEnumerable<Quad>)value, item.Quads);

				case AnnotationPropertyId.Visible:
					return TableFieldDescriptor.WillUpdateBool(value, () => item.Visible, false);
			}

			throw new NotImplementedException($"{nameof(PropertyId)}.{PropertyId} is not implemented in {GetType().Name}.{nameof(SetValue)}.");
		}

		string ICitaviPropertyDescriptor.GetNameLocalized(object item, bool shortVersion)
		{
			var annotation = item as Annotation;

			// A null item falls back to the name that does not depend on an item.
			if (item == null)
				return GetNameLocalized(shortVersion);

			return GetNameLocalized(annotation, shortVersion);
		}

		async Task<string> ICitaviPropertyDescriptor.GetValueAsStringAsync(object item)
		{
			if (!(item is Annotation annotation))
				return string.Empty;

			// CreatedBy and ModifiedBy are resolved asynchronously through GetCreatedAsync or
			// GetModifiedAsync and reported by the FullName of the result. Other properties use
			// the synchronous GetValueAsString, and a non-Annotation item gives an empty string.
			if (PropertyId == AnnotationPropertyId.CreatedBy)
				return (await annotation.GetCreatedAsync()).FullName;

			if (PropertyId == AnnotationPropertyId.ModifiedBy)
				return (await annotation.GetModifiedAsync()).FullName;

			return GetValueAsString(annotation);
		}
		#endregion

		#region Public fields
		/// <summary>
		/// One shared instance per handled AnnotationPropertyId. The lookup methods return these
		/// same objects, and field order does not affect GetPropertyDescriptors.
		/// </summary>
		public static readonly AnnotationPropertyDescriptor Id = new AnnotationPropertyDescriptor(AnnotationPropertyId.Id);
		public static readonly AnnotationPropertyDescriptor CreatedBy = new AnnotationPropertyDescriptor(AnnotationPropertyId.CreatedBy);
		public static readonly AnnotationPropertyDescriptor CreatedOn = new AnnotationPropertyDescriptor(AnnotationPropertyId.CreatedOn);
		public static readonly AnnotationPropertyDescriptor EntityLinks = new AnnotationPropertyDescriptor(AnnotationPropertyId.EntityLinks);
		public static readonly AnnotationPropertyDescriptor FullName = new AnnotationPropertyDescriptor(AnnotationPropertyId.FullName);
		public static readonly AnnotationPropertyDescriptor IsBound = new AnnotationPropertyDescriptor(AnnotationPropertyId.IsBound);
		public static readonly AnnotationPropertyDescriptor ModifiedBy = new AnnotationPropertyDescriptor(AnnotationPropertyId.ModifiedBy);
		public static readonly AnnotationPropertyDescriptor ModifiedOn = new AnnotationPropertyDescriptor(AnnotationPropertyId.ModifiedOn);
		public static readonly AnnotationPropertyDescriptor Project = new AnnotationPropertyDescriptor(AnnotationPropertyId.Project);
		public static readonly AnnotationPropertyDescriptor Location = new AnnotationPropertyDescriptor(AnnotationPropertyId.Location);
		public static readonly AnnotationPropertyDescriptor OriginalColor = new AnnotationPropertyDescriptor(AnnotationPropertyId.OriginalColor);
		public static readonly AnnotationPropertyDescriptor Quads = new AnnotationPropertyDescriptor(AnnotationPropertyId.Quads);
		public static readonly AnnotationPropertyDescriptor Visible = new AnnotationPropertyDescriptor(AnnotationPropertyId.Visible);
		#endregion

		#region Public implemented ISerializable
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Redirects the serialized type to AnnotationPropertyDescriptorSerializationHelper and
			// writes only the component type name and property id. Deserialization therefore
			// creates the helper instead of calling this class's private constructor.
			info.SetType(typeof(AnnotationPropertyDescriptorSerializationHelper));
			info.AddValue("_componentType", ComponentType.Name);
			info.AddValue("_propertyId", PropertyId);
		}
		#endregion
	}
}
