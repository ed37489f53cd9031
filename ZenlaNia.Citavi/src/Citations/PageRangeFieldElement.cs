/*
 * Holds the settings that shape how a reference's page-range value is rendered for a citation
 * template, and returns that rendering as text units. The settings form five parallel groups
 * (column, page, paragraph, margin, other). Each group has a numeral system choice, a Multi set of
 * numbering style, font styles, prefix, separator and suffix, and One and Two sets with a
 * HasSpecialFormat flag. The XML constructor accepts several element names per setting and, for
 * schemas below 3.9.1, derives the One and Two sets from the Multi set. Save writes one name per
 * setting, and literal elements are created lazily by their getters.
 */
using ZenlaNia.Drawing;
using System;
using System.Xml;

namespace ZenlaNia.Citavi.Citations
{
    /// <summary>
    /// Marked Serializable for runtime serialization of the object graph; the XML constructor and
    /// Save form a separate persistence path. Every literal element that the XML constructor or a
    /// getter creates gets FieldElement = this and an Attribute string equal to its property name.
    /// </summary>
    [Serializable] public class PageRangeFieldElement : FieldElement
    {
        #region Private variables

        /// <summary>
        /// Column group. Each group's UseNumeralSystemOfReference flag starts true. The
        /// NumeralSystem, the Multi numbering style and the start font styles have no initializer,
        /// so they begin at their type's default value until a load or a setter changes them.
        /// </summary>
        private bool _columnUseNumeralSystemOfReference = true;
        /// <summary>
        /// Filled from ColumnNumeralSystem or its alternate name. The load writes this field
        /// directly, so the range clamp in the ColumnNumeralSystem setter is not applied to loaded
        /// values.
        /// </summary>
        private NumeralSystem _columnNumeralSystem;
        /// <summary>
        /// Multi numbering style. For schemas below 3.9.1 the XML constructor copies it into the
        /// One and Two numbering styles after the read loop, whatever those read.
        /// </summary>
        private NumberingStyle _columnMultiNumberingStyle;
        /// <summary>
        /// Literal fields like this one stay null until the XML load, the copy constructor or the
        /// matching getter sets them. Save and SetComponentPart reach them through the getters,
        /// which create a default when the field is null.
        /// </summary>
        private LiteralElement _columnMultiPrefix;
        private FontStyle _columnMultiStartFontStyle;
        private LiteralElement _columnMultiSeparator;
        /// <summary>
        /// The end font styles of the Multi, One and Two sets start as FontStyle.General, while the
        /// start font styles keep their type's default value.
        /// </summary>
        private FontStyle _columnMultiEndFontStyle = FontStyle.General;
        private LiteralElement _columnMultiSuffix;
        /// <summary>
        /// False unless the file sets it. For schemas below 3.9.1 the XML constructor overwrites it
        /// with the result of comparing the One and Multi prefix and suffix texts.
        /// </summary>
        private bool _columnOneHasSpecialFormat;
        /// <summary>
        /// The One and Two numbering styles start as StartPageOnly. The ColumnOneNumberingStyle
        /// setter accepts only StartPageOnly or Empty, but the XML load and the pre-3.9.1 copy
        /// write this field directly.
        /// </summary>
        private NumberingStyle _columnOneNumberingStyle = NumberingStyle.StartPageOnly;
        private LiteralElement _columnOnePrefix;
        private FontStyle _columnOneStartFontStyle;
        private LiteralElement _columnOneSeparator;
        private FontStyle _columnOneEndFontStyle = FontStyle.General;
        private LiteralElement _columnOneSuffix;
        private bool _columnTwoHasSpecialFormat;
        private NumberingStyle _columnTwoNumberingStyle = NumberingStyle.StartPageOnly;
        private LiteralElement _columnTwoPrefix;
        private FontStyle _columnTwoStartFontStyle;
        private LiteralElement _columnTwoSeparator;
        private FontStyle _columnTwoEndFontStyle = FontStyle.General;
        private LiteralElement _columnTwoSuffix;

        /// <summary>
        /// Page group, with the same twenty-two fields in the same layout as the column group; the
        /// copy constructor, Save and SetComponentPart treat it the same way.
        /// </summary>
        private bool _pageUseNumeralSystemOfReference = true;
        private NumeralSystem _pageNumeralSystem;
        private NumberingStyle _pageMultiNumberingStyle;
        private LiteralElement _pageMultiPrefix;
        private FontStyle _pageMultiStartFontStyle;
        private LiteralElement _pageMultiSeparator;
        private FontStyle _pageMultiEndFontStyle = FontStyle.General;
        private LiteralElement _pageMultiSuffix;
        private bool _pageOneHasSpecialFormat;
        private NumberingStyle _pageOneNumberingStyle = NumberingStyle.StartPageOnly;
        private LiteralElement _pageOnePrefix;
        private FontStyle _pageOneStartFontStyle;
        private LiteralElement _pageOneSeparator;
        private FontStyle _pageOneEndFontStyle = FontStyle.General;
        private LiteralElement _pageOneSuffix;
        private bool _pageTwoHasSpecialFormat;
        private NumberingStyle _pageTwoNumberingStyle = NumberingStyle.StartPageOnly;
        private LiteralElement _pageTwoPrefix;
        private FontStyle _pageTwoStartFontStyle;
        private LiteralElement _pageTwoSeparator;
        private FontStyle _pageTwoEndFontStyle = FontStyle.General;
        private LiteralElement _pageTwoSuffix;

        /// <summary>
        /// Paragraph group, same layout. Its numeral system is the only one read with
        /// XmlReaderUtility.ReadEnum rather than Enum.Parse.
        /// </summary>
        private bool _paragraphUseNumeralSystemOfReference = true;
        private NumeralSystem _paragraphNumeralSystem;
        private NumberingStyle _paragraphMultiNumberingStyle;
        private LiteralElement _paragraphMultiPrefix;
        private FontStyle _paragraphMultiStartFontStyle;
        private LiteralElement _paragraphMultiSeparator;
        private FontStyle _paragraphMultiEndFontStyle = FontStyle.General;
        private LiteralElement _paragraphMultiSuffix;
        private bool _paragraphOneHasSpecialFormat;
        private NumberingStyle _paragraphOneNumberingStyle = NumberingStyle.StartPageOnly;
        private LiteralElement _paragraphOnePrefix;
        private FontStyle _paragraphOneStartFontStyle;
        private LiteralElement _paragraphOneSeparator;
        private FontStyle _paragraphOneEndFontStyle = FontStyle.General;
        private LiteralElement _paragraphOneSuffix;
        private bool _paragraphTwoHasSpecialFormat;
        private NumberingStyle _paragraphTwoNumberingStyle = NumberingStyle.StartPageOnly;
        private LiteralElement _paragraphTwoPrefix;
        private FontStyle _paragraphTwoStartFontStyle;
        private LiteralElement _paragraphTwoSeparator;
        private FontStyle _paragraphTwoEndFontStyle = FontStyle.General;
        private LiteralElement _paragraphTwoSuffix;

        /// <summary>
        /// Margin group, same layout. All four of its enum values are read with Enum.Parse, so an
        /// unknown member name in the file throws ArgumentException out of the XML constructor.
        /// </summary>
        private bool _marginUseNumeralSystemOfReference = true;
        private NumeralSystem _marginNumeralSystem;
        private NumberingStyle _marginMultiNumberingStyle;
        private LiteralElement _marginMultiPrefix;
        private FontStyle _marginMultiStartFontStyle;
        private LiteralElement _marginMultiSeparator;
        private FontStyle _marginMultiEndFontStyle = FontStyle.General;
        private LiteralElement _marginMultiSuffix;
        private bool _marginOneHasSpecialFormat;
        private NumberingStyle _marginOneNumberingStyle = NumberingStyle.StartPageOnly;
        private LiteralElement _marginOnePrefix;
        private FontStyle _marginOneStartFontStyle;
        private LiteralElement _marginOneSeparator;
        private FontStyle _marginOneEndFontStyle = FontStyle.General;
        private LiteralElement _marginOneSuffix;
        private bool _marginTwoHasSpecialFormat;
        private NumberingStyle _marginTwoNumberingStyle = NumberingStyle.StartPageOnly;
        private LiteralElement _marginTwoPrefix;
        private FontStyle _marginTwoStartFontStyle;
        private LiteralElement _marginTwoSeparator;
        private FontStyle _marginTwoEndFontStyle = FontStyle.General;
        private LiteralElement _marginTwoSuffix;

        /// <summary>
        /// Other group, same layout. Its enum values are read with Enum.Parse, except the Two
        /// numbering style, which is read with ReadEnum.
        /// </summary>
        private bool _otherUseNumeralSystemOfReference = true;
        private NumeralSystem _otherNumeralSystem;
        private NumberingStyle _otherMultiNumberingStyle;
        private LiteralElement _otherMultiPrefix;
        private FontStyle _otherMultiStartFontStyle;
        private LiteralElement _otherMultiSeparator;
        private FontStyle _otherMultiEndFontStyle = FontStyle.General;
        private LiteralElement _otherMultiSuffix;
        private bool _otherOneHasSpecialFormat;
        private NumberingStyle _otherOneNumberingStyle = NumberingStyle.StartPageOnly;
        private LiteralElement _otherOnePrefix;
        private FontStyle _otherOneStartFontStyle;
        private LiteralElement _otherOneSeparator;
        private FontStyle _otherOneEndFontStyle = FontStyle.General;
        private LiteralElement _otherOneSuffix;
        private bool _otherTwoHasSpecialFormat;
        private NumberingStyle _otherTwoNumberingStyle = NumberingStyle.StartPageOnly;
        private LiteralElement _otherTwoPrefix;
        private FontStyle _otherTwoStartFontStyle;
        private LiteralElement _otherTwoSeparator;
        private FontStyle _otherTwoEndFontStyle = FontStyle.General;
        private LiteralElement _otherTwoSuffix;

        #endregion

        /// <summary>
        /// Creates an element with every setting at its field initializer. No literal element
        /// exists until a getter, Save or SetComponentPart asks for it.
        /// </summary>
        public PageRangeFieldElement(ComponentPart componentPart, Citavi.Metadata.ReferencePropertyId propertyId) : base(componentPart, propertyId)
        {
        }

        /// <summary>
        /// Builds the element from a saved style. After the base constructor has read from the same
        /// reader, the loop matches each further element by name and stores it in one field.
        /// Element order does not matter, and when a name or two of its aliases appear twice, the
        /// later value wins. savedSchemaVersion goes to the nested literal and font style readers,
        /// and after the loop it decides whether the One and Two sets are derived from the Multi
        /// set.
        /// </summary>
        internal PageRangeFieldElement(ComponentPart componentPart, XmlReader r,
            Version savedSchemaVersion) : base(componentPart, r, savedSchemaVersion)
        {
            // Inside the switch, break leaves only the switch. Cases ending in break and cases
            // ending in continue therefore both come back here for the next ReadToElement call.
            while (r.ReadToElement())
            {
                // Skips text, whitespace and end-tag nodes so the name switch only sees start
                // elements. Without this, an end tag carrying a known name would match a case and
                // try to read content.
                if (r.NodeType != XmlNodeType.Element) continue;
                switch (r.Name)
                {
                    // Element names that no case lists are passed over here without reading their
                    // content.
                    default:
                        continue;
                    // v3.9.1
                    case ("PageNumberTypeColumnNumberPageFormat"):
                    // Enum.Parse is case-sensitive in this form and throws ArgumentException for a
                    // name that is not a NumeralSystem member. A numeric string such as "9" parses
                    // even when no member has that value.
                    case ("ColumnNumeralSystem"):
                        _columnNumeralSystem = (NumeralSystem)
                            Enum.Parse(typeof(NumeralSystem), r.ReadElementContentAsString());
                        continue;
                    // v3.9.1
                    case ("PageNumberTypeColumnNumberUsePageFormatOfReference"):
                    case ("ColumnUseNumeralSystemOfReference"):
                        // ReadElementContentAsBoolean accepts the XML Schema forms true, false, 1
                        // and 0 and moves past the element; Save writes lowercase text so its
                        // output is one of these.
                        _columnUseNumeralSystemOfReference = r.ReadElementContentAsBoolean();
                        break;
                    // v3.9.1
                    case ("PageNumberTypeColumnNumberStyle"):
                    case ("ColumnNumberingStyle"):
                    // Three accepted names fill the one Multi field. A file using
                    // ColumnNumberingStyle loads exactly like one using ColumnMultiNumberingStyle.
                    case ("ColumnMultiNumberingStyle"):
                        _columnMultiNumberingStyle = XmlReaderUtility.ReadEnum<NumberingStyle>(r);
                        break;
                    // v3.9.1
                    case ("PageNumberTypeColumnNumberMultiPrefix"):
                    case ("ColumnMultiPrefix"):
                        // The literal element reads its own content from the reader. Its Attribute
                        // is set to ColumnMultiPrefix whichever of the two names the file used.
                        _columnMultiPrefix =
                            new LiteralElement(componentPart, r, savedSchemaVersion) {FieldElement = this, Attribute = "ColumnMultiPrefix" };
                        continue;
                    // v3.9.1
                    case ("PageNumberTypeColumnNumberStartPageFontStyle"):
                    case ("ColumnStartFontStyle"):
                    case ("ColumnMultiStartFontStyle"):
                        // Font styles go through LoadFontStyle together with the saved schema
                        // version. The three names here all fill the Multi start style, matching
                        // the ColumnStartFontStyle alias property.
                        _columnMultiStartFontStyle = CitationStyle.LoadFontStyle(r, savedSchemaVersion);
                        break;
                    // v3.9.1
                    case ("PageNumberTypeColumnNumberSeparator"):
                    case ("ColumnSeparator"):
                    case ("ColumnMultiSeparator"):
                        // Any of three names fills the Multi separator; the ColumnSeparator
                        // property returns this same element.
                        _columnMultiSeparator =
                            new LiteralElement(componentPart, r, savedSchemaVersion) { FieldElement = this, Attribute = "ColumnMultiSeparator" };
                        continue;
                    // v3.9.1
                    case ("PageNumberTypeColumnNumberEndPageFontStyle"):
                    case ("ColumnEndFontStyle"):
                    case ("ColumnMultiEndFontStyle"):
                        // Any of three names fills the Multi end style; a file without one keeps
                        // the FontStyle.General initializer.
                        _columnMultiEndFontStyle = CitationStyle.LoadFontStyle(r, savedSchemaVersion);
                        break;
                    // v3.9.1
                    case ("PageNumberTypeColumnNumberMultiSuffix"):
                    case ("ColumnMultiSuffix"):
                        _columnMultiSuffix =
                            new LiteralElement(componentPart, r, savedSchemaVersion) { FieldElement = this, Attribute = "ColumnMultiSuffix" };
                        continue;
                    // v3.9.1
                    case ("ColumnOneHasSpecialFormat"):
                        // Read for every schema version. For versions below 3.9.1, however, the
                        // block after the loop replaces it with a value derived from prefix and
                        // suffix text.
                        _columnOneHasSpecialFormat = r.ReadElementContentAsBoolean();
                        break;
                    // v3.9.1
                    case ("ColumnOneNumberingStyle"):
                        // Stored straight into the field, bypassing the ColumnOneNumberingStyle
                        // setter. A loaded value other than StartPageOnly or Empty is therefore
                        // kept.
                        _columnOneNumberingStyle = XmlReaderUtility.ReadEnum<NumberingStyle>(r);
                        break;
                    // v3.9.1
                    case ("PageNumberTypeColumnNumberOnePrefix"):
                    // One and Two prefixes and suffixes also load from a PageNumberType name.
                    // Their numbering styles, font styles, separators and flags load only under
                    // their plain names.
                    case ("ColumnOnePrefix"):
                        _columnOnePrefix =
                            new LiteralElement(componentPart, r, savedSchemaVersion) {FieldElement = this, Attribute = "ColumnOnePrefix" };
                        continue;
                    // v3.9.1
                    case ("ColumnOneStartFontStyle"):
                        _columnOneStartFontStyle = CitationStyle.LoadFontStyle(r, savedSchemaVersion);
                        break;
                    // v3.9.1
                    case ("ColumnOneSeparator"):
                        // Only this name fills the One separator. A file without it leaves the
                        // field null, and for schemas below 3.9.1 the block after the loop assigns
                        // it from the column separator.
                        _columnOneSeparator =
                            new LiteralElement(componentPart, r, savedSchemaVersion) { FieldElement = this, Attribute = "ColumnOneSeparator" };
                        continue;
                    // v3.9.1
                    case ("ColumnOneEndFontStyle"):
                        _columnOneEndFontStyle = CitationStyle.LoadFontStyle(r, savedSchemaVersion);
                        break;
                    // v3.9.1
                    case ("PageNumberTypeColumnNumberOneSuffix"):
                    case ("ColumnOneSuffix"):
                        _columnOneSuffix =
                            new LiteralElement(componentPart, r, savedSchemaVersion) { FieldElement = this, Attribute = "ColumnOneSuffix" };
                        continue;
                    // v3.9.1
                    case ("ColumnTwoHasSpecialFormat"):
                        _columnTwoHasSpecialFormat = r.ReadElementContentAsBoolean();
                        break;
                    // v3.9.1
                    case ("ColumnTwoNumberingStyle"):
                        // Loaded directly into the field; for schemas below 3.9.1 the block after
                        // the loop overwrites it with the Multi style.
                        _columnTwoNumberingStyle = XmlReaderUtility.ReadEnum<NumberingStyle>(r);
                        break;
                    // v3.9.1
                    case ("PageNumberTypeColumnNumberTwoPrefix"):
                    case ("ColumnTwoPrefix"):
                        _columnTwoPrefix =
                            new LiteralElement(componentPart, r, savedSchemaVersion) {FieldElement = this, Attribute = "ColumnTwoPrefix" };
                        continue;
                    // v3.9.1
                    case ("ColumnTwoStartFontStyle"):
                        _columnTwoStartFontStyle = CitationStyle.LoadFontStyle(r, savedSchemaVersion);
                        break;
                    // v3.9.1
                    case ("ColumnTwoSeparator"):
                        _columnTwoSeparator =
                            new LiteralElement(componentPart, r, savedSchemaVersion) { FieldElement = this, Attribute = "ColumnTwoSeparator" };
                        continue;
                    // v3.9.1
                    case ("ColumnTwoEndFontStyle"):
                        _columnTwoEndFontStyle = CitationStyle.LoadFontStyle(r, savedSchemaVersion);
                        break;
                    // v3.9.1
                    case ("PageNumberTypeColumnNumberTwoSuffix"):
                    case ("ColumnTwoSuffix"):
                        _columnTwoSuffix =
                            new LiteralElement(componentPart, r, savedSchemaVersion) { FieldElement = this, Attribute = "ColumnTwoSuffix" };
                        continue;
                    // v3.9.1
                    case ("PageNumberTypeRecitalPageFormat"):
                    // Margin settings also load from the PageNumberTypeRecital names. This numeral
                    // system goes through Enum.Parse and throws ArgumentException on a name
                    // NumeralSystem does not define.
                    case ("MarginNumeralSystem"):
                        _marginNumeralSystem = (NumeralSystem)
                            Enum.Parse(typeof(NumeralSystem), r.ReadElementContentAsString());
                        break;
                    // v3.9.1
                    case ("PageNumberTypeRecitalUsePageFormatOfReference"):
                    case ("MarginUseNumeralSystemOfReference"):
                        _marginUseNumeralSystemOfReference = r.ReadElementContentAsBoolean();
                        break;
                    // v3.9.1
                    case ("PageNumberTypeRecitalStyle"):
                    // Three names fill the Margin Multi style. Here Enum.Parse is used, so an
                    // unknown member name throws, where the column group reads the same setting
                    // with ReadEnum.
                    case ("MarginNumberingStyle"):
                    case ("MarginMultiNumberingStyle"):
                        _marginMultiNumberingStyle = (NumberingStyle)
                            Enum.Parse(typeof(NumberingStyle), r.ReadElementContentAsString());
                        break;
                    // v3.9.1
                    case ("PageNumberTypeRecitalMultiPrefix"):
                    case ("MarginMultiPrefix"):
                        _marginMultiPrefix =
                            new LiteralElement(componentPart, r, savedSchemaVersion) {FieldElement = this, Attribute = "MarginMultiPrefix" };
                        continue;
                    // v3.9.1
                    case ("PageNumberTypeRecitalStartPageFontStyle"):
                    case ("MarginStartFontStyle"):
                    case ("MarginMultiStartFontStyle"):
                        _marginMultiStartFontStyle = CitationStyle.LoadFontStyle(r, savedSchemaVersion);
                        break;
                    // v3.9.1
                    case ("PageNumberTypeRecitalSeparator"):
                    case ("MarginSeparator"):
                    case ("MarginMultiSeparator"):
                        _marginMultiSeparator =
                            new LiteralElement(componentPart, r, savedSchemaVersion) { FieldElement = this, Attribute = "MarginMultiSeparator" };
                        continue;
                    // v3.9.1
                    case ("PageNumberTypeRecitalEndPageFontStyle"):
                    case ("MarginEndFontStyle"):
                    case ("MarginMultiEndFontStyle"):
                        _marginMultiEndFontStyle = CitationStyle.LoadFontStyle(r, savedSchemaVersion);
                        break;
                    // v3.9.1
                    case ("PageNumberTypeRecitalMultiSuffix"):
                    case ("MarginMultiSuffix"):
                        _marginMultiSuffix =
                            new LiteralElement(componentPart, r, savedSchemaVersion) { FieldElement = this, Attribute = "MarginMultiSuffix" };
                        continue;
                    // v3.9.1
                    case ("MarginOneHasSpecialFormat"):
                        // Overwritten after the loop for schemas below 3.9.1, like every
                        // HasSpecialFormat flag.
                        _marginOneHasSpecialFormat = r.ReadElementContentAsBoolean();
                        break;
                    // v3.9.1
                    case ("MarginOneNumberingStyle"):
                        // Stored directly; the MarginOneNumberingStyle setter has no restriction
                        // on the member anyway.
                        _marginOneNumberingStyle =
                            (NumberingStyle)Enum.Parse(typeof(NumberingStyle), r.ReadElementContentAsString());
                        break;
                    // v3.9.1
                    case ("PageNumberTypeRecitalOnePrefix"):
                    case ("MarginOnePrefix"):
                        _marginOnePrefix =
                            new LiteralElement(componentPart, r, savedSchemaVersion) {FieldElement = this, Attribute = "MarginOnePrefix" };
                        continue;
                    // v3.9.1
                    case ("MarginOneStartFontStyle"):
                        _marginOneStartFontStyle = CitationStyle.LoadFontStyle(r, savedSchemaVersion);
                        break;
                    // v3.9.1
                    case ("MarginOneSeparator"):
                        _marginOneSeparator =
                            new LiteralElement(componentPart, r, savedSchemaVersion) { FieldElement = this, Attribute = "MarginOneSeparator" };
                        continue;
                    // v3.9.1
                    case ("MarginOneEndFontStyle"):
                        _marginOneEndFontStyle = CitationStyle.LoadFontStyle(r, savedSchemaVersion);
                        break;
                    // v3.9.1
                    case ("PageNumberTypeRecitalOneSuffix"):
                    case ("MarginOneSuffix"):
                        _marginOneSuffix =
                            new LiteralElement(componentPart, r, savedSchemaVersion) {FieldElement = this, Attribute = "MarginOneSuffix" };

                        continue;
                    // v3.9.1
                    case ("MarginTwoHasSpecialFormat"):
                        _marginTwoHasSpecialFormat = r.ReadElementContentAsBoolean();
                        break;
                    // v3.9.1
                    case ("MarginTwoNumberingStyle"):
                        _marginTwoNumberingStyle =
                            (NumberingStyle)Enum.Parse(typeof(NumberingStyle), r.ReadElementContentAsString());
                        break;
                    // v3.9.1
                    case ("PageNumberTypeRecitalTwoPrefix"):
                    case ("MarginTwoPrefix"):
                        _marginTwoPrefix =
                            new LiteralElement(componentPart, r, savedSchemaVersion) {FieldElement = this, Attribute = "MarginTwoPrefix" };
                        continue;
                    // v3.9.1
                    case ("MarginTwoStartFontStyle"):
                        _marginTwoStartFontStyle = CitationStyle.LoadFontStyle(r, savedSchemaVersion);
                        break;
                    // v3.9.1
                    case ("MarginTwoSeparator"):
                        _marginTwoSeparator =
                            new LiteralElement(componentPart, r, savedSchemaVersion) {FieldElement = this, Attribute = "MarginTwoSeparator" };
                        continue;
                    // v3.9.1
                    case ("MarginTwoEndFontStyle"):
                        _marginTwoEndFontStyle = CitationStyle.LoadFontStyle(r, savedSchemaVersion);
                        break;
                    // v3.9.1
                    case ("PageNumberTypeRecitalTwoSuffix"):
                    case ("MarginTwoSuffix"):
                        _marginTwoSuffix =
                            new LiteralElement(componentPart, r, savedSchemaVersion) {FieldElement = this, Attribute = "MarginTwoSuffix" };

                        continue;
                    // v3.9.1
                    case ("PageNumberTypeOtherPageFormat"):
                    // Other-group settings also load from the PageNumberTypeOther names, with the
                    // same Enum.Parse behaviour on unknown names.
                    case ("OtherNumeralSystem"):
                        _otherNumeralSystem = (NumeralSystem)
                            Enum.Parse(typeof(NumeralSystem), r.ReadElementContentAsString());
                        break;
                    // v3.9.1
                    case ("PageNumberTypeOtherUsePageFormatOfReference"):
                    case ("OtherUseNumeralSystemOfReference"):
                        _otherUseNumeralSystemOfReference = r.ReadElementContentAsBoolean();
                        break;
                    // v3.9.1
                    case ("PageNumberTypeOtherStyle"):
                    case ("OtherNumberingStyle"):
                    case ("OtherMultiNumberingStyle"):
                        _otherMultiNumberingStyle = (NumberingStyle)
                            Enum.Parse(typeof(NumberingStyle), r.ReadElementContentAsString());
                        break;
                    // v3.9.1
                    case ("PageNumberTypeOtherMultiPrefix"):
                    case ("OtherMultiPrefix"):
                        _otherMultiPrefix =
                            new LiteralElement(componentPart, r, savedSchemaVersion) {FieldElement = this, Attribute = "OtherMultiPrefix" };
                        continue;
                    // v3.9.1
                    case ("PageNumberTypeOtherStartPageFontStyle"):
                    case ("OtherStartFontStyle"):
                    case ("OtherMultiStartFontStyle"):
                        _otherMultiStartFontStyle = CitationStyle.LoadFontStyle(r, savedSchemaVersion);
                        break;
                    // v3.9.1
                    case ("PageNumberTypeOtherSeparator"):
                    case ("OtherSeparator"):
                    case ("OtherMultiSeparator"):
                        _otherMultiSeparator =
                            new LiteralElement(componentPart, r, savedSchemaVersion) { FieldElement = this, Attribute = "OtherMultiSeparator" };
                        continue;
                    // v3.9.1
                    case ("PageNumberTypeOtherEndPageFontStyle"):
                    case ("OtherEndFontStyle"):
                    case ("OtherMultiEndFontStyle"):
                        _otherMultiEndFontStyle = CitationStyle.LoadFontStyle(r, savedSchemaVersion);
                        break;
                    // v3.9.1
                    case ("PageNumberTypeOtherMultiSuffix"):
                    case ("OtherMultiSuffix"):
                        _otherMultiSuffix =
                            new LiteralElement(componentPart, r, savedSchemaVersion) {FieldElement = this, Attribute = "OtherMultiSuffix" };
                        continue;
                    // v3.9.1
                    case ("OtherOneHasSpecialFormat"):
                        _otherOneHasSpecialFormat = r.ReadElementContentAsBoolean();
                        break;
                    // v3.9.1
                    case ("OtherOneNumberingStyle"):
                        _otherOneNumberingStyle =
                            (NumberingStyle)Enum.Parse(typeof(NumberingStyle), r.ReadElementContentAsString());
                        break;
                    // v3.9.1
                    case ("PageNumberTypeOtherOnePrefix"):
                    case ("OtherOnePrefix"):
                        _otherOnePrefix =
                            new LiteralElement(componentPart, r, savedSchemaVersion) {FieldElement = this, Attribute = "OtherOnePrefix" };
                        continue;
                    // v3.9.1
                    case ("OtherOneStartFontStyle"):
                        _otherOneStartFontStyle = CitationStyle.LoadFontStyle(r, savedSchemaVersion);
                        break;
                    // v3.9.1
                    case ("OtherOneSeparator"):
                        _otherOneSeparator =
                            new LiteralElement(componentPart, r, savedSchemaVersion) { FieldElement = this, Attribute = "OtherOneSeparator" };
                        continue;
                    // v3.9.1
                    case ("OtherOneEndFontStyle"):
                        _otherOneEndFontStyle = CitationStyle.LoadFontStyle(r, savedSchemaVersion);
                        break;
                    // v3.9.1
                    case ("PageNumberTypeOtherOneSuffix"):
                    case ("OtherOneSuffix"):
                        _otherOneSuffix =
                            new LiteralElement(componentPart, r, savedSchemaVersion) {FieldElement = this, Attribute = "OtherOneSuffix" };
                        continue;
                    // v3.9.1
                    case ("OtherTwoHasSpecialFormat"):
                        _otherTwoHasSpecialFormat = r.ReadElementContentAsBoolean();
                        break;
                    // v3.9.1
                    case ("OtherTwoNumberingStyle"):
                        // The Other Two numbering style uses ReadEnum, while the Other One style
                        // above uses Enum.Parse; both write straight into their fields.
                        _otherTwoNumberingStyle = XmlReaderUtility.ReadEnum<NumberingStyle>(r);
                        break;
                    // v3.9.1
                    case ("PageNumberTypeOtherTwoPrefix"):
                    case ("OtherTwoPrefix"):
                        _otherTwoPrefix =
                            new LiteralElement(componentPart, r, savedSchemaVersion) {FieldElement = this, Attribute = "OtherTwoPrefix" };
                        continue;
                    // v3.9.1
                    case ("OtherTwoStartFontStyle"):
                        _otherTwoStartFontStyle = CitationStyle.LoadFontStyle(r, savedSchemaVersion);
                        break;
                    // v3.9.1
                    case ("OtherTwoSeparator"):
                        _otherTwoSeparator =
                            new LiteralElement(componentPart, r, savedSchemaVersion) { FieldElement = this, Attribute = "OtherTwoSeparator" };
                        continue;
                    // v3.9.1
                    case ("OtherTwoEndFontStyle"):
                        _otherTwoEndFontStyle = CitationStyle.LoadFontStyle(r, savedSchemaVersion);
                        break;
                    // v3.9.1
                    case ("PageNumberTypeOtherTwoSuffix"):
                    case ("OtherTwoSuffix"):
                        _otherTwoSuffix =
                            new LiteralElement(componentPart, r, savedSchemaVersion) {FieldElement = this, Attribute = "OtherTwoSuffix" };
                        continue;
                    // v3.9.1
                    case ("PageNumberTypePageNumberPageFormat"):
                    // Page-group settings also load from the PageNumberTypePageNumber names; this
                    // numeral system uses Enum.Parse.
                    case ("PageNumeralSystem"):
                        _pageNumeralSystem = (NumeralSystem)
                            Enum.Parse(typeof(NumeralSystem), r.ReadElementContentAsString());
                        break;
                    // v3.9.1
                    case ("PageNumberTypePageNumberUsePageFormatOfReference"):
                    case ("PageUseNumeralSystemOfReference"):
                        _pageUseNumeralSystemOfReference = r.ReadElementContentAsBoolean();
                        break;
                    // v3.9.1
                    case ("PageNumberTypePageNumberStyle"):
                    case ("PageNumberingStyle"):
                    case ("PageMultiNumberingStyle"):
                        // Three names fill the page Multi style, read with ReadEnum; the
                        // PageNumberingStyle alias property forwards to this field.
                        _pageMultiNumberingStyle = XmlReaderUtility.ReadEnum<NumberingStyle>(r);
                        break;
                    // v3.9.1
                    case ("PageNumberTypePageNumberMultiPrefix"):
                    case ("PageMultiPrefix"):
                        _pageMultiPrefix =
                            new LiteralElement(componentPart, r, savedSchemaVersion) {FieldElement = this, Attribute = "PageMultiPrefix" };
                        continue;
                    // v3.9.1
                    case ("PageNumberTypePageNumberStartPageFontStyle"):
                    case ("PageStartFontStyle"):
                    case ("PageMultiStartFontStyle"):
                        _pageMultiStartFontStyle = CitationStyle.LoadFontStyle(r, savedSchemaVersion);
                        break;
                    // v3.9.1
                    case ("PageNumberTypePageNumberSeparator"):
                    case ("PageSeparator"):
                    case ("PageMultiSeparator"):
                        _pageMultiSeparator =
                            new LiteralElement(componentPart, r, savedSchemaVersion) {FieldElement = this, Attribute = "PageMultiSeparator" };
                        continue;
                    // v3.9.1
                    case ("PageNumberTypePageNumberEndPageFontStyle"):
                    case ("PageEndFontStyle"):
                    case ("PageMultiEndFontStyle"):
                        _pageMultiEndFontStyle = CitationStyle.LoadFontStyle(r, savedSchemaVersion);
                        break;
                    // v3.9.1
                    case ("PageNumberTypePageNumberMultiSuffix"):
                    case ("PageMultiSuffix"):
                        _pageMultiSuffix =
                            new LiteralElement(componentPart, r, savedSchemaVersion) {FieldElement = this, Attribute = "PageMultiSuffix" };
                        continue;
                    // v3.9.1
                    case ("PageOneHasSpecialFormat"):
                        _pageOneHasSpecialFormat = r.ReadElementContentAsBoolean();
                        break;
                    // v3.9.1
                    case ("PageOneNumberingStyle"):
                        // Written directly, so the PageOneNumberingStyle setter's
                        // StartPageOnly/Empty check is not applied to loaded values.
                        _pageOneNumberingStyle = XmlReaderUtility.ReadEnum<NumberingStyle>(r);
                        break;
                    // v3.9.1
                    case ("PageNumberTypePageNumberOnePrefix"):
                    case ("PageOnePrefix"):
                        _pageOnePrefix =
                            new LiteralElement(componentPart, r, savedSchemaVersion) {FieldElement = this, Attribute = "PageOnePrefix" };
                        continue;
                    // v3.9.1
                    case ("PageOneStartFontStyle"):
                        _pageOneStartFontStyle = CitationStyle.LoadFontStyle(r, savedSchemaVersion);
                        break;
                    // v3.9.1
                    case ("PageOneSeparator"):
                        _pageOneSeparator =
                            new LiteralElement(componentPart, r, savedSchemaVersion) { FieldElement = this, Attribute = "PageOneSeparator" };
                        continue;
                    // v3.9.1
                    case ("PageOneEndFontStyle"):
                        _pageOneEndFontStyle = CitationStyle.LoadFontStyle(r, savedSchemaVersion);
                        break;
                    // v3.9.1
                    case ("PageNumberTypePageNumberOneSuffix"):
                    case ("PageOneSuffix"):
                        _pageOneSuffix =
                            new LiteralElement(componentPart, r, savedSchemaVersion) {FieldElement = this, Attribute = "PageOneSuffix" };
                        continue;
                    // v3.9.1
                    case ("PageTwoHasSpecialFormat"):
                        _pageTwoHasSpecialFormat = r.ReadElementContentAsBoolean();
                        break;
                    // v3.9.1
                    case ("PageTwoNumberingStyle"):
                        _pageTwoNumberingStyle = XmlReaderUtility.ReadEnum<NumberingStyle>(r);
                        break;
                    // v3.9.1
                    case ("PageNumberTypePageNumberTwoPrefix"):
                    case ("PageTwoPrefix"):
                        _pageTwoPrefix =
                            new LiteralElement(componentPart, r, savedSchemaVersion) {FieldElement = this, Attribute = "PageTwoPrefix" };
                        continue;
                    // v3.9.1
                    case ("PageTwoStartFontStyle"):
                        _pageTwoStartFontStyle = CitationStyle.LoadFontStyle(r, savedSchemaVersion);
                        break;
                    // v3.9.1
                    case ("PageTwoSeparator"):
                        _pageTwoSeparator =
                            new LiteralElement(componentPart, r, savedSchemaVersion) {FieldElement = this, Attribute = "PageTwoSeparator" };
                        continue;
                    // v3.9.1
                    case ("PageTwoEndFontStyle"):
                        _pageTwoEndFontStyle = CitationStyle.LoadFontStyle(r, savedSchemaVersion);
                        break;
                    // v3.9.1
                    case ("PageNumberTypePageNumberTwoSuffix"):
                    case ("PageTwoSuffix"):
                        _pageTwoSuffix =
                            new LiteralElement(componentPart, r, savedSchemaVersion) { FieldElement = this, Attribute = "PageTwoSuffix" };
                        continue;
                    // v3.9.1
                    case ("PageNumberTypeParagraphNumberPageFormat"):
                    case ("ParagraphNumeralSystem"):
                        // Unlike the other four groups, this numeral system is read with
                        // XmlReaderUtility.ReadEnum.
                        _paragraphNumeralSystem = XmlReaderUtility.ReadEnum<NumeralSystem>(r);
                        break;
                    // v3.9.1
                    case ("PageNumberTypeParagraphNumberUsePageFormatOfReference"):
                    case ("ParagraphUseNumeralSystemOfReference"):
                        _paragraphUseNumeralSystemOfReference = r.ReadElementContentAsBoolean();
                        break;
                    // v3.9.1
                    case ("PageNumberTypeParagraphNumberStyle"):
                    case ("ParagraphNumberingStyle"):
                    case ("ParagraphMultiNumberingStyle"):
                        // Three names fill the paragraph Multi style; for schemas below 3.9.1 it
                        // is also copied into the One and Two styles.
                        _paragraphMultiNumberingStyle = XmlReaderUtility.ReadEnum<NumberingStyle>(r);
                        break;
                    // v3.9.1
                    case ("PageNumberTypeParagraphNumberMultiPrefix"):
                    case ("ParagraphMultiPrefix"):
                        _paragraphMultiPrefix =
                            new LiteralElement(componentPart, r, savedSchemaVersion) {FieldElement = this, Attribute = "ParagraphMultiPrefix" };
                        continue;
                    // v3.9.1
                    case ("PageNumberTypeParagraphNumberStartPageFontStyle"):
                    case ("ParagraphStartFontStyle"):
                    case ("ParagraphMultiStartFontStyle"):
                        _paragraphMultiStartFontStyle = CitationStyle.LoadFontStyle(r, savedSchemaVersion);
                        break;
                    // v3.9.1
                    case ("PageNumberTypeParagraphNumberSeparator"):
                    case ("ParagraphSeparator"):
                    case ("ParagraphMultiSeparator"):
                        _paragraphMultiSeparator =
                            new LiteralElement(componentPart, r, savedSchemaVersion) {FieldElement = this, Attribute = "ParagraphMultiSeparator" };
                        continue;
                    // v3.9.1
                    case ("PageNumberTypeParagraphNumberEndPageFontStyle"):
                    case ("ParagraphEndFontStyle"):
                    case ("ParagraphMultiEndFontStyle"):
                        _paragraphMultiEndFontStyle = CitationStyle.LoadFontStyle(r, savedSchemaVersion);
                        break;
                    // v3.9.1
                    case ("PageNumberTypeParagraphNumberMultiSuffix"):
                    case ("ParagraphMultiSuffix"):
                        _paragraphMultiSuffix =
                            new LiteralElement(componentPart, r, savedSchemaVersion) {FieldElement = this, Attribute = "ParagraphMultiSuffix" };
                        continue;
                    // v3.9.1
                    case ("ParagraphOneHasSpecialFormat"):
                        _paragraphOneHasSpecialFormat = r.ReadElementContentAsBoolean();
                        break;
                    // v3.9.1
                    case ("ParagraphOneNumberingStyle"):
                        _paragraphOneNumberingStyle = XmlReaderUtility.ReadEnum<NumberingStyle>(r);
                        break;
                    // v3.9.1
                    case ("PageNumberTypeParagraphNumberOnePrefix"):
                    case ("ParagraphOnePrefix"):
                        _paragraphOnePrefix =
                            new LiteralElement(componentPart, r, savedSchemaVersion) {FieldElement = this, Attribute = "ParagraphOnePrefix" };
                        continue;
                    // v3.9.1
                    case ("ParagraphOneStartFontStyle"):
                        _paragraphOneStartFontStyle = CitationStyle.LoadFontStyle(r, savedSchemaVersion);
                        break;
                    // v3.9.1
                    case ("ParagraphOneSeparator"):
                        _paragraphOneSeparator =
                            new LiteralElement(componentPart, r, savedSchemaVersion) { FieldElement = this, Attribute = "ParagraphOneSeparator" };
                        continue;
                    // v3.9.1
                    case ("ParagraphOneEndFontStyle"):
                        _paragraphOneEndFontStyle = CitationStyle.LoadFontStyle(r, savedSchemaVersion);
                        break;
                    // v3.9.1
                    case ("PageNumberTypeParagraphNumberOneSuffix"):
                    case ("ParagraphOneSuffix"):
                        _paragraphOneSuffix =
                            new LiteralElement(componentPart, r, savedSchemaVersion) {FieldElement = this, Attribute = "ParagraphOneSuffix" };
                        continue;
                    // v3.9.1
                    case ("ParagraphTwoHasSpecialFormat"):
                        _paragraphTwoHasSpecialFormat = r.ReadElementContentAsBoolean();
                        break;
                    // v3.9.1
                    case ("ParagraphTwoNumberingStyle"):
                        _paragraphTwoNumberingStyle = XmlReaderUtility.ReadEnum<NumberingStyle>(r);
                        break;
                    // v3.9.1
                    case ("PageNumberTypeParagraphNumberTwoPrefix"):
                    case ("ParagraphTwoPrefix"):
                        _paragraphTwoPrefix =
                            new LiteralElement(componentPart, r, savedSchemaVersion) {FieldElement = this, Attribute = "ParagraphTwoPrefix" };
                        continue;
                    // v3.9.1
                    case ("ParagraphTwoStartFontStyle"):
                        _paragraphTwoStartFontStyle = CitationStyle.LoadFontStyle(r, savedSchemaVersion);
                        break;
                    // v3.9.1
                    case ("ParagraphTwoSeparator"):
                        _paragraphTwoSeparator =
                            new LiteralElement(componentPart, r, savedSchemaVersion) { FieldElement = this, Attribute = "ParagraphTwoSeparator" };
                        continue;
                    // v3.9.1
                    case ("ParagraphTwoEndFontStyle"):
                        _paragraphTwoEndFontStyle = CitationStyle.LoadFontStyle(r, savedSchemaVersion);
                        break;
                    // v3.9.1
                    case ("PageNumberTypeParagraphNumberTwoSuffix"):
                    case ("ParagraphTwoSuffix"):
                        // Last case: the Two suffix, which also loads from its PageNumberType
                        // name; after this the loop continues until ReadToElement reports no more
                        // elements.
                        _paragraphTwoSuffix =
                            new LiteralElement(componentPart, r, savedSchemaVersion) {FieldElement = this, Attribute = "ParagraphTwoSuffix" };
                        continue;
                }
            }

            // v3.9.1
            if (savedSchemaVersion < new Version(3, 9, 1, 0))
            {
                // For schemas below 3.9.1, the One and Two numbering styles of every group are
                // overwritten with the Multi style, whatever was read for them. For example, a
                // column Multi style read from ColumnNumberingStyle also becomes
                // ColumnOneNumberingStyle and ColumnTwoNumberingStyle. Direct field writes skip
                // the One setters' StartPageOnly/Empty restriction, so any member can land here.
                _columnOneNumberingStyle = _columnMultiNumberingStyle;
                _columnTwoNumberingStyle = _columnMultiNumberingStyle;
                _marginOneNumberingStyle = _marginMultiNumberingStyle;
                _marginTwoNumberingStyle = _marginMultiNumberingStyle;
                _otherOneNumberingStyle = _otherMultiNumberingStyle;
                _otherTwoNumberingStyle = _otherMultiNumberingStyle;
                _pageOneNumberingStyle = _pageMultiNumberingStyle;
                _pageTwoNumberingStyle = _pageMultiNumberingStyle;
                _paragraphOneNumberingStyle = _paragraphMultiNumberingStyle;
                _paragraphTwoNumberingStyle = _paragraphMultiNumberingStyle;

                // ColumnSeparator goes through the getter, so a column group without a stored
                // separator first gets the default en dash element, and One and Two receive that
                // same object. The other groups copy the raw Multi field, which can be null, so
                // their One and Two getters create their own defaults later.
                _columnOneSeparator = ColumnSeparator;
                _columnTwoSeparator = ColumnSeparator;
                _marginOneSeparator = _marginMultiSeparator;
                _marginTwoSeparator = _marginMultiSeparator;
                _otherOneSeparator = _otherMultiSeparator;
                _otherTwoSeparator = _otherMultiSeparator;
                _pageOneSeparator = _pageMultiSeparator;
                _pageTwoSeparator = _pageMultiSeparator;
                _paragraphOneSeparator = _paragraphMultiSeparator;
                _paragraphTwoSeparator = _paragraphMultiSeparator;

                // Prefix and suffix texts for the column comparison; the empty starting values are
                // replaced on the following lines.
                var columnMultiPrefixText = string.Empty;
                var columnMultiSuffixText = string.Empty;
                var columnOnePrefixText = string.Empty;
                var columnOneSuffixText = string.Empty;
                var columnTwoPrefixText = string.Empty;
                var columnTwoSuffixText = string.Empty;

                // A missing literal element counts as empty text, so a null One prefix equals an
                // empty Multi prefix. The column Multi values are read through their getters,
                // which create the default elements when absent; the One and Two values are read
                // from the fields.
                columnMultiPrefixText = ColumnMultiPrefix == null ? string.Empty : ColumnMultiPrefix.Text;
                columnMultiSuffixText = ColumnMultiSuffix == null ? string.Empty : ColumnMultiSuffix.Text;
                columnOnePrefixText = _columnOnePrefix == null ? string.Empty : _columnOnePrefix.Text;
                columnOneSuffixText = _columnOneSuffix == null ? string.Empty : _columnOneSuffix.Text;
                columnTwoPrefixText = _columnTwoPrefix == null ? string.Empty : _columnTwoPrefix.Text;
                columnTwoSuffixText = _columnTwoSuffix == null ? string.Empty : _columnTwoSuffix.Text;

                // A One set counts as special when either its prefix or its suffix text differs
                // from the Multi one. Example: Multi prefix "col. " with suffix "" and One prefix
                // "col. " with suffix "" give false. Changing only the One suffix to "f." gives
                // true.
                _columnOneHasSpecialFormat = columnOnePrefixText != columnMultiPrefixText ||
                                             columnOneSuffixText != columnMultiSuffixText;
                // Two is compared against the same Multi texts, independently of One, so the two
                // flags can differ: a special Two prefix with a plain One set yields Two true and
                // One false.
                _columnTwoHasSpecialFormat = columnTwoPrefixText != columnMultiPrefixText ||
                                             columnTwoSuffixText != columnMultiSuffixText;


                string marginMultiPrefixText = string.Empty;
                string marginMultiSuffixText = string.Empty;
                string marginOnePrefixText = string.Empty;
                string marginOneSuffixText = string.Empty;
                string marginTwoPrefixText = string.Empty;
                string marginTwoSuffixText = string.Empty;
                // Margin texts. Here the Multi literals are read from the fields, so a missing
                // Multi prefix counts as empty text without an element being created.
                marginMultiPrefixText = _marginMultiPrefix == null ? string.Empty : _marginMultiPrefix.Text;
                marginMultiSuffixText = _marginMultiSuffix == null ? string.Empty : _marginMultiSuffix.Text;
                marginOnePrefixText = _marginOnePrefix == null ? string.Empty : _marginOnePrefix.Text;
                marginOneSuffixText = _marginOneSuffix == null ? string.Empty : _marginOneSuffix.Text;
                marginTwoPrefixText = _marginTwoPrefix == null ? string.Empty : _marginTwoPrefix.Text;
                marginTwoSuffixText = _marginTwoSuffix == null ? string.Empty : _marginTwoSuffix.Text;

                // Example: no Multi prefix stored (empty) and One prefix "m. " give "m. " != "",
                // so the flag is true. With no prefixes and suffixes stored at all, every text is
                // empty and the flag is false.
                _marginOneHasSpecialFormat = marginOnePrefixText != marginMultiPrefixText ||
                                             marginOneSuffixText != marginMultiSuffixText;
                _marginTwoHasSpecialFormat = marginTwoPrefixText != marginMultiPrefixText ||
                                             marginTwoSuffixText != marginMultiSuffixText;


                string otherMultiPrefixText = string.Empty;
                string otherMultiSuffixText = string.Empty;
                string otherOnePrefixText = string.Empty;
                string otherOneSuffixText = string.Empty;
                string otherTwoPrefixText = string.Empty;
                string otherTwoSuffixText = string.Empty;
                // Other-group texts, read from the fields with the same null-as-empty rule.
                otherMultiPrefixText = _otherMultiPrefix == null ? string.Empty : _otherMultiPrefix.Text;
                otherMultiSuffixText = _otherMultiSuffix == null ? string.Empty : _otherMultiSuffix.Text;
                otherOnePrefixText = _otherOnePrefix == null ? string.Empty : _otherOnePrefix.Text;
                otherOneSuffixText = _otherOneSuffix == null ? string.Empty : _otherOneSuffix.Text;
                otherTwoPrefixText = _otherTwoPrefix == null ? string.Empty : _otherTwoPrefix.Text;
                otherTwoSuffixText = _otherTwoSuffix == null ? string.Empty : _otherTwoSuffix.Text;

                // Example: Multi suffix "x" and One suffix "x" with equal prefixes give false. A
                // Two prefix "y" against an empty Multi prefix gives true for Two only.
                _otherOneHasSpecialFormat = otherOnePrefixText != otherMultiPrefixText ||
                                            otherOneSuffixText != otherMultiSuffixText;
                _otherTwoHasSpecialFormat = otherTwoPrefixText != otherMultiPrefixText ||
                                            otherTwoSuffixText != otherMultiSuffixText;


                string pageMultiPrefixText = string.Empty;
                string pageMultiSuffixText = string.Empty;
                string pageOnePrefixText = string.Empty;
                string pageOneSuffixText = string.Empty;
                string pageTwoPrefixText = string.Empty;
                string pageTwoSuffixText = string.Empty;
                // Page-group texts, read from the fields.
                pageMultiPrefixText = _pageMultiPrefix == null ? string.Empty : _pageMultiPrefix.Text;
                pageMultiSuffixText = _pageMultiSuffix == null ? string.Empty : _pageMultiSuffix.Text;
                pageOnePrefixText = _pageOnePrefix == null ? string.Empty : _pageOnePrefix.Text;
                pageOneSuffixText = _pageOneSuffix == null ? string.Empty : _pageOneSuffix.Text;
                pageTwoPrefixText = _pageTwoPrefix == null ? string.Empty : _pageTwoPrefix.Text;
                pageTwoSuffixText = _pageTwoSuffix == null ? string.Empty : _pageTwoSuffix.Text;

                // Example: Multi prefix "p. " and One prefix "" differ, so PageOneHasSpecialFormat
                // becomes true even though One simply has no prefix.
                _pageOneHasSpecialFormat = pageOnePrefixText != pageMultiPrefixText ||
                                           pageOneSuffixText != pageMultiSuffixText;
                _pageTwoHasSpecialFormat = pageTwoPrefixText != pageMultiPrefixText ||
                                           pageTwoSuffixText != pageMultiSuffixText;


                var paragraphMultiPrefixText = string.Empty;
                var paragraphMultiSuffixText = string.Empty;
                var paragraphOnePrefixText = string.Empty;
                var paragraphOneSuffixText = string.Empty;
                var paragraphTwoPrefixText = string.Empty;
                var paragraphTwoSuffixText = string.Empty;
                // Paragraph-group texts, read from the fields.
                paragraphMultiPrefixText = _paragraphMultiPrefix == null ? string.Empty : _paragraphMultiPrefix.Text;
                paragraphMultiSuffixText = _paragraphMultiSuffix == null ? string.Empty : _paragraphMultiSuffix.Text;
                paragraphOnePrefixText = _paragraphOnePrefix == null ? string.Empty : _paragraphOnePrefix.Text;
                paragraphOneSuffixText = _paragraphOneSuffix == null ? string.Empty : _paragraphOneSuffix.Text;
                paragraphTwoPrefixText = _paragraphTwoPrefix == null ? string.Empty : _paragraphTwoPrefix.Text;
                paragraphTwoSuffixText = _paragraphTwoSuffix == null ? string.Empty : _paragraphTwoSuffix.Text;

                // These derived flags replace any HasSpecialFormat values the file contained.
                // Later prefix or suffix edits do not re-derive them, and the copy constructor
                // copies them as stored.
                _paragraphOneHasSpecialFormat = paragraphOnePrefixText != paragraphMultiPrefixText ||
                                                paragraphOneSuffixText != paragraphMultiSuffixText;
                _paragraphTwoHasSpecialFormat = paragraphTwoPrefixText != paragraphMultiPrefixText ||
                                                paragraphTwoSuffixText != paragraphMultiSuffixText;
            }
        }

        /// <summary>
        /// Copy constructor used by Clone. Enum and bool values are copied by value. Every literal
        /// element is cloned into the new component part, so editing the copy's prefixes,
        /// separators or suffixes does not touch the model. A literal field the model never created
        /// stays null in the copy, and its getter creates the default on first access.
        /// </summary>
        internal PageRangeFieldElement(ComponentPart componentPart, PageRangeFieldElement model) : base(componentPart,
            model)
        {
            // Every assignment below writes a field directly, so no setter runs. No range clamp,
            // no One numbering restriction and no SetDirty call take place while copying.
            _columnNumeralSystem = model._columnNumeralSystem;
            _columnUseNumeralSystemOfReference = model._columnUseNumeralSystemOfReference;
            _columnMultiNumberingStyle = model._columnMultiNumberingStyle;
            _columnMultiPrefix = model._columnMultiPrefix?.Clone(componentPart);
            _columnMultiStartFontStyle = model._columnMultiStartFontStyle;
            _columnMultiSeparator = model._columnMultiSeparator?.Clone(componentPart);
            _columnMultiEndFontStyle = model._columnMultiEndFontStyle;
            _columnMultiSuffix = model._columnMultiSuffix?.Clone(componentPart);
            // HasSpecialFormat flags are copied as stored, not recomputed from prefix and suffix
            // text as in the pre-3.9.1 load path.
            _columnOneHasSpecialFormat = model._columnOneHasSpecialFormat;
            _columnOneNumberingStyle = model._columnOneNumberingStyle;
            _columnOnePrefix = model._columnOnePrefix?.Clone(componentPart);
            _columnOneStartFontStyle = model._columnOneStartFontStyle;
            _columnOneSeparator = model._columnOneSeparator?.Clone(componentPart);
            _columnOneEndFontStyle = model._columnOneEndFontStyle;
            _columnOneSuffix = model._columnOneSuffix?.Clone(componentPart);
            _columnTwoHasSpecialFormat = model._columnTwoHasSpecialFormat;
            _columnTwoNumberingStyle = model._columnTwoNumberingStyle;
            _columnTwoPrefix = model._columnTwoPrefix?.Clone(componentPart);
            _columnTwoStartFontStyle = model._columnTwoStartFontStyle;
            _columnTwoSeparator = model._columnTwoSeparator?.Clone(componentPart);
            _columnTwoEndFontStyle = model._columnTwoEndFontStyle;
            _columnTwoSuffix = model._columnTwoSuffix?.Clone(componentPart);

            // The margin, other, page and paragraph groups follow the same field-by-field pattern
            // as the column group. A field left out of this list would keep its initializer in the
            // copy rather than the model's value.
            _marginUseNumeralSystemOfReference = model._marginUseNumeralSystemOfReference;
            _marginNumeralSystem = model._marginNumeralSystem;
            _marginMultiNumberingStyle = model._marginMultiNumberingStyle;
            _marginMultiPrefix = model._marginMultiPrefix?.Clone(componentPart);
            _marginMultiStartFontStyle = model._marginMultiStartFontStyle;
            _marginMultiSeparator = model._marginMultiSeparator?.Clone(componentPart);
            _marginMultiEndFontStyle = model._marginMultiEndFontStyle;
            _marginMultiSuffix = model._marginMultiSuffix?.Clone(componentPart);
            _marginOneHasSpecialFormat = model._marginOneHasSpecialFormat;
            _marginOneNumberingStyle = model._marginOneNumberingStyle;
            _marginOnePrefix = model._marginOnePrefix?.Clone(componentPart);
            _marginOneStartFontStyle = model._marginOneStartFontStyle;
            _marginOneSeparator = model._marginOneSeparator?.Clone(componentPart);
            _marginOneEndFontStyle = model._marginOneEndFontStyle;
            _marginOneSuffix = model._marginOneSuffix?.Clone(componentPart);
            _marginTwoHasSpecialFormat = model._marginTwoHasSpecialFormat;
            _marginTwoNumberingStyle = model._marginTwoNumberingStyle;
            _marginTwoPrefix = model._marginTwoPrefix?.Clone(componentPart);
            _marginTwoStartFontStyle = model._marginTwoStartFontStyle;
            _marginTwoSeparator = model._marginTwoSeparator?.Clone(componentPart);
            _marginTwoEndFontStyle = model._marginTwoEndFontStyle;
            _marginTwoSuffix = model._marginTwoSuffix?.Clone(componentPart);

            _otherUseNumeralSystemOfReference = model._otherUseNumeralSystemOfReference;
            _otherNumeralSystem = model._otherNumeralSystem;
            _otherMultiNumberingStyle = model._otherMultiNumberingStyle;
            _otherMultiPrefix = model._otherMultiPrefix?.Clone(componentPart);
            _otherMultiStartFontStyle = model._otherMultiStartFontStyle;
            _otherMultiSeparator = model._otherMultiSeparator?.Clone(componentPart);
            _otherMultiEndFontStyle = model._otherMultiEndFontStyle;
            _otherMultiSuffix = model._otherMultiSuffix?.Clone(componentPart);
            _otherOneHasSpecialFormat = model._otherOneHasSpecialFormat;
            _otherOneNumberingStyle = model._otherOneNumberingStyle;
            _otherOnePrefix = model._otherOnePrefix?.Clone(componentPart);
            _otherOneStartFontStyle = model._otherOneStartFontStyle;
            _otherOneSeparator = model._otherOneSeparator?.Clone(componentPart);
            _otherOneEndFontStyle = model._otherOneEndFontStyle;
            _otherOneSuffix = model._otherOneSuffix?.Clone(componentPart);
            _otherTwoHasSpecialFormat = model._otherTwoHasSpecialFormat;
            _otherTwoNumberingStyle = model._otherTwoNumberingStyle;
            _otherTwoPrefix = model._otherTwoPrefix?.Clone(componentPart);
            _otherTwoStartFontStyle = model._otherTwoStartFontStyle;
            _otherTwoSeparator = model._otherTwoSeparator?.Clone(componentPart);
            _otherTwoEndFontStyle = model._otherTwoEndFontStyle;
            _otherTwoSuffix = model._otherTwoSuffix?.Clone(componentPart);

            _pageUseNumeralSystemOfReference = model._pageUseNumeralSystemOfReference;
            _pageNumeralSystem = model._pageNumeralSystem;
            _pageMultiNumberingStyle = model._pageMultiNumberingStyle;
            _pageMultiPrefix = model._pageMultiPrefix?.Clone(componentPart);
            _pageMultiStartFontStyle = model._pageMultiStartFontStyle;
            _pageMultiSeparator = model._pageMultiSeparator?.Clone(componentPart);
            _pageMultiEndFontStyle = model._pageMultiEndFontStyle;
            _pageMultiSuffix = model._pageMultiSuffix?.Clone(componentPart);
            _pageOneHasSpecialFormat = model._pageOneHasSpecialFormat;
            _pageOneNumberingStyle = model._pageOneNumberingStyle;
            _pageOnePrefix = model._pageOnePrefix?.Clone(componentPart);
            _pageOneStartFontStyle = model._pageOneStartFontStyle;
            _pageOneSeparator = model._pageOneSeparator?.Clone(componentPart);
            _pageOneEndFontStyle = model._pageOneEndFontStyle;
            _pageOneSuffix = model._pageOneSuffix?.Clone(componentPart);
            _pageTwoHasSpecialFormat = model._pageTwoHasSpecialFormat;
            _pageTwoNumberingStyle = model._pageTwoNumberingStyle;
            _pageTwoPrefix = model._pageTwoPrefix?.Clone(componentPart);
            _pageTwoStartFontStyle = model._pageTwoStartFontStyle;
            _pageTwoSeparator = model._pageTwoSeparator?.Clone(componentPart);
            _pageTwoEndFontStyle = model._pageTwoEndFontStyle;
            _pageTwoSuffix = model._pageTwoSuffix?.Clone(componentPart);

            _paragraphUseNumeralSystemOfReference = model._paragraphUseNumeralSystemOfReference;
            _paragraphNumeralSystem = model._paragraphNumeralSystem;
            _paragraphMultiNumberingStyle = model._paragraphMultiNumberingStyle;
            _paragraphMultiPrefix = model._paragraphMultiPrefix?.Clone(componentPart);
            _paragraphMultiStartFontStyle = model._paragraphMultiStartFontStyle;
            _paragraphMultiSeparator = model._paragraphMultiSeparator?.Clone(componentPart);
            _paragraphMultiEndFontStyle = model._paragraphMultiEndFontStyle;
            _paragraphMultiSuffix = model._paragraphMultiSuffix?.Clone(componentPart);
            _paragraphOneHasSpecialFormat = model._paragraphOneHasSpecialFormat;
            _paragraphOneNumberingStyle = model._paragraphOneNumberingStyle;
            _paragraphOnePrefix = model._paragraphOnePrefix?.Clone(componentPart);
            _paragraphOneStartFontStyle = model._paragraphOneStartFontStyle;
            _paragraphOneSeparator = model._paragraphOneSeparator?.Clone(componentPart);
            _paragraphOneEndFontStyle = model._paragraphOneEndFontStyle;
            _paragraphOneSuffix = model._paragraphOneSuffix?.Clone(componentPart);
            _paragraphTwoHasSpecialFormat = model._paragraphTwoHasSpecialFormat;
            _paragraphTwoNumberingStyle = model._paragraphTwoNumberingStyle;
            _paragraphTwoPrefix = model._paragraphTwoPrefix?.Clone(componentPart);
            _paragraphTwoStartFontStyle = model._paragraphTwoStartFontStyle;
            _paragraphTwoSeparator = model._paragraphTwoSeparator?.Clone(componentPart);
            _paragraphTwoEndFontStyle = model._paragraphTwoEndFontStyle;
            _paragraphTwoSuffix = model._paragraphTwoSuffix?.Clone(componentPart);
        }

        #region Public Properties

        #region Column

        /// <summary>
        /// Setters of stored values return early when handed the current value, so repeating an
        /// assignment never calls SetDirty. A real change calls SetDirty only while CitationStyle
        /// is non-null.
        /// </summary>
        public bool ColumnUseNumeralSystemOfReference
        {
            get => _columnUseNumeralSystemOfReference;
            set
            {
                if (value == _columnUseNumeralSystemOfReference) return;
                _columnUseNumeralSystemOfReference = value;
                if (CitationStyle != null)
                {
                    CitationStyle.SetDirty(true, ComponentPart);
                }
            }
        }

        /// <summary>
        /// Values whose underlying number lies outside the inclusive range from Empty to
        /// NumeralArabic are stored as Empty. For example, a value cast from an integer above
        /// NumeralArabic's becomes Empty. The equality check runs before this clamp, and SetDirty
        /// follows either branch.
        /// </summary>
        public NumeralSystem ColumnNumeralSystem
        {
            get => _columnNumeralSystem;
            set
            {
                if (value == _columnNumeralSystem) return;
                if (value >= NumeralSystem.Empty && NumeralSystem.NumeralArabic >= value)
                {
                    _columnNumeralSystem = value;
                }
                else
                {
                    _columnNumeralSystem = NumeralSystem.Empty;
                }

                if (CitationStyle != null)
                {
                    CitationStyle.SetDirty(true, ComponentPart);
                }
            }
        }

        /// <summary>
        /// Unsuffixed alias of ColumnMultiNumberingStyle. Reads and writes pass through that
        /// property, including its change check and dirty marking, just as the load maps
        /// ColumnNumberingStyle onto the Multi field.
        /// </summary>
        public NumberingStyle ColumnNumberingStyle
        {
            get => ColumnMultiNumberingStyle;
            set => ColumnMultiNumberingStyle = value;
        }

        /// <summary>
        /// Alias for the Multi start font style; Save writes only the Multi name.
        /// </summary>
        public FontStyle ColumnStartFontStyle
        {
            get => ColumnMultiStartFontStyle;
            set => ColumnMultiStartFontStyle = value;
        }

        /// <summary>
        /// Read-only alias that returns the Multi separator element, so reading it creates that
        /// element if it is missing. The pre-3.9.1 load uses it to seed the column One and Two
        /// separators.
        /// </summary>
        public LiteralElement ColumnSeparator => ColumnMultiSeparator;

        /// <summary>
        /// Alias for the Multi end font style, which starts as FontStyle.General.
        /// </summary>
        public FontStyle ColumnEndFontStyle
        {
            get => ColumnMultiEndFontStyle;
            set => ColumnMultiEndFontStyle = value;
        }


        /// <summary>
        /// Stored Multi style. The pre-3.9.1 load copies this value into the One and Two styles,
        /// and the ColumnNumberingStyle alias forwards here.
        /// </summary>
        public NumberingStyle ColumnMultiNumberingStyle
        {
            get => _columnMultiNumberingStyle;
            set
            {
                if (value == _columnMultiNumberingStyle) return;
                _columnMultiNumberingStyle = value;
                if (CitationStyle != null)
                {
                    CitationStyle.SetDirty(true, ComponentPart);
                }
            }
        }

        /// <summary>
        /// Created on first read with empty text and FontStyle.PrefixSuffix; later reads return the
        /// same instance. Creation does not mark the style dirty. There is no setter, so callers
        /// change the prefix through the returned element.
        /// </summary>
        public LiteralElement ColumnMultiPrefix
        {
            get
            {
                if (_columnMultiPrefix == null)
                {
                    _columnMultiPrefix = new LiteralElement(ComponentPart, string.Empty)
                    {
                        FontStyle = FontStyle.PrefixSuffix, FieldElement = this, Attribute = "ColumnMultiPrefix"
                    };
                }

                return _columnMultiPrefix;
            }
        }

        /// <summary>
        /// Start font style of the Multi set. It has no initializer, so a fresh element holds the
        /// type's default value here.
        /// </summary>
        public FontStyle ColumnMultiStartFontStyle
        {
            get => _columnMultiStartFontStyle;
            set
            {
                if (value == _columnMultiStartFontStyle) return;
                _columnMultiStartFontStyle = value;
                if (CitationStyle != null)
                {
                    CitationStyle.SetDirty(true, ComponentPart);
                }
            }
        }

        /// <summary>
        /// Created on first read with an en dash and FontStyle.GeneralAndPagination. It is the only
        /// literal kind whose default text is not empty.
        /// </summary>
        public LiteralElement ColumnMultiSeparator
        {
            get
            {
                if (_columnMultiSeparator == null)
                {
                    _columnMultiSeparator = new LiteralElement(ComponentPart, "–")
                    {
                        FontStyle = FontStyle.GeneralAndPagination,
                        FieldElement = this,
                        Attribute = "ColumnMultiSeparator"
                    };
                }

                return _columnMultiSeparator;
            }
        }

        /// <summary>
        /// Starts at FontStyle.General through its field initializer; the setter replaces it only
        /// with a different value.
        /// </summary>
        public FontStyle ColumnMultiEndFontStyle
        {
            get => _columnMultiEndFontStyle;
            set
            {
                if (value == _columnMultiEndFontStyle) return;
                _columnMultiEndFontStyle = value;
                if (CitationStyle != null)
                {
                    CitationStyle.SetDirty(true, ComponentPart);
                }
            }
        }

        /// <summary>
        /// Created on first read with empty text. Suffixes default to
        /// FontStyle.GeneralAndPagination, while prefixes default to FontStyle.PrefixSuffix.
        /// </summary>
        public LiteralElement ColumnMultiSuffix
        {
            get
            {
                if (_columnMultiSuffix == null)
                {
                    _columnMultiSuffix = new LiteralElement(ComponentPart, string.Empty)
                    {
                        FontStyle = FontStyle.GeneralAndPagination, FieldElement = this, Attribute = "ColumnMultiSuffix"
                    };
                }

                return _columnMultiSuffix;
            }
        }


        /// <summary>
        /// Stored flag. A loaded pre-3.9.1 style derives it from whether the One prefix or suffix
        /// text differs from the Multi one; later prefix or suffix edits do not update it.
        /// </summary>
        public bool ColumnOneHasSpecialFormat
        {
            get => _columnOneHasSpecialFormat;
            set
            {
                if (value == _columnOneHasSpecialFormat) return;
                _columnOneHasSpecialFormat = value;
                if (CitationStyle != null)
                {
                    CitationStyle.SetDirty(true, ComponentPart);
                }
            }
        }

        /// <summary>
        /// Accepts only StartPageOnly and Empty. Any other member returns without storing or
        /// marking dirty, leaving the current value in place. Loaded and pre-3.9.1-derived values
        /// bypass this check, so the getter can still return other members.
        /// </summary>
        public NumberingStyle ColumnOneNumberingStyle
        {
            get => _columnOneNumberingStyle;
            set
            {
                if (value == _columnOneNumberingStyle) return;
                if (value != NumberingStyle.StartPageOnly && value != NumberingStyle.Empty) return;
                _columnOneNumberingStyle = value;
                if (CitationStyle != null)
                {
                    CitationStyle.SetDirty(true, ComponentPart);
                }
            }
        }


        /// <summary>
        /// Default One prefix: empty text with FontStyle.PrefixSuffix, created on first read and
        /// kept afterwards.
        /// </summary>
        public LiteralElement ColumnOnePrefix
        {
            get
            {
                if (_columnOnePrefix == null)
                {
                    _columnOnePrefix = new LiteralElement(ComponentPart, string.Empty)
                    {
                        FontStyle = FontStyle.PrefixSuffix, FieldElement = this, Attribute = "ColumnOnePrefix"
                    };
                }

                return _columnOnePrefix;
            }
        }

        /// <summary>
        /// Start font style for the One set; it has no initializer and keeps the type's default
        /// value until loaded or set.
        /// </summary>
        public FontStyle ColumnOneStartFontStyle
        {
            get => _columnOneStartFontStyle;
            set
            {
                if (value == _columnOneStartFontStyle) return;
                _columnOneStartFontStyle = value;
                if (CitationStyle != null)
                {
                    CitationStyle.SetDirty(true, ComponentPart);
                }
            }
        }

        /// <summary>
        /// The default One separator is an en dash like the Multi one but a separate element. After
        /// a pre-3.9.1 column load, however, One, Two and Multi hold the same element.
        /// </summary>
        public LiteralElement ColumnOneSeparator
        {
            get
            {
                if (_columnOneSeparator == null)
                {
                    _columnOneSeparator = new LiteralElement(ComponentPart, "–")
                    {
                        FontStyle = FontStyle.GeneralAndPagination,
                        FieldElement = this,
                        Attribute = "ColumnOneSeparator"
                    };
                }

                return _columnOneSeparator;
            }
        }

        /// <summary>
        /// Starts at FontStyle.General, like every end font style in this class.
        /// </summary>
        public FontStyle ColumnOneEndFontStyle
        {
            get => _columnOneEndFontStyle;
            set
            {
                if (value == _columnOneEndFontStyle) return;
                _columnOneEndFontStyle = value;
                if (CitationStyle != null)
                {
                    CitationStyle.SetDirty(true, ComponentPart);
                }
            }
        }

        /// <summary>
        /// Default One suffix: empty text with FontStyle.GeneralAndPagination.
        /// </summary>
        public LiteralElement ColumnOneSuffix
        {
            get
            {
                if (_columnOneSuffix == null)
                {
                    _columnOneSuffix = new LiteralElement(ComponentPart, string.Empty)
                    {
                        FontStyle = FontStyle.GeneralAndPagination, FieldElement = this, Attribute = "ColumnOneSuffix"
                    };
                }

                return _columnOneSuffix;
            }
        }


        /// <summary>
        /// Stored flag for the Two set. It is derived from text only during a pre-3.9.1 load, as
        /// for One.
        /// </summary>
        public bool ColumnTwoHasSpecialFormat
        {
            get => _columnTwoHasSpecialFormat;
            set
            {
                if (value == _columnTwoHasSpecialFormat) return;
                _columnTwoHasSpecialFormat = value;
                if (CitationStyle != null)
                {
                    CitationStyle.SetDirty(true, ComponentPart);
                }
            }
        }

        /// <summary>
        /// This setter has no StartPageOnly/Empty restriction: any member different from the
        /// current one is stored and marks the style dirty.
        /// </summary>
        public NumberingStyle ColumnTwoNumberingStyle
        {
            get => _columnTwoNumberingStyle;
            set
            {
                if (value == _columnTwoNumberingStyle) return;
                _columnTwoNumberingStyle = value;
                if (CitationStyle != null)
                {
                    CitationStyle.SetDirty(true, ComponentPart);
                }
            }
        }


        /// <summary>
        /// Default Two prefix: empty text with FontStyle.PrefixSuffix, created lazily like every
        /// literal here.
        /// </summary>
        public LiteralElement ColumnTwoPrefix
        {
            get
            {
                if (_columnTwoPrefix == null)
                {
                    _columnTwoPrefix = new LiteralElement(ComponentPart, string.Empty)
                    {
                        FontStyle = FontStyle.PrefixSuffix, FieldElement = this, Attribute = "ColumnTwoPrefix"
                    };
                }

                return _columnTwoPrefix;
            }
        }

        /// <summary>
        /// Start font style of the Two set, with the same change-check-then-dirty setter pattern.
        /// </summary>
        public FontStyle ColumnTwoStartFontStyle
        {
            get => _columnTwoStartFontStyle;
            set
            {
                if (value == _columnTwoStartFontStyle) return;
                _columnTwoStartFontStyle = value;
                if (CitationStyle != null)
                {
                    CitationStyle.SetDirty(true, ComponentPart);
                }
            }
        }

        /// <summary>
        /// Created on first read as its own en dash element unless the load or the pre-3.9.1 block
        /// already assigned one.
        /// </summary>
        public LiteralElement ColumnTwoSeparator
        {
            get
            {
                if (_columnTwoSeparator == null)
                {
                    _columnTwoSeparator = new LiteralElement(ComponentPart, "–")
                    {
                        FontStyle = FontStyle.GeneralAndPagination,
                        FieldElement = this,
                        Attribute = "ColumnTwoSeparator"
                    };
                }

                return _columnTwoSeparator;
            }
        }

        /// <summary>
        /// Starts at FontStyle.General.
        /// </summary>
        public FontStyle ColumnTwoEndFontStyle
        {
            get => _columnTwoEndFontStyle;
            set
            {
                if (value == _columnTwoEndFontStyle) return;
                _columnTwoEndFontStyle = value;
                if (CitationStyle != null)
                {
                    CitationStyle.SetDirty(true, ComponentPart);
                }
            }
        }

        /// <summary>
        /// Default Two suffix: empty text with FontStyle.GeneralAndPagination.
        /// </summary>
        public LiteralElement ColumnTwoSuffix
        {
            get
            {
                if (_columnTwoSuffix == null)
                {
                    _columnTwoSuffix = new LiteralElement(ComponentPart, string.Empty)
                    {
                        FontStyle = FontStyle.GeneralAndPagination, FieldElement = this, Attribute = "ColumnTwoSuffix"
                    };
                }

                return _columnTwoSuffix;
            }
        }

        #endregion

        #region Page

        /// <summary>
        /// Page-group flag, starting true; the setter follows the column pattern, with an early
        /// return on the same value and SetDirty only while a CitationStyle is present.
        /// </summary>
        public bool PageUseNumeralSystemOfReference
        {
            get => _pageUseNumeralSystemOfReference;
            set
            {
                if (value == _pageUseNumeralSystemOfReference) return;
                _pageUseNumeralSystemOfReference = value;
                if (CitationStyle != null)
                {
                    CitationStyle.SetDirty(true, ComponentPart);
                }
            }
        }

        /// <summary>
        /// Stores the assigned value after the equality check; this setter has no range adjustment.
        /// </summary>
        public NumeralSystem PageNumeralSystem
        {
            get => _pageNumeralSystem;
            set
            {
                if (value == _pageNumeralSystem) return;
                _pageNumeralSystem = value;
                if (CitationStyle != null)
                {
                    CitationStyle.SetDirty(true, ComponentPart);
                }
            }
        }

        /// <summary>
        /// Alias of PageMultiNumberingStyle, so writes reach the Multi field with its dirty
        /// marking.
        /// </summary>
        public NumberingStyle PageNumberingStyle
        {
            get => PageMultiNumberingStyle;
            set => PageMultiNumberingStyle = value;
        }

        /// <summary>
        /// Alias of the page Multi start font style.
        /// </summary>
        public FontStyle PageStartFontStyle
        {
            get => PageMultiStartFontStyle;
            set => PageMultiStartFontStyle = value;
        }

        /// <summary>
        /// Read-only alias of PageMultiSeparator. SetComponentPart reaches the same element through
        /// both names.
        /// </summary>
        public LiteralElement PageSeparator => PageMultiSeparator;

        /// <summary>
        /// Alias of the page Multi end font style.
        /// </summary>
        public FontStyle PageEndFontStyle
        {
            get => PageMultiEndFontStyle;
            set => PageMultiEndFontStyle = value;
        }


        /// <summary>
        /// Page Multi style. It is copied into the One and Two styles during a pre-3.9.1 load.
        /// </summary>
        public NumberingStyle PageMultiNumberingStyle
        {
            get => _pageMultiNumberingStyle;
            set
            {
                if (value == _pageMultiNumberingStyle) return;
                _pageMultiNumberingStyle = value;
                if (CitationStyle != null)
                {
                    CitationStyle.SetDirty(true, ComponentPart);
                }
            }
        }

        /// <summary>
        /// Default page Multi prefix: empty text, FontStyle.PrefixSuffix, created on first read.
        /// </summary>
        public LiteralElement PageMultiPrefix
        {
            get
            {
                if (_pageMultiPrefix == null)
                {
                    _pageMultiPrefix = new LiteralElement(ComponentPart, string.Empty)
                    {
                        FontStyle = FontStyle.PrefixSuffix, FieldElement = this, Attribute = "PageMultiPrefix"
                    };
                }

                return _pageMultiPrefix;
            }
        }

        /// <summary>
        /// Page Multi start font style; it has no initializer.
        /// </summary>
        public FontStyle PageMultiStartFontStyle
        {
            get => _pageMultiStartFontStyle;
            set
            {
                if (value == _pageMultiStartFontStyle) return;
                _pageMultiStartFontStyle = value;
                if (CitationStyle != null)
                {
                    CitationStyle.SetDirty(true, ComponentPart);
                }
            }
        }

        /// <summary>
        /// Default page Multi separator: an en dash with FontStyle.GeneralAndPagination. A
        /// pre-3.9.1 load copies the stored field, possibly null, into the One and Two fields.
        /// </summary>
        public LiteralElement PageMultiSeparator
        {
            get
            {
                if (_pageMultiSeparator == null)
                {
                    _pageMultiSeparator = new LiteralElement(ComponentPart, "–")
                    {
                        FontStyle = FontStyle.GeneralAndPagination,
                        FieldElement = this,
                        Attribute = "PageMultiSeparator"
                    };
                }

                return _pageMultiSeparator;
            }
        }

        /// <summary>
        /// Page Multi end font style, starting at FontStyle.General.
        /// </summary>
        public FontStyle PageMultiEndFontStyle
        {
            get => _pageMultiEndFontStyle;
            set
            {
                if (value == _pageMultiEndFontStyle) return;
                _pageMultiEndFontStyle = value;
                if (CitationStyle != null)
                {
                    CitationStyle.SetDirty(true, ComponentPart);
                }
            }
        }

        /// <summary>
        /// Default page Multi suffix: empty text, FontStyle.GeneralAndPagination.
        /// </summary>
        public LiteralElement PageMultiSuffix
        {
            get
            {
                if (_pageMultiSuffix == null)
                {
                    _pageMultiSuffix = new LiteralElement(ComponentPart, string.Empty)
                    {
                        FontStyle = FontStyle.GeneralAndPagination, FieldElement = this, Attribute = "PageMultiSuffix"
                    };
                }

                return _pageMultiSuffix;
            }
        }


        /// <summary>
        /// Page One flag. It is recomputed from prefix and suffix text only during a pre-3.9.1
        /// load.
        /// </summary>
        public bool PageOneHasSpecialFormat
        {
            get => _pageOneHasSpecialFormat;
            set
            {
                if (value == _pageOneHasSpecialFormat) return;
                _pageOneHasSpecialFormat = value;
                if (CitationStyle != null)
                {
                    CitationStyle.SetDirty(true, ComponentPart);
                }
            }
        }

        /// <summary>
        /// Like the column One style, it accepts only StartPageOnly and Empty and ignores other
        /// members without marking dirty.
        /// </summary>
        public NumberingStyle PageOneNumberingStyle
        {
            get => _pageOneNumberingStyle;
            set
            {
                if (value == _pageOneNumberingStyle) return;
                if (value != NumberingStyle.StartPageOnly && value != NumberingStyle.Empty) return;
                _pageOneNumberingStyle = value;
                if (CitationStyle != null)
                {
                    CitationStyle.SetDirty(true, ComponentPart);
                }
            }
        }


        /// <summary>
        /// Default page One prefix, empty with FontStyle.PrefixSuffix.
        /// </summary>
        public LiteralElement PageOnePrefix
        {
            get
            {
                if (_pageOnePrefix == null)
                {
                    _pageOnePrefix = new LiteralElement(ComponentPart, string.Empty)
                    {
                        FontStyle = FontStyle.PrefixSuffix, FieldElement = this, Attribute = "PageOnePrefix"
                    };
                }

                return _pageOnePrefix;
            }
        }

        /// <summary>
        /// Page One start font style.
        /// </summary>
        public FontStyle PageOneStartFontStyle
        {
            get => _pageOneStartFontStyle;
            set
            {
                if (value == _pageOneStartFontStyle) return;
                _pageOneStartFontStyle = value;
                if (CitationStyle != null)
                {
                    CitationStyle.SetDirty(true, ComponentPart);
                }
            }
        }

        /// <summary>
        /// Default page One separator, an en dash; it is created only when the load and the
        /// pre-3.9.1 copy left the field null.
        /// </summary>
        public LiteralElement PageOneSeparator
        {
            get
            {
                if (_pageOneSeparator == null)
                {
                    _pageOneSeparator = new LiteralElement(ComponentPart, "–")
                    {
                        FontStyle = FontStyle.GeneralAndPagination,
                        FieldElement = this,
                        Attribute = "PageOneSeparator"
                    };
                }

                return _pageOneSeparator;
            }
        }

        /// <summary>
        /// Page One end font style, starting at FontStyle.General.
        /// </summary>
        public FontStyle PageOneEndFontStyle
        {
            get => _pageOneEndFontStyle;
            set
            {
                if (value == _pageOneEndFontStyle) return;
                _pageOneEndFontStyle = value;
                if (CitationStyle != null)
                {
                    CitationStyle.SetDirty(true, ComponentPart);
                }
            }
        }

        /// <summary>
        /// Default page One suffix, empty with FontStyle.GeneralAndPagination.
        /// </summary>
        public LiteralElement PageOneSuffix
        {
            get
            {
                if (_pageOneSuffix == null)
                {
                    _pageOneSuffix = new LiteralElement(ComponentPart, string.Empty)
                    {
                        FontStyle = FontStyle.GeneralAndPagination, FieldElement = this, Attribute = "PageOneSuffix"
                    };
                }

                return _pageOneSuffix;
            }
        }


        /// <summary>
        /// Page Two flag, stored as given by the setter.
        /// </summary>
        public bool PageTwoHasSpecialFormat
        {
            get => _pageTwoHasSpecialFormat;
            set
            {
                if (value == _pageTwoHasSpecialFormat) return;
                _pageTwoHasSpecialFormat = value;
                if (CitationStyle != null)
                {
                    CitationStyle.SetDirty(true, ComponentPart);
                }
            }
        }

        /// <summary>
        /// Any member different from the current one is stored; there is no StartPageOnly/Empty
        /// filter on this setter.
        /// </summary>
        public NumberingStyle PageTwoNumberingStyle
        {
            get => _pageTwoNumberingStyle;
            set
            {
                if (value == _pageTwoNumberingStyle) return;
                _pageTwoNumberingStyle = value;
                if (CitationStyle != null)
                {
                    CitationStyle.SetDirty(true, ComponentPart);
                }
            }
        }


        /// <summary>
        /// Default page Two prefix, empty with FontStyle.PrefixSuffix.
        /// </summary>
        public LiteralElement PageTwoPrefix
        {
            get
            {
                if (_pageTwoPrefix == null)
                {
                    _pageTwoPrefix = new LiteralElement(ComponentPart, string.Empty)
                    {
                        FontStyle = FontStyle.PrefixSuffix, FieldElement = this, Attribute = "PageTwoPrefix"
                    };
                }

                return _pageTwoPrefix;
            }
        }

        /// <summary>
        /// Page Two start font style.
        /// </summary>
        public FontStyle PageTwoStartFontStyle
        {
            get => _pageTwoStartFontStyle;
            set
            {
                if (value == _pageTwoStartFontStyle) return;
                _pageTwoStartFontStyle = value;
                if (CitationStyle != null)
                {
                    CitationStyle.SetDirty(true, ComponentPart);
                }
            }
        }

        /// <summary>
        /// Default page Two separator, an en dash.
        /// </summary>
        public LiteralElement PageTwoSeparator
        {
            get
            {
                if (_pageTwoSeparator == null)
                {
                    _pageTwoSeparator = new LiteralElement(ComponentPart, "–")
                    {
                        FontStyle = FontStyle.GeneralAndPagination,
                        FieldElement = this,
                        Attribute = "PageTwoSeparator"
                    };
                }

                return _pageTwoSeparator;
            }
        }

        /// <summary>
        /// Page Two end font style, starting at FontStyle.General.
        /// </summary>
        public FontStyle PageTwoEndFontStyle
        {
            get => _pageTwoEndFontStyle;
            set
            {
                if (value == _pageTwoEndFontStyle) return;
                _pageTwoEndFontStyle = value;
                if (CitationStyle != null)
                {
                    CitationStyle.SetDirty(true, ComponentPart);
                }
            }
        }

        /// <summary>
        /// Default page Two suffix, empty with FontStyle.GeneralAndPagination.
        /// </summary>
        public LiteralElement PageTwoSuffix
        {
            get
            {
                if (_pageTwoSuffix == null)
                {
                    _pageTwoSuffix = new LiteralElement(ComponentPart, string.Empty)
                    {
                        FontStyle = FontStyle.GeneralAndPagination, FieldElement = this, Attribute = "PageTwoSuffix"
                    };
                }

                return _pageTwoSuffix;
            }
        }

        #endregion

        #region Paragraph

        /// <summary>
        /// Paragraph-group flag, starting true; same setter pattern as the other groups.
        /// </summary>
        public bool ParagraphUseNumeralSystemOfReference
        {
            get => _paragraphUseNumeralSystemOfReference;
            set
            {
                if (value == _paragraphUseNumeralSystemOfReference) return;
                _paragraphUseNumeralSystemOfReference = value;
                if (CitationStyle != null)
                {
                    CitationStyle.SetDirty(true, ComponentPart);
                }
            }
        }

        /// <summary>
        /// Stores the assigned value after the equality check; this setter has no range adjustment.
        /// </summary>
        public NumeralSystem ParagraphNumeralSystem
        {
            get => _paragraphNumeralSystem;
            set
            {
                if (value == _paragraphNumeralSystem) return;
                _paragraphNumeralSystem = value;
                if (CitationStyle != null)
                {
                    CitationStyle.SetDirty(true, ComponentPart);
                }
            }
        }

        /// <summary>
        /// Alias forwarding to ParagraphMultiNumberingStyle.
        /// </summary>
        public NumberingStyle ParagraphNumberingStyle
        {
            get => ParagraphMultiNumberingStyle;
            set => ParagraphMultiNumberingStyle = value;
        }

        /// <summary>
        /// Alias forwarding to ParagraphMultiStartFontStyle.
        /// </summary>
        public FontStyle ParagraphStartFontStyle
        {
            get => ParagraphMultiStartFontStyle;
            set => ParagraphMultiStartFontStyle = value;
        }

        /// <summary>
        /// Read-only alias of ParagraphMultiSeparator; reading it creates the Multi separator if it
        /// is missing.
        /// </summary>
        public LiteralElement ParagraphSeparator => ParagraphMultiSeparator;

        /// <summary>
        /// Alias forwarding to ParagraphMultiEndFontStyle.
        /// </summary>
        public FontStyle ParagraphEndFontStyle
        {
            get => ParagraphMultiEndFontStyle;
            set => ParagraphMultiEndFontStyle = value;
        }


        /// <summary>
        /// Paragraph Multi style, copied into One and Two during a pre-3.9.1 load.
        /// </summary>
        public NumberingStyle ParagraphMultiNumberingStyle
        {
            get => _paragraphMultiNumberingStyle;
            set
            {
                if (value == _paragraphMultiNumberingStyle) return;
                _paragraphMultiNumberingStyle = value;
                if (CitationStyle != null)
                {
                    CitationStyle.SetDirty(true, ComponentPart);
                }
            }
        }

        /// <summary>
        /// Default paragraph Multi prefix, empty with FontStyle.PrefixSuffix.
        /// </summary>
        public LiteralElement ParagraphMultiPrefix
        {
            get
            {
                if (_paragraphMultiPrefix == null)
                {
                    _paragraphMultiPrefix = new LiteralElement(ComponentPart, string.Empty)
                    {
                        FontStyle = FontStyle.PrefixSuffix, FieldElement = this, Attribute = "ParagraphMultiPrefix"
                    };
                }

                return _paragraphMultiPrefix;
            }
        }

        /// <summary>
        /// Paragraph Multi start font style; it has no initializer.
        /// </summary>
        public FontStyle ParagraphMultiStartFontStyle
        {
            get => _paragraphMultiStartFontStyle;
            set
            {
                if (value == _paragraphMultiStartFontStyle) return;
                _paragraphMultiStartFontStyle = value;
                if (CitationStyle != null)
                {
                    CitationStyle.SetDirty(true, ComponentPart);
                }
            }
        }

        /// <summary>
        /// Default paragraph Multi separator, an en dash with FontStyle.GeneralAndPagination.
        /// </summary>
        public LiteralElement ParagraphMultiSeparator
        {
            get
            {
                if (_paragraphMultiSeparator == null)
                {
                    _paragraphMultiSeparator = new LiteralElement(ComponentPart, "–")
                    {
                        FontStyle = FontStyle.GeneralAndPagination,
                        FieldElement = this,
                        Attribute = "ParagraphMultiSeparator"
                    };
                }

                return _paragraphMultiSeparator;
            }
        }

        /// <summary>
        /// Paragraph Multi end font style, starting at FontStyle.General.
        /// </summary>
        public FontStyle ParagraphMultiEndFontStyle
        {
            get => _paragraphMultiEndFontStyle;
            set
            {
                if (value == _paragraphMultiEndFontStyle) return;
                _paragraphMultiEndFontStyle = value;
                if (CitationStyle != null)
                {
                    CitationStyle.SetDirty(true, ComponentPart);
                }
            }
        }

        /// <summary>
        /// Default paragraph Multi suffix, empty with FontStyle.GeneralAndPagination.
        /// </summary>
        public LiteralElement ParagraphMultiSuffix
        {
            get
            {
                if (_paragraphMultiSuffix == null)
                {
                    _paragraphMultiSuffix = new LiteralElement(ComponentPart, string.Empty)
                    {
                        FontStyle = FontStyle.GeneralAndPagination, FieldElement = this, Attribute = "ParagraphMultiSuffix"
                    };
                }

                return _paragraphMultiSuffix;
            }
        }


        /// <summary>
        /// Paragraph One flag; it is derived from text only during a pre-3.9.1 load.
        /// </summary>
        public bool ParagraphOneHasSpecialFormat
        {
            get => _paragraphOneHasSpecialFormat;
            set
            {
                if (value == _paragraphOneHasSpecialFormat) return;
                _paragraphOneHasSpecialFormat = value;
                if (CitationStyle != null)
                {
                    CitationStyle.SetDirty(true, ComponentPart);
                }
            }
        }

        /// <summary>
        /// Accepts only StartPageOnly and Empty; other members are ignored without marking dirty.
        /// </summary>
        public NumberingStyle ParagraphOneNumberingStyle
        {
            get => _paragraphOneNumberingStyle;
            set
            {
                if (value == _paragraphOneNumberingStyle) return;
                if (value != NumberingStyle.StartPageOnly && value != NumberingStyle.Empty) return;
                _paragraphOneNumberingStyle = value;
                if (CitationStyle != null)
                {
                    CitationStyle.SetDirty(true, ComponentPart);
                }
            }
        }


        /// <summary>
        /// Default paragraph One prefix, empty with FontStyle.PrefixSuffix.
        /// </summary>
        public LiteralElement ParagraphOnePrefix
        {
            get
            {
                if (_paragraphOnePrefix == null)
                {
                    _paragraphOnePrefix = new LiteralElement(ComponentPart, string.Empty)
                    {
                        FontStyle = FontStyle.PrefixSuffix, FieldElement = this, Attribute = "ParagraphOnePrefix"
                    };
                }

                return _paragraphOnePrefix;
            }
        }

        public FontStyle ParagraphOneStartFontStyle
        {
            get => _paragraphOneStartFontStyle;
            set
            {
                if (value == _paragraphOneStartFontStyle) return;
                _paragraphOneStartFontStyle = value;
                if (CitationStyle != null)
                {
                    CitationStyle.SetDirty(true, ComponentPart);
                }
            }
        }

        /// <summary>
        /// Default paragraph One separator, an en dash.
        /// </summary>
        public LiteralElement ParagraphOneSeparator
        {
            get
            {
                if (_paragraphOneSeparator == null)
                {
                    _paragraphOneSeparator = new LiteralElement(ComponentPart, "–")
                    {
                        FontStyle = FontStyle.GeneralAndPagination,
                        FieldElement = this,
                        Attribute = "ParagraphOneSeparator"
                    };
                }

                return _paragraphOneSeparator;
            }
        }

        public FontStyle ParagraphOneEndFontStyle
        {
            get => _paragraphOneEndFontStyle;
            set
            {
                if (value == _paragraphOneEndFontStyle) return;
                _paragraphOneEndFontStyle = value;
                if (CitationStyle != null)
                {
                    CitationStyle.SetDirty(true, ComponentPart);
                }
            }
        }

        /// <summary>
        /// Default paragraph One suffix, empty with FontStyle.GeneralAndPagination.
        /// </summary>
        public LiteralElement ParagraphOneSuffix
        {
            get
            {
                if (_paragraphOneSuffix == null)
                {
                    _paragraphOneSuffix = new LiteralElement(ComponentPart, string.Empty)
                    {
                        FontStyle = FontStyle.GeneralAndPagination, FieldElement = this, Attribute = "ParagraphOneSuffix"
                    };
                }

                return _paragraphOneSuffix;
            }
        }


        /// <summary>
        /// Paragraph Two flag.
        /// </summary>
        public bool ParagraphTwoHasSpecialFormat
        {
            get => _paragraphTwoHasSpecialFormat;
            set
            {
                if (value == _paragraphTwoHasSpecialFormat) return;
                _paragraphTwoHasSpecialFormat = value;
                if (CitationStyle != null)
                {
                    CitationStyle.SetDirty(true, ComponentPart);
                }
            }
        }

        /// <summary>
        /// Stores any member different from the current one; no StartPageOnly/Empty filter applies
        /// here.
        /// </summary>
        public NumberingStyle ParagraphTwoNumberingStyle
        {
            get => _paragraphTwoNumberingStyle;
            set
            {
                if (value == _paragraphTwoNumberingStyle) return;
                _paragraphTwoNumberingStyle = value;
                if (CitationStyle != null)
                {
                    CitationStyle.SetDirty(true, ComponentPart);
                }
            }
        }


        /// <summary>
        /// Default paragraph Two prefix, empty with FontStyle.PrefixSuffix.
        /// </summary>
        public LiteralElement ParagraphTwoPrefix
        {
            get
            {
                if (_paragraphTwoPrefix == null)
                {
                    _paragraphTwoPrefix = new LiteralElement(ComponentPart, string.Empty)
                    {
                        FontStyle = FontStyle.PrefixSuffix, FieldElement = this, Attribute = "ParagraphTwoPrefix"
                    };
                }

                return _paragraphTwoPrefix;
            }
        }

        public FontStyle ParagraphTwoStartFontStyle
        {
            get => _paragraphTwoStartFontStyle;
            set
            {
                if (value == _paragraphTwoStartFontStyle) return;
                _paragraphTwoStartFontStyle = value;
                if (CitationStyle != null)
                {
                    CitationStyle.SetDirty(true, ComponentPart);
                }
            }
        }

        /// <summary>
        /// Default paragraph Two separator, an en dash.
        /// </summary>
        public LiteralElement ParagraphTwoSeparator
        {
            get
            {
                if (_paragraphTwoSeparator == null)
                {
                    _paragraphTwoSeparator = new LiteralElement(ComponentPart, "–")
                    {
                        FontStyle = FontStyle.GeneralAndPagination,
                        FieldElement = this,
                        Attribute = "ParagraphTwoSeparator"
                    };
                }

                return _paragraphTwoSeparator;
            }
        }

        public FontStyle ParagraphTwoEndFontStyle
        {
            get => _paragraphTwoEndFontStyle;
            set
            {
                if (value == _paragraphTwoEndFontStyle) return;
                _paragraphTwoEndFontStyle = value;
                if (CitationStyle != null)
                {
                    CitationStyle.SetDirty(true, ComponentPart);
                }
            }
        }

        /// <summary>
        /// Default paragraph Two suffix, empty with FontStyle.GeneralAndPagination.
        /// </summary>
        public LiteralElement ParagraphTwoSuffix
        {
            get
            {
                if (_paragraphTwoSuffix == null)
                {
                    _paragraphTwoSuffix = new LiteralElement(ComponentPart, string.Empty)
                    {
                        FontStyle = FontStyle.GeneralAndPagination, FieldElement = this, Attribute = "ParagraphTwoSuffix"
                    };
                }

                return _paragraphTwoSuffix;
            }
        }

        #endregion

        #region Margin

        /// <summary>
        /// Margin-group flag, starting true.
        /// </summary>
        public bool MarginUseNumeralSystemOfReference
        {
            get => _marginUseNumeralSystemOfReference;
            set
            {
                if (value == _marginUseNumeralSystemOfReference) return;
                _marginUseNumeralSystemOfReference = value;
                if (CitationStyle != null)
                {
                    CitationStyle.SetDirty(true, ComponentPart);
                }
            }
        }

        /// <summary>
        /// Clamps like ColumnNumeralSystem: a value whose underlying number lies below Empty's or
        /// above NumeralArabic's is stored as Empty, and SetDirty follows either branch.
        /// </summary>
        public NumeralSystem MarginNumeralSystem
        {
            get => _marginNumeralSystem;
            set
            {
                if (value == _marginNumeralSystem) return;
                if (value >= NumeralSystem.Empty && NumeralSystem.NumeralArabic >= value)
                {
                    _marginNumeralSystem = value;
                }
                else
                {
                    _marginNumeralSystem = NumeralSystem.Empty;
                }

                if (CitationStyle != null)
                {
                    CitationStyle.SetDirty(true, ComponentPart);
                }
            }
        }

        /// <summary>
        /// Alias forwarding to MarginMultiNumberingStyle.
        /// </summary>
        public NumberingStyle MarginNumberingStyle
        {
            get => MarginMultiNumberingStyle;
            set => MarginMultiNumberingStyle = value;
        }

        /// <summary>
        /// Alias forwarding to MarginMultiStartFontStyle.
        /// </summary>
        public FontStyle MarginStartFontStyle
        {
            get => MarginMultiStartFontStyle;
            set => MarginMultiStartFontStyle = value;
        }

        /// <summary>
        /// Read-only alias of MarginMultiSeparator; reading it creates the Multi separator if it is
        /// missing.
        /// </summary>
        public LiteralElement MarginSeparator => MarginMultiSeparator;

        /// <summary>
        /// Alias forwarding to MarginMultiEndFontStyle.
        /// </summary>
        public FontStyle MarginEndFontStyle
        {
            get => MarginMultiEndFontStyle;
            set => MarginMultiEndFontStyle = value;
        }


        /// <summary>
        /// Margin Multi style, copied into One and Two during a pre-3.9.1 load.
        /// </summary>
        public NumberingStyle MarginMultiNumberingStyle
        {
            get => _marginMultiNumberingStyle;
            set
            {
                if (value == _marginMultiNumberingStyle) return;
                _marginMultiNumberingStyle = value;
                if (CitationStyle != null)
                {
                    CitationStyle.SetDirty(true, ComponentPart);
                }
            }
        }

        /// <summary>
        /// Default margin Multi prefix, empty with FontStyle.PrefixSuffix.
        /// </summary>
        public LiteralElement MarginMultiPrefix
        {
            get
            {
                if (_marginMultiPrefix == null)
                {
                    _marginMultiPrefix = new LiteralElement(ComponentPart, string.Empty)
                    {
                        FontStyle = FontStyle.PrefixSuffix, FieldElement = this, Attribute = "MarginMultiPrefix"
                    };
                }

                return _marginMultiPrefix;
            }
        }

        /// <summary>
        /// Margin Multi start font style; it has no initializer.
        /// </summary>
        public FontStyle MarginMultiStartFontStyle
        {
            get => _marginMultiStartFontStyle;
            set
            {
                if (value == _marginMultiStartFontStyle) return;
                _marginMultiStartFontStyle = value;
                if (CitationStyle != null)
                {
                    CitationStyle.SetDirty(true, ComponentPart);
                }
            }
        }

        /// <summary>
        /// Default margin Multi separator, an en dash with FontStyle.GeneralAndPagination.
        /// </summary>
        public LiteralElement MarginMultiSeparator
        {
            get
            {
                if (_marginMultiSeparator == null)
                {
                    _marginMultiSeparator = new LiteralElement(ComponentPart, "–")
                    {
                        FontStyle = FontStyle.GeneralAndPagination,
                        FieldElement = this,
                        Attribute = "MarginMultiSeparator"
                    };
                }

                return _marginMultiSeparator;
            }
        }

        /// <summary>
        /// Margin Multi end font style, starting at FontStyle.General.
        /// </summary>
        public FontStyle MarginMultiEndFontStyle
        {
            get => _marginMultiEndFontStyle;
            set
            {
                if (value == _marginMultiEndFontStyle) return;
                _marginMultiEndFontStyle = value;
                if (CitationStyle != null)
                {
                    CitationStyle.SetDirty(true, ComponentPart);
                }
            }
        }

        /// <summary>
        /// Default margin Multi suffix, empty with FontStyle.GeneralAndPagination.
        /// </summary>
        public LiteralElement MarginMultiSuffix
        {
            get
            {
                if (_marginMultiSuffix == null)
                {
                    _marginMultiSuffix = new LiteralElement(ComponentPart, string.Empty)
                    {
                        FontStyle = FontStyle.GeneralAndPagination, FieldElement = this, Attribute = "MarginMultiSuffix"
                    };
                }

                return _marginMultiSuffix;
            }
        }


        /// <summary>
        /// Margin One flag; it is derived from text only during a pre-3.9.1 load.
        /// </summary>
        public bool MarginOneHasSpecialFormat
        {
            get => _marginOneHasSpecialFormat;
            set
            {
                if (value == _marginOneHasSpecialFormat) return;
                _marginOneHasSpecialFormat = value;
                if (CitationStyle != null)
                {
                    CitationStyle.SetDirty(true, ComponentPart);
                }
            }
        }

        /// <summary>
        /// This One setter has no StartPageOnly/Empty filter: any member different from the current
        /// one is stored and marks the style dirty.
        /// </summary>
        public NumberingStyle MarginOneNumberingStyle
        {
            get => _marginOneNumberingStyle;
            set
            {
                if (value == _marginOneNumberingStyle) return;
                _marginOneNumberingStyle = value;
                if (CitationStyle != null)
                {
                    CitationStyle.SetDirty(true, ComponentPart);
                }
            }
        }


        /// <summary>
        /// Default margin One prefix, empty with FontStyle.PrefixSuffix.
        /// </summary>
        public LiteralElement MarginOnePrefix
        {
            get
            {
                if (_marginOnePrefix == null)
                {
                    _marginOnePrefix = new LiteralElement(ComponentPart, string.Empty)
                    {
                        FontStyle = FontStyle.PrefixSuffix, FieldElement = this, Attribute = "MarginOnePrefix"
                    };
                }

                return _marginOnePrefix;
            }
        }

        public FontStyle MarginOneStartFontStyle
        {
            get => _marginOneStartFontStyle;
            set
            {
                if (value == _marginOneStartFontStyle) return;
                _marginOneStartFontStyle = value;
                if (CitationStyle != null)
                {
                    CitationStyle.SetDirty(true, ComponentPart);
                }
            }
        }

        /// <summary>
        /// Default margin One separator, an en dash; it is created only if the field is still null.
        /// </summary>
        public LiteralElement MarginOneSeparator
        {
            get
            {
                if (_marginOneSeparator == null)
                {
                    _marginOneSeparator = new LiteralElement(ComponentPart, "–")
                    {
                        FontStyle = FontStyle.GeneralAndPagination,
                        FieldElement = this,
                        Attribute = "MarginOneSeparator"
                    };
                }

                return _marginOneSeparator;
            }
        }

        public FontStyle MarginOneEndFontStyle
        {
            get => _marginOneEndFontStyle;
            set
            {
                if (value == _marginOneEndFontStyle) return;
                _marginOneEndFontStyle = value;
                if (CitationStyle != null)
                {
                    CitationStyle.SetDirty(true, ComponentPart);
                }
            }
        }

        /// <summary>
        /// Default margin One suffix, empty with FontStyle.GeneralAndPagination.
        /// </summary>
        public LiteralElement MarginOneSuffix
        {
            get
            {
                if (_marginOneSuffix == null)
                {
                    _marginOneSuffix = new LiteralElement(ComponentPart, string.Empty)
                    {
                        FontStyle = FontStyle.GeneralAndPagination, FieldElement = this, Attribute = "MarginOneSuffix"
                    };
                }

                return _marginOneSuffix;
            }
        }


        /// <summary>
        /// Margin Two flag.
        /// </summary>
        public bool MarginTwoHasSpecialFormat
        {
            get => _marginTwoHasSpecialFormat;
            set
            {
                if (value == _marginTwoHasSpecialFormat) return;
                _marginTwoHasSpecialFormat = value;
                if (CitationStyle != null)
                {
                    CitationStyle.SetDirty(true, ComponentPart);
                }
            }
        }

        /// <summary>
        /// Stores any member different from the current one.
        /// </summary>
        public NumberingStyle MarginTwoNumberingStyle
        {
            get => _marginTwoNumberingStyle;
            set
            {
                if (value == _marginTwoNumberingStyle) return;
                _marginTwoNumberingStyle = value;
                if (CitationStyle != null)
                {
                    CitationStyle.SetDirty(true, ComponentPart);
                }
            }
        }


        /// <summary>
        /// Default margin Two prefix, empty with FontStyle.PrefixSuffix.
        /// </summary>
        public LiteralElement MarginTwoPrefix
        {
            get
            {
                if (_marginTwoPrefix == null)
                {
                    _marginTwoPrefix = new LiteralElement(ComponentPart, string.Empty)
                    {
                        FontStyle = FontStyle.PrefixSuffix, FieldElement = this, Attribute = "MarginTwoPrefix"
                    };
                }

                return _marginTwoPrefix;
            }
        }

        public FontStyle MarginTwoStartFontStyle
        {
            get => _marginTwoStartFontStyle;
            set
            {
                if (value == _marginTwoStartFontStyle) return;
                _marginTwoStartFontStyle = value;
                if (CitationStyle != null)
                {
                    CitationStyle.SetDirty(true, ComponentPart);
                }
            }
        }

        /// <summary>
        /// Default margin Two separator, an en dash.
        /// </summary>
        public LiteralElement MarginTwoSeparator
        {
            get
            {
                if (_marginTwoSeparator == null)
                {
                    _marginTwoSeparator = new LiteralElement(ComponentPart, "–")
                    {
                        FontStyle = FontStyle.GeneralAndPagination,
                        FieldElement = this,
                        Attribute = "MarginTwoSeparator"
                    };
                }

                return _marginTwoSeparator;
            }
        }

        public FontStyle MarginTwoEndFontStyle
        {
            get => _marginTwoEndFontStyle;
            set
            {
                if (value == _marginTwoEndFontStyle) return;
                _marginTwoEndFontStyle = value;
                if (CitationStyle != null)
                {
                    CitationStyle.SetDirty(true, ComponentPart);
                }
            }
        }

        /// <summary>
        /// Default margin Two suffix, empty with FontStyle.GeneralAndPagination.
        /// </summary>
        public LiteralElement MarginTwoSuffix
        {
            get
            {
                if (_marginTwoSuffix == null)
                {
                    _marginTwoSuffix = new LiteralElement(ComponentPart, string.Empty)
                    {
                        FontStyle = FontStyle.GeneralAndPagination, FieldElement = this, Attribute = "MarginTwoSuffix"
                    };
                }

                return _marginTwoSuffix;
            }
        }

        #endregion

        #region Other

        /// <summary>
        /// Other-group flag, starting true.
        /// </summary>
        public bool OtherUseNumeralSystemOfReference
        {
            get => _otherUseNumeralSystemOfReference;
            set
            {
                if (value == _otherUseNumeralSystemOfReference) return;
                _otherUseNumeralSystemOfReference = value;
                if (CitationStyle != null)
                {
                    CitationStyle.SetDirty(true, ComponentPart);
                }
            }
        }

        /// <summary>
        /// Stores the assigned value after the equality check; this setter has no range adjustment.
        /// </summary>
        public NumeralSystem OtherNumeralSystem
        {
            get => _otherNumeralSystem;
            set
            {
                if (value == _otherNumeralSystem) return;
                _otherNumeralSystem = value;
                if (CitationStyle != null)
                {
                    CitationStyle.SetDirty(true, ComponentPart);
                }
            }
        }

        /// <summary>
        /// Alias forwarding to OtherMultiNumberingStyle.
        /// </summary>
        public NumberingStyle OtherNumberingStyle
        {
            get => OtherMultiNumberingStyle;
            set => OtherMultiNumberingStyle = value;
        }

        /// <summary>
        /// Alias forwarding to OtherMultiStartFontStyle.
        /// </summary>
        public FontStyle OtherStartFontStyle
        {
            get => OtherMultiStartFontStyle;
            set => OtherMultiStartFontStyle = value;
        }

        /// <summary>
        /// Read-only alias of OtherMultiSeparator; reading it creates the Multi separator if it is
        /// missing.
        /// </summary>
        public LiteralElement OtherSeparator => OtherMultiSeparator;

        /// <summary>
        /// Alias forwarding to OtherMultiEndFontStyle.
        /// </summary>
        public FontStyle OtherEndFontStyle
        {
            get => OtherMultiEndFontStyle;
            set => OtherMultiEndFontStyle = value;
        }


        /// <summary>
        /// Other Multi style, copied into One and Two during a pre-3.9.1 load.
        /// </summary>
        public NumberingStyle OtherMultiNumberingStyle
        {
            get => _otherMultiNumberingStyle;
            set
            {
                if (value == _otherMultiNumberingStyle) return;
                _otherMultiNumberingStyle = value;
                if (CitationStyle != null)
                {
                    CitationStyle.SetDirty(true, ComponentPart);
                }
            }
        }

        /// <summary>
        /// Default other Multi prefix, empty with FontStyle.PrefixSuffix.
        /// </summary>
        public LiteralElement OtherMultiPrefix
        {
            get
            {
                if (_otherMultiPrefix == null)
                {
                    _otherMultiPrefix = new LiteralElement(ComponentPart, string.Empty)
                    {
                        FontStyle = FontStyle.PrefixSuffix, FieldElement = this, Attribute = "OtherMultiPrefix"
                    };
                }

                return _otherMultiPrefix;
            }
        }

        /// <summary>
        /// Other Multi start font style; it has no initializer.
        /// </summary>
        public FontStyle OtherMultiStartFontStyle
        {
            get => _otherMultiStartFontStyle;
            set
            {
                if (value == _otherMultiStartFontStyle) return;
                _otherMultiStartFontStyle = value;
                if (CitationStyle != null)
                {
                    CitationStyle.SetDirty(true, ComponentPart);
                }
            }
        }

        /// <summary>
        /// Default other Multi separator, an en dash with FontStyle.GeneralAndPagination.
        /// </summary>
        public LiteralElement OtherMultiSeparator
        {
            get
            {
                if (_otherMultiSeparator == null)
                {
                    _otherMultiSeparator = new LiteralElement(ComponentPart, "–")
                    {
                        FontStyle = FontStyle.GeneralAndPagination,
                        FieldElement = this,
                        Attribute = "OtherMultiSeparator"
                    };
                }

                return _otherMultiSeparator;
            }
        }

        /// <summary>
        /// Other Multi end font style, starting at FontStyle.General.
        /// </summary>
        public FontStyle OtherMultiEndFontStyle
        {
            get => _otherMultiEndFontStyle;
            set
            {
                if (value == _otherMultiEndFontStyle) return;
                _otherMultiEndFontStyle = value;
                if (CitationStyle != null)
                {
                    CitationStyle.SetDirty(true, ComponentPart);
                }
            }
        }

        /// <summary>
        /// Default other Multi suffix, empty with FontStyle.GeneralAndPagination.
        /// </summary>
        public LiteralElement OtherMultiSuffix
        {
            get
            {
                if (_otherMultiSuffix == null)
                {
                    _otherMultiSuffix = new LiteralElement(ComponentPart, string.Empty)
                    {
                        FontStyle = FontStyle.GeneralAndPagination, FieldElement = this, Attribute = "OtherMultiSuffix"
                    };
                }

                return _otherMultiSuffix;
            }
        }


        /// <summary>
        /// Other One flag; it is derived from text only during a pre-3.9.1 load.
        /// </summary>
        public bool OtherOneHasSpecialFormat
        {
            get => _otherOneHasSpecialFormat;
            set
            {
                if (value == _otherOneHasSpecialFormat) return;
                _otherOneHasSpecialFormat = value;
                if (CitationStyle != null)
                {
                    CitationStyle.SetDirty(true, ComponentPart);
                }
            }
        }

        /// <summary>
        /// Accepts only StartPageOnly and Empty; any other member returns without a change or a
        /// dirty mark.
        /// </summary>
        public NumberingStyle OtherOneNumberingStyle
        {
            get => _otherOneNumberingStyle;
            set
            {
                if (value == _otherOneNumberingStyle) return;
                if (value != NumberingStyle.StartPageOnly && value != NumberingStyle.Empty) return;
                _otherOneNumberingStyle = value;
                if (CitationStyle != null)
                {
                    CitationStyle.SetDirty(true, ComponentPart);
                }
            }
        }


        /// <summary>
        /// Default other One prefix, empty with FontStyle.PrefixSuffix.
        /// </summary>
        public LiteralElement OtherOnePrefix
        {
            get
            {
                if (_otherOnePrefix == null)
                {
                    _otherOnePrefix = new LiteralElement(ComponentPart, string.Empty)
                    {
                        FontStyle = FontStyle.PrefixSuffix, FieldElement = this, Attribute = "OtherOnePrefix"
                    };
                }

                return _otherOnePrefix;
            }
        }

        public FontStyle OtherOneStartFontStyle
        {
            get => _otherOneStartFontStyle;
            set
            {
                if (value == _otherOneStartFontStyle) return;
                _otherOneStartFontStyle = value;
                if (CitationStyle != null)
                {
                    CitationStyle.SetDirty(true, ComponentPart);
                }
            }
        }

        /// <summary>
        /// Default other One separator, an en dash.
        /// </summary>
        public LiteralElement OtherOneSeparator
        {
            get
            {
                if (_otherOneSeparator == null)
                {
                    _otherOneSeparator = new LiteralElement(ComponentPart, "–")
                    {
                        FontStyle = FontStyle.GeneralAndPagination,
                        FieldElement = this,
                        Attribute = "OtherOneSeparator"
                    };
                }

                return _otherOneSeparator;
            }
        }

        public FontStyle OtherOneEndFontStyle
        {
            get => _otherOneEndFontStyle;
            set
            {
                if (value == _otherOneEndFontStyle) return;
                _otherOneEndFontStyle = value;
                if (CitationStyle != null)
                {
                    CitationStyle.SetDirty(true, ComponentPart);
                }
            }
        }

        /// <summary>
        /// Default other One suffix, empty with FontStyle.GeneralAndPagination.
        /// </summary>
        public LiteralElement OtherOneSuffix
        {
            get
            {
                if (_otherOneSuffix == null)
                {
                    _otherOneSuffix = new LiteralElement(ComponentPart, string.Empty)
                    {
                        FontStyle = FontStyle.GeneralAndPagination, FieldElement = this, Attribute = "OtherOneSuffix"
                    };
                }

                return _otherOneSuffix;
            }
        }


        /// <summary>
        /// Other Two flag.
        /// </summary>
        public bool OtherTwoHasSpecialFormat
        {
            get => _otherTwoHasSpecialFormat;
            set
            {
                if (value == _otherTwoHasSpecialFormat) return;
                _otherTwoHasSpecialFormat = value;
                if (CitationStyle != null)
                {
                    CitationStyle.SetDirty(true, ComponentPart);
                }
            }
        }

        /// <summary>
        /// Stores any member different from the current one.
        /// </summary>
        public NumberingStyle OtherTwoNumberingStyle
        {
            get => _otherTwoNumberingStyle;
            set
            {
                if (value == _otherTwoNumberingStyle) return;
                _otherTwoNumberingStyle = value;
                if (CitationStyle != null)
                {
                    CitationStyle.SetDirty(true, ComponentPart);
                }
            }
        }

        /// <summary>
        /// Default other Two prefix, empty with FontStyle.PrefixSuffix.
        /// </summary>
        public LiteralElement OtherTwoPrefix
        {
            get
            {
                if (_otherTwoPrefix == null)
                {
                    _otherTwoPrefix = new LiteralElement(ComponentPart, string.Empty)
                    {
                        FontStyle = FontStyle.PrefixSuffix, FieldElement = this, Attribute = "OtherTwoPrefix"
                    };
                }

                return _otherTwoPrefix;
            }
        }

        public FontStyle OtherTwoStartFontStyle
        {
            get => _otherTwoStartFontStyle;
            set
            {
                if (value == _otherTwoStartFontStyle) return;
                _otherTwoStartFontStyle = value;
                if (CitationStyle != null)
                {
                    CitationStyle.SetDirty(true, ComponentPart);
                }
            }
        }

        /// <summary>
        /// Default other Two separator, an en dash.
        /// </summary>
        public LiteralElement OtherTwoSeparator
        {
            get
            {
                if (_otherTwoSeparator == null)
                {
                    _otherTwoSeparator = new LiteralElement(ComponentPart, "–")
                    {
                        FontStyle = FontStyle.GeneralAndPagination,
                        FieldElement = this,
                        Attribute = "OtherTwoSeparator"
                    };
                }

                return _otherTwoSeparator;
            }
        }

        public FontStyle OtherTwoEndFontStyle
        {
            get => _otherTwoEndFontStyle;
            set
            {
                if (value == _otherTwoEndFontStyle) return;
                _otherTwoEndFontStyle = value;
                if (CitationStyle != null)
                {
                    CitationStyle.SetDirty(true, ComponentPart);
                }
            }
        }

        /// <summary>
        /// Default other Two suffix, empty with FontStyle.GeneralAndPagination; it is the last
        /// literal property of the class.
        /// </summary>
        public LiteralElement OtherTwoSuffix
        {
            get
            {
                if (_otherTwoSuffix == null)
                {
                    _otherTwoSuffix = new LiteralElement(ComponentPart, string.Empty)
                    {
                        FontStyle = FontStyle.GeneralAndPagination, FieldElement = this, Attribute = "OtherTwoSuffix"
                    };
                }

                return _otherTwoSuffix;
            }
        }

        #endregion

        #endregion

        #region Public Methods

        /// <summary>
        /// Rejects a null parent with ArgumentNullException, then builds the copy through the copy
        /// constructor, which clones every existing literal element into parent.
        /// </summary>
        public override FieldElement Clone(ComponentPart parent)
        {
            if (parent == null) throw new ArgumentNullException(nameof(parent));
            return new PageRangeFieldElement(parent, this);
        }

        /// <summary>
        /// Returns null, and clears CachedTextUnits, whenever output is suppressed or a needed
        /// object or value is missing. Otherwise it stores the formatter's result in
        /// CachedTextUnits and returns it. A required field whose value is missing is passed to
        /// HandleMissingRequiredField, and the method then returns whatever CachedTextUnits holds
        /// after that call.
        /// </summary>
        public override TextUnitCollection GetTextUnits(Citation citation, Template template)
        {
            // Clearing the cache before returning keeps a result from an earlier call from
            // surviving a suppressed one.
            if (SuppressOutput)
            {
                CachedTextUnits = null;
                return null;
            }

            // A missing template, citation or reference yields no output rather than an exception.
            if (template == null || citation == null || citation.Reference == null)
            {
                CachedTextUnits = null;
                return null;
            }

            // Because && binds tighter than ||, the condition reads as (PersonOnly and a
            // structural person element and no PersonOnly condition) or (YearOnly and a structural
            // date element and no YearOnly condition). Example: a PersonOnly placeholder on a
            // template with a structural person element but without the
            // PlaceholderCitationFormatPersonOnly condition returns null here.
            if (citation is PlaceholderCitation placeholderCitation)
            {
                if (placeholderCitation.PersonOnly && template.StructuralPersonFieldElement != null &&
                    !CitationsUtility.ContainsCondition(template, BuiltInTemplateCondition.PlaceholderCitationFormatPersonOnly) ||
                   placeholderCitation.YearOnly && template.StructuralDateTimeFieldElement != null &&
                    !CitationsUtility.ContainsCondition(template, BuiltInTemplateCondition.PlaceholderCitationFormatYearOnly))
                {
                    CachedTextUnits = null;
                    return null;
                }
            }

            Reference reference = citation.Reference;

            // For a component part scoped to the parent reference, the value is looked up on
            // citation.Reference.ParentReference; a reference without a parent gives null and
            // stops at the check below.
            if (ComponentPart != null && ComponentPart.Scope == ComponentPartScope.ParentReference) reference = citation.Reference.ParentReference;

            if (reference == null)
            {
                CachedTextUnits = null;
                return null;
            }

            // Check if reference contains necessary values for this component
            var val = reference.GetValue(PropertyId);
            // A null value and a value whose ToString is empty are handled alike: required fields
            // go to HandleMissingRequiredField, and optional ones clear the cache and return null.
            if (val == null)
            {
                if (Required)
                {
                    HandleMissingRequiredField(citation);
                }
                else
                {
                    CachedTextUnits = null;
                }
            }
            else if (string.IsNullOrEmpty(val.ToString()))
            {
                // Same split as the null case, for a value that exists but renders as an empty
                // string.
                if (Required)
                {
                    HandleMissingRequiredField(citation);
                }
                else
                {
                    CachedTextUnits = null;
                }
            }
            else
            {
                // The formatter builds the text units from this element's settings; the result is
                // cached and returned below.
                CachedTextUnits = PageRangeFormatter.Format(citation.Reference, this);
            }

            return CachedTextUnits;
        }

        /// <summary>
        /// Writes an Element node whose type attribute is the runtime type name, then the base
        /// settings, then every group. Each literal is reached through its getter, so saving
        /// creates any missing default prefix, separator or suffix, and the written element always
        /// holds all seven Multi, One and Two literal entries of each group.
        /// </summary>
        internal override void Save(XmlWriterSafe w)
        {
            w.WriteStartElement("Element");
            // The type attribute carries GetType().Name, so a subclass instance is written under
            // its own name.
            w.WriteAttributeString("type", GetType().Name);

            // FieldElement:
            base.Save(w);

            #region Column

            // Enum values are written by member name; Enum.Parse and ReadEnum read them back. A
            // value that matches no member is written as digits, which Enum.Parse also accepts.
            w.WriteElementString("ColumnNumeralSystem", ColumnNumeralSystem.ToString());
            // bool.ToString gives "True" or "False"; lowercasing gives "true" or "false", the
            // forms ReadElementContentAsBoolean accepts on load.
            w.WriteElementString("ColumnUseNumeralSystemOfReference", ColumnUseNumeralSystemOfReference.ToString().ToLowerInvariant());
            // Only the Multi-suffixed name is written for the shared set. The loader also accepts
            // the unsuffixed and PageNumberType names, and they all fill the same field.
            w.WriteElementString("ColumnMultiNumberingStyle", ColumnMultiNumberingStyle.ToString());
            ColumnMultiPrefix.Save(w, "ColumnMultiPrefix");
            CitationStyle.SaveFontStyle(w, ColumnMultiStartFontStyle, "ColumnMultiStartFontStyle");
            ColumnMultiSeparator.Save(w, "ColumnMultiSeparator");
            CitationStyle.SaveFontStyle(w, ColumnMultiEndFontStyle, "ColumnMultiEndFontStyle");
            ColumnMultiSuffix.Save(w, "ColumnMultiSuffix");

            w.WriteElementString("ColumnOneHasSpecialFormat", ColumnOneHasSpecialFormat.ToString().ToLowerInvariant());
            // Written for every group. A style saved with schema 3.9.1 or later loads these One
            // and Two values as written instead of copying the Multi style.
            w.WriteElementString("ColumnOneNumberingStyle", ColumnOneNumberingStyle.ToString());
            ColumnOnePrefix.Save(w, "ColumnOnePrefix");
            CitationStyle.SaveFontStyle(w, ColumnOneStartFontStyle, "ColumnOneStartFontStyle");
            ColumnOneSeparator.Save(w, "ColumnOneSeparator");
            CitationStyle.SaveFontStyle(w, ColumnOneEndFontStyle, "ColumnOneEndFontStyle");
            ColumnOneSuffix.Save(w, "ColumnOneSuffix");

            w.WriteElementString("ColumnTwoHasSpecialFormat", ColumnTwoHasSpecialFormat.ToString().ToLowerInvariant());
            w.WriteElementString("ColumnTwoNumberingStyle", ColumnTwoNumberingStyle.ToString());
            ColumnTwoPrefix.Save(w, "ColumnTwoPrefix");
            CitationStyle.SaveFontStyle(w, ColumnTwoStartFontStyle, "ColumnTwoStartFontStyle");
            ColumnTwoSeparator.Save(w, "ColumnTwoSeparator");
            CitationStyle.SaveFontStyle(w, ColumnTwoEndFontStyle, "ColumnTwoEndFontStyle");
            ColumnTwoSuffix.Save(w, "ColumnTwoSuffix");

            #endregion

            #region Other

            // Groups are written column, other, page, paragraph, margin. The loader matches by
            // element name, so this order need not follow the field order.
            w.WriteElementString("OtherNumeralSystem", OtherNumeralSystem.ToString());
            w.WriteElementString("OtherUseNumeralSystemOfReference", OtherUseNumeralSystemOfReference.ToString().ToLowerInvariant());
            w.WriteElementString("OtherMultiNumberingStyle", OtherMultiNumberingStyle.ToString());
            OtherMultiPrefix.Save(w, "OtherMultiPrefix");
            CitationStyle.SaveFontStyle(w, OtherMultiStartFontStyle, "OtherMultiStartFontStyle");
            OtherMultiSeparator.Save(w, "OtherMultiSeparator");
            CitationStyle.SaveFontStyle(w, OtherMultiEndFontStyle, "OtherMultiEndFontStyle");
            OtherMultiSuffix.Save(w, "OtherMultiSuffix");

            w.WriteElementString("OtherOneHasSpecialFormat", OtherOneHasSpecialFormat.ToString().ToLowerInvariant());
            w.WriteElementString("OtherOneNumberingStyle", OtherOneNumberingStyle.ToString());
            OtherOnePrefix.Save(w, "OtherOnePrefix");
            CitationStyle.SaveFontStyle(w, OtherOneStartFontStyle, "OtherOneStartFontStyle");
            OtherOneSeparator.Save(w, "OtherOneSeparator");
            CitationStyle.SaveFontStyle(w, OtherOneEndFontStyle, "OtherOneEndFontStyle");
            OtherOneSuffix.Save(w, "OtherOneSuffix");

            w.WriteElementString("OtherTwoHasSpecialFormat", OtherTwoHasSpecialFormat.ToString().ToLowerInvariant());
            w.WriteElementString("OtherTwoNumberingStyle", OtherTwoNumberingStyle.ToString());
            OtherTwoPrefix.Save(w, "OtherTwoPrefix");
            CitationStyle.SaveFontStyle(w, OtherTwoStartFontStyle, "OtherTwoStartFontStyle");
            OtherTwoSeparator.Save(w, "OtherTwoSeparator");
            CitationStyle.SaveFontStyle(w, OtherTwoEndFontStyle, "OtherTwoEndFontStyle");
            OtherTwoSuffix.Save(w, "OtherTwoSuffix");

            #endregion

            #region Page

            w.WriteElementString("PageNumeralSystem", PageNumeralSystem.ToString());
            w.WriteElementString("PageUseNumeralSystemOfReference", PageUseNumeralSystemOfReference.ToString().ToLowerInvariant());
            w.WriteElementString("PageMultiNumberingStyle", PageMultiNumberingStyle.ToString());
            PageMultiPrefix.Save(w, "PageMultiPrefix");
            CitationStyle.SaveFontStyle(w, PageMultiStartFontStyle, "PageMultiStartFontStyle");
            PageMultiSeparator.Save(w, "PageMultiSeparator");
            CitationStyle.SaveFontStyle(w, PageMultiEndFontStyle, "PageMultiEndFontStyle");
            PageMultiSuffix.Save(w, "PageMultiSuffix");

            w.WriteElementString("PageOneHasSpecialFormat", PageOneHasSpecialFormat.ToString().ToLowerInvariant());
            w.WriteElementString("PageOneNumberingStyle", PageOneNumberingStyle.ToString());
            PageOnePrefix.Save(w, "PageOnePrefix");
            CitationStyle.SaveFontStyle(w, PageOneStartFontStyle, "PageOneStartFontStyle");
            PageOneSeparator.Save(w, "PageOneSeparator");
            CitationStyle.SaveFontStyle(w, PageOneEndFontStyle, "PageOneEndFontStyle");
            PageOneSuffix.Save(w, "PageOneSuffix");

            w.WriteElementString("PageTwoHasSpecialFormat", PageTwoHasSpecialFormat.ToString().ToLowerInvariant());
            w.WriteElementString("PageTwoNumberingStyle", PageTwoNumberingStyle.ToString());
            PageTwoPrefix.Save(w, "PageTwoPrefix");
            CitationStyle.SaveFontStyle(w, PageTwoStartFontStyle, "PageTwoStartFontStyle");
            PageTwoSeparator.Save(w, "PageTwoSeparator");
            CitationStyle.SaveFontStyle(w, PageTwoEndFontStyle, "PageTwoEndFontStyle");
            PageTwoSuffix.Save(w, "PageTwoSuffix");

            #endregion

            #region Paragraph

            w.WriteElementString("ParagraphNumeralSystem", ParagraphNumeralSystem.ToString());
            w.WriteElementString("ParagraphUseNumeralSystemOfReference", ParagraphUseNumeralSystemOfReference.ToString().ToLowerInvariant());
            w.WriteElementString("ParagraphMultiNumberingStyle", ParagraphMultiNumberingStyle.ToString());
            ParagraphMultiPrefix.Save(w, "ParagraphMultiPrefix");
            CitationStyle.SaveFontStyle(w, ParagraphMultiStartFontStyle, "ParagraphMultiStartFontStyle");
            ParagraphMultiSeparator.Save(w, "ParagraphMultiSeparator");
            CitationStyle.SaveFontStyle(w, ParagraphMultiEndFontStyle, "ParagraphMultiEndFontStyle");
            ParagraphMultiSuffix.Save(w, "ParagraphMultiSuffix");

            w.WriteElementString("ParagraphOneHasSpecialFormat", ParagraphOneHasSpecialFormat.ToString().ToLowerInvariant());
            w.WriteElementString("ParagraphOneNumberingStyle", ParagraphOneNumberingStyle.ToString());
            ParagraphOnePrefix.Save(w, "ParagraphOnePrefix");
            CitationStyle.SaveFontStyle(w, ParagraphOneStartFontStyle, "ParagraphOneStartFontStyle");
            ParagraphOneSeparator.Save(w, "ParagraphOneSeparator");
            CitationStyle.SaveFontStyle(w, ParagraphOneEndFontStyle, "ParagraphOneEndFontStyle");
            ParagraphOneSuffix.Save(w, "ParagraphOneSuffix");

            w.WriteElementString("ParagraphTwoHasSpecialFormat", ParagraphTwoHasSpecialFormat.ToString().ToLowerInvariant());
            w.WriteElementString("ParagraphTwoNumberingStyle", ParagraphTwoNumberingStyle.ToString());
            ParagraphTwoPrefix.Save(w, "ParagraphTwoPrefix");
            CitationStyle.SaveFontStyle(w, ParagraphTwoStartFontStyle, "ParagraphTwoStartFontStyle");
            ParagraphTwoSeparator.Save(w, "ParagraphTwoSeparator");
            CitationStyle.SaveFontStyle(w, ParagraphTwoEndFontStyle, "ParagraphTwoEndFontStyle");
            ParagraphTwoSuffix.Save(w, "ParagraphTwoSuffix");

            #endregion

            #region Margin

            w.WriteElementString("MarginNumeralSystem", MarginNumeralSystem.ToString());
            w.WriteElementString("MarginUseNumeralSystemOfReference", MarginUseNumeralSystemOfReference.ToString().ToLowerInvariant());
            w.WriteElementString("MarginMultiNumberingStyle", MarginMultiNumberingStyle.ToString());
            MarginMultiPrefix.Save(w, "MarginMultiPrefix");
            CitationStyle.SaveFontStyle(w, MarginMultiStartFontStyle, "MarginMultiStartFontStyle");
            MarginMultiSeparator.Save(w, "MarginMultiSeparator");
            CitationStyle.SaveFontStyle(w, MarginMultiEndFontStyle, "MarginMultiEndFontStyle");
            MarginMultiSuffix.Save(w, "MarginMultiSuffix");

            w.WriteElementString("MarginOneHasSpecialFormat", MarginOneHasSpecialFormat.ToString().ToLowerInvariant());
            w.WriteElementString("MarginOneNumberingStyle", MarginOneNumberingStyle.ToString());
            MarginOnePrefix.Save(w, "MarginOnePrefix");
            CitationStyle.SaveFontStyle(w, MarginOneStartFontStyle, "MarginOneStartFontStyle");
            MarginOneSeparator.Save(w, "MarginOneSeparator");
            CitationStyle.SaveFontStyle(w, MarginOneEndFontStyle, "MarginOneEndFontStyle");
            MarginOneSuffix.Save(w, "MarginOneSuffix");

            w.WriteElementString("MarginTwoHasSpecialFormat", MarginTwoHasSpecialFormat.ToString().ToLowerInvariant());
            w.WriteElementString("MarginTwoNumberingStyle", MarginTwoNumberingStyle.ToString());
            MarginTwoPrefix.Save(w, "MarginTwoPrefix");
            CitationStyle.SaveFontStyle(w, MarginTwoStartFontStyle, "MarginTwoStartFontStyle");
            MarginTwoSeparator.Save(w, "MarginTwoSeparator");
            CitationStyle.SaveFontStyle(w, MarginTwoEndFontStyle, "MarginTwoEndFontStyle");
            MarginTwoSuffix.Save(w, "MarginTwoSuffix");

            #endregion

            // Closes the Element opened at the start; the base settings and every group are
            // written inside it.
            w.WriteEndElement();
        }

        /// <summary>
        /// Rebinds every literal element to componentPart before the base class switches its own
        /// part. Each is reached through its getter, so a missing one is first created on the
        /// current ComponentPart and then moved; afterwards no literal field is null.
        /// </summary>
        internal override void SetComponentPart(ComponentPart componentPart)
        {
            ColumnOnePrefix.SetComponentPart(componentPart);
            ColumnTwoPrefix.SetComponentPart(componentPart);
            ColumnMultiPrefix.SetComponentPart(componentPart);

            ColumnOneSuffix.SetComponentPart(componentPart);
            ColumnTwoSuffix.SetComponentPart(componentPart);
            ColumnMultiSuffix.SetComponentPart(componentPart);

            ColumnSeparator.SetComponentPart(componentPart);
            ColumnOneSeparator.SetComponentPart(componentPart);
            ColumnTwoSeparator.SetComponentPart(componentPart);
            ColumnMultiSeparator.SetComponentPart(componentPart);



            // Page literals follow the same order as the column ones: prefixes, then suffixes,
            // then separators including the alias.
            PageOnePrefix.SetComponentPart(componentPart);
            PageTwoPrefix.SetComponentPart(componentPart);
            PageMultiPrefix.SetComponentPart(componentPart);

            PageOneSuffix.SetComponentPart(componentPart);
            PageTwoSuffix.SetComponentPart(componentPart);
            PageMultiSuffix.SetComponentPart(componentPart);

            PageSeparator.SetComponentPart(componentPart);
            PageOneSeparator.SetComponentPart(componentPart);
            PageTwoSeparator.SetComponentPart(componentPart);
            PageMultiSeparator.SetComponentPart(componentPart);



            // Paragraph literals, rebound in the same order.
            ParagraphOnePrefix.SetComponentPart(componentPart);
            ParagraphTwoPrefix.SetComponentPart(componentPart);
            ParagraphMultiPrefix.SetComponentPart(componentPart);

            ParagraphOneSuffix.SetComponentPart(componentPart);
            ParagraphTwoSuffix.SetComponentPart(componentPart);
            ParagraphMultiSuffix.SetComponentPart(componentPart);

            ParagraphSeparator.SetComponentPart(componentPart);
            ParagraphOneSeparator.SetComponentPart(componentPart);
            ParagraphTwoSeparator.SetComponentPart(componentPart);
            ParagraphMultiSeparator.SetComponentPart(componentPart);



            // Margin literals, rebound in the same order.
            MarginOnePrefix.SetComponentPart(componentPart);
            MarginTwoPrefix.SetComponentPart(componentPart);
            MarginMultiPrefix.SetComponentPart(componentPart);

            MarginOneSuffix.SetComponentPart(componentPart);
            MarginTwoSuffix.SetComponentPart(componentPart);
            MarginMultiSuffix.SetComponentPart(componentPart);

            MarginSeparator.SetComponentPart(componentPart);
            MarginOneSeparator.SetComponentPart(componentPart);
            MarginTwoSeparator.SetComponentPart(componentPart);
            MarginMultiSeparator.SetComponentPart(componentPart);



            // Other-group literals, rebound in the same order.
            OtherOnePrefix.SetComponentPart(componentPart);
            OtherTwoPrefix.SetComponentPart(componentPart);
            OtherMultiPrefix.SetComponentPart(componentPart);

            OtherOneSuffix.SetComponentPart(componentPart);
            OtherTwoSuffix.SetComponentPart(componentPart);
            OtherMultiSuffix.SetComponentPart(componentPart);

            OtherSeparator.SetComponentPart(componentPart);
            OtherOneSeparator.SetComponentPart(componentPart);
            OtherTwoSeparator.SetComponentPart(componentPart);
            OtherMultiSeparator.SetComponentPart(componentPart);


            // The base part is switched last, so the getters above still create missing defaults
            // on the current ComponentPart before each one is rebound.
            base.SetComponentPart(componentPart);
        }

        #endregion
    }
}
