/*
 * Decides whether an entity is part of this export by looking it up in the collected set that
 * matches its runtime type. Null and unlisted types give false; any category gives true without a
 * lookup.
 */
using System.Linq;

namespace ZenlaNia.Citavi.Persistence
{
	public partial class ProjectToXml
	{
		#region Methods

		/// <summary>
		/// Whether the entity is among those this export writes, so that a link between two
		/// entities is written only when both of them are. Categories are always written whole.
		/// </summary>
		bool CheckEntityIsSaved(ICitaviEntity entity)
		{
			// The cases are tried from top to bottom, so the first pattern that matches the
			// runtime type decides.
			switch (entity)
			{
				case null:
					return false;
				case Reference reference:
					return CollectedReferencesToBeSaved.Contains(reference);
				case KnowledgeItem knowledgeItem:
					// A knowledge item counts if it was collected either as an ordinary item or as
					// a thought.
					return CollectedKnowledgeItemsToBeSaved.Contains(knowledgeItem) || CollectedThoughtsToBeSaved.Contains(knowledgeItem);
				case Location location:
					return CollectedLocationsToBeSaved.Contains(location);
				case Annotation annotation:
					return CollectedAnnotationsToBeSaved.Contains(annotation);
				case TaskItem taskItem:
					// A task item likewise counts from either the task-item set or the
					// project-task set.
					return CollectedTaskItemsToBeSaved.Contains(taskItem) || CollectedProjectTasksToBeSaved.Contains(taskItem);
				case Person person:
					return CollectedPersonsToBeSaved.Contains(person);
				case Keyword keyword:
					return CollectedKeywordsToBeSaved.Contains(keyword);
				case Group group:
					return CollectedGroupsToBeSaved.Contains(group);
				case ImportGroup importGroup:
					return CollectedImportGroupsToBeSaved.Contains(importGroup);
				case Publisher publisher:
					return CollectedPublishersToBeSaved.Contains(publisher);
				case Periodical periodical:
					return CollectedPeriodicalsToBeSaved.Contains(periodical);
				case SeriesTitle seriesTitle:
					return CollectedSeriesTitlesToBeSaved.Contains(seriesTitle);
				case Library library:
					return CollectedLibrariesToBeSaved.Contains(library);
				// No set is consulted, so every category passes, whatever else was collected.
				case Category _:
					return true;
				default:
					return false;
			}
		}

		#endregion
	}
}
