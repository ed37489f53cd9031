/*
 * Holds a project's thoughts and routes every insert through a match step. That step either finds
 * an item with the same id among all project knowledge items or prepares a new one by cloning it
 * into this project and binding its categories, groups and keywords. Only unmatched items are
 * inserted; matched ones are returned in their place. Inserting registers the item with the
 * persistence manager when there is one, attaches its linked address and adds it to
 * Project.AllKnowledgeItems. Removing detaches the address and drops the item from
 * AllKnowledgeItems.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZenlaNia.Citavi
{
    [Serializable]
    public class ProjectThoughtCollection : CitaviEntityCollection<KnowledgeItem>
    {
        #region Constructors

        internal ProjectThoughtCollection(Project parent)
            : base(false, false, true, false, parent)
        {
        }

        #endregion Constructors

        #region Methods

        public KnowledgeItem Add(string coreStatement)
        {
            // The core statement is set on whatever item the insert returned, after it is already
            // in the collection.
            var result = AddThoughtText();
            result.CoreStatement = coreStatement;
            return result;
        }

        public KnowledgeItem AddThoughtText()
        {
            return Add(new KnowledgeItem(Project, KnowledgeItemType.Text));
        }

        public KnowledgeItem AddThoughtFile()
        {
            return Add(new KnowledgeItem(Project, KnowledgeItemType.File));
        }

        internal override KnowledgeItem InsertWithChecks(int index, KnowledgeItem item)
        {
            // If the id matched an existing project item, nothing is inserted and that existing
            // item is returned instead of the argument.
            var match = MatchToProject(item);

            if (!match.ExistsAlready)
            {
                InsertItem(index, match.Item);
            }

            return match.Item;
        }

        internal override IEnumerable<KnowledgeItem> InsertWithChecks(int index, IEnumerable<KnowledgeItem> collection)
        {
            // An empty input returns an empty sequence without suspending any notifications.
            if (!collection.Any())
                return Enumerable.Empty<KnowledgeItem>();

            try
            {
                // Binding may add groups and keywords, so their notifications are held along with
                // this collection's own. The finally block resumes all three even if matching
                // throws.
                Project.Groups.SuspendNotification();
                Project.Keywords.SuspendNotification();
                SuspendNotification();

                // All matches are computed before inserting. For input [x, y], where x's id
                // already exists in the project, the result is [existing x, matched y] and only
                // matched y is inserted.
                var matches = collection.Select(item => MatchToProject(item)).ToList();

                InsertItemRange(index, matches.Where(match => !match.ExistsAlready).Select(match => match.Item), false);
                return matches.Select(match => match.Item);
            }
            finally
            {
                ResumeNotification();
                Project.Groups.ResumeNotification();
                Project.Keywords.ResumeNotification();
            }
        }

        (KnowledgeItem Item, bool ExistsAlready) MatchToProject(KnowledgeItem item)
        {
            // An item from another project is cloned first; the id lookup and all binding below
            // work on the clone.
            if (item.Project != Project)
            {
                item = item.Clone(Project);
            }

            // Match by Id

            if (Project.AllKnowledgeItems.IdDictionary.TryGetValue(item.Id, out var itemFromProject))
            {
                return (itemFromProject, true);
            }

            // Match Categories

            var boundCategoies = item.Categories.Bind();

            // Categories are replaced by their bound entities only when at least one was not
            // already bound.
            if (boundCategoies.Any(b => b.IsBound == false))
            {
                item.Categories.ReplaceByItemRange(boundCategoies.Select(b => b.Entity).Cast<Category>());
            }

            // If the list still holds an unbound category after that replacement, it is bound and
            // replaced a second time.
            if (item.Categories.Any(category => !category.IsBound))
            {
                item.Categories.ReplaceByItemRange(item.Categories.Bind().Select(b => b.Entity).Cast<Category>());
            }

            // Match Groups

            var boundGroups = item.Groups.Bind();

            // Groups and keywords are rebound the same way, each replaced only when a binding
            // result was not already bound.
            if (boundGroups.Any(b => b.IsBound == false))
            {
                item.Groups.ReplaceByItemRange(boundGroups.Select(b => b.Entity).Cast<Group>());
            }

            // Match Keywords

            var boundKeywords = item.Keywords.Bind();

            if (boundKeywords.Any(b => b.IsBound == false))
            {
                item.Keywords.ReplaceByItemRange(boundKeywords.Select(b => b.Entity).Cast<Keyword>());
            }

            return (item, false);
        }

        protected override void OnAfterInsertAfterChangeNotification(int index, KnowledgeItem item)
        {
            Project.AllKnowledgeItems.AddItem(item);

            base.OnAfterInsertAfterChangeNotification(index, item);
        }

        protected override void OnAfterRemove(KnowledgeItem item)
        {
            // Only a non-empty address is detached, and the detach call is not awaited here.
            if (!LinkedResource.IsNullOrEmpty(item._address))
            {
                item._address.DetachAsync();
            }

            Project.AllKnowledgeItems.RemoveItemInternal(item);

            base.OnAfterRemove(item);
        }

        protected override void OnBeforeInsert(int index, KnowledgeItem item)
        {
            // The new item is tracked as added before the base insert runs, and only when a
            // persistence manager exists.
            if (Project.PersistenceManager != null)
                Project.PersistenceManager.TrackAdded(item);

            // Attaching is skipped for an empty address and for one already in the Attached state.
            if (!LinkedResource.IsNullOrEmpty(item._address) && item.Address.LinkedResourceStatus != LinkedResourceStatus.Attached)
            {
                item._address.AttachAsync(false);
            }

            base.OnBeforeInsert(index, item);
        }

        #endregion Methods
    }
}
