/*
 * One empty abstract base per SQL Server script template. None adds members, so a template
 * deriving from one gets Write and GenerationEnvironment through TextTemplateBase alone.
 */
namespace ZenlaNia.Citavi.Persistence.SqlScripts.SQL_Server
{
	// The bases of the templates in this namespace; the writing is done by TextTemplateBase.

	public abstract class CreateSqlServerDatabaseBase : TextTemplateBase
	{
	}

	public abstract class CreateSqlServerDesktopProjectBase : TextTemplateBase
	{
	}

	public abstract class DropSqlServerDesktopProjectBase : TextTemplateBase
	{
	}

	public abstract class DropSqlServerProjectFullTextSearchBase : TextTemplateBase
	{
	}

	public abstract class FetchProjectFullTextExtractionsBase : TextTemplateBase
	{
	}

	/// <summary>
	/// The two user-mode bases are separate types, so either can gain members without changing the
	/// other.
	/// </summary>
	public abstract class SetMultiUserModeBase : TextTemplateBase
	{
	}

	public abstract class SetSingleUserModeBase : TextTemplateBase
	{
	}

	public abstract class SetupSqlServerDatabaseFullTextSearchBase : TextTemplateBase
	{
	}

	public abstract class SetupSqlServerProjectFullTextSearchBase : TextTemplateBase
	{
	}
}
