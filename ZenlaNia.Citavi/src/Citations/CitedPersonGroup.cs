/*
 * Abstract read-only list of CitedPerson entries. Its internal constructor wraps the given list
 * without copying it, so only this assembly can derive from it and later changes to that list show
 * through. PropertyId reports None when there is no field element.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using ZenlaNia.Citavi.Metadata;

namespace ZenlaNia.Citavi.Citations
{
    public abstract class CitedPersonGroup : ReadOnlyCollection<CitedPerson>
    {
        internal CitedPersonGroup(IList<CitedPerson> list)
            : base(list)
        {
        }

        public Citation Citation => null;

        public PersonFieldElement FieldElement => null;

        public ReferencePropertyId PropertyId
        {
            get
            {
                if (FieldElement == null)
                    return ReferencePropertyId.None;
                else
                    return FieldElement.PropertyId;
            }
        }
    }
}
