/*
 * Ties one person to the citation and person field element it is printed through, so the field
 * element determines the role and the citation determines the reference. The three printing flags
 * are filled in while output is formatted; the duplicate-last-name and printed-before setters are
 * internal to this assembly.
 */
using System;
using ZenlaNia.Citavi.Metadata;

namespace ZenlaNia.Citavi.Citations
{
    public class CitedPerson
    {
        Citation _citation;
        PersonFieldElement _fieldElement;
        Person _person;

        bool _hasDuplicatePrintingLastName;
        bool? _isPrinting;

        bool _isPrintedBefore;

        public CitedPerson(Person person, Citation citation, PersonFieldElement fieldElement, bool? isPrinting = null)
        {
            // All three references are required; each null argument raises ArgumentNullException.
            if (person is null)
                throw new ArgumentNullException("Person must not be null");

            if (citation is null)
                throw new ArgumentNullException("Citation must not be null");

            if (fieldElement is null)
                throw new ArgumentNullException("PersonFieldElement nust not be null");


            _person = person;
            _citation = citation;
            _fieldElement = fieldElement;
            _isPrinting = isPrinting;
        }

        public Citation Citation => _citation;

        PersonFieldElement FieldElement => _fieldElement;

        public Person Person => _person;

        /// <summary>
        /// Maps the field element's property to a role. The combined authors, editors or
        /// organizations field takes the role the reference resolves for itself. Any property not
        /// listed throws NotImplementedException.
        /// </summary>
        public PersonRole PersonRole
        {
            get
            {
                switch (FieldElement.PropertyId)
                {
                    case ReferencePropertyId.Authors:
                        return PersonRole.Author;
                    case ReferencePropertyId.Editors:
                        return PersonRole.Editor;
                    case ReferencePropertyId.Organizations:
                        return PersonRole.Organization;
                    case ReferencePropertyId.AuthorsOrEditorsOrOrganizations:
                        return Citation.Reference.AuthorsOrEditorsOrOrganizationsPersonRoleResolved;
                    case ReferencePropertyId.OthersInvolved:
                        return PersonRole.OthersInvolved;
                    case ReferencePropertyId.Collaborators:
                        return PersonRole.Collaborator;
                    case ReferencePropertyId.SeriesTitleEditors:
                        return PersonRole.SeriesTitleEditor;
                    default:
                        throw new NotImplementedException("Welche PersonRole haben wir vergessen?");
                }
            }
        }

        /// <summary>
        /// Nullable so that "not yet decided" (null) is distinct from an explicit true or false.
        /// </summary>
        public bool? IsPrinting
        {
            get => _isPrinting;
            set => _isPrinting = value;
        }

        public bool IsPrintedBefore
        {
            get => _isPrintedBefore;
            internal set => _isPrintedBefore = value;
        }

        public bool HasDuplicatePrintingLastName
        {
            get => _hasDuplicatePrintingLastName;
            internal set => _hasDuplicatePrintingLastName = value;
        }
    }
}
