/*
 * Holds the editable values of several kinds of entity in serializable objects, each tied to the
 * entity that owns it. Every subtype follows one pattern. Most string getters turn null into an
 * empty string. ReservedData prefers the entity's own reserved XML when it has one. Clone builds a
 * copy owned by a given parent entity. GetChanges compares two instances property by property and
 * yields a descriptor for each difference. Because the compared string getters coalesce null, a
 * null field and an empty one never count as a change. Category data also carries a lazily created
 * list of static ids.
 */
using System.Xml;
using ZenlaNia.Collections;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using ZenlaNia.Citavi.Metadata;

namespace ZenlaNia.Citavi
{
	/// <summary>
	/// Base for the data holders: it only keeps the entity whose values are stored, which each
	/// subtype's ReservedData getter casts back to its concrete entity type.
	/// </summary>
	[Serializable]
	internal abstract class CitaviEntityData
	{
		#region ctor

		internal CitaviEntityData(CitaviEntity entity)
		{
			Entity = entity;
		}

		#endregion

		/// <summary>
		/// Assigned only by the constructor in this code, so a data object stays tied to one entity
		/// for its lifetime.
		/// </summary>
		public CitaviEntity Entity { get; private set; }
	}

	#region Subtypes

	[Serializable]
	internal class CategoryData : CitaviEntityData
	{
		#region Fields

		private string _name;
		private string _reservedData;

		/// <summary>
		/// Clone reads this field directly rather than through StaticIds, so checking it for null
		/// never creates a list as a side effect.
		/// </summary>
		internal List<Guid> _staticIds;

		#endregion

		#region ctor

		/// <summary>
		///	Instantiates a new instance of <see cref="CategoryData"/>.
		/// </summary>
		public CategoryData(Category category) : base(category)
		{
		}

		#endregion

		#region Properties

		/// <summary>
		/// The name of the category.
		/// </summary>
		public string Name { get => _name ?? string.Empty; set => _name = value; }

		/// <summary>
		/// Reserved data of the category.
		/// </summary>
		public string ReservedData
		{
			// When the category holds reserved data of its own, that object wins and is serialized
			// through XmlReaderUtility.SaveToString on every read. Only otherwise is the locally
			// stored string returned, and that string may be null.
			get
			{
				var category = (Category)Entity;

				if (category._reservedData == null)
				{
					return _reservedData;
				}

				return XmlReaderUtility.SaveToString(category._reservedData);
			}
			// Blank input is stored as null. For example, "  " reads back as null, not as spaces,
			// when the entity has no reserved data of its own.
			set => _reservedData = string.IsNullOrWhiteSpace(value) ? null : value;
		}

		/// <summary>
		/// EnsureInitialized creates an empty list on first access when the field is null, and
		/// stores only one list even if several threads race, so callers never get null.
		/// </summary>
		public List<Guid> StaticIds => LazyInitializer.EnsureInitialized(ref this._staticIds);
		#endregion

		#region Methods

		/// <summary>
		/// Copies the name into a new instance owned by parent. It also copies the current
		/// ReservedData value, read from this instance, so it becomes the source entity's
		/// serialized XML if that exists. Static ids come from the parent's own value data when the
		/// parent is bound, otherwise from this instance. Either way they go into a new List, so
		/// clone and source never share one.
		/// </summary>
		public CategoryData Clone(Category parent)
		{
			var clone = new CategoryData(parent)
			{
				_name = _name,
				_reservedData = this.ReservedData
			};

			// try to retrieve the id's from the parent
			// aka the cloned category
			if (parent._valueData != null && parent.IsBound)
			{
				// A bound parent with value data must already hold at least one static id; a null
				// or empty list aborts the clone with an exception.
				if (parent._valueData._staticIds == null || !parent._valueData._staticIds.Any())
				{
					throw new Exception("Error while cloning CategoryData for a bound entity. Parent._valueData._staticIds are missing.");
				}

				clone._staticIds = new List<Guid>(parent._valueData._staticIds);
			}
			else
			{
				// A null list stays null here, and StaticIds creates an empty one later on first
				// access.
				clone._staticIds = _staticIds != null ? new List<Guid>(_staticIds) : null;
			}

			return clone;
		}

		/// <summary>
		/// Only Name is compared, ordinally, so a case-only edit such as "Art" to "art" counts as a
		/// change. Reserved data and static ids never show up as changes.
		/// </summary>
		public IEnumerable<CategoryPropertyDescriptor> GetChanges(CategoryData other)
		{
			if (!Name.Equals(other.Name, StringComparison.Ordinal))
			{
				yield return CategoryPropertyDescriptor.Name;
			}
		}

		#endregion
	}

	/// <summary>
	/// Task item values: dates and enum values are stored as they are, and the string getters
	/// coalesce null to empty.
	/// </summary>
	[Serializable]
	internal class TaskItemData : CitaviEntityData
	{
		#region Fields
		private string _assignedTo;
		private DateTime? _assignedOn;
		private string _createdBy;
		/// <summary>
		/// Non-nullable, so a creation time never assigned reads as DateTime.MinValue, while the
		/// assigned-on and due dates can be null.
		/// </summary>
		private DateTime _createdOn;
		private DateTime? _dueDate;
		private string _modifiedBy;
		private DateTime _modifiedOn;
		private string _name;
		private string _notes;
		private TaskImportance _importance;
		private string _reservedData;
		private TaskState _state;
		#endregion


		public TaskItemData(TaskItem taskItem) : base(taskItem)
		{
		}

		#region Properties

		public string AssignedTo { get => _assignedTo ?? string.Empty; set => _assignedTo = value; }

		public DateTime? AssignedOn { get => _assignedOn; set => _assignedOn = value; }

		public string CreatedBy { get => _createdBy ?? string.Empty; set => _createdBy = value; }

		public DateTime CreatedOn { get => _createdOn; set => _createdOn = value; }

		public DateTime? DueDate { get => _dueDate; set => _dueDate = value; }

		public string ModifiedBy { get => _modifiedBy ?? string.Empty; set => _modifiedBy = value; }

		public DateTime ModifiedOn { get => _modifiedOn; set => _modifiedOn = value; }

		public string Name { get => _name ?? string.Empty; set => _name = value; }

		public string Notes { get => _notes ?? string.Empty; set => _notes = value; }

		public TaskImportance Importance { get => _importance; set => _importance = value; }

		/// <summary>
		/// Same precedence as the other ReservedData getters: the task item's own reserved data,
		/// serialized, wins over the stored string.
		/// </summary>
		public string ReservedData
		{
			get
			{
				var entity = (TaskItem)Entity;

				if (entity._reservedData == null)
				{
					return _reservedData;
				}

				return XmlReaderUtility.SaveToString(entity._reservedData);
			}
			set => _reservedData = string.IsNullOrWhiteSpace(value) ? null : value;
		}

		public TaskState State { get => _state; set => _state = value; }
		#endregion

		#region Methods

		/// <summary>
		/// Copies every field one to one into a new instance owned by parent. The exception is
		/// reserved data, taken through the property, which becomes the serialized entity XML when
		/// the source task item has one.
		/// </summary>
		public TaskItemData Clone(TaskItem parent)
		{
			var clone = new TaskItemData(parent)
			{
				_assignedOn = _assignedOn,
				_assignedTo = _assignedTo,
				_createdBy = _createdBy,
				_createdOn = _createdOn,
				_dueDate = _dueDate,
				_importance = _importance,
				_modifiedBy = _modifiedBy,
				_modifiedOn = _modifiedOn,
				_name = _name,
				_notes = _notes,
				_reservedData = this.ReservedData,
				_state = _state
			};

			return clone;
		}


		/// <summary>
		/// Yields descriptors in a fixed order for each differing property: name, due date, notes,
		/// importance, state, assigned-on, assigned-to. Created and modified values and reserved
		/// data are not compared. The sequence is lazy, so nothing is compared until it is
		/// enumerated, and other must not be null by then.
		/// </summary>
		public IEnumerable<TaskItemPropertyDescriptor> GetChanges(TaskItemData other)
		{
			if (!this.Name.Equals(other.Name, StringComparison.Ordinal))
			{
				yield return TaskItemPropertyDescriptor.Name;
			}

			// Nullable equality: two nulls are equal, null against a date differs, and two dates
			// compare by ticks, with DateTime.Equals ignoring Kind.
			if (!this.DueDate.Equals(other.DueDate))
			{
				yield return TaskItemPropertyDescriptor.DueDate;
			}

			if (!this.Notes.Equals(other.Notes, StringComparison.Ordinal))
			{
				yield return TaskItemPropertyDescriptor.Notes;
			}

			if (!this.Importance.Equals(other.Importance))
			{
				yield return TaskItemPropertyDescriptor.Importance;
			}

			if (!this.State.Equals(other.State))
			{
				yield return TaskItemPropertyDescriptor.State;
			}

			if (!this.AssignedOn.Equals(other.AssignedOn))
			{
				yield return TaskItemPropertyDescriptor.AssignedOn;
			}

			// string.Equals without a comparison argument is ordinal, so this matches the other
			// string checks.
			if (!this.AssignedTo.Equals(other.AssignedTo))
			{
				yield return TaskItemPropertyDescriptor.AssignedTo;
			}
		}

		#endregion
	}

	[Serializable]
	internal class SeriesTitleData : CitaviEntityData
	{
		#region Fields

		private string _name;
		private string _notes;
		private bool _protected;
		private string _reservedData;
		private string _standardAbbreviation;
		private string _userAbbreviation1;
		private string _userAbbreviation2;

		#endregion


		public SeriesTitleData(SeriesTitle seriesTitle) : base(seriesTitle)
		{
		}


		public string Name { get => _name ?? string.Empty; set => _name = value; }

		public string Notes { get => _notes ?? string.Empty; set => _notes = value; }

		/// <summary>
		/// Plain bool defaulting to false; Clone copies it and GetChanges compares it like the
		/// strings.
		/// </summary>
		public bool Protected { get => _protected; set => _protected = value; }

		public string ReservedData
		{
			get
			{
				var entity = (SeriesTitle)Entity;

				if (entity._reservedData == null)
				{
					return _reservedData;
				}

				return XmlReaderUtility.SaveToString(entity._reservedData);
			}
			set => _reservedData = string.IsNullOrWhiteSpace(value) ? null : value;
		}

		public string StandardAbbreviation { get => _standardAbbreviation ?? string.Empty; set => _standardAbbreviation = value; }

		public string UserAbbreviation1 { get => _userAbbreviation1 ?? string.Empty; set => _userAbbreviation1 = value; }

		public string UserAbbreviation2 { get => _userAbbreviation2 ?? string.Empty; set => _userAbbreviation2 = value; }


		/// <summary>
		/// All fields are copied as they are, except reserved data, which again comes through the
		/// property.
		/// </summary>
		public SeriesTitleData Clone(SeriesTitle parent)
		{
			var clone = new SeriesTitleData(parent)
			{
				_name = _name,
				_notes = _notes,
				_protected = _protected,
				_reservedData = this.ReservedData,
				_standardAbbreviation = _standardAbbreviation,
				_userAbbreviation1 = _userAbbreviation1,
				_userAbbreviation2 = _userAbbreviation2,
			};

			return clone;
		}


		/// <summary>
		/// Abbreviations are checked first, then name, notes and the protected flag; reserved data
		/// is not compared.
		/// </summary>
		public IEnumerable<SeriesTitlePropertyDescriptor> GetChanges(SeriesTitleData other)
		{
			if (!this.StandardAbbreviation.Equals(other.StandardAbbreviation, StringComparison.Ordinal))
			{
				yield return SeriesTitlePropertyDescriptor.StandardAbbreviation;
			}

			if (!this.UserAbbreviation1.Equals(other.UserAbbreviation1, StringComparison.Ordinal))
			{
				yield return SeriesTitlePropertyDescriptor.UserAbbreviation1;
			}

			if (!this.UserAbbreviation2.Equals(other.UserAbbreviation2, StringComparison.Ordinal))
			{
				yield return SeriesTitlePropertyDescriptor.UserAbbreviation2;
			}

			if (!this.Name.Equals(other.Name, StringComparison.Ordinal))
			{
				yield return SeriesTitlePropertyDescriptor.Name;
			}

			if (!this.Notes.Equals(other.Notes, StringComparison.Ordinal))
			{
				yield return SeriesTitlePropertyDescriptor.Notes;
			}

			if (!this.Protected.Equals(other.Protected))
			{
				yield return SeriesTitlePropertyDescriptor.Protected;
			}
		}
	}

	[Serializable]
	internal class PublisherData : CitaviEntityData
	{
		#region Fields

		private string _name;
		private string _notes;
		private bool _protected;
		private string _reservedData;

		#endregion


		public PublisherData(Publisher publisher) : base(publisher)
		{
		}


		public string Name { get => _name ?? string.Empty; set => _name = value; }

		public string Notes { get => _notes ?? string.Empty; set => _notes = value; }

		public bool Protected { get => _protected; set => _protected = value; }

		public string ReservedData
		{
			get
			{
				var entity = (Publisher)Entity;

				if (entity._reservedData == null)
				{
					return _reservedData;
				}

				return XmlReaderUtility.SaveToString(entity._reservedData);
			}
			set => _reservedData = string.IsNullOrWhiteSpace(value) ? null : value;
		}


		public PublisherData Clone(Publisher parent)
		{
			var clone = new PublisherData(parent)
			{
				_name = _name,
				_notes = _notes,
				_protected = _protected,
				_reservedData = this.ReservedData
			};

			return clone;
		}


		/// <summary>
		/// Yields at most three descriptors, in the order name, notes, protected.
		/// </summary>
		public IEnumerable<PublisherPropertyDescriptor> GetChanges(PublisherData other)
		{
			if (!this.Name.Equals(other.Name, StringComparison.Ordinal))
			{
				yield return PublisherPropertyDescriptor.Name;
			}

			if (!this.Notes.Equals(other.Notes, StringComparison.Ordinal))
			{
				yield return PublisherPropertyDescriptor.Notes;
			}

			if (!this.Protected.Equals(other.Protected))
			{
				yield return PublisherPropertyDescriptor.Protected;
			}
		}
	}

	[Serializable]
	internal class PeriodicalData : CitaviEntityData
	{
		#region Fields

		private string _eissn;
		private string _issn;
		private string _name;
		private string _notes;
		private bool _protected;
		private string _reservedData;
		private string _standardAbbreviation;
		private string _userAbbreviation1;
		private string _userAbbreviation2;

		#endregion


		public PeriodicalData(Periodical periodical) : base(periodical)
		{

		}


		public string Eissn { get => _eissn ?? string.Empty; set => _eissn = value; }

		public string Issn { get => _issn ?? string.Empty; set => _issn = value; }

		public string Name { get => _name ?? string.Empty; set => _name = value; }

		public string Notes { get => _notes ?? string.Empty; set => _notes = value; }

		/// <summary>
		/// An auto-property with no backing field and no null handling. Clone assigns it through
		/// the property, and GetChanges compares it with the type's != operator rather than Equals.
		/// </summary>
		public Pagination Pagination { get; set; }

		public bool Protected { get => _protected; set => _protected = value; }

		public string ReservedData
		{
			get
			{
				var entity = (Periodical)Entity;

				if (entity._reservedData == null)
				{
					return _reservedData;
				}

				return XmlReaderUtility.SaveToString(entity._reservedData);
			}
			set => _reservedData = string.IsNullOrWhiteSpace(value) ? null : value;
		}

		public string StandardAbbreviation { get => _standardAbbreviation ?? string.Empty; set => _standardAbbreviation = value; }

		public string UserAbbreviation1 { get => _userAbbreviation1 ?? string.Empty; set => _userAbbreviation1 = value; }

		public string UserAbbreviation2 { get => _userAbbreviation2 ?? string.Empty; set => _userAbbreviation2 = value; }

		public PeriodicalData Clone(Periodical parent)
		{

			var clone = new PeriodicalData(parent)
			{
				_issn = _issn,
				_eissn = _eissn,
				_name = _name,
				_notes = _notes,
				Pagination = this.Pagination,
				_protected = _protected,
				_reservedData = this.ReservedData,
				_standardAbbreviation = _standardAbbreviation,
				_userAbbreviation1 = _userAbbreviation1,
				_userAbbreviation2 = _userAbbreviation2
			};

			return clone;
		}

		public IEnumerable<PeriodicalPropertyDescriptor> GetChanges(PeriodicalData other)
		{
			if (!this.Eissn.Equals(other.Eissn, StringComparison.Ordinal))
			{
				yield return PeriodicalPropertyDescriptor.Eissn;
			}

			if (!this.Issn.Equals(other.Issn, StringComparison.Ordinal))
			{
				yield return PeriodicalPropertyDescriptor.Issn;
			}

			if (!this.StandardAbbreviation.Equals(other.StandardAbbreviation, StringComparison.Ordinal))
			{
				yield return PeriodicalPropertyDescriptor.StandardAbbreviation;
			}

			if (!this.UserAbbreviation1.Equals(other.UserAbbreviation1, StringComparison.Ordinal))
			{
				yield return PeriodicalPropertyDescriptor.UserAbbreviation1;
			}

			if (!this.UserAbbreviation2.Equals(other.UserAbbreviation2, StringComparison.Ordinal))
			{
				yield return PeriodicalPropertyDescriptor.UserAbbreviation2;
			}

			if (!this.Name.Equals(other.Name, StringComparison.Ordinal))
			{
				yield return PeriodicalPropertyDescriptor.Name;
			}

			if (!this.Notes.Equals(other.Notes, StringComparison.Ordinal))
			{
				yield return PeriodicalPropertyDescriptor.Notes;
			}

			if (this.Pagination != other.Pagination)
			{
				yield return PeriodicalPropertyDescriptor.Pagination;
			}

			if (!this.Protected.Equals(other.Protected))
			{
				yield return PeriodicalPropertyDescriptor.Protected;
			}
		}
	}

	[Serializable]
	internal class LocationData : CitaviEntityData
	{
		#region Fields

		private string _callNumber;
		private LocationType _locationType;
		private ReferencePropertyId _mirrorsReferencePropertyId = ReferencePropertyId.None;
		private string _notes;
		private PreviewBehaviour _previewBehaviour;
		private string _reservedData;

		#endregion


		public LocationData(Location location) : base(location)
		{
		}

		public string CallNumber { get => _callNumber ?? string.Empty; set => _callNumber = value; }


		/// <summary>
		/// Unlike the other strings, FileType has no null-to-empty coalescing. Clone copies it, but
		/// GetChanges never compares it.
		/// </summary>
		public string FileType { get; set; }

		public LocationType LocationType { get => _locationType; set => _locationType = value; }

		public ReferencePropertyId MirrorsReferencePropertyId { get => _mirrorsReferencePropertyId; set => _mirrorsReferencePropertyId = value; }

		public string Notes { get => _notes ?? string.Empty; set => _notes = value; }

		public PreviewBehaviour PreviewBehaviour { get => _previewBehaviour; set => _previewBehaviour = value; }

		public string ReservedData
		{
			get
			{
				var entity = (Location)Entity;

				if (entity._reservedData == null)
				{
					return _reservedData;
				}

				return XmlReaderUtility.SaveToString(entity._reservedData);
			}
			set => _reservedData = string.IsNullOrWhiteSpace(value) ? null : value;
		}


		public LocationData Clone(Location parent)
		{
			var clone = new LocationData(parent)
			{
				_callNumber = _callNumber,
				_locationType = _locationType,
				_mirrorsReferencePropertyId = _mirrorsReferencePropertyId,
				_notes = _notes,
				_previewBehaviour = _previewBehaviour,
				_reservedData = this.ReservedData,
				FileType = this.FileType
			};

			return clone;
		}


		/// <summary>
		/// Strings are compared ordinally, and the other values with their Equals; file type and
		/// reserved data are not compared.
		/// </summary>
		public IEnumerable<LocationPropertyDescriptor> GetChanges(LocationData other)
		{
			if (!this.CallNumber.Equals(other.CallNumber, StringComparison.Ordinal))
			{
				yield return LocationPropertyDescriptor.CallNumber;
			}

			if (!this.LocationType.Equals(other.LocationType))
			{
				yield return LocationPropertyDescriptor.LocationType;
			}

			if (!this.MirrorsReferencePropertyId.Equals(other.MirrorsReferencePropertyId))
			{
				yield return LocationPropertyDescriptor.MirrorsReferenceOnlineAddress;
			}

			if (!this.Notes.Equals(other.Notes, StringComparison.Ordinal))
			{
				yield return LocationPropertyDescriptor.Notes;
			}

			if (!this.PreviewBehaviour.Equals(other.PreviewBehaviour))
			{
				yield return LocationPropertyDescriptor.PreviewBehaviour;
			}
		}
	}

	[Serializable]
	internal class LibraryData : CitaviEntityData
	{
		#region Fields

		private string _abbreviation;
		private string _name;
		private string _notes;
		private string _reservedData;

		#endregion


		public LibraryData(Library library) : base(library)
		{
		}

		public string Abbreviation { get => _abbreviation ?? string.Empty; set => _abbreviation = value; }

		public string Name { get => _name ?? string.Empty; set => _name = value; }

		public string Notes { get => _notes ?? string.Empty; set => _notes = value; }

		public string ReservedData
		{
			get
			{
				var entity = (Library)Entity;

				if (entity._reservedData == null)
				{
					return _reservedData;
				}

				return XmlReaderUtility.SaveToString(entity._reservedData);
			}
			set => _reservedData = string.IsNullOrWhiteSpace(value) ? null : value;
		}

		public LibraryData Clone(Library parent)
		{
			var clone = new LibraryData(parent)
			{
				_abbreviation = _abbreviation,
				_name = _name,
				_notes = _notes,
				_reservedData = this.ReservedData
			};

			return clone;
		}


		/// <summary>
		/// Each string is compared ordinally; for example, "Main" against "main" yields the Name
		/// descriptor.
		/// </summary>
		public IEnumerable<LibraryPropertyDescriptor> GetChanges(LibraryData other)
		{
			if (!this.Abbreviation.Equals(other.Abbreviation, StringComparison.Ordinal))
			{
				yield return LibraryPropertyDescriptor.Abbreviation;
			}

			if (!this.Name.Equals(other.Name, StringComparison.Ordinal))
			{
				yield return LibraryPropertyDescriptor.Name;
			}

			if (!this.Notes.Equals(other.Notes, StringComparison.Ordinal))
			{
				yield return LibraryPropertyDescriptor.Notes;
			}
		}
	}

	[Serializable]
	internal class KeywordData : CitaviEntityData
	{
		#region Fields

		private string _name;
		private string _notes;
		private bool _protected;
		private string _reservedData;

		#endregion


		public KeywordData(Keyword keyword) : base(keyword)
		{
		}


		public string Name { get => _name ?? string.Empty; set => _name = value; }

		public string Notes { get => _notes ?? string.Empty; set => _notes = value; }

		public bool Protected { get => _protected; set => _protected = value; }

		public string ReservedData
		{
			get
			{
				var entity = (Keyword)Entity;

				if (entity._reservedData == null)
				{
					return _reservedData;
				}

				return XmlReaderUtility.SaveToString(entity._reservedData);
			}
			set => _reservedData = string.IsNullOrWhiteSpace(value) ? null : value;
		}


		public KeywordData Clone(Keyword parent)
		{
			var clone = new KeywordData(parent)
			{
				_name = _name,
				_notes = _notes,
				_protected = _protected,
				_reservedData = this.ReservedData
			};

			return clone;
		}


		/// <summary>
		/// Same three checks as publisher data: name, notes and the protected flag.
		/// </summary>
		public IEnumerable<KeywordPropertyDescriptor> GetChanges(KeywordData other)
		{
			if (!this.Name.Equals(other.Name, StringComparison.Ordinal))
			{
				yield return KeywordPropertyDescriptor.Name;
			}

			if (!this.Notes.Equals(other.Notes, StringComparison.Ordinal))
			{
				yield return KeywordPropertyDescriptor.Notes;
			}

			if (!this.Protected.Equals(other.Protected))
			{
				yield return KeywordPropertyDescriptor.Protected;
			}
		}
	}

	[Serializable]
	internal class EntityLinkData : CitaviEntityData
	{
		#region Fields

		private string _indication;
		private string _notes;
		private EntityLinkRelationType _relationType;
		private string _reservedData;
		private string _sourceData;
		private string _targetData;

		#endregion


		public EntityLinkData(EntityLink entityLink) : base(entityLink)
		{
		}

		public string Indication { get => _indication ?? string.Empty; set => _indication = value; }

		public string Notes { get => _notes ?? string.Empty; set => _notes = value; }

		public EntityLinkRelationType RelationType { get => _relationType; set => _relationType = value; }

		public string ReservedData
		{
			get
			{
				var entity = (EntityLink)Entity;

				if (entity._reservedData == null)
				{
					return _reservedData;
				}

				return XmlReaderUtility.SaveToString(entity._reservedData);
			}
			set => _reservedData = string.IsNullOrWhiteSpace(value) ? null : value;
		}

		public string SourceData { get => _sourceData ?? string.Empty; set => _sourceData = value; }

		public string TargetData { get => _targetData ?? string.Empty; set => _targetData = value; }


		/// <summary>
		/// Source and target data strings are copied along with the other fields; the clone belongs
		/// to parent, not to this instance's entity.
		/// </summary>
		public EntityLinkData Clone(EntityLink parent)
		{
			var clone = new EntityLinkData(parent)
			{
				_sourceData = _sourceData,
				_indication = _indication,
				_notes = _notes,
				_targetData = _targetData,
				_relationType = _relationType,
				_reservedData = this.ReservedData
			};

			return clone;
		}

		/// <summary>
		/// RelationType is compared with != and the strings with ordinal Equals. Null source or
		/// target data equals an empty string here because of the coalescing getters.
		/// </summary>
		public IEnumerable<EntityLinkPropertyDescriptor> GetChanges(EntityLinkData other)
		{
			if (!this.Indication.Equals(other.Indication, StringComparison.Ordinal))
			{
				yield return EntityLinkPropertyDescriptor.Indication;
			}

			if (!this.Notes.Equals(other.Notes, StringComparison.Ordinal))
			{
				yield return EntityLinkPropertyDescriptor.Notes;
			}

			if (this.RelationType != other.RelationType)
			{
				yield return EntityLinkPropertyDescriptor.RelationType;
			}

			if (!this.SourceData.Equals(other.SourceData, StringComparison.Ordinal))
			{
				yield return EntityLinkPropertyDescriptor.SourceData;
			}

			if (!this.TargetData.Equals(other.TargetData, StringComparison.Ordinal))
			{
				yield return EntityLinkPropertyDescriptor.TargetData;
			}
		}
	}
	#endregion
}
