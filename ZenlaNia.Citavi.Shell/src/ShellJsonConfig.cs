/*
 * Builds one Json.NET settings object for clipboard data the first time Entities is read, then
 * returns that same cached instance; in Lazy's default mode, only one thread runs the builder.
 */
using ZenlaNia.Citavi.Serialization;
using System;
using System.Linq;
using System.Runtime.Serialization;

namespace ZenlaNia.Citavi.Shell
{
    internal static class ShellJsonConfig
    {
        public static Newtonsoft.Json.JsonSerializerSettings Entities => _entities.Value;
        private static Lazy<Newtonsoft.Json.JsonSerializerSettings> _entities = new Lazy<Newtonsoft.Json.JsonSerializerSettings>(() =>
        {
            var json = new Newtonsoft.Json.JsonSerializerSettings();

            CitaviJsonConfig.Configure(json, CitaviSerializationContextType.ClipboardData, StreamingContextStates.All);

            return json;
        });
    }
}
