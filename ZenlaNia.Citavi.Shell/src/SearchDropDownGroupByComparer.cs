/*
 * Orders the search field drop-down's group-by rows by a fixed rank of their heading text. Common
 * fields come first, then other fields, then the "Feldbeschriftungen" heading, then any other
 * heading. A single shared instance is exposed through Default.
 */
using Infragistics.Win.UltraWinGrid;
using ZenlaNia.Resources;
using System.Collections;

namespace ZenlaNia.Citavi.Shell
{
	internal class SearchDropDownGroupByComparer : IComparer
	{
		#region Constructors

		private SearchDropDownGroupByComparer()
		{

		}

		#endregion

		#region Properties

		public static SearchDropDownGroupByComparer Default
		{
			get { return _default; }
		}

		#endregion

		#region Methods

		/// <summary>
		/// Anything that is not a group-by row sorts before rows, and two non-rows compare equal.
		/// Rows of the same rank compare equal.
		/// </summary>
		public int Compare(object x, object y)
		{
			var rowX = x as UltraGridGroupByRow;
			var rowY = y as UltraGridGroupByRow;

			if (rowX == null)
			{
				if (rowY == null)
				{
					return 0;
				}
				else
				{
					return -1;
				}
			}
			else if (rowY == null)
			{
				return 1;
			}

			return GetCompareIndex(rowX.Description).CompareTo(GetCompareIndex(rowY.Description));
		}

		private int GetCompareIndex(string description)
		{
			// Headings are matched by exact equality with resource strings, so ranks follow the
			// current resource text. A description equal to the other-fields string gets 1 and
			// sorts after common fields at 0.
			if (description == Strings.SearchFieldDropDownForm_GroupHeader_CommonFields)
			{
				return 0;
			}
			else if (description == Strings.SearchFieldDropDownForm_GroupHeader_OtherFields)
			{
				return 1;
			}
			else if (description == "Feldbeschriftungen")
			{
				return 2;
			}
			else
			{
				return 3;
			}
		}

		#endregion

		#region Fields

		private static SearchDropDownGroupByComparer _default = new SearchDropDownGroupByComparer();

		#endregion
	}
}
