/*
 * Runs the preview control's user commands: batch category, group and keyword changes, clipboard
 * copy and cut, delete, edit, placeholder insertion and new comments on quotations. Nearly every
 * handler first asks IsCommandEnabled for its own PreviewCommand and returns quietly when it is
 * disabled, so callers can invoke handlers without checking first. The knowledge-item commands
 * take the selection from one of two smart repeaters, chosen by ActivePreviewType. They then pass
 * that selection and the top-level form to KnowledgeItemCollectionUtility or the project shell.
 * The clipboard commands instead dispatch on ActivePreviewType to the web browser, the two note
 * editors or the PDF viewer.
 */
using System;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Controls;
using ZenlaNia.Citavi.Composition;
using ZenlaNia.Citavi.Shell.Controls.SmartRepeaters;
using ActiproSoftware.Win32.Input;
using ActiproSoftware.SyntaxEditor;
using Infragistics.Win.Misc;
using PreviewType = ZenlaNia.Citavi.Shell.Controls.Preview.PreviewType;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI.WebControls;
using System.Windows.Forms;
using ZenlaNia.Collections;
using ZenlaNia.Drawing;
using ZenlaNia.Pdf;
using ZenlaNia.Resources;
using System.Text.Json;
using Infragistics.Win.UltraWinGrid;

namespace ZenlaNia.Citavi.Shell.Controls.Preview
{
	public partial class PreviewControl
	{
		#region Public Methods

		#region Commands

		public void BatchAssignCategories()
		{
			if (!IsCommandEnabled(PreviewCommand.BatchAssignCategories))
				return;

			// The quotations preview has its own repeater; every other preview type uses the
			// knowledge items repeater, so the same selection rule serves both previews.
			var knowledgeItemPreview = ActivePreviewType == PreviewType.ReferenceQuotations ? _referenceQuotationsPreviewSmartRepeater : _knowledgeItemsSmartRepeater;
			// The hard cast throws if the control is not hosted in a ProjectShellForm, so every
			// batch command requires that host.
			KnowledgeItemCollectionUtility.BatchAssignCategories(knowledgeItemPreview.SelectedItems, (ProjectShellForm)TopLevelControl);
		}

		public void BatchApplyGroups()
		{
			if (!IsCommandEnabled(PreviewCommand.BatchApplyGroups))
				return;

			var knowledgeItemPreview = ActivePreviewType == PreviewType.ReferenceQuotations ? _referenceQuotationsPreviewSmartRepeater : _knowledgeItemsSmartRepeater;
			KnowledgeItemCollectionUtility.BatchApplyGroups(knowledgeItemPreview.SelectedItems, (ProjectShellForm)TopLevelControl);
		}

		public void BatchApplyKeywords()
		{
			if (!IsCommandEnabled(PreviewCommand.BatchApplyKeywords))
				return;

			var knowledgeItemPreview = ActivePreviewType == PreviewType.ReferenceQuotations ? _referenceQuotationsPreviewSmartRepeater : _knowledgeItemsSmartRepeater;
			KnowledgeItemCollectionUtility.BatchApplyKeywords(knowledgeItemPreview.SelectedItems, (ProjectShellForm)TopLevelControl);
		}

		public void BatchRemoveCategories()
		{
			if (!IsCommandEnabled(PreviewCommand.BatchRemoveCategories))
				return;

			var knowledgeItemPreview = ActivePreviewType == PreviewType.ReferenceQuotations ? _referenceQuotationsPreviewSmartRepeater : _knowledgeItemsSmartRepeater;
			KnowledgeItemCollectionUtility.BatchRemoveCategories(knowledgeItemPreview.SelectedItems, (ProjectShellForm)TopLevelControl);
		}

		public void BatchRemoveGroups()
		{
			if (!IsCommandEnabled(PreviewCommand.BatchRemoveGroups))
				return;

			var knowledgeItemPreview = ActivePreviewType == PreviewType.ReferenceQuotations ? _referenceQuotationsPreviewSmartRepeater : _knowledgeItemsSmartRepeater;
			KnowledgeItemCollectionUtility.BatchRemoveGroups(knowledgeItemPreview.SelectedItems, (ProjectShellForm)TopLevelControl);
		}

		public void BatchRemoveKeywords()
		{
			if (!IsCommandEnabled(PreviewCommand.BatchRemoveKeywords))
				return;

			var knowledgeItemPreview = ActivePreviewType == PreviewType.ReferenceQuotations ? _referenceQuotationsPreviewSmartRepeater : _knowledgeItemsSmartRepeater;
			KnowledgeItemCollectionUtility.BatchRemoveKeywords(knowledgeItemPreview.SelectedItems, (ProjectShellForm)TopLevelControl);
		}

		public void Copy()
		{
			if (!IsCommandEnabled(PreviewCommand.Copy))
				return;

			switch (ActivePreviewType)
			{
				// Browser and Epub both render in the WebView2 browser, so both copy from it.
				case PreviewType.Browser:
					_webView2Browser.Copy();
					break;

				case PreviewType.Epub:
					_webView2Browser.Copy();
					break;

				// The note editors copy only while they hold focus themselves; otherwise the
				// command does nothing.
				case PreviewType.ReferenceNotes:
					if (_referenceNotesEditor.Focused)
						_referenceNotesEditor.Copy();
					break;

				case PreviewType.ReferenceAffiliation:
					if (_referenceAffiliationEditor.Focused)
						_referenceAffiliationEditor.Copy();
					break;

				case PreviewType.Pdf:
					// Returns without any message when no PDF viewer exists yet or no document is
					// loaded.
					if (_pdfViewControl is null || _pdfViewControl.Document is null)
						return;

					// When the document forbids content extraction, the user gets an information
					// box instead of a copy.
					if (!_pdfViewControl.Document.PermissionExtractContent)
						MessageBox.Show(TopLevelControl, Strings.PdfCopyNoPermission, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
					else
						_pdfViewControl.Copy();
					break;
			}
		}

		public void CopyPlaceholder()
		{
			if (!IsCommandEnabled(PreviewCommand.CopyPlaceholder))
				return;

			var knowledgeItemPreview = ActivePreviewType == PreviewType.ReferenceQuotations ? _referenceQuotationsPreviewSmartRepeater : _knowledgeItemsSmartRepeater;
			KnowledgeItemCollectionUtility.CopyPlaceholdersToClipboard(knowledgeItemPreview.SelectedItems, (ProjectShellForm)TopLevelControl);
		}

		public void Cut()
		{
			if (!IsCommandEnabled(PreviewCommand.Cut))
				return;

			// Only the browser and the two editors support cut; Epub, Pdf and all other preview
			// types do nothing.
			switch (ActivePreviewType)
			{
				case PreviewType.Browser:
					_webView2Browser.Cut();
					break;

				case PreviewType.ReferenceAffiliation:
					if (_referenceAffiliationEditor.Focused)
						_referenceAffiliationEditor.Cut();
					break;

				case PreviewType.ReferenceNotes:
					if (_referenceNotesEditor.Focused)
						_referenceNotesEditor.Cut();
					break;
			}
		}

		public void Delete()
		{
			if (!IsCommandEnabled(PreviewCommand.Delete))
				return;

			switch (ActivePreviewType)
			{
				case PreviewType.Browser:
					_webView2Browser.Delete();
					break;

				case PreviewType.ReferenceNotes:
					// ContainsFocus also accepts focus on a child control of the notes editor,
					// unlike the Focused check used by Copy and Cut.
					if (_referenceNotesEditor.ContainsFocus)
						_referenceNotesEditor.Delete();
					break;

				case PreviewType.KnowledgeItems:
				case PreviewType.ReferenceQuotations:
					var knowledgeItemPreview = ActivePreviewType == PreviewType.ReferenceQuotations ? _referenceQuotationsPreviewSmartRepeater : _knowledgeItemsSmartRepeater;
					// The selection is copied into a list before confirmation, so the count in the
					// message and the items removed come from the same fixed set.
					List<KnowledgeItem> selectedItems = knowledgeItemPreview.SelectedItems.ToList();
					// An empty selection ends the command before any dialog is shown.
					if (!selectedItems.Any())
						return;

					// The count feeds the smart-formatted message; for example, selecting three
					// items formats the text with 3.
					string message = Strings.DeleteKnowledgeItems_Smart.FormatSmart(selectedItems.Count());
					// Any answer other than OK cancels the whole delete, so no item is removed.
					if (MessageBox.Show(TopLevelControl, message, ProductName, MessageBoxButtons.OKCancel, MessageBoxIcon.None) != DialogResult.OK)
						return;

					foreach (KnowledgeItem knowledgeItemViewItem in selectedItems)
					{
						// An item with no reference is held in the project's Thoughts list; an
						// item with a reference is a quotation held in that reference's Quotations
						// list.
						if (knowledgeItemViewItem.Reference == null)
							knowledgeItemViewItem.Project.Thoughts.Remove(knowledgeItemViewItem);
						else
							knowledgeItemViewItem.Reference.Quotations.Remove(knowledgeItemViewItem);
					}
					break;
			}
		}

		public void EditItem()
		{
			if (!IsCommandEnabled(PreviewCommand.EditItem))
				return;

			var knowledgeItemPreview = ActivePreviewType == PreviewType.ReferenceQuotations ? _referenceQuotationsPreviewSmartRepeater : _knowledgeItemsSmartRepeater;
			var citaviForm = (ProjectShellForm)TopLevelControl;
			try
			{
				// The wait cursor is restored in the finally block, so an exception thrown by the
				// form still leaves the cursor at Default.
				citaviForm.Cursor = Cursors.WaitCursor;
				// The as cast passes null when the active row does not implement the editor parent
				// interface.
				citaviForm.ProjectShell.ShowKnowledgeItemFormForExistingItem(knowledgeItemPreview.ActiveRow as IKnowledgeItemTextInplaceEditorParent);
			}
			finally
			{
				citaviForm.Cursor = Cursors.Default;
			}
		}

		public void InsertPlaceholder(bool asFootnote = false)
		{
			// The footnote variant checks its own command, so plain and footnote insertion can be
			// enabled independently.
			if (asFootnote)
			{
				if (!IsCommandEnabled(PreviewCommand.InsertPlaceholderAsFootnote))
					return;
			}
			else
			{
				if (!IsCommandEnabled(PreviewCommand.InsertPlaceholder))
					return;
			}

			var knowledgeItemPreview = ActivePreviewType == PreviewType.ReferenceQuotations ? _referenceQuotationsPreviewSmartRepeater : _knowledgeItemsSmartRepeater;

			// Unlike the batch commands, this uses an as cast, so a host that is not a Form is
			// passed on as null rather than throwing.
			KnowledgeItemCollectionUtility.InsertIntoPreferredTextEditor(knowledgeItemPreview.SelectedItems, TopLevelControl as Form, asFootnote);
		}

		public void KnowledgeItemsSwitchShortTitleFullReference()
		{
			// Toggles the setting without a command check: InsertShortTitle becomes
			// FullFormatAuto, and any other value becomes InsertShortTitle.
			Program.Settings.MainForm.KnowledgeOrganizerPreviewComposition.ReferenceHandling =
				Program.Settings.MainForm.KnowledgeOrganizerPreviewComposition.ReferenceHandling == KnowledgeItemCompositionReferenceHandling.InsertShortTitle
					? KnowledgeItemCompositionReferenceHandling.FullFormatAuto : KnowledgeItemCompositionReferenceHandling.InsertShortTitle;
		}

		public void NewCommentOnQuotation()
		{
			if (!IsCommandEnabled(PreviewCommand.NewCommentOnQuotation))
				return;

			var knowledgeItemPreview = ActivePreviewType == PreviewType.ReferenceQuotations ? _referenceQuotationsPreviewSmartRepeater : _knowledgeItemsSmartRepeater;
			var citaviForm = (ProjectShellForm)TopLevelControl;

			try
			{
				citaviForm.Cursor = Cursors.WaitCursor;
				// The new comment is created on the active item's reference, with the active item
				// as its parent and CommentOnQuotation inheritance; ActiveListItem is
				// dereferenced, so an active item must exist.
				citaviForm.ProjectShell.ShowKnowledgeItemFormForNewQuotation(citaviForm, knowledgeItemPreview.ActiveListItem.Reference, KnowledgeItemType.Text, QuotationType.Comment, knowledgeItemPreview.ActiveListItem, null, null, null, KnowledgeItemFormInheritType.CommentOnQuotation);
			}
			finally
			{
				citaviForm.Cursor = Cursors.Default;
			}
		}


		#endregion
		#endregion

	}
}
