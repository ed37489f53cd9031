/*
 * A Windows Forms user control, registered as an IPropertyEditorControl, that edits one
 * PageRangeFieldElement in the style editor. Its designer-built surface is a tab control with one
 * page for each numbering type: page, column, paragraph, margin and other. Each tab repeats the
 * same set of editors: a numeral system, numbering styles, and prefix, suffix, separator, start
 * and end parts with font-style editors, for the One, Two and Multi range forms. Assigning
 * PageRangeElement first calls Accept on the outgoing element, then swaps the field and calls
 * RefreshInternal, so edits are handed over before the view is rebuilt. OnLoad turns on
 * observation of the main table layout panel before the Load event is raised, and UICulture limits
 * the interface language to German or English.
 */
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Citavi.Settings;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell.StyleEditor
{
	internal partial class PageRangeFieldElementPropertyEditorControl : UserControl, IPropertyEditorControl
	{
		/// <summary>
		/// The owning part editor, stored by the internal constructor. The parameterless
		/// constructor used by the designer leaves it null, so any code that reads it must handle a
		/// control built without an owner.
		/// </summary>
		private ComponentPartEditorControl _componentPartEditorControl;
		/// <summary>
		/// Starts at ControlSize.Small and is read back through the private CurrentControlSize
		/// property.
		/// </summary>
		private ControlSize _controlSize = ControlSize.Small;
		/// <summary>
		/// Backing value for the read-only ColorScheme property, initialised to ColorSchemes.Blue
		/// when the control is created.
		/// </summary>
		private ColorScheme _colorScheme = ColorSchemes.Blue;
		/// <summary>
		/// The element being edited. Replace it only through PageRangeElement, whose setter runs
		/// Accept while this field still holds the outgoing element and runs RefreshInternal once
		/// it holds the new one.
		/// </summary>
		private PageRangeFieldElement _pageRangeFieldElement;
		/// <summary>
		/// Initialised to true at construction.
		/// </summary>
		private bool _eventsEnabled = true;
		/// <summary>
		/// Left at the bool default of false. OnLoad calls ObserveMainTableLayoutPanel(true) before
		/// any Load handler runs.
		/// </summary>
		private bool _observeMainTableLayoutPanel;

		#region Designer fields

		/// <summary>
		/// The designer fields below follow one naming scheme: numbering type (page, column,
		/// paragraph, margin, other), then range form (One, Two, Multi), then part (Prefix, Suffix,
		/// Separator, Start, End, NumberingStyle), then control kind. An edit made to one numbering
		/// type has a counterpart under the same name for the other four types.
		/// </summary>
		private ZenlaNia.Controls.CheckBox requiredCheckBox;
		/// <summary>
		/// In every tab the Multi group is a plain GroupBox. The One and Two groups are
		/// ExpandableGroupBoxCheckBox controls, each paired with an UltraExpandableGroupBoxPanel.
		/// </summary>
		private ZenlaNia.Controls.GroupBox pageRangeFormattingMultiGroupBox;
		private ZenlaNia.Controls.Label pageTwoPrefixLabel;
		private ZenlaNia.Controls.TextEditor pageTwoPrefixEditor;
		private ZenlaNia.Controls.TextEditor pageOnePrefixEditor;
		private ZenlaNia.Controls.Label pageOnePrefixLabel;
		private ZenlaNia.Controls.Label pageMultiSuffixLabel;
		private ZenlaNia.Controls.TextEditor pageMultiSuffixEditor;
		private ZenlaNia.Controls.Label pageTwoSuffixLabel;
		private ZenlaNia.Controls.TextEditor pageTwoSuffixEditor;
		private ZenlaNia.Controls.TextEditor pageOneSuffixEditor;
		private ZenlaNia.Controls.Label pageOneSuffixLabel;
		private ZenlaNia.Controls.Label pageMultiPrefixLabel;
		private ZenlaNia.Controls.TextEditor pageMultiPrefixEditor;
		private ZenlaNia.Controls.TextEditor pageMultiSeparatorEditor;
		private ZenlaNia.Controls.Label pageMultiSeparatorLabel;
		private ZenlaNia.Controls.Label columnMultiSuffixLabel;
		private ZenlaNia.Controls.TextEditor columnMultiSuffixEditor;
		private ZenlaNia.Controls.Label columnTwoSuffixLabel;
		private ZenlaNia.Controls.TextEditor columnTwoSuffixEditor;
		private ZenlaNia.Controls.TextEditor columnOneSuffixEditor;
		private ZenlaNia.Controls.Label columnOneSuffixLabel;
		private ZenlaNia.Controls.GroupBox columnRangeFormattingMultiGroupBox;
		private ZenlaNia.Controls.TextEditor columnMultiSeparatorEditor;
		private ZenlaNia.Controls.Label columnMultiSeparatorLabel;
		private ZenlaNia.Controls.Label columnMultiPrefixLabel;
		private ZenlaNia.Controls.TextEditor columnMultiPrefixEditor;
		private ZenlaNia.Controls.Label columnTwoPrefixLabel;
		private ZenlaNia.Controls.TextEditor columnTwoPrefixEditor;
		private ZenlaNia.Controls.TextEditor columnOnePrefixEditor;
		private ZenlaNia.Controls.Label columnOnePrefixLabel;
		private ZenlaNia.Controls.Label paragraphMultiSuffixLabel;
		private ZenlaNia.Controls.TextEditor paragraphMultiSuffixEditor;
		private ZenlaNia.Controls.Label paragraphTwoSuffixLabel;
		private ZenlaNia.Controls.TextEditor paragraphTwoSuffixEditor;
		private ZenlaNia.Controls.TextEditor paragraphOneSuffixEditor;
		private ZenlaNia.Controls.Label paragraphOneSuffixLabel;
		private ZenlaNia.Controls.GroupBox paragraphRangeFormattingMultiGroupBox;
		private ZenlaNia.Controls.TextEditor paragraphMultiSeparatorEditor;
		private ZenlaNia.Controls.Label paragraphMultiSeparatorLabel;
		private ZenlaNia.Controls.Label paragraphMultiPrefixLabel;
		private ZenlaNia.Controls.TextEditor paragraphMultiPrefixEditor;
		private ZenlaNia.Controls.Label paragraphTwoPrefixLabel;
		private ZenlaNia.Controls.TextEditor paragraphTwoPrefixEditor;
		private ZenlaNia.Controls.TextEditor paragraphOnePrefixEditor;
		private ZenlaNia.Controls.Label paragraphOnePrefixLabel;
		private ZenlaNia.Controls.Label marginMultiSuffixLabel;
		private ZenlaNia.Controls.TextEditor marginMultiSuffixEditor;
		private ZenlaNia.Controls.Label marginTwoSuffixLabel;
		private ZenlaNia.Controls.TextEditor marginTwoSuffixEditor;
		private ZenlaNia.Controls.TextEditor marginOneSuffixEditor;
		private ZenlaNia.Controls.Label marginOneSuffixLabel;
		private ZenlaNia.Controls.GroupBox marginRangeFormattingMultiGroupBox;
		private ZenlaNia.Controls.TextEditor marginMultiSeparatorEditor;
		private ZenlaNia.Controls.Label marginMultiSeparatorLabel;
		private ZenlaNia.Controls.Label marginMultiPrefixLabel;
		private ZenlaNia.Controls.TextEditor marginMultiPrefixEditor;
		private ZenlaNia.Controls.Label marginTwoPrefixLabel;
		private ZenlaNia.Controls.TextEditor marginTwoPrefixEditor;
		private ZenlaNia.Controls.TextEditor marginOnePrefixEditor;
		private ZenlaNia.Controls.Label marginOnePrefixLabel;
		private ZenlaNia.Controls.Label otherMultiSuffixLabel;
		private ZenlaNia.Controls.TextEditor otherMultiSuffixEditor;
		private ZenlaNia.Controls.Label otherTwoSuffixLabel;
		private ZenlaNia.Controls.TextEditor otherTwoSuffixEditor;
		private ZenlaNia.Controls.TextEditor otherOneSuffixEditor;
		private ZenlaNia.Controls.Label otherOneSuffixLabel;
		private ZenlaNia.Controls.GroupBox otherRangeFormattingMultiGroupBox;
		private ZenlaNia.Controls.TextEditor otherMultiSeparatorEditor;
		private ZenlaNia.Controls.Label otherMultiSeparatorLabel;
		private ZenlaNia.Controls.Label otherMultiPrefixLabel;
		private ZenlaNia.Controls.TextEditor otherMultiPrefixEditor;
		private ZenlaNia.Controls.Label otherTwoPrefixLabel;
		private ZenlaNia.Controls.TextEditor otherTwoPrefixEditor;
		private ZenlaNia.Controls.TextEditor otherOnePrefixEditor;
		private ZenlaNia.Controls.Label otherOnePrefixLabel;
		/// <summary>
		/// Every prefix, suffix and separator text editor has a matching FontStyleEditor. The Start
		/// and End parts have only a label, a FontStyleEditor and an example label, and no text
		/// editor of their own, in every range form of every tab.
		/// </summary>
		private ZenlaNia.Controls.TextEditor pageOnePrefixFontStyleEditor;
		private ZenlaNia.Controls.TextEditor pageMultiEndFontStyleEditor;
		private ZenlaNia.Controls.TextEditor pageMultiSeparatorFontStyleEditor;
		private ZenlaNia.Controls.TextEditor pageMultiStartFontStyleEditor;
		private ZenlaNia.Controls.Label pageMultiEndLabel;
		private ZenlaNia.Controls.Label pageMultiStartLabel;
		private ZenlaNia.Controls.TextEditor pageMultiPrefixFontStyleEditor;
		private ZenlaNia.Controls.TextEditor pageTwoPrefixFontStyleEditor;
		private ZenlaNia.Controls.TextEditor pageMultiSuffixFontStyleEditor;
		private ZenlaNia.Controls.TextEditor pageTwoSuffixFontStyleEditor;
		private ZenlaNia.Controls.TextEditor pageOneSuffixFontStyleEditor;
		private ZenlaNia.Controls.TextEditor columnMultiEndFontStyleEditor;
		private ZenlaNia.Controls.TextEditor columnMultiSeparatorFontStyleEditor;
		private ZenlaNia.Controls.Label columnMultiEndLabel;
		private ZenlaNia.Controls.TextEditor columnMultiStartFontStyleEditor;
		private ZenlaNia.Controls.Label columnMultiStartLabel;
		private ZenlaNia.Controls.TextEditor columnMultiSuffixFontStyleEditor;
		private ZenlaNia.Controls.TextEditor columnTwoSuffixFontStyleEditor;
		private ZenlaNia.Controls.TextEditor columnOneSuffixFontStyleEditor;
		private ZenlaNia.Controls.TextEditor columnMultiPrefixFontStyleEditor;
		private ZenlaNia.Controls.TextEditor columnTwoPrefixFontStyleEditor;
		private ZenlaNia.Controls.TextEditor columnOnePrefixFontStyleEditor;
		private ZenlaNia.Controls.TextEditor paragraphMultiSuffixFontStyleEditor;
		private ZenlaNia.Controls.TextEditor paragraphTwoSuffixFontStyleEditor;
		private ZenlaNia.Controls.TextEditor paragraphOneSuffixFontStyleEditor;
		private ZenlaNia.Controls.TextEditor paragraphMultiEndFontStyleEditor;
		private ZenlaNia.Controls.TextEditor paragraphMultiSeparatorFontStyleEditor;
		private ZenlaNia.Controls.TextEditor paragraphMultiStartFontStyleEditor;
		private ZenlaNia.Controls.Label paragraphMultiEndLabel;
		private ZenlaNia.Controls.Label paragraphMultiStartLabel;
		private ZenlaNia.Controls.TextEditor paragraphMultiPrefixFontStyleEditor;
		private ZenlaNia.Controls.TextEditor paragraphTwoPrefixFontStyleEditor;
		private ZenlaNia.Controls.TextEditor paragraphOnePrefixFontStyleEditor;
		private ZenlaNia.Controls.Label marginMultiEndLabel;
		private ZenlaNia.Controls.Label marginMultiStartLabel;
		private ZenlaNia.Controls.TextEditor marginMultiSuffixFontStyleEditor;
		private ZenlaNia.Controls.TextEditor marginTwoSuffixFontStyleEditor;
		private ZenlaNia.Controls.TextEditor marginOneSuffixFontStyleEditor;
		private ZenlaNia.Controls.TextEditor marginMultiEndFontStyleEditor;
		private ZenlaNia.Controls.TextEditor marginMultiSeparatorFontStyleEditor;
		private ZenlaNia.Controls.TextEditor marginMultiStartFontStyleEditor;
		private ZenlaNia.Controls.TextEditor marginMultiPrefixFontStyleEditor;
		private ZenlaNia.Controls.TextEditor marginTwoPrefixFontStyleEditor;
		private ZenlaNia.Controls.TextEditor marginOnePrefixFontStyleEditor;
		private ZenlaNia.Controls.TextEditor otherMultiStartFontStyleEditor;
		private ZenlaNia.Controls.TextEditor otherMultiSeparatorFontStyleEditor;
		private ZenlaNia.Controls.TextEditor otherMultiEndFontStyleEditor;
		private ZenlaNia.Controls.Label otherMultiEndLabel;
		private ZenlaNia.Controls.Label otherMultiStartLabel;
		private ZenlaNia.Controls.TextEditor otherMultiSuffixFontStyleEditor;
		private ZenlaNia.Controls.TextEditor otherTwoSuffixFontStyleEditor;
		private ZenlaNia.Controls.TextEditor otherOneSuffixFontStyleEditor;
		private ZenlaNia.Controls.TextEditor otherMultiPrefixFontStyleEditor;
		private ZenlaNia.Controls.TextEditor otherTwoPrefixFontStyleEditor;
		private ZenlaNia.Controls.TextEditor otherOnePrefixFontStyleEditor;
		/// <summary>
		/// The numbering-type tab control. The constructor restyles its active tab and client area,
		/// which can only happen after InitializeComponent has created it.
		/// </summary>
		private ZenlaNia.Controls.TabControl numberingTypeTabControl;
		/// <summary>
		/// The Infragistics shared-controls page, followed by one UltraTabPageControl for each of
		/// the five numbering types.
		/// </summary>
		private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage numberingTypeTabSharedControlspage;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl pageTabPageControl;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl columnTabPageControl;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl paragraphTabPageControl;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl marginTabPageControl;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl otherTabPageControl;
		private ZenlaNia.Controls.TextEditor otherNumeralSystemEditor;
		private ZenlaNia.Controls.TextEditor otherMultiNumberingStyleEditor;
		private ZenlaNia.Controls.TextEditor columnNumeralSystemEditor;
		private ZenlaNia.Controls.TextEditor paragraphNumeralSystemEditor;
		private ZenlaNia.Controls.TextEditor marginNumeralSystemEditor;
		private ZenlaNia.Controls.TextEditor columnMultiNumberingStyleEditor;
		private ZenlaNia.Controls.TextEditor paragraphMultiNumberingStyleEditor;
		private ZenlaNia.Controls.TextEditor marginMultiNumberingStyleEditor;
		private ZenlaNia.Controls.Label pageNumeralSystemLabel;
		private ZenlaNia.Controls.Label pageMultiNumberingStyleLabel;
		private ZenlaNia.Controls.TextEditor pageMultiNumberingStyleEditor;
		private ZenlaNia.Controls.Label columnMultiNumberingStyleLabel;
		private ZenlaNia.Controls.Label columnNumeralSystemLabel;
		private ZenlaNia.Controls.Label paragraphNumeralSystemLabel;
		private ZenlaNia.Controls.Label paragraphMultiNumberingStyleLabel;
		private ZenlaNia.Controls.Label marginNumeralSystemLabel;
		private ZenlaNia.Controls.Label marginMultiNumberingStyleLabel;
		private ZenlaNia.Controls.Label otherNumeralSystemLabel;
		private ZenlaNia.Controls.Label otherMultiNumberingStyleLabel;
		private ZenlaNia.Controls.Label pageTwoNumberingStyleLabel;
		private ZenlaNia.Controls.TextEditor pageTwoNumberingStyleEditor;
		private ZenlaNia.Controls.Label pageOneNumberingStyleLabel;
		private ZenlaNia.Controls.TextEditor pageOneNumberingStyleEditor;
		private ZenlaNia.Controls.TextEditor pageOneEndFontStyleEditor;
		private ZenlaNia.Controls.TextEditor pageOneSeparatorFontStyleEditor;
		private ZenlaNia.Controls.Label pageOneEndLabel;
		private ZenlaNia.Controls.TextEditor pageOneStartFontStyleEditor;
		private ZenlaNia.Controls.TextEditor pageOneSeparatorEditor;
		private ZenlaNia.Controls.Label pageOneSeparatorLabel;
		private ZenlaNia.Controls.Label pageOneStartLabel;
		private ZenlaNia.Controls.TextEditor pageTwoEndFontStyleEditor;
		private ZenlaNia.Controls.TextEditor pageTwoSeparatorFontStyleEditor;
		private ZenlaNia.Controls.Label pageTwoEndLabel;
		private ZenlaNia.Controls.TextEditor pageTwoStartFontStyleEditor;
		private ZenlaNia.Controls.TextEditor pageTwoSeparatorEditor;
		private ZenlaNia.Controls.Label pageTwoSeparatorLabel;
		private ZenlaNia.Controls.Label pageTwoStartLabel;
		/// <summary>
		/// The One and Two range groups of the page tab. The same pairs are declared further down
		/// for the paragraph, column, other and margin tabs.
		/// </summary>
		private ZenlaNia.Controls.ExpandableGroupBoxCheckBox pageRangeFormattingOneGroupBox;
		private Infragistics.Win.Misc.UltraExpandableGroupBoxPanel pageRangeFormattingOneGroupBoxPanel;
		private ZenlaNia.Controls.ExpandableGroupBoxCheckBox pageRangeFormattingTwoGroupBox;
		private Infragistics.Win.Misc.UltraExpandableGroupBoxPanel pageRangeFormattingTwoGroupBoxPanel;
		/// <summary>
		/// Each numbering type has its own TableLayoutPanel and its own numeral-system Panel. These
		/// are declared here and just below as matching groups of five.
		/// </summary>
		private System.Windows.Forms.TableLayoutPanel pageTableLayoutPanel;
		private System.Windows.Forms.Panel pageNumeralSystemPanel;
		private ZenlaNia.Controls.TextEditor pageNumeralSystemEditor;
		private System.Windows.Forms.TableLayoutPanel columnTableLayoutPanel;
		private System.Windows.Forms.TableLayoutPanel paragraphTableLayoutPanel;
		private System.Windows.Forms.TableLayoutPanel marginTableLayoutPanel;
		private System.Windows.Forms.TableLayoutPanel otherTableLayoutPanel;
		private System.Windows.Forms.Panel columnNumeralSystemPanel;
		private System.Windows.Forms.Panel paragraphNumeralSystemPanel;
		private System.Windows.Forms.Panel marginNumeralSystemPanel;
		private System.Windows.Forms.Panel otherNumeralSystemPanel;
		/// <summary>
		/// Example labels for the Start and End parts, one pair per range form, shown beside the
		/// corresponding font-style editors.
		/// </summary>
		private ZenlaNia.Controls.Label pageMultiEndExampleLabel;
		private ZenlaNia.Controls.Label pageMultiStartExampleLabel;
		private ZenlaNia.Controls.Label pageOneEndExampleLabel;
		private ZenlaNia.Controls.Label pageOneStartExampleLabel;
		private ZenlaNia.Controls.Label pageTwoEndExampleLabel;
		private ZenlaNia.Controls.Label pageTwoStartExampleLabel;
		private ZenlaNia.Controls.ExpandableGroupBoxCheckBox paragraphRangeFormattingOneGroupBox;
		private Infragistics.Win.Misc.UltraExpandableGroupBoxPanel paragraphRangeFormattingOneGroupBoxPanel;
		private ZenlaNia.Controls.ExpandableGroupBoxCheckBox paragraphRangeFormattingTwoGroupBox;
		private Infragistics.Win.Misc.UltraExpandableGroupBoxPanel paragraphRangeFormattingTwoGroupBoxPanel;
		private ZenlaNia.Controls.ExpandableGroupBoxCheckBox columnRangeFormattingTwoGroupBox;
		private Infragistics.Win.Misc.UltraExpandableGroupBoxPanel columnRangeFormattingTwoGroupBoxPanel;
		private ZenlaNia.Controls.ExpandableGroupBoxCheckBox columnRangeFormattingOneGroupBox;
		private Infragistics.Win.Misc.UltraExpandableGroupBoxPanel columnRangeFormattingOneGroupBoxPanel;
		private ZenlaNia.Controls.Label columnMultiEndExampleLabel;
		private ZenlaNia.Controls.Label columnMultiStartExampleLabel;
		private ZenlaNia.Controls.ExpandableGroupBoxCheckBox otherRangeFormattingTwoGroupBox;
		private Infragistics.Win.Misc.UltraExpandableGroupBoxPanel otherRangeFormattingTwoGroupBoxPanel;
		private ZenlaNia.Controls.ExpandableGroupBoxCheckBox otherRangeFormattingOneGroupBox;
		private Infragistics.Win.Misc.UltraExpandableGroupBoxPanel otherRangeFormattingOneGroupBoxPanel;
		private ZenlaNia.Controls.ExpandableGroupBoxCheckBox marginRangeFormattingOneGroupBox;
		private Infragistics.Win.Misc.UltraExpandableGroupBoxPanel marginRangeFormattingOneGroupBoxPanel;
		private ZenlaNia.Controls.ExpandableGroupBoxCheckBox marginRangeFormattingTwoGroupBox;
		private Infragistics.Win.Misc.UltraExpandableGroupBoxPanel marginRangeFormattingTwoGroupBoxPanel;
		private ZenlaNia.Controls.Label columnTwoEndExampleLabel;
		private ZenlaNia.Controls.Label columnTwoStartExampleLabel;
		private ZenlaNia.Controls.TextEditor columnTwoEndFontStyleEditor;
		private ZenlaNia.Controls.TextEditor columnTwoSeparatorFontStyleEditor;
		private ZenlaNia.Controls.Label columnTwoEndLabel;
		private ZenlaNia.Controls.TextEditor columnTwoStartFontStyleEditor;
		private ZenlaNia.Controls.TextEditor columnTwoSeparatorEditor;
		private ZenlaNia.Controls.Label columnTwoStartLabel;
		private ZenlaNia.Controls.Label columnTwoSeparatorLabel;
		private ZenlaNia.Controls.Label columnTwoNumberingStyleLabel;
		private ZenlaNia.Controls.TextEditor columnTwoNumberingStyleEditor;
		private ZenlaNia.Controls.Label columnOneEndExampleLabel;
		private ZenlaNia.Controls.Label columnOneStartExampleLabel;
		private ZenlaNia.Controls.TextEditor columnOneSeparatorFontStyleEditor;
		private ZenlaNia.Controls.TextEditor columnOneStartFontStyleEditor;
		private ZenlaNia.Controls.Label columnOneEndLabel;
		private ZenlaNia.Controls.Label columnOneStartLabel;
		private ZenlaNia.Controls.Label columnOneSeparatorLabel;
		private ZenlaNia.Controls.Label columnOneNumberingStyleLabel;
		private ZenlaNia.Controls.TextEditor columnOneNumberingStyleEditor;
		private ZenlaNia.Controls.Label paragraphTwoEndExampleLabel;
		private ZenlaNia.Controls.Label paragraphTwoStartExampleLabel;
		private ZenlaNia.Controls.TextEditor paragraphTwoEndFontStyleEditor;
		private ZenlaNia.Controls.TextEditor paragraphTwoSeparatorFontStyleEditor;
		private ZenlaNia.Controls.Label paragraphTwoEndLabel;
		private ZenlaNia.Controls.TextEditor paragraphTwoStartFontStyleEditor;
		private ZenlaNia.Controls.TextEditor paragraphTwoSeparatorEditor;
		private ZenlaNia.Controls.Label paragraphTwoStartLabel;
		private ZenlaNia.Controls.Label paragraphTwoSeparatorLabel;
		private ZenlaNia.Controls.Label paragraphOneEndExampleLabel;
		private ZenlaNia.Controls.Label paragraphOneStartExampleLabel;
		private ZenlaNia.Controls.TextEditor paragraphOneEndFontStyleEditor;
		private ZenlaNia.Controls.TextEditor paragraphOneSeparatorFontStyleEditor;
		private ZenlaNia.Controls.Label paragraphOneEndLabel;
		private ZenlaNia.Controls.TextEditor paragraphOneStartFontStyleEditor;
		private ZenlaNia.Controls.TextEditor paragraphOneSeparatorEditor;
		private ZenlaNia.Controls.Label paragraphOneStartLabel;
		private ZenlaNia.Controls.Label paragraphOneSeparatorLabel;
		private ZenlaNia.Controls.Label marginTwoEndExampleLabel;
		private ZenlaNia.Controls.Label marginTwoStartExampleLabel;
		private ZenlaNia.Controls.TextEditor marginTwoEndFontStyleEditor;
		private ZenlaNia.Controls.TextEditor marginTwoSeparatorFontStyleEditor;
		private ZenlaNia.Controls.Label marginTwoEndLabel;
		private ZenlaNia.Controls.TextEditor marginTwoStartFontStyleEditor;
		private ZenlaNia.Controls.TextEditor marginTwoSeparatorEditor;
		private ZenlaNia.Controls.Label marginTwoStartLabel;
		private ZenlaNia.Controls.Label marginTwoSeparatorLabel;
		private ZenlaNia.Controls.Label marginOneEndExampleLabel;
		private ZenlaNia.Controls.Label marginOneStartExampleLabel;
		private ZenlaNia.Controls.TextEditor marginOneEndFontStyleEditor;
		private ZenlaNia.Controls.TextEditor marginOneSeparatorFontStyleEditor;
		private ZenlaNia.Controls.Label marginOneEndLabel;
		private ZenlaNia.Controls.TextEditor marginOneStartFontStyleEditor;
		private ZenlaNia.Controls.TextEditor marginOneSeparatorEditor;
		private ZenlaNia.Controls.Label marginOneStartLabel;
		private ZenlaNia.Controls.Label marginOneSeparatorLabel;
		private ZenlaNia.Controls.Label otherTwoEndExampleLabel;
		private ZenlaNia.Controls.Label otherTwoStartExampleLabel;
		private ZenlaNia.Controls.TextEditor otherTwoEndFontStyleEditor;
		private ZenlaNia.Controls.TextEditor otherTwoSeparatorFontStyleEditor;
		private ZenlaNia.Controls.Label otherTwoEndLabel;
		private ZenlaNia.Controls.TextEditor otherTwoStartFontStyleEditor;
		private ZenlaNia.Controls.TextEditor otherTwoSeparatorEditor;
		private ZenlaNia.Controls.Label otherTwoStartLabel;
		private ZenlaNia.Controls.Label otherTwoSeparatorLabel;
		private ZenlaNia.Controls.Label otherOneEndExampleLabel;
		private ZenlaNia.Controls.Label otherOneStartExampleLabel;
		private ZenlaNia.Controls.TextEditor otherOneEndFontStyleEditor;
		private ZenlaNia.Controls.TextEditor otherOneSeparatorFontStyleEditor;
		private ZenlaNia.Controls.Label otherOneEndLabel;
		private ZenlaNia.Controls.TextEditor otherOneStartFontStyleEditor;
		private ZenlaNia.Controls.TextEditor otherOneSeparatorEditor;
		private ZenlaNia.Controls.Label otherOneStartLabel;
		private ZenlaNia.Controls.Label otherOneSeparatorLabel;
		private ZenlaNia.Controls.Label marginTwoNumberingStyleLabel;
		private ZenlaNia.Controls.TextEditor marginTwoNumberingStyleEditor;
		private ZenlaNia.Controls.Label marginOneNumberingStyleLabel;
		private ZenlaNia.Controls.TextEditor marginOneNumberingStyleEditor;
		private ZenlaNia.Controls.Label otherTwoNumberingStyleLabel;
		private ZenlaNia.Controls.TextEditor otherTwoNumberingStyleEditor;
		private ZenlaNia.Controls.Label otherOneNumberingStyleLabel;
		private ZenlaNia.Controls.TextEditor otherOneNumberingStyleEditor;
		private ZenlaNia.Controls.Label paragraphTwoNumberingStyleLabel;
		private ZenlaNia.Controls.TextEditor paragraphTwoNumberingStyleEditor;
		private ZenlaNia.Controls.Label paragraphOneNumberingStyleLabel;
		private ZenlaNia.Controls.TextEditor paragraphOneNumberingStyleEditor;
		private ZenlaNia.Controls.Label paragraphMultiEndExampleLabel;
		private ZenlaNia.Controls.Label paragraphMultiStartExampleLabel;
		private ZenlaNia.Controls.Label marginMultiEndExampleLabel;
		private ZenlaNia.Controls.Label marginMultiStartExampleLabel;
		private ZenlaNia.Controls.Label otherMultiEndExampleLabel;
		private ZenlaNia.Controls.Label otherMultiStartExampleLabel;
		private ZenlaNia.Controls.TextEditor columnOneSeparatorEditor;
		private ZenlaNia.Controls.TextEditor columnOneEndFontStyleEditor;
		private System.Windows.Forms.TableLayoutPanel mainTableLayoutPanel;

		#endregion Designer fields

		#region Constructor

		/// <summary>
		/// Parameterless constructor used by the designer and by the internal overload. Double
		/// buffering is switched on before InitializeComponent builds the child controls, so the
		/// control paints through an off-screen buffer from its first paint.
		/// </summary>
		public PageRangeFieldElementPropertyEditorControl()
		{
			DoubleBuffered = true;
			InitializeComponent();
			// Set after InitializeComponent, so it overrides any Dock value the designer code
			// assigned to the control itself; the editor fills whatever container hosts it.
			Dock = DockStyle.Fill;

			// Must come after InitializeComponent, because numberingTypeTabControl is null until
			// the designer code creates it. The active tab's text is given a fixed RGB colour.
			numberingTypeTabControl.ActiveTabAppearance.ForeColor = System.Drawing.Color.FromArgb(21, 66, 139);
			// BackColor is read once at this point, so the active tab and the client area match
			// the control's background as it stands after InitializeComponent. Changing BackColor
			// later is not passed on to them by this code.
			numberingTypeTabControl.ActiveTabAppearance.BackColor = BackColor;

			numberingTypeTabControl.ClientAreaAppearance.BackColor = BackColor;
		}

		/// <summary>
		/// Chains to the parameterless constructor, so double buffering, docking and tab styling
		/// are complete before the owning ComponentPartEditorControl is stored.
		/// </summary>
		internal PageRangeFieldElementPropertyEditorControl(ComponentPartEditorControl componentPartEditorControl) : this()
		{
			_componentPartEditorControl = componentPartEditorControl;
		}

		#endregion Constructor

		#region Properties

		/// <summary>
		/// Browsable(false) hides the property from the property grid, and the Hidden serialization
		/// setting keeps the designer from writing its value into InitializeComponent. The colour
		/// scheme therefore comes only from the field initialiser at run time.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ColorScheme ColorScheme => _colorScheme;

		/// <summary>
		/// Private read-only view of _controlSize, which starts as ControlSize.Small.
		/// </summary>
		private ControlSize CurrentControlSize => _controlSize;

		/// <summary>
		/// Hidden from the designer in the same way as ColorScheme. The getter returns the field
		/// directly, and the setter drives the whole accept-and-refresh cycle.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public PageRangeFieldElement PageRangeElement
		{
			get { return _pageRangeFieldElement; }
			set
			{
				// Assigning the element that is already set does nothing: Accept and
				// RefreshInternal are both skipped, so assigning the same element twice in a row
				// does not rebuild the view. A null value is not rejected here.
				if (value == _pageRangeFieldElement) return;
				// Runs before the field changes, so Accept still sees the outgoing element. On the
				// first assignment the outgoing value is whatever the field held before, null
				// unless set elsewhere.
				Accept();
				_pageRangeFieldElement = value;
				// Runs after the swap, so RefreshInternal reads the newly assigned element.
				// Reversing these two lines would refresh from the old element.
				RefreshInternal();
			}
		}

		/// <summary>
		/// Chooses the interface language for this editor. The only possible results are the
		/// neutral cultures "de" and "en", both obtained through CultureInfo.GetCultureInfo, which
		/// returns cached read-only instances.
		/// </summary>
		private CultureInfo UICulture
		{
			get
			{
				// At design time the engine settings are not consulted and the result is always
				// English.
				if (!Environment.DesignTime)
				{
					// With no engine available, for example before Program.Engine has been
					// assigned, the editor falls back to English rather than reading settings
					// through a null reference.
					if (Program.Engine == null) return CultureInfo.GetCultureInfo("en");
					// Only the two-letter language name is compared, ignoring case, so a
					// configured culture of de-DE, de-AT or de-CH yields the neutral "de" culture.
					// Any other language, such as fr-FR, falls through to English on the next
					// line.
					if (string.Equals(Program.Engine.Settings.General.UICulture.TwoLetterISOLanguageName, "de", StringComparison.OrdinalIgnoreCase)) return CultureInfo.GetCultureInfo("de");
					return CultureInfo.GetCultureInfo("en");
				}
				else return CultureInfo.GetCultureInfo("en");
			}
		}

		#endregion Properties

		/// <summary>
		/// Starts observing the main table layout panel when the control loads instead of in the
		/// constructor, so observation begins only once the control is actually loaded.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			ObserveMainTableLayoutPanel(true);
			// base.OnLoad raises the Load event, so calling ObserveMainTableLayoutPanel first
			// guarantees that observation is active before any Load event handler runs.
			base.OnLoad(e);
		}
	}
}
