using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using ZenlaNia.Controls;

namespace ZenlaNia.Citavi.Shell
{
    /// <summary>
    /// Grid appearance condition for rows whose category item is new. It holds no state, so Clone
    /// returns a fresh instance.
    /// </summary>
    internal class CategoryNewCondition : ICondition, System.ICloneable
    {
        #region ICondition

        event System.EventHandler ICondition.PropertyChanged
        {
            add { _propertyChanged += value; }
            remove { _propertyChanged -= value; }
        }
        private System.EventHandler _propertyChanged;
        /// <summary>
        /// Returns if the specified object meets the class's test
        /// </summary>
        /// <param name="value">The test object.</param>
        /// <param name="contextProvider">Provides the context, expected to be a grid cell</param>
        /// <returns>Returns true if the specified object meets the class's test</returns>
        public bool Matches(object value, IConditionContextProvider contextProvider)
        {
            // Empty cells never match, so a blank cell gets no highlight.
            if (value == null || value == System.DBNull.Value) { return false; }
            if (contextProvider == null || contextProvider.Context == null) { return false; }
            UltraGridCell cell = contextProvider.Context as UltraGridCell;
            if (cell == null)
            {
                return false;
            }
            // The template add-row has no bound item whose flags could be read.
            if (cell.Row.IsAddRow)
            {
                return false;
            }

            var sourceItem = cell.Row.GetSourceItem<CategoryDisplayItem>();
            // CategoryHitCondition excludes new items, so a row matched here is never also
            // highlighted as unmatched.
            return sourceItem.IsNew;
        }
        #endregion

        #region ICloneable

        object System.ICloneable.Clone()
        {
            return new CategoryNewCondition();
        }
        #endregion
    }
}
