/*
 * Pastes entities from the application clipboard into whichever list or grid of the main form is
 * the paste target, cloning them into the current project and, for a cut, removing the originals
 * from their source project. PasteAsync stores the target in _activeControl, and
 * HandlePasteCommand branches on that field: references, quotations, locations or tasks of the
 * active reference, the knowledge organizer, or the task planner. Each branch follows the same
 * order. It reads the clipboard collection, finds the source project by SourceProjectKey and keeps
 * only items whose Id still exists there. It then applies the cut rules, adds clones while the
 * wait cursor shows and refresh is held back, and for a cut removes the originals.
 */
using ZenlaNia.Controls;
using ZenlaNia.Resources;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Settings;
using ZenlaNia.Collections;
using ZenlaNia.Drawing;
using ZenlaNia.Net;
using ZenlaNia.Security;
using ZenlaNia.WordProcessing;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Citavi.Shell.Controls;
using Infragistics.Win.UltraWinGrid;

namespace ZenlaNia.Citavi.Shell
{
  public partial class MainForm : ProjectShellForm, ISupportReferenceSelection
  {
    /// <summary>
    /// The list or grid that HandlePasteCommand pastes into.
    /// </summary>
    private Control _activeControl;

    /// <summary>
    /// Pastes the clipboard entities into <paramref name="target"/>.
    /// </summary>
    private Task PasteAsync(Control target)
    {
      // The field must be set before the call, because HandlePasteCommand reads it to choose its
      // branch.
      _activeControl = target;
      HandlePasteCommand();
      // HandlePasteCommand is async void, so it runs synchronously only up to its first await, and
      // the returned task is already complete by then.
      return Task.CompletedTask;
    }

    /// <summary>
    /// Dispatches on _activeControl; a target that matches none of the branches leaves the project
    /// unchanged.
    /// </summary>
    private async void HandlePasteCommand()
    {
      // A project resolved as read-only accepts no pastes at all.
      if (Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.Read)
        return;

      // Runs once per paste, before any branch clones entities.
      ClonePool.Reset();

      // Reference branch: pasting into the same project creates marked duplicates, while pasting
      // from another project copies or moves the references with their entity links.
      if (_activeControl == referenceEditorNavigationGrid)
      {
        var referencesToCopyToReferenceDetail = CitaviClipboard.GetEntityCollection<Reference>();

        var references = referencesToCopyToReferenceDetail.Item1.ToList();

        if (!references.Any())
          return;

        // Without a source key the origin of the clipboard references cannot be resolved, so
        // nothing is pasted.
        if (string.IsNullOrEmpty(references.First().Project.SourceProjectKey))
          return;

        var isPastedFromSameProject = references.First().Project.SourceProjectKey == Project.Key;

        // SingleOrDefault returns null when no open project has the key, and the paste then stops.
        var sourceProject = Program.Engine.Projects.SingleOrDefault(p => p.Key == references.First().Project.SourceProjectKey);
        if (sourceProject == null)
          return;

        // The join keeps the clipboard objects (r2) but drops any whose Id no longer exists in the
        // source, and orders them as the source lists them. Example: clipboard Ids {5, 9} with
        // only 9 left in the source gives [9].
        references = sourceProject.References.Join(references, r => r.Id, r2 => r2.Id, (r, r2) => r2).ToList();

        if (!references.Any())
          return;

        var isCut = referencesToCopyToReferenceDetail.IsCut;
        // A cut within the same project is ignored, because the references are already there; a
        // cut from another project needs DisplayCutWarnings to return true.
        if (isCut && (isPastedFromSameProject || !DisplayCutWarnings(sourceProject)))
          return;

        string message = Strings.PasteReferenceAsDuplicate_Smart.FormatSmart(references.Count);
        // Button2 makes Cancel the default, so pressing Enter does not create duplicates.
        if (isPastedFromSameProject && MessageBox.Show(this, message, ProductName, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) != DialogResult.OK)
          return;

        try
        {
          Cursor = Cursors.WaitCursor;
          this.BeginUpdate();

          // Clones the references together with the entity links they contain, so the links can be
          // added to the project alongside them.
          var (insertedReferences, entityLinksToInsert) = references.CloneCollectionAndContainedEntityLinks(Project, CitaviEntityCloneOptions.CopyPaste);

          if (isPastedFromSameProject)
          {
            // Example: title "Foo" becomes Strings.Duplicate + " Foo"; an empty title becomes
            // Strings.Duplicate alone.
            foreach (var reference in insertedReferences)
              reference.Title = string.IsNullOrEmpty(reference.Title) ? Strings.Duplicate : Strings.Duplicate + " " + reference.Title;
          }

          // References are added before the entity links that belong to them.
          Project.References.AddRange(insertedReferences);
          Project.EntityLinks.AddRange(entityLinksToInsert);

          if (isCut)
          {
            // Waits for the source project before touching its collections.
            await AwaitAttachingAsync(sourceProject);

            foreach (var reference in references)
            {
              // The clipboard objects are not the source instances, so each original is looked up
              // by Id before removal.
              var originalReference = sourceProject.References.FindId(reference.Id);
              sourceProject.References.Remove(originalReference);
            }
          }

          //Select inserted references
          if (insertedReferences.Count() == 1)
            ActiveReference = insertedReferences.First();
          else if (Project.References.Any(r => !insertedReferences.Contains(r)))
          {
            // With several pasted references among others in the project, the list is
            // filtered to the pasted set so they stay visible together.
            var filter = new ReferenceFilter(insertedReferences, ReferenceFilterTypeInternal.CopiedReferences);

            // ReplaceBy discards whatever reference filters were active. When every project
            // reference is a pasted one, no filter is set.
            ReferenceEditorFilterSet.Filters.ReplaceBy(new List<ReferenceFilter>() { filter });
          }
        }
        finally
        {
          // Runs on every exit from the try block, so EndUpdate and the default cursor are
          // restored even if cloning throws.
          this.EndUpdate();
          Cursor = Cursors.Default;
        }
      }
      else if (_activeControl == quotationSmartRepeater)
      {
        var quotationsToCopyToReferenceDetail = CitaviClipboard.GetEntityCollection<KnowledgeItem>();
        // Only quotations that belong to a reference are pasted here; items without a reference
        // are dropped.
        var knowledgeItems = quotationsToCopyToReferenceDetail.Item1.Where(k => k.Reference != null).ToList();

        if (!knowledgeItems.Any())
          return;

        var sourceProject = Program.Engine.Projects.SingleOrDefault(p => p.Key == knowledgeItems.First().Project.SourceProjectKey);
        if (sourceProject == null)
          return;

        knowledgeItems = sourceProject.AllKnowledgeItems.Join(knowledgeItems, k => k.Id, k2 => k2.Id, (k, k2) => k2).ToList();

        if (!knowledgeItems.Any())
          return;

        var isCut = quotationsToCopyToReferenceDetail.IsCut;
        // && binds tighter than ||. A cut is refused when the first quotation already belongs to
        // the active reference. A cut from another project also needs DisplayCutWarnings. A cut
        // from another reference in the same project goes ahead without a warning.
        if (isCut && (knowledgeItems.First().Reference.Id == ActiveReference.Id || sourceProject.Key != Project.Key && !DisplayCutWarnings(sourceProject)))
          return;

        try
        {
          Cursor = Cursors.WaitCursor;
          quotationSmartRepeater.SuspendRefresh();

          // Clones are attached to ActiveReference, whatever reference the originals belonged to.
          ActiveReference.Quotations.AddRange(knowledgeItems.CloneCollection(ActiveReference, CitaviEntityCloneOptions.CopyPaste));

          if (isCut)
          {
            await AwaitAttachingAsync(sourceProject);

            foreach (var knowledgeItem in knowledgeItems)
            {
              // Originals that can no longer be found are skipped.
              var originalKnowledgeItem = sourceProject?.AllKnowledgeItems?.FindId(knowledgeItem.Id);
              if (originalKnowledgeItem != null)
                originalKnowledgeItem.Reference.Quotations.Remove(originalKnowledgeItem);
            }
          }
        }
        finally
        {
          quotationSmartRepeater.ResumeRefresh();
          Cursor = Cursors.Default;
        }
      }
      else if (_activeControl == uriLocationsSmartRepeater || _activeControl == locationsSmartRepeater)
      {
        // Both location repeaters share this branch and paste into the same Locations collection.
        var locationsToCopyToReferenceDetail = CitaviClipboard.GetEntityCollection<Location>();
        var locations = locationsToCopyToReferenceDetail.Item1.ToList();

        if (!locations.Any())
          return;

        var sourceProject = Program.Engine.Projects.SingleOrDefault(p => p.Key == locations.First().Project.SourceProjectKey);
        if (sourceProject == null)
          return;

        locations = sourceProject.AllLocations.Join(locations, l => l.Id, l2 => l2.Id, (l, l2) => l2).ToList();

        if (!locations.Any())
          return;

        var isCut = locationsToCopyToReferenceDetail.IsCut;
        // Same cut rule as for quotations: refused when the first location's reference is the
        // active one, or when a warning from another project is declined.
        if (isCut && (locations.First().Reference.Id == ActiveReference.Id || sourceProject.Key != Project.Key && !DisplayCutWarnings(sourceProject)))
          return;

        try
        {
          Cursor = Cursors.WaitCursor;
          locationsSmartRepeater.SuspendRefresh();

          // The clones are attached to ActiveReference, not to the references the originals came
          // from.
          ActiveReference.Locations.AddRange(locations.CloneCollection(ActiveReference, CitaviEntityCloneOptions.CopyPaste));

          if (isCut)
          {
            await AwaitAttachingAsync(sourceProject);

            foreach (var location in locations)
            {
              var originalLocation = sourceProject?.AllLocations?.FindId(location.Id);
              // Originals that can no longer be found are skipped, so the loop finishes even when
              // some were already removed.
              if (originalLocation != null)
                originalLocation.Reference.Locations.Remove(originalLocation);
            }
          }
        }
        finally
        {
          locationsSmartRepeater.ResumeRefresh();
          Cursor = Cursors.Default;
        }
      }
      else if (_activeControl == tasksSmartRepeater)
      {
        var tasksToCopyToReferenceDetail = CitaviClipboard.GetEntityCollection<TaskItem>();
        // Tasks without a reference are not pasted into a reference's task list.
        var taskItems = tasksToCopyToReferenceDetail.Item1.Where(t => t.Reference != null).ToList();

        if (!taskItems.Any())
          return;

        var sourceProject = Program.Engine.Projects.SingleOrDefault(p => p.Key == taskItems.First().Project.SourceProjectKey);
        if (sourceProject == null)
          return;

        taskItems = sourceProject.AllTaskItems.Join(taskItems, t => t.Id, t2 => t2.Id, (t, t2) => t2).ToList();

        if (!taskItems.Any())
          return;

        var isCut = tasksToCopyToReferenceDetail.IsCut;
        // Same cut rule as for quotations and locations.
        if (isCut && (taskItems.First().Reference.Id == ActiveReference.Id || sourceProject.Key != Project.Key && !DisplayCutWarnings(sourceProject)))
          return;

        try
        {
          Cursor = Cursors.WaitCursor;
          this.BeginUpdate();

          // The clones are attached to ActiveReference.
          ActiveReference.Tasks.AddRange(taskItems.CloneCollection(ActiveReference, CitaviEntityCloneOptions.CopyPaste));

          if (isCut)
          {
            foreach (var taskItem in taskItems)
            {
              // Originals are found by Id, and missing ones are skipped.
              var originalTaskItem = sourceProject?.AllTaskItems?.FindId(taskItem.Id);
              if (originalTaskItem != null)
                originalTaskItem.Reference.Tasks.Remove(originalTaskItem);
            }
          }
        }
        finally
        {
          this.EndUpdate();
          Cursor = Cursors.Default;
        }
      }
      else if (_activeControl == knowledgeOrganizerGrid)
      {
        // Knowledge organizer branch: takes both quotations (with a reference) and thoughts
        // (without one).
        var knowledgeItemsToCopyToKnowledgeOrganizer = CitaviClipboard.GetEntityCollection<KnowledgeItem>();
        var knowledgeItems = knowledgeItemsToCopyToKnowledgeOrganizer.Item1.ToList();
        if (!knowledgeItems.Any())
          return;

        var sourceProject = Program.Engine.Projects.SingleOrDefault(p => p.Key == knowledgeItems.First().Project.SourceProjectKey);
        if (sourceProject == null)
          return;

        knowledgeItems = sourceProject.AllKnowledgeItems.Join(knowledgeItems, k => k.Id, k2 => k2.Id, (k, k2) => k2).ToList();

        if (!knowledgeItems.Any())
          return;

        var isCut = knowledgeItemsToCopyToKnowledgeOrganizer.IsCut;
        // Any cut within the same project is ignored here; a cut from another project needs
        // DisplayCutWarnings.
        if (isCut && (sourceProject.Key == Project.Key || !DisplayCutWarnings(sourceProject)))
          return;

        try
        {
          Cursor = Cursors.WaitCursor;

          // The filters are kept only if there is exactly one, of type Category or Keyword; that
          // filter is later applied to the pasted items. Example: a single Category filter
          // survives, while two filters or one of any other type are cleared.
          if (_knowledgeOrganizerFilterSet.Filters.Count != 1 || _knowledgeOrganizerFilterSet.Filters[0].FilterTypeInternal != KnowledgeItemFilterTypeInternal.Category && _knowledgeOrganizerFilterSet.Filters[0].FilterTypeInternal != KnowledgeItemFilterTypeInternal.Keyword)
          {
            _knowledgeOrganizerFilterSet.Filters.Clear();
          }

          knowledgeOrganizerGrid.BeginUpdate();

          // Both queries are lazy and read knowledgeItems again each time they are enumerated.
          IEnumerable<KnowledgeItem> referenceBoundKnowledgeItems = knowledgeItems.Where(knowledgeItem => knowledgeItem.Reference != null);
          IEnumerable<KnowledgeItem> thoughts = knowledgeItems.Where(knowledgeItem => knowledgeItem.Reference == null);

          var pastedItems = new List<KnowledgeItem>(knowledgeItems.Count);
          if (referenceBoundKnowledgeItems.Any())
          {
            // Cancelling the dialog returns from inside try, so the finally block still ends the
            // grid update and resets the cursor.
            var chosenReferences = ProjectShell.ShowChooseReferenceDialog(this, ChooseReferenceContext.AssignPastedQuotationsToReference);
            if (chosenReferences == null || !chosenReferences.Any())
              return;

            if (_knowledgeOrganizerFilterSet.Filters.Count == 1)
            {
              switch (_knowledgeOrganizerFilterSet.Filters[0].FilterTypeInternal)
              {
                case KnowledgeItemFilterTypeInternal.Category:
                  // The filter's category is added to the clipboard items before they are cloned
                  // below.
                  foreach (KnowledgeItem quotation in referenceBoundKnowledgeItems)
                    quotation.Categories.Add(_knowledgeOrganizerFilterSet.Filters[0].Category);
                  break;
                case KnowledgeItemFilterTypeInternal.Keyword:
                  foreach (KnowledgeItem quotation in referenceBoundKnowledgeItems)
                    quotation.Keywords.Add(_knowledgeOrganizerFilterSet.Filters[0].Keyword);
                  break;
              }
            }

            //Add pasted items to chosen reference
            pastedItems.AddRange(chosenReferences.First().Quotations.AddRange(referenceBoundKnowledgeItems.CloneCollection(chosenReferences.First(), CitaviEntityCloneOptions.CopyPaste)));

            if (isCut)
            {
              await AwaitAttachingAsync(sourceProject);

              foreach (var knowledgeItem in referenceBoundKnowledgeItems)
              {
                // There is no null check here: the original is expected to exist in the source
                // project.
                var originalKnowledgeItem = sourceProject.AllKnowledgeItems.FindId(knowledgeItem.Id);
                originalKnowledgeItem.Reference.Quotations.Remove(originalKnowledgeItem);
              }
            }
          }

          if (thoughts.Any())
          {
            if (_knowledgeOrganizerFilterSet.Filters.Count == 1)
            {
              switch (_knowledgeOrganizerFilterSet.Filters[0].FilterTypeInternal)
              {
                case KnowledgeItemFilterTypeInternal.Category:
                  foreach (KnowledgeItem thought in thoughts)
                  {
                    // A file-type thought gets the filter's category as its only category, while
                    // other thoughts keep theirs and gain it.
                    if (thought.KnowledgeItemType == KnowledgeItemType.File)
                      thought.Categories.ReplaceBy(new List<Category>() { _knowledgeOrganizerFilterSet.Filters[0].Category });
                    else
                      thought.Categories.Add(_knowledgeOrganizerFilterSet.Filters[0].Category);
                  }
                  break;
                case KnowledgeItemFilterTypeInternal.Keyword:
                  foreach (KnowledgeItem thought in thoughts)
                  {
                    if (thought.KnowledgeItemType == KnowledgeItemType.File)
                      thought.Keywords.ReplaceBy(new List<Keyword>() { _knowledgeOrganizerFilterSet.Filters[0].Keyword });
                    else
                      thought.Keywords.Add(_knowledgeOrganizerFilterSet.Filters[0].Keyword);
                  }
                  break;
              }
            }

            // Thoughts are cloned at project level, without the CopyPaste option passed elsewhere.
            pastedItems.AddRange(Project.Thoughts.AddRange(thoughts.CloneCollection(Project)));

            if (isCut)
            {
              await AwaitAttachingAsync(sourceProject);

              foreach (var knowledgeItem in thoughts)
              {
                var originalKnowledgeItem = sourceProject.AllKnowledgeItems.FindId(knowledgeItem.Id);
                // Thoughts are removed from the source project's Thoughts, not from a reference.
                sourceProject.Thoughts.Remove(originalKnowledgeItem);
              }
            }
          }

          // Selects the first pasted item, which is a quotation if any were pasted and a thought
          // otherwise.
          knowledgeOrganizerGrid.ActivateAndSelectRowWithListObject<KnowledgeItem, KnowledgeOrganizerDisplayItem>(pastedItems[0]);
        }
        finally
        {
          knowledgeOrganizerGrid.EndUpdate();
          Cursor = Cursors.Default;
        }
      }
      else if (_activeControl == taskPlannerGrid)
      {
        var taskitemsToCopy = CitaviClipboard.GetEntityCollection<TaskItem>();
        var taskItems = taskitemsToCopy.Item1.ToList();
        if (!taskItems.Any())
          return;

        var sourceProject = Program.Engine.Projects.SingleOrDefault(p => p.Key == taskItems.First().Project.SourceProjectKey);
        if (sourceProject == null)
          return;

        taskItems = sourceProject.AllTaskItems.Join(taskItems, t => t.Id, t2 => t2.Id, (t, t2) => t2).ToList();

        if (!taskItems.Any())
          return;

        var isCut = taskitemsToCopy.IsCut;
        // As in the knowledge organizer, a cut within the same project is ignored.
        if (isCut && (sourceProject.Key == Project.Key || !DisplayCutWarnings(sourceProject)))
          return;

        // Cancels a cell edit in progress, so its pending value is dropped before rows are added.
        if (taskPlannerGrid.ActiveCell != null && taskPlannerGrid.ActiveCell.IsInEditMode) taskPlannerGrid.ActiveCell.CancelUpdate();

        try
        {
          var pastedItems = new List<TaskItem>(taskItems.Count);

          Cursor = Cursors.WaitCursor;
          taskPlannerGrid.BeginUpdate();

          // Get items with references
          IEnumerable<TaskItem> referenceBoundTaskItems = taskItems.Where(taskItem => taskItem.Reference != null);

          // Get items without references
          IEnumerable<TaskItem> thoughts = taskItems.Where(taskItem => taskItem.Reference == null);

          if (referenceBoundTaskItems.Any())
          {
            // Returning here on cancel still runs the finally block.
            var chosenReferences = ProjectShell.ShowChooseReferenceDialog(this, ChooseReferenceContext.AssignPastedTasksToReference);
            if (chosenReferences == null || !chosenReferences.Any())
              return;

            // Each chosen reference gets its own clone of every task. Example: three tasks and two
            // references give six pasted tasks.
            foreach (var reference in chosenReferences)
              pastedItems.AddRange(reference.Tasks.AddRange(referenceBoundTaskItems.CloneCollection(reference, CitaviEntityCloneOptions.CopyPaste)));

            // Remove items from source project
            if (isCut)
            {
              foreach (var taskItem in referenceBoundTaskItems)
              {
                var originalTaskItem = sourceProject.AllTaskItems.FindId(taskItem.Id);
                // The original is removed from its own reference's task list, with no null check.
                originalTaskItem.Reference.Tasks.Remove(originalTaskItem);
              }
            }
          }

          if (thoughts.Any())
          {
            // Tasks without a reference become project-level tasks.
            pastedItems.AddRange(Project.Tasks.AddRange(thoughts.CloneCollection(Project, CitaviEntityCloneOptions.CopyPaste)));

            // Remove items from source project
            if (isCut)
            {
              foreach (var taskItem in thoughts)
              {
                var originalTaskItem = sourceProject.AllTaskItems.FindId(taskItem.Id);
                // Project-level originals are removed from the source project's Tasks.
                sourceProject.Tasks.Remove(originalTaskItem);
              }
            }
          }

          // Try to find the index of our pasted items
          if (pastedItems.Any())
          {
            // Clear sorted columns before sorting so the order is consistent with what our filters OrderByFunc expects
            taskPlannerGrid.DisplayLayout.Bands[0].SortedColumns.Clear();
            // The backing list is sorted so that list indexes match the row order the filter
            // expects.
            TaskPlannerTaskItems.Sort(TaskItem.TaskSorter.Compare);
            // The rows are refreshed after sorting so that row lookups by list index match the new
            // order.
            taskPlannerGrid.Rows.Refresh(RefreshRow.FireInitializeRow);
            
            var rowsToSelect = new List<UltraGridRow>(pastedItems.Count);
            foreach (var pastedItem in pastedItems)
            {
              // Pasted items not found in the planner list, for example when hidden by a filter,
              // get no row.
              var index = TaskPlannerTaskItems.IndexOf(pastedItem);
              if (index == -1)
                continue;

              // Rows are found by list index, which relies on the sort done above.
              var rowForPastedItem = taskPlannerGrid.Rows.GetRowWithListIndex(index);
              if (rowForPastedItem == null)
                continue;

              rowsToSelect.Add(rowForPastedItem);
            }

            // Try to select the first row
            if (!rowsToSelect.Any())
              return;

            // The selection is replaced, so only the pasted rows stay selected.
            taskPlannerGrid.Selected.Rows.Clear();
            taskPlannerGrid.Selected.Rows.AddRange(rowsToSelect.ToArray());
            // The active row becomes the grid's first row, which need not be a pasted one, and the
            // view scrolls to the top.
            taskPlannerGrid.ActiveRow = taskPlannerGrid.Rows[0];
            taskPlannerGrid.ActiveRowScrollRegion.Scroll(RowScrollAction.DataRowHome);
          }
        }
        finally
        {
          // Pairs with BeginUpdate above, including on the early returns.
          taskPlannerGrid.EndUpdate();
          Cursor = Cursors.Default;
        }
      }
    }
  }
}
