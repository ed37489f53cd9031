/*
 * Collects recycle-bin items for deleted project entities and reference sub-entities in a
 * ConcurrentCollection, converting each entity through RecycleBinItem's factory methods. Detached
 * entities are skipped, so only attached entities produce an item. Range methods delegate to the
 * single-entity methods, and the async versions await each conversion in turn, so items are added
 * in input order. Removal and direct addition of ready-made items are internal.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using ZenlaNia.Collections;

namespace ZenlaNia.Citavi;

internal class RecycleBin : ConcurrentCollection<RecycleBinItem>
{
    internal void AddInternal(RecycleBinItem item) => AddProtected(item);

    public void AddProjectEntity<T>(T entity)
        where T : CitaviEntity, IProjectEntity<T>
    {
        // Detached entities are ignored without error.
        if (entity is IDetachable detachable && detachable.IsDetached())
        {
            return;
        }

        AddProtected(RecycleBinItem.CreateFromProjectEntity(entity));
    }

    public async Task AddProjectEntityAsync<T>(T entity)
        where T : CitaviEntity, IProjectEntity<T>
    {
        if (entity is IDetachable detachable && detachable.IsDetached())
        {
            return;
        }

        // The conversion finishes before the item is added, so a conversion that throws adds
        // nothing.
        AddProtected(await RecycleBinItem.CreateFromProjectEntityAsync(entity));
    }

    public void AddReferenceSubEntity<T>(T entity)
        where T : CitaviEntity, IReferenceSubEntity<T>
    {
        if (entity is IDetachable detachable && detachable.IsDetached())
        {
            return;
        }

        AddProtected(RecycleBinItem.CreateFromSubEntity(entity));
    }

    public async Task AddReferenceSubEntityAsync<T>(T entity)
        where T : CitaviEntity, IReferenceSubEntity<T>
    {
        if (entity is IDetachable detachable && detachable.IsDetached())
        {
            return;
        }

        AddProtected(await RecycleBinItem.CreateFromSubEntityAsync(entity));
    }

    /// <summary>
    /// Each element goes through AddProjectEntity, so detached elements are skipped one by one.
    /// </summary>
    public void AddProjectEntityRange<T>(IEnumerable<T> items)
        where T : CitaviEntity, IProjectEntity<T> => items.ForEach(i => AddProjectEntity(i));

    public async Task AddProjectEntityRangeAsync<T>(IEnumerable<T> items)
        where T : CitaviEntity, IProjectEntity<T>
    {
        foreach (var t in items)
        {
            await AddProjectEntityAsync(t);
        }
    }

    public void AddReferenceSubEntityRange<T>(IEnumerable<T> items)
        where T : CitaviEntity, IReferenceSubEntity<T> => items.ForEach(i => AddReferenceSubEntity(i));

    public async Task AddReferenceSubEntityRangeAsync<T>(IEnumerable<T> items)
        where T : CitaviEntity, IReferenceSubEntity<T>
    {
        foreach (var t in items)
        {
            await AddReferenceSubEntityAsync(t);
        }
    }

    internal void RemoveInternal(RecycleBinItem item) => RemoveProtected(item);

    /// <summary>
    /// Removes each item in turn through RemoveProtected.
    /// </summary>
    internal void RemoveRangeInternal(IEnumerable<RecycleBinItem> items) => items.ForEach(i => RemoveInternal(i));
}
