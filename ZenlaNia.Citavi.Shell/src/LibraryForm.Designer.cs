namespace ZenlaNia.Citavi.Shell
{
  partial class LibraryForm
  {
    [System.CodeDom.Compiler.GeneratedCode("Windows Forms Designer", "2010")]
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
      Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("LibraryListDisplayItem", -1);
      Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("AdditionalInformation");
      Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Name");
      Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn3 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Locations");
      Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn4 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("WorkingLibrary", 0);
      Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
      Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand2 = new Infragistics.Win.UltraWinGrid.UltraGridBand("AdditionalInformation", 0);
      Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn5 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Value");
      Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand3 = new Infragistics.Win.UltraWinGrid.UltraGridBand("Locations", 0);
      Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn6 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("CallNumber");
      Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
      Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn7 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ShortTitle");
      Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
      Infragistics.Win.UltraWinToolbars.OptionSet optionSet1 = new Infragistics.Win.UltraWinToolbars.OptionSet("Language");
      Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar1 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("Standard");
      Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("New");
      Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Merge");
      Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("DeleteLibrary");
      Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("New");
      Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
      Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool5 = new Infragistics.Win.UltraWinToolbars.ButtonTool("DeleteLibrary");
      Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
      Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool6 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Merge");
      Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
      this.contentPanel = new System.Windows.Forms.Panel();
      this.createdModifedInfoMenuButton = new ZenlaNia.Controls.MenuButton3();
      this.mainGrid = new ZenlaNia.Controls.UltraGrid();
      this.mainGridBindingSource = new System.Windows.Forms.BindingSource(this.components);
      this.titleLabel = new ZenlaNia.Controls.Label();
      this.nameLabel = new ZenlaNia.Controls.Label();
      this.cancelledButton = new ZenlaNia.Controls.Button();
      this.nameEditor = new ZenlaNia.Controls.TextEditor();
      this.okButton = new ZenlaNia.Controls.Button();
      this.notesLabel = new ZenlaNia.Controls.Label();
      this.notesEditor = new ZenlaNia.Controls.TextEditor();
      this.abbreviationLabel = new ZenlaNia.Controls.Label();
      this.abbreviationEditor = new ZenlaNia.Controls.TextEditor();
      this.helpBox = new ZenlaNia.Citavi.Shell.Controls.Help.CitaviHelpBox();
      this.paddingPanel = new System.Windows.Forms.Panel();
      this.toolbarsManager = new ZenlaNia.Controls.ToolbarsManager(this.components);
      this._LibraryForm_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
      this._LibraryForm_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
      this._LibraryForm_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
      this._LibraryForm_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
      this.contentPanel.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.mainGrid)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.mainGridBindingSource)).BeginInit();
      this.paddingPanel.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.toolbarsManager)).BeginInit();
      this.SuspendLayout();
      // 
      // contentPanel
      // 
      this.contentPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.contentPanel.Controls.Add(this.createdModifedInfoMenuButton);
      this.contentPanel.Controls.Add(this.mainGrid);
      this.contentPanel.Controls.Add(this.titleLabel);
      this.contentPanel.Controls.Add(this.nameLabel);
      this.contentPanel.Controls.Add(this.cancelledButton);
      this.contentPanel.Controls.Add(this.nameEditor);
      this.contentPanel.Controls.Add(this.okButton);
      this.contentPanel.Controls.Add(this.notesLabel);
      this.contentPanel.Controls.Add(this.notesEditor);
      this.contentPanel.Controls.Add(this.abbreviationLabel);
      this.contentPanel.Controls.Add(this.abbreviationEditor);
      this.contentPanel.Location = new System.Drawing.Point(20, 20);
      this.contentPanel.Margin = new System.Windows.Forms.Padding(0);
      this.contentPanel.Name = "contentPanel";
      this.contentPanel.Size = new System.Drawing.Size(400, 335);
      this.contentPanel.TabIndex = 0;
      // 
      // createdModifedInfoMenuButton
      // 
      this.createdModifedInfoMenuButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.createdModifedInfoMenuButton.FlatAppearance.BorderSize = 0;
      this.createdModifedInfoMenuButton.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.CreatedModifiedInfo;
      this.createdModifedInfoMenuButton.Location = new System.Drawing.Point(0, 311);
      this.createdModifedInfoMenuButton.Name = "createdModifedInfoMenuButton";
      this.createdModifedInfoMenuButton.Padding = new System.Windows.Forms.Padding(0, 0, 2, 1);
      this.createdModifedInfoMenuButton.Size = new System.Drawing.Size(24, 24);
      this.createdModifedInfoMenuButton.TabIndex = 10;
      this.createdModifedInfoMenuButton.UseVisualStyleBackColor = true;
      this.createdModifedInfoMenuButton.Click += new System.EventHandler(this.createdModifedInfoMenuButton_Click);
      // 
      // mainGrid
      // 
      this.mainGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.mainGrid.DataSource = this.mainGridBindingSource;
      appearance1.BackColor = System.Drawing.Color.White;
      this.mainGrid.DisplayLayout.Appearance = appearance1;
      this.mainGrid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
      ultraGridBand1.ColHeadersVisible = false;
      ultraGridColumn1.Header.VisiblePosition = 2;
      ultraGridColumn2.Header.VisiblePosition = 0;
      ultraGridColumn2.Hidden = true;
      ultraGridColumn3.Header.VisiblePosition = 3;
      ultraGridColumn4.Header.VisiblePosition = 1;
      ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn1,
            ultraGridColumn2,
            ultraGridColumn3,
            ultraGridColumn4});
      ultraGridBand1.Indentation = 0;
      appearance2.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Library;
      ultraGridBand1.Override.RowAppearance = appearance2;
      appearance3.BackColor = System.Drawing.Color.White;
      ultraGridBand1.Override.SelectedRowAppearance = appearance3;
      ultraGridBand2.ColHeadersVisible = false;
      ultraGridColumn5.Header.VisiblePosition = 0;
      ultraGridBand2.Columns.AddRange(new object[] {
            ultraGridColumn5});
      ultraGridBand2.Hidden = true;
      ultraGridBand2.Indentation = 22;
      ultraGridBand3.ColHeadersVisible = false;
      appearance4.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Location;
      ultraGridColumn6.CellAppearance = appearance4;
      ultraGridColumn6.Header.VisiblePosition = 0;
      ultraGridColumn6.RowLayoutColumnInfo.CellInsets.Left = 22;
      ultraGridColumn7.Header.VisiblePosition = 1;
      ultraGridBand3.Columns.AddRange(new object[] {
            ultraGridColumn6,
            ultraGridColumn7});
      appearance5.BackColor = System.Drawing.Color.White;
      appearance5.FontData.ItalicAsString = "True";
      ultraGridBand3.Header.Appearance = appearance5;
      ultraGridBand3.Header.Enabled = false;
      ultraGridBand3.HeaderVisible = true;
      ultraGridBand3.Indentation = 22;
      ultraGridBand3.RowLayoutStyle = Infragistics.Win.UltraWinGrid.RowLayoutStyle.ColumnLayout;
      this.mainGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
      this.mainGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand2);
      this.mainGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand3);
      this.mainGrid.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
      this.mainGrid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
      appearance6.BackColor = System.Drawing.SystemColors.ActiveBorder;
      appearance6.BackColor2 = System.Drawing.SystemColors.ControlDark;
      appearance6.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
      appearance6.BorderColor = System.Drawing.SystemColors.Window;
      this.mainGrid.DisplayLayout.GroupByBox.Appearance = appearance6;
      appearance7.ForeColor = System.Drawing.SystemColors.GrayText;
      this.mainGrid.DisplayLayout.GroupByBox.BandLabelAppearance = appearance7;
      this.mainGrid.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
      appearance8.BackColor = System.Drawing.SystemColors.ControlLightLight;
      appearance8.BackColor2 = System.Drawing.SystemColors.Control;
      appearance8.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
      appearance8.ForeColor = System.Drawing.SystemColors.GrayText;
      this.mainGrid.DisplayLayout.GroupByBox.PromptAppearance = appearance8;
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
      appearance9.TextHAlignAsString = "Left";
      this.mainGrid.DisplayLayout.Override.HeaderAppearance = appearance9;
      this.mainGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.Standard;
      appearance10.BackColor = System.Drawing.SystemColors.Window;
      this.mainGrid.DisplayLayout.Override.RowAppearance = appearance10;
      this.mainGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
      this.mainGrid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.SingleAutoDrag;
      appearance11.BackColor = System.Drawing.SystemColors.ControlLight;
      this.mainGrid.DisplayLayout.Override.TemplateAddRowAppearance = appearance11;
      this.mainGrid.DisplayLayout.RowConnectorStyle = Infragistics.Win.UltraWinGrid.RowConnectorStyle.None;
      this.mainGrid.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToLastItem;
      this.mainGrid.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
      this.mainGrid.Location = new System.Drawing.Point(0, 180);
      this.mainGrid.Name = "mainGrid";
      this.mainGrid.Size = new System.Drawing.Size(400, 112);
      this.mainGrid.TabIndex = 7;
      this.mainGrid.Text = "ultraGrid1";
      this.mainGrid.DoubleClickRow += new Infragistics.Win.UltraWinGrid.DoubleClickRowEventHandler(this.mainGrid_DoubleClickRow);
      // 
      // mainGridBindingSource
      // 
      this.mainGridBindingSource.AllowNew = false;
      this.mainGridBindingSource.DataSource = typeof(ZenlaNia.Citavi.Shell.LibraryListDisplayCollection);
      // 
      // titleLabel
      // 
      this.titleLabel.Location = new System.Drawing.Point(0, 0);
      this.titleLabel.Name = "titleLabel";
      this.titleLabel.Size = new System.Drawing.Size(79, 21);
      this.titleLabel.Style = ZenlaNia.Controls.LabelStyle.Title;
      this.titleLabel.TabIndex = 0;
      this.titleLabel.Text = "Bibliothek";
      // 
      // nameLabel
      // 
      this.nameLabel.AutoSize = false;
      this.nameLabel.Location = new System.Drawing.Point(0, 43);
      this.nameLabel.Name = "nameLabel";
      this.nameLabel.Size = new System.Drawing.Size(108, 15);
      this.nameLabel.TabIndex = 1;
      this.nameLabel.Text = "Name:";
      // 
      // cancelledButton
      // 
      this.cancelledButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.cancelledButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.cancelledButton.Location = new System.Drawing.Point(315, 312);
      this.cancelledButton.Margin = new System.Windows.Forms.Padding(6, 10, 0, 0);
      this.cancelledButton.Name = "cancelledButton";
      this.cancelledButton.Size = new System.Drawing.Size(85, 23);
      this.cancelledButton.TabIndex = 9;
      this.cancelledButton.Text = "Cancel";
      this.cancelledButton.Click += new System.EventHandler(this.cancelledButton_Click);
      // 
      // nameEditor
      // 
      this.nameEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.helpBox.SetCitaviHelpProvider_HelpContext(this.nameEditor, HelpContext.LibraryName);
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
      // okButton
      // 
      this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.okButton.Location = new System.Drawing.Point(224, 312);
      this.okButton.Margin = new System.Windows.Forms.Padding(0);
      this.okButton.Name = "okButton";
      this.okButton.Size = new System.Drawing.Size(85, 23);
      this.okButton.TabIndex = 8;
      this.okButton.Text = "OK";
      this.okButton.Click += new System.EventHandler(this.okButton_Click);
      // 
      // notesLabel
      // 
      this.notesLabel.AutoSize = false;
      this.notesLabel.Location = new System.Drawing.Point(0, 103);
      this.notesLabel.Name = "notesLabel";
      this.notesLabel.Size = new System.Drawing.Size(108, 15);
      this.notesLabel.TabIndex = 5;
      this.notesLabel.Text = "Notiz:";
      // 
      // notesEditor
      // 
      this.notesEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.helpBox.SetCitaviHelpProvider_HelpContext(this.notesEditor, HelpContext.LibraryNotes);
      this.notesEditor.DetectLinks = true;
      this.notesEditor.Location = new System.Drawing.Point(110, 100);
      this.notesEditor.Margin = new System.Windows.Forms.Padding(0, 0, 20, 10);
      this.notesEditor.Multiline = true;
      this.notesEditor.Name = "notesEditor";
      this.notesEditor.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
      this.notesEditor.Size = new System.Drawing.Size(290, 60);
      this.notesEditor.TabIndex = 6;
      this.notesEditor.Validating += new System.ComponentModel.CancelEventHandler(this.notesEditor_Validating);
      // 
      // abbreviationLabel
      // 
      this.abbreviationLabel.AutoSize = false;
      this.abbreviationLabel.Location = new System.Drawing.Point(0, 83);
      this.abbreviationLabel.Name = "abbreviationLabel";
      this.abbreviationLabel.Size = new System.Drawing.Size(108, 15);
      this.abbreviationLabel.TabIndex = 3;
      this.abbreviationLabel.Text = "Abkürzung:";
      // 
      // abbreviationEditor
      // 
      this.abbreviationEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.helpBox.SetCitaviHelpProvider_HelpContext(this.abbreviationEditor, HelpContext.LibraryAbbreviation);
      this.abbreviationEditor.Cursor = System.Windows.Forms.Cursors.IBeam;
      this.abbreviationEditor.Location = new System.Drawing.Point(110, 80);
      this.abbreviationEditor.Margin = new System.Windows.Forms.Padding(0, 0, 20, 0);
      this.abbreviationEditor.Name = "abbreviationEditor";
      this.abbreviationEditor.Size = new System.Drawing.Size(290, 21);
      this.abbreviationEditor.TabIndex = 4;
      this.abbreviationEditor.Validating += new System.ComponentModel.CancelEventHandler(this.abbreviationEditor_Validating);
      // 
      // helpBox
      // 
      this.helpBox.Dock = System.Windows.Forms.DockStyle.Right;
      this.helpBox.Location = new System.Drawing.Point(440, 27);
      this.helpBox.Margin = new System.Windows.Forms.Padding(0);
      this.helpBox.Name = "helpBox";
      this.helpBox.Size = new System.Drawing.Size(200, 365);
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
      this.paddingPanel.Size = new System.Drawing.Size(440, 365);
      this.paddingPanel.TabIndex = 0;
      // 
      // toolbarsManager
      // 
      this.toolbarsManager.DesignerFlags = 1;
      this.toolbarsManager.DockWithinContainer = this;
      this.toolbarsManager.DockWithinContainerBaseType = typeof(ZenlaNia.Citavi.Shell.ProjectShellForm);
      optionSet1.AllowAllUp = false;
      this.toolbarsManager.OptionSets.Add(optionSet1);
      this.toolbarsManager.ShowFullMenusDelay = 500;
      this.toolbarsManager.Style = Infragistics.Win.UltraWinToolbars.ToolbarStyle.VisualStudio2005;
      ultraToolbar1.DockedColumn = 0;
      ultraToolbar1.DockedRow = 0;
      ultraToolbar1.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool1,
            buttonTool2,
            buttonTool3});
      ultraToolbar1.Text = "Standard";
      this.toolbarsManager.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            ultraToolbar1});
      appearance12.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.LibraryAdd;
      buttonTool4.SharedPropsInternal.AppearancesSmall.Appearance = appearance12;
      buttonTool4.SharedPropsInternal.Caption = "New";
      buttonTool4.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
      buttonTool4.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlN;
      appearance13.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Delete;
      buttonTool5.SharedPropsInternal.AppearancesSmall.Appearance = appearance13;
      buttonTool5.SharedPropsInternal.Caption = "DeleteLibrary";
      appearance14.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Merge;
      buttonTool6.SharedPropsInternal.AppearancesSmall.Appearance = appearance14;
      buttonTool6.SharedPropsInternal.Caption = "Merge";
      buttonTool6.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
      this.toolbarsManager.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool4,
            buttonTool5,
            buttonTool6});
      // 
      // _LibraryForm_Toolbars_Dock_Area_Left
      // 
      this._LibraryForm_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
      this._LibraryForm_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.White;
      this._LibraryForm_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
      this._LibraryForm_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
      this._LibraryForm_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 27);
      this._LibraryForm_Toolbars_Dock_Area_Left.Name = "_LibraryForm_Toolbars_Dock_Area_Left";
      this._LibraryForm_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 365);
      this._LibraryForm_Toolbars_Dock_Area_Left.ToolbarsManager = this.toolbarsManager;
      // 
      // _LibraryForm_Toolbars_Dock_Area_Right
      // 
      this._LibraryForm_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
      this._LibraryForm_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.White;
      this._LibraryForm_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
      this._LibraryForm_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
      this._LibraryForm_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(640, 27);
      this._LibraryForm_Toolbars_Dock_Area_Right.Name = "_LibraryForm_Toolbars_Dock_Area_Right";
      this._LibraryForm_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 365);
      this._LibraryForm_Toolbars_Dock_Area_Right.ToolbarsManager = this.toolbarsManager;
      // 
      // _LibraryForm_Toolbars_Dock_Area_Top
      // 
      this._LibraryForm_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
      this._LibraryForm_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.White;
      this._LibraryForm_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
      this._LibraryForm_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
      this._LibraryForm_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
      this._LibraryForm_Toolbars_Dock_Area_Top.Name = "_LibraryForm_Toolbars_Dock_Area_Top";
      this._LibraryForm_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(640, 27);
      this._LibraryForm_Toolbars_Dock_Area_Top.ToolbarsManager = this.toolbarsManager;
      // 
      // _LibraryForm_Toolbars_Dock_Area_Bottom
      // 
      this._LibraryForm_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
      this._LibraryForm_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.White;
      this._LibraryForm_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
      this._LibraryForm_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
      this._LibraryForm_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 392);
      this._LibraryForm_Toolbars_Dock_Area_Bottom.Name = "_LibraryForm_Toolbars_Dock_Area_Bottom";
      this._LibraryForm_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(640, 0);
      this._LibraryForm_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.toolbarsManager;
      // 
      // LibraryForm
      // 
      this.CancelButton = this.cancelledButton;
      this.ClientSize = new System.Drawing.Size(640, 392);
      this.Controls.Add(this.paddingPanel);
      this.Controls.Add(this.helpBox);
      this.Controls.Add(this._LibraryForm_Toolbars_Dock_Area_Left);
      this.Controls.Add(this._LibraryForm_Toolbars_Dock_Area_Right);
      this.Controls.Add(this._LibraryForm_Toolbars_Dock_Area_Bottom);
      this.Controls.Add(this._LibraryForm_Toolbars_Dock_Area_Top);
      this.HasDynamicHelpContext = true;
      this.MaximizeBox = false;
      this.MinimumSize = new System.Drawing.Size(648, 387);
      this.Name = "LibraryForm";
      this.Text = "Bibliothek";
      this.contentPanel.ResumeLayout(false);
      this.contentPanel.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.mainGrid)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.mainGridBindingSource)).EndInit();
      this.paddingPanel.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.toolbarsManager)).EndInit();
      this.ResumeLayout(false);
    }

    private ZenlaNia.Controls.Button cancelledButton;
    private ZenlaNia.Controls.Button okButton;
    private System.Windows.Forms.Panel contentPanel;
    private ZenlaNia.Controls.Label notesLabel;
    private ZenlaNia.Citavi.Shell.Controls.Help.CitaviHelpBox helpBox;
    private ZenlaNia.Controls.TextEditor notesEditor;
    private ZenlaNia.Controls.Label nameLabel;
    private ZenlaNia.Controls.TextEditor nameEditor;
    private ZenlaNia.Controls.TextEditor abbreviationEditor;
    private System.Windows.Forms.Panel paddingPanel;
    private ZenlaNia.Controls.ToolbarsManager toolbarsManager;
    private System.ComponentModel.IContainer components;
    private ZenlaNia.Controls.Label abbreviationLabel;
    private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _LibraryForm_Toolbars_Dock_Area_Left;
    private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _LibraryForm_Toolbars_Dock_Area_Right;
    private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _LibraryForm_Toolbars_Dock_Area_Top;
    private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _LibraryForm_Toolbars_Dock_Area_Bottom;
    private ZenlaNia.Controls.Label titleLabel;
    private System.Windows.Forms.BindingSource mainGridBindingSource;
    private ZenlaNia.Controls.UltraGrid mainGrid;
    private ZenlaNia.Controls.MenuButton3 createdModifedInfoMenuButton;
  }
}
