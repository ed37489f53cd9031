/*
 * Refreshes the main form's toolbar and context-menu tools from current state: the update-status
 * tools from Program.CitaviUpdate, the child and sibling reference lists of _activeReference, and
 * the categories and groups editor context menus. Every method looks tools up by string key in
 * MainTBM (or in the passed menu) and writes their SharedProps or InstanceProps directly. The list
 * builders clear and refill a ListTool, keying each item by the reference Id string, and use an
 * "empty" placeholder item when there is nothing to list. The context-menu methods first reset
 * tools to a hidden, untagged state and then fill in the category or group found in the editor
 * text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Windows.Forms;
using Infragistics.Win.UltraWinToolbars;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Settings;
using ZenlaNia.Citavi.Shell.Controls.Editors;
using ZenlaNia.Collections;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using ZenlaNia.Resources;
using ZenlaNia.Desktop;

namespace ZenlaNia.Citavi.Shell
{
	public partial class MainForm : ProjectShellForm, ISupportReferenceSelection
	{
		/// <summary>
		/// Maps Program.CitaviUpdate.State onto tool visibility. NotAvailable and the enum's
		/// default value both take the else branch. Any other state that no switch case names
		/// leaves every tool as it was.
		/// </summary>
		private void UpdateCitaviUpdateState()
		{
			// With no project open, the tools are left untouched.
			if (Project == null) return;

			if (Program.CitaviUpdate.State != UpdateInfoState.NotAvailable
				&& Program.CitaviUpdate.State != default(UpdateInfoState))
			{
				switch (Program.CitaviUpdate.State)
				{
					case UpdateInfoState.Available:
						// Each Available pass resets the progress tool's width to 100 before
						// hiding it, so a later Downloading state shows it at that width.
						MainTBM.Tools["UpdateDownloadProgress"].SharedProps.Width = 100;

						MainTBM.Tools["ShowUpdateInfo"]
							.SharedProps.Visible = true;

						MainTBM.Tools["UpdateDownloadProgress"]
							.SharedProps.Visible = false;
						break;

					case UpdateInfoState.Downloading:
						// Layout is suspended only when the progress tool is about to become
						// visible. Repeated Downloading calls with the tool already shown skip the
						// suspend, and the flag makes sure ResumeLayout runs only when
						// SuspendLayout did.
						var suspendResumeLayout = false;
						if (!MainTBM.Tools["UpdateDownloadProgress"].SharedProps.Visible)
						{
							SuspendLayout();
							suspendResumeLayout = true;
						}

						MainTBM.Tools["HelpLiveUpdate"]
							.SharedProps.Enabled = false;

						MainTBM.Tools["ShowUpdateInfo"]
							.SharedProps.Visible = false;

						MainTBM.Tools["UpdateDownloadProgress"]
							.SharedProps.Visible = true;

						if (suspendResumeLayout)
						{
							ResumeLayout();
						}

						break;

					// Downloaded and Install share one branch: the info tool's caption becomes the
					// install text and takes the place of the progress tool.
					case UpdateInfoState.Downloaded:
					case UpdateInfoState.Install:
						MainTBM.Tools["HelpLiveUpdate"]
							.SharedProps.Enabled = false;

						MainTBM.Tools["ShowUpdateInfo"]
							.SharedProps.Caption = Tools.MainForm_UpdateInstall;

						MainTBM.Tools["ShowUpdateInfo"]
							.SharedProps.Visible = true;

						MainTBM.Tools["UpdateDownloadProgress"]
							.SharedProps.Visible = false;
						break;
				}
			}
			else
			{
				MainTBM.Tools["ShowUpdateInfo"]
					.SharedProps.Visible = false;

				// Outside an active update, manual live update stays available unless the admin
				// setting disables it.
				MainTBM.Tools["HelpLiveUpdate"]
					.SharedProps.Enabled = !AdminSettings.DisableAutoCheckForLiveUpdate_Flag;
			}
		}
		/// <summary>
		/// Rebuilds the ChildReferencesList from _activeReference, which must not be null. With no
		/// children, the label and list are disabled and hold only the placeholder item.
		/// </summary>
		private void UpdateChildReferencesListTool()
		{
			var childReferencesList = (ListTool)MainTBM.Tools["ChildReferencesList"];
			childReferencesList.ListToolItems.Clear();
			// ToList gives a separate list, so the sort below does not reorder the reference's own
			// ChildReferences.
			var childReferences = _activeReference.ChildReferences.ToList();

			if (!childReferences.Any())
			{
				MainTBM.Tools["GoToChildReferenceLabel"].SharedProps.Enabled = false;
				childReferencesList.ListToolItems.Add("empty", Tools.NoReferences.ToToolbarString());
				childReferencesList.SharedProps.Enabled = false;
				return;
			}

			MainTBM.Tools["GoToChildReferenceLabel"].SharedProps.Enabled = true;
			childReferencesList.SharedProps.Enabled = true;
			childReferencesList.SharedProps.AppearancesSmall.Appearance.ForeColor = KnownColors.LinkBlue;

			// A single child needs no sort. Otherwise the comparer gets its descriptors in the
			// order Volume, PageRange, ShortTitle, all ascending.
			if (childReferences.Count > 1)
			{
				var sortDescriptors = new List<PropertySortDescriptor<Reference>>();

				sortDescriptors.Add(
					new PropertySortDescriptor<Reference>(
						ReferencePropertyDescriptor.Volume,
						System.ComponentModel.ListSortDirection.Ascending
					)
				);

				sortDescriptors.Add(
					new PropertySortDescriptor<Reference>(
						ReferencePropertyDescriptor.PageRange,
						System.ComponentModel.ListSortDirection.Ascending
					)
				);

				sortDescriptors.Add(
					new PropertySortDescriptor<Reference>(
						ReferencePropertyDescriptor.ShortTitle,
						System.ComponentModel.ListSortDirection.Ascending
					)
				);

				childReferences.Sort(new PropertyComparer<Reference>(sortDescriptors));
			}

			foreach (var reference in childReferences)
			{
				// Only references with a ParentReference core field get bracketed detail. The
				// label is the reference text plus "[volume, pages]", "[volume]" or "[pages]",
				// depending on which values are present.
				if (reference.HasCoreField(ReferenceTypeCoreFieldId.ParentReference))
				{
					if (reference.HasCoreField(ReferenceTypeCoreFieldId.Volume) && !String.IsNullOrEmpty(reference.Volume))
					{
						if (reference.HasCoreField(ReferenceTypeCoreFieldId.ParentReference) && !string.IsNullOrEmpty(reference.PageRange.StartPage.ToString()))
						{
							childReferencesList.ListToolItems.Add(
								reference.Id.ToString(),
								(reference + " [" +
								 reference.Volume + ", " +
								 reference.PageRange + "]").ToToolbarString()
							);
						}
						else
						{
							childReferencesList.ListToolItems.Add(
								reference.Id.ToString(),
								(reference + " [" +
								 reference.Volume + "]").ToToolbarString()
							);
						}
					}
					else if (!string.IsNullOrEmpty(reference.PageRange.StartPage.ToString()))
					{
						childReferencesList.ListToolItems.Add(
							reference.Id.ToString(),
							(reference + " [" +
							 reference.PageRange + "]").ToToolbarString()
						);
					}
					else
					{
						// With neither a volume nor a page start, the plain reference text is
						// used.
						childReferencesList.ListToolItems.Add(
							reference.Id.ToString(),
							reference.ToString().ToToolbarString()
						);
					}
				}
				else
				{
					childReferencesList.ListToolItems.Add(
						reference.Id.ToString(),
						reference.ToString().ToToolbarString()
					);
				}
			}

			// Deselect the selected item, without fireing an event
			MainTBM.EventManager.AllEventsEnabled = false;
			childReferencesList.SelectedItemIndex = -1;
			MainTBM.EventManager.AllEventsEnabled = true;
		}
		/// <summary>
		/// Sets the parent-navigation caption first, so it is correct in both branches, and then
		/// lists the parent's other children. The active reference must not be null.
		/// </summary>
		private void UpdateSiblingReferencesListTool()
		{
			var siblingReferencesList = (ListTool)MainTBM.Tools["SiblingReferencesList"];
			siblingReferencesList.ListToolItems.Clear();
			// A reference without a parent gets the disabled caption. Otherwise the shortened
			// parent text is formatted into the caption.
			var caption = _activeReference.ParentReference == null ? Tools.GoToParentReferenceDisabled : String.Format(Tools.GoToParentReference, ResourceHelper.Shorten(_activeReference.ParentReference.ToString()));
			MainTBM.Tools["GoToParentReference"].SharedProps.Caption = caption;
			if (_activeReference.ParentReference == null)
			{
				MainTBM.Tools["GoToParentReference"].SharedProps.Enabled = false;
				siblingReferencesList.ListToolItems.Add("empty", Tools.NoOtherContributions.ToToolbarString());
				siblingReferencesList.SharedProps.Enabled = false;
				return;
			}

			MainTBM.Tools["GoToParentReference"].SharedProps.Enabled = true;
			MainTBM.Tools["GoToParentReference"].SharedProps.AppearancesSmall.Appearance.ForeColor = KnownColors.LinkBlue;
			var siblingReferences = _activeReference.ParentReference.ChildReferences.ToList();
			// The active reference is removed from its own siblings. If it is the parent's only
			// child, the list shows the placeholder while GoToParentReference stays enabled.
			siblingReferences.Remove(_activeReference);

			if (!siblingReferences.Any())
			{
				siblingReferencesList.ListToolItems.Add("empty", Tools.NoOtherContributions.ToToolbarString());
				siblingReferencesList.SharedProps.Enabled = false;
			}
			else
			{
				siblingReferencesList.SharedProps.Enabled = true;
				siblingReferencesList.SharedProps.AppearancesSmall.Appearance.ForeColor = KnownColors.LinkBlue;

				if (siblingReferences.Count > 1)
				{
					var sortDescriptors = new List<PropertySortDescriptor<Reference>>();

					sortDescriptors.Add(
						new PropertySortDescriptor<Reference>(
							ReferencePropertyDescriptor.Volume,
							System.ComponentModel.ListSortDirection.Ascending
						)
					);

					sortDescriptors.Add(
						new PropertySortDescriptor<Reference>(
							ReferencePropertyDescriptor.PageRange,
							System.ComponentModel.ListSortDirection.Ascending
						)
					);

					sortDescriptors.Add(
						new PropertySortDescriptor<Reference>(
							ReferencePropertyDescriptor.ShortTitle,
							System.ComponentModel.ListSortDirection.Ascending
						)
					);

					siblingReferences.Sort(new PropertyComparer<Reference>(sortDescriptors));
				}

				foreach (var reference in siblingReferences)
				{
					// Same label rules as the child list, except that every branch here is reached
					// without an outer ParentReference check, so the page-only case tests that
					// core field itself.
					if (reference.HasCoreField(ReferenceTypeCoreFieldId.Volume) && !String.IsNullOrEmpty(reference.Volume))
					{
						if (reference.HasCoreField(ReferenceTypeCoreFieldId.ParentReference) && !string.IsNullOrEmpty(reference.PageRange.StartPage.ToString()))
						{
							siblingReferencesList.ListToolItems.Add(
								reference.Id.ToString(),
								(reference + " [" +
								 reference.Volume + ", " +
								 reference.PageRange + "]").ToToolbarString()
							);
						}
						else
						{
							siblingReferencesList.ListToolItems.Add(
								reference.Id.ToString(),
								(reference + " [" +
								 reference.Volume + "]").ToToolbarString()
							);
						}
					}
					else if (reference.HasCoreField(ReferenceTypeCoreFieldId.ParentReference) && !string.IsNullOrEmpty(reference.PageRange.StartPage.ToString()))
					{
						siblingReferencesList.ListToolItems.Add(
							reference.Id.ToString(),
							(reference + " [" +
							 reference.PageRange + "]").ToToolbarString()
						);
					}
					else
					{
						siblingReferencesList.ListToolItems.Add(
							reference.Id.ToString(),
							reference.ToString().ToToolbarString()
						);
					}
				}

				// Deselect the selected item, without fireing an event
				MainTBM.EventManager.AllEventsEnabled = false;
				siblingReferencesList.SelectedItemIndex = -1;
				MainTBM.EventManager.AllEventsEnabled = true;
			}
		}
		/// <summary>
		/// Prepares the categories editor's context menu. The ReadWrite permission decides whether
		/// the assign caption and the remove tool are offered. Cut and Paste are always disabled
		/// here.
		/// </summary>
		private void UpdateCategoriesEditorContextMenu(PopupMenuTool contextMenu)
		{
			var adminPermission = Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;

			// Update 'ShowFieldEditorDialog' Tool Label
			if (adminPermission)
			{
				contextMenu.Tools["ShowFieldEditorDialog"].InstanceProps.Caption =
					string.IsNullOrEmpty(categoriesEditor.Text) ?
					Tools.AssignCategories :
					Tools.AssignRemoveCategories;
			}

			contextMenu.Tools["RemoveCategory"].SharedProps.Visible = false;
			contextMenu.Tools["GoToCategoryReferencesMenu"].SharedProps.Visible = false;

			contextMenu.Tools["ShowCategoryList"].InstanceProps.Caption = Tools.ShowCategoryList_Long;

			contextMenu.Tools["Copy"].SharedProps.Enabled = IsCommandEnabled(MainFormCommand.Copy);
			contextMenu.Tools["Cut"].SharedProps.Enabled = false;
			contextMenu.Tools["Paste"].SharedProps.Enabled = false;

			// Tags are cleared on every opening, so an Id from an earlier opening does not survive
			// when no category is under the cursor.
			contextMenu.Tools["RemoveCategory"].SharedProps.Tag = null;
			contextMenu.Tools["ShowCategoryList"].SharedProps.Tag = null;

			var goToCategoryReferencesMenu = (PopupMenuTool)
				contextMenu.Tools["GoToCategoryReferencesMenu"];

			// Without the submenu, the method stops after the reset above, leaving the
			// category-specific tools hidden.
			if (goToCategoryReferencesMenu == null) return;

			goToCategoryReferencesMenu.Tools["FilterByCategory"].SharedProps.Tag = null;

			if (!string.IsNullOrEmpty(categoriesEditor.Text))
			{
				// Unlike the groups menu, the category comes from the editor's ActiveCategory and
				// not from the mouse position.
				var categoryAtCursorLocation = categoriesEditor.ActiveCategory;

				if (categoryAtCursorLocation != null)
				{
					if (adminPermission)
					{
						contextMenu.Tools["RemoveCategory"].SharedProps.Tag = categoryAtCursorLocation.Id;
					}

					contextMenu.Tools["ShowCategoryList"].SharedProps.Tag = categoryAtCursorLocation.Id;

					goToCategoryReferencesMenu.Tools["FilterByCategory"].SharedProps.Tag = categoryAtCursorLocation.Id;

					if (adminPermission)
					{
						contextMenu.Tools["RemoveCategory"].SharedProps.Visible = true;
						contextMenu.Tools["RemoveCategory"].SharedProps.Caption = String.Format(Tools.RemoveCategory, ResourceHelper.Shorten(categoryAtCursorLocation.ToString().ToToolbarString()));
					}

					goToCategoryReferencesMenu.SharedProps.Visible = true;
					// Truncate(40) keeps the submenu captions and the more-items dialog title
					// short for long category names.
					goToCategoryReferencesMenu.SharedProps.Caption = string.Format(Tools.GoToCategoryReferencesMenu, categoryAtCursorLocation.ToString().Truncate(40));
					goToCategoryReferencesMenu.Tools["FilterByCategory"].InstanceProps.Caption = string.Format(Tools.GoToCategoryReferencesMenu_FilterByCategory, categoryAtCursorLocation.ToString().Truncate(40));

					var referencesList = (ListTool)MainTBM.Tools["ReferencesList"];
					referencesList.MoreItemsText = Tools.ListTool_MoreItems;
					// This sets a customized string in the toolbar library's resource customizer,
					// so the more-items dialog title takes the current category name.
					Infragistics.Win.UltraWinToolbars.Resources.Customizer.SetCustomizedString("MoreItemsDlgTitle", categoryAtCursorLocation.ToString().Truncate(40));

					referencesList.ListToolItems.Clear();
					var references = categoryAtCursorLocation.References.ToList();
					// The active reference is left out of its own category's list. If no other
					// reference remains, the list, the submenu and the filter tool are all
					// disabled.
					references.Remove(ActiveReference);
					references.Sort(ReferenceComparer.ShortTitleAscending);

					if (!references.Any())
					{
						referencesList.ListToolItems.Add("empty", Tools.NoReferences.ToToolbarString());
						referencesList.SharedProps.Enabled = false;
						goToCategoryReferencesMenu.SharedProps.Enabled = false;
						goToCategoryReferencesMenu.Tools["FilterByCategory"].SharedProps.Enabled = false;
					}
					else
					{
						referencesList.SharedProps.Enabled = true;
						referencesList.SharedProps.AppearancesSmall.Appearance.ForeColor = KnownColors.LinkBlue;
						goToCategoryReferencesMenu.SharedProps.Enabled = true;
						goToCategoryReferencesMenu.Tools["FilterByCategory"].SharedProps.Enabled = true;

						foreach (var reference in references)
						{
							// Each item key is the reference Id string, and its display text is
							// cut to 80 characters.
							referencesList.ListToolItems.Add(reference.Id.ToString(), reference.ToString().Truncate(80).ToToolbarString());
						}
					}
				}
			}
		}
		/// <summary>
		/// Takes the semicolon-separated segment of the editor text around position and looks it up
		/// in Project.Categories. Position must lie within 0..Text.Length, or IndexOf throws.
		/// Example: for "A; B; C" with position 3, nextIndex is 4; if PreviousIndexOf gives 1,
		/// Substring(1, 3) is "; B", and the trim below turns it into "B".
		/// </summary>
		private Category FindCategoryAtCursorLocation(TextEditor editor, int position)
		{
			var nextIndex = editor.Text.IndexOf(';', position);
			var previousIndex = editor.PreviousIndexOf(editor.Text, ';', position);
			var categoryShortName = default(string);

			if (previousIndex == -1 && nextIndex == -1)
				categoryShortName = editor.Text;
			else if (nextIndex == -1)
				categoryShortName = editor.Text.Substring(previousIndex);
			else if (previousIndex == -1)
				categoryShortName = editor.Text.Substring(0, nextIndex);
			else
				categoryShortName = editor.Text.Substring(previousIndex, nextIndex - previousIndex);

			// Remove the ';'  from categoryShortName
			categoryShortName = categoryShortName.Trim(' ', ';');
			return Project.Categories.FindFullName(categoryShortName);
		}
		/// <summary>
		/// Prepares the groups editor's context menu. Any exception during the refresh is sent to
		/// Telemetry and not rethrown, so the menu still opens with whatever was already set.
		/// Unlike the categories menu, Cut and Paste follow IsCommandEnabled, and EditGroup is
		/// offered without the permission check.
		/// </summary>
		private void UpdateGroupsEditorContextMenu(PopupMenuTool contextMenu)
		{
			try
			{
				var adminPermission = Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;

				// Update 'ShowFieldEditorDialog' Tool Label
				if (adminPermission)
				{
					contextMenu.Tools["ShowFieldEditorDialog"].InstanceProps.Caption =
						string.IsNullOrEmpty(groupsEditor.Text) ?
						Tools.ApplyGroups :
						Tools.ApplyRemoveGroups;

					contextMenu.Tools["ShowFieldEditorDialog"].SharedProps.Enabled = true;
				}

				contextMenu.Tools["EditGroup"].SharedProps.Visible = false;

				contextMenu.Tools["ShowGroupList"].InstanceProps.Caption = Tools.ShowGroupList_Long;

				contextMenu.Tools["Copy"].SharedProps.Enabled = IsCommandEnabled(MainFormCommand.Copy);
				contextMenu.Tools["Cut"].SharedProps.Enabled = IsCommandEnabled(MainFormCommand.Cut);
				contextMenu.Tools["Paste"].SharedProps.Enabled = IsCommandEnabled(MainFormCommand.Paste);

				contextMenu.Tools["EditGroup"].SharedProps.Tag = null;
				contextMenu.Tools["ShowGroupList"].SharedProps.Tag = null;

				if (!string.IsNullOrEmpty(groupsEditor.Text))
				{
					// The mouse position is converted to editor client coordinates and then to a
					// character index. That index is the position used to find the group.
					var groupAtCursorLocation = FindGroupAtCursorLocation(groupsEditor, groupsEditor.GetCharIndexFromPosition(groupsEditor.PointToClient(Control.MousePosition)));

					if (groupAtCursorLocation != null)
					{
						contextMenu.Tools["EditGroup"].SharedProps.Tag = groupAtCursorLocation.Id;
						contextMenu.Tools["ShowGroupList"].SharedProps.Tag = groupAtCursorLocation.Id;

						contextMenu.Tools["EditGroup"].SharedProps.Visible = true;
						contextMenu.Tools["EditGroup"].SharedProps.Caption = String.Format(Tools.EditGroup, ResourceHelper.Shorten(groupAtCursorLocation.ToString())).ToToolbarString();
					}
				}
			}
			catch (Exception ex)
			{
				Telemetry.TrackException(ex);
			}
		}
		/// <summary>
		/// Uses the same semicolon slicing as FindCategoryAtCursorLocation, but looks the trimmed
		/// name up in Project.Groups.
		/// </summary>
		private Group FindGroupAtCursorLocation(TextEditor editor, int position)
		{
			var nextIndex = editor.Text.IndexOf(';', position);
			var previousIndex = editor.PreviousIndexOf(editor.Text, ';', position);
			var groupName = default(string);

			// With no ';' on either side, the whole text is the name. With only a previous ';',
			// the slice runs from it to the end. With only a next ';', it runs from the start up
			// to that ';'.
			if (previousIndex == -1 && nextIndex == -1)
				groupName = editor.Text;
			else if (nextIndex == -1)
				groupName = editor.Text.Substring(previousIndex);
			else if (previousIndex == -1)
				groupName = editor.Text.Substring(0, nextIndex);
			else
				groupName = editor.Text.Substring(previousIndex, nextIndex - previousIndex);

			// Remove the ';'  from groupName
			groupName = groupName.Trim(' ', ';');
			return Project.Groups.FindFullName(groupName);
		}
	}
}
