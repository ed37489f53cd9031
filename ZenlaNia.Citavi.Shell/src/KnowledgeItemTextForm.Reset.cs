/*
 * Rebuilds the form's editing state from _originalKnowledgeItem. Reset first attaches or detaches
 * observers according to the reset type, and on load it locks the UI when the project is not
 * read-write. It then works out whether the item is new and clones a working copy. Items without a
 * reference and items with one get different control setups. Last, the working copy's text, core
 * statement, categories, groups and keywords go into the editors. _resetRunning is set for the
 * whole call, and ResetSpellCheckStatus matches auto spell check to the program settings.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Shell.Controls.Editors;
using ZenlaNia.Citavi.Shell.Controls.Help;
using ZenlaNia.Collections;
using ZenlaNia.Controls;
using ZenlaNia.Resources;
using ZenlaNia.WordProcessing;

namespace ZenlaNia.Citavi.Shell
{
    public partial class KnowledgeItemTextForm : ProjectShellForm, ICitaviEntityDataForm, IMessageFilter
    {
        #region Methods

        /// <summary>
        /// Returns true only when a working copy was created and every editor was filled from it;
        /// each early exit returns false.
        /// </summary>
        bool Reset(ResetType resetType)
        {
            // Checked before the try block, so _resetRunning is never set when there is no
            // original item to reset from.
            if (_originalKnowledgeItem == null)
            {
                Telemetry.TrackTrace("_originalKnowledgeItem is null");
                return false;
            }

            try
            {
                _resetRunning = true;
                // Returning here still runs the finally block, so _resetRunning goes back to false
                // and no control or observer has been touched.
                if (_eventsSuspended)
                    return false;

                // Any resolved permission other than exactly ReadWrite counts as restricted, and
                // that drives the read-only branches below.
                var permissionsAreOk = Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;

                switch (resetType)
                {
                    // Detaches the working item, reference and project observers. Later in this
                    // method they are attached again: the working item after a clone succeeds, and
                    // the others in the matching branch.
                    case ResetType.OnDataChange:
                        {
                            ObserveWorkingKnowledgeItem(false);
                            ObserveProjectReferences(false);
                            ObserveProjectThoughts(false);
                            break;
                        }
                    // OnLoad and OnShowingInplaceEditor attach the same three observers; only
                    // OnLoad also applies the read-only lockdown. Any other reset type changes no
                    // observer here.
                    case ResetType.OnLoad:
                        {
                            ObserveOriginalKnowledgeItem(true);
                            ObserveProjectGroups(true);
                            ObserveProjectKeywords(true);

                            // Without read-write permission, every editor becomes read-only, label
                            // styles are cleared, drop-downs are disabled, OK is hidden, and the
                            // editing toolbars and tools are hidden.
                            if (!permissionsAreOk && resetType == ResetType.OnLoad)
                            {
                                pageRangeLabel.Style = LabelStyle.None;
                                pageRangeEditor.ReadOnly = true;
                                wordProcessor.Editor.ReadOnlyMode = true;
                                coreStatementEditor.ReadOnly = true;
                                groupsLabel.Style = LabelStyle.None;

                                groupsEditor.DropDownStyle = DropDownStyle.None;
                                groupsEditor.ReadOnly = true;
                                keywordsLabel.Style = LabelStyle.None;

                                keywordsEditor.DropDownStyle = DropDownStyle.None;
                                keywordsEditor.ReadOnly = true;
                                categoriesEditor.ReadOnly = true;
                                categoriesLabel.Style = LabelStyle.None;

                                okButton.Visible = false;
                                // BeginUpdate and EndUpdate batch the many visibility changes so
                                // the toolbars apply them together; the two calls must stay paired
                                // around the block.
                                toolbarsManager.BeginUpdate();
                                 
                            
                                toolbarsManager.Toolbars["SpecialCharacters"].Visible = false;
                                toolbarsManager.Toolbars["Standard"].Visible = false;
                                toolbarsManager.Tools["Cut"].SharedProps.Visible = false;
                                toolbarsManager.Tools["Delete"].SharedProps.Visible = false;
                                toolbarsManager.Tools["FileDelete"].SharedProps.Visible = false;
                                toolbarsManager.Tools["FormatMenu"].SharedProps.Visible = false;
                                toolbarsManager.Tools["NewKnowledgeItemMenu"].SharedProps.Visible = false;
                                toolbarsManager.Tools["Paste"].SharedProps.Visible = false;
                                toolbarsManager.Tools["PasteRtf"].SharedProps.Visible = false;
                                toolbarsManager.Tools["PasteText"].SharedProps.Visible = false;
                                toolbarsManager.Tools["Redo"].SharedProps.Visible = false;
                                toolbarsManager.Tools["Save"].SharedProps.Visible = false;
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
                                toolbarsManager.Tools["SpecialCharsSoftHyphen"].SharedProps.Visible = false;
                                toolbarsManager.Tools["SpecialCharsZeroWidthBreakOpportunity"].SharedProps.Visible = false;
                                toolbarsManager.Tools["SpellCheckMenu"].SharedProps.Visible = false;
                                toolbarsManager.Tools["SpellSuggestions"].SharedProps.Visible = false;
                                toolbarsManager.Tools["SpellSuggestions2"].SharedProps.Visible = false;
                                toolbarsManager.Tools["SpellSuggestions2Menu"].SharedProps.Visible = false;
                                toolbarsManager.Tools["TableMenu"].SharedProps.Visible = false;
                                toolbarsManager.Tools["Undo"].SharedProps.Visible = false;
                                // Passing null removes the word processor's context menu, so the
                                // hidden cut, paste and format commands can't be reached by
                                // right-clicking either.
                                toolbarsManager.SetContextMenuUltra(
                                    wordProcessor,
                                    null
                                );
                             
                                toolbarsManager.EndUpdate(false);
                            }

                            break;
                        }
                    case ResetType.OnShowingInplaceEditor:
                        {
                            ObserveOriginalKnowledgeItem(true);
                            ObserveProjectGroups(true);
                            ObserveProjectKeywords(true);
                            break;
                        }
                }
               
                // With no reference, the item is new when it is not bound. With a reference, it is
                // new when the reference's Quotations does not contain it yet.
                _isNew = _originalKnowledgeItem.Reference == null
                    ? !_originalKnowledgeItem.IsBound
                    : !_originalKnowledgeItem.Reference.Quotations.Contains(_originalKnowledgeItem);

                // Copy Page Range from created quotation or from reference

                if (_isNew && _originalKnowledgeItem.Reference != null)
                {
                    // A new quotation takes the numbering type of the last filtered quotation of
                    // its reference when one exists, otherwise the numbering type of the
                    // reference's own page range.
                    var numberingType = _originalKnowledgeItem.Reference.QuotationsFiltered.Any() ? _originalKnowledgeItem.Reference.QuotationsFiltered.Last().PageRange.NumberingType : _originalKnowledgeItem.Reference.PageRange.NumberingType;
                    // Notifications are suspended around the PageRange assignment so this
                    // adjustment raises no property-change event; Resume must follow even though
                    // the value changed.
                    _originalKnowledgeItem.SuspendPropertyChangeNotification();
                    _originalKnowledgeItem.PageRange = _originalKnowledgeItem.PageRange.Update(numberingType);
                    _originalKnowledgeItem.ResumePropertyChangeNotification();
                }

                // The working copy is cloned against the project when there is no reference, and
                // against the reference otherwise.
                ClonePool.Reset();
                _workingKnowledgeItem = _originalKnowledgeItem.Reference == null ? _originalKnowledgeItem.Clone(Project, CitaviEntityCloneOptions.CreateWorkingCopy) : _originalKnowledgeItem.Clone(_originalKnowledgeItem.Reference, CitaviEntityCloneOptions.CreateWorkingCopy);
                // When no clone comes back, the editors are cleared to empty values and false is
                // returned; the working-item observer is not attached in that case.
                if (_workingKnowledgeItem == null)
                {
                    Telemetry.TrackTrace("_workingKnowledgeItem is null");
                    wordProcessor.SetRtf(RtfUtility.GetEmptyRtf(), ComplexityLevel.None, TextFormat.None, Project.DesktopProjectConfiguration.Permissions.PermissionResolved);
                    coreStatementEditor.Text = string.Empty;
                    categoriesEditor.CategorizableEntity = null;
                    groupsEditor.Text = string.Empty;
                    keywordsEditor.Text = string.Empty;
                    return false;
                }

                // Attached only after the clone exists, so the observer never sees a null working
                // item.
                ObserveWorkingKnowledgeItem(true);

                if (_originalKnowledgeItem.Reference == null)
                {
                    // Same rule as the earlier _isNew computation for items without a reference.
                    _isNew = !_originalKnowledgeItem.IsBound;
                    // Only in the standalone form: the reference, quotation-type and page-range
                    // controls are hidden and the rest moves up. Example: if
                    // coreStatementEditor.Bottom is 40 and keywordsEditor.Top is 300,
                    // wordProcessor.Top becomes 39 and Height becomes 262, so it overlaps each
                    // neighbour by one pixel.
                    if (InplaceEditorParent == null)
                    {
                        referenceLabel.Hide();
                        quotationTypeEditor.Hide();
                        quotationTypeLabel.Hide();
                      
                        
                        pageRangeEditor.Hide();
                        pageRangeLabel.Hide();
                        coreStatementEditor.Top = 0;
                        coreStatementLabel.Top = 3.ScaleY();
                        wordProcessor.Top = coreStatementEditor.Bottom - 1;
                        textLabel.Top = wordProcessor.Top + 3.ScaleY();
                        wordProcessor.Height = keywordsEditor.Top - wordProcessor.Top + 1;
                    }

                    #region Chain Icon

                    // Items without a reference never show the chain button.
                    chainButton.Visible = false;

                    #endregion

                    // Help contexts for the core statement and text controls switch to the
                    // text-only variants for items without a reference.
                    helpBox.SetCitaviHelpProvider_HelpContext(coreStatementLabel, HelpContext.CorestatementOnlyText);
                    helpBox.SetCitaviHelpProvider_HelpContext(coreStatementEditor, HelpContext.CorestatementOnlyText);
                    helpBox.SetCitaviHelpProvider_HelpContext(textLabel, HelpContext.TextOnlyText);
                    helpBox.SetCitaviHelpProvider_HelpContext(wordProcessor, HelpContext.TextOnlyText);

                    ObserveProjectThoughts(true);
                }
                else
                {
                    // With write permission the quotation type is selected normally. Without it
                    // the editor is read-only with no drop-down or selection, and shows the enum's
                    // resource name as text.
                    if (permissionsAreOk)
                    {
                        quotationTypeEditor.SelectedItem = _originalKnowledgeItem.QuotationType;
                        quotationTypeEditor.LeftIcon = _originalKnowledgeItem.GetIcon();
                    }
                    else
                    {
                        quotationTypeEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.None;
                        quotationTypeEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.None;
                        quotationTypeEditor.ReadOnly = true;
                        quotationTypeEditor.Text = ResourceHelper.GetEnumName(_originalKnowledgeItem.QuotationType);
                        quotationTypeEditor.LeftIcon = _originalKnowledgeItem.GetIcon();
                    }

                    // A new quotation cannot have links yet, so the chain button and the
                    // quick-reference option are both turned off.
                    if (_isNew)
                    {
                        chainButton.Visible = false;
                        _showQuickReference = false;
                    }
                    else
                    {
                        // True when any project entity link has this item as source and its
                        // Indication equals "PdfKnowledgeItem" under ordinal, case-sensitive
                        // comparison.
                        var showChain = Project.EntityLinks.Where(item => item.Source == _originalKnowledgeItem && item.Indication.Equals("PdfKnowledgeItem", StringComparison.Ordinal)).Any();
                        // Quick reference is offered when such a link exists or the item already
                        // has the QuickReference type.
                        _showQuickReference = showChain || _originalKnowledgeItem.QuotationType == QuotationType.QuickReference;

                        // Applies only when the in-place parent is a control whose top-level
                        // MainForm is in the ReferenceEditor workspace.
                        if (InplaceEditorParent is System.Windows.Forms.Control context && ((MainForm)context.TopLevelControl).ActiveWorkspace == MainFormWorkspace.ReferenceEditor)
                        {
                            if (permissionsAreOk)
                            {
                                // The image is scaled with ScaleBitmap once the button's handle
                                // exists; before that the unscaled resource is assigned.
                                if (chainButton.IsHandleCreated)
                                {
                                    chainButton.Image = showChain ? ZenlaNia.Citavi.Shell.Properties.Resources.Chain.ScaleBitmap() : ZenlaNia.Citavi.Shell.Properties.Resources.ChainBroken.ScaleBitmap();
                                }
                                else
                                {
                                    chainButton.Image = showChain ? ZenlaNia.Citavi.Shell.Properties.Resources.Chain : ZenlaNia.Citavi.Shell.Properties.Resources.ChainBroken;
                                }
                                // With write permission the button is always shown, as an intact
                                // or broken chain with the matching tooltip.
                                chainButton.Visible = true;
                                toolTip1.SetToolTip(chainButton, showChain ? ControlTexts.KnowledgeItemSmartRepeaterRow_ChainButton_ToolTipText : ControlTexts.KnowledgeItemSmartRepeaterRow_ChainButtonBroken_ToolTipText);
                            }
                            else
                            {
                                // Without write permission the image is always the intact chain,
                                // and the button is shown only when a link exists.
                                chainButton.Image = chainButton.IsHandleCreated ? ZenlaNia.Citavi.Shell.Properties.Resources.Chain.ScaleBitmap() : ZenlaNia.Citavi.Shell.Properties.Resources.Chain;
                                if (showChain)
                                {
                                    chainButton.Visible = true;
                                    toolTip1.SetToolTip(chainButton, ControlTexts.KnowledgeItemSmartRepeaterRow_ChainButton_ToolTipText);
                                }
                                else
                                {
                                    chainButton.Visible = false;

                                }
                            }
                        }
                        else {
                            // Outside the reference editor workspace the button is shown when a
                            // link exists. When there is none, Visible is left as it was before
                            // this reset.
                            chainButton.Image = chainButton.IsHandleCreated ? ZenlaNia.Citavi.Shell.Properties.Resources.Chain.ScaleBitmap() : ZenlaNia.Citavi.Shell.Properties.Resources.Chain;
                            if (showChain)
                            {
                                chainButton.Visible = true;
                                toolTip1.SetToolTip(chainButton, ControlTexts.KnowledgeItemSmartRepeaterRow_ChainButton_ToolTipText);
                            }
                        }
                    }

                    // QuickReference goes to SetListItemsFromEnum alongside None and Highlight
                    // only when quick reference is not offered. The QuotationTypeQuickReference
                    // toolbar tool is shown only in the offered case.
                    if (_showQuickReference)
                    {
                        quotationTypeEditor.SetListItemsFromEnum(typeof(QuotationType), false, QuotationType.None, QuotationType.Highlight);
                        toolbarsManager.Tools["QuotationTypeQuickReference"].SharedProps.Visible = true;
                    }
                    else
                    {
                        quotationTypeEditor.SetListItemsFromEnum(typeof(QuotationType), false, QuotationType.None, QuotationType.Highlight, QuotationType.QuickReference);
                        toolbarsManager.Tools["QuotationTypeQuickReference"].SharedProps.Visible = false;
                    }

                    referenceLabel.Text = _originalKnowledgeItem.Reference.ToString();

                    // The reference editor is filled only for an in-place editor whose composition
                    // shows the Reference row. Single reference handling gets a composed preview
                    // document with blue links; any other handling gets the reference's plain
                    // ToString text.
                    if (InplaceEditorParent != null && InplaceEditorParent.KnowledgeItemComposition.IsRowVisible(KnowledgeItemPropertyDescriptor.Reference))
                    {
                        if (InplaceEditorParent.KnowledgeItemComposition.ReferenceHandling == ZenlaNia.Citavi.Composition.KnowledgeItemCompositionReferenceHandling.Single)
                        {
                            var options = PreviewCompositionOptions.CreateSimplePreviewOptions();
                            options.MakeLinkBlue = true;
                            referenceEditor.SetDocumentTextDirect(
                                CitationManager.ComposePreviewDocument(new[] { _originalKnowledgeItem?.Reference }, options),
                                null
                            );
                        }
                        else
                        {
                            referenceEditor.Text = _originalKnowledgeItem.Reference.ToString();
                        }
                    }

                    // The page range is shown from the original item, which for a new quotation
                    // already carries the numbering type set above; the label is refreshed to
                    // match.
                    pageRangeEditor.Text = _originalKnowledgeItem.PageRange.ToString();
                    RefreshPageRangeLabel();
                    // Attached only for items with a reference; the project observer for items
                    // without one is attached in the other branch.
                    ObserveProjectReferences(true);
                }
                
                // When the working copy has no RTF content, an empty RTF document with no
                // complexity or format replaces whatever the word processor held from an earlier
                // reset.
                if (_workingKnowledgeItem.TextRtf.HasRtfContent())
                {
                    wordProcessor.SetRtf(
                        _workingKnowledgeItem.TextRtf,
                        _workingKnowledgeItem.TextComplexity,
                        _workingKnowledgeItem.TextSourceTextFormat,
                        Project.DesktopProjectConfiguration.Permissions.PermissionResolved
                    );
                }
                else
                {
                    wordProcessor.SetRtf(
                        RtfUtility.GetEmptyRtf(),
                        ComplexityLevel.None,
                        TextFormat.None,
                        Project.DesktopProjectConfiguration.Permissions.PermissionResolved
                    );
                }

                // These editors are filled from the working copy, not the original item.
                coreStatementEditor.Text = _workingKnowledgeItem.CoreStatement;
                categoriesEditor.CategorizableEntity = _workingKnowledgeItem;
                groupsEditor.Text = _workingKnowledgeItem.Groups.ToString();
                keywordsEditor.Text = _workingKnowledgeItem.Keywords.ToString();

                return true;
            }
            finally {
                // Runs on every exit: success, each early return inside the try, and exceptions.
                _resetRunning = false;
            }
          
        }
        /// <summary>
        /// With spell check enabled, only auto spell check is switched on. With it disabled, the
        /// SpellSuggestions and SpellSuggestions2Menu tools are hidden too, and nothing here makes
        /// them visible again.
        /// </summary>
        void ResetSpellCheckStatus()
        {
            if (Program.Settings.ProofingTools.IsSpellCheckEnabled)
                wordProcessor.Editor.IsAutoSpellCheckEnabled = true;
            else
            {
                wordProcessor.Editor.IsAutoSpellCheckEnabled = false;
                toolbarsManager.Tools["SpellSuggestions"].SharedProps.Visible = false;
                toolbarsManager.Tools["SpellSuggestions2Menu"].SharedProps.Visible = false;
            }
        }
        #endregion
    }
}
