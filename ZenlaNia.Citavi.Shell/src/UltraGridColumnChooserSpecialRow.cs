/*
 * Describes extra column chooser entries, each with a key, a caption and a flag, and collects them
 * in a list that can find the entry for a grid column's key.
 */
using System;
using System.Collections.Generic;

namespace ZenlaNia.Citavi.Shell
{
	public class UltraGridColumnChooserSpecialRow
	{
		public UltraGridColumnChooserSpecialRow()
		{
			
		}
		public string Caption { get; set; }
		public bool IsProtectedAtBeginning { get; set; }
		public string Key { get; set; }
	}

	public class UltraGridColumnChooserSpecialRowCollection : List<UltraGridColumnChooserSpecialRow>
	{
		public UltraGridColumnChooserSpecialRowCollection()
		{
			
		}

		public UltraGridColumnChooserSpecialRowCollection(int capacity) : base(capacity)
		{

		}

		public UltraGridColumnChooserSpecialRow GetRow(Infragistics.Win.UltraWinGrid.UltraGridColumn column)
		{
			// Keys match by exact, case-sensitive ordinal comparison; Find yields null when no
			// entry matches.
			return this.Find((row) => row.Key.Equals(column.Key, StringComparison.Ordinal));
		}
	}
}
