/*
 * Attachment actions offered by the local file dialog, combinable as bit flags.
 */
using System;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell
{
	/// <summary>
	/// Each value is its own bit, so Copy | Link gives 17.
	/// </summary>
	[Flags]
	public enum CommonLocalFileDialogAttachmentActions
	{
		Copy = 1,
		CopyAndRename = 2,
		Move = 4,
		MoveAndRename = 8,
		Link = 16
	}
}
