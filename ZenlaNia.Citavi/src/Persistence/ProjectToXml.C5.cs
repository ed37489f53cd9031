/*
 * Serializes project entities into XML elements through an XmlWriterSafe. WriteEntities is
 * generic: a list of field descriptors decides which child elements each entity gets and in what
 * order. WriteMtoNTable and WriteCategoryHierarchy flatten parent/child links into "OnetoN" rows
 * of semicolon-separated ids. The C5 methods write annotations, entity links, locations and
 * knowledge items field by field in a fixed layout, and supply the descriptor lists for
 * categories, periodicals and persons in that layout. Each writer opens a plural wrapper element,
 * writes one element per entity and closes both, so the caller must position the writer where
 * these elements belong.
 */
using System.Threading.Tasks;
using System.Xml;
using Newtonsoft.Json.Linq;
using ZenlaNia.Pdf.Analysis;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;

using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Shell;

using System.Xml.Linq;

namespace ZenlaNia.Citavi.Persistence;

public partial class ProjectToXml
{
    #region Methods

    #region Instance

    /// <summary>
    /// Writes one wrapper named after the plural table name, then one element per entity with its
    /// id as an attribute, then one child element per exportable field. It assumes the first
    /// descriptor is the ID column. A field value comes from Transform when the table needs
    /// transformation for the current Settings and Compatibility, and from GetValueForDb otherwise.
    /// Progress is passed on only to Transform.
    /// </summary>
    private void WriteEntities<T>(XmlWriterSafe w, TableDescriptor tableDescriptor, IEnumerable<T> entities, IEnumerable<ITableFieldDescriptor<T>> fieldDescriptors, CancellationToken cancellationToken, IProgress<PercentageAndTextProgressInfo> progress) where T:CitaviEntity
    {
        // These checks run before the wrapper is opened, so an empty or null table leaves no trace
        // in the XML at all.
        if (!fieldDescriptors.Any()) return;
        if (entities is null) return;
        if (!entities.Any()) return;
	    
        w.WriteStartElement(tableDescriptor.TableNamePlural);
        foreach (var entity in entities)
        {
            cancellationToken.ThrowIfCancellationRequested();
            w.WriteStartElement(tableDescriptor.TableName.ToString());
            w.WriteAttributeString("id", entity.Id.ToString());
            Dictionary <ITableFieldDescriptor, object> transformedValues = null;
            
            // Transform returns override values keyed by descriptor. A descriptor that is missing
            // from the dictionary falls back to the raw database value below.
            if (RequiresTransformation(tableDescriptor, Settings, Compatibility))
            {
                transformedValues = Transform(entity, cancellationToken, progress);
            }
            
            foreach (var fieldDescriptor in fieldDescriptors.Skip(1)) //Skip(1) to skip the ID-column (has been added manually above) and start with the CreatedBy element
            {
                if (!fieldDescriptor.IncludeInXmlExport(Settings)) continue;

                // Example: if the dictionary maps the Name descriptor to null, value becomes null
                // and the field is skipped; if the descriptor is absent, GetValueForDb supplies
                // the value. Transformed values are always converted to strings here.
                var value = transformedValues is not null && transformedValues.ContainsKey(fieldDescriptor) ? transformedValues[fieldDescriptor]?.ToString() : fieldDescriptor.GetValueForDb(entity);

                // Both DBNull and null count as absent, so no empty element is written for them.
                if (value == DBNull.Value || value is null) continue;

                // The cast assumes a DateTime-typed field yields a boxed DateTime. TrimToSecond
                // drops the sub-second part before writing.
                if (fieldDescriptor.DataType == typeof(DateTime) || fieldDescriptor.DataType == typeof(DateTime?))
                {
                    value = (((DateTime) value).TrimToSecond());
                }

                try
                {
                    string fieldName = fieldDescriptor.FieldName.ToString();
                    // The element is opened before the plain-text substitution below, so the
                    // substituted value replaces the database value inside the same element.
                    w.WriteStartElement(fieldName);
                    //In Citavi 6 the created by and modified by properties are also written to the project XML
                    //In plain text form, respectively firstname, lastname
                    if (Settings.WriteContactInfosAsPlainText)
                    {
                        // The field name is compared with TaskItemTableFieldId member names as
                        // strings. This matches any table whose field carries that name, not only
                        // task items.
                        if (fieldName == nameof(TaskItemTableFieldId.CreatedBy))
                        {
                            value = entity.Created?.GetPlainTextKey();
                        }
                        else if (fieldName == nameof(TaskItemTableFieldId.ModifiedBy))
                        {
                            value = entity.Modified?.GetPlainTextKey();
                        }
                        else if (fieldName == nameof(TaskItemTableFieldId.AssignedTo))//The assigned is not written as guid in the xml but as the person name in plain test form
                        {
                            // The assignee is resolved from the entity cast to TaskItem, and its
                            // plain-text key is written in place of the stored id.
                            value = (entity as TaskItem).GetAssigned()?.GetPlainTextKey();
                        }
                    }
                    //The exporttype CData is only set on the textsource field descriptor
                    if (fieldDescriptor.XmlExportType == XmlExportType.CData)
                    {
                        // CDATA content is the ToString form of the value, whatever its type.
                        w.WriteCData(value.ToString());
                    }
                    else if (value is Guid)
                    {
                        // The explicit cast selects the Guid overload of WriteValue rather than
                        // the object overload.
                        w.WriteValue((Guid) value);
                    }
                    else
                    {
                        w.WriteValue(value);
                    }
                    w.WriteEndElement();
                }
                catch (Exception)
                {
                    // The bare throw rethrows the exception with its original stack trace.
                    throw;
                }
            }

            #region File Type

            // A FileType element is added only when exporting as cloud database XML, and only for
            // Location rows.
            if (Settings.SaveAsCloudDbXml && tableDescriptor.TableName == TableDescriptorId.Location)
            {
                var location = entity as Location;
                // Only electronic addresses that point at an absolute file URI or an attachment
                // (local or remote) qualify.
                if (location is not null &&
                    location.LocationType == LocationType.ElectronicAddress &&
                    (location?.Address?.LinkedResourceType == LinkedResourceType.AbsoluteFileUri ||
                     location?.Address?.LinkedResourceType == LinkedResourceType.AttachmentFile ||
                     location?.Address?.LinkedResourceType == LinkedResourceType.AttachmentRemote))
                {
                    try
                    {
                        // FetchAttributes is expected to fill Properties. Any exception in this
                        // block is sent to telemetry and swallowed, so the entity element still
                        // closes and the export continues without FileType.
                        location.Address.FetchAttributes();
                        if (!string.IsNullOrEmpty(location.Address.Properties?.FileName))
                        {
                            string fileExtension = System.IO.Path.GetExtension(location.Address.Properties.FileName);
                            // Example: "report.pdf" gives ".pdf", which becomes "PDF". A name
                            // without an extension gives an empty string; Remove then throws, the
                            // catch below logs it and no FileType is written.
                            fileExtension = fileExtension.Remove(0, 1).ToUpper(); //remove the first "." of the extension (ex .pdf)
                            w.WriteStartElement("FileType");
                            w.WriteValue(fileExtension);
                            w.WriteEndElement(); //FileType
                        }
                    }
                    catch (Exception ex)
                    {
                        ApplicationInsights.Telemetry.TrackException(ex);
                    }
                }
            }


            #endregion File Type

            // This closes the per-entity element opened before the field loop.
            w.WriteEndElement(); //tablename_s
        }

        w.WriteEndElement(); //Entities
    }

    /// <summary>
    /// Passes a null index extractor, which makes the other overload write plain id lists.
    /// </summary>
    private static void WriteMtoNTable<TParent, TChild>(XmlWriterSafe w, TableDescriptor tableDescriptor, IEnumerable<TParent> parents, Func<TParent, IEnumerable<TChild>> childExtractor, CancellationToken cancellationToken) where TParent : CitaviEntity where TChild : CitaviEntity
    {
        WriteMtoNTable(w, tableDescriptor, parents, childExtractor, null, cancellationToken);
    }

    /// <summary>
    /// Writes one "OnetoN" row per parent that has children. Each row holds the parent id followed
    /// by its child ids, separated by ";". With an index extractor, each child appears as
    /// "childId:index". Example: parent P with children A at index 0 and B at index 1 gives
    /// "P;A:0;B:1" with the extractor and "P;A;B" without it. childExtractor is called several
    /// times per parent, so it must yield the same sequence on every call.
    /// </summary>
    private static void WriteMtoNTable<TParent, TChild>(XmlWriterSafe w, TableDescriptor tableDescriptor, IEnumerable<TParent> parents, Func<TParent, IEnumerable<TChild>> childExtractor, Func<TParent, TChild, int> indexExtractor, CancellationToken cancellationToken) where TParent : CitaviEntity where TChild : CitaviEntity
    {
        if (tableDescriptor is null)
        {
            return;
        }

        if (parents is null || !parents.Any())
        {
            return;
        }

        // The wrapper is opened lazily on the first parent that has children, so if no parent has
        // children nothing is written.
        bool hasElements = false;

        foreach (var parent in parents)
        {
            cancellationToken.ThrowIfCancellationRequested();

            if (childExtractor(parent).Any())
            {
                if (!hasElements)
                {
                    w.WriteStartElement(tableDescriptor.TableNamePlural);
                    hasElements = true;
                }

                w.WriteStartElement("OnetoN");
                StringBuilder stringBuilder = new();

                if (indexExtractor is null)
                {
                    // Node_s link Node_s as Hierarchy

                    stringBuilder.Append(string.Join(";", new[] { parent.Id }.Concat(childExtractor(parent).Select(child => child.Id))));
                }
                else
                {
                    // Node_s link Node_s as Categories

                    StringBuilder indexBuilder = new();

                    foreach (TChild child in childExtractor(parent))
                    {
                        indexBuilder.Append(child.Id);
                        indexBuilder.Append(":");
                        indexBuilder.Append(indexExtractor(parent, child));
                        indexBuilder.Append(";");
                    }

                    // Removes the trailing ";". The Any check above guarantees that at least one
                    // child was appended, so Length is at least 2 here.
                    indexBuilder = indexBuilder.Remove(indexBuilder.Length - 1, 1);

                    stringBuilder.Append(parent.Id);
                    stringBuilder.Append(";");
                    stringBuilder.Append(indexBuilder);
                }

                w.WriteValue(stringBuilder.ToString());

                w.WriteEndElement();
            }
        }

        // The wrapper is closed only if it was opened, which keeps start and end elements
        // balanced.
        if (hasElements)
        {
            w.WriteEndElement();
        }
    }

    /// <summary>
    /// Writes the category tree as "OnetoN" rows. The first row lists Guid.Empty as the parent of
    /// the top-level categories, sorted by Index. After that, every category that has children gets
    /// one row: its id followed by its children in _categories order. In Citavi5 compatibility mode
    /// the wrapper gets the fixed name "CategoryCatgories", spelled as in the code; otherwise the
    /// wrapper uses the table's plural name.
    /// </summary>
    private static void WriteCategoryHierarchy(XmlWriterSafe w, TableDescriptor tableDescriptor, IEnumerable<Category> categories, CancellationToken cancellationToken, ProjectXmlExportCompatibility compatibility = ProjectXmlExportCompatibility.Citavi6)
    {
        if (tableDescriptor is null)
        {
            return;
        }

        if (categories is null || !categories.Any())
        {
            return;
        }

        // The query is deferred, so it runs again for the Any check and again for the Join.
        var parents = categories.Where(category => category.ParentCategory is null).OrderBy(category => category.Index).Select(category => category.Id);

        // This returns without writing anything when every category has a parent.
        if (parents is null || !parents.Any())
        {
            return;
        }

        if (compatibility == ProjectXmlExportCompatibility.Citavi5)
        {
            w.WriteStartElement("CategoryCatgories");
        }
        else
        {
            w.WriteStartElement(tableDescriptor.TableNamePlural);
        }

        w.WriteStartElement("OnetoN");
        w.WriteValue(string.Join(";", new[] { Guid.Empty }.Concat(parents)));
        w.WriteEndElement();

        // The category rows follow the order of the input sequence, not the tree order.
        foreach (var category in categories)
        {
            cancellationToken.ThrowIfCancellationRequested();

            if (category._categories.Any())
            {
                w.WriteStartElement("OnetoN");
                w.WriteValue(string.Join(";", new[] { category.Id }.Concat(category._categories.Select(child => child.Id))));
                w.WriteEndElement();
            }
        }

        w.WriteEndElement();
    }

    #endregion Instance

    #region Static

    #region C5

    /// <summary>
    /// Always writes an "Annotations" wrapper, even when the input is empty. Creator and modifier
    /// names are written only when non-empty, and timestamps only when not DateTime.MinValue,
    /// trimmed to whole seconds. Both are written only if WriteCreationAndModificationInfo is set.
    /// LocationID dereferences annotation.Location, so every annotation needs a location.
    /// </summary>
    private static void SaveAnnotationsC5(XmlWriterSafe w, IEnumerable<Annotation> annotationsToBeSaved, WriteProjectDataToXmlSettings settings, CancellationToken cancellationToken, IProgress<PercentageAndTextProgressInfo> progress)
    {
        w.WriteStartElement("Annotations");

        foreach (Annotation annotation in annotationsToBeSaved)
        {
            w.WriteStartElement("Annotation");
            w.WriteAttributeString("id", annotation.Id.ToString());

            if (settings.WriteCreationAndModificationInfo)
            {
                if (!string.IsNullOrEmpty(annotation.CreatedBy))
                {
                    w.WriteElementString("CreatedBy", annotation.CreatedBy);
                }

                if (annotation.CreatedOn != DateTime.MinValue)
                {
                    w.WriteStartElement("CreatedOn");
                    w.WriteValue(annotation.CreatedOn.TrimToSecond());
                    w.WriteEndElement();
                }
            }

            if (settings.WriteCreationAndModificationInfo)
            {
                if (!string.IsNullOrEmpty(annotation.ModifiedBy))
                {
                    w.WriteElementString("ModifiedBy", annotation.ModifiedBy);
                }

                if (annotation.ModifiedOn != DateTime.MinValue)
                {
                    w.WriteStartElement("ModifiedOn");
                    w.WriteValue(annotation.ModifiedOn.TrimToSecond());
                    w.WriteEndElement();
                }
            }

            w.WriteElementString("LocationID", annotation.Location.Id.ToString());

            //Write the quads
            w.WriteElementString("Quads", string.Join("|", annotation._quads.Select(quad =>
            {
                var q = quad;
                return q.ToString();
            })));

            // bool.ToString yields "True" or "False"; lowering the case gives the "true" or
            // "false" form used in XML.
            w.WriteElementString("Visible", annotation.Visible.ToString().ToLowerInvariant());

            w.WriteEndElement();
        }

        w.WriteEndElement();
    }

    /// <summary>
    /// Uses the same audit-field pattern as the annotations. Source and Target are each written
    /// three ways: a combined "id:TypeName" form, then the id alone, then the type name alone.
    /// GetType().Name is the runtime type, so a subclass writes its own name. A null source or
    /// target omits all three of its elements.
    /// </summary>
    private static void SaveEntityLinksC5(XmlWriterSafe w, IEnumerable<EntityLink> entityLinksToBeSaved, WriteProjectDataToXmlSettings settings, CancellationToken cancellationToken, IProgress<PercentageAndTextProgressInfo> progress)
    {
        w.WriteStartElement("EntityLinks");

        foreach (var entityLink in entityLinksToBeSaved)
        {
            w.WriteStartElement("EntityLink");
            w.WriteAttributeString("id", entityLink.Id.ToString());

            if (settings.WriteCreationAndModificationInfo)
            {
                if (!string.IsNullOrEmpty(entityLink.CreatedBy))
                    w.WriteElementString("CreatedBy", entityLink.CreatedBy);
                if (entityLink.CreatedOn != DateTime.MinValue)
                {
                    w.WriteStartElement("CreatedOn");
                    w.WriteValue(entityLink.CreatedOn.TrimToSecond());
                    w.WriteEndElement();
                }
            }

            if (settings.WriteCreationAndModificationInfo)
            {
                if (!string.IsNullOrEmpty(entityLink.ModifiedBy))
                    w.WriteElementString("ModifiedBy", entityLink.ModifiedBy);
                if (entityLink.ModifiedOn != DateTime.MinValue)
                {
                    w.WriteStartElement("ModifiedOn");
                    w.WriteValue(entityLink.ModifiedOn.TrimToSecond());
                    w.WriteEndElement();
                }
            }

            w.WriteElementString("Indication", entityLink.Indication);
            // The relation type is written as its numeric value. Convert.ToInt16 throws
            // OverflowException for an underlying value outside the Int16 range.
            w.WriteElementString("RelationType", Convert.ToInt16(entityLink.RelationType).ToString());
            if (entityLink.Source != null)
            {
                w.WriteElementString("Source", entityLink.Source.Id.ToString() + ":" + entityLink.Source.GetType().Name);
                w.WriteElementString("SourceID", entityLink.Source.Id.ToString());
                w.WriteElementString("SourceType", entityLink.Source.GetType().Name);
            }
            if (entityLink.Target != null)
            {
                w.WriteElementString("Target", entityLink.Target.Id.ToString() + ":" + entityLink.Target.GetType().Name);
                w.WriteElementString("TargetID", entityLink.Target.Id.ToString());
                w.WriteElementString("TargetType", entityLink.Target.GetType().Name);
            }
            w.WriteEndElement();
        }

        w.WriteEndElement();
    }

    /// <summary>
    /// Unlike the annotation and link writers, this one uses an upper-case "ID" attribute. Address
    /// and AddressInfo are written only for electronic addresses whose linked resource is not
    /// empty. The address is written through its UriString.
    /// </summary>
    private static void SaveLocationsC5(XmlWriterSafe w, IEnumerable<Location> locationsToBeSaved, WriteProjectDataToXmlSettings settings, CancellationToken cancellationToken, IProgress<PercentageAndTextProgressInfo> progress)
    {
        w.WriteStartElement("Locations");

        foreach (var location in locationsToBeSaved)
        {
            w.WriteStartElement("Location");
            w.WriteAttributeString("ID", location.Id.ToString());

            if (settings.WriteCreationAndModificationInfo)
            {
                if (!string.IsNullOrEmpty(location.CreatedBy))
                    w.WriteElementString("CreatedBy", location.CreatedBy);
                if (location.CreatedOn != DateTime.MinValue)
                {
                    w.WriteStartElement("CreatedOn");
                    w.WriteValue(location.CreatedOn.TrimToSecond());
                    w.WriteEndElement();
                }
            }

            if (settings.WriteCreationAndModificationInfo)
            {
                if (!string.IsNullOrEmpty(location.ModifiedBy))
                    w.WriteElementString("ModifiedBy", location.ModifiedBy);
                if (location.ModifiedOn != DateTime.MinValue)
                {
                    w.WriteStartElement("ModifiedOn");
                    w.WriteValue(location.ModifiedOn.TrimToSecond());
                    w.WriteEndElement();
                }
            }

            if (location.LocationType == LocationType.ElectronicAddress && !LinkedResource.IsNullOrEmpty(location._address))
            {
                w.WriteStartElement("Address");
                w.WriteValue(location._address.UriString);
                w.WriteEndElement();

                w.WriteStartElement("AddressInfo");
                int linkedResourceTypeAsInt = 0;
                // Example: AttachmentRemote gives 5 while the attachment is still attaching or
                // waiting for a server transaction, and 4 otherwise. Any type not listed gives 5.
                linkedResourceTypeAsInt = location._address.LinkedResourceType switch
                {
                    LinkedResourceType.AttachmentFile => 1,
                    LinkedResourceType.AbsoluteFileUri => 2,
                    LinkedResourceType.RelativeFileUri => 3,
                    LinkedResourceType.RemoteUri => 4,
                    LinkedResourceType.AttachmentRemote => (location._address.LinkedResourceStatus == LinkedResourceStatus.Attaching || location._address.LinkedResourceStatus == LinkedResourceStatus.WaitingForServerTransaction) ? 5: 4,
                    _ => 5,
                };
                w.WriteValue(linkedResourceTypeAsInt);
                w.WriteEndElement();
            }

            if (!string.IsNullOrEmpty(location._valueData.CallNumber))
            {
                w.WriteElementString("CallNumber", location._valueData.CallNumber);
            }

            if (location._library is not null) w.WriteElementString("LibraryID", location._library.Id.ToString());
            // LocationType is always written, as the integer value of the enum.
            w.WriteElementString("LocationType", ((int) location._valueData.LocationType).ToString());
            
            //Write the property only if the mirrored reference property id is set and is neither PmcId nor ArxivId
            if(location._valueData.MirrorsReferencePropertyId!= ReferencePropertyId.None && location._valueData.MirrorsReferencePropertyId != ReferencePropertyId.PmcId && location._valueData.MirrorsReferencePropertyId != ReferencePropertyId.ArxivId)
            {
                // Unlike LocationType, this enum is written by name through ToString, not as a
                // number.
                w.WriteElementString("MirrorsReferencePropertyId", location._valueData.MirrorsReferencePropertyId.ToString());
            }
           
            if (settings.WriteNotes && !string.IsNullOrEmpty(location._valueData.Notes))
            {
                w.WriteElementString("Notes", location._valueData.Notes);
            }

            if(location._valueData.PreviewBehaviour != PreviewBehaviour.Auto)//Do not save the parameter if the defaut parameter should be used.
            {
                w.WriteElementString("PreviewBehaviour", ((int) location._valueData.PreviewBehaviour).ToString());
            }

            // ReferenceID is taken from the Reference property, while LibraryID above reads the
            // _library field directly.
            if (location.Reference is not null) w.WriteElementString("ReferenceID", location.Reference.Id.ToString());

            if (!string.IsNullOrEmpty(location._valueData.ReservedData))
            {
                // CDATA keeps the reserved data as raw text instead of escaping it.
                w.WriteStartElement("ReservedData");
                w.WriteCData(location._valueData.ReservedData);
                w.WriteEndElement();
            }

            w.WriteEndElement();
        }

        w.WriteEndElement();
    }

    /// <summary>
    /// Writes a fixed element layout for each knowledge item. Enums are always written as integers.
    /// CoreStatement, QuotationIndex, Relevance, Text and TextFormatted appear on every item, while
    /// ImageDescription, PageRange, ReferenceID and ReservedData are optional. The address is
    /// written through OriginalString, whereas locations use UriString. The AddressInfo codes
    /// follow the same mapping as for locations.
    /// </summary>
    private static void SaveKnowledgeItemsC5(XmlWriterSafe w, IEnumerable<KnowledgeItem> knowledgeItemsToBeSaved, WriteProjectDataToXmlSettings settings, CancellationToken cancellationToken, IProgress<PercentageAndTextProgressInfo> progress)
    {
        w.WriteStartElement("KnowledgeItems");

        foreach (var knowledgeItem in knowledgeItemsToBeSaved)
        {
            w.WriteStartElement("KnowledgeItem");
            w.WriteAttributeString("ID", knowledgeItem.Id.ToString());

            if (settings.WriteCreationAndModificationInfo)
            {
                if (!string.IsNullOrEmpty(knowledgeItem.CreatedBy))
                    w.WriteElementString("CreatedBy", knowledgeItem.CreatedBy);
                if (knowledgeItem.CreatedOn != DateTime.MinValue)
                {
                    w.WriteStartElement("CreatedOn");
                    w.WriteValue(knowledgeItem.CreatedOn.TrimToSecond());
                    w.WriteEndElement();
                }
            }

            if (settings.WriteCreationAndModificationInfo)
            {
                if (!string.IsNullOrEmpty(knowledgeItem.ModifiedBy))
                    w.WriteElementString("ModifiedBy", knowledgeItem.ModifiedBy);
                if (knowledgeItem.ModifiedOn != DateTime.MinValue)
                {
                    w.WriteStartElement("ModifiedOn");
                    w.WriteValue(knowledgeItem.ModifiedOn.TrimToSecond());
                    w.WriteEndElement();
                }
            }

            if (!LinkedResource.IsNullOrEmpty(knowledgeItem._address))
            {
                w.WriteStartElement("Address");
                w.WriteValue(knowledgeItem._address.OriginalString);
                w.WriteEndElement();

                w.WriteStartElement("AddressInfo");
                int linkedResourceTypeAsInt = 0;
                linkedResourceTypeAsInt = knowledgeItem._address.LinkedResourceType switch
                {
                    LinkedResourceType.AttachmentFile => 1,
                    LinkedResourceType.AbsoluteFileUri => 2,
                    LinkedResourceType.RelativeFileUri => 3,
                    LinkedResourceType.RemoteUri => 4,
                    LinkedResourceType.AttachmentRemote => (knowledgeItem._address.LinkedResourceStatus == LinkedResourceStatus.Attaching || knowledgeItem._address.LinkedResourceStatus == LinkedResourceStatus.WaitingForServerTransaction) ? 5: 4,
                    _ => 5,
                };
                w.WriteValue(linkedResourceTypeAsInt);
                w.WriteEndElement();
            }

            w.WriteElementString("CoreStatement", knowledgeItem.CoreStatement);

            w.WriteStartElement("CoreStatementUpdateType");
            w.WriteValue((int) knowledgeItem.CoreStatementUpdateType);
            w.WriteEndElement();

            if (!string.IsNullOrEmpty(knowledgeItem.ImageDescription)) w.WriteElementString("ImageDescription", knowledgeItem.ImageDescription);

            w.WriteStartElement("KnowledgeItemType");
            w.WriteValue((int) knowledgeItem.KnowledgeItemType);
            w.WriteEndElement();

            // The page range is written as CDATA holding its own XML form, so that nested markup
            // stays unescaped inside the element.
            if (knowledgeItem.PageRange != PageRange.Empty)
            {
                w.WriteStartElement("PageRange");
                w.WriteCData(knowledgeItem.PageRange.ToXml());
                w.WriteEndElement();
            }

            w.WriteStartElement("QuotationIndex");
            w.WriteValue(knowledgeItem.QuotationIndex);
            w.WriteEndElement();
            w.WriteStartElement("QuotationType");
            w.WriteValue((int) knowledgeItem.QuotationType);
            w.WriteEndElement();

            // Write ReferenceID
            if (knowledgeItem.Reference is not null)
            {
                w.WriteStartElement("ReferenceID");
                // This uses the Guid overload of WriteValue, while LocationID and LibraryID
                // elsewhere are written as strings.
                w.WriteValue(knowledgeItem.Reference.Id);
                w.WriteEndElement();
            }

            w.WriteStartElement("Relevance");
            w.WriteValue((int) knowledgeItem.Relevance);
            w.WriteEndElement();

            if (!string.IsNullOrEmpty(knowledgeItem._valueData.ReservedData))
            {
                w.WriteStartElement("ReservedData");
                w.WriteCData(knowledgeItem._valueData.ReservedData);
                w.WriteEndElement();
            }

            w.WriteStartElement("TextSourceTextFormat");
            w.WriteValue((int) knowledgeItem.TextSourceTextFormat);
            w.WriteEndElement();

            w.WriteStartElement("Text");
            // Text holds the plain text and TextFormatted the RTF form, and both are written
            // unconditionally.
            w.WriteString(knowledgeItem.Text);
                w.WriteEndElement();

            w.WriteStartElement("TextFormatted");
            w.WriteString(knowledgeItem.TextRtf);
            w.WriteEndElement();

            w.WriteEndElement();
        }

        w.WriteEndElement();
    }

    /// <summary>
    /// The yield order sets the element order in the XML. ID must stay first, because WriteEntities
    /// skips the first descriptor and writes the id as an attribute instead.
    /// </summary>
    private static IEnumerable<CategoryTableFieldDescriptor> GetC5CategoryTableFieldDescriptors()
    {
        yield return CategoryTableFieldDescriptor.ID;
        yield return CategoryTableFieldDescriptor.CreatedBy;
        yield return CategoryTableFieldDescriptor.CreatedOn;
        yield return CategoryTableFieldDescriptor.ModifiedBy;
        yield return CategoryTableFieldDescriptor.ModifiedOn;
        yield return CategoryTableFieldDescriptor.Name;
        yield return CategoryTableFieldDescriptor.ReservedData;
    }

    /// <summary>
    /// As with categories, ID comes first and only the descriptors listed here are exported for
    /// periodicals in this layout.
    /// </summary>
    private static IEnumerable<PeriodicalTableFieldDescriptor> GetC5PeriodicalTableFieldDescriptors()
    {
        yield return PeriodicalTableFieldDescriptor.ID;
        yield return PeriodicalTableFieldDescriptor.CreatedBy;
        yield return PeriodicalTableFieldDescriptor.CreatedOn;
        yield return PeriodicalTableFieldDescriptor.ModifiedBy;
        yield return PeriodicalTableFieldDescriptor.ModifiedOn;
        yield return PeriodicalTableFieldDescriptor.ISSN;
        yield return PeriodicalTableFieldDescriptor.Name;
        yield return PeriodicalTableFieldDescriptor.Notes;
        yield return PeriodicalTableFieldDescriptor.Protected;
        yield return PeriodicalTableFieldDescriptor.ReservedData;
        yield return PeriodicalTableFieldDescriptor.SortFullName;
        yield return PeriodicalTableFieldDescriptor.StandardAbbreviation;
        yield return PeriodicalTableFieldDescriptor.UniqueFullName;
        yield return PeriodicalTableFieldDescriptor.UserAbbreviation1;
        yield return PeriodicalTableFieldDescriptor.UserAbbreviation2;
    }

    /// <summary>
    /// As with categories, ID comes first and only the descriptors listed here are exported for
    /// persons, in this order.
    /// </summary>
    private static IEnumerable<PersonTableFieldDescriptor> GetC5PersonTableFieldDescriptors()
    {
        yield return PersonTableFieldDescriptor.ID;
        yield return PersonTableFieldDescriptor.CreatedBy;
        yield return PersonTableFieldDescriptor.CreatedOn;
        yield return PersonTableFieldDescriptor.ModifiedBy;
        yield return PersonTableFieldDescriptor.ModifiedOn;
        yield return PersonTableFieldDescriptor.Abbreviation;
        yield return PersonTableFieldDescriptor.FirstName;
        yield return PersonTableFieldDescriptor.LastName;
        yield return PersonTableFieldDescriptor.LastNameForSorting;
        yield return PersonTableFieldDescriptor.UniqueFullName;
        yield return PersonTableFieldDescriptor.SortFullName;
        yield return PersonTableFieldDescriptor.MiddleName;
        yield return PersonTableFieldDescriptor.Notes;
        yield return PersonTableFieldDescriptor.Prefix;
        yield return PersonTableFieldDescriptor.Protected;
        yield return PersonTableFieldDescriptor.ReservedData;
        yield return PersonTableFieldDescriptor.Sex;
        yield return PersonTableFieldDescriptor.Suffix;
        yield return PersonTableFieldDescriptor.Title;
    }

    #endregion C5

    #endregion Static

    #endregion Methods
}
