/*
 * Sets the visibility, enabled state, icon and caption of the preview control's toolbar and menu
 * tools from its current state. The inputs are the active preview type, the control style, the
 * project and its write permission, and the active URI, location and knowledge item. Each method
 * only reads these fields and writes to tools in toolbarsManager, looked up by string key, and
 * none returns a value. For the "Open" tool, some methods change the shared properties of the
 * keyed tool, while others change the instance inside a given menu or toolbar.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Windows.Forms.Integration;

using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;

using Microsoft.WindowsAPICodePack.Shell;

using ZenlaNia.Citavi;

using ZenlaNia.Collections;

using ZenlaNia.Controls;


using Properties = ZenlaNia.Citavi.Shell.Properties;

using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Shell.Controls.Preview
{
	public partial class PreviewControl : CitaviUserControl, IObserveChildControls
	{
		#region Methods
		/// <summary>
		/// Shown only for a PDF preview in KnowledgeItemPreview style, and then only while the PDF
		/// view is not showing its password control.
		/// </summary>
		void UpdateToolGoToPreviousAnnotation()
		{
			switch (_activePreviewType)
			{
				case PreviewType.Pdf:
					switch (Style)
					{
						case PreviewControlStyle.KnowledgeItemPreview:
							toolbarsManager.Tools["GoToPreviousAnnotation"].SharedProps.Visible = !_pdfViewControl.IsPasswordControlActive;
							break;
						default:
							toolbarsManager.Tools["GoToPreviousAnnotation"].SharedProps.Visible = false;
							break;
					}
					break;
				default:
					toolbarsManager.Tools["GoToPreviousAnnotation"].SharedProps.Visible = false;
					break;
			}
		}

		void UpdateToolsCopyAndMoveToProject()
		{
			// With no project, no write permission or an OrganizateLittera project, both tools are
			// hidden and disabled and no file checks run.
			if (Project == null || !HasWritePermissions || CurrentProjectType == ProjectType.OrganizateLittera)
			{
				toolbarsManager.Tools["CopyToProject"].SharedProps.Visible = false;
				toolbarsManager.Tools["CopyToProject"].SharedProps.Enabled = false;

				toolbarsManager.Tools["MoveToProject"].SharedProps.Visible = false;
				toolbarsManager.Tools["MoveToProject"].SharedProps.Enabled = false;
				return;
			}

			switch (_activePreviewType)
			{
				case PreviewType.FileEntryPage:
				case PreviewType.FileTypeNotSupported:
				case PreviewType.ImageViewer:
				case PreviewType.ImageViewerEntryPage:
				case PreviewType.MediaPlayerEntryPage:
				case PreviewType.Pdf:
				case PreviewType.WindowsPreviewEntryPage:
				case PreviewType.WindowsPreview:
					toolbarsManager.Tools["CopyToProject"].SharedProps.Visible = true;
					toolbarsManager.Tools["MoveToProject"].SharedProps.Visible = true;

					// Copy needs an address owner and a file URI, and move also needs the file to
					// be outside the preview cache, so move can be true only when copy is true.
					bool copyToProject = _addressOwner != null && _activeUri != null && _activeUri.IsFile;
					bool moveToProject = copyToProject && !PreviewFileCache.IsCacheFile(_activeUri);

					if (copyToProject || moveToProject)
					{
						var fi = new FileInfo(_activeUri.GetLocalPathSafe());

						// A file in this project's recycle bin can't be copied, and move keeps the
						// value it had.
						if (fi.Directory.IsBelowFolder(Project.Addresses.GetFolderPath(CitaviFolder.RecycleBin)))
						{
							copyToProject = false;
							moveToProject = moveToProject;
						}
						else if (fi.Directory.IsBelowFolder(Project.Addresses.GetFolderPath(CitaviFolder.Attachments)))
						{
							// A file already in this project's attachments folder allows neither
							// copy nor move.
							copyToProject = false;
							moveToProject = false;
						}
						else if (fi.Directory.FullName.IndexOf("Citavi Attachments", StringComparison.OrdinalIgnoreCase) != -1)
						{
							// This is a case-insensitive substring test on the full folder path.
							// For example, "D:\X\Citavi Attachments\RecycleBin" disables copy and
							// keeps move, while "D:\X\Citavi Attachments\Sub" keeps copy and
							// disables move.
							if (fi.Directory.FullName.IndexOf("RecycleBin", StringComparison.OrdinalIgnoreCase) != -1)
							{
								copyToProject = false;
								moveToProject = moveToProject;
							}
							else
							{
								copyToProject = copyToProject;
								moveToProject = false;
							}
						}
					}

					// For the listed preview types both tools stay visible, so a failed check
					// leaves them shown but disabled.
					toolbarsManager.Tools["CopyToProject"].SharedProps.Enabled = copyToProject;
					toolbarsManager.Tools["MoveToProject"].SharedProps.Enabled = moveToProject;
					break;
				default:
					// Only visibility is changed here, and the Enabled values are left as they
					// were.
					toolbarsManager.Tools["CopyToProject"].SharedProps.Visible = false;
					toolbarsManager.Tools["MoveToProject"].SharedProps.Visible = false;
					break;
			}
		}

		/// <summary>
		/// Reads _activeUri without a null check, so it assumes a URI is set before it is called.
		/// </summary>
		void UpdateTool_PdfContextMenuOpen()
		{
			var openTool = (toolbarsManager.Tools["PdfContextMenu"] as PopupMenuTool).Tools["Open"];
			openTool.InstanceProps.AppearancesSmall.Appearance.Image = _activeUri.GetIcon(UriUtility.IconSize.Large);
			openTool.InstanceProps.Caption = string.Format(Strings.OpenInAssociatedExe, _activeUri.GetExecutablesFriendlyName()).ToToolbarString(true);
		}

		void UpdateTool_ToolsMenuOpen()
		{
			var openTool = (toolbarsManager.Tools["ToolsMenu"] as PopupMenuTool).Tools["Open"];
			switch (_activePreviewType)
			{
				case PreviewType.BrowserNavigating:
				case PreviewType.Download:
					// Only this menu instance is hidden, and its Enabled state and caption are
					// left unchanged.
					openTool.InstanceProps.Visible = DefaultableBoolean.False;
					break;
				case PreviewType.Pdf:
					openTool.InstanceProps.Visible = DefaultableBoolean.True;
					var pdfIsAvailable = _activeUri != null;
					openTool.SharedProps.Enabled = pdfIsAvailable;
					if (pdfIsAvailable)
					{
						openTool.InstanceProps.AppearancesSmall.Appearance.Image = _activeUri.GetIcon(UriUtility.IconSize.Large);
						switch (CurrentProjectType)
						{
							case ProjectType.OrganizateLittera:
								// Without an active location the caption is not rewritten. A
								// Googlebook-linked address gets the "open copy" caption instead
								// of the plain one.
								if (_activeLocation != null)
								{
									openTool.InstanceProps.Caption = _activeLocation.Address.LinkedResourceType != LinkedResourceType.Googlebook ? string.Format(Strings.OpenInAssociatedExe, _activeUri.GetExecutablesFriendlyName()).ToToolbarString(true) : string.Format(Strings.OpenCopyInAssociatedExe, _activeUri.GetExecutablesFriendlyName()).ToToolbarString(true);
								}
								break;
							default:
								openTool.InstanceProps.Caption = string.Format(Strings.OpenInAssociatedExe, _activeUri.GetExecutablesFriendlyName()).ToToolbarString(true);
								break;
						}
					}
					else
					{
						// With no URI the tool is disabled, its icon is cleared and it falls back
						// to the generic Open caption.
						openTool.InstanceProps.AppearancesSmall.Appearance.Image = null;
						openTool.InstanceProps.Caption = Strings.Open;
					}
					break;
				default:
					openTool.InstanceProps.Visible = DefaultableBoolean.True;
					// Unlike the PDF branch, this branch also sets the shared Visible flag to
					// true.
					openTool.SharedProps.Visible = true;

					bool fileIsAvailable = _activeUri != null;
					openTool.SharedProps.Enabled = fileIsAvailable;
					if (fileIsAvailable)
					{
						openTool.InstanceProps.AppearancesSmall.Appearance.Image = _activeUri.GetIcon(UriUtility.IconSize.Large);
						openTool.InstanceProps.Caption = string.Format(Strings.OpenInAssociatedExe, _activeUri.GetExecutablesFriendlyName()).ToToolbarString(true);
					}
					else
					{
						openTool.InstanceProps.AppearancesSmall.Appearance.Image = null;
						openTool.InstanceProps.Caption = Strings.Open;
					}
					break;
			}
		}

		void UpdateTool_StandardToolbarOpen()
		{
			// Uses the "Open" instance on the first toolbar, so at least one toolbar must exist.
			var openTool = toolbarsManager.Toolbars[0].Tools["Open"];
			switch (_style)
			{
				// The order of the labels doesn't matter in C#, so every style except
				// KnowledgeItemPreviewSmartRepeater hides this instance.
				default:
					openTool.InstanceProps.Visible = DefaultableBoolean.False;
					break;
				case PreviewControlStyle.KnowledgeItemPreviewSmartRepeater:
					switch (_activePreviewType)
					{
						case PreviewType.BrowserNavigating:
						case PreviewType.Download:
							openTool.InstanceProps.Visible = DefaultableBoolean.False;
							break;
						default:
							bool hasPreview = _activeUri != null;
							// When there is no URI the instance is hidden, and its icon and
							// caption keep their earlier values.
							openTool.InstanceProps.Visible = hasPreview ? DefaultableBoolean.True : DefaultableBoolean.False;

							if (hasPreview)
							{
								openTool.InstanceProps.AppearancesSmall.Appearance.Image = _activeUri.GetIcon(UriUtility.IconSize.Large);
								openTool.InstanceProps.Caption = string.Format(Strings.OpenInAssociatedExe, _activeUri.GetExecutablesFriendlyName()).ToToolbarString(true);
							}
							break;
					}
					break;
			}
		}

		void UpdateToolOpenInBrowser()
		{
			switch (_activePreviewType)
			{
				case PreviewType.BrowserNavigating:
				case PreviewType.Download:
					// These are the shared props of the tool keyed "Open", so they reach every
					// instance of that tool.
					toolbarsManager.Tools["Open"].SharedProps.Visible = true;
					break;
				default:
					toolbarsManager.Tools["Open"].SharedProps.Visible = false;
					break;
			}
		}

		void UpdateToolPrint()
		{
			switch (_activePreviewType)
			{
				case PreviewType.BrowserNavigating:
				case PreviewType.Download:
					// Print is shown only for the browser and download preview types.
					toolbarsManager.Tools["Print"].SharedProps.Visible = true;
					break;
				default:
					toolbarsManager.Tools["Print"].SharedProps.Visible = false;
					break;
			}
		}

		void UpdateToolSaveCopyAs()
		{
			switch (_activePreviewType)
			{
				case PreviewType.FileEntryPage:
					// The Download special case applies if either the active location's address or
					// the knowledge item's address is a Download resource.
					if ((ActiveLocation != null && ActiveLocation.Address?.LinkedResourceType == LinkedResourceType.Download) || (ActiveKnowledgeItem != null && ActiveKnowledgeItem.Address?.LinkedResourceType == LinkedResourceType.Download))
					{
						// The tool stays hidden unless an address reports CachingStatus.Failure.
						// For example, a location with a Download address whose caching failed
						// makes the first part false, so the tool is shown. A null Address
						// compares as not Failure.
						if ((ActiveLocation == null || ActiveLocation.Address?.CachingStatus != CachingStatus.Failure) && (ActiveKnowledgeItem is null || ActiveKnowledgeItem.Address?.CachingStatus != CachingStatus.Failure))
						{
							toolbarsManager.Tools["SaveCopyAs"].SharedProps.Visible = false;
						}
						else
						{
							toolbarsManager.Tools["SaveCopyAs"].SharedProps.Visible = true;
						}
					}
					else
					{
						// Any other file entry page follows the general rule below, so the tool is
						// visible only for a file URI.
						goto case PreviewType.WindowsPreview;
					}
					break;
				case PreviewType.FileTypeNotSupported:
				case PreviewType.ImageViewer:
				case PreviewType.ImageViewerEntryPage:
				case PreviewType.MediaPlayerEntryPage:
				case PreviewType.Pdf:
				case PreviewType.WindowsPreview:
				case PreviewType.WindowsPreviewEntryPage:
					toolbarsManager.Tools["SaveCopyAs"].SharedProps.Visible = _activeUri != null && _activeUri.IsFile;
					break;
				default:
					toolbarsManager.Tools["SaveCopyAs"].SharedProps.Visible = false;
					break;
			}
		}

		void UpdateToolSkipPreviewEntryPage()
		{
			// Requires write permission and an active location, and is excluded for the media
			// player types.
			bool visible = HasWritePermissions && _activeLocation != null && _activePreviewType != PreviewType.MediaPlayerEntryPage && _activePreviewType != PreviewType.MediaPlayer;

			toolbarsManager.Tools["SkipPreviewEntryPage"].SharedProps.Visible = visible;
			toolbarsManager.Tools["SkipPreviewEntryPage"].SharedProps.Enabled = visible;

			// The checked state follows the location's resolved preview behaviour. When the tool
			// is hidden it is unchecked, so no earlier state stays behind.
			if (visible)
			{
				(toolbarsManager.Tools["SkipPreviewEntryPage"] as StateButtonTool).Checked = _activeLocation.GetPreviewBehaviourResolved() == PreviewBehaviour.SkipEntryPage;
			}
			else
			{
				(toolbarsManager.Tools["SkipPreviewEntryPage"] as StateButtonTool).Checked = false;
			}
		}
		#endregion
	}
}
