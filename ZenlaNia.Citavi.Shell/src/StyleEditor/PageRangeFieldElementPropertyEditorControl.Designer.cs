namespace ZenlaNia.Citavi.Shell.StyleEditor
{
	internal partial class PageRangeFieldElementPropertyEditorControl : System.Windows.Forms.UserControl, IPropertyEditorControl
	{
		#region Methods
		
		private void InitializeComponent()
		{
			Infragistics.Win.Appearance appearance41 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance54 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance52 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance53 = new Infragistics.Win.Appearance();
			this.pageTabPageControl = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.pageTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this.pageRangeFormattingMultiGroupBox = new ZenlaNia.Controls.GroupBox();
			this.pageMultiEndExampleLabel = new ZenlaNia.Controls.Label();
			this.pageMultiStartExampleLabel = new ZenlaNia.Controls.Label();
			this.pageMultiPrefixFontStyleEditor = new ZenlaNia.Controls.TextEditor();
			this.pageMultiEndFontStyleEditor = new ZenlaNia.Controls.TextEditor();
			this.pageMultiPrefixLabel = new ZenlaNia.Controls.Label();
			this.pageMultiNumberingStyleLabel = new ZenlaNia.Controls.Label();
			this.pageMultiSeparatorFontStyleEditor = new ZenlaNia.Controls.TextEditor();
			this.pageMultiEndLabel = new ZenlaNia.Controls.Label();
			this.pageMultiSuffixFontStyleEditor = new ZenlaNia.Controls.TextEditor();
			this.pageMultiNumberingStyleEditor = new ZenlaNia.Controls.TextEditor();
			this.pageMultiStartFontStyleEditor = new ZenlaNia.Controls.TextEditor();
			this.pageMultiPrefixEditor = new ZenlaNia.Controls.TextEditor();
			this.pageMultiSuffixEditor = new ZenlaNia.Controls.TextEditor();
			this.pageMultiSeparatorEditor = new ZenlaNia.Controls.TextEditor();
			this.pageMultiSeparatorLabel = new ZenlaNia.Controls.Label();
			this.pageMultiStartLabel = new ZenlaNia.Controls.Label();
			this.pageMultiSuffixLabel = new ZenlaNia.Controls.Label();
			this.pageRangeFormattingOneGroupBox = new ZenlaNia.Controls.ExpandableGroupBoxCheckBox();
			this.pageRangeFormattingOneGroupBoxPanel = new Infragistics.Win.Misc.UltraExpandableGroupBoxPanel();
			this.pageOneEndExampleLabel = new ZenlaNia.Controls.Label();
			this.pageOneStartExampleLabel = new ZenlaNia.Controls.Label();
			this.pageOneEndFontStyleEditor = new ZenlaNia.Controls.TextEditor();
			this.pageOneNumberingStyleLabel = new ZenlaNia.Controls.Label();
			this.pageOneSeparatorFontStyleEditor = new ZenlaNia.Controls.TextEditor();
			this.pageOneSuffixLabel = new ZenlaNia.Controls.Label();
			this.pageOneEndLabel = new ZenlaNia.Controls.Label();
			this.pageOneSuffixEditor = new ZenlaNia.Controls.TextEditor();
			this.pageOneStartFontStyleEditor = new ZenlaNia.Controls.TextEditor();
			this.pageOnePrefixLabel = new ZenlaNia.Controls.Label();
			this.pageOneSeparatorEditor = new ZenlaNia.Controls.TextEditor();
			this.pageOnePrefixEditor = new ZenlaNia.Controls.TextEditor();
			this.pageOneSeparatorLabel = new ZenlaNia.Controls.Label();
			this.pageOneSuffixFontStyleEditor = new ZenlaNia.Controls.TextEditor();
			this.pageOneStartLabel = new ZenlaNia.Controls.Label();
			this.pageOnePrefixFontStyleEditor = new ZenlaNia.Controls.TextEditor();
			this.pageOneNumberingStyleEditor = new ZenlaNia.Controls.TextEditor();
			this.pageRangeFormattingTwoGroupBox = new ZenlaNia.Controls.ExpandableGroupBoxCheckBox();
			this.pageRangeFormattingTwoGroupBoxPanel = new Infragistics.Win.Misc.UltraExpandableGroupBoxPanel();
			this.pageTwoEndExampleLabel = new ZenlaNia.Controls.Label();
			this.pageTwoStartExampleLabel = new ZenlaNia.Controls.Label();
			this.pageTwoEndFontStyleEditor = new ZenlaNia.Controls.TextEditor();
			this.pageTwoNumberingStyleLabel = new ZenlaNia.Controls.Label();
			this.pageTwoSeparatorFontStyleEditor = new ZenlaNia.Controls.TextEditor();
			this.pageTwoSuffixEditor = new ZenlaNia.Controls.TextEditor();
			this.pageTwoEndLabel = new ZenlaNia.Controls.Label();
			this.pageTwoSuffixLabel = new ZenlaNia.Controls.Label();
			this.pageTwoStartFontStyleEditor = new ZenlaNia.Controls.TextEditor();
			this.pageTwoPrefixEditor = new ZenlaNia.Controls.TextEditor();
			this.pageTwoSeparatorEditor = new ZenlaNia.Controls.TextEditor();
			this.pageTwoPrefixLabel = new ZenlaNia.Controls.Label();
			this.pageTwoSeparatorLabel = new ZenlaNia.Controls.Label();
			this.pageTwoSuffixFontStyleEditor = new ZenlaNia.Controls.TextEditor();
			this.pageTwoStartLabel = new ZenlaNia.Controls.Label();
			this.pageTwoPrefixFontStyleEditor = new ZenlaNia.Controls.TextEditor();
			this.pageTwoNumberingStyleEditor = new ZenlaNia.Controls.TextEditor();
			this.pageNumeralSystemPanel = new System.Windows.Forms.Panel();
			this.pageNumeralSystemEditor = new ZenlaNia.Controls.TextEditor();
			this.pageNumeralSystemLabel = new ZenlaNia.Controls.Label();
			this.columnTabPageControl = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.columnTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this.columnRangeFormattingTwoGroupBox = new ZenlaNia.Controls.ExpandableGroupBoxCheckBox();
			this.columnRangeFormattingTwoGroupBoxPanel = new Infragistics.Win.Misc.UltraExpandableGroupBoxPanel();
			this.columnTwoEndExampleLabel = new ZenlaNia.Controls.Label();
			this.columnTwoStartExampleLabel = new ZenlaNia.Controls.Label();
			this.columnTwoEndFontStyleEditor = new ZenlaNia.Controls.TextEditor();
			this.columnTwoSeparatorFontStyleEditor = new ZenlaNia.Controls.TextEditor();
			this.columnTwoEndLabel = new ZenlaNia.Controls.Label();
			this.columnTwoStartFontStyleEditor = new ZenlaNia.Controls.TextEditor();
			this.columnTwoSeparatorEditor = new ZenlaNia.Controls.TextEditor();
			this.columnTwoStartLabel = new ZenlaNia.Controls.Label();
			this.columnTwoSeparatorLabel = new ZenlaNia.Controls.Label();
			this.columnTwoNumberingStyleLabel = new ZenlaNia.Controls.Label();
			this.columnTwoNumberingStyleEditor = new ZenlaNia.Controls.TextEditor();
			this.columnTwoPrefixFontStyleEditor = new ZenlaNia.Controls.TextEditor();
			this.columnTwoSuffixFontStyleEditor = new ZenlaNia.Controls.TextEditor();
			this.columnTwoPrefixLabel = new ZenlaNia.Controls.Label();
			this.columnTwoSuffixEditor = new ZenlaNia.Controls.TextEditor();
			this.columnTwoPrefixEditor = new ZenlaNia.Controls.TextEditor();
			this.columnTwoSuffixLabel = new ZenlaNia.Controls.Label();
			this.columnNumeralSystemPanel = new System.Windows.Forms.Panel();
			this.columnNumeralSystemEditor = new ZenlaNia.Controls.TextEditor();
			this.columnNumeralSystemLabel = new ZenlaNia.Controls.Label();
			this.columnRangeFormattingOneGroupBox = new ZenlaNia.Controls.ExpandableGroupBoxCheckBox();
			this.columnRangeFormattingOneGroupBoxPanel = new Infragistics.Win.Misc.UltraExpandableGroupBoxPanel();
			this.columnOneSeparatorEditor = new ZenlaNia.Controls.TextEditor();
			this.columnOneEndFontStyleEditor = new ZenlaNia.Controls.TextEditor();
			this.columnOneEndExampleLabel = new ZenlaNia.Controls.Label();
			this.columnOneStartExampleLabel = new ZenlaNia.Controls.Label();
			this.columnOneSeparatorFontStyleEditor = new ZenlaNia.Controls.TextEditor();
			this.columnOneStartFontStyleEditor = new ZenlaNia.Controls.TextEditor();
			this.columnOneEndLabel = new ZenlaNia.Controls.Label();
			this.columnOneStartLabel = new ZenlaNia.Controls.Label();
			this.columnOneSeparatorLabel = new ZenlaNia.Controls.Label();
			this.columnOneNumberingStyleLabel = new ZenlaNia.Controls.Label();
			this.columnOneNumberingStyleEditor = new ZenlaNia.Controls.TextEditor();
			this.columnOneSuffixFontStyleEditor = new ZenlaNia.Controls.TextEditor();
			this.columnOnePrefixEditor = new ZenlaNia.Controls.TextEditor();
			this.columnOnePrefixFontStyleEditor = new ZenlaNia.Controls.TextEditor();
			this.columnOneSuffixEditor = new ZenlaNia.Controls.TextEditor();
			this.columnOneSuffixLabel = new ZenlaNia.Controls.Label();
			this.columnOnePrefixLabel = new ZenlaNia.Controls.Label();
			this.columnRangeFormattingMultiGroupBox = new ZenlaNia.Controls.GroupBox();
			this.columnMultiEndExampleLabel = new ZenlaNia.Controls.Label();
			this.columnMultiStartExampleLabel = new ZenlaNia.Controls.Label();
			this.columnMultiSuffixFontStyleEditor = new ZenlaNia.Controls.TextEditor();
			this.columnMultiPrefixFontStyleEditor = new ZenlaNia.Controls.TextEditor();
			this.columnMultiEndFontStyleEditor = new ZenlaNia.Controls.TextEditor();
			this.columnMultiSuffixLabel = new ZenlaNia.Controls.Label();
			this.columnMultiNumberingStyleLabel = new ZenlaNia.Controls.Label();
			this.columnMultiSuffixEditor = new ZenlaNia.Controls.TextEditor();
			this.columnMultiSeparatorFontStyleEditor = new ZenlaNia.Controls.TextEditor();
			this.columnMultiPrefixLabel = new ZenlaNia.Controls.Label();
			this.columnMultiNumberingStyleEditor = new ZenlaNia.Controls.TextEditor();
			this.columnMultiPrefixEditor = new ZenlaNia.Controls.TextEditor();
			this.columnMultiEndLabel = new ZenlaNia.Controls.Label();
			this.columnMultiStartFontStyleEditor = new ZenlaNia.Controls.TextEditor();
			this.columnMultiSeparatorEditor = new ZenlaNia.Controls.TextEditor();
			this.columnMultiStartLabel = new ZenlaNia.Controls.Label();
			this.columnMultiSeparatorLabel = new ZenlaNia.Controls.Label();
			this.paragraphTabPageControl = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.paragraphTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this.paragraphRangeFormattingTwoGroupBox = new ZenlaNia.Controls.ExpandableGroupBoxCheckBox();
			this.paragraphRangeFormattingTwoGroupBoxPanel = new Infragistics.Win.Misc.UltraExpandableGroupBoxPanel();
			this.paragraphTwoNumberingStyleLabel = new ZenlaNia.Controls.Label();
			this.paragraphTwoNumberingStyleEditor = new ZenlaNia.Controls.TextEditor();
			this.paragraphTwoEndExampleLabel = new ZenlaNia.Controls.Label();
			this.paragraphTwoStartExampleLabel = new ZenlaNia.Controls.Label();
			this.paragraphTwoEndFontStyleEditor = new ZenlaNia.Controls.TextEditor();
			this.paragraphTwoSeparatorFontStyleEditor = new ZenlaNia.Controls.TextEditor();
			this.paragraphTwoEndLabel = new ZenlaNia.Controls.Label();
			this.paragraphTwoStartFontStyleEditor = new ZenlaNia.Controls.TextEditor();
			this.paragraphTwoSeparatorEditor = new ZenlaNia.Controls.TextEditor();
			this.paragraphTwoStartLabel = new ZenlaNia.Controls.Label();
			this.paragraphTwoSeparatorLabel = new ZenlaNia.Controls.Label();
			this.paragraphTwoSuffixFontStyleEditor = new ZenlaNia.Controls.TextEditor();
			this.paragraphTwoPrefixFontStyleEditor = new ZenlaNia.Controls.TextEditor();
			this.paragraphTwoSuffixLabel = new ZenlaNia.Controls.Label();
			this.paragraphTwoPrefixEditor = new ZenlaNia.Controls.TextEditor();
			this.paragraphTwoSuffixEditor = new ZenlaNia.Controls.TextEditor();
			this.paragraphTwoPrefixLabel = new ZenlaNia.Controls.Label();
			this.paragraphNumeralSystemPanel = new System.Windows.Forms.Panel();
			this.paragraphNumeralSystemEditor = new ZenlaNia.Controls.TextEditor();
			this.paragraphNumeralSystemLabel = new ZenlaNia.Controls.Label();
			this.paragraphRangeFormattingOneGroupBox = new ZenlaNia.Controls.ExpandableGroupBoxCheckBox();
			this.paragraphRangeFormattingOneGroupBoxPanel = new Infragistics.Win.Misc.UltraExpandableGroupBoxPanel();
			this.paragraphOneNumberingStyleLabel = new ZenlaNia.Controls.Label();
			this.paragraphOneNumberingStyleEditor = new ZenlaNia.Controls.TextEditor();
			this.paragraphOneEndExampleLabel = new ZenlaNia.Controls.Label();
			this.paragraphOneStartExampleLabel = new ZenlaNia.Controls.Label();
			this.paragraphOneEndFontStyleEditor = new ZenlaNia.Controls.TextEditor();
			this.paragraphOneSeparatorFontStyleEditor = new ZenlaNia.Controls.TextEditor();
			this.paragraphOneEndLabel = new ZenlaNia.Controls.Label();
			this.paragraphOneStartFontStyleEditor = new ZenlaNia.Controls.TextEditor();
			this.paragraphOneSeparatorEditor = new ZenlaNia.Controls.TextEditor();
			this.paragraphOneStartLabel = new ZenlaNia.Controls.Label();
			this.paragraphOneSeparatorLabel = new ZenlaNia.Controls.Label();
			this.paragraphOnePrefixEditor = new ZenlaNia.Controls.TextEditor();
			this.paragraphOnePrefixLabel = new ZenlaNia.Controls.Label();
			this.paragraphOneSuffixFontStyleEditor = new ZenlaNia.Controls.TextEditor();
			this.paragraphOnePrefixFontStyleEditor = new ZenlaNia.Controls.TextEditor();
			this.paragraphOneSuffixEditor = new ZenlaNia.Controls.TextEditor();
			this.paragraphOneSuffixLabel = new ZenlaNia.Controls.Label();
			this.paragraphRangeFormattingMultiGroupBox = new ZenlaNia.Controls.GroupBox();
			this.paragraphMultiEndExampleLabel = new ZenlaNia.Controls.Label();
			this.paragraphMultiStartExampleLabel = new ZenlaNia.Controls.Label();
			this.paragraphMultiSuffixFontStyleEditor = new ZenlaNia.Controls.TextEditor();
			this.paragraphMultiPrefixFontStyleEditor = new ZenlaNia.Controls.TextEditor();
			this.paragraphMultiEndFontStyleEditor = new ZenlaNia.Controls.TextEditor();
			this.paragraphMultiSuffixLabel = new ZenlaNia.Controls.Label();
			this.paragraphMultiNumberingStyleLabel = new ZenlaNia.Controls.Label();
			this.paragraphMultiSuffixEditor = new ZenlaNia.Controls.TextEditor();
			this.paragraphMultiPrefixLabel = new ZenlaNia.Controls.Label();
			this.paragraphMultiSeparatorFontStyleEditor = new ZenlaNia.Controls.TextEditor();
			this.paragraphMultiPrefixEditor = new ZenlaNia.Controls.TextEditor();
			this.paragraphMultiNumberingStyleEditor = new ZenlaNia.Controls.TextEditor();
			this.paragraphMultiStartFontStyleEditor = new ZenlaNia.Controls.TextEditor();
			this.paragraphMultiEndLabel = new ZenlaNia.Controls.Label();
			this.paragraphMultiStartLabel = new ZenlaNia.Controls.Label();
			this.paragraphMultiSeparatorEditor = new ZenlaNia.Controls.TextEditor();
			this.paragraphMultiSeparatorLabel = new ZenlaNia.Controls.Label();
			this.marginTabPageControl = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.marginTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this.marginRangeFormattingTwoGroupBox = new ZenlaNia.Controls.ExpandableGroupBoxCheckBox();
			this.marginRangeFormattingTwoGroupBoxPanel = new Infragistics.Win.Misc.UltraExpandableGroupBoxPanel();
			this.marginTwoNumberingStyleLabel = new ZenlaNia.Controls.Label();
			this.marginTwoNumberingStyleEditor = new ZenlaNia.Controls.TextEditor();
			this.marginTwoEndExampleLabel = new ZenlaNia.Controls.Label();
			this.marginTwoStartExampleLabel = new ZenlaNia.Controls.Label();
			this.marginTwoEndFontStyleEditor = new ZenlaNia.Controls.TextEditor();
			this.marginTwoSeparatorFontStyleEditor = new ZenlaNia.Controls.TextEditor();
			this.marginTwoEndLabel = new ZenlaNia.Controls.Label();
			this.marginTwoStartFontStyleEditor = new ZenlaNia.Controls.TextEditor();
			this.marginTwoSeparatorEditor = new ZenlaNia.Controls.TextEditor();
			this.marginTwoStartLabel = new ZenlaNia.Controls.Label();
			this.marginTwoSeparatorLabel = new ZenlaNia.Controls.Label();
			this.marginTwoSuffixFontStyleEditor = new ZenlaNia.Controls.TextEditor();
			this.marginTwoPrefixFontStyleEditor = new ZenlaNia.Controls.TextEditor();
			this.marginTwoSuffixLabel = new ZenlaNia.Controls.Label();
			this.marginTwoPrefixEditor = new ZenlaNia.Controls.TextEditor();
			this.marginTwoSuffixEditor = new ZenlaNia.Controls.TextEditor();
			this.marginTwoPrefixLabel = new ZenlaNia.Controls.Label();
			this.marginNumeralSystemPanel = new System.Windows.Forms.Panel();
			this.marginNumeralSystemEditor = new ZenlaNia.Controls.TextEditor();
			this.marginNumeralSystemLabel = new ZenlaNia.Controls.Label();
			this.marginRangeFormattingOneGroupBox = new ZenlaNia.Controls.ExpandableGroupBoxCheckBox();
			this.marginRangeFormattingOneGroupBoxPanel = new Infragistics.Win.Misc.UltraExpandableGroupBoxPanel();
			this.marginOneNumberingStyleLabel = new ZenlaNia.Controls.Label();
			this.marginOneNumberingStyleEditor = new ZenlaNia.Controls.TextEditor();
			this.marginOneEndExampleLabel = new ZenlaNia.Controls.Label();
			this.marginOneStartExampleLabel = new ZenlaNia.Controls.Label();
			this.marginOneEndFontStyleEditor = new ZenlaNia.Controls.TextEditor();
			this.marginOneSeparatorFontStyleEditor = new ZenlaNia.Controls.TextEditor();
			this.marginOneEndLabel = new ZenlaNia.Controls.Label();
			this.marginOneStartFontStyleEditor = new ZenlaNia.Controls.TextEditor();
			this.marginOneSeparatorEditor = new ZenlaNia.Controls.TextEditor();
			this.marginOneStartLabel = new ZenlaNia.Controls.Label();
			this.marginOneSeparatorLabel = new ZenlaNia.Controls.Label();
			this.marginOnePrefixEditor = new ZenlaNia.Controls.TextEditor();
			this.marginOneSuffixFontStyleEditor = new ZenlaNia.Controls.TextEditor();
			this.marginOnePrefixFontStyleEditor = new ZenlaNia.Controls.TextEditor();
			this.marginOnePrefixLabel = new ZenlaNia.Controls.Label();
			this.marginOneSuffixEditor = new ZenlaNia.Controls.TextEditor();
			this.marginOneSuffixLabel = new ZenlaNia.Controls.Label();
			this.marginRangeFormattingMultiGroupBox = new ZenlaNia.Controls.GroupBox();
			this.marginMultiEndExampleLabel = new ZenlaNia.Controls.Label();
			this.marginMultiStartExampleLabel = new ZenlaNia.Controls.Label();
			this.marginMultiSuffixFontStyleEditor = new ZenlaNia.Controls.TextEditor();
			this.marginMultiPrefixFontStyleEditor = new ZenlaNia.Controls.TextEditor();
			this.marginMultiEndFontStyleEditor = new ZenlaNia.Controls.TextEditor();
			this.marginMultiNumberingStyleLabel = new ZenlaNia.Controls.Label();
			this.marginMultiSuffixLabel = new ZenlaNia.Controls.Label();
			this.marginMultiSeparatorFontStyleEditor = new ZenlaNia.Controls.TextEditor();
			this.marginMultiSuffixEditor = new ZenlaNia.Controls.TextEditor();
			this.marginMultiPrefixLabel = new ZenlaNia.Controls.Label();
			this.marginMultiNumberingStyleEditor = new ZenlaNia.Controls.TextEditor();
			this.marginMultiPrefixEditor = new ZenlaNia.Controls.TextEditor();
			this.marginMultiStartFontStyleEditor = new ZenlaNia.Controls.TextEditor();
			this.marginMultiEndLabel = new ZenlaNia.Controls.Label();
			this.marginMultiStartLabel = new ZenlaNia.Controls.Label();
			this.marginMultiSeparatorEditor = new ZenlaNia.Controls.TextEditor();
			this.marginMultiSeparatorLabel = new ZenlaNia.Controls.Label();
			this.otherTabPageControl = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.otherTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this.otherRangeFormattingTwoGroupBox = new ZenlaNia.Controls.ExpandableGroupBoxCheckBox();
			this.otherRangeFormattingTwoGroupBoxPanel = new Infragistics.Win.Misc.UltraExpandableGroupBoxPanel();
			this.otherTwoNumberingStyleLabel = new ZenlaNia.Controls.Label();
			this.otherTwoNumberingStyleEditor = new ZenlaNia.Controls.TextEditor();
			this.otherTwoEndExampleLabel = new ZenlaNia.Controls.Label();
			this.otherTwoStartExampleLabel = new ZenlaNia.Controls.Label();
			this.otherTwoEndFontStyleEditor = new ZenlaNia.Controls.TextEditor();
			this.otherTwoSeparatorFontStyleEditor = new ZenlaNia.Controls.TextEditor();
			this.otherTwoEndLabel = new ZenlaNia.Controls.Label();
			this.otherTwoStartFontStyleEditor = new ZenlaNia.Controls.TextEditor();
			this.otherTwoSeparatorEditor = new ZenlaNia.Controls.TextEditor();
			this.otherTwoStartLabel = new ZenlaNia.Controls.Label();
			this.otherTwoSeparatorLabel = new ZenlaNia.Controls.Label();
			this.otherTwoSuffixFontStyleEditor = new ZenlaNia.Controls.TextEditor();
			this.otherTwoPrefixFontStyleEditor = new ZenlaNia.Controls.TextEditor();
			this.otherTwoSuffixLabel = new ZenlaNia.Controls.Label();
			this.otherTwoPrefixEditor = new ZenlaNia.Controls.TextEditor();
			this.otherTwoSuffixEditor = new ZenlaNia.Controls.TextEditor();
			this.otherTwoPrefixLabel = new ZenlaNia.Controls.Label();
			this.otherNumeralSystemPanel = new System.Windows.Forms.Panel();
			this.otherNumeralSystemEditor = new ZenlaNia.Controls.TextEditor();
			this.otherNumeralSystemLabel = new ZenlaNia.Controls.Label();
			this.otherRangeFormattingOneGroupBox = new ZenlaNia.Controls.ExpandableGroupBoxCheckBox();
			this.otherRangeFormattingOneGroupBoxPanel = new Infragistics.Win.Misc.UltraExpandableGroupBoxPanel();
			this.otherOneNumberingStyleLabel = new ZenlaNia.Controls.Label();
			this.otherOneNumberingStyleEditor = new ZenlaNia.Controls.TextEditor();
			this.otherOneEndExampleLabel = new ZenlaNia.Controls.Label();
			this.otherOneStartExampleLabel = new ZenlaNia.Controls.Label();
			this.otherOneEndFontStyleEditor = new ZenlaNia.Controls.TextEditor();
			this.otherOneSeparatorFontStyleEditor = new ZenlaNia.Controls.TextEditor();
			this.otherOneEndLabel = new ZenlaNia.Controls.Label();
			this.otherOneStartFontStyleEditor = new ZenlaNia.Controls.TextEditor();
			this.otherOneSeparatorEditor = new ZenlaNia.Controls.TextEditor();
			this.otherOneStartLabel = new ZenlaNia.Controls.Label();
			this.otherOneSeparatorLabel = new ZenlaNia.Controls.Label();
			this.otherOnePrefixEditor = new ZenlaNia.Controls.TextEditor();
			this.otherOneSuffixFontStyleEditor = new ZenlaNia.Controls.TextEditor();
			this.otherOnePrefixFontStyleEditor = new ZenlaNia.Controls.TextEditor();
			this.otherOnePrefixLabel = new ZenlaNia.Controls.Label();
			this.otherOneSuffixEditor = new ZenlaNia.Controls.TextEditor();
			this.otherOneSuffixLabel = new ZenlaNia.Controls.Label();
			this.otherRangeFormattingMultiGroupBox = new ZenlaNia.Controls.GroupBox();
			this.otherMultiEndExampleLabel = new ZenlaNia.Controls.Label();
			this.otherMultiStartExampleLabel = new ZenlaNia.Controls.Label();
			this.otherMultiSuffixFontStyleEditor = new ZenlaNia.Controls.TextEditor();
			this.otherMultiPrefixFontStyleEditor = new ZenlaNia.Controls.TextEditor();
			this.otherMultiStartFontStyleEditor = new ZenlaNia.Controls.TextEditor();
			this.otherMultiNumberingStyleLabel = new ZenlaNia.Controls.Label();
			this.otherMultiSuffixLabel = new ZenlaNia.Controls.Label();
			this.otherMultiNumberingStyleEditor = new ZenlaNia.Controls.TextEditor();
			this.otherMultiSuffixEditor = new ZenlaNia.Controls.TextEditor();
			this.otherMultiPrefixLabel = new ZenlaNia.Controls.Label();
			this.otherMultiSeparatorFontStyleEditor = new ZenlaNia.Controls.TextEditor();
			this.otherMultiPrefixEditor = new ZenlaNia.Controls.TextEditor();
			this.otherMultiEndFontStyleEditor = new ZenlaNia.Controls.TextEditor();
			this.otherMultiEndLabel = new ZenlaNia.Controls.Label();
			this.otherMultiStartLabel = new ZenlaNia.Controls.Label();
			this.otherMultiSeparatorEditor = new ZenlaNia.Controls.TextEditor();
			this.otherMultiSeparatorLabel = new ZenlaNia.Controls.Label();
			this.requiredCheckBox = new ZenlaNia.Controls.CheckBox();
			this.numberingTypeTabControl = new ZenlaNia.Controls.TabControl();
			this.numberingTypeTabSharedControlspage = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
			this.mainTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this.pageTabPageControl.SuspendLayout();
			this.pageTableLayoutPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pageRangeFormattingMultiGroupBox)).BeginInit();
			this.pageRangeFormattingMultiGroupBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pageRangeFormattingOneGroupBox)).BeginInit();
			this.pageRangeFormattingOneGroupBox.SuspendLayout();
			this.pageRangeFormattingOneGroupBoxPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pageRangeFormattingTwoGroupBox)).BeginInit();
			this.pageRangeFormattingTwoGroupBox.SuspendLayout();
			this.pageRangeFormattingTwoGroupBoxPanel.SuspendLayout();
			this.pageNumeralSystemPanel.SuspendLayout();
			this.columnTabPageControl.SuspendLayout();
			this.columnTableLayoutPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.columnRangeFormattingTwoGroupBox)).BeginInit();
			this.columnRangeFormattingTwoGroupBox.SuspendLayout();
			this.columnRangeFormattingTwoGroupBoxPanel.SuspendLayout();
			this.columnNumeralSystemPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.columnRangeFormattingOneGroupBox)).BeginInit();
			this.columnRangeFormattingOneGroupBox.SuspendLayout();
			this.columnRangeFormattingOneGroupBoxPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.columnRangeFormattingMultiGroupBox)).BeginInit();
			this.columnRangeFormattingMultiGroupBox.SuspendLayout();
			this.paragraphTabPageControl.SuspendLayout();
			this.paragraphTableLayoutPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.paragraphRangeFormattingTwoGroupBox)).BeginInit();
			this.paragraphRangeFormattingTwoGroupBox.SuspendLayout();
			this.paragraphRangeFormattingTwoGroupBoxPanel.SuspendLayout();
			this.paragraphNumeralSystemPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.paragraphRangeFormattingOneGroupBox)).BeginInit();
			this.paragraphRangeFormattingOneGroupBox.SuspendLayout();
			this.paragraphRangeFormattingOneGroupBoxPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.paragraphRangeFormattingMultiGroupBox)).BeginInit();
			this.paragraphRangeFormattingMultiGroupBox.SuspendLayout();
			this.marginTabPageControl.SuspendLayout();
			this.marginTableLayoutPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.marginRangeFormattingTwoGroupBox)).BeginInit();
			this.marginRangeFormattingTwoGroupBox.SuspendLayout();
			this.marginRangeFormattingTwoGroupBoxPanel.SuspendLayout();
			this.marginNumeralSystemPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.marginRangeFormattingOneGroupBox)).BeginInit();
			this.marginRangeFormattingOneGroupBox.SuspendLayout();
			this.marginRangeFormattingOneGroupBoxPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.marginRangeFormattingMultiGroupBox)).BeginInit();
			this.marginRangeFormattingMultiGroupBox.SuspendLayout();
			this.otherTabPageControl.SuspendLayout();
			this.otherTableLayoutPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.otherRangeFormattingTwoGroupBox)).BeginInit();
			this.otherRangeFormattingTwoGroupBox.SuspendLayout();
			this.otherRangeFormattingTwoGroupBoxPanel.SuspendLayout();
			this.otherNumeralSystemPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.otherRangeFormattingOneGroupBox)).BeginInit();
			this.otherRangeFormattingOneGroupBox.SuspendLayout();
			this.otherRangeFormattingOneGroupBoxPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.otherRangeFormattingMultiGroupBox)).BeginInit();
			this.otherRangeFormattingMultiGroupBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numberingTypeTabControl)).BeginInit();
			this.numberingTypeTabControl.SuspendLayout();
			this.mainTableLayoutPanel.SuspendLayout();
			this.SuspendLayout();
			//
			//pageTabPageControl
			//
			this.pageTabPageControl.Controls.Add(this.pageTableLayoutPanel);
			this.pageTabPageControl.Location = new System.Drawing.Point(- 10000, - 10000);
			this.pageTabPageControl.Name = "pageTabPageControl";
			this.pageTabPageControl.Size = new System.Drawing.Size(688, 559);
			//
			//pageTableLayoutPanel
			//
			this.pageTableLayoutPanel.AutoSize = true;
			this.pageTableLayoutPanel.ColumnCount = 1;
			this.pageTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.pageTableLayoutPanel.Controls.Add(this.pageRangeFormattingMultiGroupBox, 0, 1);
			this.pageTableLayoutPanel.Controls.Add(this.pageRangeFormattingOneGroupBox, 0, 2);
			this.pageTableLayoutPanel.Controls.Add(this.pageRangeFormattingTwoGroupBox, 0, 3);
			this.pageTableLayoutPanel.Controls.Add(this.pageNumeralSystemPanel, 0, 0);
			this.pageTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.pageTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
			this.pageTableLayoutPanel.Name = "pageTableLayoutPanel";
			this.pageTableLayoutPanel.RowCount = 4;
			this.pageTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.pageTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.pageTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.pageTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.pageTableLayoutPanel.Size = new System.Drawing.Size(688, 557);
			this.pageTableLayoutPanel.TabIndex = 17;
			//
			//pageRangeFormattingMultiGroupBox
			//
			appearance41.BorderColor = System.Drawing.Color.FromArgb(176, 180, 176);
			this.pageRangeFormattingMultiGroupBox.ContentAreaAppearance = appearance41;
			this.pageRangeFormattingMultiGroupBox.Controls.Add(this.pageMultiEndExampleLabel);
			this.pageRangeFormattingMultiGroupBox.Controls.Add(this.pageMultiStartExampleLabel);
			this.pageRangeFormattingMultiGroupBox.Controls.Add(this.pageMultiPrefixFontStyleEditor);
			this.pageRangeFormattingMultiGroupBox.Controls.Add(this.pageMultiEndFontStyleEditor);
			this.pageRangeFormattingMultiGroupBox.Controls.Add(this.pageMultiPrefixLabel);
			this.pageRangeFormattingMultiGroupBox.Controls.Add(this.pageMultiNumberingStyleLabel);
			this.pageRangeFormattingMultiGroupBox.Controls.Add(this.pageMultiSeparatorFontStyleEditor);
			this.pageRangeFormattingMultiGroupBox.Controls.Add(this.pageMultiEndLabel);
			this.pageRangeFormattingMultiGroupBox.Controls.Add(this.pageMultiSuffixFontStyleEditor);
			this.pageRangeFormattingMultiGroupBox.Controls.Add(this.pageMultiNumberingStyleEditor);
			this.pageRangeFormattingMultiGroupBox.Controls.Add(this.pageMultiStartFontStyleEditor);
			this.pageRangeFormattingMultiGroupBox.Controls.Add(this.pageMultiPrefixEditor);
			this.pageRangeFormattingMultiGroupBox.Controls.Add(this.pageMultiSuffixEditor);
			this.pageRangeFormattingMultiGroupBox.Controls.Add(this.pageMultiSeparatorEditor);
			this.pageRangeFormattingMultiGroupBox.Controls.Add(this.pageMultiSeparatorLabel);
			this.pageRangeFormattingMultiGroupBox.Controls.Add(this.pageMultiStartLabel);
			this.pageRangeFormattingMultiGroupBox.Controls.Add(this.pageMultiSuffixLabel);
			this.pageRangeFormattingMultiGroupBox.Dock = System.Windows.Forms.DockStyle.Top;
			appearance54.ForeColor = System.Drawing.Color.FromArgb(21, 66, 139);
			this.pageRangeFormattingMultiGroupBox.HeaderAppearance = appearance54;
			this.pageRangeFormattingMultiGroupBox.Location = new System.Drawing.Point(10, 41);
			this.pageRangeFormattingMultiGroupBox.Margin = new System.Windows.Forms.Padding(10, 10, 10, 0);
			this.pageRangeFormattingMultiGroupBox.Name = "pageRangeFormattingMultiGroupBox";
			this.pageRangeFormattingMultiGroupBox.Size = new System.Drawing.Size(668, 160);
			this.pageRangeFormattingMultiGroupBox.TabIndex = 4;
			this.pageRangeFormattingMultiGroupBox.Text = "Standard Seitenbereichsformatierung";
			//
			//pageMultiEndExampleLabel
			//
			this.pageMultiEndExampleLabel.Location = new System.Drawing.Point(150, 111);
			this.pageMultiEndExampleLabel.Name = "pageMultiEndExampleLabel";
			this.pageMultiEndExampleLabel.Size = new System.Drawing.Size(25, 13);
			this.pageMultiEndExampleLabel.TabIndex = 12;
			this.pageMultiEndExampleLabel.Text = "159";
			//
			//pageMultiStartExampleLabel
			//
			this.pageMultiStartExampleLabel.Location = new System.Drawing.Point(150, 68);
			this.pageMultiStartExampleLabel.Name = "pageMultiStartExampleLabel";
			this.pageMultiStartExampleLabel.Size = new System.Drawing.Size(25, 13);
			this.pageMultiStartExampleLabel.TabIndex = 6;
			this.pageMultiStartExampleLabel.Text = "153";
			//
			//pageMultiPrefixFontStyleEditor
			//
			this.pageMultiPrefixFontStyleEditor.AllowContextMenu = false;
			this.pageMultiPrefixFontStyleEditor.AllowCut = false;
			this.pageMultiPrefixFontStyleEditor.AllowPaste = false;
			this.pageMultiPrefixFontStyleEditor.AllowUndo = false;
			this.pageMultiPrefixFontStyleEditor.AllowZoom = false;
			this.pageMultiPrefixFontStyleEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.pageMultiPrefixFontStyleEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.CustomDropDown;
			this.pageMultiPrefixFontStyleEditor.Location = new System.Drawing.Point(399, 46);
			this.pageMultiPrefixFontStyleEditor.Name = "pageMultiPrefixFontStyleEditor";
			this.pageMultiPrefixFontStyleEditor.ReadOnly = true;
			this.pageMultiPrefixFontStyleEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.One;
			this.pageMultiPrefixFontStyleEditor.ShowDisabledStateAsGreyText = true;
			this.pageMultiPrefixFontStyleEditor.Size = new System.Drawing.Size(260, 21);
			this.pageMultiPrefixFontStyleEditor.TabIndex = 4;
			this.pageMultiPrefixFontStyleEditor.CloseDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormClosingEventHandler(fontStyleEditor_CloseCustomDropDownForm);
			this.pageMultiPrefixFontStyleEditor.InitializeDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormInitializingEventHandler(fontStyleEditor_InitializeCustomDropDownForm);
			//
			//pageMultiEndFontStyleEditor
			//
			this.pageMultiEndFontStyleEditor.AllowContextMenu = false;
			this.pageMultiEndFontStyleEditor.AllowCut = false;
			this.pageMultiEndFontStyleEditor.AllowPaste = false;
			this.pageMultiEndFontStyleEditor.AllowUndo = false;
			this.pageMultiEndFontStyleEditor.AllowZoom = false;
			this.pageMultiEndFontStyleEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.pageMultiEndFontStyleEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.CustomDropDown;
			this.pageMultiEndFontStyleEditor.Location = new System.Drawing.Point(399, 106);
			this.pageMultiEndFontStyleEditor.Name = "pageMultiEndFontStyleEditor";
			this.pageMultiEndFontStyleEditor.ReadOnly = true;
			this.pageMultiEndFontStyleEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.One;
			this.pageMultiEndFontStyleEditor.ShowDisabledStateAsGreyText = true;
			this.pageMultiEndFontStyleEditor.Size = new System.Drawing.Size(260, 21);
			this.pageMultiEndFontStyleEditor.TabIndex = 13;
			this.pageMultiEndFontStyleEditor.CloseDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormClosingEventHandler(fontStyleEditor_CloseCustomDropDownForm);
			this.pageMultiEndFontStyleEditor.InitializeDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormInitializingEventHandler(fontStyleEditor_InitializeCustomDropDownForm);
			//
			//pageMultiPrefixLabel
			//
			this.pageMultiPrefixLabel.AutoSize = false;
			this.pageMultiPrefixLabel.Location = new System.Drawing.Point(10, 48);
			this.pageMultiPrefixLabel.Name = "pageMultiPrefixLabel";
			this.pageMultiPrefixLabel.Size = new System.Drawing.Size(135, 17);
			this.pageMultiPrefixLabel.TabIndex = 2;
			this.pageMultiPrefixLabel.Text = "Präfix:";
			//
			//pageMultiNumberingStyleLabel
			//
			this.pageMultiNumberingStyleLabel.AutoSize = false;
			this.pageMultiNumberingStyleLabel.Location = new System.Drawing.Point(10, 28);
			this.pageMultiNumberingStyleLabel.Name = "pageMultiNumberingStyleLabel";
			this.pageMultiNumberingStyleLabel.Size = new System.Drawing.Size(135, 17);
			this.pageMultiNumberingStyleLabel.TabIndex = 0;
			this.pageMultiNumberingStyleLabel.Text = "Stil:";
			//
			//pageMultiSeparatorFontStyleEditor
			//
			this.pageMultiSeparatorFontStyleEditor.AllowContextMenu = false;
			this.pageMultiSeparatorFontStyleEditor.AllowCut = false;
			this.pageMultiSeparatorFontStyleEditor.AllowPaste = false;
			this.pageMultiSeparatorFontStyleEditor.AllowUndo = false;
			this.pageMultiSeparatorFontStyleEditor.AllowZoom = false;
			this.pageMultiSeparatorFontStyleEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.pageMultiSeparatorFontStyleEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.CustomDropDown;
			this.pageMultiSeparatorFontStyleEditor.Location = new System.Drawing.Point(399, 86);
			this.pageMultiSeparatorFontStyleEditor.Name = "pageMultiSeparatorFontStyleEditor";
			this.pageMultiSeparatorFontStyleEditor.ReadOnly = true;
			this.pageMultiSeparatorFontStyleEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.One;
			this.pageMultiSeparatorFontStyleEditor.ShowDisabledStateAsGreyText = true;
			this.pageMultiSeparatorFontStyleEditor.Size = new System.Drawing.Size(260, 21);
			this.pageMultiSeparatorFontStyleEditor.TabIndex = 10;
			this.pageMultiSeparatorFontStyleEditor.CloseDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormClosingEventHandler(fontStyleEditor_CloseCustomDropDownForm);
			this.pageMultiSeparatorFontStyleEditor.InitializeDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormInitializingEventHandler(fontStyleEditor_InitializeCustomDropDownForm);
			//
			//pageMultiEndLabel
			//
			this.pageMultiEndLabel.AutoSize = false;
			this.pageMultiEndLabel.Location = new System.Drawing.Point(10, 108);
			this.pageMultiEndLabel.Name = "pageMultiEndLabel";
			this.pageMultiEndLabel.Size = new System.Drawing.Size(135, 17);
			this.pageMultiEndLabel.TabIndex = 11;
			this.pageMultiEndLabel.Text = "Endseite:";
			//
			//pageMultiSuffixFontStyleEditor
			//
			this.pageMultiSuffixFontStyleEditor.AllowContextMenu = false;
			this.pageMultiSuffixFontStyleEditor.AllowCut = false;
			this.pageMultiSuffixFontStyleEditor.AllowPaste = false;
			this.pageMultiSuffixFontStyleEditor.AllowUndo = false;
			this.pageMultiSuffixFontStyleEditor.AllowZoom = false;
			this.pageMultiSuffixFontStyleEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.pageMultiSuffixFontStyleEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.CustomDropDown;
			this.pageMultiSuffixFontStyleEditor.Location = new System.Drawing.Point(399, 126);
			this.pageMultiSuffixFontStyleEditor.Margin = new System.Windows.Forms.Padding(0, 0, 0, 10);
			this.pageMultiSuffixFontStyleEditor.Name = "pageMultiSuffixFontStyleEditor";
			this.pageMultiSuffixFontStyleEditor.ReadOnly = true;
			this.pageMultiSuffixFontStyleEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.One;
			this.pageMultiSuffixFontStyleEditor.ShowDisabledStateAsGreyText = true;
			this.pageMultiSuffixFontStyleEditor.Size = new System.Drawing.Size(260, 21);
			this.pageMultiSuffixFontStyleEditor.TabIndex = 16;
			this.pageMultiSuffixFontStyleEditor.CloseDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormClosingEventHandler(fontStyleEditor_CloseCustomDropDownForm);
			this.pageMultiSuffixFontStyleEditor.InitializeDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormInitializingEventHandler(fontStyleEditor_InitializeCustomDropDownForm);
			//
			//pageMultiNumberingStyleEditor
			//
			this.pageMultiNumberingStyleEditor.AllowCut = false;
			this.pageMultiNumberingStyleEditor.AllowPaste = false;
			this.pageMultiNumberingStyleEditor.AllowUndo = false;
			this.pageMultiNumberingStyleEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.pageMultiNumberingStyleEditor.DropDownAutoWidth = false;
			this.pageMultiNumberingStyleEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.TextBoxAndDropDownList;
			this.pageMultiNumberingStyleEditor.Location = new System.Drawing.Point(150, 26);
			this.pageMultiNumberingStyleEditor.MaxLength = 10;
			this.pageMultiNumberingStyleEditor.Name = "pageMultiNumberingStyleEditor";
			this.pageMultiNumberingStyleEditor.ReadOnly = true;
			this.pageMultiNumberingStyleEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.One;
			this.pageMultiNumberingStyleEditor.ShowDisabledStateAsGreyText = true;
			this.pageMultiNumberingStyleEditor.Size = new System.Drawing.Size(509, 21);
			this.pageMultiNumberingStyleEditor.TabIndex = 1;
			//
			//pageMultiStartFontStyleEditor
			//
			this.pageMultiStartFontStyleEditor.AllowContextMenu = false;
			this.pageMultiStartFontStyleEditor.AllowCut = false;
			this.pageMultiStartFontStyleEditor.AllowPaste = false;
			this.pageMultiStartFontStyleEditor.AllowUndo = false;
			this.pageMultiStartFontStyleEditor.AllowZoom = false;
			this.pageMultiStartFontStyleEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.pageMultiStartFontStyleEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.CustomDropDown;
			this.pageMultiStartFontStyleEditor.Location = new System.Drawing.Point(399, 66);
			this.pageMultiStartFontStyleEditor.Name = "pageMultiStartFontStyleEditor";
			this.pageMultiStartFontStyleEditor.ReadOnly = true;
			this.pageMultiStartFontStyleEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.One;
			this.pageMultiStartFontStyleEditor.ShowDisabledStateAsGreyText = true;
			this.pageMultiStartFontStyleEditor.Size = new System.Drawing.Size(260, 21);
			this.pageMultiStartFontStyleEditor.TabIndex = 7;
			this.pageMultiStartFontStyleEditor.CloseDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormClosingEventHandler(fontStyleEditor_CloseCustomDropDownForm);
			this.pageMultiStartFontStyleEditor.InitializeDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormInitializingEventHandler(fontStyleEditor_InitializeCustomDropDownForm);
			//
			//pageMultiPrefixEditor
			//
			this.pageMultiPrefixEditor.Location = new System.Drawing.Point(150, 46);
			this.pageMultiPrefixEditor.MaxLength = 100;
			this.pageMultiPrefixEditor.Name = "pageMultiPrefixEditor";
			this.pageMultiPrefixEditor.ShowDisabledStateAsGreyText = true;
			this.pageMultiPrefixEditor.Size = new System.Drawing.Size(250, 21);
			this.pageMultiPrefixEditor.TabIndex = 3;
			//
			//pageMultiSuffixEditor
			//
			this.pageMultiSuffixEditor.Location = new System.Drawing.Point(150, 126);
			this.pageMultiSuffixEditor.Margin = new System.Windows.Forms.Padding(0, 0, 0, 10);
			this.pageMultiSuffixEditor.MaxLength = 100;
			this.pageMultiSuffixEditor.Name = "pageMultiSuffixEditor";
			this.pageMultiSuffixEditor.ShowDisabledStateAsGreyText = true;
			this.pageMultiSuffixEditor.Size = new System.Drawing.Size(250, 21);
			this.pageMultiSuffixEditor.TabIndex = 15;
			//
			//pageMultiSeparatorEditor
			//
			this.pageMultiSeparatorEditor.Location = new System.Drawing.Point(150, 86);
			this.pageMultiSeparatorEditor.MaxLength = 100;
			this.pageMultiSeparatorEditor.Name = "pageMultiSeparatorEditor";
			this.pageMultiSeparatorEditor.ShowDisabledStateAsGreyText = true;
			this.pageMultiSeparatorEditor.Size = new System.Drawing.Size(250, 21);
			this.pageMultiSeparatorEditor.TabIndex = 9;
			//
			//pageMultiSeparatorLabel
			//
			this.pageMultiSeparatorLabel.AutoSize = false;
			this.pageMultiSeparatorLabel.Location = new System.Drawing.Point(10, 88);
			this.pageMultiSeparatorLabel.Name = "pageMultiSeparatorLabel";
			this.pageMultiSeparatorLabel.Size = new System.Drawing.Size(135, 17);
			this.pageMultiSeparatorLabel.TabIndex = 8;
			this.pageMultiSeparatorLabel.Text = "Trennzeichen:";
			//
			//pageMultiStartLabel
			//
			this.pageMultiStartLabel.AutoSize = false;
			this.pageMultiStartLabel.Location = new System.Drawing.Point(10, 68);
			this.pageMultiStartLabel.Name = "pageMultiStartLabel";
			this.pageMultiStartLabel.Size = new System.Drawing.Size(135, 17);
			this.pageMultiStartLabel.TabIndex = 5;
			this.pageMultiStartLabel.Text = "Startseite:";
			//
			//pageMultiSuffixLabel
			//
			this.pageMultiSuffixLabel.AutoSize = false;
			this.pageMultiSuffixLabel.Location = new System.Drawing.Point(10, 128);
			this.pageMultiSuffixLabel.Name = "pageMultiSuffixLabel";
			this.pageMultiSuffixLabel.Size = new System.Drawing.Size(135, 17);
			this.pageMultiSuffixLabel.TabIndex = 14;
			this.pageMultiSuffixLabel.Text = "Suffix:";
			//
			//pageRangeFormattingOneGroupBox
			//
			this.pageRangeFormattingOneGroupBox.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.RoundedSoftContent;
			appearance52.BorderColor = System.Drawing.Color.FromArgb(176, 180, 176);
			this.pageRangeFormattingOneGroupBox.ContentAreaAppearance = appearance52;
			this.pageRangeFormattingOneGroupBox.Controls.Add(this.pageRangeFormattingOneGroupBoxPanel);
			this.pageRangeFormattingOneGroupBox.Dock = System.Windows.Forms.DockStyle.Top;
			this.pageRangeFormattingOneGroupBox.ExpandedSize = new System.Drawing.Size(668, 163);
			this.pageRangeFormattingOneGroupBox.ExpansionIndicator = Infragistics.Win.Misc.GroupBoxExpansionIndicator.CheckBox;
			appearance53.ForeColor = System.Drawing.Color.FromArgb(21, 66, 139);
			this.pageRangeFormattingOneGroupBox.HeaderAppearance = appearance53;
			this.pageRangeFormattingOneGroupBox.Location = new System.Drawing.Point(10, 211);
			this.pageRangeFormattingOneGroupBox.Margin = new System.Windows.Forms.Padding(10, 10, 10, 0);
			this.pageRangeFormattingOneGroupBox.Name = "pageRangeFormattingOneGroupBox";
			this.pageRangeFormattingOneGroupBox.Size = new System.Drawing.Size(668, 163);
			this.pageRangeFormattingOneGroupBox.TabIndex = 5;
			this.pageRangeFormattingOneGroupBox.Text = "Abweichende Formatierung, wenn Bereich über genau 1 Seite geht";
			this.pageRangeFormattingOneGroupBox.ExpandedStateChanged += new System.EventHandler(expandableGroupBox_ExpandedStateChanged);
			//
			//pageRangeFormattingOneGroupBoxPanel
			//
			this.pageRangeFormattingOneGroupBoxPanel.Controls.Add(this.pageOneEndExampleLabel);
			this.pageRangeFormattingOneGroupBoxPanel.Controls.Add(this.pageOneStartExampleLabel);
			this.pageRangeFormattingOneGroupBoxPanel.Controls.Add(this.pageOneEndFontStyleEditor);
			this.pageRangeFormattingOneGroupBoxPanel.Controls.Add(this.pageOneNumberingStyleLabel);
			this.pageRangeFormattingOneGroupBoxPanel.Controls.Add(this.pageOneSeparatorFontStyleEditor);
			this.pageRangeFormattingOneGroupBoxPanel.Controls.Add(this.pageOneSuffixLabel);
			this.pageRangeFormattingOneGroupBoxPanel.Controls.Add(this.pageOneEndLabel);
			this.pageRangeFormattingOneGroupBoxPanel.Controls.Add(this.pageOneSuffixEditor);
			this.pageRangeFormattingOneGroupBoxPanel.Controls.Add(this.pageOneStartFontStyleEditor);
			this.pageRangeFormattingOneGroupBoxPanel.Controls.Add(this.pageOnePrefixLabel);
			this.pageRangeFormattingOneGroupBoxPanel.Controls.Add(this.pageOneSeparatorEditor);
			this.pageRangeFormattingOneGroupBoxPanel.Controls.Add(this.pageOnePrefixEditor);
			this.pageRangeFormattingOneGroupBoxPanel.Controls.Add(this.pageOneSeparatorLabel);
			this.pageRangeFormattingOneGroupBoxPanel.Controls.Add(this.pageOneSuffixFontStyleEditor);
			this.pageRangeFormattingOneGroupBoxPanel.Controls.Add(this.pageOneStartLabel);
			this.pageRangeFormattingOneGroupBoxPanel.Controls.Add(this.pageOnePrefixFontStyleEditor);
			this.pageRangeFormattingOneGroupBoxPanel.Controls.Add(this.pageOneNumberingStyleEditor);
			this.pageRangeFormattingOneGroupBoxPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pageRangeFormattingOneGroupBoxPanel.Location = new System.Drawing.Point(2, 16);
			this.pageRangeFormattingOneGroupBoxPanel.Name = "pageRangeFormattingOneGroupBoxPanel";
			this.pageRangeFormattingOneGroupBoxPanel.Size = new System.Drawing.Size(664, 145);
			this.pageRangeFormattingOneGroupBoxPanel.TabIndex = 0;
			//
			//pageOneEndExampleLabel
			//
			this.pageOneEndExampleLabel.Location = new System.Drawing.Point(147, 98);
			this.pageOneEndExampleLabel.Name = "pageOneEndExampleLabel";
			this.pageOneEndExampleLabel.Size = new System.Drawing.Size(25, 13);
			this.pageOneEndExampleLabel.TabIndex = 13;
			this.pageOneEndExampleLabel.Text = "159";
			//
			//pageOneStartExampleLabel
			//
			this.pageOneStartExampleLabel.Location = new System.Drawing.Point(147, 55);
			this.pageOneStartExampleLabel.Name = "pageOneStartExampleLabel";
			this.pageOneStartExampleLabel.Size = new System.Drawing.Size(25, 13);
			this.pageOneStartExampleLabel.TabIndex = 7;
			this.pageOneStartExampleLabel.Text = "153";
			//
			//pageOneEndFontStyleEditor
			//
			this.pageOneEndFontStyleEditor.AllowContextMenu = false;
			this.pageOneEndFontStyleEditor.AllowCut = false;
			this.pageOneEndFontStyleEditor.AllowPaste = false;
			this.pageOneEndFontStyleEditor.AllowUndo = false;
			this.pageOneEndFontStyleEditor.AllowZoom = false;
			this.pageOneEndFontStyleEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.pageOneEndFontStyleEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.CustomDropDown;
			this.pageOneEndFontStyleEditor.Location = new System.Drawing.Point(399, 93);
			this.pageOneEndFontStyleEditor.Name = "pageOneEndFontStyleEditor";
			this.pageOneEndFontStyleEditor.ReadOnly = true;
			this.pageOneEndFontStyleEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.One;
			this.pageOneEndFontStyleEditor.ShowDisabledStateAsGreyText = true;
			this.pageOneEndFontStyleEditor.Size = new System.Drawing.Size(260, 21);
			this.pageOneEndFontStyleEditor.TabIndex = 14;
			this.pageOneEndFontStyleEditor.CloseDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormClosingEventHandler(fontStyleEditor_CloseCustomDropDownForm);
			this.pageOneEndFontStyleEditor.InitializeDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormInitializingEventHandler(fontStyleEditor_InitializeCustomDropDownForm);
			//
			//pageOneNumberingStyleLabel
			//
			this.pageOneNumberingStyleLabel.AutoSize = false;
			this.pageOneNumberingStyleLabel.Location = new System.Drawing.Point(7, 15);
			this.pageOneNumberingStyleLabel.Name = "pageOneNumberingStyleLabel";
			this.pageOneNumberingStyleLabel.Size = new System.Drawing.Size(135, 17);
			this.pageOneNumberingStyleLabel.TabIndex = 0;
			this.pageOneNumberingStyleLabel.Text = "Stil:";
			//
			//pageOneSeparatorFontStyleEditor
			//
			this.pageOneSeparatorFontStyleEditor.AllowContextMenu = false;
			this.pageOneSeparatorFontStyleEditor.AllowCut = false;
			this.pageOneSeparatorFontStyleEditor.AllowPaste = false;
			this.pageOneSeparatorFontStyleEditor.AllowUndo = false;
			this.pageOneSeparatorFontStyleEditor.AllowZoom = false;
			this.pageOneSeparatorFontStyleEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.pageOneSeparatorFontStyleEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.CustomDropDown;
			InitializeComponentPart2();
			InitializeComponentPart3();
			InitializeComponentPart4();
			InitializeComponentPart5();
			InitializeComponentPart6();
			InitializeComponentPart7();
		}
		#endregion
	}
}
