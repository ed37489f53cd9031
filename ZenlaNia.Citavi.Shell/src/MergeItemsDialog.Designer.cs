namespace ZenlaNia.Citavi.Shell
{
  partial class MergeItemsDialog
  {
    #region Windows Form Designer generated code

    private void InitializeComponent()
    {
      this.firstItemLabel = new ZenlaNia.Controls.Label();
      this.firstItemEditor = new ZenlaNia.Controls.TextEditor();
      this.cancelledButton = new ZenlaNia.Controls.Button();
      this.okButton = new ZenlaNia.Controls.Button();
      this.contentPanel = new System.Windows.Forms.Panel();
      this.secondItemRadioButton = new ZenlaNia.Controls.RadioButton();
      this.firstItemRadioButton = new ZenlaNia.Controls.RadioButton();
      this.secondItemLabel = new ZenlaNia.Controls.Label();
      this.mergeCategoriesInformationLabel = new ZenlaNia.Controls.Label();
      this.titleLabel = new ZenlaNia.Controls.Label();
      this.secondItemEditor = new ZenlaNia.Controls.TextEditor();
      this.mergeToLabel = new ZenlaNia.Controls.Label();
      this.contentPanel.SuspendLayout();
      this.SuspendLayout();
      // 
      // firstItemLabel
      // 
      this.firstItemLabel.Location = new System.Drawing.Point(0, 53);
      this.firstItemLabel.Name = "firstItemLabel";
      this.firstItemLabel.Size = new System.Drawing.Size(43, 15);
      this.firstItemLabel.TabIndex = 1;
      this.firstItemLabel.Text = "Item 1:";
      // 
      // firstItemEditor
      // 
      this.firstItemEditor.AllowCut = false;
      this.firstItemEditor.AllowPaste = false;
      this.firstItemEditor.AllowUndo = false;
      this.firstItemEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
      this.firstItemEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
      this.firstItemEditor.DropDownAutoWidth = false;
      this.firstItemEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.DropDownList;
      this.firstItemEditor.Location = new System.Drawing.Point(150, 50);
      this.firstItemEditor.MaxLength = 50;
      this.firstItemEditor.Name = "firstItemEditor";
      this.firstItemEditor.ReadOnly = true;
      this.firstItemEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.One;
      this.firstItemEditor.Size = new System.Drawing.Size(405, 21);
      this.firstItemEditor.TabIndex = 2;
      this.firstItemEditor.AutoCompleted += new System.EventHandler(this.firstItemEditor_AutoCompleted);
      // 
      // cancelledButton
      // 
      this.cancelledButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.cancelledButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.cancelledButton.Location = new System.Drawing.Point(470, 175);
      this.cancelledButton.Name = "cancelledButton";
      this.cancelledButton.Size = new System.Drawing.Size(85, 23);
      this.cancelledButton.TabIndex = 8;
      this.cancelledButton.Text = "Cancel";
      // 
      // okButton
      // 
      this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.okButton.Enabled = false;
      this.okButton.Location = new System.Drawing.Point(379, 175);
      this.okButton.Name = "okButton";
      this.okButton.Size = new System.Drawing.Size(85, 23);
      this.okButton.TabIndex = 7;
      this.okButton.Text = "OK";
      this.okButton.Click += new System.EventHandler(this.okButton_Click);
      // 
      // contentPanel
      // 
      this.contentPanel.Controls.Add(this.secondItemRadioButton);
      this.contentPanel.Controls.Add(this.firstItemRadioButton);
      this.contentPanel.Controls.Add(this.mergeToLabel);
      this.contentPanel.Controls.Add(this.secondItemLabel);
      this.contentPanel.Controls.Add(this.mergeCategoriesInformationLabel);
      this.contentPanel.Controls.Add(this.titleLabel);
      this.contentPanel.Controls.Add(this.firstItemLabel);
      this.contentPanel.Controls.Add(this.secondItemEditor);
      this.contentPanel.Controls.Add(this.firstItemEditor);
      this.contentPanel.Controls.Add(this.cancelledButton);
      this.contentPanel.Controls.Add(this.okButton);
      this.contentPanel.Cursor = System.Windows.Forms.Cursors.Default;
      this.contentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
      this.contentPanel.Location = new System.Drawing.Point(20, 20);
      this.contentPanel.Margin = new System.Windows.Forms.Padding(0);
      this.contentPanel.Name = "contentPanel";
      this.contentPanel.Size = new System.Drawing.Size(555, 250);
      this.contentPanel.TabIndex = 0;
      // 
      // secondItemRadioButton
      // 
      this.secondItemRadioButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
      this.secondItemRadioButton.AutoEllipsis = true;
      this.secondItemRadioButton.Location = new System.Drawing.Point(150, 135);
      this.secondItemRadioButton.Name = "secondItemRadioButton";
      this.secondItemRadioButton.Size = new System.Drawing.Size(405, 19);
      this.secondItemRadioButton.TabIndex = 6;
      this.secondItemRadioButton.TabStop = true;
      this.secondItemRadioButton.Text = "radioButton1";
      this.secondItemRadioButton.MouseClick += new System.Windows.Forms.MouseEventHandler(this.secondItemRadioButton_MouseClick);
      // 
      // firstItemRadioButton
      // 
      this.firstItemRadioButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
      this.firstItemRadioButton.AutoEllipsis = true;
      this.firstItemRadioButton.Location = new System.Drawing.Point(150, 110);
      this.firstItemRadioButton.Name = "firstItemRadioButton";
      this.firstItemRadioButton.Size = new System.Drawing.Size(405, 19);
      this.firstItemRadioButton.TabIndex = 5;
      this.firstItemRadioButton.TabStop = true;
      this.firstItemRadioButton.Text = "radioButton1";
      this.firstItemRadioButton.MouseClick += new System.Windows.Forms.MouseEventHandler(this.firstItemRadioButton_MouseClick);
      // 
      // secondItemLabel
      // 
      this.secondItemLabel.Location = new System.Drawing.Point(0, 73);
      this.secondItemLabel.Name = "secondItemLabel";
      this.secondItemLabel.Size = new System.Drawing.Size(43, 15);
      this.secondItemLabel.TabIndex = 3;
      this.secondItemLabel.Text = "Item 2:";
      // 
      // mergeCategoriesInformationLabel
      // 
      this.mergeCategoriesInformationLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
      this.mergeCategoriesInformationLabel.AutoSize = false;
      this.mergeCategoriesInformationLabel.Location = new System.Drawing.Point(0, 212);
      this.mergeCategoriesInformationLabel.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
      this.mergeCategoriesInformationLabel.Name = "mergeCategoriesInformationLabel";
      this.mergeCategoriesInformationLabel.Size = new System.Drawing.Size(555, 30);
      this.mergeCategoriesInformationLabel.TabIndex = 9;
      this.mergeCategoriesInformationLabel.Text = "Hinweis: Sie können Kategorien auch zusammenführen, indem Sie im Kategorienbaum einen Eintrag bei gedrückter ALT-Taste auf einen anderen Eintrag ziehen.";
      // 
      // titleLabel
      // 
      this.titleLabel.Location = new System.Drawing.Point(0, 0);
      this.titleLabel.Name = "titleLabel";
      this.titleLabel.Size = new System.Drawing.Size(134, 21);
      this.titleLabel.Style = ZenlaNia.Controls.LabelStyle.Title;
      this.titleLabel.TabIndex = 0;
      this.titleLabel.Text = "Zusammenführen";
      // 
      // secondItemEditor
      // 
      this.secondItemEditor.AllowCut = false;
      this.secondItemEditor.AllowPaste = false;
      this.secondItemEditor.AllowUndo = false;
      this.secondItemEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
      this.secondItemEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
      this.secondItemEditor.DropDownAutoWidth = false;
      this.secondItemEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.DropDownList;
      this.secondItemEditor.EnterBehavior = ZenlaNia.Controls.TextEditorEnterBehavior.AcceptButton;
      this.secondItemEditor.Location = new System.Drawing.Point(150, 70);
      this.secondItemEditor.MaxLength = 50;
      this.secondItemEditor.Name = "secondItemEditor";
      this.secondItemEditor.ReadOnly = true;
      this.secondItemEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.One;
      this.secondItemEditor.Size = new System.Drawing.Size(405, 21);
      this.secondItemEditor.TabIndex = 4;
      this.secondItemEditor.AutoCompleted += new System.EventHandler(this.secondItemEditor_AutoCompleted);
      // 
      // mergeToLabel
      // 
      this.mergeToLabel.Location = new System.Drawing.Point(0, 112);
      this.mergeToLabel.Name = "mergeToLabel";
      this.mergeToLabel.Size = new System.Drawing.Size(136, 15);
      this.mergeToLabel.TabIndex = 3;
      this.mergeToLabel.Text = "Zusammenführen unter:";
      // 
      // MergeItemsDialog
      // 
      this.AcceptButton = this.okButton;
      this.CancelButton = this.cancelledButton;
      this.ClientSize = new System.Drawing.Size(595, 280);
      this.Controls.Add(this.contentPanel);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "MergeItemsDialog";
      this.Padding = new System.Windows.Forms.Padding(20, 20, 20, 10);
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Zusammenführen";
      this.contentPanel.ResumeLayout(false);
      this.contentPanel.PerformLayout();
      this.ResumeLayout(false);
    }

    #endregion

    private ZenlaNia.Controls.Label firstItemLabel;
    private ZenlaNia.Controls.TextEditor firstItemEditor;
    private ZenlaNia.Controls.Button cancelledButton;
    private ZenlaNia.Controls.Button okButton;
    private System.Windows.Forms.Panel contentPanel;
    private ZenlaNia.Controls.RadioButton secondItemRadioButton;
    private ZenlaNia.Controls.RadioButton firstItemRadioButton;
    private ZenlaNia.Controls.Label secondItemLabel;
    private ZenlaNia.Controls.TextEditor secondItemEditor;
    private ZenlaNia.Controls.Label titleLabel;
    private ZenlaNia.Controls.Label mergeCategoriesInformationLabel;
    private ZenlaNia.Controls.Label mergeToLabel;
  }
}
