/*
 * Turns a selection in the PDF preview into a knowledge item, works out the item's printed page
 * range, copies the document's bookmarks into the reference's table of contents and forwards
 * full-text searches to the PDF viewer. CreateKnowledgeItemFromPdfSelectionAsync reads the
 * selection from _pdfViewControl and builds a KnowledgeItem for _activeReference. It then calls
 * DefinePageRange and either opens the knowledge item form or attaches the annotation to
 * _activeLocation directly. Links added with the indication "PdfKnowledgeItem" are the ones
 * DefinePageRange later reads from other quotations to derive page numbers, with help from GetDiff
 * and IsValidRange.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Security.Policy;
using System.Threading.Tasks;
using System.Web;
using System.Windows.Forms;
using Infragistics.Win.UltraWinToolbars;
using ZenlaNia.Citavi.Settings;
using ZenlaNia.Citavi.Controls.Wpf;
using ZenlaNia.Citavi.Shell.Controls.Help;
using ZenlaNia.Citavi.WordAddIn.Interop;
using ZenlaNia.Resources;
using ApplicationInsights = ZenlaNia.ApplicationInsights;

namespace ZenlaNia.Citavi.Shell.Controls.Preview
{
    public partial class PreviewControl : CitaviUserControl, ZenlaNia.Controls.IObserveChildControls
    {
        #region Pdf Knowledge Items

        #region FromSelection

        /// <summary>
        /// Does nothing without a viewer, outside a ProjectShellForm, or when the document does not
        /// permit content extraction. The remote-PDF warning is shown before the host check. The
        /// wait cursor is reset in the finally block on every exit, including the early returns and
        /// exceptions inside the try.
        /// </summary>
        private async Task CreateKnowledgeItemFromPdfSelectionAsync(QuotationType quotationType, bool isCreatedByPdfTool = false, bool isAiSummary = false)
        {
            if (_pdfViewControl == null)
                return;

            // ShowMessageBox returns -1 for cancel, 0 for the first button and 1 for the second.
            // Saving a local copy ends the method without creating anything, so the user has to
            // select again in the local file. Continuing stores the checkbox state, so the warning
            // is skipped next time only if it was ticked.
            if (!Program.Settings.Warnings.AllowAnnotationsOnRemotePdfs && _pdfViewControl.Location.Address.LinkedResourceType == LinkedResourceType.RemoteUri)
            {
                switch (ShowMessageBox(Strings.AnnotationOnRemotePdfWarning, 0, out bool dontShowAgainMessageBox, Strings.AnnotationOnRemotePdfWarning_SaveLocalCopy, Strings.AnnotationOnRemotePdfWarning_Continue))
                {
                    case -1:
                        return;

                    case 0:
                        SaveLocalCopy();
                        return;

                    case 1:
                        Program.Settings.Warnings.AllowAnnotationsOnRemotePdfs = dontShowAgainMessageBox;
                        break;
                }
            }

            if (!(TopLevelControl is ProjectShellForm projectShellForm))
                return;

            try
            {
                if (_pdfViewControl.Document != null && _pdfViewControl.Document.PermissionExtractContent)
                {
                    projectShellForm.Cursor = Cursors.WaitCursor;

                    ContentType selectionType = _pdfViewControl.GetSelectedContentType();

                    switch (selectionType)
                    {
                        case ContentType.Image:
                            // Quads only are requested for every type except Passage, because only
                            // the Passage branch below reads Image.
                            bool quadsOnly = quotationType != QuotationType.Passage;
                            Content contentInfo = _pdfViewControl.GetSelectedContentFromType(ContentType.Image, -1, quadsOnly);
                            if (contentInfo == null)
                                break;

                            ImageContent imageContentInfo = contentInfo as ImageContent;

                            switch (quotationType)
                            {
                                // An image passage becomes a Text-type item whose content is the
                                // selection saved as a JPEG file and linked as its address.
                                case QuotationType.Passage:
                                    KnowledgeItem quotation = new KnowledgeItem(_activeReference, KnowledgeItemType.Text);
                                    DefinePageRange(quotation, imageContentInfo);

                                    string address = string.Empty;
                                    try
                                    {
                                        // Cloud projects write the image into the temp folder
                                        // under the proposed file name plus ".jpg". Other projects
                                        // use the path proposed inside the project's attachment
                                        // folder.
                                        switch (CurrentProjectType)
                                        {
                                            case ProjectType.DesktopCloud:
                                                address = Path.Combine(Path.GetTempPath(), AttachmentNameUtility.ProposeFileName(quotation.Reference)) + ".jpg";
                                                break;

                                            default:
                                                address = AttachmentNameUtility.ProposeLocalFilePath(quotation, "jpg", true);
                                                break;
                                        }
                                    }
                                    catch (PathTooLongException exception)
                                    {
                                        // Only an over-long path aborts, with a message to the
                                        // user. Any other exception is logged and the method goes
                                        // on with address as it stands.
                                        ApplicationInsights.Telemetry.TrackException(exception, ApplicationInsights.SeverityLevel.Error, ApplicationInsights.ExceptionFlow.UserInformed, ("Description", "Path of image quotation for reference is too long and cannot be shortened to a unique file path & name."), ("Reference", _activeReference.ShortTitle));
                                        MessageBox.Show("Image quotation cannot be created. The file path to your project's attachment folder is too long.");
                                        return;
                                    }
                                    catch (Exception exception)
                                    {
                                        ApplicationInsights.Telemetry.TrackException(exception, ApplicationInsights.SeverityLevel.Error, ApplicationInsights.ExceptionFlow.Eat, ("Description", "Error getting path to image quotation for reference"), ("Reference", _activeReference.ShortTitle));
                                    }

                                    // The image is disposed right after saving, so from here the
                                    // saved file is the only copy of the pixels.
                                    imageContentInfo.Image.Save(address, ImageFormat.Jpeg);
                                    imageContentInfo.Image.Dispose();

                                    quotation.Address = new LinkedResource(address, AttachmentAction.Move);

                                    // The annotation and its sources go to the form together with
                                    // the unsaved item. Nothing is added to the location or
                                    // reference here.
                                    projectShellForm.ProjectShell.ShowKnowledgeItemFormForExistingItem(projectShellForm, quotation, imageContentInfo.Annotation, contentInfo.Sources);
                                    break;

                                case QuotationType.DirectQuotation:
                                case QuotationType.DirectQuotationImage:
                                case QuotationType.IndirectQuotation:
                                case QuotationType.Highlight:
                                    KnowledgeItem KnowledgeItem = new KnowledgeItem(_activeReference, quotationType);
                                    DefinePageRange(KnowledgeItem, imageContentInfo);

                                    MainForm mainForm = projectShellForm.ProjectShell.PrimaryMainForm;
                                    // With the center pane collapsed the form is used. Otherwise
                                    // the annotation, relinked sources, quotation and
                                    // "PdfKnowledgeItem" link are stored at once and the new item
                                    // is opened for editing in the main form.
                                    if (mainForm.IsCenterPaneCollapsed)
                                    {
                                        projectShellForm.ProjectShell.ShowKnowledgeItemFormForExistingItem(projectShellForm, KnowledgeItem, imageContentInfo.Annotation, contentInfo.Sources);
                                    }
                                    else
                                    {
                                        _activeLocation.Annotations.Add(imageContentInfo.Annotation);
                                        RelinkEntityLinkFromSources(imageContentInfo.Sources, imageContentInfo.Annotation);
                                        _activeReference.Quotations.Add(KnowledgeItem);

                                        Project.EntityLinks.Add(KnowledgeItem, imageContentInfo.Annotation, "PdfKnowledgeItem");

                                        await mainForm.CreateOrShowPdfLinkAsync(KnowledgeItem, true, MainFormReferencesTabPage.Quotations);

                                        mainForm.EditItem();
                                    }
                                    break;
                            }
                            // Runs after every image selection, whichever type was chosen, and
                            // switches the viewer to the highlighting tool in edit mode with its
                            // current settings.
                            _pdfViewControl.ActivateTool(ToolType.Highlighting, _pdfViewControl.Tool.ToolSettings, 0, ToolMode.Edit);
                            break;

                        case ContentType.Text:
                        case ContentType.Form:
                        case ContentType.TextFormField:
                            // Passages pass -1 as the maximum word count. Every other type passes
                            // 8.
                            int maxWordCount = quotationType == QuotationType.Passage ? -1 : 8;
                            Content contentInfoGeneric = GetPdfContentInfo(maxWordCount, contentTypes: new ContentType[] { ContentType.TextFormField, ContentType.Form, ContentType.Text });
                            if (contentInfoGeneric == null)
                            {
                                break;
                            }

                            // Only highlights drawn with the PDF tool are checked for overlap, and
                            // only while the user has not opted out. The hit test looks for
                            // existing highlight annotations under the new annotation.
                            if (isCreatedByPdfTool && quotationType == QuotationType.Highlight && !Program.Settings.Warnings.AllowMultiplePdfHighlightsInsideHighlights)
                            {
                                IEnumerable<Annotation> hitTestAnnotations = FindAnnotationViaHitTest(QuotationType.Highlight, -1, contentInfoGeneric.Annotation);

                                if (hitTestAnnotations.Any())
                                {
                                    // Both non-cancel answers store the checkbox state. Selecting
                                    // jumps to the first overlapping highlight and creates
                                    // nothing, while creating goes on with the new highlight.
                                    // Every answer clears the tool's current selection.
                                    switch (ShowMessageBox(Strings.UserFeedbackByCreatingHighlightInHighlight, 0, out bool dontShowAgainMessageBox, Strings.UserFeedbackByCreatingHighlightInHighlight_Select, Strings.UserFeedbackByCreatingHighlightInHighlight_Create))
                                    {
                                        case -1:
                                            // Cancel
                                            _pdfViewControl.Tool.Clear();
                                            return;

                                        case 0:
                                            // Select the existing highlight
                                            Program.Settings.Warnings.AllowMultiplePdfHighlightsInsideHighlights = dontShowAgainMessageBox;
                                            _pdfViewControl.Tool.Clear();
                                            _pdfViewControl.GoToAnnotation(hitTestAnnotations.First());
                                            return;

                                        case 1:
                                            // Create the highlight anyway
                                            Program.Settings.Warnings.AllowMultiplePdfHighlightsInsideHighlights = dontShowAgainMessageBox;
                                            _pdfViewControl.Tool.Clear();
                                            break;
                                    }
                                }
                            }

                            TextContent textContentInfo = contentInfoGeneric as TextContent;
                            KnowledgeItem textQuotation = new KnowledgeItem(_activeReference, quotationType);

                            DefinePageRange(textQuotation, textContentInfo);

                            // A passage keeps the formatted selection as RTF. Other types store
                            // the plain, possibly word-limited text as core statement, marked as
                            // manually updated.
                            switch (quotationType)
                            {
                                case QuotationType.Passage:
                                    textQuotation.TextRtf = textContentInfo.Rtf;
                                    break;

                                default:
                                    textQuotation.CoreStatementUpdateType = UpdateType.Manual;
                                    textQuotation.CoreStatement = textContentInfo.Text;
                                    break;
                            }

                            // Prefers the top-level control when it is a MainForm and falls back
                            // to the project's primary main form.
                            MainForm mainFormTemp = TopLevelControl as MainForm ?? projectShellForm.ProjectShell.PrimaryMainForm;

                            if (isAiSummary)
                            {
                                // The selection is read again here with no word limit, because
                                // textContentInfo may hold at most 8 words for quotation types. If
                                // the result is not TextContent, fullTextContentInfo is null and
                                // the summary request gets an empty string.
                                Content fullContentInfo = _pdfViewControl.GetSelectedContentFromType(_pdfViewControl.GetSelectedContentType());
                                TextContent fullTextContentInfo = fullContentInfo as TextContent;

                                try
                                {
                                    // On failure the error is shown and break leaves the switch,
                                    // so the quotation is neither stored nor shown. The finally
                                    // block still runs.
                                    await GenericProgressDialog.RunTask(mainFormTemp, () => CreateKnowledgeItemFromPdfSelectionWithAiAsync(quotationType, textQuotation, fullTextContentInfo, textContentInfo.Annotation), Strings.AiProgressMessage);
                                }
                                catch (Exception ex)
                                {
                                    projectShellForm.Cursor = Cursors.Default;
                                    AiErrorMessageDisplayHelper.ShowErrorMessage(ex, this);
                                    break;
                                }
                            }

                            // Uses the form when the reference editor workspace is not active or
                            // the center pane is collapsed. Otherwise it uses the same direct path
                            // as image quotations: annotation into the active location, sources
                            // relinked, quotation added, "PdfKnowledgeItem" link created, item
                            // opened for editing.
                            if (mainFormTemp.ActiveWorkspace != MainFormWorkspace.ReferenceEditor || mainFormTemp.IsCenterPaneCollapsed)
                            {
                                // The contents workspace is not shown or the center pane is collapsed
                                mainFormTemp.ProjectShell.ShowKnowledgeItemFormForExistingItem(mainFormTemp, textQuotation, textContentInfo.Annotation, textContentInfo.Sources);
                            }
                            else
                            {
                                _activeLocation.Annotations.Add(textContentInfo.Annotation);
                                RelinkEntityLinkFromSources(textContentInfo.Sources, textContentInfo.Annotation);
                                _activeReference.Quotations.Add(textQuotation);

                                Project.EntityLinks.Add(textQuotation, textContentInfo.Annotation, "PdfKnowledgeItem");

                                await mainFormTemp.CreateOrShowPdfLinkAsync(textQuotation, true, MainFormReferencesTabPage.Quotations);

                                mainFormTemp.EditItem();
                            }
                            break;
                    }
                }
            }
            finally
            {
                projectShellForm.Cursor = Cursors.Default;
            }
        }

        #endregion

        /// <summary>
        /// Fills the new quotation with an AI summary of the whole selected text, in the user interface language.
        /// </summary>
        private async Task CreateKnowledgeItemFromPdfSelectionWithAiAsync(QuotationType quotationType, KnowledgeItem knowledgeItem, TextContent fullTextContent, Annotation annotation)
        {
            var plainText = fullTextContent?.Text ?? string.Empty;
            // Replaces any existing Text with the AISummary prefix followed by the service's
            // answer. The culture name, for example "de-DE", is passed as the summary language.
            knowledgeItem.Text = Strings.AISummary + await ZenlaNia.Desktop.Services.AiApiService.Instance.GetSummaryAsync(plainText, Program.Engine.Settings.General.UICulture.Name);
        }

        #region Table of Contents

        /// <summary>
        /// Appends the document's bookmark outline, as RTF, to the active reference's table of
        /// contents. It returns without changes when there is no document or the outline is empty.
        /// The table of contents is updated even when the control is not inside a ProjectShellForm,
        /// but only then is the editor tab shown and focused.
        /// </summary>
        private void CreateToCFromDocumentBookmarks()
        {
            if (_pdfViewControl == null || _pdfViewControl.Document == null)
                return;

            string toc = _pdfViewControl.Document.GetTableOfContentAsRtf();

            if (string.IsNullOrEmpty(toc))
                return;

            // Existing content is kept and the new outline is merged after it, separated by a line
            // break.
            _activeReference.TableOfContents.TextRtf = RtfUtility.MergeRtf(_activeReference.TableOfContents.TextRtf, toc, "\r\n");

            // When the merged value is not RTF, the plain text is set to empty.
            if (!RtfUtility.IsRtf(_activeReference.TableOfContents.TextRtf))
                _activeReference.TableOfContents.Text = string.Empty;

            if (!(TopLevelControl is ProjectShellForm projectShellForm))
                return;

            MainForm mainForm = projectShellForm.ProjectShell.PrimaryMainForm;
            mainForm.ActiveReferenceEditorTabPage = MainFormReferencesTabPage.Content;
            mainForm.TableOfContentsEditor.Focus();
        }

        #endregion

        #region Defining PageRange

        /// <summary>
        /// Sets the item's page range from the selection's annotation, trying three sources in
        /// order. First is the reference's own page range when it covers exactly the PDF's page
        /// count. Next are other quotations already linked to annotations in this same PDF, first
        /// filtered by the plausibility check and then without it. Last is the page range reported
        /// with the content. Without a reference, only the content's page range is used. If nothing
        /// matches, only the numbering type may have changed.
        /// </summary>
        private void DefinePageRange(KnowledgeItem knowledgeItem, Content content)
        {
            if (knowledgeItem.Reference == null)
            {
                if (!string.IsNullOrEmpty(content.PageRange))
                {
                    knowledgeItem.PageRange = knowledgeItem.PageRange.Update(content.PageRange);
                }
            }
            else
            {
                var reference = knowledgeItem.Reference; // Tempory for better readbility.
                bool messageBoxShown;

                if (reference.HasCoreField(ReferenceTypeCoreFieldId.PageRange))
                {
                    // The reference's numbering type is copied first so that every later Update
                    // keeps it.
                    knowledgeItem.PageRange = knowledgeItem.PageRange.Update(reference.PageRange.NumberingType);
                }

                // OPTION 1: Get page range based on the hosting reference.
                //           -- OR --
                if (reference.HasCoreField(ReferenceTypeCoreFieldId.PageRange) && reference.PageRange != PageRange.Empty && reference.PageRange.NumeralSystem == NumeralSystem.Arabic && (reference.PageRange.Count ?? -1) == PdfViewControl.PageCount && content.Annotation.Quads.Any())
                {
                    // The PDF is taken to map one-to-one onto the printed range. For example, a
                    // reference with range 101-120 and 20 PDF pages, and a selection with quad
                    // page indexes 3 and 4, gives start 101 + (3 - 1) = 103 and end 103 + (4 - 3)
                    // = 104, stored as "103-104". A selection on one page index is stored as a
                    // single page.
                    var startPageNumber = reference.PageRange.StartPage.Number.Value;
                    var annotationMin_PageIndex = content.Annotation.Quads.Min(q => q.PageIndex);
                    var annotationMax_PageIndex = content.Annotation.Quads.Max(q => q.PageIndex);

                    int startPage = startPageNumber + (annotationMin_PageIndex - 1);
                    int endPage = startPage + (annotationMax_PageIndex - annotationMin_PageIndex);

                    if (startPage == endPage)
                    {
                        knowledgeItem.PageRange = knowledgeItem.PageRange.Update(startPage.ToString());
                    }
                    else
                    {
                        knowledgeItem.PageRange = knowledgeItem.PageRange.Update(StringUtility.FormatString("{0}-{1}", startPage, endPage));
                    }
                }
                // OPTION 2: Get page range based on existing highlights
                //           -- OR --
                else
                {

                    // Candidates are pairs of another quotation of this reference and one of its
                    // "PdfKnowledgeItem" links. The quotation must have an Arabic range with a
                    // numeric start page. The link must point to an annotation with quads in the
                    // location now shown. KnowledgeItemUtility.CheckPagePlausibility, called
                    // without asking the user, must return false. IsValidRange must accept the
                    // quotation's page count against the annotation's page spread.
                    var result = reference.Quotations.SelectMany(q => q.EntityLinks, (q, e) => new { q, e })
                        .Select(a => new { a.q, a.e, annot = a.e.Target as Annotation })
                        .Where(a => a.q != knowledgeItem
                            && a.q.PageRange.NumeralSystem == NumeralSystem.Arabic
                            && (a.q.PageRange.StartPage.Number.HasValue && a.e.Indication.Equals("PdfKnowledgeItem", StringComparison.OrdinalIgnoreCase))
                            && a.annot != null
                            && PdfViewControl.Location != null
                            && a.annot.Location != null
                            && a.annot.Location == PdfViewControl.Location
                            && !KnowledgeItemUtility.CheckPagePlausibility(a.q, null, askUser: false, messageBoxShown: out messageBoxShown)
                            && IsValidRange(a.q, a.annot.Quads)
                            && a.annot.Quads.Any());

                    // LastOrDefault takes the last matching pair in quotation and link order.
                    var firstHit = result.Select(a => new
                    {
                        a.q,
                        quads = a.annot.Quads
                    }).LastOrDefault();

                    if (firstHit != null)
                    {
                        var annotationMinimalPageIndex = firstHit.quads.Min(q => q.PageIndex);
                        var startPageContent = firstHit.q.PageRange.StartPage.Number.Value;

                        var content_Current_MinimalPageIndex = content.Annotation.Quads.Min(q => q.PageIndex);

                        var annotationMax_PageIndex = content.Annotation.Quads.Max(q => q.PageIndex);
                        var annotationMin_PageIndex = content.Annotation.Quads.Min(q => q.PageIndex);

                        // The known quotation's start page is shifted by the page-index distance
                        // between the two annotations. For example, a quotation starting on page
                        // 45 whose annotation begins at index 10, and a new selection on indexes
                        // 12 to 13, give 45 + 2 = 47 and end 47 + 1 = 48, stored as "47-48".
                        var diff = GetDiff(annotationMinimalPageIndex, content_Current_MinimalPageIndex);
                        var startPage = startPageContent + diff;
                        var endPage = startPage + (annotationMax_PageIndex - annotationMin_PageIndex);

                        if (startPage == endPage)
                        {
                            knowledgeItem.PageRange = knowledgeItem.PageRange.Update(startPage.ToString());
                        }
                        else
                        {
                            knowledgeItem.PageRange = knowledgeItem.PageRange.Update(StringUtility.FormatString("{0}-{1}", startPage, endPage));
                        }
                    }
                    // OPTION 3: If content page range is given, take it!
                    //           -- OR --
                    else
                    {
                        // Same query as option 2 without the CheckPagePlausibility condition, so
                        // quotations rejected there can still anchor the range.
                        var result2 = reference.Quotations.SelectMany(q => q.EntityLinks, (q, e) => new { q, e })
                            .Select(a => new { a.q, a.e, annot = a.e.Target as Annotation })
                            .Where(a => a.q != knowledgeItem 
                                && a.q.PageRange.NumeralSystem == NumeralSystem.Arabic
                                && (a.q.PageRange.StartPage.Number.HasValue && a.e.Indication.Equals("PdfKnowledgeItem", StringComparison.OrdinalIgnoreCase))
                                && a.annot != null
                                && PdfViewControl.Location != null
                                && a.annot.Location != null
                                && a.annot.Location == PdfViewControl.Location
                                && IsValidRange(a.q, a.annot.Quads)
                                && a.annot.Quads.Any());

                        var firstHit2 = result2.Select(a => new
                        {
                            a.q,
                            quads = a.annot.Quads,
                        }).LastOrDefault();


                        if (firstHit2 != null)
                        {
                            var annotationMinimalPageIndex = firstHit2.quads.Min(q => q.PageIndex);
                            // The shift works the same way as in option 2.
                            var startPageKI = firstHit2.q.PageRange.StartPage.Number.Value; // Always Arabic, start from 1

                            var content_Current_MinimalPageIndex = content.Annotation.Quads.Min(q => q.PageIndex);

                            var annotationMax_PageIndex = content.Annotation.Quads.Max(q => q.PageIndex);
                            var annotationMin_PageIndex = content.Annotation.Quads.Min(q => q.PageIndex);

                            var diff = GetDiff(annotationMinimalPageIndex, content_Current_MinimalPageIndex);
                            var startPage = startPageKI + diff;
                            var endPage = startPage + (annotationMax_PageIndex - annotationMin_PageIndex);

                            if (startPage == endPage)
                            {
                                knowledgeItem.PageRange = knowledgeItem.PageRange.Update(startPage.ToString());
                            }
                            else
                            {
                                knowledgeItem.PageRange = knowledgeItem.PageRange.Update(StringUtility.FormatString("{0}-{1}", startPage, endPage));
                            }
                        }
                        else
                        {
                            // Last resort: the page range the viewer reported for the content,
                            // used only if it is not empty.
                            if (!string.IsNullOrEmpty(content.PageRange))
                            {
                                knowledgeItem.PageRange = knowledgeItem.PageRange.Update(content.PageRange);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Signed distance from source to value2, which always equals value2 - source. For example,
        /// GetDiff(10, 12) is 2, GetDiff(12, 10) is -2 and equal values give 0.
        /// </summary>
        private int GetDiff(int source, int value2)
        {
            if (source < value2)
            {
                return value2 - source;
            }
            else if (source > value2)
            {
                return (source - value2) * -1;
            }

            return 0;
        }

        /// <summary>
        /// Accepts a quotation as an anchor only when its page count agrees with the annotation's
        /// spread. A count of 1 needs quads on a single page, and a count above 1 needs quads on
        /// two or more distinct pages. A null count (read as -1), a null quotation or no quads give
        /// false. For example, a range of "12-13" with quads all on one page index is rejected.
        /// </summary>
        private bool IsValidRange(KnowledgeItem knowledgeItem, IEnumerable<ZenlaNia.Pdf.Analysis.Quad> quads)
        {
            if (knowledgeItem == null || !quads.Any())
                return false;

            // True when the quads cover fewer than two distinct page indexes, meaning a single
            // page.
            var distinct = quads.Select(q => q.PageIndex).Distinct().Count() < 2;

            if ((knowledgeItem.PageRange.Count ?? -1) == 1 && distinct)
                return true;
            else if ((knowledgeItem.PageRange.Count ?? -1) > 1 && !distinct)
                return true;

            return false;
        }

        #endregion

        #endregion

        #region Search

        /// <summary>
        /// Runs only for a non-null query while a PDF is previewed. Only the first full-text term
        /// query is used, and other terms are ignored. A regex term is skipped while it is still
        /// unparsed, which leaves the search string empty so that nothing is searched.
        /// </summary>
        public async Task ExecutePdfSearch(ZenlaNia.Citavi.Search.Query query)
        {
            if (query == null)
            {
                return;
            }

            if (ActivePreviewType != PreviewType.Pdf)
            {
                return;
            }


            var searchString = string.Empty;

            var fullTextQuery = query.GetTermQueries().Where(termQuery => termQuery.IsFullTextTermQuery(Project)).FirstOrDefault();
            if (fullTextQuery != null && (fullTextQuery.QueryType != Search.QueryType.RegexSearch || !((Search.TextQuery)fullTextQuery).TextTerm.IsUnparsedRegex))
            {
                searchString = fullTextQuery.Term.OriginalString;
            }

            // Spaces, non-breaking spaces and asterisks are trimmed from both ends, so "*climate*
            // " becomes "climate". A query made only of these characters ends here.
            searchString = searchString.Trim(' ', '\u00A0', '*');

            if (string.IsNullOrEmpty(searchString) is true)
            {
                return;
            }


            // The sidebar is opened for the results, and the choice is also saved in the preview
            // settings.
            _pdfViewControl.IsSidebarVisible = true;
            Program.Settings.Preview.IsSidebarVisible = true;

            // Match-case and whole-word flags come from the global query engine settings, not from
            // the query.
            PdfSearchInfo searchInfo = new PdfSearchInfo(searchString, Search.QueryEngine.MatchCase, Search.QueryEngine.MatchWholeWord);

            await PdfViewControl.Search(searchInfo);
        }

        #endregion
    }
}
