using System;
using System.Collections.Generic;

namespace ZenlaNia.Citavi.DbServer.Management.Shell
{
    /// <summary>
    /// The manager's stored settings: its connections and whether the connections of version 5 are
    /// no longer offered for conversion.
    /// </summary>
    [Serializable]
    public class Settings
    {
        public bool IgnoreGarvetro5Settings { get; set; }
        public List<ServerEntry> Servers { get; set; } = new List<ServerEntry>();
    }
}
