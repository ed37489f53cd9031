/*
 * Keeps ComponentPartControl items keyed by their Index, so enumeration runs in ascending Index
 * order.
 */
using System;
using System.Collections.Generic;

namespace ZenlaNia.Citavi.Shell.StyleEditor
{
    [Serializable]
    class SortedComponentPartControlCollection : SortedList<int, ComponentPartControl>
    {
        #region Constructors

        internal SortedComponentPartControlCollection()
        {
        }

        internal SortedComponentPartControlCollection(ICollection<ComponentPartControl> componentPartControls) : this()
        {
            // SortedList.Add throws ArgumentException on a duplicate key, so two controls with
            // equal Index cannot both be loaded.
            foreach (var componentPartControl in componentPartControls)
                Add(componentPartControl.Index, componentPartControl);
        }
     
        #endregion Constructors
    }
}
