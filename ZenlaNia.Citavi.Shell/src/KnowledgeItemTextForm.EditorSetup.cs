/*
 * Turns the knowledge item form from an in-place editor, hosted inside another control, into a
 * standalone resizable window, and handles the reverse path of closing and resetting the in-place
 * editor. BuildWindowEditor keeps the current RTF, swaps in a freshly built word processor, lays
 * out every field relative to contentPanel and fades the window in. CloseInplaceEditor and Dispose
 * share one teardown sequence: drop the message filter, detach the categories entity and stop
 * every project observation. While the form is hosted in place, a mouse-down anywhere outside it
 * saves and closes it. Localize and LocalizeFormText set captions, tooltips, quotation type
 * choices and the window title from the working item and the permission level.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Controls;
using ZenlaNia.Controls.WordProcessor;
using ZenlaNia.Drawing;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Shell;

public partial class KnowledgeItemTextForm : ProjectShellForm, ICitaviEntityDataForm, IMessageFilter
{
    #region Methods

    /// <summary>
    /// Starts at opacity 0, rebuilds the form as a window, and ends with Fade(2), so the user only
    /// sees the finished layout. The RTF is read from the old word processor before it is removed,
    /// so the text carries over to the new instance.
    /// </summary>
    private void BuildWindowEditor()
    {
        // The click-outside detection in EvaluateMessageFilterMouseDown belongs to the in-place
        // mode only, so the filter is removed before the form becomes a window.
        RemoveMessageFilter();

        Opacity = 0;

        FormBorderStyle = FormBorderStyle.Sizable;

        // Minimum size is DPI-scaled so the stacked fields laid out below keep room at any
        // scaling.
        MinimumSize = new Size(Control2.ScaleX(540), Control2.ScaleY(450));

        SetStartLocationAndSize(true);

        paddingPanel.Padding = new Padding(20);

        contentPanel.BackColor = Color.Empty;
        toolbarsManager.Visible = true;

        helpBox.Visible = true;

        // Removing Controls

        referenceLabel.Visible = _originalKnowledgeItem.Reference != null;
        referenceEditor.Visible = false;

        // Must be read before the old control is unhooked and removed; it is handed to SetRtf on
        // the replacement further down.
        var rtf = wordProcessor.Editor.Rtf;

        helpBox.SetCitaviHelpProvider_HelpContext(wordProcessor, HelpContext.KnowledgeItems);
        toolbarsManager.SetContextMenuUltra(wordProcessor, null);

        // Handlers come off the discarded instance so it can no longer raise edits or toolbar
        // updates into this form.
        wordProcessor.Editor.Modified -= wordProcessor_Modified;
        wordProcessor.Editor.UpdateToolbar -= wordProcessor_UpdateToolbar;
        wordProcessor.Enter -= wordProcessor_Enter;
        wordProcessor.MouseUp -= wordProcessor_MouseUp;

        contentPanel.Controls.Remove(wordProcessor);
        ShowInTaskbar = true;

        // Adding Controls

        wordProcessor = new WordProcessorControlEx();

        ((ISupportInitialize)wordProcessor.Editor).BeginInit();

        // These property values match InitializeEditor. Location and Size here are only
        // provisional and are replaced once the surrounding fields have been placed.
        wordProcessor.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        wordProcessor.Editor.BorderMargin = true;
        helpBox.SetCitaviHelpProvider_HelpContext(wordProcessor, HelpContext.KnowledgeItemsEditing);
        wordProcessor.Editor.DoClassCleanup = false;
        wordProcessor.Editor.FittedView = true;
        wordProcessor.Editor.HorzScrollBar = false;
        wordProcessor.Editor.InServer = false;
        wordProcessor.Editor.InWebPage = false;
        wordProcessor.Editor.IsAutoSpellCheckEnabled = false;
        wordProcessor.Location = new Point(130, 90);
        wordProcessor.Name = "wordProcessor";
        wordProcessor.Editor.PageMode = false;
        wordProcessor.Editor.PrintViewMode = false;
        wordProcessor.Editor.ReadOnlyMode = false;
        wordProcessor.Editor.RTFOutput = true;
        wordProcessor.Editor.ShowRuler = false;
        wordProcessor.Editor.ShowStatusBar = false;
        wordProcessor.Editor.ShowToolBar = false;
        wordProcessor.Editor.ShowVertRuler = false;
        wordProcessor.Size = new Size(514, 180);
        wordProcessor.TabIndex = 6;
        wordProcessor.Editor.UseWindow = true;
        wordProcessor.Editor.VertScrollBar = true;
        wordProcessor.Editor.WordWrap = true;
        ((ISupportInitialize)wordProcessor.Editor).EndInit();
        // The control is added to contentPanel before InitializeWordProcessor, which queries the
        // editor's menu state.
        contentPanel.Controls.Add(wordProcessor);

        InitializeWordProcessor();

        // Events

        wordProcessor.Editor.Modified += wordProcessor_Modified;
        wordProcessor.Editor.UpdateToolbar += wordProcessor_UpdateToolbar;
        wordProcessor.Editor.Enter += wordProcessor_Enter;
        wordProcessor.Editor.MouseUp += wordProcessor_MouseUp;

        // Restores the captured text, using the working item's text complexity and source format
        // and the resolved project permission.
        wordProcessor.SetRtf(rtf, _workingKnowledgeItem.TextComplexity, _workingKnowledgeItem.TextSourceTextFormat, Project.DesktopProjectConfiguration.Permissions.PermissionResolved);
        WordProcessorUtility.ResetDefaultFont(wordProcessor.Editor);

        // Without a reference, the core statement sits at the top as a multiline field. With a
        // reference, the quotation type row comes first at ScaleY(30) and the core statement goes
        // directly under it. In both cases the fields start at ScaleX(130), which leaves the left
        // column for the labels.
        if (_originalKnowledgeItem.Reference == null)
        {
            coreStatementEditor.Multiline = true;
            coreStatementEditor.Location = new Point(Control2.ScaleX(130), 0);
            // The width runs from the label column to the right edge of contentPanel, so every
            // field derived from coreStatementEditor.Width ends up the same width.
            coreStatementEditor.Size = new Size(contentPanel.Width - coreStatementEditor.Left, Control2.ScaleY(41));
        }
        else
        {
            quotationTypeEditor.Visible = true;

            quotationTypeEditor.Location = new Point(Control2.ScaleX(130), Control2.ScaleY(30));
            quotationTypeEditor.Size = new Size(contentPanel.Width - quotationTypeEditor.Left, Control2.ScaleY(21));
            quotationTypeEditor.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

            quotationTypeLabel.Visible = true;
            quotationTypeLabel.Top = quotationTypeEditor.Top + Control2.ScaleY(3);

            // Bottom - 1 overlaps the two borders by one pixel. The same one-pixel overlap is used
            // for each stacked field below and for the word processor height.
            coreStatementEditor.Location = new Point(quotationTypeEditor.Left, quotationTypeEditor.Bottom - 1);
            coreStatementEditor.Size = new Size(quotationTypeEditor.Width, Control2.ScaleY(41));
        }

        coreStatementEditor.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        coreStatementEditor.ForeColor = Color.Black;
        coreStatementEditor.DefaultText = string.Empty;

        coreStatementLabel.Visible = true;
        coreStatementLabel.Top = coreStatementEditor.Top + Control2.ScaleY(3);

        quotationTypeButton.Visible = false;

        cancelledButton.Visible = true;

        // Cancel is pinned to the bottom-right corner, and OK sits to its left with a scaled
        // 6-pixel gap.
        cancelledButton.Location = new Point(contentPanel.Width - cancelledButton.Width, contentPanel.Height - cancelledButton.Height);

        okButton.Visible = true;

        okButton.Location = new Point(cancelledButton.Left - okButton.Width - Control2.ScaleX(6), cancelledButton.Top);

        groupsEditor.Width = coreStatementEditor.Width;
        // The bottom block is built upward from the buttons. For example, with okButton.Top = 400,
        // a height of 21 and ScaleY(20) = 20, groups starts at 359, categories at 359 - 21 + 1 =
        // 339, and keywords at 319.
        groupsEditor.Location = new Point(coreStatementEditor.Left, okButton.Top - groupsEditor.Height - Control2.ScaleY(20));
        groupsEditor.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        groupsEditor.DefaultText = string.Empty;

        groupsButton.Visible = false;

        groupsLabel.Visible = true;
        groupsLabel.Top = groupsEditor.Top + Control2.ScaleY(3);

        categoriesEditor.Width = coreStatementEditor.Width;
        categoriesEditor.Location = new Point(coreStatementEditor.Left, groupsEditor.Top - categoriesEditor.Height + 1);
        categoriesEditor.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        categoriesEditor.DefaultText = string.Empty;

        categoriesButton.Visible = false;

        categoriesLabel.Visible = true;
        categoriesLabel.Top = categoriesEditor.Top + Control2.ScaleY(3);

        keywordsEditor.Width = coreStatementEditor.Width;
        keywordsEditor.Location = new Point(coreStatementEditor.Left, categoriesEditor.Top - keywordsEditor.Height + 1);
        keywordsEditor.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        keywordsEditor.DefaultText = string.Empty;

        keywordsButton.Visible = false;

        keywordsLabel.Visible = true;
        keywordsLabel.Top = keywordsEditor.Top + Control2.ScaleY(3);

        // Page range is only placed and shown for items with a reference. This matches the choice
        // of lower bound for the word processor below.
        if (_originalKnowledgeItem.Reference != null)
        {
            pageRangeEditor.Size = new Size(coreStatementEditor.Width, Control2.ScaleY(21));
            pageRangeEditor.Location = new Point(coreStatementEditor.Left, keywordsEditor.Top - pageRangeEditor.Height + 1);
            pageRangeEditor.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            pageRangeEditor.DefaultText = string.Empty;

            pageRangeLabel.Visible = true;
            pageRangeLabel.Top = pageRangeEditor.Top + Control2.ScaleY(3);
        }

        wordProcessor.Location = new Point(coreStatementEditor.Left, coreStatementEditor.Bottom - 1);

        // The text area fills the gap between the core statement and the top of the bottom block.
        // For example, a top of 100 and a keywords top of 319 give a height of 220.
        var wordProcessorBottom = _originalKnowledgeItem.Reference == null ? keywordsEditor.Top : pageRangeEditor.Top;
        wordProcessor.Size = new Size(coreStatementEditor.Width, (wordProcessorBottom - wordProcessor.Top) + 1);
        // This is the only field anchored on all four sides, so it takes up all the extra space
        // when the window is resized. The fields above stay pinned to the top and the fields below
        // to the bottom.
        wordProcessor.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;

        textLabel.Visible = true;
        textLabel.Top = wordProcessor.Top + Control2.ScaleY(3);

        // The core statement is validated before it takes focus, so its current input is committed
        // first.
        coreStatementEditor.Validate();
        coreStatementEditor.Focus();

        chainButton.Location = new Point(contentPanel.Width - chainButton.Width, 0);
        chainButton.Image = Control2.ScaleBitmap(Properties.Resources.Chain);
        chainButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;

        openInWindowButton.Visible = false;
        okButton2.Visible = false;
        createdModifedInfoMenuButton.Image = Control2.ScaleBitmap(Properties.Resources.CreatedModifiedInfo);

        // Tab order follows the visual order from top to bottom, each label before its editor. The
        // exception is page range, which comes after the text area even though it is drawn below
        // it in the bottom block.
        referenceLabel.TabIndex = 0;

        chainButton.TabIndex = 1;

        quotationTypeLabel.TabIndex = 2;
        quotationTypeEditor.TabIndex = 3;

        coreStatementLabel.TabIndex = 4;
        coreStatementEditor.TabIndex = 5;

        textLabel.TabIndex = 6;
        wordProcessor.TabIndex = 7;

        pageRangeLabel.TabIndex = 8;
        pageRangeEditor.TabIndex = 9;

        keywordsLabel.TabIndex = 10;
        keywordsEditor.TabIndex = 11;

        categoriesLabel.TabIndex = 12;
        categoriesEditor.TabIndex = 13;

        groupsLabel.TabIndex = 14;
        groupsEditor.TabIndex = 15;

        okButton.TabIndex = 16;
        cancelledButton.TabIndex = 17;

        // Clears the shell's reusable in-place editor slot if it points here, because this
        // instance is now a standalone window. CloseInplaceEditor is what puts it back into that
        // slot.
        if (ProjectShell.KnowledgeItemInplaceEditor == this)
            ProjectShell.KnowledgeItemInplaceEditor = null;

        ProjectShell.ObserveForm(this, true);

        Fade(2);
    }
    protected override void ChangeColorScheme(ColorScheme colorScheme)
    {
        // While hosted in place, the content panel takes the dark color before the base class
        // applies the scheme.
        if (InplaceEditorParent != null) contentPanel.BackColor = ColorScheme.Dark;

        base.ChangeColorScheme(colorScheme);

        // The SpecialCharacters toolbar is looked up by key and given the scheme's light color
        // with no gradient.
        toolbarsManager.Toolbars["SpecialCharacters"].Settings.Appearance.BackColor = colorScheme.Light;
        toolbarsManager.Toolbars["SpecialCharacters"].Settings.Appearance.BackGradientStyle = Infragistics.Win.GradientStyle.None;
    }
    /// <summary>
    /// Does nothing while the in-place editor is loading. If the user has write permission and
    /// there are changes, the latest RTF is saved first. A failed save restarts the autosave timer
    /// and leaves the editor open with its state untouched. On success, or when there is nothing to
    /// save, all state is cleared and the form registers itself as the shell's reusable in-place
    /// editor.
    /// </summary>
    private void CloseInplaceEditor()
    {
        if (_inPlaceEditorLoading) return;

        autoSaveTimer.Stop();

        focusTimer.Stop();

        Validate();

        // A read-only project, or one with no changes, skips saving entirely and goes straight to
        // teardown.
        if (Project.DesktopProjectConfiguration.Permissions.PermissionResolved is ProjectPermissionResolved.ReadWrite && _dirty)
        {
            // The working item receives the editor's current RTF so that Save stores the latest
            // text.
            if (_workingKnowledgeItem is not null)
                _workingKnowledgeItem.TextRtf = wordProcessor.Editor.Rtf;

            if (!Save(showWarnings: true))
            {
                autoSaveTimer.Start();
                return;
            }
        }

        CancelFading(0);

        RemoveMessageFilter();

        // The categories editor is detached and every project observation is stopped, in the same
        // order Dispose uses, so a parked editor no longer reacts to project changes.
        categoriesEditor.CategorizableEntity = null;

        ObserveProjectGroups(false);
        ObserveProjectKeywords(false);
        ObserveOriginalKnowledgeItem(false);
        ObserveWorkingKnowledgeItem(false);
        ObserveProjectThoughts(false);
        ObserveProjectReferences(false);

        // Every per-item field is reset so the next use of this instance starts with no leftover
        // item, inheritance source, dirty flag or warning state.
        _workingKnowledgeItem = null;
        _originalKnowledgeItem = null;
        _dirty = false;
        _eventsSuspended = false;
        _inheritCategory = null;
        _inheritFromKnowledgeItem = null;
        _inheritKeyword = null;
        _warningsShown = false;
        _containsCursor = false;

        InplaceEditorParent = null;
        // Pairs with the check in BuildWindowEditor: only a form closed this way is offered back
        // to the shell for reuse.
        ProjectShell.KnowledgeItemInplaceEditor = this;

        Program.ActivateForm(ProjectShell.PrimaryMainForm);
    }
    protected override void Dispose(bool disposing)
    {
        // Uses the same teardown as CloseInplaceEditor, but only for managed disposal, before the
        // designer components and the base class are released.
        if (disposing)
        {
            RemoveMessageFilter();
            categoriesEditor.CategorizableEntity = null;

            ObserveProjectGroups(false);
            ObserveProjectKeywords(false);
            ObserveOriginalKnowledgeItem(false);
            ObserveWorkingKnowledgeItem(false);
            ObserveProjectThoughts(false);
            ObserveProjectReferences(false);

            if (components != null) components.Dispose();
        }
        base.Dispose(disposing);
    }
    /// <summary>
    /// Runs only in in-place mode. A mouse-down inside the form's bounds, inside any of the three
    /// list editors reporting ContainsCursor, or while _containsCursor is set is ignored. Any other
    /// click validates, saves and closes the form.
    /// </summary>
    private void EvaluateMessageFilterMouseDown()
    {
        if (InplaceEditorParent is null) return;

        var cursorPosition = Cursor.Position;

        if (_containsCursor || Bounds.Contains(cursorPosition) || keywordsEditor.ContainsCursor || categoriesEditor.ContainsCursor || groupsEditor.ContainsCursor)
            return;

        if (_inPlaceEditorClosing) return;

        var oldInPlaceEditorClosing = _inPlaceEditorClosing;

        try
        {
            // The flag blocks a second close while Validate, Save or Close is still running. The
            // finally block restores it, so after a failed save a later click can try again.
            _inPlaceEditorClosing = true;

            Validate();

            if (!Save(showWarnings: true)) return;

            Close();
        }
        finally
        {
            _inPlaceEditorClosing = oldInPlaceEditorClosing;
        }
    }
    /// <summary>
    /// Returns null for a null property or any id not listed. Both Text and TextSource map to the
    /// word processor.
    /// </summary>
    public Control GetControlForProperty(KnowledgeItemPropertyDescriptor property)
    {
        if (property is null)
            return null;

        return property.PropertyId switch
        {
            KnowledgeItemPropertyId.CoreStatement => coreStatementEditor,
            KnowledgeItemPropertyId.Categories => categoriesEditor,
            KnowledgeItemPropertyId.Groups => groupsEditor,
            KnowledgeItemPropertyId.Keywords => keywordsEditor,
            KnowledgeItemPropertyId.PageRange => pageRangeEditor,
            KnowledgeItemPropertyId.Text or KnowledgeItemPropertyId.TextSource => wordProcessor,
            _ => null
        };
    }
    /// <summary>
    /// Each of the four settings is compared with the state the editor reports for a command id,
    /// and that command is issued only when the two differ. An editor that already matches the
    /// setting is left as it is.
    /// </summary>
    private void InitializeWordProcessor()
    {
        if (Program.Settings.WordProcessor.ShowGridLines != wordProcessor.Editor.TerMenuSelect2(699))
            wordProcessor.Editor.Command = 699;

        if (Program.Settings.WordProcessor.ShowHiddenText != wordProcessor.Editor.TerMenuSelect2(686))
            wordProcessor.Editor.Command = 686;

        if (Program.Settings.WordProcessor.ShowParagraphMarker != wordProcessor.Editor.TerMenuSelect2(692))
            wordProcessor.Editor.Command = 692;

        if (Program.Settings.WordProcessor.ShowRuler != wordProcessor.Editor.TerMenuSelect2(680))
            wordProcessor.Editor.Command = 680;

        WordProcessorUtility.ResetDefaultFont(wordProcessor.Editor);

        // After the display toggles, the default font is reset, every change is reported rather
        // than just the first, and the spell check status and engine are set.
        wordProcessor.Editor.NotifyFirstChangeOnly = false;

        ResetSpellCheckStatus();
        wordProcessor.Editor.SpellEngine = Program.SpellEngine;
    }
    /// <summary>
    /// Applies the same editor defaults as the window rebuild and then attaches the four handlers.
    /// Call it once per editor instance, because each += adds the handlers again.
    /// </summary>
    private void InitializeEditor()
    {
        ((ISupportInitialize)wordProcessor.Editor).BeginInit();

        wordProcessor.Editor.BorderMargin = true;
        wordProcessor.Editor.DoClassCleanup = false;
        wordProcessor.Editor.FittedView = true;
        wordProcessor.Editor.HorzScrollBar = false;
        wordProcessor.Editor.InServer = false;
        wordProcessor.Editor.InWebPage = false;
        wordProcessor.Editor.IsAutoSpellCheckEnabled = false;
        wordProcessor.Editor.PageMode = false;
        wordProcessor.Editor.PrintViewMode = false;
        wordProcessor.Editor.ReadOnlyMode = false;
        wordProcessor.Editor.RTFOutput = true;
        wordProcessor.Editor.ShowRuler = false;
        wordProcessor.Editor.ShowStatusBar = false;
        wordProcessor.Editor.ShowToolBar = false;
        wordProcessor.Editor.ShowVertRuler = false;
        wordProcessor.Editor.UseWindow = true;
        wordProcessor.Editor.VertScrollBar = true;
        wordProcessor.Editor.WordWrap = true;
        ((ISupportInitialize)wordProcessor.Editor).EndInit();

        wordProcessor.Editor.Modified += wordProcessor_Modified;
        wordProcessor.Editor.UpdateToolbar += wordProcessor_UpdateToolbar;
        wordProcessor.Editor.Enter += wordProcessor_Enter;
        wordProcessor.Editor.MouseUp += wordProcessor_MouseUp;
    }
    public override void Localize()
    {
        LocalizationSupport.LocalizeControls(this,
            quotationTypeLabel,
            textLabel,
            coreStatementLabel,
            categoriesLabel,
            groupsLabel,
            keywordsLabel,
            cancelledButton,
            okButton
            );

        // Only the read-write level counts as full permission. At any other level, the cancel
        // button is relabelled as a close button.
        var isPermissionResolvedFull = Project.DesktopProjectConfiguration.Permissions.PermissionResolved is ProjectPermissionResolved.ReadWrite;

        if (!isPermissionResolvedFull)
            cancelledButton.Text = ZenlaNia.Resources.ControlTexts.CloseButton;

        RefreshPageRangeLabel();

        if (_workingKnowledgeItem is not null && _workingKnowledgeItem.Reference is not null)
            referenceLabel.Text = _workingKnowledgeItem.Reference.ToString();

        // Placeholder texts are set only in in-place mode. In window mode, BuildWindowEditor sets
        // them to empty and they stay that way.
        if (_workingKnowledgeItem is not null && InplaceEditorParent is not null)
        {
            coreStatementEditor.DefaultText = ZenlaNia.Resources.Entities.KnowledgeItem_CoreStatement;
            groupsEditor.DefaultText = ZenlaNia.Resources.ControlTexts.GroupsEditorDefaultText;
            keywordsEditor.DefaultText = ZenlaNia.Resources.ControlTexts.KeywordsEditorDefaultText;
            categoriesEditor.DefaultText = ZenlaNia.Resources.ControlTexts.CategoriesEditorDefaultText;
            pageRangeEditor.DefaultText = ZenlaNia.Resources.Entities.KnowledgeItem_PageRange;
        }

        // With full permission, the quotation type becomes a selectable list showing the working
        // item's value. Otherwise only the original item's type name and icon are shown as text.
        if (isPermissionResolvedFull)
        {
            if (_workingKnowledgeItem is not null)
            {
                // On a new KI, remove QuotationType Working to avoid displaying "(Fallback)".
                // Keep OutOfScope and WithinScope as they are not linkable.
                if (_showQuickReference)
                    quotationTypeEditor.SetListItemsFromEnum(typeof(QuotationType), false, QuotationType.None, QuotationType.Highlight);
                else
                    quotationTypeEditor.SetListItemsFromEnum(typeof(QuotationType), false, QuotationType.None, QuotationType.Highlight, QuotationType.QuickReference);

                quotationTypeEditor.SelectedItem = _workingKnowledgeItem.QuotationType;
                quotationTypeEditor.LeftIcon = _workingKnowledgeItem.GetIcon();
            }
        }
        else
        {
            if (_originalKnowledgeItem is not null)
            {
                quotationTypeEditor.Text = ResourceHelper.GetEnumName(_originalKnowledgeItem.QuotationType);
                quotationTypeEditor.LeftIcon = _originalKnowledgeItem.GetIcon();
            }
        }

        toolTip1.SetToolTip(quotationTypeButton, ZenlaNia.Resources.Entities.KnowledgeItem_QuotationType);
        toolTip1.SetToolTip(openInWindowButton, ZenlaNia.Resources.ControlTexts.KnowledgeItemSmartRepeaterRow_OpenInWindow_ToolTipText);
        toolTip1.SetToolTip(categoriesButton, ZenlaNia.Resources.ControlTexts.CategoriesButton_ToolTipText);
        toolTip1.SetToolTip(groupsButton, ZenlaNia.Resources.ControlTexts.GroupsButton_ToolTipText);
        toolTip1.SetToolTip(keywordsButton, ZenlaNia.Resources.ControlTexts.KeywordsButton_ToolTipText);
        toolTip1.SetToolTip(okButton2, ZenlaNia.Resources.ControlTexts.KnowledgeItemTextForm_OkButton2_ToolTipText);

        // The chain tooltip is skipped on the first localization. A PDF annotation link exists
        // when any entity link has the original item as its source and an Indication exactly equal
        // to "PdfKnowledgeItem".
        if (!_isFirstLocalization)
        {
            var hasPdfAnnotationLink = Project.EntityLinks
               .Where(item => item.Source == _originalKnowledgeItem && item.Indication.Equals("PdfKnowledgeItem", StringComparison.Ordinal))
               .Any();

            // When hosted in the reference editor workspace, a user with write permission gets
            // either the linked or the broken-link tooltip. A read-only user gets the linked
            // tooltip only when a link exists.
            if (InplaceEditorParent is Control parent && ((MainForm)parent.TopLevelControl).ActiveWorkspace is MainFormWorkspace.ReferenceEditor)
            {
                if (isPermissionResolvedFull)
                {
                    toolTip1.SetToolTip(chainButton, hasPdfAnnotationLink ? ZenlaNia.Resources.ControlTexts.KnowledgeItemSmartRepeaterRow_ChainButton_ToolTipText : ZenlaNia.Resources.ControlTexts.KnowledgeItemSmartRepeaterRow_ChainButtonBroken_ToolTipText);
                }
                else if (hasPdfAnnotationLink)
                {
                    toolTip1.SetToolTip(chainButton, ZenlaNia.Resources.ControlTexts.KnowledgeItemSmartRepeaterRow_ChainButton_ToolTipText);
                }
            }
            else
            {
                if (hasPdfAnnotationLink)
                {
                    toolTip1.SetToolTip(chainButton, ZenlaNia.Resources.ControlTexts.KnowledgeItemSmartRepeaterRow_ChainButton_ToolTipText);
                }
            }
        }

        // Cleared after the first pass, so every later call evaluates the chain tooltip.
        _isFirstLocalization = false;

        base.Localize();
    }

    /// <summary>
    /// Does nothing when there is no working item. Items with a reference use the base title.
    /// Thoughts get a title built from the project short name, the thought label, an optional
    /// quoted snippet, the project type and the product name.
    /// </summary>
    public override void LocalizeFormText()
    {
        if (_workingKnowledgeItem is null)
            return;

        if (_workingKnowledgeItem.Reference is not null)
        {
            base.LocalizeFormText();
        }
        else
        {
            var productName = ResourceHelper.GetEnumName(Project.ProjectType) + " - " + ProductName;
            var knowledgeItemName = FormTexts.KnowledgeItemTextForm_Thought;
            var forumItemData = _workingKnowledgeItem.ToString();

            if (string.IsNullOrEmpty(forumItemData))
            {
                Text = Project.ShortName + ": " + knowledgeItemName + " - " + productName;
            }
            else
            {
                // Shorten FormItemData to 3 words if too long
                if (forumItemData.Length > 15 && System.Text.RegularExpressions.Regex.IsMatch(forumItemData, @"(.+?\s){4}"))
                {
                    // The regex keeps the first three whitespace-separated words. For "alpha beta
                    // gamma delta epsilon" (30 characters, at least four words ending in
                    // whitespace), the lazy start takes "a", the next three groups take "lpha ",
                    // "beta " and "gamma ", and the trimmed result is "alpha beta gamma…".
                    forumItemData = System.Text.RegularExpressions.Regex.Match(forumItemData, @"^.+?\s*((.+?\s){3}|$)", System.Text.RegularExpressions.RegexOptions.Multiline).Value.Trim() + "…";
                }

                Text = Project.ShortName + ": " + knowledgeItemName + " \"" + forumItemData + "\" - " + productName;
            }
        }
    }

    #endregion
}
