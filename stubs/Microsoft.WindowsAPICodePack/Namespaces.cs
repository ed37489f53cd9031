// Stands in for types of the Windows API Code Pack namespaces that the program imports
// (Microsoft.WindowsAPICodePack.Dialogs.Controls, .Shell, .Taskbar) but whose members it does not call.
namespace Microsoft.WindowsAPICodePack.Dialogs.Controls
{
	/// <summary>Base of the controls a common file dialog can host.</summary>
	public abstract class CommonFileDialogControl
	{
		public string Name { get; set; }
		public string Text { get; set; }
	}
}

namespace Microsoft.WindowsAPICodePack.Shell
{
	/// <summary>How a shell item's name is given.</summary>
	public enum DisplayNameType
	{
		Default = 0,
		RelativeToParent = -2147385343,
		RelativeToParentAddressBar = -2147352575,
		RelativeToDesktop = -2147319808,
		RelativeToParentEditing = -2147282943,
		FileSystemPath = -2147123200,
		Url = -2147057664
	}
}

namespace Microsoft.WindowsAPICodePack.Taskbar
{
	/// <summary>The states of a taskbar button's progress bar.</summary>
	public enum TaskbarProgressBarState
	{
		NoProgress = 0,
		Indeterminate = 1,
		Normal = 2,
		Error = 4,
		Paused = 8
	}
}
