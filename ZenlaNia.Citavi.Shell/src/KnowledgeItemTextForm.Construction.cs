/*
 * Builds a knowledge item text form that runs either as an ordinary dialog or as a borderless
 * in-place editor laid over a parent view. The constructors store the item and any inheritance or
 * annotation context, then call InitializeComponent and InitializeEditor. OnLoad sets toolbar
 * shortcuts, initializes the word processor, resets the form and, when InplaceEditorParent is set,
 * lays every editor out against the parent's bounds through BuildInplaceEditor. The flags
 * _inPlaceEditorLoading, _inPlaceEditorClosing and _resetRunning coordinate loading, layout and
 * WndProc, which saves and closes the in-place editor when the application is deactivated.
 */
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Shell.Controls;
using ZenlaNia.Citavi.Shell.Controls.Editors;
using ZenlaNia.Citavi.Settings;
using ZenlaNia.Controls;
using ZenlaNia.Controls.WordProcessor;
using ZenlaNia.Drawing;
using ZenlaNia.WordProcessing;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.UltraWinToolbars;
using ZenlaNia.Citavi.Shell.Dialogs;

namespace ZenlaNia.Citavi.Shell
{
    public partial class KnowledgeItemTextForm : ProjectShellForm, ICitaviEntityDataForm, IMessageFilter
    {
        #region Fields

        private bool
            _refreshLanguageMenu = true;
        DateTime _lastAutoSave = DateTime.Now;
        /// <summary>
        /// Starts at DateTime.MaxValue rather than a real time, so it lies after every actual
        /// timestamp until some code assigns a modification time.
        /// </summary>
        DateTime _lastTextEditorModified = DateTime.MaxValue;
        /// <summary>
        /// All three start true; BuildInplaceEditor sets the groups and keywords flags back to true
        /// each time it lays the editor out.
        /// </summary>
        private bool
            _isFirstLocalization = true,
            _refreshGroupsEditorPending = true,
            _refreshKeywordsEditorPending = true;
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="KnowledgeItemTextForm"/> class.
        /// </summary>
        /// <param name="knowledgeItem">The knowledge item.</param>
        /// <param name="projectShell">The project shell.</param>
        public KnowledgeItemTextForm(KnowledgeItem knowledgeItem, ProjectShell projectShell, KnowledgeItem inheritFromKnowledgeItem = null, Category inheritCategory = null, Keyword inheritKeyword = null, Group inheritGroup = null, KnowledgeItemFormInheritType inheritType = KnowledgeItemFormInheritType.None)
            : base(projectShell)
        {
            // The check runs after the base constructor but before any field is assigned or any
            // control is created.
            if (knowledgeItem == null)
                throw new ArgumentNullException(nameof(knowledgeItem));

            // The item is stored before InitializeComponent and InitializeEditor run, so it is
            // already in place during initialization.
            _originalKnowledgeItem = knowledgeItem;
            InitializeComponent();
            InitializeEditor();

            // The inheritance context is recorded only after initialization; with the default
            // arguments all references stay null and the type stays None.
            _inheritCategory = inheritCategory;
            _inheritKeyword = inheritKeyword;
            _inheritGroup = inheritGroup;
            _inheritFromKnowledgeItem = inheritFromKnowledgeItem;
            _inheritType = inheritType;
        }

        /// <summary>
        /// The annotation overload sets no inheritance fields, so they keep their defaults, and it
        /// marks _isAnySelected as true before initializing the controls.
        /// </summary>
        public KnowledgeItemTextForm(KnowledgeItem knowledgeItem, ProjectShell projectShell, Annotation annotation, IEnumerable<Annotation> sourceAnnotations) : base(projectShell)
        {
            if (knowledgeItem == null)
                throw new ArgumentNullException(nameof(knowledgeItem));

            _originalKnowledgeItem = knowledgeItem;
            _annotation = annotation;
            _sourceAnnotations = sourceAnnotations;
            _isAnySelected = true;
            InitializeComponent();
            InitializeEditor();
        }

        /// <summary>
        /// Chains to the first constructor with only the item and the shell, so no inheritance
        /// context is set; a null parent throws a NullReferenceException while the chained
        /// arguments are evaluated. Setting InplaceEditorParent is what later makes OnLoad call
        /// BuildInplaceEditor.
        /// </summary>
        internal KnowledgeItemTextForm(IKnowledgeItemTextInplaceEditorParent inplaceEditorParent)
            : this(inplaceEditorParent.Item, inplaceEditorParent.ProjectShellForm.ProjectShell)
        {
            InplaceEditorParent = inplaceEditorParent;
            ShowInTaskbar = false;
            // A zero minimum size lets BuildInplaceEditor shrink the form to the height it
            // computes.
            MinimumSize = new Size(0, 0);
        }

        #endregion

        #region IInplaceEditorControl Members

        public Annotation Annotation => _annotation;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        FontListTool FontNameTool
        {
            get
            {
                // Looks up the tool by key on the Standard toolbar and returns null when the tool
                // found there is not a FontListTool.
                if (!(toolbarsManager.Toolbars["Standard"].Tools["FormatFontName"]
                    is FontListTool fontListTool))
                    return null;

                return fontListTool;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        ComboBoxTool FontSizeTool
        {
            get
            {
                // Same lookup as FontNameTool, returning null unless the tool is a ComboBoxTool.
                if (!(toolbarsManager.Toolbars["Standard"].Tools["FormatFontSize"]
                    is ComboBoxTool comboBoxTool))
                    return null;

                return comboBoxTool;
            }
        }

        /// <summary>
        /// Assigned only by the in-place constructor, so it stays null for forms opened as ordinary
        /// dialogs.
        /// </summary>
        public IKnowledgeItemTextInplaceEditorParent InplaceEditorParent { get; private set; }

        public KnowledgeItem OriginalKnowledgeItem => _originalKnowledgeItem;

        public KnowledgeItem WorkingKnowledgeItem => _workingKnowledgeItem;
        #endregion

        #region Methods

        #region Private Methods

        void AddMessageFilter()
        {
            // _messageFilterAdded keeps repeated calls from registering the form with
            // Application.AddMessageFilter more than once.
            if (_messageFilterAdded) return;
            _messageFilterAdded = true;
            Application.AddMessageFilter(this);
        }
        void BuildInplaceEditor()
        {
            // No layout is done while the editor is closing, for example while WndProc is saving
            // and closing it.
            if (_inPlaceEditorClosing) return;

            // Only a resolved ReadWrite permission counts as ownership; the value decides whether
            // the keywords, categories and groups menu buttons are shown.
            var isOwnerOfProject = Project.DesktopProjectConfiguration.Permissions.PermissionResolved ==
                                   ProjectPermissionResolved.ReadWrite;

            FormBorderStyle = FormBorderStyle.None;
            // Manual start position makes the form honor the Location computed at the end of this
            // method.
            StartPosition = FormStartPosition.Manual;
            paddingPanel.Padding = new Padding(0);

            contentPanel.BackColor = ColorScheme.Dark;
            toolbarsManager.Visible = false;
            referenceLabel.Visible = false;
            helpBox.Visible = false;
            okButton.Visible = false;
            // okButton2 takes the place of okButton in the compact layout.
            okButton2.Visible = true;
            cancelledButton.Visible = false;
            quotationTypeEditor.Visible = false;
            quotationTypeLabel.Visible = false;
            coreStatementLabel.Visible = false;
            textLabel.Visible = false;
            pageRangeLabel.Visible = false;
            keywordsLabel.Visible = false;
            categoriesLabel.Visible = false;
            groupsLabel.Visible = false;

            // Sets the button 4 scaled pixels up and to the left of the parent's icon box so it
            // covers the icon there; the bitmap is scaled only once the button has a handle.
            quotationTypeButton.Location = new Point(InplaceEditorParent.IconBoxBounds.X - 4.ScaleX(),
                InplaceEditorParent.IconBoxBounds.Y - 4.ScaleY());
            quotationTypeButton.Image = quotationTypeButton.IsHandleCreated ? _originalKnowledgeItem.GetIcon().ScaleBitmap() : _originalKnowledgeItem.GetIcon();
            quotationTypeButton.Visible = true;

            #region Core Statement
            coreStatementEditor.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            coreStatementEditor.Location = InplaceEditorParent.CoreStatementEditorBounds.Location;
            // Multiline is switched off before resizing, then switched on only when height divided
            // by AutoScaleSize.Height exceeds 30; for example a height of 40 at a scale height of
            // 1 gives 40 > 30 and turns it on, while 24 leaves it off.
            coreStatementEditor.Multiline = false;
            coreStatementEditor.Size = new Size(InplaceEditorParent.KnowledgeItemTextEditorBounds.Width, InplaceEditorParent.CoreStatementEditorBounds.Height);
            coreStatementEditor.Multiline = Convert.ToSingle(coreStatementEditor.Height) /
                                            Control2.AutoScaleSize.Height > 30;
            coreStatementEditor.ForeColor = KnownColors.TitleBlue;
            coreStatementEditor.DefaultText = ZenlaNia.Resources.Entities.KnowledgeItem_CoreStatement;
            #endregion

            #region Text Editor
            wordProcessor.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            wordProcessor.Location = InplaceEditorParent.KnowledgeItemTextEditorBounds.Location;
            wordProcessor.Editor.BorderStyle = ZenlaNia.Controls.BorderStyle.Flat;
            var maxWidth = InplaceEditorParent.KnowledgeItemTextEditorBounds.Width;
            // In auto-height mode the height is capped so that the word processor, the three
            // stacked editors and a 10-pixel scaled margin fit under MaxHeight; for example
            // MaxHeight 600, Top 40, editors 25 each and margin 10 give 600 - 40 - 75 - 10 = 475,
            // so a bounds height of 500 becomes 475 and 300 stays 300.
            var maxHeight = InplaceEditorParent.IsKnowledgeItemTextEditorAutoHeight
                                ? Math.Min(
                                    InplaceEditorParent.KnowledgeItemTextEditorBounds.Height,
                                    InplaceEditorParent.MaxHeight
                                    - wordProcessor.Top
                                    - keywordsEditor.Height
                                    - categoriesEditor.Height
                                    - groupsEditor.Height
                                    - 10.ScaleY())
                                : InplaceEditorParent.KnowledgeItemTextEditorBounds.Height;

            wordProcessor.Size = new Size(maxWidth, maxHeight);
            #endregion

            #region Chain Button and OpenInCaviBox
            // Both buttons sit 2 scaled pixels right of the word processor, the chain button 3
            // pixels above the core statement and the open-in-window button directly below it.
            chainButton.Location = new Point(wordProcessor.Right + (2.ScaleX()),
                coreStatementEditor.Top - 3.ScaleY());
              chainButton.Anchor = AnchorStyles.Top | AnchorStyles.Left;

            openInWindowButton.Visible = true;
            openInWindowButton.Location = new Point(wordProcessor.Right + (2.ScaleX()), chainButton.Bottom);
            #endregion

            #region Keywords Editor
            // Marks the keywords editor for a refresh because its layout is rebuilt here.
            _refreshKeywordsEditorPending = true;
            keywordsEditor.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            // Each editor in the stack starts one pixel above the bottom of the control above it,
            // so neighbouring borders overlap instead of doubling.
            keywordsEditor.Location = new Point(wordProcessor.Left,
                wordProcessor.Bottom - 1);
            keywordsEditor.Width = wordProcessor.Width;
            keywordsEditor.DefaultText = ZenlaNia.Resources.ControlTexts.KeywordsEditorDefaultText;
            #endregion

            #region Keywords Menu Button
            keywordsButton.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            keywordsButton.Location = new Point(quotationTypeButton.Left,
                keywordsEditor.Top);
            keywordsButton.Visible =
                isOwnerOfProject;
            #endregion

            #region Categories editor

            categoriesEditor.Visible = true;
            categoriesEditor.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            categoriesEditor.Location = new Point(keywordsEditor.Left,
                keywordsEditor.Bottom - 1);
            categoriesEditor.Width = keywordsEditor.Width;
            categoriesEditor.DefaultText = ZenlaNia.Resources.ControlTexts.CategoriesEditorDefaultText;
            #endregion

            #region Categories Menu Button
            categoriesButton.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            categoriesButton.Location = new Point(quotationTypeButton.Left,
                categoriesEditor.Top);

            categoriesButton.Visible = isOwnerOfProject;
            #endregion

            #region Groups Editor
            _refreshGroupsEditorPending = true;
            groupsEditor.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            groupsEditor.Location = new Point(categoriesEditor.Left,
                categoriesEditor.Bottom - 1);
            groupsEditor.Width = categoriesEditor.Width;
            groupsEditor.DefaultText = ZenlaNia.Resources.ControlTexts.GroupsEditorDefaultText;
            #endregion

            #region Groups Menu Button
            groupsButton.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            groupsButton.Location = new Point(quotationTypeButton.Left,
                groupsEditor.Top);

            groupsButton.Visible = isOwnerOfProject;
            #endregion

            // Converts the bottom-left corner of the groups editor through screen coordinates into
            // this form's client coordinates, because the editor may sit inside nested panels; its
            // Y later sets the form height.
            var scrapBounds = PointToClient(groupsEditor.Parent.PointToScreen(new Point(groupsEditor.Left, groupsEditor.Bottom)));

            okButton2.Location = new Point(wordProcessor.Right + (2.ScaleX()),
                groupsEditor.Bottom - okButton2.Height);
            okButton2.Anchor = AnchorStyles.Top | AnchorStyles.Left;

            #region Page Range Editor
            // Without a reference there is no page range or reference to edit, so both editors are
            // hidden.
            if (_originalKnowledgeItem.Reference == null)
            {
                pageRangeEditor.Visible = false;
                referenceEditor.Visible = false;
            }
            else
            {
                pageRangeEditor.Visible = true;
                pageRangeEditor.Anchor = AnchorStyles.Top | AnchorStyles.Left;
                pageRangeEditor.DefaultText = ZenlaNia.Resources.Entities.KnowledgeItem_PageRange;

                // When the parent shows the reference row, the reference editor goes 5 scaled
                // pixels below the groups editor, 70 pixels narrower, with a 60-pixel page range
                // editor to its right. The scrap point moves to the reference editor's bottom so
                // the form grows to include it.
                if (InplaceEditorParent.KnowledgeItemComposition.IsRowVisible(
                    KnowledgeItemPropertyDescriptor.Reference))
                {
                    referenceEditor.Visible = true;
                    referenceEditor.Location = new Point(groupsEditor.Left,
                        groupsEditor.Bottom + 5.ScaleY());
                    referenceEditor.Width = groupsEditor.Width - 70.ScaleX();
                    scrapBounds = PointToClient(referenceEditor.Parent.PointToScreen(new Point(referenceEditor.Left, referenceEditor.Bottom)));

                    pageRangeEditor.Location = new Point(referenceEditor.Right + 10.ScaleX(), referenceEditor.Top);
                    pageRangeEditor.Width = (int)(60.ScaleX());
                }
                else
                {
                    referenceEditor.Visible = false;
                    // Otherwise the page range editor takes exactly the bounds the parent reports
                    // for it.
                    pageRangeEditor.Location = InplaceEditorParent.PageRangeEditorBounds.Location;
                    pageRangeEditor.Size = InplaceEditorParent.PageRangeEditorBounds.Size;
                }
            }

            #endregion

            #region Set TabIndizes

            // With the reference row shown, the page range editor comes late in the tab order;
            // otherwise it is first.
            if (InplaceEditorParent.KnowledgeItemComposition.IsRowVisible(
                KnowledgeItemPropertyDescriptor.Reference))
            {
                quotationTypeButton.TabIndex = 0;
                coreStatementEditor.TabIndex = 1;
                wordProcessor.TabIndex = 2;
                keywordsButton.TabIndex = 3;
                keywordsEditor.TabIndex = 4;
                categoriesButton.TabIndex = 5;
                categoriesButton.TabIndex = 6;
                categoriesEditor.TabIndex = 7;
                groupsButton.TabIndex = 8;
                groupsEditor.TabIndex = 9;
                pageRangeEditor.TabIndex = 10;
                chainButton.TabIndex = 11;
                openInWindowButton.TabIndex = 12;
            }
            else
            {
                pageRangeEditor.TabIndex = 0;
                quotationTypeButton.TabIndex = 1;
                coreStatementEditor.TabIndex = 2;
                wordProcessor.TabIndex = 3;
                keywordsButton.TabIndex = 4;
                keywordsEditor.TabIndex = 5;
                categoriesButton.TabIndex = 6;
                categoriesEditor.TabIndex = 7;
                groupsButton.TabIndex = 8;
                groupsEditor.TabIndex = 9;
                chainButton.TabIndex = 10;
                openInWindowButton.TabIndex = 11;
            }
            #endregion

            // Items without a reference get extra height equal to the created/modified info
            // button.
            if (_originalKnowledgeItem.Reference == null)
            {
                scrapBounds.Y += this.createdModifedInfoMenuButton.Height;

            }
            // Width matches the parent and height is at least 20; for example a scrap Y of 300
            // plus a scaled 10 gives 310.
            Size = new Size(
                InplaceEditorParent.Width,
                Math.Max(20, scrapBounds.Y + 10.ScaleY()));

            // If the form would extend below MaxBottom it is moved up so its bottom lands there;
            // for example Y 700, height 310 and MaxBottom 900 give 1010 > 900, so yPos becomes
            // 590.
            var yPos = InplaceEditorParent.ScreenLocation.Y + Height > InplaceEditorParent.MaxBottom ? InplaceEditorParent.MaxBottom - Height : InplaceEditorParent.ScreenLocation.Y;
            Location = new Point(InplaceEditorParent.ScreenLocation.X, yPos);
            // The message filter is registered only after the layout and position are final.
            AddMessageFilter();
        }
        #endregion
        #endregion
        #region Events
        protected override void OnLoad(EventArgs e)
        {
            try
            {
                // The flag stays set for the whole load and is cleared in the finally block even
                // if a step throws.
                _inPlaceEditorLoading = true;

                #region Localize Toolbars and shortcut keys
                // Temporary disable events
                try
                {
                    // Toolbar events are disabled and updates batched while tool properties
                    // change; the finally block restores both even when a tool lookup fails.
                    toolbarsManager.BeginUpdate();
                    toolbarsManager.EventManager.AllEventsEnabled = false;
                    // Show font names in fontname combobox
                    toolbarsManager.ShowFontNamesInFont = Program.Settings.General.ShowFontNamesInFont;
                    // Update shortcut keys
                    // Reset Formatting
                    toolbarsManager.Tools["FormatResetAll"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Space);
                    // Remove Tabs and Returns
                    toolbarsManager.Tools["FormatRemoveReturnsAndTabs"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Alt | Keys.Space);
                    // Paste Text without formatting
                    toolbarsManager.Tools["PasteText"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Alt | Keys.V);
                    // Show Zoomwindow
                    toolbarsManager.Tools["ShowZoomWindow"].SharedProps.Shortcut = Shortcut.AltF8;
                    // Special characters
                    toolbarsManager.Tools["SpecialCharsConvertTextToUnicodeCharacter"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Alt | Keys.U);
                    toolbarsManager.Tools["SpecialCharsNonBreakingSpace"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Shift | Keys.Space);

                    // Hide SoftHyphen
                    toolbarsManager.Tools["SpecialCharsSoftHyphen"].SharedProps.Visible = false;
                }
                finally
                {
                    // Enable events
                    toolbarsManager.EventManager.AllEventsEnabled = true;
                    toolbarsManager.EndUpdate();
                }
                #endregion

                // Order matters: the word processor is initialized and the form reset before
                // base.OnLoad, the in-place layout runs afterwards, and the focus timer starts
                // last.
                InitializeWordProcessor();
                Reset(ResetType.OnLoad);

                base.OnLoad(e);

                if (InplaceEditorParent != null) BuildInplaceEditor();

                focusTimer.Start();
            }
            finally
            {
                _inPlaceEditorLoading = false;
            }
        }

        protected override void OnToolClick(ToolClickEventArgs e)
{
            // Clicks on the font name and size tools are swallowed here and never reach the base
            // handler.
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

        protected override void OnUserSettingsChanged(SettingsEventArgs e)
        {
            // While events are suspended, the whole handler is skipped, base handling included.
            if (_eventsSuspended) return;

            switch (e.Name)
            {
                case "DefaultSpellCheckCulture":
                    // A new spell-check culture resets the editor's default font.
                    WordProcessorUtility.ResetDefaultFont(wordProcessor.Editor);
                    break;

                case "IsSpellCheckEnabled":
                    ResetSpellCheckStatus();
                    break;

                case "WordProcessorShowGridLines":
                    // For each display setting, TerMenuSelect2 reads the current state for the
                    // command number paired with it, and that number is sent as Command only when
                    // the state differs from the setting, so the toggle brings the editor into
                    // line.
                    if (wordProcessor.Editor.TerMenuSelect2(699) != Program.Settings.WordProcessor.ShowGridLines)
                        wordProcessor.Editor.Command = 699;
                    break;

                case "WordProcessorShowHiddenText":
                    if (wordProcessor.Editor.TerMenuSelect2(686) != Program.Settings.WordProcessor.ShowHiddenText)
                        wordProcessor.Editor.Command = 686;
                    break;

                case "WordProcessorShowParagraphMarker":
                    if (wordProcessor.Editor.TerMenuSelect2(692) != Program.Settings.WordProcessor.ShowParagraphMarker)
                        wordProcessor.Editor.Command = 692;
                    break;

                case "WordProcessorShowRuler":
                    if (wordProcessor.Editor.TerMenuSelect2(680) != Program.Settings.WordProcessor.ShowRuler)
                        wordProcessor.Editor.Command = 680;
                    break;
            }

            base.OnUserSettingsChanged(e);
        }

        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                // A WParam of zero means the application is losing activation; only an in-place
                // editor that is neither closing nor resetting reacts to it.
                case 0x001C: // WM_ACTIVATEAPP
                    if (m.WParam == IntPtr.Zero && InplaceEditorParent != null && !_inPlaceEditorClosing && !_resetRunning)
                    {
                        if (_inPlaceEditorClosing) return;
                        var wasInPlaceEditorClosing = _inPlaceEditorClosing;
                        try
                        {
                            // Setting the closing flag blocks re-entry and BuildInplaceEditor
                            // while validating and saving. If Save fails, the form stays open and
                            // the message is not passed to base.WndProc.
                            _inPlaceEditorClosing = true;
                            Validate();
                            if (!Save(true)) return;
                            Close();
                        }
                        finally
                        {
                            // Restores the previous flag value whether the save succeeds, fails or
                            // throws.
                            _inPlaceEditorClosing = wasInPlaceEditorClosing;
                        }

                    }
                    break;
            }
            base.WndProc(ref m);
        }
        #endregion
    }
}
