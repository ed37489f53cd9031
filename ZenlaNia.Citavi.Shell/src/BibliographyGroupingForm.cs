using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Citavi.Shell.Controls.Editors;
using ZenlaNia.Citavi.Shell.Controls.Help;
using ZenlaNia.Controls;
using ZenlaNia.Collections;
using ZenlaNia.Citavi.Shell.Properties;
using ZenlaNia.Drawing;
using ZenlaNia.Resources;
using Infragistics.Win.UltraWinTabControl;
using System.Linq;
using Newtonsoft.Json;
using System.Drawing;
using System.Runtime.CompilerServices;
using Button = ZenlaNia.Controls.Button;
using CheckBox = ZenlaNia.Controls.CheckBox;
using Label = ZenlaNia.Controls.Label;
using RadioButton = ZenlaNia.Controls.RadioButton;
using TabControl = ZenlaNia.Controls.TabControl;
using SelectionMode = ZenlaNia.Controls.SelectionMode;

namespace ZenlaNia.Citavi.Shell
{
	public class BibliographyGroupingForm : ProjectShellForm
	{
		private BibliographyGroupingType _initialGroupingType;
		private bool _isEmptyReferencesLabelExpanded;
		private BibliographyGroupingCriterionControl _selectedCriterionControl;
		private Button cancelledButton;
		private Button okButton;
		private Panel paddingPanel;
		private CitaviHelpBox helpBox;
		private Panel redrawPanel;
		private Panel redrawPanel_Fill_Panel;
		private Panel contentPanel;
		private SplitContainer mainSplitContainer;
		private Panel linePanel;
		private TabControl mainTabControl;
		private UltraTabSharedControlsPage ultraTabSharedControlsPage1;
		private UltraTabPageControl defaultTabPageControl;
		private CheckBox singleSuppressCheckBox;
		private TextEditor singleManualCaptionEditor;
		private Label singleCaptionLabel;
		private TextEditor singleEditor;
		private RadioButton singleRadioButton;
		private RadioButton allRadioButton;
		private Label criteriaLabel;
		private Label contentLabel;
		private UltraTabPageControl groupingTypeCaptionTabPageControl1;
		private UltraTabPageControl groupingTypeSavedSearchTabPageControl;
		private Label groupingTypeCaptionCaptionLabel;
		private TextEditor groupingTypeCaptionCaptionEditor;
		private Label groupingTypeSavedSearchesSingleLabel;
		private CheckBox groupingTypeSavedSearchesSuppressCheckBox;
		private TextEditor groupingTypeSavedSearchesSingleEditor;
		private Panel criteriaPanel;
		private TextEditor singleCaptionTypeEditor;
		private TextEditor emptyReferencesManualCaptionEditor;
		private Label emptyReferencesPositionLabel;
		private Label emptyReferencesCaptionLabel;
		private CheckBox emptyReferencesSuppressCheckBox;
		private TextEditor emptyReferencesPositionEditor;
		private TextEditor emptyReferencesCaptionTypeEditor;
		private Label groupingTypeSavedSearchesCaptionLabel;
		private TextEditor groupingTypeSavedSearchesCaptionTypeEditor;
		private TextEditor groupingTypeSavedSearchesManualCaptionEditor;
		private Label emptyReferencesEditLabel;
		private Label emptyReferencesLabel;
		private Label sortDirectionLabel;
		private TextEditor sortDirectionEditor;
		private Dictionary<BibliographyGroupingType, BibliographyGrouping> _dict = new Dictionary<BibliographyGroupingType, BibliographyGrouping>();

		private List<BibliographyGroupingType> _additonalCriteria = new List<BibliographyGroupingType>()
		{
			BibliographyGroupingType.YearResolved,
			BibliographyGroupingType.AuthorsOrEditorsOrInstitutions,
			BibliographyGroupingType.Keywords,
			BibliographyGroupingType.Categories,
			BibliographyGroupingType.Periodical,
			BibliographyGroupingType.Publishers,
			BibliographyGroupingType.SeriesTitle,
			BibliographyGroupingType.Tasks,
			BibliographyGroupingType.CreatedBy,
			BibliographyGroupingType.ModifiedBy,
			BibliographyGroupingType.CustomField1,
			BibliographyGroupingType.CustomField2,
			BibliographyGroupingType.CustomField3,
			BibliographyGroupingType.CustomField4,
			BibliographyGroupingType.CustomField5,
			BibliographyGroupingType.CustomField6,
			BibliographyGroupingType.CustomField7,
			BibliographyGroupingType.CustomField8,
			BibliographyGroupingType.CustomField9,
		};

		public BibliographyGroupingForm()
		{
			InitializeComponent();
		}

		internal BibliographyGroupingForm(ProjectShellForm dialogOwner, BibliographyGrouping bibliographyGrouping)
			: base(dialogOwner)
		{
			InitializeComponent();

			if (bibliographyGrouping == null)
				bibliographyGrouping = new BibliographyGrouping(BibliographyGroupingType.Groups);

			_dict[bibliographyGrouping.GroupingType] = bibliographyGrouping;
			_initialGroupingType = bibliographyGrouping.GroupingType;

		}
		public BibliographyGrouping BibliographyGrouping
		{
			get
			{
				BibliographyGrouping bibliographyGrouping = _dict[_selectedCriterionControl.GroupingType];

				switch (bibliographyGrouping.GroupingMode)
				{
					case BibliographyGroupingMode.Single:
						bibliographyGrouping.EmptyReferencesSettings = null;
						break;
					default:
						bibliographyGrouping.CaptionType = BibliographyGroupingCaptionType.Auto;
						bibliographyGrouping.Caption = string.Empty;
						bibliographyGrouping.Suppress = false;
						break;
				}

				if (bibliographyGrouping.GroupingType != _initialGroupingType)
				{
					bibliographyGrouping.Groupings.AddRange(_dict[_initialGroupingType].Groupings);
					_dict[_initialGroupingType].Groupings.Clear();
				}

				return bibliographyGrouping;
			}
		}
		private BibliographyGroupingCriterionControl SelectedCriterionControl
		{
			get { return _selectedCriterionControl; }
			set
			{
				paddingPanel.Invalidate();

				if (value == _selectedCriterionControl) return;

				if (_selectedCriterionControl != null)
				{
					UpdateBibliographyGroupingFromUI();
					_selectedCriterionControl.Selected = false;
				}

				_selectedCriterionControl = value;
				_selectedCriterionControl.Selected = true;

				UpdateUIBySelectedCriterionControl();
			}
		}

		private void AddCriterionControl(BibliographyGroupingType groupingType, ref Int32 y)
		{
			var control = new BibliographyGroupingCriterionControl(this.Project, groupingType, GetGroupingTypeText(groupingType), GetGroupingTypeIcon(groupingType));

			var marginLeft = _additonalCriteria.Contains(groupingType) ? Control2.ScaleX(19) : 0;

			control.Location = new Point(marginLeft, y);
			control.Size = new Size(criteriaPanel.Width - marginLeft, Control2.ScaleY(23));
			control.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			control.Enter += criterionControl_Enter;
			criteriaPanel.Controls.Add(control);
			y += control.Height;
		}
		protected override void ChangeColorScheme(ColorScheme colorScheme)
		{
			mainTabControl.ChangeColorScheme(colorScheme);

			base.ChangeColorScheme(colorScheme);
		}
		private Bitmap GetGroupingTypeIcon(BibliographyGroupingType groupingType)
		{
			switch (groupingType)
			{
				case BibliographyGroupingType.AuthorsOrEditorsOrInstitutions:
					return Properties.Resources.Person;
				case BibliographyGroupingType.Caption:
					return Properties.Resources.RectangularTextSelection;
				case BibliographyGroupingType.Categories:
					return Properties.Resources.Category;
				case BibliographyGroupingType.CreatedBy:
				case BibliographyGroupingType.CustomField1:
				case BibliographyGroupingType.CustomField2:
				case BibliographyGroupingType.CustomField3:
				case BibliographyGroupingType.CustomField4:
				case BibliographyGroupingType.CustomField5:
				case BibliographyGroupingType.CustomField6:
				case BibliographyGroupingType.CustomField7:
				case BibliographyGroupingType.CustomField8:
				case BibliographyGroupingType.CustomField9:
				case BibliographyGroupingType.ModifiedBy:
				case BibliographyGroupingType.YearResolved:
					return Properties.Resources.Reference;
				case BibliographyGroupingType.Groups:
					return Properties.Resources.Group;
				case BibliographyGroupingType.Keywords:
					return Properties.Resources.Keyword;
				case BibliographyGroupingType.Periodical:
					return Properties.Resources.Periodical;
				case BibliographyGroupingType.Publishers:
					return Properties.Resources.Publisher;
				case BibliographyGroupingType.ReferenceTypes:
					return Properties.Resources.Reference;
				case BibliographyGroupingType.SavedSearches:
					return Properties.Resources.SavedSearchExpand;
				case BibliographyGroupingType.SeriesTitle:
					return Properties.Resources.SeriesTitle;
				case BibliographyGroupingType.Tasks:
					return Properties.Resources.Workspace_Tasks;
				default:
					throw new NotImplementedException();
			}
		}

		private string GetGroupingTypeText(BibliographyGroupingType groupingType)
		{
			switch (groupingType)
			{
				case BibliographyGroupingType.AuthorsOrEditorsOrInstitutions:
					return Entities.Reference_AuthorsOrEditorsOrOrganizations;
				case BibliographyGroupingType.Caption:
					return ControlTexts.BibliographyGrouping_CaptionSingle;
				case BibliographyGroupingType.Categories:
					return Entities.Categories;
				case BibliographyGroupingType.CreatedBy:
					return Entities.CommonProperty_CreatedBy;
				case BibliographyGroupingType.CustomField1:
					return Entities.Reference_CustomField1;
				case BibliographyGroupingType.CustomField2:
					return Entities.Reference_CustomField2;
				case BibliographyGroupingType.CustomField3:
					return Entities.Reference_CustomField3;
				case BibliographyGroupingType.CustomField4:
					return Entities.Reference_CustomField4;
				case BibliographyGroupingType.CustomField5:
					return Entities.Reference_CustomField5;
				case BibliographyGroupingType.CustomField6:
					return Entities.Reference_CustomField6;
				case BibliographyGroupingType.CustomField7:
					return Entities.Reference_CustomField7;
				case BibliographyGroupingType.CustomField8:
					return Entities.Reference_CustomField8;
				case BibliographyGroupingType.CustomField9:
					return Entities.Reference_CustomField9;
				case BibliographyGroupingType.Groups:
					return Entities.Groups;
				case BibliographyGroupingType.Keywords:
					return Entities.Keywords;
				case BibliographyGroupingType.ModifiedBy:
					return Entities.CommonProperty_ModifiedBy;
				case BibliographyGroupingType.Periodical:
					return Entities.Reference_Periodical;
				case BibliographyGroupingType.Publishers:
					return Entities.Publishers;
				case BibliographyGroupingType.ReferenceTypes:
					return Entities.ReferenceTypes;
				case BibliographyGroupingType.SavedSearches:
					return ControlTexts.SavedSearches;
				case BibliographyGroupingType.SeriesTitle:
					return Entities.Reference_SeriesTitle;
				case BibliographyGroupingType.Tasks:
					return Entities.Reference_Tasks;
				case BibliographyGroupingType.YearResolved:
					return Entities.Reference_YearResolved;
				default:
					throw new NotImplementedException();
			}
		}
		protected override void OnLoad(EventArgs e)
		{
			if (DesignMode) return;

			ApplyScaling();

			sortDirectionEditor.SetListItemsFromEnum(typeof(ListSortDirection));

			emptyReferencesPositionEditor.SetListItemsFromEnum(typeof(UngroupedReferencesPosition));

			emptyReferencesCaptionTypeEditor.ListItems = new[]
			{
				new ComboBoxHelper((Int32)0, ControlTexts.BibliographyGroupingForm_autoCaption),
				new ComboBoxHelper((Int32)1, ControlTexts.BibliographyGroupingForm_noCaption),
				new ComboBoxHelper((Int32)2, ControlTexts.BibliographyGroupingForm_manualCaption)
			};

			singleCaptionTypeEditor.ListItems = new[]
			{
				new ComboBoxHelper((Int32)0, ControlTexts.BibliographyGroupingForm_autoCaption),
				new ComboBoxHelper((Int32)1, ControlTexts.BibliographyGroupingForm_noCaption),
				new ComboBoxHelper((Int32)2, ControlTexts.BibliographyGroupingForm_manualCaption)
			};

			groupingTypeSavedSearchesCaptionTypeEditor.ListItems = new[]
			{
				new ComboBoxHelper((Int32)0, ControlTexts.BibliographyGroupingForm_autoCaption),
				new ComboBoxHelper((Int32)1, ControlTexts.BibliographyGroupingForm_noCaption),
				new ComboBoxHelper((Int32)2, ControlTexts.BibliographyGroupingForm_manualCaption)
			};

			Int32 y = 0;

			AddCriterionControl(BibliographyGroupingType.Groups, ref y);
			AddCriterionControl(BibliographyGroupingType.ReferenceTypes, ref y);
			AddCriterionControl(BibliographyGroupingType.SavedSearches, ref y);
			AddCriterionControl(BibliographyGroupingType.Caption, ref y);

			y += Control2.ScaleY(23);

			var showAdditionalControl = new ProgressiveDisclosureControl(ControlTexts.AdditionalCriteria);
			showAdditionalControl.Font = Environment.DefaultFontBold;
			showAdditionalControl.Location = new Point(0, y);
			showAdditionalControl.Size = new Size(criteriaPanel.Width, Control2.ScaleY(23));
			showAdditionalControl.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			showAdditionalControl.ExpandedChanged += showAdditionalCriteria_ExpandedChanged;
			criteriaPanel.Controls.Add(showAdditionalControl);

			y += showAdditionalControl.Height;

			var selectedGroupingType = _dict.Any() ? _dict.First().Value.GroupingType : BibliographyGroupingType.Groups;

			if (_additonalCriteria.Contains(selectedGroupingType))
			{
				showAdditionalControl.Expanded = true;
			}

			base.OnLoad(e);

			SelectedCriterionControl = criteriaPanel
				.Controls
				.OfType<BibliographyGroupingCriterionControl>()
				.Where(control => control.GroupingType == selectedGroupingType)
				.First();
		}

		protected override void OnResizeEnd(EventArgs e)
		{
			base.OnResizeEnd(e);

			UpdateEmptyReferencesLabels();
		}
		public override void Localize()
		{
			LocalizationSupport.LocalizeControls(this, criteriaLabel, contentLabel, groupingTypeSavedSearchesSingleLabel, sortDirectionLabel, okButton, cancelledButton);

			emptyReferencesEditLabel.Text = Tools.EditItem;
			emptyReferencesPositionLabel.Text = ControlTexts.BibliographyGroupingForm_positionLabel;
			emptyReferencesCaptionLabel.Text = ControlTexts.BibliographyGroupingForm_captionLabel;
			emptyReferencesSuppressCheckBox.Text = ControlTexts.BibliographyGroupingForm_suppressCheckBox;

			singleCaptionLabel.Text = ControlTexts.BibliographyGroupingForm_captionLabel;
			singleSuppressCheckBox.Text = ControlTexts.BibliographyGroupingForm_suppressCheckBox;

			groupingTypeCaptionCaptionLabel.Text = singleCaptionLabel.Text;

			groupingTypeSavedSearchesSingleLabel.Text = ControlTexts.BibliographyGroupingForm_SingleSavedSearch;
			groupingTypeSavedSearchesCaptionLabel.Text = singleCaptionLabel.Text;
			groupingTypeSavedSearchesSuppressCheckBox.Text = singleSuppressCheckBox.Text;

			base.Localize();
		}
		private void HideAdditionalCriteria()
		{
			// Change criterion so that no additional criteria is selected that should be hidden
			if (_additonalCriteria.Contains(SelectedCriterionControl.GroupingType))
			{
				SelectedCriterionControl = criteriaPanel.Controls.OfType<BibliographyGroupingCriterionControl>().First();
			}

			foreach (var groupingType in _additonalCriteria)
			{
				var control = criteriaPanel.Controls.OfType<BibliographyGroupingCriterionControl>().First(c => c.GroupingType == groupingType);
				control.Enter -= criterionControl_Enter;
				criteriaPanel.Controls.Remove(control);
			}
		}
		private void ShowAdditionalCriteria()
		{
			var y = criteriaPanel.Controls.OfType<ProgressiveDisclosureControl>().First().Bottom + Control2.ScaleY(3);

			foreach (var groupingType in _additonalCriteria)
			{
				AddCriterionControl(groupingType, ref y);
			}
		}

		private void UpdateBibliographyGroupingFromUI()
		{
			if (!_dict.TryGetValue(SelectedCriterionControl.GroupingType, out BibliographyGrouping bibliographyGrouping))
			{
				bibliographyGrouping = new BibliographyGrouping(SelectedCriterionControl.GroupingType);
				_dict[SelectedCriterionControl.GroupingType] = bibliographyGrouping;
			}

			switch (SelectedCriterionControl.GroupingType)
			{
				case BibliographyGroupingType.Caption:
					bibliographyGrouping.GroupingMode = BibliographyGroupingMode.Single;
					bibliographyGrouping.CaptionType = BibliographyGroupingCaptionType.Manual;
					bibliographyGrouping.Caption = groupingTypeCaptionCaptionEditor.Text;
					bibliographyGrouping.Suppress = false;
					break;
				case BibliographyGroupingType.SavedSearches:
					bibliographyGrouping.GroupingMode = BibliographyGroupingMode.Single;
					var savedSearch = this.Project.ProjectSettings.SavedSearches.Where(s => s.Name.Equals(groupingTypeSavedSearchesSingleEditor.Text, StringComparison.OrdinalIgnoreCase)).FirstOrDefault();

					if (savedSearch == null)
						bibliographyGrouping.FilterValue = groupingTypeSavedSearchesSingleEditor.Text;
					else
					{
						bibliographyGrouping.FilterValue = savedSearch.Name;
						bibliographyGrouping.SavedSearch = savedSearch.JsonClone();
					}

					switch ((Int32)groupingTypeSavedSearchesCaptionTypeEditor.SelectedItem)
					{
						case 0:
							bibliographyGrouping.CaptionType = BibliographyGroupingCaptionType.Auto;
							break;
						case 1:
							bibliographyGrouping.CaptionType = BibliographyGroupingCaptionType.Manual;
							bibliographyGrouping.Caption = string.Empty;
							break;
						case 2:
							bibliographyGrouping.CaptionType = BibliographyGroupingCaptionType.Manual;
							bibliographyGrouping.Caption = groupingTypeSavedSearchesManualCaptionEditor.Text;
							break;
					}

					bibliographyGrouping.Suppress = groupingTypeSavedSearchesSuppressCheckBox.Checked;

					break;
				default:

					bibliographyGrouping.GroupingMode = allRadioButton.Checked ? BibliographyGroupingMode.All : BibliographyGroupingMode.Single;
					bibliographyGrouping.SortDirection = sortDirectionEditor.SelectedItem == null ? ListSortDirection.Ascending : (ListSortDirection)sortDirectionEditor.SelectedItem;
					bibliographyGrouping.EmptyReferencesSettings.Position = (UngroupedReferencesPosition)emptyReferencesPositionEditor.SelectedItem;

					switch ((Int32)emptyReferencesCaptionTypeEditor.SelectedItem)
					{
						case 0:
							bibliographyGrouping.EmptyReferencesSettings.CaptionType = BibliographyGroupingCaptionType.Auto;
							break;
						case 1:
							bibliographyGrouping.EmptyReferencesSettings.CaptionType = BibliographyGroupingCaptionType.Manual;
							bibliographyGrouping.EmptyReferencesSettings.Caption = string.Empty;
							break;
						case 2:
							bibliographyGrouping.EmptyReferencesSettings.CaptionType = BibliographyGroupingCaptionType.Manual;
							bibliographyGrouping.EmptyReferencesSettings.Caption = emptyReferencesManualCaptionEditor.Text;
							break;
					}

					bibliographyGrouping.EmptyReferencesSettings.Suppress = emptyReferencesSuppressCheckBox.Checked;

					switch ((Int32)singleCaptionTypeEditor.SelectedItem)
					{
						case 0:
							bibliographyGrouping.CaptionType = BibliographyGroupingCaptionType.Auto;
							break;
						case 1:
							bibliographyGrouping.CaptionType = BibliographyGroupingCaptionType.Manual;
							bibliographyGrouping.Caption = string.Empty;
							break;
						case 2:
							bibliographyGrouping.CaptionType = BibliographyGroupingCaptionType.Manual;
							bibliographyGrouping.Caption = singleManualCaptionEditor.Text;
							break;
					}

					bibliographyGrouping.Suppress = singleSuppressCheckBox.Checked;

					break;
			}
		}
		protected override void UpdateGui()
		{
			if (SelectedCriterionControl == null)
			{
				okButton.Enabled = false;
				return;
			}

			switch (SelectedCriterionControl.GroupingType)
			{
				case BibliographyGroupingType.Caption:
					okButton.Enabled = groupingTypeCaptionCaptionEditor.TextLength != 0;
					break;
				case BibliographyGroupingType.SavedSearches:
					okButton.Enabled = groupingTypeSavedSearchesSingleEditor.TextLength != 0;
					break;
				case BibliographyGroupingType.ReferenceTypes:
					okButton.Enabled = allRadioButton.Checked || singleEditor.SelectedItem != null;
					break;
				default:
					okButton.Enabled = allRadioButton.Checked || singleEditor.TextLength != 0;
					break;
			}

			base.UpdateGui();
		}
		private void UpdateUIBySelectedCriterionControl()
		{
			switch (_selectedCriterionControl.GroupingType)
			{
				case BibliographyGroupingType.AuthorsOrEditorsOrInstitutions:
					mainTabControl.SelectedTab = mainTabControl.Tabs["General"];
					allRadioButton.Text = ControlTexts.BibliographyGroupingForm_AllAuthorsOrEditorsOrOrganizations;
					singleRadioButton.Text = ControlTexts.BibliographyGroupingForm_SingleAuthorOrEditorOrOganization;
					singleEditor.ListItems = Project.Persons.OrderBy(item => item.FullName);
					break;
				case BibliographyGroupingType.Caption:
					mainTabControl.SelectedTab = mainTabControl.Tabs["Caption"];
					break;
				case BibliographyGroupingType.Categories:
					mainTabControl.SelectedTab = mainTabControl.Tabs["General"];
					allRadioButton.Text = ControlTexts.BibliographyGroupingForm_AllCategories;
					singleRadioButton.Text = ControlTexts.BibliographyGroupingForm_SingleCategory;
					singleEditor.ListItems = Project.AllCategories.OrderBy(category => category).Select(category => new string(' ', category.Level * 5) + category.ToString());
					break;
				case BibliographyGroupingType.CreatedBy:
					mainTabControl.SelectedTab = mainTabControl.Tabs["General"];
					allRadioButton.Text = ControlTexts.BibliographyGroupingForm_AllReferenceProperty;
					singleRadioButton.Text = ControlTexts.BibliographyGroupingForm_SingleReferenceProperty;
					singleEditor.ListItems = Project
						.References.Select(r => r.Created.FullName)
						.Distinct()
						.OrderBy(item => item);
					break;
				case BibliographyGroupingType.CustomField1:
					mainTabControl.SelectedTab = mainTabControl.Tabs["General"];
					allRadioButton.Text = ControlTexts.BibliographyGroupingForm_AllReferenceProperty;
					singleRadioButton.Text = ControlTexts.BibliographyGroupingForm_SingleReferenceProperty;
					singleEditor.ListItems = Project
						.References.Select(r => r.CustomField1)
						.Distinct()
						.OrderBy(item => item);
					break;
				case BibliographyGroupingType.CustomField2:
					mainTabControl.SelectedTab = mainTabControl.Tabs["General"];
					allRadioButton.Text = ControlTexts.BibliographyGroupingForm_AllReferenceProperty;
					singleRadioButton.Text = ControlTexts.BibliographyGroupingForm_SingleReferenceProperty;
					singleEditor.ListItems = Project
						.References.Select(r => r.CustomField2)
						.Distinct()
						.OrderBy(item => item);
					break;
				case BibliographyGroupingType.CustomField3:
					mainTabControl.SelectedTab = mainTabControl.Tabs["General"];
					allRadioButton.Text = ControlTexts.BibliographyGroupingForm_AllReferenceProperty;
					singleRadioButton.Text = ControlTexts.BibliographyGroupingForm_SingleReferenceProperty;
					singleEditor.ListItems = Project
						.References.Select(r => r.CustomField3)
						.Distinct()
						.OrderBy(item => item);
					break;
				case BibliographyGroupingType.CustomField4:
					mainTabControl.SelectedTab = mainTabControl.Tabs["General"];
					allRadioButton.Text = ControlTexts.BibliographyGroupingForm_AllReferenceProperty;
					singleRadioButton.Text = ControlTexts.BibliographyGroupingForm_SingleReferenceProperty;
					singleEditor.ListItems = Project
						.References.Select(r => r.CustomField4)
						.Distinct()
						.OrderBy(item => item);
					break;
				case BibliographyGroupingType.CustomField5:
					mainTabControl.SelectedTab = mainTabControl.Tabs["General"];
					allRadioButton.Text = ControlTexts.BibliographyGroupingForm_AllReferenceProperty;
					singleRadioButton.Text = ControlTexts.BibliographyGroupingForm_SingleReferenceProperty;
					singleEditor.ListItems = Project
						.References.Select(r => r.CustomField5)
						.Distinct()
						.OrderBy(item => item);
					break;
				case BibliographyGroupingType.CustomField6:
					mainTabControl.SelectedTab = mainTabControl.Tabs["General"];
					allRadioButton.Text = ControlTexts.BibliographyGroupingForm_AllReferenceProperty;
					singleRadioButton.Text = ControlTexts.BibliographyGroupingForm_SingleReferenceProperty;
					singleEditor.ListItems = Project
						.References.Select(r => r.CustomField6)
						.Distinct()
						.OrderBy(item => item);
					break;
				case BibliographyGroupingType.CustomField7:
					mainTabControl.SelectedTab = mainTabControl.Tabs["General"];
					allRadioButton.Text = ControlTexts.BibliographyGroupingForm_AllReferenceProperty;
					singleRadioButton.Text = ControlTexts.BibliographyGroupingForm_SingleReferenceProperty;
					singleEditor.ListItems = Project
						.References.Select(r => r.CustomField7)
						.Distinct()
						.OrderBy(item => item);
					break;
				case BibliographyGroupingType.CustomField8:
					mainTabControl.SelectedTab = mainTabControl.Tabs["General"];
					allRadioButton.Text = ControlTexts.BibliographyGroupingForm_AllReferenceProperty;
					singleRadioButton.Text = ControlTexts.BibliographyGroupingForm_SingleReferenceProperty;
					singleEditor.ListItems = Project
						.References.Select(r => r.CustomField8)
						.Distinct()
						.OrderBy(item => item);
					break;
				case BibliographyGroupingType.CustomField9:
					mainTabControl.SelectedTab = mainTabControl.Tabs["General"];
					allRadioButton.Text = ControlTexts.BibliographyGroupingForm_AllReferenceProperty;
					singleRadioButton.Text = ControlTexts.BibliographyGroupingForm_SingleReferenceProperty;
					singleEditor.ListItems = Project
						.References.Select(r => r.CustomField9)
						.Distinct()
						.OrderBy(item => item);
					break;
				case BibliographyGroupingType.ModifiedBy:
					mainTabControl.SelectedTab = mainTabControl.Tabs["General"];
					allRadioButton.Text = ControlTexts.BibliographyGroupingForm_AllReferenceProperty;
					singleRadioButton.Text = ControlTexts.BibliographyGroupingForm_SingleReferenceProperty;
					singleEditor.ListItems = Project
						.References.Select(r => r.Modified.FullName)
						.Distinct()
						.OrderBy(item => item);
					break;
				case BibliographyGroupingType.Groups:
					mainTabControl.SelectedTab = mainTabControl.Tabs["General"];
					allRadioButton.Text = ControlTexts.BibliographyGroupingForm_AllGroups;
					singleRadioButton.Text = ControlTexts.BibliographyGroupingForm_SingleGroup;
					singleEditor.ListItems = Project.Groups.OrderBy(item => item.FullName);
					break;
				case BibliographyGroupingType.Keywords:
					mainTabControl.SelectedTab = mainTabControl.Tabs["General"];
					allRadioButton.Text = ControlTexts.BibliographyGroupingForm_AllKeywords;
					singleRadioButton.Text = ControlTexts.BibliographyGroupingForm_SingleKeyword;
					singleEditor.ListItems = Project.Keywords.OrderBy(item => item.FullName);
					break;
				case BibliographyGroupingType.Periodical:
					mainTabControl.SelectedTab = mainTabControl.Tabs["General"];
					allRadioButton.Text = ControlTexts.BibliographyGroupingForm_AllPeriodicals;
					singleRadioButton.Text = ControlTexts.BibliographyGroupingForm_SinglePeriodical;
					singleEditor.ListItems = Project.Periodicals.OrderBy(item => item.FullName);
					break;
				case BibliographyGroupingType.Publishers:
					mainTabControl.SelectedTab = mainTabControl.Tabs["General"];
					allRadioButton.Text = ControlTexts.BibliographyGroupingForm_AllPublishers;
					singleRadioButton.Text = ControlTexts.BibliographyGroupingForm_SinglePublisher;
					singleEditor.ListItems = Project.Publishers.OrderBy(item => item.FullName);
					break;
				case BibliographyGroupingType.ReferenceTypes:
					mainTabControl.SelectedTab = mainTabControl.Tabs["General"];
					allRadioButton.Text = ControlTexts.BibliographyGroupingForm_AllReferenceTypes;
					singleRadioButton.Text = ControlTexts.BibliographyGroupingForm_SingleReferenceType;
					singleEditor.ListItems = ReferenceType.GetReferenceTypes().OrderBy(item => item.NameLocalized);
					break;
				case BibliographyGroupingType.SavedSearches:
					mainTabControl.SelectedTab = mainTabControl.Tabs["SavedSearch"];
					groupingTypeSavedSearchesSingleEditor.ListItems = Project.ProjectSettings.SavedSearches.OrderBy(savedSearch => savedSearch.Name).Select(savedSearch => new ComboBoxHelper(savedSearch, savedSearch.Name));
					break;
				case BibliographyGroupingType.SeriesTitle:
					mainTabControl.SelectedTab = mainTabControl.Tabs["General"];
					allRadioButton.Text = ControlTexts.BibliographyGroupingForm_AllSeriesTitles;
					singleRadioButton.Text = ControlTexts.BibliographyGroupingForm_SingleSeriesTitle;
					singleEditor.ListItems = Project.SeriesTitles.OrderBy(item => item.FullName);
					break;
				case BibliographyGroupingType.Tasks:
					mainTabControl.SelectedTab = mainTabControl.Tabs["General"];
					allRadioButton.Text = ControlTexts.BibliographyGroupingForm_AllTasks;
					singleRadioButton.Text = ControlTexts.BibliographyGroupingForm_SingleTask;
					singleEditor.ListItems = Project.AllTaskItems.Where(item => item.Reference != null).OrderBy(item => item.FullName);
					break;
				case BibliographyGroupingType.YearResolved:
					mainTabControl.SelectedTab = mainTabControl.Tabs["General"];
					allRadioButton.Text = ControlTexts.BibliographyGroupingForm_AllReferenceProperty;
					singleRadioButton.Text = ControlTexts.BibliographyGroupingForm_SingleReferenceProperty;
					singleEditor.ListItems = Project
						.References.Select(reference => new { reference, reference.YearResolved })
						.Select(a => new { a, dateTime = int.TryParse(a.YearResolved, out var parsedYear) && parsedYear >= DateTime.MinValue.Year && parsedYear <= DateTime.MaxValue.Year ? new DateTime(parsedYear, 1, 1) : DateTimeInformation.TryParse(a.YearResolved, out var parsedDateTime) ? parsedDateTime : DateTime.MinValue })
						.OrderBy(a => a.dateTime)
						.Select(a => a.a.YearResolved)
						.Distinct();
					break;
				default:
					break;
			}

			if (!_dict.TryGetValue(_selectedCriterionControl.GroupingType, out BibliographyGrouping bibliographyGrouping))
			{
				bibliographyGrouping = new BibliographyGrouping(_selectedCriterionControl.GroupingType);
				_dict[_selectedCriterionControl.GroupingType] = bibliographyGrouping;
			}

			switch (_selectedCriterionControl.GroupingType)
			{
				case BibliographyGroupingType.Caption:
					groupingTypeCaptionCaptionEditor.Text = bibliographyGrouping.Caption;
					break;
				case BibliographyGroupingType.SavedSearches:
					groupingTypeSavedSearchesSingleEditor.Text = bibliographyGrouping.FilterValue;
					groupingTypeSavedSearchesCaptionTypeEditor.SelectedItem = bibliographyGrouping.CaptionType == BibliographyGroupingCaptionType.Auto ? 0 : string.IsNullOrEmpty(bibliographyGrouping.Caption) ? 1 : 2;
					groupingTypeSavedSearchesManualCaptionEditor.Visible = (Int32)groupingTypeSavedSearchesCaptionTypeEditor.SelectedItem == 2;
					groupingTypeSavedSearchesManualCaptionEditor.Text = bibliographyGrouping.CaptionType == BibliographyGroupingCaptionType.Manual && !string.IsNullOrEmpty(bibliographyGrouping.Caption) ? bibliographyGrouping.Caption : string.Empty;
					groupingTypeSavedSearchesSuppressCheckBox.Checked = bibliographyGrouping.Suppress;
					break;
				default:
					sortDirectionEditor.SelectedItem = bibliographyGrouping.SortDirection;
					emptyReferencesSuppressCheckBox.Checked = bibliographyGrouping.EmptyReferencesSettings.Suppress;
					emptyReferencesPositionEditor.SelectedItem = bibliographyGrouping.EmptyReferencesSettings.Position;
					emptyReferencesCaptionTypeEditor.SelectedItem = bibliographyGrouping.EmptyReferencesSettings.CaptionType == BibliographyGroupingCaptionType.Auto ? 0 : string.IsNullOrEmpty(bibliographyGrouping.EmptyReferencesSettings.Caption) ? 1 : 2;
					emptyReferencesManualCaptionEditor.Visible = (Int32)emptyReferencesCaptionTypeEditor.SelectedItem == 2;
					emptyReferencesManualCaptionEditor.Text = bibliographyGrouping.EmptyReferencesSettings.CaptionType == BibliographyGroupingCaptionType.Manual && !string.IsNullOrEmpty(bibliographyGrouping.EmptyReferencesSettings.Caption) ? bibliographyGrouping.EmptyReferencesSettings.Caption : string.Empty;
					singleSuppressCheckBox.Checked = bibliographyGrouping.Suppress;
					singleCaptionTypeEditor.SelectedItem = bibliographyGrouping.CaptionType == BibliographyGroupingCaptionType.Auto ? 0 : string.IsNullOrEmpty(bibliographyGrouping.Caption) ? 1 : 2;
					singleManualCaptionEditor.Visible = (Int32)singleCaptionTypeEditor.SelectedItem == 2;
					singleManualCaptionEditor.Text = bibliographyGrouping.CaptionType == BibliographyGroupingCaptionType.Manual && !string.IsNullOrEmpty(bibliographyGrouping.Caption) ? bibliographyGrouping.Caption : string.Empty;
					allRadioButton.Checked = bibliographyGrouping.GroupingMode == BibliographyGroupingMode.All;
					singleRadioButton.Checked = bibliographyGrouping.GroupingMode == BibliographyGroupingMode.Single;

					switch (_selectedCriterionControl.GroupingType)
					{
						case BibliographyGroupingType.Groups:
						case BibliographyGroupingType.Keywords:
						case BibliographyGroupingType.Tasks:
						case BibliographyGroupingType.AuthorsOrEditorsOrInstitutions:
						case BibliographyGroupingType.Periodical:
						case BibliographyGroupingType.Publishers:
						case BibliographyGroupingType.SeriesTitle:
						case BibliographyGroupingType.Categories:
							emptyReferencesLabel.Visible = true;
							emptyReferencesEditLabel.Visible = true;

							var entity = bibliographyGrouping.GetEntity(Project);

							if (entity == null)
							{
								singleEditor.SelectedItem = null;
								singleEditor.Text = bibliographyGrouping.FilterText;
							}
							else
							{
								singleEditor.SelectedItem = entity;

								if (_selectedCriterionControl.GroupingType == BibliographyGroupingType.Categories && entity != null)
								{
									singleEditor.Text = entity.FullName;
								}
							}
							break;
						case BibliographyGroupingType.ReferenceTypes:
							emptyReferencesLabel.Visible = false;
							emptyReferencesEditLabel.Visible = false;

							singleEditor.SelectedItem = string.IsNullOrEmpty(bibliographyGrouping.FilterValue) ? null : ReferenceType.GetReferenceType(bibliographyGrouping.FilterValue);
							break;
						default:
							emptyReferencesLabel.Visible = true;
							emptyReferencesEditLabel.Visible = true;

							singleEditor.SelectedItem = null;
							singleEditor.Text = bibliographyGrouping.FilterValue;
							break;
					}
					break;
			}

			UpdateEmptyReferencesLabels();
			UpdateControlsVisibility();
			ChangeHelpText(null, EventArgs.Empty);
		}

		private void UpdateEmptyReferencesLabels()
		{
			var bibliographyGrouping = _dict[SelectedCriterionControl.GroupingType];

			var autoText = BibliographyGroupingEditor.GetAutoTextForEmptyReferences(bibliographyGrouping.GroupingType);

			autoText += ":  ";

			if (bibliographyGrouping.EmptyReferencesSettings.Suppress)
			{
				autoText += ControlTexts.BibliographyGroupingEditor_Suppressed;
			}
			else
			{
				switch (bibliographyGrouping.EmptyReferencesSettings.CaptionType)
				{
					case BibliographyGroupingCaptionType.Auto:

						autoText += "\"" + EmptyReferencesSettings.GetAutoText(bibliographyGrouping.GroupingType) + "\"";
						break;
					case BibliographyGroupingCaptionType.Manual:

						if (string.IsNullOrEmpty(bibliographyGrouping.EmptyReferencesSettings.Caption))
						{
							autoText += ControlTexts.BibliographyGrouping_NoCaption;
						}
						else
						{
							autoText += "\"" + StringUtility.Truncate(bibliographyGrouping.EmptyReferencesSettings.Caption, 25, true) + "\"";
						}
						break;
					default:
						break;
				}

				autoText += ", " + ResourceHelper.GetEnumName(bibliographyGrouping.EmptyReferencesSettings.Position);
			}

			emptyReferencesLabel.AutoSize = true;
			emptyReferencesLabel.AutoEllipsis = false;
			emptyReferencesLabel.Text = autoText;

			// Adjust auto-ellipsis settings
			if (defaultTabPageControl.Width - emptyReferencesLabel.Left - emptyReferencesLabel.Width - emptyReferencesEditLabel.Width - Control2.ScaleX(15) < 0)
			{
				emptyReferencesLabel.AutoSize = false;
				emptyReferencesLabel.AutoEllipsis = true;
				emptyReferencesLabel.Width = defaultTabPageControl.Width - emptyReferencesLabel.Left - emptyReferencesEditLabel.Width - Control2.ScaleX(15);
				emptyReferencesEditLabel.Left = defaultTabPageControl.Width - emptyReferencesEditLabel.Width;
			}
			else
			{
				emptyReferencesEditLabel.Left = emptyReferencesLabel.Right + Control2.ScaleX(15);
			}
		}
		private void UpdateControlsVisibility()
		{
			var groupingType = SelectedCriterionControl.GroupingType;

			sortDirectionLabel.Visible = allRadioButton.Checked;
			sortDirectionEditor.Visible = allRadioButton.Checked;

			emptyReferencesLabel.Visible = allRadioButton.Checked && groupingType != BibliographyGroupingType.ReferenceTypes;
			emptyReferencesEditLabel.Visible = allRadioButton.Checked && groupingType != BibliographyGroupingType.ReferenceTypes;
			emptyReferencesEditLabel.Text = _isEmptyReferencesLabelExpanded ? ControlTexts.Hide : Tools.EditItem;
			emptyReferencesPositionLabel.Visible = emptyReferencesLabel.Visible && _isEmptyReferencesLabelExpanded;
			emptyReferencesPositionEditor.Visible = emptyReferencesLabel.Visible && _isEmptyReferencesLabelExpanded;
			emptyReferencesCaptionLabel.Visible = emptyReferencesLabel.Visible && _isEmptyReferencesLabelExpanded;
			emptyReferencesCaptionTypeEditor.Visible = emptyReferencesLabel.Visible && _isEmptyReferencesLabelExpanded;
			emptyReferencesManualCaptionEditor.Visible = emptyReferencesLabel.Visible && _isEmptyReferencesLabelExpanded;
			emptyReferencesSuppressCheckBox.Visible = emptyReferencesLabel.Visible && _isEmptyReferencesLabelExpanded;

			singleCaptionLabel.Visible = singleRadioButton.Checked;
			singleCaptionTypeEditor.Visible = singleRadioButton.Checked;
			singleManualCaptionEditor.Visible = singleRadioButton.Checked && (Int32)singleCaptionTypeEditor.SelectedItem == 2;
			singleSuppressCheckBox.Visible = singleRadioButton.Checked;
		}
		private void allSingleRadioButton_CheckedChanged(object sender, EventArgs e)
		{
			UpdateControlsVisibility();
			ChangeHelpText(sender, e);
		}
		private void ChangeHelpText(object sender, EventArgs e)
		{
			switch (SelectedCriterionControl.GroupingType)
			{
				case BibliographyGroupingType.Caption:
					helpBox.ShowHelp(HelpContext.BibliographyGroupingCaption);
					break;
				case BibliographyGroupingType.Groups:

					helpBox.ShowHelp(singleRadioButton.Checked ? HelpContext.BibliographyGroupingGroupsSingle : HelpContext.BibliographyGroupingGroupsAll);

					break;
				case BibliographyGroupingType.ReferenceTypes:

					helpBox.ShowHelp(singleRadioButton.Checked ? HelpContext.BibliographyGroupingReferenceTypesSingle : HelpContext.BibliographyGroupingReferenceTypesAll);

					break;
				case BibliographyGroupingType.SavedSearches:
					helpBox.ShowHelp(HelpContext.BibliographyGroupingSavedSearch);
					break;
				default:
					helpBox.ShowHelp(singleRadioButton.Checked ? HelpContext.BibliographyGroupingAdditionalCriteriaSingle : HelpContext.BibliographyGroupingAdditionalCriteriaAll);
					break;
			}
		}
		private void criterionControl_Enter(object sender, EventArgs e)
		{
			SelectedCriterionControl = (BibliographyGroupingCriterionControl)sender;
		}
		private void emptyReferencesCaptionTypeEditor_AutoCompleted(object sender, EventArgs e)
		{
			var value = (Int32)emptyReferencesCaptionTypeEditor.SelectedItem;

			emptyReferencesManualCaptionEditor.Visible = allRadioButton.Checked && value == 2;

			if (value == 2) emptyReferencesManualCaptionEditor.Focus();

			_dict[SelectedCriterionControl.GroupingType].EmptyReferencesSettings.CaptionType = value == 0 ? BibliographyGroupingCaptionType.Auto : BibliographyGroupingCaptionType.Manual;

			UpdateEmptyReferencesLabels();
		}
		private void emptyReferencesEditLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			_isEmptyReferencesLabelExpanded = !_isEmptyReferencesLabelExpanded;

			UpdateControlsVisibility();
		}
		private void emptyReferencesManualCaptionEditor_Validated(object sender, EventArgs e)
		{
			_dict[SelectedCriterionControl.GroupingType].EmptyReferencesSettings.Caption = emptyReferencesManualCaptionEditor.Text;
			UpdateEmptyReferencesLabels();
		}
		private void emptyReferencesPositionEditor_AutoCompleted(object sender, EventArgs e)
		{
			_dict[SelectedCriterionControl.GroupingType].EmptyReferencesSettings.Position = (UngroupedReferencesPosition)emptyReferencesPositionEditor.SelectedItem;
			UpdateEmptyReferencesLabels();
		}
		private void emptyReferencesSuppressCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			_dict[SelectedCriterionControl.GroupingType].EmptyReferencesSettings.Suppress = emptyReferencesSuppressCheckBox.Checked;
			UpdateEmptyReferencesLabels();
		}
		private void groupingTypeSavedSearchesCaptionTypeEditor_AutoCompleted(object sender, EventArgs e)
		{
			var value = (Int32)groupingTypeSavedSearchesCaptionTypeEditor.SelectedItem;

			groupingTypeSavedSearchesManualCaptionEditor.Visible = value == 2;

			if (value == 2) groupingTypeSavedSearchesManualCaptionEditor.Focus();
		}
		private void okButton_Click(object sender, EventArgs e)
		{
			UpdateBibliographyGroupingFromUI();
			DialogResult = DialogResult.OK;
		}
		private void showAdditionalCriteria_ExpandedChanged(object sender, EventArgs e)
		{
			if (criteriaPanel.Controls.OfType<ProgressiveDisclosureControl>().First().Expanded)
			{
				ShowAdditionalCriteria();
			}
			else
			{
				HideAdditionalCriteria();
			}
		}
		private void singleCaptionTypeEditor_AutoCompleted(object sender, EventArgs e)
		{
			var value = (Int32)singleCaptionTypeEditor.SelectedItem;

			singleManualCaptionEditor.Visible = singleRadioButton.Checked && value == 2;

			if (value == 2) singleManualCaptionEditor.Focus();
		}
		private void singleEditor_AutoCompleting(object sender, AutoCompletingEventArgs e)
		{
			switch (SelectedCriterionControl.GroupingType)
			{
				case BibliographyGroupingType.Categories:
					e.Text = e.Text.Trim();
					break;
				default:
					break;
			}
		}
		private void singleEditor_Validated(object sender, EventArgs e)
		{
			var bibliographyGrouping = _dict[SelectedCriterionControl.GroupingType];

			switch (bibliographyGrouping.GroupingType)
			{
				case BibliographyGroupingType.Groups:
				case BibliographyGroupingType.Keywords:
				case BibliographyGroupingType.Tasks:
				case BibliographyGroupingType.AuthorsOrEditorsOrInstitutions:
				case BibliographyGroupingType.Periodical:
				case BibliographyGroupingType.Publishers:
				case BibliographyGroupingType.SeriesTitle:
					bibliographyGrouping.FilterText = singleEditor.Text;
					bibliographyGrouping.FilterValue = singleEditor.SelectedItem == null ? null : ((CitaviEntity)singleEditor.SelectedItem).Id.ToString();
					break;
				case BibliographyGroupingType.Categories:
					bibliographyGrouping.FilterText = singleEditor.Text;
					bibliographyGrouping.FilterValue = singleEditor.SelectedItem == null ? null : Project.Categories.TraverseHierarchy(c => c.HasChildren, c => c.Categories).ElementAtOrDefault(singleEditor.SelectedIndex)?.Id.ToString();
					break;
				case BibliographyGroupingType.CustomField1:
				case BibliographyGroupingType.CustomField2:
				case BibliographyGroupingType.CustomField3:
				case BibliographyGroupingType.CustomField4:
				case BibliographyGroupingType.CustomField5:
				case BibliographyGroupingType.CustomField6:
				case BibliographyGroupingType.CustomField7:
				case BibliographyGroupingType.CustomField8:
				case BibliographyGroupingType.CustomField9:
				case BibliographyGroupingType.CreatedBy:
				case BibliographyGroupingType.ModifiedBy:
				case BibliographyGroupingType.YearResolved:
					bibliographyGrouping.FilterText = null;
					bibliographyGrouping.FilterValue = singleEditor.Text;
					break;
				case BibliographyGroupingType.ReferenceTypes:
					bibliographyGrouping.FilterText = null;
					bibliographyGrouping.FilterValue = singleEditor.SelectedItem == null ? ReferenceType.Unknown.ReferenceTypeId.ToString() : ((ReferenceType)singleEditor.SelectedItem).ReferenceTypeId.ToString();
					break;
				case BibliographyGroupingType.SavedSearches:
					bibliographyGrouping.FilterText = null;
					bibliographyGrouping.FilterValue = singleEditor.SelectedItem == null ? null : ((SavedSearch)singleEditor.SelectedItem).Name;
					break;
				default:
					break;
			}
		}
		private void singleModeControls_Enter(object sender, EventArgs e)
		{
			singleRadioButton.Checked = true;
		}
		[GeneratedCode("Windows Forms Designer", "2010")]
		private void InitializeComponent()
		{
			Infragistics.Win.Appearance appearance = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinTabControl.UltraTab ultraTab = new Infragistics.Win.UltraWinTabControl.UltraTab();
			Infragistics.Win.UltraWinTabControl.UltraTab ultraTab2 = new Infragistics.Win.UltraWinTabControl.UltraTab();
			Infragistics.Win.UltraWinTabControl.UltraTab ultraTab3 = new Infragistics.Win.UltraWinTabControl.UltraTab();
			defaultTabPageControl = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			allRadioButton = new RadioButton();
			emptyReferencesEditLabel = new Label();
			emptyReferencesLabel = new Label();
			emptyReferencesPositionLabel = new Label();
			emptyReferencesSuppressCheckBox = new CheckBox();
			emptyReferencesCaptionTypeEditor = new TextEditor();
			singleRadioButton = new RadioButton();
			emptyReferencesManualCaptionEditor = new TextEditor();
			singleEditor = new TextEditor();
			emptyReferencesPositionEditor = new TextEditor();
			emptyReferencesCaptionLabel = new Label();
			singleCaptionLabel = new Label();
			singleCaptionTypeEditor = new TextEditor();
			singleManualCaptionEditor = new TextEditor();
			singleSuppressCheckBox = new CheckBox();
			groupingTypeCaptionTabPageControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			groupingTypeCaptionCaptionLabel = new Label();
			groupingTypeCaptionCaptionEditor = new TextEditor();
			groupingTypeSavedSearchTabPageControl = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			groupingTypeSavedSearchesCaptionLabel = new Label();
			groupingTypeSavedSearchesCaptionTypeEditor = new TextEditor();
			groupingTypeSavedSearchesManualCaptionEditor = new TextEditor();
			groupingTypeSavedSearchesSingleLabel = new Label();
			groupingTypeSavedSearchesSuppressCheckBox = new CheckBox();
			groupingTypeSavedSearchesSingleEditor = new TextEditor();
			paddingPanel = new Panel();
			contentPanel = new Panel();
			mainSplitContainer = new SplitContainer();
			criteriaPanel = new Panel();
			criteriaLabel = new Label();
			linePanel = new Panel();
			contentLabel = new Label();
			mainTabControl = new TabControl();
			ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
			cancelledButton = new Button();
			okButton = new Button();
			helpBox = new CitaviHelpBox();
			redrawPanel = new Panel();
			redrawPanel_Fill_Panel = new Panel();
			sortDirectionEditor = new TextEditor();
			sortDirectionLabel = new Label();
			defaultTabPageControl.SuspendLayout();
			groupingTypeCaptionTabPageControl1.SuspendLayout();
			groupingTypeSavedSearchTabPageControl.SuspendLayout();
			paddingPanel.SuspendLayout();
			contentPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)mainSplitContainer).BeginInit();
			mainSplitContainer.Panel1.SuspendLayout();
			mainSplitContainer.Panel2.SuspendLayout();
			mainSplitContainer.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)mainTabControl).BeginInit();
			mainTabControl.SuspendLayout();
			redrawPanel.SuspendLayout();
			redrawPanel_Fill_Panel.SuspendLayout();
			SuspendLayout();
			// 
			// defaultTabPageControl
			// 
			defaultTabPageControl.Controls.Add(allRadioButton);
			defaultTabPageControl.Controls.Add(emptyReferencesEditLabel);
			defaultTabPageControl.Controls.Add(emptyReferencesLabel);
			defaultTabPageControl.Controls.Add(sortDirectionLabel);
			defaultTabPageControl.Controls.Add(emptyReferencesPositionLabel);
			defaultTabPageControl.Controls.Add(emptyReferencesSuppressCheckBox);
			defaultTabPageControl.Controls.Add(emptyReferencesCaptionTypeEditor);
			defaultTabPageControl.Controls.Add(singleRadioButton);
			defaultTabPageControl.Controls.Add(emptyReferencesManualCaptionEditor);
			defaultTabPageControl.Controls.Add(singleEditor);
			defaultTabPageControl.Controls.Add(sortDirectionEditor);
			defaultTabPageControl.Controls.Add(emptyReferencesPositionEditor);
			defaultTabPageControl.Controls.Add(emptyReferencesCaptionLabel);
			defaultTabPageControl.Controls.Add(singleCaptionLabel);
			defaultTabPageControl.Controls.Add(singleCaptionTypeEditor);
			defaultTabPageControl.Controls.Add(singleManualCaptionEditor);
			defaultTabPageControl.Controls.Add(singleSuppressCheckBox);
			defaultTabPageControl.Location = new Point(0, 0);
			defaultTabPageControl.Name = "defaultTabPageControl";
			defaultTabPageControl.Padding = new Padding(0, 0, 10, 0);
			defaultTabPageControl.Size = new Size(410, 371);
			// 
			// allRadioButton
			// 
			allRadioButton.AutoSize = true;
			allRadioButton.Location = new Point(0, 0);
			allRadioButton.Name = "allRadioButton";
			allRadioButton.Size = new Size(234, 19);
			allRadioButton.TabIndex = 0;
			allRadioButton.TabStop = true;
			allRadioButton.Text = "Alle Gruppen mit ihren jeweiligen Titeln";
			allRadioButton.UseVisualStyleBackColor = true;
			allRadioButton.CheckedChanged += allSingleRadioButton_CheckedChanged;
			// 
			// emptyReferencesEditLabel
			// 
			emptyReferencesEditLabel.Location = new Point(236, 65);
			emptyReferencesEditLabel.Name = "emptyReferencesEditLabel";
			emptyReferencesEditLabel.Size = new Size(63, 15);
			emptyReferencesEditLabel.Style = LabelStyle.Hyperlink;
			emptyReferencesEditLabel.TabIndex = 4;
			emptyReferencesEditLabel.TabStop = true;
			emptyReferencesEditLabel.Text = "Edit";
			emptyReferencesEditLabel.LinkClicked += emptyReferencesEditLabel_LinkClicked;
			// 
			// emptyReferencesLabel
			// 
			emptyReferencesLabel.Location = new Point(21, 65);
			emptyReferencesLabel.Name = "emptyReferencesLabel";
			emptyReferencesLabel.Size = new Size(199, 15);
			emptyReferencesLabel.TabIndex = 3;
			emptyReferencesLabel.Text = "Behandlung von Titeln ohne Gruppe";
			// 
			// emptyReferencesPositionLabel
			// 
			emptyReferencesPositionLabel.Location = new Point(35, 98);
			emptyReferencesPositionLabel.Name = "emptyReferencesPositionLabel";
			emptyReferencesPositionLabel.Size = new Size(53, 15);
			emptyReferencesPositionLabel.TabIndex = 5;
			emptyReferencesPositionLabel.Text = "Position:";
			// 
			// emptyReferencesSuppressCheckBox
			// 
			emptyReferencesSuppressCheckBox.AutoSize = true;
			emptyReferencesSuppressCheckBox.Location = new Point(124, 145);
			emptyReferencesSuppressCheckBox.Name = "emptyReferencesSuppressCheckBox";
			emptyReferencesSuppressCheckBox.Size = new Size(245, 19);
			emptyReferencesSuppressCheckBox.TabIndex = 10;
			emptyReferencesSuppressCheckBox.Text = "Titel im Literaturverzeichnis unterdrücken";
			emptyReferencesSuppressCheckBox.UseVisualStyleBackColor = true;
			emptyReferencesSuppressCheckBox.CheckedChanged += emptyReferencesSuppressCheckBox_CheckedChanged;
			// 
			// emptyReferencesCaptionTypeEditor
			// 
			emptyReferencesCaptionTypeEditor.AllowCut = false;
			emptyReferencesCaptionTypeEditor.AllowPaste = false;
			emptyReferencesCaptionTypeEditor.AllowUndo = false;
			emptyReferencesCaptionTypeEditor.Cursor = Cursors.Arrow;
			emptyReferencesCaptionTypeEditor.DropDownStyle = DropDownStyle.DropDownList;
			emptyReferencesCaptionTypeEditor.Location = new Point(124, 115);
			emptyReferencesCaptionTypeEditor.Name = "emptyReferencesCaptionTypeEditor";
			emptyReferencesCaptionTypeEditor.ReadOnly = true;
			emptyReferencesCaptionTypeEditor.SelectionMode = SelectionMode.One;
			emptyReferencesCaptionTypeEditor.Size = new Size(110, 21);
			emptyReferencesCaptionTypeEditor.TabIndex = 8;
			emptyReferencesCaptionTypeEditor.AutoCompleted += emptyReferencesCaptionTypeEditor_AutoCompleted;
			// 
			// singleRadioButton
			// 
			singleRadioButton.AutoSize = true;
			singleRadioButton.Location = new Point(0, 185);
			singleRadioButton.Name = "singleRadioButton";
			singleRadioButton.Size = new Size(140, 19);
			singleRadioButton.TabIndex = 11;
			singleRadioButton.TabStop = true;
			singleRadioButton.Text = "Titel in dieser Gruppe:";
			singleRadioButton.UseVisualStyleBackColor = true;
			singleRadioButton.CheckedChanged += allSingleRadioButton_CheckedChanged;
			// 
			// emptyReferencesManualCaptionEditor
			// 
			emptyReferencesManualCaptionEditor.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			emptyReferencesManualCaptionEditor.Location = new Point(239, 115);
			emptyReferencesManualCaptionEditor.Name = "emptyReferencesManualCaptionEditor";
			emptyReferencesManualCaptionEditor.Size = new Size(171, 21);
			emptyReferencesManualCaptionEditor.TabIndex = 9;
			emptyReferencesManualCaptionEditor.Visible = false;
			emptyReferencesManualCaptionEditor.Validated += emptyReferencesManualCaptionEditor_Validated;
			// 
			// singleEditor
			// 
			singleEditor.AllowUndo = false;
			singleEditor.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			singleEditor.DropDownAutoWidth = false;
			singleEditor.DropDownStyle = DropDownStyle.DropDown;
			singleEditor.Location = new Point(21, 210);
			singleEditor.Name = "singleEditor";
			singleEditor.Size = new Size(389, 21);
			singleEditor.TabIndex = 12;
			singleEditor.AutoCompleting += singleEditor_AutoCompleting;
			singleEditor.Enter += singleModeControls_Enter;
			singleEditor.Validated += singleEditor_Validated;
			// 
			// emptyReferencesPositionEditor
			// 
			emptyReferencesPositionEditor.AllowCut = false;
			emptyReferencesPositionEditor.AllowPaste = false;
			emptyReferencesPositionEditor.AllowUndo = false;
			emptyReferencesPositionEditor.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			emptyReferencesPositionEditor.Cursor = Cursors.Arrow;
			emptyReferencesPositionEditor.DropDownStyle = DropDownStyle.DropDownList;
			emptyReferencesPositionEditor.Location = new Point(124, 95);
			emptyReferencesPositionEditor.Name = "emptyReferencesPositionEditor";
			emptyReferencesPositionEditor.ReadOnly = true;
			emptyReferencesPositionEditor.SelectionMode = SelectionMode.One;
			emptyReferencesPositionEditor.Size = new Size(286, 21);
			emptyReferencesPositionEditor.TabIndex = 6;
			emptyReferencesPositionEditor.AutoCompleted += emptyReferencesPositionEditor_AutoCompleted;
			// 
			// emptyReferencesCaptionLabel
			// 
			emptyReferencesCaptionLabel.Location = new Point(35, 118);
			emptyReferencesCaptionLabel.Name = "emptyReferencesCaptionLabel";
			emptyReferencesCaptionLabel.Size = new Size(68, 15);
			emptyReferencesCaptionLabel.TabIndex = 7;
			emptyReferencesCaptionLabel.Text = "Überschrift:";
			// 
			// singleCaptionLabel
			// 
			singleCaptionLabel.Location = new Point(21, 248);
			singleCaptionLabel.Name = "singleCaptionLabel";
			singleCaptionLabel.Size = new Size(68, 15);
			singleCaptionLabel.TabIndex = 13;
			singleCaptionLabel.Text = "Überschrift:";
			singleCaptionLabel.Visible = false;
			// 
			// singleCaptionTypeEditor
			// 
			singleCaptionTypeEditor.AllowCut = false;
			singleCaptionTypeEditor.AllowPaste = false;
			singleCaptionTypeEditor.AllowUndo = false;
			singleCaptionTypeEditor.Cursor = Cursors.Arrow;
			singleCaptionTypeEditor.DropDownStyle = DropDownStyle.DropDownList;
			singleCaptionTypeEditor.Location = new Point(110, 245);
			singleCaptionTypeEditor.Name = "singleCaptionTypeEditor";
			singleCaptionTypeEditor.ReadOnly = true;
			singleCaptionTypeEditor.SelectionMode = SelectionMode.One;
			singleCaptionTypeEditor.Size = new Size(100, 21);
			singleCaptionTypeEditor.TabIndex = 14;
			singleCaptionTypeEditor.Visible = false;
			singleCaptionTypeEditor.AutoCompleted += singleCaptionTypeEditor_AutoCompleted;
			// 
			// singleManualCaptionEditor
			// 
			singleManualCaptionEditor.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			singleManualCaptionEditor.Location = new Point(215, 245);
			singleManualCaptionEditor.Name = "singleManualCaptionEditor";
			singleManualCaptionEditor.Size = new Size(195, 21);
			singleManualCaptionEditor.TabIndex = 15;
			singleManualCaptionEditor.Visible = false;
			// 
			// singleSuppressCheckBox
			// 
			singleSuppressCheckBox.AutoSize = true;
			singleSuppressCheckBox.Location = new Point(110, 275);
			singleSuppressCheckBox.Name = "singleSuppressCheckBox";
			singleSuppressCheckBox.Size = new Size(245, 19);
			singleSuppressCheckBox.TabIndex = 16;
			singleSuppressCheckBox.Text = "Titel im Literaturverzeichnis unterdrücken";
			singleSuppressCheckBox.UseVisualStyleBackColor = true;
			singleSuppressCheckBox.Visible = false;
			// 
			// groupingTypeCaptionTabPageControl1
			// 
			groupingTypeCaptionTabPageControl1.Controls.Add(groupingTypeCaptionCaptionLabel);
			groupingTypeCaptionTabPageControl1.Controls.Add(groupingTypeCaptionCaptionEditor);
			groupingTypeCaptionTabPageControl1.Location = new Point(-10000, -10000);
			groupingTypeCaptionTabPageControl1.Name = "groupingTypeCaptionTabPageControl1";
			groupingTypeCaptionTabPageControl1.Size = new Size(410, 371);
			// 
			// groupingTypeCaptionCaptionLabel
			// 
			groupingTypeCaptionCaptionLabel.Location = new Point(0, 0);
			groupingTypeCaptionCaptionLabel.Name = "groupingTypeCaptionCaptionLabel";
			groupingTypeCaptionCaptionLabel.Size = new Size(65, 15);
			groupingTypeCaptionCaptionLabel.TabIndex = 0;
			groupingTypeCaptionCaptionLabel.Text = "Überschrift";
			// 
			// groupingTypeCaptionCaptionEditor
			// 
			groupingTypeCaptionCaptionEditor.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			groupingTypeCaptionCaptionEditor.EnterBehavior = TextEditorEnterBehavior.Accept;
			groupingTypeCaptionCaptionEditor.Location = new Point(0, 25);
			groupingTypeCaptionCaptionEditor.Name = "groupingTypeCaptionCaptionEditor";
			groupingTypeCaptionCaptionEditor.Size = new Size(410, 21);
			groupingTypeCaptionCaptionEditor.TabIndex = 1;
			// 
			// groupingTypeSavedSearchTabPageControl
			// 
			groupingTypeSavedSearchTabPageControl.Controls.Add(groupingTypeSavedSearchesCaptionLabel);
			groupingTypeSavedSearchTabPageControl.Controls.Add(groupingTypeSavedSearchesCaptionTypeEditor);
			groupingTypeSavedSearchTabPageControl.Controls.Add(groupingTypeSavedSearchesManualCaptionEditor);
			groupingTypeSavedSearchTabPageControl.Controls.Add(groupingTypeSavedSearchesSingleLabel);
			groupingTypeSavedSearchTabPageControl.Controls.Add(groupingTypeSavedSearchesSuppressCheckBox);
			groupingTypeSavedSearchTabPageControl.Controls.Add(groupingTypeSavedSearchesSingleEditor);
			groupingTypeSavedSearchTabPageControl.Location = new Point(-10000, -10000);
			groupingTypeSavedSearchTabPageControl.Name = "groupingTypeSavedSearchTabPageControl";
			groupingTypeSavedSearchTabPageControl.Size = new Size(410, 371);
			// 
			// groupingTypeSavedSearchesCaptionLabel
			// 
			groupingTypeSavedSearchesCaptionLabel.Location = new Point(0, 63);
			groupingTypeSavedSearchesCaptionLabel.Name = "groupingTypeSavedSearchesCaptionLabel";
			groupingTypeSavedSearchesCaptionLabel.Size = new Size(68, 15);
			groupingTypeSavedSearchesCaptionLabel.TabIndex = 2;
			groupingTypeSavedSearchesCaptionLabel.Text = "Überschrift:";
			// 
			// groupingTypeSavedSearchesCaptionTypeEditor
			// 
			groupingTypeSavedSearchesCaptionTypeEditor.AllowCut = false;
			groupingTypeSavedSearchesCaptionTypeEditor.AllowPaste = false;
			groupingTypeSavedSearchesCaptionTypeEditor.AllowUndo = false;
			groupingTypeSavedSearchesCaptionTypeEditor.Cursor = Cursors.Arrow;
			groupingTypeSavedSearchesCaptionTypeEditor.DropDownStyle = DropDownStyle.DropDownList;
			groupingTypeSavedSearchesCaptionTypeEditor.Location = new Point(100, 60);
			groupingTypeSavedSearchesCaptionTypeEditor.Name = "groupingTypeSavedSearchesCaptionTypeEditor";
			groupingTypeSavedSearchesCaptionTypeEditor.ReadOnly = true;
			groupingTypeSavedSearchesCaptionTypeEditor.SelectionMode = SelectionMode.One;
			groupingTypeSavedSearchesCaptionTypeEditor.Size = new Size(110, 21);
			groupingTypeSavedSearchesCaptionTypeEditor.TabIndex = 3;
			groupingTypeSavedSearchesCaptionTypeEditor.AutoCompleted += groupingTypeSavedSearchesCaptionTypeEditor_AutoCompleted;
			// 
			// groupingTypeSavedSearchesManualCaptionEditor
			// 
			groupingTypeSavedSearchesManualCaptionEditor.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			groupingTypeSavedSearchesManualCaptionEditor.Location = new Point(215, 60);
			groupingTypeSavedSearchesManualCaptionEditor.Name = "groupingTypeSavedSearchesManualCaptionEditor";
			groupingTypeSavedSearchesManualCaptionEditor.Size = new Size(195, 21);
			groupingTypeSavedSearchesManualCaptionEditor.TabIndex = 4;
			// 
			// groupingTypeSavedSearchesSingleLabel
			// 
			groupingTypeSavedSearchesSingleLabel.Location = new Point(0, 0);
			groupingTypeSavedSearchesSingleLabel.Name = "groupingTypeSavedSearchesSingleLabel";
			groupingTypeSavedSearchesSingleLabel.Size = new Size(192, 15);
			groupingTypeSavedSearchesSingleLabel.TabIndex = 0;
			groupingTypeSavedSearchesSingleLabel.Text = "Titel in dieser gespeicherten Suche:";
			// 
			// groupingTypeSavedSearchesSuppressCheckBox
			// 
			groupingTypeSavedSearchesSuppressCheckBox.AutoSize = true;
			groupingTypeSavedSearchesSuppressCheckBox.Location = new Point(100, 95);
			groupingTypeSavedSearchesSuppressCheckBox.Name = "groupingTypeSavedSearchesSuppressCheckBox";
			groupingTypeSavedSearchesSuppressCheckBox.Size = new Size(245, 19);
			groupingTypeSavedSearchesSuppressCheckBox.TabIndex = 5;
			groupingTypeSavedSearchesSuppressCheckBox.Text = "Titel im Literaturverzeichnis unterdrücken";
			groupingTypeSavedSearchesSuppressCheckBox.UseVisualStyleBackColor = true;
			// 
			// groupingTypeSavedSearchesSingleEditor
			// 
			groupingTypeSavedSearchesSingleEditor.AllowUndo = false;
			groupingTypeSavedSearchesSingleEditor.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			groupingTypeSavedSearchesSingleEditor.DropDownStyle = DropDownStyle.DropDown;
			groupingTypeSavedSearchesSingleEditor.Location = new Point(0, 25);
			groupingTypeSavedSearchesSingleEditor.Name = "groupingTypeSavedSearchesSingleEditor";
			groupingTypeSavedSearchesSingleEditor.Size = new Size(410, 21);
			groupingTypeSavedSearchesSingleEditor.TabIndex = 1;
			// 
			// paddingPanel
			// 
			paddingPanel.Controls.Add(contentPanel);
			paddingPanel.Dock = DockStyle.Fill;
			paddingPanel.Location = new Point(0, 0);
			paddingPanel.Margin = new Padding(0);
			paddingPanel.Name = "paddingPanel";
			paddingPanel.Padding = new Padding(20, 20, 20, 10);
			paddingPanel.Size = new Size(684, 511);
			paddingPanel.TabIndex = 0;
			// 
			// contentPanel
			// 
			contentPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			contentPanel.Controls.Add(mainSplitContainer);
			contentPanel.Controls.Add(cancelledButton);
			contentPanel.Controls.Add(okButton);
			contentPanel.Location = new Point(20, 20);
			contentPanel.Margin = new Padding(0);
			contentPanel.Name = "contentPanel";
			contentPanel.Padding = new Padding(0, 0, 0, 60);
			contentPanel.Size = new Size(644, 481);
			contentPanel.TabIndex = 0;
			// 
			// mainSplitContainer
			// 
			mainSplitContainer.Dock = DockStyle.Fill;
			mainSplitContainer.IsSplitterFixed = true;
			mainSplitContainer.Location = new Point(0, 0);
			mainSplitContainer.Margin = new Padding(0);
			mainSplitContainer.Name = "mainSplitContainer";
			// 
			// mainSplitContainer.Panel1
			// 
			mainSplitContainer.Panel1.Controls.Add(criteriaPanel);
			mainSplitContainer.Panel1.Controls.Add(criteriaLabel);
			mainSplitContainer.Panel1.Controls.Add(linePanel);
			mainSplitContainer.Panel1.Padding = new Padding(0, 50, 5, 0);
			// 
			// mainSplitContainer.Panel2
			// 
			mainSplitContainer.Panel2.Controls.Add(contentLabel);
			mainSplitContainer.Panel2.Controls.Add(mainTabControl);
			mainSplitContainer.Panel2.Padding = new Padding(0, 50, 0, 0);
			mainSplitContainer.Size = new Size(644, 421);
			mainSplitContainer.SplitterDistance = 214;
			mainSplitContainer.SplitterWidth = 20;
			mainSplitContainer.TabIndex = 0;
			mainSplitContainer.TabStop = false;
			// 
			// criteriaPanel
			// 
			criteriaPanel.AutoScroll = true;
			criteriaPanel.AutoScrollMargin = new Size(0, 5);
			criteriaPanel.Dock = DockStyle.Fill;
			criteriaPanel.Location = new Point(0, 50);
			criteriaPanel.Name = "criteriaPanel";
			criteriaPanel.Size = new Size(209, 371);
			criteriaPanel.TabIndex = 0;
			// 
			// criteriaLabel
			// 
			criteriaLabel.Location = new Point(0, 0);
			criteriaLabel.Name = "criteriaLabel";
			criteriaLabel.Size = new Size(65, 19);
			criteriaLabel.Style = LabelStyle.HeadingH2;
			criteriaLabel.TabIndex = 0;
			criteriaLabel.Text = "Kriterium";
			// 
			// linePanel
			// 
			linePanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
			linePanel.BackColor = SystemColors.ControlDarkDark;
			linePanel.Location = new Point(212, 0);
			linePanel.Name = "linePanel";
			linePanel.Size = new Size(1, 421);
			linePanel.TabIndex = 9;
			// 
			// contentLabel
			// 
			contentLabel.Location = new Point(0, 0);
			contentLabel.Name = "contentLabel";
			contentLabel.Size = new Size(44, 19);
			contentLabel.Style = LabelStyle.HeadingH2;
			contentLabel.TabIndex = 0;
			contentLabel.Text = "Inhalt";
			// 
			// mainTabControl
			// 
			appearance.BackColor = Color.White;
			mainTabControl.Appearance = appearance;
			appearance2.BackColor = Color.White;
			appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.None;
			mainTabControl.ClientAreaAppearance = appearance2;
			mainTabControl.Controls.Add(ultraTabSharedControlsPage1);
			mainTabControl.Controls.Add(defaultTabPageControl);
			mainTabControl.Controls.Add(groupingTypeCaptionTabPageControl1);
			mainTabControl.Controls.Add(groupingTypeSavedSearchTabPageControl);
			mainTabControl.Dock = DockStyle.Fill;
			mainTabControl.InterRowSpacing = new Infragistics.Win.DefaultableInteger(0);
			mainTabControl.InterTabSpacing = new Infragistics.Win.DefaultableInteger(0);
			mainTabControl.Location = new Point(0, 50);
			mainTabControl.Name = "mainTabControl";
			appearance3.BackColor = Color.White;
			appearance3.BackGradientStyle = Infragistics.Win.GradientStyle.None;
			appearance3.ForeColor = Color.Black;
			mainTabControl.SelectedTabAppearance = appearance3;
			mainTabControl.SharedControlsPage = ultraTabSharedControlsPage1;
			mainTabControl.ShowTabListButton = Infragistics.Win.DefaultableBoolean.False;
			mainTabControl.Size = new Size(410, 371);
			mainTabControl.SpaceAfterTabs = new Infragistics.Win.DefaultableInteger(0);
			mainTabControl.SpaceBeforeTabs = new Infragistics.Win.DefaultableInteger(0);
			mainTabControl.Style = Infragistics.Win.UltraWinTabControl.UltraTabControlStyle.Wizard;
			mainTabControl.TabButtonStyle = Infragistics.Win.UIElementButtonStyle.FormCaptionAreaButtonUltra;
			appearance4.BackColor = Color.White;
			appearance4.BackGradientStyle = Infragistics.Win.GradientStyle.None;
			mainTabControl.TabHeaderAreaAppearance = appearance4;
			mainTabControl.TabIndex = 0;
			ultraTab.Key = "General";
			ultraTab.TabPage = defaultTabPageControl;
			ultraTab.Text = "";
			ultraTab2.Key = "Caption";
			ultraTab2.TabPage = groupingTypeCaptionTabPageControl1;
			ultraTab2.Text = "tab1";
			ultraTab3.Key = "SavedSearch";
			ultraTab3.TabPage = groupingTypeSavedSearchTabPageControl;
			ultraTab3.Text = "tab2";
			mainTabControl.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] { ultraTab, ultraTab2, ultraTab3 });
			// 
			// ultraTabSharedControlsPage1
			// 
			ultraTabSharedControlsPage1.Location = new Point(-10000, -10000);
			ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
			ultraTabSharedControlsPage1.Size = new Size(410, 371);
			// 
			// cancelledButton
			// 
			cancelledButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			cancelledButton.DialogResult = DialogResult.Cancel;
			cancelledButton.Location = new Point(559, 458);
			cancelledButton.Margin = new Padding(10, 0, 20, 10);
			cancelledButton.Name = "cancelledButton";
			cancelledButton.Size = new Size(85, 23);
			cancelledButton.TabIndex = 2;
			cancelledButton.Text = "Cancel";
			// 
			// okButton
			// 
			okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			okButton.Location = new Point(458, 458);
			okButton.Margin = new Padding(0, 10, 6, 10);
			okButton.Name = "okButton";
			okButton.Size = new Size(85, 23);
			okButton.TabIndex = 1;
			okButton.Text = "OK";
			okButton.Click += okButton_Click;
			// 
			// helpBox
			// 
			helpBox.Dock = DockStyle.Right;
			helpBox.Location = new Point(684, 0);
			helpBox.Margin = new Padding(0);
			helpBox.Name = "helpBox";
			helpBox.Size = new Size(200, 511);
			helpBox.TabIndex = 1;
			helpBox.Text = "citaviHelpBox1";
			// 
			// redrawPanel
			// 
			redrawPanel.Controls.Add(redrawPanel_Fill_Panel);
			redrawPanel.Cursor = Cursors.Default;
			redrawPanel.Dock = DockStyle.Fill;
			redrawPanel.Location = new Point(0, 0);
			redrawPanel.Name = "redrawPanel";
			redrawPanel.Size = new Size(884, 511);
			redrawPanel.TabIndex = 0;
			// 
			// redrawPanel_Fill_Panel
			// 
			redrawPanel_Fill_Panel.Controls.Add(paddingPanel);
			redrawPanel_Fill_Panel.Controls.Add(helpBox);
			redrawPanel_Fill_Panel.Cursor = Cursors.Default;
			redrawPanel_Fill_Panel.Dock = DockStyle.Fill;
			redrawPanel_Fill_Panel.Location = new Point(0, 0);
			redrawPanel_Fill_Panel.Name = "redrawPanel_Fill_Panel";
			redrawPanel_Fill_Panel.Size = new Size(884, 511);
			redrawPanel_Fill_Panel.TabIndex = 0;
			// 
			// sortDirectionEditor
			// 
			sortDirectionEditor.AllowCut = false;
			sortDirectionEditor.AllowPaste = false;
			sortDirectionEditor.AllowUndo = false;
			sortDirectionEditor.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			sortDirectionEditor.Cursor = Cursors.Arrow;
			sortDirectionEditor.DropDownStyle = DropDownStyle.DropDownList;
			sortDirectionEditor.Location = new Point(124, 30);
			sortDirectionEditor.Name = "sortDirectionEditor";
			sortDirectionEditor.ReadOnly = true;
			sortDirectionEditor.SelectionMode = SelectionMode.One;
			sortDirectionEditor.Size = new Size(286, 21);
			sortDirectionEditor.TabIndex = 2;
			// 
			// sortDirectionLabel
			// 
			sortDirectionLabel.Location = new Point(21, 33);
			sortDirectionLabel.Name = "sortDirectionLabel";
			sortDirectionLabel.Size = new Size(65, 15);
			sortDirectionLabel.TabIndex = 1;
			sortDirectionLabel.Text = "Sortierung:";
			// 
			// BibliographyGroupingForm
			// 
			AcceptButton = okButton;
			CancelButton = cancelledButton;
			ClientSize = new Size(884, 511);
			Controls.Add(redrawPanel);
			HasDynamicHelpContext = true;
			MaximizeBox = false;
			MinimumSize = new Size(900, 550);
			Name = "BibliographyGroupingForm";
			Text = "Gruppierung";
			defaultTabPageControl.ResumeLayout(false);
			defaultTabPageControl.PerformLayout();
			groupingTypeCaptionTabPageControl1.ResumeLayout(false);
			groupingTypeCaptionTabPageControl1.PerformLayout();
			groupingTypeSavedSearchTabPageControl.ResumeLayout(false);
			groupingTypeSavedSearchTabPageControl.PerformLayout();
			paddingPanel.ResumeLayout(false);
			contentPanel.ResumeLayout(false);
			mainSplitContainer.Panel1.ResumeLayout(false);
			mainSplitContainer.Panel1.PerformLayout();
			mainSplitContainer.Panel2.ResumeLayout(false);
			mainSplitContainer.Panel2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)mainSplitContainer).EndInit();
			mainSplitContainer.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)mainTabControl).EndInit();
			mainTabControl.ResumeLayout(false);
			redrawPanel.ResumeLayout(false);
			redrawPanel_Fill_Panel.ResumeLayout(false);
			ResumeLayout(false);
		}
		

	}
}
