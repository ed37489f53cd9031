using ZenlaNia.Controls;
using System.Drawing;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell
{
  partial class TransformerFavoriteDialogEx
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (components != null)
          components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      Infragistics.Win.UltraWinTree.Override _Override1 = new Infragistics.Win.UltraWinTree.Override();
      Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
      this.countLabel = new ZenlaNia.Controls.Label();
      this.transformerTree = new ZenlaNia.Controls.Tree();
      this.availableLabel = new ZenlaNia.Controls.Label();
      this.searchTextEditor = new ZenlaNia.Controls.TextEditor();
      this.criteriaLabel = new ZenlaNia.Controls.Label();
      this.cultureTextEditor = new ZenlaNia.Controls.TextEditor();
      this.cultureLabel = new ZenlaNia.Controls.Label();
      this.nothingFoundLabel = new ZenlaNia.Controls.Label();
      this.closeButton = new ZenlaNia.Controls.Button();
      this.applyButton = new ZenlaNia.Controls.Button();
      this.contentPanel = new System.Windows.Forms.Panel();
      this.titleLabel = new ZenlaNia.Controls.Label();
      this.searchLabel = new ZenlaNia.Controls.Label();
      ((System.ComponentModel.ISupportInitialize)(this.transformerTree)).BeginInit();
      this.contentPanel.SuspendLayout();
      this.SuspendLayout();
      // 
      // countLabel
      // 
      this.countLabel.AutoSize = false;
      this.countLabel.Location = new System.Drawing.Point(40, 48);
      this.countLabel.Name = "countLabel";
      this.countLabel.Size = new System.Drawing.Size(345, 15);
      this.countLabel.TabIndex = 23;
      // 
      // transformerTree
      // 
      this.transformerTree.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.transformerTree.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
      this.transformerTree.DrawsFocusRect = Infragistics.Win.DefaultableBoolean.False;
      this.transformerTree.ExpansionIndicatorImageCollapsed = global::ZenlaNia.Citavi.Shell.Properties.Resources.TriangleClosed;
      this.transformerTree.ExpansionIndicatorImageCollapsedHotTracked = global::ZenlaNia.Citavi.Shell.Properties.Resources.TriangleClosedHover;
      this.transformerTree.ExpansionIndicatorImageExpanded = global::ZenlaNia.Citavi.Shell.Properties.Resources.TriangleOpen;
      this.transformerTree.ExpansionIndicatorImageExpandedHotTracked = global::ZenlaNia.Citavi.Shell.Properties.Resources.TriangleOpenHover;
      this.transformerTree.ExpansionIndicatorSize = new System.Drawing.Size(16, 16);
      this.transformerTree.ImageTransparentColor = System.Drawing.Color.Transparent;
      this.transformerTree.Location = new System.Drawing.Point(40, 166);
      this.transformerTree.Margin = new System.Windows.Forms.Padding(0, 0, 0, 10);
      this.transformerTree.Name = "transformerTree";
      _Override1.AllowCopy = Infragistics.Win.DefaultableBoolean.False;
      _Override1.AllowCut = Infragistics.Win.DefaultableBoolean.False;
      _Override1.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
      _Override1.AllowPaste = Infragistics.Win.DefaultableBoolean.False;
      _Override1.BorderStyleNode = Infragistics.Win.UIElementBorderStyle.None;
      appearance1.TextTrimming = Infragistics.Win.TextTrimming.Word;
      _Override1.NodeAppearance = appearance1;
      _Override1.NodeStyle = Infragistics.Win.UltraWinTree.NodeStyle.CheckBox;
      _Override1.ReserveImageSpace = Infragistics.Win.DefaultableBoolean.True;
      appearance2.BackColor = System.Drawing.Color.Transparent;
      appearance2.ForeColor = System.Drawing.Color.Black;
      _Override1.SelectedNodeAppearance = appearance2;
      _Override1.SelectionType = Infragistics.Win.UltraWinTree.SelectType.None;
      _Override1.Sort = Infragistics.Win.UltraWinTree.SortType.Ascending;
      this.transformerTree.Override = _Override1;
      this.transformerTree.Scrollable = Infragistics.Win.UltraWinTree.Scrollbar.Basic;
      this.transformerTree.ScrollBounds = Infragistics.Win.UltraWinTree.ScrollBounds.None;
      this.transformerTree.ShowLines = false;
      this.transformerTree.ShowRootLines = false;
      this.transformerTree.Size = new System.Drawing.Size(374, 232);
      this.transformerTree.TabIndex = 4;
      // 
      // availableLabel
      // 
      this.availableLabel.Location = new System.Drawing.Point(20, 141);
      this.availableLabel.Name = "availableLabel";
      this.availableLabel.Size = new System.Drawing.Size(62, 15);
      this.availableLabel.TabIndex = 13;
      this.availableLabel.Text = "Found:";
      // 
      // searchTextEditor
      // 
      this.searchTextEditor.AllowCut = false;
      this.searchTextEditor.AllowZoom = false;
      this.searchTextEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.searchTextEditor.Cursor = System.Windows.Forms.Cursors.IBeam;
      this.searchTextEditor.DropDownAutoWidth = false;
      this.searchTextEditor.Label = this.criteriaLabel;
      this.searchTextEditor.Location = new System.Drawing.Point(144, 92);
      this.searchTextEditor.Name = "searchTextEditor";
      this.searchTextEditor.Size = new System.Drawing.Size(270, 21);
      this.searchTextEditor.TabIndex = 0;
      this.searchTextEditor.TextChanged += new System.EventHandler(this.searchTextEditor_TextChanged);
      // 
      // criteriaLabel
      // 
      this.criteriaLabel.Location = new System.Drawing.Point(40, 94);
      this.criteriaLabel.Name = "criteriaLabel";
      this.criteriaLabel.Size = new System.Drawing.Size(42, 15);
      this.criteriaLabel.TabIndex = 19;
      this.criteriaLabel.Text = "Name:";
      // 
      // cultureTextEditor
      // 
      this.cultureTextEditor.AllowCut = false;
      this.cultureTextEditor.AllowPaste = false;
      this.cultureTextEditor.AllowUndo = false;
      this.cultureTextEditor.AllowZoom = false;
      this.cultureTextEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.cultureTextEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
      this.cultureTextEditor.DropDownAutoWidth = false;
      this.cultureTextEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.DropDownList;
      this.cultureTextEditor.Label = this.cultureLabel;
      this.cultureTextEditor.Location = new System.Drawing.Point(144, 112);
      this.cultureTextEditor.Name = "cultureTextEditor";
      this.cultureTextEditor.ReadOnly = true;
      this.cultureTextEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.OneOrMore;
      this.cultureTextEditor.Size = new System.Drawing.Size(270, 21);
      this.cultureTextEditor.TabIndex = 2;
      this.cultureTextEditor.TextChanged += new System.EventHandler(this.searchTextEditor_TextChanged);
      // 
      // cultureLabel
      // 
      this.cultureLabel.Location = new System.Drawing.Point(40, 114);
      this.cultureLabel.Name = "cultureLabel";
      this.cultureLabel.Size = new System.Drawing.Size(36, 15);
      this.cultureLabel.TabIndex = 21;
      this.cultureLabel.Text = "Country:";
      // 
      // nothingFoundLabel
      // 
      this.nothingFoundLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.nothingFoundLabel.AutoSize = false;
      this.nothingFoundLabel.Location = new System.Drawing.Point(52, 255);
      this.nothingFoundLabel.Name = "nothingFoundLabel";
      this.nothingFoundLabel.Size = new System.Drawing.Size(344, 51);
      this.nothingFoundLabel.TabIndex = 25;
      this.nothingFoundLabel.Text = "No results were found for these criteria.";
      this.nothingFoundLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      this.nothingFoundLabel.Visible = false;
      // 
      // closeButton
      // 
      this.closeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.closeButton.Location = new System.Drawing.Point(314, 408);
      this.closeButton.Name = "closeButton";
      this.closeButton.Size = new System.Drawing.Size(100, 23);
      this.closeButton.TabIndex = 6;
      this.closeButton.Text = "Close";
      // 
      // applyButton
      // 
      this.applyButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.applyButton.Location = new System.Drawing.Point(208, 408);
      this.applyButton.Name = "applyButton";
      this.applyButton.Size = new System.Drawing.Size(100, 23);
      this.applyButton.TabIndex = 5;
      this.applyButton.Text = "Add";
      this.applyButton.Click += new System.EventHandler(this.applyButton_Click);
      // 
      // contentPanel
      // 
      this.contentPanel.Controls.Add(this.titleLabel);
      this.contentPanel.Controls.Add(this.searchLabel);
      this.contentPanel.Controls.Add(this.applyButton);
      this.contentPanel.Controls.Add(this.closeButton);
      this.contentPanel.Controls.Add(this.nothingFoundLabel);
      this.contentPanel.Controls.Add(this.countLabel);
      this.contentPanel.Controls.Add(this.transformerTree);
      this.contentPanel.Controls.Add(this.availableLabel);
      this.contentPanel.Controls.Add(this.searchTextEditor);
      this.contentPanel.Controls.Add(this.criteriaLabel);
      this.contentPanel.Controls.Add(this.cultureTextEditor);
      this.contentPanel.Controls.Add(this.cultureLabel);
      this.contentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
      this.contentPanel.Location = new System.Drawing.Point(0, 0);
      this.contentPanel.Margin = new System.Windows.Forms.Padding(0);
      this.contentPanel.Name = "contentPanel";
      this.contentPanel.Padding = new System.Windows.Forms.Padding(20, 20, 20, 10);
      this.contentPanel.Size = new System.Drawing.Size(434, 441);
      this.contentPanel.TabIndex = 0;
      // 
      // titleLabel
      // 
      this.titleLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.titleLabel.Location = new System.Drawing.Point(20, 20);
      this.titleLabel.Name = "titleLabel";
      this.titleLabel.Size = new System.Drawing.Size(95, 21);
      this.titleLabel.Style = ZenlaNia.Controls.LabelStyle.TitleLabel;
      this.titleLabel.TabIndex = 28;
      this.titleLabel.Text = "Add transformer";
      // 
      // searchLabel
      // 
      this.searchLabel.Location = new System.Drawing.Point(20, 70);
      this.searchLabel.Name = "searchLabel";
      this.searchLabel.Size = new System.Drawing.Size(49, 15);
      this.searchLabel.TabIndex = 26;
      this.searchLabel.Text = "Search:";
      // 
      // TransformerFavoriteDialogEx
      // 
      this.AcceptButton = this.applyButton;
      this.CancelButton = this.closeButton;
      this.ClientSize = new System.Drawing.Size(434, 441);
      this.Controls.Add(this.contentPanel);
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.MinimumSize = new System.Drawing.Size(450, 480);
      this.Name = "TransformerFavoriteDialogEx";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Add transformer";
      ((System.ComponentModel.ISupportInitialize)(this.transformerTree)).EndInit();
      this.contentPanel.ResumeLayout(false);
      this.contentPanel.PerformLayout();
      this.ResumeLayout(false);

    }
    #endregion

    private ZenlaNia.Controls.Label countLabel;
    private ZenlaNia.Controls.Tree transformerTree;
    private ZenlaNia.Controls.Label availableLabel;
    private ZenlaNia.Controls.TextEditor searchTextEditor;
    private ZenlaNia.Controls.Label criteriaLabel;
    private ZenlaNia.Controls.TextEditor cultureTextEditor;
    private ZenlaNia.Controls.Label cultureLabel;
    private ZenlaNia.Controls.Label nothingFoundLabel;
    private ZenlaNia.Controls.Button closeButton;
    private ZenlaNia.Controls.Button applyButton;
    private ZenlaNia.Controls.Label searchLabel;
    private ZenlaNia.Controls.Label titleLabel;
    private Panel contentPanel;
  }
}
