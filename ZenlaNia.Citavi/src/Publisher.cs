/*
 * Models a publisher in a project, keeping its name, notes and protected flag in one data object
 * and raising tracked change notifications whenever a setter alters a value. When the publisher is
 * bound to the project's publisher collection, renaming validates the name as non-empty and unique
 * and then updates the collection key before the new value is stored. Merging moves every
 * reference of the discarded publishers to this one, folds their property values in and finally
 * removes them from the project. Multi-user updates arrive as property/value pairs that can be
 * previewed with WillUpdateMultiUserChanges and then applied.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ZenlaNia.Collections;
using ZenlaNia.Citavi;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Persistence;
using ZenlaNia.Citavi.Serialization;
using ZenlaNia.Controls;
using ZenlaNia.ApplicationInsights;
using Newtonsoft.Json;
using System.Runtime.Serialization;
using System.Xml;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi
{
	[DataContract]
	public sealed class Publisher : CitaviKeyedEntity, ICitaviKeyedEntity<Publisher>, IProjectEntity<Publisher>
	{
		#region Fields

		/// <summary>
		/// Single store for all property values; setters, data-contract members and clone
		/// constructors go through it, and ReplaceContentByEditItem swaps it for a clone of the
		/// edit item's data.
		/// </summary>
		internal PublisherData _valueData;
		/// <summary>
		/// Cache used only while the publisher is bound; see References.
		/// </summary>
		[NonSerialized] internal KeyedEntityReferenceCollection<Publisher> _references;
		/// <summary>
		/// Parsed form of the reserved-data string, kept after the first successful parse.
		/// </summary>
		[NonSerialized] internal XmlDocument _reservedData;
		internal bool? _dataContractProtected;

		#endregion

		#region Events

		[Obsolete("Use standard PropertyChanged event from INotifyPropertyChanged. This event will be removed in a future version.", false)]
		[field: NonSerialized]
		public event PropertyChangedEventHandler<Publisher> LegacyPropertyChanged;

		/// <summary>
		/// Modification info is updated and tracked before the suspension check, so tracked changes
		/// are recorded even while notifications are suspended. The legacy arguments are converted
		/// once, and the legacy event is dispatched through Environment.SendEvent.
		/// </summary>
		private void OnPropertyChanged(CitaviPropertyChangedEventArgs e, bool track)
		{
			if (track)
			{
				this.UpdateModificationInfo(true);
				this.TrackModification(e);
			}

			if (this.IsPropertyChangeNotificationSuspended) return;

			this.RaisePropertyChanged(e);

			if (this.LegacyPropertyChanged != null)
			{
				var legacyArgs = e.ToLegacy<Publisher>();
				Environment.SendEvent(delegate
				{
					this.LegacyPropertyChanged(this, legacyArgs);
				});
			}
		}

		private void OnPropertyChanged(PublisherPropertyDescriptor property, object oldValue)
		{
			this.OnPropertyChanged(
				property: property,
				oldValue: oldValue,
				collectionChangedTrigger: null,
				propertyChangedTrigger: null,
				track: true);
		}
		private void OnPropertyChanged(PublisherPropertyDescriptor property, object oldValue, ICollectionChangedEventArgs collectionChangedTrigger, IPropertyChangedEventArgs propertyChangedTrigger, bool track)
		{
			// The property id falls back to an empty string when the descriptor or its enum value
			// is null.
			var e = new CitaviPropertyChangedEventArgs(
				propertyId: property?.PropertyEnum?.ToString() ?? string.Empty,
				property: property,
				oldValue: oldValue,
				collectionChangedTrigger: collectionChangedTrigger,
				propertyChangedTrigger: propertyChangedTrigger
				);

			OnPropertyChanged(e, track);
		}

		#endregion

		#region Constructors

		public Publisher(Project project)
			: this(project, string.Empty)
		{

		}

		public Publisher(Project project, string name)
			: base(project)
		{
			this._valueData = new PublisherData(this);
			// Writes the field directly rather than through the setter, so no validation, key
			// change or notification happens here.
			this._valueData.Name = PublisherPropertyDescriptor.Name.Clean(name);

		}

		internal Publisher(Project project, Guid id, bool createNewId)
			: base(project, id, createNewId)
		{
			this._valueData = new PublisherData(this);
		}

		[JsonConstructor]
		internal Publisher(Project project, Guid id)
			: base(project, id, false)
		{

			this._valueData = new PublisherData(this);
		}

		/// <summary>
		/// The template's id is reused unless CreateNewId is set, and the data object is cloned so
		/// that it belongs to the new instance.
		/// </summary>
		internal Publisher(Project project, Publisher template, CitaviEntityCloneOptions options)
			: base(project, template.Id, options.CreateNewId)
		{

			this._valueData = template._valueData.Clone(this);

			// Creation and modification info is copied from the template in every case except
			// CreateNewId = true together with UpdateCreationAndModificationInfo = true.
			if (options.CreateNewId == false || options.UpdateCreationAndModificationInfo == false)
				this.CloneCreationAndModificationInfo(template);
		}


		#endregion

		#region Properties

		public override string FullName
		{
			get { return this.Name; }
		}

		/// <summary>
		/// Binding means membership in the project's publisher collection; validation, key changes,
		/// reference caching and Merge all depend on it.
		/// </summary>
		public override Boolean IsBound => this.Project.Publishers.Contains(this);

		public String Name
		{
			get { return this._valueData.Name; }

			set
			{
				value = PublisherPropertyDescriptor.Name.Clean(value);

				// The comparison uses the cleaned value, so input that cleans to the stored name
				// raises no change.
				if (String.CompareOrdinal(value, this._valueData.Name) != 0)
				{
					// Validate may throw, and it runs before ChangeKey and before the store, so a
					// rejected name leaves both the key and the value unchanged.
					this.Validate(value);
					this.ChangeKey(value);

					String oldValue = this._valueData.Name;
					this._valueData.Name = value;

					this.OnPropertyChanged(PublisherPropertyDescriptor.Name, oldValue);
				}
			}
		}

		public String Notes
		{
			get { return this._valueData.Notes; }

			set
			{
				value = PublisherPropertyDescriptor.Notes.Clean(value);

				if (String.CompareOrdinal(value, this._valueData.Notes) != 0)
				{
					String oldValue = this._valueData.Notes;
					this._valueData.Notes = value;

					this.OnPropertyChanged(PublisherPropertyDescriptor.Notes, oldValue);
				}
			}
		}

		public Boolean Protected
		{
			get { return this._valueData.Protected; }

			set
			{

				// Protected is not cleaned; assigning the current value returns without a
				// notification.
				if (value == this._valueData.Protected)
					return;

				Boolean oldValue = this._valueData.Protected;
				this._valueData.Protected = value;

				this.OnPropertyChanged(PublisherPropertyDescriptor.Protected, oldValue);
			}
		}

		public KeyedEntityReferenceCollection<Publisher> References
		{
			get
			{
				// An unbound publisher gets a new, empty collection on every call, and nothing is
				// cached.
				if (this.IsBound == false)
				{
					return new KeyedEntityReferenceCollection<Publisher>(this);
				}

				if (_references == null)
				{
					_references = new KeyedEntityReferenceCollection<Publisher>(this);

					// On first access the collection is filled in bulk from the project's
					// reference cache, if that cache has an entry for this publisher.
					if (this.Project.PublisherReferencesCache.TryGetValue(this, out var cachedReferences))
					{
						_references.InitializeBulk(cachedReferences);
					}
				}

				return _references;
			}
		}

		internal XmlDocument ReservedData
		{
			get
			{
				if (_reservedData != null) return _reservedData;

				var xml = this._valueData.ReservedData;
				// A null or empty string is not cached, so each call reads it again.
				if (string.IsNullOrEmpty(xml)) return null;

				try
				{
					var document = new XmlDocument();
					document.LoadFromString(xml);
					_reservedData = document;
					return _reservedData;
				}
				catch (Exception ex)
				{
					// Parse failures are reported to telemetry and null is returned; the failure
					// is not cached, so the next call tries to parse again.
					Telemetry.TrackException(ex, SeverityLevel.Error, ExceptionFlow.Eat);
					return null;
				}
			}
		}

		#endregion

		#region Methods

		internal override void ChangeKey(string newKey)
		{
			// The comparison is ordinal, so a rename that changes only letter case still re-keys
			// the collection entry.
			if (this.IsBound == false || this.Key.Equals(newKey, StringComparison.Ordinal))
				return;

			this.Project.Publishers.ChangeKey(this, newKey);
		}

		internal override void CheckRequiredProperties()
		{
			// An empty name is replaced with the NoInformation resource string through the setter,
			// so it passes through validation and key change like any other rename.
			if (String.IsNullOrEmpty(this._valueData.Name))
				this.Name = Strings.NoInformation;

			base.CheckRequiredProperties();
		}

		public static Int32 Compare(Publisher x, Publisher y)
		{
			return PublisherPropertyDescriptor.Name.Compare(x, y);
		}

		public Int32 CompareTo(Publisher other)
		{
			return PublisherPropertyDescriptor.Name.Compare(this, other);
		}

		internal IEnumerable<Enum> CopyKeyPropertyValuesFrom(Publisher publisher)
		{
			// Runs lazily: nothing is copied until the result is enumerated. Only string-typed key
			// properties are checked, and the enum of each one that differed ordinally and was
			// overwritten is yielded.
			foreach (var propertyDescriptor in PublisherPropertyDescriptor.GetPropertyDescriptors().Where(item => item.IsPartOfKey))
			{
				if (propertyDescriptor.DataType == typeof(string))
				{
					String value = (String)propertyDescriptor.GetValue(this);
					String otherValue = (String)propertyDescriptor.GetValue(publisher);

					if (value.Equals(otherValue, StringComparison.Ordinal) == false)
					{
						propertyDescriptor.SetValue(this, otherValue);

						yield return propertyDescriptor.PropertyEnum;
					}
				}
			}
		}

		/// <summary>
		/// Retrieves a value by using a <see cref="PublisherPropertyId" />.
		/// </summary>
		public object GetValue(PublisherPropertyId propertyId)
		{
			return PublisherPropertyDescriptor.GetPropertyDescriptor(propertyId).GetValue(this);
		}

		public void Merge(Publisher publisherToBeDiscarded)
		{
			this.Merge(new List<Publisher>() { publisherToBeDiscarded });
		}
		/// <summary>
		/// Both preconditions throw InvalidOperationException before any change is made.
		/// Notifications for this publisher's references are suspended for the whole merge and
		/// resumed in finally, even if a step throws.
		/// </summary>
		public void Merge(IList<Publisher> publishersToBeDiscarded)
		{
			if (this.IsBound == false)
				throw new InvalidOperationException("This publisher is not part of the project's PublisherCollection.");

			if (publishersToBeDiscarded.Contains(this))
				throw new InvalidOperationException("Cannot merge this publisher with a PublisherCollection which contains this publisher");

			// A deferred query over settable, non-key properties, evaluated again for each
			// discarded publisher.
			var citaviMergePropertyDescriptors = PublisherPropertyDescriptor.GetPropertyDescriptors()
				.Where(propertyDescriptor => propertyDescriptor.CanSetValue && propertyDescriptor.IsPartOfKey == false);

			var mergedCitaviMergePropertyEnums = new List<PublisherPropertyDescriptor>();

			try
			{
				this.References.SuspendNotification();

				foreach (var publisher in publishersToBeDiscarded)
				{
					// Entries that are not in the project are skipped here, but RemoveRange below
					// still receives the whole list.
					if (this.Project.Publishers.Contains(publisher) == false) continue;

					this.MergeReferences(publisher);


					foreach (var propertyDescriptor in citaviMergePropertyDescriptors)
					{
						// Once a property has been merged from one publisher, later publishers
						// cannot change it, so for Notes only the first differing text is
						// appended.
						if (mergedCitaviMergePropertyEnums.Contains(propertyDescriptor)) continue;

						if (this.MergePropertyValues(publisher, propertyDescriptor))
							mergedCitaviMergePropertyEnums.Add(propertyDescriptor);

					}
				}
			}
			finally
			{
				this.References.ResumeNotification(true, false);
			}

			this.Project.Publishers.RemoveRange(publishersToBeDiscarded);

		}
		/// <summary>
		/// Returns true only when this publisher's value actually changed.
		/// </summary>
		internal bool MergePropertyValues(Publisher publisher, PublisherPropertyDescriptor property)
		{

			switch (property.PropertyId)
			{
				case PublisherPropertyId.Name:
					if (String.IsNullOrEmpty(this.Name) == false || String.IsNullOrEmpty(publisher.Name))
					{
						return false;
					}

					// Name is taken over only if this name is empty, the other is not, and no
					// third publisher already owns that key.
					var publisherWithNameExists = this.Project.Publishers.FindKey(publisher.Name);
					if (publisherWithNameExists != null && publisherWithNameExists != this && publisherWithNameExists != publisher)
					{
						return false;
					}

					this.Name = publisher.Name;
					return true;

				case PublisherPropertyId.Notes:
					if (String.IsNullOrEmpty(publisher.Notes))
					{
						return false;
					}

					if (String.IsNullOrEmpty(this.Notes))
					{
						this.Notes = publisher.Notes;
						return true;
					}

					if (this.Notes.Equals(publisher.Notes, StringComparison.Ordinal))
					{
						return false;
					}

					// Different notes are joined with a blank line: "A" and "B" become
					// "A\r\n\r\nB".
					this.Notes = this.Notes + "\r\n\r\n" + publisher.Notes;

					return true;

				case PublisherPropertyId.Protected:
					// Protected can only become true through a merge, never false.
					if (this.Protected || (publisher.Protected == false))
					{
						return false;
					}

					this.Protected = true;
					return true;

				default:
					return false;
			}
		}
		internal List<Reference> MergeReferences(Publisher publisher)
		{
			if (publisher == null || publisher.References == null)
				return null;

			// A snapshot is taken because rewriting each reference's publisher list changes
			// publisher.References while the loop runs.
			var references = publisher.References.ToList();
			try
			{
				publisher.References.SuspendNotification();

				foreach (var reference in references)
				{
					// The discarded publisher is replaced by this one, and Distinct drops the
					// duplicate when the reference already lists this: [this, discarded, Q]
					// becomes [this, Q].
					reference.Publishers.ReplaceBy(reference.Publishers.Select(p => p == publisher ? this : p).Distinct().ToList());
				}
			}
			finally
			{
				publisher.References.ResumeNotification(true, false);
			}

			return references;
		}

		internal override void ReleaseEvents()
		{
			this.ReleaseBaseEvents();
			this.LegacyPropertyChanged = null;
		}

		public void ReplaceContentByEditItem(Publisher editItem, out Boolean change)
		{
			// The out flag is true when the data comparison reports any changed property.
			var changedProperties = _valueData.GetChanges(editItem._valueData).ToList();
			change = changedProperties.Any();

			if (change)
			{
				if (!editItem._valueData.Name.Equals(_valueData.Name, StringComparison.Ordinal))
				{
					// Validation runs only when the name differs ordinally, and it throws before
					// the key or data is touched.
					this.Validate(editItem._valueData.Name);
				}
				this.ChangeKey(editItem.Key);

				// The edit item's data is cloned into this instance instead of being shared.
				_valueData = editItem._valueData.Clone(this);

				foreach (var property in changedProperties)
				{
					// One notification is raised per changed property, with null as the old value.
					this.OnPropertyChanged(property, null);
				}
			}
		}

		/// <summary>
		/// Sets a value by using a <see cref="PublisherPropertyId" />.
		/// </summary>
		public void SetValue(PublisherPropertyId propertyId, object value)
		{
			PublisherPropertyDescriptor.GetPropertyDescriptor(propertyId).SetValue(this, value);
		}

		#region Multi-User-Support

		internal void UpdateMultiUserChanges(IEnumerable<PropertyValuePair<Publisher>> propertyValues)
		{
			foreach (var propertyValue in propertyValues)
			{
				var property = (PublisherPropertyDescriptor)propertyValue.Property;

				// The id is never overwritten by multi-user changes.
				if (property == PublisherPropertyDescriptor.Id)
					continue;

				var tableFieldDescriptor = property.CorrespondingTableFieldDescriptor;

				if (tableFieldDescriptor == null)
				{
					// Properties without a table field descriptor are set through their
					// descriptor.
					property.SetValue(this, propertyValue.Value);
				}
				else
				{
					// The old value is read before SetValueFromDb writes it, and the notification
					// is raised explicitly afterwards with that value.
					var oldValue = this.GetValue(property.PropertyId);
					tableFieldDescriptor.SetValueFromDb(this, propertyValue.Value);

					this.OnPropertyChanged(property, oldValue);
				}
			}
		}

		#endregion

		#region Validation

		private void Validate(string name)
		{
			// An unbound publisher is not checked, so its name may be empty or duplicated until it
			// is added.
			if (this.IsBound == false) return;

			if (!this.ValidateFieldValues(name))
				throw new ConstraintException("Name must not be empty.");

			if (!this.ValidateKey(name))
				throw new ConstraintException(string.Format("Name of publisher \"{0}\" is not unique.", name));
		}

		private bool ValidateFieldValues(string name)
		{
			if (string.IsNullOrEmpty(name)) return false;

			return true;
		}

		private bool ValidateKey(string name)
		{
			// Uniqueness ignores case ("Alpha" clashes with "ALPHA"), while ChangeKey compares
			// ordinally.
			if (this.Project.Publishers.Any(item => item != this && StringComparer.OrdinalIgnoreCase.Compare(item.Name, name) == 0)) return false;

			return true;
		}

		#endregion
		/// <summary>
		/// Mirrors the id skip and descriptor choice of UpdateMultiUserChanges but writes nothing;
		/// it lazily reports, for each pair, whether applying it would change a value.
		/// </summary>
		internal IEnumerable<(PropertyValuePair<Publisher> pair, bool willUpdate)> WillUpdateMultiUserChanges(IEnumerable<PropertyValuePair<Publisher>> propertyValues)
		{
			foreach (var propertyValue in propertyValues)
			{
				var property = (PublisherPropertyDescriptor)propertyValue.Property;

				if (property == PublisherPropertyDescriptor.Id)
					continue;

				var tableFieldDescriptor = (PublisherTableFieldDescriptor)property.CorrespondingTableFieldDescriptor;


				if (tableFieldDescriptor == null)
					yield return (propertyValue, property.WillUpdate(this, propertyValue.Value));
				else
					yield return (propertyValue, tableFieldDescriptor.WillUpdate(this, propertyValue.Value));
			}
		}

		#endregion

		#region Interface Implementations

		#region ICitaviEntity

		event EventHandler ICitaviEntity.PropertyChanged
		{
			// The interface event is backed by the base class's _entityPropertyChanged field.
			add { this._entityPropertyChanged += value; }
			remove { this._entityPropertyChanged -= value; }
		}

		void ICitaviEntity.EntityLinkChanged(EntityLink entityLink, CollectionChangedEventArgs<EntityLink> trigger)
		{
			// Entity-link changes are passed with track false, so the modification info is left as
			// it is.
			this.OnPropertyChanged(PublisherPropertyDescriptor.EntityLinks, null, trigger, null, false);
		}

		#endregion

		#region IComparable

		int IComparable.CompareTo(object obj)
		{
			// Other publishers compare by name; any other object compares by
			// GetEntityCompareValue, and one that is not an ICitaviEntity is passed as null.
			if (obj is Publisher publisher)
				return this.CompareTo(publisher);

			var entity = obj as ICitaviEntity;

			return CitaviEntity.GetEntityCompareValue(this).CompareTo(CitaviEntity.GetEntityCompareValue(entity));
		}

		#endregion

		#region IProjectEntity<Publisher>

		CitaviEntityCollection<Publisher> IProjectEntity<Publisher>.ProjectCollection
		{
			get { return this.Project.Publishers; }
		}

		#endregion

		#region IResortAfterItemChange<Publisher>

		bool IResortAfterItemChange<Publisher>.SuppressResort(PropertyChangedEventArgs<Publisher> e)
		{
			// Arguments whose property is not a publisher descriptor return false, which leaves
			// resorting enabled.
			if (!(e.Property is PublisherPropertyDescriptor property))
				return false;

			switch (property.PropertyId)
			{
				case PublisherPropertyId.EntityLinks:
				case PublisherPropertyId.Protected:
					// Changes to entity links or Protected do not cause a resort; changes to any
					// other property do.
					return true;
				default:
					return false;
			}
		}

		#endregion

		#endregion

		#region DataContract

		/// <summary>
		/// The data-contract setters clean values and write them directly to the data object, with
		/// no validation, key change or notification.
		/// </summary>
		[CitaviDataMember]
		private string DataContractName
		{
			get { return this._valueData.Name; }
			set
			{
				value = PublisherPropertyDescriptor.Name.Clean(value);
				this._valueData.Name = value;
			}
		}

		[CitaviDataMember]
		private string DataContractNotes
		{
			get { return this._valueData.Notes; }
			set
			{
				value = PublisherPropertyDescriptor.Notes.Clean(value);
				this._valueData.Notes = value;
			}
		}

		/// <summary>
		/// Protected is stored as given, without cleaning.
		/// </summary>
		[CitaviDataMember]
		private Boolean DataContractProtected
		{
			get { return this._valueData.Protected; }
			set
			{
				this._valueData.Protected = value;
			}
		}

		#endregion
	}
}
