/*
 * Periodical entity that keeps its field values in a PeriodicalData instance and exposes them
 * through setters that skip unchanged values and raise tracked change notifications; most setters
 * also clean the input first. Its key is the full name built by FormatFullName from standard
 * abbreviation, name and ISSN. The Name and StandardAbbreviation setters check that key for
 * uniqueness and rekey the project collection before they store the value. FullName is cached and
 * rebuilt lazily whenever _updateFullName is set. Merge folds other periodicals into this one by
 * moving their references and filling fields, then removes them from the project.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml;
using Newtonsoft.Json;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Serialization;
using ZenlaNia.Collections;
using ZenlaNia.Resources;
using StringComparison = System.StringComparison;

namespace ZenlaNia.Citavi
{
	[DataContract]
	public sealed class Periodical : CitaviKeyedEntity, ICitaviKeyedEntity<Periodical>, IProjectEntity<Periodical>, ICitaviEntity<Periodical>, ICitaviEntity, IComparable, IComparable<Periodical>, IResortAfterItemChange<Periodical>
	{
		#region Variables

		/// <summary>
		/// Holds every persisted field value. The properties read and write through it, and
		/// ReplaceContentByEditItem swaps it for a clone of the edit copy.
		/// </summary>
		internal PeriodicalData _valueData;

		/// <summary>
		/// Built lazily by References, and only for a bound periodical, from the project's
		/// PeriodicalReferencesCache.
		/// </summary>
		[NonSerialized]
		internal KeyedEntityReferenceCollection<Periodical> _references;

		/// <summary>
		/// Parsed form of _valueData.ReservedData, created on the first read of ReservedData.
		/// </summary>
		[NonSerialized]
		internal XmlDocument _reservedData;
		/// <summary>
		/// Cached FullName, valid only while _updateFullName is false. Setters that touch a key
		/// part set the flag, so the next FullName read rebuilds the string.
		/// </summary>
		[NonSerialized]
		string _fullName = string.Empty;
		[NonSerialized]
		internal bool _updateFullName = true;
		#endregion

		#region Events

		[Obsolete("Use standard PropertyChanged event from INotifyPropertyChanged. This event will be removed in a future version.")]
		[field: NonSerialized]
		public event PropertyChangedEventHandler<Periodical> LegacyPropertyChanged;

		/// <summary>
		/// Central notification path. When track is true, modification info is updated and the
		/// change is recorded even while notifications are suspended; suspension only skips raising
		/// the events. Legacy subscribers get converted args through Environment.SendEvent.
		/// </summary>
		void OnPropertyChanged(CitaviPropertyChangedEventArgs e, bool track)
		{
			if (track)
			{
				UpdateModificationInfo(true);
				TrackModification(e);
			}

			if (IsPropertyChangeNotificationSuspended)
			{
				return;
			}

			RaisePropertyChanged(e);

			if (LegacyPropertyChanged != null)
			{
				var legacyArgs = e.ToLegacy<Periodical>();
				Environment.SendEvent(d => LegacyPropertyChanged(this, legacyArgs));
			}
		}

		/// <summary>
		/// Tracked change with no triggering collection or property event; the public setters use
		/// this overload.
		/// </summary>
		void OnPropertyChanged(PeriodicalPropertyDescriptor property, object oldValue)
		{
			OnPropertyChanged(property, oldValue, (ICollectionChangedEventArgs)null, (IPropertyChangedEventArgs)null, true);
		}

		/// <summary>
		/// A null descriptor or a null PropertyEnum yields an empty property name in the event
		/// args.
		/// </summary>
		void OnPropertyChanged(PeriodicalPropertyDescriptor property, object oldValue, ICollectionChangedEventArgs collectionChangedTrigger, IPropertyChangedEventArgs propertyChangedTrigger, bool track)
		{
			string propertyName = property?.PropertyEnum?.ToString() ?? string.Empty;
			var e = new CitaviPropertyChangedEventArgs(propertyName, property, oldValue, collectionChangedTrigger, propertyChangedTrigger);

			OnPropertyChanged(e, track);
		}

		#endregion

		#region Constructor
		/// <summary>
		/// Chains to the named constructor with an empty name.
		/// </summary>
		public Periodical(Project project) : this(project, string.Empty)
		{
		}

		/// <summary>
		/// The name is cleaned and stored directly, without the Validate and ChangeKey steps that
		/// the Name setter performs.
		/// </summary>
		public Periodical(Project project, string name) : base(project)
		{
			_valueData = new PeriodicalData(this);
			_valueData.Name = PeriodicalPropertyDescriptor.Name.Clean(name);
		}
		/// <summary>
		/// Starts with empty field data; how the id is used is left to the base constructor.
		/// </summary>
		internal Periodical(Project project, Guid id, bool createNewId) : base(project, id, createNewId)
		{
			_valueData = new PeriodicalData(this);
		}

		/// <summary>
		/// Used by Json.NET deserialization; passes createNewId as false to the base.
		/// </summary>
		[JsonConstructor]
		internal Periodical(Project project, Guid id) : base(project, id, false)
		{
			_valueData = new PeriodicalData(this);
		}
		/// <summary>
		/// Copies the template's data into a new PeriodicalData owned by this instance. Creation
		/// and modification info is taken from the template unless a new id and fresh info were
		/// both requested; e.g. CreateNewId true with UpdateCreationAndModificationInfo false still
		/// copies it.
		/// </summary>
		internal Periodical(Project project, Periodical template, CitaviEntityCloneOptions options) : base(project, template.Id, options.CreateNewId)
		{
			_valueData = template._valueData.Clone(this);

			if (!options.CreateNewId || !options.UpdateCreationAndModificationInfo)
			{
				CloneCreationAndModificationInfo(template);
			}
		}
		#endregion

		#region Properties

		public string Eissn
		{
			get => _valueData.Eissn;
			set
			{
				// Cleaning runs before the ordinal comparison, so an input that cleans to the
				// stored value raises no event.
				value = PeriodicalPropertyDescriptor.Eissn.Clean(value);

				if (value.Equals(_valueData.Eissn, StringComparison.Ordinal)) { return; }
				_updateFullName = true;

				var oldvalue = _valueData.Eissn;

				_valueData.Eissn = value;

				OnPropertyChanged(PeriodicalPropertyDescriptor.Eissn, oldvalue);
			}
		}

		/// <summary>
		/// Example: abbreviation "J Chem" with name "Journal of Chemistry" gives "J Chem (Journal
		/// of Chemistry)". The ISSN appears only when both of the other parts are empty.
		/// </summary>
		public override string FullName
		{
			get
			{
				if (_updateFullName)
				{
					_fullName = FormatFullName(_valueData.StandardAbbreviation, _valueData.Name, _valueData.Issn);
					_updateFullName = false;
				}
				return _fullName;
			}
		}

		/// <summary>
		/// Bound means contained in the project's Periodicals collection. Validation, rekeying and
		/// reference caching apply only in that case.
		/// </summary>
		public override bool IsBound { get => Project.Periodicals.Contains(this); }

		public string Issn
		{
			get => _valueData.Issn;
			// Only marks FullName stale; unlike Name and StandardAbbreviation, this setter neither
			// validates nor calls ChangeKey.
			set
			{
				value = PeriodicalPropertyDescriptor.Issn.Clean(value);

				if (value.Equals(_valueData.Issn, StringComparison.Ordinal)) { return; }
				_updateFullName = true;

				var oldvalue = _valueData.Issn;

				_valueData.Issn = value;

				OnPropertyChanged(PeriodicalPropertyDescriptor.Issn, oldvalue);
			}
		}

		public string Name
		{
			get => _valueData.Name;
			set
			{
				value = PeriodicalPropertyDescriptor.Name.Clean(value);

				if (value.Equals(_valueData.Name, StringComparison.Ordinal)) { return; }

				// Order matters: Validate and ChangeKey run before the value is stored, so an
				// empty or duplicate key throws ConstraintException and leaves the entity
				// unchanged. The key is computed with an empty ISSN.
				Validate(_valueData.StandardAbbreviation, value, string.Empty);
				ChangeKey(FormatFullName(_valueData.StandardAbbreviation, value, string.Empty));

				_updateFullName = true;

				var oldvalue = _valueData.Name;

				_valueData.Name = value;

				OnPropertyChanged(PeriodicalPropertyDescriptor.Name, oldvalue);
			}
		}

		public string Notes
		{
			get => _valueData.Notes;
			set
			{
				value = PeriodicalPropertyDescriptor.Notes.Clean(value);

				// CompareOrdinal also accepts a null stored value without throwing.
				if (string.CompareOrdinal(value, _valueData.Notes) == 0) { return; }

				var oldvalue = _valueData.Notes;

				_valueData.Notes = value;

				OnPropertyChanged(PeriodicalPropertyDescriptor.Notes, oldvalue);
			}
		}

		public Pagination Pagination
		{
			get => _valueData.Pagination;
			set
			{
				// Pagination is neither cleaned nor validated; a plain equality check decides
				// whether anything changes.
				if (value == _valueData.Pagination) { return; }
				
				var oldvalue = _valueData.Pagination;

				_valueData.Pagination = value;

				OnPropertyChanged(PeriodicalPropertyDescriptor.Pagination, oldvalue);
			}
		}

		public bool Protected
		{
			get => _valueData.Protected;
			set
			{
				if (value == _valueData.Protected) { return; }

				var oldvalue = _valueData.Protected;

				_valueData.Protected = value;

				OnPropertyChanged(PeriodicalPropertyDescriptor.Protected, oldvalue);
			}
		}

		/// <summary>
		/// For an unbound periodical, each read returns a new empty collection that is not cached.
		/// For a bound one, the collection is created once and filled in bulk from the project
		/// cache while its notifications are suspended.
		/// </summary>
		public KeyedEntityReferenceCollection<Periodical> References
		{
			get
			{
				if (!IsBound)
				{
					return new KeyedEntityReferenceCollection<Periodical>(this);
				}
				if (_references is null)
				{
					_references = new KeyedEntityReferenceCollection<Periodical>(this);
					_references.SuspendNotification();

					if (Project.PeriodicalReferencesCache.TryGetValue(this, out var references))
					{
						_references.InitializeBulk(references);
					}
					_references.ResumeNotification(false, false);
				}
				return _references;
			}
		}

		/// <summary>
		/// Parsed lazily and cached. Returns null when the raw data is empty. Returns null when
		/// parsing fails, after reporting the exception to telemetry without rethrowing.
		/// </summary>
		internal XmlDocument ReservedData
		{
			get
			{
				if (_reservedData != null)
				{
					return _reservedData;
				}
				string reservedData = _valueData.ReservedData;
				if (string.IsNullOrEmpty(reservedData))
				{
					return null;
				}
				try
				{

					_reservedData = new XmlDocument();
					_reservedData.LoadFromString(reservedData);

					return _reservedData;
				}
				catch (Exception exception)
				{
					Telemetry.TrackException(exception, SeverityLevel.Error, ExceptionFlow.Eat);
					return null;
				}
			}
		}

		public string StandardAbbreviation
		{
			get => _valueData.StandardAbbreviation;
			set
			{
				value = PeriodicalPropertyDescriptor.StandardAbbreviation.Clean(value);

				if (value.Equals(_valueData.StandardAbbreviation, StringComparison.Ordinal)) { return; }

				// Mirrors the Name setter: the new abbreviation is validated and keyed together
				// with the current name before it is stored.
				Validate(value, _valueData.Name, string.Empty);
				ChangeKey(FormatFullName(value, _valueData.Name, string.Empty));

				_updateFullName = true;

				var oldvalue = _valueData.StandardAbbreviation;

				_valueData.StandardAbbreviation = value;

				OnPropertyChanged(PeriodicalPropertyDescriptor.StandardAbbreviation, oldvalue);
			}
		}

		/// <summary>
		/// Falls back to Name when no standard abbreviation is set.
		/// </summary>
		public string StandardAbbreviationAuto
		{
			get
			{
				if (string.IsNullOrEmpty(_valueData.StandardAbbreviation))
				{
					return _valueData.Name;
				}
				return _valueData.StandardAbbreviation;
			}
		}

		public string UserAbbreviation1
		{
			get => _valueData.UserAbbreviation1;
			set
			{
				value = PeriodicalPropertyDescriptor.UserAbbreviation1.Clean(value);

				if (string.CompareOrdinal(value, _valueData.UserAbbreviation1) == 0) { return; }

				var oldvalue = _valueData.UserAbbreviation1;

				_valueData.UserAbbreviation1 = value;

				OnPropertyChanged(PeriodicalPropertyDescriptor.UserAbbreviation1, oldvalue);
			}
		}

		/// <summary>
		/// Fallback chain: UserAbbreviation1, then the standard abbreviation, then the name.
		/// </summary>
		public string UserAbbreviation1Auto
		{
			get
			{
				if (string.IsNullOrEmpty(_valueData.UserAbbreviation1))
				{
					return StandardAbbreviationAuto;
				}
				return _valueData.UserAbbreviation1;
			}
		}

		public string UserAbbreviation2
		{
			get => _valueData.UserAbbreviation2;
			set
			{
				value = PeriodicalPropertyDescriptor.UserAbbreviation2.Clean(value);

				if (string.CompareOrdinal(value, _valueData.UserAbbreviation2) == 0) { return; }

				var oldvalue = _valueData.UserAbbreviation2;

				_valueData.UserAbbreviation2 = value;

				OnPropertyChanged(PeriodicalPropertyDescriptor.UserAbbreviation2, oldvalue);
			}
		}

		/// <summary>
		/// The chain continues from UserAbbreviation2 to UserAbbreviation1Auto; e.g. with only Name
		/// set, this returns the name.
		/// </summary>
		public string UserAbbreviation2Auto
		{
			get
			{
				if (string.IsNullOrEmpty(_valueData.UserAbbreviation2))
				{
					return UserAbbreviation1Auto;
				}
				return _valueData.UserAbbreviation2;
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Rekeys this entry in the project collection. Skipped when unbound, or when the current
		/// key (FullName, rebuilt if stale) already equals newKey.
		/// </summary>
		internal override void ChangeKey(string newKey)
		{
			if (!IsBound || Key.Equals(newKey, StringComparison.Ordinal)) { return; }
			Project.Periodicals.ChangeKey(this, newKey);
		}

		/// <summary>
		/// When both name and abbreviation are empty, the Name setter assigns the localized
		/// placeholder, so that value goes through validation and rekeying.
		/// </summary>
		internal override void CheckRequiredProperties()
		{
			if (string.IsNullOrEmpty(_valueData.Name) && string.IsNullOrEmpty(_valueData.StandardAbbreviation))
			{
				Name = Strings.NoInformation;
			}

			base.CheckRequiredProperties();
		}

		public int CompareTo(Periodical other)
		{
			return Compare(this, other);
		}

		/// <summary>
		/// Nulls sort first and two nulls are equal; otherwise ordering is delegated to the
		/// FullName descriptor.
		/// </summary>
		public static int Compare(Periodical x, Periodical y)
		{
			if (x is null)
			{
				return y is null ? 0 : -1;
			}
			if (y is null)
			{
				return 1;
			}

			return PeriodicalPropertyDescriptor.FullName.Compare(x, y);
		}

		/// <summary>
		/// Yields the enum of each string key property whose value differed and was copied. The
		/// copy happens only as the sequence is enumerated, so callers must iterate it for any
		/// change to take place.
		/// </summary>
		internal IEnumerable<Enum> CopyKeyPropertyValuesFrom(Periodical periodical)
		{
			foreach (var propertyDescriptor in PeriodicalPropertyDescriptor.GetPropertyDescriptors().Where(item => item.IsPartOfKey))
			{
				if (propertyDescriptor.DataType == typeof(string))
				{
					var value = (string)propertyDescriptor.GetValue(this);
					var copyValue = (string)propertyDescriptor.GetValue(periodical);

					if (!value.Equals(copyValue, StringComparison.Ordinal))
					{
						propertyDescriptor.SetValue(this, copyValue);
						yield return propertyDescriptor.PropertyEnum;
					}
				}
			}
		}

		/// <summary>
		/// With an empty name, the result is the abbreviation, else the ISSN, else empty. With a
		/// name, the result is the name alone or "abbreviation (name)", and the ISSN is ignored.
		/// </summary>
		public static string FormatFullName(string standardAbbreviation, string name, string issn)
		{
			if (string.IsNullOrEmpty(name))
			{
				return string.IsNullOrEmpty(standardAbbreviation) ? string.IsNullOrEmpty(issn) ? string.Empty : issn : standardAbbreviation;
			}
			else
			{
				if (string.IsNullOrEmpty(standardAbbreviation))
				{
					return name;
				}
				else
				{
					return $"{standardAbbreviation} ({name})";
				}
			}
		}

		public object GetValue(PeriodicalPropertyId propertyId)
		{
			var propertyDescriptor = PeriodicalPropertyDescriptor.GetPropertyDescriptor(propertyId);
			return propertyDescriptor.GetValue(this);
		}

		public void Merge(Periodical periodicalToBeDiscarded)
		{
			Merge(new List<Periodical> { periodicalToBeDiscarded });
		}

		/// <summary>
		/// Requires this periodical to be bound and absent from the list. Listed periodicals that
		/// are not in the project are skipped entirely. For each property, the first periodical in
		/// list order whose value is actually taken wins.
		/// </summary>
		public void Merge(IList<Periodical> periodicalsToBeDiscarded)
		{
			if (!IsBound)
			{
				throw new InvalidOperationException($"This periodical is not part of the project's {nameof(ProjectPeriodicalCollection)}.");
			}
			if (periodicalsToBeDiscarded.Contains(this))
			{
				throw new InvalidOperationException($"Cannot merge this periodical with a {nameof(ProjectPeriodicalCollection)} which contains this periodical.");
			}

			// Key properties are included; MergePropertyValues fills them only when the new key
			// collides with no other periodical.
			var integratedProperties = PeriodicalPropertyDescriptor.GetPropertyDescriptors().Where(
				propertyDescriptor =>
					propertyDescriptor.CanSetValue
				);
			// Properties already filled from an earlier periodical in the list.
			var mergedProperties = new List<PeriodicalPropertyDescriptor>();

			try
			{
				// Reference moves happen under suspended notification; the finally block resumes
				// it even if a merge step throws.
				References.SuspendNotification();

				foreach (var periodical in periodicalsToBeDiscarded)
				{
					if (!Project.Periodicals.Contains(periodical))
					{
						continue;
					}

					MergeReferences(periodical);

					foreach (var property in integratedProperties)
					{
						if (mergedProperties.Contains(property))
						{
							// Only the first value for this property is relevant -> skip other periodicals.
							continue;
						}

						if (MergePropertyValues(periodical, property))
						{
							mergedProperties.Add(property);
						}
					}
				}
			}
			finally
			{
				References.ResumeNotification(true, false);
			}

			// Removal waits until all merging is done, so the discarded periodicals' keys still
			// exist in the collection while MergePropertyValues checks for collisions.
			Project.Periodicals.RemoveRange(periodicalsToBeDiscarded);
			_updateFullName = true;
		}

		/// <summary>
		/// Returns true only when a value was taken from periodical. Key parts are filled only if
		/// empty here and the resulting key is free. Other strings are filled only if empty.
		/// Differing notes are appended, and Protected can only be switched on.
		/// </summary>
		internal bool MergePropertyValues(Periodical periodical, PeriodicalPropertyDescriptor property)
		{
			switch (property.PropertyId)
			{
				case PeriodicalPropertyId.Issn:
				{
					// A key collision with the discarded periodical itself is tolerated here,
					// since the Issn setter performs no uniqueness check that could throw.
					if (string.IsNullOrEmpty(Issn) && !string.IsNullOrEmpty(periodical.Issn))
					{
						var key = FormatFullName(StandardAbbreviation, Name, periodical.Issn);
						var existingPeriodical = Project.Periodicals.FindKey(key);

						if (existingPeriodical != null && existingPeriodical != this && existingPeriodical != periodical)
						{
							return false;
						}

						Issn = periodical.Issn;
						return true;
					}
				}
				return false;
				case PeriodicalPropertyId.Name:
				{
					if (string.IsNullOrEmpty(Name) && !string.IsNullOrEmpty(periodical.Name))
					{
						// Checked before assigning, since the Name setter would throw a
						// ConstraintException on a duplicate key, also on the key of the
						// periodical to be discarded, which is removed only after the merge.
						var key = FormatFullName(StandardAbbreviation, periodical.Name, Issn);
						var existingPeriodical = Project.Periodicals.FindKey(key);

						if (existingPeriodical != null && existingPeriodical != this)
						{
							return false;
						}

						Name = periodical.Name;
						return true;
					}
				}
				return false;
				case PeriodicalPropertyId.Notes:
				{
					if (!string.IsNullOrEmpty(periodical.Notes))
					{
						if (string.IsNullOrEmpty(Notes))
						{
							Notes = periodical.Notes;
							return true;
						}

						// Identical notes are skipped; differing ones are joined by a blank line,
						// e.g. "A" and "B" become "A\r\n\r\nB".
						if (!Notes.Equals(periodical.Notes, StringComparison.Ordinal))
						{
							Notes += "\r\n\r\n" + periodical.Notes;
							return true;
						}
					}
				}
				return false;
				case PeriodicalPropertyId.Protected:
				{
					if (!Protected && periodical.Protected)
					{
						Protected = true;
						return true;
					}
				}
				return false;
				case PeriodicalPropertyId.StandardAbbreviation:
				{
					if (string.IsNullOrEmpty(StandardAbbreviation) && !string.IsNullOrEmpty(periodical.StandardAbbreviation))
					{
						// The same pre-check as for Name, because the StandardAbbreviation setter
						// validates the key and would throw on a collision.
						var key = FormatFullName(periodical.StandardAbbreviation, Name, Issn);
						var existingPeriodical = Project.Periodicals.FindKey(key);

						if (existingPeriodical != null && existingPeriodical != this)
						{
							return false;
						}

						StandardAbbreviation = periodical.StandardAbbreviation;
						return true;
					}
				}
				return false;
				case PeriodicalPropertyId.UserAbbreviation1:
				{
					if (string.IsNullOrEmpty(UserAbbreviation1) && !string.IsNullOrEmpty(periodical.UserAbbreviation1))
					{
						UserAbbreviation1 = periodical.UserAbbreviation1;
						return true;
					}
				}
				return false;
				case PeriodicalPropertyId.UserAbbreviation2:
				{
					if (string.IsNullOrEmpty(UserAbbreviation2) && !string.IsNullOrEmpty(periodical.UserAbbreviation2))
					{
						UserAbbreviation2 = periodical.UserAbbreviation2;
						return true;
					}
				}
				return false;
				default:
				{
					return false;
				}
			}
		}

		/// <summary>
		/// Takes a snapshot with ToList before reassigning, so the loop does not iterate the live
		/// collection. Returns the moved references, or null when periodical is null.
		/// </summary>
		internal List<Reference> MergeReferences(Periodical periodical)
		{
			if (periodical is null || periodical.References is null) { return null; }

			var references = periodical.References.ToList();

			foreach (var reference in references)
			{
				reference.Periodical = this;
			}
			return references;
		}

		internal override void ReleaseEvents()
		{
			ReleaseBaseEvents();
			LegacyPropertyChanged = null;
		}

		/// <summary>
		/// If the edit copy differs, this validates and rekeys against the edit copy's name and
		/// abbreviation before replacing the data with a clone. It then raises one tracked
		/// notification per changed property, with a null old value. A ConstraintException from
		/// Validate leaves the entity unchanged.
		/// </summary>
		public void ReplaceContentByEditItem(Periodical editItem, out bool change)
		{
			var properties = _valueData.GetChanges(editItem._valueData).ToList();
			
			change = properties.Any();

			if (change)
			{
				Validate(editItem._valueData.StandardAbbreviation, editItem._valueData.Name, string.Empty);
				ChangeKey(FormatFullName(editItem._valueData.StandardAbbreviation, editItem._valueData.Name, string.Empty));
				_updateFullName = true;

				_valueData = editItem._valueData.Clone(this);

				foreach (var property in properties)
				{
					OnPropertyChanged(property, null);
				}
			}
		}

		public void SetValue(PeriodicalPropertyId propertyId, object value)
		{
			var propertyDescriptor = PeriodicalPropertyDescriptor.GetPropertyDescriptor(propertyId);
			propertyDescriptor.SetValue(this, value);
		}


		/// <summary>
		/// Writes the given pairs in one call (see the IEnumerable overload).
		/// </summary>
		internal void UpdateMultiUserChanges(params Persistence.PropertyValuePair<Periodical>[] propertyValues) => UpdateMultiUserChanges((IEnumerable<Persistence.PropertyValuePair<Periodical>>)propertyValues);

		/// <summary>
		/// Applies values from other users' changes, and Id is never overwritten. Properties
		/// without a table field go through the descriptor's SetValue. Properties with one are
		/// written via SetValueFromDb, bypassing the setters, and get a tracked notification with
		/// the old value read before the write.
		/// </summary>
		internal void UpdateMultiUserChanges(IEnumerable<Persistence.PropertyValuePair<Periodical>> propertyValues)
		{
			foreach (var p in propertyValues)
			{
				var property = (PeriodicalPropertyDescriptor)p.Property;
				
				if (property == PeriodicalPropertyDescriptor.Id) { continue; }
				
				var fieldDescriptor = property.CorrespondingTableFieldDescriptor;
				if (fieldDescriptor is null)
				{
					property.SetValue(this, p.Value);
					continue;
				}

				var oldValue = GetValue(property.PropertyId);

				fieldDescriptor.SetValueFromDb(this, p.Value);

				_updateFullName = true;

				OnPropertyChanged(property, oldValue);
			}
		}

		/// <summary>
		/// Does nothing when unbound. Throws ConstraintException when all three parts are empty, or
		/// when the formatted key already belongs to another periodical in the project.
		/// </summary>
		void Validate(string standardAbbreviation, string name, string issn)
		{
			if (!IsBound) { return; }

			if (!ValidateFieldValues(standardAbbreviation, name, issn))
			{
				throw new ConstraintException("Either Name or Standard Abbreviation must not be empty.");
			}

			var formatedName = FormatFullName(standardAbbreviation, name, issn);
			var existingPeriodical = Project.Periodicals.FindKey(formatedName);

			if (existingPeriodical != null && existingPeriodical != this)
			{
				throw new ConstraintException($"Name and Standard Abbreviation of periodical \"{formatedName}\" is not unique.");
			}
		}

		bool ValidateFieldValues(string standardAbbreviation, string name, string issn)
		{
			if (string.IsNullOrEmpty(standardAbbreviation) && string.IsNullOrEmpty(name) && string.IsNullOrEmpty(issn))
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Lazily pairs each incoming value with whether it would change this entity. It chooses
		/// between the descriptor and the table field the same way UpdateMultiUserChanges does, and
		/// skips Id likewise.
		/// </summary>
		internal IEnumerable<(Persistence.PropertyValuePair<Periodical> PropertyValuePair, bool WillUpdate)> WillUpdateMultiUserChanges(IEnumerable<Persistence.PropertyValuePair<Periodical>> propertyValues)
		{
			foreach (var p in propertyValues)
			{
				var property = (PeriodicalPropertyDescriptor)p.Property;

				if (property == PeriodicalPropertyDescriptor.Id) { continue; }

				var fieldDescriptor = (PeriodicalTableFieldDescriptor)property.CorrespondingTableFieldDescriptor;
				if (fieldDescriptor is null)
				{
					yield return (p, property.WillUpdate(this, p.Value));
					continue;
				}

				yield return (p, fieldDescriptor.WillUpdate(this, p.Value));
			}
		}
		#endregion

		#region Interface

		/// <summary>
		/// Explicit interface event backed by the base's _entityPropertyChanged field.
		/// </summary>
		event EventHandler ICitaviEntity.PropertyChanged
		{
			add => _entityPropertyChanged += value;
			remove => _entityPropertyChanged -= value;
		}

		/// <summary>
		/// Entity link changes raise an untracked notification that carries the collection trigger.
		/// </summary>
		void ICitaviEntity.EntityLinkChanged(EntityLink entityLink, CollectionChangedEventArgs<EntityLink> trigger)
		{
			OnPropertyChanged(PeriodicalPropertyDescriptor.EntityLinks, null, trigger, null, false);
		}

		/// <summary>
		/// Objects that are not a Periodical are compared through GetEntityCompareValue.
		/// </summary>
		int IComparable.CompareTo(object obj)
		{
			if (obj is Periodical periodical)
			{
				return CompareTo(periodical);
			}

			var item = obj as ICitaviEntity;
			return GetEntityCompareValue(this).CompareTo(GetEntityCompareValue(item));
		}

		CitaviEntityCollection<Periodical> IProjectEntity<Periodical>.ProjectCollection { get => Project.Periodicals; }

		/// <summary>
		/// Entity link changes do not affect sort order, so resorting is suppressed for them and
		/// for nothing else.
		/// </summary>
		bool IResortAfterItemChange<Periodical>.SuppressResort(PropertyChangedEventArgs<Periodical> e)
		{
			if (!(e.Property is PeriodicalPropertyDescriptor propertyDescriptor))
			{
				return false;
			}

			if (propertyDescriptor.PropertyId == PeriodicalPropertyId.EntityLinks)
			{
				return true;
			}

			return false;
		}

		#endregion

		#region Data Contract

		/// <summary>
		/// Deserialized values bypass the setters, so the cached FullName is invalidated before
		/// they arrive.
		/// </summary>
		[OnDeserializing]
		void OnDeserializing(StreamingContext context) => _updateFullName = true;

		/// <summary>
		/// Serialization accessors clean the values and store them directly, with no validation,
		/// rekeying or notifications.
		/// </summary>
		[CitaviDataMember]
		string DataContractEissn
		{
			get => _valueData.Eissn;
			set
			{
				value = PeriodicalPropertyDescriptor.Eissn.Clean(value);
				_valueData.Eissn = value;
			}
		}

		[CitaviDataMember]
		string DataContractIssn
		{
			get => _valueData.Issn;
			set
			{
				value = PeriodicalPropertyDescriptor.Issn.Clean(value);
				_valueData.Issn = value;
			}
		}

		[CitaviDataMember]
		string DataContractName
		{
			get => _valueData.Name;
			set
			{
				value = PeriodicalPropertyDescriptor.Name.Clean(value);
				_valueData.Name = value;
			}
		}

		[CitaviDataMember]
		string DataContractNotes
		{
			get => _valueData.Notes;
			set
			{
				value = PeriodicalPropertyDescriptor.Notes.Clean(value);
				_valueData.Notes = value;
			}
		}

		[CitaviDataMember]
		Pagination DataContractPagination { get => _valueData.Pagination; set => _valueData.Pagination = value; }

		[CitaviDataMember]
		bool DataContractProtected { get => _valueData.Protected; set => _valueData.Protected = value; }

		[CitaviDataMember]
		string DataContractStandardAbbreviation
		{
			get => _valueData.StandardAbbreviation;
			set
			{
				value = PeriodicalPropertyDescriptor.StandardAbbreviation.Clean(value);
				_valueData.StandardAbbreviation = value;
			}
		}

		[CitaviDataMember]
		string DataContractUserAbbreviation1
		{
			get => _valueData.UserAbbreviation1;
			set
			{
				value = PeriodicalPropertyDescriptor.UserAbbreviation1.Clean(value);
				_valueData.UserAbbreviation1 = value;
			}
		}

		[CitaviDataMember]
		string DataContractUserAbbreviation2
		{
			get => _valueData.UserAbbreviation2;
			set
			{
				value = PeriodicalPropertyDescriptor.UserAbbreviation2.Clean(value);
				_valueData.UserAbbreviation2 = value;
			}
		}

		#endregion
	}
}
