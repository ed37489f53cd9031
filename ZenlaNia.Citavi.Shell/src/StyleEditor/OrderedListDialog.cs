using System;
using System.Drawing;
using System.Windows.Forms;
using System.Globalization;
using ZenlaNia.Drawing;
using ZenlaNia.Resources;
using ZenlaNia.Controls;
using ZenlaNia.Citavi.Citations;

namespace ZenlaNia.Citavi.Shell.StyleEditor
{
	public class OrderedListDialog : FormBase
	{
		private CitationStyle _citationStyle;

		private Panel redrawPanel;

		private ZenlaNia.Controls.Button okButton;

		private ZenlaNia.Controls.Button cancelledButton;

		private ZenlaNia.Controls.Label leadingTextLabel;

		private TextEditor leadingTextEditor;

		private TextEditor trailingTextEditor;

		private ZenlaNia.Controls.Label trailingTextLabel;

		private TextEditor segregatingTextEditor;

		private ZenlaNia.Controls.Label segregatingTextLabel;

		private ZenlaNia.Controls.Label segregatingTextDisplayLabel;

		private ZenlaNia.Controls.Label leadingTextDisplayLabel;

		private ZenlaNia.Controls.Label trailingTextDisplayLabel;

		private TextEditor fontStyleEditor;

		private ZenlaNia.Controls.Label trailingTextFontStyleLabel;

		private ZenlaNia.Controls.Label leadingTextFontStyleLabel;

		private ZenlaNia.Controls.Label fontStyleLabel;

		private TextEditor trailingTextFontStyleEditor;

		private TextEditor leadingTextFontStyleEditor;

		private ZenlaNia.Controls.Label fillMinimumLengthWithLabel;

		private ZenlaNia.Controls.Label minimumLengthLabel;

		private TextEditor fillMinimumLengthWithEditor;

		private TextEditor minimumLengthEditor;

		internal OrderedListDialog( Form dialogOwner, CitationStyle citationStyle ) :
			base( dialogOwner )
		{
			InitializeComponent();

			if( !Environment.DesignTime )
			{
				Icon = Properties.Resources.CitaviProgramIcon;
				this._citationStyle = citationStyle;
				Initialize();
			}
		}

		public CitationStyle CitationStyle
		{
			get
			{
				return this._citationStyle;
			}
		}

		private System.Globalization.CultureInfo UICulture
		{
			get
			{
				if( !ZenlaNia.Environment.DesignTime )
				{
				    if( Program.Engine == null ) return System.Globalization.CultureInfo.GetCultureInfo("en");
				    else if( System.String.Equals(Program.Engine.Settings.General.UICulture.TwoLetterISOLanguageName, "de", System.StringComparison.OrdinalIgnoreCase) )
					{
						return System.Globalization.CultureInfo.GetCultureInfo("de");
					}
					else return System.Globalization.CultureInfo.GetCultureInfo("en");
				}
				else return System.Globalization.CultureInfo.GetCultureInfo("en");
			}
		}

		private bool Accept()
		{
			this._citationStyle.BibliographyRuleSet.MainIndexLeadingText = this.leadingTextEditor.Text;
			this._citationStyle.BibliographyRuleSet.MainIndexTrailingText = this.trailingTextEditor.Text;
			this._citationStyle.BibliographyRuleSet.MainIndexSegregatingText = this.segregatingTextEditor.Text;

			int minimumLength;
			if(int.TryParse(this.minimumLengthEditor.Text, out minimumLength))
			{
				if(minimumLength < 1 || minimumLength > 10)
				{
					minimumLength = 1;
				}
				this._citationStyle.BibliographyRuleSet.MainIndexMinimumLength = minimumLength;
			}
			else
			{
				this._citationStyle.BibliographyRuleSet.MainIndexMinimumLength = 1;
			}

			if(string.IsNullOrEmpty(this.fillMinimumLengthWithEditor.Text))
			{
				this._citationStyle.BibliographyRuleSet.MainIndexFillMinimumLengthWith = "0";
			}
			else
			{
				this._citationStyle.BibliographyRuleSet.MainIndexFillMinimumLengthWith = this.fillMinimumLengthWithEditor.Text;
			}

			this._citationStyle.BibliographyRuleSet.MainIndexFontStyle = (ZenlaNia.Drawing.FontStyle)fontStyleEditor.SelectedItem;
			this._citationStyle.BibliographyRuleSet.MainIndexLeadingTextFontStyle = (ZenlaNia.Drawing.FontStyle)leadingTextFontStyleEditor.SelectedItem;
			this._citationStyle.BibliographyRuleSet.MainIndexTrailingTextFontStyle = (ZenlaNia.Drawing.FontStyle)trailingTextFontStyleEditor.SelectedItem;

			return true;
		}

		private void Initialize()
		{
			CultureInfo cultureInfo = this.UICulture;

			//Text Before
			this.leadingTextEditor.Text = this._citationStyle.BibliographyRuleSet.MainIndexLeadingText;
			leadingTextDisplayLabel.Text = StringUtility.MakeReadable(this.leadingTextEditor.Text, cultureInfo, false);

			//Text After
			this.trailingTextEditor.Text = this._citationStyle.BibliographyRuleSet.MainIndexTrailingText;
			trailingTextDisplayLabel.Text = StringUtility.MakeReadable(this.trailingTextEditor.Text, cultureInfo, false);

			//Segregating Text
			this.segregatingTextEditor.Text = this._citationStyle.BibliographyRuleSet.MainIndexSegregatingText;
			segregatingTextDisplayLabel.Text = StringUtility.MakeReadable(this.segregatingTextEditor.Text, cultureInfo, false);

			//Minimum Length
			this.minimumLengthEditor.Text = this._citationStyle.BibliographyRuleSet.MainIndexMinimumLength.ToString();

			//Fill minimum length with
			this.fillMinimumLengthWithEditor.Text = this._citationStyle.BibliographyRuleSet.MainIndexFillMinimumLengthWith;

			//Font Style
			this.fontStyleEditor.SelectedItem = this._citationStyle.BibliographyRuleSet.MainIndexFontStyle;
			fontStyleEditor.Text = ResourceHelper.GetEnumName(_citationStyle.BibliographyRuleSet.MainIndexFontStyle, cultureInfo);

			//Leading Text Font Style
			this.leadingTextFontStyleEditor.SelectedItem = this._citationStyle.BibliographyRuleSet.MainIndexLeadingTextFontStyle;
			leadingTextFontStyleEditor.Text = ResourceHelper.GetEnumName(this._citationStyle.BibliographyRuleSet.MainIndexLeadingTextFontStyle, cultureInfo);

			//Trailing Text Font Style
			this.trailingTextFontStyleEditor.SelectedItem = this._citationStyle.BibliographyRuleSet.MainIndexTrailingTextFontStyle;
			trailingTextFontStyleEditor.Text = ResourceHelper.GetEnumName(_citationStyle.BibliographyRuleSet.MainIndexTrailingTextFontStyle, cultureInfo);
		}

		public override void Localize()
		{
			CultureInfo cultureInfo = this.UICulture;

			ZenlaNia.Controls.LocalizationSupport.LocalizeControls( this, cultureInfo, 
				leadingTextLabel, trailingTextLabel, segregatingTextLabel,
				minimumLengthLabel, fillMinimumLengthWithLabel, fontStyleLabel, leadingTextFontStyleLabel, trailingTextFontStyleLabel, 
				cancelledButton, okButton );

			base.Localize( cultureInfo );
		}

		private void okButton_Click(object sender, EventArgs e)
		{
			if (Accept())
			{
				this.DialogResult = System.Windows.Forms.DialogResult.OK;
			}
		}

		private void MakeReadable( object sender, EventArgs e )
		{
			CultureInfo cultureInfo = this.UICulture;

			if(sender == leadingTextEditor)
			{
				this.leadingTextDisplayLabel.Text = StringUtility.MakeReadable(this.leadingTextEditor.Text, cultureInfo, false);
			}
			else if(sender == trailingTextEditor)
			{
				this.trailingTextDisplayLabel.Text = StringUtility.MakeReadable(this.trailingTextEditor.Text, cultureInfo, false);
			}
			else if(sender == segregatingTextEditor)
			{
				this.segregatingTextDisplayLabel.Text = StringUtility.MakeReadable(this.segregatingTextEditor.Text, cultureInfo, false);
			}
		}

		private void fillMinimumLengthWithEditor_Validated(object sender, EventArgs e)
		{
			if(string.IsNullOrEmpty(this.fillMinimumLengthWithEditor.Text))
			{
				this.fillMinimumLengthWithEditor.Text = "0";
			}
		}

		private void fontStyleEditor_InitializeCustomDropDownForm(object sender, DropDownCustomFormInitializingEventArgs e)
		{
			TextEditor textEditor = (TextEditor)sender;
			e.DropDownCustomForm = new FontStyleDropDownForm((ZenlaNia.Drawing.FontStyle)textEditor.SelectedItem);
			e.DropDownCustomForm.ColorScheme = ColorScheme;
		}

		private void fontStyleEditor_CloseCustomDropDownForm(object sender, DropDownCustomFormClosingEventArgs e)
		{
			if(e.DropDownCustomForm.DialogResult == System.Windows.Forms.DialogResult.OK)
			{
				TextEditor textEditor = (TextEditor)sender;
				ZenlaNia.Drawing.FontStyle fontStyle = ((FontStyleDropDownForm)e.DropDownCustomForm).FontStyle;

				if(textEditor == fontStyleEditor)
				{
					//Strip italic and underline since they are not allowed for the index font style
					switch(fontStyle)
					{
						case ZenlaNia.Drawing.FontStyle.Italic:
						case ZenlaNia.Drawing.FontStyle.Underline:
							fontStyle = ZenlaNia.Drawing.FontStyle.Regular;
							break;
					}
				}
				else if(textEditor == leadingTextFontStyleEditor)
				{
					//Strip undeline since it conflicts with the indes font style
					switch(fontStyle)
					{
						case ZenlaNia.Drawing.FontStyle.Underline:
							fontStyle = ZenlaNia.Drawing.FontStyle.Italic;
							break;
					}
				}
				else if(textEditor == trailingTextFontStyleEditor)
				{
					//Strip itallic since it conflicts with the indes font style
					switch(fontStyle)
					{
						case ZenlaNia.Drawing.FontStyle.Italic:
							fontStyle = ZenlaNia.Drawing.FontStyle.Underline;
							break;
					}
				}

				//Set the selected item
				textEditor.SelectedItem = fontStyle;
				textEditor.Text = ResourceHelper.GetEnumName(fontStyle);
			}
		}

		private void minimumLengthEditor_Validated(object sender, EventArgs e)
		{
			int minimumLength;
			if(int.TryParse(this.minimumLengthEditor.Text, out minimumLength))
			{
				if(minimumLength < 1 || minimumLength > 10)
				{
					this.minimumLengthEditor.Text = "1";
				}
			}
			else
			{
				this.minimumLengthEditor.Text = "1";
			}

		}

		[System.CodeDom.Compiler.GeneratedCode("Windows Forms Designer", "2010")]
		private void InitializeComponent()
		{			
			this.redrawPanel = new System.Windows.Forms.Panel();
			this.segregatingTextLabel = new ZenlaNia.Controls.Label();
			this.trailingTextLabel = new ZenlaNia.Controls.Label();
			this.segregatingTextEditor = new ZenlaNia.Controls.TextEditor();
			this.segregatingTextDisplayLabel = new ZenlaNia.Controls.Label();
			this.trailingTextFontStyleLabel = new ZenlaNia.Controls.Label();
			this.leadingTextFontStyleLabel = new ZenlaNia.Controls.Label();
			this.fontStyleLabel = new ZenlaNia.Controls.Label();
			this.fillMinimumLengthWithLabel = new ZenlaNia.Controls.Label();
			this.minimumLengthLabel = new ZenlaNia.Controls.Label();
			this.leadingTextLabel = new ZenlaNia.Controls.Label();
			this.trailingTextDisplayLabel = new ZenlaNia.Controls.Label();
			this.trailingTextFontStyleEditor = new ZenlaNia.Controls.TextEditor();
			this.leadingTextFontStyleEditor = new ZenlaNia.Controls.TextEditor();
			this.fillMinimumLengthWithEditor = new ZenlaNia.Controls.TextEditor();
			this.fontStyleEditor = new ZenlaNia.Controls.TextEditor();
			this.minimumLengthEditor = new ZenlaNia.Controls.TextEditor();
			this.trailingTextEditor = new ZenlaNia.Controls.TextEditor();
			this.leadingTextEditor = new ZenlaNia.Controls.TextEditor();
			this.leadingTextDisplayLabel = new ZenlaNia.Controls.Label();
			this.okButton = new ZenlaNia.Controls.Button();
			this.cancelledButton = new ZenlaNia.Controls.Button();
			this.redrawPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// redrawPanel
			// 
			this.redrawPanel.Controls.Add(this.segregatingTextLabel);
			this.redrawPanel.Controls.Add(this.trailingTextLabel);
			this.redrawPanel.Controls.Add(this.segregatingTextEditor);
			this.redrawPanel.Controls.Add(this.segregatingTextDisplayLabel);
			this.redrawPanel.Controls.Add(this.trailingTextFontStyleLabel);
			this.redrawPanel.Controls.Add(this.leadingTextFontStyleLabel);
			this.redrawPanel.Controls.Add(this.fontStyleLabel);
			this.redrawPanel.Controls.Add(this.fillMinimumLengthWithLabel);
			this.redrawPanel.Controls.Add(this.minimumLengthLabel);
			this.redrawPanel.Controls.Add(this.leadingTextLabel);
			this.redrawPanel.Controls.Add(this.trailingTextDisplayLabel);
			this.redrawPanel.Controls.Add(this.trailingTextFontStyleEditor);
			this.redrawPanel.Controls.Add(this.leadingTextFontStyleEditor);
			this.redrawPanel.Controls.Add(this.fillMinimumLengthWithEditor);
			this.redrawPanel.Controls.Add(this.fontStyleEditor);
			this.redrawPanel.Controls.Add(this.minimumLengthEditor);
			this.redrawPanel.Controls.Add(this.trailingTextEditor);
			this.redrawPanel.Controls.Add(this.leadingTextEditor);
			this.redrawPanel.Controls.Add(this.leadingTextDisplayLabel);
			this.redrawPanel.Controls.Add(this.okButton);
			this.redrawPanel.Controls.Add(this.cancelledButton);
			this.redrawPanel.Cursor = System.Windows.Forms.Cursors.Default;
			this.redrawPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.redrawPanel.Location = new System.Drawing.Point(0, 0);
			this.redrawPanel.Name = "redrawPanel";
			this.redrawPanel.Size = new System.Drawing.Size(465, 234);
			this.redrawPanel.TabIndex = 0;
			// 
			// segregatingTextLabel
			// 
			this.segregatingTextLabel.Location = new System.Drawing.Point(10, 53);
			this.segregatingTextLabel.Margin = new System.Windows.Forms.Padding(10, 10, 0, 0);
			this.segregatingTextLabel.Name = "segregatingTextLabel";
			this.segregatingTextLabel.Size = new System.Drawing.Size(132, 15);
			this.segregatingTextLabel.TabIndex = 6;
			this.segregatingTextLabel.Text = "Trennzeichen zum Text:";
			// 
			// trailingTextLabel
			// 
			this.trailingTextLabel.Location = new System.Drawing.Point(10, 33);
			this.trailingTextLabel.Margin = new System.Windows.Forms.Padding(10, 10, 0, 0);
			this.trailingTextLabel.Name = "trailingTextLabel";
			this.trailingTextLabel.Size = new System.Drawing.Size(112, 15);
			this.trailingTextLabel.TabIndex = 3;
			this.trailingTextLabel.Text = "Text nach der Ziffer:";
			// 
			// segregatingTextEditor
			// 
			this.segregatingTextEditor.AcceptsTab = true;
			this.segregatingTextEditor.AllowCut = false;
			this.segregatingTextEditor.AllowPaste = false;
			this.segregatingTextEditor.Location = new System.Drawing.Point(230, 50);
			this.segregatingTextEditor.Margin = new System.Windows.Forms.Padding(0, 10, 10, 0);
			this.segregatingTextEditor.MaxLength = 100;
			this.segregatingTextEditor.Multiline = true;
			this.segregatingTextEditor.Name = "segregatingTextEditor";
			this.segregatingTextEditor.Size = new System.Drawing.Size(61, 21);
			this.segregatingTextEditor.TabIndex = 7;
			this.segregatingTextEditor.TextChanged += new System.EventHandler(MakeReadable);
			// 
			// segregatingTextDisplayLabel
			// 
			this.segregatingTextDisplayLabel.Location = new System.Drawing.Point(301, 50);
			this.segregatingTextDisplayLabel.Margin = new System.Windows.Forms.Padding(0);
			this.segregatingTextDisplayLabel.Name = "segregatingTextDisplayLabel";
			this.segregatingTextDisplayLabel.Size = new System.Drawing.Size(129, 15);
			this.segregatingTextDisplayLabel.TabIndex = 8;
			this.segregatingTextDisplayLabel.Text = "Trennzeichen zum Text";
			// 
			// trailingTextFontStyleLabel
			// 
			this.trailingTextFontStyleLabel.Location = new System.Drawing.Point(10, 173);
			this.trailingTextFontStyleLabel.Margin = new System.Windows.Forms.Padding(10, 10, 0, 0);
			this.trailingTextFontStyleLabel.Name = "trailingTextFontStyleLabel";
			this.trailingTextFontStyleLabel.Size = new System.Drawing.Size(190, 15);
			this.trailingTextFontStyleLabel.TabIndex = 17;
			this.trailingTextFontStyleLabel.Text = "Schriftstil des Texts nach der Ziffer:";
			// 
			// leadingTextFontStyleLabel
			// 
			this.leadingTextFontStyleLabel.Location = new System.Drawing.Point(10, 153);
			this.leadingTextFontStyleLabel.Margin = new System.Windows.Forms.Padding(10, 10, 0, 0);
			this.leadingTextFontStyleLabel.Name = "leadingTextFontStyleLabel";
			this.leadingTextFontStyleLabel.Size = new System.Drawing.Size(181, 15);
			this.leadingTextFontStyleLabel.TabIndex = 15;
			this.leadingTextFontStyleLabel.Text = "Schriftstil des Texts vor der Ziffer:";
			// 
			// fontStyleLabel
			// 
			this.fontStyleLabel.Location = new System.Drawing.Point(10, 133);
			this.fontStyleLabel.Margin = new System.Windows.Forms.Padding(10, 10, 0, 0);
			this.fontStyleLabel.Name = "fontStyleLabel";
			this.fontStyleLabel.Size = new System.Drawing.Size(164, 15);
			this.fontStyleLabel.TabIndex = 13;
			this.fontStyleLabel.Text = "Schriftstil der Nummerierung:";
			// 
			// fillMinimumLengthWithLabel
			// 
			this.fillMinimumLengthWithLabel.Location = new System.Drawing.Point(10, 103);
			this.fillMinimumLengthWithLabel.Margin = new System.Windows.Forms.Padding(10, 10, 0, 0);
			this.fillMinimumLengthWithLabel.Name = "fillMinimumLengthWithLabel";
			this.fillMinimumLengthWithLabel.Size = new System.Drawing.Size(80, 15);
			this.fillMinimumLengthWithLabel.TabIndex = 11;
			this.fillMinimumLengthWithLabel.Text = "Auffüllen mit:";
			// 
			// minimumLengthLabel
			// 
			this.minimumLengthLabel.Location = new System.Drawing.Point(10, 83);
			this.minimumLengthLabel.Margin = new System.Windows.Forms.Padding(10, 10, 0, 0);
			this.minimumLengthLabel.Name = "minimumLengthLabel";
			this.minimumLengthLabel.Size = new System.Drawing.Size(125, 15);
			this.minimumLengthLabel.TabIndex = 9;
			this.minimumLengthLabel.Text = "Mindestanzahl Stellen:";
			// 
			// leadingTextLabel
			// 
			this.leadingTextLabel.Location = new System.Drawing.Point(10, 13);
			this.leadingTextLabel.Margin = new System.Windows.Forms.Padding(10, 10, 0, 0);
			this.leadingTextLabel.Name = "leadingTextLabel";
			this.leadingTextLabel.Size = new System.Drawing.Size(103, 15);
			this.leadingTextLabel.TabIndex = 0;
			this.leadingTextLabel.Text = "Text vor der Ziffer:";
			// 
			// trailingTextDisplayLabel
			// 
			this.trailingTextDisplayLabel.Location = new System.Drawing.Point(301, 30);
			this.trailingTextDisplayLabel.Margin = new System.Windows.Forms.Padding(0);
			this.trailingTextDisplayLabel.Name = "trailingTextDisplayLabel";
			this.trailingTextDisplayLabel.Size = new System.Drawing.Size(109, 15);
			this.trailingTextDisplayLabel.TabIndex = 5;
			this.trailingTextDisplayLabel.Text = "Text nach der Ziffer";
			// 
			// trailingTextFontStyleEditor
			// 
			this.trailingTextFontStyleEditor.AllowContextMenu = false;
			this.trailingTextFontStyleEditor.AllowCut = false;
			this.trailingTextFontStyleEditor.AllowPaste = false;
			this.trailingTextFontStyleEditor.AllowUndo = false;
			this.trailingTextFontStyleEditor.AllowZoom = false;
			this.trailingTextFontStyleEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.trailingTextFontStyleEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.UseCustomPopupForm;
			this.trailingTextFontStyleEditor.ForeColor = System.Drawing.Color.Gray;
			this.trailingTextFontStyleEditor.Location = new System.Drawing.Point(230, 170);
			this.trailingTextFontStyleEditor.Margin = new System.Windows.Forms.Padding(10, 0, 0, 0);
			this.trailingTextFontStyleEditor.Name = "trailingTextFontStyleEditor";
			this.trailingTextFontStyleEditor.ReadOnly = true;
			this.trailingTextFontStyleEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.ReadOnly;
			this.trailingTextFontStyleEditor.Size = new System.Drawing.Size(227, 21);
			this.trailingTextFontStyleEditor.TabIndex = 18;
			this.trailingTextFontStyleEditor.CloseDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormClosingEventHandler(this.fontStyleEditor_CloseCustomDropDownForm);
			this.trailingTextFontStyleEditor.InitializeDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormInitializingEventHandler(this.fontStyleEditor_InitializeCustomDropDownForm);
			// 
			// leadingTextFontStyleEditor
			// 
			this.leadingTextFontStyleEditor.AllowContextMenu = false;
			this.leadingTextFontStyleEditor.AllowCut = false;
			this.leadingTextFontStyleEditor.AllowPaste = false;
			this.leadingTextFontStyleEditor.AllowUndo = false;
			this.leadingTextFontStyleEditor.AllowZoom = false;
			this.leadingTextFontStyleEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.leadingTextFontStyleEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.UseCustomPopupForm;
			this.leadingTextFontStyleEditor.ForeColor = System.Drawing.Color.Gray;
			this.leadingTextFontStyleEditor.Location = new System.Drawing.Point(230, 150);
			this.leadingTextFontStyleEditor.Margin = new System.Windows.Forms.Padding(10, 0, 0, 0);
			this.leadingTextFontStyleEditor.Name = "leadingTextFontStyleEditor";
			this.leadingTextFontStyleEditor.ReadOnly = true;
			this.leadingTextFontStyleEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.ReadOnly;
			this.leadingTextFontStyleEditor.Size = new System.Drawing.Size(227, 21);
			this.leadingTextFontStyleEditor.TabIndex = 14;
			this.leadingTextFontStyleEditor.CloseDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormClosingEventHandler(this.fontStyleEditor_CloseCustomDropDownForm);
			this.leadingTextFontStyleEditor.InitializeDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormInitializingEventHandler(this.fontStyleEditor_InitializeCustomDropDownForm);
			// 
			// fillMinimumLengthWithEditor
			// 
			this.fillMinimumLengthWithEditor.Location = new System.Drawing.Point(230, 100);
			this.fillMinimumLengthWithEditor.Margin = new System.Windows.Forms.Padding(0, 10, 10, 0);
			this.fillMinimumLengthWithEditor.Name = "fillMinimumLengthWithEditor";
			this.fillMinimumLengthWithEditor.Size = new System.Drawing.Size(61, 21);
			this.fillMinimumLengthWithEditor.TabIndex = 12;
			this.fillMinimumLengthWithEditor.Validated += new System.EventHandler(this.fillMinimumLengthWithEditor_Validated);
			// 
			// fontStyleEditor
			// 
			this.fontStyleEditor.AllowContextMenu = false;
			this.fontStyleEditor.AllowCut = false;
			this.fontStyleEditor.AllowPaste = false;
			this.fontStyleEditor.AllowUndo = false;
			this.fontStyleEditor.AllowZoom = false;
			this.fontStyleEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.fontStyleEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.UseCustomPopupForm;
			this.fontStyleEditor.ForeColor = System.Drawing.Color.Gray;
			this.fontStyleEditor.Location = new System.Drawing.Point(230, 130);
			this.fontStyleEditor.Margin = new System.Windows.Forms.Padding(10, 0, 0, 0);
			this.fontStyleEditor.Name = "fontStyleEditor";
			this.fontStyleEditor.ReadOnly = true;
			this.fontStyleEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.ReadOnly;
			this.fontStyleEditor.Size = new System.Drawing.Size(227, 21);
			this.fontStyleEditor.TabIndex = 16;
			this.fontStyleEditor.CloseDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormClosingEventHandler(this.fontStyleEditor_CloseCustomDropDownForm);
			this.fontStyleEditor.InitializeDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormInitializingEventHandler(this.fontStyleEditor_InitializeCustomDropDownForm);
			// 
			// minimumLengthEditor
			// 
			this.minimumLengthEditor.Location = new System.Drawing.Point(230, 80);
			this.minimumLengthEditor.Margin = new System.Windows.Forms.Padding(0, 10, 10, 0);
			this.minimumLengthEditor.Name = "minimumLengthEditor";
			this.minimumLengthEditor.Size = new System.Drawing.Size(61, 21);
			this.minimumLengthEditor.TabIndex = 10;
			this.minimumLengthEditor.Validated += new System.EventHandler(this.minimumLengthEditor_Validated);
			// 
			// trailingTextEditor
			// 
			this.trailingTextEditor.Location = new System.Drawing.Point(230, 30);
			this.trailingTextEditor.Margin = new System.Windows.Forms.Padding(0, 10, 10, 0);
			this.trailingTextEditor.Name = "trailingTextEditor";
			this.trailingTextEditor.Size = new System.Drawing.Size(61, 21);
			this.trailingTextEditor.TabIndex = 4;
			this.trailingTextEditor.TextChanged += new System.EventHandler(this.MakeReadable);
			// 
			// leadingTextEditor
			// 
			this.leadingTextEditor.Location = new System.Drawing.Point(230, 10);
			this.leadingTextEditor.Margin = new System.Windows.Forms.Padding(0, 10, 10, 0);
			this.leadingTextEditor.Name = "leadingTextEditor";
			this.leadingTextEditor.Size = new System.Drawing.Size(61, 21);
			this.leadingTextEditor.TabIndex = 1;
			this.leadingTextEditor.TextChanged += new System.EventHandler(this.MakeReadable);
			// 
			// leadingTextDisplayLabel
			// 
			this.leadingTextDisplayLabel.Location = new System.Drawing.Point(301, 10);
			this.leadingTextDisplayLabel.Margin = new System.Windows.Forms.Padding(0);
			this.leadingTextDisplayLabel.Name = "leadingTextDisplayLabel";
			this.leadingTextDisplayLabel.Size = new System.Drawing.Size(100, 15);
			this.leadingTextDisplayLabel.TabIndex = 2;
			this.leadingTextDisplayLabel.Text = "Text vor der Ziffer";
			// 
			// okButton
			// 
			this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.okButton.Location = new System.Drawing.Point(275, 201);
			this.okButton.Margin = new System.Windows.Forms.Padding(10);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(85, 23);
			this.okButton.TabIndex = 19;
			this.okButton.Text = "OK";
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// cancelledButton
			// 
			this.cancelledButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.cancelledButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelledButton.Location = new System.Drawing.Point(370, 201);
			this.cancelledButton.Margin = new System.Windows.Forms.Padding(0, 10, 10, 10);
			this.cancelledButton.Name = "cancelledButton";
			this.cancelledButton.Size = new System.Drawing.Size(85, 23);
			this.cancelledButton.TabIndex = 20;
			this.cancelledButton.Text = "Cancel";
			this.CancelButton = this.cancelledButton;
			// 
			// OrderedListDialog
			// 
			this.ClientSize = new System.Drawing.Size(465, 234);
			this.Controls.Add(this.redrawPanel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "OrderedListDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Nummerierung";
			this.redrawPanel.ResumeLayout(false);
			this.redrawPanel.PerformLayout();
			this.ResumeLayout(false);

		}

	}
}
