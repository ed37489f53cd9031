/*
 * Keeps settings in one XML file, addressed by the local path of a URI, as elements under the
 * first Settings element. Read loads the file on every call and looks up each requested key; Write
 * loads or creates the document, sets, adds or removes elements, stamps a version attribute and
 * saves the whole file. DesktopUserSpecific properties are stored under GetUserId() plus an
 * underscore plus the key when that id is non-empty, and Read returns them under the plain key.
 * The async methods run the synchronous ones and wrap the result in a completed task.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;
using ZenlaNia.ApplicationInsights;

namespace ZenlaNia.Citavi.Settings
{
    public class XmlSettingsStore : CitaviSettingsStore
    {
        #region Variables
        /// <summary>
        /// Set once the settings directory has been checked; never reset, so a directory removed
        /// later is not recreated.
        /// </summary>
        private bool _initialized;
        private Uri _uri;
        #endregion

        #region Constructors
        /// <summary>
        /// The path must be parseable by Uri; a parse failure is tracked as an error and then
        /// rethrown.
        /// </summary>
        public XmlSettingsStore(string path, IdentityType identityType)
        {
            if (string.IsNullOrEmpty(path))
                throw new ArgumentNullException(nameof(path));

            try
            {
                _uri = new Uri(path);
                IdentityType = identityType;
            }
            catch (Exception ex)
            {
                ex.TrackException(SeverityLevel.Error, ExceptionFlow.Eat, ("path", path));
                throw;
            }
        }
        #endregion

        #region Properties
        public override bool IsAvailable
        {
            get
            {
                // Checked on each access; a missing file is reported only as a verbose trace.
                var exists = File.Exists(_uri.LocalPath);

                if (!exists)
                {
                    $@"{nameof(XmlSettingsStore)} is not available".TrackTrace(SeverityLevel.Verbose, ("Path", _uri.LocalPath));
                }

                return exists;
            }
        }
        internal override SettingsStoreType StoreType => SettingsStoreType.Xml;
        public override Uri Uri => _uri;
        #endregion

        #region Private Methods
        private void EnsureInitialized()
        {
            if (_initialized)
                return;

            // The flag is set before the directory is created, so if creation throws, later calls
            // do not retry it.
            _initialized = true;

            var settingsDirectory = Path.GetDirectoryName(_uri.LocalPath);
            if (!Directory.Exists(settingsDirectory))
                Directory.CreateDirectory(settingsDirectory);
        }

        private void EnsureWriteable()
        {
            var fi = new FileInfo(_uri.LocalPath);
            // Only hidden files are reset; assigning Normal clears Hidden and ReadOnly together,
            // while a read-only file that is not hidden is left as is.
            if ((fi.Attributes & FileAttributes.Hidden) == FileAttributes.Hidden)
            {
                fi.IsReadOnly = false;
                fi.Attributes = FileAttributes.Normal;
            }
        }

        private bool Exists() => File.Exists(_uri.LocalPath);

        private Stream OpenRead() => File.OpenRead(_uri.LocalPath);
        #endregion

        #region Internal Methods
        internal override Dictionary<string, string> Read(IEnumerable<CitaviSettingsProperty> collection, CancellationToken cancellationToken)
        {
            var dic = new Dictionary<string, string>();

            // A missing file is not an error and yields an empty result.
            if (!Exists())
                return dic;

            XDocument xDocument;
            try
            {
                using (var stream = OpenRead())
                    xDocument = XDocument.Load(stream);
            }
            catch (Exception ex)
            {
                ex.TrackException(SeverityLevel.Warning, ExceptionFlow.Eat, ("_uri", _uri?.ToString()));
                return dic;
            }

            // Descendants searches at any depth, both for Settings here and for keys below.
            var settingsElement = xDocument.Descendants("Settings").FirstOrDefault();

            if (settingsElement == null)
                return dic;

            foreach (var property in collection)
            {
                var propertyKey = property.Key;

                if (property.DesktopUserSpecific && !string.IsNullOrEmpty(GetUserId()))
                    propertyKey = GetUserId() + "_" + propertyKey;

                string value = settingsElement.Descendants().Where(n => n.Name == propertyKey).Select(n => n.Value).FirstOrDefault();

                // FirstOrDefault yields null for a missing key, so absent settings are left out of
                // the result; an empty element yields an empty string.
                if (value is string stringValue)
                    dic[property.Key] = stringValue;
            }

            return dic;
        }

        internal override Task<Dictionary<string, string>> ReadAsync(IEnumerable<CitaviSettingsProperty> collection, CancellationToken cancellationToken)
            => Task.FromResult(Read(collection, cancellationToken));

        internal override int Write(IEnumerable<CitaviSettingsPropertyValue> collection, CancellationToken cancellationToken)
        {
            EnsureInitialized();

            var numberOfWrittenProperties = 0;
            XDocument xDocument = null;
            XElement settingsElement = null;

            // An unreadable file is replaced by an empty document, so the save below overwrites it
            // with only the values in this call.
            if (Exists()) //already exists
            {
                try
                {
                    using (var stream = OpenRead())
                        xDocument = XDocument.Load(stream);
                }
                catch (Exception ex)
                {
                    ex.TrackException(SeverityLevel.Error);
                    xDocument = new XDocument();
                }

                EnsureWriteable();

                settingsElement = xDocument.Descendants("Settings").FirstOrDefault();
            }

            if (xDocument == null || settingsElement == null)
            {
                xDocument = new XDocument();
                settingsElement = new XElement("Settings");
                xDocument.Add(settingsElement);
            }

            settingsElement.SetAttributeValue("version", Environment.InformationalVersion.ToString());

            foreach (var value in collection)
            {
                // Counts every entry, including deletions and deletions of elements that did not
                // exist.
                numberOfWrittenProperties++;
                var property = value.Property;
                var propertyKey = property.Key;
                var serializedValue = value.SerializedValue;

                if (property.DesktopUserSpecific)
                {
                    string userId = GetUserId();

                    if (!string.IsNullOrEmpty(userId))
                        propertyKey = $"{userId}_{propertyKey}";
                }

                var element = settingsElement.Descendants().Where(n => n.Name == propertyKey).FirstOrDefault();
                // A null value means delete.
                if (serializedValue == null)
                {
                    // Item should be deleted, remove element
                    if (element != null)
                        element.Remove();
                }
                else
                {
                    // The cast throws if SerializedValue holds a non-string object.
                    var s = (string)serializedValue ?? string.Empty;

                    if (element != null)
                        element.Value = s;
                    else
                    {
                        // XElement rejects a key that is not a valid XML name, such as one
                        // starting with a digit.
                        element = new XElement(propertyKey, s);

                        settingsElement.Add(element);
                    }
                }
            }

            // Saves the whole document even when the collection is empty, which still refreshes
            // the version attribute.
            xDocument.Save(_uri.LocalPath);

            return numberOfWrittenProperties;
        }

        internal override Task<int> WriteAsync(IEnumerable<CitaviSettingsPropertyValue> collection, CancellationToken cancellationToken)
            => Task.FromResult(Write(collection, cancellationToken));
        #endregion
    }
}
