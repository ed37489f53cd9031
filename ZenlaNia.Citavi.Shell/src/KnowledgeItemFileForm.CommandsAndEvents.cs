/*
 * Handles toolbar state, command dispatch and control events for a form that edits one knowledge
 * item, keeping a working copy apart from the original item. UpdateToolbars enables the edit tools
 * according to which control has focus and whether the project is writable. PerformCommand routes
 * each tool key to an editor action, a dialog, a help page or a form for a new item. Both methods
 * switch toolbar events off while they run and switch them back on in a finally block. Changes to
 * the original item are copied into the working copy without touching the dirty flag, and the
 * drag/drop, link-label and button handlers write their edits into the same working copy.
 */
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Shell.Controls.Preview;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using Infragistics.Shared;
using Infragistics.Win.UltraWinToolbars;
using ZenlaNia.Collections;
using ZenlaNia.Controls;
using ZenlaNia.Resources;
using ZenlaNia.Citavi.Shell.Controls.Editors;
using Keys = System.Windows.Forms.Keys;
using MenuItem = System.Windows.Forms.MenuItem;

namespace ZenlaNia.Citavi.Shell
{
	public partial class KnowledgeItemFileForm : ProjectShellForm, ICitaviEntityDataForm
	{
		#region Methods (event handler)

		protected override void UpdateToolbars()
		{
			try
			{
				// True only when the resolved permission is ReadWrite; it gates Paste, FileDelete
				// and Save below.
				bool result = Project.DesktopProjectConfiguration.Permissions.PermissionResolved==ProjectPermissionResolved.ReadWrite;
				// A bitmap on the clipboard only counts as pasteable when the project is writable.
				// A file drop list likewise counts only in a writable project.
				bool usable_clipboard = result && (Clipboard.ContainsData(DataFormats.Bitmap) || Clipboard.ContainsFileDropList());
				// Toolbar events are off while the Enabled flags change, so these changes raise no
				// tool events; the finally block turns them back on even if a lookup throws.
				toolbarsManager.EventManager.AllEventsEnabled=false;

				// The focus cases are checked in order: first the preview panel, then a focused
				// TextEditor, then everything else, where only clipboard-based paste remains
				// possible.
				if (previewControlPanel.ContainsFocus)
				{
					toolbarsManager.Tools["Copy"].SharedProps.Enabled = previewControl.IsCommandEnabled(PreviewCommand.Copy);
					toolbarsManager.Tools["Cut"].SharedProps.Enabled = previewControl.IsCommandEnabled(PreviewCommand.Cut);
					toolbarsManager.Tools["Delete"].SharedProps.Enabled = false;
					// Paste is enabled when the clipboard holds a bitmap or file list in a
					// writable project, or when the preview itself reports that it can paste.
					toolbarsManager.Tools["Paste"].SharedProps.Enabled = usable_clipboard || previewControl.IsCommandEnabled(PreviewCommand.Paste);
					toolbarsManager.Tools["SelectAll"].SharedProps.Enabled = false;
				}
				else if (ActiveControl is TextEditor)
				{
					var editor = (TextEditor)ActiveControl;
					toolbarsManager.Tools["Copy"].SharedProps.Enabled = editor.CanCopy;
					toolbarsManager.Tools["Cut"].SharedProps.Enabled = editor.CanCut;
					// Delete needs a writable editor whose caret is before the end of the text:
					// with TextLength 10, a SelectionStart of 10 disables it and a SelectionStart
					// of 4 enables it.
					toolbarsManager.Tools["Delete"].SharedProps.Enabled = (!editor.ReadOnly && editor.SelectionStart < editor.TextLength);
					toolbarsManager.Tools["Paste"].SharedProps.Enabled = usable_clipboard || editor.CanPaste();
					toolbarsManager.Tools["SelectAll"].SharedProps.Enabled = true;
				}
				else
				{
					toolbarsManager.Tools["Copy"].SharedProps.Enabled = false;
					toolbarsManager.Tools["Cut"].SharedProps.Enabled = false;
					toolbarsManager.Tools["Delete"].SharedProps.Enabled = false;
					toolbarsManager.Tools["Paste"].SharedProps.Enabled = usable_clipboard;
					toolbarsManager.Tools["SelectAll"].SharedProps.Enabled = false;
				}
				// An item that has not been stored yet cannot be deleted.
				toolbarsManager.Tools["FileDelete"].SharedProps.Enabled = result && !_isNew;
				// Save needs write permission, pending changes or a new item, and every required
				// field filled: a new item with an empty required field leaves Save disabled.
				toolbarsManager.Tools["Save"].SharedProps.Enabled = result && (_dirty || _isNew) && !RequiredFieldsEmpty;
			}
			catch (Exception exception)
			{
				// Errors are only reported to telemetry and not rethrown, so base.UpdateToolbars
				// still runs after the finally block.
				ApplicationInsights.Telemetry.TrackException(exception);
			}
			finally
			{
				toolbarsManager.EventManager.AllEventsEnabled=true;
			}
			base.UpdateToolbars();
		}

        /// <summary>
        /// Declared async void because HelpLiveUpdate awaits. Toolbar events stay disabled until
        /// that awaited call completes, because the finally block runs only afterwards.
        /// </summary>
        protected override async void PerformCommand(string key, ToolBase tool, ListToolItem listToolItem, object tag)
        {
			try
			{
			  toolbarsManager.EventManager.AllEventsEnabled=false;

			  // Cases that end in break go on to base.PerformCommand; cases that return skip it,
			  // though the finally block still runs.
			  switch (key)
			  {
				case "AttachFile":
				case "ImageLoadFromFile":

				  AttachFile();
				  break;

				case "Close":

				  Close();

				  break;

				case "Copy":

				  if (ActiveControl is TextEditor)
				  {
					((TextEditor)ActiveControl).Copy();
					return;
				  }
				  else if (previewControl.Focused || previewControlPanel.Focused)
				  {
					previewControl.Copy();
				  }

				  break;

				case "Cut":

				  if (ActiveControl is TextEditor)
				  {
					((TextEditor)ActiveControl).Cut();
					return;
				  }
				  else if (previewControl.Focused || previewControlPanel.Focused)
				  {
					previewControl.Cut();
				  }

				  break;

				case "Delete":

				  if (ActiveControl is TextEditor)
				  {
					((TextEditor)ActiveControl).Delete();
					return;
				  }
				  else if (previewControl.ContainsFocus)
				  {
					// Only the working copy loses its address here; the original item keeps its
					// address until the form is saved.
					_workingKnowledgeItem.Address = null;
				  }
				  break;

				case "FileDelete":

				  // On Cancel nothing is removed. The original item is removed from the project's
				  // thoughts when it has no reference, otherwise from that reference's quotations.
				  if (MessageBox.Show(this, Strings.DeleteKnowledgeItemFromForm, ProductName, MessageBoxButtons.OKCancel) != DialogResult.OK) return;
				   if (OriginalKnowledgeItem.Reference == null)
					 Project.Thoughts.Remove(OriginalKnowledgeItem);
				   else
					 OriginalKnowledgeItem.Reference.Quotations.Remove(OriginalKnowledgeItem);

				  break;

				case "GenerateCoreStatementAutomatically":
				  // A checked state button means Automatic; an unchecked one means Manual.
				  _workingKnowledgeItem.CoreStatementUpdateType = (((StateButtonTool)tool).Checked ? UpdateType.Automatic : UpdateType.Manual);
				  break;

				case "HelpLiveUpdate":
				  // The awaited update check keeps toolbar events disabled until it returns.
				  await Program.CheckForCitaviUpdateAsync(this, true);
				  break;

				case "HelpCitaviManual":
				case "HelpCitaviManualShort":
				  OnlineLinks.ShowCitaviOnlineManual(this);
				  break;

				case "HelpInfo":
				  ProjectShell.ShowAboutDialog(this);
				  break;
				case "HelpAccount":
					ProjectShell.OpenAccountPage();
					break;
				case "HelpCitaviOnlineSupport":
				case "HelpCitaviOnlineSupportShort":
				  OnlineLinks.ShowCitaviOnlineSupport(this);
				  break;

				case "HelpCitaviOnlineFAQ":
				case "HelpCitaviOnlineFAQShort":
				  OnlineLinks.ShowCitaviOnlineFAQ(this);
				  break;

				case "HelpCitaviOnline":
				  OnlineLinks.ShowCitaviOnline(this);
				  break;

				case "Feedback":
				  OnlineLinks.ShowCitaviOnlineFeedback(this);
				  break;

				case "NewCommentOnQuotation":
				  // The current item is passed as the item being commented on. No category,
				  // keyword or group is passed, and CommentOnQuotation is used instead of the
				  // precedence chain that the other cases use.
				  ProjectShell.ShowKnowledgeItemFormForNewQuotation(this, _originalKnowledgeItem.Reference, KnowledgeItemType.Text, QuotationType.Comment, _originalKnowledgeItem, null, null, null, KnowledgeItemFormInheritType.CommentOnQuotation);
				  break;

				case "NewQuotationComment":
				  // The inherit type follows a fixed precedence: category, then group, then
				  // keyword, else None. All three values are passed on regardless, so with both a
				  // category and a keyword set the result is ActiveCategory. The cases below
				  // repeat this chain.
				  KnowledgeItemFormInheritType inheritType;
				  if (_inheritCategory != null) inheritType = KnowledgeItemFormInheritType.ActiveCategory;
				  else if (_inheritGroup != null) inheritType = KnowledgeItemFormInheritType.ActiveGroup;
				  else if (_inheritKeyword != null) inheritType = KnowledgeItemFormInheritType.ActiveKeyword;
				  else inheritType = KnowledgeItemFormInheritType.None;

				  ProjectShell.ShowKnowledgeItemFormForNewQuotation(this, _originalKnowledgeItem.Reference, KnowledgeItemType.Text, QuotationType.Comment, null, _inheritCategory, _inheritKeyword, _inheritGroup, inheritType);
				  break;

				case "NewQuotationFile":

				  KnowledgeItemFormInheritType fileQuotationInheritType;
				  if (_inheritCategory != null) fileQuotationInheritType = KnowledgeItemFormInheritType.ActiveCategory;
				  else if (_inheritGroup != null) fileQuotationInheritType = KnowledgeItemFormInheritType.ActiveGroup;
				  else if (_inheritKeyword != null) fileQuotationInheritType = KnowledgeItemFormInheritType.ActiveKeyword;
				  else fileQuotationInheritType = KnowledgeItemFormInheritType.None;

				  ProjectShell.ShowKnowledgeItemFormForNewQuotation(this, _originalKnowledgeItem.Reference, KnowledgeItemType.File, QuotationType.DirectQuotation, null, _inheritCategory, _inheritKeyword, _inheritGroup, fileQuotationInheritType);
				  break;

				case "NewQuotationDirect":

				  KnowledgeItemFormInheritType directQuotationInheritType;
				  if (_inheritCategory != null) directQuotationInheritType = KnowledgeItemFormInheritType.ActiveCategory;
				  else if (_inheritGroup != null) directQuotationInheritType = KnowledgeItemFormInheritType.ActiveGroup;
				  else if (_inheritKeyword != null) directQuotationInheritType = KnowledgeItemFormInheritType.ActiveKeyword;
				  else directQuotationInheritType = KnowledgeItemFormInheritType.None;
				  ProjectShell.ShowKnowledgeItemFormForNewQuotation(this, _originalKnowledgeItem.Reference, KnowledgeItemType.Text, QuotationType.DirectQuotation, null, _inheritCategory, _inheritKeyword, _inheritGroup, directQuotationInheritType);
				  break;

				case "NewQuotationIndirect":

				  KnowledgeItemFormInheritType indirectQuotationInheritType;
				  if (_inheritCategory != null) indirectQuotationInheritType = KnowledgeItemFormInheritType.ActiveCategory;
				  else if (_inheritGroup != null) indirectQuotationInheritType = KnowledgeItemFormInheritType.ActiveGroup;
				  else if (_inheritKeyword != null) indirectQuotationInheritType = KnowledgeItemFormInheritType.ActiveKeyword;
				  else indirectQuotationInheritType = KnowledgeItemFormInheritType.None;
				  ProjectShell.ShowKnowledgeItemFormForNewQuotation(this, _originalKnowledgeItem.Reference, KnowledgeItemType.Text, QuotationType.IndirectQuotation, null, _inheritCategory, _inheritKeyword, _inheritGroup, indirectQuotationInheritType);
				  break;

				case "NewQuotationSummary":

				  KnowledgeItemFormInheritType summaryInheritType;
				  if (_inheritCategory != null) summaryInheritType = KnowledgeItemFormInheritType.ActiveCategory;
				  else if (_inheritGroup != null) summaryInheritType = KnowledgeItemFormInheritType.ActiveGroup;
				  else if (_inheritKeyword != null) summaryInheritType = KnowledgeItemFormInheritType.ActiveKeyword;
				  else summaryInheritType = KnowledgeItemFormInheritType.None;
				  ProjectShell.ShowKnowledgeItemFormForNewQuotation(this, _originalKnowledgeItem.Reference, KnowledgeItemType.Text, QuotationType.Summary, null, _inheritCategory, _inheritKeyword, _inheritGroup, summaryInheritType);
				  break;

				case "NewThoughtFile":

				  KnowledgeItemFormInheritType fileThoughtInheritType;
				  if (_inheritCategory != null) fileThoughtInheritType = KnowledgeItemFormInheritType.ActiveCategory;
				  else if (_inheritGroup != null) fileThoughtInheritType = KnowledgeItemFormInheritType.ActiveGroup;
				  else if (_inheritKeyword != null) fileThoughtInheritType = KnowledgeItemFormInheritType.ActiveKeyword;
				  else fileThoughtInheritType = KnowledgeItemFormInheritType.None;

				  // A file thought passes null in the second argument, where a text thought passes
				  // the current item.
				  ProjectShell.ShowKnowledgeItemFormForNewThought(KnowledgeItemType.File, null, _inheritCategory, _inheritKeyword, _inheritGroup, fileThoughtInheritType);
				  break;

				case "NewThoughtMenu":
				case "NewThoughtText":
				  KnowledgeItemFormInheritType textThoughtInheritType;
				  if (_inheritCategory != null) textThoughtInheritType = KnowledgeItemFormInheritType.ActiveCategory;
				  else if (_inheritGroup != null) textThoughtInheritType = KnowledgeItemFormInheritType.ActiveGroup;
				  else if (_inheritKeyword != null) textThoughtInheritType = KnowledgeItemFormInheritType.ActiveKeyword;
				  else textThoughtInheritType = KnowledgeItemFormInheritType.None;
				  ProjectShell.ShowKnowledgeItemFormForNewThought(KnowledgeItemType.Text, _originalKnowledgeItem, _inheritCategory, _inheritKeyword, _inheritGroup, textThoughtInheritType);
				  break;

				case "Paste":

				  // Paste is tried in order: image, then file drop list, then editor text, then
				  // preview. A clipboard image therefore goes to PasteImage even while a text
				  // editor has focus.
				  if (Clipboard.ContainsImage())
				  {
					PasteImage();
					return;
				  }
				  else if (Clipboard.ContainsFileDropList())
				  {
					PasteFile();
					return;
				  }
				  else if (ActiveControl is TextEditor)
				  {
					((TextEditor)ActiveControl).Paste();
					return;
				  }
				  else if (previewControl.Focused || previewControlPanel.Focused)
				  {
					if (previewControl.IsCommandEnabled(PreviewCommand.Paste))
					  previewControl.Paste();
				  }
				  break;

				case "PasteKeywords":
				  // Only plain clipboard text is accepted; anything else shows a message and stops
				  // without calling the base method.
				  if (!Clipboard.ContainsText(TextDataFormat.Text))
				  {
					MessageBox.Show(this, Strings.ClipboardContainsNoText, ProductName, MessageBoxButtons.OK);
					return;
				  }

				  var rawText = Clipboard.GetText(TextDataFormat.Text);
				  // A null or empty result from the split dialog leaves the keywords unchanged.
				  var words = ProjectShell.ShowSplitKeywordsDialog(this, rawText);
				  if (words == null || !words.Any())
					return;

				  // Each word is passed to Project.Keywords.Add, and the Keyword that call returns
				  // is added to the working item.
				  _workingKnowledgeItem.Keywords.AddRange(words.Select(word => Project.Keywords.Add(word)));
				  break;

				case "Save":

				  Save(false, true);
				  break;

				case "SelectAll":

				  TextEditor editor = ActiveControl as TextEditor;
				  if (editor != null)
				  {
					editor.SelectAll();
					return;
				  }
				  break;

				case "ShowApplyGroupsForm":
				  ShowApplyGroupsForm();
				  break;

				case "ShowApplyKeywordsForm":
				  ShowApplyKeywordsForm();
				  break;

				case "ShowAssignCategoriesForm":
				  ShowAssignCategoriesForm();
				  break;

				case "ShowGroupList":
				  ProjectShell.ShowGroupList();
				  break;

				case "ShowKeywordList":
				  ProjectShell.ShowKeywordList();
				  break;

				case "ShowNumberingTypeDialog":
				  ShowNumberingTypeDialog();
				  break;

				case "ShowPropertyEditor":
				  // The first focused editor, in the order categories, groups, keywords, page
				  // range, gets its dialog; if none is focused the command falls through to the
				  // base method.
				  if (categoriesEditor.Focused)
				  {
					ShowAssignCategoriesForm();
					return;
				  }
				  if (groupsEditor.Focused)
				  {
					ShowApplyGroupsForm();
					return;
				  }
				  if (keywordsEditor.Focused)
				  {
					ShowApplyKeywordsForm();
					return;
				  }
				  if (pageRangeEditor.Focused)
				  {
					ShowNumberingTypeDialog();
					return;
				  }
				  break;

				case "ShowImagePopupMenu":
				  // The popup appears 10 pixels right of and below the preview label, with the
				  // point converted from contentPanel coordinates to screen coordinates.
				  toolbarsManager.ShowPopup("ImageContextMenu", this, contentPanel.PointToScreen(new Point(this.previewLabel.Location.X + 10, this.previewLabel.Location.Y + 10)));
				  break;

				case "WindowList":

				  ProjectShell.ActivateWindowListForm(this, listToolItem);
				  break;

				default:

				  // SpecialChars keys go to the active editor only if it is enabled and writable.
				  // They return in either case, so the base method never sees them.
				  if (key.StartsWith("SpecialChars"))
				  {
					var editor2 = ActiveControl as ITextEditor;
					if (editor2 != null && editor2.Enabled && !editor2.ReadOnly)
					  editor2.PerformCommand(key);
					return;
				  }
				  else
				  {
					// An unknown key is passed to the exception handler with a null exception, and
					// the code then still reaches base.PerformCommand.
					HandlePerformCommandException(null, key, tool, listToolItem);
				  }
				  break;
			  }

			  // Reached only by cases that break; cases that return or throw skip it.
			  base.PerformCommand(key, tool, listToolItem, tag);
			}
			catch (Exception exception)
			{
				// After an exception the base method is skipped; the finally block still
				// re-enables toolbar events.
				HandlePerformCommandException(exception, key, tool, listToolItem);
			}
			finally
			{
				toolbarsManager.EventManager.AllEventsEnabled=true;
			}
        }

        private void addressBrowseButton_Click(object sender, EventArgs e)
    {
      // A new or formerly new item gets a file picker; otherwise the working item's resolved
      // address is opened as a local path, and any failure is shown in a message box.
      if (_isNew || _wasNew)
      {
        AttachFile();
      }
      else
      {
        try
        {
          Process2.Start(UriUtility.GetLocalPathSafe(_workingKnowledgeItem.Address.Resolve(true)), "");
        }
        catch (Exception exception)
        {
          MessageBox.Show(this, exception.Message, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
      }
    }

    private void cancelledButton_Click(object sender, EventArgs e)
    {
      // When something was selected in the main form's preview, that selection is cleared before
      // the form closes.
      if (_isAnySelected)
      {
        var mainForm = ProjectShell.PrimaryMainForm;
        if (mainForm != null)
        {
          mainForm.PreviewControl.ClearSelection();
        }
      }
      
      Close();
    }

    private async void chainButton_Click(object sender, EventArgs e)
    {
        // The previous cursor is kept so the finally block can restore it even if the awaited link
        // call throws.
        var cursor = Cursor;
        try
        {
            Cursor = Cursors.WaitCursor;
            await ProjectShell.PrimaryMainForm.CreateOrShowPdfLinkAsync(_originalKnowledgeItem, false, MainFormReferencesTabPage.Quotations);
        }
        finally
        {
            Cursor = cursor;
        }
    }

    private void createdModifedInfoMenuButton_Click(object sender, EventArgs e)
    {
      ProjectShell.ShowCreatedByModifedByForm(this, OriginalKnowledgeItem);
    }

    private void focusTimer_Tick(object sender, EventArgs e)
    {
      // The timer is stopped first so the focus move happens once per Start.
      focusTimer.Stop();
      coreStatementEditor.Focus();
    }

    private void groupsEditor_BeforeDropDown(object sender, System.EventArgs e)
    {
      // The list is rebuilt just before it drops down so it shows the project's current groups.
      RefreshGroupsEditor();
    }

    private void keywordsEditor_BeforeDropDown(object sender, System.EventArgs e)
    {
      RefreshKeywordsEditor();
    }

    private void categoriesLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      ShowAssignCategoriesForm();
    }

    private void groupsLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      ShowApplyGroupsForm();
    }

    private void keywordsLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      ShowApplyKeywordsForm();
    }

    private void pageRangeLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      ShowNumberingTypeDialog();
    }

    /// <summary>
    /// Opens whatever text is in the address editor at the time of the click, not the stored
    /// address.
    /// </summary>
    private void addressLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) => Program.StartProcessSafe(this, addressEditor.Text);

        private void okButton_Click(object sender, System.EventArgs e)
    {
      // The form stays open when saving fails.
      if (!Save(false, true))
        return;
      Close();
    }

    private void originalKnowledgeItem_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      // Notifications from senders that are not KnowledgeItems are ignored.
      var knowledgeItem = sender as KnowledgeItem;
      if (knowledgeItem == null)
        return;

      var args = e as CitaviPropertyChangedEventArgs;
      var knowledgeItemPropertyDescriptor = args?.PropertyDescriptor as KnowledgeItemPropertyDescriptor;
      // The dirty flag is saved here and restored at the end, so syncing the working copy from the
      // original does not count as a user edit.
      var dirty = _dirty;

      // if entire collection has been reset
      if (args?.IsReset ?? false)
      {
        Reset();
      }
      else if (knowledgeItemPropertyDescriptor == KnowledgeItemPropertyDescriptor.EntityLinks)
      {
            var result = Project.DesktopProjectConfiguration.Permissions.PermissionResolved==ProjectPermissionResolved.ReadWrite;
            // The chain button shows only for a writable, existing item that has a reference and
            // at least one entity link from this item whose indication matches "PdfKnowledgeItem"
            // exactly (ordinal comparison).
            chainButton.Visible = result && !_isNew && _originalKnowledgeItem.Reference != null && Project.EntityLinks.Where(item => item.Source == _originalKnowledgeItem && item.Indication.Equals("PdfKnowledgeItem", StringComparison.Ordinal)).Any();
      }
      else if (knowledgeItemPropertyDescriptor != null && knowledgeItemPropertyDescriptor.CanSetValue)
      {
        // In a DesktopCloud project an address change refreshes the preview from the original and
        // is not copied into the working copy; every other settable property is copied across.
        if (knowledgeItemPropertyDescriptor.PropertyId == KnowledgeItemPropertyId.Address && Project.ProjectType == ProjectType.DesktopCloud)
        {
          previewControl.ShowKnowledgeItemFilePreview(_originalKnowledgeItem);
        }
        else
        {
          knowledgeItemPropertyDescriptor.SetValue(_workingKnowledgeItem, knowledgeItemPropertyDescriptor.GetValue(_originalKnowledgeItem));
        }
      }
            _dirty= dirty;
    }

    private void previewControl_DragDrop(object sender, DragEventArgs e)
    {
      // Only the Copy effect set in DragEnter is handled, and only for file drops.
      if (e.Effect != DragDropEffects.Copy)
        return;
      if (!e.Data.GetDataPresent(DataFormats.FileDrop))
        return;
      try
      {
        var fileList = e.Data.GetData(DataFormats.FileDrop) as string[];
        if ((fileList == null) || (fileList.Length == 0))
          return;
        // Only the first dropped file is used; the rest are ignored.
        string fileName = fileList[0];
        // SetFileCopyAddress must run first because it fills _fileCopyAddress, which File.Copy
        // uses as its target. File.Copy throws if the target already exists, and the message box
        // then reports the error with the address left unchanged.
        SetFileCopyAddress(fileName);
        File.Copy(fileName, _fileCopyAddress);
        _workingKnowledgeItem.Address = _fileCopyAddress;
      }
      catch (Exception exception)
      {
        MessageBox.Show(this, exception.Message, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
    }

    private void previewControl_DragEnter(object sender, DragEventArgs e)
      {
            // Any drag that carries files is accepted as a copy; all others are refused.
            e.Effect = (e.Data.GetDataPresent(DataFormats.FileDrop) ? DragDropEffects.Copy : DragDropEffects.None);
      }

    private void previewControl_Enter(object sender, EventArgs e)
    {
      previewControlPanel.BringToFront();
      previewControlPanel.Invalidate();
      // While the preview has focus there is no accept button, so Enter goes to the preview
      // instead of triggering OK; Leave restores okButton.
      AcceptButton = null;
    }

    private void previewControl_Leave(object sender, EventArgs e)
    {
      // Repainting swaps the border back to the lighter pen now that focus is gone.
      previewControlPanel.Invalidate();
      AcceptButton = okButton;
    }

    private void previewControlPanel_Paint(object sender, PaintEventArgs e)
    {
      // A darker border marks focus. Width and height are reduced by one so the right and bottom
      // edges stay inside the client area: a 200×100 panel gets a rectangle of 0,0,199,99.
      if (previewControlPanel.ContainsFocus)
        e.Graphics.DrawRectangle(Drawing.KnownPens.DarkLineGray, new Rectangle(0, 0, previewControlPanel.ClientRectangle.Width - 1, previewControlPanel.ClientRectangle.Height - 1));
      else
        e.Graphics.DrawRectangle(Drawing.KnownPens.LineGray, new Rectangle(0, 0, previewControlPanel.ClientRectangle.Width - 1, previewControlPanel.ClientRectangle.Height - 1));
    }

    private void ProjectGroups_CollectionChanged(object sender, CollectionChangedEventArgs<Group> e)
    {
      RefreshGroupsEditor();
      // After the list is rebuilt, the editor text is reset from the working item's groups so the
      // display matches the item.
      groupsEditor.Text = _workingKnowledgeItem.Groups.ToString();
    }

    private void ProjectKeywords_CollectionChanged(object sender, CollectionChangedEventArgs<Keyword> e)
    {
      RefreshKeywordsEditor();
      // After the list is rebuilt, the editor text is reset from the working item's keywords so
      // the display matches the item.
      keywordsEditor.Text = _workingKnowledgeItem.Keywords.ToString();
    }
    
    
    #endregion
  }
}
