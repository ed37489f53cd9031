/*
 * Wraps a reference collection for an UltraGrid, one ReferenceGoToDisplayItem per reference, and
 * filters which source changes reach the grid.
 */
using System.Linq;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Collections;
using ZenlaNia.Controls;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Shell
{
    internal sealed class ReferenceGoToDisplayCollection : BindingCollectionWrapper<Reference, ReferenceGoToDisplayItem>
    {
        #region Constructors

        public ReferenceGoToDisplayCollection(UltraGrid ultraGrid, NotificationCollection<Reference> collection) : base(ultraGrid, collection, null)
        {
        }

        #endregion Constructors

        #region Protected Methods

        /// <summary>
        /// Ignores only Changed events triggered by a reference property other than Categories.
        /// Resets, triggers that are not reference properties, category changes and every other
        /// change type pass through.
        /// </summary>
        protected override bool ShouldIgnoreSourceCollectionChange(CollectionChangedEventArgs<Reference> e)
        {
            if (e.ChangeType == CollectionChangeType.Changed)
            {
                if (e.Records.First().Trigger.IsReset)
                    return false;

                ReferencePropertyDescriptor pd = e.FirstRecordTriggerProperty as ReferencePropertyDescriptor;

                if (pd == null)
                    return false;

                if (pd.PropertyId == ReferencePropertyId.Categories)
                    return false;

                return true;
            }

            return false;
        }

        #endregion Protected Methods
    }
}
