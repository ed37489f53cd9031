/*
 * Holds one person's name parts, notes, abbreviation and role as plain strings while data moves
 * between field-by-field import values and a Person. Values arrive one at a time through SetValue,
 * keyed by ImportFieldType, and are read back through GetValue or combined into one display string
 * by GetFormattedName. The eight field types of each kind, covering every role and its
 * parent-reference variant, all land in the same field. IsValid tells whether enough name data has
 * arrived, and SetEmpty clears the instance so it can collect another person's fields.
 */
using ZenlaNia.ApplicationInsights;

namespace ZenlaNia.Citavi.DataExchange.Proxy
{
    internal class PersonProxy
    {
        /// <summary>
        /// Every string field starts as empty rather than null, so the Length checks in IsValid and
        /// GetValue and the appending in SetValue's notes branch work on a fresh instance.
        /// </summary>
        public string Abbreviation = string.Empty;
        public string FirstName = string.Empty;
        public string LastName = string.Empty;
        public string MiddleName = string.Empty;
        public string Notes = string.Empty;
        /// <summary>
        /// PersonRole has no initializer, so it holds the enum's default value until a constructor
        /// or SetEmpty sets it; no field type handled by GetValue or SetValue reads or writes it.
        /// </summary>
        public PersonRole PersonRole;

        public string Prefix = string.Empty;
        public string Suffix = string.Empty;
        public string Title = string.Empty;

        /// <summary>
        /// Leaves every field at its initializer, which gives an instance that IsValid reports as
        /// invalid.
        /// </summary>
        internal PersonProxy()
        { }

        /// <summary>
        /// Copies the name parts, notes, prefix, suffix and title from the given Person;
        /// Abbreviation stays empty and PersonRole keeps its default value.
        /// </summary>
        internal PersonProxy(Person person)
        {
            FirstName = person.FirstName;
            LastName = person.LastName;
            MiddleName = person.MiddleName;
            Notes = person.Notes;
            Prefix = person.Prefix;
            Suffix = person.Suffix;
            Title = person.Title;
        }

        /// <summary>
        /// Sets only the role; all names stay empty, so IsValid is false until SetValue supplies a
        /// first or last name.
        /// </summary>
        internal PersonProxy(PersonRole personRole)
        {
            PersonRole = personRole;
        }

        /// <summary>
        /// A middle name, prefix, title or notes alone do not make the person valid; at least one
        /// of first or last name must be non-empty.
        /// </summary>
        public bool IsValid => LastName.Length > 0 || FirstName.Length > 0;

        public string GetFormattedName(PersonTextParserSettings parserSettings)
        {
            // The layout follows the sequence in the parser settings, and a middle name, when
            // present, always comes right after the first name.
            switch (parserSettings.Sequence)
            {
                case PersonNameSequence.FirstnameLastname:
                    // Only trailing spaces are trimmed, so FirstName "Ada" with no last name gives
                    // "Ada " and then "Ada".
                    return string.IsNullOrEmpty(MiddleName) ? $"{FirstName} {LastName}".TrimEnd(' ') : $"{FirstName} {MiddleName} {LastName}".TrimEnd(' ');
                // None is handled exactly like LastnameFirstnameWithComma.
                case PersonNameSequence.None:
                case PersonNameSequence.LastnameFirstnameWithComma:
                    // Trailing spaces and commas are both trimmed, so LastName "Lovelace" with an
                    // empty first name gives "Lovelace, " and then "Lovelace"; with FirstName
                    // "Ada" added it gives "Lovelace, Ada".
                    return string.IsNullOrEmpty(MiddleName) ? $"{LastName}, {FirstName}".TrimEnd(' ', ',') : $"{LastName}, {FirstName} {MiddleName}".TrimEnd(' ', ',');
                case PersonNameSequence.LastnameFirstnameWithoutComma:
                    // Same layout as the comma form without the comma, so only spaces need
                    // trimming.
                    return string.IsNullOrEmpty(MiddleName) ? $"{LastName} {FirstName}".TrimEnd(' ') : $"{LastName} {FirstName} {MiddleName}".TrimEnd(' ');

                default:
                    // A sequence value not listed above gives an empty string rather than an
                    // exception.
                    return string.Empty;
            }
        }

        public string GetValue(ImportFieldType fieldType)
        {
            // The field type picks which part of the name is read, not which role is asked for:
            // authors, collaborators, editors and others involved, each also in a parent-reference
            // form, all read the same field.
            switch (fieldType)
            {
                case ImportFieldType.AuthorsFirstName:
                case ImportFieldType.CollaboratorsFirstName:
                case ImportFieldType.EditorsFirstName:
                case ImportFieldType.OthersInvolvedFirstName:
                case ImportFieldType.ParentReferenceAuthorsFirstName:
                case ImportFieldType.ParentReferenceCollaboratorsFirstName:
                case ImportFieldType.ParentReferenceEditorsFirstName:
                case ImportFieldType.ParentReferenceOthersInvolvedFirstName:
                    return FirstName;

                case ImportFieldType.AuthorsFullName:
                case ImportFieldType.CollaboratorsFullName:
                case ImportFieldType.EditorsFullName:
                case ImportFieldType.OthersInvolvedFullName:
                case ImportFieldType.ParentReferenceAuthorsFullName:
                case ImportFieldType.ParentReferenceCollaboratorsFullName:
                case ImportFieldType.ParentReferenceEditorsFullName:
                case ImportFieldType.ParentReferenceOthersInvolvedFullName:
                    // Always uses "Last, First Middle", whatever sequence the parser settings
                    // name. With only LastName "Lovelace" this gives "Lovelace" after trimming,
                    // since a trailing comma is dropped after whitespace. Semicolons
                    // are stripped from the ends first, then whitespace, then a trailing comma.
                    return (LastName.Length == 0 && FirstName.Length == 0 && MiddleName.Length == 0) ? string.Empty : $"{LastName}, {FirstName} {MiddleName}".Trim(';').Trim().TrimEnd(',');

                case ImportFieldType.AuthorsLastName:
                case ImportFieldType.CollaboratorsLastName:
                case ImportFieldType.EditorsLastName:
                case ImportFieldType.OthersInvolvedLastName:
                case ImportFieldType.ParentReferenceAuthorsLastName:
                case ImportFieldType.ParentReferenceCollaboratorsLastName:
                case ImportFieldType.ParentReferenceEditorsLastName:
                case ImportFieldType.ParentReferenceOthersInvolvedLastName:
                    return LastName;

                case ImportFieldType.AuthorsMiddleName:
                case ImportFieldType.CollaboratorsMiddleName:
                case ImportFieldType.EditorsMiddleName:
                case ImportFieldType.OthersInvolvedMiddleName:
                case ImportFieldType.ParentReferenceAuthorsMiddleName:
                case ImportFieldType.ParentReferenceCollaboratorsMiddleName:
                case ImportFieldType.ParentReferenceEditorsMiddleName:
                case ImportFieldType.ParentReferenceOthersInvolvedMiddleName:
                    return MiddleName;

                case ImportFieldType.AuthorsNotes:
                case ImportFieldType.CollaboratorsNotes:
                case ImportFieldType.EditorsNotes:
                case ImportFieldType.OthersInvolvedNotes:
                case ImportFieldType.ParentReferenceAuthorsNotes:
                case ImportFieldType.ParentReferenceCollaboratorsNotes:
                case ImportFieldType.ParentReferenceEditorsNotes:
                case ImportFieldType.ParentReferenceOthersInvolvedNotes:
                    return Notes;

                case ImportFieldType.AuthorsPrefix:
                case ImportFieldType.CollaboratorsPrefix:
                case ImportFieldType.EditorsPrefix:
                case ImportFieldType.OthersInvolvedPrefix:
                case ImportFieldType.ParentReferenceAuthorsPrefix:
                case ImportFieldType.ParentReferenceCollaboratorsPrefix:
                case ImportFieldType.ParentReferenceEditorsPrefix:
                case ImportFieldType.ParentReferenceOthersInvolvedPrefix:
                    return Prefix;

                case ImportFieldType.AuthorsSuffix:
                case ImportFieldType.CollaboratorsSuffix:
                case ImportFieldType.EditorsSuffix:
                case ImportFieldType.OthersInvolvedSuffix:
                case ImportFieldType.ParentReferenceAuthorsSuffix:
                case ImportFieldType.ParentReferenceCollaboratorsSuffix:
                case ImportFieldType.ParentReferenceEditorsSuffix:
                case ImportFieldType.ParentReferenceOthersInvolvedSuffix:
                    return Suffix;

                case ImportFieldType.AuthorsTitle:
                case ImportFieldType.CollaboratorsTitle:
                case ImportFieldType.EditorsTitle:
                case ImportFieldType.OthersInvolvedTitle:
                case ImportFieldType.ParentReferenceAuthorsTitle:
                case ImportFieldType.ParentReferenceCollaboratorsTitle:
                case ImportFieldType.ParentReferenceEditorsTitle:
                case ImportFieldType.ParentReferenceOthersInvolvedTitle:
                    return Title;

                // AuthorsAbbreviation is listed last in this group; case order in a switch does
                // not affect which label matches.
                case ImportFieldType.CollaboratorsAbbreviation:
                case ImportFieldType.EditorsAbbreviation:
                case ImportFieldType.OthersInvolvedAbbreviation:
                case ImportFieldType.ParentReferenceAuthorsAbbreviation:
                case ImportFieldType.ParentReferenceCollaboratorsAbbreviation:
                case ImportFieldType.ParentReferenceEditorsAbbreviation:
                case ImportFieldType.ParentReferenceOthersInvolvedAbbreviation:
                case ImportFieldType.AuthorsAbbreviation:
                    return Abbreviation;

                // Field types outside the person groups, such as quotation or task fields, are
                // logged as an error trace through Telemetry and answered with an empty string, so
                // a mismatched field type does not throw here.
                default:
                    Telemetry.TrackTrace("ImportFieldType not supported", SeverityLevel.Error, ("FieldType", fieldType));
                    return string.Empty;
            }
        }

        /// <summary>
        /// Restores every string field to empty and sets the role explicitly.
        /// </summary>
        public void SetEmpty()
        {
            Abbreviation = string.Empty;
            FirstName = string.Empty;
            LastName = string.Empty;
            MiddleName = string.Empty;
            Notes = string.Empty;
            // Author is set by name, so after SetEmpty the role is Author whatever the enum's
            // default value is.
            PersonRole = PersonRole.Author;
            Prefix = string.Empty;
            Suffix = string.Empty;
            Title = string.Empty;
        }

        public void SetValue(ImportFieldType fieldType, string value)
        {
            // Uses the same groups as GetValue, but has no default branch: an unsupported field
            // type is ignored and nothing is logged.
            switch (fieldType)
            {
                case ImportFieldType.AuthorsFirstName:
                case ImportFieldType.CollaboratorsFirstName:
                case ImportFieldType.EditorsFirstName:
                case ImportFieldType.OthersInvolvedFirstName:
                case ImportFieldType.ParentReferenceAuthorsFirstName:
                case ImportFieldType.ParentReferenceCollaboratorsFirstName:
                case ImportFieldType.ParentReferenceEditorsFirstName:
                case ImportFieldType.ParentReferenceOthersInvolvedFirstName:
                    // Plain fields are overwritten, so when the same field arrives twice the last
                    // value wins.
                    FirstName = value;
                    break;

                case ImportFieldType.AuthorsLastName:
                case ImportFieldType.CollaboratorsLastName:
                case ImportFieldType.EditorsLastName:
                case ImportFieldType.OthersInvolvedLastName:
                case ImportFieldType.ParentReferenceAuthorsLastName:
                case ImportFieldType.ParentReferenceCollaboratorsLastName:
                case ImportFieldType.ParentReferenceEditorsLastName:
                case ImportFieldType.ParentReferenceOthersInvolvedLastName:
                    LastName = value;
                    break;

                case ImportFieldType.AuthorsMiddleName:
                case ImportFieldType.CollaboratorsMiddleName:
                case ImportFieldType.EditorsMiddleName:
                case ImportFieldType.OthersInvolvedMiddleName:
                case ImportFieldType.ParentReferenceAuthorsMiddleName:
                case ImportFieldType.ParentReferenceCollaboratorsMiddleName:
                case ImportFieldType.ParentReferenceEditorsMiddleName:
                case ImportFieldType.ParentReferenceOthersInvolvedMiddleName:
                    MiddleName = value;
                    break;

                case ImportFieldType.AuthorsNotes:
                case ImportFieldType.CollaboratorsNotes:
                case ImportFieldType.EditorsNotes:
                case ImportFieldType.OthersInvolvedNotes:
                case ImportFieldType.ParentReferenceAuthorsNotes:
                case ImportFieldType.ParentReferenceCollaboratorsNotes:
                case ImportFieldType.ParentReferenceEditorsNotes:
                case ImportFieldType.ParentReferenceOthersInvolvedNotes:
                    // Notes is the only field that accumulates: the first value is stored as is,
                    // and each later one is joined with a carriage return and line feed, so "a"
                    // then "b" gives "a", a line break, then "b".
                    if (Notes.Length > 0)
                        Notes += "\r\n" + value;
                    else
                        Notes = value;
                    break;

                case ImportFieldType.AuthorsPrefix:
                case ImportFieldType.CollaboratorsPrefix:
                case ImportFieldType.EditorsPrefix:
                case ImportFieldType.OthersInvolvedPrefix:
                case ImportFieldType.ParentReferenceAuthorsPrefix:
                case ImportFieldType.ParentReferenceCollaboratorsPrefix:
                case ImportFieldType.ParentReferenceEditorsPrefix:
                case ImportFieldType.ParentReferenceOthersInvolvedPrefix:
                    Prefix = value;
                    break;

                case ImportFieldType.AuthorsSuffix:
                case ImportFieldType.CollaboratorsSuffix:
                case ImportFieldType.EditorsSuffix:
                case ImportFieldType.OthersInvolvedSuffix:
                case ImportFieldType.ParentReferenceAuthorsSuffix:
                case ImportFieldType.ParentReferenceCollaboratorsSuffix:
                case ImportFieldType.ParentReferenceEditorsSuffix:
                case ImportFieldType.ParentReferenceOthersInvolvedSuffix:
                    Suffix = value;
                    break;

                case ImportFieldType.AuthorsTitle:
                case ImportFieldType.CollaboratorsTitle:
                case ImportFieldType.EditorsTitle:
                case ImportFieldType.OthersInvolvedTitle:
                case ImportFieldType.ParentReferenceAuthorsTitle:
                case ImportFieldType.ParentReferenceCollaboratorsTitle:
                case ImportFieldType.ParentReferenceEditorsTitle:
                case ImportFieldType.ParentReferenceOthersInvolvedTitle:
                    Title = value;
                    break;

                case ImportFieldType.CollaboratorsAbbreviation:
                case ImportFieldType.EditorsAbbreviation:
                case ImportFieldType.OthersInvolvedAbbreviation:
                case ImportFieldType.ParentReferenceAuthorsAbbreviation:
                case ImportFieldType.ParentReferenceCollaboratorsAbbreviation:
                case ImportFieldType.ParentReferenceEditorsAbbreviation:
                case ImportFieldType.ParentReferenceOthersInvolvedAbbreviation:
                case ImportFieldType.AuthorsAbbreviation:
                    Abbreviation = value;
                    break;
            }
        }
    }
}
