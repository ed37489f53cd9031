/*
 * Handles the preview control's toolbar events and its browser text search. Shortcut keys are
 * allowed only while the focus is inside the control, and further limited by the active preview
 * type. Tool clicks are passed to PerformCommand by tool key. Just before a menu drops down, its
 * child tools get fresh captions, visibility and enabled state from settings, permissions and
 * IsCommandEnabled. InitializeWebView2Search injects a script into the WebView2 page that
 * highlights matches and returns their count and context snippets. The C# side parses that result
 * by hand into _totalSearchResults, _currentSearchResultIndex and browserSearchResultsListBox,
 * then moves to the first match.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Forms.Integration;
using ZenlaNia;
using ZenlaNia.Citavi;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Citavi.Composition;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Controls;
using ZenlaNia.Logging;
using ZenlaNia.Pdf;
using ZenlaNia.WordProcessing;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinToolbars;
using Microsoft.Web.WebView2.Core;
using ZenlaNia.ApplicationInsights;
using WinFormsCursors = System.Windows.Forms.Cursors;
namespace ZenlaNia.Citavi.Shell.Controls.Preview
{
    public partial class PreviewControl : CitaviUserControl, IObserveChildControls
    {
        #region Methods
        #region Events
        #region ToolbarsManager

        /// <summary>
        /// Checks run in order: first whether the control contains the focus, then a
        /// per-preview-type check; preview types without a case are let through with no further
        /// check.
        /// </summary>
        private void toolbarsManager_BeforeShortcutKeyProcessed(object sender, BeforeShortcutKeyProcessedEventArgs e)
        {
            // Disallow all shortcuts when this control does not have the focus.
            if (!ContainsFocus)
            {
                // Setting Cancel stops the toolbars manager from running the tool bound to this
                // shortcut, so another control on the form can handle the keys instead.
                e.Cancel = true;
                return;
            }

            switch (this.ActivePreviewType)
            {
                // Both citation preview types fall through to the Browser case, so they also need
                // the WebView2 to hold the focus before a shortcut can run.
                case PreviewType.TextEntryCitation:
                case PreviewType.FootnoteEntryCitation:
                case PreviewType.Browser:
                    // When the Browser preview is active, only allow shortcut keys (Ctrl+C) when the WebView2 has focus.
                    // This ensures that keyboard shortcuts work correctly in Browser preview.
                    if (!_webView2Browser.ContainsFocus)
                    {
                        e.Cancel = true;
                        return;
                    }
                    break;
                // The PDF viewer decides per resolved shortcut whether it may run; if no viewer
                // exists the shortcut is always cancelled. Both paths return, so nothing after the
                // switch runs for PDF.
                case PreviewType.Pdf:
                    {
                        // When the Pdf preview is active, only allow shortcut keys when the PDF viewer has focus.
                        if (_pdfViewControl == null || !_pdfViewControl.AllowShortcuts(e.Tool.ShortcutResolved))
                            e.Cancel = true;
                        return;
                    }
            }
        }

        #region Events/toolbarsManager_ToolClick
        /// <summary>
        /// Being async void, the handler returns to the toolbar at the first await, and an
        /// exception from PerformCommand is raised on the UI synchronization context, not passed
        /// back to the toolbar.
        /// </summary>
        private async void toolbar_ToolClick(object sender, ToolClickEventArgs e) => await PerformCommand(e.Tool.Key);
        #endregion

        /// <summary>
        /// Recomputes the state of the tools inside a menu just before it opens, so they reflect
        /// the current editor, permissions and selection rather than values set when the menu was
        /// built.
        /// </summary>
        private void toolbarsManager_BeforeToolDropdown(object sender, BeforeToolDropdownEventArgs e)
        {
            // Check whether the use has write permissions.
            var hasWritePermissions = this.HasWritePermissions;

            // A tool key that is not a PreviewCommand name becomes null and matches no case, so
            // those dropdowns open unchanged.
            switch (Enum.TryParse(e.Tool.Key, out PreviewCommand command) ? command : (PreviewCommand?)null)
            {
                #region CitationPlaceholderMenu
                // Captions and icons of the placeholder tools follow Program.PreferredTextEditor;
                // CopyPlaceholder is hidden only when that editor is the Microsoft Word toolbar
                // add-in.
                case PreviewCommand.CitationPlaceholderMenu:
                    toolbarsManager.Tools["InsertPlaceholder"].SharedProps.Caption = AddressableTextEditorUtility.GetCaptionInsertPlaceholder(Program.PreferredTextEditor).ToToolbarString();
                    toolbarsManager.Tools["InsertPlaceholder"].SharedProps.AppearancesSmall.Appearance.Image = Program.PreferredTextEditor.InTextIcon;
                    toolbarsManager.Tools["InsertPlaceholderAsFootnote"].SharedProps.Caption = AddressableTextEditorUtility.GetCaptionInsertPlaceholderAsFootnote(Program.PreferredTextEditor).ToToolbarString();
                    toolbarsManager.Tools["InsertPlaceholderAsFootnote"].SharedProps.AppearancesSmall.Appearance.Image = Program.PreferredTextEditor.FootnoteIcon;
                    toolbarsManager.Tools["CopyPlaceholder"].SharedProps.Visible = Program.PreferredTextEditor.EditorType != AddressableTextEditorType.MicrosoftWordToolbarAddIn;
                    break;
                #endregion
                #region KnowledgeOrganizerPreviewContextMenu
                // In this menu each tool's visibility equals its enabled state, so unavailable
                // commands are hidden rather than shown greyed out.
                case PreviewCommand.KnowledgeOrganizerPreviewContextMenu:
                    toolbarsManager.Tools[PreviewCommand.NewCommentOnQuotation].SharedProps.Visible = IsCommandEnabled(PreviewCommand.NewCommentOnQuotation);
                    toolbarsManager.Tools[PreviewCommand.Delete].SharedProps.Visible = IsCommandEnabled(PreviewCommand.Delete);
                    toolbarsManager.Tools[PreviewCommand.EditItem].SharedProps.Visible = IsCommandEnabled(PreviewCommand.EditItem);
                    toolbarsManager.Tools[PreviewCommand.BatchApplyGroups].SharedProps.Visible = IsCommandEnabled(PreviewCommand.BatchApplyGroups);
                    toolbarsManager.Tools[PreviewCommand.BatchApplyKeywords].SharedProps.Visible = IsCommandEnabled(PreviewCommand.BatchApplyKeywords);
                    toolbarsManager.Tools[PreviewCommand.BatchAssignCategories].SharedProps.Visible = IsCommandEnabled(PreviewCommand.BatchAssignCategories);
                    toolbarsManager.Tools[PreviewCommand.CitationPlaceholderMenu].SharedProps.Visible = IsCommandEnabled(PreviewCommand.CitationPlaceholderMenu);
                    toolbarsManager.Tools[PreviewCommand.OpenAssignedReference].SharedProps.Visible = IsCommandEnabled(PreviewCommand.OpenAssignedReference);
                    toolbarsManager.Tools[PreviewCommand.OpenAssignedReferenceInNewWindow].SharedProps.Visible = IsCommandEnabled(PreviewCommand.OpenAssignedReferenceInNewWindow);
                    break;
                #endregion
                #region MoreMenu
                // Nothing in this menu needs refreshing before it opens.
                case PreviewCommand.MoreMenu:
                    break;
                #endregion
                #region PdfContextMenu
                case PreviewCommand.PdfContextMenu:
                    // QuoteAbstract and QuoteTableOfContents copy whatever visibility
                    // QuoteAbstractMenu has at this moment, so that tool's visibility must already
                    // be current when the PDF context menu opens.
                    var quoteAbstractMenuVisible = toolbarsManager.Tools[PreviewCommand.QuoteAbstractMenu].SharedProps.Visible;
                    toolbarsManager.Tools[PreviewCommand.QuoteAbstract].SharedProps.Visible = quoteAbstractMenuVisible;
                    toolbarsManager.Tools[PreviewCommand.QuoteTableOfContents].SharedProps.Visible = quoteAbstractMenuVisible;
                    // These helpers run with toolbar events still enabled, unlike the ToolsMenu
                    // case below.
                    UpdateToolsCopyAndMoveToProject();
                    UpdateTool_PdfContextMenuOpen();
                    UpdateToolSaveCopyAs();
                    break;
                #endregion
                #region ReferenceQuotationsPreviewContextMenu
                // Unlike the knowledge organizer menu, write permission decides visibility and
                // IsCommandEnabled decides the enabled state: read-only users do not see the
                // editing tools, while users who can write see them, possibly greyed out.
                case PreviewCommand.ReferenceQuotationsPreviewContextMenu:
                    toolbarsManager.Tools[PreviewCommand.NewCommentOnQuotation].SharedProps.Visible = hasWritePermissions;
                    toolbarsManager.Tools[PreviewCommand.NewCommentOnQuotation].SharedProps.Enabled = IsCommandEnabled(PreviewCommand.NewCommentOnQuotation);
                    toolbarsManager.Tools[PreviewCommand.Delete].SharedProps.Visible = hasWritePermissions;
                    toolbarsManager.Tools[PreviewCommand.Delete].SharedProps.Enabled = IsCommandEnabled(PreviewCommand.Delete);
                    toolbarsManager.Tools[PreviewCommand.EditItem].SharedProps.Visible = hasWritePermissions;
                    toolbarsManager.Tools[PreviewCommand.EditItem].SharedProps.Enabled = IsCommandEnabled(PreviewCommand.EditItem);
                    toolbarsManager.Tools[PreviewCommand.BatchApplyGroups].SharedProps.Visible = hasWritePermissions;
                    toolbarsManager.Tools[PreviewCommand.BatchApplyGroups].SharedProps.Enabled = IsCommandEnabled(PreviewCommand.BatchApplyGroups);
                    toolbarsManager.Tools[PreviewCommand.BatchApplyKeywords].SharedProps.Visible = hasWritePermissions;
                    toolbarsManager.Tools[PreviewCommand.BatchApplyKeywords].SharedProps.Enabled = IsCommandEnabled(PreviewCommand.BatchApplyKeywords);
                    toolbarsManager.Tools[PreviewCommand.BatchAssignCategories].SharedProps.Visible = hasWritePermissions;
                    toolbarsManager.Tools[PreviewCommand.BatchAssignCategories].SharedProps.Enabled = IsCommandEnabled(PreviewCommand.BatchAssignCategories);
                    // Only the enabled state of the placeholder menu is set here; its visibility
                    // is left as it was.
                    toolbarsManager.Tools[PreviewCommand.CitationPlaceholderMenu].SharedProps.Enabled = IsCommandEnabled(PreviewCommand.CitationPlaceholderMenu);
                    break;
                #endregion
                #region ToolsMenu
                case PreviewCommand.ToolsMenu:
                    try
                    {
                        // Toolbar events are switched off while the helpers below change tool
                        // properties, so those changes do not raise toolbar events back into this
                        // control partway through the refresh.
                        toolbarsManager.EventManager.AllEventsEnabled = false;

                        UpdateToolsCopyAndMoveToProject();
                        UpdateTool_ToolsMenuOpen();
                        UpdateToolExportFile();
                        UpdateToolGoToNextAnnotation();
                        UpdateToolGoToPreviousAnnotation();
                        UpdateToolDrawAnnotations();
                        UpdateToolAiKeyFindings();
                        UpdateToolOpenInBrowser();
                        UpdateToolPrint();
                        UpdateToolSaveCopyAs();
                        UpdateToolSkipPreviewEntryPage();
                    }
                    finally
                    {
                        // Restored in finally so that an exception in any Update helper cannot
                        // leave the toolbars manager with all events disabled.
                        toolbarsManager.EventManager.AllEventsEnabled = true;
                    }
                    break;
                #endregion
                #region ViewMenu
                case PreviewCommand.ViewMenu:
                    {
                        // The caption is picked from one of two resources by whether the knowledge
                        // organizer composition currently uses ShortTitleFullReference handling.
                        var kitfrTool = e.Tool.ToolbarsManager.Tools["KnowledgeItemsSwitchShortTitleFullReference"].SharedProps;
                        var useShortTitleFullTextSwitch = Program.Settings.MainForm.KnowledgeOrganizerPreviewComposition.ReferenceHandling == KnowledgeItemCompositionReferenceHandling.ShortTitleFullReference;

                        kitfrTool.Caption = useShortTitleFullTextSwitch
                            ? Resources.Tools.MainForm_PreviewSwitchShortTitleFullReference_FullReference
                            : Resources.Tools.MainForm_PreviewSwitchShortTitleFullReference_ShortTitle;

                        // Each show/hide tool reads IsRowVisible for one
                        // KnowledgeItemPropertyDescriptor: a visible row gets the Hide caption, a
                        // hidden row gets the Show caption.
                        e.Tool.ToolbarsManager.Tools["ShowHideKnowledgeItemsGroups"].SharedProps.Caption = Program.Settings.MainForm.KnowledgeOrganizerPreviewComposition.IsRowVisible(KnowledgeItemPropertyDescriptor.Groups)
                            ? Resources.Tools.MainForm_PreviewShowHideGroups_Hide
                            : Resources.Tools.MainForm_PreviewShowHideGroups_Show;
                        e.Tool.ToolbarsManager.Tools["ShowHideKnowledgeItemsKeywords"].SharedProps.Caption = Program.Settings.MainForm.KnowledgeOrganizerPreviewComposition.IsRowVisible(KnowledgeItemPropertyDescriptor.Keywords)
                            ? Resources.Tools.MainForm_PreviewShowHideKeywords_Hide
                            : Resources.Tools.MainForm_PreviewShowHideKeywords_Show;
                        e.Tool.ToolbarsManager.Tools["ShowHideKnowledgeItemsCategories"].SharedProps.Caption = Program.Settings.MainForm.KnowledgeOrganizerPreviewComposition.IsRowVisible(KnowledgeItemPropertyDescriptor.Categories)
                            ? Resources.Tools.MainForm_PreviewShowHideCategories_Hide
                            : Resources.Tools.MainForm_PreviewShowHideCategories_Show;
                        e.Tool.ToolbarsManager.Tools["ShowHideKnowledgeItemsCreationText"].SharedProps.Caption = Program.Settings.MainForm.KnowledgeOrganizerPreviewComposition.IsRowVisible(KnowledgeItemPropertyDescriptor.CreatedBy)
                            ? Resources.Tools.MainForm_PreviewShowHideCreationText_Hide
                            : Resources.Tools.MainForm_PreviewShowHideCreationText_Show;
                        e.Tool.ToolbarsManager.Tools["ShowHideKnowledgeItemsModificationText"].SharedProps.Caption = Program.Settings.MainForm.KnowledgeOrganizerPreviewComposition.IsRowVisible(KnowledgeItemPropertyDescriptor.ModifiedBy)
                            ? Resources.Tools.MainForm_PreviewShowHideModificationText_Hide
                            : Resources.Tools.MainForm_PreviewShowHideModificationText_Show;
                        e.Tool.ToolbarsManager.Tools["ShowHideKnowledgeItemsImageDescription"].SharedProps.Caption = Program.Settings.MainForm.KnowledgeOrganizerPreviewComposition.IsRowVisible(KnowledgeItemPropertyDescriptor.ImageDescription)
                            ? Resources.Tools.MainForm_PreviewShowHideImageDescription_Hide
                            : Resources.Tools.MainForm_PreviewShowHideImageDescription_Show;
                    }
                    break;
                    #endregion
            }
        }

        #endregion

        #region WebView2 Search Methods

        /// <summary>
        /// Initializes WebView2 search functionality after navigation completes.
        /// </summary>
        private async Task InitializeWebView2Search()
        {
            // Returns after logging a trace if the browser or its CoreWebView2 is not initialized
            // yet; no highlights, counters or list entries are changed in that case.
            if (_webView2Browser == null || _webView2Browser.CoreWebView2 == null)
            {
                ZenlaNia.ApplicationInsights.Telemetry.TrackTrace("InitializeWebView2Search called but WebView2 not ready");
                return;
            }

            // An empty term also returns early, before the counters and list box are reset, so
            // results from an earlier search stay as they were.
            if (string.IsNullOrEmpty(_currentSearchTerm))
                return;

            // The term is escaped for a single-quoted JavaScript string: backslashes first, so the
            // backslashes added for quotes and line breaks are not doubled again. For example
            // O'Neil becomes O\'Neil. Any exception up to the label update is sent to telemetry
            // and not rethrown.
            try
            {
                // Escape search term for JavaScript
                var escapedSearchTerm = _currentSearchTerm.Replace("\\", "\\\\").Replace("'", "\\'").Replace("\r", "\\r").Replace("\n", "\\n");

                // Execute JavaScript to highlight text
                var script = $@"
                    (function() {{
                        try {{
                            // Remove previous highlights
                            var oldHighlights = document.querySelectorAll('.citavi-search-highlight');
                            oldHighlights.forEach(function(el) {{
                                var parent = el.parentNode;
                                parent.replaceChild(document.createTextNode(el.textContent), el);
                                parent.normalize();
                            }});

                            var searchTerm = '{escapedSearchTerm}';
                            if (!searchTerm) return {{ count: 0, index: 0 }};

                            var matches = [];
                            var currentIndex = 0;

                            // Function to highlight text nodes
                            function highlightTextNode(node, searchText) {{
                                var text = node.textContent;
                                var lowerText = text.toLowerCase();
                                var lowerSearch = searchText.toLowerCase();
                                var index = lowerText.indexOf(lowerSearch);

                                if (index === -1) return;

                                var parent = node.parentNode;
                                var fragment = document.createDocumentFragment();
                                var lastIndex = 0;

                                while (index !== -1) {{
                                    // Add text before match
                                    if (index > lastIndex) {{
                                        fragment.appendChild(document.createTextNode(text.substring(lastIndex, index)));
                                    }}

                                    // Add highlighted match
                                    var mark = document.createElement('span');
                                    mark.className = 'citavi-search-highlight';
                                    mark.style.backgroundColor = '#ffff00';
                                    mark.style.color = '#000000';
                                    mark.textContent = text.substring(index, index + searchText.length);
                                    fragment.appendChild(mark);
                                    matches.push(mark);

                                    lastIndex = index + searchText.length;
                                    index = lowerText.indexOf(lowerSearch, lastIndex);
                                }}

                                // Add remaining text
                                if (lastIndex < text.length) {{
                                    fragment.appendChild(document.createTextNode(text.substring(lastIndex)));
                                }}

                                parent.replaceChild(fragment, node);
                            }}

                            // Walk through all text nodes
                            function walkTextNodes(node) {{
                                if (node.nodeType === Node.TEXT_NODE) {{
                                    highlightTextNode(node, searchTerm);
                                }} else if (node.nodeType === Node.ELEMENT_NODE &&
                                          node.nodeName !== 'SCRIPT' &&
                                          node.nodeName !== 'STYLE' &&
                                          node.nodeName !== 'NOSCRIPT') {{
                                    var children = Array.from(node.childNodes);
                                    children.forEach(walkTextNodes);
                                }}
                            }}

                            walkTextNodes(document.body);

                            // Extract context for each match (3-4 words around)
                            var contexts = matches.map(function(mark, idx) {{
                                var context = '';
                                try {{
                                    // Get text content from parent and surrounding elements
                                    var parent = mark.parentNode;
                                    var fullText = parent.textContent || '';

                                    // Find position of match in parent text
                                    var matchText = mark.textContent;
                                    var matchIndex = 0;
                                    for (var sib = mark.previousSibling; sib; sib = sib.previousSibling) {{
                                        matchIndex += (sib.textContent || '').length;
                                    }}

                                    if (matchIndex !== -1) {{
                                        // Extract words before
                                        var before = fullText.substring(0, matchIndex).trim().split(/\s+/);
                                        var wordsBefore = before.slice(-3).join(' ');

                                        // Extract words after
                                        var after = fullText.substring(matchIndex + matchText.length).trim().split(/\s+/);
                                        var wordsAfter = after.slice(0, 3).join(' ');

                                        // Build context
                                        context = (wordsBefore ? wordsBefore + ' ' : '') +
                                                 matchText +
                                                 (wordsAfter ? ' ' + wordsAfter : '');

                                        // Limit length
                                        const MAX_CONTEXT_LENGTH = 80;
                                        const TRUNCATED_CONTEXT_LENGTH = 77;
                                        if (context.length > MAX_CONTEXT_LENGTH) {{
                                            context = context.substring(0, TRUNCATED_CONTEXT_LENGTH) + '...';
                                        }}
                                    }} else {{
                                        context = matchText;
                                    }}
                                }} catch (e) {{
                                    context = matchText;
                                }}
                                return context;
                            }});

                            // Store matches and contexts globally for navigation
                            window.citaviSearchMatches = matches;
                            window.citaviSearchContexts = contexts;
                            window.citaviSearchCurrentIndex = 0;

                            return {{ count: matches.length, index: 0, contexts: contexts }};
                        }} catch (e) {{
                            return {{ count: 0, index: 0, error: e.toString() }};
                        }}
                    }})();
                ";

                // The script first unwraps old highlight spans and normalizes their parents,
                // merging split text nodes. It then walks body text nodes, skipping SCRIPT, STYLE
                // and NOSCRIPT, and wraps each case-insensitive match in a yellow span. Matches do
                // not overlap: the next search starts at index plus the term length, so "aa" in
                // "aaa" is found once.
                var result = await _webView2Browser.CoreWebView2.ExecuteScriptAsync(script);

                // Parse result and update UI
                _totalSearchResults = 0;
                // Each match gets a context of up to three words before and after it, from its
                // parent's text. A context over 80 characters is cut to 77 plus "...", giving
                // exactly 80. The matches, contexts and an index of 0 are stored on window.
                // ExecuteScriptAsync returns the returned object serialized as JSON text, or a
                // count of 0 with an error field if the script fails.
                _currentSearchResultIndex = 0;

                // Clear previous results
                if (browserSearchResultsListBox != null)
                {
                    // Counters are reset and the list cleared before parsing, so a missing or
                    // unparsable result leaves zero results. _currentSearchResultIndex is 1-based,
                    // while the script's index and the list box positions are 0-based.
                    browserSearchResultsListBox.Items.Clear();
                }

                // The JSON is read by string scanning rather than a JSON parser; Trim only strips
                // double quotes at the very start and end of the text.
                if (!string.IsNullOrEmpty(result))
                {
                    // Try to parse the result to extract count and contexts
                    // Result is a JSON string like: "{\"count\":3,\"index\":1,\"contexts\":[\"text1\",\"text2\"]}"
                    try
                    {
                        // Remove quotes and parse
                        var cleaned = result.Trim(new[] { '"' });

                        // Extract count
                        if (cleaned.Contains("\"count\":"))
                        {
                            // 8 is the length of "count": including its quotes. For
                            // {"count":3,"index":0,...} the text between the colon and the next
                            // comma is "3"; with no comma the closing brace ends the number. A
                            // value that is not an integer leaves the count at 0.
                            var countStart = cleaned.IndexOf("\"count\":") + 8;
                            var countEnd = cleaned.IndexOf(",", countStart);
                            if (countEnd == -1) countEnd = cleaned.IndexOf("}", countStart);

                            if (int.TryParse(cleaned.Substring(countStart, countEnd - countStart), out var count))
                            {
                                _totalSearchResults = count;
                                // With count 3 the index becomes 1, meaning the first of three
                                // results; with count 0 it stays 0.
                                _currentSearchResultIndex = count > 0 ? 1 : 0; // Start at 1 (first result)
                            }
                        }

                        // Extract contexts array
                        if (cleaned.Contains("\"contexts\":") && browserSearchResultsListBox != null)
                        {
                            // 12 is the length of "contexts":[ including its quotes and bracket.
                            // The last ']' in the text closes this array, because contexts is the
                            // final property the script returns.
                            var contextsStart = cleaned.IndexOf("\"contexts\":[") + 12;
                            var contextsEnd = cleaned.LastIndexOf(']');

                            // An empty array, "contexts":[], puts the end at the start position,
                            // so nothing is parsed.
                            if (contextsEnd > contextsStart)
                            {
                                var contextsJson = cleaned.Substring(contextsStart, contextsEnd - contextsStart);

                                // Parse array elements (simple parsing for strings)
                                var contexts = new System.Collections.Generic.List<string>();
                                // A small state machine: a quote toggles inString and a closing
                                // quote emits the collected string. Characters outside strings,
                                // such as commas, are dropped.
                                var inString = false;
                                var currentString = new System.Text.StringBuilder();
                                var escapeNext = false;

                                for (int i = 0; i < contextsJson.Length; i++)
                                {
                                    var c = contextsJson[i];

                                    if (escapeNext)
                                    {
                                        currentString.Append(c);
                                        escapeNext = false;
                                        continue;
                                    }

                                    // The character after a backslash is appended as is, so an
                                    // escaped quote does not end the string. For "a b","c\"d" the
                                    // list becomes a b and c"d.
                                    if (c == '\\')
                                    {
                                        escapeNext = true;
                                        continue;
                                    }

                                    if (c == '"')
                                    {
                                        if (inString)
                                        {
                                            contexts.Add(currentString.ToString());
                                            currentString.Clear();
                                        }
                                        inString = !inString;
                                        continue;
                                    }

                                    if (inString)
                                    {
                                        currentString.Append(c);
                                    }
                                }

                                // Add contexts to listbox
                                for (int i = 0; i < contexts.Count; i++)
                                {
                                    // Index is the entry's position in the contexts list, which is
                                    // in the same order as window.citaviSearchMatches in the page.
                                    var item = new SearchResultItem
                                    {
                                        Index = i,
                                        Context = contexts[i]
                                    };
                                    browserSearchResultsListBox.Items.Add(item);
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // A parse failure is only logged; a count already read stays set, so
                        // navigation below can still run with an empty list box.
                        ZenlaNia.ApplicationInsights.Telemetry.TrackException(ex);
                    }
                }

                // Navigate to first result if found
                if (_totalSearchResults > 0)
                {
                    // The first match is requested by its 0-based position, while
                    // _currentSearchResultIndex already holds 1 for the same match.
                    await NavigateToSearchResult(0);

                    // Select first item in listbox
                    if (browserSearchResultsListBox != null && browserSearchResultsListBox.Items.Count > 0)
                    {
                        // The list box selection is synchronized with the first match only when
                        // contexts were actually parsed into it.
                        browserSearchResultsListBox.SelectedIndex = 0;
                    }
                }

                // Runs on every path that reaches here, including zero results, so the label
                // always reflects the counters set above.
                UpdateSearchResultsLabel();
            }
            catch (Exception ex)
            {
                // Failures from ExecuteScriptAsync, navigation or the UI updates end here and are
                // only logged, so an unfinished search can leave the counters at their reset
                // values.
                ZenlaNia.ApplicationInsights.Telemetry.TrackException(ex);
            }
        }
        #endregion
        #endregion
        #endregion
    }
}
