/*
 * Shows, in one scrolling top-down column for a single reference type, a header editor for each of
 * the bibliography, footnote and in-text citation rule sets, each followed by template panels from
 * that rule set's matching use case. Panels go in through TemplatePanelCollection, which
 * subscribes this panel's mouse, double-click and change handlers. The mouse handler keeps a
 * Ctrl/Shift-aware selection and tells the StyleEditorControl which template the property panel
 * should show. Template changes refresh the preview and are raised again later as TemplateChanged.
 * InsertTemplate, RemoveTemplate and RefreshRuleSet keep the panels in line with edits to the use
 * cases.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Controls;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Shell.StyleEditor
{
  internal class TemplateUseCasePanel : FlowLayoutPanel
  {
    #region Events

    /// <summary>
    /// Raised through BeginInvoke from TemplatePanel_TemplateChanged, so subscribers run after the
    /// current message finishes, not inside the panel's own change event.
    /// </summary>
    public event TemplateChangedEventHandler TemplateChanged;

    #endregion

    #region Fields

    /// <summary>
    /// Each header editor's Tag holds the TemplateUseCase it describes. RefreshRuleSet compares
    /// these Tags by reference to find which editor to update.
    /// </summary>
    private ZenlaNia.Controls.TextEditor _bibliographyRuleSetEditor;
    private ZenlaNia.Controls.TextEditor _footnoteRuleSetEditor;
    private ZenlaNia.Controls.TextEditor _inTextCitationRuleSetEditor;
    private TemplatePanelCollection _templatePanels;
    private StyleEditorControl _styleEditor;
    /// <summary>
    /// Explicitly set active panel. When it is null, ActiveTemplatePanel falls back to the last
    /// selected panel.
    /// </summary>
    private TemplatePanel _activeTemplatePanel;
    private SelectedTemplatePanelCollection _selectedTemplatePanels;
    private TemplateUseCase _templateUseCase;

    #endregion

    #region Constructors

    internal TemplateUseCasePanel(StyleEditorControl styleEditor, TemplateUseCase useCase)
    {
      SetStyle(ControlStyles.ResizeRedraw, true);
      // Layout stays suspended until ResumeLayout below, so the many Controls.Add calls in
      // Initialize do not each trigger a layout pass.
      SuspendLayout();

      BackColor = Color.White;
      Dock = DockStyle.Fill;
      // A new GUID string, so every instance has a distinct control name.
      Name = Guid.NewGuid().ToString();

      _styleEditor = styleEditor;
      _templateUseCase = useCase;
      // Both collections must exist before Initialize runs, because Initialize adds panels through
      // TemplatePanels.
      _selectedTemplatePanels = new SelectedTemplatePanelCollection(this);
      _templatePanels = new TemplatePanelCollection(this);

      FlowDirection = FlowDirection.TopDown;
      AutoScroll = true;
      // With TopDown flow and no wrapping, the children stack in a single column, and AutoScroll
      // scrolls it.
      WrapContents = false;

      Initialize();

      ResumeLayout();
    }

    #endregion

    /// <summary>
    /// Returns null when there is no active template panel. It also returns null when reading the
    /// value throws, after reporting the exception to Telemetry as a warning.
    /// </summary>
    internal ComponentPartControl ActiveComponentPartControl
    {
      get
      {
        try
        {
          if (ActiveTemplatePanel == null)
            return null;
          return ActiveTemplatePanel.ActiveComponentPartControl;
        }
        catch (Exception ex)
        {
          Telemetry.TrackException(ex, SeverityLevel.Warning, ExceptionFlow.Eat);
          return null;
        }
      }
    }

    /// <summary>
    /// Resolution order is the explicit field, then the last entry of SelectedTemplatePanels, then
    /// null. Any exception also gives null. Example: no explicit panel and a selection of [A, B]
    /// returns B.
    /// </summary>
    public TemplatePanel ActiveTemplatePanel
    {
      get
      {
        try
        {
          if (_activeTemplatePanel != null)
            return _activeTemplatePanel;
          if (!SelectedTemplatePanels.Any())
            return null;
          return SelectedTemplatePanels[SelectedTemplatePanels.Count - 1];
        }
        catch
        {
          return null;
        }
      }
      // Only stores the value; it raises no event and does not repaint.
      internal set
      {
        if (value == _activeTemplatePanel)
          return;
        _activeTemplatePanel = value;
      }
    }
    
    bool _previewIsStale = true;
    string _previewRtf = string.Empty;
    
    public bool PreviewIsStale
    {
      get { return _previewIsStale; }
      set
      {
        _previewIsStale = value;
      }
    }

    public string PreviewRtf
    {
      get
      {
        if (StyleEditor is null || PreviewIsStale is false)
          return _previewRtf;
        return _previewRtf;
      }
    }

    public SelectedTemplatePanelCollection SelectedTemplatePanels => _selectedTemplatePanels;

    public StyleEditorControl StyleEditor => _styleEditor;

    public TemplatePanelCollection TemplatePanels => _templatePanels;

    public TemplateUseCase TemplateUseCase => _templateUseCase;

    /// <summary>
    /// Returns German only outside design time, when Program.Engine is set and the configured UI
    /// culture's two-letter name is "de" (compared case-insensitively); every other case returns
    /// English. Example: de-AT gives "de", fr-FR gives "en".
    /// </summary>
    private System.Globalization.CultureInfo UICulture
    {
      get
      {
        if (Environment.DesignTime == false)
        {
          if (Program.Engine is null)
            return System.Globalization.CultureInfo.GetCultureInfo("en");
          else
	        if (string.Equals(Program.Engine.Settings.General.UICulture.TwoLetterISOLanguageName, "de", System.StringComparison.OrdinalIgnoreCase))
	        {
                return System.Globalization.CultureInfo.GetCultureInfo("de");
	        }
	        else
	        {
                return System.Globalization.CultureInfo.GetCultureInfo("en");
	        }
        }
        else
        {
          return System.Globalization.CultureInfo.GetCultureInfo("en");
        }
      }
    }

    #region Overrides

    protected override void OnClick(EventArgs e)
    {
      // Focus is taken first, so a click on empty space moves keyboard focus away from any editor
      // inside a template panel.
      Select();
      base.OnClick(e);

      foreach (TemplatePanel panel in TemplatePanels)
      {
        panel.SelectedComponentPartControls.Clear();
        panel.ActiveComponentPartControl = null;
      }
      // Panel selection is cleared first, so the ActiveTemplatePanel check below sees only the
      // explicit field and not the selection fallback.
      SelectedTemplatePanels.Clear();
      if (ActiveTemplatePanel != null)
      {
        // The template is read before the active panel is cleared, because it is needed afterwards
        // to refresh the preview with a Leave event.
        var template = ActiveTemplatePanel.Template;
        ActiveTemplatePanel = null;
        _styleEditor.RefreshPreview(template, TemplateChangedEventType.Leave);
      }
      this.StyleEditor.RefreshPropertyPanel(null);
    }

    protected override void OnLayout(LayoutEventArgs levent)
    {
      foreach (TemplatePanel panel in TemplatePanels)
      {
        // Name labels are resized before base.OnLayout, so the flow layout uses their new widths.
        panel.NameLabel.Width = Width - 60;
      }
      base.OnLayout(levent);
    }

    #endregion

    #region Methods

    internal void ChangeColorScheme()
    {
      foreach (var templatePanel in TemplatePanels)
      {
        templatePanel.ChangeColorScheme();
      }
    }

    /// <summary>
    /// Looks up the use case in the given rule set that has the same ReferenceType and
    /// ParentReferenceType as this panel's use case, and puts it in the editor's Tag. The text uses
    /// the NotInherited format (localized name, type, key), or the Inherited format, which adds the
    /// localized name of the use case it inherits from. The bibliography header gets a top margin
    /// of 15 and the others 30.
    /// </summary>
    private ZenlaNia.Controls.TextEditor CreateRuleSetEditor(RuleSetType ruleSetType)
    {
      var ruleSetEditor = new ZenlaNia.Controls.TextEditor();
      ruleSetEditor.AllowUndo = false;
      ruleSetEditor.Font = Environment.DefaultFont;
      ruleSetEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.Word;
      ruleSetEditor.BorderStyle = ZenlaNia.Controls.BorderStyle.None;
      ruleSetEditor.Size = new Size(Width, 21);
      ruleSetEditor.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

      var ruleSetLocalizedName = ResourceHelper.GetEnumName(typeof(RuleSetType), ruleSetType.ToString());

      var templateUseCase = this.TemplateUseCase.CitationStyle.RuleSets[ruleSetType].TemplateUseCases[this.TemplateUseCase.ReferenceType, this.TemplateUseCase.ParentReferenceType];
      ruleSetEditor.Tag = templateUseCase;

      if (templateUseCase.InheritFrom == null)
        ruleSetEditor.Text = string.Format(ZenlaNia.Resources.StyleEditor.RuleSetEditorText_NotInherited, ruleSetLocalizedName, ruleSetType, templateUseCase.Key);
      else
        ruleSetEditor.Text = string.Format(ZenlaNia.Resources.StyleEditor.RuleSetEditorText_Inherited, ruleSetLocalizedName, ruleSetType, templateUseCase.Key, templateUseCase.InheritFrom.GetNameLocalized(UICulture));

      ruleSetEditor.DetectHiddenLinks = true;
      if (templateUseCase.RuleSet.RuleSetType == RuleSetType.Bibliography)
        ruleSetEditor.Margin = new Padding(10, 15, 10, 0);
      else
        ruleSetEditor.Margin = new Padding(10, 30, 10, 0);

      ruleSetEditor.Tag = templateUseCase;

      return ruleSetEditor;
    }

    /// <summary>
    /// When disposing managed resources, unsubscribes the handlers from every panel before the base
    /// class disposes the child controls.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        foreach (TemplatePanel templatePanel in TemplatePanels)
        {
          ObserveTemplatePanel(templatePanel, false);
        }
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Order matters: each header editor is added and given a flow break, then its rule set's
    /// templates are added. The bibliography section uses this panel's own use case. The footnote
    /// and in-text sections look up the counterpart use case by ReferenceType and
    /// ParentReferenceType. Templates are added from last to first, so Templates [T0, T1, T2]
    /// become collection entries T2, T1, T0.
    /// </summary>
    private void Initialize()
    {
      _bibliographyRuleSetEditor = CreateRuleSetEditor(RuleSetType.Bibliography);
      _bibliographyRuleSetEditor.Scale(Control2.AutoScaleSize);
      Controls.Add(_bibliographyRuleSetEditor);
      SetFlowBreak(_bibliographyRuleSetEditor, true);
      var templateUseCase = this.TemplateUseCase;
      for (var i = templateUseCase.Templates.Count - 1; i >= 0; i--)
      {
        TemplatePanels.Add(templateUseCase.Templates[i]);
      }

      _footnoteRuleSetEditor = CreateRuleSetEditor(RuleSetType.Footnote);
      _footnoteRuleSetEditor.Scale(Control2.AutoScaleSize);
      Controls.Add(_footnoteRuleSetEditor);
      SetFlowBreak(_footnoteRuleSetEditor, true);
      templateUseCase = this.StyleEditor.CitationStyle.FootnoteRuleSet.TemplateUseCases[this.TemplateUseCase.ReferenceType, this.TemplateUseCase.ParentReferenceType];
      for (var i = templateUseCase.Templates.Count - 1; i >= 0; i--)
      {
        TemplatePanels.Add(templateUseCase.Templates[i]);
      }

      _inTextCitationRuleSetEditor = CreateRuleSetEditor(RuleSetType.InTextCitation);
      _inTextCitationRuleSetEditor.Scale(Control2.AutoScaleSize);
      Controls.Add(_inTextCitationRuleSetEditor);
      SetFlowBreak(_inTextCitationRuleSetEditor, true);

      templateUseCase = this.StyleEditor.CitationStyle.InTextCitationRuleSet.TemplateUseCases[this.TemplateUseCase.ReferenceType, this.TemplateUseCase.ParentReferenceType];
      for (var i = templateUseCase.Templates.Count - 1; i >= 0; i--)
        TemplatePanels.Add(templateUseCase.Templates[i]);
    }

    internal void InsertTemplate(Template template)
    {
      TemplatePanel insertedTemplate = null;
      // The template must already sit in its use case at index 1 or higher; at index 0 the
      // predecessor index is -1 and the indexer throws.
      var predecessor = template.TemplateUseCase.Templates[template.TemplateUseCase.Templates.IndexOf(template) - 1];
      foreach (var templatePanel in TemplatePanels)
      {
        if (templatePanel.Template != predecessor) continue;
        // The panel is inserted at the predecessor panel's index, which is just before it,
        // matching the reversed order. Example: panels T2, T0 plus new T1 with predecessor T0 at
        // index 1 give T2, T1, T0. The break is needed because the collection has just changed
        // during the foreach.
        insertedTemplate = TemplatePanels.Insert(TemplatePanels.IndexOf(templatePanel), template);
        break;
      }

      // If no panel shows the predecessor, nothing is inserted and the selection stays as it is.
      if (insertedTemplate != null)
      {
        SelectedTemplatePanels.Clear();
        insertedTemplate.Selected = true;
        StyleEditor.RefreshPropertyPanel(template);
      }
    }

    /// <summary>
    /// Recomputes all three header texts in the current UI culture, with the same format choice as
    /// CreateRuleSetEditor, then localizes every template panel.
    /// </summary>
    internal void Localize()
    {
      var uiCulture = UICulture;
      var ruleSetType = RuleSetType.Bibliography;
      var ruleSetLocalizedName = ResourceHelper.GetEnumName(ruleSetType, uiCulture);
      var templatUuseCase = TemplateUseCase.CitationStyle.RuleSets[ruleSetType].TemplateUseCases[TemplateUseCase.ReferenceType, TemplateUseCase.ParentReferenceType];
      _bibliographyRuleSetEditor.Text = templatUuseCase.InheritFrom == null ? string.Format(ZenlaNia.Resources.StyleEditor.RuleSetEditorText_NotInherited, ruleSetLocalizedName, ruleSetType, templatUuseCase.Key) : string.Format(ZenlaNia.Resources.StyleEditor.RuleSetEditorText_Inherited, ruleSetLocalizedName, ruleSetType, templatUuseCase.Key, templatUuseCase.InheritFrom.GetNameLocalized(uiCulture));

      ruleSetType = RuleSetType.InTextCitation;
      ruleSetLocalizedName = ResourceHelper.GetEnumName(ruleSetType, uiCulture);
      templatUuseCase = TemplateUseCase.CitationStyle.RuleSets[ruleSetType].TemplateUseCases[TemplateUseCase.ReferenceType, TemplateUseCase.ParentReferenceType];
      _inTextCitationRuleSetEditor.Text = templatUuseCase.InheritFrom == null ? string.Format(ZenlaNia.Resources.StyleEditor.RuleSetEditorText_NotInherited, ruleSetLocalizedName, ruleSetType, templatUuseCase.Key) : string.Format(ZenlaNia.Resources.StyleEditor.RuleSetEditorText_Inherited, ruleSetLocalizedName, ruleSetType, templatUuseCase.Key, templatUuseCase.InheritFrom.GetNameLocalized(uiCulture));

      ruleSetType = RuleSetType.Footnote;
      ruleSetLocalizedName = ResourceHelper.GetEnumName(ruleSetType, uiCulture);
      templatUuseCase = TemplateUseCase.CitationStyle.RuleSets[ruleSetType].TemplateUseCases[TemplateUseCase.ReferenceType, TemplateUseCase.ParentReferenceType];
      _footnoteRuleSetEditor.Text = templatUuseCase.InheritFrom == null ? string.Format(ZenlaNia.Resources.StyleEditor.RuleSetEditorText_NotInherited, ruleSetLocalizedName, ruleSetType, templatUuseCase.Key) : string.Format(ZenlaNia.Resources.StyleEditor.RuleSetEditorText_Inherited, ruleSetLocalizedName, ruleSetType, templatUuseCase.Key, templatUuseCase.InheritFrom.GetNameLocalized(uiCulture));

      foreach (var templatePanel in TemplatePanels)
        templatePanel.Localize();
    }

    /// <summary>
    /// True subscribes the three handlers and false removes them. TemplatePanelCollection calls
    /// this on insert, remove and clear, and Dispose calls it too. Calls must be paired, because
    /// subscribing twice would deliver each event twice.
    /// </summary>
    internal void ObserveTemplatePanel(TemplatePanel templatePanel, bool start)
    {
      if (start)
      {
        templatePanel.MouseUp += TemplatePanel_MouseUp;
        templatePanel.DoubleClick += TemplatePanel_DoubleClick;
        templatePanel.TemplateChanged += TemplatePanel_TemplateChanged;
      }
      else
      {
        templatePanel.MouseUp -= TemplatePanel_MouseUp;
        templatePanel.DoubleClick -= TemplatePanel_DoubleClick;
        templatePanel.TemplateChanged -= TemplatePanel_TemplateChanged;
      }
    }

    internal void RefreshComponentParts()
    {
      // Layout is suspended so that rebuilding each panel does not trigger a separate layout pass.
      SuspendLayout();
      foreach (var templatePanel in TemplatePanels)
      {
        templatePanel.RefreshInternal();
      }
      ResumeLayout();
    }

    /// <summary>
    /// Selects the header editor whose Tag is this exact use case instance, and throws
    /// ArgumentOutOfRangeException otherwise. Without inheritance, the use case's FallbackTemplate
    /// panel regains the light scheme colour, a border and input, and is rebuilt. With inheritance,
    /// every other panel of the use case is removed and the fallback panel is greyed out and
    /// disabled. A FallbackTemplate panel for the use case must be among TemplatePanels.
    /// </summary>
    internal void RefreshRuleSet(TemplateUseCase useCase)
    {
      ZenlaNia.Controls.TextEditor ruleSetEditor;
      var uiCulture = UICulture;
      if (_bibliographyRuleSetEditor.Tag == useCase) ruleSetEditor = _bibliographyRuleSetEditor;
      else if (_footnoteRuleSetEditor.Tag == useCase) ruleSetEditor = _footnoteRuleSetEditor;
      else if (_inTextCitationRuleSetEditor.Tag == useCase) ruleSetEditor = _inTextCitationRuleSetEditor;
      else throw new ArgumentOutOfRangeException($"TemplateUseCase not found: {useCase.GetNameLocalized(uiCulture)}");

      TemplatePanel templatePanel = null;
      string ruleSetLocalizedName;
      if (useCase.InheritFrom == null)
      {
        foreach (var tp in TemplatePanels)
        {
          if (tp.Template.TemplateUseCase == useCase && tp.Template is FallbackTemplate)
          {
            templatePanel = tp;
            break;
          }
        }
        templatePanel.RefreshPlaceholderLabel();
        templatePanel.BackColor = StyleEditor.ColorScheme.Light;
        templatePanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        templatePanel.Enabled = true;
        templatePanel.RefreshInternal();
      }
      else
      {
        TemplatePanel tp;
        for (var i = 0; i < TemplatePanels.Count; i++)
        {
          tp = TemplatePanels[i];
          if (tp.Template.TemplateUseCase == useCase)
          {
            if (tp.Template is FallbackTemplate) templatePanel = tp;
            else
            {
              TemplatePanels.RemoveAt(i);
              // Stepping i back after RemoveAt makes the next pass check the panel that moved into
              // slot i. Example: with [A, B, C] and A and B removable, i=0 removes A, then i
              // returns to 0 and checks B.
              i--;
            }
          }
        }

        // Deselect templatePanel if it is selected.
        if (templatePanel.Selected)
        {
          // The property panel is cleared as well, because it may still show the template of the
          // panel that is about to be disabled.
          templatePanel.Selected = false;
          StyleEditor.RefreshPropertyPanel(null);
        }

        templatePanel.ComponentPartControls.Clear();
        templatePanel.RefreshPlaceholderLabel();
        templatePanel.BackColor = Color.LightGray;
        templatePanel.BorderStyle = System.Windows.Forms.BorderStyle.None;
        templatePanel.Enabled = false;
      }

      // Runs in both branches, so the name label shows whether the use case now inherits.
      templatePanel.RefreshNameLabelText();

      // RuleSetEditorText
      ruleSetLocalizedName = useCase.RuleSet.GetNameLocalized(uiCulture);
      if (useCase.InheritFrom == null)
      {
        ruleSetEditor.Text = string.Format(ZenlaNia.Resources.StyleEditor.RuleSetEditorText_NotInherited, ruleSetLocalizedName, useCase.RuleSet.RuleSetType, useCase.Key);
      }
      else
      {
        ruleSetEditor.Text = string.Format(ZenlaNia.Resources.StyleEditor.RuleSetEditorText_Inherited, ruleSetLocalizedName, useCase.RuleSet.RuleSetType, useCase.Key, useCase.InheritFrom.GetNameLocalized(uiCulture));
      }
    }

    /// <summary>
    /// Removes the first panel showing this template and clears the property panel. The break is
    /// needed because the collection has just changed during the foreach.
    /// </summary>
    internal void RemoveTemplate(Template template)
    {
      foreach (var templatePanel in TemplatePanels)
      {
        if (templatePanel.Template != template) continue;
        TemplatePanels.Remove(templatePanel);
        StyleEditor.RefreshPropertyPanel(null);
        break;
      }
    }

    #endregion

    #region Handlers

    /// <summary>
    /// For an inherited panel, moves the editor to the use case it inherits from. For a
    /// ConditionalTemplate, opens the condition editor. Double-clicks on other templates do
    /// nothing.
    /// </summary>
    private void TemplatePanel_DoubleClick(object sender, EventArgs e)
    {
      var templatePanel = sender as TemplatePanel;
      if (templatePanel is null) return;
      if (templatePanel.Template is null) return;
      if (templatePanel.Inherited)
      {
        var inheritedUseCase = templatePanel.Template.TemplateUseCase.InheritFrom;
        if (inheritedUseCase == null) return;
        StyleEditor.ActiveTemplateUseCase = inheritedUseCase;
      }
      else
      {
        if (templatePanel.Template is not ConditionalTemplate template) return;
        StyleEditor.EditTemplateConditions(template);
      }
    }

    /// <summary>
    /// Only a left click changes the selection. Ctrl toggles the clicked panel, Shift on an
    /// unselected panel extends the selection as a range, and a plain click selects only this
    /// panel. Selected panels then select all their component parts and the others clear theirs.
    /// For any button, the property panel shows the template only when exactly one panel is
    /// selected.
    /// </summary>
    private void TemplatePanel_MouseUp(object sender, MouseEventArgs e)
    {
      var templatePanel = (TemplatePanel)sender;
      if (e.Button == MouseButtons.Left)
      {
        if ((ModifierKeys & Keys.Control) == Keys.Control) templatePanel.Selected = !templatePanel.Selected;
        else if ((ModifierKeys & Keys.Shift) == Keys.Shift)
        {
          if (!templatePanel.Selected)
          {
            if (!SelectedTemplatePanels.Any()) templatePanel.Selected = true;
            else
            {
              // The first selected panel is the anchor. The selection is copied to a list, so the
              // loops below run over a fixed list while Selected changes.
              var indexLastSelectedTemplatePanel = TemplatePanels.IndexOf(SelectedTemplatePanels[0]);
              var selectedTemplatePanels = SelectedTemplatePanels.ToList();
              // Clicking after the anchor deselects selected panels before it and selects the
              // anchor through the clicked panel. Example: anchor 2 and click 5 select 2 to 5.
              // Clicking before the anchor mirrors this.
              if (indexLastSelectedTemplatePanel < TemplatePanels.IndexOf(templatePanel))
              {
                foreach (var templatePanel2 in selectedTemplatePanels)
                {
                  if (TemplatePanels.IndexOf(templatePanel2) < indexLastSelectedTemplatePanel) templatePanel2.Selected = false;
                }
                for (var i = indexLastSelectedTemplatePanel; i <= TemplatePanels.IndexOf(templatePanel); i++) TemplatePanels[i].Selected = true;
              }
              else
              {
                foreach (var templatePanel2 in selectedTemplatePanels)
                {
                  if (TemplatePanels.IndexOf(templatePanel2) > indexLastSelectedTemplatePanel) templatePanel2.Selected = false;
                }
                for (var i = indexLastSelectedTemplatePanel; i >= TemplatePanels.IndexOf(templatePanel); i--) TemplatePanels[i].Selected = true;
              }
            }
          }
        }
        else
        {
          SelectedTemplatePanels.Clear();
          if (!templatePanel.Selected) templatePanel.Selected = true;
        }

        foreach (var tp in TemplatePanels)
        {
          if (SelectedTemplatePanels.Contains(tp)) tp.SelectAll();
          else tp.SelectedComponentPartControls.Clear();
        }
      }

      if (SelectedTemplatePanels.Count == 1)
      {
        StyleEditor.RefreshPropertyPanel(SelectedTemplatePanels[0].Template);
      }
      else
      {
        // Don't show the property panel...
        StyleEditor.RefreshPropertyPanel(null);
      }
    }

    /// <summary>
    /// Every event type except Leave refreshes the preview. The event is posted only when there are
    /// subscribers, and the ?. check runs again when the posted call executes.
    /// </summary>
    private void TemplatePanel_TemplateChanged(object sender, TemplateChangedEventArgs e)
    {
      
      if (e.EventType != TemplateChangedEventType.Leave)
        _styleEditor.RefreshPreview(e.Template, e.EventType);
      
      if(TemplateChanged != null)
        BeginInvoke(new MethodInvoker(() => { TemplateChanged?.Invoke(this, e); }));
      
    }

    #endregion
  }
}
