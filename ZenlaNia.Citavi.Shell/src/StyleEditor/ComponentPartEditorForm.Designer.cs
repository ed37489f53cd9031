namespace ZenlaNia.Citavi.Shell.StyleEditor
{
	partial class ComponentPartEditorForm
	{
		private System.ComponentModel.IContainer components;
		private ComponentPartEditorControl mainComponentPartEditor;
		private System.Windows.Forms.Panel redrawPanel;
		private System.Windows.Forms.Panel redrawPanel_Fill_Panel;
		private ZenlaNia.Controls.Button okButton;
		private ZenlaNia.Controls.Button acceptButton;
		private ZenlaNia.Controls.Button cancelledButton;
		private ZenlaNia.Controls.ToolbarsManager toolbarsManager;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _ComponentPartEditorForm_Toolbars_Dock_Area_Left;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _ComponentPartEditorForm_Toolbars_Dock_Area_Right;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _ComponentPartEditorForm_Toolbars_Dock_Area_Top;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _ComponentPartEditorForm_Toolbars_Dock_Area_Bottom;

		protected override void Dispose(bool disposing)
		{
			if(disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar1 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("Standard");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Cut");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Copy");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Paste");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Delete");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ToolsMenu");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool5 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SaveAsXml");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool6 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Delete");
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool7 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Cut");
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool8 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Copy");
			Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool9 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Paste");
			Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ListTool listTool1 = new Infragistics.Win.UltraWinToolbars.ListTool("UICultures");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool2 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ToolsLanguage");
			Infragistics.Win.UltraWinToolbars.ListTool listTool2 = new Infragistics.Win.UltraWinToolbars.ListTool("UICultures");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool3 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ToolsMenu");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool4 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ToolsLanguage");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool10 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SaveAsXml");
			Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
			this.redrawPanel = new System.Windows.Forms.Panel();
			this.redrawPanel_Fill_Panel = new System.Windows.Forms.Panel();
			this.acceptButton = new ZenlaNia.Controls.Button();
			this.cancelledButton = new ZenlaNia.Controls.Button();
			this.okButton = new ZenlaNia.Controls.Button();
			this.mainComponentPartEditor = new ComponentPartEditorControl();
			this._ComponentPartEditorForm_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this.toolbarsManager = new ZenlaNia.Controls.ToolbarsManager(this.components);
			this._ComponentPartEditorForm_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._ComponentPartEditorForm_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._ComponentPartEditorForm_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this.redrawPanel.SuspendLayout();
			this.redrawPanel_Fill_Panel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.toolbarsManager)).BeginInit();
			this.SuspendLayout();
			// 
			// redrawPanel
			// 
			this.redrawPanel.Controls.Add(this.redrawPanel_Fill_Panel);
			this.redrawPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.redrawPanel.Location = new System.Drawing.Point(0, 27);
			this.redrawPanel.Name = "redrawPanel";
			this.redrawPanel.Size = new System.Drawing.Size(742, 515);
			this.redrawPanel.TabIndex = 0;
			// 
			// redrawPanel_Fill_Panel
			// 
			this.redrawPanel_Fill_Panel.BackColor = System.Drawing.SystemColors.Control;
			this.redrawPanel_Fill_Panel.Controls.Add(this.acceptButton);
			this.redrawPanel_Fill_Panel.Controls.Add(this.cancelledButton);
			this.redrawPanel_Fill_Panel.Controls.Add(this.okButton);
			this.redrawPanel_Fill_Panel.Controls.Add(this.mainComponentPartEditor);
			this.redrawPanel_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
			this.redrawPanel_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.redrawPanel_Fill_Panel.Location = new System.Drawing.Point(0, 0);
			this.redrawPanel_Fill_Panel.Name = "redrawPanel_Fill_Panel";
			this.redrawPanel_Fill_Panel.Padding = new System.Windows.Forms.Padding(0, 0, 0, 45);
			this.redrawPanel_Fill_Panel.Size = new System.Drawing.Size(742, 515);
			this.redrawPanel_Fill_Panel.TabIndex = 0;
			// 
			// acceptButton
			// 
			this.acceptButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.acceptButton.Location = new System.Drawing.Point(398, 482);
			this.acceptButton.Margin = new System.Windows.Forms.Padding(10, 10, 0, 10);
			this.acceptButton.Name = "acceptButton";
			this.acceptButton.Size = new System.Drawing.Size(105, 23);
			this.acceptButton.TabIndex = 1;
			this.acceptButton.Text = "�bernehmen";
			this.acceptButton.Click += new System.EventHandler(this.acceptButton_Click);
			// 
			// cancelledButton
			// 
			this.cancelledButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.cancelledButton.Location = new System.Drawing.Point(628, 482);
			this.cancelledButton.Margin = new System.Windows.Forms.Padding(10, 10, 0, 10);
			this.cancelledButton.Name = "cancelledButton";
			this.cancelledButton.Size = new System.Drawing.Size(105, 23);
			this.cancelledButton.TabIndex = 3;
			this.cancelledButton.Text = "Cancel";
			this.cancelledButton.Click += new System.EventHandler(this.cancelledButton_Click);
			// 
			// okButton
			// 
			this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.okButton.Location = new System.Drawing.Point(513, 482);
			this.okButton.Margin = new System.Windows.Forms.Padding(10, 10, 0, 10);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(105, 23);
			this.okButton.TabIndex = 2;
			this.okButton.Text = "OK";
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// mainComponentPartEditor
			// 
			this.mainComponentPartEditor.Dock = System.Windows.Forms.DockStyle.Fill;
			this.mainComponentPartEditor.Location = new System.Drawing.Point(0, 0);
			this.mainComponentPartEditor.MinimumSize = new System.Drawing.Size(400, 300);
			this.mainComponentPartEditor.Name = "mainComponentPartEditor";
			this.mainComponentPartEditor.Size = new System.Drawing.Size(742, 470);
			this.mainComponentPartEditor.TabIndex = 0;
			// 
			// _ComponentPartEditorForm_Toolbars_Dock_Area_Left
			// 
			this._ComponentPartEditorForm_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._ComponentPartEditorForm_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.White;
			this._ComponentPartEditorForm_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
			this._ComponentPartEditorForm_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
			this._ComponentPartEditorForm_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 27);
			this._ComponentPartEditorForm_Toolbars_Dock_Area_Left.Name = "_ComponentPartEditorForm_Toolbars_Dock_Area_Left";
			this._ComponentPartEditorForm_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 515);
			this._ComponentPartEditorForm_Toolbars_Dock_Area_Left.ToolbarsManager = this.toolbarsManager;
			// 
			// toolbarsManager
			// 
			this.toolbarsManager.DesignerFlags = 1;
			this.toolbarsManager.DockWithinContainer = this;
			this.toolbarsManager.DockWithinContainerBaseType = typeof(ZenlaNia.Controls.FormBase);
			this.toolbarsManager.ShowFullMenusDelay = 500;
			ultraToolbar1.DockedColumn = 0;
			ultraToolbar1.DockedRow = 0;
			buttonTool4.InstanceProps.IsFirstInGroup = true;
			buttonTool5.InstanceProps.IsFirstInGroup = true;
			ultraToolbar1.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
				buttonTool1,
				buttonTool2,
				buttonTool3,
				buttonTool4,
				popupMenuTool1,
				buttonTool5});
			ultraToolbar1.Text = "Standard";
			this.toolbarsManager.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
				ultraToolbar1});
			appearance1.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Delete;
			buttonTool6.SharedPropsInternal.AppearancesSmall.Appearance = appearance1;
			buttonTool6.SharedPropsInternal.Caption = "Delete";
			buttonTool6.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.Del;
			appearance2.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Cut;
			buttonTool7.SharedPropsInternal.AppearancesSmall.Appearance = appearance2;
			buttonTool7.SharedPropsInternal.Caption = "Cut";
			buttonTool7.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlX;
			appearance3.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Copy;
			buttonTool8.SharedPropsInternal.AppearancesSmall.Appearance = appearance3;
			buttonTool8.SharedPropsInternal.Caption = "Copy";
			buttonTool8.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlC;
			appearance4.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Paste;
			buttonTool9.SharedPropsInternal.AppearancesSmall.Appearance = appearance4;
			buttonTool9.SharedPropsInternal.Caption = "Paste";
			buttonTool9.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlV;
			listTool1.SharedPropsInternal.Caption = "UICultures";
			listTool1.SharedPropsInternal.Visible = false;
			popupMenuTool2.SharedPropsInternal.Caption = "ToolsLanguage";
			popupMenuTool2.SharedPropsInternal.Visible = false;
			popupMenuTool2.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
				listTool2});
			popupMenuTool3.SharedPropsInternal.Caption = "ToolsMenu";
			popupMenuTool3.SharedPropsInternal.Visible = false;
			popupMenuTool3.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
				popupMenuTool4});
			appearance5.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Export2;
			buttonTool10.SharedPropsInternal.AppearancesSmall.Appearance = appearance5;
			buttonTool10.SharedPropsInternal.Caption = "SaveAsXml";
			buttonTool10.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
			this.toolbarsManager.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
				buttonTool6,
				buttonTool7,
				buttonTool8,
				buttonTool9,
				listTool1,
				popupMenuTool2,
				popupMenuTool3,
				buttonTool10});
			// 
			// _ComponentPartEditorForm_Toolbars_Dock_Area_Right
			// 
			this._ComponentPartEditorForm_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._ComponentPartEditorForm_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.White;
			this._ComponentPartEditorForm_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
			this._ComponentPartEditorForm_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
			this._ComponentPartEditorForm_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(742, 27);
			this._ComponentPartEditorForm_Toolbars_Dock_Area_Right.Name = "_ComponentPartEditorForm_Toolbars_Dock_Area_Right";
			this._ComponentPartEditorForm_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 515);
			this._ComponentPartEditorForm_Toolbars_Dock_Area_Right.ToolbarsManager = this.toolbarsManager;
			// 
			// _ComponentPartEditorForm_Toolbars_Dock_Area_Top
			// 
			this._ComponentPartEditorForm_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._ComponentPartEditorForm_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.White;
			this._ComponentPartEditorForm_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
			this._ComponentPartEditorForm_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
			this._ComponentPartEditorForm_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
			this._ComponentPartEditorForm_Toolbars_Dock_Area_Top.Name = "_ComponentPartEditorForm_Toolbars_Dock_Area_Top";
			this._ComponentPartEditorForm_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(742, 27);
			this._ComponentPartEditorForm_Toolbars_Dock_Area_Top.ToolbarsManager = this.toolbarsManager;
			// 
			// _ComponentPartEditorForm_Toolbars_Dock_Area_Bottom
			// 
			this._ComponentPartEditorForm_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._ComponentPartEditorForm_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.White;
			this._ComponentPartEditorForm_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
			this._ComponentPartEditorForm_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
			this._ComponentPartEditorForm_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 542);
			this._ComponentPartEditorForm_Toolbars_Dock_Area_Bottom.Name = "_ComponentPartEditorForm_Toolbars_Dock_Area_Bottom";
			this._ComponentPartEditorForm_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(742, 0);
			this._ComponentPartEditorForm_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.toolbarsManager;
			// 
			// ComponentPartEditorForm
			// 
			this.ClientSize = new System.Drawing.Size(742, 542);
			this.Controls.Add(this.redrawPanel);
			this.Controls.Add(this._ComponentPartEditorForm_Toolbars_Dock_Area_Left);
			this.Controls.Add(this._ComponentPartEditorForm_Toolbars_Dock_Area_Right);
			this.Controls.Add(this._ComponentPartEditorForm_Toolbars_Dock_Area_Bottom);
			this.Controls.Add(this._ComponentPartEditorForm_Toolbars_Dock_Area_Top);
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(550, 550);
			this.Name = "ComponentPartEditorForm";
			this.Text = "Komponenten-Editor";
			this.redrawPanel.ResumeLayout(false);
			this.redrawPanel_Fill_Panel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.toolbarsManager)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion
	}
}
