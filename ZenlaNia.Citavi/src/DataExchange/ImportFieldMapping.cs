/*
 * Holds the list of import fields for one reference type. It is read from a FieldMapping XML
 * element and written back to one by Save. The XML constructor takes the referenceType attribute
 * and then collects every Field element inside that element. Afterwards a missing, unknown or None
 * type becomes Book. Lookups scan the field list in order, by field type or by tag.
 * GetFieldMatchesCount scores how well a piece of text fits this mapping. FieldList hands out the
 * live list, so Remove and outside callers change the mapping in place.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace ZenlaNia.Citavi.DataExchange
{
    public class ImportFieldMapping : MarshalByRefObject
    {
        private ImportReferenceType _referenceType = ImportReferenceType.None;
        private List<ImportField> _fieldList = new List<ImportField>();

        public ImportFieldMapping()
        {

        }

        internal ImportFieldMapping(XmlReader reader)
        {

            // When the attribute exists, MoveToAttribute leaves the reader on it so Value holds
            // its text. MoveToElement below returns to the element, so ReadSubtree then covers the
            // whole FieldMapping element.
            reader.MoveToAttribute("referenceType");

            // Enum.IsDefined with a string matches member names exactly, so a wrong-case or
            // unknown name goes to None instead of reaching ParseEnum.
            if (Enum.IsDefined(typeof(ImportReferenceType), reader.Value))
            {
                _referenceType = StringUtility.ParseEnum<ImportReferenceType>(reader.Value);
            }
            else
            {
                _referenceType = ImportReferenceType.None;
            }

            reader.MoveToElement();

            // The subtree reader ends with this FieldMapping element, so ReadToFollowing cannot
            // pick up Field elements that belong to the next mapping.
            using (var fieldReader = reader.ReadSubtree())
            {
                while (fieldReader.ReadToFollowing("Field"))
                {
                    Add(new ImportField(fieldReader));
                }
            }

            // This runs after the fields are read, so a mapping whose attribute reads None also
            // ends up as Book.
            if (_referenceType == ImportReferenceType.None)
            {
                _referenceType = ImportReferenceType.Book;
            }

        }

        public ImportReferenceType ReferenceType
        {
            get
            {
                return _referenceType;
            }

            set
            {
                _referenceType = value;
            }
        }

        /// <summary>
        /// Builds a new list on each call, which may be empty, so adding to the returned list does
        /// not change the mapping.
        /// </summary>
        public List<ImportField> this[ImportFieldType fieldType]
        {
            get
            {
                var list = new List<ImportField>();
                foreach (ImportField field in _fieldList)
                {
                    if (field.FieldType == fieldType)
                    {
                        list.Add(field);
                    }
                }

                return list;
            }
        }

        /// <summary>
        /// Compares tags exactly, without trimming, and returns the first match or null.
        /// Contains(string) trims both sides, so the two can disagree on tags with surrounding
        /// spaces.
        /// </summary>
        public ImportField this[string tag]
        {
            get
            {
                foreach (ImportField field in _fieldList)
                {
                    if (field.Tag == tag)
                    {
                        return field;
                    }
                }

                return null;
            }
        }

        public List<ImportField> FieldList
        {
            get
            {
                return _fieldList;
            }
        }

        public void Add(ImportField field)
        {
            _fieldList.Add(field);
        }

        /// <summary>
        /// Each field is copied through its own Clone into a fresh list, so adding or removing
        /// fields on the copy leaves this mapping's list as it was.
        /// </summary>
        public ImportFieldMapping Clone()
        {
            var fieldMapping = new ImportFieldMapping();
            fieldMapping._fieldList = new List<ImportField>();
            foreach (ImportField field in _fieldList)
            {
                fieldMapping._fieldList.Add(field.Clone());
            }

            fieldMapping._referenceType = _referenceType;

            return fieldMapping;
        }

        public bool Contains(string tag)
        {
            foreach (var field in _fieldList)
            {
                if (field.Tag.Trim() == tag.Trim())
                {
                    return true;
                }
            }

            return false;
        }

        public bool Contains(ImportFieldType fieldType)
        {
            foreach (var field in _fieldList)
            {
                if (field.FieldType == fieldType)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Sums the matches of input over all fields. It returns 0 unless at least one Title field
        /// and one person field matched and the total reaches a fifth of the field count. Example:
        /// with 12 fields the threshold is 2.4, so a total of 2 gives 0 and a total of 3 gives 3.
        /// </summary>
        public int GetFieldMatchesCount(string input)
        {
            int count = 0;
            bool hasMatchesForTitle = false;
            bool hasMatchesForPersonField = false;
            foreach (ImportField field in _fieldList)
            {
                if (field.MatchesFullText(input).Count > 0)
                {
                    count += field.MatchesFullText(input).Count;
                    if (field.FieldType == ImportFieldType.Title)
                    {
                        hasMatchesForTitle = true;
                    }

                    if (field.IsPersonField == true)
                    {
                        hasMatchesForPersonField = true;
                    }
                }
            }

            var minMatchesCount = _fieldList.Count * 0.2;
            if (!hasMatchesForTitle || !hasMatchesForPersonField || count < minMatchesCount)
            {
                count = 0;
            }

            return count;
        }

        /// <summary>
        /// Only the first field whose tag matches decides the answer; later fields with the same
        /// tag are never looked at.
        /// </summary>
        internal bool IsLocationFieldWithRequiredPattern(string tagString)
        {
            foreach (ImportField field in _fieldList)
            {
                if (field.IsTagMatch(tagString))
                {
                    return field.FieldType == ImportFieldType.LocationLibrary && !string.IsNullOrEmpty(field.RequiredPattern);
                }
            }

            return false;
        }

        /// <summary>
        /// Removes every field of that type from the live list that FieldList returns.
        /// </summary>
        public void Remove(ImportFieldType importFieldType)
        {
            FieldList.RemoveAll(field => field.FieldType == importFieldType);
        }

        /// <summary>
        /// The reference type is written as its enum name, which the XML constructor accepts again
        /// through Enum.IsDefined.
        /// </summary>
        internal void Save(XmlWriterSafe writer)
        {
            writer.WriteStartElement("FieldMapping");
            writer.WriteAttributeString("referenceType", _referenceType.ToString());
            foreach (var field in _fieldList)
            {
                field.Save(writer);
            }

            writer.WriteEndElement();
        }
    }
}
