/*
 * Writes project entities (keywords, keyword-to-knowledge-item links, knowledge items, libraries,
 * locations, periodicals, persons, publishers and project settings) as XML through a shared
 * XmlWriterSafe. Each entity method loops over the items it is given and writes one element per
 * item, closing it before the next, so the writer is left balanced. The caller must already have
 * opened the parent element, because these methods write only the per-item elements. Within each
 * element, attributes come first, then optional children. Values that are empty, null, MinValue or
 * equal to an enum's default are left out, and the settings flags decide whether audit info,
 * notes, categories, keywords and knowledge-item reserved data are written.
 */
using System.Threading.Tasks;
using System.Xml;
using ZenlaNia.Citavi.Metadata;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZenlaNia.Citavi.Persistence
{
    public partial class ProjectToXml
    {
        /// <summary>
        /// Writes one Keyword element per keyword, in the order of the input sequence. Attributes
        /// belong to the start tag, so ID, audit info, Name and Protected are all written before
        /// the optional Notes and ReservedData children. Name is written even when it is empty.
        /// </summary>
        private static void SaveKeywordsC4(XmlWriterSafe w, IEnumerable<Keyword> keywordsToBeSaved, WriteProjectDataToXmlSettings settings)
        {
            foreach (Keyword keyword in keywordsToBeSaved)
            {
                w.WriteStartElement("Keyword");
                w.WriteAttributeString("ID", keyword.Id.ToString());
                // Audit attributes appear only when the settings ask for them. Each one is then
                // skipped on its own when the string is null or empty, or when the date equals
                // DateTime.MinValue, which stands for "not set" here.
                if (settings.WriteCreationAndModificationInfo)
                {
                    if (!string.IsNullOrEmpty(keyword.CreatedBy))
                        w.WriteAttributeString("CreatedBy", keyword.CreatedBy);
                    if (keyword.CreatedOn != DateTime.MinValue)
                    {
                        // The date goes through WriteStartAttribute, WriteValue and
                        // WriteEndAttribute after TrimToSecond, so the writer's typed value
                        // writing formats the DateTime rather than a string conversion in this
                        // method.
                        w.WriteStartAttribute("CreatedOn");
                        w.WriteValue(keyword.CreatedOn.TrimToSecond());
                        w.WriteEndAttribute();
                    }
                    if (!string.IsNullOrEmpty(keyword.ModifiedBy))
                        w.WriteAttributeString("ModifiedBy", keyword.ModifiedBy);
                    if (keyword.ModifiedOn != DateTime.MinValue)
                    {
                        w.WriteStartAttribute("ModifiedOn");
                        w.WriteValue(keyword.ModifiedOn.TrimToSecond());
                        w.WriteEndAttribute();
                    }
                }
                w.WriteAttributeString("Name", keyword._valueData.Name);
                // Protected is written only when true, so a missing attribute means false.
                // ToLowerInvariant turns bool.ToString's "True" into "true", the XML boolean
                // spelling.
                if (keyword._valueData.Protected)
                    w.WriteAttributeString("Protected", keyword._valueData.Protected.ToString().ToLowerInvariant());
                if (settings.WriteNotes && !string.IsNullOrEmpty(keyword._valueData.Notes))
                    w.WriteElementString("Notes", keyword._valueData.Notes);
                // Keyword reserved data is written whenever it is non-empty, with no settings
                // check. It goes inside CDATA so its characters are kept as text rather than
                // escaped or parsed as markup.
                if (!string.IsNullOrEmpty(keyword._valueData.ReservedData))
                {
                    w.WriteStartElement("ReservedData");
                    w.WriteCData(keyword._valueData.ReservedData);
                    w.WriteEndElement(); // </ReservedData>
                }
                w.WriteEndElement();
            }
        }

        /// <summary>
        /// Writes the keyword-to-knowledge-item links as a second kind of Keyword element that
        /// carries only the ID and a KnowledgeItemIDs child. A keyword is skipped when it has no
        /// knowledge items, or when none of them is among the items being saved, so no written link
        /// names an item that is left out. Example: a keyword linked to items A, B and C, with A
        /// and C being saved, gets one element listing the IDs of A and C.
        /// </summary>
        private static void SaveKeywordKnowledgeItemsC4(XmlWriterSafe w, Project project, IEnumerable<Keyword> keywordsToBeSaved, IEnumerable<KnowledgeItem> allKnowledgeItemsToBeSaved)
        {
            foreach (Keyword keyword in keywordsToBeSaved)
            {
                if (keyword._knowledgeItems == null || !keyword._knowledgeItems.Any())
                    continue;
                // Intersect keeps the order of keyword._knowledgeItems, drops duplicates and
                // compares with KnowledgeItem's default equality. It is evaluated lazily, so the
                // intersection is enumerated again by Any and again by Select.
                IEnumerable<KnowledgeItem> knowledgeItemsToBeSaved = keyword._knowledgeItems.Intersect(allKnowledgeItemsToBeSaved);
                if (knowledgeItemsToBeSaved == null || !knowledgeItemsToBeSaved.Any())
                    continue;
                w.WriteStartElement("Keyword");
                w.WriteAttributeString("ID", keyword.Id.ToString());
                // The IDs are projected and passed through the ToString(";") extension with a
                // semicolon as separator.
                w.WriteElementString("KnowledgeItemIDs", knowledgeItemsToBeSaved.Select(item => item.Id).ToString(";"));
                w.WriteEndElement();
            }
        }

        /// <summary>
        /// Writes one KnowledgeItem element per item, except reference-property items and
        /// highlights, so fewer elements than inputs may be written. The attribute order is ID,
        /// CreatedBy and CreatedOn, KnowledgeItemType, ModifiedBy and ModifiedOn, then
        /// QuotationType. After the attributes come the children PageRange, Address, the core
        /// statement, text, categories, keywords and reserved data.
        /// </summary>
        private static void SaveKnowledgeItemsC4(XmlWriterSafe w, IEnumerable<KnowledgeItem> knowledgeItemsToBeSaved, WriteProjectDataToXmlSettings settings, System.Threading.CancellationToken cancellationToken, IProgress<PercentageAndTextProgressInfo> progress)
        {
            foreach (KnowledgeItem ki in knowledgeItemsToBeSaved)
            {
                // The skip test reads the public KnowledgeItemType and QuotationType properties,
                // while the values written below come from ki._valueData.
                if (ki.KnowledgeItemType == KnowledgeItemType.ReferenceProperty || ki.QuotationType == QuotationType.Highlight)
                {
                    continue; // we only write quotations, no highlights!
                }

                w.WriteStartElement("KnowledgeItem");
                w.WriteAttributeString("ID", ki.Id.ToString());
                if (settings.WriteCreationAndModificationInfo)
                {
                    if (!string.IsNullOrEmpty(ki.CreatedBy))
                        w.WriteAttributeString("CreatedBy", ki.CreatedBy);
                    if (ki.CreatedOn != DateTime.MinValue)
                    {
                        w.WriteStartAttribute("CreatedOn");
                        w.WriteValue(ki.CreatedOn.TrimToSecond());
                        w.WriteEndAttribute();
                    }
                }
                // KnowledgeItemType is always written, as the enum member name.
                w.WriteAttributeString("KnowledgeItemType", ki._valueData.KnowledgeItemType.ToString());
                if (settings.WriteCreationAndModificationInfo)
                {
                    if (!string.IsNullOrEmpty(ki.ModifiedBy))
                        w.WriteAttributeString("ModifiedBy", ki.ModifiedBy);
                    if (ki.ModifiedOn != DateTime.MinValue)
                    {
                        w.WriteStartAttribute("ModifiedOn");
                        w.WriteValue(ki.ModifiedOn.TrimToSecond());
                        w.WriteEndAttribute();
                    }
                }
                // QuickReference is written as IndirectQuotation, None is left out as the default,
                // and any other type is written by its enum name. Highlight never reaches this
                // point because of the skip at the top of the loop.
                if (ki._valueData.QuotationType == QuotationType.QuickReference)
                {
                    w.WriteAttributeString("QuotationType", QuotationType.IndirectQuotation.ToString()); // QuickReference is saved in C41 as IndirectQuotation
                }
                else if (ki._valueData.QuotationType != QuotationType.None) // only write this, when the value is different than the default
                {
                    w.WriteAttributeString("QuotationType", ki._valueData.QuotationType.ToString());
                }
                // A PageRange child is written only when the range differs from PageRange.Empty.
                // StartPage is always present. EndPage appears only when its string form is
                // non-empty. NumberingType is omitted when it is Page and NumeralSystem when it is
                // Arabic, the values a reader takes when the attribute is missing.
                if (ki._valueData.PageRange != ZenlaNia.PageRange.Empty)
                {
                    w.WriteStartElement("PageRange");
                    w.WriteAttributeString("StartPage", ki._valueData.PageRange.StartPage.ToString());
                    if (!string.IsNullOrEmpty(ki._valueData.PageRange.EndPage.ToString()))
                        w.WriteAttributeString("EndPage", ki._valueData.PageRange.EndPage.ToString());
                    if (ki._valueData.PageRange.NumberingType != NumberingType.Page)
                        w.WriteAttributeString("NumberingType", ki._valueData.PageRange.NumberingType.ToString());
                    if (ki._valueData.PageRange.NumeralSystem != NumeralSystem.Arabic)
                        w.WriteAttributeString("NumeralSystem", ki._valueData.PageRange.NumeralSystem.ToString());
                    w.WriteEndElement();
                }
                // The Address child holds a classification in the AddressUri attribute and the
                // address itself as element text.
                if (!LinkedResource.IsNullOrEmpty(ki._address))
                {
                    w.WriteStartElement("Address");
                    // Attachment files get a fixed marker string instead of their enum name.
                    if (ki._address.LinkedResourceType == LinkedResourceType.AttachmentFile)
                    {
                        w.WriteAttributeString("AddressUri", "CitaviFiles");
                    }
                    else
                    {
                        // Writing AddressUri types the older format understands
                        string addressUriType = string.Empty;
                        // AttachmentRemote is mapped by status: while attaching or waiting for a
                        // server transaction it is written as NotAnUri, otherwise as RemoteUri.
                        // Every other type is written by its own enum name.
                        switch (ki._address.LinkedResourceType)
                        {
                            case LinkedResourceType.AttachmentFile:
                                addressUriType = "Attachment";
                                break;
                            case LinkedResourceType.AttachmentRemote:
                                if (ki._address.LinkedResourceStatus == LinkedResourceStatus.Attaching || ki._address.LinkedResourceStatus == LinkedResourceStatus.WaitingForServerTransaction)
                                    addressUriType = LinkedResourceType.NotAnUri.ToString();
                                else
                                    addressUriType = LinkedResourceType.RemoteUri.ToString();
                                break;
                            default:
                                addressUriType = ki._address.LinkedResourceType.ToString();
                                break;
                        }
                        w.WriteAttributeString("AddressUri", addressUriType);
                    }
                    // The explicit cast writes the LinkedResource as text through its string
                    // conversion. WriteValue comes after the attribute, since the attribute must
                    // be in the start tag before any content.
                    w.WriteValue((string)ki._address);
                    w.WriteEndElement(); // /Address
                }
                if (!string.IsNullOrEmpty(ki._valueData.CoreStatement))
                    w.WriteElementString("CoreStatement", ki._valueData.CoreStatement);
                // CoreStatementUpdateType is omitted when it is Manual, so only non-manual update
                // modes are stored.
                if (ki._valueData.CoreStatementUpdateType != UpdateType.Manual)
                    w.WriteElementString("CoreStatementUpdateType", ki._valueData.CoreStatementUpdateType.ToString());
                if (!string.IsNullOrEmpty(ki._valueData.ImageDescription))
                    w.WriteElementString("ImageDescription", ki._valueData.ImageDescription);
                // Plain text is written whenever it is non-empty, whatever the source format. The
                // rich-text forms below are added beside it.
                if (!string.IsNullOrEmpty(ki._valueData.TextText))
                    w.WriteElementString("Text", ki._valueData.TextText);
                // RTF sources write TextRTF and TextIsComplex. HTML sources write TextHtml and
                // TextIsComplex, and also TextRTF taken from the ki.TextRtf property rather than
                // from _valueData. Any other format adds neither, and an empty rich-text string
                // also suppresses the TextIsComplex element.
                switch (ki._valueData.TextSourceTextFormat)
                {
                    case TextFormat.Rtf:
                        if (!string.IsNullOrEmpty(ki._valueData.TextRtf))
                        {
                            w.WriteElementString("TextRTF", ki._valueData.TextRtf);
                            w.WriteElementString("TextIsComplex", ki._valueData.TextComplexity.ToString().ToLowerInvariant());
                        }
                        break;
                    case TextFormat.Html:
                        if (!string.IsNullOrEmpty(ki._valueData.TextHtml))
                        {
                            w.WriteElementString("TextHtml", ki._valueData.TextHtml);
                            w.WriteElementString("TextIsComplex", ki._valueData.TextComplexity.ToString().ToLowerInvariant());
                            w.WriteElementString("TextRTF", ki.TextRtf);
                        }
                        break;
                }
                // The null-conditional treats a null category collection as empty, while the
                // keyword check calls Any directly, so _keywords must be non-null. Example:
                // categories with IDs x and y give one Categories element holding both IDs
                // separated by a semicolon.
                if (settings.WriteCategories && ki._categories?.Any() == true)
                    w.WriteElementString("Categories", ki._categories.Select(item => item.Id).ToString(";"));
                if (settings.WriteKeywords && ki._keywords.Any())
                    w.WriteElementString("Keywords", ki._keywords.Select(item => item.Id).ToString(";"));
                // Unlike the other entity types here, knowledge-item reserved data also needs the
                // SaveReservedData setting to be on.
                if (settings.SaveReservedData && !string.IsNullOrEmpty(ki._valueData.ReservedData))
                {
                    w.WriteStartElement("ReservedData");
                    w.WriteCData(ki._valueData.ReservedData);
                    w.WriteEndElement(); // </ReservedData>
                }
                w.WriteEndElement(); // </KnowledgeItem>
            }
        }

        /// <summary>
        /// Writes one Library element per library, with Abbreviation placed before the audit
        /// attributes. Name is written only when it is non-empty, unlike Keyword and Publisher,
        /// where Name is always written. Notes and CDATA reserved data follow as optional children.
        /// </summary>
        private static void SaveLibrariesC4(XmlWriterSafe w, IEnumerable<Library> librariesToBeSaved, WriteProjectDataToXmlSettings settings)
        {
            foreach (Library library in librariesToBeSaved)
            {
                w.WriteStartElement("Library");
                w.WriteAttributeString("ID", library.Id.ToString());
                if (!string.IsNullOrEmpty(library.Abbreviation))
                    w.WriteAttributeString("Abbreviation", library.Abbreviation);
                if (settings.WriteCreationAndModificationInfo)
                {
                    if (!string.IsNullOrEmpty(library.CreatedBy))
                        w.WriteAttributeString("CreatedBy", library.CreatedBy);
                    if (library.CreatedOn != DateTime.MinValue)
                    {
                        w.WriteStartAttribute("CreatedOn");
                        w.WriteValue(library.CreatedOn.TrimToSecond());
                        w.WriteEndAttribute();
                    }
                    if (!string.IsNullOrEmpty(library.ModifiedBy))
                        w.WriteAttributeString("ModifiedBy", library.ModifiedBy);
                    if (library.ModifiedOn != DateTime.MinValue)
                    {
                        w.WriteStartAttribute("ModifiedOn");
                        w.WriteValue(library.ModifiedOn.TrimToSecond());
                        w.WriteEndAttribute();
                    }
                }
                if (!string.IsNullOrEmpty(library.Name))
                    w.WriteAttributeString("Name", library.Name);
                if (settings.WriteNotes && !string.IsNullOrEmpty(library._valueData.Notes))
                    w.WriteElementString("Notes", library._valueData.Notes);
                if (!string.IsNullOrEmpty(library._valueData.ReservedData))
                {
                    w.WriteStartElement("ReservedData");
                    w.WriteCData(library._valueData.ReservedData);
                    w.WriteEndElement(); // </ReservedData>
                }
                w.WriteEndElement(); // </Library>
            }
        }

        /// <summary>
        /// Writes one Location element per location. LocationType is always written.
        /// MirrorsReferencePropertyId is left out when it is None and PreviewBehaviour when it is
        /// Auto. The audit attributes are split around LocationType and MirrorsReferencePropertyId,
        /// as they are for knowledge items.
        /// </summary>
        private static void SaveLocationsC4(XmlWriterSafe w, IEnumerable<Location> locationsToBeSaved, WriteProjectDataToXmlSettings settings, System.Threading.CancellationToken cancellationToken, IProgress<PercentageAndTextProgressInfo> progress)
        {
            foreach (Location location in locationsToBeSaved)
            {
                w.WriteStartElement("Location");
                w.WriteAttributeString("ID", location.Id.ToString());
                if (settings.WriteCreationAndModificationInfo)
                {
                    if (!string.IsNullOrEmpty(location.CreatedBy))
                        w.WriteAttributeString("CreatedBy", location.CreatedBy);
                    if (location.CreatedOn != DateTime.MinValue)
                    {
                        w.WriteStartAttribute("CreatedOn");
                        w.WriteValue(location.CreatedOn.TrimToSecond());
                        w.WriteEndAttribute();
                    }
                }
                w.WriteAttributeString("LocationType", location._valueData.LocationType.ToString());
                if (location._valueData.MirrorsReferencePropertyId != ReferencePropertyId.None)
                    w.WriteAttributeString("MirrorsReferencePropertyId", location._valueData.MirrorsReferencePropertyId.ToString());
                if (settings.WriteCreationAndModificationInfo)
                {
                    if (!string.IsNullOrEmpty(location.ModifiedBy))
                        w.WriteAttributeString("ModifiedBy", location.ModifiedBy);
                    if (location.ModifiedOn != DateTime.MinValue)
                    {
                        w.WriteStartAttribute("ModifiedOn");
                        w.WriteValue(location.ModifiedOn.TrimToSecond());
                        w.WriteEndAttribute();
                    }
                }
                if (location._valueData.PreviewBehaviour != PreviewBehaviour.Auto)
                    w.WriteAttributeString("PreviewBehaviour", location._valueData.PreviewBehaviour.ToString());
                // Addresses use the same AddressUri mapping as knowledge-item addresses, including
                // the status-based choice for remote attachments.
                if (!LinkedResource.IsNullOrEmpty(location._address))
                {
                    w.WriteStartElement("Address");
                    if (location._address.LinkedResourceType == LinkedResourceType.AttachmentFile)
                    {
                        w.WriteAttributeString("AddressUri", "CitaviFiles");
                    }
                    else
                    {
                        // Writing AddressUri types the older format understands
                        string addressUriType = string.Empty;
                        switch (location._address.LinkedResourceType)
                        {
                            case LinkedResourceType.AttachmentFile:
                                addressUriType = "Attachment";
                                break;
                            case LinkedResourceType.AttachmentRemote:
                                if (location._address.LinkedResourceStatus == LinkedResourceStatus.Attaching || location._address.LinkedResourceStatus == LinkedResourceStatus.WaitingForServerTransaction)
                                    addressUriType = LinkedResourceType.NotAnUri.ToString();
                                else
                                    addressUriType = LinkedResourceType.RemoteUri.ToString();
                                break;
                            default:
                                addressUriType = location._address.LinkedResourceType.ToString();
                                break;
                        }
                        w.WriteAttributeString("AddressUri", addressUriType);
                    }
                    w.WriteValue((string)location._address);
                    w.WriteEndElement(); // /Address
                }
                if (!string.IsNullOrEmpty(location._valueData.CallNumber))
                    w.WriteElementString("CallNumber", location._valueData.CallNumber);
                // Only the library's ID is stored. The Library element itself is written by
                // SaveLibrariesC4, so a reader joins the two by ID, and a location without a
                // library has no LibraryID child.
                if (location._library != null)
                    w.WriteElementString("LibraryID", location._library.Id.ToString());
                if (settings.WriteNotes && !string.IsNullOrEmpty(location._valueData.Notes))
                    w.WriteElementString("Notes", location._valueData.Notes);
                if (!string.IsNullOrEmpty(location._valueData.ReservedData))
                {
                    w.WriteStartElement("ReservedData");
                    w.WriteCData(location._valueData.ReservedData);
                    w.WriteEndElement(); // </ReservedData>
                }

                w.WriteEndElement(); // </Location>
            }
        }

        /// <summary>
        /// Writes one Periodical element per periodical. ISSN sits between the creation and
        /// modification attributes. Name, the standard abbreviation and the two user abbreviations
        /// are each written only when non-empty, Protected only when true, and Notes only when the
        /// settings allow it.
        /// </summary>
        private static void SavePeriodicalsC4(XmlWriterSafe w, IEnumerable<Periodical> periodicalsToBeSaved, WriteProjectDataToXmlSettings settings)
        {
            foreach (Periodical periodical in periodicalsToBeSaved)
            {
                w.WriteStartElement("Periodical");
                w.WriteAttributeString("ID", periodical.Id.ToString());
                if (settings.WriteCreationAndModificationInfo)
                {
                    if (!string.IsNullOrEmpty(periodical.CreatedBy))
                        w.WriteAttributeString("CreatedBy", periodical.CreatedBy);
                    if (periodical.CreatedOn != DateTime.MinValue)
                    {
                        w.WriteStartAttribute("CreatedOn");
                        w.WriteValue(periodical.CreatedOn.TrimToSecond());
                        w.WriteEndAttribute();
                    }
                }
                if (!string.IsNullOrEmpty(periodical._valueData.Issn))
                    w.WriteAttributeString("ISSN", periodical._valueData.Issn);
                if (settings.WriteCreationAndModificationInfo)
                {
                    if (!string.IsNullOrEmpty(periodical.ModifiedBy))
                        w.WriteAttributeString("ModifiedBy", periodical.ModifiedBy);
                    if (periodical.ModifiedOn != DateTime.MinValue)
                    {
                        w.WriteStartAttribute("ModifiedOn");
                        w.WriteValue(periodical.ModifiedOn.TrimToSecond());
                        w.WriteEndAttribute();
                    }
                }
                if (!string.IsNullOrEmpty(periodical._valueData.Name))
                    w.WriteAttributeString("Name", periodical._valueData.Name);
                if (periodical._valueData.Protected)
                    w.WriteAttributeString("Protected", periodical._valueData.Protected.ToString().ToLowerInvariant());
                if (!string.IsNullOrEmpty(periodical._valueData.StandardAbbreviation))
                    w.WriteAttributeString("StandardAbbreviation", periodical._valueData.StandardAbbreviation);
                if (!string.IsNullOrEmpty(periodical._valueData.UserAbbreviation1))
                    w.WriteAttributeString("UserAbbreviation1", periodical._valueData.UserAbbreviation1);
                if (!string.IsNullOrEmpty(periodical._valueData.UserAbbreviation2))
                    w.WriteAttributeString("UserAbbreviation2", periodical._valueData.UserAbbreviation2);
                if (settings.WriteNotes && !string.IsNullOrEmpty(periodical._valueData.Notes))
                    w.WriteElementString("Notes", periodical._valueData.Notes);
                if (!string.IsNullOrEmpty(periodical._valueData.ReservedData))
                {
                    w.WriteStartElement("ReservedData");
                    w.WriteCData(periodical._valueData.ReservedData);
                    w.WriteEndElement(); // </ReservedData>
                }

                w.WriteEndElement(); // </Periodical>
            }
        }

        /// <summary>
        /// Writes one Person element per person. Every name part (abbreviation, first, last, sort
        /// key, middle, prefix, suffix) is optional and skipped when empty. Sex is left out when it
        /// is NotSet and Protected when false, so a minimal person carries little more than its ID.
        /// </summary>
        private static void SavePersonsC4(XmlWriterSafe w, IEnumerable<Person> personsToBeSaved, WriteProjectDataToXmlSettings settings)
        {
            foreach (Person person in personsToBeSaved)
            {
                w.WriteStartElement("Person");
                w.WriteAttributeString("ID", person.Id.ToString());
                if (settings.WriteCreationAndModificationInfo)
                {
                    if (!string.IsNullOrEmpty(person.CreatedBy))
                        w.WriteAttributeString("CreatedBy", person.CreatedBy);
                    if (person.CreatedOn != DateTime.MinValue)
                    {
                        w.WriteStartAttribute("CreatedOn");
                        w.WriteValue(person.CreatedOn.TrimToSecond());
                        w.WriteEndAttribute();
                    }
                }
                if (!string.IsNullOrEmpty(person._valueData.Abbreviation))
                    w.WriteAttributeString("Abbreviation", person._valueData.Abbreviation);
                if (!string.IsNullOrEmpty(person._valueData.FirstName))
                    w.WriteAttributeString("FirstName", person._valueData.FirstName);
                if (!string.IsNullOrEmpty(person._valueData.LastName))
                    w.WriteAttributeString("LastName", person._valueData.LastName);
                if (!string.IsNullOrEmpty(person._valueData.LastNameForSorting))
                    w.WriteAttributeString("LastNameForSorting", person._valueData.LastNameForSorting);
                if (!string.IsNullOrEmpty(person._valueData.MiddleName))
                    w.WriteAttributeString("MiddleName", person._valueData.MiddleName);
                if (settings.WriteCreationAndModificationInfo)
                {
                    if (!string.IsNullOrEmpty(person.ModifiedBy))
                        w.WriteAttributeString("ModifiedBy", person.ModifiedBy);
                    if (person.ModifiedOn != DateTime.MinValue)
                    {
                        w.WriteStartAttribute("ModifiedOn");
                        w.WriteValue(person.ModifiedOn.TrimToSecond());
                        w.WriteEndAttribute();
                    }
                }
                if (!string.IsNullOrEmpty(person._valueData.Prefix))
                    w.WriteAttributeString("Prefix", person._valueData.Prefix);
                if (person._valueData.Protected)
                    w.WriteAttributeString("Protected", person._valueData.Protected.ToString().ToLowerInvariant());
                if (person._valueData.Sex != Sex.NotSet)
                    w.WriteAttributeString("Sex", person._valueData.Sex.ToString());
                if (!string.IsNullOrEmpty(person._valueData.Suffix))
                    w.WriteAttributeString("Suffix", person._valueData.Suffix);
                if (settings.WriteNotes && !string.IsNullOrEmpty(person._valueData.Notes))
                    w.WriteElementString("Notes", person._valueData.Notes);
                if (!string.IsNullOrEmpty(person._valueData.ReservedData))
                {
                    w.WriteStartElement("ReservedData");
                    w.WriteCData(person._valueData.ReservedData);
                    w.WriteEndElement(); // </ReservedData>
                }

                w.WriteEndElement(); // </Person>
            }
        }

        /// <summary>
        /// Writes a single ProjectSettings element, not one per item. Its content is the string
        /// returned by ProjectSettings.SaveXmlC4 for the project's user settings, wrapped in CDATA
        /// so that any markup in the string is stored as text instead of becoming child elements of
        /// this document.
        /// </summary>
        private static void SaveProjectSettingsC4(XmlWriterSafe w, Project project)
        {
            w.WriteStartElement("ProjectSettings");
            w.WriteCData(project.ProjectSettings.SaveXmlC4(project.ProjectUserSettings));
            w.WriteEndElement(); // </ProjectSettings>
        }

        /// <summary>
        /// Writes one Publisher element per publisher, with audit attributes written together
        /// before Name. As with keywords, Name is written even when it is empty, Protected appears
        /// only when true, and Notes and CDATA reserved data follow as optional children.
        /// </summary>
        private static void SavePublishersC4(XmlWriterSafe w, IEnumerable<Publisher> publishersToBeSaved, WriteProjectDataToXmlSettings settings)
        {
            foreach (Publisher publisher in publishersToBeSaved)
            {
                w.WriteStartElement("Publisher");
                w.WriteAttributeString("ID", publisher.Id.ToString());
                if (settings.WriteCreationAndModificationInfo)
                {
                    if (!string.IsNullOrEmpty(publisher.CreatedBy))
                        w.WriteAttributeString("CreatedBy", publisher.CreatedBy);
                    if (publisher.CreatedOn != DateTime.MinValue)
                    {
                        w.WriteStartAttribute("CreatedOn");
                        w.WriteValue(publisher.CreatedOn.TrimToSecond());
                        w.WriteEndAttribute();
                    }
                    if (!string.IsNullOrEmpty(publisher.ModifiedBy))
                        w.WriteAttributeString("ModifiedBy", publisher.ModifiedBy);
                    if (publisher.ModifiedOn != DateTime.MinValue)
                    {
                        w.WriteStartAttribute("ModifiedOn");
                        w.WriteValue(publisher.ModifiedOn.TrimToSecond());
                        w.WriteEndAttribute();
                    }
                }
                w.WriteAttributeString("Name", publisher._valueData.Name);
                if (publisher._valueData.Protected)
                    w.WriteAttributeString("Protected", publisher._valueData.Protected.ToString().ToLowerInvariant());
                if (settings.WriteNotes && !string.IsNullOrEmpty(publisher._valueData.Notes))
                    w.WriteElementString("Notes", publisher._valueData.Notes);
                if (!string.IsNullOrEmpty(publisher._valueData.ReservedData))
                {
                    w.WriteStartElement("ReservedData");
                    w.WriteCData(publisher._valueData.ReservedData);
                    w.WriteEndElement(); // </ReservedData>
                }
                w.WriteEndElement(); // </Publisher>
            }
        }
    }
}
