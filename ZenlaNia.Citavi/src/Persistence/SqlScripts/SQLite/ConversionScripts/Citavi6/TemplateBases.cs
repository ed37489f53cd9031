/*
 * Declares an empty abstract base for each SQLite conversion template. A template such as
 * KnowledgeItemTable derives from its own base here and reaches Write and GenerationEnvironment
 * through TextTemplateBase, since these bases add nothing.
 */
namespace ZenlaNia.Citavi.Persistence.SqlScripts.SQLite.ConversionScripts.Citavi6
{
	// The bases of the SQLite conversion scripts; the writing is done by TextTemplateBase.

	public abstract class KeyedEntitiesTablesTriggerAndIndex_SortFullName_UniqueFullNameBase : TextTemplateBase
	{
	}

	public abstract class KeyedEntitiesTables_SortFullName_UniqueFullNameBase : TextTemplateBase
	{
	}

	public abstract class KnowledgeItemTableBase : TextTemplateBase
	{
	}

	public abstract class KnowledgeItemTableTriggerAndIndexBase : TextTemplateBase
	{
	}

	/// <summary>
	/// A RecycleBinBase also exists in the SQL Server Citavi6 namespace. The SQLite RecycleBin
	/// template resolves to this one because both are in the same namespace.
	/// </summary>
	public abstract class RecycleBinBase : TextTemplateBase
	{
	}

	public abstract class ReferenceTableBase : TextTemplateBase
	{
	}

	public abstract class ReferenceTableTriggerAndIndexBase : TextTemplateBase
	{
	}

	public abstract class ReferenceTableTriggerAndIndex_DropSequenceNumberBase : TextTemplateBase
	{
	}

	public abstract class ReferenceTable_ArXivIDBase : TextTemplateBase
	{
	}

	public abstract class ReferenceTable_DropSequenceNumberBase : TextTemplateBase
	{
	}

	public abstract class ReferenceTranslatorTableBase : TextTemplateBase
	{
	}

	public abstract class StaticIDsBase : TextTemplateBase
	{
	}

	/// <summary>
	/// StaticIDsTriggerAndIndex derives from this base.
	/// </summary>
	public abstract class StaticIDsTriggerAndIndexBase : TextTemplateBase
	{
	}
}
