/*
 * Sets which toolbar tools the preview control shows and enables, first by the active preview type
 * and then, for web-style previews, by the control's style. UpdateToolbarForPreviewType refreshes
 * full-screen state and localization, then hands off to one helper per group of preview types.
 * Several groups hide and disable the whole toolbar instead of adjusting single tools. The browser
 * helpers batch their tool changes between toolbarsManager.BeginUpdate and EndUpdate, with
 * EndUpdate in a finally block. In the main-form and file-form styles, write permission and the AI
 * setting decide which quotation tools appear.
 */
using ZenlaNia.Citavi.Shell.HelperClasses;
using ZenlaNia.Controls;
using ZenlaNia.Citavi.Citations;
using System.Windows.Forms;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win;

namespace ZenlaNia.Citavi.Shell.Controls.Preview
{
	public
		partial class PreviewControl : CitaviUserControl, ZenlaNia.Controls.IObserveChildControls
	{
		/// <summary>
		/// Dispatches on _activePreviewType. No code follows the switch, so break and return end
		/// the method the same way.
		/// </summary>
		private void UpdateToolbarForPreviewType()
		{
			// These two calls run for every preview type before the switch, including types the
			// switch does not handle.
			UpdateToolbarForFullScreenMode();
			LocalizeDependOnPreviewType();

			switch (_activePreviewType)
			{
				// Browser, Epub and TextFile share one toolbar layout, which then varies by
				// _style.
				case PreviewType.Browser:
				case PreviewType.Epub:
				case PreviewType.TextFile:
					UpdateToolbarForBrowser();
					return;
				case PreviewType.BrowserNavigating:
					UpdateToolbarForBrowserNavigating();
					return;
				// This switch changes nothing for NoReferenceSelected, CreateLocationWindowOpen or
				// any unlisted type, so the tool states left by the previous type stay as they
				// are.
				case PreviewType.NoReferenceSelected:
					break;
				case PreviewType.CreateLocationWindowOpen:
					break;
				// The credentials prompt reuses the file entry page toolbar.
				case PreviewType.DownloadCredentialsInput:
					UpdateToolbarForFileEntryPage();
					return;
				case PreviewType.Download:
				case PreviewType.Error:
				case PreviewType.FileNotFound:
				case PreviewType.LocationHasInvalidAddress:
				case PreviewType.MediaPlayer:
				case PreviewType.ReferenceHasNoLocations:
					UpdateToolbarForFileManagementPages();
					return;
				case PreviewType.CloudAttachmentDownload:
				case PreviewType.CloudAttachmentError:
				case PreviewType.CloudAttachmentUpload:
				case PreviewType.CloudAttachmentProcessed:
					// Cloud attachment states get no toolbar at all, the same result
					// UpdateToolbarForCitaviEntities produces.
					toolbarsManager.Visible = false;
					toolbarsManager.Enabled = false;
					break;
				case PreviewType.FileEntryPage:
				case PreviewType.FileTypeNotSupported:
				case PreviewType.MediaPlayerEntryPage:
					UpdateToolbarForFileEntryPage();
					return;
				case PreviewType.ImageViewerEntryPage:
					UpdateToolbarForImageViewerEntryPage();
					return;
				case PreviewType.ImageViewer:
					UpdateToolbarForImageViewer();
					return;
				case PreviewType.KnowledgeItemHasNoFile:
				case PreviewType.KnowledgeItems:
				case PreviewType.NoPreview:
				case PreviewType.ReferenceAffiliation:
				case PreviewType.ReferenceContent:
				case PreviewType.ReferenceQuotations:
				case PreviewType.ReferenceNotes:
					UpdateToolbarForCitaviEntities();
					break;
				case PreviewType.Pdf:
					UpdateToolbarForPdf();
					return;
				case PreviewType.ReferenceCover:
					UpdateToolbarForReferenceCover();
					return;
				case PreviewType.WindowsPreviewEntryPage:
					UpdateToolbarForWindowsPreviewEntryPage();
					break;
				case PreviewType.WindowsPreview:
					UpdateToolbarForWindowsPreview();
					break;
			}
		}

		/// <summary>
		/// Only the listed styles are handled. Any other _style value leaves the toolbar as it is.
		/// </summary>
		private void UpdateToolbarForBrowser()
		{
			switch (_style)
			{
				case PreviewControlStyle.KnowledgeItemFileForm:
				case PreviewControlStyle.KnowledgeItemPreviewSmartRepeater:
					try
					{
						// Batches the many tool changes below. Because EndUpdate sits in finally,
						// the batch is closed even if a step inside throws.
						toolbarsManager.BeginUpdate();

						// Set visibilty and availability to unused tools.
						toolbarsManager.Tools["Pan"].SharedProps.Visible =
							toolbarsManager.Tools["NewQuotationDirect"].SharedProps.Visible =
								toolbarsManager.Tools["NewQuotationComment"].SharedProps.Visible =
									toolbarsManager.Tools["NewQuotationSummary"].SharedProps.Visible =
										toolbarsManager.Tools["NewQuotationAiSummary"].SharedProps.Visible =
											toolbarsManager.Tools["NewQuotationIndirect"].SharedProps.Visible = false;
						// The chained assignment evaluates right to left, so each of the six tools
						// gets the same false value.
						toolbarsManager.Tools["Pan"].SharedProps.Enabled =
							toolbarsManager.Tools["NewQuotationDirect"].SharedProps.Enabled =
								toolbarsManager.Tools["NewQuotationComment"].SharedProps.Enabled =
									toolbarsManager.Tools["NewQuotationSummary"].SharedProps.Enabled =
									toolbarsManager.Tools["NewQuotationAiSummary"].SharedProps.Enabled =
										toolbarsManager.Tools["NewQuotationIndirect"].SharedProps.Enabled = false;

						// This style hides every menu and annotation tool except ToolsMenu, which
						// is turned back on below.
						toolbarsManager.Tools["MoreMenu"].SharedProps.Visible =
							toolbarsManager.Tools["TaskMenu"].SharedProps.Visible =
								toolbarsManager.Tools["TextSelectionPlus"].SharedProps.Visible =
									toolbarsManager.Tools["TextSelectionRectangle"].SharedProps.Visible =
										toolbarsManager.Tools["Screenshot"].SharedProps.Visible =
											toolbarsManager.Tools["TextMarkerYellow"].SharedProps.Visible =
												toolbarsManager.Tools["TextMarkerRed"].SharedProps.Visible =
													toolbarsManager.Tools["ImportFile"].SharedProps.Visible =
														toolbarsManager.Tools["ExportFile"].SharedProps.Visible = false;
						toolbarsManager.Tools["MoreMenu"].SharedProps.Enabled =
							toolbarsManager.Tools["TaskMenu"].SharedProps.Enabled =
								toolbarsManager.Tools["TextSelectionPlus"].SharedProps.Enabled =
									toolbarsManager.Tools["TextSelectionRectangle"].SharedProps.Enabled =
										toolbarsManager.Tools["Screenshot"].SharedProps.Enabled =
											toolbarsManager.Tools["TextMarkerYellow"].SharedProps.Enabled =
												toolbarsManager.Tools["TextMarkerRed"].SharedProps.Enabled =
													toolbarsManager.Tools["ImportFile"].SharedProps.Enabled =
														toolbarsManager.Tools["ExportFile"].SharedProps.Enabled = false;

						// ToolsMenu is the only menu left visible and enabled in this style.
						toolbarsManager.Tools["ToolsMenu"].SharedProps.Visible = true;
						toolbarsManager.Tools["ToolsMenu"].SharedProps.Enabled = true;

						// Configure the tools as required.
						toolbarsManager.Tools["SaveLocalPdfCopy"].SharedProps.Visible = false;
						toolbarsManager.Tools["browserSaveLocalCopyAsPdfLabel"].SharedProps.Visible = false;
						toolbarsManager.Tools["progressBarContainer"].SharedProps.Visible = false;
						toolbarsManager.Tools["browserSaveLocalCopyAsPdfWaitLabel"].SharedProps.Visible = false;

						// Runs after the individual tools are set and before the toolbar itself is
						// shown, so it can adjust the Open tool on top of the settings above.
						UpdateTool_StandardToolbarOpen();

						toolbarsManager.Visible = true;
						toolbarsManager.Enabled = true;

						// Called while the update batch is still open. The QuotationSmartRepeater
						// style below makes the same call with the toolbar hidden.
						Zoom(50);
					}
					finally
					{
						toolbarsManager.EndUpdate();
					}
					break;

				case PreviewControlStyle.AiAssistantPreview:
					UpdateToolsForAiAssistantPreview();
					break;

				case PreviewControlStyle.MainFormPreview:
					try
					{
						// Read once, so every quotation tool and menu below follows the same
						// permission value.
						bool hasWritePermissions = HasWritePermissions;

						toolbarsManager.BeginUpdate();

						// Set visibilty and availability to unused tools.
						toolbarsManager.Tools["Pan"].SharedProps.Visible = false;
						toolbarsManager.Tools["NewQuotationDirect"].SharedProps.Visible =
							toolbarsManager.Tools["NewQuotationComment"].SharedProps.Visible =
								toolbarsManager.Tools["NewQuotationSummary"].SharedProps.Visible =
									toolbarsManager.Tools["NewQuotationAiSummary"].SharedProps.Visible =
										toolbarsManager.Tools["NewQuotationIndirect"].SharedProps.Visible = hasWritePermissions;

						// Overrides the value the chain above gave this tool, so the order
						// matters. For example, with write permission and AI features off, the
						// chain sets true and this line sets false. If this line were moved above
						// the chain, the chain would overwrite it.
						toolbarsManager.Tools["NewQuotationAiSummary"].SharedProps.Visible = hasWritePermissions && Citavi.Shell.HelperClasses.AiConfiguration.AiFeaturesEnabled;

						// Without write permission, both menus disappear along with the quotation
						// tools.
						toolbarsManager.Tools["MoreMenu"].SharedProps.Visible =
							toolbarsManager.Tools["TaskMenu"].SharedProps.Visible = hasWritePermissions;

						// In this style only Visible is set for these tools, so their Enabled
						// flags keep whatever an earlier layout left.
						toolbarsManager.Tools["ScriptErrorsSuppressed"].SharedProps.Visible =
							toolbarsManager.Tools["TextSelectionPlus"].SharedProps.Visible =
								toolbarsManager.Tools["TextSelectionRectangle"].SharedProps.Visible =
									toolbarsManager.Tools["Screenshot"].SharedProps.Visible =
										toolbarsManager.Tools["TextMarkerYellow"].SharedProps.Visible =
											toolbarsManager.Tools["TextMarkerRed"].SharedProps.Visible = false;

						// Enable the tools menu
						toolbarsManager.Tools["ToolsMenu"].SharedProps.Visible = true;
						toolbarsManager.Tools["ToolsMenu"].SharedProps.Enabled = true;

						// Hide file-handling tools
						toolbarsManager.Tools["ImportFile"].SharedProps.Visible =
							toolbarsManager.Tools["ExportFile"].SharedProps.Visible =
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
				// Hides the whole toolbar without an update batch, because only the two
				// toolbar-level flags change.
				case PreviewControlStyle.QuotationSmartRepeater:
					toolbarsManager.Visible = false;
					toolbarsManager.Enabled = false;

					Zoom(50);
					break;
			}
		}

		/// <summary>
		/// While a page is loading, only the knowledge item file form keeps a toolbar. Every other
		/// listed style hides and disables it.
		/// </summary>
		private void UpdateToolbarForBrowserNavigating()
		{
			switch (_style)
			{
				case PreviewControlStyle.KnowledgeItemFileForm:
					try
					{
						// Captured before the batch starts, as in the main-form branch, so all
						// dependent tools use one value.
						bool hasWritePermissions = HasWritePermissions;

						toolbarsManager.BeginUpdate();

						// Set visibilty and availability to unused tools.
						toolbarsManager.Tools["Open"].SharedProps.Visible =
							toolbarsManager.Tools["Pan"].SharedProps.Visible = false;
						// Quotation tools follow write permission, as in the main-form browser
						// layout.
						toolbarsManager.Tools["NewQuotationDirect"].SharedProps.Visible =
							toolbarsManager.Tools["NewQuotationComment"].SharedProps.Visible =
								toolbarsManager.Tools["NewQuotationSummary"].SharedProps.Visible =
									toolbarsManager.Tools["NewQuotationAiSummary"].SharedProps.Visible =
										toolbarsManager.Tools["NewQuotationIndirect"].SharedProps.Visible = hasWritePermissions;

						// Same override as in the main-form branch: the AI summary tool needs both
						// write permission and enabled AI features.
						toolbarsManager.Tools["NewQuotationAiSummary"].SharedProps.Visible = hasWritePermissions && Citavi.Shell.HelperClasses.AiConfiguration.AiFeaturesEnabled;

						toolbarsManager.Tools["MoreMenu"].SharedProps.Visible =
							toolbarsManager.Tools["TaskMenu"].SharedProps.Visible = hasWritePermissions;

						toolbarsManager.Tools["ScriptErrorsSuppressed"].SharedProps.Visible =
							toolbarsManager.Tools["TextSelectionPlus"].SharedProps.Visible =
								toolbarsManager.Tools["TextSelectionRectangle"].SharedProps.Visible =
									toolbarsManager.Tools["Screenshot"].SharedProps.Visible =
										toolbarsManager.Tools["TextMarkerYellow"].SharedProps.Visible =
											toolbarsManager.Tools["TextMarkerRed"].SharedProps.Visible =
												toolbarsManager.Tools["ImportFile"].SharedProps.Visible =
													toolbarsManager.Tools["ExportFile"].SharedProps.Visible = false;

						// Hide file-handling tools
						toolbarsManager.Tools["browserSaveLocalCopyAsPdfLabel"].SharedProps.Visible =
							toolbarsManager.Tools["progressBarContainer"].SharedProps.Visible =
								toolbarsManager.Tools["browserSaveLocalCopyAsPdfWaitLabel"].SharedProps.Visible =
									toolbarsManager.Tools["SaveLocalPdfCopy"].SharedProps.Visible = false;

						// Enable the tools menu
						toolbarsManager.Tools["ToolsMenu"].SharedProps.Enabled = true;

						// As in the other branches, this call follows the individual tool settings
						// and comes before the toolbar is made visible.
						UpdateTool_StandardToolbarOpen();

						toolbarsManager.Visible = true;
						toolbarsManager.Enabled = true;
					}
					finally
					{
						toolbarsManager.EndUpdate();
					}
					break;
				// These styles get no toolbar while navigation is in progress.
				case PreviewControlStyle.KnowledgeItemPreviewSmartRepeater:
				case PreviewControlStyle.QuotationSmartRepeater:
				case PreviewControlStyle.MainFormPreview:
				case PreviewControlStyle.AiAssistantPreview:
					toolbarsManager.Visible = false;
					toolbarsManager.Enabled = false;
					break;
			}
		}

		/// <summary>
		/// Knowledge item, reference content and no-preview views need no toolbar, so the whole
		/// toolbar is hidden and disabled rather than adjusting single tools.
		/// </summary>
		private void UpdateToolbarForCitaviEntities()
		{
			toolbarsManager.Visible = false;
			toolbarsManager.Enabled = false;
		}
	}
}
