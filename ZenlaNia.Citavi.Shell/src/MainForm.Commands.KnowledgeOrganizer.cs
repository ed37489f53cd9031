using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Infragistics.Win.UltraWinToolbars;

namespace ZenlaNia.Citavi.Shell
{
	// The knowledge organizer and linking commands of PerformCommand.
	public partial class MainForm
	{
		#region Categories and keywords

		/// <summary>
		/// Adds a subcategory under the selected category of the active workspace's category tree
		/// and opens its name for editing.
		/// </summary>
		private void CreateSubcategory()
		{
			if (ActiveWorkspace == MainFormWorkspace.KnowledgeOrganizer) knowledgeOrganizerCategoriesEditor.NewSubcategory();
			else referenceEditorCategoriesEditor.NewSubcategory();
		}

		/// <summary>
		/// Renames the selected "category" in place, or opens the selected keyword in the keyword
		/// form. Projects without write permission are left unchanged.
		/// </summary>
		private void RenameSubheadingFolder(string folderType)
		{
			if (Project.DesktopProjectConfiguration.Permissions.PermissionResolved != ProjectPermissionResolved.ReadWrite) return;
			if (folderType == "category")
			{
				knowledgeOrganizerCategoriesEditor.RenameActiveNode();
				return;
			}
			var keyword = GetSelectedKnowledgeOrganizerKeyword();
			if (keyword != null) ProjectShell.ShowKeywordForm(keyword);
		}

		/// <summary>
		/// Deletes the selected "category" or keyword of the knowledge organizer after the
		/// confirmation of the delete command.
		/// </summary>
		private Task DeleteSubheadingFolderWithConfirmationAsync(string folderType)
		{
			Delete(folderType == "category" ? (System.Windows.Forms.Control)knowledgeOrganizerCategoriesEditor : knowledgeOrganizerKeywordsGrid);
			return Task.CompletedTask;
		}

		/// <summary>
		/// Commits a pending edit in the keyword list.
		/// </summary>
		private void SubmitNewKeywordChanges() => knowledgeOrganizerKeywordsGrid.UpdateData();

		/// <summary>
		/// Shows the item counts of the categories again for the changed filter.
		/// </summary>
		private void ArrangeKnowledgeOrganizerCategories() => knowledgeOrganizerCategoriesEditor.RefreshAllNodeTexts();

		#endregion

		#region Knowledge items

		/// <summary>
		/// Shows the selected quotation of the reference editor in the knowledge organizer, with
		/// the filters cleared so that it is listed.
		/// </summary>
		private void OpenAssociatedKnowledgeItem()
		{
			var knowledgeItem = SelectedReferenceEditorQuotations.FirstOrDefault();
			if (knowledgeItem == null) return;
			ActiveWorkspace = MainFormWorkspace.KnowledgeOrganizer;
			_knowledgeOrganizerFilterSet.Filters.Clear();
			ActiveKnowledgeItem = knowledgeItem;
		}

		/// <summary>
		/// Runs the sorting chosen from a list tool. The knowledge items of the knowledge organizer
		/// are sorted through the sort dialog; its lists of categories and keywords only.
		/// </summary>
		private void ExecuteSortingRule(MainFormToolbar toolbar, ListToolItem item)
		{
			switch (toolbar)
			{
				case MainFormToolbar.KnowledgeOrganizerExplorerBar:
				case MainFormToolbar.KnowledgeOrganizerKnowledgeItems:
				case MainFormToolbar.KnowledgeOrganizerKeywords:
				case MainFormToolbar.KnowledgeOrganizerGroups:
					if (ActiveKnowledgeOrganizerFilterTab == KnowledgeOrganizerFilterTab.Groups) return;
					using (var sortKnowledgeItemsForm = new SortKnowledgeItemsForm(this))
					{
						sortKnowledgeItemsForm.ShowDialog(this);
					}
					break;
			}
		}

		#endregion

		#region Entity links

		/// <summary>
		/// Adds the missing back link for every reference link between the references and other
		/// references, so that each linked reference also links back.
		/// </summary>
		private void CreateBacklinks(params Reference[] references)
		{
			var backlinks = new List<EntityLink>();
			foreach (var reference in references.Where(reference => reference != null))
			{
				var links = Project.EntityLinks.FindLinksForSource(reference).Concat(Project.EntityLinks.FindLinksForTarget(reference));
				foreach (var link in links.Where(link => link.Indication == EntityLink.ReferenceLinkIndication && link.Source is Reference && link.Target is Reference))
				{
					if (Project.EntityLinks.FindLinksForSource(link.Target).Concat(backlinks)
						.Any(other => other.Source == link.Target && other.Target == link.Source && other.Indication == EntityLink.ReferenceLinkIndication)) continue;
					backlinks.Add(new EntityLink(Project) { Source = link.Target, Target = link.Source, Indication = EntityLink.ReferenceLinkIndication });
				}
			}
			if (backlinks.Count != 0) Project.EntityLinks.AddRange(backlinks);
		}

		#endregion
	}
}
