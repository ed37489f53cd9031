using System;
using System.ComponentModel;
using System.Windows.Forms;
using ZenlaNia.Citavi.Shell.Controls.Help;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;

namespace ZenlaNia.Citavi.Shell
{
	public class ParametrizedPlaceholderDialog : ProjectShellForm
	{
		#region Constructors

		public ParametrizedPlaceholderDialog(ProjectShellForm dialogOwner, Reference reference) : base(dialogOwner)
		{

			InitializeComponent();
			_reference = reference;
		}

		public ParametrizedPlaceholderDialog(ProjectShellForm dialogOwner, KnowledgeItem knowledgeItem) : base(dialogOwner)
		{
			InitializeComponent();
			_knowledgeItem = knowledgeItem;
			if (knowledgeItem != null)
			{
				_reference = knowledgeItem.Reference;
			}
		}
		#endregion


		#region Properties

		public bool BibOnly
		{
			get { return bibOnlyCheckBox.Checked; }
			set { bibOnlyCheckBox.Checked = value; }
		}

		public bool Copy { get { return _copy; } }

		public bool Insert { get { return _insert; } }

		public bool InsertAsFootnote { get { return _insertAsFootnote; } }

		public bool NoBib
		{
			get { return noBibCheckBox.Checked; }
			set { noBibCheckBox.Checked = value; }
		}

		public bool NoPar
		{
			get { return noParCheckBox.Checked; }
			set { noParCheckBox.Checked = value; }
		}

		public NumeralSystem NumeralSystem
		{
			get
			{
				var value = NumeralSystem.Arabic;
				if (romanLowerCaseRadioButton.Checked)
				{
					value = NumeralSystem.RomanLowerCase;
				}
				else if (romanUpperCaseRadioButton.Checked)
				{
					 value = NumeralSystem.RomanUpperCase;
				}
				return value;
			}
			set
			{
				switch (value)
				{
					case NumeralSystem.RomanLowerCase:
					romanLowerCaseRadioButton.Checked = true;
					break;
					case NumeralSystem.RomanUpperCase:
					romanUpperCaseRadioButton.Checked = true;
					break;
				}
			}
		}

		public NumberingType NumberingType
		{
			get
			{
				var value = NumberingType.Page;
				if (columnRadioButton.Checked)
				{
					value = NumberingType.Column;
				}
				if (paragraphRadioButton.Checked)
				{
					value = NumberingType.Paragraph;
				}
				else if (marginRadioButton.Checked)
				{
					value = NumberingType.Margin;
				}
				else if (otherRadioButton.Checked)
				{
					value = NumberingType.Other;
				}
				return value;
			}
			set
			{
				switch (value)
				{
					case NumberingType.Column:
					columnRadioButton.Checked = true;
					break;
					case NumberingType.Other:
					otherRadioButton.Checked = true;
					break;
					case NumberingType.Paragraph:
					paragraphRadioButton.Checked = true;
					break;
					case NumberingType.Margin:
					marginRadioButton.Checked = true;
					break;
				}
			}
		}

		public string PageRange
		{
			get { return pageRangeEditor.Text; }
			set { pageRangeEditor.Text = value; }
		}

		public string Placeholder
		{
			get
			{
				if (_reference == null)
				{
					return string.Empty;
				}
				var parameters = new PlaceholderParameters();
				parameters.PageRange = (ZenlaNia.PageRange)this.PageRange;
				parameters.RuleSetOverride = this.RuleSetOverride;
				parameters.PersonOnly = this.PersonOnly;
				parameters.YearOnly = this.YearOnly;
				parameters.NoPar = this.NoPar;
				parameters.NoBib = this.NoBib;
				parameters.BibOnly = this.BibOnly;
				parameters.NumberingType = this.NumberingType;
				parameters.NumeralSystem = this.NumeralSystem;
				return _reference.GetPlaceholder(parameters);
			}
		}

		public bool PersonOnly
		{
			get { return personOnlyCheckBox.Checked; }
			set { personOnlyCheckBox.Checked = value; }
		}

		public RuleSetOverride RuleSetOverride
		{
			get
			{
				var value = RuleSetOverride.None;
				if (bibCitCheckBox.Checked)
				{
					value = RuleSetOverride.Bibcit;
				}
				else if (footCitCheckBox.Checked)
				{
					value = RuleSetOverride.Footcit;
				}
				else if (textCitCheckBox.Checked)
				{
					value = RuleSetOverride.Textcit;
				}
				return value;
			}
			set
			{
				switch (value)
				{
					case RuleSetOverride.Bibcit:
					bibCitCheckBox.Checked = true;
					break;
					case RuleSetOverride.Footcit:
					footCitCheckBox.Checked = true;
					break;
					case RuleSetOverride.Textcit:
					textCitCheckBox.Checked = true;
					break;
				}
			}
		}
		internal enum PlaceholderCommand
		{
			None, Copy, Insert, InsertAsFootnote
		}
		internal class ParametrizedPlaceholderSettings
		{
			#region Constructors

			public ParametrizedPlaceholderSettings()
			{
				RuleSetOverride = RuleSetOverride.None;
				NumberingType = NumberingType.Page;
				NumeralSystem = NumeralSystem.Arabic;
			}
			#endregion


			#region Properties

			public bool BibOnly { get; set; }

			public bool NoBib { get; set; }

			public bool NoPar { get; set; }

			public NumeralSystem NumeralSystem { get; set; }

			public NumberingType NumberingType { get; set; }

			public bool PersonOnly { get; set; }

			public PlaceholderCommand PlaceholderCommand { get; set; }

			public RuleSetOverride RuleSetOverride { get; set; }

			public bool YearOnly { get; set; }
			#endregion

		}
		internal ParametrizedPlaceholderSettings Settings
		{
			get
			{
				return new ParametrizedPlaceholderSettings
				{
					BibOnly = this.BibOnly,
					NoBib = this.NoBib,
					NoPar = this.NoPar,
					NumeralSystem = this.NumeralSystem,
					NumberingType = this.NumberingType,
					PersonOnly = this.PersonOnly,
					RuleSetOverride = this.RuleSetOverride,
					YearOnly = this.YearOnly,
				};
			}
			set
			{
				this.BibOnly = value.BibOnly;
				this.NoBib = value.NoBib;
				this.NoPar = value.NoPar;
				this.NumeralSystem = value.NumeralSystem;
				this.NumberingType = value.NumberingType;
				this.PersonOnly = value.PersonOnly;
				this.RuleSetOverride = value.RuleSetOverride;
				this.YearOnly = value.YearOnly;
				switch (value.PlaceholderCommand)
				{
					case PlaceholderCommand.Copy:
						this.AcceptButton = this.copyButton;
						break;
					case PlaceholderCommand.Insert:
						this.AcceptButton = this.insertButton;
						break;
					case PlaceholderCommand.InsertAsFootnote:
						this.AcceptButton = this.insertAsFootnoteButton;
						break;
				}
				_initialSettings = value;
			}
		}

		public bool YearOnly
		{
			get { return yearOnlyCheckBox.Checked; }
			set { yearOnlyCheckBox.Checked = value; }
		}

		#endregion
		#region IControlLocalizeSupport Members

		public override void Localize()
		{
			LocalizationSupport.LocalizeControls(this,
			yearOnlyCheckBox,
			personOnlyCheckBox,
			noParCheckBox,
			noBibCheckBox,
			bibOnlyCheckBox,
			bibCitCheckBox,
			footCitCheckBox,
			textCitCheckBox,
			pageRangeLabel,
			numberingTypeGroupBox,
			pageRadioButton,
			marginRadioButton,
			paragraphRadioButton,
			columnRadioButton,
			otherRadioButton,
			numeralSystemGroupBox,
			arabicRadioButton,
			romanUpperCaseRadioButton,
			romanLowerCaseRadioButton,
			copyButton,
			cancelledButton
			);
			insertAsFootnoteButton.Text = AddressableTextEditorUtility.GetCaptionInsertAsFootnoteButton(Program.PreferredTextEditor);
			insertButton.Text = AddressableTextEditorUtility.GetCaptionInsertPlaceholder(Program.PreferredTextEditor);			
			helpBox.Localize();
			base.Localize();
		}
		#endregion


		#region Event Handlers

		protected override void OnLoad(EventArgs e)
		{
			if (_knowledgeItem != null)
			{
				_eventsSuspended = true;
				if (_knowledgeItem.Reference != null)
				{
					this.pageRangeEditor.Text = _knowledgeItem.PageRange.OriginalString;
					switch (_knowledgeItem.PageRange.NumeralSystem)
					{
						case NumeralSystem.Arabic:
							this.arabicRadioButton.Checked = true;
							break;
						case NumeralSystem.RomanLowerCase:
							this.romanLowerCaseRadioButton.Checked = true;
							break;
						case NumeralSystem.RomanUpperCase:
							this.romanUpperCaseRadioButton.Checked = true;
							break;
					}
					switch (_knowledgeItem.PageRange.NumberingType)
					{
						case NumberingType.Page:
							pageRadioButton.Checked = true;
							break;
						case NumberingType.Column:
							columnRadioButton.Checked = true;
							break;
						case NumberingType.Other:
							otherRadioButton.Checked = true;
							break;
						case NumberingType.Paragraph:
							paragraphRadioButton.Checked = true;
							break;
						case NumberingType.Margin:
							marginRadioButton.Checked = true;
							break;
					}
				}
			}
			_eventsSuspended = false;
			base.OnLoad(e);
			startTimer.Start();
		}

		private void arabicRadioButton_CheckedChanged(object sender, EventArgs e)
		{
			if (_eventsSuspended)
			{
				return;
			}
			if (this.arabicRadioButton.Checked)
			{
				helpBox.ShowHelp(HelpContext.PublicationAssistantOptionNumeralSystemArabic);
			}
		}

		private void arabicRadioButton_MouseEnter(object sender, EventArgs e)
		{
			if (_eventsSuspended)
			{
				return;
			}
			helpBox.ShowHelp(HelpContext.PublicationAssistantOptionNumeralSystemArabic);
		}

		private void bibCitCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			if (_eventsSuspended)
			{
				return;
			}
			_eventsSuspended = true;
			if (this.bibCitCheckBox.Checked)
			{
				if (this.personOnlyCheckBox.Checked)
				{
					this.personOnlyCheckBox.Checked = false;
				}
				if (this.yearOnlyCheckBox.Checked)
				{
					this.yearOnlyCheckBox.Checked = false;
				}
				if (noParCheckBox.Checked)
				{
					noParCheckBox.Checked = false;
				}
				if (bibOnlyCheckBox.Checked)
				{
					bibOnlyCheckBox.Checked = false;
				}
				if (noBibCheckBox.Checked)
				{
					noBibCheckBox.Checked = false;
				}
				if (textCitCheckBox.Checked)
				{
					textCitCheckBox.Checked = false;
				}
				if (footCitCheckBox.Checked)
				{
					footCitCheckBox.Checked = false;
				}
				helpBox.ShowHelp(HelpContext.PublicationAssistantOptionBibCit);
			}
			_eventsSuspended = false;
		}

		private void bibCitCheckBox_MouseEnter(object sender, EventArgs e)
		{
			helpBox.ShowHelp(HelpContext.PublicationAssistantOptionBibCit);
		}

		private void bibOnlyCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			if (_eventsSuspended)
			{
				return;
			}
			_eventsSuspended = true;
			if (this.bibOnlyCheckBox.Checked)
			{
				if (this.personOnlyCheckBox.Checked)
				{
					this.personOnlyCheckBox.Checked = false;
				}
				if (this.yearOnlyCheckBox.Checked)
				{
					this.yearOnlyCheckBox.Checked = false;
				}
				if (noParCheckBox.Checked)
				{
					noParCheckBox.Checked = false;
				}
				if (noBibCheckBox.Checked)
				{
					noBibCheckBox.Checked = false;
				}
				if (textCitCheckBox.Checked)
				{
					textCitCheckBox.Checked = false;
				}
				if (bibCitCheckBox.Checked)
				{
					bibCitCheckBox.Checked = false;
				}
				if (footCitCheckBox.Checked)
				{
					footCitCheckBox.Checked = false;
				}
				helpBox.ShowHelp(HelpContext.PublicationAssistantOptionBibOnly);
			}
			_eventsSuspended = false;
		}

		private void bibOnlyCheckBox_MouseEnter(object sender, EventArgs e)
		{
			helpBox.ShowHelp(HelpContext.PublicationAssistantOptionBibOnly);
		}

		private void columnRadioButton_MouseEnter(object sender, EventArgs e)
		{
			if (_eventsSuspended)
			{
				return;
			}
			helpBox.ShowHelp(HelpContext.PublicationAssistantOptionNumberingTypeColumns);
		}

		private void columnRadioButton_CheckedChanged(object sender, EventArgs e)
		{
			if (_eventsSuspended)
			{
				return;
			}
			if (this.columnRadioButton.Checked)
			{
				helpBox.ShowHelp(HelpContext.PublicationAssistantOptionNumberingTypeColumns);
			}
		}

		private void copyButton_Click(object sender, EventArgs e)
		{
			_copy = true;
			this.DialogResult = DialogResult.OK;
		}

		private void footCitCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			if (_eventsSuspended)
			{
				return;
			}
			_eventsSuspended = true;
			if (this.footCitCheckBox.Checked)
			{
				if (yearOnlyCheckBox.Checked)
				{
					yearOnlyCheckBox.Checked = false;
				}
				if (personOnlyCheckBox.Checked)
				{
					personOnlyCheckBox.Checked = false;
				}
				if (bibOnlyCheckBox.Checked)
				{
					bibOnlyCheckBox.Checked = false;
				}
				if (bibCitCheckBox.Checked)
				{
					bibCitCheckBox.Checked = false;
				}
				if (textCitCheckBox.Checked)
				{
					textCitCheckBox.Checked = false;
				}
				helpBox.ShowHelp(HelpContext.PublicationAssistantOptionFootCit);
			}
			_eventsSuspended = false;
		}

		private void footCitCheckBox_MouseEnter(object sender, EventArgs e)
		{
			helpBox.ShowHelp(HelpContext.PublicationAssistantOptionFootCit);
		}

		private void insertAsFootnoteButton_Click(object sender, EventArgs e)
		{
			_insertAsFootnote = true;
			this.DialogResult = DialogResult.OK;
		}

		private void insertButton_Click(object sender, EventArgs e)
		{
			_insert = true;
			this.DialogResult = DialogResult.OK;
		}

		private void mainPanel_MouseLeave(object sender, EventArgs e)
		{
			helpBox.ShowHelp(HelpContext.PublicationAssistantOptionDialog);
		}

		private void noBibCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			if (_eventsSuspended)
			{
				return;
			}
			_eventsSuspended = true;
			if (this.noBibCheckBox.Checked)
			{
				if (this.bibOnlyCheckBox.Checked)
				{
					this.bibOnlyCheckBox.Checked = false;
				}
				helpBox.ShowHelp(HelpContext.PublicationAssistantOptionNoBib);
			}
			_eventsSuspended = false;
		}

		private void noBibCheckBox_MouseEnter(object sender, EventArgs e)
		{
			helpBox.ShowHelp(HelpContext.PublicationAssistantOptionNoBib);
		}

		private void noParCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			if (_eventsSuspended)
			{
				return;
			}
			_eventsSuspended = true;
			if (this.noParCheckBox.Checked)
			{
				if (this.bibOnlyCheckBox.Checked)
				{
					this.bibOnlyCheckBox.Checked = false;
				}
				if (this.bibCitCheckBox.Checked)
				{
					this.bibCitCheckBox.Checked = false;
				}
				helpBox.ShowHelp(HelpContext.PublicationAssistantOptionNoPar);
			}
			_eventsSuspended = false;
		}

		private void noParCheckBox_MouseEnter(object sender, EventArgs e)
		{
			if (_eventsSuspended)
			{
				return;
			}
			helpBox.ShowHelp(HelpContext.PublicationAssistantOptionNoPar);
		}

		private void otherRadioButton_MouseEnter(object sender, EventArgs e)
		{
			if (_eventsSuspended)
			{
				return;
			}
			helpBox.ShowHelp(HelpContext.PublicationAssistantOptionNumberingTypeOther);
		}

		private void otherRadioButton_CheckedChanged(object sender, EventArgs e)
		{
			if (_eventsSuspended)
			{
				return;
			}
			if (this.otherRadioButton.Checked)
			{
				helpBox.ShowHelp(HelpContext.PublicationAssistantOptionNumberingTypeOther);
			}
		}

		private void pageRadioButton_MouseEnter(object sender, EventArgs e)
		{
			if (_eventsSuspended)
			{
				return;
			}
			helpBox.ShowHelp(HelpContext.PublicationAssistantOptionNumberingTypePage);
		}

		private void pageRadioButton_CheckedChanged(object sender, EventArgs e)
		{
			if (_eventsSuspended)
			{
				return;
			}
			if (this.pageRadioButton.Checked)
			{
				helpBox.ShowHelp(HelpContext.PublicationAssistantOptionNumberingTypePage);
			}
		}

		private void pageRangeEditor_Enter(object sender, EventArgs e)
		{
			if (_eventsSuspended)
			{
				return;
			}
			helpBox.ShowHelp(HelpContext.PublicationAssistantOptionPageRange);
		}

		private void pageRangeEditor_MouseEnter(object sender, EventArgs e)
		{
			if (_eventsSuspended)
			{
				return;
			}
			helpBox.ShowHelp(HelpContext.PublicationAssistantOptionPageRange);
		}

		private void paragraphRadioButton_MouseEnter(object sender, EventArgs e)
		{
			if (_eventsSuspended)
			{
				return;
			}
			helpBox.ShowHelp(HelpContext.PublicationAssistantOptionNumberingTypeParagraph);
		}

		private void paragraphRadioButton_CheckedChanged(object sender, EventArgs e)
		{
			if (_eventsSuspended)
			{
				return;
			}
			if (this.paragraphRadioButton.Checked)
			{
				helpBox.ShowHelp(HelpContext.PublicationAssistantOptionNumberingTypeParagraph);
			}
		}

		private void personOnlyCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			if (_eventsSuspended)
			{
				return;
			}
			_eventsSuspended = true;
			if (this.personOnlyCheckBox.Checked)
			{
				if (this.yearOnlyCheckBox.Checked)
				{
					this.yearOnlyCheckBox.Checked = false;
				}
				if (bibOnlyCheckBox.Checked)
				{
					bibOnlyCheckBox.Checked = false;
				}
				if (textCitCheckBox.Checked)
				{
					textCitCheckBox.Checked = false;
				}
				if (bibCitCheckBox.Checked)
				{
					bibCitCheckBox.Checked = false;
				}
				if (footCitCheckBox.Checked)
				{
					footCitCheckBox.Checked = false;
				}
				helpBox.ShowHelp(HelpContext.PublicationAssistantOptionPersonOnly);
			}
			_eventsSuspended = false;
		}

		private void personOnlyCheckBox_MouseEnter(object sender, EventArgs e)
		{
			helpBox.ShowHelp(HelpContext.PublicationAssistantOptionPersonOnly);
		}

		private void marginRadioButton_MouseEnter(object sender, EventArgs e)
		{
			if (_eventsSuspended)
			{
				return;
			}
			helpBox.ShowHelp(HelpContext.PublicationAssistantOptionNumberingTypeMargin);
		}

		private void marginRadioButton_CheckedChanged(object sender, EventArgs e)
		{
			if (_eventsSuspended)
			{
				return;
			}
			if (this.marginRadioButton.Checked)
			{
				helpBox.ShowHelp(HelpContext.PublicationAssistantOptionNumberingTypeMargin);
			}
		}

		private void romanLowerCaseRadioButton_MouseEnter(object sender, EventArgs e)
		{
			if (_eventsSuspended)
			{
				return;
			}
			helpBox.ShowHelp(HelpContext.PublicationAssistantOptionNumeralSystemRomanLowerCase);
		}

		private void romanLowerCaseRadioButton_CheckedChanged(object sender, EventArgs e)
		{
			if (_eventsSuspended)
			{
				return;
			}
			if (this.romanLowerCaseRadioButton.Checked)
			{
				helpBox.ShowHelp(HelpContext.PublicationAssistantOptionNumeralSystemRomanLowerCase);
			}
		}

		private void romanUpperCaseRadioButton_CheckedChanged(object sender, EventArgs e)
		{
			if (_eventsSuspended)
			{
				return;
			}
			helpBox.ShowHelp(HelpContext.PublicationAssistantOptionNumeralSystemRomanUpperCase);
		}

		private void romanUpperCaseRadioButton_MouseEnter(object sender, EventArgs e)
		{
			if (_eventsSuspended)
			{
				return;
			}
			helpBox.ShowHelp(HelpContext.PublicationAssistantOptionNumeralSystemRomanUpperCase);
		}

		private void startTimer_Tick(object sender, EventArgs e)
		{
			this.startTimer.Stop();
			if (this._initialSettings != null)
			{
				switch (this._initialSettings.PlaceholderCommand)
				{
					case PlaceholderCommand.Copy:
						this.AcceptButton = this.copyButton;
						break;
					case PlaceholderCommand.Insert:
						this.AcceptButton = this.insertButton;
						break;
					case PlaceholderCommand.InsertAsFootnote:
						this.AcceptButton = this.insertAsFootnoteButton;
						break;
				}
			}
		}

		private void textCitCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			if (_eventsSuspended)
			{
				return;
			}
			_eventsSuspended = true;
			if (this.textCitCheckBox.Checked)
			{
				if (yearOnlyCheckBox.Checked)
				{
					yearOnlyCheckBox.Checked = false;
				}
				if (personOnlyCheckBox.Checked)
				{
					personOnlyCheckBox.Checked = false;
				}
				if (bibOnlyCheckBox.Checked)
				{
					bibOnlyCheckBox.Checked = false;
				}
				if (bibCitCheckBox.Checked)
				{
					bibCitCheckBox.Checked = false;
				}
				if (footCitCheckBox.Checked)
				{
					footCitCheckBox.Checked = false;
				}
				helpBox.ShowHelp(HelpContext.PublicationAssistantOptionTextCit);
			}
			_eventsSuspended = false;
		}

		private void textCitCheckBox_MouseEnter(object sender, EventArgs e)
		{
			helpBox.ShowHelp(HelpContext.PublicationAssistantOptionTextCit);
		}

		private void yearOnlyCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			if (_eventsSuspended)
			{
				return;
			}
			_eventsSuspended = true;
			if (this.yearOnlyCheckBox.Checked)
			{
				if (this.personOnlyCheckBox.Checked)
				{
					this.personOnlyCheckBox.Checked = false;
				}
				if (this.bibOnlyCheckBox.Checked)
				{
					this.bibOnlyCheckBox.Checked = false;
				}
				if (textCitCheckBox.Checked)
				{
					textCitCheckBox.Checked = false;
				}
				if (bibCitCheckBox.Checked)
				{
					bibCitCheckBox.Checked = false;
				}
				if (footCitCheckBox.Checked)
				{
					footCitCheckBox.Checked = false;
				}
				helpBox.ShowHelp(HelpContext.PublicationAssistantOptionYearOnly);
			}
			_eventsSuspended = false;
		}

		private void yearOnlyCheckBox_MouseEnter(object sender, EventArgs e)
		{
			helpBox.ShowHelp(HelpContext.PublicationAssistantOptionYearOnly);
		}
		#endregion

		#region Private Fields
		private bool _copy;
		private bool _eventsSuspended;
		private ParametrizedPlaceholderSettings _initialSettings = null;
		private bool _insert;
		private bool _insertAsFootnote;
		private KnowledgeItem _knowledgeItem;
		private Reference _reference;
		System.ComponentModel.IContainer components;
		private ZenlaNia.Citavi.Shell.Controls.Help.CitaviHelpBox helpBox;
		private ZenlaNia.Controls.Button cancelledButton;
		private ZenlaNia.Controls.Button copyButton;
		private System.Windows.Forms.Panel contentPanel;
		private ZenlaNia.Controls.GroupBox numberingTypeGroupBox;
		private ZenlaNia.Controls.RadioButton columnRadioButton;
		private ZenlaNia.Controls.RadioButton otherRadioButton;
		private ZenlaNia.Controls.RadioButton paragraphRadioButton;
		private ZenlaNia.Controls.RadioButton marginRadioButton;
		private ZenlaNia.Controls.RadioButton pageRadioButton;
		private ZenlaNia.Controls.CheckBox footCitCheckBox;
		private ZenlaNia.Controls.GroupBox numeralSystemGroupBox;
		private ZenlaNia.Controls.RadioButton romanUpperCaseRadioButton;
		private ZenlaNia.Controls.RadioButton romanLowerCaseRadioButton;
		private ZenlaNia.Controls.RadioButton arabicRadioButton;
		private ZenlaNia.Controls.CheckBox bibCitCheckBox;
		private ZenlaNia.Controls.CheckBox textCitCheckBox;
		private ZenlaNia.Controls.CheckBox bibOnlyCheckBox;
		private ZenlaNia.Controls.CheckBox noBibCheckBox;
		private ZenlaNia.Controls.CheckBox noParCheckBox;
		private ZenlaNia.Controls.CheckBox personOnlyCheckBox;
		private ZenlaNia.Controls.CheckBox yearOnlyCheckBox;
		private System.Windows.Forms.Panel paddingPanel;
		private ZenlaNia.Controls.Button insertButton;
		private ZenlaNia.Controls.Button insertAsFootnoteButton;
		private ZenlaNia.Controls.Label pageRangeLabel;
		private ZenlaNia.Controls.TextEditor pageRangeEditor;
		private System.Windows.Forms.Timer startTimer;
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}			
			base.Dispose(disposing);
		}
		[System.CodeDom.Compiler.GeneratedCode("Windows Forms Designer", "2010")]
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.helpBox = new ZenlaNia.Citavi.Shell.Controls.Help.CitaviHelpBox();
			this.cancelledButton = new ZenlaNia.Controls.Button();
			this.copyButton = new ZenlaNia.Controls.Button();
			this.contentPanel = new System.Windows.Forms.Panel();
			this.pageRangeLabel = new ZenlaNia.Controls.Label();
			this.insertAsFootnoteButton = new ZenlaNia.Controls.Button();
			this.pageRangeEditor = new ZenlaNia.Controls.TextEditor();
			this.insertButton = new ZenlaNia.Controls.Button();
			this.numberingTypeGroupBox = new ZenlaNia.Controls.GroupBox();
			this.columnRadioButton = new ZenlaNia.Controls.RadioButton();
			this.otherRadioButton = new ZenlaNia.Controls.RadioButton();
			this.paragraphRadioButton = new ZenlaNia.Controls.RadioButton();
			this.marginRadioButton = new ZenlaNia.Controls.RadioButton();
			this.pageRadioButton = new ZenlaNia.Controls.RadioButton();
			this.footCitCheckBox = new ZenlaNia.Controls.CheckBox();
			this.numeralSystemGroupBox = new ZenlaNia.Controls.GroupBox();
			this.romanUpperCaseRadioButton = new ZenlaNia.Controls.RadioButton();
			this.romanLowerCaseRadioButton = new ZenlaNia.Controls.RadioButton();
			this.arabicRadioButton = new ZenlaNia.Controls.RadioButton();
			this.bibCitCheckBox = new ZenlaNia.Controls.CheckBox();
			this.textCitCheckBox = new ZenlaNia.Controls.CheckBox();
			this.bibOnlyCheckBox = new ZenlaNia.Controls.CheckBox();
			this.noBibCheckBox = new ZenlaNia.Controls.CheckBox();
			this.noParCheckBox = new ZenlaNia.Controls.CheckBox();
			this.personOnlyCheckBox = new ZenlaNia.Controls.CheckBox();
			this.yearOnlyCheckBox = new ZenlaNia.Controls.CheckBox();
			this.paddingPanel = new System.Windows.Forms.Panel();
			this.startTimer = new System.Windows.Forms.Timer(this.components);
			this.contentPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numberingTypeGroupBox)).BeginInit();
			this.numberingTypeGroupBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numeralSystemGroupBox)).BeginInit();
			this.numeralSystemGroupBox.SuspendLayout();
			this.paddingPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// helpBox
			// 
			this.helpBox.Dock = System.Windows.Forms.DockStyle.Right;
			this.helpBox.Location = new System.Drawing.Point(644, 0);
			this.helpBox.Margin = new System.Windows.Forms.Padding(10);
			this.helpBox.Name = "helpBox";
			this.helpBox.Size = new System.Drawing.Size(200, 381);
			this.helpBox.TabIndex = 5;
			// 
			// cancelledButton
			// 
			this.cancelledButton.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.cancelledButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelledButton.Location = new System.Drawing.Point(518, 328);
			this.cancelledButton.Margin = new System.Windows.Forms.Padding(6, 10, 0, 10);
			this.cancelledButton.Name = "cancelledButton";
			this.cancelledButton.Size = new System.Drawing.Size(85, 23);
			this.cancelledButton.TabIndex = 4;
			this.cancelledButton.Text = "Abbrechen";
			// 
			// copyButton
			// 
			this.copyButton.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.copyButton.Location = new System.Drawing.Point(0, 328);
			this.copyButton.Margin = new System.Windows.Forms.Padding(0, 10, 0, 10);
			this.copyButton.Name = "copyButton";
			this.copyButton.Size = new System.Drawing.Size(175, 23);
			this.copyButton.TabIndex = 1;
			this.copyButton.Text = "In Zwischenablage kopieren";
			this.copyButton.Click += new System.EventHandler(this.copyButton_Click);
			// 
			// contentPanel
			// 
			this.contentPanel.Controls.Add(this.cancelledButton);
			this.contentPanel.Controls.Add(this.pageRangeLabel);
			this.contentPanel.Controls.Add(this.insertAsFootnoteButton);
			this.contentPanel.Controls.Add(this.pageRangeEditor);
			this.contentPanel.Controls.Add(this.insertButton);
			this.contentPanel.Controls.Add(this.numberingTypeGroupBox);
			this.contentPanel.Controls.Add(this.copyButton);
			this.contentPanel.Controls.Add(this.footCitCheckBox);
			this.contentPanel.Controls.Add(this.numeralSystemGroupBox);
			this.contentPanel.Controls.Add(this.bibCitCheckBox);
			this.contentPanel.Controls.Add(this.textCitCheckBox);
			this.contentPanel.Controls.Add(this.bibOnlyCheckBox);
			this.contentPanel.Controls.Add(this.noBibCheckBox);
			this.contentPanel.Controls.Add(this.noParCheckBox);
			this.contentPanel.Controls.Add(this.personOnlyCheckBox);
			this.contentPanel.Controls.Add(this.yearOnlyCheckBox);
			this.contentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.contentPanel.Location = new System.Drawing.Point(20, 20);
			this.contentPanel.Name = "contentPanel";
			this.contentPanel.Size = new System.Drawing.Size(604, 351);
			this.contentPanel.TabIndex = 0;
			this.contentPanel.MouseLeave += new System.EventHandler(this.mainPanel_MouseLeave);
			// 
			// pageRangeLabel
			// 
			this.pageRangeLabel.Location = new System.Drawing.Point(317, 3);
			this.pageRangeLabel.Name = "pageRangeLabel";
			this.pageRangeLabel.Size = new System.Drawing.Size(86, 15);
			this.pageRangeLabel.TabIndex = 0;
			this.pageRangeLabel.Text = "Seiten von–bis:";
			// 
			// insertAsFootnoteButton
			// 
			this.insertAsFootnoteButton.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.insertAsFootnoteButton.Location = new System.Drawing.Point(342, 328);
			this.insertAsFootnoteButton.Margin = new System.Windows.Forms.Padding(6, 10, 0, 10);
			this.insertAsFootnoteButton.Name = "insertAsFootnoteButton";
			this.insertAsFootnoteButton.Size = new System.Drawing.Size(170, 23);
			this.insertAsFootnoteButton.TabIndex = 3;
			this.insertAsFootnoteButton.Text = "Als Word-Fußnote einfügen";
			this.insertAsFootnoteButton.Click += new System.EventHandler(this.insertAsFootnoteButton_Click);
			// 
			// pageRangeEditor
			// 
			this.pageRangeEditor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
			this.pageRangeEditor.Location = new System.Drawing.Point(418, 0);
			this.pageRangeEditor.Margin = new System.Windows.Forms.Padding(10, 3, 3, 3);
			this.pageRangeEditor.Name = "pageRangeEditor";
			this.pageRangeEditor.Size = new System.Drawing.Size(186, 21);
			this.pageRangeEditor.TabIndex = 1;
			this.pageRangeEditor.Enter += new System.EventHandler(this.pageRangeEditor_Enter);
			this.pageRangeEditor.MouseEnter += new System.EventHandler(this.pageRangeEditor_MouseEnter);
			// 
			// insertButton
			// 
			this.insertButton.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.insertButton.Location = new System.Drawing.Point(181, 328);
			this.insertButton.Margin = new System.Windows.Forms.Padding(6, 10, 0, 10);
			this.insertButton.Name = "insertButton";
			this.insertButton.Size = new System.Drawing.Size(155, 23);
			this.insertButton.TabIndex = 2;
			this.insertButton.Text = "Direkt in Word einfügen";
			this.insertButton.Click += new System.EventHandler(this.insertButton_Click);
			// 
			// numberingTypeGroupBox
			// 
			this.numberingTypeGroupBox.Controls.Add(this.columnRadioButton);
			this.numberingTypeGroupBox.Controls.Add(this.otherRadioButton);
			this.numberingTypeGroupBox.Controls.Add(this.paragraphRadioButton);
			this.numberingTypeGroupBox.Controls.Add(this.marginRadioButton);
			this.numberingTypeGroupBox.Controls.Add(this.pageRadioButton);
			this.numberingTypeGroupBox.Location = new System.Drawing.Point(302, 35);
			this.numberingTypeGroupBox.Name = "numberingTypeGroupBox";
			this.numberingTypeGroupBox.Size = new System.Drawing.Size(291, 130);
			this.numberingTypeGroupBox.TabIndex = 11;
			this.numberingTypeGroupBox.Text = "Seitenzahlen-Typ";
			// 
			// columnRadioButton
			// 
			this.columnRadioButton.Location = new System.Drawing.Point(10, 82);
			this.columnRadioButton.Name = "columnRadioButton";
			this.columnRadioButton.Size = new System.Drawing.Size(225, 24);
			this.columnRadioButton.TabIndex = 3;
			this.columnRadioButton.Text = "Spalten (/pagecol)";
			this.columnRadioButton.CheckedChanged += new System.EventHandler(this.columnRadioButton_CheckedChanged);
			this.columnRadioButton.MouseEnter += new System.EventHandler(this.columnRadioButton_MouseEnter);
			// 
			// otherRadioButton
			// 
			this.otherRadioButton.Location = new System.Drawing.Point(10, 102);
			this.otherRadioButton.Name = "otherRadioButton";
			this.otherRadioButton.Size = new System.Drawing.Size(225, 24);
			this.otherRadioButton.TabIndex = 4;
			this.otherRadioButton.Text = "Andere (/pageother)";
			this.otherRadioButton.CheckedChanged += new System.EventHandler(this.otherRadioButton_CheckedChanged);
			this.otherRadioButton.MouseEnter += new System.EventHandler(this.otherRadioButton_MouseEnter);
			// 
			// paragraphRadioButton
			// 
			this.paragraphRadioButton.Location = new System.Drawing.Point(10, 62);
			this.paragraphRadioButton.Name = "paragraphRadioButton";
			this.paragraphRadioButton.Size = new System.Drawing.Size(225, 24);
			this.paragraphRadioButton.TabIndex = 2;
			this.paragraphRadioButton.Text = "Paragraphen (/page§)";
			this.paragraphRadioButton.CheckedChanged += new System.EventHandler(this.paragraphRadioButton_CheckedChanged);
			this.paragraphRadioButton.MouseEnter += new System.EventHandler(this.paragraphRadioButton_MouseEnter);
			// 
			// marginRadioButton
			// 
			this.marginRadioButton.Location = new System.Drawing.Point(10, 42);
			this.marginRadioButton.Name = "marginRadioButton";
			this.marginRadioButton.Size = new System.Drawing.Size(225, 24);
			this.marginRadioButton.TabIndex = 1;
			this.marginRadioButton.Text = "Randnummern (/pagemargin)";
			this.marginRadioButton.CheckedChanged += new System.EventHandler(this.marginRadioButton_CheckedChanged);
			this.marginRadioButton.MouseEnter += new System.EventHandler(this.marginRadioButton_MouseEnter);
			// 
			// pageRadioButton
			// 
			this.pageRadioButton.Checked = true;
			this.pageRadioButton.Location = new System.Drawing.Point(10, 22);
			this.pageRadioButton.Name = "pageRadioButton";
			this.pageRadioButton.Size = new System.Drawing.Size(225, 24);
			this.pageRadioButton.TabIndex = 0;
			this.pageRadioButton.TabStop = true;
			this.pageRadioButton.Text = "Seiten";
			this.pageRadioButton.CheckedChanged += new System.EventHandler(this.pageRadioButton_CheckedChanged);
			this.pageRadioButton.MouseEnter += new System.EventHandler(this.pageRadioButton_MouseEnter);
			// 
			// footCitCheckBox
			// 
			this.footCitCheckBox.Location = new System.Drawing.Point(0, 170);
			this.footCitCheckBox.Name = "footCitCheckBox";
			this.footCitCheckBox.Size = new System.Drawing.Size(250, 36);
			this.footCitCheckBox.TabIndex = 8;
			this.footCitCheckBox.Text = "Nach Regelset \"Fußnote\" formatieren (/footcit)";
			this.footCitCheckBox.CheckedChanged += new System.EventHandler(this.footCitCheckBox_CheckedChanged);
			this.footCitCheckBox.MouseEnter += new System.EventHandler(this.footCitCheckBox_MouseEnter);
			// 
			// numeralSystemGroupBox
			// 
			this.numeralSystemGroupBox.Controls.Add(this.romanUpperCaseRadioButton);
			this.numeralSystemGroupBox.Controls.Add(this.romanLowerCaseRadioButton);
			this.numeralSystemGroupBox.Controls.Add(this.arabicRadioButton);
			this.numeralSystemGroupBox.Location = new System.Drawing.Point(302, 171);
			this.numeralSystemGroupBox.Name = "numeralSystemGroupBox";
			this.numeralSystemGroupBox.Size = new System.Drawing.Size(291, 123);
			this.numeralSystemGroupBox.TabIndex = 12;
			this.numeralSystemGroupBox.Text = "Zahlenformat";
			// 
			// romanUpperCaseRadioButton
			// 
			this.romanUpperCaseRadioButton.Location = new System.Drawing.Point(10, 44);
			this.romanUpperCaseRadioButton.Name = "romanUpperCaseRadioButton";
			this.romanUpperCaseRadioButton.Size = new System.Drawing.Size(225, 36);
			this.romanUpperCaseRadioButton.TabIndex = 1;
			this.romanUpperCaseRadioButton.Text = "Römische Großbuchstaben (/pageromanuc)";
			this.romanUpperCaseRadioButton.CheckedChanged += new System.EventHandler(this.romanUpperCaseRadioButton_CheckedChanged);
			this.romanUpperCaseRadioButton.MouseEnter += new System.EventHandler(this.romanUpperCaseRadioButton_MouseEnter);
			// 
			// romanLowerCaseRadioButton
			// 
			this.romanLowerCaseRadioButton.Location = new System.Drawing.Point(10, 81);
			this.romanLowerCaseRadioButton.Name = "romanLowerCaseRadioButton";
			this.romanLowerCaseRadioButton.Size = new System.Drawing.Size(225, 36);
			this.romanLowerCaseRadioButton.TabIndex = 2;
			this.romanLowerCaseRadioButton.Text = "Römische Kleinbuchstaben (/pageroman)";
			this.romanLowerCaseRadioButton.CheckedChanged += new System.EventHandler(this.romanLowerCaseRadioButton_CheckedChanged);
			this.romanLowerCaseRadioButton.MouseEnter += new System.EventHandler(this.romanLowerCaseRadioButton_MouseEnter);
			// 
			// arabicRadioButton
			// 
			this.arabicRadioButton.Checked = true;
			this.arabicRadioButton.Location = new System.Drawing.Point(10, 22);
			this.arabicRadioButton.Name = "arabicRadioButton";
			this.arabicRadioButton.Size = new System.Drawing.Size(225, 24);
			this.arabicRadioButton.TabIndex = 0;
			this.arabicRadioButton.TabStop = true;
			this.arabicRadioButton.Text = "Arabische Zahlen";
			this.arabicRadioButton.CheckedChanged += new System.EventHandler(this.arabicRadioButton_CheckedChanged);
			this.arabicRadioButton.MouseEnter += new System.EventHandler(this.arabicRadioButton_MouseEnter);
			// 
			// bibCitCheckBox
			// 
			this.bibCitCheckBox.Location = new System.Drawing.Point(0, 130);
			this.bibCitCheckBox.Name = "bibCitCheckBox";
			this.bibCitCheckBox.Size = new System.Drawing.Size(255, 36);
			this.bibCitCheckBox.TabIndex = 7;
			this.bibCitCheckBox.Text = "Nach Regelset \"Literaturverzeichnis\" formatieren (/bibcit)";
			this.bibCitCheckBox.CheckedChanged += new System.EventHandler(this.bibCitCheckBox_CheckedChanged);
			this.bibCitCheckBox.MouseEnter += new System.EventHandler(this.bibCitCheckBox_MouseEnter);
			// 
			// textCitCheckBox
			// 
			this.textCitCheckBox.Location = new System.Drawing.Point(0, 210);
			this.textCitCheckBox.Name = "textCitCheckBox";
			this.textCitCheckBox.Size = new System.Drawing.Size(250, 36);
			this.textCitCheckBox.TabIndex = 9;
			this.textCitCheckBox.Text = "Nach Regelset \"Kurznachweis im Text\" formatieren (/textcit)";
			this.textCitCheckBox.CheckedChanged += new System.EventHandler(this.textCitCheckBox_CheckedChanged);
			this.textCitCheckBox.MouseEnter += new System.EventHandler(this.textCitCheckBox_MouseEnter);
			// 
			// bibOnlyCheckBox
			// 
			this.bibOnlyCheckBox.AutoSize = true;
			this.bibOnlyCheckBox.Location = new System.Drawing.Point(0, 100);
			this.bibOnlyCheckBox.Name = "bibOnlyCheckBox";
			this.bibOnlyCheckBox.Size = new System.Drawing.Size(279, 19);
			this.bibOnlyCheckBox.TabIndex = 6;
			this.bibOnlyCheckBox.Text = "Nur im Literaturverzeichnis aufführen (/bibonly)";
			this.bibOnlyCheckBox.CheckedChanged += new System.EventHandler(this.bibOnlyCheckBox_CheckedChanged);
			this.bibOnlyCheckBox.MouseEnter += new System.EventHandler(this.bibOnlyCheckBox_MouseEnter);
			// 
			// noBibCheckBox
			// 
			this.noBibCheckBox.AutoSize = true;
			this.noBibCheckBox.Location = new System.Drawing.Point(0, 80);
			this.noBibCheckBox.Name = "noBibCheckBox";
			this.noBibCheckBox.Size = new System.Drawing.Size(279, 19);
			this.noBibCheckBox.TabIndex = 5;
			this.noBibCheckBox.Text = "Nicht im Literaturverzeichnis aufführen (/nobib)";
			this.noBibCheckBox.CheckedChanged += new System.EventHandler(this.noBibCheckBox_CheckedChanged);
			this.noBibCheckBox.MouseEnter += new System.EventHandler(this.noBibCheckBox_MouseEnter);
			// 
			// noParCheckBox
			// 
			this.noParCheckBox.AutoSize = true;
			this.noParCheckBox.Location = new System.Drawing.Point(0, 50);
			this.noParCheckBox.Name = "noParCheckBox";
			this.noParCheckBox.Size = new System.Drawing.Size(160, 19);
			this.noParCheckBox.TabIndex = 4;
			this.noParCheckBox.Text = "Keine Klammern (/nopar)";
			this.noParCheckBox.CheckedChanged += new System.EventHandler(this.noParCheckBox_CheckedChanged);
			this.noParCheckBox.MouseEnter += new System.EventHandler(this.noParCheckBox_MouseEnter);
			// 
			// personOnlyCheckBox
			// 
			this.personOnlyCheckBox.AutoSize = true;
			this.personOnlyCheckBox.Location = new System.Drawing.Point(0, 20);
			this.personOnlyCheckBox.Name = "personOnlyCheckBox";
			this.personOnlyCheckBox.Size = new System.Drawing.Size(160, 19);
			this.personOnlyCheckBox.TabIndex = 3;
			this.personOnlyCheckBox.Text = "Nur Person (/persononly)";
			this.personOnlyCheckBox.CheckedChanged += new System.EventHandler(this.personOnlyCheckBox_CheckedChanged);
			this.personOnlyCheckBox.MouseEnter += new System.EventHandler(this.personOnlyCheckBox_MouseEnter);
			// 
			// yearOnlyCheckBox
			// 
			this.yearOnlyCheckBox.AutoSize = true;
			this.yearOnlyCheckBox.Location = new System.Drawing.Point(0, 0);
			this.yearOnlyCheckBox.Name = "yearOnlyCheckBox";
			this.yearOnlyCheckBox.Size = new System.Drawing.Size(131, 19);
			this.yearOnlyCheckBox.TabIndex = 2;
			this.yearOnlyCheckBox.Text = "Nur Jahr (/yearonly)";
			this.yearOnlyCheckBox.CheckedChanged += new System.EventHandler(this.yearOnlyCheckBox_CheckedChanged);
			this.yearOnlyCheckBox.MouseEnter += new System.EventHandler(this.yearOnlyCheckBox_MouseEnter);
			// 
			// paddingPanel
			// 
			this.paddingPanel.Controls.Add(this.contentPanel);
			this.paddingPanel.Cursor = System.Windows.Forms.Cursors.Default;
			this.paddingPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.paddingPanel.Location = new System.Drawing.Point(0, 0);
			this.paddingPanel.Name = "paddingPanel";
			this.paddingPanel.Padding = new System.Windows.Forms.Padding(20, 20, 20, 10);
			this.paddingPanel.Size = new System.Drawing.Size(644, 381);
			this.paddingPanel.TabIndex = 0;
			// 
			// startTimer
			// 
			this.startTimer.Tick += new System.EventHandler(this.startTimer_Tick);
			// 
			// ParametrizedPlaceholderDialog
			// 
			this.CancelButton = this.cancelledButton;
			this.ClientSize = new System.Drawing.Size(844, 381);
			this.Controls.Add(this.paddingPanel);
			this.Controls.Add(this.helpBox);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ParametrizedPlaceholderDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.StaticHelpContext = ZenlaNia.Citavi.HelpContext.ParametrizedPlaceholderDialog;
			this.Text = "Titel-Platzhalter mit Optionen kopieren/einfügen";
			this.contentPanel.ResumeLayout(false);
			this.contentPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numberingTypeGroupBox)).EndInit();
			this.numberingTypeGroupBox.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numeralSystemGroupBox)).EndInit();
			this.numeralSystemGroupBox.ResumeLayout(false);
			this.paddingPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

	}
}
