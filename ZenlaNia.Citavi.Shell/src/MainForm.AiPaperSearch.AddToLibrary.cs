using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Infragistics.Win.UltraWinEditors;
using ZenlaNia.AI.Desktop.Forms.AiSearch;
using ZenlaNia.AI.Paper;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Citavi.DataExchange;
using ZenlaNia.Citavi.DataExchange.Identifiers;
using ZenlaNia.Citavi.Locations;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Shell.Ribbons;
using ZenlaNia.Citavi.Shell.Ribbons.Filtering;
using ZenlaNia.Citavi.Shell.Ribbons.ReferenceHelper;
using ZenlaNia.Citavi.Shell.Services;
using ZenlaNia.Citavi.Shell.Widgets;
using ZenlaNia.PdfHost.Windows.Forms;
using ZenlaNia.Resources;
using Application = ZenlaNia.Shell.Application;
using GenericProgressDialog = ZenlaNia.Citavi.Controls.GenericProgressDialog;

namespace ZenlaNia.Citavi.Shell
{
    public partial class MainForm
    {
        #region AI/Paper Tool Cards

        /// <summary>
        /// Expands the selected card to four times the collapsed height of 72 and collapses every
        /// other card.
        /// </summary>
        private void SelectAiPaperSearchResult(Panel card, Reference backingReference)
        {
            foreach (Panel pnl in _toolCardsPanel.Controls)
            {
                pnl.BackColor = Color.White;
                pnl.Height = 72;
            }
            card.BackColor = Color.Gainsboro;
            card.Height = 72 * 4;

            if (contentDetailsHost.ReferenceEditor.PdfViewer != null)
            {
                // The preview opens only when the first location's file exists on disk.
                if (backingReference.Locations.Count > 0 && File.Exists(backingReference.Locations[0].TargetPath.Current))
                {
                    contentDetailsHost.ReferenceEditor.PdfViewer.Open(backingReference.Locations[0].TargetPath.Current);
                    Application.RibbonService.RequestRibbon(Ribbons.RibbonIdentifiers.AiSearchToolCardsRibbon);
                }
            }
        }

        private void PreviewAiPaperSearchPdfLocation(Panel card, Reference backingReference)
        {
            SelectAiPaperSearchResult(card, backingReference);
            _rightTabControl.SelectNextVisibleWidget(WidgetNames.ReadingWidget);
        }

        #endregion

        #region Add to Library (AI/Paper)

        /// <summary>
        /// Adds the checked AI search results to the project, then clears the cards and returns to
        /// the reference tools ribbon.
        /// </summary>
        private async void _addSelectedAiPaperSearchResultsToProject()
        {
            // Collect the checked AI search results
            var checkedItems = _aiPaperSearchForm.AiSearchSourceEditor.Items
                .Where(i => i.IsChecked)
                .ToList();

            // With nothing checked, no progress dialog is shown.
            if (checkedItems.Count == 0)
                return;

            // Prepare local copies of data we need after awaiting
            var project = Project;
            var contentDetailsView = contentDetailsHost;

            // Get the form window for dialog parent
            var formWindow = ((Form)CitaviForms.MainForm).FindForm() as Form;

            // Run the insertion operation without blocking the UI thread
            var insertedReferences = await GenericProgressDialog.RunTask(
                formWindow,
                InsertedAiPaperReferences,
                checkedItems,
                Strings.MainForm_AddSelectedAiPaperSearchResultsToProject);

            // If nothing was inserted, exit early
            if (insertedReferences == null || insertedReferences.Count == 0)
                return;

            // Update UI-dependent state after successful insert
            SelectedReference = insertedReferences;
            _toolCardsPanel.Controls.Clear();
            // As in SelectAiPaperSearchResult, the PDF viewer may be absent, so it is closed only
            // when it exists.
            contentDetailsView.ReferenceEditor.PdfViewer?.Close();
            Application.RibbonService.RequestRibbon(RibbonIdentifiers.ReferenceToolsRibbon);
            Focus();
        }

        /// <summary>
        /// Inserts the checked AI/Paper search items into the project and selects the inserted references.
        /// Also assigns the results PDF stored in AppDataCacheDirectory/AiResults (named by SharedKey) to each inserted reference.
        /// </summary>
        private async Task<List<Reference>> InsertedAiPaperReferences(IEnumerable<AiSearchSourceItem<Reference>> items)
        {
            // Defensive: convert to list once
            var checkedItems = (items ?? Enumerable.Empty<AiSearchSourceItem<Reference>>()).ToList();
            // An empty or null input returns an empty list rather than null.
            if (checkedItems.Count == 0)
                return new List<Reference>();

            // Build list of checked backing references
            var newReferences = checkedItems.Select(i => i.BackingObject).ToList();

            // Build lookup by SharedKey for assigning the results PDF later
            var refBySharedKey = newReferences
                .Where(r => r != null && !string.IsNullOrEmpty(r.SharedKey))
                .GroupBy(r => r.SharedKey, StringComparer.OrdinalIgnoreCase)
                .Select(g => g.First())
                .ToDictionary(r => r.SharedKey!, r => r, StringComparer.OrdinalIgnoreCase);

            // Synchronously insert in main UI collection
            var insertedReferences = Project.References.Insert(newReferences);

            // Populate titles before evaluating the reuse branch so that
            // first-time additions see a fully-populated Title and are not treated as reused.
            foreach (var insertedReference in insertedReferences)
            {
                await insertedReference.CompleteTitleDataAsync();
            }

            // Detect identical references after insert (reused ones)
            var analysis = await Project.DetectIdenticalAndSimilarReferencesAsync(insertedReferences);
            var identicalRefs = analysis.Item1?.ToList();
            // The last identical pair serves only as a flag that any identical match was found.
            var identicalReference = identicalRefs is not null && identicalRefs.Any() ? identicalRefs.Last().Item1 : null;

            // Any checked reference that is not among the inserted ones was reused.
            var insertedReferencesBeforeIdentification = newReferences.Where(reference => !insertedReferences.Contains(reference));

            foreach (var reference in insertedReferencesBeforeIdentification)
            {
                // Item2 is matched against the checked reference by Id, and Item1 is the existing
                // project reference it is replaced by.
                var identcalReference = identicalRefs?.FirstOrDefault(e => e.Item2?.Id == reference.Id)?.Item1 ?? null;
                if (identcalReference is not null)
                {
                    foreach (var checkedItem in checkedItems)
                    {
                        if (checkedItem.BackingObject?.Id == reference.Id)
                        {
                            // The checked item is pointed at the existing reference so that later
                            // lookups resolve to the project copy.
                            checkedItem.ProjectReference = identcalReference;
                            break;
                        }
                    }
                    reference.ReUse(identcalReference);
                }
            }

            // Assign AssociatedFilePath pointing to AI Results PDF for each inserted or reused reference
            try
            {
                // Map inserted references by SharedKey for easy lookup
                var insertedRefBySharedKey = new Dictionary<string, Reference>(StringComparer.OrdinalIgnoreCase);
                // The last reference wins when two inserted ones share a SharedKey, compared
                // without regard to case.
                foreach (var r in insertedReferences)
                    if (!string.IsNullOrEmpty(r.SharedKey))
                        insertedRefBySharedKey[r.SharedKey!] = r;

                // For each checked item, try to resolve the project reference either from insertedReferences or from identical identified
                foreach (var checkedItem in checkedItems)
                {
                    var sharedKey = checkedItem.BackingObject?.SharedKey;
                    Reference projectRef = null;

                    // Determine the project reference from insertedReferences
                    if (!string.IsNullOrEmpty(sharedKey) && insertedRefBySharedKey.TryGetValue(sharedKey!, out var inserted))
                    {
                        projectRef = inserted;
                    }
                    else if (identicalReference is not null)
                    {
                        // Identifying the inserted reference in identicalRefs via SharedKey
                        var sameItem = identicalRefs.FirstOrDefault(e => e?.Item2?.SharedKey != null && e.Item2.SharedKey == sharedKey);
                        if (sameItem is not null)
                            projectRef = sameItem.Item1;
                    }

                    if (projectRef is null)
                        continue;

                    // Location data is evaluated first when the reference has no locations yet.
                    if (!projectRef.Locations.Any())
                        await projectRef.EnsureEvaluationAsync(EvaluateLocationTitleData.Instance);
                    // Derive from checked item's assigned file path (if present)
                    if (checkedItem.SourceItem is AiPaperSearchResult paperResult && !string.IsNullOrEmpty(paperResult.AssociatedFilePath.Current) && File.Exists(paperResult.AssociatedFilePath.Current))
                    {
                        if (ZenlaNia.ApplicationInsights.Configuration.Configuration.Current.DebugMode)
                        {
                            Telemetry.TrackTrace(
                                $"InsertedAiPaperReferences",
                                SeverityLevel.Information,
                                ("[checked-item] Associated PDF file", paperResult.AssociatedFilePath.Current),
                                ("[checked-item] SharedKey", checkedItem.BackingObject.SharedKey),
                                ("Associated PDF file", paperResult.AssociatedFilePath.Current),
                                ("resultsShareKey", sharedKey));
                        }
                        AssignResultsPdfToReference(projectRef, paperResult.AssociatedFilePath.Current);
                    }
                }
            }
            catch (Exception ex)
            {
                Telemetry.TrackException(ex,
                    ("Method", nameof(InsertedAiPaperReferences)));
            }

            // Return the inserted references
            return insertedReferences;
        }

        /// <summary>
        /// Points the main location at the results PDF, or creates a location from it when there is
        /// none.
        /// </summary>
        private void AssignResultsPdfToReference(Reference reference, string pdfPath)
        {
            // Null reference, empty path or a missing file leave the reference unchanged.
            if (reference == null || string.IsNullOrEmpty(pdfPath) || !File.Exists(pdfPath))
                return;

            if (ZenlaNia.ApplicationInsights.Configuration.Configuration.Current.DebugMode)
            {
                Telemetry.TrackTrace("AssignResultsPdfToReference", SeverityLevel.Information,
                    ("Method", nameof(AssignResultsPdfToReference)),
                    ("Source PDF path", pdfPath),
                    ("Test Location count", reference.Locations.Count.ToString()));
            }
            var mainLocation = reference.Locations.MainLocation;
            if (mainLocation is not null)
            {
                // The history entry keeps the old attachment path, so it is written before the
                // path is replaced.
                mainLocation.Master.History.AddRange([
                    $"{DateTime.Now.ToString("G")} {Telemetry.FormatString(Strings.Logging_HistoryEntry_AttachmentReplacedBy,mainLocation.AttachmentFilePath.Current, pdfPath)}",
                ]);

                // The previous target file is deleted from disk before the attachment path
                // changes.
                if (File.Exists(mainLocation.TargetPath.Current))
                    File.Delete(mainLocation.TargetPath.Current);

                mainLocation.AttachmentFilePath.Set(pdfPath, false);
                reference.NotifyPropertyChanged(nameof(Reference.Locations), reference.Locations);
            }
            else
            {
                // Where main location does not exist, create a new one from the file
                var loc = new Location(reference, pdfPath);
                reference.Locations.Add(loc);
                // mark this change into the log
                loc.Master.History.AddRange([
                    $"{DateTime.Now.ToString("G")} {Telemetry.FormatString(Strings.Logging_HistoryEntry_AttachmentAddedByUser, pdfPath)}"
                ]);
                reference.NotifyPropertyChanged(nameof(Reference.Locations), reference.Locations);
            }
            reference.NotifyPropertyChanged(nameof(Reference.Locations), reference.Locations);
        }

        #endregion

        private void UnselectToolCards()
        {
            foreach (Panel pnl in _toolCardsPanel.Controls)
            {
                pnl.BackColor = Color.White;
                pnl.Height = 72;
            }
        }
    }
}
