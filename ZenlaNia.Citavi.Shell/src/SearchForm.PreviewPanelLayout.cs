/*
 * Attaches and detaches the event handlers for the editors that make up an extended-search row,
 * and positions the labels and value controls of the quick-search and extended-search preview
 * panels. Each Observe method takes a start flag: true subscribes its handlers and false removes
 * the same set, so calls should come in matched pairs. Layout starts from the workspace overload,
 * which picks that workspace's panel, label list and control list, resets the panel's scroll
 * position and hands them to the static overload. That overload stacks the rows from the top and
 * may run once more with a right margin when the content is taller than the panel.
 */
using ZenlaNia.Citavi.Metadata;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Threading.Tasks;
using System.Windows.Forms;
using ZenlaNia.Citavi.Settings;
using ZenlaNia.Citavi.Shell.Scripting;
using ZenlaNia.Drawing;
using ZenlaNia.Controls;
using System.Drawing;
using ZenlaNia.Citavi.Shell;
using Label = ZenlaNia.Controls.Label;
using Point = System.Drawing.Point;

namespace ZenlaNia.Citavi.Shell
{
    public partial class SearchForm : ProjectShellForm
    {
        #region Event Handling Methods

        /// <summary>
        /// Wires an opening-parenthesis editor: key presses, text changes and double clicks.
        /// Because C# events keep duplicates, calling this twice with start true makes each handler
        /// run twice.
        /// </summary>
        private void ObserveOpenParenthesisEditor(TextEditor textEditor, bool start)
        {
            if (start)
            {
                textEditor.KeyPress += openParenthesisEditor_KeyPress;
                textEditor.TextChanged += extendedSearch_TextChanged;
                textEditor.DoubleClick += openParenthesisEditor_DoubleClick;
            }
            else
            {
                textEditor.KeyPress -= openParenthesisEditor_KeyPress;
                textEditor.TextChanged -= extendedSearch_TextChanged;
                textEditor.DoubleClick -= openParenthesisEditor_DoubleClick;
            }
        }

        /// <summary>
        /// Wires a field editor's auto-completion and its custom drop-down form. Its text changes
        /// are not observed here, unlike the parenthesis and criteria editors.
        /// </summary>
        private void ObserveFieldEditor(TextEditor textEditor, bool start)
        {
            if (start)
            {
                textEditor.AutoCompleted += extendedSearch_AutoCompleted;
                textEditor.InitializeDropDownCustomForm += fieldEditor_InitializeDropDownForm;
                textEditor.CloseDropDownCustomForm += fieldEditor_CloseDropDownForm;
                textEditor.KeyPress += fieldEditor_KeyPress;
            }
            else
            {
                textEditor.AutoCompleted -= extendedSearch_AutoCompleted;
                textEditor.InitializeDropDownCustomForm -= fieldEditor_InitializeDropDownForm;
                textEditor.CloseDropDownCustomForm -= fieldEditor_CloseDropDownForm;
                textEditor.KeyPress -= fieldEditor_KeyPress;
            }
        }

        /// <summary>
        /// Wires a criteria editor. Entering the editor and auto-completing are handled separately
        /// from the text change that the other row editors share.
        /// </summary>
        private void ObserveCriteriaEditor(TextEditor textEditor, bool start)
        {
            if (start)
            {
                textEditor.AutoCompleting += criteriaEditor_AutoCompleting;
                textEditor.Enter += criteriaEditor_Enter;
                textEditor.TextChanged += extendedSearch_TextChanged;
            }
            else
            {
                textEditor.AutoCompleting -= criteriaEditor_AutoCompleting;
                textEditor.Enter -= criteriaEditor_Enter;
                textEditor.TextChanged -= extendedSearch_TextChanged;
            }
        }

        /// <summary>
        /// Mirrors ObserveOpenParenthesisEditor, using the closing-parenthesis key press and
        /// double-click handlers.
        /// </summary>
        private void ObserveCloseParenthesisEditor(TextEditor textEditor, bool start)
        {
            if (start)
            {
                textEditor.KeyPress += closeParenthesisEditor_KeyPress;
                textEditor.TextChanged += extendedSearch_TextChanged;
                textEditor.DoubleClick += closeParenthesisEditor_DoubleClick;
            }
            else
            {
                textEditor.KeyPress -= closeParenthesisEditor_KeyPress;
                textEditor.TextChanged -= extendedSearch_TextChanged;
                textEditor.DoubleClick -= closeParenthesisEditor_DoubleClick;
            }
        }

        /// <summary>
        /// Only auto-completion is observed for a modifier editor, through the same handler the
        /// field editor uses.
        /// </summary>
        private void ObserveModifierEditor(TextEditor textEditor, bool start)
        {
            if (start)
            {
                textEditor.AutoCompleted += extendedSearch_AutoCompleted;
            }
            else
            {
                textEditor.AutoCompleted -= extendedSearch_AutoCompleted;
            }
        }
        #endregion

        #region Methods
        #region Preview Panel Layout
        /// <summary>
        /// Lays out whichever workspace is currently active.
        /// </summary>
        private void PerformPreviewPanelLayout()
        {
            PerformPreviewPanelLayout(ActiveWorkspace);
        }

        /// <summary>
        /// Picks the controls for the given workspace. SavedSearches has no preview to lay out, so
        /// it returns before any of them are touched.
        /// </summary>
        private void PerformPreviewPanelLayout(SearchFormWorkspace workspace)
        {
            Panel previewPanel = null;
            List<Label> previewLabels = null;
            List<Control> previewControls = null;
            TextEditor fullReferenceEditor = null;
            Label fullReferenceLabel = null;

            switch (workspace)
            {
                case SearchFormWorkspace.Extended:
                    fullReferenceEditor = extendedSearchFullReferenceEditor;
                    fullReferenceLabel = extendedSearchFullReferenceLabel;
                    previewControls = _extendedSearchPreviewControls;
                    previewLabels = _extendedSearchPreviewLabels;
                    previewPanel = extendedSearchPreviewPanel;
                    break;
                case SearchFormWorkspace.Quick:
                    fullReferenceEditor = quickSearchFullReferenceEditor;
                    fullReferenceLabel = quickSearchFullReferenceLabel;
                    previewControls = _quickSearchPreviewControls;
                    previewLabels = _quickSearchPreviewLabels;
                    previewPanel = quickSearchPreviewPanel;
                    break;
                case SearchFormWorkspace.SavedSearches:
                    return;
            }

            // Scrolling back to the origin first means the Top values set during layout are
            // measured from the panel's unscrolled top.
            previewPanel.AutoScrollPosition = new Point(0, 0);
            // The first pass always uses the full width; the static overload narrows the controls
            // itself if they overflow.
            PerformPreviewPanelLayout(previewPanel, previewLabels, previewControls, fullReferenceEditor, fullReferenceLabel, true);
        }

        /// <summary>
        /// Walks previewControls with j and previewLabels with i, one label per row. A FullText row
        /// uses two controls but only one label, so i and j drift apart after it. With a panel 500
        /// wide at scale 1, labels get width 100, controls start at 105 and full-width controls are
        /// 395 wide.
        /// </summary>
        private static void PerformPreviewPanelLayout(Panel previewPanel, List<Label> previewLabels, List<Control> previewControls, TextEditor fullReferenceEditor, Label fullReferenceLabel, bool fullWidth)
        {
            // A right margin is only reserved on the narrowed second pass: 25 scaled pixels, or 0
            // on the full-width pass.
            var marginRight = fullWidth ? 0 : Control2.ScaleY(25);
            var marginTop = 0;

            // When the full-reference editor is shown, it sits above every row and pushes the
            // first row down by its height plus 10 scaled pixels.
            if (fullReferenceEditor.Visible)
            {
                if (fullReferenceLabel.Visible)
                {
                    fullReferenceLabel.Width = previewPanel.Width / 5;
                    fullReferenceEditor.Left = previewPanel.Width / 5 + Control2.ScaleX(5);
                }
                fullReferenceEditor.Width = previewPanel.Width - fullReferenceEditor.Left - marginRight;
                marginTop = fullReferenceEditor.Height + Control2.ScaleY(10);
            }

            var i = 0;

            for (int j = 0; j < previewControls.Count; j++)
            {
                var tag = previewControls[j].Tag as TagClass;
                if (tag.Property == ReferencePropertyDescriptor.CoverPath)
                {
                    // Adds an extra 10-pixel gap unless this row sits directly under the
                    // full-reference editor. Example at scale 1: if the editor's Bottom is 40, a
                    // row right after it has marginTop 50 and gets no extra gap; after a plain row
                    // ending at 120, marginTop is 119 and becomes 129.
                    if (fullReferenceEditor.Visible && marginTop != fullReferenceEditor.Bottom + Control2.ScaleY(10))
                    {
                        marginTop += Control2.ScaleY(10);
                    }

                    previewLabels[i].Top = marginTop + Control2.ScaleY(3);
                    previewLabels[i].Width = previewPanel.Width / 5;
                    previewControls[j].Top = marginTop;
                    previewControls[j].Left = previewPanel.Width / 5 + Control2.ScaleX(5);
                    previewControls[j].Width = previewPanel.Width - previewControls[j].Left - marginRight;
                    marginTop = previewControls[j].Bottom + Control2.ScaleY(10);
                }
                else if (tag.Property == ReferencePropertyDescriptor.HasLabel1 || tag.Property == ReferencePropertyDescriptor.HasLabel2)
                {
                    if (fullReferenceEditor.Visible && marginTop != fullReferenceEditor.Bottom + Control2.ScaleY(10))
                    {
                        marginTop += Control2.ScaleY(10);
                    }

                    previewLabels[i].Top = marginTop + Control2.ScaleY(3);
                    previewLabels[i].Width = previewPanel.Width / 5;
                    previewControls[j].Top = marginTop;
                    previewControls[j].Left = previewPanel.Width / 5 + Control2.ScaleX(5);
                    marginTop = previewControls[j].Bottom + Control2.ScaleY(10);
                }
                else if (tag.Property == LocationPropertyDescriptor.FullText)
                {
                    if (fullReferenceEditor.Visible && marginTop != fullReferenceEditor.Bottom + Control2.ScaleY(10))
                    {
                        marginTop += Control2.ScaleY(10);
                    }

                    previewLabels[i].Top = marginTop + Control2.ScaleX(3);
                    previewLabels[i].Width = previewPanel.Width / 5;
                    previewControls[j].Top = marginTop;
                    previewControls[j].Left = previewPanel.Width / 5 + Control2.ScaleX(5);

                    // Advancing j here makes this row consume the following control as well, and
                    // the loop's own j++ then skips past it.
                    j++;

                    previewControls[j].Top = previewControls[j - 1].Top;
                    previewControls[j].Left = previewControls[j - 1].Right + Control2.ScaleX(10);
                    marginTop = previewControls[j].Bottom + Control2.ScaleY(10);
                }
                else
                {
                    previewLabels[i].Top = marginTop + Control2.ScaleY(3);
                    previewLabels[i].Width = previewPanel.Width / 5;
                    previewControls[j].Top = marginTop;
                    previewControls[j].Left = previewPanel.Width / 5 + Control2.ScaleX(5);
                    previewControls[j].Width = previewPanel.Width - previewControls[j].Left - marginRight;

                    // Plain rows follow each other with a one-pixel overlap rather than a gap, so
                    // adjacent borders meet.
                    marginTop = previewControls[j].Bottom - 1;

                    // Only plain rows are checked for overflow, and only on the full-width pass,
                    // so the method recurses at most once. The second pass redoes every row from
                    // the start with the right margin applied.
                    if (fullWidth && marginTop > previewPanel.Height)
                    {
                        PerformPreviewPanelLayout(previewPanel, previewLabels, previewControls, fullReferenceEditor, fullReferenceLabel, false);
                        return;
                    }
                }
                i++;
            }
        }
        #endregion
        /// <summary>
        /// Refreshes the preview for the active workspace through the overload that takes a
        /// workspace.
        /// </summary>
        private Task RefreshPreviewAsync()
        {
            return RefreshPreviewAsync(ActiveWorkspace);
        }
        #endregion
    }
}
