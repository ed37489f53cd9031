/*
 * Base for project collections of entities that carry a string Key. Next to the entity set and Id
 * index, it keeps a key index that ignores case. Incoming items are matched against the project
 * before insertion: an item from another project is cloned first, and an existing entity with the
 * same Id, or else the same key, is reused instead of adding a duplicate. A bulk load rebuilds
 * every index and rejects duplicate keys. The insert and remove hooks keep the indexes current and
 * report adds and deletes to the persistence manager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZenlaNia.Collections;
using System.Collections.ObjectModel;
using System.Collections;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization.Json;

namespace ZenlaNia.Citavi
{
    /// <summary>
    /// Represents an ordered collection of <see cref="CitaviKeyedEntity"/> instances bound to a project instance.
    /// </summary>
    [Serializable]
    public abstract class ProjectKeyedCitaviEntityCollection<T> : CitaviEntityCollection<T> where T : CitaviKeyedEntity, ICitaviKeyedEntity<T>
    {
        /// <summary>
        /// OrdinalIgnoreCase makes "Nature" and "nature" the same key.
        /// </summary>
        Dictionary<string, T> _keyDictionary = new Dictionary<string, T>(StringComparer.OrdinalIgnoreCase);
        HashSet<T> _entityHashSet = new HashSet<T>();
        Dictionary<Guid, T> _idDictionary = new Dictionary<Guid, T>();

        #region Constructors

        internal ProjectKeyedCitaviEntityCollection(Project project) : base(project) { }

        internal ProjectKeyedCitaviEntityCollection(int capacity, Project project) : base(capacity, project) { }

        internal ProjectKeyedCitaviEntityCollection(bool isReadOnly, bool allowDuplicates, bool notifyItemChanges, bool allowMove, Project project) : base(isReadOnly, allowDuplicates, notifyItemChanges, allowMove, project) { }

        internal ProjectKeyedCitaviEntityCollection(bool isReadOnly, bool allowDuplicates, bool notifyItemChanges, int capacity, Project project) : base(isReadOnly, allowDuplicates, notifyItemChanges, false, capacity, project) { }

        #endregion Constructors
        #region Properties

        internal override HashSet<T> EntityHashSet => _entityHashSet;

        internal override Dictionary<Guid, T> IdDictionary => _idDictionary;

        /// <summary>
        /// Same rules as FindKey, including null whenever AllowExistingKeys is set.
        /// </summary>
        public T this[string key] => FindKey(key);

        #endregion Properties
        #region Methods

        /// <summary>
        /// The old entry is found through item.Key, so this must run while the item still has its
        /// old key. Any other item stored under newKey is overwritten.
        /// </summary>
        internal void ChangeKey(T item, string newKey)
        {
            _keyDictionary.Remove(item.Key);
            _keyDictionary[newKey] = item;
        }

        /// <summary>
        /// Returns an item with the given <see cref="CitaviKeyedEntity.Key"/>.
        /// </summary>
        /// <param name="key">The key of the item that is to be searched for.</param>
        /// <returns>The found item or <c>null</c>.</returns>
        public T FindKey(string key)
        {
            // When the persistence manager allows existing keys, every lookup returns null, so
            // MatchToProject never reuses an entity by key.
            if (Project?.PersistenceManager?.AllowExistingKeys is true)
            {
                return default;
            }

            // A miss returns null; a null key makes TryGetValue throw ArgumentNullException.
            _keyDictionary.TryGetValue(key, out var item);

            return item;
        }

        /// <summary>
        /// Inserts only when nothing matched and returns the entity that actually represents the
        /// item in the project: an existing one or the possibly cloned input.
        /// </summary>
        internal override T InsertWithChecks(int index, T item)
        {
            item = MatchToProject(item, out var existsAlready);
            if (!existsAlready)
            {
                base.InsertItem(index, item, false);
            }

            return item;
        }

        /// <summary>
        /// Inserts only the unmatched items, as one range at index, yet returns every matched item,
        /// existing ones included, in input order.
        /// </summary>
        internal override IEnumerable<T> InsertWithChecks(int index, IEnumerable<T> collection)
        {
            var newItems = new List<T>();
            collection = MatchToProject(collection, ref newItems);
            base.InsertItemRange(index, newItems, false);

            return collection;
        }

        /// <summary>
        /// Order matters: null check, then a clone into this project, then an Id match, then
        /// CheckRequiredProperties, then a key match. For example, an item keyed "Nature" arriving
        /// while "nature" exists returns the existing entity with existsAlready set to true.
        /// </summary>
        internal virtual T MatchToProject(T item, out bool existsAlready)
        {
            if (item == null)
                throw new ArgumentNullException();

            // Clone & attach if necessary
            if (item.Project != Project)
            {
                item = item.Clone(Project);
            }

            if (_idDictionary.TryGetValue(item.Id, out var itemById))
            {
                existsAlready = true;
                return itemById;
            }

            // Check whether required and fix them if necessary
            item.CheckRequiredProperties();

            // Check whether an item with the same key exists
            T existingItemByKey = FindKey(item.Key);

            if (existingItemByKey != null)
            {
                item = existingItemByKey;
                existsAlready = true;

            }
            else
            {
                existsAlready = false;

            }

            return item;
        }

        internal virtual IEnumerable<T> MatchToProject(IEnumerable<T> collection, ref List<T> newItems)
        {
            if (!collection.Any()) return collection;

            // Input items whose keys differ only by case collapse to one, so one batch cannot add
            // two entities for the same key.
            collection = collection.Distinct(item => item.Key, StringComparer.OrdinalIgnoreCase);

            var result = new List<T>(collection.Count());

            try
            {
                // Notifications stay suspended while matching and resume in the finally block even
                // if matching throws.
                SuspendNotification();

                foreach (T item in collection.ToList())
                {
                    var r = MatchToProject(item, out var existsAlready);
                    result.Add(r);
                    if (!existsAlready)
                    {
                        newItems.Add(r);
                    }
                }
            }
            finally
            {
                ResumeNotification(true, false);
            }

            return result;
        }

        protected override void OnAfterInitializeBulk()
        {
            _entityHashSet = new HashSet<T>(this);
            _idDictionary = new Dictionary<Guid, T>(Count);

            using (var enumerator = GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    var current = enumerator.Current;
                    // Add throws on a duplicate Id instead of overwriting it.
                    _idDictionary.Add(current.Id, current);
                }
            }

            _keyDictionary = new Dictionary<string, T>(Count, StringComparer.OrdinalIgnoreCase);

            using (var enumerator = GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    T current = enumerator.Current;
                    string key = current.Key;

                    // A duplicate key is logged as a warning trace with both Ids and then aborts
                    // the load with ProjectDatabaseInconsistencyException.
                    if (_keyDictionary.ContainsKey(key))
                    {
                        var message = string.Format(
                            "Duplicate key in ProjectKeyedCitaviEntityCollection > _keyDictionary:\r\n"
                            + "Collection: {0}\r\n"
                            + "Item type: {1}\r\n"
                            + "Item Id: {2}\r\n"
                            + "Item Key: {3}\r\n"
                            + "Item FullName: {4}\r\n"
                            + "Collides with Id: {5}"
                            , GetType(), typeof(T), current.Id, current.Key, current.FullName, _keyDictionary[current.Key].Id);
                        ApplicationInsights.Telemetry.TrackTrace(message, ApplicationInsights.SeverityLevel.Warning);
                        throw new ProjectDatabaseInconsistencyException(message);
                    }

                    _keyDictionary.Add(key, current);
                }
            }
            base.OnAfterInitializeBulk();
        }

        protected override void OnAfterInsertAfterChangeNotification(int index, T item)
        {
            _entityHashSet.Add(item);
            _idDictionary[item.Id] = item;
            // Indexer assignment lets a newly inserted item take over a key held by another.
            _keyDictionary[item.Key] = item;

            base.OnAfterInsertAfterChangeNotification(index, item);
        }

        protected override void OnAfterRemove(T item)
        {
            _entityHashSet.Remove(item);
            _idDictionary.Remove(item.Id);

            // The key entry is removed only if it still points to this item, so an item that took
            // the key over stays indexed.
            if (_keyDictionary.TryGetValue(item.Key, out var i) && i == item)
            {
                _keyDictionary.Remove(item.Key);
            }

            base.OnAfterRemove(item);
        }

        protected override void OnBeforeInsert(int index, T item)
        {
            if (Project.PersistenceManager != null)
                Project.PersistenceManager.TrackAdded(item);

            base.OnBeforeInsert(index, item);
        }

        protected override void OnBeforeRemove(T item)
        {
            if (Project.PersistenceManager != null)
                Project.PersistenceManager.TrackDeleted(item);

            base.OnBeforeRemove(item);
        }

        #endregion
    }
}
