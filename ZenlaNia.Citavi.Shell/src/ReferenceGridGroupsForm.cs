using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinTree;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Shell.Controls;
using ZenlaNia.Citavi.Shell.Controls.Help;
using ZenlaNia.Citavi.Shell.Properties;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using ZenlaNia.Resources;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using UltraGridColumn = Infragistics.Win.UltraWinGrid.UltraGridColumn;
using UltraGridBand = Infragistics.Win.UltraWinGrid.UltraGridBand;

namespace ZenlaNia.Citavi.Shell
{
	internal class ReferenceGridGroupsForm : ProjectShellForm
	{
		#region Update



		#region Variables

		private string _lastFilter = string.Empty;

		#endregion

		#region Methods

		private ColumnsCollection Columns => _grid.DisplayLayout.Bands[0].Columns;

		internal System.Collections.Generic.List<Infragistics.Win.UltraWinGrid.UltraGridColumn> GroupedColumns
		{
			get
			{
				var groupedColumns = new System.Collections.Generic.List<Infragistics.Win.UltraWinGrid.UltraGridColumn>();
				var nodes = groupedColumnsTree.Nodes;
				while (nodes.Count != 0)
				{
					groupedColumns.Add((Infragistics.Win.UltraWinGrid.UltraGridColumn)nodes[0].Tag);
					nodes = nodes[0].Nodes;
				}
				return groupedColumns;
			}
		}

		private void AddGroup()
		{
			if (allColumnsGrid.Selected.Rows.Count == 0)
				return;

			var selectedColumn = ((ReferenceGridColumnDisplayItem)allColumnsGrid.Selected.Rows[0].ListObject).UltraGridColumn;

			var node = groupedColumnsTree.GetNodeByKey(selectedColumn.Key);

			if (node == null)
			{
				TreeNodesCollection nodes;

				if (groupedColumnsTree.SelectedNodes.Count == 0)
				{
					nodes = groupedColumnsTree.Nodes;
					while (nodes.Count != 0)
						nodes = nodes[nodes.Count - 1].Nodes;
				}
				else
				{
					nodes = groupedColumnsTree.SelectedNodes[0].Nodes;
				}

				var caption = selectedColumn.Header.Caption;

				switch (selectedColumn.Key)
				{
					case "HasAttachment":
						caption = Strings.HasAttachment_True;
						break;

					case "HasLabel1":
						caption = Entities.Reference_HasLabel1;
						break;

					case "HasLabel2":
						caption = Entities.Reference_HasLabel2;
						break;

					case "Rating":
						caption = Entities.Reference_Rating;
						break;
				}

				node = new Infragistics.Win.UltraWinTree.UltraTreeNode(selectedColumn.Key, caption) { Tag = selectedColumn };

				nodes.Insert(0, node);
				node.Expanded = true;

				if (nodes.Count != 1)
				{
					nodes[nodes.Count - 1].Reposition(node.Nodes);
				}
			}
			else
			{
				if (node.Parent != null)
				{
					node.Parent.Expanded = true;
				}
			}

			if (groupedColumnsTree.Nodes.Count > 0 && !groupedColumnsTree.Enabled)
			{
				groupedColumnsTree.Enabled = true;
			}

			groupedColumnsTree.ActiveNode = node;
			node.Selected = true;
		}

		protected override void ChangeColorScheme(ColorScheme colorScheme)
		{
			groupedColumnsTree.ChangeColorScheme(colorScheme);

			allColumnsGrid.ChangeColorScheme(colorScheme);

			base.ChangeColorScheme(colorScheme);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}

			base.Dispose(disposing);
		}

		public override void Localize()
		{
			LocalizationSupport.LocalizeControls(this,
			groupButton,
			allColumnsRadioButton,
			commonColumnsRadioButton,
			groupedColumnsLabel,
			titleLabel,
			ungroupButton,
			cancelledButton,
			okButton
			);

			base.Localize();
		}

		private void RefreshColumnsGrid()
		{
			_allColumns = new ReferenceGridColumnDisplayCollection();

			if (allColumnsRadioButton.Checked)
			{
				foreach (var u in Columns)
				{
					if (ReferenceTableDisplayItem.IsGroupByFanOutKey(u.Key) ||
						ReferenceTableDisplayItem.IsGroupByModeKey(u.Key))
						continue;

					_allColumns.Add(u);
				}
			}
			else
			{
				foreach (var u in Columns)
				{
					switch (u.Key)
					{
						case nameof(Reference.AuthorsOrEditorsOrOrganizations):
						case nameof(Reference.Categories):
						case nameof(Reference.CreatedBy):
						case nameof(Reference.CustomField1):
						case nameof(Reference.CustomField2):
						case nameof(Reference.CustomField3):
						case nameof(Reference.CustomField4):
						case nameof(Reference.CustomField5):
						case nameof(Reference.CustomField6):
						case nameof(Reference.CustomField7):
						case nameof(Reference.CustomField8):
						case nameof(Reference.CustomField9):
						case nameof(Reference.Groups):
						case nameof(Reference.Keywords):
						case nameof(Reference.ModifiedBy):
						case nameof(Reference.Locations):
						case nameof(Reference.Publishers):
						case nameof(Reference.ReferenceType):
						case nameof(Reference.Tasks):
						case nameof(Reference.YearResolved):
							break;

						default:
							continue;
					}

					_allColumns.Add(u);
				}
			}

			_allColumns.Sort();
			allColumnsGrid.DataSource = _allColumns;
			allColumnsGrid.DisplayLayout.Bands[0].Columns["Caption"].Header.Caption = Strings.Column;
			allColumnsGrid.DisplayLayout.Bands[0].ScrollTipField = "Caption";
			allColumnsGrid.DisplayLayout.Override.TipStyleScroll = TipStyle.Show;

			if (allColumnsGrid.Rows.Count >= 1)
			{
				allColumnsGrid.Rows[0].Selected = true;
				allColumnsGrid.Rows[0].Activate();
				allColumnsGrid.Select();
				allColumnsGrid.Focus();
			}
		}

		private void RemoveGroup()
		{
			if (groupedColumnsTree.SelectedNodes.Count == 0)
				return;

			var node = groupedColumnsTree.SelectedNodes[0];

			if (node.Nodes.Count != 0)
			{
				var n = node.Nodes[0];

				n.Reposition(node.ParentNodesCollection);
				n.Selected = true;
				groupedColumnsTree.ActiveNode = n;
			}
			else if (node.Parent != null)
			{
				node.Parent.Selected = true;
				groupedColumnsTree.ActiveNode = node.Parent;
			}

			node.ParentNodesCollection.Remove(node);

			if (groupedColumnsTree.Nodes.Count == 0)
			{
				allColumnsGrid.Focus();
				groupedColumnsTree.Enabled = false;
			}
		}

		private void Reset()
		{
			try
			{
				groupedColumnsTree.EventManager.AllEventsEnabled = false;
				groupedColumnsTree.BeginUpdate();

				var nodes = groupedColumnsTree.Nodes;

				foreach (var u in _grid.DisplayLayout.Bands[0].SortedColumns)
				{
					if (u.IsGroupByColumn)
					{
						var caption = u.Header.Caption;

						switch (u.Key)
						{
							case "HasLabel1":
								caption = Entities.Reference_HasLabel1;
								break;

							case "HasLabel2":
								caption = Entities.Reference_HasLabel2;
								break;

							case "Rating":
								caption = Entities.Reference_Rating;
								break;
						}

						var node = new UltraTreeNode(u.Key, caption) { Tag = u };
						nodes.Add(node);
						nodes = node.Nodes;
					}
					else break;
				}
			}
			finally
			{
				if (groupedColumnsTree.Nodes.Count >= 1)
				{
					groupedColumnsTree.ExpandAll();
					groupedColumnsTree.Nodes[0].Selected = true;
					groupedColumnsTree.Enabled = true;
				}
				else
				{
					groupedColumnsTree.Enabled = false;
				}

				groupedColumnsTree.EndUpdate();
				groupedColumnsTree.EventManager.AllEventsEnabled = true;
			}

			RefreshColumnsGrid();
		}

		protected override void UpdateGui()
		{
			try
			{
				groupButton.Enabled = allColumnsGrid.Selected.Rows.Count != 0;
				ungroupButton.Enabled = groupedColumnsTree.SelectedNodes.Count != 0;
			}
			catch (Exception ex)
			{
				Telemetry.TrackException(ex);
			}

			base.UpdateGui();
		}

		protected override void UpdateToolbars()
		{
			toolbarsManager.Tools["MoveColumnDown"].SharedProps.Enabled = groupedColumnsTree.Focused && groupedColumnsTree.SelectedNodes.Count != 0 && groupedColumnsTree.SelectedNodes[0].Nodes.Count != 0;
			toolbarsManager.Tools["MoveColumnUp"].SharedProps.Enabled = groupedColumnsTree.Focused && groupedColumnsTree.SelectedNodes.Count != 0 && !groupedColumnsTree.SelectedNodes[0].IsRootLevelNode;
			toolbarsManager.Tools["AddGroup"].SharedProps.Enabled = allColumnsGrid.Focused;
			toolbarsManager.Tools["RemoveGroup"].SharedProps.Enabled = groupedColumnsTree.Focused;

			base.UpdateToolbars();
		}

		protected override void PerformCommand(string key, ToolBase tool, ListToolItem listToolItem, object tag)
		{
			try
			{
				switch (key)
				{
					case "MoveColumnDown":
						{
							if (groupedColumnsTree.SelectedNodes.Count == 0)
								return;

							try
							{
								groupedColumnsTree.EventManager.AllEventsEnabled = false;
								groupedColumnsTree.BeginUpdate();

								var active = groupedColumnsTree.SelectedNodes[0];

								if (active.Nodes.Count != 0)
								{
									var n = active.Nodes[0];

									n.Reposition(active.ParentNodesCollection);
									active.Reposition(n.Nodes, 0);

									if (n.Nodes.Count != 1)
									{
										n.Nodes[1].Reposition(active.Nodes);
									}
								}

								groupedColumnsTree.ExpandAll();

								groupedColumnsTree.ActiveNode = active;
								active.Selected = true;
							}
							finally
							{
								groupedColumnsTree.EndUpdate();
								groupedColumnsTree.EventManager.AllEventsEnabled = true;
							}

							break;
						}

					case "MoveColumnUp":
						{
							if (groupedColumnsTree.SelectedNodes.Count == 0)
								return;

							try
							{
								groupedColumnsTree.EventManager.AllEventsEnabled = false;
								groupedColumnsTree.BeginUpdate();

								var active = groupedColumnsTree.SelectedNodes[0];

								if (!active.IsRootLevelNode)
								{
									var p = active.Parent;

									active.Reposition(active.Parent.ParentNodesCollection);
									p.Reposition(active.Nodes, 0);

									if (active.Nodes.Count != 1)
									{
										active.Nodes[1].Reposition(p.Nodes);
									}
								}

								groupedColumnsTree.ExpandAll();

								groupedColumnsTree.ActiveNode = active;
								active.Selected = true;
							}
							finally
							{
								groupedColumnsTree.EndUpdate();
								groupedColumnsTree.EventManager.AllEventsEnabled = true;
							}

							break;
						}
					case "AddGroup":
						AddGroup();
						break;
					case "RemoveGroup":
					case "RemoveGroup2":
						if (groupedColumnsTree.Focused)
						{
							RemoveGroup();
						}
						break;
					default:
						HandlePerformCommandException(null, key, tool, listToolItem);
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

		#region Event Handlers

		#region Standard
		protected override void OnLoad(EventArgs e)
		{
			toolbarsManager.Tools["AddGroup"].SharedProps.Shortcut = (System.Windows.Forms.Shortcut)(Keys.Control | Keys.Right);
			toolbarsManager.Tools["MoveColumnUp"].SharedProps.Shortcut = (System.Windows.Forms.Shortcut)(Keys.Control | Keys.Up);
			toolbarsManager.Tools["MoveColumnDown"].SharedProps.Shortcut = (System.Windows.Forms.Shortcut)(Keys.Control | Keys.Down);
			toolbarsManager.Tools["RemoveGroup"].SharedProps.Shortcut = (System.Windows.Forms.Shortcut)(Keys.Control | Keys.Left);
			toolbarsManager.Tools["RemoveGroup2"].SharedProps.Shortcut = System.Windows.Forms.Shortcut.Del;

			allColumnsGrid.DisplayLayout.Appearance.BorderColor = KnownColors.DarkLineGray;

			Reset();

			base.OnLoad(e);
		}
		#endregion

		#region Standard (Designer Code)
		[System.CodeDom.Compiler.GeneratedCode("Windows Forms Designer", "2010")]
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("", -1);
			Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinTree.Override ultraGridOverride = new Infragistics.Win.UltraWinTree.Override();
			Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.OptionSet languageOptionSet = new Infragistics.Win.UltraWinToolbars.OptionSet("Language");
			Infragistics.Win.UltraWinToolbars.UltraToolbar standardToolbar = new Infragistics.Win.UltraWinToolbars.UltraToolbar("Standard");
			Infragistics.Win.UltraWinToolbars.ButtonTool moveColumnUpCommandTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("MoveColumnUp");
			Infragistics.Win.UltraWinToolbars.ButtonTool moveColumnDownCommandTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("MoveColumnDown");
			Infragistics.Win.UltraWinToolbars.ButtonTool moveColumnUpCommandTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("MoveColumnUp");
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool moveColumnDownCommandTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("MoveColumnDown");
			Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool addGroupCommandTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("AddGroup");
			Infragistics.Win.UltraWinToolbars.ButtonTool removeGroupCommandTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("RemoveGroup");
			Infragistics.Win.UltraWinToolbars.ButtonTool removeGroupCommandTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("RemoveGroup2");
			Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
			this.contentPanel = new System.Windows.Forms.Panel();
			this.titleLabel = new ZenlaNia.Controls.Label();
			this.cancelledButton = new ZenlaNia.Controls.Button();
			this.okButton = new ZenlaNia.Controls.Button();
			this.mainTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this.allColumnsPanel = new System.Windows.Forms.Panel();
			this.allColumnsRadioButton = new ZenlaNia.Controls.RadioButton();
			this.commonColumnsRadioButton = new ZenlaNia.Controls.RadioButton();
			this.allColumnsGrid = new ZenlaNia.Controls.UltraGrid();
			this.groupedColumnsPanel = new System.Windows.Forms.Panel();
			this.groupedColumnsTree = new ZenlaNia.Controls.Tree();
			this.groupedColumnsLabel = new ZenlaNia.Controls.Label();
			this._groupedColumnsPanel_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this.toolbarsManager = new ZenlaNia.Controls.ToolbarsManager(this.components);
			this._groupedColumnsPanel_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._groupedColumnsPanel_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._groupedColumnsPanel_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this.buttonsPanel = new System.Windows.Forms.Panel();
			this.ungroupButton = new ZenlaNia.Controls.ImageButton();
			this.groupButton = new ZenlaNia.Controls.ImageButton();
			this.redrawPanel = new System.Windows.Forms.Panel();
			this.paddingPanel = new System.Windows.Forms.Panel();
			this.helpBox = new ZenlaNia.Citavi.Shell.Controls.Help.CitaviHelpBox();
			this.contentPanel.SuspendLayout();
			this.mainTableLayoutPanel.SuspendLayout();
			this.allColumnsPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.allColumnsGrid)).BeginInit();
			this.groupedColumnsPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.groupedColumnsTree)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.toolbarsManager)).BeginInit();
			this.buttonsPanel.SuspendLayout();
			this.redrawPanel.SuspendLayout();
			this.paddingPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// contentPanel
			// 
			this.contentPanel.Controls.Add(this.titleLabel);
			this.contentPanel.Controls.Add(this.cancelledButton);
			this.contentPanel.Controls.Add(this.okButton);
			this.contentPanel.Controls.Add(this.mainTableLayoutPanel);
			this.contentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.contentPanel.Location = new System.Drawing.Point(20, 20);
			this.contentPanel.Name = "contentPanel";
			this.contentPanel.Padding = new System.Windows.Forms.Padding(0, 50, 0, 0);
			this.contentPanel.Size = new System.Drawing.Size(516, 510);
			this.contentPanel.TabIndex = 0;
			// 
			// titleLabel
			// 
			this.titleLabel.Location = new System.Drawing.Point(0, 0);
			this.titleLabel.Name = "titleLabel";
			this.titleLabel.Size = new System.Drawing.Size(143, 21);
			this.titleLabel.Style = ZenlaNia.Controls.LabelStyle.Heading1;
			this.titleLabel.TabIndex = 0;
			this.titleLabel.Text = "Spalten gruppieren";
			// 
			// cancelledButton
			// 
			this.cancelledButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.cancelledButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelledButton.Location = new System.Drawing.Point(431, 487);
			this.cancelledButton.Margin = new System.Windows.Forms.Padding(6, 10, 0, 10);
			this.cancelledButton.Name = "cancelledButton";
			this.cancelledButton.Size = new System.Drawing.Size(85, 23);
			this.cancelledButton.TabIndex = 1;
			this.cancelledButton.Text = "Cancel";
			// 
			// okButton
			// 
			this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.okButton.Location = new System.Drawing.Point(340, 487);
			this.okButton.Margin = new System.Windows.Forms.Padding(6, 10, 0, 10);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(85, 23);
			this.okButton.TabIndex = 0;
			this.okButton.Text = "OK";
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// mainTableLayoutPanel
			// 
			this.mainTableLayoutPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.mainTableLayoutPanel.ColumnCount = 3;
			this.mainTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.mainTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 120F));
			this.mainTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.mainTableLayoutPanel.Controls.Add(this.allColumnsPanel, 0, 0);
			this.mainTableLayoutPanel.Controls.Add(this.groupedColumnsPanel, 2, 0);
			this.mainTableLayoutPanel.Controls.Add(this.buttonsPanel, 1, 0);
			this.mainTableLayoutPanel.Location = new System.Drawing.Point(0, 50);
			this.mainTableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
			this.mainTableLayoutPanel.Name = "mainTableLayoutPanel";
			this.mainTableLayoutPanel.RowCount = 1;
			this.mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 423F));
			this.mainTableLayoutPanel.Size = new System.Drawing.Size(516, 427);
			this.mainTableLayoutPanel.TabIndex = 1;
			// 
			// allColumnsPanel
			// 
			this.allColumnsPanel.Controls.Add(this.allColumnsRadioButton);
			this.allColumnsPanel.Controls.Add(this.commonColumnsRadioButton);
			this.allColumnsPanel.Controls.Add(this.allColumnsGrid);
			this.allColumnsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.allColumnsPanel.Location = new System.Drawing.Point(0, 0);
			this.allColumnsPanel.Margin = new System.Windows.Forms.Padding(0);
			this.allColumnsPanel.Name = "allColumnsPanel";
			this.allColumnsPanel.Size = new System.Drawing.Size(198, 427);
			this.allColumnsPanel.TabIndex = 0;
			// 
			// allColumnsRadioButton
			// 
			this.allColumnsRadioButton.AutoSize = true;
			this.allColumnsRadioButton.Location = new System.Drawing.Point(0, 25);
			this.allColumnsRadioButton.Name = "allColumnsRadioButton";
			this.allColumnsRadioButton.Size = new System.Drawing.Size(87, 19);
			this.allColumnsRadioButton.TabIndex = 1;
			this.allColumnsRadioButton.Text = "Alle Spalten";
			this.allColumnsRadioButton.CheckedChanged += new System.EventHandler(this.columnsRadioButton_CheckedChanged);
			// 
			// commonColumnsRadioButton
			// 
			this.commonColumnsRadioButton.AutoSize = true;
			this.commonColumnsRadioButton.Checked = true;
			this.commonColumnsRadioButton.Location = new System.Drawing.Point(0, 0);
			this.commonColumnsRadioButton.Name = "commonColumnsRadioButton";
			this.commonColumnsRadioButton.Size = new System.Drawing.Size(167, 19);
			this.commonColumnsRadioButton.TabIndex = 0;
			this.commonColumnsRadioButton.TabStop = true;
			this.commonColumnsRadioButton.Text = "Häufig verwendete Spalten";
			this.commonColumnsRadioButton.CheckedChanged += new System.EventHandler(this.columnsRadioButton_CheckedChanged);
			// 
			// allColumnsGrid
			// 
			this.allColumnsGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.allColumnsGrid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
			ultraGridBand1.ColHeadersVisible = false;
			this.allColumnsGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
			this.allColumnsGrid.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			this.allColumnsGrid.DisplayLayout.GroupByBox.Hidden = true;
			this.allColumnsGrid.DisplayLayout.GroupByBox.Prompt = "Drag a column header here to group by that column.";
			this.allColumnsGrid.DisplayLayout.MaxBandDepth = 1;
			this.allColumnsGrid.DisplayLayout.MaxRowScrollRegions = 1;
			this.allColumnsGrid.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
			this.allColumnsGrid.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
			this.allColumnsGrid.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
			this.allColumnsGrid.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.None;
			this.allColumnsGrid.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.None;
			appearance3.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
			this.allColumnsGrid.DisplayLayout.Override.CellAppearance = appearance3;
			this.allColumnsGrid.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
			appearance4.TextVAlignAsString = "Middle";
			this.allColumnsGrid.DisplayLayout.Override.RowAppearance = appearance4;
			this.allColumnsGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
			this.allColumnsGrid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
			this.allColumnsGrid.DisplayLayout.Override.TipStyleScroll = Infragistics.Win.UltraWinGrid.TipStyle.Hide;
			this.allColumnsGrid.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
			this.allColumnsGrid.DisplayLayout.TabNavigation = Infragistics.Win.UltraWinGrid.TabNavigation.NextControl;
			this.allColumnsGrid.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
			this.allColumnsGrid.Location = new System.Drawing.Point(0, 54);
			this.allColumnsGrid.Margin = new System.Windows.Forms.Padding(0, 10, 0, 0);
			this.allColumnsGrid.Name = "allColumnsGrid";
			this.allColumnsGrid.Size = new System.Drawing.Size(198, 373);
			this.allColumnsGrid.TabIndex = 2;
			this.allColumnsGrid.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.grid_MouseDoubleClick);
			// 
			// groupedColumnsPanel
			// 
			this.groupedColumnsPanel.Controls.Add(this.groupedColumnsTree);
			this.groupedColumnsPanel.Controls.Add(this.groupedColumnsLabel);
			this.groupedColumnsPanel.Controls.Add(this._groupedColumnsPanel_Toolbars_Dock_Area_Left);
			this.groupedColumnsPanel.Controls.Add(this._groupedColumnsPanel_Toolbars_Dock_Area_Right);
			this.groupedColumnsPanel.Controls.Add(this._groupedColumnsPanel_Toolbars_Dock_Area_Bottom);
			this.groupedColumnsPanel.Controls.Add(this._groupedColumnsPanel_Toolbars_Dock_Area_Top);
			this.groupedColumnsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupedColumnsPanel.Location = new System.Drawing.Point(318, 0);
			this.groupedColumnsPanel.Margin = new System.Windows.Forms.Padding(0);
			this.groupedColumnsPanel.Name = "groupedColumnsPanel";
			this.groupedColumnsPanel.Padding = new System.Windows.Forms.Padding(0, 25, 0, 0);
			this.groupedColumnsPanel.Size = new System.Drawing.Size(198, 427);
			this.groupedColumnsPanel.TabIndex = 1;
			// 
			// groupedColumnsTree
			// 
			this.groupedColumnsTree.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupedColumnsTree.HideSelection = false;
			this.groupedColumnsTree.Location = new System.Drawing.Point(0, 52);
			this.groupedColumnsTree.Name = "groupedColumnsTree";
			ultraGridOverride.NodeDoubleClickAction = Infragistics.Win.UltraWinTree.NodeDoubleClickAction.ToggleExpansion;
			ultraGridOverride.NodeSpacingBefore = 3;
			appearance5.ForeColor = System.Drawing.Color.Black;
			ultraGridOverride.SelectedNodeAppearance = appearance5;
			ultraGridOverride.SelectionType = Infragistics.Win.UltraWinTree.SelectType.None;
			ultraGridOverride.ShowExpansionIndicator = Infragistics.Win.UltraWinTree.ShowExpansionIndicator.Never;
			this.groupedColumnsTree.Override = ultraGridOverride;
			this.groupedColumnsTree.ShowRootLines = false;
			this.groupedColumnsTree.Size = new System.Drawing.Size(198, 375);
			this.groupedColumnsTree.TabIndex = 2;
			this.groupedColumnsTree.BeforeCollapse += new Infragistics.Win.UltraWinTree.BeforeNodeChangedEventHandler(this.groupedColumnsTree_BeforeCollapse);
			this.groupedColumnsTree.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.groupedColumnsTree_MouseDoubleClick);
			// 
			// groupedColumnsLabel
			// 
			this.groupedColumnsLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.groupedColumnsLabel.Location = new System.Drawing.Point(0, 0);
			this.groupedColumnsLabel.Margin = new System.Windows.Forms.Padding(0);
			this.groupedColumnsLabel.Name = "groupedColumnsLabel";
			this.groupedColumnsLabel.Size = new System.Drawing.Size(124, 19);
			this.groupedColumnsLabel.Style = ZenlaNia.Controls.LabelStyle.Heading2;
			this.groupedColumnsLabel.TabIndex = 0;
			this.groupedColumnsLabel.Text = "Gruppierte Spalten";
			// 
			// _groupedColumnsPanel_Toolbars_Dock_Area_Left
			// 
			this._groupedColumnsPanel_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._groupedColumnsPanel_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.White;
			this._groupedColumnsPanel_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
			this._groupedColumnsPanel_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
			this._groupedColumnsPanel_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 52);
			this._groupedColumnsPanel_Toolbars_Dock_Area_Left.Name = "_groupedColumnsPanel_Toolbars_Dock_Area_Left";
			this._groupedColumnsPanel_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 375);
			this._groupedColumnsPanel_Toolbars_Dock_Area_Left.ToolbarsManager = this.toolbarsManager;
			// 
			// toolbarsManager
			// 
			this.toolbarsManager.DesignerFlags = 1;
			this.toolbarsManager.DockWithinContainer = this.groupedColumnsPanel;
			this.toolbarsManager.DrawLineBelow = false;
			this.toolbarsManager.InheritColorScheme = false;
			languageOptionSet.AllowAllUp = false;
			this.toolbarsManager.OptionSets.Add(languageOptionSet);
			this.toolbarsManager.ShowFullMenusDelay = 500;
			this.toolbarsManager.Style = Infragistics.Win.UltraWinToolbars.ToolbarStyle.VisualStudio2005;
			standardToolbar.DockedColumn = 0;
			standardToolbar.DockedRow = 0;
			moveColumnUpCommandTool.InstanceProps.IsFirstInGroup = true;
			standardToolbar.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            moveColumnUpCommandTool,
            moveColumnDownCommandTool});
			standardToolbar.Text = "Standard";
			this.toolbarsManager.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            standardToolbar});
			appearance2.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.ArrowBlueUp;
			moveColumnUpCommandTool2.SharedPropsInternal.AppearancesSmall.Appearance = appearance2;
			moveColumnUpCommandTool2.SharedPropsInternal.Caption = "MoveColumnUp";
			appearance8.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.ArrowBlueDown;
			moveColumnDownCommandTool2.SharedPropsInternal.AppearancesSmall.Appearance = appearance8;
			moveColumnDownCommandTool2.SharedPropsInternal.Caption = "MoveColumnDown";
			addGroupCommandTool.SharedPropsInternal.Caption = "AddGroup";
			removeGroupCommandTool.SharedPropsInternal.Caption = "RemoveGroup";
			removeGroupCommandTool2.SharedPropsInternal.Caption = "RemoveGroup2";
			this.toolbarsManager.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            moveColumnUpCommandTool2,
            moveColumnDownCommandTool2,
            addGroupCommandTool,
            removeGroupCommandTool,
            removeGroupCommandTool2});
			// 
			// _groupedColumnsPanel_Toolbars_Dock_Area_Right
			// 
			this._groupedColumnsPanel_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._groupedColumnsPanel_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.White;
			this._groupedColumnsPanel_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
			this._groupedColumnsPanel_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
			this._groupedColumnsPanel_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(198, 52);
			this._groupedColumnsPanel_Toolbars_Dock_Area_Right.Name = "_groupedColumnsPanel_Toolbars_Dock_Area_Right";
			this._groupedColumnsPanel_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 375);
			this._groupedColumnsPanel_Toolbars_Dock_Area_Right.ToolbarsManager = this.toolbarsManager;
			// 
			// _groupedColumnsPanel_Toolbars_Dock_Area_Top
			// 
			this._groupedColumnsPanel_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._groupedColumnsPanel_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.White;
			this._groupedColumnsPanel_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
			this._groupedColumnsPanel_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
			this._groupedColumnsPanel_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 25);
			this._groupedColumnsPanel_Toolbars_Dock_Area_Top.Name = "_groupedColumnsPanel_Toolbars_Dock_Area_Top";
			this._groupedColumnsPanel_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(198, 27);
			this._groupedColumnsPanel_Toolbars_Dock_Area_Top.ToolbarsManager = this.toolbarsManager;
			// 
			// _groupedColumnsPanel_Toolbars_Dock_Area_Bottom
			// 
			this._groupedColumnsPanel_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._groupedColumnsPanel_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.White;
			this._groupedColumnsPanel_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
			this._groupedColumnsPanel_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
			this._groupedColumnsPanel_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 427);
			this._groupedColumnsPanel_Toolbars_Dock_Area_Bottom.Name = "_groupedColumnsPanel_Toolbars_Dock_Area_Bottom";
			this._groupedColumnsPanel_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(198, 0);
			this._groupedColumnsPanel_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.toolbarsManager;
			// 
			// buttonsPanel
			// 
			this.buttonsPanel.Controls.Add(this.ungroupButton);
			this.buttonsPanel.Controls.Add(this.groupButton);
			this.buttonsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.buttonsPanel.Location = new System.Drawing.Point(198, 0);
			this.buttonsPanel.Margin = new System.Windows.Forms.Padding(0);
			this.buttonsPanel.Name = "buttonsPanel";
			this.buttonsPanel.Size = new System.Drawing.Size(120, 427);
			this.buttonsPanel.TabIndex = 2;
			// 
			// ungroupButton
			// 
			appearance7.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.ArrowBlueLeft;
			appearance7.ImageHAlign = Infragistics.Win.HAlign.Left;
			this.ungroupButton.Appearance = appearance7;
			this.ungroupButton.Location = new System.Drawing.Point(10, 120);
			this.ungroupButton.Name = "ungroupButton";
			this.ungroupButton.Size = new System.Drawing.Size(100, 23);
			this.ungroupButton.TabIndex = 3;
			this.ungroupButton.Text = "Aufheben";
			this.ungroupButton.Click += new System.EventHandler(this.ungroupButton_Click);
			// 
			// groupButton
			// 
			appearance6.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.ArrowBlueRight;
			appearance6.ImageHAlign = Infragistics.Win.HAlign.Right;
			this.groupButton.Appearance = appearance6;
			this.groupButton.Location = new System.Drawing.Point(10, 90);
			this.groupButton.Name = "groupButton";
			this.groupButton.Size = new System.Drawing.Size(100, 23);
			this.groupButton.TabIndex = 2;
			this.groupButton.Text = "Gruppieren";
			this.groupButton.Click += new System.EventHandler(this.groupButton_Click);
			// 
			// redrawPanel
			// 
			this.redrawPanel.Controls.Add(this.paddingPanel);
			this.redrawPanel.Controls.Add(this.helpBox);
			this.redrawPanel.Cursor = System.Windows.Forms.Cursors.Default;
			this.redrawPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.redrawPanel.Location = new System.Drawing.Point(0, 0);
			this.redrawPanel.Name = "redrawPanel";
			this.redrawPanel.Size = new System.Drawing.Size(764, 540);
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
			this.paddingPanel.Size = new System.Drawing.Size(556, 540);
			this.paddingPanel.TabIndex = 0;
			// 
			// helpBox
			// 
			this.helpBox.Dock = System.Windows.Forms.DockStyle.Right;
			this.helpBox.Location = new System.Drawing.Point(556, 0);
			this.helpBox.Margin = new System.Windows.Forms.Padding(0);
			this.helpBox.Name = "helpBox";
			this.helpBox.Size = new System.Drawing.Size(208, 540);
			this.helpBox.TabIndex = 3;
			// 
			// ReferenceGridGroupsForm
			// 
			this.AcceptButton = this.okButton;
			this.CancelButton = this.cancelledButton;
			this.ClientSize = new System.Drawing.Size(764, 540);
			this.Controls.Add(this.redrawPanel);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(780, 576);
			this.Name = "ReferenceGridGroupsForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.StaticHelpContext = ZenlaNia.Citavi.HelpContext.ReferenceGridGroups;
			this.Text = "Spalten";
			this.contentPanel.ResumeLayout(false);
			this.contentPanel.PerformLayout();
			this.mainTableLayoutPanel.ResumeLayout(false);
			this.allColumnsPanel.ResumeLayout(false);
			this.allColumnsPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.allColumnsGrid)).EndInit();
			this.groupedColumnsPanel.ResumeLayout(false);
			this.groupedColumnsPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.groupedColumnsTree)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.toolbarsManager)).EndInit();
			this.buttonsPanel.ResumeLayout(false);
			this.redrawPanel.ResumeLayout(false);
			this.paddingPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		private ZenlaNia.Controls.Button okButton;

		private ZenlaNia.Controls.Button cancelledButton;

		private System.Windows.Forms.Panel contentPanel;
		private ZenlaNia.Controls.Label groupedColumnsLabel;
		private System.Windows.Forms.Panel redrawPanel;
		private System.Windows.Forms.TableLayoutPanel mainTableLayoutPanel;
		private System.Windows.Forms.Panel allColumnsPanel;
		private System.Windows.Forms.Panel groupedColumnsPanel;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _groupedColumnsPanel_Toolbars_Dock_Area_Left;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _groupedColumnsPanel_Toolbars_Dock_Area_Right;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _groupedColumnsPanel_Toolbars_Dock_Area_Top;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _groupedColumnsPanel_Toolbars_Dock_Area_Bottom;
		private System.Windows.Forms.Panel buttonsPanel;
		private ZenlaNia.Controls.UltraGrid allColumnsGrid;
		private System.Windows.Forms.Panel paddingPanel;
		private ZenlaNia.Controls.ToolbarsManager toolbarsManager;
		private ZenlaNia.Citavi.Shell.Controls.Help.CitaviHelpBox helpBox;
		#endregion

		private ZenlaNia.Controls.Label titleLabel;

		private ZenlaNia.Controls.UltraGrid _grid;

		private ZenlaNia.Controls.Tree groupedColumnsTree;

		private ZenlaNia.Controls.RadioButton allColumnsRadioButton;

		private ZenlaNia.Controls.RadioButton commonColumnsRadioButton;

		private ReferenceGridColumnDisplayCollection _allColumns;

		private ImageButton ungroupButton;

		private ImageButton groupButton;

		private System.ComponentModel.IContainer components;

        public ReferenceGridGroupsForm(ProjectShellForm dialogOwner, ZenlaNia.Controls.UltraGrid grid) : base(dialogOwner)
        {
            InitializeComponent();

            _grid = grid;
        }

        private void columnsRadioButton_CheckedChanged(object sender, EventArgs e)
		{
			RefreshColumnsGrid();
		}

		private void grid_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			var grid = sender as ZenlaNia.Controls.UltraGrid;
			if(grid == allColumnsGrid && grid.GetRowFromPoint(e.Location) != null){
				this.AddGroup();
			}
		}

		private void groupButton_Click(object sender, EventArgs e)
		{
			this.AddGroup();
		}

		private void groupedColumnsTree_BeforeCollapse(object sender, CancelableNodeEventArgs e)
		{
			e.Cancel = true;
		}

		private void groupedColumnsTree_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			var node = groupedColumnsTree.GetNodeFromPoint(e.X, e.Y);

			if (node != null)
			{
				groupedColumnsTree.ActiveNode = node;
				node.Selected = true;
				RemoveGroup();
			}
		}

		private void okButton_Click(object sender, EventArgs e)
		{
			if (Program.Settings.Warnings.YearField)
			{
				#region Settings warning for the case that someone adds the Year field instead of YearResolved
				UltraTreeNode yearNode = null;
				UltraTreeNode yearResolvedNode = null;

				{
					var nodes = groupedColumnsTree.Nodes;

					while (nodes.Count != 0)
					{
						switch (nodes[0].Tag.As<UltraGridColumn>().Key)
						{
							case nameof(Reference.Year):
							case "GroupByYear":
								yearNode = nodes[0];
								break;

							case nameof(Reference.YearResolved):
							case "GroupByYearResolved":
								yearResolvedNode = nodes[0];
								break;
						}

						nodes = nodes[0].Nodes;
					}
				}

				if (yearNode != null && yearResolvedNode == null)
				{
					using (var b = new CitaviMessageBox(this))
					{
						b.Description = Strings.YearFieldWarningDescription;
						b.AddRadioButton(Strings.YearFieldWarning_ReplaceByYearResolved, true);
						b.AddRadioButton(Strings.YearFieldWarning_Ignore);
						b.CancelledButton.Visible = true;
						b.DontShowAgainCheckBox.Visible = true;
						b.Icon = MessageBoxIcon.Warning;

						b.ShowDialog(this);

						if (b.DialogResult == DialogResult.OK)
						{
							switch (b.Result)
							{
								case 0:
									foreach (ReferenceGridColumnDisplayItem u in _allColumns)
									{
										if (u.UltraGridColumn.Key == nameof(Reference.YearResolved))
										{
											yearNode.Tag = u.UltraGridColumn;
											break;
										}
									}
									break;

								case 1:
								default:
									break;
							}

							if (b.DontShowAgainCheckBox.Checked)
							{
								Program.Settings.Warnings.YearField = false;
							}

							DialogResult = DialogResult.OK;
						}
					}
				}
				else
				{
					DialogResult = DialogResult.OK;
				}
				#endregion
			}
			else
			{
				DialogResult = DialogResult.OK;
			}
		}

		private void ungroupButton_Click(object sender, EventArgs e)
		{
			RemoveGroup();
		}
		#endregion
	}
}
