/*
 * Shows an application style library's roles in a tree with three branches (UI roles, component
 * roles grouped by where their type comes from, and shared objects) and keeps the tree, a
 * component filter combo and a "Used By" list in step with the selected style set. Setting
 * ApplicationStyleLibrary rebuilds everything through PopulateRoles, and the filter combo drives
 * which nodes are visible by way of RefreshFilter. Selection flows one way through
 * SetSelectedObject, which syncs the tree node, the used-by list and the RoleSelected event.
 * Style-set validity is cached in componentRolesForCurrentStyleSet until RefreshFilterList clears
 * it. Nodes whose roles carry settings in the selected style set are drawn bold.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Data;
using Infragistics.Shared;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraMessageBox;
using System.Diagnostics;
using Infragistics.Win.AppStyling.Runtime;

namespace Infragistics.Win.AppStyling.Runtime
{
    /// <summary>
    /// User control hosted by the style editor dialog; most of its behaviour reads the selected
    /// style set and role lookup tables from the inherited AppStylistSupport.
    /// </summary>
    internal class RoleTree : Infragistics.Win.AppStyling.Runtime.AppStylerDialogDependentControlBase
    {
        /// <summary>
        /// Main tree; each role node's Tag holds the library object it shows (RoleNode,
        /// ComponentRoleInfo or SharedObjectInfo), and grouping nodes hold one of the static key
        /// strings.
        /// </summary>
        private Infragistics.Win.UltraWinTree.UltraTree treRoles;
        private System.Windows.Forms.Panel pnlFilter;
        /// <summary>
        /// Filter combo: its first item carries ShowAllItemKey as its value and the others carry
        /// ComponentRoleInfo objects, which RefreshFilter reads back through Value.
        /// </summary>
        private Infragistics.Win.UltraWinEditors.UltraComboEditor cboFilter;
        /// <summary>
        /// Lists what uses the selected role; node text is drawn by the hidden link label set as
        /// its editor, so clicks arrive in formattedLinkEditor_LinkClicked.
        /// </summary>
        private Infragistics.Win.UltraWinTree.UltraTree treUsedBy;
        private Infragistics.Win.Misc.UltraExpandableGroupBox grpUsedBy;
        private Infragistics.Win.Misc.UltraExpandableGroupBoxPanel ultraExpandableGroupBoxPanel1;
        private System.Windows.Forms.Splitter splitter2;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager ultraToolbarsManager1;
        private System.Windows.Forms.Panel RoleTree_Fill_Panel;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _RoleTree_Toolbars_Dock_Area_Left;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _RoleTree_Toolbars_Dock_Area_Right;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _RoleTree_Toolbars_Dock_Area_Top;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _RoleTree_Toolbars_Dock_Area_Bottom;
        private System.Windows.Forms.HelpProvider helpProvider1;
        private Infragistics.Win.Misc.UltraLabel lblFilterByControl;
        private Infragistics.Win.FormattedLinkLabel.UltraFormattedLinkLabel ultraFormattedLinkLabel1;
        private System.ComponentModel.IContainer components;

        private ApplicationStyleLibrary applicationStyleLibrary;

        /// <summary>
        /// Tag of the selected tree node, or null. Compared by reference in SetSelectedObject, so
        /// UpdateReferences must keep it pointing at the library's current instance.
        /// </summary>
        private object selectedObject;

        /// <summary>
        /// Root node of the UI role branch; null until PopulateRoles runs, which is why callers
        /// check hasPopulated before walking it.
        /// </summary>
        private UltraTreeNode uiRolesNode;
        private UltraTreeNode componentRolesNode;
        private UltraTreeNode sharedObjectRolesNode;

        /// <summary>
        /// Cache for ComponentRolesForCurrentStyleSet; null means not yet computed, or that the
        /// library returned null, in which case every role is treated as valid.
        /// </summary>
        private ComponentRoleInfo[] componentRolesForCurrentStyleSet = null;
        /// <summary>
        /// Shared default appearance for UI role node collections, created lazily by
        /// UiRoleNodeDefaultAppearance and dropped on every repopulation.
        /// </summary>
        private Appearance uiRoleNodeDefaultAppearance = null;
        /// <summary>
        /// Becomes true after the first PopulateRoles; the Find and Select methods return early
        /// before then because the three branch nodes do not exist yet.
        /// </summary>
        private bool hasPopulated;

        /// <summary>
        /// Keys, and also Tags, of the three grouping nodes under the component branch; the filter
        /// passes skip these nodes so the groups stay visible.
        /// </summary>
        internal static readonly string AllComponentsNodeKey = "StyleSet Component Props";
        internal static readonly string InboxComponentsNodeKey = "Inbox Components Props";
        internal static readonly string InfragisticsComponentsNodeKey = "Infragistics Components Props";
        /// <summary>
        /// Value of the first filter combo item; RefreshFilter treats it as "no filter" and calls
        /// ClearFilter.
        /// </summary>
        internal static readonly string ShowAllItemKey = "Show All";


        internal RoleTree()
            : base()
        {
            // InitializeUI must run after InitializeComponent because it overrides the layout and
            // tree settings that the control setup just applied.
            this.InitializeComponent();
            this.InitializeUI();
        }

        protected override void Dispose(bool disposing)
        {
            // The components container owns the toolbars manager, so disposing it also tears down
            // the context menu tools.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region InitializeComponent
        /// <summary>
        /// Builds the child controls: the filter panel docked on top, the collapsible "Used By"
        /// group docked at the bottom with a splitter above it, the role tree, and a toolbars
        /// manager whose "RoleTree" popup holds the two reset tools and is attached to treRoles as
        /// its context menu. It also wires the tree selection, mouse, combo, link and tool events
        /// handled further down.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinTree.Override _override3 = new Infragistics.Win.UltraWinTree.Override();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinTree.Override _override4 = new Infragistics.Win.UltraWinTree.Override();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RoleTree));
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("RoleTree");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ResetRole");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ResetRoleRecursive");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ResetRole");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ResetRoleRecursive");
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            this.treRoles = new Infragistics.Win.UltraWinTree.UltraTree();
            this.pnlFilter = new System.Windows.Forms.Panel();
            this.lblFilterByControl = new Infragistics.Win.Misc.UltraLabel();
            this.cboFilter = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.treUsedBy = new Infragistics.Win.UltraWinTree.UltraTree();
            this.grpUsedBy = new Infragistics.Win.Misc.UltraExpandableGroupBox();
            this.ultraExpandableGroupBoxPanel1 = new Infragistics.Win.Misc.UltraExpandableGroupBoxPanel();
            this.splitter2 = new System.Windows.Forms.Splitter();
            this.ultraToolbarsManager1 = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
            this.RoleTree_Fill_Panel = new System.Windows.Forms.Panel();
            this.ultraFormattedLinkLabel1 = new Infragistics.Win.FormattedLinkLabel.UltraFormattedLinkLabel();
            this._RoleTree_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._RoleTree_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._RoleTree_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._RoleTree_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.helpProvider1 = new System.Windows.Forms.HelpProvider();
            ((System.ComponentModel.ISupportInitialize)(this.treRoles)).BeginInit();
            this.pnlFilter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cboFilter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.treUsedBy)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpUsedBy)).BeginInit();
            this.grpUsedBy.SuspendLayout();
            this.ultraExpandableGroupBoxPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager1)).BeginInit();
            this.RoleTree_Fill_Panel.SuspendLayout();
            this.SuspendLayout();
            // 
            // treRoles
            // 
            this.ultraToolbarsManager1.SetContextMenuUltra(this.treRoles, "RoleTree");
            this.treRoles.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.treRoles.Location = new System.Drawing.Point(24, 88);
            this.treRoles.Name = "treRoles";
            appearance1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(28)))), ((int)(((byte)(85)))));
            appearance1.ForeColor = System.Drawing.Color.White;
            _override3.SelectedNodeAppearance = appearance1;
            this.treRoles.Override = _override3;
            this.treRoles.Size = new System.Drawing.Size(160, 104);
            this.treRoles.TabIndex = 0;
            this.treRoles.AfterSelect += new Infragistics.Win.UltraWinTree.AfterNodeSelectEventHandler(this.treRoles_AfterSelect);
            this.treRoles.MouseDown += new System.Windows.Forms.MouseEventHandler(this.treRoles_MouseDown);
            // 
            // pnlFilter
            // 
            this.pnlFilter.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(197)))), ((int)(((byte)(199)))), ((int)(((byte)(203)))));
            this.pnlFilter.Controls.Add(this.lblFilterByControl);
            this.pnlFilter.Controls.Add(this.cboFilter);
            this.pnlFilter.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlFilter.Location = new System.Drawing.Point(0, 0);
            this.pnlFilter.Name = "pnlFilter";
            this.pnlFilter.Size = new System.Drawing.Size(264, 40);
            this.pnlFilter.TabIndex = 4;
            // 
            // lblFilterByControl
            // 
            appearance3.BackColor = System.Drawing.Color.Transparent;
            appearance3.FontData.BoldAsString = "True";
            appearance3.FontData.Name = "Trebuchet MS";
            appearance3.FontData.SizeInPoints = 9F;
            appearance3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(73)))), ((int)(((byte)(119)))));
            appearance3.TextHAlignAsString = "Right";
            this.lblFilterByControl.Appearance = appearance3;
            this.lblFilterByControl.AutoSize = true;
            this.lblFilterByControl.Location = new System.Drawing.Point(1, 10);
            this.lblFilterByControl.Name = "lblFilterByControl";
            this.lblFilterByControl.Size = new System.Drawing.Size(105, 16);
            this.lblFilterByControl.TabIndex = 48;
            this.lblFilterByControl.Text = "Filter by Control:";
            // 
            // cboFilter
            // 
            this.cboFilter.Anchor = ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left ) 
            | System.Windows.Forms.AnchorStyles.Right;
            this.cboFilter.DropDownResizeHandleStyle = Infragistics.Win.DropDownResizeHandleStyle.Default;
            this.cboFilter.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            this.cboFilter.Location = new System.Drawing.Point(107, 8);
            this.cboFilter.Name = "cboFilter";
            this.cboFilter.Size = new System.Drawing.Size(149, 21);
            this.cboFilter.TabIndex = 3;
            this.cboFilter.ValueChanged += new System.EventHandler(this.cboFilter_ValueChanged);
            // 
            // treUsedBy
            // 
            this.treUsedBy.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treUsedBy.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.treUsedBy.Location = new System.Drawing.Point(0, 0);
            this.treUsedBy.Name = "treUsedBy";
            _override4.SelectionType = Infragistics.Win.UltraWinTree.SelectType.Default;
            this.treUsedBy.Override = _override4;
            this.treUsedBy.ShowLines = false;
            this.treUsedBy.ShowRootLines = false;
            this.treUsedBy.Size = new System.Drawing.Size(260, 80);
            this.treUsedBy.TabIndex = 5;
            // 
            // grpUsedBy
            // 
            appearance4.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(139)))), ((int)(((byte)(143)))), ((int)(((byte)(152)))));
            appearance4.BorderColor3DBase = System.Drawing.Color.FromArgb(((int)(((byte)(139)))), ((int)(((byte)(143)))), ((int)(((byte)(152)))));
            this.grpUsedBy.Appearance = appearance4;
            this.grpUsedBy.CaptionAlignment = Infragistics.Win.Misc.GroupBoxCaptionAlignment.BottomLeft;
            appearance5.BackColor = System.Drawing.SystemColors.Control;
            appearance5.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(139)))), ((int)(((byte)(143)))), ((int)(((byte)(152)))));
            appearance5.BorderColor3DBase = System.Drawing.Color.FromArgb(((int)(((byte)(139)))), ((int)(((byte)(143)))), ((int)(((byte)(152)))));
            this.grpUsedBy.ContentAreaAppearance = appearance5;
            this.grpUsedBy.Controls.Add(this.ultraExpandableGroupBoxPanel1);
            this.grpUsedBy.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.grpUsedBy.ExpandedSize = new System.Drawing.Size(264, 104);
            this.grpUsedBy.ExpansionIndicatorCollapsed = ( (System.Drawing.Image)( resources.GetObject("grpUsedBy.ExpansionIndicatorCollapsed") ) );
            this.grpUsedBy.ExpansionIndicatorExpanded = ( (System.Drawing.Image)( resources.GetObject("grpUsedBy.ExpansionIndicatorExpanded") ) );
            appearance6.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(139)))), ((int)(((byte)(143)))), ((int)(((byte)(152)))));
            appearance6.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(139)))), ((int)(((byte)(143)))), ((int)(((byte)(152)))));
            appearance6.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(139)))), ((int)(((byte)(143)))), ((int)(((byte)(152)))));
            appearance6.Cursor = System.Windows.Forms.Cursors.Hand;
            appearance6.FontData.BoldAsString = "True";
            appearance6.FontData.Name = "Trebuchet MS";
            appearance6.FontData.SizeInPoints = 9F;
            appearance6.ForeColor = System.Drawing.Color.White;
            this.grpUsedBy.HeaderAppearance = appearance6;
            this.grpUsedBy.HeaderClickAction = Infragistics.Win.Misc.GroupBoxHeaderClickAction.ToggleExpansion;
            this.grpUsedBy.HeaderPosition = Infragistics.Win.Misc.GroupBoxHeaderPosition.BottomLeft;
            this.grpUsedBy.Location = new System.Drawing.Point(0, 296);
            this.grpUsedBy.Name = "grpUsedBy";
            this.grpUsedBy.ShowFocus = false;
            this.grpUsedBy.Size = new System.Drawing.Size(264, 104);
            this.grpUsedBy.TabIndex = 6;
            this.grpUsedBy.Text = "Used By:";
            this.grpUsedBy.ViewStyle = Infragistics.Win.Misc.GroupBoxViewStyle.WindowsXPExplorerBar;
            this.grpUsedBy.WrapText = false;
            // 
            // ultraExpandableGroupBoxPanel1
            // 
            this.ultraExpandableGroupBoxPanel1.Controls.Add(this.treUsedBy);
            this.ultraExpandableGroupBoxPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraExpandableGroupBoxPanel1.Location = new System.Drawing.Point(2, 22);
            this.ultraExpandableGroupBoxPanel1.Name = "ultraExpandableGroupBoxPanel1";
            this.ultraExpandableGroupBoxPanel1.Size = new System.Drawing.Size(260, 80);
            this.ultraExpandableGroupBoxPanel1.TabIndex = 0;
            // 
            // splitter2
            // 
            this.splitter2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.splitter2.Location = new System.Drawing.Point(0, 288);
            this.splitter2.Name = "splitter2";
            this.splitter2.Size = new System.Drawing.Size(264, 8);
            this.splitter2.TabIndex = 7;
            this.splitter2.TabStop = false;
            // 
            // ultraToolbarsManager1
            // 
            this.ultraToolbarsManager1.DesignerFlags = 1;
            this.ultraToolbarsManager1.DockWithinContainer = this;
            appearance8.BackColor = System.Drawing.Color.White;
            appearance8.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(28)))), ((int)(((byte)(85)))));
            appearance8.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(28)))), ((int)(((byte)(85)))));
            this.ultraToolbarsManager1.MenuSettings.Appearance = appearance8;
            appearance9.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(28)))), ((int)(((byte)(85)))));
            appearance9.BorderColor = System.Drawing.Color.Transparent;
            appearance9.ForeColor = System.Drawing.Color.White;
            this.ultraToolbarsManager1.MenuSettings.HotTrackAppearance = appearance9;
            appearance11.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            appearance11.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(243)))), ((int)(((byte)(246)))));
            appearance11.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            this.ultraToolbarsManager1.MenuSettings.IconAreaAppearance = appearance11;
            this.ultraToolbarsManager1.ShowFullMenusDelay = 500;
            popupMenuTool1.SharedProps.Caption = "RoleTree";
            popupMenuTool1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool1,
            buttonTool2});
            buttonTool3.SharedProps.Caption = "Reset Role";
            buttonTool4.SharedProps.Caption = "Reset Role and Descendants";
            this.ultraToolbarsManager1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            popupMenuTool1,
            buttonTool3,
            buttonTool4});
            this.ultraToolbarsManager1.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.ultraToolbarsManager1_ToolClick);
            this.ultraToolbarsManager1.BeforeToolDropdown += new Infragistics.Win.UltraWinToolbars.BeforeToolDropdownEventHandler(this.ultraToolbarsManager1_BeforeToolDropdown);
            // 
            // RoleTree_Fill_Panel
            // 
            this.RoleTree_Fill_Panel.Controls.Add(this.splitter2);
            this.RoleTree_Fill_Panel.Controls.Add(this.grpUsedBy);
            this.RoleTree_Fill_Panel.Controls.Add(this.treRoles);
            this.RoleTree_Fill_Panel.Controls.Add(this.pnlFilter);
            this.RoleTree_Fill_Panel.Controls.Add(this.ultraFormattedLinkLabel1);
            this.RoleTree_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            this.RoleTree_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.RoleTree_Fill_Panel.Location = new System.Drawing.Point(0, 0);
            this.RoleTree_Fill_Panel.Name = "RoleTree_Fill_Panel";
            this.RoleTree_Fill_Panel.Size = new System.Drawing.Size(264, 400);
            this.RoleTree_Fill_Panel.TabIndex = 0;
            // 
            // ultraFormattedLinkLabel1
            // 
            appearance10.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(28)))), ((int)(((byte)(85)))));
            this.ultraFormattedLinkLabel1.Appearance = appearance10;
            appearance2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(28)))), ((int)(((byte)(85)))));
            this.ultraFormattedLinkLabel1.LinkAppearance = appearance2;
            this.ultraFormattedLinkLabel1.Location = new System.Drawing.Point(101, 232);
            this.ultraFormattedLinkLabel1.Name = "ultraFormattedLinkLabel1";
            this.ultraFormattedLinkLabel1.Size = new System.Drawing.Size(141, 20);
            this.ultraFormattedLinkLabel1.TabIndex = 5;
            this.ultraFormattedLinkLabel1.TabStop = true;
            this.ultraFormattedLinkLabel1.TreatValueAs = Infragistics.Win.FormattedLinkLabel.TreatValueAs.FormattedText;
            this.ultraFormattedLinkLabel1.Value = "ultraFormattedLinkLabel1";
            this.ultraFormattedLinkLabel1.Visible = false;
            this.ultraFormattedLinkLabel1.LinkClicked += new Infragistics.Win.FormattedLinkLabel.LinkClickedEventHandler(this.formattedLinkEditor_LinkClicked);
            // 
            // _RoleTree_Toolbars_Dock_Area_Left
            // 
            this._RoleTree_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._RoleTree_Toolbars_Dock_Area_Left.BackColor = System.Drawing.SystemColors.Control;
            this._RoleTree_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this._RoleTree_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._RoleTree_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 0);
            this._RoleTree_Toolbars_Dock_Area_Left.Name = "_RoleTree_Toolbars_Dock_Area_Left";
            this._RoleTree_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 400);
            this._RoleTree_Toolbars_Dock_Area_Left.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // _RoleTree_Toolbars_Dock_Area_Right
            // 
            this._RoleTree_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._RoleTree_Toolbars_Dock_Area_Right.BackColor = System.Drawing.SystemColors.Control;
            this._RoleTree_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this._RoleTree_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._RoleTree_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(264, 0);
            this._RoleTree_Toolbars_Dock_Area_Right.Name = "_RoleTree_Toolbars_Dock_Area_Right";
            this._RoleTree_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 400);
            this._RoleTree_Toolbars_Dock_Area_Right.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // _RoleTree_Toolbars_Dock_Area_Top
            // 
            this._RoleTree_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._RoleTree_Toolbars_Dock_Area_Top.BackColor = System.Drawing.SystemColors.Control;
            this._RoleTree_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this._RoleTree_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._RoleTree_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._RoleTree_Toolbars_Dock_Area_Top.Name = "_RoleTree_Toolbars_Dock_Area_Top";
            this._RoleTree_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(264, 0);
            this._RoleTree_Toolbars_Dock_Area_Top.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // _RoleTree_Toolbars_Dock_Area_Bottom
            // 
            this._RoleTree_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._RoleTree_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.SystemColors.Control;
            this._RoleTree_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._RoleTree_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._RoleTree_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 400);
            this._RoleTree_Toolbars_Dock_Area_Bottom.Name = "_RoleTree_Toolbars_Dock_Area_Bottom";
            this._RoleTree_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(264, 0);
            this._RoleTree_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // helpProvider1
            // 
            this.helpProvider1.HelpNamespace = "AppStylistForWindowsForms.chm";
            // 
            // RoleTree
            // 
            this.Controls.Add(this.RoleTree_Fill_Panel);
            this.Controls.Add(this._RoleTree_Toolbars_Dock_Area_Left);
            this.Controls.Add(this._RoleTree_Toolbars_Dock_Area_Right);
            this.Controls.Add(this._RoleTree_Toolbars_Dock_Area_Top);
            this.Controls.Add(this._RoleTree_Toolbars_Dock_Area_Bottom);
            this.helpProvider1.SetHelpKeyword(this, "AppStyling_Roles.html");
            this.helpProvider1.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
            this.Name = "RoleTree";
            this.helpProvider1.SetShowHelp(this, true);
            this.Size = new System.Drawing.Size(264, 400);
            ((System.ComponentModel.ISupportInitialize)(this.treRoles)).EndInit();
            this.pnlFilter.ResumeLayout(false);
            this.pnlFilter.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cboFilter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.treUsedBy)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpUsedBy)).EndInit();
            this.grpUsedBy.ResumeLayout(false);
            this.ultraExpandableGroupBoxPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager1)).EndInit();
            this.RoleTree_Fill_Panel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Makes the role tree fill whatever the docked filter panel, splitter and group box leave;
        /// BringToFront moves it to the front of the z-order, and WinForms docks front-most
        /// controls last, so Fill takes the remaining space.
        /// </summary>
        private void InitializeUI()
        {
            this.treRoles.Dock = DockStyle.Fill;
            this.treRoles.BringToFront();
            this.treRoles.Override.SelectionType = SelectType.Single;
            // Keeps the selected node highlighted while focus is in the property editor beside the
            // tree.
            this.treRoles.HideSelection = false;
            this.treRoles.ScrollBounds = ScrollBounds.ScrollToFill;

            this.treRoles.Override.NodeSpacingBefore = 1;
            this.treRoles.Override.NodeSpacingAfter = 1;

            // Reserving image space keeps node text aligned even for nodes whose role has no
            // image.
            this.treRoles.Override.ReserveImageSpace = DefaultableBoolean.True;

            // The hidden link label is used only as an editor so used-by entries render as
            // clickable links.
            this.treUsedBy.Override.EditorComponent = this.ultraFormattedLinkLabel1;
            this.treUsedBy.ScrollBounds = ScrollBounds.ScrollToFill;
        }

        /// <summary>
        /// Undoes a component filter by making each role node visible again only if it is valid for
        /// the selected style set; BeginUpdate/EndUpdate batch the many Visible changes into one
        /// repaint.
        /// </summary>
        private void ClearFilter()
        {
            this.treRoles.BeginUpdate();
            try
            {
                this.ClearFilter(this.uiRolesNode.Nodes);
                this.ClearFilter(this.componentRolesNode.Nodes);
                this.ClearFilter(this.sharedObjectRolesNode.Nodes);
            }
            finally
            {
                this.treRoles.EndUpdate();
            }
        }

        /// <summary>
        /// Walks a node collection recursively, including children of nodes it has hidden, so each
        /// node's visibility is decided on its own. The three grouping nodes keep their current
        /// visibility. With no AppStylistSupport the style set stays null and IsRoleUsedByStyleSet
        /// hides every role node.
        /// </summary>
        private void ClearFilter(TreeNodesCollection nodes)
        {
            StyleSetSettings styleSet = null;
            if (this.AppStylistSupport != null)
                styleSet = this.AppStylistSupport.SelectedStyleSet;

            foreach (UltraTreeNode node in nodes)
            {
                if (node.Key != AllComponentsNodeKey && node.Key != InboxComponentsNodeKey && node.Key != InfragisticsComponentsNodeKey)
                {
                    bool isRoleUsedByStyleSet = this.IsRoleUsedByStyleSet(styleSet, node.Tag);
                    node.Visible = isRoleUsedByStyleSet;
                }

                this.ClearFilter(node.Nodes);
            }
        }

        /// <summary>
        /// Selects the filter item whose display text matches exactly; setting SelectedIndex raises
        /// ValueChanged, which applies the filter. An unknown name leaves the filter as it is.
        /// </summary>
        internal void FilterBy(string componentRoleName)
        {
            int index = this.cboFilter.FindStringExact(componentRoleName);
            if (index == -1)
                return;

            this.cboFilter.SelectedIndex = index;
        }

        private void FilterTree(ComponentRoleInfo filterComponentRoleInfo)
        {
            this.treRoles.BeginUpdate();
            try
            {
                this.FilterTree(filterComponentRoleInfo, this.uiRolesNode.Nodes);
                this.FilterTree(filterComponentRoleInfo, this.componentRolesNode.Nodes);
                this.FilterTree(filterComponentRoleInfo, this.sharedObjectRolesNode.Nodes);
            }
            finally
            {
                this.treRoles.EndUpdate();
            }
        }

        /// <summary>
        /// Hides every role that is not valid for the selected style set, then of the rest shows
        /// only roles the filter component uses directly or through one of its shared objects. For
        /// example, a UI role listed only in the role-to-shared-object table still shows when the
        /// filter component uses that shared object.
        /// </summary>
        private void FilterTree(ComponentRoleInfo filterComponentRoleInfo, TreeNodesCollection nodes)
        {
            StyleSetSettings styleSet = null;
            if (this.AppStylistSupport != null)
                styleSet = this.AppStylistSupport.SelectedStyleSet;

            foreach (UltraTreeNode node in nodes)
            {
                if (node.Key != AllComponentsNodeKey && node.Key != InboxComponentsNodeKey && node.Key != InfragisticsComponentsNodeKey)
                {
                    bool isRoleUsedByStyleSet = this.IsRoleUsedByStyleSet(styleSet, node.Tag);
                    if (false == isRoleUsedByStyleSet)
                    {
                        node.Visible = false;
                    }
                    else
                    {
                        RoleComponentUsage roleComponentUsage = this.IsRoleUsedByComponent(filterComponentRoleInfo, node.Tag);
                        switch (roleComponentUsage)
                        {
                            case RoleComponentUsage.RoleIsUsedByComponent:
                                node.Visible = true;
                                break;
                            case RoleComponentUsage.RoleIsUsedBySharedObjectUsedByComponent:
                                node.Visible = true;
                                break;
                            default:
                                node.Visible = false;
                                break;
                        }
                    }
                }
                this.FilterTree(filterComponentRoleInfo, node.Nodes);
            }
        }

        /// <summary>
        /// Filters the tree to roles related to one shared object, batching changes between
        /// BeginUpdate and EndUpdate.
        /// </summary>
        private void FilterTree(SharedObjectInfo filterSharedObjectInfo)
        {
            this.treRoles.BeginUpdate();
            try
            {
                this.FilterTree(filterSharedObjectInfo, this.uiRolesNode.Nodes);
                this.FilterTree(filterSharedObjectInfo, this.componentRolesNode.Nodes);
                this.FilterTree(filterSharedObjectInfo, this.sharedObjectRolesNode.Nodes);
            }
            finally
            {
                this.treRoles.EndUpdate();
            }
        }

        /// <summary>
        /// Unlike the component filter, this pass does not check the style set first; visibility
        /// comes only from IsRoleUsedBySharedObject, and only the all-components grouping node is
        /// left untouched.
        /// </summary>
        private void FilterTree(SharedObjectInfo filterSharedObjectInfo, TreeNodesCollection nodes)
        {
            foreach (UltraTreeNode node in nodes)
            {
                if (node.Key != AllComponentsNodeKey)
                    node.Visible = this.IsRoleUsedBySharedObject(filterSharedObjectInfo, node.Tag);

                this.FilterTree(filterSharedObjectInfo, node.Nodes);
            }
        }

        /// <summary>
        /// Decides how a tree node's tag relates to one component. For a UI role it first looks up
        /// the role name in the role-to-controls table, then checks each of the component's shared
        /// objects. A component tag matches by case-sensitive name, and a shared object tag matches
        /// if the component lists it. Grouping-node strings and other tags fall through to
        /// RoleIsNotUsedByComponent.
        /// </summary>
        private RoleComponentUsage IsRoleUsedByComponent(ComponentRoleInfo filterComponentRoleInfo, object roleInfo)
        {
            if (roleInfo is RoleNode)
            {
                RoleNode roleNode = (RoleNode)roleInfo;
                ArrayList componentsList = this.GetSupportedComponentsList(roleNode);
                // The table stores component names, so a UI role is used directly when the filter
                // component's name appears in its list; a missing table entry yields null and
                // skips this check.
                if (componentsList != null && componentsList.Contains(filterComponentRoleInfo.Name))
                    return RoleComponentUsage.RoleIsUsedByComponent;

                // See if the role is used by a shared object used by the component
                foreach (SharedObjectInfo sharedObjectInfo in filterComponentRoleInfo.SharedObjects)
                {
                    if (this.IsRoleUsedBySharedObject(sharedObjectInfo, roleInfo))
                        return RoleComponentUsage.RoleIsUsedBySharedObjectUsedByComponent;
                }
            }
            else if (roleInfo is ComponentRoleInfo)
            {
                ComponentRoleInfo infoInfo = (ComponentRoleInfo)roleInfo;
                if (string.Compare(infoInfo.Name, filterComponentRoleInfo.Name, false) == 0)
                    return RoleComponentUsage.RoleIsUsedByComponent;
            }
            else if (roleInfo is SharedObjectInfo)
            {
                SharedObjectInfo sharedObjectInfo = (SharedObjectInfo)roleInfo;
                if (filterComponentRoleInfo.SharedObjects.Contains(sharedObjectInfo))
                    return RoleComponentUsage.RoleIsUsedByComponent;
            }

            return RoleComponentUsage.RoleIsNotUsedByComponent;
        }

        /// <summary>
        /// Returns whether a tag belongs to a shared object. For a UI role the
        /// role-to-shared-object table is searched by the shared object's name; a role with no
        /// entry returns false. Shared object tags are compared by reference, not by name.
        /// </summary>
        private bool IsRoleUsedBySharedObject(SharedObjectInfo filterSharedObjectInfo, object roleInfo)
        {
            if (roleInfo is RoleNode)
            {
                RoleNode roleNode = (RoleNode)roleInfo;
                ArrayList sharedObjectsList = this.GetSupportedSharedObjectsList(roleNode);
                if (sharedObjectsList != null)
                    return sharedObjectsList.Contains(filterSharedObjectInfo.Name);
            }
            else if (roleInfo is ComponentRoleInfo)
            {
                ComponentRoleInfo componentRoleInfo = (ComponentRoleInfo)roleInfo;
                if (componentRoleInfo.SharedObjects.Contains(filterSharedObjectInfo))
                    return true;
            }
            else if (roleInfo is SharedObjectInfo)
            {
                SharedObjectInfo sharedObjectInfo = (SharedObjectInfo)roleInfo;
                if (filterSharedObjectInfo == sharedObjectInfo)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Convenience overload that reads the selected style set; without AppStylistSupport no
        /// role counts as used.
        /// </summary>
        private bool IsRoleUsedByStyleSet(object roleInfo)
        {
            if (this.AppStylistSupport == null)
                return false;

            return this.IsRoleUsedByStyleSet(this.AppStylistSupport.SelectedStyleSet, roleInfo);
        }

        /// <summary>
        /// A role is valid for a style set when any of the set's default components uses it,
        /// directly or through a shared object. A null component list means the set is not
        /// restricted and every role is valid; a null style set makes every role invalid. This
        /// overload calls GetComponentRolesForStyleSet directly rather than going through the
        /// cached property.
        /// </summary>
        private bool IsRoleUsedByStyleSet(StyleSetSettings styleSet, object roleInfo)
        {
            if (styleSet == null)
                return false;

            ComponentRoleInfo[] componentRoleInfos = this.GetComponentRolesForStyleSet(styleSet);
            if (componentRoleInfos == null)
                return true;

            foreach (ComponentRoleInfo componentRoleInfo in componentRoleInfos)
            {
                RoleComponentUsage roleComponentUsage = this.IsRoleUsedByComponent(componentRoleInfo, roleInfo);
                switch (roleComponentUsage)
                {
                    case RoleComponentUsage.RoleIsUsedByComponent:
                    case RoleComponentUsage.RoleIsUsedBySharedObjectUsedByComponent:
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Picks the branch to search from the object's type so only one branch is walked;
        /// grouping-node key strings map to the component branch, and any other string or type
        /// yields null.
        /// </summary>
        private UltraTreeNode FindTreeNode(object selectedObject)
        {
            if (!this.hasPopulated)
                return null;

            TreeNodesCollection treeNodes = null;
            if (selectedObject is RoleNode)
                treeNodes = this.uiRolesNode.Nodes;
            else if (selectedObject is ComponentRoleInfo)
                treeNodes = this.componentRolesNode.Nodes;
            else if (selectedObject is SharedObjectInfo)
                treeNodes = this.sharedObjectRolesNode.Nodes;
            else if (selectedObject == null)
                return null;
            else if (selectedObject is string)
            {
                string key = (string)selectedObject;
                if (key == AllComponentsNodeKey || key == InboxComponentsNodeKey || key == InfragisticsComponentsNodeKey)
                {
                    treeNodes = this.componentRolesNode.Nodes;
                }
            }

            if (null == treeNodes)
                return null;

            return this.FindTreeNode(selectedObject, treeNodes);
        }

        /// <summary>
        /// Depth-first search comparing Tag by reference, since both sides are typed object;
        /// grouping nodes match only when given the same static key string instance stored in their
        /// Tag.
        /// </summary>
        private UltraTreeNode FindTreeNode(object roleNode, TreeNodesCollection nodes)
        {
            foreach (UltraTreeNode node in nodes)
            {
                if (node.Tag == roleNode)
                {
                    return node;
                }
                UltraTreeNode foundNode = this.FindTreeNode(roleNode, node.Nodes);
                if (foundNode != null)
                {
                    return foundNode;
                }
            }

            return null;
        }

        /// <summary>
        /// Depth-first search of the component branch by exact, case-sensitive role name; grouping
        /// nodes are searched through but never matched.
        /// </summary>
        private UltraTreeNode FindComponentRoleNode(string name)
        {
            if (this.componentRolesNode == null)
                return null;

            return this.FindComponentRoleNode(name, this.componentRolesNode.Nodes);
        }

        private UltraTreeNode FindComponentRoleNode(string name, TreeNodesCollection nodes)
        {
            foreach (UltraTreeNode node in nodes)
            {
                ComponentRoleInfo componentRoleInfo = node.Tag as ComponentRoleInfo;
                if ( null != componentRoleInfo)
                {
                    if (componentRoleInfo.Name == name)
                        return node;
                }
                UltraTreeNode foundNode = this.FindComponentRoleNode(name, node.Nodes);
                if (foundNode != null)
                {
                    return foundNode;
                }
            }

            return null;
        }

        /// <summary>
        /// Unlike its component and shared-object counterparts, this has no null check on the
        /// branch node, so callers check hasPopulated first.
        /// </summary>
        private UltraTreeNode FindUIRoleNode(string name)
        {
            return this.FindUIRoleNode(name, this.uiRolesNode.Nodes);
        }

        private UltraTreeNode FindUIRoleNode(string name, TreeNodesCollection nodes)
        {
            foreach (UltraTreeNode node in nodes)
            {
                RoleNode role = node.Tag as RoleNode;
                if (role != null)
                {
                    if (role.Name == name)
                        return node;
                }
                UltraTreeNode foundNode = this.FindUIRoleNode(name, node.Nodes);
                if (foundNode != null)
                {
                    return foundNode;
                }
            }

            return null;
        }

        private UltraTreeNode FindSharedObjectNode(string name)
        {
            if (this.sharedObjectRolesNode == null)
                return null;

            return this.FindSharedObjectNode(name, this.sharedObjectRolesNode.Nodes);
        }

        private UltraTreeNode FindSharedObjectNode(string name, TreeNodesCollection nodes)
        {
            foreach (UltraTreeNode node in nodes)
            {
                SharedObjectInfo sharedObjectInfo = node.Tag as SharedObjectInfo;
                if (null != sharedObjectInfo)
                {
                    if (sharedObjectInfo.Name == name)
                        return node;
                }
                UltraTreeNode foundNode = this.FindSharedObjectNode(name, node.Nodes);
                if (foundNode != null)
                {
                    return foundNode;
                }
            }

            return null;
        }

        /// <summary>
        /// Reports whether a component role can be shown. A hidden node invalid for the current
        /// style set gets the dedicated state; a hidden node that is valid (hidden only by the
        /// filter) is reported as ComponentRoleNameNotFound.
        /// </summary>
        internal ComponentRoleFilterState GetComponentRoleFilterState(string name)
        {
            // Find the component role node for the component role name
            UltraTreeNode node = this.FindComponentRoleNode(name);
            if (null == node)
                return ComponentRoleFilterState.ComponentRoleNameNotFound;

            if (false == node.Visible)
            {
                // The component role is filtered out, 
                // See if it's valid for the current style set or not
                if (false == this.IsComponentRoleValidForCurrentStyleSet(name))
                    return ComponentRoleFilterState.ComponentRoleFiteredOutInvalidForCurrentStyleSet;

                return ComponentRoleFilterState.ComponentRoleNameNotFound;
            }
            else
                return ComponentRoleFilterState.ComponentRoleFoundNotFilteredOut;
        }

        /// <summary>
        /// Returns the component roles the style set is limited to; callers treat a null result as
        /// no restriction.
        /// </summary>
        private ComponentRoleInfo[] GetComponentRolesForStyleSet(StyleSetSettings styleSet)
        {
            return StyleSetListDropDown.GetDefaultComponentList(ApplicationStyleLibrary, styleSet);
        }

        internal RoleExplorerContext GetCurrentContext()
        {
            return this.GetContext(this.selectedObject);
        }

        internal RoleExplorerContext GetContext(object role)
        {
            return Utils.GetRoleContext(role);
        }

        internal Image GetRoleImage(object role, string key)
        {
            return Utils.GetRoleImage(role, key);
        }

        /// <summary>
        /// Falls back to the active node when nothing is selected, so a node focused by keyboard
        /// still counts.
        /// </summary>
        private UltraTreeNode GetSelectedNode()
        {
            // Get the selected node
            if ( this.treRoles.SelectedNodes.Count > 0 )
                return this.treRoles.SelectedNodes[0];

            return this.treRoles.ActiveNode;
        }

        internal string GetSelectedObjectName()
        {
            if (this.treRoles.SelectedNodes.Count == 0)
                return null;

            // Returns the node's display text, which for role nodes is the role name and for
            // branch or grouping nodes is their localized caption.
            return this.treRoles.SelectedNodes[0].Text;
        }

        /// <summary>
        /// Only UI roles carry a description; component roles, shared objects and grouping-node
        /// keys return null, and any other type trips the debug assertion.
        /// </summary>
        internal string GetSelectedObjectDescription()
        {
            if (this.SelectedObject == null)
                return null;

            if (this.SelectedObject is RoleNode)
                return ((RoleNode)this.SelectedObject).Description;
            else if (this.SelectedObject is ComponentRoleInfo)
                return null;
            else if (this.SelectedObject is SharedObjectInfo)
                return null;
            else if (this.SelectedObject as string != null)
                return null;
            else
            {
                Debug.Assert(false, "Unhandled object type " + this.SelectedObject.GetType().Name);
                return null;
            }
        }

        /// <summary>
        /// Looks up the role's name in the role-to-controls table; a missing key or a non-ArrayList
        /// value gives null, which callers treat as no components. Requires AppStylistSupport to be
        /// set.
        /// </summary>
        private ArrayList GetSupportedComponentsList(RoleNode roleNode)
        {
            Hashtable roleControlsTable = this.AppStylistSupport.RoleControlsTable;
            ArrayList list = roleControlsTable[roleNode.Name] as ArrayList;
            return list;
        }

        /// <summary>
        /// Same lookup as GetSupportedComponentsList against the role-to-shared-object table.
        /// </summary>
        private ArrayList GetSupportedSharedObjectsList(RoleNode roleNode)
        {
            Hashtable roleSharedObjectsTable = this.AppStylistSupport.RoleSharedObjectsTable;
            ArrayList list = roleSharedObjectsTable[roleNode.Name] as ArrayList;
            return list;
        }

        /// <summary>
        /// Re-applies bold to every node whose role has settings in the selected style set; returns
        /// before PopulateRoles has created the branch nodes.
        /// </summary>
        internal void HighlightUsedRoles()
        {
            if (!hasPopulated)
                return;

            this.treRoles.BeginUpdate();
            try
            {
                this.HighlightUsedRoles(uiRolesNode.Nodes);
                this.HighlightUsedRoles(componentRolesNode.Nodes);
                this.HighlightUsedRoles(sharedObjectRolesNode.Nodes);
            }
            finally
            {
                this.treRoles.EndUpdate();
            }
        }

        /// <summary>
        /// Depth-first pass that updates each node before its children.
        /// </summary>
        private void HighlightUsedRoles(TreeNodesCollection nodes)
        {
            foreach(UltraTreeNode node in nodes)
            {
                this.HighlightUsedRoles(node);

                this.HighlightUsedRoles(node.Nodes);
            }
        }

        private void HighlightUsedRoles(UltraTreeNode node)
        {
            bool isUsed = this.DoesRoleHaveSettings(node.Tag);
            this.MarkNodeAsUsed(node, isUsed);
        }

        /// <summary>
        /// Sets Bold to an explicit False rather than resetting it, so a node that stops being used
        /// loses its bold look immediately.
        /// </summary>
        private void MarkNodeAsUsed(UltraTreeNode node, bool used)
        {
            if (used)
                node.Override.NodeAppearance.FontData.Bold = DefaultableBoolean.True;
            else
                node.Override.NodeAppearance.FontData.Bold = DefaultableBoolean.False;
        }

        /// <summary>
        /// Chooses the settings collection from the role's context and asks whether the matching
        /// entry has anything to serialize. A missing entry, a null selected style set, or a
        /// context such as Resource or None counts as no settings. Requires AppStylistSupport to be
        /// non-null.
        /// </summary>
        private bool DoesRoleHaveSettings(object role)
        {
            StyleSetSettings selectedStyleSet = this.AppStylistSupport.SelectedStyleSet;
            if (selectedStyleSet == null)
                return false;

            // Check for ComponentRoleInfo, SharedObjectInfo, or RoleNode
            // then check any settings for the selected StyleSet
            RoleExplorerContext context = this.GetContext(role);
            switch (context)
            {
                case RoleExplorerContext.ComponentRole:
                    ComponentRoleInfo info = role as ComponentRoleInfo;
                    // The false argument is passed to the lookup here and below; a null result is
                    // handled as "no settings".
                    ComponentStyleSettings componentStyle = selectedStyleSet.ComponentStyles.GetComponentStyle(info.Name, false);
                    if (componentStyle == null)
                        return false;

                    return componentStyle.ShouldSerialize();
                case RoleExplorerContext.SharedObjectRole:
                    SharedObjectInfo sharedObject = role as SharedObjectInfo;
                    SharedObjectSettings sharedObjSettings = selectedStyleSet.SharedObjects.GetSharedObject(sharedObject.Name, false);
                    if (sharedObjSettings == null)
                        return false;

                    return sharedObjSettings.ShouldSerialize();
                case RoleExplorerContext.UIRole:
                    RoleNode roleNode = role as RoleNode;
                    StyleSettings style = selectedStyleSet.RoleStyles.GetStyle(roleNode.Name, false);
                    if (style == null)
                        return false;

                    return style.ShouldSerialize();
                case RoleExplorerContext.StyleSet:
                    return selectedStyleSet.ShouldSerialize();
                default:
                    return false;
            }
        }

        /// <summary>
        /// Gives each node the image Utils returns for its tag and key; nodes without an image keep
        /// the collection default, such as the generic UI role image.
        /// </summary>
        private void InitializeNodeAppearances()
        {
            this.InitializeNodeAppearances(this.treRoles.Nodes);
        }

        private void InitializeNodeAppearances(TreeNodesCollection nodes)
        {
            foreach (UltraTreeNode node in nodes)
            {
                this.InitializeNodeAppearance(node);
                this.InitializeNodeAppearances(node.Nodes);
            }
        }

        private void InitializeNodeAppearance(UltraTreeNode node)
        {
            Image image = GetRoleImage(node.Tag, node.Key);
            if (image != null)
                node.Override.NodeAppearance.Image = image;
        }

        /// <summary>
        /// Same test as IsRoleUsedByStyleSet, but reads the cached component list for the current
        /// style set.
        /// </summary>
        private bool IsUIRoleValidForCurrentStyleSet(RoleNode roleNode)
        {
            if (this.ComponentRolesForCurrentStyleSet == null)
                return true;

            foreach (ComponentRoleInfo componentRoleInfo in this.ComponentRolesForCurrentStyleSet)
            {
                RoleComponentUsage roleComponentUsage = this.IsRoleUsedByComponent(componentRoleInfo, roleNode);
                switch (roleComponentUsage)
                {
                    case RoleComponentUsage.RoleIsUsedByComponent:
                    case RoleComponentUsage.RoleIsUsedBySharedObjectUsedByComponent:
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Rebuilds the filter combo: the "Show All" item first, then every component role valid
        /// for the current style set, each with its role image. With no library the combo is left
        /// empty and nothing is selected.
        /// </summary>
        private void PopulateFilterList()
        {
            this.cboFilter.Items.Clear();

            if (this.ApplicationStyleLibrary == null)
                return;

            this.cboFilter.Items.Add(ShowAllItemKey, LocalizedStrings.RoleFilterShowAll);

            foreach (ComponentRoleInfo node in this.ApplicationStyleLibrary.ComponentRoles)
            {
                string componentName = node.Name;
                if ( this.IsComponentRoleValidForCurrentStyleSet(componentName))
                {
                    ValueListItem item = this.cboFilter.Items.Add(node, componentName);
                    item.Appearance.Image = this.GetRoleImage(node, componentName);
                }
            }

            // Selecting the first item can raise ValueChanged, which runs RefreshFilter and clears
            // any filter.
            this.cboFilter.SelectedIndex = 0;
        }

        /// <summary>
        /// Linear scan with exact, case-sensitive name comparison.
        /// </summary>
        private bool IsComponentRoleInList(ComponentRoleInfo[] componentRoles, string componentRoleName)
        {
            foreach (ComponentRoleInfo componentRole in componentRoles)
            {
                if (componentRole.Name == componentRoleName)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// A null component list for the style set means no restriction, so every component role is
        /// valid.
        /// </summary>
        private bool IsComponentRoleValidForCurrentStyleSet(string componentRoleName)
        {
            if (this.ComponentRolesForCurrentStyleSet == null)
                return true;

            return IsComponentRoleInList(this.ComponentRolesForCurrentStyleSet, componentRoleName);
        }

        /// <summary>
        /// Rebuilds the whole tree from the library inside one BeginUpdate block: clears selection
        /// and nodes, adds the three branch roots, fills each branch, rebuilds the filter combo,
        /// refreshes the used-by list and assigns images. With no library the tree is left empty.
        /// </summary>
        private void PopulateRoles()
        {
            this.treRoles.BeginUpdate();

            try
            {
                this.treRoles.SelectedNodes.Clear();
                this.treRoles.Nodes.Clear();
                // Dropped so the property below creates a fresh appearance for this population.
                this.uiRoleNodeDefaultAppearance = null;

                if (this.ApplicationStyleLibrary == null)
                    return;

                this.uiRolesNode = this.treRoles.Nodes.Add("UIRoles", LocalizedStrings.UIRolesNodeText);
                this.uiRolesNode.Nodes.Override.NodeAppearance = this.UiRoleNodeDefaultAppearance;
                this.componentRolesNode = this.treRoles.Nodes.Add("ComponentRoles", LocalizedStrings.ComponentRolesNodeText);
                this.sharedObjectRolesNode = this.treRoles.Nodes.Add("SharedObjectRoles", LocalizedStrings.SharedObjectRolesNodeText);

                this.PopulateRoles(this.uiRolesNode.Nodes, this.ApplicationStyleLibrary.RootRoles);
                this.PopulateRoles(this.componentRolesNode.Nodes, this.ApplicationStyleLibrary.ComponentRoles);
                this.PopulateRoles(this.sharedObjectRolesNode.Nodes, this.ApplicationStyleLibrary.SharedObjects);
                this.PopulateFilterList();

                if (this.cboFilter.Items.Count > 0)
                {
                    // Each filter item will have a component role associated with it, so display the smaller-size
                    // images so that they fit in the control
                    ValueList valueList = this.cboFilter.Items[0].ValueList;
                    // ItemHeight of 16 together with no image scaling keeps role images at their
                    // small size in the drop-down.
                    valueList.ScaleItemImage = ScaleImage.Never;
                    valueList.ItemHeight = 16;
                }

                // Refreshes the used-by list for the current selection now that the old nodes are
                // gone.
                this.UpdateRoleInfo();

                this.InitializeNodeAppearances();
            }
            finally
            {
                // Set in finally so it is set on every path, including the early return;
                // HighlightUsedRoles runs before EndUpdate so its bold changes are painted with
                // the rest.
                this.hasPopulated = true;

                this.HighlightUsedRoles();

                this.treRoles.EndUpdate();
            }
        }

        /// <summary>
        /// Mirrors the RoleNode hierarchy recursively, tagging each node with its RoleNode. Level 1
        /// means direct children of the UI Roles root (which is level 0), so only the first level
        /// of roles opens. Every non-empty collection gets the shared generic-node appearance.
        /// </summary>
        private void PopulateRoles(TreeNodesCollection treeNodes, RoleNodeCollection roleNodes)
        {
            foreach (RoleNode node in roleNodes)
            {
                UltraTreeNode treeNode = treeNodes.Add(null, node.Name);
                treeNode.Tag = node;
                
                // Expand the top-level nodes
                if (treeNode.Level == 1)
                    treeNode.Expanded = true;
                
                this.PopulateRoles(treeNode.Nodes, node.Nodes);
            }

            if (treeNodes.Count > 0)
            {
                treeNodes.Override.NodeAppearance = this.UiRoleNodeDefaultAppearance;
            }
        }

        /// <summary>
        /// Adds the three grouping nodes, then files each component role under one of them by its
        /// type's assembly-qualified name: a name such as "Infragistics.Win.UltraWinTree.UltraTree,
        /// ..." goes under the Infragistics group and a name such as "System.Windows.Forms.Button,
        /// ..." under the inbox group. The all-components node gets no children here.
        /// </summary>
        private void PopulateRoles(TreeNodesCollection treeNodes, ComponentRoleInfoCollection componeRoleNodes)
        {
            UltraTreeNode baseTreeNode = null;
            UltraTreeNode allComponentTreeNode = treeNodes.Add(AllComponentsNodeKey, LocalizedStrings.AllComponentsNodeText);
            allComponentTreeNode.Tag = AllComponentsNodeKey;

            UltraTreeNode inboxComponentTreeNode = treeNodes.Add(InboxComponentsNodeKey, LocalizedStrings.InboxComponentsNodeText);
            inboxComponentTreeNode.Tag = InboxComponentsNodeKey;

            UltraTreeNode infragisticsComponentTreeNode = treeNodes.Add(InfragisticsComponentsNodeKey, LocalizedStrings.InfragisticsComponentsNodeText);
            infragisticsComponentTreeNode.Tag = InfragisticsComponentsNodeKey;


            foreach (ComponentRoleInfo node in componeRoleNodes)
            {
                if (node.Type.AssemblyQualifiedName.StartsWith("Infragistics"))
                {
                    baseTreeNode = infragisticsComponentTreeNode.Nodes.Add(null, node.Name);
                }
                else
                {
                    baseTreeNode = inboxComponentTreeNode.Nodes.Add(null, node.Name);
                }

                baseTreeNode.Tag = node;
            }
        }

        /// <summary>
        /// Shared objects form a flat list under their branch root.
        /// </summary>
        private void PopulateRoles(TreeNodesCollection treeNodes, SharedObjectInfoCollection sharedObjectInfoNodes)
        {
            foreach (SharedObjectInfo node in sharedObjectInfoNodes)
            {
                UltraTreeNode treeNode = treeNodes.Add(null, node.Name);
                treeNode.Tag = node;
            }
        }

        /// <summary>
        /// Fills the used-by list for the current selection. A component role lists only itself,
        /// the style set lists every component role, and shared objects and UI roles go to their
        /// overloads. Each entry's Tag is the library object so a link click can select it. Other
        /// contexts leave the list empty.
        /// </summary>
        internal void PopulateUsedByList()
        {
            UltraTreeNode treeNode = null;
            this.treUsedBy.Nodes.Clear();

            RoleExplorerContext context = this.GetCurrentContext();
            switch (context)
            {
                case RoleExplorerContext.ComponentRole:
                    ComponentRoleInfo componentRoleInfo = (ComponentRoleInfo)this.SelectedObject;
                    treeNode = this.treUsedBy.Nodes.Add(null, componentRoleInfo.Name);
                    treeNode.Tag = componentRoleInfo;
                    break;
                case RoleExplorerContext.SharedObjectRole:
                    SharedObjectInfo sharedObjectInfo = (SharedObjectInfo)this.SelectedObject;
                    this.PopulateUsedByList(sharedObjectInfo);
                    break;
                case RoleExplorerContext.StyleSet:
                    foreach (ComponentRoleInfo comp in this.ApplicationStyleLibrary.ComponentRoles)
                    {
                        treeNode = this.treUsedBy.Nodes.Add(null, comp.Name);
                        treeNode.Tag = comp;
                    }
                    break;
                case RoleExplorerContext.UIRole:
                    RoleNode roleNode = (RoleNode)this.SelectedObject;
                    this.PopulateUsedByList(roleNode);
                    break;
            }
        }

        /// <summary>
        /// Lists, in library order, each component role that is valid for the current style set and
        /// includes this shared object.
        /// </summary>
        private void PopulateUsedByList(SharedObjectInfo sharedObjectInfo)
        {
            UltraTreeNode treeNode;
            foreach (ComponentRoleInfo componentRoleInfo in this.ApplicationStyleLibrary.ComponentRoles)
            {
                string name = componentRoleInfo.Name;
                if (this.IsComponentRoleValidForCurrentStyleSet(name) &&
                    componentRoleInfo.SharedObjects.Contains(sharedObjectInfo))
                {
                    treeNode = this.treUsedBy.Nodes.Add(null, name);
                    treeNode.Tag = componentRoleInfo;
                }
            }
        }

        /// <summary>
        /// Lists components and then shared objects tied to a UI role. Entries follow the library's
        /// order, not the lookup table's, so if the table holds "B" and "A" but the library lists A
        /// first, A is shown first. Shared objects are not checked against the style set.
        /// </summary>
        private void PopulateUsedByList(RoleNode roleNode)
        {
            ArrayList componentsList = this.GetSupportedComponentsList(roleNode);

            UltraTreeNode treeNode;
            if (componentsList != null && componentsList.Count > 0)
            {
                foreach (ComponentRoleInfo componentRoleInfo in this.ApplicationStyleLibrary.ComponentRoles)
                {
                    string name = componentRoleInfo.Name;
                    if (this.IsComponentRoleValidForCurrentStyleSet(name) && 
                        componentsList.Contains(name))
                    {
                        treeNode = this.treUsedBy.Nodes.Add(null, componentRoleInfo.Name);
                        treeNode.Tag = componentRoleInfo;
                    }
                }

            }

            // The variable is reused for the role-to-shared-object list, which holds shared object
            // names.
            componentsList = this.GetSupportedSharedObjectsList(roleNode);
            if (componentsList != null && componentsList.Count > 0)
            {
                foreach (SharedObjectInfo sharedObjectInfo in this.ApplicationStyleLibrary.SharedObjects)
                {
                    string name = sharedObjectInfo.Name;
                    if (componentsList.Contains(name))
                    {
                        treeNode = this.treUsedBy.Nodes.Add(null, sharedObjectInfo.Name);
                        treeNode.Tag = sharedObjectInfo;
                    }
                }
            }
        }

        /// <summary>
        /// Reapplies the filter for the combo's current value: the "Show All" key clears it, a
        /// component role or shared object filters by it, and anything else only trips a debug
        /// assertion.
        /// </summary>
        private void RefreshFilter()
        {
            Infragistics.Win.UltraWinEditors.UltraComboEditor combo = this.cboFilter;

            // Get the item that's currently selected and filter by it
            // Note: We can't simply use combo.SelectedItem because we're (perhaps) in an event handler
            object item = combo.Value;
            if (item is string && (string)item == ShowAllItemKey)
            {
                this.ClearFilter();
                return;
            }
            if (item is ComponentRoleInfo)
            {
                this.FilterTree((ComponentRoleInfo)item);
                return;
            }
            if (item is SharedObjectInfo)
            {
                this.FilterTree((SharedObjectInfo)item);
                return;
            }

            Debug.Assert(false, "Expecting the combo items to be 'ShowAll' or a component role name");
        }

        /// <summary>
        /// Clears the cached component list so validity is recomputed for the now-selected style
        /// set, then rebuilds the combo and reapplies the filter; call it after the selected style
        /// set changes.
        /// </summary>
        internal void RefreshFilterList()
        {
            this.componentRolesForCurrentStyleSet = null;
            this.PopulateFilterList();
            this.RefreshFilter();
        }

        internal void ResetRole()
        {
            this.ResetRole(false);
        }

        /// <summary>
        /// Acts on the first selected node only; with no selection nothing happens.
        /// </summary>
        private void ResetRole(bool recursive)
        {
            if (this.treRoles.SelectedNodes.Count == 0)
                return;

            UltraTreeNode selectedNode = this.treRoles.SelectedNodes[0];
            this.ResetRole(selectedNode.Tag, recursive);
        }

        /// <summary>
        /// Only UI roles can be reset; other contexts are ignored, matching the context menu being
        /// cancelled for them.
        /// </summary>
        private void ResetRole(object role, bool recursive)
        {
            RoleExplorerContext context = GetContext(role);
            switch (context)
            {
                case RoleExplorerContext.UIRole:
                {
                    RoleNode roleNode = role as RoleNode;
                    this.AppStylistSupport.ResetUIRole(roleNode, recursive);
                    break;
                }
            }
        }

        internal void SetSelectedObject(object newSelectedObject)
        {
            this.SetSelectedObject(newSelectedObject, true);
        }

        /// <summary>
        /// Selecting the same object again only scrolls its node into view and raises no event.
        /// AfterSelect is disabled so setting node.Selected below does not re-enter through
        /// treRoles_AfterSelect and the SelectedObject setter. An object with no node in the tree
        /// leaves the selection unchanged and returns early; the finally block still re-enables the
        /// event.
        /// </summary>
        internal void SetSelectedObject(object newSelectedObject, bool fireRoleSelected)
        { 
            if ( this.selectedObject == newSelectedObject )
            {
                if ( this.treRoles.SelectedNodes.Count > 0 )
                    this.treRoles.SelectedNodes[0].BringIntoView();

                return;
            }

            this.treRoles.EventManager.SetEnabled(TreeEventIds.AfterSelect, false);

            try
            {
                if (null == newSelectedObject)
                {
                    this.selectedObject = newSelectedObject;
                    treRoles.SelectedNodes.Clear();
                }
                else
                {
                    // Find the tree node that represents this object
                    // If we can't find this, then don't update the role and the node
                    UltraTreeNode node = this.FindTreeNode(newSelectedObject);
                    if (node == null)
                        return;

                    this.selectedObject = newSelectedObject;

                    // The node wasn't already selected - select it now
                    if (false == node.Selected)
                    {
                        treRoles.ActiveNode = node;
                        node.Selected = true;
                        node.BringIntoView();
                    }
                }
                // Rebuilds the used-by list for the new selection, including null, which empties
                // it.
                this.UpdateRoleInfo();

                // Callers pass false to sync the tree without raising RoleSelected.
                if (fireRoleSelected)
                    this.OnRoleSelected();
            }
            finally
            {
                this.treRoles.EventManager.SetEnabled(TreeEventIds.AfterSelect, true);
            }
        }

        /// <summary>
        /// Selects a component role by name and returns whether it did. A node hidden because the
        /// role is not valid for the current style set shows a message and returns false. A node
        /// hidden only by the filter is revealed by choosing "Show All", whose ValueChanged clears
        /// the filter before selection.
        /// </summary>
        internal bool SelectComponentRole(string name)
        {
            if (!this.hasPopulated)
                return false;

            UltraTreeNode node = this.FindComponentRoleNode(name);

            // Component not found
            if (node == null)
                return false;

            if (false == node.Visible)
            {
                string title = null;
                string message = null;

                // The node is not visible. Show a message
                // Check if the node is not valid for the style set
                if (false == this.IsComponentRoleValidForCurrentStyleSet(name))
                {
                    title = LocalizedStrings.MessageRoleNotValidForCurrentStyleSetTitle;
                    message = string.Format(LocalizedStrings.MessageRoleNotValidForCurrentStyleSetText, name);

                    using (UltraMessageBoxInfo dlgInfo = new UltraMessageBoxInfo())
                    {
                        dlgInfo.Owner = this;
                        dlgInfo.Text = message;
                        dlgInfo.Caption = title;
                        dlgInfo.Buttons = MessageBoxButtons.OK;
                        this.AppStylistSupport.UltraMessageBoxManager.ShowMessageBox(dlgInfo);
                    }
                    return false;
                }
                else
                {
                    this.cboFilter.SelectedIndex = 0;
                }
            }

            this.SetSelectedObject(node.Tag);

            return true;
        }

        /// <summary>
        /// Selects a UI role by name; the roleState argument of the two-argument overload is not
        /// read there.
        /// </summary>
        internal bool SelectUIRole(string name)
        {
            return this.SelectUIRole(name, RoleState.Normal);
        }

        /// <summary>
        /// Same flow as SelectComponentRole, but validity is tested on the RoleNode against the
        /// style set's components and their shared objects.
        /// </summary>
        internal bool SelectUIRole(string name, RoleState roleState)
        {
            if (!this.hasPopulated)
                return false;

            UltraTreeNode node = this.FindUIRoleNode(name);

            // Component not found
            if (node == null)
                return false;

            if (false == node.Visible)
            {
                // The node is not visible. Show a message
                // Check if the node is not valid for the style set
                if (false == this.IsUIRoleValidForCurrentStyleSet(node.Tag as RoleNode))
                {
                    string title = LocalizedStrings.MessageRoleNotValidForCurrentStyleSetTitle;
                    string message = string.Format(LocalizedStrings.MessageRoleNotValidForCurrentStyleSetText, name);

                    using (UltraMessageBoxInfo dlgInfo = new UltraMessageBoxInfo())
                    {
                        dlgInfo.Owner = this;
                        dlgInfo.Text = message;
                        dlgInfo.Caption = title;
                        dlgInfo.Buttons = MessageBoxButtons.OK;
                        this.AppStylistSupport.UltraMessageBoxManager.ShowMessageBox(dlgInfo);
                    }
                    return false;
                }
                else
                {
                    this.cboFilter.SelectedIndex = 0;
                }
            }

            this.SetSelectedObject(node.Tag);

            return true;
        }

        /// <summary>
        /// Shared objects have no style-set validity check; a hidden node simply resets the filter
        /// to "Show All" before selecting.
        /// </summary>
        internal bool SelectSharedObjectRole(string name)
        {
            if (!this.hasPopulated)
                return false;

            UltraTreeNode node = this.FindSharedObjectNode(name);

            // Component not found
            if (node == null)
                return false;

            if (false == node.Visible)
            {
                // The node is not visible, so show all roles
                this.cboFilter.SelectedIndex = 0;
            }

            this.SetSelectedObject(node.Tag);

            return true;
        }

        private void UpdateRoleInfo()
        {
            this.PopulateUsedByList();
        }

        /// <summary>
        /// Refreshes bold for just the selected node after its settings change; its ancestors and
        /// children are not revisited.
        /// </summary>
        internal void UpdateUsedStateOfSelectedRoleNode()
        {
            UltraTreeNode selectedNode = null;

            if (this.treRoles.SelectedNodes.Count > 0)
            {
                selectedNode = this.treRoles.SelectedNodes[0];
            }

            if (selectedNode == null)
                return;

            this.HighlightUsedRoles(selectedNode);
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal ApplicationStyleLibrary ApplicationStyleLibrary
        {
            get { return this.applicationStyleLibrary; }
            // Assigning the same library again does nothing; a different instance, including null,
            // rebuilds the tree and the filter combo.
            set
            {
                if (this.applicationStyleLibrary == value)
                {
                    return;
                }
                this.applicationStyleLibrary = value;
                this.PopulateRoles();
            }
        }

        /// <summary>
        /// Lazily loads the component list for the selected style set; while AppStylistSupport is
        /// null it stays null, which callers read as no restriction.
        /// </summary>
        private ComponentRoleInfo[] ComponentRolesForCurrentStyleSet
        {
            get
            {
                if ( this.componentRolesForCurrentStyleSet == null && this.AppStylistSupport != null )
                    this.componentRolesForCurrentStyleSet = this.GetComponentRolesForStyleSet(this.AppStylistSupport.SelectedStyleSet);

                return this.componentRolesForCurrentStyleSet;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal object SelectedObject
        {
            get { return this.selectedObject; }
            // Setting goes through SetSelectedObject with RoleSelected enabled.
            set { this.SetSelectedObject(value); }
        }

        /// <summary>
        /// Created once per population and shared by all UI role node collections, so the generic
        /// image is set in one place.
        /// </summary>
        private Appearance UiRoleNodeDefaultAppearance
        {
            get
            {
                if (this.uiRoleNodeDefaultAppearance == null)
                {
                    this.uiRoleNodeDefaultAppearance = new Appearance();
                    this.uiRoleNodeDefaultAppearance.Image = Utils.GetImage(EnumImage.GenericNode);
                }
                return this.uiRoleNodeDefaultAppearance;
            }
        }

        /// <summary>
        /// Replaces each node's Tag with the library's current instance of the same role, looked up
        /// by name or key, so the tree keeps working after the library's objects are replaced.
        /// </summary>
        internal void UpdateReferences()
        {
            this.UpdateReferences(this.treRoles.Nodes);
        }

        private void UpdateReferences(TreeNodesCollection nodes)
        {
            foreach (UltraTreeNode node in nodes)
            {
                RoleExplorerContext context = this.GetContext(node.Tag);
                switch (context)
                {
                    case RoleExplorerContext.UIRole:
                        RoleNode roleNode = (RoleNode)node.Tag;
                        this.UpdateReference(node, roleNode);
                        break;
                    case RoleExplorerContext.ComponentRole:
                        ComponentRoleInfo componentRoleInfo = (ComponentRoleInfo)node.Tag;
                        this.UpdateReference(node, componentRoleInfo);
                        break;
                    case RoleExplorerContext.SharedObjectRole:
                        SharedObjectInfo sharedObjectInfo = (SharedObjectInfo)node.Tag;
                        this.UpdateReference(node, sharedObjectInfo);
                        break;
                    case RoleExplorerContext.StyleSet:
                        StyleSetSettings styleSetSettings = (StyleSetSettings)node.Tag;
                        this.UpdateReference(node, styleSetSettings);
                        break;
                    case RoleExplorerContext.Resource:
                        break;
                    case RoleExplorerContext.None:
                        break;
                    case RoleExplorerContext.Unknown:
                        break;
                }
                // The Tag was just replaced with the library's current instance, so selectedObject
                // is resynchronised for a selected node. Reference comparisons in
                // SetSelectedObject and FindTreeNode depend on this. Child nodes are visited
                // after their parent, so each parent's Tag is current when its children are.
                if (node.Selected)
                    this.selectedObject = node.Tag;

                this.UpdateReferences(node.Nodes);
            }
        }

        /// <summary>
        /// Looks the role up by name among its parent role's children, whose Tag has already been
        /// refreshed. Top-level UI roles sit under the branch root, whose Tag is null, so they are
        /// looked up in RootRoles.
        /// </summary>
        private void UpdateReference(UltraTreeNode node, RoleNode roleNode)
        {
            UltraTreeNode parentNode = node.Parent;
            RoleNodeCollection roleNodes = this.ApplicationStyleLibrary.RootRoles;
            if (parentNode != null)
            {
                RoleNode parentRole = parentNode.Tag as RoleNode;
                if (parentRole != null)
                {
                    roleNodes = parentRole.Nodes;
                }
            }
            node.Tag = roleNodes[roleNode.Name];
        }

        private void UpdateReference(UltraTreeNode node, ComponentRoleInfo componentRoleInfo)
        {
            node.Tag = this.ApplicationStyleLibrary.ComponentRoles[componentRoleInfo.Name];
        }

        private void UpdateReference(UltraTreeNode node, SharedObjectInfo sharedObjectInfo)
        {
            node.Tag = this.ApplicationStyleLibrary.SharedObjects[sharedObjectInfo.Name];
        }

        private void UpdateReference(UltraTreeNode node, StyleSetSettings styleSetSettings)
        {
            // Style sets are looked up by Key rather than by name.
            node.Tag = this.ApplicationStyleLibrary.StyleSets[styleSetSettings.Key];
        }

        internal override void OnAppStylistSupportChanged()
        {
            // Assumes AppStylistSupport is set whenever this is called.
            this.helpProvider1.HelpNamespace = this.AppStylistSupport.HelpFileName;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Places the combo 4 pixels right of the label and sizes it to leave a 4 pixel right
            // margin: a label ending at 106 in a 264-wide panel gives left 110 and width 150.
            this.cboFilter.Left = this.lblFilterByControl.Right + 4;
            this.cboFilter.Width = this.pnlFilter.Width - (this.cboFilter.Left + 4);
        }

        internal override void LocalizeStrings()
        {
            base.LocalizeStrings();

            // Group Box
            this.grpUsedBy.Text = SR.GetString("RoleTree_UsedByList_Title");

            // Captions are set on the root tools, whose shared properties also label the popup
            // menu instances.
            this.ultraToolbarsManager1.Tools["ResetRole"].SharedProps.Caption = SR.GetString("RoleTree_ContextMenuItem_ResetRole");
            this.ultraToolbarsManager1.Tools["ResetRoleRecursive"].SharedProps.Caption = SR.GetString("RoleTree_ContextMenuItem_ResetRoleAndDescendants");
            this.lblFilterByControl.Text = SR.GetString("RoleTree_FilterByControl_Label");
        }

        internal event EventHandler RoleSelected;

        protected virtual void OnRoleSelected()
        {
            if (RoleSelected != null)
                RoleSelected(this, EventArgs.Empty);
        }
                
        /// <summary>
        /// Only the first new selection matters because the tree is single-select; an empty
        /// selection clears SelectedObject.
        /// </summary>
        private void treRoles_AfterSelect(object sender, Infragistics.Win.UltraWinTree.SelectEventArgs e)
        {
            if (e.NewSelections.Count == 0)
                this.SelectedObject = null;
            else
                this.SelectedObject = e.NewSelections[0].Tag;
        }
        
        private void cboFilter_ValueChanged(object sender, EventArgs e)
        {
            this.RefreshFilter();
        }

        /// <summary>
        /// Suppresses normal link opening and instead selects the role a used-by entry points at;
        /// entries are expected to arrive with their tree node as the click context. Entries of
        /// other tag types are ignored.
        /// </summary>
        private void formattedLinkEditor_LinkClicked(object sender, Infragistics.Win.FormattedLinkLabel.LinkClickedEventArgs e)
        {
            e.OpenLink = false;
            UltraTreeNode node = e.Context as UltraTreeNode;
            if (node == null || node.Tag == null)
                return;

            if (node.Tag is ComponentRoleInfo)
            {
                ComponentRoleInfo componentRoleInfo = (ComponentRoleInfo)node.Tag;
                this.SelectComponentRole(componentRoleInfo.Name);
                return;
            }
            if (node.Tag is SharedObjectInfo)
            {
                SharedObjectInfo sharedObjectInfo = (SharedObjectInfo)node.Tag;
                this.SelectSharedObjectRole(sharedObjectInfo.Name);
                return;
            }
        }

        /// <summary>
        /// Cancels the context menu unless a UI role node is selected, since reset applies only to
        /// UI roles.
        /// </summary>
        private void ultraToolbarsManager1_BeforeToolDropdown(object sender, BeforeToolDropdownEventArgs e)
        {
            if (treRoles.SelectedNodes.Count == 0)
            {
                e.Cancel = true;
                return;
            }
            UltraTreeNode selectedNode = treRoles.SelectedNodes[0];
            switch (GetContext(selectedNode.Tag))
            {
                case RoleExplorerContext.UIRole:
                    break;
                default:
                    e.Cancel = true;
                    break;
            }
        }

        /// <summary>
        /// A right click selects the node under the pointer before the context menu drops down, so
        /// BeforeToolDropdown and the reset tools act on that node; the selection change also runs
        /// through AfterSelect.
        /// </summary>
        private void treRoles_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            UltraTree ultraTree = sender as UltraTree;
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                UltraTreeNode nodeFromPoint = ultraTree.GetNodeFromPoint(e.X, e.Y);
                if (nodeFromPoint != null)
                    nodeFromPoint.Selected = true;
            }
        }

        /// <summary>
        /// Maps tool keys to reset calls; ResetRoleRecursive also resets the role's descendants.
        /// </summary>
        private void ultraToolbarsManager1_ToolClick(object sender, ToolClickEventArgs e)
        {
            switch (e.Tool.Key)
            {
                case "ResetRole":
                    this.ResetRole();
                    break;
                case "ResetRoleRecursive":
                    this.ResetRole(true);
                    break;
            }
        }
    }

}
