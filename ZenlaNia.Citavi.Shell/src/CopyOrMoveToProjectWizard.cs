using ZenlaNia.Citavi.Licensing;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Settings;
using ZenlaNia.Citavi.Shell.Controls.Help;
using ZenlaNia.Collections;
using ZenlaNia.Controls;
using ZenlaNia.Resources;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell
{
	public class CopyOrMoveToProjectWizard : ProjectShellForm
	{
		private static bool _includeAllChildReferences = true;
		private static bool _includeLinkedReferences = false;
		private static ReferenceSelection _referenceSelection = ReferenceSelection.Selected;
		private static bool _moveReferences;
		private static bool _treatReferencesWithEqualReferenceIdentifierAsEqual = true;
		private ComboBoxHelperCollection _targetProjectEditorComboBoxHelpers;
		private bool _eventsSuspended;
		private DesktopProjectConfiguration _targetDesktopConfiguration;

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Panel paddingPanel;
		private ZenlaNia.Controls.TabControl mainTabControl;
		private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage sharedControlsPage;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl descriptionPageControl;
		private System.Windows.Forms.Panel contentPanel;
		private ZenlaNia.Controls.Label selectionLabel;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl1;
		private System.Windows.Forms.Panel detailsPanel;
		private ZenlaNia.Controls.Label subjectBibliographyTitleLabel;
		private ZenlaNia.Citavi.Shell.Controls.Help.CitaviHelpBox helpBox;
		private ZenlaNia.Controls.Button cancelledButton;
		private ZenlaNia.Controls.TextEditor selectedReferencesEditor;
		private ZenlaNia.Controls.RadioButton moveRadioButton;
		private ZenlaNia.Controls.RadioButton copyRadioButton;
		private ZenlaNia.Controls.Label copyOrMoveLabel;
		private ZenlaNia.Controls.TextEditor targetProjectEditor;
		private ZenlaNia.Controls.Label targetLabel;
		private ZenlaNia.Controls.CheckBoxTreeView referenceCloneOptionsTree;
		private System.Windows.Forms.Panel copyOrMovePanel;
		private ZenlaNia.Controls.CheckBox activateTargetProjectCheckBox;
		private System.Windows.Forms.Timer showHelpTimer;
		private ZenlaNia.Controls.CheckBox treatReferencesWithEqualIsbnAsEqualCheckBox;
		private ZenlaNia.Controls.ImageButton nextButton;
		private ZenlaNia.Controls.ImageButton backButton;
		private ZenlaNia.Controls.Button newProjectButton;
		private ZenlaNia.Controls.Button browseButton;
		private ZenlaNia.Controls.Label projectNameLabel;
		private System.Windows.Forms.Timer focusTimer;

		#region ProjectCreationParametersExtended

		private class ProjectCreationParametersExtended
		{
			#region Properties

			public string FolderPath { get; set; }
			public string ProjectName { get; set; }
			public ProjectType ProjectType { get; set; }

			#endregion Properties
		}
		#endregion ProjectCreationParametersExtended

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		[System.CodeDom.Compiler.GeneratedCode("Windows Forms Designer", "2010")]
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CopyOrMoveToProjectWizard));
			Infragistics.Win.UltraWinTree.Override _override = new Infragistics.Win.UltraWinTree.Override();
			Infragistics.Win.Appearance appearance = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinTabControl.UltraTab ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();
			Infragistics.Win.UltraWinTabControl.UltraTab ultraTab2 = new Infragistics.Win.UltraWinTabControl.UltraTab();
			this.descriptionPageControl = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.contentPanel = new System.Windows.Forms.Panel();
			this.newProjectButton = new ZenlaNia.Controls.Button();
			this.browseButton = new ZenlaNia.Controls.Button();
			this.projectNameLabel = new ZenlaNia.Controls.Label();
			this.treatReferencesWithEqualIsbnAsEqualCheckBox = new ZenlaNia.Controls.CheckBox();
			this.activateTargetProjectCheckBox = new ZenlaNia.Controls.CheckBox();
			this.copyOrMovePanel = new System.Windows.Forms.Panel();
			this.copyRadioButton = new ZenlaNia.Controls.RadioButton();
			this.moveRadioButton = new ZenlaNia.Controls.RadioButton();
			this.targetProjectEditor = new ZenlaNia.Controls.TextEditor();
			this.selectedReferencesEditor = new ZenlaNia.Controls.TextEditor();
			this.targetLabel = new ZenlaNia.Controls.Label();
			this.copyOrMoveLabel = new ZenlaNia.Controls.Label();
			this.selectionLabel = new ZenlaNia.Controls.Label();
			this.ultraTabPageControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.detailsPanel = new System.Windows.Forms.Panel();
			this.referenceCloneOptionsTree = new ZenlaNia.Controls.CheckBoxTreeView();
			this.subjectBibliographyTitleLabel = new ZenlaNia.Controls.Label();
			this.paddingPanel = new System.Windows.Forms.Panel();
			this.nextButton = new ZenlaNia.Controls.ImageButton();
			this.backButton = new ZenlaNia.Controls.ImageButton();
			this.cancelledButton = new ZenlaNia.Controls.Button();
			this.mainTabControl = new ZenlaNia.Controls.TabControl();
			this.sharedControlsPage = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
			this.helpBox = new ZenlaNia.Citavi.Shell.Controls.Help.CitaviHelpBox();
			this.showHelpTimer = new System.Windows.Forms.Timer(this.components);
			this.focusTimer = new System.Windows.Forms.Timer(this.components);
			this.descriptionPageControl.SuspendLayout();
			this.contentPanel.SuspendLayout();
			this.copyOrMovePanel.SuspendLayout();
			this.ultraTabPageControl1.SuspendLayout();
			this.detailsPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.referenceCloneOptionsTree)).BeginInit();
			this.paddingPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.mainTabControl)).BeginInit();
			this.mainTabControl.SuspendLayout();
			this.SuspendLayout();
			// 
			// descriptionPageControl
			// 
			this.descriptionPageControl.Controls.Add(this.contentPanel);
			this.descriptionPageControl.Location = new System.Drawing.Point(0, 0);
			this.descriptionPageControl.Name = "descriptionPageControl";
			this.descriptionPageControl.Size = new System.Drawing.Size(544, 419);
			// 
			// contentPanel
			// 
			this.contentPanel.Controls.Add(this.newProjectButton);
			this.contentPanel.Controls.Add(this.browseButton);
			this.contentPanel.Controls.Add(this.projectNameLabel);
			this.contentPanel.Controls.Add(this.treatReferencesWithEqualIsbnAsEqualCheckBox);
			this.contentPanel.Controls.Add(this.activateTargetProjectCheckBox);
			this.contentPanel.Controls.Add(this.copyOrMovePanel);
			this.contentPanel.Controls.Add(this.targetProjectEditor);
			this.contentPanel.Controls.Add(this.selectedReferencesEditor);
			this.contentPanel.Controls.Add(this.targetLabel);
			this.contentPanel.Controls.Add(this.copyOrMoveLabel);
			this.contentPanel.Controls.Add(this.selectionLabel);
			this.contentPanel.Location = new System.Drawing.Point(0, 0);
			this.contentPanel.Margin = new System.Windows.Forms.Padding(0, 0, 0, 10);
			this.contentPanel.Name = "contentPanel";
			this.contentPanel.Size = new System.Drawing.Size(544, 419);
			this.contentPanel.TabIndex = 0;
			this.contentPanel.MouseEnter += new System.EventHandler(this.ChangeHelpContext);
			// 
			// newProjectButton
			// 
			this.newProjectButton.Location = new System.Drawing.Point(266, 274);
			this.newProjectButton.Name = "newProjectButton";
			this.newProjectButton.Size = new System.Drawing.Size(115, 23);
			this.newProjectButton.TabIndex = 11;
			this.newProjectButton.Text = "Neues Projekt...";
			this.newProjectButton.Click += new System.EventHandler(this.newProjectButton_Click);
			// 
			// browseButton
			// 
			this.browseButton.Location = new System.Drawing.Point(145, 274);
			this.browseButton.Name = "browseButton";
			this.browseButton.Size = new System.Drawing.Size(115, 23);
			this.browseButton.TabIndex = 10;
			this.browseButton.Text = "Projekt öffnen...";
			this.browseButton.Click += new System.EventHandler(this.browseButton_Click);
			// 
			// projectNameLabel
			// 
			this.projectNameLabel.Location = new System.Drawing.Point(11, 245);
			this.projectNameLabel.Name = "projectNameLabel";
			this.projectNameLabel.Size = new System.Drawing.Size(77, 15);
			this.projectNameLabel.TabIndex = 8;
			this.projectNameLabel.Text = "Projektname:";
			// 
			// treatReferencesWithEqualIsbnAsEqualCheckBox
			// 
			this.treatReferencesWithEqualIsbnAsEqualCheckBox.AutoSize = true;
			this.treatReferencesWithEqualIsbnAsEqualCheckBox.Checked = true;
			this.treatReferencesWithEqualIsbnAsEqualCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.treatReferencesWithEqualIsbnAsEqualCheckBox.Location = new System.Drawing.Point(14, 349);
			this.treatReferencesWithEqualIsbnAsEqualCheckBox.Name = "treatReferencesWithEqualIsbnAsEqualCheckBox";
			this.treatReferencesWithEqualIsbnAsEqualCheckBox.Size = new System.Drawing.Size(290, 19);
			this.treatReferencesWithEqualIsbnAsEqualCheckBox.TabIndex = 12;
			this.treatReferencesWithEqualIsbnAsEqualCheckBox.Text = "Titel mit gleicher ISBN nicht kopieren/verschieben";
			this.treatReferencesWithEqualIsbnAsEqualCheckBox.MouseEnter += new System.EventHandler(this.ChangeHelpContext);
			// 
			// activateTargetProjectCheckBox
			// 
			this.activateTargetProjectCheckBox.AutoSize = true;
			this.activateTargetProjectCheckBox.Checked = true;
			this.activateTargetProjectCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.activateTargetProjectCheckBox.Location = new System.Drawing.Point(14, 374);
			this.activateTargetProjectCheckBox.Name = "activateTargetProjectCheckBox";
			this.activateTargetProjectCheckBox.Size = new System.Drawing.Size(396, 19);
			this.activateTargetProjectCheckBox.TabIndex = 13;
			this.activateTargetProjectCheckBox.Text = "Nach Abschluss des Kopierens/Verschiebens zum Zielprojekt wechseln";
			this.activateTargetProjectCheckBox.MouseEnter += new System.EventHandler(this.ChangeHelpContext);
			// 
			// copyOrMovePanel
			// 
			this.copyOrMovePanel.Controls.Add(this.copyRadioButton);
			this.copyOrMovePanel.Controls.Add(this.moveRadioButton);
			this.copyOrMovePanel.Location = new System.Drawing.Point(14, 138);
			this.copyOrMovePanel.Margin = new System.Windows.Forms.Padding(0);
			this.copyOrMovePanel.Name = "copyOrMovePanel";
			this.copyOrMovePanel.Size = new System.Drawing.Size(191, 50);
			this.copyOrMovePanel.TabIndex = 5;
			// 
			// copyRadioButton
			// 
			this.copyRadioButton.AutoSize = true;
			this.copyRadioButton.Checked = true;
			this.copyRadioButton.Location = new System.Drawing.Point(0, 0);
			this.copyRadioButton.Name = "copyRadioButton";
			this.copyRadioButton.Size = new System.Drawing.Size(72, 19);
			this.copyRadioButton.TabIndex = 0;
			this.copyRadioButton.TabStop = true;
			this.copyRadioButton.Text = "Kopieren";
			this.copyRadioButton.MouseEnter += new System.EventHandler(this.ChangeHelpContext);
			// 
			// moveRadioButton
			// 
			this.moveRadioButton.AutoSize = true;
			this.moveRadioButton.Location = new System.Drawing.Point(0, 25);
			this.moveRadioButton.Name = "moveRadioButton";
			this.moveRadioButton.Size = new System.Drawing.Size(88, 19);
			this.moveRadioButton.TabIndex = 1;
			this.moveRadioButton.Text = "Verschieben";
			this.moveRadioButton.MouseEnter += new System.EventHandler(this.ChangeHelpContext);
			// 
			// targetProjectEditor
			// 
			this.targetProjectEditor.AllowCut = false;
			this.targetProjectEditor.AllowPaste = false;
			this.targetProjectEditor.AllowUndo = false;
			this.targetProjectEditor.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
            | AnchorStyles.Right)));
			this.targetProjectEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.targetProjectEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.DropDownList;
			this.targetProjectEditor.Location = new System.Drawing.Point(145, 243);
			this.targetProjectEditor.Margin = new System.Windows.Forms.Padding(0, 0, 0, 10);
			this.targetProjectEditor.Name = "targetProjectEditor";
			this.targetProjectEditor.ReadOnly = true;
			this.targetProjectEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.One;
			this.targetProjectEditor.ShowLeftIcon = true;
			this.targetProjectEditor.Size = new System.Drawing.Size(379, 21);
			this.targetProjectEditor.TabIndex = 9;
			this.targetProjectEditor.AfterDropDownClosed += new System.EventHandler(this.targetProjectEditor_AfterDropDownClosed);
			this.targetProjectEditor.DrawItem += new TextEditorDrawItemEventHandler(this.targetProjectEditor_DrawItem);
			this.targetProjectEditor.MouseEnter += new System.EventHandler(this.ChangeHelpContext);
			// 
			// selectedReferencesEditor
			// 
			this.selectedReferencesEditor.AllowCut = false;
			this.selectedReferencesEditor.AllowPaste = false;
			this.selectedReferencesEditor.AllowUndo = false;
			this.selectedReferencesEditor.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
            | AnchorStyles.Right)));
			this.selectedReferencesEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.selectedReferencesEditor.DropDownAutoWidth = false;
			this.selectedReferencesEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.DropDownList;
			this.selectedReferencesEditor.Location = new System.Drawing.Point(14, 46);
			this.selectedReferencesEditor.Margin = new System.Windows.Forms.Padding(0, 0, 0, 10);
			this.selectedReferencesEditor.Name = "selectedReferencesEditor";
			this.selectedReferencesEditor.ReadOnly = true;
			this.selectedReferencesEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.One;
			this.selectedReferencesEditor.Size = new System.Drawing.Size(510, 21);
			this.selectedReferencesEditor.TabIndex = 2;
			this.selectedReferencesEditor.MouseEnter += new System.EventHandler(this.ChangeHelpContext);
			// 
			// targetLabel
			// 
			this.targetLabel.Location = new System.Drawing.Point(10, 212);
			this.targetLabel.Margin = new System.Windows.Forms.Padding(0, 30, 0, 10);
			this.targetLabel.Name = "targetLabel";
			this.targetLabel.Size = new System.Drawing.Size(355, 21);
			this.targetLabel.Style = ZenlaNia.Controls.LabelStyle.Subheading;
			this.targetLabel.TabIndex = 6;
			this.targetLabel.Text = "In welches Projekt möchten Sie die Titel kopieren?";
			// 
			// copyOrMoveLabel
			// 
			this.copyOrMoveLabel.Location = new System.Drawing.Point(10, 107);
			this.copyOrMoveLabel.Margin = new System.Windows.Forms.Padding(0, 30, 0, 10);
			this.copyOrMoveLabel.Name = "copyOrMoveLabel";
			this.copyOrMoveLabel.Size = new System.Drawing.Size(349, 21);
			this.copyOrMoveLabel.Style = ZenlaNia.Controls.LabelStyle.Subheading;
			this.copyOrMoveLabel.TabIndex = 3;
			this.copyOrMoveLabel.Text = "Möchten Sie die Titel kopieren oder verschieben?";
			// 
			// selectionLabel
			// 
			this.selectionLabel.Location = new System.Drawing.Point(10, 15);
			this.selectionLabel.Name = "selectionLabel";
			this.selectionLabel.Size = new System.Drawing.Size(280, 21);
			this.selectionLabel.Style = ZenlaNia.Controls.LabelStyle.Subheading;
			this.selectionLabel.TabIndex = 0;
			this.selectionLabel.Text = "Welche Titel möchten Sie einschließen?";
			// 
			// ultraTabPageControl1
			// 
			this.ultraTabPageControl1.Controls.Add(this.detailsPanel);
			this.ultraTabPageControl1.Location = new System.Drawing.Point(-10000, -10000);
			this.ultraTabPageControl1.Name = "ultraTabPageControl1";
			this.ultraTabPageControl1.Size = new System.Drawing.Size(544, 419);
			// 
			// detailsPanel
			// 
			this.detailsPanel.Controls.Add(this.referenceCloneOptionsTree);
			this.detailsPanel.Controls.Add(this.subjectBibliographyTitleLabel);
			this.detailsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.detailsPanel.Location = new System.Drawing.Point(0, 0);
			this.detailsPanel.Name = "detailsPanel";
			this.detailsPanel.Padding = new System.Windows.Forms.Padding(10);
			this.detailsPanel.Size = new System.Drawing.Size(544, 419);
			this.detailsPanel.TabIndex = 0;
			this.detailsPanel.MouseHover += new System.EventHandler(this.ChangeHelpContext);
			// 
			// referenceCloneOptionsTree
			// 
			this.referenceCloneOptionsTree.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) 
            | AnchorStyles.Left) 
            | AnchorStyles.Right)));
			this.referenceCloneOptionsTree.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
			this.referenceCloneOptionsTree.ExpansionIndicatorImageCollapsed = Properties.Resources.TriangleClosed;
			this.referenceCloneOptionsTree.ExpansionIndicatorImageCollapsedHotTracked = Properties.Resources.TriangleClosedHover;
			this.referenceCloneOptionsTree.ExpansionIndicatorImageExpanded = Properties.Resources.TriangleOpen;
			this.referenceCloneOptionsTree.ExpansionIndicatorImageExpandedHotTracked = Properties.Resources.TriangleOpenHover;
			this.referenceCloneOptionsTree.ExpansionIndicatorSize = new System.Drawing.Size(16, 16);
			this.referenceCloneOptionsTree.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.referenceCloneOptionsTree.Location = new System.Drawing.Point(14, 46);
			this.referenceCloneOptionsTree.Margin = new System.Windows.Forms.Padding(0, 10, 0, 0);
			this.referenceCloneOptionsTree.Name = "referenceCloneOptionsTree";
			this.referenceCloneOptionsTree.NodeConnectorColor = System.Drawing.SystemColors.ControlDark;
			_override.NodeSpacingBefore = 1;
			_override.NodeStyle = Infragistics.Win.UltraWinTree.NodeStyle.CheckBox;
			_override.ReserveImageSpace = Infragistics.Win.DefaultableBoolean.True;
			this.referenceCloneOptionsTree.Override = _override;
			this.referenceCloneOptionsTree.SettingsKey = "CopyOrMoveToProjectWizard.referenceCloneOptionsTree";
			this.referenceCloneOptionsTree.ShowRootLines = true;
			this.referenceCloneOptionsTree.Size = new System.Drawing.Size(520, 363);
			this.referenceCloneOptionsTree.TabIndex = 2;
			this.referenceCloneOptionsTree.AfterCheck += new Infragistics.Win.UltraWinTree.AfterNodeChangedEventHandler(this.referenceCloneOptionsTree_AfterCheck);
			this.referenceCloneOptionsTree.MouseEnter += new System.EventHandler(this.ChangeHelpContext);
			this.referenceCloneOptionsTree.MouseMove += new System.Windows.Forms.MouseEventHandler(this.referenceCloneOptionsTree_MouseMove);
			// 
			// subjectBibliographyTitleLabel
			// 
			this.subjectBibliographyTitleLabel.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
            | AnchorStyles.Right)));
			this.subjectBibliographyTitleLabel.Location = new System.Drawing.Point(10, 15);
			this.subjectBibliographyTitleLabel.Margin = new System.Windows.Forms.Padding(0);
			this.subjectBibliographyTitleLabel.Name = "subjectBibliographyTitleLabel";
			this.subjectBibliographyTitleLabel.Size = new System.Drawing.Size(402, 21);
			this.subjectBibliographyTitleLabel.Style = ZenlaNia.Controls.LabelStyle.Subheading;
			this.subjectBibliographyTitleLabel.TabIndex = 0;
			this.subjectBibliographyTitleLabel.Text = "Welche Daten möchten Sie mitkopieren/mitverschieben?";
			// 
			// paddingPanel
			// 
			this.paddingPanel.Controls.Add(this.nextButton);
			this.paddingPanel.Controls.Add(this.backButton);
			this.paddingPanel.Controls.Add(this.cancelledButton);
			this.paddingPanel.Controls.Add(this.mainTabControl);
			this.paddingPanel.Cursor = System.Windows.Forms.Cursors.Default;
			this.paddingPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.paddingPanel.Location = new System.Drawing.Point(0, 0);
			this.paddingPanel.Margin = new System.Windows.Forms.Padding(0);
			this.paddingPanel.Name = "paddingPanel";
			this.paddingPanel.Padding = new System.Windows.Forms.Padding(20, 20, 0, 0);
			this.paddingPanel.Size = new System.Drawing.Size(594, 474);
			this.paddingPanel.TabIndex = 0;
			this.paddingPanel.MouseEnter += new System.EventHandler(this.ResetHelpContext);
			// 
			// nextButton
			// 
			appearance.Image = Properties.Resources.ArrowBlueRight;
			appearance.ImageHAlign = Infragistics.Win.HAlign.Right;
			this.nextButton.Appearance = appearance;
			this.nextButton.Location = new System.Drawing.Point(363, 442);
			this.nextButton.Name = "nextButton";
			this.nextButton.Size = new System.Drawing.Size(85, 23);
			this.nextButton.TabIndex = 2;
			this.nextButton.Text = "Next";
			this.nextButton.Click += new System.EventHandler(this.nextButton_Click);
			// 
			// backButton
			// 
			appearance1.Image = Properties.Resources.ArrowBlueLeft;
			this.backButton.Appearance = appearance1;
			this.backButton.Location = new System.Drawing.Point(272, 442);
			this.backButton.Name = "backButton";
			this.backButton.Size = new System.Drawing.Size(85, 23);
			this.backButton.TabIndex = 1;
			this.backButton.Text = "Zurück";
			this.backButton.Click += new System.EventHandler(this.backButton_Click);
			// 
			// cancelledButton
			// 
			this.cancelledButton.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
			this.cancelledButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelledButton.Location = new System.Drawing.Point(477, 442);
			this.cancelledButton.Name = "cancelledButton";
			this.cancelledButton.Size = new System.Drawing.Size(85, 23);
			this.cancelledButton.TabIndex = 3;
			this.cancelledButton.Tag = "";
			this.cancelledButton.Text = "Cancel";
			// 
			// mainTabControl
			// 
			this.mainTabControl.Controls.Add(this.sharedControlsPage);
			this.mainTabControl.Controls.Add(this.descriptionPageControl);
			this.mainTabControl.Controls.Add(this.ultraTabPageControl1);
			this.mainTabControl.InterRowSpacing = new Infragistics.Win.DefaultableInteger(0);
			this.mainTabControl.InterTabSpacing = new Infragistics.Win.DefaultableInteger(0);
			this.mainTabControl.Location = new System.Drawing.Point(18, 9);
			this.mainTabControl.Margin = new System.Windows.Forms.Padding(0);
			this.mainTabControl.Name = "mainTabControl";
			this.mainTabControl.SharedControlsPage = this.sharedControlsPage;
			this.mainTabControl.ShowTabListButton = Infragistics.Win.DefaultableBoolean.False;
			this.mainTabControl.Size = new System.Drawing.Size(544, 419);
			this.mainTabControl.SpaceAfterTabs = new Infragistics.Win.DefaultableInteger(0);
			this.mainTabControl.SpaceBeforeTabs = new Infragistics.Win.DefaultableInteger(0);
			this.mainTabControl.Style = Infragistics.Win.UltraWinTabControl.UltraTabControlStyle.ButtonSquare;
			this.mainTabControl.TabIndex = 0;
			ultraTab1.Key = "Selection";
			ultraTab1.TabPage = this.descriptionPageControl;
			ultraTab1.Text = "tab1";
			ultraTab2.Key = "Details";
			ultraTab2.TabPage = this.ultraTabPageControl1;
			ultraTab2.Text = "tab2";
			this.mainTabControl.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTab1,
            ultraTab2});
			this.mainTabControl.SelectedTabChanging += new Infragistics.Win.UltraWinTabControl.SelectedTabChangingEventHandler(this.mainTabControl_SelectedTabChanging);
			// 
			// sharedControlsPage
			// 
			this.sharedControlsPage.Location = new System.Drawing.Point(-10000, -10000);
			this.sharedControlsPage.Name = "sharedControlsPage";
			this.sharedControlsPage.Size = new System.Drawing.Size(544, 419);
			// 
			// helpBox
			// 
			this.helpBox.Dock = System.Windows.Forms.DockStyle.Right;
			this.helpBox.Location = new System.Drawing.Point(594, 0);
			this.helpBox.Name = "helpBox";
			this.helpBox.Size = new System.Drawing.Size(240, 474);
			this.helpBox.TabIndex = 4;
			// 
			// showHelpTimer
			// 
			this.showHelpTimer.Interval = 1000;
			this.showHelpTimer.Tick += new System.EventHandler(this.showHelpTimer_Tick);
			// 
			// focusTimer
			// 
			this.focusTimer.Tick += new System.EventHandler(this.focusTimer_Tick);
			// 
			// CopyOrMoveToProjectWizard
			// 
			this.CancelButton = this.cancelledButton;
			this.ClientSize = new System.Drawing.Size(834, 474);
			this.Controls.Add(this.paddingPanel);
			this.Controls.Add(this.helpBox);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CopyOrMoveToProjectWizard";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Titel kopieren/verschieben";
			this.descriptionPageControl.ResumeLayout(false);
			this.contentPanel.ResumeLayout(false);
			this.contentPanel.PerformLayout();
			this.copyOrMovePanel.ResumeLayout(false);
			this.copyOrMovePanel.PerformLayout();
			this.ultraTabPageControl1.ResumeLayout(false);
			this.detailsPanel.ResumeLayout(false);
			this.detailsPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.referenceCloneOptionsTree)).EndInit();
			this.paddingPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.mainTabControl)).EndInit();
			this.mainTabControl.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		internal CopyOrMoveToProjectWizard(ProjectShellForm dialogOwner, ReferenceSelection referenceSelection = ReferenceSelection.None)
			: base(dialogOwner)
		{
			if (referenceSelection != ReferenceSelection.None)
				_referenceSelection = referenceSelection;

			InitializeComponent();
		}

		internal ProjectShell TargetProjectShell { get; set; }

		private async void Execute()
		{
			try
			{
				Cursor = Cursors.WaitCursor;
				var parametersExtended = targetProjectEditor.SelectedItem as ProjectCreationParametersExtended;
				bool newProject = parametersExtended != null;
				if (newProject)
				{
					var filePath = Program.Engine.Projects.CreateProjectFolders(new System.IO.DirectoryInfo(parametersExtended.FolderPath), parametersExtended.ProjectName);
					var creationOptions = new ProjectCreationOptions
					{
						ProjectType = parametersExtended.ProjectType,
						ProjectName = parametersExtended.ProjectName,
						ConnectionString = parametersExtended.ProjectType == ProjectType.DesktopSQLite ? filePath : null
					};

					TargetProjectShell = await ProjectShell.LoadProjectAndCreateShellAsync(this,
						async (IProgress<PercentageAndTextProgressInfo> progress, CancellationToken token) =>
						{
							var project = await Program.Engine.Projects.AddAsync(creationOptions);
							project.References.AutoSort = true;
							return project;
						},
						CancellationToken.None,
						78);
				}
				else
				{
					//Open Target Project
					OpenProjectHelper helper = new OpenProjectHelper(this);
					await helper.OpenProjectViaDesktopProjectConfigurationAsync(_targetDesktopConfiguration);
					TargetProjectShell = helper.ProjectShell;
				}

				if (TargetProjectShell != null)
				{
					if (TargetProjectShell.Project.DesktopProjectConfiguration.Permissions.LicensePermission != LicensePermission.Write)
					{
						using (CitaviMessageBox messageBox = new CitaviMessageBox(this))
						{
							messageBox.HideCancelButton();
							messageBox.Description = Resources.Strings.CopyOrMoveToProjectWizard_InsufficientLicensePermission;
							messageBox.Icon = MessageBoxIcon.Warning;
							messageBox.ShowDialog(this);
						}

						DialogResult = DialogResult.Cancel;
						return;
					}

					Hide();
					if (!Program.Settings.CopyOrMoveToProject.ActivateTargetProject)
						Program.ActivateForm(this);

					// determine the references that belong to the selection and the filter
					ISupportReferenceSelection referenceSelectionSupporter = DialogOwner as ISupportReferenceSelection;
					bool selectionContainsAllReferences = false;

					IList<Reference> references;
					if (referenceSelectionSupporter == null)
					{
						references = Project.References.ToList();
						selectionContainsAllReferences = true;
					}
					else
					{
						var referenceSelection = _referenceSelection;

						// no selection
						if (referenceSelection == ReferenceSelection.Selected && referenceSelectionSupporter.IsAllSelected)
							referenceSelection = ReferenceSelection.Filter;
						if (referenceSelection == ReferenceSelection.Filter && !referenceSelectionSupporter.HasFilter)
							referenceSelection = ReferenceSelection.All;

						switch (referenceSelection)
						{
							case ReferenceSelection.Filter:
								references = referenceSelectionSupporter.GetFilteredReferences();
								break;
							case ReferenceSelection.Selected:
								references = referenceSelectionSupporter.GetSelectedReferences();
								break;
							default:
								references = Project.References.ToList();
								selectionContainsAllReferences = true;
								break;
						}
					}

					var allReferences = references.ToList();

					if (!selectionContainsAllReferences)
					{
						if (_includeAllChildReferences)
						{
							foreach (var reference in allReferences.ToList())
							{
								foreach (var childReference in reference.ChildReferences)
								{
									if (!allReferences.Contains(childReference))
										allReferences.Add(childReference);
								}
							}
						}

						if (_includeLinkedReferences)
						{
							var linkedReferences = Project.EntityLinks
								.Select(entityLink => new { entityLink, sourceReference = entityLink.Source as Reference })
								.Select(a => new { a, targetReference = a.entityLink.Target as Reference })
								.Where(a => a.a.sourceReference != null && a.targetReference != null &&
											((allReferences.Contains(a.a.sourceReference) && !allReferences.Contains(a.targetReference)) || (!allReferences.Contains(a.a.sourceReference) && allReferences.Contains(a.targetReference))))
								.Select(a => allReferences.Contains(a.a.sourceReference) ? a.targetReference : a.a.sourceReference);

							allReferences.AddRange(linkedReferences);
						}

						foreach (var reference in allReferences.ToList())
						{
							if (reference.ParentReference != null &&
								!allReferences.Contains(reference.ParentReference))
							{
								allReferences.Add(reference.ParentReference);
							}
						}
					}

					var options = new CitaviEntityCloneOptions
					{
						UpdateCreationAndModificationInfo = false,
						CloneKnowledgeItemCategories = Program.Settings.CopyOrMoveToProject.IncludeCategories,
						CloneKnowledgeItemGroups = Program.Settings.CopyOrMoveToProject.IncludeGroups,
						CloneKnowledgeItemKeywords = Program.Settings.CopyOrMoveToProject.IncludeKeywords,
						CloneLocations = Program.Settings.CopyOrMoveToProject.IncludeLocations,
						CloneQuotations = Program.Settings.CopyOrMoveToProject.IncludeQuotations,
						CloneReferenceAbstract = Program.Settings.CopyOrMoveToProject.IncludeAbstract,
						CloneReferenceCategories = Program.Settings.CopyOrMoveToProject.IncludeCategories,
						CloneReferenceCustomField1 = Program.Settings.CopyOrMoveToProject.IncludeCustomField1,
						CloneReferenceCustomField2 = Program.Settings.CopyOrMoveToProject.IncludeCustomField2,
						CloneReferenceCustomField3 = Program.Settings.CopyOrMoveToProject.IncludeCustomField3,
						CloneReferenceCustomField4 = Program.Settings.CopyOrMoveToProject.IncludeCustomField4,
						CloneReferenceCustomField5 = Program.Settings.CopyOrMoveToProject.IncludeCustomField5,
						CloneReferenceCustomField6 = Program.Settings.CopyOrMoveToProject.IncludeCustomField6,
						CloneReferenceCustomField7 = Program.Settings.CopyOrMoveToProject.IncludeCustomField7,
						CloneReferenceCustomField8 = Program.Settings.CopyOrMoveToProject.IncludeCustomField8,
						CloneReferenceCustomField9 = Program.Settings.CopyOrMoveToProject.IncludeCustomField9,
						CloneReferenceEvaluation = Program.Settings.CopyOrMoveToProject.IncludeEvaluation,
						CloneReferenceGroups = Program.Settings.CopyOrMoveToProject.IncludeGroups,
						CloneReferenceKeywords = Program.Settings.CopyOrMoveToProject.IncludeKeywords,
						CloneReferenceNotes = Program.Settings.CopyOrMoveToProject.IncludeNotes,
						CloneReferenceTableOfContents = Program.Settings.CopyOrMoveToProject.IncludeTableOfContents,
						CloneReferenceTasks = Program.Settings.CopyOrMoveToProject.IncludeTasks,
						MatchByReferenceIdentifier = _treatReferencesWithEqualReferenceIdentifierAsEqual
					};

					ClonePool.Reset();
					var clonesWithResult = allReferences.CloneCollectionWithResults(TargetProjectShell.Project, options);
					var clones = clonesWithResult.Item3.Where(item => item.Item3 == CloneResult.Cloned && item.Item2 is Reference).Select(item => item.Item2).Cast<Reference>().ToList();

					if ((TargetProjectShell.Project.Engine.Settings.BibTeXCitationKey.IsCitationKeyEnabled || TargetProjectShell.Project.Engine.Settings.BibTeXCitationKey.IsTeXEnabled) &&
						clones.Any())
					{
						if (TargetProjectShell.Project.Engine.Settings.BibTeXCitationKey.IsTeXEnabled)
						{
							TargetProjectShell.Project.BibTeXKeyAssistant.GenerateMissingKeys(clones);
						}

						if (TargetProjectShell.Project.Engine.Settings.BibTeXCitationKey.IsCitationKeyEnabled)
						{
							TargetProjectShell.Project.CitationKeyAssistant.GenerateMissingKeys(clones);
						}
					}

					var addedReferences = TargetProjectShell.Project.References.AddRange(clones).ToList();
					TargetProjectShell.Project.EntityLinks.AddRange(clonesWithResult.Item2);

					ImportGroup importGroup = new ImportGroup(TargetProjectShell.Project, ImportGroupType.Custom);
					importGroup.References.AddRange(addedReferences);
					TargetProjectShell.Project.ImportGroups.Add(importGroup);

					if (addedReferences != null && !newProject)
					{
						int numberOfAddedReferences = addedReferences.Count();
						if (numberOfAddedReferences == 1)
						{
							TargetProjectShell.PrimaryMainForm.ActiveReference = addedReferences.First();
						}
						else if (numberOfAddedReferences > 1)
						{
							if (TargetProjectShell.Project.References.Any(reference => !addedReferences.Contains(reference)))
							{
								// set a filter
								ReferenceFilter filter = new ReferenceFilter(addedReferences, _moveReferences ? ReferenceFilterTypeInternal.MovedReferences : ReferenceFilterTypeInternal.CopiedReferences);
								TargetProjectShell.PrimaryMainForm.ReferenceEditorFilterSet.Filters.ReplaceBy(new List<ReferenceFilter> { filter });
							}
						}
					}

					// if moving is allowed, remove references from this project AFTER the references have been added to the other project, 
					// to make sure we don't lose data on the way if something goes wrong
					if (_moveReferences)
					{
						var referencesToDelete = clonesWithResult.Item3.Where(item => item.Item3 == CloneResult.Cloned && item.Item1 is Reference).Select(item => item.Item1).Cast<Reference>().ToList();
						// remove duplicate parent references from the selection
						var parentReferencesToKeep = referencesToDelete.Where(reference => reference.ParentReference != null).Select(child => child.ParentReference).Distinct().Where(parent => !referencesToDelete.Contains(parent) || parent.ChildReferences.Where(r => !referencesToDelete.Contains(r)).Any()).ToList();
						referencesToDelete = referencesToDelete.Except(parentReferencesToKeep.Concat(parentReferencesToKeep.SelectMany(parent => parent.ChildReferences, (parent, child) => child))).ToList(); // Except() would be enough because parentReferencesToKeep only includes parents that will not be deleted; but we don't want to lose data in case that ever changes ... 

						List<Reference> referencesExcludedFromDeletion = allReferences.Except(referencesToDelete).ToList();

						// verify that all attachments exist at their target position
						var linkedResources = TargetProjectShell.Project.AllLocations.Select(i => i.Address).Concat(TargetProjectShell.Project.AllKnowledgeItems.Select(i => i.Address)).Concat(TargetProjectShell.Project.References.Select(i => i.CoverPath));
						var linkedResourceTasks = linkedResources.Where(lr => !LinkedResource.IsNullOrEmpty(lr)).Select(lr => new { lr, attachingTask = lr.GetAttachingTask() }).Where(a => a.attachingTask != null).Select(a => a.attachingTask);

						using (var cancellationTokenSource = new CancellationTokenSource())
						{
							await GenericProgressDialog.RunTask(this, async (c) =>
							{
								c.Register(() => linkedResourceTasks.ForEach(i => i?.Cancel()));
								await Task.WhenAll(linkedResourceTasks.Select(i => i.AwaitBackgroundTask()));

								// if both projects are online projects, wait until all the attachments are ready
								if (Project.ProjectType == ProjectType.DesktopCloud &&
									TargetProjectShell.Project.ProjectType == ProjectType.DesktopCloud)
								{
									while (linkedResources.Any(i => i.LinkedResourceStatus == LinkedResourceStatus.WaitingForServerTransaction))
									{
										c.ThrowIfCancellationRequested();
										await Task.Delay(500);
									}
								}
							}, Resources.Strings.CopyOrMoveToProjectWizard_AttachmentsBeeingMoved, cancellationTokenSource: cancellationTokenSource);

							if (linkedResources.Any(i => i.LinkedResourceStatus.HasFlag(LinkedResourceStatus.Error)))
							{
								MessageBox.Show(this, Resources.Strings.CopyOrMoveToProjectWizard_AttachmentMoveFailed, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
								return;
							}
						}

						Project.RecycleBinManager.AddEntitiesToRecycleBin(referencesToDelete, this);
						Project.References.RemoveRange(referencesToDelete);

						if (referencesExcludedFromDeletion.Any())
						{
							var message = referencesExcludedFromDeletion.Count == 1 ? Resources.Strings.MoveReferenceToProject_DuplicateNotDeleted : StringUtility.FormatString(Resources.Strings.MoveReferenceToProject_DuplicatesNotDeleted, referencesExcludedFromDeletion.Count);
							MessageBox.Show(this, message, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
							if (referencesExcludedFromDeletion.Count == 1)
							{
								ProjectShell.PrimaryMainForm.ActiveReference = referencesExcludedFromDeletion.First();
							}
							else
							{
								var filter = new ReferenceFilter(referencesExcludedFromDeletion, Resources.Strings.MoveReferenceToProject_DuplicatesNotDeleted_FilterName, false);
								ProjectShell.PrimaryMainForm.ReferenceEditorFilterSet.Filters.ReplaceBy(new List<ReferenceFilter> { filter });
							}
						}
					}

					Program.Settings.CopyOrMoveToProject.TargetProjectName = TargetProjectShell.Project.DesktopProjectConfiguration.ConnectionIdentifier;

					DialogResult = DialogResult.OK;
				}
			}
			catch (Exception e)
			{
				MessageBox.Show(this, e.Message, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				DialogResult = DialogResult.Cancel;
			}
			finally
			{
				Cursor = Cursors.Default;
			}
		}

		#region Methods

		public override void Localize()
		{
			LocalizationSupport.LocalizeControls(this, new Control[]
			{
				activateTargetProjectCheckBox,
				backButton,
				cancelledButton,
				copyOrMoveLabel,
				copyRadioButton,
				projectNameLabel,
				nextButton,
				moveRadioButton,
				newProjectButton,
				selectionLabel,
				subjectBibliographyTitleLabel,
				targetLabel,
				treatReferencesWithEqualIsbnAsEqualCheckBox
			});

			browseButton.Text = ControlTexts.StartForm_openProjectLabel;

			base.Localize();
		}

		private void Reset()
		{
			bool projectIsEditable = Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;

			// determine the references that belong to the selection and the filter
			ISupportReferenceSelection referenceSelectionSupporter = DialogOwner as ISupportReferenceSelection;
			IList<Reference> selectedReferences = (referenceSelectionSupporter == null || referenceSelectionSupporter.IsAllSelected) ? null : referenceSelectionSupporter.GetSelectedReferences();
			var filteredReferences = (referenceSelectionSupporter == null || !referenceSelectionSupporter.HasFilter) ? null : referenceSelectionSupporter.GetFilteredReferences();

			ComboBoxHelperCollection helpers = new ComboBoxHelperCollection();

			if (selectedReferences != null && selectedReferences.Any())
			{
				helpers.Add(ReferenceSelection.Selected,
					StringUtility.FormatSmart(Resources.Strings.ReferenceSelectionSelected_Smart, selectedReferences.Count()));
			}

			if (filteredReferences != null && filteredReferences.Any())
			{
				var filteredText = StringUtility.FormatSmart(Resources.Strings.ReferenceSelectionFiltered_Smart, filteredReferences.Count());
				helpers.Add(ReferenceSelection.Filter, filteredText);
			}
			helpers.Add(ReferenceSelection.All,
				StringUtility.FormatSmart(Resources.Strings.ReferenceSelectionAll_Smart, Project.References.Count()));
			selectedReferencesEditor.ListItems = helpers;
			switch (_referenceSelection)
			{
				case ReferenceSelection.Filter:
					if (helpers.Any(item => item.Value.Equals(ReferenceSelection.Filter)))
						selectedReferencesEditor.SelectedItem = ReferenceSelection.Filter;
					else
						selectedReferencesEditor.SelectedItem = ReferenceSelection.All;
					break;
				case ReferenceSelection.Selected:
					if (helpers.Any(item => item.Value.Equals(ReferenceSelection.Selected)))
						selectedReferencesEditor.SelectedItem = ReferenceSelection.Selected;
					else if (helpers.Any(item => item.Value.Equals(ReferenceSelection.Filter)))
						selectedReferencesEditor.SelectedItem = ReferenceSelection.Filter;
					else
						selectedReferencesEditor.SelectedItem = ReferenceSelection.All;
					break;
				default:
					selectedReferencesEditor.SelectedItem = ReferenceSelection.All;
					break;
			}

			moveRadioButton.Checked = projectIsEditable && _moveReferences;
			if (!projectIsEditable) moveRadioButton.Enabled = false;

			_targetProjectEditorComboBoxHelpers = new ComboBoxHelperCollection();
			ComboBoxHelper projectHelper = null;

			foreach (KnownProject knownProject in Program.Engine.Settings.General.KnownProjects)
			{
				if (!knownProject.Exists() || knownProject.ConnectionString.Equals(Project.DesktopProjectConfiguration.ConnectionIdentifier, StringComparison.OrdinalIgnoreCase))
				{
					continue;
				}

				_targetProjectEditorComboBoxHelpers.Add(knownProject, knownProject.Name);
			}

			if (!string.IsNullOrEmpty(Program.Settings.CopyOrMoveToProject.TargetProjectName))
			{
				projectHelper = _targetProjectEditorComboBoxHelpers.Select(comboBoxHelper => new { comboBoxHelper, knownProject = comboBoxHelper.Value as KnownProject })
					.Where(a => a.knownProject.ConnectionIdentifier.Equals(Program.Settings.CopyOrMoveToProject.TargetProjectName, StringComparison.Ordinal))
					.Select(a => a.comboBoxHelper).FirstOrDefault();
			}
			_targetProjectEditorComboBoxHelpers.Sort();

			targetProjectEditor.ListItems = _targetProjectEditorComboBoxHelpers;

			if (projectHelper != null)
				targetProjectEditor.SelectedItem = projectHelper.Value;

			UpdateProjectEditorLeftIcon();
			activateTargetProjectCheckBox.Checked = Program.Settings.CopyOrMoveToProject.ActivateTargetProject;
			treatReferencesWithEqualIsbnAsEqualCheckBox.Checked = _treatReferencesWithEqualReferenceIdentifierAsEqual;

			referenceCloneOptionsTree.BeginUpdate();

			referenceCloneOptionsTree.Nodes.Add("ChildReferences", Resources.Strings.CopyOrMoveToProjectChildReferences);
			referenceCloneOptionsTree.Nodes.Add("LinkedReferences", Resources.Strings.CopyOrMoveToProjectLinkedReferences);
			referenceCloneOptionsTree.Nodes.Add("Notes", ResourceHelper.GetPropertyName(nameof(Reference), ReferencePropertyId.Notes.ToString()));
			referenceCloneOptionsTree.Nodes.Add("Abstract", ResourceHelper.GetPropertyName(nameof(Reference), ReferencePropertyId.Abstract.ToString()));
			referenceCloneOptionsTree.Nodes.Add("TableOfContents", ResourceHelper.GetPropertyName(nameof(Reference), ReferencePropertyId.TableOfContents.ToString()));
			referenceCloneOptionsTree.Nodes.Add("Keywords", ResourceHelper.GetPropertyName(nameof(Reference), ReferencePropertyId.Keywords.ToString()));
			referenceCloneOptionsTree.Nodes.Add("Evaluation", ResourceHelper.GetPropertyName(nameof(Reference), ReferencePropertyId.Evaluation.ToString()));
			referenceCloneOptionsTree.Nodes.Add("Categories", ResourceHelper.GetPropertyName(nameof(Reference), ReferencePropertyId.Categories.ToString()));
			referenceCloneOptionsTree.Nodes.Add("Groups", ResourceHelper.GetPropertyName(nameof(Reference), ReferencePropertyId.Groups.ToString()));
			referenceCloneOptionsTree.Nodes.Add("Quotations", ResourceHelper.GetPropertyName(nameof(Reference), ReferencePropertyId.Quotations.ToString()));
			referenceCloneOptionsTree.Nodes.Add("Tasks", ResourceHelper.GetPropertyName(nameof(Reference), ReferencePropertyId.Tasks.ToString()));
			referenceCloneOptionsTree.Nodes.Add("Locations", Resources.Strings.CopyOrMoveToProject_Locations);
			var customFieldNode = referenceCloneOptionsTree.Nodes.Add("CustomFields", ControlTexts.CopyOrMoveToProjectWizard_CustomFields);
			customFieldNode.Override.NodeStyle = Infragistics.Win.UltraWinTree.NodeStyle.CheckBoxTriState;
			customFieldNode.Nodes.Add("CustomField1", ReferencePropertyDescriptor.CustomField1.GetNameLocalized(Project));
			customFieldNode.Nodes.Add("CustomField2", ReferencePropertyDescriptor.CustomField2.GetNameLocalized(Project));
			customFieldNode.Nodes.Add("CustomField3", ReferencePropertyDescriptor.CustomField3.GetNameLocalized(Project));
			customFieldNode.Nodes.Add("CustomField4", ReferencePropertyDescriptor.CustomField4.GetNameLocalized(Project));
			customFieldNode.Nodes.Add("CustomField5", ReferencePropertyDescriptor.CustomField5.GetNameLocalized(Project));
			customFieldNode.Nodes.Add("CustomField6", ReferencePropertyDescriptor.CustomField6.GetNameLocalized(Project));
			customFieldNode.Nodes.Add("CustomField7", ReferencePropertyDescriptor.CustomField7.GetNameLocalized(Project));
			customFieldNode.Nodes.Add("CustomField8", ReferencePropertyDescriptor.CustomField8.GetNameLocalized(Project));
			customFieldNode.Nodes.Add("CustomField9", ReferencePropertyDescriptor.CustomField9.GetNameLocalized(Project));

			if (_includeAllChildReferences)
				referenceCloneOptionsTree.Nodes["ChildReferences"].CheckedState = CheckState.Checked;

			if (_includeLinkedReferences)
				referenceCloneOptionsTree.Nodes["LinkedReferences"].CheckedState = CheckState.Checked;

			if (Program.Settings.CopyOrMoveToProject.IncludeAbstract)
				referenceCloneOptionsTree.Nodes["Abstract"].CheckedState = CheckState.Checked;

			if (Program.Settings.CopyOrMoveToProject.IncludeCategories)
				referenceCloneOptionsTree.Nodes["Categories"].CheckedState = CheckState.Checked;

			if (Program.Settings.CopyOrMoveToProject.IncludeEvaluation)
				referenceCloneOptionsTree.Nodes["Evaluation"].CheckedState = CheckState.Checked;

			if (Program.Settings.CopyOrMoveToProject.IncludeGroups)
				referenceCloneOptionsTree.Nodes["Groups"].CheckedState = CheckState.Checked;

			if (Program.Settings.CopyOrMoveToProject.IncludeKeywords)
				referenceCloneOptionsTree.Nodes["Keywords"].CheckedState = CheckState.Checked;

			if (Program.Settings.CopyOrMoveToProject.IncludeLocations)
				referenceCloneOptionsTree.Nodes["Locations"].CheckedState = CheckState.Checked;

			if (Program.Settings.CopyOrMoveToProject.IncludeNotes)
				referenceCloneOptionsTree.Nodes["Notes"].CheckedState = CheckState.Checked;

			if (Program.Settings.CopyOrMoveToProject.IncludeQuotations)
				referenceCloneOptionsTree.Nodes["Quotations"].CheckedState = CheckState.Checked;

			if (Program.Settings.CopyOrMoveToProject.IncludeTableOfContents)
				referenceCloneOptionsTree.Nodes["TableOfContents"].CheckedState = CheckState.Checked;

			if (Program.Settings.CopyOrMoveToProject.IncludeTasks)
				referenceCloneOptionsTree.Nodes["Tasks"].CheckedState = CheckState.Checked;

			if (Program.Settings.CopyOrMoveToProject.IncludeCustomField1)
				referenceCloneOptionsTree.GetNodeByKey("CustomField1").CheckedState = CheckState.Checked;

			if (Program.Settings.CopyOrMoveToProject.IncludeCustomField2)
				referenceCloneOptionsTree.GetNodeByKey("CustomField2").CheckedState = CheckState.Checked;

			if (Program.Settings.CopyOrMoveToProject.IncludeCustomField3)
				referenceCloneOptionsTree.GetNodeByKey("CustomField3").CheckedState = CheckState.Checked;

			if (Program.Settings.CopyOrMoveToProject.IncludeCustomField4)
				referenceCloneOptionsTree.GetNodeByKey("CustomField4").CheckedState = CheckState.Checked;

			if (Program.Settings.CopyOrMoveToProject.IncludeCustomField5)
				referenceCloneOptionsTree.GetNodeByKey("CustomField5").CheckedState = CheckState.Checked;

			if (Program.Settings.CopyOrMoveToProject.IncludeCustomField6)
				referenceCloneOptionsTree.GetNodeByKey("CustomField6").CheckedState = CheckState.Checked;

			if (Program.Settings.CopyOrMoveToProject.IncludeCustomField7)
				referenceCloneOptionsTree.GetNodeByKey("CustomField7").CheckedState = CheckState.Checked;

			if (Program.Settings.CopyOrMoveToProject.IncludeCustomField8)
				referenceCloneOptionsTree.GetNodeByKey("CustomField8").CheckedState = CheckState.Checked;

			if (Program.Settings.CopyOrMoveToProject.IncludeCustomField9)
				referenceCloneOptionsTree.GetNodeByKey("CustomField9").CheckedState = CheckState.Checked;

			UpdateCustomFieldsNode();

			referenceCloneOptionsTree.EndUpdate();
		}

		private void UpdateCustomFieldsNode()
		{
			var newState = referenceCloneOptionsTree.GetNodeByKey("CustomField1").CheckedState;

			var indeterminate = !(referenceCloneOptionsTree.GetNodeByKey("CustomField2").CheckedState == newState &&
								  referenceCloneOptionsTree.GetNodeByKey("CustomField3").CheckedState == newState &&
								  referenceCloneOptionsTree.GetNodeByKey("CustomField4").CheckedState == newState &&
								  referenceCloneOptionsTree.GetNodeByKey("CustomField5").CheckedState == newState &&
								  referenceCloneOptionsTree.GetNodeByKey("CustomField6").CheckedState == newState &&
								  referenceCloneOptionsTree.GetNodeByKey("CustomField7").CheckedState == newState &&
								  referenceCloneOptionsTree.GetNodeByKey("CustomField8").CheckedState == newState) ||
								 referenceCloneOptionsTree.GetNodeByKey("CustomField9").CheckedState != newState;
			try
			{
				_eventsSuspended = true;
				if (indeterminate)
					referenceCloneOptionsTree.Nodes["CustomFields"].CheckedState = CheckState.Indeterminate;
				else
					referenceCloneOptionsTree.Nodes["CustomFields"].CheckedState = referenceCloneOptionsTree.GetNodeByKey("CustomField1").CheckedState;
			}
			finally
			{
				_eventsSuspended = false;
			}
		}

		protected override void UpdateGui()
		{
			backButton.Visible = mainTabControl.ActiveTab.Index != 0;
			nextButton.Enabled = targetProjectEditor.SelectedItem != null;

			base.UpdateGui();
		}

		private async Task<MethodResult> ValidateSelection()
		{
			if (targetProjectEditor.SelectedItem == null)
			{
				MessageBox.Show(this, Resources.Strings.CopyOrMoveToProjectWizard_NoProjectSelected, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
				return MethodResult.NoSuccess;
			}

			var parametersExtended = targetProjectEditor.SelectedItem as ProjectCreationParametersExtended;
			if (parametersExtended == null)
			{
				var selectedKnownProject = targetProjectEditor.SelectedItem as KnownProject;
				if (selectedKnownProject == null)
				{
					MessageBox.Show(this, Resources.Strings.CopyOrMoveToProjectWizard_NoProjectSelected, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
					return MethodResult.NoSuccess;
				}
				else
				{
					if (Program.Engine.Projects.IsLoaded(selectedKnownProject.ConnectionIdentifier))
					{
						var project = Program.Engine.Projects[selectedKnownProject.ConnectionIdentifier];
						//Own project selected as target 
						if (project == Project)
						{
							MessageBox.Show(this, Resources.Strings.CannotCopyDataIntoSameProject, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
							return MethodResult.NoSuccess;
						}

						_targetDesktopConfiguration = project.DesktopProjectConfiguration;
					}
					else
					{
						OpenProjectHelper helper = new OpenProjectHelper(this);

						await helper.OpenProjectConfigurationAsync(selectedKnownProject.ConnectionString);
						if (helper.DesktopProjectConfiguration == null)
							return MethodResult.NoSuccess;

						switch (helper.DesktopProjectConfiguration.ProjectType)
						{
							case ProjectType.DesktopSQLite:
								if (helper.DesktopProjectConfiguration.SQLiteProjectInfo.NeedsConversionFromC3ToC5 == true)
								{
									MessageBox.Show(this,
										string.Format(Resources.Strings.CopyOrMoveToProjectWizard_CannotCopyToCitavi3Project, selectedKnownProject.Name),
										ProductName,
										MessageBoxButtons.OK, MessageBoxIcon.Information);
									return MethodResult.NoSuccess;
								}
								if (helper.DesktopProjectConfiguration.SQLiteProjectInfo.NeedsConversionFromC4ToC5 == true)
								{
									MessageBox.Show(this,
										string.Format(Resources.Strings.CopyOrMoveToProjectWizard_CannotCopyToCitavi4Project, selectedKnownProject.Name),
										ProductName,
										MessageBoxButtons.OK, MessageBoxIcon.Information);
									return MethodResult.NoSuccess;
								}

								break;
							case ProjectType.DesktopSqlServer:
								if (!await helper.DesktopProjectConfiguration.IsReadyToOpenAsync())
								{
									CitaviMessageBox2.Show(this, helper.DesktopProjectConfiguration.ErrorMessage, ProductName, MessageBoxIcon.Information, true);
									return MethodResult.NoSuccess;
								}
								break;
							case ProjectType.DesktopCloud:
								try
								{
									await helper.DesktopProjectConfiguration.CloudProjectInfo.InitializeAsync(default);
								}
								catch (NotConnectedToCloudException)
								{
									MessageBox.Show(this, Resources.Strings.OpenCloudProjectNotConnectedToCloudErrorMessage, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
									return MethodResult.NoSuccess;
								}
								catch (Azure.CitaviWebApiException exception)
								{
									Program.ShowCloudExceptionDialog(this, exception);
									return MethodResult.NoSuccess;
								}
								break;
							default:
								throw new ProjectTypeNotImplementedException();
						}

						_targetDesktopConfiguration = helper.DesktopProjectConfiguration;
					}

					// Check if project is readonly, prevent import if so
					if (_targetDesktopConfiguration.Permissions.DbPermission != ProjectDbPermission.Write)
					{
						MessageBox.Show(this, string.Format(Resources.Strings.ProjectIsReadOnly, selectedKnownProject.Name), ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
						return MethodResult.NoSuccess;
					}

					if (_targetDesktopConfiguration.Permissions.LicensePermission != LicensePermission.Write)
					{
						//Collaboration project with flagged license
						using (CitaviMessageBox messageBox = new CitaviMessageBox(this))
						{
							messageBox.HideCancelButton();
							messageBox.Description = Resources.Strings.CopyOrMoveToProjectWizard_InsufficientLicensePermission;
							messageBox.Icon = MessageBoxIcon.Warning;
							messageBox.ShowDialog(this);
						}

						return MethodResult.NoSuccess;
					}
				}
			}
			else
			{
				//New Project
				_targetDesktopConfiguration = null;
			}

			return MethodResult.Success;
		}

		#endregion Methods

		#region Events

		private void backButton_Click(object sender, EventArgs e)
		{
			mainTabControl.SelectedTab = mainTabControl.Tabs["Selection"];
		}

		private void browseButton_Click(object sender, EventArgs e)
		{
			using (var cancellationTokenSource = new CancellationTokenSource())
			{
				using (var dialog = new OpenProjectDialog(this, ProjectType.DesktopSQLite))
				{
					if (dialog.ShowDialog() == DialogResult.OK)
					{
						if (dialog.ConnectionString == Project.DesktopProjectConfiguration.ConnectionString)
						{
							MessageBox.Show(this, Resources.Strings.CantMoveItemsInTheSameProject, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
							return;
						}

						OpenProjectHelper helper = new OpenProjectHelper(this);

						var result = helper.EvaluateProjectTypeAndConnectionString(dialog.ConnectionString);
						var knownProject = new KnownProject(result.ProjectType, dialog.ConnectionString);

						var helper2 = _targetProjectEditorComboBoxHelpers.Find(i => (i.Value as KnownProject)?.ConnectionIdentifier == knownProject.ConnectionIdentifier);
						if (helper2 == null)
						{
							helper2 = _targetProjectEditorComboBoxHelpers.Insert(0, knownProject, knownProject.Name);
							targetProjectEditor.ListItems = _targetProjectEditorComboBoxHelpers;
						}

						targetProjectEditor.SelectedItem = helper2.Value;

						UpdateProjectEditorLeftIcon();
					}
				}
			}
		}

		private void focusTimer_Tick(object sender, EventArgs e)
		{
			focusTimer.Stop();
			selectedReferencesEditor.Focus();
		}

		private void mainTabControl_SelectedTabChanging(object sender, Infragistics.Win.UltraWinTabControl.SelectedTabChangingEventArgs e)
		{
			switch (e.Tab.Key)
			{
				case "Selection":
					backButton.Visible = false;
					nextButton.Appearance.Image = Properties.Resources.NextButtonIcon.ScaleBitmap();
					nextButton.Text = ControlTexts.NextButton;
					break;

				case "Details":
					backButton.Visible = true;
					nextButton.Appearance.Image = null;
					nextButton.Text = ControlTexts.FinishButton;

					if (moveRadioButton.Checked)
					{
						referenceCloneOptionsTree.Nodes["ChildReferences"].CheckedState = CheckState.Checked;
						referenceCloneOptionsTree.Nodes["ChildReferences"].Enabled = false;
					}
					else
					{
						referenceCloneOptionsTree.Nodes["ChildReferences"].Enabled = true;
					}
					break;
			}
		}

		private void newProjectButton_Click(object sender, EventArgs e)
		{
			using (var dialog = new CreateProjectDialogEx(this))
			{
				dialog.ColorScheme = ColorScheme;
				if (dialog.ShowDialog(this) != DialogResult.OK)
					return;

				if (dialog.ProjectType.Value == ProjectType.DesktopSqlServer)
					return;

				var creationParameters = new ProjectCreationParametersExtended();
				creationParameters.ProjectType = dialog.ProjectType.Value;
				creationParameters.FolderPath = dialog.FolderPath;
				creationParameters.ProjectName = dialog.ProjectName;

				//Check if cloud is connected
				if (creationParameters.ProjectType == ProjectType.DesktopCloud)
				{
					if (!CitaviAccount.IsLoggedIn)
					{
						Program.ShowAccountLoginDialog(DialogOwner, true);

						if (!CitaviAccount.IsLoggedIn)
							return;
					}
				}

				//Create New Project
				_targetProjectEditorComboBoxHelpers.RemoveAll(item => item.Value is ProjectCreationParametersExtended);
				_targetProjectEditorComboBoxHelpers.Insert(0, creationParameters, StringUtility.FormatString(ControlTexts.CopyOrMoveToProjectWizard_targetProjectEditor_NewProject, creationParameters.ProjectName));
				targetProjectEditor.ListItems = _targetProjectEditorComboBoxHelpers;
				targetProjectEditor.SelectedIndex = 0;
				UpdateProjectEditorLeftIcon();
			}
		}

		private async void nextButton_Click(object sender, EventArgs e)
		{
			switch (mainTabControl.SelectedTab.Key)
			{
				case "Selection":
					if ((await ValidateSelection()).IsSuccess == false)
						return;
					mainTabControl.SelectedTab = mainTabControl.Tabs["Details"];
					break;

				case "Details":
					Program.Settings.CopyOrMoveToProject.ActivateTargetProject = activateTargetProjectCheckBox.Checked;

					Program.Settings.CopyOrMoveToProject.IncludeAbstract = referenceCloneOptionsTree.Nodes["Abstract"].CheckedState == CheckState.Checked;
					Program.Settings.CopyOrMoveToProject.IncludeCategories = referenceCloneOptionsTree.Nodes["Categories"].CheckedState == CheckState.Checked;
					Program.Settings.CopyOrMoveToProject.IncludeEvaluation = referenceCloneOptionsTree.Nodes["Evaluation"].CheckedState == CheckState.Checked;
					Program.Settings.CopyOrMoveToProject.IncludeGroups = referenceCloneOptionsTree.Nodes["Groups"].CheckedState == CheckState.Checked;
					Program.Settings.CopyOrMoveToProject.IncludeKeywords = referenceCloneOptionsTree.Nodes["Keywords"].CheckedState == CheckState.Checked;
					Program.Settings.CopyOrMoveToProject.IncludeLocations = referenceCloneOptionsTree.Nodes["Locations"].CheckedState == CheckState.Checked;
					Program.Settings.CopyOrMoveToProject.IncludeNotes = referenceCloneOptionsTree.Nodes["Notes"].CheckedState == CheckState.Checked;
					Program.Settings.CopyOrMoveToProject.IncludeQuotations = referenceCloneOptionsTree.Nodes["Quotations"].CheckedState == CheckState.Checked;
					Program.Settings.CopyOrMoveToProject.IncludeTableOfContents = referenceCloneOptionsTree.Nodes["TableOfContents"].CheckedState == CheckState.Checked;
					Program.Settings.CopyOrMoveToProject.IncludeTasks = referenceCloneOptionsTree.Nodes["Tasks"].CheckedState == CheckState.Checked;
					Program.Settings.CopyOrMoveToProject.IncludeCustomField1 = referenceCloneOptionsTree.GetNodeByKey("CustomField1").CheckedState == CheckState.Checked;
					Program.Settings.CopyOrMoveToProject.IncludeCustomField2 = referenceCloneOptionsTree.GetNodeByKey("CustomField2").CheckedState == CheckState.Checked;
					Program.Settings.CopyOrMoveToProject.IncludeCustomField3 = referenceCloneOptionsTree.GetNodeByKey("CustomField3").CheckedState == CheckState.Checked;
					Program.Settings.CopyOrMoveToProject.IncludeCustomField4 = referenceCloneOptionsTree.GetNodeByKey("CustomField4").CheckedState == CheckState.Checked;
					Program.Settings.CopyOrMoveToProject.IncludeCustomField5 = referenceCloneOptionsTree.GetNodeByKey("CustomField5").CheckedState == CheckState.Checked;
					Program.Settings.CopyOrMoveToProject.IncludeCustomField6 = referenceCloneOptionsTree.GetNodeByKey("CustomField6").CheckedState == CheckState.Checked;
					Program.Settings.CopyOrMoveToProject.IncludeCustomField7 = referenceCloneOptionsTree.GetNodeByKey("CustomField7").CheckedState == CheckState.Checked;
					Program.Settings.CopyOrMoveToProject.IncludeCustomField8 = referenceCloneOptionsTree.GetNodeByKey("CustomField8").CheckedState == CheckState.Checked;
					Program.Settings.CopyOrMoveToProject.IncludeCustomField9 = referenceCloneOptionsTree.GetNodeByKey("CustomField9").CheckedState == CheckState.Checked;

					_referenceSelection = (ReferenceSelection)selectedReferencesEditor.SelectedItem;
					_moveReferences = moveRadioButton.Checked;
					_treatReferencesWithEqualReferenceIdentifierAsEqual = treatReferencesWithEqualIsbnAsEqualCheckBox.Checked;
					_includeAllChildReferences = referenceCloneOptionsTree.Nodes["ChildReferences"].CheckedState == CheckState.Checked;
					_includeLinkedReferences = referenceCloneOptionsTree.Nodes["LinkedReferences"].CheckedState == CheckState.Checked;

					if (_moveReferences && !Program.Settings.CopyOrMoveToProject.IncludeLocations)
					{
						if (MessageBox.Show(this, Resources.Strings.WarningReferencesMoveWithoutAttachments, ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
							return;
					}

					Execute();
					break;
			}
		}

		#endregion Events

		#region HelpBox

		private void ChangeHelpContext(object sender, EventArgs e)
		{
			bool success = false;

			if (sender == copyRadioButton)
			{
				helpBox.ShowHelp(HelpContext.CopyOrMoveWizardCopy);
				success = true;
			}
			else if (sender == moveRadioButton)
			{
				helpBox.ShowHelp(HelpContext.CopyOrMoveWizardMove);
				success = true;
			}
			else if (sender == activateTargetProjectCheckBox)
			{
				helpBox.ShowHelp(HelpContext.CopyOrMoveWizardActivateTargetProject);
				success = true;
			}
			else if (sender == referenceCloneOptionsTree)
			{
				success = true;
			}
			else if (sender == treatReferencesWithEqualIsbnAsEqualCheckBox)
			{
				helpBox.ShowHelp(HelpContext.CopyOrMoveWizardTreatReferencesWithEqualIsbnAsEqual);
				success = true;
			}

			if (success)
			{
				showHelpTimer.Stop();
			}
			else
			{
				showHelpTimer.Start();
			}
		}

		private void ResetHelpContext(object sender, EventArgs e)
		{
			showHelpTimer.Stop();
		}

		private void showHelpTimer_Tick(object sender, EventArgs e)
		{
			showHelpTimer.Stop();

			if (mainTabControl.SelectedTab.Key == "Details")
			{
				helpBox.ShowHelp(HelpContext.CopyOrMoveWizardDataDetails);
			}
			else
			{
				helpBox.ShowHelp(HelpContext.CopyOrMoveWizard);
			}
		}

		private void referenceCloneOptionsTree_MouseMove(object sender, MouseEventArgs e)
		{
			var node = referenceCloneOptionsTree.GetNodeFromPoint(e.Location);

			if (node == null)
			{
				if (helpBox.ActiveHelpContext != HelpContext.CopyOrMoveWizardDataDetails)
				{
					helpBox.ShowHelp(HelpContext.CopyOrMoveWizardDataDetails);
				}
			}
			else
			{
				switch (node.Key)
				{
					case "Categories":
						if (helpBox.ActiveHelpContext != HelpContext.CopyOrMoveWizardDataDetailsCategories)
						{
							helpBox.ShowHelp(HelpContext.CopyOrMoveWizardDataDetailsCategories);
						}
						break;

					case "CreateAllCategoriesInTargetProject":
						if (helpBox.ActiveHelpContext != HelpContext.CopyOrMoveWizardDataDetailsCreateAllCategoriesInTargetProject)
						{
							helpBox.ShowHelp(HelpContext.CopyOrMoveWizardDataDetailsCreateAllCategoriesInTargetProject);
						}
						break;

					case "CopySelectedCategoriesToTargetProject":
						if (helpBox.ActiveHelpContext != HelpContext.CopyOrMoveWizardDataDetailsCopySelectedCategoriesToTargetProject)
						{
							helpBox.ShowHelp(HelpContext.CopyOrMoveWizardDataDetailsCopySelectedCategoriesToTargetProject);
						}
						break;

					default:
						if (helpBox.ActiveHelpContext != HelpContext.CopyOrMoveWizardDataDetails)
						{
							helpBox.ShowHelp(HelpContext.CopyOrMoveWizardDataDetails);
						}
						break;
				}
			}
		}

		#endregion HelpBox

		private void referenceCloneOptionsTree_AfterCheck(object sender, Infragistics.Win.UltraWinTree.NodeEventArgs e)
		{
			if (_eventsSuspended)
				return;

			if (e.TreeNode.Key.Equals("CustomFields", StringComparison.Ordinal))
			{
				var eventsSuspended = _eventsSuspended;
				try
				{
					_eventsSuspended = true;
					switch (e.TreeNode.CheckedState)
					{
						case CheckState.Checked:
							referenceCloneOptionsTree.GetNodeByKey("CustomField1").CheckedState = CheckState.Checked;
							referenceCloneOptionsTree.GetNodeByKey("CustomField2").CheckedState = CheckState.Checked;
							referenceCloneOptionsTree.GetNodeByKey("CustomField3").CheckedState = CheckState.Checked;
							referenceCloneOptionsTree.GetNodeByKey("CustomField4").CheckedState = CheckState.Checked;
							referenceCloneOptionsTree.GetNodeByKey("CustomField5").CheckedState = CheckState.Checked;
							referenceCloneOptionsTree.GetNodeByKey("CustomField6").CheckedState = CheckState.Checked;
							referenceCloneOptionsTree.GetNodeByKey("CustomField7").CheckedState = CheckState.Checked;
							referenceCloneOptionsTree.GetNodeByKey("CustomField8").CheckedState = CheckState.Checked;
							referenceCloneOptionsTree.GetNodeByKey("CustomField9").CheckedState = CheckState.Checked;
							break;

						case CheckState.Unchecked:
						case CheckState.Indeterminate:
							e.TreeNode.CheckedState = CheckState.Unchecked;
							referenceCloneOptionsTree.GetNodeByKey("CustomField1").CheckedState = CheckState.Unchecked;
							referenceCloneOptionsTree.GetNodeByKey("CustomField2").CheckedState = CheckState.Unchecked;
							referenceCloneOptionsTree.GetNodeByKey("CustomField3").CheckedState = CheckState.Unchecked;
							referenceCloneOptionsTree.GetNodeByKey("CustomField4").CheckedState = CheckState.Unchecked;
							referenceCloneOptionsTree.GetNodeByKey("CustomField5").CheckedState = CheckState.Unchecked;
							referenceCloneOptionsTree.GetNodeByKey("CustomField6").CheckedState = CheckState.Unchecked;
							referenceCloneOptionsTree.GetNodeByKey("CustomField7").CheckedState = CheckState.Unchecked;
							referenceCloneOptionsTree.GetNodeByKey("CustomField8").CheckedState = CheckState.Unchecked;
							referenceCloneOptionsTree.GetNodeByKey("CustomField9").CheckedState = CheckState.Unchecked;
							break;
					}
				}
				finally
				{
					_eventsSuspended = eventsSuspended;
				}
			}
			else if (e.TreeNode.Key.StartsWith("CustomField"))
			{
				UpdateCustomFieldsNode();
			}
		}

		private void targetProjectEditor_DrawItem(object sender, TextEditorDrawItemEventArgs e)
		{
			if (e.Index == -1)
				return;

			Brush foreBrush;
			if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
			{
				e.Graphics.FillRectangle(SystemBrushes.Highlight,
							  e.Bounds.Left + 20.ScaleX(),
							  e.Bounds.Top,
							  e.Bounds.Width,
							  e.Bounds.Height);

				foreBrush = SystemBrushes.HighlightText;
			}
			else
			{
				e.DrawBackground();
				foreBrush = SystemBrushes.WindowText;
			}

			var listBox = (ListBox)sender;
			Bitmap dbTypeIcon;
			ProjectType projectType;
			var knownProject = ((ComboBoxHelper)listBox.Items[e.Index]).Value as KnownProject;
			if (knownProject != null)
			{
				projectType = knownProject.ProjectType;
			}
			else
			{
				var parameters = ((ComboBoxHelper)listBox.Items[e.Index]).Value as ProjectCreationParametersExtended;
				if (parameters == null)
				{
					return;
				}
				else
				{
					projectType = parameters.ProjectType;
				}
			}

			switch (projectType)
			{
				case ProjectType.DesktopSQLite:
					dbTypeIcon = Properties.Resources.ProjectType_SQLite_16x;
					break;
				case ProjectType.DesktopSqlServer:
					dbTypeIcon = Properties.Resources.ProjectType_SqlServer_16x;
					break;
				case ProjectType.DesktopCloud:
					dbTypeIcon = Properties.Resources.ProjectType_Cloud_16x;
					break;
				default:
					dbTypeIcon = null;
					break;
			}

			if (dbTypeIcon != null)
			{
				var factor = Math.Min(Control2.AutoScaleSize.Width, Control2.AutoScaleSize.Height);
				e.Graphics.DrawImage(dbTypeIcon, new RectangleF(e.Bounds.Left, e.Bounds.Top, 16f * factor, 16f * factor));
			}

			// Print text
			e.Graphics.DrawString(
				listBox.Items[e.Index].ToString(),
				e.Font,
				foreBrush,
				e.Bounds.Left + 20.ScaleX(),
				e.Bounds.Top);

			e.Handled = true;
		}

		private void targetProjectEditor_AfterDropDownClosed(object sender, EventArgs e)
		{
			UpdateProjectEditorLeftIcon();
		}

		private void UpdateProjectEditorLeftIcon()
		{
			KnownProject knownProject = targetProjectEditor.SelectedItem as KnownProject;

			ProjectType dbType;
			if (knownProject == null)
			{
				var projectParams = targetProjectEditor.SelectedItem as ProjectCreationParametersExtended;
				if (projectParams == null)
				{
					targetProjectEditor.LeftIcon = null;
					return;
				}
				dbType = projectParams.ProjectType;
			}
			else
				dbType = knownProject.ProjectType;

			switch (dbType)
			{
				case ProjectType.DesktopSQLite:
					targetProjectEditor.LeftIcon = Properties.Resources.ProjectType_SQLite_16x;
					break;
				case ProjectType.DesktopSqlServer:
					targetProjectEditor.LeftIcon = Properties.Resources.ProjectType_SqlServer_16x;
					break;
				case ProjectType.DesktopCloud:
					targetProjectEditor.LeftIcon = Properties.Resources.ProjectType_Cloud_16x;
					break;
			}
		}

		protected override void OnLoad(EventArgs e)
		{
			referenceCloneOptionsTree.Override.ReserveImageSpace = Infragistics.Win.DefaultableBoolean.True;
			referenceCloneOptionsTree.CreationFilter = new TreeViewCreationFilter();

			Reset();
			helpBox.ShowHelp(HelpContext.CopyOrMoveWizard);
			focusTimer.Start();
			base.OnLoad(e);
		}
	}
}
