using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Collections;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using ZenlaNia.Resources;
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell
{
	public class PublisherForm : ProjectShellForm, ICitaviEntityDataForm
	{
		bool _dirty;
		bool _isNew;
		Publisher _originalPublisher;
		Publisher _workingPublisher;
		private ZenlaNia.Controls.Button cancelledButton;
		private ZenlaNia.Controls.Button okButton;
		private Panel contentPanel;
		private ZenlaNia.Controls.Label notesLabel;
		private Shell.Controls.Help.CitaviHelpBox helpBox;
		private ZenlaNia.Controls.TextEditor notesEditor;
		private ZenlaNia.Controls.Label nameLabel;
		private Panel paddingPanel;
		private ZenlaNia.Controls.ToolbarsManager toolbarsManager;
		private System.ComponentModel.IContainer components;
		private ZenlaNia.Controls.TextEditor nameEditor;
		private UltraToolbarsDockArea _PublisherForm_Toolbars_Dock_Area_Left;
		private UltraToolbarsDockArea _PublisherForm_Toolbars_Dock_Area_Right;
		private UltraToolbarsDockArea _PublisherForm_Toolbars_Dock_Area_Top;
		private UltraToolbarsDockArea _PublisherForm_Toolbars_Dock_Area_Bottom;
		private ZenlaNia.Controls.Label titleLabel;
		private BindingSource mainGridBindingSource;
		private ZenlaNia.Controls.UltraGrid mainGrid;
		private ZenlaNia.Controls.MenuButton3 createdModifedInfoMenuButton;

		///<inheritdoc/>
		protected override void OnClosing(CancelEventArgs e)
		{
			bool allowEdit = Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;
			if (allowEdit && _dirty && !RequiredFieldsEmpty && !FormBase.SystemShutdown)
			{
				switch (MessageBox.Show(this, Strings.SaveChanges, ProductName, MessageBoxButtons.YesNoCancel))
				{
					case DialogResult.Yes:
						if (!Save())
						{
							e.Cancel = true;
							if (ProjectShell.Closing)
								ProjectShell.ClosingCancelled = true;
						}
						break;
					case DialogResult.No:
						break;
					case DialogResult.Cancel:
						e.Cancel = true;
						if (ProjectShell.Closing)
							ProjectShell.ClosingCancelled = true;
						break;
				}
			}
			base.OnClosing(e);
		}

		///<inheritdoc/>
		protected override void OnLoad(EventArgs e)
		{
			ClonePool.Reset();
			_workingPublisher = _originalPublisher.Clone(CitaviEntityCloneOptions.CreateWorkingCopy);
			base.OnLoad(e);
			_isNew = !Project.Publishers.Contains(_originalPublisher);
			ObserveProjectPublishers(true);
			ObserveWorkingPublisher(true);
			Reset();
			foreach (CitaviAddOn addOn in AddOns)
				addOn.OnHostingFormLoaded(this);
		}

		#region Constructors

		public PublisherForm(Publisher publisher, ProjectShell projectShell)
			: base(projectShell)
		{
			InitializeComponent();
			_originalPublisher = publisher;
		}

		#endregion

		int EditorLeft => int.Parse(Properties.Resources.PublisherFormTextEditorDefaultLeft);

		///<inheritdoc/>
		public Publisher OriginalPublisher { get => _originalPublisher; }

		#region Public Properties

		///<inheritdoc/>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool RequiredFieldsEmpty { get => string.IsNullOrEmpty(nameEditor.Text.Trim()); }

		#endregion

		#region Public Methods

		///<inheritdoc/>
		protected override void ChangeColorScheme(ColorScheme colorScheme)
		{
			mainGrid.ChangeColorScheme(colorScheme);
			base.ChangeColorScheme(colorScheme);
		}

		///<inheritdoc/>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				ObserveProjectPublishers(false);
				ObserveWorkingPublisher(false);
			}
			base.Dispose(disposing);
		}

		///<inheritdoc/>
		public Control GetControlForProperty(PublisherPropertyDescriptor property)
		{
			if (property is null)
				return null;

			switch (property.PropertyId)
			{
				case PublisherPropertyId.Name:
					return nameEditor;
				case PublisherPropertyId.Notes:
					return notesEditor;
			}
			return null;
		}

		///<inheritdoc/>
		public override void Localize()
		{
			LocalizationSupport.LocalizeControls(this, cancelledButton, nameLabel, notesLabel, okButton);
			titleLabel.Text = Entities.Publisher;

			bool allowEditing = Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;
			if (!allowEditing)
				cancelledButton.Text = ControlTexts.CloseButton;

			int labelWidth = (EditorLeft - 2).ScaleX();
			int editorLeft = EditorLeft.ScaleX();
			int editorWidth = contentPanel.ClientRectangle.Width - editorLeft;
			nameLabel.Width = labelWidth;
			nameEditor.Left = editorLeft;
			nameEditor.Width = editorWidth;
			notesLabel.Width = labelWidth;
			notesEditor.Left = editorLeft;
			notesEditor.Width = editorWidth;

			mainGrid.DisplayLayout.Bands["References"].Header.Caption = Entities.Publisher_References;

			base.Localize();
		}

		///<inheritdoc/>
		protected override void LocalizeToolbars()
		{
			base.LocalizeToolbars();
			toolbarsManager.Toolbars["Standard"].Tools["Merge"].InstanceProps.Caption = Tools.Merge_ToolbarInstance;
		}

		void ObserveProjectPublishers(bool start)
		{
			if (Project == null || Project.Publishers == null)
				return;

			if (start)
				Project.Publishers.CollectionChanged += ProjectPublishers_CollectionChanged;
			else
				Project.Publishers.CollectionChanged -= ProjectPublishers_CollectionChanged;
		}
		void ObserveWorkingPublisher(bool start)
		{
			if (_workingPublisher is null)
				return;

			if (start)
				_workingPublisher.PropertyChanged += workingPublisher_PropertyChanged;
			else
				_workingPublisher.PropertyChanged -= workingPublisher_PropertyChanged;
		}
		protected override void PerformCommand(string key, ToolBase tool, ListToolItem listToolItem, object tag)
		{
			try
			{
				switch (key)
				{
					case "DeletePublisher":
						int referencesCount = _originalPublisher.References.Count();
						string messageDelete = referencesCount > 0 ?
							Strings.DeletePublisherFromFormWithAssignedReferences_Smart.FormatSmart(referencesCount) :
							Strings.DeletePublisherFromForm;

						if (MessageBox.Show(this, messageDelete, ProductName, MessageBoxButtons.OKCancel) == DialogResult.OK)
							Project.Publishers.Remove(_originalPublisher);
						break;

					case "New":
						ProjectShell.ShowPublisherForm(default);
						break;
					case "Merge":
						Publisher source = null;
						Publisher target = null;
						using (var dialog = new MergeItemsDialog(this))
						{
							dialog.MergePublishers(_originalPublisher);
							if (dialog.ShowDialog(this) == DialogResult.OK)
							{
								source = dialog.Source as Publisher;
								target = dialog.Target as Publisher;
							}
						}
						if (source != null && target != null)
						{
							try
							{
								Cursor = Cursors.WaitCursor;
								target.Merge(source);
							}
							finally
							{
								Cursor = Cursors.Default;
							}
						}
						break;
					// Fallback case to prevent the command execution from being unhandled.
					default:
						HandlePerformCommandException(null, key, tool, listToolItem);
						break;
				}
				base.PerformCommand(key, tool, listToolItem, tag);
			}
			catch (Exception exception)
			{
				HandlePerformCommandException(exception, key, tool, listToolItem);
			}
		}

		void Reset()
		{
			bool allowEdit = Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;
			if (!allowEdit)
			{
				toolbarsManager.Visible = false;
				nameEditor.ReadOnly = true;
				notesEditor.ReadOnly = true;
				okButton.Visible = false;
			}

			#region info
			nameEditor.Text = _workingPublisher.Name;
			notesEditor.Text = _workingPublisher.Notes;
			var mainGridList = new PublisherListDisplayCollection(mainGrid, new NotificationCollection<Publisher>(false, true, true, false) { _originalPublisher });
			mainGridBindingSource.DataSource = mainGridList;
			mainGrid.Rows.ExpandAll(true);
			mainGrid.Rows[0].Cells["WorkingPublisher"].Value = _workingPublisher.FullName;
			#endregion
		}

		///<inheritdoc/>
		public bool Save()
		{
			if (!_dirty) return true;

			bool allowEdit = Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;
			if (!allowEdit) return true;

			if (RequiredFieldsEmpty)
				return false;

			if (_isNew)
			{
				var existingPublisher = Project.Publishers.FindKey(_workingPublisher.Key);
				if (existingPublisher == null)
				{
					ClonePool.Reset();
					_originalPublisher = _workingPublisher.Clone(CitaviEntityCloneOptions.CreateWorkingCopy);
					Project.Publishers.Add(_originalPublisher);
					_isNew = false;
					_dirty = false;
					return true;
				}
				else
				{
					MessageBox.Show(this, Strings.DuplicatePublisherInfoCancel, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
					return false;
				}
			}
			else
			{
				var existingPublisher = Project.Publishers.FindKey(_workingPublisher.Key);
				if (existingPublisher == null || existingPublisher == _originalPublisher)
				{
					_originalPublisher.ReplaceContentByEditItem(_workingPublisher, out _);
					_dirty = false;
					return true;
				}
				else
				{
					int result = 0;
					using (var dialog = new CitaviMessageBox(this))
					{
						dialog.AddRadioButton(Strings.CorrectEntryOption, true);
						dialog.AddRadioButton(string.Format(Strings.MergePublisherOption, existingPublisher.FullName));
						dialog.Description = string.Format(Strings.DuplicatePublisherInfo, existingPublisher.FullName);
						dialog.Icon = MessageBoxIcon.Information;
						dialog.ShowDialog(this);
						Refresh();
						result = dialog.Result;
					}
					switch (result)
					{
						case 0:
							return false;
						case 1:
							ProjectShell.ShowPublisherList(activeListItem: existingPublisher);
							existingPublisher.Merge(_originalPublisher);
							return false;
					}
					return false;
				}
			}

		}

		protected override void UpdateGui()
		{
			try
			{
				okButton.Enabled = !RequiredFieldsEmpty;
				createdModifedInfoMenuButton.Enabled = OriginalPublisher.IsBound;

				if (ActiveControl == notesEditor)
				{
					AcceptButton = null;
				}
				else
				{
					AcceptButton = okButton;
				}
			}
			catch (Exception exception)
			{
				Telemetry.TrackException(exception);
			}

			base.UpdateGui();
		}

		///<inheritdoc/>
		protected override void UpdateToolbars()
		{
			toolbarsManager.Tools["DeletePublisher"].SharedProps.Enabled = !_isNew;
			toolbarsManager.Tools["Merge"].SharedProps.Enabled = !_isNew;

			base.UpdateToolbars();
		}

		void cancelledButton_Click(object sender, EventArgs e)
		{
			_dirty = false;
			Close();
		}

		void createdModifedInfoMenuButton_Click(object sender, EventArgs e)
		{
			ProjectShell.ShowCreatedByModifedByForm(this, OriginalPublisher);
		}

		void mainGrid_DoubleClickRow(object sender, Infragistics.Win.UltraWinGrid.DoubleClickRowEventArgs e)
		{
			if (e.Row.Band.Key.Equals("References", StringComparison.Ordinal))
			{
				try
				{
					Cursor = Cursors.WaitCursor;
					var item = e.Row.GetSourceItem<Reference, KeyedEntityListReferenceDisplayItem>();
					if (item == null)
						return;

					ProjectShell.PrimaryMainForm.ActiveReference = item;
					Program.ActivateForm(ProjectShell.PrimaryMainForm);
				}
				finally
				{
					Cursor = Cursors.Default;
				}
			}
		}

		void okButton_Click(object sender, EventArgs e)
		{
			if (Save())
				Close();
		}

		void ProjectPublishers_CollectionChanged(object sender, CollectionChangedEventArgs<Publisher> e)
		{
			var close = false;
			switch (e.ChangeType)
			{
				case CollectionChangeType.ItemsRemoved:
					if (e.HasRecords && e.Records.Any(record => record.Item == _originalPublisher))
					{
						close = true;
					}
					break;
			}
			if (close)
			{
				_dirty = false;
				Close();
			}
		}

		void nameEditor_Validating(object sender, CancelEventArgs e)
		{
			if (_workingPublisher.Name != nameEditor.Text)
				_workingPublisher.Name = nameEditor.Text;
		}
		void notesEditor_Validating(object sender, CancelEventArgs e)
		{
			if (_workingPublisher.Notes != notesEditor.Text)
				_workingPublisher.Notes = notesEditor.Text;
		}
		void workingPublisher_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			var publisher = sender as Publisher;
			if (publisher == null)
				return;

			var cpcEventArgs = e as CitaviPropertyChangedEventArgs;
			var publisherProperty = cpcEventArgs?.PropertyDescriptor as PublisherPropertyDescriptor;

			#region PublisherPropertyDescriptor.Protected

			if (publisherProperty == PublisherPropertyDescriptor.Protected)
				return;

			_dirty = true;
			_workingPublisher.Protected = true;

			if (cpcEventArgs?.IsReset ?? false)
			{
				Reset();
			}
			else
			{
				if (publisherProperty == PublisherPropertyDescriptor.Name)
				{
					mainGrid.Rows[0].Cells["WorkingPublisher"].Value = _workingPublisher.FullName;
					if (!nameEditor.Text.Equals(_workingPublisher.Name, StringComparison.Ordinal))
						nameEditor.Text = _workingPublisher.Name;
				}
				else if (publisherProperty == PublisherPropertyDescriptor.Notes)
				{
					if (StringComparer.CurrentCulture.Compare(notesEditor.Text, _workingPublisher.Notes) != 0)
						notesEditor.Text = _workingPublisher.Notes;
				}
			}
			#endregion

			LocalizeFormText();
		}

		#endregion
		#region AddOnHostingForm

		///<inheritdoc/>
		protected override AddOnHostingForm AddOnHostingForm { get => AddOnHostingForm.PublisherForm; }

		public PublisherFormCommandbar GetCommandbar(PublisherFormCommandbarId id)
		{
			switch (id)
			{
				case PublisherFormCommandbarId.Toolbar:
					return new PublisherFormCommandbar(toolbarsManager.Toolbars["Standard"]);
			}
			return null;
		}

		#endregion AddOnHostingForm

		#region Properties

		[EditorBrowsable(EditorBrowsableState.Never)]
		public ZenlaNia.Controls.ToolbarsManager MainToolbarsManager { get => toolbarsManager; }

		#endregion Properties

		#region ICitaviDataForm Members

		ICitaviEntity ICitaviEntityDataForm.OriginalEntity { get => _originalPublisher; }

		///<inheritdoc/>
		public Publisher WorkingPublisher { get => _workingPublisher; }
		ICitaviEntity ICitaviEntityDataForm.WorkingEntity { get => _workingPublisher; }

		ICitaviPropertyDescriptor ICitaviEntityDataForm.Property { get => null; }

		#endregion
		#region Methods

		[GeneratedCode("Windows Forms Designer", "2010")]
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			var Appearance = new Infragistics.Win.Appearance();
			var _PublisherListDisplayItem = new Infragistics.Win.UltraWinGrid.UltraGridBand("PublisherListDisplayItem", -1);
			var AdditionalInformation = new Infragistics.Win.UltraWinGrid.UltraGridColumn("AdditionalInformation");
			var Name = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Name");
			var References = new Infragistics.Win.UltraWinGrid.UltraGridColumn("References");
			var WorkingPublisher = new Infragistics.Win.UltraWinGrid.UltraGridColumn("WorkingPublisher", 0);
			var Appearance2 = new Infragistics.Win.Appearance();
			var Appearance3 = new Infragistics.Win.Appearance();
			var _AdditionalInformation = new Infragistics.Win.UltraWinGrid.UltraGridBand("AdditionalInformation", 0);
			var Value = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Value");
			var _References = new Infragistics.Win.UltraWinGrid.UltraGridBand("References", 0);
			var ShortTitle = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ShortTitle");
			var Appearance4 = new Infragistics.Win.Appearance();
			var Appearance5 = new Infragistics.Win.Appearance();
			var Appearance6 = new Infragistics.Win.Appearance();
			var Appearance7 = new Infragistics.Win.Appearance();
			var Appearance8 = new Infragistics.Win.Appearance();
			var Appearance9 = new Infragistics.Win.Appearance();
			var Appearance10 = new Infragistics.Win.Appearance();
			var Appearance11 = new Infragistics.Win.Appearance();
			var _OptionSet_Language = new Infragistics.Win.UltraWinToolbars.OptionSet("Language");
			var _Standard_Toolbar = new Infragistics.Win.UltraWinToolbars.UltraToolbar("Standard");
			var New = new Infragistics.Win.UltraWinToolbars.ButtonTool("New");
			var Merge = new Infragistics.Win.UltraWinToolbars.ButtonTool("Merge");
			var DeletePublisher = new Infragistics.Win.UltraWinToolbars.ButtonTool("DeletePublisher");
			var _New_ButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("New");
			var Appearance12 = new Infragistics.Win.Appearance();
			var _DeletePublisher_ButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("DeletePublisher");
			var Appearance13 = new Infragistics.Win.Appearance();
			var _Merge_ButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("Merge");
			var Appearance14 = new Infragistics.Win.Appearance();
			contentPanel = new Panel();
			createdModifedInfoMenuButton = new ZenlaNia.Controls.MenuButton3();
			mainGrid = new ZenlaNia.Controls.UltraGrid();
			mainGridBindingSource = new BindingSource(components);
			titleLabel = new ZenlaNia.Controls.Label();
			nameLabel = new ZenlaNia.Controls.Label();
			cancelledButton = new ZenlaNia.Controls.Button();
			nameEditor = new ZenlaNia.Controls.TextEditor();
			okButton = new ZenlaNia.Controls.Button();
			notesLabel = new ZenlaNia.Controls.Label();
			notesEditor = new ZenlaNia.Controls.TextEditor();
			helpBox = new Shell.Controls.Help.CitaviHelpBox();
			paddingPanel = new Panel();
			toolbarsManager = new ZenlaNia.Controls.ToolbarsManager(components);
			_PublisherForm_Toolbars_Dock_Area_Left = new UltraToolbarsDockArea();
			_PublisherForm_Toolbars_Dock_Area_Right = new UltraToolbarsDockArea();
			_PublisherForm_Toolbars_Dock_Area_Top = new UltraToolbarsDockArea();
			_PublisherForm_Toolbars_Dock_Area_Bottom = new UltraToolbarsDockArea();
			contentPanel.SuspendLayout();

			((ISupportInitialize)mainGrid).BeginInit();
			((ISupportInitialize)mainGridBindingSource).BeginInit();
			paddingPanel.SuspendLayout();
			((ISupportInitialize)toolbarsManager).BeginInit();
			SuspendLayout();
			// 
			// contentPanel
			// 
			contentPanel.Controls.Add(createdModifedInfoMenuButton);
			contentPanel.Controls.Add(mainGrid);
			contentPanel.Controls.Add(titleLabel);
			contentPanel.Controls.Add(nameLabel);
			contentPanel.Controls.Add(cancelledButton);
			contentPanel.Controls.Add(nameEditor);
			contentPanel.Controls.Add(okButton);
			contentPanel.Controls.Add(notesLabel);
			contentPanel.Controls.Add(notesEditor);
			contentPanel.Dock = DockStyle.Fill;
			contentPanel.Location = new System.Drawing.Point(20, 20);
			contentPanel.Name = "contentPanel";
			contentPanel.Size = new System.Drawing.Size(400, 311);
			contentPanel.TabIndex = 0;
			// 
			// createdModifedInfoMenuButton
			// 
			createdModifedInfoMenuButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			createdModifedInfoMenuButton.FlatAppearance.BorderSize = 0;
			createdModifedInfoMenuButton.Image = Properties.Resources.CreatedModifiedInfo;
			createdModifedInfoMenuButton.Location = new System.Drawing.Point(0, 287);
			createdModifedInfoMenuButton.Name = "createdModifedInfoMenuButton";
			createdModifedInfoMenuButton.Padding = new Padding(0, 0, 2, 1);
			createdModifedInfoMenuButton.Size = new System.Drawing.Size(24, 24);
			createdModifedInfoMenuButton.TabIndex = 8;
			createdModifedInfoMenuButton.UseVisualStyleBackColor = true;
			createdModifedInfoMenuButton.Click += createdModifedInfoMenuButton_Click;
			// 
			// mainGrid
			// 
			mainGrid.AllowDrop = true;
			mainGrid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			mainGrid.DataSource = mainGridBindingSource;
			Appearance.BackColor = Color.White;
			mainGrid.DisplayLayout.Appearance = Appearance;
			mainGrid.DisplayLayout.AutoFitStyle = AutoFitStyle.ExtendLastColumn;
			_PublisherListDisplayItem.ColHeadersVisible = false;
			AdditionalInformation.Header.VisiblePosition = 2;
			Name.Header.VisiblePosition = 0;
			Name.Hidden = true;
			References.Header.VisiblePosition = 3;
			WorkingPublisher.Header.VisiblePosition = 1;
			_PublisherListDisplayItem.Columns.AddRange(new object[] { AdditionalInformation, Name, References, WorkingPublisher });
			_PublisherListDisplayItem.Indentation = 0;
			Appearance2.Image = Properties.Resources.Publisher;
			_PublisherListDisplayItem.Override.RowAppearance = Appearance2;
			Appearance3.BackColor = Color.White;
			_PublisherListDisplayItem.Override.SelectedRowAppearance = Appearance3;
			_AdditionalInformation.ColHeadersVisible = false;
			Value.Header.VisiblePosition = 0;
			_AdditionalInformation.Columns.AddRange(new object[] { Value });
			_AdditionalInformation.Hidden = true;
			_AdditionalInformation.Indentation = 22;
			_References.ColHeadersVisible = false;
			ShortTitle.Header.VisiblePosition = 0;
			ShortTitle.RowLayoutColumnInfo.CellInsets.Left = 22;
			_References.Columns.AddRange(new object[] { ShortTitle });
			Appearance4.BackColor = Color.White;
			Appearance4.FontData.ItalicAsString = "True";
			_References.Header.Appearance = Appearance4;
			_References.Header.Enabled = false;
			_References.HeaderVisible = true;
			_References.Indentation = 22;
			Appearance5.Image = Properties.Resources.References;
			_References.Override.RowAppearance = Appearance5;
			_References.Override.SelectTypeRow = SelectType.Single;
			_References.RowLayoutStyle = RowLayoutStyle.ColumnLayout;
			

			mainGrid.DisplayLayout.BandsSerializer.Add(_PublisherListDisplayItem);
			mainGrid.DisplayLayout.BandsSerializer.Add(_AdditionalInformation);
			mainGrid.DisplayLayout.BandsSerializer.Add(_References);
			
			
			
			mainGrid.DisplayLayout.BorderStyle = UIElementBorderStyle.None;
			mainGrid.DisplayLayout.CaptionVisible = DefaultableBoolean.False;
			Appearance6.BackColor = SystemColors.ActiveBorder;
			Appearance6.BackColor2 = SystemColors.ControlDark;
			Appearance6.BackGradientStyle = GradientStyle.Vertical;
			Appearance6.BorderColor = SystemColors.Window;
			mainGrid.DisplayLayout.GroupByBox.Appearance = Appearance6;
			Appearance7.ForeColor = SystemColors.GrayText;
			mainGrid.DisplayLayout.GroupByBox.BandLabelAppearance = Appearance7;
			mainGrid.DisplayLayout.GroupByBox.BorderStyle = UIElementBorderStyle.Solid;
			Appearance8.BackColor = SystemColors.ControlLightLight;
			Appearance8.BackColor2 = SystemColors.Control;
			Appearance8.BackGradientStyle = GradientStyle.Horizontal;
			Appearance8.ForeColor = SystemColors.GrayText;
			mainGrid.DisplayLayout.GroupByBox.PromptAppearance = Appearance8;
			mainGrid.DisplayLayout.InterBandSpacing = 0;
			mainGrid.DisplayLayout.MaxBandDepth = 2;
			mainGrid.DisplayLayout.MaxColScrollRegions = 1;
			mainGrid.DisplayLayout.MaxRowScrollRegions = 3;
			mainGrid.DisplayLayout.Override.AllowDelete = DefaultableBoolean.False;
			mainGrid.DisplayLayout.Override.AllowRowLayoutCellSizing = RowLayoutSizing.None;
			mainGrid.DisplayLayout.Override.AllowRowLayoutCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
			mainGrid.DisplayLayout.Override.BorderStyleCell = UIElementBorderStyle.None;
			mainGrid.DisplayLayout.Override.BorderStyleHeader = UIElementBorderStyle.None;
			mainGrid.DisplayLayout.Override.BorderStyleRow = UIElementBorderStyle.None;
			mainGrid.DisplayLayout.Override.CellClickAction = CellClickAction.EditAndSelectText;
			mainGrid.DisplayLayout.Override.CellPadding = 0;
			mainGrid.DisplayLayout.Override.ExpansionIndicator = ShowExpansionIndicator.Never;
			Appearance9.TextHAlignAsString = "Left";
			mainGrid.DisplayLayout.Override.HeaderAppearance = Appearance9;
			mainGrid.DisplayLayout.Override.HeaderStyle = HeaderStyle.Standard;
			Appearance10.BackColor = SystemColors.Window;
			mainGrid.DisplayLayout.Override.RowAppearance = Appearance10;
			mainGrid.DisplayLayout.Override.RowSelectors = DefaultableBoolean.False;
			mainGrid.DisplayLayout.Override.SelectTypeRow = SelectType.ExtendedAutoDrag;
			Appearance11.BackColor = SystemColors.ControlLight;
			mainGrid.DisplayLayout.Override.TemplateAddRowAppearance = Appearance11;
			mainGrid.DisplayLayout.RowConnectorStyle = RowConnectorStyle.None;
			mainGrid.DisplayLayout.ScrollBounds = ScrollBounds.ScrollToLastItem;
			mainGrid.DisplayLayout.ScrollStyle = ScrollStyle.Immediate;
			mainGrid.Location = new System.Drawing.Point(0, 160);
			mainGrid.Name = "mainGrid";
			mainGrid.Size = new System.Drawing.Size(400, 107);
			mainGrid.TabIndex = 5;
			mainGrid.Text = "ultraGrid1";
			mainGrid.DoubleClickRow += mainGrid_DoubleClickRow;
			// 
			// mainGridBindingSource
			// 
			mainGridBindingSource.AllowNew = false;
			mainGridBindingSource.DataSource = typeof(PublisherListDisplayCollection);
			// 
			// titleLabel
			// 
			titleLabel.Location = new System.Drawing.Point(0, 0);
			titleLabel.Name = "titleLabel";
			titleLabel.Size = new System.Drawing.Size(54, 21);
			titleLabel.Style = ZenlaNia.Controls.LabelStyle.Heading1;
			titleLabel.TabIndex = 0;
			titleLabel.Text = "Verlag";
			// 
			// nameLabel
			// 
			nameLabel.AutoSize = false;
			nameLabel.Location = new System.Drawing.Point(0, 43);
			nameLabel.Name = "nameLabel";
			nameLabel.Size = new System.Drawing.Size(108, 15);
			nameLabel.TabIndex = 1;
			nameLabel.Text = "Name:";
			// 
			// cancelledButton
			// 
			cancelledButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			cancelledButton.DialogResult = DialogResult.Cancel;
			cancelledButton.Location = new System.Drawing.Point(315, 288);
			cancelledButton.Name = "cancelledButton";
			cancelledButton.Size = new System.Drawing.Size(85, 23);
			cancelledButton.TabIndex = 7;
			cancelledButton.Text = "Cancel";
			cancelledButton.Click += cancelledButton_Click;
			// 
			// nameEditor
			// 
			nameEditor.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			helpBox.SetCitaviHelpProvider_HelpContext(nameEditor, HelpContext.PublisherName);
			nameEditor.Cursor = Cursors.IBeam;
			nameEditor.Location = new System.Drawing.Point(110, 40);
			nameEditor.Multiline = true;
			nameEditor.Name = "nameEditor";
			nameEditor.ScrollBars = RichTextBoxScrollBars.Vertical;
			nameEditor.Size = new System.Drawing.Size(290, 41);
			nameEditor.TabIndex = 2;
			nameEditor.Validating += nameEditor_Validating;
			// 
			// okButton
			// 
			okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			okButton.Location = new System.Drawing.Point(224, 288);
			okButton.Name = "okButton";
			okButton.Size = new System.Drawing.Size(85, 23);
			okButton.TabIndex = 6;
			okButton.Text = "OK";
			okButton.Click += okButton_Click;
			// 
			// notesLabel
			// 
			notesLabel.AutoSize = false;
			notesLabel.Location = new System.Drawing.Point(0, 83);
			notesLabel.Name = "notesLabel";
			notesLabel.Size = new System.Drawing.Size(108, 15);
			notesLabel.TabIndex = 3;
			notesLabel.Text = "Notiz:";
			// 
			// notesEditor
			// 
			notesEditor.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			helpBox.SetCitaviHelpProvider_HelpContext(notesEditor, HelpContext.PublisherNotes);
			notesEditor.DetectLinks = true;
			notesEditor.Location = new System.Drawing.Point(110, 80);
			notesEditor.Margin = new Padding(0, 0, 20, 20);
			notesEditor.Multiline = true;
			notesEditor.Name = "notesEditor";
			notesEditor.ScrollBars = RichTextBoxScrollBars.Vertical;
			notesEditor.Size = new System.Drawing.Size(290, 60);
			notesEditor.TabIndex = 4;
			notesEditor.Validating += notesEditor_Validating;
			// 
			// helpBox
			// 
			helpBox.Dock = DockStyle.Right;
			helpBox.Location = new System.Drawing.Point(440, 27);
			helpBox.Name = "helpBox";
			helpBox.Size = new System.Drawing.Size(200, 341);
			helpBox.TabIndex = 1;
			helpBox.Text = "citaviHelpBox1";
			// 
			// paddingPanel
			// 
			paddingPanel.Controls.Add(contentPanel);
			paddingPanel.Cursor = Cursors.Default;
			paddingPanel.Dock = DockStyle.Fill;
			paddingPanel.Location = new System.Drawing.Point(0, 27);
			paddingPanel.Name = "paddingPanel";
			paddingPanel.Padding = new Padding(20, 20, 20, 10);
			paddingPanel.Size = new System.Drawing.Size(440, 341);
			paddingPanel.TabIndex = 0;

			// 
			// toolbarsManager
			// 
			toolbarsManager.DesignerFlags = 1;
			toolbarsManager.DockWithinContainer = this;
			toolbarsManager.DockWithinContainerBaseType = typeof(ProjectShellForm);
			_OptionSet_Language.AllowAllUp = false;
			toolbarsManager.OptionSets.Add(_OptionSet_Language);
			toolbarsManager.ShowFullMenusDelay = 500;
			toolbarsManager.Style = ToolbarStyle.VisualStudio2005;
			_Standard_Toolbar.DockedColumn = 0;
			_Standard_Toolbar.DockedRow = 0;
			New.InstanceProps.IsFirstInGroup = true;
			_Standard_Toolbar.NonInheritedTools.AddRange(new ToolBase[] { New, Merge, DeletePublisher });
			_Standard_Toolbar.Text = "Standard";
			toolbarsManager.Toolbars.AddRange(new UltraToolbar[] { _Standard_Toolbar });
			Appearance12.Image = Properties.Resources.PublisherAdd;
			_New_ButtonTool.SharedPropsInternal.AppearancesSmall.Appearance = Appearance12;
			_New_ButtonTool.SharedPropsInternal.Caption = "New";
			_New_ButtonTool.SharedPropsInternal.DisplayStyle = ToolDisplayStyle.ImageAndText;
			_New_ButtonTool.SharedPropsInternal.Shortcut = Shortcut.CtrlN;
			Appearance13.Image = Properties.Resources.Delete;
			_DeletePublisher_ButtonTool.SharedPropsInternal.AppearancesSmall.Appearance = Appearance13;
			_DeletePublisher_ButtonTool.SharedPropsInternal.Caption = "DeletePublisher";
			Appearance14.Image = Properties.Resources.Merge;
			_Merge_ButtonTool.SharedPropsInternal.AppearancesSmall.Appearance = Appearance14;
			_Merge_ButtonTool.SharedPropsInternal.Caption = "Merge";
			_Merge_ButtonTool.SharedPropsInternal.DisplayStyle = ToolDisplayStyle.ImageAndText;
			toolbarsManager.Tools.AddRange(new ToolBase[] { _New_ButtonTool, _DeletePublisher_ButtonTool, _Merge_ButtonTool });
			// 
			// _PublisherForm_Toolbars_Dock_Area_Left
			// 
			_PublisherForm_Toolbars_Dock_Area_Left.AccessibleRole = AccessibleRole.Grouping;
			_PublisherForm_Toolbars_Dock_Area_Left.BackColor = Color.White;
			_PublisherForm_Toolbars_Dock_Area_Left.DockedPosition = DockedPosition.Left;
			_PublisherForm_Toolbars_Dock_Area_Left.ForeColor = SystemColors.ControlText;
			_PublisherForm_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 27);
			_PublisherForm_Toolbars_Dock_Area_Left.Name = "_PublisherForm_Toolbars_Dock_Area_Left";
			_PublisherForm_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 341);
			_PublisherForm_Toolbars_Dock_Area_Left.ToolbarsManager = toolbarsManager;
			// 
			// _PublisherForm_Toolbars_Dock_Area_Right
			// 
			_PublisherForm_Toolbars_Dock_Area_Right.AccessibleRole = AccessibleRole.Grouping;
			_PublisherForm_Toolbars_Dock_Area_Right.BackColor = Color.White;
			_PublisherForm_Toolbars_Dock_Area_Right.DockedPosition = DockedPosition.Right;
			_PublisherForm_Toolbars_Dock_Area_Right.ForeColor = SystemColors.ControlText;
			_PublisherForm_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(640, 27);
			_PublisherForm_Toolbars_Dock_Area_Right.Name = "_PublisherForm_Toolbars_Dock_Area_Right";
			_PublisherForm_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 341);
			_PublisherForm_Toolbars_Dock_Area_Right.ToolbarsManager = toolbarsManager;
			// 
			// _PublisherForm_Toolbars_Dock_Area_Top
			// 
			_PublisherForm_Toolbars_Dock_Area_Top.AccessibleRole = AccessibleRole.Grouping;
			_PublisherForm_Toolbars_Dock_Area_Top.BackColor = Color.White;
			_PublisherForm_Toolbars_Dock_Area_Top.DockedPosition = DockedPosition.Top;
			_PublisherForm_Toolbars_Dock_Area_Top.ForeColor = SystemColors.ControlText;
			_PublisherForm_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
			_PublisherForm_Toolbars_Dock_Area_Top.Name = "_PublisherForm_Toolbars_Dock_Area_Top";
			_PublisherForm_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(640, 27);
			_PublisherForm_Toolbars_Dock_Area_Top.ToolbarsManager = toolbarsManager;
			// 
			// _PublisherForm_Toolbars_Dock_Area_Bottom
			// 
			_PublisherForm_Toolbars_Dock_Area_Bottom.AccessibleRole = AccessibleRole.Grouping;
			_PublisherForm_Toolbars_Dock_Area_Bottom.BackColor = Color.White;
			_PublisherForm_Toolbars_Dock_Area_Bottom.DockedPosition = DockedPosition.Bottom;
			_PublisherForm_Toolbars_Dock_Area_Bottom.ForeColor = SystemColors.ControlText;
			_PublisherForm_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 368);
			_PublisherForm_Toolbars_Dock_Area_Bottom.Name = "_PublisherForm_Toolbars_Dock_Area_Bottom";
			_PublisherForm_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(640, 0);
			_PublisherForm_Toolbars_Dock_Area_Bottom.ToolbarsManager = toolbarsManager;
			// 
			// PublisherForm
			// 
			CancelButton = cancelledButton;
			ClientSize = new System.Drawing.Size(640, 368);
			Controls.Add(paddingPanel);
			Controls.Add(helpBox);
			Controls.Add(_PublisherForm_Toolbars_Dock_Area_Left);
			Controls.Add(_PublisherForm_Toolbars_Dock_Area_Right);
			Controls.Add(_PublisherForm_Toolbars_Dock_Area_Bottom);
			Controls.Add(_PublisherForm_Toolbars_Dock_Area_Top);
			this.HasDynamicHelpContext = true;
			MaximizeBox = false;
			this.MinimumSize = new System.Drawing.Size(648, 367);
			this.Name = "PublisherForm";
			Text = "Verlag";
			contentPanel.ResumeLayout(false);
			contentPanel.PerformLayout();
			((ISupportInitialize)mainGrid).EndInit();
			((ISupportInitialize)mainGridBindingSource).EndInit();
			paddingPanel.ResumeLayout(false);
			((ISupportInitialize)toolbarsManager).EndInit();
			ResumeLayout(false);

		}

		#endregion Methods
	}
}
