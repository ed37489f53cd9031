using System;
using System.ComponentModel;
using System.Windows.Forms;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using ZenlaNia.Resources;
using System.Drawing;
using Infragistics.Win.UltraWinToolbars;
using System.Data;
using System.Reflection;
using Infragistics.Win.UltraWinExplorerBar;
using System.Data.SqlClient;
using System.Collections.Generic;
using Infragistics.Win.UltraWinGrid;
using System.IO;
using ZenlaNia.Citavi.Shell;
using Infragistics.Win.UltraWinEditors;

    namespace ZenlaNia.Citavi.Shell
    {
        public class importExcelFile : ProjectShellForm
        {
            #region Private fields
            private ReferenceGridForm _gridForm;
            private ZenlaNia.Citavi.Shell.Controls.Help.CitaviHelpBox helpBox;
            private ZenlaNia.Controls.UltraGrid referencesMainGrid;
            private System.Windows.Forms.Panel panel1;
            private ZenlaNia.Controls.Label titleLabel;
            private ZenlaNia.Controls.Button cancelButton;
            private ZenlaNia.Controls.Button importButton;
        private ZenlaNia.Controls.TextEditor messageImportTextEditor;
        private ZenlaNia.Controls.Button selectExcelFileBrowseButton;
        private ZenlaNia.Controls.TextEditor fileNameTextEditor;
        private ZenlaNia.Controls.Label fileNameLabel;
        private ZenlaNia.Controls.TextEditor infoImportTextEditor;
        private ZenlaNia.Controls.CheckBox updateOnlyEmptyFieldsCheckBox;
        public DotNetProgressBarWithColor mainProgressBar;
        private System.Windows.Forms.RichTextBox infoRichTextBox;
        private bool updating = false;
        #endregion

        #region Constructors
        internal importExcelFile(ReferenceGridForm gridForm)
        {
            InitializeComponent();
            this._gridForm = gridForm;
            infoImportTextEditor.Visible = false;
            referencesMainGrid.Visible = false;
            infoImportTextEditor.Enabled = false;
            mainProgressBar.Visible = false;
            infoRichTextBox.Multiline = true;

        }

            public override void Localize()
            {
                Text = ControlTexts.ImportExcelFiles_importExcelFile;
                titleLabel.Text = ControlTexts.ImportExcelFiles_titleLabel;
                messageImportTextEditor.Text = ControlTexts.ImportExcelFiles_messageImportTextEditor;
                fileNameLabel.Text = ControlTexts.ImportExcelFiles_fileNameLabel;
                updateOnlyEmptyFieldsCheckBox.Text = ControlTexts.ImportExcelFiles_updateOnlyEmptyFieldsCheckBox;
                selectExcelFileBrowseButton.Text = ControlTexts.ImportExcelFiles_selectExcelFileBrowseButton;
                LocalizationSupport.LocalizeControls(this, importButton, cancelButton);

                base.Localize();
            }
            #endregion

            #region Methods
            protected override void OnClosing(CancelEventArgs e)
            {
                e.Cancel = updating;
                base.OnClosing(e);
                updating = false;
                this.Cursor = Cursors.Default;
            }
            protected override void OnLoad(EventArgs e)
            {
                base.ApplyScaling();
                base.OnLoad(e);
            }
            protected override void PerformCommand(string key, ToolBase tool, ListToolItem listToolItem, object tag)
            {
                try
                {
                    if (key.StartsWith("Select"))
                    {
                        var type = ReferenceType.GetReferenceType(key.Substring(6));
                        if (type == null) return;

                    }
                    else
                        HandlePerformCommandException(null, key, tool, listToolItem);

                    base.PerformCommand(key, tool, listToolItem, tag);
                }
                catch (Exception exception)
                {
                    HandlePerformCommandException(exception, key, tool, listToolItem);
                }
            }
            private void searchButton_Click(object sender, EventArgs e)
            {
                var filepath = ReferenceGridForm.GetExcelPathFile();

                if (filepath == null)
                    return;

                this.fileNameTextEditor.Text = filepath;
                this.importButton.Enabled = true;
            }

            private void importButton_Click(object sender, EventArgs e)
            {
                infoImportTextEditor.Visible = false;
                infoRichTextBox.Clear();
                infoRichTextBox.Visible = false;
                Cursor = Cursors.WaitCursor;
                updating = true;
                var pathFile = this.fileNameTextEditor.Text;
                mainProgressBar.BackColor = KnownColors.DarkDarkBlue;
                mainProgressBar.Value = 0;
                mainProgressBar.Visible = true;
                this._gridForm.UpdateFromExcel(pathFile,this.updateOnlyEmptyFieldsCheckBox.Checked);
                infoRichTextBox.Visible = true;
            }

            private void cancelledButton_Click(object sender, EventArgs e)
            {
                Close(); 
                Dispose();
            }
            public void NoIdColumn(string messageTxt)
            {
                this.infoImportTextEditor.Text = messageTxt;
                this.infoImportTextEditor.ForeColor = Color.Red;
            this.infoImportTextEditor.Visible = true;
                this.referencesMainGrid.Visible = false;
            }

            public void AnyIDUpdated(string messageTxt)
            {
                this.infoImportTextEditor.Text = messageTxt;
                this.infoImportTextEditor.ForeColor = Color.Red;
                this.infoImportTextEditor.Visible = true;
                this.referencesMainGrid.Visible = false;
            }

            public void ProcessComplete(string messagetxt)
            {
                this.infoImportTextEditor.Text = messagetxt;
                this.infoImportTextEditor.ForeColor = Color.Green;
            this.infoImportTextEditor.Visible = true;
                this.referencesMainGrid.Visible = false;
                this.importButton.Enabled = false;
                this.cancelButton.Text = ControlTexts.ImportExcelFiles_Close;
            }


            public void IdsChanged(string messageTxt)
            {
                this.infoImportTextEditor.Text = messageTxt;
                this.infoImportTextEditor.ForeColor = Color.Red;
                this.infoImportTextEditor.Visible = true;
                this.referencesMainGrid.Visible = true;
            }

            public void ColumnIssues(object dtTable)
            {
                this.referencesMainGrid.DataSource = dtTable;
                this.referencesMainGrid.Visible = true;
            }

            public void ProgressSetValue(int progressValue)
            {
                this.mainProgressBar.Value = progressValue;
            }

            public int ProgressGetValue()
            {
                return this.mainProgressBar.Value;
            }
            public void AddStringBuilder(string dataText)
            {
                this.infoRichTextBox.AppendText(dataText);
            }
             public void GetDataRowToTable(DataTable table,string refId, PropertyInfo property,string colDescription)
            {
                var propName = property.Name == "PageCount"? "Page count" : property.Name;
                var newRow = table.NewRow();
                    newRow[0] = refId;
                    newRow[1] = propName;
                    newRow[2] = property.PropertyType.ToString();
                    newRow[3] = colDescription;
                    table.Rows.Add(newRow);
            }
            #endregion

            #region Dispose

            protected override void Dispose(bool disposing)
            {
                base.Dispose(disposing);
            }

            #endregion

            #region Windows Forms Designer generated code
            /// <summary>
            /// Required method for Designer support - do not modify
            /// the contents of this method with the code editor.
            /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506")]
        [System.CodeDom.Compiler.GeneratedCode("Windows Forms Designer", "2010")]
            private void InitializeComponent()
            {
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand2 = new Infragistics.Win.UltraWinGrid.UltraGridBand("PersonDisplayItem", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("FirstName");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn3 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("LastName");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn4 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("MiddleName", -1, null, 0, Infragistics.Win.UltraWinGrid.SortIndicator.Ascending, false);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn5 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Abbreviation");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn6 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Prefix");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn7 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Suffix");
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(importExcelFile));
            this.helpBox = new ZenlaNia.Citavi.Shell.Controls.Help.CitaviHelpBox();
            this.referencesMainGrid = new ZenlaNia.Controls.UltraGrid();
            this.infoImportTextEditor = new ZenlaNia.Controls.TextEditor();
            this.panel1 = new System.Windows.Forms.Panel();
            this.infoRichTextBox = new System.Windows.Forms.RichTextBox();
            this.updateOnlyEmptyFieldsCheckBox = new ZenlaNia.Controls.CheckBox();
            this.selectExcelFileBrowseButton = new ZenlaNia.Controls.Button();
            this.mainProgressBar = new ZenlaNia.Controls.DotNetProgressBarWithColor();
            this.fileNameTextEditor = new ZenlaNia.Controls.TextEditor();
            this.fileNameLabel = new ZenlaNia.Controls.Label();
            this.messageImportTextEditor = new ZenlaNia.Controls.TextEditor();
            this.titleLabel = new ZenlaNia.Controls.Label();
            this.cancelButton = new ZenlaNia.Controls.Button();
            this.importButton = new ZenlaNia.Controls.Button();
            ((System.ComponentModel.ISupportInitialize)(this.referencesMainGrid)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // helpBox
            // 
            this.helpBox.Dock = System.Windows.Forms.DockStyle.Right;
            this.helpBox.Location = new System.Drawing.Point(735, 0);
            this.helpBox.Margin = new System.Windows.Forms.Padding(0);
            this.helpBox.Name = "helpBox";
            this.helpBox.Size = new System.Drawing.Size(200, 504);
            this.helpBox.TabIndex = 1;
            // 
            // referencesMainGrid
            // 
            this.referencesMainGrid.AllowCellActivation = true;
            this.referencesMainGrid.AllowDrop = true;
            appearance1.BackColor = System.Drawing.Color.White;
            this.referencesMainGrid.DisplayLayout.Appearance = appearance1;
            this.referencesMainGrid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
            ultraGridColumn2.Header.VisiblePosition = 1;
            ultraGridColumn2.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
            ultraGridColumn2.Width = 175;
            ultraGridColumn3.Header.VisiblePosition = 0;
            ultraGridColumn3.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
            ultraGridColumn3.Width = 118;
            ultraGridColumn4.Header.VisiblePosition = 2;
            ultraGridColumn4.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
            ultraGridColumn4.Width = 127;
            ultraGridColumn5.Header.VisiblePosition = 3;
            ultraGridColumn6.Header.VisiblePosition = 4;
            ultraGridColumn6.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
            ultraGridColumn6.Width = 58;
            ultraGridColumn7.Header.VisiblePosition = 5;
            ultraGridColumn7.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
            ultraGridColumn7.Width = 85;
            ultraGridBand2.Columns.AddRange(new object[] {
            ultraGridColumn2,
            ultraGridColumn3,
            ultraGridColumn4,
            ultraGridColumn5,
            ultraGridColumn6,
            ultraGridColumn7});
            ultraGridBand2.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortSingle;
            this.referencesMainGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand2);
            this.referencesMainGrid.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.referencesMainGrid.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.referencesMainGrid.DisplayLayout.InterBandSpacing = 0;
            this.referencesMainGrid.DisplayLayout.MaxBandDepth = 1;
            this.referencesMainGrid.DisplayLayout.MaxColScrollRegions = 1;
            this.referencesMainGrid.DisplayLayout.MaxRowScrollRegions = 2;
            appearance3.BackColor = System.Drawing.Color.White;
            this.referencesMainGrid.DisplayLayout.Override.AddRowAppearance = appearance3;
            this.referencesMainGrid.DisplayLayout.Override.AddRowEditNotificationInterface = Infragistics.Win.UltraWinGrid.AddRowEditNotificationInterface.IEditableObject;
            this.referencesMainGrid.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.FixedAddRowOnTop;
            this.referencesMainGrid.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
            this.referencesMainGrid.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
            this.referencesMainGrid.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.True;
            this.referencesMainGrid.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.True;
            this.referencesMainGrid.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Solid;
            this.referencesMainGrid.DisplayLayout.Override.BorderStyleHeader = Infragistics.Win.UIElementBorderStyle.None;
            this.referencesMainGrid.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Solid;
            this.referencesMainGrid.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.Edit;
            this.referencesMainGrid.DisplayLayout.Override.CellDisplayStyle = Infragistics.Win.UltraWinGrid.CellDisplayStyle.FullEditorDisplay;
            this.referencesMainGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.Standard;
            this.referencesMainGrid.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
            appearance4.BorderColor = System.Drawing.Color.Transparent;
            this.referencesMainGrid.DisplayLayout.Override.TemplateAddRowCellAppearance = appearance4;
            this.referencesMainGrid.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToLastItem;
            this.referencesMainGrid.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.referencesMainGrid.EnableTypeAhead = false;
            this.referencesMainGrid.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.referencesMainGrid.Location = new System.Drawing.Point(20, 258);
            this.referencesMainGrid.Margin = new System.Windows.Forms.Padding(0, 0, 0, 10);
            this.referencesMainGrid.Name = "referencesMainGrid";
            this.referencesMainGrid.Size = new System.Drawing.Size(694, 195);
            this.referencesMainGrid.TabIndex = 107;
            // 
            // infoImportTextEditor
            // 
            this.infoImportTextEditor.AllowCut = false;
            this.infoImportTextEditor.AllowPaste = false;
            this.infoImportTextEditor.AutoHeight = true;
            this.infoImportTextEditor.BorderStyle = ZenlaNia.Controls.BorderStyle.None;
            this.infoImportTextEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.infoImportTextEditor.ForeColor = System.Drawing.Color.Green;
            this.infoImportTextEditor.Location = new System.Drawing.Point(20, 228);
            this.infoImportTextEditor.Multiline = true;
            this.infoImportTextEditor.Name = "infoImportTextEditor";
            this.infoImportTextEditor.ReadOnly = true;
            this.infoImportTextEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.One;
            this.infoImportTextEditor.Size = new System.Drawing.Size(694, 21);
            this.infoImportTextEditor.TabIndex = 106;
            this.infoImportTextEditor.TabStop = false;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.infoRichTextBox);
            this.panel1.Controls.Add(this.updateOnlyEmptyFieldsCheckBox);
            this.panel1.Controls.Add(this.selectExcelFileBrowseButton);
            this.panel1.Controls.Add(this.mainProgressBar);
            this.panel1.Controls.Add(this.fileNameTextEditor);
            this.panel1.Controls.Add(this.fileNameLabel);
            this.panel1.Controls.Add(this.messageImportTextEditor);
            this.panel1.Controls.Add(this.referencesMainGrid);
            this.panel1.Controls.Add(this.infoImportTextEditor);
            this.panel1.Controls.Add(this.titleLabel);
            this.panel1.Controls.Add(this.cancelButton);
            this.panel1.Controls.Add(this.importButton);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(20, 20, 20, 10);
            this.panel1.Size = new System.Drawing.Size(735, 504);
            this.panel1.TabIndex = 9;
            // 
            // infoRichTextBox
            // 
            this.infoRichTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.infoRichTextBox.Location = new System.Drawing.Point(20, 258);
            this.infoRichTextBox.Name = "infoRichTextBox";
            this.infoRichTextBox.Size = new System.Drawing.Size(694, 195);
            this.infoRichTextBox.TabIndex = 5;
            this.infoRichTextBox.Text = "";
            // 
            // updateOnlyEmptyFieldsCheckBox
            // 
            this.updateOnlyEmptyFieldsCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.updateOnlyEmptyFieldsCheckBox.AutoSize = true;
            this.updateOnlyEmptyFieldsCheckBox.Location = new System.Drawing.Point(145, 182);
            this.updateOnlyEmptyFieldsCheckBox.Name = "updateOnlyEmptyFieldsCheckBox";
            this.updateOnlyEmptyFieldsCheckBox.Size = new System.Drawing.Size(158, 19);
            this.updateOnlyEmptyFieldsCheckBox.TabIndex = 112;
            this.updateOnlyEmptyFieldsCheckBox.Text = "Update only empty fields";
            // 
            // selectExcelFileBrowseButton
            // 
            this.selectExcelFileBrowseButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.selectExcelFileBrowseButton.Location = new System.Drawing.Point(615, 152);
            this.selectExcelFileBrowseButton.Margin = new System.Windows.Forms.Padding(6, 5, 0, 0);
            this.selectExcelFileBrowseButton.Name = "selectExcelFileBrowseButton";
            this.selectExcelFileBrowseButton.Size = new System.Drawing.Size(100, 23);
            this.selectExcelFileBrowseButton.TabIndex = 111;
            this.selectExcelFileBrowseButton.Text = "Browse...";
            this.selectExcelFileBrowseButton.Click += new System.EventHandler(this.searchButton_Click);
            // 
            // mainProgressBar
            // 
            this.mainProgressBar.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.mainProgressBar.Location = new System.Drawing.Point(20, 210);
            this.mainProgressBar.Margin = new System.Windows.Forms.Padding(10, 0, 10, 0);
            this.mainProgressBar.Name = "mainProgressBar";
            this.mainProgressBar.Size = new System.Drawing.Size(694, 10);
            this.mainProgressBar.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.mainProgressBar.TabIndex = 5;
            // 
            // fileNameTextEditor
            // 
            this.fileNameTextEditor.AllowCut = false;
            this.fileNameTextEditor.AllowPaste = false;
            this.fileNameTextEditor.AllowZoom = false;
            this.fileNameTextEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.fileNameTextEditor.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.fileNameTextEditor.DropDownAutoWidth = false;
            this.fileNameTextEditor.Label = this.fileNameLabel;
            this.fileNameTextEditor.Location = new System.Drawing.Point(145, 153);
            this.fileNameTextEditor.Name = "fileNameTextEditor";
            this.fileNameTextEditor.ReadOnly = true;
            this.fileNameTextEditor.Size = new System.Drawing.Size(464, 21);
            this.fileNameTextEditor.TabIndex = 109;
            // 
            // fileNameLabel
            // 
            this.fileNameLabel.AutoSize = false;
            this.fileNameLabel.Location = new System.Drawing.Point(28, 155);
            this.fileNameLabel.Name = "fileNameLabel";
            this.fileNameLabel.Size = new System.Drawing.Size(112, 15);
            this.fileNameLabel.TabIndex = 110;
            this.fileNameLabel.Text = "File name:\r\n";
            this.fileNameLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // messageImportTextEditor
            // 
            this.messageImportTextEditor.AllowCut = false;
            this.messageImportTextEditor.AllowPaste = false;
            this.messageImportTextEditor.AutoHeight = true;
            this.messageImportTextEditor.BorderStyle = ZenlaNia.Controls.BorderStyle.None;
            this.messageImportTextEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.messageImportTextEditor.ForeColor = System.Drawing.SystemColors.WindowText;
            this.messageImportTextEditor.Location = new System.Drawing.Point(20, 60);
            this.messageImportTextEditor.Multiline = true;
            this.messageImportTextEditor.Name = "messageImportTextEditor";
            this.messageImportTextEditor.ReadOnly = true;
            this.messageImportTextEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.One;
            this.messageImportTextEditor.Size = new System.Drawing.Size(694, 111);
            this.messageImportTextEditor.TabIndex = 108;
            this.messageImportTextEditor.TabStop = false;
            this.messageImportTextEditor.Text = resources.GetString("messageImportTextEditor.Text");
            // 
            // titleLabel
            // 
            this.titleLabel.Location = new System.Drawing.Point(20, 20);
            this.titleLabel.Name = "titleLabel";
            this.titleLabel.Size = new System.Drawing.Size(123, 21);
            this.titleLabel.Style = ZenlaNia.Controls.LabelStyle.HeadLine;
            this.titleLabel.TabIndex = 6;
            this.titleLabel.Text = "Import Excel File";
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(629, 471);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(85, 23);
            this.cancelButton.TabIndex = 2;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.Click += new System.EventHandler(this.cancelledButton_Click);
            // 
            // importButton
            // 
            this.importButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.importButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.importButton.Enabled = false;
            this.importButton.Location = new System.Drawing.Point(538, 471);
            this.importButton.Name = "importButton";
            this.importButton.Size = new System.Drawing.Size(85, 23);
            this.importButton.TabIndex = 1;
            this.importButton.Text = "Import";
            this.importButton.Click += new System.EventHandler(this.importButton_Click);
            // 
            // importExcelFile
            // 
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(935, 504);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.helpBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(951, 543);
            this.Name = "importExcelFile";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.StaticHelpContext = ZenlaNia.Citavi.HelpContext.UpdateFromExcel;
            this.Text = "Update references form Excel file";
            ((System.ComponentModel.ISupportInitialize)(this.referencesMainGrid)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

            }
            #endregion
        }
    }
