/*
 * Moves the PDF preview to the annotation behind a knowledge item or a task item. Each overload
 * finds the item's PDF entity link in the project and takes the annotation it targets. When that
 * annotation's location points to a remote attachment that is not yet cached, it starts caching
 * and awaits the caching task behind a progress dialog. It then shows the location in the preview
 * unless that location is already active as a PDF. Only after that does it ask the PDF view to go
 * to the link, so the jump runs against the loaded document.
 */
using PdfNet.Windows.Forms;
using ZenlaNia.Citavi.Shell.Dialogs;
using ZenlaNia.Citavi.Controls.Wpf;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using ZenlaNia.Resources;
using System;
using System.Linq;
using System.Net.Http;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows.Forms;
using ZenlaNia.Citavi.Metadata;

namespace ZenlaNia.Citavi.Shell.Controls.Preview
{
    public partial class PreviewControl : CitaviUserControl, IObserveChildControls
    {
        private delegate void DownloadInvoker(DownloadInfo downloadInfo);
        #region Public Methods

        /// <summary>
        /// Jumps the PDF preview to the passage linked to a knowledge item, caching a remote file
        /// first when needed. The link is the knowledge item's PDF annotation link.
        /// </summary>
        public async Task GoToAnnotation(KnowledgeItem knowledgeItem, Form owner)
        {
            if (PdfViewControl != null)
            {
                var linkKind = knowledgeItem.MirrorsReferencePropertyId;
                EntityLink link;
                switch (linkKind)
                {
                    case ReferencePropertyId.Quotations:
                        // First throws if the project holds no PDF knowledge-item link whose
                        // source is this item; the same query runs in every branch.
                        link = Project.EntityLinks.Where(l => l.Source == knowledgeItem && l.Indication == EntityLink.PdfKnowledgeItemIndication).First();
                        break;
                    case ReferencePropertyId.Notes:
                        link = Project.EntityLinks.Where(l => l.Source == knowledgeItem && l.Indication == EntityLink.PdfKnowledgeItemIndication).First();
                        break;
                    default:
                        link = Project.EntityLinks.Where(l => l.Source == knowledgeItem && l.Indication == EntityLink.PdfKnowledgeItemIndication).First();
                        break;
                }

                // The cast assumes the link target is an annotation; any other target type throws
                // here.
                var annotation = (Annotation)link.Target;

                // Refreshing first lets the availability check below see the current cache state
                // rather than a stale one.
                annotation.Location?.Address?.RefreshCachingStatus();

                if (annotation.Location?.Address?.LinkedResourceType == LinkedResourceType.AttachmentRemote && 
                    annotation.Location?.Address?.CachingStatus != CachingStatus.Available)
                {
                    // CacheAsync starts the download, and the task fetched next is what gets
                    // awaited, shown in a progress dialog owned by the given form; a null task
                    // skips the wait.
                    annotation.Location?.Address?.CacheAsync();
                    var task = annotation.Location?.Address?.GetCachingTask();
                    if (task is not null)
                    {
                        await GenericProgressDialog.RunTask(owner, task);
                    }
                }

                // The preview is reloaded only when a different location is active or the preview
                // is not a PDF, so an already shown document is kept.
                if (_activeLocation != annotation.Location || ActivePreviewType != PreviewType.Pdf)
                {
                    ShowLocationPreview(annotation.Location, PreviewBehaviour.SkipEntryPage);
                }


                // Runs after any caching and preview switch, so the link is resolved in the
                // document now shown.
                _pdfViewControl.GoToLink(link);
            }
        }

        /// <summary>
        /// Same flow as for knowledge items, through the task's PDF annotation link.
        /// </summary>
        public async Task GoToAnnotation(TaskItem taskItem, Form owner)
        {
            if (_pdfViewControl != null)
            {
                // Uses the task-item indication; First throws when no such link exists for this
                // task item.
                var link = Project.EntityLinks.Where(l => l.Source == taskItem && l.Indication == EntityLink.PdfTaskItemIndication).First();

                var annotation = (Annotation)link.Target;

                annotation.Location?.Address?.RefreshCachingStatus();

                if (annotation.Location?.Address?.LinkedResourceType == LinkedResourceType.AttachmentRemote && 
                    annotation.Location?.Address?.CachingStatus != CachingStatus.Available)
                {
                    // Same caching wait as in the knowledge-item overload.
                    annotation.Location?.Address?.CacheAsync();
                    var task = annotation.Location?.Address?.GetCachingTask();
                    if(task is not null)
                    {
                        await GenericProgressDialog.RunTask(owner, task);
                    }
                }

                if (_activeLocation != annotation.Location || ActivePreviewType != PreviewType.Pdf)
                {
                    ShowLocationPreview(annotation.Location, PreviewBehaviour.SkipEntryPage);
                }


                _pdfViewControl.GoToLink(link);
            }
        }
        #endregion
    }
}
