/*
 * Outcomes of the category text editor drop-down: illegal input, a duplicate, using the selected
 * category, or adding or inserting a category.
 */
using ZenlaNia.Citavi.Citations;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell
{
	internal enum CategoryTextEditorDropDownFormResultInfo
	{
		Illegal,
		IllegalClassificationTooHigh,
		IllegalClassificationTooDeep,
		UseSelectedCategory,
		Duplicate,
		AddCategory,
		InsertCategory,
		AddCategoryNameMissing,
		InsertCategoryNameMissing
	}
}
