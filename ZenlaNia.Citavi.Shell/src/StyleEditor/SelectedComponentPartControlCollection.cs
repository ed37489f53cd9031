/*
 * Two collections keep each item's Selected flag in step with membership: inserting an item sets
 * it to true, and removing or clearing sets it to false. One holds ComponentPartControl items for
 * a TemplatePanel, the other holds TemplatePanel items for a TemplateUseCasePanel. Each owner is
 * fixed at construction and exposed read-only. Collection<T> routes Add, Insert, Remove and Clear
 * through these overrides, so callers get the flag handling with the ordinary list calls.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace ZenlaNia.Citavi.Shell.StyleEditor
{
    internal class SelectedComponentPartControlCollection : Collection<ComponentPartControl>
    {
        #region Fields

        private TemplatePanel _templatePanel;

        #endregion Fields

        #region Constructor 

        internal SelectedComponentPartControlCollection(TemplatePanel templatePanel)
        {
            _templatePanel = templatePanel;
        }

        #endregion Constructor

        #region Properties

        public TemplatePanel TemplatePanel { get { return _templatePanel; } }

        #endregion Properties

        #region Methods

        protected override void ClearItems()
        {
            // The items are copied first because base.ClearItems empties the list, and the copy is
            // the only way left to reach them for deselection.
            List<ComponentPartControl> oldList = new List<ComponentPartControl>(this);

            base.ClearItems();
            foreach (var componentPartControl in oldList)
            {
                componentPartControl.Selected = false;
            }
        }

        protected override void InsertItem(int index, ComponentPartControl item)
        {
            // Selected is set only after the base insert succeeds, so a bad index throws before
            // the item's flag changes.
            base.InsertItem(index, item);
            item.Selected = true;
        }

        protected override void RemoveItem(int index)
        {
            // The item is read before removal, because afterwards the index points at the next
            // item or past the end.
            var partControl = this[index];
            base.RemoveItem(index);
            partControl.Selected = false;
        }

        #endregion Methods
    }
    internal class SelectedTemplatePanelCollection : Collection<TemplatePanel>
    {
        #region Fields

        TemplateUseCasePanel _referenceTypePanel;

        #endregion Fields

        #region Constructor

        internal SelectedTemplatePanelCollection(TemplateUseCasePanel referenceTypePanel)
        {
            _referenceTypePanel = referenceTypePanel;
        }

        #endregion Constructor

        #region Properties

        public TemplateUseCasePanel ReferenceTypePanel { get { return _referenceTypePanel; } }

        #endregion Properites

        #region Methods

        protected override void ClearItems()
        {
            // Snapshot taken for the same reason as in the component part collection: clearing
            // first, then deselecting each former member.
            List<TemplatePanel> oldList = new List<TemplatePanel>(this);

            base.ClearItems();
            foreach (var templatePanel in oldList)
                templatePanel.Selected = false;
        }

        protected override void InsertItem(int index, TemplatePanel item)
        {
            base.InsertItem(index, item);
            item.Selected = true;
        }

        protected override void RemoveItem(int index)
        {
            var panel = this[index];
            base.RemoveItem(index);
            panel.Selected = false;
        }

        #endregion Methods
    }
}
