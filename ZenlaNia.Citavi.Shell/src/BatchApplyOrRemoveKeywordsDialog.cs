using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ZenlaNia.Controls;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Shell.Controls.Help;
using ZenlaNia.Citavi.Shell.Controls.SmartRepeaters;
using ZenlaNia.Citavi.Shell.Properties;
using ZenlaNia.Collections;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Shell
{
	public class BatchApplyOrRemoveKeywordsDialog : ProjectShellForm
	{
		#region Fields

		private BatchApplyAction _action;
		private IEnumerable<ITaggable> _taggableEntities;

		#endregion

		#region Private Methods

		protected override void OnLoad(EventArgs e)
		{
			Reset();
			base.OnLoad(e);
		}
		private BatchApplyOrRemoveKeywordsDialog(ProjectShellForm dialogOwner, BatchApplyAction action) : base(dialogOwner)
		{
			InitializeComponent();
			_action = action;
		}

		#endregion

		#region Public Methods and Operators

		public BatchApplyOrRemoveKeywordsDialog(ProjectShellForm dialogOwner, IEnumerable<Reference> references, BatchApplyAction action) : this(dialogOwner, action)
		{
			_taggableEntities = references;
		}

		public BatchApplyOrRemoveKeywordsDialog(ProjectShellForm dialogOwner, IEnumerable<KnowledgeItem> knowledgeItems, BatchApplyAction action) : this(dialogOwner, action)
		{
			_taggableEntities = knowledgeItems;
		}

		protected override void ChangeColorScheme(ZenlaNia.Drawing.ColorScheme colorScheme)
		{
			allKeywordsGrid.ChangeColorScheme(colorScheme);

			base.ChangeColorScheme(colorScheme);
		}

		public override void Localize()
		{
			LocalizationSupport.LocalizeControls(this, cancelledButton, okButton);

			referencesOrKnowledgeItemsLabel.Text = string.Format(ControlTexts.BatchApplyOrRemoveKeywordsDialog_referencesOrKnowledgeItemsLabel, _taggableEntities.Count());
			titleLabel.Text = _action == BatchApplyAction.Remove ? ControlTexts.BatchApplyOrRemoveKeywordsDialog_Remove_titleLabel : ControlTexts.BatchApplyOrRemoveKeywordsDialog_Apply_titleLabel;
			goToEditor.DefaultText = Strings.GoTo;

			base.Localize();
		}

		public override void LocalizeFormText()
		{
			var productFlavorString = $"{ResourceHelper.GetEnumName(Project.ProjectType)} - {ProductName}";
			var projectName = $"{(Project.Name.Length > 15 ? $"{Project.Name.Substring(0, 12)}..." : Project.Name)} - ";

			Text = _action == BatchApplyAction.Remove ? projectName + FormTexts.BatchApplyOrRemoveKeywordsDialog_Remove + " - " + productFlavorString : projectName + FormTexts.BatchApplyOrRemoveKeywordsDialog_Apply + " - " + productFlavorString;
		}

		void Reset()
		{
			if (_action == BatchApplyAction.Remove)
			{
				var keywords = _taggableEntities.SelectMany(item => item.Keywords).Distinct();
				var notificationCollection = new NotificationCollection<Keyword>(false, false, true, false, keywords);
				notificationCollection.Sort();

				allKeywordsGrid.DataSource = new BindingCollection<Keyword>(notificationCollection);
				toolbarsManager.Visible = false;
				helpBox.ShowHelp(HelpContext.BatchRemoveKeywords);
			}
			else
			{
				if (!Project.Keywords.AutoSort)
				{
					Project.Keywords.SuspendNotification();
					Project.Keywords.AutoSort = true;
					Project.Keywords.ResumeNotification(false, false);
				}

				allKeywordsGrid.DataSource = new BindingCollection<Keyword>(Project.Keywords);
				helpBox.ShowHelp(HelpContext.BatchApplyKeywords);
			}
		}

		void Save(bool autoSave)
		{
			var smartRepeatersBindingSuspensions = new List<Tuple<MainForm, bool, bool, bool>>();
			List<QuotationSmartRepeater> quotationSmartRepeaters = null;

			try
			{
				if (_taggableEntities.Where(entity => entity is Reference).Any())
				{
					foreach (var mainForm in ProjectShell.MainForms)
					{
						if (mainForm.ActiveWorkspace != MainFormWorkspace.ReferenceEditor)
							continue;

						smartRepeatersBindingSuspensions.Add(Tuple.Create(mainForm, mainForm.ReferenceEditorNavigationGrid.IsUpdating, mainForm.ReferenceEditorNavigationGrid.EventManager.AllEventsEnabled, mainForm.PreviewControl.EventsSuspended));

						if(!mainForm.ReferenceEditorNavigationGrid.IsUpdating)
							mainForm.ReferenceEditorNavigationGrid.BeginUpdate();

						mainForm.ReferenceEditorNavigationGrid.EventManager.AllEventsEnabled = false;
						
						if(!mainForm.PreviewControl.EventsSuspended)
							mainForm.PreviewControl.EventsSuspended = true;
					}
				}

				if (_taggableEntities.Where(entity => entity is KnowledgeItem).Any())
				{
					quotationSmartRepeaters = ProjectShell.MainForms.Where(mainForm => mainForm.ActiveWorkspace == MainFormWorkspace.ReferenceEditor && mainForm.ActiveReferenceEditorTabPage == MainFormReferencesTabPage.Quotations).Select(mainForm => mainForm.quotationSmartRepeater).ToList();

					foreach (var quotationSmartRepeater in quotationSmartRepeaters)
					{
						quotationSmartRepeater.SuspendRefresh();
					}
				}

				var keywords = allKeywordsGrid.Selected.Rows.GetSourceItems<Keyword>();

				GenericProgressDialog.RunAction(this, () =>
				{
					if (_action == BatchApplyAction.Remove)
					{
						foreach (var item in _taggableEntities)
						{
							item.Keywords.RemoveRange(keywords);
						}
					}
					else
					{
						foreach (var item in _taggableEntities)
						{
							item.Keywords.AddRange(keywords);
						}
					}
				});
			}
			finally
			{
				foreach (var tuple in smartRepeatersBindingSuspensions)
				{
					tuple.Item1.ReferenceEditorNavigationGrid.EventManager.AllEventsEnabled = tuple.Item3;

					if (!tuple.Item2)
						tuple.Item1.ReferenceEditorNavigationGrid.EndUpdate();

					if (!tuple.Item4)
						tuple.Item1.PreviewControl.EventsSuspended = false;

					if (!tuple.Item4)
						tuple.Item1.RefreshPreview();
				}

				if (quotationSmartRepeaters != null)
				{
					foreach (var quotationSmartRepeater in quotationSmartRepeaters)
					{
						quotationSmartRepeater.ResumeRefresh();
					}
				}
			}
		}

		protected override void UpdateGui()
		{
			try
			{
				okButton.Enabled = allKeywordsGrid.Selected.Rows.Count >= 1;
			}
			catch (Exception ex)
			{
				Telemetry.TrackException(ex);
			}

			base.UpdateGui();
		}

		protected override void PerformCommand(string key, ToolBase tool, ListToolItem listToolItem, object tag)
		{
			try
			{
				switch (key)
				{
					case ("GoTo"):
						goToEditor.Focus();
						break;
					case ("New"):
						using (var form = new KeywordForm(this, true))
						{
							form.ShowDialog(this);

							if (form.AddedKeyword != null)
							{
								foreach (var row in allKeywordsGrid.Rows.GetAllNonGroupByRows())
								{
									if (row.ListObject == form.AddedKeyword)
									{
										allKeywordsGrid.ActiveRow = row;
										allKeywordsGrid.ActiveRow.Selected = true;
										break;
									}
								}
							}
						}

						break;
						default:
						{
							HandlePerformCommandException(null, key, tool, listToolItem);
							break;
						}
				}

				base.PerformCommand(key, tool, listToolItem, tag);
			}
			catch (Exception ex)
			{
				HandlePerformCommandException(ex, key, tool, listToolItem);
			}
		}

		#endregion

		#region Private Events

		private void allKeywordsGrid_InitializeLayout(object sender, Infragistics.Win.UltraWinGrid.InitializeLayoutEventArgs e)
		{
			foreach (var column in e.Layout.Bands[0].Columns)
			{
				switch (column.Key)
				{
					case ("Name"):
						break;
					default:
						column.Hidden = true;
						break;
				}
			}

			allKeywordsGrid.DisplayLayout.Appearance.BorderColor = ZenlaNia.Drawing.KnownColors.DarkLineGray;
			allKeywordsGrid.DisplayLayout.Appearance.Image = Properties.Resources.Keyword;
			allKeywordsGrid.DisplayLayout.Bands[0].ScrollTipField = allKeywordsGrid.DisplayLayout.Bands[0].Columns[0].Key;
		}
		private void cancelledButton_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void goToEditor_CloseDropDownCustomForm(object sender, DropDownCustomFormClosingEventArgs e)
		{
			if (e.DropDownCustomForm.DialogResult == DialogResult.OK)
			{
				if (!(e.DropDownCustomForm is GoToDropDownForm goToDropDownForm))
					return;

				var selectedKeyword = goToDropDownForm.SelectedKeyword;

				if (selectedKeyword == null)
					return;

				try
				{
					Cursor = Cursors.WaitCursor;
					allKeywordsGrid.ActivateAndSelectRowWithListObject(selectedKeyword);
				}
				finally
				{
					Cursor = Cursors.Default;
				}
			}

			allKeywordsGrid.Select();
		}

		private void goToEditor_Enter(object sender, EventArgs e)
		{
			AcceptButton = null;
			CancelButton = null;
		}

		private void goToEditor_InitializeDropDownCustomForm(object sender, DropDownCustomFormInitializingEventArgs e)
		{
			var dropDownForm = new GoToDropDownForm(this);

			dropDownForm.GoToType = GoToType.Keyword;
			e.DropDownCustomForm = dropDownForm;
		}

		private void goToEditor_KeyDown(object sender, KeyEventArgs e)
		{
			if (!string.IsNullOrEmpty(goToEditor.Text))
				return;

			switch (e.KeyCode)
			{
				case Keys.Escape:
					e.Handled = true;
					allKeywordsGrid.Select();
					break;
			}
		}

		private void goToEditor_Leave(object sender, EventArgs e)
		{
			AcceptButton = okButton;
			CancelButton = cancelledButton;
		}

		private void goToEditor_UserInputChanged(object sender, EventArgs e)
		{
			if (string.IsNullOrEmpty(goToEditor.Text))
			{
				goToEditor.DroppedDown = false;
			}
			else
			{
				if (goToEditor.ShouldDropDownAsFilterEditor)
				{
					goToEditor.DroppedDown = true;
				}
			}
		}

		private void okButton_Click(object sender, EventArgs e)
		{
			Save(false);
			Close();
		}
		#endregion

		#region Initialization & disposal

		/// <summary>
		///  Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">True if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		///  Required method for Designer support - do not modify
		///  the contents of this method with the code editor.
		/// </summary>
		[System.CodeDom.Compiler.GeneratedCode("Windows Forms Designer", "2010")]
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("", -1);
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.OptionSet language = new Infragistics.Win.UltraWinToolbars.OptionSet("Language");
			Infragistics.Win.UltraWinToolbars.UltraToolbar standard = new Infragistics.Win.UltraWinToolbars.UltraToolbar("Standard");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("New");
			Infragistics.Win.UltraWinToolbars.ControlContainerTool controlContainerTool1 = new Infragistics.Win.UltraWinToolbars.ControlContainerTool("GoTo");
			Infragistics.Win.UltraWinToolbars.ButtonTool new3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("New");
			Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ControlContainerTool controlContainerTool2 = new Infragistics.Win.UltraWinToolbars.ControlContainerTool("GoTo");
			this.redrawPanel = new System.Windows.Forms.Panel();
			this.paddingPanel = new System.Windows.Forms.Panel();
			this.contentPanel = new System.Windows.Forms.Panel();
			this.goToEditor = new ZenlaNia.Controls.TextEditor();
			this.okButton = new ZenlaNia.Controls.Button();
			this.cancelledButton = new ZenlaNia.Controls.Button();
			this.allKeywordsGrid = new ZenlaNia.Controls.UltraGrid();
			this.titleLabel = new ZenlaNia.Controls.Label();
			this.referencesOrKnowledgeItemsLabel = new ZenlaNia.Controls.Label();
			this._contentPanel_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this.toolbarsManager = new ZenlaNia.Controls.ToolbarsManager(this.components);
			this._contentPanel_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._contentPanel_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._contentPanel_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this.helpBox = new ZenlaNia.Citavi.Shell.Controls.Help.CitaviHelpBox();
			this.redrawPanel.SuspendLayout();
			this.paddingPanel.SuspendLayout();
			this.contentPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.allKeywordsGrid)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.toolbarsManager)).BeginInit();
			this.SuspendLayout();
			// 
			// redrawPanel
			// 
			this.redrawPanel.Controls.Add(this.paddingPanel);
			this.redrawPanel.Controls.Add(this.helpBox);
			this.redrawPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.redrawPanel.Location = new System.Drawing.Point(0, 0);
			this.redrawPanel.Name = "redrawPanel";
			this.redrawPanel.Size = new System.Drawing.Size(584, 512);
			this.redrawPanel.TabIndex = 0;
			// 
			// paddingPanel
			// 
			this.paddingPanel.Controls.Add(this.contentPanel);
			this.paddingPanel.Cursor = System.Windows.Forms.Cursors.Default;
			this.paddingPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.paddingPanel.Location = new System.Drawing.Point(0, 0);
			this.paddingPanel.Name = "paddingPanel";
			this.paddingPanel.Padding = new System.Windows.Forms.Padding(20, 20, 20, 10);
			this.paddingPanel.Size = new System.Drawing.Size(384, 512);
			this.paddingPanel.TabIndex = 0;
			// 
			// contentPanel
			// 
			this.contentPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
			this.contentPanel.Controls.Add(this.goToEditor);
			this.contentPanel.Controls.Add(this.okButton);
			this.contentPanel.Controls.Add(this.cancelledButton);
			this.contentPanel.Controls.Add(this.allKeywordsGrid);
			this.contentPanel.Controls.Add(this.titleLabel);
			this.contentPanel.Controls.Add(this.referencesOrKnowledgeItemsLabel);
			this.contentPanel.Controls.Add(this._contentPanel_Toolbars_Dock_Area_Left);
			this.contentPanel.Controls.Add(this._contentPanel_Toolbars_Dock_Area_Right);
			this.contentPanel.Controls.Add(this._contentPanel_Toolbars_Dock_Area_Bottom);
			this.contentPanel.Controls.Add(this._contentPanel_Toolbars_Dock_Area_Top);
			this.contentPanel.Location = new System.Drawing.Point(20, 20);
			this.contentPanel.Margin = new System.Windows.Forms.Padding(0);
			this.contentPanel.Name = "contentPanel";
			this.contentPanel.Padding = new System.Windows.Forms.Padding(0, 65, 0, 33);
			this.contentPanel.Size = new System.Drawing.Size(344, 482);
			this.contentPanel.TabIndex = 0;
			// 
			// goToEditor
			// 
			this.goToEditor.AllowUndo = false;
			this.goToEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.CustomForm;
			this.goToEditor.Location = new System.Drawing.Point(122, 69);
			this.goToEditor.Name = "goToEditor";
			this.goToEditor.ResetTextOnLeave = true;
			this.goToEditor.Size = new System.Drawing.Size(254, 21);
			this.goToEditor.TabIndex = 0;
			this.goToEditor.TabStop = false;
			this.goToEditor.UserInputChanged += new System.EventHandler(this.goToEditor_UserInputChanged);
			this.goToEditor.CloseDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormClosingEventHandler(this.goToEditor_CloseDropDownCustomForm);
			this.goToEditor.InitializeDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormInitializingEventHandler(this.goToEditor_InitializeDropDownCustomForm);
			this.goToEditor.Enter += new System.EventHandler(this.goToEditor_Enter);
			this.goToEditor.KeyDown += new System.Windows.Forms.KeyEventHandler(this.goToEditor_KeyDown);
			this.goToEditor.Leave += new System.EventHandler(this.goToEditor_Leave);
			// 
			// okButton
			// 
			this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.okButton.Location = new System.Drawing.Point(168, 459);
			this.okButton.Margin = new System.Windows.Forms.Padding(6, 10, 0, 0);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(85, 23);
			this.okButton.TabIndex = 2;
			this.okButton.Text = "Zuweisen";
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// cancelledButton
			// 
			this.cancelledButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.cancelledButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelledButton.Location = new System.Drawing.Point(259, 459);
			this.cancelledButton.Margin = new System.Windows.Forms.Padding(6, 10, 0, 0);
			this.cancelledButton.Name = "cancelledButton";
			this.cancelledButton.Size = new System.Drawing.Size(85, 23);
			this.cancelledButton.TabIndex = 3;
			this.cancelledButton.Text = "Cancel";
			this.cancelledButton.Click += new System.EventHandler(this.cancelledButton_Click);
			// 
			// allKeywordsGrid
			// 
			this.allKeywordsGrid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
			ultraGridBand1.ColHeadersVisible = false;
			this.allKeywordsGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
			this.allKeywordsGrid.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			this.allKeywordsGrid.DisplayLayout.GroupByBox.Hidden = true;
			this.allKeywordsGrid.DisplayLayout.GroupByBox.Prompt = "Drag a column header here to group by that column.";
			this.allKeywordsGrid.DisplayLayout.MaxBandDepth = 1;
			this.allKeywordsGrid.DisplayLayout.MaxRowScrollRegions = 1;
			this.allKeywordsGrid.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
			this.allKeywordsGrid.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
			this.allKeywordsGrid.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
			this.allKeywordsGrid.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.None;
			this.allKeywordsGrid.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.None;
			appearance1.TextTrimming = Infragistics.Win.TextTrimming.Word;
			this.allKeywordsGrid.DisplayLayout.Override.CellAppearance = appearance1;
			this.allKeywordsGrid.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
			appearance2.TextVAlignAsString = "Middle";
			this.allKeywordsGrid.DisplayLayout.Override.RowAppearance = appearance2;
			this.allKeywordsGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
			this.allKeywordsGrid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Extended;
			this.allKeywordsGrid.DisplayLayout.Override.TipStyleScroll = Infragistics.Win.UltraWinGrid.TipStyle.Hide;
			this.allKeywordsGrid.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
			this.allKeywordsGrid.DisplayLayout.TabNavigation = Infragistics.Win.UltraWinGrid.TabNavigation.NextControl;
			this.allKeywordsGrid.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
			this.allKeywordsGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.allKeywordsGrid.Location = new System.Drawing.Point(0, 90);
			this.allKeywordsGrid.Margin = new System.Windows.Forms.Padding(0);
			this.allKeywordsGrid.Name = "allKeywordsGrid";
			this.allKeywordsGrid.Size = new System.Drawing.Size(344, 359);
			this.allKeywordsGrid.TabIndex = 1;
			this.allKeywordsGrid.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.allKeywordsGrid_InitializeLayout);
			// 
			// titleLabel
			// 
			this.titleLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.titleLabel.Location = new System.Drawing.Point(0, 0);
			this.titleLabel.Name = "titleLabel";
			this.titleLabel.Size = new System.Drawing.Size(240, 21);
			this.titleLabel.Style = ZenlaNia.Controls.LabelStyle.H2;
			this.titleLabel.TabIndex = 0;
			this.titleLabel.Text = "Schlagwörter mehrfach zuweisen";
			// 
			// referencesOrKnowledgeItemsLabel
			// 
			this.referencesOrKnowledgeItemsLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.referencesOrKnowledgeItemsLabel.Location = new System.Drawing.Point(0, 31);
			this.referencesOrKnowledgeItemsLabel.Margin = new System.Windows.Forms.Padding(0);
			this.referencesOrKnowledgeItemsLabel.Name = "referencesOrKnowledgeItemsLabel";
			this.referencesOrKnowledgeItemsLabel.Size = new System.Drawing.Size(231, 15);
			this.referencesOrKnowledgeItemsLabel.TabIndex = 0;
			this.referencesOrKnowledgeItemsLabel.Text = "{0} Titel bzw. Wissenselemente ausgewählt";
			// 
			// _contentPanel_Toolbars_Dock_Area_Left
			// 
			this._contentPanel_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._contentPanel_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.White;
			this._contentPanel_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
			this._contentPanel_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
			this._contentPanel_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 90);
			this._contentPanel_Toolbars_Dock_Area_Left.Name = "_contentPanel_Toolbars_Dock_Area_Left";
			this._contentPanel_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 359);
			this._contentPanel_Toolbars_Dock_Area_Left.ToolbarsManager = this.toolbarsManager;
			// 
			// toolbarsManager
			// 
			this.toolbarsManager.DesignerFlags = 1;
			this.toolbarsManager.DockWithinContainer = this.contentPanel;
			this.toolbarsManager.DrawLineBelow = false;
			this.toolbarsManager.InheritColorScheme = false;
			language.AllowAllUp = false;
			this.toolbarsManager.OptionSets.AddRange(new Infragistics.Win.UltraWinToolbars.OptionSet[] {
            language});
			this.toolbarsManager.ShowFullMenusDelay = 500;
			this.toolbarsManager.Style = Infragistics.Win.UltraWinToolbars.ToolbarStyle.VisualStudio2005;
			standard.DockedColumn = 0;
			standard.DockedRow = 0;
			buttonTool1.InstanceProps.IsFirstInGroup = true;
			controlContainerTool1.CanSetWidth = true;
			controlContainerTool1.ControlName = "goToEditor";
			controlContainerTool1.InstanceProps.IsFirstInGroup = true;
			controlContainerTool1.InstanceProps.Width = 254;
			standard.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool1,
            controlContainerTool1});
			standard.Text = "Standard";
			this.toolbarsManager.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            standard});
			appearance3.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.KeywordAdd;
			new3.SharedPropsInternal.AppearancesSmall.Appearance = appearance3;
			new3.SharedPropsInternal.Caption = "New";
			new3.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageOnlyOnToolbars;
			controlContainerTool2.CanSetWidth = true;
			controlContainerTool2.ControlName = "goToEditor";
			controlContainerTool2.SharedPropsInternal.Caption = "GoTo";
			controlContainerTool2.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlE;
			controlContainerTool2.SharedPropsInternal.Spring = true;
			controlContainerTool2.SharedPropsInternal.Width = 254;
			this.toolbarsManager.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            new3,
            controlContainerTool2});
			// 
			// _contentPanel_Toolbars_Dock_Area_Right
			// 
			this._contentPanel_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._contentPanel_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.White;
			this._contentPanel_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
			this._contentPanel_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
			this._contentPanel_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(344, 90);
			this._contentPanel_Toolbars_Dock_Area_Right.Name = "_contentPanel_Toolbars_Dock_Area_Right";
			this._contentPanel_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 359);
			this._contentPanel_Toolbars_Dock_Area_Right.ToolbarsManager = this.toolbarsManager;
			// 
			// _contentPanel_Toolbars_Dock_Area_Top
			// 
			this._contentPanel_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._contentPanel_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.White;
			this._contentPanel_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
			this._contentPanel_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
			this._contentPanel_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 65);
			this._contentPanel_Toolbars_Dock_Area_Top.Name = "_contentPanel_Toolbars_Dock_Area_Top";
			this._contentPanel_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(344, 25);
			this._contentPanel_Toolbars_Dock_Area_Top.ToolbarsManager = this.toolbarsManager;
			// 
			// _contentPanel_Toolbars_Dock_Area_Bottom
			// 
			this._contentPanel_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._contentPanel_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.White;
			this._contentPanel_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
			this._contentPanel_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
			this._contentPanel_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 449);
			this._contentPanel_Toolbars_Dock_Area_Bottom.Name = "_contentPanel_Toolbars_Dock_Area_Bottom";
			this._contentPanel_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(344, 0);
			this._contentPanel_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.toolbarsManager;
			// 
			// helpBox
			// 
			this.helpBox.Dock = System.Windows.Forms.DockStyle.Right;
			this.helpBox.Location = new System.Drawing.Point(384, 0);
			this.helpBox.Margin = new System.Windows.Forms.Padding(0);
			this.helpBox.Name = "helpBox";
			this.helpBox.Size = new System.Drawing.Size(200, 512);
			this.helpBox.TabIndex = 1;
			// 
			// BatchApplyOrRemoveKeywordsDialog
			// 
			this.AcceptButton = this.okButton;
			this.CancelButton = this.cancelledButton;
			this.ClientSize = new System.Drawing.Size(584, 512);
			this.Controls.Add(this.redrawPanel);
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(600, 400);
			this.Name = "BatchApplyOrRemoveKeywordsDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "BatchApplyKeywordsDialog";
			this.redrawPanel.ResumeLayout(false);
			this.paddingPanel.ResumeLayout(false);
			this.contentPanel.ResumeLayout(false);
			this.contentPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.allKeywordsGrid)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.toolbarsManager)).EndInit();
			this.ResumeLayout(false);

        }

        private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Panel paddingPanel;
		private System.Windows.Forms.Panel redrawPanel;
		private ZenlaNia.Citavi.Shell.Controls.Help.CitaviHelpBox helpBox;
		private System.Windows.Forms.Panel contentPanel;
		private ZenlaNia.Controls.Label referencesOrKnowledgeItemsLabel;
		private ZenlaNia.Controls.Button cancelledButton;
		private ZenlaNia.Controls.Button okButton;
		private ZenlaNia.Controls.UltraGrid allKeywordsGrid;
		private ZenlaNia.Controls.ToolbarsManager toolbarsManager;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _contentPanel_Toolbars_Dock_Area_Left;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _contentPanel_Toolbars_Dock_Area_Right;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _contentPanel_Toolbars_Dock_Area_Top;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _contentPanel_Toolbars_Dock_Area_Bottom;
		private ZenlaNia.Controls.TextEditor goToEditor;
        private ZenlaNia.Controls.Label titleLabel;
        #endregion

        #endregion
    }
}
