/*
 * Row collection for SeriesTitleComposition that adds lookup by property descriptor, plus internal
 * add, insert, clear and remove wrappers over the NotificationCollection base, which the
 * composition uses to change rows without going through public members.
 */
using System;
using System.Linq;
using ZenlaNia.Collections;
using ZenlaNia.Citavi.Metadata;
namespace ZenlaNia.Citavi.Composition
{
    [Serializable]
    public class SeriesTitleCompositionRowCollection : NotificationCollection<SeriesTitleCompositionRow>
    {
        #region Ctor
        internal SeriesTitleCompositionRowCollection() : base(true, false, true, true) { }
        #endregion

        #region Indexer

        /// <summary>
        /// Returns the first row whose descriptor equals the argument, or null when there is none.
        /// </summary>
        public SeriesTitleCompositionRow this[SeriesTitlePropertyDescriptor property]
        {
            get
            {
                return this.FirstOrDefault(row => row.Property == property);
            }
        }
        #endregion

        #region Public methods
        internal void AddItemInternal(SeriesTitleCompositionRow row)
        {
            AddItem(row, false);
        }

        internal void ClearInternal()
        {
            // Passes the collection itself as the range, so every current row is removed.
            RemoveItemRange(this, false);
        }

        public bool Contains(SeriesTitlePropertyDescriptor property)
        {
            return this.Any(row => row.Property == property);
        }

        internal void InsertItemInternal(int index, SeriesTitleCompositionRow row)
        {
            InsertItem(index, row, false);
        }

        internal void RemoveItemInternal(SeriesTitleCompositionRow row)
        {
            RemoveItem(row);
        }
        #endregion
    }
}
