using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Xml;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi;

namespace ZenlaNia.Citavi.DataExchange
{
    /// <summary>
    /// Entspricht einem  ReferenceTypeMapping Element
    /// </summary>
    public class ReferenceTypeMapping : MarshalByRefObject
    {
        #region Variables

        ImportReferenceType _defaultReferenceType = ImportReferenceType.Unknown;
        List<ImportField> _referenceTypeFieldList = new List<ImportField>();
        Dictionary<ReferenceTypeId, string> _referenceTypePatternDic = new Dictionary<ReferenceTypeId, string>();
        string _defaultFieldTag = string.Empty;

        #endregion

        #region Constructors

        public ReferenceTypeMapping()
        {
        }

        /// <summary>
        /// A missing or unknown defaultReferenceType gives None, not Unknown. Enum.IsDefined
        /// compares names case-sensitively.
        /// </summary>
        internal ReferenceTypeMapping(XmlReader reader)
        {
            reader.MoveToAttribute("defaultReferenceType");
            if (Enum.IsDefined(typeof(ImportReferenceType), reader.Value))
            {
                _defaultReferenceType = StringUtility.ParseEnum<ImportReferenceType>(reader.Value);
            }
            else
            {
                _defaultReferenceType = ImportReferenceType.None;
            }
            reader.MoveToElement();

            try
            {
                using (var ReferenceTypeMappingreader = reader.ReadSubtree())
                {
                    while (ReferenceTypeMappingreader.ReadToElement())
                    {
                        var elementName = ReferenceTypeMappingreader.Name;
                        if (elementName == "Field" || elementName == "ReferenceTypeField")
                        {
                            _referenceTypeFieldList.Add(new ImportField(ReferenceTypeMappingreader));
                        }
                    }

                }
            }
            catch (Exception E)
            {
                Telemetry.TrackException(E, SeverityLevel.Warning, ExceptionFlow.Continue);
            }

        }
        #endregion

        #region Properties

        public ImportReferenceType DefaultReferenceType
        {
            get { return _defaultReferenceType; }
            set { _defaultReferenceType = value; }
        }

        public List<ImportField> FieldList
        {
            get { return _referenceTypeFieldList; }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Adds a reference pattern to the mapping list.
        /// </summary>
        public void Add(string pattern, ReferenceTypeId referenceTypeId)
        {
            // Uses the tag from SetDefaultReferenceTypeFieldTag, or an empty tag if none was set,
            // together with an empty tag addition.
            Add(_defaultFieldTag, string.Empty, pattern, referenceTypeId);
        }

        /// <summary>
        /// Adds a reference pattern to the mapping list. A ImportField is created with the given values: <br/> ImportFieldType.ReferenceType, tag, tagAddition
        /// </summary>
        /// <param name="tag">The tag in a record.</param>
        /// <param name="tagAddition">The tag addition.</param>
        /// <param name="pattern">The pattern.</param>
        /// <param name="referenceTypeId">The <see cref="ReferenceTypeId"/> of the import field</param>
        public void Add(string tag, string tagAddition, string pattern, ReferenceTypeId referenceTypeId)
        {
            // Converts by name. A ReferenceTypeId whose name does not exist in ImportReferenceType
            // makes Enum.Parse throw ArgumentException.
            Add(tag, tagAddition, pattern, (ImportReferenceType)Enum.Parse(typeof(ImportReferenceType), referenceTypeId.ToString()));
        }

        /// <summary>
        /// Adds a reference pattern to the mapping list. A ImportField is created with the given values: <br/> ImportFieldType.ReferenceType, tag, tagAddition
        /// </summary>
        /// <param name="tag">The tag in a record.</param>
        /// <param name="tagAddition">The tag addition.</param>
        /// <param name="pattern">The pattern.</param>
        /// <param name="referenceTypeId">The <see cref="ImportReferenceType"/> of the import field</param>
        public void Add(string tag, string tagAddition, string pattern, ImportReferenceType referenceTypeId)
        {
            ImportField field = new ImportField(ImportFieldType.ReferenceType, tag, tagAddition);
            field.RequiredPattern = pattern;
            field.ReferenceTypeId = referenceTypeId;
            Add(field);
        }

        /// <summary>
        /// Adds a reference pattern to the mapping list.
        /// </summary>
        public void Add(ImportField field)
        {
            _referenceTypeFieldList.Add(field);
        }

        /// <summary>
        /// Fields are cloned one by one. The pattern cache starts empty and fills again on demand.
        /// </summary>
        public ReferenceTypeMapping Clone()
        {
            ReferenceTypeMapping clone = new ReferenceTypeMapping();
            clone._defaultFieldTag = _defaultFieldTag;
            clone._defaultReferenceType = _defaultReferenceType;
            clone._referenceTypeFieldList = new List<ImportField>();
            foreach (ImportField field in _referenceTypeFieldList)
            {
                clone._referenceTypeFieldList.Add(field.Clone());
            }
            return clone;
        }

        /// <summary>
        /// Clears the reference type mapping.
        /// </summary>
        public void ClearReferenceTypeMapping()
        {
            _referenceTypeFieldList.Clear();
            _referenceTypePatternDic.Clear();
        }

        /// <summary>
        /// Gets the reference type pattern.
        /// </summary>
        /// <param name="referenceType">Type of the reference.</param>
        /// <returns></returns>
        public string GetReferenceTypePattern(ReferenceTypeId referenceType)
        {
            // Only non-empty patterns are cached, so a type with no pattern is searched again on
            // every call.
            if (_referenceTypePatternDic.ContainsKey(referenceType))
                return _referenceTypePatternDic[referenceType];

            string requiredPattern = GetReferenceTypePattern(StringUtility.ParseEnum<ImportReferenceType>(referenceType.ToString()));
            if (!string.IsNullOrEmpty(requiredPattern))
            {
                _referenceTypePatternDic.Add(referenceType, requiredPattern);
                return requiredPattern;
            }
            return string.Empty;
        }

        /// <summary>
        /// Gets the reference type pattern.
        /// </summary>
        /// <param name="referenceType">Type of the reference.</param>
        /// <returns></returns>
        public string GetReferenceTypePattern(ImportReferenceType referenceType)
        {
            // When several fields share a type, the first one in list order wins.
            foreach (ImportField field in _referenceTypeFieldList)
                if (field.ReferenceTypeId == referenceType)
                    return field.RequiredPattern;
            return string.Empty;
        }

        /// <summary>
        /// Gets the import field matches.
        /// </summary>
        /// <param name="input">The input.</param>
        /// <returns></returns>
        internal List<ImportField> GetImportFieldMatches(string input)
        {
            List<ImportField> importFields = new List<ImportField>();
            foreach (var field in _referenceTypeFieldList)
            {
                if (field.IsTagMatch(input))
                {
                    importFields.Add(field);
                }
            }
            return importFields;
        }

        /// <summary>
        /// Determines whether the specified input is match.
        /// </summary>
        /// <param name="input">The input.</param>
        /// <returns>
        /// 	<c>true</c> if the specified input is match; otherwise, <c>false</c>.
        /// </returns>
        internal bool IsMatch(string input)
        {
            // A field counts only when it passes IsFieldMatch and Match also returns a non-empty
            // value.
            foreach (ImportField field in _referenceTypeFieldList)
            {
                if (field.IsFieldMatch(input))
                {
                    if (!String.IsNullOrEmpty(field.Match(input)))
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Matches with the specified input.
        /// </summary>
        /// <param name="input">The input (record) where the reference type should be found.</param>
        /// <returns></returns>
        internal ImportReferenceType Match(string input)
        {
            // List order decides. The first field that yields a value sets the type, and the
            // default is used only when none does.
            foreach (ImportField field in _referenceTypeFieldList)
            {
                if (!String.IsNullOrEmpty(field.Match(input)))
                    return field.ReferenceTypeId;
            }
            return _defaultReferenceType;
        }

        /// <summary>
        /// pattern for this case definied in SPK_RIS.cst
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        internal ImportReferenceType MatchMARCControlField(string input)
        {
            try
            {
                // Reads the first line that starts with "007" and whitespace. For example, "007
                // vd cvaizq" gives 'v' as the first character and maps to AudioOrVideoDocument.
                string val = Regex.Match(input, @"^007\s+(?<VAL>.+)$", RegexOptions.Multiline).Groups["VAL"].Value;

                if (!string.IsNullOrEmpty(val))
                {
                    if (val[0] == 'a') //5. Character is a or m for maps
                    {
                        return ImportReferenceType.Map;
                    }
                    else if (val[0] == 's') // 2. Character is s for sound records
                    {
                        //5. Character is c for CD/DVD
                        return ImportReferenceType.AudioOrVideoDocument;
                    }
                    else if (val[0] == 'v') //1. Item is videorecording
                    {
                        return ImportReferenceType.AudioOrVideoDocument;
                    }
                }
            }
            catch (Exception e)
            {
                Telemetry.TrackException(e, SeverityLevel.Verbose, ExceptionFlow.Continue, ("Description", "Failed parse marc control fields"));
            }

            // Returns None rather than the default type, so the caller can tell that no control
            // field decided the type.
            return ImportReferenceType.None;
        }

        internal void Save(XmlWriterSafe writer)
        {
            writer.WriteStartElement("ReferenceTypeMapping");
            writer.WriteAttributeString("defaultReferenceType", _defaultReferenceType.ToString());
            foreach (var field in _referenceTypeFieldList)
            {
                field.Save(writer);
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Set the field tag for all ReferenceType Mappings
        /// </summary>
        /// <param name="tag"></param>
        public void SetDefaultReferenceTypeFieldTag(string tag)
        {
            // Also applies to later calls of Add(pattern, referenceTypeId) through
            // _defaultFieldTag.
            _defaultFieldTag = tag;
            foreach (var field in _referenceTypeFieldList)
            {
                field.Tag = tag;
            }
        }

        /// <summary>
        /// Sets the type of the default reference.
        /// </summary>
        /// <param name="referenceTypeId">The reference type.</param>
        public void SetDefaultReferenceType(ReferenceTypeId referenceTypeId)
        {
            _defaultReferenceType = (ImportReferenceType)Enum.Parse(typeof(ImportReferenceType), referenceTypeId.ToString());
        }

        /// <summary>
        /// Sets the required pattern of a reference type.
        /// </summary>
        /// <param name="referenceType">The reference type.</param>
        /// <param name="requieredPattern">The pattern.</param>
        public void SetReferenceTypePattern(ImportReferenceType referenceType, string requieredPattern)
        {
            _referenceTypePatternDic.Clear();
            foreach (ImportField field in _referenceTypeFieldList)
            {
                // Only the first field of this type is updated.
                if (field.ReferenceTypeId == referenceType)
                {
                    field.RequiredPattern = requieredPattern;
                    return;
                }
            }
            ImportField fieldToAdd = new ImportField(ImportFieldType.ReferenceType);
            fieldToAdd.RequiredPattern = requieredPattern;
            fieldToAdd.ReferenceTypeId = referenceType;
            // The new field copies tag, addition and delimiting patterns from the first field, so
            // it reads the same part of the record as the existing mappings.
            if (_referenceTypeFieldList.Count > 0)
            {
                fieldToAdd.Tag = _referenceTypeFieldList[0].Tag;
                fieldToAdd.TagAddition = _referenceTypeFieldList[0].TagAddition;
                fieldToAdd.StartPattern = _referenceTypeFieldList[0].StartPattern;
                fieldToAdd.EndPattern = _referenceTypeFieldList[0].EndPattern;
            }
            _referenceTypeFieldList.Add(fieldToAdd);
        }
        #endregion
    }
}
