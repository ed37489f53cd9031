/*
 * Lists references with rows of type ReferenceContentSmartRepeaterRow, and filters data source
 * notifications so that only relevant changes refresh the view. For Changed notifications, resets
 * and unknown triggers always refresh. Author, editor, title and content property changes also
 * refresh, while other reference property changes are skipped.
 */
using System.Linq;
using System.Windows.Forms;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Shell.Properties;
using ZenlaNia.Collections;
using ZenlaNia.Controls;
using Control = ZenlaNia.Controls.Control2;


namespace ZenlaNia.Citavi.Shell.Controls.SmartRepeaters
{
    public class ReferenceContentSmartRepeater : SmartRepeater<Reference>
	{
        public ReferenceContentSmartRepeater()
        {

        }
        public bool AbstractOnly { get; set; }
        #region Methods

        internal override SmartRepeaterRow<Reference> CreateRow()
        {
            return new ReferenceContentSmartRepeaterRow(this);
        }
        /// <summary>
        /// For Changed events, only a reset or a change to an author, editor, title or content property
        /// forces a refresh; any other known reference property is ignored.
        /// </summary>
        protected override bool ShouldIgnoreDataSourceChange(CollectionChangedEventArgs<Reference> e)
        {
            // Only Changed notifications are filtered here; every other change type goes to the
            // base decision.
            switch (e.ChangeType)
            {
                case CollectionChangeType.Changed:
                    // One of these will trigger a reset
                    if (e.Records.First().Trigger.IsReset)
                        return false;
                    // Unhandled cases
                    ReferencePropertyDescriptor property = e.FirstRecordTriggerProperty as ReferencePropertyDescriptor;
                    // A trigger that is null or not a reference property descriptor is not
                    // ignored, so it causes a refresh.
                    if (property is null)
                        return false;
                    // For example, a Title change returns false and refreshes, while a change to
                    // any property outside this list returns true and is skipped.
                    switch (property.PropertyId)
                    {
                        case ReferencePropertyId.Authors:
                        case ReferencePropertyId.Editors:
                        case ReferencePropertyId.ParallelTitle:
                        case ReferencePropertyId.ShortTitle:
                        case ReferencePropertyId.Subtitle:
                        case ReferencePropertyId.Title:
                        case ReferencePropertyId.TitleSupplement:
                        case ReferencePropertyId.Abstract:
                        case ReferencePropertyId.TableOfContents:
                        case ReferencePropertyId.Evaluation:
                            return false;
                        default:
                            return true;
                    }
            }
            return base.ShouldIgnoreDataSourceChange(e);
        }
        #endregion
	}
}
