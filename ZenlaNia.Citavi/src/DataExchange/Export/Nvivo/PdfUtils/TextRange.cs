/*
 * A text span given by a start position and a length, with the overlap, merge, containment and
 * ordering operations of the Range base type. The end is exclusive: start 5 with length 3 gives
 * EndPosition 8. A CellsRange argument counts as overlapping any text range. Two list helpers fold
 * overlapping spans together and intersect two lists.
 */
using System;
using System.Collections.Generic;

namespace ZenlaNia.Citavi.DataExchange.Export.Nvivo.PdfUtils
{
	[Serializable]
	public class TextRange : Range
	{
		#region Fields

		internal int myStartPosition;
		internal int myLength;

		#endregion

		#region Constructors

		public TextRange()
			: base()
		{ }

		public TextRange(int aStartPosition, int aLength)
			: base()
		{
			myStartPosition = aStartPosition;
			myLength = aLength;
		}

		#endregion

		#region Properties

		public int StartPosition
		{
			get
			{
				return myStartPosition;
			}
			set
			{
				// The inherited mySyncDatabase flag is cleared only when the value actually
				// changes; setting the same start keeps it.
				if (value != myStartPosition)
				{
					myStartPosition = value;
					mySyncDatabase = false;
				}
			}
		}

		public int Length
		{
			get
			{
				return myLength;
			}
			set
			{
				if (value != myLength)
				{
					myLength = value;
					mySyncDatabase = false;
				}
			}
		}

		public int EndPosition
		{
			get
			{
				return myStartPosition + myLength;
			}
		}

		#endregion

		#region Overrides

		public override bool IsEmpty
		{
			get
			{
				return (myLength <= 0);
			}
		}

		#endregion

		#region Static methods

		public static int CompareStarts(TextRange aRangeX, TextRange aRangeY)
		{
			return aRangeX.CompareStart(aRangeY);
		}

		/// <summary>
		/// Builds a list of contiguous ranges from a given list.
		/// Two or more overlapping ranges are added as a single range.
		/// </summary>
		public static List<Range> CalculateContiguousRanges(List<TextRange> aTextRangeList)
		{
			// An empty input returns an empty list.
			var aReturnsRangeList = new List<Range>();
			// Sorts the caller's list in place by start position, and the merge pass depends on
			// this order.
			aTextRangeList.Sort(CompareStarts);

			int previousRangeStartPosition = 0;
			int previousRangeEndPosition = 0;

			for (int i = 0; i < aTextRangeList.Count; i++)
			{
				// Only ranges starting at or after the end of the last merged range open a new
				// one; ranges that start earlier were already absorbed.
				if (aTextRangeList[i].StartPosition >= previousRangeStartPosition)
				{
					previousRangeStartPosition = aTextRangeList[i].StartPosition;
					previousRangeEndPosition = aTextRangeList[i].EndPosition;

					// It is needed to iterate from the beginning until we find no more lineboxes that can be merged with the current one
					for (int c = 0; c < aTextRangeList.Count; c++)
					{
						// Extends the end over any range that starts at or before it and reaches
						// further, so touching ranges merge too. For example, spans 0-5, 3-8 and
						// 10-12 give 0-8 and 10-12, while 0-5 and 5-7 give 0-7.
						if (aTextRangeList[c].StartPosition <= previousRangeEndPosition && aTextRangeList[c].EndPosition > previousRangeEndPosition)
						{
							previousRangeEndPosition = aTextRangeList[c].EndPosition;
						}
					}
					aReturnsRangeList.Add(new TextRange(previousRangeStartPosition, previousRangeEndPosition - previousRangeStartPosition));

					previousRangeStartPosition = previousRangeEndPosition;
				}
			}
			return aReturnsRangeList;
		}

		/// <summary>
		/// Cuts the line at every start and end from both lists, then keeps each segment that lies
		/// inside some range of each list. For example, 0-10 against 5-15 gives the cuts 0, 5, 10
		/// and 15, and only 5-10 is kept. Adjacent kept segments are not joined.
		/// </summary>
		public static List<TextRange> GetIntersection(List<TextRange> aTextRangeList1, List<TextRange> aTextRangeList2)
		{
			var intersectionRanges = new List<TextRange>();

			// Merge all positions from both lists into a single list of positions
			var allPositions = new HashSet<int>();

			foreach (var range in aTextRangeList1)
			{
				int start = range.StartPosition;
				int end = range.EndPosition;

				if (!allPositions.Contains(start))
				{
					allPositions.Add(start);
				}

				if (!allPositions.Contains(end))
				{
					allPositions.Add(end);
				}
			}

			foreach (var range in aTextRangeList2)
			{
				int start = range.StartPosition;
				int end = range.EndPosition;

				if (!allPositions.Contains(start))
				{
					allPositions.Add(start);
				}

				if (!allPositions.Contains(end))
				{
					allPositions.Add(end);
				}
			}

			var sortedPositions = new List<int>(allPositions);
			sortedPositions.Sort();

			// Find intersections based on sorted positions
			for (int i = 0; i < sortedPositions.Count - 1; i++)
			{
				// Positions are distinct, so each segment has positive length; fewer than two
				// positions yield no segments.
				int startPos = sortedPositions[i];
				int endPos = sortedPositions[i + 1];

				var range = new TextRange(startPos, endPos - startPos);

				bool isInList1 = false;
				bool isInList2 = false;

				foreach (var rangeInList1 in aTextRangeList1)
				{
					if (rangeInList1.Contains(range))
					{
						isInList1 = true;
						break;
					}
				}

				if (isInList1)
				{
					foreach (var rangeInList2 in aTextRangeList2)
					{
						if (rangeInList2.Contains(range))
						{
							isInList2 = true;
							break;
						}
					}

					if (isInList2)
					{
						intersectionRanges.Add(range);
					}
				}
			}

			return intersectionRanges;
		}

		#endregion

		#region Overrides

		/// <summary>
		/// Overlap is strict, so ranges that only touch, such as 0-5 and 5-8, do not intersect;
		/// Adjoins covers that case. Any other kind of range gives false.
		/// </summary>
		public override bool Intersects(Range aRange)
		{
			var aCellsRange = aRange as CellsRange;

			if (aCellsRange != null)
				return true;


			var aTextRange = aRange as TextRange;

			if (aTextRange == null)
				return false;

			return (EndPosition > aTextRange.myStartPosition) && (aTextRange.EndPosition > myStartPosition);
		}

		public override bool CanMergeWith(Range aRange)
		{
			return Intersects(aRange) || Adjoins(aRange);
		}

		public override Range GetIntersection(Range aRange)
		{
			if (Intersects(aRange))
			{
				var aCellsRange = aRange as CellsRange;

				if (aCellsRange != null)
					return Clone() as Range;


				var aTextRange = aRange as TextRange;
				// Intersects above guarantees overlap, so end exceeds start; 0-10 with 5-15 gives
				// 5-10.
				int start = Math.Max(StartPosition, aTextRange.StartPosition);
				int end = Math.Min(EndPosition, aTextRange.EndPosition);
				return new TextRange(start, end - start);
			}
			else
			{
				return null;
			}
		}

		public override Range MergedWith(Range aRange)
		{
			if (CanMergeWith(aRange))
			{
				var aCellsRange = aRange as CellsRange;

				// Merging with a CellsRange returns a copy of the cells range, not of this one.
				if (aCellsRange != null)
					return aRange.Clone() as Range;


				var aTextRange = aRange as TextRange;
				// The result covers both spans; 0-5 with 5-8 merges to 0-8 because adjoining
				// ranges count as mergeable.
				int start = Math.Min(StartPosition, aTextRange.StartPosition);
				int end = Math.Max(EndPosition, aTextRange.EndPosition);
				return new TextRange(start, end - start);
			}
			else
			{
				return null;
			}
		}

		public override Range GetRangeRelativeTo(Range aRange)
		{
			var aTextRange = aRange as TextRange;

			if (aTextRange != null)
			{
				// The start is shifted by the other range's start and the length is kept, so 12-15
				// relative to a range at 10 gives 2-5. The result is null if this range starts
				// earlier or the argument is not a text range.
				int newStart = StartPosition - aTextRange.StartPosition;
				int newLength = Length;

				if (newStart >= 0)
					return new TextRange(newStart, newLength);
			}

			return null;
		}

		public override bool Adjoins(Range aRange)
		{
			var aTextRange = aRange as TextRange;

			if (aTextRange != null)
			{
				return (myStartPosition == aTextRange.EndPosition) || (EndPosition == aTextRange.myStartPosition);
			}
			return false;
		}

		public override bool Contains(Range aRange)
		{
			var aTextRange = aRange as TextRange;

			if (aTextRange != null)
			{
				// Both ends are inclusive, so a range contains itself.
				return (StartPosition <= aTextRange.StartPosition) && (EndPosition >= aTextRange.EndPosition);
			}
			return false;
		}

		public override int CompareStart(Range aRange)
		{
			var aTextRange = aRange as TextRange;
			// A non-text argument always yields -1.
			if (aTextRange == null)
				return -1;

			return StartPosition.CompareTo(aTextRange.StartPosition);
		}

		public override bool Equals(Range aRange)
		{
			var aTextRange = aRange as TextRange;
			if (aTextRange == null)
				return false;
			return (StartPosition == aTextRange.StartPosition) && (Length == aTextRange.Length);
		}

		public override object Clone()
		{
			return new TextRange(StartPosition, Length);
		}

		/// <summary>
		/// Requires a non-negative start and a positive length, which is stricter than IsEmpty.
		/// </summary>
		public override bool IsValid()
		{
			return (myStartPosition >= 0) && (myLength > 0);
		}

		public override string ToString()
		{
			return string.Format("TextRange: {0} to {1}", StartPosition, EndPosition);
		}

		#endregion

		#region Comparison

		/// <summary>
		/// Orders by start, then by end, so at equal starts the shorter range comes first.
		/// </summary>
		public int CompareTo(TextRange anOther)
		{
			int cmp = myStartPosition.CompareTo(anOther.StartPosition);
			if (cmp != 0)
				return cmp;

			return (EndPosition.CompareTo(anOther.EndPosition));
		}
		#endregion
	}
}
