/*
 * Turns a list of persons and organizations into styled text units for one person field of a
 * citation, driven by the settings of the PersonFieldElement given to the constructor. Format is
 * the entry point. It first asks FormatSpecialSubsequentRepetitionOutput for a replacement text
 * for a repeated author team. Otherwise it shortens the list for abbreviation, splits it into a
 * first and second group, and calls FormatSingleOrganization or FormatSinglePerson for each entry
 * with the right separators between them. Around each single entry it raises before and after
 * events, whose handlers may cancel, change settings or replace the produced units. Static helpers
 * predict a person's group and compare two teams by identity and gender.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZenlaNia.Citavi;
using ZenlaNia.Drawing;
using ZenlaNia.Citavi.Metadata;

namespace ZenlaNia.Citavi.Citations
{
	/// <summary>
	/// Bound to one PersonFieldElement for its lifetime, since every formatting method reads its
	/// settings through the PersonFieldElement property. Event subscribers stay attached across
	/// calls until ClearEvents removes them.
	/// </summary>
	public class PersonFormatter
	{

		#region Public Properties

		/// <summary>
		/// Set only by the constructor and may be null; Format and FormatSingleOrganization then
		/// return empty collections, and the event raisers do not fire.
		/// </summary>
		private PersonFieldElement _personFieldElement;

		char[] _nameSplitters = new char[] { ' ', '-' };
		char[] _spaceSplitter = new char[] { ' ' };
		char[] _dashSplitter = new char[] { '-' };

		#endregion Public Properties

		#region Constructors

		/// <summary>
		/// Stores the element as given, without validation, so a null element is accepted here and
		/// only shows up as empty output later.
		/// </summary>
		public PersonFormatter( PersonFieldElement element )
		{
			_personFieldElement = element;
		}

		#endregion Constructors

		#region Properties

        /// <summary>
        /// The formatter offers no setter, so output changes must be made on the element itself
        /// rather than by swapping it.
        /// </summary>
        public PersonFieldElement PersonFieldElement
        {
            get { return _personFieldElement; }
        }

        #endregion 
		
		#region Private Methods

		/// <summary>
		/// Reduces a name to initials according to nameFormat, then swaps ordinary spaces and
		/// hyphens for the requested characters. Full keeps the text apart from that swap, and null
		/// or empty input gives an empty string. The other formats work on the pieces returned by
		/// SeparateWordsKeepSeparator: they keep or blank the single-character separator pieces and
		/// cut every word piece down to its first character.
		/// </summary>
		private string ApplyNameFormat(string name, NameFormat nameFormat, string spaceToUse, string hyphenToUse)
		{
			if (String.IsNullOrEmpty(name))
			{
				return String.Empty;
			}

			if (nameFormat != NameFormat.Full)
			{
				// Worked case: if the pieces are "Hans", "-", "Peter", Abbreviated and
				// AbbreviatedCompact give "H.-P.", and AbbreviatedNoPeriod and Compact give "H-P".
				// The variants differ only in how they treat whitespace pieces.
				string[] splits = name.SeparateWordsKeepSeparator();
				for (int i = 0; i < splits.Length; i++)
				{
					string split = splits.ElementAt(i);
					if (String.IsNullOrEmpty(split))
					{
						continue;
					}
					switch (nameFormat)
					{
						// A lone period is blanked first. Because a period also counts as a
						// word-separating character, the continue then leaves it blank, so
						// existing periods vanish and only the periods added below remain. Space
						// and hyphen pieces are skipped unchanged, so "Hans Peter" keeps its space
						// and becomes "H. P.".
						case NameFormat.Abbreviated:
							if (split.Length == 1 && split[0] == '.')
							{
								splits[i] = String.Empty;
							}
							if (split.Length == 1 && IsWordSeparatingChar(split[0]))
							{
								continue;
							}
							splits[i] = String.Format("{0}.", split[0]);
							break;
						// Same as Abbreviated, except that lone whitespace pieces are blanked as
						// well. Pieces "Hans", " ", "Peter" therefore give "H.P." instead of "H.
						// P.".
						case NameFormat.AbbreviatedCompact:
							if (split.Length == 1 && char.IsWhiteSpace(split[0]))
							{
								splits[i] = String.Empty;
							}
							if (split.Length == 1 && split[0] == '.')
							{
								splits[i] = String.Empty;
							}
							if (split.Length == 1 && IsWordSeparatingChar(split[0]))
							{
								continue;
							}
							splits[i] = String.Format("{0}.", split[0]);
							break;
						// Keeps the first character of each word without adding a period. Spaces
						// and hyphens survive, so "Hans Peter" gives "H P".
						case NameFormat.AbbreviatedNoPeriod:
							if (split.Length == 1 && split[0] == '.')
							{
								splits[i] = String.Empty;
							}
							if (split.Length == 1 && IsWordSeparatingChar(split[0]))
							{
								continue;
							}
							splits[i] = split[0].ToString();
							break;
						// Like AbbreviatedNoPeriod but also blanks whitespace, so pieces "Hans", "
						// ", "Peter" give "HP".
						case NameFormat.Compact:
							if (split.Length == 1 && char.IsWhiteSpace(split[0]))
							{
								splits[i] = String.Empty;
							}
							if (split.Length == 1 && split[0] == '.')
							{
								splits[i] = String.Empty;
							}
							if (split.Length == 1 && IsWordSeparatingChar(split[0]))
							{
								continue;
							}
							splits[i] = split[0].ToString();
							break;
						// Full never reaches this loop, so only other enum values land here, and
						// they leave the piece untouched.
						default:
							break;
					}
				}
				// Pieces are concatenated with an empty separator because the kept separators are
				// pieces of their own.
				name = String.Join("", splits);
			}

			string currentSpace = ' '.ToString();
			string currentHyphen = '-'.ToString();

			// Replacement runs only when the caller wants a different character, such as a
			// no-break space. An empty spaceToUse removes every space from the result.
			if (spaceToUse != currentSpace)
			{
				name = name.Replace(currentSpace, spaceToUse);
			}

			if (hyphenToUse != currentHyphen)
			{
				name = name.Replace(currentHyphen, hyphenToUse);
			}
			return name;
		}

        /// <summary>
        /// Detaches every subscriber of the four formatting events at once, so handlers attached
        /// for one run stop firing on later Format or FormatSinglePerson calls.
        /// </summary>
        public void ClearEvents()
        {
            AfterFormatPerson = null;
            BeforeFormatPerson = null;
            AfterFormatOrganization = null;
            BeforeFormatOrganization = null;
        }

		/// <summary>
		/// Overload without a template. The subsequent-repetition replacement and the ambiguity
		/// steps that test for a template are then skipped, because both require one.
		/// </summary>
		public TextUnitCollection Format(IList<Person> persons, Citation citation)
		{
			return Format(persons, citation, null);
		}

		/// <summary>
		/// Formats for display and not for a bibliography sort key, so prefixes and display last
		/// names are used.
		/// </summary>
		public TextUnitCollection Format(IList<Person> persons, Citation citation, Template template)
		{
			return Format(persons, citation, template, PersonTextFormatterBibliographySortOption.None);
		}

		/// <summary>
		/// Builds the whole field: group prefix, each person with separators, optional abbreviation
		/// text and trailing last person, then group suffix. When abbreviation applies, the list
		/// passed in is shortened in place, so a caller that needs the full list afterwards must
		/// pass a copy. A null element or citation gives an empty collection. So does an empty
		/// list, unless EmptyPersonFieldOutput has text.
		/// </summary>
		internal TextUnitCollection Format(IList<Person> persons, Citation citation, Template template, PersonTextFormatterBibliographySortOption sortOption)
		{
			TextUnitCollection textUnits = new TextUnitCollection();

			//Abort of _personElement is null
			if (PersonFieldElement == null)
			{
				return textUnits;
			}

			//Abort if citation is null
			if (citation == null)
			{
				return textUnits;
			}

			PublicationCitation pubCitation = citation as PublicationCitation;

			// Both casts are of the same citation. The ambiguity block below runs only when that
			// citation is a PublicationCitation and a PlaceholderCitation at the same time.
			PlaceholderCitation placeHolderCitation = citation as PlaceholderCitation;

			//Check if output
			if (persons == null || !persons.Any())
			{
				//Apply the special EmptyPersonFieldOutput if not Empty
				if (!String.IsNullOrEmpty(PersonFieldElement.EmptyPersonFieldOutput.Text))
				{
					// The empty-field text is emitted alone, without group prefix or suffix. It is
					// tagged with its origin so later processing can trace it back to this
					// setting.
					LiteralTextUnit localLiteralTextUnit = PersonFieldElement.EmptyPersonFieldOutput.GetLiteralTextUnit();
					localLiteralTextUnit.OriginIElement = PersonFieldElement;
					localLiteralTextUnit.OriginAttribute = "EmptyPersonFieldOutput";
					textUnits.Add(localLiteralTextUnit);
				}

				return textUnits;
			}

			//Check if SpecialSubsequentRepetitionOutput applies
			if (PersonFieldElement.SubsequentRepetitionOutputActivated && PersonFieldElement.IsSubsequentRepetitionOutputSpecified)
			{
				// An empty result means no repetition text applies, and normal formatting
				// continues below. A non-empty result replaces the whole field, including its
				// prefix and suffix handling.
				textUnits = FormatSpecialSubsequentRepetitionOutput(persons, citation, PersonFieldElement, template, sortOption);

				if (textUnits != null && textUnits.Any())
				{
					return textUnits;
				}
			}

			// Captured before any removal. The exactly-two separator and the singular or plural
			// prefix and suffix choices use this original count even after the list has been
			// shortened.
			int totalPersonCount = persons.Count;

			// Running position passed to each single-entry call and its events. It starts at -1
			// and is incremented before use, so the first entry gets 0 and the second group
			// continues the numbering.
			int counter = -1;

			// For IF
			bool abbreviateIfMoreThanPersonsAndAbbreviate = PersonFieldElement.Abbreviate
															&& PersonFieldElement.AbbreviateUpToPerson > 0
															&& PersonFieldElement.AbbreviateIfMoreThanPersons > 0
															&& PersonFieldElement.AbbreviateIfMoreThanPersons < persons.Count;

			// Abbreviation is active only when Abbreviate is on, both numbers are positive, and
			// the list has more persons than the threshold. Example: threshold 3, up-to 1 and four
			// persons give true; three persons give false, and everyone is printed. hasEtAl
			// records whether ContainsEtAl finds its marker in the abbreviation text; the
			// ambiguity step below uses it.
			bool hasEtAl = abbreviateIfMoreThanPersonsAndAbbreviate && PersonFieldElement.Abbreviation != null && PersonFieldElement.Abbreviation.Text.ContainsEtAl();
			// Asks for the original last person to be printed after the abbreviation text. It can
			// only be true while abbreviation is active.
			bool abbreviateIfMoreThanPersonsAndAbbreviateAndAddLastPerson = abbreviateIfMoreThanPersonsAndAbbreviate && PersonFieldElement.AddLastPersonIfAbbreviated;

			int abbreviateUpToPerson = PersonFieldElement.AbbreviateUpToPerson; // This is dynamically adjusted if ambiguity can be resolved by adding persons to the persons list

			//output: {group prefix}
			if (sortOption == PersonTextFormatterBibliographySortOption.None)
			{
				// Group prefixes are chosen only for display and are left out of sort keys. One
				// person uses the singular prefix when it has text; otherwise the plural prefix is
				// used, which also covers a single person whose singular prefix is empty.
				if (totalPersonCount == 1 && PersonFieldElement.GroupPrefixSingular != null && !String.IsNullOrEmpty(PersonFieldElement.GroupPrefixSingular.Text))
				{
					LiteralTextUnit groupPrefix = PersonFieldElement.GroupPrefixSingular.GetLiteralTextUnit();
					textUnits.Add(groupPrefix);
				}
				else if (PersonFieldElement.GroupPrefixPlural != null && !String.IsNullOrEmpty(PersonFieldElement.GroupPrefixPlural.Text))
				{
					LiteralTextUnit groupPrefix = PersonFieldElement.GroupPrefixPlural.GetLiteralTextUnit();
					textUnits.Add(groupPrefix);
				}
			}

			// Determine the number of first group persons

			int firstGroupPersons = Int32.MaxValue;

			// A non-positive FirstGroupLength puts everyone in the first group. Otherwise the
			// group is capped at the list length: FirstGroupLength 2 with five persons gives two
			// first-group persons and three second-group persons.
			if (PersonFieldElement.FirstGroupLength <= 0)
			{
				firstGroupPersons = persons.Count;
			}
			else
			{
				firstGroupPersons = Math.Min(PersonFieldElement.FirstGroupLength, persons.Count);
			}

			// Determine the group of the last person

			int lastPersonIndex = persons.Count - 1;
			// The last entry and its index are taken before truncation, so the add-last-person
			// step can still print that person after the list has been shortened.
			Person lastPerson = persons[lastPersonIndex];
			PersonFieldGroup group = PersonFieldGroup.First;

			// Group for that later call: Second when the last index lies beyond the first group,
			// and Last whenever a separate last-person format is enabled, which overrides both.
			if (lastPersonIndex > firstGroupPersons - 1)
			{
				group = PersonFieldGroup.Second;
			}
			if (PersonFieldElement.UseDifferentFormatForLastPerson)
			{
				group = PersonFieldGroup.Last;
			}

			//Check if ambuiguity
			if (pubCitation != null && placeHolderCitation != null)
			{
				// An ambiguity test raises the cut-off by the number of persons the test asks for.
				// It reports back through CanAddPersonsToResolveAmbiguity whether adding more
				// persons could still change the output. Example: up-to 1, one extra and four
				// persons give 2, which is below 4, so the flag is set. Two extra persons with
				// three in the list give 3, which reaches the count, so abbreviation is dropped
				// and the flag cleared.
				if (placeHolderCitation.IsAmbiguityTest)
				{
					if (abbreviateIfMoreThanPersonsAndAbbreviate)
					{
						// yes remove persons and make fields not cited again
						abbreviateUpToPerson = abbreviateUpToPerson + placeHolderCitation.NumberOfPersonsToAddToResolveAmbiguity;
						if (abbreviateUpToPerson >= persons.Count)
						{
							placeHolderCitation.CanAddPersonsToResolveAmbiguity = false;
							abbreviateIfMoreThanPersonsAndAbbreviate = false;
						}
						else
						{
							placeHolderCitation.CanAddPersonsToResolveAmbiguity = true;
						}
					}
					else
					{
						placeHolderCitation.CanAddPersonsToResolveAmbiguity = false;
					}
				}
				else
				{
					// In a normal rendering, the extra-person count comes from the matching
					// bibliography citation. It applies only when the style includes
					// AddPersonsUntilCitationIsUnique, that count is non-zero and a template is
					// present. The printed citation then shows as many persons as the ambiguity
					// test settled on.
					if (abbreviateIfMoreThanPersonsAndAbbreviate &&
						pubCitation.CitationStyle != null &&
						(pubCitation.CitationStyle.AmbiguityResolving & AmbiguityResolving.AddPersonsUntilCitationIsUnique) == AmbiguityResolving.AddPersonsUntilCitationIsUnique &&
						pubCitation.CorrespondingBibliographyCitation != null &&
						pubCitation.CorrespondingBibliographyCitation.NumberOfPersonsToAddToResolveAmbiguity != 0 &&
						template != null)
					{
						abbreviateUpToPerson = abbreviateUpToPerson + placeHolderCitation.CorrespondingBibliographyCitation.NumberOfPersonsToAddToResolveAmbiguity;
						// If the raised cut-off covers the whole list, abbreviation is dropped.
						// With an et-al text it is also dropped when only one person would be left
						// out: four persons with cut-off 3 print all four rather than three plus
						// the abbreviation.
						if (abbreviateUpToPerson >= persons.Count)
						{
							abbreviateIfMoreThanPersonsAndAbbreviate = false;
						}
						else if (hasEtAl && abbreviateUpToPerson >= persons.Count - 1)
						{
							abbreviateIfMoreThanPersonsAndAbbreviate = false;
						}
					}
				}
			}

			///Abbreviate ....
			if (abbreviateIfMoreThanPersonsAndAbbreviate)
			{
				// Removes every entry from index abbreviateUpToPerson onward, leaving exactly
				// abbreviateUpToPerson persons in the caller's list.
				while (persons.Count > abbreviateUpToPerson)
				{
					persons.RemoveAt(abbreviateUpToPerson);
				}
			}

			// Select output

			// Separate the persons in groups;
			if (PersonFieldElement.FirstGroupLength <= 0)
			{
				// Recomputed because the list may have shrunk: FirstGroupLength 3 with a list cut
				// to two persons now gives 2.
				firstGroupPersons = persons.Count;
			}
			else
			{
				firstGroupPersons = Math.Min(PersonFieldElement.FirstGroupLength, persons.Count);
			}

			// Set when the first person produces no output. The separator that would otherwise
			// come before the second person is then dropped.
			bool isInvisible = false;

			// First-group loop. Each entry is formatted, then the separator that goes before it is
			// chosen, and both are added only if the entry produced any units.
			for (int i = 0; i < firstGroupPersons; i++)
			{
				counter++;
				LiteralTextUnit personSeparator = null;

				// Check for the last person case first, independent from the number of
				// persons. Because if the last person is the only one, having all names
				// defined, and using different formatting for all but the last person,
				// the different "last person" formatting wins.

				TextUnitCollection formattedPerson;
				// The Last format goes to the final list entry only when it is not at index 0 and
				// the add-last-person step will not print the last person separately. A lone
				// person is therefore formatted with the first-group settings in this loop.
				if (i > 0 && i == persons.Count - 1 && PersonFieldElement.UseDifferentFormatForLastPerson && !(abbreviateIfMoreThanPersonsAndAbbreviate && abbreviateIfMoreThanPersonsAndAbbreviateAndAddLastPerson))
				{
					if (Person.PersonIsOrganization(persons[i]))
					{
						formattedPerson = FormatSingleOrganization(persons[i], citation, template, counter, PersonFieldGroup.Last, sortOption);
					}
					else
					{
						formattedPerson = FormatSinglePerson(persons[i], citation, template, counter, PersonFieldGroup.Last, sortOption);
					}
				}
				else if (Person.PersonIsOrganization(persons[i]))
				{
					formattedPerson = FormatSingleOrganization(persons[i], citation, template, counter, PersonFieldGroup.First, sortOption);
				}
				else
				{
					formattedPerson = FormatSinglePerson(persons[i], citation, template, counter, PersonFieldGroup.First, sortOption);
				}

				// Select person separator
				if (firstGroupPersons > 1 && i == 1 && PersonFieldElement.UseDifferentLastPersonSeparatorIfExactlyTwoPersons && totalPersonCount == 2)
				{
					personSeparator = PersonFieldElement.LastPersonSeparatorIfExactlyTwoPersons.GetLiteralTextUnit();
					personSeparator.OriginIElement = PersonFieldElement;
					personSeparator.OriginAttribute = "LastPersonSeparatorIfExactlyTwoPersons";
				}
				else if (i > 0 && i < firstGroupPersons - 1)
				{
					personSeparator = PersonFieldElement.FirstGroupPersonSeparator.GetLiteralTextUnit();
					personSeparator.OriginIElement = PersonFieldElement;
					personSeparator.OriginAttribute = "FirstGroupPersonSeparator";
				}
				else if (i > 0 && i == firstGroupPersons - 1)
				{
					if (abbreviateIfMoreThanPersonsAndAbbreviate && PersonFieldElement.IgnoreLastPersonSeparatorIfAbbreviated)
					{
						personSeparator = PersonFieldElement.FirstGroupPersonSeparator.GetLiteralTextUnit();
						personSeparator.OriginIElement = PersonFieldElement;
						personSeparator.OriginAttribute = "FirstGroupPersonSeparator";
					}
					else
					{
						personSeparator = PersonFieldElement.FirstGroupLastPersonSeparator.GetLiteralTextUnit();
						personSeparator.OriginIElement = PersonFieldElement;
						personSeparator.OriginAttribute = "FirstGroupLastPersonSeparator";
					}
				}

				if (i == 0)
				{
					if (formattedPerson == null || !formattedPerson.Any())
					{
						isInvisible = true;
					}
				}

				// Add to literal textUnit
				if (formattedPerson != null && formattedPerson.Any())
				{
					// The separator is skipped when its text is empty, or when it would directly
					// follow a first person that produced nothing. Only the position right after
					// index 0 is guarded this way.
					if (personSeparator != null && !String.IsNullOrEmpty(personSeparator.Text) && !(i == 1 && isInvisible))
					{
						textUnits.Add(personSeparator);
					}
					textUnits.AddRange(formattedPerson);
				}
			}

			// Second group. It is reached only when FirstGroupLength is positive and smaller than
			// the remaining list, and it continues the numbering and Last handling of the first
			// loop.
			if (firstGroupPersons < persons.Count)
			{
				for (int i = firstGroupPersons; i < persons.Count; i++)
				{
					counter++;

					LiteralTextUnit personSeparator = null;

					// Check for the last person case first, independent from the number of
					// persons. Because if the last person is the only one, having all names
					// defined, and using different formatting for all but the last person,
					// the different "last person" formatting wins.

					TextUnitCollection formattedPerson;
					// The final entry becomes Last whenever the element asks for it and
					// add-last-person is off. No index-0 check is needed, because a second-group
					// entry never sits at index 0.
					if (PersonFieldElement.UseDifferentFormatForLastPerson && !abbreviateIfMoreThanPersonsAndAbbreviateAndAddLastPerson && i == persons.Count - 1)
					{
						if (Person.PersonIsOrganization(persons[i]))
						{
							formattedPerson = FormatSingleOrganization(persons[i], citation, template, counter, PersonFieldGroup.Last, sortOption);
						}
						else
						{
							formattedPerson = FormatSinglePerson(persons[i], citation, template, counter, PersonFieldGroup.Last, sortOption);
						}
					}
					else if (Person.PersonIsOrganization(persons[i]))
					{
						formattedPerson = FormatSingleOrganization(persons[i], citation, template, counter, PersonFieldGroup.Second, sortOption);
					}
					else
					{
						formattedPerson = FormatSinglePerson(persons[i], citation, template, counter, PersonFieldGroup.Second, sortOption);
					}

					// Select person separator
					if (i == firstGroupPersons)
					{
						if (persons.Count - firstGroupPersons == 1)
						{
							if (PersonFieldElement.UseDifferentLastPersonSeparatorIfExactlyTwoPersons && totalPersonCount == 2)
							{
								personSeparator = PersonFieldElement.LastPersonSeparatorIfExactlyTwoPersons.GetLiteralTextUnit();
							}
							else if (abbreviateIfMoreThanPersonsAndAbbreviate && PersonFieldElement.IgnoreLastPersonSeparatorIfAbbreviated)
							{
								personSeparator = PersonFieldElement.SecondGroupPersonSeparator.GetLiteralTextUnit();
							}
							else
							{
								personSeparator = PersonFieldElement.SecondGroupLastPersonSeparator.GetLiteralTextUnit();
							}
						}
						else
						{
							personSeparator = PersonFieldElement.FirstGroupToSecondGroupSeparator.GetLiteralTextUnit();
						}
					}
					else if (i == persons.Count - 1)
					{
						if (abbreviateIfMoreThanPersonsAndAbbreviate && PersonFieldElement.IgnoreLastPersonSeparatorIfAbbreviated)
						{
							personSeparator = PersonFieldElement.SecondGroupPersonSeparator.GetLiteralTextUnit();
						}
						else
						{
							personSeparator = PersonFieldElement.SecondGroupLastPersonSeparator.GetLiteralTextUnit();
						}
					}
					else
					{
						personSeparator = PersonFieldElement.SecondGroupPersonSeparator.GetLiteralTextUnit();
					}

					// Add to literal textUnit
					if (formattedPerson != null && formattedPerson.Any())
					{
						// The separator is added as returned by GetLiteralTextUnit, without the
						// empty-text check used in the first loop.
						textUnits.Add(personSeparator);
						textUnits.AddRange(formattedPerson);
					}
				}
			}

			// Add abbreviation
			if (abbreviateIfMoreThanPersonsAndAbbreviate && !String.IsNullOrEmpty(PersonFieldElement.Abbreviation.Text))
			{
				LiteralTextUnit abbreviation = PersonFieldElement.Abbreviation.GetLiteralTextUnit();
				abbreviation.OriginIElement = PersonFieldElement;
				abbreviation.OriginAttribute = "Abbreviation";
				textUnits.Add(abbreviation);
			}

			// Prints the original last person after the abbreviation text, with its original index
			// and the group worked out before truncation. Example: persons A to E, cut-off 1 and
			// add-last on give A, abbreviation, E.
			if (abbreviateIfMoreThanPersonsAndAbbreviate && abbreviateIfMoreThanPersonsAndAbbreviateAndAddLastPerson && lastPerson != null)
			{
				if (Person.PersonIsOrganization(lastPerson))
				{
					textUnits.AddRange(FormatSingleOrganization(lastPerson, citation, template, lastPersonIndex, group, sortOption));
				}
				else
				{
					textUnits.AddRange(FormatSinglePerson(lastPerson, citation, template, lastPersonIndex, group, sortOption));
				}
			}

			//output: {group suffix}
			if (totalPersonCount == 1 && !String.IsNullOrEmpty(PersonFieldElement.GroupSuffixSingular.Text))
			{
				LiteralTextUnit localLiteralTextUnit = PersonFieldElement.GroupSuffixSingular.GetLiteralTextUnit();
				localLiteralTextUnit.OriginIElement = PersonFieldElement;
				localLiteralTextUnit.OriginAttribute = "GroupSuffixSingular";
				textUnits.Add(localLiteralTextUnit);
			}
			else if (!String.IsNullOrEmpty(PersonFieldElement.GroupSuffixPlural.Text))
			{
				LiteralTextUnit localLiteralTextUnit = PersonFieldElement.GroupSuffixPlural.GetLiteralTextUnit();
				localLiteralTextUnit.OriginIElement = PersonFieldElement;
				localLiteralTextUnit.OriginAttribute = "GroupSuffixPlural";
				textUnits.Add(localLiteralTextUnit);
			}

			return textUnits;
		}

		/// <summary>
		/// Returns one field unit holding the first name, optionally followed by the middle name,
		/// or null when neither yields text. The Person methods produce the abbreviated forms; this
		/// method only joins them and records which attributes were used.
		/// </summary>
		private FieldTextUnit FormatFirstAndMiddleNames(Person person, NameFormat firstNameFormat, NameFormat middleNameFormat, MiddleNameUsage middleNameUsage, FontStyle fontStyle, string spaceToUse, string hyphenToUse)
		{
			// early escape for missing data
			if (String.IsNullOrEmpty(person.FirstName) && String.IsNullOrEmpty(person.MiddleName))
			{
				return null;
			}

			// escape for missing jobs properties
			if (PersonFieldElement == null)
			{
				return null;
			}

			// use non breaking space
			if (String.IsNullOrEmpty(spaceToUse))
			{
				// An empty space setting falls back to an ordinary space, so first and middle
				// names stay apart in the non-compact formats.
				spaceToUse = ' '.ToString();
			}

			// do most of the work here
			string firstName = person.GetFirstNameInitials(firstNameFormat, spaceToUse, hyphenToUse);

			// firstname only
			if (middleNameUsage == MiddleNameUsage.None || String.IsNullOrEmpty(person.MiddleName))
			{
				if (String.IsNullOrEmpty(firstName))
				{
					return null;
				}

				FieldTextUnit textUnitA = new FieldTextUnit(PersonFieldElement, firstName)
				{
					FontStyle = fontStyle,
					OriginIElement = PersonFieldElement,
					OriginAttribute = "FirstName"
				};

				return textUnitA;
			}
			else // firstName and middlename
			{
				string middleName = person.GetMiddleNameInitials(middleNameFormat, middleNameUsage, spaceToUse, hyphenToUse);

				bool hasFirstName = !String.IsNullOrEmpty(firstName);
				bool hasMiddleName = !String.IsNullOrEmpty(middleName);
				string firstAndMiddlenameString = String.Empty;

				if (!hasFirstName && !hasMiddleName)
				{
					return null;
				}

				if (hasFirstName)
				{
					firstAndMiddlenameString = firstName;

					if (hasMiddleName)
					{
						// Compact formats join the parts directly; the others put the space
						// setting between them. If the parts come back as "J." and "R.",
						// AbbreviatedCompact gives "J.R." and Abbreviated gives "J. R.".
						if (firstNameFormat == NameFormat.AbbreviatedCompact || firstNameFormat == NameFormat.Compact)
						{
							firstAndMiddlenameString += middleName;
						}
						else
						{
							firstAndMiddlenameString += spaceToUse + middleName;
						}
					}
				}
				else
				{
					firstAndMiddlenameString = middleName;
				}

				// The origin attribute names the parts that contributed, "FirstName", "MiddleName"
				// or "FirstName MiddleName", so consumers can trace the text to its fields.
				string attribute = String.Empty;

				if (hasFirstName)
				{
					attribute = "FirstName";
					if (hasMiddleName)
					{
						attribute += " MiddleName";
					}
				}
				else if (hasMiddleName)
				{
					attribute = "MiddleName";
				}

				FieldTextUnit textUnitB = new FieldTextUnit(PersonFieldElement, firstAndMiddlenameString)
				{
					FontStyle = fontStyle,
					OriginIElement = PersonFieldElement,
					OriginAttribute = attribute
				};

				return textUnitB;
			}
		}

		/// <summary>
		/// Returns the name prefix as a field unit, or null when the person has none or no element
		/// is set. With abbreviation on, the prefix is lowercased and trimmed before the dictionary
		/// lookup, so " Van " matches the key "van". A hit with an empty value suppresses the
		/// prefix entirely; a miss keeps the prefix as written.
		/// </summary>
		private FieldTextUnit FormatPrefix(Person person, bool abbreviateNamePrefixes, FontStyle namePrefixFontStyle)
		{
			if (String.IsNullOrEmpty(person.Prefix))
			{
				return null;
			}

			if (PersonFieldElement == null)
			{
				return null;
			}

			FieldTextUnit localFieldTextUnit;

			if (abbreviateNamePrefixes)
			{
				string key = person.Prefix.ToLower().Trim();
				if (PersonFieldElement.NamePrefixAbbreviationDictionary.ContainsKey(key))
				{
					string test = PersonFieldElement.NamePrefixAbbreviationDictionary[key];

					if (String.IsNullOrEmpty(test))
					{
						return null;
					}

					localFieldTextUnit = new FieldTextUnit(PersonFieldElement, test)
					{
						FontStyle = namePrefixFontStyle,
						OriginIElement = PersonFieldElement,
						OriginAttribute = "Prefix NamePrefixAbbreviations"
					};
				}
				else
				{
					localFieldTextUnit = new FieldTextUnit(PersonFieldElement, person.Prefix)
					{
						FontStyle = namePrefixFontStyle,
						OriginIElement = PersonFieldElement,
						OriginAttribute = "Prefix"
					};
				}
			}
			else
			{
				localFieldTextUnit = new FieldTextUnit(PersonFieldElement, person.Prefix)
				{
					FontStyle = namePrefixFontStyle,
					OriginIElement = PersonFieldElement,
					OriginAttribute = "Prefix"
				};
			}
			return localFieldTextUnit;
		}

		/// <summary>
		/// Formats one organization from its name, held in LastName, and its abbreviation. It
		/// builds four candidate sequences and lets OrganizationNameOrder pick one or two of them,
		/// so a missing name or abbreviation can fall back to the other part. Before and after
		/// events may cancel, change settings or replace the result. A null element returns an
		/// empty collection without raising them.
		/// </summary>
		private TextUnitCollection FormatSingleOrganization(Person organization, Citation citation, Template template, int index, PersonFieldGroup group, PersonTextFormatterBibliographySortOption sortOption)
		{
			TextUnitCollection textUnits = new TextUnitCollection();

			if (PersonFieldElement == null)
			{
				return textUnits;
			}

			// Setup JOBS organization settings
			OrganizationNameOrder organizationNameOrder = PersonFieldElement.OrganizationNameOrder;
			string textBeforeName = PersonFieldElement.OrganizationTextBeforeName.Text;
			FontStyle textBeforeNameFontStyle = PersonFieldElement.OrganizationTextBeforeName.FontStyle;
			TextBeforeAfterApplyCondition textBeforeNameApplyCondition = PersonFieldElement.OrganizationTextBeforeNameApplyCondition;
			FontStyle nameFontStyle = PersonFieldElement.OrganizationNameFontStyle;
			string textAfterName = PersonFieldElement.OrganizationTextAfterName.Text;
			FontStyle textAfterNameFontStyle = PersonFieldElement.OrganizationTextAfterName.FontStyle;
			TextBeforeAfterApplyCondition textAfterNameApplyCondition = PersonFieldElement.OrganizationTextAfterNameApplyCondition;
			string textBeforeAbbreviation = PersonFieldElement.OrganizationTextBeforeAbbreviation.Text;
			FontStyle textBeforeAbbreviationFontStyle = PersonFieldElement.OrganizationTextBeforeAbbreviation.FontStyle;
			TextBeforeAfterApplyCondition textBeforeAbbreviationApplyCondition = PersonFieldElement.OrganizationTextBeforeAbbreviationApplyCondition;
			FontStyle abbreviationFontStyle = PersonFieldElement.OrganizationAbbreviationFontStyle;
			string textAfterAbbreviation = PersonFieldElement.OrganizationTextAfterAbbreviation.Text;
			FontStyle textAfterAbbreviationFontStyle = PersonFieldElement.OrganizationTextAfterAbbreviation.FontStyle;
			TextBeforeAfterApplyCondition textAfterAbbreviationApplyCondition = PersonFieldElement.OrganizationTextAfterAbbreviationApplyCondition;
			TextUnitCollection nameOrderNameAbbreviation = new TextUnitCollection();
			TextUnitCollection nameOrderAbbreviationName = new TextUnitCollection();
			TextUnitCollection nameOrderNameNull = new TextUnitCollection();
			TextUnitCollection nameOrderAbbreviationNull = new TextUnitCollection();

			// Setup temp values
			string organizationName = organization.LastName;
			string firstName = organization.FirstName;
			string middleName = organization.MiddleName;
			string organizationAbbreviation = organization.Abbreviation;
			string lastNameForSorting = organization.LastNameForSorting;
			string prefix = organization.Prefix;
			string suffix = organization.Suffix;
			string title = organization.Title;

			// If applyCondition is default, set it according to NameOrder 
			if (textBeforeNameApplyCondition == TextBeforeAfterApplyCondition.Auto)
			{
				if (organizationNameOrder != OrganizationNameOrder.NameAbbreviation && organizationNameOrder == OrganizationNameOrder.AbbreviationName)
				{
					textBeforeNameApplyCondition = TextBeforeAfterApplyCondition.AllAttributesHaveData;
				}
				else
				{
					textBeforeNameApplyCondition = TextBeforeAfterApplyCondition.AttributeHasData;
				}
			}
			if (textAfterNameApplyCondition == TextBeforeAfterApplyCondition.Auto)
			{
				if (organizationNameOrder != OrganizationNameOrder.NameAbbreviation && organizationNameOrder == OrganizationNameOrder.AbbreviationName)
				{
					textAfterNameApplyCondition = TextBeforeAfterApplyCondition.AllAttributesHaveData;
				}
				else
				{
					textAfterNameApplyCondition = TextBeforeAfterApplyCondition.AttributeHasData;
				}
			}
			if (textBeforeAbbreviationApplyCondition == TextBeforeAfterApplyCondition.Auto)
			{
				if (organizationNameOrder != OrganizationNameOrder.NameAbbreviation)
				{
					textBeforeAbbreviationApplyCondition = TextBeforeAfterApplyCondition.AttributeHasData;
				}
				else
				{
					textBeforeAbbreviationApplyCondition = TextBeforeAfterApplyCondition.AllAttributesHaveData;
				}
			}
			if (textAfterAbbreviationApplyCondition == TextBeforeAfterApplyCondition.Auto)
			{
				if (organizationNameOrder != OrganizationNameOrder.NameAbbreviation)
				{
					textAfterAbbreviationApplyCondition = TextBeforeAfterApplyCondition.AttributeHasData;
				}
				else
				{
					textAfterAbbreviationApplyCondition = TextBeforeAfterApplyCondition.AllAttributesHaveData;
				}
			}

			// The arguments carry the resolved settings and the still-empty result collection. A
			// handler may fill that collection and cancel, or change settings and set Dirty.
			BeforeFormatOrganizationEventArgs eStart = new BeforeFormatOrganizationEventArgs(organization, index, group)
			{
				_nameOrder = organizationNameOrder,
				_textBeforeName = textBeforeName,
				_textBeforeNameFontStyle = textBeforeNameFontStyle,
				_textBeforeNameApplyCondition = textBeforeNameApplyCondition,
				_nameFontStyle = nameFontStyle,
				_textAfterName = textAfterName,
				_textAfterNameFontStyle = textAfterNameFontStyle,
				_textAfterNameApplyCondition = textAfterNameApplyCondition,
				_textBeforeAbbreviation = textBeforeAbbreviation,
				_textBeforeAbbreviationFontStyle = textBeforeAbbreviationFontStyle,
				_textBeforeAbbreviationApplyCondition = textBeforeAbbreviationApplyCondition,
				_abbreviationFontStyle = abbreviationFontStyle,
				_textAfterAbbreviation = textAfterAbbreviation,
				_textAfterAbbreviationFontStyle = textAfterAbbreviationFontStyle,
				_textAfterAbbreviationApplyCondition = textAfterAbbreviationApplyCondition,
				_textUnits = textUnits
			};

			OnBeforeFormatOrganization(eStart);

			if (eStart.Cancel)
			{
				// Cancel returns whatever the handler left in TextUnits, skipping the normal
				// output and the after event.
				return eStart.TextUnits;
			}
			// Settings are copied back only when Dirty is set; changes made without that flag are
			// ignored.
			if (eStart.Dirty)
			{
				organizationNameOrder = eStart.NameOrder;
				textBeforeName = eStart.TextBeforeName;
				textBeforeNameFontStyle = eStart.TextBeforeNameFontStyle;
				textBeforeNameApplyCondition = eStart.TextBeforeNameApplyCondition;
				nameFontStyle = eStart.NameFontStyle;
				textAfterName = eStart.TextAfterName;
				textAfterNameFontStyle = eStart.TextAfterNameFontStyle;
				textAfterNameApplyCondition = eStart.TextAfterNameApplyCondition;
				textBeforeAbbreviation = eStart.TextBeforeAbbreviation;
				textBeforeAbbreviationFontStyle = eStart.TextBeforeAbbreviationFontStyle;
				textBeforeAbbreviationApplyCondition = eStart.TextBeforeAbbreviationApplyCondition;
				abbreviationFontStyle = eStart.AbbreviationFontStyle;
				textAfterAbbreviation = eStart.TextAfterAbbreviation;
				textAfterAbbreviationFontStyle = eStart.TextAfterAbbreviationFontStyle;
				textAfterAbbreviationApplyCondition = eStart.TextAfterAbbreviationApplyCondition;
			}

			// OutPut settings
			if (!String.IsNullOrEmpty(organization.LastName))
			{
				// Add name
				if (!String.IsNullOrEmpty(textBeforeName))
				{
					// && binds tighter than ||, so Always and AttributeHasData pass outright.
					// AllAttributesHaveData passes only when an abbreviation exists too.
					if (textBeforeNameApplyCondition == TextBeforeAfterApplyCondition.Always || textBeforeNameApplyCondition == TextBeforeAfterApplyCondition.AttributeHasData || textBeforeNameApplyCondition == TextBeforeAfterApplyCondition.AllAttributesHaveData && !String.IsNullOrEmpty(organization.Abbreviation))
					{
						LiteralTextUnit textUnitA = new LiteralTextUnit(textBeforeName, textBeforeNameFontStyle)
						{
							OriginIElement = PersonFieldElement,
							OriginAttribute = "OrganizationTextBeforeName"
						};
						nameOrderNameNull.Add(textUnitA);
					}
				}

				// For a sort key, the resolved sorting name replaces the display name, and the
				// origin tag changes to LastNameForSorting.
				FieldTextUnit textUnitNameOrderNameNull = new FieldTextUnit(PersonFieldElement, sortOption == PersonTextFormatterBibliographySortOption.None ? organization.LastName : organization.GetLastNameForSortingResolved())
				{
					OriginIElement = PersonFieldElement,
					OriginAttribute = sortOption == PersonTextFormatterBibliographySortOption.None ? "LastName" : "LastNameForSorting",
					FontStyle = nameFontStyle
				};
				nameOrderNameNull.Add(textUnitNameOrderNameNull);


				if (!String.IsNullOrEmpty(textAfterName))
				{
					if (textAfterNameApplyCondition == TextBeforeAfterApplyCondition.Always || textAfterNameApplyCondition == TextBeforeAfterApplyCondition.AttributeHasData || textAfterNameApplyCondition == TextBeforeAfterApplyCondition.AllAttributesHaveData && !String.IsNullOrEmpty(organization.Abbreviation))
					{
						LiteralTextUnit textUnitB = new LiteralTextUnit(textAfterName, textAfterNameFontStyle)
						{
							OriginIElement = PersonFieldElement,
							OriginAttribute = "OrganizationTextAfterName"
						};
						nameOrderNameNull.Add(textUnitB);
					}
				}

				// Add Abbrevation
				if (!String.IsNullOrEmpty(textBeforeAbbreviation))
				{
					// This fallback ignores the apply conditions and frames the name with the
					// abbreviation texts whenever they have text.
					LiteralTextUnit textUnitC = new LiteralTextUnit(textBeforeAbbreviation, textBeforeAbbreviationFontStyle)
					{
						OriginIElement = PersonFieldElement,
						OriginAttribute = "OrganizationTextBeforeAbbreviation"
					};
					nameOrderAbbreviationNull.Add(textUnitC);
				}

				FieldTextUnit textUnitNameOrderAbbreviationNull = new FieldTextUnit(PersonFieldElement, organization.LastName)
				{
					OriginIElement = PersonFieldElement,
					OriginAttribute = "LastName",
					FontStyle = abbreviationFontStyle
				};
				nameOrderAbbreviationNull.Add(textUnitNameOrderAbbreviationNull);

				if (!String.IsNullOrEmpty(textAfterAbbreviation))
				{
					LiteralTextUnit textUnitD = new LiteralTextUnit(textAfterAbbreviation, textAfterAbbreviationFontStyle)
					{
						OriginIElement = PersonFieldElement,
						OriginAttribute = "OrganizationTextAfterAbbreviation"
					};
					nameOrderAbbreviationNull.Add(textUnitD);
				}
			}

			// Mirrors the name block. nameOrderNameAbbreviation holds the abbreviation framed by
			// the abbreviation texts under their apply conditions. nameOrderAbbreviationName holds
			// the abbreviation in name style framed by the name texts; NameOnly uses it when there
			// is no name.
			if (!String.IsNullOrEmpty(organization.Abbreviation))
			{
				// Add Name
				if (!String.IsNullOrEmpty(textBeforeAbbreviation))
				{
					if (textBeforeAbbreviationApplyCondition == TextBeforeAfterApplyCondition.Always || textBeforeAbbreviationApplyCondition == TextBeforeAfterApplyCondition.AttributeHasData || textBeforeAbbreviationApplyCondition == TextBeforeAfterApplyCondition.AllAttributesHaveData && !String.IsNullOrEmpty(organization.LastName))
					{
						LiteralTextUnit textUnitE = new LiteralTextUnit(textBeforeAbbreviation, textBeforeAbbreviationFontStyle)
						{
							OriginIElement = PersonFieldElement,
							OriginAttribute = "OrganizationTextBeforeAbbreviation"
						};
						nameOrderNameAbbreviation.Add(textUnitE);
					}
				}

				FieldTextUnit textUnitNameOrderNameAbbreviation = new FieldTextUnit(PersonFieldElement, organization.Abbreviation)
				{
					FontStyle = abbreviationFontStyle,
					OriginIElement = PersonFieldElement,
					OriginAttribute = "Abbreviation"
				};
				nameOrderNameAbbreviation.Add(textUnitNameOrderNameAbbreviation);
				if (!String.IsNullOrEmpty(textAfterAbbreviation))
				{
					if (textAfterAbbreviationApplyCondition == TextBeforeAfterApplyCondition.Always || textAfterAbbreviationApplyCondition == TextBeforeAfterApplyCondition.AttributeHasData || textAfterAbbreviationApplyCondition == TextBeforeAfterApplyCondition.AllAttributesHaveData && !String.IsNullOrEmpty(organization.LastName))
					{
						LiteralTextUnit textUnitF = new LiteralTextUnit(textAfterAbbreviation, textAfterAbbreviationFontStyle)
						{
							OriginIElement = PersonFieldElement,
							OriginAttribute = "OrganizationTextAfterAbbreviation"
						};
						nameOrderNameAbbreviation.Add(textUnitF);
					}
				}

				// Add Abbreviation
				if (!String.IsNullOrEmpty(textBeforeName))
				{
					LiteralTextUnit textUnitG = new LiteralTextUnit(textBeforeName, textBeforeNameFontStyle)
					{
						OriginIElement = PersonFieldElement,
						OriginAttribute = "OrganizationTextBeforeName"
					};
					nameOrderAbbreviationName.Add(textUnitG);
				}

				FieldTextUnit textUnitNameOrderAbbreviationName = new FieldTextUnit(PersonFieldElement, organization.Abbreviation)
				{
					FontStyle = nameFontStyle,
					OriginIElement = PersonFieldElement,
					OriginAttribute = "Abbreviation"
				};
				nameOrderAbbreviationName.Add(textUnitNameOrderAbbreviationName);
				if (!String.IsNullOrEmpty(textAfterName))
				{
					LiteralTextUnit textUnitH = new LiteralTextUnit(textAfterName, textAfterNameFontStyle)
					{
						OriginIElement = PersonFieldElement,
						OriginAttribute = "OrganizationTextAfterName"
					};
					nameOrderAbbreviationName.Add(textUnitH);
				}
			}

			// NameOnly and AbbreviationOnly prefer their own sequence and fall back to the other
			// part. The combined orders concatenate both, so a missing part contributes nothing.
			// Example: NameAbbreviation with both present gives name, text before abbreviation,
			// abbreviation, text after abbreviation. An order value not listed here adds nothing.
			switch (organizationNameOrder)
			{
				case OrganizationNameOrder.NameOnly:
					{
						if (nameOrderNameNull.Count > 0)
						{
							textUnits.AddRange(nameOrderNameNull);
						}
						else if (nameOrderAbbreviationName.Count > 0)
						{
							textUnits.AddRange(nameOrderAbbreviationName);
						}
					}
					break;
				case OrganizationNameOrder.NameAbbreviation:
					{
						textUnits.AddRange(nameOrderNameNull);
						textUnits.AddRange(nameOrderNameAbbreviation);
					}
					break;
				case OrganizationNameOrder.AbbreviationOnly:
					{
						if (nameOrderNameAbbreviation.Count > 0)
						{
							textUnits.AddRange(nameOrderNameAbbreviation);
						}
						else if (nameOrderAbbreviationNull.Count > 0)
						{
							textUnits.AddRange(nameOrderAbbreviationNull);
						}
					}
					break;
				case OrganizationNameOrder.AbbreviationName:
					{
						textUnits.AddRange(nameOrderNameAbbreviation);
						textUnits.AddRange(nameOrderNameNull);
					}
					break;
			}

			// After-event handlers may replace TextUnits, and the collection held by the arguments
			// once they return is the result.
			AfterFormatOrganizationEventArgs eEnd = new AfterFormatOrganizationEventArgs(organization, index, group);
			eEnd.TextUnits = textUnits;
			OnAfterFormatOrganization(eEnd);

			return eEnd.TextUnits;
		}

		/// <summary>
		/// Public entry without citation or template. No ambiguity first-name rules can apply, and
		/// events receive index -1.
		/// </summary>
		public TextUnitCollection FormatSinglePerson(Person person, PersonFieldGroup group = PersonFieldGroup.First)
		{
			return FormatSinglePerson(person, null, null, -1, group, PersonTextFormatterBibliographySortOption.None);
		}

		/// <summary>
		/// Like the shorter overload, but with citation and template, so the citation style's
		/// ambiguity first-name settings can apply.
		/// </summary>
		public TextUnitCollection FormatSinglePerson(Person person, Citation citation, Template template, PersonFieldGroup group = PersonFieldGroup.First)
		{
			return FormatSinglePerson(person, citation, template, -1, group, PersonTextFormatterBibliographySortOption.None);
		}

		/// <summary>
		/// Formats one natural person. Settings come either from the citation style's ambiguity
		/// first-name options or from the element's settings for the given group. They are offered
		/// to the before event and then used to place last name, first and middle names, prefix and
		/// suffix in the chosen name order.
		/// </summary>
		private TextUnitCollection FormatSinglePerson(Person person, Citation citation, Template template, int index, PersonFieldGroup group, PersonTextFormatterBibliographySortOption sortOption)
		{
			NameFormat currentFirstNameFormat;
			NameFormat currentMiddleNameFormat;
			FontStyle currentFirstAndMiddleNameFontStyle;
			FontStyle currentLastNameFontStyle;
			MiddleNameUsage currentMiddleNameUsage;
			PersonNameOrder currentPersonNameOrder;
			// Defaults that survive when the ambiguity branch is taken, because that branch sets
			// only formats, usage, order and font styles: ordinary space and hyphen, a ", "
			// separator and separator font style 0.
			string currentSpaceBetweenLastAndFirstnames = " ";
			string currentHyphenInFirstAndMiddlenames = "-";
			string currentSpaceInAndBetweenFirstAndMiddlenames = " ";
			string currentSpaceBetweenPrefixAndName = " ";
			string currentLastNameFirstNameSeparator = ", ";
			FontStyle currentLastNameFirstNameSeparatorFontStyle = 0;

			string currentLastNameFirstNameSeparatorAttribute = "FirstGroupLastNameFirstNameSeparator";

			// U+00A0 no-break space and U+2011 non-breaking hyphen, substituted when a group asks
			// for non-breaking characters.
			string nonBreakingSpace = ((char)0x00A0).ToString();
			string nonBreakingHyphen = ((char)0x2011).ToString();

			bool isAmbiguityTestCitation = false;

			TextUnitCollection textUnits = new TextUnitCollection();

			PublicationCitation pubCitation = citation as PublicationCitation;

			// A citation counts as an ambiguity test when its style allows adding first names, the
			// citation or its bibliography counterpart asks for them, and a template is present.
			if (pubCitation != null && pubCitation.CitationStyle != null)
			{
				if ((pubCitation.CitationStyle.AmbiguityResolving & AmbiguityResolving.AddFirstNames) == AmbiguityResolving.AddFirstNames)
				{
					if (pubCitation is InTextCitation && (citation as InTextCitation).AddFirstNamesToResolveAmbiguity ||
						(pubCitation is FootnoteCitation && (citation as FootnoteCitation).AddFirstNamesToResolveAmbiguity ||
						(pubCitation.CorrespondingBibliographyCitation != null && pubCitation.CorrespondingBibliographyCitation.AddFirstNamesToResolveAmbuiguity)))
					{
						if (template != null)
						{
							isAmbiguityTestCitation = true;
						}
					}
				}
			}

			if (isAmbiguityTestCitation)
			{
				// In this branch the last-name font comes from the first-group settings whatever
				// the group, and group-specific spacing is not applied.
				currentFirstNameFormat = citation.CitationStyle.AmbiguityResolvingAddFirstNamesFirstNameFormat;
				currentMiddleNameFormat = citation.CitationStyle.AmbiguityResolvingAddFirstNamesMiddleNameFormat;
				currentMiddleNameUsage = citation.CitationStyle.AmbiguityResolvingAddFirstNamesMiddleNameUsage;
				currentPersonNameOrder = citation.CitationStyle.AmbiguityResolvingAddFirstNamesNameOrder;
				currentFirstAndMiddleNameFontStyle = citation.CitationStyle.AmbiguityResolvingAddFirstNamesFontStyle;
				currentLastNameFontStyle = PersonFieldElement.FirstGroupLastNameFontStyle;
			}
			else
			{
				// Second and Last read their own properties. First, Unknown and any other value
				// read the first-group properties.
				switch (group)
				{
					case PersonFieldGroup.Second:
						currentFirstNameFormat = PersonFieldElement.SecondGroupFirstNameFormat;
						currentMiddleNameFormat = PersonFieldElement.SecondGroupMiddleNameFormat;
						currentMiddleNameUsage = PersonFieldElement.SecondGroupMiddleNameUsage;
						currentPersonNameOrder = GetPersonNameOrder(PersonFieldElement, sortOption, group);
						currentFirstAndMiddleNameFontStyle = PersonFieldElement.SecondGroupFirstAndMiddleNameFontStyle;
						currentLastNameFontStyle = PersonFieldElement.SecondGroupLastNameFontStyle;
						currentSpaceBetweenLastAndFirstnames = PersonFieldElement.SecondGroupUseNonBreakingSpaceBetweenLastAndFirstName ? nonBreakingSpace : " ";
						currentSpaceInAndBetweenFirstAndMiddlenames = PersonFieldElement.SecondGroupUseNonBreakingSpaceInAndBetweenFirstAndMiddleNames ? nonBreakingSpace : " ";
						currentSpaceBetweenPrefixAndName = PersonFieldElement.SecondGroupUseNonBreakingSpaceBetweenPrefixAndName ? nonBreakingSpace : " ";
						currentHyphenInFirstAndMiddlenames = PersonFieldElement.SecondGroupUseNonBreakingHyphenInFirstAndMiddleNames ? nonBreakingHyphen : "-";
						currentLastNameFirstNameSeparator = PersonFieldElement.SecondGroupLastNameFirstNameSeparator.Text;
						currentLastNameFirstNameSeparatorFontStyle = PersonFieldElement.SecondGroupLastNameFirstNameSeparator.FontStyle;
						currentLastNameFirstNameSeparatorAttribute = "SecondGroupLastNameFirstNameSeparator";
						// A separator font style of 0 is replaced by one interpolated from the
						// same group's last-name and first-name font styles.
						if (currentLastNameFirstNameSeparatorFontStyle == 0)
						{
							currentLastNameFirstNameSeparatorFontStyle = FontStyleUtility.GetInterpolatedFontStyle(PersonFieldElement.SecondGroupLastNameFontStyle, PersonFieldElement.SecondGroupFirstAndMiddleNameFontStyle);
						}
						break;
					case PersonFieldGroup.Last:
						currentFirstNameFormat = PersonFieldElement.LastPersonFirstNameFormat;
						currentMiddleNameFormat = PersonFieldElement.LastPersonMiddleNameFormat;
						currentMiddleNameUsage = PersonFieldElement.LastPersonMiddleNameUsage;
						currentPersonNameOrder = GetPersonNameOrder(PersonFieldElement, sortOption, group);
						currentFirstAndMiddleNameFontStyle = PersonFieldElement.LastPersonFirstAndMiddleNameFontStyle;
						currentLastNameFontStyle = PersonFieldElement.LastPersonLastNameFontStyle;
						currentSpaceBetweenLastAndFirstnames = PersonFieldElement.LastPersonUseNonBreakingSpaceBetweenLastAndFirstName ? nonBreakingSpace : " ";
						currentSpaceInAndBetweenFirstAndMiddlenames = PersonFieldElement.LastPersonUseNonBreakingSpaceInAndBetweenFirstAndMiddleNames ? nonBreakingSpace : " ";
						currentSpaceBetweenPrefixAndName = PersonFieldElement.LastPersonUseNonBreakingSpaceBetweenPrefixAndName ? nonBreakingSpace : " ";
						currentHyphenInFirstAndMiddlenames = PersonFieldElement.LastPersonUseNonBreakingHyphenInFirstAndMiddleNames ? nonBreakingHyphen : "-";
						currentLastNameFirstNameSeparator = PersonFieldElement.LastPersonLastNameFirstNameSeparator.Text;
						currentLastNameFirstNameSeparatorFontStyle = PersonFieldElement.LastPersonLastNameFirstNameSeparator.FontStyle;
						currentLastNameFirstNameSeparatorAttribute = "LastPersonLastNameFirstNameSeparator";
						if (currentLastNameFirstNameSeparatorFontStyle == 0)
						{
							currentLastNameFirstNameSeparatorFontStyle = FontStyleUtility.GetInterpolatedFontStyle(PersonFieldElement.LastPersonLastNameFontStyle, PersonFieldElement.LastPersonFirstAndMiddleNameFontStyle);
						}
						break;
					case PersonFieldGroup.Unknown:
					case PersonFieldGroup.First:
					default:
						currentFirstNameFormat = PersonFieldElement.FirstGroupFirstNameFormat;
						currentMiddleNameFormat = PersonFieldElement.FirstGroupMiddleNameFormat;
						currentMiddleNameUsage = PersonFieldElement.FirstGroupMiddleNameUsage;
						currentPersonNameOrder = GetPersonNameOrder(PersonFieldElement, sortOption, group);
						currentFirstAndMiddleNameFontStyle = PersonFieldElement.FirstGroupFirstAndMiddleNameFontStyle;
						currentLastNameFontStyle = PersonFieldElement.FirstGroupLastNameFontStyle;
						currentSpaceBetweenLastAndFirstnames = PersonFieldElement.FirstGroupUseNonBreakingSpaceBetweenLastAndFirstName ? nonBreakingSpace : " ";
						currentSpaceInAndBetweenFirstAndMiddlenames = PersonFieldElement.FirstGroupUseNonBreakingSpaceInAndBetweenFirstAndMiddleNames ? nonBreakingSpace : " ";
						currentSpaceBetweenPrefixAndName = PersonFieldElement.FirstGroupUseNonBreakingSpaceBetweenPrefixAndName ? nonBreakingSpace : " ";
						currentHyphenInFirstAndMiddlenames = PersonFieldElement.FirstGroupUseNonBreakingHyphenInFirstAndMiddleNames ? nonBreakingHyphen : "-";
						currentLastNameFirstNameSeparator = PersonFieldElement.FirstGroupLastNameFirstNameSeparator.Text;
						currentLastNameFirstNameSeparatorFontStyle = PersonFieldElement.FirstGroupLastNameFirstNameSeparator.FontStyle;
						currentLastNameFirstNameSeparatorAttribute = "FirstGroupLastNameFirstNameSeparator";
						if (currentLastNameFirstNameSeparatorFontStyle == 0)
						{
							currentLastNameFirstNameSeparatorFontStyle = FontStyleUtility.GetInterpolatedFontStyle(PersonFieldElement.FirstGroupLastNameFontStyle, PersonFieldElement.FirstGroupFirstAndMiddleNameFontStyle);
						}
						break;
				}
			}

			bool abbreviateNamePrefixes = PersonFieldElement.AbbreviateNamePrefixes;
			FontStyle namePrefixFontStyle = PersonFieldElement.NamePrefixesFontStyle;

			bool suppressNameSuffix = PersonFieldElement.SuppressNameSuffixes;
			FontStyle nameSuffixFontStyle = PersonFieldElement.NameSuffixesFontStyle;

			string nameSuffixesSeparator = PersonFieldElement.NameSuffixesSeparator.Text;
			FontStyle nameSuffixSeparatorFontStyle = PersonFieldElement.NameSuffixesSeparator.FontStyle;

			// Rasie Before Event
			BeforeFormatPersonEventArgs eBefore = new BeforeFormatPersonEventArgs(person, index, group, isAmbiguityTestCitation)
			{
				_abbreviateNamePrefix = abbreviateNamePrefixes,
				_firstNameFormat = currentFirstNameFormat,
				_firstAndMiddleNameFontStyle = currentFirstAndMiddleNameFontStyle,
				_lastNameFirstNameSeparator = currentLastNameFirstNameSeparator,
				_lastNameFirstNameSeparatorFontStyle = currentLastNameFirstNameSeparatorFontStyle,
				_lastNameFontStyle = currentLastNameFontStyle,
				_middleNameFormat = currentMiddleNameFormat,
				_middleNameUsage = currentMiddleNameUsage,
				_nameOrder = currentPersonNameOrder,
				_namePrefixFontStyle = namePrefixFontStyle,
				_nameSuffixFontStyle = nameSuffixFontStyle,
				_nameSuffixSeparator = nameSuffixesSeparator,
				_nameSuffixSeparatorFontStyle = nameSuffixSeparatorFontStyle,
				_suppressNameSuffix = suppressNameSuffix,
				_spaceBetweenLastAndFirstnames = currentSpaceBetweenLastAndFirstnames,
				_spaceBetweenPrefixAndName = currentSpaceBetweenPrefixAndName,
				_spaceInAndBetweenFirstAndMiddlenames = currentSpaceInAndBetweenFirstAndMiddlenames,
				_hyphenInFirstAndMiddlenames = currentHyphenInFirstAndMiddlenames,
				_sortOption = sortOption,
				_textUnits = textUnits
			};

			// A handler may cancel and return its own units, or change settings, including the
			// person itself, and set Dirty to have them used below.
			OnBeforeFormatPerson(eBefore);

			if (eBefore.Cancel)
			{
				return eBefore.TextUnits;
			}

			if (eBefore.Dirty)
			{
				person = eBefore.Person;
				abbreviateNamePrefixes = eBefore.AbbreviateNamePrefix;
				currentFirstNameFormat = eBefore.FirstNameFormat;
				currentFirstAndMiddleNameFontStyle = eBefore.FirstAndMiddleNameFontStyle;
				currentLastNameFontStyle = eBefore.LastNameFontStyle;
				currentLastNameFirstNameSeparator = eBefore.LastNameFirstNameSeparator;
				currentLastNameFirstNameSeparatorFontStyle = eBefore.LastNameFirstNameSeparatorFontStyle;
				currentMiddleNameFormat = eBefore.MiddleNameFormat;
				currentMiddleNameUsage = eBefore.MiddleNameUsage;
				currentPersonNameOrder = eBefore.NameOrder;
				namePrefixFontStyle = eBefore.NamePrefixFontStyle;
				nameSuffixFontStyle = eBefore.NameSuffixFontStyle;
				nameSuffixesSeparator = eBefore.NameSuffixSeparator;
				nameSuffixSeparatorFontStyle = eBefore.NameSuffixSeparatorFontStyle;
				suppressNameSuffix = eBefore.SuppressNameSuffix;
				currentSpaceBetweenLastAndFirstnames = eBefore.SpaceBetwenLastAndFirstnames;
				currentSpaceBetweenPrefixAndName = eBefore.SpaceBetweenPrefixAndName;
				currentSpaceInAndBetweenFirstAndMiddlenames = eBefore.SpaceInAndBetweenFirstAndMiddlenames;
				currentHyphenInFirstAndMiddlenames = eBefore.HyphenInFirstAndMiddlenames;
				sortOption = eBefore.SortOption;
			}

			// The last-name unit is always created and added, even when empty. For a sort key it
			// carries the resolved sorting name.
			FieldTextUnit textUnitLastName = new FieldTextUnit(PersonFieldElement, sortOption == PersonTextFormatterBibliographySortOption.None ? person.LastName : person.GetLastNameForSortingResolved())
			{
				// OK to always display even if empty
				OriginIElement = PersonFieldElement,
				OriginAttribute = sortOption == PersonTextFormatterBibliographySortOption.None ? "LastName" : "LastNameForSorting",
				FontStyle = currentLastNameFontStyle
			};

			FieldTextUnit firstAndMiddlenames = null;

			// LastNameOnly never formats first names, so firstAndMiddlenames stays null and the
			// branch below prints the last name without a prefix.
			if (currentPersonNameOrder != PersonNameOrder.LastNameOnly)
			{
				firstAndMiddlenames = FormatFirstAndMiddleNames(person, currentFirstNameFormat, currentMiddleNameFormat, currentMiddleNameUsage, currentFirstAndMiddleNameFontStyle, currentSpaceInAndBetweenFirstAndMiddlenames, currentHyphenInFirstAndMiddlenames);
			}
			FieldTextUnit prefix = FormatPrefix(person, abbreviateNamePrefixes, namePrefixFontStyle);
			TextUnitCollection suffix = FormatSuffix(person, suppressNameSuffix, nameSuffixFontStyle, nameSuffixesSeparator, nameSuffixSeparatorFontStyle);

			// Without first or middle name text, the output is prefix, space, last name, then
			// suffix. Under LastNameOnly the prefix is left out, so prefix "van" and last name
			// "Dijk" print only "Dijk".
			if (firstAndMiddlenames == null)
			{
				if (currentPersonNameOrder != PersonNameOrder.LastNameOnly)
				{
					if (prefix != null)
					{
						textUnits.Add(prefix);
						FontStyle s = textUnitLastName != null ? textUnitLastName.FontStyle : 0;
						LiteralTextUnit spaceBetweenPrefixAndName = new LiteralTextUnit(currentSpaceBetweenPrefixAndName, s)
						{
							OriginIElement = PersonFieldElement,
							OriginAttribute = "spaceBetweenPrefixAndName"
						};
						textUnits.Add(spaceBetweenPrefixAndName);
					}
				}
				// add lastname
				textUnits.Add(textUnitLastName);
				if (suffix != null)
				{
					textUnits.AddRange(suffix);
				}
			}
			else
			{
				switch (currentPersonNameOrder)
				{
					// Natural order: first names, space, optional prefix and space, last name,
					// suffix, for example "Anna", " ", "van", " ", "Dijk".
					case PersonNameOrder.FirstNameLastName:
						textUnits.Add(firstAndMiddlenames);
						LiteralTextUnit textUnitLTU = new LiteralTextUnit(currentSpaceBetweenLastAndFirstnames, 0)
						{
							OriginIElement = PersonFieldElement,
							OriginAttribute = "spaceBetweenLastAndFirstnames"
						};
						textUnits.Add(textUnitLTU);
						if (prefix != null)
						{
							textUnits.Add(prefix);
							LiteralTextUnit localLTU = new LiteralTextUnit(currentSpaceBetweenPrefixAndName, 0)
							{
								OriginIElement = PersonFieldElement,
								OriginAttribute = "spaceBetweenPrefixAndName"
							};
							textUnits.Add(localLTU);
						}
						textUnits.Add(textUnitLastName);
						if (suffix != null)
						{
							textUnits.AddRange(suffix);
						}
						break;
					case PersonNameOrder.LastNameFirstName:
						textUnits.Add(textUnitLastName);

						// The default ", " separator is rebuilt from a comma and the group's
						// space, so a no-break-space setting yields a comma followed by U+00A0.
						// Any other separator text is used as configured.
						if (!currentLastNameFirstNameSeparator.Equals(", ", StringComparison.Ordinal))
						{
							LiteralTextUnit localLTU = new LiteralTextUnit(currentLastNameFirstNameSeparator, currentLastNameFirstNameSeparatorFontStyle)
							{
								OriginIElement = PersonFieldElement,
								OriginAttribute = currentLastNameFirstNameSeparatorAttribute
							};

							textUnits.Add(localLTU);
						}
						else
						{
							LiteralTextUnit localLTU = new LiteralTextUnit(string.Format(",{0}", currentSpaceBetweenLastAndFirstnames), currentLastNameFirstNameSeparatorFontStyle)
							{
								OriginIElement = PersonFieldElement,
								OriginAttribute = ", spaceBetweenLastAndFirstnames"
							};

							textUnits.Add(localLTU);
						}

						// In the inverted orders the prefix follows the first names, for example
						// "Dijk", ", ", "Anna", " ", "van". Its space takes the prefix font style.
						textUnits.Add(firstAndMiddlenames);
						if (prefix != null)
						{
							FontStyle c = prefix.FontStyle;
							LiteralTextUnit spaceBetweenPrefixAndName = new LiteralTextUnit(currentSpaceBetweenPrefixAndName, c)
							{
								OriginIElement = PersonFieldElement,
								OriginAttribute = "spaceBetweenPrefixAndName"
							};
							textUnits.Add(spaceBetweenPrefixAndName);
							textUnits.Add(prefix);
						}
						if (suffix != null)
						{
							textUnits.AddRange(suffix);
						}
						break;
					// The compact inverted order puts the plain space setting between last and
					// first names instead of a comma separator, for example "Dijk", " ", "A.".
					case PersonNameOrder.LastNameFirstNameCompact:
						textUnits.Add(textUnitLastName);
						LiteralTextUnit textUnitH = new LiteralTextUnit(currentSpaceBetweenLastAndFirstnames, 0)
						{
							OriginIElement = PersonFieldElement,
							OriginAttribute = "spaceBetweenLastAndFirstnames"
						};
						textUnits.Add(textUnitH);
						textUnits.Add(firstAndMiddlenames);
						if (prefix != null)
						{
							LiteralTextUnit spaceBetweenPrefixAndName = new LiteralTextUnit(currentSpaceBetweenPrefixAndName, 0)
							{
								OriginIElement = PersonFieldElement,
								OriginAttribute = "spaceBetweenPrefixAndName"
							};
							textUnits.Add(spaceBetweenPrefixAndName);
							textUnits.Add(prefix);
						}
						if (suffix != null)
						{
							textUnits.AddRange(suffix);
						}
						break;
				}
			}

			// The after event sees the finished units and may replace them; the returned
			// collection is whatever the arguments hold afterwards.
			AfterFormatPersonEventArgs eAfter = new AfterFormatPersonEventArgs(person, index, group, isAmbiguityTestCitation);
			eAfter.TextUnits = textUnits;
			OnAfterFormatPerson(eAfter);
			return eAfter.TextUnits;
		}

		/// <summary>
		/// Decides whether this field's persons repeat those of the preceding citation. If they do,
		/// it returns a replacement text chosen by the team's gender make-up, framed by the group
		/// prefix and suffix unless those are suppressed. Any unmet condition returns the empty
		/// collection, which tells Format to print names normally. The checks run in this order:
		/// settings and template, ambiguity test, format options, bibliography, multiple citations,
		/// ibidem sequence, footnote or in-text proximity, then team identity.
		/// </summary>
		public TextUnitCollection FormatSpecialSubsequentRepetitionOutput(IList<Person> thesePersons, Citation citation, PersonFieldElement element, Template template, PersonTextFormatterBibliographySortOption sortOption)
		{
			TextUnitCollection textUnits = new TextUnitCollection();

			//Abort if citation is null
			if (citation == null)
			{
				return textUnits;
			}

			//Abort if special handling is not needed
			if (sortOption != PersonTextFormatterBibliographySortOption.None)
			{
				return textUnits;
			}

			if (element == null)
			{
				return textUnits;
			}

			if (element.SubsequentRepetitionOutputActivated == false || !element.IsSubsequentRepetitionOutputSpecified)
			{
				return textUnits;
			}

			if (template == null || template.Elements == null || !template.Elements.Any())
			{
				return textUnits;
			}

			if (template.PersonFieldElements == null || !template.PersonFieldElements.Any())
			{
				return textUnits;
			}

			// The element counts as primary when its Id equals the Id of the template's first
			// element. Only a primary field compares against the previous entry's first person
			// field.
			bool isPrimaryPersonFieldElement = element.Id == template.Elements.First().Id;

			if (thesePersons == null || !thesePersons.Any())
			{
				return textUnits;
			}

			int thesePersonsCount = thesePersons.Count();

			if (!(citation is PublicationCitation))
			{
				return textUnits;
			}

			PlaceholderCitation placeHolderCitation = citation as PlaceholderCitation;

			//Check if ambuiguity - in case of ambiguity test citation a list member does not exist therefore the suppression is not possible
			if (placeHolderCitation != null && placeHolderCitation.IsAmbiguityTest)
			{
				return textUnits;
			}

			//The subsequent repetition is suppressed if „Suppress splicing” is on and „Format 2” (the MAC style besides other styles) is chosen. Those who use MAC also can use the special subsequent repetition
			if ((element.SubsequentRepetitionOutputSuppressedWithFormatOption1 || element.SubsequentRepetitionOutputSuppressedWithFormatOption2 || element.SubsequentRepetitionOutputSuppressedWithFormatOption3) &&
				placeHolderCitation != null &&
				element.SubsequentRepetitionOutputSuppressedWithFormatOption1 == placeHolderCitation.FormatOption1 &&
				element.SubsequentRepetitionOutputSuppressedWithFormatOption2 == placeHolderCitation.FormatOption2 &&
				element.SubsequentRepetitionOutputSuppressedWithFormatOption3 == placeHolderCitation.FormatOption3)
			{
				// Suppression by format options needs at least one option set on the element, and
				// all three options must match the citation's options exactly.
				return textUnits;
			}

			PublicationCitation previousPublicationCitation = citation.PreviousPrintingCitation;

			// The second-previous citation is looked up only when a previous one exists, so a
			// non-null second-previous citation implies a non-null previous one.
			PublicationCitation secondPreviousPublicationCitation = previousPublicationCitation == null ? null : previousPublicationCitation.PreviousPrintingCitation;

			IEnumerable<Person> personsOfPreviousPublicationCitation = null;

			BibliographyCitation bibliographyCitation = citation as BibliographyCitation;

			//Suppress in case of multiple subsequent bibliography entries with identical persons
			if (bibliographyCitation != null)
			{
				// For the primary field, the comparison target is the first person field of the
				// previous citation, and only when a beginning-of-entry output is configured. For
				// any other field it is the preceding person field of the same entry. Without a
				// target list, nothing is substituted.
				if (isPrimaryPersonFieldElement)
				{
					if (element.IsSpecialSubsequentRepetitionOutputSpecifiedForBeginningOfBibliographyEntry || element.IsStandardSubsequentRepetitionOutputSpecifiedForBeginningOfBibliographyEntry)
					{
						if (previousPublicationCitation == null)
						{
							return textUnits;
						}

						personsOfPreviousPublicationCitation = previousPublicationCitation.GetPersonsOfPersonFieldElement(0);
					}
				}
				else
				{
					personsOfPreviousPublicationCitation = bibliographyCitation.GetPersonsOfPreviousPersonFieldElement(element);
				}

				if (personsOfPreviousPublicationCitation == null || !personsOfPreviousPublicationCitation.Any())
				{
					return textUnits;
				}
			}

			//Suppress if "inside multiple citation" is checked
			//In case of bibliography this is not applying because all records of an multiple citation are independent from each other
			//also there is no MultipleCitations IList in a BibliographyCitation
			if (placeHolderCitation != null && placeHolderCitation.IsPartOfMultipleCitation)
			{
				//Suppress if "inside multiple citation" is checked
				if (element.SubsequentRepetitionOutputSuppressedInsideMultipleCitation)
				{
					return textUnits;
				}

				// Only the first citation inside a multiple citation is checked here; later
				// members pass unless the whole multiple citation is suppressed.
				if (placeHolderCitation.IsFirstInMultipleCitation)
				{
					//Suppress if "for first citation inside multiple citation" is checked - this may be optionally combined with "inside multiple citation"
					if (element.SubsequentRepetitionOutputSuppressedForFirstCitationInsideMultipleCitation)
					{
						return textUnits;
					}
				}
			}

			//CHECK CONDITIONS WHEN PreviousPrintingCitation is present
			if (placeHolderCitation != null)
			{
				//Suppress if Ibidem/Idem Sequence is checked and previousCitation has a citation reference
				if (element.SubsequentRepetitionOutputSuppressedInIbidemIdemSequence && secondPreviousPublicationCitation != null && secondPreviousPublicationCitation.Reference != null)
				{
					// Two earlier citations of the same reference in a row suppress the repetition
					// text when the ibidem/idem option is on.
					if (previousPublicationCitation.Reference == secondPreviousPublicationCitation.Reference)
					{
						return textUnits;
					}
				}
			}

			//Special functions when a citation with a single source is placed directly after a citation with multiple sources (multiple citation)
			FootnoteCitation footnoteCitation = citation as FootnoteCitation;
			// A footnote citation needs a footnote citation directly before it in print order;
			// otherwise nothing is substituted.
			if (footnoteCitation != null)
			{
				FootnoteCitation previousFootnoteCitation = previousPublicationCitation as FootnoteCitation;

				if (previousFootnoteCitation == null)
				{
					return textUnits;
				}

				//Suppress if StandardSubsequentRepetitionOutputSuppressedForFirstCitationInsideMultipleCitation is checked and the previous citation is part of a multiple citation
				//In case of bibliography this is not applying because all records of an multiple citation are independent from each other
				if (element.SubsequentRepetitionOutputSuppressedForFirstCitationAfterMultipleCitation && previousFootnoteCitation.IsPartOfMultipleCitation)
				{
					// With the after-multiple option on and the previous citation inside a
					// multiple citation, the text is suppressed unless this citation belongs to
					// that same multiple citation.
					if (footnoteCitation.IsPartOfMultipleCitation && previousFootnoteCitation.MultipleCitation != footnoteCitation.MultipleCitation)
					{
						return textUnits;
					}
					else if (!footnoteCitation.IsPartOfMultipleCitation)
					{
						return textUnits;
					}
				}

				int currentFootnoteIndex = footnoteCitation.FootnoteIndex;
				int previousFootnoteIndex = previousFootnoteCitation.FootnoteIndex;
				FootnoteCitation secondPreviousFootnoteCitation = secondPreviousPublicationCitation as FootnoteCitation;
				// A missing second-previous footnote counts as index 0. In the condition below, &&
				// binds tighter than ||, so three separate rules suppress. First: across-footnotes
				// is on and the footnote numbers differ. Second: across-footnotes is off, the
				// more-than-one option is on and the gap exceeds 1, as with footnotes 5 and 3.
				// Third: across-footnotes is off, the not-solitary option is on, the footnotes are
				// adjacent and the second-previous citation shares the previous footnote.
				int secondPreviousFootnoteIndex = secondPreviousFootnoteCitation == null ? 0 : secondPreviousFootnoteCitation.FootnoteIndex;

				//Suppress if "across footnotes" is not checked and footnotes are not the same or if "across footnotes" is checked, but previous footnote citation contains a single source
				if ((element.SubsequentRepetitionOutputSuppressedAcrossFootnotes && currentFootnoteIndex != previousFootnoteIndex) || (!element.SubsequentRepetitionOutputSuppressedAcrossFootnotes && element.SubsequentRepetitionOutputSuppressedAcrossFootnotesIfSeparatedByMoreThanOneIndexNo) && currentFootnoteIndex - previousFootnoteIndex > 1 || (!element.SubsequentRepetitionOutputSuppressedAcrossFootnotes && element.SubsequentRepetitionOutputSuppressedAcrossFootnotesIfPreviousCitationNotSolitair && currentFootnoteIndex - previousFootnoteIndex == 1 && secondPreviousFootnoteIndex == previousFootnoteIndex))
				{
					return textUnits;
				}

				// Persons come from the previous footnote's first person field. When that is empty
				// and its template is conditional, the reference's authors, editors or
				// organizations are used instead. They are accepted only if the previous and
				// second-previous footnotes cite the same reference, or list the same persons
				// under a Footcit or default rule set with a full entry.
				personsOfPreviousPublicationCitation = previousFootnoteCitation.GetPersonsOfPersonFieldElement(0);

				if (personsOfPreviousPublicationCitation == null || !personsOfPreviousPublicationCitation.Any())
				{
					if (previousFootnoteCitation.Template is ConditionalTemplate)
					{
						personsOfPreviousPublicationCitation = previousFootnoteCitation.Reference?.AuthorsOrEditorsOrOrganizations;

						if (personsOfPreviousPublicationCitation == null || !personsOfPreviousPublicationCitation.Any())
						{
							return textUnits;
						}

						var personsOfSecondPreviousPublicationCitation = secondPreviousFootnoteCitation?.Reference?.AuthorsOrEditorsOrOrganizations;

						bool checkEqualReference = previousFootnoteCitation.Reference != null && secondPreviousFootnoteCitation != null && secondPreviousFootnoteCitation.Reference != null && previousFootnoteCitation.Reference.Equals(secondPreviousFootnoteCitation.Reference);

						bool checkEqualPersons = personsOfPreviousPublicationCitation != null && personsOfSecondPreviousPublicationCitation != null && personsOfPreviousPublicationCitation.Any() && personsOfSecondPreviousPublicationCitation.Any() && personsOfPreviousPublicationCitation.SequenceEqual(personsOfSecondPreviousPublicationCitation) && ((previousFootnoteCitation.RuleSetOverride == RuleSetOverride.None || previousFootnoteCitation.RuleSetOverride == RuleSetOverride.Footcit) && !previousFootnoteCitation.YearOnly && previousFootnoteCitation.Entry != null);

						if (!checkEqualReference && !checkEqualPersons)
						{
							return textUnits;
						}
					}
				}
			}

			// In-text citations follow the same multiple-citation and conditional-template rules
			// as footnotes, without footnote distance rules, and the rule-set check uses Textcit.
			InTextCitation inTextCitation = citation as InTextCitation;
			if (inTextCitation != null)
			{
				//Suppress if StandardSubsequentRepetitionOutputSuppressedForFirstCitationInsideMultipleCitation is checked and the previous citation is part of a multiple citation
				//In case of bibliography this is not applying because all records of an multiple citation are independent from each other
				InTextCitation previousInTextCitation = previousPublicationCitation as InTextCitation;
				if (previousInTextCitation == null)
				{
					return textUnits;
				}

				if (element.SubsequentRepetitionOutputSuppressedForFirstCitationAfterMultipleCitation && previousInTextCitation.IsPartOfMultipleCitation)
				{
					if (inTextCitation.IsPartOfMultipleCitation && previousInTextCitation.MultipleCitation != inTextCitation.MultipleCitation)
					{
						return textUnits;
					}
					else if (!inTextCitation.IsPartOfMultipleCitation)
					{
						return textUnits;
					}
				}

				InTextCitation secondPreviousInTextCitation = secondPreviousPublicationCitation as InTextCitation;

				personsOfPreviousPublicationCitation = previousInTextCitation.GetPersonsOfPersonFieldElement(0);
				if (personsOfPreviousPublicationCitation == null || !personsOfPreviousPublicationCitation.Any())
				{
					if (previousInTextCitation.Template is ConditionalTemplate)
					{
						personsOfPreviousPublicationCitation = previousInTextCitation.Reference?.AuthorsOrEditorsOrOrganizations;

						if (personsOfPreviousPublicationCitation == null || !personsOfPreviousPublicationCitation.Any())
						{
							return textUnits;
						}

						var personsOfSecondPreviousPublicationCitation = secondPreviousInTextCitation?.Reference?.AuthorsOrEditorsOrOrganizations;

						bool checkEqualReference = previousInTextCitation.Reference != null && secondPreviousInTextCitation != null && secondPreviousInTextCitation.Reference != null && previousInTextCitation.Reference.Equals(secondPreviousInTextCitation.Reference);

						bool checkEqualPersons = personsOfPreviousPublicationCitation != null && personsOfSecondPreviousPublicationCitation != null && personsOfPreviousPublicationCitation.Any() && personsOfSecondPreviousPublicationCitation.Any() && personsOfPreviousPublicationCitation.SequenceEqual(personsOfSecondPreviousPublicationCitation) && ((previousInTextCitation.RuleSetOverride == RuleSetOverride.None || previousInTextCitation.RuleSetOverride == RuleSetOverride.Textcit) && !previousInTextCitation.YearOnly && previousInTextCitation.Entry != null);

						if (!checkEqualReference && !checkEqualPersons)
						{
							return textUnits;
						}
					}
				}
			 }

			// Whatever path was taken, a missing or empty comparison list ends here with no
			// substitution.
			if (personsOfPreviousPublicationCitation == null || !personsOfPreviousPublicationCitation.Any())
			{
				return textUnits;
			}

			// Only Full identity allows the replacement, meaning every position matches by Id and
			// both teams have the same length; a partial match prints names normally.
			PersonTeamsCompareResult current_PT_Status = GetPersonTeamsIdentityAndGenderStructure(thesePersons, personsOfPreviousPublicationCitation);

			if (current_PT_Status.Identity == PersonTeamsIdentity.None || current_PT_Status.Identity == PersonTeamsIdentity.Partial)
			{
				return textUnits;
			}

			//DETERMINE OUTPUTS

			TextUnitCollection groupPrefix = new TextUnitCollection();
			TextUnitCollection groupSufix = new TextUnitCollection();
			TextUnitCollection output = new TextUnitCollection();
			//Add group prefix unless it is suppressed

			if (!element.SubsequentRepetitionOutputSuppressGroupPrefix)
			{
				// The prefix choice matches Format: singular text only for one person with
				// singular text set, otherwise the plural text if any.
				if (thesePersonsCount == 1 && !String.IsNullOrEmpty(element.GroupPrefixSingular.Text))
				{
					LiteralTextUnit localLiteralTextUnit = element.GroupPrefixSingular.GetLiteralTextUnit();
					localLiteralTextUnit.OriginIElement = element;
					localLiteralTextUnit.OriginAttribute = "GroupPrefixSingular";
					groupPrefix.Add(localLiteralTextUnit);
				}
				else if (!String.IsNullOrEmpty(element.GroupPrefixPlural.Text))
				{
					LiteralTextUnit localLiteralTextUnit = element.GroupPrefixPlural.GetLiteralTextUnit();
					localLiteralTextUnit.OriginIElement = element;
					localLiteralTextUnit.OriginAttribute = "GroupPrefixPlural";
					groupPrefix.Add(localLiteralTextUnit);
				}
			}

			//Create output unless it is suppressed
			if (bibliographyCitation != null && element.IsSpecialSubsequentRepetitionOutputSpecifiedForBeginningOfBibliographyEntry)
			{
				// At the beginning of a bibliography entry, a single omission text replaces the
				// names regardless of gender.
				LiteralTextUnit localLiteralTextUnit = element.SubsequentRepetitionInBibliographyPersonsOmissionOutput.GetLiteralTextUnit();
				localLiteralTextUnit.OriginIElement = element;
				localLiteralTextUnit.OriginAttribute = "SubsequentRepetitionInBibliographyPersonsOmissionOutput";
				output.Add(localLiteralTextUnit);
			}
			else
			{
				// Otherwise the gender structure selects the replacement text. An empty text, or
				// an Unknown structure, which has no case here, leaves output empty.
				switch (current_PT_Status.GenderStructure)
				{
					case PersonTeamGenderStructure.SingleMale:
						if (!String.IsNullOrEmpty(element.SubsequentRepetitionOutputForSingleMale.Text))
						{
							LiteralTextUnit localLiteralTextUnit = element.SubsequentRepetitionOutputForSingleMale.GetLiteralTextUnit();
							localLiteralTextUnit.OriginIElement = element;
							localLiteralTextUnit.OriginAttribute = "SubsequentRepetitionOutputForSingleMale";
							output.Add(localLiteralTextUnit);
						}
						break;
					case PersonTeamGenderStructure.SingleFemale:
						if (!String.IsNullOrEmpty(element.SubsequentRepetitionOutputForSingleFemale.Text))
						{
							LiteralTextUnit localLiteralTextUnit = element.SubsequentRepetitionOutputForSingleFemale.GetLiteralTextUnit();
							localLiteralTextUnit.OriginIElement = element;
							localLiteralTextUnit.OriginAttribute = "SubsequentRepetitionOutputForSingleFemale";
							output.Add(localLiteralTextUnit);
						}
						break;
					case PersonTeamGenderStructure.SingleNeuter:
						if (!String.IsNullOrEmpty(element.SubsequentRepetitionOutputForSingleNeuter.Text))
						{
							LiteralTextUnit localLiteralTextUnit = element.SubsequentRepetitionOutputForSingleNeuter.GetLiteralTextUnit();
							localLiteralTextUnit.OriginIElement = element;
							localLiteralTextUnit.OriginAttribute = "SubsequentRepetitionOutputForSingleNeuter";
							output.Add(localLiteralTextUnit);
						}
						break;
					case PersonTeamGenderStructure.TeamOfMalesOnly:
						if (!String.IsNullOrEmpty(element.SubsequentRepetitionOutputForTeamOfMalesOnly.Text))
						{
							LiteralTextUnit localLiteralTextUnit = element.SubsequentRepetitionOutputForTeamOfMalesOnly.GetLiteralTextUnit();
							localLiteralTextUnit.OriginIElement = element;
							localLiteralTextUnit.OriginAttribute = "SubsequentRepetitionOutputForTeamOfMalesOnly";
							output.Add(localLiteralTextUnit);
						}
						break;
					case PersonTeamGenderStructure.TeamOfFemalesOnly:
						if (!String.IsNullOrEmpty(element.SubsequentRepetitionOutputForTeamOfFemalesOnly.Text))
						{
							LiteralTextUnit localLiteralTextUnit = element.SubsequentRepetitionOutputForTeamOfFemalesOnly.GetLiteralTextUnit();
							localLiteralTextUnit.OriginIElement = element;
							localLiteralTextUnit.OriginAttribute = "SubsequentRepetitionOutputForTeamOfFemalesOnly";
							output.Add(localLiteralTextUnit);
						}
						break;
					case PersonTeamGenderStructure.TeamOfNeutersOnly:
						if (!String.IsNullOrEmpty(element.SubsequentRepetitionOutputForTeamOfNeutersOnly.Text))
						{
							LiteralTextUnit localLiteralTextUnit = element.SubsequentRepetitionOutputForTeamOfNeutersOnly.GetLiteralTextUnit();
							localLiteralTextUnit.OriginIElement = element;
							localLiteralTextUnit.OriginAttribute = "SubsequentRepetitionOutputForTeamOfNeutersOnly";
							output.Add(localLiteralTextUnit);
						}
						break;
					case PersonTeamGenderStructure.TeamOfMalesAndFemales:
						if (!String.IsNullOrEmpty(element.SubsequentRepetitionOutputForTeamOfMalesAndFemales.Text))
						{
							LiteralTextUnit localLiteralTextUnit = element.SubsequentRepetitionOutputForTeamOfMalesAndFemales.GetLiteralTextUnit();
							localLiteralTextUnit.OriginIElement = element;
							localLiteralTextUnit.OriginAttribute = "SubsequentRepetitionOutputForTeamOfMalesAndFemales";
							output.Add(localLiteralTextUnit);
						}
						break;
					case PersonTeamGenderStructure.TeamOfFemalesAndNeuters:
						if (!String.IsNullOrEmpty(element.SubsequentRepetitionOutputForTeamOfFemalesAndNeuters.Text))
						{
							LiteralTextUnit localLiteralTextUnit = element.SubsequentRepetitionOutputForTeamOfFemalesAndNeuters.GetLiteralTextUnit();
							localLiteralTextUnit.OriginIElement = element;
							localLiteralTextUnit.OriginAttribute = "SubsequentRepetitionOutputForTeamOfFemalesAndNeuters";
							output.Add(localLiteralTextUnit);
						}
						break;
					case PersonTeamGenderStructure.TeamOfMalesAndNeuters:
						if (!String.IsNullOrEmpty(element.SubsequentRepetitionOutputForTeamOfMalesAndNeuters.Text))
						{
							LiteralTextUnit localLiteralTextUnit = element.SubsequentRepetitionOutputForTeamOfMalesAndNeuters.GetLiteralTextUnit();
							localLiteralTextUnit.OriginIElement = element;
							localLiteralTextUnit.OriginAttribute = "SubsequentRepetitionOutputForTeamOfMalesAndNeuters";
							output.Add(localLiteralTextUnit);
						}
						break;
					case PersonTeamGenderStructure.TeamOfMalesFemalesAndNeuters:
						if (!String.IsNullOrEmpty(element.SubsequentRepetitionOutputForTeamOfMalesFemalesAndNeuters.Text))
						{
							LiteralTextUnit localLiteralTextUnit = element.SubsequentRepetitionOutputForTeamOfMalesFemalesAndNeuters.GetLiteralTextUnit();
							localLiteralTextUnit.OriginIElement = element;
							localLiteralTextUnit.OriginAttribute = "SubsequentRepetitionOutputForTeamOfMalesFemalesAndNeuters";
							output.Add(localLiteralTextUnit);
						}
						break;
				}
			}

			//Add group suffix unless it is suppressed

			if (!element.SubsequentRepetitionOutputSuppressGroupSuffix)
			{
				if (thesePersonsCount == 1 && !String.IsNullOrEmpty(element.GroupSuffixSingular.Text))
				{
					LiteralTextUnit localLiteralTextUnit = element.GroupSuffixSingular.GetLiteralTextUnit();
					localLiteralTextUnit.OriginIElement = element;
					localLiteralTextUnit.OriginAttribute = "GroupSuffixSingular";
					groupSufix.Add(localLiteralTextUnit);
				}
				else if (!String.IsNullOrEmpty(element.GroupSuffixPlural.Text))
				{
					LiteralTextUnit localLiteralTextUnit = element.GroupSuffixPlural.GetLiteralTextUnit();
					localLiteralTextUnit.OriginIElement = element;
					localLiteralTextUnit.OriginAttribute = "GroupSuffixPlural";
					groupSufix.Add(localLiteralTextUnit);
				}
			}

			// Without replacement text nothing is returned, not even prefix or suffix, so the
			// normal name output takes over in Format.
			if (!output.Any())
			{
				return textUnits;
			}

			//Compose TextUnitCollection
			if (groupPrefix.Any())
			{
				textUnits.AddRange(groupPrefix);
			}

			textUnits.AddRange(output);

			if (groupSufix.Any())
			{
				textUnits.AddRange(groupSufix);
			}

			return textUnits;
		}

		/// <summary>
		/// Returns the separator and suffix units, or null when the person is null, suffixes are
		/// suppressed or there is no suffix. The separator unit is left out when its text is empty.
		/// </summary>
		private TextUnitCollection FormatSuffix(Person person, bool suppressNameSuffix, FontStyle nameSuffixFontStyle, string nameSuffixesSeparator, FontStyle nameSuffixSeparatorFontStyle)
		{
			if (person == null | suppressNameSuffix)
			{
				return null;
			}

			if (String.IsNullOrEmpty(person.Suffix))
			{
				return null;
			}

			TextUnitCollection textUnits = new TextUnitCollection();

			if (!String.IsNullOrEmpty(nameSuffixesSeparator))
			{
				LiteralTextUnit literalTextUnit = new LiteralTextUnit(nameSuffixesSeparator, nameSuffixSeparatorFontStyle)
				{
					OriginIElement = PersonFieldElement,
					OriginAttribute = "NameSuffixesSeparator"
				};
				textUnits.Add(literalTextUnit);
			}

			FieldTextUnit localFieldTextUnit = new FieldTextUnit(PersonFieldElement, person.Suffix)
			{
				FontStyle = nameSuffixFontStyle,
				OriginIElement = PersonFieldElement,
				OriginAttribute = "Suffix"
			};
			textUnits.Add(localFieldTextUnit);

			return textUnits;
		}

		internal IEnumerable<CitedPerson> GetCitedPersons(IList<Person> persons, Citation citation, PersonFieldElement element, Template template)
		{
			yield break;
		}

		/// <summary>
		/// Chooses the name order for a group. For display it is the group's own setting, and a
		/// LastName sort key uses LastNameOnly. A Full sort key keeps the setting but turns
		/// FirstNameLastName into LastNameFirstName, so the key starts with the last name. Unknown
		/// groups use the first-group setting.
		/// </summary>
		private PersonNameOrder GetPersonNameOrder(PersonFieldElement element, PersonTextFormatterBibliographySortOption sortOption, PersonFieldGroup group)
		{
			switch (sortOption)
			{
				case PersonTextFormatterBibliographySortOption.None:
				default:
					{
						switch (group)
						{
							case PersonFieldGroup.Second:
								return element.SecondGroupPersonNameOrder;
							case PersonFieldGroup.Last:
								return element.LastPersonPersonNameOrder;
							case PersonFieldGroup.Unknown:
							case PersonFieldGroup.First:
							default:
								return element.FirstGroupPersonNameOrder;
						}
					}
				case PersonTextFormatterBibliographySortOption.LastName:
					{
						return PersonNameOrder.LastNameOnly;
					}
				case PersonTextFormatterBibliographySortOption.Full:
					{
						switch (group)
						{
							case PersonFieldGroup.Second:
								return element.SecondGroupPersonNameOrder != PersonNameOrder.FirstNameLastName ? element.SecondGroupPersonNameOrder : PersonNameOrder.LastNameFirstName;
							case PersonFieldGroup.Last:
								return element.LastPersonPersonNameOrder != PersonNameOrder.FirstNameLastName ? element.LastPersonPersonNameOrder : PersonNameOrder.LastNameFirstName;
							case PersonFieldGroup.First:
							default:
								return element.FirstGroupPersonNameOrder != PersonNameOrder.FirstNameLastName ? element.FirstGroupPersonNameOrder : PersonNameOrder.LastNameFirstName;
						}
					}
			}
		}

		/// <summary>
		/// Predicts the group a person would be formatted in from its list position, without
		/// formatting anything. The person is found with IndexOf, so one that is not in the list
		/// gives Unknown. Ambiguity adjustments are not considered, and abbreviation here does not
		/// require AbbreviateUpToPerson to be positive.
		/// </summary>
		public static PersonFieldGroup GetPersonGroup(Person person, IList<Person> persons, PersonFieldElement element)
		{
			// Iterate for identical person
			int personInPersonsIndex = persons.IndexOf(person);
			// Escape if no identical person found
			if (personInPersonsIndex == -1)
			{
				return PersonFieldGroup.Unknown;
			}

			int firstGroupLength = element.FirstGroupLength;
			bool abbreviateIfMoreThanPersonsAndAbbreviate = element.Abbreviate
															&& element.AbbreviateIfMoreThanPersons > 0
															&& persons.Count > element.AbbreviateIfMoreThanPersons;
			bool addLastPersonIfAbbreviated = abbreviateIfMoreThanPersonsAndAbbreviate ? element.AddLastPersonIfAbbreviated : false;
			bool useDifferentLastPersonFormatting = element.UseDifferentFormatForLastPerson;
			int abbreviateTo = element.AbbreviateUpToPerson;

			// Determine the group of the person
			if (!abbreviateIfMoreThanPersonsAndAbbreviate)
			{
				// Without abbreviation, the final entry of two or more is Last when a separate
				// last format is enabled. A FirstGroupLength of -1, or an index below it, gives
				// First. Everything else is Second, which includes every index when
				// FirstGroupLength is 0.
				if (useDifferentLastPersonFormatting && persons.Count >= 2 && personInPersonsIndex == persons.Count - 1)
				{
					return PersonFieldGroup.Last;
				}
				if (firstGroupLength == -1 || personInPersonsIndex < firstGroupLength)
				{
					return PersonFieldGroup.First;
				}

				return PersonFieldGroup.Second;
			}
			else
			{
				// With abbreviation, only indices below AbbreviateUpToPerson are kept, and the
				// last kept one can be Last. Example: five persons, threshold 3, up-to 2,
				// FirstGroupLength -1. Indices 0 and 1 are First, with 1 becoming Last when a
				// separate last format is on, and 2 to 4 are Suppressed.
				if (useDifferentLastPersonFormatting && persons.Count >= 2 && personInPersonsIndex == abbreviateTo - 1)
				{
					return PersonFieldGroup.Last;
				}
				if (firstGroupLength == -1)
				{
					if (personInPersonsIndex < abbreviateTo)
					{
						return PersonFieldGroup.First;
					}
					return PersonFieldGroup.Suppressed;
				}
				if (personInPersonsIndex < firstGroupLength && personInPersonsIndex < abbreviateTo)
				{
					return PersonFieldGroup.First;
				}
				if (personInPersonsIndex >= firstGroupLength && personInPersonsIndex < abbreviateTo)
				{
					return PersonFieldGroup.Second;
				}

				return PersonFieldGroup.Suppressed;
			}
		}

		/// <summary>
		/// Compares two teams position by position and reports how far they match, plus the gender
		/// mix of the matching persons. Matching stops at the first position where either side is
		/// missing or the Ids differ.
		/// </summary>
		public static PersonTeamsCompareResult GetPersonTeamsIdentityAndGenderStructure(IEnumerable<Person> personsA, IEnumerable<Person> personsB)
		{
			PersonTeamsIdentity teamsIdentity = PersonTeamsIdentity.None;

			PersonTeamGenderStructure genderStructure = PersonTeamGenderStructure.Unknown;

			int totalPersonCount = 0;

			//compare the two teams person by person
			var collectionPersonPairs = GetPersonPairsByIndexPosition(personsA, personsB);
			int collectionPersonPairsCount = collectionPersonPairs.Count();

			//helping variables to determine team gender structure
			int countPairs = 0;
			int countMales = 0;
			int countFemales = 0;
			int countNeuters = 0;

			for (int i = 0; i < collectionPersonPairs.Count(); i++)
			{
				Person personX = collectionPersonPairs.ElementAt(i).Item1;
				Person personY = collectionPersonPairs.ElementAt(i).Item2;

				if (personX == null || personY == null)
				{
					break;
				}

				if (!personX.Id.Equals(personY.Id))
				{
					break;
				}

				countPairs++;

				if (personX.Sex == Sex.Male)
				{
					countMales++;
				}
				else if (personX.Sex == Sex.Female)
				{
					countFemales++;
				}
				else if (personX.Sex == Sex.Unknown || personX.Sex == Sex.None)
				{
					countNeuters++;
				}
			}

			// None when the first position already fails; Full when every pair matched, which
			// needs equal lengths because a missing partner ends the loop; Partial otherwise.
			// Example: teams [A, B] and [A, B, C] give three pairs and two matches, so Partial.
			if (countPairs == 0)
			{
				teamsIdentity = PersonTeamsIdentity.None;
			}
			else if (countPairs == collectionPersonPairsCount)
			{
				teamsIdentity = PersonTeamsIdentity.Full;
			}
			else if (countPairs < collectionPersonPairsCount)
			{
				teamsIdentity = PersonTeamsIdentity.Partial;
			}

			// The count reported is the number of matched pairs, not the size of either team.
			totalPersonCount = countPairs;

			//DETERMINE PersonTeamGenderStructure
			if (countPairs == 1 && countMales == 1)
			{
				genderStructure = PersonTeamGenderStructure.SingleMale;
			}
			else if (countPairs == 1 && countFemales == 1)
			{
				genderStructure = PersonTeamGenderStructure.SingleFemale;
			}
			else if (countPairs == 1 && countNeuters == 1)
			{
				genderStructure = PersonTeamGenderStructure.SingleNeuter;
			}
			else if (countPairs > 1 && countMales == countPairs)
			{
				genderStructure = PersonTeamGenderStructure.TeamOfMalesOnly;
			}
			else if (countPairs > 1 && countFemales == countPairs)
			{
				genderStructure = PersonTeamGenderStructure.TeamOfFemalesOnly;
			}
			else if (countPairs > 1 && countNeuters == countPairs)
			{
				genderStructure = PersonTeamGenderStructure.TeamOfNeutersOnly;
			}
			else if (countPairs > 1 && countMales + countFemales == countPairs)
			{
				genderStructure = PersonTeamGenderStructure.TeamOfMalesAndFemales;
			}
			else if (countPairs > 1 && countFemales + countNeuters == countPairs)
			{
				genderStructure = PersonTeamGenderStructure.TeamOfFemalesAndNeuters;
			}
			else if (countPairs > 1 && countMales + countNeuters == countPairs)
			{
				genderStructure = PersonTeamGenderStructure.TeamOfMalesAndNeuters;
			}
			else if (countPairs >= 3 && countMales >= 1 && countFemales >= 1 && countNeuters >= 1 && countMales + countFemales + countNeuters == countPairs)
			{
				genderStructure = PersonTeamGenderStructure.TeamOfMalesFemalesAndNeuters;
			}
			else
			{
				genderStructure = PersonTeamGenderStructure.Unknown;
			}

			return new PersonTeamsCompareResult(teamsIdentity, genderStructure, totalPersonCount);
		}

		/// <summary>
		/// Pairs the two sequences by index up to the longer length, padding the shorter side with
		/// null: [A, B] and [A] give (A, A) and (B, null). Null or empty inputs on both sides give
		/// no pairs. Pairs are produced lazily each time the result is enumerated.
		/// </summary>
		private static IEnumerable<Tuple<Person, Person>> GetPersonPairsByIndexPosition(IEnumerable<Person> personsX, IEnumerable<Person> personsY)
		{
			int personsXCount = personsX == null || !personsX.Any() ? 0 : personsX.Count();
			int personsYCount = personsY == null || !personsY.Any() ? 0 : personsY.Count();

			int maxCount = Math.Max(personsXCount, personsYCount);

			if (maxCount == 0)
			{
				yield break;
			}

			for (int i = 0; i < maxCount; i++)
			{
				Person personX = personsX == null ? null : personsX.ElementAtOrDefault(i);
				Person personY = personsY == null ? null : personsY.ElementAtOrDefault(i);

				yield return new Tuple<Person, Person>(personX, personY);
			}
		}

		#endregion Private Methods

		#region Static Methods

		/// <summary>
		/// True for Unicode punctuation, separators and whitespace, so '-', '.', ',' and ' '
		/// qualify while letters and digits do not. The null character returns false.
		/// </summary>
		public static bool IsWordSeparatingChar(char value)
		{
			if (value == 0)
			{
				return false;
			}
			return (char.IsPunctuation(value) || char.IsSeparator(value) || char.IsWhiteSpace(value));
		}

		#endregion Static Methods

		#region Events

		/// <summary>
		/// Raised once per organization before formatting; handlers can cancel or change the
		/// settings through the event arguments.
		/// </summary>
		public event EventHandler<BeforeFormatOrganizationEventArgs> BeforeFormatOrganization;

		/// <summary>
		/// Events are raised with the PersonFieldElement as sender rather than the formatter, and
		/// not at all when no element is set.
		/// </summary>
		protected virtual void OnBeforeFormatOrganization(BeforeFormatOrganizationEventArgs e)
		{
			if (PersonFieldElement != null)
			{
				BeforeFormatOrganization?.Invoke(PersonFieldElement, e);
			}
		}

		/// <summary>
		/// Raised once per natural person before formatting, with the resolved settings and the
		/// empty result collection.
		/// </summary>
		public event EventHandler<BeforeFormatPersonEventArgs> BeforeFormatPerson;

		protected virtual void OnBeforeFormatPerson(BeforeFormatPersonEventArgs e)
		{
			if (PersonFieldElement != null)
			{
				BeforeFormatPerson?.Invoke(PersonFieldElement, e);
			}
		}

		/// <summary>
		/// Raised after an organization has been formatted; handlers may replace the units.
		/// </summary>
		public event EventHandler<AfterFormatOrganizationEventArgs> AfterFormatOrganization;

		protected virtual void OnAfterFormatOrganization(AfterFormatOrganizationEventArgs e)
		{
			if (PersonFieldElement != null)
			{
				AfterFormatOrganization?.Invoke(PersonFieldElement, e);
			}
		}

		/// <summary>
		/// Raised after a person has been formatted; the units left on the arguments become the
		/// result.
		/// </summary>
		public event EventHandler<AfterFormatPersonEventArgs> AfterFormatPerson;

		protected virtual void OnAfterFormatPerson(AfterFormatPersonEventArgs e)
		{
			if (PersonFieldElement != null)
			{
				AfterFormatPerson?.Invoke(PersonFieldElement, e);
			}
		}

		#endregion Events
	}
}
