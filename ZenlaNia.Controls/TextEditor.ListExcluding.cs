/*
 * Fills the list from an enum and then drops given values. An item is compared by its
 * ComboBoxHelper Value when it is one, or as itself otherwise.
 */
using System;
using System.Globalization;
using System.Linq;

namespace ZenlaNia.Controls
{
	/// <summary>Enum list items with some values left out (obsolete or internal ones).</summary>
	public partial class TextEditor
	{
		public void SetListItemsFromEnum(Type enumType, CultureInfo culture)
		{
			SetListItemsFromEnum(enumType, false, culture);
		}

		public void SetListItemsFromEnum<T>(Type enumType, bool sort, params T[] excludedValues)
		{
			SetListItemsFromEnum(enumType, sort, CultureInfo.CurrentUICulture, excludedValues);
		}

		public void SetListItemsFromEnum<T>(Type enumType, bool sort, CultureInfo culture, params T[] excludedValues)
		{
			SetListItemsFromEnum(enumType, sort, culture);
			if (excludedValues == null || excludedValues.Length == 0) return;
			// object.Equals also compares types, so a boxed int 3 does not match an enum member
			// whose value is 3.
			ListItems = ListItems.Where(item => !excludedValues.Any(excluded => Equals(excluded, (item as ComboBoxHelper)?.Value ?? item))).ToList();
		}
	}
}
