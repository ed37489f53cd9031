using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using ZenlaNia.Collections;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Shell
{
	public partial class MainForm
	{
		#region Selections used by PerformCommand

		private Reference[] SelectedReferences => GetSelectedReferences().ToArray();
		private KnowledgeItem[] SelectedReferenceEditorQuotations => GetSelectedQuotations().ToArray();
		private Location[] SelectedReferenceEditorLocations => GetSelectedLocations().ToArray();
		private Location[] SelectedReferenceEditorUriLocations => GetSelectedElectronicLocations().ToArray();
		private TaskItem[] SelectedReferenceEditorTaskItems => GetSelectedReferenceTasks().ToArray();
		private EntityLink[] SelectedReferenceEditorSourceEntityLinks => GetSelectedSourceEntityLinks().ToArray();
		private EntityLink[] SelectedReferenceEditorTargetEntityLinks => GetSelectedTargetEntityLinks().ToArray();

		#endregion

		#region Full screen preview

		/// <summary>
		/// Another visible full screen preview window of this project, which then receives the
		/// commands; null when none is open.
		/// </summary>
		private MainForm PreviewForm => ProjectShell?._previewFullScreenForms.FirstOrDefault(form => form != this && form.Visible);

		private bool _isPreviewFullScreenFormOpen => PreviewForm != null;

		/// <summary>
		/// Runs a toolbar command by its key, as a click on the tool would.
		/// </summary>
		internal void ExecuteCommand(string key) => PerformCommand(key, null, null, null);

		#endregion

		#region Commands

		/// <summary>
		/// Applies the filter set again, as a change of its filters would; with
		/// <paramref name="clearSelectionStates"/> the selection of the list is cleared first. The
		/// reference list has no collection groups here, so their expand states stay as they are.
		/// </summary>
		private Task ChangeCurrentFilterSettingsAsync(ReferenceFilterSet filterSet, bool clearSelectionStates = false, bool clearCollectionGroupsExpandStates = false)
		{
			if (clearSelectionStates) referenceEditorNavigationGrid.Selected.Rows.Clear();
			referenceEditorFilters_CollectionChanged(filterSet.Filters, CollectionChangedEventArgs<ReferenceFilter>.Reset());
			return Task.CompletedTask;
		}

		/// <summary>
		/// Applies the knowledge organizer filter set again, as a change of its filters would.
		/// </summary>
		private Task ChangeCurrentFilterSettingsAsync(KnowledgeItemFilterSet filterSet)
		{
			knowledgeOrganizerFilters_CollectionChanged(filterSet.Filters, CollectionChangedEventArgs<KnowledgeItemFilter>.Reset());
			return Task.CompletedTask;
		}

		private void EditKnowledgeItem(KnowledgeItem knowledgeItem)
		{
			if (knowledgeItem != null) ProjectShell.ShowKnowledgeItemFormForExistingItem(this, knowledgeItem);
		}

		/// <summary>
		/// Opens the first of the locations in the location window; the electronic locations of
		/// the reference when none are given.
		/// </summary>
		private void OpenReferenceUriLocationDetailsWindow(Location[] locations = null)
		{
			locations ??= SelectedReferenceEditorUriLocations;
			if (locations.Length != 0) ProjectShell.ShowLocationForm(this, locations[0]);
		}

		private void OpenReferenceLocationDetailsWindow(Location[] locations) => OpenReferenceUriLocationDetailsWindow(locations);

		private void OpenReferenceQuotationDetailsWindow(KnowledgeItem[] quotations)
		{
			if (quotations.Length != 0) ProjectShell.ShowKnowledgeItemFormForExistingItem(this, quotations[0]);
		}

		private void OpenTutorial(string url) => Program.StartProcessSafe(this, url);

		private void OpenUserVideos(string url) => Program.StartProcessSafe(this, url);

		/// <summary>
		/// Adds a copy of each reference to the project, its title prefixed with the duplicate
		/// text, together with the entity links it contains.
		/// </summary>
		private void CreateDuplicates(Reference[] references)
		{
			if (references.Length == 0) return;
			var (duplicates, entityLinks) = references.CloneCollectionAndContainedEntityLinks(Project, CitaviEntityCloneOptions.CopyPaste);
			foreach (var duplicate in duplicates)
				duplicate.Title = string.IsNullOrEmpty(duplicate.Title) ? Strings.Duplicate : Strings.Duplicate + " " + duplicate.Title;
			Project.References.AddRange(duplicates);
			Project.EntityLinks.AddRange(entityLinks);
		}

		#endregion

		#region Quick filters

		/// <summary>
		/// Quick filters of the reference list; SetAllNormal shows all references.
		/// </summary>
		private enum ReferenceEditorFilter
		{
			SetAllNormal,
			SetMarkedToTag,
			SetMarkedToPin,
			SetNoAttachmentFile,
			SetReferencesWithNoCitationsSet
		}

		private void SetReferenceEditorFilter(ReferenceEditorFilter filter)
		{
			switch (filter)
			{
				case ReferenceEditorFilter.SetAllNormal:
					_referenceEditorFilterSet.Filters.Clear();
					break;
				case ReferenceEditorFilter.SetMarkedToTag:
					_referenceEditorFilterSet.Filters.ReplaceBy(new[] { new ReferenceFilter(ReferenceFilterType.Label1) });
					break;
				case ReferenceEditorFilter.SetMarkedToPin:
					_referenceEditorFilterSet.Filters.ReplaceBy(new[] { new ReferenceFilter(ReferenceFilterType.Label2) });
					break;
				case ReferenceEditorFilter.SetNoAttachmentFile:
					// References without any file location, local or online.
					var withoutFile = Project.References.Where(reference => !reference.Locations.Any(location => location.LocationType == LocationType.ElectronicAddress));
					_referenceEditorFilterSet.Filters.ReplaceBy(new[] { new ReferenceFilter(withoutFile, Strings.ReferenceEditorFilter_NoAttachmentFile) });
					break;
				case ReferenceEditorFilter.SetReferencesWithNoCitationsSet:
					// References that no knowledge item quotes.
					var notQuoted = Project.References.Where(reference => !reference.Quotations.Any());
					_referenceEditorFilterSet.Filters.ReplaceBy(new[] { new ReferenceFilter(notQuoted, Strings.ReferenceEditorFilter_NoQuotations) });
					break;
			}
		}

		/// <summary>
		/// Quick filters of the knowledge organizer; SetAllNormal shows all knowledge items.
		/// </summary>
		private enum KnowledgeOrganizerFilter
		{
			SetAllNormal,
			SetHighlighted,
			SetMarkedForDelete
		}

		private void SetKnowledgeOrganizerFilter(KnowledgeOrganizerFilter filter)
		{
			switch (filter)
			{
				case KnowledgeOrganizerFilter.SetAllNormal:
					_knowledgeOrganizerFilterSet.Filters.Clear();
					break;
				case KnowledgeOrganizerFilter.SetHighlighted:
					_knowledgeOrganizerFilterSet.Filters.ReplaceBy(new[] { new KnowledgeItemFilter(QuotationType.Highlight) });
					break;
				case KnowledgeOrganizerFilter.SetMarkedForDelete:
					// The knowledge items marked in the list, so they can be looked over before they
					// are deleted.
					var marked = GetSelectedKnowledgeItems();
					if (marked.Count != 0) _knowledgeOrganizerFilterSet.Filters.ReplaceBy(new[] { new KnowledgeItemFilter(marked, Strings.KnowledgeOrganizerFilter_MarkedForDelete) });
					break;
			}
		}

		#endregion
	}
}
