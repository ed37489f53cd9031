/*
 * Context for communicating permissions: unknown, file or license.
 */
using ZenlaNia.Drawing;
using System.Windows.Forms;
using ZenlaNia.Citavi.Shell.Controls;


namespace ZenlaNia.Citavi.Shell
{
	internal enum CommunicatePermissionsContext
	{
		Unknown,
		File,
		License
	}
}
