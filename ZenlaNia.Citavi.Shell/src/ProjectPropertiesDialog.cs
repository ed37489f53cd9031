using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using ZenlaNia.Controls;
using Infragistics.Win.UltraWinTabControl;

namespace ZenlaNia.Citavi.Shell
{
    public partial class ProjectPropertiesDialog : ProjectShellForm
    {
        #region ( ) Designer Generated Code

        [System.CodeDom.Compiler.GeneratedCode("Windows Forms Designer", "2010")]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.UltraWinToolbars.UltraToolbar UltraToolbar1 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("Standard");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool PopupMenuTool1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Variables");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool PopupMenuTool2 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Variables");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool PopupMenuTool3 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("SyncFolderVariables");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool PopupMenuTool4 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ProcessVariables");
            Infragistics.Win.UltraWinToolbars.ListTool ListTool1 = new Infragistics.Win.UltraWinToolbars.ListTool("SyncFoldersVariablesList");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool PopupMenuTool5 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("SyncFolderVariables");
            Infragistics.Win.UltraWinToolbars.ListTool ListTool2 = new Infragistics.Win.UltraWinToolbars.ListTool("SyncFoldersVariablesList");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool PopupMenuTool6 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ProcessVariables");
            Infragistics.Win.UltraWinToolbars.ListTool ListTool3 = new Infragistics.Win.UltraWinToolbars.ListTool("ProcessVariablesList");
            Infragistics.Win.UltraWinToolbars.ListTool ListTool4 = new Infragistics.Win.UltraWinToolbars.ListTool("ProcessVariablesList");
            Infragistics.Win.Appearance Appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance Appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance Appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance Appearance10 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProjectPropertiesDialog));
            Infragistics.Win.Appearance Appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance Appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance Appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance Appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance Appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance Appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinTree.Override Override7 = new Infragistics.Win.UltraWinTree.Override();
            Infragistics.Win.UltraWinTree.Override Override8 = new Infragistics.Win.UltraWinTree.Override();
            Infragistics.Win.UltraWinTabControl.UltraTab UltraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab(true);
            Infragistics.Win.UltraWinTabControl.UltraTab UltraTab2 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab UltraTab3 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab UltraTab30 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab UltraTab9 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab UltraTab27 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinToolbars.PopupMenuTool AccountsGridContextMenu = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("AccountsGridContextMenu");
            Infragistics.Win.UltraWinToolbars.ButtonTool DeleteAccount = new Infragistics.Win.UltraWinToolbars.ButtonTool("DeleteAccount");
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ImportAccounts");
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ImportAccounts");
            Infragistics.Win.UltraWinToolbars.ButtonTool DeleteAccount1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("DeleteAccount");
            Infragistics.Win.Appearance aDeleteAccount = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool DeleteUnusedItems = new Infragistics.Win.UltraWinToolbars.ButtonTool("DeleteUnusedItems");
            this.databaseTabPageControl = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.showProjectCacheFolderInExplorerLabel = new ZenlaNia.Controls.Label();
            this.projectCacheEditor = new ZenlaNia.Controls.TextEditor();
            this.projectCacheLabel = new ZenlaNia.Controls.Label();
            this.projectIdEditor = new ZenlaNia.Controls.TextEditor();
            this.projectIdLabel = new ZenlaNia.Controls.Label();
            this.showInExplorerLabel = new ZenlaNia.Controls.Label();
            this.fileNameEditor = new ZenlaNia.Controls.TextEditor();
            this.fileSizeEditor = new ZenlaNia.Controls.TextEditor();
            this.lastChangeTimeLabel = new ZenlaNia.Controls.Label();
            this.fileNameLabel = new ZenlaNia.Controls.Label();
            this.lastChangeTimeEditor = new ZenlaNia.Controls.TextEditor();
            this.fileSizeLabel = new ZenlaNia.Controls.Label();
            this.ultraTabPageControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.variablesPanel = new System.Windows.Forms.Panel();
            this._variablesPanel_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.variablesToolbarsManager = new ZenlaNia.Controls.ToolbarsManager(this.components);
            this._variablesPanel_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._variablesPanel_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._variablesPanel_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.pathsOtherOptionsPanel = new System.Windows.Forms.Panel();
            this.correctPathsButton = new ZenlaNia.Controls.Button();
            this.convertPathsButton = new ZenlaNia.Controls.Button();
            this.useRelativePathsCheckBox = new ZenlaNia.Controls.CheckBox();
            this.autoExportPdfAnnotationsCheckBox = new ZenlaNia.Controls.CheckBox();
            this.linePanel = new System.Windows.Forms.Panel();
            this.attachmentsFolderPathSafeShowInExplorerLabel = new ZenlaNia.Controls.Label();
            this.attachmentsFolderPathShowInExplorerLabel = new ZenlaNia.Controls.Label();
            this.attachmentsFolderPathWarningPictureBox = new System.Windows.Forms.PictureBox();
            this.attachmentsFolderPathSafeEditor = new ZenlaNia.Controls.TextEditor();
            this.attachmentsFolderPathEditor = new ZenlaNia.Controls.TextEditor();
            this.attachmentsFolderPathSafeLabel = new ZenlaNia.Controls.Label();
            this.attachmentsFolderPathLabel = new ZenlaNia.Controls.Label();
            this.resetAttachmentsFolderPathButton = new ZenlaNia.Controls.Button();
            this.refreshPathsButton = new ZenlaNia.Controls.Button();
            this.browseAttachmentsFolderPathButton = new ZenlaNia.Controls.Button();
            this.attachmentsFolderPathDBServerInfoLabel = new ZenlaNia.Controls.Label();
            this.ultraTabPageControl2 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.projectSizeLabel2 = new ZenlaNia.Controls.FormattedLinkLabel();
            this.cacheCloudAttachmentsButton = new ZenlaNia.Controls.Button();
            this.autoRenameGroupBox = new ZenlaNia.Controls.GroupBox();
            this.autoRenameSeparatorEditor = new ZenlaNia.Controls.TextEditor();
            this.autoRenameLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.autoRenamePropertyId1Editor = new ZenlaNia.Controls.TextEditor();
            this.autoRenamePropertyId2Editor = new ZenlaNia.Controls.TextEditor();
            this.autoRenamePropertyId3Editor = new ZenlaNia.Controls.TextEditor();
            this.autoRenamePropertyId4Editor = new ZenlaNia.Controls.TextEditor();
            this.autoRenameCheckBox = new ZenlaNia.Controls.CheckBox();
            this.autoRenameSeparatorLabel = new ZenlaNia.Controls.Label();
            this.createdByModifiedByTabPageControl = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.createdByModifiedByPanel = new System.Windows.Forms.Panel();
            this.executeReplaceContactButton = new ZenlaNia.Controls.Button();
            this.createdByModifiedByReplaceByContactTextTextEditor = new ZenlaNia.Controls.TextEditor();
            this.createdByModifiedByReplaceByContactTextRadioButton = new ZenlaNia.Controls.RadioButton();
            this.createdByModifiedByReplaceByContactKeyTextEditor = new ZenlaNia.Controls.TextEditor();
            this.createdByModifiedByReplaceByContactKeyRadioButton = new ZenlaNia.Controls.RadioButton();
            this.createdByModifiedByReplaceByContactLabel = new ZenlaNia.Controls.Label();
            this.createdByModifiedByExstingTextEditor = new ZenlaNia.Controls.TextEditor();
            this.createdByModifiedByExstingContactLabel = new ZenlaNia.Controls.Label();
            this.createdByModifiedByTitleLabel = new ZenlaNia.Controls.Label();
            this.statisticsTabPageControl = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.projectSizeLabel = new ZenlaNia.Controls.FormattedLinkLabel();
            this.deleteUnusedItemsButton = new ZenlaNia.Controls.Button();
            this.statisticsTree = new ZenlaNia.Controls.CheckBoxTreeView();
            this.projectTabPageControl = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.dataCenterLabel = new ZenlaNia.Controls.Label();
            this.dataCenterTextEditor = new ZenlaNia.Controls.TextEditor();
            this.cloudDbLabel = new ZenlaNia.Controls.Label();
            this.cloudDbTextBox = new ZenlaNia.Controls.TextEditor();
            this.convertToUtcButton = new ZenlaNia.Controls.Button();
            this.descriptionLabel = new ZenlaNia.Controls.Label();
            this.projectKeyLabel = new ZenlaNia.Controls.Label();
            this.projectKeyEditor = new ZenlaNia.Controls.TextEditor();
            this.descriptionEditor = new ZenlaNia.Controls.TextEditor();
            this.okButton = new ZenlaNia.Controls.Button();
            this.contentPanel = new System.Windows.Forms.Panel();
            this.cancelledButton = new ZenlaNia.Controls.Button();
            this.mainTabControl = new ZenlaNia.Controls.TabControl();
            this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this.mainTabControlSharedControl = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this.applyButton = new ZenlaNia.Controls.Button();
            this.helpBox = new ZenlaNia.Citavi.Shell.Controls.Help.CitaviHelpBox();
            this.focusTimer = new System.Windows.Forms.Timer(this.components);
            this.toolbarsManager = new ZenlaNia.Controls.ToolbarsManager(this.components);
            this._CreateProjectDialog_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._CreateProjectDialog_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._CreateProjectDialog_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._CreateProjectDialog_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.databaseTabPageControl.SuspendLayout();
            this.ultraTabPageControl1.SuspendLayout();
            this.variablesPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.variablesToolbarsManager)).BeginInit();
            this.pathsOtherOptionsPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.attachmentsFolderPathWarningPictureBox)).BeginInit();
            this.ultraTabPageControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.autoRenameGroupBox)).BeginInit();
            this.autoRenameGroupBox.SuspendLayout();
            this.autoRenameLayoutPanel.SuspendLayout();
            this.createdByModifiedByTabPageControl.SuspendLayout();
            this.createdByModifiedByPanel.SuspendLayout();
            this.statisticsTabPageControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.statisticsTree)).BeginInit();
            this.projectTabPageControl.SuspendLayout();
            this.contentPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mainTabControl)).BeginInit();
            this.mainTabControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.toolbarsManager)).BeginInit();
            this.SuspendLayout();
            // 
            // databaseTabPageControl
            // 
            this.databaseTabPageControl.Controls.Add(this.showProjectCacheFolderInExplorerLabel);
            this.databaseTabPageControl.Controls.Add(this.projectCacheEditor);
            this.databaseTabPageControl.Controls.Add(this.projectCacheLabel);
            this.databaseTabPageControl.Controls.Add(this.projectIdEditor);
            this.databaseTabPageControl.Controls.Add(this.projectIdLabel);
            this.databaseTabPageControl.Controls.Add(this.showInExplorerLabel);
            this.databaseTabPageControl.Controls.Add(this.fileNameEditor);
            this.databaseTabPageControl.Controls.Add(this.fileSizeEditor);
            this.databaseTabPageControl.Controls.Add(this.lastChangeTimeLabel);
            this.databaseTabPageControl.Controls.Add(this.fileNameLabel);
            this.databaseTabPageControl.Controls.Add(this.lastChangeTimeEditor);
            this.databaseTabPageControl.Controls.Add(this.fileSizeLabel);
            this.databaseTabPageControl.Location = new System.Drawing.Point(-10000, -10000);
            this.databaseTabPageControl.Name = "databaseTabPageControl";
            this.databaseTabPageControl.Padding = new System.Windows.Forms.Padding(20);
            this.databaseTabPageControl.Size = new System.Drawing.Size(692, 433);
            this.databaseTabPageControl.MouseEnter += new System.EventHandler(this.ChangeHelpContext);
            // 
            // showProjectCacheFolderInExplorerLabel
            // 
            this.showProjectCacheFolderInExplorerLabel.Location = new System.Drawing.Point(157, 172);
            this.showProjectCacheFolderInExplorerLabel.Margin = new System.Windows.Forms.Padding(0, 5, 5, 0);
            this.showProjectCacheFolderInExplorerLabel.Name = "showProjectCacheFolderInExplorerLabel";
            this.showProjectCacheFolderInExplorerLabel.Size = new System.Drawing.Size(199, 15);
            this.showProjectCacheFolderInExplorerLabel.Style = ZenlaNia.Controls.LabelStyle.Link;
            this.showProjectCacheFolderInExplorerLabel.TabIndex = 5;
            this.showProjectCacheFolderInExplorerLabel.TabStop = true;
            this.showProjectCacheFolderInExplorerLabel.Text = "Ordner im Windows-Explorer öffnen";
            this.showProjectCacheFolderInExplorerLabel.Visible = false;
            this.showProjectCacheFolderInExplorerLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.openFolderLabel_LinkClicked);
            // 
            // projectCacheEditor
            // 
            this.projectCacheEditor.AllowCut = false;
            this.projectCacheEditor.AllowPaste = false;
            this.projectCacheEditor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.projectCacheEditor.Location = new System.Drawing.Point(157, 123);
            this.projectCacheEditor.Multiline = true;
            this.projectCacheEditor.Name = "projectCacheEditor";
            this.projectCacheEditor.ReadOnly = true;
            this.projectCacheEditor.Size = new System.Drawing.Size(515, 44);
            this.projectCacheEditor.TabIndex = 4;
            this.projectCacheEditor.Visible = false;
            // 
            // projectCacheLabel
            // 
            this.projectCacheLabel.Location = new System.Drawing.Point(20, 125);
            this.projectCacheLabel.Name = "projectCacheLabel";
            this.projectCacheLabel.Size = new System.Drawing.Size(85, 15);
            this.projectCacheLabel.TabIndex = 3;
            this.projectCacheLabel.Text = "Project-Cache:";
            this.projectCacheLabel.Visible = false;
            // 
            // projectIdEditor
            // 
            this.projectIdEditor.AllowCut = false;
            this.projectIdEditor.AllowPaste = false;
            this.projectIdEditor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.projectIdEditor.Location = new System.Drawing.Point(157, 253);
            this.projectIdEditor.Name = "projectIdEditor";
            this.projectIdEditor.ReadOnly = true;
            this.projectIdEditor.Size = new System.Drawing.Size(515, 21);
            this.projectIdEditor.TabIndex = 11;
            this.projectIdEditor.Visible = false;
            // 
            // projectIdLabel
            // 
            this.projectIdLabel.Location = new System.Drawing.Point(20, 256);
            this.projectIdLabel.Name = "projectIdLabel";
            this.projectIdLabel.Size = new System.Drawing.Size(103, 15);
            this.projectIdLabel.TabIndex = 10;
            this.projectIdLabel.Text = "Interne Projekt-ID:";
            this.projectIdLabel.Visible = false;
            // 
            // showInExplorerLabel
            // 
            this.showInExplorerLabel.Location = new System.Drawing.Point(157, 96);
            this.showInExplorerLabel.Margin = new System.Windows.Forms.Padding(0, 5, 5, 0);
            this.showInExplorerLabel.Name = "showInExplorerLabel";
            this.showInExplorerLabel.Size = new System.Drawing.Size(199, 15);
            this.showInExplorerLabel.Style = ZenlaNia.Controls.LabelStyle.Link;
            this.showInExplorerLabel.TabIndex = 2;
            this.showInExplorerLabel.TabStop = true;
            this.showInExplorerLabel.Text = "Ordner im Windows-Explorer öffnen";
            this.showInExplorerLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.openFolderLabel_LinkClicked);
            // 
            // fileNameEditor
            // 
            this.fileNameEditor.AllowCut = false;
            this.fileNameEditor.AllowPaste = false;
            this.fileNameEditor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.fileNameEditor.Location = new System.Drawing.Point(157, 20);
            this.fileNameEditor.Margin = new System.Windows.Forms.Padding(0, 20, 0, 0);
            this.fileNameEditor.Multiline = true;
            this.fileNameEditor.Name = "fileNameEditor";
            this.fileNameEditor.ReadOnly = true;
            this.fileNameEditor.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
            this.fileNameEditor.Size = new System.Drawing.Size(515, 71);
            this.fileNameEditor.TabIndex = 1;
            // 
            // fileSizeEditor
            // 
            this.fileSizeEditor.AllowCut = false;
            this.fileSizeEditor.AllowPaste = false;
            this.fileSizeEditor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.fileSizeEditor.Location = new System.Drawing.Point(157, 213);
            this.fileSizeEditor.Margin = new System.Windows.Forms.Padding(0, 20, 0, 0);
            this.fileSizeEditor.Name = "fileSizeEditor";
            this.fileSizeEditor.ReadOnly = true;
            this.fileSizeEditor.Size = new System.Drawing.Size(515, 21);
            this.fileSizeEditor.TabIndex = 7;
            // 
            // lastChangeTimeLabel
            // 
            this.lastChangeTimeLabel.Location = new System.Drawing.Point(20, 236);
            this.lastChangeTimeLabel.Name = "lastChangeTimeLabel";
            this.lastChangeTimeLabel.Size = new System.Drawing.Size(116, 15);
            this.lastChangeTimeLabel.TabIndex = 8;
            this.lastChangeTimeLabel.Text = "Zuletzt geändert am:";
            // 
            // fileNameLabel
            // 
            this.fileNameLabel.Location = new System.Drawing.Point(20, 23);
            this.fileNameLabel.Name = "fileNameLabel";
            this.fileNameLabel.Size = new System.Drawing.Size(34, 15);
            this.fileNameLabel.TabIndex = 0;
            this.fileNameLabel.Text = "Pfad:";
            // 
            // lastChangeTimeEditor
            // 
            this.lastChangeTimeEditor.AllowCut = false;
            this.lastChangeTimeEditor.AllowPaste = false;
            this.lastChangeTimeEditor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.lastChangeTimeEditor.Location = new System.Drawing.Point(157, 233);
            this.lastChangeTimeEditor.Name = "lastChangeTimeEditor";
            this.lastChangeTimeEditor.ReadOnly = true;
            this.lastChangeTimeEditor.Size = new System.Drawing.Size(515, 21);
            this.lastChangeTimeEditor.TabIndex = 9;
            // 
            // fileSizeLabel
            // 
            this.fileSizeLabel.Location = new System.Drawing.Point(20, 216);
            this.fileSizeLabel.Name = "fileSizeLabel";
            this.fileSizeLabel.Size = new System.Drawing.Size(68, 15);
            this.fileSizeLabel.TabIndex = 6;
            this.fileSizeLabel.Text = "Dateigröße:";
            // 
            // ultraTabPageControl1
            // 
            this.ultraTabPageControl1.Controls.Add(this.variablesPanel);
            this.ultraTabPageControl1.Controls.Add(this.pathsOtherOptionsPanel);
            this.ultraTabPageControl1.Controls.Add(this.linePanel);
            this.ultraTabPageControl1.Controls.Add(this.attachmentsFolderPathSafeShowInExplorerLabel);
            this.ultraTabPageControl1.Controls.Add(this.attachmentsFolderPathShowInExplorerLabel);
            this.ultraTabPageControl1.Controls.Add(this.attachmentsFolderPathWarningPictureBox);
            this.ultraTabPageControl1.Controls.Add(this.attachmentsFolderPathSafeEditor);
            this.ultraTabPageControl1.Controls.Add(this.attachmentsFolderPathEditor);
            this.ultraTabPageControl1.Controls.Add(this.attachmentsFolderPathSafeLabel);
            this.ultraTabPageControl1.Controls.Add(this.attachmentsFolderPathLabel);
            this.ultraTabPageControl1.Controls.Add(this.resetAttachmentsFolderPathButton);
            this.ultraTabPageControl1.Controls.Add(this.refreshPathsButton);
            this.ultraTabPageControl1.Controls.Add(this.browseAttachmentsFolderPathButton);
            this.ultraTabPageControl1.Controls.Add(this.attachmentsFolderPathDBServerInfoLabel);
            this.ultraTabPageControl1.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl1.Name = "ultraTabPageControl1";
            this.ultraTabPageControl1.Size = new System.Drawing.Size(692, 433);
            this.ultraTabPageControl1.MouseEnter += new System.EventHandler(this.ChangeHelpContext);
            // 
            // variablesPanel
            // 
            this.variablesPanel.Controls.Add(this._variablesPanel_Toolbars_Dock_Area_Left);
            this.variablesPanel.Controls.Add(this._variablesPanel_Toolbars_Dock_Area_Right);
            this.variablesPanel.Controls.Add(this._variablesPanel_Toolbars_Dock_Area_Bottom);
            this.variablesPanel.Controls.Add(this._variablesPanel_Toolbars_Dock_Area_Top);
            this.variablesPanel.Location = new System.Drawing.Point(158, 56);
            this.variablesPanel.Name = "variablesPanel";
            this.variablesPanel.Size = new System.Drawing.Size(194, 23);
            this.variablesPanel.TabIndex = 15;
            // 
            // _variablesPanel_Toolbars_Dock_Area_Left
            // 
            this._variablesPanel_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._variablesPanel_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.White;
            this._variablesPanel_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this._variablesPanel_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._variablesPanel_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 21);
            this._variablesPanel_Toolbars_Dock_Area_Left.Name = "_variablesPanel_Toolbars_Dock_Area_Left";
            this._variablesPanel_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 2);
            this._variablesPanel_Toolbars_Dock_Area_Left.ToolbarsManager = this.variablesToolbarsManager;
            this.variablesToolbarsManager.DesignerFlags = 1;
            this.variablesToolbarsManager.DockWithinContainer = this.variablesPanel;
            this.variablesToolbarsManager.DrawLineBelow = false;
            this.variablesToolbarsManager.DrawTextBoxBorder = false;
            this.variablesToolbarsManager.InheritColorScheme = false;
            this.variablesToolbarsManager.ShowFullMenusDelay = 500;
            UltraToolbar1.DockedColumn = 0;
            UltraToolbar1.DockedRow = 0;
            UltraToolbar1.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            PopupMenuTool1});
            UltraToolbar1.Text = "Standard";
            this.variablesToolbarsManager.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            UltraToolbar1});
            PopupMenuTool2.SharedPropsInternal.Caption = "Variables";
            PopupMenuTool2.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            PopupMenuTool3,
            PopupMenuTool4});
            ListTool1.DisplayCheckmark = false;
            ListTool1.SharedPropsInternal.Caption = "SyncFoldersVariablesList";
            PopupMenuTool5.SharedPropsInternal.Caption = "SyncFolderVariables";
            PopupMenuTool5.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            ListTool2});
            PopupMenuTool6.SharedPropsInternal.Caption = "ProcessVariables";
            PopupMenuTool6.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            ListTool3});
            ListTool4.DisplayCheckmark = false;
            ListTool4.SharedPropsInternal.Caption = "ProcessVariablesList";
            this.variablesToolbarsManager.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            PopupMenuTool2,
            ListTool1,
            PopupMenuTool5,
            PopupMenuTool6,
            ListTool4});
            // 
            // _variablesPanel_Toolbars_Dock_Area_Right
            // 
            this._variablesPanel_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._variablesPanel_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.White;
            this._variablesPanel_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this._variablesPanel_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._variablesPanel_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(194, 21);
            this._variablesPanel_Toolbars_Dock_Area_Right.Name = "_variablesPanel_Toolbars_Dock_Area_Right";
            this._variablesPanel_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 2);
            this._variablesPanel_Toolbars_Dock_Area_Right.ToolbarsManager = this.variablesToolbarsManager;
            // 
            // _variablesPanel_Toolbars_Dock_Area_Bottom
            // 
            this._variablesPanel_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._variablesPanel_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.White;
            this._variablesPanel_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._variablesPanel_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._variablesPanel_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 23);
            this._variablesPanel_Toolbars_Dock_Area_Bottom.Name = "_variablesPanel_Toolbars_Dock_Area_Bottom";
            this._variablesPanel_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(194, 0);
            this._variablesPanel_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.variablesToolbarsManager;
            // 
            // _variablesPanel_Toolbars_Dock_Area_Top
            // 
            this._variablesPanel_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._variablesPanel_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.White;
            this._variablesPanel_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this._variablesPanel_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._variablesPanel_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._variablesPanel_Toolbars_Dock_Area_Top.Name = "_variablesPanel_Toolbars_Dock_Area_Top";
            this._variablesPanel_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(194, 21);
            this._variablesPanel_Toolbars_Dock_Area_Top.ToolbarsManager = this.variablesToolbarsManager;
            // 
            // pathsOtherOptionsPanel
            // 
            this.pathsOtherOptionsPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pathsOtherOptionsPanel.Controls.Add(this.correctPathsButton);
            this.pathsOtherOptionsPanel.Controls.Add(this.convertPathsButton);
            this.pathsOtherOptionsPanel.Controls.Add(this.useRelativePathsCheckBox);
            this.pathsOtherOptionsPanel.Controls.Add(this.autoExportPdfAnnotationsCheckBox);
            this.pathsOtherOptionsPanel.Location = new System.Drawing.Point(19, 298);
            this.pathsOtherOptionsPanel.Name = "pathsOtherOptionsPanel";
            this.pathsOtherOptionsPanel.Size = new System.Drawing.Size(647, 128);
            this.pathsOtherOptionsPanel.TabIndex = 14;
            // 
            // correctPathsButton
            // 
            this.correctPathsButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.correctPathsButton.Location = new System.Drawing.Point(296, 90);
            this.correctPathsButton.Name = "correctPathsButton";
            this.correctPathsButton.Size = new System.Drawing.Size(150, 23);
            this.correctPathsButton.TabIndex = 13;
            this.correctPathsButton.Text = "Pfade korrigieren...";
            this.correctPathsButton.Click += new System.EventHandler(this.correctRelativePathsButton_Click);
            this.correctPathsButton.Enter += new System.EventHandler(this.ChangeHelpContext);
            this.correctPathsButton.MouseHover += new System.EventHandler(this.ChangeHelpContext);
            // 
            // convertPathsButton
            // 
            this.convertPathsButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.convertPathsButton.Location = new System.Drawing.Point(139, 90);
            this.convertPathsButton.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.convertPathsButton.Name = "convertPathsButton";
            this.convertPathsButton.Size = new System.Drawing.Size(150, 23);
            this.convertPathsButton.TabIndex = 12;
            this.convertPathsButton.Text = "Pfade konvertieren...";
            this.convertPathsButton.Click += new System.EventHandler(this.convertPathsButton_Click);
            this.convertPathsButton.Enter += new System.EventHandler(this.ChangeHelpContext);
            this.convertPathsButton.MouseHover += new System.EventHandler(this.ChangeHelpContext);
            // 
            // useRelativePathsCheckBox
            // 
            this.useRelativePathsCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.useRelativePathsCheckBox.AutoSize = true;
            this.useRelativePathsCheckBox.Location = new System.Drawing.Point(139, 61);
            this.useRelativePathsCheckBox.Margin = new System.Windows.Forms.Padding(0, 0, 0, 10);
            this.useRelativePathsCheckBox.Name = "useRelativePathsCheckBox";
            this.useRelativePathsCheckBox.Size = new System.Drawing.Size(161, 19);
            this.useRelativePathsCheckBox.TabIndex = 11;
            this.useRelativePathsCheckBox.Text = "Relative Pfade verwenden";
            this.useRelativePathsCheckBox.Enter += new System.EventHandler(this.ChangeHelpContext);
            this.useRelativePathsCheckBox.MouseEnter += new System.EventHandler(this.ChangeHelpContext);
            // 
            // autoExportPdfAnnotationsCheckBox
            // 
            this.autoExportPdfAnnotationsCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.autoExportPdfAnnotationsCheckBox.AutoSize = true;
            this.autoExportPdfAnnotationsCheckBox.Location = new System.Drawing.Point(139, 18);
            this.autoExportPdfAnnotationsCheckBox.Margin = new System.Windows.Forms.Padding(0, 0, 0, 10);
            this.autoExportPdfAnnotationsCheckBox.Name = "autoExportPdfAnnotationsCheckBox";
            this.autoExportPdfAnnotationsCheckBox.Size = new System.Drawing.Size(308, 19);
            this.autoExportPdfAnnotationsCheckBox.TabIndex = 10;
            this.autoExportPdfAnnotationsCheckBox.Text = "PDF-Dateien beim Schließen automatisch exportieren";
            this.autoExportPdfAnnotationsCheckBox.Enter += new System.EventHandler(this.ChangeHelpContext);
            this.autoExportPdfAnnotationsCheckBox.MouseEnter += new System.EventHandler(this.ChangeHelpContext);
            // 
            // linePanel
            // 
            this.linePanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.linePanel.BackColor = System.Drawing.Color.Black;
            this.linePanel.Location = new System.Drawing.Point(18, 291);
            this.linePanel.Name = "linePanel";
            this.linePanel.Size = new System.Drawing.Size(648, 1);
            this.linePanel.TabIndex = 9;
            // 
            // attachmentsFolderPathSafeShowInExplorerLabel
            // 
            this.attachmentsFolderPathSafeShowInExplorerLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.attachmentsFolderPathSafeShowInExplorerLabel.Location = new System.Drawing.Point(155, 229);
            this.attachmentsFolderPathSafeShowInExplorerLabel.Margin = new System.Windows.Forms.Padding(0, 0, 5, 10);
            this.attachmentsFolderPathSafeShowInExplorerLabel.Name = "attachmentsFolderPathSafeShowInExplorerLabel";
            this.attachmentsFolderPathSafeShowInExplorerLabel.Size = new System.Drawing.Size(159, 15);
            this.attachmentsFolderPathSafeShowInExplorerLabel.Style = ZenlaNia.Controls.LabelStyle.Link;
            this.attachmentsFolderPathSafeShowInExplorerLabel.TabIndex = 7;
            this.attachmentsFolderPathSafeShowInExplorerLabel.TabStop = true;
            this.attachmentsFolderPathSafeShowInExplorerLabel.Text = "Im Windows-Explorer öffnen";
            this.attachmentsFolderPathSafeShowInExplorerLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.attachmentsFolderPathSafeShowInExplorerLabel_LinkClicked);
            // 
            // attachmentsFolderPathShowInExplorerLabel
            // 
            this.attachmentsFolderPathShowInExplorerLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.attachmentsFolderPathShowInExplorerLabel.AutoSize = false;
            this.attachmentsFolderPathShowInExplorerLabel.Location = new System.Drawing.Point(155, 94);
            this.attachmentsFolderPathShowInExplorerLabel.Margin = new System.Windows.Forms.Padding(0, 0, 5, 10);
            this.attachmentsFolderPathShowInExplorerLabel.Name = "attachmentsFolderPathShowInExplorerLabel";
            this.attachmentsFolderPathShowInExplorerLabel.Size = new System.Drawing.Size(509, 33);
            this.attachmentsFolderPathShowInExplorerLabel.Style = ZenlaNia.Controls.LabelStyle.Link;
            this.attachmentsFolderPathShowInExplorerLabel.TabIndex = 2;
            this.attachmentsFolderPathShowInExplorerLabel.TabStop = true;
            this.attachmentsFolderPathShowInExplorerLabel.Text = "Pfad";
            this.attachmentsFolderPathShowInExplorerLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.attachmentsFolderPathShowInExplorerLabel_LinkClicked);
            // 
            // attachmentsFolderPathWarningPictureBox
            // 
            this.attachmentsFolderPathWarningPictureBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.attachmentsFolderPathWarningPictureBox.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Exclamation32;
            this.attachmentsFolderPathWarningPictureBox.Location = new System.Drawing.Point(107, 149);
            this.attachmentsFolderPathWarningPictureBox.Name = "attachmentsFolderPathWarningPictureBox";
            this.attachmentsFolderPathWarningPictureBox.Size = new System.Drawing.Size(32, 32);
            this.attachmentsFolderPathWarningPictureBox.TabIndex = 7;
            this.attachmentsFolderPathWarningPictureBox.TabStop = false;
            // 
            // attachmentsFolderPathSafeEditor
            // 
            this.attachmentsFolderPathSafeEditor.AllowCut = false;
            this.attachmentsFolderPathSafeEditor.AllowPaste = false;
            this.attachmentsFolderPathSafeEditor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.attachmentsFolderPathSafeEditor.Location = new System.Drawing.Point(158, 184);
            this.attachmentsFolderPathSafeEditor.Margin = new System.Windows.Forms.Padding(0, 20, 0, 0);
            this.attachmentsFolderPathSafeEditor.Multiline = true;
            this.attachmentsFolderPathSafeEditor.Name = "attachmentsFolderPathSafeEditor";
            this.attachmentsFolderPathSafeEditor.ReadOnly = true;
            this.attachmentsFolderPathSafeEditor.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
            this.attachmentsFolderPathSafeEditor.Size = new System.Drawing.Size(509, 36);
            this.attachmentsFolderPathSafeEditor.TabIndex = 6;
            // 
            // attachmentsFolderPathEditor
            // 
            this.attachmentsFolderPathEditor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.attachmentsFolderPathEditor.Location = new System.Drawing.Point(158, 15);
            this.attachmentsFolderPathEditor.Margin = new System.Windows.Forms.Padding(0, 20, 0, 0);
            this.attachmentsFolderPathEditor.Multiline = true;
            this.attachmentsFolderPathEditor.Name = "attachmentsFolderPathEditor";
            this.attachmentsFolderPathEditor.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
            this.attachmentsFolderPathEditor.Size = new System.Drawing.Size(509, 36);
            this.attachmentsFolderPathEditor.TabIndex = 1;
            this.attachmentsFolderPathEditor.Validating += new System.ComponentModel.CancelEventHandler(this.attachmentsFolderPathEditor_Validating);
            // 
            // attachmentsFolderPathSafeLabel
            // 
            this.attachmentsFolderPathSafeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.attachmentsFolderPathSafeLabel.AutoSize = false;
            this.attachmentsFolderPathSafeLabel.Location = new System.Drawing.Point(155, 149);
            this.attachmentsFolderPathSafeLabel.Name = "attachmentsFolderPathSafeLabel";
            this.attachmentsFolderPathSafeLabel.Size = new System.Drawing.Size(362, 32);
            this.attachmentsFolderPathSafeLabel.TabIndex = 5;
            this.attachmentsFolderPathSafeLabel.Text = "Der eingestellte Pfad für Attachments ist ungültig. Aktuell wird stattdessen fol" +
                "gender Pfad verwendet:";
            // 
            // attachmentsFolderPathLabel
            // 
            this.attachmentsFolderPathLabel.AutoSize = false;
            this.attachmentsFolderPathLabel.Location = new System.Drawing.Point(32, 17);
            this.attachmentsFolderPathLabel.Name = "attachmentsFolderPathLabel";
            this.attachmentsFolderPathLabel.Size = new System.Drawing.Size(127, 34);
            this.attachmentsFolderPathLabel.TabIndex = 0;
            this.attachmentsFolderPathLabel.Text = "Pfad für Attachments:";
            // 
            // resetAttachmentsFolderPathButton
            // 
            this.resetAttachmentsFolderPathButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.resetAttachmentsFolderPathButton.Location = new System.Drawing.Point(361, 56);
            this.resetAttachmentsFolderPathButton.Margin = new System.Windows.Forms.Padding(6, 0, 0, 20);
            this.resetAttachmentsFolderPathButton.Name = "resetAttachmentsFolderPathButton";
            this.resetAttachmentsFolderPathButton.Size = new System.Drawing.Size(150, 23);
            this.resetAttachmentsFolderPathButton.TabIndex = 4;
            this.resetAttachmentsFolderPathButton.Text = "Zurücksetzen";
            this.resetAttachmentsFolderPathButton.Click += new System.EventHandler(this.resetAttachmentsFolderPathButton_Click);
            // 
            // refreshPathsButton
            // 
            this.refreshPathsButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.refreshPathsButton.Location = new System.Drawing.Point(517, 225);
            this.refreshPathsButton.Margin = new System.Windows.Forms.Padding(6, 0, 0, 6);
            this.refreshPathsButton.Name = "refreshPathsButton";
            this.refreshPathsButton.Size = new System.Drawing.Size(150, 23);
            this.refreshPathsButton.TabIndex = 8;
            this.refreshPathsButton.Text = "Aktualisieren";
            this.refreshPathsButton.Click += new System.EventHandler(this.refreshPathsButton_Click);
            // 
            // browseAttachmentsFolderPathButton
            // 
            this.browseAttachmentsFolderPathButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.browseAttachmentsFolderPathButton.Location = new System.Drawing.Point(517, 56);
            this.browseAttachmentsFolderPathButton.Margin = new System.Windows.Forms.Padding(6, 0, 0, 6);
            this.browseAttachmentsFolderPathButton.Name = "browseAttachmentsFolderPathButton";
            this.browseAttachmentsFolderPathButton.Size = new System.Drawing.Size(150, 23);
            this.browseAttachmentsFolderPathButton.TabIndex = 3;
            this.browseAttachmentsFolderPathButton.Text = "Durchsuchen...";
            this.browseAttachmentsFolderPathButton.Click += new System.EventHandler(this.browseAttachmentsFolderPathButton_Click);
            // 
            // attachmentsFolderPathDBServerInfoLabel
            // 
            this.attachmentsFolderPathDBServerInfoLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.attachmentsFolderPathDBServerInfoLabel.AutoSize = false;
            this.attachmentsFolderPathDBServerInfoLabel.Location = new System.Drawing.Point(155, 56);
            this.attachmentsFolderPathDBServerInfoLabel.Margin = new System.Windows.Forms.Padding(0, 0, 5, 10);
            this.attachmentsFolderPathDBServerInfoLabel.Name = "attachmentsFolderPathDBServerInfoLabel";
            this.attachmentsFolderPathDBServerInfoLabel.Size = new System.Drawing.Size(512, 33);
            this.attachmentsFolderPathDBServerInfoLabel.TabIndex = 2;
            this.attachmentsFolderPathDBServerInfoLabel.Text = "Verwenden Sie den Citavi DBServer Manager, um den Pfad für Attachments bei DBServe" +
                "r-Projekten zu ändern.";
            this.attachmentsFolderPathDBServerInfoLabel.Visible = false;
            this.attachmentsFolderPathDBServerInfoLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.attachmentsFolderPathShowInExplorerLabel_LinkClicked);
            // 
            // ultraTabPageControl2
            // 
            this.ultraTabPageControl2.Controls.Add(this.projectSizeLabel2);
            this.ultraTabPageControl2.Controls.Add(this.cacheCloudAttachmentsButton);
            this.ultraTabPageControl2.Controls.Add(this.autoRenameGroupBox);
            this.ultraTabPageControl2.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl2.Name = "ultraTabPageControl2";
            this.ultraTabPageControl2.Size = new System.Drawing.Size(692, 433);
            // 
            // projectSizeLabel2
            // 
            Appearance7.FontData.UnderlineAsString = "True";
            this.projectSizeLabel2.ActiveLinkAppearance = Appearance7;
            Appearance9.FontData.BoldAsString = "False";
            Appearance9.FontData.ItalicAsString = "False";
            Appearance9.FontData.Name = "Segoe UI";
            Appearance9.FontData.SizeInPoints = 9F;
            Appearance9.FontData.StrikeoutAsString = "False";
            Appearance9.FontData.UnderlineAsString = "False";
            Appearance9.TextHAlignAsString = "Left";
            Appearance9.TextVAlignAsString = "Middle";
            this.projectSizeLabel2.Appearance = Appearance9;
            Appearance8.FontData.UnderlineAsString = "True";
            this.projectSizeLabel2.HotTrackLinkAppearance = Appearance8;
            Appearance10.FontData.UnderlineAsString = "False";
            Appearance10.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(102)))), ((int)(((byte)(204)))));
            this.projectSizeLabel2.LinkAppearance = Appearance10;
            this.projectSizeLabel2.Location = new System.Drawing.Point(22, 407);
            this.projectSizeLabel2.Name = "projectSizeLabel2";
            this.projectSizeLabel2.Size = new System.Drawing.Size(403, 23);
            this.projectSizeLabel2.TabIndex = 18;
            this.projectSizeLabel2.TabStop = true;
            this.projectSizeLabel2.Value = resources.GetString("projectSizeLabel2.Value");
            this.projectSizeLabel2.Visible = false;
            Appearance13.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(102)))), ((int)(((byte)(204)))));
            this.projectSizeLabel2.VisitedLinkAppearance = Appearance13;
            this.projectSizeLabel2.LinkClicked += new Infragistics.Win.FormattedLinkLabel.LinkClickedEventHandler(this.ProjectSizeLabelLinkClicked);
            // 
            // cacheCloudAttachmentsButton
            // 
            this.cacheCloudAttachmentsButton.Location = new System.Drawing.Point(22, 26);
            this.cacheCloudAttachmentsButton.Margin = new System.Windows.Forms.Padding(0, 0, 6, 0);
            this.cacheCloudAttachmentsButton.Name = "cacheCloudAttachmentsButton";
            this.cacheCloudAttachmentsButton.Size = new System.Drawing.Size(474, 25);
            this.cacheCloudAttachmentsButton.TabIndex = 17;
            this.cacheCloudAttachmentsButton.Text = "Alle Attachments lokal vorhalten (für Offline-Arbeit)";
            this.cacheCloudAttachmentsButton.Click += new System.EventHandler(this.CacheCloudAttachmentsButtonClick);
            // 
            // autoRenameGroupBox
            // 
            this.autoRenameGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.autoRenameGroupBox.Controls.Add(this.autoRenameSeparatorEditor);
            this.autoRenameGroupBox.Controls.Add(this.autoRenameLayoutPanel);
            this.autoRenameGroupBox.Controls.Add(this.autoRenameCheckBox);
            this.autoRenameGroupBox.Controls.Add(this.autoRenameSeparatorLabel);
            this.autoRenameGroupBox.Location = new System.Drawing.Point(22, 105);
            this.autoRenameGroupBox.Name = "autoRenameGroupBox";
            this.autoRenameGroupBox.Size = new System.Drawing.Size(474, 118);
            this.autoRenameGroupBox.TabIndex = 3;
            this.autoRenameGroupBox.Text = "Automatische Umbenennung";
            this.autoRenameGroupBox.Visible = false;
            // 
            // autoRenameSeparatorEditor
            // 
            this.autoRenameSeparatorEditor.AllowCut = false;
            this.autoRenameSeparatorEditor.AllowPaste = false;
            this.autoRenameSeparatorEditor.AllowUndo = false;
            this.autoRenameSeparatorEditor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.autoRenameSeparatorEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.autoRenameSeparatorEditor.DropDownAutoWidth = false;
            this.autoRenameSeparatorEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.DrodDownList;
            this.autoRenameSeparatorEditor.Location = new System.Drawing.Point(133, 84);
            this.autoRenameSeparatorEditor.Margin = new System.Windows.Forms.Padding(0, 0, 5, 0);
            this.autoRenameSeparatorEditor.Name = "autoRenameSeparatorEditor";
            this.autoRenameSeparatorEditor.ReadOnly = true;
            this.autoRenameSeparatorEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.OneClick;
            this.autoRenameSeparatorEditor.ShowDisabledStateAsGreyText = true;
            this.autoRenameSeparatorEditor.Size = new System.Drawing.Size(82, 21);
            this.autoRenameSeparatorEditor.TabIndex = 0;
            // 
            // autoRenameLayoutPanel
            // 
            this.autoRenameLayoutPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.autoRenameLayoutPanel.ColumnCount = 4;
            this.autoRenameLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.autoRenameLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.autoRenameLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.autoRenameLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.autoRenameLayoutPanel.Controls.Add(this.autoRenamePropertyId1Editor, 0, 0);
            this.autoRenameLayoutPanel.Controls.Add(this.autoRenamePropertyId2Editor, 1, 0);
            this.autoRenameLayoutPanel.Controls.Add(this.autoRenamePropertyId3Editor, 2, 0);
            this.autoRenameLayoutPanel.Controls.Add(this.autoRenamePropertyId4Editor, 3, 0);
            this.autoRenameLayoutPanel.Location = new System.Drawing.Point(12, 55);
            this.autoRenameLayoutPanel.Name = "autoRenameLayoutPanel";
            this.autoRenameLayoutPanel.RowCount = 1;
            this.autoRenameLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.autoRenameLayoutPanel.Size = new System.Drawing.Size(452, 21);
            this.autoRenameLayoutPanel.TabIndex = 1;
            // 
            // autoRenamePropertyId1Editor
            // 
            this.autoRenamePropertyId1Editor.AllowCut = false;
            this.autoRenamePropertyId1Editor.AllowPaste = false;
            this.autoRenamePropertyId1Editor.AllowUndo = false;
            this.autoRenamePropertyId1Editor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.autoRenamePropertyId1Editor.AutoInsertNullListValue = true;
            this.autoRenamePropertyId1Editor.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.autoRenamePropertyId1Editor.DropDownAutoWidth = false;
            this.autoRenamePropertyId1Editor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.DrodDownList;
            this.autoRenamePropertyId1Editor.Location = new System.Drawing.Point(0, 0);
            this.autoRenamePropertyId1Editor.Margin = new System.Windows.Forms.Padding(0, 0, 5, 0);
            this.autoRenamePropertyId1Editor.Name = "autoRenamePropertyId1Editor";
            this.autoRenamePropertyId1Editor.ReadOnly = true;
            this.autoRenamePropertyId1Editor.SelectionMode = ZenlaNia.Controls.SelectionMode.OneClick;
            this.autoRenamePropertyId1Editor.ShowDisabledStateAsGreyText = true;
            this.autoRenamePropertyId1Editor.Size = new System.Drawing.Size(108, 21);
            this.autoRenamePropertyId1Editor.TabIndex = 0;
            // 
            // autoRenamePropertyId2Editor
            // 
            this.autoRenamePropertyId2Editor.AllowCut = false;
            this.autoRenamePropertyId2Editor.AllowPaste = false;
            this.autoRenamePropertyId2Editor.AllowUndo = false;
            this.autoRenamePropertyId2Editor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.autoRenamePropertyId2Editor.AutoInsertNullListValue = true;
            this.autoRenamePropertyId2Editor.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.autoRenamePropertyId2Editor.DropDownAutoWidth = false;
            this.autoRenamePropertyId2Editor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.DrodDownList;
            this.autoRenamePropertyId2Editor.Location = new System.Drawing.Point(113, 0);
            this.autoRenamePropertyId2Editor.Margin = new System.Windows.Forms.Padding(0, 0, 5, 0);
            this.autoRenamePropertyId2Editor.Name = "autoRenamePropertyId2Editor";
            this.autoRenamePropertyId2Editor.ReadOnly = true;
            this.autoRenamePropertyId2Editor.SelectionMode = ZenlaNia.Controls.SelectionMode.OneClick;
            this.autoRenamePropertyId2Editor.ShowDisabledStateAsGreyText = true;
            this.autoRenamePropertyId2Editor.Size = new System.Drawing.Size(108, 21);
            this.autoRenamePropertyId2Editor.TabIndex = 0;
            // 
            // autoRenamePropertyId3Editor
            // 
            this.autoRenamePropertyId3Editor.AllowCut = false;
            this.autoRenamePropertyId3Editor.AllowPaste = false;
            this.autoRenamePropertyId3Editor.AllowUndo = false;
            this.autoRenamePropertyId3Editor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.autoRenamePropertyId3Editor.AutoInsertNullListValue = true;
            this.autoRenamePropertyId3Editor.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.autoRenamePropertyId3Editor.DropDownAutoWidth = false;
            this.autoRenamePropertyId3Editor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.DrodDownList;
            this.autoRenamePropertyId3Editor.Location = new System.Drawing.Point(226, 0);
            this.autoRenamePropertyId3Editor.Margin = new System.Windows.Forms.Padding(0, 0, 5, 0);
            this.autoRenamePropertyId3Editor.Name = "autoRenamePropertyId3Editor";
            this.autoRenamePropertyId3Editor.ReadOnly = true;
            this.autoRenamePropertyId3Editor.SelectionMode = ZenlaNia.Controls.SelectionMode.OneClick;
            this.autoRenamePropertyId3Editor.ShowDisabledStateAsGreyText = true;
            this.autoRenamePropertyId3Editor.Size = new System.Drawing.Size(108, 21);
            this.autoRenamePropertyId3Editor.TabIndex = 0;
            // 
            // autoRenamePropertyId4Editor
            // 
            this.autoRenamePropertyId4Editor.AllowCut = false;
            this.autoRenamePropertyId4Editor.AllowPaste = false;
            this.autoRenamePropertyId4Editor.AllowUndo = false;
            this.autoRenamePropertyId4Editor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.autoRenamePropertyId4Editor.AutoInsertNullListValue = true;
            this.autoRenamePropertyId4Editor.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.autoRenamePropertyId4Editor.DropDownAutoWidth = false;
            this.autoRenamePropertyId4Editor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.DrodDownList;
            this.autoRenamePropertyId4Editor.Location = new System.Drawing.Point(339, 0);
            this.autoRenamePropertyId4Editor.Margin = new System.Windows.Forms.Padding(0, 0, 5, 0);
            this.autoRenamePropertyId4Editor.Name = "autoRenamePropertyId4Editor";
            this.autoRenamePropertyId4Editor.ReadOnly = true;
            this.autoRenamePropertyId4Editor.SelectionMode = ZenlaNia.Controls.SelectionMode.OneClick;
            this.autoRenamePropertyId4Editor.ShowDisabledStateAsGreyText = true;
            this.autoRenamePropertyId4Editor.Size = new System.Drawing.Size(108, 21);
            this.autoRenamePropertyId4Editor.TabIndex = 0;
            // 
            // autoRenameCheckBox
            // 
            this.autoRenameCheckBox.AutoSize = true;
            this.autoRenameCheckBox.Location = new System.Drawing.Point(12, 32);
            this.autoRenameCheckBox.Name = "autoRenameCheckBox";
            this.autoRenameCheckBox.Size = new System.Drawing.Size(244, 19);
            this.autoRenameCheckBox.TabIndex = 0;
            this.autoRenameCheckBox.Text = "Citavi-Dateien automatisch umbenennen";
            // 
            // autoRenameSeparatorLabel
            // 
            this.autoRenameSeparatorLabel.Location = new System.Drawing.Point(10, 86);
            this.autoRenameSeparatorLabel.Name = "autoRenameSeparatorLabel";
            this.autoRenameSeparatorLabel.Size = new System.Drawing.Size(79, 15);
            this.autoRenameSeparatorLabel.TabIndex = 2;
            this.autoRenameSeparatorLabel.Text = "Trennzeichen:";
            // 
            // createdByModifiedByTabPageControl
            // 
            this.createdByModifiedByTabPageControl.Controls.Add(this.createdByModifiedByPanel);
            this.createdByModifiedByTabPageControl.Location = new System.Drawing.Point(-10000, -10000);
            this.createdByModifiedByTabPageControl.Name = "createdByModifiedByTabPageControl";
            this.createdByModifiedByTabPageControl.Size = new System.Drawing.Size(692, 433);
            // 
            // createdByModifiedByPanel
            // 
            this.createdByModifiedByPanel.Controls.Add(this.executeReplaceContactButton);
            this.createdByModifiedByPanel.Controls.Add(this.createdByModifiedByReplaceByContactTextTextEditor);
            this.createdByModifiedByPanel.Controls.Add(this.createdByModifiedByReplaceByContactTextRadioButton);
            this.createdByModifiedByPanel.Controls.Add(this.createdByModifiedByReplaceByContactKeyTextEditor);
            this.createdByModifiedByPanel.Controls.Add(this.createdByModifiedByReplaceByContactKeyRadioButton);
            this.createdByModifiedByPanel.Controls.Add(this.createdByModifiedByReplaceByContactLabel);
            this.createdByModifiedByPanel.Controls.Add(this.createdByModifiedByExstingTextEditor);
            this.createdByModifiedByPanel.Controls.Add(this.createdByModifiedByExstingContactLabel);
            this.createdByModifiedByPanel.Controls.Add(this.createdByModifiedByTitleLabel);
            this.createdByModifiedByPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.createdByModifiedByPanel.Location = new System.Drawing.Point(0, 0);
            this.createdByModifiedByPanel.Margin = new System.Windows.Forms.Padding(20);
            this.createdByModifiedByPanel.Name = "createdByModifiedByPanel";
            this.createdByModifiedByPanel.Size = new System.Drawing.Size(692, 433);
            this.createdByModifiedByPanel.TabIndex = 9;
            // 
            // executeReplaceContactButton
            // 
            this.executeReplaceContactButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.executeReplaceContactButton.Location = new System.Drawing.Point(416, 253);
            this.executeReplaceContactButton.Margin = new System.Windows.Forms.Padding(0, 20, 20, 0);
            this.executeReplaceContactButton.Name = "executeReplaceContactButton";
            this.executeReplaceContactButton.Size = new System.Drawing.Size(130, 23);
            this.executeReplaceContactButton.TabIndex = 17;
            this.executeReplaceContactButton.Text = "Jetzt ausführen";
            this.executeReplaceContactButton.Click += new System.EventHandler(this.executeReplaceContactButton_Click);
            // 
            // createdByModifiedByReplaceByContactTextTextEditor
            // 
            this.createdByModifiedByReplaceByContactTextTextEditor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.createdByModifiedByReplaceByContactTextTextEditor.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.createdByModifiedByReplaceByContactTextTextEditor.Location = new System.Drawing.Point(179, 209);
            this.createdByModifiedByReplaceByContactTextTextEditor.Margin = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.createdByModifiedByReplaceByContactTextTextEditor.Name = "createdByModifiedByReplaceByContactTextTextEditor";
            this.createdByModifiedByReplaceByContactTextTextEditor.Size = new System.Drawing.Size(367, 21);
            this.createdByModifiedByReplaceByContactTextTextEditor.TabIndex = 16;
            this.createdByModifiedByReplaceByContactTextTextEditor.Enter += new System.EventHandler(this.createdByModifiedByReplaceByContactTextTextEditor_Enter);
            // 
            // createdByModifiedByReplaceByContactTextRadioButton
            // 
            this.createdByModifiedByReplaceByContactTextRadioButton.AutoSize = true;
            this.createdByModifiedByReplaceByContactTextRadioButton.Location = new System.Drawing.Point(160, 185);
            this.createdByModifiedByReplaceByContactTextRadioButton.Margin = new System.Windows.Forms.Padding(0, 10, 0, 0);
            this.createdByModifiedByReplaceByContactTextRadioButton.Name = "createdByModifiedByReplaceByContactTextRadioButton";
            this.createdByModifiedByReplaceByContactTextRadioButton.Size = new System.Drawing.Size(46, 19);
            this.createdByModifiedByReplaceByContactTextRadioButton.TabIndex = 15;
            this.createdByModifiedByReplaceByContactTextRadioButton.Text = "Text";
            this.createdByModifiedByReplaceByContactTextRadioButton.UseVisualStyleBackColor = true;
            // 
            // createdByModifiedByReplaceByContactKeyTextEditor
            // 
            this.createdByModifiedByReplaceByContactKeyTextEditor.AllowCut = false;
            this.createdByModifiedByReplaceByContactKeyTextEditor.AllowPaste = false;
            this.createdByModifiedByReplaceByContactKeyTextEditor.AllowUndo = false;
            this.createdByModifiedByReplaceByContactKeyTextEditor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.createdByModifiedByReplaceByContactKeyTextEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.createdByModifiedByReplaceByContactKeyTextEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.DrodDownList;
            this.createdByModifiedByReplaceByContactKeyTextEditor.Location = new System.Drawing.Point(179, 151);
            this.createdByModifiedByReplaceByContactKeyTextEditor.Margin = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.createdByModifiedByReplaceByContactKeyTextEditor.Name = "createdByModifiedByReplaceByContactKeyTextEditor";
            this.createdByModifiedByReplaceByContactKeyTextEditor.ReadOnly = true;
            this.createdByModifiedByReplaceByContactKeyTextEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.OneClick;
            this.createdByModifiedByReplaceByContactKeyTextEditor.Size = new System.Drawing.Size(367, 21);
            this.createdByModifiedByReplaceByContactKeyTextEditor.TabIndex = 14;
            this.createdByModifiedByReplaceByContactKeyTextEditor.TextChanged += new System.EventHandler(this.createdByModifiedByReplaceByContactKeyTextEditor_TextChanged);
            // 
            // createdByModifiedByReplaceByContactKeyRadioButton
            // 
            this.createdByModifiedByReplaceByContactKeyRadioButton.AutoSize = true;
            this.createdByModifiedByReplaceByContactKeyRadioButton.Checked = true;
            this.createdByModifiedByReplaceByContactKeyRadioButton.Location = new System.Drawing.Point(160, 127);
            this.createdByModifiedByReplaceByContactKeyRadioButton.Name = "createdByModifiedByReplaceByContactKeyRadioButton";
            this.createdByModifiedByReplaceByContactKeyRadioButton.Size = new System.Drawing.Size(128, 19);
            this.createdByModifiedByReplaceByContactKeyRadioButton.TabIndex = 13;
            this.createdByModifiedByReplaceByContactKeyRadioButton.TabStop = true;
            this.createdByModifiedByReplaceByContactKeyRadioButton.Text = "Eindeutige Identität";
            this.createdByModifiedByReplaceByContactKeyRadioButton.UseVisualStyleBackColor = true;
            // 
            // createdByModifiedByReplaceByContactLabel
            // 
            this.createdByModifiedByReplaceByContactLabel.Location = new System.Drawing.Point(20, 129);
            this.createdByModifiedByReplaceByContactLabel.Margin = new System.Windows.Forms.Padding(0, 0, 20, 0);
            this.createdByModifiedByReplaceByContactLabel.Name = "createdByModifiedByReplaceByContactLabel";
            this.createdByModifiedByReplaceByContactLabel.Size = new System.Drawing.Size(87, 15);
            this.createdByModifiedByReplaceByContactLabel.TabIndex = 12;
            this.createdByModifiedByReplaceByContactLabel.Text = "Ersetzen durch:";
            // 
            // createdByModifiedByExstingTextEditor
            // 
            this.createdByModifiedByExstingTextEditor.AllowCut = false;
            this.createdByModifiedByExstingTextEditor.AllowPaste = false;
            this.createdByModifiedByExstingTextEditor.AllowUndo = false;
            this.createdByModifiedByExstingTextEditor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.createdByModifiedByExstingTextEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.createdByModifiedByExstingTextEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.DrodDownList;
            this.createdByModifiedByExstingTextEditor.Location = new System.Drawing.Point(160, 78);
            this.createdByModifiedByExstingTextEditor.Margin = new System.Windows.Forms.Padding(0, 0, 20, 0);
            this.createdByModifiedByExstingTextEditor.Name = "createdByModifiedByExstingTextEditor";
            this.createdByModifiedByExstingTextEditor.ReadOnly = true;
            this.createdByModifiedByExstingTextEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.OneClick;
            this.createdByModifiedByExstingTextEditor.Size = new System.Drawing.Size(386, 21);
            this.createdByModifiedByExstingTextEditor.TabIndex = 11;
            // 
            // createdByModifiedByExstingContactLabel
            // 
            this.createdByModifiedByExstingContactLabel.Location = new System.Drawing.Point(20, 80);
            this.createdByModifiedByExstingContactLabel.Margin = new System.Windows.Forms.Padding(0, 0, 20, 0);
            this.createdByModifiedByExstingContactLabel.Name = "createdByModifiedByExstingContactLabel";
            this.createdByModifiedByExstingContactLabel.Size = new System.Drawing.Size(102, 15);
            this.createdByModifiedByExstingContactLabel.TabIndex = 10;
            this.createdByModifiedByExstingContactLabel.Text = "Bisheriger Eintrag:";
            // 
            // createdByModifiedByTitleLabel
            // 
            this.createdByModifiedByTitleLabel.Location = new System.Drawing.Point(20, 20);
            this.createdByModifiedByTitleLabel.Name = "createdByModifiedByTitleLabel";
            this.createdByModifiedByTitleLabel.Size = new System.Drawing.Size(212, 19);
            this.createdByModifiedByTitleLabel.Style = ZenlaNia.Controls.LabelStyle.Subheadline;
            this.createdByModifiedByTitleLabel.TabIndex = 9;
            this.createdByModifiedByTitleLabel.Text = "Bearbeiter-Angaben aktualisieren";
            // 
            // statisticsTabPageControl
            // 
            this.statisticsTabPageControl.Controls.Add(this.projectSizeLabel);
            this.statisticsTabPageControl.Controls.Add(this.deleteUnusedItemsButton);
            this.statisticsTabPageControl.Controls.Add(this.statisticsTree);
            this.statisticsTabPageControl.Location = new System.Drawing.Point(1, 28);
            this.statisticsTabPageControl.Name = "statisticsTabPageControl";
            this.statisticsTabPageControl.Padding = new System.Windows.Forms.Padding(20, 20, 20, 63);
            this.statisticsTabPageControl.Size = new System.Drawing.Size(692, 433);
            // 
            // projectSizeLabel
            // 
            Appearance14.FontData.UnderlineAsString = "True";
            this.projectSizeLabel.ActiveLinkAppearance = Appearance14;
            this.projectSizeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            Appearance11.FontData.BoldAsString = "False";
            Appearance11.FontData.ItalicAsString = "False";
            Appearance11.FontData.Name = "Segoe UI";
            Appearance11.FontData.SizeInPoints = 9F;
            Appearance11.FontData.StrikeoutAsString = "False";
            Appearance11.FontData.UnderlineAsString = "False";
            Appearance11.TextHAlignAsString = "Right";
            Appearance11.TextVAlignAsString = "Middle";
            this.projectSizeLabel.Appearance = Appearance11;
            Appearance15.FontData.UnderlineAsString = "True";
            this.projectSizeLabel.HotTrackLinkAppearance = Appearance15;
            Appearance16.FontData.UnderlineAsString = "False";
            Appearance16.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(102)))), ((int)(((byte)(204)))));
            this.projectSizeLabel.LinkAppearance = Appearance16;
            this.projectSizeLabel.Location = new System.Drawing.Point(273, 380);
            this.projectSizeLabel.Name = "projectSizeLabel";
            this.projectSizeLabel.Size = new System.Drawing.Size(403, 23);
            this.projectSizeLabel.TabIndex = 2;
            this.projectSizeLabel.TabStop = true;
            this.projectSizeLabel.Value = resources.GetString("projectSizeLabel.Value");
            this.projectSizeLabel.Visible = false;
            Appearance12.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(102)))), ((int)(((byte)(204)))));
            this.projectSizeLabel.VisitedLinkAppearance = Appearance12;
            this.projectSizeLabel.LinkClicked += new Infragistics.Win.FormattedLinkLabel.LinkClickedEventHandler(this.ProjectSizeLabelLinkClicked);
            // 
            // deleteUnusedItemsButton
            // 
            this.deleteUnusedItemsButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.deleteUnusedItemsButton.Location = new System.Drawing.Point(20, 380);
            this.deleteUnusedItemsButton.Margin = new System.Windows.Forms.Padding(0, 10, 0, 20);
            this.deleteUnusedItemsButton.Name = "deleteUnusedItemsButton";
            this.deleteUnusedItemsButton.Size = new System.Drawing.Size(250, 23);
            this.deleteUnusedItemsButton.TabIndex = 1;
            this.deleteUnusedItemsButton.Text = "Unbenutzte Einträge löschen...";
            this.deleteUnusedItemsButton.Click += new System.EventHandler(this.deleteUnusedItemsButton_Click);
            // 
            // statisticsTree
            // 
            this.statisticsTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.statisticsTree.ExpansionIndicatorImageCollapsed = global::ZenlaNia.Citavi.Shell.Properties.Resources.TriangleClosed;
            this.statisticsTree.ExpansionIndicatorImageCollapsedHotTracked = global::ZenlaNia.Citavi.Shell.Properties.Resources.TriangleClosedHover;
            this.statisticsTree.ExpansionIndicatorImageExpanded = global::ZenlaNia.Citavi.Shell.Properties.Resources.TriangleOpen;
            this.statisticsTree.ExpansionIndicatorImageExpandedHotTracked = global::ZenlaNia.Citavi.Shell.Properties.Resources.TriangleOpenHover;
            this.statisticsTree.ExpansionIndicatorSize = new System.Drawing.Size(16, 16);
            this.statisticsTree.Location = new System.Drawing.Point(20, 20);
            this.statisticsTree.Margin = new System.Windows.Forms.Padding(0);
            this.statisticsTree.Name = "statisticsTree";
            Override7.NodeSpacingBefore = 8;
            Override8.NodeSpacingBefore = 3;
            this.statisticsTree.NodeLevelOverrides.Add(Override7);
            this.statisticsTree.NodeLevelOverrides.Add(Override8);
            this.statisticsTree.ShowLines = true;
            this.statisticsTree.ShowRootLines = true;
            this.statisticsTree.Size = new System.Drawing.Size(652, 350);
            this.statisticsTree.TabIndex = 0;
            // 
            // projectTabPageControl
            // 
            this.projectTabPageControl.Controls.Add(this.dataCenterLabel);
            this.projectTabPageControl.Controls.Add(this.dataCenterTextEditor);
            this.projectTabPageControl.Controls.Add(this.cloudDbLabel);
            this.projectTabPageControl.Controls.Add(this.cloudDbTextBox);
            this.projectTabPageControl.Controls.Add(this.convertToUtcButton);
            this.projectTabPageControl.Controls.Add(this.descriptionLabel);
            this.projectTabPageControl.Controls.Add(this.projectKeyLabel);
            this.projectTabPageControl.Controls.Add(this.projectKeyEditor);
            this.projectTabPageControl.Controls.Add(this.descriptionEditor);
            this.projectTabPageControl.Location = new System.Drawing.Point(-10000, -10000);
            this.projectTabPageControl.Name = "projectTabPageControl";
            this.projectTabPageControl.Padding = new System.Windows.Forms.Padding(20);
            this.projectTabPageControl.Size = new System.Drawing.Size(692, 433);
            // 
            // dataCenterLabel
            // 
            this.dataCenterLabel.Location = new System.Drawing.Point(17, 212);
            this.dataCenterLabel.Name = "dataCenterLabel";
            this.dataCenterLabel.Size = new System.Drawing.Size(67, 15);
            this.dataCenterLabel.TabIndex = 23;
            this.dataCenterLabel.Text = "Datacenter:";
            // 
            // dataCenterTextEditor
            // 
            this.dataCenterTextEditor.AllowCut = false;
            this.dataCenterTextEditor.AllowPaste = false;
            this.dataCenterTextEditor.BackColor = System.Drawing.SystemColors.Control;
            this.dataCenterTextEditor.Location = new System.Drawing.Point(178, 210);
            this.dataCenterTextEditor.Name = "dataCenterTextEditor";
            this.dataCenterTextEditor.ReadOnly = true;
            this.dataCenterTextEditor.Size = new System.Drawing.Size(344, 21);
            this.dataCenterTextEditor.TabIndex = 22;
            // 
            // cloudDbLabel
            // 
            this.cloudDbLabel.Location = new System.Drawing.Point(17, 180);
            this.cloudDbLabel.Name = "cloudDbLabel";
            this.cloudDbLabel.Size = new System.Drawing.Size(62, 15);
            this.cloudDbLabel.TabIndex = 21;
            this.cloudDbLabel.Text = "Cloud-DB:";
            // 
            // cloudDbTextBox
            // 
            this.cloudDbTextBox.AllowCut = false;
            this.cloudDbTextBox.AllowPaste = false;
            this.cloudDbTextBox.BackColor = System.Drawing.SystemColors.Control;
            this.cloudDbTextBox.Location = new System.Drawing.Point(178, 178);
            this.cloudDbTextBox.Name = "cloudDbTextBox";
            this.cloudDbTextBox.ReadOnly = true;
            this.cloudDbTextBox.Size = new System.Drawing.Size(344, 21);
            this.cloudDbTextBox.TabIndex = 20;
            // 
            // convertToUtcButton
            // 
            this.convertToUtcButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.convertToUtcButton.Location = new System.Drawing.Point(20, 400);
            this.convertToUtcButton.Margin = new System.Windows.Forms.Padding(0, 0, 6, 0);
            this.convertToUtcButton.Name = "convertToUtcButton";
            this.convertToUtcButton.Size = new System.Drawing.Size(297, 23);
            this.convertToUtcButton.TabIndex = 19;
            this.convertToUtcButton.Text = "Datumsangaben konvertieren";
            this.convertToUtcButton.Click += new System.EventHandler(this.ConvertToUtcButtonClick);
            // 
            // descriptionLabel
            // 
            this.descriptionLabel.Location = new System.Drawing.Point(17, 22);
            this.descriptionLabel.Name = "descriptionLabel";
            this.descriptionLabel.Size = new System.Drawing.Size(70, 15);
            this.descriptionLabel.TabIndex = 4;
            this.descriptionLabel.Text = "Description:";
            // 
            // projectKeyLabel
            // 
            this.projectKeyLabel.Location = new System.Drawing.Point(17, 147);
            this.projectKeyLabel.Name = "projectKeyLabel";
            this.projectKeyLabel.Size = new System.Drawing.Size(68, 15);
            this.projectKeyLabel.TabIndex = 3;
            this.projectKeyLabel.Text = "Project key:";
            // 
            // projectKeyEditor
            // 
            this.projectKeyEditor.AllowCut = false;
            this.projectKeyEditor.AllowPaste = false;
            this.projectKeyEditor.BackColor = System.Drawing.SystemColors.Control;
            this.projectKeyEditor.Location = new System.Drawing.Point(178, 145);
            this.projectKeyEditor.Name = "projectKeyEditor";
            this.projectKeyEditor.ReadOnly = true;
            this.projectKeyEditor.Size = new System.Drawing.Size(344, 21);
            this.projectKeyEditor.TabIndex = 2;
            // 
            // descriptionEditor
            // 
            this.descriptionEditor.DetectLinks = true;
            this.descriptionEditor.Location = new System.Drawing.Point(178, 20);
            this.descriptionEditor.Margin = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.descriptionEditor.Multiline = true;
            this.descriptionEditor.Name = "descriptionEditor";
            this.descriptionEditor.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
            this.descriptionEditor.Size = new System.Drawing.Size(494, 114);
            this.descriptionEditor.TabIndex = 1;
            this.descriptionEditor.Enter += new System.EventHandler(this.descriptionEditor_Enter);
            this.descriptionEditor.Leave += new System.EventHandler(this.descriptionEditor_Leave);
            this.descriptionEditor.MouseEnter += new System.EventHandler(this.ChangeHelpContext);
            // 
            // okButton
            // 
            this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.okButton.Location = new System.Drawing.Point(518, 503);
            this.okButton.Margin = new System.Windows.Forms.Padding(0, 0, 6, 0);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(95, 23);
            this.okButton.TabIndex = 2;
            this.okButton.Text = "OK";
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // contentPanel
            // 
            this.contentPanel.Controls.Add(this.cancelledButton);
            this.contentPanel.Controls.Add(this.mainTabControl);
            this.contentPanel.Controls.Add(this.applyButton);
            this.contentPanel.Controls.Add(this.okButton);
            this.contentPanel.Cursor = System.Windows.Forms.Cursors.Default;
            this.contentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.contentPanel.Location = new System.Drawing.Point(0, 0);
            this.contentPanel.Name = "contentPanel";
            this.contentPanel.Padding = new System.Windows.Forms.Padding(20, 20, 20, 53);
            this.contentPanel.Size = new System.Drawing.Size(734, 535);
            this.contentPanel.TabIndex = 0;
            // 
            // cancelledButton
            // 
            this.cancelledButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelledButton.CausesValidation = false;
            this.cancelledButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelledButton.Location = new System.Drawing.Point(619, 503);
            this.cancelledButton.Name = "cancelledButton";
            this.cancelledButton.Size = new System.Drawing.Size(95, 23);
            this.cancelledButton.TabIndex = 3;
            this.cancelledButton.Text = "Cancel";
            // 
            // mainTabControl
            // 
            this.mainTabControl.Controls.Add(this.ultraTabSharedControlsPage1);
            this.mainTabControl.Controls.Add(this.mainTabControlSharedControl);
            this.mainTabControl.Controls.Add(this.projectTabPageControl);
            this.mainTabControl.Controls.Add(this.statisticsTabPageControl);
            this.mainTabControl.Controls.Add(this.databaseTabPageControl);
            this.mainTabControl.Controls.Add(this.ultraTabPageControl1);
            this.mainTabControl.Controls.Add(this.ultraTabPageControl2);
            this.mainTabControl.Controls.Add(this.createdByModifiedByTabPageControl);
            this.mainTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainTabControl.InterRowSpacing = new Infragistics.Win.DefaultableInteger(0);
            this.mainTabControl.InterTabSpacing = new Infragistics.Win.DefaultableInteger(0);
            this.mainTabControl.Location = new System.Drawing.Point(20, 20);
            this.mainTabControl.Margin = new System.Windows.Forms.Padding(0, 0, 0, 10);
            this.mainTabControl.Name = "mainTabControl";
            this.mainTabControl.SharedControlsPage = this.ultraTabSharedControlsPage1;
            this.mainTabControl.ShowTabListButton = Infragistics.Win.DefaultableBoolean.False;
            this.mainTabControl.Size = new System.Drawing.Size(694, 462);
            this.mainTabControl.SpaceAfterTabs = new Infragistics.Win.DefaultableInteger(0);
            this.mainTabControl.SpaceBeforeTabs = new Infragistics.Win.DefaultableInteger(0);
            this.mainTabControl.TabIndex = 0;
            UltraTab1.Key = "Database";
            UltraTab1.TabPage = this.databaseTabPageControl;
            UltraTab1.Text = "Datenbank";
            UltraTab2.Key = "Paths";
            UltraTab2.TabPage = this.ultraTabPageControl1;
            UltraTab2.Text = "Pfade";
            UltraTab3.Key = "Attachments";
            UltraTab3.TabPage = this.ultraTabPageControl2;
            UltraTab3.Text = "Attachments";
            UltraTab3.Visible = false;
            UltraTab30.Key = "CreatedByModifiedBy";
            UltraTab30.TabPage = this.createdByModifiedByTabPageControl;
            UltraTab30.Text = "Bearbeiter";
            UltraTab9.Key = "Statistics";
            UltraTab9.TabPage = this.statisticsTabPageControl;
            UltraTab9.Text = "Statistik";
            UltraTab27.Key = "Project";
            UltraTab27.TabPage = this.projectTabPageControl;
            UltraTab27.Text = "Allgemein";
            this.mainTabControl.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            UltraTab1,
            UltraTab2,
            UltraTab3,
            UltraTab30,
            UltraTab9,
            UltraTab27});
            this.mainTabControl.SelectedTabChanging += new Infragistics.Win.UltraWinTabControl.SelectedTabChangingEventHandler(this.mainTabControl_SelectedTabChanging);
            this.mainTabControl.SelectedTabChanged += new Infragistics.Win.UltraWinTabControl.SelectedTabChangedEventHandler(this.mainTabControl_SelectedTabChanged);
            // 
            // ultraTabSharedControlsPage1
            // 
            this.ultraTabSharedControlsPage1.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
            this.ultraTabSharedControlsPage1.Size = new System.Drawing.Size(692, 433);
            // 
            // mainTabControlSharedControl
            // 
            this.mainTabControlSharedControl.Location = new System.Drawing.Point(-10000, -10000);
            this.mainTabControlSharedControl.Name = "mainTabControlSharedControl";
            this.mainTabControlSharedControl.Size = new System.Drawing.Size(692, 430);
            // 
            // applyButton
            // 
            this.applyButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.applyButton.Location = new System.Drawing.Point(417, 503);
            this.applyButton.Margin = new System.Windows.Forms.Padding(0, 0, 6, 0);
            this.applyButton.Name = "applyButton";
            this.applyButton.Size = new System.Drawing.Size(95, 23);
            this.applyButton.TabIndex = 1;
            this.applyButton.Text = "Anwenden";
            this.applyButton.Click += new System.EventHandler(this.applyButton_Click);
            // 
            // helpBox
            // 
            this.helpBox.Dock = System.Windows.Forms.DockStyle.Right;
            this.helpBox.Location = new System.Drawing.Point(734, 0);
            this.helpBox.Margin = new System.Windows.Forms.Padding(0);
            this.helpBox.Name = "helpBox";
            this.helpBox.Size = new System.Drawing.Size(200, 535);
            this.helpBox.TabIndex = 3;
            // 
            // focusTimer
            // 
            this.focusTimer.Tick += new System.EventHandler(this.focusTimer_Tick);
            // 
            // toolbarsManager
            // 
            this.toolbarsManager.DesignerFlags = 1;
            this.toolbarsManager.DockWithinContainer = this;
            this.toolbarsManager.DockWithinContainerBaseType = typeof(ZenlaNia.Citavi.Shell.ProjectShellForm);
            this.toolbarsManager.ShowFullMenusDelay = 500;
            AccountsGridContextMenu.SharedPropsInternal.Caption = "AccountsGridContextMenu";
            AccountsGridContextMenu.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            DeleteAccount,
            ButtonTool1});
            ButtonTool2.SharedPropsInternal.Caption = "ImportAccounts";
            aDeleteAccount.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Delete;
            DeleteAccount1.SharedPropsInternal.AppearancesSmall.Appearance = aDeleteAccount;
            DeleteAccount1.SharedPropsInternal.Caption = "DeleteAccount";
            DeleteUnusedItems.SharedPropsInternal.Caption = "DeleteUnusedItems";
            this.toolbarsManager.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            AccountsGridContextMenu,
            ButtonTool2,
            DeleteAccount1,
            DeleteUnusedItems});
            // 
            // _CreateProjectDialog_Toolbars_Dock_Area_Top
            // 
            this._CreateProjectDialog_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._CreateProjectDialog_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.White;
            this._CreateProjectDialog_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this._CreateProjectDialog_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._CreateProjectDialog_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._CreateProjectDialog_Toolbars_Dock_Area_Top.Name = "_CreateProjectDialog_Toolbars_Dock_Area_Top";
            this._CreateProjectDialog_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(934, 0);
            this._CreateProjectDialog_Toolbars_Dock_Area_Top.ToolbarsManager = this.toolbarsManager;
            // 
            // _CreateProjectDialog_Toolbars_Dock_Area_Bottom
            // 
            this._CreateProjectDialog_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._CreateProjectDialog_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.White;
            this._CreateProjectDialog_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._CreateProjectDialog_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._CreateProjectDialog_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 535);
            this._CreateProjectDialog_Toolbars_Dock_Area_Bottom.Name = "_CreateProjectDialog_Toolbars_Dock_Area_Bottom";
            this._CreateProjectDialog_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(934, 0);
            this._CreateProjectDialog_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.toolbarsManager;
            // 
            // _CreateProjectDialog_Toolbars_Dock_Area_Left
            // 
            this._CreateProjectDialog_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._CreateProjectDialog_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.White;
            this._CreateProjectDialog_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this._CreateProjectDialog_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._CreateProjectDialog_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 0);
            this._CreateProjectDialog_Toolbars_Dock_Area_Left.Name = "_CreateProjectDialog_Toolbars_Dock_Area_Left";
            this._CreateProjectDialog_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 535);
            this._CreateProjectDialog_Toolbars_Dock_Area_Left.ToolbarsManager = this.toolbarsManager;
            // 
            // _CreateProjectDialog_Toolbars_Dock_Area_Right
            // 
            this._CreateProjectDialog_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._CreateProjectDialog_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.White;
            this._CreateProjectDialog_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this._CreateProjectDialog_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._CreateProjectDialog_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(934, 0);
            this._CreateProjectDialog_Toolbars_Dock_Area_Right.Name = "_CreateProjectDialog_Toolbars_Dock_Area_Right";
            this._CreateProjectDialog_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 535);
            this._CreateProjectDialog_Toolbars_Dock_Area_Right.ToolbarsManager = this.toolbarsManager;
            // 
            // ProjectPropertiesDialog
            // 
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelledButton;
            this.ClientSize = new System.Drawing.Size(934, 535);
            this.Controls.Add(this.contentPanel);
            this.Controls.Add(this.helpBox);
            this.Controls.Add(this._CreateProjectDialog_Toolbars_Dock_Area_Left);
            this.Controls.Add(this._CreateProjectDialog_Toolbars_Dock_Area_Right);
            this.Controls.Add(this._CreateProjectDialog_Toolbars_Dock_Area_Bottom);
            this.Controls.Add(this._CreateProjectDialog_Toolbars_Dock_Area_Top);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(950, 571);
            this.Name = "ProjectPropertiesDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Projekteigenschaften";
            this.MouseEnter += new System.EventHandler(this.ChangeHelpContext);
            this.databaseTabPageControl.ResumeLayout(false);
            this.databaseTabPageControl.PerformLayout();
            this.ultraTabPageControl1.ResumeLayout(false);
            this.ultraTabPageControl1.PerformLayout();
            this.variablesPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.variablesToolbarsManager)).EndInit();
            this.pathsOtherOptionsPanel.ResumeLayout(false);
            this.pathsOtherOptionsPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.attachmentsFolderPathWarningPictureBox)).EndInit();
            this.ultraTabPageControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.autoRenameGroupBox)).EndInit();
            this.autoRenameGroupBox.ResumeLayout(false);
            this.autoRenameGroupBox.PerformLayout();
            this.autoRenameLayoutPanel.ResumeLayout(false);
            this.createdByModifiedByTabPageControl.ResumeLayout(false);
            this.createdByModifiedByPanel.ResumeLayout(false);
            this.createdByModifiedByPanel.PerformLayout();
            this.statisticsTabPageControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.statisticsTree)).EndInit();
            this.projectTabPageControl.ResumeLayout(false);
            this.projectTabPageControl.PerformLayout();
            this.contentPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.mainTabControl)).EndInit();
            this.mainTabControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.toolbarsManager)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
