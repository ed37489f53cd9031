/*
 * Models one series title of a project, with a name, standard abbreviation, notes, protected flag
 * and two user abbreviations held in a value-data object, plus a collection of person editors and
 * a lazily built reverse collection of references. Its key within the project's series title
 * collection is FormatFullName of abbreviation and name. So the Name and StandardAbbreviation
 * setters validate the pair when bound, re-key the entity, mark the cached full name stale and
 * then raise a tracked property change. Merge folds other titles into this one and removes them,
 * ReplaceContentByEditItem adopts an edit copy's state, and the multi-user methods apply or
 * preview externally written values. The DataContract properties serve serialization and write
 * straight into the value data.
 */
namespace ZenlaNia.Citavi
{
	#region Using Directives

	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Data;
	using System.Linq;
	using System.Runtime.Serialization;
	using System.Xml;

	using ZenlaNia.ApplicationInsights;

	using ZenlaNia.Citavi.Metadata;

	using ZenlaNia.Collections;

	using ZenlaNia.Citavi.Persistence;
	using ZenlaNia.Citavi.Serialization;

	using static System.StringComparer;
	using System.Threading;

	#endregion Using Directives

	/// <summary>
	/// Represents a SeriesTitle of a Reference.
	/// </summary>
	[DataContract]
	public sealed class SeriesTitle : 	CitaviKeyedEntity,
												ICitaviKeyedEntity<SeriesTitle>,
												IProjectEntity<SeriesTitle>,
												ICitaviEntity<SeriesTitle>,
												ICitaviEntity,
												IResortAfterItemChange<SeriesTitle>,
												IComparable,
												IComparable<SeriesTitle>
	{
		#region Fields
		/// <summary>
		/// Holds every scalar value, including the raw reserved XML text. ReplaceContentByEditItem
		/// swaps the whole object for a clone of the edit item's data, so other code should not
		/// keep references to it.
		/// </summary>
		internal SeriesTitleData _valueData;
		internal List<Guid> _dataContractEditorsIds;
		#endregion

		#region Collections
		/// <summary>
		/// Person editors of this series title. It is created by BeginInitialize, which the
		/// constructors other than the JSON one and OnDeserializing call before the collection is
		/// used.
		/// </summary>
		internal SeriesTitleEditorCollection _editors;
		#endregion

		#region Properties

		#region CitaviKeyedEntity

		/// <summary>
		/// Cached result of FormatFullName. It is rebuilt on the next FullName read whenever
		/// _updateFullName is true.
		/// </summary>
		[NonSerialized]
		private String _fullName = string.Empty;
		/// <summary>
		/// Starts true so the first FullName read builds the cache. It is set back to true by the
		/// Name and StandardAbbreviation setters, Merge, ReplaceContentByEditItem,
		/// UpdateMultiUserChanges and OnDeserializing.
		/// </summary>
		[NonSerialized]
		internal bool _updateFullName = true;
		#endregion

		#region Reverse Collections
		/// <summary>
		/// Reverse collection of references that point to this title. It is built on the first
		/// References read while bound and reused afterwards.
		/// </summary>
		[NonSerialized]
		internal KeyedEntityReferenceCollection<SeriesTitle> _references;
		#endregion

		/// <summary>
		/// Parsed form of _valueData.ReservedData, kept after the first read that loads it.
		/// </summary>
		[NonSerialized]
		internal XmlDocument _reservedData;
		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="SeriesTitle"/> class.
		/// </summary>
		/// <param name="project">The project.</param>
		public SeriesTitle(Project project) : this(project, string.Empty) { }

		/// <summary>
		/// Initializes a new instance of the <see cref="SeriesTitle"/> class.
		/// </summary>
		/// <param name="project">The project.</param>
		/// <param name="name">The name.</param>
		public SeriesTitle(Project project, String name) : base(project)
		{
			_valueData = new SeriesTitleData(this);
			// The name is written straight into the value data, so no validation, re-keying or
			// change notification happens during construction.
			_valueData.Name = SeriesTitlePropertyDescriptor.Name.Clean(name);
			BeginInitialize();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="SeriesTitle"/> class.
		/// </summary>
		/// <param name="project">The project.</param>
		/// <param name="id">The id.</param>
		/// <param name="createNewId">if set to true, a new id will be created. Otherwise the given id is used as is. Use false for special cases only (e.g. when loading entities from the database or an XmlReader).</param>
		internal SeriesTitle(Project project, Guid id, bool createNewId) : base(project, id, createNewId)
		{
			_valueData = new SeriesTitleData(this);
			BeginInitialize();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="SeriesTitle"/> class.
		/// </summary>
		/// <param name="project">The project.</param>
		/// <param name="template">The template.</param>
		/// <param name="options">The options.</param>
		internal SeriesTitle(Project project, SeriesTitle template, CitaviEntityCloneOptions options) : base(project, template.Id, options.CreateNewId)
		{
			// Only the value data is cloned here. Editors are cloned separately below into this
			// instance's project.
			_valueData = template._valueData.Clone(this);
			BeginInitialize();

			// BeginInitialize must run first so that _editors exists to receive the cloned
			// persons. Templates without editors leave the collection empty.
			if (template._editors != null && template._editors.Any())
				_editors.AddItemRange(template._editors.CloneCollection(this.Project, options));

			// Unless the options ask for fresh creation and modification info, the template's info
			// is carried over.
			if (!options.UpdateCreationAndModificationInfo)
				CloneCreationAndModificationInfo(template);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="SeriesTitle"/> class.
		/// </summary>
		/// <param name="project">The project.</param>
		/// <param name="id">The id.</param>
		[Newtonsoft.Json.JsonConstructor]
		internal SeriesTitle(Project project, Guid id) : base(project, id, false)
		{
			// BeginInitialize is not called here, so _editors stays null until BeginInitialize or
			// OnDeserializing creates it.
			_valueData = new SeriesTitleData(this);
		}

		internal void BeginInitialize()
		{
			// EnsureInitialized creates the collection only while _editors is null, so repeated
			// calls from a constructor and OnDeserializing keep the existing collection.
			LazyInitializer.EnsureInitialized(ref _editors, () => new SeriesTitleEditorCollection(this));
		}
		#endregion

		#region Methods

		internal override void ReleaseEvents()
		{
			// Besides the base events, subscribers of the obsolete legacy event are dropped.
			ReleaseBaseEvents();

			LegacyPropertyChanged = null;
		}

		internal override void SetProject(Project project)
		{
			// The editors are moved to the new project before the base class switches this
			// entity's own project.
			if (_editors != null) _editors.SetProject(project);

			base.SetProject(project);
		}

		/// <summary>
		/// Changes the key.
		/// </summary>
		/// <param name="newKey">The new key.</param>
		internal override void ChangeKey(String newKey)
		{
			// An unbound title has no entry in the project's keyed collection, so there is nothing
			// to re-key.
			if (!IsBound) return;
			// The comparison is ordinal, so a key that differs only in letter case is still
			// re-keyed.
			if (Key.Equals(newKey, StringComparison.Ordinal)) return;

			Project.SeriesTitles.ChangeKey(this, newKey);
		}

		/// <summary>
		/// Checks the required properties.
		/// </summary>
		internal override void CheckRequiredProperties()
		{
			// When both parts of the key are empty, a placeholder text is assigned through the
			// Name setter. That gives the key a non-empty value and runs the setter's validation,
			// re-keying and notification as usual.
			if (String.IsNullOrEmpty(_valueData.Name) && String.IsNullOrEmpty(_valueData.StandardAbbreviation))
				Name = ZenlaNia.Resources.Strings.NoInformation;

			base.CheckRequiredProperties();
		}

		/// <summary>
		/// Copies each string-typed key property whose value differs, by ordinal comparison, from
		/// seriesTitle into this title and yields that property's enum. As an iterator it copies
		/// nothing until the caller enumerates the result.
		/// </summary>
		internal IEnumerable<Enum> CopyKeyPropertyValuesFrom(SeriesTitle seriesTitle)
		{
			foreach (var propertyDescriptor in SeriesTitlePropertyDescriptor.GetPropertyDescriptors().Where(item => item.IsPartOfKey))
			{
				if (propertyDescriptor.DataType != typeof(string)) continue;

				var x = ((string)propertyDescriptor.GetValue(this));
				var y = ((string)propertyDescriptor.GetValue(seriesTitle));

				if (!x.Equals(y, StringComparison.Ordinal))
				{
					propertyDescriptor.SetValue(this, y);

					yield return propertyDescriptor.PropertyEnum;
				}
			}
		}

		public SeriesTitleEditorCollection Editors => _editors;

		/// <summary>
		/// Gets the full name.
		/// </summary>
		/// <value>The full name.</value>
		public override String FullName
		{
			get
			{
				// The cache is recomputed only when marked stale, so every path that changes Name
				// or StandardAbbreviation in the value data must set _updateFullName.
				if (_updateFullName)
				{
					_fullName = FormatFullName(_valueData.StandardAbbreviation, _valueData.Name);
					_updateFullName = false;
				}

				return _fullName;
			}
		}

		/// <summary>
		/// Builds the text used both for display and as the key in the project collection. For
		/// example, name "Lecture Notes" with abbreviation "LN" gives "Lecture Notes (LN)". Name
		/// empty with "LN" gives "LN", name "Lecture Notes" with no abbreviation gives "Lecture
		/// Notes", and two empty inputs give an empty string.
		/// </summary>
		public static string FormatFullName(string standardAbbreviation, string name)
		{
			if (!string.IsNullOrEmpty(name))
			{
				if (!string.IsNullOrEmpty(standardAbbreviation))
				{
					return name + " (" + standardAbbreviation + ")";
				}
				else
				{
					return name;
				}
			}
			else
			{
				if (!string.IsNullOrEmpty(standardAbbreviation))
				{
					return standardAbbreviation;
				}
				else
				{
					return string.Empty;
				}
			}
		}

		/// <summary>
		/// Gets a value indiciating whether this SeriesTitle is bound.
		/// </summary>
		/// <value>
		/// 	<c>true</c> if this instance is bound; otherwise, <c>false</c>.
		/// </value>
		public override Boolean IsBound => Project.SeriesTitles.Contains(this);

		/// <summary>
		/// The setter cleans the value and returns on an ordinal match. Otherwise it validates
		/// against the current abbreviation, re-keys, marks the full name stale, stores the value
		/// and notifies. Validation comes first, so a ConstraintException leaves the title
		/// unchanged.
		/// </summary>
		public String Name
		{
			get => _valueData.Name;
			set
			{
				value = SeriesTitlePropertyDescriptor.Name.Clean(value);

				if (value.Equals(_valueData.Name, StringComparison.Ordinal)) return;

				Validate(_valueData.StandardAbbreviation, value);

				// The new key is computed from the incoming value because _valueData.Name still
				// holds the old one at this point.
				ChangeKey(FormatFullName(_valueData.StandardAbbreviation, value));
				_updateFullName = true;
				var oldValue = _valueData.Name;
				_valueData.Name = value;

				OnPropertyChanged(SeriesTitlePropertyDescriptor.Name, oldValue);
			}
		}

		/// <summary>
		/// Notes are not part of the key, so the setter only cleans, compares ordinally, stores and
		/// notifies.
		/// </summary>
		public string Notes
		{
			get => _valueData.Notes;
			set
			{
				value = SeriesTitlePropertyDescriptor.Notes.Clean(value);

				if (String.CompareOrdinal(value, _valueData.Notes) == 0) return;

				var oldValue = _valueData.Notes;
				_valueData.Notes = value;

				OnPropertyChanged(SeriesTitlePropertyDescriptor.Notes, oldValue);
			}
		}

		public bool Protected
		{
			get => _valueData.Protected;
			set
			{
				// Assigning the current value raises no notification.
				if (value == _valueData.Protected) return;

				var oldValue = _valueData.Protected;
				_valueData.Protected = value;

				OnPropertyChanged(SeriesTitlePropertyDescriptor.Protected, oldValue);
			}
		}

		public KeyedEntityReferenceCollection<SeriesTitle> References
		{
			get
			{
				// An unbound title gets a new collection on each read that is neither filled from
				// the cache nor stored, so items added to it are not kept.
				if (!IsBound)
					return new KeyedEntityReferenceCollection<SeriesTitle>(this);

                if (_references != null) return _references;

				_references = new KeyedEntityReferenceCollection<SeriesTitle>(this);

				// The collection is filled from the project's per-title cache when an entry
				// exists. Without one it stays as constructed.
				if (Project.SeriesTitleReferencesCache.TryGetValue(this, out var list))
					_references.InitializeBulk(list);

				return _references;
			}
		}

		internal XmlDocument ReservedData
		{
			get
			{
				if (_reservedData != null) return _reservedData;

				var xml = _valueData.ReservedData;

				// With no stored XML, null is returned and nothing is cached, so each later read
				// checks the text again.
				if (string.IsNullOrEmpty(xml))
					return null;

				// A parse failure is reported to telemetry and yields null instead of an exception
				// reaching the caller.
				try
				{
					_reservedData = new XmlDocument();
					_reservedData.LoadFromString(xml);

					return _reservedData;
				}
				catch (Exception exception)
				{
					Telemetry.TrackException(exception);

					return null;
				}
			}
		}

		/// <summary>
		/// This setter mirrors Name with the roles swapped: it validates the new abbreviation
		/// against the current name and re-keys with FormatFullName(value, Name) before storing.
		/// </summary>
		public string StandardAbbreviation
		{
			get => _valueData.StandardAbbreviation;
			set
			{
				value = SeriesTitlePropertyDescriptor.StandardAbbreviation.Clean(value);

				if (value.Equals(_valueData.StandardAbbreviation, StringComparison.Ordinal)) return;

				Validate(value, _valueData.Name);

				ChangeKey(FormatFullName(value, _valueData.Name));
				_updateFullName = true;
				var oldValue = _valueData.StandardAbbreviation;
				_valueData.StandardAbbreviation = value;

				OnPropertyChanged(SeriesTitlePropertyDescriptor.StandardAbbreviation, oldValue);
			}
		}

		/// <summary>
		/// Falls back to Name when no standard abbreviation is set. For example, name "Acta" with
		/// no abbreviation gives "Acta".
		/// </summary>
		public string StandardAbbreviationAuto => string.IsNullOrEmpty(_valueData.StandardAbbreviation) ? _valueData.Name : _valueData.StandardAbbreviation;

		public string UserAbbreviation1
		{
			get => _valueData.UserAbbreviation1;
			set
			{
				value = SeriesTitlePropertyDescriptor.UserAbbreviation1.Clean(value);

				if (String.CompareOrdinal(value, _valueData.UserAbbreviation1) == 0) return;

				var oldValue = _valueData.UserAbbreviation1;
				_valueData.UserAbbreviation1 = value;

				OnPropertyChanged(SeriesTitlePropertyDescriptor.UserAbbreviation1, oldValue);
			}
		}

		/// <summary>
		/// Resolves in the order UserAbbreviation1, then StandardAbbreviation, then Name, taking
		/// the first non-empty value.
		/// </summary>
		public string UserAbbreviation1Auto => string.IsNullOrEmpty(_valueData.UserAbbreviation1) ? StandardAbbreviationAuto : _valueData.UserAbbreviation1;

		public string UserAbbreviation2
		{
			get => _valueData.UserAbbreviation2;
			set
			{
				value = SeriesTitlePropertyDescriptor.UserAbbreviation2.Clean(value);

				if (String.CompareOrdinal(value, _valueData.UserAbbreviation2) == 0) return;

				var oldValue = _valueData.UserAbbreviation2;
				_valueData.UserAbbreviation2 = value;

				OnPropertyChanged(SeriesTitlePropertyDescriptor.UserAbbreviation2, oldValue);
			}
		}

		/// <summary>
		/// Extends the chain: UserAbbreviation2, then UserAbbreviation1Auto. With only Name "Acta"
		/// set, every Auto property returns "Acta".
		/// </summary>
		public string UserAbbreviation2Auto => string.IsNullOrEmpty(_valueData.UserAbbreviation2) ? UserAbbreviation1Auto : _valueData.UserAbbreviation2;

		/// <summary>
		/// Compares two SeriesTitles.
		/// </summary>
		/// <param name="x">The first SeriesTitle.</param>
		/// <param name="y">The second SeriesTitle.</param>
		/// <returns>A signed number indicating the relative values of <paramref name="x"/> and <paramref name="y"/>.</returns>
		public static int Compare(SeriesTitle x, SeriesTitle y)
		{
			// Ordering is delegated to the FullName descriptor's Compare, so sort order follows
			// the combined name and abbreviation text.
			return SeriesTitlePropertyDescriptor.FullName.Compare(x, y);
		}

		public int CompareTo(SeriesTitle other)
		{
            return Compare(this, other);
		}

		public object GetValue(SeriesTitlePropertyId propertyId) => SeriesTitlePropertyDescriptor.GetPropertyDescriptor(propertyId).GetValue(this);

		/// <summary>
		/// Merges the values of this SeriesTitle and the given SeriesTitle.
		/// </summary>
		/// <param name="seriesTitleToBeDiscarded">The SeriesTitle to be discarded.</param>
		public void Merge(SeriesTitle seriesTitleToBeDiscarded)
		{
			// Wraps the single title in a list so that both overloads share one code path.
			Merge(new List<SeriesTitle>() { seriesTitleToBeDiscarded });
		}

		/// <summary>
		/// Merges the values of this SeriesTitle and the given list of SeriesTitles.
		/// </summary>
		/// <param name="seriesTitlesToBeDiscarded">The list SeriesTitles to be discarded.</param>
		public void Merge(IList<SeriesTitle> seriesTitlesToBeDiscarded)
		{
			// Merging needs this title to be in the project collection because references are
			// repointed to it. A list that contains this title would remove the survivor itself at
			// the end.
			if (!IsBound)
				throw new InvalidOperationException("This seriesTitle is not part of the project's SeriesTitleCollection.");

			if (seriesTitlesToBeDiscarded.Contains(this))
				throw new InvalidOperationException("Cannot merge this seriesTitle with a SeriesTitleCollection which contains this seriesTitle.");

			// Only settable properties outside the key are merged value by value.
			var propertyDescriptors = SeriesTitlePropertyDescriptor.GetPropertyDescriptors().Where(propertyDescriptor => propertyDescriptor.CanSetValue && !propertyDescriptor.IsPartOfKey);
			var changedPropertyDescriptors = new List<SeriesTitlePropertyDescriptor>();

			try
			{
				// Notifications for both collections are suspended so that changes from all
				// discarded titles are reported together on resume. The resume runs in finally,
				// even when a merge step throws.
				Editors.SuspendNotification();
				References.SuspendNotification();

				foreach (var seriesTitleToBeDiscarded in seriesTitlesToBeDiscarded)
				{
					// Titles that are not in the project collection are skipped entirely, with no
					// editors, references or values taken.
					if (!Project.SeriesTitles.Contains(seriesTitleToBeDiscarded)) continue;

					MergeEditors(seriesTitleToBeDiscarded);
					MergeReferences(seriesTitleToBeDiscarded);

					foreach (var item in propertyDescriptors)
					{
						// Once a property has changed from one discarded title, later titles are
						// not consulted for it. The first discarded title with a usable value
						// wins, and Notes are appended at most once.
						if (!changedPropertyDescriptors.Contains(item) && MergePropertyValues(seriesTitleToBeDiscarded, item))
							changedPropertyDescriptors.Add(item);
					}
				}
			}
			finally
			{
				Editors.ResumeNotification(true, false);
				References.ResumeNotification(true, false);
			}

			// The discarded titles are removed only after their references point to this title.
			// The full name is marked stale because the merge may have filled Name or
			// StandardAbbreviation.
			Project.SeriesTitles.RemoveRange(seriesTitlesToBeDiscarded);
			_updateFullName = true;
		}

		/// <summary>
		/// Returns true only when this title's value changed. Most cases fill an empty field from
		/// seriesTitle, Protected can only be switched on, and differing Notes are concatenated.
		/// </summary>
		internal bool MergePropertyValues(SeriesTitle seriesTitle, SeriesTitlePropertyDescriptor property)
		{
			switch (property.PropertyId)
			{
				case SeriesTitlePropertyId.Editors:
					var editors = MergeEditors(seriesTitle);
					if (editors?.ToList()?.Any() == true) return true;
					break;
				case SeriesTitlePropertyId.Name:
					// Name is taken only when this title's name is empty and the other's is not.
					if (!String.IsNullOrEmpty(Name) || String.IsNullOrEmpty(seriesTitle.Name)) break;

					var name = FormatFullName(this.StandardAbbreviation, seriesTitle.Name);
					var sameSeriesTitle = Project.SeriesTitles.FindKey(name);

					// A key held by a third title blocks the change. For example, with this
					// abbreviation "LN" and the other name "Lecture Notes", the key "Lecture Notes
					// (LN)" must be free or belong to one of the two titles being merged.
					if (sameSeriesTitle != null && sameSeriesTitle != this && sameSeriesTitle != seriesTitle) break;
					Name = seriesTitle.Name;
					return true;
				case SeriesTitlePropertyId.Notes:
					if (String.IsNullOrEmpty(seriesTitle.Notes)) return false;

					if (String.IsNullOrEmpty(Notes))
					{
						Notes = seriesTitle.Notes;
						return true;
					}

					if (Notes.Equals(seriesTitle.Notes, StringComparison.Ordinal)) return false;

					// Differing notes are joined with a blank line between them, so "A" and "B"
					// become "A\r\n\r\nB".
					Notes = String.Concat(Notes, "\r\n\r\n", seriesTitle.Notes);
					return true;
				case SeriesTitlePropertyId.Protected:
					// Protection is only ever switched on by a merge, never off.
					if (Protected || !seriesTitle.Protected) break;
					Protected = true;
					return true;
				case SeriesTitlePropertyId.StandardAbbreviation:
					// This uses the same rule as Name: fill only an empty abbreviation, and only
					// when the resulting key is not held by a third title.
					if (!String.IsNullOrEmpty(this.StandardAbbreviation) || String.IsNullOrEmpty(seriesTitle.StandardAbbreviation)) break;

					var StandardAbbreviation = FormatFullName(seriesTitle.StandardAbbreviation, Name);
					var sameSeriesTitleAbbreviation = Project.SeriesTitles.FindKey(StandardAbbreviation);

					if (sameSeriesTitleAbbreviation != null && sameSeriesTitleAbbreviation != this && sameSeriesTitleAbbreviation != seriesTitle) break;
					this.StandardAbbreviation = seriesTitle.StandardAbbreviation;
					return true;
				case SeriesTitlePropertyId.UserAbbreviation1:
					if (!String.IsNullOrEmpty(UserAbbreviation1) || String.IsNullOrEmpty(seriesTitle.UserAbbreviation1)) break;
					UserAbbreviation1 = seriesTitle.UserAbbreviation1;
					return true;
				case SeriesTitlePropertyId.UserAbbreviation2:
					if (!String.IsNullOrEmpty(UserAbbreviation2) || String.IsNullOrEmpty(seriesTitle.UserAbbreviation2)) break;
					UserAbbreviation2 = seriesTitle.UserAbbreviation2;
					return true;
				default:
					break;
			}

			return false;
		}

		/// <summary>
		/// The other title's editors are added only when this title has none and the other has
		/// some. The method returns the added persons, or null when nothing was taken.
		/// </summary>
		internal List<Person> MergeEditors(SeriesTitle seriesTitle)
		{
			if (seriesTitle == null ||
				seriesTitle.Editors?.Any() == false ||
				Editors?.Any() == true	)
				return null;

			Editors.AddRange(seriesTitle.Editors);
			return seriesTitle.Editors.ToList();
		}

		internal List<Reference> MergeReferences(SeriesTitle seriesTitle)
		{
			if (seriesTitle?.References?.Any() == false) return null;

			// A snapshot is iterated rather than the live collection, and the same snapshot is
			// returned to the caller.
			var changedReferences = seriesTitle.References.ToList();

			foreach (var changedReference in changedReferences) changedReference.SeriesTitle = this;

			return changedReferences;
		}

		/// <summary>
		/// Replaces the content by an edit item.
		/// </summary>
		/// <param name="editItem">The edit item.</param>
		/// <param name="change">if set to <c>true</c> there was a change.</param>
		public void ReplaceContentByEditItem(SeriesTitle editItem, out bool change)
		{
			change = ReplaceContentByEditItem(editItem, ReplaceContentByEditItemOption.Standard);
		}

		/// <summary>
		/// Replaces the content by an edit item.
		/// </summary>
		/// <param name="editItem">The edit item.</param>
		/// <param name="replaceContentOption">The replace content option.</param>
		/// <returns>
		/// <c>true</c> if the entity was changed, <c>false</c> if there was no change.
		/// </returns>
		internal bool ReplaceContentByEditItem(SeriesTitle editItem, ReplaceContentByEditItemOption replaceContentOption,
			CitaviPropertyChangedEventArgs e = null)
		{
			bool change = false;
			// Lists the value-data properties that differ from the edit item. Any difference leads
			// to validation of the edit item's name and abbreviation pair before anything is
			// replaced.
			var changedPropertyDescriptors = _valueData.GetChanges(editItem._valueData).ToList();
			change = changedPropertyDescriptors.Any();

			if (change)
			{
				Validate(editItem._valueData.StandardAbbreviation, editItem._valueData.Name);
				ChangeKey(FormatFullName(editItem._valueData.StandardAbbreviation, editItem._valueData.Name));
				_updateFullName = true;
				// The value data is replaced as a whole by a clone owned by this title, after
				// re-keying and marking the full name stale.
				_valueData = editItem._valueData.Clone(this);
				change = true;

				// When a triggering change is given, it is raised once with its real old value and
				// removed from the list so the loop below does not raise it again with null.
				if (e != null)
				{
					OnPropertyChanged((SeriesTitlePropertyDescriptor)e.Property, e.OldValue);
					changedPropertyDescriptors.Remove((SeriesTitlePropertyDescriptor)e.Property);
				}
			}

			// Editors are compared by id in sequence, so the same persons in a different order
			// also count as a change. New persons are cloned with their original ids.
			if (!_editors.SequenceEqual(editItem._editors, IdEqualityComparer.Default))
			{
				change = true;

				ReplaceContentByEditItemUtility.ReplaceContentByEditItem<Person, SeriesTitle>(this, editItem,
					item => item.Editors,
					project => project.Persons, replaceContentOption,
					(template) => new Person(this.Project, template, CitaviEntityCloneOptions.RetainOriginalId),
					e == null);

				changedPropertyDescriptors.Add(SeriesTitlePropertyDescriptor.Editors);
			}

			// Each remaining change is raised with a null old value. An Editors change
			// additionally raises a reset on the collection.
			foreach (var changedPropertyDescriptor in changedPropertyDescriptors)
			{
				OnPropertyChanged(changedPropertyDescriptor, null);

				if (changedPropertyDescriptor == SeriesTitlePropertyDescriptor.Editors)
					Editors.RaiseReset();
			}

			return change;
		}

		public void SetValue(SeriesTitlePropertyId propertyId, object value) => SeriesTitlePropertyDescriptor.GetPropertyDescriptor(propertyId).SetValue(this, value);

		/// <summary>
		/// Writes the given pairs in one call (see the IEnumerable overload).
		/// </summary>
		internal void UpdateMultiUserChanges(params PropertyValuePair<SeriesTitle>[] propertyValues) => UpdateMultiUserChanges((IEnumerable<PropertyValuePair<SeriesTitle>>)propertyValues);

		/// <summary>
		/// Id is never written. Properties without a table field go through their descriptor's
		/// SetValue, while the others are written with SetValueFromDb and then notified with the
		/// value read before the write. The full name is marked stale for any such property.
		/// </summary>
		internal void UpdateMultiUserChanges(IEnumerable<PropertyValuePair<SeriesTitle>> propertyValues)
		{
			foreach (var propertyValue in propertyValues)
			{
				var propertyDescriptor = (SeriesTitlePropertyDescriptor)propertyValue.Property;

				if (propertyDescriptor == SeriesTitlePropertyDescriptor.Id) continue;
				var tableFieldDescriptor = propertyDescriptor.CorrespondingTableFieldDescriptor;

				if (tableFieldDescriptor == null)
				{
					propertyDescriptor.SetValue(this, propertyValue.Value);
					continue;
				}

				var oldValue = GetValue(propertyDescriptor.PropertyId);
				tableFieldDescriptor.SetValueFromDb(this, propertyValue.Value);
				_updateFullName = true;
				OnPropertyChanged(propertyDescriptor, oldValue);
			}
		}

		private void Validate(String standardAbbreviation, String name)
		{
			// Validation runs only for bound titles, so a detached title can hold an empty or
			// duplicate key until it is bound.
			if (!IsBound) return;

			if (!ValidateFieldValues(standardAbbreviation, name))
				throw new ConstraintException("Either Name or StandardAbbreviation must not be empty.");

			var key = FormatFullName(standardAbbreviation, name);
			var seriesTitle = Project.SeriesTitles.FindKey(key);

			// Finding this title itself under the key is allowed, for example when its key text
			// stays the same.
			if (seriesTitle != null && seriesTitle != this)
				throw new ConstraintException($"Name of series \"{key}\" is not unique.");
		}

		private bool ValidateFieldValues(String standardAbbreviation, String name)
		{
			//
			// If none of the two fields is set, return false.
			//
			if (String.IsNullOrEmpty(standardAbbreviation) && String.IsNullOrEmpty(name)) return false;
			return true;
		}

		/// <summary>
		/// Previews UpdateMultiUserChanges without applying anything by asking the same descriptor
		/// or table field whether the value would change. Id pairs are skipped, so the output can
		/// be shorter than the input, and evaluation is lazy.
		/// </summary>
		internal IEnumerable<(PropertyValuePair<SeriesTitle> propertyValue, bool willUpdate)> WillUpdateMultiUserChanges(IEnumerable<PropertyValuePair<SeriesTitle>> propertyValues)
		{
			foreach (var propertyValue in propertyValues)
			{
				var propertyDescriptor = (SeriesTitlePropertyDescriptor)propertyValue.Property;

				if (propertyDescriptor == SeriesTitlePropertyDescriptor.Id) continue;
				var tableFieldDescriptor = (SeriesTitleTableFieldDescriptor)propertyDescriptor.CorrespondingTableFieldDescriptor;

				if (tableFieldDescriptor == null)
				{
					yield return (propertyValue, propertyDescriptor.WillUpdate(this, propertyValue.Value));
					continue;
				}

				yield return (propertyValue, tableFieldDescriptor.WillUpdate(this, propertyValue.Value));
			}


		}

        internal void Editors_CollectionChanged(object sender, CollectionChangedEventArgs<Person> e)
		{
			// Editor collection changes are tracked and carry the collection event as their
			// trigger.
			OnPropertyChanged(SeriesTitlePropertyDescriptor.Editors, null, e, null, track: true);
		}
		#endregion

		#region Events
		/// <summary>
		/// Occurs when a property has been changed.
		/// </summary>
		[Obsolete("Use standard PropertyChanged event from INotifyPropertyChanged. This event will be removed in a future version.")]
		[field: NonSerialized]
		public event PropertyChangedEventHandler<SeriesTitle> LegacyPropertyChanged;

		private void OnPropertyChanged(CitaviPropertyChangedEventArgs e, bool track)
		{
			// Modification info and tracking are updated before the suspension check, so they
			// still happen while notifications are suspended.
			if (track)
			{
				UpdateModificationInfo(true);
				TrackModification(e);
			}

			if (IsPropertyChangeNotificationSuspended) return;

			RaisePropertyChanged(e);

			// legacy event dispatching
			if (LegacyPropertyChanged != null)
			{
				var legacyArgs = e.ToLegacy<SeriesTitle>();
				// The legacy event is dispatched through Environment.SendEvent with arguments
				// converted from the standard ones.
				ZenlaNia.Environment.SendEvent(d => LegacyPropertyChanged(this, legacyArgs));
			}
		}

		private void OnPropertyChanged(SeriesTitlePropertyDescriptor property, object oldValue)
		{
			OnPropertyChanged(property, oldValue, null, null, track: true);
		}

		private void OnPropertyChanged(SeriesTitlePropertyDescriptor property, object oldValue,
			ICollectionChangedEventArgs collectionChangedTrigger, IPropertyChangedEventArgs propertyChangedTrigger,
			bool track)
		{
			// The event name comes from the property enum, or an empty string when no property is
			// given.
			var args = new CitaviPropertyChangedEventArgs(property?.PropertyEnum?.ToString() ?? string.Empty, property, oldValue, collectionChangedTrigger, propertyChangedTrigger);

			OnPropertyChanged(args, track);
		}

		event EventHandler ICitaviEntity.PropertyChanged
		{
			add { _entityPropertyChanged += value; }
			remove { _entityPropertyChanged -= value; }
		}

		void ICitaviEntity.EntityLinkChanged(EntityLink entityLink, CollectionChangedEventArgs<EntityLink> trigger)
		{
			// Entity link changes are raised with track set to false, so modification info is not
			// updated for them.
			OnPropertyChanged(SeriesTitlePropertyDescriptor.EntityLinks, null, trigger, null, false);
		}
		#endregion

		#region IComparable
		int IComparable.CompareTo(object obj)
		{
			if (obj is SeriesTitle seriesTitle)
				return CompareTo(seriesTitle);

			// Non-series-title objects are ordered by the entity compare value, and an object that
			// is not an ICitaviEntity is passed as null.
			return CitaviEntity.GetEntityCompareValue(this).CompareTo(CitaviEntity.GetEntityCompareValue(obj as ICitaviEntity));
		}
		#endregion

		#region IProjectEntity
		CitaviEntityCollection<SeriesTitle> IProjectEntity<SeriesTitle>.ProjectCollection => Project.SeriesTitles;
		#endregion

		#region IResortAfterItemChange
		/// <summary>
		/// Returning true suppresses re-sorting of the project collection after an EntityLinks or
		/// Protected change. Neither property is part of the name and abbreviation that FullName is
		/// built from.
		/// </summary>
		bool IResortAfterItemChange<SeriesTitle>.SuppressResort(PropertyChangedEventArgs<SeriesTitle> e)
		{
			if (!(e.Property is SeriesTitlePropertyDescriptor propertyDescriptor)) return false;

			switch (propertyDescriptor.PropertyId)
			{
				case SeriesTitlePropertyId.EntityLinks:
				case SeriesTitlePropertyId.Protected:
					return true;
			}
			return false;
		}
		#endregion

		#region IDeserializationCallback
		[OnDeserializing]
		private void OnDeserializing(StreamingContext streamingContext)
		{
			// Runs before members are assigned, so _editors exists when the DataContractEditors
			// setters fill it. The full name is marked stale for the incoming values.
			BeginInitialize();

			_updateFullName = true;
		}
		#endregion

		#region DataContract properties
		[CitaviDataMember(Breeze = false)]
		private IEnumerable<Person> DataContractEditors
		{
			set
			{
				// The editors are bulk-loaded with notifications suspended and resumed with both
				// flags false.
				_editors.SuspendNotification();
				_editors.InitializeBulk(value);
				_editors.ResumeNotification(false, false);
			}
			get { return _editors; }
		}

		[DesktopCloudDataMember(Name = "Editors")]
		[BreezeDataMember(Name = "EditorsIds")]
		private string DataContractEditors2
		{
			set
			{
				var projectType = Project.ProjectType;//required for later check
				// The joined id string is resolved through Project.Persons.FindId, so the
				// project's persons must be loaded before this setter runs.
				_editors.InitializeBulkFromJoinedIds(value, Project.Persons.FindId);
			}
			get
			{
				var projectType = Project.ProjectType;//required, because it could throw exception for a cloud project
				return _editors.GetJoinedIds();
			}
		}

		/// <summary>
		/// This and the following DataContract setters clean the value and write it directly into
		/// the value data, without validation, re-keying, full-name invalidation or change
		/// notification.
		/// </summary>
		[CitaviDataMember]
		private System.String DataContractName { 
			set
			{
				value = SeriesTitlePropertyDescriptor.Name.Clean(value);
				_valueData.Name = value;
			}
			get => _valueData.Name;
		}
				
		[CitaviDataMember]
		private System.String DataContractNotes { 
			set
			{
				value = SeriesTitlePropertyDescriptor.Notes.Clean(value);
				_valueData.Notes = value;
			}
			get => _valueData.Notes;
		}
				
		[CitaviDataMember]
		private System.Boolean DataContractProtected { 
			set => _valueData.Protected = value;
			get => _valueData.Protected;
		}
				
		[CitaviDataMember]
		private System.String DataContractStandardAbbreviation { 
			set
			{
				value = SeriesTitlePropertyDescriptor.StandardAbbreviation.Clean(value);
				_valueData.StandardAbbreviation = value;
			}
			get => _valueData.StandardAbbreviation;
		}
				
		[CitaviDataMember]
		private System.String DataContractUserAbbreviation1 { 
			set
			{
				value = SeriesTitlePropertyDescriptor.UserAbbreviation1.Clean(value);
				_valueData.UserAbbreviation1 = value;
			}
			get => _valueData.UserAbbreviation1;
		}
				
		[CitaviDataMember]
		private System.String DataContractUserAbbreviation2 { 
			set
			{
				value = SeriesTitlePropertyDescriptor.UserAbbreviation2.Clean(value);
				_valueData.UserAbbreviation2 = value;
			}
			get => _valueData.UserAbbreviation2;
		}
		#endregion
	}
}
