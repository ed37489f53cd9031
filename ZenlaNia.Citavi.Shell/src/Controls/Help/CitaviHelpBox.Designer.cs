using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZenlaNia.Citavi;
using ZenlaNia.Citavi.Shell;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Shell.Controls.Help
{
  public partial class CitaviHelpBox
  {
    #region Fields

    private System.ComponentModel.IContainer components;
    private ZenlaNia.Controls.TextEditor helpTextEditor;
    private ZenlaNia.Controls.ToolbarsManager toolbarsManager;
    private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _CitaviHelpBox_Toolbars_Dock_Area_Left;
    private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _CitaviHelpBox_Toolbars_Dock_Area_Right;
    private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _CitaviHelpBox_Toolbars_Dock_Area_Top;
    private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _CitaviHelpBox_Toolbars_Dock_Area_Bottom;

    #endregion Fields

    #region Methods

    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Info");
      Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Edit");
      Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ContextMenu");
      Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool5 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Info");
      Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool6 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Edit");
      Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool7 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Reload");
      Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool8 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Reload");
      this.helpTextEditor = new ZenlaNia.Controls.TextEditor();
      this.toolbarsManager = new ZenlaNia.Controls.ToolbarsManager(this.components);
      this._CitaviHelpBox_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
      this._CitaviHelpBox_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
      this._CitaviHelpBox_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
      this._CitaviHelpBox_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
      ((System.ComponentModel.ISupportInitialize)(this.toolbarsManager)).BeginInit();
      this.SuspendLayout();
      // 
      // helpTextEditor
      // 
      this.helpTextEditor.AllowContextMenu = false;
      this.helpTextEditor.AllowCut = false;
      this.helpTextEditor.AllowPaste = false;
      this.helpTextEditor.AllowZoom = false;
      this.helpTextEditor.AmbientBackColor = true;
      this.helpTextEditor.BackColor = System.Drawing.SystemColors.Control;
      this.helpTextEditor.BorderStyle = ZenlaNia.Controls.BorderStyle.None;
      this.helpTextEditor.CausesValidation = false;
      this.helpTextEditor.DetectHiddenLinks = true;
      this.helpTextEditor.DetectLinks = true;
      this.helpTextEditor.Dock = System.Windows.Forms.DockStyle.Fill;
      this.helpTextEditor.Location = new System.Drawing.Point(0, 0);
      this.helpTextEditor.Multiline = true;
      this.helpTextEditor.Name = "helpTextEditor";
      this.helpTextEditor.ReadOnly = true;
      this.helpTextEditor.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
      this.helpTextEditor.ShowLinkTooltips = false;
      this.helpTextEditor.Size = new System.Drawing.Size(200, 100);
      this.helpTextEditor.TabIndex = 0;
      this.helpTextEditor.TabStop = false;
      // 
      // toolbarsManager
      // 
      this.toolbarsManager.DesignerFlags = 1;
      this.toolbarsManager.DockWithinContainer = this;
      this.toolbarsManager.ShowFullMenusDelay = 500;
      buttonTool3.SharedProps.Caption = "&Information...";
      buttonTool3.SharedProps.CustomizerCaption = "Information...";
      buttonTool3.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.TextOnlyAlways;
      buttonTool4.SharedProps.Caption = "Überarbeiten...";
      buttonTool4.SharedProps.CustomizerCaption = "Überarbeiten...";
      buttonTool4.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.TextOnlyAlways;
      popupMenuTool1.SharedProps.Caption = "Kontextmenü";
      popupMenuTool1.SharedProps.CustomizerCaption = "Kontextmenü";
      buttonTool7.InstanceProps.IsFirstInGroup = true;
      popupMenuTool1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool5,
            buttonTool6,
            buttonTool7});
      buttonTool8.SharedProps.Caption = "&Aktualisieren";
      buttonTool8.SharedProps.CustomizerCaption = "Aktualisieren";
      this.toolbarsManager.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool3,
            buttonTool4,
            popupMenuTool1,
            buttonTool8});
      this.toolbarsManager.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.toolbarsManager_ToolClick);
      // 
      // _CitaviHelpBox_Toolbars_Dock_Area_Left
      // 
      this._CitaviHelpBox_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
      this._CitaviHelpBox_Toolbars_Dock_Area_Left.BackColor = System.Drawing.SystemColors.Control;
      this._CitaviHelpBox_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
      this._CitaviHelpBox_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
      this._CitaviHelpBox_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 0);
      this._CitaviHelpBox_Toolbars_Dock_Area_Left.Name = "_CitaviHelpBox_Toolbars_Dock_Area_Left";
      this._CitaviHelpBox_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 100);
      this._CitaviHelpBox_Toolbars_Dock_Area_Left.ToolbarsManager = this.toolbarsManager;
      // 
      // _CitaviHelpBox_Toolbars_Dock_Area_Right
      // 
      this._CitaviHelpBox_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
      this._CitaviHelpBox_Toolbars_Dock_Area_Right.BackColor = System.Drawing.SystemColors.Control;
      this._CitaviHelpBox_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
      this._CitaviHelpBox_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
      this._CitaviHelpBox_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(200, 0);
      this._CitaviHelpBox_Toolbars_Dock_Area_Right.Name = "_CitaviHelpBox_Toolbars_Dock_Area_Right";
      this._CitaviHelpBox_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 100);
      this._CitaviHelpBox_Toolbars_Dock_Area_Right.ToolbarsManager = this.toolbarsManager;
      // 
      // _CitaviHelpBox_Toolbars_Dock_Area_Top
      // 
      this._CitaviHelpBox_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
      this._CitaviHelpBox_Toolbars_Dock_Area_Top.BackColor = System.Drawing.SystemColors.Control;
      this._CitaviHelpBox_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
      this._CitaviHelpBox_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
      this._CitaviHelpBox_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
      this._CitaviHelpBox_Toolbars_Dock_Area_Top.Name = "_CitaviHelpBox_Toolbars_Dock_Area_Top";
      this._CitaviHelpBox_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(200, 0);
      this._CitaviHelpBox_Toolbars_Dock_Area_Top.ToolbarsManager = this.toolbarsManager;
      // 
      // _CitaviHelpBox_Toolbars_Dock_Area_Bottom
      // 
      this._CitaviHelpBox_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
      this._CitaviHelpBox_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.SystemColors.Control;
      this._CitaviHelpBox_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
      this._CitaviHelpBox_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
      this._CitaviHelpBox_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 100);
      this._CitaviHelpBox_Toolbars_Dock_Area_Bottom.Name = "_CitaviHelpBox_Toolbars_Dock_Area_Bottom";
      this._CitaviHelpBox_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(200, 0);
      this._CitaviHelpBox_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.toolbarsManager;
      // 
      // CitaviHelpBox
      // 
      this.Controls.Add(this.helpTextEditor);
      this.Controls.Add(this._CitaviHelpBox_Toolbars_Dock_Area_Left);
      this.Controls.Add(this._CitaviHelpBox_Toolbars_Dock_Area_Right);
      this.Controls.Add(this._CitaviHelpBox_Toolbars_Dock_Area_Top);
      this.Controls.Add(this._CitaviHelpBox_Toolbars_Dock_Area_Bottom);
      ((System.ComponentModel.ISupportInitialize)(this.toolbarsManager)).EndInit();
      this.ResumeLayout(false);

    }

    private void toolbarsManager_ToolClick(object sender, Infragistics.Win.UltraWinToolbars.ToolClickEventArgs e)
    {
      PerformCommand(e.Tool.Key, null);
    }

    #endregion Methods
  }
}
