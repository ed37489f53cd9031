/*
 * Result of the new import dialog, either Add or Clear. Add is 0, the enum's default value.
 */
using Microsoft.Office.Interop.Word;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Citavi.Shell.Controls;
using ZenlaNia.Collections;
using ZenlaNia.Citavi.Properties;
using Infragistics.Win.UltraWinTree;
using System.Windows.Forms;
using ZenlaNia.Controls;
using Infragistics.Win.UltraWinGrid;
using ZenlaNia.Drawing;

namespace ZenlaNia.Citavi.Shell
{
	public enum NewImportDialogResult
	{
		Add,
		Clear
	}
}
