using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Shell;
using System.Collections.Generic;
using System.Linq;

namespace ZenlaNia.Citavi
{
    /// <summary>
    /// Extension entry points for copying entities into a new owner. Every overload hands off to
    /// the shared ClonePool.Instance, so the links and results returned come from that shared
    /// instance's state after the call.
    /// </summary>
    public static class CitaviEntityCloneExtensions
    {
        #region Generic Collection Method

        /// <summary>
        /// Copies the entity into its own project. Default options are used because null is passed
        /// on.
        /// </summary>
        public static T Clone<T>(this T entity) where T : CitaviEntity, IProjectEntity<T>
        {
            return entity.Clone(entity.Project, null) as T;
        }

        public static T Clone<T>(this T entity, CitaviEntityCloneOptions options) where T : CitaviEntity, IProjectEntity<T>
        {
            return entity.Clone(entity.Project, options) as T;
        }

        public static T Clone<T>(this T entity, Project newParent) where T : CitaviEntity, IProjectEntity<T>
        {
            return entity.Clone(newParent, null) as T;
        }

        /// <summary>
        /// All the project-level Clone overloads end here. The "as T" cast yields null if the pool
        /// returns an object of another type.
        /// </summary>
        public static T Clone<T>(this T entity, Project newParent, CitaviEntityCloneOptions options) where T : CitaviEntity, IProjectEntity<T>
        {
            return ClonePool.Instance.Clone(entity, newParent, options) as T;
        }

        /// <summary>
        /// Passes null options down, so whatever defaults the pool applies for null are used.
        /// </summary>
        public static List<T> CloneCollection<T>(this IEnumerable<T> collection, Project newParent) where T : CitaviEntity, IProjectEntity<T>
        {
            return collection.CloneCollection(newParent, null);
        }

        /// <summary>
        /// The null options are replaced with CitaviEntityCloneOptions.Default in the options
        /// overload below.
        /// </summary>
        public static (List<T> ClonedEntities, List<EntityLink> ContainedEntityLinks) CloneCollectionAndContainedEntityLinks<T>(this IEnumerable<T> collection, Project newParent) where T : CitaviEntity, IProjectEntity<T>
        {
            return collection.CloneCollectionAndContainedEntityLinks(newParent, null);
        }

        public static List<T> CloneCollection<T>(this IEnumerable<T> collection, Project newParent, CitaviEntityCloneOptions options) where T : CitaviEntity, IProjectEntity<T>
        {
            // Cast<T> throws if any clone is not a T, unlike the "as T" used for single entities.
            return ClonePool.Instance.Clone(collection, newParent, options).Cast<T>().ToList();
        }

        public static (List<T> ClonedEntities, List<EntityLink> ContainedEntityLinks) CloneCollectionAndContainedEntityLinks<T>(this IEnumerable<T> collection, Project newParent, CitaviEntityCloneOptions options) where T : CitaviEntity, IProjectEntity<T>
        {
            // A null options argument falls back to the shared default instance.
            if (options == null)
                options = CitaviEntityCloneOptions.Default;
            // Built-in option sets are copied before being changed, so setting ResolveEntityLinks
            // below never alters the shared default for later callers.
            if (options.BuiltIn)
                options = options.Clone();

            // Links must be resolved for ContainedEntityLinkClones to be filled. Without this, the
            // second tuple item would not reflect this clone.
            options.ResolveEntityLinks = true;

            var result = ClonePool.Instance.Clone(collection, newParent, options).Cast<T>().ToList();

            // The link list is read from the pool after the clone, so it belongs to this call only
            // until the next clone on the pool.
            return (result, ClonePool.Instance.ContainedEntityLinkClones);
        }

        #endregion

        #region Categories

        /// <summary>
        /// Categories take an ICategoryHierarchyParent rather than a Project, so a category can be
        /// copied under another category as well as at the top.
        /// </summary>
        public static Category Clone(this Category entity, ICategoryHierarchyParent newParent)
        {
            return entity.Clone(newParent, null);
        }

        public static Category Clone(this Category entity, ICategoryHierarchyParent newParent, CitaviEntityCloneOptions options)
        {
            // Copies the category through CloneCategoryTree, so the category is handled as a tree
            // rather than as a single item.
            return ClonePool.Instance.CloneCategoryTree(entity, newParent, options);
        }

        public static List<Category> CloneCollection(this IEnumerable<Category> collection, ICategoryHierarchyParent newParent)
        {
            return collection.CloneCollection(newParent, null);
        }

        public static (List<Category> ClonedEntities, List<EntityLink> ContainedEntityLinks) CloneCollectionAndContainedEntityLinks(this IEnumerable<Category> collection, ICategoryHierarchyParent newParent)
        {
            return collection.CloneCollectionAndContainedEntityLinks(newParent, null);
        }

        public static List<Category> CloneCollection(this IEnumerable<Category> collection, ICategoryHierarchyParent newParent, CitaviEntityCloneOptions options)
        {
            // Cast<Category> throws if the tree clone returns anything that is not a Category.
            return ClonePool.Instance.CloneCategoryTree(collection, newParent, options).Cast<Category>().ToList();
        }

        public static (List<Category> ClonedEntities, List<EntityLink> ContainedEntityLinks) CloneCollectionAndContainedEntityLinks(this IEnumerable<Category> collection, ICategoryHierarchyParent newParent, CitaviEntityCloneOptions options)
        {
            // Same option handling as the project overloads: fall back to the default, copy
            // built-in sets, then force link resolution.
            if (options == null)
                options = CitaviEntityCloneOptions.Default;
            // Copying here keeps the shared Default instance from being switched to
            // ResolveEntityLinks = true.
            if (options.BuiltIn)
                options = options.Clone();

            options.ResolveEntityLinks = true;

            var result = ClonePool.Instance.CloneCategoryTree(collection, newParent, options).Cast<Category>().ToList();

            return (result, ClonePool.Instance.ContainedEntityLinkClones);
        }

        #endregion

        #region Reference Entities

        /// <summary>
        /// Sub-entities of a reference are copied into another Reference, which becomes the new
        /// owner.
        /// </summary>
        public static T Clone<T>(this T entity, Reference newParent) where T : CitaviEntity, IReferenceSubEntity<T>
        {
            return entity.Clone(newParent, null);
        }

        public static T Clone<T>(this T entity, Reference newParent, CitaviEntityCloneOptions options) where T : CitaviEntity, IReferenceSubEntity<T>
        {
            // The "as T" cast returns null if the pool's result is not a T.
            return ClonePool.Instance.CloneReferenceEntity(entity, newParent, options) as T;
        }

        public static List<T> CloneCollection<T>(this IEnumerable<T> collection, Reference newParent) where T : CitaviEntity, IReferenceSubEntity<T>
        {
            return collection.CloneCollection(newParent, null);
        }

        public static (List<T> ClonedEntities, List<EntityLink> ContainedEntityLinks) CloneCollectionAndContainedEntityLinks<T>(this IEnumerable<T> collection, Reference newParent) where T : CitaviEntity, IReferenceSubEntity<T>
        {
            return collection.CloneCollectionAndContainedEntityLinks(newParent, null);
        }

        public static List<T> CloneCollection<T>(this IEnumerable<T> collection, Reference newParent, CitaviEntityCloneOptions options) where T : CitaviEntity, IReferenceSubEntity<T>
        {
            return ClonePool.Instance.CloneReferenceEntities(collection, newParent, options).Cast<T>().ToList();
        }

        public static (List<T> ClonedEntities, List<EntityLink> ContainedEntityLinks) CloneCollectionAndContainedEntityLinks<T>(this IEnumerable<T> collection, Reference newParent, CitaviEntityCloneOptions options) where T : CitaviEntity, IReferenceSubEntity<T>
        {
            // Same pattern again: null falls back to Default, built-in sets are copied before
            // ResolveEntityLinks is set.
            if (options == null)
                options = CitaviEntityCloneOptions.Default;
            if (options.BuiltIn)
                options = options.Clone();

            options.ResolveEntityLinks = true;

            var result = ClonePool.Instance.CloneReferenceEntities(collection, newParent, options).Cast<T>().ToList();

            // ContainedEntityLinkClones is read after CloneReferenceEntities returns and reflects
            // that call.
            return (result, ClonePool.Instance.ContainedEntityLinkClones);
        }

        #endregion

        #region Location Entities

        /// <summary>
        /// Annotations are owned by a Location, so this family takes a Location as the new parent.
        /// </summary>
        public static T Clone<T>(this T entity, Location newParent) where T : Annotation
        {
            return entity.Clone(newParent, null);
        }

        public static T Clone<T>(this T entity, Location newParent, CitaviEntityCloneOptions options) where T : Annotation
        {
            // The "as T" cast returns null if CloneLocationEntity returns another annotation type.
            return ClonePool.Instance.CloneLocationEntity(entity, newParent, options) as T;
        }

        public static List<T> CloneCollection<T>(this IEnumerable<T> collection, Location newParent) where T : Annotation
        {
            return collection.CloneCollection(newParent, null);
        }

        public static (List<T> ClonedEntities, List<EntityLink> ContainedEntityLinks) CloneCollectionAndContainedEntityLinks<T>(this IEnumerable<T> collection, Location newParent) where T : Annotation
        {
            return collection.CloneCollectionAndContainedEntityLinks(newParent, null);
        }

        public static List<T> CloneCollection<T>(this IEnumerable<T> collection, Location newParent, CitaviEntityCloneOptions options) where T : Annotation
        {
            return ClonePool.Instance.CloneLocationEntities(collection, newParent, options).Cast<T>().ToList();
        }

        public static (List<T> ClonedEntities, List<EntityLink> ContainedEntityLinks) CloneCollectionAndContainedEntityLinks<T>(this IEnumerable<T> collection, Location newParent, CitaviEntityCloneOptions options) where T : Annotation
        {
            // Null options become Default, and built-in sets are copied before the flag is
            // changed, as in the overloads above.
            if (options == null)
                options = CitaviEntityCloneOptions.Default;
            if (options.BuiltIn)
                options = options.Clone();

            options.ResolveEntityLinks = true;

            var result = ClonePool.Instance.CloneLocationEntities(collection, newParent, options).Cast<T>().ToList();

            return (result, ClonePool.Instance.ContainedEntityLinkClones);
        }
        #endregion

        #region Cloning with Results
        /// <summary>Clones the specified entity and returns the results (associations between original entities and clones).</summary>
        /// <typeparam name="T">CitaviEntity</typeparam>
        /// <param name="entity">The entity.</param>
        /// <param name="newParent">The new parent.</param>
        /// <returns>A List with Tuples of original Entity, Clone and a CloneResult</returns>
        public static (T ClonedEntity, List<(CitaviEntity OriginalEntity, CitaviEntity ClonedEntity, CloneResult Result)> Results) CloneWithResults<T>(this T entity, Project newParent) where T : CitaviEntity, IProjectEntity<T>
        {
            return entity.CloneWithResults(newParent, null);
        }

        /// <summary>Clones the specified entity and returns the results (associations between original entities and clones).</summary>
        /// <typeparam name="T">CitaviEntity</typeparam>
        /// <param name="entity">The entity.</param>
        /// <param name="newParent">The new parent.</param>
        /// <param name="options">The clone options.</param>
        /// <returns>A List with Tuples of original Entity, Clone and a CloneResult</returns>
        public static (T ClonedEntity, List<(CitaviEntity OriginalEntity, CitaviEntity ClonedEntity, CloneResult Result)> Results) CloneWithResults<T>(this T entity, Project newParent, CitaviEntityCloneOptions options) where T : CitaviEntity, IProjectEntity<T>
        {
            // Options are prepared the same way so CollectResults can be switched on without
            // touching a built-in set.
            if (options == null)
                options = CitaviEntityCloneOptions.Default;
            if (options.BuiltIn)
                options = options.Clone();

            // The results report is only filled when CollectResults is on. Without it, the
            // returned list would not describe this clone.
            options.CollectResults = true;

            var result = ClonePool.Instance.Clone(entity, newParent, options) as T;

            // The pool's results are copied into a new list, so later clones on the pool do not
            // change the list handed back.
            return (result, ClonePool.Instance.CloneResults.Values.ToList());
        }

        /// <summary>Clones a collection and returns the results (associations between original entities and clones).</summary>
        /// <typeparam name="T">CitaviEntity</typeparam>
        /// <param name="collection">The entity collection.</param>
        /// <param name="newParent">The new parent.</param>
        /// <returns>A List with Tuples of original Entity, Clone and a CloneResult. ContainedEntityLinks are Automatically resolved for this option.</returns>
        public static (List<T> ClonedEntities, List<EntityLink> ContainedEntityLinks, List<(CitaviEntity OriginalEntity, CitaviEntity ClonedEntity, CloneResult Result)> Results) CloneCollectionWithResults<T>(this IEnumerable<T> collection, Project newParent) where T : CitaviEntity, IProjectEntity<T>
        {
            return collection.CloneCollectionWithResults(newParent, null);
        }

        /// <summary>Clones a collection and returns the results (associations between original entities and clones).</summary>
        /// <typeparam name="T">CitaviEntity</typeparam>
        /// <param name="collection">The entity collection.</param>
        /// <param name="newParent">The new parent.</param>
        /// <param name="options">The clone options.</param>
        /// <returns>A List with Tuples of original Entity, Clone and a CloneResult. ContainedEntityLinks are Automatically resolved for this option.</returns>
        public static (List<T> ClonedEntities, List<EntityLink> ContainedEntityLinks, List<(CitaviEntity OriginalEntity, CitaviEntity ClonedEntity, CloneResult Result)> Results) CloneCollectionWithResults<T>(this IEnumerable<T> collection, Project newParent, CitaviEntityCloneOptions options) where T : CitaviEntity, IProjectEntity<T>
        {
            if (options == null)
                options = CitaviEntityCloneOptions.Default;
            if (options.BuiltIn)
                options = options.Clone();

            // The collection overload also turns on ResolveEntityLinks, so the contained links
            // come back alongside the results.
            options.CollectResults = true;

            options.ResolveEntityLinks = true;

            var result = ClonePool.Instance.Clone(collection, newParent, options).Cast<T>().ToList();

            // ToList copies the results, but the link list is returned as the pool holds it.
            return (result, ClonePool.Instance.ContainedEntityLinkClones, ClonePool.Instance.CloneResults.Values.ToList());
        }

        /// <summary>Clones the specified entity and returns the results (associations between original entities and clones).</summary>
        /// <param name="entity">The entity.</param>
        /// <param name="newParent">The new parent.</param>
        /// <returns>A List with Tuples of original Entity, Clone and a CloneResult</returns>
        public static (Category ClonedEntity, List<(CitaviEntity OriginalEntity, CitaviEntity ClonedEntity, CloneResult Result)> Results) CloneWithResults(this Category entity, ICategoryHierarchyParent newParent)
        {
            return entity.CloneWithResults(newParent, null);
        }

        /// <summary>Clones the specified entity and returns the results (associations between original entities and clones).</summary>
        /// <param name="entity">The entity.</param>
        /// <param name="newParent">The new parent.</param>
        /// <param name="options">The clone options.</param>
        /// <returns>A List with Tuples of original Entity, Clone and a CloneResult</returns>
        public static (Category ClonedEntity, List<(CitaviEntity OriginalEntity, CitaviEntity ClonedEntity, CloneResult Result)> Results) CloneWithResults(this Category entity, ICategoryHierarchyParent newParent, CitaviEntityCloneOptions options)
        {
            // Unlike the project collection overload, the category overloads with results enable
            // only CollectResults, not ResolveEntityLinks.
            if (options == null)
                options = CitaviEntityCloneOptions.Default;
            if (options.BuiltIn)
                options = options.Clone();

            options.CollectResults = true;

            var result = ClonePool.Instance.CloneCategoryTree(entity, newParent, options);

            return (result, ClonePool.Instance.CloneResults.Values.ToList());
        }

        /// <summary>Clones a collection and returns the results (associations between original entities and clones).</summary>
        /// <param name="collection">The entity collection.</param>
        /// <param name="newParent">The new parent.</param>
        /// <returns>A List with Tuples of original Entity, Clone and a CloneResult.</returns>
        public static (List<Category> ClonedEntities, List<EntityLink> ContainedEntityLinks, List<(CitaviEntity OriginalEntity, CitaviEntity ClonedEntity, CloneResult Result)> Results) CloneCollectionWithResults(this IEnumerable<Category> collection, ICategoryHierarchyParent newParent)
        {
            return collection.CloneCollectionWithResults(newParent, null);
        }

        /// <summary>Clones a collection and returns the results (associations between original entities and clones).</summary>
        /// <param name="collection">The entity collection.</param>
        /// <param name="newParent">The new parent.</param>
        /// <param name="options">The clone options.</param>
        /// <returns>A List with Tuples of original Entity, Clone and a CloneResult.</returns>
        public static (List<Category> ClonedEntities, List<EntityLink> ContainedEntityLinks, List<(CitaviEntity OriginalEntity, CitaviEntity ClonedEntity, CloneResult Result)> Results) CloneCollectionWithResults(this IEnumerable<Category> collection, ICategoryHierarchyParent newParent, CitaviEntityCloneOptions options)
        {
            if (options == null)
                options = CitaviEntityCloneOptions.Default;
            if (options.BuiltIn)
                options = options.Clone();

            // ResolveEntityLinks is not set here, so the returned link list depends on the options
            // passed in.
            options.CollectResults = true;

            var result = ClonePool.Instance.CloneCategoryTree(collection, newParent, options).Cast<Category>().ToList();

            // Reading both lists right after the call ties them to this clone rather than a later
            // one.
            return (result, ClonePool.Instance.ContainedEntityLinkClones, ClonePool.Instance.CloneResults.Values.ToList());
        }

        /// <summary>Clones the specified entity and returns the results (associations between original entities and clones).</summary>
        /// <typeparam name="T">CitaviEntity</typeparam>
        /// <param name="entity">The entity.</param>
        /// <param name="newParent">The new parent.</param>
        /// <returns>A List with Tuples of original Entity, Clone and a CloneResult</returns>
        public static (T ClonedEntity, List<(CitaviEntity OriginalEntity, CitaviEntity ClonedEntity, CloneResult Result)> Results) CloneWithResults<T>(this T entity, Reference newParent) where T : CitaviEntity, IReferenceSubEntity<T>
        {
            return entity.CloneWithResults(newParent, null);
        }

        /// <summary>Clones the specified entity and returns the results (associations between original entities and clones).</summary>
        /// <typeparam name="T">CitaviEntity</typeparam>
        /// <param name="entity">The entity.</param>
        /// <param name="newParent">The new parent.</param>
        /// <param name="options">The clone options.</param>
        /// <returns>A List with Tuples of original Entity, Clone and a CloneResult</returns>
        public static (T ClonedEntity, List<(CitaviEntity OriginalEntity, CitaviEntity ClonedEntity, CloneResult Result)> Results) CloneWithResults<T>(this T entity, Reference newParent, CitaviEntityCloneOptions options) where T : CitaviEntity, IReferenceSubEntity<T>
        {
            if (options == null)
                options = CitaviEntityCloneOptions.Default;
            if (options.BuiltIn)
                options = options.Clone();

            options.CollectResults = true;

            var result = ClonePool.Instance.CloneReferenceEntity(entity, newParent, options) as T;

            return (result, ClonePool.Instance.CloneResults.Values.ToList());
        }

        /// <summary>Clones a collection and returns the results (associations between original entities and clones).</summary>
        /// <typeparam name="T">CitaviEntity</typeparam>
        /// <param name="collection">The entity collection.</param>
        /// <param name="newParent">The new parent.</param>
        /// <returns>A List with Tuples of original Entity, Clone and a CloneResult.</returns>
        public static (List<T> ClonedEntities, List<EntityLink> ContainedEntityLinks, List<(CitaviEntity OriginalEntity, CitaviEntity ClonedEntity, CloneResult Result)> Results) CloneCollectionWithResults<T>(this IEnumerable<T> collection, Reference newParent) where T : CitaviEntity, IReferenceSubEntity<T>
        {
            return collection.CloneCollectionWithResults(newParent, null);
        }

        /// <summary>Clones a collection and returns the results (associations between original entities and clones).</summary>
        /// <typeparam name="T">CitaviEntity</typeparam>
        /// <param name="collection">The entity collection.</param>
        /// <param name="newParent">The new parent.</param>
        /// <param name="options">The clone options.</param>
        /// <returns>A List with Tuples of original Entity, Clone and a CloneResult.</returns>
        public static (List<T> ClonedEntities, List<EntityLink> ContainedEntityLinks, List<(CitaviEntity OriginalEntity, CitaviEntity ClonedEntity, CloneResult Result)> Results) CloneCollectionWithResults<T>(this IEnumerable<T> collection, Reference newParent, CitaviEntityCloneOptions options) where T : CitaviEntity, IReferenceSubEntity<T>
        {
            if (options == null)
                options = CitaviEntityCloneOptions.Default;
            if (options.BuiltIn)
                options = options.Clone();

            // ResolveEntityLinks is not forced here, unlike the project collection overload.
            options.CollectResults = true;

            var result = ClonePool.Instance.CloneReferenceEntities(collection, newParent, options).Cast<T>().ToList();

            return (result, ClonePool.Instance.ContainedEntityLinkClones, ClonePool.Instance.CloneResults.Values.ToList());
        }

        /// <summary>Clones the specified entity and returns the results (associations between original entities and clones).</summary>
        /// <typeparam name="T">CitaviEntity</typeparam>
        /// <param name="entity">The entity.</param>
        /// <param name="newParent">The new parent.</param>
        /// <returns>A List with Tuples of original Entity, Clone and a CloneResult</returns>
        public static (T ClonedEntity, List<(CitaviEntity OriginalEntity, CitaviEntity ClonedEntity, CloneResult Result)> Results) CloneWithResults<T>(this T entity, Location newParent) where T : Annotation
        {
            return entity.CloneWithResults(newParent, null);
        }

        /// <summary>Clones the specified entity and returns the results (associations between original entities and clones).</summary>
        /// <typeparam name="T">CitaviEntity</typeparam>
        /// <param name="entity">The entity.</param>
        /// <param name="newParent">The new parent.</param>
        /// <param name="options">The clone options.</param>
        /// <returns>A List with Tuples of original Entity, Clone and a CloneResult</returns>
        public static (T ClonedEntity, List<(CitaviEntity OriginalEntity, CitaviEntity ClonedEntity, CloneResult Result)> Results) CloneWithResults<T>(this T entity, Location newParent, CitaviEntityCloneOptions options) where T : Annotation
        {
            if (options == null)
                options = CitaviEntityCloneOptions.Default;
            if (options.BuiltIn)
                options = options.Clone();

            options.CollectResults = true;

            var result = ClonePool.Instance.CloneLocationEntity(entity, newParent, options) as T;

            return (result, ClonePool.Instance.CloneResults.Values.ToList());
        }

        /// <summary>Clones a collection and returns the results (associations between original entities and clones).</summary>
        /// <typeparam name="T">CitaviEntity</typeparam>
        /// <param name="collection">The entity collection.</param>
        /// <param name="newParent">The new parent.</param>
        /// <returns>A List with Tuples of original Entity, Clone and a CloneResult.</returns>
        public static (List<T> ClonedEntities, List<EntityLink> ContainedEntityLinks, List<(CitaviEntity OriginalEntity, CitaviEntity ClonedEntity, CloneResult Result)> Results) CloneCollectionWithResults<T>(this IEnumerable<T> collection, Location newParent) where T : Annotation
        {
            return collection.CloneCollectionWithResults(newParent, null);
        }

        /// <summary>Clones a collection and returns the results (associations between original entities and clones).</summary>
        /// <typeparam name="T">CitaviEntity</typeparam>
        /// <param name="collection">The entity collection.</param>
        /// <param name="newParent">The new parent.</param>
        /// <param name="options">The clone options.</param>
        /// <returns>A List with Tuples of original Entity, Clone and a CloneResult.</returns>
        public static (List<T> ClonedEntities, List<EntityLink> ContainedEntityLinks, List<(CitaviEntity OriginalEntity, CitaviEntity ClonedEntity, CloneResult Result)> Results) CloneCollectionWithResults<T>(this IEnumerable<T> collection, Location newParent, CitaviEntityCloneOptions options) where T : Annotation
        {
            if (options == null)
                options = CitaviEntityCloneOptions.Default;
            if (options.BuiltIn)
                options = options.Clone();

            // ResolveEntityLinks is left as given, so the contained links depend on the caller's
            // options.
            options.CollectResults = true;

            var result = ClonePool.Instance.CloneLocationEntities(collection, newParent, options).Cast<T>().ToList();

            return (result, ClonePool.Instance.ContainedEntityLinkClones, ClonePool.Instance.CloneResults.Values.ToList());
        }

        #endregion

    }
}
