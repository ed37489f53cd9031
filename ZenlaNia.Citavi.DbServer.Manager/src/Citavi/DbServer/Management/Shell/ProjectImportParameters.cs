/*
 * Gathers the inputs for importing a project into one object with public getters and setters; no
 * member checks its values, so any string never assigned stays null.
 */
using ZenlaNia.Citavi;

namespace ZenlaNia.Citavi.DbServer.Management.Shell
{
    public class ProjectImportParameters
    {
        #region Properties
        public string AttachmentPath { get; set; }
        public string ConnectionString { get; set; }
        public string OwnerName { get; set; }
        public string ProjectPath { get; set; }
        public string ProjectSchemaName { get; set; }
        public string ProjectUserPassword { get; set; }
        public string ProjectUserName { get; set; }
        public SqlServerSyntaxVersion SyntaxVersion { get; set; }
        public Server Server { get; set; }
        public string UserName { get; set; }

        #endregion
    }
}
