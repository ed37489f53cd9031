/*
 * Shows the categories of an ICategorizable entity as protected text segments, and lets the user
 * remove whole categories or type a new one that an auto-complete drop-down turns into a category.
 * RefreshText writes the category list, records each category's character range in
 * _categoryTextInfos and protects those ranges. Key, mouse and selection handlers use these ranges
 * to snap selections to whole categories and to remove categories from the entity. Text typed
 * after the last range opens a CategoryTextEditorDropDownForm; closing it with OK runs
 * PerformAutoCompleteAsync, and any other close drops the typed text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Linq;
using System.Security;
using System.Threading.Tasks;
using System.Web;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinToolTip;
using Newtonsoft.Json;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using ZenlaNia.Logging;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Shell.Controls.Editors
{
    public class CitaviCategoryTextEditor : TextEditor
    {
        #region Classes

        /// <summary>
        /// Character range one category occupies in Text: Start is inclusive and End is exclusive.
        /// Length is the category's FullName length plus two, for the separator that follows it.
        /// </summary>
        private class CategoryTextInfo
        {
            #region Properties

            public Category Category { get; set; }

            public int Length { get; set; }

            public int Start { get; set; }

            public int End => Start + Length;

            #endregion
        }

        #endregion

        #region Fields

        /// <summary>
        /// True while the control has focus. RefreshText reads it to decide whether to append the
        /// "; " that the user types after.
        /// </summary>
        private bool _entered;
        /// <summary>
        /// Set between left mouse down and mouse up so OnSelectionChanged does not snap a selection
        /// while it is still being dragged.
        /// </summary>
        private bool _selectingWithMouse;
        /// <summary>
        /// Raised around programmatic Select calls so OnSelectionChanged ignores the selection
        /// changes they cause. Each user saves the old value and restores it in finally, so nested
        /// guarded calls keep it raised until the outermost one ends.
        /// </summary>
        private bool _correctingSelection;

        /// <summary>
        /// Auto-complete drop-down that is open while the user types a new category; null when none
        /// is open.
        /// </summary>
        private CategoryTextEditorDropDownForm _categoryTextEditorDropDownForm;
        /// <summary>
        /// Set by WndProc when a mouse click brings focus. OnEnter then leaves the caret alone, and
        /// OnMouseUp refreshes the text and places the caret instead.
        /// </summary>
        private bool _enteringWithMouse;
        /// <summary>
        /// Ranges in Text order. The End of the last entry is where typed input begins, and every
        /// handler treats positions before it as category text.
        /// </summary>
        private List<CategoryTextInfo> _categoryTextInfos;
        private UltraToolTipManager _toolTipManager;
        private ICategorizable _categorizableEntity;
        private Category _mouseOverCategory;

        #endregion

        #region Methods

        protected override void OnEnter(EventArgs e)
        {
            // Set before RefreshText so the refreshed text ends with the "; " separator.
            _entered = true;

            base.OnEnter(e);

            // For keyboard entry, puts the caret after the separator, ready to type a new
            // category.
            if (!_enteringWithMouse)
            {
                var oldCorrecting = _correctingSelection;

                try
                {
                    _correctingSelection = true;

                    RefreshText();
                    Select(TextLength, 0);
                }
                finally { _correctingSelection = oldCorrecting; }
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (ReadOnly) e.Handled = true;
            else
            {
                switch (e.KeyCode)
                {
                    case Keys.Back:
                        // With no selection, the first Backspace only selects a whole category; a
                        // second Backspace then has a selection and takes the removal branch
                        // below.
                        if (SelectionLength == 0)
                        {
                            if (_categoryTextInfos != null && _categoryTextInfos.Count != 0 && SelectionStart <= _categoryTextInfos.Last().End)
                            {
                                var categoryTextInfo = GetCategoryTextInfoAtIndex(SelectionStart);

                                if (categoryTextInfo == null)
                                {
                                    base.OnKeyDown(e);
                                    return;
                                }

                                var index = _categoryTextInfos.IndexOf(categoryTextInfo);

                                // A range lookup at a boundary returns the later category, so when
                                // the caret is at the start of one, the previous category is
                                // taken. Example: ranges [0,6) and [6,14), caret at 6: lookup
                                // gives the second, index 1, so [0,6) is selected.
                                if (SelectionStart == categoryTextInfo.Start && index != 0)
                                    categoryTextInfo = _categoryTextInfos[index - 1];

                                e.Handled = true;

                                var oldCorrecting = _correctingSelection;

                                try
                                {
                                    _correctingSelection = true;

                                    Select(categoryTextInfo.Start, categoryTextInfo.Length);
                                }
                                finally { _correctingSelection = oldCorrecting; }
                            }
                            else base.OnKeyDown(e);
                        }
                        else
                        {
                            // With a selection, every category from the one holding the first
                            // selected character to the one holding the last is removed from the
                            // entity. No characters are deleted here; the CategoriesChanged
                            // handler rebuilds the text through RefreshText.
                            var categoryTextInfoStart = GetCategoryTextInfoAtIndex(SelectionStart);

                            if (categoryTextInfoStart == null)
                            {
                                base.OnKeyDown(e);
                                return;
                            }

                            var categoryTextInfoEnd = GetCategoryTextInfoAtIndex(SelectionStart + SelectionLength - 1);

                            if (categoryTextInfoEnd == null)
                            {
                                base.OnKeyDown(e);
                                return;
                            }

                            e.Handled = true;

                            var indexStart = _categoryTextInfos.IndexOf(categoryTextInfoStart);
                            var indexEnd = _categoryTextInfos.IndexOf(categoryTextInfoEnd);

                            // Saved before the removal so the caret can go back to where the
                            // selection began.
                            var start = SelectionStart;

                            _categorizableEntity.Categories.RemoveRange(_categoryTextInfos.GetRange(indexStart, indexEnd - indexStart + 1).Select(item => item.Category));

                            var oldCorrecting = _correctingSelection;

                            try
                            {
                                _correctingSelection = true;

                                Select(start, 0);
                            }
                            finally { _correctingSelection = oldCorrecting; }
                        }

                        break;
                    case Keys.Delete:
                        if (SelectionLength == 0)
                        {
                            // Uses < rather than <= because Delete acts on the character after the
                            // caret, and at the last End nothing protected follows.
                            if (_categoryTextInfos != null && _categoryTextInfos.Count != 0 && SelectionStart < _categoryTextInfos.Last().End)
                            {
                                var categoryTextInfo = GetCategoryTextInfoAtIndex(SelectionStart);

                                if (categoryTextInfo == null)
                                {
                                    base.OnKeyDown(e);
                                    return;
                                }

                                var index = _categoryTextInfos.IndexOf(categoryTextInfo);

                                // A caret inside the last two characters of a category (its
                                // separator) moves on to the next category. Example: ranges [0,6)
                                // and [6,14), caret at 4: 4 >= 6 - 2, so [6,14) is selected; caret
                                // at 3 selects [0,6).
                                if (SelectionStart >= categoryTextInfo.End - 2 && index != _categoryTextInfos.Count - 1)
                                    categoryTextInfo = _categoryTextInfos[index + 1];

                                e.Handled = true;

                                var oldCorrecting = _correctingSelection;

                                try
                                {
                                    _correctingSelection = true;

                                    Select(categoryTextInfo.Start, categoryTextInfo.Length);
                                }
                                finally { _correctingSelection = oldCorrecting; }
                            }
                            else base.OnKeyDown(e);
                        }
                        else
                        {
                            var categoryTextInfoStart = GetCategoryTextInfoAtIndex(SelectionStart);

                            if (categoryTextInfoStart == null)
                            {
                                base.OnKeyDown(e);
                                return;
                            }

                            var categoryTextInfoEnd = GetCategoryTextInfoAtIndex(SelectionStart + SelectionLength - 1);

                            if (categoryTextInfoEnd == null)
                            {
                                base.OnKeyDown(e);
                                return;
                            }

                            e.Handled = true;

                            var indexStart = _categoryTextInfos.IndexOf(categoryTextInfoStart);
                            var indexEnd = _categoryTextInfos.IndexOf(categoryTextInfoEnd);

                            var start = SelectionStart;

                            _categorizableEntity.Categories.RemoveRange(_categoryTextInfos.GetRange(indexStart, indexEnd - indexStart + 1).Select(item => item.Category));

                            var oldCorrecting = _correctingSelection;

                            try
                            {
                                _correctingSelection = true;

                                Select(start, 0);
                            }
                            finally { _correctingSelection = oldCorrecting; }
                        }

                        break;
                    case Keys.Return:
                        // Enter commits the open drop-down with OK; its FormClosing handler then
                        // runs the auto-complete.
                        if (_categoryTextEditorDropDownForm != null)
                        {
                            e.Handled = true;

                            _categoryTextEditorDropDownForm.DialogResult = DialogResult.OK;
                            _categoryTextEditorDropDownForm.Close();
                        }

                        break;
                }

                base.OnKeyDown(e);
            }
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            if (ReadOnly) e.Handled = true;
            else
            {
                // ';' commits the typed category in the same way as Enter.
                if (e.KeyChar == ';')
                {
                    if (_categoryTextEditorDropDownForm != null)
                    {
                        e.Handled = true;

                        _categoryTextEditorDropDownForm.DialogResult = DialogResult.OK;
                        _categoryTextEditorDropDownForm.Close();
                    }
                }

                base.OnKeyPress(e);
            }
        }

        protected override void OnLeave(EventArgs e)
        {
            // Closing here goes through the FormClosing handler with whatever DialogResult the
            // form holds at this point.
            if (_categoryTextEditorDropDownForm != null)
                _categoryTextEditorDropDownForm.Close();

            base.OnLeave(e);

            _entered = false;

            // Removes the trailing separator and stray semicolons left for typing while focused.
            Text = Text.Trim(' ', ';');
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Any click cancels a pending auto-complete and drops the typed text.
            if (_categoryTextEditorDropDownForm != null)
            {
                _categoryTextEditorDropDownForm.DialogResult = DialogResult.Cancel;
                _categoryTextEditorDropDownForm.Close();
            }

            if (!ReadOnly)
            {
                switch (e.Button)
                {
                    case MouseButtons.Left:
                        _selectingWithMouse = true;

                        break;
                    case MouseButtons.Right:
                        // Right click refreshes the text as entered and selects the category under
                        // the pointer.
                        if (_categoryTextInfos != null && _categoryTextInfos.Count != 0)
                        {
                            var index = GetCharIndexFromPosition(e.Location);

                            var oldCorrecting = _correctingSelection;

                            try
                            {
                                _correctingSelection = true;
                                // Set so RefreshText appends the separator, giving the same text
                                // as after OnEnter.
                                _entered = true;

                                RefreshText();

                                var categoryTextInfo = GetCategoryTextInfoAtIndex(index);

                                if (categoryTextInfo != null)
                                    Select(categoryTextInfo.Start, categoryTextInfo.Length);
                            }
                            finally { _correctingSelection = oldCorrecting; }
                        }

                        break;
                }
            }

            base.OnMouseDown(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            // The category path tooltip is cleared only when the control is not in editable,
            // focused use.
            if (!ReadOnly && Focused)
            {
                base.OnMouseLeave(e);
                return;
            }

            SetMouseOverCategory(null);

            base.OnMouseLeave(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (!ReadOnly && Focused)
            {
                base.OnMouseLeave(e);
            }
            else
            {
                // Hovering over a category shows its path only while the containing window has
                // focus; a position outside every range clears the tooltip.
                if (_categorizableEntity != null && TopLevelControl.ContainsFocus)
                {
                    var categoryTextInfo = GetCategoryTextInfoAtIndex(GetCharIndexFromPosition(e.Location));

                    SetMouseOverCategory(categoryTextInfo == null ? null : categoryTextInfo.Category);
                }

                base.OnMouseMove(e);
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            _selectingWithMouse = false;

            if (!ReadOnly && _categoryTextInfos != null && _categoryTextInfos.Count != 0)
            {
                if (e.Button == MouseButtons.Left)
                {
                    // Focus came from this click, so the text is refreshed to its focused form,
                    // with the separator. SelectionStart and whether it was at the end are read
                    // before RefreshText replaces the text.
                    if (_enteringWithMouse)
                    {
                        var selectionStart = SelectionStart;
                        var selectionEnd = selectionStart == TextLength;

                        var oldCorrecting = _correctingSelection;

                        try
                        {
                            _correctingSelection = true;

                            RefreshText();

                            // A click at the end of the old text puts the caret at the end of the
                            // new text, after the separator, ready for typing.
                            if (selectionEnd)
                                Select(TextLength, 0);
                            else
                            {
                                var categoryTextInfo = GetCategoryTextInfoAtIndex(selectionStart);

                                if (categoryTextInfo != null) Select(categoryTextInfo.Start, categoryTextInfo.Length);
                            }
                        }
                        finally { _correctingSelection = oldCorrecting; }
                    }
                    else if (SelectionLength == 0)
                    {
                        // A plain click inside the text selects the whole category clicked on.
                        if (SelectionStart < TextLength)
                        {
                            var oldCorrecting = _correctingSelection;

                            try
                            {
                                _correctingSelection = true;

                                var categoryTextInfo = GetCategoryTextInfoAtIndex(SelectionStart);

                                if (categoryTextInfo != null)
                                    Select(categoryTextInfo.Start, categoryTextInfo.Length);
                            }
                            finally { _correctingSelection = oldCorrecting; }
                        }
                    }
                    else OnSelectionChanged(EventArgs.Empty);
                }
            }

            _enteringWithMouse = false;

            base.OnMouseUp(e);
        }

        protected override void OnSelectionChanged(EventArgs e)
        {
            base.OnSelectionChanged(e);

            if (_categoryTextEditorDropDownForm == null)
            {
                // Without a drop-down, any user selection grows to cover whole categories.
                // Example: ranges [0,6) and [6,14), selection starting at 3 with length 5: first
                // char 3 lies in [0,6) and last char 7 in [6,14), so 0..14 is selected. If no
                // range holds the start, the first category is used; if none holds the end, only
                // the start category is selected.
                if (!_selectingWithMouse && _categoryTextInfos != null && _categoryTextInfos.Count != 0 && !_correctingSelection && SelectionLength != 0)
                {
                    var oldCorrecting = _correctingSelection;

                    try
                    {
                        _correctingSelection = true;

                        var start = GetCategoryTextInfoAtIndex(SelectionStart);

                        if (start == null) start = _categoryTextInfos[0];

                        var end = GetCategoryTextInfoAtIndex(SelectionStart + SelectionLength - 1);

                        if (end == null) end = start;

                        Select(start.Start, end.End - start.Start);
                    }
                    finally { _correctingSelection = oldCorrecting; }
                }
            }
            else if (!_correctingSelection)
            {
                var oldCorrecting = _correctingSelection;

                try
                {
                    _correctingSelection = true;

                    // End of the category text, or 0 when there are no categories.
                    var textLength = _categoryTextInfos == null || _categoryTextInfos.Count == 0 ? 0 : _categoryTextInfos.Last().End;

                    // Moving the caret back into the category text cancels the drop-down and its
                    // typed text.
                    if (SelectionStart < textLength)
                    {
                        _categoryTextEditorDropDownForm.DialogResult = DialogResult.Cancel;
                        _categoryTextEditorDropDownForm.Close();
                    }
                }
                finally { _correctingSelection = oldCorrecting; }
            }
        }

        protected override void OnUserInputChanged(EventArgs e)
        {
            // Acts only on typing after the last category, with no selection, on an editable
            // control bound to an entity.
            if (_categorizableEntity == null || IsDisposed || Disposing || ReadOnly || SelectionLength != 0 || _categoryTextInfos != null && _categoryTextInfos.Count != 0 && SelectionStart < _categoryTextInfos.Last().End)
            {
                base.OnUserInputChanged(e);
                return;
            }

            // Only the text after the category ranges is user input; leading spaces, non-breaking
            // spaces and line breaks are ignored.
            var userInput = _categoryTextInfos == null || _categoryTextInfos.Count == 0 ? Text : Text.Substring(_categoryTextInfos.Last().End);

            userInput = userInput.TrimStart('\u00A0', ' ');
            userInput = userInput.Trim('\n', '\r');

            if (string.IsNullOrEmpty(userInput))
            {
                // Input that is only whitespace is cleared, so the text stays the category list
                // plus separator.
                RemoveUserInput();
            }
            else
            {
                // The drop-down is created once per input; later keystrokes only change the text
                // it is shown over.
                if (_categoryTextEditorDropDownForm == null)
                {
                    _categoryTextEditorDropDownForm = new CategoryTextEditorDropDownForm(this);
                    _categoryTextEditorDropDownForm.Location = CalculateDropDownLocation(_categoryTextEditorDropDownForm);

                    // Subscribed before Show, so every close reaches the FormClosing handler.
                    ObserveCategoryTextEditorDropDownForm(true);

                    _categoryTextEditorDropDownForm.Show(FindForm());
                }
            }
            base.OnUserInputChanged(e);
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Tab commits and Escape cancels the drop-down. Returning true consumes the key, so
            // Tab does not move focus to the next control.
            if (_categoryTextEditorDropDownForm != null && !_categoryTextEditorDropDownForm.Disposing)
            {
                var tab = keyData == Keys.Tab;
                var escape = keyData == Keys.Escape;

                if (tab) _categoryTextEditorDropDownForm.DialogResult = DialogResult.OK;
                else if (escape) _categoryTextEditorDropDownForm.DialogResult = DialogResult.Cancel;

                if (tab || escape)
                {
                    _categoryTextEditorDropDownForm.Close();

                    return true;
                }
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                case 0x0201:
                case 0x0204:
                    // The flag is set before the message is passed on, so it is already in place
                    // when the base handling runs. Once the control has focus, clicks leave it
                    // unchanged.
                    if (!_entered) _enteringWithMouse = true;

                    break;
            }

            base.WndProc(ref m);
        }

        private CategoryTextInfo GetCategoryTextInfoAtIndex(int index)
        {
            if (_categoryTextInfos == null || _categoryTextInfos.Count == 0)
                return null;

            // Ranges are matched inclusively at both ends, so a boundary position fits two ranges;
            // LastOrDefault picks the later one. Example: ranges [0,6) and [6,14): index 6 gives
            // the second, index 14 the second, index 15 null.
            var categoryTextInfo = _categoryTextInfos.Where(item => item.Start <= index && item.End >= index).LastOrDefault();

            return categoryTextInfo;
        }

        private Point CalculateDropDownLocation(CategoryTextEditorDropDownForm categoryTextEditorDropDownForm)
        {
            var workingArea = Screen.GetWorkingArea(this);

            // Horizontal anchor: the ';' found by PreviousIndexOf before the caret, 20 scaled
            // units to its right.
            var commaIndex = PreviousIndexOf(Text, ';', SelectionStart);

            var commaLocation = PointToScreen(GetPositionFromCharIndex(commaIndex));

            int x = commaLocation.X + Control2.ScaleX(20);
            // If more than half the form would pass the right margin, it is aligned to that margin
            // instead.
            if (x + categoryTextEditorDropDownForm.Width / 2 > workingArea.Right - Control2.ScaleX(20))
            {
                x = workingArea.Right - categoryTextEditorDropDownForm.Width - Control2.ScaleX(20);
            }

            var location = PointToScreen(GetPositionFromCharIndex(SelectionStart));

            // Placed one font height plus 5 scaled units below the caret line; if it would pass
            // the bottom of the working area, it goes above the line instead.
            var y = location.Y + SelectionFont.Height + Control2.ScaleY(5);

            if (y + categoryTextEditorDropDownForm.Height > workingArea.Bottom)
                y = location.Y - categoryTextEditorDropDownForm.Height - Control2.ScaleY(3);

            // Final check keeps the whole form within the right edge of the working area.
            if (x + categoryTextEditorDropDownForm.Width > workingArea.Right)
                x = workingArea.Right - categoryTextEditorDropDownForm.Width - Control2.ScaleX(10);

            return new Point(x, y);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Unsubscribes from the entity and the drop-down before disposing, so no handler
                // runs on a disposed editor.
                if (_categorizableEntity != null) ObserveCategorizableEntity(false);

                if (_categoryTextEditorDropDownForm != null)
                {
                    ObserveCategoryTextEditorDropDownForm(false);

                    _categoryTextEditorDropDownForm.Dispose();
                }

                if (_toolTipManager != null) _toolTipManager.Dispose();
            }

            base.Dispose(disposing);
        }

        private void ObserveCategoryTextEditorDropDownForm(bool start)
        {
            if (start)
                _categoryTextEditorDropDownForm.FormClosing += _categoryTextEditorDropDownForm_FormClosing;
            else
                _categoryTextEditorDropDownForm.FormClosing -= _categoryTextEditorDropDownForm_FormClosing;
        }

        private void _categoryTextEditorDropDownForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The field is read here, and also by PerformAutoCompleteAsync, so it is cleared only
            // at the end of this handler.
            if (_categoryTextEditorDropDownForm == null) return;

            if (_categoryTextEditorDropDownForm.DialogResult == DialogResult.OK)
            {
                // The auto-complete runs synchronously, so the category is added before the form
                // finishes closing and before the field is cleared.
                _categoryTextEditorDropDownForm.IsClosing = true;
                
                AsyncHelper.RunSync(PerformAutoCompleteAsync);
            }
            else RemoveUserInput();

            // With the field null, later key and selection events treat the drop-down as closed.
            _categoryTextEditorDropDownForm = null;
        }

        private void ObserveCategorizableEntity(bool start)
        {
            if (start)
            {
                _categorizableEntity.CategoriesChanged += CategorizableEntity_CategoriesChanged;
                // Project category changes can alter the names and order shown, so the project is
                // watched as well as the entity.
                _categorizableEntity.Project.CategoriesChanged += Project_CategoriesChanged;
            }
            else
            {
                _categorizableEntity.CategoriesChanged -= CategorizableEntity_CategoriesChanged;
                _categorizableEntity.Project.CategoriesChanged -= Project_CategoriesChanged;
            }
        }

        private void CategorizableEntity_CategoriesChanged(object sender, EventArgs e)
        {
            RefreshText();
        }

        private void Project_CategoriesChanged(object sender, ProjectCategoriesEventArgs e)
        {
            switch (e.ChangeType)
            {
                case ProjectCategoriesChangeType.AllCategoriesCollectionChanged:
                    // Changes to the project's collection of all categories refresh the text only
                    // when their type is Changed.
                    if (e.CollectionChangedEventArgs.ChangeType != ZenlaNia.Collections.CollectionChangeType.Changed) return;
                    else RefreshText();
                    break;
                case ProjectCategoriesChangeType.CollectionInHierarchyChanged:
                case ProjectCategoriesChangeType.CategoryRepositioned:
                    RefreshText();
                    break;
            }
        }

        private async Task PerformAutoCompleteAsync()
        {
            try
            {
                if (_categoryTextEditorDropDownForm == null)
                {
                    RemoveUserInput();
                    return;
                }

                // Brings Result up to date with the typed text before it is read.
                await _categoryTextEditorDropDownForm.ExecuteFilter();
                
                var result = _categoryTextEditorDropDownForm.Result;

                switch (result.Info)
                {
                    case CategoryTextEditorDropDownFormResultInfo.UseSelectedCategory:
                        // Choosing a category the entity already has adds nothing and only drops
                        // the typed text.
                        if (_categorizableEntity.Categories.Contains(result.SelectedCategory)) RemoveUserInput();
                        else _categorizableEntity.Categories.Add(result.SelectedCategory);
                        break;
                    case CategoryTextEditorDropDownFormResultInfo.AddCategory:
                        // Creates the category under the chosen parent, then assigns it to the
                        // entity.
                        var newCategory = result.CategoryHierarchyParent.Categories.Add(result.NewCategoryName);

                        _categorizableEntity.Categories.Add(newCategory);
                        break;
                    case CategoryTextEditorDropDownFormResultInfo.InsertCategory:
                        // NewCategoryNumber is 1-based: number 3 inserts at index 2.
                        var category = result.CategoryHierarchyParent.Categories.Insert(result.NewCategoryNumber - 1, result.NewCategoryName, true);

                        _categorizableEntity.Categories.Add(category);
                        break;
                    default: RemoveUserInput(); break;
                }
            }
            catch (Exception ignored)
            {
                // Failures are recorded through telemetry and swallowed, so closing the drop-down
                // never throws.
                Telemetry.TrackException(ignored);
            }
        }

        public void RefreshText()
        {
            // Called from entity and project events, which may arrive while the editor is
            // disposing.
            if (Disposing || IsDisposed) return;

            var text = _categorizableEntity == null ? string.Empty : _categorizableEntity.Categories.ToString();

            // An editable, focused editor shows a trailing separator so new text is typed after
            // the categories.
            if (!ReadOnly && _entered && !string.IsNullOrEmpty(text))
                text += "; ";

            // Unchanged text returns early, keeping the current selection and protection.
            if (text.Equals(Text, StringComparison.Ordinal))
                return;

            ResetText();

            if (string.IsNullOrEmpty(text)) _categoryTextInfos = new List<CategoryTextInfo>();
            else
            {
                // Offsets add up in sorted order. Example: FullName lengths 4 and 6 give [0,6) and
                // [6,14), so typed input starts at 14.
                _categoryTextInfos = new List<CategoryTextInfo>(_categorizableEntity.Categories.Count);

                Text = text;

                var length = 0;

                var categories = _categorizableEntity.Categories.OrderBy(item => item);

                foreach (var category in categories)
                {
                    var categoryTextInfo = new CategoryTextInfo { Category = category, Length = category.FullName.Length + 2, Start = length };

                    _categoryTextInfos.Add(categoryTextInfo);

                    length += categoryTextInfo.Length;
                }

                var oldCorrecting = _correctingSelection;

                try
                {
                    _correctingSelection = true;

                    // Each range is marked protected through SelectionProtected. The guard stops
                    // these Select calls from being snapped by OnSelectionChanged.
                    foreach (var info in _categoryTextInfos)
                    {
                        Select(info.Start, info.Length);
                        SelectionProtected = true;
                    }
                }
                finally { _correctingSelection = oldCorrecting; }

                // Leaves the caret at the end, after all protected text.
                Select(TextLength, 0);
            }
        }

        private void RemoveUserInput()
        {
            // With no categories, all text is user input and is cleared.
            if (_categoryTextInfos == null || _categoryTextInfos.Count == 0)
            {
                ResetText();
            }
            else
            {
                var length = _categoryTextInfos.Last().End;

                try
                {
                    _correctingSelection = true;

                    // Deletes everything after the last category's End, then puts the caret at the
                    // end.
                    Select(length, TextLength - length);
                    SelectedText = string.Empty;
                    Select(TextLength, 0);
                }
                finally { _correctingSelection = false; }
            }
        }

        private void SetMouseOverCategory(Category category)
        {
            // The same category does nothing, so moving within one category keeps its tooltip.
            if (category == _mouseOverCategory) return;

            // A new tooltip manager is built for each category and the old one disposed; null only
            // removes it.
            if (_toolTipManager != null)
            {
                _toolTipManager.Dispose();
                _toolTipManager = null;
            }

            _mouseOverCategory = category;

            if (category == null) return;

            _toolTipManager = new UltraToolTipManager();
            _toolTipManager.ContainingControl = this;
            _toolTipManager.DisplayStyle = ToolTipDisplayStyle.Standard;
            _toolTipManager.InitialDelay = 500;
            _toolTipManager.AutoPopDelay = 5000;

            // The tooltip shows the category's path, as given by GetPath.
            var text = category.GetPath();

            var toolTip = new UltraToolTipInfo(text, ToolTipImage.Info, null, DefaultableBoolean.Default);

            _toolTipManager.SetUltraToolTip(this, toolTip);
        }
        #endregion

        #region Properties

        /// <summary>
        /// Category the user is working on: without a drop-down, the one at the caret; with one,
        /// chosen from the drop-down's current Result.
        /// </summary>
        public Category ActiveCategory
        {
            get
            {
                if (_categoryTextEditorDropDownForm == null)
                {
                    if (_categoryTextInfos == null || _categoryTextInfos.Count == 0) return null;
                    else
                    {
                        var categoryInfo = GetCategoryTextInfoAtIndex(SelectionStart);

                        return categoryInfo.Category;
                    }
                }
                else
                {
                    var result = _categoryTextEditorDropDownForm.Result;

                    switch (result.Info)
                    {
                        // For adding, inserting or an error about the position in the hierarchy,
                        // the parent under which the new category would go.
                        case CategoryTextEditorDropDownFormResultInfo.IllegalClassificationTooDeep:
                        case CategoryTextEditorDropDownFormResultInfo.AddCategory:
                        case CategoryTextEditorDropDownFormResultInfo.InsertCategory:
                        case CategoryTextEditorDropDownFormResultInfo.AddCategoryNameMissing:
                        case CategoryTextEditorDropDownFormResultInfo.InsertCategoryNameMissing:
                            return result.CategoryHierarchyParent as Category;
                        case CategoryTextEditorDropDownFormResultInfo.UseSelectedCategory:
                        case CategoryTextEditorDropDownFormResultInfo.Duplicate:
                            return result.SelectedCategory;
                        case CategoryTextEditorDropDownFormResultInfo.IllegalClassificationTooHigh:
                            // Gives the last category under the parent.
                            return result.CategoryHierarchyParent.Categories.Last();
                    }

                    return null;
                }
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ICategorizable CategorizableEntity
        {
            get { return _categorizableEntity; }
            set
            {
                // The same entity does nothing. The old entity is unsubscribed before the switch
                // and the new one subscribed after RefreshText.
                if (value == _categorizableEntity) return;
                if (_categorizableEntity != null) ObserveCategorizableEntity(false);

                _categorizableEntity = value;

                RefreshText();

                if (_categorizableEntity != null) ObserveCategorizableEntity(true);
            }
        }

        public override bool ContainsCursor
        {
            get
            {
                // The cursor also counts as inside while it is over the open drop-down.
                if (base.ContainsCursor) return true;
                else if (_categoryTextEditorDropDownForm != null)
                {
                    return _categoryTextEditorDropDownForm.ContainsCursor;
                }

                return false;
            }
        }

        #endregion
    }
}
