/*
 * Decides which change notifications from a reference collection the navigation grid wrapper
 * should ignore. A filter held on MainForm is asked first, and its answer is final only when it
 * reports an override. Otherwise only Changed notifications can be ignored. Within those, a fixed
 * list of properties is never ignored, Categories, Groups and Keywords are ignored in one narrow
 * case, and any other property is ignored.
 */
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Collections;
using ZenlaNia.Controls;


namespace ZenlaNia.Citavi.Shell
{
    internal sealed class ReferenceNavigationGridDisplayCollection : BindingCollectionWrapper<Reference, ReferenceNavigationGridDisplayItem>
    {

        #region Constructors

        public ReferenceNavigationGridDisplayCollection(UltraGrid ultraGrid, NotificationCollection<Reference> collection, IBindingCollectionFilter<Reference> filter = null) : base(ultraGrid, collection, filter)
        {
        }

        #endregion

        #region Methods

        protected override bool ShouldIgnoreSourceCollectionChange(CollectionChangedEventArgs<Reference> e)
        {
            if (MainForm.NavigationGridCollectionFilter != null)
            {
                // The filter's return value counts only when it sets shouldOverride; if it does
                // not, that value is discarded and the rules below apply.
                var result = MainForm.NavigationGridCollectionFilter.ShouldIgnoreSourceCollectionChange(e, out var shouldOverride);
                if (shouldOverride)
                    return result;
            }

            if (e.ChangeType == CollectionChangeType.Changed)
            {
                // A Changed notification without a trigger property matches none of the cases, so
                // it is not ignored.
                if (e.FirstRecordTriggerProperty == null)
                    return false;

                var propertyEnum = (ReferencePropertyId)e.FirstRecordTriggerProperty.PropertyEnum;
                switch (propertyEnum)
                {
                    // Changes to any property in this list return false and are never ignored.
                    case ReferencePropertyId.AccessedBy:
                    case ReferencePropertyId.Address:
                    case ReferencePropertyId.Affiliation:
                    case ReferencePropertyId.Authors:
                    case ReferencePropertyId.CollaboratorHierarchy:
                    case ReferencePropertyId.CollaboratorLevel:
                    case ReferencePropertyId.CollaboratorResponsibility:
                    case ReferencePropertyId.CollaboratorType:
                    case ReferencePropertyId.Company:
                    case ReferencePropertyId.Department:
                    case ReferencePropertyId.EditionsLevel:
                    case ReferencePropertyId.Editor:
                    case ReferencePropertyId.Sources:
                    case ReferencePropertyId.Volume:
                        return false;

                    case ReferencePropertyId.Categories:
                        // Only the first record is inspected. The change is ignored when that
                        // reference's project has suspended tracking of references without
                        // categories and the record was triggered by an Add to a collection. With
                        // tracking active, or with a Remove trigger, it returns false. Groups and
                        // Keywords below apply the same rule with their own suspension flags.
                        var referencesWithoutCategoryRecord = e.HasRecords ? e.Records[0] : null;
                        if (referencesWithoutCategoryRecord != null && referencesWithoutCategoryRecord.Item.Project.IsTrackingOfReferencesWithNoCategorySuspended && referencesWithoutCategoryRecord.Trigger.CollectionChangedTrigger != null && referencesWithoutCategoryRecord.Trigger.CollectionChangedTrigger.ChangeType == CollectionChangeType.Add)
                            return true;
                        return false;

                    case ReferencePropertyId.Groups:
                        var referencesWithoutGroupRecord = e.HasRecords ? e.Records[0] : null;
                        if (referencesWithoutGroupRecord != null && referencesWithoutGroupRecord.Item.Project.IsTrackingOfReferencesWithNoGroupSuspended && referencesWithoutGroupRecord.Trigger.CollectionChangedTrigger != null && referencesWithoutGroupRecord.Trigger.CollectionChangedTrigger.ChangeType == CollectionChangeType.Add)
                            return true;
                        return false;

                    case ReferencePropertyId.Keywords:
                        var referencesWithoutKeywordRecord = e.HasRecords ? e.Records[0] : null;
                        if (referencesWithoutKeywordRecord != null && referencesWithoutKeywordRecord.Item.Project.IsTrackingOfReferencesWithNoKeywordSuspended && referencesWithoutKeywordRecord.Trigger.CollectionChangedTrigger != null && referencesWithoutKeywordRecord.Trigger.CollectionChangedTrigger.ChangeType == CollectionChangeType.Add)
                            return true;
                        return false;

                    // Any property not listed above returns true, which marks its change as one to
                    // ignore.
                    default:
                        return true;
                }
            }

            // Add, Remove and every other non-Changed type reach this line and are not ignored.
            return false;
        }

        #endregion
    }
}
