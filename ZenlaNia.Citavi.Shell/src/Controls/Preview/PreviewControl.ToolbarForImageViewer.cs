/*
 * Shows or hides the tools of the preview control's Infragistics toolbar for two situations, an
 * image viewer and an image viewer entry page, choosing the layout from the shared _style field.
 * Each method works on the same toolbarsManager. For the knowledge item and main form styles it
 * turns off the quotation, selection, marker, screenshot, menu and import/export tools by key,
 * turns on ToolsMenu, calls UpdateTool_StandardToolbarOpen and then shows the toolbar. For
 * QuotationSmartRepeater the whole toolbar is hidden instead. All tool changes run between
 * BeginUpdate and EndUpdate so they reach the screen as one refresh.
 */
using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;
using ZenlaNia.Controls;

namespace ZenlaNia.Citavi.Shell.Controls.Preview
{
    public partial class PreviewControl
        : CitaviUserControl,
            ZenlaNia.Controls.IObserveChildControls
    {
        #region Private Methods
        /// <summary>
        /// Sets up the toolbar for the image viewer. Any style not named in a case leaves the
        /// toolbar exactly as it was, because the switch has no default branch.
        /// </summary>
        private void UpdateToolbarForImageViewer()
        {
            switch(_style)
            {
                // For quotation repeaters the whole manager is hidden and no single tool is
                // touched. This method leaves toolbarsManager.Enabled as it was, unlike the entry
                // page method, which also sets it to false.
                case PreviewControlStyle.QuotationSmartRepeater:
                    toolbarsManager.Visible = false;
                    break;
                // Both knowledge item styles share one branch and get the same tool set.
                case PreviewControlStyle.KnowledgeItemFileForm:
                case PreviewControlStyle.KnowledgeItemPreviewSmartRepeater:
                    try
                    {
                        // BeginUpdate is paired with EndUpdate in the finally block below.
                        // Painting is always resumed even if a tool lookup or property set throws
                        // partway through the list.
                        toolbarsManager.BeginUpdate();

                        // SharedProps holds the settings shared by every instance of a tool. One
                        // assignment here hides the tool wherever it is placed, whether on a
                        // toolbar or in a menu.
                        toolbarsManager.Tools["Pan"].SharedProps.Visible = false;
                        // Each quotation tool gets both Visible and Enabled set to false, so it is
                        // neither shown nor usable. Setting one flag alone would leave the other
                        // state in place.
                        toolbarsManager.Tools["NewQuotationDirect"].SharedProps.Enabled = false;
                        toolbarsManager.Tools["NewQuotationDirect"].SharedProps.Visible = false;
                        toolbarsManager.Tools["NewQuotationComment"].SharedProps.Visible = false;
                        toolbarsManager.Tools["NewQuotationSummary"].SharedProps.Visible = false;
                        toolbarsManager.Tools["NewQuotationAiSummary"].SharedProps.Visible = false;
                        toolbarsManager.Tools["NewQuotationIndirect"].SharedProps.Visible = false;
                        toolbarsManager.Tools["NewQuotationComment"].SharedProps.Enabled = false;
                        toolbarsManager.Tools["NewQuotationSummary"].SharedProps.Enabled = false;
                        toolbarsManager.Tools["NewQuotationAiSummary"].SharedProps.Enabled = false;
                        toolbarsManager.Tools["NewQuotationIndirect"].SharedProps.Enabled = false;
                        toolbarsManager.Tools["MoreMenu"].SharedProps.Visible = false;
                        toolbarsManager.Tools["TaskMenu"].SharedProps.Visible = false;
                        toolbarsManager.Tools["ScriptErrorsSuppressed"].SharedProps.Visible = false;
                        toolbarsManager.Tools["TextSelectionPlus"].SharedProps.Visible = false;
                        toolbarsManager.Tools["TextSelectionRectangle"].SharedProps.Visible = false;
                        toolbarsManager.Tools["Screenshot"].SharedProps.Visible = false;
                        toolbarsManager.Tools["TextMarkerYellow"].SharedProps.Visible = false;
                        toolbarsManager.Tools["TextMarkerRed"].SharedProps.Visible = false;
                        toolbarsManager.Tools["ImportFile"].SharedProps.Visible = false;
                        toolbarsManager.Tools["ExportFile"].SharedProps.Visible = false;

                        // This branch disables Pan as well as hiding it, while the MainFormPreview
                        // branch below only hides it.
                        toolbarsManager.Tools["Pan"].SharedProps.Enabled = false;
                        toolbarsManager.Tools["MoreMenu"].SharedProps.Enabled = false;
                        toolbarsManager.Tools["TaskMenu"].SharedProps.Enabled = false;
                        toolbarsManager.Tools["ScriptErrorsSuppressed"].SharedProps.Enabled = false;
                        toolbarsManager.Tools["TextSelectionPlus"].SharedProps.Enabled = false;
                        toolbarsManager.Tools["TextSelectionRectangle"].SharedProps.Enabled = false;
                        toolbarsManager.Tools["Screenshot"].SharedProps.Enabled = false;
                        toolbarsManager.Tools["TextMarkerYellow"].SharedProps.Enabled = false;
                        toolbarsManager.Tools["TextMarkerRed"].SharedProps.Enabled = false;
                        toolbarsManager.Tools["ImportFile"].SharedProps.Enabled = false;
                        toolbarsManager.Tools["ExportFile"].SharedProps.Enabled = false;

                        // The PDF-copy labels and progress container are hidden here together with
                        // SaveLocalPdfCopy. The MainFormPreview branch leaves SaveLocalPdfCopy as
                        // it was.
                        toolbarsManager.Tools["browserSaveLocalCopyAsPdfLabel"].SharedProps.Visible = false;
                        toolbarsManager.Tools["progressBarContainer"].SharedProps.Visible = false;
                        toolbarsManager.Tools["browserSaveLocalCopyAsPdfWaitLabel"].SharedProps.Visible = false;
                        toolbarsManager.Tools["SaveLocalPdfCopy"].SharedProps.Visible = false;

                        // ToolsMenu is the only tool explicitly enabled here, so it stays usable
                        // while the other tools are switched off.
                        toolbarsManager.Tools["ToolsMenu"].SharedProps.Enabled = true;

                        // UpdateTool_StandardToolbarOpen is called after the fixed settings and
                        // still inside the update batch. Whatever it sets is applied in the same
                        // refresh and is not overwritten by the assignments above.
                        UpdateTool_StandardToolbarOpen();
                        // The manager is made visible last, so the new tool layout appears in one
                        // step when EndUpdate runs.
                        toolbarsManager.Visible = true;
                    }
                    finally
                    {
                        // Ends the batch begun above and lets the toolbar repaint once with every
                        // change applied.
                        toolbarsManager.EndUpdate();
                    }
                    break;
                // The main form preview gets nearly the same layout as the knowledge item styles.
                // Pan is only hidden, not disabled, and SaveLocalPdfCopy is not touched.
                case PreviewControlStyle.MainFormPreview:
                    try
                    {
                        toolbarsManager.BeginUpdate();

                        // The visibility list matches the knowledge item branch tool for tool.
                        toolbarsManager.Tools["Pan"].SharedProps.Visible = false;
                        toolbarsManager.Tools["NewQuotationDirect"].SharedProps.Visible = false;
                        toolbarsManager.Tools["NewQuotationComment"].SharedProps.Visible = false;
                        toolbarsManager.Tools["NewQuotationSummary"].SharedProps.Visible = false;
                        toolbarsManager.Tools["NewQuotationAiSummary"].SharedProps.Visible = false;
                        toolbarsManager.Tools["NewQuotationIndirect"].SharedProps.Visible = false;
                        toolbarsManager.Tools["MoreMenu"].SharedProps.Visible = false;
                        toolbarsManager.Tools["TaskMenu"].SharedProps.Visible = false;
                        toolbarsManager.Tools["ScriptErrorsSuppressed"].SharedProps.Visible = false;
                        toolbarsManager.Tools["TextSelectionPlus"].SharedProps.Visible = false;
                        toolbarsManager.Tools["TextSelectionRectangle"].SharedProps.Visible = false;
                        toolbarsManager.Tools["Screenshot"].SharedProps.Visible = false;
                        toolbarsManager.Tools["TextMarkerYellow"].SharedProps.Visible = false;
                        toolbarsManager.Tools["TextMarkerRed"].SharedProps.Visible = false;
                        toolbarsManager.Tools["ImportFile"].SharedProps.Visible = false;
                        toolbarsManager.Tools["ExportFile"].SharedProps.Visible = false;

                        // The enabled list skips Pan, so Pan keeps whatever Enabled state it
                        // already had.
                        toolbarsManager.Tools["NewQuotationDirect"].SharedProps.Enabled = false;
                        toolbarsManager.Tools["NewQuotationComment"].SharedProps.Enabled = false;
                        toolbarsManager.Tools["NewQuotationSummary"].SharedProps.Enabled = false;
                        toolbarsManager.Tools["NewQuotationAiSummary"].SharedProps.Enabled = false;
                        toolbarsManager.Tools["NewQuotationIndirect"].SharedProps.Enabled = false;
                        toolbarsManager.Tools["MoreMenu"].SharedProps.Enabled = false;
                        toolbarsManager.Tools["TaskMenu"].SharedProps.Enabled = false;
                        toolbarsManager.Tools["ScriptErrorsSuppressed"].SharedProps.Enabled = false;
                        toolbarsManager.Tools["TextSelectionPlus"].SharedProps.Enabled = false;
                        toolbarsManager.Tools["TextSelectionRectangle"].SharedProps.Enabled = false;
                        toolbarsManager.Tools["Screenshot"].SharedProps.Enabled = false;
                        toolbarsManager.Tools["TextMarkerYellow"].SharedProps.Enabled = false;
                        toolbarsManager.Tools["TextMarkerRed"].SharedProps.Enabled = false;
                        toolbarsManager.Tools["ImportFile"].SharedProps.Enabled = false;
                        toolbarsManager.Tools["ExportFile"].SharedProps.Enabled = false;

                        // Only the three PDF status tools are hidden here; the save command itself
                        // keeps its current visibility.
                        toolbarsManager.Tools["browserSaveLocalCopyAsPdfLabel"].SharedProps.Visible = false;
                        toolbarsManager.Tools["progressBarContainer"].SharedProps.Visible = false;
                        toolbarsManager.Tools["browserSaveLocalCopyAsPdfWaitLabel"].SharedProps.Visible = false;

                        // As in the branch above, ToolsMenu stays enabled and the standard Open
                        // tool is updated before the toolbar is shown.
                        toolbarsManager.Tools["ToolsMenu"].SharedProps.Enabled = true;

                        UpdateTool_StandardToolbarOpen();
                        toolbarsManager.Visible = true;
                    }
                    finally
                    {
                        // Runs even on an exception, so BeginUpdate never stays open on this path.
                        toolbarsManager.EndUpdate();
                    }
                    break;
            }

        }

        /// <summary>
        /// Sets up the toolbar for the image viewer entry page. All three non-quotation styles
        /// share one branch here, which hides and disables the full tool list, Pan included, and
        /// also hides SaveLocalPdfCopy.
        /// </summary>
        private void UpdateToolbarForImageViewerEntryPage()
        {
            switch(_style)
            {
                case PreviewControlStyle.MainFormPreview:
                case PreviewControlStyle.KnowledgeItemPreviewSmartRepeater:
                case PreviewControlStyle.KnowledgeItemFileForm:
                    try
                    {
                        // Opens the update batch closed in the finally block, as in the method
                        // above.
                        toolbarsManager.BeginUpdate();

                        // Every tool hidden here is also disabled in the next group.
                        toolbarsManager.Tools["Pan"].SharedProps.Visible = false;
                        toolbarsManager.Tools["NewQuotationDirect"].SharedProps.Visible = false;
                        toolbarsManager.Tools["NewQuotationComment"].SharedProps.Visible = false;
                        toolbarsManager.Tools["NewQuotationSummary"].SharedProps.Visible = false;
                        toolbarsManager.Tools["NewQuotationAiSummary"].SharedProps.Visible = false;
                        toolbarsManager.Tools["NewQuotationIndirect"].SharedProps.Visible = false;
                        toolbarsManager.Tools["MoreMenu"].SharedProps.Visible = false;
                        toolbarsManager.Tools["TaskMenu"].SharedProps.Visible = false;
                        toolbarsManager.Tools["ScriptErrorsSuppressed"].SharedProps.Visible = false;
                        toolbarsManager.Tools["TextSelectionPlus"].SharedProps.Visible = false;
                        toolbarsManager.Tools["TextSelectionRectangle"].SharedProps.Visible = false;
                        toolbarsManager.Tools["Screenshot"].SharedProps.Visible = false;
                        toolbarsManager.Tools["TextMarkerYellow"].SharedProps.Visible = false;
                        toolbarsManager.Tools["TextMarkerRed"].SharedProps.Visible = false;
                        toolbarsManager.Tools["ImportFile"].SharedProps.Visible = false;
                        toolbarsManager.Tools["ExportFile"].SharedProps.Visible = false;

                        // Unlike the MainFormPreview branch of the image viewer method, Pan is
                        // disabled here for every style.
                        toolbarsManager.Tools["Pan"].SharedProps.Enabled = false;
                        toolbarsManager.Tools["NewQuotationDirect"].SharedProps.Enabled = false;
                        toolbarsManager.Tools["NewQuotationComment"].SharedProps.Enabled = false;
                        toolbarsManager.Tools["NewQuotationSummary"].SharedProps.Enabled = false;
                        toolbarsManager.Tools["NewQuotationAiSummary"].SharedProps.Enabled = false;
                        toolbarsManager.Tools["NewQuotationIndirect"].SharedProps.Enabled = false;
                        toolbarsManager.Tools["MoreMenu"].SharedProps.Enabled = false;
                        toolbarsManager.Tools["TaskMenu"].SharedProps.Enabled = false;
                        toolbarsManager.Tools["ScriptErrorsSuppressed"].SharedProps.Enabled = false;
                        toolbarsManager.Tools["TextSelectionPlus"].SharedProps.Enabled = false;
                        toolbarsManager.Tools["TextSelectionRectangle"].SharedProps.Enabled = false;
                        toolbarsManager.Tools["Screenshot"].SharedProps.Enabled = false;
                        toolbarsManager.Tools["TextMarkerYellow"].SharedProps.Enabled = false;
                        toolbarsManager.Tools["TextMarkerRed"].SharedProps.Enabled = false;
                        toolbarsManager.Tools["ImportFile"].SharedProps.Enabled = false;
                        toolbarsManager.Tools["ExportFile"].SharedProps.Enabled = false;

                        // The PDF status tools and the save command are all hidden on the entry
                        // page.
                        toolbarsManager.Tools["browserSaveLocalCopyAsPdfLabel"].SharedProps.Visible = false;
                        toolbarsManager.Tools["progressBarContainer"].SharedProps.Visible = false;
                        toolbarsManager.Tools["browserSaveLocalCopyAsPdfWaitLabel"].SharedProps.Visible = false;

                        toolbarsManager.Tools["SaveLocalPdfCopy"].SharedProps.Visible = false;

                        // ToolsMenu stays usable even though every other listed tool is off.
                        toolbarsManager.Tools["ToolsMenu"].SharedProps.Enabled = true;

                        // Runs inside the batch so its result is painted in the same refresh as
                        // the settings above.
                        UpdateTool_StandardToolbarOpen();
                        toolbarsManager.Visible = true;
                        // The manager itself is enabled here because the QuotationSmartRepeater
                        // case of this method disables it. Showing the toolbar without this line
                        // could leave it visible but not responding.
                        toolbarsManager.Enabled = true;
                    }
                    finally
                    {
                        toolbarsManager.EndUpdate();
                    }
                    break;
                // On the entry page, quotation repeaters get a toolbar that is both hidden and
                // disabled. No BeginUpdate is needed because no single tool is changed.
                case PreviewControlStyle.QuotationSmartRepeater:
                    toolbarsManager.Visible = false;
                    toolbarsManager.Enabled = false;
                    break;
            }

        }

        #endregion Private Methods
    }
}
