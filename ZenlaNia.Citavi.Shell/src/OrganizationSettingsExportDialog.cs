using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Shell.Controls.Help;
using ZenlaNia.Citavi.Settings;
using Microsoft.WindowsAPICodePack.Dialogs;
using ZenlaNia.Controls;
using ControlTexts = ZenlaNia.Resources.ControlTexts;

namespace ZenlaNia.Citavi.Shell;

public class OrganizationSettingsExportDialog : FormBase
{
    #region Members

    private int _currentPage = 1;
    internal bool IsSqlServerOrganizationSettingExport;

    private CitaviHelpBox helpBox;
    private System.Windows.Forms.Panel paddingPanel;
    private ZenlaNia.Controls.TabControl mainTabControl;
    private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage sharedControlsPage;
    private Infragistics.Win.UltraWinTabControl.UltraTabPageControl descriptionPageControl;
    private ZenlaNia.Controls.Label title1Label;
    private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl4;
    private ZenlaNia.Controls.Label title5Label;
    private ZenlaNia.Controls.CheckBox exportFileTransformerCheckBox;
    private ZenlaNia.Controls.CheckBox exportIsbnTransformerCheckBox;
    private ZenlaNia.Controls.CheckBox exportOnlineTransformerCheckBox;
    private ZenlaNia.Controls.CheckBox exportOpenUrlCheckBox;
    private ZenlaNia.Controls.Button browseButton;
    private ZenlaNia.Controls.TextEditor fileNameEditor;
    private System.Windows.Forms.Panel panel1;
    private ZenlaNia.Controls.Button cancelledButton;
    private ZenlaNia.Controls.ImageButton nextButton;
    private ZenlaNia.Controls.ImageButton backButton;
    private ZenlaNia.Controls.CheckBox exportCitationStyleCheckBox;
    private ZenlaNia.Controls.CheckBox exportLocationTransformerCheckBox;
    private ZenlaNia.Controls.CheckBox exportExportTransfromerCheckBox;
    private ZenlaNia.Controls.CheckBox exportRSSFeedsCheckBox;
    private Infragistics.Win.UltraWinTabControl.UltraTabPageControl sqlServerAdminUltraTabPageControl;
    private ZenlaNia.Controls.Label adminTitleLabel;
    private ZenlaNia.Controls.Label createOrUpdateOrganisationSettingLinkLabel;
    private ZenlaNia.Controls.FormattedLinkLabel adminDescriptionLabel;
    private ZenlaNia.Controls.Label sharedCitationStylesFolderLabel;
    private ZenlaNia.Controls.TextEditor sharedCitationStylesFolderEditor;
    private ZenlaNia.Controls.Button sharedCitationStylesBrowseButton;
    private System.Windows.Forms.Panel adminExportSettingsPanel;
    private System.Windows.Forms.Panel existingOrganizationSettingPanel;
    private ZenlaNia.Controls.Label settingsUpdatedOnLabel;
    private ZenlaNia.Controls.Label deleteSqlServerOrganisationSettingLabel;
    private ZenlaNia.Controls.Label activeOrganizationSettingTitleLabel;

    #endregion

    internal OrganizationSettingsExportDialog(Form owner) : base(owner)
    {
        InitializeComponent();
    }
    #region Methodes

    protected override void ChangeColorScheme(ZenlaNia.Drawing.ColorScheme colorScheme)
    {
        fileNameEditor.BackColor = colorScheme.ReadOnly;
        helpBox.ChangeColorScheme(colorScheme);
        base.ChangeColorScheme(colorScheme);
    }
    #endregion

    #region Override Methodes
    protected override void OnLoad(EventArgs e)
    {
        if (IsSqlServerOrganizationSettingExport)
        {
            adminExportSettingsPanel.Visible = true;
            _currentPage = 3;
        }

        RefreshPage();
        base.OnLoad(e);
    }

    protected override void OnKeyDown(KeyEventArgs e)
    {
        if (e.Handled)
        {
            base.OnKeyDown(e);
            return;
        }

        switch (e.KeyCode)
        {
            case Keys.F12:
                if (e.Control && !e.Shift)
                {
                    e.Handled = true;
                    helpBox?.PerformCommand("Info", null);
                }
                else if (e.Control && e.Shift)
                {
                    e.Handled = true;
                    helpBox?.PerformCommand("Edit", null);
                }
                break;
        }

        base.OnKeyDown(e);
    }

    private void Export()
    {
        try
        {
            var options = new Settings.SettingsImportExportOptions();
            options.IsbnTransformerFavorites = exportIsbnTransformerCheckBox.Checked;
            options.OpenUrl = exportOpenUrlCheckBox.Checked;
            options.OnlineTransformerFavorites = exportOnlineTransformerCheckBox.Checked;
            options.ImportTransformerFavorites = exportFileTransformerCheckBox.Checked;
            options.ExportTransformerFavorites = exportExportTransfromerCheckBox.Checked;
            options.SharedCitationStylesFolder = !string.IsNullOrWhiteSpace(sharedCitationStylesFolderEditor.Text);
            options.SharedCitationStylesFolderPath = sharedCitationStylesFolderEditor.Text;
            options.LocationTransformerFavorites = exportLocationTransformerCheckBox.Checked;
            options.CitationStyles = exportCitationStyleCheckBox.Checked;
            options.RSSFeeds = exportRSSFeedsCheckBox.Checked;

            if (IsSqlServerOrganizationSettingExport)
            {
                options.OnlineTransformerCredentials = true;
                options.AccountKey = DbServerSettings.RequestKey.ToString();

                using (var stream = new MemoryStream())
                {
                    Program.Engine.Settings.Export(options, stream);
                    stream.Seek(0, SeekOrigin.Begin);
                    using (var streamReader = new StreamReader(stream))
                    {
                        var xml = streamReader.ReadToEnd();
                        if (string.IsNullOrEmpty(DbServerSettings.OrganizationSettingKey))
                            DbServerSettings.OrganizationSettingKey = Guid.NewGuid().ToString();
                        DbServerSettings.OrganizationSettingXml = xml;
                        DbServerSettings.OrganizationSettingUpdatedOn = DateTime.UtcNow;
                    }
                }
            }
            else
            {
                Program.Engine.Settings.Export(options, fileNameEditor.Text);
                
            }

            MessageBox.Show(this, Resources.Strings.CitaviSettingsExportOK, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            this.DialogResult = DialogResult.OK;
        }
        catch (Exception exception)
        {
            Telemetry.TrackException(exception, SeverityLevel.Warning, ExceptionFlow.Eat);
            MessageBox.Show(Resources.Strings.ExportFailed, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            _currentPage = 2;
            RefreshPage();
        }
    }
    public override void Localize()
    {
        this.LocalizeControls(
            backButton,
            cancelledButton,
            browseButton,
            nextButton,
            title1Label,
            title5Label,
            sharedCitationStylesFolderLabel,
            adminTitleLabel,
            activeOrganizationSettingTitleLabel,
            deleteSqlServerOrganisationSettingLabel
        );
        adminDescriptionLabel.Value = ControlTexts.OrganizationSettingsExportDialog_adminDescriptionLabel;
        exportOpenUrlCheckBox.Text = ControlTexts.OptionsImportExportDialog_exportOpenUrlCheckBox;
        exportOnlineTransformerCheckBox.Text = ControlTexts.OptionsImportExportDialog_exportRetrievalDefinitionCheckBox;
        exportIsbnTransformerCheckBox.Text = ControlTexts.OptionsImportExportDialog_exportRetrievalDefinitionIsbnCheckBox;
        exportFileTransformerCheckBox.Text = ControlTexts.OptionsImportExportDialog_exportTagDefinitionCheckBox;
        exportExportTransfromerCheckBox.Text = ControlTexts.OptionsImportExportDialog_exportExportFilterCheckBox;
        exportLocationTransformerCheckBox.Text = ControlTexts.OptionsImportExportDialog_exportTransformerLocationCheckBox;
        exportCitationStyleCheckBox.Text = ControlTexts.OptionsImportExportDialog_exportCitationStyleCheckBox;
        exportRSSFeedsCheckBox.Text = ControlTexts.OrganizationSettingsAdminDialog_exportRSSFeedsCheckBox;
        if (Owner is ProjectShellForm shellForm)
        {
            ColorScheme = shellForm.ColorScheme;
        }
        else
        {
            ColorScheme = Drawing.ColorSchemes.Blue;
        }
        base.Localize();
        if (IsSqlServerOrganizationSettingExport)
        {
            this.Text = ControlTexts.OrganizationSettingsExportDialog_adminTitleLabel;
        }
    }

    protected override void UpdateGui()
    {
        backButton.Enabled = IsSqlServerOrganizationSettingExport && _currentPage < 3 || (!IsSqlServerOrganizationSettingExport && _currentPage > 1);
        backButton.Visible = (_currentPage < 3);
        nextButton.Visible = !(_currentPage == 3);
        switch (_currentPage)
        {
            case 1:
                nextButton.Enabled = fileNameEditor.TextLength > 0;
                break;

            case 2:
                nextButton.Enabled = exportOpenUrlCheckBox.Checked ||
                                     exportIsbnTransformerCheckBox.Checked ||
                                     exportOnlineTransformerCheckBox.Checked ||
                                     exportFileTransformerCheckBox.Checked ||
                                     exportExportTransfromerCheckBox.Checked ||
                                     exportCitationStyleCheckBox.Checked ||
                                     exportRSSFeedsCheckBox.Checked ||
                                     exportLocationTransformerCheckBox.Checked;
                break;
        }

        base.UpdateGui();
    }

    private void RefreshPage()
    {
        try
        {
            this.BeginUpdate();
            switch (_currentPage)
            {
                case 1:
                    helpBox.ShowHelp(HelpContext.OrganizationSettingsExportFile);
                    break;

                case 2:
                    helpBox.ShowHelp(HelpContext.OrganizationSettingsExportSelection);
                    break;

                case 3:
                    helpBox.ShowHelp(HelpContext.OrganizationSettingsExportSqlServer);
                    if (DbServerSettings.OrganizationSettingUpdatedOn != DateTime.MinValue)
                    {
                        createOrUpdateOrganisationSettingLinkLabel.Text = ControlTexts.OrganizationSettingsExportDialog_updateOrganisationSettingLinkLabel;
                        settingsUpdatedOnLabel.Text = string.Format(ControlTexts.OrganizationSettingsExportDialog_settingsUpdatedOnLabel, DbServerSettings.OrganizationSettingUpdatedOn.ToLocalTime().ToString());
                        existingOrganizationSettingPanel.Visible = true;
                    }
                    else
                    {
                        createOrUpdateOrganisationSettingLinkLabel.Text = ControlTexts.OrganizationSettingsExportDialog_newOrganisationSettingLinkLabel;
                        existingOrganizationSettingPanel.Visible = false;
                    }
                    break;
                case 4:
                    Export();
                    return;
            }
            mainTabControl.SelectedTab = mainTabControl.Tabs[_currentPage - 1];
        }
        finally
        {
            this.EndUpdate();
        }
    }
    #endregion

    #region EventHandler
    private void backButton_Click(object sender, EventArgs e)
    {
        if (IsSqlServerOrganizationSettingExport && _currentPage == 2) _currentPage = 3;
        else _currentPage--;
        RefreshPage();
    }

    private void browseButton_Click(object sender, EventArgs e)
    {
        try
        {
            using (System.Windows.Forms.SaveFileDialog dialog = new System.Windows.Forms.SaveFileDialog())
            {
                dialog.Filter = Resources.FileDialogFilters.CitaviSettings;
                dialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    fileNameEditor.Text = dialog.FileName;
                }
            }
        }
        finally
        {
            this.Refresh();
        }
    }
        private void Control_Enter(object sender, EventArgs e)
    {
        if (sender == exportOpenUrlCheckBox)
        {
            helpBox.ShowHelp(HelpContext.OrganizationSettingsExportOpenUrl);
        }
        else if (sender == exportOnlineTransformerCheckBox)
        {
            helpBox.ShowHelp(HelpContext.OrganizationSettingsExportOnlineTransformer);
        }
        else if (sender == exportIsbnTransformerCheckBox)
        {
            helpBox.ShowHelp(HelpContext.OrganizationSettingsExportIsbnTransformer);
        }
        else if (sender == exportFileTransformerCheckBox)
        {
            helpBox.ShowHelp(HelpContext.OrganizationSettingsExportImportTransformer);
        }
        else if (sender == exportExportTransfromerCheckBox)
        {
            helpBox.ShowHelp(HelpContext.OrganizationSettingsExportExportTransformer);
        }
        else if (sender == exportCitationStyleCheckBox)
        {
            helpBox.ShowHelp(HelpContext.OrganizationSettingsExportCitationStyles);
        }
        else if (sender == exportLocationTransformerCheckBox)
        {
            helpBox.ShowHelp(HelpContext.OrganizationSettingsExportLocationTransformer);
        }
        else if (sender == exportRSSFeedsCheckBox)
        {
            helpBox.ShowHelp(HelpContext.OrganizationSettingsExportRssFeeds);
        }
        else if (sender == sharedCitationStylesFolderEditor || sender == sharedCitationStylesBrowseButton || sender == sharedCitationStylesFolderLabel)
        {
            helpBox.ShowHelp(HelpContext.OrganizationSettingsExportSharedCitationStylesFolder);
        }
    }

    private void deleteSqlServerOrganisationSettingLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {

        if (MessageBox.Show(this, Resources.Strings.DeleteOrganizationSetting, ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
        {
            DbServerSettings.OrganizationSettingUpdatedOn = DateTime.MinValue;
            DbServerSettings.OrganizationSettingXml = string.Empty;
            createOrUpdateOrganisationSettingLinkLabel.Text = ControlTexts.OrganizationSettingsExportDialog_newOrganisationSettingLinkLabel;
            existingOrganizationSettingPanel.Visible = false;
        }
    }

    private void fileExportLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
        _currentPage = 1;
        RefreshPage();
    }

    private void nextButton_Click(object sender, EventArgs e)
    {
        _currentPage += 1;
        if (_currentPage == 3) _currentPage = 4;
        RefreshPage();
    }

    private void newOrganisationSettingLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
        _currentPage = 2;
        RefreshPage();
    }

    private void sharedCitationStylesBrowseButton_Click(object sender, EventArgs e)
    {
        using (CommonOpenFileDialog fileDialog = new CommonOpenFileDialog())
        {
            fileDialog.IsFolderPicker = true;
            if (fileDialog.ShowDialog(this.Handle) == CommonFileDialogResult.Ok)
            {
                sharedCitationStylesFolderEditor.Text = fileDialog.FileName;
            }
        }
    }
        #endregion

    #region Windows Form Designer generated code

    [System.CodeDom.Compiler.GeneratedCode("Windows Forms Designer", "2010")]
    private void InitializeComponent()
    {
        Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
        Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
        Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
        Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
        Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
        Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
        Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
        Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
        Infragistics.Win.UltraWinTabControl.UltraTab ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();
        Infragistics.Win.UltraWinTabControl.UltraTab ultraTab2 = new Infragistics.Win.UltraWinTabControl.UltraTab();
        Infragistics.Win.UltraWinTabControl.UltraTab ultraTab3 = new Infragistics.Win.UltraWinTabControl.UltraTab();
        this.descriptionPageControl = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
        this.browseButton = new ZenlaNia.Controls.Button();
        this.fileNameEditor = new ZenlaNia.Controls.TextEditor();
        this.title1Label = new ZenlaNia.Controls.Label();
        this.ultraTabPageControl4 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
        this.adminExportSettingsPanel = new System.Windows.Forms.Panel();
        this.sharedCitationStylesFolderLabel = new ZenlaNia.Controls.Label();
        this.sharedCitationStylesBrowseButton = new ZenlaNia.Controls.Button();
        this.sharedCitationStylesFolderEditor = new ZenlaNia.Controls.TextEditor();
        this.exportRSSFeedsCheckBox = new ZenlaNia.Controls.CheckBox();
        this.exportExportTransfromerCheckBox = new ZenlaNia.Controls.CheckBox();
        this.exportCitationStyleCheckBox = new ZenlaNia.Controls.CheckBox();
        this.exportLocationTransformerCheckBox = new ZenlaNia.Controls.CheckBox();
        this.title5Label = new ZenlaNia.Controls.Label();
        this.exportOnlineTransformerCheckBox = new ZenlaNia.Controls.CheckBox();
        this.exportIsbnTransformerCheckBox = new ZenlaNia.Controls.CheckBox();
        this.exportFileTransformerCheckBox = new ZenlaNia.Controls.CheckBox();
        this.exportOpenUrlCheckBox = new ZenlaNia.Controls.CheckBox();
        this.sqlServerAdminUltraTabPageControl = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
        this.existingOrganizationSettingPanel = new System.Windows.Forms.Panel();
        this.settingsUpdatedOnLabel = new ZenlaNia.Controls.Label();
        this.deleteSqlServerOrganisationSettingLabel = new ZenlaNia.Controls.Label();
        this.activeOrganizationSettingTitleLabel = new ZenlaNia.Controls.Label();
        this.createOrUpdateOrganisationSettingLinkLabel = new ZenlaNia.Controls.Label();
        this.adminDescriptionLabel = new ZenlaNia.Controls.FormattedLinkLabel();
        this.adminTitleLabel = new ZenlaNia.Controls.Label();
        this.paddingPanel = new System.Windows.Forms.Panel();
        this.panel1 = new System.Windows.Forms.Panel();
        this.nextButton = new ZenlaNia.Controls.ImageButton();
        this.backButton = new ZenlaNia.Controls.ImageButton();
        this.mainTabControl = new ZenlaNia.Controls.TabControl();
        this.sharedControlsPage = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
        this.cancelledButton = new ZenlaNia.Controls.Button();
        this.helpBox = new CitaviHelpBox();
        this.descriptionPageControl.SuspendLayout();
        this.ultraTabPageControl4.SuspendLayout();
        this.adminExportSettingsPanel.SuspendLayout();
        this.sqlServerAdminUltraTabPageControl.SuspendLayout();
        this.existingOrganizationSettingPanel.SuspendLayout();
        this.paddingPanel.SuspendLayout();
        this.panel1.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.mainTabControl)).BeginInit();
        this.mainTabControl.SuspendLayout();
        this.SuspendLayout();
        // 
        // descriptionPageControl
        // 
        this.descriptionPageControl.Controls.Add(this.browseButton);
        this.descriptionPageControl.Controls.Add(this.fileNameEditor);
        this.descriptionPageControl.Controls.Add(this.title1Label);
        this.descriptionPageControl.Location = new System.Drawing.Point(-10000, -10000);
        this.descriptionPageControl.Name = "descriptionPageControl";
        this.descriptionPageControl.Size = new System.Drawing.Size(454, 348);
        // 
        // browseButton
        // 
        this.browseButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
        this.browseButton.Location = new System.Drawing.Point(339, 75);
        this.browseButton.Margin = new System.Windows.Forms.Padding(6, 5, 0, 0);
        this.browseButton.Name = "browseButton";
        this.browseButton.Size = new System.Drawing.Size(115, 23);
        this.browseButton.TabIndex = 5;
        this.browseButton.Tag = "";
        this.browseButton.Text = "Durchsuchen...";
        this.browseButton.Click += new System.EventHandler(this.browseButton_Click);
        // 
        // fileNameEditor
        // 
        this.fileNameEditor.AllowCut = false;
        this.fileNameEditor.AllowPaste = false;
        this.fileNameEditor.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        this.fileNameEditor.BackColor = System.Drawing.SystemColors.ControlLight;
        this.fileNameEditor.Location = new System.Drawing.Point(0, 49);
        this.fileNameEditor.Margin = new System.Windows.Forms.Padding(0, 20, 0, 0);
        this.fileNameEditor.Multiline = true;
        this.fileNameEditor.Name = "fileNameEditor";
        this.fileNameEditor.ReadOnly = true;
        this.fileNameEditor.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
        this.fileNameEditor.Size = new System.Drawing.Size(454, 21);
        this.fileNameEditor.TabIndex = 4;
        // 
        // title1Label
        // 
        this.title1Label.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        this.title1Label.Location = new System.Drawing.Point(-4, 0);
        this.title1Label.Name = "title1Label";
        this.title1Label.Size = new System.Drawing.Size(367, 19);
        this.title1Label.Style = ZenlaNia.Controls.LabelStyle.Title;
        this.title1Label.TabIndex = 0;
        this.title1Label.Text = "In welche Datei möchten Sie die Einstellungen exportieren?";
        // 
        // ultraTabPageControl4
        // 
        this.ultraTabPageControl4.Controls.Add(this.adminExportSettingsPanel);
        this.ultraTabPageControl4.Controls.Add(this.exportRSSFeedsCheckBox);
        this.ultraTabPageControl4.Controls.Add(this.exportExportTransfromerCheckBox);
        this.ultraTabPageControl4.Controls.Add(this.exportCitationStyleCheckBox);
        this.ultraTabPageControl4.Controls.Add(this.exportLocationTransformerCheckBox);
        this.ultraTabPageControl4.Controls.Add(this.title5Label);
        this.ultraTabPageControl4.Controls.Add(this.exportOnlineTransformerCheckBox);
        this.ultraTabPageControl4.Controls.Add(this.exportIsbnTransformerCheckBox);
        this.ultraTabPageControl4.Controls.Add(this.exportFileTransformerCheckBox);
        this.ultraTabPageControl4.Controls.Add(this.exportOpenUrlCheckBox);
        this.ultraTabPageControl4.Location = new System.Drawing.Point(0, 0);
        this.ultraTabPageControl4.Name = "ultraTabPageControl4";
        this.ultraTabPageControl4.Size = new System.Drawing.Size(454, 348);
        // 
        // adminExportSettingsPanel
        // 
        this.adminExportSettingsPanel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        this.adminExportSettingsPanel.Controls.Add(this.sharedCitationStylesFolderLabel);
        this.adminExportSettingsPanel.Controls.Add(this.sharedCitationStylesBrowseButton);
        this.adminExportSettingsPanel.Controls.Add(this.sharedCitationStylesFolderEditor);
        this.adminExportSettingsPanel.Location = new System.Drawing.Point(0, 237);
        this.adminExportSettingsPanel.Margin = new System.Windows.Forms.Padding(3, 10, 3, 3);
        this.adminExportSettingsPanel.Name = "adminExportSettingsPanel";
        this.adminExportSettingsPanel.Size = new System.Drawing.Size(454, 103);
        this.adminExportSettingsPanel.TabIndex = 23;
        // 
        // sharedCitationStylesFolderLabel
        // 
        this.sharedCitationStylesFolderLabel.Location = new System.Drawing.Point(-4, 0);
        this.sharedCitationStylesFolderLabel.Margin = new System.Windows.Forms.Padding(0, 5, 0, 0);
        this.sharedCitationStylesFolderLabel.Name = "sharedCitationStylesFolderLabel";
        this.sharedCitationStylesFolderLabel.Size = new System.Drawing.Size(243, 15);
        this.sharedCitationStylesFolderLabel.TabIndex = 0;
        this.sharedCitationStylesFolderLabel.Text = "Ordner für organisationsinterne Zitationsstile";
        this.sharedCitationStylesFolderLabel.Enter += new System.EventHandler(this.Control_Enter);
        this.sharedCitationStylesFolderLabel.MouseEnter += new System.EventHandler(this.Control_Enter);
        // 
        // sharedCitationStylesBrowseButton
        // 
        this.sharedCitationStylesBrowseButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
        this.sharedCitationStylesBrowseButton.Location = new System.Drawing.Point(429, 18);
        this.sharedCitationStylesBrowseButton.Margin = new System.Windows.Forms.Padding(6, 5, 0, 0);
        this.sharedCitationStylesBrowseButton.Name = "sharedCitationStylesBrowseButton";
        this.sharedCitationStylesBrowseButton.Size = new System.Drawing.Size(25, 23);
        this.sharedCitationStylesBrowseButton.TabIndex = 2;
        this.sharedCitationStylesBrowseButton.Tag = "";
        this.sharedCitationStylesBrowseButton.Text = "...";
        this.sharedCitationStylesBrowseButton.Click += new System.EventHandler(this.sharedCitationStylesBrowseButton_Click);
        this.sharedCitationStylesBrowseButton.Enter += new System.EventHandler(this.Control_Enter);
        this.sharedCitationStylesBrowseButton.MouseEnter += new System.EventHandler(this.Control_Enter);
        // 
        // sharedCitationStylesFolderEditor
        // 
        this.sharedCitationStylesFolderEditor.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        this.sharedCitationStylesFolderEditor.Location = new System.Drawing.Point(0, 20);
        this.sharedCitationStylesFolderEditor.Margin = new System.Windows.Forms.Padding(0, 5, 0, 0);
        this.sharedCitationStylesFolderEditor.Name = "sharedCitationStylesFolderEditor";
        this.sharedCitationStylesFolderEditor.Size = new System.Drawing.Size(423, 21);
        this.sharedCitationStylesFolderEditor.TabIndex = 1;
        this.sharedCitationStylesFolderEditor.Enter += new System.EventHandler(this.Control_Enter);
        this.sharedCitationStylesFolderEditor.MouseEnter += new System.EventHandler(this.Control_Enter);
        // 
        // exportRSSFeedsCheckBox
        // 
        this.exportRSSFeedsCheckBox.AutoSize = true;
        this.exportRSSFeedsCheckBox.Checked = true;
        this.exportRSSFeedsCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
        this.exportRSSFeedsCheckBox.Location = new System.Drawing.Point(0, 164);
        this.exportRSSFeedsCheckBox.Name = "exportRSSFeedsCheckBox";
        this.exportRSSFeedsCheckBox.Size = new System.Drawing.Size(80, 19);
        this.exportRSSFeedsCheckBox.TabIndex = 8;
        this.exportRSSFeedsCheckBox.Text = "RSS-Feeds";
        this.exportRSSFeedsCheckBox.Enter += new System.EventHandler(this.Control_Enter);
        this.exportRSSFeedsCheckBox.MouseEnter += new System.EventHandler(this.Control_Enter);
        // 
        // exportExportTransfromerCheckBox
        // 
        this.exportExportTransfromerCheckBox.AutoSize = true;
        this.exportExportTransfromerCheckBox.Checked = true;
        this.exportExportTransfromerCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
        this.exportExportTransfromerCheckBox.Location = new System.Drawing.Point(0, 122);
        this.exportExportTransfromerCheckBox.Name = "exportExportTransfromerCheckBox";
        this.exportExportTransfromerCheckBox.Size = new System.Drawing.Size(83, 19);
        this.exportExportTransfromerCheckBox.TabIndex = 4;
        this.exportExportTransfromerCheckBox.Text = "Exportfilter";
        this.exportExportTransfromerCheckBox.UseVisualStyleBackColor = true;
        this.exportExportTransfromerCheckBox.Enter += new System.EventHandler(this.Control_Enter);
        this.exportExportTransfromerCheckBox.MouseEnter += new System.EventHandler(this.Control_Enter);
        // 
        // exportCitationStyleCheckBox
        // 
        this.exportCitationStyleCheckBox.AutoSize = true;
        this.exportCitationStyleCheckBox.Checked = true;
        this.exportCitationStyleCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
        this.exportCitationStyleCheckBox.Location = new System.Drawing.Point(0, 185);
        this.exportCitationStyleCheckBox.Name = "exportCitationStyleCheckBox";
        this.exportCitationStyleCheckBox.Size = new System.Drawing.Size(93, 19);
        this.exportCitationStyleCheckBox.TabIndex = 9;
        this.exportCitationStyleCheckBox.Text = "Zitationsstile";
        this.exportCitationStyleCheckBox.Enter += new System.EventHandler(this.Control_Enter);
        this.exportCitationStyleCheckBox.MouseEnter += new System.EventHandler(this.Control_Enter);
        // 
        // exportLocationTransformerCheckBox
        // 
        this.exportLocationTransformerCheckBox.AutoSize = true;
        this.exportLocationTransformerCheckBox.Checked = true;
        this.exportLocationTransformerCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
        this.exportLocationTransformerCheckBox.Location = new System.Drawing.Point(0, 81);
        this.exportLocationTransformerCheckBox.Name = "exportLocationTransformerCheckBox";
        this.exportLocationTransformerCheckBox.Size = new System.Drawing.Size(212, 19);
        this.exportLocationTransformerCheckBox.TabIndex = 2;
        this.exportLocationTransformerCheckBox.Text = "Datenbanken für die Standortsuche";
        this.exportLocationTransformerCheckBox.Enter += new System.EventHandler(this.Control_Enter);
        this.exportLocationTransformerCheckBox.MouseEnter += new System.EventHandler(this.Control_Enter);
        // 
        // title5Label
        // 
        this.title5Label.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        this.title5Label.Location = new System.Drawing.Point(-4, 0);
        this.title5Label.Margin = new System.Windows.Forms.Padding(0);
        this.title5Label.Name = "title5Label";
        this.title5Label.Size = new System.Drawing.Size(296, 19);
        this.title5Label.Style = ZenlaNia.Controls.LabelStyle.Title;
        this.title5Label.TabIndex = 0;
        this.title5Label.Text = "Welche Einstellungen möchten Sie exportieren?";
        // 
        // exportOnlineTransformerCheckBox
        // 
        this.exportOnlineTransformerCheckBox.AutoSize = true;
        this.exportOnlineTransformerCheckBox.Checked = true;
        this.exportOnlineTransformerCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
        this.exportOnlineTransformerCheckBox.Location = new System.Drawing.Point(0, 39);
        this.exportOnlineTransformerCheckBox.Margin = new System.Windows.Forms.Padding(0, 20, 0, 1);
        this.exportOnlineTransformerCheckBox.Name = "exportOnlineTransformerCheckBox";
        this.exportOnlineTransformerCheckBox.Size = new System.Drawing.Size(231, 19);
        this.exportOnlineTransformerCheckBox.TabIndex = 0;
        this.exportOnlineTransformerCheckBox.Text = "Datenbanken für die Online-Recherche";
        this.exportOnlineTransformerCheckBox.Enter += new System.EventHandler(this.Control_Enter);
        this.exportOnlineTransformerCheckBox.MouseEnter += new System.EventHandler(this.Control_Enter);
        // 
        // exportIsbnTransformerCheckBox
        // 
        this.exportIsbnTransformerCheckBox.AutoSize = true;
        this.exportIsbnTransformerCheckBox.Checked = true;
        this.exportIsbnTransformerCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
        this.exportIsbnTransformerCheckBox.Location = new System.Drawing.Point(0, 60);
        this.exportIsbnTransformerCheckBox.Name = "exportIsbnTransformerCheckBox";
        this.exportIsbnTransformerCheckBox.Size = new System.Drawing.Size(224, 19);
        this.exportIsbnTransformerCheckBox.TabIndex = 1;
        this.exportIsbnTransformerCheckBox.Text = "Datenbanken für den ISBN-Download";
        this.exportIsbnTransformerCheckBox.Enter += new System.EventHandler(this.Control_Enter);
        this.exportIsbnTransformerCheckBox.MouseEnter += new System.EventHandler(this.Control_Enter);
        // 
        // exportFileTransformerCheckBox
        // 
        this.exportFileTransformerCheckBox.AutoSize = true;
        this.exportFileTransformerCheckBox.Checked = true;
        this.exportFileTransformerCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
        this.exportFileTransformerCheckBox.Location = new System.Drawing.Point(0, 101);
        this.exportFileTransformerCheckBox.Name = "exportFileTransformerCheckBox";
        this.exportFileTransformerCheckBox.Size = new System.Drawing.Size(86, 19);
        this.exportFileTransformerCheckBox.TabIndex = 3;
        this.exportFileTransformerCheckBox.Text = "Importfilter";
        this.exportFileTransformerCheckBox.Enter += new System.EventHandler(this.Control_Enter);
        this.exportFileTransformerCheckBox.MouseEnter += new System.EventHandler(this.Control_Enter);
        // 
        // exportOpenUrlCheckBox
        // 
        this.exportOpenUrlCheckBox.AutoSize = true;
        this.exportOpenUrlCheckBox.Checked = true;
        this.exportOpenUrlCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
        this.exportOpenUrlCheckBox.Location = new System.Drawing.Point(0, 143);
        this.exportOpenUrlCheckBox.Name = "exportOpenUrlCheckBox";
        this.exportOpenUrlCheckBox.Size = new System.Drawing.Size(246, 19);
        this.exportOpenUrlCheckBox.TabIndex = 5;
        this.exportOpenUrlCheckBox.Text = "Einstellungen für Verfügbarkeitsrecherche";
        this.exportOpenUrlCheckBox.Enter += new System.EventHandler(this.Control_Enter);
        this.exportOpenUrlCheckBox.MouseEnter += new System.EventHandler(this.Control_Enter);
        // 
        // sqlServerAdminUltraTabPageControl
        // 
        this.sqlServerAdminUltraTabPageControl.Controls.Add(this.existingOrganizationSettingPanel);
        this.sqlServerAdminUltraTabPageControl.Controls.Add(this.createOrUpdateOrganisationSettingLinkLabel);
        this.sqlServerAdminUltraTabPageControl.Controls.Add(this.adminDescriptionLabel);
        this.sqlServerAdminUltraTabPageControl.Controls.Add(this.adminTitleLabel);
        this.sqlServerAdminUltraTabPageControl.Location = new System.Drawing.Point(-10000, -10000);
        this.sqlServerAdminUltraTabPageControl.Name = "sqlServerAdminUltraTabPageControl";
        this.sqlServerAdminUltraTabPageControl.Size = new System.Drawing.Size(454, 348);
        // 
        // existingOrganizationSettingPanel
        // 
        this.existingOrganizationSettingPanel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        this.existingOrganizationSettingPanel.Controls.Add(this.settingsUpdatedOnLabel);
        this.existingOrganizationSettingPanel.Controls.Add(this.deleteSqlServerOrganisationSettingLabel);
        this.existingOrganizationSettingPanel.Controls.Add(this.activeOrganizationSettingTitleLabel);
        this.existingOrganizationSettingPanel.Location = new System.Drawing.Point(-4, 168);
        this.existingOrganizationSettingPanel.Margin = new System.Windows.Forms.Padding(3, 50, 3, 3);
        this.existingOrganizationSettingPanel.Name = "existingOrganizationSettingPanel";
        this.existingOrganizationSettingPanel.Size = new System.Drawing.Size(454, 177);
        this.existingOrganizationSettingPanel.TabIndex = 13;
        this.existingOrganizationSettingPanel.Visible = false;
        // 
        // settingsUpdatedOnLabel
        // 
        this.settingsUpdatedOnLabel.AutoSize = false;
        this.settingsUpdatedOnLabel.ForeColor = System.Drawing.Color.Black;
        this.settingsUpdatedOnLabel.Location = new System.Drawing.Point(1, 29);
        this.settingsUpdatedOnLabel.Margin = new System.Windows.Forms.Padding(0, 10, 5, 0);
        this.settingsUpdatedOnLabel.Name = "settingsUpdatedOnLabel";
        this.settingsUpdatedOnLabel.Size = new System.Drawing.Size(453, 19);
        this.settingsUpdatedOnLabel.TabIndex = 15;
        this.settingsUpdatedOnLabel.Text = "Geändert am:";
        // 
        // deleteSqlServerOrganisationSettingLabel
        // 
        this.deleteSqlServerOrganisationSettingLabel.Location = new System.Drawing.Point(1, 58);
        this.deleteSqlServerOrganisationSettingLabel.Margin = new System.Windows.Forms.Padding(0, 10, 5, 0);
        this.deleteSqlServerOrganisationSettingLabel.Name = "deleteSqlServerOrganisationSettingLabel";
        this.deleteSqlServerOrganisationSettingLabel.Size = new System.Drawing.Size(191, 15);
        this.deleteSqlServerOrganisationSettingLabel.Style = ZenlaNia.Controls.LabelStyle.Link;
        this.deleteSqlServerOrganisationSettingLabel.TabIndex = 14;
        this.deleteSqlServerOrganisationSettingLabel.TabStop = true;
        this.deleteSqlServerOrganisationSettingLabel.Text = "Organisationseinstellung löschen...";
        this.deleteSqlServerOrganisationSettingLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.deleteSqlServerOrganisationSettingLabel_LinkClicked);
        // 
        // activeOrganizationSettingTitleLabel
        // 
        this.activeOrganizationSettingTitleLabel.AutoSize = false;
        this.activeOrganizationSettingTitleLabel.Location = new System.Drawing.Point(1, 0);
        this.activeOrganizationSettingTitleLabel.Name = "activeOrganizationSettingTitleLabel";
        this.activeOrganizationSettingTitleLabel.Size = new System.Drawing.Size(454, 19);
        this.activeOrganizationSettingTitleLabel.TabIndex = 13;
        this.activeOrganizationSettingTitleLabel.Text = "Aktuelle Organisationseinstellung:";
        // 
        // createOrUpdateOrganisationSettingLinkLabel
        // 
        this.createOrUpdateOrganisationSettingLinkLabel.Location = new System.Drawing.Point(-3, 125);
        this.createOrUpdateOrganisationSettingLinkLabel.Margin = new System.Windows.Forms.Padding(0, 5, 5, 0);
        this.createOrUpdateOrganisationSettingLinkLabel.Name = "createOrUpdateOrganisationSettingLinkLabel";
        this.createOrUpdateOrganisationSettingLinkLabel.Size = new System.Drawing.Size(194, 15);
        this.createOrUpdateOrganisationSettingLinkLabel.Style = ZenlaNia.Controls.LabelStyle.Link;
        this.createOrUpdateOrganisationSettingLinkLabel.TabIndex = 9;
        this.createOrUpdateOrganisationSettingLinkLabel.TabStop = true;
        this.createOrUpdateOrganisationSettingLinkLabel.Text = "Organisationseinstellung erstellen...";
        this.createOrUpdateOrganisationSettingLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.newOrganisationSettingLinkLabel_LinkClicked);
        // 
        // adminDescriptionLabel
        // 
        appearance1.FontData.UnderlineAsString = "True";
        this.adminDescriptionLabel.ActiveLinkAppearance = appearance1;
        appearance2.FontData.UnderlineAsString = "True";
        this.adminDescriptionLabel.HotTrackLinkAppearance = appearance2;
        appearance3.FontData.UnderlineAsString = "False";
        appearance3.ForeColor = System.Drawing.Color.FromArgb(0, 102, 204);
        this.adminDescriptionLabel.LinkAppearance = appearance3;
        this.adminDescriptionLabel.Location = new System.Drawing.Point(-2, 49);
        this.adminDescriptionLabel.Margin = new System.Windows.Forms.Padding(0, 20, 5, 0);
        this.adminDescriptionLabel.Name = "adminDescriptionLabel";
        this.adminDescriptionLabel.Size = new System.Drawing.Size(449, 71);
        this.adminDescriptionLabel.TabIndex = 7;
        this.adminDescriptionLabel.TabStop = true;
        this.adminDescriptionLabel.Value = new Infragistics.Win.FormattedLinkLabel.ParsedFormattedTextValue("Sie können einige Optionen von Citavi zentral festlegen. Exportieren Sie diese Einstellungen unter dem Namen &quot;AdminSettings.csd&quot; in den &quot;bin&quot;-Ordner Ihrer Citavi-Installation.");
        appearance4.ForeColor = System.Drawing.Color.FromArgb(0, 102, 204);
        this.adminDescriptionLabel.VisitedLinkAppearance = appearance4;
        // 
        // adminTitleLabel
        // 
        this.adminTitleLabel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        this.adminTitleLabel.Location = new System.Drawing.Point(-4, 0);
        this.adminTitleLabel.Name = "adminTitleLabel";
        this.adminTitleLabel.Size = new System.Drawing.Size(223, 19);
        this.adminTitleLabel.Style = ZenlaNia.Controls.LabelStyle.Title;
        this.adminTitleLabel.TabIndex = 6;
        this.adminTitleLabel.Text = "Organisationseinstellung verwalten";
        // 
        // paddingPanel
        // 
        this.paddingPanel.Controls.Add(this.panel1);
        this.paddingPanel.Dock = System.Windows.Forms.DockStyle.Fill;
        this.paddingPanel.Location = new System.Drawing.Point(0, 0);
        this.paddingPanel.Margin = new System.Windows.Forms.Padding(0);
        this.paddingPanel.Name = "paddingPanel";
        this.paddingPanel.Padding = new System.Windows.Forms.Padding(20, 20, 20, 10);
        this.paddingPanel.Size = new System.Drawing.Size(494, 418);
        this.paddingPanel.TabIndex = 0;
        // 
        // panel1
        // 
        this.panel1.Controls.Add(this.nextButton);
        this.panel1.Controls.Add(this.backButton);
        this.panel1.Controls.Add(this.mainTabControl);
        this.panel1.Controls.Add(this.cancelledButton);
        this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
        this.panel1.Location = new System.Drawing.Point(20, 20);
        this.panel1.Name = "panel1";
        this.panel1.Padding = new System.Windows.Forms.Padding(0, 0, 0, 40);
        this.panel1.Size = new System.Drawing.Size(454, 388);
        this.panel1.TabIndex = 3;
        // 
        // nextButton
        // 
        this.nextButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
        this.nextButton.Location = new System.Drawing.Point(278, 363);
        this.nextButton.Name = "nextButton";
        this.nextButton.Size = new System.Drawing.Size(85, 23);
        this.nextButton.TabIndex = 1;
        this.nextButton.Text = "Next";
        this.nextButton.Visible = false;
        this.nextButton.Click += new System.EventHandler(this.nextButton_Click);
        // 
        // backButton
        // 
        this.backButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
        this.backButton.Location = new System.Drawing.Point(187, 363);
        this.backButton.Name = "backButton";
        this.backButton.Size = new System.Drawing.Size(85, 23);
        this.backButton.TabIndex = 0;
        this.backButton.Text = "Zurück";
        this.backButton.Visible = false;
        this.backButton.Click += new System.EventHandler(this.backButton_Click);
        // 
        // mainTabControl
        // 
        appearance5.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
        appearance5.BorderColor = System.Drawing.Color.FromArgb(176, 180, 176);
        appearance5.ForeColor = System.Drawing.Color.FromArgb(75, 75, 75);
        this.mainTabControl.Appearance = appearance5;
        appearance6.BackColor = System.Drawing.Color.White;
        appearance6.BackGradientStyle = Infragistics.Win.GradientStyle.None;
        this.mainTabControl.ClientAreaAppearance = appearance6;
        this.mainTabControl.Controls.Add(this.sharedControlsPage);
        this.mainTabControl.Controls.Add(this.descriptionPageControl);
        this.mainTabControl.Controls.Add(this.ultraTabPageControl4);
        this.mainTabControl.Controls.Add(this.sqlServerAdminUltraTabPageControl);
        this.mainTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
        this.mainTabControl.InterRowSpacing = new Infragistics.Win.DefaultableInteger(0);
        this.mainTabControl.InterTabSpacing = new Infragistics.Win.DefaultableInteger(0);
        this.mainTabControl.Location = new System.Drawing.Point(0, 0);
        this.mainTabControl.Margin = new System.Windows.Forms.Padding(0);
        this.mainTabControl.Name = "mainTabControl";
        appearance7.BackColor = System.Drawing.Color.White;
        appearance7.BackGradientStyle = Infragistics.Win.GradientStyle.None;
        appearance7.ForeColor = System.Drawing.Color.Black;
        this.mainTabControl.SelectedTabAppearance = appearance7;
        this.mainTabControl.SharedControlsPage = this.sharedControlsPage;
        this.mainTabControl.ShowTabListButton = Infragistics.Win.DefaultableBoolean.False;
        this.mainTabControl.Size = new System.Drawing.Size(454, 348);
        this.mainTabControl.SpaceAfterTabs = new Infragistics.Win.DefaultableInteger(0);
        this.mainTabControl.SpaceBeforeTabs = new Infragistics.Win.DefaultableInteger(0);
        this.mainTabControl.Style = Infragistics.Win.UltraWinTabControl.UltraTabControlStyle.Wizard;
        appearance8.BackColor = System.Drawing.Color.White;
        appearance8.BackGradientStyle = Infragistics.Win.GradientStyle.None;
        this.mainTabControl.TabHeaderAreaAppearance = appearance8;
        this.mainTabControl.TabIndex = 0;
        ultraTab1.Key = "StartTab";
        ultraTab1.TabPage = this.descriptionPageControl;
        ultraTab1.Text = "tab1";
        ultraTab2.Key = "ExportSelection";
        ultraTab2.TabPage = this.ultraTabPageControl4;
        ultraTab2.Text = "tab5";
        ultraTab3.TabPage = this.sqlServerAdminUltraTabPageControl;
        ultraTab3.Text = "StartSQLServerAdmin";
        this.mainTabControl.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTab1,
            ultraTab2,
            ultraTab3});
        // 
        // sharedControlsPage
        // 
        this.sharedControlsPage.Location = new System.Drawing.Point(-10000, -10000);
        this.sharedControlsPage.Name = "sharedControlsPage";
        this.sharedControlsPage.Size = new System.Drawing.Size(454, 348);
        // 
        // cancelledButton
        // 
        this.cancelledButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
        this.cancelledButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.cancelledButton.Location = new System.Drawing.Point(369, 363);
        this.cancelledButton.Margin = new System.Windows.Forms.Padding(6, 10, 0, 0);
        this.cancelledButton.Name = "cancelledButton";
        this.cancelledButton.Size = new System.Drawing.Size(85, 23);
        this.cancelledButton.TabIndex = 2;
        this.cancelledButton.Text = "Cancel";
        // 
        // helpBox
        // 
        this.helpBox.Dock = System.Windows.Forms.DockStyle.Right;
        this.helpBox.Location = new System.Drawing.Point(494, 0);
        this.helpBox.Name = "helpBox";
        this.helpBox.Size = new System.Drawing.Size(200, 418);
        this.helpBox.TabIndex = 5;
        // 
        // OrganizationSettingsExportDialog
        // 
        this.CancelButton = this.cancelledButton;
        this.ClientSize = new System.Drawing.Size(694, 418);
        this.Controls.Add(this.paddingPanel);
        this.Controls.Add(this.helpBox);
        this.DoubleBuffered = true;
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.KeyPreview = true;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "OrganizationSettingsExportDialog";
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        this.descriptionPageControl.ResumeLayout(false);
        this.descriptionPageControl.PerformLayout();
        this.ultraTabPageControl4.ResumeLayout(false);
        this.ultraTabPageControl4.PerformLayout();
        this.adminExportSettingsPanel.ResumeLayout(false);
        this.adminExportSettingsPanel.PerformLayout();
        this.sqlServerAdminUltraTabPageControl.ResumeLayout(false);
        this.sqlServerAdminUltraTabPageControl.PerformLayout();
        this.existingOrganizationSettingPanel.ResumeLayout(false);
        this.existingOrganizationSettingPanel.PerformLayout();
        this.paddingPanel.ResumeLayout(false);
        this.panel1.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.mainTabControl)).EndInit();
        this.mainTabControl.ResumeLayout(false);
        this.ResumeLayout(false);
    }

    #endregion
}
