/*
 * Keeps one field mapping per reference type and picks the mapping to use for a requested type.
 * The XML constructor reads FieldMapping elements in turn, keeps the first one found for each
 * reference type and chooses a default mapping. The indexers resolve a requested type through
 * several fallbacks. The ReferenceTypeId overloads convert through a static cache that every
 * instance shares. Other members apply edits across all mappings, such as substitutions, person
 * role tags, tag prefixes, field replacement and field-count filtering. Save writes the table back
 * as a FieldMappingTable element.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace ZenlaNia.Citavi.DataExchange
{
    public class ImportFieldMappingCollection : MarshalByRefObject
    {
        //===================================================================
        // Constructor
        //===================================================================
        public ImportFieldMappingCollection()
        {

        }

        /// <summary>
        /// Each ImportFieldMapping constructor consumes its FieldMapping element through a subtree
        /// reader, so the loop moves on to the next one. A later mapping whose reference type was
        /// already seen is dropped.
        /// </summary>
        internal ImportFieldMappingCollection(XmlReader reader, ImportReferenceType defaultReferenceType)
        {
            while (reader.ReadToFollowing("FieldMapping"))
            {
                ImportFieldMapping fieldMapping = new ImportFieldMapping(reader);
                if (!_fieldMappingList.ContainsKey(fieldMapping.ReferenceType))
                {
                    _fieldMappingList.Add(fieldMapping.ReferenceType, fieldMapping);
                }
            }

            // If default ReferenceType isn't defined set first in list as default
            if (!_fieldMappingList.ContainsKey(defaultReferenceType))
            {
                // When defaultReferenceType has no mapping, the first enumerated key takes its
                // place. With no mappings at all, the default stays null.
                foreach (ImportReferenceType key in _fieldMappingList.Keys)
                {
                    defaultReferenceType = key;
                    break;
                }
            }

            if (_fieldMappingList.ContainsKey(defaultReferenceType))
            {
                _defaulFieldMapping = _fieldMappingList[defaultReferenceType];
            }
        }

        internal ImportFieldMapping DefaultFieldMapping
        {
            get
            {
                return _defaulFieldMapping;
            }
        }

        /// <summary>
        /// Keyed by each mapping's ReferenceType as it was when the mapping was added.
        /// </summary>
        private Dictionary<ImportReferenceType, ImportFieldMapping> _fieldMappingList = new Dictionary<ImportReferenceType, ImportFieldMapping>();
        /// <summary>
        /// Stays null when no mapping was read. The ImportReferenceType indexer then falls back to
        /// the first entry.
        /// </summary>
        private ImportFieldMapping _defaulFieldMapping;

        /// <summary>
        /// Static, so ReferenceTypeId to ImportReferenceType conversions are shared by every
        /// collection and by HasMappingForReferenceType. It is created lazily on first use.
        /// </summary>
        private static Dictionary<ReferenceTypeId, ImportReferenceType> _cachedReferenceTypeIdMapping;
        public ImportFieldMapping this[ReferenceTypeId referenceTypeId]
        {
            get
            {
                if (_cachedReferenceTypeIdMapping == null)
                {
                    _cachedReferenceTypeIdMapping = new Dictionary<ReferenceTypeId, ImportReferenceType>();
                }

                if (_cachedReferenceTypeIdMapping.ContainsKey(referenceTypeId))
                {
                    return this[_cachedReferenceTypeIdMapping[referenceTypeId]];
                }

                // Converts by member name. Enum.Parse throws ArgumentException when the
                // ReferenceTypeId name has no ImportReferenceType member, and nothing is cached in
                // that case.
                var importReferenceType = (ImportReferenceType)Enum.Parse(typeof(ImportReferenceType), referenceTypeId.ToString());
                _cachedReferenceTypeIdMapping.Add(referenceTypeId, importReferenceType);

                return this[importReferenceType];
            }
        }

        /// <summary>
        /// When there is no exact key, the fallbacks run in this order. Contribution tries the
        /// ContributionInBookEdited mapping. Any other name containing Contribution, such as
        /// ContributionInBookEdited, tries the Contribution mapping. After that comes the default
        /// mapping, and then the first mapping. With an empty collection and no default, the result
        /// is null.
        /// </summary>
        public ImportFieldMapping this[ImportReferenceType referenceTypeId]
        {
            get
            {
                if (!_fieldMappingList.ContainsKey(referenceTypeId))
                {
                    ImportFieldMapping returnValue = null;
                    // For some IFilter text sources (e.g. crossref) the actual returned type contribution is indistinguishable from Book Section. 
                    // In this case, citavi should use the FieldMappings that were suggested for Book Section.
                    if (referenceTypeId == ImportReferenceType.Contribution)
                    {
                        returnValue = _fieldMappingList.Values.FirstOrDefault(fieldMapping => fieldMapping.ReferenceType == ImportReferenceType.ContributionInBookEdited);
                    }
                    else if (referenceTypeId.ToString().IndexOf("Contribution") != -1)
                    {
                        returnValue = _fieldMappingList.Values.FirstOrDefault(fieldMapping => fieldMapping.ReferenceType == ImportReferenceType.Contribution);
                    }

                    if (returnValue == null)
                    {
                        returnValue = _defaulFieldMapping;
                        if (returnValue == null)
                        {
                            returnValue = _fieldMappingList.Values.FirstOrDefault(fieldMapping => true);
                        }
                    }

                    return returnValue;
                }

                return _fieldMappingList[referenceTypeId];
            }
        }

        /// <summary>
        /// Only the first enumerated mapping is checked: the collection counts as valid when that
        /// mapping has at least one field.
        /// </summary>
        public bool IsValid
        {
            get
            {
                return _fieldMappingList.Count > 0 ? (_fieldMappingList.Values.First().FieldList.Count > 0) : false;
            }
        }

        /// <summary>
        /// Replaces any mapping of the same reference type. The default mapping reference is not
        /// changed here.
        /// </summary>
        public void Add(ImportFieldMapping fieldMapping)
        {
            if (_fieldMappingList.ContainsKey(fieldMapping.ReferenceType))
            {
                _fieldMappingList.Remove(fieldMapping.ReferenceType);
            }
            _fieldMappingList.Add(fieldMapping.ReferenceType, fieldMapping);
        }

        /// <summary>
        /// Every field of that type in every mapping gets the substitution. The Contains check only
        /// skips mappings that have no such field.
        /// </summary>
        public void AddSubstitution(ImportFieldType fieldType, Substitution substitution)
        {
            foreach (ImportFieldMapping fieldMapping in _fieldMappingList.Values)
            {
                if (fieldMapping.Contains(fieldType))
                {
                    foreach (ImportField field in fieldMapping[fieldType])
                    {
                        field.AddSubstitution(substitution);
                    }
                }
            }
        }

        /// <summary>
        /// The clone's default is looked up in the cloned dictionary by the original default's
        /// ReferenceType, so that type must be a key there.
        /// </summary>
        public ImportFieldMappingCollection Clone()
        {
            var fieldMappingCollection = new ImportFieldMappingCollection();
            fieldMappingCollection._fieldMappingList = new Dictionary<ImportReferenceType, ImportFieldMapping>();
            foreach (KeyValuePair<ImportReferenceType, ImportFieldMapping> fieldMapping in _fieldMappingList.ToList())
            {
                fieldMappingCollection._fieldMappingList.Add(fieldMapping.Key, fieldMapping.Value.Clone());
            }

            if (_defaulFieldMapping != null)
            {
                fieldMappingCollection._defaulFieldMapping = fieldMappingCollection._fieldMappingList[_defaulFieldMapping.ReferenceType];
            }

            return fieldMappingCollection;
        }

        public bool ContainsFieldType(ImportFieldType fieldType)
        {
            foreach (var fieldList in _fieldMappingList.Values)
            {
                if (fieldList.Contains(fieldType))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Unlike the indexer, this checks only the exact key, with no Contribution or default
        /// fallback. It can return false where the indexer still yields a mapping.
        /// </summary>
        public bool HasMappingForReferenceType(ReferenceTypeId referenceTypeId)
        {
            if (_cachedReferenceTypeIdMapping == null)
            {
                _cachedReferenceTypeIdMapping = new Dictionary<ReferenceTypeId, ImportReferenceType>();
            }

            ImportReferenceType importReferenceType;
            if (_cachedReferenceTypeIdMapping.ContainsKey(referenceTypeId))
            {
                importReferenceType = _cachedReferenceTypeIdMapping[referenceTypeId];
            }
            else
            {
                importReferenceType = (ImportReferenceType)Enum.Parse(typeof(ImportReferenceType), referenceTypeId.ToString());
                _cachedReferenceTypeIdMapping.Add(referenceTypeId, importReferenceType);
            }

            return HasMappingForReferenceType(importReferenceType);
        }

        internal bool HasMappingForReferenceType(ImportReferenceType referenceTypeId)
        {
            return _fieldMappingList.ContainsKey(referenceTypeId);
        }

        /// <summary>
        /// Gives the same answer as ContainsFieldType, checked with Exists on each field list.
        /// </summary>
        internal bool HasSpecificImportField(ImportFieldType fieldType) => _fieldMappingList.Any(item => item.Value.FieldList.Exists(field => field.FieldType == fieldType));

        /// <summary>
        /// The default mapping is not written. When the table is read back, the
        /// defaultReferenceType passed to the constructor decides it again.
        /// </summary>
        internal void Save(XmlWriterSafe writer)
        {
            writer.WriteStartElement("FieldMappingTable");

            foreach (var fieldMapping in _fieldMappingList.Values)
            {
                fieldMapping.Save(writer);
            }

            writer.WriteEndElement();
        }

        /// <summary>
        /// Sets PersonRoleTag to the literal 4 on every person field that has no role tag. A null
        /// IsPersonField counts as not a person field, and existing tags are kept.
        /// </summary>
        internal void SetUSMARCPersonRoleFieldTag()
        {
            foreach (var importField in _fieldMappingList.SelectMany(fieldMapping => fieldMapping.Value.FieldList, (fieldMapping, importField) => new { fieldMapping, importField }).Where(a => a.importField.IsPersonField.GetValueOrDefault(false) && string.IsNullOrEmpty(a.importField.PersonRoleTag)).Select(a => a.importField))
            {
                importField.PersonRoleTag = "4";
            }
        }

        internal void RestoreTabularTagPrefix()
        {
            // Rewrites the tag of every field in every mapping through
            // ImportField.RestoreTabularTagPrefix.
            foreach (var importField in _fieldMappingList.SelectMany(fieldMapping => fieldMapping.Value.FieldList, (fieldMapping, importField) => importField))
            {
                importField.Tag = ImportField.RestoreTabularTagPrefix(importField.Tag);
            }
        }

        /// <summary>
        /// The same ImportField instance goes into every mapping, so later changes to it show up in
        /// all of them. Example: with mappings for two reference types, both lose their old fields
        /// of that type and both end up holding this one object.
        /// </summary>
        public void ReplaceAll(ImportField importField)
        {
            if (importField == null)
            {
                return;
            }

            // The inner loop walks a ToList copy, so removing from FieldList during the loop does
            // not break the enumeration.
            foreach (ImportFieldMapping fieldMapping in _fieldMappingList.Values)
            {
                //Remove existing source fields of the same type
                foreach (ImportField existingImportField in fieldMapping.FieldList.ToList())
                {
                    if (existingImportField.FieldType == importField.FieldType)
                    {
                        fieldMapping.FieldList.Remove(existingImportField);
                    }
                }

                //Add new field and sort
                fieldMapping.FieldList.Add(importField);
                // Each list is re-sorted by Tag using string.CompareTo, which compares by culture
                // rules rather than ordinally.
                fieldMapping.FieldList.Sort((a, b) => a.Tag.CompareTo(b.Tag));
            }
        }

        /// <summary>
        /// Drops every mapping whose field count differs from fieldCount. If that removes the
        /// default, the first remaining mapping becomes the default, or null when none remain.
        /// Example: fieldCount 5 with mappings of 5 and 7 fields keeps only the 5-field mapping.
        /// </summary>
        public void Validate(int fieldCount)
        {
            _fieldMappingList.RemoveAll(item => !(item.Value.FieldList.Count == fieldCount));
            if (_defaulFieldMapping != null && !_fieldMappingList.ContainsKey(_defaulFieldMapping.ReferenceType))
            {
                _defaulFieldMapping = _fieldMappingList.Values.FirstOrDefault();
            }
        }
    }
}
