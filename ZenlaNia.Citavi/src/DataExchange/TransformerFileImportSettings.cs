/*
 * Holds the settings of a file import: filter strings keyed by culture, a first-line-is-header
 * flag, the initial directory, attachment action and naming, a flags code and a help context. The
 * XML constructor reads these from elements in any order. Save writes them back inside a
 * FileImportSettings element, and Clone copies them into a new instance. Filter returns the string
 * for the current UI culture, with fallbacks.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Xml;

namespace ZenlaNia.Citavi.DataExchange
{
    public class TransformerFileImportSettings : TransformerSettings
    {
        //===================================================================
        // Fields
        //===================================================================

        private Dictionary<string, string> _supportedFiles = new Dictionary<string, string>();
        private bool _firstLineIsHeader;
        private string _initialDirectory;

        //===================================================================
        // Constructor
        //===================================================================
        public TransformerFileImportSettings()
        {

        }

        /// <summary>
        /// Walks every node until Read returns false and reacts only to known element names, so
        /// element order does not matter and unknown elements are ignored. ReadString takes each
        /// element's text content.
        /// </summary>
        internal TransformerFileImportSettings(XmlReader reader)
        {

            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    string nodeValue;

                    switch (reader.Name)
                    {
                        case "AttachmentAction":
                            AttachmentAction = StringUtility.ParseEnum<AttachmentAction>(reader.ReadString());
                            break;

                        case "AttachmentNaming":
                            AttachmentNaming = StringUtility.ParseEnum<AttachmentNaming>(reader.ReadString());
                            break;

                        // A single Filter element is stored under the en culture key.
                        case "Filter":
                            _supportedFiles.Add("en", reader.ReadString());
                            break;

                        // In FilterEx, each child element's name is the culture key and its text
                        // is the filter string. The first entry for a culture wins. The first Read
                        // puts the subtree reader on the FilterEx element itself.
                        case "FilterEx":
                            using (var filterReader = reader.ReadSubtree())
                            {
                                filterReader.Read();
                                while (filterReader.ReadToElement())
                                {
                                    if (!_supportedFiles.ContainsKey(filterReader.Name))
                                    {
                                        _supportedFiles.Add(filterReader.Name, filterReader.ReadString());
                                    }
                                }
                            }
                            break;

                        // The Flags element maps to the inherited Code property.
                        case "Flags":
                            Code = reader.ReadString();
                            break;

                        // Empty or whitespace text gives false. Other text goes through
                        // Convert.ToBoolean, which accepts True or False in any casing and throws
                        // FormatException for anything else.
                        case "FirstLineIsHeader":
                            nodeValue = reader.ReadString();
                            _firstLineIsHeader = !nodeValue.Trim().Equals(string.Empty) && Convert.ToBoolean(nodeValue);
                            break;

                        case "InitialDirectory":
                            _initialDirectory = reader.ReadString();
                            break;

                        case "HelpContext":
                            HelpContext = new TransformerHelpContext(reader);
                            break;

                        default:
                            break;
                    }
                }
            }
        }

        public AttachmentAction AttachmentAction { get; set; }

        public AttachmentNaming AttachmentNaming { get; set; }

        /// <summary>
        /// Tries the two-letter code of the current thread's UI culture first, then the first
        /// enumerated entry, then an empty string. Example: with en and de entries, a de-DE UI gets
        /// the de string and a fr-FR UI gets whichever entry enumerates first.
        /// </summary>
        public string Filter
        {
            get
            {
                string fileString;
                if (_supportedFiles.TryGetValue(Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName, out fileString))
                    return fileString;

                foreach (var item in _supportedFiles)
                    return item.Value;

                return string.Empty;
            }
        }

        public bool FirstLineIsHeader
        {
            get
            {
                return _firstLineIsHeader;
            }

            set
            {
                _firstLineIsHeader = value;
            }
        }

        public string InitialDirectory
        {
            get
            {
                return _initialDirectory;
            }

            set
            {
                _initialDirectory = value;
            }
        }

        /// <summary>
        /// A null or empty culture means en. The indexer overwrites any existing entry for that
        /// culture instead of throwing.
        /// </summary>
        internal void AddSupportedFileTypeString(string fileDialogFilterString, string culture = null)
        {
            culture = string.IsNullOrEmpty(culture) ? "en" : culture;
            _supportedFiles[culture] = fileDialogFilterString;
        }

        /// <summary>
        /// Filter strings are copied entry by entry into the new instance's own dictionary.
        /// HelpContext is copied through its Clone rather than shared.
        /// </summary>
        internal TransformerFileImportSettings Clone()
        {
            var transform = new TransformerFileImportSettings();
            foreach (KeyValuePair<string, string> supportedFile in _supportedFiles)
            {
                transform._supportedFiles.Add(supportedFile.Key, supportedFile.Value);
            }

            transform._firstLineIsHeader = _firstLineIsHeader;
            transform._initialDirectory = _initialDirectory;

            if (Code != null)
                transform.Code = Code;

            if (HelpContext != null)
                transform.HelpContext = HelpContext.Clone();

            return transform;
        }

        /// <summary>
        /// Filters are always written in the FilterEx form, never as a single Filter element. Each
        /// culture key becomes an element name.
        /// </summary>
        internal void Save(XmlWriterSafe writer)
        {
            writer.WriteStartElement("FileImportSettings");

            #region FilterEx
            writer.WriteStartElement("FilterEx");
            foreach (KeyValuePair<string, string> supportedFile in _supportedFiles)
            {
                writer.WriteElementString(supportedFile.Key, supportedFile.Value);
            }

            writer.WriteEndElement();
            #endregion

            #region FirstLineIsHeader
            // bool.ToString writes True or False, which the reader passes through
            // Convert.ToBoolean.
            writer.WriteElementString("FirstLineIsHeader", FirstLineIsHeader.ToString());
            #endregion

            #region AttachmentAction
            writer.WriteElementString("AttachmentAction", AttachmentAction.ToString());
            #endregion

            #region AttachmentNaming
            writer.WriteElementString("AttachmentNaming", AttachmentNaming.ToString());
            #endregion

            #region Flags
            // Flags and InitialDirectory are left out when empty, so the reader leaves them unset
            // on reload.
            if (!string.IsNullOrEmpty(Code))
            {
                writer.WriteElementString("Flags", Code);
            }
            #endregion

            #region InitialDirectory
            if (!string.IsNullOrEmpty(InitialDirectory))
            {
                writer.WriteElementString("InitialDirectory", InitialDirectory);
            }
            #endregion

            #region HelpContext
            // Written under the name HelpContext, which is the element name the reader matches.
            if (HelpContext != null)
            {
                HelpContext.Save(writer, "HelpContext");
            }
            #endregion

            writer.WriteEndElement();
        }
    }
}
