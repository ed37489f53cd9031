using System.IO;
using System.Text;
using System.Xml.Serialization;

namespace ZenlaNia.Citavi.DbServer.Management.Shell
{
    /// <summary>
    /// Reads and writes the manager's files: objects as XML, licence files as text.
    /// </summary>
    public static class StorageProvider
    {
        public static T LoadFromXml<T>(string path)
        {
            using (var stream = File.OpenRead(path))
            {
                return (T)new XmlSerializer(typeof(T)).Deserialize(stream);
            }
        }

        /// <summary>
        /// The whole content of a text file.
        /// </summary>
        public static string LoadFromString(string path) => File.ReadAllText(path, Encoding.UTF8);

        public static void SaveToXml<T>(string path, T value)
        {
            using (var stream = File.Create(path))
            {
                new XmlSerializer(typeof(T)).Serialize(stream, value);
            }
        }
    }
}
