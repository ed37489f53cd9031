using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Collections;
using System.Linq;
using ZenlaNia.Controls;

namespace ZenlaNia.Citavi.Shell
{
    /// <summary>
    /// Reference rows for the AI assistant grid. It decides which source changes refresh the grid.
    /// </summary>
    internal sealed class AIAssistantGridDisplayCollection : BindingCollectionWrapper<Reference, AIAssistantGridDisplayItem>
    {
        #region Constructors

        public AIAssistantGridDisplayCollection(UltraGrid ultraGrid, NotificationCollection<Reference> collection, IBindingCollectionFilter<Reference> filter = null) : base(ultraGrid, collection, filter) { }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Determines whether [should ignore source collection change] [the specified e].
        /// </summary>
        /// <param name="e">The <see cref="CollectionChangedEventArgs{T}" /> instance containing the event data.</param>
        /// <returns><c>true</c> if [should ignore source collection change] [the specified e]; otherwise, <c>false</c>.</returns>
        protected override bool ShouldIgnoreSourceCollectionChange(CollectionChangedEventArgs<Reference> e)
        {
            // The navigation grid filter gets the first say. Its answer is used only when it
            // reports that it handled the change; otherwise the rules below apply.
            if (MainForm.NavigationGridCollectionFilter != null)
            {
                var ignore = MainForm.NavigationGridCollectionFilter.ShouldIgnoreSourceCollectionChange(e, out var wasHandled);

                if (wasHandled) return ignore;
            }

            // For property changes, only the properties listed below refresh the grid; every other
            // property change is ignored. Any other kind of change, such as an add or remove,
            // always goes through.
            if (e.ChangeType == CollectionChangeType.PropertyChanged)
            {
                // A property change with no trigger property is not ignored.
                if (e.FirstRecordTriggerProperty is null) return false;

                        switch ((ReferencePropertyId)e.FirstRecordTriggerProperty.PropertyEnum)
                {
                    case ReferencePropertyId.ISSN:
                    case ReferencePropertyId.ApaNumber:
                    case ReferencePropertyId.PublicLawName:
                    case ReferencePropertyId.AuthorLastNameFirstName:
                    case ReferencePropertyId.LastNameFirstName:
                    case ReferencePropertyId.FirstNameLastName:
                    case ReferencePropertyId.AuthorLastNameFirstNameChicago:
                    case ReferencePropertyId.AuthorShort:
                    case ReferencePropertyId.Location:
                    case ReferencePropertyId.AuthorShortHarvard:
                    case ReferencePropertyId.AuthorShortMla:
                    case ReferencePropertyId.AuthorShortWithFirstName:
                    case ReferencePropertyId.AccessDate:
                    case ReferencePropertyId.AbbreviativeTitle:
                    case ReferencePropertyId.OriginalTitle:
                    case ReferencePropertyId.AuthorShowingFurtherBodies:
                        return false;

                    // While tracking of references without a category is suspended, changes
                    // triggered by adding to a collection are ignored. Every other change is
                    // passed on. The same rule applies below to groups and keywords.
                    case ReferencePropertyId.NoCategoryDisplay:

                        var categoryCollectionChangeRecord = e.HasRecords ? e.Records[0] : null;
                        //We want to suspend the tracking of references without Category while there are no categories to choose from
                        if (categoryCollectionChangeRecord is not null && categoryCollectionChangeRecord.Item.Project.IsTrackingOfReferencesWithNoCategorySuspended && categoryCollectionChangeRecord.Trigger.CollectionChangedTrigger.ChangeType == CollectionChangeType.Added)
                            return true;

                        return false;

                    case ReferencePropertyId.NoGroupDisplay:

                        var groupCollectionChangeRecord = e.HasRecords ? e.Records[0] : null;
                        //We want to suspend the tracking of references without Group while there are no groups to choose from
                        if (groupCollectionChangeRecord is not null && groupCollectionChangeRecord.Item.Project.IsTrackingOfReferencesWithNoGroupSuspended && groupCollectionChangeRecord.Trigger.CollectionChangedTrigger.ChangeType == CollectionChangeType.Added)
                            return true;

                        return false;

                    case ReferencePropertyId.NoKeywordDisplay:

                        var keywordCollectionChangeRecord = e.HasRecords ? e.Records[0] : null;
                        //We want to suspend the tracking of references without Keyword while there are no keywords to choose from
                        if (keywordCollectionChangeRecord is not null && keywordCollectionChangeRecord.Item.Project.IsTrackingOfReferencesWithNoKeywordSuspended && keywordCollectionChangeRecord.Trigger.CollectionChangedTrigger.ChangeType == CollectionChangeType.Added)
                            return true;

                        return false;
                }
                return true;
            }

            return false;
        }

        #endregion Methods
    }
}
