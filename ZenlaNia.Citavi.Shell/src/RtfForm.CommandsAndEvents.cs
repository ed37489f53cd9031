/*
 * Runs the toolbar commands and handles the UI events of a rich-text form that edits one property
 * of a reference. PerformCommand switches on the command key. Clipboard commands go to the
 * font-name or font-size toolbar box while that box is being edited, and otherwise to the focused
 * ITextEditor. Formatting, table, view and spelling commands go straight to wordProcessor.Editor.
 * Edits set the shared _dirty flag, which autoSaveTimer_Tick reads together with _lastAutoSave and
 * _lastRtfEditorModified to decide when to save. The reference-collection handler closes the form
 * when its reference leaves the project and refreshes the form when that reference changes.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Globalization;

using ZenlaNia.Citavi;
using ZenlaNia.Collections;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Shell.Properties;

using ActiproSoftware.SyntaxEditor;

using Infragistics.Win.UltraWinToolbars;

using ZenlaNia.Drawing;
using ZenlaNia.ApplicationInsights;

using ITextEditor = ZenlaNia.Controls.ITextEditor;

namespace ZenlaNia.Citavi.Shell
{
    public partial class RtfForm : ProjectShellForm, ICitaviEntityDataForm
    {
        #region Properties

        /// <summary>
        /// Reports this form's kind as AddOnHostingForm.RtfForm to base-class code that reads this
        /// override.
        /// </summary>
        protected override AddOnHostingForm AddOnHostingForm => AddOnHostingForm.RtfForm;
        #endregion

        #region Methods
        /// <summary>
        /// Cases that end with break fall through to base.PerformCommand after the switch. Cases
        /// that return skip it. Every path, including early returns, still runs the finally block.
        /// </summary>
        protected override void PerformCommand(string key, ToolBase tool, ListToolItem listToolItem, object tag)
        {
            try
            {
                #region Set EventManager.AllEventsEnabled to false
                // Toolbar events stay off while a command runs, so tool changes made by the
                // command raise no toolbar events. The finally block turns them back on after
                // success, an early return or an exception.
                toolbarsManager.EventManager.AllEventsEnabled = false;
                #endregion

                switch (key)
                {

                    #region Copy
                    case "Copy":
                        // A font box that is active and in edit mode takes clipboard commands
                        // ahead of the document. Copying then takes the box's selected text
                        // instead of the editor selection.
                        if (FontNameTool.IsActiveTool && FontNameTool.IsInEditMode)
                        {
                            Clipboard2.SetText(FontNameTool.SelectedText);
                            return;
                        }
                        if (FontSizeTool.IsActiveTool && FontSizeTool.IsInEditMode)
                        {
                            Clipboard2.SetText(FontSizeTool.SelectedText);
                            return;
                        }
                        // Any focused control that is not an ITextEditor makes the command a
                        // no-op. Because this branch returns, base.PerformCommand is not reached
                        // either.
                        var @copyTarget = ActiveControl as ITextEditor;
                        if (copyTarget == null)
                            return;
                        if (@copyTarget.CanCopy) @copyTarget.Copy();
                        break;
                    #endregion

                    #region Cut
                    case "Cut":
                        if (FontNameTool.IsActiveTool && FontNameTool.IsInEditMode)
                        {
                            // Cut is done as a copy of the box selection to the clipboard followed
                            // by clearing that selection.
                            Clipboard2.SetText(FontNameTool.SelectedText);
                            FontNameTool.SelectedText = string.Empty;
                            return;
                        }
                        if (FontSizeTool.IsActiveTool && FontSizeTool.IsInEditMode)
                        {
                            Clipboard2.SetText(FontSizeTool.SelectedText);
                            FontSizeTool.SelectedText = string.Empty;
                            return;
                        }
                        var @cutTarget = ActiveControl as ITextEditor;
                        if (cutTarget == null)
                            return;
                        if (@cutTarget.CanCut) @cutTarget.Cut();
                        break;
                    #endregion

                    #region Delete
                    case "Delete":
                        if (FontNameTool.IsActiveTool && FontNameTool.IsInEditMode)
                        {
                            // With an empty selection, the selection is widened to one character
                            // first, so Delete removes the character at the caret instead of doing
                            // nothing.
                            if (FontNameTool.SelectionLength == 0) FontNameTool.SelectionLength = 1;
                            FontNameTool.SelectedText = string.Empty;
                            return;
                        }
                        if (FontSizeTool.IsActiveTool && FontSizeTool.IsInEditMode)
                        {
                            if (FontSizeTool.SelectionLength == 0) FontSizeTool.SelectionLength = 1;
                            FontSizeTool.SelectedText = string.Empty;
                            return;
                        }
                        var @deleteTarget = ActiveControl as ITextEditor;
                        if (deleteTarget == null)
                            return;
                        deleteTarget.Delete();
                        break;
                    #endregion

                    #region EditFind
                    case "EditFind":
                        break;
                    #endregion

                    #region Paste
                    case "Paste":
                        if (FontNameTool.IsActiveTool && FontNameTool.IsInEditMode)
                        {
                            // Paste replaces the box selection with the plain-text content of the
                            // Windows clipboard.
                            FontNameTool.SelectedText = Clipboard.GetText(TextDataFormat.Text);
                            return;
                        }
                        if (FontSizeTool.IsActiveTool && FontSizeTool.IsInEditMode)
                        {
                            FontSizeTool.SelectedText = Clipboard.GetText(TextDataFormat.Text);
                            return;
                        }
                        var @pasteTarget = ActiveControl as ITextEditor;
                        if (pasteTarget == null)
                            return;
                        if (@pasteTarget.CanPaste()) @pasteTarget.Paste();
                        // _dirty is set after the paste attempt so the autosave timer will pick
                        // the change up.
                        _dirty = true;
                        break;
                    #endregion

                    #region PasteRtf
                    case "PasteRtf":
                        // PasteRtf and PasteText act only when focus is on the word processor or
                        // its inner editor. With any other control focused they do nothing, but
                        // they still reach base.PerformCommand.
                        if (ActiveControl == wordProcessor || ActiveControl == wordProcessor.Editor)
                        {
                            wordProcessor.Editor.PasteRtf();

                            _dirty = true;
                        }
                        break;
                    #endregion

                    #region PasteText
                    case "PasteText":
                        if (ActiveControl == wordProcessor || ActiveControl == wordProcessor.Editor)
                        {
                            wordProcessor.Editor.PasteText();

                            _dirty = true;
                        }
                        break;
                    #endregion

                    #region Redo
                    case "Redo":
                        var @redoTarget = ActiveControl as ITextEditor;
                        if (redoTarget == null)
                            return;
                        if (@redoTarget.CanRedo) @redoTarget.Redo();
                        break;
                    #endregion

                    #region EditReplace
                    case "EditReplace":
                        break;
                    #endregion

                    #region SelectAll
                    case "SelectAll":
                        var @selectTarget = ActiveControl as ITextEditor;
                        if (@selectTarget == null)
                            return;
                        @selectTarget.SelectAll();
                        break;
                    #endregion

                    case "SearchEditor":
                        // Opens the word processor's search panel whatever control currently has
                        // focus.
                        wordProcessor.IsSearchPanelVisible = true;
                        break;

                    #region Undo
                    case "Undo":
                        var undoTarget = ActiveControl as ITextEditor;
                        if (undoTarget == null)
                            return;
                        if (undoTarget.CanUndo) undoTarget.Undo();
                        break;
                    #endregion

                    #region Close
                    case "Close":
                        Close();
                        break;
                    #endregion

                    #region Print
                    case "Print":
                        Print();
                        break;
                    #endregion

                    #region Save
                    case "Save":
                        Save();
                        break;
                    #endregion

                    #region FormatAllCaps
                    case "FormatAllCaps":
                        // Many formatting commands are sent by assigning a numeric code to
                        // Editor.Command. Unlike the Selection-based cases further down, these
                        // assignments do not set _dirty here.
                        wordProcessor.Editor.Command = 774;
                        break;
                    #endregion

                    #region FormatBold
                    case "FormatBold":
                        wordProcessor.Editor.Command = 648;
                        break;
                    #endregion

                    #region FormatBullets
                    case "FormatBullets":
                        // TerMenuSelect2(729) is used as a test of the current state. When it
                        // returns true, bullets are switched off and the paragraph indents are
                        // reset to 0,0,0. Otherwise bullets are switched on and the indents are
                        // set to 720,0,-360. FormatNumbering uses the same indent values.
                        if (wordProcessor.Editor.TerMenuSelect2(729))
                        {
                            wordProcessor.Editor.TerSetListBullet2(false, 0, 0, 0, string.Empty, string.Empty, string.Empty, true);
                            wordProcessor.Editor.TerSetParaIndent(0, 0, 0, true);
                        }
                        else
                        {
                            wordProcessor.Editor.TerSetListBullet2(true, 23, 0, 0, string.Empty, string.Empty, string.Empty, true);
                            wordProcessor.Editor.TerSetParaIndent(720, 0, -360, true);
                        }
                        break;
                    #endregion

                    #region FormatCharacter
                    case "FormatCharacter":
                        wordProcessor.Editor.ShowCharacterFormatDialog();
                        break;
                    #endregion

                    #region FormatDoubleUnderline
                    case "FormatDoubleUnderline":
                        wordProcessor.Editor.Command = 688;
                        break;
                    #endregion

                    #region FormatFontName
                    case "FormatFontName":
                        // Applies the font name typed in the toolbar text box to the editor
                        // selection.
                        wordProcessor.Editor.Selection.FontName = (FontNameTool as TextBoxTool).Text;
                        _dirty = true;
                        break;
                    #endregion

                    #region FormatFontSize
                    case "FormatFontSize":
                        try
                        {
                            // The combo value is converted to a float and rounded to one decimal.
                            // Math.Round rounds halves to even, so 10.25 becomes 10.2. It is then
                            // converted to the editor's size unit and rounded to an int. A value
                            // that cannot be converted throws, the exception goes to telemetry,
                            // and the font size and _dirty stay unchanged.
                            float fontSize = Convert.ToSingle((FontSizeTool as ComboBoxTool).Value);
                            fontSize = Convert.ToSingle(Math.Round(fontSize, 1));
                            wordProcessor.Editor.Selection.FontSize = Convert.ToInt32(MeasurementUnit.Points.ConvertValue(fontSize, MeasurementUnitType.Twips));
                            _dirty = true;
                        }
                        catch (Exception ex) { ZenlaNia.ApplicationInsights.Telemetry.TrackException(ex, SeverityLevel.Error, ExceptionFlow.Handled, default); }
                        break;
                    #endregion

                    #region FormatIndentDecreaseLevel
                    case "FormatIndentDecreaseLevel":
                        wordProcessor.Editor.Command = 785;
                        break;
                    #endregion

                    #region FormatIndentIncreaseLevel
                    case "FormatIndentIncreaseLevel":
                        wordProcessor.Editor.Command = 659;
                        break;
                    #endregion

                    #region FormatHidden
                    case "FormatHidden":
                        wordProcessor.Editor.Command = 687;
                        break;
                    #endregion

                    #region FormatItalic
                    case "FormatItalic":
                        wordProcessor.Editor.Command = 650;
                        break;
                    #endregion

                    #region FormatNumbering
                    case "FormatNumbering":
                        wordProcessor.Editor.Command = 748;
                        // After the numbering command is sent, TerMenuSelect2(748) decides the
                        // indent. When it returns true the paragraph gets 720,0,-360; otherwise it
                        // gets 0,0,0.
                        if (wordProcessor.Editor.TerMenuSelect2(748))
                        {
                            wordProcessor.Editor.TerSetParaIndent(720, 0, -360, true);
                        }
                        else
                        {
                            wordProcessor.Editor.TerSetParaIndent(0, 0, 0, true);
                        }
                        break;
                    #endregion

                    #region FormatParagraph
                    case "FormatParagraph":
                        wordProcessor.Editor.ShowParagraphFormatDialog();
                        break;
                    #endregion

                    #region FormatParagraphAlignmentCenter
                    case "FormatParagraphAlignmentCenter":
                        wordProcessor.Editor.Command = 657;
                        break;
                    #endregion

                    #region FormatParagraphAlignmentJustify
                    case "FormatParagraphAlignmentJustify":
                        wordProcessor.Editor.Command = 663;
                        break;
                    #endregion

                    #region FormatParagraphAlignmentLeft
                    case "FormatParagraphAlignmentLeft":
                        wordProcessor.Editor.Command = 772;
                        break;
                    #endregion

                    #region FormatParagraphAlignmentRight
                    case "FormatParagraphAlignmentRight":
                        wordProcessor.Editor.Command = 658;
                        break;
                    #endregion

                    #region FormatParagraphFlowDefault
                    case "FormatParagraphFlowDefault":
                        try
                        {
                            // The three text-flow cases differ only in the second argument: 0, 1
                            // or 2. Editor exceptions go to telemetry and are swallowed, so the
                            // command still reaches base.PerformCommand.
                            wordProcessor.Editor.TerSetParaTextFlow(false, 0, true);
                        }
                        catch (Exception ex) { Telemetry.TrackException(ex, SeverityLevel.Error, ExceptionFlow.Handled, default); }
                        break;
                    #endregion

                    #region FormatParagraphFlowLeftToRight
                    case "FormatParagraphFlowLeftToRight":
                        try
                        {
                            wordProcessor.Editor.TerSetParaTextFlow(false, 1, true);
                        }
                        catch (Exception ex) { Telemetry.TrackException(ex, SeverityLevel.Error, ExceptionFlow.Handled, default); }
                        break;
                    #endregion

                    #region FormatParagraphFlowRightToLeft
                    case "FormatParagraphFlowRightToLeft":
                        try
                        {
                            wordProcessor.Editor.TerSetParaTextFlow(false, 2, true);
                        }
                        catch (Exception ex) { Telemetry.TrackException(ex, SeverityLevel.Error, ExceptionFlow.Handled, default); }
                        break;
                    #endregion

                    #region FormatResetAll
                    case "FormatResetAll":
                        // These editor helpers change the text, so _dirty is set explicitly for
                        // the autosave timer.
                        wordProcessor.Editor.ResetFormatting();
                        _dirty = true;
                        break;
                    #endregion   

                    #region FormatRemoveReturnsAndTabs
                    case "FormatRemoveReturnsAndTabs":
                        wordProcessor.Editor.RemoveReturnsAndTabs();
                        _dirty = true;
                        break;
                    #endregion

                    #region FormatSmallCaps
                    case "FormatSmallCaps":
                        wordProcessor.Editor.Command = 775;
                        break;
                    #endregion

                    #region FormatSubscript
                    case "FormatSubscript":
                        // Toggles subscript by reading the selection's current state and writing
                        // its negation. Superscript below works the same way.
                        wordProcessor.Editor.Selection.Subscript = !wordProcessor.Editor.Selection.Subscript;
                        _dirty = true;
                        break;
                    #endregion

                    #region FormatSuperscript
                    case "FormatSuperscript":
                        wordProcessor.Editor.Selection.Superscript = !wordProcessor.Editor.Selection.Superscript;
                        _dirty = true;
                        break;
                    #endregion

                    #region FormatTabStop
                    case "FormatTabStop":
                        wordProcessor.Editor.ShowTabStopDialog();
                        break;
                    #endregion

                    case "FormatTextColorDarkRed":
                    case "FormatTextColorRed":
                    case "FormatTextColorOrange":
                    case "FormatTextColorYellow":
                    case "FormatTextColorLightGreen":
                    case "FormatTextColorGreen":
                    case "FormatTextColorLightBlue":
                    case "FormatTextColorBlue":
                    case "FormatTextColorDarkBlue":
                    case "FormatTextColorPurple":
                    case "FormatTextColorBlack":
                        // Color commands act only when the editor itself has focus. Otherwise they
                        // are ignored.
                        if (wordProcessor.Editor.Focused)
                        {
                            // Substring(15) strips the 15-character prefix "FormatTextColor", so
                            // "FormatTextColorDarkRed" passes "DarkRed" as the color name.
                            wordProcessor.Editor.Selection.SetForeColorWithName(key.Substring(15));
                        }
                        break;

                    #region FormatUnderline
                    case "FormatUnderline":
                        wordProcessor.Editor.Command = 649;
                        break;
                    #endregion

                    #region SpellCheckAddWord
                    case "SpellCheckAddWord":
                        // When _spellCheckedWordInfo is null, the command does nothing.
                        if (_spellCheckedWordInfo != null)
                        {
                            // Adds the word to the custom dictionary for the culture of the
                            // current selection, then passes the same word to Correct.
                            Program.SpellEngine.AddCustomWord(wordProcessor.Editor, _spellCheckedWordInfo.Word, wordProcessor.Editor.Selection.Culture);
                            _spellCheckedWordInfo.Correct(_spellCheckedWordInfo.Word);
                        }
                        break;
                    #endregion

                    #region SwitchSpellCheck
                    case "SwitchSpellCheck":
                        // Flips the global spell-check setting. ResetSpellCheckStatus is then
                        // called so the form reflects the new value.
                        Program.Settings.ProofingTools.IsSpellCheckEnabled = !Program.Settings.ProofingTools.IsSpellCheckEnabled;
                        ResetSpellCheckStatus();
                        break;
                    #endregion

                    #region LanguageList
                    case "LanguageList":
                        // The chosen list item is required, because its Key is the culture name
                        // handed to CultureInfo.GetCultureInfo. The return still runs the outer
                        // finally that re-enables toolbar events.
                        if (listToolItem == null)
                            return;
                        try
                        {
                            // BeginUpdate is paired with EndUpdate in the finally below, so the
                            // update ends even when the culture lookup throws.
                            wordProcessor.Editor.BeginUpdate();
                            // With no selection, the culture is applied to the whole document. The
                            // caret is then put back at its old start with zero length.
                            if (wordProcessor.Editor.Selection.Length == 0)
                            {
                                var oldStart = wordProcessor.Editor.Selection.Start;
                                wordProcessor.Editor.SelectAll();
                                // An unknown culture name makes GetCultureInfo throw
                                // CultureNotFoundException, which the catch below handles.
                                wordProcessor.Editor.Selection.Culture = CultureInfo.GetCultureInfo(listToolItem.Key);
                                wordProcessor.Editor.Select(oldStart, 0);
                            }
                            else
                            {
                                wordProcessor.Editor.Selection.Culture = CultureInfo.GetCultureInfo(listToolItem.Key);
                            }
                        }
                        catch (Exception ex)
                        {
                            // On failure, the spell engine is refreshed, the current selection is
                            // excluded from spell checking, and the error message is shown to the
                            // user.
                            Program.SpellEngine.Refresh();
                            wordProcessor.Editor.Selection.NoSpellCheck = true;
                            MessageBox.Show(this, ex.Message, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        finally { wordProcessor.Editor.EndUpdate(); }
                        break;
                    #endregion

                    #region NoSpellCheckForSelection
                    case "NoSpellCheckForSelection":
                        try
                        {
                            wordProcessor.Editor.BeginUpdate();
                            // Same whole-document rule as LanguageList: an empty selection marks
                            // the entire text as not spell-checked and then restores the caret.
                            if (wordProcessor.Editor.Selection.Length == 0)
                            {
                                var oldStart = wordProcessor.Editor.Selection.Start;
                                wordProcessor.Editor.SelectAll();
                                wordProcessor.Editor.Selection.NoSpellCheck = true;
                                wordProcessor.Editor.Select(oldStart, 0);
                            }
                            else
                            {
                                wordProcessor.Editor.Selection.NoSpellCheck = true;
                            }
                        }
                        finally { wordProcessor.Editor.EndUpdate(); }
                        break;
                    #endregion

                    #region ProofingTools
                    case "ProofingTools":
                        // The proofing dialog is shown modally with this form as owner.
                        new ProofingToolsDialog(this).ShowDialog(this);
                        break;
                    #endregion

                    #region SpellSuggestions & SpellSuggestions2
                    case "SpellSuggestions":
                    case "SpellSuggestions2":
                        if (listToolItem != null)
                        {
                            // Both suggestion lists carry a SpellSuggestionInfo in the item's Tag.
                            // The item's Text is the replacement passed to Correct.
                            var spellSuggestionInfo = listToolItem.Tag as ZenlaNia.Controls.WordProcessor.SpellSuggestionInfo;
                            spellSuggestionInfo.Correct(listToolItem.Text);
                        }
                        break;
                    #endregion

                    #region TableDeleteColumn
                    case "TableDeleteColumn":
                        // TerDeleteCells is called with 2 for the column case and 3 for the row
                        // case.
                        wordProcessor.Editor.TerDeleteCells(2, true);
                        break;
                    #endregion

                    #region TableDeleteRow
                    case "TableDeleteRow":
                        wordProcessor.Editor.TerDeleteCells(3, true);
                        break;
                    #endregion

                    #region TableDeleteTable
                    case "TableDeleteTable":
                        // Deletes the table by first selecting all of it and then running the row
                        // deletion. If the selection call returns false, nothing is deleted.
                        if (wordProcessor.Editor.TerSelectTable(0, true)) wordProcessor.Editor.TerDeleteCells(3, true);
                        break;
                    #endregion

                    #region TableGridLines
                    case "TableGridLines":
                        // The setting receives the opposite of what TerMenuSelect2(699) reports.
                        // This line only writes the setting. The view toggles below follow the
                        // same pattern with their own codes.
                        Program.Settings.WordProcessor.ShowGridLines = !wordProcessor.Editor.TerMenuSelect2(699);
                        break;
                    #endregion

                    #region TableInsertColumnToTheLeft
                    case "TableInsertColumnToTheLeft":
                        wordProcessor.Editor.TerInsertTableCol(true, true, true);
                        break;
                    #endregion

                    #region TableInsertColumnToTheRight
                    case "TableInsertColumnToTheRight":
                        wordProcessor.Editor.TerInsertTableCol(false, true, true);
                        break;
                    #endregion

                    #region TableInsertRowAbove
                    case "TableInsertRowAbove":
                        wordProcessor.Editor.TerInsertTableRow(true, true);
                        break;
                    #endregion

                    #region TableInsertRowBelow
                    case "TableInsertRowBelow":
                        wordProcessor.Editor.TerInsertTableRow(false, true);
                        break;
                    #endregion

                    #region TableInsertTable
                    case "TableInsertTable":
                        wordProcessor.Editor.ShowInsertTableDialog();
                        break;
                    #endregion

                    #region TableMergeCells
                    case "TableMergeCells":
                        wordProcessor.Editor.Command = 697;
                        break;
                    #endregion

                    #region TableSelectColumn
                    case "TableSelectColumn":
                        wordProcessor.Editor.TerSelectCol(true);
                        break;
                    #endregion

                    #region TableSelectRow
                    case "TableSelectRow":
                        wordProcessor.Editor.TerSelectRow(true);
                        break;
                    #endregion

                    #region TableSelectTable
                    case "TableSelectTable":
                        wordProcessor.Editor.TerSelectTable(0, true);
                        break;
                    #endregion

                    #region TableSplitCells
                    case "TableSplitCells":
                        wordProcessor.Editor.Command = 696;
                        break;
                    #endregion

                    #region ViewRuler
                    case "ViewRuler":
                        Program.Settings.WordProcessor.ShowRuler = !wordProcessor.Editor.TerMenuSelect2(680);
                        break;
                    #endregion

                    #region ViewShowHiddenText
                    case "ViewShowHiddenText":
                        Program.Settings.WordProcessor.ShowHiddenText = !wordProcessor.Editor.TerMenuSelect2(686);
                        break;
                    #endregion

                    #region ViewShowParagraphMarker
                    case "ViewShowParagraphMarker":
                        Program.Settings.WordProcessor.ShowParagraphMarker = !wordProcessor.Editor.TerMenuSelect2(692);
                        break;
                    #endregion

                    #region WindowList
                    case "WindowList":
                        // Hands the selected window-list item to the project shell, which
                        // activates the matching window.
                        ProjectShell.ActivateWindowListForm(this, listToolItem);
                        break;
                    #endregion

                    default:

                        // Unmatched keys that start with "SpecialChars" go to the focused editor's
                        // own PerformCommand, but only when that editor is enabled and not
                        // read-only. These keys return, so base never sees them.
                        if (key.StartsWith("SpecialChars"))
                        {
                            var target = ActiveControl as ITextEditor;
                            if (target != null)
                            {
                                if (target.Enabled && target.ReadOnly == false)
                                {
                                    target.PerformCommand(key);
                                }
                            }
                            return;
                        }
                        // Every other unmatched key is reported through
                        // HandlePerformCommandException with a null exception, and then still
                        // reaches base.PerformCommand.
                        HandlePerformCommandException(null, key, tool, listToolItem);
                        break;
                }
                // Reached by every case that ends with break, so the base form also sees those
                // commands.
                base.PerformCommand(key, tool, listToolItem, tag);
            }
            catch (Exception ex)
            {
                // Exceptions from any case, or from base.PerformCommand, end up here instead of
                // leaving the method.
                HandlePerformCommandException(ex, key, tool, listToolItem);
            }
            finally
            {
                #region Reset EventManager.AllEventsEnabled to true
                toolbarsManager.EventManager.AllEventsEnabled = true;
                #endregion
            }
        }

        #region Events

        #region autoSaveTimer_tick
        /// <summary>
        /// Fires periodically and saves only when the text has quiet, unsaved edits.
        /// </summary>
        private void autoSaveTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                // A save needs all of these: _dirty is set; the form does not have focus, or the
                // editor inside it does; at least a minute has passed since the last autosave; and
                // at least two seconds have passed since the last edit. Example: an edit 1 second
                // ago skips this tick, and the next tick 3 seconds after the edit saves. Focus on
                // a toolbar box inside the form postpones saving.
                if (_dirty == false ||
                    (ContainsFocus && wordProcessor.Editor.ContainsFocus == false) ||
                    DateTime.Now.Subtract(_lastAutoSave).TotalMinutes < 1 ||
                    DateTime.Now.Subtract(_lastRtfEditorModified).TotalSeconds < 2) return;
                // Saving goes through PerformCommand, so toolbar events are suppressed and the
                // base form is notified. _lastAutoSave is stamped whatever Save returned, so the
                // next attempt waits another minute.
                PerformCommand("Save", null);
                _lastAutoSave = DateTime.Now;
            }
            catch (Exception ex) { Telemetry.TrackException(ex, SeverityLevel.Warning, ExceptionFlow.Handled, default); }
        }
        #endregion

        private void cancelledButton_Click(object sender, EventArgs e)
        {
            // When _isAnySelected is set, the preview selection in the primary main form is
            // cleared before the form closes.
            if (_isAnySelected)
            {
                var parent = ProjectShell.PrimaryMainForm;
                if (parent != null)
                {
                    parent.PreviewControl.ClearSelection();
                }
            }
            // _dirty is cleared before Close, so the autosave timer and any check of the flag
            // during closing see no pending edits.
            _dirty = false;
            Close();
        }

        #region chainButton_Click
        private async void chainButton_Click(object sender, EventArgs e)
        {
            // The previous cursor is kept and restored in finally, so it comes back even when the
            // awaited call throws.
            var cursor = Cursor;
            try
            {
                Cursor = Cursors.WaitCursor;

                // Only the Abstract and TableOfContents properties have a PDF link action. For any
                // other property the button does nothing.
                switch (_property.PropertyId)
                {
                    case ReferencePropertyId.Abstract:
                        await this.ProjectShell.PrimaryMainForm.CreateOrShowPdfLinkAsync(_reference.Abstract, false, MainFormReferencesTabPage.Content);
                        break;
                    case ReferencePropertyId.TableOfContents:
                        await this.ProjectShell.PrimaryMainForm.CreateOrShowPdfLinkAsync(_reference.TableOfContents, false, MainFormReferencesTabPage.Content);
                        break;
                    default:
                        break;
                }
            }
            finally
            {
                Cursor = cursor;
            }
        }
        #endregion

        private void okButton_Click(object sender, EventArgs e)
        {
            // The form closes only when Save returns true, so a failed save keeps the editor open
            // with its text.
            if (Save())
            {
                Close();
            }
        }

        private void projectReferences_CollectionChanged(object sender, CollectionChangedEventArgs<Reference> e)
        {
            // While _eventsSuspended is set, collection changes are ignored entirely.
            if (_eventsSuspended)
                return;
            try
            {
                switch (e.ChangeType)
                {
                    case CollectionChangeType.Removing:
                        // A removal anywhere in the project refreshes the label. The form closes
                        // only if its own reference is no longer in Project.References.
                        referenceLabel.Text = _reference.ToString();
                        if (Project.References.Contains(_reference) == false)
                        {
                            // The timer is stopped and _dirty cleared before closing, so no
                            // autosave runs for a reference that has left the project.
                            autoSaveTimer.Stop();
                            _dirty = false;
                            Close();
                        }
                        break;
                    case CollectionChangeType.ItemUpdated:
                        if (e.HasRecords == false)
                            return;
                        // Keeps only records for this form's reference. Each record is routed by
                        // the property that triggered it: entity links, short title, or the
                        // property being edited.
                        var records = from rec in e.Records where rec.Item == _reference select rec;
                        foreach (var record in records)
                        {
                            #region Null checks
                            if (record.Trigger == null || record.Trigger.Property == null)
                                continue;
                            #endregion

                            #region EntityLinks
                            if (record.Trigger.Property == ReferencePropertyDescriptor.EntityLinks)
                            {
                                var trigger = record.Trigger.CollectionChangedTrigger;
                                if (trigger == null)
                                    continue;
                                if (trigger.HasRecords)
                                {
                                    // Only the first record of the nested entity-link change is
                                    // inspected, and only a link whose source is this reference
                                    // counts.
                                    var entityLink = (trigger.Records[0] as CollectionChangeRecord<EntityLink>)?.Item;
                                    if (entityLink != null && entityLink.Source == _reference)
                                    {
                                        switch (_property.PropertyId)
                                        {
                                            case ReferencePropertyId.Abstract:
                                                // The chain button is visible when any project
                                                // entity link from this reference has the matching
                                                // indication: "PdfAbstract" for the abstract,
                                                // "PdfTableOfContents" for the table of contents.
                                                chainButton.Visible = Project.EntityLinks.Where(item => item.Source == _reference && item.Indication.Equals("PdfAbstract")).Any();
                                                break;
                                            case ReferencePropertyId.TableOfContents:
                                                chainButton.Visible = Project.EntityLinks.Where(item => item.Source == _reference && item.Indication.Equals("PdfTableOfContents", StringComparison.Ordinal)).Any();
                                                break;
                                            default:
                                                break;
                                        }
                                    }
                                }
                            }
                            #endregion

                            #region Shorttitle
                            else if (record.Trigger.Property == ReferencePropertyDescriptor.ShortTitle)
                            {
                                referenceLabel.Text = _reference.ToString();
                                // A short-title change updates both the reference label and the
                                // form's caption text.
                                LocalizeFormText();

                            }
                            #endregion

                            #region Other
                            else if (record.Trigger.Property == _property)
                                Reset();
                            #endregion
                        }
                        break;
                    case CollectionChangeType.Clearing:

                        if (e.HasRecords == false)
                            return;
                        // Clearing closes the form only when the cleared records include this
                        // form's reference. The timer is stopped and _dirty cleared first, as in
                        // the removal case.
                        if (e.Records.Any(record => record.Item == _reference))
                        {
                            autoSaveTimer.Stop();
                            _dirty = false;
                            Close();
                        }
                        break;
                }
            }
            catch (Exception ex) { Telemetry.TrackException(ex, SeverityLevel.Error, ExceptionFlow.Handled, default); }
        }

        #region referenceLabel_LinkClicked
        private void referenceLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // Makes the main form show this reference and brings that form to the front. The
                // cursor is set back to Default in finally rather than to any earlier cursor.
                this.Cursor = Cursors.WaitCursor;
                this.ProjectShell.PrimaryMainForm.ActiveReference = _reference;
                Program.ActivateForm(this.ProjectShell.PrimaryMainForm);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }
        #endregion

        private void startTimer_Tick(object sender, EventArgs e)
        {
            // The timer stops itself on the first tick, so each start notifies the add-ons once.
            startTimer.Stop();

            // Each add-on in AddOns gets this form through OnHostingFormLoaded.
            foreach (var item in AddOns)
                item.OnHostingFormLoaded(this);
        }

        #region toolbarsManager_AfterToolEnterEditMode
        private void toolbarsManager_AfterToolEnterEditMode(object sender, AfterToolEnterEditModeEventArgs e)
        {
            // When a font box enters edit mode, its whole text is selected, so typing replaces the
            // current value instead of inserting into it.
            if (e.Tool.Key.Equals("FormatFontName", StringComparison.OrdinalIgnoreCase))
            {
                FontNameTool.SelectionStart = 0;
                FontNameTool.SelectionLength = FontNameTool.Text.Length;
            }
            else if (e.Tool.Key.Equals("FormatFontSize", StringComparison.OrdinalIgnoreCase))
            {
                FontSizeTool.SelectionStart = 0;
                FontSizeTool.SelectionLength = FontSizeTool.Text.Length;
            }
        }
        #endregion

        #region toolbarsManager_ToolKeyDown
        private void toolbarsManager_ToolKeyDown(object sender, ToolKeyEventArgs e)
        {
            if (e.Handled)
                return;
            // Enter in either font box marks the key as handled and runs the command named by the
            // tool's key. That applies the typed font name or size to the editor selection; all
            // other keys are left to the toolbar.
            if (e.Tool.Key.Equals("FormatFontName", StringComparison.OrdinalIgnoreCase) ||
                e.Tool.Key.Equals("FormatFontSize", StringComparison.OrdinalIgnoreCase))
            {
                switch (e.KeyCode)
                {
                    case Keys.Return:
                        e.Handled = true;
                        PerformCommand(e.Tool.Key, null);
                        break;

                    default:
                        break;
                }
            }
        }
        #endregion

        #region wordProcessor_Modified
        private void wordProcessor_Modified(object Sender)
        {
            // The timestamp gives autosave its two-second quiet period after the last edit, and
            // _dirty marks the text as unsaved.
            _lastRtfEditorModified = DateTime.Now;
            _dirty = true;
        }
        #endregion

        #region wordProcessor_UpdateToolbar
        private void wordProcessor_UpdateToolbar(object Sender)
        {
            // The flag is only set here; this handler never clears it.
            _gotUpdateToolbarsEventFromWordProcessor = true;
        }
        #endregion

        #endregion
        #endregion
    }
}
