/*
 * States of automatic saving: idle, debouncing, saving, saved, or an error.
 */
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Controls;
using Infragistics.Win.UltraWinToolbars;
using System.Security;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell
{
	internal enum AutoSaveState
	{
		Idle,
		Debouncing,
		Saving,
		Saved,
		Error
	}
}
