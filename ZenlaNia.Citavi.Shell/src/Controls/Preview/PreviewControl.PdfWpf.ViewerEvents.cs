/*
 * Connects the embedded PDF viewer to the preview control. Event handlers react when the viewer
 * creates, shows, edits or deletes annotations, changes document, page, zoom or sidebar, or
 * reports an error, and pass each case on to the main form, project shell dialogs or project data.
 * Annotations are tied to knowledge items, tasks and references through project entity links, and
 * each link's Indication string names its kind, so most handlers filter links by source type and
 * indication. Helper methods read the viewer's selection as Content, find the hosting form by
 * walking up parent controls, and show a radio-button message box.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Controls.Wpf;
using ZenlaNia.Controls;
using ZenlaNia.Resources;
using MessageBox = System.Windows.Forms.MessageBox;
using ControlTexts = ZenlaNia.Resources.ControlTexts;
using Location = ZenlaNia.Citavi.Location;

namespace ZenlaNia.Citavi.Shell.Controls.Preview
{
    public partial class PreviewControl : CitaviUserControl, IObserveChildControls
    {
        #region PDF Wpf-Control

        /// <summary>
        /// Returns existing annotations on the viewer's location whose linked knowledge item has
        /// the given quotation type and relevance, with relevance -1 matching any relevance. Each
        /// candidate must also have an adornment canvas in the viewer, and its quads must cover
        /// every quad of newAnnotation. Results come front-most first, in descending canvas ZIndex
        /// order.
        /// </summary>
        private IEnumerable<Annotation> FindAnnotationViaHitTest(QuotationType quotationtype, short relevance, Annotation newAnnotation)
        {
            // Without a new annotation, a viewer or an open location there is nothing to compare,
            // so the result is an empty sequence rather than null.
            if (newAnnotation == null || _pdfViewControl == null || _pdfViewControl.Location == null)
                return Enumerable.Empty<Annotation>();
            // get all links related to quotationtype with knowledgeitem as source, annotation as target and with the same location as the new annotation...
            var entityLinkList = _pdfViewControl.Location.Project.EntityLinks.ToList()
                .Where(entityLink =>
                        entityLink.Indication.Equals(EntityLink.PdfKnowledgeItemIndication, StringComparison.OrdinalIgnoreCase) &&
                        entityLink.Source is KnowledgeItem &&
                        entityLink.Target is Annotation &&
                        ((((KnowledgeItem)entityLink.Source).QuotationType == quotationtype && ((KnowledgeItem)entityLink.Source).Relevance == relevance) ||
                        (((KnowledgeItem)entityLink.Source).QuotationType == quotationtype && relevance == -1)) &&
                        ((Annotation)entityLink.Target).Location == _pdfViewControl.Location &&
                        _pdfViewControl.AdornmentCanvases.FirstOrDefault(ap => ap.Annotation == entityLink.Target) != null)
                .ToList();
            // now sort it by descending ZIndx so that the latest content will be found first in the following linq query due frontmost hit-tests...
            entityLinkList = entityLinkList.OrderByDescending(el => _pdfViewControl.AdornmentCanvases.FirstOrDefault(ap => ap.Annotation == el.Target).ZIndex).ToList();
            // The filter above admits only Annotation targets, so this cast yields no nulls, and
            // the ZIndex order carries over.
            var annotationListOfEntityLinks = entityLinkList.Select(el => el.Target as Annotation).ToList();
            // and finally compare the quads of the annotations...
            var hittest = new List<Annotation>();
            foreach (var annotation in annotationListOfEntityLinks)
            {
                // Pairs every quad of the new annotation with every quad of the candidate and
                // counts the pairs where the candidate quad contains the new one. A hit needs that
                // count to equal the number of new quads. For example, with 2 new quads each
                // inside one of 3 candidate quads, the count is 2 and equals 2. A new annotation
                // with no quads gives 0 == 0 and so matches every candidate.
                var hit = newAnnotation.Quads.SelectMany(qA => annotation.Quads, (qA, qB) => new
                {
                    qA,
                    qB
                }).Where(a => a.qB.Contains(a.qA)).Select(a => a.qA).Count() == newAnnotation.Quads.Count();
                if (hit)
                    hittest.Add(annotation);
            }
            // An empty list means no candidate covers the new annotation.
            return hittest;
        }
        /// <summary>
        /// Returns null when no Form is found up the parent chain or the first one found is not a
        /// MainForm.
        /// </summary>
        private MainForm GetParentMainForm()
        {
            var parentForm = TraversParent(this);
            return parentForm as MainForm;
        }

        /// <summary>
        /// Starts at the control's parent, so a Form passed in directly is not returned itself.
        /// Recursion stops at the first Form, or returns null at the top of the chain.
        /// </summary>
        private Form TraversParent(Control control)
        {
            if (control.Parent is Form form)
                return form;
            else if (control.Parent != null)
                return TraversParent(control.Parent);
            return null;
        }

        /// <summary>
        /// Returns null while no viewer exists, so callers must handle null.
        /// </summary>
        private string GetDocumentPlainText()
        {
            if (_pdfViewControl == null)
                return null;
            return _pdfViewControl.GetPlainText();
        }

        /// <summary>
        /// Returns the viewer's current selection as Content. Returns null when there is no viewer
        /// or the selected content type is not among contentTypes. A null contentTypes turns the
        /// filter off, as in NewReferenceTask. A call that passes no types gets an empty array,
        /// which matches nothing and so always returns null.
        /// </summary>
        private Content GetPdfContentInfo(int maxWordCount, bool quadsOnly = false, params ContentType[] contentTypes)
        {
            if (_pdfViewControl == null)
                return null;
            var sourceType = _pdfViewControl.GetSelectedContentType();
            if (contentTypes != null)
                if (!contentTypes.Contains(sourceType))
                    return null;
            return _pdfViewControl.GetSelectedContentFromType(sourceType, maxWordCount, quadsOnly: quadsOnly);
        }

        /// <summary>
        /// Ensures the content's annotation belongs to the active location. Then each source
        /// annotation drops its knowledge-item links, is hidden and gets a new link to that
        /// annotation with indication "SourceAnnotLink".
        /// </summary>
        private void RemoveAndRelinkPdfSources(Content contentInfo)
        {
            // The Contains check keeps a repeated call from adding the same annotation twice.
            if (!_activeLocation.Annotations.Contains(contentInfo.Annotation))
                _activeLocation.Annotations.Add(contentInfo.Annotation);
            if (contentInfo.Sources.Any())
            {
                // Removes every link from a knowledge item to any of the sources before the new
                // source links are added.
                Project.EntityLinks.RemoveAll(link => contentInfo.Sources.Contains(link.Target) && link.Source is KnowledgeItem);
                foreach (var source in contentInfo.Sources)
                {
                    source.Visible = false;
                    // These "SourceAnnotLink" links are the ones PdfWpfViewer_AnnotationDeleting
                    // leaves out when it counts the selected links.
                    Project.EntityLinks.Add(source, contentInfo.Annotation, "SourceAnnotLink");
                }
            }
        }
        /// <summary>
        /// Preselects the first option, index 0.
        /// </summary>
        private int ShowMessageBox(string description, string[] customButtonCaptionArray, out bool @checked) => ShowMessageBox(description, 0, out @checked, customButtonCaptionArray);

        /// <summary>
        /// Shows a radio-button box with cancel and don't-show-again controls. Returns the chosen
        /// option's index, or -1 on any result other than OK, and reports false for
        /// don't-show-again in that case.
        /// </summary>
        private int ShowMessageBox(string description, int selectedIndex, out bool dontShowAgainMessageBox, params string[] options)
        {
            using (var messageBox = new CitaviMessageBox(FindForm()))
            {
                messageBox.Description = description;
                foreach (var option in options)
                {
                    // Only the option at selectedIndex starts checked.
                    messageBox.AddRadioButton(option, options.IndexOf(option) == selectedIndex);
                }
                messageBox.CancelledButton.Visible = true;
                messageBox.DontShowAgainCheckBox.Visible = true;
                if (messageBox.ShowDialog(FindForm()) != DialogResult.OK)
                {
                    dontShowAgainMessageBox = false;
                    return -1;
                }
                // The checkbox state is read only after OK, so a cancelled dialog never stores a
                // don't-show-again choice.
                dontShowAgainMessageBox = messageBox.DontShowAgainCheckBox.Checked;
                return messageBox.Result;
            }
        }
        /// <summary>
        /// Does nothing without a viewer; otherwise the shell's export dialog gets the viewer's
        /// location and the active URI.
        /// </summary>
        internal void ShowPdfExportDialog()
        {
            if (_pdfViewControl == null)
                return;
            var mainForm = TopLevelControl as ProjectShellForm;
            mainForm.ProjectShell.ShowPdfExportDialog(mainForm, _pdfViewControl.Location, ActiveUri);
        }

        /// <summary>
        /// Opens the active location's local file in the viewer and then sets the SaveLocalPdfCopy
        /// and Back toolbar buttons for PDF display.
        /// </summary>
        private void ShowPdfWpf()
        {
            toolbarsManager.Tools["SaveLocalPdfCopy"].SharedProps.Caption = ControlTexts.PreviewControl_saveLocalCopy;
            // The save button stays hidden while the document opens and is shown below only once
            // all its conditions hold.
            toolbarsManager.Tools["SaveLocalPdfCopy"].SharedProps.Visible = false;
            PdfViewControl.OpenDocument(_activeLocation, _activeUri.GetLocalPathSafe());
            // The caching status is refreshed after opening and before the visibility test below
            // reads CachingStatus.
            _activeLocation?.Address.RefreshCachingStatus();
            ActivePreviewType = PreviewType.Pdf;
            // The save button needs write permission, the main-form preview style, an attached
            // file and an available cached copy.
            toolbarsManager.Tools["SaveLocalPdfCopy"].SharedProps.Visible = (HasWritePermissions && Style == PreviewControlStyle.MainFormPreview && _activeLocation.Address.LinkedResourceType == LinkedResourceType.AttachmentFile && _activeLocation.Address.CachingStatus == CachingStatus.Available);
            // Back depends on the address owner's resource type. Since ActivePreviewType is set to
            // Pdf just above, the check inside normally shows the button.
            if (_addressOwner?.Address?.LinkedResourceType == LinkedResourceType.AttachmentFile)
            {
                toolbarsManager.Tools["Back"].SharedProps.Visible = ActivePreviewType == PreviewType.Pdf;
            }
            else
            {
                toolbarsManager.Tools["Back"].SharedProps.Visible = false;
            }
        }

        /// <summary>
        /// Opens the form for a new task of the active reference, named after <paramref name="taskName"/> when given. A
        /// selection in the PDF becomes the task's annotation, so the task links back to the passage. With
        /// <paramref name="focusAssignedTo"/> the form opens on the assignee (a discussion needs a partner).
        /// </summary>
        private void NewReferenceTask(KnownTaskName? taskName = null, bool focusAssignedTo = false)
        {
            // A task needs an active reference and a shell form to open its dialog, so without
            // either nothing happens.
            if (_activeReference == null || !(TopLevelControl is ProjectShellForm projectShellForm))
                return;

            var taskItem = taskName.HasValue ? new TaskItem(_activeReference, taskName.Value) : new TaskItem(_activeReference);
            // The selection counts only in PDF preview. Passing null for the types accepts any
            // selected content; -1 and quadsOnly are handed on to the viewer as they are.
            var content = ActivePreviewType == PreviewType.Pdf ? GetPdfContentInfo(-1, true, null) : null;

            // Without a selection the form gets a null annotation and an empty source list.
            var form = projectShellForm.ProjectShell.ShowTaskItemForm(projectShellForm, taskItem, content?.Annotation, content?.Sources ?? Enumerable.Empty<Annotation>());
            if (focusAssignedTo)
                form.GetControlForProperty(ZenlaNia.Citavi.Metadata.TaskItemPropertyDescriptor.AssignedTo)?.Focus();
        }

        /// <summary>
        /// Passes the application idle signal to the viewer when one exists.
        /// </summary>
        public void OnApplicationIdle()
        {
            if (_pdfViewControl == null) return;
            _pdfViewControl.ApplicationIdle();
        }

        #region Events

        /// <summary>
        /// Dispatches a viewer creation request by type. Quotations become direct quotations,
        /// source highlights become indirect quotations, and the highlight case uses the content,
        /// relevance and marker flag carried by the event. Types not listed are ignored.
        /// </summary>
        private async void PdfWpfViewer_AnnotationCreating(object sender, AnnotationCreatingArgs e)
        {
            switch (e.Type)
            {
                case AnnotationCreatingType.QuotationCreating:
                    await CreateKnowledgeItemFromPdfSelectionAsync(QuotationType.DirectQuotation);
                    break;
                case AnnotationCreatingType.SourceHighlightCreating:
                    await CreateKnowledgeItemFromPdfSelectionAsync(QuotationType.IndirectQuotation, e.IsSourceToolMarker);
                    break;
                case AnnotationCreatingType.TaskCreating:
                    NewReferenceTask();
                    break;
                case AnnotationCreatingType.ToCCreating:
                    CreateToCFromDocumentBookmarks();
                    break;
                case AnnotationCreatingType.KeywordsCreating:
                    CreateKeywordsFromCurrentSelection();
                    break;
                case AnnotationCreatingType.HighlightCreated:
                    CreateColoredHighlight(e.ContentInfo, e.Relevance, e.IsSourceToolMarker);
                    break;
            }
        }

        /// <summary>
        /// The sender is the annotation. With the center pane collapsed or a visible full-screen
        /// preview, this opens the item's own dialog through PdfWpfViewer_AnnotationEdited;
        /// otherwise the linked item is shown in the main form.
        /// </summary>
        private async void PdfWpfViewer_AnnotationDisplaying(object sender, EventArgs e)
        {
            var mainForm = (MainForm)TopLevelControl;
            if (mainForm.IsCenterPaneCollapsed || (mainForm.IsPreviewFullScreenForm && mainForm.Visible))
            {
                PdfWpfViewer_AnnotationEdited(sender, e);
            }
            else
            {
                await ShowAnnotationAsync(sender as Annotation);
            }
        }
        /// <summary>
        /// Unlike displaying, highlighting does nothing in the collapsed or full-screen states.
        /// </summary>
        private async void PdfWpfViewer_AnnotationHighlighted(object sender, EventArgs e)
        {
            var mainForm = (MainForm)TopLevelControl;
            if (mainForm.IsCenterPaneCollapsed || (mainForm.IsPreviewFullScreenForm && mainForm.Visible)) return;
            await ShowAnnotationAsync(sender as Annotation);
        }

        /// <summary>
        /// Picks one link by fixed priority: knowledge item, then task, then abstract, then table
        /// of contents. The first match in that order is shown through the main form. With no
        /// matching link it returns a completed task, so callers can always await it.
        /// </summary>
        private Task ShowAnnotationAsync(Annotation annotation)
        {
            if (annotation == null) return Task.CompletedTask;
            EntityLink link = annotation.EntityLinks.Where(l => l.Source != null && l.Source is KnowledgeItem && l.Indication.Equals(EntityLink.PdfKnowledgeItemIndication)).FirstOrDefault();
            if (link == null)
            {
                link = annotation.EntityLinks.Where(l => l.Source != null && l.Source is TaskItem && l.Indication.Equals(EntityLink.PdfTaskItemIndication)).FirstOrDefault();
            }
            if (link == null)
            {
                link = annotation.EntityLinks.Where(l => l.Source != null && l.Source is Reference && l.Indication.Equals(EntityLink.PdfAbstractIndication)).FirstOrDefault();
            }
            if (link == null)
            {
                link = annotation.EntityLinks.Where(l => l.Source != null && l.Source is Reference && l.Indication.Equals(EntityLink.PdfTableOfContentsIndication)).FirstOrDefault();
            }
            if (link == null)
                return Task.CompletedTask;
            MainForm mainForm = (MainForm)TopLevelControl;
            return mainForm.CreateOrShowPdfLinkAsync(link.Source, link.Indication, true);
        }

        /// <summary>
        /// Ignores the event while a full-screen preview exists but the main form is hidden. In the
        /// normal layout the linked item is shown and then edited in the main form; otherwise its
        /// own dialog opens.
        /// </summary>
        private async void PdfWpfViewer_AnnotationEdited(object sender, EventArgs e)
        {
            var mainForm = (MainForm)TopLevelControl;
            if (mainForm.IsPreviewFullScreenForm && !mainForm.Visible)
                return;
            if (!mainForm.IsCenterPaneCollapsed  && !mainForm.IsPreviewFullScreenForm)
            {
                await ShowAnnotationAsync(sender as Annotation);
                mainForm.EditItem();
            }
            else
            {
                // Takes the first link of any of the four kinds in EntityLinks order, unlike the
                // fixed priority in ShowAnnotationAsync. So an annotation with both a task and a
                // quotation link may open either one.
                var link = (sender as Annotation).EntityLinks.Where(l => (l.Source is KnowledgeItem && l.Indication.Equals(EntityLink.PdfKnowledgeItemIndication)) || (l.Source is Reference && (l.Indication.Equals(EntityLink.PdfAbstractIndication, StringComparison.Ordinal) || l.Indication.Equals(EntityLink.PdfTableOfContentsIndication, StringComparison.Ordinal))) || (l.Source is TaskItem && l.Indication.Equals(EntityLink.PdfTaskItemIndication))).FirstOrDefault();
                if (link == null)
                    return;
                switch (link.Source)
                {
                    case KnowledgeItem knowledgeItem:
                        mainForm.ProjectShell.ShowKnowledgeItemFormForExistingItem(mainForm, knowledgeItem);
                        break;
                    case Reference reference:
                        // A reference link with any other indication opens nothing.
                        switch (link.Indication)
                        {
                            case EntityLink.PdfAbstractIndication:
                                mainForm.ProjectShell.ShowAbstractForm(reference);
                                break;
                            case EntityLink.PdfTableOfContentsIndication:
                                mainForm.ProjectShell.ShowTableOfContentsForm(reference);
                                break;
                        }
                        break;
                    case TaskItem taskItem:
                        mainForm.ProjectShell.ShowTaskItemForm(mainForm, taskItem);
                        break;
                }
            }
        }

        /// <summary>
        /// Asks before deleting the selected annotations and links, then removes them. Annotations
        /// passed without links are only hidden.
        /// </summary>
        private void PdfWpfViewer_AnnotationDeleting(object sender, AnnotationDeletingArgs args)
        {
            if (!args.Annotations.Any() && !args.EntityLinks.Any()) return;
            var selectedIndex = 0;
            var parentForm = FindForm();
            // Counts links, other than "SourceAnnotLink" ones, whose source is a knowledge item of
            // type Highlight.
            var onlyQuotationsSelected = args.EntityLinks.Where(l => l.Indication.Equals("SourceAnnotLink", StringComparison.Ordinal) == false).Select(link => new { link, knowledgeItem = link.Source as KnowledgeItem }).Where(a => a.knowledgeItem != null && a.knowledgeItem.QuotationType == QuotationType.Highlight).Select(a => a.link).Count();
            // If every such link is a highlight, including when there are none, a plain yes/no
            // question is asked. For example, 2 highlight links, 1 source link and 1 bare
            // annotation give 2 == 2, and the question then counts 2 + 1 = 3. One quotation link
            // among them gives 2 != 3 and the choice dialog instead.
            if (onlyQuotationsSelected == args.EntityLinks.Where(l => l.Indication.Equals("SourceAnnotLink", StringComparison.Ordinal) == false).Count())
            {
                onlyQuotationsSelected += args.Annotations.Count();
                if (MessageBox.Show(parentForm, Strings.UserQuestionSelectionRemoved.FormatSmart(onlyQuotationsSelected), ProductName, MessageBoxButtons.YesNo) == DialogResult.No)
                    return;
            }
            else
            {
                using (var messageBox = new CitaviMessageBox(parentForm))
                {
                    messageBox.Description = Strings.DeletePdfLink;
                    // Counts links of the four PDF kinds. Both option texts show this same number.
                    var pdfLinksCount_byEntityLink = args.EntityLinks.Where(link =>
                    link.Indication.Equals(EntityLink.PdfKnowledgeItemIndication, StringComparison.Ordinal) ||
                    link.Indication.Equals(EntityLink.PdfAbstractIndication, StringComparison.Ordinal) ||
                    link.Indication.Equals(EntityLink.PdfTableOfContentsIndication, StringComparison.Ordinal) ||
                    link.Indication.Equals(EntityLink.PdfTaskItemIndication)).Count();
                    var option_EntityLink = Strings.DeletePdfLink_EntityLink.FormatSmart(pdfLinksCount_byEntityLink);
                    var option_SourceItem = Strings.DeletePdfLink_SourceItems.FormatSmart(pdfLinksCount_byEntityLink);
                    messageBox.AddRadioButton(option_EntityLink, true);
                    messageBox.AddRadioButton(option_SourceItem);
                    messageBox.CancelledButton.Visible = true;
                    // Cancelling returns before any data changes.
                    if (messageBox.ShowDialog(parentForm) != DialogResult.OK)
                        return;
                    selectedIndex = messageBox.Result;
                }
            }
            // On the yes/no path selectedIndex stays 0, so only annotations are removed; option 1
            // also deletes the linked items.
            switch (selectedIndex)
            {
                case 0:
                    // Walks a snapshot of the links so removals in the loop don't alter the
                    // sequence being iterated. Only each target annotation leaves its location;
                    // the link's source item is not touched here.
                    foreach (var l in args.EntityLinks.ToList())
                    {
                        var target = l.Target as Annotation;
                        // A target that is not an annotation is logged as a warning with its type
                        // name and skipped.
                        if (target == null) ApplicationInsights.Telemetry.TrackTrace("Unexpected data: EntityLink.Target is not Annotation", SeverityLevel.Warning, ("EntityLink.Target", l.Target.GetType().FullName));
                        else target.Location.Annotations.Remove(target);
                    }
                    foreach (var a in args.Annotations) a.Visible = false;
                    break;
                case 1:
                    // Deletes each link's source item according to its kind, then removes the
                    // target annotation from its location.
                    foreach (var link in args.EntityLinks.ToList())
                    {
                        switch (link.Source)
                        {
                            case KnowledgeItem knowledgeItem:
                                switch (link.Indication)
                                {
                                    case EntityLink.PdfKnowledgeItemIndication:
                                        // Only the PDF knowledge-item indication deletes the
                                        // quotation from its reference.
                                        knowledgeItem.Reference.Quotations.Remove(knowledgeItem);
                                        break;
                                }
                                break;
                            case Reference reference:
                                switch (link.Indication)
                                {
                                    case EntityLink.PdfAbstractIndication:
                                        // The reference itself stays, so only the text is cleared
                                        // and the link is removed explicitly.
                                        reference.Abstract.Text = string.Empty;
                                        Project.EntityLinks.Remove(link);
                                        break;
                                    case EntityLink.PdfTableOfContentsIndication:
                                        reference.TableOfContents.Text = string.Empty;
                                        Project.EntityLinks.Remove(link);
                                        break;
                                }
                                break;
                            case TaskItem taskItem:
                                switch (link.Indication)
                                {
                                    case EntityLink.PdfTaskItemIndication:
                                        taskItem.Reference.Tasks.Remove(taskItem);
                                        break;
                                }
                                break;
                        }
                        // Non-annotation targets are skipped; the continue only moves on to the
                        // next link.
                        switch (link.Target)
                        {
                            case Annotation annotation:
                                annotation.Location.Annotations.Remove(annotation);
                                break;
                            default:
                                continue;
                        }
                    }

                    foreach (var a in args.Annotations) a.Visible = false;
                    break;
            }
        }

        /// <summary>
        /// Exports annotations automatically only when the project is open and not disposed, the
        /// setting is on, the project is not a desktop-cloud project and writing is allowed. The
        /// viewer must also report changes while not showing its password prompt. The closing
        /// event's location is used, not the active one.
        /// </summary>
        private async void PdfWpfViewer_DocumentClosing(object sender, DocumentClosingArgs args)
        {
            if (Project != null && !Project.IsDisposed && Project.ProjectSettings.AutoExportPdfAnnotations && (CurrentProjectType != ProjectType.DesktopCloud) && HasWritePermissions)
            {
                var pdfViewControl = sender as PdfViewControl;
                if (pdfViewControl != null && !pdfViewControl.IsPasswordControlActive && pdfViewControl.IsDocumentChanged)
                    await AutoExportPdfAsync(args.Location);
            }
        }

        private void PdfWpfViewer_DocumentChanged(object sender, EventArgs e)
        {
            if (_pdfViewControl == null) return;
            // Page total for the status bar, e.g. 12 pages gives "/ 12".
            var result = "/ {0}".FormatString(_pdfViewControl.PageCount);
            statusBar.Panels["PdfPageInfo"].Text = result;
            pdfPageNumberEditor.Text = _pdfViewControl.CurrentPage.ToString();
            pdfPageNumberEditor.SelectAll();
            pdfPageNumberEditor.SelectionCharOffset = -1;
            var logicalPageNumberAndEnumerationType_ = _pdfViewControl.GetLogicalPageNumberFromCurrentPage();
            // An empty logical page number shows an ellipsis after the page abbreviation.
            statusBar.Panels["PdfLogicalPageNumber"].Text = $"    ({Strings.PageAbbreviated} {(string.IsNullOrEmpty(logicalPageNumberAndEnumerationType_) ? '…'.ToString() : logicalPageNumberAndEnumerationType_)})";
            statusBar.Panels["PdfPermissionInfo"].Visible = _pdfViewControl.Document != null && _pdfViewControl.Document.IsAnyPermissionDenied;
            // Repeats the search stored by PdfWpfViewer_SearchExecuted when the sidebar is visible
            // and that search has text.
            if (_pdfViewControl.Document != null && _pdfViewControl.IsSidebarVisible)
            {
                var mainForm = GetParentMainForm();
                if (mainForm != null)
                {
                    if (mainForm.LastPdfSearch != null && !string.IsNullOrEmpty(mainForm.LastPdfSearch.Text))
                    {
                        _pdfViewControl.Search(mainForm.LastPdfSearch);
                    }
                }
            }
        }

        /// <summary>
        /// Every viewer exception is tracked as an unhandled error with this control's name.
        /// Showing a message and rethrowing each depend on their own flag in the event.
        /// </summary>
        private void PdfWpfViewer_ExceptionThrow(object sender, ExceptionThrowArgs args)
        {
            ApplicationInsights.Telemetry.TrackException(args.Exception, SeverityLevel.Error, flow: ExceptionFlow.Unhandled, ("Control.Name", Name));
            if (args.ShowErrorMessage)
                MessageBox.Show(FindForm(), args.Exception.Message, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            if (args.Rethrow)
                throw args.Exception;
        }

        /// <summary>
        /// Moves focus to the WPF host element that contains the viewer.
        /// </summary>
        private void PdfWpfViewer_Focusing(object sender, EventArgs e)
        {
            pdfWpfElementHost.Focus();
        }

        private void PdfWpfViewer_IsBitmapScalingActiveChanged(object sender, EventArgs e)
        {
            // The new state arrives as the sender, not in e, and is saved in the preview settings.
            Program.Settings.Preview.IsBitmapScalingActive = (bool)sender;
        }

        private void PdfWpfViewer_IsSidebarVisibleChanged(object sender, EventArgs e)
        {
            if (_pdfViewControl == null) return;
            // Only the main-form preview saves the sidebar state, so other preview styles keep the
            // stored value.
            if (Style == PreviewControlStyle.MainFormPreview)
                Program.Settings.Preview.IsSidebarVisible = _pdfViewControl.IsSidebarVisible;
        }

        /// <summary>
        /// Updates the logical page text and the page box, the same as a document change but
        /// without page count, permission panel or search.
        /// </summary>
        private void PdfWpfViewer_PageNumberChanged(object sender, EventArgs e)
        {
            if (_pdfViewControl == null) return;
            var logicalPageNumberAndEnumerationType_ = _pdfViewControl.GetLogicalPageNumberFromCurrentPage();
            statusBar.Panels["PdfLogicalPageNumber"].Text = $"    ({Strings.PageAbbreviated} {(string.IsNullOrEmpty(logicalPageNumberAndEnumerationType_) ? '…'.ToString() : logicalPageNumberAndEnumerationType_)})";
            pdfPageNumberEditor.Text = _pdfViewControl.CurrentPage.ToString();
            pdfPageNumberEditor.SelectAll();
            pdfPageNumberEditor.SelectionCharOffset = -1;
        }

        private void PdfWpfViewer_SearchExecuted(object sender, EventArgs e)
        {
            // The search just run is kept in the main form, so a document opened later repeats it.
            var mainForm = GetParentMainForm();
            // Only a PdfSearchInfo sender is stored.
            if (mainForm != null && sender is PdfSearchInfo searchInfo)
                mainForm.LastPdfSearch = searchInfo;
        }

        /// <summary>
        /// Any selection change refreshes the toolbars.
        /// </summary>
        private void PdfWpfViewer_SelectionChanged(object sender, EventArgs e) => UpdateToolbars();

        private void PdfWpfViewer_ToolChanged(object sender, EventArgs e) => UpdateToolbarForPdf();

        /// <summary>
        /// A resize can change the zoom of a fit mode, so the caption is updated the same way.
        /// </summary>
        private void PdfWpfViewer_ViewerSizeChanged(object sender, EventArgs e) => PdfWpfViewer_ZoomChanged(sender, e);

        private void PdfWpfViewer_ZoomChanged(object sender, EventArgs e)
        {
            // Outside PDF preview the zoom caption is left unchanged.
            if (_pdfViewControl == null || ActivePreviewType != PreviewType.Pdf) return;
            // A fit mode computes its own zoom, so the caption reads the viewer's zoom back, e.g.
            // 1.234 as 123%.
            var eventsSuspended = _eventsSuspended;
            try
            {
                // The earlier flag value is restored in finally, so a suspension already set by a
                // caller stays in effect and an exception cannot leave the flag set.
                _eventsSuspended = true;
                // Convert.ToInt32 rounds half to even, so a zoom of 0.125 gives 12.5 and then 12.
                _currentZoom = Convert.ToInt32(_pdfViewControl.CurrentZoom * 100);
                zoomToolbar.Tools["ZoomValue"].SharedProps.Caption = _currentZoom + "%";
            }
            finally
            {
                _eventsSuspended = eventsSuspended;
            }
        }

        private async void PdfWpfViewer_PasswordValidatedSuccessfully(object sender, EventArgs e)
        {
            // Runs only for desktop-cloud projects with an active location.
            if (_activeLocation == null || (CurrentProjectType != ProjectType.DesktopCloud)) return;
            // The value returned by D1284302788628769 for the local file path is used as the
            // password below.
            var password = this.PdfViewControl.D1284302788628769(_activeUri.GetLocalPathSafe());
            if (!string.IsNullOrEmpty(password))
            {
                try
                {
                    // A failure to set it is tracked and swallowed, so the async void handler
                    // never throws.
                    await _activeLocation.SetPassword(password);
                }
                catch (Exception ignored)
                {
                    ApplicationInsights.Telemetry.TrackException(ignored);
                }
            }
        }

        #endregion
        #endregion
    }
}
