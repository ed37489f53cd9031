namespace ZenlaNia.Citavi.Shell
{
    public partial class SeriesTitleForm
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("SeriesTitleListDisplayItem", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("AdditionalInformation");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Editors");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn3 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Name");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn4 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("References");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn5 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("WorkingSeriesTitle", 0);
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand2 = new Infragistics.Win.UltraWinGrid.UltraGridBand("AdditionalInformation", 0);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn6 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Value", -1, null, 0, Infragistics.Win.UltraWinGrid.SortIndicator.Ascending, false);
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand3 = new Infragistics.Win.UltraWinGrid.UltraGridBand("Editors", 0);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn7 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Name");
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand4 = new Infragistics.Win.UltraWinGrid.UltraGridBand("References", 0);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn8 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ShortTitle");
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.OptionSet optionSet1 = new Infragistics.Win.UltraWinToolbars.OptionSet("Language");
            Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar1 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("Standard");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("New");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Merge");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("DeleteSeriesTitle");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("New");
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool5 = new Infragistics.Win.UltraWinToolbars.ButtonTool("DeleteSeriesTitle");
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool6 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Merge");
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool7 = new Infragistics.Win.UltraWinToolbars.ButtonTool("LinkLabelShortcut");
            this.contentPanel = new System.Windows.Forms.Panel();
            this.createdModifedInfoMenuButton = new ZenlaNia.Controls.MenuButton3();
            this.mainGrid = new ZenlaNia.Controls.UltraGrid();
            this.mainGridBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.cancelledButton = new ZenlaNia.Controls.Button();
            this.okButton = new ZenlaNia.Controls.Button();
            this.standardAbbreviationLabel = new ZenlaNia.Controls.Label();
            this.standardAbbreviationEditor = new ZenlaNia.Controls.TextEditor();
            this.titleLabel = new ZenlaNia.Controls.Label();
            this.nameLabel = new ZenlaNia.Controls.Label();
            this.nameEditor = new ZenlaNia.Controls.TextEditor();
            this.notesLabel = new ZenlaNia.Controls.Label();
            this.notesEditor = new ZenlaNia.Controls.TextEditor();
            this.userAbbreviation1Label = new ZenlaNia.Controls.Label();
            this.userAbbreviation1Editor = new ZenlaNia.Controls.TextEditor();
            this.userAbbreviation2Editor = new ZenlaNia.Controls.TextEditor();
            this.userAbbreviation2Label = new ZenlaNia.Controls.Label();
            this.editorsLabel = new ZenlaNia.Controls.Label();
            this.editorsEditor = new ZenlaNia.Controls.TextEditor();
            this.helpBox = new ZenlaNia.Citavi.Shell.Controls.Help.CitaviHelpBox();
            this.paddingPanel = new System.Windows.Forms.Panel();
            this.toolbarsManager = new ZenlaNia.Controls.ToolbarsManager(this.components);
            this._SeriesTitleForm_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._SeriesTitleForm_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._SeriesTitleForm_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._SeriesTitleForm_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.contentPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mainGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mainGridBindingSource)).BeginInit();
            this.paddingPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.toolbarsManager)).BeginInit();
            this.SuspendLayout();
            // 
            // contentPanel
            // 
            this.contentPanel.Controls.Add(this.createdModifedInfoMenuButton);
            this.contentPanel.Controls.Add(this.mainGrid);
            this.contentPanel.Controls.Add(this.cancelledButton);
            this.contentPanel.Controls.Add(this.okButton);
            this.contentPanel.Controls.Add(this.standardAbbreviationLabel);
            this.contentPanel.Controls.Add(this.standardAbbreviationEditor);
            this.contentPanel.Controls.Add(this.titleLabel);
            this.contentPanel.Controls.Add(this.nameLabel);
            this.contentPanel.Controls.Add(this.nameEditor);
            this.contentPanel.Controls.Add(this.notesLabel);
            this.contentPanel.Controls.Add(this.notesEditor);
            this.contentPanel.Controls.Add(this.userAbbreviation1Label);
            this.contentPanel.Controls.Add(this.userAbbreviation1Editor);
            this.contentPanel.Controls.Add(this.userAbbreviation2Editor);
            this.contentPanel.Controls.Add(this.userAbbreviation2Label);
            this.contentPanel.Controls.Add(this.editorsLabel);
            this.contentPanel.Controls.Add(this.editorsEditor);
            this.contentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.contentPanel.Location = new System.Drawing.Point(20, 20);
            this.contentPanel.Name = "contentPanel";
            this.contentPanel.Size = new System.Drawing.Size(400, 376);
            this.contentPanel.TabIndex = 0;
            // 
            // createdModifedInfoMenuButton
            // 
            this.createdModifedInfoMenuButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.createdModifedInfoMenuButton.FlatAppearance.BorderSize = 0;
            this.createdModifedInfoMenuButton.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.CreatedModifiedInfo;
            this.createdModifedInfoMenuButton.Location = new System.Drawing.Point(0, 352);
            this.createdModifedInfoMenuButton.Name = "createdModifedInfoMenuButton";
            this.createdModifedInfoMenuButton.Padding = new System.Windows.Forms.Padding(0, 0, 2, 1);
            this.createdModifedInfoMenuButton.Size = new System.Drawing.Size(24, 24);
            this.createdModifedInfoMenuButton.TabIndex = 16;
            this.createdModifedInfoMenuButton.UseVisualStyleBackColor = true;
            this.createdModifedInfoMenuButton.Click += new System.EventHandler(this.createdModifedInfoMenuButton_Click);
            // 
            // mainGrid
            // 
            this.mainGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mainGrid.DataSource = this.mainGridBindingSource;
            appearance.BackColor = System.Drawing.Color.White;
            this.mainGrid.DisplayLayout.Appearance = appearance;
            this.mainGrid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            ultraGridBand1.ColHeadersVisible = false;
            ultraGridColumn1.Header.VisiblePosition = 2;
            ultraGridColumn2.Header.VisiblePosition = 3;
            ultraGridColumn3.Header.VisiblePosition = 0;
            ultraGridColumn3.Hidden = true;
            ultraGridColumn3.RowLayoutColumnInfo.OriginX = 0;
            ultraGridColumn3.RowLayoutColumnInfo.OriginY = 0;
            ultraGridColumn3.RowLayoutColumnInfo.PreferredCellSize = new System.Drawing.Size(265, 0);
            ultraGridColumn3.RowLayoutColumnInfo.SpanX = 1;
            ultraGridColumn3.RowLayoutColumnInfo.SpanY = 2;
            ultraGridColumn3.Width = 309;
            ultraGridColumn4.Header.VisiblePosition = 4;
            ultraGridColumn5.Header.VisiblePosition = 1;
            ultraGridColumn5.Width = 400;
            ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn1,
            ultraGridColumn2,
            ultraGridColumn3,
            ultraGridColumn4,
            ultraGridColumn5});
            ultraGridBand1.Indentation = 0;
            ultraGridBand1.Override.AllowRowLayoutCellSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            ultraGridBand1.Override.AllowRowLayoutCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            ultraGridBand1.Override.AllowRowLayoutColMoving = Infragistics.Win.Layout.GridBagLayoutAllowMoving.None;
            ultraGridBand1.Override.AllowRowLayoutLabelSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            ultraGridBand1.Override.AllowRowLayoutLabelSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            appearance1.Image = Properties.Resources.SeriesTitle;
            ultraGridBand1.Override.RowAppearance = appearance1;
            appearance2.BackColor = System.Drawing.Color.White;
            ultraGridBand1.Override.SelectedRowAppearance = appearance2;
            ultraGridBand2.ColHeadersVisible = false;
            ultraGridColumn6.Header.VisiblePosition = 0;
            ultraGridColumn6.Width = 359;
            ultraGridBand2.Columns.AddRange(new object[] {
            ultraGridColumn6});
            ultraGridBand2.Hidden = true;
            ultraGridBand2.Indentation = 22;
            ultraGridBand2.Override.CellDisplayStyle = Infragistics.Win.UltraWinGrid.CellDisplayStyle.FormattedText;
            appearance3.BackColor = System.Drawing.Color.White;
            appearance3.FontData.ItalicAsString = "True";
            ultraGridBand3.ColHeadersVisible = false;
            ultraGridColumn7.Header.VisiblePosition = 0;
            ultraGridColumn7.RowLayoutColumnInfo.CellInsets.Left = 22;
            ultraGridColumn7.Width = 508;
            ultraGridBand3.Columns.AddRange(new object[] {
            ultraGridColumn7});
            ultraGridBand3.Header.Appearance = appearance3;
            ultraGridBand3.Header.Enabled = false;
            ultraGridBand3.HeaderVisible = true;
            ultraGridBand3.Indentation = 22;
            appearance4.Image = Properties.Resources.Person;
            ultraGridBand3.Override.RowAppearance = appearance4;
            ultraGridBand3.RowLayoutStyle = Infragistics.Win.UltraWinGrid.RowLayoutStyle.ColumnLayout;
            ultraGridBand4.ColHeadersVisible = false;
            ultraGridColumn8.Header.VisiblePosition = 0;
            ultraGridColumn8.RowLayoutColumnInfo.CellInsets.Left = 22;
            ultraGridBand4.Columns.AddRange(new object[] {
            ultraGridColumn8});
            appearance5.BackColor = System.Drawing.Color.White;
            appearance5.FontData.ItalicAsString = "True";
            ultraGridBand4.Header.Appearance = appearance5;
            ultraGridBand4.Header.Enabled = false;
            ultraGridBand4.HeaderVisible = true;
            ultraGridBand4.Indentation = 22;
            appearance6.Image = Properties.Resources.References;
            ultraGridBand4.Override.RowAppearance = appearance6;
            ultraGridBand4.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            ultraGridBand4.RowLayoutStyle = Infragistics.Win.UltraWinGrid.RowLayoutStyle.ColumnLayout;
            this.mainGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            this.mainGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand2);
            this.mainGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand3);
            this.mainGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand4);
            this.mainGrid.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.mainGrid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance7.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance7.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance7.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance7.BorderColor = System.Drawing.SystemColors.Window;
            this.mainGrid.DisplayLayout.GroupByBox.Appearance = appearance7;
            appearance8.ForeColor = System.Drawing.SystemColors.GrayText;
            this.mainGrid.DisplayLayout.GroupByBox.BandLabelAppearance = appearance8;
            this.mainGrid.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance9.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance9.BackColor2 = System.Drawing.SystemColors.Control;
            appearance9.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance9.ForeColor = System.Drawing.SystemColors.GrayText;
            this.mainGrid.DisplayLayout.GroupByBox.PromptAppearance = appearance9;
            this.mainGrid.DisplayLayout.InterBandSpacing = 0;
            this.mainGrid.DisplayLayout.MaxBandDepth = 2;
            this.mainGrid.DisplayLayout.MaxColScrollRegions = 1;
            this.mainGrid.DisplayLayout.MaxRowScrollRegions = 3;
            this.mainGrid.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.mainGrid.DisplayLayout.Override.AllowRowLayoutCellSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.mainGrid.DisplayLayout.Override.AllowRowLayoutCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.mainGrid.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.None;
            this.mainGrid.DisplayLayout.Override.BorderStyleHeader = Infragistics.Win.UIElementBorderStyle.None;
            this.mainGrid.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.None;
            this.mainGrid.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            this.mainGrid.DisplayLayout.Override.CellPadding = 0;
            this.mainGrid.DisplayLayout.Override.ExpansionIndicator = Infragistics.Win.UltraWinGrid.ShowExpansionIndicator.Never;
            appearance10.TextHAlignAsString = "Left";
            this.mainGrid.DisplayLayout.Override.HeaderAppearance = appearance10;
            this.mainGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.Standard;
            appearance11.BackColor = System.Drawing.SystemColors.Window;
            this.mainGrid.DisplayLayout.Override.RowAppearance = appearance11;
            this.mainGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.mainGrid.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.AutoFixed;
            this.mainGrid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.SingleAutoDrag;
            appearance12.BackColor = System.Drawing.SystemColors.ControlLight;
            this.mainGrid.DisplayLayout.Override.TemplateAddRowAppearance = appearance12;
            this.mainGrid.DisplayLayout.RowConnectorStyle = Infragistics.Win.UltraWinGrid.RowConnectorStyle.None;
            this.mainGrid.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.mainGrid.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.mainGrid.Location = new System.Drawing.Point(0, 259);
            this.mainGrid.Name = "mainGrid";
            this.mainGrid.Size = new System.Drawing.Size(400, 84);
            this.mainGrid.TabIndex = 13;
            this.mainGrid.Text = "ultraGrid1";
            this.mainGrid.DoubleClickRow += new Infragistics.Win.UltraWinGrid.DoubleClickRowEventHandler(this.mainGrid_DoubleClickRow);
            // 
            // mainGridBindingSource
            // 
            this.mainGridBindingSource.AllowNew = false;
            this.mainGridBindingSource.DataSource = typeof(ZenlaNia.Citavi.Shell.SeriesTitleListDisplayCollection);
            // 
            // cancelledButton
            // 
            this.cancelledButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelledButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelledButton.Location = new System.Drawing.Point(315, 353);
            this.cancelledButton.Name = "cancelledButton";
            this.cancelledButton.Size = new System.Drawing.Size(85, 23);
            this.cancelledButton.TabIndex = 15;
            this.cancelledButton.Text = "Cancel";
            this.cancelledButton.Click += new System.EventHandler(this.cancelledButton_Click);
            // 
            // okButton
            // 
            this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.okButton.Location = new System.Drawing.Point(224, 353);
            this.okButton.Margin = new System.Windows.Forms.Padding(0, 0, 0, 10);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(85, 23);
            this.okButton.TabIndex = 14;
            this.okButton.Text = "OK";
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // standardAbbreviationLabel
            // 
            this.standardAbbreviationLabel.AutoSize = false;
            this.standardAbbreviationLabel.Location = new System.Drawing.Point(0, 122);
            this.standardAbbreviationLabel.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.standardAbbreviationLabel.Name = "standardAbbreviationLabel";
            this.standardAbbreviationLabel.Size = new System.Drawing.Size(108, 15);
            this.standardAbbreviationLabel.TabIndex = 5;
            this.standardAbbreviationLabel.Text = "Abkürzung 1:";
            // 
            // standardAbbreviationEditor
            // 
            this.standardAbbreviationEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.helpBox.SetCitaviHelpProvider_HelpContext(this.standardAbbreviationEditor, ZenlaNia.Citavi.HelpContext.SeriesTitleStandardAbbreviation);
            this.standardAbbreviationEditor.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.standardAbbreviationEditor.Location = new System.Drawing.Point(110, 119);
            this.standardAbbreviationEditor.Margin = new System.Windows.Forms.Padding(0, 0, 20, 0);
            this.standardAbbreviationEditor.Name = "standardAbbreviationEditor";
            this.standardAbbreviationEditor.Size = new System.Drawing.Size(290, 21);
            this.standardAbbreviationEditor.TabIndex = 6;
            this.standardAbbreviationEditor.Validating += new System.ComponentModel.CancelEventHandler(this.standardAbbreviationEditor_Validating);
            // 
            // titleLabel
            // 
            this.titleLabel.Location = new System.Drawing.Point(0, 0);
            this.titleLabel.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.titleLabel.Name = "titleLabel";
            this.titleLabel.Size = new System.Drawing.Size(49, 21);
            this.titleLabel.Style = ZenlaNia.Controls.LabelStyle.Title;
            this.titleLabel.TabIndex = 0;
            this.titleLabel.Text = "Reihe";
            // 
            // nameLabel
            // 
            this.nameLabel.AutoSize = false;
            this.nameLabel.Location = new System.Drawing.Point(0, 43);
            this.nameLabel.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.nameLabel.Name = "nameLabel";
            this.nameLabel.Size = new System.Drawing.Size(108, 15);
            this.nameLabel.TabIndex = 1;
            this.nameLabel.Text = "Name:";
            // 
            // nameEditor
            // 
            this.nameEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.helpBox.SetCitaviHelpProvider_HelpContext(this.nameEditor, ZenlaNia.Citavi.HelpContext.SeriesTitleName);
            this.nameEditor.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.nameEditor.Location = new System.Drawing.Point(110, 40);
            this.nameEditor.Margin = new System.Windows.Forms.Padding(0, 20, 20, 0);
            this.nameEditor.Multiline = true;
            this.nameEditor.Name = "nameEditor";
            this.nameEditor.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
            this.nameEditor.Size = new System.Drawing.Size(290, 41);
            this.nameEditor.TabIndex = 2;
            this.nameEditor.Validating += new System.ComponentModel.CancelEventHandler(this.nameEditor_Validating);
            // 
            // notesLabel
            // 
            this.notesLabel.AutoSize = false;
            this.notesLabel.Location = new System.Drawing.Point(0, 182);
            this.notesLabel.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.notesLabel.Name = "notesLabel";
            this.notesLabel.Size = new System.Drawing.Size(108, 15);
            this.notesLabel.TabIndex = 11;
            this.notesLabel.Text = "Notiz:";
            // 
            // notesEditor
            // 
            this.notesEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.helpBox.SetCitaviHelpProvider_HelpContext(this.notesEditor, ZenlaNia.Citavi.HelpContext.SeriesTitleNotes);
            this.notesEditor.DetectLinks = true;
            this.notesEditor.Location = new System.Drawing.Point(110, 179);
            this.notesEditor.Margin = new System.Windows.Forms.Padding(0, 0, 20, 20);
            this.notesEditor.Multiline = true;
            this.notesEditor.Name = "notesEditor";
            this.notesEditor.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
            this.notesEditor.Size = new System.Drawing.Size(290, 60);
            this.notesEditor.TabIndex = 12;
            this.notesEditor.Validating += new System.ComponentModel.CancelEventHandler(this.notesEditor_Validating);
            // 
            // userAbbreviation1Label
            // 
            this.userAbbreviation1Label.AutoSize = false;
            this.userAbbreviation1Label.Location = new System.Drawing.Point(0, 142);
            this.userAbbreviation1Label.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.userAbbreviation1Label.Name = "userAbbreviation1Label";
            this.userAbbreviation1Label.Size = new System.Drawing.Size(108, 15);
            this.userAbbreviation1Label.TabIndex = 7;
            this.userAbbreviation1Label.Text = "Abkürzung 2:";
            // 
            // userAbbreviation1Editor
            // 
            this.userAbbreviation1Editor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.helpBox.SetCitaviHelpProvider_HelpContext(this.userAbbreviation1Editor, ZenlaNia.Citavi.HelpContext.SeriesTitleUserAbbreviation1);
            this.userAbbreviation1Editor.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.userAbbreviation1Editor.Location = new System.Drawing.Point(110, 139);
            this.userAbbreviation1Editor.Margin = new System.Windows.Forms.Padding(0, 0, 20, 0);
            this.userAbbreviation1Editor.Name = "userAbbreviation1Editor";
            this.userAbbreviation1Editor.Size = new System.Drawing.Size(290, 21);
            this.userAbbreviation1Editor.TabIndex = 8;
            this.userAbbreviation1Editor.Validating += new System.ComponentModel.CancelEventHandler(this.userAbbreviation1Editor_Validating);
            // 
            // userAbbreviation2Editor
            // 
            this.userAbbreviation2Editor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.helpBox.SetCitaviHelpProvider_HelpContext(this.userAbbreviation2Editor, ZenlaNia.Citavi.HelpContext.SeriesTitleUserAbbreviation2);
            this.userAbbreviation2Editor.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.userAbbreviation2Editor.Location = new System.Drawing.Point(110, 159);
            this.userAbbreviation2Editor.Margin = new System.Windows.Forms.Padding(0, 0, 20, 0);
            this.userAbbreviation2Editor.Name = "userAbbreviation2Editor";
            this.userAbbreviation2Editor.Size = new System.Drawing.Size(290, 21);
            this.userAbbreviation2Editor.TabIndex = 10;
            this.userAbbreviation2Editor.Validating += new System.ComponentModel.CancelEventHandler(this.userAbbreviation2Editor_Validating);
            // 
            // userAbbreviation2Label
            // 
            this.userAbbreviation2Label.AutoSize = false;
            this.userAbbreviation2Label.Location = new System.Drawing.Point(0, 162);
            this.userAbbreviation2Label.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.userAbbreviation2Label.Name = "userAbbreviation2Label";
            this.userAbbreviation2Label.Size = new System.Drawing.Size(108, 15);
            this.userAbbreviation2Label.TabIndex = 9;
            this.userAbbreviation2Label.Text = "Abkürzung 3:";
            // 
            // editorsLabel
            // 
            this.editorsLabel.AutoSize = false;
            this.editorsLabel.Location = new System.Drawing.Point(0, 83);
            this.editorsLabel.Name = "editorsLabel";
            this.editorsLabel.Size = new System.Drawing.Size(108, 15);
            this.editorsLabel.Style = ZenlaNia.Controls.LabelStyle.LinkButton;
            this.editorsLabel.TabIndex = 3;
            this.editorsLabel.TabStop = true;
            this.editorsLabel.Text = "Herausgeber:";
            this.editorsLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.editorsLabel_LinkClicked);
            // 
            // editorsEditor
            // 
            this.editorsEditor.AllowUndo = false;
            this.editorsEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.helpBox.SetCitaviHelpProvider_HelpContext(this.editorsEditor, ZenlaNia.Citavi.HelpContext.SeriesTitleEditors);
            this.editorsEditor.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.editorsEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.DropDownList;
            this.editorsEditor.Location = new System.Drawing.Point(110, 80);
            this.editorsEditor.Margin = new System.Windows.Forms.Padding(0, 0, 20, 0);
            this.editorsEditor.Multiline = true;
            this.editorsEditor.Name = "editorsEditor";
            this.editorsEditor.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
            this.editorsEditor.Size = new System.Drawing.Size(290, 40);
            this.editorsEditor.TabIndex = 4;
            this.editorsEditor.Enter += new System.EventHandler(this.editorsEditor_Enter);
            this.editorsEditor.Validating += new System.ComponentModel.CancelEventHandler(this.editorsEditor_Validating);
            // 
            // helpBox
            // 
            this.helpBox.Dock = System.Windows.Forms.DockStyle.Right;
            this.helpBox.Location = new System.Drawing.Point(440, 27);
            this.helpBox.Name = "helpBox";
            this.helpBox.Size = new System.Drawing.Size(200, 406);
            this.helpBox.TabIndex = 0;
            this.helpBox.Text = "citaviHelpBox1";
            // 
            // paddingPanel
            // 
            this.paddingPanel.Controls.Add(this.contentPanel);
            this.paddingPanel.Cursor = System.Windows.Forms.Cursors.Default;
            this.paddingPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.paddingPanel.Location = new System.Drawing.Point(0, 27);
            this.paddingPanel.Name = "paddingPanel";
            this.paddingPanel.Padding = new System.Windows.Forms.Padding(20, 20, 20, 10);
            this.paddingPanel.Size = new System.Drawing.Size(440, 406);
            this.paddingPanel.TabIndex = 0;
            // 
            // toolbarsManager
            // 
            this.toolbarsManager.DesignerFlags = 1;
            this.toolbarsManager.DockWithinContainer = this;
            this.toolbarsManager.DockWithinContainerBaseType = typeof(ProjectShellForm);
            optionSet1.AllowAllUp = false;
            this.toolbarsManager.OptionSets.Add(optionSet1);
            this.toolbarsManager.ShowFullMenusDelay = 500;
            this.toolbarsManager.Style = Infragistics.Win.UltraWinToolbars.ToolbarStyle.VisualStudio2005;
            ultraToolbar1.DockedColumn = 0;
            ultraToolbar1.DockedRow = 0;
            buttonTool1.InstanceProps.IsFirstInGroup = true;
            ultraToolbar1.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool1,
            buttonTool2,
            buttonTool3});
            ultraToolbar1.Text = "Standard";
            this.toolbarsManager.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            ultraToolbar1});
            appearance13.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.SeriesTitleAdd;
            buttonTool4.SharedPropsInternal.AppearancesSmall.Appearance = appearance13;
            buttonTool4.SharedPropsInternal.Caption = "New";
            buttonTool4.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageOnlyOnToolbars;
            buttonTool4.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlN;
            appearance14.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Delete;
            buttonTool5.SharedPropsInternal.AppearancesSmall.Appearance = appearance14;
            buttonTool5.SharedPropsInternal.Caption = "DeleteSeriesTitle";
            appearance15.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Merge;
            buttonTool6.SharedPropsInternal.AppearancesSmall.Appearance = appearance15;
            buttonTool6.SharedPropsInternal.Caption = "Merge";
            buttonTool6.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageOnlyOnToolbars;
            buttonTool7.SharedPropsInternal.Caption = "LinkLabelShortcut";
            buttonTool7.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.F9;
            this.toolbarsManager.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool4,
            buttonTool5,
            buttonTool6,
            buttonTool7});
            // 
            // _SeriesTitleForm_Toolbars_Dock_Area_Left
            // 
            this._SeriesTitleForm_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._SeriesTitleForm_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.White;
            this._SeriesTitleForm_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this._SeriesTitleForm_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._SeriesTitleForm_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 27);
            this._SeriesTitleForm_Toolbars_Dock_Area_Left.Name = "_SeriesTitleForm_Toolbars_Dock_Area_Left";
            this._SeriesTitleForm_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 406);
            this._SeriesTitleForm_Toolbars_Dock_Area_Left.ToolbarsManager = this.toolbarsManager;
            // 
            // _SeriesTitleForm_Toolbars_Dock_Area_Right
            // 
            this._SeriesTitleForm_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._SeriesTitleForm_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.White;
            this._SeriesTitleForm_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this._SeriesTitleForm_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._SeriesTitleForm_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(640, 27);
            this._SeriesTitleForm_Toolbars_Dock_Area_Right.Name = "_SeriesTitleForm_Toolbars_Dock_Area_Right";
            this._SeriesTitleForm_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 406);
            this._SeriesTitleForm_Toolbars_Dock_Area_Right.ToolbarsManager = this.toolbarsManager;
            // 
            // _SeriesTitleForm_Toolbars_Dock_Area_Top
            // 
            this._SeriesTitleForm_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._SeriesTitleForm_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.White;
            this._SeriesTitleForm_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this._SeriesTitleForm_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._SeriesTitleForm_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._SeriesTitleForm_Toolbars_Dock_Area_Top.Name = "_SeriesTitleForm_Toolbars_Dock_Area_Top";
            this._SeriesTitleForm_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(640, 27);
            this._SeriesTitleForm_Toolbars_Dock_Area_Top.ToolbarsManager = this.toolbarsManager;
            // 
            // _SeriesTitleForm_Toolbars_Dock_Area_Bottom
            // 
            this._SeriesTitleForm_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._SeriesTitleForm_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.White;
            this._SeriesTitleForm_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._SeriesTitleForm_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._SeriesTitleForm_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 433);
            this._SeriesTitleForm_Toolbars_Dock_Area_Bottom.Name = "_SeriesTitleForm_Toolbars_Dock_Area_Bottom";
            this._SeriesTitleForm_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(640, 0);
            this._SeriesTitleForm_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.toolbarsManager;
            // 
            // SeriesTitleForm
            // 
            this.CancelButton = this.cancelledButton;
            this.ClientSize = new System.Drawing.Size(640, 433);
            this.Controls.Add(this.paddingPanel);
            this.Controls.Add(this.helpBox);
            this.Controls.Add(this._SeriesTitleForm_Toolbars_Dock_Area_Left);
            this.Controls.Add(this._SeriesTitleForm_Toolbars_Dock_Area_Right);
            this.Controls.Add(this._SeriesTitleForm_Toolbars_Dock_Area_Bottom);
            this.Controls.Add(this._SeriesTitleForm_Toolbars_Dock_Area_Top);
            this.HasDynamicHelpContext = true;
            this.MaximizeBox = false;
            this.MinimumSize = new System.Drawing.Size(648, 462);
            this.Name = "SeriesTitleForm";
            this.Text = "Reihe";
            this.contentPanel.ResumeLayout(false);
            this.contentPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mainGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mainGridBindingSource)).EndInit();
            this.paddingPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.toolbarsManager)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        private ZenlaNia.Controls.Button cancelledButton;
        private ZenlaNia.Controls.Button okButton;
        private System.Windows.Forms.Panel contentPanel;
        private ZenlaNia.Controls.Label notesLabel;
        private ZenlaNia.Citavi.Shell.Controls.Help.CitaviHelpBox helpBox;
        private ZenlaNia.Controls.TextEditor notesEditor;
        private ZenlaNia.Controls.Label nameLabel;
        private ZenlaNia.Controls.TextEditor nameEditor;
        private ZenlaNia.Controls.Label standardAbbreviationLabel;
        private ZenlaNia.Controls.TextEditor standardAbbreviationEditor;
        private ZenlaNia.Controls.Label userAbbreviation1Label;
        private ZenlaNia.Controls.TextEditor userAbbreviation1Editor;
        private ZenlaNia.Controls.TextEditor userAbbreviation2Editor;
        private ZenlaNia.Controls.Label userAbbreviation2Label;
        private ZenlaNia.Controls.Label editorsLabel;
        private System.Windows.Forms.Panel paddingPanel;
        private ZenlaNia.Controls.ToolbarsManager toolbarsManager;
        private System.ComponentModel.IContainer components;
        private ZenlaNia.Controls.TextEditor editorsEditor;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _SeriesTitleForm_Toolbars_Dock_Area_Left;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _SeriesTitleForm_Toolbars_Dock_Area_Right;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _SeriesTitleForm_Toolbars_Dock_Area_Top;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _SeriesTitleForm_Toolbars_Dock_Area_Bottom;
        private ZenlaNia.Controls.Label titleLabel;
        private System.Windows.Forms.BindingSource mainGridBindingSource;
        private ZenlaNia.Controls.UltraGrid mainGrid;
        private ZenlaNia.Controls.MenuButton3 createdModifedInfoMenuButton;

    }
}
