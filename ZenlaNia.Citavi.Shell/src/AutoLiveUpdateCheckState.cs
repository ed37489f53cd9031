/*
 * Tracks an automatic live update check as unchecked, in progress or done.
 */
using ZenlaNia.Logging;
using System.IO.Compression;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell
{
	internal enum AutoLiveUpdateCheckState
	{
		UnChecked,
		Checking,
		Checked
	}
}
