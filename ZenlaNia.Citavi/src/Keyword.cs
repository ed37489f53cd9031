/*
 * Represents a keyword inside a project: its name, notes and protected flag sit in a KeywordData
 * value object, and it links to knowledge items and references through two collections. Every
 * public setter cleans the value, skips it when nothing changes, writes to the value data and then
 * raises a tracked property change. Name changes are also validated for emptiness and uniqueness
 * and re-keyed in the project's keyword collection first. Merge folds other keywords into this one
 * by rewriting their references' and knowledge items' keyword lists, combining property values and
 * then removing them from the project. Multi-user sync and edit-item copies push whole value sets
 * in, and data contract members fill the value data directly during deserialization.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading;
using System.Xml;
using Newtonsoft.Json;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Persistence;
using ZenlaNia.Citavi.Serialization;
using ZenlaNia.Collections;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi
{
    [DataContract]
	public sealed class Keyword : CitaviKeyedEntity, ICitaviKeyedEntity<Keyword>, IProjectEntity<Keyword>, ICitaviEntity<Keyword>, ICitaviEntity, IComparable, IComparable<Keyword>, IResortAfterItemChange<Keyword>
    {
        #region Fields

        /// <summary>
        /// Plain values of the keyword, read and written by the properties below.
        /// ReplaceContentByEditItem replaces the whole object with a clone, and the copy
        /// constructor clones it from the template.
        /// </summary>
        internal KeywordData _valueData;
        [NonSerialized]
        internal KeywordKnowledgeItemCollection _knowledgeItems;
        [NonSerialized]
        internal KeywordReferenceCollection _references;
        [NonSerialized]
        internal XmlDocument _reservedData;
        /// <summary>
        /// Receives the raw string from the DataContractKnowledgeItems setter during
        /// deserialization; nothing in this class reads it.
        /// </summary>
        internal string _dataContractKnowledgeItemsIds;

        #endregion

        #region Events

        /// <summary>
        /// Event is raised, whenever a property value changes. This event handler will be kept for future uses. Use the <see cref="INotifyPropertyChanged.PropertyChanged"/> event instead.
        /// </summary>
        [Obsolete("Use standard PropertyChanged event from INotifyPropertyChanged. This event will be removed in a future version.")]
        [field: NonSerialized]
        public event PropertyChangedEventHandler<Keyword> LegacyPropertyChanged;

        #endregion

        #region Methods

        /// <summary>
        /// Bookkeeping comes before the suspension check, so suspended notifications still update
        /// modification info and record the change; suspension silences only the events.
        /// </summary>
        private void OnPropertyChanged( CitaviPropertyChangedEventArgs e, bool track )
        {
            if( track )
			{
                UpdateModificationInfo( true );
                TrackModification( e );
            }

            if( IsPropertyChangeNotificationSuspended )
                return;

            RaisePropertyChanged( e );

            if( LegacyPropertyChanged != null )
            {
                // The legacy arguments are built once here, outside the lambda, and the handler is
                // invoked through Environment.SendEvent rather than directly.
                var legacyArgs = e.ToLegacy<Keyword>();
                Environment.SendEvent( state => LegacyPropertyChanged.Invoke( this, legacyArgs ) );
            }
        }

        /// <summary>
        /// Shorthand for a tracked change with no collection or property trigger.
        /// </summary>
        private void OnPropertyChanged( KeywordPropertyDescriptor property, object oldValue ) =>
            OnPropertyChanged( property, oldValue, null, null, true );

        private void OnPropertyChanged( KeywordPropertyDescriptor property, object oldValue, ICollectionChangedEventArgs collectionChangedTrigger, IPropertyChangedEventArgs propertyChangedTrigger, bool track )
        {
            // The event's property name comes from the descriptor's PropertyEnum, or is empty when
            // the descriptor or its enum is null.
            var args = new CitaviPropertyChangedEventArgs( property?.PropertyEnum?.ToString() ?? string.Empty, property, oldValue, collectionChangedTrigger, propertyChangedTrigger );
            OnPropertyChanged( args, track );
        }

        #endregion

        #region Initialization

        /// <summary>
        /// Initializes a new instance of the <see cref="Keyword"/> class.
        /// </summary>
        public Keyword( Project project ) : this( project, string.Empty ) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="Keyword"/> class.
        /// </summary>
        public Keyword( Project project, string name ) : base( project )
        {
            // The cleaned name goes straight into the value data, bypassing the Name setter, so
            // construction does no validation, no key change and no notification.
            _valueData = new KeywordData( this );
            _valueData.Name = KeywordPropertyDescriptor.Name.Clean( name );
            BeginInitialize();
        }

        /// <summary>
        /// Used when the caller supplies an id; createNewId is passed on to the base constructor.
        /// </summary>
        internal Keyword( Project project, Guid id, bool createNewId ) : base( project, id, createNewId )
        {
            _valueData = new KeywordData( this );
            BeginInitialize();
        }

        /// <summary>
        /// Unlike the other constructors, this one does not call BeginInitialize itself.
        /// </summary>
        [JsonConstructor]
        internal Keyword( Project project, Guid id ) : base( project, id, false )
            => _valueData = new KeywordData( this );

        /// <summary>
        /// The template's Id is passed on with options.CreateNewId, and the template's value data
        /// is cloned so that it belongs to this instance.
        /// </summary>
        internal Keyword( Project project, Keyword template, CitaviEntityCloneOptions options ) : base( project, template.Id, options.CreateNewId )
        {
            _valueData = template._valueData.Clone( this );
            // Creation and modification info is copied whenever the id is kept, and also for a new
            // id when refreshing is not requested; only a new id with
            // UpdateCreationAndModificationInfo set keeps fresh info.
            if( options.CreateNewId == false || ( options.CreateNewId && options.UpdateCreationAndModificationInfo == false ) )
                CloneCreationAndModificationInfo( template );
            BeginInitialize();
        }

        internal void BeginInitialize()
        {
            // LazyInitializer creates the collection only when the field is null, so repeated
            // calls (for example from a constructor and OnDeserializing) keep the existing
            // collection.
            LazyInitializer.EnsureInitialized( ref _knowledgeItems, () => new KeywordKnowledgeItemCollection( this ) );
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the Name.
        /// </summary>
        public override string FullName => Name;

        /// <summary>
        /// Get a value, indicating whether this instance is bound.
        /// </summary>
        public override bool IsBound => Project.Keywords.Contains( this );

        /// <summary>
        /// Gets or sets the name. (Required)
        /// </summary>
        public string Name
        {
            get => _valueData.Name;
            set
            {
                // The comparison runs on the cleaned value, so input that cleans to the current
                // name returns early without validation or notification.
                value = KeywordPropertyDescriptor.Name.Clean( value );
                if( value.Equals( _valueData.Name, StringComparison.Ordinal ) )
                    return;

                // Throws ConstraintException for an empty or duplicate name, but only while bound;
                // this runs before the project collection is re-keyed, so a rejected name changes
                // nothing.
                Validate( value );

                // The project collection is re-keyed before the stored name changes; the old name
                // is kept so it can travel with the notification as the old value.
                ChangeKey( value );
                var tempValue = _valueData.Name;
                _valueData.Name = value;
                OnPropertyChanged( KeywordPropertyDescriptor.Name, tempValue );
            }
        }

        /// <summary>
        /// Gets the knowledge items.
        /// </summary>
        public KeywordKnowledgeItemCollection KnowledgeItems
        {
            get => _knowledgeItems;
        }

        /// <summary>
        /// Gets or sets the notes.
        /// </summary>
        public string Notes
        {
            get => _valueData.Notes;
            set
            {
                value = KeywordPropertyDescriptor.Notes.Clean( value );
                // Ordinal comparison against the current notes; an unchanged cleaned value raises
                // nothing.
                if( string.CompareOrdinal( value, Notes ) == 0 )
                    return;

                var tempValue = _valueData.Notes;
                _valueData.Notes = value;
                OnPropertyChanged( KeywordPropertyDescriptor.Notes, tempValue );
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="Keyword"/> is protected.
        /// </summary>
        /// <remarks>
        /// When importing references into a project, protected keyword won't be changed.
        /// </remarks>
        public bool Protected
        {
            get => _valueData.Protected;
            set
            {
                // No notification when the flag already has the requested value.
                if( value == _valueData.Protected )
                    return;

                bool tempValue = _valueData.Protected;
                _valueData.Protected = value;
                OnPropertyChanged( KeywordPropertyDescriptor.Protected, tempValue );
            }
        }

        /// <summary>
        /// Gets the collection of references.
        /// </summary>
        public KeywordReferenceCollection References
        {
            get
            {
                // An unbound keyword gets a new, empty collection on each call, which is never
                // stored in _references.
                if( IsBound == false )
                    return new KeywordReferenceCollection( this );

                if( _references == null )
                {
                    _references = new KeywordReferenceCollection( this );
                    // On the first bound access, the collection is filled in bulk from the
                    // project's KeywordReferencesCache when that cache has an entry for this
                    // keyword.
                    if( Project.KeywordReferencesCache.TryGetValue( this, out var cache ) )
                        _references.InitializeBulk( cache );
                }
                return _references;
            }
        }

        internal XmlDocument ReservedData
        {
            get
            {
                // Returns null when the stored XML text is null or empty, or when parsing throws;
                // the exception is reported to telemetry instead of propagating.
                if( _reservedData != null )
                    return _reservedData;

                var xml = _valueData.ReservedData;
                if( string.IsNullOrEmpty( xml ) )
                    return null;

                try
                {
                    _reservedData = new XmlDocument();
                    _reservedData.LoadFromString( xml );
                    return _reservedData;
                }
                catch( Exception ex )
                {
                    Telemetry.TrackException( ex );
                    return null;
                }
            }
        }

        #endregion

        #region Internal methods

        /// <summary>
        /// Does nothing when unbound or when the key already equals newKey (ordinal); otherwise the
        /// project's keyword collection performs the re-keying.
        /// </summary>
        internal override void ChangeKey( string newKey )
        {
            if( !IsBound || Key.Equals( newKey, StringComparison.Ordinal ) )
                return;

            Project.Keywords.ChangeKey( this, newKey );
        }

        internal override void CheckRequiredProperties()
        {
            // An empty name is replaced through the Name setter, so the placeholder is validated,
            // re-keyed and notified like any other name, and throws if another bound keyword
            // already uses it.
            if( string.IsNullOrEmpty( _valueData.Name ) )
                Name = Strings.NoInformation;
            base.CheckRequiredProperties();
        }

        #endregion

        #region IComparable<Keyword> Members

        /// <summary>
        /// Compares the current <see cref="Keyword"/> to another <see cref="Keyword"/>.
        /// </summary>
        public int CompareTo( Keyword other ) => KeywordPropertyDescriptor.Name.Compare( this, other );

        #endregion

        /// <summary>
        /// Lazy iterator: nothing is copied until the result is enumerated. For each key descriptor
        /// of type string whose value differs (ordinal), the value is copied from keyword and the
        /// property's enum yielded; for example, names "A" here and "B" there set this name to "B"
        /// and yield the Name enum once.
        /// </summary>
        internal IEnumerable<Enum> CopyKeyPropertyValuesFrom( Keyword keyword )
        {
            foreach( var descriptor in KeywordPropertyDescriptor.GetPropertyDescriptors().Where( item => item.IsPartOfKey ) )
            {
                // Right know all attributes must have the same type for key.
                if( descriptor.DataType == typeof( string ) )
                {
                    var sourceValue = (string)descriptor.GetValue( this );
                    var value = (string)descriptor.GetValue( keyword );
                    if( sourceValue.Equals( value, StringComparison.Ordinal ) == false )
                    {
                        descriptor.SetValue( this, value );
                        yield return descriptor.PropertyEnum;
                    }
                }
            } // foreach
        } // CopyKeyPropertyValuesFrom() method

        /// <summary>
        /// Retrieves the value of the property with the specified <paramref name="propertyId"/> as an object of type <see cref="Object"/>.
        /// </summary>
        public object GetValue( KeywordPropertyId propertyId ) => KeywordPropertyDescriptor.GetPropertyDescriptor( propertyId ).GetValue( this );

        /// <summary>
        /// Merges another keyword into this keyword.
        /// </summary>
        /// <param name="keywordToBeDiscarded">The keyword that has to be discarded.</param>
        public void Merge( Keyword keywordToBeDiscarded ) => Merge( new List<Keyword>() { keywordToBeDiscarded } );

        /// <summary>
        /// Merges a collection of keywords into this keyword.
        /// </summary>
        /// <param name="keywordsToBeDiscarded">The collection of keywords that have to be discarded.</param>
        public void Merge( IList<Keyword> keywordsToBeDiscarded )
        {
            // Merging requires this keyword to be in the project collection and must not include
            // itself among the keywords to discard.
            if( !IsBound )
                throw new InvalidOperationException( "This keyword is not part of the project's KeywordCollection." );
            if( keywordsToBeDiscarded.Contains( this ) )
                throw new InvalidOperationException( "Cannot merge this keyword with a KeywordCollection which contains this keyword" );

            // Only settable, non-key properties take part in value merging.
            var propertyDescriptors = KeywordPropertyDescriptor.GetPropertyDescriptors().Where( propertyDescriptor => propertyDescriptor.CanSetValue && !propertyDescriptor.IsPartOfKey );
            // Once a property has changed, later discarded keywords are not merged into it: with
            // notes "x" on the first and "y" on the second, only "x" is combined into this
            // keyword's notes.
            var affectedPropertyDescriptors = new List<KeywordPropertyDescriptor>();

            try
            {
                // Notifications on this keyword's collections are held during the whole merge and
                // resumed in the finally block, even if a step throws.
                References.SuspendNotification();
                KnowledgeItems.SuspendNotification();
                foreach( var keyword in keywordsToBeDiscarded )
                {
                    // Keywords not in the project are skipped here but are still handed to
                    // RemoveRange below.
                    if( !Project.Keywords.Contains( keyword ) )
                        continue;

                    MergeReferences( keyword );
                    MergeKnowledgeItems( keyword );

                    foreach( var propertyDescriptor in propertyDescriptors )
                    {
                        if( !affectedPropertyDescriptors.Contains( propertyDescriptor ) && MergePropertyValues( keyword, propertyDescriptor ) )
                            affectedPropertyDescriptors.Add( propertyDescriptor );
                    } // foreach
                } // forach
            }
            finally
            {
                References.ResumeNotification( true );
                KnowledgeItems.ResumeNotification( true );
            }

            // Removal happens only after both collections have resumed notification.
            Project.Keywords.RemoveRange( keywordsToBeDiscarded );
        }

        /// <summary>
        /// Returns true only when this keyword's value actually changed.
        /// </summary>
        internal bool MergePropertyValues( Keyword keyword, KeywordPropertyDescriptor property )
        {
            switch( property.PropertyId )
            {
                case KeywordPropertyId.Name:
                    // The name is only filled in when this one is empty and the other is not, and
                    // only if no other keyword already holds that name.
                    if( !string.IsNullOrEmpty( Name ) || string.IsNullOrEmpty( keyword.Name ) )
                        return false;

                    var foundKeyword = Project.Keywords.FindKey( keyword.Name );
                    if( foundKeyword != null && foundKeyword != this )
                        return false;

                    Name = keyword.Name;
                    return true;
                case KeywordPropertyId.Notes:
                    if( string.IsNullOrEmpty( keyword.Notes ) )
                        return false;
                    if( string.IsNullOrEmpty( Notes ) )
                    {
                        Notes = keyword.Notes;
                        return true;
                    }

                    // Different notes are appended after a blank line: "a" merged with "b" gives
                    // "a\r\n\r\nb"; identical notes are left alone.
                    if( Notes.Equals( keyword.Notes, StringComparison.Ordinal ) )
                        return false;

                    Notes = Notes + "\r\n\r\n" + keyword.Notes;
                    return true;
                case KeywordPropertyId.Protected:
                    // Protected works as a logical OR: it only turns on, never off.
                    if( Protected == true || keyword.Protected == false )
                        return false;

                    Protected = true;
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Returns null when keyword is null; otherwise returns the references that were rewritten.
        /// The loop runs over a copied list rather than the live collection.
        /// </summary>
        internal List<Reference> MergeReferences( Keyword keyword )
        {
            if( keyword == null || keyword.References == null )
                return null;

            var affectedReferences = keyword.References.ToList();
            try
            {
                keyword.References.SuspendNotification();
                foreach( var reference in affectedReferences )
                {
                    reference.Keywords.SuspendNotification();
                    // Each occurrence of the discarded keyword is mapped to this keyword, and
                    // Distinct drops the resulting duplicate: [this, X, Y] with X discarded
                    // becomes [this, this, Y] and then [this, Y].
                    reference.Keywords.ReplaceBy( reference.Keywords.Select( ( Keyword k ) => k == keyword ? this : k ).Distinct().ToList() );
                }
            }
            finally
            {
                // Each rewritten reference's keyword list resumes first, then the discarded
                // keyword's references, all in the finally block.
                affectedReferences.ForEach( ( i ) => i.Keywords.ResumeNotification( true ) );
                keyword.References.ResumeNotification( true );
            }

            return affectedReferences;
        }

        /// <summary>
        /// Same procedure as MergeReferences, applied to the knowledge items linked to the
        /// discarded keyword.
        /// </summary>
        internal List<KnowledgeItem> MergeKnowledgeItems( Keyword keyword )
        {
            if( keyword == null || keyword.KnowledgeItems == null )
                return null;

            var affectedKnowledgeItem = keyword.KnowledgeItems.ToList();
            try
            {
                keyword.KnowledgeItems.SuspendNotification();
                foreach( var knowledgeItem in affectedKnowledgeItem )
                {
                    knowledgeItem.Keywords.SuspendNotification();
                    knowledgeItem.Keywords.ReplaceBy( knowledgeItem.Keywords.Select( ( Keyword k ) => k == keyword ? this : k ).Distinct().ToList() );
                }
            }
            finally
            {
                affectedKnowledgeItem.ForEach( ( i ) => i.Keywords.ResumeNotification( true ) );
                keyword.KnowledgeItems.ResumeNotification( true );
            }
            return affectedKnowledgeItem;
        }

        /// <summary>
        /// Clears base events and legacy handlers together, so neither keeps subscribers alive.
        /// </summary>
        internal override void ReleaseEvents()
        {
            ReleaseBaseEvents();
            LegacyPropertyChanged = null;
        }

        /// <summary>
        /// Replaces the content of this item by the content of the specified edit item.
        /// </summary>
        public void ReplaceContentByEditItem( Keyword editItem, out bool change ) =>
            change = ReplaceContentByEditItem( editItem, ReplaceContentByEditItemOption.Standard );

        /// <summary>
        /// GetChanges lists the descriptors whose values differ from the edit item. If there are
        /// any, the name is validated only when it changed, the key is moved, and the value data is
        /// replaced by a clone owned by this keyword.
        /// </summary>
        internal bool ReplaceContentByEditItem( Keyword editItem, ReplaceContentByEditItemOption replaceContentOption,
                                                CitaviPropertyChangedEventArgs e = null )
        {
            var propertyDescriptors = _valueData.GetChanges( editItem._valueData ).ToList();
            var change = propertyDescriptors.Any();
            if( change )
            {
                change = true;
                if( !editItem._valueData.Name.Equals( _valueData.Name, StringComparison.Ordinal ) )
                    Validate( editItem._valueData.Name );
                
                ChangeKey( editItem.Key );
                _valueData = editItem._valueData.Clone( this );
                if( e != null )
                {
                    // When a triggering event is supplied, its property is notified with its real
                    // old value and then removed from the list, so the loop below does not notify
                    // it a second time with a null old value.
                    OnPropertyChanged( ( KeywordPropertyDescriptor ) e.Property, e.OldValue );
                    propertyDescriptors.Remove( ( KeywordPropertyDescriptor ) e.Property );
                }
            }
            
            // Don't touch knowledge items for sync bibliographical information
            if( replaceContentOption != ReplaceContentByEditItemOption.SyncBibliographicInformation &&
                e != null &&
                e.Property == KeywordPropertyDescriptor.KnowledgeItems &&
                e.CollectionChangedTrigger != null )
            {
                // Knowledge item order is replayed only for Reset or Clear triggers on the
                // KnowledgeItems property, and only when the two lists differ in their id
                // sequence.
                if( e.CollectionChangedTrigger.ChangeType == CollectionChangeType.Reset ||
                    e.CollectionChangedTrigger.ChangeType == CollectionChangeType.Clear )
                {
                    if( _knowledgeItems != null &&
                        editItem._knowledgeItems != null &&
                        !_knowledgeItems.SequenceEqual( editItem._knowledgeItems, IdEqualityComparer.Default ) )
                    {
                        change = true;
                        foreach( CollectionChangeRecord<KnowledgeItem> item in e.CollectionChangedTrigger.Records.Cast<CollectionChangeRecord<KnowledgeItem>>() )
                        {
                            var knowledgeItemToMove = _knowledgeItems.FindId( item.Item.Id );

                            // The destination is the item at NewIndex minus shift, with shift 1
                            // for Clear or when an item moved back or stayed put. For example,
                            // OldIndex 5 to NewIndex 3 uses index 2, while OldIndex 1 to NewIndex
                            // 3 uses index 3; NewIndex 0 gives a null destination.
                            int shift = ( e.CollectionChangedTrigger.ChangeType == CollectionChangeType.Clear || item.OldIndex >= item.NewIndex ) ? 1 : 0;
                            var destination = ( item.NewIndex == 0 ) ? null : _knowledgeItems[ item.NewIndex - shift ];

                            _knowledgeItems.Move( knowledgeItemToMove, destination );
                        }
                        propertyDescriptors.Add( KeywordPropertyDescriptor.KnowledgeItems );
                    }
                }
            }

            // Every remaining changed descriptor is notified with a null old value and tracked.
            foreach( var propertyDescriptor in propertyDescriptors )
                OnPropertyChanged( propertyDescriptor, null );

            return change;
        }

        /// <summary>
        /// Existing collections are moved to the new project before the base class updates its own
        /// project.
        /// </summary>
        internal override void SetProject( Project project )
        {
            if( _knowledgeItems != null )
                _knowledgeItems.SetProject( project );

            if( _references != null )
                _references.SetProject( project );
            base.SetProject( project );
        }

        /// <summary>
        /// Sets the property specified by <paramref name="propertyId"/> to the value specified by <paramref name="value"/>.
        /// </summary>
        public void SetValue( KeywordPropertyId propertyId, object value ) => KeywordPropertyDescriptor.GetPropertyDescriptor( propertyId ).SetValue( this, value );

        /// <summary>
        /// Applies values received from multi-user sync, skipping the Id. Properties without a
        /// table column are set through the descriptor, through the cloud knowledge item path, or
        /// internally followed by a notification; properties with a column are set from the
        /// database value.
        /// </summary>
        internal void UpdateMultiUserChanges( IEnumerable< PropertyValuePair<Keyword> > propertyValues )
        {
            foreach( var itemValue in propertyValues )
            {
                var descriptor = ( KeywordPropertyDescriptor ) itemValue.Property;
                if( descriptor == KeywordPropertyDescriptor.Id )
                    continue;

                var tableFieldDescriptor = descriptor.CorrespondingTableFieldDescriptor;
                // No corresponding table column -> refesh property from somewhere else
                if( tableFieldDescriptor == null )
                {
                    if( descriptor.CanSetValue )
                        descriptor.SetValue( this, itemValue.Value );
                    // There is a special case, when we combine two knowledge items and this knowledge item has entity links (Desktop Cloud only) => Update KnowledgeItems
                    else if( Project?.PersistenceManager != null && Project.PersistenceManager.IsMultiUserSync && Project.ProjectType == ProjectType.DesktopCloud && descriptor.PropertyId == KeywordPropertyId.KnowledgeItems )
                    {
                        // The current items are copied before the internal set, so the old and new
                        // lists can be compared afterwards.
                        var currentKnowledgeItems = KnowledgeItems.ToList();
                        descriptor.SetValueInternal( this, itemValue.Value );

                        // A left anti-join keeps the items present now that were absent from the
                        // snapshot. With {K1, K2} before and {K2, K3} after, K3 gets this keyword
                        // added to its Keywords if it is missing.
                        foreach( var knowledgeItem in KnowledgeItems
                            .GroupJoin(currentKnowledgeItems, currentKi => currentKi, oldKi => oldKi, (currentKi, j ) => new { currentKi, j } )
                            .SelectMany( a => a.j.DefaultIfEmpty(), ( a, oldKi ) => new { a, oldKi } )
                            .Where( a => a.oldKi == null ).Select( a => a.a.currentKi )
                            .Where( knowledgeItem => knowledgeItem.Keywords.Contains(this) == false ) )
                        {
                            knowledgeItem.Keywords.AddItem( this );
                        }

                        // The reverse anti-join finds items that were dropped; in the same example
                        // K1 has this keyword removed through RemoveItemInternal if it still lists
                        // it.
                        foreach( var knowledgeItem in currentKnowledgeItems
                            .GroupJoin( KnowledgeItems, oldKi => oldKi, currentKi => currentKi, ( oldKi, j ) => new { oldKi, j } )
                            .SelectMany( a => a.j.DefaultIfEmpty(), ( a, currentKi ) => new { a, currentKi } )
                            .Where( a => a.currentKi == null ).Select( a => a.a.oldKi )
                            .Where( knowledgeItem => knowledgeItem.Keywords.Contains(this) ) )
                        {
                            knowledgeItem.Keywords.RemoveItemInternal( this );
                        }

                        // A single untracked-value notification covers the whole knowledge item
                        // update.
                        OnPropertyChanged( descriptor, null );
                    }
                    // Otherwise, setting via trigger
                    else
                    {
                        descriptor.SetValueInternal( this, itemValue.Value );
                        OnPropertyChanged( descriptor, null );
                    }
                    continue;
                }

                // The old value is read before SetValueFromDb writes the new one, so the
                // notification carries the previous value.
                var oldValue = GetValue( descriptor.PropertyId );
                tableFieldDescriptor.SetValueFromDb( this, itemValue.Value );
                OnPropertyChanged( descriptor, oldValue );
            }
        }

        /// <summary>
        /// Skipped when unbound. It throws for an empty name, and for a name that FindKey resolves
        /// to a different keyword; a match on this keyword itself is allowed.
        /// </summary>
        private void Validate( string name )
        {
            if( IsBound == false )
                return;

            if( ValidateFieldValues( name ) == false )
                throw new ConstraintException( "Keyword name must not be empty." );

            var foundKeyword = Project.Keywords.FindKey( name );
            if( foundKeyword != null && foundKeyword != this )
                throw new ConstraintException( $"Name of keyword \"{name}\" is not unique." );
        }

        /// <summary>
        /// Only null or empty fails; any other string, including whitespace, passes this check.
        /// </summary>
        private bool ValidateFieldValues( string name )
        {
            if( string.IsNullOrEmpty( name ) )
                return false;
            return true;
        }

        /// <summary>
        /// Lazy dry run of UpdateMultiUserChanges: it routes each pair the same way but only asks
        /// WillUpdate, changes nothing, and leaves Id pairs out of the result.
        /// </summary>
        internal IEnumerable<( PropertyValuePair<Keyword> pair, bool willUpdate )> WillUpdateMultiUserChanges( IEnumerable< PropertyValuePair<Keyword> > propertyValues )
        {
            foreach( var itemValue in propertyValues )
            {
                var descriptor = ( KeywordPropertyDescriptor ) itemValue.Property;
                if( descriptor == KeywordPropertyDescriptor.Id )
                    continue;

                var tableFieldDescriptor = ( KeywordTableFieldDescriptor ) descriptor.CorrespondingTableFieldDescriptor;
                if( tableFieldDescriptor == null )
                {
                    yield return (itemValue, descriptor.WillUpdate( this, itemValue.Value ));
                    continue;
                }
                yield return ( itemValue, tableFieldDescriptor.WillUpdate( this, itemValue.Value ) );
            }
        }

        #region Event handlers

        /// <summary>
        /// Knowledge item and reference collection changes are forwarded as tracked changes of the
        /// matching property, with the collection event as the trigger and no old value.
        /// </summary>
        internal void KnowledgeItems_CollectionChanged( object sender, CollectionChangedEventArgs<KnowledgeItem> e ) =>
            OnPropertyChanged( KeywordPropertyDescriptor.KnowledgeItems, null, e, null, true );

        internal void References_CollectionChanged( object sender, CollectionChangedEventArgs<Reference> e ) =>
            OnPropertyChanged( KeywordPropertyDescriptor.References, null, e, null, true );

        /// <summary>
        /// The explicit interface event stores its handlers in the _entityPropertyChanged field.
        /// </summary>
        event EventHandler ICitaviEntity.PropertyChanged
        {
            add => _entityPropertyChanged += value;
            remove => _entityPropertyChanged -= value;
        }

        /// <summary>
        /// Entity link changes notify with track set to false, so they update neither modification
        /// info nor the change record.
        /// </summary>
        void ICitaviEntity.EntityLinkChanged( EntityLink entityLink, CollectionChangedEventArgs<EntityLink> trigger ) =>
            OnPropertyChanged( KeywordPropertyDescriptor.EntityLinks, null, trigger, null, false );

        #endregion

        #region ICitaviEntity Members

        /// <summary>
        /// Compares the current <see cref="Keyword"/> to another <see cref="Keyword"/> which is of type <see cref="CitaviEntity"/>, otherwise compares type affiliation.
        /// </summary>
        int IComparable.CompareTo( Object obj )
        {
            // Keywords compare by name; any other object is ordered by the entity compare value of
            // both sides.
            Keyword keyWord = obj as Keyword;

            if( keyWord != null )
                return CompareTo( keyWord );

            ICitaviEntity entity = obj as ICitaviEntity;

            return GetEntityCompareValue( this ).CompareTo( GetEntityCompareValue( entity ) );
        }

        #endregion

        #region IProjectEntity Members

        CitaviEntityCollection<Keyword> IProjectEntity<Keyword>.ProjectCollection
        {
            get => Project.Keywords;
        }

        #endregion

        /// <summary>
        /// Changes to EntityLinks or Protected do not re-sort the keyword collection; Name and all
        /// other properties, and descriptors of another type, return false.
        /// </summary>
        bool IResortAfterItemChange<Keyword>.SuppressResort( PropertyChangedEventArgs<Keyword> e )
        {
            if( e.Property is not KeywordPropertyDescriptor descriptor )
                return false;

            if( descriptor.PropertyId == KeywordPropertyId.EntityLinks ||
                descriptor.PropertyId == KeywordPropertyId.Protected )
                return true;

            return false;
        }

        #region Serialization

        /// <summary>
        /// The getter always returns null, so nothing is serialized from here; the setter only
        /// stores the raw string.
        /// </summary>
        [DesktopCloudDataMember]
        private string DataContractKnowledgeItems { get => null; set => _dataContractKnowledgeItemsIds = value; }

        /// <summary>
        /// The data contract members clean values and write them straight to the value data, with
        /// no validation, key change or notification.
        /// </summary>
        [CitaviDataMember]
        private string DataContractName
        {
            get => _valueData.Name;
            set
            {
                value = KeywordPropertyDescriptor.Name.Clean( value );
                _valueData.Name = value;
            }
        }

        [CitaviDataMember]
        private string DataContractNotes
        {
            get => _valueData.Notes;
            set
            {
                value = KeywordPropertyDescriptor.Notes.Clean( value );
                _valueData.Notes = value;
            }
        }

        [CitaviDataMember]
        private bool DataContractProtected
        {
            get => _valueData.Protected;
            set => _valueData.Protected = value;
        }

        /// <summary>
        /// BeginInitialize runs before deserialization fills the members, so the knowledge item
        /// collection exists even when no constructor has run.
        /// </summary>
        [OnDeserializing]
        private void OnDeserializing( StreamingContext context ) => BeginInitialize();

        #endregion Serialization
    }
}
