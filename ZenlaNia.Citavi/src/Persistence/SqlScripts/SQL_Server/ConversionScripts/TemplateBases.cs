namespace ZenlaNia.Citavi.Persistence.SqlScripts.SQL_Server.ConversionScripts
{
	// The bases of the templates in this namespace; the writing is done by TextTemplateBase.

	public abstract class SqlServerDatabaseCreateNewIdsBase : TextTemplateBase
	{
	}

	public abstract class SqlServer_Convert_530_531Base : TextTemplateBase
	{
	}
}
