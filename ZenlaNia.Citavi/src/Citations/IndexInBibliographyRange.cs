/*
 * Holds a span between two bibliography indices and prints it with configurable range characters.
 * The EndIndex setter accepts two kinds of span and throws ApplicationException for any other. A
 * span may stay within one main number with the end sub not below the start sub. It may also run
 * across main numbers when both subs are 0. Rangify walks a list of indices, merges consecutive
 * ones into spans, and emits a span whole only when it is long enough; otherwise it emits one
 * single-index range per member.
 */
using System;
using System.Collections.Generic;

namespace ZenlaNia.Citavi.Citations
{
	/// <summary>
	/// Implements a type for a range of indices. Ranges trivially only can be created within main index or within sub indices of one main index. Other ranges do not make sense.
	/// </summary>
	public class IndexInBibliographyRange
	{
		#region Constructors

		/// <summary>
		/// The start is set first because the EndIndex setter validates against StartIndex; a null
		/// end leaves the range as a single index.
		/// </summary>
		public IndexInBibliographyRange(IndexInBibliography startIndex, IndexInBibliography endIndex = null)
		{
			_startIndex = startIndex;
			EndIndex = endIndex;
		}

		/// <summary>
		/// Single-value range, e.g. 4 becomes 4 to 4.
		/// </summary>
		public IndexInBibliographyRange(int startIndex) : this(startIndex, startIndex)
		{
		}

		public IndexInBibliographyRange(int startIndex, int endIndex)
		{
			_startIndex = new IndexInBibliography(startIndex);
			EndIndex = new IndexInBibliography(endIndex);
		}

		#endregion // Constructors

		#region Properties

		public IndexInBibliography StartIndex
		{
			get
			{
				// Lazily creates a 0/0 index when none was given, so reads never return null.
				if (_startIndex == null)
					_startIndex = new IndexInBibliography();

				return _startIndex;
			}
			private set { _startIndex = value; }
		}
		private IndexInBibliography _startIndex;

		public IndexInBibliography EndIndex
		{
			get
			{
				// An unset end falls back to the start; if the start is also unset, one 0/0 index
				// is created and shared by both.
				if (_endIndex == null && _startIndex == null)
				{
					_startIndex = new IndexInBibliography();
					_endIndex = _startIndex;
				}
				else if (_endIndex == null && _startIndex != null)
					_endIndex = _startIndex;

				return _endIndex;
			}
			set
			{
				// Uses value equality through ==, so assigning an equal index skips validation.
				if (value == _endIndex)
					return;

				if (value == null)
				{
					_endIndex = _startIndex;
					return;
				}

				// Example: with start 3 sub 2, end 3 sub 4 is accepted and 3 sub 1 throws; with
				// start 3, end 5 is accepted only if both subs are 0; any end with a smaller main
				// throws.
				if (value.MainIndex == StartIndex.MainIndex)
				{
					if (value.SubIndex < StartIndex.SubIndex)
						throw new ApplicationException(string.Format("IndexInBibliographyRange: Not a valid range '{0}-{1}'.\r\nFor a sub index range, the end sub index needs to be larger than or equal to the start sub index.", StartIndex.ToString(), value.ToString()));
				}
				else if (value.MainIndex > StartIndex.MainIndex)
				{
					if (value.SubIndex != 0 || StartIndex.SubIndex != 0)
						throw new ApplicationException(string.Format("IndexInBibliographyRange: Not a valid range '{0}-{1}'.\r\nFor a main index range, the sub indices of both start and end index must be 0.", StartIndex.ToString(), value.ToString()));
				}
				else if (value.MainIndex < StartIndex.MainIndex)
					throw new ApplicationException(string.Format("IndexInBibliographyRange: Not a valid range '{0}-{1}'.\r\nFor a main index range, the end main index needs to be larger than or equal to the start main index.", StartIndex.ToString(), value.ToString()));

				_endIndex = value;
			}
		}
		private IndexInBibliography _endIndex;

		/// <summary>
		/// Reports the stored flag only for a sub-index range; setting true on a main range is
		/// ignored, while false is stored in either case.
		/// </summary>
		public bool IsFullSubIndexRange
		{
			get
			{
				if (RangeType != IndexInBibliographyRangeType.SubIndexRange)
					return false;

				return _isFullSubIndexRange;
			}
			set
			{
				if (value && RangeType != IndexInBibliographyRangeType.SubIndexRange)
					return;

				_isFullSubIndexRange = value;
			}
		}
		private bool _isFullSubIndexRange;

		public IndexInBibliographyRangeType RangeType
		{
			// Decided by the main parts alone, so a single main index with both subs 0 also counts
			// as a sub-index range.
			get { return StartIndex.MainIndex.Equals(EndIndex.MainIndex) ? IndexInBibliographyRangeType.SubIndexRange : IndexInBibliographyRangeType.MainIndexRange; }
		}

		#endregion // Properties

		#region Methods

		public override string ToString()
		{
			return ToString("-", "-");
		}

		public string ToString(string rangeCharacters)
		{
			return ToString(rangeCharacters, rangeCharacters);
		}

		/// <summary>
		/// A main range prints only main numbers, e.g. 4-7; a sub range prints full indices with
		/// their letters. Equal ends print once.
		/// </summary>
		public string ToString(string rangeCharactersMain, string rangeCharactersSub)
		{
			switch (RangeType)
			{
				case IndexInBibliographyRangeType.MainIndexRange:
					if (StartIndex == EndIndex)
						return string.Format("{0}", StartIndex.MainIndex.ToString());
					else
						return string.Format("{0}{1}{2}", StartIndex.MainIndex.ToString(), rangeCharactersMain, EndIndex.MainIndex.ToString());
				case IndexInBibliographyRangeType.SubIndexRange:
				default:
					if (StartIndex == EndIndex)
						return string.Format("{0}", StartIndex.ToString());
					else
						return string.Format("{0}{1}{2}", StartIndex.ToString(), rangeCharactersSub, EndIndex.ToString());
			}
		}

		#endregion // Methods

		#region Static Methods

		/// <summary>
		/// Uses a minimum delta of 2 for both kinds, so 4,5,6 becomes 4-6, while 4,5 comes out as
		/// two single ranges.
		/// </summary>
		public static IEnumerable<IndexInBibliographyRange> Rangify(IEnumerable<IndexInBibliography> indexList)
		{
			return Rangify(indexList, 2, 2);
		}

		public static IEnumerable<IndexInBibliographyRange> Rangify(IEnumerable<IndexInBibliography> indexList, int intDelta)
		{
			return Rangify(indexList, intDelta, intDelta);
		}

		/// <summary>
		/// Runs lazily through yield, so the list is read only when the result is enumerated. An
		/// index joins the open span only when it follows the span end by one step of -, so
		/// unsorted input or gaps close the span. Empty input yields nothing.
		/// </summary>
		public static IEnumerable<IndexInBibliographyRange> Rangify(IEnumerable<IndexInBibliography> indexList, int minDeltaMain, int minDeltaSub)
		{
			IndexInBibliographyRange temp = null;

			foreach (IndexInBibliography current in indexList)
			{
				if (temp == null)
				{
					temp = new IndexInBibliographyRange(current, current);
					continue;
				}

				// Because current - 1 clamps at 1, the predecessor of main 1 or sub 1 is the index
				// itself, so a repeated 1 is absorbed into the open span.
				if (temp.EndIndex == current - 1)
				{
					temp.EndIndex = current;
					continue;
				}

				// A long enough span is emitted whole; for 4 to 6 the difference is 2.
				if (temp.RangeType == IndexInBibliographyRangeType.MainIndexRange &&
					temp.EndIndex - temp.StartIndex >= minDeltaMain)
				{
					yield return temp;
				}
				else if (temp.RangeType == IndexInBibliographyRangeType.SubIndexRange &&
					(temp.EndIndex - temp.StartIndex >= minDeltaSub))
				{
					yield return temp;
				}
				else
				{
					// A span that is too short is emitted member by member, stepping with ++ from
					// the start up to the end.
					IndexInBibliography runningIterator = temp.StartIndex;

					while (runningIterator <= temp.EndIndex)
					{
						yield return new IndexInBibliographyRange(runningIterator, runningIterator);
						++runningIterator;
					}
				}
				// temp needs to be overridden anyway
				// if only one citation was collected until now
				temp = new IndexInBibliographyRange(current, current);
			}

			// Flushes the last open span with the same rules, since inside the loop a span is only
			// emitted once a later index breaks it.
			if (temp != null)
			{
				if (temp.RangeType == IndexInBibliographyRangeType.MainIndexRange &&
					temp.EndIndex - temp.StartIndex >= minDeltaMain)
				{
					yield return temp;
				}
				else if (temp.RangeType == IndexInBibliographyRangeType.SubIndexRange &&
					(temp.EndIndex - temp.StartIndex >= minDeltaSub))
				{
					yield return temp;
				}
				else
				{
					IndexInBibliography runningIterator = temp.StartIndex;

					while (runningIterator <= temp.EndIndex)
					{
						yield return new IndexInBibliographyRange(runningIterator, runningIterator);
						++runningIterator;
					}
				}
			}
		}

		#endregion // Static Methods
	}
}
