namespace ZenlaNia.Citavi.Persistence.SqlScripts.SQL_Postgres
{
	// The bases of the templates in this namespace; the writing is done by TextTemplateBase.

	public abstract class CreateProjectSchemaBase : TextTemplateBase
	{
	}

	public abstract class CreateNvivoSchemaBase : TextTemplateBase
	{
	}

	public abstract class CreatePublicSchemaBase : TextTemplateBase
	{
	}
}
