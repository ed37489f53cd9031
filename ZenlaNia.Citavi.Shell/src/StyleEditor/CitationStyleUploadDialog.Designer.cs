using ZenlaNia.Citavi.Shell.Properties;
using System;

namespace ZenlaNia.Citavi.Shell.StyleEditor
{
    public partial class CitationStyleUploadDialog
    {
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CitationStyleUploadDialog));
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            this.contentPanel = new System.Windows.Forms.Panel();
            this.citationStyleSettingsButton = new ZenlaNia.Controls.Button();
            this.mainTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.localStylePropertiesLabelPanel = new System.Windows.Forms.Panel();
            this.lastSavedWithCitaviVersionLabel = new ZenlaNia.Controls.Label();
            this.basedOnStyleNameLabel = new ZenlaNia.Controls.Label();
            this.keywordsLabel = new ZenlaNia.Controls.Label();
            this.abbreviationsLabel = new ZenlaNia.Controls.Label();
            this.currentCitaviVersionLabel = new ZenlaNia.Controls.Label();
            this.uptodateSchemaVersionLabel = new ZenlaNia.Controls.Label();
            this.modifiedByOnLabel = new ZenlaNia.Controls.Label();
            this.createdByOnLabel = new ZenlaNia.Controls.Label();
            this.internalNameLabel = new ZenlaNia.Controls.Label();
            this.contentVersionLabel = new ZenlaNia.Controls.Label();
            this.savedSchemaVersionLabel = new ZenlaNia.Controls.Label();
            this.citationStyleIdLabel = new ZenlaNia.Controls.Label();
            this.onlineStylePropertiesPanel = new System.Windows.Forms.Panel();
            this.waitStatusLabel = new System.Windows.Forms.Label();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.waitPictureBox = new System.Windows.Forms.PictureBox();
            this.deleteButton = new ZenlaNia.Controls.Button();
            this.fileOnlineLabel = new ZenlaNia.Controls.Label();
            this.lastSavedWithCitaviVersionOnlineEditor = new ZenlaNia.Controls.TextEditor();
            this.savedSchemaVersionOnlineEditor = new ZenlaNia.Controls.TextEditor();
            this.modifiedByOnOnlineEditor = new ZenlaNia.Controls.TextEditor();
            this.createdByOnOnlineEditor = new ZenlaNia.Controls.TextEditor();
            this.idOnlineEditor = new ZenlaNia.Controls.TextEditor();
            this.keywordsOnlineEditor = new ZenlaNia.Controls.TextEditor();
            this.contentVersionOnlineEditor = new ZenlaNia.Controls.TextEditor();
            this.abbreviationsOnlineEditor = new ZenlaNia.Controls.TextEditor();
            this.basedOnStyleNameOnlineEditor = new ZenlaNia.Controls.TextEditor();
            this.internalNameOnlineEditor = new ZenlaNia.Controls.TextEditor();
            this.buttonPanel = new System.Windows.Forms.Panel();
            this.uploadButton = new ZenlaNia.Controls.ImageButton();
            this.localStylePropertiesEditorsPanel = new System.Windows.Forms.Panel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.builtInCheckBox = new ZenlaNia.Controls.CheckBox();
            this.fileLabel = new ZenlaNia.Controls.Label();
            this.lastSavedWithCitaviVersionEditor = new ZenlaNia.Controls.TextEditor();
            this.internalNameEditor = new ZenlaNia.Controls.TextEditor();
            this.contentVersionEditor = new ZenlaNia.Controls.TextEditor();
            this.idEditor = new ZenlaNia.Controls.TextEditor();
            this.savedSchemaVersionEditor = new ZenlaNia.Controls.TextEditor();
            this.createdByOnEditor = new ZenlaNia.Controls.TextEditor();
            this.modifiedByOnEditor = new ZenlaNia.Controls.TextEditor();
            this.basedOnStyleNameEditor = new ZenlaNia.Controls.TextEditor();
            this.uptodateSchemaVersionEditor = new ZenlaNia.Controls.TextEditor();
            this.currentCitaviVersionEditor = new ZenlaNia.Controls.TextEditor();
            this.keywordsEditor = new ZenlaNia.Controls.TextEditor();
            this.abbreviationsEditor = new ZenlaNia.Controls.TextEditor();
            this.titleLabel = new ZenlaNia.Controls.Label();
            this.closeButton = new ZenlaNia.Controls.Button();
            this.paddingPanel = new System.Windows.Forms.Panel();
            this.contentPanel.SuspendLayout();
            this.mainTableLayoutPanel.SuspendLayout();
            this.localStylePropertiesLabelPanel.SuspendLayout();
            this.onlineStylePropertiesPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.waitPictureBox)).BeginInit();
            this.buttonPanel.SuspendLayout();
            this.localStylePropertiesEditorsPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.paddingPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // contentPanel
            // 
            this.contentPanel.Controls.Add(this.citationStyleSettingsButton);
            this.contentPanel.Controls.Add(this.mainTableLayoutPanel);
            this.contentPanel.Controls.Add(this.titleLabel);
            this.contentPanel.Controls.Add(this.closeButton);
            this.contentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.contentPanel.Location = new System.Drawing.Point(20, 20);
            this.contentPanel.Name = "contentPanel";
            this.contentPanel.Size = new System.Drawing.Size(1086, 726);
            this.contentPanel.TabIndex = 0;
            // 
            // citationStyleSettingsButton
            // 
            this.citationStyleSettingsButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.citationStyleSettingsButton.Location = new System.Drawing.Point(0, 703);
            this.citationStyleSettingsButton.Name = "citationStyleSettingsButton";
            this.citationStyleSettingsButton.Size = new System.Drawing.Size(235, 23);
            this.citationStyleSettingsButton.TabIndex = 0;
            this.citationStyleSettingsButton.Text = "Eigenschaften des Zitationsstils…";
            this.citationStyleSettingsButton.Click += new System.EventHandler(this.citationStyleSettingsButton_Click);
            // 
            // mainTableLayoutPanel
            // 
            this.mainTableLayoutPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.mainTableLayoutPanel.ColumnCount = 4;
            this.mainTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 220F));
            this.mainTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.mainTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 120F));
            this.mainTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.mainTableLayoutPanel.Controls.Add(this.localStylePropertiesLabelPanel, 0, 0);
            this.mainTableLayoutPanel.Controls.Add(this.onlineStylePropertiesPanel, 3, 0);
            this.mainTableLayoutPanel.Controls.Add(this.buttonPanel, 2, 0);
            this.mainTableLayoutPanel.Controls.Add(this.localStylePropertiesEditorsPanel, 1, 0);
            this.mainTableLayoutPanel.Location = new System.Drawing.Point(0, 47);
            this.mainTableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this.mainTableLayoutPanel.Name = "mainTableLayoutPanel";
            this.mainTableLayoutPanel.RowCount = 1;
            this.mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.mainTableLayoutPanel.Size = new System.Drawing.Size(1086, 639);
            this.mainTableLayoutPanel.TabIndex = 1;
            // 
            // localStylePropertiesLabelPanel
            // 
            this.localStylePropertiesLabelPanel.Controls.Add(this.lastSavedWithCitaviVersionLabel);
            this.localStylePropertiesLabelPanel.Controls.Add(this.basedOnStyleNameLabel);
            this.localStylePropertiesLabelPanel.Controls.Add(this.keywordsLabel);
            this.localStylePropertiesLabelPanel.Controls.Add(this.abbreviationsLabel);
            this.localStylePropertiesLabelPanel.Controls.Add(this.currentCitaviVersionLabel);
            this.localStylePropertiesLabelPanel.Controls.Add(this.uptodateSchemaVersionLabel);
            this.localStylePropertiesLabelPanel.Controls.Add(this.modifiedByOnLabel);
            this.localStylePropertiesLabelPanel.Controls.Add(this.createdByOnLabel);
            this.localStylePropertiesLabelPanel.Controls.Add(this.internalNameLabel);
            this.localStylePropertiesLabelPanel.Controls.Add(this.contentVersionLabel);
            this.localStylePropertiesLabelPanel.Controls.Add(this.savedSchemaVersionLabel);
            this.localStylePropertiesLabelPanel.Controls.Add(this.citationStyleIdLabel);
            this.localStylePropertiesLabelPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.localStylePropertiesLabelPanel.Location = new System.Drawing.Point(0, 0);
            this.localStylePropertiesLabelPanel.Margin = new System.Windows.Forms.Padding(0);
            this.localStylePropertiesLabelPanel.Name = "localStylePropertiesLabelPanel";
            this.localStylePropertiesLabelPanel.Size = new System.Drawing.Size(220, 639);
            this.localStylePropertiesLabelPanel.TabIndex = 0;
            // 
            // lastSavedWithCitaviVersionLabel
            // 
            this.lastSavedWithCitaviVersionLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lastSavedWithCitaviVersionLabel.AutoSize = false;
            this.lastSavedWithCitaviVersionLabel.Location = new System.Drawing.Point(0, 526);
            this.lastSavedWithCitaviVersionLabel.Margin = new System.Windows.Forms.Padding(10, 10, 0, 0);
            this.lastSavedWithCitaviVersionLabel.Name = "lastSavedWithCitaviVersionLabel";
            this.lastSavedWithCitaviVersionLabel.Size = new System.Drawing.Size(215, 15);
            this.lastSavedWithCitaviVersionLabel.TabIndex = 9;
            this.lastSavedWithCitaviVersionLabel.Text = "Zuletzt gespeichert mit Citavi Version:";
            // 
            // basedOnStyleNameLabel
            // 
            this.basedOnStyleNameLabel.AutoSize = false;
            this.basedOnStyleNameLabel.Location = new System.Drawing.Point(0, 99);
            this.basedOnStyleNameLabel.Margin = new System.Windows.Forms.Padding(10, 10, 0, 0);
            this.basedOnStyleNameLabel.Name = "basedOnStyleNameLabel";
            this.basedOnStyleNameLabel.Size = new System.Drawing.Size(215, 15);
            this.basedOnStyleNameLabel.TabIndex = 2;
            this.basedOnStyleNameLabel.Text = "Basiert auf:";
            // 
            // keywordsLabel
            // 
            this.keywordsLabel.AutoSize = false;
            this.keywordsLabel.Location = new System.Drawing.Point(0, 181);
            this.keywordsLabel.Margin = new System.Windows.Forms.Padding(10, 10, 0, 0);
            this.keywordsLabel.Name = "keywordsLabel";
            this.keywordsLabel.Size = new System.Drawing.Size(215, 15);
            this.keywordsLabel.TabIndex = 4;
            this.keywordsLabel.Text = "Schlagwörter:";
            // 
            // abbreviationsLabel
            // 
            this.abbreviationsLabel.AutoSize = false;
            this.abbreviationsLabel.Location = new System.Drawing.Point(0, 119);
            this.abbreviationsLabel.Margin = new System.Windows.Forms.Padding(10, 10, 0, 0);
            this.abbreviationsLabel.Name = "abbreviationsLabel";
            this.abbreviationsLabel.Size = new System.Drawing.Size(215, 15);
            this.abbreviationsLabel.TabIndex = 3;
            this.abbreviationsLabel.Text = "Abkürzungen:";
            // 
            // currentCitaviVersionLabel
            // 
            this.currentCitaviVersionLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.currentCitaviVersionLabel.AutoSize = false;
            this.currentCitaviVersionLabel.Location = new System.Drawing.Point(0, 597);
            this.currentCitaviVersionLabel.Margin = new System.Windows.Forms.Padding(10, 10, 0, 0);
            this.currentCitaviVersionLabel.Name = "currentCitaviVersionLabel";
            this.currentCitaviVersionLabel.Size = new System.Drawing.Size(215, 15);
            this.currentCitaviVersionLabel.TabIndex = 11;
            this.currentCitaviVersionLabel.Text = "Aktuelle Citavi Version:";
            // 
            // uptodateSchemaVersionLabel
            // 
            this.uptodateSchemaVersionLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.uptodateSchemaVersionLabel.AutoSize = false;
            this.uptodateSchemaVersionLabel.Location = new System.Drawing.Point(0, 577);
            this.uptodateSchemaVersionLabel.Margin = new System.Windows.Forms.Padding(10, 10, 0, 0);
            this.uptodateSchemaVersionLabel.Name = "uptodateSchemaVersionLabel";
            this.uptodateSchemaVersionLabel.Size = new System.Drawing.Size(215, 15);
            this.uptodateSchemaVersionLabel.TabIndex = 10;
            this.uptodateSchemaVersionLabel.Text = "Aktuelle Schema Version:";
            // 
            // modifiedByOnLabel
            // 
            this.modifiedByOnLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.modifiedByOnLabel.AutoSize = false;
            this.modifiedByOnLabel.Location = new System.Drawing.Point(0, 486);
            this.modifiedByOnLabel.Margin = new System.Windows.Forms.Padding(10, 10, 0, 0);
            this.modifiedByOnLabel.Name = "modifiedByOnLabel";
            this.modifiedByOnLabel.Size = new System.Drawing.Size(215, 15);
            this.modifiedByOnLabel.TabIndex = 7;
            this.modifiedByOnLabel.Text = "Geändert:";
            // 
            // createdByOnLabel
            // 
            this.createdByOnLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.createdByOnLabel.AutoSize = false;
            this.createdByOnLabel.Location = new System.Drawing.Point(0, 466);
            this.createdByOnLabel.Margin = new System.Windows.Forms.Padding(10, 10, 0, 0);
            this.createdByOnLabel.Name = "createdByOnLabel";
            this.createdByOnLabel.Size = new System.Drawing.Size(215, 15);
            this.createdByOnLabel.TabIndex = 6;
            this.createdByOnLabel.Text = "Erfasst:";
            // 
            // internalNameLabel
            // 
            this.internalNameLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.internalNameLabel.AutoSize = false;
            this.internalNameLabel.Location = new System.Drawing.Point(0, 59);
            this.internalNameLabel.Margin = new System.Windows.Forms.Padding(10, 10, 0, 0);
            this.internalNameLabel.Name = "internalNameLabel";
            this.internalNameLabel.Size = new System.Drawing.Size(215, 15);
            this.internalNameLabel.TabIndex = 0;
            this.internalNameLabel.Text = "Interner Name:";
            // 
            // contentVersionLabel
            // 
            this.contentVersionLabel.AutoSize = false;
            this.contentVersionLabel.Location = new System.Drawing.Point(0, 79);
            this.contentVersionLabel.Margin = new System.Windows.Forms.Padding(10, 10, 0, 0);
            this.contentVersionLabel.Name = "contentVersionLabel";
            this.contentVersionLabel.Size = new System.Drawing.Size(215, 15);
            this.contentVersionLabel.TabIndex = 1;
            this.contentVersionLabel.Text = "Inhaltliche Version:";
            // 
            // savedSchemaVersionLabel
            // 
            this.savedSchemaVersionLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.savedSchemaVersionLabel.AutoSize = false;
            this.savedSchemaVersionLabel.Location = new System.Drawing.Point(0, 506);
            this.savedSchemaVersionLabel.Margin = new System.Windows.Forms.Padding(10, 10, 0, 0);
            this.savedSchemaVersionLabel.Name = "savedSchemaVersionLabel";
            this.savedSchemaVersionLabel.Size = new System.Drawing.Size(215, 15);
            this.savedSchemaVersionLabel.TabIndex = 8;
            this.savedSchemaVersionLabel.Text = "Zuletzt gespeichert in Schema Version:";
            // 
            // citationStyleIdLabel
            // 
            this.citationStyleIdLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.citationStyleIdLabel.AutoSize = false;
            this.citationStyleIdLabel.Location = new System.Drawing.Point(0, 446);
            this.citationStyleIdLabel.Margin = new System.Windows.Forms.Padding(10, 10, 0, 0);
            this.citationStyleIdLabel.Name = "citationStyleIdLabel";
            this.citationStyleIdLabel.Size = new System.Drawing.Size(215, 15);
            this.citationStyleIdLabel.TabIndex = 5;
            this.citationStyleIdLabel.Text = "Id:";
            // 
            // onlineStylePropertiesPanel
            // 
            this.onlineStylePropertiesPanel.Controls.Add(this.waitStatusLabel);
            this.onlineStylePropertiesPanel.Controls.Add(this.pictureBox2);
            this.onlineStylePropertiesPanel.Controls.Add(this.waitPictureBox);
            this.onlineStylePropertiesPanel.Controls.Add(this.deleteButton);
            this.onlineStylePropertiesPanel.Controls.Add(this.fileOnlineLabel);
            this.onlineStylePropertiesPanel.Controls.Add(this.lastSavedWithCitaviVersionOnlineEditor);
            this.onlineStylePropertiesPanel.Controls.Add(this.savedSchemaVersionOnlineEditor);
            this.onlineStylePropertiesPanel.Controls.Add(this.modifiedByOnOnlineEditor);
            this.onlineStylePropertiesPanel.Controls.Add(this.createdByOnOnlineEditor);
            this.onlineStylePropertiesPanel.Controls.Add(this.idOnlineEditor);
            this.onlineStylePropertiesPanel.Controls.Add(this.keywordsOnlineEditor);
            this.onlineStylePropertiesPanel.Controls.Add(this.contentVersionOnlineEditor);
            this.onlineStylePropertiesPanel.Controls.Add(this.abbreviationsOnlineEditor);
            this.onlineStylePropertiesPanel.Controls.Add(this.basedOnStyleNameOnlineEditor);
            this.onlineStylePropertiesPanel.Controls.Add(this.internalNameOnlineEditor);
            this.onlineStylePropertiesPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.onlineStylePropertiesPanel.Location = new System.Drawing.Point(713, 0);
            this.onlineStylePropertiesPanel.Margin = new System.Windows.Forms.Padding(0);
            this.onlineStylePropertiesPanel.Name = "onlineStylePropertiesPanel";
            this.onlineStylePropertiesPanel.Size = new System.Drawing.Size(373, 639);
            this.onlineStylePropertiesPanel.TabIndex = 2;
            // 
            // waitStatusLabel
            // 
            this.waitStatusLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.waitStatusLabel.Location = new System.Drawing.Point(4, 151);
            this.waitStatusLabel.Name = "waitStatusLabel";
            this.waitStatusLabel.Size = new System.Drawing.Size(366, 28);
            this.waitStatusLabel.TabIndex = 70;
            this.waitStatusLabel.Text = "Please wait…";
            this.waitStatusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pictureBox2
            // 
            this.pictureBox2.Image = Properties.Resources.Cloud;
            this.pictureBox2.Location = new System.Drawing.Point(0, 2);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(16, 16);
            this.pictureBox2.TabIndex = 69;
            this.pictureBox2.TabStop = false;
            // 
            // waitPictureBox
            // 
            this.waitPictureBox.Image = Properties.Resources.waitPictureBox;
            this.waitPictureBox.Location = new System.Drawing.Point(176, 129);
            this.waitPictureBox.Name = "waitPictureBox";
            this.waitPictureBox.Size = new System.Drawing.Size(16, 16);
            this.waitPictureBox.TabIndex = 68;
            this.waitPictureBox.TabStop = false;
            // 
            // deleteButton
            // 
            this.deleteButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.deleteButton.Enabled = false;
            this.deleteButton.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Delete;
            this.deleteButton.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.deleteButton.Location = new System.Drawing.Point(176, 595);
            this.deleteButton.Margin = new System.Windows.Forms.Padding(10);
            this.deleteButton.Name = "deleteButton";
            this.deleteButton.Size = new System.Drawing.Size(198, 25);
            this.deleteButton.TabIndex = 10;
            this.deleteButton.Text = "Entfernen und archivieren";
            this.deleteButton.Visible = false;
            // 
            // fileOnlineLabel
            // 
            this.fileOnlineLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.fileOnlineLabel.AutoSize = false;
            this.fileOnlineLabel.Location = new System.Drawing.Point(25, 0);
            this.fileOnlineLabel.Margin = new System.Windows.Forms.Padding(10, 10, 0, 0);
            this.fileOnlineLabel.Name = "fileOnlineLabel";
            this.fileOnlineLabel.Size = new System.Drawing.Size(348, 25);
            this.fileOnlineLabel.Style = ZenlaNia.Controls.LabelStyle.Title;
            this.fileOnlineLabel.TabIndex = 48;
            this.fileOnlineLabel.Text = "Online Stil";
            // 
            // lastSavedWithCitaviVersionOnlineEditor
            // 
            this.lastSavedWithCitaviVersionOnlineEditor.AllowCut = false;
            this.lastSavedWithCitaviVersionOnlineEditor.AllowPaste = false;
            this.lastSavedWithCitaviVersionOnlineEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lastSavedWithCitaviVersionOnlineEditor.Location = new System.Drawing.Point(0, 524);
            this.lastSavedWithCitaviVersionOnlineEditor.Name = "lastSavedWithCitaviVersionOnlineEditor";
            this.lastSavedWithCitaviVersionOnlineEditor.ReadOnly = true;
            this.lastSavedWithCitaviVersionOnlineEditor.ShowDisabledStateAsGreyText = true;
            this.lastSavedWithCitaviVersionOnlineEditor.Size = new System.Drawing.Size(373, 21);
            this.lastSavedWithCitaviVersionOnlineEditor.TabIndex = 9;
            this.lastSavedWithCitaviVersionOnlineEditor.Visible = false;
            // 
            // savedSchemaVersionOnlineEditor
            // 
            this.savedSchemaVersionOnlineEditor.AllowCut = false;
            this.savedSchemaVersionOnlineEditor.AllowPaste = false;
            this.savedSchemaVersionOnlineEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.savedSchemaVersionOnlineEditor.Location = new System.Drawing.Point(0, 504);
            this.savedSchemaVersionOnlineEditor.Name = "savedSchemaVersionOnlineEditor";
            this.savedSchemaVersionOnlineEditor.ReadOnly = true;
            this.savedSchemaVersionOnlineEditor.ShowDisabledStateAsGreyText = true;
            this.savedSchemaVersionOnlineEditor.Size = new System.Drawing.Size(373, 21);
            this.savedSchemaVersionOnlineEditor.TabIndex = 8;
            this.savedSchemaVersionOnlineEditor.Visible = false;
            // 
            // modifiedByOnOnlineEditor
            // 
            this.modifiedByOnOnlineEditor.AllowCut = false;
            this.modifiedByOnOnlineEditor.AllowPaste = false;
            this.modifiedByOnOnlineEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.modifiedByOnOnlineEditor.Location = new System.Drawing.Point(0, 484);
            this.modifiedByOnOnlineEditor.Name = "modifiedByOnOnlineEditor";
            this.modifiedByOnOnlineEditor.ReadOnly = true;
            this.modifiedByOnOnlineEditor.ShowDisabledStateAsGreyText = true;
            this.modifiedByOnOnlineEditor.Size = new System.Drawing.Size(373, 21);
            this.modifiedByOnOnlineEditor.TabIndex = 7;
            this.modifiedByOnOnlineEditor.Visible = false;
            // 
            // createdByOnOnlineEditor
            // 
            this.createdByOnOnlineEditor.AllowCut = false;
            this.createdByOnOnlineEditor.AllowPaste = false;
            this.createdByOnOnlineEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.createdByOnOnlineEditor.Location = new System.Drawing.Point(0, 464);
            this.createdByOnOnlineEditor.Name = "createdByOnOnlineEditor";
            this.createdByOnOnlineEditor.ReadOnly = true;
            this.createdByOnOnlineEditor.ShowDisabledStateAsGreyText = true;
            this.createdByOnOnlineEditor.Size = new System.Drawing.Size(373, 21);
            this.createdByOnOnlineEditor.TabIndex = 6;
            this.createdByOnOnlineEditor.Visible = false;
            // 
            // idOnlineEditor
            // 
            this.idOnlineEditor.AllowCut = false;
            this.idOnlineEditor.AllowPaste = false;
            this.idOnlineEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.idOnlineEditor.Location = new System.Drawing.Point(0, 444);
            this.idOnlineEditor.Name = "idOnlineEditor";
            this.idOnlineEditor.ReadOnly = true;
            this.idOnlineEditor.ShowDisabledStateAsGreyText = true;
            this.idOnlineEditor.Size = new System.Drawing.Size(373, 21);
            this.idOnlineEditor.TabIndex = 5;
            this.idOnlineEditor.Visible = false;
            // 
            // keywordsOnlineEditor
            // 
            this.keywordsOnlineEditor.AllowCut = false;
            this.keywordsOnlineEditor.AllowPaste = false;
            this.keywordsOnlineEditor.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.keywordsOnlineEditor.Location = new System.Drawing.Point(0, 179);
            this.keywordsOnlineEditor.Multiline = true;
            this.keywordsOnlineEditor.Name = "keywordsOnlineEditor";
            this.keywordsOnlineEditor.ReadOnly = true;
            this.keywordsOnlineEditor.ShowDisabledStateAsGreyText = true;
            this.keywordsOnlineEditor.Size = new System.Drawing.Size(373, 266);
            this.keywordsOnlineEditor.TabIndex = 4;
            this.keywordsOnlineEditor.Visible = false;
            // 
            // contentVersionOnlineEditor
            // 
            this.contentVersionOnlineEditor.AllowCut = false;
            this.contentVersionOnlineEditor.AllowPaste = false;
            this.contentVersionOnlineEditor.Location = new System.Drawing.Point(0, 77);
            this.contentVersionOnlineEditor.Name = "contentVersionOnlineEditor";
            this.contentVersionOnlineEditor.ReadOnly = true;
            this.contentVersionOnlineEditor.Size = new System.Drawing.Size(49, 21);
            this.contentVersionOnlineEditor.TabIndex = 1;
            this.contentVersionOnlineEditor.Visible = false;
            // 
            // abbreviationsOnlineEditor
            // 
            this.abbreviationsOnlineEditor.AllowCut = false;
            this.abbreviationsOnlineEditor.AllowPaste = false;
            this.abbreviationsOnlineEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.abbreviationsOnlineEditor.Location = new System.Drawing.Point(0, 117);
            this.abbreviationsOnlineEditor.Multiline = true;
            this.abbreviationsOnlineEditor.Name = "abbreviationsOnlineEditor";
            this.abbreviationsOnlineEditor.ReadOnly = true;
            this.abbreviationsOnlineEditor.ShowDisabledStateAsGreyText = true;
            this.abbreviationsOnlineEditor.Size = new System.Drawing.Size(373, 63);
            this.abbreviationsOnlineEditor.TabIndex = 3;
            this.abbreviationsOnlineEditor.Visible = false;
            // 
            // basedOnStyleNameOnlineEditor
            // 
            this.basedOnStyleNameOnlineEditor.AllowCut = false;
            this.basedOnStyleNameOnlineEditor.AllowPaste = false;
            this.basedOnStyleNameOnlineEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.basedOnStyleNameOnlineEditor.Location = new System.Drawing.Point(0, 97);
            this.basedOnStyleNameOnlineEditor.Name = "basedOnStyleNameOnlineEditor";
            this.basedOnStyleNameOnlineEditor.ReadOnly = true;
            this.basedOnStyleNameOnlineEditor.ShowDisabledStateAsGreyText = true;
            this.basedOnStyleNameOnlineEditor.Size = new System.Drawing.Size(373, 21);
            this.basedOnStyleNameOnlineEditor.TabIndex = 2;
            this.basedOnStyleNameOnlineEditor.Visible = false;
            // 
            // internalNameOnlineEditor
            // 
            this.internalNameOnlineEditor.AllowCut = false;
            this.internalNameOnlineEditor.AllowPaste = false;
            this.internalNameOnlineEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.internalNameOnlineEditor.Location = new System.Drawing.Point(0, 57);
            this.internalNameOnlineEditor.Name = "internalNameOnlineEditor";
            this.internalNameOnlineEditor.ReadOnly = true;
            this.internalNameOnlineEditor.Size = new System.Drawing.Size(373, 21);
            this.internalNameOnlineEditor.TabIndex = 0;
            this.internalNameOnlineEditor.Visible = false;
            // 
            // buttonPanel
            // 
            this.buttonPanel.Controls.Add(this.uploadButton);
            this.buttonPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonPanel.Location = new System.Drawing.Point(593, 0);
            this.buttonPanel.Margin = new System.Windows.Forms.Padding(0);
            this.buttonPanel.Name = "buttonPanel";
            this.buttonPanel.Size = new System.Drawing.Size(120, 639);
            this.buttonPanel.TabIndex = 1;
            // 
            // uploadButton
            // 
            appearance2.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.ArrowBlueRight;
            appearance2.ImageHAlign = Infragistics.Win.HAlign.Right;
            this.uploadButton.Appearance = appearance2;
            this.uploadButton.Location = new System.Drawing.Point(10, 129);
            this.uploadButton.Name = "uploadButton";
            this.uploadButton.Size = new System.Drawing.Size(100, 23);
            this.uploadButton.TabIndex = 0;
            this.uploadButton.Text = "Hochladen";
            this.uploadButton.Click += new System.EventHandler(this.uploadButton_Click);
            // 
            // localStylePropertiesEditorsPanel
            // 
            this.localStylePropertiesEditorsPanel.Controls.Add(this.pictureBox1);
            this.localStylePropertiesEditorsPanel.Controls.Add(this.builtInCheckBox);
            this.localStylePropertiesEditorsPanel.Controls.Add(this.fileLabel);
            this.localStylePropertiesEditorsPanel.Controls.Add(this.lastSavedWithCitaviVersionEditor);
            this.localStylePropertiesEditorsPanel.Controls.Add(this.internalNameEditor);
            this.localStylePropertiesEditorsPanel.Controls.Add(this.contentVersionEditor);
            this.localStylePropertiesEditorsPanel.Controls.Add(this.idEditor);
            this.localStylePropertiesEditorsPanel.Controls.Add(this.savedSchemaVersionEditor);
            this.localStylePropertiesEditorsPanel.Controls.Add(this.createdByOnEditor);
            this.localStylePropertiesEditorsPanel.Controls.Add(this.modifiedByOnEditor);
            this.localStylePropertiesEditorsPanel.Controls.Add(this.basedOnStyleNameEditor);
            this.localStylePropertiesEditorsPanel.Controls.Add(this.uptodateSchemaVersionEditor);
            this.localStylePropertiesEditorsPanel.Controls.Add(this.currentCitaviVersionEditor);
            this.localStylePropertiesEditorsPanel.Controls.Add(this.keywordsEditor);
            this.localStylePropertiesEditorsPanel.Controls.Add(this.abbreviationsEditor);
            this.localStylePropertiesEditorsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.localStylePropertiesEditorsPanel.Location = new System.Drawing.Point(220, 0);
            this.localStylePropertiesEditorsPanel.Margin = new System.Windows.Forms.Padding(0);
            this.localStylePropertiesEditorsPanel.Name = "localStylePropertiesEditorsPanel";
            this.localStylePropertiesEditorsPanel.Size = new System.Drawing.Size(373, 639);
            this.localStylePropertiesEditorsPanel.TabIndex = 3;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Local;
            this.pictureBox1.Location = new System.Drawing.Point(0, 2);
            this.pictureBox1.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(16, 16);
            this.pictureBox1.TabIndex = 65;
            this.pictureBox1.TabStop = false;
            // 
            // builtInCheckBox
            // 
            this.builtInCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.builtInCheckBox.AutoEllipsis = true;
            this.builtInCheckBox.Enabled = false;
            this.builtInCheckBox.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.builtInCheckBox.Location = new System.Drawing.Point(0, 36);
            this.builtInCheckBox.Name = "builtInCheckBox";
            this.builtInCheckBox.Size = new System.Drawing.Size(373, 19);
            this.builtInCheckBox.TabIndex = 63;
            this.builtInCheckBox.Text = "Citavi Systemstil";
            this.builtInCheckBox.UseVisualStyleBackColor = true;
            // 
            // fileLabel
            // 
            this.fileLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.fileLabel.AutoSize = false;
            this.fileLabel.Location = new System.Drawing.Point(25, 0);
            this.fileLabel.Margin = new System.Windows.Forms.Padding(10, 10, 0, 0);
            this.fileLabel.Name = "fileLabel";
            this.fileLabel.Size = new System.Drawing.Size(346, 25);
            this.fileLabel.Style = ZenlaNia.Controls.LabelStyle.Title;
            this.fileLabel.TabIndex = 64;
            this.fileLabel.Text = "Lokaler Stil";
            // 
            // lastSavedWithCitaviVersionEditor
            // 
            this.lastSavedWithCitaviVersionEditor.AllowCut = false;
            this.lastSavedWithCitaviVersionEditor.AllowPaste = false;
            this.lastSavedWithCitaviVersionEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lastSavedWithCitaviVersionEditor.Location = new System.Drawing.Point(0, 524);
            this.lastSavedWithCitaviVersionEditor.Name = "lastSavedWithCitaviVersionEditor";
            this.lastSavedWithCitaviVersionEditor.ReadOnly = true;
            this.lastSavedWithCitaviVersionEditor.ShowDisabledStateAsGreyText = true;
            this.lastSavedWithCitaviVersionEditor.Size = new System.Drawing.Size(373, 21);
            this.lastSavedWithCitaviVersionEditor.TabIndex = 9;
            // 
            // internalNameEditor
            // 
            this.internalNameEditor.AllowCut = false;
            this.internalNameEditor.AllowPaste = false;
            this.internalNameEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.internalNameEditor.Location = new System.Drawing.Point(0, 57);
            this.internalNameEditor.Name = "internalNameEditor";
            this.internalNameEditor.ReadOnly = true;
            this.internalNameEditor.Size = new System.Drawing.Size(373, 21);
            this.internalNameEditor.TabIndex = 0;
            // 
            // contentVersionEditor
            // 
            this.contentVersionEditor.AllowCut = false;
            this.contentVersionEditor.AllowPaste = false;
            this.contentVersionEditor.Location = new System.Drawing.Point(0, 77);
            this.contentVersionEditor.Name = "contentVersionEditor";
            this.contentVersionEditor.ReadOnly = true;
            this.contentVersionEditor.Size = new System.Drawing.Size(49, 21);
            this.contentVersionEditor.TabIndex = 1;
            // 
            // idEditor
            // 
            this.idEditor.AllowCut = false;
            this.idEditor.AllowPaste = false;
            this.idEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.idEditor.Location = new System.Drawing.Point(0, 444);
            this.idEditor.Name = "idEditor";
            this.idEditor.ReadOnly = true;
            this.idEditor.ShowDisabledStateAsGreyText = true;
            this.idEditor.Size = new System.Drawing.Size(373, 21);
            this.idEditor.TabIndex = 5;
            // 
            // savedSchemaVersionEditor
            // 
            this.savedSchemaVersionEditor.AllowCut = false;
            this.savedSchemaVersionEditor.AllowPaste = false;
            this.savedSchemaVersionEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.savedSchemaVersionEditor.Location = new System.Drawing.Point(0, 504);
            this.savedSchemaVersionEditor.Name = "savedSchemaVersionEditor";
            this.savedSchemaVersionEditor.ReadOnly = true;
            this.savedSchemaVersionEditor.ShowDisabledStateAsGreyText = true;
            this.savedSchemaVersionEditor.Size = new System.Drawing.Size(373, 21);
            this.savedSchemaVersionEditor.TabIndex = 8;
            // 
            // createdByOnEditor
            // 
            this.createdByOnEditor.AllowCut = false;
            this.createdByOnEditor.AllowPaste = false;
            this.createdByOnEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.createdByOnEditor.Location = new System.Drawing.Point(0, 464);
            this.createdByOnEditor.Name = "createdByOnEditor";
            this.createdByOnEditor.ReadOnly = true;
            this.createdByOnEditor.ShowDisabledStateAsGreyText = true;
            this.createdByOnEditor.Size = new System.Drawing.Size(373, 21);
            this.createdByOnEditor.TabIndex = 6;
            // 
            // modifiedByOnEditor
            // 
            this.modifiedByOnEditor.AllowCut = false;
            this.modifiedByOnEditor.AllowPaste = false;
            this.modifiedByOnEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.modifiedByOnEditor.Location = new System.Drawing.Point(0, 484);
            this.modifiedByOnEditor.Name = "modifiedByOnEditor";
            this.modifiedByOnEditor.ReadOnly = true;
            this.modifiedByOnEditor.ShowDisabledStateAsGreyText = true;
            this.modifiedByOnEditor.Size = new System.Drawing.Size(373, 21);
            this.modifiedByOnEditor.TabIndex = 7;
            // 
            // basedOnStyleNameEditor
            // 
            this.basedOnStyleNameEditor.AllowCut = false;
            this.basedOnStyleNameEditor.AllowPaste = false;
            this.basedOnStyleNameEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.basedOnStyleNameEditor.Location = new System.Drawing.Point(0, 97);
            this.basedOnStyleNameEditor.Name = "basedOnStyleNameEditor";
            this.basedOnStyleNameEditor.ReadOnly = true;
            this.basedOnStyleNameEditor.ShowDisabledStateAsGreyText = true;
            this.basedOnStyleNameEditor.Size = new System.Drawing.Size(373, 21);
            this.basedOnStyleNameEditor.TabIndex = 2;
            // 
            // uptodateSchemaVersionEditor
            // 
            this.uptodateSchemaVersionEditor.AllowCut = false;
            this.uptodateSchemaVersionEditor.AllowPaste = false;
            this.uptodateSchemaVersionEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.uptodateSchemaVersionEditor.Location = new System.Drawing.Point(0, 575);
            this.uptodateSchemaVersionEditor.Name = "uptodateSchemaVersionEditor";
            this.uptodateSchemaVersionEditor.ReadOnly = true;
            this.uptodateSchemaVersionEditor.ShowDisabledStateAsGreyText = true;
            this.uptodateSchemaVersionEditor.Size = new System.Drawing.Size(373, 21);
            this.uptodateSchemaVersionEditor.TabIndex = 10;
            // 
            // currentCitaviVersionEditor
            // 
            this.currentCitaviVersionEditor.AllowCut = false;
            this.currentCitaviVersionEditor.AllowPaste = false;
            this.currentCitaviVersionEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.currentCitaviVersionEditor.Location = new System.Drawing.Point(0, 595);
            this.currentCitaviVersionEditor.Name = "currentCitaviVersionEditor";
            this.currentCitaviVersionEditor.ReadOnly = true;
            this.currentCitaviVersionEditor.ShowDisabledStateAsGreyText = true;
            this.currentCitaviVersionEditor.Size = new System.Drawing.Size(373, 21);
            this.currentCitaviVersionEditor.TabIndex = 11;
            // 
            // keywordsEditor
            // 
            this.keywordsEditor.AllowCut = false;
            this.keywordsEditor.AllowPaste = false;
            this.keywordsEditor.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.keywordsEditor.Location = new System.Drawing.Point(0, 179);
            this.keywordsEditor.Multiline = true;
            this.keywordsEditor.Name = "keywordsEditor";
            this.keywordsEditor.ReadOnly = true;
            this.keywordsEditor.ShowDisabledStateAsGreyText = true;
            this.keywordsEditor.Size = new System.Drawing.Size(373, 266);
            this.keywordsEditor.TabIndex = 4;
            // 
            // abbreviationsEditor
            // 
            this.abbreviationsEditor.AllowCut = false;
            this.abbreviationsEditor.AllowPaste = false;
            this.abbreviationsEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.abbreviationsEditor.Location = new System.Drawing.Point(0, 117);
            this.abbreviationsEditor.Multiline = true;
            this.abbreviationsEditor.Name = "abbreviationsEditor";
            this.abbreviationsEditor.ReadOnly = true;
            this.abbreviationsEditor.ShowDisabledStateAsGreyText = true;
            this.abbreviationsEditor.Size = new System.Drawing.Size(373, 63);
            this.abbreviationsEditor.TabIndex = 3;
            // 
            // titleLabel
            // 
            this.titleLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.titleLabel.Location = new System.Drawing.Point(-3, 0);
            this.titleLabel.Name = "titleLabel";
            this.titleLabel.Size = new System.Drawing.Size(179, 21);
            this.titleLabel.Style = ZenlaNia.Controls.LabelStyle.LabelBig;
            this.titleLabel.TabIndex = 5;
            this.titleLabel.Text = "Upload des Zitationsstils";
            // 
            // closeButton
            // 
            this.closeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.closeButton.Location = new System.Drawing.Point(1001, 703);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new System.Drawing.Size(85, 23);
            this.closeButton.TabIndex = 1;
            this.closeButton.Text = "Schließen";
            this.closeButton.Click += new System.EventHandler(this.closeButton_Click);
            // 
            // paddingPanel
            // 
            this.paddingPanel.Controls.Add(this.contentPanel);
            this.paddingPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.paddingPanel.Location = new System.Drawing.Point(0, 0);
            this.paddingPanel.Margin = new System.Windows.Forms.Padding(0);
            this.paddingPanel.Name = "paddingPanel";
            this.paddingPanel.Padding = new System.Windows.Forms.Padding(20, 20, 20, 10);
            this.paddingPanel.Size = new System.Drawing.Size(1126, 756);
            this.paddingPanel.TabIndex = 1;
            // 
            // CitationStyleUploadDialog
            // 
            this.AcceptButton = this.closeButton;
            this.ClientSize = new System.Drawing.Size(1126, 756);
            this.Controls.Add(this.paddingPanel);
            this.Location = new System.Drawing.Point(0, 141);
            this.MinimumSize = new System.Drawing.Size(950, 590);
            this.Name = "CitationStyleUploadDialog";
            this.Text = "CitationStyleUploadDialog";
            this.contentPanel.ResumeLayout(false);
            this.contentPanel.PerformLayout();
            this.mainTableLayoutPanel.ResumeLayout(false);
            this.localStylePropertiesLabelPanel.ResumeLayout(false);
            this.onlineStylePropertiesPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.waitPictureBox)).EndInit();
            this.buttonPanel.ResumeLayout(false);
            this.localStylePropertiesEditorsPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.paddingPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel contentPanel;
        private ZenlaNia.Controls.Button closeButton;
        private ZenlaNia.Controls.Label titleLabel;
        private System.Windows.Forms.TableLayoutPanel mainTableLayoutPanel;
        private System.Windows.Forms.Panel localStylePropertiesLabelPanel;
        private System.Windows.Forms.Panel buttonPanel;
        private System.Windows.Forms.Panel onlineStylePropertiesPanel;
        private ZenlaNia.Controls.ImageButton uploadButton;
        private ZenlaNia.Controls.TextEditor contentVersionEditor;
        private ZenlaNia.Controls.Label fileLabel;
        private ZenlaNia.Controls.CheckBox builtInCheckBox;
        private ZenlaNia.Controls.Label basedOnStyleNameLabel;
        private ZenlaNia.Controls.TextEditor basedOnStyleNameEditor;
        private ZenlaNia.Controls.Label keywordsLabel;
        private ZenlaNia.Controls.TextEditor keywordsEditor;
        private ZenlaNia.Controls.Label abbreviationsLabel;
        private ZenlaNia.Controls.TextEditor abbreviationsEditor;
        private ZenlaNia.Controls.Label currentCitaviVersionLabel;
        private ZenlaNia.Controls.TextEditor currentCitaviVersionEditor;
        private ZenlaNia.Controls.TextEditor uptodateSchemaVersionEditor;
        private ZenlaNia.Controls.Label uptodateSchemaVersionLabel;
        private ZenlaNia.Controls.Label modifiedByOnLabel;
        private ZenlaNia.Controls.Label createdByOnLabel;
        private ZenlaNia.Controls.TextEditor modifiedByOnEditor;
        private ZenlaNia.Controls.TextEditor createdByOnEditor;
        private ZenlaNia.Controls.Label internalNameLabel;
        private ZenlaNia.Controls.TextEditor savedSchemaVersionEditor;
        private ZenlaNia.Controls.TextEditor idEditor;
        private ZenlaNia.Controls.Label contentVersionLabel;
        private ZenlaNia.Controls.Label savedSchemaVersionLabel;
        private ZenlaNia.Controls.TextEditor internalNameEditor;
        private ZenlaNia.Controls.Label citationStyleIdLabel;
        private ZenlaNia.Controls.TextEditor lastSavedWithCitaviVersionEditor;
        private ZenlaNia.Controls.Label fileOnlineLabel;
        private ZenlaNia.Controls.TextEditor lastSavedWithCitaviVersionOnlineEditor;
        private ZenlaNia.Controls.TextEditor savedSchemaVersionOnlineEditor;
        private ZenlaNia.Controls.TextEditor modifiedByOnOnlineEditor;
        private ZenlaNia.Controls.TextEditor createdByOnOnlineEditor;
        private ZenlaNia.Controls.TextEditor idOnlineEditor;
        private ZenlaNia.Controls.TextEditor keywordsOnlineEditor;
        private ZenlaNia.Controls.TextEditor contentVersionOnlineEditor;
        private ZenlaNia.Controls.TextEditor abbreviationsOnlineEditor;
        private ZenlaNia.Controls.TextEditor basedOnStyleNameOnlineEditor;
        private ZenlaNia.Controls.TextEditor internalNameOnlineEditor;
        private ZenlaNia.Controls.Button citationStyleSettingsButton;
        private System.Windows.Forms.Panel paddingPanel;
        private ZenlaNia.Controls.Label lastSavedWithCitaviVersionLabel;
        private ZenlaNia.Controls.Button deleteButton;
        private System.Windows.Forms.PictureBox waitPictureBox;
        private System.Windows.Forms.Panel localStylePropertiesEditorsPanel;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label waitStatusLabel;
    }
}
