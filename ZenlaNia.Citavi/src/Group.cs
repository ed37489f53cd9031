/*
 * Represents a named group inside a project; the name serves as the group's key in Project.Groups.
 * All scalar values live in a GroupData instance. Property setters clean the value, validate it,
 * re-key the group, store it, and then record the modification and raise change events. The
 * reference and knowledge-item collections are built on first access from project-level caches,
 * but only while the group is bound. Merging redirects other groups' references and knowledge
 * items to this group, combines property values and then removes the other groups.
 */
using Newtonsoft.Json;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Persistence;
using ZenlaNia.Citavi.Serialization;
using ZenlaNia.Collections;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml;

namespace ZenlaNia.Citavi
{
	[DataContract]
	public sealed class Group : CitaviKeyedEntity, ICitaviKeyedEntity<Group>, IProjectEntity<Group>, ICitaviEntity<Group>, ICitaviEntity, IComparable, IComparable<Group>, IResortAfterItemChange<Group>
	{
		#region Constructor

		public Group(Project project) : this(project, string.Empty)
		{
		}

		/// <summary>
		/// The cleaned name is written straight into the data object rather than through the Name
		/// setter, so construction performs no uniqueness check, no re-keying and no change
		/// notification.
		/// </summary>
		public Group(Project project, string name) : base(project)
		{
			_valueData = new GroupData(this);
			_valueData.Name = GroupPropertyDescriptor.Name.Clean(name);
		}

		internal Group(Project project, Guid id, bool createNewId) : base(project, id, createNewId)
		{
			_valueData = new GroupData(this);
		}

		[JsonConstructor]
		internal Group(Project project, Guid id) : base(project, id, false)
		{
			_valueData = new GroupData(this);
		}

		/// <summary>
		/// Creation and modification info is copied from the template unless the clone both gets a
		/// new id and asks for updated info.
		/// </summary>
		internal Group(Project project, Group template, CitaviEntityCloneOptions options) : base (project, template.Id, options.CreateNewId)
		{
			_valueData = template._valueData.Clone(this);
			if (!options.CreateNewId || !options.UpdateCreationAndModificationInfo)
				CloneCreationAndModificationInfo(template);
		}

		#endregion Constructor

		#region Fields

		/// <summary>
		/// This is the backing store for every scalar property. ReplaceContentByEditItem and
		/// OnDeserializing replace it wholesale, so do not hold references to an old instance.
		/// </summary>
		internal GroupData _valueData;

		/// <summary>
		/// This stays null until KnowledgeItems is first read while the group is bound. SetProject
		/// and OnDeserializing also touch it.
		/// </summary>
		[NonSerialized]
		internal GroupKnowledgeItemCollection _knowledgeItems;

		[NonSerialized]
		internal GroupReferenceCollection _references;

		/// <summary>
		/// Caches the parsed form of the reserved XML string held in _valueData.
		/// </summary>
		[NonSerialized]
		internal XmlDocument _reservedData;

		#endregion Fields

		#region Events

		[Obsolete("Use standard PropertyChanged event from INotifyPropertyChanged. This event will be removed in a future version.")]
		[field: NonSerialized]
		public event PropertyChangedEventHandler<Group> LegacyPropertyChanged;

		/// <summary>
		/// Tracking runs before the suspension check, so modification info and change tracking are
		/// updated even while notifications are suspended; only event raising is skipped. The
		/// legacy event arguments are converted once and dispatched through Environment.SendEvent.
		/// </summary>
		private void OnPropertyChanged(ZenlaNia.Collections.CitaviPropertyChangedEventArgs e, bool track)
		{
			if (track)
			{
				UpdateModificationInfo(true);
				TrackModification(e);
			}

			if (IsPropertyChangeNotificationSuspended) return;

			RaisePropertyChanged(e);

			if (LegacyPropertyChanged != null)
			{
				var legacyArgs = e.ToLegacy<Group>();
				Environment.SendEvent((d) => LegacyPropertyChanged.Invoke(this, legacyArgs));
			}
		}

		private void OnPropertyChanged(GroupPropertyDescriptor property, object oldValue)
		{
			OnPropertyChanged(property, oldValue, default, default(IPropertyChangedEventArgs), true);
		}

		/// <summary>
		/// The event name is the property enum's string form, or empty when either the property or
		/// its enum is null.
		/// </summary>
		private void OnPropertyChanged(GroupPropertyDescriptor property, object oldValue, ICollectionChangedEventArgs collectionChangedTrigger, IPropertyChangedEventArgs propertyChangedTrigger, bool track)
		{
			var e = new ZenlaNia.Collections.CitaviPropertyChangedEventArgs(property?.PropertyEnum?.ToString() ?? string.Empty, property, oldValue, collectionChangedTrigger, propertyChangedTrigger);
			OnPropertyChanged(e, track);
		}

		#endregion Events

		#region Properties

		public GroupDisplayType DisplayType
		{
			get
			{
				return _valueData.DisplayType;
			}
			set
			{
				// An unchanged value returns early, so it neither marks the group modified nor
				// raises an event.
				if (value == _valueData.DisplayType)
					return;

				var oldValue = _valueData.DisplayType;
				_valueData.DisplayType = value;
				OnPropertyChanged(GroupPropertyDescriptor.DisplayType, oldValue);
			}
		}

		public override string FullName => Name;

		/// <summary>
		/// Many members branch on this: unbound groups skip validation and re-keying, and they get
		/// throwaway child collections.
		/// </summary>
		public override bool IsBound => Project.Groups.Contains(this);

		public string Name
		{
			get
			{
				return _valueData.Name;
			}
			set
			{
				// The value is cleaned before comparison, so the check and the stored value use
				// the cleaned form. The comparison is ordinal, so a case-only rename still goes
				// through. Validate runs before ChangeKey, so a rejected name leaves both the
				// collection key and the stored name untouched.
				value = GroupPropertyDescriptor.Name.Clean(value);

				if (value.Equals(_valueData.Name, StringComparison.Ordinal))
					return;

				Validate(value);
				ChangeKey(value);
				var oldValue = _valueData.Name;
				_valueData.Name = value;
				OnPropertyChanged(GroupPropertyDescriptor.Name, oldValue);
			}
		}

		public GroupKnowledgeItemCollection KnowledgeItems
		{
			get
			{
				// An unbound group returns a new collection on every call, and that collection is
				// never stored in _knowledgeItems.
				if (!IsBound)
					return new GroupKnowledgeItemCollection(this);

				if (_knowledgeItems == null)
				{
					_knowledgeItems = new GroupKnowledgeItemCollection(this);
					// On first bound access the collection is seeded from the project cache; with
					// no cache entry it starts empty.
					if (Project.GroupKnowledgeItemsCache.TryGetValue(this, out List<KnowledgeItem> knowledgeItems))
						_knowledgeItems.InitializeBulk(knowledgeItems);
				}
				return _knowledgeItems;
			}
		}

		public string Notes
		{
			get
			{
				return _valueData.Notes;
			}
			set
			{
				value = GroupPropertyDescriptor.Notes.Clean(value);

				if (string.CompareOrdinal(value, _valueData.Notes) == 0)
					return;

				var oldValue = _valueData.Notes;
				_valueData.Notes = value;
				OnPropertyChanged(GroupPropertyDescriptor.Notes, oldValue);
			}
		}

		public GroupReferenceCollection References
		{
			get
			{
				// Same pattern as KnowledgeItems: a new unstored collection while unbound,
				// otherwise a lazily built collection seeded from Project.GroupReferencesCache.
				if (!IsBound)
					return new GroupReferenceCollection(this);

				if (_references == null)
				{
					_references = new GroupReferenceCollection(this);
					if (Project.GroupReferencesCache.TryGetValue(this, out List<Reference> references))
						_references.InitializeBulk(references);
				}
				return _references;
			}
		}

		/// <summary>
		/// Returns an <see cref="XmlDocument"/> with reserved data or <c>null</c> if no such data exists.
		/// </summary>
		internal XmlDocument ReservedData
		{
			get
			{
				if (_reservedData != null)
					return _reservedData;

				var xml = _valueData.ReservedData;

				if (string.IsNullOrEmpty(xml))
					return null;

				// Parse failures are reported to telemetry and null is returned instead of an
				// exception.
				try
				{
					_reservedData = new XmlDocument();
					_reservedData.LoadFromString(xml);
					return _reservedData;
				}
				catch (Exception ex)
				{
					Telemetry.TrackException(ex);
					return null;
				}
			}
		}

		#endregion Properties

		#region Methods

		/// <summary>
		/// Ensures that the project's GroupCollection works with the new key.
		/// </summary>
		/// <param name="newKey">The new key.</param>
		internal override void ChangeKey(string newKey)
		{
			// There is nothing to re-key when the group is not in the collection or the key is
			// unchanged under ordinal comparison.
			if (!IsBound || Key.Equals(newKey, StringComparison.Ordinal))
				return;

			Project.Groups.ChangeKey(this, newKey);
		}

		internal override void CheckRequiredProperties()
		{
			// The placeholder goes through the Name setter, so while bound it is checked for
			// uniqueness and re-keyed like any other rename.
			if (string.IsNullOrEmpty(_valueData.Name))
				Name = ZenlaNia.Resources.Strings.NoInformation;

			base.CheckRequiredProperties();
		}

		public int CompareTo(Group other)
		{
			return GroupPropertyDescriptor.Name.Compare(this, other);
		}

		/// <summary>
		/// This is an iterator, so nothing is copied until the sequence is enumerated. Only
		/// string-typed key properties are compared; each one that differs is overwritten from the
		/// other group and its enum is yielded.
		/// </summary>
		internal IEnumerable<Enum> CopyKeyPropertyValuesFrom(Group group)
		{
			var keyProperties = GroupPropertyDescriptor.GetPropertyDescriptors().Where((item) => item.IsPartOfKey);

			foreach (GroupPropertyDescriptor property in keyProperties)
			{
				if (property.DataType == typeof(string))
				{
					string value = (string)property.GetValue(this);
					string newValue = (string)property.GetValue(group);

					if (!value.Equals(newValue, StringComparison.Ordinal))
					{
						property.SetValue(this, newValue);
						yield return property.PropertyEnum;
					}
				}
			}
		}

		public object GetValue(GroupPropertyId propertyId)
		{
			return GroupPropertyDescriptor.GetPropertyDescriptor(propertyId).GetValue(this);
		}

		public void Merge(Group groupToBeDiscarded)
		{
			Merge(new List<Group>() { groupToBeDiscarded });
		}

		/// <summary>
		/// Throws if this group is unbound or appears in the list. Listed groups not found in
		/// Project.Groups are not merged, but they are still passed to RemoveRange. Once a property
		/// returns true from MergePropertyValues, later groups are not merged for it. For example,
		/// with notes "A" here and discarded groups holding "B" then "C", the result is
		/// "A\r\n\r\nB".
		/// </summary>
		public void Merge(IList<Group> groupsToBeDiscarded)
		{
			if (!IsBound)
				throw new InvalidOperationException("This group is not part of the project's GroupCollection.");

			if (groupsToBeDiscarded.Contains(this))
				throw new InvalidOperationException("Cannot merge this group with a GroupCollection which contains this group");

			// copy PropertyDescriptors which can be merged by merge algorithm
			var intelligentProperties = GroupPropertyDescriptor.GetPropertyDescriptors().Where(propertyDescriptor => propertyDescriptor.CanSetValue && !propertyDescriptor.IsPartOfKey);
			List<GroupPropertyDescriptor> currentlyOpenForMerge = new List<GroupPropertyDescriptor>();

			try
			{
				// Notifications on this group's own collections are held back during the merge.
				// The finally block resumes them even if a merge step throws.
				References.SuspendNotification();
				KnowledgeItems.SuspendNotification();

				foreach (Group groupTobeDiscarded in groupsToBeDiscarded)
				{
					if (Project.Groups.Contains(groupTobeDiscarded))
					{
						MergeReferences(groupTobeDiscarded);
						MergeKnowledgeItems(groupTobeDiscarded);

						foreach (GroupPropertyDescriptor property in intelligentProperties)
							if (!currentlyOpenForMerge.Contains(property))
								if (MergePropertyValues(groupTobeDiscarded, property))
									currentlyOpenForMerge.Add(property);
					}
				}
			}
			finally
			{
				References.ResumeNotification(true, false);
				KnowledgeItems.ResumeNotification(true, false);
			}

			// Removal happens only if the loop completed without throwing.
			Project.Groups.RemoveRange(groupsToBeDiscarded);
		}

		/// <summary>
		/// Transfers properties from group to this group.
		/// </summary>
		/// <param name="group">The group to transfer properties from.</param>
		internal bool MergePropertyValues(Group group, GroupPropertyDescriptor property)
		{
			// DisplayType is combined as a union: All wins, and KnowledgeOrganizer combined with
			// ReferenceEditor becomes All. This case falls through to return false even when it
			// changes the value, so it is merged from every discarded group. Name is taken only
			// when this name is empty, the other name is non-empty, and no third group already
			// holds that name. Notes are adopted when empty here, left alone when identical, and
			// otherwise appended after a blank line.
			var propertyId = property.PropertyId;

			switch (propertyId)
			{
				case GroupPropertyId.DisplayType:
					switch (group.DisplayType)
					{
						case GroupDisplayType.All:
							DisplayType = GroupDisplayType.All;
							break;

						case GroupDisplayType.KnowledgeOrganizer:
							if (DisplayType == GroupDisplayType.ReferenceEditor)
								DisplayType = GroupDisplayType.All;
							break;
						case GroupDisplayType.ReferenceEditor:
							if (DisplayType == GroupDisplayType.KnowledgeOrganizer)
								DisplayType = GroupDisplayType.All;
							break;
					}
					break;
				case GroupPropertyId.Name:
					if (!string.IsNullOrEmpty(Name))
						return false;

					if (string.IsNullOrEmpty(group.Name))
						return false;

					var g = Project.Groups.FindKey(group.Name);

					if (g != null && g != this && g != group)
						return false;

					Name = group.Name;
					return true;

				case GroupPropertyId.Notes:
					if (string.IsNullOrEmpty(group.Notes))
						return false;
					if (string.IsNullOrEmpty(Notes))
					{
						Notes = group.Notes;
						return true;
					}
					if (Notes.Equals(group.Notes, StringComparison.Ordinal))
						return false;

					Notes = Notes + "\r\n\r\n" + group.Notes;
					return true;
			}
			return false;
		}

		internal IEnumerable<Reference> MergeReferences(Group group)
		{
			// Returns null for a null group. The reference list is snapshotted first because
			// rewriting each reference's groups changes group.References during the loop.
			if (group == null || group.References == null)
				return null;

			var references = group.References.ToList();

			try
			{
				group.References.SuspendNotification();
				foreach (Reference reference in references)
				{
					reference.Groups.SuspendNotification();
					// The discarded group is swapped for this one, and Distinct collapses
					// duplicates. For example, a reference in [this, group] ends up in [this].
					reference.Groups.ReplaceBy(reference.Groups.Select((g) => g == group ? this : g).Distinct().ToList());
				}
			}
			finally
			{
				// Each reference's group collection is resumed first, then the source group's
				// reference collection.
				references.ForEach((i) => i.Groups.ResumeNotification(true, false));
				group.References.ResumeNotification(true, false);
			}

			return references;
		}

		/// <summary>
		/// Mirrors MergeReferences for knowledge items, except that each item's own group
		/// collection is not suspended before ReplaceBy.
		/// </summary>
		internal List<KnowledgeItem> MergeKnowledgeItems(Group group)
		{
			if (group == null || group.KnowledgeItems == null)
				return null;

			var items = group.KnowledgeItems.ToList();

			try
			{
				group.KnowledgeItems.SuspendNotification();
				foreach (KnowledgeItem knowledgeItem in items)
					knowledgeItem.Groups.ReplaceBy(knowledgeItem.Groups.Select((g) => g == group ? this : g).Distinct().ToList());
			}
			finally
			{
				group.KnowledgeItems.ResumeNotification(true, false);
			}

			return items;
		}

		internal override void ReleaseEvents()
		{
			// Clears legacy subscribers in addition to whatever the base class releases.
			ReleaseBaseEvents();
			LegacyPropertyChanged = null;
		}

		public void ReplaceContentByEditItem(Group editItem, out bool change)
		{
			change = ReplaceContentByEditItem(editItem, ReplaceContentByEditItemOption.Standard);
		}

		/// <summary>
		/// GetChanges yields the descriptors whose values differ between the two data objects. If
		/// any differ, the name is validated only when it actually changed, the group is re-keyed,
		/// and the edit item's data is cloned for this group. When e is given, its property is
		/// raised with its real old value and removed from the list. Every remaining changed
		/// property is raised with a null old value.
		/// </summary>
		internal bool ReplaceContentByEditItem(Group editItem, ReplaceContentByEditItemOption replaceContentOption, ZenlaNia.Collections.CitaviPropertyChangedEventArgs e = null)
		{
			var propertyDescriptors = _valueData.GetChanges(editItem._valueData).ToList();

			var anyChange = propertyDescriptors.Any();
			if (anyChange)
			{
				anyChange = true;

				if (!editItem._valueData.Name.Equals(_valueData.Name, StringComparison.Ordinal))
					Validate(editItem._valueData.Name);

				ChangeKey(editItem.Key);

				_valueData = editItem._valueData.Clone(this);

				if (e != null)
				{
					OnPropertyChanged(((GroupPropertyDescriptor)e.Property), e.OldValue);
					propertyDescriptors.Remove((GroupPropertyDescriptor)e.Property);
				}
			}

			foreach (GroupPropertyDescriptor property in propertyDescriptors)
				OnPropertyChanged(property, null);

			return anyChange;
		}

		/// <summary>
		/// If set, ensures that children are updated accordingly.
		/// </summary>
		internal override void SetProject(Project project)
		{
			// Child collections that were already created are moved to the new project before the
			// base class updates the group itself.
			if (_knowledgeItems != null)
				_knowledgeItems.SetProject(project);

			if (_references != null)
				_references.SetProject(project);

			base.SetProject(project);
		}

		public void SetValue(GroupPropertyId propertyId, object value)
		{
			GroupPropertyDescriptor.GetPropertyDescriptor(propertyId).SetValue(this, value);
		}

		/// <summary>
		/// Id entries are ignored. Without a table field descriptor, the value goes through the
		/// property descriptor. With one, the raw database value is applied via SetValueFromDb, and
		/// the change is raised using the old value read just before.
		/// </summary>
		internal void UpdateMultiUserChanges(IEnumerable<PropertyValuePair<Group>> propertyValues)
		{
			foreach (var propertyValue in propertyValues)
			{
				var property = (GroupPropertyDescriptor)propertyValue.Property;

				if (property == GroupPropertyDescriptor.Id)
					continue;

				ITableFieldDescriptor<Group> tableField = property.CorrespondingTableFieldDescriptor;

				if (tableField == null)
					property.SetValue(this, propertyValue.Value);
				else
				{
					var oldValue = GetValue(property.PropertyId);
					tableField.SetValueFromDb(this, propertyValue.Value);
					OnPropertyChanged(property, oldValue);
				}
			}
		}

		/// <summary>
		/// Unbound groups skip all checks. Otherwise a ConstraintException is thrown for an empty
		/// name or for a name already held by a different group in Project.Groups.
		/// </summary>
		private void Validate(string name)
		{
			if (!IsBound)
				return;

			if (!ValidateFieldValues(name))
				throw new ConstraintException("Group name must not be empty.");

			Group g = Project.Groups.FindKey(name);

			if (g != null && g != this)
				throw new ConstraintException($"Name of group \"{name}\" is not unique.");
		}

		private bool ValidateFieldValues(string name)
		{
			if (string.IsNullOrEmpty(name))
				return false;

			return true;
		}

		/// <summary>
		/// Uses the same branching as UpdateMultiUserChanges but only asks each descriptor whether
		/// applying the value would change anything. It sets nothing and evaluates lazily.
		/// </summary>
		internal IEnumerable<(PropertyValuePair<Group> propertyValue, bool willUpdate)> WillUpdateMultiUserChanges(IEnumerable<PropertyValuePair<Group>> propertyValues)
		{
			foreach (var propertyValue in propertyValues)
			{
				var property = (GroupPropertyDescriptor)propertyValue.Property;

				if (property == GroupPropertyDescriptor.Id)
					continue;

				var tableField = (GroupTableFieldDescriptor)property.CorrespondingTableFieldDescriptor;

				if (tableField == null)
					yield return (propertyValue, property.WillUpdate(this, propertyValue.Value));
				else
					yield return (propertyValue, tableField.WillUpdate(this, propertyValue.Value));
			}
		}

		/// <summary>
		/// Collection changes surface as a tracked KnowledgeItems property change that carries the
		/// collection event as its trigger.
		/// </summary>
		internal void KnowledgeItems_CollectionChanged(object sender, CollectionChangedEventArgs<KnowledgeItem> e)
		{
			OnPropertyChanged(GroupPropertyDescriptor.KnowledgeItems, null, e, default(IPropertyChangedEventArgs), true);
		}

		internal void References_CollectionChanged(object sender, CollectionChangedEventArgs<Reference> e)
		{
			OnPropertyChanged(GroupPropertyDescriptor.References, null, e, default(IPropertyChangedEventArgs), true);
		}

		#endregion Methods

		#region Explicit Interfaces

		#region IGarvetroEntity

		event EventHandler ICitaviEntity.PropertyChanged
		{
			add
			{
				_entityPropertyChanged += value;
			}
			remove
			{
				_entityPropertyChanged -= value;
			}
		}

		/// <summary>
		/// Entity-link changes raise a property change with track false, so they do not update
		/// modification info.
		/// </summary>
		void ICitaviEntity.EntityLinkChanged(EntityLink entityLink, CollectionChangedEventArgs<EntityLink> trigger)
		{
			OnPropertyChanged(GroupPropertyDescriptor.EntityLinks, null, trigger, default(IPropertyChangedEventArgs), false);
		}

		#endregion IGarvetroEntity

		/// <summary>
		/// Groups compare by name. Any other object is compared by the generic entity compare
		/// value.
		/// </summary>
		int IComparable.CompareTo(object obj)
		{
			var other = obj as Group;

			if (other != null)
				return CompareTo(other);

			var entity = obj as ICitaviEntity;

			return CitaviEntity.GetEntityCompareValue(this).CompareTo(CitaviEntity.GetEntityCompareValue(entity));
		}

		CitaviEntityCollection<Group> IProjectEntity<Group>.ProjectCollection => Project.Groups;

		/// <summary>
		/// Only entity-link changes suppress resorting; every other change, and any event whose
		/// property is not a group descriptor, returns false.
		/// </summary>
		bool IResortAfterItemChange<Group>.SuppressResort(PropertyChangedEventArgs<Group> e)
		{
			var property = e.Property as GroupPropertyDescriptor;
			if (property == null)
				return false;

			if(property.PropertyId == GroupPropertyId.EntityLinks)
				return true;

			return false;
		}

		#endregion Explicit Interfaces

		#region Data Contract Serialization

		/// <summary>
		/// These serialization members write directly into _valueData and bypass validation,
		/// re-keying and notifications.
		/// </summary>
		[CitaviDataMember]
		GroupDisplayType DataContractDisplayType
		{
			get
			{
				return _valueData.DisplayType;
			}
			set
			{
				_valueData.DisplayType = value;
			}
		}

		/// <summary>
		/// The default display type is written as null, and null or empty input is ignored on read.
		/// Enum.TryParse also accepts numeric strings, and any unparsable text throws
		/// ArgumentException.
		/// </summary>
		[BreezeDataMember(Name = "DisplayType")]
		string DataContractDisplayType2
		{
			get
			{
				if (_valueData.DisplayType == default(GroupDisplayType))
					return null;

				return _valueData.DisplayType.ToString();
			}
			set
			{
				if (string.IsNullOrEmpty(value))
					return;

				GroupDisplayType enumValue;
				if (!Enum.TryParse<GroupDisplayType>(value, out enumValue))
					throw new ArgumentException(System.StringUtility.FormatString("Illegal value for Group.DisplayType: {0}", value));

				_valueData.DisplayType = enumValue;
			}
		}

		[CitaviDataMember]
		string DataContractName
		{
			get
			{
				return _valueData.Name;
			}
			set
			{
				value = GroupPropertyDescriptor.Name.Clean(value);

				_valueData.Name = value;
			}
		}

		[CitaviDataMember]
		string DataContractNotes
		{
			get
			{
				return _valueData.Notes;
			}
			set
			{
				value = GroupPropertyDescriptor.Notes.Clean(value);

				_valueData.Notes = value;
			}
		}

		/// <summary>
		/// Data contract deserialization does not run constructors, so the data object and
		/// knowledge-item collection are created here before members are populated. _references
		/// stays null and is built lazily later.
		/// </summary>
		[OnDeserializing]
		void OnDeserializing(StreamingContext context)
		{
			_knowledgeItems = new GroupKnowledgeItemCollection(this);
			_valueData = new GroupData(this);
		}
		#endregion Data Contract Serialization
	}
}
