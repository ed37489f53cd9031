/*
 * Loads a knowledge item into this form's editors and writes the edits back to the project. Reset
 * clones the original item into a working copy that the editors read from. It also starts or stops
 * change observation and adapts the layout and read-only state to the item kind and the project
 * permission. Save then either adds a new item to the project or copies the working copy's content
 * into the existing original. The group, keyword and category forms act on the original, so they
 * first save a new item or push the working copy's list across. Save sets _eventsSuspended, which
 * makes Reset return at once while saving.
 */
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Settings;
using ZenlaNia.Controls;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell
{
    public partial class KnowledgeItemFileForm : ProjectShellForm, ICitaviEntityDataForm
    {
        #region Methods

        /// <summary>
        /// Rebuilds the working copy from _originalKnowledgeItem and refreshes the editors from it.
        /// It can run more than once, so the observers of the previous working copy are stopped
        /// before the new clone replaces it.
        /// </summary>
        void Reset()
        {
            // Returns at once while Save runs with _eventsSuspended set, so change events raised
            // by saving do not rebuild the working copy mid-save.
            if (_eventsSuspended) return;

            // Anything short of ReadWrite makes the form view-only: labels lose their style,
            // editors become read-only, and the OK button, the standard toolbar and the editing
            // tools are hidden.
            var permission = Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;
            if (!permission)
            {
                pageRangeLabel.Style = LabelStyle.Normal;
                pageRangeEditor.ReadOnly = true;
                addressEditor.ReadOnly = true;
                coreStatementEditor.ReadOnly = true;
                addressBrowseButton.Enabled = false;
                coreStatementLabel.Style = LabelStyle.Normal;
                imageDescriptionEditor.ReadOnly = true;
                groupsLabel.Style = LabelStyle.Normal;
                groupsEditor.DropDownStyle = DropDownStyle.None;
                groupsEditor.ReadOnly = true;
                keywordsLabel.Style = LabelStyle.Normal;
                keywordsEditor.DropDownStyle = DropDownStyle.None;
                keywordsEditor.ReadOnly = true;
                categoriesLabel.Style = LabelStyle.Normal;
                okButton.Visible = false;

                // Brackets the many tool visibility changes in one toolbar update.
                toolbarsManager.BeginUpdate();
                toolbarsManager.Toolbars["Standard"].Visible = false;

                toolbarsManager.Tools["Cut"].SharedProps.Visible = false;
                toolbarsManager.Tools["Delete"].SharedProps.Visible = false;
                toolbarsManager.Tools["FileDelete"].SharedProps.Visible = false;
                toolbarsManager.Tools["NewKnowledgeItemMenu"].SharedProps.Visible = false;
                toolbarsManager.Tools["Paste"].SharedProps.Visible = false;
                toolbarsManager.Tools["ShowPropertyEditor"].SharedProps.Visible = false;
                toolbarsManager.Tools["SpecialChars"].SharedProps.Visible = false;
                toolbarsManager.Tools["SpecialCharsBrackets"].SharedProps.Visible = false;
                toolbarsManager.Tools["SpecialCharsBracketsWithEllipsis"].SharedProps.Visible = false;
                toolbarsManager.Tools["SpecialCharsCharMap"].SharedProps.Visible = false;
                toolbarsManager.Tools["SpecialCharsConvertTextToUnicodeCharacter"].SharedProps.Visible = false;
                toolbarsManager.Tools["SpecialCharsDash"].SharedProps.Visible = false;
                toolbarsManager.Tools["SpecialCharsEllipsis"].SharedProps.Visible = false;
                toolbarsManager.Tools["SpecialCharsGuillemets"].SharedProps.Visible = false;
                toolbarsManager.Tools["SpecialCharsGuillemetsGerman"].SharedProps.Visible = false;
                toolbarsManager.Tools["SpecialCharsGuillemetsSingle"].SharedProps.Visible = false;
                toolbarsManager.Tools["SpecialCharsGuillemetsSingleGerman"].SharedProps.Visible = false;
                toolbarsManager.Tools["SpecialCharsHalf"].SharedProps.Visible = false;
                toolbarsManager.Tools["SpecialCharsLowerUpperQuotes"].SharedProps.Visible = false;
                toolbarsManager.Tools["SpecialCharsLowerUpperQuotesSingle"].SharedProps.Visible = false;
                toolbarsManager.Tools["SpecialCharsNonBreakingHyphen"].SharedProps.Visible = false;
                toolbarsManager.Tools["SpecialCharsNonBreakingSpace"].SharedProps.Visible = false;
                toolbarsManager.Tools["SpecialCharsOneQuarter"].SharedProps.Visible = false;
                toolbarsManager.Tools["SpecialCharsOneThird"].SharedProps.Visible = false;
                toolbarsManager.Tools["SpecialCharsParentheses"].SharedProps.Visible = false;
                toolbarsManager.Tools["SpecialCharsParenthesesWithEllipsis"].SharedProps.Visible = false;
                toolbarsManager.Tools["SpecialCharsUpperQuotes"].SharedProps.Visible = false;
                toolbarsManager.Tools["SpecialCharsUpperQuotesSingle"].SharedProps.Visible = false;
                toolbarsManager.Tools["SpecialCharsZeroWidthBreakingOpportunity"].SharedProps.Visible = false;
                toolbarsManager.Tools["SpecialCharsSoftHyphen"].SharedProps.Visible = false;
                toolbarsManager.Tools["Save"].SharedProps.Visible = false;
                toolbarsManager.EndUpdate(false);
            }

            // On the first call there is no working copy yet, so observation of the original and
            // the project's groups and keywords starts only once. On later calls only the
            // observers tied to the old working copy and item kind are stopped, because they are
            // restarted below.
            if (_workingKnowledgeItem == null)
            {
                ObserveOriginalKnowledgeItem(start: true);
                ObserveProjectGroups(start: true);
                ObserveProjectKeywords(start: true);
            }
            else
            {
                ObserveWorkingKnowledgeItem(start: false);
                ObserveProjectReferences(start: false);
                ObserveProjectThoughts(start: false);
            }

            // A quotation is cloned against its reference and a thought against the project.
            // ClonePool is reset just before the clone, as Save also does before its own clone.
            ClonePool.Reset();
            _workingKnowledgeItem = _originalKnowledgeItem.Reference == null
            ? _originalKnowledgeItem.Clone(Project, CitaviEntityCloneOptions.CreateWorkingCopy)
            : _originalKnowledgeItem.Clone(_originalKnowledgeItem.Reference, CitaviEntityCloneOptions.CreateWorkingCopy);

            ObserveWorkingKnowledgeItem(start: true);

            // An item without a reference is a thought and counts as new while it is not bound.
            // _wasNew stays true once set, even after Save clears _isNew.
            if (_originalKnowledgeItem.Reference == null)
            {
                _isNew = !_originalKnowledgeItem.IsBound;
                if (_isNew) _wasNew = true;

                // Thoughts have no reference or page range, so those controls are hidden and the
                // space they used is handed to the editors below.
                referenceLabel.Hide();
                pageRangeEditor.Hide();
                pageRangeLabel.Hide();

                // Worked example: with coreStatementEditor.Top = 40 and pageRangeEditor.Height =
                // 24, the preview panel moves up 40 and grows by 64. Its bottom therefore lands 24
                // lower, matching the 24 that imageDescriptionEditor is pushed down. Each label
                // follows its editor at a scaled offset of 3.
                var offset = coreStatementEditor.Top;
                coreStatementEditor.Top = 0;
                coreStatementLabel.Top = coreStatementEditor.Top + Control2.ScaleY(3);

                previewControlPanel.Top -= offset;
                previewLabel.Top = previewControlPanel.Top + Control2.ScaleY(3);
                imageDescriptionEditor.Top += pageRangeEditor.Height;
                imageDescriptionLabel.Top = imageDescriptionEditor.Top + Control2.ScaleY(3);
                previewControlPanel.Height += offset + pageRangeEditor.Height;

                ObserveProjectThoughts(start: true);
            }
            else
            {
                // A quotation counts as new until its reference's Quotations list contains it.
                _isNew = !_originalKnowledgeItem.Reference.Quotations.Contains(_originalKnowledgeItem);
                if (_isNew) _wasNew = true;

                if (_isNew)
                {
                    // Use same LocationType as previous KnowledgeItem for new KnowledgeItem.
                    var numberingType = _originalKnowledgeItem.Reference.QuotationsFiltered.Any()
                        ? _originalKnowledgeItem.Reference.QuotationsFiltered.Last().PageRange.NumberingType
                        : _originalKnowledgeItem.Reference.PageRange.NumberingType;

                    // The numbering type is applied to the original with change notification
                    // suspended, so observers of the original, started on the first Reset, do not
                    // react to this setup step.
                    _originalKnowledgeItem.SuspendPropertyChangeNotification();
                    _originalKnowledgeItem.PageRange = _originalKnowledgeItem.PageRange.Update(numberingType);
                    _originalKnowledgeItem.ResumePropertyChangeNotification();
                }

                referenceLabel.Text = _originalKnowledgeItem.Reference.ToString();
                pageRangeEditor.Text = _workingKnowledgeItem.PageRange.ToString();
                RefreshPageRangeLabel();
                ObserveProjectReferences(start: true);
            }
            // The chain button appears only for a saved quotation that the user may edit and that
            // has a link from the original with indication "PdfKnowledgeItem". That is the kind of
            // link Save creates when the item came from an annotation.
            chainButton.Visible = permission && !_isNew && _originalKnowledgeItem.Reference != null && Project.EntityLinks.Where(item => item.Source == _originalKnowledgeItem && item.Indication.Equals("PdfKnowledgeItem")).Any();

            // For an existing item in a DesktopCloud project the core statement is read from the
            // original; otherwise it is read from the working copy.
            coreStatementEditor.Text = Project.ProjectType != ProjectType.DesktopCloud || _isNew ? _workingKnowledgeItem.CoreStatement : _originalKnowledgeItem.CoreStatement;
            previewControl.ShowKnowledgeItemFilePreview(_originalKnowledgeItem);
            imageDescriptionEditor.Text = _workingKnowledgeItem.ImageDescription;

            // The address is loaded only for new items or for projects that are not DesktopCloud.
            // For existing cloud items the address controls are hidden further down instead.
            if (_isNew || Project.ProjectType != ProjectType.DesktopCloud)
            {
                SetAddressEditor(_workingKnowledgeItem.Address.Resolve()?.ToString() ?? null);
            }

            // Categories, groups and keywords bind to or read from the working copy, so edits stay
            // off the original until Save or one of the apply forms pushes them across.
            categoriesEditor.CategorizableEntity = _workingKnowledgeItem;
            groupsEditor.Text = _workingKnowledgeItem.Groups.ToString();
            keywordsEditor.Text = _workingKnowledgeItem.Keywords.ToString();

            if (Project.ProjectType == ProjectType.DesktopCloud && !_isNew)
            {
                addressEditor.Visible = false;
                addressBrowseButton.Visible = false;
                addressLabel.Visible = false;
            }
        }
        /// <summary>
        /// Public entry point: required fields must be filled, and the plausibility warning may be
        /// shown.
        /// </summary>
        public bool Save()
        {
            return Save(allowRequiredFieldsEmpty: false, showWarnings: true);
        }
        /// <summary>
        /// Returns true when there is nothing to write or the write succeeded. Returns false when
        /// required fields are empty or the page plausibility check stops it; in that case the form
        /// keeps its state so the user can correct the input and retry.
        /// </summary>
        bool Save(bool allowRequiredFieldsEmpty, bool showWarnings)
        {
            // An existing item with no edits needs no write, so true is returned without touching
            // the project; a new item is always written.
            if (!_isNew && !_dirty) return true;
            if (!allowRequiredFieldsEmpty && RequiredFieldsEmpty)
                return false;

            try
            {
                // _eventsSuspended keeps Reset from running during the save. The finally block
                // restores it and the cursor on every exit, including the early return false
                // below.
                _eventsSuspended = true;
                Cursor = Cursors.WaitCursor;

                // Commits the value of the editor being edited before the working copy is used.
                Validate();

                // Once the check has failed with isInvalid true, _warningsShown makes later saves
                // skip it, so the next Save goes through. If the check fails with isInvalid false,
                // _warningsShown stays false and the next Save checks again.
                showWarnings = showWarnings && !_warningsShown;
                if (showWarnings)
                {
                    if (!_workingKnowledgeItem.CheckPagePlausibility(this, out var isInvalid))
                    {
                        _warningsShown = isInvalid;
                        return false;
                    }
                }

                // For a new item the working copy is cloned into a fresh original, and that clone,
                // not the working copy, is added to the project. Observation moves from the old
                // original to the new one.
                if (_isNew)
                {
                    _isNew = false;

                    ObserveOriginalKnowledgeItem(start: false);
                    ClonePool.Reset();
                    // The quotation branch reads _originalKnowledgeItem.Reference before the
                    // assignment replaces it, so the new original gets the same reference as the
                    // old one.
                    _originalKnowledgeItem = _workingKnowledgeItem.Reference == null
                    ? _workingKnowledgeItem.Clone(Project, CitaviEntityCloneOptions.CreateWorkingCopy)
                    : _workingKnowledgeItem.Clone(_originalKnowledgeItem.Reference, CitaviEntityCloneOptions.CreateWorkingCopy);

                    ObserveOriginalKnowledgeItem(start: true);

                    // Every branch adds the item once, either to the project's thoughts or to the
                    // reference's quotations. The inherit branches first set an insertion index so
                    // the item lands right after _inheritFromKnowledgeItem in the inherited
                    // category or keyword lists.
                    switch (_inheritType)
                    {
                        case KnowledgeItemFormInheritType.ActiveCategory:
                            if (_inheritCategory != null &&
                                Project.AllCategories.Contains(_inheritCategory) &&
                                _inheritFromKnowledgeItem != null &&
                                _inheritFromKnowledgeItem.Categories.Contains(_inheritCategory))
                            {
                                // IndexOf + 1 places the new item directly after the source. For
                                // example, with the source at index 3 the new item is inserted at
                                // index 4.
                                _inheritCategory.KnowledgeItems.AddNextItemAtIndex = _inheritCategory.KnowledgeItems.IndexOf(_inheritFromKnowledgeItem) + 1;
                            }

                            // The item is added here, while the insertion index is still set.
                            if (_workingKnowledgeItem.Reference == null) Project.Thoughts.Add(_originalKnowledgeItem);
                            else _originalKnowledgeItem.Reference.Quotations.Add(_originalKnowledgeItem);

                            // The index is written back to -1 whenever a category is set, whether
                            // or not one was set above, so it does not apply to later additions.
                            if (_inheritCategory != null)
                                _inheritCategory.KnowledgeItems.AddNextItemAtIndex = -1;

                            break;
                        case KnowledgeItemFormInheritType.ActiveKeyword:
                            // Same as the category case, but for the inherited keyword, which must
                            // still be in the project and on the source item.
                            if (_inheritKeyword != null &&
                                Project.Keywords.Contains(_inheritKeyword) &&
                                _inheritFromKnowledgeItem != null &&
                                _inheritFromKnowledgeItem.Keywords.Contains(_inheritKeyword))
                            {
                                _inheritKeyword.KnowledgeItems.AddNextItemAtIndex = _inheritKeyword.KnowledgeItems.IndexOf(_inheritFromKnowledgeItem) + 1;
                            }

                            if (_workingKnowledgeItem.Reference == null) Project.Thoughts.Add(_originalKnowledgeItem);
                            else _originalKnowledgeItem.Reference.Quotations.Add(_originalKnowledgeItem);

                            if (_inheritKeyword != null)
                                _inheritKeyword.KnowledgeItems.AddNextItemAtIndex = -1;

                            break;
                        case KnowledgeItemFormInheritType.CommentOnQuotation:
                            List<Category> inheritCategoriesList = null;
                            List<Keyword> inheritKeywordsList = null;

                            if (_inheritFromKnowledgeItem != null)
                            {
                                // For a comment, the new item's categories and keywords that also
                                // hold the source quotation get an insertion point right after it.
                                // These points are reset once the item has been added below.
                                inheritCategoriesList = new List<Category>(_originalKnowledgeItem.Categories.Count);

                                // Only categories that the new item shares with the source get an
                                // insertion index. They are collected so that exactly these can be
                                // reset after the add.
                                foreach (Category category in _originalKnowledgeItem.Categories)
                                {
                                    if (category.KnowledgeItems.Contains(_inheritFromKnowledgeItem))
                                    {
                                        inheritCategoriesList.Add(category);
                                        category.KnowledgeItems.AddNextItemAtIndex = category.KnowledgeItems.IndexOf(_inheritFromKnowledgeItem) + 1;
                                    }
                                }

                                // Keywords are handled the same way as categories.
                                inheritKeywordsList = new List<Keyword>(_originalKnowledgeItem.Keywords.Count);

                                foreach (Keyword keyword in _originalKnowledgeItem.Keywords)
                                {
                                    if (keyword.KnowledgeItems.Contains(_inheritFromKnowledgeItem))
                                    {
                                        inheritKeywordsList.Add(keyword);
                                        keyword.KnowledgeItems.AddNextItemAtIndex = keyword.KnowledgeItems.IndexOf(_inheritFromKnowledgeItem) + 1;
                                    }
                                }
                            }

                            if (_workingKnowledgeItem.Reference == null) Project.Thoughts.Add(_originalKnowledgeItem);
                            else _originalKnowledgeItem.Reference.Quotations.Add(_originalKnowledgeItem);

                            // Every category and keyword that received an index is reset to -1
                            // once the item has been added.
                            if (inheritCategoriesList != null)
                            {
                                foreach (var category in inheritCategoriesList)
                                    category.KnowledgeItems.AddNextItemAtIndex = -1;
                            }

                            if (inheritKeywordsList != null)
                            {
                                foreach (var keyword in inheritKeywordsList)
                                    keyword.KnowledgeItems.AddNextItemAtIndex = -1;
                            }

                            break;
                        default:
                            // Any other inherit type simply appends the item.
                            if (_workingKnowledgeItem.Reference == null) Project.Thoughts.Add(_originalKnowledgeItem);
                            else _originalKnowledgeItem.Reference.Quotations.Add(_originalKnowledgeItem);

                            break;
                    }

                    // In cloud projects the preview is switched to the newly added original.
                    if (Project.ProjectType == ProjectType.DesktopCloud)
                        previewControl.ShowKnowledgeItemFilePreview(_originalKnowledgeItem);

                    // A comment on a quotation gets a "CommentOnQuotation" link to its source.
                    // Otherwise, an item made from an annotation gets the annotation added to its
                    // location and a "PdfKnowledgeItem" link, which Reset later checks to show the
                    // chain button.
                    if (_inheritType == KnowledgeItemFormInheritType.CommentOnQuotation && _inheritFromKnowledgeItem != null)
                    {
                        Project.EntityLinks.Add(_originalKnowledgeItem, _inheritFromKnowledgeItem, "CommentOnQuotation");
                    }
                    else if (_annotation != null)
                    {
                        _annotation.Location.Annotations.Add(_annotation);
                        var link = new EntityLink(Project)
                        {
                            Source = _originalKnowledgeItem,
                            Target = _annotation,
                            Indication = "PdfKnowledgeItem"
                        };
                        Project.EntityLinks.Add(link);
                    }

                }
                else
                {
                    // An existing item has the edits copied into it in place, so the same original
                    // object stays in the project.
                    _originalKnowledgeItem.ReplaceContentByEditItem(_workingKnowledgeItem, out var hasMetadataAndShortTitleWillBeUpdated);
                }

                // Clearing _dirty makes the next Save of an unchanged existing item return true at
                // once.
                _dirty = false;
                return true;
            }
            finally
            {
                Cursor = Cursors.Default;
                _eventsSuspended = false;
            }
        }
        /// <summary>
        /// Stores the preview zoom for this item in the settings, keeping at most one entry per
        /// item ID.
        /// </summary>
        void SavePreviewSettings()
        {
            var zoom = previewControl.GetSettingsZoom();
            // Any older entry for this item is removed first, so each call replaces rather than
            // duplicates it. When the zoom is -2 nothing is added back, and the item is left
            // without an entry.
            Program.Settings.Preview.KnowledgeItemPreviewEntries.RemoveAll(entry => entry.KnowledgeItemID == _originalKnowledgeItem.Id);

            if (zoom == -1)
            {
                // Both adding branches trim the list with RemoveFromCount(49) first and then store
                // the zoom as returned, so -1 is stored just like any other value.
                Program.Settings.Preview.KnowledgeItemPreviewEntries.RemoveFromCount(49);
                Program.Settings.Preview.KnowledgeItemPreviewEntries.Add(new KnowledgeItemPreviewEntry()
                {
                    KnowledgeItemID = _originalKnowledgeItem.Id,
                    Zoom = -1
                });
            }
            else if (zoom != -2)
            {
                Program.Settings.Preview.KnowledgeItemPreviewEntries.RemoveFromCount(49);
                Program.Settings.Preview.KnowledgeItemPreviewEntries.Add(new KnowledgeItemPreviewEntry()
                {
                    KnowledgeItemID = _originalKnowledgeItem.Id,
                    Zoom = zoom
                });
            }
        }
        /// <summary>
        /// The address label turns bold only when an address is present; null and empty both count
        /// as none.
        /// </summary>
        void SetAddressEditor(string address)
        {
            addressEditor.Text = address;

            if (!string.IsNullOrEmpty(address))
            {
                addressLabel.Style = LabelStyle.Bold;
            }
            else
            {
                addressLabel.Style = LabelStyle.Normal;
            }
        }
        /// <summary>
        /// The apply form works on the original, so a new item is first saved with required fields
        /// allowed empty and no warnings; if that save fails, the form is not opened. For an
        /// existing item only the groups are copied to the original, without a full Save.
        /// </summary>
        void ShowApplyGroupsForm()
        {
            // Validate commits text typed into the focused editor; otherwise focus is moved to the
            // editor first.
            if (groupsEditor.Focused) groupsEditor.Validate();
            else groupsEditor.Focus();

            if (_isNew)
            {
                if (!Save(allowRequiredFieldsEmpty: true, showWarnings: false)) return;
            }
            else
            {
                _originalKnowledgeItem.Groups.ReplaceBy(_workingKnowledgeItem.Groups);
            }

            ProjectShell.ShowApplyGroupsForm(_originalKnowledgeItem);
        }
        /// <summary>
        /// Same flow as ShowApplyGroupsForm, but for keywords.
        /// </summary>
        void ShowApplyKeywordsForm()
        {
            if (keywordsEditor.Focused) keywordsEditor.Validate();
            else keywordsEditor.Focus();

            if (_isNew)
            {
                if (!Save(allowRequiredFieldsEmpty: true, showWarnings: false)) return;
            }
            else
            {
                _originalKnowledgeItem.Keywords.ReplaceBy(_workingKnowledgeItem.Keywords);
            }

            ProjectShell.ShowApplyKeywordsForm(_originalKnowledgeItem);
        }
        /// <summary>
        /// Same flow for categories, except that the categories editor is only focused, not
        /// validated.
        /// </summary>
        void ShowAssignCategoriesForm()
        {
            categoriesEditor.Focus();

            if (_isNew)
            {
                if (!Save(allowRequiredFieldsEmpty: true, showWarnings: false)) return;
            }
            else
            {
                _originalKnowledgeItem.Categories.ReplaceBy(_workingKnowledgeItem.Categories);
            }

            ProjectShell.ShowAssignCategoriesForm(_originalKnowledgeItem);
        }
        /// <summary>
        /// Numbering types belong to page ranges, so a thought, which has no reference, returns at
        /// once.
        /// </summary>
        void ShowNumberingTypeDialog()
        {
            if (_workingKnowledgeItem.Reference == null)
                return;

            if (pageRangeEditor.Focused) pageRangeEditor.Validate();
            else pageRangeEditor.Focus();

            ProjectShell.ShowNumberingTypeDialog(this, _workingKnowledgeItem);
        }
        #endregion Methods
        #region Event Handlers
        /// <summary>
        /// Refreshes button and editor states. Each part is wrapped so that a failure is reported
        /// through TrackException and base.UpdateGui still runs.
        /// </summary>
        protected override void UpdateGui()
        {
            try
            {
                okButton.Enabled = !RequiredFieldsEmpty;
                // Created/modified info is offered only for items already bound to the project.
                createdModifedInfoMenuButton.Enabled = OriginalKnowledgeItem.IsBound;

                // The address can be typed only for new items.
                addressEditor.ReadOnly = !_isNew;

                try
                {
                    // With no AcceptButton, Enter stays in the categories and image description
                    // editors instead of pressing OK.
                    if (ActiveControl == categoriesEditor || ActiveControl == imageDescriptionEditor)
                    {
                        AcceptButton = null;
                    }
                    else
                    {
                        AcceptButton = okButton;
                    }
                }
                catch (Exception e)
                {
                    e.TrackException();
                }
            }
            catch (Exception e)
            {
                e.TrackException();
            }

            base.UpdateGui();
        }
        #endregion Event Handlers
    }
}
