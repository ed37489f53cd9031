/*
 * Holds the formatting settings for a field element that renders a reference property's list of
 * persons or organizations, loads and saves them as XML, and passes the actual formatting to a
 * PersonFormatter created on first use. The settings fall into three name-format groups (first
 * group, second group, last person), plus abbreviation, name prefix and suffix, group texts,
 * organization, and repeated-person options. Separators and other texts are LiteralElement objects
 * that each getter creates on first access, with a default text and a link back to this element.
 * The XmlReader constructor applies schema-version defaults before and after its read loop, and
 * Save writes the same element names back. At render time GetTextUnits and GetCitedPersons get the
 * person list from the citation's reference or parent reference and hand it to the formatter,
 * while each value setter marks the owning citation style dirty only when the value really
 * changes.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using ZenlaNia.Drawing;
using ZenlaNia.Citavi.Metadata;

namespace ZenlaNia.Citavi.Citations
{
	/// <summary>
	/// Marked Serializable, so the runtime serializer writes every field except the two marked
	/// NonSerialized. Those two caches come back as null after deserialization, and their getters
	/// rebuild them on first use.
	/// </summary>
	[Serializable]
	public class PersonFieldElement : FieldElement
	{
		#region Fields

		#region First Group Start

		/// <summary>
		/// Starts at -1. The property, the XML reader, the copy constructor and Save pass it
		/// through unchanged, so -1 is written as the text "-1" and read back as -1.
		/// </summary>
		int _firstGroupLength = -1;

		/// <summary>
		/// Enum settings start at the enum's default value. When the XML holds the matching
		/// element, the read loop replaces them, parsing the name that Save wrote with ToString.
		/// </summary>
		PersonNameOrder _firstGroupPersonNameOrder;

		/// <summary>
		/// Each font style field starts at CitationStyle.DefaultFontStyle. The read loop replaces
		/// it with CitationStyle.LoadFontStyle only when the XML contains the matching element.
		/// </summary>
		FontStyle _firstGroupLastNameFontStyle = CitationStyle.DefaultFontStyle;

		NameFormat _firstGroupFirstNameFormat;

		NameFormat _firstGroupMiddleNameFormat;

		MiddleNameUsage _firstGroupMiddleNameUsage;

		/// <summary>
		/// Stays null until it is loaded or first read through FirstGroupPersonSeparator, which
		/// creates it with "; ". Save goes through the getter, so this default is written even if
		/// nothing ever set it.
		/// </summary>
		LiteralElement _firstGroupPersonSeparator;

		/// <summary>
		/// Same lazy pattern as the person separator, also with the default "; ". Until a style
		/// changes one of them, the last pair of names is joined the same way as the others.
		/// </summary>
		LiteralElement _firstGroupLastPersonSeparator;

		FontStyle _firstGroupFirstAndMiddleNameFontStyle = CitationStyle.DefaultFontStyle;

		/// <summary>
		/// The four non-breaking flags of each group default to false. Save writes them as
		/// lowercase "true" or "false", which ReadElementContentAsBoolean accepts; it rejects a
		/// capitalized "True".
		/// </summary>
		bool _firstGroupUseNonBreakingSpaceBetweenLastAndFirstName;

		bool _firstGroupUseNonBreakingSpaceInAndBetweenFirstAndMiddleNames;

		bool _firstGroupUseNonBreakingSpaceBetweenPrefixAndName;

		bool _firstGroupUseNonBreakingHyphenInFirstAndMiddleNames;

		/// <summary>
		/// The getter gives this a default of ", ", used for last-name-first output. The
		/// first-name-last-name separator below defaults to a single space.
		/// </summary>
		LiteralElement _firstGroupLastNameFirstNameSeparator;

		LiteralElement _firstGroupFirstNameLastNameSeparator;

		/// <summary>
		/// Defaults to a single space between first and middle names. The abbreviator that follows
		/// defaults to ".".
		/// </summary>
		LiteralElement _firstGroupFirstNamesMiddleNamesSeparator;

		LiteralElement _firstGroupFirstNamesMiddleNamesAbbreviator;

		#endregion First Group End

		#region Second Group Start

		/// <summary>
		/// The second group repeats the first group's name order, formats, middle-name usage, font
		/// styles, flags and separators. It has no length field of its own.
		/// </summary>
		PersonNameOrder _secondGroupPersonNameOrder;

		FontStyle _secondGroupLastNameFontStyle = CitationStyle.DefaultFontStyle;

		NameFormat _secondGroupFirstNameFormat;

		NameFormat _secondGroupMiddleNameFormat;

		MiddleNameUsage _secondGroupMiddleNameUsage;

		/// <summary>
		/// Declared with the second-group fields, but it belongs to neither group alone. Its getter
		/// defaults it to "; ", and Save writes it just before the second group's own separators.
		/// </summary>
		LiteralElement _firstGroupToSecondGroupSeparator;

		LiteralElement _secondGroupPersonSeparator;

		LiteralElement _secondGroupLastPersonSeparator;

		FontStyle _secondGroupFirstAndMiddleNameFontStyle = CitationStyle.DefaultFontStyle;

		bool _secondGroupUseNonBreakingSpaceBetweenLastAndFirstName;

		bool _secondGroupUseNonBreakingSpaceInAndBetweenFirstAndMiddleNames;

		bool _secondGroupUseNonBreakingSpaceBetweenPrefixAndName;

		bool _secondGroupUseNonBreakingHyphenInFirstAndMiddleNames;

		LiteralElement _secondGroupLastNameFirstNameSeparator;

		LiteralElement _secondGroupFirstNameLastNameSeparator;

		LiteralElement _secondGroupFirstNamesMiddleNamesSeparator;

		LiteralElement _secondGroupFirstNamesMiddleNamesAbbreviator;

		#endregion Second Group End

		#region Last Person End

		/// <summary>
		/// Off by default. The last-person fields below are read, copied and saved whatever this
		/// flag's value is.
		/// </summary>
		bool _useDifferentFormatForLastPerson;

		PersonNameOrder _lastPersonPersonNameOrder;

		FontStyle _lastPersonLastNameFontStyle = CitationStyle.DefaultFontStyle;

		NameFormat _lastPersonFirstNameFormat;

		NameFormat _lastPersonMiddleNameFormat;

		MiddleNameUsage _lastPersonMiddleNameUsage;

		FontStyle _lastPersonFirstAndMiddleNameFontStyle = CitationStyle.DefaultFontStyle;

		bool _lastPersonUseNonBreakingSpaceBetweenLastAndFirstName;

		bool _lastPersonUseNonBreakingSpaceInAndBetweenFirstAndMiddleNames;

		bool _lastPersonUseNonBreakingSpaceBetweenPrefixAndName;

		bool _lastPersonUseNonBreakingHyphenInFirstAndMiddleNames;

		LiteralElement _lastPersonLastNameFirstNameSeparator;

		LiteralElement _lastPersonFirstNameLastNameSeparator;

		LiteralElement _lastPersonFirstNamesMiddleNamesSeparator;

		LiteralElement _lastPersonFirstNamesMiddleNamesAbbreviator;

		#endregion Last Person End

		#region Separation

		/// <summary>
		/// Off by default. It is paired with the separator below, which Save always writes through
		/// its getter.
		/// </summary>
		bool _useDifferentLastPersonSeparatorIfExactlyTwoPersons;

		LiteralElement _lastPersonSeparatorIfExactlyTwoPersons;

		#endregion Separation

		#region Abbreviation

		/// <summary>
		/// Abbreviation switch. GetPersonsCited checks it together with the two thresholds below
		/// before it shortens the person list.
		/// </summary>
		bool _abbreviate;

		LiteralElement _abbreviation;

		/// <summary>
		/// Default 3. GetPersonsCited shortens the list only when this is positive and the person
		/// count is strictly greater than it. Save replaces a stored -1 with 3 before writing.
		/// </summary>
		int _abbreviateIfMoreThanPersons = 3;

		/// <summary>
		/// Default 1. This is the number of persons kept when abbreviating, before any extra
		/// persons are added to resolve ambiguity. Save replaces a stored -1 with 1.
		/// </summary>
		int _abbreviateUpToPerson = 1;

		/// <summary>
		/// This flag and the one below default to false. In this class they are only stored,
		/// copied, read from XML and saved.
		/// </summary>
		bool _addLastPersonIfAbbreviated;

		bool _ignoreLastPersonSeparatorIfAbbreviated;

		#endregion Abbreviation

		#region Prefixes and Suffixes

		/// <summary>
		/// Default false. It is stored together with the prefix font style and the abbreviation
		/// list below.
		/// </summary>
		bool _abbreviateNamePrefixes;

		FontStyle _namePrefixesFontStyle = CitationStyle.DefaultFontStyle;

		/// <summary>
		/// Pipe-separated list that alternates a prefix and its abbreviation, parsed on demand into
		/// NamePrefixAbbreviationDictionary. The property setter cleans tabs and line breaks, but
		/// the XML reader stores the element text as it is.
		/// </summary>
		string _namePrefixAbbreviations;

		/// <summary>
		/// Cache built from _namePrefixAbbreviations. The setter resets it to null whenever the
		/// string changes. It is neither copied by the model constructor nor serialized, so each
		/// instance builds its own on first access.
		/// </summary>
		[NonSerialized]
		Dictionary<string, string> _namePrefixAbbreviationDictionary;

		/// <summary>
		/// Default false. The matching suffix separator defaults to ", " through
		/// NameSuffixesSeparator.
		/// </summary>
		bool _suppressNameSuffixes;

		FontStyle _nameSuffixesFontStyle = CitationStyle.DefaultFontStyle;

		LiteralElement _nameSuffixesSeparator;

		#endregion Prefixes and Suffixes

		#region Group Prefix and Suffix

		/// <summary>
		/// The four group texts get an empty default text from their getters. Save writes each one
		/// only if it was created and has non-empty text, so a file without them reloads with the
		/// same empty defaults.
		/// </summary>
		LiteralElement _groupPrefixSingular;

		LiteralElement _groupPrefixPlural;

		LiteralElement _groupSuffixSingular;

		LiteralElement _groupSuffixPlural;

		#endregion Group Prefix and Suffix

		#region Organizations

		/// <summary>
		/// Organization settings. For schema versions before 3.9.1 the XML constructor seeds the
		/// name order, both font styles and the four texts before the read loop.
		/// </summary>
		OrganizationNameOrder _organizationNameOrder;

		LiteralElement _organizationTextBeforeName;

		TextBeforeAfterApplyCondition _organizationTextBeforeNameApplyCondition;

		FontStyle _organizationNameFontStyle = CitationStyle.DefaultFontStyle;

		LiteralElement _organizationTextAfterName;

		TextBeforeAfterApplyCondition _organizationTextAfterNameApplyCondition;

		LiteralElement _organizationTextBeforeAbbreviation;

		TextBeforeAfterApplyCondition _organizationTextBeforeAbbreviationApplyCondition;

		FontStyle _organizationAbbreviationFontStyle = CitationStyle.DefaultFontStyle;

		LiteralElement _organizationTextAfterAbbreviation;

		TextBeforeAfterApplyCondition _organizationTextAfterAbbreviationApplyCondition;

		#endregion Organizations

		#region Persons already cited

		/// <summary>
		/// In other words: Subsequent repetition field
		/// </summary>
		bool _subsequentRepetitionOutputActivated;

		/// <summary>
		/// Ten output texts, one for a single person of each gender and one for each team
		/// combination. IsSubsequentRepetitionOutputSpecifiedForStandardSituations is true when any
		/// of them exists with non-empty text, and Save writes only the non-empty ones.
		/// </summary>
		LiteralElement _subsequentRepetitionOutputForSingleMale;

		LiteralElement _subsequentRepetitionOutputForSingleFemale;

		LiteralElement _subsequentRepetitionOutputForSingleNeuter;

		LiteralElement _subsequentRepetitionOutputForTeamOfMalesOnly;

		LiteralElement _subsequentRepetitionOutputForTeamOfFemalesOnly;

		LiteralElement _subsequentRepetitionOutputForTeamOfNeutersOnly;

		LiteralElement _subsequentRepetitionOutputForTeamOfMalesAndFemales;

		LiteralElement _subsequentRepetitionOutputForTeamOfFemalesAndNeuters;

		LiteralElement _subsequentRepetitionOutputForTeamOfMalesAndNeuters;

		LiteralElement _subsequentRepetitionOutputForTeamOfMalesFemalesAndNeuters;

		/// <summary>
		/// Both group suppression flags default to false. The reader also accepts an alternate
		/// element name for each.
		/// </summary>
		bool _subsequentRepetitionOutputSuppressGroupPrefix;

		bool _subsequentRepetitionOutputSuppressGroupSuffix;

		/// <summary>
		/// Three format-option flags. SubsequentRepetitionOutputSuppressedWithFormatOptions
		/// combines them into one PlaceholderEntryOption value.
		/// </summary>
		bool _subsequentRepetitionOutputSuppressedWithFormatOption1;

		bool _subsequentRepetitionOutputSuppressedWithFormatOption2;

		bool _subsequentRepetitionOutputSuppressedWithFormatOption3;

		/// <summary>
		/// This flag and the next two default to true, so a file that lacks these elements keeps
		/// them switched on.
		/// </summary>
		bool _subsequentRepetitionOutputSuppressedInsideMultipleCitation = true;

		bool _subsequentRepetitionOutputSuppressedForFirstCitationInsideMultipleCitation = true;

		bool _subsequentRepetitionOutputSuppressedForFirstCitationAfterMultipleCitation = true;

		/// <summary>
		/// Defaults to false, as does the across-footnotes flag right after it.
		/// </summary>
		bool _subsequentRepetitionOutputSuppressedInIbidemIdemSequence;

		bool _subsequentRepetitionOutputSuppressedAcrossFootnotes;

		/// <summary>
		/// Both refinements of the across-footnotes rule default to true, even though the
		/// across-footnotes flag itself starts false.
		/// </summary>
		bool _subsequentRepetitionOutputSuppressedAcrossFootnotesIfSeparatedByMoreThanOneIndexNo = true;

		bool _subsequentRepetitionOutputSuppressedAcrossFootnotesIfPreviousCitationNotSolitair = true;

		#endregion Persons already cited

		#region Persons already cited default output

		/// <summary>
		/// Chooses None, Standard or Special handling for repeated persons at the start of
		/// bibliography entries. Save may turn Standard into None in memory when no standard output
		/// text exists.
		/// </summary>
		BibliographyRepeatedPersonsOmissionHandling _subsequentRepetitionInBibliographyPersonsOmissionHandling;

		/// <summary>
		/// Text used with Special handling.
		/// IsSpecialSubsequentRepetitionOutputSpecifiedForBeginningOfBibliographyEntry requires it
		/// to exist and be non-empty.
		/// </summary>
		LiteralElement _subsequentRepetitionInBibliographyPersonsOmissionOutput;

		bool _subsequentRepetitionInBibliographyLookForRepetitionOfIndividualPersons;

		/// <summary>
		/// Defaults to true, while the per-person lookup flag above it defaults to false.
		/// </summary>
		bool _subsequentRepetitionInBibliographyExitLookForRepetitionIfFailedOnce = true;		

		#endregion Persons already cited default output

		/// <summary>
		/// Used when the person list is empty and the field is not required. GetTextUnits still
		/// calls the formatter in that case if this text is non-empty.
		/// </summary>
		LiteralElement _emptyPersonFieldOutput;

		/// <summary>
		/// Formatter bound to this element, created on first access by the PersonFormatter
		/// property. It is not serialized and not copied, so a deserialized or copied instance
		/// builds its own.
		/// </summary>
		[NonSerialized]
		PersonFormatter _personFormatter;

		#endregion Fields

		#region Constructors

		/// <summary>
		/// Creates an element with every field at its declared default. Literal elements stay null
		/// until their getters create them.
		/// </summary>
		public PersonFieldElement(ComponentPart componentPart, ReferencePropertyId propertyId)
			: base(componentPart, propertyId)
		{ }

		/// <summary>
		/// Reads the associated information from the provided <see cref="XmlReader"/> instance.
		/// </summary>
		/// <param name="componentPart">Specifies which component this <see cref="FieldElement"/> belongs to.</param>
		/// <param name="r">Specifies the initialized <see cref="XmlReader"/> instance.</param>
		/// <param name="savedSchemaVersion">Specifies the application version of the data scheme.</param>
		internal PersonFieldElement(ComponentPart componentPart, XmlReader r, System.Version savedSchemaVersion)
			: base(componentPart, r, savedSchemaVersion)
		{
			#region <= 2.4.0.10

			if (savedSchemaVersion < new Version(2, 4, 0, 11))
			{
				//Überschreibt die nachträglich geschriebenen Werte 
				_lastPersonPersonNameOrder = PersonNameOrder.LastNameFirstName;
				_lastPersonFirstNameFormat = NameFormat.Full;
				_lastPersonMiddleNameFormat = NameFormat.Full;
				_lastPersonMiddleNameUsage = MiddleNameUsage.All;
				_lastPersonFirstAndMiddleNameFontStyle = FontStyle.None;
				_lastPersonLastNameFontStyle = FontStyle.None;

				//Für die meisten Zitierstile nicht nötig
				_lastPersonSeparatorIfExactlyTwoPersons = new LiteralElement(componentPart, "; ") { FieldElement = this, Attribute = "LastPersonSeparatorIfExactlyTwoPersons" };
			}

			#endregion <= 2.4.0.10

			#region <= 3.9.1 Organization

			if (savedSchemaVersion < new Version(3, 9, 1, 0))
			{
				_organizationNameOrder = OrganizationNameOrder.NameAbbreviation;
				// Each before-text takes the next element's style and applies only when the next
				// element has data. Each after-text mirrors this with the previous element.
				_organizationTextBeforeName = new LiteralElement(componentPart, "") { FontStyle = FontStyle.NextElementStyle, ApplyCondition = ElementApplyCondition.NextElementHasData, FieldElement = this, Attribute = "OrganizationTextBeforeName" };
				_organizationNameFontStyle = FontStyle.None;
				_organizationTextAfterName = new LiteralElement(componentPart, "") { FontStyle = FontStyle.PreviousElementStyle, ApplyCondition = ElementApplyCondition.PreviousElementHasData, FieldElement = this, Attribute = "OrganizationTextAfterName" };
				_organizationTextBeforeAbbreviation = new LiteralElement(componentPart, " (") { FontStyle = FontStyle.NextElementStyle, ApplyCondition = ElementApplyCondition.NextElementHasData, FieldElement = this, Attribute = "OrganizationTextBeforeAbbreviation" };
				_organizationAbbreviationFontStyle = FontStyle.None;
				_organizationTextAfterAbbreviation = new LiteralElement(componentPart, ")") { FontStyle = FontStyle.PreviousElementStyle, ApplyCondition = ElementApplyCondition.PreviousElementHasData, FieldElement = this, Attribute = "OrganizationTextAfterAbbreviation" };
			}

			#endregion <= 3.9.1 Organization

			#region Read

			// Walks the rest of this element's content. Each known child is consumed by its case
			// before the loop continues, and unknown names and non-element nodes reach the default
			// branches.
			while (r.ReadToElement())
			{
				switch (r.NodeType)
				{
					case XmlNodeType.Element:

						// Element names are the property names produced by nameof, the same names
						// Save writes. Renaming one of these properties therefore changes the XML
						// format and stops older files from loading that value.
						switch (r.Name)
						{
							// ReadElementContent* already advances the reader past the element;
							// ReadToElement then hands out the next sibling without skipping it.
							case nameof(FirstGroupLength):
								// Parsed as an XML schema integer, which matches the
								// invariant-culture text Save writes.
								_firstGroupLength = r.ReadElementContentAsInt();

								continue;

							case nameof(FirstGroupPersonNameOrder):
								// Enum values are parsed from the name that Save writes with
								// ToString.
								_firstGroupPersonNameOrder = XmlReaderUtility.ReadEnum<PersonNameOrder>(r);

								continue;

							case nameof(FirstGroupLastNameFontStyle):
								// Font styles go through CitationStyle.LoadFontStyle with the
								// saved schema version, the counterpart of
								// CitationStyle.SaveFontStyle in Save.
								_firstGroupLastNameFontStyle = CitationStyle.LoadFontStyle(r, savedSchemaVersion);

								continue;

							case nameof(FirstGroupFirstNameFormat):
								_firstGroupFirstNameFormat = XmlReaderUtility.ReadEnum<NameFormat>(r);

								continue;

							case nameof(FirstGroupMiddleNameFormat):
								_firstGroupMiddleNameFormat = XmlReaderUtility.ReadEnum<NameFormat>(r);

								continue;

							case nameof(FirstGroupMiddleNameUsage):
								_firstGroupMiddleNameUsage = XmlReaderUtility.ReadEnum<MiddleNameUsage>(r);

								continue;

							case nameof(FirstGroupFirstAndMiddleNameFontStyle):
								_firstGroupFirstAndMiddleNameFontStyle = CitationStyle.LoadFontStyle(r, savedSchemaVersion);

								continue;

							case nameof(FirstGroupPersonSeparator):
								// Each LiteralElement reads its own child content from the reader.
								// It is then linked back to this element under the property name,
								// the same name its lazy getter would give it.
								_firstGroupPersonSeparator = new LiteralElement(componentPart, r, savedSchemaVersion) { FieldElement = this, Attribute = nameof(FirstGroupPersonSeparator) };

								continue;

							case nameof(FirstGroupLastPersonSeparator):
								_firstGroupLastPersonSeparator = new LiteralElement(componentPart, r, savedSchemaVersion) { FieldElement = this, Attribute = nameof(FirstGroupLastPersonSeparator) };

								continue;

							case nameof(FirstGroupUseNonBreakingSpaceBetweenLastAndFirstName):
								// Booleans must be "true", "false", "1" or "0", which is why Save
								// lower-cases them.
								_firstGroupUseNonBreakingSpaceBetweenLastAndFirstName = r.ReadElementContentAsBoolean();

								continue;

							case nameof(FirstGroupUseNonBreakingSpaceInAndBetweenFirstAndMiddleNames):
								_firstGroupUseNonBreakingSpaceInAndBetweenFirstAndMiddleNames = r.ReadElementContentAsBoolean();

								continue;

							case nameof(FirstGroupUseNonBreakingSpaceBetweenPrefixAndName):
								_firstGroupUseNonBreakingSpaceBetweenPrefixAndName = r.ReadElementContentAsBoolean();

								continue;
							case nameof(FirstGroupUseNonBreakingHyphenInFirstAndMiddleNames):
								_firstGroupUseNonBreakingHyphenInFirstAndMiddleNames = r.ReadElementContentAsBoolean();

								continue;

							case nameof(FirstGroupLastNameFirstNameSeparator):
								_firstGroupLastNameFirstNameSeparator = new LiteralElement(componentPart, r, savedSchemaVersion) { FieldElement = this, Attribute = nameof(FirstGroupLastNameFirstNameSeparator) };

								continue;

							case nameof(FirstGroupFirstNameLastNameSeparator):
								_firstGroupFirstNameLastNameSeparator = new LiteralElement(componentPart, r, savedSchemaVersion) { FieldElement = this, Attribute = nameof(FirstGroupFirstNameLastNameSeparator) };

								continue;

							case nameof(FirstGroupFirstNamesMiddleNamesSeparator):
								_firstGroupFirstNamesMiddleNamesSeparator = new LiteralElement(componentPart, r, savedSchemaVersion) { FieldElement = this, Attribute = nameof(FirstGroupFirstNamesMiddleNamesSeparator) };

								continue;

							case nameof(FirstGroupFirstNamesMiddleNamesAbbreviator):
								_firstGroupFirstNamesMiddleNamesAbbreviator = new LiteralElement(componentPart, r, savedSchemaVersion) { FieldElement = this, Attribute = nameof(FirstGroupFirstNamesMiddleNamesAbbreviator) };

								continue;

							// The second-group cases mirror the first-group cases field by field,
							// filling the second-group fields.
							case nameof(SecondGroupPersonNameOrder):
								_secondGroupPersonNameOrder = XmlReaderUtility.ReadEnum<PersonNameOrder>(r);

								continue;

							case nameof(SecondGroupLastNameFontStyle):
								_secondGroupLastNameFontStyle = CitationStyle.LoadFontStyle(r, savedSchemaVersion);

								continue;

							case nameof(SecondGroupFirstNameFormat):
								_secondGroupFirstNameFormat = XmlReaderUtility.ReadEnum<NameFormat>(r);

								continue;

							case nameof(SecondGroupMiddleNameFormat):
								_secondGroupMiddleNameFormat = XmlReaderUtility.ReadEnum<NameFormat>(r);

								continue;

							case nameof(SecondGroupMiddleNameUsage):
								_secondGroupMiddleNameUsage = XmlReaderUtility.ReadEnum<MiddleNameUsage>(r);

								continue;

							case nameof(SecondGroupFirstAndMiddleNameFontStyle):
								_secondGroupFirstAndMiddleNameFontStyle = CitationStyle.LoadFontStyle(r, savedSchemaVersion);

								continue;

							// Read among the second-group values but stored in its own field. Once
							// this element is present, the getter's "; " default is not used.
							case nameof(FirstGroupToSecondGroupSeparator):
								_firstGroupToSecondGroupSeparator = new LiteralElement(componentPart, r, savedSchemaVersion) { FieldElement = this, Attribute = nameof(FirstGroupToSecondGroupSeparator) };

								continue;

							case nameof(SecondGroupPersonSeparator):
								_secondGroupPersonSeparator = new LiteralElement(componentPart, r, savedSchemaVersion) { FieldElement = this, Attribute = nameof(SecondGroupPersonSeparator) };

								continue;

							case nameof(SecondGroupLastPersonSeparator):
								_secondGroupLastPersonSeparator = new LiteralElement(componentPart, r, savedSchemaVersion) { FieldElement = this, Attribute = nameof(SecondGroupLastPersonSeparator) };

								continue;

							case nameof(SecondGroupUseNonBreakingSpaceBetweenLastAndFirstName):
								_secondGroupUseNonBreakingSpaceBetweenLastAndFirstName = r.ReadElementContentAsBoolean();

								continue;

							case nameof(SecondGroupUseNonBreakingSpaceInAndBetweenFirstAndMiddleNames):
								_secondGroupUseNonBreakingSpaceInAndBetweenFirstAndMiddleNames = r.ReadElementContentAsBoolean();

								continue;

							case nameof(SecondGroupUseNonBreakingSpaceBetweenPrefixAndName):
								_secondGroupUseNonBreakingSpaceBetweenPrefixAndName = r.ReadElementContentAsBoolean();

								continue;

							case nameof(SecondGroupUseNonBreakingHyphenInFirstAndMiddleNames):
								_secondGroupUseNonBreakingHyphenInFirstAndMiddleNames = r.ReadElementContentAsBoolean();

								continue;

							case nameof(SecondGroupLastNameFirstNameSeparator):
								_secondGroupLastNameFirstNameSeparator = new LiteralElement(componentPart, r, savedSchemaVersion) { FieldElement = this, Attribute = nameof(SecondGroupLastNameFirstNameSeparator) };

								continue;

							case nameof(SecondGroupFirstNameLastNameSeparator):
								_secondGroupFirstNameLastNameSeparator = new LiteralElement(componentPart, r, savedSchemaVersion) { FieldElement = this, Attribute = nameof(SecondGroupFirstNameLastNameSeparator) };

								continue;

							case nameof(SecondGroupFirstNamesMiddleNamesSeparator):
								_secondGroupFirstNamesMiddleNamesSeparator = new LiteralElement(componentPart, r, savedSchemaVersion) { FieldElement = this, Attribute = nameof(SecondGroupFirstNamesMiddleNamesSeparator) };

								continue;

							case nameof(SecondGroupFirstNamesMiddleNamesAbbreviator):
								_secondGroupFirstNamesMiddleNamesAbbreviator = new LiteralElement(componentPart, r, savedSchemaVersion) { FieldElement = this, Attribute = nameof(SecondGroupFirstNamesMiddleNamesAbbreviator) };

								continue;

							case nameof(UseDifferentFormatForLastPerson):
								_useDifferentFormatForLastPerson = r.ReadElementContentAsBoolean();

								continue;

							case nameof(LastPersonPersonNameOrder):
								_lastPersonPersonNameOrder = XmlReaderUtility.ReadEnum<PersonNameOrder>(r);

								continue;

							case nameof(LastPersonFirstNameFormat):
								_lastPersonFirstNameFormat = XmlReaderUtility.ReadEnum<NameFormat>(r);

								continue;

							case nameof(LastPersonMiddleNameFormat):
								_lastPersonMiddleNameFormat = XmlReaderUtility.ReadEnum<NameFormat>(r);

								continue;

							case nameof(LastPersonMiddleNameUsage):
								_lastPersonMiddleNameUsage = XmlReaderUtility.ReadEnum<MiddleNameUsage>(r);

								continue;

							case nameof(LastPersonFirstAndMiddleNameFontStyle):
								_lastPersonFirstAndMiddleNameFontStyle = CitationStyle.LoadFontStyle(r, savedSchemaVersion);

								continue;

							case nameof(LastPersonLastNameFontStyle):
								_lastPersonLastNameFontStyle = CitationStyle.LoadFontStyle(r, savedSchemaVersion);

								continue;

							case nameof(LastPersonUseNonBreakingSpaceBetweenLastAndFirstName):
								_lastPersonUseNonBreakingSpaceBetweenLastAndFirstName = r.ReadElementContentAsBoolean();

								continue;

							case nameof(LastPersonUseNonBreakingSpaceInAndBetweenFirstAndMiddleNames):
								_lastPersonUseNonBreakingSpaceInAndBetweenFirstAndMiddleNames = r.ReadElementContentAsBoolean();

								continue;

							case nameof(LastPersonUseNonBreakingSpaceBetweenPrefixAndName):
								_lastPersonUseNonBreakingSpaceBetweenPrefixAndName = r.ReadElementContentAsBoolean();

								continue;

							case nameof(LastPersonUseNonBreakingHyphenInFirstAndMiddleNames):
								_lastPersonUseNonBreakingHyphenInFirstAndMiddleNames = r.ReadElementContentAsBoolean();

								continue;

							case nameof(LastPersonLastNameFirstNameSeparator):
								_lastPersonLastNameFirstNameSeparator = new LiteralElement(componentPart, r, savedSchemaVersion) { FieldElement = this, Attribute = nameof(LastPersonLastNameFirstNameSeparator) };

								continue;

							case nameof(LastPersonFirstNameLastNameSeparator):
								_lastPersonFirstNameLastNameSeparator = new LiteralElement(componentPart, r, savedSchemaVersion) { FieldElement = this, Attribute = nameof(LastPersonFirstNameLastNameSeparator) };

								continue;

							case nameof(LastPersonFirstNamesMiddleNamesSeparator):
								_lastPersonFirstNamesMiddleNamesSeparator = new LiteralElement(componentPart, r, savedSchemaVersion) { FieldElement = this, Attribute = nameof(LastPersonFirstNamesMiddleNamesSeparator) };

								continue;

							case nameof(LastPersonFirstNamesMiddleNamesAbbreviator):
								_lastPersonFirstNamesMiddleNamesAbbreviator = new LiteralElement(componentPart, r, savedSchemaVersion) { FieldElement = this, Attribute = nameof(LastPersonFirstNamesMiddleNamesAbbreviator) };

								continue;

							case nameof(UseDifferentLastPersonSeparatorIfExactlyTwoPersons):
								_useDifferentLastPersonSeparatorIfExactlyTwoPersons = r.ReadElementContentAsBoolean();

								continue;

							case nameof(LastPersonSeparatorIfExactlyTwoPersons):
								_lastPersonSeparatorIfExactlyTwoPersons = new LiteralElement(componentPart, r, savedSchemaVersion) { FieldElement = this, Attribute = nameof(LastPersonSeparatorIfExactlyTwoPersons) };

								continue;

							case nameof(Abbreviate):
								_abbreviate = r.ReadElementContentAsBoolean();

								continue;

							// A stored -1 is accepted as is. Only Save maps it back to 3, and
							// AbbreviateUpToPerson's -1 to 1.
							case nameof(AbbreviateIfMoreThanPersons):
								_abbreviateIfMoreThanPersons = r.ReadElementContentAsInt();

								continue;

							case nameof(AbbreviateUpToPerson):
								_abbreviateUpToPerson = r.ReadElementContentAsInt();

								continue;

							case nameof(Abbreviation):
								_abbreviation = new LiteralElement(componentPart, r, savedSchemaVersion) { FieldElement = this, Attribute = nameof(Abbreviation) };

								continue;

							case nameof(AddLastPersonIfAbbreviated):
								_addLastPersonIfAbbreviated = r.ReadElementContentAsBoolean();

								continue;

							case nameof(IgnoreLastPersonSeparatorIfAbbreviated):
								_ignoreLastPersonSeparatorIfAbbreviated = r.ReadElementContentAsBoolean();

								continue;

							case nameof(AbbreviateNamePrefixes):
								_abbreviateNamePrefixes = r.ReadElementContentAsBoolean();

								continue;

							case nameof(NamePrefixesFontStyle):
								_namePrefixesFontStyle = CitationStyle.LoadFontStyle(r, savedSchemaVersion);

								continue;

							// Stored as read, without the cleaning that the
							// NamePrefixAbbreviations setter applies. The dictionary cache is
							// still null here, so it is built later from this text.
							case nameof(NamePrefixAbbreviations):
								_namePrefixAbbreviations = r.ReadElementContentAsString();

								continue;

							case nameof(SuppressNameSuffixes):
								_suppressNameSuffixes = r.ReadElementContentAsBoolean();

								continue;

							case nameof(NameSuffixesFontStyle):
								_nameSuffixesFontStyle = CitationStyle.LoadFontStyle(r, savedSchemaVersion);

								continue;

							case nameof(NameSuffixesSeparator):
								_nameSuffixesSeparator = new LiteralElement(componentPart, r, savedSchemaVersion) { FieldElement = this, Attribute = nameof(NameSuffixesSeparator) };

								continue;

							#region Group Prefix and Suffix

							// Group texts are present only when Save found them non-empty, so an
							// absent element leaves the field null.
							case nameof(GroupPrefixSingular):
								_groupPrefixSingular = new LiteralElement(componentPart, r, savedSchemaVersion) { FieldElement = this, Attribute = nameof(GroupPrefixSingular) };

								continue;

							case nameof(GroupPrefixPlural):
								_groupPrefixPlural = new LiteralElement(componentPart, r, savedSchemaVersion) { FieldElement = this, Attribute = nameof(GroupPrefixPlural) };

								continue;

							case nameof(GroupSuffixSingular):
								_groupSuffixSingular = new LiteralElement(componentPart, r, savedSchemaVersion) { FieldElement = this, Attribute = nameof(GroupSuffixSingular) };

								continue;

							case nameof(GroupSuffixPlural):
								_groupSuffixPlural = new LiteralElement(componentPart, r, savedSchemaVersion) { FieldElement = this, Attribute = nameof(GroupSuffixPlural) };

								continue;

							#endregion Group Prefix and Suffix

							#region Organizations

							// Organization values read from here on replace the pre-3.9.1 defaults
							// seeded before the loop.
							case nameof(OrganizationNameOrder):
								_organizationNameOrder = XmlReaderUtility.ReadEnum<OrganizationNameOrder>(r);

								continue;

							case nameof(OrganizationTextBeforeName):
								_organizationTextBeforeName = new LiteralElement(componentPart, r, savedSchemaVersion) { FieldElement = this, Attribute = nameof(OrganizationTextBeforeName) };

								continue;

							case nameof(OrganizationTextBeforeNameApplyCondition):
								// Apply conditions appear only when Save found them different from
								// Auto. Legacy AttributeHasData values are mapped after the loop.
								_organizationTextBeforeNameApplyCondition = XmlReaderUtility.ReadEnum<TextBeforeAfterApplyCondition>(r);

								continue;

							case nameof(OrganizationNameFontStyle):
								_organizationNameFontStyle = CitationStyle.LoadFontStyle(r, savedSchemaVersion);

								continue;

							case nameof(OrganizationTextAfterName):
								_organizationTextAfterName = new LiteralElement(componentPart, r, savedSchemaVersion) { FieldElement = this, Attribute = nameof(OrganizationTextAfterName) };

								continue;

							case nameof(OrganizationTextAfterNameApplyCondition):
								_organizationTextAfterNameApplyCondition = XmlReaderUtility.ReadEnum<TextBeforeAfterApplyCondition>(r);

								continue;

							case nameof(OrganizationTextBeforeAbbreviation):
								_organizationTextBeforeAbbreviation = new LiteralElement(componentPart, r, savedSchemaVersion) { FieldElement = this, Attribute = nameof(OrganizationTextBeforeAbbreviation) };

								continue;

							case nameof(OrganizationTextBeforeAbbreviationApplyCondition):
								_organizationTextBeforeAbbreviationApplyCondition = XmlReaderUtility.ReadEnum<TextBeforeAfterApplyCondition>(r);

								continue;

							case nameof(OrganizationAbbreviationFontStyle):
								_organizationAbbreviationFontStyle = CitationStyle.LoadFontStyle(r, savedSchemaVersion);

								continue;

							case nameof(OrganizationTextAfterAbbreviation):
								_organizationTextAfterAbbreviation = new LiteralElement(componentPart, r, savedSchemaVersion) { FieldElement = this, Attribute = nameof(OrganizationTextAfterAbbreviation) };

								continue;

							case nameof(OrganizationTextAfterAbbreviationApplyCondition):
								_organizationTextAfterAbbreviationApplyCondition = XmlReaderUtility.ReadEnum<TextBeforeAfterApplyCondition>(r);

								continue;

							#endregion Organizations

							#region Person already cited

							// Save writes this as true only when some repetition output text is
							// present as well. Otherwise it writes false and omits the other
							// repetition elements.
							case nameof(SubsequentRepetitionOutputActivated):
								_subsequentRepetitionOutputActivated = r.ReadElementContentAsBoolean();

								continue;

							case nameof(SubsequentRepetitionOutputForSingleMale):
								_subsequentRepetitionOutputForSingleMale = new LiteralElement(componentPart, r, savedSchemaVersion) { FieldElement = this, Attribute = nameof(SubsequentRepetitionOutputForSingleMale) };

								continue;

							case nameof(SubsequentRepetitionOutputForSingleFemale):
								_subsequentRepetitionOutputForSingleFemale = new LiteralElement(componentPart, r, savedSchemaVersion) { FieldElement = this, Attribute = nameof(SubsequentRepetitionOutputForSingleFemale) };

								continue;

							case nameof(SubsequentRepetitionOutputForSingleNeuter):
								_subsequentRepetitionOutputForSingleNeuter = new LiteralElement(componentPart, r, savedSchemaVersion) { FieldElement = this, Attribute = nameof(SubsequentRepetitionOutputForSingleNeuter) };

								continue;

							case nameof(SubsequentRepetitionOutputForTeamOfMalesOnly):
								_subsequentRepetitionOutputForTeamOfMalesOnly = new LiteralElement(componentPart, r, savedSchemaVersion) { FieldElement = this, Attribute = nameof(SubsequentRepetitionOutputForTeamOfMalesOnly) };

								continue;

							case nameof(SubsequentRepetitionOutputForTeamOfFemalesOnly):
								_subsequentRepetitionOutputForTeamOfFemalesOnly = new LiteralElement(componentPart, r, savedSchemaVersion) { FieldElement = this, Attribute = nameof(SubsequentRepetitionOutputForTeamOfFemalesOnly) };

								continue;

							case nameof(SubsequentRepetitionOutputForTeamOfNeutersOnly):
								_subsequentRepetitionOutputForTeamOfNeutersOnly = new LiteralElement(componentPart, r, savedSchemaVersion) { FieldElement = this, Attribute = nameof(SubsequentRepetitionOutputForTeamOfNeutersOnly) };

								continue;

							case nameof(SubsequentRepetitionOutputForTeamOfMalesAndFemales):
								_subsequentRepetitionOutputForTeamOfMalesAndFemales = new LiteralElement(componentPart, r, savedSchemaVersion) { FieldElement = this, Attribute = nameof(SubsequentRepetitionOutputForTeamOfMalesAndFemales) };

								continue;

							case nameof(SubsequentRepetitionOutputForTeamOfFemalesAndNeuters):
								_subsequentRepetitionOutputForTeamOfFemalesAndNeuters = new LiteralElement(componentPart, r, savedSchemaVersion) { FieldElement = this, Attribute = nameof(SubsequentRepetitionOutputForTeamOfFemalesAndNeuters) };

								continue;

							case nameof(SubsequentRepetitionOutputForTeamOfMalesAndNeuters):
								_subsequentRepetitionOutputForTeamOfMalesAndNeuters = new LiteralElement(componentPart, r, savedSchemaVersion) { FieldElement = this, Attribute = nameof(SubsequentRepetitionOutputForTeamOfMalesAndNeuters) };

								continue;

							case nameof(SubsequentRepetitionOutputForTeamOfMalesFemalesAndNeuters):
								_subsequentRepetitionOutputForTeamOfMalesFemalesAndNeuters = new LiteralElement(componentPart, r, savedSchemaVersion) { FieldElement = this, Attribute = nameof(SubsequentRepetitionOutputForTeamOfMalesFemalesAndNeuters) };

								continue;

							// The braces only scope the case body. The continue still moves the
							// outer loop on.
							case nameof(SubsequentRepetitionOutputSuppressedInsideMultipleCitation):
							{
								_subsequentRepetitionOutputSuppressedInsideMultipleCitation = r.ReadElementContentAsBoolean();

								continue;
							}

							case nameof(SubsequentRepetitionOutputSuppressedForFirstCitationInsideMultipleCitation):
								_subsequentRepetitionOutputSuppressedForFirstCitationInsideMultipleCitation = r.ReadElementContentAsBoolean();

								continue;

							case nameof(SubsequentRepetitionOutputSuppressedForFirstCitationAfterMultipleCitation):
								_subsequentRepetitionOutputSuppressedForFirstCitationAfterMultipleCitation = r.ReadElementContentAsBoolean();

								continue;

							case nameof(SubsequentRepetitionOutputSuppressedInIbidemIdemSequence):
								_subsequentRepetitionOutputSuppressedInIbidemIdemSequence = r.ReadElementContentAsBoolean();

								continue;

							case nameof(SubsequentRepetitionOutputSuppressedAcrossFootnotes):
								_subsequentRepetitionOutputSuppressedAcrossFootnotes = r.ReadElementContentAsBoolean();

								continue;

							case nameof(SubsequentRepetitionOutputSuppressedAcrossFootnotesIfSeparatedByMoreThanOneIndexNo):
								_subsequentRepetitionOutputSuppressedAcrossFootnotesIfSeparatedByMoreThanOneIndexNo = r.ReadElementContentAsBoolean();

								continue;

							case nameof(SubsequentRepetitionOutputSuppressedAcrossFootnotesIfPreviousCitationNotSolitair):
								_subsequentRepetitionOutputSuppressedAcrossFootnotesIfPreviousCitationNotSolitair = r.ReadElementContentAsBoolean();

								continue;

							// An alternate element name feeds the same flag as the current name.
							// Options 2 and 3 and the group prefix and suffix flags below use the
							// same pairing.
							case "SubsequentRepetitionOutputSuppressedWithOption1Switch":
							case nameof(SubsequentRepetitionOutputSuppressedWithFormatOption1):
								_subsequentRepetitionOutputSuppressedWithFormatOption1 = r.ReadElementContentAsBoolean();

								continue;

							case "SubsequentRepetitionOutputSuppressedWithOption2Switch":
							case nameof(SubsequentRepetitionOutputSuppressedWithFormatOption2):
								_subsequentRepetitionOutputSuppressedWithFormatOption2 = r.ReadElementContentAsBoolean();

								continue;

							case "SubsequentRepetitionOutputSuppressedWithOption3Switch":
							case nameof(SubsequentRepetitionOutputSuppressedWithFormatOption3):
								_subsequentRepetitionOutputSuppressedWithFormatOption3 = r.ReadElementContentAsBoolean();

								continue;

							case "SubsequentRepetitionSuppressOutputOfGroupPrefix":
							case nameof(SubsequentRepetitionOutputSuppressGroupPrefix):
								_subsequentRepetitionOutputSuppressGroupPrefix = r.ReadElementContentAsBoolean();

								continue;

							case "SubsequentRepetitionSuppressOutputOfGroupSuffix":
							case nameof(SubsequentRepetitionOutputSuppressGroupSuffix):
								_subsequentRepetitionOutputSuppressGroupSuffix = r.ReadElementContentAsBoolean();

								continue;

							#endregion Person already cited

							#region Person already cited default output

							// Present whenever Save wrote active repetition settings. Save writes
							// the other three bibliography values only for Special handling with
							// non-empty text.
							case nameof(SubsequentRepetitionInBibliographyPersonsOmissionHandling):
								_subsequentRepetitionInBibliographyPersonsOmissionHandling = XmlReaderUtility.ReadEnum<BibliographyRepeatedPersonsOmissionHandling>(r);

								continue;

							case nameof(SubsequentRepetitionInBibliographyPersonsOmissionOutput):
								_subsequentRepetitionInBibliographyPersonsOmissionOutput = new LiteralElement(componentPart, r, savedSchemaVersion) { FieldElement = this, Attribute = nameof(SubsequentRepetitionInBibliographyPersonsOmissionOutput) };

								continue;

							case nameof(SubsequentRepetitionInBibliographyLookForRepetitionOfIndividualPersons):
								_subsequentRepetitionInBibliographyLookForRepetitionOfIndividualPersons = r.ReadElementContentAsBoolean();

								continue;

							case nameof(SubsequentRepetitionInBibliographyExitLookForRepetitionIfFailedOnce):
								_subsequentRepetitionInBibliographyExitLookForRepetitionIfFailedOnce = r.ReadElementContentAsBoolean();

								continue;

							#endregion Person already cited default output

							// Present only when Save found a non-empty text.
							case nameof(EmptyPersonFieldOutput):
								_emptyPersonFieldOutput = new LiteralElement(componentPart, r, savedSchemaVersion) { FieldElement = this, Attribute = nameof(EmptyPersonFieldOutput) };

								continue;

							// Unrecognised child elements, including the combined
							// SubsequentRepetitionOutputSuppressedWithFormatOptions value that
							// Save writes, are not assigned to any field.
							default:
								continue;
						}

					// Text, whitespace and other node types assign nothing.
					default:
						continue;
				}
			}

			#endregion Read

			#region < 6.0.0.2

			if (savedSchemaVersion < new Version(6, 0, 0, 2))
			{
				if (_organizationTextBeforeNameApplyCondition == TextBeforeAfterApplyCondition.AttributeHasData)
					_organizationTextBeforeNameApplyCondition = TextBeforeAfterApplyCondition.Auto;

				if (_organizationTextAfterNameApplyCondition == TextBeforeAfterApplyCondition.AttributeHasData)
					_organizationTextAfterNameApplyCondition = TextBeforeAfterApplyCondition.Auto;

				if (_organizationTextBeforeAbbreviationApplyCondition == TextBeforeAfterApplyCondition.AttributeHasData)
					_organizationTextBeforeAbbreviationApplyCondition = TextBeforeAfterApplyCondition.Auto;

				if (_organizationTextAfterAbbreviationApplyCondition == TextBeforeAfterApplyCondition.AttributeHasData)
					_organizationTextAfterAbbreviationApplyCondition = TextBeforeAfterApplyCondition.Auto;
			}

			#endregion < 6.0.0.2
		}

		/// <summary>
		/// Copies every setting from model into a new element under componentPart. Value fields are
		/// assigned directly, and each literal element the model has created is cloned. Literal
		/// fields that are null in the model stay null, so their getters create defaults later.
		/// </summary>
		internal PersonFieldElement(ComponentPart componentPart, PersonFieldElement model)
			: base(componentPart, model)
		{
			#region Copy properties

			// The first-group length and format values are plain values and copy by assignment.
			_firstGroupLength = model._firstGroupLength;

			_firstGroupPersonNameOrder = model._firstGroupPersonNameOrder;

			_firstGroupLastNameFontStyle = model._firstGroupLastNameFontStyle;

			_firstGroupFirstNameFormat = model._firstGroupFirstNameFormat;

			_firstGroupMiddleNameFormat = model._firstGroupMiddleNameFormat;

			_firstGroupMiddleNameUsage = model._firstGroupMiddleNameUsage;

			_firstGroupFirstAndMiddleNameFontStyle = model._firstGroupFirstAndMiddleNameFontStyle;

			//FieldElements
			if (model._firstGroupPersonSeparator != null)
				_firstGroupPersonSeparator = model._firstGroupPersonSeparator.Clone();

			//FieldElements
			if (model._firstGroupLastPersonSeparator != null)
				_firstGroupLastPersonSeparator = model._firstGroupLastPersonSeparator.Clone();

			_firstGroupUseNonBreakingHyphenInFirstAndMiddleNames = model._firstGroupUseNonBreakingHyphenInFirstAndMiddleNames;

			_firstGroupUseNonBreakingSpaceInAndBetweenFirstAndMiddleNames = model._firstGroupUseNonBreakingSpaceInAndBetweenFirstAndMiddleNames;

			_firstGroupUseNonBreakingSpaceBetweenLastAndFirstName = model._firstGroupUseNonBreakingSpaceBetweenLastAndFirstName;

			_firstGroupUseNonBreakingSpaceBetweenPrefixAndName = model._firstGroupUseNonBreakingSpaceBetweenPrefixAndName;

			//FieldElements
			if (model._firstGroupLastNameFirstNameSeparator != null)
				_firstGroupLastNameFirstNameSeparator = model._firstGroupLastNameFirstNameSeparator.Clone();

			//FieldElements
			if (model._firstGroupFirstNameLastNameSeparator != null)
				_firstGroupFirstNameLastNameSeparator = model._firstGroupFirstNameLastNameSeparator.Clone();

			//FieldElements
			if (model._firstGroupFirstNamesMiddleNamesSeparator != null)
				_firstGroupFirstNamesMiddleNamesSeparator = model._firstGroupFirstNamesMiddleNamesSeparator.Clone();

			//FieldElements
			if (model._firstGroupFirstNamesMiddleNamesAbbreviator != null)
				_firstGroupFirstNamesMiddleNamesAbbreviator = model._firstGroupFirstNamesMiddleNamesAbbreviator.Clone();

			// Second-group values copy the same way, and their literal elements are cloned only
			// when the model has them.
			_secondGroupPersonNameOrder = model._secondGroupPersonNameOrder;

			_secondGroupLastNameFontStyle = model._secondGroupLastNameFontStyle;

			_secondGroupFirstNameFormat = model._secondGroupFirstNameFormat;

			_secondGroupMiddleNameFormat = model._secondGroupMiddleNameFormat;

			_secondGroupMiddleNameUsage = model._secondGroupMiddleNameUsage;

			_secondGroupFirstAndMiddleNameFontStyle = model._secondGroupFirstAndMiddleNameFontStyle;

			//FieldElements
			if (model._firstGroupToSecondGroupSeparator != null)
				_firstGroupToSecondGroupSeparator = model._firstGroupToSecondGroupSeparator.Clone();

			//FieldElements
			if (model._secondGroupPersonSeparator != null)
				_secondGroupPersonSeparator = model._secondGroupPersonSeparator.Clone(componentPart);

			//FieldElements
			if (model._secondGroupLastPersonSeparator != null)
				_secondGroupLastPersonSeparator = model._secondGroupLastPersonSeparator.Clone(componentPart);

			_secondGroupUseNonBreakingHyphenInFirstAndMiddleNames = model._secondGroupUseNonBreakingHyphenInFirstAndMiddleNames;

			_secondGroupUseNonBreakingSpaceInAndBetweenFirstAndMiddleNames = model._secondGroupUseNonBreakingSpaceInAndBetweenFirstAndMiddleNames;

			_secondGroupUseNonBreakingSpaceBetweenLastAndFirstName = model._secondGroupUseNonBreakingSpaceBetweenLastAndFirstName;

			_secondGroupUseNonBreakingSpaceBetweenPrefixAndName = model._secondGroupUseNonBreakingSpaceBetweenPrefixAndName;

			//FieldElements
			if (model._secondGroupLastNameFirstNameSeparator != null)
				_secondGroupLastNameFirstNameSeparator = model._secondGroupLastNameFirstNameSeparator.Clone();

			//FieldElements
			if (model._secondGroupFirstNameLastNameSeparator != null)
				_secondGroupFirstNameLastNameSeparator = model._secondGroupFirstNameLastNameSeparator.Clone();

			//FieldElements
			if (model._secondGroupFirstNamesMiddleNamesSeparator != null)
				_secondGroupFirstNamesMiddleNamesSeparator = model._secondGroupFirstNamesMiddleNamesSeparator.Clone();

			//FieldElements
			if (model._secondGroupFirstNamesMiddleNamesAbbreviator != null)
				_secondGroupFirstNamesMiddleNamesAbbreviator = model._secondGroupFirstNamesMiddleNamesAbbreviator.Clone();

			// The last-person flag and format values copy by assignment whether or not the flag is
			// set.
			_useDifferentFormatForLastPerson = model._useDifferentFormatForLastPerson;

			_lastPersonPersonNameOrder = model._lastPersonPersonNameOrder;

			_lastPersonFirstNameFormat = model._lastPersonFirstNameFormat;

			_lastPersonMiddleNameFormat = model._lastPersonMiddleNameFormat;

			_lastPersonMiddleNameUsage = model._lastPersonMiddleNameUsage;

			_lastPersonFirstAndMiddleNameFontStyle = model._lastPersonFirstAndMiddleNameFontStyle;

			_lastPersonLastNameFontStyle = model._lastPersonLastNameFontStyle;

			_lastPersonUseNonBreakingHyphenInFirstAndMiddleNames = model._lastPersonUseNonBreakingHyphenInFirstAndMiddleNames;

			_lastPersonUseNonBreakingSpaceInAndBetweenFirstAndMiddleNames = model._lastPersonUseNonBreakingSpaceInAndBetweenFirstAndMiddleNames;

			_lastPersonUseNonBreakingSpaceBetweenLastAndFirstName = model._lastPersonUseNonBreakingSpaceBetweenLastAndFirstName;

			_lastPersonUseNonBreakingSpaceBetweenPrefixAndName = model._lastPersonUseNonBreakingSpaceBetweenPrefixAndName;

			//FieldElements
			if (model._lastPersonLastNameFirstNameSeparator != null)
				_lastPersonLastNameFirstNameSeparator = model._lastPersonLastNameFirstNameSeparator.Clone();

			//FieldElements
			if (model._lastPersonFirstNameLastNameSeparator != null)
				_lastPersonFirstNameLastNameSeparator = model._lastPersonFirstNameLastNameSeparator.Clone();

			//FieldElements
			if (model._lastPersonFirstNamesMiddleNamesSeparator != null)
				_lastPersonFirstNamesMiddleNamesSeparator = model._lastPersonFirstNamesMiddleNamesSeparator.Clone();

			//FieldElements
			if (model._lastPersonFirstNamesMiddleNamesAbbreviator != null)
				_lastPersonFirstNamesMiddleNamesAbbreviator = model._lastPersonFirstNamesMiddleNamesAbbreviator.Clone();

			// The exactly-two-persons flag and its separator copy together.
			_useDifferentLastPersonSeparatorIfExactlyTwoPersons = model._useDifferentLastPersonSeparatorIfExactlyTwoPersons;

			if (model._lastPersonSeparatorIfExactlyTwoPersons != null)
				_lastPersonSeparatorIfExactlyTwoPersons = model._lastPersonSeparatorIfExactlyTwoPersons.Clone(componentPart);

			// The abbreviation switch and both thresholds copy as they are, including a -1 that
			// Save has not yet normalized.
			_abbreviate = model._abbreviate;

			_abbreviateIfMoreThanPersons = model._abbreviateIfMoreThanPersons;

			_abbreviateUpToPerson = model._abbreviateUpToPerson;

			//FieldElements
			if (model._abbreviation != null)
				_abbreviation = model._abbreviation.Clone(componentPart);

			_addLastPersonIfAbbreviated = model._addLastPersonIfAbbreviated;

			_ignoreLastPersonSeparatorIfAbbreviated = model._ignoreLastPersonSeparatorIfAbbreviated;

			_abbreviateNamePrefixes = model._abbreviateNamePrefixes;

			// Only the prefix string is copied. This instance's dictionary cache stays null and is
			// rebuilt from the string on first access.
			_namePrefixAbbreviations = model._namePrefixAbbreviations;

			_namePrefixesFontStyle = model._namePrefixesFontStyle;

			_suppressNameSuffixes = model._suppressNameSuffixes;

			_nameSuffixesFontStyle = model._nameSuffixesFontStyle;

			//FieldElements
			if (model._nameSuffixesSeparator != null)
				_nameSuffixesSeparator = model._nameSuffixesSeparator.Clone(componentPart);

			#region Group Prefix and Suffix

			//FieldElements
			if (model._groupPrefixSingular != null)
				_groupPrefixSingular = model._groupPrefixSingular.Clone(componentPart);

			//FieldElements
			if (model._groupPrefixPlural != null)
				_groupPrefixPlural = model._groupPrefixPlural.Clone(componentPart);

			//FieldElements
			if (model._groupSuffixSingular != null)
				_groupSuffixSingular = model._groupSuffixSingular.Clone(componentPart);

			//FieldElements
			if (model._groupSuffixPlural != null)
				_groupSuffixPlural = model._groupSuffixPlural.Clone(componentPart);

			#endregion Group Prefix and Suffix

			#region Organizations

			// Organization font styles, name order and apply conditions copy by assignment, and
			// the four texts are cloned when present.
			_organizationAbbreviationFontStyle = model._organizationAbbreviationFontStyle;

			_organizationNameFontStyle = model._organizationNameFontStyle;

			_organizationNameOrder = model._organizationNameOrder;

			//FieldElements
			if (model._organizationTextBeforeName != null)
				_organizationTextBeforeName = model._organizationTextBeforeName.Clone(componentPart);

			//FieldElements
			if (model._organizationTextAfterName != null)
				_organizationTextAfterName = model._organizationTextAfterName.Clone(componentPart);

			//FieldElements
			if (model._organizationTextBeforeAbbreviation != null)
				_organizationTextBeforeAbbreviation = model._organizationTextBeforeAbbreviation.Clone(componentPart);

			//FieldElements
			if (model._organizationTextAfterAbbreviation != null)
				_organizationTextAfterAbbreviation = model._organizationTextAfterAbbreviation.Clone(componentPart);

			_organizationTextBeforeAbbreviationApplyCondition = model._organizationTextBeforeAbbreviationApplyCondition;

			_organizationTextAfterAbbreviationApplyCondition = model._organizationTextAfterAbbreviationApplyCondition;

			_organizationTextBeforeNameApplyCondition = model._organizationTextBeforeNameApplyCondition;

			_organizationTextAfterNameApplyCondition = model._organizationTextAfterNameApplyCondition;

			#endregion Organizations

			#region Always reduce

			// Repetition settings copy the same way, and each output text is cloned only if the
			// model has created it.
			_subsequentRepetitionOutputActivated = model._subsequentRepetitionOutputActivated;

			//FieldElements
			if (model._subsequentRepetitionOutputForSingleMale != null)
				_subsequentRepetitionOutputForSingleMale = model._subsequentRepetitionOutputForSingleMale.Clone(componentPart);

			//FieldElements
			if (model._subsequentRepetitionOutputForSingleFemale != null)
				_subsequentRepetitionOutputForSingleFemale = model._subsequentRepetitionOutputForSingleFemale.Clone(componentPart);

			//FieldElements
			if (model._subsequentRepetitionOutputForSingleNeuter != null)
				_subsequentRepetitionOutputForSingleNeuter = model._subsequentRepetitionOutputForSingleNeuter.Clone(componentPart);

			//FieldElements
			if (model._subsequentRepetitionOutputForTeamOfMalesOnly != null)
				_subsequentRepetitionOutputForTeamOfMalesOnly = model._subsequentRepetitionOutputForTeamOfMalesOnly.Clone(componentPart);

			//FieldElements
			if (model._subsequentRepetitionOutputForTeamOfFemalesOnly != null)
				_subsequentRepetitionOutputForTeamOfFemalesOnly = model._subsequentRepetitionOutputForTeamOfFemalesOnly.Clone(componentPart);

			//FieldElements
			if (model._subsequentRepetitionOutputForTeamOfNeutersOnly != null)
				_subsequentRepetitionOutputForTeamOfNeutersOnly = model._subsequentRepetitionOutputForTeamOfNeutersOnly.Clone(componentPart);

			//FieldElements
			if (model._subsequentRepetitionOutputForTeamOfMalesAndFemales != null)
				_subsequentRepetitionOutputForTeamOfMalesAndFemales = model._subsequentRepetitionOutputForTeamOfMalesAndFemales.Clone(componentPart);

			//FieldElements
			if (model._subsequentRepetitionOutputForTeamOfFemalesAndNeuters != null)
				_subsequentRepetitionOutputForTeamOfFemalesAndNeuters = model._subsequentRepetitionOutputForTeamOfFemalesAndNeuters.Clone(componentPart);

			//FieldElements
			if (model._subsequentRepetitionOutputForTeamOfMalesAndNeuters != null)
				_subsequentRepetitionOutputForTeamOfMalesAndNeuters = model._subsequentRepetitionOutputForTeamOfMalesAndNeuters.Clone(componentPart);

			//FieldElements
			if (model._subsequentRepetitionOutputForTeamOfMalesFemalesAndNeuters != null)
				_subsequentRepetitionOutputForTeamOfMalesFemalesAndNeuters = model._subsequentRepetitionOutputForTeamOfMalesFemalesAndNeuters.Clone(componentPart);

			_subsequentRepetitionOutputSuppressedInsideMultipleCitation = model._subsequentRepetitionOutputSuppressedInsideMultipleCitation;

			_subsequentRepetitionOutputSuppressedForFirstCitationInsideMultipleCitation = model._subsequentRepetitionOutputSuppressedForFirstCitationInsideMultipleCitation;

			_subsequentRepetitionOutputSuppressedForFirstCitationAfterMultipleCitation = model._subsequentRepetitionOutputSuppressedForFirstCitationAfterMultipleCitation;

			_subsequentRepetitionOutputSuppressedInIbidemIdemSequence = model._subsequentRepetitionOutputSuppressedInIbidemIdemSequence;

			_subsequentRepetitionOutputSuppressedAcrossFootnotes = model._subsequentRepetitionOutputSuppressedAcrossFootnotes;

			_subsequentRepetitionOutputSuppressedAcrossFootnotesIfSeparatedByMoreThanOneIndexNo = model._subsequentRepetitionOutputSuppressedAcrossFootnotesIfSeparatedByMoreThanOneIndexNo;

			_subsequentRepetitionOutputSuppressedAcrossFootnotesIfPreviousCitationNotSolitair = model._subsequentRepetitionOutputSuppressedAcrossFootnotesIfPreviousCitationNotSolitair;

			_subsequentRepetitionOutputSuppressedWithFormatOption1 = model._subsequentRepetitionOutputSuppressedWithFormatOption1;

			_subsequentRepetitionOutputSuppressedWithFormatOption2 = model._subsequentRepetitionOutputSuppressedWithFormatOption2;

			_subsequentRepetitionOutputSuppressedWithFormatOption3 = model._subsequentRepetitionOutputSuppressedWithFormatOption3;

			_subsequentRepetitionOutputSuppressGroupPrefix = model._subsequentRepetitionOutputSuppressGroupPrefix;

			_subsequentRepetitionOutputSuppressGroupSuffix = model._subsequentRepetitionOutputSuppressGroupSuffix;
			// Bibliography omission settings follow the repetition flags, with the omission output
			// cloned when present.
			_subsequentRepetitionInBibliographyPersonsOmissionHandling = model._subsequentRepetitionInBibliographyPersonsOmissionHandling;

			//FieldElements
			if (model._subsequentRepetitionInBibliographyPersonsOmissionOutput != null)
				_subsequentRepetitionInBibliographyPersonsOmissionOutput = model._subsequentRepetitionInBibliographyPersonsOmissionOutput.Clone();

			_subsequentRepetitionInBibliographyLookForRepetitionOfIndividualPersons = model._subsequentRepetitionInBibliographyLookForRepetitionOfIndividualPersons;

			// Copied last among the repetition settings, before the empty-list output.
			_subsequentRepetitionInBibliographyExitLookForRepetitionIfFailedOnce = model._subsequentRepetitionInBibliographyExitLookForRepetitionIfFailedOnce;

			#endregion Always reduce

			//FieldElements
			if (model._emptyPersonFieldOutput != null)
				_emptyPersonFieldOutput = model._emptyPersonFieldOutput.Clone(componentPart);

			#endregion Copy properties
		}

		#endregion Constructors

		#region Properties

		#region First Group Start

		/// <summary>
		/// Every value setter follows this pattern. An equal value returns at once; otherwise the
		/// field is updated and, when the element belongs to a citation style,
		/// CitationStyle.SetDirty(true, ComponentPart) is called. Setting the same value twice
		/// therefore marks the style dirty only the first time.
		/// </summary>
		public int FirstGroupLength
		{
			get { return _firstGroupLength; }
			set
			{
				if (value == _firstGroupLength) return;

				_firstGroupLength = value;

				if (CitationStyle != null)
					CitationStyle.SetDirty(true, ComponentPart);
			}
		}

		/// <summary>
		/// Name order for the first group, written by Save as the enum name.
		/// </summary>
		public PersonNameOrder FirstGroupPersonNameOrder
		{
			get { return _firstGroupPersonNameOrder; }
			set
			{
				if (value == _firstGroupPersonNameOrder) return;

				_firstGroupPersonNameOrder = value;

				if (CitationStyle != null)
					CitationStyle.SetDirty(true, ComponentPart);
			}
		}

		/// <summary>
		/// Font style for first-group last names, saved through CitationStyle.SaveFontStyle.
		/// </summary>
		public FontStyle FirstGroupLastNameFontStyle
		{
			get { return _firstGroupLastNameFontStyle; }
			set
			{
				if (value == _firstGroupLastNameFontStyle) return;

				_firstGroupLastNameFontStyle = value;

				if (CitationStyle != null)
					CitationStyle.SetDirty(true, ComponentPart);
			}
		}

		public NameFormat FirstGroupFirstNameFormat
		{
			get { return _firstGroupFirstNameFormat; }
			set
			{
				if (value == _firstGroupFirstNameFormat) return;

				_firstGroupFirstNameFormat = value;

				if (CitationStyle != null)
					CitationStyle.SetDirty(true, ComponentPart);
			}
		}

		public NameFormat FirstGroupMiddleNameFormat
		{
			get { return _firstGroupMiddleNameFormat; }
			set
			{
				if (value == _firstGroupMiddleNameFormat) return;

				_firstGroupMiddleNameFormat = value;

				if (CitationStyle != null)
					CitationStyle.SetDirty(true, ComponentPart);
			}
		}

		/// <summary>
		/// Middle-name usage for the first group, saved as the enum name.
		/// </summary>
		public MiddleNameUsage FirstGroupMiddleNameUsage
		{
			get { return _firstGroupMiddleNameUsage; }
			set
			{
				if (value == _firstGroupMiddleNameUsage) return;

				_firstGroupMiddleNameUsage = value;

				if (CitationStyle != null)
					CitationStyle.SetDirty(true, ComponentPart);
			}
		}

		public FontStyle FirstGroupFirstAndMiddleNameFontStyle
		{
			get { return _firstGroupFirstAndMiddleNameFontStyle; }
			set
			{
				if (value == _firstGroupFirstAndMiddleNameFontStyle) return;

				_firstGroupFirstAndMiddleNameFontStyle = value;

				if (CitationStyle != null)
					CitationStyle.SetDirty(true, ComponentPart);
			}
		}

		/// <summary>
		/// Literal properties have no setter. The getter returns the stored element, or creates one
		/// with the default "; ", a link back to this element and its property name as attribute,
		/// and stores it so later calls return the same object.
		/// </summary>
		public LiteralElement FirstGroupPersonSeparator
		{
			get
			{
				return _firstGroupPersonSeparator ?? (_firstGroupPersonSeparator = new LiteralElement(ComponentPart, "; ") { FieldElement = this, Attribute = nameof(FirstGroupPersonSeparator) });
			}
		}

		/// <summary>
		/// Defaults to "; ", the same text as the ordinary person separator.
		/// </summary>
		public LiteralElement FirstGroupLastPersonSeparator
		{
			get
			{
				return _firstGroupLastPersonSeparator ?? (_firstGroupLastPersonSeparator = new LiteralElement(ComponentPart, "; ") { FieldElement = this, Attribute = nameof(FirstGroupLastPersonSeparator) });
			}
		}

		/// <summary>
		/// Saved lower-cased, like the other non-breaking flags of this group.
		/// </summary>
		public bool FirstGroupUseNonBreakingSpaceBetweenLastAndFirstName
		{
			get { return _firstGroupUseNonBreakingSpaceBetweenLastAndFirstName; }
			set
			{
				if (value == _firstGroupUseNonBreakingSpaceBetweenLastAndFirstName) return;

				_firstGroupUseNonBreakingSpaceBetweenLastAndFirstName = value;

				if (CitationStyle != null)
					CitationStyle.SetDirty(true, ComponentPart);
			}
		}

		public bool FirstGroupUseNonBreakingSpaceInAndBetweenFirstAndMiddleNames
		{
			get { return _firstGroupUseNonBreakingSpaceInAndBetweenFirstAndMiddleNames; }
			set
			{
				if (value == _firstGroupUseNonBreakingSpaceInAndBetweenFirstAndMiddleNames) return;

				_firstGroupUseNonBreakingSpaceInAndBetweenFirstAndMiddleNames = value;

				if (CitationStyle != null)
					CitationStyle.SetDirty(true, ComponentPart);
			}
		}

		public bool FirstGroupUseNonBreakingSpaceBetweenPrefixAndName
		{
			get { return _firstGroupUseNonBreakingSpaceBetweenPrefixAndName; }
			set
			{
				if (value == _firstGroupUseNonBreakingSpaceBetweenPrefixAndName) return;

				_firstGroupUseNonBreakingSpaceBetweenPrefixAndName = value;

				if (CitationStyle != null)
					CitationStyle.SetDirty(true, ComponentPart);
			}
		}

		public bool FirstGroupUseNonBreakingHyphenInFirstAndMiddleNames
		{
			get { return _firstGroupUseNonBreakingHyphenInFirstAndMiddleNames; }
			set
			{
				if (value == _firstGroupUseNonBreakingHyphenInFirstAndMiddleNames) return;

				_firstGroupUseNonBreakingHyphenInFirstAndMiddleNames = value;

				if (CitationStyle != null)
					CitationStyle.SetDirty(true, ComponentPart);
			}
		}

		/// <summary>
		/// Defaults to ", ", used when the last name comes first.
		/// </summary>
		public LiteralElement FirstGroupLastNameFirstNameSeparator
		{
			get
			{
				return _firstGroupLastNameFirstNameSeparator ?? (_firstGroupLastNameFirstNameSeparator = new LiteralElement(ComponentPart, ", ") { FieldElement = this, Attribute = nameof(FirstGroupLastNameFirstNameSeparator) });
			}
		}

		/// <summary>
		/// Defaults to a single space, used when the first name comes first.
		/// </summary>
		public LiteralElement FirstGroupFirstNameLastNameSeparator
		{
			get
			{
				return _firstGroupFirstNameLastNameSeparator ?? (_firstGroupFirstNameLastNameSeparator = new LiteralElement(ComponentPart, " ") { FieldElement = this, Attribute = nameof(FirstGroupFirstNameLastNameSeparator) });
			}
		}

		/// <summary>
		/// Defaults to a single space.
		/// </summary>
		public LiteralElement FirstGroupFirstNamesMiddleNamesSeparator
		{
			get
			{
				return _firstGroupFirstNamesMiddleNamesSeparator ?? (_firstGroupFirstNamesMiddleNamesSeparator = new LiteralElement(ComponentPart, " ") { FieldElement = this, Attribute = nameof(FirstGroupFirstNamesMiddleNamesSeparator) });
			}
		}

		/// <summary>
		/// Defaults to ".".
		/// </summary>
		public LiteralElement FirstGroupFirstNamesMiddleNamesAbbreviator
		{
			get
			{
				return _firstGroupFirstNamesMiddleNamesAbbreviator ?? (_firstGroupFirstNamesMiddleNamesAbbreviator = new LiteralElement(ComponentPart, ".") { FieldElement = this, Attribute = nameof(FirstGroupFirstNamesMiddleNamesAbbreviator) });
			}
		}

		#endregion First Group End

		#region Second Group Start

		/// <summary>
		/// Second-group setters follow the same dirty-marking pattern as the first group.
		/// </summary>
		public PersonNameOrder SecondGroupPersonNameOrder
		{
			get { return _secondGroupPersonNameOrder; }
			set
			{
				if (value == _secondGroupPersonNameOrder) return;

				_secondGroupPersonNameOrder = value;

				if (CitationStyle != null)
					CitationStyle.SetDirty(true, ComponentPart);
			}
		}

		public FontStyle SecondGroupLastNameFontStyle
		{
			get { return _secondGroupLastNameFontStyle; }
			set
			{
				if (value == _secondGroupLastNameFontStyle) return;

				_secondGroupLastNameFontStyle = value;

				if (CitationStyle != null)
					CitationStyle.SetDirty(true, ComponentPart);
			}
		}

		public NameFormat SecondGroupFirstNameFormat
		{
			get { return _secondGroupFirstNameFormat; }
			set
			{
				if (value == _secondGroupFirstNameFormat) return;

				_secondGroupFirstNameFormat = value;

				if (CitationStyle != null)
					CitationStyle.SetDirty(true, ComponentPart);
			}
		}

		public NameFormat SecondGroupMiddleNameFormat
		{
			get { return _secondGroupMiddleNameFormat; }
			set
			{
				if (value == _secondGroupMiddleNameFormat) return;

				_secondGroupMiddleNameFormat = value;

				if (CitationStyle != null)
					CitationStyle.SetDirty(true, ComponentPart);
			}
		}

		public MiddleNameUsage SecondGroupMiddleNameUsage
		{
			get { return _secondGroupMiddleNameUsage; }
			set
			{
				if (value == _secondGroupMiddleNameUsage) return;

				_secondGroupMiddleNameUsage = value;

				if (CitationStyle != null)
					CitationStyle.SetDirty(true, ComponentPart);
			}
		}

		public FontStyle SecondGroupFirstAndMiddleNameFontStyle
		{
			get { return _secondGroupFirstAndMiddleNameFontStyle; }
			set
			{
				if (value == _secondGroupFirstAndMiddleNameFontStyle) return;

				_secondGroupFirstAndMiddleNameFontStyle = value;

				if (CitationStyle != null)
					CitationStyle.SetDirty(true, ComponentPart);
			}
		}

		/// <summary>
		/// Defaults to "; ", the same text as the person separators.
		/// </summary>
		public LiteralElement FirstGroupToSecondGroupSeparator
		{
			get
			{
				return _firstGroupToSecondGroupSeparator ?? (_firstGroupToSecondGroupSeparator = new LiteralElement(ComponentPart, "; ") { FieldElement = this, Attribute = nameof(FirstGroupToSecondGroupSeparator) });
			}
		}

		/// <summary>
		/// Defaults to "; ".
		/// </summary>
		public LiteralElement SecondGroupPersonSeparator
		{
			get
			{
				return _secondGroupPersonSeparator ?? (_secondGroupPersonSeparator = new LiteralElement(ComponentPart, "; ") { FieldElement = this, Attribute = nameof(SecondGroupPersonSeparator) });
			}
		}

		/// <summary>
		/// Defaults to "; ".
		/// </summary>
		public LiteralElement SecondGroupLastPersonSeparator
		{
			get
			{
				return _secondGroupLastPersonSeparator ?? (_secondGroupLastPersonSeparator = new LiteralElement(ComponentPart, "; ") { FieldElement = this, Attribute = nameof(SecondGroupLastPersonSeparator) });
			}
		}

		public bool SecondGroupUseNonBreakingSpaceBetweenLastAndFirstName
		{
			get { return _secondGroupUseNonBreakingSpaceBetweenLastAndFirstName; }
			set
			{
				if (value == _secondGroupUseNonBreakingSpaceBetweenLastAndFirstName) return;

				_secondGroupUseNonBreakingSpaceBetweenLastAndFirstName = value;

				if (CitationStyle != null)
					CitationStyle.SetDirty(true, ComponentPart);
			}
		}

		public bool SecondGroupUseNonBreakingSpaceInAndBetweenFirstAndMiddleNames
		{
			get { return _secondGroupUseNonBreakingSpaceInAndBetweenFirstAndMiddleNames; }
			set
			{
				if (value == _secondGroupUseNonBreakingSpaceInAndBetweenFirstAndMiddleNames) return;

				_secondGroupUseNonBreakingSpaceInAndBetweenFirstAndMiddleNames = value;

				if (CitationStyle != null)
					CitationStyle.SetDirty(true, ComponentPart);
			}
		}

		public bool SecondGroupUseNonBreakingSpaceBetweenPrefixAndName
		{
			get { return _secondGroupUseNonBreakingSpaceBetweenPrefixAndName; }
			set
			{
				if (value == _secondGroupUseNonBreakingSpaceBetweenPrefixAndName) return;

				_secondGroupUseNonBreakingSpaceBetweenPrefixAndName = value;

				if (CitationStyle != null)
					CitationStyle.SetDirty(true, ComponentPart);
			}
		}

		public bool SecondGroupUseNonBreakingHyphenInFirstAndMiddleNames
		{
			get { return _secondGroupUseNonBreakingHyphenInFirstAndMiddleNames; }
			set
			{
				if (value == _secondGroupUseNonBreakingHyphenInFirstAndMiddleNames) return;

				_secondGroupUseNonBreakingHyphenInFirstAndMiddleNames = value;

				if (CitationStyle != null)
					CitationStyle.SetDirty(true, ComponentPart);
			}
		}

		/// <summary>
		/// The second group's literal defaults match the first group's: ", ", a space, a space and
		/// ".".
		/// </summary>
		public LiteralElement SecondGroupLastNameFirstNameSeparator
		{
			get
			{
				return _secondGroupLastNameFirstNameSeparator ?? (_secondGroupLastNameFirstNameSeparator = new LiteralElement(ComponentPart, ", ") { FieldElement = this, Attribute = nameof(SecondGroupLastNameFirstNameSeparator) });
			}
		}

		public LiteralElement SecondGroupFirstNameLastNameSeparator
		{
			get
			{
				return _secondGroupFirstNameLastNameSeparator ?? (_secondGroupFirstNameLastNameSeparator = new LiteralElement(ComponentPart, " ") { FieldElement = this, Attribute = nameof(SecondGroupFirstNameLastNameSeparator) });
			}
		}

		public LiteralElement SecondGroupFirstNamesMiddleNamesSeparator
		{
			get
			{
				return _secondGroupFirstNamesMiddleNamesSeparator ?? (_secondGroupFirstNamesMiddleNamesSeparator = new LiteralElement(ComponentPart, " ") { FieldElement = this, Attribute = nameof(SecondGroupFirstNamesMiddleNamesSeparator) });
			}
		}

		public LiteralElement SecondGroupFirstNamesMiddleNamesAbbreviator
		{
			get
			{
				return _secondGroupFirstNamesMiddleNamesAbbreviator ?? (_secondGroupFirstNamesMiddleNamesAbbreviator = new LiteralElement(ComponentPart, ".") { FieldElement = this, Attribute = nameof(SecondGroupFirstNamesMiddleNamesAbbreviator) });
			}
		}

		#endregion Second Group End

		#region Last Person

		/// <summary>
		/// Switching this flag leaves the last-person values untouched, and they stay stored and
		/// saved either way.
		/// </summary>
		public bool UseDifferentFormatForLastPerson
		{
			get { return _useDifferentFormatForLastPerson; }
			set
			{
				if (value == _useDifferentFormatForLastPerson) return;

				_useDifferentFormatForLastPerson = value;

				if (CitationStyle != null)
					CitationStyle.SetDirty(true, ComponentPart);
			}
		}

		public PersonNameOrder LastPersonPersonNameOrder
		{
			get { return _lastPersonPersonNameOrder; }
			set
			{
				if (value == _lastPersonPersonNameOrder) return;

				_lastPersonPersonNameOrder = value;

				if (CitationStyle != null)
					CitationStyle.SetDirty(true, ComponentPart);
			}
		}

		public NameFormat LastPersonFirstNameFormat
		{
			get { return _lastPersonFirstNameFormat; }
			set
			{
				if (value == _lastPersonFirstNameFormat) return;

				_lastPersonFirstNameFormat = value;

				if (CitationStyle != null)
					CitationStyle.SetDirty(true, ComponentPart);
			}
		}

		public NameFormat LastPersonMiddleNameFormat
		{
			get { return _lastPersonMiddleNameFormat; }
			set
			{
				if (value == _lastPersonMiddleNameFormat) return;

				_lastPersonMiddleNameFormat = value;

				if (CitationStyle != null)
					CitationStyle.SetDirty(true, ComponentPart);
			}
		}

		public MiddleNameUsage LastPersonMiddleNameUsage
		{
			get { return _lastPersonMiddleNameUsage; }
			set
			{
				if (value == _lastPersonMiddleNameUsage) return;

				_lastPersonMiddleNameUsage = value;

				if (CitationStyle != null)
					CitationStyle.SetDirty(true, ComponentPart);
			}
		}

		public FontStyle LastPersonFirstAndMiddleNameFontStyle
		{
			get { return _lastPersonFirstAndMiddleNameFontStyle; }
			set
			{
				if (value == _lastPersonFirstAndMiddleNameFontStyle) return;

				_lastPersonFirstAndMiddleNameFontStyle = value;

				if (CitationStyle != null)
					CitationStyle.SetDirty(true, ComponentPart);
			}
		}

		public FontStyle LastPersonLastNameFontStyle
		{
			get { return _lastPersonLastNameFontStyle; }
			set
			{
				if (value == _lastPersonLastNameFontStyle) return;

				_lastPersonLastNameFontStyle = value;

				if (CitationStyle != null)
					CitationStyle.SetDirty(true, ComponentPart);
			}
		}

		public bool LastPersonUseNonBreakingSpaceBetweenLastAndFirstName
		{
			get { return _lastPersonUseNonBreakingSpaceBetweenLastAndFirstName; }
			set
			{
				if (value == _lastPersonUseNonBreakingSpaceBetweenLastAndFirstName) return;

				_lastPersonUseNonBreakingSpaceBetweenLastAndFirstName = value;

				if (CitationStyle != null)
					CitationStyle.SetDirty(true, ComponentPart);
			}
		}

		public bool LastPersonUseNonBreakingSpaceInAndBetweenFirstAndMiddleNames
		{
			get { return _lastPersonUseNonBreakingSpaceInAndBetweenFirstAndMiddleNames; }
			set
			{
				if (value == _lastPersonUseNonBreakingSpaceInAndBetweenFirstAndMiddleNames) return;

				_lastPersonUseNonBreakingSpaceInAndBetweenFirstAndMiddleNames = value;

				if (CitationStyle != null)
					CitationStyle.SetDirty(true, ComponentPart);
			}
		}

		public bool LastPersonUseNonBreakingSpaceBetweenPrefixAndName
		{
			get { return _lastPersonUseNonBreakingSpaceBetweenPrefixAndName; }
			set
			{
				if (value == _lastPersonUseNonBreakingSpaceBetweenPrefixAndName) return;

				_lastPersonUseNonBreakingSpaceBetweenPrefixAndName = value;

				if (CitationStyle != null)
					CitationStyle.SetDirty(true, ComponentPart);
			}
		}

		public bool LastPersonUseNonBreakingHyphenInFirstAndMiddleNames
		{
			get { return _lastPersonUseNonBreakingHyphenInFirstAndMiddleNames; }
			set
			{
				if (value == _lastPersonUseNonBreakingHyphenInFirstAndMiddleNames) return;

				_lastPersonUseNonBreakingHyphenInFirstAndMiddleNames = value;

				if (CitationStyle != null)
					CitationStyle.SetDirty(true, ComponentPart);
			}
		}

		/// <summary>
		/// The last-person literal defaults again match the group defaults: ", ", a space, a space
		/// and ".".
		/// </summary>
		public LiteralElement LastPersonLastNameFirstNameSeparator
		{
			get
			{
				return _lastPersonLastNameFirstNameSeparator ?? (_lastPersonLastNameFirstNameSeparator = new LiteralElement(ComponentPart, ", ") { FieldElement = this, Attribute = nameof(LastPersonLastNameFirstNameSeparator) });
			}
		}

		public LiteralElement LastPersonFirstNameLastNameSeparator
		{
			get
			{
				return _lastPersonFirstNameLastNameSeparator ?? (_lastPersonFirstNameLastNameSeparator = new LiteralElement(ComponentPart, " ") { FieldElement = this, Attribute = nameof(LastPersonFirstNameLastNameSeparator) });
			}
		}

		public LiteralElement LastPersonFirstNamesMiddleNamesSeparator
		{
			get
			{
				return _lastPersonFirstNamesMiddleNamesSeparator ?? (_lastPersonFirstNamesMiddleNamesSeparator = new LiteralElement(ComponentPart, " ") { FieldElement = this, Attribute = nameof(LastPersonFirstNamesMiddleNamesSeparator) });
			}
		}

		public LiteralElement LastPersonFirstNamesMiddleNamesAbbreviator
		{
			get
			{
				return _lastPersonFirstNamesMiddleNamesAbbreviator ?? (_lastPersonFirstNamesMiddleNamesAbbreviator = new LiteralElement(ComponentPart, ".") { FieldElement = this, Attribute = nameof(LastPersonFirstNamesMiddleNamesAbbreviator) });
			}
		}

		/// <summary>
		/// Saved as a lowercase boolean just before the separator it selects.
		/// </summary>
		public bool UseDifferentLastPersonSeparatorIfExactlyTwoPersons
		{
			get { return _useDifferentLastPersonSeparatorIfExactlyTwoPersons; }
			set
			{
				if (value == _useDifferentLastPersonSeparatorIfExactlyTwoPersons) return;

				_useDifferentLastPersonSeparatorIfExactlyTwoPersons = value;

				if (CitationStyle != null)
					CitationStyle.SetDirty(true, ComponentPart);
			}
		}

		/// <summary>
		/// Unlike the other separators, the default created here takes the previous element's font
		/// style.
		/// </summary>
		public LiteralElement LastPersonSeparatorIfExactlyTwoPersons
		{
			get
			{
				return _lastPersonSeparatorIfExactlyTwoPersons ?? (_lastPersonSeparatorIfExactlyTwoPersons = new LiteralElement(ComponentPart, "; ") { FontStyle = FontStyle.PreviousElementStyle, FieldElement = this, Attribute = nameof(LastPersonSeparatorIfExactlyTwoPersons) });
			}
		}

		#endregion Last Person

		#region Abbreviation

		/// <summary>
		/// Checked first by GetPersonsCited; with it off, the thresholds below have no effect
		/// there.
		/// </summary>
		public bool Abbreviate
		{
			get { return _abbreviate; }
			set
			{
				if (value == _abbreviate) return;

				_abbreviate = value;

				if (CitationStyle != null)
					CitationStyle.SetDirty(true, ComponentPart);
			}
		}

		/// <summary>
		/// A value of zero or below disables abbreviation in GetPersonsCited, which requires this
		/// to be positive.
		/// </summary>
		public int AbbreviateIfMoreThanPersons
		{
			get { return _abbreviateIfMoreThanPersons; }
			set
			{
				if (value == _abbreviateIfMoreThanPersons) return;

				_abbreviateIfMoreThanPersons = value;

				if (CitationStyle != null)
					CitationStyle.SetDirty(true, ComponentPart);
			}
		}

		/// <summary>
		/// Also must be positive for GetPersonsCited to abbreviate; it is the base count passed to
		/// Take.
		/// </summary>
		public int AbbreviateUpToPerson
		{
			get { return _abbreviateUpToPerson; }
			set
			{
				if (value == _abbreviateUpToPerson) return;

				_abbreviateUpToPerson = value;

				if (CitationStyle != null)
					CitationStyle.SetDirty(true, ComponentPart);
			}
		}

		/// <summary>
		/// Defaults to ", et al.". The text is created and saved even while Abbreviate is off,
		/// because Save always calls this getter.
		/// </summary>
		public LiteralElement Abbreviation
		{
			get
			{
				return _abbreviation ?? (_abbreviation = new LiteralElement(ComponentPart, ", et al.") { FieldElement = this, Attribute = nameof(Abbreviation) });
			}
		}

		public bool AddLastPersonIfAbbreviated
		{
			get { return _addLastPersonIfAbbreviated; }
			set
			{
				if (value == _addLastPersonIfAbbreviated) return;

				_addLastPersonIfAbbreviated = value;

				if (CitationStyle != null)
					CitationStyle.SetDirty(true, ComponentPart);
			}
		}

		public bool IgnoreLastPersonSeparatorIfAbbreviated
		{
			get { return _ignoreLastPersonSeparatorIfAbbreviated; }
			set
			{
				if (value == _ignoreLastPersonSeparatorIfAbbreviated) return;

				_ignoreLastPersonSeparatorIfAbbreviated = value;

				if (CitationStyle != null)
					CitationStyle.SetDirty(true, ComponentPart);
			}
		}

		#endregion Abbreviation

		#region Prefixes and Suffixes

		/// <summary>
		/// Saved as a lowercase boolean, next to the prefix font style and abbreviation list.
		/// </summary>
		public bool AbbreviateNamePrefixes
		{
			get { return _abbreviateNamePrefixes; }
			set
			{
				if (value == _abbreviateNamePrefixes) return;

				_abbreviateNamePrefixes = value;

				if (CitationStyle != null)
					CitationStyle.SetDirty(true, ComponentPart);
			}
		}

		public FontStyle NamePrefixesFontStyle
		{
			get { return _namePrefixesFontStyle; }
			set
			{
				if (value == _namePrefixesFontStyle) return;

				_namePrefixesFontStyle = value;

				if (CitationStyle != null)
					CitationStyle.SetDirty(true, ComponentPart);
			}
		}

		/// <summary>
		/// The getter returns the stored string as is, which is null until it is set or loaded.
		/// </summary>
		public string NamePrefixAbbreviations
		{
			get { return _namePrefixAbbreviations; }
			set
			{
				// The value is cleaned before the comparison, so the equality check and the stored
				// text both use the cleaned value.
				value = StringUtility.Clean(value, System.IllegalCharacters.TABS | System.IllegalCharacters.CRLF);
				// Create new key-value dictionary if changed
				if (value == _namePrefixAbbreviations) return;
				_namePrefixAbbreviations = value;
				// Dropping the cache makes NamePrefixAbbreviationDictionary parse the new string
				// on its next access.
				_namePrefixAbbreviationDictionary = null;
				if (CitationStyle != null)
					CitationStyle.SetDirty(true, ComponentPart);
			}
		}

		/// <summary>
		/// Parses the prefix list once and caches the result. A null or empty list gives an empty
		/// dictionary, which is also cached.
		/// </summary>
		internal Dictionary<string, string> NamePrefixAbbreviationDictionary
		{
			get
			{
				if (_namePrefixAbbreviationDictionary == null)
				{
					_namePrefixAbbreviationDictionary = new Dictionary<string, string>();

					if (!string.IsNullOrEmpty(_namePrefixAbbreviations))
					{
						// The string alternates key and value: "von|v.|van|v." becomes von mapped
						// to "v." and van mapped to "v.".
						var splitted = _namePrefixAbbreviations.Split('|');

						// Steps by two so that i always lands on a key.
						for (int i = 0; i < splitted.Length; i = i + 2)
						{
							// Keys are lower-cased with the current culture and trimmed, so " Von
							// " and "von" collide. Values are only trimmed.
							var key = splitted[i].ToLower().Trim();

							// The first occurrence of a key wins, and later duplicates are skipped
							// together with their values.
							if (_namePrefixAbbreviationDictionary.ContainsKey(key)) continue;

							// An odd number of parts leaves a last key with no value: "de|d.|zu"
							// maps zu to an empty string.
							if (i == splitted.Length - 1)
								_namePrefixAbbreviationDictionary.Add(key, "");
							else
								_namePrefixAbbreviationDictionary.Add(key, splitted[i + 1].Trim());
						}
					}
				}

				return _namePrefixAbbreviationDictionary;
			}
		}

		/// <summary>
		/// Saved with ToLower, next to the suffix font style and separator.
		/// </summary>
		public bool SuppressNameSuffixes
		{
			get { return _suppressNameSuffixes; }
			set
			{
				if (value == _suppressNameSuffixes) return;

				_suppressNameSuffixes = value;

				if (CitationStyle != null)
					CitationStyle.SetDirty(true, ComponentPart);
			}
		}

		public FontStyle NameSuffixesFontStyle
		{
			get { return _nameSuffixesFontStyle; }
			set
			{
				if (value == _nameSuffixesFontStyle) return;

				_nameSuffixesFontStyle = value;

				if (CitationStyle != null)
					CitationStyle.SetDirty(true, ComponentPart);
			}
		}

		/// <summary>
		/// Defaults to ", ".
		/// </summary>
		public LiteralElement NameSuffixesSeparator
		{
			get
			{
				return _nameSuffixesSeparator ?? (_nameSuffixesSeparator = new LiteralElement(ComponentPart, ", ") { FieldElement = this, Attribute = nameof(NameSuffixesSeparator) });
			}
		}

		#endregion Prefixes and Suffixes

		#region Group Prefix/Suffix

		/// <summary>
		/// All four group texts default to an empty text, and Save skips any that still have no
		/// text.
		/// </summary>
		public LiteralElement GroupPrefixSingular
		{
			get
			{
				return _groupPrefixSingular ?? (_groupPrefixSingular = new LiteralElement(ComponentPart, "") { FieldElement = this, Attribute = nameof(GroupPrefixSingular) });
			}
		}

		public LiteralElement GroupPrefixPlural
		{
			get
			{
				return _groupPrefixPlural ?? (_groupPrefixPlural = new LiteralElement(ComponentPart, "") { FieldElement = this, Attribute = nameof(GroupPrefixPlural) });
			}
		}

		public LiteralElement GroupSuffixSingular
		{
			get
			{
				return _groupSuffixSingular ?? (_groupSuffixSingular = new LiteralElement(ComponentPart, "") { FieldElement = this, Attribute = nameof(GroupSuffixSingular) });
			}
		}

		public LiteralElement GroupSuffixPlural
		{
			get
			{
				return _groupSuffixPlural ?? (_groupSuffixPlural = new LiteralElement(ComponentPart, "") { FieldElement = this, Attribute = nameof(GroupSuffixPlural) });
			}
		}

		#endregion Group Prefix/Suffix

		#region Organizations

		/// <summary>
		/// Set to NameAbbreviation before reading for files older than 3.9.1.
		/// </summary>
		public OrganizationNameOrder OrganizationNameOrder
		{
			get { return _organizationNameOrder; }
			set
			{
				if (value == _organizationNameOrder) return;

				_organizationNameOrder = value;

				if (CitationStyle != null)
					CitationStyle.SetDirty(true, ComponentPart);
			}
		}

		/// <summary>
		/// The getter's default is an empty text with no style or apply condition. Only the
		/// pre-3.9.1 branch of the XML constructor adds those.
		/// </summary>
		public LiteralElement OrganizationTextBeforeName
		{
			get
			{
				return _organizationTextBeforeName ?? (_organizationTextBeforeName = new LiteralElement(ComponentPart, "") { FieldElement = this, Attribute = nameof(OrganizationTextBeforeName) });
			}
		}

		/// <summary>
		/// Auto is the value Save leaves out of the XML.
		/// </summary>
		public TextBeforeAfterApplyCondition OrganizationTextBeforeNameApplyCondition
		{
			get { return _organizationTextBeforeNameApplyCondition; }
			set
			{
				if (value == _organizationTextBeforeNameApplyCondition) return;

				_organizationTextBeforeNameApplyCondition = value;

				if (CitationStyle != null)
					CitationStyle.SetDirty(true, ComponentPart);
			}
		}

		public FontStyle OrganizationNameFontStyle
		{
			get { return _organizationNameFontStyle; }
			set
			{
				if (value == _organizationNameFontStyle) return;

				_organizationNameFontStyle = value;

				if (CitationStyle != null)
					CitationStyle.SetDirty(true, ComponentPart);
			}
		}

		public LiteralElement OrganizationTextAfterName
		{
			get
			{
				return _organizationTextAfterName ?? (_organizationTextAfterName = new LiteralElement(ComponentPart, "") { FieldElement = this, Attribute = nameof(OrganizationTextAfterName) });
			}
		}

		public TextBeforeAfterApplyCondition OrganizationTextAfterNameApplyCondition
		{
			get { return _organizationTextAfterNameApplyCondition; }
			set
			{
				if (value == _organizationTextAfterNameApplyCondition) return;

				_organizationTextAfterNameApplyCondition = value;

				if (CitationStyle != null)
					CitationStyle.SetDirty(true, ComponentPart);
			}
		}

		/// <summary>
		/// Defaults to " (", paired with the ")" default of OrganizationTextAfterAbbreviation.
		/// </summary>
		public LiteralElement OrganizationTextBeforeAbbreviation
		{
			get
			{
				return _organizationTextBeforeAbbreviation ?? (_organizationTextBeforeAbbreviation = new LiteralElement(ComponentPart, " (") { FieldElement = this, Attribute = nameof(OrganizationTextBeforeAbbreviation) });
			}
		}

		public TextBeforeAfterApplyCondition OrganizationTextBeforeAbbreviationApplyCondition
		{
			get { return _organizationTextBeforeAbbreviationApplyCondition; }
			set
			{
				if (value == _organizationTextBeforeAbbreviationApplyCondition) return;

				_organizationTextBeforeAbbreviationApplyCondition = value;

				if (CitationStyle != null)
					CitationStyle.SetDirty(true, ComponentPart);
			}
		}

		public FontStyle OrganizationAbbreviationFontStyle
		{
			get { return _organizationAbbreviationFontStyle; }
			set
			{
				if (value == _organizationAbbreviationFontStyle) return;

				_organizationAbbreviationFontStyle = value;

				if (CitationStyle != null)
					CitationStyle.SetDirty(true, ComponentPart);
			}
		}

		/// <summary>
		/// Defaults to ")".
		/// </summary>
		public LiteralElement OrganizationTextAfterAbbreviation
		{
			get
			{
				return _organizationTextAfterAbbreviation ?? (_organizationTextAfterAbbreviation = new LiteralElement(ComponentPart, ")") { FieldElement = this, Attribute = nameof(OrganizationTextAfterAbbreviation) });
			}
		}

		public TextBeforeAfterApplyCondition OrganizationTextAfterAbbreviationApplyCondition
		{
			get { return _organizationTextAfterAbbreviationApplyCondition; }
			set
			{
				if (value == _organizationTextAfterAbbreviationApplyCondition) return;

				_organizationTextAfterAbbreviationApplyCondition = value;

				if (CitationStyle != null)
					CitationStyle.SetDirty(true, ComponentPart);
			}
		}

		#endregion Organizations

		#region Persons already cited

		/// <summary>
		/// True when either the standard outputs or the special bibliography output is present.
		/// Save requires this together with SubsequentRepetitionOutputActivated before it writes
		/// any repetition settings.
		/// </summary>
		internal bool IsSubsequentRepetitionOutputSpecified => IsSubsequentRepetitionOutputSpecifiedForStandardSituations || IsSpecialSubsequentRepetitionOutputSpecifiedForBeginningOfBibliographyEntry;

		/// <summary>
		/// Checks the ten fields directly instead of their getters, so asking creates no empty
		/// literal elements. A field counts only when it exists and its Text is non-empty.
		/// </summary>
		internal bool IsSubsequentRepetitionOutputSpecifiedForStandardSituations
		{
			get
			{
				return !(_subsequentRepetitionOutputForSingleMale == null || string.IsNullOrEmpty(_subsequentRepetitionOutputForSingleMale.Text)) ||
						!(_subsequentRepetitionOutputForSingleFemale == null || string.IsNullOrEmpty(_subsequentRepetitionOutputForSingleFemale.Text)) ||
						!(_subsequentRepetitionOutputForSingleNeuter == null || string.IsNullOrEmpty(_subsequentRepetitionOutputForSingleNeuter.Text)) ||
						!(_subsequentRepetitionOutputForTeamOfMalesOnly == null || string.IsNullOrEmpty(_subsequentRepetitionOutputForTeamOfMalesOnly.Text)) ||
						!(_subsequentRepetitionOutputForTeamOfFemalesOnly == null || string.IsNullOrEmpty(_subsequentRepetitionOutputForTeamOfFemalesOnly.Text)) ||
						!(_subsequentRepetitionOutputForTeamOfNeutersOnly == null || string.IsNullOrEmpty(_subsequentRepetitionOutputForTeamOfNeutersOnly.Text)) ||
						!(_subsequentRepetitionOutputForTeamOfMalesAndFemales == null || string.IsNullOrEmpty(_subsequentRepetitionOutputForTeamOfMalesAndFemales.Text)) ||
						!(_subsequentRepetitionOutputForTeamOfFemalesAndNeuters == null || string.IsNullOrEmpty(_subsequentRepetitionOutputForTeamOfFemalesAndNeuters.Text)) ||
						!(_subsequentRepetitionOutputForTeamOfMalesAndNeuters == null || string.IsNullOrEmpty(_subsequentRepetitionOutputForTeamOfMalesAndNeuters.Text)) ||
						!(_subsequentRepetitionOutputForTeamOfMalesFemalesAndNeuters == null || string.IsNullOrEmpty(_subsequentRepetitionOutputForTeamOfMalesFemalesAndNeuters.Text));
			}
		}

		/// <summary>
		/// True only under Special handling with an existing, non-empty omission output.
		/// </summary>
		internal bool IsSpecialSubsequentRepetitionOutputSpecifiedForBeginningOfBibliographyEntry
		{
			get
			{
				return _subsequentRepetitionInBibliographyPersonsOmissionHandling == BibliographyRepeatedPersonsOmissionHandling.Special &&
						_subsequentRepetitionInBibliographyPersonsOmissionOutput != null && !string.IsNullOrEmpty(_subsequentRepetitionInBibliographyPersonsOmissionOutput.Text);
			}
		}

		/// <summary>
		/// True only under Standard handling with at least one standard output text present.
		/// </summary>
		internal bool IsStandardSubsequentRepetitionOutputSpecifiedForBeginningOfBibliographyEntry
		{
			get
			{
				return _subsequentRepetitionInBibliographyPersonsOmissionHandling == BibliographyRepeatedPersonsOmissionHandling.Standard && IsSubsequentRepetitionOutputSpecifiedForStandardSituations;
			}
		}

		/// <summary>
		/// Save resets this to false in memory when no repetition output text exists.
		/// </summary>
		public bool SubsequentRepetitionOutputActivated
		{
			get
			{
				return _subsequentRepetitionOutputActivated;
			}
			set
			{
				if (value == _subsequentRepetitionOutputActivated) return;

				_subsequentRepetitionOutputActivated = value;

				if (CitationStyle != null)
					CitationStyle.SetDirty(true, ComponentPart);
			}
		}
		/// <summary>
		/// Each output getter defaults to an empty text, which
		/// IsSubsequentRepetitionOutputSpecifiedForStandardSituations treats as not specified.
		/// </summary>
		public LiteralElement SubsequentRepetitionOutputForSingleMale
		{
			get
			{
				return _subsequentRepetitionOutputForSingleMale ?? (_subsequentRepetitionOutputForSingleMale = new LiteralElement(ComponentPart, "") { FieldElement = this, Attribute = nameof(SubsequentRepetitionOutputForSingleMale) });
			}
		}

		public LiteralElement SubsequentRepetitionOutputForSingleFemale
		{
			get
			{
				return _subsequentRepetitionOutputForSingleFemale ?? (_subsequentRepetitionOutputForSingleFemale = new LiteralElement(ComponentPart, "") { FieldElement = this, Attribute = nameof(SubsequentRepetitionOutputForSingleFemale) });
			}
		}

		public LiteralElement SubsequentRepetitionOutputForSingleNeuter
		{
			get
			{
				return _subsequentRepetitionOutputForSingleNeuter ?? (_subsequentRepetitionOutputForSingleNeuter = new LiteralElement(ComponentPart, "") { FieldElement = this, Attribute = nameof(SubsequentRepetitionOutputForSingleNeuter) });
			}
		}

		public LiteralElement SubsequentRepetitionOutputForTeamOfMalesOnly
		{
			get
			{
				return _subsequentRepetitionOutputForTeamOfMalesOnly ?? (_subsequentRepetitionOutputForTeamOfMalesOnly = new LiteralElement(ComponentPart, "") { FieldElement = this, Attribute = nameof(SubsequentRepetitionOutputForTeamOfMalesOnly) });
			}
		}

		public LiteralElement SubsequentRepetitionOutputForTeamOfFemalesOnly
		{
			get
			{
				return _subsequentRepetitionOutputForTeamOfFemalesOnly ?? (_subsequentRepetitionOutputForTeamOfFemalesOnly = new LiteralElement(ComponentPart, "") { FieldElement = this, Attribute = nameof(SubsequentRepetitionOutputForTeamOfFemalesOnly) });
			}
		}

		public LiteralElement SubsequentRepetitionOutputForTeamOfNeutersOnly
		{
			get
			{
				return _subsequentRepetitionOutputForTeamOfNeutersOnly ?? (_subsequentRepetitionOutputForTeamOfNeutersOnly = new LiteralElement(ComponentPart, "") { FieldElement = this, Attribute = nameof(SubsequentRepetitionOutputForTeamOfNeutersOnly) });
			}
		}

		public LiteralElement SubsequentRepetitionOutputForTeamOfMalesAndFemales
		{
			get
			{
				return _subsequentRepetitionOutputForTeamOfMalesAndFemales ?? (_subsequentRepetitionOutputForTeamOfMalesAndFemales = new LiteralElement(ComponentPart, "") { FieldElement = this, Attribute = nameof(SubsequentRepetitionOutputForTeamOfMalesAndFemales) });
			}
		}

		public LiteralElement SubsequentRepetitionOutputForTeamOfFemalesAndNeuters
		{
			get
			{
				return _subsequentRepetitionOutputForTeamOfFemalesAndNeuters ?? (_subsequentRepetitionOutputForTeamOfFemalesAndNeuters = new LiteralElement(ComponentPart, "") { FieldElement = this, Attribute = nameof(SubsequentRepetitionOutputForTeamOfFemalesAndNeuters) });
			}
		}

		public LiteralElement SubsequentRepetitionOutputForTeamOfMalesAndNeuters
		{
			get
			{
				return _subsequentRepetitionOutputForTeamOfMalesAndNeuters ?? (_subsequentRepetitionOutputForTeamOfMalesAndNeuters = new LiteralElement(ComponentPart, "") { FieldElement = this, Attribute = nameof(SubsequentRepetitionOutputForTeamOfMalesAndNeuters) });
			}
		}

		public LiteralElement SubsequentRepetitionOutputForTeamOfMalesFemalesAndNeuters
		{
			get
			{
				return _subsequentRepetitionOutputForTeamOfMalesFemalesAndNeuters ?? (_subsequentRepetitionOutputForTeamOfMalesFemalesAndNeuters = new LiteralElement(ComponentPart, "") { FieldElement = this, Attribute = nameof(SubsequentRepetitionOutputForTeamOfMalesFemalesAndNeuters) });
			}
		}

		/// <summary>
		/// Both suppression flags are saved only inside the active repetition block of Save.
		/// </summary>
		public bool SubsequentRepetitionOutputSuppressGroupPrefix
		{
			get { return _subsequentRepetitionOutputSuppressGroupPrefix; }
			set
			{
				if (value == _subsequentRepetitionOutputSuppressGroupPrefix) return;

				_subsequentRepetitionOutputSuppressGroupPrefix = value;

				if (CitationStyle != null)
					CitationStyle.SetDirty(true, ComponentPart);
			}
		}

		public bool SubsequentRepetitionOutputSuppressGroupSuffix
		{
			get { return _subsequentRepetitionOutputSuppressGroupSuffix; }
			set
			{
				if (value == _subsequentRepetitionOutputSuppressGroupSuffix) return;

				_subsequentRepetitionOutputSuppressGroupSuffix = value;

				if (CitationStyle != null)
					CitationStyle.SetDirty(true, ComponentPart);
			}
		}

		/// <summary>
		/// Combines the three flags into one flags value. With options 1 and 3 set the result is
		/// Option1 | Option3; with none set it is None. Save writes this value, but the XML
		/// constructor restores the three flags from their own elements.
		/// </summary>
		public PlaceholderEntryOption SubsequentRepetitionOutputSuppressedWithFormatOptions
		{
			get
			{
				var option = PlaceholderEntryOption.None;

				if (_subsequentRepetitionOutputSuppressedWithFormatOption1)
					option |= PlaceholderEntryOption.Option1;

				if (_subsequentRepetitionOutputSuppressedWithFormatOption2)
					option |= PlaceholderEntryOption.Option2;

				if (_subsequentRepetitionOutputSuppressedWithFormatOption3)
					option |= PlaceholderEntryOption.Option3;

				return option;
			}
		}

		/// <summary>
		/// Save writes this element only when it is true, so an absent element reloads as false.
		/// Options 2 and 3 are handled the same way.
		/// </summary>
		public bool SubsequentRepetitionOutputSuppressedWithFormatOption1
		{
			get { return _subsequentRepetitionOutputSuppressedWithFormatOption1; }
			set
			{
				if (value == _subsequentRepetitionOutputSuppressedWithFormatOption1) return;

				_subsequentRepetitionOutputSuppressedWithFormatOption1 = value;

				if (CitationStyle != null)
					CitationStyle.SetDirty(true, ComponentPart);
			}
		}

		public bool SubsequentRepetitionOutputSuppressedWithFormatOption2
		{
			get { return _subsequentRepetitionOutputSuppressedWithFormatOption2; }
			set
			{
				if (value == _subsequentRepetitionOutputSuppressedWithFormatOption2) return;

				_subsequentRepetitionOutputSuppressedWithFormatOption2 = value;

				if (CitationStyle != null)
					CitationStyle.SetDirty(true, ComponentPart);
			}
		}

		public bool SubsequentRepetitionOutputSuppressedWithFormatOption3
		{
			get { return _subsequentRepetitionOutputSuppressedWithFormatOption3; }
			set
			{
				if (value == _subsequentRepetitionOutputSuppressedWithFormatOption3) return;

				_subsequentRepetitionOutputSuppressedWithFormatOption3 = value;

				if (CitationStyle != null)
					CitationStyle.SetDirty(true, ComponentPart);
			}
		}

		public bool SubsequentRepetitionOutputSuppressedInIbidemIdemSequence
		{
			get { return _subsequentRepetitionOutputSuppressedInIbidemIdemSequence; }
			set
			{
				if (value == _subsequentRepetitionOutputSuppressedInIbidemIdemSequence) return;

				_subsequentRepetitionOutputSuppressedInIbidemIdemSequence = value;

				if (CitationStyle != null)
					CitationStyle.SetDirty(true, ComponentPart);
			}
		}

		/// <summary>
		/// Defaults to true. Like the other suppression flags, it is saved only while repetition
		/// output is active.
		/// </summary>
		public bool SubsequentRepetitionOutputSuppressedInsideMultipleCitation
		{
			get { return _subsequentRepetitionOutputSuppressedInsideMultipleCitation; }
			set
			{
				if (value == _subsequentRepetitionOutputSuppressedInsideMultipleCitation) return;

				_subsequentRepetitionOutputSuppressedInsideMultipleCitation = value;

				if (CitationStyle != null)
					CitationStyle.SetDirty(true, ComponentPart);
			}
		}

		public bool SubsequentRepetitionOutputSuppressedForFirstCitationInsideMultipleCitation
		{
			get { return _subsequentRepetitionOutputSuppressedForFirstCitationInsideMultipleCitation; }
			set
			{
				if (value == _subsequentRepetitionOutputSuppressedForFirstCitationInsideMultipleCitation) return;

				_subsequentRepetitionOutputSuppressedForFirstCitationInsideMultipleCitation = value;

				if (CitationStyle != null)
					CitationStyle.SetDirty(true, ComponentPart);
			}
		}

		public bool SubsequentRepetitionOutputSuppressedForFirstCitationAfterMultipleCitation
		{
			get { return _subsequentRepetitionOutputSuppressedForFirstCitationAfterMultipleCitation; }
			set
			{
				if (value == _subsequentRepetitionOutputSuppressedForFirstCitationAfterMultipleCitation) return;

				_subsequentRepetitionOutputSuppressedForFirstCitationAfterMultipleCitation = value;

				if (CitationStyle != null)
					CitationStyle.SetDirty(true, ComponentPart);
			}
		}

		/// <summary>
		/// Defaults to false, unlike the two refinements that follow it.
		/// </summary>
		public bool SubsequentRepetitionOutputSuppressedAcrossFootnotes
		{
			get { return _subsequentRepetitionOutputSuppressedAcrossFootnotes; }
			set
			{
				if (value == _subsequentRepetitionOutputSuppressedAcrossFootnotes) return;

				_subsequentRepetitionOutputSuppressedAcrossFootnotes = value;

				if (CitationStyle != null)
					CitationStyle.SetDirty(true, ComponentPart);
			}
		}

		public bool SubsequentRepetitionOutputSuppressedAcrossFootnotesIfSeparatedByMoreThanOneIndexNo
		{
			get { return _subsequentRepetitionOutputSuppressedAcrossFootnotesIfSeparatedByMoreThanOneIndexNo; }
			set
			{
				if (value == _subsequentRepetitionOutputSuppressedAcrossFootnotesIfSeparatedByMoreThanOneIndexNo) return;

				_subsequentRepetitionOutputSuppressedAcrossFootnotesIfSeparatedByMoreThanOneIndexNo = value;

				if (CitationStyle != null)
					CitationStyle.SetDirty(true, ComponentPart);
			}
		}

		public bool SubsequentRepetitionOutputSuppressedAcrossFootnotesIfPreviousCitationNotSolitair
		{
			get { return _subsequentRepetitionOutputSuppressedAcrossFootnotesIfPreviousCitationNotSolitair; }
			set
			{
				if (value == _subsequentRepetitionOutputSuppressedAcrossFootnotesIfPreviousCitationNotSolitair) return;

				_subsequentRepetitionOutputSuppressedAcrossFootnotesIfPreviousCitationNotSolitair = value;

				if (CitationStyle != null)
					CitationStyle.SetDirty(true, ComponentPart);
			}
		}

		#endregion Persons already cited

		#region Persons already cited default output

		/// <summary>
		/// Save may rewrite Standard to None in memory when no standard output text exists.
		/// </summary>
		public BibliographyRepeatedPersonsOmissionHandling SubsequentRepetitionInBibliographyPersonsOmissionHandling
		{
			get { return _subsequentRepetitionInBibliographyPersonsOmissionHandling; }
			set
			{
				if (value == _subsequentRepetitionInBibliographyPersonsOmissionHandling) return;

				_subsequentRepetitionInBibliographyPersonsOmissionHandling = value;

				if (CitationStyle != null)
					CitationStyle.SetDirty(true, ComponentPart);
			}
		}

		/// <summary>
		/// Empty by default, which keeps
		/// IsSpecialSubsequentRepetitionOutputSpecifiedForBeginningOfBibliographyEntry false.
		/// </summary>
		public LiteralElement SubsequentRepetitionInBibliographyPersonsOmissionOutput
		{
			get
			{
				return _subsequentRepetitionInBibliographyPersonsOmissionOutput ?? (_subsequentRepetitionInBibliographyPersonsOmissionOutput = new LiteralElement(ComponentPart, "") { FieldElement = this, Attribute = nameof(SubsequentRepetitionInBibliographyPersonsOmissionOutput) });
			}
		}

		public bool SubsequentRepetitionInBibliographyLookForRepetitionOfIndividualPersons
		{
			get { return _subsequentRepetitionInBibliographyLookForRepetitionOfIndividualPersons; }
			set
			{
				if (value == _subsequentRepetitionInBibliographyLookForRepetitionOfIndividualPersons) return;

				_subsequentRepetitionInBibliographyLookForRepetitionOfIndividualPersons = value;

				if (CitationStyle != null)
					CitationStyle.SetDirty(true, ComponentPart);
			}
		}

		public bool SubsequentRepetitionInBibliographyExitLookForRepetitionIfFailedOnce
		{
			get { return _subsequentRepetitionInBibliographyExitLookForRepetitionIfFailedOnce; }
			set
			{
				if (value == _subsequentRepetitionInBibliographyExitLookForRepetitionIfFailedOnce) return;

				_subsequentRepetitionInBibliographyExitLookForRepetitionIfFailedOnce = value;

				if (CitationStyle != null)
					CitationStyle.SetDirty(true, ComponentPart);
			}
		}

		#endregion Persons already cited default output

		/// <summary>
		/// Empty by default. GetTextUnits formats an empty list only when this text is non-empty.
		/// </summary>
		public LiteralElement EmptyPersonFieldOutput
		{
			get
			{
				return _emptyPersonFieldOutput ?? (_emptyPersonFieldOutput = new LiteralElement(ComponentPart, "") { FieldElement = this, Attribute = nameof(EmptyPersonFieldOutput) });
			}
		}

		/// <summary>
		/// Creates the formatter on first access and reuses it afterwards, so this property never
		/// returns null.
		/// </summary>
		public PersonFormatter PersonFormatter
		{
			get
			{
				if (_personFormatter == null)
					_personFormatter = new PersonFormatter(this);

				return _personFormatter;
			}
		}

		#endregion Properties

		#region Methods

		/// <summary>
		/// Because the getter creates a formatter when none exists, calling this on a fresh element
		/// first builds one. The null-conditional operator therefore never skips the call.
		/// </summary>
		public void ClearEvents()
		{
			PersonFormatter?.ClearEvents();
		}

		/// <summary>
		/// Rejects a null parent with ArgumentNullException, and otherwise copies this element
		/// under the new parent through the model constructor.
		/// </summary>
		public override FieldElement Clone(ComponentPart parent)
		{
			if (parent == null) throw new ArgumentNullException(nameof(parent));

			return new PersonFieldElement(parent, this);
		}

		/// <summary>
		/// Returns an empty sequence for a missing citation or reference. An element without
		/// ComponentPart is treated as reference-scoped, and any scope other than Reference or
		/// ParentReference yields nothing.
		/// </summary>
		public IEnumerable<Person> GetPersons(Citation citation)
		{
			if (citation == null || citation.Reference == null) return Enumerable.Empty<Person>();

			var scope = ComponentPart == null ? ComponentPartScope.Reference : ComponentPart.Scope;
			switch (scope)
			{
				case ComponentPartScope.Reference:
					return GetPersons(citation.Reference);
				case ComponentPartScope.ParentReference:
					// A missing parent reference passes null to the other overload, which turns it
					// into an empty sequence.
					return GetPersons(citation.Reference.ParentReference);
				default:
					return Enumerable.Empty<Person>();
			}
		}

		/// <summary>
		/// Returns the property value unchanged when it is a non-empty person sequence. A null
		/// reference, a value of another type, or an empty list all give Enumerable.Empty.
		/// </summary>
		public IEnumerable<Person> GetPersons(Reference reference)
		{
			if (reference == null) return Enumerable.Empty<Person>();
			var persons = reference.GetValue(PropertyId) as IEnumerable<Person>;

			if (persons == null || !persons.Any()) return Enumerable.Empty<Person>();

			return persons;
		}

		/// <summary>
		/// Returns the persons a citation shows after abbreviation, widened by any persons the
		/// bibliography citation adds to make itself unique.
		/// </summary>
		public IEnumerable<Person> GetPersonsCited(Citation citation)
		{
			var persons = GetPersons(citation);
			if (persons == null || !persons.Any()) return Enumerable.Empty<Person>();

			int numberOfExtraPersonsAddedToResolveAmbiguity = 0;

			// Only when the style resolves ambiguity by adding persons is the extra count read. A
			// placeholder citation uses its corresponding bibliography citation, and any other
			// citation type adds zero.
			if (CitationStyle.AmbiguityResolving.HasFlag(AmbiguityResolving.AddPersonsUntilCitationIsUnique))
			{
				var bibCitation = citation as BibliographyCitation;
				var phCitation = citation as PlaceholderCitation;
				if (bibCitation == null && phCitation != null)
					bibCitation = phCitation.CorrespondingBibliographyCitation;

				// When neither cast yields a bibliography citation, the null falls through ?? to
				// zero extra persons.
				numberOfExtraPersonsAddedToResolveAmbiguity = bibCitation?.NumberOfPersonsToAddToResolveAmbiguity ?? 0;
			}

			//Abbreviieren
			if (Abbreviate)
			{
				// Example: with 5 persons, threshold 3, keep 1 and 2 extra persons, the result is
				// Take(3). With exactly 3 persons the whole list comes back, because 3 is not
				// greater than 3.
				if (AbbreviateIfMoreThanPersons > 0 && AbbreviateUpToPerson > 0 && persons.Count() > AbbreviateIfMoreThanPersons)
				{
					return persons.Take(AbbreviateUpToPerson + numberOfExtraPersonsAddedToResolveAmbiguity);
				}
			}

			return persons;
		}

		/// <summary>
		/// Builds the text units for a citation by resolving the person list and passing it to
		/// PersonFormatter.Format, storing the result in CachedTextUnits. Each early exit sets
		/// CachedTextUnits to null and returns null.
		/// </summary>
		public override TextUnitCollection GetTextUnits(Citation citation, Template template)
		{
			// Checked before anything else, so a suppressed element clears CachedTextUnits even
			// when the citation or template is missing.
			if (SuppressOutput)
			{
				CachedTextUnits = null;

				return null;
			}

			if (template == null || citation == null || citation.Reference == null)
			{
				CachedTextUnits = null;

				return null;
			}

			var phCitation = citation as PlaceholderCitation;

			if (phCitation != null)
			{
				// A year-only placeholder drops person output when the template has a structural
				// date field but lacks the year-only condition.
				if (phCitation.YearOnly && template.StructuralDateTimeFieldElement != null && !CitationsUtility.ContainsCondition(template, BuiltInTemplateCondition.PlaceholderCitationFormatYearOnly))
				{
					CachedTextUnits = null;

					return null;
				}

				// A person-only placeholder keeps output only for the person properties listed
				// below, unless the template has its own person-only condition.
				if (phCitation.PersonOnly && !CitationsUtility.ContainsCondition(template, BuiltInTemplateCondition.PlaceholderCitationFormatPersonOnly))
				{
					switch (PropertyId)
					{
						case ReferencePropertyId.Authors:
						case ReferencePropertyId.AuthorsOrEditorsOrOrganizations:
						case ReferencePropertyId.Collaborators:
						case ReferencePropertyId.Editors:
						case ReferencePropertyId.Organizations:
						case ReferencePropertyId.OthersInvolved:
							break;

						default:
							CachedTextUnits = null;
							return null;
					}
				}
			}

			// Debug.Assert runs only in debug builds, and release builds continue with whatever
			// PropertyId holds.
			Debug.Assert(PropertyId != ReferencePropertyId.None, "PropertyId could be invalid: " + PropertyId.ToString());

			Reference reference = citation.Reference;

			// Parent-reference scope switches to the parent reference, which may be null and is
			// checked next.
			if (ComponentPart != null && ComponentPart.Scope == ComponentPartScope.ParentReference)
				reference = citation.Reference.ParentReference;

			if (reference == null)
			{
				CachedTextUnits = null;
				return null;
			}


			// The value must be an IList of persons. Any other type, or null, ends here with
			// CachedTextUnits cleared.
			IList<Person> persons = reference.GetValue(PropertyId) as IList<Person>;
			if (persons == null) return CachedTextUnits = null;

			// The formatter receives a new list, so changes it makes to that list do not reach the
			// reference's own collection.
			persons = new List<Person>(persons);
			if (!persons.Any())
			{
				// With no persons, a required field calls HandleMissingRequiredField and does not
				// assign CachedTextUnits. Otherwise the empty list is formatted only if
				// EmptyPersonFieldOutput has text.
				if (Required)
					HandleMissingRequiredField(citation);
				else if (!string.IsNullOrEmpty(EmptyPersonFieldOutput.Text))
					CachedTextUnits = PersonFormatter.Format(persons, citation, template);
				else
					CachedTextUnits = null;
			}
			else
				CachedTextUnits = PersonFormatter.Format(persons, citation, template);

			// Returns whatever CachedTextUnits now holds, including a value left in place on the
			// required-field path.
			return CachedTextUnits;
		}

		/// <summary>
		/// Formats the single person at index with a sort option and keeps only FieldTextUnit
		/// entries, giving the sortable text for that one person.
		/// </summary>
		public TextUnitCollection GetTextUnitsForSorting(Citation citation, Template template, int index, PersonTextFormatterBibliographySortOption sortOption)
		{
			// The value is cast directly, so a value that is not a person list throws
			// InvalidCastException rather than returning null.
			var persons = (IList<Person>)citation.Reference.GetValue(PropertyId);
			if (persons == null) return null;

			// An index past the end of the list gives null through ElementAtOrDefault, and the
			// method returns null.
			var person = persons.ElementAtOrDefault(index);
			if (person == null) return null;

			persons = new List<Person> { person };

			var textUnits = PersonFormatter.Format(persons, citation, template, sortOption);
			var result = new TextUnitCollection();

			foreach (var tu in textUnits)
			{
				// Compares the exact runtime type, so subclasses of FieldTextUnit are dropped
				// along with every other unit type.
				if (tu.GetType() == typeof(FieldTextUnit)) result.Add(tu);
			}

			return result;
		}

		/// <summary>
		/// An iterator: nothing runs until the caller enumerates the result. Each check below
		/// either ends the sequence or decides how the persons are reported.
		/// </summary>
		public IEnumerable<CitedPerson> GetCitedPersons(Citation citation, Template template)
		{
			if (citation == null || citation.Reference == null || template == null) yield break;
			
			var persons = (IList<Person>)citation.Reference.GetValue(PropertyId);
			if (persons == null) yield break;
			if (!persons.Any()) yield break;

			// With output suppressed, every person is still reported, each flagged false.
			if (SuppressOutput)
			{
				foreach (var person in persons)
				{
					yield return new CitedPerson(person, citation, this, false);
				}
			}
			else
			{
				var phCitation = citation as PlaceholderCitation;
				if (phCitation != null)
				{
					// A year-only placeholder with a structural date field reports every person
					// flagged false and then ends.
					if (phCitation.YearOnly && template.StructuralDateTimeFieldElement != null)
					{
						foreach (var person in persons)
						{
							yield return new CitedPerson(person, citation, this, false);
						}

						yield break;
					}

					// A person-only placeholder reports nothing at all for series title editors.
					if (phCitation.PersonOnly && PropertyId == ReferencePropertyId.SeriesTitleEditors)
					{
						yield break;
					}
				}

				// In all other cases the formatter decides which persons count as cited.
				foreach (var citedPerson in PersonFormatter.GetCitedPersons(persons, citation, this, template))
				{
					yield return citedPerson;
				}
			}
		}

		#region Save

		/// <summary>
		/// Writes one Element node with this class's name as its type, then the base settings, then
		/// every setting under its property name. Literal elements are written through their
		/// getters, so defaults are created and written even if never touched.
		/// </summary>
		internal override void Save(XmlWriterSafe w)
		{
			#region Save Properties

			w.WriteStartElement("Element");
			w.WriteAttributeString("type", GetType().Name);

			// The base settings are written inside the same Element node, before this class's own
			// children.
			base.Save(w);

			#region PersonFormatterBibliographySortOptions

			// Uses the invariant culture so that the reader's integer parsing accepts the text on
			// any system.
			w.WriteElementString(nameof(FirstGroupLength), FirstGroupLength.ToString(CultureInfo.InvariantCulture));
			w.WriteElementString(nameof(FirstGroupPersonNameOrder), FirstGroupPersonNameOrder.ToString());
			CitationStyle.SaveFontStyle(w, FirstGroupLastNameFontStyle, nameof(FirstGroupLastNameFontStyle));
			w.WriteElementString(nameof(FirstGroupFirstNameFormat), FirstGroupFirstNameFormat.ToString());
			w.WriteElementString(nameof(FirstGroupMiddleNameFormat), FirstGroupMiddleNameFormat.ToString());
			w.WriteElementString(nameof(FirstGroupMiddleNameUsage), FirstGroupMiddleNameUsage.ToString());
			CitationStyle.SaveFontStyle(w, FirstGroupFirstAndMiddleNameFontStyle, nameof(FirstGroupFirstAndMiddleNameFontStyle));

			#endregion PersonFormatterBibliographySortOptions

			// These two separators always exist after this call, because their getters create
			// them.
			FirstGroupPersonSeparator.Save(w, nameof(FirstGroupPersonSeparator));
			FirstGroupLastPersonSeparator.Save(w, nameof(FirstGroupLastPersonSeparator));

			// Booleans are lower-cased to match what ReadElementContentAsBoolean accepts.
			w.WriteElementString(nameof(FirstGroupUseNonBreakingSpaceBetweenLastAndFirstName), FirstGroupUseNonBreakingSpaceBetweenLastAndFirstName.ToString().ToLowerInvariant());
			w.WriteElementString(nameof(FirstGroupUseNonBreakingSpaceInAndBetweenFirstAndMiddleNames), FirstGroupUseNonBreakingSpaceInAndBetweenFirstAndMiddleNames.ToString().ToLowerInvariant());
			w.WriteElementString(nameof(FirstGroupUseNonBreakingSpaceBetweenPrefixAndName), FirstGroupUseNonBreakingSpaceBetweenPrefixAndName.ToString().ToLowerInvariant());
			w.WriteElementString(nameof(FirstGroupUseNonBreakingHyphenInFirstAndMiddleNames), FirstGroupUseNonBreakingHyphenInFirstAndMiddleNames.ToString().ToLowerInvariant());

			FirstGroupLastNameFirstNameSeparator.Save(w, nameof(FirstGroupLastNameFirstNameSeparator));
			FirstGroupFirstNameLastNameSeparator.Save(w, nameof(FirstGroupFirstNameLastNameSeparator));
			FirstGroupFirstNamesMiddleNamesSeparator.Save(w, nameof(FirstGroupFirstNamesMiddleNamesSeparator));
			FirstGroupFirstNamesMiddleNamesAbbreviator.Save(w, nameof(FirstGroupFirstNamesMiddleNamesAbbreviator));

			#region PersonFormatterBibliographySortOptions

			w.WriteElementString(nameof(SecondGroupPersonNameOrder), SecondGroupPersonNameOrder.ToString());
			CitationStyle.SaveFontStyle(w, SecondGroupLastNameFontStyle, nameof(SecondGroupLastNameFontStyle));
			w.WriteElementString(nameof(SecondGroupFirstNameFormat), SecondGroupFirstNameFormat.ToString());
			w.WriteElementString(nameof(SecondGroupMiddleNameFormat), SecondGroupMiddleNameFormat.ToString());
			w.WriteElementString(nameof(SecondGroupMiddleNameUsage), SecondGroupMiddleNameUsage.ToString());
			CitationStyle.SaveFontStyle(w, SecondGroupFirstAndMiddleNameFontStyle, nameof(SecondGroupFirstAndMiddleNameFontStyle));

			#endregion PersonFormatterBibliographySortOptions

			// Written between the two groups' format values and the second group's own separators.
			FirstGroupToSecondGroupSeparator.Save(w, nameof(FirstGroupToSecondGroupSeparator));

			SecondGroupPersonSeparator.Save(w, nameof(SecondGroupPersonSeparator));
			SecondGroupLastPersonSeparator.Save(w, nameof(SecondGroupLastPersonSeparator));

			w.WriteElementString(nameof(SecondGroupUseNonBreakingSpaceBetweenLastAndFirstName), SecondGroupUseNonBreakingSpaceBetweenLastAndFirstName.ToString().ToLowerInvariant());
			w.WriteElementString(nameof(SecondGroupUseNonBreakingSpaceInAndBetweenFirstAndMiddleNames), SecondGroupUseNonBreakingSpaceInAndBetweenFirstAndMiddleNames.ToString().ToLowerInvariant());
			w.WriteElementString(nameof(SecondGroupUseNonBreakingSpaceBetweenPrefixAndName), SecondGroupUseNonBreakingSpaceBetweenPrefixAndName.ToString().ToLowerInvariant());
			w.WriteElementString(nameof(SecondGroupUseNonBreakingHyphenInFirstAndMiddleNames), SecondGroupUseNonBreakingHyphenInFirstAndMiddleNames.ToString().ToLowerInvariant());

			SecondGroupLastNameFirstNameSeparator.Save(w, nameof(SecondGroupLastNameFirstNameSeparator));
			SecondGroupFirstNameLastNameSeparator.Save(w, nameof(SecondGroupFirstNameLastNameSeparator));
			SecondGroupFirstNamesMiddleNamesSeparator.Save(w, nameof(SecondGroupFirstNamesMiddleNamesSeparator));
			SecondGroupFirstNamesMiddleNamesAbbreviator.Save(w, nameof(SecondGroupFirstNamesMiddleNamesAbbreviator));

			w.WriteElementString(nameof(UseDifferentFormatForLastPerson), UseDifferentFormatForLastPerson.ToString().ToLowerInvariant());
			w.WriteElementString(nameof(LastPersonPersonNameOrder), LastPersonPersonNameOrder.ToString());
			CitationStyle.SaveFontStyle(w, LastPersonLastNameFontStyle, nameof(LastPersonLastNameFontStyle));
			w.WriteElementString(nameof(LastPersonFirstNameFormat), LastPersonFirstNameFormat.ToString());
			w.WriteElementString(nameof(LastPersonMiddleNameFormat), LastPersonMiddleNameFormat.ToString());
			w.WriteElementString(nameof(LastPersonMiddleNameUsage), LastPersonMiddleNameUsage.ToString());
			CitationStyle.SaveFontStyle(w, LastPersonFirstAndMiddleNameFontStyle, nameof(LastPersonFirstAndMiddleNameFontStyle));

			w.WriteElementString(nameof(LastPersonUseNonBreakingSpaceBetweenLastAndFirstName), LastPersonUseNonBreakingSpaceBetweenLastAndFirstName.ToString().ToLowerInvariant());
			w.WriteElementString(nameof(LastPersonUseNonBreakingSpaceInAndBetweenFirstAndMiddleNames), LastPersonUseNonBreakingSpaceInAndBetweenFirstAndMiddleNames.ToString().ToLowerInvariant());
			w.WriteElementString(nameof(LastPersonUseNonBreakingSpaceBetweenPrefixAndName), LastPersonUseNonBreakingSpaceBetweenPrefixAndName.ToString().ToLowerInvariant());
			w.WriteElementString(nameof(LastPersonUseNonBreakingHyphenInFirstAndMiddleNames), LastPersonUseNonBreakingHyphenInFirstAndMiddleNames.ToString().ToLowerInvariant());

			LastPersonLastNameFirstNameSeparator.Save(w, nameof(LastPersonLastNameFirstNameSeparator));
			LastPersonFirstNameLastNameSeparator.Save(w, nameof(LastPersonFirstNameLastNameSeparator));
			LastPersonFirstNamesMiddleNamesSeparator.Save(w, nameof(LastPersonFirstNamesMiddleNamesSeparator));
			LastPersonFirstNamesMiddleNamesAbbreviator.Save(w, nameof(LastPersonFirstNamesMiddleNamesAbbreviator));

			w.WriteElementString(nameof(UseDifferentLastPersonSeparatorIfExactlyTwoPersons), UseDifferentLastPersonSeparatorIfExactlyTwoPersons.ToString().ToLowerInvariant());
			// Always written, even when the flag above is false.
			LastPersonSeparatorIfExactlyTwoPersons.Save(w, nameof(LastPersonSeparatorIfExactlyTwoPersons));

			#region Abbreviation

			w.WriteElementString(nameof(Abbreviate), Abbreviate.ToString().ToLowerInvariant());
			// A -1 threshold is replaced in the field itself by 3 before writing, so saving also
			// changes the in-memory value. The next check does the same for AbbreviateUpToPerson,
			// using 1.
			if (AbbreviateIfMoreThanPersons == -1) _abbreviateIfMoreThanPersons = 3;
			w.WriteElementString(nameof(AbbreviateIfMoreThanPersons), AbbreviateIfMoreThanPersons.ToString(CultureInfo.InvariantCulture));
			if (AbbreviateUpToPerson == -1) _abbreviateUpToPerson = 1;
			w.WriteElementString(nameof(AbbreviateUpToPerson), AbbreviateUpToPerson.ToString(CultureInfo.InvariantCulture));

			// Always written through the getter, so the ", et al." default reaches the file even
			// when Abbreviate is off.
			Abbreviation.Save(w, nameof(Abbreviation));

			w.WriteElementString(nameof(AddLastPersonIfAbbreviated), AddLastPersonIfAbbreviated.ToString().ToLowerInvariant());
			w.WriteElementString(nameof(IgnoreLastPersonSeparatorIfAbbreviated), IgnoreLastPersonSeparatorIfAbbreviated.ToString().ToLowerInvariant());

			#endregion Abbreviation

			w.WriteElementString(nameof(AbbreviateNamePrefixes), AbbreviateNamePrefixes.ToString().ToLowerInvariant());
			CitationStyle.SaveFontStyle(w, NamePrefixesFontStyle, nameof(NamePrefixesFontStyle));
			w.WriteElementString(nameof(NamePrefixAbbreviations), NamePrefixAbbreviations);

			w.WriteElementString(nameof(SuppressNameSuffixes), SuppressNameSuffixes.ToString().ToLower());
			CitationStyle.SaveFontStyle(w, NameSuffixesFontStyle, nameof(NameSuffixesFontStyle));

			NameSuffixesSeparator.Save(w, nameof(NameSuffixesSeparator));

			#region Group Prefix and Suffix

			// The field is checked first so the getter does not create an empty element only to
			// skip it.
			if (_groupPrefixSingular != null && !string.IsNullOrEmpty(GroupPrefixSingular.Text))
				GroupPrefixSingular.Save(w, nameof(GroupPrefixSingular));

			if (_groupPrefixPlural != null && !string.IsNullOrEmpty(GroupPrefixPlural.Text))
				GroupPrefixPlural.Save(w, nameof(GroupPrefixPlural));

			if (_groupSuffixSingular != null && !string.IsNullOrEmpty(GroupSuffixSingular.Text))
				GroupSuffixSingular.Save(w, nameof(GroupSuffixSingular));

			if (_groupSuffixPlural != null && !string.IsNullOrEmpty(GroupSuffixPlural.Text))
				GroupSuffixPlural.Save(w, nameof(GroupSuffixPlural));

			#endregion Group Prefix and Suffix

			#region Organization

			// The name order is always written, whereas the apply conditions that follow are
			// written only when not Auto.
			w.WriteElementString(nameof(OrganizationNameOrder), OrganizationNameOrder.ToString());

			OrganizationTextBeforeName.Save(w, nameof(OrganizationTextBeforeName));
			// Auto is the value left out. On load, a missing element leaves the field at its enum
			// default.
			if (OrganizationTextBeforeNameApplyCondition != TextBeforeAfterApplyCondition.Auto)
				w.WriteElementString(nameof(OrganizationTextBeforeNameApplyCondition), OrganizationTextBeforeNameApplyCondition.ToString());

			CitationStyle.SaveFontStyle(w, OrganizationNameFontStyle, nameof(OrganizationNameFontStyle));

			OrganizationTextAfterName.Save(w, nameof(OrganizationTextAfterName));

			if (OrganizationTextAfterNameApplyCondition != TextBeforeAfterApplyCondition.Auto)
				w.WriteElementString(nameof(OrganizationTextAfterNameApplyCondition), OrganizationTextAfterNameApplyCondition.ToString());

			OrganizationTextBeforeAbbreviation.Save(w, nameof(OrganizationTextBeforeAbbreviation));

			if (OrganizationTextBeforeAbbreviationApplyCondition != TextBeforeAfterApplyCondition.Auto)
				w.WriteElementString(nameof(OrganizationTextBeforeAbbreviationApplyCondition), OrganizationTextBeforeAbbreviationApplyCondition.ToString());

			CitationStyle.SaveFontStyle(w, OrganizationAbbreviationFontStyle, nameof(OrganizationAbbreviationFontStyle));

			OrganizationTextAfterAbbreviation.Save(w, nameof(OrganizationTextAfterAbbreviation));

			if (OrganizationTextAfterAbbreviationApplyCondition != TextBeforeAfterApplyCondition.Auto)
				w.WriteElementString(nameof(OrganizationTextAfterAbbreviationApplyCondition), OrganizationTextAfterAbbreviationApplyCondition.ToString());
			#endregion Organization

			#region Subsequent repetition

			// Repetition settings are written only when the feature is on and some output text
			// exists. Otherwise the else branch turns the flag off in memory and writes just that
			// false value.
			if (SubsequentRepetitionOutputActivated && IsSubsequentRepetitionOutputSpecified)
			{
				w.WriteElementString(nameof(SubsequentRepetitionOutputActivated), SubsequentRepetitionOutputActivated.ToString().ToLower());

				// Each output is written only if it exists with non-empty text, matching the check
				// in IsSubsequentRepetitionOutputSpecifiedForStandardSituations.
				if (_subsequentRepetitionOutputForSingleMale != null && !string.IsNullOrEmpty(_subsequentRepetitionOutputForSingleMale.Text))
					SubsequentRepetitionOutputForSingleMale.Save(w, nameof(SubsequentRepetitionOutputForSingleMale));

				if (_subsequentRepetitionOutputForSingleFemale != null && !string.IsNullOrEmpty(_subsequentRepetitionOutputForSingleFemale.Text))
					SubsequentRepetitionOutputForSingleFemale.Save(w, nameof(SubsequentRepetitionOutputForSingleFemale));

				if (_subsequentRepetitionOutputForSingleNeuter != null && !string.IsNullOrEmpty(_subsequentRepetitionOutputForSingleNeuter.Text))
					SubsequentRepetitionOutputForSingleNeuter.Save(w, nameof(SubsequentRepetitionOutputForSingleNeuter));

				if (_subsequentRepetitionOutputForTeamOfMalesOnly != null && !string.IsNullOrEmpty(_subsequentRepetitionOutputForTeamOfMalesOnly.Text))
					SubsequentRepetitionOutputForTeamOfMalesOnly.Save(w, nameof(SubsequentRepetitionOutputForTeamOfMalesOnly));

				if (_subsequentRepetitionOutputForTeamOfFemalesOnly != null && !string.IsNullOrEmpty(_subsequentRepetitionOutputForTeamOfFemalesOnly.Text))
					SubsequentRepetitionOutputForTeamOfFemalesOnly.Save(w, nameof(SubsequentRepetitionOutputForTeamOfFemalesOnly));

				if (_subsequentRepetitionOutputForTeamOfNeutersOnly != null && !string.IsNullOrEmpty(_subsequentRepetitionOutputForTeamOfNeutersOnly.Text))
					SubsequentRepetitionOutputForTeamOfNeutersOnly.Save(w, nameof(SubsequentRepetitionOutputForTeamOfNeutersOnly));

				if (_subsequentRepetitionOutputForTeamOfMalesAndFemales != null && !string.IsNullOrEmpty(_subsequentRepetitionOutputForTeamOfMalesAndFemales.Text))
					SubsequentRepetitionOutputForTeamOfMalesAndFemales.Save(w, nameof(SubsequentRepetitionOutputForTeamOfMalesAndFemales));

				if (_subsequentRepetitionOutputForTeamOfFemalesAndNeuters != null && !string.IsNullOrEmpty(_subsequentRepetitionOutputForTeamOfFemalesAndNeuters.Text))
					SubsequentRepetitionOutputForTeamOfFemalesAndNeuters.Save(w, nameof(SubsequentRepetitionOutputForTeamOfFemalesAndNeuters));

				if (_subsequentRepetitionOutputForTeamOfMalesAndNeuters != null && !string.IsNullOrEmpty(_subsequentRepetitionOutputForTeamOfMalesAndNeuters.Text))
					SubsequentRepetitionOutputForTeamOfMalesAndNeuters.Save(w, nameof(SubsequentRepetitionOutputForTeamOfMalesAndNeuters));

				if (_subsequentRepetitionOutputForTeamOfMalesFemalesAndNeuters != null && !string.IsNullOrEmpty(_subsequentRepetitionOutputForTeamOfMalesFemalesAndNeuters.Text))
					SubsequentRepetitionOutputForTeamOfMalesFemalesAndNeuters.Save(w, nameof(SubsequentRepetitionOutputForTeamOfMalesFemalesAndNeuters));

				// The multiple-citation, ibidem and footnote flags are always written inside this
				// block, including their true defaults.
				w.WriteElementString(nameof(SubsequentRepetitionOutputSuppressedInsideMultipleCitation), SubsequentRepetitionOutputSuppressedInsideMultipleCitation.ToString().ToLowerInvariant());
				w.WriteElementString(nameof(SubsequentRepetitionOutputSuppressedForFirstCitationInsideMultipleCitation), SubsequentRepetitionOutputSuppressedForFirstCitationInsideMultipleCitation.ToString().ToLowerInvariant());
				w.WriteElementString(nameof(SubsequentRepetitionOutputSuppressedForFirstCitationAfterMultipleCitation), SubsequentRepetitionOutputSuppressedForFirstCitationAfterMultipleCitation.ToString().ToLowerInvariant());
				w.WriteElementString(nameof(SubsequentRepetitionOutputSuppressedInIbidemIdemSequence), SubsequentRepetitionOutputSuppressedInIbidemIdemSequence.ToString().ToLowerInvariant());

				w.WriteElementString(nameof(SubsequentRepetitionOutputSuppressedAcrossFootnotes), SubsequentRepetitionOutputSuppressedAcrossFootnotes.ToString().ToLowerInvariant());
				w.WriteElementString(nameof(SubsequentRepetitionOutputSuppressedAcrossFootnotesIfSeparatedByMoreThanOneIndexNo), SubsequentRepetitionOutputSuppressedAcrossFootnotesIfSeparatedByMoreThanOneIndexNo.ToString().ToLowerInvariant());
				w.WriteElementString(nameof(SubsequentRepetitionOutputSuppressedAcrossFootnotesIfPreviousCitationNotSolitair), SubsequentRepetitionOutputSuppressedAcrossFootnotesIfPreviousCitationNotSolitair.ToString().ToLowerInvariant());

				// Writes the combined value of the three options, followed by an element for each
				// option that is true.
				w.WriteElementString(nameof(SubsequentRepetitionOutputSuppressedWithFormatOptions), SubsequentRepetitionOutputSuppressedWithFormatOptions.ToString());

				if (SubsequentRepetitionOutputSuppressedWithFormatOption1)
					w.WriteElementString(nameof(SubsequentRepetitionOutputSuppressedWithFormatOption1), SubsequentRepetitionOutputSuppressedWithFormatOption1.ToString().ToLowerInvariant());

				if (SubsequentRepetitionOutputSuppressedWithFormatOption2)
					w.WriteElementString(nameof(SubsequentRepetitionOutputSuppressedWithFormatOption2), SubsequentRepetitionOutputSuppressedWithFormatOption2.ToString().ToLowerInvariant());

				if (SubsequentRepetitionOutputSuppressedWithFormatOption3)
					w.WriteElementString(nameof(SubsequentRepetitionOutputSuppressedWithFormatOption3), SubsequentRepetitionOutputSuppressedWithFormatOption3.ToString().ToLowerInvariant());

				// The group suppression flags are written under their current names, not the
				// alternate names the reader also accepts.
				w.WriteElementString(nameof(SubsequentRepetitionOutputSuppressGroupPrefix), SubsequentRepetitionOutputSuppressGroupPrefix.ToString().ToLowerInvariant());

				w.WriteElementString(nameof(SubsequentRepetitionOutputSuppressGroupSuffix), SubsequentRepetitionOutputSuppressGroupSuffix.ToString().ToLowerInvariant());

				// Special handling with text writes the full bibliography block: the mode, the
				// output text and both lookup flags.
				if (_subsequentRepetitionInBibliographyPersonsOmissionHandling == BibliographyRepeatedPersonsOmissionHandling.Special && IsSpecialSubsequentRepetitionOutputSpecifiedForBeginningOfBibliographyEntry)
				{
					w.WriteElementString(nameof(SubsequentRepetitionInBibliographyPersonsOmissionHandling), SubsequentRepetitionInBibliographyPersonsOmissionHandling.ToString());
					SubsequentRepetitionInBibliographyPersonsOmissionOutput.Save(w, nameof(SubsequentRepetitionInBibliographyPersonsOmissionOutput));
					w.WriteElementString(nameof(SubsequentRepetitionInBibliographyLookForRepetitionOfIndividualPersons), SubsequentRepetitionInBibliographyLookForRepetitionOfIndividualPersons.ToString().ToLowerInvariant());
					w.WriteElementString(nameof(SubsequentRepetitionInBibliographyExitLookForRepetitionIfFailedOnce), SubsequentRepetitionInBibliographyExitLookForRepetitionIfFailedOnce.ToString().ToLowerInvariant());
				}
				else if (_subsequentRepetitionInBibliographyPersonsOmissionHandling == BibliographyRepeatedPersonsOmissionHandling.Standard && !IsSubsequentRepetitionOutputSpecifiedForStandardSituations)
				{
					// Standard handling without any standard output text is changed to None in
					// memory before it is written.
					_subsequentRepetitionInBibliographyPersonsOmissionHandling = BibliographyRepeatedPersonsOmissionHandling.None;
					w.WriteElementString(nameof(SubsequentRepetitionInBibliographyPersonsOmissionHandling), SubsequentRepetitionInBibliographyPersonsOmissionHandling.ToString());
				}
				else
					w.WriteElementString(nameof(SubsequentRepetitionInBibliographyPersonsOmissionHandling), SubsequentRepetitionInBibliographyPersonsOmissionHandling.ToString());
			}
			else
			{
				// Repetition output that is off, or has no text, is stored as false. After a
				// reload, the other repetition settings therefore come back at their defaults.
				_subsequentRepetitionOutputActivated = false;
				w.WriteElementString(nameof(SubsequentRepetitionOutputActivated), SubsequentRepetitionOutputActivated.ToString().ToLowerInvariant());
			}

			#endregion Subsequent repetition

			// The empty-list output is saved only when it exists with text.
			if (_emptyPersonFieldOutput != null && !string.IsNullOrEmpty(EmptyPersonFieldOutput.Text))
				EmptyPersonFieldOutput.Save(w, nameof(EmptyPersonFieldOutput));

			// Closes the Element node opened at the start of Save.
			w.WriteEndElement();

			#endregion Save Properties
		}

		#endregion Save

		#region SetComponent, in which the FieldElement is used

		/// <summary>
		/// Moves every literal element that already exists to the new component part, then lets the
		/// base class update itself. Literals not yet created are skipped, because their getters
		/// will create them with the ComponentPart in effect at that time.
		/// </summary>
		internal override void SetComponentPart(ComponentPart componentPart)
		{
			if (_firstGroupPersonSeparator != null) _firstGroupPersonSeparator.SetComponentPart(componentPart);
			if (_firstGroupLastPersonSeparator != null) _firstGroupLastPersonSeparator.SetComponentPart(componentPart);
			if (_firstGroupLastNameFirstNameSeparator != null) _firstGroupLastNameFirstNameSeparator.SetComponentPart(componentPart);
			if (_firstGroupFirstNameLastNameSeparator != null) _firstGroupFirstNameLastNameSeparator.SetComponentPart(componentPart);
			if (_firstGroupFirstNamesMiddleNamesSeparator != null) _firstGroupFirstNamesMiddleNamesSeparator.SetComponentPart(componentPart);
			if (_firstGroupFirstNamesMiddleNamesAbbreviator != null) _firstGroupFirstNamesMiddleNamesAbbreviator.SetComponentPart(componentPart);

			// The shared separator between the groups moves along with the group literals.
			if (_firstGroupToSecondGroupSeparator != null) _firstGroupToSecondGroupSeparator.SetComponentPart(componentPart);

			if (_secondGroupPersonSeparator != null) _secondGroupPersonSeparator.SetComponentPart(componentPart);
			if (_secondGroupLastPersonSeparator != null) _secondGroupLastPersonSeparator.SetComponentPart(componentPart);
			if (_secondGroupLastNameFirstNameSeparator != null) _secondGroupLastNameFirstNameSeparator.SetComponentPart(componentPart);
			if (_secondGroupFirstNameLastNameSeparator != null) _secondGroupFirstNameLastNameSeparator.SetComponentPart(componentPart);
			if (_secondGroupFirstNamesMiddleNamesSeparator != null) _secondGroupFirstNamesMiddleNamesSeparator.SetComponentPart(componentPart);
			if (_secondGroupFirstNamesMiddleNamesAbbreviator != null) _secondGroupFirstNamesMiddleNamesAbbreviator.SetComponentPart(componentPart);

			if (_lastPersonLastNameFirstNameSeparator != null) _lastPersonLastNameFirstNameSeparator.SetComponentPart(componentPart);
			if (_lastPersonFirstNameLastNameSeparator != null) _lastPersonFirstNameLastNameSeparator.SetComponentPart(componentPart);
			if (_lastPersonFirstNamesMiddleNamesSeparator != null) _lastPersonFirstNamesMiddleNamesSeparator.SetComponentPart(componentPart);
			if (_lastPersonFirstNamesMiddleNamesAbbreviator != null) _lastPersonFirstNamesMiddleNamesAbbreviator.SetComponentPart(componentPart);

			// The exactly-two-persons separator, the abbreviation text and the suffix separator
			// follow the same null check.
			if (_lastPersonSeparatorIfExactlyTwoPersons != null) _lastPersonSeparatorIfExactlyTwoPersons.SetComponentPart(componentPart);

			if (_abbreviation != null) _abbreviation.SetComponentPart(componentPart);

			if (_nameSuffixesSeparator != null) _nameSuffixesSeparator.SetComponentPart(componentPart);

			#region Group Prefix and Suffix

			if (_groupPrefixSingular != null) _groupPrefixSingular.SetComponentPart(componentPart);
			if (_groupPrefixPlural != null) _groupPrefixPlural.SetComponentPart(componentPart);
			if (_groupSuffixSingular != null) _groupSuffixSingular.SetComponentPart(componentPart);
			if (_groupSuffixPlural != null) _groupSuffixPlural.SetComponentPart(componentPart);

			#endregion Group Prefix and Suffix

			// Organization texts move only if they were created by a getter, the reader or the
			// pre-3.9.1 defaults.
			if (_organizationTextBeforeName != null) _organizationTextBeforeName.SetComponentPart(componentPart);
			if (_organizationTextAfterName != null) _organizationTextAfterName.SetComponentPart(componentPart);
			if (_organizationTextBeforeAbbreviation != null) _organizationTextBeforeAbbreviation.SetComponentPart(componentPart);
			if (_organizationTextAfterAbbreviation != null) _organizationTextAfterAbbreviation.SetComponentPart(componentPart);

			// All ten repetition outputs and the bibliography omission output are moved when
			// present.
			if (_subsequentRepetitionOutputForSingleMale != null) _subsequentRepetitionOutputForSingleMale.SetComponentPart(componentPart);
			if (_subsequentRepetitionOutputForSingleFemale != null) _subsequentRepetitionOutputForSingleFemale.SetComponentPart(componentPart);
			if (_subsequentRepetitionOutputForSingleNeuter != null) _subsequentRepetitionOutputForSingleNeuter.SetComponentPart(componentPart);
			if (_subsequentRepetitionOutputForTeamOfMalesOnly != null) _subsequentRepetitionOutputForTeamOfMalesOnly.SetComponentPart(componentPart);
			if (_subsequentRepetitionOutputForTeamOfFemalesOnly != null) _subsequentRepetitionOutputForTeamOfFemalesOnly.SetComponentPart(componentPart);
			if (_subsequentRepetitionOutputForTeamOfNeutersOnly != null) _subsequentRepetitionOutputForTeamOfNeutersOnly.SetComponentPart(componentPart);
			if (_subsequentRepetitionOutputForTeamOfMalesAndFemales != null) _subsequentRepetitionOutputForTeamOfMalesAndFemales.SetComponentPart(componentPart);
			if (_subsequentRepetitionOutputForTeamOfFemalesAndNeuters != null) _subsequentRepetitionOutputForTeamOfFemalesAndNeuters.SetComponentPart(componentPart);
			if (_subsequentRepetitionOutputForTeamOfMalesAndNeuters != null) _subsequentRepetitionOutputForTeamOfMalesAndNeuters.SetComponentPart(componentPart);
			if (_subsequentRepetitionOutputForTeamOfMalesFemalesAndNeuters != null) _subsequentRepetitionOutputForTeamOfMalesFemalesAndNeuters.SetComponentPart(componentPart);

			if (_subsequentRepetitionInBibliographyPersonsOmissionOutput != null) _subsequentRepetitionInBibliographyPersonsOmissionOutput.SetComponentPart(componentPart);

			if (_emptyPersonFieldOutput != null) _emptyPersonFieldOutput.SetComponentPart(componentPart);

			// Called last, after all literal elements have been moved.
			base.SetComponentPart(componentPart);
		}

		#endregion SetComponent, in which the FieldElement is used

		#endregion Methods
	}
}
