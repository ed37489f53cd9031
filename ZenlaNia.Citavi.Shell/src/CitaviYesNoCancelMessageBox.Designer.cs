using System.Drawing;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell;

partial class CitaviYesNoCancelMessageBox
{
	#region Windows Form Designer generated code

	/// <summary> 
	/// Required method for Designer support - do not modify 
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent()
	{
		descriptionEditor = new ZenlaNia.Controls.TextEditor();
		dontShowMessageAgainCheckBox = new ZenlaNia.Controls.CheckBox();
		cancelledButton = new ZenlaNia.Controls.Button();
		yesButton = new ZenlaNia.Controls.Button();
		noButton = new ZenlaNia.Controls.Button();
		buttonPanel1 = new ZenlaNia.Controls.ButtonPanel();
		buttonPanel1.SuspendLayout();
		SuspendLayout();
		// 
		// descriptionEditor
		// 
		descriptionEditor.AllowCut = false;
		descriptionEditor.AllowPaste = false;
		descriptionEditor.AllowZoom = false;
		descriptionEditor.AmbientBackColor = true;
		descriptionEditor.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
		descriptionEditor.AutoHeight = true;
		descriptionEditor.BorderStyle = ZenlaNia.Controls.BorderStyle.None;
		descriptionEditor.Cursor = Cursors.Arrow;
		descriptionEditor.DetectHiddenLinks = true;
		descriptionEditor.Location = new Point(9, 9);
		descriptionEditor.Multiline = true;
		descriptionEditor.Name = "descriptionEditor";
		descriptionEditor.ReadOnly = true;
		descriptionEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.WordExtended;
		descriptionEditor.ShowLinkTooltips = false;
		descriptionEditor.Size = new Size(554, 82);
		descriptionEditor.TabIndex = 1;
		// 
		// dontShowMessageAgainCheckBox
		// 
		dontShowMessageAgainCheckBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
		dontShowMessageAgainCheckBox.AutoSize = true;
		dontShowMessageAgainCheckBox.Location = new Point(9, 20);
		dontShowMessageAgainCheckBox.Margin = new Padding(0);
		dontShowMessageAgainCheckBox.Name = "dontShowMessageAgainCheckBox";
		dontShowMessageAgainCheckBox.Size = new Size(15, 14);
		dontShowMessageAgainCheckBox.TabIndex = 3;
		dontShowMessageAgainCheckBox.Visible = false;
		// 
		// cancelledButton
		// 
		cancelledButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		cancelledButton.DialogResult = DialogResult.Cancel;
		cancelledButton.Location = new Point(478, 15);
		cancelledButton.Name = "cancelledButton";
		cancelledButton.Size = new Size(85, 23);
		cancelledButton.TabIndex = 6;
		cancelledButton.Text = "Cancel";
		// 
		// yesButton
		// 
		yesButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		yesButton.DialogResult = DialogResult.Yes;
		yesButton.Location = new Point(292, 15);
		yesButton.Margin = new Padding(0);
		yesButton.Name = "yesButton";
		yesButton.Size = new Size(85, 23);
		yesButton.TabIndex = 5;
		yesButton.Text = "Yes";
		// 
		// noButton
		// 
		noButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		noButton.DialogResult = DialogResult.No;
		noButton.Location = new Point(384, 15);
		noButton.Margin = new Padding(0);
		noButton.Name = "noButton";
		noButton.Size = new Size(85, 23);
		noButton.TabIndex = 7;
		noButton.Text = "No";
		// 
		// buttonPanel1
		// 
		buttonPanel1.Controls.Add(cancelledButton);
		buttonPanel1.Controls.Add(dontShowMessageAgainCheckBox);
		buttonPanel1.Controls.Add(noButton);
		buttonPanel1.Controls.Add(yesButton);
		buttonPanel1.Dock = DockStyle.Bottom;
		buttonPanel1.Location = new Point(0, 106);
		buttonPanel1.Name = "buttonPanel1";
		buttonPanel1.Size = new Size(572, 47);
		buttonPanel1.TabIndex = 8;
		// 
		// CitaviYesNoCancelMessageBox
		// 
		AutoSize = true;
		ClientSize = new Size(572, 153);
		Controls.Add(buttonPanel1);
		Controls.Add(descriptionEditor);
		FormBorderStyle = FormBorderStyle.FixedDialog;
		MaximizeBox = false;
		MinimizeBox = false;
		Name = "CitaviYesNoCancelMessageBox";
		Text = "CitaviYesNoCancelMessageBox";
		buttonPanel1.ResumeLayout(false);
		buttonPanel1.PerformLayout();
		ResumeLayout(false);
	}

	#endregion

	private ZenlaNia.Controls.TextEditor descriptionEditor;
	private ZenlaNia.Controls.CheckBox dontShowMessageAgainCheckBox;
	private ZenlaNia.Controls.Button cancelledButton;
	private ZenlaNia.Controls.Button yesButton;
	private ZenlaNia.Controls.Button noButton;
	private ZenlaNia.Controls.ButtonPanel buttonPanel1;
}
