/*
 * Backs a form that edits the additional fields of one Reference. Each known property id maps to a
 * fixed editor control, and extra label/editor pairs can be created at run time and kept in
 * _lostFields. The constructor stores the reference and marks every editor as needing a refresh.
 * OnLoad then calls ObserveReference(true) and ObserveProject(true), runs Reset and notifies
 * add-ons. Dispose calls both with false, so the two calls are paired across the form's lifetime.
 * Project custom-field settings, user settings, color scheme changes, resizing and the Escape key
 * each update the shown controls.
 */
using Infragistics.Win.UltraWinToolbars;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Shell.Controls.Help;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using ZenlaNia.Logging;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell
{
	public partial class AdditionalFieldsForm :  ProjectShellForm, ICitaviEntityDataForm
	{
		#region Fields

		/// <summary>
		/// Label/editor pairs created by AddLabelAndEditorPair; GetControlForProperty searches this
		/// list when a property id has no fixed editor.
		/// </summary>
		private List<ReferencePropertyLabelEditorPair> _lostFields = new List<ReferencePropertyLabelEditorPair>();
		/// <summary>
		/// Descriptors kept next to _lostFields; it starts empty and nothing here adds to it.
		/// </summary>
		private List<ReferencePropertyDescriptor> _lostFieldProperties = new List<ReferencePropertyDescriptor>();
		/// <summary>
		/// These pending flags start as true, so every named editor counts as needing a refresh
		/// until something clears its flag.
		/// </summary>
		private bool _refreshPeriodicalEditorPending = true;
		private bool _refreshAuthorsEditorPending = true;
		private bool _refreshCollaboratorsEditorPending = true;
		private bool _refreshEditorsEditorPending = true;
		private bool _refreshOrganizationsEditorPending = true;
		private bool _refreshTranslatorsEditorPending = true;
		private bool _refreshPublishersEditorPending = true;
		private bool _refreshSeriesTitleEditorPending = true;
		/// <summary>
		/// One slot per custom field, CustomField1 to CustomField9. The array initializer leaves
		/// all nine false, and the constructor then sets each one to true.
		/// </summary>
		private bool[] _customFieldEditorNeedsRefresh = new bool[9];
		private bool _refreshOthersInvolvedEditorPending = true;
		/// <summary>
		/// Starts false; nothing here changes it.
		/// </summary>
		private bool _eventsSuspended = false;

		private System.ComponentModel.IContainer components = null;

		#endregion //Fields

		#region Controls

		private System.Windows.Forms.Panel paddingPanel;
		private System.Windows.Forms.Panel contentPanel;
		private CitaviHelpBox helpBox;
		private ZenlaNia.Controls.Label othersInvolvedLabel;
		private ZenlaNia.Controls.TextEditor othersInvolvedEditor;
		private ZenlaNia.Controls.Label pageCountLabel;
		private ZenlaNia.Controls.Label priceLabel;
		private ZenlaNia.Controls.Label additionsLabel;
		private ZenlaNia.Controls.Label languageLabel;
		private ZenlaNia.Controls.Label originalPublicationLabel;
		private ZenlaNia.Controls.TextEditor pageCountEditor;
		private ZenlaNia.Controls.TextEditor priceEditor;
		private ZenlaNia.Controls.TextEditor additionsEditor;
		private ZenlaNia.Controls.TextEditor languageEditor;
		private ZenlaNia.Controls.TextEditor originalPublicationEditor;
		private ZenlaNia.Controls.CheckBox othersInvolvedCheckBox;
		private ZenlaNia.Controls.Label showOnReferenceTabLabel;
		private ZenlaNia.Controls.Label originalCheckedByLabel;
		private ZenlaNia.Controls.Label customField4Label;
		private ZenlaNia.Controls.Label translatedTitleLabel;
		private ZenlaNia.Controls.Label modifiedByLabel;
		private ZenlaNia.Controls.Label customField3Label;
		private ZenlaNia.Controls.Label uniformTitleLabel;
		private ZenlaNia.Controls.Label createdByLabel;
		private ZenlaNia.Controls.Label customField2Label;
		private ZenlaNia.Controls.Label parallelTitleLabel;
		private ZenlaNia.Controls.Label sourceOfBibliographicInformationLabel;
		private ZenlaNia.Controls.Label customField1Label;
		private ZenlaNia.Controls.Label titleInOtherLanguagesLabel;
		private ZenlaNia.Controls.TextEditor originalCheckedByEditor;
		private ZenlaNia.Controls.TextEditor customField4Editor;
		private ZenlaNia.Controls.TextEditor translatedTitleEditor;
		private ZenlaNia.Controls.TextEditor modifiedByEditor;
		private ZenlaNia.Controls.TextEditor customField3Editor;
		private ZenlaNia.Controls.TextEditor uniformTitleEditor;
		private ZenlaNia.Controls.TextEditor createdByEditor;
		private ZenlaNia.Controls.TextEditor customField2Editor;
		private ZenlaNia.Controls.TextEditor parallelTitleEditor;
		private ZenlaNia.Controls.TextEditor sourceOfBibliographicInformationEditor;
		private ZenlaNia.Controls.TextEditor customField1Editor;
		private ZenlaNia.Controls.TextEditor titleInOtherLanguagesEditor;
		private ZenlaNia.Controls.CheckBox originalCheckedByCheckBox;
		private ZenlaNia.Controls.CheckBox modifiedByCheckBox;
		private ZenlaNia.Controls.CheckBox createdByCheckBox;
		private ZenlaNia.Controls.CheckBox sourceOfBibliographicInformationCheckBox;
		private ZenlaNia.Controls.CheckBox customField4CheckBox;
		private ZenlaNia.Controls.CheckBox customField3CheckBox;
		private ZenlaNia.Controls.CheckBox customField2CheckBox;
		private ZenlaNia.Controls.CheckBox customField1CheckBox;
		private ZenlaNia.Controls.CheckBox translatedTitleCheckBox;
		private ZenlaNia.Controls.CheckBox uniformTitleCheckBox;
		private ZenlaNia.Controls.CheckBox parallelTitleCheckBox;
		private ZenlaNia.Controls.CheckBox titleInOtherLanguagesCheckBox;
		private ZenlaNia.Controls.CheckBox pageCountCheckBox;
		private ZenlaNia.Controls.CheckBox priceCheckBox;
		private ZenlaNia.Controls.CheckBox additionsCheckBox;
		private ZenlaNia.Controls.CheckBox languageCheckBox;
		private ZenlaNia.Controls.CheckBox originalPublicationCheckBox;
		private ZenlaNia.Controls.CheckBox customField9CheckBox;
		private ZenlaNia.Controls.CheckBox customField8CheckBox;
		private ZenlaNia.Controls.CheckBox customField7CheckBox;
		private ZenlaNia.Controls.CheckBox customField6CheckBox;
		private ZenlaNia.Controls.CheckBox customField5CheckBox;
		private ZenlaNia.Controls.Label customField9Label;
		private ZenlaNia.Controls.Label customField8Label;
		private ZenlaNia.Controls.Label customField7Label;
		private ZenlaNia.Controls.Label customField6Label;
		private ZenlaNia.Controls.Label customField5Label;
		private ZenlaNia.Controls.TextEditor customField9Editor;
		private ZenlaNia.Controls.TextEditor customField8Editor;
		private ZenlaNia.Controls.TextEditor customField7Editor;
		private ZenlaNia.Controls.TextEditor customField6Editor;
		private ZenlaNia.Controls.TextEditor customField5Editor;
		private ZenlaNia.Controls.Label titleLabel;
		private ZenlaNia.Controls.Label referenceLabel;
		private System.Windows.Forms.PictureBox showOnReferenceTabPictureBox;
		private System.Windows.Forms.Panel scrollPanel;
		private ZenlaNia.Controls.CheckBox autoShowFieldsWithValuesCheckBox;
		private ZenlaNia.Controls.TextEditor lostFieldsExplanationEditor;
		private ZenlaNia.Controls.CheckBox notesCheckBox;
		private ZenlaNia.Controls.Label notesLabel;
		private ZenlaNia.Controls.TextEditor notesEditor;
		private ZenlaNia.Controls.CheckBox pubMedIdCheckBox;
		private ZenlaNia.Controls.Label pubMedIdLabel;
		private ZenlaNia.Controls.TextEditor pubMedIdEditor;
		private ZenlaNia.Controls.ToolbarsManager toolbarsManager;
		private UltraToolbarsDockArea _AdditionalFieldsForm_Toolbars_Dock_Area_Left;
		private UltraToolbarsDockArea _AdditionalFieldsForm_Toolbars_Dock_Area_Right;
		private UltraToolbarsDockArea _AdditionalFieldsForm_Toolbars_Dock_Area_Top;
		private UltraToolbarsDockArea _AdditionalFieldsForm_Toolbars_Dock_Area_Bottom;
		private ZenlaNia.Controls.CheckBox translatorCheckBox;
		private ZenlaNia.Controls.CheckBox affiliationCheckBox;
		private ZenlaNia.Controls.TextEditor translatorEditor;
		private ZenlaNia.Controls.Label translatorLabel;
		private ZenlaNia.Controls.TextEditor affiliationEditor;
		private ZenlaNia.Controls.Label affiliationLabel;
		private ZenlaNia.Controls.CheckBox arxivIdCheckBox;
		private ZenlaNia.Controls.Label arxivIdLabel;
		private ZenlaNia.Controls.TextEditor arxivIdEditor;
		private ZenlaNia.Controls.CheckBox pmcIdCheckBox;
		private ZenlaNia.Controls.Label pmcIdLabel;
		private ZenlaNia.Controls.TextEditor pmcIdEditor;

		#endregion //Controls

		#region Constructors

		/// <summary>
		/// The reference is stored before InitializeComponent runs, so it is already set when the
		/// designer code builds the controls.
		/// </summary>
		public AdditionalFieldsForm(ProjectShell projectShell, Reference reference) : base(projectShell)
		{
			this.Reference = reference;
			// Marks all nine custom-field editors as needing a refresh, like the named pending
			// flags above; the bound of 9 matches the array length.
			for (int i = 0; i < 9; i++)
					_customFieldEditorNeedsRefresh[i] = true;
			InitializeComponent();
		}

		#endregion //Constructors

		#region Properties

		/// <summary>
		/// Parses the resource string on each read, so a value that is not an integer makes
		/// int.Parse throw a FormatException here and in AddLabelAndEditorPair.
		/// </summary>
		private int EditorLeft
		{
			get
			{
				return int.Parse(Properties.Resources.ReferenceEditorReferencesTextEditorDefaultLeft);
			}
		}

		/// <summary>
		/// Only the private setter can assign it, and here the constructor is the only place that
		/// does.
		/// </summary>
		public Reference Reference
		{
			get;
			private set;
		}

		#endregion

		#region Methods

		/// <summary>
		/// Creates one unnamed label/editor pair inside scrollPanel and appends it to _lostFields.
		/// Its Property is not assigned here, and GetControlForProperty matches on Property.
		/// </summary>
		private void AddLabelAndEditorPair()
		{
			// Only a ReadWrite resolved permission counts as write access; any other value leaves
			// the new editor without its drop-down and validation handlers.
			bool hasWritePermission = Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;

			int labelLeft = Control2.ScaleX(-2);
			int labelWidth = Control2.ScaleX(EditorLeft - 2);
			int editorLeft = Control2.ScaleX(EditorLeft);
			int editorRight = Control2.ScaleX(45);
			// The editor fills the panel's client width minus the left offset and a right margin.
			// At a scale where ScaleX returns its input, with a client width of 600 and EditorLeft
			// of 120, this gives 600 - 120 - 45 = 435.
			int editorWith = scrollPanel.ClientRectangle.Width - editorLeft - editorRight;
			int editorTop = Control2.ScaleX(10);

			var lostFieldTextEditor = new ZenlaNia.Controls.TextEditor();
			// Anchoring to left and right lets the editor widen and shrink with scrollPanel after
			// this first width is set.
			lostFieldTextEditor.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			// Both the editor and the label are placed at y = 0; this method does not set their
			// final vertical position.
			lostFieldTextEditor.Location = new Point(editorLeft, 0);
			lostFieldTextEditor.Width = editorWith;

			// Both handlers are attached only with write permission, so a read-only project gets
			// an editor that has no handlers for opening the drop-down or validating input.
			if (hasWritePermission)
			{
				lostFieldTextEditor.BeforeDropDown += lostFieldTextEditor_BeforeDropDown;
				lostFieldTextEditor.Validating += lostFieldTextEditor_Validating;
			}

			scrollPanel.Controls.Add(lostFieldTextEditor);

			var lostFieldLabel = new ZenlaNia.Controls.Label();
			lostFieldLabel.Location = new Point(labelLeft, 0);
			lostFieldLabel.AutoSize = false;
			// AutoSize is switched off before setting Size so the scaled width lines the label up
			// with the editor column.
			lostFieldLabel.Size = new Size(labelWidth, Control2.ScaleY(17));

			this.scrollPanel.Controls.Add(lostFieldLabel);

			// The pair is appended in creation order; each call adds a new pair and never reuses
			// an existing one.
			_lostFields.Add(new ReferencePropertyLabelEditorPair() { Label = lostFieldLabel, TextEditor = lostFieldTextEditor });
		}

		/// <summary>
		/// The two audit editors get the scheme's ReadOnly background before the base class applies
		/// the rest of the scheme.
		/// </summary>
		protected override void ChangeColorScheme(ColorScheme colorScheme)
		{
			this.modifiedByEditor.BackColor = colorScheme.ReadOnly;
			this.createdByEditor.BackColor = colorScheme.ReadOnly;
			base.ChangeColorScheme(colorScheme);
		}
		/// <summary>
		/// When disposing is true, observation of the reference and the project is switched off
		/// first, which undoes the two calls made in OnLoad. The designer components are disposed
		/// after that, and base cleanup runs in every case.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				ObserveReference(false);
				ObserveProject(false);
				if (components != null)
					components.Dispose();
			}
			base.Dispose(disposing);
		}
		/// <summary>
		/// Returns the editor for a property and scrolls it into view. A null property or an id
		/// with no match returns null and does not scroll.
		/// </summary>
		public System.Windows.Forms.Control GetControlForProperty(ReferencePropertyDescriptor property)
		{
			if (property == null)
				return null;

			System.Windows.Forms.Control control = null;
			switch (property.PropertyId)
			{
				case ReferencePropertyId.Additions: //106
					control = additionsEditor;
					break;

				// Created and modified properties share one editor per pair, so CreatedOn leads to
				// the same control as CreatedBy.
				case ReferencePropertyId.CreatedBy:
				case ReferencePropertyId.CreatedOn:
					control = createdByEditor;
					break;

				case ReferencePropertyId.Affiliation: //205
					control = affiliationEditor;
					break;

				case ReferencePropertyId.ArxivId: //207
					control = arxivIdEditor;
					break;

				case ReferencePropertyId.CustomField1: //117
					control = customField1Editor;
					break;

				case ReferencePropertyId.CustomField2: //118
					control = customField2Editor;
					break;

				case ReferencePropertyId.CustomField3: //119
					control = customField3Editor;
					break;

				case ReferencePropertyId.CustomField4: //120
					control = customField4Editor;
					break;

				case ReferencePropertyId.CustomField5: //121
					control = customField5Editor;
					break;

				case ReferencePropertyId.CustomField6: //122
					control = customField6Editor;
					break;

				case ReferencePropertyId.CustomField7: //123
					control = customField7Editor;
					break;

				case ReferencePropertyId.CustomField8: //124
					control = customField8Editor;
					break;

				case ReferencePropertyId.CustomField9: //125
					control = customField9Editor;
					break;

				case ReferencePropertyId.Language: //145
					control = languageEditor;
					break;

				case ReferencePropertyId.LocationInArchive: //148
					control = notesEditor;
					break;

				case ReferencePropertyId.ModifiedBy: //7
				case ReferencePropertyId.ModifiedOn: //9
					control = modifiedByEditor;
					break;

				case ReferencePropertyId.Others: //155
					control = othersInvolvedEditor;
					break;

				case ReferencePropertyId.OriginalCheckedBy: //153
					control = originalCheckedByEditor;
					break;

				case ReferencePropertyId.OriginalPublication: //154
					control = originalPublicationEditor;
					break;

				case ReferencePropertyId.PagesUsed: //156
					control = pageCountEditor;
					break;

				case ReferencePropertyId.ParallelTitle: //158
					control = parallelTitleEditor;
					break;

				case ReferencePropertyId.PmcId: //208
					control = pmcIdEditor;
					break;

				case ReferencePropertyId.Price: //162
					control = priceEditor;
					break;

				case ReferencePropertyId.PubMedId: //164
					control = pubMedIdEditor;
					break;

				case ReferencePropertyId.SourceOfBibliographicInformation: //174
					control = sourceOfBibliographicInformationEditor;
					break;

				case ReferencePropertyId.TitleInOtherLanguages: //193
					control = titleInOtherLanguagesEditor;
					break;

				case ReferencePropertyId.TranslatedTitle: //197
					control = translatedTitleEditor;
					break;

				case ReferencePropertyId.Translator: //204
					control = translatorEditor;
					break;

				case ReferencePropertyId.UniformTitle: //198
					control = uniformTitleEditor;
					break;

				default:
					// The object casts force reference equality, so a pair matches only when it
					// holds this exact descriptor instance, even if == is overloaded.
					var lostField = this._lostFields.Find(item => (object)item.Property == (object)property);
					if (lostField != null)
						control = lostField.TextEditor;
					break;
			}

			// Scrolling happens here, inside the lookup, so every caller that gets a control back
			// also gets it made visible in scrollPanel.
			if (control != null)
				this.scrollPanel.ScrollControlIntoView(control);

			return control;
		}

		/// <summary>
		/// Escape closes the form only when validation of the form's controls passes; other keys go
		/// straight to the base handler.
		/// </summary>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			switch(e.KeyCode)
			{
				case Keys.Escape:
					// Handled is set before validation, so Escape counts as handled even when a
					// failed validation keeps the form open.
					e.Handled = true;
					if (Validate())
						this.Close();
					break;
			}
			// The base handler runs after the switch, for Escape as well as for every other key.
			base.OnKeyDown(e);
		}
		/// <summary>
		/// The order matters here: observation starts first, then base.OnLoad raises the Load
		/// event, then Reset runs, and add-ons are told last so they see a form that is already
		/// reset.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			ObserveReference(true);
			ObserveProject(true);
			base.OnLoad(e);
			Reset();
			// Each add-on gets the same form instance, once per load.
			foreach(var addOn in AddOns)
				addOn.OnHostingFormLoaded(this);
		}
		/// <summary>
		/// Handles only the nine custom-field setting types; every other settings type goes
		/// straight to the base class. For each custom field the label is rebuilt from the
		/// configured text with a colon added, so a LabelText of "Region" shows as "Region:". The
		/// editor's drop-down style is copied from the same settings entry.
		/// </summary>
		protected override void OnProjectSettingsChanged(ProjectSettingsEventArgs e)
		{
			switch(e.ProjectSettingsType)
			{
				case ProjectSettingsType.CustomField1:
					this.customField1Label.Text = this.Project.ProjectSettings.CustomFields[ReferencePropertyDescriptor.CustomField1].LabelText + ":";
					this.customField1Editor.DropDownStyle = this.Project.ProjectSettings.CustomFields[ReferencePropertyDescriptor.CustomField1].DropDownStyle;
					break;

				case ProjectSettingsType.CustomField2:
					this.customField2Label.Text = this.Project.ProjectSettings.CustomFields[ReferencePropertyDescriptor.CustomField2].LabelText + ":";
					this.customField2Editor.DropDownStyle = this.Project.ProjectSettings.CustomFields[ReferencePropertyDescriptor.CustomField2].DropDownStyle;
					break;

				case ProjectSettingsType.CustomField3:
					this.customField3Label.Text = this.Project.ProjectSettings.CustomFields[ReferencePropertyDescriptor.CustomField3].LabelText + ":";
					this.customField3Editor.DropDownStyle = this.Project.ProjectSettings.CustomFields[ReferencePropertyDescriptor.CustomField3].DropDownStyle;
					break;

				case ProjectSettingsType.CustomField4:
					this.customField4Label.Text = this.Project.ProjectSettings.CustomFields[ReferencePropertyDescriptor.CustomField4].LabelText + ":";
					this.customField4Editor.DropDownStyle = this.Project.ProjectSettings.CustomFields[ReferencePropertyDescriptor.CustomField4].DropDownStyle;
					break;

				case ProjectSettingsType.CustomField5:
					this.customField5Label.Text = this.Project.ProjectSettings.CustomFields[ReferencePropertyDescriptor.CustomField5].LabelText + ":";
					this.customField5Editor.DropDownStyle = this.Project.ProjectSettings.CustomFields[ReferencePropertyDescriptor.CustomField5].DropDownStyle;
					break;

				case ProjectSettingsType.CustomField6:
					this.customField6Label.Text = this.Project.ProjectSettings.CustomFields[ReferencePropertyDescriptor.CustomField6].LabelText + ":";
					this.customField6Editor.DropDownStyle = this.Project.ProjectSettings.CustomFields[ReferencePropertyDescriptor.CustomField6].DropDownStyle;
					break;

				case ProjectSettingsType.CustomField7:
					this.customField7Label.Text = this.Project.ProjectSettings.CustomFields[ReferencePropertyDescriptor.CustomField7].LabelText + ":";
					this.customField7Editor.DropDownStyle = this.Project.ProjectSettings.CustomFields[ReferencePropertyDescriptor.CustomField7].DropDownStyle;
					break;

				case ProjectSettingsType.CustomField8:
					this.customField8Label.Text = this.Project.ProjectSettings.CustomFields[ReferencePropertyDescriptor.CustomField8].LabelText + ":";
					this.customField8Editor.DropDownStyle = this.Project.ProjectSettings.CustomFields[ReferencePropertyDescriptor.CustomField8].DropDownStyle;
					break;

				case ProjectSettingsType.CustomField9:
					this.customField9Label.Text = this.Project.ProjectSettings.CustomFields[ReferencePropertyDescriptor.CustomField9].LabelText + ":";
					this.customField9Editor.DropDownStyle = this.Project.ProjectSettings.CustomFields[ReferencePropertyDescriptor.CustomField9].DropDownStyle;
					break;
			}
			// The base handler runs after the custom-field controls are updated, and it runs for
			// every settings type.
			base.OnProjectSettingsChanged(e);
		}
		/// <summary>
		/// The base resize runs first, so RefreshControlPositions works with the form's new size.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			RefreshControlPositions();
		}
		/// <summary>
		/// Reacts only to the user setting named "ReferenceTabFields" by calling ResetCheckBoxes;
		/// any other name just passes on to the base handler.
		/// </summary>
		protected override void OnUserSettingsChanged(SettingsEventArgs e)
		{
			switch(e.Name)
			{
				case "ReferenceTabFields":
					ResetCheckBoxes();
					break;
			}
			base.OnUserSettingsChanged(e);
		}

		#endregion //Methods
	}
}
