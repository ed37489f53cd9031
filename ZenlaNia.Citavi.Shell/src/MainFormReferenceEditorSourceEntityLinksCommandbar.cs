/*
 * Wraps a source entity links toolbar and adds no menu lookup beyond the base Commandbar.
 */
using Infragistics.Win.UltraWinToolbars;
using ZenlaNia.Controls;

namespace ZenlaNia.Citavi.Shell
{
	public class MainFormReferenceEditorSourceEntityLinksCommandbar : Commandbar
	{
		#region Constructors

		internal MainFormReferenceEditorSourceEntityLinksCommandbar(UltraToolbar toolbar) : base(toolbar)
		{
		}
		#endregion
	}
}
