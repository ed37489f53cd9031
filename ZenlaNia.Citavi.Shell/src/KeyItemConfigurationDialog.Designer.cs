using System;
using System.Drawing;
using System.Windows.Forms;
using ZenlaNia.Controls;

namespace ZenlaNia.Citavi.Shell
{
    public partial class KeyItemConfigurationDialog
    {
        [System.CodeDom.Compiler.GeneratedCode("Windows Forms Designer", "2010")]
        private void InitializeComponent()
        {
            Infragistics.Win.UltraWinTabControl.UltraTab personMultipleSetsOnePersonTabPage = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab personMultipleSetsTwoPersonsTabPage = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab personMultipleSetsThreePersonsTabPage = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab personMultipleSetsMoreThanThreePersonsTabPage = new Infragistics.Win.UltraWinTabControl.UltraTab();
        	this.personMultipleSetsOnePersonTabPageControl = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.onePersonNameGroupFormatEditor = new ZenlaNia.Controls.TextEditor();
            this.personMultipleSetsTwoPersonsTabPageControl = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.twoPersonsName2Label = new ZenlaNia.Controls.Label();
            this.twoPersonsNameEditor = new ZenlaNia.Controls.TextEditor();
            this.twoPersonsNameGroup1FormatEditor = new ZenlaNia.Controls.TextEditor();
            this.twoPersonsNameGroup2FormatEditor = new ZenlaNia.Controls.TextEditor();
            this.personMultipleSetsThreePersonsTabPageControl = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.threePersonsName2Label = new ZenlaNia.Controls.Label();
            this.threePersonsNameEditor = new ZenlaNia.Controls.TextEditor();
            this.threePersonsNameGroup1FormatEditor = new ZenlaNia.Controls.TextEditor();
            this.threePersonsNameGroup2FormatEditor = new ZenlaNia.Controls.TextEditor();
            this.personMultipleSetsMoreThanThreePersonsTabPageControl = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.moreThanThreePersonsNameEditor = new ZenlaNia.Controls.TextEditor();
            this.moreThanThreePersonsAbbreviateAfterPersonTextEditor = new ZenlaNia.Controls.TextEditor();
            this.moreThanThreePersonsAbbreviateTextEditor = new ZenlaNia.Controls.TextEditor();
            this.moreThanThreePersonsName2Label = new ZenlaNia.Controls.Label();
            this.moreThanThreePersonsAbbreviateTextLabel = new ZenlaNia.Controls.Label();
            this.moreThanThreePersonsAbbreviateToIndexTextEditor = new ZenlaNia.Controls.TextEditor();
            this.moreThanThreePersonsAbbreviateAfterPersonLabel = new ZenlaNia.Controls.Label();
            this.moreThanThreePersonsNameGroup1FormatEditor = new ZenlaNia.Controls.TextEditor();
            this.moreThanThreePersonsNameGroup2FormatEditor = new ZenlaNia.Controls.TextEditor();
            this.moreThanThreePersonsAbbreviateToIndexCountLabel = new ZenlaNia.Controls.Label();
            this.paddingPanel = new System.Windows.Forms.Panel();
            this.contentPanel = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.cancelledButton = new ZenlaNia.Controls.Button();
            this.selectedFieldSettingsLabel = new ZenlaNia.Controls.Label();
            this.okButton = new ZenlaNia.Controls.Button();
            this.rowMarker5 = new ZenlaNia.Controls.RowMarker();
            this.rowMarker4 = new ZenlaNia.Controls.RowMarker();
            this.uppercaseCheckBox = new ZenlaNia.Controls.CheckBox();
            this.lowercaseCheckBox = new ZenlaNia.Controls.CheckBox();
            this.rowMarker3 = new ZenlaNia.Controls.RowMarker();
            this.rowMarker2 = new ZenlaNia.Controls.RowMarker();
            this.rowMarker1 = new ZenlaNia.Controls.RowMarker();
            this.previewLine = new System.Windows.Forms.Panel();
            this.previewLabel = new ZenlaNia.Controls.Label();
            this.previewTextLabel = new ZenlaNia.Controls.Label();
            this.textAfterLabel = new ZenlaNia.Controls.Label();
            this.fieldLabel = new ZenlaNia.Controls.Label();
            this.referenceTypeLine = new System.Windows.Forms.Panel();
            this.textBeforeLabel = new ZenlaNia.Controls.Label();
            this.textAfter5Editor = new ZenlaNia.Controls.TextEditor();
            this.textAfter4Editor = new ZenlaNia.Controls.TextEditor();
            this.referenceTypeLabel = new ZenlaNia.Controls.Label();
            this.textAfter3Editor = new ZenlaNia.Controls.TextEditor();
            this.textAfter1Editor = new ZenlaNia.Controls.TextEditor();
            this.textAfter2Editor = new ZenlaNia.Controls.TextEditor();
            this.textBefore5Editor = new ZenlaNia.Controls.TextEditor();
            this.textBefore4Editor = new ZenlaNia.Controls.TextEditor();
            this.textBefore3Editor = new ZenlaNia.Controls.TextEditor();
            this.textBefore1Editor = new ZenlaNia.Controls.TextEditor();
            this.textBefore2Editor = new ZenlaNia.Controls.TextEditor();
            this.field5Editor = new ZenlaNia.Controls.TextEditor();
            this.field4Editor = new ZenlaNia.Controls.TextEditor();
            this.field3Editor = new ZenlaNia.Controls.TextEditor();
            this.field2Editor = new ZenlaNia.Controls.TextEditor();
            this.field1Editor = new ZenlaNia.Controls.TextEditor();
            this.personGroupBox = new ZenlaNia.Controls.GroupBox();
            this.useDifferentSetsForDifferentNumberOfPersonsCheckBox = new ZenlaNia.Controls.CheckBox();
            this.personMultipleSetsGroupBox = new ZenlaNia.Controls.GroupBox();
            this.personMultipleSetsTabControl = new ZenlaNia.Controls.TabControl();
            ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this.personSingleSetGroupBox = new ZenlaNia.Controls.GroupBox();
            this.personNameEditor = new ZenlaNia.Controls.TextEditor();
            this.personAbbreviateAfterPersonTextEditor = new ZenlaNia.Controls.TextEditor();
            this.personName2Label = new ZenlaNia.Controls.Label();
            this.personAbbreviateToIndexTextEditor = new ZenlaNia.Controls.TextEditor();
            this.personNameGroup1FormatEditor = new ZenlaNia.Controls.TextEditor();
            this.personAbbreviateToIndexCountLabel = new ZenlaNia.Controls.Label();
            this.personNameGroup2FormatEditor = new ZenlaNia.Controls.TextEditor();
            this.personAbbreviateAfterPersonLabel = new ZenlaNia.Controls.Label();
            this.personAbbreviateTextLabel = new ZenlaNia.Controls.Label();
            this.personAbbreviateTextEditor = new ZenlaNia.Controls.TextEditor();
            this.periodicalGroupBox = new ZenlaNia.Controls.GroupBox();
            this.periodicalFallbackCheckBox = new ZenlaNia.Controls.CheckBox();
            this.periodicalAbbreviation3RadioButton = new ZenlaNia.Controls.RadioButton();
            this.periodicalAbbreviation2RadioButton = new ZenlaNia.Controls.RadioButton();
            this.periodicalFormatNoneRadioButton = new ZenlaNia.Controls.RadioButton();
            this.periodicalAbbreviation1RadioButton = new ZenlaNia.Controls.RadioButton();
            this.textGroupBox = new ZenlaNia.Controls.GroupBox();
            this.textRemoveWordCountTextEditor = new ZenlaNia.Controls.TextEditor();
            this.textRemoveCharCountTextEditor = new ZenlaNia.Controls.TextEditor();
            this.textRemoveWordCountRadioButton = new ZenlaNia.Controls.RadioButton();
            this.textAbbreviateRadioButton = new ZenlaNia.Controls.RadioButton();
            this.textRemoveCharCountRadioButton = new ZenlaNia.Controls.RadioButton();
            this.textNoneRadioButton = new ZenlaNia.Controls.RadioButton();
            this.textFirstWordRadioButton = new ZenlaNia.Controls.RadioButton();
            this.dateGroupBox = new ZenlaNia.Controls.GroupBox();
            this.dateFormatCheckBox = new ZenlaNia.Controls.CheckBox();
            this.dateTimeFormatEditor = new ZenlaNia.Controls.TextEditor();
            this.formatLabel = new ZenlaNia.Controls.Label();
            this.helpBox = new ZenlaNia.Citavi.Shell.Controls.Help.CitaviHelpBox();
            this.personMultipleSetsOnePersonTabPageControl.SuspendLayout();
            this.personMultipleSetsTwoPersonsTabPageControl.SuspendLayout();
            this.personMultipleSetsThreePersonsTabPageControl.SuspendLayout();
            this.personMultipleSetsMoreThanThreePersonsTabPageControl.SuspendLayout();
            this.paddingPanel.SuspendLayout();
            this.contentPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.personGroupBox)).BeginInit();
            this.personGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.personMultipleSetsGroupBox)).BeginInit();
            this.personMultipleSetsGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.personMultipleSetsTabControl)).BeginInit();
            this.personMultipleSetsTabControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.personSingleSetGroupBox)).BeginInit();
            this.personSingleSetGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.periodicalGroupBox)).BeginInit();
            this.periodicalGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textGroupBox)).BeginInit();
            this.textGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dateGroupBox)).BeginInit();
            this.dateGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // personMultipleSetsOnePersonTabPageControl
            // 
            this.personMultipleSetsOnePersonTabPageControl.Controls.Add(this.onePersonNameGroupFormatEditor);
            this.personMultipleSetsOnePersonTabPageControl.Location = new System.Drawing.Point(1, 28);
            this.personMultipleSetsOnePersonTabPageControl.Name = "personMultipleSetsOnePersonTabPageControl";
            this.personMultipleSetsOnePersonTabPageControl.Size = new System.Drawing.Size(400, 121);
            // 
            // onePersonNameGroupFormatEditor
            // 
            this.onePersonNameGroupFormatEditor.AllowCut = false;
            this.onePersonNameGroupFormatEditor.AllowPaste = false;
            this.onePersonNameGroupFormatEditor.AllowUndo = false;
            this.onePersonNameGroupFormatEditor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.onePersonNameGroupFormatEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.onePersonNameGroupFormatEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.UserDefined;
            this.onePersonNameGroupFormatEditor.Location = new System.Drawing.Point(179, 10);
            this.onePersonNameGroupFormatEditor.Margin = new System.Windows.Forms.Padding(0, 0, 10, 0);
            this.onePersonNameGroupFormatEditor.Name = "onePersonNameGroupFormatEditor";
            this.onePersonNameGroupFormatEditor.ReadOnly = true;
            this.onePersonNameGroupFormatEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.SingleSelection;
            this.onePersonNameGroupFormatEditor.Size = new System.Drawing.Size(211, 21);
            this.onePersonNameGroupFormatEditor.TabIndex = 0;
            this.onePersonNameGroupFormatEditor.Text = "Einstellungen...";
            this.onePersonNameGroupFormatEditor.CloseDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormClosingEventHandler(this.personNameGroupFormatEditor_CloseCustomDropDownForm);
            this.onePersonNameGroupFormatEditor.InitializeDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormInitializingEventHandler(this.personNameGroupFormatEditor_InitializeCustomDropDownForm);
            // 
            // personMultipleSetsTwoPersonsTabPageControl
            // 
            this.personMultipleSetsTwoPersonsTabPageControl.Controls.Add(this.twoPersonsName2Label);
            this.personMultipleSetsTwoPersonsTabPageControl.Controls.Add(this.twoPersonsNameEditor);
            this.personMultipleSetsTwoPersonsTabPageControl.Controls.Add(this.twoPersonsNameGroup1FormatEditor);
            this.personMultipleSetsTwoPersonsTabPageControl.Controls.Add(this.twoPersonsNameGroup2FormatEditor);
            this.personMultipleSetsTwoPersonsTabPageControl.Location = new System.Drawing.Point(-10000, -10000);
            this.personMultipleSetsTwoPersonsTabPageControl.Name = "personMultipleSetsTwoPersonsTabPageControl";
            this.personMultipleSetsTwoPersonsTabPageControl.Size = new System.Drawing.Size(400, 121);
            // 
            // twoPersonsName2Label
            // 
            this.twoPersonsName2Label.Location = new System.Drawing.Point(10, 34);
            this.twoPersonsName2Label.Margin = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.twoPersonsName2Label.Name = "twoPersonsName2Label";
            this.twoPersonsName2Label.Size = new System.Drawing.Size(45, 15);
            this.twoPersonsName2Label.TabIndex = 2;
            this.twoPersonsName2Label.Text = "Zweite:";
            this.twoPersonsName2Label.Visible = false;
            // 
            // twoPersonsNameEditor
            // 
            this.twoPersonsNameEditor.AllowCut = false;
            this.twoPersonsNameEditor.AllowPaste = false;
            this.twoPersonsNameEditor.AllowUndo = false;
            this.twoPersonsNameEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.twoPersonsNameEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.UserDefinedDropDownListController;
            this.twoPersonsNameEditor.Location = new System.Drawing.Point(10, 10);
            this.twoPersonsNameEditor.Margin = new System.Windows.Forms.Padding(0, 0, 10, 0);
            this.twoPersonsNameEditor.Name = "twoPersonsNameEditor";
            this.twoPersonsNameEditor.ReadOnly = true;
            this.twoPersonsNameEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.SingleSelection;
            this.twoPersonsNameEditor.Size = new System.Drawing.Size(150, 21);
            this.twoPersonsNameEditor.TabIndex = 0;
            this.twoPersonsNameEditor.AutoCompleted += new System.EventHandler(this.Control_ValueChanged);
            // 
            // twoPersonsNameGroup1FormatEditor
            // 
            this.twoPersonsNameGroup1FormatEditor.AllowCut = false;
            this.twoPersonsNameGroup1FormatEditor.AllowPaste = false;
            this.twoPersonsNameGroup1FormatEditor.AllowUndo = false;
            this.twoPersonsNameGroup1FormatEditor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.twoPersonsNameGroup1FormatEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.twoPersonsNameGroup1FormatEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.UserDefined;
            this.twoPersonsNameGroup1FormatEditor.Location = new System.Drawing.Point(179, 10);
            this.twoPersonsNameGroup1FormatEditor.Margin = new System.Windows.Forms.Padding(0, 0, 10, 0);
            this.twoPersonsNameGroup1FormatEditor.Name = "twoPersonsNameGroup1FormatEditor";
            this.twoPersonsNameGroup1FormatEditor.ReadOnly = true;
            this.twoPersonsNameGroup1FormatEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.SingleSelection;
            this.twoPersonsNameGroup1FormatEditor.Size = new System.Drawing.Size(204, 21);
            this.twoPersonsNameGroup1FormatEditor.TabIndex = 1;
            this.twoPersonsNameGroup1FormatEditor.Text = "Einstellungen...";
            this.twoPersonsNameGroup1FormatEditor.CloseDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormClosingEventHandler(this.personNameGroupFormatEditor_CloseCustomDropDownForm);
            this.twoPersonsNameGroup1FormatEditor.InitializeDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormInitializingEventHandler(this.personNameGroupFormatEditor_InitializeCustomDropDownForm);
            // 
            // twoPersonsNameGroup2FormatEditor
            // 
            this.twoPersonsNameGroup2FormatEditor.AllowCut = false;
            this.twoPersonsNameGroup2FormatEditor.AllowPaste = false;
            this.twoPersonsNameGroup2FormatEditor.AllowUndo = false;
            this.twoPersonsNameGroup2FormatEditor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.twoPersonsNameGroup2FormatEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.twoPersonsNameGroup2FormatEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.UserDefined;
            this.twoPersonsNameGroup2FormatEditor.Location = new System.Drawing.Point(179, 30);
            this.twoPersonsNameGroup2FormatEditor.Margin = new System.Windows.Forms.Padding(0, 0, 10, 0);
            this.twoPersonsNameGroup2FormatEditor.Name = "twoPersonsNameGroup2FormatEditor";
            this.twoPersonsNameGroup2FormatEditor.ReadOnly = true;
            this.twoPersonsNameGroup2FormatEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.SingleSelection;
            this.twoPersonsNameGroup2FormatEditor.Size = new System.Drawing.Size(204, 21);
            this.twoPersonsNameGroup2FormatEditor.TabIndex = 3;
            this.twoPersonsNameGroup2FormatEditor.Text = "Einstellungen...";
            this.twoPersonsNameGroup2FormatEditor.Visible = false;
            this.twoPersonsNameGroup2FormatEditor.CloseDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormClosingEventHandler(this.personNameGroupFormatEditor_CloseCustomDropDownForm);
            this.twoPersonsNameGroup2FormatEditor.InitializeDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormInitializingEventHandler(this.personNameGroupFormatEditor_InitializeCustomDropDownForm);
            // 
            // personMultipleSetsThreePersonsTabPageControl
            // 
            this.personMultipleSetsThreePersonsTabPageControl.Controls.Add(this.threePersonsName2Label);
            this.personMultipleSetsThreePersonsTabPageControl.Controls.Add(this.threePersonsNameEditor);
            this.personMultipleSetsThreePersonsTabPageControl.Controls.Add(this.threePersonsNameGroup1FormatEditor);
            this.personMultipleSetsThreePersonsTabPageControl.Controls.Add(this.threePersonsNameGroup2FormatEditor);
            this.personMultipleSetsThreePersonsTabPageControl.Location = new System.Drawing.Point(-10000, -10000);
            this.personMultipleSetsThreePersonsTabPageControl.Name = "personMultipleSetsThreePersonsTabPageControl";
            this.personMultipleSetsThreePersonsTabPageControl.Size = new System.Drawing.Size(400, 121);
            // 
            // threePersonsName2Label
            // 
            this.threePersonsName2Label.Location = new System.Drawing.Point(10, 34);
            this.threePersonsName2Label.Margin = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.threePersonsName2Label.Name = "threePersonsName2Label";
            this.threePersonsName2Label.Size = new System.Drawing.Size(50, 15);
            this.threePersonsName2Label.TabIndex = 2;
            this.threePersonsName2Label.Text = "Weitere:";
            this.threePersonsName2Label.Visible = false;
            // 
            // threePersonsNameEditor
            // 
            this.threePersonsNameEditor.AllowCut = false;
            this.threePersonsNameEditor.AllowPaste = false;
            this.threePersonsNameEditor.AllowUndo = false;
            this.threePersonsNameEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.threePersonsNameEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.UserDefinedDropDownListController;
            this.threePersonsNameEditor.Location = new System.Drawing.Point(10, 10);
            this.threePersonsNameEditor.Margin = new System.Windows.Forms.Padding(0, 0, 10, 0);
            this.threePersonsNameEditor.Name = "threePersonsNameEditor";
            this.threePersonsNameEditor.ReadOnly = true;
            this.threePersonsNameEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.SingleSelection;
            this.threePersonsNameEditor.Size = new System.Drawing.Size(150, 21);
            this.threePersonsNameEditor.TabIndex = 0;
            this.threePersonsNameEditor.AutoCompleted += new System.EventHandler(this.Control_ValueChanged);
            // 
            // threePersonsNameGroup1FormatEditor
            // 
            this.threePersonsNameGroup1FormatEditor.AllowCut = false;
            this.threePersonsNameGroup1FormatEditor.AllowPaste = false;
            this.threePersonsNameGroup1FormatEditor.AllowUndo = false;
            this.threePersonsNameGroup1FormatEditor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.threePersonsNameGroup1FormatEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.threePersonsNameGroup1FormatEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.UserDefined;
            this.threePersonsNameGroup1FormatEditor.Location = new System.Drawing.Point(179, 10);
            this.threePersonsNameGroup1FormatEditor.Margin = new System.Windows.Forms.Padding(0, 0, 10, 0);
            this.threePersonsNameGroup1FormatEditor.Name = "threePersonsNameGroup1FormatEditor";
            this.threePersonsNameGroup1FormatEditor.ReadOnly = true;
            this.threePersonsNameGroup1FormatEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.SingleSelection;
            this.threePersonsNameGroup1FormatEditor.Size = new System.Drawing.Size(204, 21);
            this.threePersonsNameGroup1FormatEditor.TabIndex = 1;
            this.threePersonsNameGroup1FormatEditor.Text = "Einstellungen...";
            this.threePersonsNameGroup1FormatEditor.CloseDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormClosingEventHandler(this.personNameGroupFormatEditor_CloseCustomDropDownForm);
            this.threePersonsNameGroup1FormatEditor.InitializeDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormInitializingEventHandler(this.personNameGroupFormatEditor_InitializeCustomDropDownForm);
            // 
            // threePersonsNameGroup2FormatEditor
            // 
            this.threePersonsNameGroup2FormatEditor.AllowCut = false;
            this.threePersonsNameGroup2FormatEditor.AllowPaste = false;
            this.threePersonsNameGroup2FormatEditor.AllowUndo = false;
            this.threePersonsNameGroup2FormatEditor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.threePersonsNameGroup2FormatEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.threePersonsNameGroup2FormatEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.UserDefined;
            this.threePersonsNameGroup2FormatEditor.Location = new System.Drawing.Point(179, 30);
            this.threePersonsNameGroup2FormatEditor.Margin = new System.Windows.Forms.Padding(0, 0, 10, 0);
            this.threePersonsNameGroup2FormatEditor.Name = "threePersonsNameGroup2FormatEditor";
            this.threePersonsNameGroup2FormatEditor.ReadOnly = true;
            this.threePersonsNameGroup2FormatEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.SingleSelection;
            this.threePersonsNameGroup2FormatEditor.Size = new System.Drawing.Size(204, 21);
            this.threePersonsNameGroup2FormatEditor.TabIndex = 3;
            this.threePersonsNameGroup2FormatEditor.Text = "Einstellungen...";
            this.threePersonsNameGroup2FormatEditor.Visible = false;
            this.threePersonsNameGroup2FormatEditor.CloseDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormClosingEventHandler(this.personNameGroupFormatEditor_CloseCustomDropDownForm);
            this.threePersonsNameGroup2FormatEditor.InitializeDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormInitializingEventHandler(this.personNameGroupFormatEditor_InitializeCustomDropDownForm);
            // 
            // personMultipleSetsMoreThanThreePersonsTabPageControl
            // 
            this.personMultipleSetsMoreThanThreePersonsTabPageControl.Controls.Add(this.moreThanThreePersonsNameEditor);
            this.personMultipleSetsMoreThanThreePersonsTabPageControl.Controls.Add(this.moreThanThreePersonsAbbreviateAfterPersonTextEditor);
            this.personMultipleSetsMoreThanThreePersonsTabPageControl.Controls.Add(this.moreThanThreePersonsAbbreviateTextEditor);
            this.personMultipleSetsMoreThanThreePersonsTabPageControl.Controls.Add(this.moreThanThreePersonsName2Label);
            this.personMultipleSetsMoreThanThreePersonsTabPageControl.Controls.Add(this.moreThanThreePersonsAbbreviateTextLabel);
            this.personMultipleSetsMoreThanThreePersonsTabPageControl.Controls.Add(this.moreThanThreePersonsAbbreviateToIndexTextEditor);
            this.personMultipleSetsMoreThanThreePersonsTabPageControl.Controls.Add(this.moreThanThreePersonsAbbreviateAfterPersonLabel);
            this.personMultipleSetsMoreThanThreePersonsTabPageControl.Controls.Add(this.moreThanThreePersonsNameGroup1FormatEditor);
            this.personMultipleSetsMoreThanThreePersonsTabPageControl.Controls.Add(this.moreThanThreePersonsNameGroup2FormatEditor);
            this.personMultipleSetsMoreThanThreePersonsTabPageControl.Controls.Add(this.moreThanThreePersonsAbbreviateToIndexCountLabel);
            this.personMultipleSetsMoreThanThreePersonsTabPageControl.Location = new System.Drawing.Point(-10000, -10000);
            this.personMultipleSetsMoreThanThreePersonsTabPageControl.Name = "personMultipleSetsMoreThanThreePersonsTabPageControl";
            this.personMultipleSetsMoreThanThreePersonsTabPageControl.Size = new System.Drawing.Size(400, 121);
            // 
            // moreThanThreePersonsNameEditor
            // 
            this.moreThanThreePersonsNameEditor.AllowCut = false;
            this.moreThanThreePersonsNameEditor.AllowPaste = false;
            this.moreThanThreePersonsNameEditor.AllowUndo = false;
            this.moreThanThreePersonsNameEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.moreThanThreePersonsNameEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.UserDefinedDropDownListController;
            this.moreThanThreePersonsNameEditor.Location = new System.Drawing.Point(10, 10);
            this.moreThanThreePersonsNameEditor.Margin = new System.Windows.Forms.Padding(0, 0, 10, 0);
            this.moreThanThreePersonsNameEditor.Name = "moreThanThreePersonsNameEditor";
            this.moreThanThreePersonsNameEditor.ReadOnly = true;
            this.moreThanThreePersonsNameEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.SingleSelection;
            this.moreThanThreePersonsNameEditor.Size = new System.Drawing.Size(150, 21);
            this.moreThanThreePersonsNameEditor.TabIndex = 0;
            this.moreThanThreePersonsNameEditor.AutoCompleted += new System.EventHandler(this.Control_ValueChanged);
            // 
            // moreThanThreePersonsAbbreviateAfterPersonTextEditor
            // 
            this.moreThanThreePersonsAbbreviateAfterPersonTextEditor.Location = new System.Drawing.Point(179, 56);
            this.moreThanThreePersonsAbbreviateAfterPersonTextEditor.Name = "moreThanThreePersonsAbbreviateAfterPersonTextEditor";
            this.moreThanThreePersonsAbbreviateAfterPersonTextEditor.Size = new System.Drawing.Size(40, 21);
            this.moreThanThreePersonsAbbreviateAfterPersonTextEditor.TabIndex = 5;
            this.moreThanThreePersonsAbbreviateAfterPersonTextEditor.TextChanged += new System.EventHandler(this.Control_ValueChanged);
            this.moreThanThreePersonsAbbreviateAfterPersonTextEditor.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.numericTextEditor_KeyPress);
            // 
            // moreThanThreePersonsAbbreviateTextEditor
            // 
            this.moreThanThreePersonsAbbreviateTextEditor.Location = new System.Drawing.Point(179, 96);
            this.moreThanThreePersonsAbbreviateTextEditor.Name = "moreThanThreePersonsAbbreviateTextEditor";
            this.moreThanThreePersonsAbbreviateTextEditor.Size = new System.Drawing.Size(199, 21);
            this.moreThanThreePersonsAbbreviateTextEditor.TabIndex = 9;
            this.moreThanThreePersonsAbbreviateTextEditor.TextChanged += new System.EventHandler(this.Control_ValueChanged);
            // 
            // moreThanThreePersonsName2Label
            // 
            this.moreThanThreePersonsName2Label.Location = new System.Drawing.Point(10, 34);
            this.moreThanThreePersonsName2Label.Margin = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.moreThanThreePersonsName2Label.Name = "moreThanThreePersonsName2Label";
            this.moreThanThreePersonsName2Label.Size = new System.Drawing.Size(50, 15);
            this.moreThanThreePersonsName2Label.TabIndex = 2;
            this.moreThanThreePersonsName2Label.Text = "Weitere:";
            this.moreThanThreePersonsName2Label.Visible = false;
            // 
            // moreThanThreePersonsAbbreviateTextLabel
            // 
            this.moreThanThreePersonsAbbreviateTextLabel.Location = new System.Drawing.Point(11, 99);
            this.moreThanThreePersonsAbbreviateTextLabel.Margin = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.moreThanThreePersonsAbbreviateTextLabel.Name = "moreThanThreePersonsAbbreviateTextLabel";
            this.moreThanThreePersonsAbbreviateTextLabel.Size = new System.Drawing.Size(92, 15);
            this.moreThanThreePersonsAbbreviateTextLabel.TabIndex = 8;
            this.moreThanThreePersonsAbbreviateTextLabel.Text = "Abkürzungstext:";
            // 
            // moreThanThreePersonsAbbreviateToIndexTextEditor
            // 
            this.moreThanThreePersonsAbbreviateToIndexTextEditor.Location = new System.Drawing.Point(179, 76);
            this.moreThanThreePersonsAbbreviateToIndexTextEditor.Name = "moreThanThreePersonsAbbreviateToIndexTextEditor";
            this.moreThanThreePersonsAbbreviateToIndexTextEditor.Size = new System.Drawing.Size(40, 21);
            this.moreThanThreePersonsAbbreviateToIndexTextEditor.TabIndex = 7;
            this.moreThanThreePersonsAbbreviateToIndexTextEditor.TextChanged += new System.EventHandler(this.Control_ValueChanged);
            this.moreThanThreePersonsAbbreviateToIndexTextEditor.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.numericTextEditor_KeyPress);
            // 
            // moreThanThreePersonsAbbreviateAfterPersonLabel
            // 
            this.moreThanThreePersonsAbbreviateAfterPersonLabel.Location = new System.Drawing.Point(11, 59);
            this.moreThanThreePersonsAbbreviateAfterPersonLabel.Margin = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.moreThanThreePersonsAbbreviateAfterPersonLabel.Name = "moreThanThreePersonsAbbreviateAfterPersonLabel";
            this.moreThanThreePersonsAbbreviateAfterPersonLabel.Size = new System.Drawing.Size(89, 15);
            this.moreThanThreePersonsAbbreviateAfterPersonLabel.TabIndex = 4;
            this.moreThanThreePersonsAbbreviateAfterPersonLabel.Text = "Wenn mehr als:";
            // 
            // moreThanThreePersonsNameGroup1FormatEditor
            // 
            this.moreThanThreePersonsNameGroup1FormatEditor.AllowCut = false;
            this.moreThanThreePersonsNameGroup1FormatEditor.AllowPaste = false;
            this.moreThanThreePersonsNameGroup1FormatEditor.AllowUndo = false;
            this.moreThanThreePersonsNameGroup1FormatEditor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.moreThanThreePersonsNameGroup1FormatEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.moreThanThreePersonsNameGroup1FormatEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.UserDefined;
            this.moreThanThreePersonsNameGroup1FormatEditor.Location = new System.Drawing.Point(179, 10);
            this.moreThanThreePersonsNameGroup1FormatEditor.Margin = new System.Windows.Forms.Padding(0, 0, 10, 0);
            this.moreThanThreePersonsNameGroup1FormatEditor.Name = "moreThanThreePersonsNameGroup1FormatEditor";
            this.moreThanThreePersonsNameGroup1FormatEditor.ReadOnly = true;
            this.moreThanThreePersonsNameGroup1FormatEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.SingleSelection;
            this.moreThanThreePersonsNameGroup1FormatEditor.Size = new System.Drawing.Size(189, 21);
            this.moreThanThreePersonsNameGroup1FormatEditor.TabIndex = 1;
            this.moreThanThreePersonsNameGroup1FormatEditor.Text = "Einstellungen...";
            this.moreThanThreePersonsNameGroup1FormatEditor.CloseDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormClosingEventHandler(this.personNameGroupFormatEditor_CloseCustomDropDownForm);
            this.moreThanThreePersonsNameGroup1FormatEditor.InitializeDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormInitializingEventHandler(this.personNameGroupFormatEditor_InitializeCustomDropDownForm);
            // 
            // moreThanThreePersonsNameGroup2FormatEditor
            // 
            this.moreThanThreePersonsNameGroup2FormatEditor.AllowCut = false;
            this.moreThanThreePersonsNameGroup2FormatEditor.AllowPaste = false;
            this.moreThanThreePersonsNameGroup2FormatEditor.AllowUndo = false;
            this.moreThanThreePersonsNameGroup2FormatEditor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.moreThanThreePersonsNameGroup2FormatEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.moreThanThreePersonsNameGroup2FormatEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.UserDefined;
            this.moreThanThreePersonsNameGroup2FormatEditor.Location = new System.Drawing.Point(179, 30);
            this.moreThanThreePersonsNameGroup2FormatEditor.Margin = new System.Windows.Forms.Padding(0, 0, 10, 0);
            this.moreThanThreePersonsNameGroup2FormatEditor.Name = "moreThanThreePersonsNameGroup2FormatEditor";
            this.moreThanThreePersonsNameGroup2FormatEditor.ReadOnly = true;
            this.moreThanThreePersonsNameGroup2FormatEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.SingleSelection;
            this.moreThanThreePersonsNameGroup2FormatEditor.Size = new System.Drawing.Size(189, 21);
            this.moreThanThreePersonsNameGroup2FormatEditor.TabIndex = 3;
            this.moreThanThreePersonsNameGroup2FormatEditor.Text = "Einstellungen...";
            this.moreThanThreePersonsNameGroup2FormatEditor.Visible = false;
            this.moreThanThreePersonsNameGroup2FormatEditor.CloseDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormClosingEventHandler(this.personNameGroupFormatEditor_CloseCustomDropDownForm);
            this.moreThanThreePersonsNameGroup2FormatEditor.InitializeDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormInitializingEventHandler(this.personNameGroupFormatEditor_InitializeCustomDropDownForm);
            // 
            // moreThanThreePersonsAbbreviateToIndexCountLabel
            // 
            this.moreThanThreePersonsAbbreviateToIndexCountLabel.Location = new System.Drawing.Point(11, 79);
            this.moreThanThreePersonsAbbreviateToIndexCountLabel.Margin = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.moreThanThreePersonsAbbreviateToIndexCountLabel.Name = "moreThanThreePersonsAbbreviateToIndexCountLabel";
            this.moreThanThreePersonsAbbreviateToIndexCountLabel.Size = new System.Drawing.Size(89, 15);
            this.moreThanThreePersonsAbbreviateToIndexCountLabel.TabIndex = 6;
            this.moreThanThreePersonsAbbreviateToIndexCountLabel.Text = "Abkürzen nach:";
            // 
            // paddingPanel
            // 
            this.paddingPanel.Controls.Add(this.contentPanel);
            this.paddingPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.paddingPanel.Location = new System.Drawing.Point(0, 0);
            this.paddingPanel.Margin = new System.Windows.Forms.Padding(0);
            this.paddingPanel.Name = "paddingPanel";
            this.paddingPanel.Padding = new System.Windows.Forms.Padding(20, 20, 20, 10);
            this.paddingPanel.Size = new System.Drawing.Size(444, 539);
            this.paddingPanel.TabIndex = 0;
            // 
            // contentPanel
            // 
            this.contentPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.contentPanel.Controls.Add(this.panel1);
            this.contentPanel.Controls.Add(this.cancelledButton);
            this.contentPanel.Controls.Add(this.selectedFieldSettingsLabel);
            this.contentPanel.Controls.Add(this.okButton);
            this.contentPanel.Controls.Add(this.rowMarker5);
            this.contentPanel.Controls.Add(this.rowMarker4);
            this.contentPanel.Controls.Add(this.uppercaseCheckBox);
            this.contentPanel.Controls.Add(this.lowercaseCheckBox);
            this.contentPanel.Controls.Add(this.rowMarker3);
            this.contentPanel.Controls.Add(this.rowMarker2);
            this.contentPanel.Controls.Add(this.rowMarker1);
            this.contentPanel.Controls.Add(this.previewLine);
            this.contentPanel.Controls.Add(this.previewLabel);
            this.contentPanel.Controls.Add(this.previewTextLabel);
            this.contentPanel.Controls.Add(this.textAfterLabel);
            this.contentPanel.Controls.Add(this.fieldLabel);
            this.contentPanel.Controls.Add(this.referenceTypeLine);
            this.contentPanel.Controls.Add(this.textBeforeLabel);
            this.contentPanel.Controls.Add(this.textAfter5Editor);
            this.contentPanel.Controls.Add(this.textAfter4Editor);
            this.contentPanel.Controls.Add(this.referenceTypeLabel);
            this.contentPanel.Controls.Add(this.textAfter3Editor);
            this.contentPanel.Controls.Add(this.textAfter1Editor);
            this.contentPanel.Controls.Add(this.textAfter2Editor);
            this.contentPanel.Controls.Add(this.textBefore5Editor);
            this.contentPanel.Controls.Add(this.textBefore4Editor);
            this.contentPanel.Controls.Add(this.textBefore3Editor);
            this.contentPanel.Controls.Add(this.textBefore1Editor);
            this.contentPanel.Controls.Add(this.textBefore2Editor);
            this.contentPanel.Controls.Add(this.field5Editor);
            this.contentPanel.Controls.Add(this.field4Editor);
            this.contentPanel.Controls.Add(this.field3Editor);
            this.contentPanel.Controls.Add(this.field2Editor);
            this.contentPanel.Controls.Add(this.field1Editor);
            this.contentPanel.Controls.Add(this.personGroupBox);
            this.contentPanel.Controls.Add(this.periodicalGroupBox);
            this.contentPanel.Controls.Add(this.textGroupBox);
            this.contentPanel.Controls.Add(this.dateGroupBox);
            this.contentPanel.Location = new System.Drawing.Point(20, 20);
            this.contentPanel.Margin = new System.Windows.Forms.Padding(0);
            this.contentPanel.Name = "contentPanel";
            this.contentPanel.Padding = new System.Windows.Forms.Padding(10);
            this.contentPanel.Size = new System.Drawing.Size(404, 509);
            this.contentPanel.TabIndex = 0;
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.Location = new System.Drawing.Point(0, 174);
            this.panel1.Margin = new System.Windows.Forms.Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(384, 1);
            this.panel1.TabIndex = 26;
            // 
            // cancelledButton
            // 
            this.cancelledButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelledButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelledButton.Location = new System.Drawing.Point(319, 486);
            this.cancelledButton.Margin = new System.Windows.Forms.Padding(6, 10, 0, 0);
            this.cancelledButton.Name = "cancelledButton";
            this.cancelledButton.Size = new System.Drawing.Size(85, 23);
            this.cancelledButton.TabIndex = 2;
            this.cancelledButton.Text = "Cancel";
            // 
            // selectedFieldSettingsLabel
            // 
            this.selectedFieldSettingsLabel.ForeColor = System.Drawing.Color.Black;
            this.selectedFieldSettingsLabel.Location = new System.Drawing.Point(0, 155);
            this.selectedFieldSettingsLabel.Margin = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.selectedFieldSettingsLabel.Name = "selectedFieldSettingsLabel";
            this.selectedFieldSettingsLabel.Size = new System.Drawing.Size(198, 15);
            this.selectedFieldSettingsLabel.TabIndex = 25;
            this.selectedFieldSettingsLabel.Text = "Einstellung für das ausgewählte Feld";
            // 
            // okButton
            // 
            this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(228, 486);
            this.okButton.Margin = new System.Windows.Forms.Padding(6, 10, 0, 0);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(85, 23);
            this.okButton.TabIndex = 1;
            this.okButton.Text = "OK";
            // 
            // rowMarker5
            // 
            this.rowMarker5.Cursor = System.Windows.Forms.Cursors.Hand;
            this.rowMarker5.Location = new System.Drawing.Point(0, 123);
            this.rowMarker5.Margin = new System.Windows.Forms.Padding(0);
            this.rowMarker5.Name = "rowMarker5";
            this.rowMarker5.Size = new System.Drawing.Size(20, 21);
            this.rowMarker5.TabIndex = 21;
            this.rowMarker5.Tag = "4";
            this.rowMarker5.Text = "rowMarker5";
            this.rowMarker5.Click += new System.EventHandler(this.rowMarker_Click);
            this.rowMarker5.Enter += new System.EventHandler(this.Control_Enter);
            // 
            // rowMarker4
            // 
            this.rowMarker4.Cursor = System.Windows.Forms.Cursors.Hand;
            this.rowMarker4.Location = new System.Drawing.Point(0, 103);
            this.rowMarker4.Margin = new System.Windows.Forms.Padding(0);
            this.rowMarker4.Name = "rowMarker4";
            this.rowMarker4.Size = new System.Drawing.Size(20, 21);
            this.rowMarker4.TabIndex = 17;
            this.rowMarker4.Tag = "3";
            this.rowMarker4.Text = "rowMarker4";
            this.rowMarker4.Click += new System.EventHandler(this.rowMarker_Click);
            this.rowMarker4.Enter += new System.EventHandler(this.Control_Enter);
            // 
            // uppercaseCheckBox
            // 
            this.uppercaseCheckBox.AutoSize = true;
            this.uppercaseCheckBox.Location = new System.Drawing.Point(0, 392);
            this.uppercaseCheckBox.Name = "uppercaseCheckBox";
            this.uppercaseCheckBox.Size = new System.Drawing.Size(400, 19);
            this.uppercaseCheckBox.TabIndex = 28;
            this.uppercaseCheckBox.Text = "Großbuchstaben";
            this.uppercaseCheckBox.CheckedChanged += new System.EventHandler(this.Control_ValueChanged);
            // 
            // lowercaseCheckBox
            // 
            this.lowercaseCheckBox.AutoSize = true;
            this.lowercaseCheckBox.Location = new System.Drawing.Point(169, 392);
            this.lowercaseCheckBox.Name = "lowercaseCheckBox";
            this.lowercaseCheckBox.Size = new System.Drawing.Size(400, 19);
            this.lowercaseCheckBox.TabIndex = 29;
            this.lowercaseCheckBox.Text = "Kleinbuchstaben";
            this.lowercaseCheckBox.CheckedChanged += new System.EventHandler(this.Control_ValueChanged);
            // 
            // rowMarker3
            // 
            this.rowMarker3.Cursor = System.Windows.Forms.Cursors.Hand;
            this.rowMarker3.Location = new System.Drawing.Point(0, 83);
            this.rowMarker3.Margin = new System.Windows.Forms.Padding(0);
            this.rowMarker3.Name = "rowMarker3";
            this.rowMarker3.Size = new System.Drawing.Size(20, 21);
            this.rowMarker3.TabIndex = 13;
            this.rowMarker3.Tag = "2";
            this.rowMarker3.Text = "rowMarker3";
            this.rowMarker3.Click += new System.EventHandler(this.rowMarker_Click);
            this.rowMarker3.Enter += new System.EventHandler(this.Control_Enter);
            // 
            // rowMarker2
            // 
            this.rowMarker2.Cursor = System.Windows.Forms.Cursors.Hand;
            this.rowMarker2.Location = new System.Drawing.Point(0, 64);
            this.rowMarker2.Margin = new System.Windows.Forms.Padding(0);
            this.rowMarker2.Name = "rowMarker2";
            this.rowMarker2.Size = new System.Drawing.Size(20, 21);
            this.rowMarker2.TabIndex = 9;
            this.rowMarker2.Tag = "1";
            this.rowMarker2.Text = "rowMarker2";
            this.rowMarker2.Click += new System.EventHandler(this.rowMarker_Click);
            this.rowMarker2.Enter += new System.EventHandler(this.Control_Enter);
            // 
            // rowMarker1
            // 
            this.rowMarker1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.rowMarker1.Location = new System.Drawing.Point(0, 44);
            this.rowMarker1.Margin = new System.Windows.Forms.Padding(0, 0, 10, 0);
            this.rowMarker1.Name = "rowMarker1";
            this.rowMarker1.Size = new System.Drawing.Size(20, 21);
            this.rowMarker1.TabIndex = 5;
            this.rowMarker1.Tag = "0";
            this.rowMarker1.Text = "rowMarker1";
            this.rowMarker1.Click += new System.EventHandler(this.rowMarker_Click);
            this.rowMarker1.Enter += new System.EventHandler(this.Control_Enter);
            // 
            // previewLine
            // 
            this.previewLine.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.previewLine.Location = new System.Drawing.Point(0, 447);
            this.previewLine.Margin = new System.Windows.Forms.Padding(0);
            this.previewLine.Name = "previewLine";
            this.previewLine.Size = new System.Drawing.Size(404, 1);
            this.previewLine.TabIndex = 31;
            // 
            // previewLabel
            // 
            this.previewLabel.ForeColor = System.Drawing.Color.Black;
            this.previewLabel.Location = new System.Drawing.Point(0, 427);
            this.previewLabel.Margin = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.previewLabel.Name = "previewLabel";
            this.previewLabel.Size = new System.Drawing.Size(59, 15);
            this.previewLabel.TabIndex = 30;
            this.previewLabel.Text = "Vorschau:";
            // 
            // previewTextLabel
            // 
            this.previewTextLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.previewTextLabel.ForeColor = System.Drawing.Color.Black;
            this.previewTextLabel.Location = new System.Drawing.Point(0, 454);
            this.previewTextLabel.Margin = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.previewTextLabel.Name = "previewTextLabel";
            this.previewTextLabel.Size = new System.Drawing.Size(0, 15);
            this.previewTextLabel.TabIndex = 32;
            // 
            // textAfterLabel
            // 
            this.textAfterLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.textAfterLabel.Location = new System.Drawing.Point(348, 24);
            this.textAfterLabel.Name = "textAfterLabel";
            this.textAfterLabel.Size = new System.Drawing.Size(29, 15);
            this.textAfterLabel.TabIndex = 4;
            this.textAfterLabel.Text = "Text";
            // 
            // fieldLabel
            // 
            this.fieldLabel.Location = new System.Drawing.Point(97, 24);
            this.fieldLabel.Name = "fieldLabel";
            this.fieldLabel.Size = new System.Drawing.Size(29, 15);
            this.fieldLabel.TabIndex = 3;
            this.fieldLabel.Text = "Feld";
            // 
            // referenceTypeLine
            // 
            this.referenceTypeLine.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.referenceTypeLine.Location = new System.Drawing.Point(0, 20);
            this.referenceTypeLine.Margin = new System.Windows.Forms.Padding(0);
            this.referenceTypeLine.Name = "referenceTypeLine";
            this.referenceTypeLine.Size = new System.Drawing.Size(395, 1);
            this.referenceTypeLine.TabIndex = 1;
            // 
            // textBeforeLabel
            // 
            this.textBeforeLabel.Location = new System.Drawing.Point(33, 24);
            this.textBeforeLabel.Name = "textBeforeLabel";
            this.textBeforeLabel.Size = new System.Drawing.Size(29, 15);
            this.textBeforeLabel.TabIndex = 2;
            this.textBeforeLabel.Text = "Text";
            // 
            // textAfter5Editor
            // 
            this.textAfter5Editor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.textAfter5Editor.Location = new System.Drawing.Point(348, 123);
            this.textAfter5Editor.Name = "textAfter5Editor";
            this.textAfter5Editor.Size = new System.Drawing.Size(56, 21);
            this.textAfter5Editor.TabIndex = 24;
            this.textAfter5Editor.TextChanged += new System.EventHandler(this.Control_ValueChanged);
            this.textAfter5Editor.Enter += new System.EventHandler(this.Control_Enter);
            // 
            // textAfter4Editor
            // 
            this.textAfter4Editor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.textAfter4Editor.Location = new System.Drawing.Point(348, 103);
            this.textAfter4Editor.Name = "textAfter4Editor";
            this.textAfter4Editor.Size = new System.Drawing.Size(56, 21);
            this.textAfter4Editor.TabIndex = 20;
            this.textAfter4Editor.TextChanged += new System.EventHandler(this.Control_ValueChanged);
            this.textAfter4Editor.Enter += new System.EventHandler(this.Control_Enter);
            // 
            // referenceTypeLabel
            // 
            this.referenceTypeLabel.ForeColor = System.Drawing.Color.Black;
            this.referenceTypeLabel.Location = new System.Drawing.Point(0, 0);
            this.referenceTypeLabel.Margin = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.referenceTypeLabel.Name = "referenceTypeLabel";
            this.referenceTypeLabel.Size = new System.Drawing.Size(197, 15);
            this.referenceTypeLabel.TabIndex = 0;
            this.referenceTypeLabel.Text = "Vorlage für den Dokumententyp: {0}";
            // 
            // textAfter3Editor
            // 
            this.textAfter3Editor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.textAfter3Editor.Location = new System.Drawing.Point(348, 83);
            this.textAfter3Editor.Name = "textAfter3Editor";
            this.textAfter3Editor.Size = new System.Drawing.Size(56, 21);
            this.textAfter3Editor.TabIndex = 16;
            this.textAfter3Editor.TextChanged += new System.EventHandler(this.Control_ValueChanged);
            this.textAfter3Editor.Enter += new System.EventHandler(this.Control_Enter);
            // 
            // textAfter1Editor
            // 
            this.textAfter1Editor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.textAfter1Editor.Location = new System.Drawing.Point(348, 44);
            this.textAfter1Editor.Name = "textAfter1Editor";
            this.textAfter1Editor.Size = new System.Drawing.Size(56, 21);
            this.textAfter1Editor.TabIndex = 8;
            this.textAfter1Editor.TextChanged += new System.EventHandler(this.Control_ValueChanged);
            this.textAfter1Editor.Enter += new System.EventHandler(this.Control_Enter);
            // 
            // textAfter2Editor
            // 
            this.textAfter2Editor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.textAfter2Editor.Location = new System.Drawing.Point(348, 64);
            this.textAfter2Editor.Name = "textAfter2Editor";
            this.textAfter2Editor.Size = new System.Drawing.Size(56, 21);
            this.textAfter2Editor.TabIndex = 12;
            this.textAfter2Editor.TextChanged += new System.EventHandler(this.Control_ValueChanged);
            this.textAfter2Editor.Enter += new System.EventHandler(this.Control_Enter);
            // 
            // textBefore5Editor
            // 
            this.textBefore5Editor.Location = new System.Drawing.Point(30, 123);
            this.textBefore5Editor.Margin = new System.Windows.Forms.Padding(0, 0, 10, 0);
            this.textBefore5Editor.Name = "textBefore5Editor";
            this.textBefore5Editor.Size = new System.Drawing.Size(56, 21);
            this.textBefore5Editor.TabIndex = 22;
            this.textBefore5Editor.TextChanged += new System.EventHandler(this.Control_ValueChanged);
            this.textBefore5Editor.Enter += new System.EventHandler(this.Control_Enter);
            // 
            // textBefore4Editor
            // 
            this.textBefore4Editor.Location = new System.Drawing.Point(30, 103);
            this.textBefore4Editor.Margin = new System.Windows.Forms.Padding(0, 0, 10, 0);
            this.textBefore4Editor.Name = "textBefore4Editor";
            this.textBefore4Editor.Size = new System.Drawing.Size(56, 21);
            this.textBefore4Editor.TabIndex = 18;
            this.textBefore4Editor.TextChanged += new System.EventHandler(this.Control_ValueChanged);
            this.textBefore4Editor.Enter += new System.EventHandler(this.Control_Enter);
            // 
            // textBefore3Editor
            // 
            this.textBefore3Editor.Location = new System.Drawing.Point(30, 83);
            this.textBefore3Editor.Margin = new System.Windows.Forms.Padding(0, 0, 10, 0);
            this.textBefore3Editor.Name = "textBefore3Editor";
            this.textBefore3Editor.Size = new System.Drawing.Size(56, 21);
            this.textBefore3Editor.TabIndex = 14;
            this.textBefore3Editor.TextChanged += new System.EventHandler(this.Control_ValueChanged);
            this.textBefore3Editor.Enter += new System.EventHandler(this.Control_Enter);
            // 
            // textBefore1Editor
            // 
            this.textBefore1Editor.Location = new System.Drawing.Point(30, 44);
            this.textBefore1Editor.Margin = new System.Windows.Forms.Padding(0, 0, 10, 0);
            this.textBefore1Editor.Name = "textBefore1Editor";
            this.textBefore1Editor.Size = new System.Drawing.Size(56, 21);
            this.textBefore1Editor.TabIndex = 6;
            this.textBefore1Editor.TextChanged += new System.EventHandler(this.Control_ValueChanged);
            this.textBefore1Editor.Enter += new System.EventHandler(this.Control_Enter);
            // 
            // textBefore2Editor
            // 
            this.textBefore2Editor.Location = new System.Drawing.Point(30, 64);
            this.textBefore2Editor.Margin = new System.Windows.Forms.Padding(0, 0, 10, 0);
            this.textBefore2Editor.Name = "textBefore2Editor";
            this.textBefore2Editor.Size = new System.Drawing.Size(56, 21);
            this.textBefore2Editor.TabIndex = 10;
            this.textBefore2Editor.TextChanged += new System.EventHandler(this.Control_ValueChanged);
            this.textBefore2Editor.Enter += new System.EventHandler(this.Control_Enter);
            // 
            // field5Editor
            // 
            this.field5Editor.AllowCut = false;
            this.field5Editor.AllowPaste = false;
            this.field5Editor.AllowUndo = false;
            this.field5Editor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.field5Editor.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.field5Editor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.UserDefinedDropDownListController;
            this.field5Editor.Location = new System.Drawing.Point(96, 123);
            this.field5Editor.Margin = new System.Windows.Forms.Padding(0, 0, 10, 0);
            this.field5Editor.Name = "field5Editor";
            this.field5Editor.ReadOnly = true;
            this.field5Editor.SelectionMode = ZenlaNia.Controls.SelectionMode.SingleSelection;
            this.field5Editor.Size = new System.Drawing.Size(242, 21);
            this.field5Editor.TabIndex = 23;
            this.field5Editor.Tag = "4";
            this.field5Editor.AutoCompleting += new ZenlaNia.Controls.AutoCompletingEventHandler(this.fieldEditor_AutoCompleting);
            this.field5Editor.AutoCompleted += new System.EventHandler(this.fieldEditor_AutoCompleted);
            this.field5Editor.BeforeDropDown += new System.EventHandler(this.field5Editor_BeforeDropDown);
            this.field5Editor.Enter += new System.EventHandler(this.Control_Enter);
            // 
            // field4Editor
            // 
            this.field4Editor.AllowCut = false;
            this.field4Editor.AllowPaste = false;
            this.field4Editor.AllowUndo = false;
            this.field4Editor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.field4Editor.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.field4Editor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.UserDefinedDropDownListController;
            this.field4Editor.Location = new System.Drawing.Point(96, 103);
            this.field4Editor.Margin = new System.Windows.Forms.Padding(0, 0, 10, 0);
            this.field4Editor.Name = "field4Editor";
            this.field4Editor.ReadOnly = true;
            this.field4Editor.SelectionMode = ZenlaNia.Controls.SelectionMode.SingleSelection;
            this.field4Editor.Size = new System.Drawing.Size(242, 21);
            this.field4Editor.TabIndex = 19;
            this.field4Editor.Tag = "3";
            this.field4Editor.AutoCompleting += new ZenlaNia.Controls.AutoCompletingEventHandler(this.fieldEditor_AutoCompleting);
            this.field4Editor.AutoCompleted += new System.EventHandler(this.fieldEditor_AutoCompleted);
            this.field4Editor.BeforeDropDown += new System.EventHandler(this.field5Editor_BeforeDropDown);
            this.field4Editor.Enter += new System.EventHandler(this.Control_Enter);
            // 
            // field3Editor
            // 
            this.field3Editor.AllowCut = false;
            this.field3Editor.AllowPaste = false;
            this.field3Editor.AllowUndo = false;
            this.field3Editor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.field3Editor.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.field3Editor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.UserDefinedDropDownListController;
            this.field3Editor.Location = new System.Drawing.Point(96, 83);
            this.field3Editor.Margin = new System.Windows.Forms.Padding(0, 0, 10, 0);
            this.field3Editor.Name = "field3Editor";
            this.field3Editor.ReadOnly = true;
            this.field3Editor.SelectionMode = ZenlaNia.Controls.SelectionMode.SingleSelection;
            this.field3Editor.Size = new System.Drawing.Size(242, 21);
            this.field3Editor.TabIndex = 15;
            this.field3Editor.Tag = "2";
            this.field3Editor.AutoCompleting += new ZenlaNia.Controls.AutoCompletingEventHandler(this.fieldEditor_AutoCompleting);
            this.field3Editor.AutoCompleted += new System.EventHandler(this.fieldEditor_AutoCompleted);
            this.field3Editor.BeforeDropDown += new System.EventHandler(this.field5Editor_BeforeDropDown);
            this.field3Editor.Enter += new System.EventHandler(this.Control_Enter);
            // 
            // field2Editor
            // 
            this.field2Editor.AllowCut = false;
            this.field2Editor.AllowPaste = false;
            this.field2Editor.AllowUndo = false;
            this.field2Editor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.field2Editor.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.field2Editor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.UserDefinedDropDownListController;
            this.field2Editor.Location = new System.Drawing.Point(96, 64);
            this.field2Editor.Margin = new System.Windows.Forms.Padding(0, 0, 10, 0);
            this.field2Editor.Name = "field2Editor";
            this.field2Editor.ReadOnly = true;
            this.field2Editor.SelectionMode = ZenlaNia.Controls.SelectionMode.SingleSelection;
            this.field2Editor.Size = new System.Drawing.Size(242, 21);
            this.field2Editor.TabIndex = 11;
            this.field2Editor.Tag = "1";
            this.field2Editor.AutoCompleting += new ZenlaNia.Controls.AutoCompletingEventHandler(this.fieldEditor_AutoCompleting);
            this.field2Editor.AutoCompleted += new System.EventHandler(this.fieldEditor_AutoCompleted);
            this.field2Editor.BeforeDropDown += new System.EventHandler(this.field5Editor_BeforeDropDown);
            this.field2Editor.Enter += new System.EventHandler(this.Control_Enter);
            // 
            // field1Editor
            // 
            this.field1Editor.AllowCut = false;
            this.field1Editor.AllowPaste = false;
            this.field1Editor.AllowUndo = false;
            this.field1Editor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.field1Editor.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.field1Editor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.UserDefinedDropDownListController;
            this.field1Editor.Location = new System.Drawing.Point(96, 44);
            this.field1Editor.Margin = new System.Windows.Forms.Padding(0, 0, 10, 0);
            this.field1Editor.Name = "field1Editor";
            this.field1Editor.ReadOnly = true;
            this.field1Editor.SelectionMode = ZenlaNia.Controls.SelectionMode.SingleSelection;
            this.field1Editor.Size = new System.Drawing.Size(242, 21);
            this.field1Editor.TabIndex = 7;
            this.field1Editor.Tag = "0";
            this.field1Editor.AutoCompleting += new ZenlaNia.Controls.AutoCompletingEventHandler(this.fieldEditor_AutoCompleting);
            this.field1Editor.AutoCompleted += new System.EventHandler(this.fieldEditor_AutoCompleted);
            this.field1Editor.BeforeDropDown += new System.EventHandler(this.field5Editor_BeforeDropDown);
            this.field1Editor.Enter += new System.EventHandler(this.Control_Enter);
            // 
            // personGroupBox
            // 
            this.personGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.personGroupBox.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.HeaderInBorder;
            this.personGroupBox.Controls.Add(this.useDifferentSetsForDifferentNumberOfPersonsCheckBox);
            this.personGroupBox.Controls.Add(this.personMultipleSetsGroupBox);
            this.personGroupBox.Controls.Add(this.personSingleSetGroupBox);
            this.personGroupBox.Location = new System.Drawing.Point(0, 185);
            this.personGroupBox.Margin = new System.Windows.Forms.Padding(0);
            this.personGroupBox.Name = "personGroupBox";
            this.personGroupBox.Size = new System.Drawing.Size(404, 175);
            this.personGroupBox.TabIndex = 27;
            this.personGroupBox.Visible = false;
            this.personGroupBox.VisibleChanged += new System.EventHandler(this.groupBox_VisibleChanged);
            // 
            // useDifferentSetsForDifferentNumberOfPersonsCheckBox
            // 
            this.useDifferentSetsForDifferentNumberOfPersonsCheckBox.Location = new System.Drawing.Point(0, 0);
            this.useDifferentSetsForDifferentNumberOfPersonsCheckBox.Name = "useDifferentSetsForDifferentNumberOfPersonsCheckBox";
            this.useDifferentSetsForDifferentNumberOfPersonsCheckBox.Size = new System.Drawing.Size(400, 17);
            this.useDifferentSetsForDifferentNumberOfPersonsCheckBox.TabIndex = 0;
            this.useDifferentSetsForDifferentNumberOfPersonsCheckBox.Text = "Einstellungen sind abhängig von der Anzahl Personen";
            this.useDifferentSetsForDifferentNumberOfPersonsCheckBox.CheckedChanged += new System.EventHandler(this.useDifferentSetsForDifferentNumberOfPersonsCheckBox_CheckedChanged);
            // 
            // personMultipleSetsGroupBox
            // 
            this.personMultipleSetsGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.personMultipleSetsGroupBox.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.HeaderInBorder;
            this.personMultipleSetsGroupBox.Controls.Add(this.personMultipleSetsTabControl);
            this.personMultipleSetsGroupBox.Location = new System.Drawing.Point(0, 25);
            this.personMultipleSetsGroupBox.Margin = new System.Windows.Forms.Padding(0);
            this.personMultipleSetsGroupBox.Name = "personMultipleSetsGroupBox";
            this.personMultipleSetsGroupBox.Size = new System.Drawing.Size(403, 150);
            this.personMultipleSetsGroupBox.TabIndex = 28;
            this.personMultipleSetsGroupBox.Visible = false;
            // 
            // personMultipleSetsTabControl
            // 
            this.personMultipleSetsTabControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.personMultipleSetsTabControl.Controls.Add(ultraTabSharedControlsPage1);
            this.personMultipleSetsTabControl.Controls.Add(this.personMultipleSetsOnePersonTabPageControl);
            this.personMultipleSetsTabControl.Controls.Add(this.personMultipleSetsTwoPersonsTabPageControl);
            this.personMultipleSetsTabControl.Controls.Add(this.personMultipleSetsThreePersonsTabPageControl);
            this.personMultipleSetsTabControl.Controls.Add(this.personMultipleSetsMoreThanThreePersonsTabPageControl);
            this.personMultipleSetsTabControl.Location = new System.Drawing.Point(0, 0);
            this.personMultipleSetsTabControl.Name = "personMultipleSetsTabControl";
            this.personMultipleSetsTabControl.SharedControlsPage = ultraTabSharedControlsPage1;
            this.personMultipleSetsTabControl.ShowTabListButton = Infragistics.Win.DefaultableBoolean.False;
            this.personMultipleSetsTabControl.Size = new System.Drawing.Size(402, 150);
            this.personMultipleSetsTabControl.TabIndex = 0;
            personMultipleSetsOnePersonTabPage.Key = "OnePerson";
            personMultipleSetsOnePersonTabPage.TabPage = this.personMultipleSetsOnePersonTabPageControl;
            personMultipleSetsOnePersonTabPage.Text = "1 Person";
            personMultipleSetsTwoPersonsTabPage.Key = "TwoPersons";
            personMultipleSetsTwoPersonsTabPage.TabPage = this.personMultipleSetsTwoPersonsTabPageControl;
            personMultipleSetsTwoPersonsTabPage.Text = "2 Personen";
            personMultipleSetsThreePersonsTabPage.Key = "ThreePersons";
            personMultipleSetsThreePersonsTabPage.TabPage = this.personMultipleSetsThreePersonsTabPageControl;
            personMultipleSetsThreePersonsTabPage.Text = "3 Personen";
            personMultipleSetsMoreThanThreePersonsTabPage.Key = "MoreThanThreePersons";
            personMultipleSetsMoreThanThreePersonsTabPage.TabPage = this.personMultipleSetsMoreThanThreePersonsTabPageControl;
            personMultipleSetsMoreThanThreePersonsTabPage.Text = "Mehr Personen";
            this.personMultipleSetsTabControl.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            personMultipleSetsOnePersonTabPage,
            personMultipleSetsTwoPersonsTabPage,
            personMultipleSetsThreePersonsTabPage,
            personMultipleSetsMoreThanThreePersonsTabPage});
            // 
            // ultraTabSharedControlsPage1
            // 
            ultraTabSharedControlsPage1.Location = new System.Drawing.Point(-10000, -10000);
            ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
            ultraTabSharedControlsPage1.Size = new System.Drawing.Size(400, 121);
            // 
            // personSingleSetGroupBox
            // 
            this.personSingleSetGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.personSingleSetGroupBox.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.HeaderInBorder;
            this.personSingleSetGroupBox.Controls.Add(this.personNameEditor);
            this.personSingleSetGroupBox.Controls.Add(this.personAbbreviateAfterPersonTextEditor);
            this.personSingleSetGroupBox.Controls.Add(this.personName2Label);
            this.personSingleSetGroupBox.Controls.Add(this.personAbbreviateToIndexTextEditor);
            this.personSingleSetGroupBox.Controls.Add(this.personNameGroup1FormatEditor);
            this.personSingleSetGroupBox.Controls.Add(this.personAbbreviateToIndexCountLabel);
            this.personSingleSetGroupBox.Controls.Add(this.personNameGroup2FormatEditor);
            this.personSingleSetGroupBox.Controls.Add(this.personAbbreviateAfterPersonLabel);
            this.personSingleSetGroupBox.Controls.Add(this.personAbbreviateTextLabel);
            this.personSingleSetGroupBox.Controls.Add(this.personAbbreviateTextEditor);
            this.personSingleSetGroupBox.Location = new System.Drawing.Point(0, 25);
            this.personSingleSetGroupBox.Margin = new System.Windows.Forms.Padding(0);
            this.personSingleSetGroupBox.Name = "personSingleSetGroupBox";
            this.personSingleSetGroupBox.Size = new System.Drawing.Size(404, 110);
            this.personSingleSetGroupBox.TabIndex = 28;
            // 
            // personNameEditor
            // 
            this.personNameEditor.AllowCut = false;
            this.personNameEditor.AllowPaste = false;
            this.personNameEditor.AllowUndo = false;
            this.personNameEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.personNameEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.UserDefinedDropDownListController;
            this.personNameEditor.Location = new System.Drawing.Point(0, 0);
            this.personNameEditor.Margin = new System.Windows.Forms.Padding(0, 0, 10, 0);
            this.personNameEditor.Name = "personNameEditor";
            this.personNameEditor.ReadOnly = true;
            this.personNameEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.SingleSelection;
            this.personNameEditor.Size = new System.Drawing.Size(150, 21);
            this.personNameEditor.TabIndex = 0;
            this.personNameEditor.AutoCompleted += new System.EventHandler(this.Control_ValueChanged);
            // 
            // personAbbreviateAfterPersonTextEditor
            // 
            this.personAbbreviateAfterPersonTextEditor.Location = new System.Drawing.Point(169, 46);
            this.personAbbreviateAfterPersonTextEditor.Name = "personAbbreviateAfterPersonTextEditor";
            this.personAbbreviateAfterPersonTextEditor.Size = new System.Drawing.Size(40, 21);
            this.personAbbreviateAfterPersonTextEditor.TabIndex = 5;
            this.personAbbreviateAfterPersonTextEditor.TextChanged += new System.EventHandler(this.Control_ValueChanged);
            this.personAbbreviateAfterPersonTextEditor.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.numericTextEditor_KeyPress);
            // 
            // personName2Label
            // 
            this.personName2Label.Location = new System.Drawing.Point(0, 21);
            this.personName2Label.Margin = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.personName2Label.Name = "personName2Label";
            this.personName2Label.Size = new System.Drawing.Size(50, 15);
            this.personName2Label.TabIndex = 2;
            this.personName2Label.Text = "Weitere:";
            this.personName2Label.Visible = false;
            // 
            // personAbbreviateToIndexTextEditor
            // 
            this.personAbbreviateToIndexTextEditor.Location = new System.Drawing.Point(169, 66);
            this.personAbbreviateToIndexTextEditor.Name = "personAbbreviateToIndexTextEditor";
            this.personAbbreviateToIndexTextEditor.Size = new System.Drawing.Size(40, 21);
            this.personAbbreviateToIndexTextEditor.TabIndex = 7;
            this.personAbbreviateToIndexTextEditor.TextChanged += new System.EventHandler(this.Control_ValueChanged);
            this.personAbbreviateToIndexTextEditor.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.numericTextEditor_KeyPress);
            // 
            // personNameGroup1FormatEditor
            // 
            this.personNameGroup1FormatEditor.AllowCut = false;
            this.personNameGroup1FormatEditor.AllowPaste = false;
            this.personNameGroup1FormatEditor.AllowUndo = false;
            this.personNameGroup1FormatEditor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.personNameGroup1FormatEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.personNameGroup1FormatEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.UserDefined;
            this.personNameGroup1FormatEditor.Location = new System.Drawing.Point(169, 0);
            this.personNameGroup1FormatEditor.Margin = new System.Windows.Forms.Padding(0, 0, 10, 0);
            this.personNameGroup1FormatEditor.Name = "personNameGroup1FormatEditor";
            this.personNameGroup1FormatEditor.ReadOnly = true;
            this.personNameGroup1FormatEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.SingleSelection;
            this.personNameGroup1FormatEditor.Size = new System.Drawing.Size(230, 21);
            this.personNameGroup1FormatEditor.TabIndex = 1;
            this.personNameGroup1FormatEditor.Text = "Einstellungen...";
            this.personNameGroup1FormatEditor.CloseDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormClosingEventHandler(this.personNameGroupFormatEditor_CloseCustomDropDownForm);
            this.personNameGroup1FormatEditor.InitializeDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormInitializingEventHandler(this.personNameGroupFormatEditor_InitializeCustomDropDownForm);
            // 
            // personAbbreviateToIndexCountLabel
            // 
            this.personAbbreviateToIndexCountLabel.Location = new System.Drawing.Point(1, 67);
            this.personAbbreviateToIndexCountLabel.Margin = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.personAbbreviateToIndexCountLabel.Name = "personAbbreviateToIndexCountLabel";
            this.personAbbreviateToIndexCountLabel.Size = new System.Drawing.Size(89, 15);
            this.personAbbreviateToIndexCountLabel.TabIndex = 6;
            this.personAbbreviateToIndexCountLabel.Text = "Abkürzen nach:";
            // 
            // personNameGroup2FormatEditor
            // 
            this.personNameGroup2FormatEditor.AllowCut = false;
            this.personNameGroup2FormatEditor.AllowPaste = false;
            this.personNameGroup2FormatEditor.AllowUndo = false;
            this.personNameGroup2FormatEditor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.personNameGroup2FormatEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.personNameGroup2FormatEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.UserDefined;
            this.personNameGroup2FormatEditor.Location = new System.Drawing.Point(169, 20);
            this.personNameGroup2FormatEditor.Margin = new System.Windows.Forms.Padding(0, 0, 10, 0);
            this.personNameGroup2FormatEditor.Name = "personNameGroup2FormatEditor";
            this.personNameGroup2FormatEditor.ReadOnly = true;
            this.personNameGroup2FormatEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.SingleSelection;
            this.personNameGroup2FormatEditor.Size = new System.Drawing.Size(230, 21);
            this.personNameGroup2FormatEditor.TabIndex = 3;
            this.personNameGroup2FormatEditor.Text = "Einstellungen...";
            this.personNameGroup2FormatEditor.Visible = false;
            this.personNameGroup2FormatEditor.CloseDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormClosingEventHandler(this.personNameGroupFormatEditor_CloseCustomDropDownForm);
            this.personNameGroup2FormatEditor.InitializeDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormInitializingEventHandler(this.personNameGroupFormatEditor_InitializeCustomDropDownForm);
            // 
            // personAbbreviateAfterPersonLabel
            // 
            this.personAbbreviateAfterPersonLabel.Location = new System.Drawing.Point(1, 46);
            this.personAbbreviateAfterPersonLabel.Margin = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.personAbbreviateAfterPersonLabel.Name = "personAbbreviateAfterPersonLabel";
            this.personAbbreviateAfterPersonLabel.Size = new System.Drawing.Size(89, 15);
            this.personAbbreviateAfterPersonLabel.TabIndex = 4;
            this.personAbbreviateAfterPersonLabel.Text = "Wenn mehr als:";
            // 
            // personAbbreviateTextLabel
            // 
            this.personAbbreviateTextLabel.Location = new System.Drawing.Point(1, 86);
            this.personAbbreviateTextLabel.Margin = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.personAbbreviateTextLabel.Name = "personAbbreviateTextLabel";
            this.personAbbreviateTextLabel.Size = new System.Drawing.Size(92, 15);
            this.personAbbreviateTextLabel.TabIndex = 8;
            this.personAbbreviateTextLabel.Text = "Abkürzungstext:";
            // 
            // personAbbreviateTextEditor
            // 
            this.personAbbreviateTextEditor.Location = new System.Drawing.Point(169, 86);
            this.personAbbreviateTextEditor.Name = "personAbbreviateTextEditor";
            this.personAbbreviateTextEditor.Size = new System.Drawing.Size(219, 21);
            this.personAbbreviateTextEditor.TabIndex = 9;
            this.personAbbreviateTextEditor.TextChanged += new System.EventHandler(this.Control_ValueChanged);
            // 
            // periodicalGroupBox
            // 
            this.periodicalGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.periodicalGroupBox.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.HeaderInBorder;
            this.periodicalGroupBox.Controls.Add(this.periodicalFallbackCheckBox);
            this.periodicalGroupBox.Controls.Add(this.periodicalAbbreviation3RadioButton);
            this.periodicalGroupBox.Controls.Add(this.periodicalAbbreviation2RadioButton);
            this.periodicalGroupBox.Controls.Add(this.periodicalFormatNoneRadioButton);
            this.periodicalGroupBox.Controls.Add(this.periodicalAbbreviation1RadioButton);
            this.periodicalGroupBox.Location = new System.Drawing.Point(0, 185);
            this.periodicalGroupBox.Margin = new System.Windows.Forms.Padding(0);
            this.periodicalGroupBox.Name = "periodicalGroupBox";
            this.periodicalGroupBox.Size = new System.Drawing.Size(404, 110);
            this.periodicalGroupBox.TabIndex = 19;
            this.periodicalGroupBox.Visible = false;
            this.periodicalGroupBox.VisibleChanged += new System.EventHandler(this.groupBox_VisibleChanged);
            // 
            // periodicalFallbackCheckBox
            // 
            this.periodicalFallbackCheckBox.Location = new System.Drawing.Point(0, 85);
            this.periodicalFallbackCheckBox.Name = "periodicalFallbackCheckBox";
            this.periodicalFallbackCheckBox.Size = new System.Drawing.Size(400, 17);
            this.periodicalFallbackCheckBox.TabIndex = 24;
            this.periodicalFallbackCheckBox.Text = "Automatisch zurückfallen auf den nächsten verfügbaren Namen";
            this.periodicalFallbackCheckBox.CheckedChanged += new System.EventHandler(this.Control_ValueChanged);
            // 
            // periodicalAbbreviation3RadioButton
            // 
            this.periodicalAbbreviation3RadioButton.Location = new System.Drawing.Point(0, 60);
            this.periodicalAbbreviation3RadioButton.Name = "periodicalAbbreviation3RadioButton";
            this.periodicalAbbreviation3RadioButton.Size = new System.Drawing.Size(400, 17);
            this.periodicalAbbreviation3RadioButton.TabIndex = 23;
            this.periodicalAbbreviation3RadioButton.TabStop = true;
            this.periodicalAbbreviation3RadioButton.Text = "Abkürzung 3";
            this.periodicalAbbreviation3RadioButton.CheckedChanged += new System.EventHandler(this.Control_ValueChanged);
            // 
            // periodicalAbbreviation2RadioButton
            // 
            this.periodicalAbbreviation2RadioButton.Location = new System.Drawing.Point(0, 40);
            this.periodicalAbbreviation2RadioButton.Name = "periodicalAbbreviation2RadioButton";
            this.periodicalAbbreviation2RadioButton.Size = new System.Drawing.Size(400, 17);
            this.periodicalAbbreviation2RadioButton.TabIndex = 22;
            this.periodicalAbbreviation2RadioButton.TabStop = true;
            this.periodicalAbbreviation2RadioButton.Text = "Abkürzung 2";
            this.periodicalAbbreviation2RadioButton.CheckedChanged += new System.EventHandler(this.Control_ValueChanged);
            // 
            // periodicalFormatNoneRadioButton
            // 
            this.periodicalFormatNoneRadioButton.Location = new System.Drawing.Point(0, 0);
            this.periodicalFormatNoneRadioButton.Name = "periodicalFormatNoneRadioButton";
            this.periodicalFormatNoneRadioButton.Size = new System.Drawing.Size(400, 17);
            this.periodicalFormatNoneRadioButton.TabIndex = 20;
            this.periodicalFormatNoneRadioButton.TabStop = true;
            this.periodicalFormatNoneRadioButton.Text = "Ganzer Name";
            this.periodicalFormatNoneRadioButton.CheckedChanged += new System.EventHandler(this.Control_ValueChanged);
            // 
            // periodicalAbbreviation1RadioButton
            // 
            this.periodicalAbbreviation1RadioButton.Location = new System.Drawing.Point(0, 20);
            this.periodicalAbbreviation1RadioButton.Name = "periodicalAbbreviation1RadioButton";
            this.periodicalAbbreviation1RadioButton.Size = new System.Drawing.Size(400, 17);
            this.periodicalAbbreviation1RadioButton.TabIndex = 21;
            this.periodicalAbbreviation1RadioButton.TabStop = true;
            this.periodicalAbbreviation1RadioButton.Text = "Abkürzung 1";
            this.periodicalAbbreviation1RadioButton.CheckedChanged += new System.EventHandler(this.Control_ValueChanged);
            // 
            // textGroupBox
            // 
            this.textGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textGroupBox.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.HeaderInBorder;
            this.textGroupBox.Controls.Add(this.textRemoveWordCountTextEditor);
            this.textGroupBox.Controls.Add(this.textRemoveCharCountTextEditor);
            this.textGroupBox.Controls.Add(this.textRemoveWordCountRadioButton);
            this.textGroupBox.Controls.Add(this.textAbbreviateRadioButton);
            this.textGroupBox.Controls.Add(this.textRemoveCharCountRadioButton);
            this.textGroupBox.Controls.Add(this.textNoneRadioButton);
            this.textGroupBox.Controls.Add(this.textFirstWordRadioButton);
            this.textGroupBox.Location = new System.Drawing.Point(0, 185);
            this.textGroupBox.Margin = new System.Windows.Forms.Padding(0);
            this.textGroupBox.Name = "textGroupBox";
            this.textGroupBox.Size = new System.Drawing.Size(404, 110);
            this.textGroupBox.TabIndex = 17;
            this.textGroupBox.Visible = false;
            this.textGroupBox.VisibleChanged += new System.EventHandler(this.groupBox_VisibleChanged);
            // 
            // textRemoveWordCountTextEditor
            // 
            this.textRemoveWordCountTextEditor.AllowPaste = false;
            this.textRemoveWordCountTextEditor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.textRemoveWordCountTextEditor.Location = new System.Drawing.Point(175, 37);
            this.textRemoveWordCountTextEditor.MaxLength = 2;
            this.textRemoveWordCountTextEditor.Name = "textRemoveWordCountTextEditor";
            this.textRemoveWordCountTextEditor.Size = new System.Drawing.Size(31, 21);
            this.textRemoveWordCountTextEditor.TabIndex = 5;
            this.textRemoveWordCountTextEditor.TextChanged += new System.EventHandler(this.Control_ValueChanged);
            this.textRemoveWordCountTextEditor.Enter += new System.EventHandler(this.numericTextEditor_Enter);
            this.textRemoveWordCountTextEditor.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.numericTextEditor_KeyPress);
            // 
            // textRemoveCharCountTextEditor
            // 
            this.textRemoveCharCountTextEditor.AllowPaste = false;
            this.textRemoveCharCountTextEditor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.textRemoveCharCountTextEditor.Location = new System.Drawing.Point(175, 17);
            this.textRemoveCharCountTextEditor.MaxLength = 2;
            this.textRemoveCharCountTextEditor.Name = "textRemoveCharCountTextEditor";
            this.textRemoveCharCountTextEditor.Size = new System.Drawing.Size(31, 21);
            this.textRemoveCharCountTextEditor.TabIndex = 3;
            this.textRemoveCharCountTextEditor.TextChanged += new System.EventHandler(this.Control_ValueChanged);
            this.textRemoveCharCountTextEditor.Enter += new System.EventHandler(this.numericTextEditor_Enter);
            this.textRemoveCharCountTextEditor.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.numericTextEditor_KeyPress);
            // 
            // textRemoveWordCountRadioButton
            // 
            this.textRemoveWordCountRadioButton.Location = new System.Drawing.Point(0, 40);
            this.textRemoveWordCountRadioButton.Name = "textRemoveWordCountRadioButton";
            this.textRemoveWordCountRadioButton.Size = new System.Drawing.Size(400, 20);
            this.textRemoveWordCountRadioButton.TabIndex = 2;
            this.textRemoveWordCountRadioButton.Text = "Die ersten n Wörter:";
            this.textRemoveWordCountRadioButton.CheckedChanged += new System.EventHandler(this.Control_ValueChanged);
            // 
            // textAbbreviateRadioButton
            // 
            this.textAbbreviateRadioButton.Location = new System.Drawing.Point(0, 80);
            this.textAbbreviateRadioButton.Name = "textAbbreviateRadioButton";
            this.textAbbreviateRadioButton.Size = new System.Drawing.Size(400, 20);
            this.textAbbreviateRadioButton.TabIndex = 4;
            this.textAbbreviateRadioButton.Text = "Auf den ersten Buchstaben jeden Wortes reduzieren";
            this.textAbbreviateRadioButton.CheckedChanged += new System.EventHandler(this.Control_ValueChanged);
            // 
            // textRemoveCharCountRadioButton
            // 
            this.textRemoveCharCountRadioButton.Location = new System.Drawing.Point(0, 20);
            this.textRemoveCharCountRadioButton.Name = "textRemoveCharCountRadioButton";
            this.textRemoveCharCountRadioButton.Size = new System.Drawing.Size(400, 20);
            this.textRemoveCharCountRadioButton.TabIndex = 1;
            this.textRemoveCharCountRadioButton.Text = "Die ersten n Buchstaben:";
            this.textRemoveCharCountRadioButton.CheckedChanged += new System.EventHandler(this.Control_ValueChanged);
            // 
            // textNoneRadioButton
            // 
            this.textNoneRadioButton.Checked = true;
            this.textNoneRadioButton.Location = new System.Drawing.Point(0, 0);
            this.textNoneRadioButton.Name = "textNoneRadioButton";
            this.textNoneRadioButton.Size = new System.Drawing.Size(400, 20);
            this.textNoneRadioButton.TabIndex = 0;
            this.textNoneRadioButton.TabStop = true;
            this.textNoneRadioButton.Text = "Ganzer Inhalt";
            this.textNoneRadioButton.CheckedChanged += new System.EventHandler(this.Control_ValueChanged);
            // 
            // textFirstWordRadioButton
            // 
            this.textFirstWordRadioButton.Location = new System.Drawing.Point(0, 60);
            this.textFirstWordRadioButton.Name = "textFirstWordRadioButton";
            this.textFirstWordRadioButton.Size = new System.Drawing.Size(400, 20);
            this.textFirstWordRadioButton.TabIndex = 3;
            this.textFirstWordRadioButton.Text = "Das erste Wort unter Weglassung des Artikels";
            this.textFirstWordRadioButton.CheckedChanged += new System.EventHandler(this.Control_ValueChanged);
            // 
            // dateGroupBox
            // 
            this.dateGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dateGroupBox.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.HeaderInBorder;
            this.dateGroupBox.Controls.Add(this.dateFormatCheckBox);
            this.dateGroupBox.Controls.Add(this.dateTimeFormatEditor);
            this.dateGroupBox.Controls.Add(this.formatLabel);
            this.dateGroupBox.Location = new System.Drawing.Point(0, 185);
            this.dateGroupBox.Margin = new System.Windows.Forms.Padding(0, 0, 10, 0);
            this.dateGroupBox.Name = "dateGroupBox";
            this.dateGroupBox.Size = new System.Drawing.Size(404, 110);
            this.dateGroupBox.TabIndex = 18;
            this.dateGroupBox.Visible = false;
            this.dateGroupBox.VisibleChanged += new System.EventHandler(this.groupBox_VisibleChanged);
            // 
            // dateFormatCheckBox
            // 
            this.dateFormatCheckBox.Location = new System.Drawing.Point(0, 0);
            this.dateFormatCheckBox.Name = "dateFormatCheckBox";
            this.dateFormatCheckBox.Size = new System.Drawing.Size(400, 17);
            this.dateFormatCheckBox.TabIndex = 0;
            this.dateFormatCheckBox.Text = "Falls als Datum erkennbar, formatieren";
            this.dateFormatCheckBox.CheckedChanged += new System.EventHandler(this.Control_ValueChanged);
            // 
            // dateTimeFormatEditor
            // 
            this.dateTimeFormatEditor.AllowCut = false;
            this.dateTimeFormatEditor.AllowPaste = false;
            this.dateTimeFormatEditor.AllowUndo = false;
            this.dateTimeFormatEditor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.dateTimeFormatEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.dateTimeFormatEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.UserDefinedDropDownListController;
            this.dateTimeFormatEditor.Location = new System.Drawing.Point(100, 28);
            this.dateTimeFormatEditor.MaxDropDownItems = 11;
            this.dateTimeFormatEditor.Name = "dateTimeFormatEditor";
            this.dateTimeFormatEditor.ReadOnly = true;
            this.dateTimeFormatEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.SingleSelection;
            this.dateTimeFormatEditor.Size = new System.Drawing.Size(288, 21);
            this.dateTimeFormatEditor.TabIndex = 1;
            this.dateTimeFormatEditor.AutoCompleted += new System.EventHandler(this.dateFormatTextEditor_AutoCompleted);
            this.dateTimeFormatEditor.TextChanged += new System.EventHandler(this.Control_ValueChanged);
            // 
            // formatLabel
            // 
            this.formatLabel.Location = new System.Drawing.Point(0, 30);
            this.formatLabel.Name = "formatLabel";
            this.formatLabel.Size = new System.Drawing.Size(82, 15);
            this.formatLabel.TabIndex = 3;
            this.formatLabel.Text = "Formatierung:";
            // 
            // helpBox
            // 
            this.helpBox.Dock = System.Windows.Forms.DockStyle.Right;
            this.helpBox.Location = new System.Drawing.Point(444, 0);
            this.helpBox.Margin = new System.Windows.Forms.Padding(0, 0, 0, 30);
            this.helpBox.Name = "helpBox";
            this.helpBox.Size = new System.Drawing.Size(200, 539);
            this.helpBox.TabIndex = 3;
            // 
            // KeyItemConfigurationDialog
            // 
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelledButton;
            this.ClientSize = new System.Drawing.Size(644, 539);
            this.Controls.Add(this.paddingPanel);
            this.Controls.Add(this.helpBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(650, 565);
            this.Name = "KeyItemConfigurationDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "KeyItemConfiguration2Dialog";
            this.personMultipleSetsOnePersonTabPageControl.ResumeLayout(false);
            this.personMultipleSetsTwoPersonsTabPageControl.ResumeLayout(false);
            this.personMultipleSetsTwoPersonsTabPageControl.PerformLayout();
            this.personMultipleSetsThreePersonsTabPageControl.ResumeLayout(false);
            this.personMultipleSetsThreePersonsTabPageControl.PerformLayout();
            this.personMultipleSetsMoreThanThreePersonsTabPageControl.ResumeLayout(false);
            this.personMultipleSetsMoreThanThreePersonsTabPageControl.PerformLayout();
            this.paddingPanel.ResumeLayout(false);
            this.contentPanel.ResumeLayout(false);
            this.contentPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.personGroupBox)).EndInit();
            this.personGroupBox.ResumeLayout(false);
            this.personGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.personMultipleSetsGroupBox)).EndInit();
            this.personMultipleSetsGroupBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.personMultipleSetsTabControl)).EndInit();
            this.personMultipleSetsTabControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.personSingleSetGroupBox)).EndInit();
            this.personSingleSetGroupBox.ResumeLayout(false);
            this.personSingleSetGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.periodicalGroupBox)).EndInit();
            this.periodicalGroupBox.ResumeLayout(false);
            this.periodicalGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textGroupBox)).EndInit();
            this.textGroupBox.ResumeLayout(false);
            this.textGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dateGroupBox)).EndInit();
            this.dateGroupBox.ResumeLayout(false);
            this.dateGroupBox.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
