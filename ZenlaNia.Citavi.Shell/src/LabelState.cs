/*
 * Bit flags recording which of two labels are set.
 */
using System;
using ZenlaNia.Controls;
using System.Windows.Forms;
using ZenlaNia.Citavi.Citations;
using System.Security.AccessControl;
using System.Security.Cryptography;
using System.Drawing.Drawing2D;
using System.ComponentModel.Design;
using ZenlaNia.Citavi.Shell.Controls;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win;

namespace ZenlaNia.Citavi.Shell
{
	/// <summary>
	/// None is 0, Label1 is 1 and Label2 is 2, so both labels together give 3.
	/// </summary>
	[Flags]
	internal enum LabelState
	{
		None = 0,
		Label1 = 1 << 0,
		Label2 = 1 << 1
	}
}
