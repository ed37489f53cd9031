namespace ZenlaNia.Citavi.Shell {
    
    
    /// <summary>
    /// Represents the <see cref="CustomizeOverviewForm" />.
    /// </summary>
    public partial class CustomizeOverviewForm : ZenlaNia.Citavi.Shell.ProjectShellForm {
        
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        #region Windows Form Designer generated code
        
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Windows Forms Designer", "2010")]
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance30 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.UltraToolbar Standard = new Infragistics.Win.UltraWinToolbars.UltraToolbar("Standard");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("MoveUp");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("MoveDown");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool6 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Reset");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("MoveUp");
            Infragistics.Win.Appearance appearance31 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("MoveDown");
            Infragistics.Win.Appearance appearance32 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool5 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Reset");
            Infragistics.Win.Appearance appearance33 = new Infragistics.Win.Appearance();
            this.paddingPanel = new System.Windows.Forms.Panel();
            this.layoutEditorPanel = new System.Windows.Forms.Panel();
            this.compositionEditor = new ZenlaNia.Citavi.Shell.Controls.SmartRepeaters.BibliographyCompositionEditor();
            this._layoutEditorPanel_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.toolbarsManager = new ZenlaNia.Controls.ToolbarsManager(this.components);
            this._layoutEditorPanel_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._layoutEditorPanel_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._layoutEditorPanel_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.titleLabel = new ZenlaNia.Controls.Label();
            this.helpBox = new ZenlaNia.Citavi.Shell.Controls.Help.CitaviHelpBox();
            this.paddingPanel.SuspendLayout();
            this.layoutEditorPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.toolbarsManager)).BeginInit();
            this.SuspendLayout();
            // 
            // paddingPanel
            // 
            this.paddingPanel.Controls.Add(this.layoutEditorPanel);
            this.paddingPanel.Controls.Add(this.titleLabel);
            this.paddingPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.paddingPanel.Location = new System.Drawing.Point(0, 0);
            this.paddingPanel.Name = "paddingPanel";
            this.paddingPanel.Padding = new System.Windows.Forms.Padding(20, 60, 20, 20);
            this.paddingPanel.Size = new System.Drawing.Size(424, 436);
            this.paddingPanel.TabIndex = 0;
            // 
            // layoutEditorPanel
            // 
            this.layoutEditorPanel.Controls.Add(this.compositionEditor);
            this.layoutEditorPanel.Controls.Add(this._layoutEditorPanel_Toolbars_Dock_Area_Left);
            this.layoutEditorPanel.Controls.Add(this._layoutEditorPanel_Toolbars_Dock_Area_Right);
            this.layoutEditorPanel.Controls.Add(this._layoutEditorPanel_Toolbars_Dock_Area_Top);
            this.layoutEditorPanel.Controls.Add(this._layoutEditorPanel_Toolbars_Dock_Area_Bottom);
            this.layoutEditorPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutEditorPanel.Location = new System.Drawing.Point(20, 60);
            this.layoutEditorPanel.Name = "layoutEditorPanel";
            this.layoutEditorPanel.Size = new System.Drawing.Size(384, 356);
            this.layoutEditorPanel.TabIndex = 1;
            // 
            // compositionEditor
            // 
            this.compositionEditor.AllowDrop = true;
            this.compositionEditor.AutoScroll = true;
            this.compositionEditor.BackColor = System.Drawing.Color.White;
            this.compositionEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.compositionEditor.Location = new System.Drawing.Point(0, 25);
            this.compositionEditor.Margin = new System.Windows.Forms.Padding(0);
            this.compositionEditor.Name = "compositionEditor";
            this.compositionEditor.Padding = new System.Windows.Forms.Padding(1);
            this.compositionEditor.Size = new System.Drawing.Size(384, 331);
            this.compositionEditor.TabIndex = 0;
            this.compositionEditor.SelectionChanged += new System.EventHandler(this.compositionEditor_SelectionChanged);
            // 
            // _layoutEditorPanel_Toolbars_Dock_Area_Left
            // 
            this._layoutEditorPanel_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._layoutEditorPanel_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.White;
            this._layoutEditorPanel_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this._layoutEditorPanel_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._layoutEditorPanel_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 25);
            this._layoutEditorPanel_Toolbars_Dock_Area_Left.Name = "_layoutEditorPanel_Toolbars_Dock_Area_Left";
            this._layoutEditorPanel_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 331);
            this._layoutEditorPanel_Toolbars_Dock_Area_Left.ToolbarsManager = this.toolbarsManager;
            // 
            // toolbarsManager
            // 
            this.toolbarsManager.DesignerFlags = 1;
            this.toolbarsManager.DockWithinContainer = this.layoutEditorPanel;
            this.toolbarsManager.InheritColorScheme = false;
            appearance30.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(237)))), ((int)(((byte)(237)))));
            this.toolbarsManager.MenuSettings.IconAreaAppearance = appearance30;
            this.toolbarsManager.ShowFullMenusDelay = 500;
            Standard.DockedColumn = 0;
            Standard.DockedRow = 0;
            buttonTool1.InstanceProps.IsFirstInGroup = true;
            Standard.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool1,
            buttonTool2,
            buttonTool6});
            this.toolbarsManager.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            Standard});
            this.toolbarsManager.ToolbarSettings.ToolDisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageOnlyOnToolbars;
            appearance31.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.ArrowBlueUp;
            buttonTool3.SharedPropsInternal.AppearancesSmall.Appearance = appearance31;
            buttonTool3.SharedPropsInternal.Caption = "MoveUp";
            appearance32.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.ArrowBlueDown;
            buttonTool4.SharedPropsInternal.AppearancesSmall.Appearance = appearance32;
            buttonTool4.SharedPropsInternal.Caption = "MoveDown";
            appearance33.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Undo;
            buttonTool5.SharedPropsInternal.AppearancesSmall.Appearance = appearance33;
            buttonTool5.SharedPropsInternal.Caption = "Reset";
            this.toolbarsManager.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool3,
            buttonTool4,
            buttonTool5});
            // 
            // _layoutEditorPanel_Toolbars_Dock_Area_Right
            // 
            this._layoutEditorPanel_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._layoutEditorPanel_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.White;
            this._layoutEditorPanel_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this._layoutEditorPanel_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._layoutEditorPanel_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(384, 25);
            this._layoutEditorPanel_Toolbars_Dock_Area_Right.Name = "_layoutEditorPanel_Toolbars_Dock_Area_Right";
            this._layoutEditorPanel_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 331);
            this._layoutEditorPanel_Toolbars_Dock_Area_Right.ToolbarsManager = this.toolbarsManager;
            // 
            // _layoutEditorPanel_Toolbars_Dock_Area_Top
            // 
            this._layoutEditorPanel_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._layoutEditorPanel_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.White;
            this._layoutEditorPanel_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this._layoutEditorPanel_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._layoutEditorPanel_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._layoutEditorPanel_Toolbars_Dock_Area_Top.Name = "_layoutEditorPanel_Toolbars_Dock_Area_Top";
            this._layoutEditorPanel_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(384, 25);
            this._layoutEditorPanel_Toolbars_Dock_Area_Top.ToolbarsManager = this.toolbarsManager;
            // 
            // _layoutEditorPanel_Toolbars_Dock_Area_Bottom
            // 
            this._layoutEditorPanel_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._layoutEditorPanel_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.White;
            this._layoutEditorPanel_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._layoutEditorPanel_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._layoutEditorPanel_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 356);
            this._layoutEditorPanel_Toolbars_Dock_Area_Bottom.Name = "_layoutEditorPanel_Toolbars_Dock_Area_Bottom";
            this._layoutEditorPanel_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(384, 0);
            this._layoutEditorPanel_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.toolbarsManager;
            // 
            // titleLabel
            // 
            this.titleLabel.Location = new System.Drawing.Point(20, 20);
            this.titleLabel.Name = "titleLabel";
            this.titleLabel.Size = new System.Drawing.Size(145, 21);
            this.titleLabel.Style = ZenlaNia.Controls.LabelStyle.Header;
            this.titleLabel.TabIndex = 0;
            this.titleLabel.Text = "Übersicht anpassen";
            // 
            // helpBox
            // 
            this.helpBox.Dock = System.Windows.Forms.DockStyle.Right;
            this.helpBox.Location = new System.Drawing.Point(424, 0);
            this.helpBox.Margin = new System.Windows.Forms.Padding(0);
            this.helpBox.Name = "helpBox";
            this.helpBox.Size = new System.Drawing.Size(200, 436);
            this.helpBox.TabIndex = 1;
            // 
            // CustomizeOverviewForm
            // 
            this.ClientSize = new System.Drawing.Size(624, 436);
            this.Controls.Add(this.paddingPanel);
            this.Controls.Add(this.helpBox);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CustomizeOverviewForm";
            this.ShowInTaskbar = false;
            this.StaticHelpContext = ZenlaNia.Citavi.HelpContext.CustomizeOverview;
            this.Text = "Übersicht anpassen";
            this.paddingPanel.ResumeLayout(false);
            this.paddingPanel.PerformLayout();
            this.layoutEditorPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.toolbarsManager)).EndInit();
            this.ResumeLayout(false);

        }
        
        #endregion

        private System.Windows.Forms.Panel paddingPanel;
        private Controls.SmartRepeaters.BibliographyCompositionEditor compositionEditor;
        private Controls.Help.CitaviHelpBox helpBox;
        private ZenlaNia.Controls.Label titleLabel;
        private ZenlaNia.Controls.ToolbarsManager toolbarsManager;
        private System.Windows.Forms.Panel layoutEditorPanel;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _layoutEditorPanel_Toolbars_Dock_Area_Left;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _layoutEditorPanel_Toolbars_Dock_Area_Right;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _layoutEditorPanel_Toolbars_Dock_Area_Top;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _layoutEditorPanel_Toolbars_Dock_Area_Bottom;
    }
}
