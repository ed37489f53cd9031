/*
 * A drop-down with a check box per character format, opened on an existing font style. The
 * constructor splits the style into the character formats, which set the boxes, and all other
 * flags, which are kept aside in _otherFlags. FontStyle joins those kept flags with the checked
 * formats, so the caller reads it after the form has closed with OK. OK or Return closes with OK;
 * Cancel or Escape closes with Cancel.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ZenlaNia.Controls;
using ZenlaNia.Resources;
using Button = ZenlaNia.Controls.Button;
using FontStyle = ZenlaNia.Drawing.FontStyle;

namespace ZenlaNia.Citavi.Shell.StyleEditor
{
	/// <summary>
	/// Drop-down of a font style editor: one check box per character format. It closes with OK and the chosen
	/// <see cref="FontStyle"/>, or with Cancel. Flags of the style that are no character format are kept.
	/// </summary>
	public class FontStyleDropDownForm : DropDownForm
	{
		#region Variables

		/// <summary>
		/// The formats offered as check boxes, in their display order; any flag not listed here
		/// passes through untouched.
		/// </summary>
		static readonly FontStyle[] CharacterFormats =
		{
			FontStyle.Bold, FontStyle.Italic, FontStyle.Underline, FontStyle.DoubleUnderline, FontStyle.StrikeThrough,
			FontStyle.Superscript, FontStyle.Subscript, FontStyle.SmallCaps, FontStyle.AllCaps
		};

		readonly FontStyle _otherFlags;
		private System.Windows.Forms.FlowLayoutPanel checkBoxesPanel;
		private System.Windows.Forms.Panel buttonsPanel;
		private Button okButton;
		private Button cancelledButton;

		#endregion

		#region Constructors

		public FontStyleDropDownForm(FontStyle fontStyle) : base(null)
		{
			InitializeComponent();

			// Clears each character format from the style; for Bold | Italic plus some other flag
			// X only X is left.
			_otherFlags = CharacterFormats.Aggregate(fontStyle, (style, format) => style & ~format);
			foreach (var format in CharacterFormats)
			{
				// The format is kept in Tag so the FontStyle getter can map each checked box back
				// to its flag.
				checkBoxesPanel.Controls.Add(new System.Windows.Forms.CheckBox
				{
					AutoSize = true,
					Checked = fontStyle.HasFlag(format),
					Tag = format,
					Text = ResourceHelper.GetEnumName(format)
				});
			}
		}

		#endregion

		#region Properties

		/// <summary>The style with the checked character formats.</summary>
		public FontStyle FontStyle
		{
			get
			{
				var fontStyle = _otherFlags;
				// Example: kept flags X with Bold and Italic checked give X | Bold | Italic.
				foreach (var checkBox in checkBoxesPanel.Controls.OfType<System.Windows.Forms.CheckBox>().Where(item => item.Checked)) fontStyle |= (FontStyle)checkBox.Tag;
				return fontStyle;
			}
		}

		#endregion

		#region Methods

		public override void Localize()
		{
			LocalizationSupport.LocalizeControls(this, okButton, cancelledButton);
			base.Localize();
		}

		protected override void OnKeyUp(KeyEventArgs e)
		{
			// A key already handled elsewhere is left alone; base.OnKeyUp still runs for every
			// key.
			if (!e.Handled)
			{
				switch (e.KeyCode)
				{
					case Keys.Escape:
						e.Handled = true;
						DialogResult = DialogResult.Cancel;
						Close();
						break;
					case Keys.Return:
						e.Handled = true;
						DialogResult = DialogResult.OK;
						Close();
						break;
				}
			}

			base.OnKeyUp(e);
		}

		#endregion

		#region Events

		private void okButton_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.OK;
			Close();
		}

		private void cancelledButton_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}

		#endregion

		#region Component Designer generated code

		/// <summary>
		/// Builds the panels and buttons; OK and Cancel are also the form's accept and cancel
		/// buttons.
		/// </summary>
		private void InitializeComponent()
		{
			this.checkBoxesPanel = new System.Windows.Forms.FlowLayoutPanel();
			this.buttonsPanel = new System.Windows.Forms.Panel();
			this.okButton = new ZenlaNia.Controls.Button();
			this.cancelledButton = new ZenlaNia.Controls.Button();
			this.buttonsPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// checkBoxesPanel
			// 
			this.checkBoxesPanel.AutoSize = true;
			this.checkBoxesPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.checkBoxesPanel.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
			this.checkBoxesPanel.Name = "checkBoxesPanel";
			this.checkBoxesPanel.Padding = new System.Windows.Forms.Padding(6);
			// 
			// buttonsPanel
			// 
			this.buttonsPanel.Controls.Add(this.okButton);
			this.buttonsPanel.Controls.Add(this.cancelledButton);
			this.buttonsPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.buttonsPanel.Name = "buttonsPanel";
			this.buttonsPanel.Size = new System.Drawing.Size(180, 36);
			// 
			// okButton
			// 
			this.okButton.Location = new System.Drawing.Point(12, 6);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(75, 24);
			this.okButton.Text = "OK";
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// cancelledButton
			// 
			this.cancelledButton.Location = new System.Drawing.Point(93, 6);
			this.cancelledButton.Name = "cancelledButton";
			this.cancelledButton.Size = new System.Drawing.Size(75, 24);
			this.cancelledButton.Text = "Cancel";
			this.cancelledButton.Click += new System.EventHandler(this.cancelledButton_Click);
			// 
			// FontStyleDropDownForm
			// 
			this.AcceptButton = this.okButton;
			this.CancelButton = this.cancelledButton;
			this.ClientSize = new System.Drawing.Size(180, 260);
			this.Controls.Add(this.checkBoxesPanel);
			this.Controls.Add(this.buttonsPanel);
			this.Name = "FontStyleDropDownForm";
			this.buttonsPanel.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
