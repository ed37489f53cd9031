using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.UltraWinToolbars;
using Microsoft.WindowsAPICodePack.Dialogs;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using ZenlaNia.Logging;
using ZenlaNia.Resources;
using ZenlaNia.Collections;

namespace ZenlaNia.Citavi.Shell
{
	[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "sad but sometime unavoidable for historical reasons")]
	[System.CodeDom.Compiler.GeneratedCode("Windows Forms Designer", "2010")]
	public partial class KnowledgeItemFileForm : ProjectShellForm, ICitaviEntityDataForm
	{
		#region Fields

		bool _dirty;
		bool _eventsSuspended;
		bool _isNew;
		bool _wasNew;
		bool _isAnySelected;
		KnowledgeItem _originalKnowledgeItem;
		KnowledgeItem _workingKnowledgeItem;

		bool _refreshGroupsEditorPending = true;
		bool _refreshKeywordsEditorPending = true;

		Category _inheritCategory;
		Group _inheritGroup;
		Keyword _inheritKeyword;

		KnowledgeItem _inheritFromKnowledgeItem;
		KnowledgeItemFormInheritType _inheritType;

		bool _warningsShown;
		string _fileCopyAddress;
		private Annotation _annotation;

		bool _observingProjectGroups;
		bool _observingProjectKeywords;
		bool _observingProjectReferences;
		bool _observingProjectThoughts;
		bool _observingOriginalKnowledgeItem;
		bool _observingWorkingKnowledgeItem;

		private ZenlaNia.Controls.Button cancelledButton;
		private ZenlaNia.Controls.Button okButton;
		private System.Windows.Forms.Panel paddingPanel;
		private ZenlaNia.Controls.ToolbarsManager toolbarsManager;
		private ZenlaNia.Citavi.Shell.Controls.Help.CitaviHelpBox helpBox;
		private ZenlaNia.Controls.TextEditor coreStatementEditor;
		private ZenlaNia.Controls.Label categoriesLabel;
		private ZenlaNia.Citavi.Shell.Controls.Editors.CitaviCategoryTextEditor categoriesEditor;
		private ZenlaNia.Controls.Label pageRangeLabel;
		private ZenlaNia.Controls.TextEditor pageRangeEditor;
		private ZenlaNia.Controls.Label coreStatementLabel;
		private ZenlaNia.Controls.Label previewLabel;
		private ZenlaNia.Controls.Label referenceLabel;
		private ZenlaNia.Controls.TextEditor imageDescriptionEditor;
		private ZenlaNia.Controls.Label imageDescriptionLabel;
		private ZenlaNia.Controls.TextEditor addressEditor;
		private ZenlaNia.Controls.Label addressLabel;
		private System.Windows.Forms.Panel contentPanel;
		private ZenlaNia.Controls.TextEditor keywordsEditor;
		private ZenlaNia.Controls.Label keywordsLabel;
		private System.ComponentModel.IContainer components;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _KnowledgeItemImageForm_Toolbars_Dock_Area_Left;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _KnowledgeItemImageForm_Toolbars_Dock_Area_Right;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _KnowledgeItemImageForm_Toolbars_Dock_Area_Top;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _KnowledgeItemImageForm_Toolbars_Dock_Area_Bottom;
		private ZenlaNia.Controls.Button addressBrowseButton;
		internal ZenlaNia.Citavi.Shell.Controls.Preview.PreviewControl previewControl;
		private System.Windows.Forms.Panel previewControlPanel;
		private System.Windows.Forms.Timer focusTimer;
		private ZenlaNia.Controls.MenuButton3 chainButton;
		private ZenlaNia.Controls.TextEditor groupsEditor;
		private ZenlaNia.Controls.Label groupsLabel;
		private ZenlaNia.Controls.MenuButton3 createdModifedInfoMenuButton;

		#endregion

		#region Constructors

		internal KnowledgeItemFileForm(KnowledgeItem knowledgeItem, ProjectShell projectShell, KnowledgeItem
				inheritFromKnowledgeItem = null, Category inheritCategory = null, Keyword inheritKeyword = null, Group inheritGroup = null,
				KnowledgeItemFormInheritType inheritType = KnowledgeItemFormInheritType.None) : base(projectShell)
		{
			if (knowledgeItem == null) throw new ArgumentNullException("knowledgeItem");
			_originalKnowledgeItem = knowledgeItem;
			InitializeComponent();

			_inheritCategory = inheritCategory;
			_inheritGroup = inheritGroup;
			_inheritKeyword = inheritKeyword;
			_inheritFromKnowledgeItem = inheritFromKnowledgeItem;
			_inheritType = inheritType;
		}

		internal KnowledgeItemFileForm(KnowledgeItem knowledgeItem, ProjectShell projectShell, Annotation annotation) : base(projectShell)
		{
			if (knowledgeItem == null) throw new ArgumentNullException("knowledgeItem");
			_originalKnowledgeItem = knowledgeItem;
			_annotation = annotation;
			_isAnySelected = true;
			InitializeComponent();
		}

		#endregion

		#region Methods

		protected override void OnBeforeToolDropDown(BeforeToolDropdownEventArgs e)
		{
			var canEdit = Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;

			switch (e.Tool.Key)
			{
				case "CategoriesEditorContextMenu":
					categoriesEditor.Focus();
					break;
				case "CoreStatementEditorContextMenu":
					try
					{
						coreStatementEditor.Focus();
						toolbarsManager.EventManager.AllEventsEnabled = false;
						((StateButtonTool)toolbarsManager.Tools["GenerateCoreStatementAutomatically"]).Checked = _workingKnowledgeItem.CoreStatementUpdateType == UpdateType.Automatic;
					}
					finally
					{
						toolbarsManager.EventManager.AllEventsEnabled = true;
					}
					break;
				case "FileMenu":
					var showDirectQuotation = canEdit && _originalKnowledgeItem.Reference != null && (_originalKnowledgeItem.QuotationType != QuotationType.Comment);
					toolbarsManager.Tools["NewCommentOnQuotation"].SharedProps.Visible = showDirectQuotation;
					break;
				case "GroupsEditorContextMenu":
					groupsEditor.Focus();
					break;
				case "KeywordsEditorContextMenu":
					keywordsEditor.Focus();
					break;
				case "PageRangeEditorContextMenu":
					pageRangeEditor.Focus();
					break;
			}

			base.OnBeforeToolDropDown(e);
		}

		protected override void OnClosed(EventArgs e)
		{
			if (_wasNew)
			{
				try
				{
					var mainForm = ProjectShell.PrimaryMainForm;
					if (mainForm.ActiveWorkspace == MainFormWorkspace.ReferenceEditor
						&& mainForm.ActiveReferenceEditorTabPage == MainFormReferencesTabPage.Quotations)
					{
						mainForm.quotationSmartRepeater.SelectAndActivate(_originalKnowledgeItem);
					}
				}
				catch (Exception ex)
				{
					Telemetry.TrackException(ex, SeverityLevel.Warning, ExceptionFlow.Eat);
				}

			}

			base.OnClosed(e);
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			var canEdit = Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;

			if (RequiredFieldsEmpty) e.Cancel = false;

			if (canEdit)
			{
				if (_dirty && RequiredFieldsEmpty == false)
				{
					if (SystemShutdown)
					{
						Save(false, false);
					}
					else
					{
						switch (MessageBox.Show(this, Strings.SaveChanges, ProductName, MessageBoxButtons.YesNoCancel))
						{
							case DialogResult.Yes:
								if (Save(false, true) == false)
								{
									e.Cancel = true;
									if (ProjectShell.Closing) ProjectShell.ClosingCancelled = true;
								}
								break;
							case DialogResult.No:
								break;
							case DialogResult.Cancel:
								e.Cancel = true;
								if (ProjectShell.Closing) ProjectShell.ClosingCancelled = true;
								break;
						}
					}
				}
			}

			SavePreviewSettings();

			if (e.Cancel == false && Project.ProjectType == ProjectType.DesktopCloud)
				DeleteTempFileCopy();

			base.OnClosing(e);
		}



		protected override void OnLoad(EventArgs e)
		{
			toolbarsManager.Tools["SpecialCharsConvertTextToUnicodeCharacter"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Alt | Keys.U);
			toolbarsManager.Tools["SpecialCharsNonBreakingSpace"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Shift | Keys.Space);
			toolbarsManager.Tools["SpecialCharsSoftHyphen"].SharedProps.Visible = false;

			Reset();
			base.OnLoad(e);

			foreach (CitaviAddOn addOn in AddOns) addOn.OnHostingFormLoaded(this);

			focusTimer.Start();
			LoadPreviewSettings();
		}

		void AttachFile()
		{
			string path;

			using var commonFileDialog = new CommonLocalFileDialog();

			if (Project.ProjectType == ProjectType.DesktopCloud)
			{
				commonFileDialog.Style = CommonLocalFileDialogStyle.Custom;
			}
			else
			{
				commonFileDialog.Style = CommonLocalFileDialogStyle.FileKnowledgeItem;
			}


			var file = LinkedResource.IsNullOrEmpty(_workingKnowledgeItem.Address) ? null : _workingKnowledgeItem.Address.Resolve();
			if (file != null && file.IsFile && Directory.Exists(path = Path.GetDirectoryName(file.GetLocalPathSafe())))
			{
				commonFileDialog.InitialDirectory = path;
			}
			else
			{
				commonFileDialog.InitialDirectory = Program.Settings.InitialDirectories.GetInitialDirectory(ZenlaNia.Citavi.Settings.InitialDirectoryContext.KnowledgeItemImageForm, null);
			}

			if (commonFileDialog.ShowDialog(this) != CommonFileDialogResult.Ok)
				return;

			var linkedFile = new LinkedResource(commonFileDialog.FileName);
			if (LinkedResource.IsNullOrEmpty(_workingKnowledgeItem.Address) || !_workingKnowledgeItem.Address.Equals(linkedFile))
			{
				Program.Settings.InitialDirectories.SetInitialDirectoryContext(ZenlaNia.Citavi.Settings.InitialDirectoryContext.KnowledgeItemImageForm, Path.GetDirectoryName(commonFileDialog.FileName));
				_workingKnowledgeItem.Address = new LinkedResource(commonFileDialog.FileName, commonFileDialog.AttachmentAction, commonFileDialog.AttachmentNaming);

				previewControl.ShowKnowledgeItemFilePreview(_workingKnowledgeItem);
				SetAddressEditor(_workingKnowledgeItem.Address.Resolve(true)?.ToString());
			}
		}

		void DeleteTempFileCopy()
		{
			if (string.IsNullOrEmpty(_fileCopyAddress)) return;

			try
			{
				File.Delete(_fileCopyAddress);
			}
			catch (Exception ex)
			{
				Telemetry.TrackException(ex, SeverityLevel.Information, ExceptionFlow.Eat);
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				categoriesEditor.CategorizableEntity = null;

				ObserveProjectGroups(false);
				ObserveProjectKeywords(false);
				ObserveOriginalKnowledgeItem(false);
				ObserveWorkingKnowledgeItem(false);
				ObserveProjectThoughts(false);
				ObserveProjectReferences(false);

				if (components != null) components.Dispose();

				if (_wasNew && string.IsNullOrEmpty(_originalKnowledgeItem.Address) && _isNew == false)
				{
					if (_originalKnowledgeItem.Reference == null)
						Project.Thoughts.Remove(_originalKnowledgeItem);
					else
						_originalKnowledgeItem.Reference.Quotations.Remove(_originalKnowledgeItem);
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Returns the control that displays the specified property or null
		/// </summary>
		/// <param name="property"></param>
		/// <returns></returns>
		public Control GetControlForProperty(Metadata.KnowledgeItemPropertyDescriptor property)
		{
			if (property == null) return null;

			switch (property.PropertyId)
			{
				case Metadata.KnowledgeItemPropertyId.Address:
					return addressEditor;
				case Metadata.KnowledgeItemPropertyId.CoreStatement:
					return coreStatementEditor;
				case Metadata.KnowledgeItemPropertyId.Categories:
					return categoriesEditor;
				case Metadata.KnowledgeItemPropertyId.ImageDescription:
					return imageDescriptionEditor;
				case Metadata.KnowledgeItemPropertyId.Groups:
					return groupsEditor;
				case Metadata.KnowledgeItemPropertyId.Keywords:
					return keywordsEditor;
				case Metadata.KnowledgeItemPropertyId.PageRange:
					return pageRangeEditor;
			}

			return null;
		}

		void LoadPreviewSettings()
		{
			var customPreviewEntry = _originalKnowledgeItem == null ? null : Program.Settings.Preview.KnowledgeItemPreviewEntries.FirstOrDefault(entry => entry.KnowledgeItemID == _originalKnowledgeItem.Id);

			if (customPreviewEntry == null)
			{
				previewControl.Zoom(ZenlaNia.Citavi.Shell.Controls.Preview.PageZoom.FitHeight);
				return;
			}

			if (customPreviewEntry.Zoom == -1)
			{
				previewControl.Zoom(ZenlaNia.Citavi.Shell.Controls.Preview.PageZoom.FitWidth);
				return;
			}

			previewControl.Zoom(customPreviewEntry.Zoom);
			return;
		}

		public override void Localize()
		{
			LocalizationSupport.LocalizeControls(this, addressLabel,
				 cancelledButton, categoriesLabel, coreStatementLabel,
				 imageDescriptionLabel, groupsLabel, keywordsLabel,
				 okButton, pageRangeLabel, previewLabel);
			previewControl.Localize();

			if (_isNew)
			{
				addressBrowseButton.Text = ControlTexts.BrowseButton;
			}
			else
			{
				addressBrowseButton.Text = ControlTexts.LocationForm_openButton;
			}

			var canEdit = Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;
			if (canEdit == false) cancelledButton.Text = ControlTexts.CloseButton;

			RefreshPageRangeLabel();

			if (_workingKnowledgeItem.Reference != null)
				referenceLabel.Text = _workingKnowledgeItem.Reference.ToString();

			base.Localize();
		}

		public override void LocalizeFormText()
		{
			if (_workingKnowledgeItem.Reference != null)
			{
				base.LocalizeFormText();
			}
			else
			{
				string headerText = ResourceHelper.GetEnumName(Project.ProjectType) + " - " + base.ProductName;
				string short_thought = FormTexts.KnowledgeItemFileForm_Thought;
				string short_project = (Project.Name.Length > 15 ? Project.Name.Substring(0, 12) + "..." : Project.Name) + " - ";
				string short_originalKnowledgeItem = _workingKnowledgeItem.ToString();
				if (string.IsNullOrEmpty(short_originalKnowledgeItem))
					Text = short_project + short_thought + " - " + headerText;
				else
				{
					short_originalKnowledgeItem = (short_originalKnowledgeItem.Length > 15 ? short_originalKnowledgeItem.Substring(0, 12) + "..." : short_originalKnowledgeItem) + " - ";
					Text = short_project + short_thought + ": " + short_originalKnowledgeItem + headerText;
				}
			}
		}

		protected override void LocalizeToolbars()
		{
			base.LocalizeToolbars();

			if (_originalKnowledgeItem.Reference == null)
			{
				toolbarsManager.Tools["NewQuotationComment"].SharedProps.Caption = Tools.NewQuotationComment_ChooseReference;
				toolbarsManager.Tools["NewQuotationDirect"].SharedProps.Caption = Tools.NewQuotationDirect_ChooseReference;
				toolbarsManager.Tools["NewQuotationFile"].SharedProps.Caption = Tools.NewQuotationFile_ChooseReference;
				toolbarsManager.Tools["NewQuotationIndirect"].SharedProps.Caption = Tools.NewQuotationIndirect_ChooseReference;
				toolbarsManager.Tools["NewQuotationSummary"].SharedProps.Caption = Tools.NewQuotationSummary_ChooseReference;
			}


			toolbarsManager.Tools["FileDelete"].SharedProps.Caption = Tools.KnowledgeItemForm_FileDelete;
			toolbarsManager.Tools["PasteKeywords"].SharedProps.Caption = Tools.MainForm_PasteKeywords;
		}

		void ObserveProjectGroups(bool start)
		{
			if (start == _observingProjectGroups) return;
			_observingProjectGroups = start;

			if (start) Project.Groups.CollectionChanged += ProjectGroups_CollectionChanged;
			else Project.Groups.CollectionChanged -= ProjectGroups_CollectionChanged;
		}

		void ObserveProjectKeywords(bool start)
		{
			if (start == _observingProjectKeywords) return;
			_observingProjectKeywords = start;

			if (start) Project.Keywords.CollectionChanged += ProjectKeywords_CollectionChanged;
			else Project.Keywords.CollectionChanged -= ProjectKeywords_CollectionChanged;
		}

		void ObserveProjectReferences(bool start)
		{
			if (start == _observingProjectReferences) return;
			_observingProjectReferences = start;

			if (start) Project.References.CollectionChanged += ProjectReferences_CollectionChanged;
			else Project.References.CollectionChanged -= ProjectReferences_CollectionChanged;
		}

		void ObserveProjectThoughts(bool start)
		{
			if (start == _observingProjectThoughts) return;
			_observingProjectThoughts = start;

			if (start) Project.Thoughts.CollectionChanged += ProjectThoughts_CollectionChanged;
			else Project.Thoughts.CollectionChanged -= ProjectThoughts_CollectionChanged;
		}

		void ObserveOriginalKnowledgeItem(bool start)
		{
			if (start == _observingOriginalKnowledgeItem) return;
			_observingOriginalKnowledgeItem = start;

			if (start) _originalKnowledgeItem.PropertyChanged += originalKnowledgeItem_PropertyChanged;
			else _originalKnowledgeItem.PropertyChanged -= originalKnowledgeItem_PropertyChanged;
		}

		void ObserveWorkingKnowledgeItem(bool start)
		{
			if (start == _observingWorkingKnowledgeItem) return;
			_observingWorkingKnowledgeItem = start;

			if (start) _workingKnowledgeItem.PropertyChanged += workingKnowledgeItem_PropertyChanged;
			else _workingKnowledgeItem.PropertyChanged -= workingKnowledgeItem_PropertyChanged;
		}

		void PasteFile()
		{
			try
			{
				var fileList = Clipboard.GetFileDropList();

				if (fileList == null || fileList.Count == 0) return;

				var source = fileList[0];

				SetFileCopyAddress(source);
				File.Copy(source, _fileCopyAddress);

				_workingKnowledgeItem.Address = _fileCopyAddress;

				previewControl.ShowKnowledgeItemFilePreview(_workingKnowledgeItem);
			}
			catch (Exception ex)
			{
				MessageBox.Show(this, ex.Message, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
			}
		}

		void PasteImage()
		{
			try
			{
				var image = Clipboard.GetImage();

				if (image == null) return;

				SetFileCopyAddress(AttachmentNameUtility.ProposeLocalFilePath(_workingKnowledgeItem, "jpg", true));
				image.Save(_fileCopyAddress, System.Drawing.Imaging.ImageFormat.Jpeg);

				_workingKnowledgeItem.Address = _fileCopyAddress;
				previewControl.ShowKnowledgeItemFilePreview(_workingKnowledgeItem);
			}
			catch (Exception ex)
			{
				MessageBox.Show(this, ex.Message, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
			}
		}

		void RefreshGroupsEditor()
		{
			if (_refreshGroupsEditorPending == false) return;
			_refreshGroupsEditorPending = false;

			var canEdit = Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;
			if (canEdit == false) return;

			if (Project.Groups.AutoSort == false)
			{
				Project.Groups.SuspendNotification();
				Project.Groups.AutoSort = true;
				Project.Groups.ResumeNotification(false, false);
			}

			groupsEditor.ListItems = Project.Groups
				.Where(group => group.DisplayType == GroupDisplayType.All
							 || group.DisplayType == GroupDisplayType.KnowledgeOrganizer)
				.ToList();
		}

		void RefreshKeywordsEditor()
		{
			if (_refreshKeywordsEditorPending == false) return;
			_refreshKeywordsEditorPending = false;

			var canEdit = Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;
			if (canEdit == false) return;

			if (Project.Keywords.AutoSort == false)
			{
				Project.Keywords.SuspendNotification();
				Project.Keywords.AutoSort = true;
				Project.Keywords.ResumeNotification(false, false);
			}

			keywordsEditor.ListItems = Project.Keywords.ToList();
		}

		/// <summary>
		/// Update the caption of the page range/legal section label
		/// </summary>
		public void RefreshPageRangeLabel()
		{
			if (_workingKnowledgeItem != null)
			{
				pageRangeLabel.Text = ResourceHelper.GetNumberingTypeFormCaption(_workingKnowledgeItem.PageRange.NumberingType.ToString());
			}
		}

		void SetFileCopyAddress(string path)
		{
			if (Project.ProjectType != ProjectType.DesktopCloud)
			{
				_fileCopyAddress = AttachmentNameUtility.ProposeLocalFilePath(_workingKnowledgeItem, Path.GetFileName(path), false);
				return;
			}

			DeleteTempFileCopy();

			_fileCopyAddress = Path2.GetUniqueFilePath(new DirectoryInfo(Path.GetTempPath()), Path.GetFileName(path));
		}

		public Annotation Annotation => _annotation;

		public KnowledgeItem OriginalKnowledgeItem
		{
			get { return _originalKnowledgeItem; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public bool RequiredFieldsEmpty
		{
			get
			{
				if (_isNew == false) return false;
				return String.IsNullOrEmpty(addressEditor.Text);
			}

		}

		public KnowledgeItem WorkingKnowledgeItem
		{
			get { return _workingKnowledgeItem; }
		}

		#endregion
	}
}
