using ZenlaNia.Citavi.Shell.Controls.SmartRepeaters;
using ZenlaNia.Controls;
using ZenlaNia.Citavi.Shell.Controls.Help;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win;

namespace ZenlaNia.Citavi.Shell
{
    public partial class CreateGroupedBibliographyDialog
    {
        private System.ComponentModel.IContainer components = null;
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Windows Forms Designer", "2010")]
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            Appearance appearance4 = new Appearance();
            Infragistics.Win.UltraWinToolbars.UltraToolbar layoutEditorPanel_Toolbars_0 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("Standard");
            Infragistics.Win.UltraWinToolbars.ButtonTool MoveUp = new Infragistics.Win.UltraWinToolbars.ButtonTool("MoveUp");
            Infragistics.Win.UltraWinToolbars.ButtonTool MoveDown = new Infragistics.Win.UltraWinToolbars.ButtonTool("MoveDown");
            Infragistics.Win.UltraWinToolbars.ButtonTool Reset = new Infragistics.Win.UltraWinToolbars.ButtonTool("Reset");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("MoveUp");
            Appearance appearance6 = new Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("MoveDown");
            Appearance appearance7 = new Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Reset");
            Appearance appearance5 = new Appearance();
            paddingPanel = new System.Windows.Forms.Panel();
            cancelledButton = new ZenlaNia.Controls.Button();
            okButton = new ZenlaNia.Controls.Button();
            layoutEditorPanel = new System.Windows.Forms.Panel();
            compositionEditor = new BibliographyCompositionEditor();
            _layoutEditorPanel_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            toolbarsManager = new ToolbarsManager(components);
            _layoutEditorPanel_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            _layoutEditorPanel_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            _layoutEditorPanel_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            titleLabel = new ZenlaNia.Controls.Label();
            this.helpBox = new CitaviHelpBox();
            paddingPanel.SuspendLayout();
            layoutEditorPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(toolbarsManager)).BeginInit();
            SuspendLayout();
            // 
            // paddingPanel
            // 
            paddingPanel.Controls.Add(cancelledButton);
            paddingPanel.Controls.Add(okButton);
            paddingPanel.Controls.Add(layoutEditorPanel);
            paddingPanel.Controls.Add(titleLabel);
            paddingPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            paddingPanel.Location = new System.Drawing.Point(0, 0);
            paddingPanel.Name = "paddingPanel";
            paddingPanel.Padding = new System.Windows.Forms.Padding(20, 60, 20, 53);
            paddingPanel.Size = new System.Drawing.Size(424, 436);
            paddingPanel.TabIndex = 0;
            // 
            // cancelledButton
            // 
            cancelledButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            cancelledButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            cancelledButton.Location = new System.Drawing.Point(322, 404);
            cancelledButton.Margin = new System.Windows.Forms.Padding(6, 10, 0, 0);
            cancelledButton.Name = "cancelledButton";
            cancelledButton.Size = new System.Drawing.Size(85, 23);
            cancelledButton.TabIndex = 3;
            cancelledButton.Text = "Cancel";
            // 
            // okButton
            // 
            okButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            okButton.Location = new System.Drawing.Point(231, 404);
            okButton.Margin = new System.Windows.Forms.Padding(0);
            okButton.Name = "okButton";
            okButton.Size = new System.Drawing.Size(85, 23);
            okButton.TabIndex = 2;
            okButton.Text = "OK";
            okButton.Click += okButton_Click;
            // 
            // layoutEditorPanel
            // 
            layoutEditorPanel.Controls.Add(compositionEditor);
            layoutEditorPanel.Controls.Add(_layoutEditorPanel_Toolbars_Dock_Area_Left);
            layoutEditorPanel.Controls.Add(_layoutEditorPanel_Toolbars_Dock_Area_Right);
            layoutEditorPanel.Controls.Add(_layoutEditorPanel_Toolbars_Dock_Area_Top);
            layoutEditorPanel.Controls.Add(_layoutEditorPanel_Toolbars_Dock_Area_Bottom);
            layoutEditorPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            layoutEditorPanel.Location = new System.Drawing.Point(20, 60);
            layoutEditorPanel.Name = "layoutEditorPanel";
            layoutEditorPanel.Size = new System.Drawing.Size(384, 323);
            layoutEditorPanel.TabIndex = 1;
            // 
            // compositionEditor
            // 
            compositionEditor.AllowDrop = true;
            compositionEditor.AutoScroll = true;
            compositionEditor.BackColor = System.Drawing.Color.White;
            compositionEditor.Context = BibliographyCompositionEditorContext.AnnotatedBibliography;
            compositionEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            compositionEditor.Location = new System.Drawing.Point(0, 25);
            compositionEditor.Margin = new System.Windows.Forms.Padding(0);
            compositionEditor.Name = "compositionEditor";
            compositionEditor.Padding = new System.Windows.Forms.Padding(1);
            compositionEditor.Size = new System.Drawing.Size(384, 298);
            compositionEditor.TabIndex = 0;
            compositionEditor.SelectionChanged += compositionEditor_SelectionChanged;
            // 
            // _layoutEditorPanel_Toolbars_Dock_Area_Left
            // 
            _layoutEditorPanel_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            _layoutEditorPanel_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.White;
            _layoutEditorPanel_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            _layoutEditorPanel_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            _layoutEditorPanel_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 25);
            _layoutEditorPanel_Toolbars_Dock_Area_Left.Name = "_layoutEditorPanel_Toolbars_Dock_Area_Left";
            _layoutEditorPanel_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 298);
            _layoutEditorPanel_Toolbars_Dock_Area_Left.ToolbarsManager = toolbarsManager;
            // 
            // toolbarsManager
            // 
            toolbarsManager.DesignerFlags = 1;
            toolbarsManager.DockWithinContainer = layoutEditorPanel;
            toolbarsManager.InheritColorScheme = false;
            appearance4.BackColor = System.Drawing.Color.FromArgb(237, 237, 237);
            toolbarsManager.MenuSettings.IconAreaAppearance = appearance4;
            toolbarsManager.ShowFullMenusDelay = 500;
            layoutEditorPanel_Toolbars_0.DockedColumn = 0;
            layoutEditorPanel_Toolbars_0.DockedRow = 0;
            MoveUp.InstanceProps.IsFirstInGroup = true;
            layoutEditorPanel_Toolbars_0.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] { MoveUp, MoveDown, Reset });
            toolbarsManager.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] { layoutEditorPanel_Toolbars_0 });
            toolbarsManager.ToolbarSettings.ToolDisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.TextOnlyAlways;
            appearance6.Image = Properties.Resources.ArrowBlueUp;
            buttonTool1.SharedPropsInternal.AppearancesSmall.Appearance = appearance6;
            buttonTool1.SharedPropsInternal.Caption = "MoveUp";
            appearance7.Image = Properties.Resources.ArrowBlueDown;
            buttonTool2.SharedPropsInternal.AppearancesSmall.Appearance = appearance7;
            buttonTool2.SharedPropsInternal.Caption = "MoveDown";
            appearance5.Image = Properties.Resources.Undo;
            buttonTool3.SharedPropsInternal.AppearancesSmall.Appearance = appearance5;
            buttonTool3.SharedPropsInternal.Caption = "Reset";
            toolbarsManager.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] { buttonTool1, buttonTool2, buttonTool3 });
            // 
            // _layoutEditorPanel_Toolbars_Dock_Area_Right
            // 
            _layoutEditorPanel_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            _layoutEditorPanel_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.White;
            _layoutEditorPanel_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            _layoutEditorPanel_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            _layoutEditorPanel_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(384, 25);
            _layoutEditorPanel_Toolbars_Dock_Area_Right.Name = "_layoutEditorPanel_Toolbars_Dock_Area_Right";
            _layoutEditorPanel_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 298);
            _layoutEditorPanel_Toolbars_Dock_Area_Right.ToolbarsManager = toolbarsManager;
            // 
            // _layoutEditorPanel_Toolbars_Dock_Area_Top
            // 
            _layoutEditorPanel_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            _layoutEditorPanel_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.White;
            _layoutEditorPanel_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            _layoutEditorPanel_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            _layoutEditorPanel_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            _layoutEditorPanel_Toolbars_Dock_Area_Top.Name = "_layoutEditorPanel_Toolbars_Dock_Area_Top";
            _layoutEditorPanel_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(384, 25);
            _layoutEditorPanel_Toolbars_Dock_Area_Top.ToolbarsManager = toolbarsManager;
            // 
            // _layoutEditorPanel_Toolbars_Dock_Area_Bottom
            // 
            _layoutEditorPanel_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            _layoutEditorPanel_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.White;
            _layoutEditorPanel_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            _layoutEditorPanel_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            _layoutEditorPanel_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 323);
            _layoutEditorPanel_Toolbars_Dock_Area_Bottom.Name = "_layoutEditorPanel_Toolbars_Dock_Area_Bottom";
            _layoutEditorPanel_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(384, 0);
            _layoutEditorPanel_Toolbars_Dock_Area_Bottom.ToolbarsManager = toolbarsManager;
            // 
            // titleLabel
            // 
            titleLabel.Location = new System.Drawing.Point(20, 20);
            titleLabel.Name = "titleLabel";
            titleLabel.Size = new System.Drawing.Size(153, 21);
            titleLabel.Style = ZenlaNia.Controls.LabelStyle.Heading2;
            titleLabel.TabIndex = 0;
            titleLabel.Text = "Zusätzliche Angaben";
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
            // CreateGroupedBibliographyDialog
            // 
            AcceptButton = okButton;
            CancelButton = cancelledButton;
            ClientSize = new System.Drawing.Size(624, 436);
            Controls.Add(paddingPanel);
            Controls.Add(this.helpBox);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "CreateGroupedBibliographyDialog";
            ShowInTaskbar = false;
            StaticHelpContext = HelpContext.CreateBibliographyGrouped;
            Text = "Zusätzliche Angaben";
            paddingPanel.ResumeLayout(false);
            paddingPanel.PerformLayout();
            layoutEditorPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(toolbarsManager)).EndInit();
            ResumeLayout(false);
        }
        #endregion
    }
}
