/*
 * A WinForms control that maps imported values to reference types. Initialize builds one label and
 * editor row per reference type, sorted by localized name, and fills each editor from the stored
 * pattern. It also fills the dropdown with the available source fields plus a "not available"
 * entry. Commit rebuilds the mapping from that dropdown and the non-empty editors, so Initialize
 * must run first.
 */
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.DataExchange;
using ZenlaNia.Controls;
using ZenlaNia.Resources;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZenlaNia.Citavi.Shell.Controls.DataExchange
{
    public class ImportReferenceTypeMappingControl : CitaviUserControl
    {
        /// <summary>
        /// Set by Initialize and rewritten by Commit; null until Initialize runs.
        /// </summary>
        private ReferenceTypeMapping _referenceTypeMapping;
        /// <summary>
        /// Fields given to Initialize; Commit finds the tag of the selected dropdown name here.
        /// </summary>
        private System.Collections.ObjectModel.ReadOnlyCollection<SimpleFieldMappingItem> _simpleFieldMappingList;
        private System.Windows.Forms.Panel mainPanel;
        private Label referenceTypeFieldLabel;
        private TextEditor referenceTypeFieldTextEditor;

        protected override void OnLoad(EventArgs e)
        {
            // Runs before base.OnLoad, so texts are localized before Load handlers fire.
            Localize();
            base.OnLoad(e);
        }

        public ImportReferenceTypeMappingControl()
        {
            InitializeComponent();
            referenceTypeFieldLabel.Font = Environment.DefaultFont;
            referenceTypeFieldTextEditor.Font = Environment.DefaultFont;
        }

        public void Commit()
        {
            // Cleared first, so each Commit replaces the earlier entries instead of appending to
            // them.
            _referenceTypeMapping.ClearReferenceTypeMapping();
            if(referenceTypeFieldTextEditor.SelectedItem.ToString() != Strings.ImportReferenceTypeNotAvailable)
            {
                // The lookup is by display name, and the first item with that name supplies the
                // tag.
                var tag = _simpleFieldMappingList.FirstOrDefault(item => item.FieldName == referenceTypeFieldTextEditor.SelectedItem.ToString()).TagName;

                if (string.IsNullOrEmpty(tag))
                {
                    Telemetry.TrackTrace("ReferenceTypeTag is empty", SeverityLevel.Error);
                    return;
                }

                // Only TextEditor children count, and labels are skipped; they are visited in the
                // order Initialize added them, which is sorted name order.
                foreach (var ctrl in mainPanel.Controls)
                {
                    if (ctrl is TextEditor editor)
                    {
                        // Blank or whitespace-only rows add no field.
                        if (editor.Text.Trim().Length > 0)
                        {
                            ImportField field = new(ImportFieldType.ReferenceType);
                            field.Tag = tag;
                            // Semicolons become regex alternation, grouped so the anchors require a
                            // whole-value match, so "Book;Monograph" becomes "^(?:Book|Monograph)$".
                            // Text is not escaped, so regex metacharacters typed by the user keep
                            // their regex meaning.
                            field.RequiredPattern = "^(?:" + editor.Text.Replace(";", "|").Trim() + ")$";
                            // The Tag holds the ReferenceTypeId stored by Initialize, turned to
                            // text and parsed back by name.
                            field.ReferenceTypeId = (ImportReferenceType)Enum.Parse(typeof(ImportReferenceType), editor.Tag.ToString());
                            _referenceTypeMapping.Add(field);

                            // While the default is still Others, the first row that adds a field
                            // sets it; later rows leave it alone.
                            if (_referenceTypeMapping.DefaultReferenceType == ImportReferenceType.Others)
                            {
                                _referenceTypeMapping.DefaultReferenceType = field.ReferenceTypeId;
                            }
                        }
                    }
                }
            }
            else
            {
                // Choosing the "not available" entry adds no fields and sets the default to None.
                _referenceTypeMapping.DefaultReferenceType = ImportReferenceType.None;
            }
        }

        public void Initialize(ReferenceTypeMapping referenceTypeMapping, System.Collections.ObjectModel.ReadOnlyCollection<SimpleFieldMappingItem> allAvailableFields)
        {
            // Editors are built once; a second call still refreshes the mapping,
            // _simpleFieldMappingList and the field list.
            if (mainPanel.Controls.Count > 0) _referenceTypeMapping = referenceTypeMapping;
            mainPanel.Font = Environment.DefaultFont;

            if (mainPanel.Controls.Count == 0)
            {
                _referenceTypeMapping = referenceTypeMapping;

                TextEditor editor;
                Label label;
                int i = 0;

                List<ReferenceType> referenceTypeList = ReferenceType.GetReferenceTypes().ToList();
                // A culture-aware comparison, so the rows appear alphabetically in the user's
                // language.
                referenceTypeList.Sort(delegate (ReferenceType x, ReferenceType y)
                {
                    return StringComparer.CurrentCulture.Compare(x.NameLocalizedAsChild, y.NameLocalizedAsChild);
                });

                foreach (ReferenceType referenceType in referenceTypeList)
                {
                    label = new();
                    mainPanel.Controls.Add(label);
                    label.Size = new(Control2.ScaleX(190), Control2.ScaleY(21));
                    // Rows sit 20 scaled pixels apart, and each label is 3 lower than its editor;
                    // for example, row 2 puts the editor at y=40 and the label at y=43, before
                    // scaling.
                    label.Location = new(0, (i * Control2.ScaleY(20)) + Control2.ScaleY(3));
                    label.Text = referenceType.NameLocalizedAsChild + ":";

                    editor = new TextEditor();
                    mainPanel.Controls.Add(editor);
                    // The editor starts at x=200 and fills the rest; with the panel at its
                    // designer width of 415, the editor is 215 wide before scaling.
                    editor.Size = new(mainPanel.Width - Control2.ScaleX(200), Control2.ScaleY(21));
                    editor.Location = new(Control2.ScaleX(200), i * Control2.ScaleY(20));

                    // Strips the anchors and group Commit adds, so the user edits only the semicolon-free or
                    // alternation body; "|" separators are shown as stored, not turned back into
                    // semicolons.
                    string _pattern = referenceTypeMapping.GetReferenceTypePattern(referenceType.ReferenceTypeId);
                    if (_pattern.StartsWith("^")) _pattern = _pattern.Remove(0, 1);
                    if (_pattern.EndsWith("$")) _pattern = _pattern.Remove(_pattern.Length - 1, 1);
                    // Substring(3, Length-4) drops "(?:" and the closing ")": "(?:Book|Monograph)"
                    // becomes "Book|Monograph".
                    if (_pattern.StartsWith("(?:") && _pattern.EndsWith(")")) _pattern = _pattern.Substring(3, _pattern.Length - 4);
                    editor.Text = _pattern;
                    // Commit reads this id back to know which type the row maps.
                    editor.Tag = referenceType.ReferenceTypeId;
                    editor.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;

                    editor.AllowDrop = true;

                    i = i + 1;
                }
            }


            _simpleFieldMappingList = allAvailableFields;

            List<string> listitems = new();
            // The current source tag is the Tag of the first FieldList entry; with no entries, it
            // is the "not available" text.
            string currfield = referenceTypeMapping.FieldList.Count > 0 ? referenceTypeMapping.FieldList[0].Tag : Strings.ImportReferenceTypeNotAvailable;
            string matchingfield = Strings.ImportReferenceTypeNotAvailable;
            foreach (SimpleFieldMappingItem item in allAvailableFields)
            {
                listitems.Add(item.FieldName);
                // If several items share the tag, the last one wins.
                if (item.TagName == currfield)
                {
                    matchingfield = item.FieldName;
                }
            }
            // "Not available" is always the last option, so the user can turn the mapping off.
            listitems.Add(Strings.ImportReferenceTypeNotAvailable);
            this.referenceTypeFieldTextEditor.ListItems = listitems;
            // Falls back to "not available" when no field has the current tag.
            this.referenceTypeFieldTextEditor.SelectedItem = matchingfield;
        }

        public void Localize()
        {
            LocalizationSupport.LocalizeControls(this, referenceTypeFieldLabel);
        }

        /// <summary>
        /// Designer layout: the read-only dropdown sits above a scrolling panel that Initialize
        /// fills with rows.
        /// </summary>
        private void InitializeComponent()
        {
            mainPanel = new System.Windows.Forms.Panel();
            referenceTypeFieldLabel = new Label();
            referenceTypeFieldTextEditor = new TextEditor();
            this.SuspendLayout();

            mainPanel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            mainPanel.AutoScroll = true;
            mainPanel.Location = new System.Drawing.Point(0, 31);
            mainPanel.Margin = new System.Windows.Forms.Padding(3, 10, 3, 3);
            mainPanel.Name = "mainPanel";
            mainPanel.Size = new System.Drawing.Size(415, 259);
            mainPanel.TabIndex = 0;

            referenceTypeFieldLabel.Location = new System.Drawing.Point(0, 3);
            referenceTypeFieldLabel.Name = "referenceTypeFieldLabel";
            referenceTypeFieldLabel.Size = new System.Drawing.Size(195, 16);
            referenceTypeFieldLabel.TabIndex = 1;
            referenceTypeFieldLabel.Text = "Spalte/Feld:";

            referenceTypeFieldTextEditor.AllowCut = false;
            referenceTypeFieldTextEditor.AllowPaste = false;
            referenceTypeFieldTextEditor.AllowUndo = false;
            referenceTypeFieldTextEditor.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            referenceTypeFieldTextEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
            referenceTypeFieldTextEditor.DropDownStyle = DropDownStyle.DropDownList;
            referenceTypeFieldTextEditor.Location = new System.Drawing.Point(200, 0);
            referenceTypeFieldTextEditor.Margin = new System.Windows.Forms.Padding(0, 0, 20, 0);
            referenceTypeFieldTextEditor.Name = "referenceTypeFieldTextEditor";
            referenceTypeFieldTextEditor.ReadOnly = true;
            referenceTypeFieldTextEditor.SelectionMode = SelectionMode.One;
            referenceTypeFieldTextEditor.Size = new System.Drawing.Size(215, 21);
            referenceTypeFieldTextEditor.TabIndex = 2;

            this.AutoScroll = true;
            this.Controls.Add(referenceTypeFieldTextEditor);
            this.Controls.Add(referenceTypeFieldLabel);
            this.Controls.Add(mainPanel);
            this.Name = "ImportReferenceTypeMappingControl";
            this.Size = new System.Drawing.Size(415, 290);
            this.ResumeLayout(false);
        }
    }
}
