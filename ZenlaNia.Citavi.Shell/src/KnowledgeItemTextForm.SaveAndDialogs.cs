/*
 * Commits the edits of a knowledge item form and drives the dialogs opened from it. Edits go into
 * `_workingKnowledgeItem`, and `Save` copies them into `_originalKnowledgeItem`. For a new item,
 * `Save` instead clones the working copy into the project or its reference, places it next to the
 * item it inherits from, and links it to a quotation or PDF annotation. The groups, keywords and
 * categories dialogs first push the working values into the original, or save a new item. They
 * then pass the original to the project shell, closing the in-place editor when another open form
 * already edits that property. `SetInitialFocus`, `ShowCachedInplaceEditor` and `UpdateGui` decide
 * which editor gets focus and whether Enter triggers OK.
 */
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Collections;
using ZenlaNia.Controls;
using ZenlaNia.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell
{
	public partial class KnowledgeItemTextForm : ProjectShellForm, ICitaviEntityDataForm, IMessageFilter
	{
		#region Form methods

		/// <summary>
		/// Copies the values from the working item to the original item. New items are added to the project or to their reference.
		/// </summary>
		/// <returns>True if sucsessfull otherwise false.</returns>
		public bool Save(bool showWarnings = true)
		{
			// An existing item with no edits reports success without writing anything, while a new
			// item always goes on even when it has no edits.
			if (_isNew == false && _dirty == false) return true; // don't save unchanged items that are not new

			// Check Project Permissions
			var hasEditPermission = this.Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;
			// Without read-write permission the method still returns true, so callers such as the
			// dialog methods carry on as if the save had worked.
			if (hasEditPermission == false) return true; // don't save if we dont have edit permissions

			if (_workingKnowledgeItem == null)
			{
				// A missing working copy is only traced and is also reported as success.
				Telemetry.TrackTrace("_workingKnowledgeItem is null");
				return true;
			}

			try
			{
				// Stays true for the whole save and is cleared in the finally block on every exit,
				// including the early false returns below.
				_eventsSuspended = true;
				// Validating first commits any pending text of the focused control into the
				// working item before its values are read.
				this.Validate();

                #region Plausibility

                //we dont want to show another warning message when changing the numberingtype
                showWarnings = showWarnings && _warningsShown == false;
                // Because showWarnings was combined with _warningsShown, once a failed check has
                // displayed its warnings, later saves skip the plausibility check and go through.
                if (showWarnings)
                {
                    // A failed page plausibility check aborts the save with false, and the out
                    // flag records whether a warning was actually displayed.
                    if (KnowledgeItemUtility.CheckPagePlausibility(_workingKnowledgeItem, this, out bool warningsShown) == false)
                    {
                        _warningsShown = warningsShown;
                        return false;
                    }
                }

                #endregion

                // The cleaned document is built only to measure its length; the text that gets
                // stored is still the editor's raw RTF.
                if (RtfUtility.HasRtfContent(this.wordProcessor.Editor.Rtf))
                {
                    try
                    {
                        var document = RtfUtility.RtfToDocument(this.wordProcessor.Editor.Rtf);
                        RtfUtility.Clean(document);
                        RtfUtility.TrimBlankParagraphs(document);

                        var cleanedRtf = RtfUtility.DocumentToRtf(document);

                        // Either length over 64000 characters blocks the save, e.g. a raw RTF of
                        // 70000 characters fails even if cleaning shrinks it to 50000.
                        if (this.wordProcessor.Editor.Rtf.Length > 64000 ||
                            cleanedRtf.Length > 64000)
                        {
                            _containsCursor = true;
                            // The auto-save timer is paused while the modal warning is up and then
                            // restored to its previous state rather than simply re-enabled.
                            bool autoSaveTimerEnabled = this.autoSaveTimer.Enabled;
                            this.autoSaveTimer.Enabled = false;
                            MessageBox.Show(this, Strings.RtfLengthWarning_KnowledgeItem, Application.ProductName, MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
                            this.autoSaveTimer.Enabled = autoSaveTimerEnabled;
							return false;
                        }
                    }
                    finally
                    {
                        // Clears the flag on every way out of the inner try, including exceptions
                        // thrown by the RTF conversion.
                        _containsCursor = false;
                    }
                }

				// The editor's RTF is copied unchanged into the working item.
				_workingKnowledgeItem.TextRtf = this.wordProcessor.Editor.Rtf;
				#region Remember Focused Field

				// For text items, the first of keywords, categories or groups that differs from
				// the original, checked in that order, is stored as the setting SetInitialFocus
				// reads next time; if none differ the setting is left as it was.
				if (_originalKnowledgeItem.KnowledgeItemType == KnowledgeItemType.Text)
				{
					// Remember Focused Field
					if (Enumerable.SequenceEqual(_workingKnowledgeItem.Keywords, _originalKnowledgeItem.Keywords) == false)
					{
						Program.Settings.General.KnowledgeItemInitiallyFocusedField =
							KnowledgeItemPropertyDescriptor.Keywords.PropertyId;
					}
					else if (Enumerable.SequenceEqual(_workingKnowledgeItem.Categories, _originalKnowledgeItem.Categories) == false)
					{
						Program.Settings.General.KnowledgeItemInitiallyFocusedField =
							KnowledgeItemPropertyDescriptor.Categories.PropertyId;
					}
					else if (Enumerable.SequenceEqual(_workingKnowledgeItem.Groups, _originalKnowledgeItem.Groups) == false)
					{
						Program.Settings.General.KnowledgeItemInitiallyFocusedField =
							KnowledgeItemPropertyDescriptor.Groups.PropertyId;
					}
				}
				#endregion

				if (_isNew)
				{
					// Cleared at once, so any later Save call takes the ReplaceContentByEditItem
					// path in the else branch.
					_isNew = false;
					List<Category> inheritCategoryCategoryKnowledgeItems = null;
					List<Keyword> inheritKeywordKeywordKnowledgeItems = null;

					// Observation is switched off for the old original object and switched on
					// again at 126 for the fresh clone that replaces it.
					ObserveOriginalKnowledgeItem(false);

					ClonePool.Reset();

					// Chooses the clone target from the working item's reference, but an item with
					// a reference is cloned against the reference held by the original item.
					if (_workingKnowledgeItem.Reference == null)
						_originalKnowledgeItem =
								_workingKnowledgeItem.Clone(this.Project, CitaviEntityCloneOptions.CreateWorkingCopy);
					else
						_originalKnowledgeItem =
								_workingKnowledgeItem.Clone(_originalKnowledgeItem.Reference, CitaviEntityCloneOptions.CreateWorkingCopy);

					ObserveOriginalKnowledgeItem(true);

					// For ActiveCategory and ActiveKeyword the item is added inside the case,
					// while the insertion index is still set. The add after this switch is
					// skipped for those types.
					switch (_inheritType)
					{
						case KnowledgeItemFormInheritType.ActiveCategory:
							// Only when the category is still in the project and the source item
							// still carries it. Example: source at index 3 gives
							// AddNextItemAtIndex 4, so the new item lands right after it.
							if (_inheritCategory != null && this.Project.AllCategories.Contains(_inheritCategory) &&
								_inheritFromKnowledgeItem != null && _inheritFromKnowledgeItem.Categories.Contains(_inheritCategory))
								_inheritCategory.KnowledgeItems.AddNextItemAtIndex =
										_inheritCategory.KnowledgeItems.IndexOf(_inheritFromKnowledgeItem) + 1;

							if (_workingKnowledgeItem.Reference == null)
								this.Project.Thoughts.Add(_originalKnowledgeItem);
							else
								_originalKnowledgeItem.Reference.Quotations.Add(_originalKnowledgeItem);

							// The insertion index is reset to -1 right after the add, whether or
							// not it was set above.
							if (_inheritCategory != null)
								_inheritCategory.KnowledgeItems.AddNextItemAtIndex = -1;

						break;

						case KnowledgeItemFormInheritType.ActiveKeyword:
							// Same insertion rule as for categories, applied to the active
							// keyword.
							if (_inheritKeyword != null && this.Project.Keywords.Contains(_inheritKeyword) &&
								_inheritFromKnowledgeItem != null && _inheritFromKnowledgeItem.Keywords.Contains(_inheritKeyword))
								_inheritKeyword.KnowledgeItems.AddNextItemAtIndex =
										_inheritKeyword.KnowledgeItems.IndexOf(_inheritFromKnowledgeItem) + 1;
							if (_workingKnowledgeItem.Reference == null)
								this.Project.Thoughts.Add(_originalKnowledgeItem);
							else
								_originalKnowledgeItem.Reference.Quotations.Add(_originalKnowledgeItem);

							if (_inheritKeyword != null)
								_inheritKeyword.KnowledgeItems.AddNextItemAtIndex = -1;

						break;

						case KnowledgeItemFormInheritType.CommentOnQuotation:
							#region Inherit_Quotation

							// Sets insertion indices in every category and keyword of the new item
							// that also holds the source item; the lists remember them so the
							// indices can be reset after the add.
							if (_inheritFromKnowledgeItem != null)
							{
								#region Inherit categories

								inheritCategoryCategoryKnowledgeItems = new List<Category>(_originalKnowledgeItem.Categories.Count);
								foreach (var category in _originalKnowledgeItem.Categories)
								{
									if (category.KnowledgeItems.Contains(_inheritFromKnowledgeItem))
									{
										inheritCategoryCategoryKnowledgeItems.Add(category);
										category.KnowledgeItems.AddNextItemAtIndex =
												category.KnowledgeItems.IndexOf(_inheritFromKnowledgeItem) + 1;
									}
								}

								#endregion

								#region Inherit keywords

								inheritKeywordKeywordKnowledgeItems = new List<Keyword>(_originalKnowledgeItem.Keywords.Count);
								foreach (var keyword in _originalKnowledgeItem.Keywords)
								{
									if (keyword.KnowledgeItems.Contains(_inheritFromKnowledgeItem))
									{
										inheritKeywordKeywordKnowledgeItems.Add(keyword);
										keyword.KnowledgeItems.AddNextItemAtIndex = keyword.KnowledgeItems.IndexOf(_inheritFromKnowledgeItem) + 1;
									}
								}

								#endregion
							}

							#endregion Inherit_Quotation
						break;
					}

					// The other inherit types, including CommentOnQuotation, add the item here,
					// after any insertion indices have been set.
					if (_inheritType != KnowledgeItemFormInheritType.ActiveCategory &&
						_inheritType != KnowledgeItemFormInheritType.ActiveKeyword)
					{
						if (_workingKnowledgeItem.Reference == null)
							this.Project.Thoughts.Add(_originalKnowledgeItem);
						else
							_originalKnowledgeItem.Reference.Quotations.Add(_originalKnowledgeItem);
					}

					// The quotation link and the annotation link exclude each other, so an
					// annotation is linked only when no comment source is present.
					if (_inheritType == KnowledgeItemFormInheritType.CommentOnQuotation && _inheritFromKnowledgeItem != null)
					{
						this.Project.EntityLinks.Add(_originalKnowledgeItem, _inheritFromKnowledgeItem, "CommentOnQuotation");
					}
					else if (_annotation != null)
					{
						// An unbound annotation is first added to its location so the link below
						// points at an annotation in the project.
						if (_annotation.IsBound == false)
							_annotation.Location.Annotations.Add(_annotation);

						var entityLink = new EntityLink(this.Project)
						{
							Source = _originalKnowledgeItem,
							Target = _annotation,
							Indication = "PdfKnowledgeItem"
						};

						// Each source annotation is hidden and linked to the new annotation before
						// the item-to-annotation link itself is added.
						foreach (var sourceAnnotation in _sourceAnnotations)
						{
							sourceAnnotation.Visible = false;
							this.Project.EntityLinks.Add(sourceAnnotation, _annotation, "SourceAnnotLink");
						}

						this.Project.EntityLinks.Add(entityLink);
					}

					#region Cleanup AddNext

					// Resets the insertion index only in the collections whose index was set in
					// the CommentOnQuotation case.
					if (inheritCategoryCategoryKnowledgeItems != null)
					{
						foreach (var category in inheritCategoryCategoryKnowledgeItems)
							category.KnowledgeItems.AddNextItemAtIndex = -1;
					}

					if (inheritKeywordKeywordKnowledgeItems != null)
					{
						foreach (var keyword in inheritKeywordKeywordKnowledgeItems)
							keyword.KnowledgeItems.AddNextItemAtIndex = -1;
					}

					#endregion
				}
				else
				{
					// Existing items take over the working copy's content; the changesFound result
					// is not used here.
					_originalKnowledgeItem.ReplaceContentByEditItem(_workingKnowledgeItem, out bool changesFound);
				}

				// Reached only when every step succeeded, so a failed save leaves the item marked
				// dirty.
				_dirty = false;
				return true;
			}
			finally
			{
				_eventsSuspended = false;
			}
		}

		/// <summary>
		/// If there is an InplaceEditorParent, the FocusedField will be set, otherwise the remembered field or the CoreStatementEditor will be focused.
		/// </summary>
		private void SetInitialFocus()
		{
			// Nothing is focused while the in-place editor is closing or before an original item
			// is set.
			if (_inPlaceEditorClosing || _originalKnowledgeItem == null) return;

			try
			{
				// Without a requested field, existing text items reopen the remembered field, and
				// all other items start in the core statement editor.
				if (InplaceEditorParent == null || InplaceEditorParent.InitiallyFocusedFieldProperty == null)
				{
					if (_isNew == false && _originalKnowledgeItem.KnowledgeItemType == KnowledgeItemType.Text)
					{
						switch (Program.Settings.General.KnowledgeItemInitiallyFocusedField)
						{
							case Metadata.KnowledgeItemPropertyId.Categories:
								this.categoriesEditor.Focus();
								break;

							case Metadata.KnowledgeItemPropertyId.Groups:
								this.groupsEditor.Focus();
								break;

							case Metadata.KnowledgeItemPropertyId.Keywords:
								this.keywordsEditor.Focus();
								break;

							default:
								this.coreStatementEditor.Focus();
								break;
						}
					}
					else
					{
						this.coreStatementEditor.Focus();
					}

				}
				else
				{
					// Stays null for the word processor and the fallback case, so the caret is
					// placed below only in text editors.
					TextEditor focusedTextEditor = null;
					if (InplaceEditorParent.InitiallyFocusedFieldProperty == KnowledgeItemPropertyDescriptor.CoreStatement)
					{
						this.coreStatementEditor.Focus();
						focusedTextEditor = coreStatementEditor;
					}
					else if (InplaceEditorParent.InitiallyFocusedFieldProperty == KnowledgeItemPropertyDescriptor.Text)
					{
						this.wordProcessor.Focus();
						// The word processor positions its cursor by line and column instead of by
						// character index.
						wordProcessor.Editor.SetTerCursorPos(InplaceEditorParent.InitiallyFocusedFieldPropertyLineIndex, InplaceEditorParent.InitiallyFocusedFieldPropertyColumnIndex, true);
					}
					else if (InplaceEditorParent.InitiallyFocusedFieldProperty == KnowledgeItemPropertyDescriptor.PageRange)
					{
						this.pageRangeEditor.Focus();
						focusedTextEditor = pageRangeEditor;
					}
					else if (InplaceEditorParent.InitiallyFocusedFieldProperty == KnowledgeItemPropertyDescriptor.Keywords)
					{
						this.keywordsEditor.Focus();
						focusedTextEditor = keywordsEditor;
					}
					else if (InplaceEditorParent.InitiallyFocusedFieldProperty == KnowledgeItemPropertyDescriptor.Categories)
					{
						this.categoriesEditor.Focus();
						focusedTextEditor = categoriesEditor;
					}
					else if (InplaceEditorParent.InitiallyFocusedFieldProperty == KnowledgeItemPropertyDescriptor.Groups)
					{
						this.groupsEditor.Focus();
						focusedTextEditor = groupsEditor;
					}
					else
					{
						this.coreStatementEditor.Focus();
					}

					// Select caret
					if (focusedTextEditor is not null && InplaceEditorParent.InitiallyFocusedFieldPropertyCharIndex >= 0)
					{
						focusedTextEditor.Select(InplaceEditorParent.InitiallyFocusedFieldPropertyCharIndex, 0);
					}
				}
			}
			catch (Exception ex)
			{
				// Focus failures are logged and swallowed so showing the form is not interrupted.
				Telemetry.TrackException(ex, SeverityLevel.Error);
			}
		}
		protected override void SetStartLocationAndSize(bool ignoreOriginalStartPosition = false)
		{
			// An in-place editor keeps the position given by its parent, so the base placement is
			// skipped.
			if (InplaceEditorParent != null) return;
			base.SetStartLocationAndSize(ignoreOriginalStartPosition);
		}

		private void ShowApplyGroupsForm()
		{
			// Validating the focused editor commits its pending text into the working item;
			// otherwise the editor just receives focus.
			if (this.groupsEditor.Focused) groupsEditor.Validate();
			else groupsEditor.Focus();

			// A new item is saved first so the dialog works on an item in the project, and a
			// failed save stops here. For an existing item only the groups are copied, and its
			// other edits stay in the working copy.
			if (_isNew)
			{
				if (Save(true) == false) return;
			}
			else
			{
				_originalKnowledgeItem.Groups.ReplaceBy(_workingKnowledgeItem.Groups);
			}

			// Looks for another open form that already edits the groups of the same original item.
			var otherOpenForm = this.ProjectShell.OpenForms
				.OfType<ICitaviEntityDataForm>()
				.Where(form => form.OriginalEntity == _originalKnowledgeItem && form.Property == KnowledgeItemPropertyDescriptor.Groups)
				.FirstOrDefault();

			if (otherOpenForm == null)
			{
				if (InplaceEditorParent == null)
				{
					this.ProjectShell.ShowApplyGroupsForm(_originalKnowledgeItem);
				}
				else
				{
					try
					{
						_containsCursor = true;
						// Inside an in-place editor the dialog is opened with this form as owner,
						// with _containsCursor set until it returns.
						this.ProjectShell.ShowApplyGroupsForm(_originalKnowledgeItem, true, this);
					}
					finally
					{
						_containsCursor = false;
					}
				}
			}
			else
			{
				// A call made while the editor is already closing returns at once.
				if (_inPlaceEditorClosing)
					return;

				// The previous value is restored in the finally block, so the flag only covers
				// this save, dialog and close sequence.
				var inPlaceEditorClosing = _inPlaceEditorClosing;
				try
				{
					_inPlaceEditorClosing = true;
					if (InplaceEditorParent != null)
					{
						// An in-place editor saves all of its edits before closing, and a failed
						// save leaves it open without showing the dialog.
						this.Validate();
						if (Save(true) == false) return;
					}

					this.ProjectShell.ShowApplyGroupsForm(_originalKnowledgeItem);
					if (InplaceEditorParent != null)
						this.CloseInplaceEditor();
				}
				finally
				{
					_inPlaceEditorClosing = inPlaceEditorClosing;
				}
			}
		}

		private void ShowApplyKeywordsForm()
		{
			// Follows the same steps as ShowApplyGroupsForm, applied to keywords.
			if (this.keywordsEditor.Focused) keywordsEditor.Validate();
			else keywordsEditor.Focus();

			if (_isNew)
			{
				if (Save(true) == false) return;
			}
			else
			{
				_originalKnowledgeItem.Keywords.ReplaceBy(_workingKnowledgeItem.Keywords);
			}

			var otherOpenForm = this.ProjectShell.OpenForms
				.OfType<ICitaviEntityDataForm>()
				.Where(form => form.OriginalEntity == _originalKnowledgeItem && form.Property == KnowledgeItemPropertyDescriptor.Keywords)
				.FirstOrDefault();

			if (otherOpenForm == null)
			{
				if (InplaceEditorParent == null)
				{
					this.ProjectShell.ShowApplyKeywordsForm(_originalKnowledgeItem);
				}
				else
				{
					try
					{
						_containsCursor = true;
						this.ProjectShell.ShowApplyKeywordsForm(_originalKnowledgeItem, true, this);
					}
					finally
					{
						_containsCursor = false;
					}
				}
			}
			else
			{
				if (_inPlaceEditorClosing)
					return;

				var inPlaceEditorClosing = _inPlaceEditorClosing;
				try
				{
					_inPlaceEditorClosing = true;
					if (InplaceEditorParent != null)
					{
						this.Validate();
						if (Save(true) == false) return;
					}
					this.ProjectShell.ShowApplyKeywordsForm(_originalKnowledgeItem);
					if (InplaceEditorParent != null)
						this.CloseInplaceEditor();

				}
				finally
				{
					_inPlaceEditorClosing = inPlaceEditorClosing;
				}
			}
		}

		private void ShowAssignCategoriesForm()
		{
			// Unlike groups and keywords, the categories editor is only focused and never
			// validated here.
			this.categoriesEditor.Focus();

			if (_isNew)
			{
				if (Save(true) == false) return;
			}
			else
			{
				// Categories are copied only when some working category has no original with the
				// same path, or some original has no working category with the same path. Paths
				// are compared without regard to case.
				if (_workingKnowledgeItem.Categories.Any(
					workingCategory => !_originalKnowledgeItem.Categories.Any(
						originalCategory => workingCategory.GetPath(false).Equals(originalCategory.GetPath(false), StringComparison.OrdinalIgnoreCase)
						)) ||
					_originalKnowledgeItem.Categories.Any(
					originalCategory => !_workingKnowledgeItem.Categories.Any(
						workingCategory => workingCategory.GetPath(false).Equals(originalCategory.GetPath(false), StringComparison.OrdinalIgnoreCase)
						)))
				{
					_originalKnowledgeItem.Categories.ReplaceBy(_workingKnowledgeItem.Categories);
				}
			}
			// The path comparison above means, for example, working "A/B" against original "a/b"
			// copies nothing.
			var otherOpenForm = this.ProjectShell.OpenForms
				.OfType<ICitaviEntityDataForm>()
				.Where(form => form.OriginalEntity == _originalKnowledgeItem && form.Property == KnowledgeItemPropertyDescriptor.Categories)
				.FirstOrDefault();

			if (otherOpenForm == null)
			{
				if (InplaceEditorParent == null)
				{
					this.ProjectShell.ShowAssignCategoriesForm(_originalKnowledgeItem);
				}
				else
				{
					try
					{
						_containsCursor = true;
						this.ProjectShell.ShowAssignCategoriesForm(_originalKnowledgeItem, null, true, this);
					}
					finally
					{
						_containsCursor = false;
					}
				}
			}
			else
			{
				if (_inPlaceEditorClosing)
					return;

				var inPlaceEditorClosing = _inPlaceEditorClosing;
				try
				{
					_inPlaceEditorClosing = true;
					if (InplaceEditorParent != null)
					{
						this.Validate();
						if (Save(true) == false) return;
					}

					this.ProjectShell.ShowAssignCategoriesForm(_originalKnowledgeItem);
					if (InplaceEditorParent != null)
						this.CloseInplaceEditor();
				}
				finally
				{
					_inPlaceEditorClosing = inPlaceEditorClosing;
				}
			}
		}

		/// <summary>
		/// Shows the Form as InplaceEditor on a parent control using the parent's KnowledgeItem. Also fades the form in.
		/// </summary>
		internal void ShowCachedInplaceEditor(IKnowledgeItemTextInplaceEditorParent inplaceEditorParent)
		{
			try
			{			
				// Set while the editor is rebuilt and cleared in the finally block even if setup
				// throws.
				_inPlaceEditorLoading = true;
				// The original item and the parent are assigned before Reset and
				// BuildInplaceEditor, and SetInitialFocus reads the parent's requested field.
				_originalKnowledgeItem = inplaceEditorParent.Item;
				InplaceEditorParent = inplaceEditorParent;
				Reset(ResetType.OnShowingInplaceEditor);
				
				this.BuildInplaceEditor();
				SetInitialFocus();
				Fade(2, decimal.One);
				// Auto-save starts only after the editor is built and focused.
				autoSaveTimer.Start();
			}
			finally
			{
				_inPlaceEditorLoading = false;
			}
		}

		private void ShowNumberingTypeDialog()
		{
			// Items without a reference get no numbering type dialog.
			if (_workingKnowledgeItem.Reference == null) return;

			if (this.pageRangeEditor.Focused) pageRangeEditor.Validate();
			else pageRangeEditor.Focus();

			try
			{
				_containsCursor = true;
				// The dialog works on the working item, so its changes reach the original only
				// through Save.
				this.ProjectShell.ShowNumberingTypeDialog(this, _workingKnowledgeItem);
			}
			finally
			{
				_containsCursor = false;
			}
		}

		protected override void UpdateGui()
		{
			try
			{
				// The created/modified button is enabled only while the original item is bound.
				if (this.OriginalKnowledgeItem != null) 
				{
					// The code below checks if the entity is linked in a project. 
					// For example a literature reference appears when created but after the form is opened up can not find the entity, in this case the button is disabled
					createdModifedInfoMenuButton.Enabled = this.OriginalKnowledgeItem.IsBound;
				}

				// AcceptButton from TextEditor interferes with FontName Selection in ToolbarTextEditor
				if (this.InplaceEditorParent == null && this.ActiveControl != wordProcessor && this.ActiveControl != categoriesEditor &&
					!(FontNameTool.IsActiveTool && FontNameTool.IsInEditMode || FontSizeTool.IsActiveTool && FontSizeTool.IsInEditMode))
				{
					// Enter triggers OK only in a standalone form whose active control is neither
					// the word processor nor the categories editor, and only while no font tool is
					// in edit mode.
					this.AcceptButton = okButton;
				}
				else
				{
					this.AcceptButton = null;
				}
			}
			catch (Exception ex)
			{
				// Errors are logged and base.UpdateGui still runs afterwards.
				Telemetry.TrackException(ex, SeverityLevel.Error);
			}

			base.UpdateGui();
		}
		#endregion
	}
}
