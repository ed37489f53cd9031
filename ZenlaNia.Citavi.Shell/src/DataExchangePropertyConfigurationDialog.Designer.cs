using System.Windows.Forms;
using ZenlaNia.Controls;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinGrid;

namespace ZenlaNia.Citavi.Shell
{
    partial class DataExchangePropertyConfigurationDialog
    {
        #region Private Fields

        private ZenlaNia.Controls.Button deleteButton;
        private ZenlaNia.Controls.Button renameButton;
        private ZenlaNia.Controls.Button closeButton;
        private ZenlaNia.Controls.UltraGrid mainGrid;
        private ZenlaNia.Citavi.BackOffice.TransformerType _dataExchangePropertyType;
        private ZenlaNia.Controls.ToolbarsManager toolbarsManager;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _AdditionalFieldsForm_Toolbars_Dock_Area_Left;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _AdditionalFieldsForm_Toolbars_Dock_Area_Right;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _AdditionalFieldsForm_Toolbars_Dock_Area_Top;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _AdditionalFieldsForm_Toolbars_Dock_Area_Bottom;

        #endregion

        #region Protected Methods

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("", -1);
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool renameTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("Rename");
            Infragistics.Win.UltraWinToolbars.ButtonTool deleteTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("Delete");
            this.renameButton = new ZenlaNia.Controls.Button();
            this.deleteButton = new ZenlaNia.Controls.Button();
            this.closeButton = new ZenlaNia.Controls.Button();
            this.mainGrid = new ZenlaNia.Controls.UltraGrid();
            this.toolbarsManager = new ZenlaNia.Controls.ToolbarsManager(this.components);
            this._AdditionalFieldsForm_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._AdditionalFieldsForm_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._AdditionalFieldsForm_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._AdditionalFieldsForm_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            ((System.ComponentModel.ISupportInitialize)(this.mainGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.toolbarsManager)).BeginInit();
            this.SuspendLayout();
            // 
            // _AdditionalFieldsForm_Toolbars_Dock_Area_Left
            // 
            this._AdditionalFieldsForm_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._AdditionalFieldsForm_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.White;
            this._AdditionalFieldsForm_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this._AdditionalFieldsForm_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._AdditionalFieldsForm_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 0);
            this._AdditionalFieldsForm_Toolbars_Dock_Area_Left.Name = "_AdditionalFieldsForm_Toolbars_Dock_Area_Left";
            this._AdditionalFieldsForm_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 262);
            this._AdditionalFieldsForm_Toolbars_Dock_Area_Left.ToolbarsManager = this.toolbarsManager;
            // 
            // _AdditionalFieldsForm_Toolbars_Dock_Area_Right
            // 
            this._AdditionalFieldsForm_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._AdditionalFieldsForm_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.White;
            this._AdditionalFieldsForm_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this._AdditionalFieldsForm_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._AdditionalFieldsForm_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(314, 0);
            this._AdditionalFieldsForm_Toolbars_Dock_Area_Right.Name = "_AdditionalFieldsForm_Toolbars_Dock_Area_Right";
            this._AdditionalFieldsForm_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 262);
            this._AdditionalFieldsForm_Toolbars_Dock_Area_Right.ToolbarsManager = this.toolbarsManager;
            // 
            // _AdditionalFieldsForm_Toolbars_Dock_Area_Top
            // 
            this._AdditionalFieldsForm_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._AdditionalFieldsForm_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.White;
            this._AdditionalFieldsForm_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this._AdditionalFieldsForm_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._AdditionalFieldsForm_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._AdditionalFieldsForm_Toolbars_Dock_Area_Top.Name = "_AdditionalFieldsForm_Toolbars_Dock_Area_Top";
            this._AdditionalFieldsForm_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(314, 0);
            this._AdditionalFieldsForm_Toolbars_Dock_Area_Top.ToolbarsManager = this.toolbarsManager;
            // 
            // _AdditionalFieldsForm_Toolbars_Dock_Area_Bottom
            // 
            this._AdditionalFieldsForm_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._AdditionalFieldsForm_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.White;
            this._AdditionalFieldsForm_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._AdditionalFieldsForm_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._AdditionalFieldsForm_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 262);
            this._AdditionalFieldsForm_Toolbars_Dock_Area_Bottom.Name = "_AdditionalFieldsForm_Toolbars_Dock_Area_Bottom";
            this._AdditionalFieldsForm_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(314, 0);
            this._AdditionalFieldsForm_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.toolbarsManager;
            // 
            // renameButton
            // 
            this.renameButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.renameButton.Location = new System.Drawing.Point(333, 20);
            this.renameButton.Margin = new System.Windows.Forms.Padding(0, 10, 20, 0);
            this.renameButton.Name = "renameButton";
            this.renameButton.Size = new System.Drawing.Size(111, 23);
            this.renameButton.TabIndex = 1;
            this.renameButton.Text = "Umbennenen";
            this.renameButton.Click += new System.EventHandler(this.renameButton_Click);
            // 
            // deleteButton
            // 
            this.deleteButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.deleteButton.Location = new System.Drawing.Point(333, 53);
            this.deleteButton.Margin = new System.Windows.Forms.Padding(0, 10, 0, 0);
            this.deleteButton.Name = "deleteButton";
            this.deleteButton.Size = new System.Drawing.Size(111, 23);
            this.deleteButton.TabIndex = 2;
            this.deleteButton.Text = "Löschen";
            this.deleteButton.Click += new System.EventHandler(this.deleteButton_Click);
            // 
            // closeButton
            // 
            this.closeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.closeButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.closeButton.Location = new System.Drawing.Point(333, 219);
            this.closeButton.Margin = new System.Windows.Forms.Padding(6, 0, 0, 10);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new System.Drawing.Size(111, 23);
            this.closeButton.TabIndex = 3;
            this.closeButton.Text = "Schließen";
            // 
            // mainGrid
            // 
            this.mainGrid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            ultraGridBand1.Override.TipStyleScroll = TipStyle.Hide;
            this.mainGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            this.mainGrid.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.mainGrid.DisplayLayout.GroupByBox.Hidden = true;
            this.mainGrid.DisplayLayout.GroupByBox.Prompt = "Drag a column header here to group by that column.";
            this.mainGrid.DisplayLayout.MaxBandDepth = 1;
            this.mainGrid.DisplayLayout.MaxRowScrollRegions = 1;
            this.mainGrid.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.mainGrid.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
            this.mainGrid.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.mainGrid.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this.mainGrid.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.None;
            appearance1.BorderColor = System.Drawing.Color.LightGray;
            appearance1.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.mainGrid.DisplayLayout.Override.CellAppearance = appearance1;
            this.mainGrid.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            appearance2.TextHAlignAsString = "Left";
            appearance2.ThemedElementAlpha = Infragistics.Win.Alpha.Transparent;
            this.mainGrid.DisplayLayout.Override.HeaderAppearance = appearance2;
            appearance3.TextHAlignAsString = "Left";
            appearance3.TextVAlignAsString = "Middle";
            this.mainGrid.DisplayLayout.Override.RowAppearance = appearance3;
            this.mainGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.mainGrid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.SingleAutoDrag;
            this.mainGrid.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.mainGrid.DisplayLayout.TabNavigation = Infragistics.Win.UltraWinGrid.TabNavigation.NextControl;
            this.mainGrid.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
            this.mainGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainGrid.Location = new System.Drawing.Point(0, 0);
            this.mainGrid.Margin = new System.Windows.Forms.Padding(0, 0, 20, 0);
            this.mainGrid.Name = "mainGrid";
            this.mainGrid.Size = new System.Drawing.Size(314, 262);
            this.mainGrid.TabIndex = 0;
            this.mainGrid.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.mainGrid_InitializeLayout);
            this.mainGrid.BeforeRowActivate += new Infragistics.Win.UltraWinGrid.RowEventHandler(this.mainGrid_BeforeRowActivate);
            // 
            // toolbarsManager
            // 
            this.toolbarsManager.DesignerFlags = 1;
            this.toolbarsManager.DockWithinContainer = this;
            this.toolbarsManager.DockWithinContainerBaseType = typeof(ProjectShellForm);
            this.toolbarsManager.ShowFullMenusDelay = 500;
            renameTool.SharedPropsInternal.Caption = "Rename";
            renameTool.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.F2;
            deleteTool.SharedPropsInternal.Caption = "Delete";
            deleteTool.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.Del;
            this.toolbarsManager.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            renameTool,
            deleteTool});
            // 
            // DataExchangePropertyConfigurationDialog
            // 
            this.AcceptButton = this.closeButton;
            this.CancelButton = this.closeButton;
            this.ClientSize = new System.Drawing.Size(464, 262);
            this.Controls.Add(this.mainGrid);
            this.Controls.Add(this.closeButton);
            this.Controls.Add(this.deleteButton);
            this.Controls.Add(this.renameButton);
            this.Controls.Add(this._AdditionalFieldsForm_Toolbars_Dock_Area_Left);
            this.Controls.Add(this._AdditionalFieldsForm_Toolbars_Dock_Area_Right);
            this.Controls.Add(this._AdditionalFieldsForm_Toolbars_Dock_Area_Top);
            this.Controls.Add(this._AdditionalFieldsForm_Toolbars_Dock_Area_Bottom);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(480, 300);
            this.Name = "DataExchangePropertyConfigurationDialog";
            this.Padding = new System.Windows.Forms.Padding(0, 0, 150, 0);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Gespeicherte Suchen verwalten";
            ((System.ComponentModel.ISupportInitialize)(this.mainGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.toolbarsManager)).EndInit();
            this.ResumeLayout(false);

        }

        private System.ComponentModel.IContainer components = null;
        #endregion
    }
}
