/*
 * Abstract base for ranges that a text or cell position can cover. Subclasses define emptiness,
 * validity, intersection, merging, containment, adjacency, start ordering, cloning and equality.
 * The class itself holds the unspecified flag and the sync flag tied to it.
 */
using System;

namespace ZenlaNia.Citavi.DataExchange.Export.Nvivo.PdfUtils
{
  [Serializable]
    public abstract class Range : ICloneable
    {
        internal bool mySyncDatabase;
        internal bool myIsUnspecified;
        public const int REFERENCE_ENTIRE = -1;
        public bool IsUnspecified
        {
            get => this.myIsUnspecified;

            set
            {
                // Setting the same value returns early, so mySyncDatabase is cleared only when the
                // unspecified state really changes.
                if (value == this.myIsUnspecified)
                    return;
                this.myIsUnspecified = value;
                this.mySyncDatabase = false;
            }
        }
        internal virtual bool IsSyncDatabase => this.mySyncDatabase;
        public abstract bool IsEmpty { get; }
        public abstract bool Intersects(Range aRange);
        public abstract bool CanMergeWith(Range aRange);
        public abstract Range GetIntersection(Range aRange);
        public abstract Range MergedWith(Range aRange);
        public abstract Range GetRangeRelativeTo(Range aRange);
        public abstract bool Adjoins(Range aRange);
        public abstract bool Contains(Range aRange);
        public abstract int CompareStart(Range aRange);
        public abstract object Clone();
        public abstract bool Equals(Range aRange);
        public abstract bool IsValid();
    }
}
