/*
 * Holds the rows of a publisher composition on NotificationCollection, adds lookup by property
 * descriptor, and offers internal add, insert, clear and remove helpers for the composition's
 * building, loading and cloning.
 */
using System;
using System.Linq;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Collections;

namespace ZenlaNia.Citavi.Composition
{
    /// <summary>
    /// Contains a collection of <see cref="PublisherCompositionRow"/> objects .
    /// </summary>
    [Serializable]
    public class PublisherCompositionRowCollection : NotificationCollection<PublisherCompositionRow>
    {
        #region Constructors //  ===========================================================================

        internal PublisherCompositionRowCollection() : base(true, false, true, true)
        {
            // nothing here to see
        }

        #endregion Constructors //  ===========================================================================

        #region Properties

        /// <summary>
        /// First row whose property matches with ==, or null if none does; later duplicates cannot
        /// be reached through this indexer.
        /// </summary>
        public PublisherCompositionRow this[PublisherPropertyDescriptor property]
        {
            get
            {
                return this.FirstOrDefault((row => row.Property == property));
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// The composition fills rows through this during construction, loading and cloning.
        /// </summary>
        internal void AddItemInternal(PublisherCompositionRow row)
        {
            base.AddItem(row, false);
        }

        internal void ClearInternal()
        {
            this.RemoveItemRange(this, false);
        }

        /// <summary>
        /// Same match as the indexer, returning only whether a row exists.
        /// </summary>
        public bool Contains(PublisherPropertyDescriptor property)
        {
            return this.Any((row => row.Property == property));
        }

        /// <summary>
        /// CheckCompleteness inserts missing default rows at their fixed positions with this.
        /// </summary>
        internal void InsertItemInternal(int index, PublisherCompositionRow row)
        {
            base.InsertItem(index, row, false);
        }

        internal void RemoveItemInternal(PublisherCompositionRow row)
        {
            base.RemoveItem(row);
        }

        #endregion
    }
}
