using Aspose.Words.Saving;
using Infragistics.Win;
using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinTabs;
using ReferenceMetadataKey = ZenlaNia.Citavi.Metadata.ReferencePropertyDescriptor;
using Label = ZenlaNia.Controls.Label;

using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Citavi.Shell.Properties;
using ZenlaNia.Collections;
using ZenlaNia.Drawing;
using ZenlaNia.Resources;
using ZenlaNia.Controls;
using ZenlaNia.Controls.WordProcessor;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell.StyleEditor
{
	using Resources = ZenlaNia.Citavi.Shell.Properties.Resources;
	using StyleEditor = ZenlaNia.Resources.StyleEditor;

	public class StyleEditorControl : UserControl, IUIElementDrawFilter
	{
		Rectangle _dragBoxFromMouseDown;
		UltraExplorerBarItem _itemFromMouseDown;
		Rectangle _dragOverDrawRectangle = Rectangle.Empty;
		TemplateUseCase _activeTemplateUseCase;
		CitationStyle _citationStyle = null;
		bool _eventsEnabled = true;
		Project _lookupProject;
		bool _previewAllReferences;
		bool _previewHighlightActiveComponent;
		PreviewReferencesDictionary _previewReferences;
		private NotificationCollection<Reference> _typedReferences = new NotificationCollection<Reference>();
		bool _previewCompleteRuleSet;
		CitationManager _previewCitationManager = null;
		ColorScheme _colorScheme = ColorSchemes.Blue;
		CitationStyleSettingsDialogTab _lastCitationStyleSettingsInitialTabPage = CitationStyleSettingsDialogTab.HelpText;
		Template _currentPreviewTemplate = null;
		bool _previewIsUpdating = false;

		public StyleEditorControl()
		{
			InitializeComponent();
			if (!Environment.DesignTime)
			{
				mainTabControl.DrawFilter = this;
			}
		}

		#region Events

		public event EventHandler CitationStyleChanged;
		protected virtual void OnCitationStyleChanged(EventArgs e)
		{
			CitationStyleChanged?.Invoke(this, e);
		}
		#endregion

		#region Methods

		protected override void OnLoad(EventArgs e)
		{
			if (!Environment.DesignTime)
			{
				leftSplitter.Cursor = KnownCursors.VSplit;
				rightSplitter.Cursor = KnownCursors.VSplit;

				centerPaneSplitContainer.Cursor = KnownCursors.HSplit;
				centerPaneSplitContainer.Panel1.Cursor = Cursors.Default;
				centerPaneSplitContainer.Panel2.Cursor = Cursors.Default;

				ChangeColorScheme();
				_previewHighlightActiveComponent = true;
				_previewCompleteRuleSet = true;

				mainTabControl.InitializeConsistency();

				// start fix poor color depth
				mainTabControl.Appearance.AlphaLevel = 255;
				// end fix poor color depth

				mainTabControl.TabSize = new Size(Control2.ScaleY(30), Control2.ScaleX(300));
				mainTabControl.ImageSize = Control2.GetSize(16);
				toolboxTitlePanel.Height = Control2.ScaleY(18);
				parentToolboxTitlePanel.Height = Control2.ScaleY(18);
				propertyTitlePanel.Height = Control2.ScaleY(18);
				previewPanel.Height = Control2.ScaleY(18);
				toolboxExplorerBar.ImageSizeSmall = Control2.GetSize(16);
				parentToolboxExplorerBar.ImageSizeSmall = Control2.GetSize(16);
				previewWordProcessor.Tag = this;

				// expand
				try
				{
					foreach (UltraExplorerBarGroup group in toolboxExplorerBar.Groups)
					{
						group.Expanded = true;
					}
					foreach (UltraExplorerBarGroup group in parentToolboxExplorerBar.Groups)
					{
						group.Expanded = true;
					}
				}
				catch (Exception ex)
				{
					Telemetry.TrackException(ex);
				}

				ObserveActiveProjectShellChanged(true);
				if (Program.ActiveProjectShell != null)
				{
					LookupProject = Program.ActiveProjectShell.Project;
				}
			}
			base.OnLoad(e);
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			if (!Created) { return; }
			if (!Environment.DesignTime)
			{
				try
				{
					this.BeginUpdate();

					var leftPaneSplitterPosition = Control2.ScaleX(220);
					leftSplitter.SplitPosition = leftPaneSplitterPosition;
					rightSplitter.SplitPosition = Convert.ToInt32((Width - leftPaneSplitterPosition) / 3);
					leftPaneSplitContainer.SplitterDistance = Convert.ToInt32(leftPaneSplitContainer.Height / 2.2);
				}
				finally
				{
					this.EndUpdate();
				}
			}
		}
		#endregion

		#region Properties

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		internal ComponentPartControl ActiveComponentPartControl
		{
			get
			{
				try
				{
					if (ActiveTemplateUseCasePanel == null) return null;
					return ActiveTemplateUseCasePanel.ActiveComponentPartControl;
				}
				catch (Exception ex)
				{
					Telemetry.TrackException(ex);
					return null;
				}
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public TemplateUseCase ActiveTemplateUseCase
		{
			get
			{
				if (ActiveTemplatePanel == null)
				{
					return (TemplateUseCase)mainTabControl.ActiveTab.Tag;
				}
				else return ActiveTemplatePanel.Template.TemplateUseCase;
			}
			set
			{
				var wasFound = false;
				foreach (var tab in mainTabControl.Tabs)
				{
					if (string.CompareOrdinal(((TemplateUseCase)tab.Tag).Key, value.Key) == 0)
					{
						mainTabControl.SelectedTab = tab;
						wasFound = true;
						break;
					}
				}
				if(!wasFound)
				{
					mainTabControl.SelectedTab = AddTab(value);
					value.ShowInGui = true;
				}
			}
		}

		internal TemplateUseCasePanel ActiveTemplateUseCasePanel
		{
			get
			{
				try
				{
					return mainTabControl?.ActiveTab?.TabPage?.Controls[1]?.Controls[0] as TemplateUseCasePanel;
				}
				catch
				{
					return null;
				}
			}
		}

		internal TemplatePanel ActiveTemplatePanel
		{
			get
			{
				if (ActiveTemplateUseCasePanel == null) return null;
				return ActiveTemplateUseCasePanel.ActiveTemplatePanel;
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ColorScheme ColorScheme
		{
			get
			{
				return _colorScheme;
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CitationStyle CitationStyle
		{
			get
			{
				return _citationStyle;
			}
			set
			{
				if (value == null) throw new ArgumentNullException("CitationStyle");
				if (value == _citationStyle) return;

				_citationStyle = value;
				try
				{
					this.BeginUpdate();

					RefreshInternal();
					InitializeToolbox();
					InitializeParentToolbox();
				}
				finally
				{
					this.EndUpdate();
				}

				OnCitationStyleChanged(EventArgs.Empty);
			}
		}

		public CitationStyleSettingsDialogTab LastCitationStyleSettingsInitialTabPage
		{
			get
			{
				return _lastCitationStyleSettingsInitialTabPage;
			}
			set
			{
				if (value == _lastCitationStyleSettingsInitialTabPage) return;
				_lastCitationStyleSettingsInitialTabPage = value;
			}
		}

		public Project LookupProject
		{
			get
			{
				return _lookupProject;
			}
			set
			{
				if (_lookupProject != null)
				{
					ObserveLookupProject(false);
				}

				_lookupProject = value;

				if (_lookupProject != null)
				{
					ObserveLookupProject(true);

					PreviewReferences.Populate(value.References);
				}
				else
				{
					PreviewReferences.Clear();
				}

				RefreshPreview();
			}
		}

		internal UltraTabControl MainTabControl
		{
			get
			{
				return this.mainTabControl;
			}
		}

		public bool PreviewAllReferences
		{
			get
			{
				return _previewAllReferences;
			}
			set
			{
				if (!(value == _previewAllReferences))
				{
					_previewAllReferences = value;
					RefreshPreview();
				}
			}
		}

		public bool PreviewHighlightActiveComponent
		{
			get
			{
				return _previewHighlightActiveComponent;
			}
			set
			{
				if (!(value == _previewHighlightActiveComponent))
				{
					_previewHighlightActiveComponent = value;
					RefreshPreview();
				}
			}
		}

		internal PreviewReferencesDictionary PreviewReferences
		{
			get
			{
				if (_previewReferences == null) _previewReferences = new PreviewReferencesDictionary(LookupProject);
				return _previewReferences;
			}
		}

		public bool PreviewCompleteRuleSet
		{
			get
			{
				return _previewCompleteRuleSet;
			}
			set
			{
				if (!(value == _previewCompleteRuleSet))
				{
					_previewCompleteRuleSet = value;
					RefreshPreview();
				}
			}
		}

		internal WordProcessorControl PreviewWordProcessor
		{
			get
			{
				return previewWordProcessor;
			}
		}

		int StateEditorLeft
		{
			get
			{
				const int defaultValue = 120;

				int result = 0;
				try
				{
					result = int.Parse(Resources.ResourceManager.GetString(nameof(Resources.StyleEditorControlStateEditorLeft), this.UICulture));
				}
				catch (Exception ex)
				{
					Telemetry.TrackException(ex, SeverityLevel.Warning);
				}
				return result == 0 ? defaultValue : result;
			}
		}

		CultureInfo UICulture
		{
			get
			{
				if (!Environment.DesignTime)
				{
					// Program.Engine is null when Citavi Viewer is loading.
					if (Program.Engine == null) return CultureInfo.GetCultureInfo("en");
					else if (string.Equals(Program.Engine.Settings.General.UICulture.TwoLetterISOLanguageName, "de", StringComparison.OrdinalIgnoreCase))
					{
						return CultureInfo.GetCultureInfo("de"); 
					}
					else
					{
						return CultureInfo.GetCultureInfo("en");
					}
				}
				else
				{
					return CultureInfo.GetCultureInfo("en");
				}
			}
		}

		int UseCaseTabWidth
		{
			get
			{
				const int defaultValue = 250;
				int result = 0;
				try
				{
					result = int.Parse(Resources.ResourceManager.GetString(nameof(Resources.StyleEditorControlUseCaseTabWidth), this.UICulture));
				}
				catch (Exception ex)
				{
					Telemetry.TrackException(ex, SeverityLevel.Warning);
				}
				return result == 0 ? defaultValue : result;
			}
		}
		#endregion

		#region Methods
		public void Accept()
		{
			try
			{
				_eventsEnabled = false;
				foreach (IPropertyEditorControl control in propertyPanel.Controls)
				{
					if (control.Visible)
					{
						control.Accept();
						break;
					}
				}
			}
			finally
			{
				_eventsEnabled = true;
			}
		}

		UltraTab AddTab(TemplateUseCase useCase)
		{
			var eventEnabled = _eventsEnabled;
			try
			{
				_eventsEnabled = false;

				UltraTab _newTab = null;

				var uiCulture = UICulture;
				var _comparer = StringComparer.Create(uiCulture, true);

				if (mainTabControl.Tabs.Count == 0)
				{
					_newTab = mainTabControl.Tabs.Add(useCase.Key, useCase.GetNameLocalized(uiCulture));
				}
				else
				{
					var index = int.MaxValue;
					foreach (var tab in mainTabControl.Tabs)
					{
						if (tab.VisibleIndex < index && _comparer.Compare(useCase.GetNameLocalized(uiCulture), tab.Text) == -1)
						{
							index = tab.VisibleIndex;
						}
					}

					_newTab = mainTabControl.Tabs.Add(useCase.Key, useCase.GetNameLocalized(uiCulture));
					if (index < int.MaxValue) _newTab.VisibleIndex = index;
				}

				_newTab.Tag = useCase;
				UpdateEditStateIcon(_newTab);
				mainTabControl.AllowTabClosing = (mainTabControl.Tabs.Count > 1);
				mainTabControl.CloseButtonLocation = mainTabControl.Tabs.Count < 2 ? TabCloseButtonLocation.None : TabCloseButtonLocation.HeaderArea;
				return _newTab;
			}
			finally
			{
				_eventsEnabled = eventEnabled;
			}
		}

		void ChangeColorScheme()
		{
			var eventsEnabled = _eventsEnabled;
			try
			{
				_eventsEnabled = false;

				leftSplitter.BackColor = _colorScheme.DarkDark;
				rightSplitter.BackColor = _colorScheme.DarkDark;

				centerPaneSplitContainer.Panel2.BackColor = _colorScheme.Middle;

				toolboxTitlePanel.BackColor = _colorScheme.DarkDark;
				toolboxTitleLabel.ForeColor = Color.White;
				parentToolboxTitlePanel.BackColor = _colorScheme.DarkDark;
				parentToolboxTitleLabel.ForeColor = Color.White;
				propertyTitlePanel.BackColor = _colorScheme.DarkDark;
				propertyTitleLabel.ForeColor = Color.White;
				previewTitlePanel.BackColor = _colorScheme.DarkDark;
				previewTitleLabel.ForeColor = Color.White;

				mainTabControl.ChangeColorScheme(_colorScheme);
				toolboxExplorerBar.ChangeColorScheme(_colorScheme);
				parentToolboxExplorerBar.ChangeColorScheme(_colorScheme);

				foreach (var tab in mainTabControl.Tabs)
				{
					if (tab.TabPage.Controls.Count == 0) { continue; }
					var p = tab.TabPage.Controls[1].Controls[0] as TemplateUseCasePanel;
					p.ChangeColorScheme();
				}
			}
			finally
			{
				_eventsEnabled = eventsEnabled;
			}
		}

		public void ClearPreview()
		{
			RefreshPreview(string.Empty);
		}

		internal void CloseTemplateUseCase(TemplateUseCase useCase)
		{
			if (mainTabControl.Tabs.Count < 2) return;
			foreach (var tab in mainTabControl.Tabs)
			{
				if (tab.Tag == useCase)
				{
					mainTabControl.Tabs.Remove(tab);
					UpdateEditStateIcon(mainTabControl.SelectedTab);
					break;
				}
			}
		}

		public void CreateNewComponentPart()
		{
			try
			{
				_eventsEnabled = false;

				ComponentPart componentPart;
				ReferenceType componentPartType;

				if (ActiveTemplateUseCase != null && ActiveTemplateUseCase.ParentReferenceType != null)
				{
					int result = -1;
					using (CitaviMessageBox messageBox = new CitaviMessageBox(this.FindForm()))
					{
						messageBox.ColorScheme = _colorScheme;
						messageBox.Description = Strings.NewComponentPartScopeDescription;
						messageBox.AddRadioButton(string.Format(Strings.NewComponentPartScopeReference, ActiveTemplateUseCase.ReferenceType.NameLocalizedAsChild), true);
						messageBox.AddRadioButton(string.Format(Strings.NewComponentPartScopeParentReference, ActiveTemplateUseCase.ParentReferenceType.NameLocalizedAsChild));

						if (messageBox.ShowDialog(this) == DialogResult.OK)
						{
							result = messageBox.Result;
						}
					}
					switch (result)
					{
						case 0:
							componentPart = CitationStyle.ComponentParts.Add(Strings.NewComponentPart);
							componentPartType = ActiveTemplateUseCase.ReferenceType;
							break;
						case 1:
							componentPart = CitationStyle.ParentComponentParts.Add(Strings.NewComponentPart);
							componentPartType = ActiveTemplateUseCase.ParentReferenceType;
							break;
						case -1:
						default:
							return;
					}
				}
				else
				{
					componentPart = CitationStyle.ComponentParts.Add(Strings.NewComponentPart);
					componentPartType = ActiveTemplateUseCase.ReferenceType;
				}

				componentPart.Name = Strings.NewComponentPart + ": {0}";

				using (ComponentPartEditorForm componentPartEditor = new ComponentPartEditorForm(this, componentPart, componentPartType))
				{
					componentPartEditor.ColorScheme = _colorScheme;
					if (componentPartEditor.ShowDialog(this) == DialogResult.OK)
					{
						switch (componentPart.Scope)
						{
							case ComponentPartScope.ParentReference:
								InitializeParentToolbox();
								break;
							case ComponentPartScope.Reference:
							default:
								InitializeToolbox();
								break;
						}
					}
					else
					{
						switch (componentPart.Scope)
						{
							case ComponentPartScope.ParentReference:
								CitationStyle.ParentComponentParts.Remove(componentPart);
								break;
							case ComponentPartScope.Reference:
							default:
								CitationStyle.ComponentParts.Remove(componentPart);
								break;
						}
					}
				}
			}
			finally
			{
				_eventsEnabled = true;
			}
		}

		public void CreateNewTemplate()
		{
			try
			{
				if (ActiveTemplateUseCase == null) return;
				if (ActiveTemplateUseCase.InheritFrom != null) return;

				Telemetry.TrackTrace("StyleEditorControl > CreateNewTemplate() > Adding new template to ActiveTemplateUseCase.Templates", SeverityLevel.Information, new("ActiveTemplateUseCase", ActiveTemplateUseCase.NameLocalized));
				ConditionalTemplate template = ActiveTemplateUseCase.Templates.Add();
				Telemetry.TrackTrace("StyleEditorControl > CreateNewTemplate() > Opening Form TemplateConditionDialog");
				var dialogResult = false;
				var parent = this.FindForm();

				using (TemplateConditionDialog conditionDialog = new TemplateConditionDialog(parent, ActiveTemplateUseCase, template))
				{
					conditionDialog.ColorScheme = _colorScheme;
					switch (conditionDialog.ShowDialog(parent))
					{
						case DialogResult.OK:
							template.Conditions.AddRange(conditionDialog.SelectedTemplateConditions);
							template.Conditions.Sort();

							ActiveTemplateUseCasePanel.InsertTemplate(template);
							dialogResult = true;
							break;

						case DialogResult.Cancel:
						default:
							((Template)template).TemplateUseCase.Templates.Remove(template);
							break;
					}
				}

				this.Refresh();
				if(dialogResult)
					RefreshPreview(template, TemplateChangedEventType.TemplateAdded);
			}
			finally
			{
				_eventsEnabled = true;
			}
		}

		public void DeleteTemplate(Template template)
		{
			try
			{
				_eventsEnabled = false;

				template.TemplateUseCase.Templates.Remove(template);
				ActiveTemplateUseCasePanel.RemoveTemplate(template);
				TemplateChangedEventType eventType = TemplateChangedEventType.TemplateRemoved;
				RefreshPreview(template, eventType);
			}
			finally
			{
				_eventsEnabled = true;
			}
		}

		public void DuplicateComponentPart(ComponentPart componentPart)
		{
			try
			{
				_eventsEnabled = false;

				ComponentPart newComponentPart = componentPart.Clone(true);

				switch (componentPart.Scope)
				{
					case ComponentPartScope.ParentReference:
						InitializeParentToolbox();
						foreach (var group in parentToolboxExplorerBar.Groups)
						{
							foreach (var item in group.Items)
							{
								if (item.Tag == newComponentPart)
								{
									item.Checked = true;
									item.EnsureItemInView(true);
									return;
								}
							}
						}
						break;
					case ComponentPartScope.Reference:
					default:
						InitializeToolbox();
						foreach (var group in toolboxExplorerBar.Groups)
						{
							foreach (var item in group.Items)
							{
								if (item.Tag == newComponentPart)
								{
									item.Checked = true;
									item.EnsureItemInView(true);
									return;
								}
							}
						}
						break;
				}
			}
			finally
			{
				_eventsEnabled = true;
			}
		}

		public void EditComponentPart(ComponentPart componentPart)
		{
			try
			{
				Parent.Cursor = Cursors.WaitCursor;
				_eventsEnabled = false;

				if (!(componentPart != null && ActiveTemplateUseCase != null) || ActiveTemplateUseCase.ReferenceType == null)
				{
					return;
				}
				if (componentPart.Version != null && !CommandLineArgs.GarretraInternal)
				{
					if (MessageBox.Show(Strings.EditComponentPartFromServerWarning, ProductName, MessageBoxButtons.OKCancel) == DialogResult.Cancel)
					{
						return;
					}
				}


				TemplatePanel templatePanel = null;
				ComponentPartControl cpc = null;

				if (ActiveComponentPartControl != null && componentPart == ActiveComponentPartControl.ComponentPart)
				{
					cpc = ActiveComponentPartControl;
					templatePanel = ActiveComponentPartControl.TemplatePanel;
				}

				using (ComponentPartEditorForm componentPartEditor = new ComponentPartEditorForm(this, componentPart, ActiveTemplateUseCase.ReferenceType))
				{
					componentPartEditor.ColorScheme = _colorScheme;
					if (componentPartEditor.ShowDialog(this) == DialogResult.OK)
					{
						this.Refresh();
						InitializeToolbox();
						if (ActiveTemplateUseCasePanel != null)
						{
							ActiveTemplateUseCasePanel.RefreshComponentParts();
						}

						if (templatePanel != null)
						{
							if (propertyPanel != null && propertyPanel.SelectedObject != null && propertyPanel.SelectedObject == componentPart)
							{
								propertyPanel.SelectedObject = componentPart;
								foreach (ComponentPartControl x in templatePanel.ComponentPartControls)
								{
									if (x.ComponentPart == componentPart)
									{
										templatePanel.SelectedComponentPartControls.Add(x);
										break;
									}
								}
							}
						}

						RefreshPropertyPanel();
						RefreshPreview(componentPart);
					}
				}
			}
			finally
			{
				_eventsEnabled = true;
				Parent.Cursor = Cursors.Default;
			}
		}

		public void EditParentComponentPart(ComponentPart componentPart)
		{

			try
			{
				if (componentPart == null)
				{
					return;
				}

				_eventsEnabled = false;
				
				var parentReferenceType = ActiveTemplateUseCase.ParentReferenceType;
				if (parentReferenceType == null)
				{
					MessageBox.Show(this.ParentForm, string.Format(StyleEditor.ComponentPartCannotBeEditedSinceParentReferenceTypeIsMissing, ActiveTemplateUseCase.ReferenceType.NameLocalizedAsChild), ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
					return;
				}

				using (ComponentPartEditorForm componentPartEditor = new ComponentPartEditorForm(this, componentPart, ActiveTemplateUseCase.ParentReferenceType))
				{
					componentPartEditor.ColorScheme = _colorScheme;
					if (componentPartEditor.ShowDialog(this) == DialogResult.OK)
					{
						this.Refresh();
						InitializeParentToolbox();
						if (ActiveTemplateUseCasePanel != null) ActiveTemplateUseCasePanel.RefreshComponentParts();
						RefreshPreview();
					}
				}
			}
			finally
			{
				_eventsEnabled = true;
			}
		}

		public void EditTemplateConditions(ConditionalTemplate conditionalTemplate)
		{
			try
			{
				_eventsEnabled = false;
				DialogResult dialogResult;
				using (TemplateConditionDialog conditionDialog = new TemplateConditionDialog(this.FindForm(), ActiveTemplateUseCase, conditionalTemplate))
				{
					conditionDialog.ColorScheme = _colorScheme;
					dialogResult = conditionDialog.ShowDialog(this);
					this.Refresh();

					if (dialogResult == DialogResult.OK)
					{
						conditionalTemplate.Conditions.ReplaceBy(conditionDialog.SelectedTemplateConditions);
						RefreshPreview(conditionalTemplate, TemplateChangedEventType.TemplateConditionChanged);
					}

					foreach (var tab in mainTabControl.Tabs)
					{
						if (tab.TabPage.Controls.Count != 0)
						{
							if (!(tab.TabPage.Controls[1].Controls[0] is TemplateUseCasePanel t))
							{
								continue;
							}
							foreach (TemplatePanel templatePanel in t.TemplatePanels)
							{
								templatePanel.RefreshNameLabelText();
							}
						}
					}
					if (propertyPanel.SelectedObject == conditionalTemplate)
					{
						propertyTitleLabel.Text = string.Format(StyleEditor.StyleEditorPropertyPanelTextTemplate, ((Template)conditionalTemplate).FullNameLocalized);
						propertyPanel.RefreshDynamicFields();
					}
				}
			}
			finally
			{
				_eventsEnabled = true;
			}
		}

		public void InitializeParentToolbox()
		{
			var eventsEnabled = _eventsEnabled;
			try
			{
				_eventsEnabled = false;

				Parent.Cursor = Cursors.WaitCursor;

				parentToolboxExplorerBar.BeginUpdate();
				parentToolboxExplorerBar.EventManager.AllEventsEnabled = false;
	

				List<UltraExplorerBarItem> parentComponents = new List<UltraExplorerBarItem>();
				UltraExplorerBarItem newItem;


				var activeItemKey = string.Empty;
				if (parentToolboxExplorerBar.CheckedItem != null) activeItemKey = parentToolboxExplorerBar.CheckedItem.Key;
				parentToolboxExplorerBar.Groups["GeneralComponents"].Items.Clear();
				parentToolboxExplorerBar.Groups["GeneralComponents"].Text = StyleEditor.StyleEditorControl_Toolbox_GroupGeneralComponents;

				foreach (ComponentPart componentPart in CitationStyle.ParentComponentParts)
				{
					if (!componentPart.IsSpecific)
					{
						newItem = new UltraExplorerBarItem(componentPart.Id);
						newItem.Text = componentPart.GetSpecificName(null);
						if (!string.IsNullOrEmpty(componentPart.FilterCode))
						{
							if (componentPart.IsFilterActivated)
							{
								newItem.Settings.AppearancesSmall.Appearance.Image = Resources.ComponentPartWithActiveFilterParentReference.ScaleBitmap();
							}
							else
							{
								newItem.Settings.AppearancesSmall.Appearance.Image = Resources.ComponentPartWithDeactivatedFilterParentReference.ScaleBitmap();
							}

							if (componentPart.AssemblyCreationFailed == true)
							{
								newItem.Settings.AppearancesSmall.Appearance.BackColor = Color.Yellow;
								newItem.Settings.AppearancesSmall.Appearance.ForeColor = Color.Red;
							}
						}
						else
						{
							newItem.Settings.AppearancesSmall.Appearance.Image = (object)Resources.ComponentPartParentReference.ScaleBitmap();
						}
						if (componentPart.Version != null)
						{
							newItem.Settings.AppearancesSmall.Appearance.Image = (object)Resources.ComponentPartParentReferenceBuiltIn.ScaleBitmap();
						}
						newItem.Tag = componentPart;
						parentComponents.Add(newItem);
					}
				}

				UltraExplorerBarItem[] u = new UltraExplorerBarItem[parentComponents.Count];
				parentComponents.CopyTo(u);
				parentToolboxExplorerBar.Groups["GeneralComponents"].Items.AddRange(u);

				if (ActiveTemplateUseCase != null) RefreshParentToolbox();
				if (activeItemKey.Length != 0)
				{

					newItem = parentToolboxExplorerBar.GetItemByKey(activeItemKey);
					if (newItem != null) newItem.Checked = true;
				}
			}
			catch (Exception ex)
			{
				Telemetry.TrackException(ex, SeverityLevel.Warning);
				throw;
			}
			finally
			{
				parentToolboxExplorerBar.EventManager.AllEventsEnabled = true;
				parentToolboxExplorerBar.EndUpdate();
				_eventsEnabled = eventsEnabled;
				Parent.Cursor = Cursors.Default;
			}
		}

		public void InitializeToolbox()
		{
			var eventsEnabled = _eventsEnabled;
			try
			{
				_eventsEnabled = false;
				this.Cursor = Cursors.WaitCursor;

				toolboxExplorerBar.BeginUpdate();
				toolboxExplorerBar.EventManager.AllEventsEnabled = false;

				List<UltraExplorerBarItem> generalComponents = new List<UltraExplorerBarItem>();
				UltraExplorerBarItem newItem;

				var activeItemKey = string.Empty;
				if (toolboxExplorerBar.CheckedItem != null) activeItemKey = toolboxExplorerBar.CheckedItem.Key;
				toolboxExplorerBar.Groups["GeneralComponents"].Items.Clear();
				toolboxExplorerBar.Groups["GeneralComponents"].Text = StyleEditor.StyleEditorControl_Toolbox_GroupGeneralComponents;

				foreach (ComponentPart componentPart in CitationStyle.ComponentParts)
				{
					if (!componentPart.IsSpecific)
					{
						newItem = new UltraExplorerBarItem(componentPart.Id);
						newItem.Text = componentPart.GetSpecificName(null);
						if (!string.IsNullOrEmpty(componentPart.FilterCode))
						{
							if (componentPart.IsFilterActivated)
							{
								newItem.Settings.AppearancesSmall.Appearance.Image = (object)Resources.ComponentPartWithActiveFilter.ScaleBitmap();
							}
							else
							{
								newItem.Settings.AppearancesSmall.Appearance.Image = (object)Resources.ComponentPartWithDeactivatedFilter.ScaleBitmap();
							}
							if (componentPart.AssemblyCreationFailed == true)
							{
								newItem.Settings.AppearancesSmall.Appearance.BackColor = Color.Yellow;
								newItem.Settings.AppearancesSmall.Appearance.ForeColor = Color.Red;
							}
						}
						else
						{
							newItem.Settings.AppearancesSmall.Appearance.Image = (object)Resources.ComponentPart.ScaleBitmap();
						}
						if (componentPart.Version != null)
						{
							newItem.Settings.AppearancesSmall.Appearance.Image = (object)Resources.ComponentPartBuiltIn.ScaleBitmap();
						}
						newItem.Tag = componentPart;
						generalComponents.Add(newItem);
					}
				}

				UltraExplorerBarItem[] u = new UltraExplorerBarItem[generalComponents.Count];
				generalComponents.CopyTo(u);
				toolboxExplorerBar.Groups["GeneralComponents"].Items.AddRange(u);

				if (ActiveTemplateUseCase != null) RefreshToolbox();

				if (activeItemKey.Length != 0)
				{
					newItem = toolboxExplorerBar.GetItemByKey(activeItemKey);
					if (newItem != null) newItem.Checked = true;
				}
			}
			catch (Exception ex)
			{
				Telemetry.TrackException(ex, SeverityLevel.Warning);
				throw;
			}
			finally
			{
				toolboxExplorerBar.EventManager.AllEventsEnabled = true;
				toolboxExplorerBar.EndUpdate();
				_eventsEnabled = eventsEnabled;
				this.Cursor = Cursors.Default;
			}
		}

		public void Localize()
		{
			if (CitationStyle == null) return;

			var uiCulture = UICulture;

			List<UltraTab> tabs = new List<UltraTab>();

			var cultureInfo = UICulture;
			foreach (UltraTab tab in mainTabControl.Tabs)
			{
				if (tab.Tag is TemplateUseCase useCase)
				{
					tab.Text = useCase.GetNameLocalized(cultureInfo);
					tabs.Add(tab);
				}

				if (tab.TabPage.Controls.Count == 0)
				{
					continue;
				}
				else
				{
					if (tab.TabPage.Controls[0] is Panel servicePanel)
					{
						// set size manually, since the wizard does not scale within the tab.
						var stateEditor = servicePanel.Controls.OfType<TextEditor>().First(item => item.Name == (tab.Key + "StateEditor"));
						var stateEditorLabel = servicePanel.Controls.OfType<Label>().First(item => item.Name == (tab.Key + "StateEditorLabel"));
						if (stateEditor != null)
						{
							stateEditor.Left = Control2.ScaleX(StateEditorLeft);
							stateEditor.SetListItemsFromEnum(typeof(TemplateUseCaseEditState), false, UICulture);
							stateEditor.SelectedItem = ((TemplateUseCase)tab.Tag).EditState;
						}
						if (stateEditorLabel != null)
						{
							stateEditorLabel.Text = StyleEditor.StyleEditorControl_stateEditorLabel;
							stateEditorLabel.Width = Control2.ScaleX(StateEditorLeft - 2) - Control2.ScaleX(10);
						}
					}

					if (tab.TabPage.Controls[1] is Panel c)
					{
						if (c.Controls[0] is TemplateUseCasePanel p)
							p.Localize();
					}
				}
			}

			// sort tabs
			tabs.Sort((x, y) => StringComparer.CurrentCulture.Compare(x.Text, y.Text));
			for (int i = 0; i < tabs.Count; i++) tabs[i].VisibleIndex = i;

			mainTabControl.TabSize = new Size(Control2.ScaleY(30), Control2.ScaleX(UseCaseTabWidth));

			// Refresh required, since the toolbox is not being refreshed automatically.
			InitializeToolbox();
			RefreshToolbox();
			InitializeParentToolbox();
			RefreshParentToolbox();

			// refresh property panel
			RefreshPropertyPanelCaption();

			foreach (var item in propertyPanel.Controls)
			{
				if (item is CitationStylePropertyEditorControl item1)
				{
					item1.Localize();
				}
				else if (item is PreviewPropertyEditorControl pe)
				{
					pe.Localize();
				}
				else if (item is ComponentPartPropertyEditorControl pe1)
				{
					pe1.Localize();
				}
				else if (item is ComponentPartPropertyEditorControl2 pe2)
				{
					pe2.Localize();
				}
				else if (item is TemplatePropertyEditorControl pe3)
				{
					pe3.Localize();
				}
			}

			// refresh preview
			if (_currentPreviewTemplate != null)
			{
				previewTitleLabel.Text = string.Format(StyleEditor.StyleEditorControl_previewPanel_Caption, _currentPreviewTemplate.GetFullNameLocalized(uiCulture));
			}
			else
			{
				previewTitleLabel.Text = StyleEditor.StyleEditorControl_previewPanel_EmptyCaption;
			}
		}

		void ObserveActiveProjectShellChanged(bool start)
		{
			if (start) Program.ActiveProjectShellChanged += Program_ActiveProjectShellChanged;
			else Program.ActiveProjectShellChanged -= Program_ActiveProjectShellChanged;
		}

		void ObserveLookupProject(bool start)
		{
			if (CitationStyle == null) return;
			if (start) LookupProject.References.CollectionChanged += projectReferences_CollectionChanged;
			else LookupProject.References.CollectionChanged -= projectReferences_CollectionChanged;
		}

		void PrepareTab(UltraTab tab)
		{
			var eventEnabled = _eventsEnabled;
			try
			{
				_eventsEnabled = false;
				this.Cursor = Cursors.WaitCursor;

				mainTabControl.BeginUpdate();
				mainTabControl.EventManager.AllEventsEnabled = false;

				Panel servicePanel = new Panel();
				servicePanel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
				servicePanel.BackColor = Color.White;
				servicePanel.Location = new Point(0, 0);
				servicePanel.Name = "ServicePanel";
				servicePanel.Size = new Size(tab.TabPage.ClientRectangle.Width, Control2.ScaleY(40));
				tab.TabPage.Controls.Add(servicePanel);

				Label stateEditorLabel = new Label();
				stateEditorLabel.Name = tab.Key + "StateEditorLabel";
				stateEditorLabel.AutoSize = false;
				stateEditorLabel.Location = new Point(10, 13);
				stateEditorLabel.Width = StateEditorLeft - 2 - 10;
				stateEditorLabel.Scale(Control2.AutoScaleSize);
				stateEditorLabel.Text = StyleEditor.StyleEditorControl_stateEditorLabel;
				servicePanel.Controls.Add(stateEditorLabel);

				TextEditor stateEditor = new TextEditor();
				stateEditor.Name = tab.Key + "StateEditor";
				stateEditor.DropDownAutoWidth = false;
				stateEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.DropDownList;
				stateEditor.Location = new Point(Control2.ScaleX(StateEditorLeft), Control2.ScaleY(10));
				stateEditor.Size = new Size(Control2.ScaleX(150), Control2.ScaleY(21));
				stateEditor.SetListItemsFromEnum(typeof(TemplateUseCaseEditState), false, UICulture);
				stateEditor.SelectedItem = ((TemplateUseCase)tab.Tag).EditState;
				stateEditor.ShowFocusBorder = false;
				stateEditor.AutoCompleted += templateUseCaseStateEditor_AutoCompleted;
				stateEditor.DrawItem += templateUseCaseStateEditor_DrawItem;
				servicePanel.Controls.Add(stateEditor);

				var otherPanel = new Panel();
				otherPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
				otherPanel.Location = new Point(0, Control2.ScaleY(40));
				otherPanel.Size = new Size(tab.TabPage.ClientRectangle.Width, tab.TabPage.ClientRectangle.Height - Control2.ScaleY(40));
				tab.TabPage.Controls.Add(otherPanel);
				otherPanel.Controls.Add(new TemplateUseCasePanel(this, (TemplateUseCase)tab.Tag));
			}
			finally
			{
				mainTabControl.EventManager.AllEventsEnabled = true;
				mainTabControl.EndUpdate();
				_eventsEnabled = eventEnabled;
				this.Cursor = Cursors.Default;
			}
		}

		void RefreshInternal()
		{
			try
			{
				_eventsEnabled = false;

				mainTabControl.BeginUpdate();
				mainTabControl.EventManager.AllEventsEnabled = false;
				toolboxExplorerBar.BeginUpdate();
				toolboxExplorerBar.EventManager.AllEventsEnabled = false;
				parentToolboxExplorerBar.BeginUpdate();
				parentToolboxExplorerBar.EventManager.AllEventsEnabled = false;

				propertyPanel.EditorParent = this;

				if (mainTabControl.Tabs != null && mainTabControl.Tabs.Count > 0)
				{
					for (int i = mainTabControl.Tabs.Count - 1; i > -1; i--)
					{
						mainTabControl.Tabs.RemoveAt(i);
					}
				}

				if (CitationStyle == null) return;

				var hasVisibleUseCase = false;
				foreach (TemplateUseCase useCase in CitationStyle.BibliographyRuleSet.TemplateUseCasesSorted)
				{
					if (useCase.ShowInGui)
					{
						AddTab(useCase);
						hasVisibleUseCase = true;
					}
				}

				if (!hasVisibleUseCase)
				{
					foreach (TemplateUseCase useCase in CitationStyle.BibliographyRuleSet.TemplateUseCasesSorted)
					{
						switch (useCase.ReferenceType.ReferenceTypeId)
						{
							case ReferenceTypeId.Book:
							case ReferenceTypeId.BookEdited:
							case ReferenceTypeId.InternetDocument:
							case ReferenceTypeId.JournalArticle:
							case ReferenceTypeId.Thesis:
								AddTab(useCase);
								break;
							case ReferenceTypeId.Contribution:
								if (useCase.ParentReferenceType.ReferenceTypeId == ReferenceTypeId.BookEdited) AddTab(useCase);
								break;
						}
					}
				}

				PrepareTab(mainTabControl.Tabs[0]);
				_activeTemplateUseCase = (TemplateUseCase)mainTabControl.Tabs[0].Tag;
				mainTabControl.SelectedTab = mainTabControl.Tabs[0];
				propertyPanel.SelectedObject = CitationStyle;
			}
			finally
			{
				parentToolboxExplorerBar.EventManager.AllEventsEnabled = true;
				parentToolboxExplorerBar.EndUpdate();
				toolboxExplorerBar.EventManager.AllEventsEnabled = true;
				toolboxExplorerBar.EndUpdate();
				mainTabControl.EventManager.AllEventsEnabled = true;
				mainTabControl.EndUpdate();
				_eventsEnabled = true;
			}
		}

		void RefreshParentToolbox()
		{
			try
			{
				_eventsEnabled = false;
				this.Cursor = Cursors.WaitCursor;

				parentToolboxExplorerBar.BeginUpdate();
				parentToolboxExplorerBar.EventManager.AllEventsEnabled = false;

				var parentReferenceType = ActiveTemplateUseCase.ParentReferenceType;
				if (parentReferenceType == null)
				{
					leftPaneSplitContainer.Panel2Collapsed = true;
					return;
				}

				leftPaneSplitContainer.Panel2Collapsed = false;
				parentToolboxExplorerBar.Groups["SpecificComponents"].Visible = true;
				parentToolboxExplorerBar.Groups["GeneralComponents"].Visible = true;
				parentToolboxExplorerBar.Enabled = true;

				List<UltraExplorerBarItem> specificComponents = new List<UltraExplorerBarItem>();

				parentToolboxExplorerBar.Groups["SpecificComponents"].Items.Clear();
				parentToolboxExplorerBar.Groups["SpecificComponents"].Text = StyleEditor.StyleEditorControl_Toolbox_GroupSpecificComponents;

				foreach (ComponentPart componentPart in CitationStyle.ParentComponentParts)
				{
					if (!componentPart.IsSpecific || !componentPart.ShouldBeVisibleFor(parentReferenceType)) continue;

					var newItem = new UltraExplorerBarItem(componentPart.Id);
					newItem.Text = componentPart.GetSpecificName(parentReferenceType);
					if (!string.IsNullOrEmpty(componentPart.FilterCode))
					{
						if (componentPart.IsFilterActivated)
						{
							newItem.Settings.AppearancesSmall.Appearance.Image = Resources.ComponentPartWithActiveFilterParentReference.ScaleBitmap();
						}
						else
						{
							newItem.Settings.AppearancesSmall.Appearance.Image = Resources.ComponentPartWithDeactivatedFilterParentReference.ScaleBitmap();
						}

						if (componentPart.AssemblyCreationFailed == true)
						{
							newItem.Settings.AppearancesSmall.Appearance.BackColor = Color.Yellow;
							newItem.Settings.AppearancesSmall.Appearance.ForeColor = Color.Red;
						}
					}
					else
					{
						newItem.Settings.AppearancesSmall.Appearance.Image = Resources.ComponentPartParentReference.ScaleBitmap();
					}
					if (componentPart.Version != null)
					{
						newItem.Settings.AppearancesSmall.Appearance.Image = Resources.ComponentPartBuiltIn.ScaleBitmap();
					}
					newItem.Tag = componentPart;
					specificComponents.Add(newItem);
				}

				parentToolboxExplorerBar.Groups["SpecificComponents"].Items.AddRange(specificComponents.ToArray());
				parentToolboxTitleLabel.Text = string.Format(StyleEditor.ComponentPartToolboxCaption, parentReferenceType.GetNameLocalizedAsChild(UICulture));
			}
			finally
			{
				parentToolboxExplorerBar.EventManager.AllEventsEnabled = true;
				parentToolboxExplorerBar.EndUpdate();
				_eventsEnabled = true;
				this.Cursor = Cursors.Default;
			}
		}

		public void RefreshPreview()
		{
			RefreshPreview((Template)null, TemplateChangedEventType.None);
		}

		public void RefreshPreview(string message)
		{
			if (_previewIsUpdating) return;
			if (previewWordProcessor == null) return;

			try
			{
				_previewIsUpdating = true;
				previewTitleLabel.Text = StyleEditor.StyleEditorControl_previewPanel_EmptyCaption;

				try
				{
					ControlUtility.BeginUpdate(previewWordProcessor);

					var rtf = string.IsNullOrEmpty(message)
						? RtfUtility.GetEmptyRtf()
						: RtfUtility.DocumentToRtf(RtfUtility.PlainTextToDocument(message, false), (RtfSaveOptions)null);
					previewWordProcessor.Rtf = rtf;
					_currentPreviewTemplate = null;
				}
				finally
				{
					ControlUtility.EndUpdate(previewWordProcessor);
				}
			}
			finally
			{
				_previewIsUpdating = false;
			}
		}

		public void RefreshPreview(ComponentPart componentPart)
		{
			if (_currentPreviewTemplate == null) return;
			if (_currentPreviewTemplate.ComponentParts == null || !_currentPreviewTemplate.ComponentParts.Any()) return;

			if (_currentPreviewTemplate.ComponentParts.Contains(componentPart))
			{
				RefreshPreview(_currentPreviewTemplate, TemplateChangedEventType.TemplateStructureChanged);
			}
		}

		public void RefreshPreview(Template template, TemplateChangedEventType eventType = TemplateChangedEventType.None)
		{
			if (_previewIsUpdating) return;
			if (previewWordProcessor == null) return;

			var uiCulture = UICulture;

			if (eventType == TemplateChangedEventType.Leave && (ActiveTemplatePanel == null || ActiveTemplatePanel.Template == null))
			{
				_currentPreviewTemplate = null;
				RefreshPreview(StyleEditor.Preview_SelectTemplateMessage);
				return;
			}

			if (template == null)
			{
				if (ActiveTemplatePanel != null && ActiveTemplatePanel.Template != null)
				{
					template = ActiveTemplatePanel.Template;
				}

				if (template == null)
				{
					if (_currentPreviewTemplate == null && eventType == TemplateChangedEventType.None)
					{
						RefreshPreview(StyleEditor.Preview_SelectTemplateMessage);
						return;
					}
					template = _currentPreviewTemplate;
				}
			}
			else if (template == _currentPreviewTemplate && (eventType == TemplateChangedEventType.Enter || eventType == TemplateChangedEventType.None))
			{
				return;
			}

			if (template != null && template.TemplateUseCase.InheritFrom == null && (template.ComponentParts == null || !template.ComponentParts.Any()))
			{
				previewTitleLabel.Text = string.Format(StyleEditor.StyleEditorControl_previewPanel_Caption, template.GetFullNameLocalized(uiCulture));
				RefreshPreview(StyleEditor.Preview_SelectedTemplateContainsNoComponentPartsMessage);
				return;
			}

			try
			{
				const string captionFormat = "{0} [{1}]";
				var referenceSelection = PreviewAllReferences
					? StyleEditor.PreviewPropertyEditorControl_previewAllReferencesRadioButton
					: StyleEditor.PreviewPropertyEditorControl_previewFilteredReferencesRadioButton;

				previewTitleLabel.Text = PreviewCompleteRuleSet
					? string.Format(captionFormat, template.TemplateUseCase.RuleSet.GetNameLocalized(UICulture), referenceSelection)
					: string.Format(captionFormat, template.GetFullNameLocalized(UICulture), referenceSelection);

				_previewIsUpdating = true;

				var references = PreviewAllReferences ? PreviewReferences.GetAll(100) : PreviewReferences.Get(template.TemplateUseCase, 100);
				if (references == null || !references.Any())
				{
					_previewIsUpdating = false;
					RefreshPreview(StyleEditor.StyleEditor_NothingToPreview);
					return;
				}

				_previewCitationManager = new CitationManager(Program.Engine, CitationStyle, references);

				try
				{
					ControlUtility.BeginUpdate(previewWordProcessor);

					var activeComponentPart = ActiveComponentPartControl == null ? null : ActiveComponentPartControl.ComponentPart;
					Action<IEnumerable<ITextUnit>> highlightActiveComponentPart = null;

					if (activeComponentPart != null && PreviewHighlightActiveComponent)
					{
						highlightActiveComponentPart = textUnits => textUnits.ForEach(unit =>
						{
							if (unit != null && unit.OriginComponentPart != null && unit.OriginComponentPart == activeComponentPart)
							{
								unit.HighlightColor = KnownColors.WordHighlightSilver;
							}
							else
							{
								unit.HighlightColor = Color.Empty;
							}
						});
					}

					previewWordProcessor.Rtf = PreviewCompleteRuleSet
						? _previewCitationManager.ComposeFullPreview(template.TemplateUseCase.RuleSet.RuleSetType, highlightActiveComponentPart)
						: _previewCitationManager.ComposeFullPreview(template, highlightActiveComponentPart);
					_currentPreviewTemplate = template;
				}
				finally
				{
					ControlUtility.EndUpdate(previewWordProcessor);
				}
			}
			finally
			{
				_previewIsUpdating = false;
			}
		}

		internal void RefreshPropertyPanel()
		{
			var eventsEnabled = _eventsEnabled;
			try
			{
				_eventsEnabled = false;

				var selectedEditor = propertyPanel.SelectedEditor;
				if (selectedEditor != null) selectedEditor.UpdateGui();

				RefreshPropertyPanelCaption();
				RefreshToolboxSelection();
			}
			finally
			{
				_eventsEnabled = eventsEnabled;
			}
		}

		internal void RefreshPropertyPanel(object selectedObject)
		{
			var eventsEnabled = _eventsEnabled;
			try
			{
				_eventsEnabled = false;

				propertyPanel.SelectedObject = selectedObject ?? CitationStyle;

				RefreshPropertyPanelCaption();
				RefreshToolboxSelection();
			}
			finally
			{
				_eventsEnabled = eventsEnabled;
			}
		}

		internal void RefreshPropertyPanelCaption()
		{
			var selectedObject = propertyPanel.SelectedObject;

			if (selectedObject == null)
			{
				propertyTitleLabel.Text = StyleEditor.StyleEditorPropertyPanelTextCitationStyle;
			}
			else if (selectedObject is ComponentPart componentPart)
			{
				var referenceType = componentPart.Scope == ComponentPartScope.ParentReference
					? ActiveTemplateUseCase.ParentReferenceType
					: ActiveTemplateUseCase.ReferenceType;
				propertyTitleLabel.Text = string.Format(StyleEditor.StyleEditorPropertyPanelTextComponentPart, componentPart.GetSpecificName(referenceType));
			}
			else if (selectedObject is Template template)
			{
				propertyTitleLabel.Text = string.Format(StyleEditor.StyleEditorPropertyPanelTextTemplate, template.GetFullNameLocalized(UICulture));
			}
			else if (selectedObject is CitationStyle)
			{
				propertyTitleLabel.Text = StyleEditor.StyleEditorPropertyPanelTextCitationStyle;
			}
			else if (selectedObject is WordProcessorControl)
			{
				propertyTitleLabel.Text = StyleEditor.StyleEditorPropertyPanelTextPreviewWordProcessor;
			}
		}

		void RefreshToolbox()
		{
			try
			{
				_eventsEnabled = false;
				this.Cursor = Cursors.WaitCursor;

				toolboxExplorerBar.BeginUpdate();
				toolboxExplorerBar.EventManager.AllEventsEnabled = false;

				var referenceType = ActiveTemplateUseCase.ReferenceType;
				List<UltraExplorerBarItem> specificComponents = new List<UltraExplorerBarItem>();

				toolboxExplorerBar.Groups["SpecificComponents"].Items.Clear();
				toolboxExplorerBar.Groups["SpecificComponents"].Text = StyleEditor.StyleEditorControl_Toolbox_GroupSpecificComponents;

				foreach (ComponentPart componentPart in CitationStyle.ComponentParts)
				{
					if (!componentPart.IsSpecific || !componentPart.ShouldBeVisibleFor(referenceType)) continue;

					var newItem = new UltraExplorerBarItem(componentPart.Id);
					newItem.Text = componentPart.GetSpecificName(referenceType);
					if (!string.IsNullOrEmpty(componentPart.FilterCode))
					{
						if (componentPart.IsFilterActivated)
						{
							newItem.Settings.AppearancesSmall.Appearance.Image = Resources.ComponentPartWithActiveFilter.ScaleBitmap();
						}
						else
						{
							newItem.Settings.AppearancesSmall.Appearance.Image = Resources.ComponentPartWithDeactivatedFilter.ScaleBitmap();
						}

						if (componentPart.AssemblyCreationFailed == true)
						{
							newItem.Settings.AppearancesSmall.Appearance.BackColor = Color.Yellow;
							newItem.Settings.AppearancesSmall.Appearance.ForeColor = Color.Red;
						}
					}
					else
					{
						newItem.Settings.AppearancesSmall.Appearance.Image = Resources.ComponentPart.ScaleBitmap();
					}
					if (componentPart.Version != null)
					{
						newItem.Settings.AppearancesSmall.Appearance.Image = Resources.ComponentPartBuiltIn.ScaleBitmap();
					}
					newItem.Tag = componentPart;
					specificComponents.Add(newItem);
				}

				toolboxExplorerBar.Groups["SpecificComponents"].Items.AddRange(specificComponents.ToArray());
				toolboxTitleLabel.Text = string.Format(StyleEditor.ComponentPartToolboxCaption, referenceType.GetNameLocalizedAsChild(UICulture));
			}
			finally
			{
				toolboxExplorerBar.EventManager.AllEventsEnabled = true;
				toolboxExplorerBar.EndUpdate();
				_eventsEnabled = true;
				this.Cursor = Cursors.Default;
			}
		}

		internal void RefreshToolboxSelection()
		{
			if (!(propertyPanel.SelectedObject is ComponentPart componentPart)) return;

			switch (componentPart.Scope)
			{
				case ComponentPartScope.ParentReference:
					{
						var item = parentToolboxExplorerBar.GetItemByKey(componentPart.Id);
						if (item != null && item.Group != null && item.Visible && parentToolboxExplorerBar.Visible)
						{
							parentToolboxExplorerBar.ActiveGroup = item.Group;
							if (!item.Group.Expanded) item.Group.Expanded = true;
							item.Group.EnsureGroupInView();
							parentToolboxExplorerBar.ActiveItem = item;
							item.Active = true;
							item.Checked = true;
							item.EnsureItemInView(true);
						}
					}
					break;
				case ComponentPartScope.Reference:
					{
						var item = toolboxExplorerBar.GetItemByKey(componentPart.Id);
						if (item != null && item.Group != null && item.Visible && toolboxExplorerBar.Visible)
						{
							toolboxExplorerBar.ActiveGroup = item.Group;
							if (!item.Group.Expanded) item.Group.Expanded = true;
							item.Group.EnsureGroupInView();
							toolboxExplorerBar.ActiveItem = item;
							item.Active = true;
							item.Checked = true;
							item.EnsureItemInView(true);
						}
					}
					break;
			}
		}

		internal void UpdateEditStateIcon(UltraTab tab)
		{
			if (tab.Tag == null || !(tab.Tag is TemplateUseCase)) return;
			var eventEnabled = _eventsEnabled;
			try
			{
				_eventsEnabled = false;

				tab.Appearance.Image = (object)((TemplateUseCase)tab.Tag).EditStateIcon.ScaleBitmap();

				if (tab == mainTabControl.ActiveTab || tab == mainTabControl.SelectedTab)
				{
					mainTabControl.SelectedTabAppearance.Image = tab.Appearance.Image;

					if (tab.TabPage.Controls.Count != 0)
					{
						foreach (var control in tab.TabPage.Controls[0].Controls)
						{
							if (!(control is TextEditor stateEditor))
							{
								continue;
							}
							stateEditor.SelectedItem = ((TemplateUseCase)tab.Tag).EditState;
							break;
						}
					}
				}
			}
			finally
			{
				_eventsEnabled = eventEnabled;
			}
		}

		public void UpdateGui()
		{
			if (!Visible) return;
			foreach (IPropertyEditorControl control in propertyPanel.Controls)
			{
				if (control.Visible)
				{
					control.UpdateGui();
					break;
				}
			}
		}
		#endregion

		#region Event-Handling

		void mainTabControl_ActiveTabChanged(object sender, ActiveTabChangedEventArgs e)
		{
			if (_eventsEnabled)
			{
				try
				{
					this.BeginUpdate();
					this._activeTemplateUseCase = (TemplateUseCase)e.Tab.Tag;
					this._citationStyle.LastTemplateUseCase = this._activeTemplateUseCase.Key;
					RefreshToolbox();
					RefreshParentToolbox();
					if(ActiveTemplateUseCasePanel != null)
					{
						ActiveTemplateUseCasePanel.RefreshComponentParts();
						ActiveTemplateUseCasePanel.ActiveTemplatePanel = null;
					}
					UpdateEditStateIcon(mainTabControl.ActiveTab);
					RefreshPreview(StyleEditor.Preview_SelectTemplateMessage);
				}
				finally
				{
					this.EndUpdate();
				}
			}
		}

		void mainTabControl_ActiveTabChanging(object sender, ActiveTabChangingEventArgs e)
		{
			if (_eventsEnabled)
			{
				if (e.Tab.TabPage.Controls.Count == 0)
				{
					PrepareTab(e.Tab);
				}

				UltraTabPageControl tabPageControl = mainTabControl.ActiveTab == null ? null : mainTabControl.ActiveTab.TabPage;
				if (tabPageControl == null) return;

				IEnumerable<TemplateUseCasePanel> useCasePanels = tabPageControl.GetAllControls().OfType<TemplateUseCasePanel>();
				foreach (TemplateUseCasePanel useCasePanel in useCasePanels)
				{
					if (useCasePanel.SelectedTemplatePanels == null || !useCasePanel.SelectedTemplatePanels.Any())
					{
						continue;
					}
					useCasePanel.SelectedTemplatePanels.Clear();
				}
			}
		}


		void mainTabControl_MouseDown(object sender, MouseEventArgs e)
		{
			if (_eventsEnabled)
			{
				var uiEl = mainTabControl.UIElement.ElementFromPoint(new Point(e.X, e.Y));

				if (uiEl is ImageAndTextUIElement.ImageAndTextDependentImageUIElement && uiEl.Parent is TabItemUIElement)
				{
					var tabItem = ((TabItemUIElement)uiEl.Parent).TabItem;

					if (tabItem == mainTabControl.SelectedTab)
					{
						TemplateUseCase useCase = (TemplateUseCase)mainTabControl.SelectedTab.Tag;
						switch (useCase.EditState)
						{
							case TemplateUseCaseEditState.Completed:
								useCase.EditState = TemplateUseCaseEditState.None;
								break;
							case TemplateUseCaseEditState.NeedsReview:
								useCase.EditState = TemplateUseCaseEditState.Completed;
								break;
							case TemplateUseCaseEditState.None:
								useCase.EditState = TemplateUseCaseEditState.NotNeeded;
								break;
							case TemplateUseCaseEditState.NotNeeded:
								useCase.EditState = TemplateUseCaseEditState.UnderConstruction;
								break;
							case TemplateUseCaseEditState.UnderConstruction:
								useCase.EditState = TemplateUseCaseEditState.NeedsReview;
								break;
						}
					}
					UpdateEditStateIcon(mainTabControl.SelectedTab);
				}
			}
		}

		void mainTabControl_TabClosed(object sender, TabClosedEventArgs e)
		{
			var useCase = e.Tab.Tag as TemplateUseCase;
			if (useCase != null)
			{
				useCase.ShowInGui = false;
				CloseTemplateUseCase(useCase);
			}
			mainTabControl.CloseButtonLocation = mainTabControl.Tabs.Count < 2 ? TabCloseButtonLocation.None : TabCloseButtonLocation.HeaderArea;
			mainTabControl.AllowTabClosing = (mainTabControl.Tabs.Count > 1);
		}

		void projectReferences_CollectionChanged(object sender, CollectionChangedEventArgs<Reference> e)
		{

			if (e == null) return;
			if (e.ChangeType == CollectionChangeType.DataBindingUpdate) return;
			if (e.ChangeType == CollectionChangeType.Sorted) return;
			if (e.FirstRecordTriggerProperty != null && e.FirstRecordTriggerProperty == ReferenceMetadataKey.ShortTitle) return;
			var instantRefresh = false;

			ReferenceType currentReferenceType = ActiveTemplateUseCase == null ? null : ActiveTemplateUseCase.ReferenceType;
			ReferenceType currentParentType = ActiveTemplateUseCase == null ? null : ActiveTemplateUseCase.ParentReferenceType;
			var currentFullType = Tuple.Create(currentReferenceType, currentParentType);

			var changedReferences = Enumerable.Empty<Reference>();
			if (e.HasRecords)
			{
				changedReferences = e.Records.Select(record => record.Item).ToList();
			}

			switch (e.ChangeType)
			{
				case CollectionChangeType.Reset:
					PreviewReferences.Populate(LookupProject);
					instantRefresh = currentReferenceType != null;
					break;
				case CollectionChangeType.Add:
					if (e.HasRecords) PreviewReferences.AddRange(changedReferences);
					break;
				case CollectionChangeType.Remove:
					if (e.HasRecords) PreviewReferences.RemoveRange(changedReferences);
					break;
			}

			//ToList() to force immediate evaluation, since the reference dictionary is updated below. Otherwise Where() would only be evaluated when iterated.
			var referencesWithTypeChange = changedReferences.Where(reference => e.Records.Any(record => record != null && record.Trigger != null && record.Trigger.Property == ReferenceMetadataKey.ReferenceType && record.Item == reference)).ToList();

			instantRefresh = changedReferences.Any(reference =>
			{
				//Always updater preview when displaying all references
				if (currentReferenceType == null) return false;
				else if (PreviewAllReferences) return true;

				var referenceTypeInformation = Tuple.Create(reference.ReferenceType, reference.ParentReference == null ? null : reference.ParentReference.ReferenceType);
				//New or renamed reference must fit current template
				if (referenceTypeInformation.Equals(currentFullType))
				{
					return true;
				}
				//Always update preview when the reference type of an existing reference changes
				else if (referencesWithTypeChange.Contains(reference) && _previewReferences.GetFullReferenceType(reference).Equals(currentFullType))
				{
					return true;
				}
				return false;
			}
			);

			_previewReferences.UpdateRange(referencesWithTypeChange);

			if (instantRefresh) RefreshPreview();

		}

		void toolboxExplorerBar_ItemDoubleClick(object sender, ItemEventArgs e)
		{
			if (_eventsEnabled)
			{
				EditComponentPart((ComponentPart)e.Item.Tag);
			}
		}

		void toolboxExplorerBar_MouseDown(object sender, MouseEventArgs e)
		{
			if (_eventsEnabled)
			{
				if (e.Button == MouseButtons.Left)
				{
					// Remember the point where the mouse down occurred. The DragSize indicates
					// the size that the mouse can move before a drag event should be started.
					_itemFromMouseDown = toolboxExplorerBar.ItemFromPoint(e.X, e.Y);
					if (_itemFromMouseDown == null)
					{
						_dragBoxFromMouseDown = Rectangle.Empty;
					}
					else
					{
						Size dragSize = SystemInformation.DragSize;
						_dragBoxFromMouseDown = new Rectangle(new Point(e.X - (dragSize.Width / 2), e.Y - (dragSize.Height / 2)), dragSize);
					}
				}
			}
		}

		void toolboxExplorerBar_MouseMove(object sender, MouseEventArgs e)
		{
			if (_eventsEnabled)
			{
				if ((e.Button == MouseButtons.Left))
				{
					// If the mouse moves outside the rectangle, start the drag.
					if (_dragBoxFromMouseDown != Rectangle.Empty && !_dragBoxFromMouseDown.Contains(e.X, e.Y))
					{
						ComponentPartDragDropTransport componentPartDragDropTransport = new ComponentPartDragDropTransport(CitationStyle, (ComponentPart)_itemFromMouseDown.Tag);
						this.toolboxExplorerBar.DoDragDrop(componentPartDragDropTransport, DragDropEffects.Move);
					}
				}
			}
		}

		void toolboxExplorerBar_MouseUp(object sender, MouseEventArgs e)
		{
			if (_eventsEnabled)
			{
				_dragBoxFromMouseDown = Rectangle.Empty;
				_itemFromMouseDown = null;
			}
		}

		void parentToolboxExplorerBar_ItemDoubleClick(object sender, ItemEventArgs e)
		{
			if (_eventsEnabled)
			{
				EditParentComponentPart((ComponentPart)e.Item.Tag);
			}
		}

		void parentToolboxExplorerBar_MouseDown(object sender, MouseEventArgs e)
		{
			if (_eventsEnabled)
			{
				if (e.Button == MouseButtons.Left)
				{
					// Remember the point where the mouse down occurred. The DragSize indicates
					// the size that the mouse can move before a drag event should be started.
					_itemFromMouseDown = this.parentToolboxExplorerBar.ItemFromPoint(e.X, e.Y);

					if (_itemFromMouseDown == null)
					{
						_dragBoxFromMouseDown = Rectangle.Empty;
					}
					else
					{
						Size dragSize = SystemInformation.DragSize;
						_dragBoxFromMouseDown = new Rectangle(new Point(e.X - (dragSize.Width / 2), e.Y - (dragSize.Height / 2)), dragSize);
					}
				}
			}
		}
		
		void parentToolboxExplorerBar_MouseMove(object sender, MouseEventArgs e)
		{
			if (_eventsEnabled)
			{
				if ((e.Button == MouseButtons.Left))
				{
					// If the mouse moves outside the rectangle, start the drag.
					if (_dragBoxFromMouseDown != Rectangle.Empty && !_dragBoxFromMouseDown.Contains(e.X, e.Y))
					{
						ComponentPartDragDropTransport componentPartDragDropTransport = new ComponentPartDragDropTransport(CitationStyle, (ComponentPart)_itemFromMouseDown.Tag);
						this.parentToolboxExplorerBar.DoDragDrop(componentPartDragDropTransport, DragDropEffects.Move);
					}
				}
			}
		}

		void parentToolboxExplorerBar_MouseUp(object sender, MouseEventArgs e)
		{
			if (_eventsEnabled)
			{
				_dragBoxFromMouseDown = Rectangle.Empty;
				_itemFromMouseDown = null;
			}
		}

		void previewWordProcessor_Enter(object sender, EventArgs e)
		{
			if (_eventsEnabled)
			{
				RefreshPropertyPanel(previewWordProcessor);
			}
		}

		void Program_ActiveProjectShellChanged(object sender, EventArgs e)
		{
			LookupProject = Program.ActiveProjectShell == null ? null : Program.ActiveProjectShell.Project;
		}

		void templateUseCaseStateEditor_AutoCompleted(object sender, EventArgs e)
		{
			if (_eventsEnabled)
			{
				var stateEditor = (TextEditor)sender;
				var tabPageControl = (UltraTabPageControl)stateEditor.Parent.Parent;
				((TemplateUseCase)tabPageControl.Tab.Tag).EditState = (TemplateUseCaseEditState)stateEditor.SelectedItem;

				UpdateEditStateIcon(tabPageControl.Tab);
			}
		}

		void templateUseCaseStateEditor_DrawItem(object sender, TextEditorDrawItemEventArgs e)
		{
			try
			{
				if (e.Index == -1) return;
				Brush textBrush;

				if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
				{
					e.Graphics.FillRectangle(SystemBrushes.Highlight, e.Bounds.Left + Control2.ScaleX(20), e.Bounds.Top, e.Bounds.Width, e.Bounds.Height);
					textBrush = SystemBrushes.HighlightText;
				}
				else
				{
					e.DrawBackground();
					textBrush = SystemBrushes.WindowText;
				}

				ListBox lb = (ListBox)sender;
				var helper = lb.Items[e.Index] as ComboBoxHelper;
				Bitmap bitmap;
				TemplateUseCaseEditState editState = (TemplateUseCaseEditState)helper.Value;
			
				switch (editState)
				{
					case TemplateUseCaseEditState.Completed:
						bitmap = Resources.EditStateCompleted;
						break;
					case TemplateUseCaseEditState.NeedsReview:
						bitmap = Resources.EditStateNeedsReview;
						break;
					case TemplateUseCaseEditState.NotNeeded:
						bitmap = Resources.EditStateNotNeeded;
						break;
					case TemplateUseCaseEditState.UnderConstruction:
						bitmap = Resources.EditStateUnderConstruction;
						break;
					default:
						bitmap = null;
						break;
				}

				if (bitmap != null)
				{
					float scaleFactor = Math.Min(Control2.AutoScaleSize.Width, Control2.AutoScaleSize.Height);
					e.Graphics.DrawImage(bitmap, e.Bounds.Left, e.Bounds.Top, 16 * scaleFactor, 16 * scaleFactor);
				}

				e.Graphics.DrawString(lb.Items[e.Index].ToString(), e.Font, textBrush, e.Bounds.Left + Control2.ScaleX(20), e.Bounds.Top);
				e.Handled = true;
			}
			catch (InvalidOperationException ex)
			{
				Telemetry.TrackException(ex);
			}
		}
		#endregion

		#region IUIElementDrawFilter Members

		bool IUIElementDrawFilter.DrawElement(DrawPhase drawPhase, ref UIElementDrawParams drawParams)
		{
			if (drawParams.Element is ImageAndTextUIElement.ImageAndTextDependentTextUIElement && drawPhase == DrawPhase.BeforeDrawElement)
			{
				drawParams.AppearanceData.TextHAlign = Infragistics.Win.HAlign.Left;
				drawParams.AppearanceData.TextVAlign = Infragistics.Win.VAlign.Middle;
			}
			return false;
		}

		DrawPhase IUIElementDrawFilter.GetPhasesToFilter(ref UIElementDrawParams drawParams)
		{
			if (drawParams.Element is ImageAndTextUIElement.ImageAndTextDependentTextUIElement) return DrawPhase.BeforeDrawElement;
			return DrawPhase.None;
		}
		#endregion

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				ObserveActiveProjectShellChanged(false);
				LookupProject = null;
				CitationStyleChanged = null;
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "<Ausstehend>")]
		[System.CodeDom.Compiler.GeneratedCode("Windows Forms Designer", "2010")]
		private void InitializeComponent()
		{
			Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
			UltraExplorerBarGroup ultraExplorerBarGroup2 = new UltraExplorerBarGroup();
			UltraExplorerBarGroup ultraExplorerBarGroup3 = new UltraExplorerBarGroup();
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StyleEditorControl));
			Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
			UltraExplorerBarGroup ultraExplorerBarGroup4 = new UltraExplorerBarGroup();
			UltraExplorerBarGroup ultraExplorerBarGroup5 = new UltraExplorerBarGroup();
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
			this.previewPanel = new System.Windows.Forms.Panel();
			this.previewWordProcessor = new ZenlaNia.Controls.WordProcessor.WordProcessorControl();
			this.previewTitlePanel = new System.Windows.Forms.Panel();
			this.previewTitleLabel = new ZenlaNia.Controls.Label();
			this.toolboxPanel = new System.Windows.Forms.Panel();
			this.toolboxExplorerBar = new ZenlaNia.Controls.ExplorerBar();
			this.toolboxTitlePanel = new System.Windows.Forms.Panel();
			this.toolboxTitleLabel = new ZenlaNia.Controls.Label();
			this.parentToolboxPanel = new System.Windows.Forms.Panel();
			this.parentToolboxExplorerBar = new ZenlaNia.Controls.ExplorerBar();
			this.parentToolboxTitlePanel = new System.Windows.Forms.Panel();
			this.parentToolboxTitleLabel = new ZenlaNia.Controls.Label();
			this.mainPanel = new System.Windows.Forms.Panel();
			this.centerPaneSplitContainer = new System.Windows.Forms.SplitContainer();
			this.mainTabControl = new ZenlaNia.Controls.TabControl();
			this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
			this.propertyPanel = new ZenlaNia.Citavi.Shell.StyleEditor.PropertyPanel();
			this.propertyTitlePanel = new System.Windows.Forms.Panel();
			this.propertyTitleLabel = new ZenlaNia.Controls.Label();
			this.leftPaneSplitContainer = new System.Windows.Forms.SplitContainer();
			this.leftSplitter = new System.Windows.Forms.Splitter();
			this.rightSplitter = new System.Windows.Forms.Splitter();
			this.previewPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.previewWordProcessor)).BeginInit();
			this.previewTitlePanel.SuspendLayout();
			this.toolboxPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.toolboxExplorerBar)).BeginInit();
			this.toolboxTitlePanel.SuspendLayout();
			this.parentToolboxPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.parentToolboxExplorerBar)).BeginInit();
			this.parentToolboxTitlePanel.SuspendLayout();
			this.mainPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.centerPaneSplitContainer)).BeginInit();
			this.centerPaneSplitContainer.Panel1.SuspendLayout();
			this.centerPaneSplitContainer.Panel2.SuspendLayout();
			this.centerPaneSplitContainer.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.mainTabControl)).BeginInit();
			this.mainTabControl.SuspendLayout();
			this.propertyTitlePanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.leftPaneSplitContainer)).BeginInit();
			this.leftPaneSplitContainer.Panel1.SuspendLayout();
			this.leftPaneSplitContainer.Panel2.SuspendLayout();
			this.leftPaneSplitContainer.SuspendLayout();
			this.SuspendLayout();
			// 
			// previewPanel
			// 
			this.previewPanel.Controls.Add(this.previewWordProcessor);
			this.previewPanel.Controls.Add(this.previewTitlePanel);
			this.previewPanel.Dock = System.Windows.Forms.DockStyle.Right;
			this.previewPanel.Location = new System.Drawing.Point(700, 0);
			this.previewPanel.Name = "previewPanel";
			this.previewPanel.Size = new System.Drawing.Size(200, 400);
			this.previewPanel.TabIndex = 4;
			// 
			// previewWordProcessor
			// 
			this.previewWordProcessor.BorderMargin = true;
			this.previewWordProcessor.Dock = System.Windows.Forms.DockStyle.Fill;
			this.previewWordProcessor.DoClassCleanup = false;
			this.previewWordProcessor.FittedView = true;
			this.previewWordProcessor.HorzScrollBar = false;
			this.previewWordProcessor.InServer = false;
			this.previewWordProcessor.InWebPage = false;
			this.previewWordProcessor.IsAutoSpellCheckEnabled = false;
			this.previewWordProcessor.Location = new System.Drawing.Point(0, 18);
			this.previewWordProcessor.Name = "previewWordProcessor";
			this.previewWordProcessor.PageMode = false;
			this.previewWordProcessor.PrintViewMode = false;
			this.previewWordProcessor.ReadOnlyMode = true;
			this.previewWordProcessor.RTFOutput = true;
			this.previewWordProcessor.ShowRuler = false;
			this.previewWordProcessor.ShowStatusBar = false;
			this.previewWordProcessor.ShowToolBar = false;
			this.previewWordProcessor.ShowVertRuler = false;
			this.previewWordProcessor.Size = new System.Drawing.Size(200, 382);
			this.previewWordProcessor.TabIndex = 0;
			this.previewWordProcessor.UseWindow = true;
			this.previewWordProcessor.VertScrollBar = true;
			this.previewWordProcessor.WordWrap = true;
			this.previewWordProcessor.Enter += new System.EventHandler(this.previewWordProcessor_Enter);
			// 
			// previewTitlePanel
			// 
			this.previewTitlePanel.Controls.Add(this.previewTitleLabel);
			this.previewTitlePanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.previewTitlePanel.Location = new System.Drawing.Point(0, 0);
			this.previewTitlePanel.Name = "previewTitlePanel";
			this.previewTitlePanel.Size = new System.Drawing.Size(200, 18);
			this.previewTitlePanel.TabIndex = 5;
			// 
			// previewTitleLabel
			// 
			this.previewTitleLabel.Location = new System.Drawing.Point(5, 1);
			this.previewTitleLabel.Name = "previewTitleLabel";
			this.previewTitleLabel.Size = new System.Drawing.Size(52, 13);
			this.previewTitleLabel.TabIndex = 0;
			this.previewTitleLabel.Text = "Vorschau";
			// 
			// toolboxPanel
			// 
			this.toolboxPanel.Controls.Add(this.toolboxExplorerBar);
			this.toolboxPanel.Controls.Add(this.toolboxTitlePanel);
			this.toolboxPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.toolboxPanel.Location = new System.Drawing.Point(0, 0);
			this.toolboxPanel.Name = "toolboxPanel";
			this.toolboxPanel.Size = new System.Drawing.Size(150, 180);
			this.toolboxPanel.TabIndex = 2;
			// 
			// toolboxExplorerBar
			// 
			appearance3.BackColor = System.Drawing.Color.White;
			appearance3.BackGradientStyle = Infragistics.Win.GradientStyle.None;
			this.toolboxExplorerBar.Appearance = appearance3;
			this.toolboxExplorerBar.AutoScrollStyle = Infragistics.Win.UltraWinExplorerBar.AutoScrollStyle.Smooth;
			this.toolboxExplorerBar.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
			this.toolboxExplorerBar.Dock = System.Windows.Forms.DockStyle.Fill;
			ultraExplorerBarGroup2.Key = "SpecificComponents";
			ultraExplorerBarGroup2.Settings.ContainerHeight = 0;
			ultraExplorerBarGroup2.Text = "Dokumententyp-Komponenten";
			ultraExplorerBarGroup3.Key = "GeneralComponents";
			ultraExplorerBarGroup3.Settings.ContainerHeight = 0;
			ultraExplorerBarGroup3.Text = "Allgemeine Komponenten";
			this.toolboxExplorerBar.Groups.AddRange(new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup[] {
            ultraExplorerBarGroup2,
            ultraExplorerBarGroup3});
			this.toolboxExplorerBar.GroupSettings.AllowDrag = Infragistics.Win.DefaultableBoolean.False;
			this.toolboxExplorerBar.GroupSettings.ItemSort = Infragistics.Win.UltraWinExplorerBar.ItemSortType.Ascending;
			this.toolboxExplorerBar.ItemSettings.AllowDragCopy = Infragistics.Win.UltraWinExplorerBar.ItemDragStyle.Indicate;
			this.toolboxExplorerBar.ItemSettings.AllowDragMove = Infragistics.Win.UltraWinExplorerBar.ItemDragStyle.Indicate;
			appearance1.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.ComponentPart;
			this.toolboxExplorerBar.ItemSettings.AppearancesSmall.Appearance = appearance1;
			this.toolboxExplorerBar.Location = new System.Drawing.Point(0, 18);
			this.toolboxExplorerBar.Name = "toolboxExplorerBar";
			this.toolboxExplorerBar.ShowDefaultContextMenu = false;
			this.toolboxExplorerBar.Size = new System.Drawing.Size(150, 162);
			this.toolboxExplorerBar.Style = Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarStyle.Toolbox;
			this.toolboxExplorerBar.TabIndex = 1;
			this.toolboxExplorerBar.UseFlatMode = Infragistics.Win.DefaultableBoolean.True;
			this.toolboxExplorerBar.ItemDoubleClick += new Infragistics.Win.UltraWinExplorerBar.ItemDoubleClickEventHandler(this.toolboxExplorerBar_ItemDoubleClick);
			this.toolboxExplorerBar.MouseDown += new System.Windows.Forms.MouseEventHandler(this.toolboxExplorerBar_MouseDown);
			this.toolboxExplorerBar.MouseMove += new System.Windows.Forms.MouseEventHandler(this.toolboxExplorerBar_MouseMove);
			this.toolboxExplorerBar.MouseUp += new System.Windows.Forms.MouseEventHandler(this.toolboxExplorerBar_MouseUp);
			// 
			// toolboxTitlePanel
			// 
			this.toolboxTitlePanel.Controls.Add(this.toolboxTitleLabel);
			this.toolboxTitlePanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.toolboxTitlePanel.Location = new System.Drawing.Point(0, 0);
			this.toolboxTitlePanel.Name = "toolboxTitlePanel";
			this.toolboxTitlePanel.Size = new System.Drawing.Size(150, 18);
			this.toolboxTitlePanel.TabIndex = 2;
			// 
			// toolboxTitleLabel
			// 
			this.toolboxTitleLabel.Location = new System.Drawing.Point(5, 1);
			this.toolboxTitleLabel.Name = "toolboxTitleLabel";
			this.toolboxTitleLabel.Size = new System.Drawing.Size(35, 13);
			this.toolboxTitleLabel.TabIndex = 0;
			this.toolboxTitleLabel.Text = "label1";
			// 
			// parentToolboxPanel
			// 
			this.parentToolboxPanel.Controls.Add(this.parentToolboxExplorerBar);
			this.parentToolboxPanel.Controls.Add(this.parentToolboxTitlePanel);
			this.parentToolboxPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.parentToolboxPanel.Location = new System.Drawing.Point(0, 0);
			this.parentToolboxPanel.Name = "parentToolboxPanel";
			this.parentToolboxPanel.Size = new System.Drawing.Size(150, 214);
			this.parentToolboxPanel.TabIndex = 6;
			// 
			// parentToolboxExplorerBar
			// 
			appearance5.BackColor = System.Drawing.Color.White;
			appearance5.BackGradientStyle = Infragistics.Win.GradientStyle.None;
			this.parentToolboxExplorerBar.Appearance = appearance5;
			this.parentToolboxExplorerBar.AutoScrollStyle = Infragistics.Win.UltraWinExplorerBar.AutoScrollStyle.Smooth;
			this.parentToolboxExplorerBar.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
			this.parentToolboxExplorerBar.Dock = System.Windows.Forms.DockStyle.Fill;
			ultraExplorerBarGroup4.Key = "SpecificComponents";
			ultraExplorerBarGroup4.Settings.ContainerHeight = 0;
			ultraExplorerBarGroup4.Text = "Dokumententyp-Komponenten";
			ultraExplorerBarGroup5.Key = "GeneralComponents";
			ultraExplorerBarGroup5.Text = "Allgemeine Komponenten";
			this.parentToolboxExplorerBar.Groups.AddRange(new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup[] {
            ultraExplorerBarGroup4,
            ultraExplorerBarGroup5});
			this.parentToolboxExplorerBar.GroupSettings.AllowDrag = Infragistics.Win.DefaultableBoolean.False;
			this.parentToolboxExplorerBar.GroupSettings.ItemSort = Infragistics.Win.UltraWinExplorerBar.ItemSortType.Ascending;
			this.parentToolboxExplorerBar.ItemSettings.AllowDragCopy = Infragistics.Win.UltraWinExplorerBar.ItemDragStyle.Indicate;
			this.parentToolboxExplorerBar.ItemSettings.AllowDragMove = Infragistics.Win.UltraWinExplorerBar.ItemDragStyle.Indicate;
			appearance2.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.ComponentPart;
			this.parentToolboxExplorerBar.ItemSettings.AppearancesSmall.Appearance = appearance2;
			this.parentToolboxExplorerBar.Location = new System.Drawing.Point(0, 18);
			this.parentToolboxExplorerBar.Name = "parentToolboxExplorerBar";
			this.parentToolboxExplorerBar.ShowDefaultContextMenu = false;
			this.parentToolboxExplorerBar.Size = new System.Drawing.Size(150, 196);
			this.parentToolboxExplorerBar.Style = Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarStyle.Toolbox;
			this.parentToolboxExplorerBar.TabIndex = 2;
			this.parentToolboxExplorerBar.UseFlatMode = Infragistics.Win.DefaultableBoolean.True;
			this.parentToolboxExplorerBar.ItemDoubleClick += new Infragistics.Win.UltraWinExplorerBar.ItemDoubleClickEventHandler(this.parentToolboxExplorerBar_ItemDoubleClick);
			this.parentToolboxExplorerBar.MouseDown += new System.Windows.Forms.MouseEventHandler(this.parentToolboxExplorerBar_MouseDown);
			this.parentToolboxExplorerBar.MouseMove += new System.Windows.Forms.MouseEventHandler(this.parentToolboxExplorerBar_MouseMove);
			this.parentToolboxExplorerBar.MouseUp += new System.Windows.Forms.MouseEventHandler(this.parentToolboxExplorerBar_MouseUp);
			// 
			// parentToolboxTitlePanel
			// 
			this.parentToolboxTitlePanel.Controls.Add(this.parentToolboxTitleLabel);
			this.parentToolboxTitlePanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.parentToolboxTitlePanel.Location = new System.Drawing.Point(0, 0);
			this.parentToolboxTitlePanel.Name = "parentToolboxTitlePanel";
			this.parentToolboxTitlePanel.Size = new System.Drawing.Size(150, 18);
			this.parentToolboxTitlePanel.TabIndex = 3;
			// 
			// parentToolboxTitleLabel
			// 
			this.parentToolboxTitleLabel.Location = new System.Drawing.Point(5, 1);
			this.parentToolboxTitleLabel.Name = "parentToolboxTitleLabel";
			this.parentToolboxTitleLabel.Size = new System.Drawing.Size(35, 13);
			this.parentToolboxTitleLabel.TabIndex = 0;
			this.parentToolboxTitleLabel.Text = "label1";
			// 
			// mainPanel
			// 
			this.mainPanel.Controls.Add(this.centerPaneSplitContainer);
			this.mainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.mainPanel.Location = new System.Drawing.Point(154, 0);
			this.mainPanel.Name = "mainPanel";
			this.mainPanel.Size = new System.Drawing.Size(542, 400);
			this.mainPanel.TabIndex = 0;
			// 
			// centerPaneSplitContainer
			// 
			this.centerPaneSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.centerPaneSplitContainer.Location = new System.Drawing.Point(0, 0);
			this.centerPaneSplitContainer.Name = "centerPaneSplitContainer";
			this.centerPaneSplitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
			// 
			// centerPaneSplitContainer.Panel1
			// 
			this.centerPaneSplitContainer.Panel1.Controls.Add(this.mainTabControl);
			this.centerPaneSplitContainer.Panel1.Padding = new System.Windows.Forms.Padding(3, 3, 3, 0);
			this.centerPaneSplitContainer.Panel1MinSize = 100;
			// 
			// centerPaneSplitContainer.Panel2
			// 
			this.centerPaneSplitContainer.Panel2.Controls.Add(this.propertyPanel);
			this.centerPaneSplitContainer.Panel2.Controls.Add(this.propertyTitlePanel);
			this.centerPaneSplitContainer.Panel2MinSize = 100;
			this.centerPaneSplitContainer.Size = new System.Drawing.Size(542, 400);
			this.centerPaneSplitContainer.SplitterDistance = 250;
			this.centerPaneSplitContainer.TabIndex = 5;
			// 
			// mainTabControl
			// 
			this.mainTabControl.CloseButtonLocation = Infragistics.Win.UltraWinTabs.TabCloseButtonLocation.HeaderArea;
			this.mainTabControl.Controls.Add(this.ultraTabSharedControlsPage1);
			this.mainTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.mainTabControl.Location = new System.Drawing.Point(3, 3);
			this.mainTabControl.MinimumSize = new System.Drawing.Size(100, 100);
			this.mainTabControl.Name = "mainTabControl";
			appearance4.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.EditStateNone;
			this.mainTabControl.SelectedTabAppearance = appearance4;
			this.mainTabControl.SharedControlsPage = this.ultraTabSharedControlsPage1;
			this.mainTabControl.ShowTabListButton = Infragistics.Win.DefaultableBoolean.False;
			this.mainTabControl.Size = new System.Drawing.Size(536, 247);
			this.mainTabControl.TabIndex = 0;
			this.mainTabControl.TabLayoutStyle = Infragistics.Win.UltraWinTabs.TabLayoutStyle.SingleRowFixed;
			this.mainTabControl.TabOrientation = Infragistics.Win.UltraWinTabs.TabOrientation.RightTop;
			this.mainTabControl.TabSize = new System.Drawing.Size(30, 200);
			this.mainTabControl.TextOrientation = Infragistics.Win.UltraWinTabs.TextOrientation.Horizontal;
			this.mainTabControl.ActiveTabChanging += new Infragistics.Win.UltraWinTabControl.ActiveTabChangingEventHandler(this.mainTabControl_ActiveTabChanging);
			this.mainTabControl.ActiveTabChanged += new Infragistics.Win.UltraWinTabControl.ActiveTabChangedEventHandler(this.mainTabControl_ActiveTabChanged);
			this.mainTabControl.TabClosed += new Infragistics.Win.UltraWinTabControl.TabClosedEventHandler(this.mainTabControl_TabClosed);
			this.mainTabControl.MouseDown += new System.Windows.Forms.MouseEventHandler(this.mainTabControl_MouseDown);
			// 
			// ultraTabSharedControlsPage1
			// 
			this.ultraTabSharedControlsPage1.Location = new System.Drawing.Point(1, 1);
			this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
			this.ultraTabSharedControlsPage1.Size = new System.Drawing.Size(515, 245);
			// 
			// propertyPanel
			// 
			this.propertyPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.propertyPanel.Location = new System.Drawing.Point(0, 18);
			this.propertyPanel.Name = "propertyPanel";
			this.propertyPanel.Size = new System.Drawing.Size(542, 128);
			this.propertyPanel.TabIndex = 3;
			// 
			// propertyTitlePanel
			// 
			this.propertyTitlePanel.Controls.Add(this.propertyTitleLabel);
			this.propertyTitlePanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.propertyTitlePanel.Location = new System.Drawing.Point(0, 0);
			this.propertyTitlePanel.Name = "propertyTitlePanel";
			this.propertyTitlePanel.Size = new System.Drawing.Size(542, 18);
			this.propertyTitlePanel.TabIndex = 4;
			// 
			// propertyTitleLabel
			// 
			this.propertyTitleLabel.Location = new System.Drawing.Point(5, 1);
			this.propertyTitleLabel.Name = "propertyTitleLabel";
			this.propertyTitleLabel.Size = new System.Drawing.Size(35, 13);
			this.propertyTitleLabel.TabIndex = 0;
			this.propertyTitleLabel.Text = "label1";
			// 
			// leftPaneSplitContainer
			// 
			this.leftPaneSplitContainer.Dock = System.Windows.Forms.DockStyle.Left;
			this.leftPaneSplitContainer.Location = new System.Drawing.Point(0, 0);
			this.leftPaneSplitContainer.Name = "leftPaneSplitContainer";
			this.leftPaneSplitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
			// 
			// leftPaneSplitContainer.Panel1
			// 
			this.leftPaneSplitContainer.Panel1.Controls.Add(this.toolboxPanel);
			this.leftPaneSplitContainer.Panel1MinSize = 100;
			// 
			// leftPaneSplitContainer.Panel2
			// 
			this.leftPaneSplitContainer.Panel2.Controls.Add(this.parentToolboxPanel);
			this.leftPaneSplitContainer.Panel2MinSize = 100;
			this.leftPaneSplitContainer.Size = new System.Drawing.Size(150, 400);
			this.leftPaneSplitContainer.SplitterDistance = 180;
			this.leftPaneSplitContainer.SplitterWidth = 6;
			this.leftPaneSplitContainer.TabIndex = 7;
			// 
			// leftSplitter
			// 
			this.leftSplitter.Location = new System.Drawing.Point(150, 0);
			this.leftSplitter.MinExtra = 400;
			this.leftSplitter.MinSize = 100;
			this.leftSplitter.Name = "leftSplitter";
			this.leftSplitter.Size = new System.Drawing.Size(4, 400);
			this.leftSplitter.TabIndex = 8;
			this.leftSplitter.TabStop = false;
			// 
			// rightSplitter
			// 
			this.rightSplitter.Dock = System.Windows.Forms.DockStyle.Right;
			this.rightSplitter.Location = new System.Drawing.Point(696, 0);
			this.rightSplitter.MinExtra = 400;
			this.rightSplitter.MinSize = 100;
			this.rightSplitter.Name = "rightSplitter";
			this.rightSplitter.Size = new System.Drawing.Size(4, 400);
			this.rightSplitter.TabIndex = 9;
			this.rightSplitter.TabStop = false;
			// 
			// StyleEditorControl
			// 
			this.Controls.Add(this.mainPanel);
			this.Controls.Add(this.rightSplitter);
			this.Controls.Add(this.leftSplitter);
			this.Controls.Add(this.leftPaneSplitContainer);
			this.Controls.Add(this.previewPanel);
			this.MinimumSize = new System.Drawing.Size(900, 400);
			this.Name = "StyleEditorControl";
			this.Size = new System.Drawing.Size(900, 400);
			this.previewPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.previewWordProcessor)).EndInit();
			this.previewTitlePanel.ResumeLayout(false);
			this.previewTitlePanel.PerformLayout();
			this.toolboxPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.toolboxExplorerBar)).EndInit();
			this.toolboxTitlePanel.ResumeLayout(false);
			this.toolboxTitlePanel.PerformLayout();
			this.parentToolboxPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.parentToolboxExplorerBar)).EndInit();
			this.parentToolboxTitlePanel.ResumeLayout(false);
			this.parentToolboxTitlePanel.PerformLayout();
			this.mainPanel.ResumeLayout(false);
			this.centerPaneSplitContainer.Panel1.ResumeLayout(false);
			this.centerPaneSplitContainer.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.centerPaneSplitContainer)).EndInit();
			this.centerPaneSplitContainer.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.mainTabControl)).EndInit();
			this.mainTabControl.ResumeLayout(false);
			this.propertyTitlePanel.ResumeLayout(false);
			this.propertyTitlePanel.PerformLayout();
			this.leftPaneSplitContainer.Panel1.ResumeLayout(false);
			this.leftPaneSplitContainer.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.leftPaneSplitContainer)).EndInit();
			this.leftPaneSplitContainer.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		private System.Windows.Forms.Panel mainPanel;
		private System.Windows.Forms.Panel toolboxPanel;
		private ZenlaNia.Controls.ExplorerBar toolboxExplorerBar;
		private System.Windows.Forms.Panel previewPanel;
		private ZenlaNia.Citavi.Shell.StyleEditor.PropertyPanel propertyPanel;
		private ZenlaNia.Controls.TabControl mainTabControl;
		private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage1;
		private ZenlaNia.Controls.WordProcessor.WordProcessorControl previewWordProcessor;
		private System.Windows.Forms.Panel parentToolboxPanel;
		private ZenlaNia.Controls.ExplorerBar parentToolboxExplorerBar;
		private System.Windows.Forms.SplitContainer leftPaneSplitContainer;
		private System.Windows.Forms.Panel previewTitlePanel;
		private System.Windows.Forms.Panel toolboxTitlePanel;
		private System.Windows.Forms.Panel parentToolboxTitlePanel;
		private System.Windows.Forms.SplitContainer centerPaneSplitContainer;
		private System.Windows.Forms.Panel propertyTitlePanel;
		private System.Windows.Forms.Splitter leftSplitter;
		private System.Windows.Forms.Splitter rightSplitter;
		private ZenlaNia.Controls.Label previewTitleLabel;
		private ZenlaNia.Controls.Label toolboxTitleLabel;
		private ZenlaNia.Controls.Label parentToolboxTitleLabel;
		private ZenlaNia.Controls.Label propertyTitleLabel;
		#endregion
		#region Internal Classes

		internal class PreviewReferencesDictionary
		{
			#region Fields

			Dictionary<Tuple<ReferenceType, ReferenceType>, List<Reference>> _fullyTypedReferencesDictionary = new Dictionary<Tuple<ReferenceType, ReferenceType>, List<Reference>>();
			Dictionary<Reference, PageRange> _previewQuotationPageRangeDictionary = new Dictionary<Reference, PageRange>();
			Dictionary<Reference, Tuple<ReferenceType, ReferenceType>> _allReferencesFullTypeDictionary = new Dictionary<Reference, Tuple<ReferenceType, ReferenceType>>();

			Random _random = null;
			#endregion

			#region Constructors
			public PreviewReferencesDictionary()
			{
			}

			public PreviewReferencesDictionary(Project project)
			{
				if (project != null) Populate(project.References);
			}

			public PreviewReferencesDictionary(IEnumerable<Reference> references)
			{
				Populate(references);
			}
			#endregion

			#region Methods
			public void Add(Reference reference)
			{
				if (reference == null) return;

				List<Reference> references;
				var key = Tuple.Create(reference.ReferenceType, reference.ParentReference == null ? null : reference.ParentReference.ReferenceType);

				if (_allReferencesFullTypeDictionary.ContainsKey(reference)) return;
				_allReferencesFullTypeDictionary[reference] = key;

				if (!_fullyTypedReferencesDictionary.TryGetValue(key, out references))
				{
					references = new List<Reference>();
					_fullyTypedReferencesDictionary[key] = references;
				}

				references.Add(reference);
			}

			public void AddRange(IEnumerable<Reference> references)
			{
				if (references == null || !references.Any()) return;
				foreach (Reference reference in references)
				{
					Add(reference);
				}
			}

			public void Clear()
			{
				_fullyTypedReferencesDictionary.Clear();
				_allReferencesFullTypeDictionary.Clear();
			}

			public IEnumerable<Reference> Get(TemplateUseCase useCase, int maxCount = -1)
			{
				if (useCase == null)
				{
					if (maxCount < 1)
					{
						return _allReferencesFullTypeDictionary.Keys.AsEnumerable();
					}
					else
					{
						return _allReferencesFullTypeDictionary.Keys.Take(maxCount).AsEnumerable();
					}
				}
				else
					return Get(useCase.ReferenceType, useCase.ParentReferenceType, maxCount);
			}

			public IEnumerable<Reference> Get(ReferenceType referenceType, ReferenceType parentReferenceType = null, int maxCount = -1)
			{
				if (referenceType == null)
				{
					if (maxCount < 1)
					{
						return _allReferencesFullTypeDictionary.Keys;
					}
					else
					{
						return _allReferencesFullTypeDictionary.Keys.Take(maxCount);
					}
				}
				else
				{
					var key = Tuple.Create(referenceType, parentReferenceType);
					List<Reference> references;
					if (!_fullyTypedReferencesDictionary.TryGetValue(key, out references))
					{
						_fullyTypedReferencesDictionary[key] = new List<Reference>();
					}
					if (!(maxCount > 0 && references != null) || !references.Any()) return references;
					return references.Take(maxCount);
				}
			}

			public IEnumerable<Reference> GetAll(int maxCount = -1)
			{
				if (maxCount < 1)
				{
					return _allReferencesFullTypeDictionary.Keys;
				}
				else
				{
					return _allReferencesFullTypeDictionary.Keys.Take(maxCount);
				}
			}

			public PageRange GetPreviewQuotationPageRange(Reference reference)
			{
				if (reference == null) return (PageRange)(string)null;
				PageRange randomPageRange;

				// return since the page range has been already created
				if (_previewQuotationPageRangeDictionary.TryGetValue(reference, out randomPageRange))
				{
					return randomPageRange;
				}
				else
				{
					var part = Random.Next(1, 497);
					var randomEndRange = Random.Next(part, part + 4);
					randomPageRange = new PageRange();
					randomPageRange = randomPageRange.Update(part + "-" + randomEndRange);

					// Save reference and assigned random quotation page range.
					_previewQuotationPageRangeDictionary.Add(reference, randomPageRange);

					return randomPageRange;
				}
			}

			public ReferenceType GetReferenceType(Reference reference)
			{
				if (reference == null) return null;

				Tuple<ReferenceType, ReferenceType> key;
				if (_allReferencesFullTypeDictionary.TryGetValue(reference, out key))
				{
					return key.Item1;
				}
				else return null;
			}

			public ReferenceType GetParentReferenceType(Reference reference)
			{
				if (reference == null) return null;

				Tuple<ReferenceType, ReferenceType> key;
				if (_allReferencesFullTypeDictionary.TryGetValue(reference, out key))
				{
					return key.Item2;
				}
				else return null;
			}

			public Tuple<ReferenceType, ReferenceType> GetFullReferenceType(Reference reference)
			{
				if (reference == null) return null;

				Tuple<ReferenceType, ReferenceType> key;
				if (_allReferencesFullTypeDictionary.TryGetValue(reference, out key))
				{
					return key;
				}
				else return null;
			}

			Random Random
			{
				get
				{
					if (_random == null) _random = new Random();
					return _random;
				}
			}

			public void Remove(Reference reference)
			{
				if (reference == null) return;

				List<Reference> references;
				var key = Tuple.Create(reference.ReferenceType, reference.ParentReference == null ? null : reference.ParentReference.ReferenceType);

				bool wasFound = _allReferencesFullTypeDictionary.Remove(reference);

				if (_fullyTypedReferencesDictionary.TryGetValue(key, out references))
				{
					references.Remove(reference);
				}
				// Check if the refence type has changed (e.g. from book to journal article), and remove the reference from the dicionary accordingly.
				else if (wasFound)
				{
					var referenceType = reference.ReferenceType;
					var allowedParents = referenceType.GetAllowedParents();
					foreach (var parentReferenceType in allowedParents)
					{
						key = Tuple.Create(reference.ReferenceType, parentReferenceType);
						if (_fullyTypedReferencesDictionary.TryGetValue(key, out references))
						{
							if (references.Remove(reference)) return;
						}
					}
				}
			}

			public void RemoveRange(IEnumerable<Reference> references)
			{
				if (references == null || !references.Any()) return;
				foreach (Reference reference in references)
				{
					Remove(reference);
				}
			}

			public void Populate(Project project)
			{
				if (project == null)
				{
					Populate((IEnumerable<Reference>)null);
				}
				else
				{
					Populate(project.References);
				}
			}

			public void Populate(IEnumerable<Reference> references)
			{
				_fullyTypedReferencesDictionary.Clear();
				_allReferencesFullTypeDictionary.Clear();

				if (references == null || !references.Any()) return;
				foreach (Reference reference in references)
				{
					Add(reference);
				}
			}
			public void Update(Reference reference)
			{
				if (reference == null) return;
				var newReferenceTypeInformation = Tuple.Create(reference.ReferenceType, reference.ParentReference == null ? null : reference.ParentReference.ReferenceType);
				Tuple<ReferenceType, ReferenceType> oldReferenceTypeInformation;
				if (!_allReferencesFullTypeDictionary.TryGetValue(reference, out oldReferenceTypeInformation))
				{
					Add(reference);
				}
				else
				{
					_allReferencesFullTypeDictionary[reference] = newReferenceTypeInformation;

					List<Reference> oldReferences;
					if (_fullyTypedReferencesDictionary.TryGetValue(oldReferenceTypeInformation, out oldReferences))
					{
						oldReferences.Remove(reference);
					}
					List<Reference> newReferences;
					if (!_fullyTypedReferencesDictionary.TryGetValue(newReferenceTypeInformation, out newReferences))
					{
						newReferences = new List<Reference>();
						_fullyTypedReferencesDictionary[newReferenceTypeInformation] = newReferences;
					}
					newReferences.Add(reference);
				}
			}

			public void UpdateRange(IEnumerable<Reference> references)
			{
				if (references == null || !references.Any()) return;
				foreach (Reference reference in references)
				{
					Update(reference);
				}
			}
			#endregion
		}
		#endregion
	}
}
