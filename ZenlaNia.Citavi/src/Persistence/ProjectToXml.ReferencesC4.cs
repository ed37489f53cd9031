/*
 * Writes a project's references, series titles and task items as XML through the writer `w`, one
 * element per item. SaveReferencesC4 opens a Reference element, writes its scalar fields as
 * attributes, then its texts, person and keyword lists, nested collections and titles as child
 * elements, and closes the element. It hands locations, quotations and tasks to SaveLocationsC4,
 * SaveKnowledgeItemsC4 and SaveTaskItemsC4 inside wrapper elements. Flags on the settings object
 * decide which optional groups are written at all. Empty strings, unset dates, default enum values
 * and empty collections are mostly left out, so the output holds only fields that carry data.
 */
using System.Threading.Tasks;
using System.Xml;
using ZenlaNia.Collections;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using CollectionUtility = System.Collections.Generic.CollectionUtility;



namespace ZenlaNia.Citavi.Persistence
{
    public partial class ProjectToXml
    {
        #region Methods

        #region private static void SaveReferencesC4(XmlWriterSafe w, IEnumerable<Reference> allReferencesToBeSaved, WriteProjectDataToXmlSettings settings, CancellationToken cancellationToken, IProgress<PercentageAndTextProgressInfo> progress)
        /// <summary>
        /// Each reference produces exactly one Reference element in the order
        /// `allReferencesToBeSaved` yields them. The cancellation token and progress reporter are
        /// only passed on to the location and quotation writers; this loop neither checks the token
        /// nor reports progress itself. An empty sequence writes nothing.
        /// </summary>
        private static void SaveReferencesC4(XmlWriterSafe w, IEnumerable<Reference> allReferencesToBeSaved, WriteProjectDataToXmlSettings settings, CancellationToken cancellationToken, IProgress<PercentageAndTextProgressInfo> progress)
        {

            // The writer is expected to be positioned inside an already open parent element. This
            // method only adds sibling Reference elements and closes each one it opens.
            foreach (Reference reference in allReferencesToBeSaved)
            {
                // All attributes of the Reference element are written between here and the first
                // child element at the Abstract block. A new attribute must go into that range,
                // because writer calls add attributes only to a start tag that has no content yet.
                w.WriteStartElement("Reference");

                // The ID attribute is always written. Other elements, such as ParentReferenceID
                // and the id lists, point back to references through the same Id string.
                w.WriteAttributeString("ID", reference.Id.ToString());

                // The reference type is stored as its ReferenceTypeId, not by name.
                w.WriteAttributeString("ReferenceType", reference._referenceType.ReferenceTypeId.ToString());

                // The BibTeX key needs both the setting and a non-empty value. With the setting
                // off, even a filled key is dropped.
                if (settings.SaveReferenceBibTeXKey && !string.IsNullOrEmpty(reference._valueData.BibTeXKey))
                {
                    w.WriteAttributeString("BibTeXKey", reference._valueData.BibTeXKey);
                }

                // Creator and modifier data are split into two blocks gated by the same flag, so
                // that the attributes stay in name order: CreatedBy and CreatedOn, then Doi,
                // labels and ISBN, then ModifiedBy and ModifiedOn.
                if (settings.WriteCreationAndModificationInfo)
                {

                    if (!string.IsNullOrEmpty(reference.CreatedBy))
                    {
                        w.WriteAttributeString("CreatedBy", reference.CreatedBy);
                    }

                    // DateTime.MinValue serves as the marker for an unset date and produces no
                    // attribute.
                    if (reference.CreatedOn != DateTime.MinValue)
                    {
                        w.WriteStartAttribute("CreatedOn");
                        // TrimToSecond is applied before WriteValue, which formats the DateTime as
                        // an XML date-time. The same trimming appears for every CreatedOn and
                        // ModifiedOn in this file.
                        w.WriteValue(reference.CreatedOn.TrimToSecond());
                        w.WriteEndAttribute();
                    }
                }

                if (!string.IsNullOrEmpty(reference._valueData.Doi))
                {
                    w.WriteAttributeString("Doi", reference._valueData.Doi);
                }

                // Labels are written only when true, as the literal "true". A false label produces
                // no attribute, so the attribute is either absent or "true".
                if (settings.SaveReferenceLabels)
                {
                    if (reference._valueData.HasLabel1)
                    {
                        w.WriteAttributeString("HasLabel1", reference._valueData.HasLabel1.ToString().ToLowerInvariant());
                    }

                    if (reference._valueData.HasLabel2)
                    {
                        w.WriteAttributeString("HasLabel2", reference._valueData.HasLabel2.ToString().ToLowerInvariant());
                    }
                }



                if (!string.IsNullOrEmpty(reference._valueData.Isbn))
                {
                    w.WriteAttributeString("ISBN", reference._valueData.Isbn);
                }

                // This is the second half of the creation and modification block. It sits after
                // ISBN to keep the attribute names in order.
                if (settings.WriteCreationAndModificationInfo)
                {
                    if (!string.IsNullOrEmpty(reference.ModifiedBy))
                        w.WriteAttributeString("ModifiedBy", reference.ModifiedBy);

                    if (reference.ModifiedOn != DateTime.MinValue)
                    {
                        w.WriteStartAttribute("ModifiedOn");
                        w.WriteValue(reference.ModifiedOn.TrimToSecond());
                        w.WriteEndAttribute();
                    }
                }

                if (!string.IsNullOrEmpty(reference._valueData.PubMedId))
                {
                    w.WriteAttributeString("PubMedID", reference._valueData.PubMedId);
                }

                // When SaveReferenceContent is set, each rich text (abstract, evaluation, table of
                // contents) follows one pattern. The plain text goes out whenever it is non-empty.
                // Extra elements then depend on the text's source format.
                if (settings.SaveReferenceContent)
                {
                    //Serialize Texts
                    //Abstract
                    if (!string.IsNullOrEmpty(reference._abstract._valueData.TextText))
                    {
                        // This plain-text element is written regardless of the source format, so
                        // an RTF or HTML abstract also carries its plain form here.
                        w.WriteElementString("Abstract", reference._abstract._valueData.TextText);
                    }
                    // RTF source writes AbstractRTF plus AbstractIsComplex. HTML source writes
                    // AbstractHTML, AbstractIsComplex and AbstractRTF. Any other format writes
                    // nothing beyond the plain text. Within each case, the extra elements appear
                    // only if the text in that format is non-empty.
                    switch (reference._abstract._valueData.TextSourceTextFormat)
                    {
                        case TextFormat.Rtf:
                            if (!string.IsNullOrEmpty(reference._abstract._valueData.TextRtf))
                            {
                                w.WriteElementString("AbstractRTF", reference._abstract._valueData.TextRtf);
                                w.WriteElementString("AbstractIsComplex", reference._abstract._valueData.TextComplexity.ToString().ToLowerInvariant());
                            }
                            break;
                        case TextFormat.Html:
                            if (!string.IsNullOrEmpty(reference._abstract._valueData.TextHtml))
                            {
                                w.WriteElementString("AbstractHTML", reference._abstract._valueData.TextHtml);
                                w.WriteElementString("AbstractIsComplex", reference._abstract._valueData.TextComplexity.ToString().ToLowerInvariant());
                                // In the HTML case the RTF is read through the public
                                // Abstract.TextRtf property rather than from the _valueData field,
                                // unlike the RTF case. Whatever that property returns is written,
                                // even an empty string.
                                w.WriteElementString("AbstractRTF", reference.Abstract.TextRtf);
                            }
                            break;
                    }
                }

                // From here on the reference gets child elements. Keep every attribute write above
                // the Abstract block.
                if (!string.IsNullOrEmpty(reference._valueData.AccessDate))
                {
                    w.WriteElementString("AccessDate", reference._valueData.AccessDate);
                }
                if (!string.IsNullOrEmpty(reference._valueData.Additions))
                {
                    w.WriteElementString("Additions", reference._valueData.Additions);
                }
                if (reference._authors.Any())
                {
                    // Linked persons are written as their Ids joined by ";" using the collection's
                    // ToString(separator) extension. For example, two authors with Ids x and y
                    // give Authors text "x;y", in collection order. An empty list produces no
                    // element. `_authors` and the other lists are used without a null check, so
                    // they are expected to be non-null.
                    w.WriteElementString("Authors", reference._authors.Select(item => item.Id).ToString(";"));
                }

                // Category, keyword and group lists follow the same ";"-joined Id format as the
                // person lists, but each is gated by its own setting.
                if (settings.WriteCategories)
                {
                    if (reference._categories.Any())
                    {
                        w.WriteElementString("Categories", reference._categories.Select(item => item.Id).ToString(";"));
                    }
                }

                if (settings.SaveReferenceCitationKey)
                {
                    if (!string.IsNullOrEmpty(reference._valueData.CitationKey))
                    {
                        w.WriteElementString("CitationKey", reference._valueData.CitationKey);
                    }

                    // Unlike the ShortTitleUpdateType below, the citation key update type is
                    // written whenever the citation key setting is on, even at its default value
                    // and even when the key itself is empty.
                    w.WriteElementString("CitationKeyUpdateType", reference._valueData.CitationKeyUpdateType.ToString());
                }

                if (reference._collaborators.Any())
                {
                    w.WriteElementString("Collaborators", reference._collaborators.Select(item => item.Id).ToString(";"));
                }

                if (settings.SaveReferenceCover)
                {
                    // LinkedResource.IsNullOrEmpty decides whether a cover exists. Only its
                    // UriString is stored, not the resource object.
                    if (!LinkedResource.IsNullOrEmpty(reference._coverPath))
                    {
                        w.WriteElementString("CoverPath", reference._coverPath.UriString);
                    }
                }

                // The nine custom fields are each written only when non-empty. A reference whose
                // only filled field is CustomField3 therefore gets a single CustomField3 element,
                // with no placeholders for 1 and 2.
                if (settings.SaveReferenceCustomFields)
                {
                    if (!string.IsNullOrEmpty(reference._valueData.CustomField1))
                    {
                        w.WriteElementString("CustomField1", reference._valueData.CustomField1);
                    }

                    if (!string.IsNullOrEmpty(reference._valueData.CustomField2))
                    {
                        w.WriteElementString("CustomField2", reference._valueData.CustomField2);
                    }

                    if (!string.IsNullOrEmpty(reference._valueData.CustomField3))
                    {
                        w.WriteElementString("CustomField3", reference._valueData.CustomField3);
                    }

                    if (!string.IsNullOrEmpty(reference._valueData.CustomField4))
                    {
                        w.WriteElementString("CustomField4", reference._valueData.CustomField4);
                    }

                    if (!string.IsNullOrEmpty(reference._valueData.CustomField5))
                    {
                        w.WriteElementString("CustomField5", reference._valueData.CustomField5);
                    }

                    if (!string.IsNullOrEmpty(reference._valueData.CustomField6))
                    {
                        w.WriteElementString("CustomField6", reference._valueData.CustomField6);
                    }

                    if (!string.IsNullOrEmpty(reference._valueData.CustomField7))
                    {
                        w.WriteElementString("CustomField7", reference._valueData.CustomField7);
                    }

                    if (!string.IsNullOrEmpty(reference._valueData.CustomField8))
                    {
                        w.WriteElementString("CustomField8", reference._valueData.CustomField8);
                    }

                    if (!string.IsNullOrEmpty(reference._valueData.CustomField9))
                    {
                        w.WriteElementString("CustomField9", reference._valueData.CustomField9);
                    }
                }
                // Date and Date2 are written as the raw stored strings, with no date parsing or
                // trimming, unlike the CreatedOn and ModifiedOn attributes.
                if (!string.IsNullOrEmpty(reference._valueData.Date))
                {
                    w.WriteElementString("Date", reference._valueData.Date);
                }

                if (!string.IsNullOrEmpty(reference._valueData.Date2))
                {
                    w.WriteElementString("Date2", reference._valueData.Date2);
                }
                if (!string.IsNullOrEmpty(reference._valueData.Edition))
                {
                    w.WriteElementString("Edition", reference._valueData.Edition);
                }
                if (reference._editors.Any())
                {
                    w.WriteElementString("Editors", reference._editors.Select(item => item.Id).ToString(";"));
                }

                // The evaluation uses the same three-part scheme as the abstract: plain text, then
                // RTF or HTML extras chosen by the source format.
                if (settings.SaveReferenceContent)
                {
                    // Serialize Texts
                    // Evaluation
                    if (!string.IsNullOrEmpty(reference._evaluation._valueData.TextText))
                    {
                        w.WriteElementString("Evaluation", reference._evaluation._valueData.TextText);
                    }
                    // RTF source adds EvaluationRTF and EvaluationIsComplex. HTML source adds
                    // EvaluationHTML, EvaluationIsComplex and EvaluationRTF.
                    switch (reference._evaluation._valueData.TextSourceTextFormat)
                    {
                        case TextFormat.Rtf:
                            if (!string.IsNullOrEmpty(reference._evaluation._valueData.TextRtf))
                            {
                                w.WriteElementString("EvaluationRTF", reference._evaluation._valueData.TextRtf);
                                w.WriteElementString("EvaluationIsComplex", reference._evaluation._valueData.TextComplexity.ToString().ToLowerInvariant());
                            }
                            break;
                        case TextFormat.Html:
                            if (!string.IsNullOrEmpty(reference._evaluation._valueData.TextHtml))
                            {
                                w.WriteElementString("EvaluationHTML", reference._evaluation._valueData.TextHtml);
                                w.WriteElementString("EvaluationIsComplex", reference._evaluation._valueData.TextComplexity.ToString().ToLowerInvariant());
                                // As with the abstract, the HTML case takes its RTF from the
                                // public Evaluation.TextRtf property, not from the stored value
                                // data.
                                w.WriteElementString("EvaluationRTF", reference.Evaluation.TextRtf);
                            }
                            break;
                    }
                }




                // Keywords and groups are grouped together here, so they do not follow the element
                // name order used for most other children.
                if (settings.WriteKeywords)
                {
                    if (reference._keywords.Any())
                    {
                        w.WriteElementString("Keywords", reference._keywords.Select(item => item.Id).ToString(";"));
                    }
                }

                // GROUPS
                if (settings.WriteGroups)
                {
                    if (reference._groups.Any())
                    {
                        w.WriteElementString("Groups", reference._groups.Select(item => item.Id).ToString(";"));
                    }
                }

                if (!string.IsNullOrEmpty(reference._valueData.Language))
                {
                    w.WriteElementString("Language", reference._valueData.Language);
                }

                if (settings.SaveReferenceLocations)
                {
                    // The null-conditional check means a null locations collection and an empty
                    // one both produce no Locations element. Both the wrapper and SaveLocationsC4
                    // are skipped.
                    if (reference._locations?.Any() == true)
                    {
                        w.WriteStartElement("Locations");
                        // SaveLocationsC4 writes the children of the Locations wrapper that this
                        // method opened. This method closes the wrapper afterwards, so the nested
                        // writer must leave the element nesting balanced.
                        SaveLocationsC4(w, reference._locations, settings, cancellationToken, progress);
                        w.WriteEndElement();
                    }
                }

                if (settings.WriteNotes)
                {
                    if (!string.IsNullOrEmpty(reference._valueData.Notes))
                    {
                        w.WriteElementString("Notes", reference._valueData.Notes);
                    }
                }
                if (!string.IsNullOrEmpty(reference._valueData.Number))
                {
                    w.WriteElementString("Number", reference._valueData.Number);
                }


                if (!string.IsNullOrEmpty(reference._valueData.NumberOfVolumes))
                {
                    w.WriteElementString("NumberOfVolumes", reference._valueData.NumberOfVolumes);
                }



                if (!string.IsNullOrEmpty(reference._valueData.OnlineAddress))
                {
                    w.WriteElementString("OnlineAddress", reference._valueData.OnlineAddress);
                }
                if (reference._organizations.Any())
                {
                    w.WriteElementString("Organizations", reference._organizations.Select(item => item.Id).ToString(";"));
                }
                if (!string.IsNullOrEmpty(reference._valueData.OriginalCheckedBy))
                {
                    w.WriteElementString("OriginalCheckedBy", reference._valueData.OriginalCheckedBy);
                }

                if (!string.IsNullOrEmpty(reference._valueData.OriginalPublication))
                {
                    w.WriteElementString("OriginalPublication", reference._valueData.OriginalPublication);
                }
                if (reference._othersInvolved.Any())
                {
                    w.WriteElementString("OthersInvolved", reference._othersInvolved.Select(item => item.Id).ToString(";"));
                }

                // PAGECOUNT
                if (reference._valueData.PageCount != PageCount.Empty)
                {
                    // A PageCount equal to PageCount.Empty is skipped entirely. Otherwise the
                    // optional NumeralSystem attribute comes first and the count's text follows as
                    // element content.
                    w.WriteStartElement("PageCount");
                    // NumeralSystem.Unknown counts as "not set" and produces no attribute. Every
                    // other numeral system is written by its enum name.
                    if (reference._valueData.PageCount.NumeralSystem != NumeralSystem.Unknown)
                    {
                        w.WriteAttributeString("NumeralSystem", reference._valueData.PageCount.NumeralSystem.ToString());
                    }
                    // The element content is the PageCount's own ToString() text, written as a
                    // string value.
                    w.WriteValue(reference._valueData.PageCount.ToString());
                    w.WriteEndElement();
                }

                // PAGERANGE
                if (reference._valueData.PageRange != PageRange.Empty)
                {
                    // PageRange keeps all of its data in attributes and has no text content. Only
                    // StartPage is mandatory.
                    w.WriteStartElement("PageRange");
                    // StartPage is written whenever the range is not Empty, even if its string
                    // form is empty.
                    w.WriteAttributeString("StartPage", reference._valueData.PageRange.StartPage.ToString());
                    // The end page is tested through its string form. An EndPage whose ToString()
                    // is empty produces no attribute.
                    if (!string.IsNullOrEmpty(reference._valueData.PageRange.EndPage.ToString()))
                    {
                        w.WriteAttributeString("EndPage", reference._valueData.PageRange.EndPage.ToString());
                    }
                    // NumberingType and NumeralSystem each drop out at their Unknown value, like
                    // the numeral system of PageCount.
                    if (reference._valueData.PageRange.NumberingType != NumberingType.Unknown)
                    {
                        w.WriteAttributeString("NumberingType", reference._valueData.PageRange.NumberingType.ToString());
                    }
                    if (reference._valueData.PageRange.NumeralSystem != NumeralSystem.Unknown)
                    {
                        w.WriteAttributeString("NumeralSystem", reference._valueData.PageRange.NumeralSystem.ToString());
                    }

                    w.WriteEndElement();
                }

                if (settings.SaveReferenceQuotations)
                {
                    // This filter only decides whether a Quotations wrapper is opened. At least
                    // one quotation must be neither a ReferenceProperty knowledge item nor a
                    // Highlight. If all quotations are of those kinds, nothing is written.
                    if (reference._quotations.Any(item => item.KnowledgeItemType != KnowledgeItemType.ReferenceProperty && item.QuotationType != QuotationType.Highlight))
                    {
                        w.WriteStartElement("Quotations");
                        // The whole `_quotations` collection is passed on, not only the items that
                        // passed the check above. Which of them appear inside the wrapper is up to
                        // SaveKnowledgeItemsC4.
                        SaveKnowledgeItemsC4(w, reference._quotations, settings, cancellationToken, progress);
                        w.WriteEndElement();
                    }
                }


                if (!string.IsNullOrEmpty(reference._valueData.ParallelTitle))
                {
                    w.WriteElementString("ParallelTitle", reference._valueData.ParallelTitle);
                }
                // Parent reference, periodical and series title are written as the Id of the
                // linked object. A null link produces no element.
                if (reference._parentReference != null)
                {
                    w.WriteElementString("ParentReferenceID", reference._parentReference.Id.ToString());
                }

                if (reference._periodical != null)
                {
                    w.WriteElementString("PeriodicalID", reference._periodical.Id.ToString());
                }

                if (!string.IsNullOrEmpty(reference._valueData.PlaceOfPublication))
                {
                    w.WriteElementString("PlaceOfPublication", reference._valueData.PlaceOfPublication);
                }
                if (!string.IsNullOrEmpty(reference._valueData.Price))
                {
                    w.WriteElementString("Price", reference._valueData.Price);
                }
                if (reference._publishers.Any())
                {
                    w.WriteElementString("Publishers", reference._publishers.Select(item => item.Id).ToString(";"));
                }

                if (settings.SaveReferenceContent)
                {
                    // A rating of 0 means no rating and is skipped.
                    if (reference._valueData.Rating != 0)
                    {
                        w.WriteStartElement("Rating");
                        // The rating goes out as the enum's integer value, so renumbering
                        // the rating scale changes the meaning of saved files. No rating (0) is left
                        // out. Rating is gated by the content setting rather than by a setting of
                        // its own.
                        w.WriteValue((int)reference._valueData.Rating);
                        w.WriteEndElement();
                    }
                }

                // Reserved data can hold arbitrary text, so it goes into a CDATA section rather
                // than escaped element text. For references it also needs the SaveReservedData
                // setting, while series titles and tasks write it unconditionally.
                if (settings.SaveReservedData)
                {
                    if (!string.IsNullOrEmpty(reference._valueData.ReservedData))
                    {
                        w.WriteStartElement("ReservedData");
                        w.WriteCData(reference._valueData.ReservedData);
                        w.WriteEndElement();
                    }
                }

                if (reference._seriesTitle != null)
                {
                    w.WriteElementString("SeriesTitleID", reference._seriesTitle.Id.ToString());
                }

                if (!string.IsNullOrEmpty(reference._valueData.ShortTitle))
                {
                    w.WriteElementString("ShortTitle", reference._valueData.ShortTitle);
                }
                // Only a non-default update type is written. A short title set to Automatic
                // produces no element, while Manual or any other value produces its enum name.
                if (reference._valueData.ShortTitleUpdateType != UpdateType.Automatic)
                {
                    w.WriteElementString("ShortTitleUpdateType", reference._valueData.ShortTitleUpdateType.ToString());
                }
                if (!string.IsNullOrEmpty(reference._valueData.SourceOfBibliographicInformation))
                {
                    w.WriteElementString("SourceOfBibliographicInformation", reference._valueData.SourceOfBibliographicInformation);
                }
                if (!string.IsNullOrEmpty(reference._valueData.SpecificField1))
                {
                    w.WriteElementString("SpecificField1", reference._valueData.SpecificField1);
                }
                if (!string.IsNullOrEmpty(reference._valueData.SpecificField2))
                {
                    w.WriteElementString("SpecificField2", reference._valueData.SpecificField2);
                }
                if (!string.IsNullOrEmpty(reference._valueData.SpecificField3))
                {
                    w.WriteElementString("SpecificField3", reference._valueData.SpecificField3);
                }
                if (!string.IsNullOrEmpty(reference._valueData.SpecificField4))
                {
                    w.WriteElementString("SpecificField4", reference._valueData.SpecificField4);
                }
                if (!string.IsNullOrEmpty(reference._valueData.SpecificField5))
                {
                    w.WriteElementString("SpecificField5", reference._valueData.SpecificField5);
                }
                if (!string.IsNullOrEmpty(reference._valueData.SpecificField6))
                {
                    w.WriteElementString("SpecificField6", reference._valueData.SpecificField6);
                }
                if (!string.IsNullOrEmpty(reference._valueData.SpecificField7))
                {
                    w.WriteElementString("SpecificField7", reference._valueData.SpecificField7);
                }
                if (!string.IsNullOrEmpty(reference._valueData.StorageMedium))
                {
                    w.WriteElementString("StorageMedium", reference._valueData.StorageMedium);
                }

                // Subtitle, Title and TitleSupplement share one shape. The element is written only
                // when the plain value exists, and the optional Tagged attribute goes on its start
                // tag. A tagged form without a plain value is never written.
                if (!string.IsNullOrEmpty(reference._valueData.Subtitle))
                {
                    w.WriteStartElement("Subtitle");
                    // The Tagged attribute has to be written before WriteValue, because once
                    // content has been written no more attributes can be added to the element.
                    if (!string.IsNullOrEmpty(reference._valueData.SubtitleTagged))
                    {
                        w.WriteAttributeString("Tagged", reference._valueData.SubtitleTagged);
                    }
                    w.WriteValue(reference._valueData.Subtitle);
                    w.WriteEndElement();
                }

                 
                // The table of contents uses the same plain, RTF and HTML scheme as the abstract
                // and the evaluation.
                if (settings.SaveReferenceContent)
                {
                    // Serialize Texts
                    // Tableofcontents
                    if (!string.IsNullOrEmpty(reference._tableOfContents._valueData.TextText))
                    {
                        w.WriteElementString("TableOfContents", reference._tableOfContents._valueData.TextText);
                    }
                    switch (reference._tableOfContents._valueData.TextSourceTextFormat)
                    {
                        case TextFormat.Rtf:
                            if (!string.IsNullOrEmpty(reference._tableOfContents._valueData.TextRtf))
                            {
                                w.WriteElementString("TableOfContentsRTF", reference._tableOfContents._valueData.TextRtf);
                                w.WriteElementString("TableOfContentsIsComplex", reference._tableOfContents._valueData.TextComplexity.ToString().ToLowerInvariant());
                            }
                            break;
                        case TextFormat.Html:
                            if (!string.IsNullOrEmpty(reference._tableOfContents._valueData.TextHtml))
                            {
                                w.WriteElementString("TableOfContentsHTML", reference._tableOfContents._valueData.TextHtml);
                                w.WriteElementString("TableOfContentsIsComplex", reference._tableOfContents._valueData.TextComplexity.ToString().ToLowerInvariant());
                                // In the HTML case the RTF again comes from the public
                                // TableOfContents.TextRtf property.
                                w.WriteElementString("TableOfContentsRTF", reference.TableOfContents.TextRtf);
                            }
                            break;
                    }
                }

                if (settings.SaveReferenceTasks)
                {
                    // As with locations, a null or empty task collection writes no Tasks wrapper.
                    if (reference._tasks?.Any() == true)
                    {
                        w.WriteStartElement("Tasks");
                        // Task items get no cancellation token or progress reporter, unlike
                        // locations and quotations.
                        SaveTaskItemsC4(w, reference._tasks, settings);
                        w.WriteEndElement();
                    }
                }

                // TextLinks is controlled by SaveReservedData rather than by a setting of its own,
                // so switching off reserved data also drops the text links.
                if (settings.SaveReservedData)
                {
                    // Serialize Text Links link to other Documents
                    if (!string.IsNullOrEmpty(reference._valueData.TextLinks))
                    {
                        w.WriteElementString("TextLinks", reference._valueData.TextLinks);
                    }
                }

                // Same pattern as Subtitle: the plain title decides whether the element exists,
                // and TitleTagged becomes an attribute only when it is non-empty.
                if (!string.IsNullOrEmpty(reference._valueData.Title))
                {
                    w.WriteStartElement("Title");
                    if (!string.IsNullOrEmpty(reference._valueData.TitleTagged))
                    {
                        w.WriteAttributeString("Tagged", reference._valueData.TitleTagged);
                    }
                    w.WriteValue(reference._valueData.Title);
                    w.WriteEndElement();
                }

                if (!string.IsNullOrEmpty(reference._valueData.TitleInOtherLanguages))
                {
                    w.WriteElementString("TitleInOtherLanguages", reference._valueData.TitleInOtherLanguages);
                }

                if (!string.IsNullOrEmpty(reference._valueData.TitleSupplement))
                {
                    w.WriteStartElement("TitleSupplement");
                    if (!string.IsNullOrEmpty(reference._valueData.TitleSupplementTagged))
                    {
                        w.WriteAttributeString("Tagged", reference._valueData.TitleSupplementTagged);
                    }
                    w.WriteValue(reference._valueData.TitleSupplement);
                    w.WriteEndElement();
                }

                if (!string.IsNullOrEmpty(reference._valueData.TranslatedTitle))
                {
                    w.WriteElementString("TranslatedTitle", reference._valueData.TranslatedTitle);
                }
                if (!string.IsNullOrEmpty(reference._valueData.UniformTitle))
                {
                    w.WriteElementString("UniformTitle", reference._valueData.UniformTitle);
                }

                if (!string.IsNullOrEmpty(reference._valueData.Volume))
                {
                    w.WriteElementString("Volume", reference._valueData.Volume);
                }

                if (!string.IsNullOrEmpty(reference._valueData.Year))
                {
                    w.WriteElementString("Year", reference._valueData.Year);
                }

                // This closes the Reference element opened at the top of the loop. Each pass opens
                // and closes exactly one element.
                w.WriteEndElement();
            }
        }

        /// <summary>
        /// Each series title becomes one SeriesTitle element. Apart from the ID and the creation
        /// data, its scalar fields are attributes, with only Notes, Editors and ReservedData as
        /// children. All attributes are written before Notes, the first possible child, as writer
        /// calls require.
        /// </summary>
        private static void SaveSeriesTitlesC4(XmlWriterSafe w, IEnumerable<SeriesTitle> seriesTitles, WriteProjectDataToXmlSettings settings)
        {
            foreach (SeriesTitle seriesTitle in seriesTitles)
            {
                // <SeriesTitle>
                w.WriteStartElement("SeriesTitle");

                w.WriteAttributeString("ID", seriesTitle.Id.ToString());

                // Here all four creation and modification attributes are written together, because
                // no other attribute needs to sit between them.
                if (settings.WriteCreationAndModificationInfo)
                {
                    if (!string.IsNullOrEmpty(seriesTitle.CreatedBy))
                    {
                        w.WriteAttributeString("CreatedBy", seriesTitle.CreatedBy);
                    }

                    if (seriesTitle.CreatedOn != DateTime.MinValue)
                    {
                        w.WriteStartAttribute("CreatedOn");
                        w.WriteValue(seriesTitle.CreatedOn.TrimToSecond());
                        w.WriteEndAttribute();
                    }

                    if (!string.IsNullOrEmpty(seriesTitle.ModifiedBy))
                    {
                        w.WriteAttributeString("ModifiedBy", seriesTitle.ModifiedBy);
                    }

                    if (seriesTitle.ModifiedOn != DateTime.MinValue)
                    {
                        w.WriteStartAttribute("ModifiedOn");
                        w.WriteValue(seriesTitle.ModifiedOn.TrimToSecond());
                        w.WriteEndAttribute();
                    }
                }

                if (!string.IsNullOrEmpty(seriesTitle._valueData.Name))
                {
                    w.WriteAttributeString("Name", seriesTitle._valueData.Name);
                }
                // Protected is written only when true, as "true". Unprotected series titles carry
                // no attribute.
                if (seriesTitle._valueData.Protected)
                {
                    w.WriteAttributeString("Protected", seriesTitle._valueData.Protected.ToString().ToLowerInvariant());
                }
                if (!string.IsNullOrEmpty(seriesTitle._valueData.StandardAbbreviation))
                {
                    w.WriteAttributeString("StandardAbbreviation", seriesTitle._valueData.StandardAbbreviation);
                }
                if (!string.IsNullOrEmpty(seriesTitle._valueData.UserAbbreviation1))
                {
                    w.WriteAttributeString("UserAbbreviation1", seriesTitle._valueData.UserAbbreviation1);
                }
                if (!string.IsNullOrEmpty(seriesTitle._valueData.UserAbbreviation2))
                {
                    w.WriteAttributeString("UserAbbreviation2", seriesTitle._valueData.UserAbbreviation2);
                }


                if (settings.WriteNotes)
                {
                    if (!string.IsNullOrEmpty(seriesTitle._valueData.Notes))
                    {
                        w.WriteElementString("Notes", seriesTitle._valueData.Notes);
                    }

                }

                if (seriesTitle._editors.Any())
                {
                    w.WriteElementString("Editors", seriesTitle._editors.Select(item => item.Id).ToString(";"));
                }
                // There is no SaveReservedData check here. Any non-empty reserved data is written
                // as CDATA.
                if (!string.IsNullOrEmpty(seriesTitle._valueData.ReservedData))
                {
                    w.WriteStartElement("ReservedData");
                    w.WriteCData(seriesTitle._valueData.ReservedData);
                    w.WriteEndElement();
                }

                // This closes the SeriesTitle element. Anything added after this line would land
                // outside it.
                w.WriteEndElement();

                // </SeriesTitle>
            }
        }

        /// <summary>
        /// Each task becomes one TaskItem element: ID, optional creation data, then Name, DueDate,
        /// Importance and State as attributes, and Notes and ReservedData as children. Called from
        /// SaveReferencesC4 inside a Tasks wrapper that the caller opens and closes.
        /// </summary>
        private static void SaveTaskItemsC4(XmlWriterSafe w, IEnumerable<TaskItem> taskItemsToBeSaved, WriteProjectDataToXmlSettings settings)
        {
            foreach (TaskItem taskItem in taskItemsToBeSaved)
            {
                w.WriteStartElement("TaskItem");

                w.WriteAttributeString("ID", taskItem.Id.ToString());

                if (settings.WriteCreationAndModificationInfo)
                {

                    if (!string.IsNullOrEmpty(taskItem.CreatedBy))
                    {
                        w.WriteAttributeString("CreatedBy", taskItem.CreatedBy);
                    }

                    if (taskItem.CreatedOn != DateTime.MinValue)
                    {
                        w.WriteStartAttribute("CreatedOn");
                        w.WriteValue(taskItem.CreatedOn.TrimToSecond());
                        w.WriteEndAttribute();
                    }

                    if (!string.IsNullOrEmpty(taskItem.ModifiedBy))
                    {
                        w.WriteAttributeString("ModifiedBy", taskItem.ModifiedBy);
                    }

                    if (taskItem.ModifiedOn != DateTime.MinValue)
                    {
                        w.WriteStartAttribute("ModifiedOn");
                        w.WriteValue(taskItem.ModifiedOn.TrimToSecond());
                        w.WriteEndAttribute();
                    }
                }

                if (!string.IsNullOrEmpty(taskItem._valueData.Name))
                {
                    w.WriteAttributeString("Name", taskItem._valueData.Name);
                }

                // A nullable due date with no value produces no attribute. There is no MinValue
                // check here.
                if (taskItem._valueData.DueDate.HasValue)
                {
                    w.WriteStartAttribute("DueDate");
                    // Unlike CreatedOn and ModifiedOn, the due date is passed to WriteValue
                    // without TrimToSecond, so any sub-second part that the written form includes
                    // is kept.
                    w.WriteValue(taskItem._valueData.DueDate.Value);
                    w.WriteEndAttribute();
                }

                // Middle is the default importance and is omitted. For example, a High task writes
                // Importance="High", while a Middle task has no Importance attribute.
                if (taskItem._valueData.Importance != TaskImportance.Middle)
                {
                    w.WriteAttributeString("Importance", taskItem._valueData.Importance.ToString());
                }

                // NotStarted is the default state and is omitted. Every other state is written by
                // its enum name.
                if (taskItem._valueData.State != TaskState.NotStarted)
                {
                    w.WriteAttributeString("State", taskItem._valueData.State.ToString());
                }

                if (settings.WriteNotes)
                {
                    if (!string.IsNullOrEmpty(taskItem._valueData.Notes))
                    {
                        w.WriteElementString("Notes", taskItem._valueData.Notes);
                    }
                }

                // As with series titles, a task's reserved data goes out as CDATA whenever it is
                // non-empty, without checking SaveReservedData.
                if (!string.IsNullOrEmpty(taskItem._valueData.ReservedData))
                {
                    w.WriteStartElement("ReservedData");
                    w.WriteCData(taskItem._valueData.ReservedData);
                    w.WriteEndElement();
                }

                // This closes the TaskItem element opened at the start of this iteration, so the
                // caller's Tasks wrapper is balanced again.
                w.WriteEndElement();
            }
        }

        #endregion

        #endregion
    }
}
