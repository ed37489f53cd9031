/*
 * Recomputes the enabled and visible state of the preview toolbar's tools from the current
 * preview, the selection and the user's permissions. UpdateToolbars first asks the WebView2
 * browser, when one exists, for its selected text, stores a cleaned copy in CopySelectedText and
 * derives the canCopy flag from it. It then sets the export and annotation navigation tools
 * through IsCommandEnabled. Without write permission it hides or disables the editing tools and
 * stops; otherwise it branches on ActivePreviewType. For PDF previews the result also depends on
 * the password prompt, the document's extract-content permission and the kind of content selected.
 * Tools are looked up by string key in toolbarsManager.Tools, so each key must match a tool
 * defined on that manager.
 */
using Infragistics.Win.UltraWinToolbars;
using ZenlaNia.Citavi.Shell.HelperClasses;
using ZenlaNia.Controls;
using System;
using ZenlaNia.Citavi.Controls.Wpf;

namespace ZenlaNia.Citavi.Shell.Controls.Preview
{
  public partial class PreviewControl : CitaviUserControl, IObserveChildControls
  {

    #region Methods

    /// <summary>
    /// Declared async void, so callers cannot await it. Every toolbar change happens after the
    /// browser queries finish, and a call that returns early leaves the tools it did not reach in
    /// their previous state.
    /// </summary>
    public async void UpdateToolbars()
    {
      //Enable/disable button to copy text only if some of it is selected
      bool canCopy = false; //Just for webview & epub
      // Read once, so every branch below uses the same value for the AI summary tool.
      bool aiFeaturesEnabled = AiConfiguration.AiFeaturesEnabled;

      // Only the WebView2 browser reports a text selection. When it is null, CopySelectedText is
      // not touched and canCopy stays false.
      if (_webView2Browser != null)
      {
        //Check if _webView2Browser has selected text
        var selectedTextTemp = await _webView2Browser.GetSelectedTextAsync();

        // :"/' empty space, break line \n it seems that could bring problems...
        var selectedTextAuxTemp = selectedTextTemp.Replace("\"", "").Replace(" ", "").Replace("\\n", "");


        // The plain-text selection is stripped of double quotes, spaces and the two-character
        // sequence backslash-n (a literal backslash followed by n, not a newline) before its
        // length is tested. For example, a result made of quote, space, quote reduces to an empty
        // string, counts as no selection and clears CopySelectedText in the else branch.
        if (selectedTextAuxTemp.Length > 0)
        {
          // The stored copy comes from the RTF form of the selection, not from the plain text
          // tested above.
          var selectedText = await _webView2Browser.GetSelectedRtfAsync(true);
          // An empty RTF result ends the method before any tool is set, so CopySelectedText keeps
          // its earlier value and the whole toolbar keeps its earlier state.
          if (string.IsNullOrEmpty(selectedText))
            return;

          // The stored copy has every double quote removed and its leading and trailing whitespace
          // trimmed.
          if (selectedText.Length > 0)
            _webView2Browser.CopySelectedText = selectedText.Replace("\"", "").Trim();

          // canCopy becomes true only here, which needs both non-blank plain text and a non-empty
          // RTF result.
          canCopy = true;
        }
        else
          _webView2Browser.CopySelectedText = "";
      }

      // These three tools are set for every preview type and before the permission check, so they
      // apply to read-only users too. The PDF branch below may overwrite ExportFile afterwards.
      toolbarsManager.Tools["ExportFile"].SharedProps.Enabled = IsCommandEnabled(PreviewCommand.ExportFile);
      toolbarsManager.Tools["GoToNextAnnotation"].SharedProps.Enabled = IsCommandEnabled(PreviewCommand.GoToNextAnnotation);
      toolbarsManager.Tools["GoToPreviousAnnotation"].SharedProps.Enabled = IsCommandEnabled(PreviewCommand.GoToPreviousAnnotation);

      #region No Write Permissions
      // Read-only users get the marking and screenshot tools hidden and disabled. The return skips
      // the switch, so quotation and keyword tools not listed here keep whatever state an earlier
      // call gave them.
      if (!HasWritePermissions)
      {
        toolbarsManager.Tools["NewQuotationDirect"].SharedProps.Enabled = false;
        toolbarsManager.Tools["TaskMenu"].SharedProps.Enabled = false;
        toolbarsManager.Tools["MoreMenu"].SharedProps.Enabled = false;

        toolbarsManager.Tools["TextSelectionPlus"].SharedProps.Visible = false;
        toolbarsManager.Tools["TextMarkerYellow"].SharedProps.Visible = false;
        toolbarsManager.Tools["TextSelectionRectangle"].SharedProps.Visible = false;
        toolbarsManager.Tools["TextMarkerRed"].SharedProps.Visible = false;
        toolbarsManager.Tools["Screenshot"].SharedProps.Visible = false;

        toolbarsManager.Tools["TextSelectionPlus"].SharedProps.Enabled = false;
        toolbarsManager.Tools["TextMarkerYellow"].SharedProps.Enabled = false;
        toolbarsManager.Tools["TextSelectionRectangle"].SharedProps.Enabled = false;
        toolbarsManager.Tools["TextMarkerRed"].SharedProps.Enabled = false;
        toolbarsManager.Tools["Screenshot"].SharedProps.Enabled = false;
        return;
      }
      #endregion

      // A preview type with no case below leaves the remaining tools unchanged.
      switch (ActivePreviewType)
      {
        case PreviewType.Browser:
          // The quotation tools follow canCopy and are usable only while a browser selection is
          // stored.
          toolbarsManager.Tools["NewQuotationDirect"].SharedProps.Enabled = canCopy;
          toolbarsManager.Tools["NewQuotationComment"].SharedProps.Enabled = canCopy;
          toolbarsManager.Tools["NewQuotationSummary"].SharedProps.Enabled = canCopy;
          // The AI summary tool is shown whenever AI features are on but enabled only when text is
          // also selected. With AI off it is both hidden and disabled.
          toolbarsManager.Tools["NewQuotationAiSummary"].SharedProps.Visible = aiFeaturesEnabled;
          toolbarsManager.Tools["NewQuotationAiSummary"].SharedProps.Enabled = canCopy && aiFeaturesEnabled;
          toolbarsManager.Tools["NewQuotationIndirect"].SharedProps.Enabled = canCopy;
          toolbarsManager.Tools["MoreMenu"].SharedProps.Enabled = canCopy;


          // Browser previews offer no reference tasks, so the task menu is hidden and its items
          // are disabled.
          toolbarsManager.Tools["TaskMenu"].SharedProps.Visible = false;
          toolbarsManager.Tools["NewReferenceTaskExamineAndAssess"].SharedProps.Enabled = false;
          toolbarsManager.Tools["NewReferenceTask"].SharedProps.Enabled = false;
          toolbarsManager.Tools["NewReferenceTaskDiscuss"].SharedProps.Enabled = false;
          toolbarsManager.Tools["NewReferenceTaskGoThroughBibliography"].SharedProps.Enabled = false;
          toolbarsManager.Tools["NewReferenceTaskRead"].SharedProps.Enabled = false;

          toolbarsManager.Tools["QuoteAbstract"].SharedProps.Enabled = canCopy;
          toolbarsManager.Tools["QuoteTableOfContents"].SharedProps.Enabled = canCopy;
          toolbarsManager.Tools["NewKeyword"].SharedProps.Enabled = canCopy;

          break;

        // Epub and plain-text files follow the browser rules, except that the reference task items
        // are not changed here. canCopy can only be true if the browser branch above found a
        // selection.
        case PreviewType.Epub:
        case PreviewType.TextFile:
          toolbarsManager.Tools["NewQuotationDirect"].SharedProps.Enabled = canCopy;
          toolbarsManager.Tools["NewQuotationComment"].SharedProps.Enabled = canCopy;
          toolbarsManager.Tools["NewQuotationSummary"].SharedProps.Enabled = canCopy;
          toolbarsManager.Tools["NewQuotationAiSummary"].SharedProps.Visible = aiFeaturesEnabled;
          toolbarsManager.Tools["NewQuotationAiSummary"].SharedProps.Enabled = canCopy && aiFeaturesEnabled;
          toolbarsManager.Tools["NewQuotationIndirect"].SharedProps.Enabled = canCopy;
          toolbarsManager.Tools["MoreMenu"].SharedProps.Enabled = canCopy;

          toolbarsManager.Tools["TaskMenu"].SharedProps.Visible = false;

          toolbarsManager.Tools["QuoteAbstract"].SharedProps.Enabled = canCopy;
          toolbarsManager.Tools["QuoteTableOfContents"].SharedProps.Enabled = canCopy;
          toolbarsManager.Tools["NewKeyword"].SharedProps.Enabled = canCopy;

          break;

        case PreviewType.Pdf:
          // Without a PDF viewer the method stops, leaving the quotation tools as they were.
          if (_pdfViewControl == null)
            return;

          // While the password prompt is active, the pan, marking, import and export tools are
          // disabled, overriding the ExportFile value set above.
          if (_pdfViewControl.IsPasswordControlActive)
          {
            toolbarsManager.Tools["Pan"].SharedProps.Enabled = false;
            toolbarsManager.Tools["TextSelectionPlus"].SharedProps.Enabled = false;
            toolbarsManager.Tools["Screenshot"].SharedProps.Enabled = false;
            toolbarsManager.Tools["TextMarkerYellow"].SharedProps.Enabled = false;
            toolbarsManager.Tools["TextSelectionRectangle"].SharedProps.Enabled = false;
            toolbarsManager.Tools["TextMarkerRed"].SharedProps.Enabled = false;
            toolbarsManager.Tools["ImportFile"].SharedProps.Enabled = false;
            toolbarsManager.Tools["ExportFile"].SharedProps.Enabled = false;
            
          }
          else
          {
            // write rereads HasWritePermissions, which already passed the check above. So the
            // marking tools mainly follow the document's extract-content permission, and import
            // and export follow whether the viewer has a Location.
            var write = HasWritePermissions;
            // A missing document counts as no extract permission.
            var permissionWrite = _pdfViewControl.Document != null && _pdfViewControl.Document.PermissionExtractContent;
            toolbarsManager.Tools["Pan"].SharedProps.Enabled = true;
            toolbarsManager.Tools["TextSelectionPlus"].SharedProps.Enabled = write && permissionWrite;
            toolbarsManager.Tools["TextSelectionRectangle"].SharedProps.Enabled = write && permissionWrite;
            toolbarsManager.Tools["Screenshot"].SharedProps.Enabled = write && permissionWrite;
            toolbarsManager.Tools["TextMarkerYellow"].SharedProps.Enabled = write && permissionWrite;
            toolbarsManager.Tools["TextMarkerRed"].SharedProps.Enabled = write && permissionWrite;
            toolbarsManager.Tools["ImportFile"].SharedProps.Enabled = write && _pdfViewControl.Location != null;
            toolbarsManager.Tools["ExportFile"].SharedProps.Enabled = write && _pdfViewControl.Location != null;
          }

          // enabled repeats permissionWrite without the write part and ignores the password state,
          // so it drives the quotation tools in both branches above.
          bool enabled = _pdfViewControl.Document != null && _pdfViewControl.Document.PermissionExtractContent;

          // The selected content type decides which quotation tools are shown. Text, Field and
          // Unknown share one path.
          switch (_pdfViewControl.GetSelectedContentType())
          {
            //Text / Field
            case ContentType.Text:
            case ContentType.Field:
            case ContentType.Unknown:
              toolbarsManager.Tools["NewQuotationDirect"].SharedProps.Visible = enabled;
              toolbarsManager.Tools["NewQuotationDirect"].SharedProps.Enabled = enabled;
              
              toolbarsManager.Tools["NewQuotationComment"].SharedProps.Visible = enabled;
              toolbarsManager.Tools["NewQuotationComment"].SharedProps.Enabled = enabled;

              toolbarsManager.Tools["NewQuotationSummary"].SharedProps.Visible = enabled;
              toolbarsManager.Tools["NewQuotationSummary"].SharedProps.Enabled = enabled;

              toolbarsManager.Tools["NewQuotationAiSummary"].SharedProps.Visible = enabled && aiFeaturesEnabled;
              toolbarsManager.Tools["NewQuotationAiSummary"].SharedProps.Enabled = enabled && aiFeaturesEnabled;

              toolbarsManager.Tools["NewQuotationIndirect"].SharedProps.Visible = enabled;
              toolbarsManager.Tools["NewQuotationIndirect"].SharedProps.Enabled = enabled;

              toolbarsManager.Tools["NewReferenceTaskExamineAndAssess"].SharedProps.Enabled = enabled;
              toolbarsManager.Tools["NewReferenceTask"].SharedProps.Enabled = enabled;
              toolbarsManager.Tools["NewReferenceTaskDiscuss"].SharedProps.Enabled = enabled;
              toolbarsManager.Tools["NewReferenceTaskGoThroughBibliography"].SharedProps.Enabled = enabled;
              toolbarsManager.Tools["NewReferenceTaskRead"].SharedProps.Enabled = enabled;

              toolbarsManager.Tools["QuoteAbstract"].SharedProps.Enabled = enabled;
              toolbarsManager.Tools["QuoteTableOfContents"].SharedProps.Enabled = enabled;

              toolbarsManager.Tools["TaskMenu"].SharedProps.Enabled = enabled;
              toolbarsManager.Tools["MoreMenu"].SharedProps.Enabled = enabled;
              toolbarsManager.Tools["TaskMenu"].SharedProps.Visible = enabled;
              toolbarsManager.Tools["MoreMenu"].SharedProps.Visible = enabled;

              // Keywords need a text selection. For example, a Field selection with extract
              // permission enables the quotation and task tools but leaves NewKeyword disabled.
              toolbarsManager.Tools["NewKeyword"].SharedProps.Enabled = _pdfViewControl.GetSelectedContentType() == ContentType.Text ? enabled : false;


              break;

            //Image
            case ContentType.Image:
              // An image selection allows the same quotation and task tools as text, gated by
              // extract permission.
              toolbarsManager.Tools["NewQuotationDirect"].SharedProps.Visible = enabled;
              toolbarsManager.Tools["NewQuotationDirect"].SharedProps.Enabled = enabled;

              toolbarsManager.Tools["NewQuotationComment"].SharedProps.Visible = enabled;
              toolbarsManager.Tools["NewQuotationComment"].SharedProps.Enabled = enabled;

              toolbarsManager.Tools["NewQuotationSummary"].SharedProps.Visible = enabled;
              toolbarsManager.Tools["NewQuotationSummary"].SharedProps.Enabled = enabled;

              toolbarsManager.Tools["NewQuotationAiSummary"].SharedProps.Visible = enabled && aiFeaturesEnabled;
              toolbarsManager.Tools["NewQuotationAiSummary"].SharedProps.Enabled = enabled && aiFeaturesEnabled;

              toolbarsManager.Tools["NewQuotationIndirect"].SharedProps.Visible = enabled;
              toolbarsManager.Tools["NewQuotationIndirect"].SharedProps.Enabled = enabled;

              toolbarsManager.Tools["TaskMenu"].SharedProps.Enabled = enabled;
              toolbarsManager.Tools["MoreMenu"].SharedProps.Enabled = enabled;
              toolbarsManager.Tools["TaskMenu"].SharedProps.Visible = enabled;
              toolbarsManager.Tools["MoreMenu"].SharedProps.Visible = enabled;

              toolbarsManager.Tools["NewReferenceTaskExamineAndAssess"].SharedProps.Enabled = enabled;
              toolbarsManager.Tools["NewReferenceTask"].SharedProps.Enabled = enabled;
              toolbarsManager.Tools["NewReferenceTaskDiscuss"].SharedProps.Enabled = enabled;
              toolbarsManager.Tools["NewReferenceTaskGoThroughBibliography"].SharedProps.Enabled = enabled;
              toolbarsManager.Tools["NewReferenceTaskRead"].SharedProps.Enabled = enabled;

              // Unlike the text path, the abstract and table-of-contents quote tools are enabled
              // whatever the extract permission, and keywords are never offered for images.
              toolbarsManager.Tools["QuoteAbstract"].SharedProps.Enabled = true;
              toolbarsManager.Tools["QuoteTableOfContents"].SharedProps.Enabled = true;
              toolbarsManager.Tools["NewKeyword"].SharedProps.Enabled = false;
              break;


            //Other
            default:
              //Disable all options
              toolbarsManager.Tools["NewQuotationDirect"].SharedProps.Visible = false;
              // Any other content type hides and disables every quotation, task and keyword tool,
              // including the AI summary tool.
              toolbarsManager.Tools["NewQuotationDirect"].SharedProps.Enabled = false;

              toolbarsManager.Tools["NewQuotationComment"].SharedProps.Visible = false;
              toolbarsManager.Tools["NewQuotationComment"].SharedProps.Enabled = false;

              toolbarsManager.Tools["NewQuotationSummary"].SharedProps.Visible = false;
              toolbarsManager.Tools["NewQuotationSummary"].SharedProps.Enabled = false;

              toolbarsManager.Tools["NewQuotationAiSummary"].SharedProps.Visible = false;
              toolbarsManager.Tools["NewQuotationAiSummary"].SharedProps.Enabled = false;

              toolbarsManager.Tools["NewQuotationIndirect"].SharedProps.Visible = false;
              toolbarsManager.Tools["NewQuotationIndirect"].SharedProps.Enabled = false;

              toolbarsManager.Tools["NewKeyword"].SharedProps.Enabled = false;
              toolbarsManager.Tools["NewReferenceTaskExamineAndAssess"].SharedProps.Enabled = false;
              toolbarsManager.Tools["NewReferenceTask"].SharedProps.Enabled = false;
              toolbarsManager.Tools["NewReferenceTaskDiscuss"].SharedProps.Enabled = false;
              toolbarsManager.Tools["NewReferenceTaskGoThroughBibliography"].SharedProps.Enabled = false;
              toolbarsManager.Tools["NewReferenceTaskRead"].SharedProps.Enabled = false;
              toolbarsManager.Tools["TaskMenu"].SharedProps.Visible = false;
              toolbarsManager.Tools["TaskMenu"].SharedProps.Enabled = false;
              toolbarsManager.Tools["MoreMenu"].SharedProps.Visible = false;
              toolbarsManager.Tools["MoreMenu"].SharedProps.Enabled = false;

              toolbarsManager.Tools["QuoteAbstract"].SharedProps.Enabled = false;
              toolbarsManager.Tools["QuoteTableOfContents"].SharedProps.Enabled = false;
              break;
          }
          break;

        case PreviewType.ReferenceHasNoLocations:

        // For a reference with no locations, the whole toolbar manager is hidden, not only
        // individual tools.
        toolbarsManager.Tools["SaveLocalPdfCopy"].SharedProps.Visible = false;
         toolbarsManager.Visible = false;
          break;

        case PreviewType.WindowsPreview:
          // Here the quotation tools depend only on whether a Windows preview control exists, not
          // on a selection. Reference tasks are disabled and the task menu is hidden.
          var visible = _windowsPreviewControl != null;
          toolbarsManager.Tools["NewQuotationDirect"].SharedProps.Visible = visible;
          toolbarsManager.Tools["NewQuotationDirect"].SharedProps.Enabled = visible;

          toolbarsManager.Tools["NewQuotationComment"].SharedProps.Visible = visible;
          toolbarsManager.Tools["NewQuotationComment"].SharedProps.Enabled = visible;

          toolbarsManager.Tools["NewQuotationSummary"].SharedProps.Visible = visible;
          toolbarsManager.Tools["NewQuotationSummary"].SharedProps.Enabled = visible;

          toolbarsManager.Tools["NewQuotationAiSummary"].SharedProps.Visible = visible && aiFeaturesEnabled;
          toolbarsManager.Tools["NewQuotationAiSummary"].SharedProps.Enabled = visible && aiFeaturesEnabled;

          toolbarsManager.Tools["NewQuotationIndirect"].SharedProps.Visible = visible;
          toolbarsManager.Tools["NewQuotationIndirect"].SharedProps.Enabled = visible;

          toolbarsManager.Tools["TaskMenu"].SharedProps.Visible = false;
          toolbarsManager.Tools["MoreMenu"].SharedProps.Enabled = visible;
          toolbarsManager.Tools["MoreMenu"].SharedProps.Visible = visible;

          toolbarsManager.Tools["NewReferenceTaskExamineAndAssess"].SharedProps.Enabled = false;
          toolbarsManager.Tools["NewReferenceTask"].SharedProps.Enabled = false;
          toolbarsManager.Tools["NewReferenceTaskDiscuss"].SharedProps.Enabled = false;
          toolbarsManager.Tools["NewReferenceTaskGoThroughBibliography"].SharedProps.Enabled = false;
          toolbarsManager.Tools["NewReferenceTaskRead"].SharedProps.Enabled = false;

          // The abstract and table-of-contents quote tools follow the same control check.
          toolbarsManager.Tools["QuoteAbstract"].SharedProps.Enabled = visible;
          toolbarsManager.Tools["QuoteTableOfContents"].SharedProps.Enabled = visible;
          break;
      }
    }
        #endregion
    }
}
