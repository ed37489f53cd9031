using System;

namespace ZenlaNia.Citavi.DbServer.Management.Shell
{
    /// <summary>
    /// A connection kept in the manager's settings: server and database name for display, and the
    /// connection string encrypted for the current user.
    /// </summary>
    [Serializable]
    public class ServerEntry
    {
        public string ConnectionString { get; set; }
        public string DatabaseName { get; set; }
        public string Name { get; set; }
    }
}
