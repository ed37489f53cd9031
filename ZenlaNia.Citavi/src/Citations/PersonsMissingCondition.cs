/*
 * Evaluates a group of person-missing conditions together. It returns true only when every person
 * field (authors, editors, organizations) that the given conditions ask for and the reference's
 * type uses is empty. A null citation or reference gives false.
 */
using System.Collections.Generic;
using System.Linq;

namespace ZenlaNia.Citavi.Citations
{
    internal static class PersonsMissingCondition
    {
        #region Methods

        internal static bool IsMet(IEnumerable<TemplateCondition> conditions, Citation citation)
        {
            if (citation == null) return false;
            if (citation.Reference == null) return false;
            // Capacity 3 covers the three kinds, and each kind is added once no matter how many
            // matching conditions appear.
            var coreFieldIds = new List<ReferenceTypeCoreFieldId>(3);
            if (conditions.Any(item => item is AuthorsMissingTemplateCondition)) coreFieldIds.Add(ReferenceTypeCoreFieldId.Authors);
            if (conditions.Any(item => item is EditorsMissingTemplateCondition)) coreFieldIds.Add(ReferenceTypeCoreFieldId.Editors);
            if (conditions.Any(item => item is OrganizationsMissingTemplateCondition)) coreFieldIds.Add(ReferenceTypeCoreFieldId.Organizations);
            // The join keeps only requested ids that are core fields of the reference type. So
            // asking for Editors on a type without an Editors core field checks nothing for it,
            // and if nothing remains the method returns true.
            foreach (var coreFieldId in citation.Reference.ReferenceType.CoreFields.Join(coreFieldIds, coreField => coreField.CoreFieldId, coreFieldId => coreFieldId, (coreField, coreFieldId) => coreFieldId))
                switch (coreFieldId)
                {
                    case ReferenceTypeCoreFieldId.Authors:
                        if (citation.Reference.Authors.Any()) return false;
                        break;
                    case ReferenceTypeCoreFieldId.Editors:
                        if (citation.Reference.Editors.Any()) return false;
                        break;
                    case ReferenceTypeCoreFieldId.Organizations:
                        if (citation.Reference.Organizations.Any()) return false;
                        break;
                }
            return true;
        }

        #endregion
    }
}
