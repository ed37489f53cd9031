/*
 * Orders ComboBoxHelper objects by Text using culture-sensitive string comparison. A null Text on
 * either side counts as equal.
 */
using System;
using System.Collections;

namespace ZenlaNia.Installer.Controls
{
	public class ComboBoxHelperComparer : IComparer
	{
		#region Methods

		public int Compare(object x, object y)
		{
			if (x.ToString() == null | y.ToString() == null)
				return 0;
			return ((ComboBoxHelper)x).Text.CompareTo(((ComboBoxHelper)y).Text);
		}

		#endregion
	}
}
