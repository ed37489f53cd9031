using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using ZenlaNia.Citavi.Search;
using ZenlaNia.Collections;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using ZenlaNia.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using ControlTexts = ZenlaNia.Resources.ControlTexts;
using Strings = ZenlaNia.Resources.Strings;

namespace ZenlaNia.Citavi.Shell.Controls.Editors
{
    internal class FilterEditor : CitaviUserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FilterEditor"/> class.
        /// </summary>
        internal FilterEditor()
        {
            InitializeComponent();
        }

        #region Private
        private ReferenceFilterSet                _referenceFilterSet;
        private KnowledgeItemFilterSet            _knowledgeItemFilterSet;
        private DialogResult                      _dialogResult              = DialogResult.Cancel;
        private Type                              _previousType              = null;
        private ToolTipContextHelperForFilterEditor _toolTipContextHelperForFilterEditor;
        #endregion

        #region Internal
        public PopupControlContainerTool ContainerTool { get; set; }
        #endregion
        #region Properties
        /// <summary>
        /// Gets the dialog result for the parent dialog.
        /// </summary>
        /// <value>
        /// The dialog result for the parent dialog.
        /// </value>
        public DialogResult                       DialogResult               { get { return _dialogResult; } }
        /// <summary>
        /// Gets or sets the project shell.
        /// </summary>
        /// <value>
        /// The project shell.
        /// </value>
        internal ProjectShell ProjectShell {get;set;}


       
        #endregion

        #region Methods

        protected override void OnLoad(EventArgs e)
        {
            _toolTipContextHelperForFilterEditor = new ToolTipContextHelperForFilterEditor(mainGrid, toolTipManager);
            base.OnLoad(e);
        }

        internal void ChangeColorScheme(ColorScheme colorScheme)
        {
            mainGrid.ChangeColorScheme(colorScheme);
            mainGrid.DisplayLayout.DefaultSelectedBackColor = System.Drawing.Color.White;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_toolTipContextHelperForFilterEditor != null) _toolTipContextHelperForFilterEditor.Dispose();
                if (components != null) { components.Dispose(); }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Initializes the filter editor with the specified filter set.
        /// </summary>
        /// <param name="filterSet">The filter set.</param>
        internal void Initialize(KnowledgeItemFilterSet filterSet, bool allowSave = true)
        {
            saveButton.Visible = allowSave;

            closeButton.Text = ControlTexts.CloseButton;

            _knowledgeItemFilterSet = filterSet;
            this.Project = filterSet.Project;

            // disable scaling if the viewer type did not change
            if (_previousType == typeof(KnowledgeItemFilterSet))
                mainGrid.Tag = "OmitScaling";

            mainGrid.DataSource = new BindingCollection<KnowledgeItemFilter>(filterSet.Filters);
            mainGrid.Tag = null;
            _previousType = typeof(KnowledgeItemFilterSet);

            Localize();
        }

        /// <summary>
        /// Initializes the filter editor with the specified filter set.
        /// </summary>
        /// <param name="filterSet">The filter set.</param>
        internal void Initialize(ReferenceFilterSet filterSet)
        {
            closeButton.Text = ControlTexts.CloseButton;
            _referenceFilterSet = filterSet;
            this.Project = filterSet.Project;

            // disable scaling if the viewer type did not change
            if (_previousType == typeof(ReferenceFilterSet))
                mainGrid.Tag = "OmitScaling";

            mainGrid.DataSource = new BindingCollection<ReferenceFilter>(filterSet.Filters);
            mainGrid.Tag = null;
            _previousType = typeof(ReferenceFilterSet);

            Localize();
        }

        private void Localize()
        {
           saveButton.Text = ControlTexts.FilterEditor_saveButton;
        }

        #region internal void Reset();
        /// <summary>
        /// Resets the filter editor to its initial state.
        /// </summary>
        internal void Reset()
        {
            ContainerTool = null;
            if (_referenceFilterSet != null)
            {
                _referenceFilterSet = null;

                mainGrid.Tag = "OmitScaling";
                mainGrid.DataSource = new BindingCollection<ReferenceFilter>(new NotificationCollection<ReferenceFilter>());
                mainGrid.Tag = null;
            }
            else
            {
                _knowledgeItemFilterSet = null;

                mainGrid.Tag = "OmitScaling";
                mainGrid.DataSource = new BindingCollection<KnowledgeItemFilter>(new NotificationCollection<KnowledgeItemFilter>());
                mainGrid.Tag = null;
            }


            _dialogResult = DialogResult.Cancel;
        }
        #endregion

        #region private void mainGrid_ClickCell(object sender, ClickCellEventArgs e)
        /// <summary>
        /// Handles the ClickCell event of the mainGrid control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="Infragistics.Win.UltraWinGrid.ClickCellEventArgs"/> instance containing the event data.</param>
        private void mainGrid_ClickCell(object sender, ClickCellEventArgs e)
        {
            if (e.Cell.Column.Key.Equals("Remove", StringComparison.Ordinal))
            {
                if (_referenceFilterSet != null)
                {
                    _referenceFilterSet.Filters.Remove((ReferenceFilter)e.Cell.Row.ListObject);

                    // close if all filters have been removed
                    if (!_referenceFilterSet.Filters.Any())
                        ContainerTool.ClosePopup();
                }
                else
                {
                    _knowledgeItemFilterSet.Filters.Remove((KnowledgeItemFilter)e.Cell.Row.ListObject);

                    // close if all filters have been removed
                    if (!_knowledgeItemFilterSet.Filters.Any())
                        ContainerTool.ClosePopup();
                }
            }
            else if (e.Cell.Column.Key.Equals("InvertIcon", StringComparison.Ordinal))
            {
                if (_referenceFilterSet != null)
                {
                    var sourceObject = e.Cell.Row.GetSourceItem<ReferenceFilter>();
                    sourceObject.Invert = !sourceObject.Invert;
                }
                else
                {
                    var sourceObject = e.Cell.Row.GetSourceItem<KnowledgeItemFilter>();
                    sourceObject.Invert = !sourceObject.Invert;
                }
            }
        }
        #endregion

        #region private void closeButton_Click(object sender, EventArgs e)
        /// <summary>
        /// Handles the Click event of the closeButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void closeButton_Click(object sender, EventArgs e)
        {
            ContainerTool.ClosePopup();
        }
        #endregion

        #region private void mainGrid_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        /// <summary>
        /// Handles the InitializeLayout event of the mainGrid control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="Infragistics.Win.UltraWinGrid.InitializeLayoutEventArgs"/> instance containing the event data.</param>
        private void mainGrid_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            if (!e.Layout.Bands[0].Columns.Exists("Remove"))
            {
                foreach (UltraGridColumn column in e.Layout.Bands[0].Columns)
                {
                    if (column.Key.Equals("Description", StringComparison.Ordinal))
                        continue;

                    column.Hidden = true;
                }

                //
                // Add the Remove column
                // 


                UltraGridColumn removeColumn = e.Layout.Bands[0].Columns.Add("Remove");
                removeColumn.MaxWidth                        = 20;
                removeColumn.MinWidth                        = 20;
                removeColumn.CellAppearance.Cursor           = KnownCursors.Hand;
                removeColumn.CellAppearance.Image            = Shell.Properties.Resources.CancelSelection;
                removeColumn.Header.VisiblePosition     = 0;
                removeColumn.CellClickAction = CellClickAction.CellSelect;
                
                //
                // Set the column order
                //

                UltraGridColumn descriptionColumn = e.Layout.Bands[0].Columns["Description"];
                descriptionColumn.Header.VisiblePosition = 1;

                //
                // Add the InvertIcon columns with a ValueBasedAppearance
                //

                UltraGridColumn invertColumn = e.Layout.Bands[0].Columns.Add("InvertIcon");
                invertColumn.CellAppearance.Image            = Shell.Properties.Resources.ArrowBlueRight;
                invertColumn.MaxWidth                        = 20;
                invertColumn.MinWidth                        = 20;
	            invertColumn.CellAppearance.Cursor           = KnownCursors.Hand;
                invertColumn.Header.VisiblePosition     = 2;
                invertColumn.CellClickAction = CellClickAction.CellSelect;

                var invertColumnValueBasedAppearance         = new Infragistics.Win.ConditionValueAppearance();
                var invertColumnValueBasedAppearanceAppearance = new Infragistics.Win.Appearance();
                invertColumnValueBasedAppearanceAppearance.Image = Shell.Properties.Resources.ArrowBlueLeft.ScaleBitmap();

                if (_referenceFilterSet != null)
                    invertColumnValueBasedAppearance.Add(new FilterEditorInvertCondition<ReferenceFilter>(), invertColumnValueBasedAppearanceAppearance);
                else
                    invertColumnValueBasedAppearance.Add(new FilterEditorInvertCondition<KnowledgeItemFilter>(), invertColumnValueBasedAppearanceAppearance);

                e.Layout.Bands[0].Columns["InvertIcon"].ValueBasedAppearance = invertColumnValueBasedAppearance;
            }
        }
		#endregion

        #region private void mainGrid_InitializeRow(object sender, InitializeRowEventArgs e)
        /// <summary>
        /// Handles the InitializeRow event of the mainGrid control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="Infragistics.Win.UltraWinGrid.InitializeRowEventArgs"/> instance containing the event data.</param>
        private void mainGrid_InitializeRow(object sender, InitializeRowEventArgs e)
        {
            if (_referenceFilterSet != null)
            {
                var objectFilter = e.Row.ListObject as ReferenceFilter;
                e.Row.Cells["Name"].Value = objectFilter.Name;
            }
            else
            {
                var objectFilter = e.Row.ListObject as KnowledgeItemFilter;
                e.Row.Cells["Name"].Value = objectFilter.Name;
            }
        }
		#endregion

        #region private void saveButton_Click(object sender, EventArgs e)
        /// <summary>
        /// Handles the Click event of the saveButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void saveButton_Click(object sender, EventArgs e)
        {
            string queryString;

            if (_referenceFilterSet != null)
            {
                List<ReferenceFilter> unsupportedFilters;
                queryString = _referenceFilterSet.ToQueryString(out unsupportedFilters);

                if (unsupportedFilters.Any())
                {
                    var message = new StringBuilder(Strings.CannotSaveFilterAsSearch);
                    message.AppendLine();
                    message.AppendLine();
                    foreach (var item in unsupportedFilters)
                    {
                        message.AppendLine("- " + item.Name);
                    }

                    MessageBox.Show(this, message.ToString(), this.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                    return;
                }
            }
			else
			{
				List<KnowledgeItemFilter> unsupportedFilters;
				queryString = _knowledgeItemFilterSet.ToQueryString(out unsupportedFilters);

				if (unsupportedFilters.Any())
				{
					var message = new StringBuilder(Strings.CannotSaveFilterAsSearch);
					message.AppendLine();
					message.AppendLine();
					foreach (var item in unsupportedFilters)
					{
						message.AppendLine("- " + item.Name);
					}

					MessageBox.Show(this, message.ToString(), this.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

					return;
				}
			}

			var queryEngineSettings = QueryEngine.GetDefaultSettings(Program.Engine);

            using (var form = new SearchSaveAsDialog(ProjectShell, queryString, queryEngineSettings.MatchCase, queryEngineSettings.MatchWholeWord, queryEngineSettings.MatchEquivalentCharacters))
            {
                if (form.ShowDialog() == DialogResult.OK)
                {
                    ContainerTool.ClosePopup();
                }
            }
        }
		#endregion

		#endregion

        #region Component Designer generated code

        private System.ComponentModel.IContainer components;
        private ZenlaNia.Controls.UltraGrid mainGrid;
        private ZenlaNia.Controls.Button closeButton;
        private Infragistics.Win.UltraWinToolTip.UltraToolTipManager toolTipManager;
        private ZenlaNia.Controls.Button saveButton;

        [System.CodeDom.Compiler.GeneratedCode("Windows Forms Designer", "2010")]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("", -1);
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            this.mainGrid = new ZenlaNia.Controls.UltraGrid();
            this.closeButton = new ZenlaNia.Controls.Button();
            this.toolTipManager = new Infragistics.Win.UltraWinToolTip.UltraToolTipManager(this.components);
            this.saveButton = new ZenlaNia.Controls.Button();
            ((System.ComponentModel.ISupportInitialize)(this.mainGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // mainGrid
            // 
            this.mainGrid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            ultraGridBand1.ColHeadersVisible = false;
            this.mainGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            this.mainGrid.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.mainGrid.DisplayLayout.GroupByBox.Hidden = true;
            this.mainGrid.DisplayLayout.GroupByBox.Prompt = "Drag a column header here to group by that column.";
            this.mainGrid.DisplayLayout.MaxBandDepth = 1;
            this.mainGrid.DisplayLayout.MaxColScrollRegions = 1;
            this.mainGrid.DisplayLayout.MaxRowScrollRegions = 1;
            this.mainGrid.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.mainGrid.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.mainGrid.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this.mainGrid.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.None;
            this.mainGrid.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.None;
            appearance1.TextTrimming = Infragistics.Win.TextTrimming.Word;
            this.mainGrid.DisplayLayout.Override.CellAppearance = appearance1;
            this.mainGrid.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            this.mainGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.mainGrid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.mainGrid.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.mainGrid.DisplayLayout.TabNavigation = Infragistics.Win.UltraWinGrid.TabNavigation.NextControl;
            this.mainGrid.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
            this.mainGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainGrid.Location = new System.Drawing.Point(10, 10);
            this.mainGrid.Margin = new System.Windows.Forms.Padding(0);
            this.mainGrid.Name = "mainGrid";
            this.mainGrid.Size = new System.Drawing.Size(404, 256);
            this.mainGrid.TabIndex = 1;
            this.mainGrid.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.mainGrid_InitializeLayout);
            this.mainGrid.InitializeRow += new Infragistics.Win.UltraWinGrid.InitializeRowEventHandler(this.mainGrid_InitializeRow);
            this.mainGrid.ClickCell += new Infragistics.Win.UltraWinGrid.ClickCellEventHandler(this.mainGrid_ClickCell);
            // 
            // closeButton
            // 
            this.closeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.closeButton.Location = new System.Drawing.Point(329, 284);
            this.closeButton.Margin = new System.Windows.Forms.Padding(6, 0, 0, 10);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new System.Drawing.Size(85, 23);
            this.closeButton.TabIndex = 2;
            this.closeButton.Text = "Schließen";
            this.closeButton.Click += new System.EventHandler(this.closeButton_Click);
            // 
            // toolTipManager
            // 
            this.toolTipManager.ContainingControl = this;
            this.toolTipManager.DisplayStyle = Infragistics.Win.ToolTipDisplayStyle.Office2007;
            this.toolTipManager.InitialDelay = 200;
            // 
            // saveButton
            // 
            this.saveButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.saveButton.Location = new System.Drawing.Point(10, 284);
            this.saveButton.Margin = new System.Windows.Forms.Padding(6, 0, 0, 10);
            this.saveButton.Name = "saveButton";
            this.saveButton.Size = new System.Drawing.Size(200, 23);
            this.saveButton.TabIndex = 3;
            this.saveButton.Text = "Auswahl als Suche speichern";
            this.saveButton.Click += new System.EventHandler(this.saveButton_Click);
            // 
            // FilterEditor
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.CausesValidation = false;
            this.Controls.Add(this.saveButton);
            this.Controls.Add(this.closeButton);
            this.Controls.Add(this.mainGrid);
            this.Name = "FilterEditor";
            this.Padding = new System.Windows.Forms.Padding(10, 10, 10, 50);
            this.Size = new System.Drawing.Size(424, 316);
            ((System.ComponentModel.ISupportInitialize)(this.mainGrid)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
	}
}
