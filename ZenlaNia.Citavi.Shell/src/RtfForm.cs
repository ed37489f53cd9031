/*
 * Hosts a rich-text editor in which one property of a Reference is edited, together with the
 * toolbars, context menu and spell-check menus around it. The constructor stores the Reference,
 * the property and the related annotation data, and configures the editor control. OnLoad then
 * sets up the toolbar shortcuts and the spell engine, starts observing project references, brings
 * the editor's view options in line with the user settings and starts the start timer. Menus are
 * refreshed from the editor's current state just before they drop down, and user settings changes
 * are ignored while the spell-check menu is being filled. Closing asks whether to save when the
 * text is dirty and the project is writable, and disposing stops observing project references.
 */
using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Shell.Controls.Help;
using ZenlaNia.Controls;
using ZenlaNia.Controls.WordProcessor;
using ZenlaNia.Drawing;
using ZenlaNia.Resources;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell
{
    public partial class RtfForm : ProjectShellForm, ICitaviEntityDataForm
    {
        #region Fields

        /// <summary>
        /// When true and the project permissions resolve to ReadWrite, closing the form asks
        /// whether to save.
        /// </summary>
        private bool _dirty;
        private string _draft;
        private Annotation _annotation;
        private IEnumerable<Annotation> _sources;
        /// <summary>
        /// True while the spell-check menu is being filled, so OnUserSettingsChanged returns early
        /// for changes raised during that time.
        /// </summary>
        private bool _eventsSuspended;
        private bool _gotUpdateToolbarsEventFromWordProcessor;
        private Reference _reference;
        /// <summary>
        /// Set to true by the constructor whenever an annotation is passed in.
        /// </summary>
        private bool _isAnySelected;
        /// <summary>
        /// Word info for the spot under the context menu; cleared each time the context menu opens
        /// and filled again when the editor reports a word there.
        /// </summary>
        private SpellSuggestionInfo _spellCheckedWordInfo;
        private ReferencePropertyDescriptor _property;
        private System.Windows.Forms.Panel contentPanel;
        private ZenlaNia.Controls.Button cancelledButton;
        private ZenlaNia.Controls.Button okButton;
        private ZenlaNia.Controls.ToolbarsManager toolbarsManager;
        private ZenlaNia.Controls.Label textLabel;
        private ZenlaNia.Controls.Label referenceLabel;
        private WordProcessorControlEx wordProcessor;
        private System.Windows.Forms.Timer autoSaveTimer;
        private System.ComponentModel.IContainer components;
        private UltraToolbarsDockArea _RtfForm_Toolbars_Dock_Area_Left;
        private UltraToolbarsDockArea _RtfForm_Toolbars_Dock_Area_Right;
        private UltraToolbarsDockArea _RtfForm_Toolbars_Dock_Area_Top;
        private UltraToolbarsDockArea _RtfForm_Toolbars_Dock_Area_Bottom;
        private System.Windows.Forms.Panel paddingPanel;
        private CitaviHelpBox helpBox;
        private System.Windows.Forms.Timer startTimer;
        private MenuButton3 chainButton;
        private DateTime _lastAutoSave = DateTime.Now;
        private DateTime _lastRtfEditorModified = DateTime.MaxValue;
        /// <summary>
        /// Starts true so that the first opening of the spell-check menu builds the language list;
        /// OnDeactivate sets it back to true.
        /// </summary>
        private bool _refreshLanguageMenu = true;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// InitializeComponent has to run first, because InitializeEditor works on the
        /// wordProcessor control it creates.
        /// </summary>
        internal RtfForm(Reference reference, ReferencePropertyDescriptor property, ProjectShell projectShell, string draft, Annotation annotation, IEnumerable<Annotation> sources) : base(projectShell)
        {
            InitializeComponent();

            InitializeEditor();

            // At design time the context values stay null; only a running program receives the
            // reference, property, draft and annotations.
            if (!ZenlaNia.Environment.DesignTime)
            {
                _reference = reference;

                _property = property;
                _draft = draft;
                _annotation = annotation;
                _sources = sources;
            }

            if (annotation != null)
                _isAnySelected = true;
        }
        #endregion Constructors

        #region Properties

        /// <summary>
        /// Looks up the font name tool on the Standard toolbar by key; the as cast gives null if
        /// that tool is not a FontListTool. The attributes keep the property out of the designer's
        /// property grid and serialization.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        private FontListTool FontNameTool
        {
            get
            {
                return toolbarsManager.Toolbars["Standard"].Tools["FormatFontName"] as FontListTool;
            }
        }

        /// <summary>
        /// Same lookup as FontNameTool, for the font size combo box on the Standard toolbar.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        private ComboBoxTool FontSizeTool
        {
            get
            {
                return toolbarsManager.Toolbars["Standard"].Tools["FormatFontSize"] as ComboBoxTool;
            }
        }
        public ReferencePropertyDescriptor Property
        {
            get
            {
                return _property;
            }
        }
        public Reference Reference
        {
            get
            {
                return _reference;
            }
        }

        /// <summary>
        /// Always false, so this condition never stops the save prompt in OnClosing.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool RequiredFieldsEmpty
        {
            get
            {
                return false;
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// The base scheme is applied first, and then the SpecialCharacters toolbar gets a
        /// different color on top of it. Gradient is turned off so the flat Light color shows
        /// unchanged.
        /// </summary>
        protected override void ChangeColorScheme(ColorScheme colorScheme)
        {
            base.ChangeColorScheme(colorScheme);

            // Color the SpecialCharacters toolbar differently so that it stands out
            toolbarsManager.Toolbars["SpecialCharacters"].Settings.Appearance.BackColor = colorScheme.Light;
            toolbarsManager.Toolbars["SpecialCharacters"].Settings.Appearance.BackGradientStyle = GradientStyle.None;
        }

        /// <summary>
        /// Text that RtfUtility does not recognise as RTF is returned as it came in, so plain text
        /// like "abc" passes through. RTF is parsed into a document, its language is reset, and it
        /// is written back out as RTF.
        /// </summary>
        private string SetLanguageKey(string rtf)
        {
            if (!RtfUtility.IsRtf(rtf))
                return rtf;

            var document = RtfUtility.RtfToDocument(rtf, null);
            RtfUtility.ResetLangauge(document);
            return RtfUtility.DocumentToRtf(document, null);
        }
        /// <summary>
        /// Stops observing project references before the components are disposed. This undoes the
        /// ObserveProjectReferences(true) call made in OnLoad.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                ObserveProjectReferences(false);
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Only the PdfAbstract and PdfTableOfContents properties are searched. The result is the
        /// first project EntityLink whose Source is this Reference and whose Indication equals the
        /// property name, compared ordinally, or null if there is none. Every other property
        /// returns null without any search.
        /// </summary>
        private EntityLink GetExistingEntityLink()
        {
            // Check if there is already an EntityLink for that Reference and Property
            switch (Property.PropertyId)
            {
                case ReferencePropertyId.PdfAbstract:
                    return this.Project.EntityLinks.Where(entityLink => entityLink.Source == Reference &&
                                                                        entityLink.Indication.Equals("PdfAbstract", StringComparison.Ordinal)).FirstOrDefault();

                case ReferencePropertyId.PdfTableOfContents:
                    return this.Project.EntityLinks.Where(entityLink => entityLink.Source == Reference &&
                                                                        entityLink.Indication.Equals("PdfTableOfContents", StringComparison.Ordinal)).FirstOrDefault();
            }

            return null;
        }

        /// <summary>
        /// The editor options are set between BeginInit and EndInit so they are applied as one
        /// batch. Automatic spell checking starts off here; the spell-check state is applied later
        /// in OnLoad by ResetSpellCheckStatus. The Modified and UpdateToolbar handlers are attached
        /// only after EndInit, so the form starts listening after the options above are in place.
        /// </summary>
        private void InitializeEditor()
        {
            ((System.ComponentModel.ISupportInitialize)(this.wordProcessor.Editor)).BeginInit();
            this.wordProcessor.Editor.BorderMargin = true;
            this.wordProcessor.Editor.DoClassCleanup = false;
            this.wordProcessor.Editor.FittedView = true;
            this.wordProcessor.Editor.HorzScrollBar = false;
            this.wordProcessor.Editor.InServer = false;
            this.wordProcessor.Editor.InWebPage = false;
            this.wordProcessor.Editor.IsAutoSpellCheckEnabled = false;
            this.wordProcessor.Editor.PageMode = false;
            this.wordProcessor.Editor.PrintViewMode = false;
            this.wordProcessor.Editor.ReadOnlyMode = false;
            this.wordProcessor.Editor.RTFOutput = true;
            this.wordProcessor.Editor.ShowRuler = false;
            this.wordProcessor.Editor.ShowStatusBar = false;
            this.wordProcessor.Editor.ShowToolBar = false;
            this.wordProcessor.Editor.ShowVertRuler = false;
            this.wordProcessor.Editor.UseWindow = true;
            this.wordProcessor.Editor.VertScrollBar = true;
            this.wordProcessor.Editor.WordWrap = true;
            ((System.ComponentModel.ISupportInitialize)(this.wordProcessor.Editor)).EndInit();
            wordProcessor.Editor.Modified += wordProcessor_Modified;
            wordProcessor.Editor.UpdateToolbar += wordProcessor_UpdateToolbar;
        }
        /// <summary>
        /// The autosave timer is stopped first so it cannot fire while the modal prompt is open.
        /// The prompt appears only for a writable, dirty, non-shutdown close. Yes saves, and a
        /// failed save keeps the form open. No closes without saving. Cancel keeps the form open.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            autoSaveTimer.Stop();
            var canWriteWordProcessorContent = Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;

            if (canWriteWordProcessorContent && _dirty && !RequiredFieldsEmpty && !FormBase.SystemShutdown)
            {
                switch (MessageBox.Show(this, Strings.SaveChanges, ProductName, MessageBoxButtons.YesNoCancel))
                {
                    case System.Windows.Forms.DialogResult.Yes:
                        if (!Save())
                        {
                            e.Cancel = true;
                            // If the whole shell is closing, it is told the close was cancelled.
                            // The autosave timer restarts because the form stays open.
                            if (ProjectShell.Closing) ProjectShell.ClosingCancelled = true;
                            autoSaveTimer.Start();
                        }
                        break;
                    case System.Windows.Forms.DialogResult.No:
                        break;
                    case System.Windows.Forms.DialogResult.Cancel:
                        e.Cancel = true;
                        if (ProjectShell.Closing) ProjectShell.ClosingCancelled = true;
                        autoSaveTimer.Start();
                        break;
                }
            }

            // Unregister this editor from the spell check engine
            // (1) The editor needs to unregister, so that the engine isn't keeping a reference to the editor forever, and (2) so that the garbage collector can
            // remove the editor and all of its resources when it is closed.
            if (!e.Cancel && Program.SpellEngine != null)
                Program.SpellEngine.Unregister(wordProcessor.Editor);

            base.OnClosing(e);
        }
        /// <summary>
        /// Font name and size are applied when their dropdown closes, through PerformCommand with a
        /// null argument. OnToolClick passes over clicks on these two keys, so the closeup is the
        /// only place this form applies them.
        /// </summary>
        protected override void OnAfterToolCloseup(ToolDropdownEventArgs e)
        {
            if (e.Tool.Key.Equals("FormatFontName", StringComparison.OrdinalIgnoreCase) ||
                e.Tool.Key.Equals("FormatFontSize", StringComparison.OrdinalIgnoreCase))
            {
                PerformCommand(e.Tool.Key, null);
            }

            base.OnAfterToolCloseup(e);
        }
        /// <summary>
        /// Each menu's items are brought up to date from the editor just before that menu opens.
        /// </summary>
        protected override void OnBeforeToolDropDown(BeforeToolDropdownEventArgs e)
        {
            switch (e.Tool.Key)
            {
                case "ContextMenu":
                    // With spell checking disabled, the context menu's spelling entries are left
                    // exactly as they were.
                    if (!Program.Settings.ProofingTools.IsSpellCheckEnabled)
                        return;

                    try
                    {
                        // BeginUpdate, paired with EndUpdate in the finally block, batches all the
                        // item changes below into one toolbar update.
                        toolbarsManager.BeginUpdate();

                        var wordInfo = wordProcessor.Editor.GetSpellSuggestionInfo();
                        // When there is no word info or no suggestion list, both suggestion lists
                        // are hidden.
                        if (wordInfo == null || wordInfo.Suggestions == null)
                        {
                            toolbarsManager.Tools["SpellSuggestions"].SharedProps.Visible = false;
                            toolbarsManager.Tools["SpellSuggestions2Menu"].SharedProps.Visible = false;
                        }
                        else
                        {
                            var spellSuggestions = toolbarsManager.Tools["SpellSuggestions"] as ListTool;

                            // Clear tools
                            spellSuggestions.ListToolItems.Clear();

                            // Fewer than six suggestions are all shown inline. From six on, the
                            // first three are shown inline and the rest go into the submenu. For
                            // example, 8 suggestions put indexes 0 to 2 inline and indexes 3 to 7
                            // (five items) in SpellSuggestions2, while 5 suggestions all appear
                            // inline and the submenu stays hidden.
                            if (wordInfo.Suggestions.Count < 6)
                            {
                                foreach (var suggestion in wordInfo.Suggestions)
                                {
                                    var item = spellSuggestions.ListToolItems.Add(null, ToolbarsManagerStringUtility.ToToolbarString(suggestion, true));
                                    // Each item carries the word info in its Tag, so the chosen
                                    // suggestion can be matched to the word it replaces.
                                    item.Tag = wordInfo;
                                }

                                toolbarsManager.Tools["SpellSuggestions2Menu"].SharedProps.Visible = false;
                            }
                            else
                            {
                                for (int i = 0; i < 3; i++)
                                {
                                    var item = spellSuggestions.ListToolItems.Add(null, ToolbarsManagerStringUtility.ToToolbarString(wordInfo.Suggestions[i], true));
                                    item.Tag = wordInfo;
                                }

                                var spellSuggestions2 = toolbarsManager.Tools["SpellSuggestions2"] as ListTool;

                                // Clear tools
                                spellSuggestions2.ListToolItems.Clear();

                                for (int i = 3; i < wordInfo.Suggestions.Count; i++)
                                {
                                    var item = spellSuggestions2.ListToolItems.Add(null, ToolbarsManagerStringUtility.ToToolbarString(wordInfo.Suggestions[i], true));
                                    item.Tag = wordInfo;
                                }

                                toolbarsManager.Tools["SpellSuggestions2Menu"].SharedProps.Visible = true;
                            }

                            spellSuggestions.SharedProps.Visible = true;
                        }

                        // Cleared on every opening, so word info from an earlier context menu
                        // cannot carry over.
                        _spellCheckedWordInfo = null;
                        if (wordInfo is not null)
                        {
                            _spellCheckedWordInfo = wordInfo;
                            var word = ToolbarsManagerStringUtility.ToToolbarString(wordInfo.Word, true);

                            ((ToolPropsBase)toolbarsManager.Tools["SpellCheckAddWord"].SharedProps).Caption = StringUtility.FormatString(ControlTexts.KnowledgeItemTextForm_spellCheckAddWord,
                                                                        word);

                            var spellSuggestions = toolbarsManager.Tools["SpellSuggestions"] as ListTool;
                            // The add-word entry is shown when there are no inline suggestions, or
                            // when none of the inline items' text exactly (ordinally) equals the
                            // word. If the word itself appears among the suggestions, the entry is
                            // hidden.
                            toolbarsManager.Tools["SpellCheckAddWord"].SharedProps.Visible = !spellSuggestions.ListToolItems.Cast<ListToolItem>().Any()
                                                                                            || !spellSuggestions.ListToolItems.Cast<ListToolItem>().Any(item => item.Text.Equals(wordInfo.Word, StringComparison.Ordinal));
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
                // Print is enabled only when the current editor RTF has content according to
                // RtfUtility.HasRtfContent.
                case "FileMenu":
                    var rtf = wordProcessor.Editor.Rtf;
                    toolbarsManager.Tools["Print"].SharedProps.Enabled = RtfUtility.HasRtfContent(rtf);
                    break;
                // Toolbar events are switched off and _eventsSuspended is set, so that setting
                // SelectedItemIndex and Checked below does not trigger tool handlers or
                // settings-change handling. The finally block turns both back.
                case "SpellCheckMenu":
                    var languageList = toolbarsManager.Tools["LanguageList"] as ListTool;
                    if (languageList is null)
                        return;

                    try
                    {
                        _eventsSuspended = true;
                        toolbarsManager.EventManager.AllEventsEnabled = false;

                        // The list is rebuilt only when flagged. The spell engine is refreshed
                        // before its cultures are read. The favorites that the engine also offers
                        // are added in favorites order, keyed by culture name and shown by display
                        // name.
                        if (_refreshLanguageMenu)
                        {
                            _refreshLanguageMenu = false;
                            try
                            {
                                toolbarsManager.BeginUpdate();

                                // Clear tools
                                languageList.ListToolItems.Clear();

                                Program.SpellEngine.Refresh();
                                var availableCultures = Program.SpellEngine.GetAvailableCultures();
                                var favoriteCultures = Program.Settings.ProofingTools.GetFavoriteSpellCheckCultures();

                                foreach (var culture in favoriteCultures)
                                {
                                    if (availableCultures.Contains(culture))
                                    {
                                        languageList.ListToolItems.Add(culture.Name, culture.DisplayName, false);
                                    }
                                }
                            }
                            finally
                            {
                                toolbarsManager.EndUpdate();
                            }
                        }

                        ((ToolPropsBase)toolbarsManager.Tools["SwitchSpellCheck"].SharedProps).Caption = Program.Settings.ProofingTools.IsSpellCheckEnabled ?
                                                                                       ZenlaNia.Resources.Tools.TurnOffSpellCheck :
                                                                                       ZenlaNia.Resources.Tools.TurnOnSpellCheck;

                        // A selection marked as not spell-checked shows no language selected,
                        // checks the NoSpellCheckForSelection button and hides the add-word entry.
                        if (wordProcessor.Editor.Selection.NoSpellCheck)
                        {
                            languageList.SelectedItemIndex = -1;
                            ((StateButtonTool)toolbarsManager.Tools["NoSpellCheckForSelection"]).Checked = true;
                            toolbarsManager.Tools["SpellcheckAddWord"].SharedProps.Visible = false;
                        }
                        else
                        {
                            ((StateButtonTool)toolbarsManager.Tools["NoSpellCheckForSelection"]).Checked = false;
                            // The selected index becomes the list item whose key equals the
                            // selection's culture name. It stays -1 when the culture is null or
                            // not in the list.
                            var culture = wordProcessor.Editor.Selection.Culture;
                            var selectedIndex = -1;

                            if (culture != null)
                            {
                                foreach (var item in languageList.ListToolItems)
                                {
                                    if (item.Key.Equals(culture.Name, StringComparison.Ordinal))
                                    {
                                        selectedIndex = item.Index;
                                        break;
                                    }
                                }
                            }

                            // The index is written only when it differs from the current one.
                            if (!(languageList.SelectedItemIndex == selectedIndex))
                            {
                                languageList.SelectedItemIndex = selectedIndex;
                            }
                            else if (selectedIndex == -1)
                            {
                                // Setting Index = -1 resets the ToolItems list properly.
                                languageList.SelectedItemIndex = -1;
                            }
                        }
                    }
                    finally
                    {
                        toolbarsManager.EventManager.AllEventsEnabled = true;
                        _eventsSuspended = false;
                    }
                    break;
                // The previous AllEventsEnabled value is saved and restored rather than forced to
                // true. Events are off while Checked is set, so mirroring the editor's state does
                // not raise tool events. Each state button is set from the editor's TerMenuSelect2
                // query for the same number that OnLoad compares with the matching setting.
                case "ViewMenu":
                    var ae = toolbarsManager.EventManager.AllEventsEnabled;
                    try
                    {
                        toolbarsManager.EventManager.AllEventsEnabled = false;
                        ((StateButtonTool)toolbarsManager.Tools["ViewRuler"]).Checked = wordProcessor.Editor.TerMenuSelect2(680);
                        ((StateButtonTool)toolbarsManager.Tools["ViewShowHiddenText"]).Checked = wordProcessor.Editor.TerMenuSelect2(686);
                        ((StateButtonTool)toolbarsManager.Tools["ViewShowParagraphMarker"]).Checked = wordProcessor.Editor.TerMenuSelect2(692);
                    }
                    finally
                    {
                        toolbarsManager.EventManager.AllEventsEnabled = ae;
                    }
                    break;
                // Same pattern as the view menu, for the grid-lines state button.
                case "TableMenu":
                    var ae2 = toolbarsManager.EventManager.AllEventsEnabled;
                    try
                    {
                        toolbarsManager.EventManager.AllEventsEnabled = false;
                        ((StateButtonTool)toolbarsManager.Tools["TableGridLines"]).Checked = wordProcessor.Editor.TerMenuSelect2(699);
                    }
                    finally
                    {
                        toolbarsManager.EventManager.AllEventsEnabled = ae2;
                    }
                    break;
            }

            base.OnBeforeToolDropDown(e);
        }
        protected override void OnDeactivate(EventArgs e)
        {
            // Make sure the element language list is refreshed for those cultures the user has chosen as favorites
            // on the options page. We do this in order to reflect the currently selected item properly in the
            // language list (the selected item could have been removed from the list).
            _refreshLanguageMenu = true;

            base.OnDeactivate(e);
        }
        /// <summary>
        /// Toolbar changes are made with events off and inside BeginUpdate. Afterwards the default
        /// font is reset and spell checking is wired up before Reset runs. Then project references
        /// are observed, view options are synced, a help topic is chosen and the start timer is
        /// started, all before the base OnLoad.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            try
            {
                toolbarsManager.BeginUpdate();
                toolbarsManager.EventManager.AllEventsEnabled = false;
                toolbarsManager.ShowFontNamesInFont = Program.Settings.General.ShowFontNamesInFont;
                // Shortcut values are built by casting a Keys combination; here Control plus Space
                // gives Ctrl+Space.
                toolbarsManager.Tools["FormatResetAll"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Space);
                toolbarsManager.Tools["FormatRemoveReturnsAndTabs"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Alt | Keys.Space);
                toolbarsManager.Tools["PasteText"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Alt | Keys.V);
                toolbarsManager.Tools["SpecialCharsConvertTextToUnicodeCharacter"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Alt | Keys.U);
                toolbarsManager.Tools["SpecialCharsNonBreakingSpace"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Shift | Keys.Space);
                toolbarsManager.Tools["SpecialCharsSoftHyphen"].SharedProps.Visible = false;
            }
            finally
            {
                toolbarsManager.EventManager.AllEventsEnabled = true;
                toolbarsManager.EndUpdate();
            }

            WordProcessorUtility.ResetDefaultFont(wordProcessor.Editor);
            wordProcessor.Editor.NotifyFirstChangeOnly = false;

            ResetSpellCheckStatus();
            // ResetSpellCheckStatus runs before the shared Program.SpellEngine is assigned to the
            // editor.
            wordProcessor.Editor.SpellEngine = Program.SpellEngine;

            Reset();

            // Undone by ObserveProjectReferences(false) in Dispose.
            ObserveProjectReferences(true);

            // A command number is sent only when the editor's state for it differs from the user
            // setting. The code relies on that write to bring the state in line with the setting;
            // OnUserSettingsChanged repeats this pattern when a setting changes later.
            if (Program.Settings.WordProcessor.ShowGridLines != wordProcessor.Editor.TerMenuSelect2(699)) wordProcessor.Editor.Command = 699;
            if (Program.Settings.WordProcessor.ShowHiddenText != wordProcessor.Editor.TerMenuSelect2(686)) wordProcessor.Editor.Command = 686;
            if (Program.Settings.WordProcessor.ShowParagraphMarker != wordProcessor.Editor.TerMenuSelect2(692)) wordProcessor.Editor.Command = 692;
            if (Program.Settings.WordProcessor.ShowRuler != wordProcessor.Editor.TerMenuSelect2(680)) wordProcessor.Editor.Command = 680;

            // Only these three properties get a help topic; for any other property the help box is
            // left as it is.
            if (_property.PropertyId == ReferencePropertyId.PdfAbstract)
            {
                helpBox.ShowHelp(HelpContext.Citavi6_Article_section_Abstract_text_feld);
            }
            else if (_property.PropertyId == ReferencePropertyId.PdfTableOfContents)
            {
                helpBox.ShowHelp(HelpContext.Citavi6_Editing_of_Table_of_Contents);
            }
            else if (_property.PropertyId == ReferencePropertyId.TableOfContents)
            {
                helpBox.ShowHelp(HelpContext.contents_TOC);
            }

            startTimer.Start();

            base.OnLoad(e);
        }
        /// <summary>
        /// Clicks on the font name and size tools are not passed to the base handler; those tools
        /// take effect in OnAfterToolCloseup. Every other tool goes to the base.
        /// </summary>
        protected override void OnToolClick(ToolClickEventArgs e)
        {
            switch (e.Tool.Key)
            {
                case "FormatFontName":
                case "FormatFontSize":
                    break;
                default:
                    base.OnToolClick(e);
                    break;
            }
        }
        /// <summary>
        /// While the spell-check menu is being filled, the method returns before the switch and
        /// before the base handler, so those settings changes are not handled here at all.
        /// </summary>
        protected override void OnUserSettingsChanged(SettingsEventArgs e)
        {
            if (_eventsSuspended) return;


            switch (e.Name)
            {

                case "DefaultSpellCheckCulture":
                    // A change of the default spell-check culture resets the editor's default font
                    // through WordProcessorUtility.
                    WordProcessorUtility.ResetDefaultFont(wordProcessor.Editor);
                    break;

                case "IsSpellCheckEnabled":
                    // Turning spell checking on or off is applied to this editor through
                    // ResetSpellCheckStatus.
                    ResetSpellCheckStatus();
                    break;

                case "WordProcessorShowGridLines":
                    // Each view option is synced with the same compare-then-command pattern as in
                    // OnLoad, so an unchanged state sends no command.
                    if (wordProcessor.Editor.TerMenuSelect2(699) != Program.Settings.WordProcessor.ShowGridLines) wordProcessor.Editor.Command = 699;
                    break;

                case "WordProcessorShowHiddenText":
                    if (wordProcessor.Editor.TerMenuSelect2(686) != Program.Settings.WordProcessor.ShowHiddenText) wordProcessor.Editor.Command = 686;
                    break;

                case "WordProcessorShowParagraphMarker":
                    if (wordProcessor.Editor.TerMenuSelect2(692) != Program.Settings.WordProcessor.ShowParagraphMarker) wordProcessor.Editor.Command = 692;
                    break;

                case "WordProcessorShowRuler":
                    if (wordProcessor.Editor.TerMenuSelect2(680) != Program.Settings.WordProcessor.ShowRuler) wordProcessor.Editor.Command = 680;
                    break;
            }

            base.OnUserSettingsChanged(e);
        }
        /// <summary>
        /// The Cancel button is relabelled Close when the project is not ReadWrite, since OnClosing
        /// never offers to save in that case. The text label shows the localized name of the edited
        /// property.
        /// </summary>
        public override void Localize()
        {
            LocalizationSupport.LocalizeControls(this, new Control[] { cancelledButton, okButton });

            var canWriteWordProcessorContent = Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;
            if (!canWriteWordProcessorContent)
                cancelledButton.Text = ControlTexts.CloseButton;

            textLabel.Text = _property.GetNameLocalized(this.Project, false, null);

            base.Localize();
        }
        #endregion Methods
    }
}
