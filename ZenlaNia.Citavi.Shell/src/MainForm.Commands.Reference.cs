using System.Linq;
using System.Threading.Tasks;

namespace ZenlaNia.Citavi.Shell
{
	public partial class MainForm
	{
		#region Reference commands used by PerformCommand

		/// <summary>
		/// Links the selected references of the list with one another: the first selected
		/// reference becomes the source of a "ReferenceLink" to each of the others. Pairs already
		/// linked in either direction are skipped.
		/// </summary>
		private void GenerateLinksForSelectedReferencesInList()
		{
			var references = SelectedReferences;
			if (references.Length < 2) return;

			var source = references[0];
			foreach (var target in references.Skip(1))
			{
				if (Project.EntityLinks.Any(link => (link.Source == source && link.Target == target) || (link.Source == target && link.Target == source))) continue;
				Project.EntityLinks.Add(source, target, "ReferenceLink");
			}
		}

		/// <summary>
		/// Merges the other references into the first one, which keeps its data and takes over
		/// what the others add, then deletes the others. Events stay suspended until the caller
		/// resumes them. False when fewer than two references are given.
		/// </summary>
		private bool ExecuteMergeReferences(Reference[] references)
		{
			if (references.Length < 2) return false;

			EventsSuspended = true;
			var target = references[0];
			var others = references.Skip(1).ToList();
			foreach (var reference in others) target.MergeReference(reference, false);
			others.DeleteFromProject(this, showInitialMessageBox: false);
			ActiveReference = target;
			return true;
		}

		/// <summary>
		/// Shows the references marked with the first label and the overview tab with the
		/// details of the active one.
		/// </summary>
		private void ShowDetailsForItemsMarkedForTest()
		{
			SetReferenceEditorFilter(ReferenceEditorFilter.SetMarkedToTag);
			ActiveWorkspace = MainFormWorkspace.ReferenceEditor;
			ActiveReferenceEditorTabPage = MainFormReferencesTabPage.Overview;
		}

		/// <summary>
		/// Shows paper suggestions: the AI assistant is opened in recommendation mode, where the
		/// search runs without query text.
		/// </summary>
		private void ExecuteCommandCreationSuggestions()
		{
			recommendationEntry = true;
			ActiveWorkspace = MainFormWorkspace.AiAssistant;
			if (ActiveWorkspace == MainFormWorkspace.AiAssistant) ExecuteSearchIfRecommendationEntry();
			else recommendationEntry = false;
		}

		/// <summary>
		/// Reference list with authors or editors and title only.
		/// </summary>
		private void ShowListViewSimpleTemplate() => SetReferenceEditorNavigationGridColumns(false);

		/// <summary>
		/// Reference list with all columns; the key columns follow the BibTeX and citation key
		/// settings.
		/// </summary>
		private void ShowListViewDetailedTemplate() => SetReferenceEditorNavigationGridColumns(true);

		private void SetReferenceEditorNavigationGridColumns(bool detailed)
		{
			var columns = referenceEditorNavigationGrid.DisplayLayout.Bands[0].Columns;
			columns[nameof(ReferenceNavigationGridDisplayItem.YearAndReferenceType)].Hidden = !detailed;
			columns[nameof(ReferenceNavigationGridDisplayItem.BibTeXKey)].Hidden = !detailed || !Program.Engine.Settings.BibTeXCitationKey.IsTeXEnabled;
			columns[nameof(ReferenceNavigationGridDisplayItem.CitationKey)].Hidden = !detailed || !Program.Engine.Settings.BibTeXCitationKey.IsCitationKeyEnabled;
		}

		/// <summary>
		/// Shows the first of the references in the reference editor on the given tab, with the
		/// editor pane expanded. False when no reference is given.
		/// </summary>
		private Task<bool> OpenReferenceDetailWindowAsync(Reference[] references, MainFormReferencesTabPage tabPage)
		{
			if (references.Length == 0) return Task.FromResult(false);

			ActiveWorkspace = MainFormWorkspace.ReferenceEditor;
			IsCenterPaneCollapsed = false;
			if (ActiveReference != references[0]) ActiveReference = references[0];
			ActiveReferenceEditorTabPage = tabPage;
			return Task.FromResult(true);
		}

		/// <summary>
		/// Shows the reference of the active knowledge item (knowledge organizer) or of the first
		/// selected task (task planner) in the reference editor.
		/// </summary>
		private Task HandleMoveToReferenceEditorOrLinkOrPreview(string key)
		{
			Reference reference = null;
			switch (ActiveWorkspace)
			{
				case MainFormWorkspace.KnowledgeOrganizer:
					reference = ActiveKnowledgeItem?.Reference;
					break;
				case MainFormWorkspace.TaskPlanner:
					reference = GetSelectedTaskItems().FirstOrDefault()?.Reference;
					break;
			}

			if (reference != null) ProjectShell.ShowCitaviEntity(reference);
			return Task.CompletedTask;
		}

		/// <summary>
		/// Filters the reference list to the references sharing the location: its library, or
		/// else its address.
		/// </summary>
		private void ShowRelatedReferences(Location location)
		{
			if (location == null) return;

			ReferenceFilter filter;
			if (location.Library != null)
			{
				filter = new ReferenceFilter(location.Library);
			}
			else
			{
				var address = location.Address?.OriginalString;
				if (string.IsNullOrEmpty(address)) return;
				var references = Project.References.Where(reference => reference.Locations.Any(item => item.Address?.OriginalString == address)).ToList();
				filter = new ReferenceFilter(references, location.ToString());
			}

			_referenceEditorFilterSet.Filters.ReplaceBy(new[] { filter });
		}

		#endregion
	}
}
