/*
 * Sets up the PDF preview's toolbar to match the control's current display style.
 * UpdateToolbarForPdf returns at once when there is no PDF view control. Otherwise it raises the
 * shared _eventsSuspended flag while it works and restores the caller's value at the end. The
 * quotation smart-repeater style hides the whole toolbar. The form and item-preview styles hide
 * and disable the editing tools. The main preview shows tools based on write permission, the AI
 * setting and the viewer's location, and the AI assistant style is passed to
 * UpdateToolsForAiAssistantPreview.
 */
using Infragistics.Win.UltraWinToolbars;
using ZenlaNia.Citavi.Shell.HelperClasses;
using ZenlaNia.Controls;

namespace ZenlaNia.Citavi.Shell.Controls.Preview;

public partial class PreviewControl : CitaviUserControl, IObserveChildControls
{
	private void UpdateToolbarForPdf()
	{
		// Returning here also protects the MainFormPreview branch, which reads
		// _pdfViewControl.Location and would otherwise dereference null.
		if( _pdfViewControl is null )
			return;

		// The caller's value is saved rather than reset to false afterwards, so if events were
		// already suspended before this call, they stay suspended when it returns.
		var eventsSuspended = _eventsSuspended;

		try
		{
			// The flag is raised before any tool is touched, so every tool change below happens
			// while it is set; the outer finally lowers it again even if a step throws.
			_eventsSuspended = true;
			// Styles without a case here leave the toolbar exactly as it was.
			switch( _style )
			{
				case PreviewControlStyle.QuotationSmartRepeater:
					{
						// No BeginUpdate is needed here because only the manager itself changes,
						// not individual tools.
						toolbarsManager.Visible = false;
						toolbarsManager.Enabled = false;

						break;
					}
				case PreviewControlStyle.KnowledgeItemFileForm:
					{
						try
						{
							// BeginUpdate groups the many tool changes; the matching finally makes
							// sure EndUpdate runs even if a tool lookup or call throws, so the
							// toolbar never stays in update mode.
							toolbarsManager.BeginUpdate();

							// Disable all tools that we don't want in form preview
							toolbarsManager.Tools[ "Pan" ].SharedProps.Visible = false;
							toolbarsManager.Tools[ "NewQuotationComment" ].SharedProps.Visible = false;
							toolbarsManager.Tools[ "NewQuotationSummary" ].SharedProps.Visible = false;
							toolbarsManager.Tools[ "NewQuotationAiSummary" ].SharedProps.Visible = false;
							toolbarsManager.Tools[ "NewQuotationIndirect" ].SharedProps.Visible = false;
							toolbarsManager.Tools[ "NewQuotationDirect" ].SharedProps.Visible = false;
							toolbarsManager.Tools[ "MoreMenu" ].SharedProps.Visible = false;
							toolbarsManager.Tools[ "TaskMenu" ].SharedProps.Visible = false;
							toolbarsManager.Tools[ "ScriptErrorsSuppressed" ].SharedProps.Visible = false;
							toolbarsManager.Tools[ "TextSelectionPlus" ].SharedProps.Visible = false;
							toolbarsManager.Tools[ "TextSelectionRectangle" ].SharedProps.Visible = false;
							toolbarsManager.Tools[ "Screenshot" ].SharedProps.Visible = false;
							toolbarsManager.Tools[ "TextMarkerYellow" ].SharedProps.Visible = false;
							toolbarsManager.Tools[ "TextMarkerRed" ].SharedProps.Visible = false;
							toolbarsManager.Tools[ "ImportFile" ].SharedProps.Visible = false;
							toolbarsManager.Tools[ "ExportFile" ].SharedProps.Visible = false;

							// Ensure Pan tool is disabled for knowledge item previews
							toolbarsManager.Tools[ "Pan" ].SharedProps.Enabled = false;

							// Each of these tools is both hidden above and disabled here, so it is
							// neither shown nor active in the form preview.
							toolbarsManager.Tools[ "NewQuotationComment" ].SharedProps.Enabled = false;
							toolbarsManager.Tools[ "NewQuotationSummary" ].SharedProps.Enabled = false;
							toolbarsManager.Tools[ "NewQuotationAiSummary" ].SharedProps.Enabled = false;
							toolbarsManager.Tools[ "NewQuotationIndirect" ].SharedProps.Enabled = false;
							toolbarsManager.Tools[ "NewQuotationDirect" ].SharedProps.Enabled = false;
							toolbarsManager.Tools[ "MoreMenu" ].SharedProps.Enabled = false;
							toolbarsManager.Tools[ "TaskMenu" ].SharedProps.Enabled = false;
							toolbarsManager.Tools[ "ScriptErrorsSuppressed" ].SharedProps.Enabled = false;
							toolbarsManager.Tools[ "TextSelectionPlus" ].SharedProps.Enabled = false;
							toolbarsManager.Tools[ "TextSelectionRectangle" ].SharedProps.Enabled = false;
							toolbarsManager.Tools[ "Screenshot" ].SharedProps.Enabled = false;
							toolbarsManager.Tools[ "TextMarkerYellow" ].SharedProps.Enabled = false;
							toolbarsManager.Tools[ "TextMarkerRed" ].SharedProps.Enabled = false;
							toolbarsManager.Tools[ "ImportFile" ].SharedProps.Enabled = false;
							toolbarsManager.Tools[ "ExportFile" ].SharedProps.Enabled = false;

							// hide status bar stuff because they are made visible by web browser events
							toolbarsManager.Tools[ "browserSaveLocalCopyAsPdfLabel" ].SharedProps.Visible = false;
							toolbarsManager.Tools[ "progressBarContainer" ].SharedProps.Visible = false;
							toolbarsManager.Tools[ "browserSaveLocalCopyAsPdfWaitLabel" ].SharedProps.Visible = false;

							// ToolsMenu is re-enabled in all three styles that show the toolbar,
							// whatever the previous style left it as.
							toolbarsManager.Tools[ "ToolsMenu" ].SharedProps.Enabled = true;

							// This runs after the per-tool settings and still inside the update
							// block, so its changes take effect in the same EndUpdate.
							UpdateTool_StandardToolbarOpen();

							// The manager is enabled and shown only after the tools are
							// configured, which also undoes a hidden toolbar left by the
							// QuotationSmartRepeater style.
							toolbarsManager.Enabled = true;
							toolbarsManager.Visible = true;
						}
						finally
						{
							toolbarsManager.EndUpdate();
						}

						break;
					}
				case PreviewControlStyle.KnowledgeItemPreviewSmartRepeater:
					{
						try
						{
							toolbarsManager.BeginUpdate();

							// Configure the Pan tool for item preview
							toolbarsManager.Tools[ "Pan" ].SharedProps.Enabled = true;
							// Unlike the form preview, Pan stays usable here and is checked as the
							// starting tool.
							toolbarsManager.Tools[ "Pan" ].SharedProps.Visible = true;

							// Set the Pan tool as default selection
							( toolbarsManager.Tools[ "Pan" ] as StateButtonTool ).Checked = true;

							// The remaining quotation, marker, selection and file tools are hidden
							// and then disabled, the same set as in the form preview.
							toolbarsManager.Tools[ "NewQuotationDirect" ].SharedProps.Visible = false;

							toolbarsManager.Tools[ "NewQuotationComment" ].SharedProps.Visible = false;
							toolbarsManager.Tools[ "NewQuotationSummary" ].SharedProps.Visible = false;
							toolbarsManager.Tools[ "NewQuotationAiSummary" ].SharedProps.Visible = false;
							toolbarsManager.Tools[ "NewQuotationIndirect" ].SharedProps.Visible = false;
							toolbarsManager.Tools[ "MoreMenu" ].SharedProps.Visible = false;
							toolbarsManager.Tools[ "TaskMenu" ].SharedProps.Visible = false;
							toolbarsManager.Tools[ "ScriptErrorsSuppressed" ].SharedProps.Visible = false;
							toolbarsManager.Tools[ "TextSelectionPlus" ].SharedProps.Visible = false;
							toolbarsManager.Tools[ "TextSelectionRectangle" ].SharedProps.Visible = false;
							toolbarsManager.Tools[ "Screenshot" ].SharedProps.Visible = false;
							toolbarsManager.Tools[ "TextMarkerYellow" ].SharedProps.Visible = false;
							toolbarsManager.Tools[ "TextMarkerRed" ].SharedProps.Visible = false;
							toolbarsManager.Tools[ "ImportFile" ].SharedProps.Visible = false;
							toolbarsManager.Tools[ "ExportFile" ].SharedProps.Visible = false;
							toolbarsManager.Tools[ "NewQuotationDirect" ].SharedProps.Enabled = false;

							toolbarsManager.Tools[ "NewQuotationComment" ].SharedProps.Enabled = false;
							toolbarsManager.Tools[ "NewQuotationSummary" ].SharedProps.Enabled = false;
							toolbarsManager.Tools[ "NewQuotationAiSummary" ].SharedProps.Enabled = false;
							toolbarsManager.Tools[ "NewQuotationIndirect" ].SharedProps.Enabled = false;
							toolbarsManager.Tools[ "MoreMenu" ].SharedProps.Enabled = false;
							toolbarsManager.Tools[ "TaskMenu" ].SharedProps.Enabled = false;
							toolbarsManager.Tools[ "ScriptErrorsSuppressed" ].SharedProps.Enabled = false;
							toolbarsManager.Tools[ "TextSelectionPlus" ].SharedProps.Enabled = false;
							toolbarsManager.Tools[ "TextSelectionRectangle" ].SharedProps.Enabled = false;
							toolbarsManager.Tools[ "Screenshot" ].SharedProps.Enabled = false;
							toolbarsManager.Tools[ "TextMarkerYellow" ].SharedProps.Enabled = false;
							toolbarsManager.Tools[ "TextMarkerRed" ].SharedProps.Enabled = false;
							toolbarsManager.Tools[ "ImportFile" ].SharedProps.Enabled = false;
							toolbarsManager.Tools[ "ExportFile" ].SharedProps.Enabled = false;

							// hide status bar stuff because they are made visible by web browser events
							toolbarsManager.Tools[ "browserSaveLocalCopyAsPdfLabel" ].SharedProps.Visible = false;
							// These status items are hidden again on each call, whatever the
							// browser events did before.
							toolbarsManager.Tools[ "progressBarContainer" ].SharedProps.Visible = false;
							toolbarsManager.Tools[ "browserSaveLocalCopyAsPdfWaitLabel" ].SharedProps.Visible = false;

							toolbarsManager.Tools[ "ToolsMenu" ].SharedProps.Enabled = true;

							// This is called at the same point as in the form preview, after the
							// tools and before the toolbar is shown.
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
				case PreviewControlStyle.MainFormPreview:
					{
						try
						{
							// The permission is read once before the update block, so every tool
							// below is decided by the same value.
							var hasWritePermissions = HasWritePermissions;
							toolbarsManager.BeginUpdate();

							// Configure the Pan tool for main preview
							toolbarsManager.Tools[ "Pan" ].SharedProps.Enabled = true;
							toolbarsManager.Tools[ "Pan" ].SharedProps.Visible = true;

							toolbarsManager.Tools[ "NewQuotationDirect" ].SharedProps.Visible = hasWritePermissions;
							toolbarsManager.Tools[ "NewQuotationComment" ].SharedProps.Visible = hasWritePermissions;
							toolbarsManager.Tools[ "NewQuotationSummary" ].SharedProps.Visible = hasWritePermissions;
							// The AI summary tool needs both conditions: with write permission but
							// AI features off, the other quotation tools appear and this one stays
							// hidden.
							toolbarsManager.Tools[ "NewQuotationAiSummary" ].SharedProps.Visible = hasWritePermissions && AiConfiguration.AiFeaturesEnabled;
							toolbarsManager.Tools[ "NewQuotationIndirect" ].SharedProps.Visible = hasWritePermissions;
							toolbarsManager.Tools[ "MoreMenu" ].SharedProps.Visible = hasWritePermissions;
							toolbarsManager.Tools[ "TaskMenu" ].SharedProps.Visible = hasWritePermissions;

							// In the main preview this tool is always hidden, whatever the
							// permissions.
							toolbarsManager.Tools[ "ScriptErrorsSuppressed" ].SharedProps.Visible = false;

							// The selection, screenshot and marker tools are shown whether or not
							// the user can write, and TextSelectionPlus becomes the checked
							// starting tool.
							toolbarsManager.Tools[ "TextSelectionPlus" ].SharedProps.Visible = true;
							( toolbarsManager.Tools[ "TextSelectionPlus" ] as StateButtonTool ).Checked = true;
							toolbarsManager.Tools[ "TextSelectionRectangle" ].SharedProps.Visible = true;
							toolbarsManager.Tools[ "Screenshot" ].SharedProps.Visible = true;
							toolbarsManager.Tools[ "TextMarkerYellow" ].SharedProps.Visible = true;
							toolbarsManager.Tools[ "TextMarkerRed" ].SharedProps.Visible = true;
							// Import and export also need a non-null Location on the viewer; with
							// write permission but no location, both stay hidden.
							toolbarsManager.Tools[ "ImportFile" ].SharedProps.Visible = hasWritePermissions && _pdfViewControl.Location != null;
							toolbarsManager.Tools[ "ExportFile" ].SharedProps.Visible = hasWritePermissions && _pdfViewControl.Location != null;

							// hide status bar stuff because they are made visible by web browser events
							toolbarsManager.Tools[ "browserSaveLocalCopyAsPdfLabel" ].SharedProps.Visible = false;
							// These status items are hidden on each call, as in the other styles
							// that show the toolbar.
							toolbarsManager.Tools[ "progressBarContainer" ].SharedProps.Visible = false;
							toolbarsManager.Tools[ "browserSaveLocalCopyAsPdfWaitLabel" ].SharedProps.Visible = false;

							toolbarsManager.Tools[ "ToolsMenu" ].SharedProps.Enabled = true;

							UpdateTool_StandardToolbarOpen();

							// As in the other styles, the manager is shown only after all tools
							// are configured.
							toolbarsManager.Visible = true;
							toolbarsManager.Enabled = true;
						}
						finally
						{
							toolbarsManager.EndUpdate();
						}

						break;
					}

				case PreviewControlStyle.AiAssistantPreview:
					{
						// This branch has no BeginUpdate block of its own; the tool setup for this
						// style is done entirely by the called method.
						UpdateToolsForAiAssistantPreview();
						break;
					}
			}
		}
		finally
		{
			// The saved value is restored here, not simply cleared, so an outer suspension set by
			// a caller is kept.
			_eventsSuspended = eventsSuspended;
		}
	}
}
