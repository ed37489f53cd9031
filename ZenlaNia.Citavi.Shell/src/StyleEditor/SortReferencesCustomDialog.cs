using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Collections;
using ZenlaNia.Controls;
using ZenlaNia.Resources;

using Button = ZenlaNia.Controls.Button;
using Label = ZenlaNia.Controls.Label;
using RadioButton = ZenlaNia.Controls.RadioButton;
using Panel = System.Windows.Forms.Panel;

namespace ZenlaNia.Citavi.Shell.StyleEditor
{
  internal class SortReferencesCustomDialog : FormBase
  {
    #region Variables

    private Button okButton;
    private Button cancelledButton;
    private TextEditor sort1Editor;
    private Label sort1Label;
    private Panel sort1Panel;
    private RadioButton sort1AscendingRadioButton;
    private RadioButton sort1DescendingRadioButton;
    private Panel sort2Panel;
    private RadioButton sort2AscendingRadioButton;
    private TextEditor sort2Editor;
    private Label sort2Label;
    private RadioButton sort2DescendingRadioButton;
    private Panel sort3Panel;
    private RadioButton sort3AscendingRadioButton;
    private TextEditor sort3Editor;
    private Label sort3Label;
    private RadioButton sort3DescendingRadioButton;
    private Panel contentPanel;
    private Panel sort4Panel;
    private RadioButton sort4AscendingRadioButton;
    private TextEditor sort4Editor;
    private Label sort4Label;
    private RadioButton sort4DescendingRadioButton;
    private Panel sort5Panel;
    private RadioButton sort5AscendingRadioButton;
    private TextEditor sort5Editor;
    private Label sort5Label;
    private RadioButton sort5DescendingRadioButton;
    private System.Collections.Generic.List<ZenlaNia.Controls.TextEditor> _sortEditors = new System.Collections.Generic.List<TextEditor>();
    private System.Collections.Generic.List<System.Windows.Forms.Panel> _sortPanels = new System.Collections.Generic.List<Panel>();
    private System.Collections.Generic.List<ZenlaNia.Controls.RadioButton> _descendingRadioButtons = new System.Collections.Generic.List<RadioButton>();
    private System.Collections.Generic.List<PropertySortDescriptor<Reference>> _initialSortDescriptors = new System.Collections.Generic.List<PropertySortDescriptor<Reference>>();
    private bool _eventsEnabled = false;
    private Citavi.Citations.CitationStyle _citationStyle;
    private Citavi.Citations.ReferenceSortingDomain _referenceSortingDomain;
    private Button clearResetButton;

    #endregion

    #region Methods

    [System.CodeDom.Compiler.GeneratedCode("Windows Forms Designer", "2010")]
    private void InitializeComponent()
    {
      this.sort1Editor = new ZenlaNia.Controls.TextEditor();
      this.sort1Label = new ZenlaNia.Controls.Label();
      this.sort1Panel = new System.Windows.Forms.Panel();
      this.sort1AscendingRadioButton = new ZenlaNia.Controls.RadioButton();
      this.sort1DescendingRadioButton = new ZenlaNia.Controls.RadioButton();
      this.sort2Panel = new System.Windows.Forms.Panel();
      this.sort2AscendingRadioButton = new ZenlaNia.Controls.RadioButton();
      this.sort2Editor = new ZenlaNia.Controls.TextEditor();
      this.sort2Label = new ZenlaNia.Controls.Label();
      this.sort2DescendingRadioButton = new ZenlaNia.Controls.RadioButton();
      this.sort3Panel = new System.Windows.Forms.Panel();
      this.sort3AscendingRadioButton = new ZenlaNia.Controls.RadioButton();
      this.sort3Editor = new ZenlaNia.Controls.TextEditor();
      this.sort3Label = new ZenlaNia.Controls.Label();
      this.sort3DescendingRadioButton = new ZenlaNia.Controls.RadioButton();
      this.okButton = new ZenlaNia.Controls.Button();
      this.cancelledButton = new ZenlaNia.Controls.Button();
      this.contentPanel = new System.Windows.Forms.Panel();
      this.clearResetButton = new ZenlaNia.Controls.Button();
      this.sort5Panel = new System.Windows.Forms.Panel();
      this.sort5AscendingRadioButton = new ZenlaNia.Controls.RadioButton();
      this.sort5Editor = new ZenlaNia.Controls.TextEditor();
      this.sort5Label = new ZenlaNia.Controls.Label();
      this.sort5DescendingRadioButton = new ZenlaNia.Controls.RadioButton();
      this.sort4Panel = new System.Windows.Forms.Panel();
      this.sort4AscendingRadioButton = new ZenlaNia.Controls.RadioButton();
      this.sort4Editor = new ZenlaNia.Controls.TextEditor();
      this.sort4Label = new ZenlaNia.Controls.Label();
      this.sort4DescendingRadioButton = new ZenlaNia.Controls.RadioButton();
      this.sort1Panel.SuspendLayout();
      this.sort2Panel.SuspendLayout();
      this.sort3Panel.SuspendLayout();
      this.contentPanel.SuspendLayout();
      this.sort5Panel.SuspendLayout();
      this.sort4Panel.SuspendLayout();
      this.SuspendLayout();
      // 
      // sort1Editor
      // 
      this.sort1Editor.AllowCut = false;
      this.sort1Editor.AllowPaste = false;
      this.sort1Editor.AllowUndo = false;
      this.sort1Editor.AutoInsertNullListValue = true;
      this.sort1Editor.Cursor = System.Windows.Forms.Cursors.Arrow;
      this.sort1Editor.DropDownAutoWidth = false;
      this.sort1Editor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.List;
      this.sort1Editor.Location = new System.Drawing.Point(1, 20);
      this.sort1Editor.Name = "sort1Editor";
      this.sort1Editor.ReadOnly = true;
      this.sort1Editor.SelectionMode = ZenlaNia.Controls.SelectionMode.Single;
      this.sort1Editor.Size = new System.Drawing.Size(213, 21);
      this.sort1Editor.TabIndex = 1;
      // 
      // sort1Label
      // 
      this.sort1Label.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
      this.sort1Label.Location = new System.Drawing.Point(0, 0);
      this.sort1Label.Name = "sort1Label";
      this.sort1Label.Size = new System.Drawing.Size(86, 15);
      this.sort1Label.TabIndex = 0;
      this.sort1Label.Text = "Sortieren nach:";
      // 
      // sort1Panel
      // 
      this.sort1Panel.Controls.Add(this.sort1AscendingRadioButton);
      this.sort1Panel.Controls.Add(this.sort1DescendingRadioButton);
      this.sort1Panel.Controls.Add(this.sort1Editor);
      this.sort1Panel.Controls.Add(this.sort1Label);
      this.sort1Panel.Location = new System.Drawing.Point(0, 0);
      this.sort1Panel.Name = "sort1Panel";
      this.sort1Panel.Size = new System.Drawing.Size(343, 70);
      this.sort1Panel.TabIndex = 0;
      // 
      // sort1AscendingRadioButton
      // 
      this.sort1AscendingRadioButton.AutoSize = true;
      this.sort1AscendingRadioButton.Checked = true;
      this.sort1AscendingRadioButton.Location = new System.Drawing.Point(236, 12);
      this.sort1AscendingRadioButton.Name = "sort1AscendingRadioButton";
      this.sort1AscendingRadioButton.Size = new System.Drawing.Size(87, 19);
      this.sort1AscendingRadioButton.TabIndex = 2;
      this.sort1AscendingRadioButton.TabStop = true;
      this.sort1AscendingRadioButton.Text = "aufsteigend";
      // 
      // sort1DescendingRadioButton
      // 
      this.sort1DescendingRadioButton.AutoSize = true;
      this.sort1DescendingRadioButton.Location = new System.Drawing.Point(236, 31);
      this.sort1DescendingRadioButton.Name = "sort1DescendingRadioButton";
      this.sort1DescendingRadioButton.Size = new System.Drawing.Size(83, 19);
      this.sort1DescendingRadioButton.TabIndex = 3;
      this.sort1DescendingRadioButton.Text = "absteigend";
      // 
      // sort2Panel
      // 
      this.sort2Panel.Controls.Add(this.sort2AscendingRadioButton);
      this.sort2Panel.Controls.Add(this.sort2Editor);
      this.sort2Panel.Controls.Add(this.sort2Label);
      this.sort2Panel.Controls.Add(this.sort2DescendingRadioButton);
      this.sort2Panel.Location = new System.Drawing.Point(1, 70);
      this.sort2Panel.Name = "sort2Panel";
      this.sort2Panel.Size = new System.Drawing.Size(343, 70);
      this.sort2Panel.TabIndex = 1;
      // 
      // sort2AscendingRadioButton
      // 
      this.sort2AscendingRadioButton.AutoSize = true;
      this.sort2AscendingRadioButton.Checked = true;
      this.sort2AscendingRadioButton.Location = new System.Drawing.Point(236, 11);
      this.sort2AscendingRadioButton.Name = "sort2AscendingRadioButton";
      this.sort2AscendingRadioButton.Size = new System.Drawing.Size(87, 19);
      this.sort2AscendingRadioButton.TabIndex = 2;
      this.sort2AscendingRadioButton.TabStop = true;
      this.sort2AscendingRadioButton.Text = "aufsteigend";
      // 
      // sort2Editor
      // 
      this.sort2Editor.AllowCut = false;
      this.sort2Editor.AllowPaste = false;
      this.sort2Editor.AllowUndo = false;
      this.sort2Editor.AutoInsertNullListValue = true;
      this.sort2Editor.Cursor = System.Windows.Forms.Cursors.Arrow;
      this.sort2Editor.DropDownAutoWidth = false;
      this.sort2Editor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.List;
      this.sort2Editor.Location = new System.Drawing.Point(0, 20);
      this.sort2Editor.Name = "sort2Editor";
      this.sort2Editor.ReadOnly = true;
      this.sort2Editor.SelectionMode = ZenlaNia.Controls.SelectionMode.Single;
      this.sort2Editor.Size = new System.Drawing.Size(213, 21);
      this.sort2Editor.TabIndex = 1;
      // 
      // sort2Label
      // 
      this.sort2Label.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
      this.sort2Label.Location = new System.Drawing.Point(-1, 0);
      this.sort2Label.Name = "sort2Label";
      this.sort2Label.Size = new System.Drawing.Size(111, 15);
      this.sort2Label.TabIndex = 0;
      this.sort2Label.Text = "Anschließend nach:";
      // 
      // sort2DescendingRadioButton
      // 
      this.sort2DescendingRadioButton.AutoSize = true;
      this.sort2DescendingRadioButton.Location = new System.Drawing.Point(236, 30);
      this.sort2DescendingRadioButton.Name = "sort2DescendingRadioButton";
      this.sort2DescendingRadioButton.Size = new System.Drawing.Size(83, 19);
      this.sort2DescendingRadioButton.TabIndex = 3;
      this.sort2DescendingRadioButton.Text = "absteigend";
      // 
      // sort3Panel
      // 
      this.sort3Panel.Controls.Add(this.sort3AscendingRadioButton);
      this.sort3Panel.Controls.Add(this.sort3Editor);
      this.sort3Panel.Controls.Add(this.sort3Label);
      this.sort3Panel.Controls.Add(this.sort3DescendingRadioButton);
      this.sort3Panel.Location = new System.Drawing.Point(0, 140);
      this.sort3Panel.Name = "sort3Panel";
      this.sort3Panel.Size = new System.Drawing.Size(343, 70);
      this.sort3Panel.TabIndex = 2;
      // 
      // sort3AscendingRadioButton
      // 
      this.sort3AscendingRadioButton.AutoSize = true;
      this.sort3AscendingRadioButton.Checked = true;
      this.sort3AscendingRadioButton.Location = new System.Drawing.Point(236, 11);
      this.sort3AscendingRadioButton.Name = "sort3AscendingRadioButton";
      this.sort3AscendingRadioButton.Size = new System.Drawing.Size(87, 19);
      this.sort3AscendingRadioButton.TabIndex = 2;
      this.sort3AscendingRadioButton.TabStop = true;
      this.sort3AscendingRadioButton.Text = "aufsteigend";
      // 
      // sort3Editor
      // 
      this.sort3Editor.AllowCut = false;
      this.sort3Editor.AllowPaste = false;
      this.sort3Editor.AllowUndo = false;
      this.sort3Editor.AutoInsertNullListValue = true;
      this.sort3Editor.Cursor = System.Windows.Forms.Cursors.Arrow;
      this.sort3Editor.DropDownAutoWidth = false;
      this.sort3Editor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.List;
      this.sort3Editor.Location = new System.Drawing.Point(0, 20);
      this.sort3Editor.Name = "sort3Editor";
      this.sort3Editor.ReadOnly = true;
      this.sort3Editor.SelectionMode = ZenlaNia.Controls.SelectionMode.Single;
      this.sort3Editor.Size = new System.Drawing.Size(213, 21);
      this.sort3Editor.TabIndex = 1;
      // 
      // sort3Label
      // 
      this.sort3Label.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
      this.sort3Label.Location = new System.Drawing.Point(0, 0);
      this.sort3Label.Name = "sort3Label";
      this.sort3Label.Size = new System.Drawing.Size(111, 15);
      this.sort3Label.TabIndex = 0;
      this.sort3Label.Text = "Anschließend nach:";
      // 
      // sort3DescendingRadioButton
      // 
      this.sort3DescendingRadioButton.AutoSize = true;
      this.sort3DescendingRadioButton.Location = new System.Drawing.Point(236, 30);
      this.sort3DescendingRadioButton.Name = "sort3DescendingRadioButton";
      this.sort3DescendingRadioButton.Size = new System.Drawing.Size(83, 19);
      this.sort3DescendingRadioButton.TabIndex = 3;
      this.sort3DescendingRadioButton.Text = "absteigend";
      // 
      // okButton
      // 
      this.okButton.Location = new System.Drawing.Point(168, 351);
      this.okButton.Margin = new System.Windows.Forms.Padding(6, 0, 0, 10);
      this.okButton.Name = "okButton";
      this.okButton.Size = new System.Drawing.Size(85, 23);
      this.okButton.TabIndex = 5;
      this.okButton.Text = "OK";
      this.okButton.Click += new System.EventHandler(this.okButton_Click);
      // 
      // cancelledButton
      // 
      this.cancelledButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.cancelledButton.Location = new System.Drawing.Point(259, 351);
      this.cancelledButton.Margin = new System.Windows.Forms.Padding(6, 0, 0, 10);
      this.cancelledButton.Name = "cancelledButton";
      this.cancelledButton.Size = new System.Drawing.Size(85, 23);
      this.cancelledButton.TabIndex = 6;
      this.cancelledButton.Text = "Cancel";
      // 
      // contentPanel
      // 
      this.contentPanel.Controls.Add(this.clearResetButton);
      this.contentPanel.Controls.Add(this.sort5Panel);
      this.contentPanel.Controls.Add(this.sort4Panel);
      this.contentPanel.Controls.Add(this.okButton);
      this.contentPanel.Controls.Add(this.cancelledButton);
      this.contentPanel.Controls.Add(this.sort3Panel);
      this.contentPanel.Controls.Add(this.sort2Panel);
      this.contentPanel.Controls.Add(this.sort1Panel);
      this.contentPanel.Cursor = System.Windows.Forms.Cursors.Default;
      this.contentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
      this.contentPanel.Location = new System.Drawing.Point(20, 20);
      this.contentPanel.Margin = new System.Windows.Forms.Padding(0);
      this.contentPanel.Name = "contentPanel";
      this.contentPanel.Size = new System.Drawing.Size(343, 374);
      this.contentPanel.TabIndex = 0;
      // 
      // clearResetButton
      // 
      this.clearResetButton.Location = new System.Drawing.Point(0, 351);
      this.clearResetButton.Name = "clearResetButton";
      this.clearResetButton.Size = new System.Drawing.Size(107, 23);
      this.clearResetButton.TabIndex = 7;
      this.clearResetButton.Text = "Leeren";
      this.clearResetButton.Click += new System.EventHandler(this.clearResetButton_Click);
      // 
      // sort5Panel
      // 
      this.sort5Panel.Controls.Add(this.sort5AscendingRadioButton);
      this.sort5Panel.Controls.Add(this.sort5Editor);
      this.sort5Panel.Controls.Add(this.sort5Label);
      this.sort5Panel.Controls.Add(this.sort5DescendingRadioButton);
      this.sort5Panel.Location = new System.Drawing.Point(0, 280);
      this.sort5Panel.Name = "sort5Panel";
      this.sort5Panel.Size = new System.Drawing.Size(343, 70);
      this.sort5Panel.TabIndex = 4;
      // 
      // sort5AscendingRadioButton
      // 
      this.sort5AscendingRadioButton.AutoSize = true;
      this.sort5AscendingRadioButton.Checked = true;
      this.sort5AscendingRadioButton.Location = new System.Drawing.Point(236, 11);
      this.sort5AscendingRadioButton.Name = "sort5AscendingRadioButton";
      this.sort5AscendingRadioButton.Size = new System.Drawing.Size(87, 19);
      this.sort5AscendingRadioButton.TabIndex = 2;
      this.sort5AscendingRadioButton.TabStop = true;
      this.sort5AscendingRadioButton.Text = "aufsteigend";
      // 
      // sort5Editor
      // 
      this.sort5Editor.AllowCut = false;
      this.sort5Editor.AllowPaste = false;
      this.sort5Editor.AllowUndo = false;
      this.sort5Editor.AutoInsertNullListValue = true;
      this.sort5Editor.Cursor = System.Windows.Forms.Cursors.Arrow;
      this.sort5Editor.DropDownAutoWidth = false;
      this.sort5Editor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.List;
      this.sort5Editor.Location = new System.Drawing.Point(1, 20);
      this.sort5Editor.Name = "sort5Editor";
      this.sort5Editor.ReadOnly = true;
      this.sort5Editor.SelectionMode = ZenlaNia.Controls.SelectionMode.Single;
      this.sort5Editor.Size = new System.Drawing.Size(213, 21);
      this.sort5Editor.TabIndex = 1;
      // 
      // sort5Label
      // 
      this.sort5Label.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
      this.sort5Label.Location = new System.Drawing.Point(0, 0);
      this.sort5Label.Name = "sort5Label";
      this.sort5Label.Size = new System.Drawing.Size(111, 15);
      this.sort5Label.TabIndex = 0;
      this.sort5Label.Text = "Anschließend nach:";
      // 
      // sort5DescendingRadioButton
      // 
      this.sort5DescendingRadioButton.AutoSize = true;
      this.sort5DescendingRadioButton.Location = new System.Drawing.Point(236, 30);
      this.sort5DescendingRadioButton.Name = "sort5DescendingRadioButton";
      this.sort5DescendingRadioButton.Size = new System.Drawing.Size(83, 19);
      this.sort5DescendingRadioButton.TabIndex = 3;
      this.sort5DescendingRadioButton.Text = "absteigend";
      // 
      // sort4Panel
      // 
      this.sort4Panel.Controls.Add(this.sort4AscendingRadioButton);
      this.sort4Panel.Controls.Add(this.sort4Editor);
      this.sort4Panel.Controls.Add(this.sort4Label);
      this.sort4Panel.Controls.Add(this.sort4DescendingRadioButton);
      this.sort4Panel.Location = new System.Drawing.Point(0, 210);
      this.sort4Panel.Name = "sort4Panel";
      this.sort4Panel.Size = new System.Drawing.Size(343, 70);
      this.sort4Panel.TabIndex = 3;
      // 
      // sort4AscendingRadioButton
      // 
      this.sort4AscendingRadioButton.AutoSize = true;
      this.sort4AscendingRadioButton.Checked = true;
      this.sort4AscendingRadioButton.Location = new System.Drawing.Point(236, 11);
      this.sort4AscendingRadioButton.Name = "sort4AscendingRadioButton";
      this.sort4AscendingRadioButton.Size = new System.Drawing.Size(87, 19);
      this.sort4AscendingRadioButton.TabIndex = 2;
      this.sort4AscendingRadioButton.TabStop = true;
      this.sort4AscendingRadioButton.Text = "aufsteigend";
      // 
      // sort4Editor
      // 
      this.sort4Editor.AllowCut = false;
      this.sort4Editor.AllowPaste = false;
      this.sort4Editor.AllowUndo = false;
      this.sort4Editor.AutoInsertNullListValue = true;
      this.sort4Editor.Cursor = System.Windows.Forms.Cursors.Arrow;
      this.sort4Editor.DropDownAutoWidth = false;
      this.sort4Editor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.List;
      this.sort4Editor.Location = new System.Drawing.Point(0, 18);
      this.sort4Editor.Name = "sort4Editor";
      this.sort4Editor.ReadOnly = true;
      this.sort4Editor.SelectionMode = ZenlaNia.Controls.SelectionMode.Single;
      this.sort4Editor.Size = new System.Drawing.Size(213, 21);
      this.sort4Editor.TabIndex = 1;
      // 
      // sort4Label
      // 
      this.sort4Label.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
      this.sort4Label.Location = new System.Drawing.Point(0, 0);
      this.sort4Label.Name = "sort4Label";
      this.sort4Label.Size = new System.Drawing.Size(111, 15);
      this.sort4Label.TabIndex = 0;
      this.sort4Label.Text = "Anschließend nach:";
      // 
      // sort4DescendingRadioButton
      // 
      this.sort4DescendingRadioButton.AutoSize = true;
      this.sort4DescendingRadioButton.Location = new System.Drawing.Point(236, 30);
      this.sort4DescendingRadioButton.Name = "sort4DescendingRadioButton";
      this.sort4DescendingRadioButton.Size = new System.Drawing.Size(83, 19);
      this.sort4DescendingRadioButton.TabIndex = 3;
      this.sort4DescendingRadioButton.Text = "absteigend";
      // 
      // SortReferencesCustomDialog
      // 
      this.AcceptButton = this.okButton;
      this.CancelButton = this.cancelledButton;
      this.ClientSize = new System.Drawing.Size(383, 404);
      this.Controls.Add(this.contentPanel);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "SortReferencesCustomDialog";
      this.Padding = new System.Windows.Forms.Padding(20, 20, 20, 10);
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Titel sortieren";
      this.sort1Panel.ResumeLayout(false);
      this.sort1Panel.PerformLayout();
      this.sort2Panel.ResumeLayout(false);
      this.sort2Panel.PerformLayout();
      this.sort3Panel.ResumeLayout(false);
      this.sort3Panel.PerformLayout();
      this.contentPanel.ResumeLayout(false);
      this.sort5Panel.ResumeLayout(false);
      this.sort5Panel.PerformLayout();
      this.sort4Panel.ResumeLayout(false);
      this.sort4Panel.PerformLayout();
      this.ResumeLayout(false);

    }

    protected override void OnLoad(EventArgs e)
    {
      Icon                        = Properties.Resources.CitaviProgramIcon;
      var sortPropertiesSource    = new ComboBoxHelperCollection();
      var _lastUICulture          = UICulture;
      foreach (var _propertyDescriptor in ReferencePropertyDescriptor.GetPropertyDescriptors().Where(property => property.IsEndUserSorting))
        sortPropertiesSource.Add(_propertyDescriptor.PropertyId, _propertyDescriptor.GetNameLocalized(false, _lastUICulture));
      sortPropertiesSource.Sort();
      sort1Editor.ListItems   = sortPropertiesSource;
      sort2Editor.ListItems   = sortPropertiesSource;
      sort3Editor.ListItems   = sortPropertiesSource;
      sort4Editor.ListItems   = sortPropertiesSource;
      sort5Editor.ListItems   = sortPropertiesSource;
      _sortEditors            = new List<TextEditor>();
      _sortEditors.Add(sort1Editor);
      _sortEditors.Add(sort2Editor);
      _sortEditors.Add(sort3Editor);
      _sortEditors.Add(sort4Editor);
      _sortEditors.Add(sort5Editor);
      _sortPanels             = new List<Panel>();
      _sortPanels.Add(sort1Panel);
      _sortPanels.Add(sort2Panel);
      _sortPanels.Add(sort3Panel);
      _sortPanels.Add(sort4Panel);
      _sortPanels.Add(sort5Panel);
      _descendingRadioButtons = new List<RadioButton>();
      _descendingRadioButtons.Add(sort1DescendingRadioButton);
      _descendingRadioButtons.Add(sort2DescendingRadioButton);
      _descendingRadioButtons.Add(sort3DescendingRadioButton);
      _descendingRadioButtons.Add(sort4DescendingRadioButton);
      _descendingRadioButtons.Add(sort5DescendingRadioButton);
      switch (_referenceSortingDomain)
      {
        case ReferenceSortingDomain.Bibliography:
          if (_citationStyle.BibliographyRuleSet.SortCustomProperties != null)
            _initialSortDescriptors = _citationStyle.BibliographyRuleSet.SortCustomProperties;
          break;
        case ReferenceSortingDomain.CompositeBibliographyCitation:
          if (_citationStyle.BibliographyRuleSet.CompositeCitationSortCustomProperties != null)
            _initialSortDescriptors = _citationStyle.BibliographyRuleSet.CompositeCitationSortCustomProperties;
          break;
        case ReferenceSortingDomain.InTextMultipleCitation:
          if (_citationStyle.InTextCitationRuleSet.SortCustomProperties != null)
            _initialSortDescriptors = _citationStyle.InTextCitationRuleSet.SortCustomProperties;
          break;
        case ReferenceSortingDomain.FootnoteMultipleCitation:
          if (_citationStyle.FootnoteRuleSet.SortCustomProperties != null)
            _initialSortDescriptors = _citationStyle.FootnoteRuleSet.SortCustomProperties;
          break;
      }
      try
      {
        _eventsEnabled = false;
        InitializeGui();
      }
      finally
      {
        _eventsEnabled = true;
      }
      base.OnLoad(e);
    }
    #endregion

    public SortReferencesCustomDialog(Form dialogOwner, Citavi.Citations.CitationStyle citationStyle, ReferenceSortingDomain referenceSortingDomain) : base(dialogOwner)
    {
      InitializeComponent();
      _citationStyle = citationStyle;
      _referenceSortingDomain = referenceSortingDomain;
    }

    #region Properties

    public List<PropertySortDescriptor<Reference>> SortDescriptors
    {
      get
      {
        var result = new List<PropertySortDescriptor<Reference>>();
        for (int i = 0; i < _sortEditors.Count; i++)
        {
          if (_sortEditors[i].SelectedItem == null)
            continue;
          var descriptor = (ReferencePropertyId)_sortEditors[i].SelectedItem;
          var propertyDescriptor = ReferencePropertyDescriptor.GetPropertyDescriptor(descriptor);
          var sortDirection = _descendingRadioButtons[i].Checked ? ListSortDirection.Descending : ListSortDirection.Ascending;
          result.Add(new PropertySortDescriptor<Reference>(propertyDescriptor, sortDirection));
        }
        return result;
      }
    }
    #endregion

    private bool IsCleared
    {
      get => _sortEditors.All(item => item.SelectedItem == null);
    }

    private bool IsDirty
    {
      get
      {
        for (int i = 0; i < _sortEditors.Count(); i++)
        {
          var item1 = _sortEditors[i].SelectedItem;
          var item2 = _initialSortDescriptors.Count() > i ? _initialSortDescriptors[i].PropertyDescriptor : null;
          if (item1 != null && item2 != null)
          {
            if (!item1.Equals(item2.PropertyEnum))
              return true;
          }
          else if (item1 != null && item2 == null || item1 == null && item2 != null)
          {
            return true;
          }
          var direction1 = _descendingRadioButtons[i].Checked ? ListSortDirection.Descending : ListSortDirection.Ascending;
          var direction2 = _initialSortDescriptors.Count() > i ? _initialSortDescriptors[i].SortDirection : ListSortDirection.Ascending;
          if (!direction1.Equals(direction2))
            return true;
        }
        return false;
      }
    }

    private System.Globalization.CultureInfo UICulture
    {
      get
      {
        if (!Environment.DesignTime)
        {
          if (Program.Engine == null)
            return System.Globalization.CultureInfo.GetCultureInfo("en");
          else if (string.Equals(Program.Engine.Settings.General.UICulture.TwoLetterISOLanguageName, "de", StringComparison.OrdinalIgnoreCase))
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

    private void InitializeGui()
    {
      var _eventsWasEnabled = _eventsEnabled;
      _eventsEnabled = false;
      try
      {
        if (_initialSortDescriptors != null)
        {
          var _maxCount = Math.Min(_sortEditors.Count, _initialSortDescriptors.Count);
          for (int i = 0; i < _maxCount; i++)
          {
            _sortEditors[i].SelectedItem = _initialSortDescriptors[i].PropertyDescriptor.PropertyEnum;
            if (_initialSortDescriptors[i].SortDirection == ListSortDirection.Descending)
            {
              _descendingRadioButtons[i].Checked = true;
            }
          }
        }
      }
      catch (Exception ex)
      {
        Telemetry.TrackException(ex, SeverityLevel.Warning, ExceptionFlow.Eat);
      }
      finally
      {
        _eventsEnabled = _eventsWasEnabled;
      }
    }

    public override void Localize()
    {
      var _lastUICulture = UICulture;
      LocalizationSupport.LocalizeControls(this, _lastUICulture,
      new System.Windows.Forms.Control[]
      {
        sort1Label,
        sort1AscendingRadioButton,
        sort1DescendingRadioButton,

        sort2Label,
        sort2AscendingRadioButton,
        sort2DescendingRadioButton,

        sort3Label,
        sort3AscendingRadioButton,
        sort3DescendingRadioButton,

        sort4Label,
        sort4AscendingRadioButton,
        sort4DescendingRadioButton,

        sort5Label,
        sort5AscendingRadioButton,
        sort5DescendingRadioButton,

        okButton,
        cancelledButton
      });

      var sortPropertiesSource = new ComboBoxHelperCollection();
      foreach (var _propertyDescriptor in ReferencePropertyDescriptor.GetPropertyDescriptors().Where(property => property.IsEndUserSorting))
        sortPropertiesSource.Add(_propertyDescriptor.PropertyId, _propertyDescriptor.GetNameLocalized(false, _lastUICulture));
      sortPropertiesSource.Sort();

      object _selectedItem;
      _selectedItem = sort1Editor.SelectedItem;
      sort1Editor.ListItems = sortPropertiesSource;
      sort1Editor.SelectedItem = _selectedItem;
      if (_selectedItem == null)
        sort1Editor.Text = string.Empty;
      else
      {
        var _referencePropertyDescriptor = ReferencePropertyDescriptor.GetPropertyDescriptor((ReferencePropertyId)_selectedItem);
        sort1Editor.Text = _referencePropertyDescriptor.GetNameLocalized(false, _lastUICulture);
      }

      _selectedItem = sort2Editor.SelectedItem;
      sort2Editor.ListItems = sortPropertiesSource;
      sort2Editor.SelectedItem = _selectedItem;
      if (_selectedItem == null)
        sort2Editor.Text = string.Empty;
      else
      {
        var _referencePropertyDescriptor = ReferencePropertyDescriptor.GetPropertyDescriptor((ReferencePropertyId)_selectedItem);
        sort2Editor.Text = _referencePropertyDescriptor.GetNameLocalized(false, _lastUICulture);
      }

      _selectedItem = sort3Editor.SelectedItem;
      sort3Editor.ListItems = sortPropertiesSource;
      sort3Editor.SelectedItem = _selectedItem;
      if (_selectedItem == null)
        sort3Editor.Text = string.Empty;
      else
      {
        var _referencePropertyDescriptor = ReferencePropertyDescriptor.GetPropertyDescriptor((ReferencePropertyId)_selectedItem);
        sort3Editor.Text = _referencePropertyDescriptor.GetNameLocalized(false, _lastUICulture);
      }

      _selectedItem = sort4Editor.SelectedItem;
      sort4Editor.ListItems = sortPropertiesSource;
      sort4Editor.SelectedItem = _selectedItem;
      if (_selectedItem == null)
        sort4Editor.Text = string.Empty;
      else
      {
        var _referencePropertyDescriptor = ReferencePropertyDescriptor.GetPropertyDescriptor((ReferencePropertyId)_selectedItem);
        sort4Editor.Text = _referencePropertyDescriptor.GetNameLocalized(false, _lastUICulture);
      }

      _selectedItem = sort5Editor.SelectedItem;
      sort5Editor.ListItems = sortPropertiesSource;
      sort5Editor.SelectedItem = _selectedItem;
      if (_selectedItem == null)
        sort5Editor.Text = string.Empty;
      else
      {
        var _referencePropertyDescriptor = ReferencePropertyDescriptor.GetPropertyDescriptor((ReferencePropertyId)_selectedItem);
        sort5Editor.Text = _referencePropertyDescriptor.GetNameLocalized(false, _lastUICulture);
       }

      if (IsCleared)
        this.clearResetButton.Text    = ControlTexts.ResourceManager.GetString(ResourceHelper.GetNameOf(() => ControlTexts.SortReferencesCustomDialog_clearResetButton_Reset), _lastUICulture);
      else 
        this.clearResetButton.Text    = ControlTexts.ResourceManager.GetString(ResourceHelper.GetNameOf(() => ControlTexts.SortReferencesCustomDialog_clearResetButton), _lastUICulture);

      base.Localize(_lastUICulture);
    }
    protected override void UpdateGui()
    {
      if (!_eventsEnabled)
        return;
      try
      {
        _eventsEnabled = false;
        var _lastUICulture = UICulture;
        foreach (var _panel in _sortPanels)
        {
          var _editor = _panel.Controls.OfType<TextEditor>().First();
          var _radioButtons = _panel.Controls.OfType<RadioButton>();
          if (_editor == null)
            continue;
          if (_radioButtons == null || _radioButtons.Count() == 0)
          {
            continue;
          }
          if (_editor.SelectedItem != null)
          {
            _radioButtons.ToList().ForEach(item => item.Enabled = true);
          }
          else if (_editor.SelectedItem == null)
          {
            _radioButtons.First().Checked = true;
            _radioButtons.ToList().ForEach(item => item.Enabled = false);
          }
        }
        okButton.Enabled = !IsCleared && IsDirty;
        if (IsCleared)
          clearResetButton.Text    = ControlTexts.ResourceManager.GetString(ResourceHelper.GetNameOf(() => ControlTexts.SortReferencesCustomDialog_clearResetButton_Reset), _lastUICulture);
        else 
          clearResetButton.Text    = ControlTexts.ResourceManager.GetString(ResourceHelper.GetNameOf(() => ControlTexts.SortReferencesCustomDialog_clearResetButton), _lastUICulture);
      }
      catch (Exception ex)
      {
        Telemetry.TrackException(ex, SeverityLevel.Warning, ExceptionFlow.Eat);
      }
      finally
      {
        _eventsEnabled = true;
      }
      base.UpdateGui();
    }

    private void okButton_Click(object sender, EventArgs e)
    {
      if (Program.Settings.Warnings.YearField)
      {
        var _containsYear = _sortEditors.Any(item => ReferencePropertyId.Year.Equals(item.SelectedItem));
        var _containsYearResolved = _sortEditors.Any(item => ReferencePropertyId.YearResolved.Equals(item.SelectedItem));
        if (_containsYear && !_containsYearResolved)
        {
          using (var cm = new CitaviMessageBox(this))
          {
            cm.Description = Strings.YearFieldWarningDescription;
            cm.AddRadioButton(Strings.YearFieldWarning_ReplaceByYearResolved, true);
            cm.AddRadioButton(Strings.YearFieldWarning_Ignore);
            cm.CancelledButton.Visible = true;
            cm.Icon = MessageBoxIcon.Asterisk;
            cm.ShowDialog(this);
            if (cm.DialogResult == DialogResult.OK)
            {
              switch (cm.Result)
              {
                case 0:
                  for (int i = 0; i < _sortEditors.Count; i++)
                  {
                    if (_sortEditors[i].SelectedItem != null && (ReferencePropertyId)_sortEditors[i].SelectedItem == ReferencePropertyId.Year)
                    {
                      _sortEditors[i].SelectedItem = ReferencePropertyId.YearResolved;
                    }
                  }
                  break;
                case 1:
                  break;
              }
            }
            else
            {
              return;
            }
          }
        }
      }
      switch (_referenceSortingDomain)
      {
        case ReferenceSortingDomain.Bibliography:
          _citationStyle.BibliographyRuleSet.SortCustomProperties = SortDescriptors;
          break;
        case ReferenceSortingDomain.CompositeBibliographyCitation:
          _citationStyle.BibliographyRuleSet.CompositeCitationSortCustomProperties = SortDescriptors;
          break;
        case ReferenceSortingDomain.InTextMultipleCitation:
          _citationStyle.InTextCitationRuleSet.SortCustomProperties = SortDescriptors;
          break;
        case ReferenceSortingDomain.FootnoteMultipleCitation:
          _citationStyle.FootnoteRuleSet.SortCustomProperties = SortDescriptors;
          break;
      }
      DialogResult = DialogResult.OK;
    }

    private void clearResetButton_Click(object sender, EventArgs e)
    {
      var _eventsWasEnabled     = _eventsEnabled;
      _eventsEnabled            = false;
      try
      {
        if (IsCleared)
          InitializeGui();
        else
        {
          _sortEditors.ForEach(item => item.SelectedItem = null);
          _descendingRadioButtons.ForEach(item => item.Checked = false);
        }
      }
      catch (Exception ex)
      {
        Telemetry.TrackException(ex, SeverityLevel.Warning, ExceptionFlow.Eat);
      }
      finally
      {
        _eventsEnabled          = _eventsWasEnabled;
      }
    }
  }
}
