namespace ZenlaNia.Citavi.Persistence.SqlScripts.SQLite
{
	// The bases of the templates in this namespace; the writing is done by TextTemplateBase.

	public abstract class CreateSQLiteProjectBase : TextTemplateBase
	{
	}

	public abstract class SetupSQLiteFullTextSearchBase : TextTemplateBase
	{
	}
}
