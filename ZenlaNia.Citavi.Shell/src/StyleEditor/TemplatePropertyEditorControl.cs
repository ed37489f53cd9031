/*
 * Shows one citation template's name, notes and two ambiguity-resolving check boxes in a style
 * editor panel, and writes user edits back into the template. Assigning Template, directly or
 * through IPropertyEditorControl.SelectedObject, first runs Accept so pending edits land in the
 * outgoing template, then RefreshInternal loads the incoming one into the controls. The shared
 * _eventsEnabled flag is cleared while code fills the controls, so the change handlers ignore
 * those updates and only user input reaches the template. OnLoad loads, localizes and attaches the
 * cell painter; Dispose detaches it.
 */
#region Using directives

using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Citavi.Shell.Properties;
using ZenlaNia.Controls;
using ZenlaNia.Controls.Helpers;
using ZenlaNia.Drawing;
using ZenlaNia.Logging;
using ZenlaNia.Resources;
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using _Resources = ZenlaNia.Citavi.Shell.Properties.Resources;

#endregion

namespace ZenlaNia.Citavi.Shell.StyleEditor
{
    /// <exclude/>    
    internal partial class TemplatePropertyEditorControl : UserControl, IPropertyEditorControl
    {
        #region Fields

        /// <summary>
        /// Owner passed by the internal constructor. It supplies the read-only colour, opens the
        /// condition editor and refreshes template panels and the caption after a rename.
        /// </summary>
        private StyleEditorControl _styleEditor;

        /// <summary>
        /// False while code writes into controls, so the CheckedChanged and UserInputChanged
        /// handlers return early. RefreshInternal and RefreshAmbiguityResolvingCheckBoxes save and
        /// restore the previous value, so a nested call does not re-enable events too early. Accept
        /// and UpdateGui reset it to true outright.
        /// </summary>
        private bool _eventsEnabled = true;
        private ColorScheme _colorScheme = ColorSchemes.Blue;

        private Template _template;
        /// <summary>
        /// Records whether the CellPaint handler is attached, so ObserveMainTableLayoutPanel never
        /// adds it twice or removes it when it is absent.
        /// </summary>
        private bool _observeMainTableLayoutPanel;

        #endregion

        #region Constructors

        public TemplatePropertyEditorControl()
        {
            DoubleBuffered = true;
            InitializeComponent();
            Dock = DockStyle.Fill;
        }
        internal TemplatePropertyEditorControl(StyleEditorControl styleEditor)
            : this()
        {
            _styleEditor = styleEditor;
        }

        #endregion

        #region Properties

        [SuppressMessage("Microsoft.Usage", "CA2215:DisposeMethodsShouldCallBaseClassDispose")]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ColorScheme ColorScheme => _colorScheme;
        [SuppressMessage("Microsoft.Usage", "CA2215:DisposeMethodsShouldCallBaseClassDispose")]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Template Template
        {
            get { return _template; }
            // Only a different reference does any work; assigning the current template again does
            // not even refresh. Accept must run while _template still points to the old template,
            // otherwise its unsaved control values would be written into the new one.
            set
            {
                if (value != _template)
                {
                    Accept();
                    _template = value;
                    RefreshInternal();
                }
            }
        }

        private CultureInfo UICulture
        {
            get
            {
                if (!Environment.DesignTime)
                {
                    if (Program.Engine == null)
                        return CultureInfo.GetCultureInfo("en");

                    else if (string.Equals(Program.Engine.Settings.General.UICulture.TwoLetterISOLanguageName, "de", StringComparison.OrdinalIgnoreCase))
                    {
                        return CultureInfo.GetCultureInfo("de");
                    }
                    else
                    {
                        return CultureInfo.GetCultureInfo("en");
                    }
                }

                return CultureInfo.GetCultureInfo("en");
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Stores the notes and the "always" box in the current template. The "always" flag is
        /// saved as checked only if the use case exists, inherits from nothing and has a rule set
        /// whose type is not Actions. Otherwise false is stored; for example, an inherited use case
        /// whose box shows ticked still saves false. The "never" flag is not written here and
        /// reaches the template only through its CheckedChanged handler. The early return still
        /// runs the finally block.
        /// </summary>
        private void Accept()
        {
            try
            {
                _eventsEnabled = false;

                if (Template == null)
                    return;

                Template.Notes = notesEditor.Text;
                Template.AlwaysUseThisForAmbiguityResolving =
                    Template.TemplateUseCase is {
                        InheritFrom: null,
                        RuleSet.RuleSetType: not RuleSetType.Actions
                    } && alwaysUseThisForAmbiguityResolvingCheckBox.Checked;
            }
            finally
            {
                _eventsEnabled = true;
            }
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Unhook CellPaint before the base class releases the controls.
                ObserveMainTableLayoutPanel(false);
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Replaces the designer's German texts with resource strings and reloads the localized
        /// name. OnLoad calls this after RefreshInternal, so the name is set a second time.
        /// </summary>
        public void Localize()
        {
            nameLabel.Text = ZenlaNia.Resources.StyleEditor.TemplatePropertyEditorControl_nameLabel;
            notesLabel.Text = ZenlaNia.Resources.StyleEditor.TemplatePropertyEditorControl_notesLabel;
            conditionButton.Text = ZenlaNia.Resources.StyleEditor.TemplatePropertyEditorControl_conditionButton;

            alwaysUseThisForAmbiguityResolvingCheckBox.Text = ZenlaNia.Resources.StyleEditor.TemplatePropertyEditorControl_alwaysUseThisForAmbiguityResolvingCheckBox;
            neverUseThisForAmbiguityResolvingCheckBox.Text = ZenlaNia.Resources.StyleEditor.TemplatePropertyEditorControl_neverUseThisForAmbiguityResolvingCheckBox;

            if (Template != null)
                nameEditor.Text = Template.NameLocalized;
        }
        /// <summary>
        /// Attaches or detaches the CellPaint handler at most once each way. The flag makes
        /// repeated calls harmless, and the null check covers the case where the designer fields
        /// were never created.
        /// </summary>
        private void ObserveMainTableLayoutPanel(bool start)
        {
            if (mainTableLayoutPanel == null)
                return;

            if (start)
            {
                if (_observeMainTableLayoutPanel)
                    return;

                _observeMainTableLayoutPanel = true;
                mainTableLayoutPanel.CellPaint += mainTableLayoutPanel_CellPaint;
            }
            else
            {
                if (!_observeMainTableLayoutPanel)
                    return;

                _observeMainTableLayoutPanel = false;
                mainTableLayoutPanel.CellPaint -= mainTableLayoutPanel_CellPaint;
            }
        }
        /// <summary>
        /// Order matters here: controls are filled first, then labelled, then painting starts, and
        /// only then does base.OnLoad raise Load for subscribers.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            RefreshInternal();
            Localize();
            ObserveMainTableLayoutPanel(true);
            base.OnLoad(e);
        }
        public override void Refresh()
        {
            RefreshInternal();
            base.Refresh();
        }
        /// <summary>
        /// A conditional template gets an editable name and an enabled condition button; any other
        /// template gets a read-only name in the style editor's read-only colour. The ambiguity
        /// panel is shown only when the citation style enables the additional template options and
        /// the use case has a rule set that is not Actions. If the use case is null, the pattern
        /// fails and the panel is hidden.
        /// </summary>
        private void RefreshInternal()
        {
            if (Template == null)
                return;

            var eventsEnabled = _eventsEnabled;

            try
            {
                _eventsEnabled = false;

                if (Template is ConditionalTemplate)
                {
                    conditionButton.Enabled = true;
                    nameEditor.ReadOnly = false;
                    nameEditor.AllowCut = true;
                    nameEditor.AllowPaste = true;
                    nameEditor.BackColor = Color.White;
                }
                else
                {
                    conditionButton.Enabled = false;
                    nameEditor.ReadOnly = true;
                    nameEditor.BackColor = _styleEditor.ColorScheme.ReadOnly;
                }

                nameEditor.Text = Template.NameLocalized;
                notesEditor.Text = Template.Notes;

                RefreshAmbiguityResolvingCheckBoxes();
                ambiguityResolvingPanel.Visible = Template.CitationStyle.AmbiguityResolvingShowAdditionalTemplateOptions
                                                  && Template.TemplateUseCase is
                                                  {
                                                      RuleSet.RuleSetType: not RuleSetType.Actions
                                                  };
            }
            finally
            {
                _eventsEnabled = eventsEnabled;
            }
        }
        /// <summary>
        /// Loads both boxes from the template with events suspended. Each box handler calls this
        /// after its write, so both boxes show what the template holds, not only the box that was
        /// clicked.
        /// </summary>
        private void RefreshAmbiguityResolvingCheckBoxes()
        {
            if (Template is null)
            {
                return;
            }

            var eventsEnabled = _eventsEnabled;

            try
            {
                _eventsEnabled = false;
                alwaysUseThisForAmbiguityResolvingCheckBox.Checked = Template.AlwaysUseThisForAmbiguityResolving;
                neverUseThisForAmbiguityResolvingCheckBox.Checked = Template.NeverUseThisForAmbiguityResolving;
            }
            finally
            {
                _eventsEnabled = eventsEnabled;
            }
        }

        /// <summary>
        /// Recomputes panel visibility and whether the boxes can be edited. If the use case
        /// inherits, both boxes are disabled and show whether any template of the parent has the
        /// flag. For example, if the parent has two templates and one has "always" set, the always
        /// box is ticked. Events are suspended while doing this so the inherited values are not
        /// written into this template.
        /// </summary>
        public void UpdateGui()
        {
            if (Template is null || Template.TemplateUseCase is null)
            {
                return;
            }

            ambiguityResolvingPanel.Visible = Template.CitationStyle.AmbiguityResolvingShowAdditionalTemplateOptions 
                                              && Template.TemplateUseCase is {
                                                  RuleSet.RuleSetType: not RuleSetType.Actions
                                              };

            var propertiesEnabled = Template.TemplateUseCase.InheritFrom is null;
            alwaysUseThisForAmbiguityResolvingCheckBox.Enabled = propertiesEnabled;
            neverUseThisForAmbiguityResolvingCheckBox.Enabled = propertiesEnabled;

            if (Template.TemplateUseCase.InheritFrom != null)
            {
                _eventsEnabled = false;
                alwaysUseThisForAmbiguityResolvingCheckBox.Checked = Template.TemplateUseCase.InheritFrom.Templates.Any(template => template.AlwaysUseThisForAmbiguityResolving);
                neverUseThisForAmbiguityResolvingCheckBox.Checked = Template.TemplateUseCase.InheritFrom.Templates.Any(template => template.NeverUseThisForAmbiguityResolving);
                _eventsEnabled = true;
            }
        }

        /// <summary>
        /// Writes the user's click straight into the template, then reloads both boxes from it.
        /// </summary>
        private void alwaysUseThisForAmbiguityResolving_CheckedChanged(object sender, EventArgs e)
        {
            if (!_eventsEnabled)
                return;

            if (Template is null)
            {
                return;
            }

            Template.AlwaysUseThisForAmbiguityResolving = alwaysUseThisForAmbiguityResolvingCheckBox.Checked;
            RefreshAmbiguityResolvingCheckBoxes();
        }
        private void neverUseThisForAmbiguityResolving_CheckedChanged(object sender, EventArgs e)
        {
            if (!_eventsEnabled)
                return;

            if (Template is null)
            {
                return;
            }

            Template.NeverUseThisForAmbiguityResolving = neverUseThisForAmbiguityResolvingCheckBox.Checked;
            RefreshAmbiguityResolvingCheckBoxes();
        }

        /// <summary>
        /// Ignored while events are suspended. Fallback templates are excluded first, and only a
        /// conditional template opens the condition editor through the owner.
        /// </summary>
        private void conditionButton_Click(object sender, EventArgs e)
        {
            if (_eventsEnabled)
            {
                if (Template is FallbackTemplate)
                    return;

                if (Template is ConditionalTemplate conditionalTemplate)
                {
                    _styleEditor.EditTemplateConditions(conditionalTemplate);
                }
            }
        }
        /// <summary>
        /// The table has rows 0 to 2, so the fill reaches rows 1 and 2 and paints them in the
        /// system Control colour. Row 1 gets a full border, row 2 gets no bottom border, and the
        /// condition button row gets none. An InvalidOperationException is tracked instead of
        /// rethrown, so a painting failure does not escape the paint event.
        /// </summary>
        private void mainTableLayoutPanel_CellPaint(object sender, TableLayoutCellPaintEventArgs e)
        {
            try
            {
                // Add: Hintergrundfarbe für Edit Controls
                if (e.Row >= 1 && e.Row < 5)
                {
                    var g = e.Graphics;
                    var cellBounds = e.CellBounds;
                    using (var SolidBrush = new SolidBrush(Color.FromName("Control")))
                    {
                        g.FillRectangle(SolidBrush, cellBounds);
                    }
                }

                Pen p = Pens.Gray;
                switch (e.Row)
                {
                    case 0:
                        break;
                    case 1:
                        TableLayoutPanelHelper.DrawCellBorder(mainTableLayoutPanel, Border.ALL, e, p);
                        break;
                    case 2:
                        TableLayoutPanelHelper.DrawCellBorder(mainTableLayoutPanel, Border.TOP | Border.LEFT | Border.RIGHT, e, p);
                        break;
                }
            }
            catch (InvalidOperationException ex)
            {
                ex.TrackException();
            }
        }

        /// <summary>
        /// Only conditional templates can be renamed. Blank or whitespace input is not stored, so
        /// the template keeps its last non-blank name. After a rename, the active template panel's
        /// label is refreshed. If there is none, the matching panel in the active use-case panel
        /// gets the full localized name. The property panel caption is refreshed in either case.
        /// </summary>
        private void nameEditor_UserInputChanged(object sender, EventArgs e)
        {
            if (!_eventsEnabled)
                return;

            var conditionalTemplate = Template as ConditionalTemplate;

            if (conditionalTemplate == null)
                return;

            if (string.IsNullOrWhiteSpace(nameEditor.Text))
                return;

            conditionalTemplate.Name = nameEditor.Text;
            if (_styleEditor.ActiveTemplatePanel != null)
            {
                _styleEditor.ActiveTemplatePanel.RefreshNameLabelText();
            }
            else
            {
                var pnlTemplate = (from item in _styleEditor.ActiveTemplateUseCasePanel.TemplatePanels
                                   where item.Template == conditionalTemplate
                                   select item).FirstOrDefault();

                if (pnlTemplate != null)
                {
                    pnlTemplate.Text = conditionalTemplate.FullNameLocalized;
                }
            }
            _styleEditor.RefreshPropertyPanelCaption();
        }
        /// <summary>
        /// When focus leaves a blank name box, the stored name is restored; because of the check in
        /// the input handler, that is the last non-blank value.
        /// </summary>
        private void nameEditor_Validated(object sender, EventArgs e)
        {
            if (!_eventsEnabled)
                return;

            if (string.IsNullOrWhiteSpace(nameEditor.Text))
                nameEditor.Text = Template.Name;
        }

        /// <summary>
        /// Notes are saved on every keystroke; Accept saves them again when the template is
        /// switched.
        /// </summary>
        private void notesEditor_UserInputChanged(object sender, EventArgs e)
        {
            if (!_eventsEnabled)
                return;

            Template.Notes = notesEditor.Text;
        }
        private void notesEditor_Validated(object sender, EventArgs e)
        {
        }

        #region IPropertyEditorControl Members

        /// <summary>
        /// A value that is not a Template throws on the cast, so callers check AcceptsObject first.
        /// Null is accepted: Accept runs, then RefreshInternal returns early and the controls keep
        /// the previous template's values.
        /// </summary>
        object IPropertyEditorControl.SelectedObject { get => Template; set => Template = (Template)value; }
        void IPropertyEditorControl.Accept() => Accept();
        bool IPropertyEditorControl.AcceptsObject(object selectedObject) => selectedObject is Template;
        /// <summary>
        /// Stores the scheme exposed by the ColorScheme property and rejects null. RefreshInternal
        /// takes its read-only colour from the owner's scheme, not from this one.
        /// </summary>
        void IPropertyEditorControl.ChangeColorScheme(ColorScheme colorScheme)
        {
            if (colorScheme == null)
                throw new ArgumentNullException("colorScheme");

            _colorScheme = colorScheme;
        }
        bool IPropertyEditorControl.Visible { get => Visible; set => Visible = value; }

        #endregion

        #endregion
    }
}
