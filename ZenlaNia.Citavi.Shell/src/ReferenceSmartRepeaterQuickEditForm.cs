/*
 * A small borderless toolbar window that floats next to one field of a reference row and offers
 * actions for that field: edit, open, preview, add, and cover handling. After Info is set,
 * AlignToContext runs three steps in a fixed order. AdjustTools resets every tool and then shows
 * only those that suit the property, the project's write permission and the field's content.
 * AdjustSize sizes the window from the tools left visible and shows it. AdjustLocation then places
 * it in screen coordinates beside the panel, control or cover box. OnBeforeToolDropDown refreshes
 * the cover menus each time they open. PerformCommand closes the window before it routes the
 * clicked key to shell dialogs, the main form's preview pane or a change to the reference's cover.
 */
#region Using Directives

using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.DataExchange;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Settings;

using ZenlaNia.Citavi.Shell.Controls;
using ZenlaNia.Citavi.Shell.Controls.Editors;
using ZenlaNia.Citavi.Shell.Controls.Preview;
using ZenlaNia.Citavi.Shell.Controls.SmartRepeaters;
using ZenlaNia.Citavi.WordAddIn.Interop;
using ZenlaNia.Collections;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using ZenlaNia.Resources;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Security.AccessControl;
using System.Security.Cryptography;
using System.Windows.Forms;
using IO = System.IO;

#endregion Using Directives

namespace ZenlaNia.Citavi.Shell
{
	partial class ReferenceSmartRepeaterQuickEditForm : ProjectShellForm
	{
		/// <summary>
		/// Created in OnLoad and attached to the toolbar. AdjustTools turns its signpost on for
		/// every property, and AdjustCoverTools turns it off again, so only the cover field draws
		/// without a signpost.
		/// </summary>
		QuickEditFormToolbarDrawFilter _drawFilter;
		/// <summary>
		/// Set by PerformCommand just before Close, so that Freezed reports false however the
		/// cursor is placed. Nothing in this class sets it back to false, so it stays set for the
		/// rest of this instance's life.
		/// </summary>
		bool _forceUnfreeze;
		/// <summary>
		/// The row, property and control the toolbar belongs to. The Adjust methods and
		/// PerformCommand all read it. Dispose clears it.
		/// </summary>
		ReferenceSmartRepeaterQuickEditInfo _info;

		/// <summary>
		/// The filter is assigned before base.OnLoad, so Load handlers and any later AdjustTools
		/// call find _drawFilter set. AdjustTools writes to it without a null check.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			_drawFilter = new QuickEditFormToolbarDrawFilter();
			toolbar.DrawFilter = _drawFilter;
			base.OnLoad(e);
		}

		/// <summary>
		/// Runs each time a menu is about to open, so clipboard contents, ISBN validity, the
		/// preview pane's state and the cover status are read fresh. They may have changed since
		/// AlignToContext ran.
		/// </summary>
		protected override void OnBeforeToolDropDown(Infragistics.Win.UltraWinToolbars.BeforeToolDropdownEventArgs e)
		{
			switch (e.Tool.Key)
			{
				case "AddCoverMenu":
					// Paste is enabled only while the clipboard holds an image at the moment the
					// menu opens.
					toolbar.Tools["PasteCover"].SharedProps.Enabled = Clipboard.ContainsImage();
					// Downloading a cover needs a valid ISBN on the reference.
					toolbar.Tools["AddCoverFromIsbnDownload"].SharedProps.Enabled = _info.Row.ListItem.Isbn.IsValid;

					// A preview screenshot is possible only when the owner is a MainForm in the
					// reference editor with the Preview tab active in an expanded right pane. Even
					// then, the preview control's CanTakeScreenshot has the final say. In every
					// other case the item is disabled.
					if ((DialogOwner as MainForm) is MainForm mainForm && mainForm.ActiveWorkspace == MainFormWorkspace.ReferenceEditor && mainForm.ActiveRightPaneTab == RightPaneTab.Preview && mainForm.IsRightPaneCollapsed == false)
					{
						toolbar.Tools["AddCoverFromPreviewScreenshot"].SharedProps.Enabled = mainForm.PreviewControl.CanTakeScreenshot;
					}
					else
					{
						toolbar.Tools["AddCoverFromPreviewScreenshot"].SharedProps.Enabled = false;
					}
					break;
				case "ToolsMenu":
					// Write permission decides only whether Delete is offered for a reference's
					// own cover.
					var projectEditable = Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;
					switch (_info.Row.CoverBox.Status)
					{
						// The reference has its own cover: copy and open are offered, and delete
						// is offered when the project is read-write.
						case CoverControlStatus.LocalReferenceCoverOK:
							toolbar.Tools["Copy"].SharedProps.Visible = true;
							toolbar.Tools["Copy"].SharedProps.Enabled = true;

							toolbar.Tools["Delete"].SharedProps.Visible = projectEditable;
							toolbar.Tools["Delete"].SharedProps.Enabled = projectEditable;

							toolbar.Tools["OpenCover"].SharedProps.Visible = true;
							toolbar.Tools["OpenCover"].SharedProps.Enabled = true;

							var localCoverPath = _info.Row.ListItem.CoverPath.Resolve();
							// The caption carries the friendly name of the program associated with
							// the resolved cover path, and the icon comes from the same path.
							toolbar.Tools["OpenCover"].SharedProps.Caption = string.Format(Strings.OpenInAssociatedExe, UriUtility.GetExecutablesFriendlyName(localCoverPath));
							toolbar.Tools["OpenCover"].SharedProps.AppearancesSmall.Appearance.Image = localCoverPath.GetIcon(UriUtility.IconSize.Small);

							toolbar.Tools["ShowCover"].SharedProps.Visible = false;
							toolbar.Tools["ShowCover"].SharedProps.Enabled = false;
							break;
						// The cover comes from the parent reference. Delete is hidden, and
						// OpenCover resolves the parent's CoverPath instead of the reference's
						// own.
						case CoverControlStatus.ParentReferenceCoverOK:
							toolbar.Tools["Copy"].SharedProps.Visible = true;
							toolbar.Tools["Copy"].SharedProps.Enabled = true;

							toolbar.Tools["Delete"].SharedProps.Visible = false;
							toolbar.Tools["Delete"].SharedProps.Enabled = false;

							toolbar.Tools["OpenCover"].SharedProps.Visible = true;
							toolbar.Tools["OpenCover"].SharedProps.Enabled = true;

							var parentCoverPath = _info.Row.ListItem.ParentReference.CoverPath.Resolve();
							toolbar.Tools["OpenCover"].SharedProps.Caption = string.Format(Strings.OpenInAssociatedExe, UriUtility.GetExecutablesFriendlyName(parentCoverPath));
							toolbar.Tools["OpenCover"].SharedProps.AppearancesSmall.Appearance.Image = parentCoverPath.GetIcon(UriUtility.IconSize.Small);

							toolbar.Tools["ShowCover"].SharedProps.Visible = false;
							toolbar.Tools["ShowCover"].SharedProps.Enabled = false;
							break;
						// With no usable cover, Copy, Delete and OpenCover are disabled, but their
						// Visible flags keep whatever an earlier drop-down set. The caption and
						// image are reset, so an earlier file's program name and icon do not
						// linger.
						default:
							toolbar.Tools["Copy"].SharedProps.Enabled = false;
							toolbar.Tools["Delete"].SharedProps.Enabled = false;

							toolbar.Tools["OpenCover"].SharedProps.Enabled = false;
							toolbar.Tools["OpenCover"].SharedProps.Caption = Strings.Open;
							toolbar.Tools["OpenCover"].SharedProps.AppearancesSmall.Appearance.Image = null;

							// ShowCover is hidden and disabled in all three branches.
							toolbar.Tools["ShowCover"].SharedProps.Visible = false;
							toolbar.Tools["ShowCover"].SharedProps.Enabled = false;
							break;
					}
					break;
			}

			// The base call comes after the tools are adjusted, so base handling sees their final
			// enabled and visible state.
			base.OnBeforeToolDropDown(e);
		}

		#region References

		/// <summary>
		/// Reference>Abstract
		/// </summary>
		private void AdjustAbstractTools()
		{
			// Edit always gets the abstract tooltip. Preview was hidden by AdjustTools and is
			// shown again only when the abstract has RTF content, so an empty abstract offers only
			// Edit.
			toolbar.Tools["Edit"].SharedProps.ToolTipTitle = Tools.QuickEditForm_EditAbstract_ToolTipTitle;
			toolbar.Tools["Edit"].SharedProps.ToolTipTextFormatted = Tools.QuickEditForm_EditAbstract_ToolTipTextFormatted;

			if (_info.Row.ListItem.Abstract.TextRtf.HasRtfContent())
			{
				toolbar.Tools["Preview"].SharedProps.Visible = true;
				toolbar.Tools["Preview"].SharedProps.ToolTipTitle = Tools.QuickEditForm_PreviewAbstract_ToolTipTitle;
				toolbar.Tools["Preview"].SharedProps.ToolTipTextFormatted = Tools.QuickEditForm_PreviewAbstract_ToolTipTextFormatted;
			}
		}

		/// <summary>
		/// The cover field never uses the signpost drawing. Edit is hidden at the end in every
		/// branch, so only Preview, AddCoverMenu and ToolsMenu can be visible.
		/// </summary>
		private void AdjustCoverTools()
		{
			_drawFilter.DrawSignpost = false;

			var projectEditable = Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;

			// Delete's visibility is set here from permission. OnBeforeToolDropDown sets it again
			// for each status when ToolsMenu opens.
			toolbar.Tools["Delete"].SharedProps.Visible = projectEditable;

			// For a read-only project whose row has no usable cover, every tool stays hidden.
			// AdjustSize then sums a width of 0 and sizes the window to ScaleX(2) by 1.
			switch (_info.Row.CoverBox.Status)
			{
				// An own cover gives Preview and ToolsMenu but no add menu.
				case CoverControlStatus.LocalReferenceCoverOK:
					toolbar.Tools["Preview"].SharedProps.Visible = true;
					toolbar.Tools["Preview"].SharedProps.ToolTipTitle = Tools.QuickEditForm_PreviewCover_ToolTipTitle;
					toolbar.Tools["Preview"].SharedProps.ToolTipTextFormatted = Tools.QuickEditForm_PreviewCover_ToolTipTextFormatted;

					toolbar.Tools["ToolsMenu"].SharedProps.Visible = true;
					break;
				// An inherited cover gives Preview and ToolsMenu. A read-write project also gets
				// AddCoverMenu, so an own cover can be added while one is inherited.
				case CoverControlStatus.ParentReferenceCoverOK:
					toolbar.Tools["Preview"].SharedProps.Visible = true;
					toolbar.Tools["Preview"].SharedProps.ToolTipTitle = Tools.QuickEditForm_PreviewCover_ToolTipTitle;
					toolbar.Tools["Preview"].SharedProps.ToolTipTextFormatted = Tools.QuickEditForm_PreviewCover_ToolTipTextFormatted;
					if (projectEditable)
					{
						toolbar.Tools["AddCoverMenu"].SharedProps.Visible = true;
						toolbar.Tools["AddCoverMenu"].SharedProps.ToolTipTitle = Tools.QuickEditForm_AddCoverMenu_ToolTipTitle;
						toolbar.Tools["AddCoverMenu"].SharedProps.ToolTipTextFormatted = Tools.QuickEditForm_AddCoverMenu_ToolTipTextFormatted;
					}
					// here we need it to copy/delete etc
					toolbar.Tools["ToolsMenu"].SharedProps.Visible = true;
					break;
				// With no usable cover, only AddCoverMenu can appear, and only in a read-write
				// project.
				default:
					if (projectEditable)
					{
						toolbar.Tools["AddCoverMenu"].SharedProps.Visible = true;
						toolbar.Tools["AddCoverMenu"].SharedProps.ToolTipTitle = Tools.QuickEditForm_AddCoverMenu_ToolTipTitle;
						toolbar.Tools["AddCoverMenu"].SharedProps.ToolTipTextFormatted = Tools.QuickEditForm_AddCoverMenu_ToolTipTextFormatted;
					}
					break;
			}

			// AdjustTools made Edit visible for every property, so it has to be hidden again here
			// for the cover.
			toolbar.Tools["Edit"].SharedProps.Visible = false;
		}

		/// <summary>
		/// Sets Location in screen coordinates. It reads the final Width and Height, so AdjustSize
		/// must run first, which AlignToContext ensures. Any exception is tracked and leaves the
		/// previous location in place.
		/// </summary>
		private void AdjustLocation()
		{
			try
			{
				// The literature-list short title places the window left of its control: its right
				// edge sits ScaleX(5) before the control's left edge, and it is raised by
				// ScaleY(2).
				if (Info.Property == ReferencePropertyDescriptor.ShortTitle)
				{
					var location = Info.Control.Parent.PointToScreen(Info.Control.Location);
					location.Offset(-Width - Control2.ScaleX(5), -Control2.ScaleY(2));
					Location = location;
					return;
				}

				var panel = _info.Row.GetPanel(Info.Property);
				// A property with no panel in the row sends the window to the screen origin (0,0).
				if (panel is null) { Location = Point.Empty; return; }

				var panelLocation = panel.Parent.PointToScreen(panel.Location);

				int y;
				// A one-to-many sub-collection with items centers the window vertically on the
				// item's TextEditor, then raises it by ScaleY(4). An empty collection falls
				// through to the panel-based placement below.
				if (_info.Property.IsOneToManySubCollection && ((ICollection)_info.Property.GetValue(_info.Row.ListItem)).Count > 0)
				{
					// If the item's control is not a TextEditor, the window goes to the screen
					// origin.
					if (Info.Control is not TextEditor control) { Location = Point.Empty; return; }

					y = control.Parent.PointToScreen(control.Location).Y + control.Height / 2 - Height / 2 - Control2.ScaleY(4);
				}
				else
				{
					switch (_info.Property.PropertyId)
					{
						case ReferencePropertyId.CoverPath:
							var coverBoxLocation = Info.Row.CoverBox.Parent.PointToScreen(Info.Row.CoverBox.Location);
							// Centers the window on the cover box. A 100x140 box at (500,300) and
							// a 40x24 window give (500+30, 300+58) = (530,358).
							Location = new Point(coverBoxLocation.X + (Info.Row.CoverBox.Width - Width) / 2, coverBoxLocation.Y + (Info.Row.CoverBox.Height - Height) / 2);
							return;

						case ReferencePropertyId.PublicationTypeDisplayIndicator:
							y = panelLocation.Y + panel.Height / 2 - Height / 2 - Control2.ScaleY(1);
							// For the publication type indicator, the window's right edge lines up
							// with ScaleX(160) from the panel's left edge, not ScaleX(127).
							Location = new Point(panelLocation.X + Control2.ScaleX(160) - Width, y);
							return;

						default:
							y = panelLocation.Y + panel.Height / 2 - Height / 2 - Control2.ScaleY(1);
							break;
					}
				}

				// Right-aligns the window at ScaleX(127) from the panel's left edge. If
				// ScaleX(127) is 127 and ScaleY(1) is 1, a panel at (200,400) with height 30 and a
				// 60x24 window give x = 200+127-60 = 267 and y = 400+15-12-1 = 402.
				Location = new Point(panelLocation.X + Control2.ScaleX(127) - Width, y);
			}
			catch (Exception ex) { ex.Track(); }
		}

		/// <summary>
		/// Reference>Locations
		/// </summary>
		private void AdjustLocationTools()
		{
			// Only a read-write project gets the add-location menu. That menu stays visible even
			// when the reference has no locations yet.
			var projectEditable = Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;
			if (projectEditable)
			{
				toolbar.Tools["AddLocationMenu"].SharedProps.Visible = true;
				toolbar.Tools["AddLocationMenu"].SharedProps.ToolTipTitle = Tools.QuickEditForm_AddLocation_ToolTipTitle;
				toolbar.Tools["AddLocationMenu"].SharedProps.ToolTipTextFormatted = Tools.QuickEditForm_AddLocation_ToolTipTextFormatted;
			}

			// ToList makes a new list, so adding the parent's locations never changes the
			// reference's own Locations collection.
			var allReferenceLocations = _info.Row.ListItem.Locations.ToList();

			// add locations of parent reference
			if (_info.Row.ListItem.ParentReference is not null)
			{
				// Only the parent's Library and PrivateCollection locations count. A reference
				// with none of its own but such parent locations still keeps Edit.
				allReferenceLocations.AddRange(_info.Row.ListItem.ParentReference.Locations.GetLocationsOfType(LocationType.Library));
				allReferenceLocations.AddRange(_info.Row.ListItem.ParentReference.Locations.GetLocationsOfType(LocationType.PrivateCollection));
			}

			// With no locations at all, Edit is hidden and Open and Preview stay hidden from
			// AdjustTools.
			if (!allReferenceLocations.Any())
			{
				toolbar.Tools["Edit"].SharedProps.Visible = false;
				return;
			}

			// The location edited is the one bound to the control the toolbar belongs to, not the
			// first in the list.
			var item = _info.Row.GetSubCollectionContext<Location>(_info.Control).Item;
			switch (item.LocationType)
			{
				case LocationType.Library:
					toolbar.Tools["Edit"].SharedProps.ToolTipTitle = Tools.QuickEditForm_EditLocationLibrary_ToolTipTitle;
					break;

				case LocationType.PrivateCollection:
					toolbar.Tools["Edit"].SharedProps.ToolTipTitle = Tools.QuickEditForm_EditLocationPrivateCollection_ToolTipTitle;
					break;

				// For any other location type, the link type chooses between the local-file and
				// remote tooltip titles. Absolute, relative and attachment files all count as
				// local.
				default:
					switch (item.Address.LinkedResourceType)
					{
						case LinkedResourceType.AbsoluteFileUri:
						case LinkedResourceType.RelativeFileUri:
						case LinkedResourceType.AttachmentFile:
							toolbar.Tools["Edit"].SharedProps.ToolTipTitle = Tools.QuickEditForm_EditLocationLocalFileUri_ToolTipTitle;
							break;

						default:
							toolbar.Tools["Edit"].SharedProps.ToolTipTitle = Tools.QuickEditForm_EditLocationRemoteUri_ToolTipTitle;
							break;
					}
					break;
			}

			// The item is formatted into the tooltip text through its string form.
			toolbar.Tools["Edit"].SharedProps.ToolTipTextFormatted = string.Format(Tools.QuickEditForm_Edit_ToolTipTextFormatted, item);
			if (item.LocationType == LocationType.ElectronicAddress)
			{
				switch (item.Address.LinkedResourceType)
				{
					case LinkedResourceType.AbsoluteFileUri:
					case LinkedResourceType.RelativeFileUri:
					case LinkedResourceType.AttachmentFile:
						// One resolved URI supplies the icon, the path text shown and the name of
						// the program that will open it.
						var localFileLocationUri = item.Address.Resolve();

						toolbar.Tools["Open"].SharedProps.Visible = true;
						toolbar.Tools["Open"].SharedProps.AppearancesSmall.Appearance.Image = localFileLocationUri.GetIcon(UriUtility.IconSize.Small);
						toolbar.Tools["Open"].SharedProps.ToolTipTitle = Tools.QuickEditForm_OpenLocationLocalFileUri_ToolTipTitle;
						toolbar.Tools["Open"].SharedProps.ToolTipTextFormatted = string.Format(Tools.QuickEditForm_OpenLocation_ToolTipTextFormatted, UriUtility.ToString(localFileLocationUri, UriFormatStyle.ShowPath), UriUtility.GetExecutablesFriendlyName(localFileLocationUri));
						break;

					case LinkedResourceType.RemoteUri:
						var remoteUriLocationUri = item.Address.Resolve();

						toolbar.Tools["Open"].SharedProps.Visible = true;
						toolbar.Tools["Open"].SharedProps.AppearancesSmall.Appearance.Image = item.Address.Resolve().GetIcon(UriUtility.IconSize.Small);
						toolbar.Tools["Open"].SharedProps.ToolTipTitle = Tools.QuickEditForm_OpenLocationRemoteUri_ToolTipTitle;
						toolbar.Tools["Open"].SharedProps.ToolTipTextFormatted = string.Format(Tools.QuickEditForm_OpenLocation_ToolTipTextFormatted, UriUtility.ToString(remoteUriLocationUri, UriFormatStyle.ShowPath), UriUtility.GetExecutablesFriendlyName(remoteUriLocationUri));
						break;
				}
			}

			// Preview is shown only for electronic addresses with a file or remote link. For other
			// link types it stays hidden, though its text is still filled in.
			if (item.LocationType == LocationType.ElectronicAddress)
			{
				switch (item.Address.LinkedResourceType)
				{
					case LinkedResourceType.AbsoluteFileUri:
					case LinkedResourceType.RelativeFileUri:
					case LinkedResourceType.AttachmentFile:
						toolbar.Tools["Preview"].SharedProps.Visible = true;
						toolbar.Tools["Preview"].SharedProps.ToolTipTitle = Tools.QuickEditForm_PreviewLocationLocalFileUri_ToolTipTitle;
						break;

					case LinkedResourceType.RemoteUri:
						toolbar.Tools["Preview"].SharedProps.Visible = true;
						toolbar.Tools["Preview"].SharedProps.ToolTipTitle = Tools.QuickEditForm_PreviewLocationRemoteUri_ToolTipTitle;
						break;
				}
				toolbar.Tools["Preview"].SharedProps.ToolTipTextFormatted = string.Format(Tools.QuickEditForm_Preview_ToolTipTextFormatted, item);
			}
		}

		/// <summary>
		/// Reference>Quotations
		/// </summary>
		private void AdjustQuotationTools()
		{
			var projectEditable = Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;
			if (projectEditable)
			{
				toolbar.Tools["AddQuotationMenu"].SharedProps.Visible = true;
				toolbar.Tools["AddQuotationMenu"].SharedProps.ToolTipTitle = Tools.QuickEditForm_AddQuotation_ToolTipTitle;
				toolbar.Tools["AddQuotationMenu"].SharedProps.ToolTipTextFormatted = Tools.QuickEditForm_AddQuotation_ToolTipTextFormatted;
			}
			// Emptiness is judged on QuotationsFiltered, not on the full collection. With none
			// left, Edit is hidden and only the add menu can remain.
			if (!_info.Row.ListItem.QuotationsFiltered.Any())
			{
				toolbar.Tools["Edit"].SharedProps.Visible = false;
				return;
			}

			// The quotation for the Edit and Preview tooltips is the one bound to the current
			// control.
			var item = _info.Row.GetSubCollectionContext<KnowledgeItem>(_info.Control).Item;
			toolbar.Tools["Edit"].SharedProps.ToolTipTitle = Tools.QuickEditForm_EditQuotation_ToolTipTitle;
			toolbar.Tools["Edit"].SharedProps.ToolTipTextFormatted = string.Format(Tools.QuickEditForm_Edit_ToolTipTextFormatted, item);
			toolbar.Tools["Preview"].SharedProps.Visible = true;
			toolbar.Tools["Preview"].SharedProps.ToolTipTitle = Tools.QuickEditForm_PreviewQuotation_ToolTipTitle;
			toolbar.Tools["Preview"].SharedProps.ToolTipTextFormatted = string.Format(Tools.QuickEditForm_Preview_ToolTipTextFormatted, item);
		}

		/// <summary>
		/// Reference>Evaluation
		/// </summary>
		private void AdjustEvaluationTools()
		{
			// Same pattern as the abstract: Edit always, and Preview only when the evaluation has
			// RTF content.
			toolbar.Tools["Edit"].SharedProps.ToolTipTitle = Tools.QuickEditForm_EditEvaluation_ToolTipTitle;
			toolbar.Tools["Edit"].SharedProps.ToolTipTextFormatted = Tools.QuickEditForm_EditEvaluation_ToolTipTextFormatted;

			if (_info.Row.ListItem.Evaluation.TextRtf.HasRtfContent())
			{
				toolbar.Tools["Preview"].SharedProps.Visible = true;
				toolbar.Tools["Preview"].SharedProps.ToolTipTitle = Tools.QuickEditForm_PreviewEvaluation_ToolTipTitle;
				toolbar.Tools["Preview"].SharedProps.ToolTipTextFormatted = Tools.QuickEditForm_PreviewEvaluation_ToolTipTextFormatted;
			}
		}

		/// <summary>
		/// Visibility is read from the shared tool, but width and height come from that tool's
		/// instance on the Standard toolbar. For example, Edit at 30 and Preview at 40 pixels, both
		/// 22 high, give 70 by 22. A non-cover field then becomes (70+ScaleX(12)) by 23.
		/// </summary>
		private void AdjustSize()
		{
			try
			{
				var width = 0;
				var height = 0;

				if (toolbar.Tools["Edit"].SharedProps.Visible)
				{
					width += toolbar.Toolbars["Standard"].Tools["Edit"].WidthResolved;
					height = Math.Max(height, toolbar.Toolbars["Standard"].Tools["Edit"].Height);
				}

				if (toolbar.Tools["Add"].SharedProps.Visible)
				{
					width += toolbar.Toolbars["Standard"].Tools["Add"].WidthResolved;
					height = Math.Max(height, toolbar.Toolbars["Standard"].Tools["Add"].Height);
				}

				if (toolbar.Tools["AddCoverMenu"].SharedProps.Visible)
				{
					width += toolbar.Toolbars["Standard"].Tools["AddCoverMenu"].WidthResolved;
					height = Math.Max(height, toolbar.Toolbars["Standard"].Tools["AddCoverMenu"].Height);
				}

				if (toolbar.Tools["AddLocationMenu"].SharedProps.Visible)
				{
					width += toolbar.Toolbars["Standard"].Tools["AddLocationMenu"].WidthResolved;
					height = Math.Max(height, toolbar.Toolbars["Standard"].Tools["AddLocationMenu"].Height);
				}

				if (toolbar.Tools["AddQuotationMenu"].SharedProps.Visible)
				{
					width += toolbar.Toolbars["Standard"].Tools["AddQuotationMenu"].WidthResolved;
					height = Math.Max(height, toolbar.Toolbars["Standard"].Tools["AddQuotationMenu"].Height);
				}

				if (toolbar.Tools["ToolsMenu"].SharedProps.Visible)
				{
					width += toolbar.Toolbars["Standard"].Tools["ToolsMenu"].WidthResolved;
					height = Math.Max(height, toolbar.Toolbars["Standard"].Tools["ToolsMenu"].Height);
				}

				if (toolbar.Tools["Open"].SharedProps.Visible)
				{
					width += toolbar.Toolbars["Standard"].Tools["Open"].WidthResolved;
					height = Math.Max(height, toolbar.Toolbars["Standard"].Tools["Open"].Height);
				}

				if (toolbar.Tools["Preview"].SharedProps.Visible)
				{
					width += toolbar.Toolbars["Standard"].Tools["Preview"].WidthResolved;
					height = Math.Max(height, toolbar.Toolbars["Standard"].Tools["Preview"].Height);
				}

				// The window is shown once at a size 100 pixels larger each way and hidden again
				// before the final size is set. The last Visible = true leaves it shown after
				// every successful call, before AdjustLocation moves it.
				Visible = false;
				Size = new Size(Width + 100, Height + 100);
				Visible = true;
				Visible = false;

				// The cover field adds only ScaleX(2) to the summed width, while every other field
				// adds ScaleX(12). Both add 1 to the height.
				if (_info.Property.PropertyId == ReferencePropertyId.CoverPath)
				{
					Size = new Size(width + Control2.ScaleX(2), height + 1);
				}
				else
				{
					Size = new Size(width + Control2.ScaleX(12), height + 1);
				}

				Visible = true;
			}
			catch (Exception ex) { ex.Track(); }
		}

		/// <summary>
		/// Reference>ShortTitle
		/// </summary>
		private void AdjustShortTitleTools()
		{
			// Only a read-write project gets the short-title Edit tooltip. A read-only one leaves
			// Edit visible with its tooltip unchanged.
			var projectEditable = Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;
			if (projectEditable)
			{
				toolbar.Tools["Edit"].SharedProps.ToolTipTitle = string.Format(Tools.QuickEditForm_EditShortTitle_ToolTipTitle);
				toolbar.Tools["Edit"].SharedProps.ToolTipTextFormatted = Tools.QuickEditForm_EditShortTitle_ToolTipTextFormatted;
			}
		}

		/// <summary>
		/// Reference>Tasks
		/// </summary>
		private void AdjustTaskItemTools()
		{
			// A read-write project gets the Add button. In PerformCommand, Add opens a new task or
			// a new direct quotation, depending on the property.
			var projectEditable = Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;
			if (projectEditable)
			{
				toolbar.Tools["Add"].SharedProps.Visible = true;
				toolbar.Tools["Add"].SharedProps.ToolTipTitle = Tools.QuickEditForm_AddTaskItem_ToolTipTitle;
				toolbar.Tools["Add"].SharedProps.ToolTipTextFormatted = Tools.QuickEditForm_AddTaskItem_ToolTipTextFormatted;
			}

			// The property value is counted as an ICollection. With zero tasks, Edit is hidden and
			// only Add can remain.
			if (((ICollection)_info.Property.GetValue(_info.Row.ListItem)).Count == 0)
			{
				toolbar.Tools["Edit"].SharedProps.Visible = false;
				return;
			}

			// The task for the tooltip is the one bound to the current control.
			TaskItem item = _info.Row.GetSubCollectionContext<TaskItem>(_info.Control).Item;

			toolbar.Tools["Edit"].SharedProps.ToolTipTitle = Tools.QuickEditForm_EditTaskItem_ToolTipTitle;
			toolbar.Tools["Edit"].SharedProps.ToolTipTextFormatted = string.Format(Tools.QuickEditForm_Edit_ToolTipTextFormatted, item);
		}

		private void AdjustTableOfContentsTools()
		{
			// Same pattern as the abstract and evaluation: Preview appears only when the table of
			// contents has RTF content.
			toolbar.Tools["Edit"].SharedProps.ToolTipTitle = Tools.QuickEditForm_EditTableOfContents_ToolTipTitle;
			toolbar.Tools["Edit"].SharedProps.ToolTipTextFormatted = Tools.QuickEditForm_EditTableOfContents_ToolTipTextFormatted;

			if (_info.Row.ListItem.TableOfContents.TextRtf.HasRtfContent())
			{
				toolbar.Tools["Preview"].SharedProps.Visible = true;
				toolbar.Tools["Preview"].SharedProps.ToolTipTitle = Tools.QuickEditForm_PreviewTableOfContents_ToolTipTitle;
				toolbar.Tools["Preview"].SharedProps.ToolTipTextFormatted = Tools.QuickEditForm_PreviewTableOfContents_ToolTipTextFormatted;
			}
		}

		private void AdjustTools()
		{
			try
			{
				// Every tool is reset first: signpost on, Edit visible, all others hidden. Each
				// per-property branch then only turns on or hides what it needs, and nothing is
				// left over from the previous field.
				_drawFilter.DrawSignpost = true;
				var projectEditable = Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;

				toolbar.Tools["Add"].SharedProps.Visible = false;

				toolbar.Tools["AddCoverMenu"].SharedProps.Visible = false;

				toolbar.Tools["AddLocationMenu"].SharedProps.Visible = false;

				toolbar.Tools["AddQuotationMenu"].SharedProps.Visible = false;

				toolbar.Tools["Edit"].SharedProps.Visible = true;

				toolbar.Tools["ToolsMenu"].SharedProps.Visible = false;

				toolbar.Tools["Open"].SharedProps.Visible = false;

				toolbar.Tools["Preview"].SharedProps.Visible = false;

				switch (_info.Property.PropertyId)
				{
					case ReferencePropertyId.Abstract:
					case ReferencePropertyId.Abstract__LiteratureList:
						AdjustAbstractTools();
						break;

					// Categories, Groups and Keywords offer Edit only in a read-write project.
					// Otherwise the window has no visible tools.
					case ReferencePropertyId.Categories:
						if (projectEditable)
						{
							toolbar.Tools["Edit"].SharedProps.ToolTipTitle = Tools.QuickEditForm_EditCategories_ToolTipTitle;
							toolbar.Tools["Edit"].SharedProps.ToolTipTextFormatted = Tools.QuickEditForm_EditCategories_ToolTipTextFormatted;
						}
						else
						{
							toolbar.Tools["Edit"].SharedProps.Visible = false;
						}
						break;

					case ReferencePropertyId.CoverPath:
						AdjustCoverTools();
						break;

					case ReferencePropertyId.Evaluation:
					case ReferencePropertyId.Evaluation__LiteratureList:
						AdjustEvaluationTools();
						break;

					case ReferencePropertyId.PublicationTypeDisplayIndicator:
						toolbar.Tools["Edit"].SharedProps.ToolTipTitle = Tools.QuickEditForm_EditReference_ToolTipTitle;
						toolbar.Tools["Edit"].SharedProps.ToolTipTextFormatted = Tools.QuickEditForm_EditReference_ToolTipTextFormatted;
						break;

					case ReferencePropertyId.Groups:
						if (projectEditable)
						{
							toolbar.Tools["Edit"].SharedProps.ToolTipTitle = Tools.QuickEditForm_EditGroups_ToolTipTitle;
							toolbar.Tools["Edit"].SharedProps.ToolTipTextFormatted = Tools.QuickEditForm_EditGroups_ToolTipTextFormatted;
						}
						else
						{
							toolbar.Tools["Edit"].SharedProps.Visible = false;
						}
						break;

					case ReferencePropertyId.Keywords:
						if (projectEditable)
						{
							toolbar.Tools["Edit"].SharedProps.ToolTipTitle = Tools.QuickEditForm_EditKeywords_ToolTipTitle;
							toolbar.Tools["Edit"].SharedProps.ToolTipTextFormatted = Tools.QuickEditForm_EditKeywords_ToolTipTextFormatted;
						}
						else
						{
							toolbar.Tools["Edit"].SharedProps.Visible = false;
						}
						break;

					case ReferencePropertyId.Locations:
						AdjustLocationTools();
						break;

					case ReferencePropertyId.Notes:
						toolbar.Tools["Edit"].SharedProps.ToolTipTitle = Tools.QuickEditForm_EditNotes_ToolTipTitle;
						toolbar.Tools["Edit"].SharedProps.ToolTipTextFormatted = Tools.QuickEditForm_EditNotes_ToolTipTextFormatted;
						break;

					case ReferencePropertyId.Quotations:
						AdjustQuotationTools();
						break;

					case ReferencePropertyId.ShortTitle__LiteratureList:
						AdjustShortTitleTools();
						break;

					case ReferencePropertyId.TableOfContents:
					case ReferencePropertyId.TableOfContents__LiteratureList:
						AdjustTableOfContentsTools();
						break;

					case ReferencePropertyId.Tasks:
						AdjustTaskItemTools();
						break;

					default:
						// Without a MainForm owner, the method returns with Edit visible and its
						// earlier tooltip unchanged.
						if ((DialogOwner as MainForm) is not MainForm mainForm) return;
						// A null result leads to the not-available tooltip. True or false chooses
						// the text for the additional-fields form or for the standard form.
						var referencePropertyOnAdditionalFieldsForm = mainForm.IsFieldOnAdditionalFieldsForm(_info.Property);
						if (referencePropertyOnAdditionalFieldsForm.HasValue)
						{
							toolbar.Tools["Edit"].SharedProps.ToolTipTitle = string.Format(Tools.QuickEditForm_EditStandardReferenceProperty_ToolTipTitle, _info.Property.GetNameLocalized(_info.Row.ListItem));

							if (referencePropertyOnAdditionalFieldsForm.Value == true)
								toolbar.Tools["Edit"].SharedProps.ToolTipTextFormatted = Tools.QuickEditForm_EditStandardReferenceProperty_ToolTipTextFormatted_AdditionalFieldsForm;
							else
								toolbar.Tools["Edit"].SharedProps.ToolTipTextFormatted = Tools.QuickEditForm_EditStandardReferenceProperty_ToolTipTextFormatted;
						}
						else
						{ //notavailable
							// The localized name is used as the title, and with its brackets
							// trimmed in the message; "[Edition]" becomes "Edition". The reference
							// type's child name is added after it.
							var description = _info.Property.GetNameLocalized(_info.Row.ListItem);

							toolbar.Tools["Edit"].SharedProps.ToolTipTitle = description;
							toolbar.Tools["Edit"].SharedProps.ToolTipTextFormatted = string.Format(global::ZenlaNia.Resources.Strings.ReferencePropertyNotAvailable, description.Trim('[', ']'), _info.Row.ListItem.ReferenceType.NameLocalizedAsChild);
						}
						break;
				}
			}
			catch (Exception ex) { ex.Track(); }
		}

		#endregion References

		/// <summary>
		/// Clearing _info drops the row and reference context. Any later AlignToContext call then
		/// returns at once.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
				_info = null;
			base.Dispose(disposing);
		}

		/// <summary>
		/// The owner is passed to the base form before the designer builds the toolbar and its dock
		/// areas.
		/// </summary>
		internal ReferenceSmartRepeaterQuickEditForm(ProjectShellForm dialogOwner) : base(dialogOwner)
		{
			InitializeComponent();
		}

		/// <summary>
		/// When true, the window should stay where it is. Trace: after a command it is false; with
		/// the cursor inside the client area it is true; otherwise it is true only if the active
		/// tool's owning toolbar has a key other than "Standard". No active tool or no owning
		/// toolbar gives false, through ?? true negated. An exception also gives false.
		/// </summary>
		public bool Freezed
		{
			get
			{
				try
				{
					if (_forceUnfreeze) return false;
					if (RectangleToScreen(ClientRectangle).Contains(Cursor.Position)) return true;
					return toolbar is not null && !(toolbar.ActiveTool?.OwningToolbar?.Key.Equals("Standard", StringComparison.Ordinal) ?? true);
				}
				catch (Exception ex) { ex.Track(); return false; }
			}
		}

		/// <summary>
		/// Setting Info does not re-layout the window. AlignToContext must be called afterwards.
		/// </summary>
		internal ReferenceSmartRepeaterQuickEditInfo Info { get => _info; set => _info = value; }

		/// <summary>
		/// Showing the window does not take focus from the form the user is working in.
		/// </summary>
		protected override bool ShowWithoutActivation => true;

		#region QuickEditForm Methods

		/// <summary>
		/// Does nothing once the window is disposed or before Info is set. The order matters:
		/// AdjustTools decides visibility, AdjustSize measures it and shows the window, and
		/// AdjustLocation uses the final size.
		/// </summary>
		internal void AlignToContext()
		{
			if (IsDisposed || _info is null) return;

			AdjustTools();
			AdjustSize();
			AdjustLocation();
		}

		#endregion QuickEditForm Methods

		protected override void PerformCommand(string key, Infragistics.Win.UltraWinToolbars.ToolBase tool, Infragistics.Win.UltraWinToolbars.ListToolItem listToolItem, object tag)
		{
			// Shell, owner and context are copied to locals before Close, because Close can
			// dispose the window and Dispose clears _info.
			var PS = ProjectShell;
			var owner = DialogOwner;
			var info = _info;
			// Set before Close, so Freezed already reports false while the window closes.
			_forceUnfreeze = true;
			Close();
			// A NullReferenceException from any branch, for example a missing context item or a
			// null info in a case with no null check, is tracked. The command then ends without a
			// message.
			try
			{
				switch (key)
				{
					// Add acts only for quotations, where it opens a new direct quotation, and for
					// tasks. Other properties do nothing.
					case "Add":
						if (info is null) return;
						switch (info.Property.PropertyId)
						{
							case ReferencePropertyId.Quotations:
								PS.ShowKnowledgeItemFormForNewQuotation(owner, info.Row.ListItem, KnowledgeItemType.Text, quotationType: QuotationType.DirectQuotation);
								break;

							case ReferencePropertyId.Tasks:
								PS.ShowTaskItemForm(owner, info.Row.ListItem);
								break;
						}
						break;

					case "AddCoverFromFile":
						using (var commonFileDialog = new CommonLocalFileDialog())
						{
							// Desktop-cloud projects use the custom dialog style and offer only
							// Copy as the attachment action. Other projects use the cover style.
							if (owner.Project.ProjectType == ProjectType.DesktopCloud)
							{
								commonFileDialog.Style = CommonLocalFileDialogStyle.Custom;
								commonFileDialog.CommonLocalFileDialogAttachmentActions = CommonLocalFileDialogAttachmentActions.Copy;
							}
							else
							{
								commonFileDialog.Style = CommonLocalFileDialogStyle.Cover;
							}

							commonFileDialog.InitialDirectory = Program.Settings.InitialDirectories.GetInitialDirectory(InitialDirectoryContext.Cover);
							// Cancelling the dialog ends the command with the cover unchanged.
							if (commonFileDialog.ShowDialog(owner) != Microsoft.WindowsAPICodePack.Dialogs.CommonFileDialogResult.Ok)
								return;

							var imagePath = commonFileDialog.FileName;
							var attachmentAction = commonFileDialog.AttachmentAction;

							//check for PDF / invalid image
							var fileInfo = new FileInfo(imagePath);
							var success = true;
							// A file that is not an image is accepted only if it is a PDF from
							// which an image can be taken. Anything else shows the format message
							// and stops.
							if (!ImagingHelper.IsImage(fileInfo))
							{
								if (ImagingHelper.IsPdf(fileInfo))
								{ //get image from pdf
									var image = ImagingHelper.GetImageFromPdf(fileInfo);
									if (image is not null)
									{
										//The image extracted from a PDF is always copied
										imagePath = Path2.GetUniqueFilePath(new DirectoryInfo(Path.GetTempPath()), Path.ChangeExtension(fileInfo.Name, ".jpg"));
										attachmentAction = AttachmentAction.Copy;
										
										image.Save(imagePath);
									}
									else
										success = false;
								}
								else
									success = false;
							}
							if (!success)
							{
								MessageBox.Show(owner, Strings.UnknownOrIllegalImageFormat, owner.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
								return;
							}

							var referenceCoverPath = new LinkedResource(imagePath);
							// Choosing the file that is already the reference's cover changes
							// nothing and does not update the remembered directory.
							if (!LinkedResource.IsNullOrEmpty(info.Row.ListItem.CoverPath) && info.Row.ListItem.CoverPath.Equals(referenceCoverPath)) return;

							// The remembered cover directory is the folder of the final image
							// path. For an image extracted from a PDF, that is the temp folder.
							Program.Settings.InitialDirectories.SetInitialDirectoryContext(InitialDirectoryContext.Cover, Path.GetDirectoryName(imagePath));
							info.Row.ListItem.CoverPath = new LinkedResource(imagePath, attachmentAction, AttachmentNaming.Auto);
						}
						break;

					case "AddCoverFromIsbnDownload":
						try
						{
							// The wait cursor on the owner is reset in finally, even if the lookup
							// throws.
							owner.Cursor = Cursors.WaitCursor;

							var reference = info.Row.ListItem;
							// A null bitmap from the ISBN lookup leads to the no-cover message.
							// Otherwise the bitmap becomes the reference's cover.
							var bitmap = new CoverLookup().Run(reference.Isbn);
							if (bitmap is not null)
							{
								reference.SetCoverFromBitmap(bitmap);
							}
							else
							{
								MessageBox.Show(owner, Strings.NoCoverAvailable, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
							}
						}
						finally
						{
							owner.Cursor = Cursors.Default;
						}
						break;

					case "AddCoverFromPreviewScreenshot":
						// The same conditions as the menu's enable check are tested again, because
						// the preview pane can change between opening the menu and clicking.
						if (!((DialogOwner as MainForm) is MainForm mainForm && mainForm.ActiveWorkspace == MainFormWorkspace.ReferenceEditor && mainForm.ActiveRightPaneTab == RightPaneTab.Preview && mainForm.IsRightPaneCollapsed == false && mainForm.PreviewControl.CanTakeScreenshot)) return;

						var bitmap2 = mainForm.PreviewControl.TakeScreenshot();
						try
						{
							info.Row.ListItem.SetCoverFromBitmap(bitmap2);
						}
						catch (Exception ex)
						{
							ex.Track();
							MessageBox.Show(TopLevelControl, StringUtility.FormatString(ZenlaNia.Resources.Strings.SaveCoverException, ex.Message), ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
							return;
						}

						// The screenshot is disposed only after the cover was set. When setting it
						// fails, the method shows the message and returns first.
						bitmap2?.Dispose();
						break;

					case "Copy":
						// Copy and Delete act only when the toolbar belongs to the cover property.
						// Delete removes the cover by setting CoverPath to null.
						if (info.Property != ReferencePropertyDescriptor.CoverPath) return;
						info.Row.CoverBox.Copy();
						break;

					case "Delete":
						if (info.Property != ReferencePropertyDescriptor.CoverPath) return;
						info.Row.ListItem.CoverPath = null;
						break;

					case "Edit":
						if (info is null) return;
						// Only the plain property ids have their own editors here. The
						// literature-list variants of abstract, evaluation and table of contents,
						// like any other property, go to ShowCitaviEntity.
						switch (info.Property.PropertyId)
						{
							case ReferencePropertyId.Abstract:
								PS.ShowAbstractForm(info.Row.ListItem);
								break;

							case ReferencePropertyId.Categories:
								PS.ShowAssignCategoriesForm(info.Row.ListItem);
								break;

							case ReferencePropertyId.Evaluation:
								PS.ShowEvaluationForm(info.Row.ListItem);
								break;

							case ReferencePropertyId.Groups:
								PS.ShowApplyGroupsForm(info.Row.ListItem);
								break;

							case ReferencePropertyId.Keywords:
								PS.ShowApplyKeywordsForm(info.Row.ListItem);
								break;

							case ReferencePropertyId.Locations:
								var locationSubCollectionContext = info.Row.GetSubCollectionContext<Location>(info.Control);
								// A control with no location context is logged as a warning, with
								// the control's name, and nothing opens.
								if (locationSubCollectionContext is null)
								{
									Telemetry.TrackTrace("GetSubCollectionContext for ReferencePropertyId.Locations is null",
										SeverityLevel.Warning,
										("Info.Control.Name", info.Control?.Name));
									return;
								}
								PS.ShowLocationForm(owner, locationSubCollectionContext.Item);
								break;

							case ReferencePropertyId.Notes:
								// Notes are not edited in a dialog. The MainForm owner switches
								// its right pane to Preview and shows the reference's notes there.
								if (owner is not MainForm { PreviewControl: not null } notesMainForm) return;
								notesMainForm.ActiveRightPaneTab = RightPaneTab.Preview;
								notesMainForm.PreviewControl.ShowReferenceNotesPreview(info.Reference);
								break;

							case ReferencePropertyId.Quotations:
								var quotationSubCollectionContext = info.Row.GetSubCollectionContext<KnowledgeItem>(info.Control);
								if (quotationSubCollectionContext is null)
								{
									Telemetry.TrackTrace("GetSubCollectionContext for ReferencePropertyId.Quotations is null",
										SeverityLevel.Warning,
										("Info.Control.Name", info.Control?.Name));
									return;
								}
								PS.ShowKnowledgeItemFormForExistingItem(owner, quotationSubCollectionContext.Item);
								break;

							case ReferencePropertyId.ShortTitle__LiteratureList:
								PS.ShowShortTitleDialog(owner, info.Reference);
								break;

							case ReferencePropertyId.Tasks:
								var taskSubCollectionContext = info.Row.GetSubCollectionContext<TaskItem>(info.Control);
								if (taskSubCollectionContext is null)
								{
									Telemetry.TrackTrace("GetSubCollectionContext for ReferencePropertyId.Tasks is null",
										SeverityLevel.Warning,
										("Info.Control.Name", info.Control?.Name));
									return;
								}
								PS.ShowTaskItemForm(owner, taskSubCollectionContext.Item);
								break;

							case ReferencePropertyId.TableOfContents:
								PS.ShowTableOfContentsForm(info.Row.ListItem);
								break;

							default:
								PS.ShowCitaviEntity(info.Row.ListItem, info.Property);
								break;
						}
						break;

					case "NewLocationLibrary":
					case "NewLocationLocalFileUri":
					case "NewLocationPrivateCollection":
					case "NewLocationRemoteUri":
						// New-location commands are sent to the owner's PerformCommand with the
						// same key and the reference.
						owner.PerformCommand(key, info.Row.ListItem);
						break;

					case "NewQuotationComment":
						// New quotations open with the shell's primary main form as their owner,
						// not the form that showed this toolbar. Only NewQuotationFile creates a
						// File item; the others create Text items with the matching quotation
						// type.
						PS.ShowKnowledgeItemFormForNewQuotation(PS.PrimaryMainForm, info.Row.ListItem, KnowledgeItemType.Text, quotationType: QuotationType.Comment);
						break;

					case "NewQuotationDirect":
						PS.ShowKnowledgeItemFormForNewQuotation(PS.PrimaryMainForm, info.Row.ListItem, KnowledgeItemType.Text, quotationType: QuotationType.DirectQuotation);
						break;

					case "NewQuotationFile":
						PS.ShowKnowledgeItemFormForNewQuotation(PS.PrimaryMainForm, info.Row.ListItem, KnowledgeItemType.File, quotationType: QuotationType.DirectQuotation);
						break;

					case "NewQuotationIndirect":
						PS.ShowKnowledgeItemFormForNewQuotation(PS.PrimaryMainForm, info.Row.ListItem, KnowledgeItemType.Text, quotationType: QuotationType.IndirectQuotation);
						break;

					case "NewQuotationSummary":
						PS.ShowKnowledgeItemFormForNewQuotation(PS.PrimaryMainForm, info.Row.ListItem, KnowledgeItemType.Text, quotationType: QuotationType.Summary);
						break;

					case "Open":
						// Opens the location bound to the current control. The preview control is
						// passed only when the owner is a MainForm; otherwise null is passed.
						var locationContext = info.Row.GetSubCollectionContext<Location>(info.Control);
						var previewControl = (owner as MainForm)?._previewControl;
						Program.StartProcessSafe(owner, locationContext.Item.Address.Resolve(), previewControl);
						break;

					case "OpenCover":
						try
						{
							owner.Cursor = Cursors.WaitCursor;

							// If the reference's own cover does not resolve to a file URI, the
							// parent's cover is tried. If there is still no file, the command ends
							// without starting a program.
							var fileUri = info.Row.ListItem.CoverPath.Resolve();
							if ((fileUri is null || !fileUri.IsFile) && info.Row.ListItem.ParentReference is not null) fileUri = info.Row.ListItem.ParentReference.CoverPath.Resolve();
							if (fileUri is null || !fileUri.IsFile) return;
							System.Diagnostics.Process.Start(fileUri.GetLocalPathSafe());
						}
						catch (Exception ex)
						{
							ex.Track();
							MessageBox.Show(owner, ex.Message, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						}
						finally
						{
							owner.Cursor = Cursors.Default;
						}
						break;

					case "PasteCover":
						// An image id of 0 from the clipboard means no image, and the command
						// ends. A nonzero id is released in finally, after the JPEG copy has been
						// saved to a temp file and attached with Copy.
						var gdPictureImaging = new GdPicture.GdPictureImaging();
						var imageId = 0;
						try
						{
							imageId = gdPictureImaging.CreateGdPictureImageFromClipboard();
							if (imageId == 0) return;

							var filePath = Path2.GetTempFileName("jpg", false);
							gdPictureImaging.SaveAsJPEG(imageId, filePath);

							info.Row.ListItem.CoverPath = new LinkedResource(filePath, AttachmentAction.Copy, AttachmentNaming.Auto);
						}
						catch (Exception ex)
						{
							ex.Track();
							imageId = 0;
						}
						finally
						{
							if (imageId != 0) gdPictureImaging.ReleaseGdPictureImage(imageId);
						}
						break;

					case "Preview":
						if (info is null) return;
						// Abstract, evaluation and table of contents share one content preview.
						// Each case needs a MainForm owner with a preview control, and switches to
						// the Preview tab first.
						switch (info.Property.PropertyId)
						{
							case ReferencePropertyId.Abstract:
							case ReferencePropertyId.Evaluation:
							case ReferencePropertyId.TableOfContents:
								if (owner is not MainForm { PreviewControl: not null } contentMainForm) return;
								contentMainForm.ActiveRightPaneTab = RightPaneTab.Preview;
								contentMainForm.PreviewControl.ShowReferenceContentPreview(info.Row.ListItem);
								break;

							case ReferencePropertyId.CoverPath:
								if (owner is not MainForm { PreviewControl: not null } coverMainForm) return;
								coverMainForm.ActiveRightPaneTab = RightPaneTab.Preview;
								coverMainForm.PreviewControl.ShowReferenceCoverPreview(info.Row.ListItem);
								break;

							case ReferencePropertyId.Locations:
								if (owner is not MainForm { PreviewControl: not null } locationMainForm) return;
								locationMainForm.ActiveRightPaneTab = RightPaneTab.Preview;
								locationMainForm.PreviewControl.ShowLocationPreview(info.Row.GetSubCollectionContext<Location>(info.Control).Item, PreviewBehaviour.SkipEntryPage);
								break;

							case ReferencePropertyId.Quotations:
								if (owner is not MainForm { PreviewControl: not null } quotationMainForm) return;
								quotationMainForm.ActiveRightPaneTab = RightPaneTab.Preview;
								// Holding Shift alone when the command runs passes true to the
								// quotation preview.
								quotationMainForm.PreviewControl.ShowReferenceEditorOverviewKnowledgeItemPreview(info.Row.GetSubCollectionContext<KnowledgeItem>(info.Control).Item, ModifierKeys == Keys.Shift);
								break;
						}
						break;

					case "ShowCover":
						try
						{
							owner.Cursor = Cursors.WaitCursor;
							// Resets the cover box with SkipEntryPage. Errors are tracked and
							// shown to the user, and the cursor is restored in every case.
							info.Row.CoverBox.Reset(PreviewBehaviour.SkipEntryPage);
						}
						catch (Exception ex)
						{
							ex.Track();
							MessageBox.Show(owner, ex.Message, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						}
						finally
						{
							owner.Cursor = Cursors.Default;
						}
						break;

					default:
						// Unknown keys go to the shared handler with no exception object.
						HandlePerformCommandException(null, key, tool, listToolItem);
						break;
				}
			}
			catch (NullReferenceException ex) { ex.Track(); return; }

			// Reached only when no branch returned early. The local copy of the context is
			// dropped.
			info = null;
		}
	}
}
