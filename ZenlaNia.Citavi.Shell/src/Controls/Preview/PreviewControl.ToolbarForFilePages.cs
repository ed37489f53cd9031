/*
 * Sets the preview toolbar for each page and viewing mode, and runs the two full-screen actions it
 * offers. The page and mode methods switch on `_style`. The MainFormPreview, Readonly and Preview
 * styles set each tool's visible and enabled state. QuotationSmartRepeater hides and disables the
 * whole toolbar, and in the page methods any other style leaves it untouched. The full-screen code
 * reads the shared `_activeLocation`, `_activeReference` and active preview type, and the
 * top-level form that hosts the control. `LocalizeDependOnPreviewType` sets the captions of the
 * save tools to match the same preview type.
 */
using ZenlaNia.Citavi;
using ZenlaNia.Citavi.Settings;
using ZenlaNia.Citavi.Shell;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using ZenlaNia.Logging;
using ZenlaNia.Pdf;
using System.Windows.Forms;
using WebView2Core = Microsoft.Web.WebView2.Core;
namespace ZenlaNia.Citavi.Shell.Controls.Preview;

public partial class PreviewControl : CitaviUserControl, IObserveChildControls
{
    #region Methods

    #region Private Methods
    /// <summary>
    /// Hides and disables the quotation, selection, marker, import/export and save-copy tools for a
    /// file entry page, leaving `ToolsMenu` as the only tool this method enables. Styles not named
    /// in the switch leave the toolbar as it was.
    /// </summary>
    private void UpdateToolbarForFileEntryPage()
    {
      switch (_style)
      {
        case PreviewControlStyle.MainFormPreview:
        case PreviewControlStyle.Readonly:
        case PreviewControlStyle.Preview:
          #region PreviewControlStyle.Full
          // The `try`/`finally` makes sure `EndUpdate` always follows `BeginUpdate`, even if a
          // tool lookup or the nested update throws, so the toolbar is never left stuck in update
          // mode.
          try
          {
            toolbarsManager.BeginUpdate();
            toolbarsManager.Tools["Pan"].SharedProps.Visible = false;
            toolbarsManager.Tools["NewQuotationDirect"].SharedProps.Visible = false;
            toolbarsManager.Tools["NewQuotationComment"].SharedProps.Visible = false;
            toolbarsManager.Tools["NewQuotationSummary"].SharedProps.Visible = false;
            toolbarsManager.Tools["NewQuotationAiSummary"].SharedProps.Visible = false;
            toolbarsManager.Tools["NewQuotationIndirect"].SharedProps.Visible = false;
            toolbarsManager.Tools["Pan"].SharedProps.Enabled = false;
            toolbarsManager.Tools["NewQuotationDirect"].SharedProps.Enabled = false;
            toolbarsManager.Tools["NewQuotationComment"].SharedProps.Enabled = false;
            toolbarsManager.Tools["NewQuotationSummary"].SharedProps.Enabled = false;
            toolbarsManager.Tools["NewQuotationAiSummary"].SharedProps.Enabled = false;
            toolbarsManager.Tools["NewQuotationIndirect"].SharedProps.Enabled = false;
            toolbarsManager.Tools["MoreMenu"].SharedProps.Visible = false;
            toolbarsManager.Tools["TaskMenu"].SharedProps.Visible = false;
            toolbarsManager.Tools["TextSelectionPlus"].SharedProps.Visible = false;
            toolbarsManager.Tools["TextSelectionRectangle"].SharedProps.Visible = false;
            toolbarsManager.Tools["Screenshot"].SharedProps.Visible = false;
            toolbarsManager.Tools["TextMarkerYellow"].SharedProps.Visible = false;
            toolbarsManager.Tools["TextMarkerRed"].SharedProps.Visible = false;
            toolbarsManager.Tools["ImportFile"].SharedProps.Visible = false;
            toolbarsManager.Tools["ExportFile"].SharedProps.Visible = false;
            toolbarsManager.Tools["ScriptErrorsSuppressed"].SharedProps.Visible = false;
            toolbarsManager.Tools["MoreMenu"].SharedProps.Enabled = false;
            toolbarsManager.Tools["TaskMenu"].SharedProps.Enabled = false;
            toolbarsManager.Tools["TextSelectionPlus"].SharedProps.Enabled = false;
            toolbarsManager.Tools["TextSelectionRectangle"].SharedProps.Enabled = false;
            toolbarsManager.Tools["Screenshot"].SharedProps.Enabled = false;
            toolbarsManager.Tools["TextMarkerYellow"].SharedProps.Enabled = false;
            toolbarsManager.Tools["TextMarkerRed"].SharedProps.Enabled = false;
            toolbarsManager.Tools["ImportFile"].SharedProps.Enabled = false;
            toolbarsManager.Tools["ExportFile"].SharedProps.Enabled = false;
            toolbarsManager.Tools["ScriptErrorsSuppressed"].SharedProps.Enabled = false;
            // Among the tools this method touches, `ToolsMenu` is the only one made enabled; every
            // other tool named here ends up disabled or hidden.
            toolbarsManager.Tools["ToolsMenu"].SharedProps.Enabled = true;
            toolbarsManager.Tools["browserSaveLocalCopyAsPdfLabel"].SharedProps.Visible = false;
            toolbarsManager.Tools["progressBarContainer"].SharedProps.Visible = false;
            toolbarsManager.Tools["browserSaveLocalCopyAsPdfWaitLabel"].SharedProps.Visible = false;
            toolbarsManager.Tools["SaveLocalPdfCopy"].SharedProps.Visible = false;
            // Runs inside the `BeginUpdate`/`EndUpdate` pair, so the state of the standard
            // toolbar's open tool is applied in the same batch as the changes above.
            UpdateTool_StandardToolbarOpen();
            // The whole toolbar is shown and enabled again, which undoes an earlier
            // QuotationSmartRepeater pass that turned it off.
            toolbarsManager.Visible = true;
            toolbarsManager.Enabled = true;
          }
          finally
          {
            toolbarsManager.EndUpdate();
          }
          #endregion PreviewControlStyle.Full
          break;

        case PreviewControlStyle.QuotationSmartRepeater:
          // Only the toolbar as a whole is switched off here; the visible and enabled states of
          // single tools keep whatever values earlier calls gave them.
          toolbarsManager.Visible = false;
          toolbarsManager.Enabled = false;
          break;
      }
    }
    /// <summary>
    /// Sets the same tools to the same states as `UpdateToolbarForFileEntryPage`, only in a
    /// different order, so both page kinds end with the same toolbar. A change to one method has to
    /// be copied to the other to keep them matched.
    /// </summary>
    private void UpdateToolbarForFileManagementPages()
    {
      switch (_style)
      {
        case PreviewControlStyle.MainFormPreview:
        case PreviewControlStyle.Readonly:
        case PreviewControlStyle.Preview:
          #region PreviewControlStyle.Full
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
            toolbarsManager.Tools["ToolsMenu"].SharedProps.Enabled = true;
            // Called before `EndUpdate`, like on the entry page, so its changes are part of this
            // batch.
            UpdateTool_StandardToolbarOpen();
            toolbarsManager.Visible = true;
            toolbarsManager.Enabled = true;
          }
          finally
          {
            toolbarsManager.EndUpdate();
          }
          #endregion PreviewControlStyle.Full
          break;

        case PreviewControlStyle.QuotationSmartRepeater:
          toolbarsManager.Visible = false;
          toolbarsManager.Enabled = false;
          break;
      }
    }
    /// <summary>
    /// Sets the three full-screen tools and `SpringLabel` without `BeginUpdate`, so each property
    /// change takes effect at once.
    /// </summary>
    private void UpdateToolbarForFullScreenMode()
    {
      switch (_style)
      {
        case PreviewControlStyle.MainFormPreview:
          {
            // `as` gives null when the control is not hosted in a `MainForm`; that case falls to
            // the `else` branch and is treated like a regular main form.
            var mainForm = TopLevelControl as MainForm;
            if (mainForm != null && mainForm.IsPreviewFullScreenForm)
            {
              //
              // This is a full screen bridge (i.e., a regular main form)
              //
              toolbarsManager.Tools["ShowFullScreen"].SharedProps.Visible = false;
              // In the full-screen form both ways of opening full screen are hidden and disabled;
              // only the jump back to the primary main form is offered.
              toolbarsManager.Tools["ShowFullScreen"].SharedProps.Enabled = false;
              toolbarsManager.Tools["ShowNewFullScreen"].SharedProps.Enabled = false;
              toolbarsManager.Tools["ShowNewFullScreen"].SharedProps.Visible = false;
              toolbarsManager.Tools["ShowFullScreenReferenceInPrimaryMainForm"].SharedProps.Visible = true;
              toolbarsManager.Tools["ShowFullScreenReferenceInPrimaryMainForm"].SharedProps.Enabled = true;
              toolbarsManager.Tools["SpringLabel"].SharedProps.Visible = true;
            }
            else
            {
              //
              // Regular main form
              //
              var visible = false;
              // Preview types not listed keep `visible` false. For example, a PDF with an active
              // location shows and enables `ShowFullScreen`. A type outside the list, even with an
              // active location, hides it.
              switch (ActivePreviewType)
              {
                case PreviewType.Browser:
                case PreviewType.Epub:
                case PreviewType.TextFile:
                case PreviewType.ImageViewer:
                case PreviewType.MediaPlayer:
                case PreviewType.Pdf:
                case PreviewType.WindowsPreview:
                  visible = ActiveLocation != null; 
                  break;
              }
              toolbarsManager.Tools["ShowFullScreen"].SharedProps.Visible = visible;
              toolbarsManager.Tools["ShowFullScreen"].SharedProps.Enabled = visible;
              // `ShowNewFullScreen` is enabled whenever a location exists, whatever the preview
              // type, but the next line keeps it hidden.
              toolbarsManager.Tools["ShowNewFullScreen"].SharedProps.Enabled = ActiveLocation != null;
              toolbarsManager.Tools["ShowNewFullScreen"].SharedProps.Visible = false;
              toolbarsManager.Tools["ShowFullScreenReferenceInPrimaryMainForm"].SharedProps.Visible = false;
              toolbarsManager.Tools["ShowFullScreenReferenceInPrimaryMainForm"].SharedProps.Enabled = false;
              // With an active location, `SpringLabel` is shown even when `ShowFullScreen` is
              // hidden because the type is not listed.
              toolbarsManager.Tools["SpringLabel"].SharedProps.Visible = ActiveLocation != null;
            }
          }
          break;
        // Every style other than MainFormPreview, including QuotationSmartRepeater, gets all
        // full-screen tools and `SpringLabel` hidden, and the tools disabled.
        default:
          {
            toolbarsManager.Tools["ShowNewFullScreen"].SharedProps.Enabled = false;
            toolbarsManager.Tools["ShowNewFullScreen"].SharedProps.Visible = false;
            toolbarsManager.Tools["ShowFullScreen"].SharedProps.Visible = false;
            toolbarsManager.Tools["ShowFullScreen"].SharedProps.Enabled = false;
            toolbarsManager.Tools["ShowFullScreenReferenceInPrimaryMainForm"].SharedProps.Visible = false;
            toolbarsManager.Tools["ShowFullScreenReferenceInPrimaryMainForm"].SharedProps.Enabled = false;
            toolbarsManager.Tools["SpringLabel"].SharedProps.Visible = false;
          }
          break;
      }
    }

    /// <summary>
    /// Shows the active location in a full screen window, in a new one when asked; a PDF keeps its page view.
    /// </summary>
    private void ShowInFullScreenMode(bool newWindow = false)
    {
      // Nothing happens without an active location, or when the top-level control is not a
      // `ProjectShellForm`, because the project shell that opens the window comes from that form.
      if (_activeLocation == null || !(TopLevelControl is ProjectShellForm projectShellForm))
        return;

      // `PageViewMode` is passed only for the PDF preview; every other type sends null. A PDF also
      // sends null when `_pdfViewControl` is null, through the `?.` operator.
      var options = new PreviewFullScreenOptions
      {
        NewWindow = newWindow,
        PageViewMode = ActivePreviewType == PreviewType.Pdf ? _pdfViewControl?.PageViewMode : null
      };
      projectShellForm.ProjectShell.ShowPreviewFullScreenForm(_activeLocation, this, options);
    }

    /// <summary>
    /// From a full screen window, selects the reference shown in the primary main form and brings that form forward.
    /// </summary>
    private void ShowFullScreenReferenceInPrimaryMainForm()
    {
      // Needs an active reference, and a `MainForm` as top-level control to reach the project
      // shell; otherwise it returns without doing anything.
      if (_activeReference == null || !(TopLevelControl is MainForm mainForm))
        return;

      // The primary main form's `ActiveReference` is set before the form is activated, so the form
      // already shows the reference when it comes to the front.
      var primaryMainForm = mainForm.ProjectShell.PrimaryMainForm;
      primaryMainForm.ActiveReference = _activeReference;
      Program.ActivateForm(primaryMainForm);
    }

    /// <summary>
    /// Captions that depend on what is shown: browser, e-book and text views save a PDF print of the page, the other
    /// viewers a copy of the file.
    /// </summary>
    private void LocalizeDependOnPreviewType()
    {
      // Each branch sets only its own tools' captions. Captions on the other branch's tools keep
      // the values from an earlier call with another preview type.
      switch (_activePreviewType)
      {
        case PreviewType.Browser:
        case PreviewType.Epub:
        case PreviewType.TextFile:
          // The label and wait label are the tools for the print-to-PDF flow; their captions are
          // set only for browser, e-book and text previews.
          toolbarsManager.Tools["browserSaveLocalCopyAsPdfLabel"].SharedProps.Caption = ZenlaNia.Resources.ControlTexts.PreviewControl_browserSaveLocalCopyAsPdf;
          toolbarsManager.Tools["browserSaveLocalCopyAsPdfWaitLabel"].SharedProps.Caption = ZenlaNia.Resources.ControlTexts.PreviewControl_browserSaveLocalCopyAsPdf_Wait;
          break;
        default:
          // Every other preview type, such as PDF, image or media, captions only
          // `SaveLocalPdfCopy`.
          toolbarsManager.Tools["SaveLocalPdfCopy"].SharedProps.Caption = ZenlaNia.Resources.ControlTexts.PreviewControl_saveLocalCopy;
          break;
      }
    }

    #endregion Private Methods

    #endregion Methods
  }
