namespace ZenlaNia.Citavi.Persistence.SqlScripts.SQL_Server.ConversionScripts.Citavi6
{
	// The bases of the templates in this namespace; the writing is done by TextTemplateBase.

	public abstract class KeyedEntities_SortFullName_UniqueFullNameBase : TextTemplateBase
	{
	}

	public abstract class ProcedureIsAuthorBase : TextTemplateBase
	{
	}

	public abstract class ProcedureIsManagerBase : TextTemplateBase
	{
	}

	public abstract class ProcedureIsReaderBase : TextTemplateBase
	{
	}

	public abstract class RecycleBinBase : TextTemplateBase
	{
	}

	public abstract class ReferenceTranslatorTableBase : TextTemplateBase
	{
	}
}
