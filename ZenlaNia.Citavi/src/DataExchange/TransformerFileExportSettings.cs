/*
 * Holds what a file export transformer needs besides its code: file dialog filters keyed by
 * two-letter language code, the record delimiter and two flags. The XmlReader constructor fills
 * these from settings XML, Save writes them back, and Clone makes a copy with its own dictionary
 * and delimiter. FileDialogFilter picks the filter for the current UI language, and
 * DefaultFileExtension derives an extension from that filter, so both depend only on the
 * dictionary.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Xml;

namespace ZenlaNia.Citavi.DataExchange
{
    /// <summary>
    /// Settings of a file export transformer: the file dialog filters per language, the record
    /// delimiters and whether each field value goes on a row of its own.
    /// </summary>
    public class TransformerFileExportSettings : TransformerSettings
    {
        #region Fields

        /// <summary>
        /// Keys are two-letter language codes such as "en" or "de", and values are file dialog
        /// filter strings. The "en" key also takes the single filter of the older Filter element.
        /// </summary>
        private Dictionary<string, string> _supportedFiles = new Dictionary<string, string>();

        #endregion

        #region Constructors

        public TransformerFileExportSettings()
        {
            RecordDelimiter = new ExportRecordDelimiter();
        }

        /// <summary>
        /// Reads every element up to the end of the reader; unknown elements are ignored.
        /// </summary>
        internal TransformerFileExportSettings(XmlReader reader) : this()
        {
            // Elements are matched by name, so their order does not matter. The loop consumes
            // everything left in the reader.
            while (reader.Read())
            {
                if (reader.NodeType != XmlNodeType.Element)
                    continue;

                switch (reader.Name)
                {
                    case "Filter":
                        // The single-language Filter element always sets "en", replacing an "en"
                        // entry that an earlier FilterEx supplied.
                        _supportedFiles["en"] = reader.ReadString();
                        break;

                    case "FilterEx":
                        // Disposing the subtree reader leaves the outer reader on the FilterEx end
                        // tag, so the language children never reach the outer switch.
                        using (var filterReader = reader.ReadSubtree())
                        {
                            // Moves onto the FilterEx element itself, so the loop starts among its
                            // children; each child's element name is the language code.
                            filterReader.Read();
                            while (filterReader.ReadToElement())
                            {
                                // An existing key wins, so a language already set by an earlier
                                // Filter element or by a repeated child is not overwritten.
                                if (!_supportedFiles.ContainsKey(filterReader.Name))
                                    _supportedFiles.Add(filterReader.Name, filterReader.ReadString());
                            }
                        }
                        break;

                    case "Flags":
                        Code = reader.ReadString();
                        break;

                    case "OneRowPerField":
                        var oneRowPerField = reader.ReadString();
                        // Empty or whitespace text means false. Other text goes to
                        // Convert.ToBoolean, which accepts "true" or "false" in any case and
                        // throws FormatException otherwise.
                        OneRowPerField = !string.IsNullOrWhiteSpace(oneRowPerField) && Convert.ToBoolean(oneRowPerField);
                        break;

                    case "SupportExportToClipboard":
                        var supportExportToClipboard = reader.ReadString();
                        // Same rule as OneRowPerField.
                        SupportExportToClipobard = !string.IsNullOrWhiteSpace(supportExportToClipboard) && Convert.ToBoolean(supportExportToClipboard);
                        break;

                    case "ExportRecordDelimiter":
                        // Reading through a subtree keeps the delimiter's child elements away from
                        // the outer switch.
                        using (var delimiterReader = reader.ReadSubtree())
                            RecordDelimiter = new ExportRecordDelimiter(delimiterReader);
                        break;

                    case "HelpContext":
                        HelpContext = new TransformerHelpContext(reader);
                        break;
                }
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// The filter for the current UI language, else the first one, else an empty string.
        /// </summary>
        public string FileDialogFilter
        {
            get
            {
                // With UI culture de-DE, the key looked up is "de".
                if (_supportedFiles.TryGetValue(Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName, out var filter))
                    return filter;

                // If the UI language has no entry, the first entry the dictionary enumerates is
                // used.
                foreach (var item in _supportedFiles)
                    return item.Value;

                return string.Empty;
            }
        }

        /// <summary>
        /// The extension (with its dot) of the first file type in <see cref="FileDialogFilter"/>,
        /// e.g. ".ris" for "RIS (*.ris)|*.ris"; ".txt" when the filter names none.
        /// </summary>
        public string DefaultFileExtension
        {
            get
            {
                var filter = FileDialogFilter;
                var parts = filter.Split('|');
                // Filters come as "description|pattern" pairs; the patterns are the odd parts.
                for (var i = 1; i < parts.Length; i += 2)
                {
                    // For "RIS (*.ris)|*.ris|All files (*.*)|*.*", i=1 gives "*.ris" and the
                    // result is ".ris". A filter with only "*.*" yields ".*", which is skipped, so
                    // ".txt" is returned.
                    foreach (var pattern in parts[i].Split(';'))
                    {
                        var extension = System.IO.Path.GetExtension(pattern.Trim());
                        // Skips wildcard extensions such as ".*" or ".r*". A pattern like "*.RIS"
                        // is returned as ".ris".
                        if (!string.IsNullOrEmpty(extension) && extension != ".*" && extension.IndexOf('*') < 0)
                            return extension.ToLowerInvariant();
                    }
                }

                // Also reached for an empty filter, where Split yields a single part and the loop
                // body never runs.
                return ".txt";
            }
        }

        public bool OneRowPerField { get; set; }

        public ExportRecordDelimiter RecordDelimiter { get; set; }

        public bool SupportExportToClipobard { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// A null or empty culture is stored as "en"; an entry for the same culture is replaced.
        /// </summary>
        internal void AddSupportedFileTypeString(string fileDialogFilterString, string culture = null)
        {
            culture = string.IsNullOrEmpty(culture) ? "en" : culture;
            _supportedFiles[culture] = fileDialogFilterString;
        }

        internal TransformerFileExportSettings Clone()
        {
            // A null RecordDelimiter becomes a default one, so the copy always has a delimiter.
            var clone = new TransformerFileExportSettings
            {
                OneRowPerField = OneRowPerField,
                SupportExportToClipobard = SupportExportToClipobard,
                RecordDelimiter = RecordDelimiter?.Clone() ?? new ExportRecordDelimiter()
            };

            // The copy gets its own dictionary, so filters added to the clone leave the original
            // unchanged.
            foreach (var supportedFile in _supportedFiles)
                clone._supportedFiles.Add(supportedFile.Key, supportedFile.Value);

            // The compiled assembly is not copied; the clone compiles its own Code the first time
            // its Assembly is read.
            if (Code != null)
                clone.Code = Code;

            if (HelpContext != null)
                clone.HelpContext = HelpContext.Clone();

            return clone;
        }

        internal void Save(XmlWriterSafe writer)
        {
            writer.WriteStartElement("FileExportSettings");

            // Filters are always saved as FilterEx, even when empty. A file read with a legacy
            // Filter element is therefore written back with that filter as the "en" child.
            writer.WriteStartElement("FilterEx");
            foreach (var supportedFile in _supportedFiles)
                writer.WriteElementString(supportedFile.Key, supportedFile.Value);
            writer.WriteEndElement();

            // bool.ToString gives "True" or "False", which the reading constructor accepts.
            writer.WriteElementString("OneRowPerField", OneRowPerField.ToString());
            writer.WriteElementString("SupportExportToClipboard", SupportExportToClipobard.ToString());

            RecordDelimiter?.Save(writer);

            // Flags is left out when Code is null or empty, and reading such a file leaves Code
            // null.
            if (!string.IsNullOrEmpty(Code))
                writer.WriteElementString("Flags", Code);

            if (HelpContext != null)
                HelpContext.Save(writer, "HelpContext");

            writer.WriteEndElement();
        }

        #endregion
    }
}
