/*
 * Shows a block of read-only text, either RTF or plain, in a fixed-size dialog with an OK button,
 * and fits the window height to the text. If the text would push the window past the screen's
 * working area, the window is capped and the editor scrolls instead. SetHeight lets a caller force
 * a height with the same scrolling layout.
 */
using System;
using ZenlaNia.Controls;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell
{
	public class CitaviTextMessageBox : FormBase
	{
		private ZenlaNia.Controls.Button okButton;
		private TextEditor mainTextEditor;
		private Panel contentPanel;
		private System.ComponentModel.IContainer components = null;

		public CitaviTextMessageBox(FormBase dialogOwner, string text) : base(dialogOwner)
		{
			InitializeComponent();

			// CheckRtf receives the string by reference, so whichever branch runs assigns whatever
			// value the check leaves in text.
			if (RtfUtility.CheckRtf(ref text))
			{
				mainTextEditor.Rtf = text;
			}
			else
			{
				mainTextEditor.Text = text;
			}

			// The editor starts with AutoHeight on, so its Bottom follows the content; 94 leaves
			// room for the button and padding.
			var newHeight = mainTextEditor.Bottom + 94;

			var rectangle = Screen.GetWorkingArea(this);
			// Example: a 900-pixel working area caps the window at 850, so the editor becomes 850
			// minus a scaled 100 and scrolls.
			if (newHeight > rectangle.Height - 50)
			{
				Height = rectangle.Height - 50;
				mainTextEditor.AutoHeight = false;
				mainTextEditor.ScrollBars = RichTextBoxScrollBars.Vertical;
				mainTextEditor.Height = Height - 100.ScaleY();
			}
			else
			{
				Height = newHeight;
			}
		}

		protected override void ChangeColorScheme(Drawing.ColorScheme colorScheme)
		{
			mainTextEditor.BackColor = colorScheme.ReadOnly;
			base.ChangeColorScheme(colorScheme);
		}

		public override void Localize()
		{
			LocalizationSupport.LocalizeControls(this, okButton);
			base.Localize();
		}

		internal void SetHeight(int h)
		{
			Height = h;
			mainTextEditor.AutoHeight = false;
			mainTextEditor.ScrollBars = RichTextBoxScrollBars.Vertical;
			mainTextEditor.Height = Height - 100.ScaleY();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			okButton = new ZenlaNia.Controls.Button();
			mainTextEditor = new TextEditor();
			contentPanel = new Panel();
			contentPanel.SuspendLayout();
			SuspendLayout();
			// 
			// okButton
			// 
			okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			okButton.DialogResult = DialogResult.OK;
			okButton.Location = new System.Drawing.Point(299, 216);
			okButton.Name = "okButton";
			okButton.Size = new System.Drawing.Size(85, 23);
			okButton.TabIndex = 0;
			okButton.Text = "OK";
			// 
			// mainTextEditor
			// 
			mainTextEditor.AllowCut = false;
			mainTextEditor.AllowPaste = false;
			mainTextEditor.AutoHeight = true;
			mainTextEditor.Location = new System.Drawing.Point(0, 0);
			mainTextEditor.Multiline = true;
			mainTextEditor.Name = "mainTextEditor";
			mainTextEditor.ReadOnly = true;
			mainTextEditor.Size = new System.Drawing.Size(384, 22);
			mainTextEditor.TabIndex = 1;
			mainTextEditor.TabStop = false;
			// 
			// contentPanel
			// 
			contentPanel.Controls.Add(okButton);
			contentPanel.Controls.Add(mainTextEditor);
			contentPanel.Cursor = Cursors.Default;
			contentPanel.Dock = DockStyle.Fill;
			contentPanel.Location = new System.Drawing.Point(20, 20);
			contentPanel.Name = "contentPanel";
			contentPanel.Size = new System.Drawing.Size(384, 239);
			contentPanel.TabIndex = 0;
			// 
			// CitaviTextMessageBox
			// 
			AcceptButton = okButton;
			ClientSize = new System.Drawing.Size(424, 269);
			Controls.Add(contentPanel);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "CitaviTextMessageBox";
			Padding = new Padding(20, 20, 20, 10);
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "Information";
			contentPanel.ResumeLayout(false);
			ResumeLayout(false);
		}
	}
}
