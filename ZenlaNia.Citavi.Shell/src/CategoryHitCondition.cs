using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using ZenlaNia.Controls;

namespace ZenlaNia.Citavi.Shell
{
    /// <summary>
    /// Grid appearance condition for rows whose category is neither new nor hit. It holds no state,
    /// so Clone returns a fresh instance.
    /// </summary>
    internal class CategoryHitCondition : ICondition, System.ICloneable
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

            // New items are excluded here because CategoryNewCondition claims them, so one row
            // never matches both conditions.
            return !sourceItem.IsNew && !sourceItem.IsHit;
        }
        #endregion

        #region ICloneable

        object System.ICloneable.Clone()
        {
            return new CategoryHitCondition();
        }
        #endregion
    }
}
