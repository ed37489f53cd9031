/*
 * Thirteen empty abstract classes, each deriving from TextTemplateBase and adding nothing. Each
 * gives one template a base class of its own, while all writing behaviour is inherited unchanged;
 * a member added to one of them would reach only the templates deriving from that class.
 */
namespace ZenlaNia.Citavi.Persistence.SqlScripts.SQL_Azure
{
	// The bases of the templates in this namespace; the writing is done by TextTemplateBase.

	public abstract class ExecuteForAllBase : TextTemplateBase
	{
	}

	public abstract class KnowledgeItemEditBase : TextTemplateBase
	{
	}

	public abstract class LocationFullBase : TextTemplateBase
	{
	}

	public abstract class LocationWithAnnotationsBase : TextTemplateBase
	{
	}

	public abstract class LookupsBase : TextTemplateBase
	{
	}

	public abstract class ReferenceBibliographyBase : TextTemplateBase
	{
	}

	public abstract class ReferenceNotesLocationsTasksBase : TextTemplateBase
	{
	}

	public abstract class ReferenceQuotationsBase : TextTemplateBase
	{
	}

	public abstract class ReferenceShortTitleUpdateBase : TextTemplateBase
	{
	}

	public abstract class ReferenceTitleBase : TextTemplateBase
	{
	}

	public abstract class SeriesTitleCoreBase : TextTemplateBase
	{
	}

	public abstract class SeriesTitleFullBase : TextTemplateBase
	{
	}

	public abstract class TaskItemNavigationBase : TextTemplateBase
	{
	}
}
