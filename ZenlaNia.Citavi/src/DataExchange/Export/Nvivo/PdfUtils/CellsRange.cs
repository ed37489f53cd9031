/*
 * A Range that stands for table cells: it is never empty and always valid, and it counts as
 * intersecting, mergeable with and containing any CellsRange or TextRange, while it never adjoins
 * anything.
 */
using System;

namespace ZenlaNia.Citavi.DataExchange.Export.Nvivo.PdfUtils
{
  [Serializable]
    public class CellsRange : Range
    {
        public CellsRange() { }
        public override bool IsEmpty => false;
        public override bool Intersects(Range aRange) => aRange is CellsRange || aRange is TextRange;
        public override bool CanMergeWith(Range aRange) => aRange is CellsRange || aRange is TextRange;
        /// <summary>
        /// The intersection is a clone of the argument, so intersecting with a TextRange gives back
        /// that TextRange; ranges of other kinds give null.
        /// </summary>
        public override Range GetIntersection(Range aRange) => aRange is CellsRange || aRange is TextRange ? (Range)aRange.Clone() : (Range)null;
        /// <summary>
        /// Merging keeps the cell range itself: the result is a fresh clone of this range, or null
        /// for other kinds.
        /// </summary>
        public override Range MergedWith(Range aRange) => aRange is CellsRange || aRange is TextRange ? (Range)Clone() : (Range)null;
        public override Range GetRangeRelativeTo(Range aRange) => new CellsRange();
        public override bool Adjoins(Range aRange) => false;
        public override bool Contains(Range aRange) => aRange is CellsRange || aRange is TextRange;
        /// <summary>
        /// Returns 0 against another cell range and -1 against anything else, so a cell range
        /// orders before every other kind.
        /// </summary>
        public override int CompareStart(Range aRange) => aRange is CellsRange ? 0 : -1;
        public override bool Equals(Range aRange) => aRange is CellsRange;
        public override object Clone() => new CellsRange();
        public override bool IsValid() => true;
        public override string ToString() => string.Format("CellsRange");
    }
}
