/*
 * Edits one knowledge item's text in a form that can run on its own or as an in-place editor,
 * shown when InplaceEditorParent is set. Toolbar drop-down hooks refresh menu state just before a
 * menu opens, reading from the word processor, the spell engine and the working item. While they
 * set checked states or visibility they switch off toolbar events, so no command runs as a side
 * effect. Closing stops the autosave timer, asks to save dirty changes in read-write projects and
 * restarts the timer if the close is cancelled. Flags shared across handlers are _containsCursor
 * (set on drop-down, cleared on closeup), _refreshLanguageMenu (set on deactivate, used by the
 * spell-check menu) and _inPlaceEditorClosing, which guards against re-entry.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.UltraWinToolbars;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi;
using ZenlaNia.Controls;
using ZenlaNia.Controls.WordProcessor;
using ZenlaNia.Resources;
using Keyword = ZenlaNia.Citavi.Keyword;

namespace ZenlaNia.Citavi.Shell
{
    public partial class KnowledgeItemTextForm : ProjectShellForm, ICitaviEntityDataForm, IMessageFilter
    {
        #region Fields

        private bool _gotUpdateToolbarsEventFromWordProcessor;
        /// <summary>
        /// Read by OnClosing: when set, the word processor's RTF is copied into the working item
        /// and the user is asked to save, or the item is saved silently during system shutdown.
        /// </summary>
        private bool _dirty;
        /// <summary>
        /// True only while the spell-check menu is being filled and its selection set, and cleared
        /// in a finally block so an exception cannot leave it set.
        /// </summary>
        private bool _eventsSuspended;
        private bool _isNew;
        /// <summary>
        /// Menu visibility for the File menu is decided from this item's reference and quotation
        /// type, not from the working copy.
        /// </summary>
        private KnowledgeItem _originalKnowledgeItem;
        /// <summary>
        /// The copy being edited: quotation type, core statement update type and the RTF text
        /// written on close are all read from or written to this object.
        /// </summary>
        private KnowledgeItem _workingKnowledgeItem;

        private ZenlaNia.Citavi.Category _inheritCategory;
        private ZenlaNia.Citavi.Group _inheritGroup;
        private Keyword _inheritKeyword;
        private KnowledgeItem _inheritFromKnowledgeItem;
        private KnowledgeItemFormInheritType _inheritType;
        private IEnumerable<Annotation> _sourceAnnotations;

        /// <summary>
        /// Set by every tool drop-down and cleared only when one of the five context and
        /// quotation-type menus closes up.
        /// </summary>
        private bool _containsCursor;
        private bool _warningsShown;
        private bool _inPlaceEditorClosing;
        /// <summary>
        /// Guards the in-place editor's Ctrl+Enter and Escape paths against re-entry; each path
        /// saves the previous value and restores it in a finally block.
        /// </summary>
        private bool _inPlaceEditorLoading;
        private bool _isAnySelected;
        private bool _showQuickReference;
        private bool _resetRunning;
        /// <summary>
        /// Holds the suggestion info taken when the word processor's context menu last opened with
        /// a word under the cursor; it is not cleared when a later opening finds none.
        /// </summary>
        private SpellSuggestionInfo _spellCheckedWordInfo;
        private Annotation _annotation;
        private bool _messageFilterAdded;
        private bool _observingProjectGroups;
        private bool _observingProjectKeywords;
        private bool _observingProjectReferences;
        private bool _observingProjectThoughts;
        private bool _observingWorkingKnowledgeItem;
        private bool _observingOriginalKnowledgeItem;
        private bool _wordProcessorEntered;
        #endregion

        #region Controls

        private System.Windows.Forms.Panel contentPanel;
        private ZenlaNia.Controls.Button cancelledButton;
        private ZenlaNia.Controls.Button okButton;
        /// <summary>
        /// Its EventManager is switched off around code that sets tool state, so setting Checked,
        /// Visible or SelectedItemIndex raises no tool events.
        /// </summary>
        private ZenlaNia.Controls.ToolbarsManager toolbarsManager;
        private ZenlaNia.Citavi.Shell.Controls.Help.CitaviHelpBox helpBox;
        private ZenlaNia.Controls.TextEditor coreStatementEditor;
        private ZenlaNia.Controls.Label categoriesLabel;
        private ZenlaNia.Citavi.Shell.Controls.Editors.CitaviCategoryTextEditor categoriesEditor;
        private ZenlaNia.Controls.Label pageRangeLabel;
        private ZenlaNia.Controls.TextEditor pageRangeEditor;
        private ZenlaNia.Controls.Label coreStatementLabel;
        private ZenlaNia.Controls.Label textLabel;
        private ZenlaNia.Controls.WordProcessor.WordProcessorControlEx wordProcessor;
        private System.Windows.Forms.Panel paddingPanel;
        private ZenlaNia.Controls.Label referenceLabel;
        private ZenlaNia.Controls.Label quotationTypeLabel;
        /// <summary>
        /// Stopped at the start of OnClosing and started again on every path where the close ends
        /// up cancelled.
        /// </summary>
        private System.Windows.Forms.Timer autoSaveTimer;
        private ZenlaNia.Controls.TextEditor keywordsEditor;
        private ZenlaNia.Controls.Label keywordsLabel;
        private System.ComponentModel.IContainer components;
        #endregion

        #region _KnowledgeItemForm_Toolbars_Dock_Area_Left

        private UltraToolbarsDockArea _KnowledgeItemForm_Toolbars_Dock_Area_Left;
        private UltraToolbarsDockArea _KnowledgeItemForm_Toolbars_Dock_Area_Right;
        private UltraToolbarsDockArea _KnowledgeItemForm_Toolbars_Dock_Area_Top;
        private UltraToolbarsDockArea _KnowledgeItemForm_Toolbars_Dock_Area_Bottom;
        private ZenlaNia.Controls.TextEditor quotationTypeEditor;
        private System.Windows.Forms.Timer focusTimer;
        private ZenlaNia.Controls.MenuButton3 openInWindowButton;
        private ZenlaNia.Controls.MenuButton3 quotationTypeButton;
        private ZenlaNia.Controls.TextEditor referenceEditor;
        private ZenlaNia.Controls.MenuButton3 chainButton;
        private ZenlaNia.Controls.MenuButton3 categoriesButton;
        private ZenlaNia.Controls.MenuButton3 keywordsButton;
        private System.Windows.Forms.ToolTip toolTip1;
        private ZenlaNia.Controls.MenuButton3 okButton2;
        private ZenlaNia.Controls.MenuButton3 groupsButton;
        private ZenlaNia.Controls.TextEditor groupsEditor;
        private ZenlaNia.Controls.Label groupsLabel;
        private ZenlaNia.Controls.MenuButton3 createdModifedInfoMenuButton;
        #endregion

        #region Properties

        /// <summary>
        /// In in-place editor mode one extra extended window style bit is OR-ed into the base
        /// parameters; otherwise the base parameters are returned unchanged.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                var cp = base.CreateParams;
                if (InplaceEditorParent != null)
                {
                    cp.ExStyle |= 0x80;
                }
                return cp;
            }
        }

        #endregion

        #region Event Invocators

        /// <summary>
        /// Clears _containsCursor when one of the five listed menus closes up, undoing the flag
        /// that OnBeforeToolDropDown set when it opened; other menus leave it set.
        /// </summary>
        protected override void OnAfterToolCloseup(ToolDropdownEventArgs e)
        {
            switch (e.Tool.Key)
            {
                case "WordProcessorContextMenu":
                case "WordProcessorContextMenuReadOnly":
                case "CoreStatementEditorContextMenu":
                case "CategoriesEditorContextMenu":
                case "QuotationTypeMenu":
                    _containsCursor = false;
                    break;
            }

            // Font name and font size tools are applied only when their drop-down closes, matched
            // case-insensitively and run through PerformCommand with a null argument; base
            // handling still runs afterwards.
            if (e.Tool.Key.Equals("FormatFontName", StringComparison.OrdinalIgnoreCase) || e.Tool.Key.Equals("FormatFontSize", StringComparison.OrdinalIgnoreCase))
            {
                PerformCommand(e.Tool.Key, null);
            }

            base.OnAfterToolCloseup(e);
        }

        /// <summary>
        /// Only the Delete shortcut is examined: it is cancelled while the categories editor is the
        /// active control, so the toolbar's Delete tool does not run there, and every other
        /// shortcut passes through.
        /// </summary>
        protected override void OnBeforeShortcutKeyProcessed(BeforeShortcutKeyProcessedEventArgs e)
        {
            switch (e.Tool.Key)
            {
                case "Delete":
                    e.Cancel = ActiveControl == categoriesEditor;
                    break;

            }
        }

        protected override void OnBeforeToolDropDown(BeforeToolDropdownEventArgs e)
        {
            // Set for every menu, including those with no case below; only the closeup handler
            // clears it.
            _containsCursor = true;

            // Only a resolved ReadWrite permission counts as editable; any other value disables
            // the spell-suggestion entries and the new-comment entry below.
            bool isEditable = Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;

            switch (e.Tool.Key)
            {
                case "CategoriesEditorContextMenu":
                    categoriesEditor.Focus();
                    break;

                case "CoreStatementEditorContextMenu":
                    try
                    {
                        coreStatementEditor.Focus();

                        // Events are off only while visibility is set; the finally block turns
                        // them back on unconditionally, unlike the View and Table menus, which
                        // restore the earlier value.
                        toolbarsManager.EventManager.AllEventsEnabled = false;
                        // The entry is offered only when the working item's core statement update
                        // type is Automatic.
                        toolbarsManager.Tools["GenerateCoreStatementAutomatically"].SharedProps.Visible = _workingKnowledgeItem.CoreStatementUpdateType == UpdateType.Automatic;
                    }
                    finally
                    {
                        toolbarsManager.EventManager.AllEventsEnabled = true;
                    }
                    break;

                case "FileMenu":
                    // A new comment on a quotation is offered only when the project is editable,
                    // the original item has a reference and the item is not itself a comment.
                    var enabled = isEditable && _originalKnowledgeItem.Reference != null && _originalKnowledgeItem.QuotationType != QuotationType.Comment;

                    toolbarsManager.Tools["NewCommentOnQuotation"].SharedProps.Visible = enabled;
                    break;

                case "GroupsEditorContextMenu":
                    groupsEditor.Focus();
                    break;

                case "KeywordsEditorContextMenu":
                    keywordsEditor.Focus();
                    break;

                case "PageRangeEditorContextMenu":
                    pageRangeEditor.Focus();
                    break;

                case "QuotationTypeMenu":
                    try
                    {
                        toolbarsManager.EventManager.AllEventsEnabled = false;

                        // Checks the state button matching the current type; any type not listed,
                        // including direct quotation, falls to the direct-quotation button.
                        switch (_workingKnowledgeItem.QuotationType)
                        {
                            case QuotationType.Comment:
                                ((StateButtonTool)toolbarsManager.Tools["QuotationTypeComment"]).Checked = true;
                                break;

                            case QuotationType.IndirectQuotation:
                                ((StateButtonTool)toolbarsManager.Tools["QuotationTypeIndirectQuotation"]).Checked = true;
                                break;

                            case QuotationType.QuickReference:
                                ((StateButtonTool)toolbarsManager.Tools["QuotationTypeQuickReference"]).Checked = true;
                                break;

                            case QuotationType.Summary:
                                ((StateButtonTool)toolbarsManager.Tools["QuotationTypeSummary"]).Checked = true;
                                break;

                            default:
                                ((StateButtonTool)toolbarsManager.Tools["QuotationTypeDirectQuotation"]).Checked = true;
                                break;
                        }
                    }
                    finally
                    {
                        toolbarsManager.EventManager.AllEventsEnabled = true;
                    }
                    break;

                case "WordProcessorContextMenu":
                    // When not editable or spell checking is off, the method returns here, so the
                    // suggestion entries keep their last state and base.OnBeforeToolDropDown is
                    // not called.
                    if (!isEditable || !Program.Settings.ProofingTools.IsSpellCheckEnabled) return;

                    try
                    {
                        // BeginUpdate pairs with the EndUpdate in the finally block, so the menu
                        // is rebuilt in one batch even if an exception is thrown.
                        toolbarsManager.BeginUpdate();

                        SpellSuggestionInfo suggestionInfo = wordProcessor.Editor.GetSpellSuggestionInfo();

                        // With no word under the cursor, or no suggestion list, both the inline
                        // list and the overflow submenu are hidden.
                        if (suggestionInfo == null || suggestionInfo.Suggestions == null)
                        {
                            toolbarsManager.Tools["SpellSuggestions"].SharedProps.Visible = false;
                            toolbarsManager.Tools["SpellSuggestions2Menu"].SharedProps.Visible = false;
                        }
                        else
                        {
                            var list = toolbarsManager.Tools["SpellSuggestions"] as ListTool;
                            list.ListToolItems.Clear();

                            // Up to five suggestions go straight into the main list and the
                            // submenu is hidden; with six or more, the first three stay inline and
                            // the rest move to the overflow submenu. For example, eight
                            // suggestions give three inline items and five submenu items.
                            if (suggestionInfo.Suggestions.Count < 6)
                            {
                                foreach (string suggestion in suggestionInfo.Suggestions)
                                {
                                    ListToolItem item = list.ListToolItems.Add(
                                                                null,
                                                                suggestion.ToToolbarString());
                                    // Each item carries the whole suggestion info rather than its
                                    // own word, so whoever handles the click knows which
                                    // misspelled word to replace.
                                    item.Tag = suggestionInfo;
                                }

                                toolbarsManager.Tools["SpellSuggestions2Menu"].SharedProps.Visible = false;
                            }
                            else
                            {
                                for (int i = 0; i < 3; i++)
                                {
                                    ListToolItem item = list.ListToolItems.Add(
                                                                null,
                                                                suggestionInfo.Suggestions[i].ToToolbarString());
                                    item.Tag = suggestionInfo;
                                }

                                var list2 = toolbarsManager.Tools["SpellSuggestions2"] as ListTool;
                                list2.ListToolItems.Clear();

                                for (int i = 3; i < suggestionInfo.Suggestions.Count; i++)
                                {
                                    ListToolItem item = list2.ListToolItems.Add(
                                                                null,
                                                                suggestionInfo.Suggestions[i].ToToolbarString());
                                    item.Tag = suggestionInfo;
                                }

                                toolbarsManager.Tools["SpellSuggestions2Menu"].SharedProps.Visible = true;
                            }

                            list.SharedProps.Visible = true;
                        }

                        // Runs whenever a word was found, even when it had no suggestions, so the
                        // add-word entry can still be captioned and shown.
                        if (suggestionInfo != null)
                        {
                            _spellCheckedWordInfo = suggestionInfo;

                            string wordCaption = suggestionInfo.Word.ToToolbarString();
                            var list = toolbarsManager.Tools["SpellSuggestions"] as ListTool;

                            toolbarsManager.Tools["SpellCheckAddWord"].SharedProps.Caption = ControlTexts.KnowledgeItemTextForm_spellCheckAddWord.FormatString(wordCaption);

                            // The add-word entry shows when the list is empty or no item's text
                            // matches the word exactly. For example, for the word teh with
                            // suggestions the and ten it is shown; if teh itself were listed it
                            // would be hidden.
                            toolbarsManager.Tools["SpellCheckAddWord"].SharedProps.Visible =
                                !list.ListToolItems.Cast<ListToolItem>().Any() ||
                                !list.ListToolItems.Cast<ListToolItem>().Any(item => item.Text.Equals(suggestionInfo.Word, StringComparison.Ordinal));
                        }
                        else if (toolbarsManager.Tools["SpellcheckAddWord"].SharedProps.Visible)
                        {
                            toolbarsManager.Tools["SpellcheckAddWord"].SharedProps.Visible = false;
                        }
                    }
                    finally
                    {
                        toolbarsManager.EndUpdate();
                    }
                    break;

                case "SpellCheckMenu":
                    // Returns, skipping base handling, when the tool is missing or is not a
                    // ListTool.
                    var languageList = toolbarsManager.Tools["LanguageList"] as ListTool;
                    if (languageList == null)
                    {
                        return;
                    }
                    try
                    {
                        // Events are suppressed so that setting SelectedItemIndex and the Checked
                        // state below raises no tool events; the finally block restores both the
                        // flag and the events.
                        _eventsSuspended = true;
                        toolbarsManager.EventManager.AllEventsEnabled = false;

                        // The language list is rebuilt only on the first opening after the form
                        // deactivates; the flag is cleared before the rebuild, so a failure during
                        // the rebuild is not retried until the next deactivation.
                        if (_refreshLanguageMenu)
                        {
                            _refreshLanguageMenu = false;
                            try
                            {
                                toolbarsManager.BeginUpdate();

                                languageList.ListToolItems.Clear();

                                Program.SpellEngine.Refresh();
                                List<CultureInfo> availableCultures = Program.SpellEngine.GetAvailableCultures();

                                List<CultureInfo> favorites = Program.Settings.ProofingTools.GetFavoriteSpellCheckCultures();
                                // Items follow the favorites' order, keyed by culture name and
                                // captioned with the display name; favorites the engine does not
                                // report as available are left out.
                                foreach (CultureInfo ci in favorites)
                                {
                                    if (availableCultures.Contains(ci))
                                    {
                                        languageList.ListToolItems.Add(ci.Name, ci.DisplayName, false);
                                    }
                                }
                            }
                            finally
                            {
                                toolbarsManager.EndUpdate();
                            }
                        }

                        // The caption offers the opposite of the current global spell-check
                        // setting.
                        toolbarsManager.Tools["SwitchSpellCheck"].SharedProps.Caption = Program.Settings.ProofingTools.IsSpellCheckEnabled ? Resources.Tools.TurnOffSpellCheck : Resources.Tools.TurnOnSpellCheck;
                        // A selection marked as not to be spell checked shows no language and the
                        // no-spell-check button checked.
                        if (wordProcessor.Editor.Selection.NoSpellCheck)
                        {
                            languageList.SelectedItemIndex = -1;
                            ((StateButtonTool)toolbarsManager.Tools["NoSpellCheckForSelection"]).Checked = true;
                        }
                        else
                        {
                            ((StateButtonTool)toolbarsManager.Tools["NoSpellCheckForSelection"]).Checked = false;
                            var culture = wordProcessor.Editor.Selection.Culture;
                            // Stays -1 when the selection has no culture or its culture is not
                            // among the listed favorites; item keys are compared ordinally with
                            // the culture name.
                            int languageItemIndex = -1;
                            if (culture != null)
                            {
                                foreach (ListToolItem li in languageList.ListToolItems)
                                {
                                    if (li.Key.Equals(culture.Name, StringComparison.Ordinal))
                                    {
                                        languageItemIndex = li.Index;
                                        break;
                                    }
                                }
                            }
                            // The index is written only when it differs. When it already equals
                            // -1, the list is set to -1 again and the no-spell-check button is
                            // checked.
                            if (languageList.SelectedItemIndex != languageItemIndex)
                            {
                                languageList.SelectedItemIndex = languageItemIndex;
                            }
                            else if (languageItemIndex == -1)
                            {
                                languageList.SelectedItemIndex = -1;
                                ((StateButtonTool)toolbarsManager.Tools["NoSpellCheckForSelection"]).Checked = true;
                            }
                        }
                    }
                    finally
                    {
                        toolbarsManager.EventManager.AllEventsEnabled = true;
                        _eventsSuspended = false;
                    }
                    break;

                case "ViewMenu":
                    // Keeps the caller's event state and puts it back afterwards instead of
                    // forcing events on.
                    bool allEvents = toolbarsManager.EventManager.AllEventsEnabled;
                    try
                    {
                        toolbarsManager.EventManager.AllEventsEnabled = false;
                        ((StateButtonTool)toolbarsManager.Tools["ViewRuler"]).Checked = wordProcessor.Editor.TerMenuSelect2(680);
                        ((StateButtonTool)toolbarsManager.Tools["ViewShowHiddenText"]).Checked = wordProcessor.Editor.TerMenuSelect2(686);
                        ((StateButtonTool)toolbarsManager.Tools["ViewShowParagraphMarker"]).Checked = wordProcessor.Editor.TerMenuSelect2(692);
                    }
                    finally
                    {
                        toolbarsManager.EventManager.AllEventsEnabled = allEvents;
                    }
                    break;

                case "TableMenu":
                    allEvents = toolbarsManager.EventManager.AllEventsEnabled;
                    try
                    {
                        toolbarsManager.EventManager.AllEventsEnabled = false;
                        ((StateButtonTool)toolbarsManager.Tools["TableGridLines"]).Checked = wordProcessor.Editor.TerMenuSelect2(699);
                    }
                    finally
                    {
                        toolbarsManager.EventManager.AllEventsEnabled = allEvents;
                    }
                    break;
            }
            // Reached for every menu except the spell-check early returns above.
            base.OnBeforeToolDropDown(e);
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            try
            {
                // In in-place mode a close request never closes the form; it is cancelled and
                // turned into CloseInplaceEditor.
                if (InplaceEditorParent != null)
                {
                    e.Cancel = true;
                    CloseInplaceEditor();
                    return;
                }
                try
                {
                    // Stopped first so an autosave cannot run while the save prompt is open.
                    autoSaveTimer.Stop();

                    // Bei Crash ist KI null
                    if (_workingKnowledgeItem == null)
                    {
                        base.OnClosing(e);
                        return;
                    }

                    // Each step of the permission chain is null-checked; outside a read-write
                    // project, changes are dropped without a prompt.
                    if (Project != null && Project.DesktopProjectConfiguration != null && Project.DesktopProjectConfiguration.Permissions != null && Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite)
                    {
                        if (_dirty)
                        {
                            // The editor's current RTF is copied into the working item before any
                            // save, so the saved text matches what is on screen.
                            _workingKnowledgeItem.TextRtf = wordProcessor.Editor.Rtf;

                            // During system shutdown the item is saved without asking.
                            if (SystemShutdown)
                            {
                                Save(false);
                            }
                            else
                            {
                                var result = MessageBox.Show(this, Resources.Strings.SaveChanges, ProductName, MessageBoxButtons.YesNoCancel);

                                switch (result)
                                {
                                    case DialogResult.Yes:

                                        // A failed save cancels the close, flags a shell-wide
                                        // close as cancelled and restarts autosave, the same as
                                        // choosing Cancel.
                                        if (!Save(true))
                                        {
                                            e.Cancel = true;
                                            if (ProjectShell.Closing)
                                                ProjectShell.ClosingCancelled = true;
                                            autoSaveTimer.Start();
                                        }
                                        break;

                                    case DialogResult.No:
                                        break;

                                    case DialogResult.Cancel:
                                        e.Cancel = true;
                                        if (ProjectShell.Closing)
                                            ProjectShell.ClosingCancelled = true;
                                        autoSaveTimer.Start();
                                        break;
                                }
                            }
                        }
                    }

                    // The word processor is unregistered from the spell engine only when the close
                    // goes ahead.
                    if (!e.Cancel)
                        if (Program.SpellEngine != null) Program.SpellEngine.Unregister(wordProcessor);
                }
                finally
                {
                    // Base closing runs in every case that gets past the in-place check, including
                    // the early return for a null working item.
                    base.OnClosing(e);
                }
            }
            catch (Exception ex)
            {
                // Exceptions are recorded and swallowed; whether the form closes then depends only
                // on e.Cancel as set so far.
                ex.TrackException();
            }
        }

        protected override void OnCreateControl()
        {
            // In in-place mode the form starts fully transparent and, once created, fades in
            // through Fade.
            if (InplaceEditorParent != null)
            {
                Opacity = 0;
            }
            base.OnCreateControl();
            if (InplaceEditorParent != null)
            {
                Fade(2, 1);
            }
        }

        protected override void OnDeactivate(EventArgs e)
        {
            // Marks the spell-check language list for a rebuild, which includes refreshing the
            // spell engine, the next time that menu opens.
            _refreshLanguageMenu = true;

            base.OnDeactivate(e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            switch (e.KeyData)
            {
                // Ctrl+Enter acts only in in-place mode: it validates, saves, and closes the
                // in-place editor only if the save succeeds; a failed save leaves the editor open.
                case (Keys.Control | Keys.Enter):
                    if (InplaceEditorParent != null)
                    {
                        // A nested press during closing returns at once, skipping base key
                        // handling.
                        if (_inPlaceEditorClosing) return;

                        var inPlaceEditorClosing = _inPlaceEditorClosing;
                        try
                        {
                            _inPlaceEditorClosing = true;
                            e.Handled = true;

                            Validate();

                            if (!Save(true)) return;

                            CloseInplaceEditor();
                        }
                        finally
                        {
                            _inPlaceEditorClosing = inPlaceEditorClosing;
                        }

                    }
                    break;
            }

            // KeyCode ignores modifiers, so Shift+Escape or Ctrl+Escape also closes the form; in
            // in-place mode OnClosing turns this into CloseInplaceEditor.
            switch (e.KeyCode)
            {
                case Keys.Escape:
                    e.Handled = true;
                    // A repeated Escape while already closing returns without reaching
                    // base.OnKeyDown.
                    if (_inPlaceEditorClosing) return;
                    var inPlaceEditorClosing = _inPlaceEditorClosing;
                    try
                    {
                        _inPlaceEditorClosing = true;
                        Close();
                    }
                    finally
                    {
                        _inPlaceEditorClosing = inPlaceEditorClosing;
                    }

                    break;
            }

            base.OnKeyDown(e);
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            //Suppress the beep of the escape key
            if (e.KeyChar == 27) e.Handled = true;
            // Base handling still runs but sees the Escape key press already marked as handled.
            base.OnKeyPress(e);
        }

        #endregion
    }
}
