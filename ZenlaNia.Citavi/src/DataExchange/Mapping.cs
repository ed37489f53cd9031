/*
 * Turns raw bibliographic record text into a list of typed ImportItem values. It uses a
 * reference-type mapping to pick the record's type and a field mapping collection to pull out the
 * fields for that type. Matches first normalizes the text through TeX decoding, a Greek-letter
 * substitution and Unicode normalization, and joins continuation lines onto tagged lines. It then
 * detects the reference type and walks each tagged line through the matching fields, resolving
 * person roles, electronic locations and ISSNs and merging call numbers or series titles. The XML
 * constructor and Save read and write the same Mapping element, including the person role table
 * that Matches consults, and Validate fills in missing field mappings by cloning template
 * mappings.
 */
using ZenlaNia.ApplicationInsights;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Xml;

namespace ZenlaNia.Citavi.DataExchange
{
    public class Mapping
    {
        #region Variables
        private ReferenceTypeMapping _referenceTypeMapping;
        private ImportFieldMappingCollection _fieldMappingCollection;
        private RecordLayout _recordLayout;
        /// <summary>
        /// Created on first use by ConvertTeXFormatString and reused after that.
        /// </summary>
        private TeXEncoding _teXEncoding;
        internal const string RISCitaviTag = "M4  - Citavi";
        /// <summary>
        /// Cache for LibraryHasRequiredPattern; it stays null until a library field has been found
        /// in the default field mapping.
        /// </summary>
        private bool? _libraryHasRequiredPattern;
        #endregion Variables
        #region Properties
        /// <summary>
        /// Person role patterns keyed by reference type; the ImportReferenceType.None key holds the
        /// general list, which is used when a type has no list of its own.
        /// </summary>
        internal Dictionary<ImportReferenceType, List<(ImportFieldType fieldType, string pattern)>> PersonRoleMappings { get; set; } = new();
        #endregion Properties
        #region Constructor
        /// <summary>
        /// Starts with empty reference type and field mappings and an empty PersonRoleMappings
        /// dictionary.
        /// </summary>
        public Mapping(RecordLayout recordLayout)
        {
            _referenceTypeMapping = new ReferenceTypeMapping();
            _fieldMappingCollection = new ImportFieldMappingCollection();
            _recordLayout = recordLayout;
        }

        /// <summary>
        /// Reads child elements in document order and ignores unknown names. ReadFieldMappingTable
        /// reads _referenceTypeMapping.DefaultReferenceType, so a ReferenceTypeMapping element has
        /// to come before FieldMappingTable; any mapping whose element is absent stays null.
        /// </summary>
        internal Mapping(XmlReader reader, RecordLayout recordLayout)
        {
            while (XmlReaderUtility.ReadToElement(reader))
            {
                switch (reader.Name)
                {
                    case "ReferenceTypeMapping":
                        _referenceTypeMapping = new ReferenceTypeMapping(reader);
                        break;
                    case "FieldMappingTable":
                        ReadFieldMappingTable(reader, recordLayout);
                        break;
                    case "PersonRoleMappings":
                        ReadPersonRoleMappings(reader);
                        break;
                }
            }

            // Runs after the loop so the tag fix-up sees the final reference type mapping.
            RestoreTabularReferenceTypeTags(recordLayout);
            _recordLayout = recordLayout;
        }
        #endregion Constructor

        #region Methods
        /// <summary>
        /// These are the three formats whose tags get their tabular prefix restored after loading.
        /// </summary>
        private static bool IsTabularFormat(ImportRecordFormat format) =>
            format == ImportRecordFormat.Excel
            || format == ImportRecordFormat.SQLite
            || format == ImportRecordFormat.TextTabular;

        private void ReadFieldMappingTable(XmlReader reader, RecordLayout recordLayout)
        {
            // The subtree reader limits the collection's parsing to this element, and disposing it
            // leaves the outer reader on the table's end element.
            using (var subReader = reader.ReadSubtree())
                _fieldMappingCollection = new ImportFieldMappingCollection(subReader, _referenceTypeMapping.DefaultReferenceType);
            // USMARC layouts that have a subfield delimiter get the person role field tag set on
            // the loaded collection.
            if (recordLayout.Format == ImportRecordFormat.Usmarc && !string.IsNullOrEmpty(recordLayout.SubfieldDelimiter))
                _fieldMappingCollection.SetUSMARCPersonRoleFieldTag();

            if (IsTabularFormat(recordLayout.Format))
                _fieldMappingCollection.RestoreTabularTagPrefix();
        }

        /// <summary>
        /// Adds one (field type, pattern) pair per PersonRoleMapping element to the list for its
        /// referencetype attribute, or to the ImportReferenceType.None list when that attribute is
        /// absent. A failure on one element is reported, and reading continues with the next
        /// element.
        /// </summary>
        private void ReadPersonRoleMappings(XmlReader reader)
        {
            using var subReader = reader.ReadSubtree();
            while (XmlReaderUtility.ReadToElement(subReader))
            {
                if (reader.Name != "PersonRoleMapping") continue;
                try
                {
                    subReader.MoveToAttribute("type");
                    var fieldType = StringUtility.ParseEnum<ImportFieldType>(subReader.Value);
                    subReader.MoveToAttribute("pattern");
                    var pattern = reader.Value;
                    var refType = ImportReferenceType.None;
                    if (subReader.MoveToAttribute("referencetype"))
                        refType = StringUtility.ParseEnum<ImportReferenceType>(subReader.Value);
                    // The list for a reference type is created when its first pair is seen.
                    if (!PersonRoleMappings.ContainsKey(refType))
                        PersonRoleMappings[refType] = new List<(ImportFieldType fieldType, string pattern)>();
                    PersonRoleMappings[refType].Add((fieldType, pattern));
                }
                catch (Exception e)
                {
                    Telemetry.TrackException(e);
                }
            }
        }

        /// <summary>
        /// Rewrites every reference-type field tag through ImportField.RestoreTabularTagPrefix,
        /// doing for the type mapping what ReadFieldMappingTable does for the field mappings.
        /// </summary>
        private void RestoreTabularReferenceTypeTags(RecordLayout recordLayout)
        {
            if (!IsTabularFormat(recordLayout.Format) || _referenceTypeMapping == null)
                return;

            foreach (var field in _referenceTypeMapping.FieldList)
            {
                field.Tag = ImportField.RestoreTabularTagPrefix(field.Tag);
            }
        }

        /// <summary>
        /// Builds a new Mapping around a clone of the record layout, then replaces its empty
        /// mappings with clones of this instance's field mapping collection and reference type
        /// mapping.
        /// </summary>
        public Mapping Clone()
        {
            var mapping = new Mapping(_recordLayout.Clone());
            mapping._fieldMappingCollection = _fieldMappingCollection.Clone();
            mapping._referenceTypeMapping = _referenceTypeMapping.Clone();
            return mapping;
        }

        /// <summary>
        /// Reduces TeX markup to plain text in place. Escaped braces are parked as $$$5 and $$$6 so
        /// that the brace stripping further down keeps them as literal braces.
        /// </summary>
        private void ConvertTeXFormatString(ref string input)
        {
            if(_teXEncoding == null)
                _teXEncoding = new TeXEncoding();

            input = input.Replace(@"\{", "$$$5");
            input = input.Replace(@"\}", "$$$6");
            // TeX sequences are turned into Unicode before HTML entities are decoded.
            input = _teXEncoding.GetUnicodeString(input);
            input = WebUtility.HtmlDecode(input);
            // Removes each backslash together with everything up to the next opening brace, and
            // then all remaining braces. E.g. \textit{A$$$5b$$$6} becomes A$$$5b$$$6} here,
            // A$$$5b$$$6 after the brace removal, and A{b} once the placeholders are restored.
            input = Regex.Replace(input, @"\\.+?\{", string.Empty);
            input = input.Replace("{", string.Empty);
            input = input.Replace("}", string.Empty);
            input = input.Replace("$$$5", "{");
            input = input.Replace("$$$6", "}");
        }

        private void ConvertGreekLettersFromRM(ref string record)
        {
            #region Greek Alphabet
            record = record.Replace('Ó', 'α');
            record = record.Replace("\u0005" + "A" + "\u0006", "Α");
            record = record.Replace('ß', 'β');
            record = record.Replace("\u0005" + "B" + "\u0006", "Β");
            record = record.Replace("\u0005" + "g" + "\u0006", "γ");
            record = record.Replace("Ô\u0006", "Γ");
            record = record.Replace("\u0005" + "D" + "\u0006", "Δ");
            record = record.Replace('Ù', 'δ');
            record = record.Replace('¯', 'ε');
            record = record.Replace("\u0005" + "E" + "\u0006", "Ε");
            record = record.Replace("\u0005" + "z" + "\u0006", "ζ");
            record = record.Replace("\u0005" + "Z" + "\u0006", "Ζ");
            record = record.Replace("\u0005" + "h" + "\u0006", "η");
            record = record.Replace("\u0005" + "H" + "\u0006", "Η");
            record = record.Replace('Ú', 'θ');
            record = record.Replace("\u0005" + "Q" + "\u0006", "Θ");
            record = record.Replace("\u0005" + "I" + "\u0006", "Ι");
            record = record.Replace("\u0005" + "i" + "\u0006", "ι");
            record = record.Replace("\u0005" + "K" + "\u0006", "Κ");
            record = record.Replace("\u0005" + "k" + "\u0006", "κ");
            record = record.Replace("\u0005" + "L" + "\u0006", "Λ");
            record = record.Replace("\u0005" + "l" + "\u0006", "λ");
            record = record.Replace("\u0005" + "M" + "\u0006", "Μ");
            record = record.Replace("\u0005" + "µ", "μ");
            record = record.Replace("\u0005" + "N" + "\u0006", "Ν");
            record = record.Replace("\u0005" + "n" + "\u0006", "ν");
            record = record.Replace("\u0005" + "X" + "\u0006", "Ξ");
            record = record.Replace("\u0005" + "x" + "\u0006", "ξ");
            record = record.Replace("\u0005" + "O" + "\u0006", "Ο");
            record = record.Replace("\u0005" + "o" + "\u0006", "ο");
            record = record.Replace("\u0005" + "P" + "\u0006", "Π");
            record = record.Replace('Ò', 'π');
            record = record.Replace("\u0005" + "R" + "\u0006", "Ρ");
            record = record.Replace("\u0005" + "r" + "\u0006", "ρ");
            record = record.Replace('õ', 'Σ');
            record = record.Replace('Õ', 'σ');
            record = record.Replace("\u0005" + "T" + "\u0006", "Τ");
            record = record.Replace('þ', 'τ');
            record = record.Replace("\u0005" + "U" + "\u0006", "Υ");
            record = record.Replace("\u0005" + "u" + "\u0006", "υ");
            record = record.Replace('Þ', 'Φ');
            record = record.Replace("\u0005" + "f" + "\u0006", "φ");
            record = record.Replace("\u0005" + "C" + "\u0006", "Χ");
            record = record.Replace("\u0005" + "c" + "\u0006", "χ");
            record = record.Replace("\u0005" + "Y" + "\u0006", "Ψ");
            record = record.Replace("\u0005" + "y" + "\u0006", "ψ");
            record = record.Replace("Û\u0005", "Ω");
            record = record.Replace("w\u0006", "ω");
            #endregion
        }

        /// <summary>
        /// Tries the person fields of the default field mapping in list order and returns the first
        /// successful match, or null when none match. A field whose IsPersonField is null counts as
        /// not a person field.
        /// </summary>
        public Match GetFirstPersonMatch(string input)
        {
            foreach (ImportField importField in _fieldMappingCollection.DefaultFieldMapping.FieldList)
            {
                if (!importField.IsPersonField.GetValueOrDefault())
                    continue;

                var match = importField.MatchFullText(input);
                if (match.Success) return match;
            }

            return null;
        }

        /// <summary>
        /// Collects every match of every person field of the default field mapping, in field order,
        /// so a name matched by several fields appears more than once.
        /// </summary>
        public List<string> GetPersonNames(string input)
        {
            var personNames = new List<string>();
            foreach (ImportField importField in _fieldMappingCollection.DefaultFieldMapping.FieldList)
            {
                if (!importField.IsPersonField.GetValueOrDefault())
                    continue;

                foreach (Match match in importField.MatchesFullText(input))
                {
                    // Each match is expected to begin with the field's tag: its first Tag.Length
                    // characters are cut off and the rest is trimmed. E.g. tag "AU  - " and match
                    // "AU  - Smith, J. " give "Smith, J.".
                    personNames.Add(match.Value.Remove(0, importField.Tag.Length).Trim());
                }
            }

            return personNames;
        }

        /// <summary>
        /// Groups input lines into tagged records. A line matching RecordTagLayout starts a new
        /// entry, any other line is trimmed and appended to the current entry after a CRLF, and
        /// lines before the first tagged line are dropped. E.g. lines "TI  - A", "  long title" and
        /// "AU  - X" give "TI  - A\r\nlong title" and "AU  - X" when the layout matches the TI and
        /// AU lines.
        /// </summary>
        private List<string> FormatInputString(string input)
        {
            var formatedString = new List<string>();
            // Splitting on both CR and LF with RemoveEmptyEntries also drops blank lines.
            var lines = input.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (var line in lines)
            {
                if (Regex.IsMatch(line, _recordLayout.RecordTagLayout, RegexOptions.Multiline))
                {
                    formatedString.Add(line);
                }
                else if (formatedString.Count > 0)
                {
                    formatedString[formatedString.Count - 1] += "\r\n" + line.Trim();
                }
            }

            return formatedString;
        }

        /// <summary>
        /// Parses one record text into import items and updates importReferenceType with the
        /// detected type. The caller's value is the starting type and is kept if nothing is
        /// detected. An empty or null input yields an empty list. Any exception during parsing is
        /// reported, and the items gathered up to then are returned.
        /// </summary>
        internal List<ImportItem> Matches(string input, ref ImportReferenceType importReferenceType)
        {
            var importedRecords = new List<ImportItem>();
            if (string.IsNullOrEmpty(input)) return importedRecords;

            try
            {
                // TeX records, and records from the two transformers named here, get TeX decoding.
                if (_recordLayout.Format == ImportRecordFormat.TeX ||
                    _recordLayout.Transformer.Id == Transformer.MendeleyTransfromerId ||
                    _recordLayout.Transformer.Id == Transformer.ZoteroTransformerId)
                {
                    ConvertTeXFormatString(ref input);
                }

                if (_recordLayout.Encoding == "850") ConvertGreekLettersFromRM(ref input);
                // Normalize without arguments applies Unicode form C, so composed and decomposed
                // accents look the same to the regex matching that follows.
                if (!input.IsNormalized()) input = input.Normalize();

                #region Determine the reference type
                var formatedString = FormatInputString(input);
                // This mapping is looked up with the type the caller passed in, before detection
                // runs. It is used only for the required-pattern check on empty location fields.
                var fieldMapping = _fieldMappingCollection[importReferenceType];
                foreach (string record in formatedString)
                {
                    string[] recordItems;
                    // With a subfield delimiter, a record is split by that regex into items;
                    // without one, the whole record is the only item.
                    if (!string.IsNullOrEmpty(_recordLayout.SubfieldDelimiter))
                        recordItems = Regex.Split(record, _recordLayout.SubfieldDelimiter);
                    else
                        recordItems = new[] { record };
                    // Every reference-type field that matches a record and yields a non-empty
                    // value for one of its items sets the type. The break only leaves the item
                    // loop, so later fields and later records can overwrite the type, and the last
                    // such hit wins.
                    foreach (var field in ReferenceTypeMapping.GetImportFieldMatches(record))
                    {
                        foreach (string recordItem in recordItems)
                        {
                            if (field.IsFieldMatch(recordItem))
                            {
                                if (!string.IsNullOrEmpty(field.Match(recordItem)))
                                {
                                    importReferenceType = field.ReferenceTypeId;
                                    break;
                                }
                            }
                        }
                    }
                }
                #endregion

                // For MARC and OPAC formats, a type found in the control field overrides the one
                // detected from field text; a None result leaves it unchanged.
                if (_recordLayout.Format == ImportRecordFormat.Usmarc || _recordLayout.Format == ImportRecordFormat.Unimarc || _recordLayout.Format == ImportRecordFormat.Opac)
                {
                    var importReferenceTypeFromControlField = ReferenceTypeMapping.MatchMARCControlField(input);
                    if (importReferenceTypeFromControlField != ImportReferenceType.None)
                        importReferenceType = importReferenceTypeFromControlField;
                }

                // With these two tag layouts, leading whitespace is trimmed before tag and field
                // matching, while the role and location helpers below still get the untrimmed
                // item.
                var regexIncludesLeadingWhitespaces = _recordLayout.RecordTagLayout == "^.+?:" || _recordLayout.RecordTagLayout == "^...";
                // The general role list (key None) is replaced by the list for the detected type
                // when there is one; when neither exists, null is passed on.
                var personRoleMapping = PersonRoleMappings.ContainsKey(ImportReferenceType.None) ? PersonRoleMappings[ImportReferenceType.None] : null;
                // if this mapping has role mappings for this referencetype, use this one instead of the general one
                if (PersonRoleMappings.ContainsKey(importReferenceType))
                    personRoleMapping = PersonRoleMappings[importReferenceType];
                foreach (string record in formatedString)
                {
                    string[] recordItems;
                    if (!string.IsNullOrEmpty(_recordLayout.SubfieldDelimiter))
                        recordItems = Regex.Split(record, _recordLayout.SubfieldDelimiter);
                    else
                        recordItems = new[] { record };
                    // These two trackers are reset for each record, so the call number and series
                    // title merging below only joins items from the same record.
                    var previousLocationLibrary = new ImportItem() { FieldType = ImportFieldType.None, Value = string.Empty };
                    var prevReference = new ImportItem() { FieldType = ImportFieldType.None, Value = string.Empty };
                    var field_tagName = regexIncludesLeadingWhitespaces ? record.TrimStart() : record;
                    var skipRecord = false;

                    // Fields of the detected type's mapping are tried in list order, and only
                    // fields whose tag matches the record look at its items.
                    foreach (var field in _fieldMappingCollection[importReferenceType].FieldList)
                    {
                        if (field.IsTagMatch(field_tagName))
                        {
                            foreach (string recordItem in recordItems)
                            {
                                var field_recordItem = regexIncludesLeadingWhitespaces ? recordItem.TrimStart() : recordItem;
                                if (field.IsFieldMatch(field_recordItem))
                                {
                                    var item = new ImportItem();
                                    if (field.IsPersonField.GetValueOrDefault())
                                    {
                                        // The item type comes from the role that ValidatePerson
                                        // returns, not from the field's own type.
                                        var personRole = field.ValidatePerson(recordItem, record, _recordLayout.SubfieldDelimiter, personRoleMapping);
                                        // The mapped field's type decides whether the role gets
                                        // the parent reference prefix, unless the role has it already.
                                        if (field.FieldType.ToString().IndexOf("ParentReference") != -1 && personRole.ToString().IndexOf("ParentReference") == -1)
                                            personRole = (ImportFieldType)Enum.Parse(typeof(ImportFieldType), "ParentReference" + personRole.ToString());
                                        item.FieldType = personRole;
                                        // create import items for person notes
                                        var personNote = field.GetPersonNotes(recordItem, record, _recordLayout.SubfieldDelimiter);
                                        if (!personNote.IsEmpty)
                                        {
                                            importedRecords.Add(personNote);
                                        }
                                    }
                                    else if (field.IsOrganizationField)
                                    {
                                        // Organizations also get their role from ValidatePerson,
                                        // but without the parent-reference prefixing.
                                        var organizationRole = field.ValidatePerson(recordItem, record, _recordLayout.SubfieldDelimiter, personRoleMapping);
                                        item.FieldType = organizationRole;
                                    }
                                    else
                                    {
                                        if (field.IsLocationElectronicField)
                                        {
                                            // A None result means the item is not an electronic
                                            // location for this field, so it is skipped.
                                            item.FieldType = field.ValidateElectronicLocation(recordItem, record, _recordLayout.SubfieldDelimiter);
                                            if (item.FieldType == ImportFieldType.None)
                                                continue;
                                            item.Value = field.Match(field_recordItem);

                                            // Abstract and table-of-contents links are stored as
                                            // LocationElectronic followed by a
                                            // LocationElectronicNotes item naming the kind; other
                                            // types are stored as they are.
                                            switch (item.FieldType)
                                            {
                                                case ImportFieldType.Abstract:
                                                    item.FieldType = ImportFieldType.LocationElectronic;
                                                    importedRecords.Add(item);
                                                    prevReference = item;
                                                    var notes = new ImportItem()
                                                    {
                                                        FieldType = ImportFieldType.LocationElectronicNotes, Value = "Abstract"
                                                    };
                                                    importedRecords.Add(notes);
                                                    break;
                                                case ImportFieldType.TableOfContents:
                                                    item.FieldType = ImportFieldType.LocationElectronic;
                                                    importedRecords.Add(item);
                                                    prevReference = item;
                                                    var notes2 = new ImportItem()
                                                    {
                                                        FieldType = ImportFieldType.LocationElectronicNotes, Value = "TableOfContents"
                                                    };
                                                    importedRecords.Add(notes2);
                                                    break;
                                                default:
                                                    importedRecords.Add(item);
                                                    prevReference = item;
                                                    break;
                                            }
                                            // Electronic locations bypass the empty-value check
                                            // and the merging below, so they are added even when
                                            // their value is empty.
                                            continue;
                                        }

                                        // An ISSN field whose item is an electronic ISSN maps
                                        // PeriodicalIssn to PeriodicalEIssn and any other ISSN
                                        // type to ParentReferencePeriodicalEIssn.
                                        if (field.IsIssnField && field.IsElectronicIssnMatch(recordItem, record, _recordLayout.SubfieldDelimiter))
                                            item.FieldType = field.FieldType == ImportFieldType.PeriodicalIssn ? ImportFieldType.PeriodicalEIssn : ImportFieldType.ParentReferencePeriodicalEIssn;
                                        else
                                            item.FieldType = field.FieldType;
                                    }


                                    // Items with an empty value are not added; the final branch
                                    // below handles empty location values.
                                    item.Value = field.Match(field_recordItem);

                                    if (!string.IsNullOrEmpty(item.Value))
                                    {
                                        // This branch handles two call numbers in a row within one
                                        // record. If a library item was seen earlier, it is added
                                        // again so that it comes before the new call number.
                                        // Otherwise, for the listed tags, the new part is appended
                                        // to the last list entry, which stands for the previous
                                        // call number.
                                        if (item.FieldType == ImportFieldType.LocationCallNumber && prevReference.FieldType == ImportFieldType.LocationCallNumber)
                                        {
                                            if (!string.IsNullOrEmpty(previousLocationLibrary.Value))
                                            {
                                                importedRecords.Add(previousLocationLibrary);
                                            }
                                            // 050 ist die LC-Tag
                                            // 090 ist ein lokaler RLIN-Tag '$a' subfield
                                            // '$a Classification number (R)'
                                            // The classification number (without the book number).
                                            else if (field.Tag == "050" || field.Tag == "090" || field.Tag == "094" || field.Tag == "852" || field.Tag == "082")
                                            {
                                                // E.g. for tag 050, a previous QA76.9 and a new .D3
                                                // merge to QA76.9.D3; tag 852 joins with a space and
                                                // gives QA76.9 .D3.
                                                var previousItem = importedRecords[importedRecords.Count - 1];
                                                importedRecords.RemoveAt(importedRecords.Count - 1);
                                                if (field.Tag == "852")
                                                    previousItem.Value += " " + item.Value;
                                                else
                                                    previousItem.Value += item.Value;

                                                item = previousItem;
                                            }
                                        }
                                        else if (item.FieldType == ImportFieldType.SeriesTitle && prevReference.FieldType == ImportFieldType.SeriesTitle)
                                        {
                                            // Consecutive series titles are joined with a space
                                            // into the last list entry, e.g. "Lecture notes" and
                                            // "in physics" become "Lecture notes in physics".
                                            var previousItem = importedRecords[importedRecords.Count - 1];
                                            importedRecords.RemoveAt(importedRecords.Count - 1);
                                            previousItem.Value += " " + item.Value;
                                            item = previousItem;
                                        }
                                        else if ((item.FieldType == ImportFieldType.Price || item.FieldType == ImportFieldType.ParentReferencePrice) && !field.ValidatePrice(item.Value))
                                        {
                                            // Prices that fail ValidatePrice are dropped without
                                            // updating the trackers.
                                            continue;
                                        }

                                        importedRecords.Add(item);

                                        // The last library seen is kept so that a later run of
                                        // call numbers can repeat it.
                                        if (item.FieldType == ImportFieldType.LocationLibrary)
                                            previousLocationLibrary = item;
                                        prevReference = item;
                                    }
                                    else if ((item.FieldType == ImportFieldType.LocationCallNumber || item.FieldType == ImportFieldType.LocationLibrary) && fieldMapping.IsLocationFieldWithRequiredPattern(record))
                                    {
                                        // An empty call number or library value ends the whole
                                        // record when the caller's type mapping marks this
                                        // location field as having a required pattern. Items
                                        // already taken from the record stay in the list.
                                        skipRecord = true;
                                        break;
                                    }
                                }
                            }
                        }

                        if (skipRecord)
                            break;
                    }
                }
            }
            catch (Exception e)
            {
                Telemetry.TrackException(e);
            }

            try
            {
                // Moves every DownloadPdf item to the end and keeps the order of the other items.
                // Except also drops repeated identical items among the rest, because it returns
                // distinct elements and the struct compares by field values.
                var downloadPdfItems = importedRecords.Where(i => i.FieldType == ImportFieldType.DownloadPdf);
                if (downloadPdfItems.Any())
                {
                    // DownloadPdf has to come at the end.
                    importedRecords = importedRecords.Except(downloadPdfItems).ToList();
                    importedRecords.AddRange(downloadPdfItems);
                }
            }
            catch (Exception e)
            {
                Telemetry.TrackException(e);
            }

            return importedRecords;
        }
        #endregion
        #region ImportSettings IO
        /// <summary>
        /// Writes the reference type mapping, the field mapping collection and, when there are any,
        /// the person role pairs as one flat list. The referencetype attribute is left out for the
        /// general None list, which ReadPersonRoleMappings reads back as None.
        /// </summary>
        internal void Save(XmlWriterSafe writer)
        {
            writer.WriteStartElement("Mapping");
            _referenceTypeMapping.Save(writer);
            _fieldMappingCollection.Save(writer);
            if (PersonRoleMappings?.Any() == true)
            {
                writer.WriteStartElement("PersonRoleMappings");
                foreach (var refMapping in PersonRoleMappings)
                {
                    foreach (var mapping in refMapping.Value)
                    {
                        writer.WriteStartElement("PersonRoleMapping");
                        writer.WriteAttributeString("type", mapping.fieldType.ToString());
                        writer.WriteAttributeString("pattern", mapping.pattern);
                        if (refMapping.Key != ImportReferenceType.None)
                            writer.WriteAttributeString("referencetype", refMapping.Key.ToString());
                        writer.WriteEndElement();
                    }
                }
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }
        #endregion
        #region Validate
        /// <summary>
        /// Adds field mappings for reference types that have none. Contribution types take a clone
        /// of the ContributionInBookEdited mapping, and all other types take a clone of the
        /// Unknown mapping. A missing Unknown mapping throws a lookup
        /// error, which is caught and reported, and no more types are added after that.
        /// </summary>
        internal void Validate()
        {
            try
            {
                var mappingsToAdd = new List<ImportReferenceType>();
                // Only the existing ContributionInBookEdited and Unknown mappings are kept here,
                // as templates for the missing types.
                Dictionary<ImportReferenceType, ImportFieldMapping> fieldMappingTypes = new Dictionary<ImportReferenceType, ImportFieldMapping>();
                foreach (var field in _referenceTypeMapping.FieldList)
                {
                    if (!_fieldMappingCollection.HasMappingForReferenceType(field.ReferenceTypeId))
                        mappingsToAdd.Add(field.ReferenceTypeId);
                    else if (field.ReferenceTypeId == ImportReferenceType.ContributionInBookEdited || field.ReferenceTypeId == ImportReferenceType.Unknown)
                        fieldMappingTypes[field.ReferenceTypeId] = _fieldMappingCollection[field.ReferenceTypeId];

                }
                foreach (ImportReferenceType referenceType in mappingsToAdd)
                {
                    ImportFieldMapping mapping = null;
                    if (referenceType.ToString().StartsWith("Contribution") && fieldMappingTypes.ContainsKey(ImportReferenceType.ContributionInBookEdited))
                        mapping = fieldMappingTypes[ImportReferenceType.ContributionInBookEdited].Clone();
                    else
                        mapping = fieldMappingTypes[ImportReferenceType.Unknown].Clone();
                    if (mapping != null)
                    {
                        // The clone is pointed at the missing type before it is added.
                        mapping.ReferenceType = referenceType;
                        _fieldMappingCollection.Add(mapping);
                    }
                }
            }
            catch (Exception e)
            {
                Telemetry.TrackException(e);
            }
        }
        #endregion
        #region Properties

        public ReferenceTypeMapping ReferenceTypeMapping
        {
            get => _referenceTypeMapping;
            set => _referenceTypeMapping = value;
        }

        public ImportFieldMappingCollection FieldMappingCollection
        {
            get => _fieldMappingCollection;
            set => _fieldMappingCollection = value;
        }

        /// <summary>
        /// Returns <see langword="true"/> if the <see cref="ImportFieldType.LocationLibrary"/> field of the default field mapping has a required pattern.
        /// </summary>
        internal bool LibraryHasRequiredPattern
        {
            // Once a library field has been found, the result is cached. If there is none, false
            // is returned and the scan runs again on the next call. When there are several library
            // fields, the last one in the list decides.
            get
            {
                if (_libraryHasRequiredPattern != null)
                    return _libraryHasRequiredPattern.GetValueOrDefault();

                if (_fieldMappingCollection.DefaultFieldMapping is null)
                    return false;

                foreach (var mappingField in _fieldMappingCollection.DefaultFieldMapping.FieldList)
                {
                    if (mappingField.FieldType == ImportFieldType.LocationLibrary || mappingField.FieldType == ImportFieldType.ParentReferenceLocationLibrary)
                        _libraryHasRequiredPattern = !string.IsNullOrEmpty(mappingField.RequiredPattern);
                }

                return _libraryHasRequiredPattern.GetValueOrDefault();
            }
        }

        #endregion
    }
}
