/*
 * Fills the drop-down list of a criteria TextEditor with the values that suit a chosen
 * VirtualSearchFieldType. SetDropDownList picks one switch branch per field type. Some branches
 * build deduplicated, sorted name lists from the creator, modifier or assignee data of project
 * entities. Others supply fixed date-range or exists/null phrases, or hand over project
 * collections or enum values. The editor's Tag records the last field type applied, so a caller
 * passing returnIfEqual can skip the rebuild when the type is unchanged. Several branches turn on
 * AutoSort for a project collection and leave it on.
 */
using ZenlaNia.Citavi.Search;
using ZenlaNia.Controls;
using ZenlaNia.Resources;
using System.Linq;

namespace ZenlaNia.Citavi.Shell
{
	public partial class SearchForm : ProjectShellForm
	{
		#region Methods
		/// <summary>
		/// Replaces criteriaEditor.ListItems with the values for virtualSearchFieldType, then
		/// stores that type in criteriaEditor.Tag. A type that matches no case leaves ListItems as
		/// it was, but the Tag is still updated.
		/// </summary>
		void SetDropDownList(TextEditor criteriaEditor, VirtualSearchFieldType virtualSearchFieldType, bool returnIfEqual)
		{
			// Tag holds a boxed enum, so Equals compares the enum value. The early return happens
			// only when the caller asks for it and the editor already shows this field type. With
			// returnIfEqual false, the list is always rebuilt.
			if (returnIfEqual && criteriaEditor.Tag != null && criteriaEditor.Tag.Equals(virtualSearchFieldType))
				return;

			switch (virtualSearchFieldType)
			{
				case VirtualSearchFieldType.CreatedBy:
					// Chains every entity collection listed here into one sequence of
					// CitaviEntity. It is the common source for the creator-name list below.
					var allItemsFactory =
							Project.Groups.Cast<CitaviEntity>()
							.Concat(Project.Keywords)
							.Concat(Project.AllKnowledgeItems)
							.Concat(Project.Libraries)
							.Concat(Project.AllLocations)
							.Concat(Project.Periodicals)
							.Concat(Project.Persons)
							.Concat(Project.Publishers)
							.Concat(Project.References)
							.Concat(Project.SeriesTitles)
							.Concat(Project.AllTaskItems);

					// The filter tests CreatedBy for blank text, but the list takes
					// Created.FullName. Distinct then collapses repeated names and OrderBy sorts
					// the rest with the default string comparer. The query is deferred, so it runs
					// whenever ListItems enumerates it, not at this assignment.
					var values =
							allItemsFactory
								.Select(item => new { item, identityName = item.CreatedBy })          // Select items that were created by anyone 
								.Where(a => !string.IsNullOrWhiteSpace(a.identityName))               // Only include items where identityName is not null or empty
								.Select(a => a.item.Created.FullName)                                 // Select fullnames from selected items
								.Distinct()                                                           // Remove duplicates
								.OrderBy(identityName => identityName);                               // Order by name

					criteriaEditor.ListItems = values;

					break;

				case VirtualSearchFieldType.CreatedOnOrModifiedBy:
					var allItemsFactory2 =
							Project.Groups.Cast<CitaviEntity>()
							.Concat(Project.Keywords)
							.Concat(Project.AllKnowledgeItems)
							.Concat(Project.Libraries)
							.Concat(Project.AllLocations)
							.Concat(Project.Periodicals)
							.Concat(Project.Persons)
							.Concat(Project.Publishers)
							.Concat(Project.References)
							.Concat(Project.SeriesTitles)
							.Concat(Project.AllTaskItems);

					// Joins creator names and modifier names from the same entity union into one
					// list. Each half filters on its own CreatedBy or ModifiedBy value. Distinct
					// runs after the Concat, so if A created items and A and B modified items, the
					// list is A, B.
					var values2 =
							allItemsFactory2
								.Select(item => new { item, identityName = item.CreatedBy })     	// Select items that were created by anyone 
								.Where(a => !string.IsNullOrWhiteSpace(a.identityName))           	// Only include items where identityName is not null or empty
								.Select(a => a.item.Created.FullName)
								.Concat(
										allItemsFactory2.
										Select(item => new { item, identityName = item.ModifiedBy })
										.Where(a => !string.IsNullOrWhiteSpace(a.identityName))    	// Only include items where identityName is not null or empty
										.Select(a => a.item.Modified.FullName))
								.Distinct()                                                        	// Remove duplicates
								.OrderBy(identityName => identityName);                            	// Order by name 

					criteriaEditor.ListItems = values2;

					break;

				case VirtualSearchFieldType.ModifiedOn:
					// For this field type the names come only from knowledge items and are taken
					// from their modifier data, ModifiedBy and Modified.FullName.
					var allKnowledgeItemsFactory =
							Project.AllKnowledgeItems
								.Select(item => new { item, identityName = item.ModifiedBy })
								.Where(a => !string.IsNullOrWhiteSpace(a.identityName))     // Only include items where identityName is not null or empty
								.Select(a => a.item.Modified.FullName)
								.Distinct()
								.OrderBy(identityName => identityName);

					criteriaEditor.ListItems = allKnowledgeItemsFactory;

					break;

				case VirtualSearchFieldType.CreatedOn:
					// Uses the same union of all entity collections as the creator branch above.
					// The query below, however, reads modifier data.
					var allSectionFactory =
							Project.Groups.Cast<CitaviEntity>().Concat(Project.Keywords)
							.Concat(Project.AllKnowledgeItems)
							.Concat(Project.Libraries)
							.Concat(Project.AllLocations)
							.Concat(Project.Periodicals)
							.Concat(Project.Persons)
							.Concat(Project.Publishers)
							.Concat(Project.References)
							.Concat(Project.SeriesTitles)
							.Concat(Project.AllTaskItems);

					// Keeps the modifier name of each entity whose ModifiedBy is not blank,
					// deduplicated and sorted.
					var node = allSectionFactory
								.Select(item => new { item, identityName = item.ModifiedBy })
								.Where(a => !string.IsNullOrWhiteSpace(a.identityName))                     // Only include items where identityName is not null or empty
								.Select(a => a.item.Modified.FullName)
								.Distinct()
								.OrderBy(identityName => identityName);

					criteriaEditor.ListItems = node;

					break;

				case VirtualSearchFieldType.ReferenceCreatedBy:
					// Limited to references and their creator data.
					var referenceItemFactory = Project.References
								.Select(item => new { item, identityName = item.CreatedBy })	// Select items that were created by anyone 
								.Where(a => !string.IsNullOrWhiteSpace(a.identityName))			// Only include items where identityName is not null or empty
								.Select(a => a.item.Created.FullName)
								.Distinct()
								.OrderBy(identityName => identityName);

					criteriaEditor.ListItems = referenceItemFactory;

					break;

				case VirtualSearchFieldType.ReferenceTypeOrModified:
					// Creator and modifier names of references are concatenated before Distinct. A
					// person who both created and modified references therefore appears once.
					var referenceItemFactory2 = Project.References
								.Select(item => new { item, identityName = item.CreatedBy })        			// Select items that were created by anyone
								.Where(a => !string.IsNullOrWhiteSpace(a.identityName))             			// Only include items where identityName is not null or empty
								.Select(a => a.item.Created.FullName)
								.Concat(
									Project.References
										.Select(item => new { item, identityName = item.ModifiedBy })           // Select items that were modified by anyone 
										.Where(a => !string.IsNullOrWhiteSpace(a.identityName))               	// Only include items where identityName is not null or empty
										.Select(a => a.item.Modified.FullName))
								.Distinct()
								.OrderBy(identityName => identityName);

					criteriaEditor.ListItems = referenceItemFactory2;

					break;

				case VirtualSearchFieldType.KnowledgeItemType:
					// This branch reads the modifier names of references, not knowledge items.
					var knowledgeItemFactory = Project.References
								.Select(item => new { item, identityName = item.ModifiedBy })
								.Where(a => !string.IsNullOrWhiteSpace(a.identityName))       	// Only include items where identityName is not null or empty
								.Select(a => a.item.Modified.FullName)
								.Distinct()
								.OrderBy(identityName => identityName);

					criteriaEditor.ListItems = knowledgeItemFactory;

					break;

				case VirtualSearchFieldType.TaskItemModifiedOn:
					// Modifier names of task items only, with the same blank filter, dedupe and
					// sort.
					var taskItemModifiedOnFactory =
							Project.AllTaskItems
								.Select(item => new { item, identityName = item.ModifiedBy })
								.Where(a => !string.IsNullOrWhiteSpace(a.identityName))     // Only include items where identityName is not null or empty
								.Select(a => a.item.Modified.FullName)
								.Distinct()
								.OrderBy(identityName => identityName);

					criteriaEditor.ListItems = taskItemModifiedOnFactory;

					break;

				case VirtualSearchFieldType.TaskItemAssigned:
					// Filters on AssignedTo but lists the FullName of the object that GetAssigned
					// returns.
					var taskItemAssignedFactory =
							Project.AllTaskItems
								.Select(item => new { item, identityName = item.AssignedTo })
								.Where(a => !string.IsNullOrWhiteSpace(a.identityName))         // Only include items where identityName is not null or empty
								.Select(a => a.item.GetAssigned().FullName)
								.Distinct()
								.OrderBy(identityName => identityName);

					criteriaEditor.ListItems = taskItemAssignedFactory;

					break;

				// All these types offer the same eight relative date-range phrases, from today up
				// to this year and last year.
				case VirtualSearchFieldType.AbsoluteDateName:
				case VirtualSearchFieldType.AbsoluteDateNameOrKeyword:
				case VirtualSearchFieldType.AbsoluteDateNameOrPlaceOrPublisher:
				case VirtualSearchFieldType.AbsoluteDateNameOrNote:
				case VirtualSearchFieldType.AbsoluteDateNameOrKeywordOrPlaceOrPublisher:
				case VirtualSearchFieldType.AbsoluteDateNameOrLocationAddress:
				case VirtualSearchFieldType.CreatedOnOrModifiedOn:
				case VirtualSearchFieldType.KnowledgeItemModifiedOn:
				case VirtualSearchFieldType.ReferenceCreatedOn:
				case VirtualSearchFieldType.ReferenceModifiedOn:
				case VirtualSearchFieldType.TaskItemDue:

					string[] listItems =
					{
							Strings.Today,
							Strings.TodayOrYesterday,
							Strings.ThisWeek,
							Strings.LastTwoWeeks,
							Strings.ThisMonth,
							Strings.LastTwoMonths,
							Strings.ThisYear,
							Strings.ThisYearAndLastYear
						};
					criteriaEditor.ListItems = listItems;
					break;

				// These types offer only the two year-based phrases.
				case VirtualSearchFieldType.AbsoluteYear:
				case VirtualSearchFieldType.AbsoluteYearOrCustom1OrCustom2OrCustom3:
				case VirtualSearchFieldType.AbsoluteYearTimeNameOrCustom1OrCustom2OrCustom3:
				case VirtualSearchFieldType.ModifiedEdited:
				case VirtualSearchFieldType.TaskItemAssignedOrCreatedByOrModified:
					string[] listItems2 =
					{
							Strings.ThisYear,
							Strings.ThisYearAndLastYear
						};
					criteriaEditor.ListItems = listItems2;
					break;

				case VirtualSearchFieldType.Name:
				case VirtualSearchFieldType.AuthorOrAbbreviatedAuthor:
				case VirtualSearchFieldType.AbbreviatedAuthor:
				case VirtualSearchFieldType.EditorOrAbbreviatedEditor:
				case VirtualSearchFieldType.Person:
				case VirtualSearchFieldType.TaskItemAssignedTo:
				case VirtualSearchFieldType.ReferenceOrChapterAuthorOrSeriesTitleEditor:
					// AutoSort is switched on once, with notifications suspended around the
					// change. The flag stays on afterwards, so later calls skip this block.
					if (!Project.Persons.AutoSort)
					{
						Project.Persons.SuspendNotification();
						Project.Persons.AutoSort = true;
						Project.Persons.ResumeNotification();
					}
					// ToList takes a snapshot of the persons at this moment. Persons added later
					// do not appear until the list is rebuilt.
					criteriaEditor.ListItems = Project.Persons.ToList();
					break;

				case VirtualSearchFieldType.Abbreviation:
				case VirtualSearchFieldType.Category:
				case VirtualSearchFieldType.SectionCategory:
					// Copies the categories into a new list and sorts that copy with their default
					// comparison, so the project collection itself is not reordered.
					var itemsSorted = Project.AllCategories.ToList();
					itemsSorted.Sort();

					var itemsToAdd = new string[itemsSorted.Count];
					// Each entry becomes a string with five spaces per Level, followed by the
					// category's text. A category at Level 2 is prefixed by 10 spaces, and one at
					// Level 0 by none.
					for (var index = 0; index < itemsSorted.Count; index++)
					{
						itemsToAdd.SetValue(new string(' ', itemsSorted[index].Level * 5) + itemsSorted[index], index);
					}
					criteriaEditor.ListItems = itemsToAdd;
					break;

				case VirtualSearchFieldType.Text1:
				case VirtualSearchFieldType.GroupName:
				case VirtualSearchFieldType.GroupInclSubGroups:
				case VirtualSearchFieldType.ReferenceOrSectionGroup:
					// These types offer only the two choices for whether a value exists or is
					// empty.
					criteriaEditor.ListItems = new string[] { Strings.SearchDropDownExistsText, Strings.SearchDropDownNullText };
					break;

				case VirtualSearchFieldType.TaskItemImportance:
					// Fills the list from the TaskImportance enum through SetListItemsFromEnum.
					criteriaEditor.SetListItemsFromEnum(typeof(TaskImportance), false);
					break;

				case VirtualSearchFieldType.AbsoluteDateCreator:
					if (!Project.Persons.AutoSort)
					{
						Project.Persons.SuspendNotification();
						Project.Persons.AutoSort = true;
						Project.Persons.ResumeNotification();
					}
					// Unlike the Name branch, this one keeps a deferred Where over the persons
					// that are organizations. No snapshot list is taken.
					var person = Project.Persons.Where(item => item.IsOrganization);
					criteriaEditor.ListItems = person;
					break;

				case VirtualSearchFieldType.AbsoluteDateGuard:
					// Fills the list from the Sex enum.
					criteriaEditor.SetListItemsFromEnum(typeof(Sex), false);
					break;

				case VirtualSearchFieldType.AbsoluteDateJournalPeriodicalOrPublisher:
					// Same AutoSort handling as for persons, here for periodicals.
					if (!Project.Periodicals.AutoSort)
					{
						Project.Periodicals.SuspendNotification();
						Project.Periodicals.AutoSort = true;
						Project.Periodicals.ResumeNotification();
					}
					criteriaEditor.ListItems = Project.Periodicals.ToList();
					break;

				case VirtualSearchFieldType.Section:
				case VirtualSearchFieldType.SectionName:
				case VirtualSearchFieldType.AbsoluteDateAttachmentApesOrFolder:
					// Groups get the same one-time AutoSort handling before they are copied to a
					// list.
					if (!Project.Groups.AutoSort)
					{
						Project.Groups.SuspendNotification();
						Project.Groups.AutoSort = true;
						Project.Groups.ResumeNotification();
					}
					criteriaEditor.ListItems = Project.Groups.ToList();
					break;

				case VirtualSearchFieldType.Keyword:
				case VirtualSearchFieldType.KeywordOrUpdatedBy:
				case VirtualSearchFieldType.AbsoluteDateKeyword:
					// Keywords get the same one-time AutoSort handling before they are copied to a
					// list.
					if (!Project.Keywords.AutoSort)
					{
						Project.Keywords.SuspendNotification();
						Project.Keywords.AutoSort = true;
						Project.Keywords.ResumeNotification();
					}
					criteriaEditor.ListItems = Project.Keywords.ToList();
					break;

				case VirtualSearchFieldType.AbsoluteDateLibrary:
					// Libraries are not re-sorted in place. A deferred OrderBy on Name supplies
					// the order.
					criteriaEditor.ListItems = Project.Libraries.OrderBy(item => item.Name);
					break;

				case VirtualSearchFieldType.AbsoluteDatePlaceOfPublication:
					// The project supplies the places of publication directly.
					criteriaEditor.ListItems = Project.GetPlacesOfPublication();
					break;

				case VirtualSearchFieldType.AbsoluteDatePublisher:
					// Publishers get the same one-time AutoSort handling as the other collections.
					if (!Project.Publishers.AutoSort)
					{
						Project.Publishers.SuspendNotification();
						Project.Publishers.AutoSort = true;
						Project.Publishers.ResumeNotification();
					}
					criteriaEditor.ListItems = Project.Publishers.ToList();
					break;

				case VirtualSearchFieldType.ReferenceType:
					// Wraps each reference type with its localized name in a ComboBoxHelper. The
					// collection is then sorted before being handed to the editor.
					var comboBoxHelper = new ComboBoxHelperCollection();
					foreach (ReferenceType referenceType in ReferenceType.GetReferenceTypes())
						comboBoxHelper.Add(new ComboBoxHelper(referenceType, referenceType.NameLocalized));
					comboBoxHelper.Sort();
					criteriaEditor.ListItems = comboBoxHelper;
					break;

				case VirtualSearchFieldType.Series:
					// Series titles get the same one-time AutoSort handling as the other
					// collections.
					if (!Project.SeriesTitles.AutoSort)
					{
						Project.SeriesTitles.SuspendNotification();
						Project.SeriesTitles.AutoSort = true;
						Project.SeriesTitles.ResumeNotification();
					}
					criteriaEditor.ListItems = Project.SeriesTitles.ToList();
					break;

				case VirtualSearchFieldType.UpdateType:
					// Fills the list from the UpdateType enum.
					criteriaEditor.SetListItemsFromEnum(typeof(UpdateType), false);
					break;

				case VirtualSearchFieldType.TaskItemState:
					// Fills the list from the TaskState enum.
					criteriaEditor.SetListItemsFromEnum(typeof(TaskState), false);
					break;

				case VirtualSearchFieldType.KnowledgeItemQuotationType:
					// Besides the enum type, passes KnowledgeItemType.ReferenceProperty as an
					// extra argument to SetListItemsFromEnum.
					criteriaEditor.SetListItemsFromEnum(typeof(KnowledgeItemType), false, KnowledgeItemType.ReferenceProperty);
					break;

				case VirtualSearchFieldType.QuotationType:
					// Passes QuotationType.None and QuotationType.Highlight as extra arguments to
					// SetListItemsFromEnum.
					criteriaEditor.SetListItemsFromEnum(typeof(QuotationType), false, QuotationType.None, QuotationType.Highlight);
					break;
			}
			// Set after the switch on every path, including types with no case. This is the value
			// that the check at the top compares against on the next call.
			criteriaEditor.Tag = virtualSearchFieldType;
		}
		#endregion
	}
}
