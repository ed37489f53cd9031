using Infragistics.Win.UltraWinTabControl;
using ZenlaNia.Citavi.Shell.Controls.DataExchange;
using ZenlaNia.Citavi.Shell.Controls.Help;
using ZenlaNia.Controls;

namespace ZenlaNia.Citavi.Shell;
public partial class ExportWizardDialog : ProjectShellForm
{
    #region InitializeComponent
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Windows Forms Designer", "2010")]
    private void InitializeComponent()
    {
        var ultraTab1 = new UltraTab();
        var ultraTab2 = new UltraTab();
        var ultraTab3 = new UltraTab();
        var ultraTab4 = new UltraTab();
        var ultraTab5 = new UltraTab();
        var ultraTab6 = new UltraTab();
        var ultraTab7 = new UltraTab();
        var ultraTab8 = new UltraTab();
        var ultraTab9 = new UltraTab();
        var ultraTab10 = new UltraTab();
        simpleExportSettingsBibTeXTabPage = new UltraTabPageControl();
        scanTeXFileCheckBox = new CheckBox();
        scanTeXFileDialogButton = new Button();
        scanTeXFileTextEditor = new TextEditor();
        scanTeXFileLabel = new Label();
        exportSettingsModifyBibTeXTransformerLabel = new Label();
        exportSettingsBibTeXTitleLabel = new Label();
        exportSettingsBibTeXUseLaTeXURLCheckBox = new CheckBox();
        exportSettingsBibTeXUseLaTeXCheckBox = new CheckBox();
        exportSettingsBibTeXUseBracesCheckBox = new CheckBox();
        tabularDefinitionSelectionTabPage = new UltraTabPageControl();
        referenceSelectionAllRadionButton = new RadioButton();
        referenceSelectionFilteredRadioButton = new RadioButton();
        referenceSelectionSelectedRadioButton = new RadioButton();
        transformerSelectionTabPage = new UltraTabPageControl();
        transformerListControl1 = new TransformerListControl();
        fileSelectionTabPage = new UltraTabPageControl();
        exportSettingsUltraTabControl = new UltraTabControl();
        ultraTabSharedControlsPage2 = new UltraTabSharedControlsPage();
        exportToFileRadioButton = new RadioButton();
        exportToClipboardRadioButton = new RadioButton();
        fileSelectionDialogButton = new Button();
        exportFileNameTextEditor = new TextEditor();
        saveDataExchangePropertyTabPage = new UltraTabPageControl();
        saveDataExchangePropertyNameTextEditor = new TextEditor();
        saveDataExchangePropertyYesRadioButton = new RadioButton();
        saveDataExchangePropertyNoRadioButton = new RadioButton();
        bibTeXExportReferenceTypeMappingTabPage = new UltraTabPageControl();
        bibTeXExportFieldMappingTabPage = new UltraTabPageControl();
        referenceTypeSelectionTextEditor = new TextEditor();
        fieldPanel = new System.Windows.Forms.Panel();
        referenceTypeLabel = new Label();
        bibTeXExportSettingsTabPage = new UltraTabPageControl();
        bibTeXExportTransformerExportTaggedFieldsCheckBox = new CheckBox();
        bibTeXExportTransformerUseBibLaTeXCheckBox = new CheckBox();
        bibTeXExportTransformerMergeTitleFieldsTitleSupplementTextEditor = new TextEditor();
        bibTeXExportTransformerMergeTitleFieldsTitleSupplementLabel = new Label();
        mergeTitleFieldsParentReferenceCheckBox = new CheckBox();
        bibTeXExportTransformerUseUnixFormatCheckBox = new CheckBox();
        bibTeXExportTransformerMaxFieldLengthCheckBox = new CheckBox();
        bibTeXExportTransformerUseLaTeXUrlCheckBox = new CheckBox();
        bibTeXExportTransformerUseCrossRefCheckBox = new CheckBox();
        bibTeXExportTransformerTextFormatTextEditor = new TextEditor();
        bibTeXExportTransformerTextFormatLabel = new Label();
        bibTeXExportTransformerUseLaTeXCheckBox = new CheckBox();
        bibTeXExportTransformerMergeTitleFieldsShortTitleTextEditor = new TextEditor();
        bibTeXExportTransformerMergeTitleFieldsShortTitleLabel = new Label();
        mergeTitleFieldsTitleSupplementCheckBox = new CheckBox();
        mergeTitleFieldsShortTitleCheckBox = new CheckBox();
        bibTeXExportTransformerKeywordSplitterTextEditor = new TextEditor();
        bibTeXExportTransformerKeywordSplitterLabel = new Label();
        bibTeXExportTransformerPersonSplitterTextEditor = new TextEditor();
        bibTeXExportTransformerPersonNameSplitterLabel = new Label();
        bibTeXExportTransformerPersonNameSequenceLabel = new Label();
        bibTeXExportTransformerFieldDelimiterTextEditor = new TextEditor();
        bibTeXExportTransformerFieldDelimiterLabel = new Label();
        bibTeXExportTransformerYearTwoDigitsCheckBox = new CheckBox();
        bibTeXExportTransformerPersonNameSequenceTextEditor = new TextEditor();
        bibTeXExportTransformerMergeTitleFieldsCheckBox = new CheckBox();
        bibTeXExportTransformerUseBracesCheckBox = new CheckBox();
        bibTeXExportSaveTransformerTabTabPage = new UltraTabPageControl();
        bibTeXExportTransformerHelpContextTextEditor = new TextEditor();
        customTransformerHelpContextLabel = new Label();
        bibTeXExportTransformerNameTextEditor = new TextEditor();
        bibTeXExportTransformerSaveYesRadioButton = new RadioButton();
        bibTeXExportTransformerSaveNoRadioButton = new RadioButton();
        onlineExportCredentialsTabPage = new UltraTabPageControl();
        saveExportCredentialsCheckBox = new CheckBox();
        onlineExportGroupTextEditor = new TextEditor();
        onlineExportGroupLabel = new Label();
        onlineExportPasswordTextEditor = new TextEditor();
        onlineExportPasswordLabel = new Label();
        onlineExportUsernameTextEditor = new TextEditor();
        onlineExportUsernameLabel = new Label();
        ultraTabSharedControlsPage1 = new UltraTabSharedControlsPage();
        cancelledButton = new Button();
        leftPanel = new System.Windows.Forms.Panel();
        backButton = new ImageButton();
        nextButton = new ImageButton();
        titleLabel = new Label();
        mainTabControl = new UltraTabControl();
        tabularDefinitionSelectionTabShared = new UltraTabSharedControlsPage();
        helpBox = new CitaviHelpBox();
        simpleExportSettingsBibTeXTabPage.SuspendLayout();
        tabularDefinitionSelectionTabPage.SuspendLayout();
        transformerSelectionTabPage.SuspendLayout();
        fileSelectionTabPage.SuspendLayout();
        (exportSettingsUltraTabControl as System.ComponentModel.ISupportInitialize).BeginInit();
        exportSettingsUltraTabControl.SuspendLayout();
        saveDataExchangePropertyTabPage.SuspendLayout();
        bibTeXExportFieldMappingTabPage.SuspendLayout();
        bibTeXExportSettingsTabPage.SuspendLayout();
        bibTeXExportSaveTransformerTabTabPage.SuspendLayout();
        onlineExportCredentialsTabPage.SuspendLayout();
        leftPanel.SuspendLayout();
        (mainTabControl as System.ComponentModel.ISupportInitialize).BeginInit();
        mainTabControl.SuspendLayout();
        SuspendLayout();
        // 
        // simpleExportSettingsBibTeXTabPage
        // 
        simpleExportSettingsBibTeXTabPage.Controls.Add(scanTeXFileCheckBox);
        simpleExportSettingsBibTeXTabPage.Controls.Add(scanTeXFileDialogButton);
        simpleExportSettingsBibTeXTabPage.Controls.Add(scanTeXFileTextEditor);
        simpleExportSettingsBibTeXTabPage.Controls.Add(scanTeXFileLabel);
        simpleExportSettingsBibTeXTabPage.Controls.Add(exportSettingsModifyBibTeXTransformerLabel);
        simpleExportSettingsBibTeXTabPage.Controls.Add(exportSettingsBibTeXTitleLabel);
        simpleExportSettingsBibTeXTabPage.Controls.Add(exportSettingsBibTeXUseLaTeXURLCheckBox);
        simpleExportSettingsBibTeXTabPage.Controls.Add(exportSettingsBibTeXUseLaTeXCheckBox);
        simpleExportSettingsBibTeXTabPage.Controls.Add(exportSettingsBibTeXUseBracesCheckBox);
        simpleExportSettingsBibTeXTabPage.Location = new System.Drawing.Point(0, 0);
        simpleExportSettingsBibTeXTabPage.Name = "simpleExportSettingsBibTeXTabPage";
        simpleExportSettingsBibTeXTabPage.Size = new System.Drawing.Size(566, 230);
        // 
        // scanTeXFileCheckBox
        // 
        scanTeXFileCheckBox.Location = new System.Drawing.Point(4, 158);
        scanTeXFileCheckBox.Name = "scanTeXFileCheckBox";
        scanTeXFileCheckBox.Size = new System.Drawing.Size(376, 19);
        scanTeXFileCheckBox.TabIndex = 25;
        scanTeXFileCheckBox.Text = "Nur referenzierte Titel aus TeX-Publikation exportieren";
        scanTeXFileCheckBox.CheckedChanged += new System.EventHandler(scanTeXFileCheckBox_CheckedChanged);
        scanTeXFileCheckBox.Enter += new System.EventHandler(Control_Enter);
        scanTeXFileCheckBox.MouseHover += new System.EventHandler(Control_Enter);
        // 
        // scanTeXFileDialogButton
        // 
        scanTeXFileDialogButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
        scanTeXFileDialogButton.Enabled = false;
        scanTeXFileDialogButton.Location = new System.Drawing.Point(462, 179);
        scanTeXFileDialogButton.Margin = new System.Windows.Forms.Padding(6, 10, 0, 0);
        scanTeXFileDialogButton.Name = "scanTeXFileDialogButton";
        scanTeXFileDialogButton.Size = new System.Drawing.Size(100, 23);
        scanTeXFileDialogButton.TabIndex = 24;
        scanTeXFileDialogButton.Text = "Durchsuchen...";
        scanTeXFileDialogButton.Click += new System.EventHandler(scanTeXFileDialogButton_Click);
        scanTeXFileDialogButton.Enter += new System.EventHandler(Control_Enter);
        scanTeXFileDialogButton.MouseHover += new System.EventHandler(Control_Enter);
        // 
        // scanTeXFileTextEditor
        // 
        scanTeXFileTextEditor.AllowCut = false;
        scanTeXFileTextEditor.AllowPaste = false;
        scanTeXFileTextEditor.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        scanTeXFileTextEditor.Location = new System.Drawing.Point(3, 180);
        scanTeXFileTextEditor.Margin = new System.Windows.Forms.Padding(0, 10, 0, 0);
        scanTeXFileTextEditor.Name = "scanTeXFileTextEditor";
        scanTeXFileTextEditor.ReadOnly = true;
        scanTeXFileTextEditor.Size = new System.Drawing.Size(453, 21);
        scanTeXFileTextEditor.TabIndex = 23;
        scanTeXFileTextEditor.Enter += new System.EventHandler(Control_Enter);
        scanTeXFileTextEditor.MouseHover += new System.EventHandler(Control_Enter);
        // 
        // scanTeXFileLabel
        // 
        scanTeXFileLabel.Location = new System.Drawing.Point(0, 129);
        scanTeXFileLabel.Name = "scanTeXFileLabel";
        scanTeXFileLabel.Size = new System.Drawing.Size(320, 19);
        scanTeXFileLabel.Style = LabelStyle.Heading;
        scanTeXFileLabel.TabIndex = 22;
        scanTeXFileLabel.Text = "Exportieren Sie nur eine Auswahl aus Ihrem Projekt";
        scanTeXFileLabel.MouseHover += new System.EventHandler(Control_Enter);
        // 
        // exportSettingsModifyBibTeXTransformerLabel
        // 
        exportSettingsModifyBibTeXTransformerLabel.Location = new System.Drawing.Point(3, 95);
        exportSettingsModifyBibTeXTransformerLabel.Name = "exportSettingsModifyBibTeXTransformerLabel";
        exportSettingsModifyBibTeXTransformerLabel.Size = new System.Drawing.Size(201, 15);
        exportSettingsModifyBibTeXTransformerLabel.Style = LabelStyle.Link;
        exportSettingsModifyBibTeXTransformerLabel.TabIndex = 21;
        exportSettingsModifyBibTeXTransformerLabel.TabStop = true;
        exportSettingsModifyBibTeXTransformerLabel.Text = "BibTeX-Exportdefinition bearbeiten...";
        exportSettingsModifyBibTeXTransformerLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(exportSettingsBibTeXModifyTransformerLabel_LinkClicked);
        exportSettingsModifyBibTeXTransformerLabel.Enter += new System.EventHandler(Control_Enter);
        exportSettingsModifyBibTeXTransformerLabel.MouseEnter += new System.EventHandler(Control_Enter);
        // 
        // exportSettingsBibTeXTitleLabel
        // 
        exportSettingsBibTeXTitleLabel.Location = new System.Drawing.Point(0, 0);
        exportSettingsBibTeXTitleLabel.Name = "exportSettingsBibTeXTitleLabel";
        exportSettingsBibTeXTitleLabel.Size = new System.Drawing.Size(150, 19);
        exportSettingsBibTeXTitleLabel.Style = LabelStyle.Heading;
        exportSettingsBibTeXTitleLabel.TabIndex = 20;
        exportSettingsBibTeXTitleLabel.Text = "BibTeX-Exportoptionen";
        // 
        // exportSettingsBibTeXUseLaTeXURLCheckBox
        // 
        exportSettingsBibTeXUseLaTeXURLCheckBox.Location = new System.Drawing.Point(4, 70);
        exportSettingsBibTeXUseLaTeXURLCheckBox.Name = "exportSettingsBibTeXUseLaTeXURLCheckBox";
        exportSettingsBibTeXUseLaTeXURLCheckBox.Size = new System.Drawing.Size(363, 19);
        exportSettingsBibTeXUseLaTeXURLCheckBox.TabIndex = 19;
        exportSettingsBibTeXUseLaTeXURLCheckBox.Text = "URL-Package verwenden";
        exportSettingsBibTeXUseLaTeXURLCheckBox.Enter += new System.EventHandler(Control_Enter);
        exportSettingsBibTeXUseLaTeXURLCheckBox.MouseEnter += new System.EventHandler(Control_Enter);
        // 
        // exportSettingsBibTeXUseLaTeXCheckBox
        // 
        exportSettingsBibTeXUseLaTeXCheckBox.Location = new System.Drawing.Point(4, 50);
        exportSettingsBibTeXUseLaTeXCheckBox.Name = "exportSettingsBibTeXUseLaTeXCheckBox";
        exportSettingsBibTeXUseLaTeXCheckBox.Size = new System.Drawing.Size(379, 19);
        exportSettingsBibTeXUseLaTeXCheckBox.TabIndex = 17;
        exportSettingsBibTeXUseLaTeXCheckBox.Text = "LaTeX-Notation verwenden";
        exportSettingsBibTeXUseLaTeXCheckBox.Enter += new System.EventHandler(Control_Enter);
        exportSettingsBibTeXUseLaTeXCheckBox.MouseEnter += new System.EventHandler(Control_Enter);
        // 
        // exportSettingsBibTeXUseBracesCheckBox
        // 
        exportSettingsBibTeXUseBracesCheckBox.Location = new System.Drawing.Point(4, 30);
        exportSettingsBibTeXUseBracesCheckBox.Name = "exportSettingsBibTeXUseBracesCheckBox";
        exportSettingsBibTeXUseBracesCheckBox.Size = new System.Drawing.Size(379, 19);
        exportSettingsBibTeXUseBracesCheckBox.TabIndex = 18;
        exportSettingsBibTeXUseBracesCheckBox.Text = "Großbuchstaben in geschweifte Klammern setzen";
        exportSettingsBibTeXUseBracesCheckBox.Enter += new System.EventHandler(Control_Enter);
        exportSettingsBibTeXUseBracesCheckBox.MouseEnter += new System.EventHandler(Control_Enter);
        // 
        // tabularDefinitionSelectionTabPage
        // 
        tabularDefinitionSelectionTabPage.Controls.Add(referenceSelectionAllRadionButton);
        tabularDefinitionSelectionTabPage.Controls.Add(referenceSelectionFilteredRadioButton);
        tabularDefinitionSelectionTabPage.Controls.Add(referenceSelectionSelectedRadioButton);
        tabularDefinitionSelectionTabPage.Location = new System.Drawing.Point(0, 0);
        tabularDefinitionSelectionTabPage.Name = "tabularDefinitionSelectionTabPage";
        tabularDefinitionSelectionTabPage.Size = new System.Drawing.Size(566, 371);
        // 
        // referenceSelectionAllRadionButton
        // 
        referenceSelectionAllRadionButton.AutoSize = true;
        referenceSelectionAllRadionButton.Checked = true;
        referenceSelectionAllRadionButton.Location = new System.Drawing.Point(0, 38);
        referenceSelectionAllRadionButton.Name = "referenceSelectionAllRadionButton";
        referenceSelectionAllRadionButton.Size = new System.Drawing.Size(180, 19);
        referenceSelectionAllRadionButton.TabIndex = 4;
        referenceSelectionAllRadionButton.TabStop = true;
        referenceSelectionAllRadionButton.Text = "Alle 41 Titel in diesem Projekt";
        referenceSelectionAllRadionButton.UseVisualStyleBackColor = true;
        referenceSelectionAllRadionButton.CheckedChanged += new System.EventHandler(referenceSelectionRadioButton_CheckedChanged);
        // 
        // referenceSelectionFilteredRadioButton
        // 
        referenceSelectionFilteredRadioButton.AutoSize = true;
        referenceSelectionFilteredRadioButton.Location = new System.Drawing.Point(0, 19);
        referenceSelectionFilteredRadioButton.Name = "referenceSelectionFilteredRadioButton";
        referenceSelectionFilteredRadioButton.Size = new System.Drawing.Size(202, 19);
        referenceSelectionFilteredRadioButton.TabIndex = 3;
        referenceSelectionFilteredRadioButton.Text = "Die 40 Titel der aktuellen Auswahl";
        referenceSelectionFilteredRadioButton.UseVisualStyleBackColor = true;
        referenceSelectionFilteredRadioButton.CheckedChanged += new System.EventHandler(referenceSelectionRadioButton_CheckedChanged);
        // 
        // referenceSelectionSelectedRadioButton
        // 
        referenceSelectionSelectedRadioButton.AutoSize = true;
        referenceSelectionSelectedRadioButton.Location = new System.Drawing.Point(0, 0);
        referenceSelectionSelectedRadioButton.Name = "referenceSelectionSelectedRadioButton";
        referenceSelectionSelectedRadioButton.Size = new System.Drawing.Size(113, 19);
        referenceSelectionSelectedRadioButton.TabIndex = 0;
        referenceSelectionSelectedRadioButton.Text = "Den aktiven Titel";
        referenceSelectionSelectedRadioButton.UseVisualStyleBackColor = true;
        referenceSelectionSelectedRadioButton.CheckedChanged += new System.EventHandler(referenceSelectionRadioButton_CheckedChanged);
        // 
        // transformerSelectionTabPage
        // 
        transformerSelectionTabPage.Controls.Add(transformerListControl1);
        transformerSelectionTabPage.Location = new System.Drawing.Point(-10000, -10000);
        transformerSelectionTabPage.Name = "transformerSelectionTabPage";
        transformerSelectionTabPage.Size = new System.Drawing.Size(566, 371);
        // 
        // transformerListControl1
        // 
        transformerListControl1.Dock = System.Windows.Forms.DockStyle.Fill;
        transformerListControl1.DrawBorder = false;
        transformerListControl1.Location = new System.Drawing.Point(0, 0);
        transformerListControl1.Name = "transformerListControl1";
        transformerListControl1.Size = new System.Drawing.Size(566, 371);
        transformerListControl1.TabIndex = 0;
        // 
        // fileSelectionTabPage
        // 
        fileSelectionTabPage.Controls.Add(exportSettingsUltraTabControl);
        fileSelectionTabPage.Controls.Add(exportToFileRadioButton);
        fileSelectionTabPage.Controls.Add(exportToClipboardRadioButton);
        fileSelectionTabPage.Controls.Add(fileSelectionDialogButton);
        fileSelectionTabPage.Controls.Add(exportFileNameTextEditor);
        fileSelectionTabPage.Location = new System.Drawing.Point(-10000, -10000);
        fileSelectionTabPage.Name = "fileSelectionTabPage";
        fileSelectionTabPage.Size = new System.Drawing.Size(566, 371);
        // 
        // exportSettingsUltraTabControl
        // 
        exportSettingsUltraTabControl.Controls.Add(ultraTabSharedControlsPage2);
        exportSettingsUltraTabControl.Controls.Add(simpleExportSettingsBibTeXTabPage);
        exportSettingsUltraTabControl.Dock = System.Windows.Forms.DockStyle.Bottom;
        exportSettingsUltraTabControl.Location = new System.Drawing.Point(0, 141);
        exportSettingsUltraTabControl.Name = "exportSettingsUltraTabControl";
        exportSettingsUltraTabControl.SharedControlsPage = ultraTabSharedControlsPage2;
        exportSettingsUltraTabControl.Size = new System.Drawing.Size(566, 230);
        exportSettingsUltraTabControl.Style = UltraTabControlStyle.Wizard;
        exportSettingsUltraTabControl.TabIndex = 11;
        ultraTab1.Key = "BibTeXExportSettingsTag";
        ultraTab1.TabPage = simpleExportSettingsBibTeXTabPage;
        ultraTab1.Text = "BibTeXExportSettingsTab";
        exportSettingsUltraTabControl.Tabs.AddRange(new UltraTab[] {
            ultraTab1});
        exportSettingsUltraTabControl.Visible = false;
        // 
        // ultraTabSharedControlsPage2
        // 
        ultraTabSharedControlsPage2.Location = new System.Drawing.Point(-10000, -10000);
        ultraTabSharedControlsPage2.Name = "ultraTabSharedControlsPage2";
        ultraTabSharedControlsPage2.Size = new System.Drawing.Size(566, 230);
        // 
        // exportToFileRadioButton
        // 
        exportToFileRadioButton.AutoEllipsis = true;
        exportToFileRadioButton.Checked = true;
        exportToFileRadioButton.Location = new System.Drawing.Point(3, 22);
        exportToFileRadioButton.Margin = new System.Windows.Forms.Padding(0, 5, 0, 0);
        exportToFileRadioButton.Name = "exportToFileRadioButton";
        exportToFileRadioButton.Size = new System.Drawing.Size(342, 19);
        exportToFileRadioButton.TabIndex = 8;
        exportToFileRadioButton.TabStop = true;
        exportToFileRadioButton.Text = "Eine Textdatei erstellen:";
        exportToFileRadioButton.CheckedChanged += new System.EventHandler(exportToFileRadioButton_CheckedChanged);
        // 
        // exportToClipboardRadioButton
        // 
        exportToClipboardRadioButton.AutoEllipsis = true;
        exportToClipboardRadioButton.Location = new System.Drawing.Point(3, 0);
        exportToClipboardRadioButton.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
        exportToClipboardRadioButton.Name = "exportToClipboardRadioButton";
        exportToClipboardRadioButton.Size = new System.Drawing.Size(342, 19);
        exportToClipboardRadioButton.TabIndex = 7;
        exportToClipboardRadioButton.Text = "Textdaten in der Zwischenablage speichern";
        // 
        // fileSelectionDialogButton
        // 
        fileSelectionDialogButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
        fileSelectionDialogButton.Location = new System.Drawing.Point(462, 105);
        fileSelectionDialogButton.Margin = new System.Windows.Forms.Padding(6, 10, 0, 0);
        fileSelectionDialogButton.Name = "fileSelectionDialogButton";
        fileSelectionDialogButton.Size = new System.Drawing.Size(100, 23);
        fileSelectionDialogButton.TabIndex = 5;
        fileSelectionDialogButton.Text = "Durchsuchen...";
        fileSelectionDialogButton.Click += new System.EventHandler(fileSelectionDialogButton_Click);
        // 
        // exportFileNameTextEditor
        // 
        exportFileNameTextEditor.AllowCut = false;
        exportFileNameTextEditor.AllowPaste = false;
        exportFileNameTextEditor.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        exportFileNameTextEditor.Location = new System.Drawing.Point(3, 51);
        exportFileNameTextEditor.Margin = new System.Windows.Forms.Padding(0, 10, 0, 0);
        exportFileNameTextEditor.Multiline = true;
        exportFileNameTextEditor.Name = "exportFileNameTextEditor";
        exportFileNameTextEditor.ReadOnly = true;
        exportFileNameTextEditor.Size = new System.Drawing.Size(559, 44);
        exportFileNameTextEditor.TabIndex = 4;
        exportFileNameTextEditor.Enter += new System.EventHandler(Control_Enter);
        exportFileNameTextEditor.MouseHover += new System.EventHandler(Control_Enter);
        // 
        // saveDataExchangePropertyTabPage
        // 
        saveDataExchangePropertyTabPage.Controls.Add(saveDataExchangePropertyNameTextEditor);
        saveDataExchangePropertyTabPage.Controls.Add(saveDataExchangePropertyYesRadioButton);
        saveDataExchangePropertyTabPage.Controls.Add(saveDataExchangePropertyNoRadioButton);
        saveDataExchangePropertyTabPage.Location = new System.Drawing.Point(-10000, -10000);
        saveDataExchangePropertyTabPage.Name = "saveDataExchangePropertyTabPage";
        saveDataExchangePropertyTabPage.Size = new System.Drawing.Size(566, 371);
        // 
        // saveDataExchangePropertyNameTextEditor
        // 
        saveDataExchangePropertyNameTextEditor.Location = new System.Drawing.Point(188, 16);
        saveDataExchangePropertyNameTextEditor.Name = "saveDataExchangePropertyNameTextEditor";
        saveDataExchangePropertyNameTextEditor.Size = new System.Drawing.Size(278, 21);
        saveDataExchangePropertyNameTextEditor.TabIndex = 2;
        saveDataExchangePropertyNameTextEditor.Enter += new System.EventHandler(saveDataExchangePropertyNameTextEditor_Enter);
        // 
        // saveDataExchangePropertyYesRadioButton
        // 
        saveDataExchangePropertyYesRadioButton.AutoSize = true;
        saveDataExchangePropertyYesRadioButton.Location = new System.Drawing.Point(0, 19);
        saveDataExchangePropertyYesRadioButton.Name = "saveDataExchangePropertyYesRadioButton";
        saveDataExchangePropertyYesRadioButton.Size = new System.Drawing.Size(141, 19);
        saveDataExchangePropertyYesRadioButton.TabIndex = 1;
        saveDataExchangePropertyYesRadioButton.Text = "Ja, unter dem Namen:";
        // 
        // saveDataExchangePropertyNoRadioButton
        // 
        saveDataExchangePropertyNoRadioButton.AutoSize = true;
        saveDataExchangePropertyNoRadioButton.Checked = true;
        saveDataExchangePropertyNoRadioButton.Location = new System.Drawing.Point(0, 0);
        saveDataExchangePropertyNoRadioButton.Name = "saveDataExchangePropertyNoRadioButton";
        saveDataExchangePropertyNoRadioButton.Size = new System.Drawing.Size(50, 19);
        saveDataExchangePropertyNoRadioButton.TabIndex = 0;
        saveDataExchangePropertyNoRadioButton.TabStop = true;
        saveDataExchangePropertyNoRadioButton.Text = "No";
        // 
        // bibTeXExportReferenceTypeMappingTabPage
        // 
        bibTeXExportReferenceTypeMappingTabPage.Location = new System.Drawing.Point(-10000, -10000);
        bibTeXExportReferenceTypeMappingTabPage.Name = "bibTeXExportReferenceTypeMappingTabPage";
        bibTeXExportReferenceTypeMappingTabPage.Size = new System.Drawing.Size(566, 371);
        // 
        // bibTeXExportFieldMappingTabPage
        // 
        bibTeXExportFieldMappingTabPage.Controls.Add(referenceTypeSelectionTextEditor);
        bibTeXExportFieldMappingTabPage.Controls.Add(fieldPanel);
        bibTeXExportFieldMappingTabPage.Controls.Add(referenceTypeLabel);
        bibTeXExportFieldMappingTabPage.Location = new System.Drawing.Point(-10000, -10000);
        bibTeXExportFieldMappingTabPage.Name = "bibTeXExportFieldMappingTabPage";
        bibTeXExportFieldMappingTabPage.Size = new System.Drawing.Size(566, 371);
        // 
        // referenceTypeSelectionTextEditor
        // 
        referenceTypeSelectionTextEditor.AllowCut = false;
        referenceTypeSelectionTextEditor.AllowPaste = false;
        referenceTypeSelectionTextEditor.AllowUndo = false;
        referenceTypeSelectionTextEditor.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        referenceTypeSelectionTextEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
        referenceTypeSelectionTextEditor.DropDownStyle = DropDownStyle.AllowFilter;
        referenceTypeSelectionTextEditor.Location = new System.Drawing.Point(184, 2);
        referenceTypeSelectionTextEditor.Name = "referenceTypeSelectionTextEditor";
        referenceTypeSelectionTextEditor.ReadOnly = true;
        referenceTypeSelectionTextEditor.SelectionMode = SelectionMode.Single;
        referenceTypeSelectionTextEditor.Size = new System.Drawing.Size(382, 21);
        referenceTypeSelectionTextEditor.TabIndex = 8;
        referenceTypeSelectionTextEditor.TextChanged += new System.EventHandler(referenceTypeSelectionTextEditor_AutoCompleted);
        // 
        // fieldPanel
        // 
        fieldPanel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        fieldPanel.AutoScroll = true;
        fieldPanel.Location = new System.Drawing.Point(0, 38);
        fieldPanel.Name = "fieldPanel";
        fieldPanel.Size = new System.Drawing.Size(566, 327);
        fieldPanel.TabIndex = 7;
        // 
        // referenceTypeLabel
        // 
        referenceTypeLabel.Location = new System.Drawing.Point(2, 3);
        referenceTypeLabel.Name = "referenceTypeLabel";
        referenceTypeLabel.Size = new System.Drawing.Size(116, 15);
        referenceTypeLabel.TabIndex = 6;
        referenceTypeLabel.Text = "Für Dokumententyp:";
        // 
        // bibTeXExportSettingsTabPage
        // 
        bibTeXExportSettingsTabPage.Controls.Add(bibTeXExportTransformerExportTaggedFieldsCheckBox);
        bibTeXExportSettingsTabPage.Controls.Add(bibTeXExportTransformerUseBibLaTeXCheckBox);
        bibTeXExportSettingsTabPage.Controls.Add(bibTeXExportTransformerMergeTitleFieldsTitleSupplementTextEditor);
        bibTeXExportSettingsTabPage.Controls.Add(mergeTitleFieldsParentReferenceCheckBox);
        bibTeXExportSettingsTabPage.Controls.Add(bibTeXExportTransformerUseUnixFormatCheckBox);
        bibTeXExportSettingsTabPage.Controls.Add(bibTeXExportTransformerMaxFieldLengthCheckBox);
        bibTeXExportSettingsTabPage.Controls.Add(bibTeXExportTransformerUseLaTeXUrlCheckBox);
        bibTeXExportSettingsTabPage.Controls.Add(bibTeXExportTransformerUseCrossRefCheckBox);
        bibTeXExportSettingsTabPage.Controls.Add(bibTeXExportTransformerTextFormatTextEditor);
        bibTeXExportSettingsTabPage.Controls.Add(bibTeXExportTransformerUseLaTeXCheckBox);
        bibTeXExportSettingsTabPage.Controls.Add(bibTeXExportTransformerMergeTitleFieldsShortTitleTextEditor);
        bibTeXExportSettingsTabPage.Controls.Add(bibTeXExportTransformerMergeTitleFieldsTitleSupplementLabel);
        bibTeXExportSettingsTabPage.Controls.Add(bibTeXExportTransformerMergeTitleFieldsShortTitleLabel);
        bibTeXExportSettingsTabPage.Controls.Add(mergeTitleFieldsTitleSupplementCheckBox);
        bibTeXExportSettingsTabPage.Controls.Add(mergeTitleFieldsShortTitleCheckBox);
        bibTeXExportSettingsTabPage.Controls.Add(bibTeXExportTransformerKeywordSplitterTextEditor);
        bibTeXExportSettingsTabPage.Controls.Add(bibTeXExportTransformerKeywordSplitterLabel);
        bibTeXExportSettingsTabPage.Controls.Add(bibTeXExportTransformerPersonSplitterTextEditor);
        bibTeXExportSettingsTabPage.Controls.Add(bibTeXExportTransformerPersonNameSplitterLabel);
        bibTeXExportSettingsTabPage.Controls.Add(bibTeXExportTransformerPersonNameSequenceLabel);
        bibTeXExportSettingsTabPage.Controls.Add(bibTeXExportTransformerFieldDelimiterTextEditor);
        bibTeXExportSettingsTabPage.Controls.Add(bibTeXExportTransformerFieldDelimiterLabel);
        bibTeXExportSettingsTabPage.Controls.Add(bibTeXExportTransformerYearTwoDigitsCheckBox);
        bibTeXExportSettingsTabPage.Controls.Add(bibTeXExportTransformerPersonNameSequenceTextEditor);
        bibTeXExportSettingsTabPage.Controls.Add(bibTeXExportTransformerTextFormatLabel);
        bibTeXExportSettingsTabPage.Controls.Add(bibTeXExportTransformerMergeTitleFieldsCheckBox);
        bibTeXExportSettingsTabPage.Controls.Add(bibTeXExportTransformerUseBracesCheckBox);
        bibTeXExportSettingsTabPage.Location = new System.Drawing.Point(-10000, -10000);
        bibTeXExportSettingsTabPage.Name = "bibTeXExportSettingsTabPage";
        bibTeXExportSettingsTabPage.Size = new System.Drawing.Size(566, 371);
        // 
        // bibTeXExportTransformerExportTaggedFieldsCheckBox
        // 
        bibTeXExportTransformerExportTaggedFieldsCheckBox.Location = new System.Drawing.Point(0, 249);
        bibTeXExportTransformerExportTaggedFieldsCheckBox.Name = "bibTeXExportTransformerExportTaggedFieldsCheckBox";
        bibTeXExportTransformerExportTaggedFieldsCheckBox.Size = new System.Drawing.Size(303, 19);
        bibTeXExportTransformerExportTaggedFieldsCheckBox.TabIndex = 39;
        bibTeXExportTransformerExportTaggedFieldsCheckBox.Text = "Formatierte Titelfelder exportieren";
        bibTeXExportTransformerExportTaggedFieldsCheckBox.Enter += new System.EventHandler(Control_Enter);
        bibTeXExportTransformerExportTaggedFieldsCheckBox.MouseEnter += new System.EventHandler(Control_Enter);
        // 
        // bibTeXExportTransformerUseBibLaTeXCheckBox
        // 
        bibTeXExportTransformerUseBibLaTeXCheckBox.Location = new System.Drawing.Point(0, 169);
        bibTeXExportTransformerUseBibLaTeXCheckBox.Name = "bibTeXExportTransformerUseBibLaTeXCheckBox";
        bibTeXExportTransformerUseBibLaTeXCheckBox.Size = new System.Drawing.Size(218, 19);
        bibTeXExportTransformerUseBibLaTeXCheckBox.TabIndex = 38;
        bibTeXExportTransformerUseBibLaTeXCheckBox.Text = "BibLaTeX-Package verwenden";
        bibTeXExportTransformerUseBibLaTeXCheckBox.Enter += new System.EventHandler(Control_Enter);
        bibTeXExportTransformerUseBibLaTeXCheckBox.MouseEnter += new System.EventHandler(Control_Enter);
        // 
        // bibTeXExportTransformerMergeTitleFieldsTitleSupplementTextEditor
        // 
        bibTeXExportTransformerMergeTitleFieldsTitleSupplementTextEditor.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        bibTeXExportTransformerMergeTitleFieldsTitleSupplementTextEditor.Label = bibTeXExportTransformerMergeTitleFieldsTitleSupplementLabel;
        bibTeXExportTransformerMergeTitleFieldsTitleSupplementTextEditor.Location = new System.Drawing.Point(315, 306);
        bibTeXExportTransformerMergeTitleFieldsTitleSupplementTextEditor.Name = "bibTeXExportTransformerMergeTitleFieldsTitleSupplementTextEditor";
        bibTeXExportTransformerMergeTitleFieldsTitleSupplementTextEditor.Size = new System.Drawing.Size(251, 21);
        bibTeXExportTransformerMergeTitleFieldsTitleSupplementTextEditor.TabIndex = 14;
        bibTeXExportTransformerMergeTitleFieldsTitleSupplementTextEditor.Enter += new System.EventHandler(Control_Enter);
        bibTeXExportTransformerMergeTitleFieldsTitleSupplementTextEditor.MouseEnter += new System.EventHandler(Control_Enter);
        // 
        // bibTeXExportTransformerMergeTitleFieldsTitleSupplementLabel
        // 
        bibTeXExportTransformerMergeTitleFieldsTitleSupplementLabel.Location = new System.Drawing.Point(137, 308);
        bibTeXExportTransformerMergeTitleFieldsTitleSupplementLabel.Name = "bibTeXExportTransformerMergeTitleFieldsTitleSupplementLabel";
        bibTeXExportTransformerMergeTitleFieldsTitleSupplementLabel.Size = new System.Drawing.Size(81, 15);
        bibTeXExportTransformerMergeTitleFieldsTitleSupplementLabel.TabIndex = 37;
        bibTeXExportTransformerMergeTitleFieldsTitleSupplementLabel.Text = "Trennzeichen:";
        // 
        // mergeTitleFieldsParentReferenceCheckBox
        // 
        mergeTitleFieldsParentReferenceCheckBox.Location = new System.Drawing.Point(15, 330);
        mergeTitleFieldsParentReferenceCheckBox.Name = "mergeTitleFieldsParentReferenceCheckBox";
        mergeTitleFieldsParentReferenceCheckBox.Size = new System.Drawing.Size(491, 19);
        mergeTitleFieldsParentReferenceCheckBox.TabIndex = 15;
        mergeTitleFieldsParentReferenceCheckBox.Text = "Titel-Felder auch beim übergeordneten Werk zusammenführen";
        mergeTitleFieldsParentReferenceCheckBox.Enter += new System.EventHandler(Control_Enter);
        mergeTitleFieldsParentReferenceCheckBox.MouseEnter += new System.EventHandler(Control_Enter);
        // 
        // bibTeXExportTransformerUseUnixFormatCheckBox
        // 
        bibTeXExportTransformerUseUnixFormatCheckBox.Location = new System.Drawing.Point(231, 149);
        bibTeXExportTransformerUseUnixFormatCheckBox.Name = "bibTeXExportTransformerUseUnixFormatCheckBox";
        bibTeXExportTransformerUseUnixFormatCheckBox.Size = new System.Drawing.Size(218, 19);
        bibTeXExportTransformerUseUnixFormatCheckBox.TabIndex = 6;
        bibTeXExportTransformerUseUnixFormatCheckBox.Text = "Im Unix-Format speichern";
        bibTeXExportTransformerUseUnixFormatCheckBox.Enter += new System.EventHandler(Control_Enter);
        bibTeXExportTransformerUseUnixFormatCheckBox.MouseEnter += new System.EventHandler(Control_Enter);
        // 
        // bibTeXExportTransformerMaxFieldLengthCheckBox
        // 
        bibTeXExportTransformerMaxFieldLengthCheckBox.Location = new System.Drawing.Point(231, 189);
        bibTeXExportTransformerMaxFieldLengthCheckBox.Name = "bibTeXExportTransformerMaxFieldLengthCheckBox";
        bibTeXExportTransformerMaxFieldLengthCheckBox.Size = new System.Drawing.Size(232, 19);
        bibTeXExportTransformerMaxFieldLengthCheckBox.TabIndex = 17;
        bibTeXExportTransformerMaxFieldLengthCheckBox.Text = "Max. Feldlänge: 1000 Zeichen";
        bibTeXExportTransformerMaxFieldLengthCheckBox.Enter += new System.EventHandler(Control_Enter);
        bibTeXExportTransformerMaxFieldLengthCheckBox.MouseEnter += new System.EventHandler(Control_Enter);
        // 
        // bibTeXExportTransformerUseLaTeXUrlCheckBox
        // 
        bibTeXExportTransformerUseLaTeXUrlCheckBox.Location = new System.Drawing.Point(231, 169);
        bibTeXExportTransformerUseLaTeXUrlCheckBox.Name = "bibTeXExportTransformerUseLaTeXUrlCheckBox";
        bibTeXExportTransformerUseLaTeXUrlCheckBox.Size = new System.Drawing.Size(232, 19);
        bibTeXExportTransformerUseLaTeXUrlCheckBox.TabIndex = 16;
        bibTeXExportTransformerUseLaTeXUrlCheckBox.Text = "URL-Package verwenden";
        bibTeXExportTransformerUseLaTeXUrlCheckBox.Enter += new System.EventHandler(Control_Enter);
        bibTeXExportTransformerUseLaTeXUrlCheckBox.MouseEnter += new System.EventHandler(Control_Enter);
        // 
        // bibTeXExportTransformerUseCrossRefCheckBox
        // 
        bibTeXExportTransformerUseCrossRefCheckBox.Location = new System.Drawing.Point(0, 189);
        bibTeXExportTransformerUseCrossRefCheckBox.Name = "bibTeXExportTransformerUseCrossRefCheckBox";
        bibTeXExportTransformerUseCrossRefCheckBox.Size = new System.Drawing.Size(218, 19);
        bibTeXExportTransformerUseCrossRefCheckBox.TabIndex = 7;
        bibTeXExportTransformerUseCrossRefCheckBox.Text = "crossref/xref verwenden";
        bibTeXExportTransformerUseCrossRefCheckBox.Enter += new System.EventHandler(Control_Enter);
        bibTeXExportTransformerUseCrossRefCheckBox.MouseEnter += new System.EventHandler(Control_Enter);
        // 
        // bibTeXExportTransformerTextFormatTextEditor
        // 
        bibTeXExportTransformerTextFormatTextEditor.AllowCut = false;
        bibTeXExportTransformerTextFormatTextEditor.AllowPaste = false;
        bibTeXExportTransformerTextFormatTextEditor.AllowUndo = false;
        bibTeXExportTransformerTextFormatTextEditor.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        bibTeXExportTransformerTextFormatTextEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
        bibTeXExportTransformerTextFormatTextEditor.DropDownStyle = DropDownStyle.AllowFilter;
        bibTeXExportTransformerTextFormatTextEditor.Label = bibTeXExportTransformerTextFormatLabel;
        bibTeXExportTransformerTextFormatTextEditor.Location = new System.Drawing.Point(231, 0);
        bibTeXExportTransformerTextFormatTextEditor.Name = "bibTeXExportTransformerTextFormatTextEditor";
        bibTeXExportTransformerTextFormatTextEditor.ReadOnly = true;
        bibTeXExportTransformerTextFormatTextEditor.SelectionMode = SelectionMode.Single;
        bibTeXExportTransformerTextFormatTextEditor.Size = new System.Drawing.Size(335, 21);
        bibTeXExportTransformerTextFormatTextEditor.TabIndex = 0;
        bibTeXExportTransformerTextFormatTextEditor.Enter += new System.EventHandler(Control_Enter);
        bibTeXExportTransformerTextFormatTextEditor.MouseEnter += new System.EventHandler(Control_Enter);
        // 
        // bibTeXExportTransformerTextFormatLabel
        // 
        bibTeXExportTransformerTextFormatLabel.Location = new System.Drawing.Point(0, 0);
        bibTeXExportTransformerTextFormatLabel.Name = "bibTeXExportTransformerTextFormatLabel";
        bibTeXExportTransformerTextFormatLabel.Size = new System.Drawing.Size(106, 15);
        bibTeXExportTransformerTextFormatLabel.TabIndex = 18;
        bibTeXExportTransformerTextFormatLabel.Text = "Zeichenkodierung:";
        // 
        // bibTeXExportTransformerUseLaTeXCheckBox
        // 
        bibTeXExportTransformerUseLaTeXCheckBox.Location = new System.Drawing.Point(0, 149);
        bibTeXExportTransformerUseLaTeXCheckBox.Name = "bibTeXExportTransformerUseLaTeXCheckBox";
        bibTeXExportTransformerUseLaTeXCheckBox.Size = new System.Drawing.Size(218, 19);
        bibTeXExportTransformerUseLaTeXCheckBox.TabIndex = 5;
        bibTeXExportTransformerUseLaTeXCheckBox.Text = "LaTeX-Notation verwenden";
        bibTeXExportTransformerUseLaTeXCheckBox.Enter += new System.EventHandler(Control_Enter);
        bibTeXExportTransformerUseLaTeXCheckBox.MouseEnter += new System.EventHandler(Control_Enter);
        // 
        // bibTeXExportTransformerMergeTitleFieldsShortTitleTextEditor
        // 
        bibTeXExportTransformerMergeTitleFieldsShortTitleTextEditor.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        bibTeXExportTransformerMergeTitleFieldsShortTitleTextEditor.Label = bibTeXExportTransformerMergeTitleFieldsShortTitleLabel;
        bibTeXExportTransformerMergeTitleFieldsShortTitleTextEditor.Location = new System.Drawing.Point(315, 286);
        bibTeXExportTransformerMergeTitleFieldsShortTitleTextEditor.Name = "bibTeXExportTransformerMergeTitleFieldsShortTitleTextEditor";
        bibTeXExportTransformerMergeTitleFieldsShortTitleTextEditor.Size = new System.Drawing.Size(251, 21);
        bibTeXExportTransformerMergeTitleFieldsShortTitleTextEditor.TabIndex = 12;
        bibTeXExportTransformerMergeTitleFieldsShortTitleTextEditor.Enter += new System.EventHandler(Control_Enter);
        bibTeXExportTransformerMergeTitleFieldsShortTitleTextEditor.MouseEnter += new System.EventHandler(Control_Enter);
        // 
        // bibTeXExportTransformerMergeTitleFieldsShortTitleLabel
        // 
        bibTeXExportTransformerMergeTitleFieldsShortTitleLabel.Location = new System.Drawing.Point(137, 288);
        bibTeXExportTransformerMergeTitleFieldsShortTitleLabel.Name = "bibTeXExportTransformerMergeTitleFieldsShortTitleLabel";
        bibTeXExportTransformerMergeTitleFieldsShortTitleLabel.Size = new System.Drawing.Size(81, 15);
        bibTeXExportTransformerMergeTitleFieldsShortTitleLabel.TabIndex = 36;
        bibTeXExportTransformerMergeTitleFieldsShortTitleLabel.Text = "Trennzeichen:";
        // 
        // mergeTitleFieldsTitleSupplementCheckBox
        // 
        mergeTitleFieldsTitleSupplementCheckBox.Location = new System.Drawing.Point(15, 307);
        mergeTitleFieldsTitleSupplementCheckBox.Name = "mergeTitleFieldsTitleSupplementCheckBox";
        mergeTitleFieldsTitleSupplementCheckBox.Size = new System.Drawing.Size(119, 19);
        mergeTitleFieldsTitleSupplementCheckBox.TabIndex = 13;
        mergeTitleFieldsTitleSupplementCheckBox.Text = "Titelzusätze";
        mergeTitleFieldsTitleSupplementCheckBox.Enter += new System.EventHandler(Control_Enter);
        mergeTitleFieldsTitleSupplementCheckBox.MouseEnter += new System.EventHandler(Control_Enter);
        // 
        // mergeTitleFieldsShortTitleCheckBox
        // 
        mergeTitleFieldsShortTitleCheckBox.Location = new System.Drawing.Point(15, 288);
        mergeTitleFieldsShortTitleCheckBox.Name = "mergeTitleFieldsShortTitleCheckBox";
        mergeTitleFieldsShortTitleCheckBox.Size = new System.Drawing.Size(125, 19);
        mergeTitleFieldsShortTitleCheckBox.TabIndex = 11;
        mergeTitleFieldsShortTitleCheckBox.Text = "Untertitel";
        mergeTitleFieldsShortTitleCheckBox.Enter += new System.EventHandler(Control_Enter);
        mergeTitleFieldsShortTitleCheckBox.MouseEnter += new System.EventHandler(Control_Enter);
        // 
        // bibTeXExportTransformerKeywordSplitterTextEditor
        // 
        bibTeXExportTransformerKeywordSplitterTextEditor.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        bibTeXExportTransformerKeywordSplitterTextEditor.Location = new System.Drawing.Point(231, 101);
        bibTeXExportTransformerKeywordSplitterTextEditor.Name = "bibTeXExportTransformerKeywordSplitterTextEditor";
        bibTeXExportTransformerKeywordSplitterTextEditor.Size = new System.Drawing.Size(335, 21);
        bibTeXExportTransformerKeywordSplitterTextEditor.TabIndex = 4;
        bibTeXExportTransformerKeywordSplitterTextEditor.Enter += new System.EventHandler(Control_Enter);
        bibTeXExportTransformerKeywordSplitterTextEditor.MouseEnter += new System.EventHandler(Control_Enter);
        // 
        // bibTeXExportTransformerKeywordSplitterLabel
        // 
        bibTeXExportTransformerKeywordSplitterLabel.Location = new System.Drawing.Point(0, 102);
        bibTeXExportTransformerKeywordSplitterLabel.Name = "bibTeXExportTransformerKeywordSplitterLabel";
        bibTeXExportTransformerKeywordSplitterLabel.Size = new System.Drawing.Size(155, 15);
        bibTeXExportTransformerKeywordSplitterLabel.TabIndex = 29;
        bibTeXExportTransformerKeywordSplitterLabel.Text = "Schlagwörter-Trennzeichen:";
        // 
        // bibTeXExportTransformerPersonSplitterTextEditor
        // 
        bibTeXExportTransformerPersonSplitterTextEditor.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        bibTeXExportTransformerPersonSplitterTextEditor.Label = bibTeXExportTransformerPersonNameSplitterLabel;
        bibTeXExportTransformerPersonSplitterTextEditor.Location = new System.Drawing.Point(231, 71);
        bibTeXExportTransformerPersonSplitterTextEditor.Margin = new System.Windows.Forms.Padding(10);
        bibTeXExportTransformerPersonSplitterTextEditor.Name = "bibTeXExportTransformerPersonSplitterTextEditor";
        bibTeXExportTransformerPersonSplitterTextEditor.Size = new System.Drawing.Size(335, 21);
        bibTeXExportTransformerPersonSplitterTextEditor.TabIndex = 3;
        bibTeXExportTransformerPersonSplitterTextEditor.Enter += new System.EventHandler(Control_Enter);
        bibTeXExportTransformerPersonSplitterTextEditor.MouseEnter += new System.EventHandler(Control_Enter);
        // 
        // bibTeXExportTransformerPersonNameSplitterLabel
        // 
        bibTeXExportTransformerPersonNameSplitterLabel.Location = new System.Drawing.Point(-1, 73);
        bibTeXExportTransformerPersonNameSplitterLabel.Name = "bibTeXExportTransformerPersonNameSplitterLabel";
        bibTeXExportTransformerPersonNameSplitterLabel.Size = new System.Drawing.Size(135, 15);
        bibTeXExportTransformerPersonNameSplitterLabel.TabIndex = 26;
        bibTeXExportTransformerPersonNameSplitterLabel.Text = "Personen-Trennzeichen:";
        // 
        // bibTeXExportTransformerPersonNameSequenceLabel
        // 
        bibTeXExportTransformerPersonNameSequenceLabel.Location = new System.Drawing.Point(0, 53);
        bibTeXExportTransformerPersonNameSequenceLabel.Name = "bibTeXExportTransformerPersonNameSequenceLabel";
        bibTeXExportTransformerPersonNameSequenceLabel.Size = new System.Drawing.Size(182, 15);
        bibTeXExportTransformerPersonNameSequenceLabel.TabIndex = 23;
        bibTeXExportTransformerPersonNameSequenceLabel.Text = "Reihenfolge der Personennamen:";
        // 
        // bibTeXExportTransformerFieldDelimiterTextEditor
        // 
        bibTeXExportTransformerFieldDelimiterTextEditor.AllowCut = false;
        bibTeXExportTransformerFieldDelimiterTextEditor.AllowPaste = false;
        bibTeXExportTransformerFieldDelimiterTextEditor.AllowUndo = false;
        bibTeXExportTransformerFieldDelimiterTextEditor.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        bibTeXExportTransformerFieldDelimiterTextEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
        bibTeXExportTransformerFieldDelimiterTextEditor.DropDownStyle = DropDownStyle.AllowFilter;
        bibTeXExportTransformerFieldDelimiterTextEditor.Label = bibTeXExportTransformerFieldDelimiterLabel;
        bibTeXExportTransformerFieldDelimiterTextEditor.Location = new System.Drawing.Point(231, 20);
        bibTeXExportTransformerFieldDelimiterTextEditor.Name = "bibTeXExportTransformerFieldDelimiterTextEditor";
        bibTeXExportTransformerFieldDelimiterTextEditor.ReadOnly = true;
        bibTeXExportTransformerFieldDelimiterTextEditor.SelectionMode = SelectionMode.Single;
        bibTeXExportTransformerFieldDelimiterTextEditor.Size = new System.Drawing.Size(335, 21);
        bibTeXExportTransformerFieldDelimiterTextEditor.TabIndex = 1;
        bibTeXExportTransformerFieldDelimiterTextEditor.Enter += new System.EventHandler(Control_Enter);
        bibTeXExportTransformerFieldDelimiterTextEditor.MouseEnter += new System.EventHandler(Control_Enter);
        // 
        // bibTeXExportTransformerFieldDelimiterLabel
        // 
        bibTeXExportTransformerFieldDelimiterLabel.Location = new System.Drawing.Point(0, 22);
        bibTeXExportTransformerFieldDelimiterLabel.Name = "bibTeXExportTransformerFieldDelimiterLabel";
        bibTeXExportTransformerFieldDelimiterLabel.Size = new System.Drawing.Size(108, 15);
        bibTeXExportTransformerFieldDelimiterLabel.TabIndex = 20;
        bibTeXExportTransformerFieldDelimiterLabel.Text = "Feld-Trennzeichen:";
        // 
        // bibTeXExportTransformerYearTwoDigitsCheckBox
        // 
        bibTeXExportTransformerYearTwoDigitsCheckBox.Location = new System.Drawing.Point(0, 209);
        bibTeXExportTransformerYearTwoDigitsCheckBox.Name = "bibTeXExportTransformerYearTwoDigitsCheckBox";
        bibTeXExportTransformerYearTwoDigitsCheckBox.Size = new System.Drawing.Size(218, 19);
        bibTeXExportTransformerYearTwoDigitsCheckBox.TabIndex = 8;
        bibTeXExportTransformerYearTwoDigitsCheckBox.Text = "Jahr zweistellig";
        bibTeXExportTransformerYearTwoDigitsCheckBox.Enter += new System.EventHandler(Control_Enter);
        bibTeXExportTransformerYearTwoDigitsCheckBox.MouseEnter += new System.EventHandler(Control_Enter);
        // 
        // bibTeXExportTransformerPersonNameSequenceTextEditor
        // 
        bibTeXExportTransformerPersonNameSequenceTextEditor.AllowCut = false;
        bibTeXExportTransformerPersonNameSequenceTextEditor.AllowPaste = false;
        bibTeXExportTransformerPersonNameSequenceTextEditor.AllowUndo = false;
        bibTeXExportTransformerPersonNameSequenceTextEditor.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        bibTeXExportTransformerPersonNameSequenceTextEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
        bibTeXExportTransformerPersonNameSequenceTextEditor.DropDownStyle = DropDownStyle.AllowFilter;
        bibTeXExportTransformerPersonNameSequenceTextEditor.Label = bibTeXExportTransformerPersonNameSequenceLabel;
        bibTeXExportTransformerPersonNameSequenceTextEditor.Location = new System.Drawing.Point(231, 51);
        bibTeXExportTransformerPersonNameSequenceTextEditor.Margin = new System.Windows.Forms.Padding(10);
        bibTeXExportTransformerPersonNameSequenceTextEditor.Name = "bibTeXExportTransformerPersonNameSequenceTextEditor";
        bibTeXExportTransformerPersonNameSequenceTextEditor.ReadOnly = true;
        bibTeXExportTransformerPersonNameSequenceTextEditor.SelectionMode = SelectionMode.Single;
        bibTeXExportTransformerPersonNameSequenceTextEditor.Size = new System.Drawing.Size(335, 21);
        bibTeXExportTransformerPersonNameSequenceTextEditor.TabIndex = 2;
        bibTeXExportTransformerPersonNameSequenceTextEditor.Enter += new System.EventHandler(Control_Enter);
        bibTeXExportTransformerPersonNameSequenceTextEditor.MouseEnter += new System.EventHandler(Control_Enter);
        // 
        // bibTeXExportTransformerMergeTitleFieldsCheckBox
        // 
        bibTeXExportTransformerMergeTitleFieldsCheckBox.Location = new System.Drawing.Point(0, 269);
        bibTeXExportTransformerMergeTitleFieldsCheckBox.Name = "bibTeXExportTransformerMergeTitleFieldsCheckBox";
        bibTeXExportTransformerMergeTitleFieldsCheckBox.Size = new System.Drawing.Size(236, 19);
        bibTeXExportTransformerMergeTitleFieldsCheckBox.TabIndex = 10;
        bibTeXExportTransformerMergeTitleFieldsCheckBox.Text = "Titel-Felder zusammenführen";
        bibTeXExportTransformerMergeTitleFieldsCheckBox.CheckedChanged += new System.EventHandler(bibTeXExportTransformerMergeTitleFieldsCheckBox_CheckedChanged);
        bibTeXExportTransformerMergeTitleFieldsCheckBox.Enter += new System.EventHandler(Control_Enter);
        bibTeXExportTransformerMergeTitleFieldsCheckBox.MouseEnter += new System.EventHandler(Control_Enter);
        // 
        // bibTeXExportTransformerUseBracesCheckBox
        // 
        bibTeXExportTransformerUseBracesCheckBox.Location = new System.Drawing.Point(0, 229);
        bibTeXExportTransformerUseBracesCheckBox.Name = "bibTeXExportTransformerUseBracesCheckBox";
        bibTeXExportTransformerUseBracesCheckBox.Size = new System.Drawing.Size(464, 19);
        bibTeXExportTransformerUseBracesCheckBox.TabIndex = 9;
        bibTeXExportTransformerUseBracesCheckBox.Text = "Großbuchstaben in geschweifte Klammern setzen";
        bibTeXExportTransformerUseBracesCheckBox.Enter += new System.EventHandler(Control_Enter);
        bibTeXExportTransformerUseBracesCheckBox.MouseEnter += new System.EventHandler(Control_Enter);
        // 
        // bibTeXExportSaveTransformerTabTabPage
        // 
        bibTeXExportSaveTransformerTabTabPage.Controls.Add(bibTeXExportTransformerHelpContextTextEditor);
        bibTeXExportSaveTransformerTabTabPage.Controls.Add(customTransformerHelpContextLabel);
        bibTeXExportSaveTransformerTabTabPage.Controls.Add(bibTeXExportTransformerNameTextEditor);
        bibTeXExportSaveTransformerTabTabPage.Controls.Add(bibTeXExportTransformerSaveYesRadioButton);
        bibTeXExportSaveTransformerTabTabPage.Controls.Add(bibTeXExportTransformerSaveNoRadioButton);
        bibTeXExportSaveTransformerTabTabPage.Location = new System.Drawing.Point(-10000, -10000);
        bibTeXExportSaveTransformerTabTabPage.Name = "bibTeXExportSaveTransformerTabTabPage";
        bibTeXExportSaveTransformerTabTabPage.Size = new System.Drawing.Size(566, 371);
        // 
        // bibTeXExportTransformerHelpContextTextEditor
        // 
        bibTeXExportTransformerHelpContextTextEditor.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        bibTeXExportTransformerHelpContextTextEditor.Location = new System.Drawing.Point(1, 76);
        bibTeXExportTransformerHelpContextTextEditor.Multiline = true;
        bibTeXExportTransformerHelpContextTextEditor.Name = "bibTeXExportTransformerHelpContextTextEditor";
        bibTeXExportTransformerHelpContextTextEditor.Size = new System.Drawing.Size(564, 290);
        bibTeXExportTransformerHelpContextTextEditor.TabIndex = 8;
        // 
        // customTransformerHelpContextLabel
        // 
        customTransformerHelpContextLabel.Location = new System.Drawing.Point(1, 55);
        customTransformerHelpContextLabel.Name = "customTransformerHelpContextLabel";
        customTransformerHelpContextLabel.Size = new System.Drawing.Size(54, 15);
        customTransformerHelpContextLabel.TabIndex = 7;
        customTransformerHelpContextLabel.Text = "Hilfetext:";
        // 
        // bibTeXExportTransformerNameTextEditor
        // 
        bibTeXExportTransformerNameTextEditor.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        bibTeXExportTransformerNameTextEditor.Location = new System.Drawing.Point(188, 23);
        bibTeXExportTransformerNameTextEditor.Name = "bibTeXExportTransformerNameTextEditor";
        bibTeXExportTransformerNameTextEditor.Size = new System.Drawing.Size(377, 21);
        bibTeXExportTransformerNameTextEditor.TabIndex = 6;
        // 
        // bibTeXExportTransformerSaveYesRadioButton
        // 
        bibTeXExportTransformerSaveYesRadioButton.AutoEllipsis = true;
        bibTeXExportTransformerSaveYesRadioButton.Checked = true;
        bibTeXExportTransformerSaveYesRadioButton.Location = new System.Drawing.Point(1, 23);
        bibTeXExportTransformerSaveYesRadioButton.Margin = new System.Windows.Forms.Padding(0, 5, 0, 0);
        bibTeXExportTransformerSaveYesRadioButton.Name = "bibTeXExportTransformerSaveYesRadioButton";
        bibTeXExportTransformerSaveYesRadioButton.Size = new System.Drawing.Size(171, 17);
        bibTeXExportTransformerSaveYesRadioButton.TabIndex = 4;
        bibTeXExportTransformerSaveYesRadioButton.TabStop = true;
        bibTeXExportTransformerSaveYesRadioButton.Text = "Ja, unter dem Namen:";
        // 
        // bibTeXExportTransformerSaveNoRadioButton
        // 
        bibTeXExportTransformerSaveNoRadioButton.AutoEllipsis = true;
        bibTeXExportTransformerSaveNoRadioButton.Location = new System.Drawing.Point(1, 1);
        bibTeXExportTransformerSaveNoRadioButton.Name = "bibTeXExportTransformerSaveNoRadioButton";
        bibTeXExportTransformerSaveNoRadioButton.Size = new System.Drawing.Size(154, 17);
        bibTeXExportTransformerSaveNoRadioButton.TabIndex = 5;
        bibTeXExportTransformerSaveNoRadioButton.Text = "No";
        // 
        // onlineExportCredentialsTabPage
        // 
        onlineExportCredentialsTabPage.Controls.Add(saveExportCredentialsCheckBox);
        onlineExportCredentialsTabPage.Controls.Add(onlineExportGroupTextEditor);
        onlineExportCredentialsTabPage.Controls.Add(onlineExportPasswordTextEditor);
        onlineExportCredentialsTabPage.Controls.Add(onlineExportUsernameTextEditor);
        onlineExportCredentialsTabPage.Controls.Add(onlineExportGroupLabel);
        onlineExportCredentialsTabPage.Controls.Add(onlineExportPasswordLabel);
        onlineExportCredentialsTabPage.Controls.Add(onlineExportUsernameLabel);
        onlineExportCredentialsTabPage.Location = new System.Drawing.Point(-10000, -10000);
        onlineExportCredentialsTabPage.Name = "onlineExportCredentialsTabPage";
        onlineExportCredentialsTabPage.Size = new System.Drawing.Size(566, 371);
        // 
        // saveExportCredentialsCheckBox
        // 
        saveExportCredentialsCheckBox.AutoSize = true;
        saveExportCredentialsCheckBox.Location = new System.Drawing.Point(169, 72);
        saveExportCredentialsCheckBox.Name = "saveExportCredentialsCheckBox";
        saveExportCredentialsCheckBox.Size = new System.Drawing.Size(156, 19);
        saveExportCredentialsCheckBox.TabIndex = 6;
        saveExportCredentialsCheckBox.Text = "Zugangsdaten speichern";
        saveExportCredentialsCheckBox.UseVisualStyleBackColor = true;
        // 
        // onlineExportGroupTextEditor
        // 
        onlineExportGroupTextEditor.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        onlineExportGroupTextEditor.Label = onlineExportGroupLabel;
        onlineExportGroupTextEditor.Location = new System.Drawing.Point(169, 48);
        onlineExportGroupTextEditor.Name = "onlineExportGroupTextEditor";
        onlineExportGroupTextEditor.Size = new System.Drawing.Size(397, 21);
        onlineExportGroupTextEditor.TabIndex = 5;
        // 
        // onlineExportGroupLabel
        // 
        onlineExportGroupLabel.Location = new System.Drawing.Point(0, 42);
        onlineExportGroupLabel.Name = "onlineExportGroupLabel";
        onlineExportGroupLabel.Size = new System.Drawing.Size(49, 15);
        onlineExportGroupLabel.TabIndex = 2;
        onlineExportGroupLabel.Text = "Gruppe:";
        // 
        // onlineExportPasswordTextEditor
        // 
        onlineExportPasswordTextEditor.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        onlineExportPasswordTextEditor.Label = onlineExportPasswordLabel;
        onlineExportPasswordTextEditor.Location = new System.Drawing.Point(169, 28);
        onlineExportPasswordTextEditor.Name = "onlineExportPasswordTextEditor";
        onlineExportPasswordTextEditor.PasswordChar = '*';
        onlineExportPasswordTextEditor.Size = new System.Drawing.Size(397, 21);
        onlineExportPasswordTextEditor.TabIndex = 4;
        // 
        // onlineExportPasswordLabel
        // 
        onlineExportPasswordLabel.Location = new System.Drawing.Point(0, 22);
        onlineExportPasswordLabel.Name = "onlineExportPasswordLabel";
        onlineExportPasswordLabel.Size = new System.Drawing.Size(57, 15);
        onlineExportPasswordLabel.TabIndex = 1;
        onlineExportPasswordLabel.Text = "Passwort:";
        // 
        // onlineExportUsernameTextEditor
        // 
        onlineExportUsernameTextEditor.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        onlineExportUsernameTextEditor.Label = onlineExportUsernameLabel;
        onlineExportUsernameTextEditor.Location = new System.Drawing.Point(169, 8);
        onlineExportUsernameTextEditor.Name = "onlineExportUsernameTextEditor";
        onlineExportUsernameTextEditor.Size = new System.Drawing.Size(397, 21);
        onlineExportUsernameTextEditor.TabIndex = 3;
        // 
        // onlineExportUsernameLabel
        // 
        onlineExportUsernameLabel.Location = new System.Drawing.Point(0, 2);
        onlineExportUsernameLabel.Name = "onlineExportUsernameLabel";
        onlineExportUsernameLabel.Size = new System.Drawing.Size(86, 15);
        onlineExportUsernameLabel.TabIndex = 0;
        onlineExportUsernameLabel.Text = "Benutzername:";
        // 
        // ultraTabSharedControlsPage1
        // 
        ultraTabSharedControlsPage1.Location = new System.Drawing.Point(0, 0);
        ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
        ultraTabSharedControlsPage1.Size = new System.Drawing.Size(200, 100);
        // 
        // cancelledButton
        // 
        cancelledButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
        cancelledButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        cancelledButton.Location = new System.Drawing.Point(499, 441);
        cancelledButton.Name = "cancelledButton";
        cancelledButton.Size = new System.Drawing.Size(85, 23);
        cancelledButton.TabIndex = 1;
        cancelledButton.Text = "Cancel";
        // 
        // leftPanel
        // 
        leftPanel.Controls.Add(backButton);
        leftPanel.Controls.Add(nextButton);
        leftPanel.Controls.Add(cancelledButton);
        leftPanel.Controls.Add(titleLabel);
        leftPanel.Controls.Add(mainTabControl);
        leftPanel.Dock = System.Windows.Forms.DockStyle.Fill;
        leftPanel.Location = new System.Drawing.Point(0, 0);
        leftPanel.Margin = new System.Windows.Forms.Padding(0);
        leftPanel.Name = "leftPanel";
        leftPanel.Padding = new System.Windows.Forms.Padding(20, 20, 20, 10);
        leftPanel.Size = new System.Drawing.Size(604, 474);
        leftPanel.TabIndex = 8;
        // 
        // backButton
        // 
        var appearance17 = new Infragistics.Win.Appearance();
        appearance17.Image = Properties.Resources.ArrowBlueLeft;
        appearance17.ImageHAlign = Infragistics.Win.HAlign.Left;
        backButton.Appearance = appearance17;
        backButton.Location = new System.Drawing.Point(317, 441);
        backButton.Margin = new System.Windows.Forms.Padding(6, 0, 0, 0);
        backButton.Name = "backButton";
        backButton.Size = new System.Drawing.Size(85, 23);
        backButton.TabIndex = 2;
        backButton.Text = "Zurück";
        backButton.Click += new System.EventHandler(backButton_Click);
        // 
        // nextButton
        // 
        var appearance18 = new Infragistics.Win.Appearance();
        appearance18.Image = Properties.Resources.ArrowBlueRight;
        appearance18.ImageHAlign = Infragistics.Win.HAlign.Right;
        nextButton.Appearance = appearance18;
        nextButton.Location = new System.Drawing.Point(408, 441);
        nextButton.Margin = new System.Windows.Forms.Padding(6, 0, 0, 0);
        nextButton.Name = "nextButton";
        nextButton.Size = new System.Drawing.Size(85, 23);
        nextButton.TabIndex = 0;
        nextButton.Text = "Next";
        nextButton.Click += new System.EventHandler(nextButton_Click);
        // 
        // titleLabel
        // 
        titleLabel.Location = new System.Drawing.Point(20, 20);
        titleLabel.Name = "titleLabel";
        titleLabel.Size = new System.Drawing.Size(421, 21);
        titleLabel.Style = LabelStyle.Dialog;
        titleLabel.TabIndex = 0;
        titleLabel.Text = "Aus welcher Quelle stammen die zu importierenden Daten?";
        // 
        // mainTabControl
        // 
        mainTabControl.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        mainTabControl.Controls.Add(tabularDefinitionSelectionTabShared);
        mainTabControl.Controls.Add(tabularDefinitionSelectionTabPage);
        mainTabControl.Controls.Add(transformerSelectionTabPage);
        mainTabControl.Controls.Add(fileSelectionTabPage);
        mainTabControl.Controls.Add(saveDataExchangePropertyTabPage);
        mainTabControl.Controls.Add(bibTeXExportReferenceTypeMappingTabPage);
        mainTabControl.Controls.Add(bibTeXExportFieldMappingTabPage);
        mainTabControl.Controls.Add(bibTeXExportSettingsTabPage);
        mainTabControl.Controls.Add(bibTeXExportSaveTransformerTabTabPage);
        mainTabControl.Controls.Add(onlineExportCredentialsTabPage);
        mainTabControl.Location = new System.Drawing.Point(20, 60);
        mainTabControl.Margin = new System.Windows.Forms.Padding(0, 10, 0, 10);
        mainTabControl.Name = "mainTabControl";
        mainTabControl.SharedControlsPage = tabularDefinitionSelectionTabShared;
        mainTabControl.Size = new System.Drawing.Size(566, 371);
        mainTabControl.Style = UltraTabControlStyle.Wizard;
        mainTabControl.TabIndex = 0;
        ultraTab2.Key = "ReferenceSelectionTab";
        ultraTab2.TabPage = tabularDefinitionSelectionTabPage;
        ultraTab2.Text = "ReferenceSelectionTab";
        ultraTab3.Key = "TransformerSelectionTab";
        ultraTab3.TabPage = transformerSelectionTabPage;
        ultraTab3.Text = "TransformerSelectionTab";
        ultraTab4.Key = "FileSelectionTab";
        ultraTab4.TabPage = fileSelectionTabPage;
        ultraTab4.Text = "FileSelectionTab";
        ultraTab5.Key = "SaveDataExchangePropertyTab";
        ultraTab5.TabPage = saveDataExchangePropertyTabPage;
        ultraTab5.Text = "SaveDataExchangePropertyTab";
        ultraTab6.Key = "BibTeXExportReferenceTypeMappingTab";
        ultraTab6.TabPage = bibTeXExportReferenceTypeMappingTabPage;
        ultraTab6.Text = "BibTeXExportReferenceTypeMappingTab";
        ultraTab7.Key = "BibTeXExportFieldMappingTab";
        ultraTab7.TabPage = bibTeXExportFieldMappingTabPage;
        ultraTab7.Text = "BibTeXExportFieldMappingTab";
        ultraTab8.Key = "BibTeXExportSettingsTab";
        ultraTab8.TabPage = bibTeXExportSettingsTabPage;
        ultraTab8.Text = "BibTeXExportSettingsTab";
        ultraTab9.Key = "BibTeXExportSaveTransformerTab";
        ultraTab9.TabPage = bibTeXExportSaveTransformerTabTabPage;
        ultraTab9.Text = "BibTeXExportSaveTransformerTab";
        ultraTab10.Key = "OnlineExportCredentialsTab";
        ultraTab10.TabPage = onlineExportCredentialsTabPage;
        ultraTab10.Text = "OnlineExportCredentialsTab";
        mainTabControl.Tabs.AddRange(new UltraTab[] {
            ultraTab2,
            ultraTab3,
            ultraTab4,
            ultraTab5,
            ultraTab6,
            ultraTab7,
            ultraTab8,
            ultraTab9,
            ultraTab10});
        // 
        // tabularDefinitionSelectionTabShared
        // 
        tabularDefinitionSelectionTabShared.Location = new System.Drawing.Point(-10000, -10000);
        tabularDefinitionSelectionTabShared.Margin = new System.Windows.Forms.Padding(0);
        tabularDefinitionSelectionTabShared.Name = "tabularDefinitionSelectionTabShared";
        tabularDefinitionSelectionTabShared.Size = new System.Drawing.Size(566, 371);
        // 
        // helpBox
        // 
        helpBox.Dock = System.Windows.Forms.DockStyle.Right;
        helpBox.Enabled = false;
        helpBox.Location = new System.Drawing.Point(604, 0);
        helpBox.Margin = new System.Windows.Forms.Padding(0);
        helpBox.Name = "helpBox";
        helpBox.Size = new System.Drawing.Size(200, 474);
        helpBox.TabIndex = 7;
        helpBox.TabStop = true;
        // 
        // ExportWizardDialog
        // 
        CancelButton = cancelledButton;
        ClientSize = new System.Drawing.Size(804, 474);
        Controls.Add(leftPanel);
        Controls.Add(helpBox);
        FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
        MaximizeBox = false;
        MinimizeBox = false;
        MinimumSize = new System.Drawing.Size(750, 500);
        Name = "ExportWizardDialog";
        StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        Text = "ExportWizardDialog";
        simpleExportSettingsBibTeXTabPage.ResumeLayout(false);
        simpleExportSettingsBibTeXTabPage.PerformLayout();
        tabularDefinitionSelectionTabPage.ResumeLayout(false);
        tabularDefinitionSelectionTabPage.PerformLayout();
        transformerSelectionTabPage.ResumeLayout(false);
        fileSelectionTabPage.ResumeLayout(false);
        (exportSettingsUltraTabControl as System.ComponentModel.ISupportInitialize).EndInit();
        exportSettingsUltraTabControl.ResumeLayout(false);
        saveDataExchangePropertyTabPage.ResumeLayout(false);
        saveDataExchangePropertyTabPage.PerformLayout();
        bibTeXExportFieldMappingTabPage.ResumeLayout(false);
        bibTeXExportFieldMappingTabPage.PerformLayout();
        bibTeXExportSettingsTabPage.ResumeLayout(false);
        bibTeXExportSettingsTabPage.PerformLayout();
        bibTeXExportSaveTransformerTabTabPage.ResumeLayout(false);
        bibTeXExportSaveTransformerTabTabPage.PerformLayout();
        onlineExportCredentialsTabPage.ResumeLayout(false);
        onlineExportCredentialsTabPage.PerformLayout();
        leftPanel.ResumeLayout(false);
        leftPanel.PerformLayout();
        (mainTabControl as System.ComponentModel.ISupportInitialize).EndInit();
        mainTabControl.ResumeLayout(false);
        ResumeLayout(false);
    }
    #endregion
}
