/*
 * Edits one ComponentPart of a citation style: its name, the punctuation before and after it with
 * their font styles, notes, the all-fields-required flag and an optional code filter. Values flow
 * from the part into the controls through RefreshInternal. That happens on load, on Refresh, when
 * a new part is assigned and when the part raises PropertyChanged. Most values flow back only
 * through Accept, which runs when the selected object changes or the host calls
 * IPropertyEditorControl.Accept; the name, the filter toggle and the filter dialog write to the
 * part at once. The _eventsEnabled and _refreshing flags make the handlers ignore changes the
 * control makes itself, and the owning ComponentPartEditorControl supplies the active reference
 * type and color scheme and is told to refresh after edits.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Controls;
using ZenlaNia.Controls.Helpers;
using ZenlaNia.Drawing;
using ZenlaNia.Logging;
using Infragistics.Win.Misc;
using System.Globalization;
using System.Windows.Forms;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Resources;
using FontStyle = ZenlaNia.Drawing.FontStyle;

namespace ZenlaNia.Citavi.Shell.StyleEditor
{
	/// <summary>
	/// Serves as a host-selectable property panel; AcceptsObject restricts it to ComponentPart
	/// instances.
	/// </summary>
	internal class ComponentPartPropertyEditorControl : UserControl, IPropertyEditorControl
	{
		#region Fields

		/// <summary>
		/// Set only by the internal constructor; RefreshNamePreview, the font style drop-down and
		/// the name and filter handlers call into it.
		/// </summary>
		private ComponentPartEditorControl _componentPartEditorControl;
		private ComponentPart _componentPart;
		/// <summary>
		/// False while this control writes to its own editors or to the part, so TextChanged,
		/// ExpandedStateChanged and PropertyChanged handlers skip those self-made changes.
		/// </summary>
		private bool _eventsEnabled = true;
		private ColorScheme _colorScheme = ColorSchemes.Blue;
		/// <summary>
		/// True only inside RefreshInternal; the name and PropertyChanged handlers check it in
		/// addition to _eventsEnabled, the punctuation handlers do not.
		/// </summary>
		private bool _refreshing;
		/// <summary>
		/// Records whether the CellPaint handler is attached, so a second start adds nothing and a
		/// stop without a start removes nothing.
		/// </summary>
		private bool _observeMainTableLayoutPanel;

		#endregion

		#region Controls

		TextEditor punctuationAfterFontStyleEditor;
		TextEditor punctuationBeforeFontStyleEditor;
		ZenlaNia.Controls.CheckBox allFieldsRequiredCheckBox;
		ZenlaNia.Controls.Label punctuationAfterLabel;
		TextEditor punctuationAfterEditor;
		ZenlaNia.Controls.Label punctuationBeforeLabel;
		TextEditor punctuationBeforeEditor;
		ZenlaNia.Controls.Label nameLabel;
		TextEditor namePreviewEditor;
		TextEditor nameEditor;
		ZenlaNia.Controls.Label namePreviewLabel;
		ZenlaNia.Controls.Label notesLabel;
		TextEditor notesEditor;
		TextEditor punctuationAfterDisplayEditor;
		TextEditor punctuationBeforeDisplayEditor;
		System.Windows.Forms.Button addEditFilterButton;
		TableLayoutPanel mainTableLayoutPanel;
		Panel namePanel;
		Panel punctuationPanel;
		Panel notesPanel;
		ExpandableGroupBoxCheckBox filterGroupBoxCheckBox;
		UltraExpandableGroupBoxPanel filterGroupBoxCheckBoxPanel;
		TextEditor filterNotesEditor;
		TextEditor filterNameEditor;
		ZenlaNia.Controls.Label filterNotesLabel;
		ZenlaNia.Controls.Label filterNameLabel;
		System.Windows.Forms.Button deleteFilterButton;
		PictureBox filterPictureBox;
		ZenlaNia.Controls.Label idLabel;
		TextEditor idEditor;
		FormattedLinkLabel importantHintLabel;

		#endregion

		#region Constructors

		public ComponentPartPropertyEditorControl()
		{
			DoubleBuffered = true;
			InitializeComponent();
			Dock = DockStyle.Fill;
		}

		/// <summary>
		/// Chains to the parameterless constructor so the controls exist before the ComponentPart
		/// setter fills them.
		/// </summary>
		internal ComponentPartPropertyEditorControl(ComponentPartEditorControl componentPartEditorControl)
			: this()
		{
			this._componentPartEditorControl = componentPartEditorControl;
			ComponentPart = componentPartEditorControl.ComponentPart;
		}

		#endregion

		#region Properties

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		internal ComponentPart ComponentPart
		{
			get => this._componentPart;
            set
			{
				// Assigning the same instance does nothing; otherwise pending control values are
				// first written into the old part (Accept returns at once when there was none),
				// then the PropertyChanged subscription moves to the new part and the controls are
				// reloaded. Assigning null leaves the controls showing the old values, because
				// RefreshInternal returns early.
				if (value == this._componentPart) return;
  
				this.Accept();
				this.ObserveComponentPart(false);
  
				this._componentPart = value;
  
				this.ObserveComponentPart(true);
				this.RefreshInternal();
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ColorScheme ColorScheme => this._colorScheme;

		/// <summary>
		/// Yields only German or English: "de" when the settings' UI culture has the two-letter
		/// name "de" in any case, otherwise "en"; for example de-AT gives "de" and fr-FR gives
		/// "en". At design time or without an engine it is "en".
		/// </summary>
		private CultureInfo UICulture
        {
            get
            {
				if (Environment.DesignTime)
					return CultureInfo.GetCultureInfo("en");

				if (Program.Engine == null)
					return CultureInfo.GetCultureInfo("en");

                return string.Equals(Program.Engine.Settings.General.UICulture.TwoLetterISOLanguageName, "de", StringComparison.OrdinalIgnoreCase)
					? CultureInfo.GetCultureInfo("de")
					: CultureInfo.GetCultureInfo("en");
            }
		}

		#endregion

		#region Methods

		/// <summary>
		/// Copies the editor values back into the part with events disabled, so the part's
		/// PropertyChanged notifications do not trigger a reload mid-write.
		/// </summary>
		private void Accept()
		{
			if (ComponentPart == null)
				return;

			try
			{
				this._eventsEnabled = false;

				ComponentPart.AllFieldElementsRequired = allFieldsRequiredCheckBox.Checked;
				ComponentPart.Name = nameEditor.Text;
				ComponentPart.Notes = notesEditor.Text;

				// "\r\n" is replaced before a lone "\r", so ".\r\n;\r" becomes ".\n;\n"; the
				// reverse order would turn each "\r\n" into "\n\n".
				var punctuationAfterText = punctuationAfterEditor.Text.Replace("\r\n", "\n").Replace("\r", "\n");
				ComponentPart.PunctuationAfter.Text = punctuationAfterText;
				ComponentPart.PunctuationAfter.FontStyle = (FontStyle)punctuationAfterFontStyleEditor.SelectedItem;

				var punctuationBeforeText = punctuationBeforeEditor.Text.Replace("\r\n", "\n").Replace("\r", "\n");
				ComponentPart.PunctuationBefore.Text = punctuationBeforeText;
				ComponentPart.PunctuationBefore.FontStyle = (FontStyle)punctuationBeforeFontStyleEditor.SelectedItem;

				// The expanded state of the group box is what stores whether the filter is active.
				ComponentPart.IsFilterActivated = filterGroupBoxCheckBox.Expanded;
				ComponentPart.FilterName = filterNameEditor.Text;
				ComponentPart.FilterNotes = filterNotesEditor.Text;
			}
			finally
			{
				this._eventsEnabled = true;
			}
		}

		/// <summary>
		/// Detaching from the part matters beyond this control's lifetime, since the part's
		/// PropertyChanged event would otherwise keep referencing this control.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				this.ObserveMainTableLayoutPanel(false);
				this.ObserveComponentPart(false);
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Reapplies resource texts and shows the readable punctuation and font style names in
		/// UICulture; with no font style selected, the name of CitationStyle.DefaultFontStyle is
		/// shown.
		/// </summary>
		public void Localize()
		{
			var defaultFontStyle = CitationStyle.DefaultFontStyle;
			var culture = this.UICulture;
			this.allFieldsRequiredCheckBox.Text = ZenlaNia.Resources.StyleEditor.ComponentPartPropertyEditorControl_allFieldsRequiredCheckBox;
			this.nameLabel.Text = ZenlaNia.Resources.StyleEditor.ComponentPartPropertyEditorControl_nameLabel;
			this.namePreviewLabel.Text = ZenlaNia.Resources.StyleEditor.ComponentPartPropertyEditorControl_namePreviewLabel;
			this.idLabel.Text = ZenlaNia.Resources.StyleEditor.ComponentPartPropertyEditorControl_idLabel;

			this.punctuationAfterLabel.Text = ZenlaNia.Resources.StyleEditor.ComponentPartPropertyEditorControl_punctuationAfterLabel;
			// Because RefreshInternal calls this method last, the culture-specific readable text
			// here replaces the one RefreshInternal set with the single-argument overload.
			this.punctuationAfterDisplayEditor.Text = StringUtility.MakeReadable(punctuationAfterEditor.Text, culture, false);
			this.punctuationBeforeLabel.Text = ZenlaNia.Resources.StyleEditor.ComponentPartPropertyEditorControl_punctuationBeforeLabel;
			this.punctuationBeforeDisplayEditor.Text = StringUtility.MakeReadable(punctuationBeforeEditor.Text, culture, false);

			this.notesLabel.Text = ZenlaNia.Resources.StyleEditor.ComponentPartPropertyEditorControl_notesLabel;

			this.punctuationAfterFontStyleEditor.Localize(culture);
			this.punctuationAfterFontStyleEditor.Text = punctuationAfterFontStyleEditor.SelectedItem == null ? ZenlaNia.Resources.ResourceHelper.GetEnumName(defaultFontStyle, culture) : ZenlaNia.Resources.ResourceHelper.GetEnumName((FontStyle)punctuationAfterFontStyleEditor.SelectedItem, culture);
			this.punctuationBeforeFontStyleEditor.Localize(culture);
			this.punctuationBeforeFontStyleEditor.Text = punctuationBeforeFontStyleEditor.SelectedItem == null ? ZenlaNia.Resources.ResourceHelper.GetEnumName(defaultFontStyle, culture) : ZenlaNia.Resources.ResourceHelper.GetEnumName((FontStyle)punctuationBeforeFontStyleEditor.SelectedItem, culture);
			
			this.filterGroupBoxCheckBox.Text = ZenlaNia.Resources.StyleEditor.ComponentPartPropertyEditorControl_activateComponentPartFilterCheckBox;
			this.filterNameLabel.Text = ZenlaNia.Resources.StyleEditor.ComponentPartPropertyEditorControl_filterNameLabel;
			this.filterNotesLabel.Text = ZenlaNia.Resources.StyleEditor.ComponentPartPropertyEditorControl_filterNotesLabel;
			// The button reads Add when FilterCode is null, empty or whitespace, and Edit
			// otherwise; UpdateGui applies the same rule.
			this.addEditFilterButton.Text = string.IsNullOrWhiteSpace(ComponentPart.FilterCode) ? ZenlaNia.Resources.StyleEditor.ComponentPartPropertyEditorControl_addEditFilterButton_Add : ZenlaNia.Resources.StyleEditor.ComponentPartPropertyEditorControl_addEditFilterButton_Edit;
			this.deleteFilterButton.Text = ZenlaNia.Resources.StyleEditor.ComponentPartPropertyEditorControl_deleteFilterButton;
			this.importantHintLabel.Value = ZenlaNia.Resources.StyleEditor.ImportantHint_AbstractEvaluationTOCNotInWAI;
		}

		/// <summary>
		/// Attaches or detaches the cell painting handler, guarded by _observeMainTableLayoutPanel;
		/// it does nothing before the panel is created.
		/// </summary>
		private void ObserveMainTableLayoutPanel(bool start)
		{
			if (this.mainTableLayoutPanel == null)
				return;
			
			if (start)
			{
				if (this._observeMainTableLayoutPanel)
					return;

				this._observeMainTableLayoutPanel = true;
				this.mainTableLayoutPanel.CellPaint += this.mainTableLayoutPanel_CellPaint;
			}
			else
			{
				if (!_observeMainTableLayoutPanel)
					return;

				this._observeMainTableLayoutPanel = false;
				this.mainTableLayoutPanel.CellPaint -= this.mainTableLayoutPanel_CellPaint;
			}
		}

		/// <summary>
		/// Has no guard flag, so each start must be matched by one stop on the same part, as the
		/// ComponentPart setter and Dispose do.
		/// </summary>
		private void ObserveComponentPart(bool start)
		{
			if (ComponentPart == null)
				return;

			if (start)
			{
				ComponentPart.PropertyChanged += ComponentPart_PropertyChanged;
			}
			else
			{
				ComponentPart.PropertyChanged -= ComponentPart_PropertyChanged;
			}
		}

		/// <summary>
		/// Runs before base.OnLoad, so Load subscribers already see filled and localized controls.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			this.RefreshInternal();
			this.Localize();
			this.ObserveMainTableLayoutPanel(true);
			base.OnLoad(e);
		}

		public override void Refresh()
		{
			this.RefreshInternal();
			base.Refresh();
		}

		/// <summary>
		/// Saves and restores _eventsEnabled instead of forcing it true, so it can run inside a
		/// handler that has already disabled events; the early return for a null part still passes
		/// through the finally block.
		/// </summary>
		private void RefreshInternal()
		{
			var oldEventsEnabled = this._eventsEnabled;
			try
			{
				this._eventsEnabled = false;
				this._refreshing = true;

				if (ComponentPart == null)
					return;
				
				var culture = this.UICulture;
				this.allFieldsRequiredCheckBox.Checked = ComponentPart.AllFieldElementsRequired;
				this.nameEditor.Text = ComponentPart.Name;

				this.punctuationBeforeEditor.Text = ComponentPart.PunctuationBefore.Text;
				this.punctuationBeforeDisplayEditor.Text = StringUtility.MakeReadable(punctuationBeforeEditor.Text);
				this.punctuationBeforeFontStyleEditor.SelectedItem = ComponentPart.PunctuationBefore.FontStyle;
				this.punctuationBeforeFontStyleEditor.Text = ResourceHelper.GetEnumName(ComponentPart.PunctuationBefore.FontStyle, culture);
				
				this.punctuationAfterEditor.Text = ComponentPart.PunctuationAfter.Text;
				this.punctuationAfterDisplayEditor.Text = StringUtility.MakeReadable(punctuationAfterEditor.Text);
				this.punctuationAfterFontStyleEditor.SelectedItem = ComponentPart.PunctuationAfter.FontStyle;
				this.punctuationAfterFontStyleEditor.Text = ResourceHelper.GetEnumName(ComponentPart.PunctuationAfter.FontStyle, culture);

				this.notesEditor.Text = ComponentPart.Notes;
				this.filterGroupBoxCheckBox.Expanded = ComponentPart.IsFilterActivated;
				this.filterNameEditor.Text = ComponentPart.FilterName;
				this.filterNotesEditor.Text = ComponentPart.FilterNotes;
				this.idEditor.Text = ComponentPart.Id;

				// The hint becomes visible when any element is a FieldElement bound to Abstract,
				// TableOfContents or EvaluationNotes; with no elements or none of these it is
				// hidden.
				importantHintLabel.Visible = ComponentPart?.Elements != null && ComponentPart.Elements.Any(element => element is FieldElement && (((FieldElement)element).PropertyId == ReferencePropertyId.Abstract || ((FieldElement)element).PropertyId == ReferencePropertyId.TableOfContents || ((FieldElement)element).PropertyId == ReferencePropertyId.EvaluationNotes));

				// These run last because Localize reads the editor texts filled above.
				RefreshNamePreview();
				this.Localize();
			}
			finally
			{
				this._refreshing = false;
				this._eventsEnabled = oldEventsEnabled;
			}
		}

		/// <summary>
		/// Shows the part's name as resolved for the owner's active reference type, then has the
		/// parent form, when it is a FormBase, re-run LocalizeFormText.
		/// </summary>
		internal void RefreshNamePreview()
		{
			try
			{
				this._eventsEnabled = false;
				this.namePreviewEditor.Text = ComponentPart.GetSpecificName(this._componentPartEditorControl.ActiveReferenceType);

				var formBase = this.ParentForm as FormBase;
				formBase?.LocalizeFormText();
			}
			finally
			{
				this._eventsEnabled = true;
			}
		}

		/// <summary>
		/// Does nothing while the control is hidden. A font style editor is enabled only when its
		/// punctuation text is non-empty; a single space counts as text.
		/// </summary>
		public void UpdateGui()
		{
			if (!Visible)
				return;

			var fontBlack = KnownColors.FontBlack;
            var fontGray = KnownColors.FontGray;
            var white = KnownColors.White;
            var lightGray = KnownColors.LightGray;

			var hasValidText = !string.IsNullOrEmpty(this.punctuationBeforeEditor.Text);
			this.punctuationBeforeFontStyleEditor.Enabled = hasValidText;
            this.punctuationBeforeFontStyleEditor.ForeColor = hasValidText ? fontBlack : fontGray;
            this.punctuationBeforeFontStyleEditor.BackColor = hasValidText ? white : lightGray;

			hasValidText = !string.IsNullOrEmpty(this.punctuationAfterEditor.Text);
			this.punctuationAfterFontStyleEditor.Enabled = hasValidText;
            this.punctuationAfterFontStyleEditor.ForeColor = hasValidText ? fontBlack : fontGray;
            this.punctuationAfterFontStyleEditor.BackColor = hasValidText ? white : lightGray;

			if (ComponentPart != null)
			{
				this.addEditFilterButton.Text = string.IsNullOrWhiteSpace(ComponentPart.FilterCode) ? ZenlaNia.Resources.StyleEditor.ComponentPartPropertyEditorControl_addEditFilterButton_Add : ZenlaNia.Resources.StyleEditor.ComponentPartPropertyEditorControl_addEditFilterButton_Edit;
				this.deleteFilterButton.Enabled = !string.IsNullOrWhiteSpace(ComponentPart.FilterCode);
			}
			
			// The filter icon is hidden without filter code; with code it shows the active gear
			// when the group box is expanded and the deactivated gear when collapsed.
			if (ComponentPart != null)
			{
				if (string.IsNullOrWhiteSpace(ComponentPart.FilterCode))
				{
					this.filterPictureBox.Visible = false;
				}
				else
				{
					if (this.filterGroupBoxCheckBox.Expanded)
					{
						this.filterPictureBox.Image = ZenlaNia.Citavi.Shell.Properties.Resources.Gear;
						this.filterPictureBox.Visible = true;
					}
					else
					{
						this.filterPictureBox.Image = ZenlaNia.Citavi.Shell.Properties.Resources.GearDeactivated;
						this.filterPictureBox.Visible = true;
					}
				}
			}

			
		}

		#endregion
		
		#region Event Handling

		/// <summary>
		/// Opens the macro editor on the existing filter code, or on the template when that is
		/// blank, and on the editors' current name and notes. On OK the results go into the part
		/// and then the editors while events are disabled, so ComponentPart_PropertyChanged ignores
		/// them, and the owner refreshes its fields and caption. The cursor and the event flag are
		/// restored even if the dialog throws.
		/// </summary>
		private void addEditFilterButton_Click(object sender, EventArgs e)
		{
			var oldEventsEnabled = this._eventsEnabled;
			try
			{
				this._eventsEnabled = false;
				this.TopLevelControl.Cursor = Cursors.WaitCursor;
				var macroCode = this.ComponentPart.FilterCode;
				if (string.IsNullOrWhiteSpace(macroCode))
					macroCode = CodeResources.MacroEditor_CodeTemplate_ComponentPartFilter;

				var macroName = this.filterNameEditor.Text;
				var macroNotes = this.filterNotesEditor.Text;

				using (var editorForm = new MacroEditorForm())
				{
					editorForm.MacroCode = macroCode;
					editorForm.DisplayStyle = MacroEditorDisplayStyle.ComponentPartFilter;
					editorForm.MacroName = macroName;
					editorForm.MacroNotes = macroNotes;

					if (editorForm.ShowDialog(this) == DialogResult.OK)
					{
						this.ComponentPart.FilterCode = editorForm.MacroCode;
						this.ComponentPart.FilterName = editorForm.MacroName;
						this.ComponentPart.FilterNotes = editorForm.MacroNotes;

						this.filterNameEditor.Text = this.ComponentPart.FilterName;
						this.filterNotesEditor.Text = this.ComponentPart.FilterNotes;

						this._componentPartEditorControl.RefreshDynamicFields();
						this._componentPartEditorControl.RefreshPropertyPanelCaption();
					}
				}
			}
			finally
			{
				this.TopLevelControl.Cursor = Cursors.Default;
				this._eventsEnabled = oldEventsEnabled;
			}
		}

		/// <summary>
		/// Filter property changes only copy the filter name and notes into their editors; any
		/// other property reloads all controls. Changes made during a refresh or by this control's
		/// own writes are ignored.
		/// </summary>
		private void ComponentPart_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (_refreshing) return;
			if (!_eventsEnabled) return;

			switch (e.PropertyName)
			{
				case nameof(ComponentPart.FilterCode):
				case nameof(ComponentPart.FilterName):
				case nameof(ComponentPart.FilterNotes):
					filterNameEditor.Text = ComponentPart.FilterName;
					filterNotesEditor.Text = ComponentPart.FilterNotes;
					break;
				default:
					RefreshInternal();
					break;
			}
		}

		/// <summary>
		/// After confirmation it clears the three filter properties with events enabled; it writes
		/// no control itself, so keeping the filter editors in step is left to
		/// ComponentPart_PropertyChanged.
		/// </summary>
		private void deleteFilterButton_Click(object sender, EventArgs e)
		{
			var text = ZenlaNia.Resources.StyleEditor.ComponentPartFilter_Delete;
			
			var result = MessageBox.Show(this, text, ProductName, MessageBoxButtons.OKCancel);
			if (result != DialogResult.OK)
				return;

			ComponentPart.FilterCode = null;
			ComponentPart.FilterName = null;
			ComponentPart.FilterNotes = null;
		}

		/// <summary>
		/// Shared by both font style editors; the sender tells which, and the drop-down starts on
		/// that editor's current style and takes the owner's color scheme.
		/// </summary>
		private void fontStyleEditor_InitializeCustomDropDownForm(object sender, DropDownCustomFormInitializingEventArgs e)
		{
			var textEditor = (TextEditor)sender;
			e.DropDownCustomForm = new FontStyleDropDownForm((FontStyle)textEditor.SelectedItem);
			e.DropDownCustomForm.ColorScheme = this._componentPartEditorControl.ColorScheme;
		}

		/// <summary>
		/// Only an OK result changes the selection and its displayed name; the part receives the
		/// style later, in Accept.
		/// </summary>
		private void fontStyleEditor_CloseCustomDropDownForm(object sender, DropDownCustomFormClosingEventArgs e)
		{
			if (e.DropDownCustomForm.DialogResult == DialogResult.OK)
			{
				var textEditor = (TextEditor)sender;
				var selectedFontStyle = ((FontStyleDropDownForm)e.DropDownCustomForm).FontStyle;
				textEditor.SelectedItem = selectedFontStyle;
				textEditor.Text = ZenlaNia.Resources.ResourceHelper.GetEnumName(selectedFontStyle, this.UICulture);
			}
		}

		/// <summary>
		/// Rows 1 to 4 hold the name, punctuation and notes panels and the filter group box; they
		/// get a Control-colored background. Rows 1 to 3 draw left, right and top borders, and row
		/// 4 also draws the bottom, so neighbouring rows share one line and the block is closed
		/// once. Rows 0 and 5 stay unpainted, and an InvalidOperationException during painting is
		/// sent to telemetry instead of escaping.
		/// </summary>
		private void mainTableLayoutPanel_CellPaint(object sender, TableLayoutCellPaintEventArgs e)
		{
			try
			{
				if (e.Row >= 1 && e.Row < 5)
				{
					var g = e.Graphics;
					var bounds = e.CellBounds;

					using (var brush = new SolidBrush(Color.FromName("Control")))
						g.FillRectangle(brush, bounds);
				}
	
				var pen = Pens.Gray;
	
				switch (e.Row)
				{
					case 0: /* allFields */ break;
					case 1:
					case 2:
					case 3:
						TableLayoutPanelHelper.DrawCellBorder(mainTableLayoutPanel, Border.Left | Border.Right | Border.Top, e, pen);
						break;
					case 4:
						TableLayoutPanelHelper.DrawCellBorder(mainTableLayoutPanel, Border.Left | Border.Right | Border.Top | Border.Bottom, e, pen);
						break;
				}
			}
			catch (InvalidOperationException ioex)
			{
				Telemetry.TrackException(ioex);
			}
		}

		/// <summary>
		/// Unlike most fields, the name is written to the part on every keystroke so the owner's
		/// dynamic fields and caption follow the typing.
		/// </summary>
		private void nameEditor_TextChanged(object sender, EventArgs e)
		{
			if (_refreshing) return;
			if (!_eventsEnabled) return;

			try
			{
				this._eventsEnabled = false;

				this.ComponentPart.Name = this.nameEditor.Text;
				this._componentPartEditorControl.RefreshDynamicFields();
				this._componentPartEditorControl.RefreshPropertyPanelCaption();
			}
			finally
			{
				this._eventsEnabled = true;
			}
		}

		/// <summary>
		/// Updates only the readable display; the raw text reaches the part in Accept.
		/// </summary>
		private void punctuationAfterEditor_TextChanged(object sender, EventArgs e)
		{
			if (!this._eventsEnabled)
				return;

			try
			{
				this._eventsEnabled = false;
				this.punctuationAfterDisplayEditor.Text = StringUtility.MakeReadable(punctuationAfterEditor.Text, UICulture, false);
			}
			finally
			{
				this._eventsEnabled = true;
			}
		}

		private void punctuationBeforeEditor_TextChanged(object sender, EventArgs e)
		{
			if (!this._eventsEnabled)
				return;

			try
			{
				this._eventsEnabled = false;
				this.punctuationBeforeDisplayEditor.Text = StringUtility.MakeReadable(punctuationBeforeEditor.Text, UICulture, false);
			}
			finally
			{
				this._eventsEnabled = true;
			}
		}

		/// <summary>
		/// Writes the activation flag at once; the owner refreshes only when FilterCode is
		/// non-empty.
		/// </summary>
		private void filterGroupBoxCheckBox_ExpandedStateChanged(object sender, EventArgs e)
		{
			if (!this._eventsEnabled)
				return;
			
			try
			{
				this._eventsEnabled = false;

				ComponentPart.IsFilterActivated = this.filterGroupBoxCheckBox.Expanded;

				if (!string.IsNullOrEmpty(ComponentPart.FilterCode))
				{
					this._componentPartEditorControl.RefreshDynamicFields();
					this._componentPartEditorControl.RefreshPropertyPanelCaption();
				}
			}
			finally
			{
				this._eventsEnabled = true;
			}
		}

		#endregion

		#region interface IPropertyEditorControl

		object IPropertyEditorControl.SelectedObject
		{
			get => ComponentPart;
			// The host is expected to check AcceptsObject first, since this cast throws for other
			// types; null passes and clears the part as the setter describes.
			set => ComponentPart = (ComponentPart)value;
		}

		void IPropertyEditorControl.Accept()
		{
			this.Accept();
		}

		bool IPropertyEditorControl.AcceptsObject(object selectedObject)
		{
			return selectedObject is ComponentPart;
		}

		bool IPropertyEditorControl.Visible
		{
			get => this.Visible;
			set => this.Visible = value;
		}

		/// <summary>
		/// Read-only editors take the scheme's ReadOnly background, while the id text and label are
		/// dark gray under every scheme.
		/// </summary>
		void IPropertyEditorControl.ChangeColorScheme(ColorScheme colorScheme)
		{
			if (colorScheme == null)
				throw new ArgumentNullException("colorScheme");

			this._colorScheme = colorScheme;
			this.namePreviewEditor.BackColor = colorScheme.ReadOnly;
			this.idEditor.BackColor = colorScheme.ReadOnly;
            this.idEditor.ForeColor = Color.DarkGray;
            this.idLabel.ForeColor = Color.DarkGray;
			this.punctuationAfterDisplayEditor.BackColor = colorScheme.ReadOnly;
			this.punctuationBeforeDisplayEditor.BackColor = colorScheme.ReadOnly;
		}

		#endregion

		#region Designer Codes

		/// <summary>
		/// Builds a single-column table of six rows: the check box, then the name, punctuation and
		/// notes panels, the filter group box and the hint label; mainTableLayoutPanel_CellPaint
		/// depends on that row order.
		/// </summary>
		private void InitializeComponent()
        {
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ComponentPartPropertyEditorControl));
			Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
			this.addEditFilterButton = new System.Windows.Forms.Button();
			this.punctuationAfterDisplayEditor = new ZenlaNia.Controls.TextEditor();
			this.punctuationBeforeDisplayEditor = new ZenlaNia.Controls.TextEditor();
			this.punctuationAfterFontStyleEditor = new ZenlaNia.Controls.TextEditor();
			this.punctuationBeforeFontStyleEditor = new ZenlaNia.Controls.TextEditor();
			this.allFieldsRequiredCheckBox = new ZenlaNia.Controls.CheckBox();
			this.punctuationAfterLabel = new ZenlaNia.Controls.Label();
			this.punctuationAfterEditor = new ZenlaNia.Controls.TextEditor();
			this.punctuationBeforeLabel = new ZenlaNia.Controls.Label();
			this.punctuationBeforeEditor = new ZenlaNia.Controls.TextEditor();
			this.nameLabel = new ZenlaNia.Controls.Label();
			this.namePreviewEditor = new ZenlaNia.Controls.TextEditor();
			this.nameEditor = new ZenlaNia.Controls.TextEditor();
			this.namePreviewLabel = new ZenlaNia.Controls.Label();
			this.notesLabel = new ZenlaNia.Controls.Label();
			this.notesEditor = new ZenlaNia.Controls.TextEditor();
			this.mainTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this.filterGroupBoxCheckBox = new ZenlaNia.Controls.ExpandableGroupBoxCheckBox();
			this.filterGroupBoxCheckBoxPanel = new Infragistics.Win.Misc.UltraExpandableGroupBoxPanel();
			this.deleteFilterButton = new System.Windows.Forms.Button();
			this.filterNotesEditor = new ZenlaNia.Controls.TextEditor();
			this.filterNameEditor = new ZenlaNia.Controls.TextEditor();
			this.filterNotesLabel = new ZenlaNia.Controls.Label();
			this.filterNameLabel = new ZenlaNia.Controls.Label();
			this.notesPanel = new System.Windows.Forms.Panel();
			this.punctuationPanel = new System.Windows.Forms.Panel();
			this.namePanel = new System.Windows.Forms.Panel();
			this.idEditor = new ZenlaNia.Controls.TextEditor();
			this.idLabel = new ZenlaNia.Controls.Label();
			this.filterPictureBox = new System.Windows.Forms.PictureBox();
			this.importantHintLabel = new ZenlaNia.Controls.FormattedLinkLabel();
			this.mainTableLayoutPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.filterGroupBoxCheckBox)).BeginInit();
			this.filterGroupBoxCheckBox.SuspendLayout();
			this.filterGroupBoxCheckBoxPanel.SuspendLayout();
			this.notesPanel.SuspendLayout();
			this.punctuationPanel.SuspendLayout();
			this.namePanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.filterPictureBox)).BeginInit();
			this.SuspendLayout();
			// 
			// addEditFilterButton
			// 
			this.addEditFilterButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.addEditFilterButton.Location = new System.Drawing.Point(267, 122);
			this.addEditFilterButton.Name = "addEditFilterButton";
			this.addEditFilterButton.Size = new System.Drawing.Size(184, 23);
			this.addEditFilterButton.TabIndex = 4;
			this.addEditFilterButton.Text = "Filter bearbeiten…";
			this.addEditFilterButton.UseVisualStyleBackColor = true;
			this.addEditFilterButton.Click += new System.EventHandler(this.addEditFilterButton_Click);
			// 
			// punctuationAfterDisplayEditor
			// 
			this.punctuationAfterDisplayEditor.AllowContextMenu = false;
			this.punctuationAfterDisplayEditor.AllowCopy = false;
			this.punctuationAfterDisplayEditor.AllowCut = false;
			this.punctuationAfterDisplayEditor.AllowPaste = false;
			this.punctuationAfterDisplayEditor.Location = new System.Drawing.Point(183, 61);
			this.punctuationAfterDisplayEditor.Name = "punctuationAfterDisplayEditor";
			this.punctuationAfterDisplayEditor.ReadOnly = true;
			this.punctuationAfterDisplayEditor.Size = new System.Drawing.Size(478, 21);
			this.punctuationAfterDisplayEditor.TabIndex = 1;
			// 
			// punctuationBeforeDisplayEditor
			// 
			this.punctuationBeforeDisplayEditor.AllowContextMenu = false;
			this.punctuationBeforeDisplayEditor.AllowCopy = false;
			this.punctuationBeforeDisplayEditor.AllowCut = false;
			this.punctuationBeforeDisplayEditor.AllowPaste = false;
			this.punctuationBeforeDisplayEditor.Location = new System.Drawing.Point(183, 0);
			this.punctuationBeforeDisplayEditor.Name = "punctuationBeforeDisplayEditor";
			this.punctuationBeforeDisplayEditor.ReadOnly = true;
			this.punctuationBeforeDisplayEditor.Size = new System.Drawing.Size(478, 21);
			this.punctuationBeforeDisplayEditor.TabIndex = 5;
			// 
			// punctuationAfterFontStyleEditor
			// 
			this.punctuationAfterFontStyleEditor.AllowContextMenu = false;
			this.punctuationAfterFontStyleEditor.AllowCut = false;
			this.punctuationAfterFontStyleEditor.AllowPaste = false;
			this.punctuationAfterFontStyleEditor.AllowUndo = false;
			this.punctuationAfterFontStyleEditor.AllowZoom = false;
			this.punctuationAfterFontStyleEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.punctuationAfterFontStyleEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.DropDownList;
			this.punctuationAfterFontStyleEditor.Location = new System.Drawing.Point(441, 81);
			this.punctuationAfterFontStyleEditor.Margin = new System.Windows.Forms.Padding(10, 0, 0, 0);
			this.punctuationAfterFontStyleEditor.Name = "punctuationAfterFontStyleEditor";
			this.punctuationAfterFontStyleEditor.ReadOnly = true;
			this.punctuationAfterFontStyleEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.One;
			this.punctuationAfterFontStyleEditor.Size = new System.Drawing.Size(220, 21);
			this.punctuationAfterFontStyleEditor.TabIndex = 3;
			this.punctuationAfterFontStyleEditor.CloseDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormClosingEventHandler(this.fontStyleEditor_CloseCustomDropDownForm);
			this.punctuationAfterFontStyleEditor.InitializeDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormInitializingEventHandler(this.fontStyleEditor_InitializeCustomDropDownForm);
			// 
			// punctuationBeforeFontStyleEditor
			// 
			this.punctuationBeforeFontStyleEditor.AllowContextMenu = false;
			this.punctuationBeforeFontStyleEditor.AllowCut = false;
			this.punctuationBeforeFontStyleEditor.AllowPaste = false;
			this.punctuationBeforeFontStyleEditor.AllowUndo = false;
			this.punctuationBeforeFontStyleEditor.AllowZoom = false;
			this.punctuationBeforeFontStyleEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.punctuationBeforeFontStyleEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.DropDownList;
			this.punctuationBeforeFontStyleEditor.Location = new System.Drawing.Point(441, 20);
			this.punctuationBeforeFontStyleEditor.Margin = new System.Windows.Forms.Padding(10, 0, 0, 0);
			this.punctuationBeforeFontStyleEditor.Name = "punctuationBeforeFontStyleEditor";
			this.punctuationBeforeFontStyleEditor.ReadOnly = true;
			this.punctuationBeforeFontStyleEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.One;
			this.punctuationBeforeFontStyleEditor.Size = new System.Drawing.Size(220, 21);
			this.punctuationBeforeFontStyleEditor.TabIndex = 7;
			this.punctuationBeforeFontStyleEditor.CloseDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormClosingEventHandler(this.fontStyleEditor_CloseCustomDropDownForm);
			this.punctuationBeforeFontStyleEditor.InitializeDropDownCustomForm += new ZenlaNia.Controls.DropDownCustomFormInitializingEventHandler(this.fontStyleEditor_InitializeCustomDropDownForm);
			// 
			// allFieldsRequiredCheckBox
			// 
			this.allFieldsRequiredCheckBox.AutoSize = true;
			this.allFieldsRequiredCheckBox.Location = new System.Drawing.Point(0, 0);
			this.allFieldsRequiredCheckBox.Margin = new System.Windows.Forms.Padding(0, 0, 0, 10);
			this.allFieldsRequiredCheckBox.Name = "allFieldsRequiredCheckBox";
			this.allFieldsRequiredCheckBox.Size = new System.Drawing.Size(285, 17);
			this.allFieldsRequiredCheckBox.TabIndex = 0;
			this.allFieldsRequiredCheckBox.Text = "Nur anzeigen, wenn alle Feldelemente Daten enthalten";
			// 
			// punctuationAfterLabel
			// 
			this.punctuationAfterLabel.AutoSize = false;
			this.punctuationAfterLabel.Location = new System.Drawing.Point(0, 63);
			this.punctuationAfterLabel.Margin = new System.Windows.Forms.Padding(0);
			this.punctuationAfterLabel.Name = "punctuationAfterLabel";
			this.punctuationAfterLabel.Size = new System.Drawing.Size(180, 17);
			this.punctuationAfterLabel.TabIndex = 0;
			this.punctuationAfterLabel.Text = "Interpunktion danach:";
			// 
			// punctuationAfterEditor
			// 
			this.punctuationAfterEditor.AcceptsTab = true;
			this.punctuationAfterEditor.Location = new System.Drawing.Point(183, 81);
			this.punctuationAfterEditor.MaxLength = 100;
			this.punctuationAfterEditor.Multiline = true;
			this.punctuationAfterEditor.Name = "punctuationAfterEditor";
			this.punctuationAfterEditor.Size = new System.Drawing.Size(259, 42);
			this.punctuationAfterEditor.TabIndex = 2;
			this.punctuationAfterEditor.TextChanged += new System.EventHandler(this.punctuationAfterEditor_TextChanged);
			// 
			// punctuationBeforeLabel
			// 
			this.punctuationBeforeLabel.AutoSize = false;
			this.punctuationBeforeLabel.Location = new System.Drawing.Point(0, 2);
			this.punctuationBeforeLabel.Margin = new System.Windows.Forms.Padding(0);
			this.punctuationBeforeLabel.Name = "punctuationBeforeLabel";
			this.punctuationBeforeLabel.Size = new System.Drawing.Size(180, 17);
			this.punctuationBeforeLabel.TabIndex = 4;
			this.punctuationBeforeLabel.Text = "Interpunktion davor:";
			// 
			// punctuationBeforeEditor
			// 
			this.punctuationBeforeEditor.AcceptsTab = true;
			this.punctuationBeforeEditor.Location = new System.Drawing.Point(183, 20);
			this.punctuationBeforeEditor.MaxLength = 100;
			this.punctuationBeforeEditor.Multiline = true;
			this.punctuationBeforeEditor.Name = "punctuationBeforeEditor";
			this.punctuationBeforeEditor.Size = new System.Drawing.Size(259, 42);
			this.punctuationBeforeEditor.TabIndex = 6;
			this.punctuationBeforeEditor.TextChanged += new System.EventHandler(this.punctuationBeforeEditor_TextChanged);
			// 
			// nameLabel
			// 
			this.nameLabel.AutoSize = false;
			this.nameLabel.Location = new System.Drawing.Point(0, 2);
			this.nameLabel.Margin = new System.Windows.Forms.Padding(0);
			this.nameLabel.Name = "nameLabel";
			this.nameLabel.Size = new System.Drawing.Size(180, 17);
			this.nameLabel.TabIndex = 0;
			this.nameLabel.Text = "Beschriftung:";
			// 
			// namePreviewEditor
			// 
			this.namePreviewEditor.AllowCut = false;
			this.namePreviewEditor.AllowPaste = false;
			this.namePreviewEditor.Location = new System.Drawing.Point(183, 20);
			this.namePreviewEditor.Name = "namePreviewEditor";
			this.namePreviewEditor.ReadOnly = true;
			this.namePreviewEditor.Size = new System.Drawing.Size(478, 21);
			this.namePreviewEditor.TabIndex = 3;
			// 
			// nameEditor
			// 
			this.nameEditor.Location = new System.Drawing.Point(183, 0);
			this.nameEditor.Name = "nameEditor";
			this.nameEditor.Size = new System.Drawing.Size(478, 21);
			this.nameEditor.TabIndex = 1;
			this.nameEditor.TextChanged += new System.EventHandler(this.nameEditor_TextChanged);
			// 
			// namePreviewLabel
			// 
			this.namePreviewLabel.AutoSize = false;
			this.namePreviewLabel.Location = new System.Drawing.Point(0, 23);
			this.namePreviewLabel.Margin = new System.Windows.Forms.Padding(0);
			this.namePreviewLabel.Name = "namePreviewLabel";
			this.namePreviewLabel.Size = new System.Drawing.Size(180, 17);
			this.namePreviewLabel.TabIndex = 2;
			this.namePreviewLabel.Text = "Vorschau:";
			// 
			// notesLabel
			// 
			this.notesLabel.AutoSize = false;
			this.notesLabel.Location = new System.Drawing.Point(0, 2);
			this.notesLabel.Name = "notesLabel";
			this.notesLabel.Size = new System.Drawing.Size(180, 17);
			this.notesLabel.TabIndex = 0;
			this.notesLabel.Text = "Notiz:";
			// 
			// notesEditor
			// 
			this.notesEditor.Location = new System.Drawing.Point(180, 0);
			this.notesEditor.MaxLength = 1024;
			this.notesEditor.Multiline = true;
			this.notesEditor.Name = "notesEditor";
			this.notesEditor.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
			this.notesEditor.Size = new System.Drawing.Size(481, 80);
			this.notesEditor.TabIndex = 1;
			// 
			// mainTableLayoutPanel
			// 
			this.mainTableLayoutPanel.AutoSize = true;
			this.mainTableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.mainTableLayoutPanel.BackColor = System.Drawing.Color.Transparent;
			this.mainTableLayoutPanel.ColumnCount = 1;
			this.mainTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.mainTableLayoutPanel.Controls.Add(this.importantHintLabel, 0, 5);
			this.mainTableLayoutPanel.Controls.Add(this.filterGroupBoxCheckBox, 0, 4);
			this.mainTableLayoutPanel.Controls.Add(this.allFieldsRequiredCheckBox, 0, 0);
			this.mainTableLayoutPanel.Controls.Add(this.notesPanel, 0, 3);
			this.mainTableLayoutPanel.Controls.Add(this.punctuationPanel, 0, 2);
			this.mainTableLayoutPanel.Controls.Add(this.namePanel, 0, 1);
			this.mainTableLayoutPanel.Location = new System.Drawing.Point(10, 10);
			this.mainTableLayoutPanel.Name = "mainTableLayoutPanel";
			this.mainTableLayoutPanel.RowCount = 6;
			this.mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.mainTableLayoutPanel.Size = new System.Drawing.Size(690, 638);
			this.mainTableLayoutPanel.TabIndex = 21;
			// 
			// filterGroupBoxCheckBox
			// 
			this.filterGroupBoxCheckBox.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.ToolbarCaption;
			this.filterGroupBoxCheckBox.Controls.Add(this.filterGroupBoxCheckBoxPanel);
			this.filterGroupBoxCheckBox.ExpandedSize = new System.Drawing.Size(670, 172);
			this.filterGroupBoxCheckBox.ExpansionIndicator = Infragistics.Win.Misc.GroupBoxExpansionIndicator.CheckBox;
			this.filterGroupBoxCheckBox.Location = new System.Drawing.Point(10, 366);
			this.filterGroupBoxCheckBox.Margin = new System.Windows.Forms.Padding(10);
			this.filterGroupBoxCheckBox.Name = "filterGroupBoxCheckBox";
			this.filterGroupBoxCheckBox.Size = new System.Drawing.Size(670, 172);
			this.filterGroupBoxCheckBox.TabIndex = 1;
			this.filterGroupBoxCheckBox.Text = "Zusätzliches Filtern der Text-Ausgabe mit Programm-Code";
			this.filterGroupBoxCheckBox.ExpandedStateChanged += new System.EventHandler(this.filterGroupBoxCheckBox_ExpandedStateChanged);
			// 
			// filterGroupBoxCheckBoxPanel
			// 
			this.filterGroupBoxCheckBoxPanel.Controls.Add(this.deleteFilterButton);
			this.filterGroupBoxCheckBoxPanel.Controls.Add(this.filterNotesEditor);
			this.filterGroupBoxCheckBoxPanel.Controls.Add(this.filterNameEditor);
			this.filterGroupBoxCheckBoxPanel.Controls.Add(this.filterNotesLabel);
			this.filterGroupBoxCheckBoxPanel.Controls.Add(this.filterNameLabel);
			this.filterGroupBoxCheckBoxPanel.Controls.Add(this.addEditFilterButton);
			this.filterGroupBoxCheckBoxPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.filterGroupBoxCheckBoxPanel.Location = new System.Drawing.Point(2, 16);
			this.filterGroupBoxCheckBoxPanel.Name = "filterGroupBoxCheckBoxPanel";
			this.filterGroupBoxCheckBoxPanel.Size = new System.Drawing.Size(666, 154);
			this.filterGroupBoxCheckBoxPanel.TabIndex = 0;
			// 
			// deleteFilterButton
			// 
			this.deleteFilterButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.deleteFilterButton.Location = new System.Drawing.Point(475, 122);
			this.deleteFilterButton.Name = "deleteFilterButton";
			this.deleteFilterButton.Size = new System.Drawing.Size(184, 23);
			this.deleteFilterButton.TabIndex = 5;
			this.deleteFilterButton.Text = "Filter löschen…";
			this.deleteFilterButton.UseVisualStyleBackColor = true;
			this.deleteFilterButton.Click += new System.EventHandler(this.deleteFilterButton_Click);
			// 
			// filterNotesEditor
			// 
			this.filterNotesEditor.Location = new System.Drawing.Point(178, 32);
			this.filterNotesEditor.MaxLength = 1024;
			this.filterNotesEditor.Multiline = true;
			this.filterNotesEditor.Name = "filterNotesEditor";
			this.filterNotesEditor.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
			this.filterNotesEditor.Size = new System.Drawing.Size(481, 79);
			this.filterNotesEditor.TabIndex = 3;
			// 
			// filterNameEditor
			// 
			this.filterNameEditor.Location = new System.Drawing.Point(178, 12);
			this.filterNameEditor.Name = "filterNameEditor";
			this.filterNameEditor.Size = new System.Drawing.Size(481, 21);
			this.filterNameEditor.TabIndex = 1;
			// 
			// filterNotesLabel
			// 
			this.filterNotesLabel.AutoSize = false;
			this.filterNotesLabel.Location = new System.Drawing.Point(25, 34);
			this.filterNotesLabel.Margin = new System.Windows.Forms.Padding(0);
			this.filterNotesLabel.Name = "filterNotesLabel";
			this.filterNotesLabel.Size = new System.Drawing.Size(150, 17);
			this.filterNotesLabel.TabIndex = 2;
			this.filterNotesLabel.Text = "Beschreibung:";
			// 
			// filterNameLabel
			// 
			this.filterNameLabel.AutoSize = false;
			this.filterNameLabel.Location = new System.Drawing.Point(25, 14);
			this.filterNameLabel.Margin = new System.Windows.Forms.Padding(0);
			this.filterNameLabel.Name = "filterNameLabel";
			this.filterNameLabel.Size = new System.Drawing.Size(150, 17);
			this.filterNameLabel.TabIndex = 0;
			this.filterNameLabel.Text = "Name des Filters:";
			// 
			// notesPanel
			// 
			this.notesPanel.Controls.Add(this.notesEditor);
			this.notesPanel.Controls.Add(this.notesLabel);
			this.notesPanel.Location = new System.Drawing.Point(10, 266);
			this.notesPanel.Margin = new System.Windows.Forms.Padding(10);
			this.notesPanel.Name = "notesPanel";
			this.notesPanel.Size = new System.Drawing.Size(670, 80);
			this.notesPanel.TabIndex = 24;
			// 
			// punctuationPanel
			// 
			this.punctuationPanel.Controls.Add(this.punctuationAfterDisplayEditor);
			this.punctuationPanel.Controls.Add(this.punctuationAfterLabel);
			this.punctuationPanel.Controls.Add(this.punctuationAfterFontStyleEditor);
			this.punctuationPanel.Controls.Add(this.punctuationAfterEditor);
			this.punctuationPanel.Controls.Add(this.punctuationBeforeDisplayEditor);
			this.punctuationPanel.Controls.Add(this.punctuationBeforeFontStyleEditor);
			this.punctuationPanel.Controls.Add(this.punctuationBeforeEditor);
			this.punctuationPanel.Controls.Add(this.punctuationBeforeLabel);
			this.punctuationPanel.Location = new System.Drawing.Point(10, 120);
			this.punctuationPanel.Margin = new System.Windows.Forms.Padding(10);
			this.punctuationPanel.Name = "punctuationPanel";
			this.punctuationPanel.Size = new System.Drawing.Size(670, 126);
			this.punctuationPanel.TabIndex = 23;
			// 
			// namePanel
			// 
			this.namePanel.Controls.Add(this.idEditor);
			this.namePanel.Controls.Add(this.idLabel);
			this.namePanel.Controls.Add(this.nameLabel);
			this.namePanel.Controls.Add(this.nameEditor);
			this.namePanel.Controls.Add(this.namePreviewLabel);
			this.namePanel.Controls.Add(this.namePreviewEditor);
			this.namePanel.Location = new System.Drawing.Point(10, 37);
			this.namePanel.Margin = new System.Windows.Forms.Padding(10);
			this.namePanel.Name = "namePanel";
			this.namePanel.Size = new System.Drawing.Size(670, 63);
			this.namePanel.TabIndex = 22;
			// 
			// idEditor
			// 
			this.idEditor.AllowCut = false;
			this.idEditor.AllowPaste = false;
			this.idEditor.Location = new System.Drawing.Point(183, 40);
			this.idEditor.Name = "idEditor";
			this.idEditor.ReadOnly = true;
			this.idEditor.Size = new System.Drawing.Size(478, 21);
			this.idEditor.TabIndex = 5;
			// 
			// idLabel
			// 
			this.idLabel.AutoSize = false;
			this.idLabel.Location = new System.Drawing.Point(0, 44);
			this.idLabel.Margin = new System.Windows.Forms.Padding(0);
			this.idLabel.Name = "idLabel";
			this.idLabel.Size = new System.Drawing.Size(180, 17);
			this.idLabel.TabIndex = 4;
			this.idLabel.Text = "Id:";
			// 
			// filterPictureBox
			// 
			this.filterPictureBox.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Gear;
			this.filterPictureBox.Location = new System.Drawing.Point(703, 376);
			this.filterPictureBox.Name = "filterPictureBox";
			this.filterPictureBox.Size = new System.Drawing.Size(16, 16);
			this.filterPictureBox.TabIndex = 29;
			this.filterPictureBox.TabStop = false;
			// 
			// importantHintLabel
			// 
			appearance1.FontData.UnderlineAsString = "True";
			this.importantHintLabel.ActiveLinkAppearance = appearance1;
			appearance2.FontData.UnderlineAsString = "True";
			this.importantHintLabel.HotTrackLinkAppearance = appearance2;
			appearance3.FontData.UnderlineAsString = "False";
			appearance3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(102)))), ((int)(((byte)(204)))));
			this.importantHintLabel.LinkAppearance = appearance3;
			this.importantHintLabel.Location = new System.Drawing.Point(10, 558);
			this.importantHintLabel.Margin = new System.Windows.Forms.Padding(10);
			this.importantHintLabel.Name = "importantHintLabel";
			this.importantHintLabel.Size = new System.Drawing.Size(670, 70);
			this.importantHintLabel.TabIndex = 25;
			this.importantHintLabel.TabStop = true;
			this.importantHintLabel.Value = resources.GetString("importantHintLabel.Value");
			this.importantHintLabel.Visible = false;
			appearance4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(102)))), ((int)(((byte)(204)))));
			this.importantHintLabel.VisitedLinkAppearance = appearance4;
			// 
			// ComponentPartPropertyEditorControl
			// 
			this.AutoScroll = true;
			this.AutoScrollMargin = new System.Drawing.Size(10, 10);
			this.Controls.Add(this.filterPictureBox);
			this.Controls.Add(this.mainTableLayoutPanel);
			this.Name = "ComponentPartPropertyEditorControl";
			this.Padding = new System.Windows.Forms.Padding(5);
			this.Size = new System.Drawing.Size(794, 690);
			this.mainTableLayoutPanel.ResumeLayout(false);
			this.mainTableLayoutPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.filterGroupBoxCheckBox)).EndInit();
			this.filterGroupBoxCheckBox.ResumeLayout(false);
			this.filterGroupBoxCheckBoxPanel.ResumeLayout(false);
			this.notesPanel.ResumeLayout(false);
			this.punctuationPanel.ResumeLayout(false);
			this.namePanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.filterPictureBox)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
