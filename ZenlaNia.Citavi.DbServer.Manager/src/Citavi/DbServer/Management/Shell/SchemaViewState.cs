namespace ZenlaNia.Citavi.DbServer.Management.Shell
{
    /// <summary>
    /// What SchemaView asks for: a new project (name and attachments folder), a new name, or a new
    /// attachments folder. A new project in a database with FileTable support (AddSchemaTable) is
    /// asked for like any new project; SchemaView's checks and commands know only these three.
    /// </summary>
    public enum SchemaViewState
    {
        NewSchema,
        ChangeSchema,
        ChangeAttachmentsPath,
        AddSchemaTable = NewSchema
    }
}
