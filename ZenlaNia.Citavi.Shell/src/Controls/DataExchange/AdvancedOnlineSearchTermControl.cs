/*
 * One row of an advanced online search form: an operator list (AND/NOT/OR), an optional "(" box, a
 * search-field list, a free-text term box and an optional ")" box. The SearchTerm property reads
 * these boxes into a SearchTerm object and writes one back into them. InitSearchAttributes has to
 * run first: it fills the field list and records the offered types in _searchAttributeTypeList. It
 * also sets the default index that Reset reapplies, and Localize later rebuilds the labels while
 * keeping the selection. When ShowDisableText is set, the Enabled setter and the focus events swap
 * the term text with a grey italic placeholder, keeping the user's text in _lastSearchText and
 * restoring it on enable or focus.
 */
using ZenlaNia.Citavi.DataExchange;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using ZenlaNia.Resources;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell.Controls.DataExchange
{
    public class AdvancedOnlineSearchTermControl : CitaviUserControl
    {
        #region Public Constructors

        public AdvancedOnlineSearchTermControl()
        {
            InitializeComponent();

            // The order matters: index 0 ("AND") is the default chosen here and by Reset. The
            // SearchTerm getter parses the shown text case-insensitively into SearchTermOperator,
            // so each item must match an enum name.
            operatorTextEditor.ListItems = new string[] { "AND", "NOT", "OR" };
            operatorTextEditor.SelectedIndex = 0;

            operatorTextEditor.ShowDisabledStateAsGreyText = true;
        }

        #endregion Public Constructors

        #region Private Field

        /// <summary>
        /// Kept by InitSearchAttributes so Localize can rebuild the display names; while it is null
        /// or empty, Localize does nothing.
        /// </summary>
        SearchAttributeCollection _searchAttributes;


        private TextEditor operatorTextEditor;
        private TextEditor searchFieldTextEditor;
        private TextEditor searchTermTextEditor;
        private TextEditor endGroupTextEditor;
        private TextEditor beginGroupTextEditor;

        /// <summary>
        /// Types offered in the search-field list, used by the SelectedSearchAttributeType and
        /// SearchTerm setters to decide whether a requested type can be selected.
        /// InitSearchAttributes appends to it without clearing, so each call adds its types again.
        /// </summary>
        private List<SearchAttributeType> _searchAttributeTypeList = new List<SearchAttributeType>();
        /// <summary>
        /// Position in the sorted attribute list of the type requested at init time; Reset
        /// reselects it.
        /// </summary>
        private int _defaultSelectedIndex = 0;
        #endregion Private Field

        #region Internal Properties

        internal bool BeginGroup
        {
            // True only when the text is exactly "(", while the SearchTerm getter accepts any
            // non-empty text as a group start.
            get => beginGroupTextEditor.Text == "(";
            set
            {
                if (value)
                    beginGroupTextEditor.Text = "(";
                else
                    beginGroupTextEditor.Text = string.Empty;
            }
        }

        /// <summary>
        /// The getter reports the operator box's Enabled state, not _enabled. The setter never
        /// enables or disables any editor; it only switches the term box between normal text and
        /// the grey placeholder. When ShowDisableText is false it returns at once and leaves
        /// _enabled unchanged.
        /// </summary>
        public bool Enabled
        {
            get => operatorTextEditor.Enabled;
            set
            {
                if (!ShowDisableText)
                    return;

                searchTermTextEditor.ForeColor = value ? Color.Black : KnownColors.FontGray;
                searchTermTextEditor.Font = value ? Environment.DefaultFont : Environment.DefaultFontItalic;
                // Example: disabling with "smith" in the box stores "smith" and shows the
                // placeholder; enabling again restores "smith", but only if the placeholder is
                // still the shown text.
                if (value && searchTermTextEditor.Text == ControlTexts.OnlineSearchDialogEx_DisableSearchFieldText)
                {
                    searchTermTextEditor.Text = _lastSearchText;
                }
                else if(!value)
                {
                    // Prevents a second disable from overwriting the saved user text with the
                    // placeholder itself.
                    if (searchTermTextEditor.Text != ControlTexts.OnlineSearchDialogEx_DisableSearchFieldText)
                        _lastSearchText = searchTermTextEditor.Text;

                    if (ShowDisableText)
                        searchTermTextEditor.Text = ControlTexts.OnlineSearchDialogEx_DisableSearchFieldText;
                }
                // UpdateSearchTermText reads this flag on Leave to decide whether to put the
                // placeholder back.
                _enabled = value;
            }
        }

        internal bool EndGroup
        {
            get => endGroupTextEditor.Text == ")";
            set
            {
                if (value)
                    endGroupTextEditor.Text = ")";
                else
                    endGroupTextEditor.Text = string.Empty;
            }
        }


        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool ShowDisableText
        {
            get => _showDisableText;
            set
            {
                _showDisableText = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool ShowOperator
        {
            get => operatorTextEditor.Visible;
            set => operatorTextEditor.Visible = value;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public SearchAttributeType SelectedSearchAttributeType
        {
            get
            {
                // With no selection, for example before InitSearchAttributes has filled the list,
                // this returns the type's default value instead of failing on the cast.
                if (searchFieldTextEditor.SelectedItem == null)
                    return default(SearchAttributeType);

                return (SearchAttributeType)searchFieldTextEditor.SelectedItem;
            }
            set
            {
                // Types missing from the list given to InitSearchAttributes, or any type before
                // that call, fall back to AnyField.
                if (_searchAttributeTypeList.Contains(value))
                {
                    searchFieldTextEditor.SelectedItem = value;
                }
                else
                {
                    // Select "SearchAll"
                    searchFieldTextEditor.SelectedItem = SearchAttributeType.AnyField;
                }
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        /// <summary>
        /// Gets or sets the search term
        /// </summary>
        public SearchTerm SearchTerm
        {
            get
            {
                // A new SearchTerm is built on each read, so changing the returned object does not
                // change the control.
                var term = new SearchTerm();

                // Any non-empty text counts as a group marker here, unlike the exact match in
                // BeginGroup and EndGroup.
                if (beginGroupTextEditor.TextLength > 0)
                {
                    term.BeginGroup = true;
                }

                if (endGroupTextEditor.TextLength > 0)
                {
                    term.EndGroup = true;
                }

                // Enum.Parse with ignoreCase maps "AND" to the matching enum member, and throws if
                // the operator text is not a SearchTermOperator name.
                term.Operator = (SearchTermOperator)Enum.Parse(typeof(SearchTermOperator), operatorTextEditor.Text, true);
                term.Text = searchTermTextEditor.Text;
                term.SearchAttributeType = SelectedSearchAttributeType;

                return term;
            }
            set
            {
                if (value.BeginGroup)
                {
                    beginGroupTextEditor.Text = "(";
                }
                else
                {
                    beginGroupTextEditor.Text = string.Empty;
                }

                if (value.EndGroup)
                {
                    endGroupTextEditor.Text = ")";
                }
                else
                {
                    endGroupTextEditor.Text = string.Empty;
                }

                // Upper-casing makes the enum name match a list entry, for example Or becomes
                // "OR".
                operatorTextEditor.SelectedItem = value.Operator.ToString().ToUpper();
                searchTermTextEditor.Text = value.Text;

                // Same fallback to AnyField as the SelectedSearchAttributeType setter.
                if (_searchAttributeTypeList.Contains(value.SearchAttributeType))
                {
                    searchFieldTextEditor.SelectedItem = value.SearchAttributeType;
                }
                else
                {
                    // Select "SearchAll"
                    searchFieldTextEditor.SelectedItem = SearchAttributeType.AnyField;
                }
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string Text
        {
            // This is the term box only; while the placeholder is shown, it returns the
            // placeholder text.
            get => searchTermTextEditor.Text;
            set => searchTermTextEditor.Text = value;
        }

        #endregion Internal Properties

        #region Internal Methods

        internal void Localize()
        {
            // Skips work when InitSearchAttributes has not run or supplied no attributes.
            if(_searchAttributes == null ||
               !_searchAttributes.Any())
               return;

            List<ComboBoxHelper> items = new List<ComboBoxHelper>();

            // To reselect the new mapped text after Localize
            var value = searchFieldTextEditor.SelectedItem;
            // The selected type is captured before the items are replaced, so the same type can be
            // found by position in the new list.
            var selectedSearchAttributeType = value is null ? default(SearchAttributeType) : (SearchAttributeType)value;

            foreach (SearchAttribute searchAttribute in _searchAttributes)
            {
                // Items are rebuilt from the current DisplayName of each attribute, so labels
                // follow the attributes while the order stays the same.
                items.Add(new ComboBoxHelper(searchAttribute.SearchAttributeType, searchAttribute.DisplayName));
            }

            searchFieldTextEditor.ListItems = items.ToArray();

            // new Current Iteartion for the selected Value
            var currentIteration = 0;

            // Sets the selcted Value
            foreach (ComboBoxHelper item in searchFieldTextEditor.ListItems)
            {
                // Example: if the previous type is now the third item, the loop stops with
                // currentIteration at 2 and selects index 2. If the type is not found, no index is
                // set.
                if ((SearchAttributeType)item.Value == selectedSearchAttributeType && searchFieldTextEditor.ListItems is not null && searchFieldTextEditor.ListItems.Any() && currentIteration < searchFieldTextEditor.ListItems.Count())
                {
                    searchFieldTextEditor.SelectedIndex = currentIteration;
                    break;
                }
                else
                {
                    currentIteration++;
                }
            }
        }

        /// <summary>
        /// Initializes the search attributes.
        /// </summary>
        /// <param name="searchAttributes">Collection of searchAttributes that will be displayed.</param>
        /// <param name="selectedAttributeType">The SearchAttributeType that schould be selected</param>
        public void InitSearchAttributes(SearchAttributeCollection searchAttributes, SearchAttributeType selectedAttributeType)
        {
            // Stored so Localize can rebuild the labels later.
            _searchAttributes = searchAttributes;

            // Sorting comes before the index count, so _defaultSelectedIndex refers to the sorted
            // order that the list shows.
            searchAttributes.Sort();

            // An empty collection disables the field box and leaves the list items and the default
            // index unchanged.
            if (!searchAttributes.Any())
            {
                searchFieldTextEditor.Enabled = false;
                return;
            }
            else
                searchFieldTextEditor.Enabled = true;

            // Example: with sorted types A, B, C and B requested, the index becomes 1. If the type
            // is absent it stays 0, and if it appears twice the last match wins.
            _defaultSelectedIndex = 0;
            int i = 0;
            foreach (SearchAttribute searchAttribute in searchAttributes)
            {
                if (searchAttribute.SearchAttributeType == selectedAttributeType)
                {
                    _defaultSelectedIndex = i;
                }

                i++;
                _searchAttributeTypeList.Add(searchAttribute.SearchAttributeType);
            }

            List<ComboBoxHelper> items = new List<ComboBoxHelper>();

            foreach (SearchAttribute searchAttribute in searchAttributes)
            {
                items.Add(new ComboBoxHelper(searchAttribute.SearchAttributeType, searchAttribute.DisplayName));
            }

            searchFieldTextEditor.ListItems = items.ToArray();

            // Bounds check so that SelectedIndex is only set to an existing item.
            if (searchFieldTextEditor.ListItems is not null && searchFieldTextEditor.ListItems.Any() && 0 <= _defaultSelectedIndex && _defaultSelectedIndex < searchFieldTextEditor.ListItems.Count())
            {
                searchFieldTextEditor.SelectedIndex = _defaultSelectedIndex;
            }
        }

        /// <summary>
        /// Resets the control to its initial state. The search term will be set to empty, 
        /// the search field and the operator to their defaults. BeginGroup and EndGroup will be set to false.
        /// </summary>
        public void Reset()
        {
            // Only the visible boxes are reset; _lastSearchText and _enabled keep their values.
            searchTermTextEditor.Text = string.Empty;
            if (searchFieldTextEditor.ListItems is not null &&
                searchFieldTextEditor.ListItems.Any() &&
                0 <= _defaultSelectedIndex &&
                _defaultSelectedIndex < searchFieldTextEditor.ListItems.Count())
            {
                searchFieldTextEditor.SelectedIndex = _defaultSelectedIndex;
            }

            // Returns the operator to index 0, which is "AND" with the list set in the
            // constructor.
            if (operatorTextEditor.ListItems is not null &&
                operatorTextEditor.ListItems.Any() )
            {
                operatorTextEditor.SelectedIndex = 0;
            }

            endGroupTextEditor.Text = string.Empty;
            beginGroupTextEditor.Text = string.Empty;
        }

        /// <summary>
        /// Focus goes to the search-field list rather than the operator box.
        /// </summary>
        public void Select() => searchFieldTextEditor.Select();

        #endregion Internal Methods

        #region Private Methods

        /// <summary>
        /// updates SearchTermText with text or ControlTexts.OnlineSearchDialogEx_DisableSearchFieldText if ShowDisableText is true
        /// </summary>
        /// <param name="enter">if set to <c>true</c> [enter].</param>
        private void UpdateSearchTermText(bool enter)
        {
            // On Enter, the saved text is restored only when the placeholder is shown; _enabled is
            // not checked, so focusing a disabled row also restores the user's text.
            if(enter)
            {
                if(ShowDisableText)
                {
                    if(searchTermTextEditor.Text == ControlTexts.OnlineSearchDialogEx_DisableSearchFieldText)
                    {
                        searchTermTextEditor.ForeColor = Color.Black;
                        searchTermTextEditor.Font = Environment.DefaultFont;
                        searchTermTextEditor.Text = _lastSearchText;
                    }
                }
            }
            else
            {
                // On Leave, a disabled row saves any real text and shows the placeholder again.
                if (ShowDisableText)
                {
                    if(!_enabled)
                    {
                        if (searchTermTextEditor.Text != ControlTexts.OnlineSearchDialogEx_DisableSearchFieldText)
                        {
                            _lastSearchText = searchTermTextEditor.Text;
                        }
                        searchTermTextEditor.ForeColor = KnownColors.FontGray;
                        searchTermTextEditor.Font = Environment.DefaultFontItalic;
                        searchTermTextEditor.Text = ControlTexts.OnlineSearchDialogEx_DisableSearchFieldText;
                    }
                    
                }
            }
        }

        /// <summary>
        /// Any non-empty term passes, including the placeholder text.
        /// </summary>
        public bool Validate() => searchTermTextEditor.TextLength > 0;

        #endregion Private Methods

        #region Eventhandler

        private void beginGroupTextEditor_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only Backspace and "(" reach the box; any other key is swallowed and a warning is
            // shown.
            switch (e.KeyChar)
            {
                case (char)Keys.Back:
                case '(':
                    break;

                default:
                    e.Handled = true;
                    MessageBox.Show(this, Strings.SearchForm_OpeningParenthesOnly, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    break;
            }
        }

        /// <summary>
        /// Double-click toggles the box between "(" and empty.
        /// </summary>
        private void beginGroupTextEditor_DoubleClick(object sender, EventArgs e) => ((TextEditor)sender).Text = string.IsNullOrEmpty(((TextEditor)sender).Text) ? "(" : string.Empty;

        /// <summary>
        /// Double-click toggles the box between ")" and empty.
        /// </summary>
        private void endGroupTextEditor_DoubleClick(object sender, EventArgs e) => ((TextEditor)sender).Text = string.IsNullOrEmpty(((TextEditor)sender).Text) ? ")" : string.Empty;

        /// <summary>
        /// Only Backspace and ")" reach the box; any other key is swallowed and a warning is shown.
        /// </summary>
        private void endGroupTextEditor_KeyPress(object sender, KeyPressEventArgs e)
        {
            switch (e.KeyChar)
            {
                case (char)Keys.Back:
                case ')':
                    break;

                default:
                    e.Handled = true;
                    MessageBox.Show(this, Strings.SearchForm_ClosingParenthesesOnly, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    break;
            }
        }

        /// <summary>
        /// Wired only to the term box, the one editor that shows the placeholder.
        /// </summary>
        private void searchTermTextEditor_Leave(object sender, EventArgs e)
        {
            UpdateSearchTermText(false);
        }

        /// <summary>
        /// Wired to Click and Enter of all five editors, so focusing any part of the row restores
        /// the term text and brings the row to the front of overlapping siblings.
        /// </summary>
        private void SelectControl(object sender, EventArgs e)
        {
            UpdateSearchTermText(true);
            BringToFront();
        }

        /// <summary>
        /// Tab pressed in the end-group box, the last tab stop of the row, is consumed here and
        /// handed to SelectNextControl; handled events and other keys take the base path.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.Handled)
            {
                base.OnKeyDown(e);
            }
            else if (e.KeyCode == Keys.Tab && endGroupTextEditor.Focused)
            {
                e.Handled = true;
                SelectNextControl(Parent, true, true, true, true);
            }
            else
            {
                base.OnKeyDown(e);
            }
        }

        #endregion Eventhandler

        #region Flags

        /// <summary>
        /// Because _enabled starts false, with ShowDisableText set, leaving the term box before
        /// Enabled is ever set to true shows the placeholder.
        /// </summary>
        private bool _enabled = false;
        private bool _showDisableText = false;
        private string _lastSearchText = string.Empty;

        #endregion Flags

        #region Designer

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The designer container is disposed only on an explicit dispose, not from a
            // finalizer.
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.operatorTextEditor = new ZenlaNia.Controls.TextEditor();
            this.searchFieldTextEditor = new ZenlaNia.Controls.TextEditor();
            this.searchTermTextEditor = new ZenlaNia.Controls.TextEditor();
            this.endGroupTextEditor = new ZenlaNia.Controls.TextEditor();
            this.beginGroupTextEditor = new ZenlaNia.Controls.TextEditor();
            this.SuspendLayout();
            // 
            // operatorTextEditor
            // 
            this.operatorTextEditor.AllowContextMenu = false;
            this.operatorTextEditor.AllowCopy = false;
            this.operatorTextEditor.AllowCut = false;
            this.operatorTextEditor.AllowPaste = false;
            this.operatorTextEditor.AllowUndo = false;
            this.operatorTextEditor.AllowZoom = false;
            this.operatorTextEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.operatorTextEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.DropDownList;
            this.operatorTextEditor.Location = new System.Drawing.Point(0, 0);
            this.operatorTextEditor.Name = "operatorTextEditor";
            this.operatorTextEditor.ReadOnly = true;
            this.operatorTextEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.One;
            this.operatorTextEditor.Size = new System.Drawing.Size(55, 21);
            this.operatorTextEditor.TabIndex = 0;
            this.operatorTextEditor.Click += new System.EventHandler(SelectControl);
            this.operatorTextEditor.Enter += new System.EventHandler(SelectControl);
            // 
            // searchFieldTextEditor
            // 
            this.searchFieldTextEditor.AllowContextMenu = false;
            this.searchFieldTextEditor.AllowCopy = false;
            this.searchFieldTextEditor.AllowCut = false;
            this.searchFieldTextEditor.AllowPaste = false;
            this.searchFieldTextEditor.AllowUndo = false;
            this.searchFieldTextEditor.AllowZoom = false;
            this.searchFieldTextEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.searchFieldTextEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.DropDownList;
            this.searchFieldTextEditor.Location = new System.Drawing.Point(99, 0);
            this.searchFieldTextEditor.Margin = new System.Windows.Forms.Padding(6, 3, 3, 3);
            this.searchFieldTextEditor.Name = "searchFieldTextEditor";
            this.searchFieldTextEditor.ReadOnly = true;
            this.searchFieldTextEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.One;
            this.searchFieldTextEditor.Size = new System.Drawing.Size(130, 21);
            this.searchFieldTextEditor.TabIndex = 2;
            this.searchFieldTextEditor.Click += new System.EventHandler(SelectControl);
            this.searchFieldTextEditor.Enter += new System.EventHandler(SelectControl);
            // 
            // searchTermTextEditor
            // 
            this.searchTermTextEditor.AllowUndo = false;
            this.searchTermTextEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.searchTermTextEditor.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.searchTermTextEditor.Location = new System.Drawing.Point(238, 0);
            this.searchTermTextEditor.Margin = new System.Windows.Forms.Padding(6, 3, 3, 3);
            this.searchTermTextEditor.Name = "searchTermTextEditor";
            this.searchTermTextEditor.Size = new System.Drawing.Size(184, 21);
            this.searchTermTextEditor.TabIndex = 3;
            this.searchTermTextEditor.Click += new System.EventHandler(SelectControl);
            this.searchTermTextEditor.Enter += new System.EventHandler(SelectControl);
            this.searchTermTextEditor.Leave += new System.EventHandler(this.searchTermTextEditor_Leave);
            // 
            // endGroupTextEditor
            // 
            this.endGroupTextEditor.AllowUndo = false;
            this.endGroupTextEditor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.endGroupTextEditor.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.endGroupTextEditor.Location = new System.Drawing.Point(430, 0);
            this.endGroupTextEditor.Margin = new System.Windows.Forms.Padding(6, 3, 3, 3);
            this.endGroupTextEditor.Name = "endGroupTextEditor";
            this.endGroupTextEditor.Size = new System.Drawing.Size(26, 21);
            this.endGroupTextEditor.TabIndex = 4;
            this.endGroupTextEditor.Click += new System.EventHandler(SelectControl);
            this.endGroupTextEditor.DoubleClick += new System.EventHandler(this.endGroupTextEditor_DoubleClick);
            this.endGroupTextEditor.Enter += new System.EventHandler(SelectControl);
            this.endGroupTextEditor.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.endGroupTextEditor_KeyPress);
            // 
            // beginGroupTextEditor
            // 
            this.beginGroupTextEditor.AllowUndo = false;
            this.beginGroupTextEditor.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.beginGroupTextEditor.Location = new System.Drawing.Point(64, 0);
            this.beginGroupTextEditor.Margin = new System.Windows.Forms.Padding(6, 3, 3, 3);
            this.beginGroupTextEditor.Name = "beginGroupTextEditor";
            this.beginGroupTextEditor.Size = new System.Drawing.Size(26, 21);
            this.beginGroupTextEditor.TabIndex = 1;
            this.beginGroupTextEditor.Click += new System.EventHandler(SelectControl);
            this.beginGroupTextEditor.DoubleClick += new System.EventHandler(this.beginGroupTextEditor_DoubleClick);
            this.beginGroupTextEditor.Enter += new System.EventHandler(SelectControl);
            this.beginGroupTextEditor.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.beginGroupTextEditor_KeyPress);
            // 
            // AdvancedOnlineSearchTermControl
            // 
            this.Controls.Add(this.endGroupTextEditor);
            this.Controls.Add(this.beginGroupTextEditor);
            this.Controls.Add(this.operatorTextEditor);
            this.Controls.Add(this.searchFieldTextEditor);
            this.Controls.Add(this.searchTermTextEditor);
            this.Name = "AdvancedOnlineSearchTermControl";
            this.Size = new System.Drawing.Size(457, 21);
            this.ResumeLayout(false);

        }

        #endregion Designer
    }
}
