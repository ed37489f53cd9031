/*
 * Describes each property of a SeriesTitle through a fixed set of shared descriptor instances
 * keyed by SeriesTitlePropertyId, and reads, writes, compares, cleans and diffs that property on a
 * given SeriesTitle. Every member switches on PropertyId. Ids with their own case are handled
 * here, while ids below 100 that fall to a default branch are cast to CitaviEntityPropertyId and
 * forwarded to CitaviPropertyDescriptorServices. Name lookups go from string to enum to
 * TryGetPropertyDescriptor, which hands back the static instance, so equality and hashing rest on
 * PropertyId alone. Editors values are resolved against the item's project persons before SetValue
 * writes them or WillUpdate checks them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using ZenlaNia.Citavi.Comparers;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Metadata
{
	[Serializable]
	public sealed class SeriesTitlePropertyDescriptor : CitaviPropertyDescriptor<SeriesTitle>, ICitaviPropertyDescriptorInternal, ICitaviPropertyDescriptor, ISerializable, IEquatable<SeriesTitlePropertyDescriptor>
	{
		#region Fields

		/// <summary>
		/// One shared instance per property id. The constructor is private, so these fields are the
		/// only instances this class builds itself, and lookups such as TryGetPropertyDescriptor
		/// return them rather than new objects.
		/// </summary>
		public static readonly SeriesTitlePropertyDescriptor Id = new SeriesTitlePropertyDescriptor(SeriesTitlePropertyId.Id);
		public static readonly SeriesTitlePropertyDescriptor CreatedBy = new SeriesTitlePropertyDescriptor(SeriesTitlePropertyId.CreatedBy);
		public static readonly SeriesTitlePropertyDescriptor CreatedOn = new SeriesTitlePropertyDescriptor(SeriesTitlePropertyId.CreatedOn);
		public static readonly SeriesTitlePropertyDescriptor EntityLinks = new SeriesTitlePropertyDescriptor(SeriesTitlePropertyId.EntityLinks);
		public static readonly SeriesTitlePropertyDescriptor FullName = new SeriesTitlePropertyDescriptor(SeriesTitlePropertyId.FullName);
		public static readonly SeriesTitlePropertyDescriptor IsBound = new SeriesTitlePropertyDescriptor(SeriesTitlePropertyId.IsBound);
		public static readonly SeriesTitlePropertyDescriptor ModifiedBy = new SeriesTitlePropertyDescriptor(SeriesTitlePropertyId.ModifiedBy);
		public static readonly SeriesTitlePropertyDescriptor ModifiedOn = new SeriesTitlePropertyDescriptor(SeriesTitlePropertyId.ModifiedOn);
		public static readonly SeriesTitlePropertyDescriptor Project = new SeriesTitlePropertyDescriptor(SeriesTitlePropertyId.Project);
		public static readonly SeriesTitlePropertyDescriptor Key = new SeriesTitlePropertyDescriptor(SeriesTitlePropertyId.Key);
		public static readonly SeriesTitlePropertyDescriptor Editors = new SeriesTitlePropertyDescriptor(SeriesTitlePropertyId.Editors);
		public static readonly SeriesTitlePropertyDescriptor Name = new SeriesTitlePropertyDescriptor(SeriesTitlePropertyId.Name);
		public static readonly SeriesTitlePropertyDescriptor Notes = new SeriesTitlePropertyDescriptor(SeriesTitlePropertyId.Notes);
		public static readonly SeriesTitlePropertyDescriptor Protected = new SeriesTitlePropertyDescriptor(SeriesTitlePropertyId.Protected);
		public static readonly SeriesTitlePropertyDescriptor References = new SeriesTitlePropertyDescriptor(SeriesTitlePropertyId.References);
		public static readonly SeriesTitlePropertyDescriptor StandardAbbreviation = new SeriesTitlePropertyDescriptor(SeriesTitlePropertyId.StandardAbbreviation);
		public static readonly SeriesTitlePropertyDescriptor StandardAbbreviationAuto = new SeriesTitlePropertyDescriptor(SeriesTitlePropertyId.StandardAbbreviationAuto);
		public static readonly SeriesTitlePropertyDescriptor UserAbbreviation1 = new SeriesTitlePropertyDescriptor(SeriesTitlePropertyId.UserAbbreviation1);
		public static readonly SeriesTitlePropertyDescriptor UserAbbreviation1Auto = new SeriesTitlePropertyDescriptor(SeriesTitlePropertyId.UserAbbreviation1Auto);
		public static readonly SeriesTitlePropertyDescriptor UserAbbreviation2 = new SeriesTitlePropertyDescriptor(SeriesTitlePropertyId.UserAbbreviation2);
		public static readonly SeriesTitlePropertyDescriptor UserAbbreviation2Auto = new SeriesTitlePropertyDescriptor(SeriesTitlePropertyId.UserAbbreviation2Auto);

		#endregion

		#region Constructors

		/// <summary>
		/// Stores the id that every switch in this class dispatches on; PropertyId is set only
		/// here, because its setter is private.
		/// </summary>
		private SeriesTitlePropertyDescriptor(SeriesTitlePropertyId propertyId)
		{
			PropertyId = propertyId;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Editors, Name, Notes, Protected and the three stored abbreviations are writable, which
		/// matches the cases SetValue accepts. Key, References and the Auto variants are read-only,
		/// and any other id takes its answer from the shared entity descriptor.
		/// </summary>
		public override bool CanSetValue
		{
			get
			{
				switch (PropertyId)
				{
					case SeriesTitlePropertyId.Editors:
					case SeriesTitlePropertyId.Name:
					case SeriesTitlePropertyId.Notes:
					case SeriesTitlePropertyId.Protected:
					case SeriesTitlePropertyId.StandardAbbreviation:
					case SeriesTitlePropertyId.UserAbbreviation1:
					case SeriesTitlePropertyId.UserAbbreviation2:	
						return true;
					case SeriesTitlePropertyId.Key:
					case SeriesTitlePropertyId.References:
					case SeriesTitlePropertyId.StandardAbbreviationAuto:
					case SeriesTitlePropertyId.UserAbbreviation1Auto:
					case SeriesTitlePropertyId.UserAbbreviation2Auto:
						return false;
					default:
						return CitaviPropertyDescriptorServices.GetPropertyDescriptor((CitaviEntityPropertyId) PropertyId).CanSetValue;
				}
			}
		}

		public override Type ComponentType => typeof(SeriesTitle);

		/// <summary>
		/// Maps a property to its stored table column. Properties with no single column (computed
		/// values such as Key and FullName, collections such as Editors and References, and links
		/// such as Project) yield null, so callers must expect null.
		/// </summary>
		internal override ITableFieldDescriptor<SeriesTitle> CorrespondingTableFieldDescriptor
		{
			get
			{
				switch (PropertyId)
				{
					case SeriesTitlePropertyId.Id:	
						return SeriesTitleTableFieldDescriptor.ID;
					case SeriesTitlePropertyId.CreatedBy:	
						return SeriesTitleTableFieldDescriptor.CreatedBy;
					case SeriesTitlePropertyId.CreatedOn:	
						return SeriesTitleTableFieldDescriptor.CreatedOn;
					case SeriesTitlePropertyId.EntityLinks:
						return null;
					case SeriesTitlePropertyId.FullName:
						return null;
					case SeriesTitlePropertyId.IsBound:	
						return null;
					case SeriesTitlePropertyId.ModifiedBy:	
						return SeriesTitleTableFieldDescriptor.ModifiedBy;
					case SeriesTitlePropertyId.ModifiedOn:
						return SeriesTitleTableFieldDescriptor.ModifiedOn;
					case SeriesTitlePropertyId.Project:	
						return null;
					case SeriesTitlePropertyId.Key:	
						return null;
					case SeriesTitlePropertyId.Editors:	
						return null;
					case SeriesTitlePropertyId.Name:	
						return SeriesTitleTableFieldDescriptor.Name;
					case SeriesTitlePropertyId.Notes:	
						return SeriesTitleTableFieldDescriptor.Notes;
					case SeriesTitlePropertyId.Protected:	
						return	SeriesTitleTableFieldDescriptor.Protected;
					case SeriesTitlePropertyId.References:
						return null;
					case SeriesTitlePropertyId.StandardAbbreviation:	
						return SeriesTitleTableFieldDescriptor.StandardAbbreviation;
					case SeriesTitlePropertyId.StandardAbbreviationAuto:
						return null;
					case SeriesTitlePropertyId.UserAbbreviation1:	
						return SeriesTitleTableFieldDescriptor.UserAbbreviation1;
					case SeriesTitlePropertyId.UserAbbreviation1Auto:
						return null;
					case SeriesTitlePropertyId.UserAbbreviation2:	
						return SeriesTitleTableFieldDescriptor.UserAbbreviation2;
					case SeriesTitlePropertyId.UserAbbreviation2Auto:
						return null;
				}
				// Reached only if PropertyId matches none of the cases above, for example an id
				// added to the enum without a case here.
				throw new NotImplementedException("Which SeriesTitlePropertyId has been forgotten here?");
			}
		}

		/// <summary>
		/// Editors and References report their collection types and Protected reports bool. For ids
		/// of 100 or more without a case here, such as Name or UserAbbreviation1Auto, the type is
		/// string; lower ids ask the shared entity descriptor.
		/// </summary>
		public override Type DataType
		{
			get
			{
				switch (PropertyId)
				{
					case SeriesTitlePropertyId.Editors:
						return typeof(SeriesTitleEditorCollection);
					case SeriesTitlePropertyId.Protected:
						return typeof(bool);
					case SeriesTitlePropertyId.References:
						return typeof(KeyedEntityReferenceCollection<SeriesTitle>);
					default:	
						if ((int) PropertyId >= 100)
							return typeof(string);
						return CitaviPropertyDescriptorServices.GetPropertyDescriptor((CitaviEntityPropertyId) PropertyId).DataType;
				}
			}
		}

		/// <summary>
		/// True only for Editors, the one property backed by a list of Person entries whose ids
		/// GetSubitemIds exposes.
		/// </summary>
		public bool IsManyToManySubCollection
		{
			get
			{
				switch (PropertyId)
				{
					case SeriesTitlePropertyId.Editors: return true;
				}
				return false;
			}
		}

		/// <summary>
		/// Name and StandardAbbreviation are the only properties flagged as part of the key.
		/// </summary>
		public bool IsPartOfKey
		{
			get
			{
				switch (PropertyId)
				{
					case SeriesTitlePropertyId.Name:
					case SeriesTitlePropertyId.StandardAbbreviation:
						return true;
				}
				return false;
			}
		}

		/// <summary>
		/// The property this descriptor stands for; PropertyEnum exposes the same value as a plain
		/// Enum for the non-generic interface.
		/// </summary>
		public SeriesTitlePropertyId PropertyId { get; private set; }
		public override Enum PropertyEnum => PropertyId;

		#endregion

		#region Methods

		/// <summary>
		/// Normalises text before it is stored. Names and the three stored abbreviations also drop
		/// backslashes, forward slashes and line breaks, while Notes get the default cleaning,
		/// which keeps line breaks. Every other property returns the input unchanged.
		/// </summary>
		public string Clean(string value)
		{
			switch (PropertyId)
			{
				case SeriesTitlePropertyId.Name:	
				case SeriesTitlePropertyId.StandardAbbreviation:	
				case SeriesTitlePropertyId.UserAbbreviation1:	
				case SeriesTitlePropertyId.UserAbbreviation2:
                    return StringUtility.Clean(value, IllegalCharacters.BackSlash | IllegalCharacters.ForwardSlash | IllegalCharacters.NewLine);
				case SeriesTitlePropertyId.Notes:
					return StringUtility.Clean(value);
				default:
					return value;
			}
		}

        /// <summary>
        /// A null entity sorts before any non-null one, so Compare(null, s) gives -1 and two nulls
        /// give 0.
        /// </summary>
        public override int Compare(SeriesTitle x, SeriesTitle y)
		{
			if (x == null)
				return y == null ? 0 : -1;
			if (y == null)
				return 1;
			switch (PropertyId)
			{
				#region Fields

				case SeriesTitlePropertyId.Key:	
					// Key is ordered ordinally without regard to case, so "abc" and "ABC" compare
					// as 0.
					return StringComparer.OrdinalIgnoreCase.Compare(x.Key, y.Key);
				case SeriesTitlePropertyId.Editors:
					return x.Editors.CompareTo(y.Editors);
				case SeriesTitlePropertyId.Protected:
					return x.Protected.CompareTo(y.Protected);
				case SeriesTitlePropertyId.References:
					return x.References.CompareTo(y.References);
				// ReSharper disable RedundantCaseLabel
				case SeriesTitlePropertyId.Name:	
				case SeriesTitlePropertyId.Notes:	
				case SeriesTitlePropertyId.StandardAbbreviation:
				case SeriesTitlePropertyId.StandardAbbreviationAuto:
				case SeriesTitlePropertyId.UserAbbreviation1:
				case SeriesTitlePropertyId.UserAbbreviation1Auto:
				case SeriesTitlePropertyId.UserAbbreviation2:
				case SeriesTitlePropertyId.UserAbbreviation2Auto:
					// Text properties are compared with the current culture, on the
					// GetCompareValue form of the string that GetValue returns, not on the raw
					// value.
					return StringComparer.CurrentCulture.Compare(StringUtility.GetCompareValue(GetValue(x).ToString()), StringUtility.GetCompareValue(GetValue(y).ToString()));
				// ReSharper restore RedundantCaseLabel
				#endregion
				default:	
					// Ids of 100 or more without a case above fall through and compare as equal
					// (0).
					if((int) PropertyId < 100)
						return CitaviPropertyDescriptorServices.GetPropertyDescriptor((CitaviEntityPropertyId) PropertyId).Compare(x, y);
					break;
			}
			return 0;
		}
        /// <summary>
        /// Any object that is not a SeriesTitlePropertyDescriptor becomes null through the as cast,
        /// so the typed overload returns false for it.
        /// </summary>
        public override bool Equals(object obj)
        {
			return this.Equals(obj as SeriesTitlePropertyDescriptor);
        }
        public bool Equals(SeriesTitlePropertyDescriptor other)
        {
			if (other is null)
				return false;
			return this.PropertyId == other.PropertyId;
        }

        /// <summary>
        /// Lists the stored properties whose values differ between the two entities, in a fixed
        /// order. Key, References and the Auto values are not checked, and both arguments must be
        /// non-null.
        /// </summary>
        public static List<SeriesTitlePropertyDescriptor> GetDifferences(SeriesTitle x, SeriesTitle y)
		{
			if (x == null)
				throw new ArgumentNullException(nameof(x));
			if (y == null)
				throw new ArgumentNullException(nameof(y));
			var differences = new List<SeriesTitlePropertyDescriptor>();
			#region Fields
			#region Subitems

			// A change in editor count flags Editors at once. Otherwise editors are compared
			// position by position, so the same persons in a different order also count as a
			// difference when the person at a given slot differs.
			if (x._editors.Count != y._editors.Count)
				differences.Add(Editors);
			else
			{
				for (var i = 0; i < x._editors.Count; i++)
				{
					var a = x._editors[i];
					var b = y._editors[i];
					// Slots where a and b are not unequal under != are skipped. For any other
					// pair, Editors is flagged only if PersonPropertyDescriptor finds at least one
					// differing field, and the loop stops at the first such pair.
					if (a != b && PersonPropertyDescriptor.GetDifferences(a, b).Any())
					{
						differences.Add(Editors);
						break;
					}
				}
			}
			#endregion
			
			// Text fields use ordinal comparison, so a change that only alters letter case, such
			// as "Annals" to "annals", is still reported.
			if (String.CompareOrdinal(x._valueData.Name, y._valueData.Name) != 0)
				differences.Add(Name);

			if (String.CompareOrdinal(x._valueData.Notes, y._valueData.Notes) != 0)
				differences.Add(Notes);

			if (x._valueData.Protected != y._valueData.Protected)
				differences.Add(Protected);

			if (String.CompareOrdinal(x._valueData.StandardAbbreviation, y._valueData.StandardAbbreviation) != 0)
				differences.Add(StandardAbbreviation);

			if (String.CompareOrdinal(x._valueData.UserAbbreviation1, y._valueData.UserAbbreviation1) != 0)
				differences.Add(UserAbbreviation1);

			if (String.CompareOrdinal(x._valueData.UserAbbreviation2, y._valueData.UserAbbreviation2) != 0)
				differences.Add(UserAbbreviation2);

			#endregion
			return differences;
		}

        /// <summary>
        /// Hashes by PropertyId, in step with Equals, so descriptors work as dictionary keys.
        /// </summary>
        public override int GetHashCode()
        {
			return this.PropertyId.GetHashCode();
        }
        /// <summary>
        /// Low ids take the shared entity descriptor's wording. For the rest, the resource lookup
        /// uses the entity type name "SeriesTitle" and the enum member name, for example
        /// "StandardAbbreviation".
        /// </summary>
        public override string GetNameLocalized(bool shortVersion = false, CultureInfo culture = null)
		{
			if ((int) PropertyId < 100)
				return CitaviPropertyDescriptorServices.GetPropertyDescriptor((CitaviEntityPropertyId) PropertyId).GetNameLocalized(shortVersion, culture);
			return ResourceHelper.GetPropertyName(typeof (SeriesTitle).Name, PropertyId.ToString(), culture);
		}

		/// <returns>The localized name of this property descriptor.</returns>
		public string GetNameLocalized(bool shortVersion = false)
		{
			return GetNameLocalized(shortVersion, null);
		}

		/// <summary>
		/// Gets the PropertyDescriptor with the specified propertyId.
		/// </summary>
		/// <param name="propertyId">The <see cref="SeriesTitlePropertyId"/>.</param>
		/// <returns>The <see cref="SeriesTitlePropertyDescriptor"/> for the specified propertyId.</returns>
		/// <exception cref="KeyNotFoundException">In cases where the specified propertyName does not match any implemented instance of <see cref="SeriesTitlePropertyDescriptor"/>.</exception>
		public static SeriesTitlePropertyDescriptor GetPropertyDescriptor(SeriesTitlePropertyId propertyId)
		{
			// Goes through the enum member's name, so the result is the same static instance that
			// TryGetPropertyDescriptor returns for that name.
			var descriptor = TryGetPropertyDescriptor(propertyId.ToString());
			if (descriptor == null)
				throw new KeyNotFoundException($"PropertyDescriptor {propertyId} does not exist.");
			return descriptor;
		}

		/// <summary>
		/// Gets the PropertyDescriptor with the specified propertyName.
		/// </summary>
		/// <param name="propertyId">The name of the property.</param>
		/// <returns>The <see cref="SeriesTitlePropertyDescriptor"/> for the specified propertyName.</returns>
		/// <exception cref="KeyNotFoundException">In cases where the specified propertyName does not match any implemented instance of <see cref="SeriesTitlePropertyDescriptor"/>.</exception>
		public static SeriesTitlePropertyDescriptor GetPropertyDescriptor(string propertyId)
		{
			SeriesTitlePropertyId parsedPropertyId;
			// Parses the text into the enum first. The "EditorsIds" alias that
			// TryGetPropertyDescriptor accepts therefore works here only if this parse accepts it.
			if (StringUtility.TryParseEnum(propertyId, out parsedPropertyId))
				return GetPropertyDescriptor(parsedPropertyId);
			throw new KeyNotFoundException($"PropertyDescriptor {propertyId} does not exist.");
		}

		/// <summary>
		/// Returns the property descriptors resolved from properties names.
		/// </summary>
		/// <param name="propertyNames">An <see cref="IEnumerable{T}"/> containing the names.</param>
		/// <returns>An <see cref="IEnumerable{T}" /> containing the property descriptors resolved.</returns>
		public static IEnumerable<SeriesTitlePropertyDescriptor> GetPropertyDescriptors(IEnumerable<string> propertyNames)
		{
			// A null or empty list gives an empty sequence rather than an exception.
			if (propertyNames == null || propertyNames.Any() == false)
				return Enumerable.Empty<SeriesTitlePropertyDescriptor>();

			// If "Reset" appears anywhere in the list, the other names are ignored and every
			// writable descriptor is returned instead.
			if (propertyNames.Contains("Reset"))
				return GetPropertyDescriptors().Where(propertyDescriptor => propertyDescriptor.CanSetValue);

			// Select is lazy, so a name that cannot be resolved throws KeyNotFoundException only
			// when the result is enumerated, not when this method returns.
			return propertyNames.Select(propertyName => GetPropertyDescriptor(propertyName));
		}

		/// <returns>The <see cref="SeriesTitlePropertyDescriptor"/> for properties without parents.</returns>
		public static IEnumerable<SeriesTitlePropertyDescriptor> GetPropertyDescriptors()
		{
			// Yields all 21 static instances, ordered by name rather than by declaration order.
			yield return CreatedBy;
			yield return CreatedOn;
			yield return Editors;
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
			yield return StandardAbbreviation;
			yield return StandardAbbreviationAuto;
			yield return UserAbbreviation1;
			yield return UserAbbreviation1Auto;
			yield return UserAbbreviation2;
			yield return UserAbbreviation2Auto;
		}

		/// <summary>
		/// Only Editors has subitems; any other id throws NotImplementedException.
		/// </summary>
		internal IEnumerable<Guid> GetSubitemIds(SeriesTitle seriesTitle)
		{
			switch (PropertyId)
			{
				case SeriesTitlePropertyId.Editors:
					// Reads the item's Project and discards the value; with a null Project this
					// throws NullReferenceException before the editor list is touched.
					_ = seriesTitle.Project.ProjectType;
						return seriesTitle._editors.GetIds();
			}
			throw new NotImplementedException();
		}

		/// <summary>
		/// Properties handled above are read from the entity's own properties. Low ids are
		/// delegated, and any other id returns null.
		/// </summary>
		public override object GetValue(SeriesTitle item)
		{
			switch (PropertyId)
			{
				case SeriesTitlePropertyId.Editors:
					_ = item.Project.ProjectType;
						return item.Editors;
				case SeriesTitlePropertyId.Key:	
					return item.Key;
				case SeriesTitlePropertyId.Name:	
					return item.Name;
				case SeriesTitlePropertyId.Notes:	
					return item.Notes;
				case SeriesTitlePropertyId.StandardAbbreviation:	
					return item.StandardAbbreviation;
				case SeriesTitlePropertyId.StandardAbbreviationAuto:	
					return item.StandardAbbreviationAuto;
				case SeriesTitlePropertyId.UserAbbreviation1:	
					return item.UserAbbreviation1;
				case SeriesTitlePropertyId.UserAbbreviation1Auto:	
					return item.UserAbbreviation1Auto;
				case SeriesTitlePropertyId.UserAbbreviation2:	
					return item.UserAbbreviation2;
				case SeriesTitlePropertyId.UserAbbreviation2Auto:	
					return item.UserAbbreviation2Auto;
				case SeriesTitlePropertyId.Protected:	
					return item.Protected;
				case SeriesTitlePropertyId.References:	
					return item.References;
				default:	
					if ((int) PropertyId < 100)
						return CitaviPropertyDescriptorServices.GetPropertyDescriptor((CitaviEntityPropertyId) PropertyId).GetValue(item);
					break;
			}
			return null;
		}

		/// <summary>
		/// Writes one settable property. The cases match the ones CanSetValue reports as true, and
		/// any other id throws NotImplementedException.
		/// </summary>
		public override void SetValue(SeriesTitle item, object value)
		{
			switch (PropertyId)
			{
				case SeriesTitlePropertyId.Editors:
					_ = item.Project.ProjectType;
					// Editors accepts four forms. Null clears the list. A sequence of Guids is
					// resolved through Project.Persons.FindId, and ids with no matching person are
					// dropped. A string of ids joined by ';' is parsed, and any other value is
					// cast to IEnumerable<Person>.
					if (value == null)
						item.Editors.Clear();
					else if (value is IEnumerable<Guid>)
						item.Editors.ReplaceBy(((IEnumerable<Guid>)value).Select(id => new {id, person = item.Project.Persons.FindId(id)})
							.Where(a => a.person != null).Select(a => a.person));
					else if (value is string)
					{
						// parsedGuid is shared by Where and Select. Because LINQ passes each
						// element through both steps before taking the next, Select sees the Guid
						// parsed for the same part. For "id1;bad;id2", "bad" fails TryParse and is
						// dropped, so only the persons found for id1 and id2 remain.
						var parsedGuid = Guid.Empty;
						item.Editors.ReplaceBy((value.ToString()).Split(';')
							.Where(id => Guid.TryParse(id, out parsedGuid))
							.Select(id => new {id, person = item.Project.Persons.FindId(parsedGuid)}).Where(a => a.person != null)
							.Select(a => a.person));
					}
					else
						item.Editors.ReplaceBy(((IEnumerable<Person>)value));
					return;
				case SeriesTitlePropertyId.Name:	
					// Any non-null value is stored through ToString, so passing 5 stores "5"; null
					// stores null.
					item.Name = value?.ToString();
					return;
				case SeriesTitlePropertyId.Notes:	
					item.Notes = value?.ToString();
					return;
				case SeriesTitlePropertyId.Protected:	
					// Null means false; a non-null value must be a boxed bool, or the cast throws
					// InvalidCastException.
					item.Protected = value != null && (bool) value;
					return;
				case SeriesTitlePropertyId.StandardAbbreviation:	
					item.StandardAbbreviation = value?.ToString();
					return;
				case SeriesTitlePropertyId.UserAbbreviation1:	
					item.UserAbbreviation1 = value?.ToString();
					return;
				case SeriesTitlePropertyId.UserAbbreviation2:	
					item.UserAbbreviation2 = value?.ToString();
					return;
				default:
					throw new NotImplementedException($"{nameof(SeriesTitlePropertyId)}.{PropertyId} is not implemented in {this.GetType().Name}.{nameof(this.SetValue)}.");
			}
		}

		/// <returns>the <see cref="SeriesTitlePropertyDescriptor"/> for the corresponding property name or null if such a property name has no equivalent.</returns>
		public static SeriesTitlePropertyDescriptor TryGetPropertyDescriptor(string propertyName)
		{
			// Matches names exactly and case-sensitively, returning null for anything unknown.
			// "EditorsIds" is an accepted alias for Editors.
			switch (propertyName)
			{
				case nameof(CreatedBy):
					return CreatedBy;
				case nameof(CreatedOn):
					return CreatedOn;
				case nameof(Editors):
				case nameof(Editors) + "Ids":
					return Editors;
				case nameof(EntityLinks):
					return EntityLinks;
				case nameof(FullName):
					return FullName;
				case nameof(Id):
					return Id;
				case nameof(IsBound):
					return IsBound;
				case nameof(Key):
					return Key;
				case nameof(ModifiedBy):
					return ModifiedBy;
				case nameof(ModifiedOn):
					return ModifiedOn;
				case nameof(Name):
					return Name;
				case nameof(Notes):
					return Notes;
				case nameof(Project):
					return Project;
				case nameof(Protected):
					return Protected;
				case nameof(References):
					return References;
				case nameof(StandardAbbreviation):
					return StandardAbbreviation;
				case nameof(StandardAbbreviationAuto):
					return StandardAbbreviationAuto;
				case nameof(UserAbbreviation1):
					return UserAbbreviation1;
				case nameof(UserAbbreviation1Auto):
					return UserAbbreviation1Auto;
				case nameof(UserAbbreviation2):
					return UserAbbreviation2;
				case nameof(UserAbbreviation2Auto):
					return UserAbbreviation2Auto;
				default:
					return null;
			}
		}

		/// <summary>
		/// Predicts whether SetValue with the same value would change the item, using the same
		/// value forms and cases as SetValue.
		/// </summary>
		internal bool WillUpdate(SeriesTitle item, object value)
		{
			switch (PropertyId)
			{
				case SeriesTitlePropertyId.Editors:
					_ = item.Project.ProjectType;
					var parsedGuid = Guid.Empty;
					// Resolves the value into persons just as SetValue does, then compares that
					// sequence with the current editors. An order change or a dropped unknown id
					// therefore affects the result.
					return !SequenceEqualityComparer<Person>.Default.Equals(
						value == null ? null :
						value is IEnumerable<Guid> ? ((IEnumerable<Guid>)value).Select(id => new { id, person = item.Project.Persons.FindId(id) })
							.Where(a => a.person != null).Select(a => a.person) : 
						value is string ? 
							((value.ToString()).Split(';')
							.Where(id => Guid.TryParse(id, out parsedGuid))
							.Select(id => new { id, person = item.Project.Persons.FindId(parsedGuid) }).Where(a => a.person != null)
							.Select(a => a.person)) :
						((IEnumerable<Person>)value)
						, item._editors);
				case SeriesTitlePropertyId.Name:	
					// Text properties count as changed only when the comparer finds the new text
					// unequal to the current one; Notes and the abbreviations below follow the
					// same rule.
					return !NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value?.ToString(), item.Name);
				case SeriesTitlePropertyId.Notes:	
					return !NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value?.ToString(), item.Notes);
				case SeriesTitlePropertyId.Protected:	
					// Protected applies the shared bool check, with the current value supplied
					// lazily through the delegate.
					return TableFieldDescriptor.WillUpdateBool(value, () => item.Protected);
				case SeriesTitlePropertyId.StandardAbbreviation:	
					return !NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value?.ToString(), item.StandardAbbreviation);
				case SeriesTitlePropertyId.UserAbbreviation1:	
					return !NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value?.ToString(), item.UserAbbreviation1);
				case SeriesTitlePropertyId.UserAbbreviation2:	
					return !NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value?.ToString(), item.UserAbbreviation2);
				default:
					throw new NotImplementedException($"{nameof(SeriesTitlePropertyId)}.{PropertyId} is not implemented in {this.GetType().Name}.{nameof(this.SetValue)}.");
			}
		}

		#endregion

		#region Explicit implementations

		/// <summary>
		/// Arguments that are not SeriesTitle instances become null, so they sort first under the
		/// null rules of Compare.
		/// </summary>
		int ICitaviPropertyDescriptor.Compare(object x, object y)
		{
			return Compare(x as SeriesTitle, y as SeriesTitle);
		}

		string ICitaviPropertyDescriptor.GetNameLocalized(object item, bool shortVersion)
		{
			// A null item gets the plain property name; any other item is passed on through the
			// SeriesTitle-typed overload.
			var seriesTitle = item as SeriesTitle;
			if (item == null)
				return GetNameLocalized(shortVersion);
			return GetNameLocalized(seriesTitle, shortVersion);
		}

		object ICitaviPropertyDescriptor.GetValue(object item)
		{
			var seriesTitle = item as SeriesTitle;
			if (item == null)
				return null;
			return GetValue(seriesTitle);
		}

		/// <summary>
		/// Returns an empty string for anything that is not a SeriesTitle.
		/// </summary>
		async Task<string> ICitaviPropertyDescriptor.GetValueAsStringAsync(object item)
		{
			if (!(item is SeriesTitle seriesTitle))
				return String.Empty;
			// CreatedBy and ModifiedBy are shown as the FullName of the object loaded
			// asynchronously; every other property is formatted by GetValueAsString.
			if (PropertyId == SeriesTitlePropertyId.CreatedBy)
				return (await seriesTitle.GetCreatedAsync()).FullName;
			if (PropertyId == SeriesTitlePropertyId.ModifiedBy)
				return (await seriesTitle.GetModifiedAsync()).FullName;
			return GetValueAsString(seriesTitle);
		}

		void ICitaviPropertyDescriptor.SetValue(object item, object value)
		{
			SetValue((SeriesTitle) item, value);
		}

		/// <summary>
		/// A property is flagged for ModifiedOn on reset exactly when it is writable.
		/// </summary>
		bool ICitaviPropertyDescriptorInternal.SetModifiedOnReset => CanSetValue;

		ITableFieldDescriptor ICitaviPropertyDescriptorInternal.CorrespondingTableFieldDescriptor => CorrespondingTableFieldDescriptor;

		#endregion

		/// <summary>
		/// Writes only the component type name and the id, not this instance's state.
		/// </summary>
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Names SeriesTitlePropertyDescriptorSerializationHelper as the type the formatter
			// will rebuild from this data, instead of this class.
			info.SetType(typeof(SeriesTitlePropertyDescriptorSerializationHelper));
			info.AddValue("_componentType", ComponentType.Name);
			info.AddValue("_propertyId", PropertyId);
		}
	}
}
