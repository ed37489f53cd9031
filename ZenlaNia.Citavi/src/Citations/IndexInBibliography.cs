/*
 * Represents a bibliography position as a main number plus an optional sub number. A sub of 0
 * marks a plain main entry; any other sub is printed as a letter after the main number. The public
 * API never changes an instance after construction, because the arithmetic operators build a new
 * object and change only the sub part when one is set, otherwise the main part. Equality, hashing
 * and ordering all compare the main part first and then the sub part. Relational operators and the
 * index difference return false or 0 when either side is null instead of throwing.
 */
using System;

namespace ZenlaNia.Citavi.Citations
{
	/// <summary>
	/// Implements a type for indices in bibliographies. Needed because of sub-indexable citations.
	/// </summary>
	public class IndexInBibliography: IComparable<IndexInBibliography>
	{
		#region Constructors

		/// <summary>
		/// No range check is made here, so zero or negative values are accepted, although
		/// subtraction never produces a value below 1.
		/// </summary>
		public IndexInBibliography(int mainIndex = 0, int subIndex = 0)
		{
			_mainIndex = mainIndex;
			_subIndex = subIndex;
		}

		#endregion // Constructors

		#region Properties

		/// <summary>
		/// Any non-zero sub, including a negative one, counts as a sub entry.
		/// </summary>
		public bool IsMainIndex => _subIndex == 0;
		public bool IsSubIndex => _subIndex != 0;

		public IndexInBibliographyType Type
		{
			get
			{
				return _subIndex == 0 ? IndexInBibliographyType.MainIndex : IndexInBibliographyType.SubIndex;
			}
		}

		public int MainIndex
		{
			get { return _mainIndex; }
			// Private setters are used only by the operators on a freshly built copy, so instances
			// already handed out keep their values.
			private set
			{
				if (value == _mainIndex)
					return;

				_mainIndex = value;
			}
		}
		private int _mainIndex;

		public int SubIndex
		{
			get { return _subIndex; }
			private set
			{
				if (value == _subIndex)
					return;

				_subIndex = value;
			}
		}
		private int _subIndex;

		#endregion // Properties

		#region Methods

		/// <summary>
		/// Requires exactly the same runtime type, then matches both parts, giving the same answer
		/// as the == operator for non-null instances.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (obj == null || GetType() != obj.GetType())
				return false;

			IndexInBibliography index = (IndexInBibliography)obj;
			if (MainIndex.Equals(index.MainIndex))
				return SubIndex.Equals(index.SubIndex);
			else
				return false;
		}

		/// <summary>
		/// XOR of both parts keeps equal indices hashing alike; swapped pairs such as main 1 sub 2
		/// and main 2 sub 1 both hash to 3.
		/// </summary>
		public override int GetHashCode()
		{
			return MainIndex.GetHashCode() ^ SubIndex.GetHashCode();
		}

		/// <summary>
		/// A main entry prints as its number, e.g. 12; a sub entry appends the letter that
		/// NumeralSystemConverter.ToLetter returns for the sub value.
		/// </summary>
		public override string ToString()
		{
			if (_subIndex == 0)
				return string.Format("{0}", _mainIndex);
			else
				return string.Format("{0}{1}", _mainIndex, NumeralSystemConverter.ToLetter(_subIndex, true));
		}

		#endregion // Methods

		#region IComparable interface implementation

		/// <summary>
		/// Null sorts before any instance. The main part decides first and the sub part only breaks
		/// ties, so main 3 comes before main 3 sub 1, which comes before main 4.
		/// </summary>
		public int CompareTo(IndexInBibliography other)
		{

			if (other == null)
				return 1;


			if (MainIndex == other.MainIndex)
			{
				if (SubIndex == other.SubIndex)
					return 0;
				else if (SubIndex > other.SubIndex)
					return 1;
				else
					return -1;
			}
			else if (MainIndex > other.MainIndex)
				return 1;
			else
				return -1;
		}

		#endregion

		#region Operators

		/// <summary>
		/// Compares values, not references, so two separate instances with the same parts are
		/// equal.
		/// </summary>
		public static bool operator ==(IndexInBibliography index1, IndexInBibliography index2)
		{
			// If both are null, or both are same instance, return true.
			if (Object.ReferenceEquals(index1, null))
			{
				return Object.ReferenceEquals(index2, null);
			}

			// If one is null, but not both, return false.
			if (Object.ReferenceEquals(index2, null))
			{
				return false;
			}

			// Return true if the fields match:
			return index1.MainIndex == index2.MainIndex && index1.SubIndex == index2.SubIndex;
		}

		public static bool operator !=(IndexInBibliography index1, IndexInBibliography index2)
		{
			// If both are null, or both are same instance, return false
			if (Object.ReferenceEquals(index1, null))
			{
				return !Object.ReferenceEquals(index2, null);
			}

			// If one is null, but not both, return true
			if (Object.ReferenceEquals(index2, null))
			{
				return true;
			}

			// Return false if the fields match:
			return index1.MainIndex != index2.MainIndex || index1.SubIndex != index2.SubIndex;
		}

		/// <summary>
		/// Adds to the sub part when one is set, otherwise to the main part: 5 + 1 gives 6, while 5
		/// sub 2 + 1 gives 5 sub 3. No lower bound is applied here.
		/// </summary>
		public static IndexInBibliography operator +(IndexInBibliography index, int num)
		{
			if (index == null)
				return null;

			IndexInBibliography newIndex = new IndexInBibliography(index.MainIndex, index.SubIndex);

			if (index.SubIndex == 0)
				newIndex.MainIndex = index.MainIndex + num;
			else
				newIndex.SubIndex = index.SubIndex + num;

			return newIndex;
		}

		/// <summary>
		/// Works like + but clamps the changed part to at least 1: main 2 - 5 gives main 1, and 4
		/// sub 3 - 1 gives 4 sub 2.
		/// </summary>
		public static IndexInBibliography operator -(IndexInBibliography index, int num)
		{
			if (index == null)
				return null;

			IndexInBibliography newIndex = new IndexInBibliography(index.MainIndex, index.SubIndex);

			if (index.SubIndex == 0)
			{
				int tempNum = index.MainIndex - num;
				// Must be larger-equals 1 
				if (tempNum < 1)
					tempNum = 1;

				newIndex.MainIndex = tempNum;
			}
			else
			{
				int tempNum = index.SubIndex - num;
				// Must be larger-equals 1 
				if (tempNum < 1)
					tempNum = 1;

				newIndex.SubIndex = tempNum;
			}

			return newIndex;
		}

		/// <summary>
		/// Distance in steps: for two main entries it is the main difference (7 - 4 = 3), and
		/// within one main number it is the sub difference. Different mains with any sub part set
		/// throw.
		/// </summary>
		public static int operator -(IndexInBibliography index1, IndexInBibliography index2)
		{
			if (index1 == null || index2 == null)
				return 0;

			if (index1.SubIndex == 0 && index2.SubIndex == 0)
				return index1.MainIndex - index2.MainIndex;
			else if (index1.MainIndex == index2.MainIndex)
				return index1.SubIndex - index2.SubIndex;
			else
				throw new InvalidOperationException(string.Format("IndexInBibliography: Not a valid operation '{0}-{1}'.\r\nDifference between two indices that differ on both main and sub index is not defined.",
					index1.ToString(), index2.ToString()));
		}

		/// <summary>
		/// Builds a new instance through +, so the variable is rebound while other references to
		/// the old object keep its value.
		/// </summary>
		public static IndexInBibliography operator ++(IndexInBibliography index)
		{
			if (index == null)
				return null;

			index += 1;
			return index;
		}

		/// <summary>
		/// Goes through the clamping -, so decrementing main 1 leaves it at 1.
		/// </summary>
		public static IndexInBibliography operator --(IndexInBibliography index)
		{
			if (index == null)
				return null;

			index -= 1;
			return index;
		}

		/// <summary>
		/// When both mains match, the subs are compared; otherwise the mains decide. A null on
		/// either side gives false.
		/// </summary>
		public static bool operator >(IndexInBibliography index1, IndexInBibliography index2)
		{
			if (index1 == null || index2 == null)
				return false;

			if (index1.SubIndex == 0 && index2.SubIndex == 0)
				return index1.MainIndex > index2.MainIndex;
			else if (index1.MainIndex != index2.MainIndex)
				return index1.MainIndex > index2.MainIndex;
			else
				return index1.SubIndex > index2.SubIndex;
		}

		public static bool operator <(IndexInBibliography index1, IndexInBibliography index2)
		{
			if (index1 == null || index2 == null)
				return false;

			if (index1.SubIndex == 0 && index2.SubIndex == 0)
				return index1.MainIndex < index2.MainIndex;
			else if (index1.MainIndex != index2.MainIndex)
				return index1.MainIndex < index2.MainIndex;
			else
				return index1.SubIndex < index2.SubIndex;
		}

		/// <summary>
		/// With a null operand this also gives false, so a &gt;= b is not the same as !(a &lt; b)
		/// when null is involved.
		/// </summary>
		public static bool operator >=(IndexInBibliography index1, IndexInBibliography index2)
		{
			if (index1 == null || index2 == null)
				return false;

			if (index1.SubIndex == 0 && index2.SubIndex == 0)
				return index1.MainIndex >= index2.MainIndex;
			else if (index1.MainIndex != index2.MainIndex)
				return index1.MainIndex >= index2.MainIndex;
			else
				return index1.SubIndex >= index2.SubIndex;
		}

		/// <summary>
		/// Serves as the loop bound when Rangify expands a short span into single indices.
		/// </summary>
		public static bool operator <=(IndexInBibliography index1, IndexInBibliography index2)
		{
			if (index1 == null || index2 == null)
				return false;

			if (index1.SubIndex == 0 && index2.SubIndex == 0)
				return index1.MainIndex <= index2.MainIndex;
			else if (index1.MainIndex != index2.MainIndex)
				return index1.MainIndex <= index2.MainIndex;
			else
				return index1.SubIndex <= index2.SubIndex;
		}

		#endregion // Operators
	}
}
