/*
 * Builds one BibTeX entry from a reference. Init or InitAsync first takes the entry type from the
 * transformer's mapping. It then fills a field collection from the field mappings for the
 * reference's parsed type, and ToString renders the entry as text. The reference, transformer and
 * helper are fixed at construction. The key, type and fields stay unset until one of the init
 * methods runs, so call one of them before ToString or the properties are read. The async path
 * also exports creation and modification text, which it awaits from the reference; the sync path
 * leaves those fields out.
 */
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Metadata;
using System;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace ZenlaNia.Citavi.DataExchange
{
    public class BibTeXEntry
    {
        /// <summary>
        /// Only stores the collaborators; nothing is computed until Init or InitAsync.
        /// </summary>
        internal BibTeXEntry(Reference reference, Transformer transformer, BibTeXHelper bibTeX)
        {
            _transformer = transformer;
            _reference = reference;
            _bibTeX = bibTeX;
        }
        #region Variables
        /// <summary>
        /// Null until Create finds field mappings for the reference type.
        /// </summary>
        string _key;
        string _bibTeXReferenceType;
        /// <summary>
        /// Filled through the collection's own Add, which ignores null items and merges fields of
        /// the same name.
        /// </summary>
        BibTeXFieldCollection _bibTeXFields = new BibTeXFieldCollection();
        Transformer _transformer;
        Reference _reference;
        BibTeXHelper _bibTeX;
        #endregion
        #region Properties
        public string BibTeXKey
        {
            get { return _key; }
        }

        public string BibTeXReferenceType
        {
            get { return _bibTeXReferenceType; }
        }        
        public BibTeXFieldCollection BibTeXFields
        {
            get { return _bibTeXFields; }
        }

        /// <summary>
        /// Each Missing read revalidates its field, so the result reflects the current content; an
        /// empty collection gives false.
        /// </summary>
        public bool HasMissingFields
        {
            get
            {
                foreach (BibTeXField bibTeXField in _bibTeXFields)
                {
                    if (bibTeXField.Missing)
                    {
                        return true;
                    }
                }
                return false;
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// The mapping is chosen by the helper's parsed reference type, not by the reference
        /// parameter. If there are no mappings, the key stays null and no fields are added.
        /// </summary>
        private void Create(Reference reference)
        {
            var fieldMappings = _transformer.Mapping.FieldMappingCollection[_bibTeX.ParseReferenceType(_reference)];
            // A null mapping and an empty field list are handled alike, so the whole entry body
            // stays empty.
            bool hasMappedFields = fieldMappings != null && fieldMappings.FieldList.Count > 0;

            if (hasMappedFields)
            {
                _key = reference.BibTeXKey;
                // Falls back to a generated key when the reference has none. The generated key is
                // used here only and is not written back to the reference by this code.
                if (string.IsNullOrEmpty(_key)) _key = reference.Project.BibTeXKeyAssistant.GenerateKey(reference, false);
                foreach (ImportField field in fieldMappings.FieldList)
                {
                    // Electronic locations are exported one field per location, so several fields
                    // with the same tag can appear.
                    if (field.FieldType == ImportFieldType.LocationElectronic)
                    {
                        foreach (Location location in reference.Locations)
                        {
                            if (location.LocationType == LocationType.ElectronicAddress)
                            {
                                Uri uri = location.Address.Resolve();
                                if (uri == null) continue;
                                // System.Uri reports port -1 when no port is given and the scheme
                                // has no default one, so such addresses are skipped.
                                if (uri.Port == -1) continue;
                                // Skips a location flagged as mirroring the reference's online
                                // address, so that address is not exported through this location.
                                if (location.MirrorsReferenceOnlineAddress == ReferencePropertyDescriptor.OnlineAddress) continue;
                                // The true flag lets several location fields share a name instead
                                // of overwriting each other.
                                _bibTeXFields.Add(CreateItem(field, (string)location.Address), true);
                            }
                        }
                    }
                    else if (field.FieldType != ImportFieldType.CreatedBy && field.FieldType != ImportFieldType.ModifiedBy)
                    {
                        // CreatedBy and ModifiedBy never reach this point in the sync path. A
                        // mapped field with an empty value yields null and is dropped by Add.
                        _bibTeXFields.Add(CreateItem(field, reference));
                    }
                }
                // All three conditions must hold: the setting is on, the type has a parent
                // reference field, and a parent is set.
                if (_transformer.BibTeXExportSettings.UseCrossRefPackage && reference.HasCoreField(ReferenceTypeCoreFieldId.ParentReference) && reference.ParentReference != null)
                {
                    // if no key of the parent reference exists, generate it.
                    string parentBibTexKey = reference.ParentReference.BibTeXKey;
                    if (string.IsNullOrEmpty(parentBibTexKey)) parentBibTexKey = reference.Project.BibTeXKeyAssistant.GenerateKey(reference.ParentReference, false);
                    // add parent reference link
                    BibTeXField crossRef = new BibTeXField() { Name = _transformer.BibTeXExportSettings.UseBibLaTeXPackage ? "xref" : "crossref", Content = parentBibTexKey };
                    // Added without the duplicate flag, so it replaces the content of any mapped
                    // field with the same name.
                    _bibTeXFields.Add(crossRef);
                }
            }
            else
            {
                // Logs a warning with the reference attached and returns, leaving the entry with a
                // type but no key or fields.
                Telemetry.TrackTrace("No ReferenceTypeMapping/FieldDef found", SeverityLevel.Warning, ("Reference", reference));
                return;
            }
        }


        /// <summary>
        /// Same steps as Create, but the creation and modification texts are awaited one field at a
        /// time, in mapping order.
        /// </summary>
        private async Task CreateAsync(Reference reference)
        {
            var fieldMappings = _transformer.Mapping.FieldMappingCollection[_bibTeX.ParseReferenceType(_reference)];
            bool hasMappedFields = fieldMappings != null && fieldMappings.FieldList.Count > 0;

            if (hasMappedFields)
            {
                _key = reference.BibTeXKey;
                if (string.IsNullOrEmpty(_key)) _key = reference.Project.BibTeXKeyAssistant.GenerateKey(reference, false);
                foreach (ImportField field in fieldMappings.FieldList)
                {
                    if (field.FieldType == ImportFieldType.LocationElectronic)
                    {
                        foreach (Location location in reference.Locations)
                        {
                            if (location.LocationType == LocationType.ElectronicAddress)
                            {
                                Uri uri = location.Address.Resolve();
                                if (uri == null) continue;
                                if (uri.Port == -1) continue;
                                if (location.MirrorsReferenceOnlineAddress == ReferencePropertyDescriptor.OnlineAddress) continue;
                                _bibTeXFields.Add(CreateItem(field, (string)location.Address), true);
                            }
                        }
                    }
                    else if (field.FieldType == ImportFieldType.CreatedBy)
                    {
                        // The text is added even when it is empty, unlike values taken through the
                        // reference-based CreateItem.
                        var createdBy = await reference.GetCreationTextAsync();
                        _bibTeXFields.Add(CreateItem(field, createdBy));
                    }
                    else if (field.FieldType == ImportFieldType.ModifiedBy)
                    {
                        var modifiedBy = await reference.GetModificationTextAsync();
                        _bibTeXFields.Add(CreateItem(field, modifiedBy));
                    }
                    else
                    {
                        _bibTeXFields.Add(CreateItem(field, reference));
                    }
                }
                if (_transformer.BibTeXExportSettings.UseCrossRefPackage && reference.HasCoreField(ReferenceTypeCoreFieldId.ParentReference) && reference.ParentReference != null)
                {
                    // if no key of the parent reference exists, generate it.
                    string parentBibTexKey = reference.ParentReference.BibTeXKey;
                    if (string.IsNullOrEmpty(parentBibTexKey)) parentBibTexKey = reference.Project.BibTeXKeyAssistant.GenerateKey(reference.ParentReference, false);
                    // add parent reference link
                    BibTeXField crossRef = new BibTeXField() { Name = _transformer.BibTeXExportSettings.UseBibLaTeXPackage ? "xref" : "crossref", Content = parentBibTexKey };
                    _bibTeXFields.Add(crossRef);
                }
            }
            else
            {
                Telemetry.TrackTrace("No ReferenceTypeMapping/FieldDef found", SeverityLevel.Warning, ("Reference", reference));
                return;
            }
        }

        /// <summary>
        /// Wraps a ready value as-is; an empty string still produces a field.
        /// </summary>
        private BibTeXField CreateItem(ImportField citaviField, string content)
        {
            return new BibTeXField
            {
                Name = citaviField.Tag,
                Content = content
            };
        }

        /// <summary>
        /// Returns null when the helper yields null or an empty string, or when it throws. The
        /// exception is only logged, so one failing field does not stop the entry.
        /// </summary>
        private BibTeXField CreateItem(ImportField citaviField, Reference reference)
        {
            BibTeXField item = null;
            try
            {
                string value = _bibTeX.GetReferenceValue(citaviField, reference, _transformer, false);
                if (!string.IsNullOrEmpty(value))
                {
                    item = new BibTeXField
                    {
                        Name = citaviField.Tag,
                        Content = value
                    };
                }
            }
            catch (Exception ex)
            {
                Telemetry.TrackException(ex, SeverityLevel.Error);
            }
            return item;
        }

        public void Init()
        {
            // Runs before Create so the type is set even when no field mappings are found.
            _bibTeXReferenceType = _transformer.Mapping.ReferenceTypeMapping.GetReferenceTypePattern(_bibTeX.ParseReferenceType(_reference));

            // A thesis whose title supplement is "mastersthesis", in any letter case, overrides
            // the mapped type.
            if (_reference.ReferenceType.ReferenceTypeId == ReferenceTypeId.Thesis && _reference.TitleSupplement.ToLowerInvariant() == "mastersthesis")
            {
                _bibTeXReferenceType = "mastersthesis";
            }

            Create(_reference);
        }

        public async Task InitAsync()
        {
            _bibTeXReferenceType = _transformer.Mapping.ReferenceTypeMapping.GetReferenceTypePattern(_bibTeX.ParseReferenceType(_reference));

            if (_reference.ReferenceType.ReferenceTypeId == ReferenceTypeId.Thesis && _reference.TitleSupplement.ToLowerInvariant() == "mastersthesis")
            {
                _bibTeXReferenceType = "mastersthesis";
            }
                        
            await CreateAsync(_reference);
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();

            sb.Append(string.Format("@{0}{1}{2},", _bibTeXReferenceType, "{", _key));
            // The start length argument is the length of the header written so far.
            sb.Append(_bibTeXFields.ToString(_transformer, sb.Length));
            sb.Append("\r\n}");
            return sb.ToString();
        }
        #endregion
    }
}
