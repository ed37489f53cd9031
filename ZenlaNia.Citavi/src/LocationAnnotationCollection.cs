/*
 * Holds the annotations of one location and requires each inserted annotation to already point at
 * that location. While the location is bound, inserts and removals are mirrored into the project's
 * AllAnnotations collection, and inserts are registered with the persistence manager before they
 * happen. Every change is forwarded to the location's Annotations_CollectionChanged after the base
 * notification.
 */
using System;
using ZenlaNia.Collections;

namespace ZenlaNia.Citavi
{
    [Serializable]
    public class LocationAnnotationCollection : CitaviEntityCollection<Annotation>
    {
        #region Constructors

        internal LocationAnnotationCollection(Location parent) : base(false, true, true, false, parent.Project) =>
            Parent = parent;

        #endregion

        protected override void OnCollectionChanged(CollectionChangedEventArgs<Annotation> e)
        {
            const bool updateContainer = true;

            base.OnCollectionChanged(e);

            if (updateContainer)
                Parent.Annotations_CollectionChanged(this, e);
        }

        #region Properties

        public Location Parent { get; private set; }

        public override Project Project => Parent.Project;

        #endregion

        #region Methods

        internal override Annotation InsertWithChecks(int index, Annotation item)
        {
            // Both checks throw before the base insert is called, so a rejected annotation leaves
            // the collection and the project indexes untouched.
            if (item.Location == null)
                throw new InvalidOperationException("Cannot insert an annotation with a NULL location.");
            if (item.Location != Parent)
                throw new InvalidOperationException("Cannot insert an annotation to a different location.");

            base.InsertWithChecks(index, item);
            return item;
        }

        protected override void OnAfterInitializeBulk()
        {
            base.OnAfterInitializeBulk();

            // Bulk-loaded annotations with no location are attached to this location; annotations
            // that already point somewhere else keep their value.
            foreach (var item in this)
            {
                if (item is not null)
                {
                    if (item._location == null)
                        item._location = Parent;
                }
            }
        }

        protected override void OnAfterInsertBeforeChangeNotification(int index, Annotation item)
        {
            // Only a bound location feeds the project-wide AllAnnotations collection, and the
            // removal hook below follows the same rule.
            if (Parent.IsBound)
                Project.AllAnnotations.AddItem(item);

            base.OnAfterInsertBeforeChangeNotification(index, item);
        }

        protected override void OnAfterRemove(Annotation item)
        {
            if (Parent.IsBound)
                Project.AllAnnotations.RemoveItemInternal(item);

            base.OnAfterRemove(item);
        }

        protected override void OnBeforeInsert(int index, Annotation item)
        {
            if (Parent.IsBound && Project.PersistenceManager != null)
                Project.PersistenceManager.TrackAdded(item);

            base.OnBeforeInsert(index, item);
        }

        protected override void OnBeforeMoveRemove(Annotation item)
        {
            // A move removal marks the annotation as added, just like an insert, rather than as
            // deleted.
            if (Parent.IsBound && Project.PersistenceManager != null)
                Project.PersistenceManager.TrackAdded(item);

            base.OnBeforeMoveRemove(item);
        }

        #endregion
    }
}
