/*
 * Describes the nine properties every entity shares: id, creation and modification data, entity
 * links, bound state, full name and project. Each property is one singleton instance keyed by a
 * CitaviEntityPropertyId. Instance members switch on that id to report writability, data type and
 * localized name, and to read or compare the value on any ICitaviEntity. GetPropertyDescriptor
 * maps an id back to its singleton. Its generic overload parses "DescriptorClass_Property"
 * identifiers and routes them to the entity-specific descriptors. An unhandled id is sometimes
 * logged through telemetry with a neutral result and sometimes thrown, depending on the member.
 */
using System;
using System.Globalization;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Metadata
{
	internal class CitaviPropertyDescriptorServices
	{
		#region Public static FIELDS

		/// <summary>
		/// The only instances of this class. With the private constructor they let descriptors be
		/// compared by reference, and GetPropertyDescriptor returns these same objects.
		/// </summary>
		public static readonly CitaviPropertyDescriptorServices Id = new(CitaviEntityPropertyId.Id);
		public static readonly CitaviPropertyDescriptorServices CreatedBy = new(CitaviEntityPropertyId.CreatedBy);
		public static readonly CitaviPropertyDescriptorServices CreatedOn = new(CitaviEntityPropertyId.CreatedOn);
		public static readonly CitaviPropertyDescriptorServices EntityLinks = new(CitaviEntityPropertyId.EntityLinks);
		public static readonly CitaviPropertyDescriptorServices IsBound = new(CitaviEntityPropertyId.IsBound);
		public static readonly CitaviPropertyDescriptorServices FullName = new(CitaviEntityPropertyId.FullName);
		public static readonly CitaviPropertyDescriptorServices ModifiedBy = new(CitaviEntityPropertyId.ModifiedBy);
		public static readonly CitaviPropertyDescriptorServices ModifiedOn = new(CitaviEntityPropertyId.ModifiedOn);
		public static readonly CitaviPropertyDescriptorServices Project = new(CitaviEntityPropertyId.Project);

		#endregion Public static FIELDS

		#region PRIVATE Constructor

		private CitaviPropertyDescriptorServices(CitaviEntityPropertyId propertyId)
		{
			this.PropertyId = propertyId;
		}

		#endregion PRIVATE Constructor

		#region Public PROPERTIES

		public bool CanSetValue
		{
			get
			{
				// Every one of the nine ids answers false, so no common property can be set
				// through this descriptor. An id outside the nine throws NotImplementedException.
				return PropertyId switch
				{
					CitaviEntityPropertyId.Id => false,
					CitaviEntityPropertyId.CreatedBy => false,
					CitaviEntityPropertyId.CreatedOn => false,
					CitaviEntityPropertyId.EntityLinks => false,
					CitaviEntityPropertyId.FullName => false,
					CitaviEntityPropertyId.IsBound => false,
					CitaviEntityPropertyId.ModifiedBy => false,
					CitaviEntityPropertyId.ModifiedOn => false,
					CitaviEntityPropertyId.Project => false,
					_ => throw new NotImplementedException()
				};
			}
		}

		/// <summary>
		/// CreatedBy, ModifiedBy and FullName have no explicit case and get string from the default
		/// arm. Any unlisted id also gets string here instead of throwing.
		/// </summary>
		public Type DataType => PropertyId switch
		{
			CitaviEntityPropertyId.CreatedOn => typeof(DateTime),
			CitaviEntityPropertyId.EntityLinks => typeof(System.Collections.Generic.IEnumerable<EntityLink>),
			CitaviEntityPropertyId.Id => typeof(Guid),
			CitaviEntityPropertyId.IsBound => typeof(bool),
			CitaviEntityPropertyId.ModifiedOn => typeof(DateTime),
			CitaviEntityPropertyId.Project => typeof(Project),
			_ => typeof(string)
		};

		/// <summary>
		/// Set only in the constructor, so each singleton keeps its id for its lifetime.
		/// </summary>
		public CitaviEntityPropertyId PropertyId { get; private set; }

		#endregion Public PROPERTIES

		#region Public METHODS

		/// <summary>
		/// Returns a negative number when x sorts before y, zero when they are equal and a positive
		/// number otherwise. Name-like strings go through StringUtility.GetCompareValue and then a
		/// current-culture comparison. Id and the project's connection identifier use a
		/// case-insensitive ordinal comparison, and dates and booleans use their own comparers.
		/// </summary>
		public int Compare(ICitaviEntity x, ICitaviEntity y)
		{
			switch (this.PropertyId)
			{
				case CitaviEntityPropertyId.CreatedBy:
					return StringComparer.CurrentCulture.Compare(StringUtility.GetCompareValue(x.CreatedBy), StringUtility.GetCompareValue(y.CreatedBy));

				case CitaviEntityPropertyId.CreatedOn:
					return DateTime.Compare(x.CreatedOn, y.CreatedOn);

				case CitaviEntityPropertyId.FullName:
					return StringComparer.CurrentCulture.Compare(StringUtility.GetCompareValue(x.FullName), StringUtility.GetCompareValue(y.FullName));

				case CitaviEntityPropertyId.Id:
					return StringComparer.OrdinalIgnoreCase.Compare(x.Id, y.Id);

				case CitaviEntityPropertyId.IsBound:
					return x.IsBound.CompareTo(y.IsBound);

				case CitaviEntityPropertyId.ModifiedBy:
					return StringComparer.CurrentCulture.Compare(StringUtility.GetCompareValue(x.ModifiedBy), StringUtility.GetCompareValue(y.ModifiedBy));

				case CitaviEntityPropertyId.ModifiedOn:
					return DateTime.Compare(x.ModifiedOn, y.ModifiedOn);

				case CitaviEntityPropertyId.Project:
					return StringComparer.OrdinalIgnoreCase.Compare(x.Project.DesktopProjectConfiguration.ConnectionIdentifier, y.Project.DesktopProjectConfiguration.ConnectionIdentifier);
			}
			// EntityLinks, and any id not handled above, end here: the case is logged as an error
			// trace and the items are reported as equal. Sorting on such a property therefore
			// leaves the relative order to the sort algorithm.
			Telemetry.TrackTrace("PropertyId not implemented", SeverityLevel.Error, ("PropertyId", PropertyId));

			return 0;
		}

		public string GetNameLocalized(bool shortVersion = false, CultureInfo culture = null)
		{
			// A short label exists only for the four created and modified properties. For example,
			// CreatedOn reads the resource key "CommonProperty_CreatedOn_Short". Every other id,
			// even with shortVersion set, uses the full name below.
			if (shortVersion)
			{
				switch (PropertyId)
				{
					case CitaviEntityPropertyId.CreatedBy:
					case CitaviEntityPropertyId.CreatedOn:
					case CitaviEntityPropertyId.ModifiedBy:
					case CitaviEntityPropertyId.ModifiedOn:
						// A null culture uses the ResourceManager overload without a culture,
						// which resolves against the current UI culture.
						if (culture is null)
							return Resources.Entities.ResourceManager.GetString($"{"CommonProperty"}_{PropertyId}_Short");
						else
							return Resources.Entities.ResourceManager.GetString($"{"CommonProperty"}_{PropertyId}_Short", culture);
				}
			}

			// Full name lookup under the "CommonProperty" group, using the enum member name as the
			// property key.
			return ResourceHelper.GetPropertyName("CommonProperty", PropertyId.ToString(), culture);
		}

		public static CitaviPropertyDescriptorServices GetPropertyDescriptor(CitaviEntityPropertyId propertyId)
		{
			switch (propertyId)
			{
				case CitaviEntityPropertyId.CreatedBy:
					return CreatedBy;

				case CitaviEntityPropertyId.CreatedOn:
					return CreatedOn;

				case CitaviEntityPropertyId.EntityLinks:
					return EntityLinks;

				case CitaviEntityPropertyId.FullName:
					return FullName;

				case CitaviEntityPropertyId.Id:
					return Id;

				case CitaviEntityPropertyId.IsBound:
					return IsBound;

				case CitaviEntityPropertyId.ModifiedBy:
					return ModifiedBy;

				case CitaviEntityPropertyId.ModifiedOn:
					return ModifiedOn;

				case CitaviEntityPropertyId.Project:
					return Project;
			}
			// An unknown id is logged and yields null, so callers must handle a null descriptor.
			Telemetry.TrackTrace("PropertyId not implemented", SeverityLevel.Error, ("PropertyId", propertyId));

			return null;
		}

		internal static CitaviPropertyDescriptor<T> GetPropertyDescriptor<T>(string identifier)
		{
			// The identifier has the form "ClassName_PropertyName". For example,
			// "KeywordPropertyDescriptor_Name" gives name[0] = "KeywordPropertyDescriptor" and
			// name[1] = "Name". Only the first two segments are read.
			var name = identifier.Split('_');

			// Class names are matched ordinally and case-sensitively against the twelve listed
			// descriptor classes. Any other prefix returns null. The "as" cast also yields null
			// when the found descriptor is not for items of type T.
			if (string.CompareOrdinal(nameof(CategoryPropertyDescriptor), name[0]) == 0)
				return CategoryPropertyDescriptor.GetPropertyDescriptor(name[1]) as CitaviPropertyDescriptor<T>;
			if (string.CompareOrdinal(nameof(EntityLinkPropertyDescriptor), name[0]) == 0)
				return EntityLinkPropertyDescriptor.GetPropertyDescriptor(name[1]) as CitaviPropertyDescriptor<T>;
			if (string.CompareOrdinal(nameof(KeywordPropertyDescriptor), name[0]) == 0)
				return KeywordPropertyDescriptor.GetPropertyDescriptor(name[1]) as CitaviPropertyDescriptor<T>;
			if (string.CompareOrdinal(nameof(KnowledgeItemPropertyDescriptor), name[0]) == 0)
				return KnowledgeItemPropertyDescriptor.GetPropertyDescriptor(name[1]) as CitaviPropertyDescriptor<T>;
			if (string.CompareOrdinal(nameof(LibraryPropertyDescriptor), name[0]) == 0)
				return LibraryPropertyDescriptor.GetPropertyDescriptor(name[1]) as CitaviPropertyDescriptor<T>;
			if (string.CompareOrdinal(nameof(LocationPropertyDescriptor), name[0]) == 0)
				return LocationPropertyDescriptor.GetPropertyDescriptor(name[1]) as CitaviPropertyDescriptor<T>;
			if (string.CompareOrdinal(nameof(PeriodicalPropertyDescriptor), name[0]) == 0)
				return PeriodicalPropertyDescriptor.GetPropertyDescriptor(name[1]) as CitaviPropertyDescriptor<T>;
			if (string.CompareOrdinal(nameof(PersonPropertyDescriptor), name[0]) == 0)
				return PersonPropertyDescriptor.GetPropertyDescriptor(name[1]) as CitaviPropertyDescriptor<T>;
			if (string.CompareOrdinal(nameof(PublisherPropertyDescriptor), name[0]) == 0)
				return PublisherPropertyDescriptor.GetPropertyDescriptor(name[1]) as CitaviPropertyDescriptor<T>;
			if (string.CompareOrdinal(nameof(ReferencePropertyDescriptor), name[0]) == 0)
				return ReferencePropertyDescriptor.GetPropertyDescriptor(name[1]) as CitaviPropertyDescriptor<T>;
			if (string.CompareOrdinal(nameof(SeriesTitlePropertyDescriptor), name[0]) == 0)
				return SeriesTitlePropertyDescriptor.GetPropertyDescriptor(name[1]) as CitaviPropertyDescriptor<T>;
			if (string.CompareOrdinal(nameof(TaskItemPropertyDescriptor), name[0]) == 0)
				return TaskItemPropertyDescriptor.GetPropertyDescriptor(name[1]) as CitaviPropertyDescriptor<T>;
			return null;
		}

		public object GetSerializationValue(ICitaviEntity item)
		{
			// Handles six ids. EntityLinks, FullName and IsBound throw NotImplementedException
			// here, although GetValue answers for them.
			switch (PropertyId)
			{
				case CitaviEntityPropertyId.CreatedBy:
					return item.CreatedBy;

				case CitaviEntityPropertyId.CreatedOn:
					return item.CreatedOn;

				case CitaviEntityPropertyId.Id:
					return item.Id;

				case CitaviEntityPropertyId.ModifiedBy:
					return item.ModifiedBy;

				case CitaviEntityPropertyId.ModifiedOn:
					return item.ModifiedOn;

				case CitaviEntityPropertyId.Project:
					return item.Project;
			}
			throw new NotImplementedException("GetSerializationValue for PropertyId \"{0}\" is not implemented.".FormatString(PropertyId));
		}

		public object GetValue(ICitaviEntity item)
		{
			// Covers all nine ids. DateTime and bool values come back boxed, and an unknown id is
			// logged and returns null instead of throwing.
			switch (PropertyId)
			{
				case CitaviEntityPropertyId.CreatedBy:
					return item.CreatedBy;

				case CitaviEntityPropertyId.CreatedOn:
					return item.CreatedOn;

				case CitaviEntityPropertyId.EntityLinks:
					return item.EntityLinks;

				case CitaviEntityPropertyId.FullName:
					return item.FullName;

				case CitaviEntityPropertyId.Id:
					return item.Id;

				case CitaviEntityPropertyId.IsBound:
					return item.IsBound;

				case CitaviEntityPropertyId.ModifiedBy:
					return item.ModifiedBy;

				case CitaviEntityPropertyId.ModifiedOn:
					return item.ModifiedOn;

				case CitaviEntityPropertyId.Project:
					return item.Project;
			}
			Telemetry.TrackTrace("PropertyId not implemented", SeverityLevel.Error, ("PropertyId", PropertyId));

			return null;
		}

		#endregion Public METHODS
	}
}
