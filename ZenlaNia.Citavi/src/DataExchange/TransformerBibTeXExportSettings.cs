/*
 * Holds the BibTeX export options, reads them from XML with Load and writes them with Save under
 * the same element names, so a saved file loads back into the same values. An export can overlay
 * one run's options with ApplyTemorarySettings, which snapshots the current options into
 * _savedSettings, and must then call ResetTemporarySettings, which copies that snapshot back and
 * clears it. Clone, the overlay and the restore all go through CopyOptionsFrom, which moves only
 * the option properties. Code and HelpContext stay outside it and are handled by Clone, Load and
 * Save alone.
 */
using System;
using System.Xml;

namespace ZenlaNia.Citavi.DataExchange
{
    /// <summary>
    /// Options of the BibTeX export: field delimiters, the LaTeX packages the output is written
    /// for and the line endings. An export can lay its own options over the transformer's for one
    /// run (ApplyTemorarySettings) and restore them afterwards (ResetTemporarySettings).
    /// </summary>
    public class TransformerBibTeXExportSettings : TransformerSettings
    {
        #region Fields

        /// <summary>
        /// The snapshot taken by the first ApplyTemorarySettings. It is null whenever no overlay is
        /// active, and ResetTemporarySettings uses that null to tell whether anything needs
        /// restoring.
        /// </summary>
        private TransformerBibTeXExportSettings _savedSettings;

        #endregion

        #region Properties

        /// <summary>
        /// Title fields and rich text fields are written with their markup (tagged text, RTF).
        /// </summary>
        public bool ExportTaggedFields { get; set; }

        public BibTeXFieldDelimiter FieldDelimiter { get; set; }

        /// <summary>
        /// The longest a field value may be, in TeX characters; -1 for no limit.
        /// </summary>
        public int MaxFieldLength { get; set; } = -1;

        /// <summary>
        /// The title of a parent reference gets its subtitle appended (as MergeTitleFieldsShortTitle
        /// does for other references).
        /// </summary>
        public bool MergeTitleFieldsParentReference { get; set; }

        /// <summary>
        /// The subtitle is appended to the title, after MergeTitleFieldsShortTitleSeperator.
        /// </summary>
        public bool MergeTitleFieldsShortTitle { get; set; }

        public string MergeTitleFieldsShortTitleSeperator { get; set; } = ":";

        /// <summary>
        /// The title supplement is appended to the title, after
        /// MergeTitleFieldsTitleSupplementSeperator.
        /// </summary>
        public bool MergeTitleFieldsTitleSupplement { get; set; }

        public string MergeTitleFieldsTitleSupplementSeperator { get; set; } = ".";

        public bool PlaceCapitalLettersInBraces { get; set; }

        public bool UseBibLaTeXPackage { get; set; }

        public bool UseCrossRefPackage { get; set; }

        public bool UseLaTeXPackage { get; set; }

        public bool UseLaTeXURLPackage { get; set; }

        public bool UseUnixFormat { get; set; }

        /// <summary>
        /// Years are written with their last two digits (2017 as "17").
        /// </summary>
        public bool YearTwoDigits { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Keeps the current options and takes over those of <paramref name="settings"/>. A second
        /// call before ResetTemporarySettings keeps the options saved by the first.
        /// </summary>
        public void ApplyTemorarySettings(TransformerBibTeXExportSettings settings)
        {
            // A null overlay takes no snapshot either, so a ResetTemporarySettings that follows
            // does nothing.
            if (settings == null)
                return;

            // Only the first overlay is snapshotted. Example: options A, apply B (saves A), apply
            // C (keeps A), reset gives A again, not B.
            if (_savedSettings == null)
                _savedSettings = Clone();

            // Code and HelpContext are not taken from the overlay, because CopyOptionsFrom copies
            // only the fifteen option properties.
            CopyOptionsFrom(settings);
        }

        public void ResetTemporarySettings()
        {
            // Without a pending overlay this returns at once, so callers can reset after every
            // export whether or not they applied anything.
            if (_savedSettings == null)
                return;

            CopyOptionsFrom(_savedSettings);
            // Clearing the snapshot lets the next ApplyTemorarySettings take a fresh one of the
            // restored options.
            _savedSettings = null;
        }

        public TransformerBibTeXExportSettings Clone()
        {
            var clone = new TransformerBibTeXExportSettings();
            clone.CopyOptionsFrom(this);

            // Code and HelpContext lie outside CopyOptionsFrom, so Clone carries them over itself.
            // A null one is simply not assigned.
            if (Code != null)
                clone.Code = Code;

            if (HelpContext != null)
                clone.HelpContext = HelpContext.Clone();

            return clone;
        }

        /// <summary>
        /// A new option property needs a line here as well as a case in Load and an element in
        /// Save. Otherwise Clone and the overlay would drop it while the file still kept it. The
        /// snapshot field and Code are never touched here.
        /// </summary>
        private void CopyOptionsFrom(TransformerBibTeXExportSettings settings)
        {
            ExportTaggedFields = settings.ExportTaggedFields;
            FieldDelimiter = settings.FieldDelimiter;
            MaxFieldLength = settings.MaxFieldLength;
            MergeTitleFieldsParentReference = settings.MergeTitleFieldsParentReference;
            MergeTitleFieldsShortTitle = settings.MergeTitleFieldsShortTitle;
            MergeTitleFieldsShortTitleSeperator = settings.MergeTitleFieldsShortTitleSeperator;
            MergeTitleFieldsTitleSupplement = settings.MergeTitleFieldsTitleSupplement;
            MergeTitleFieldsTitleSupplementSeperator = settings.MergeTitleFieldsTitleSupplementSeperator;
            PlaceCapitalLettersInBraces = settings.PlaceCapitalLettersInBraces;
            UseBibLaTeXPackage = settings.UseBibLaTeXPackage;
            UseCrossRefPackage = settings.UseCrossRefPackage;
            UseLaTeXPackage = settings.UseLaTeXPackage;
            UseLaTeXURLPackage = settings.UseLaTeXURLPackage;
            UseUnixFormat = settings.UseUnixFormat;
            YearTwoDigits = settings.YearTwoDigits;
        }

        /// <summary>
        /// Reads every element up to the end of the reader; unknown elements and values that do
        /// not parse are ignored, so the option keeps its value.
        /// </summary>
        public void Load(XmlReader reader)
        {
            while (reader.Read())
            {
                // Only start tags count; text, whitespace and end tags are skipped. The wrapping
                // BibTeXExportSettings element matches no case and is passed over.
                if (reader.NodeType != XmlNodeType.Element)
                    continue;

                // String switch matching is ordinal and case-sensitive, so an element name must
                // match exactly as Save writes it.
                switch (reader.Name)
                {
                    case "FieldDelimiter":
                        // This overload of Enum.TryParse is case-sensitive. It reads the member
                        // name Save writes and also accepts numeric text.
                        if (Enum.TryParse(reader.ReadString(), out BibTeXFieldDelimiter fieldDelimiter))
                            FieldDelimiter = fieldDelimiter;
                        break;

                    case "ExportTaggedFields":
                        ExportTaggedFields = ReadBoolean(reader, ExportTaggedFields);
                        break;

                    case "MaxFieldLength":
                        // Text such as "-1" parses and means no limit, while text that does not
                        // parse, such as "abc", leaves the current length.
                        if (int.TryParse(reader.ReadString(), out var maxFieldLength))
                            MaxFieldLength = maxFieldLength;
                        break;

                    case "MergeTitleFieldsParentReference":
                        MergeTitleFieldsParentReference = ReadBoolean(reader, MergeTitleFieldsParentReference);
                        break;

                    case "MergeTitleFieldsShortTitle":
                        MergeTitleFieldsShortTitle = ReadBoolean(reader, MergeTitleFieldsShortTitle);
                        break;

                    case "MergeTitleFieldsShortTitleSeperator":
                        // Separators take the element text as it is, without validation, so an
                        // empty element yields an empty separator rather than the ":" default.
                        MergeTitleFieldsShortTitleSeperator = reader.ReadString();
                        break;

                    case "MergeTitleFieldsTitleSupplement":
                        MergeTitleFieldsTitleSupplement = ReadBoolean(reader, MergeTitleFieldsTitleSupplement);
                        break;

                    case "MergeTitleFieldsTitleSupplementSeperator":
                        MergeTitleFieldsTitleSupplementSeperator = reader.ReadString();
                        break;

                    case "PlaceCapitalLettersInBraces":
                        PlaceCapitalLettersInBraces = ReadBoolean(reader, PlaceCapitalLettersInBraces);
                        break;

                    case "UseBibLaTeXPackage":
                        UseBibLaTeXPackage = ReadBoolean(reader, UseBibLaTeXPackage);
                        break;

                    case "UseCrossRefPackage":
                        UseCrossRefPackage = ReadBoolean(reader, UseCrossRefPackage);
                        break;

                    case "UseLaTeXPackage":
                        UseLaTeXPackage = ReadBoolean(reader, UseLaTeXPackage);
                        break;

                    case "UseLaTeXURLPackage":
                        UseLaTeXURLPackage = ReadBoolean(reader, UseLaTeXURLPackage);
                        break;

                    case "UseUnixFormat":
                        UseUnixFormat = ReadBoolean(reader, UseUnixFormat);
                        break;

                    case "YearTwoDigits":
                        YearTwoDigits = ReadBoolean(reader, YearTwoDigits);
                        break;

                    case "Flags":
                        // The Flags element carries Code in both directions, matching the name
                        // Save writes.
                        Code = reader.ReadString();
                        break;

                    case "HelpContext":
                        HelpContext = new TransformerHelpContext(reader);
                        break;
                }
            }
        }

        private static bool ReadBoolean(XmlReader reader, bool currentValue)
        {
            // bool.TryParse ignores case and surrounding whitespace, so "true" and "True" both
            // load. Text like "1" or "yes" fails, and the current value is kept.
            return bool.TryParse(reader.ReadString(), out var value) ? value : currentValue;
        }

        public void Save(XmlWriterSafe writer, bool includeHelpContext)
        {
            writer.WriteStartElement("BibTeXExportSettings");

            // bool.ToString writes "True" or "False", which ReadBoolean parses back.
            writer.WriteElementString("ExportTaggedFields", ExportTaggedFields.ToString());
            // Enum ToString writes the member name, or the number for an undefined value; Load
            // accepts both forms.
            writer.WriteElementString("FieldDelimiter", FieldDelimiter.ToString());
            writer.WriteElementString("MaxFieldLength", MaxFieldLength.ToString());
            writer.WriteElementString("MergeTitleFieldsParentReference", MergeTitleFieldsParentReference.ToString());
            writer.WriteElementString("MergeTitleFieldsShortTitle", MergeTitleFieldsShortTitle.ToString());
            // A null separator is written as an empty element, so after a reload it is "" rather
            // than null or its default.
            writer.WriteElementString("MergeTitleFieldsShortTitleSeperator", MergeTitleFieldsShortTitleSeperator ?? string.Empty);
            writer.WriteElementString("MergeTitleFieldsTitleSupplement", MergeTitleFieldsTitleSupplement.ToString());
            writer.WriteElementString("MergeTitleFieldsTitleSupplementSeperator", MergeTitleFieldsTitleSupplementSeperator ?? string.Empty);
            writer.WriteElementString("PlaceCapitalLettersInBraces", PlaceCapitalLettersInBraces.ToString());
            writer.WriteElementString("UseBibLaTeXPackage", UseBibLaTeXPackage.ToString());
            writer.WriteElementString("UseCrossRefPackage", UseCrossRefPackage.ToString());
            writer.WriteElementString("UseLaTeXPackage", UseLaTeXPackage.ToString());
            writer.WriteElementString("UseLaTeXURLPackage", UseLaTeXURLPackage.ToString());
            writer.WriteElementString("UseUnixFormat", UseUnixFormat.ToString());
            writer.WriteElementString("YearTwoDigits", YearTwoDigits.ToString());

            // An empty Code is left out entirely, so loading such a file keeps whatever Code the
            // instance already holds.
            if (!string.IsNullOrEmpty(Code))
                writer.WriteElementString("Flags", Code);

            // The help context is written only on request, so callers can save the options without
            // it.
            if (includeHelpContext && HelpContext != null)
                HelpContext.Save(writer, "HelpContext");

            writer.WriteEndElement();
        }

        #endregion
    }
}
