using ZenlaNia.Citavi.Citations;
using ZenlaNia.Controls;
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell.StyleEditor
{
    internal class CitationStyleAnalysisDialog : FormBase
	{
		#region Variables

        private CitationStyle _citationStyle = null;
		private bool _busy = false;
        private System.ComponentModel.IContainer components = null;

		#endregion

		#region Constructors

        public CitationStyleAnalysisDialog(Form dialogOwner, CitationStyle citationStyle) : base(dialogOwner)
        {
            _citationStyle = citationStyle;
            InitializeComponent();
        }

		#endregion

		#region Properties

        public CitationStyle CitationStyle
        {
            get { return _citationStyle; }
        }

        private System.Globalization.CultureInfo UICulture
        {
            get
            {
                if(!Environment.DesignTime)
                {
                    if (Program.Engine == null)
                        return System.Globalization.CultureInfo.GetCultureInfo("en");

                    if (string.Equals(Program.Engine.Settings.General.UICulture.TwoLetterISOLanguageName, "de", StringComparison.OrdinalIgnoreCase))
                    {
                        return System.Globalization.CultureInfo.GetCultureInfo("de");
                    }
                    else
                    {
                        return System.Globalization.CultureInfo.GetCultureInfo("en");
                    }
                }
                else
                {
                    return System.Globalization.CultureInfo.GetCultureInfo("en");
                }
            }
        }

        #endregion

        #region Overrides

        public override void Localize()
        {
            Text = Resources.StyleEditor.CitationStyleAnalysisDialog_titleLabel;
            base.Localize();
            Text = Resources.StyleEditor.CitationStyleAnalysisDialog_titleLabel;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Events

        protected override void OnLoad(EventArgs e)
        {
            Icon = Citavi.Shell.Properties.Resources.CitaviProgramIcon;
            if (CommandLineArgs.GarretraInternal == false)
                Close();

            try
            {
                RefreshSingleStyleAnalysis();
            }
            finally
            {
                base.OnLoad(e);
            }
        }

        protected override void PerformCommand(string key, Infragistics.Win.UltraWinToolbars.ToolBase tool, Infragistics.Win.UltraWinToolbars.ListToolItem listToolItem, object tag)
        {
            try
            {
                switch (key)
                {
                    case "AnalyzeFolder":
                        MessageBox.Show(this, "Not yet implemented!", "Citavi", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        break;

                    case "Refresh":
                        RefreshSingleStyleAnalysis();
                        break;

                    default:
                        MessageBox.Show(this, "Not yet implemented!", "Citavi", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        break;
                }

                base.PerformCommand(key, tool, listToolItem, tag);
            }
            catch (Exception ex)
            {
                HandlePerformCommandException(ex, key, tool, listToolItem);
            }
        }
        
		#endregion

		#region Methods

        private void AnalyzeFolder()
        {
            if (_busy)
                return;

            string stylesPath = @"C:\Users\example.user\Support Documents\Zitationsstile\_CloudSync C6";

            if (Directory.Exists(stylesPath) == false)
                return;

            var dir = new DirectoryInfo(stylesPath);
            var files = dir.GetFiles("*.ccs");

            if (files == null || files.Count() == 0)
                return;

            try
            {
                _busy = true;

                analysisGrid.DataSource = null;
                analysisGrid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.None;

                DataSet dataSet = new DataSet("CitationStyleFolderAnalysis");
                DataTable dataTable = CitationStyleAnalysis.GetEmptyDataTable("CitationStyleFolderAnalysis");
                dataSet.Tables.Add(dataTable);
                analysisGrid.SetDataBinding(dataSet, "CitationStyleFolderAnalysis");

                Dictionary<string, List<CitationStyleAnalyzedModel>> modelsById = new Dictionary<string, List<CitationStyleAnalyzedModel>>();
				Dictionary<string, List<CitationStyleAnalyzedModel>> modelsByMasterId = new Dictionary<string, List<CitationStyleAnalyzedModel>>();

				Infragistics.Win.UltraWinStatusBar.UltraStatusPanel infoPanel = statusBar.Panels.Add("Info", Infragistics.Win.UltraWinStatusBar.PanelStyle.Text);
				infoPanel.SizingMode = Infragistics.Win.UltraWinStatusBar.PanelSizingMode.Automatic;
                infoPanel.Visible = true;

                Infragistics.Win.UltraWinStatusBar.UltraStatusPanel progressPanel = statusBar.Panels.Add("Progress", Infragistics.Win.UltraWinStatusBar.PanelStyle.Progress);
                Infragistics.Win.UltraWinStatusBar.ProgressBarInfo progressBarInfo = progressPanel.ProgressBarInfo;
                progressBarInfo.Minimum = 0;
                progressBarInfo.Maximum = files.Count();
                progressBarInfo.ShowLabel = true;
                progressBarInfo.Style = Infragistics.Win.UltraWinProgressBar.ProgressBarStyle.Default;

				int i = 0;
                foreach (var file in files)
                {
					i++;

                    infoPanel.Text = Path.GetFileName(file.FullName);
                    progressBarInfo.Value = i;

                    Application.DoEvents();

					CitationStyle citationStyle = CitationStyle.Load(file.FullName);
					if (citationStyle == null)
					{
                        continue;
                    }

                    Application.DoEvents();

					var analysis = new CitationStyleAnalysis(citationStyle);

					try
					{
						string id = analysis.GeneralId;
						if(string.IsNullOrEmpty(id))
						{ 
                            continue;
                        }

                        var model = new CitationStyleAnalyzedModel()
                        {
                            Id = analysis.GeneralId,
                            MasterId = analysis.GeneralMasterId,
                            FileName = analysis.GeneralFileName,
                            InternalName = analysis.GeneralInternalName,
                            LastModifiedBy = analysis.GeneralModifiedBy,
                            LastModifiedOn = analysis.GeneralModifiedOn,
                            ContentVersion = analysis.GeneralContentVersion,
                        };

                        if (modelsById.ContainsKey(id) == false)
						{
                            modelsById[id] = new List<CitationStyleAnalyzedModel>() { };
                        }

                        modelsById[id].Add(model);

                        string masterId = analysis.GeneralMasterId;

                        if(string.IsNullOrEmpty(masterId) == false)
						{
							if (modelsByMasterId.ContainsKey(masterId) == false)
							{
								modelsByMasterId[masterId] = new List<CitationStyleAnalyzedModel>() { };
                            }
                        }

						dataTable.Rows.Add(analysis.GetRowData());
                        Application.DoEvents();
                    }
					catch
					{ }
                }
            }
            finally
            {
                _busy = false;
            }
        }

        private void RefreshSingleStyleAnalysis()
        {
            if (CitationStyle == null)
                return;

            if (_busy)
                return;

            analysisGrid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;

            try
            {
                _busy = true;
                analysisGrid.BeginUpdate();
                analysisGrid.DataSource = null;

                CitationStyleAnalysis analysis = new CitationStyleAnalysis(CitationStyle);

                DataSet dataSet = new DataSet("CitationStyleAnalysis");
                dataSet.Tables.Add(analysis.GetDataTable(null));
                analysisGrid.SetDataBinding(dataSet, "CitationStyleAnalysis");
            }
            finally
            {
                analysisGrid.EndUpdate();
                _busy = false;
            }
        }

		private void closeButton_Click(object sender, EventArgs e)
		{
            if (_busy)
                return;

            Close();
		}

        #endregion

        #region Windows Form Designer generated code

        [GeneratedCode("Windows Forms Designer", "2010")]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinScrollBar.ScrollBarLook scrollBarLook1 = new Infragistics.Win.UltraWinScrollBar.ScrollBarLook();
            Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar1 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("Standard");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("AnalyzeFolder");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ViewColumns");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ViewGroups");
            Infragistics.Win.UltraWinToolbars.ButtonTool button1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Refresh");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Refresh");
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool5 = new Infragistics.Win.UltraWinToolbars.ButtonTool("AnalyzeFolder");
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool6 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ViewColumns");
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool7 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ViewGroups");
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            this.redrawPanel = new System.Windows.Forms.Panel();
            this.contentPanel = new System.Windows.Forms.Panel();
            this.analysisGrid = new ZenlaNia.Controls.UltraGrid();
            this.statusBar = new Infragistics.Win.UltraWinStatusBar.UltraStatusBar();
            this._CitationStyleAnalysisDialog_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.toolbarsManager = new ZenlaNia.Controls.ToolbarsManager(this.components);
            this._CitationStyleAnalysisDialog_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._CitationStyleAnalysisDialog_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._CitationStyleAnalysisDialog_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.redrawPanel.SuspendLayout();
            this.contentPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.analysisGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.toolbarsManager)).BeginInit();
            this.SuspendLayout();
            // 
            // redrawPanel
            // 
            this.redrawPanel.BackColor = System.Drawing.Color.White;
            this.redrawPanel.Controls.Add(this.contentPanel);
            this.redrawPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.redrawPanel.Location = new System.Drawing.Point(0, 25);
            this.redrawPanel.Name = "redrawPanel";
            this.redrawPanel.Size = new System.Drawing.Size(788, 580);
            this.redrawPanel.TabIndex = 0;
            // 
            // contentPanel
            // 
            this.contentPanel.Controls.Add(this.analysisGrid);
            this.contentPanel.Controls.Add(this.statusBar);
            this.contentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.contentPanel.Location = new System.Drawing.Point(0, 0);
            this.contentPanel.Name = "contentPanel";
            this.contentPanel.Size = new System.Drawing.Size(788, 580);
            this.contentPanel.TabIndex = 0;
            // 
            // analysisGrid
            // 
            appearance1.BackColor = System.Drawing.Color.White;
            appearance1.BorderColor = System.Drawing.Color.White;
            this.analysisGrid.DisplayLayout.Appearance = appearance1;
            this.analysisGrid.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.analysisGrid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance2.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance2.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance2.BorderColor = System.Drawing.SystemColors.Window;
            this.analysisGrid.DisplayLayout.GroupByBox.Appearance = appearance2;
            appearance3.ForeColor = System.Drawing.SystemColors.GrayText;
            this.analysisGrid.DisplayLayout.GroupByBox.BandLabelAppearance = appearance3;
            this.analysisGrid.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance4.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance4.BackColor2 = System.Drawing.SystemColors.Control;
            appearance4.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance4.ForeColor = System.Drawing.SystemColors.GrayText;
            this.analysisGrid.DisplayLayout.GroupByBox.PromptAppearance = appearance4;
            this.analysisGrid.DisplayLayout.MaxColScrollRegions = 1;
            this.analysisGrid.DisplayLayout.MaxRowScrollRegions = 1;
            appearance5.BackColor = System.Drawing.SystemColors.Window;
            appearance5.ForeColor = System.Drawing.SystemColors.ControlText;
            this.analysisGrid.DisplayLayout.Override.ActiveCellAppearance = appearance5;
            appearance6.BackColor = System.Drawing.SystemColors.Highlight;
            appearance6.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.analysisGrid.DisplayLayout.Override.ActiveRowAppearance = appearance6;
            this.analysisGrid.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.analysisGrid.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.analysisGrid.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.True;
            appearance7.BackColor = System.Drawing.SystemColors.Window;
            this.analysisGrid.DisplayLayout.Override.CardAreaAppearance = appearance7;
            appearance8.BorderColor = System.Drawing.Color.Silver;
            this.analysisGrid.DisplayLayout.Override.CellAppearance = appearance8;
            this.analysisGrid.DisplayLayout.Override.CellPadding = 0;
            appearance9.BackColor = System.Drawing.SystemColors.Control;
            appearance9.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance9.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance9.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance9.BorderColor = System.Drawing.SystemColors.Window;
            this.analysisGrid.DisplayLayout.Override.GroupByRowAppearance = appearance9;
            appearance10.TextHAlignAsString = "Left";
            appearance10.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.analysisGrid.DisplayLayout.Override.HeaderAppearance = appearance10;
            this.analysisGrid.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            appearance11.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this.analysisGrid.DisplayLayout.Override.RowAlternateAppearance = appearance11;
            appearance12.BackColor = System.Drawing.SystemColors.Window;
            appearance12.BorderColor = System.Drawing.Color.Silver;
            this.analysisGrid.DisplayLayout.Override.RowAppearance = appearance12;
            this.analysisGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.analysisGrid.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.AutoFree;
            this.analysisGrid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Extended;
            appearance13.BackColor = System.Drawing.SystemColors.ControlLight;
            this.analysisGrid.DisplayLayout.Override.TemplateAddRowAppearance = appearance13;
            scrollBarLook1.ShowMinMaxButtons = Infragistics.Win.DefaultableBoolean.True;
            this.analysisGrid.DisplayLayout.ScrollBarLook = scrollBarLook1;
            this.analysisGrid.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.analysisGrid.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
            this.analysisGrid.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.analysisGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.analysisGrid.Location = new System.Drawing.Point(0, 0);
            this.analysisGrid.Name = "analysisGrid";
            this.analysisGrid.Size = new System.Drawing.Size(788, 557);
            this.analysisGrid.TabIndex = 8;
            // 
            // statusBar
            // 
            this.statusBar.Location = new System.Drawing.Point(0, 557);
            this.statusBar.Name = "statusBar";
            this.statusBar.Size = new System.Drawing.Size(788, 23);
            this.statusBar.TabIndex = 9;
            this.statusBar.Text = "ultraStatusBar1";
            // 
            // _CitationStyleAnalysisDialog_Toolbars_Dock_Area_Left
            // 
            this._CitationStyleAnalysisDialog_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._CitationStyleAnalysisDialog_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.White;
            this._CitationStyleAnalysisDialog_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this._CitationStyleAnalysisDialog_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._CitationStyleAnalysisDialog_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 25);
            this._CitationStyleAnalysisDialog_Toolbars_Dock_Area_Left.Name = "_CitationStyleAnalysisDialog_Toolbars_Dock_Area_Left";
            this._CitationStyleAnalysisDialog_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 580);
            this._CitationStyleAnalysisDialog_Toolbars_Dock_Area_Left.ToolbarsManager = this.toolbarsManager;
            // 
            // toolbarsManager
            // 
            this.toolbarsManager.DesignerFlags = 1;
            this.toolbarsManager.DockWithinContainer = this;
            this.toolbarsManager.DockWithinContainerBaseType = typeof(FormBase);
            this.toolbarsManager.ShowFullMenusDelay = 500;
            ultraToolbar1.DockedColumn = 0;
            ultraToolbar1.DockedRow = 0;
            buttonTool2.InstanceProps.IsFirstInGroup = true;
            button1.InstanceProps.IsFirstInGroup = true;
            ultraToolbar1.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool1,
            buttonTool2,
            buttonTool3,
            button1});
            ultraToolbar1.Text = "Standard";
            this.toolbarsManager.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            ultraToolbar1});
            appearance14.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Refresh;
            buttonTool4.SharedPropsInternal.AppearancesSmall.Appearance = appearance14;
            buttonTool4.SharedPropsInternal.Caption = "Refresh";
            buttonTool4.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageOnlyOnToolbars;
            buttonTool4.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.F5;
            appearance15.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Folder;
            buttonTool5.SharedPropsInternal.AppearancesSmall.Appearance = appearance15;
            buttonTool5.SharedPropsInternal.Caption = "AnalyzeFolder";
            buttonTool5.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageOnlyOnToolbars;
            appearance16.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.ColumnsAddRemove;
            buttonTool6.SharedPropsInternal.AppearancesSmall.Appearance = appearance16;
            buttonTool6.SharedPropsInternal.Caption = "ViewColumns";
            buttonTool6.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageOnlyOnToolbars;
            appearance17.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.GroupBox;
            buttonTool7.SharedPropsInternal.AppearancesSmall.Appearance = appearance17;
            buttonTool7.SharedPropsInternal.Caption = "ViewGroups";
            buttonTool7.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageOnlyOnToolbars;
            this.toolbarsManager.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool4,
            buttonTool5,
            buttonTool6,
            buttonTool7});
            // 
            // _CitationStyleAnalysisDialog_Toolbars_Dock_Area_Right
            // 
            this._CitationStyleAnalysisDialog_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._CitationStyleAnalysisDialog_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.White;
            this._CitationStyleAnalysisDialog_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this._CitationStyleAnalysisDialog_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._CitationStyleAnalysisDialog_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(788, 25);
            this._CitationStyleAnalysisDialog_Toolbars_Dock_Area_Right.Name = "_CitationStyleAnalysisDialog_Toolbars_Dock_Area_Right";
            this._CitationStyleAnalysisDialog_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 580);
            this._CitationStyleAnalysisDialog_Toolbars_Dock_Area_Right.ToolbarsManager = this.toolbarsManager;
            // 
            // _CitationStyleAnalysisDialog_Toolbars_Dock_Area_Top
            // 
            this._CitationStyleAnalysisDialog_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._CitationStyleAnalysisDialog_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.White;
            this._CitationStyleAnalysisDialog_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this._CitationStyleAnalysisDialog_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._CitationStyleAnalysisDialog_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._CitationStyleAnalysisDialog_Toolbars_Dock_Area_Top.Name = "_CitationStyleAnalysisDialog_Toolbars_Dock_Area_Top";
            this._CitationStyleAnalysisDialog_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(788, 25);
            this._CitationStyleAnalysisDialog_Toolbars_Dock_Area_Top.ToolbarsManager = this.toolbarsManager;
            // 
            // _CitationStyleAnalysisDialog_Toolbars_Dock_Area_Bottom
            // 
            this._CitationStyleAnalysisDialog_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._CitationStyleAnalysisDialog_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.White;
            this._CitationStyleAnalysisDialog_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._CitationStyleAnalysisDialog_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._CitationStyleAnalysisDialog_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 605);
            this._CitationStyleAnalysisDialog_Toolbars_Dock_Area_Bottom.Name = "_CitationStyleAnalysisDialog_Toolbars_Dock_Area_Bottom";
            this._CitationStyleAnalysisDialog_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(788, 0);
            this._CitationStyleAnalysisDialog_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.toolbarsManager;
            // 
            // CitationStyleAnalysisDialog
            // 
            this.ClientSize = new System.Drawing.Size(788, 605);
            this.Controls.Add(this.redrawPanel);
            this.Controls.Add(this._CitationStyleAnalysisDialog_Toolbars_Dock_Area_Left);
            this.Controls.Add(this._CitationStyleAnalysisDialog_Toolbars_Dock_Area_Right);
            this.Controls.Add(this._CitationStyleAnalysisDialog_Toolbars_Dock_Area_Bottom);
            this.Controls.Add(this._CitationStyleAnalysisDialog_Toolbars_Dock_Area_Top);
            this.MinimumSize = new System.Drawing.Size(300, 300);
            this.Name = "CitationStyleAnalysisDialog";
            this.Text = "Citation Style Analysis";
            this.redrawPanel.ResumeLayout(false);
            this.contentPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.analysisGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.toolbarsManager)).EndInit();
            this.ResumeLayout(false);

		}

        #endregion

        private System.Windows.Forms.Panel redrawPanel;
        private System.Windows.Forms.Panel contentPanel;
        private ZenlaNia.Controls.UltraGrid analysisGrid;
        private Infragistics.Win.UltraWinStatusBar.UltraStatusBar statusBar;
        private ZenlaNia.Controls.ToolbarsManager toolbarsManager;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _CitationStyleAnalysisDialog_Toolbars_Dock_Area_Left;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _CitationStyleAnalysisDialog_Toolbars_Dock_Area_Right;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _CitationStyleAnalysisDialog_Toolbars_Dock_Area_Bottom;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _CitationStyleAnalysisDialog_Toolbars_Dock_Area_Top;
    }
}
