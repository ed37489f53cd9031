/*
 * Lets the user pick a numbering type (page, margin, paragraph, column or other) and a numeral
 * system (as entered, Arabic, upper- or lowercase Roman). A constructor stores the starting values
 * in fields, and OnLoad calls Reset to check the matching radio buttons before the form is shown.
 * After the dialog closes, the caller reads the choice back through the NumeralSystem and
 * NumberingType properties, which look only at which buttons are checked. A double-click on a
 * radio button accepts the dialog at once.
 */
using System;
using System.Windows.Forms;
using ZenlaNia.Citavi.Shell.Properties;
using ZenlaNia.Controls;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Shell
{
	public partial class NumberingTypeDialog : ProjectShellForm
	{
		#region Variables

		/// <summary>
		/// Only the two-argument constructor sets this to false. Reset then checks Page and
		/// disables the type panel, so only the numeral system can be changed.
		/// </summary>
		private bool _hasNumberingType;
		private NumeralSystem _numeralSystem;
		private NumberingType _numberingType;

		private PageRange     _pageRange;
		private ZenlaNia.Controls.Button        cancelledButton;
		private ZenlaNia.Controls.Button        okButton;
		private ZenlaNia.Controls.Label    numeralSystemLabel;
		private ZenlaNia.Controls.RadioButton  arabicRadioButton;
		private ZenlaNia.Controls.RadioButton romanUppercaseRadioButton;
		private ZenlaNia.Controls.RadioButton romanLowercaseRadioButton;
		private ZenlaNia.Controls.RadioButton    pageRadioButton;
		private ZenlaNia.Controls.RadioButton  marginRadioButton;
		private ZenlaNia.Controls.RadioButton paragraphRadioButton;
		private ZenlaNia.Controls.RadioButton  columnRadioButton;
		private ZenlaNia.Controls.RadioButton   otherRadioButton;
		private System.Windows.Forms.Panel numberingTypePanel;
		private System.Windows.Forms.Panel numeralSystemPanel;
		private ZenlaNia.Controls.Label numberingTypeLabel;
		private ZenlaNia.Controls.RadioButton asEnteredRadioButton;

		#endregion

		#region Methods

		/// <summary>
		/// Reset runs before base.OnLoad, so the starting choice is checked before the form first
		/// appears. The form, both panels and every radio button have their widths passed through
		/// Control2.ScaleX.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			this.Reset();
			this.Width = Control2.ScaleX(this.Width);
			numberingTypePanel.Width = Control2.ScaleX(numberingTypePanel.Width);
			numeralSystemPanel.Width = Control2.ScaleX(numeralSystemPanel.Width);
			arabicRadioButton.Width = Control2.ScaleX(arabicRadioButton.Width);
			asEnteredRadioButton.Width = Control2.ScaleX(asEnteredRadioButton.Width);
			columnRadioButton.Width = Control2.ScaleX(columnRadioButton.Width);
			marginRadioButton.Width = Control2.ScaleX(marginRadioButton.Width);
			otherRadioButton.Width = Control2.ScaleX(otherRadioButton.Width);
			pageRadioButton.Width = Control2.ScaleX(pageRadioButton.Width);
			paragraphRadioButton.Width = Control2.ScaleX(paragraphRadioButton.Width);
			romanLowercaseRadioButton.Width = Control2.ScaleX(romanLowercaseRadioButton.Width);
			romanUppercaseRadioButton.Width = Control2.ScaleX(romanUppercaseRadioButton.Width);
			base.OnLoad(e);
		}

		internal NumberingTypeDialog(ProjectShell projectShell, NumeralSystem numeralSystem) : base(projectShell)
		{
			_numeralSystem = numeralSystem;
			_hasNumberingType = false;
			InitializeComponent();
		}

		internal NumberingTypeDialog(ProjectShell projectShell, NumeralSystem numeralSystem, NumberingType numberingType) : base(projectShell)
		{
			_hasNumberingType = true;
			_numberingType = numberingType;
			_numeralSystem = numeralSystem;
			InitializeComponent();
		}

		/// <summary>
		/// Both starting values are taken from the page range's own NumberingType and
		/// NumeralSystem.
		/// </summary>
		internal NumberingTypeDialog(ProjectShell projectShell, PageRange pageRange) : base(projectShell)
		{
			_hasNumberingType = true;
			_numberingType = pageRange.NumberingType;
			_numeralSystem = pageRange.NumeralSystem;
			_pageRange = pageRange;
			InitializeComponent();
		}

		internal NumeralSystem NumeralSystem
		{
			get
			{
				// Radio buttons that share a panel exclude each other, so at most one of these
				// checks matches. If none is checked, the property falls back to Arabic, which
				// matches Reset's default branch.
				if (asEnteredRadioButton.Checked) return NumeralSystem.AsEntered;
				if (romanUppercaseRadioButton.Checked) return NumeralSystem.RomanUpperCase;
				if (romanLowercaseRadioButton.Checked) return NumeralSystem.RomanLowerCase;
				return NumeralSystem.Arabic;
			}
		}

		internal NumberingType NumberingType
		{
			get
			{
				// Page is the fallback. This is also the value returned when the type panel is
				// disabled, because Reset checked Page in that case.
				if (marginRadioButton.Checked) return NumberingType.Margin;
				if (paragraphRadioButton.Checked) return NumberingType.Paragraph;
				if (columnRadioButton.Checked) return NumberingType.Column;
				if (otherRadioButton.Checked) return NumberingType.Other;
				return NumberingType.Page;
			}
		}

		public override void Localize()
		{
			// The labels and buttons are localized through LocalizationSupport. The radio button
			// texts are replaced with the Enums resource strings, which overwrite the German texts
			// set in the designer.
			LocalizationSupport.LocalizeControls(this, new System.Windows.Forms.Control[] { numberingTypeLabel, numeralSystemLabel, okButton, cancelledButton });
			pageRadioButton.Text = Enums.NumberingType_Page;
			marginRadioButton.Text = Enums.NumberingType_Margin;
			paragraphRadioButton.Text = Enums.NumberingType_Paragraph;
			columnRadioButton.Text = Enums.NumberingType_Column;
			otherRadioButton.Text = Enums.NumberingType_Other;
			asEnteredRadioButton.Text = Enums.NumeralSystem_Default;
			arabicRadioButton.Text = Enums.NumeralSystem_Arabic;
			romanUppercaseRadioButton.Text = Enums.NumeralSystem_RomanUpperCase;
			romanLowercaseRadioButton.Text = Enums.NumeralSystem_RomanLowerCase;
			base.Localize();
		}

		void Reset()
		{
			// Any value not listed, Page included, reaches the default branch and checks Page.
			if (_hasNumberingType)
				switch (_numberingType)
				{
					case NumberingType.Column:
						columnRadioButton.Checked = true;
						break;

					case NumberingType.Paragraph:
						paragraphRadioButton.Checked = true;
						break;

					case NumberingType.Margin:
						marginRadioButton.Checked = true;
						break;

					case NumberingType.Other:
						otherRadioButton.Checked = true;
						break;

					default:
						pageRadioButton.Checked = true;
						break;
				}
			else
			{
				pageRadioButton.Checked = true;
				numberingTypePanel.Enabled = false;
			}

			// Any unlisted value, Arabic included, checks Arabic. For example, RomanLowerCase
			// checks romanLowercaseRadioButton, and the NumeralSystem property then returns
			// RomanLowerCase.
			switch (_numeralSystem)
			{
				case NumeralSystem.AsEntered:
					asEnteredRadioButton.Checked = true;
					break;

				case NumeralSystem.RomanUpperCase:
					romanUppercaseRadioButton.Checked = true;
					break;

				case NumeralSystem.RomanLowerCase:
					romanLowercaseRadioButton.Checked = true;
					break;

				default:
					arabicRadioButton.Checked = true;
					break;
			}
		}

		private void radioButton_MouseDown(object sender, MouseEventArgs e)
		{
			// A second click reports Clicks == 2. By then the first click has already checked this
			// button, so setting DialogResult closes the modal dialog with the double-clicked
			// choice selected.
			if (e.Clicks == 2)
				DialogResult = DialogResult.OK;
		}
		#endregion
	}
}
