/*
 * Configures the preview control's Infragistics toolbar for two display modes, a reference cover
 * and a Windows-rendered file preview, based on the control's _style field. In both methods the
 * QuotationSmartRepeater style hides and disables the whole toolbar manager. The other listed
 * styles batch their per-tool changes between BeginUpdate and EndUpdate: they hide quotation,
 * selection, marker and import/export tools, keep ToolsMenu enabled, call
 * UpdateTool_StandardToolbarOpen, and then show the toolbar. Only MainFormPreview in the Windows
 * preview ties the quotation tools to HasWritePermissions, with the AI summary tool also gated on
 * AiConfiguration.AiFeaturesEnabled. Styles that no case names leave the toolbar exactly as it
 * was.
 */
using System.Data.SqlClient;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;
using System.Web;
using System.Windows.Forms;
using Infragistics.Win.UltraWinToolbars;
using Microsoft.WindowsAPICodePack.Dialogs;
using System.Diagnostics.CodeAnalysis;
using ZenlaNia.Drawing;
using ZenlaNia.Pdf;

namespace ZenlaNia.Citavi.Shell.Controls.Preview
{
    public partial class PreviewControl: CitaviUserControl, ZenlaNia.Controls.IObserveChildControls
    {
        #region Methods

        /// <summary>
        /// Sets up the toolbar while the preview shows a reference cover; the tool set it leaves
        /// visible is the same for every style handled below.
        /// </summary>
        private void UpdateToolbarForReferenceCover()
        {
            // The switch has no default branch, so a style not named here, such as
            // KnowledgeItemFileForm, changes nothing and the toolbar keeps the state from its last
            // update.
            switch (_style)
            {
                case PreviewControlStyle.QuotationSmartRepeater:
                    {
                        // Only the manager as a whole is switched off here, so each tool keeps its
                        // own Visible and Enabled values, and no BeginUpdate batch is needed.
                        toolbarsManager.Visible = false;
                        toolbarsManager.Enabled = false;
                    }
                    break;
                case PreviewControlStyle.MainFormPreview:
                case PreviewControlStyle.ExternalForm:
                case PreviewControlStyle.MainFormSmartRepeater:
                    {
                        // The try/finally pairs BeginUpdate with EndUpdate, so the manager leaves
                        // update mode even if a key lookup or assignment below throws.
                        try
                        {
                            // From here until EndUpdate the manager holds back repainting, so the
                            // many property changes below appear as one redraw instead of one per
                            // tool.
                            toolbarsManager.BeginUpdate();
                            // Tools are looked up by string key, so every key used here must exist
                            // in the manager's Tools collection; renaming a tool means changing
                            // these strings too.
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

                            // Enabled is set apart from Visible, so each tool hidden above is also
                            // unusable.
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

                            // These save-as-PDF and progress tools are only hidden; their Enabled
                            // state is left as it was.
                            toolbarsManager.Tools["browserSaveLocalCopyAsPdfLabel"].SharedProps.Visible = false;
                            toolbarsManager.Tools["progressBarContainer"].SharedProps.Visible = false;
                            toolbarsManager.Tools["browserSaveLocalCopyAsPdfWaitLabel"].SharedProps.Visible = false;
                            toolbarsManager.Tools["SaveLocalPdfCopy"].SharedProps.Visible = false;

                            // ToolsMenu is explicitly enabled, so it stays usable even after an
                            // earlier update in another mode disabled it.
                            toolbarsManager.Tools["ToolsMenu"].SharedProps.Enabled = true;

                            // This runs inside the update batch, so whatever it changes on the
                            // toolbar is painted together with the settings above.
                            UpdateTool_StandardToolbarOpen();

                            // The manager is shown and enabled last, which also undoes an earlier
                            // call that hid it as a whole.
                            toolbarsManager.Visible = true;
                            toolbarsManager.Enabled = true;
                        }
                        finally
                        {
                            // Runs on success or failure and ends the batch opened by BeginUpdate,
                            // which lets the toolbar repaint.
                            toolbarsManager.EndUpdate();
                        }
                    }
                    break;                
            }
        }
        /// <summary>
        /// Sets up the toolbar while the preview shows a file through the Windows preview;
        /// MainFormPreview is the only style whose tools depend on permissions.
        /// </summary>
        private void UpdateToolbarForWindowsPreview()
        {
            switch (_style)
            {
                // Same as in the cover method: the whole manager is hidden and disabled, and
                // individual tool states are not touched.
                case PreviewControlStyle.QuotationSmartRepeater:
                    {
                        toolbarsManager.Visible = false;
                        toolbarsManager.Enabled = false;
                    }
                    break;
                // Both knowledge-item styles get the same setup as the cover mode: every
                // quotation, selection, marker and file tool is hidden and disabled.
                case PreviewControlStyle.KnowledgeItemFileForm:
                case PreviewControlStyle.KnowledgeItemPreviewSmartRepeater:
                    {
                        // try/finally again ensures that EndUpdate matches the BeginUpdate call.
                        try
                        {
                            toolbarsManager.BeginUpdate();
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

                            toolbarsManager.Tools["browserSaveLocalCopyAsPdfLabel"].SharedProps.Visible = false;
                            toolbarsManager.Tools["progressBarContainer"].SharedProps.Visible = false;
                            toolbarsManager.Tools["browserSaveLocalCopyAsPdfWaitLabel"].SharedProps.Visible = false;
                            toolbarsManager.Tools["SaveLocalPdfCopy"].SharedProps.Visible = false;

                            // As in the cover method, ToolsMenu is the one menu this branch
                            // explicitly enables.
                            toolbarsManager.Tools["ToolsMenu"].SharedProps.Enabled = true;

                            // Called inside the batch before the toolbar is shown, as in the other
                            // branches.
                            UpdateTool_StandardToolbarOpen();

                            toolbarsManager.Visible = true;
                            toolbarsManager.Enabled = true;
                        }
                        finally
                        {
                            toolbarsManager.EndUpdate();
                        }
                    }
                    break;
                // In the main form, tools that create quotations are shown only when the user may
                // write.
                case PreviewControlStyle.MainFormPreview:
                    {
                        try
                        {
                            // The permission is read once, so every tool below uses the same value
                            // within this update.
                            var allowEdit = HasWritePermissions;
                            toolbarsManager.BeginUpdate();
                            toolbarsManager.Tools["Pan"].SharedProps.Visible = false;

                            // For these quotation tools both Visible and Enabled follow allowEdit;
                            // without write permission they are hidden and disabled together.
                            toolbarsManager.Tools["NewQuotationDirect"].SharedProps.Enabled = allowEdit;
                            toolbarsManager.Tools["NewQuotationDirect"].SharedProps.Visible = allowEdit;
                            toolbarsManager.Tools["NewQuotationComment"].SharedProps.Visible = allowEdit;
                            toolbarsManager.Tools["NewQuotationSummary"].SharedProps.Visible = allowEdit;
                            // The AI summary tool needs both conditions. For example, with
                            // allowEdit true and AI features off it is hidden while the direct,
                            // comment, summary and indirect tools stay visible.
                            toolbarsManager.Tools["NewQuotationAiSummary"].SharedProps.Visible = allowEdit && HelperClasses.AiConfiguration.AiFeaturesEnabled;
                            toolbarsManager.Tools["NewQuotationIndirect"].SharedProps.Visible = allowEdit;

                            toolbarsManager.Tools["NewQuotationComment"].SharedProps.Enabled = allowEdit;
                            toolbarsManager.Tools["NewQuotationSummary"].SharedProps.Enabled = allowEdit;
                            toolbarsManager.Tools["NewQuotationAiSummary"].SharedProps.Enabled = allowEdit && HelperClasses.AiConfiguration.AiFeaturesEnabled;
                            toolbarsManager.Tools["NewQuotationIndirect"].SharedProps.Enabled = allowEdit;
                            // Only Enabled is set for QuoteAbstract; its visibility is left
                            // unchanged by this method.
                            toolbarsManager.Tools["QuoteAbstract"].SharedProps.Enabled = allowEdit;

                            // Only visibility is set for these two menus; their Enabled value
                            // stays as it was before this call.
                            toolbarsManager.Tools["MoreMenu"].SharedProps.Visible = allowEdit;
                            toolbarsManager.Tools["TaskMenu"].SharedProps.Visible = allowEdit;
                            // The remaining tools are hidden regardless of permission; unlike the
                            // knowledge-item branch, their Enabled values are not set here.
                            toolbarsManager.Tools["ScriptErrorsSuppressed"].SharedProps.Visible = false;
                            toolbarsManager.Tools["TextSelectionPlus"].SharedProps.Visible = false;
                            toolbarsManager.Tools["TextSelectionRectangle"].SharedProps.Visible = false;
                            toolbarsManager.Tools["Screenshot"].SharedProps.Visible = false;
                            toolbarsManager.Tools["TextMarkerYellow"].SharedProps.Visible = false;
                            toolbarsManager.Tools["TextMarkerRed"].SharedProps.Visible = false;
                            toolbarsManager.Tools["ImportFile"].SharedProps.Visible = false;
                            toolbarsManager.Tools["ExportFile"].SharedProps.Visible = false;

                            // This branch hides the progress and label tools but leaves
                            // SaveLocalPdfCopy's visibility as it was, unlike the other two
                            // branches.
                            toolbarsManager.Tools["browserSaveLocalCopyAsPdfLabel"].SharedProps.Visible = false;
                            toolbarsManager.Tools["progressBarContainer"].SharedProps.Visible = false;
                            toolbarsManager.Tools["browserSaveLocalCopyAsPdfWaitLabel"].SharedProps.Visible = false;

                            // ToolsMenu is enabled whatever the permission, so a user without
                            // write access still keeps this menu.
                            toolbarsManager.Tools["ToolsMenu"].SharedProps.Enabled = true;

                            // The toolbar open-state update runs within the batch, after the
                            // permission-based settings are in place.
                            UpdateTool_StandardToolbarOpen();

                            toolbarsManager.Visible = true;
                            toolbarsManager.Enabled = true;
                        }
                        finally
                        {
                            // Ends the update batch and allows one repaint, also after an
                            // exception in the try block.
                            toolbarsManager.EndUpdate();
                        }
                    }
                    break;
            }
        }
        #endregion
    }

}
