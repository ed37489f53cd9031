/*
 * Supplies tooltip text for the filter editor's grid, built from the grid and tooltip manager
 * handed to the base class. The PrepareToolTip override reacts only to grid cells, giving the
 * InvertIcon and Remove action columns their localized hints.
 */
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolTip;
using Infragistics.Win.UltraWinToolbars;
using ZenlaNia.Controls;
using System;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Shell.Controls.Editors
{
    internal class ToolTipContextHelperForFilterEditor : UltraToolTipContextHelperBase
    {
        public ToolTipContextHelperForFilterEditor(ZenlaNia.Controls.UltraGrid grid, Infragistics.Win.UltraWinToolTip.UltraToolTipManager toolTipManager) : base(grid,toolTipManager) { }

        /// <summary>
        /// Returns true only when the element is a grid cell; any other element yields false.
        /// </summary>
        protected override bool PrepareToolTip(UIElement element, UltraToolTipInfo toolTipInfo)
        {
            if (PrepareCellToolTip(element, toolTipInfo))
                return true;

            return false;
        }

        private bool PrepareCellToolTip(UIElement element, UltraToolTipInfo toolTipInfo)
        {
            CellUIElement uiElement = element as CellUIElement;

            if (uiElement == null)
                return false;

            UltraGridCell cell = uiElement.GetContext(typeof(UltraGridCell)) as UltraGridCell;
            // Cells in other columns keep whatever text toolTipInfo already holds, yet the method
            // still returns true.
            if (cell.Column.Key.Equals("InvertIcon", StringComparison.Ordinal))
            {
                toolTipInfo.ToolTipText = Tools.InvertCondition;
            }
            else if (cell.Column.Key.Equals("Remove", StringComparison.Ordinal))
            {
                toolTipInfo.ToolTipText = Tools.RemoveCondition;
            }


            return true;
        }
    }
}
