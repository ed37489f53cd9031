using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Persistence;
using ZenlaNia.Citavi.Serialization;
using ZenlaNia.Collections;
using ZenlaNia.Resources;
using System.ComponentModel;
using System.Data;

namespace ZenlaNia.Citavi
{
    [DataContract]
    public sealed class Library : CitaviKeyedEntity,
                                  ICitaviKeyedEntity<Library>,
                                  IProjectEntity<Library>,
                                  IResortAfterItemChange<Library>
    {
        internal LibraryData _valueData;
        [NonSerialized]
        internal LibraryLocationCollection _locations;
        [NonSerialized]
        internal XmlDocument _reservedData;
        [NonSerialized]
        private string _fullName = string.Empty;

        internal int _dataContractPriority;
        [NonSerialized]
        internal bool _updateFullName = true;

        #region Legacy Events

        /// <summary>
        /// [Obsolete("Use standard PropertyChanged event from INotifyPropertyChanged. This event will be removed in a future version.")]
        /// </summary>
        [Obsolete("Use standard PropertyChanged event from INotifyPropertyChanged. This event will be removed in a future version.")]
        [field: NonSerialized]
        public event PropertyChangedEventHandler<Library> LegacyPropertyChanged;

        /// <summary>Raises the <see cref="PropertyChanged" /> event.</summary>
        private void OnPropertyChanged(CitaviPropertyChangedEventArgs e, bool track)
        {
            // Modification info is updated and tracked before the check for suspended
            // notifications, so changes are recorded even while notifications are suspended.
            if (track)
            {
                UpdateModificationInfo();
                TrackModification(e);
            }

            if (IsPropertyChangeNotificationSuspended)
                return;

            RaisePropertyChanged(e);
            if (LegacyPropertyChanged != null)
            {
                PropertyChangedEventArgs<Library> legacyArgs = e.ToLegacy<Library>();
                // The legacy event is sent through Environment.SendEvent, not raised directly. The
                // handler is read again inside the delegate, so listeners removed in the meantime
                // are not called.
                Environment.SendEvent(delegate
                {
                    LegacyPropertyChanged?.Invoke(this, legacyArgs);
                });
            }
        }

        private void OnPropertyChanged(LibraryPropertyDescriptor property, object oldValue)
        {
            OnPropertyChanged(property, oldValue, null, null, true);
        }
        private void OnPropertyChanged(LibraryPropertyDescriptor property,
                                       object oldValue,
                                       ICollectionChangedEventArgs collectionChangedTrigger,
                                       IPropertyChangedEventArgs propertyChangedTrigger,
                                       bool track)
        {
            var args = new CitaviPropertyChangedEventArgs(property?.PropertyEnum?.ToString() ?? string.Empty,
                                                          property,
                                                          oldValue,
                                                          collectionChangedTrigger,
                                                          propertyChangedTrigger);
            OnPropertyChanged(args, track);
        }

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="Library"/> class.
        /// </summary>
        public Library(Project project) : this(project, string.Empty) { }
        public Library(Project project, string name) : base(project)
        {
            this._valueData = new LibraryData(this);
            this._valueData.Name = LibraryPropertyDescriptor.Name.Clean(name);
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="Library"/> class.
        /// </summary>      
        internal Library(Project project, Guid id, bool createNewId) : base(project, id, createNewId)
        {
            this._valueData = new LibraryData(this);
        }

        [Newtonsoft.Json.JsonConstructor]
        internal Library(Project project, Guid id) : base(project, id, false)
        {
            this._valueData = new LibraryData(this);
        }

        /// <summary>
        /// Clones a library (only used in <see cref="Project.Clone(CitaviEntityCloneOptions, object[])"/>)
        /// </summary>
        internal Library(Project project, Library template, CitaviEntityCloneOptions options) : base(project, template.Id, options.CreateNewId)
        {
            this._valueData = template._valueData.Clone(this);
            if (!options.CreateNewId || !options.UpdateCreationAndModificationInfo)
                this.CloneCreationAndModificationInfo(template);
        }

        #region Public Properties

        /// <summary>
        /// Gets/sets the abbreviation of this library.
        /// </summary>
        /// <exception cref="ConstraintException">Either Name or Abbreviation must not be empty, or there is already a library with identical Abbreviation/Name.</exception>
        /// <remarks>Setting this value must also update <see cref="Project.Libraries"/>.</remarks>
        public string Abbreviation
        {
            get => this._valueData.Abbreviation;
            set
            {
                value = LibraryPropertyDescriptor.Abbreviation.Clean(value);
                if (value.Equals(this._valueData.Abbreviation, StringComparison.Ordinal))
                    return;

                // Validation and the key change run before the new value is stored, so a
                // ConstraintException leaves both the abbreviation and the collection key
                // unchanged. Validate and ChangeKey do nothing while the library is unbound, so an
                // unbound library accepts any value.
                this.Validate(value, this._valueData.Name);
                this.ChangeKey(FormatFullName(value, this._valueData.Name));
                this._updateFullName = true;

                string oldValue = this._valueData.Abbreviation;
                this._valueData.Abbreviation = value;
                OnPropertyChanged(LibraryPropertyDescriptor.Abbreviation, oldValue);
            }
        }

        /// <summary>
        /// Gets the formatted full name of the library (e.g. &quot;Abbreviation (Name)&quot;).
        /// </summary>
        public override string FullName
        {
            get
            {
                // The full name is cached and rebuilt only when a setter, a replacement, a
                // multi-user update or deserialization sets _updateFullName. Any other code that
                // writes _valueData directly must also set the flag, or stale text is returned.
                if (this._updateFullName)
                {
                    this._fullName = FormatFullName(this._valueData.Abbreviation, this._valueData.Name);
                    this._updateFullName = false;
                }
                return this._fullName;
            }
        }

        /// <summary>
        /// Determines whether this instance is part of a Project.
        /// </summary>
        /// <returns><c>true</c> if this instance is part of a Project; otherwise, <c>false</c>.</returns>
        public override bool IsBound => Project.Libraries.Contains(this);

        /// <summary>
        /// Gets the locations.
        /// </summary>
        /// <value>The locations.</value>
        public LibraryLocationCollection Locations
        {
            get
            {
                // An unbound library gets a new, empty collection on every call. Changes made to
                // that collection are not kept, and the project cache is not read.
                if (!IsBound)
                    return new LibraryLocationCollection(this);

                if (_locations == null)
                {
                    _locations = new LibraryLocationCollection(this);
                    // The collection is filled from the project cache only the first time it is
                    // created. After that, _locations is returned as it is.
                    if (Project.LibraryLocationsCache.TryGetValue(this, out List<Location> locations))
                    {
                        _locations.InitializeBulk(locations);
                    }
                }

                return this._locations;
            }
        }

        /// <summary>
        /// Gets/sets the name of this library (e.g. &quot;British Library&quot;).
        /// </summary>
        /// <exception cref="ConstraintException">Either Name or Abbreviation must not be empty, or there is already a library with identical Abbreviation/Name.</exception>
        /// <remarks>Setting this value must also update <see cref="Project.Libraries"/>.</remarks>
        public string Name
        {
            get => this._valueData.Name;
            set
            {
                value = LibraryPropertyDescriptor.Name.Clean(value);
                if (value.Equals(this._valueData.Name, StringComparison.Ordinal))
                    return;

                // Validation and the key change run before the new value is stored, so a rejected
                // name leaves the entity and the project's key index untouched. FormatFullName
                // must get the current abbreviation together with the new name, because the key is
                // built from both.
                this.Validate(this._valueData.Abbreviation, value);
                this.ChangeKey(FormatFullName(this._valueData.Abbreviation, value));
                this._updateFullName = true;

                string oldValue = this._valueData.Name;
                this._valueData.Name = value;
                OnPropertyChanged(LibraryPropertyDescriptor.Name, oldValue);
            }
        }

        /// <summary>
        /// Gets/sets notes on the Library.
        /// </summary>
        public string Notes
        {
            get => this._valueData.Notes;
            set
            {
                value = LibraryPropertyDescriptor.Notes.Clean(value);
                if (string.CompareOrdinal(value, this._valueData.Notes) != 0)
                {
                    string oldValue = this._valueData.Notes;
                    this._valueData.Notes = value;
                    OnPropertyChanged(LibraryPropertyDescriptor.Notes, oldValue);
                }
            }
        }

        /// <summary>
        /// Gets a number that indicates the position of this library in the <see cref="Project.Libraries"/>-collection.
        /// </summary>
        public int Priority => IsBound ? Project.Libraries.IndexOf(this) + 1 : -1;

        internal XmlDocument ReservedData
        {
            get
            {
                // A parsed document is cached, but a failed parse leaves _reservedData holding an
                // empty XmlDocument. The next call returns that empty document instead of null.
                if (this._reservedData != null)
                    return this._reservedData;

                string data = this._valueData.ReservedData;
                if (string.IsNullOrEmpty(data))
                    return null;

                try
                {
                    this._reservedData = new XmlDocument();
                    XmlReaderUtility.LoadFromString(this._reservedData, data);
                    return this._reservedData;
                }
                catch (Exception ex)
                {
                    Telemetry.TrackException(ex);
                }

                return null;
            }
        }
        #endregion

        #region Internal Methods 

        internal override void ChangeKey(string newKey)
        {
            // The collection key is changed only while the library is bound and only when the key
            // really differs.
            if (!IsBound || Key.Equals(newKey, StringComparison.Ordinal))
                return;

            Project.Libraries.ChangeKey(this, newKey);
        }

        internal override void CheckRequiredProperties()
        {
            // A library must never have both Name and Abbreviation empty, so a placeholder name is
            // filled in. This goes through the Name setter, which validates the new name and
            // re-keys the library.
            if(string.IsNullOrEmpty(this._valueData.Name) && string.IsNullOrEmpty(this._valueData.Abbreviation))
            {
                this.Name = Strings.NoInformation;
            }
            base.CheckRequiredProperties();
        }
        #endregion

        #region Public Static Methods

        /// <summary>
        /// Compares to an instance of Library and returns an indication of their relative value.
        /// </summary>
        /// <param name="value">An instance of Library to compare.</param>
        /// <returns>An 32-bit signed integer, where zero indicates that both values are equal, 
        /// negative values indicate that this instance is less than the value parameter, and 
        /// positive values indicate that this instance is greater than the Value parameter.</returns>
        public int CompareTo(Library value)
        {
            if (value == null)
                return 1;

            // Priority order is used only when both libraries are bound in the same project.
            // Otherwise they are compared by full name.
            if (IsBound && ReferenceEquals(value.Project, Project) && value.IsBound)
                return LibraryPropertyDescriptor.Priority.Compare(this, value);

            return LibraryPropertyDescriptor.FullName.Compare(this, value);
        }

        internal IEnumerable<Enum> CopyKeyPropertyValuesFrom(Library library)
        {
            foreach (LibraryPropertyDescriptor property in LibraryPropertyDescriptor.GetPropertyDescriptors().Where(item => item.IsPartOfKey))
            {
                if (property.DataType == typeof(string))
                {
                    string propertyValue = (string)property.GetValue(this);
                    string value = (string)property.GetValue(library);
                    // Only string key properties whose values differ are copied. The enumerable is
                    // lazy, so nothing is copied until the caller iterates it.
                    if (!propertyValue.Equals(value, StringComparison.Ordinal))
                    {
                        property.SetValue(this, value);
                        yield return property.PropertyEnum;
                    }
                }
            }
        }
        #endregion
        /// <summary>
        /// Format the string using abbreviation and name
        /// </summary>
        /// <param name="abbreviation">Abbreviation text e.g. PRDSOM</param>
        /// <param name="name">Name text e.g. Publisher's Digital Studio of Mars</param>
        /// <returns>Abbreviation (Name)</returns>
        public static string FormatFullName(string abbreviation, string name)
        {
            // Examples: ("BL", "British Library") gives "BL (British Library)", (null, "British
            // Library") gives "British Library", ("BL", "") gives "BL", and both empty gives an
            // empty string.
            if (!string.IsNullOrEmpty(name))
            {
                if (!string.IsNullOrEmpty(abbreviation))
                    return $"{abbreviation} ({name})";

                return name;
            }

            if (!string.IsNullOrEmpty(abbreviation))
                return abbreviation;

            return string.Empty;
        }

        public object GetValue(LibraryPropertyId propertyId)
        {
            LibraryPropertyDescriptor propertyDescriptor = LibraryPropertyDescriptor.GetPropertyDescriptor(propertyId);
            return propertyDescriptor.GetValue(this);
        }

        /// <summary>
        /// Merges the given <paramref name="library"/> into this library. The other library will be deleted.
        /// </summary>
        /// <param name="library">library to merge into this library instance</param>
        public void Merge(Library library)
        {
            this.Merge(new List<Library> { library });
        }


        /// <summary>
        /// <para>Merges this library with one or more other libraries by replacing all property values which are null or 
        /// empty with the first available value from one of the other libraries.</para>
        /// <para>If although Abbreviation/Name are both <c>null</c> or empty, a merge would result in two libraries with identical Abbreviations/Names, the particular property will
        /// not be merged.</para>
        /// <para>For example, if we have two libraries:
        /// Library 1 (Abbreviation: <c>PLS</c>, Notes: <c>abc</c>)
        /// Library 2 (Abbreviation: <c>PLS</c>, Name: <c>Publisher's Library of Snakes</c>)
        /// Since Library 2 contains a property value for Name and Library 1 does not contain any name, this property value will be transferred to library 1,
        /// however, Abbreviation will not be copied because otherwise the resulting library would not be unique.</para>
        /// </summary>
        /// <param name="librariesToBeDiscarded">collection of libraries to be merged with this library. All libraries that have been succesfully merged will be removed from the project.</param>
        public void Merge(IList<Library> librariesToBeDiscarded)
        {
            if (!this.IsBound)
                throw new InvalidOperationException("This library is not part of the project's LibraryCollection.");

            // Merging a library into itself would remove it from the project in the final
            // RemoveRange.
            if (librariesToBeDiscarded.Contains(this))
                throw new InvalidOperationException("Cannot merge this library with a LibraryCollection which contains this library");

            // Key properties such as Abbreviation and Name are included here and handled in
            // MergePropertyValues. Only the descriptors that pass this filter are ever offered to
            // it.
            IEnumerable<LibraryPropertyDescriptor> properties = LibraryPropertyDescriptor.GetPropertyDescriptors().Where(propertyDescriptor => propertyDescriptor.CanSetValue);
            List<LibraryPropertyDescriptor> modifiedProperties = new List<LibraryPropertyDescriptor>();
            try
            {
                // Location notifications stay suspended while locations are moved from every
                // discarded library, and the finally block always resumes them, even when a merge
                // step throws.
                Locations.SuspendNotification();            
                foreach (Library library in librariesToBeDiscarded)
                {
                    // Libraries that are not in this project's collection are skipped, so their
                    // locations and values are not merged.
                    if (this.Project.Libraries.Contains(library))
                    {
                        MergeLocations(library);
                        foreach (LibraryPropertyDescriptor property in properties)
                        {
                            // Once a property has taken a value from one library, later libraries
                            // in the list cannot overwrite it; the first available value wins. For
                            // example, if the second library supplies Name, the third library's
                            // Name is ignored.
                            if (!modifiedProperties.Contains(property))
                            {
                                if (MergePropertyValues(library, property))
                                {
                                    modifiedProperties.Add(property);
                                }
                            }
                        }
                    }
                }

            }
            finally
            {
                Locations.ResumeNotification(true, false);
            }
            // RemoveRange gets the whole list passed in, including libraries that were skipped
            // above because they were not in Project.Libraries.
            this.Project.Libraries.RemoveRange(librariesToBeDiscarded);
        }

        /// <summary>
        /// Merges this library with the passed library by copying all property values which are <c>null</c> or empty.
        /// </summary>
        /// <returns>
        /// <c>true</c>: Property value has been transferred from other library; <c>false</c>: Property has not been modified.
        /// </returns>
        internal bool MergePropertyValues(Library library, LibraryPropertyDescriptor property)
        {
            switch (property.PropertyId)
            {
                case LibraryPropertyId.Abbreviation:
                    if (!string.IsNullOrEmpty(this.Abbreviation) || string.IsNullOrEmpty(library.Abbreviation))
                        return false;

                    string abbreviationFormattedName = FormatFullName(library.Abbreviation, this.Name);
                    Library existingLibraryWithAbbreviationFormattedName = this.Project.Libraries.FindKey(abbreviationFormattedName);
                    // do not merge if either the resulting library already exists (except for the current two since we are merging two libraries together).
                    if (existingLibraryWithAbbreviationFormattedName != null && !ReferenceEquals(existingLibraryWithAbbreviationFormattedName, this) && !ReferenceEquals(existingLibraryWithAbbreviationFormattedName, library))
                        return false;

                    this.Abbreviation = library.Abbreviation;
                    return true;

                case LibraryPropertyId.Name:
                    if (!string.IsNullOrEmpty(this.Name) || string.IsNullOrEmpty(library.Name))
                        return false;

                    string nameFormattedName = FormatFullName(this.Abbreviation, library.Name);
                    Library existingLibraryWithNameFormattedName = this.Project.Libraries.FindKey(nameFormattedName);
                    // do not merge if either the resulting library already exists (except for the current two since we are merging two libraries together).
                    if (existingLibraryWithNameFormattedName != null && !ReferenceEquals(existingLibraryWithNameFormattedName, this) && !ReferenceEquals(existingLibraryWithNameFormattedName, library))
                        return false;

                    this.Name = library.Name;
                    return true;

                case LibraryPropertyId.Notes:
                    if (string.IsNullOrEmpty(library.Notes))
                        return false;

                    if (string.IsNullOrEmpty(this.Notes))
                    {
                        this.Notes = library.Notes;
                        return true;
                    }

                    if (this.Notes.Equals(library.Notes, StringComparison.Ordinal))
                        return false;

                    // Differing notes are appended with a blank line between them, for example
                    // "abc" and "xyz" become "abc\r\n\r\nxyz". Identical notes are not doubled.
                    this.Notes = this.Notes + "\r\n\r\n" + library.Notes;
                    return true;

                default:
                    return false;
            }
        }

        internal List<Location> MergeLocations(Library library)
        {
            if (library == null || library.Locations == null)
                return null;

            List<Location> locations = library.Locations.ToList();
            foreach (Location location in locations)
            {
                // Setting Library on each location moves it to this library, so the discarded
                // library's collection changes while this loop runs. The loop therefore walks a
                // snapshot taken with ToList.
                location.Library = this;
            }

            return locations;
        }

        internal override void ReleaseEvents()
        {
            this.ReleaseBaseEvents();
            this.LegacyPropertyChanged = null;
        }

        public void ReplaceContentByEditItem(Library editItem, out bool change)
        {
            List<LibraryPropertyDescriptor> changedProperties = this._valueData.GetChanges(editItem._valueData).ToList();
            change = changedProperties.Any();
            if (change)
            {
                // The edit item's values are validated and re-keyed before they are copied in; if
                // Validate throws, _valueData and the key stay as they were. The notifications
                // afterwards pass null as the old value, because the previous data has already
                // been replaced by the clone.
                this.Validate(editItem._valueData.Abbreviation, editItem._valueData.Name);
                this.ChangeKey(FormatFullName(editItem._valueData.Abbreviation, editItem._valueData.Name));
                this._updateFullName = true;
                this._valueData = editItem._valueData.Clone(this);

                foreach (LibraryPropertyDescriptor property in changedProperties)
                {
                    this.OnPropertyChanged(property, null);
                }
            }
        }

        /// <summary>
        /// Sets the project associated with this object.
        /// </summary>
        internal override void SetProject(Project project)
        {
            if (this._locations != null)
                this._locations.SetProject(project);

            base.SetProject(project);
        }

        /// <summary>
        /// Sets the value of the specified property.
        /// </summary>
        /// <param name="propertyId">the property whose value to set</param>
        /// <param name="value">the value to set</param>
        public void SetValue(LibraryPropertyId propertyId, object value)
        {
            LibraryPropertyDescriptor pd = LibraryPropertyDescriptor.GetPropertyDescriptor(propertyId);
            pd.SetValue(this, value);
        }

        #region Events
        event EventHandler ICitaviEntity.PropertyChanged
        {
            add => _entityPropertyChanged += value;

            remove => _entityPropertyChanged -= value;
        }

        void ICitaviEntity.EntityLinkChanged(EntityLink entityLink, CollectionChangedEventArgs<EntityLink> trigger)
        {
            // Entity link changes raise a notification with track set to false, so they do not
            // update this library's modification info.
            this.OnPropertyChanged(LibraryPropertyDescriptor.EntityLinks, null, trigger, null, false);
        }

        #endregion
        int IComparable.CompareTo(object obj)
        {
            if (obj is Library value)
                return CompareTo(value);

            var valueAsCitaviEntity = obj as ICitaviEntity;
            return CitaviEntity.GetEntityCompareValue(this).CompareTo(CitaviEntity.GetEntityCompareValue(valueAsCitaviEntity));
        }

        #region IProjectEntity<Library> Members

        CitaviEntityCollection<Library> IProjectEntity<Library>.ProjectCollection => this.Project.Libraries;

        #endregion


        #region IResortAfterItemChange<Library> Members

        bool IResortAfterItemChange<Library>.SuppressResort(PropertyChangedEventArgs<Library> e)
        {
            if (!(e.Property is LibraryPropertyDescriptor property))
                return false;

            // An EntityLinks change does not alter the library's sort order, so the collection is
            // not re-sorted.
            if (property.PropertyId == LibraryPropertyId.EntityLinks) // Can occur when EntityLink.Priority changes.
            {
                return true;
            }

            return false;
        }

        #endregion

        #region Serialization

        [OnDeserializing]
        private void OnDeserializing(StreamingContext context)
        {
            // The serializer does not run field initializers, so the flag is set here. Without it,
            // the cached full name would not be rebuilt after loading.
            this._updateFullName = true;
        }

        [CitaviDataMember]
        private string DataContractAbbreviation
        {
            get => this._valueData.Abbreviation;
            // During deserialization, values are cleaned and stored directly, with no validation,
            // re-keying or change notification.
            set
            {
                value = LibraryPropertyDescriptor.Abbreviation.Clean(value);
                this._valueData.Abbreviation = value;
            }
        }

        [CitaviDataMember]
        private string DataContractName
        {
            get => this._valueData.Name;
            set
            {
                value = LibraryPropertyDescriptor.Name.Clean(value);
                this._valueData.Name = value;
            }
        }

        [CitaviDataMember]
        private string DataContractNotes
        {
            get => this._valueData.Notes;
            set
            {
                value = LibraryPropertyDescriptor.Notes.Clean(value);
                this._valueData.Notes = value;
            }
        }

        [CitaviDataMember]
        private int DataContractPriority
        {
            get => this.Priority;
            // The stored priority is kept only in _dataContractPriority. Reading it returns the
            // live position instead.
            set => this._dataContractPriority = value;
        }
        #endregion
        
        #region Validation

        private void Validate(string abbreviation, string name)
        {
            if (!IsBound)
                return;

            if (!ValidateFieldValues(abbreviation, name))
                throw new ConstraintException("Either Name or Abbreviation must not be empty.");

            string fullName = FormatFullName(abbreviation, name);
            // The key lookup finds this library when the full name is unchanged, so that case is
            // not treated as a duplicate.
            if (Project.Libraries.FindKey(fullName) is Library match && match != this)
                throw new ConstraintException($"Name of library \"{fullName}\" is not unique.");
        }

        private bool ValidateFieldValues(string abbreviation, string name)
        {
            if (string.IsNullOrEmpty(name) && string.IsNullOrEmpty(abbreviation))
                return false;

            return true;
        }

        private bool ValidateKey(string fullName)
        {
            // Check for duplicate key
            return !(Project.Libraries.Any(item => !ReferenceEquals(item, this) &&
                                                   StringComparer.OrdinalIgnoreCase.Compare(item.FullName, fullName) == 0));
        }
        #endregion

        #region Multi-user

        internal IEnumerable<(PropertyValuePair<Library> propertyValuePair, bool WillUpdate)> WillUpdateMultiUserChanges(IEnumerable<PropertyValuePair<Library>> propertyValues)
        {
            foreach (PropertyValuePair<Library> propertyValuePair in propertyValues)
            {
                var property = (LibraryPropertyDescriptor)propertyValuePair.Property;

                // The Id is skipped here as well, so it is never reported as an update.
                if (property == LibraryPropertyDescriptor.Id)
                {
                    // The Id cannot be changed. Therefore, there is no need to update it.
                    continue;
                }

                LibraryTableFieldDescriptor tableFieldDescriptor = (LibraryTableFieldDescriptor)property.CorrespondingTableFieldDescriptor;
                if (tableFieldDescriptor == null)
                {
                    // None of the columns EditVersion, LastModifiedOn and LastModifiedBy are part of the LibraryData class.
                    yield return (propertyValuePair, property.WillUpdate(this, propertyValuePair.Value));
                    continue;
                }

                yield return (propertyValuePair, tableFieldDescriptor.WillUpdate(this, propertyValuePair.Value));
            }
        }


        /// <summary>
        /// Writes the given pairs in one call (see the IEnumerable overload).
        /// </summary>
        internal void UpdateMultiUserChanges(params PropertyValuePair<Library>[] propertyValues) => UpdateMultiUserChanges((IEnumerable<PropertyValuePair<Library>>)propertyValues);

        internal void UpdateMultiUserChanges(IEnumerable<PropertyValuePair<Library>> propertyValues)
        {
            foreach (PropertyValuePair<Library> propertyValuePair in propertyValues)
            {
                var property = (LibraryPropertyDescriptor)propertyValuePair.Property;

                if (property == LibraryPropertyDescriptor.Id)
                {
                    // The Id cannot be changed. Therefore, there is no need to update it.
                    continue;
                }

                ITableFieldDescriptor<Library> tableFieldDescriptor = property.CorrespondingTableFieldDescriptor;
                if (tableFieldDescriptor == null)
                {
                    // None of the columns EditVersion, LastModifiedOn and LastModifiedBy are part of the LibraryData class.
                    property.SetValue(this, propertyValuePair.Value);
                    continue;
                }

                // Get current value (before edit)
                object currentValue = this.GetValue(property.PropertyId);
                // Assign new value (after edit)
                tableFieldDescriptor.SetValueFromDb(this, propertyValuePair.Value);
                this._updateFullName = true;
                this.OnPropertyChanged(property, currentValue);
            }
        }

        #endregion
    }
}
