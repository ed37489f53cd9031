namespace ZenlaNia.Citavi.Shell
{
	partial class FindLicensedDatabasesDialog
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose (bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
			AddTransformer = null;
		}

		#region Windows Form Designer generated code

		private void InitializeComponent ()
		{
			Infragistics.Win.UltraWinTree.Override _override1 = new Infragistics.Win.UltraWinTree.Override();
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			this.helpBox = new ZenlaNia.Citavi.Shell.Controls.Help.CitaviHelpBox();
			this.paddingPanel = new System.Windows.Forms.Panel();
			this.titleLabel = new ZenlaNia.Controls.Label();
			this.transformerTree = new ZenlaNia.Controls.Tree();
			this.cancelledButton = new ZenlaNia.Controls.Button();
			this.addTransformerButton = new ZenlaNia.Controls.Button();
			this.paddingPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.transformerTree)).BeginInit();
			this.SuspendLayout();
			// 
			// helpBox
			// 
			this.helpBox.Dock = System.Windows.Forms.DockStyle.Right;
			this.helpBox.Location = new System.Drawing.Point(492, 0);
			this.helpBox.Margin = new System.Windows.Forms.Padding(0);
			this.helpBox.Name = "helpBox";
			this.helpBox.Size = new System.Drawing.Size(200, 466);
			this.helpBox.TabIndex = 7;
			// 
			// paddingPanel
			// 
			this.paddingPanel.Controls.Add(this.titleLabel);
			this.paddingPanel.Controls.Add(this.transformerTree);
			this.paddingPanel.Controls.Add(this.cancelledButton);
			this.paddingPanel.Controls.Add(this.addTransformerButton);
			this.paddingPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.paddingPanel.Location = new System.Drawing.Point(0, 0);
			this.paddingPanel.Name = "paddingPanel";
			this.paddingPanel.Padding = new System.Windows.Forms.Padding(20, 20, 20, 10);
			this.paddingPanel.Size = new System.Drawing.Size(492, 466);
			this.paddingPanel.TabIndex = 8;
			// 
			// titleLabel
			// 
			this.titleLabel.Location = new System.Drawing.Point(20, 20);
			this.titleLabel.Name = "titleLabel";
			this.titleLabel.Size = new System.Drawing.Size(333, 21);
			this.titleLabel.Style = ZenlaNia.Controls.LabelStyle.Title;
			this.titleLabel.TabIndex = 6;
			this.titleLabel.Text = "Die folgenden Datenbanken wurden gefunden:";
			// 
			// transformerTree
			// 
			this.transformerTree.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.transformerTree.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
			this.transformerTree.Location = new System.Drawing.Point(19, 54);
			this.transformerTree.Margin = new System.Windows.Forms.Padding(3, 3, 3, 10);
			this.transformerTree.Name = "transformerTree";
			this.transformerTree.NodeConnectorStyle = Infragistics.Win.UltraWinTree.NodeConnectorStyle.None;
			_override1.BorderStyleNode = Infragistics.Win.UIElementBorderStyle.None;
			appearance1.TextTrimming = Infragistics.Win.TextTrimming.Word;
			_override1.NodeAppearance = appearance1;
			_override1.NodeStyle = Infragistics.Win.UltraWinTree.NodeStyle.CheckBox;
			_override1.Sort = Infragistics.Win.UltraWinTree.SortType.Ascending;
			this.transformerTree.Override = _override1;
			this.transformerTree.ScrollBounds = Infragistics.Win.UltraWinTree.ScrollBounds.ScrollToFill;
			this.transformerTree.ShowRootLines = false;
			this.transformerTree.Size = new System.Drawing.Size(452, 369);
			this.transformerTree.TabIndex = 3;
			// 
			// cancelledButton
			// 
			this.cancelledButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.cancelledButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelledButton.Location = new System.Drawing.Point(386, 433);
			this.cancelledButton.Name = "cancelledButton";
			this.cancelledButton.Size = new System.Drawing.Size(85, 23);
			this.cancelledButton.TabIndex = 2;
			this.cancelledButton.Text = "Cancel";
			// 
			// addTransformerButton
			// 
			this.addTransformerButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.addTransformerButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.addTransformerButton.Enabled = false;
			this.addTransformerButton.Location = new System.Drawing.Point(295, 433);
			this.addTransformerButton.Name = "addTransformerButton";
			this.addTransformerButton.Size = new System.Drawing.Size(85, 23);
			this.addTransformerButton.TabIndex = 1;
			this.addTransformerButton.Text = "Hinzufügen";
			this.addTransformerButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// FindLicensedDatabasesDialog
			// 
			this.AcceptButton = this.addTransformerButton;
			this.CancelButton = this.cancelledButton;
			this.ClientSize = new System.Drawing.Size(692, 466);
			this.Controls.Add(this.paddingPanel);
			this.Controls.Add(this.helpBox);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(700, 500);
			this.Name = "FindLicensedDatabasesDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Citavi";
			this.paddingPanel.ResumeLayout(false);
			this.paddingPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.transformerTree)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion

		private ZenlaNia.Citavi.Shell.Controls.Help.CitaviHelpBox helpBox;
		private System.Windows.Forms.Panel paddingPanel;
		private ZenlaNia.Controls.Button cancelledButton;
		private ZenlaNia.Controls.Button addTransformerButton;
		private ZenlaNia.Controls.Tree transformerTree;
		private ZenlaNia.Controls.Label titleLabel;
	}
}
