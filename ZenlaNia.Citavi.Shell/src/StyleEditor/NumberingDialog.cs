/*
 * Builds a fixed-size dialog that shows the reference-number settings of a citation style on two
 * tabs, one for the bibliography and one for the running text, with a word-processor preview strip
 * and OK/Cancel buttons below. The constructor first creates every control through
 * InitializeComponent. Outside the designer it then sets the icon, keeps the given CitationStyle
 * in _citationStyle and calls Initialize, in that order, so Initialize can rely on the controls
 * already existing. UICulture reduces the application's UI language to either German or English.
 */
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Citavi.Shell.Properties;
using ZenlaNia.Controls;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Button = ZenlaNia.Controls.Button;
using CheckBox = ZenlaNia.Controls.CheckBox;
using Label = ZenlaNia.Controls.Label;
using TabControl = ZenlaNia.Controls.TabControl;
namespace ZenlaNia.Citavi.Shell.StyleEditor
{
    public class NumberingDialog : FormBase
    {
        #region *** Variables  ***
        /// <summary>
        /// Container for designer-managed components; InitializeComponent never assigns it here, so
        /// it stays null and Dispose skips it.
        /// </summary>
        System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Citation style the dialog works on; it is assigned only at run time, so it stays null
        /// while the form is opened in the designer.
        /// </summary>
        CitationStyle _citationStyle;
        private TabControl mainTabControl;
        private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage1;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl1;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl2;
        private Button okButton;
        private Button cancelledButton;
        private Panel redrawPanel;
        private ZenlaNia.Controls.WordProcessor.WordProcessorControl previewWordProcessor;
        private Label mainIndexLeadingTextDisplayLabel;
        private Label mainIndexSegregatingTextLabel;
        private Label mainIndexTrailingTextLabel;
        private TextEditor mainIndexSegregatingTextEditor;
        private Label mainIndexSegregatingTextDisplayLabel;
        private Label mainIndexNumberFontStyleLabel;
        private Label mainIndexFillMinimumLengthWithLabel;
        private Label mainIndexMinimumLengthLabel;
        private Label mainIndexLeadingTextLabel;
        private Label mainIndexTrailingTextDisplayLabel;
        private TextEditor mainIndexNumberFontStyleEditor;
        private TextEditor mainIndexTrailingTextFontStyleEditor;
        private TextEditor mainIndexFillMinimumLengthWithEditor;
        private TextEditor mainIndexLeadingTextFontStyleEditor;
        private TextEditor mainIndexMinimumLengthEditor;
        private TextEditor mainIndexTrailingTextEditor;
        private TextEditor mainIndexLeadingTextEditor;
        private Label optionMergeNonRecurringReferencesFromMultipleCitationsLabel;
        private Label optionMergeAllReferencesFromMultipleCitationsLabel;
        private CheckBox mergeReferencesFromMultipleCitationsInCompositeCitationCheckBox;
        private CheckBox optionMergeAllReferencesFromMultipleCitationsCheckBox;
        private CheckBox optionMergeNonRecurringReferencesFromMultipleCitationsCheckBox;
        private Label mergeReferencesFromMultipleCitationsInCompositeCitationLabel;
        private Label subIndexTextAfterRepeatedMainIndexDisplayLabel;
        private Label subIndexTrailingTextDisplayLabel;
        private TextEditor subIndexTrailingTextFontStyleEditor;
        private Label subIndexTrailingTextLabel;
        private TextEditor subIndexTrailingTextEditor;
        private TextEditor subIndexNumeralFontStyleEditor;
        private TextEditor subIndexNumeralTypeEditor;
        private Label subIndexNumeralTypeLabel;
        private TextEditor subIndexTextAfterRepeatedMainIndexFontStyleEditor;
        private TextEditor subIndexTextAfterRepeatedMainIndexEditor;
        private Label subIndexTextAfterRepeatedMainIndexLabel;
        private TextEditor subIndexRepeatedMainIndexFontStyleEditor;
        private CheckBox subIndexRepeatMainIndexCheckBox;
        private TextEditor subIndexLeadingTextFontStyleEditor;
        private Label subIndexLeadingTextLabel;
        private TextEditor subIndexLeadingTextEditor;
        private Label subIndexLeadingTextDisplayLabel;
        private Label indexNumberDefinitionInTextLabel;
        private Label rangifySubIndexNumbersExampleLabel;
        private Label rangifyMainIndexNumbersExampleLabel;
        private Label rangifySubIndexNumbersMinConsecutiveNumbersLabel;
        private Label rangifySubIndexNunbersRangeCharactersLabel;
        private TextEditor rangifySubIndexNumbersMinConsecutiveNumbersEditor;
        private TextEditor rangifySubIndexNumbersRangeCharactersEditor;
        private CheckBox rangifySubIndexNumbersInMultipleCitationCheckBox;
        private Label rangifyMainIndexNumbersMinConsecutiveNumbersLabel;
        private Label rangifyMainIndexNunbersRangeCharactersLabel;
        private TextEditor rangifyMainIndexNumbersMinConsecutiveNumbersEditor;
        private TextEditor rangifyMainIndexNumbersRangeCharactersEditor;
        private CheckBox rangifyMainIndexNumbersInMultipleCitationCheckBox;
        private Label bibliographyMultipleCitationsTitleLabel;
        private Label inTextMultipleCitationsTitleLabel;
        private Label inTextMultipleCitationsSubIndexSeparatorLabel;
        private TextEditor inTextMultipleCitationsSubIndexSeparatorEditor;
        private Label inTextMultipleCitationsMainIndexSeparatorLabel;
        private TextEditor inTextMultipleCitationsMainIndexSeparatorEditor;
        private Label rangifyIndexNumbersDisclaimerLabel;
        private TextEditor showMainIndexNumbersOptionsEditor;
        private Label showMainIndexNumbersOptionsLabel;
        private Label showMainIndexNumbersOptionsExampleLabel;
        #endregion
        #region *** Properties  ***
        /// <summary>
        /// Returns only "de" or "en": for example, a UI culture of de-AT has the two-letter name
        /// "de" and yields German, while fr-FR falls through to English.
        /// </summary>
        System.Globalization.CultureInfo UICulture
        {
            get
            {
                // The designer host has no running engine, so design time always gets English
                // without touching Program.Engine.
                if (!Environment.DesignTime)
                {
                    // Guards the Settings access below; before the engine exists English is the
                    // fallback.
                    if (Program.Engine == null)
                        return CultureInfo.GetCultureInfo("en");
                    else if (String.Equals(Program.Engine.Settings.General.UICulture.TwoLetterISOLanguageName, "de", StringComparison.OrdinalIgnoreCase))
                    {
                        return CultureInfo.GetCultureInfo("de");
                    }
                    else
                    {
                        return CultureInfo.GetCultureInfo("en");
                    }
                }
                else
                    return CultureInfo.GetCultureInfo("en");
            }
        }
        #endregion
        #region *** Constructors ***
        /// <summary>
        /// The owner form is passed to FormBase; the citation style may be any value the caller
        /// supplies, since nothing here checks it for null.
        /// </summary>
        internal NumberingDialog(Form dialogOwner, CitationStyle citationStyle) : base(dialogOwner)
        {
            InitializeComponent();
            // Skipping this block at design time lets the designer create the form without loading
            // resources or reading the citation style.
            if (!Environment.DesignTime)
            {
                this.Icon = Properties.Resources.CitaviProgramIcon;
                _citationStyle = citationStyle;
                // Must run after InitializeComponent, because the controls it could fill are
                // created there.
                Initialize();
            }
        }
        #endregion
        #region *** Methods     ***
        private void Initialize()
        {
        }
        #endregion
        #region Component Designer generated code
        /// <summary>
        /// Releases the components container on explicit disposal only, then lets the base form
        /// dispose its child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// The form's full size is 815x623 with a FixedSingle border. redrawPanel fills it and
        /// holds the tab control, the preview, and the OK and Cancel buttons. The buttons are
        /// anchored bottom-right. The bibliography tab page sits at (1,28), and the second page is
        /// parked at -10000 until its tab is chosen. The font-style and numeral-type editors are
        /// read-only, gray and static, so they only display values. The display labels start with
        /// zero width. Every SuspendLayout and BeginInit at the top is matched by a ResumeLayout or
        /// EndInit at the end, so layout runs once after all properties are set.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NumberingDialog));
            Infragistics.Win.UltraWinTabControl.UltraTab ultra_tabPageStyleSettings = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            this.ultraTabPageControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.bibliographyMultipleCitationsTitleLabel = new ZenlaNia.Controls.Label();
            this.subIndexTextAfterRepeatedMainIndexDisplayLabel = new ZenlaNia.Controls.Label();
            this.subIndexTrailingTextDisplayLabel = new ZenlaNia.Controls.Label();
            this.subIndexTrailingTextFontStyleEditor = new ZenlaNia.Controls.TextEditor();
            this.subIndexTrailingTextLabel = new ZenlaNia.Controls.Label();
            this.subIndexTrailingTextEditor = new ZenlaNia.Controls.TextEditor();
            this.subIndexNumeralFontStyleEditor = new ZenlaNia.Controls.TextEditor();
            this.subIndexNumeralTypeEditor = new ZenlaNia.Controls.TextEditor();
            this.subIndexNumeralTypeLabel = new ZenlaNia.Controls.Label();
            this.subIndexTextAfterRepeatedMainIndexFontStyleEditor = new ZenlaNia.Controls.TextEditor();
            this.subIndexTextAfterRepeatedMainIndexEditor = new ZenlaNia.Controls.TextEditor();
            this.subIndexTextAfterRepeatedMainIndexLabel = new ZenlaNia.Controls.Label();
            this.subIndexRepeatedMainIndexFontStyleEditor = new ZenlaNia.Controls.TextEditor();
            this.subIndexRepeatMainIndexCheckBox = new ZenlaNia.Controls.CheckBox();
            this.subIndexLeadingTextFontStyleEditor = new ZenlaNia.Controls.TextEditor();
            this.subIndexLeadingTextLabel = new ZenlaNia.Controls.Label();
            this.subIndexLeadingTextEditor = new ZenlaNia.Controls.TextEditor();
            this.subIndexLeadingTextDisplayLabel = new ZenlaNia.Controls.Label();
            this.mergeReferencesFromMultipleCitationsInCompositeCitationLabel = new ZenlaNia.Controls.Label();
            this.optionMergeNonRecurringReferencesFromMultipleCitationsLabel = new ZenlaNia.Controls.Label();
            this.optionMergeAllReferencesFromMultipleCitationsLabel = new ZenlaNia.Controls.Label();
            this.mergeReferencesFromMultipleCitationsInCompositeCitationCheckBox = new ZenlaNia.Controls.CheckBox();
            this.optionMergeAllReferencesFromMultipleCitationsCheckBox = new ZenlaNia.Controls.CheckBox();
            this.optionMergeNonRecurringReferencesFromMultipleCitationsCheckBox = new ZenlaNia.Controls.CheckBox();
            this.mainIndexLeadingTextDisplayLabel = new ZenlaNia.Controls.Label();
            this.mainIndexSegregatingTextLabel = new ZenlaNia.Controls.Label();
            this.mainIndexTrailingTextLabel = new ZenlaNia.Controls.Label();
            this.mainIndexSegregatingTextEditor = new ZenlaNia.Controls.TextEditor();
            this.mainIndexSegregatingTextDisplayLabel = new ZenlaNia.Controls.Label();
            this.mainIndexNumberFontStyleLabel = new ZenlaNia.Controls.Label();
            this.mainIndexFillMinimumLengthWithLabel = new ZenlaNia.Controls.Label();
            this.mainIndexMinimumLengthLabel = new ZenlaNia.Controls.Label();
            this.mainIndexLeadingTextLabel = new ZenlaNia.Controls.Label();
            this.mainIndexTrailingTextDisplayLabel = new ZenlaNia.Controls.Label();
            this.mainIndexNumberFontStyleEditor = new ZenlaNia.Controls.TextEditor();
            this.mainIndexTrailingTextFontStyleEditor = new ZenlaNia.Controls.TextEditor();
            this.mainIndexFillMinimumLengthWithEditor = new ZenlaNia.Controls.TextEditor();
            this.mainIndexLeadingTextFontStyleEditor = new ZenlaNia.Controls.TextEditor();
            this.mainIndexMinimumLengthEditor = new ZenlaNia.Controls.TextEditor();
            this.mainIndexTrailingTextEditor = new ZenlaNia.Controls.TextEditor();
            this.mainIndexLeadingTextEditor = new ZenlaNia.Controls.TextEditor();
            this.ultraTabPageControl2 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.showMainIndexNumbersOptionsExampleLabel = new ZenlaNia.Controls.Label();
            this.showMainIndexNumbersOptionsEditor = new ZenlaNia.Controls.TextEditor();
            this.showMainIndexNumbersOptionsLabel = new ZenlaNia.Controls.Label();
            this.rangifyIndexNumbersDisclaimerLabel = new ZenlaNia.Controls.Label();
            this.inTextMultipleCitationsSubIndexSeparatorLabel = new ZenlaNia.Controls.Label();
            this.inTextMultipleCitationsSubIndexSeparatorEditor = new ZenlaNia.Controls.TextEditor();
            this.inTextMultipleCitationsMainIndexSeparatorLabel = new ZenlaNia.Controls.Label();
            this.inTextMultipleCitationsMainIndexSeparatorEditor = new ZenlaNia.Controls.TextEditor();
            this.inTextMultipleCitationsTitleLabel = new ZenlaNia.Controls.Label();
            this.indexNumberDefinitionInTextLabel = new ZenlaNia.Controls.Label();
            this.rangifySubIndexNumbersExampleLabel = new ZenlaNia.Controls.Label();
            this.rangifyMainIndexNumbersExampleLabel = new ZenlaNia.Controls.Label();
            this.rangifySubIndexNumbersMinConsecutiveNumbersLabel = new ZenlaNia.Controls.Label();
            this.rangifySubIndexNunbersRangeCharactersLabel = new ZenlaNia.Controls.Label();
            this.rangifySubIndexNumbersMinConsecutiveNumbersEditor = new ZenlaNia.Controls.TextEditor();
            this.rangifySubIndexNumbersRangeCharactersEditor = new ZenlaNia.Controls.TextEditor();
            this.rangifySubIndexNumbersInMultipleCitationCheckBox = new ZenlaNia.Controls.CheckBox();
            this.rangifyMainIndexNumbersMinConsecutiveNumbersLabel = new ZenlaNia.Controls.Label();
            this.rangifyMainIndexNunbersRangeCharactersLabel = new ZenlaNia.Controls.Label();
            this.rangifyMainIndexNumbersMinConsecutiveNumbersEditor = new ZenlaNia.Controls.TextEditor();
            this.rangifyMainIndexNumbersRangeCharactersEditor = new ZenlaNia.Controls.TextEditor();
            this.rangifyMainIndexNumbersInMultipleCitationCheckBox = new ZenlaNia.Controls.CheckBox();
            this.mainTabControl = new ZenlaNia.Controls.TabControl();
            this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this.previewWordProcessor = new ZenlaNia.Controls.WordProcessor.WordProcessorControl();
            this.okButton = new ZenlaNia.Controls.Button();
            this.cancelledButton = new ZenlaNia.Controls.Button();
            this.redrawPanel = new System.Windows.Forms.Panel();
            this.ultraTabPageControl1.SuspendLayout();
            this.ultraTabPageControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.previewWordProcessor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mainTabControl)).BeginInit();
            this.mainTabControl.SuspendLayout();
            this.redrawPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // ultraTabPageControl1
            // 
            this.ultraTabPageControl1.Controls.Add(this.bibliographyMultipleCitationsTitleLabel);
            this.ultraTabPageControl1.Controls.Add(this.subIndexTextAfterRepeatedMainIndexDisplayLabel);
            this.ultraTabPageControl1.Controls.Add(this.subIndexTrailingTextDisplayLabel);
            this.ultraTabPageControl1.Controls.Add(this.subIndexTrailingTextFontStyleEditor);
            this.ultraTabPageControl1.Controls.Add(this.subIndexTrailingTextLabel);
            this.ultraTabPageControl1.Controls.Add(this.subIndexTrailingTextEditor);
            this.ultraTabPageControl1.Controls.Add(this.subIndexNumeralFontStyleEditor);
            this.ultraTabPageControl1.Controls.Add(this.subIndexNumeralTypeEditor);
            this.ultraTabPageControl1.Controls.Add(this.subIndexNumeralTypeLabel);
            this.ultraTabPageControl1.Controls.Add(this.subIndexTextAfterRepeatedMainIndexFontStyleEditor);
            this.ultraTabPageControl1.Controls.Add(this.subIndexTextAfterRepeatedMainIndexEditor);
            this.ultraTabPageControl1.Controls.Add(this.subIndexTextAfterRepeatedMainIndexLabel);
            this.ultraTabPageControl1.Controls.Add(this.subIndexRepeatedMainIndexFontStyleEditor);
            this.ultraTabPageControl1.Controls.Add(this.subIndexRepeatMainIndexCheckBox);
            this.ultraTabPageControl1.Controls.Add(this.subIndexLeadingTextFontStyleEditor);
            this.ultraTabPageControl1.Controls.Add(this.subIndexLeadingTextLabel);
            this.ultraTabPageControl1.Controls.Add(this.subIndexLeadingTextEditor);
            this.ultraTabPageControl1.Controls.Add(this.subIndexLeadingTextDisplayLabel);
            this.ultraTabPageControl1.Controls.Add(this.mergeReferencesFromMultipleCitationsInCompositeCitationLabel);
            this.ultraTabPageControl1.Controls.Add(this.optionMergeNonRecurringReferencesFromMultipleCitationsLabel);
            this.ultraTabPageControl1.Controls.Add(this.optionMergeAllReferencesFromMultipleCitationsLabel);
            this.ultraTabPageControl1.Controls.Add(this.mergeReferencesFromMultipleCitationsInCompositeCitationCheckBox);
            this.ultraTabPageControl1.Controls.Add(this.optionMergeAllReferencesFromMultipleCitationsCheckBox);
            this.ultraTabPageControl1.Controls.Add(this.optionMergeNonRecurringReferencesFromMultipleCitationsCheckBox);
            this.ultraTabPageControl1.Controls.Add(this.mainIndexLeadingTextDisplayLabel);
            this.ultraTabPageControl1.Controls.Add(this.mainIndexSegregatingTextLabel);
            this.ultraTabPageControl1.Controls.Add(this.mainIndexTrailingTextLabel);
            this.ultraTabPageControl1.Controls.Add(this.mainIndexSegregatingTextEditor);
            this.ultraTabPageControl1.Controls.Add(this.mainIndexSegregatingTextDisplayLabel);
            this.ultraTabPageControl1.Controls.Add(this.mainIndexNumberFontStyleLabel);
            this.ultraTabPageControl1.Controls.Add(this.mainIndexFillMinimumLengthWithLabel);
            this.ultraTabPageControl1.Controls.Add(this.mainIndexMinimumLengthLabel);
            this.ultraTabPageControl1.Controls.Add(this.mainIndexLeadingTextLabel);
            this.ultraTabPageControl1.Controls.Add(this.mainIndexTrailingTextDisplayLabel);
            this.ultraTabPageControl1.Controls.Add(this.mainIndexNumberFontStyleEditor);
            this.ultraTabPageControl1.Controls.Add(this.mainIndexTrailingTextFontStyleEditor);
            this.ultraTabPageControl1.Controls.Add(this.mainIndexFillMinimumLengthWithEditor);
            this.ultraTabPageControl1.Controls.Add(this.mainIndexLeadingTextFontStyleEditor);
            this.ultraTabPageControl1.Controls.Add(this.mainIndexMinimumLengthEditor);
            this.ultraTabPageControl1.Controls.Add(this.mainIndexTrailingTextEditor);
            this.ultraTabPageControl1.Controls.Add(this.mainIndexLeadingTextEditor);
            this.ultraTabPageControl1.Location = new System.Drawing.Point(1, 28);
            this.ultraTabPageControl1.Name = "ultraTabPageControl1";
            this.ultraTabPageControl1.Size = new System.Drawing.Size(787, 484);
            // 
            // bibliographyMultipleCitationsTitleLabel
            // 
            this.bibliographyMultipleCitationsTitleLabel.Location = new System.Drawing.Point(10, 157);
            this.bibliographyMultipleCitationsTitleLabel.Margin = new System.Windows.Forms.Padding(10, 10, 0, 0);
            this.bibliographyMultipleCitationsTitleLabel.Name = "bibliographyMultipleCitationsTitleLabel";
            this.bibliographyMultipleCitationsTitleLabel.Size = new System.Drawing.Size(157, 21);
            this.bibliographyMultipleCitationsTitleLabel.Style = ZenlaNia.Controls.LabelStyle.TreeNode;
            this.bibliographyMultipleCitationsTitleLabel.TabIndex = 17;
            this.bibliographyMultipleCitationsTitleLabel.Text = "Mehrfach-Nachweise";
            // 
            // subIndexTextAfterRepeatedMainIndexDisplayLabel
            // 
            this.subIndexTextAfterRepeatedMainIndexDisplayLabel.Location = new System.Drawing.Point(602, 377);
            this.subIndexTextAfterRepeatedMainIndexDisplayLabel.Margin = new System.Windows.Forms.Padding(0);
            this.subIndexTextAfterRepeatedMainIndexDisplayLabel.Name = "subIndexTextAfterRepeatedMainIndexDisplayLabel";
            this.subIndexTextAfterRepeatedMainIndexDisplayLabel.Size = new System.Drawing.Size(0, 15);
            this.subIndexTextAfterRepeatedMainIndexDisplayLabel.TabIndex = 34;
            // 
            // subIndexTrailingTextDisplayLabel
            // 
            this.subIndexTrailingTextDisplayLabel.Location = new System.Drawing.Point(602, 417);
            this.subIndexTrailingTextDisplayLabel.Margin = new System.Windows.Forms.Padding(0);
            this.subIndexTrailingTextDisplayLabel.Name = "subIndexTrailingTextDisplayLabel";
            this.subIndexTrailingTextDisplayLabel.Size = new System.Drawing.Size(0, 15);
            this.subIndexTrailingTextDisplayLabel.TabIndex = 41;
            // 
            // subIndexTrailingTextFontStyleEditor
            // 
            this.subIndexTrailingTextFontStyleEditor.AllowContextMenu = false;
            this.subIndexTrailingTextFontStyleEditor.AllowCut = false;
            this.subIndexTrailingTextFontStyleEditor.AllowPaste = false;
            this.subIndexTrailingTextFontStyleEditor.AllowUndo = false;
            this.subIndexTrailingTextFontStyleEditor.AllowZoom = false;
            this.subIndexTrailingTextFontStyleEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.subIndexTrailingTextFontStyleEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.Static;
            this.subIndexTrailingTextFontStyleEditor.ForeColor = System.Drawing.Color.Gray;
            this.subIndexTrailingTextFontStyleEditor.Location = new System.Drawing.Point(358, 415);
            this.subIndexTrailingTextFontStyleEditor.Margin = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.subIndexTrailingTextFontStyleEditor.Name = "subIndexTrailingTextFontStyleEditor";
            this.subIndexTrailingTextFontStyleEditor.ReadOnly = true;
            this.subIndexTrailingTextFontStyleEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.Static;
            this.subIndexTrailingTextFontStyleEditor.Size = new System.Drawing.Size(227, 21);
            this.subIndexTrailingTextFontStyleEditor.TabIndex = 40;
            // 
            // subIndexTrailingTextLabel
            // 
            this.subIndexTrailingTextLabel.Location = new System.Drawing.Point(53, 417);
            this.subIndexTrailingTextLabel.Margin = new System.Windows.Forms.Padding(10, 10, 0, 0);
            this.subIndexTrailingTextLabel.Name = "subIndexTrailingTextLabel";
            this.subIndexTrailingTextLabel.Size = new System.Drawing.Size(209, 15);
            this.subIndexTrailingTextLabel.TabIndex = 38;
            this.subIndexTrailingTextLabel.Text = "Text nach der Unter-Referenznummer:";
            // 
            // subIndexTrailingTextEditor
            // 
            this.subIndexTrailingTextEditor.Location = new System.Drawing.Point(298, 415);
            this.subIndexTrailingTextEditor.Margin = new System.Windows.Forms.Padding(0, 10, 10, 0);
            this.subIndexTrailingTextEditor.Name = "subIndexTrailingTextEditor";
            this.subIndexTrailingTextEditor.Size = new System.Drawing.Size(61, 21);
            this.subIndexTrailingTextEditor.TabIndex = 39;
            // 
            // subIndexNumeralFontStyleEditor
            // 
            this.subIndexNumeralFontStyleEditor.AllowContextMenu = false;
            this.subIndexNumeralFontStyleEditor.AllowCut = false;
            this.subIndexNumeralFontStyleEditor.AllowPaste = false;
            this.subIndexNumeralFontStyleEditor.AllowUndo = false;
            this.subIndexNumeralFontStyleEditor.AllowZoom = false;
            this.subIndexNumeralFontStyleEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.subIndexNumeralFontStyleEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.Static;
            this.subIndexNumeralFontStyleEditor.ForeColor = System.Drawing.Color.Gray;
            this.subIndexNumeralFontStyleEditor.Location = new System.Drawing.Point(493, 395);
            this.subIndexNumeralFontStyleEditor.Margin = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.subIndexNumeralFontStyleEditor.Name = "subIndexNumeralFontStyleEditor";
            this.subIndexNumeralFontStyleEditor.ReadOnly = true;
            this.subIndexNumeralFontStyleEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.Static;
            this.subIndexNumeralFontStyleEditor.Size = new System.Drawing.Size(227, 21);
            this.subIndexNumeralFontStyleEditor.TabIndex = 37;
            // 
            // subIndexNumeralTypeEditor
            // 
            this.subIndexNumeralTypeEditor.AllowContextMenu = false;
            this.subIndexNumeralTypeEditor.AllowCut = false;
            this.subIndexNumeralTypeEditor.AllowPaste = false;
            this.subIndexNumeralTypeEditor.AllowUndo = false;
            this.subIndexNumeralTypeEditor.AllowZoom = false;
            this.subIndexNumeralTypeEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.subIndexNumeralTypeEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.Static;
            this.subIndexNumeralTypeEditor.ForeColor = System.Drawing.Color.Gray;
            this.subIndexNumeralTypeEditor.Location = new System.Drawing.Point(298, 395);
            this.subIndexNumeralTypeEditor.Margin = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.subIndexNumeralTypeEditor.Name = "subIndexNumeralTypeEditor";
            this.subIndexNumeralTypeEditor.ReadOnly = true;
            this.subIndexNumeralTypeEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.Static;
            this.subIndexNumeralTypeEditor.Size = new System.Drawing.Size(196, 21);
            this.subIndexNumeralTypeEditor.TabIndex = 36;
            // 
            // subIndexNumeralTypeLabel
            // 
            this.subIndexNumeralTypeLabel.Location = new System.Drawing.Point(53, 397);
            this.subIndexNumeralTypeLabel.Margin = new System.Windows.Forms.Padding(10, 10, 0, 0);
            this.subIndexNumeralTypeLabel.Name = "subIndexNumeralTypeLabel";
            this.subIndexNumeralTypeLabel.Size = new System.Drawing.Size(174, 15);
            this.subIndexNumeralTypeLabel.TabIndex = 35;
            this.subIndexNumeralTypeLabel.Text = "Art der Unter-Referenznummer:";
            // 
            // subIndexTextAfterRepeatedMainIndexFontStyleEditor
            // 
            this.subIndexTextAfterRepeatedMainIndexFontStyleEditor.AllowContextMenu = false;
            this.subIndexTextAfterRepeatedMainIndexFontStyleEditor.AllowCut = false;
            this.subIndexTextAfterRepeatedMainIndexFontStyleEditor.AllowPaste = false;
            this.subIndexTextAfterRepeatedMainIndexFontStyleEditor.AllowUndo = false;
            this.subIndexTextAfterRepeatedMainIndexFontStyleEditor.AllowZoom = false;
            this.subIndexTextAfterRepeatedMainIndexFontStyleEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.subIndexTextAfterRepeatedMainIndexFontStyleEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.Static;
            this.subIndexTextAfterRepeatedMainIndexFontStyleEditor.ForeColor = System.Drawing.Color.Gray;
            this.subIndexTextAfterRepeatedMainIndexFontStyleEditor.Location = new System.Drawing.Point(358, 375);
            this.subIndexTextAfterRepeatedMainIndexFontStyleEditor.Margin = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.subIndexTextAfterRepeatedMainIndexFontStyleEditor.Name = "subIndexTextAfterRepeatedMainIndexFontStyleEditor";
            this.subIndexTextAfterRepeatedMainIndexFontStyleEditor.ReadOnly = true;
            this.subIndexTextAfterRepeatedMainIndexFontStyleEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.Static;
            this.subIndexTextAfterRepeatedMainIndexFontStyleEditor.Size = new System.Drawing.Size(227, 21);
            this.subIndexTextAfterRepeatedMainIndexFontStyleEditor.TabIndex = 33;
            // 
            // subIndexTextAfterRepeatedMainIndexEditor
            // 
            this.subIndexTextAfterRepeatedMainIndexEditor.Location = new System.Drawing.Point(298, 375);
            this.subIndexTextAfterRepeatedMainIndexEditor.Margin = new System.Windows.Forms.Padding(0, 10, 10, 0);
            this.subIndexTextAfterRepeatedMainIndexEditor.Name = "subIndexTextAfterRepeatedMainIndexEditor";
            this.subIndexTextAfterRepeatedMainIndexEditor.Size = new System.Drawing.Size(61, 21);
            this.subIndexTextAfterRepeatedMainIndexEditor.TabIndex = 32;
            // 
            // subIndexTextAfterRepeatedMainIndexLabel
            // 
            this.subIndexTextAfterRepeatedMainIndexLabel.Location = new System.Drawing.Point(53, 377);
            this.subIndexTextAfterRepeatedMainIndexLabel.Margin = new System.Windows.Forms.Padding(10, 10, 0, 0);
            this.subIndexTextAfterRepeatedMainIndexLabel.Name = "subIndexTextAfterRepeatedMainIndexLabel";
            this.subIndexTextAfterRepeatedMainIndexLabel.Size = new System.Drawing.Size(193, 15);
            this.subIndexTextAfterRepeatedMainIndexLabel.TabIndex = 31;
            this.subIndexTextAfterRepeatedMainIndexLabel.Text = "Text nach Haupt-Referenznummer:";
            // 
            // subIndexRepeatedMainIndexFontStyleEditor
            // 
            this.subIndexRepeatedMainIndexFontStyleEditor.AllowContextMenu = false;
            this.subIndexRepeatedMainIndexFontStyleEditor.AllowCut = false;
            this.subIndexRepeatedMainIndexFontStyleEditor.AllowPaste = false;
            this.subIndexRepeatedMainIndexFontStyleEditor.AllowUndo = false;
            this.subIndexRepeatedMainIndexFontStyleEditor.AllowZoom = false;
            this.subIndexRepeatedMainIndexFontStyleEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.subIndexRepeatedMainIndexFontStyleEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.Static;
            this.subIndexRepeatedMainIndexFontStyleEditor.ForeColor = System.Drawing.Color.Gray;
            this.subIndexRepeatedMainIndexFontStyleEditor.Location = new System.Drawing.Point(358, 355);
            this.subIndexRepeatedMainIndexFontStyleEditor.Margin = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.subIndexRepeatedMainIndexFontStyleEditor.Name = "subIndexRepeatedMainIndexFontStyleEditor";
            this.subIndexRepeatedMainIndexFontStyleEditor.ReadOnly = true;
            this.subIndexRepeatedMainIndexFontStyleEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.Static;
            this.subIndexRepeatedMainIndexFontStyleEditor.Size = new System.Drawing.Size(227, 21);
            this.subIndexRepeatedMainIndexFontStyleEditor.TabIndex = 30;
            // 
            // subIndexRepeatMainIndexCheckBox
            // 
            this.subIndexRepeatMainIndexCheckBox.AutoSize = true;
            this.subIndexRepeatMainIndexCheckBox.Location = new System.Drawing.Point(58, 356);
            this.subIndexRepeatMainIndexCheckBox.Margin = new System.Windows.Forms.Padding(0);
            this.subIndexRepeatMainIndexCheckBox.Name = "subIndexRepeatMainIndexCheckBox";
            this.subIndexRepeatMainIndexCheckBox.Size = new System.Drawing.Size(223, 19);
            this.subIndexRepeatMainIndexCheckBox.TabIndex = 29;
            this.subIndexRepeatMainIndexCheckBox.Text = "Haupt-Referenznummer wiederholen";
            // 
            // subIndexLeadingTextFontStyleEditor
            // 
            this.subIndexLeadingTextFontStyleEditor.AllowContextMenu = false;
            this.subIndexLeadingTextFontStyleEditor.AllowCut = false;
            this.subIndexLeadingTextFontStyleEditor.AllowPaste = false;
            this.subIndexLeadingTextFontStyleEditor.AllowUndo = false;
            this.subIndexLeadingTextFontStyleEditor.AllowZoom = false;
            this.subIndexLeadingTextFontStyleEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.subIndexLeadingTextFontStyleEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.Static;
            this.subIndexLeadingTextFontStyleEditor.ForeColor = System.Drawing.Color.Gray;
            this.subIndexLeadingTextFontStyleEditor.Location = new System.Drawing.Point(358, 335);
            this.subIndexLeadingTextFontStyleEditor.Margin = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.subIndexLeadingTextFontStyleEditor.Name = "subIndexLeadingTextFontStyleEditor";
            this.subIndexLeadingTextFontStyleEditor.ReadOnly = true;
            this.subIndexLeadingTextFontStyleEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.Static;
            this.subIndexLeadingTextFontStyleEditor.Size = new System.Drawing.Size(227, 21);
            this.subIndexLeadingTextFontStyleEditor.TabIndex = 27;
            // 
            // subIndexLeadingTextLabel
            // 
            this.subIndexLeadingTextLabel.Location = new System.Drawing.Point(53, 337);
            this.subIndexLeadingTextLabel.Margin = new System.Windows.Forms.Padding(10, 10, 0, 0);
            this.subIndexLeadingTextLabel.Name = "subIndexLeadingTextLabel";
            this.subIndexLeadingTextLabel.Size = new System.Drawing.Size(200, 15);
            this.subIndexLeadingTextLabel.TabIndex = 25;
            this.subIndexLeadingTextLabel.Text = "Text vor der Unter-Referenznummer:";
            // 
            // subIndexLeadingTextEditor
            // 
            this.subIndexLeadingTextEditor.Location = new System.Drawing.Point(298, 335);
            this.subIndexLeadingTextEditor.Margin = new System.Windows.Forms.Padding(0, 10, 10, 0);
            this.subIndexLeadingTextEditor.Name = "subIndexLeadingTextEditor";
            this.subIndexLeadingTextEditor.Size = new System.Drawing.Size(61, 21);
            this.subIndexLeadingTextEditor.TabIndex = 26;
            // 
            // subIndexLeadingTextDisplayLabel
            // 
            this.subIndexLeadingTextDisplayLabel.Location = new System.Drawing.Point(602, 337);
            this.subIndexLeadingTextDisplayLabel.Margin = new System.Windows.Forms.Padding(0);
            this.subIndexLeadingTextDisplayLabel.Name = "subIndexLeadingTextDisplayLabel";
            this.subIndexLeadingTextDisplayLabel.Size = new System.Drawing.Size(0, 15);
            this.subIndexLeadingTextDisplayLabel.TabIndex = 28;
            // 
            // mergeReferencesFromMultipleCitationsInCompositeCitationLabel
            // 
            this.mergeReferencesFromMultipleCitationsInCompositeCitationLabel.Location = new System.Drawing.Point(30, 217);
            this.mergeReferencesFromMultipleCitationsInCompositeCitationLabel.Name = "mergeReferencesFromMultipleCitationsInCompositeCitationLabel";
            this.mergeReferencesFromMultipleCitationsInCompositeCitationLabel.Size = new System.Drawing.Size(382, 15);
            this.mergeReferencesFromMultipleCitationsInCompositeCitationLabel.TabIndex = 20;
            this.mergeReferencesFromMultipleCitationsInCompositeCitationLabel.Text = "Die Titel können durch Unter-Referenznummern unterschieden werden";
            // 
            // optionMergeNonRecurringReferencesFromMultipleCitationsLabel
            // 
            this.optionMergeNonRecurringReferencesFromMultipleCitationsLabel.Location = new System.Drawing.Point(52, 303);
            this.optionMergeNonRecurringReferencesFromMultipleCitationsLabel.Name = "optionMergeNonRecurringReferencesFromMultipleCitationsLabel";
            this.optionMergeNonRecurringReferencesFromMultipleCitationsLabel.Size = new System.Drawing.Size(360, 15);
            this.optionMergeNonRecurringReferencesFromMultipleCitationsLabel.TabIndex = 24;
            this.optionMergeNonRecurringReferencesFromMultipleCitationsLabel.Text = "Weitere Nennung im Text führt zu eigener Haupt-Referenznummer";
            // 
            // optionMergeAllReferencesFromMultipleCitationsLabel
            // 
            this.optionMergeAllReferencesFromMultipleCitationsLabel.Location = new System.Drawing.Point(52, 261);
            this.optionMergeAllReferencesFromMultipleCitationsLabel.Name = "optionMergeAllReferencesFromMultipleCitationsLabel";
            this.optionMergeAllReferencesFromMultipleCitationsLabel.Size = new System.Drawing.Size(508, 15);
            this.optionMergeAllReferencesFromMultipleCitationsLabel.TabIndex = 22;
            this.optionMergeAllReferencesFromMultipleCitationsLabel.Text = "Die Erstnennung im Text bestimmt Haupt- und Unter-Referenznummer für weitere Nenn" +
    "ungen";
            // 
            // mergeReferencesFromMultipleCitationsInCompositeCitationCheckBox
            // 
            this.mergeReferencesFromMultipleCitationsInCompositeCitationCheckBox.Location = new System.Drawing.Point(13, 198);
            this.mergeReferencesFromMultipleCitationsInCompositeCitationCheckBox.Margin = new System.Windows.Forms.Padding(0);
            this.mergeReferencesFromMultipleCitationsInCompositeCitationCheckBox.Name = "mergeReferencesFromMultipleCitationsInCompositeCitationCheckBox";
            this.mergeReferencesFromMultipleCitationsInCompositeCitationCheckBox.Size = new System.Drawing.Size(703, 19);
            this.mergeReferencesFromMultipleCitationsInCompositeCitationCheckBox.TabIndex = 19;
            this.mergeReferencesFromMultipleCitationsInCompositeCitationCheckBox.Text = "Titel aus Mehrfach-Nachweisen im Text auch im Literaturverzeichnis unter einer Ha" +
    "upt-Referenznummer zusammenfassen";
            // 
            // optionMergeAllReferencesFromMultipleCitationsCheckBox
            // 
            this.optionMergeAllReferencesFromMultipleCitationsCheckBox.Location = new System.Drawing.Point(35, 242);
            this.optionMergeAllReferencesFromMultipleCitationsCheckBox.Margin = new System.Windows.Forms.Padding(0);
            this.optionMergeAllReferencesFromMultipleCitationsCheckBox.Name = "optionMergeAllReferencesFromMultipleCitationsCheckBox";
            this.optionMergeAllReferencesFromMultipleCitationsCheckBox.Size = new System.Drawing.Size(562, 19);
            this.optionMergeAllReferencesFromMultipleCitationsCheckBox.TabIndex = 21;
            this.optionMergeAllReferencesFromMultipleCitationsCheckBox.Text = "alle Titel aus Mehrfach-Nachweisen";
            // 
            // optionMergeNonRecurringReferencesFromMultipleCitationsCheckBox
            // 
            this.optionMergeNonRecurringReferencesFromMultipleCitationsCheckBox.Location = new System.Drawing.Point(35, 284);
            this.optionMergeNonRecurringReferencesFromMultipleCitationsCheckBox.Margin = new System.Windows.Forms.Padding(0);
            this.optionMergeNonRecurringReferencesFromMultipleCitationsCheckBox.Name = "optionMergeNonRecurringReferencesFromMultipleCitationsCheckBox";
            this.optionMergeNonRecurringReferencesFromMultipleCitationsCheckBox.Size = new System.Drawing.Size(553, 19);
            this.optionMergeNonRecurringReferencesFromMultipleCitationsCheckBox.TabIndex = 23;
            this.optionMergeNonRecurringReferencesFromMultipleCitationsCheckBox.Text = "nur jene Titel, die nur ein Mal innerhalb eines Mehrfach-Nachweises vorkommen ";
            // 
            // mainIndexLeadingTextDisplayLabel
            // 
            this.mainIndexLeadingTextDisplayLabel.Location = new System.Drawing.Point(547, 10);
            this.mainIndexLeadingTextDisplayLabel.Margin = new System.Windows.Forms.Padding(0);
            this.mainIndexLeadingTextDisplayLabel.Name = "mainIndexLeadingTextDisplayLabel";
            this.mainIndexLeadingTextDisplayLabel.Size = new System.Drawing.Size(0, 15);
            this.mainIndexLeadingTextDisplayLabel.TabIndex = 3;
            // 
            // mainIndexSegregatingTextLabel
            // 
            this.mainIndexSegregatingTextLabel.Location = new System.Drawing.Point(10, 73);
            this.mainIndexSegregatingTextLabel.Margin = new System.Windows.Forms.Padding(10, 10, 0, 0);
            this.mainIndexSegregatingTextLabel.Name = "mainIndexSegregatingTextLabel";
            this.mainIndexSegregatingTextLabel.Size = new System.Drawing.Size(132, 15);
            this.mainIndexSegregatingTextLabel.TabIndex = 10;
            this.mainIndexSegregatingTextLabel.Text = "Trennzeichen zum Text:";
            // 
            // mainIndexTrailingTextLabel
            // 
            this.mainIndexTrailingTextLabel.Location = new System.Drawing.Point(10, 52);
            this.mainIndexTrailingTextLabel.Margin = new System.Windows.Forms.Padding(10, 10, 0, 0);
            this.mainIndexTrailingTextLabel.Name = "mainIndexTrailingTextLabel";
            this.mainIndexTrailingTextLabel.Size = new System.Drawing.Size(193, 15);
            this.mainIndexTrailingTextLabel.TabIndex = 6;
            this.mainIndexTrailingTextLabel.Text = "Text nach Haupt-Referenznummer:";
            // 
            // mainIndexSegregatingTextEditor
            // 
            this.mainIndexSegregatingTextEditor.AcceptsTab = true;
            this.mainIndexSegregatingTextEditor.Location = new System.Drawing.Point(245, 70);
            this.mainIndexSegregatingTextEditor.Margin = new System.Windows.Forms.Padding(0, 10, 10, 0);
            this.mainIndexSegregatingTextEditor.Multiline = true;
            this.mainIndexSegregatingTextEditor.Name = "mainIndexSegregatingTextEditor";
            this.mainIndexSegregatingTextEditor.Size = new System.Drawing.Size(61, 21);
            this.mainIndexSegregatingTextEditor.TabIndex = 11;
            // 
            // mainIndexSegregatingTextDisplayLabel
            // 
            this.mainIndexSegregatingTextDisplayLabel.Location = new System.Drawing.Point(316, 73);
            this.mainIndexSegregatingTextDisplayLabel.Margin = new System.Windows.Forms.Padding(0);
            this.mainIndexSegregatingTextDisplayLabel.Name = "mainIndexSegregatingTextDisplayLabel";
            this.mainIndexSegregatingTextDisplayLabel.Size = new System.Drawing.Size(0, 15);
            this.mainIndexSegregatingTextDisplayLabel.TabIndex = 12;
            // 
            // mainIndexNumberFontStyleLabel
            // 
            this.mainIndexNumberFontStyleLabel.Location = new System.Drawing.Point(10, 31);
            this.mainIndexNumberFontStyleLabel.Margin = new System.Windows.Forms.Padding(10, 10, 0, 0);
            this.mainIndexNumberFontStyleLabel.Name = "mainIndexNumberFontStyleLabel";
            this.mainIndexNumberFontStyleLabel.Size = new System.Drawing.Size(211, 15);
            this.mainIndexNumberFontStyleLabel.TabIndex = 4;
            this.mainIndexNumberFontStyleLabel.Text = "Schriftstil der Haupt-Referenznummer:";
            // 
            // mainIndexFillMinimumLengthWithLabel
            // 
            this.mainIndexFillMinimumLengthWithLabel.Location = new System.Drawing.Point(10, 115);
            this.mainIndexFillMinimumLengthWithLabel.Margin = new System.Windows.Forms.Padding(10, 10, 0, 0);
            this.mainIndexFillMinimumLengthWithLabel.Name = "mainIndexFillMinimumLengthWithLabel";
            this.mainIndexFillMinimumLengthWithLabel.Size = new System.Drawing.Size(80, 15);
            this.mainIndexFillMinimumLengthWithLabel.TabIndex = 15;
            this.mainIndexFillMinimumLengthWithLabel.Text = "Auffüllen mit:";
            // 
            // mainIndexMinimumLengthLabel
            // 
            this.mainIndexMinimumLengthLabel.Location = new System.Drawing.Point(10, 94);
            this.mainIndexMinimumLengthLabel.Margin = new System.Windows.Forms.Padding(10, 10, 0, 0);
            this.mainIndexMinimumLengthLabel.Name = "mainIndexMinimumLengthLabel";
            this.mainIndexMinimumLengthLabel.Size = new System.Drawing.Size(125, 15);
            this.mainIndexMinimumLengthLabel.TabIndex = 13;
            this.mainIndexMinimumLengthLabel.Text = "Mindestanzahl Stellen:";
            // 
            // mainIndexLeadingTextLabel
            // 
            this.mainIndexLeadingTextLabel.Location = new System.Drawing.Point(10, 10);
            this.mainIndexLeadingTextLabel.Margin = new System.Windows.Forms.Padding(10, 10, 0, 0);
            this.mainIndexLeadingTextLabel.Name = "mainIndexLeadingTextLabel";
            this.mainIndexLeadingTextLabel.Size = new System.Drawing.Size(184, 15);
            this.mainIndexLeadingTextLabel.TabIndex = 0;
            this.mainIndexLeadingTextLabel.Text = "Text vor Haupt-Referenznummer:";
            // 
            // mainIndexTrailingTextDisplayLabel
            // 
            this.mainIndexTrailingTextDisplayLabel.Location = new System.Drawing.Point(547, 52);
            this.mainIndexTrailingTextDisplayLabel.Margin = new System.Windows.Forms.Padding(0);
            this.mainIndexTrailingTextDisplayLabel.Name = "mainIndexTrailingTextDisplayLabel";
            this.mainIndexTrailingTextDisplayLabel.Size = new System.Drawing.Size(0, 15);
            this.mainIndexTrailingTextDisplayLabel.TabIndex = 9;
            // 
            // mainIndexNumberFontStyleEditor
            // 
            this.mainIndexNumberFontStyleEditor.AllowContextMenu = false;
            this.mainIndexNumberFontStyleEditor.AllowCut = false;
            this.mainIndexNumberFontStyleEditor.AllowPaste = false;
            this.mainIndexNumberFontStyleEditor.AllowUndo = false;
            this.mainIndexNumberFontStyleEditor.AllowZoom = false;
            this.mainIndexNumberFontStyleEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.mainIndexNumberFontStyleEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.Static;
            this.mainIndexNumberFontStyleEditor.ForeColor = System.Drawing.Color.Gray;
            this.mainIndexNumberFontStyleEditor.Location = new System.Drawing.Point(305, 30);
            this.mainIndexNumberFontStyleEditor.Margin = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.mainIndexNumberFontStyleEditor.Name = "mainIndexNumberFontStyleEditor";
            this.mainIndexNumberFontStyleEditor.ReadOnly = true;
            this.mainIndexNumberFontStyleEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.Static;
            this.mainIndexNumberFontStyleEditor.Size = new System.Drawing.Size(227, 21);
            this.mainIndexNumberFontStyleEditor.TabIndex = 5;
            // 
            // mainIndexTrailingTextFontStyleEditor
            // 
            this.mainIndexTrailingTextFontStyleEditor.AllowContextMenu = false;
            this.mainIndexTrailingTextFontStyleEditor.AllowCut = false;
            this.mainIndexTrailingTextFontStyleEditor.AllowPaste = false;
            this.mainIndexTrailingTextFontStyleEditor.AllowUndo = false;
            this.mainIndexTrailingTextFontStyleEditor.AllowZoom = false;
            this.mainIndexTrailingTextFontStyleEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.mainIndexTrailingTextFontStyleEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.Static;
            this.mainIndexTrailingTextFontStyleEditor.ForeColor = System.Drawing.Color.Gray;
            this.mainIndexTrailingTextFontStyleEditor.Location = new System.Drawing.Point(305, 50);
            this.mainIndexTrailingTextFontStyleEditor.Margin = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.mainIndexTrailingTextFontStyleEditor.Name = "mainIndexTrailingTextFontStyleEditor";
            this.mainIndexTrailingTextFontStyleEditor.ReadOnly = true;
            this.mainIndexTrailingTextFontStyleEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.Static;
            this.mainIndexTrailingTextFontStyleEditor.Size = new System.Drawing.Size(227, 21);
            this.mainIndexTrailingTextFontStyleEditor.TabIndex = 8;
            // 
            // mainIndexFillMinimumLengthWithEditor
            // 
            this.mainIndexFillMinimumLengthWithEditor.Location = new System.Drawing.Point(245, 110);
            this.mainIndexFillMinimumLengthWithEditor.Margin = new System.Windows.Forms.Padding(0, 10, 10, 0);
            this.mainIndexFillMinimumLengthWithEditor.Name = "mainIndexFillMinimumLengthWithEditor";
            this.mainIndexFillMinimumLengthWithEditor.Size = new System.Drawing.Size(61, 21);
            this.mainIndexFillMinimumLengthWithEditor.TabIndex = 16;
            // 
            // mainIndexLeadingTextFontStyleEditor
            // 
            this.mainIndexLeadingTextFontStyleEditor.AllowContextMenu = false;
            this.mainIndexLeadingTextFontStyleEditor.AllowCut = false;
            this.mainIndexLeadingTextFontStyleEditor.AllowPaste = false;
            this.mainIndexLeadingTextFontStyleEditor.AllowUndo = false;
            this.mainIndexLeadingTextFontStyleEditor.AllowZoom = false;
            this.mainIndexLeadingTextFontStyleEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.mainIndexLeadingTextFontStyleEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.Static;
            this.mainIndexLeadingTextFontStyleEditor.ForeColor = System.Drawing.Color.Gray;
            this.mainIndexLeadingTextFontStyleEditor.Location = new System.Drawing.Point(305, 10);
            this.mainIndexLeadingTextFontStyleEditor.Margin = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.mainIndexLeadingTextFontStyleEditor.Name = "mainIndexLeadingTextFontStyleEditor";
            this.mainIndexLeadingTextFontStyleEditor.ReadOnly = true;
            this.mainIndexLeadingTextFontStyleEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.Static;
            this.mainIndexLeadingTextFontStyleEditor.Size = new System.Drawing.Size(227, 21);
            this.mainIndexLeadingTextFontStyleEditor.TabIndex = 2;
            // 
            // mainIndexMinimumLengthEditor
            // 
            this.mainIndexMinimumLengthEditor.Location = new System.Drawing.Point(245, 90);
            this.mainIndexMinimumLengthEditor.Margin = new System.Windows.Forms.Padding(0, 10, 10, 0);
            this.mainIndexMinimumLengthEditor.Name = "mainIndexMinimumLengthEditor";
            this.mainIndexMinimumLengthEditor.Size = new System.Drawing.Size(61, 21);
            this.mainIndexMinimumLengthEditor.TabIndex = 14;
            // 
            // mainIndexTrailingTextEditor
            // 
            this.mainIndexTrailingTextEditor.Location = new System.Drawing.Point(245, 50);
            this.mainIndexTrailingTextEditor.Margin = new System.Windows.Forms.Padding(0, 10, 10, 0);
            this.mainIndexTrailingTextEditor.Name = "mainIndexTrailingTextEditor";
            this.mainIndexTrailingTextEditor.Size = new System.Drawing.Size(61, 21);
            this.mainIndexTrailingTextEditor.TabIndex = 7;
            // 
            // mainIndexLeadingTextEditor
            // 
            this.mainIndexLeadingTextEditor.Location = new System.Drawing.Point(245, 10);
            this.mainIndexLeadingTextEditor.Margin = new System.Windows.Forms.Padding(0, 10, 10, 0);
            this.mainIndexLeadingTextEditor.Name = "mainIndexLeadingTextEditor";
            this.mainIndexLeadingTextEditor.Size = new System.Drawing.Size(61, 21);
            this.mainIndexLeadingTextEditor.TabIndex = 1;
            // 
            // ultraTabPageControl2
            // 
            this.ultraTabPageControl2.Controls.Add(this.showMainIndexNumbersOptionsExampleLabel);
            this.ultraTabPageControl2.Controls.Add(this.showMainIndexNumbersOptionsEditor);
            this.ultraTabPageControl2.Controls.Add(this.showMainIndexNumbersOptionsLabel);
            this.ultraTabPageControl2.Controls.Add(this.rangifyIndexNumbersDisclaimerLabel);
            this.ultraTabPageControl2.Controls.Add(this.inTextMultipleCitationsSubIndexSeparatorLabel);
            this.ultraTabPageControl2.Controls.Add(this.inTextMultipleCitationsSubIndexSeparatorEditor);
            this.ultraTabPageControl2.Controls.Add(this.inTextMultipleCitationsMainIndexSeparatorLabel);
            this.ultraTabPageControl2.Controls.Add(this.inTextMultipleCitationsMainIndexSeparatorEditor);
            this.ultraTabPageControl2.Controls.Add(this.inTextMultipleCitationsTitleLabel);
            this.ultraTabPageControl2.Controls.Add(this.indexNumberDefinitionInTextLabel);
            this.ultraTabPageControl2.Controls.Add(this.rangifySubIndexNumbersExampleLabel);
            this.ultraTabPageControl2.Controls.Add(this.rangifyMainIndexNumbersExampleLabel);
            this.ultraTabPageControl2.Controls.Add(this.rangifySubIndexNumbersMinConsecutiveNumbersLabel);
            this.ultraTabPageControl2.Controls.Add(this.rangifySubIndexNunbersRangeCharactersLabel);
            this.ultraTabPageControl2.Controls.Add(this.rangifySubIndexNumbersMinConsecutiveNumbersEditor);
            this.ultraTabPageControl2.Controls.Add(this.rangifySubIndexNumbersRangeCharactersEditor);
            this.ultraTabPageControl2.Controls.Add(this.rangifySubIndexNumbersInMultipleCitationCheckBox);
            this.ultraTabPageControl2.Controls.Add(this.rangifyMainIndexNumbersMinConsecutiveNumbersLabel);
            this.ultraTabPageControl2.Controls.Add(this.rangifyMainIndexNunbersRangeCharactersLabel);
            this.ultraTabPageControl2.Controls.Add(this.rangifyMainIndexNumbersMinConsecutiveNumbersEditor);
            this.ultraTabPageControl2.Controls.Add(this.rangifyMainIndexNumbersRangeCharactersEditor);
            this.ultraTabPageControl2.Controls.Add(this.rangifyMainIndexNumbersInMultipleCitationCheckBox);
            this.ultraTabPageControl2.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl2.Name = "ultraTabPageControl2";
            this.ultraTabPageControl2.Size = new System.Drawing.Size(787, 484);
            // 
            // showMainIndexNumbersOptionsExampleLabel
            // 
            this.showMainIndexNumbersOptionsExampleLabel.Location = new System.Drawing.Point(553, 332);
            this.showMainIndexNumbersOptionsExampleLabel.Name = "showMainIndexNumbersOptionsExampleLabel";
            this.showMainIndexNumbersOptionsExampleLabel.Size = new System.Drawing.Size(123, 15);
            this.showMainIndexNumbersOptionsExampleLabel.TabIndex = 92;
            this.showMainIndexNumbersOptionsExampleLabel.Text = "[1a, 1b] [1a, 1b, 2a-2c]";
            // 
            // showMainIndexNumbersOptionsEditor
            // 
            this.showMainIndexNumbersOptionsEditor.AllowContextMenu = false;
            this.showMainIndexNumbersOptionsEditor.AllowCut = false;
            this.showMainIndexNumbersOptionsEditor.AllowPaste = false;
            this.showMainIndexNumbersOptionsEditor.AllowUndo = false;
            this.showMainIndexNumbersOptionsEditor.AllowZoom = false;
            this.showMainIndexNumbersOptionsEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.showMainIndexNumbersOptionsEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.Static;
            this.showMainIndexNumbersOptionsEditor.ForeColor = System.Drawing.Color.Gray;
            this.showMainIndexNumbersOptionsEditor.Location = new System.Drawing.Point(233, 330);
            this.showMainIndexNumbersOptionsEditor.Margin = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.showMainIndexNumbersOptionsEditor.Name = "showMainIndexNumbersOptionsEditor";
            this.showMainIndexNumbersOptionsEditor.ReadOnly = true;
            this.showMainIndexNumbersOptionsEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.Static;
            this.showMainIndexNumbersOptionsEditor.Size = new System.Drawing.Size(307, 21);
            this.showMainIndexNumbersOptionsEditor.TabIndex = 90;
            // 
            // showMainIndexNumbersOptionsLabel
            // 
            this.showMainIndexNumbersOptionsLabel.Location = new System.Drawing.Point(9, 332);
            this.showMainIndexNumbersOptionsLabel.Margin = new System.Windows.Forms.Padding(10, 10, 0, 0);
            this.showMainIndexNumbersOptionsLabel.Name = "showMainIndexNumbersOptionsLabel";
            this.showMainIndexNumbersOptionsLabel.Size = new System.Drawing.Size(212, 15);
            this.showMainIndexNumbersOptionsLabel.TabIndex = 89;
            this.showMainIndexNumbersOptionsLabel.Text = "Nennung der Haupt-Referenznummer:";
            // 
            // rangifyIndexNumbersDisclaimerLabel
            // 
            this.rangifyIndexNumbersDisclaimerLabel.Location = new System.Drawing.Point(10, 397);
            this.rangifyIndexNumbersDisclaimerLabel.Margin = new System.Windows.Forms.Padding(10, 10, 0, 0);
            this.rangifyIndexNumbersDisclaimerLabel.Name = "rangifyIndexNumbersDisclaimerLabel";
            this.rangifyIndexNumbersDisclaimerLabel.Size = new System.Drawing.Size(749, 15);
            this.rangifyIndexNumbersDisclaimerLabel.TabIndex = 88;
            this.rangifyIndexNumbersDisclaimerLabel.Text = "* Eine Bereichsangabe ist nicht möglich, wenn ein einzelner Nachweis weitere Fel" +
    "der enthält oder am Platzhalter mit Präfix/Suffix versehen ist.";
            // 
            // inTextMultipleCitationsSubIndexSeparatorLabel
            // 
            this.inTextMultipleCitationsSubIndexSeparatorLabel.Location = new System.Drawing.Point(10, 226);
            this.inTextMultipleCitationsSubIndexSeparatorLabel.Margin = new System.Windows.Forms.Padding(10, 10, 0, 0);
            this.inTextMultipleCitationsSubIndexSeparatorLabel.Name = "inTextMultipleCitationsSubIndexSeparatorLabel";
            this.inTextMultipleCitationsSubIndexSeparatorLabel.Size = new System.Drawing.Size(207, 15);
            this.inTextMultipleCitationsSubIndexSeparatorLabel.TabIndex = 86;
            this.inTextMultipleCitationsSubIndexSeparatorLabel.Text = "Unter-Referenznummern trennen mit:";
            // 
            // inTextMultipleCitationsSubIndexSeparatorEditor
            // 
            this.inTextMultipleCitationsSubIndexSeparatorEditor.Location = new System.Drawing.Point(234, 223);
            this.inTextMultipleCitationsSubIndexSeparatorEditor.Margin = new System.Windows.Forms.Padding(0, 10, 10, 0);
            this.inTextMultipleCitationsSubIndexSeparatorEditor.Name = "inTextMultipleCitationsSubIndexSeparatorEditor";
            this.inTextMultipleCitationsSubIndexSeparatorEditor.Size = new System.Drawing.Size(50, 21);
            this.inTextMultipleCitationsSubIndexSeparatorEditor.TabIndex = 87;
            // 
            // inTextMultipleCitationsMainIndexSeparatorLabel
            // 
            this.inTextMultipleCitationsMainIndexSeparatorLabel.Location = new System.Drawing.Point(9, 118);
            this.inTextMultipleCitationsMainIndexSeparatorLabel.Margin = new System.Windows.Forms.Padding(10, 10, 0, 0);
            this.inTextMultipleCitationsMainIndexSeparatorLabel.Name = "inTextMultipleCitationsMainIndexSeparatorLabel";
            this.inTextMultipleCitationsMainIndexSeparatorLabel.Size = new System.Drawing.Size(211, 15);
            this.inTextMultipleCitationsMainIndexSeparatorLabel.TabIndex = 84;
            this.inTextMultipleCitationsMainIndexSeparatorLabel.Text = "Haupt-Referenznummern trennen mit:";
            // 
            // inTextMultipleCitationsMainIndexSeparatorEditor
            // 
            this.inTextMultipleCitationsMainIndexSeparatorEditor.Location = new System.Drawing.Point(233, 115);
            this.inTextMultipleCitationsMainIndexSeparatorEditor.Margin = new System.Windows.Forms.Padding(0, 10, 10, 0);
            this.inTextMultipleCitationsMainIndexSeparatorEditor.Name = "inTextMultipleCitationsMainIndexSeparatorEditor";
            this.inTextMultipleCitationsMainIndexSeparatorEditor.Size = new System.Drawing.Size(50, 21);
            this.inTextMultipleCitationsMainIndexSeparatorEditor.TabIndex = 85;
            // 
            // inTextMultipleCitationsTitleLabel
            // 
            this.inTextMultipleCitationsTitleLabel.Location = new System.Drawing.Point(10, 75);
            this.inTextMultipleCitationsTitleLabel.Margin = new System.Windows.Forms.Padding(10, 10, 0, 0);
            this.inTextMultipleCitationsTitleLabel.Name = "inTextMultipleCitationsTitleLabel";
            this.inTextMultipleCitationsTitleLabel.Size = new System.Drawing.Size(157, 21);
            this.inTextMultipleCitationsTitleLabel.Style = ZenlaNia.Controls.LabelStyle.TreeNode;
            this.inTextMultipleCitationsTitleLabel.TabIndex = 82;
            this.inTextMultipleCitationsTitleLabel.Text = "Mehrfach-Nachweise";
            // 
            // indexNumberDefinitionInTextLabel
            // 
            this.indexNumberDefinitionInTextLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.indexNumberDefinitionInTextLabel.AutoSize = false;
            this.indexNumberDefinitionInTextLabel.Location = new System.Drawing.Point(10, 10);
            this.indexNumberDefinitionInTextLabel.Margin = new System.Windows.Forms.Padding(10, 10, 0, 0);
            this.indexNumberDefinitionInTextLabel.Name = "indexNumberDefinitionInTextLabel";
            this.indexNumberDefinitionInTextLabel.Size = new System.Drawing.Size(765, 46);
            this.indexNumberDefinitionInTextLabel.TabIndex = 52;
            this.indexNumberDefinitionInTextLabel.Text = resources.GetString("indexNumberDefinitionInTextLabel.Text");
            // 
            // rangifySubIndexNumbersExampleLabel
            // 
            this.rangifySubIndexNumbersExampleLabel.Location = new System.Drawing.Point(553, 283);
            this.rangifySubIndexNumbersExampleLabel.Name = "rangifySubIndexNumbersExampleLabel";
            this.rangifySubIndexNumbersExampleLabel.Size = new System.Drawing.Size(176, 15);
            this.rangifySubIndexNumbersExampleLabel.TabIndex = 51;
            this.rangifySubIndexNumbersExampleLabel.Text = "[1a, 1b, 2b, 2c, 2d, 3a, 3b, 3c, 3d]";
            // 
            // rangifyMainIndexNumbersExampleLabel
            // 
            this.rangifyMainIndexNumbersExampleLabel.Location = new System.Drawing.Point(553, 178);
            this.rangifyMainIndexNumbersExampleLabel.Name = "rangifyMainIndexNumbersExampleLabel";
            this.rangifyMainIndexNumbersExampleLabel.Size = new System.Drawing.Size(135, 15);
            this.rangifyMainIndexNumbersExampleLabel.TabIndex = 50;
            this.rangifyMainIndexNumbersExampleLabel.Text = "[1, 2, 5, 6, 7, 9, 10, 11, 12]";
            // 
            // rangifySubIndexNumbersMinConsecutiveNumbersLabel
            // 
            this.rangifySubIndexNumbersMinConsecutiveNumbersLabel.Location = new System.Drawing.Point(37, 283);
            this.rangifySubIndexNumbersMinConsecutiveNumbersLabel.Margin = new System.Windows.Forms.Padding(0, 10, 0, 0);
            this.rangifySubIndexNumbersMinConsecutiveNumbersLabel.Name = "rangifySubIndexNumbersMinConsecutiveNumbersLabel";
            this.rangifySubIndexNumbersMinConsecutiveNumbersLabel.Size = new System.Drawing.Size(122, 15);
            this.rangifySubIndexNumbersMinConsecutiveNumbersLabel.TabIndex = 46;
            this.rangifySubIndexNumbersMinConsecutiveNumbersLabel.Text = "Ab Anzahl Nummern:";
            // 
            // rangifySubIndexNunbersRangeCharactersLabel
            // 
            this.rangifySubIndexNunbersRangeCharactersLabel.Location = new System.Drawing.Point(214, 283);
            this.rangifySubIndexNunbersRangeCharactersLabel.Margin = new System.Windows.Forms.Padding(10, 10, 0, 0);
            this.rangifySubIndexNunbersRangeCharactersLabel.Name = "rangifySubIndexNunbersRangeCharactersLabel";
            this.rangifySubIndexNunbersRangeCharactersLabel.Size = new System.Drawing.Size(136, 15);
            this.rangifySubIndexNunbersRangeCharactersLabel.TabIndex = 48;
            this.rangifySubIndexNunbersRangeCharactersLabel.Text = "Zeichen für \"von ... bis\": ";
            // 
            // rangifySubIndexNumbersMinConsecutiveNumbersEditor
            // 
            this.rangifySubIndexNumbersMinConsecutiveNumbersEditor.Location = new System.Drawing.Point(159, 281);
            this.rangifySubIndexNumbersMinConsecutiveNumbersEditor.Margin = new System.Windows.Forms.Padding(0, 10, 10, 0);
            this.rangifySubIndexNumbersMinConsecutiveNumbersEditor.Name = "rangifySubIndexNumbersMinConsecutiveNumbersEditor";
            this.rangifySubIndexNumbersMinConsecutiveNumbersEditor.Size = new System.Drawing.Size(50, 21);
            this.rangifySubIndexNumbersMinConsecutiveNumbersEditor.TabIndex = 47;
            // 
            // rangifySubIndexNumbersRangeCharactersEditor
            // 
            this.rangifySubIndexNumbersRangeCharactersEditor.Location = new System.Drawing.Point(350, 281);
            this.rangifySubIndexNumbersRangeCharactersEditor.Margin = new System.Windows.Forms.Padding(0, 10, 10, 0);
            this.rangifySubIndexNumbersRangeCharactersEditor.Name = "rangifySubIndexNumbersRangeCharactersEditor";
            this.rangifySubIndexNumbersRangeCharactersEditor.Size = new System.Drawing.Size(50, 21);
            this.rangifySubIndexNumbersRangeCharactersEditor.TabIndex = 49;
            // 
            // rangifySubIndexNumbersInMultipleCitationCheckBox
            // 
            this.rangifySubIndexNumbersInMultipleCitationCheckBox.AutoSize = true;
            this.rangifySubIndexNumbersInMultipleCitationCheckBox.Location = new System.Drawing.Point(13, 254);
            this.rangifySubIndexNumbersInMultipleCitationCheckBox.Margin = new System.Windows.Forms.Padding(0);
            this.rangifySubIndexNumbersInMultipleCitationCheckBox.Name = "rangifySubIndexNumbersInMultipleCitationCheckBox";
            this.rangifySubIndexNumbersInMultipleCitationCheckBox.Size = new System.Drawing.Size(471, 19);
            this.rangifySubIndexNumbersInMultipleCitationCheckBox.TabIndex = 45;
            this.rangifySubIndexNumbersInMultipleCitationCheckBox.Text = "Aufeinanderfolgende Unter-Referenznummern wenn möglich als Bereiche angeben*";
            // 
            // rangifyMainIndexNumbersMinConsecutiveNumbersLabel
            // 
            this.rangifyMainIndexNumbersMinConsecutiveNumbersLabel.Location = new System.Drawing.Point(37, 178);
            this.rangifyMainIndexNumbersMinConsecutiveNumbersLabel.Margin = new System.Windows.Forms.Padding(0, 10, 0, 0);
            this.rangifyMainIndexNumbersMinConsecutiveNumbersLabel.Name = "rangifyMainIndexNumbersMinConsecutiveNumbersLabel";
            this.rangifyMainIndexNumbersMinConsecutiveNumbersLabel.Size = new System.Drawing.Size(122, 15);
            this.rangifyMainIndexNumbersMinConsecutiveNumbersLabel.TabIndex = 41;
            this.rangifyMainIndexNumbersMinConsecutiveNumbersLabel.Text = "Ab Anzahl Nummern:";
            // 
            // rangifyMainIndexNunbersRangeCharactersLabel
            // 
            this.rangifyMainIndexNunbersRangeCharactersLabel.Location = new System.Drawing.Point(214, 178);
            this.rangifyMainIndexNunbersRangeCharactersLabel.Margin = new System.Windows.Forms.Padding(10, 10, 0, 0);
            this.rangifyMainIndexNunbersRangeCharactersLabel.Name = "rangifyMainIndexNunbersRangeCharactersLabel";
            this.rangifyMainIndexNunbersRangeCharactersLabel.Size = new System.Drawing.Size(136, 15);
            this.rangifyMainIndexNunbersRangeCharactersLabel.TabIndex = 43;
            this.rangifyMainIndexNunbersRangeCharactersLabel.Text = "Zeichen für \"von ... bis\": ";
            // 
            // rangifyMainIndexNumbersMinConsecutiveNumbersEditor
            // 
            this.rangifyMainIndexNumbersMinConsecutiveNumbersEditor.Location = new System.Drawing.Point(159, 176);
            this.rangifyMainIndexNumbersMinConsecutiveNumbersEditor.Margin = new System.Windows.Forms.Padding(0, 10, 10, 0);
            this.rangifyMainIndexNumbersMinConsecutiveNumbersEditor.Name = "rangifyMainIndexNumbersMinConsecutiveNumbersEditor";
            this.rangifyMainIndexNumbersMinConsecutiveNumbersEditor.Size = new System.Drawing.Size(50, 21);
            this.rangifyMainIndexNumbersMinConsecutiveNumbersEditor.TabIndex = 42;
            // 
            // rangifyMainIndexNumbersRangeCharactersEditor
            // 
            this.rangifyMainIndexNumbersRangeCharactersEditor.Location = new System.Drawing.Point(350, 176);
            this.rangifyMainIndexNumbersRangeCharactersEditor.Margin = new System.Windows.Forms.Padding(0, 10, 10, 0);
            this.rangifyMainIndexNumbersRangeCharactersEditor.Name = "rangifyMainIndexNumbersRangeCharactersEditor";
            this.rangifyMainIndexNumbersRangeCharactersEditor.Size = new System.Drawing.Size(50, 21);
            this.rangifyMainIndexNumbersRangeCharactersEditor.TabIndex = 44;
            // 
            // rangifyMainIndexNumbersInMultipleCitationCheckBox
            // 
            this.rangifyMainIndexNumbersInMultipleCitationCheckBox.AutoSize = true;
            this.rangifyMainIndexNumbersInMultipleCitationCheckBox.Location = new System.Drawing.Point(13, 149);
            this.rangifyMainIndexNumbersInMultipleCitationCheckBox.Margin = new System.Windows.Forms.Padding(0);
            this.rangifyMainIndexNumbersInMultipleCitationCheckBox.Name = "rangifyMainIndexNumbersInMultipleCitationCheckBox";
            this.rangifyMainIndexNumbersInMultipleCitationCheckBox.Size = new System.Drawing.Size(475, 19);
            this.rangifyMainIndexNumbersInMultipleCitationCheckBox.TabIndex = 40;
            this.rangifyMainIndexNumbersInMultipleCitationCheckBox.Text = "Aufeinanderfolgende Haupt-Referenznummern wenn möglich als Bereiche angeben*";
            // 
            // mainTabControl
            // 
            this.mainTabControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.mainTabControl.Controls.Add(this.ultraTabSharedControlsPage1);
            this.mainTabControl.Controls.Add(this.ultraTabPageControl1);
            this.mainTabControl.Controls.Add(this.ultraTabPageControl2);
            this.mainTabControl.Location = new System.Drawing.Point(12, 12);
            this.mainTabControl.Name = "mainTabControl";
            this.mainTabControl.SharedControlsPage = this.ultraTabSharedControlsPage1;
            this.mainTabControl.Size = new System.Drawing.Size(789, 513);
            this.mainTabControl.TabIndex = 0;
            ultra_tabPageStyleSettings.TabPage = this.ultraTabPageControl1;
            ultra_tabPageStyleSettings.Text = "Im Literaturverzeichnis";
            ultraTab1.TabPage = this.ultraTabPageControl2;
            ultraTab1.Text = "Im Text";
            this.mainTabControl.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultra_tabPageStyleSettings,
            ultraTab1});
            // 
            // ultraTabSharedControlsPage1
            // 
            this.ultraTabSharedControlsPage1.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
            this.ultraTabSharedControlsPage1.Size = new System.Drawing.Size(787, 484);
            // 
            // previewWordProcessor
            // 
            this.previewWordProcessor.BorderMargin = false;
            this.previewWordProcessor.DoClassCleanup = false;
            this.previewWordProcessor.FittedView = true;
            this.previewWordProcessor.HorzScrollBar = false;
            this.previewWordProcessor.InServer = false;
            this.previewWordProcessor.InWebPage = false;
            this.previewWordProcessor.IsAutoSpellCheckEnabled = false;
            this.previewWordProcessor.Location = new System.Drawing.Point(13, 531);
            this.previewWordProcessor.Name = "previewWordProcessor";
            this.previewWordProcessor.PageMode = false;
            this.previewWordProcessor.PrintViewMode = true;
            this.previewWordProcessor.ReadOnlyMode = false;
            this.previewWordProcessor.RTFOutput = true;
            this.previewWordProcessor.ShowRuler = false;
            this.previewWordProcessor.ShowStatusBar = false;
            this.previewWordProcessor.ShowToolBar = false;
            this.previewWordProcessor.ShowVertRuler = false;
            this.previewWordProcessor.Size = new System.Drawing.Size(788, 57);
            this.previewWordProcessor.TabIndex = 3;
            this.previewWordProcessor.UseWindow = true;
            this.previewWordProcessor.VertScrollBar = true;
            this.previewWordProcessor.WordWrap = true;
            // 
            // okButton
            // 
            this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.okButton.Location = new System.Drawing.Point(627, 591);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(85, 23);
            this.okButton.TabIndex = 1;
            this.okButton.Text = "OK";
            // 
            // cancelledButton
            // 
            this.cancelledButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelledButton.Location = new System.Drawing.Point(718, 591);
            this.cancelledButton.Name = "cancelledButton";
            this.cancelledButton.Size = new System.Drawing.Size(85, 23);
            this.cancelledButton.TabIndex = 2;
            this.cancelledButton.Text = "Cancel";
            // 
            // redrawPanel
            // 
            this.redrawPanel.Controls.Add(this.mainTabControl);
            this.redrawPanel.Controls.Add(this.cancelledButton);
            this.redrawPanel.Controls.Add(this.previewWordProcessor);
            this.redrawPanel.Controls.Add(this.okButton);
            this.redrawPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.redrawPanel.Location = new System.Drawing.Point(0, 0);
            this.redrawPanel.Name = "redrawPanel";
            this.redrawPanel.Size = new System.Drawing.Size(815, 623);
            this.redrawPanel.TabIndex = 3;
            // 
            // NumberingDialog
            // 
            this.ClientSize = new System.Drawing.Size(815, 623);
            this.Controls.Add(this.redrawPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "NumberingDialog";
            this.Text = "Referenznummern";
            this.ultraTabPageControl1.ResumeLayout(false);
            this.ultraTabPageControl1.PerformLayout();
            this.ultraTabPageControl2.ResumeLayout(false);
            this.ultraTabPageControl2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.previewWordProcessor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mainTabControl)).EndInit();
            this.mainTabControl.ResumeLayout(false);
            this.redrawPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
