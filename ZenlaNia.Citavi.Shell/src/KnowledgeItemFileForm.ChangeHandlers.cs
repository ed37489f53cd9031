/*
 * Keeps a knowledge item editor form in step with its project and with its working copy. Handlers
 * for project reference and knowledge item collection changes close the form, with `_dirty`
 * cleared, once the edited item or its reference leaves the project. While the reference stays,
 * they refresh the reference label and form text. Validating handlers copy editor text into
 * `_workingKnowledgeItem`, and `workingKnowledgeItem_PropertyChanged` writes working-copy changes
 * back into the editors, comparing text first. Both directions share `_dirty`, `_isNew` and the
 * original/working item pair, and the remaining members expose the toolbars and both items through
 * `ICitaviEntityDataForm`.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Microsoft.WindowsAPICodePack.Dialogs;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Citavi.Shell.Properties;
using ZenlaNia.Citavi.Shell.Dialogs;
using ZenlaNia.Collections;
using ZenlaNia.Controls;
using ZenlaNia.Pdf;
using ZenlaNia.Resources;
using ZenlaNia.Citavi.Shell.Controls;
using ZenlaNia.Citavi.Shell.Controls.Editors;
using Infragistics.Win.UltraWinToolbars;

namespace ZenlaNia.Citavi.Shell
{
    public partial class KnowledgeItemFileForm : ProjectShellForm, ICitaviEntityDataForm
    {
        #region Constructors

        #endregion

        #region Events

        #region ProjectReferences

        #endregion

        #region ProjectThoughts

        private void ProjectReferences_CollectionChanged(object sender, CollectionChangedEventArgs<Reference> e)
        {
            try
            {
                // Until an original item is set there is nothing to watch, and every branch below
                // reads its Reference.
                if (_originalKnowledgeItem == null)
                    return;

                switch (e.ChangeType)
                {
                    case CollectionChangeType.Cleared:
                        // On Cleared the form survives only if the reference is still in the
                        // project and still lists this item among its quotations.
                        if (!Project.References.Contains(_originalKnowledgeItem.Reference) ||
                            !_originalKnowledgeItem.Reference.Quotations.Contains(_originalKnowledgeItem))
                        {
                            // `_dirty` is cleared before Close so the form closes with its edits
                            // no longer counted as pending.
                            _dirty = false;
                            Close();
                        }
                        else
                        {
                            // The reference is still present, so only its label text is rebuilt.
                            referenceLabel.Text = _originalKnowledgeItem.Reference.ToString();
                        }
                        break;
                    case CollectionChangeType.PropertyChanged:
                        // A Reference Property changed.
                        // Most important is the ShortTitle Property.

                        if (!e.HasRecords)
                            return;

                        // Only the first record for this item's reference is looked at; records
                        // for other references in the same batch are ignored.
                        var record = e.Records.FirstOrDefault(rec => rec.Item == _originalKnowledgeItem.Reference);
                        // No matching record, or one without a trigger, gives no changed property
                        // to act on.
                        if (record?.Trigger == null)
                            return;

                        if (record.Trigger.Property == ReferencePropertyDescriptor.ShortTitle)
                        {
                            referenceLabel.Text = _originalKnowledgeItem.Reference.ToString();
                            // The form text is rebuilt after the label because the short title
                            // changed.
                            LocalizeFormText();
                        }
                        else if (record.Trigger.Property == ReferencePropertyDescriptor.Quotations)
                        {
                            // A new item may not be in the reference's quotations yet, so only
                            // existing items close when they drop out of that list.
                            if (!_isNew && !_originalKnowledgeItem.Reference.Quotations.Contains(_originalKnowledgeItem))
                            {
                                _dirty = false;
                                Close();
                            }
                        }

                        break;
                    case CollectionChangeType.Removed:
                        if (!e.HasRecords)
                            return;

                        // The form closes if any removed record is this item's reference.
                        if (e.Records.Any(rec => rec.Item == _originalKnowledgeItem.Reference))
                        {
                            _dirty = false;
                            Close();
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                // Failures are reported to telemetry and swallowed, so the collection raising the
                // event never sees them.
                Telemetry.TrackException(ex);
            }
        }
        /// <summary>
        /// Only removals matter here: the form closes when the edited item itself is among the
        /// removed knowledge items.
        /// </summary>
        private void ProjectThoughts_CollectionChanged(object sender, CollectionChangedEventArgs<KnowledgeItem> e)
        {
            try
            {
                switch (e.ChangeType)
                {
                    case CollectionChangeType.Removed:
                        if (!e.HasRecords)
                            return;

                        if (e.Records.Any(rec => rec.Item == _originalKnowledgeItem))
                        {
                            _dirty = false;
                            Close();
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                Telemetry.TrackException(ex);
            }
        }
        #endregion

        #region   Disposed
        #endregion

        /// <summary>
        /// Sends the main window to the reference editor showing this item's reference.
        /// </summary>
        private void referenceLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (_originalKnowledgeItem.Reference == null)
                return;

            // The finally block restores the cursor even if switching or activating the main form
            // throws.
            try
            {
                Cursor = Cursors.WaitCursor;
                ProjectShell.PrimaryMainForm.ActiveReference = _originalKnowledgeItem.Reference;
                ProjectShell.PrimaryMainForm.ActiveWorkspace = MainFormWorkspace.ReferenceEditor;
                Program.ActivateForm(ProjectShell.PrimaryMainForm);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// The address is copied only for new items; for existing items this handler leaves the
        /// working copy unchanged.
        /// </summary>
        private void addressEditor_Validated(object sender, EventArgs e)
        {
            if (!_isNew)
                return;
            _workingKnowledgeItem.Address = addressEditor.Text;
        }
        /// <summary>
        /// Only a real, ordinal change marks the core statement as manually set, so tabbing through
        /// unchanged text keeps the current update type.
        /// </summary>
        private void coreStatementEditor_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (!coreStatementEditor.Text.Equals(_workingKnowledgeItem.CoreStatement, StringComparison.Ordinal))
            {
                _workingKnowledgeItem.CoreStatementUpdateType = UpdateType.Manual;
                _workingKnowledgeItem.CoreStatement = coreStatementEditor.Text;
            }
        }
        /// <summary>
        /// The ordinal check keeps an unchanged editor from writing the same description back.
        /// </summary>
        private void imageDescriptionEditor_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (!imageDescriptionEditor.Text.Equals(_workingKnowledgeItem.ImageDescription, StringComparison.Ordinal))
                _workingKnowledgeItem.ImageDescription = imageDescriptionEditor.Text;
        }
        
        /// <summary>
        /// Trailing spaces and semicolons are trimmed first, so "A; B; " becomes "A; B" and can
        /// match the current groups text exactly.
        /// </summary>
        private void groupsEditor_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Remove empty spaces
            groupsEditor.Text = groupsEditor.Text.TrimEnd(' ', ';');

            // Check text
            if (groupsEditor.Text.Equals(_workingKnowledgeItem.Groups.ToString(), StringComparison.Ordinal))
                return;

            // Trimmed empty text clears every group and returns before the editor refresh.
            if (string.IsNullOrEmpty(groupsEditor.Text))
            {
                _workingKnowledgeItem.Groups.Clear();
                return;
            }

            // Groups are parsed against the item's project. The list is replaced only when the
            // parsed text differs, and the editor is refreshed in either case.
            var groups = GroupTextParser.Parse(groupsEditor.Text, _workingKnowledgeItem.Project);

            if (!groups.ToString().Equals(_workingKnowledgeItem.Groups.ToString(), StringComparison.Ordinal))
            {
                _workingKnowledgeItem.Groups.ReplaceBy(groups);
                // Unbound groups get the knowledge organizer display type. The loop walks a copy
                // of the list.
                foreach (var group in _workingKnowledgeItem.Groups.ToList().Where(g => !g.IsBound))
                {
                    group.DisplayType = GroupDisplayType.KnowledgeOrganizer;
                }
            }

            RefreshGroupsEditor();
        }
        /// <summary>
        /// Works like the groups handler: trim, compare, clear on empty, parse, replace only on a
        /// real difference, then refresh the editor.
        /// </summary>
        private void keywordsEditor_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Remove empty spaces
            keywordsEditor.Text = keywordsEditor.Text.TrimEnd(' ', ';');

            // Check text
            if (keywordsEditor.Text.Equals(_workingKnowledgeItem.Keywords.ToString(), StringComparison.Ordinal))
                return;

            if (string.IsNullOrEmpty(keywordsEditor.Text))
            {
                _workingKnowledgeItem.Keywords.Clear();
                return;
            }

            var keywords = KeywordTextParser.Parse(keywordsEditor.Text, _workingKnowledgeItem.Project);

            if (!keywords.ToString().Equals(_workingKnowledgeItem.Keywords.ToString(), StringComparison.Ordinal))
            {
                _workingKnowledgeItem.Keywords.ReplaceBy(keywords);
            }

            RefreshKeywordsEditor();
        }
        /// <summary>
        /// Page ranges apply only to items with a reference. The new range comes from the current
        /// range updated with the editor text.
        /// </summary>
        private void pageRangeEditor_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (_workingKnowledgeItem.Reference == null)
                return;

            _workingKnowledgeItem.PageRange = _workingKnowledgeItem.PageRange.Update(pageRangeEditor.Text);
        }

        /// <summary>
        /// Pushes changes of the working copy into the editors and marks the form dirty for any
        /// change coming from a knowledge item.
        /// </summary>
        private void workingKnowledgeItem_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (sender is KnowledgeItem reference == false)
                return;

            // When the args are not `CitaviPropertyChangedEventArgs`, both `ce` and `descriptor`
            // are null, so only `_dirty` is set and none of the descriptor branches match.
            var ce = e as CitaviPropertyChangedEventArgs;
            var descriptor = ce?.PropertyDescriptor as KnowledgeItemPropertyDescriptor;

            _dirty = true;

            // A reset refreshes every editor at once. For existing items in DesktopCloud projects
            // the core statement shows the original item's value and the address editor is left
            // alone.
            if (ce?.IsReset == true)
            {
                if (_workingKnowledgeItem.Reference != null)
                {
                    referenceLabel.Text = _workingKnowledgeItem.Reference.ToString();
                    pageRangeEditor.Text = _workingKnowledgeItem.PageRange.ToString();
                    RefreshPageRangeLabel();
                }

                LocalizeFormText();

                if (!_isNew && Project.ProjectType == ProjectType.DesktopCloud)
                {
                    coreStatementEditor.Text = _originalKnowledgeItem.CoreStatement;
                }
                else if (!coreStatementEditor.Text.Equals(_workingKnowledgeItem.CoreStatement))
                {
                    coreStatementEditor.Text = _workingKnowledgeItem.CoreStatement;
                }
                // The preview is built from the original item, not the working copy.
                previewControl.ShowKnowledgeItemFilePreview(_originalKnowledgeItem);
                imageDescriptionEditor.Text = _workingKnowledgeItem.ImageDescription;
                if (_isNew || !(Project.ProjectType == ProjectType.DesktopCloud))
                {
                    // When `Resolve(true)` returns null, the null-conditional gives the editor
                    // null text.
                    addressEditor.Text = _workingKnowledgeItem.Address.Resolve(true)?.ToString();
                }
                categoriesEditor.Text = _workingKnowledgeItem.Categories.ToString();
                groupsEditor.Text = _workingKnowledgeItem.Groups.ToString();
                keywordsEditor.Text = _workingKnowledgeItem.Keywords.ToString();

            }
            else if (descriptor == KnowledgeItemPropertyDescriptor.CoreStatement)
            {
                LocalizeFormText();
                if (!_isNew && Project.ProjectType == ProjectType.DesktopCloud)
                {
                    coreStatementEditor.Text = _originalKnowledgeItem.CoreStatement;
                }
                else if (!coreStatementEditor.Text.Equals(_workingKnowledgeItem.CoreStatement))
                {
                    coreStatementEditor.Text = _workingKnowledgeItem.CoreStatement;
                }
            }
            else if (descriptor == KnowledgeItemPropertyDescriptor.ImageDescription)
            {
                if (!string.Equals(_workingKnowledgeItem.ImageDescription, imageDescriptionEditor.Text, StringComparison.Ordinal))
                    imageDescriptionEditor.Text = _workingKnowledgeItem.ImageDescription;
            }

            // This check and the chain below are separate from the first chain, so a page range,
            // address or tag change is handled whatever the first chain matched.
            if (_workingKnowledgeItem.Reference != null)
            {
                if (descriptor == KnowledgeItemPropertyDescriptor.PageRange)
                {
                    pageRangeEditor.Text = _workingKnowledgeItem.PageRange.ToString();
                    RefreshPageRangeLabel();
                }
            }

            if (descriptor == KnowledgeItemPropertyDescriptor.Address)
            {
                previewControl.ShowKnowledgeItemFilePreview(_originalKnowledgeItem);
                if (_isNew || !(Project.ProjectType == ProjectType.DesktopCloud))
                {
                    addressEditor.Text = _workingKnowledgeItem.Address.Resolve(true)?.ToString();
                }
            }
            else if (descriptor == KnowledgeItemPropertyDescriptor.Categories)
            {
                var text = _workingKnowledgeItem.Categories.ToString();
                // Each list editor is written only when its text differs from the working copy's
                // text, so text already in sync is left untouched.
                if (!text.Equals(categoriesEditor.Text, StringComparison.Ordinal))
                    categoriesEditor.Text = text;
            }
            else if (descriptor == KnowledgeItemPropertyDescriptor.Groups)
            {
                var text = _workingKnowledgeItem.Groups.ToString();
                if (!text.Equals(groupsEditor.Text, StringComparison.Ordinal))
                    groupsEditor.Text = text;
            }
            else if (descriptor == KnowledgeItemPropertyDescriptor.Keywords)
            {
                var text = _workingKnowledgeItem.Keywords.ToString();
                if (!text.Equals(keywordsEditor.Text, StringComparison.Ordinal))
                    keywordsEditor.Text = text;
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Identifies this form to add-on hosting.
        /// </summary>
        protected override AddOnHostingForm AddOnHostingForm => AddOnHostingForm.KnowledgeItemFileForm;

        #endregion

        #region Public Methods

        /// <summary>
        /// Wraps the "Menu" or "Standard" toolbar in a new command bar object on each call, and
        /// returns null for any other id.
        /// </summary>
        public KnowledgeItemFileFormCommandbar GetCommandbar(KnowledgeItemFileFormCommandbarId id)
        {
            switch (id)
            {
                case KnowledgeItemFileFormCommandbarId.Menu:
                    return new KnowledgeItemFileFormCommandbar(toolbarsManager.Toolbars["Menu"]);

                case KnowledgeItemFileFormCommandbarId.Toolbar:
                    return new KnowledgeItemFileFormCommandbar(toolbarsManager.Toolbars["Standard"]);
            }

            return null;
        }

        #endregion

        #region ICitaviEntityDataForm Members
        [EditorBrowsable(EditorBrowsableState.Never)]
        public ToolbarsManager MainToolbarsManager => toolbarsManager;

        /// <summary>
        /// Callers get the unchanged original through OriginalEntity and the edited copy through
        /// WorkingEntity.
        /// </summary>
        ICitaviEntity ICitaviEntityDataForm.OriginalEntity => _originalKnowledgeItem;

        ICitaviEntity ICitaviEntityDataForm.WorkingEntity => _workingKnowledgeItem;

        /// <summary>
        /// No single property is reported as the current one.
        /// </summary>
        ICitaviPropertyDescriptor ICitaviEntityDataForm.Property => null;

        #endregion
    }
}
