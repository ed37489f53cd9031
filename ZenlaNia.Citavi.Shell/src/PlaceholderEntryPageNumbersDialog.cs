/*
 * Lets the user edit the page range, numbering type and numeral system of a placeholder entry.
 * OnLoad copies the entry's values into the controls while the handlers are muted, then runs the
 * text handler once so the numeral buttons match what the typed text parses as. After that, typing
 * re-parses the text and checks the matching numeral button, and picking a numeral button rewrites
 * the text in that system. The shared _eventsSuspended flag stops these handlers from setting each
 * other off. After the dialog closes, the caller reads PageRange and NumberingType.
 */
using System;
using System.Windows.Forms;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Citavi.Shell;
using ZenlaNia.Citavi;
using ZenlaNia.Controls;

namespace ZenlaNia.Citavi.Shell
{
	public class PlaceholderEntryPageNumbersDialog : ProjectShellForm
	{

		#region Fields

		/// <summary>
		/// Source of the starting values. OnLoad reads it, and no code in this class assigns to it.
		/// </summary>
		private RawFileFormatPlaceholderEntry _entry;
		/// <summary>
		/// Guard set while code changes the controls itself, so TextChanged and CheckedChanged do
		/// not react to those edits and set each other off in turn.
		/// </summary>
		private bool _eventsSuspended;

		private ZenlaNia.Controls.Button cancelledButton;
		private ZenlaNia.Controls.Button okButton;
		private ZenlaNia.Controls.RadioButton arabicRadioButton;
		private ZenlaNia.Controls.RadioButton romanUpperCaseRadioButton;
		private ZenlaNia.Controls.RadioButton romanLowerCaseRadioButton;
		private System.Windows.Forms.Panel contentPanel;
		private ZenlaNia.Controls.GroupBox numberingTypeGroupBox;
		private ZenlaNia.Controls.RadioButton pageRadioButton;
		private ZenlaNia.Controls.GroupBox numeralSystemGroupBox;
		private ZenlaNia.Controls.RadioButton otherRadioButton;
		private ZenlaNia.Controls.RadioButton paragraphRadioButton;
		private ZenlaNia.Controls.RadioButton marginRadioButton;
		private ZenlaNia.Controls.RadioButton columnRadioButton;
		private ZenlaNia.Controls.Label pageRangeLabel;
		private ZenlaNia.Controls.TextEditor pageRangeEditor;

		#endregion

		#region Event Handlers

		protected override void OnLoad(EventArgs e)
		{
			// Raised before the text is assigned; otherwise TextChanged would pick numeral buttons
			// before the entry's own numeral system is applied.
			_eventsSuspended = true;

			pageRangeEditor.Text = _entry.PageRange;

			switch (_entry.NumeralSystem)
			{
				// Arabic is already checked by the designer, so nothing needs to change.
				case NumeralSystem.ArabicNumbers: break;
				case NumeralSystem.RomanLowerCase: romanLowerCaseRadioButton.Checked = true; break;
				case NumeralSystem.RomanUpperCase: romanUpperCaseRadioButton.Checked = true; break;
			}

			switch (_entry.NumberingType)
			{
				case NumberingType.Column: columnRadioButton.Checked = true; break;
				case NumberingType.Other: otherRadioButton.Checked = true; break;
				case NumberingType.Page: pageRadioButton.Checked = true; break;
				case NumberingType.Paragraph: paragraphRadioButton.Checked = true; break;
				case NumberingType.Margin: marginRadioButton.Checked = true; break;
				// Any other numbering type keeps Page, which the designer checks by default.
				default: break;
			}

			_eventsSuspended = false;
			// Runs with the handlers live, so the numeral system the text actually parses as wins
			// over the entry's stored value, and the Roman options are disabled if the text is not
			// a number.
			pageRangeEditor_TextChanged(null, EventArgs.Empty);

			base.OnLoad(e);
		}
		#endregion

		#region Constructors

		public PlaceholderEntryPageNumbersDialog (ProjectShellForm dialogOwner,RawFileFormatPlaceholderEntry entry) : base(dialogOwner)
		{
			InitializeComponent();
			_entry = entry;
		}
		#endregion

		#region Properties

		public string PageRange
		{
			get { return pageRangeEditor.Text; }
		}

		/// <summary>
		/// Tested in a fixed order, with Page as the result when none of the other four buttons is
		/// checked.
		/// </summary>
		public NumberingType NumberingType
		{
			get
			{
				if (paragraphRadioButton.Checked) return NumberingType.Paragraph;
				if (marginRadioButton.Checked) return NumberingType.Margin;
				if (columnRadioButton.Checked) return NumberingType.Column;
				if (otherRadioButton.Checked) return NumberingType.Other;
				return NumberingType.Page;
			}
		}

		#endregion

		#region Methods

		public override void Localize()
		{
			LocalizationSupport.LocalizeControls(this, pageRangeLabel, numberingTypeGroupBox, pageRadioButton, marginRadioButton, paragraphRadioButton
				, columnRadioButton, otherRadioButton, numeralSystemGroupBox
				, arabicRadioButton, romanUpperCaseRadioButton, romanLowerCaseRadioButton, okButton, cancelledButton);
			base.Localize();
		}

		#endregion

		#region Event Handlers

		/// <summary>
		/// CheckedChanged fires for both checking and unchecking, so the text is only rewritten
		/// when this button becomes checked, and only if the text parses as a number.
		/// </summary>
		private void arabicRadioButton_CheckedChanged(object sender,EventArgs e)
		{
			if(_eventsSuspended)
				return;

			try
			{
				// Prevents the rewrite of pageRangeEditor.Text from firing TextChanged, which
				// would check numeral buttons again.
				_eventsSuspended = true;
				if (arabicRadioButton.Checked)
				{
					var parser = new PageRangeParser();
					parser.Split(pageRangeEditor.Text);
					if (parser.IsNumber)
						pageRangeEditor.Text = PageRangeParser.Join(parser.StartPage, parser.EndPage, NumeralSystem.ArabicNumbers);
				}
				_eventsSuspended = false;
			}
			catch (Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(this, ex.Message, ProductName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
				//These Steps are done, so that no changes will occur
				//on the entry when something goes wrong
				DialogResult = System.Windows.Forms.DialogResult.Cancel;
			}
		}

		/// <summary>
		/// Keeps the numeral buttons in line with the text. Roman options are enabled only when the
		/// text parses as a number; otherwise Arabic is forced on and both Roman options are
		/// disabled.
		/// </summary>
		private void pageRangeEditor_TextChanged(object sender,EventArgs e)
		{
			if(_eventsSuspended)
				return;

			_eventsSuspended = true;

			var parser = new PageRangeParser();
			parser.Split(pageRangeEditor.Text);
			if (parser.IsNumber)
			{
				romanLowerCaseRadioButton.Enabled = true;
				romanUpperCaseRadioButton.Enabled = true;

				switch (parser.NumeralSystem)
				{
					case NumeralSystem.ArabicNumbers: arabicRadioButton.Checked = true; break;
					case NumeralSystem.RomanLowerCase: romanLowerCaseRadioButton.Checked = true; break;
					case NumeralSystem.RomanUpperCase: romanUpperCaseRadioButton.Checked = true; break;
				}
			}
			else
			{
				arabicRadioButton.Checked = true;
				romanLowerCaseRadioButton.Enabled = false;
				romanUpperCaseRadioButton.Enabled = false;
			}

			_eventsSuspended = false;
		}

		/// <summary>
		/// A click count above one on any radio button sets DialogResult to OK, which closes the
		/// modal dialog and accepts the current choice.
		/// </summary>
		private void radioButton_MouseDown(object sender,MouseEventArgs e)
		{
			if(e.Clicks > 1)
				DialogResult = System.Windows.Forms.DialogResult.OK;
		}

		/// <summary>
		/// Same steps as the Arabic handler, but rewrites the range in lowercase Roman numerals.
		/// </summary>
		private void romanLowerCaseRadioButton_CheckedChanged(object sender,EventArgs e)
		{
			if(_eventsSuspended)
				return;

			try
			{
				_eventsSuspended = true;
				if (romanLowerCaseRadioButton.Checked)
				{
					var parser = new PageRangeParser();
					parser.Split(pageRangeEditor.Text);
					if (parser.IsNumber)
						pageRangeEditor.Text = PageRangeParser.Join(parser.StartPage, parser.EndPage, NumeralSystem.RomanLowerCase);
				}
				_eventsSuspended = false;
			}
			catch (Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(this, ex.Message, ProductName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
				//These Steps are done, so that no changes will occur
				//on the entry when something goes wrong
				DialogResult = System.Windows.Forms.DialogResult.Cancel;
			}
		}

		/// <summary>
		/// Same steps as the Arabic handler, but rewrites the range in uppercase Roman numerals.
		/// </summary>
		private void romanUpperCaseRadioButton_CheckedChanged(object sender,EventArgs e)
		{
			if(_eventsSuspended)
				return;
			
			try
			{
				_eventsSuspended = true;
				if (romanUpperCaseRadioButton.Checked)
				{
					var parser = new PageRangeParser();
					parser.Split(pageRangeEditor.Text);
					if (parser.IsNumber)
						pageRangeEditor.Text = PageRangeParser.Join(parser.StartPage, parser.EndPage, NumeralSystem.RomanUpperCase);
				}
				_eventsSuspended = false;
			}
			catch (Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(this, ex.Message, ProductName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
				//These Steps are done, so that no changes will occur
				//on the entry when something goes wrong
				DialogResult = System.Windows.Forms.DialogResult.Cancel;
			}
		}

		#endregion

		#region Windows Form Designer generated code

		/// <summary>
		/// Page and Arabic start checked; OnLoad relies on these defaults. The numbering-type
		/// buttons have only MouseDown handlers, so they change nothing until NumberingType is
		/// read.
		/// </summary>
		private void InitializeComponent()
		{
			this.arabicRadioButton = new ZenlaNia.Controls.RadioButton();
			this.romanUpperCaseRadioButton = new ZenlaNia.Controls.RadioButton();
			this.cancelledButton = new ZenlaNia.Controls.Button();
			this.okButton = new ZenlaNia.Controls.Button();
			this.romanLowerCaseRadioButton = new ZenlaNia.Controls.RadioButton();
			this.contentPanel = new System.Windows.Forms.Panel();
			this.pageRangeLabel = new ZenlaNia.Controls.Label();
			this.pageRangeEditor = new ZenlaNia.Controls.TextEditor();
			this.numberingTypeGroupBox = new ZenlaNia.Controls.GroupBox();
			this.columnRadioButton = new ZenlaNia.Controls.RadioButton();
			this.otherRadioButton = new ZenlaNia.Controls.RadioButton();
			this.paragraphRadioButton = new ZenlaNia.Controls.RadioButton();
			this.marginRadioButton = new ZenlaNia.Controls.RadioButton();
			this.pageRadioButton = new ZenlaNia.Controls.RadioButton();
			this.numeralSystemGroupBox = new ZenlaNia.Controls.GroupBox();
			this.contentPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numberingTypeGroupBox)).BeginInit();
			this.numberingTypeGroupBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numeralSystemGroupBox)).BeginInit();
			this.numeralSystemGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// arabicRadioButton
			// 
			this.arabicRadioButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.arabicRadioButton.Checked = true;
			this.arabicRadioButton.Location = new System.Drawing.Point(10, 20);
			this.arabicRadioButton.Name = "arabicRadioButton";
			this.arabicRadioButton.Size = new System.Drawing.Size(268, 24);
			this.arabicRadioButton.TabIndex = 0;
			this.arabicRadioButton.TabStop = true;
			this.arabicRadioButton.Text = "Arabische Zahlen";
			this.arabicRadioButton.CheckedChanged += new System.EventHandler(this.arabicRadioButton_CheckedChanged);
			this.arabicRadioButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this.radioButton_MouseDown);
			// 
			// romanUpperCaseRadioButton
			// 
			this.romanUpperCaseRadioButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.romanUpperCaseRadioButton.Location = new System.Drawing.Point(10, 40);
			this.romanUpperCaseRadioButton.Name = "romanUpperCaseRadioButton";
			this.romanUpperCaseRadioButton.Size = new System.Drawing.Size(268, 24);
			this.romanUpperCaseRadioButton.TabIndex = 1;
			this.romanUpperCaseRadioButton.Text = "Römische Großbuchstaben (/pageromanuc)";
			this.romanUpperCaseRadioButton.CheckedChanged += new System.EventHandler(this.romanUpperCaseRadioButton_CheckedChanged);
			this.romanUpperCaseRadioButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this.radioButton_MouseDown);
			// 
			// cancelledButton
			// 
			this.cancelledButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.cancelledButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelledButton.Location = new System.Drawing.Point(195, 292);
			this.cancelledButton.Name = "cancelledButton";
			this.cancelledButton.Size = new System.Drawing.Size(85, 23);
			this.cancelledButton.TabIndex = 5;
			this.cancelledButton.Text = "Abbrechen";
			// 
			// okButton
			// 
			this.okButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okButton.Location = new System.Drawing.Point(104, 292);
			this.okButton.Margin = new System.Windows.Forms.Padding(10, 0, 0, 0);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(85, 23);
			this.okButton.TabIndex = 4;
			this.okButton.Text = "OK";
			// 
			// romanLowerCaseRadioButton
			// 
			this.romanLowerCaseRadioButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.romanLowerCaseRadioButton.Location = new System.Drawing.Point(10, 60);
			this.romanLowerCaseRadioButton.Name = "romanLowerCaseRadioButton";
			this.romanLowerCaseRadioButton.Size = new System.Drawing.Size(268, 24);
			this.romanLowerCaseRadioButton.TabIndex = 2;
			this.romanLowerCaseRadioButton.Text = "Römische Kleinbuchstaben (/pageroman)";
			this.romanLowerCaseRadioButton.CheckedChanged += new System.EventHandler(this.romanLowerCaseRadioButton_CheckedChanged);
			this.romanLowerCaseRadioButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this.radioButton_MouseDown);
			// 
			// contentPanel
			// 
			this.contentPanel.Controls.Add(this.pageRangeLabel);
			this.contentPanel.Controls.Add(this.pageRangeEditor);
			this.contentPanel.Controls.Add(this.numberingTypeGroupBox);
			this.contentPanel.Controls.Add(this.numeralSystemGroupBox);
			this.contentPanel.Controls.Add(this.cancelledButton);
			this.contentPanel.Controls.Add(this.okButton);
			this.contentPanel.Cursor = System.Windows.Forms.Cursors.Default;
			this.contentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.contentPanel.Location = new System.Drawing.Point(20, 20);
			this.contentPanel.Margin = new System.Windows.Forms.Padding(0);
			this.contentPanel.Name = "contentPanel";
			this.contentPanel.Size = new System.Drawing.Size(280, 315);
			this.contentPanel.TabIndex = 0;
			// 
			// pageRangeLabel
			// 
			this.pageRangeLabel.Location = new System.Drawing.Point(0, 3);
			this.pageRangeLabel.Name = "pageRangeLabel";
			this.pageRangeLabel.Size = new System.Drawing.Size(86, 15);
			this.pageRangeLabel.TabIndex = 0;
			this.pageRangeLabel.Text = "Seiten von–bis:";
			// 
			// pageRangeEditor
			// 
			this.pageRangeEditor.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.pageRangeEditor.Location = new System.Drawing.Point(108, 0);
			this.pageRangeEditor.Name = "pageRangeEditor";
			this.pageRangeEditor.Size = new System.Drawing.Size(172, 21);
			this.pageRangeEditor.TabIndex = 1;
			this.pageRangeEditor.TextChanged += new System.EventHandler(this.pageRangeEditor_TextChanged);
			// 
			// numberingTypeGroupBox
			// 
			this.numberingTypeGroupBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.numberingTypeGroupBox.Controls.Add(this.columnRadioButton);
			this.numberingTypeGroupBox.Controls.Add(this.otherRadioButton);
			this.numberingTypeGroupBox.Controls.Add(this.paragraphRadioButton);
			this.numberingTypeGroupBox.Controls.Add(this.marginRadioButton);
			this.numberingTypeGroupBox.Controls.Add(this.pageRadioButton);
			this.numberingTypeGroupBox.Location = new System.Drawing.Point(0, 40);
			this.numberingTypeGroupBox.Margin = new System.Windows.Forms.Padding(0);
			this.numberingTypeGroupBox.Name = "numberingTypeGroupBox";
			this.numberingTypeGroupBox.Size = new System.Drawing.Size(280, 130);
			this.numberingTypeGroupBox.TabIndex = 2;
			this.numberingTypeGroupBox.Text = "Typ";
			// 
			// columnRadioButton
			// 
			this.columnRadioButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.columnRadioButton.Location = new System.Drawing.Point(10, 80);
			this.columnRadioButton.Name = "columnRadioButton";
			this.columnRadioButton.Size = new System.Drawing.Size(267, 24);
			this.columnRadioButton.TabIndex = 3;
			this.columnRadioButton.Text = "Spalten (/pagecol)";
			this.columnRadioButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this.radioButton_MouseDown);
			// 
			// otherRadioButton
			// 
			this.otherRadioButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.otherRadioButton.Location = new System.Drawing.Point(10, 100);
			this.otherRadioButton.Name = "otherRadioButton";
			this.otherRadioButton.Size = new System.Drawing.Size(267, 24);
			this.otherRadioButton.TabIndex = 4;
			this.otherRadioButton.Text = "Andere (/pageother)";
			this.otherRadioButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this.radioButton_MouseDown);
			// 
			// paragraphRadioButton
			// 
			this.paragraphRadioButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.paragraphRadioButton.Location = new System.Drawing.Point(10, 60);
			this.paragraphRadioButton.Name = "paragraphRadioButton";
			this.paragraphRadioButton.Size = new System.Drawing.Size(267, 24);
			this.paragraphRadioButton.TabIndex = 2;
			this.paragraphRadioButton.Text = "Paragraphen (/page§)";
			this.paragraphRadioButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this.radioButton_MouseDown);
			// 
			// marginRadioButton
			// 
			this.marginRadioButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.marginRadioButton.Location = new System.Drawing.Point(10, 40);
			this.marginRadioButton.Name = "marginRadioButton";
			this.marginRadioButton.Size = new System.Drawing.Size(267, 24);
			this.marginRadioButton.TabIndex = 1;
			this.marginRadioButton.Text = "Randnummern (/pagemargin)";
			this.marginRadioButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this.radioButton_MouseDown);
			// 
			// pageRadioButton
			// 
			this.pageRadioButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.pageRadioButton.Checked = true;
			this.pageRadioButton.Location = new System.Drawing.Point(10, 20);
			this.pageRadioButton.Name = "pageRadioButton";
			this.pageRadioButton.Size = new System.Drawing.Size(267, 24);
			this.pageRadioButton.TabIndex = 0;
			this.pageRadioButton.TabStop = true;
			this.pageRadioButton.Text = "Seiten";
			this.pageRadioButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this.radioButton_MouseDown);
			// 
			// numeralSystemGroupBox
			// 
			this.numeralSystemGroupBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.numeralSystemGroupBox.Controls.Add(this.romanUpperCaseRadioButton);
			this.numeralSystemGroupBox.Controls.Add(this.romanLowerCaseRadioButton);
			this.numeralSystemGroupBox.Controls.Add(this.arabicRadioButton);
			this.numeralSystemGroupBox.Location = new System.Drawing.Point(0, 185);
			this.numeralSystemGroupBox.Margin = new System.Windows.Forms.Padding(0);
			this.numeralSystemGroupBox.Name = "numeralSystemGroupBox";
			this.numeralSystemGroupBox.Size = new System.Drawing.Size(280, 90);
			this.numeralSystemGroupBox.TabIndex = 3;
			this.numeralSystemGroupBox.Text = "Zahlenformat";
			// 
			// PlaceholderEntryPageNumbersDialog
			// 
			this.AcceptButton = this.okButton;
			this.CancelButton = this.cancelledButton;
			this.ClientSize = new System.Drawing.Size(320, 345);
			this.Controls.Add(this.contentPanel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PlaceholderEntryPageNumbersDialog";
			this.Padding = new System.Windows.Forms.Padding(20, 20, 20, 10);
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Seitenzahlen";
			this.contentPanel.ResumeLayout(false);
			this.contentPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numberingTypeGroupBox)).EndInit();
			this.numberingTypeGroupBox.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numeralSystemGroupBox)).EndInit();
			this.numeralSystemGroupBox.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion
	}
}
