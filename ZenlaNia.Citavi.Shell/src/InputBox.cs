using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Controls;
using RadioButton = ZenlaNia.Controls.RadioButton;


namespace ZenlaNia.Citavi.Shell
{
	public class InputBox : ProjectShellForm
	{
		#region Fields

		InputBoxValidateEventHandler _inputBoxValidateEventHandler;
		InputBoxValidateEventHandler _onUpdateGUIValidateEventHandler;
		bool _inputLabelSet;
		Size _initialFormSize;
		Size _initialContentPanelSize;

		int _radioButtonCount = 0;
		List<RadioButton> _radioButtons = new List<RadioButton>();
		RadioButton _activateRadioButton = null;

		IContainer components = null;
		#endregion Fields

		#region MarkedCode

		#region Constructors

		public InputBox(ProjectShellForm dialogOwner) : base(dialogOwner)
		{

			InitializeComponent();
		}

		public InputBox(Form dialogOwner)
		{
			InitializeComponent();
		}

		#endregion Constructors

		#region Properties

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string Caption
		{
			get{ return Text; }
			set
			{
				if (value != Text) Text = value;
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string Description
		{
			get { return descriptionEditor.Text; }
			set
			{
				if (value != descriptionEditor.Text)
				{
					if (!string.IsNullOrEmpty(value))
					{
						descriptionEditor.Text = value;
					}

					LayoutControls();
				}
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string DescriptionRtf
		{
			get { return descriptionEditor.Rtf; }
			set
			{
				if (value != descriptionEditor.Rtf)
				{
					if (!string.IsNullOrEmpty(value))
					{
						descriptionEditor.Rtf = value;
					}

					LayoutControls();
				}
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string Input
		{
			get{ return inputTextEditor.Text; }
			set{ inputTextEditor.Text = value; }
		}
		
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string InputLabel
		{
			get { return nameLabel.Text; }
			set
			{
				nameLabel.Text = value;
				_inputLabelSet = true;
			}
		}

		public Image StatusIcon
		{
			get { return iconPictureBox.Image; }
			set
			{				
				if (value != null)
				{
					iconPictureBox.Image = value;
					iconPictureBox.Visible = true;
				}
			}
		}

		public bool RequireValidFileName { get; set; }

		public int Result
		{
			get
			{
				foreach (object tempControl in contentPanel.Controls)
				{
					if ((tempControl is RadioButton) && (((RadioButton)tempControl).Checked))
					{
						return (int)((RadioButton)tempControl).Tag;
					}			
				}

				return -1;
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string Title
		{
			get { return titleLabel.Text; }
			set
			{ 
				titleLabel.Text = value;
				LayoutControls();
			}
		}

		#endregion Properties

		#region Methods

		public void AddRadioButton(string text, bool isChecked = false, bool activateOnInputBoxEnter = false, object tag = null)
		{
			var radioButton = new RadioButton();
			radioButton.Text = text;
			radioButton.AutoSize = true;
			radioButton.Tag = _radioButtonCount;

			contentPanel.Controls.Add(radioButton);
			_radioButtons.Add(radioButton);

			_radioButtonCount++;

			LayoutControls();

			if(activateOnInputBoxEnter)
			{
				_activateRadioButton = radioButton;
				_activateRadioButton.CheckedChanged += _activateRadioButton_CheckedChanged;
			}

			if (isChecked)
				radioButton.Checked = true;
		}

		void LayoutControls()
		{
			var controlYPosition = 0;

			titleLabel.Visible = false;
			descriptionEditor.Visible = false;

			if (iconPictureBox.Visible)
			{
				titleLabel.Location = new Point(inputTextEditor.Left - Control2.ScaleX(4), 0);
				descriptionEditor.Location = new Point(inputTextEditor.Left - Control2.ScaleX(4), 0);
			}
			else
			{
				titleLabel.Location = new Point(0, 0);
				descriptionEditor.Location = new Point(0, 0);

			}
			if (!string.IsNullOrEmpty(titleLabel.Text))
			{
				titleLabel.Visible = true;
				titleLabel.Location = new Point(titleLabel.Location.X, controlYPosition);
				controlYPosition += titleLabel.Height + Control2.ScaleY(10);
			}

			if (!string.IsNullOrEmpty(descriptionEditor.Text))
			{
				descriptionEditor.Visible = true;
				descriptionEditor.Location = new Point(descriptionEditor.Location.X + (titleLabel.Visible ? Control2.ScaleY(4) : 0), controlYPosition);
				controlYPosition += descriptionEditor.Height + Control2.ScaleY(10);
			}
			
			foreach (Control tempControl in _radioButtons)
			{
				controlYPosition += Control2.ScaleY(1);
				tempControl.Location = new Point(Control2.ScaleX(4), controlYPosition);
				controlYPosition += tempControl.Height;
			}
		
			if (_radioButtons.Count > 0)
				controlYPosition += Control2.ScaleY(10);
		
			inputTextEditor.Location = new Point(inputTextEditor.Location.X, controlYPosition);
			nameLabel.Location = new Point(nameLabel.Location.X, controlYPosition + Control2.ScaleY(3));

			inputTextEditor.BringToFront();
			controlYPosition += inputTextEditor.Height;
			controlYPosition += Control2.ScaleY(20);

			controlYPosition += okButton.Height;
			Height = _initialFormSize.Height + (controlYPosition - _initialContentPanelSize.Height) + Control2.ScaleY(20);
		}

		public override void Localize()
		{
			LocalizationSupport.LocalizeControls(this, okButton, cancelledButton);

			if (!_inputLabelSet)
				nameLabel.Text = Resources.ControlTexts.InputBox_nameLabel;

			Text = ProductName;

			int nameLabelX = nameLabel.Location.X + nameLabel.Width;

			if (nameLabelX > inputTextEditor.Location.X || nameLabel.Width == 0)
			{
				int difference = nameLabelX - inputTextEditor.Location.X + 5;

				inputTextEditor.Width -= difference;
				inputTextEditor.Location = new Point(inputTextEditor.Location.X + difference, inputTextEditor.Location.Y);
			}

			base.Localize();
		}

		public void SelectInput()
		{
			inputTextEditor.SelectAll();
		}

		public void SelectInput(int start, int length)
		{
			inputTextEditor.Select(start, length);
		}

		public void SelectInput(string text)
		{
			inputTextEditor.SelectedText = text;
		}

		public DialogResult ShowDialog(Form owner, InputBoxValidateEventHandler onClosingValidateEventHandler, InputBoxValidateEventHandler onUpdateGuiValidateEventHandler = null)
		{
			_inputBoxValidateEventHandler = onClosingValidateEventHandler;
			_onUpdateGUIValidateEventHandler = onUpdateGuiValidateEventHandler;

			return ShowDialog(owner);
		}

		protected override void UpdateGui()
		{
			if (Created == false) return;

			string input = inputTextEditor.Text;

			if (_onUpdateGUIValidateEventHandler != null)
			{
				okButton.Enabled = _onUpdateGUIValidateEventHandler(input);
			}
			else
			{
				var validationResult = string.IsNullOrEmpty(input) ? input
																   : RequireValidFileName ? Path2.GetValidFileName(input).Trim()
																						  : input;

				okButton.Enabled = !string.IsNullOrEmpty(validationResult) || (_activateRadioButton != null && !_activateRadioButton.Checked);
			}

			base.UpdateGui();
		}

		#endregion Methods 


		#region EventHandling

		void _activateRadioButton_CheckedChanged(object sender, EventArgs e)
		{
			inputTextEditor.Enabled = _activateRadioButton.Checked;
		}

		void inputTextEditor_Enter(object sender, EventArgs e)
		{
			if (_activateRadioButton == null) return;
			_activateRadioButton.Checked = true;
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			if ((DialogResult == DialogResult.OK) && (_inputBoxValidateEventHandler != null))
			{
				e.Cancel = !_inputBoxValidateEventHandler(inputTextEditor.Text);
			}

			base.OnClosing(e);
		}
		protected override void OnLoad(EventArgs e)
		{
			ApplyScaling();

			_initialFormSize = Size;
			_initialContentPanelSize = contentPanel.Size;

			inputTextEditor.Enter += inputTextEditor_Enter;

			LayoutControls();

			base.OnLoad(e);
		}
		protected override void OnKeyUp(KeyEventArgs e)
		{
			if (e.Handled)
			{
				base.OnKeyUp(e);
				return;
			}

			if (e.KeyCode == Keys.Escape)
			{
				DialogResult = DialogResult.Cancel;
				e.Handled = true;
			}

			base.OnKeyUp(e);
		}

		#endregion EventHandling

		#region Dispose

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion Dispose
		#endregion MarkedCode

		#region Windows Forms Designer generated code

		/// <summary>
		/// Required method for Designer support
		/// </summary>
		[System.CodeDom.Compiler.GeneratedCode("Windows Forms Designer", "2010")]
		private void InitializeComponent()
		{
			this.contentPanel = new System.Windows.Forms.Panel();
			this.iconPictureBox = new System.Windows.Forms.PictureBox();
			this.descriptionEditor = new ZenlaNia.Controls.TextEditor();
			this.inputTextEditor = new ZenlaNia.Controls.TextEditor();
			this.nameLabel = new ZenlaNia.Controls.Label();
			this.titleLabel = new ZenlaNia.Controls.Label();
			this.okButton = new ZenlaNia.Controls.Button();
			this.cancelledButton = new ZenlaNia.Controls.Button();
			this.contentPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.iconPictureBox)).BeginInit();
			this.SuspendLayout();
			// 
			// contentPanel
			// 
			this.contentPanel.Controls.Add(this.iconPictureBox);
			this.contentPanel.Controls.Add(this.descriptionEditor);
			this.contentPanel.Controls.Add(this.inputTextEditor);
			this.contentPanel.Controls.Add(this.nameLabel);
			this.contentPanel.Controls.Add(this.titleLabel);
			this.contentPanel.Controls.Add(this.okButton);
			this.contentPanel.Controls.Add(this.cancelledButton);
			this.contentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.contentPanel.Location = new System.Drawing.Point(20, 20);
			this.contentPanel.Name = "contentPanel";
			this.contentPanel.Size = new System.Drawing.Size(422, 122);
			this.contentPanel.TabIndex = 0;
			// 
			// iconPictureBox
			// 
			this.iconPictureBox.Location = new System.Drawing.Point(0, 0);
			this.iconPictureBox.Name = "iconPictureBox";
			this.iconPictureBox.Size = new System.Drawing.Size(32, 32);
			this.iconPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.iconPictureBox.TabIndex = 9;
			this.iconPictureBox.TabStop = false;
			this.iconPictureBox.Visible = false;
			// 
			// descriptionEditor
			// 
			this.descriptionEditor.AllowCut = false;
			this.descriptionEditor.AllowPaste = false;
			this.descriptionEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.descriptionEditor.AutoHeight = true;
			this.descriptionEditor.BorderStyle = ZenlaNia.Controls.BorderStyle.None;
			this.descriptionEditor.Enabled = false;
			this.descriptionEditor.Location = new System.Drawing.Point(50, 25);
			this.descriptionEditor.Multiline = true;
			this.descriptionEditor.Name = "descriptionEditor";
			this.descriptionEditor.ReadOnly = true;
			this.descriptionEditor.Size = new System.Drawing.Size(372, 21);
			this.descriptionEditor.TabIndex = 8;
			this.descriptionEditor.Visible = false;
			// 
			// inputTextEditor
			// 
			this.inputTextEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.inputTextEditor.EnterBehavior = ZenlaNia.Controls.TextEditorEnterBehavior.DoesNotInsertControlCharacter;
			this.inputTextEditor.Location = new System.Drawing.Point(50, 51);
			this.inputTextEditor.Name = "inputTextEditor";
			this.inputTextEditor.Size = new System.Drawing.Size(370, 21);
			this.inputTextEditor.TabIndex = 0;
			// 
			// nameLabel
			// 
			this.nameLabel.Location = new System.Drawing.Point(0, 52);
			this.nameLabel.Name = "nameLabel";
			this.nameLabel.Size = new System.Drawing.Size(42, 15);
			this.nameLabel.TabIndex = 3;
			this.nameLabel.Text = "Name:";
			// 
			// titleLabel
			// 
			this.titleLabel.Location = new System.Drawing.Point(0, 0);
			this.titleLabel.Name = "titleLabel";
			this.titleLabel.Size = new System.Drawing.Size(39, 21);
			this.titleLabel.Style = ZenlaNia.Controls.LabelStyle.Heading;
			this.titleLabel.TabIndex = 2;
			this.titleLabel.Text = "Titel";
			// 
			// okButton
			// 
			this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okButton.Location = new System.Drawing.Point(246, 99);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(85, 23);
			this.okButton.TabIndex = 1;
			this.okButton.Text = "OK";
			// 
			// cancelledButton
			// 
			this.cancelledButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.cancelledButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelledButton.Location = new System.Drawing.Point(337, 99);
			this.cancelledButton.Name = "cancelledButton";
			this.cancelledButton.Size = new System.Drawing.Size(85, 23);
			this.cancelledButton.TabIndex = 2;
			this.cancelledButton.Text = "Cancel";
			// 
			// InputBox
			// 
			this.AcceptButton = this.okButton;
			this.CancelButton = this.cancelledButton;
			this.ClientSize = new System.Drawing.Size(462, 152);
			this.Controls.Add(this.contentPanel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "InputBox";
			this.Padding = new System.Windows.Forms.Padding(20, 20, 20, 10);
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Citavi";
			this.contentPanel.ResumeLayout(false);
			this.contentPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.iconPictureBox)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion

		Panel contentPanel;
		ZenlaNia.Controls.Button okButton;
		ZenlaNia.Controls.Button cancelledButton;
		TextEditor inputTextEditor;
		ZenlaNia.Controls.Label nameLabel;
		ZenlaNia.Controls.Label titleLabel;
		TextEditor descriptionEditor;
		PictureBox iconPictureBox;
	}
}
