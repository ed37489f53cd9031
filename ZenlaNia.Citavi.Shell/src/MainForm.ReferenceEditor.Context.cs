using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Collections;

namespace ZenlaNia.Citavi.Shell
{
	public partial class MainForm
	{
		#region SyncContext

		/// <summary>
		/// Pushes the active reference's context fields into the editors: categories, keywords,
		/// groups, reference links in both directions, and text links.
		/// </summary>
		private void RefreshContext()
		{
			// The pending flag is cleared first, so a refresh requested while this one runs is not
			// lost.
			_refreshContextPending = false;
			categoriesEditor.CategorizableEntity               = _activeReference;

			// Keywords are shown sorted. If AutoSort is off, it is switched on with notifications
			// suspended, so turning it on raises no change events.
			if (!_activeReference.Keywords.AutoSort)
			{
				try
				{
					_activeReference.Keywords.SuspendNotification();
					_activeReference.Keywords.AutoSort = true;
				}
				catch (Exception ex)
				{
					Telemetry.TrackException(ex);
				}
				finally
				{
					// Notifications are always resumed, even when enabling AutoSort failed, so the
					// collection never stays suspended. Both false arguments resume without
					// raising a catch-up notification.
					_activeReference.Keywords.ResumeNotification(false, false);
				}
			}

			keywordsEditor.Text                                = _activeReference.Keywords.ToString();
			groupsEditor.Text                                  = _activeReference.Groups.ToString();

			// Only links whose indication is exactly "ReferenceLink" (ordinal, case-sensitive)
			// count. PDF links and other indications on the same reference are left out.
			var entityLinks                                    = _activeReference.EntityLinks.Where(item => item.Indication.Equals("ReferenceLink", StringComparison.Ordinal)).ToList();

			// Links that start at this reference go to the source repeater. Each repeater gets its
			// own sorted collection built from a snapshot list, so changes to the reference's
			// links do not show up until the next refresh.
			var entityLinkCollection                           = new NotificationCollection<EntityLink>(false, false, true, false, entityLinks.Where(item => item.Source == _activeReference).ToList())
			                                                     {
				                                                     AutoSort = true
			                                                     };
			sourceEntityLinksSmartRepeater.DataSource          = entityLinkCollection;

			// The variable is reused for the links that point at this reference. A self-link,
			// whose source and target are both this reference, appears in both repeaters.
			entityLinkCollection                               = new NotificationCollection<EntityLink>(false, false, true, false, entityLinks.Where(item => item.Target == _activeReference).ToList())
			                                                     {
				                                                     AutoSort = true
			                                                     };

			targetEntityLinksSmartRepeater.DataSource          = entityLinkCollection;
			textLinksEditor.Text                               = _activeReference.TextLinks;
		}

		#endregion

		#region sourceEntityLinksSmartRepeater

		/// <summary>
		/// Handles the Enter event of the sourceEntityLinksSmartRepeater control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="T:System.EventArgs"/> instance containing the event data.</param>
		private void sourceEntityLinksSmartRepeater_Enter(object sender, EventArgs e)
		{
			helpBox.ShowHelp(HelpContext.EntityLinks);
		}

		/// <summary>
		/// Handles the MouseUp event of the sourceEntityLinksSmartRepeater control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="T:System.Windows.Forms.MouseEventArgs"/> instance containing the event data.</param>
		private void sourceEntityLinksSmartRepeater_MouseUp(object sender, MouseEventArgs e)
		{
			try
			{
				if (e.Button == MouseButtons.Right)
				{
					ReferenceEditorSourceEntityLinksTBM.ShowPopup("ReferenceEditorSourceEntityLinksContextMenu");
				}
			}
			catch (Exception ex)
			{
				Telemetry.TrackException(ex);
			}
		}

		/// <summary>
		/// Handles the RowDoubleClick event of the sourceEntityLinksSmartRepeater control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="T:ZenlaNia.Citavi.Shell.Controls.SmartRepeaters.SmartRepeaterRowMouseEventArgs{ZenlaNia.Citavi.EntityLink}"/> instance containing the event data.</param>
		private void sourceEntityLinksSmartRepeater_RowDoubleClick(object sender, Controls.SmartRepeaters.SmartRepeaterRowMouseEventArgs<EntityLink> e)
		{
			ProjectShell.ShowEntityLinkForm(e.Row.ListItem);
		}

		/// <summary>
		/// Handles the RowMouseUp event of the sourceEntityLinksSmartRepeater control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="T:ZenlaNia.Citavi.Shell.Controls.SmartRepeaters.SmartRepeaterRowMouseEventArgs{ZenlaNia.Citavi.EntityLink}"/> instance containing the event data.</param>
		private void sourceEntityLinksSmartRepeater_RowMouseUp(object sender, Controls.SmartRepeaters.SmartRepeaterRowMouseEventArgs<EntityLink> e)
		{
			try
			{
				if (e.Button == MouseButtons.Right)
				{
					ReferenceEditorSourceEntityLinksTBM.ShowPopup("ReferenceEditorSourceEntityLinksContextMenu");
				}
			}
			catch (Exception ex)
			{
				Telemetry.TrackException(ex);
			}
		}

		#endregion

		#region categoriesEditor

		/// <summary>
		/// Handles the Enter event of the categoriesEditor control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="T:System.EventArgs"/> instance containing the event data.</param>
		private void categoriesEditor_Enter(object sender, EventArgs e)
		{
			helpBox.ShowHelp(HelpContext.Categories);
		}

		/// <summary>
		/// Handles the LinkClicked event of the categoriesLabel control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="T:System.Windows.Forms.LinkLabelLinkClickedEventArgs"/> instance containing the event data.</param>
		private void categoriesLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			EditCategories();
		}

		#endregion

		#region groupsEditor

		/// <summary>
		/// Handles the BeforeDropDown event of the groupsEditor control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="T:System.EventArgs"/> instance containing the event data.</param>
		private void groupsEditor_BeforeDropDown(object sender, EventArgs e)
		{
			RefreshGroupsEditor();
		}

		/// <summary>
		/// Handles the Enter event of the groupsEditor control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="T:System.EventArgs"/> instance containing the event data.</param>
		private void groupsEditor_Enter(object sender, EventArgs e)
		{
			helpBox.ShowHelp(HelpContext.Groups);
		}

		/// <summary>
		/// Handles the Validating event of the groupsEditor control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="T:System.ComponentModel.CancelEventArgs"/> instance containing the event data.</param>
		private void groupsEditor_Validating(object sender, CancelEventArgs e)
		{
			// Leading and trailing spaces and separators are ignored, so "A; B;" compares equal to
			// the stored "A; B".
			var text = groupsEditor.Text.Trim(' ', ';');
			var old  = _activeReference.Groups.ToString();

			// If the text is unchanged the method returns early, so tabbing through the field does
			// not touch the reference.
			if (text.Equals(old, StringComparison.Ordinal)) return;

			// A blank field removes every group from the reference. The groups themselves stay in
			// the project.
			if (string.IsNullOrEmpty(text))
			{
				_activeReference.Groups.Clear();
				return;
			}

			var groups = GroupTextParser.Parse(text, Project);
			// The parsed groups are joined again before comparing, so text that differs only in
			// formatting from the stored value causes no write.
			if (GroupTextParser.Join(groups).Equals(old, StringComparison.Ordinal)) return;

			// A snapshot of the project's groups is taken before ReplaceBy, so groups that the
			// parser or ReplaceBy add to the project can be found afterwards.
			var oldGroups = Project.Groups.ToList();

			_activeReference.Groups.ReplaceBy(groups);

			// Handle newly created groups
			oldGroups = Project.Groups.Except(oldGroups).ToList();
			// Only groups that did not exist before this edit get the special display type.
			// Existing groups keep their display type.
			foreach (var group in oldGroups)
			{
				group.DisplayType = GroupDisplayType.ReferenceEditor;
			}
		}

		/// <summary>
		/// Handles the LinkClicked event of the groupsLabel control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="T:System.Windows.Forms.LinkLabelLinkClickedEventArgs"/> instance containing the event data.</param>
		private void groupsLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			EditGroups();
		}

		#endregion

		#region keywordsEditor

		/// <summary>
		/// Handles the BeforeDropDown event of the keywordsEditor control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="T:System.EventArgs"/> instance containing the event data.</param>
		private void keywordsEditor_BeforeDropDown(object sender, EventArgs e)
		{
			RefreshKeywordsEditor();
		}

		/// <summary>
		/// Handles the Enter event of the keywordsEditor control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="T:System.EventArgs"/> instance containing the event data.</param>
		private void keywordsEditor_Enter(object sender, EventArgs e)
		{
			helpBox.ShowHelp(HelpContext.Keywords);
		}

		/// <summary>
		/// Handles the Validating event of the keywordsEditor control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="T:System.ComponentModel.CancelEventArgs"/> instance containing the event data.</param>
		private void keywordsEditor_Validating(object sender, CancelEventArgs e)
		{
			// Same trimming rule as the groups field: outer spaces and separators do not count as
			// a change.
			var text = keywordsEditor.Text.Trim(' ', ';');
			var old  = _activeReference.Keywords.ToString();

			if (text.Equals(old, StringComparison.Ordinal)) return;

			// The previous keywords are copied before the collection is changed, so Cleanup can
			// still see which keywords were removed from this reference.
			var oldKeywords = new List<Keyword>(_activeReference.Keywords);

			if (string.IsNullOrEmpty(text))
			{
				_activeReference.Keywords.Clear();
				// After clearing, the project cleanup is given the old keywords, presumably so it
				// can drop ones no longer in use. The clear must happen first, or those keywords
				// would still count as used.
				_activeReference.Project.Keywords.Cleanup(oldKeywords);
				return;
			}

			var keywords = KeywordTextParser.Parse(text, Project);
			// The joined form of the parsed keywords is compared, so a reformatted but equal list
			// causes no write and no cleanup.
			if (KeywordTextParser.Join(keywords).Equals(old, StringComparison.Ordinal)) return;

			
			_activeReference.Keywords.ReplaceBy(keywords);
			Project.Keywords.Cleanup(oldKeywords);
		}

		/// <summary>
		/// Handles the LinkClicked event of the keywordsLabel control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="T:System.Windows.Forms.LinkLabelLinkClickedEventArgs"/> instance containing the event data.</param>
		private void keywordsLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			EditKeywords();
		}

		#endregion

		#region targetEntityLinksSmartRepeater

		/// <summary>
		/// Handles the Enter event of the targetEntityLinksSmartRepeater control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="T:System.EventArgs"/> instance containing the event data.</param>
		private void targetEntityLinksSmartRepeater_Enter(object sender, EventArgs e)
		{
			helpBox.ShowHelp(HelpContext.ReferenceLinks);
		}

		/// <summary>
		/// Handles the MouseUp event of the targetEntityLinksSmartRepeater control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="T:System.Windows.Forms.MouseEventArgs"/> instance containing the event data.</param>
		private void targetEntityLinksSmartRepeater_MouseUp(object sender, MouseEventArgs e)
		{
			try
			{
				if (e.Button == MouseButtons.Right)
				{
					ReferenceEditorTargetEntityLinksTBM.ShowPopup("ReferenceEditorTargetEntityLinksContextMenu");
				}
			}
			catch (Exception ex)
			{
				Telemetry.TrackException(ex);
			}
		}

		/// <summary>
		/// Handles the RowDoubleClick event of the targetEntityLinksSmartRepeater control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="T:ZenlaNia.Citavi.Shell.Controls.SmartRepeaters.SmartRepeaterRowMouseEventArgs{ZenlaNia.Citavi.EntityLink}"/> instance containing the event data.</param>
		private void targetEntityLinksSmartRepeater_RowDoubleClick(object sender, Controls.SmartRepeaters.SmartRepeaterRowMouseEventArgs<EntityLink> e)
		{
			ProjectShell.ShowEntityLinkForm(e.Row.ListItem);
		}

		/// <summary>
		/// Handles the RowMouseUp event of the targetEntityLinksSmartRepeater control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="T:ZenlaNia.Citavi.Shell.Controls.SmartRepeaters.SmartRepeaterRowMouseEventArgs{ZenlaNia.Citavi.EntityLink}"/> instance containing the event data.</param>
		private void targetEntityLinksSmartRepeater_RowMouseUp(object sender, Controls.SmartRepeaters.SmartRepeaterRowMouseEventArgs<EntityLink> e)
		{
			try
			{
				if (e.Button == MouseButtons.Right)
				{
					ReferenceEditorTargetEntityLinksTBM.ShowPopup("ReferenceEditorTargetEntityLinksContextMenu");
				}
			}
			catch (Exception ex)
			{
				Telemetry.TrackException(ex);
			}
		}

		#endregion

		#region textLinksEditor

		/// <summary>
		/// Handles the Validating event of the textLinksEditor control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="T:System.ComponentModel.CancelEventArgs"/> instance containing the event data.</param>
		private void textLinksEditor_Validating(object sender, CancelEventArgs e)
		{
			// An ordinal comparison avoids assigning an identical value, which would only raise a
			// needless change on the reference.
			if (!textLinksEditor.Text.Equals(_activeReference.TextLinks, StringComparison.Ordinal))
			{
				_activeReference.TextLinks = textLinksEditor.Text;
			}
		}

		/// <summary>
		/// Handles the Enter event of the textLinksEditor control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="T:System.EventArgs"/> instance containing the event data.</param>
		private void textLinksEditor_Enter(object sender, EventArgs e)
		{
			helpBox.ShowHelp(HelpContext.TextLinks);
		}

		#endregion
	}
}
