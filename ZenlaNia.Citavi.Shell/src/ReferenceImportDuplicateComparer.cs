using Infragistics.Win.UltraWinGrid;
using System.Collections;
using System.Linq;

namespace ZenlaNia.Citavi.Shell
{
	/// <summary>
	/// Orders the duplicate column of the import form's grid by weight, not by text: no duplicate, duplicate
	/// among the imported references, duplicate in the project, duplicate in both.
	/// </summary>
	internal class ReferenceImportDuplicateComparer : IComparer
	{
		#region Constructors

		private ReferenceImportDuplicateComparer()
		{
		}

		#endregion

		#region Properties

		public static ReferenceImportDuplicateComparer Default { get; } = new ReferenceImportDuplicateComparer();

		#endregion

		#region Methods

		public int Compare(object x, object y)
		{
			return GetWeight(x).CompareTo(GetWeight(y));
		}

		static int GetWeight(object cell)
		{
			if (!((cell as UltraGridCell)?.Row?.ListObject is ReferenceImportDisplayItem item)) return -1;

			return (item.ImportDuplicates.Any() ? 1 : 0) + (item.ProjectDuplicates.Any() ? 2 : 0);
		}

		#endregion
	}
}
