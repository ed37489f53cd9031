/*
 * Writes the pending entity changes held in ProjectSaver.SaveMap to a store, one entity type at a
 * time. ExecuteAsync awaits a fixed sequence of types. For each type, the private generic overload
 * pulls that type's change pairs from the map and groups them by EntityState. It runs the groups
 * as deletes, then inserts, then updates, passing each to the abstract DeleteAsync, InsertAsync or
 * UpdateAsync that a subclass supplies. Static helpers give numeric ranks for entity states and
 * entity types.
 */
using Breeze.ContextProvider;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;

namespace ZenlaNia.Citavi.Persistence
{
    internal abstract class DbProjectSaver
    {
        /// <summary>
        /// Each of these receives a single group: all pairs share entity type T and one
        /// EntityState, and the calls for one type are awaited one after another.
        /// </summary>
        protected abstract Task DeleteAsync<T>(IEnumerable<EntityChangePair<T>> items, System.Threading.CancellationToken cancellationToken) where T : class;
        protected abstract Task InsertAsync<T>(IEnumerable<EntityChangePair<T>> items, System.Threading.CancellationToken cancellatioqnToken) where T : class;
        protected abstract Task UpdateAsync<T>(IEnumerable<EntityChangePair<T>> items, System.Threading.CancellationToken cancellationToken) where T : class;

        /// <summary>
        /// No null check is made here; a null projectSaver only fails later, when
        /// ExecuteAsync&lt;T&gt; reads SaveMap.
        /// </summary>
        public DbProjectSaver(IDbProjectSaver projectSaver)
        {
            ProjectSaver = projectSaver;
        }

        protected IDbProjectSaver ProjectSaver { get; }

        /// <summary>
        /// Every call is awaited, so all changes of a type listed earlier (for example Category)
        /// reach the store before any change of a later type (for example CategoryCategory). No
        /// states are passed, so each call processes every state group present for its type.
        /// </summary>
        public async Task ExecuteAsync(System.Threading.CancellationToken cancellationToken)
        {
            await ExecuteAsync<Category>(cancellationToken);
            await ExecuteAsync<CategoryCategory>(cancellationToken);
            await ExecuteAsync<Group>(cancellationToken);
            await ExecuteAsync<ImportGroup>(cancellationToken);
            await ExecuteAsync<Keyword>(cancellationToken);
            await ExecuteAsync<Library>(cancellationToken);
            await ExecuteAsync<Periodical>(cancellationToken);
            await ExecuteAsync<Person>(cancellationToken);
            await ExecuteAsync<Publisher>(cancellationToken);
            await ExecuteAsync<SeriesTitle>(cancellationToken);
            await ExecuteAsync<SeriesTitleEditor>(cancellationToken);
            await ExecuteAsync<Reference>(cancellationToken);
            await ExecuteAsync<ImportGroupReference>(cancellationToken);
            await ExecuteAsync<ReferenceAuthor>(cancellationToken);
            await ExecuteAsync<ReferenceCategory>(cancellationToken);
            await ExecuteAsync<ReferenceCollaborator>(cancellationToken);
            await ExecuteAsync<ReferenceEditor>(cancellationToken);
            await ExecuteAsync<ReferenceGroup>(cancellationToken);
            await ExecuteAsync<ReferenceKeyword>(cancellationToken);
            await ExecuteAsync<ReferenceOrganization>(cancellationToken);
            await ExecuteAsync<ReferenceOthersInvolved>(cancellationToken);
            await ExecuteAsync<ReferencePublisher>(cancellationToken);
            await ExecuteAsync<ReferenceReference>(cancellationToken);
            await ExecuteAsync<ReferenceTranslator>(cancellationToken);
            await ExecuteAsync<KnowledgeItem>(cancellationToken);
            await ExecuteAsync<KnowledgeItemCategory>(cancellationToken);
            await ExecuteAsync<KnowledgeItemGroup>(cancellationToken);
            await ExecuteAsync<KnowledgeItemKeyword>(cancellationToken);
            await ExecuteAsync<Location>(cancellationToken);
            await ExecuteAsync<Annotation>(cancellationToken);
            await ExecuteAsync<TaskItem>(cancellationToken);
            await ExecuteAsync<EntityLink>(cancellationToken);
		}

		/// <summary>
		/// An empty entityStates applies no filter. Passing, say, only EntityState.Deleted would
		/// run just the delete group for T.
		/// </summary>
		private async Task ExecuteAsync<T>(System.Threading.CancellationToken cancellationToken, params EntityState[] entityStates) where T : class
        {
            bool retry;

            do
            {
                retry = false;

                try
                {
                    // The sort runs when the foreach first enumerates, and it ranks every group. A
                    // group in any state other than Deleted, Added or Modified makes
                    // GetEntityStateOrderIndex throw before any group of this type is written. For
                    // a type with Modified, Added and Deleted entries, the ranks 2, 1 and 0 give
                    // the order Delete, Insert, Update.
                    var groups = (entityStates.Any() ? ChangeMapUtility.OfKeyType<T>(ProjectSaver.SaveMap).GroupBy(item => item.EntityChange.EntityState).Where(g => entityStates.Contains(g.Key)) : ChangeMapUtility.OfKeyType<T>(ProjectSaver.SaveMap).GroupBy(item => item.EntityChange.EntityState)).OrderBy(g => GetEntityStateOrderIndex(g.Key));

                    foreach (var group in groups)
                    {
                        switch (group.Key)
                        {
                            case EntityState.Added:
                                await InsertAsync(group, cancellationToken);
                                break;
                            case EntityState.Deleted:
								await DeleteAsync(group, cancellationToken);
                                break;
                            case EntityState.Modified:
								await UpdateAsync(group, cancellationToken);
                                break;
                        }
                    }
                }
                catch (Exception)
                {
                    throw;
                }
            }
            while (retry);
        }

        /// <summary>
        /// Deleted ranks lowest, so removals of a type run before its inserts, and inserts run
        /// before updates. Any other state throws NotImplementedException.
        /// </summary>
        internal static int GetEntityStateOrderIndex(EntityState entityState)
        {
            switch (entityState)
            {
                case EntityState.Deleted:
                    return 0;
                case EntityState.Added:
                    return 1;
                case EntityState.Modified:
                    return 2;
            }
            throw new NotImplementedException($"GetEntityStateIndex is not implemented for EntityState {entityState}");
        }

        /// <summary>
        /// Ranks seventeen entity types from 0 to 16. Any other type, including link types such as
        /// CategoryCategory or ReferenceAuthor, throws NotImplementedException. A null type also
        /// throws, and because the message uses type?.Name the name part comes out empty.
        /// </summary>
        internal static int GetSaveOrderIndex(Type type)
        {
            if (type != null)
            {
                if (type == typeof(Category)) return 0;
                if (type == typeof(Group)) return 1;
                if (type == typeof(Keyword)) return 2;
                if (type == typeof(Library)) return 3;
                if (type == typeof(Periodical)) return 4;
                if (type == typeof(Person)) return 5;
                if (type == typeof(Publisher)) return 6;
                if (type == typeof(SeriesTitle)) return 7;
                if (type == typeof(Reference)) return 8;
                if (type == typeof(ImportGroup)) return 9;
                if (type == typeof(KnowledgeItem)) return 10;
                if (type == typeof(Location)) return 11;
                if (type == typeof(TaskItem)) return 12;
                if (type == typeof(Annotation)) return 13;
                if (type == typeof(EntityLink)) return 14;
                if (type == typeof(KnowledgeItemCategory)) return 15;
                if (type == typeof(KnowledgeItemKeyword)) return 16;
            }

            throw new NotImplementedException("GetTypeIndex is not implemented for Type " + type?.Name);
        }
        /// <summary>
        /// Same ranking, except that Reference is split by hasParent: it ranks 8 with a parent and
        /// 9 without. Every type after Reference therefore moves up one, so ImportGroup is 10 here
        /// against 9 in the single-argument overload, and KnowledgeItemKeyword is 17 against 16.
        /// </summary>
        internal static int GetSaveOrderIndex(Type type, bool hasParent)
        {
            if (type != null)
            {
                if (type == typeof(Category)) return 0;
                if (type == typeof(Group)) return 1;
                if (type == typeof(Keyword)) return 2;
                if (type == typeof(Library)) return 3;
                if (type == typeof(Periodical)) return 4;
                if (type == typeof(Person)) return 5;
                if (type == typeof(Publisher)) return 6;
                if (type == typeof(SeriesTitle)) return 7;
                if (type == typeof(Reference))
                {
                    if (hasParent) return 8;
                    return 9;
                }
                if (type == typeof(ImportGroup)) return 10;
                if (type == typeof(KnowledgeItem)) return 11;
                if (type == typeof(Location)) return 12;
                if (type == typeof(TaskItem)) return 13;
                if (type == typeof(Annotation)) return 14;
                if (type == typeof(EntityLink)) return 15;
                if (type == typeof(KnowledgeItemCategory)) return 16;
                if (type == typeof(KnowledgeItemKeyword)) return 17;
            }

            throw new NotImplementedException("GetTypeIndex is not implemented for Type " + type?.Name);
        }
    }
}
