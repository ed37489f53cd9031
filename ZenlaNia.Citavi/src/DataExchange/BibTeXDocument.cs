/*
 * Builds the text of a BibTeX file from a set of references. The constructor copies the references
 * and prepares a key assistant. CreateAsync then adds missing cross-referenced parents, sorts the
 * list and turns each reference into one raw entry text keyed by its BibTeX key. SaveAsync joins
 * those entries under a header and writes them to a stream. CreateAsync must run before SaveAsync,
 * because it stores the transformer whose mapping and export settings SaveAsync and every entry
 * builder read. Entries sit in a dictionary, so references that end up with the same key leave
 * only the later one's text.
 */
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.BibTeXCitationKey;
using ZenlaNia.Citavi.Metadata;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace ZenlaNia.Citavi.DataExchange
{
    /// <summary>
    /// Holds the state of one export. Entries accumulate in _rawEntryList and nothing here clears
    /// them, so a second CreateAsync adds to the first run's entries or overwrites them.
    /// </summary>
    public class BibTeXDocument
    {
        #region Fields

        /// <summary>
        /// Maps each BibTeX key to its complete entry text (header, fields and closing brace),
        /// written with "\r\n" line breaks; SaveAsync converts those breaks and writes the values
        /// in the dictionary's enumeration order.
        /// </summary>
        private readonly Dictionary<string, string> _rawEntryList = new Dictionary<string, string>();
        /// <summary>
        /// Parses reference types and formats field values, file links and person roles for every
        /// entry built during CreateAsync.
        /// </summary>
        private BibTeXHelper _bibTeX;
        /// <summary>
        /// Produces keys for references that have none when TeX key support is off in the project
        /// settings; it is built once over all references passed to the constructor.
        /// </summary>
        private BibTeXKeyAssistant _keyAssistant;
        /// <summary>
        /// Private list copy of the input references; CollectMissingParents appends parents to it
        /// and sorts it, leaving the caller's collection as it was.
        /// </summary>
        private List<Reference> _references;
        /// <summary>
        /// Null until CreateAsync sets it; SaveAsync and the private builders dereference it, so
        /// they depend on CreateAsync having run first.
        /// </summary>
        private Transformer _bibTeXTransformer;

        /// <summary>
        /// Defines whether the export file will contain attachment (location) information or not.
        /// </summary>
        private readonly bool IncludeAttachments;

        #endregion

        #region Constructors

        /// <summary>
        /// The references sequence is enumerated more than once here (template search, key
        /// assistant, ToList). When it is empty, the default templates are used and the list stays
        /// empty, so CreateAsync adds no entries.
        /// </summary>
        internal BibTeXDocument(IEnumerable<Reference> references, bool includeAttachments = true)
        {
            _bibTeX = new BibTeXHelper();
            // Keys follow the BibTeX key templates of the references' engine; the default
            // templates apply when there is no project to ask.
            var templates = references.Select(reference => reference.Project?.Engine?.Settings?.BibTeXCitationKey?.BibTeXKeyTemplates).FirstOrDefault(t => t != null)
                ?? new KeyTemplateCollection(true);
            _keyAssistant = new BibTeXKeyAssistant(references, templates);
            _references = references.ToList();
            IncludeAttachments = includeAttachments;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Uses indexer assignment rather than Dictionary.Add, so a duplicate key replaces the
        /// earlier entry's text instead of throwing.
        /// </summary>
        void Add(string bibTeXKey, string content) => _rawEntryList[bibTeXKey] = content;

        /// <summary>
        /// Checks if the specified <see cref="Reference"/> has an accepted <see cref="ReferenceTypeMapping"/> within the <see cref="Transformer"/> <see cref="ImportFieldMapping"/> <see cref="ImportReferenceType"/> and sets the BibTeXKey at the same time
        /// </summary>
        /// <param name="reference">The reference that should be exported</param>
        private async Task AddReferenceAsync(Reference reference)
        {
            // Find the ReferenceTypeMapping
            var referenceTypeMapping = _bibTeXTransformer.Mapping.FieldMappingCollection[_bibTeX.ParseReferenceType(reference)];

            // if The mapping was not found or a mapping was found, but it has no field mappings at all, then use default mapping
            if (referenceTypeMapping == null)
                referenceTypeMapping = _bibTeXTransformer.Mapping.FieldMappingCollection.DefaultFieldMapping;
            else if (!referenceTypeMapping.FieldList.Any())
            {
                // A type whose own mapping has no fields borrows another mapping:
                // ContributionInCollectedWorks takes ContributionInBookEdited, and every other
                // type takes Unknown. The borrowed mapping may itself be null or empty, which the
                // next check catches.
                referenceTypeMapping = _bibTeX.ParseReferenceType(reference) == ImportReferenceType.ContributionInCollectedWorks
                                        ? _bibTeXTransformer.Mapping.FieldMappingCollection[ImportReferenceType.ContributionInBookEdited]
                                        : _bibTeXTransformer.Mapping.FieldMappingCollection[ImportReferenceType.Unknown];
            }

            // Is there no valid ReferenceTypeMapping used or found.
            if (referenceTypeMapping == null || !referenceTypeMapping.FieldList.Any())
            {
                // The reference is skipped: a warning trace carrying the reference is sent and no
                // entry is added, so it is missing from the file while the caller sees no error.
                Telemetry.TrackTrace("No ReferenceTypeMapping/FieldDef found for reference", SeverityLevel.Warning, ("Reference", reference));
                return;
            }

            // Get BibTeXKey for reference.
            string bibTeXKey;

            // With TeX keys enabled, the key is read from reference.BibTeXKey after asking the
            // reference to generate one when it is empty. Otherwise an existing key is used as is,
            // and only an empty one is produced by this document's key assistant.
            if (reference.Project.Engine.Settings.BibTeXCitationKey.IsTeXEnabled)
            {
                if (string.IsNullOrEmpty(reference.BibTeXKey))
                    reference.GenerateBibTeXKey(false);

                bibTeXKey = reference.BibTeXKey;
            }
            else if (!string.IsNullOrEmpty(reference.BibTeXKey))
                bibTeXKey = reference.BibTeXKey;
            else
                bibTeXKey = _keyAssistant.GenerateKey(reference);

            // The entry type name comes from the mapping actually used. After the fallbacks above
            // this may be the default, ContributionInBookEdited or Unknown mapping rather than the
            // reference's own type.
            string bibTeXName = _bibTeXTransformer.Mapping.ReferenceTypeMapping.GetReferenceTypePattern(referenceTypeMapping.ReferenceType);
            // A thesis whose title supplement reads "mastersthesis" in any letter case is written
            // as @mastersthesis instead of the mapped name.
            if (reference.ReferenceType.ReferenceTypeId == ReferenceTypeId.Thesis && reference.TitleSupplement.ToLowerInvariant() == "mastersthesis")
                bibTeXName = "mastersthesis";

            var content = await CreateBibTeXEntryAsync(fieldList: referenceTypeMapping.FieldList, reference, bibTeXName);

            // Example: name "article", key "K1" and content "\r\n title = {T}" give
            // "@article{K1,\r\n title = {T}\r\n}"; every field starts with its own line break, so
            // the header line ends right after the comma.
            string bibTeXEntryWithHeader = $"@{bibTeXName}{{{bibTeXKey},{content}\r\n}}";

            Add(bibTeXKey, bibTeXEntryWithHeader);
        }

        /// <summary>
        /// Collects and saves all references that are used in CrossRef fields, so they are contained in the file
        /// </summary>
        internal async Task CreateAsync(Transformer transformer, CancellationToken token, IProgress<PercentageAndTextProgressInfo> progress)
        {
            // Stored first because CollectMissingParents reads its export settings immediately
            // below.
            _bibTeXTransformer = transformer;

            // Runs before the loop, so appended parents get entries too and the loop walks the
            // sorted list.
            CollectMissingParents();

            int index = 0;
            foreach (var reference in _references)
            {
                // Send progress information
                if (progress != null)
                {
                    // Progress is reported before each reference. With 8 references the values are
                    // 0, 12, 25, 37, 50, 62, 75 and 87, because integer division rounds down, and
                    // 100 is never sent. Count is at least 1 inside the loop, so there is no
                    // division by zero.
                    int percentage = (100 * index) / _references.Count;

                    progress.Report(new PercentageAndTextProgressInfo()
                    {
                        Percentage = percentage
                    });
                }

                // Cancellation is checked between references; entries already added stay in
                // _rawEntryList when the exception propagates.
                token.ThrowIfCancellationRequested();

                // May add nothing for this reference when no usable field mapping exists.
                await AddReferenceAsync(reference);

                index++;
            }
        }

        /// <summary>
        /// Iterates through the <see cref="Reference"/>s and checks for missing <see cref="Reference.ParentReference"/> data in order to add them as well
        /// </summary>
        private void CollectMissingParents()
        {
            // Only direct parents are collected: appended parents are not scanned again, so a
            // parent's own parent is never added. With UseCrossRefPackage off, nothing is added
            // and the method only sorts.
            var missingReferences = new List<Reference>();

            foreach (var reference in _references)
            {
                if (_bibTeXTransformer.BibTeXExportSettings.UseCrossRefPackage && reference.ParentReference != null)
                {
                    if (!_references.Contains(reference.ParentReference))
                        missingReferences.Add(reference.ParentReference);
                }
            }

            // After appending, the whole list is sorted by BibTeXKey with culture-sensitive
            // string.Compare. Null keys sort before empty ones and empty ones before the rest, and
            // keys that AddReferenceAsync generates later do not change this order.
            foreach (var parent in missingReferences)
            {
                _references.Add(parent);
            }

            // Sort the list of references by their BibTeX keys
            _references.Sort((x, y) => { return string.Compare(x.BibTeXKey, y.BibTeXKey); });
        }

        /// <summary>
        /// Creates content for BibTeX document body.
        /// </summary>
        /// <param name="fieldList"></param>
        /// <param name="reference"></param>
        /// <param name="bibTeXReferenceTypeName"></param>
        /// <returns></returns>
        private async Task<string> CreateBibTeXEntryAsync(List<ImportField> fieldList, Reference reference, string bibTeXReferenceTypeName)
        {
            string text = string.Empty;
            var content = new StringBuilder();
            var bibTeXFields = new StringBuilder();
            TransformerBibTeXExportSettings exportSettings = _bibTeXTransformer.BibTeXExportSettings;
            // Computed once per entry: when the field list already holds a DOI or PubMed ID field,
            // electronic locations that mirror those values are left out below so the identifier
            // is not written twice.
            bool hasDoiFieldInExportDefinition = fieldList.Any(item => item.FieldType == ImportFieldType.Doi);
            bool hasPubmedIdFieldInExportDefinition = fieldList.Any(item => item.FieldType == ImportFieldType.PubMedId);

            // loop through fields in the transformer settings
            foreach (var importField in fieldList)
            {
                // At most one GetFileLinks call per FileLink field. The first location with an
                // attachment, absolute or relative file, or remote attachment address triggers it
                // for the whole reference and the loop stops; with no such location nothing is
                // written.
                if (importField.FieldType == ImportFieldType.FileLink)
                {
                    foreach (var location in reference.Locations)
                    {
                        if ((location.Address != null) && ((location.Address.LinkedResourceType == LinkedResourceType.AttachmentFile) || (location.Address.LinkedResourceType == LinkedResourceType.AbsoluteFileUri) || (location.Address.LinkedResourceType == LinkedResourceType.RelativeFileUri) || (location.Address.LinkedResourceType == LinkedResourceType.AttachmentRemote)))
                        {
                            text = await _bibTeX.GetFileLinks(importField, reference, _bibTeXTransformer, true);
                            content.Append(text);

                            break;
                        }
                    }

                }
                else if (importField.FieldType == ImportFieldType.LocationElectronic)
                {
                    // Each qualifying location becomes a separate field with the same tag.
                    // Locations mirroring the online address are always skipped, and DOI or PubMed
                    // mirrors are skipped only when the export definition has that field.
                    foreach (var location in reference.Locations)
                    {
                        if ((location.MirrorsReferenceOnlineAddress != ReferencePropertyDescriptor.OnlineAddress) &&
                            !(location.MirrorsReferenceOnlineAddress == ReferencePropertyDescriptor.Doi &&
                              hasDoiFieldInExportDefinition)
                            && !(location.MirrorsReferenceOnlineAddress == ReferencePropertyDescriptor.PubMedId &&
                                 hasPubmedIdFieldInExportDefinition))
                        {
                            text = _bibTeX.CreateBibTeXFieldText(importField, (string) location.Address, exportSettings, exportSettings.UseLaTeXPackage);
                            content.Append(text);
                        }
                    }
                    
                }
                else
                {
                    // Check if Reference created or modified with my be a person field
                    if (importField.FieldType == ImportFieldType.CreatedBy)
                        text = await reference.GetCreationTextAsync();
                    else if (importField.FieldType == ImportFieldType.ModifiedBy)
                        text = await reference.GetModificationTextAsync();
                    else
                        text = _bibTeX.GetReferenceValue(importField, reference, _bibTeXTransformer, true);
                    // A null value writes nothing and also suppresses the BibLaTeX extras below
                    // for this field; an empty string is still appended and still gets the extras.
                    if (text != null)
                    {
                        content.Append(text);

                        // Export of additional field type
                        if (_bibTeXTransformer.BibTeXExportSettings.UseBibLaTeXPackage)
                        {
                            // Add the person role as additional type in BibLaTeX
                            if (importField.IsPersonField == true)
                            {
                                // A person field gets a companion "<tag>type" field holding the
                                // role. With no role, continue moves on to the next import field,
                                // skipping the pagination block below for this one.
                                string value = _bibTeX.GetBibLaTeXPersonRole(importField.FieldType, reference.ReferenceType);
                                if (string.IsNullOrEmpty(value))
                                {
                                    //Don't export any additional information
                                    continue;
                                }

                                // Delimiter styles: None gives {v}, QuotesAndBraces gives "{v}",
                                // and any other value gives "v". For example, tag "editor", role
                                // "v" and None produce "\r\n editortype = {v},".
                                if (exportSettings.FieldDelimiter == BibTeXFieldDelimiter.None)
                                {
                                    text = "\r\n " + importField.Tag + "type = {" + value + "},";
                                }
                                else if (exportSettings.FieldDelimiter == BibTeXFieldDelimiter.QuotesAndBraces)
                                {
                                    text = "\r\n " + importField.Tag + "type = \"{" + value + "}\",";
                                }
                                else
                                {
                                    text = "\r\n " + importField.Tag + "type = \"" + value + "\",";
                                }

                                //Append this text to the content.
                                content.Append(text);
                            }

                            //if Page Range; NumberingType is set, export to "Pagination".
                            if (importField.FieldType == ImportFieldType.PageRange)
                            {
                                string numberingType = null;
                                // Only Column, Page and Paragraph set a value; any other numbering
                                // type leaves it null and no pagination field is written.
                                switch (reference.PageRange.NumberingType)
                                {
                                    case NumberingType.Column:
                                        {
                                            numberingType = "column";
                                            break;
                                        }
                                    case NumberingType.Page:
                                        {
                                            numberingType = "page";
                                            break;
                                        }
                                    case NumberingType.Paragraph:
                                        {
                                            numberingType = "paragraph";
                                            break;
                                        }
                                }

                                //ignore for unnumbered
                                if (numberingType != null)
                                {
                                    //pagination is used for periodicals, bookpagination for all others
                                    string tagName = reference.HasCoreField(ReferenceTypeCoreFieldId.Periodical) ? "pagination" : "bookpagination";

                                    // Same delimiter rules as the role field. For example, Page
                                    // numbering on a reference with a periodical and delimiter
                                    // None gives "\r\n pagination = {page},"; without a periodical
                                    // the tag is bookpagination.
                                    if (exportSettings.FieldDelimiter == BibTeXFieldDelimiter.None)
                                    {
                                        text = "\r\n " + tagName + " = {" + numberingType + "},";
                                    }
                                    else if (exportSettings.FieldDelimiter == BibTeXFieldDelimiter.QuotesAndBraces)
                                    {
                                        text = "\r\n " + tagName + " = \"{" + numberingType + "}\",";
                                    }
                                    else
                                    {
                                        text = "\r\n " + tagName + " = \"" + numberingType + "\",";
                                    }

                                    //Append this text to the content.
                                    content.Append(text);
                                }
                            }
                        }
                    }
                }
            }

            // All three conditions are needed: the crossref option, a type with a parent core
            // field, and a set parent. CollectMissingParents has already put an absent parent into
            // the list, so it gets its own entry.
            if (exportSettings.UseCrossRefPackage && reference.HasCoreField(ReferenceTypeCoreFieldId.ParentReference) && reference.ParentReference != null)
            {
                string crossRef = reference.ParentReference.BibTeXKey;

                // An empty parent key is generated by the project's key assistant rather than this
                // document's _keyAssistant; the link only resolves if it equals the key the
                // parent's own entry receives in AddReferenceAsync.
                if (string.IsNullOrEmpty(crossRef))
                    crossRef = reference.Project.BibTeXKeyAssistant.GenerateKey(reference.ParentReference);

                // BibLaTeX output names the link field xref; plain BibTeX output names it
                // crossref.
                string crossrefText = _bibTeXTransformer.BibTeXExportSettings.UseBibLaTeXPackage ? "xref" : "crossref";

                if (exportSettings.FieldDelimiter == BibTeXFieldDelimiter.None)
                {
                    bibTeXFields.Append("\r\n " + crossrefText + " = {" + crossRef + "},");
                }
                else if (exportSettings.FieldDelimiter == BibTeXFieldDelimiter.QuotesAndBraces)
                {
                    bibTeXFields.Append("\r\n " + crossrefText + " = \"{" + crossRef + "}\",");
                }
                else
                {
                    bibTeXFields.Append("\r\n " + crossrefText + " = \"" + crossRef + "\",");
                }
            }

            // The crossref line comes first, then the fields. TrimEnd strips only the content's
            // trailing commas, e.g. "\r\n title = {T},\r\n year = {Y}," ends at "{Y}", while a
            // crossref line with no content after it keeps its comma.
            bibTeXFields.Append(content.ToString().TrimEnd(','));

            return bibTeXFields.ToString();
        }

        /// <summary>
        /// Writes the <see cref="Reference"/> information as a Bibtex compliant file.
        /// </summary>
        /// <param name="stream"></param>
        internal async Task SaveAsync(System.IO.Stream stream)
        {
            // UseUnixFormat selects "\n", otherwise "\r\n"; entries are built with "\r\n" and
            // converted below.
            bool isUnixFormat = _bibTeXTransformer.BibTeXExportSettings.UseUnixFormat;
            string lineBreak = isUnixFormat ? "\n" : "\r\n";
            // The Header constant, a space and the version string, followed by one blank line;
            // with no entries the file holds only this header.
            string header = $"{Header} {Environment.InformationalVersion.ToString()}{lineBreak}{lineBreak}";
            string pathLineBreak = isUnixFormat ? "\n" : "\r\n";
            // The whole file is assembled in memory and written once. The encoding is UTF-8 unless
            // a non-built-in transformer supplies its record layout's encoding, and disposing the
            // StreamWriter at the end also closes the stream passed in.
            StringBuilder contentBuilder = new StringBuilder(header);

            foreach (var rawEntry in _rawEntryList)
            {
                // Trim drops each entry's leading and trailing whitespace; the three breaks after
                // it leave two blank lines before the next entry and after the last one.
                contentBuilder.Append(rawEntry.Value.Replace("\r\n", pathLineBreak).Trim());
                contentBuilder.Append(pathLineBreak);
                contentBuilder.Append(pathLineBreak);
                contentBuilder.Append(pathLineBreak);
            }

            // Set Encoding - Default UTF8
            var encoding = Encoding.UTF8;

            // If not a built in transformer use RecordLayout from transformer
            if (!_bibTeXTransformer.BuiltIn)
                encoding = _bibTeXTransformer.RecordLayout.EncodingResolved;

            // Use StringBuilder instead of individual strings for improved performance!
            using (var writer = new System.IO.StreamWriter(stream, encoding))
                await writer.WriteAsync(contentBuilder.ToString());
        }

        #endregion

        #region Static

        /// <summary>
        /// This is the header for the BibTeX file.
        /// </summary>
        internal const string Header = @"% This file was created with Garvetro";

        #endregion
    }
}
