/*
 * Sets up the preview's toolbar manager when the preview shows the Windows entry page, and hides
 * the toolbar for the AI assistant preview. The entry-page method branches on _style. Quotation
 * repeaters lose the whole toolbar. Knowledge item forms and repeaters get a stripped toolbar with
 * nearly every tool hidden and disabled. The main form preview shows quotation tools according to
 * write permissions. Both branches that keep the toolbar batch their tool changes between
 * BeginUpdate and EndUpdate, then call UpdateTool_StandardToolbarOpen before making the manager
 * visible and enabled.
 */
using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;
using ZenlaNia.Citavi.Shell;
using ZenlaNia.Controls;

namespace ZenlaNia.Citavi.Shell.Controls.Preview
{
    public partial class PreviewControl : CitaviUserControl, IObserveChildControls
    {
        /// <summary>
        /// Only three style groups are handled; for any other _style value the switch matches
        /// nothing and the toolbar keeps its current state.
        /// </summary>
        private void UpdateToolbarForWindowsPreviewEntryPage()
        {
            switch (_style)
            {
                case PreviewControlStyle.QuotationSmartRepeater:
                    // The whole manager is hidden and disabled, so no individual tool needs
                    // changing for this style.
                    toolbarsManager.Visible = false;
                    toolbarsManager.Enabled = false;
                    break;
                case PreviewControlStyle.KnowledgeItemFileForm:
                case PreviewControlStyle.KnowledgeItemPreviewSmartRepeater:
                    // The try/finally makes EndUpdate run even if one of the tool steps below
                    // throws, so the manager is never left stuck in update mode.
                    try
                    {
                        // BeginUpdate holds back redrawing while the many tool properties change,
                        // and it must be paired with the EndUpdate in the finally block.
                        toolbarsManager.BeginUpdate();
                        // SharedProps changes every instance of a tool in this manager. Each tool
                        // listed here is first hidden and then disabled in the second run below,
                        // so it neither shows nor responds.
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
                        toolbarsManager.Tools["TextMarkerYellow"].SharedProps.Visible = false;
                        toolbarsManager.Tools["TextMarkerRed"].SharedProps.Visible = false;
                        toolbarsManager.Tools["Screenshot"].SharedProps.Visible = false;
                        toolbarsManager.Tools["ImportFile"].SharedProps.Visible = false;
                        toolbarsManager.Tools["ExportFile"].SharedProps.Visible = false;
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
                        toolbarsManager.Tools["TextMarkerYellow"].SharedProps.Enabled = false;
                        toolbarsManager.Tools["TextMarkerRed"].SharedProps.Enabled = false;
                        toolbarsManager.Tools["Screenshot"].SharedProps.Enabled = false;
                        toolbarsManager.Tools["ImportFile"].SharedProps.Enabled = false;
                        toolbarsManager.Tools["ExportFile"].SharedProps.Enabled = false;

                        // The local-PDF-copy label, progress container, wait label and save button
                        // are only hidden here, not disabled.
                        toolbarsManager.Tools["browserSaveLocalCopyAsPdfLabel"].SharedProps.Visible = false;
                        toolbarsManager.Tools["progressBarContainer"].SharedProps.Visible = false;
                        toolbarsManager.Tools["browserSaveLocalCopyAsPdfWaitLabel"].SharedProps.Visible = false;
                        toolbarsManager.Tools["SaveLocalPdfCopy"].SharedProps.Visible = false;
                        // ToolsMenu is explicitly enabled and is not hidden, so it is the one menu
                        // that stays usable in this style.
                        toolbarsManager.Tools["ToolsMenu"].SharedProps.Enabled = true;

                        // This is called after all per-tool changes and before the manager is made
                        // visible, so its adjustments apply on top of those settings.
                        UpdateTool_StandardToolbarOpen();
                        toolbarsManager.Visible = true;
                        toolbarsManager.Enabled = true;
                    }
                    finally
                    {
                        toolbarsManager.EndUpdate();
                    }
                    break;
                case PreviewControlStyle.MainFormPreview:
                    try
                    {
                        // The permission is read once so that every tool below uses the same
                        // value.
                        var PermissionsOK = HasWritePermissions;
                        toolbarsManager.BeginUpdate();
                        toolbarsManager.Tools["Pan"].SharedProps.Visible = false;
                        // The quotation tools are shown only with write permission, but this
                        // method always sets them to disabled.
                        toolbarsManager.Tools["NewQuotationDirect"].SharedProps.Enabled = false;
                        toolbarsManager.Tools["NewQuotationDirect"].SharedProps.Visible = PermissionsOK;
                        toolbarsManager.Tools["NewQuotationComment"].SharedProps.Visible = PermissionsOK;
                        toolbarsManager.Tools["NewQuotationSummary"].SharedProps.Visible = PermissionsOK;
                        // The AI summary tool needs both conditions; for example, with write
                        // permission but AI features switched off, it stays hidden while the other
                        // quotation tools show.
                        toolbarsManager.Tools["NewQuotationAiSummary"].SharedProps.Visible = PermissionsOK && HelperClasses.AiConfiguration.AiFeaturesEnabled;
                        toolbarsManager.Tools["NewQuotationIndirect"].SharedProps.Visible = PermissionsOK;
                        toolbarsManager.Tools["NewQuotationComment"].SharedProps.Enabled = false;
                        toolbarsManager.Tools["NewQuotationSummary"].SharedProps.Enabled = false;
                        toolbarsManager.Tools["NewQuotationAiSummary"].SharedProps.Enabled = false;
                        toolbarsManager.Tools["NewQuotationIndirect"].SharedProps.Enabled = false;
                        // MoreMenu follows the permission. TaskMenu, the text markers and
                        // Screenshot are not touched here, so they keep whatever state they
                        // already had.
                        toolbarsManager.Tools["MoreMenu"].SharedProps.Visible = PermissionsOK;
                        toolbarsManager.Tools["ScriptErrorsSuppressed"].SharedProps.Visible = false;
                        toolbarsManager.Tools["TextSelectionPlus"].SharedProps.Visible = false;
                        toolbarsManager.Tools["ToolsMenu"].SharedProps.Enabled = true;

                        // Import and export are hidden but their Enabled state is left unchanged
                        // in this style.
                        toolbarsManager.Tools["ImportFile"].SharedProps.Visible = false;
                        toolbarsManager.Tools["ExportFile"].SharedProps.Visible = false;

                        toolbarsManager.Tools["browserSaveLocalCopyAsPdfLabel"].SharedProps.Visible = false;
                        toolbarsManager.Tools["progressBarContainer"].SharedProps.Visible = false;
                        toolbarsManager.Tools["browserSaveLocalCopyAsPdfWaitLabel"].SharedProps.Visible = false;
                        toolbarsManager.Tools["SaveLocalPdfCopy"].SharedProps.Visible = false;

                        UpdateTool_StandardToolbarOpen();
                        toolbarsManager.Visible = true;
                        toolbarsManager.Enabled = true;
                    }
                    finally
                    {
                        toolbarsManager.EndUpdate();
                    }
                    break;
            }
        }

        /// <summary>
        /// As with the quotation repeater style, the AI assistant preview hides and disables the
        /// whole manager. No BeginUpdate is needed because only manager-level properties change.
        /// </summary>
        private void UpdateToolsForAiAssistantPreview()
        {
            toolbarsManager.Visible = false;
            toolbarsManager.Enabled = false;
        }
    }
}
