/*
 * Shows the project's category tree with check boxes and keeps it in step both ways with
 * AssignedCategories. Checking a node adds its category and unchecking removes it, while
 * collection changes check or uncheck the matching nodes, which are found by the category Id
 * string used as key. Ancestors of assigned categories are drawn bold: ChangeNodeFontBottomUp sets
 * or clears this along one parent chain, and ChangeNodeFontTopDown rebuilds it for a whole subtree
 * after a move. Both subscriptions start on the first read of AssignedCategories.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZenlaNia.Collections;
using Infragistics.Win.UltraWinTree;
using System.Windows.Forms;
using ZenlaNia.Controls;
using Infragistics.Win;
using System.Drawing.Drawing2D;

namespace ZenlaNia.Citavi.Shell.Controls.Editors
{
    public class AssignCategoriesEditor : CategoryEditor
    {
        /// <summary>
        /// Null until AssignedCategories is first read; Reset, Dispose and ChangeNodeFontBottomUp
        /// test for that.
        /// </summary>
        private NotificationCollection<Category> _assignedCategories;

        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);
            // Moves focus to the tree so keys act on its nodes right away.
            mainTree.Select();
        }

        public AssignCategoriesEditor()
        {
            mainTree.BorderStyle = UIElementBorderStyle.TwoColor;
        }

        #region Collections

        public NotificationCollection<Category> AssignedCategories
        {
            get
            {
                if (_assignedCategories == null)
                {
                    // Creating the collection also hooks its changes and the tree's AfterCheck, so
                    // checks feed the collection only after some caller has read this property.
                    _assignedCategories = new NotificationCollection<Category>(false, false, true, false);
                    ObserveAssignedCategories(true);
                    ObserveCheckState(true);
                }
                return _assignedCategories;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Clears overrides, bold included, on the node and recursively on all its descendants.
        /// </summary>
        private void ResetNodeOverrideTopDown(UltraTreeNode node)
        {
            node.ResetOverride();
            if (node.HasNodes)
                foreach (UltraTreeNode childNode in node.Nodes)
                    ResetNodeOverrideTopDown(childNode);
        }

        /// <summary>
        /// Rebuilds bolding under category: overrides on its whole subtree are cleared, then each
        /// assigned descendant re-bolds its ancestors. Example: with R &gt; A &gt; B and only B
        /// assigned, R and A end bold and B stays plain.
        /// </summary>
        private void ChangeNodeFontTopDown(Category category)
        {
            var node = mainTree.GetNodeByKey(category.Id.ToString());
            if (node == null) return;
            ResetNodeOverrideTopDown(node);

            var assignedCategories = category.GetCategoriesDeep().FindAll(assignedCategory => AssignedCategories.Contains(assignedCategory));

            foreach (var assignedCategory in assignedCategories)
            {
                node = mainTree.GetNodeByKey(assignedCategory.Id.ToString());
                if (node == null) continue;
                ChangeNodeFontBottomUp(node, true);
            }
        }

        /// <summary>
        /// Walks from the node's parent to the root and never touches node itself. When clearing,
        /// it stops at the first ancestor that still has an assigned descendant, leaving that one
        /// and all above it bold. Example: with R &gt; A &gt; B, A and B assigned, and B then
        /// unassigned, A has no assigned descendant left and is cleared; R still has A, so the walk
        /// stops and R stays bold.
        /// </summary>
        private void ChangeNodeFontBottomUp(UltraTreeNode node, bool setBold)
        {
            var parentNode = node.Parent;
            try
            {
                mainTree.BeginUpdate();
                while (parentNode != null)
                {
                    if (setBold)
                        parentNode.Override.NodeAppearance.FontData.Bold = DefaultableBoolean.True;
                    else
                    {
                        // Keys are category Id strings; an Id with no category gives null, and
                        // that ancestor is cleared.
                        var category = Project.AllCategories.FindId(new Guid(parentNode.Key));
                        if (category?.HasChildren == true && _assignedCategories != null && category.GetCategoriesDeep().Any(item => _assignedCategories.Contains(item)))
                        {
                            return;
                        }
                        else parentNode.ResetOverride();
                    }
                    parentNode = parentNode.Parent;
                }
            }
            finally { mainTree.EndUpdate(); }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Removing a handler that was never added has no effect, so AfterCheck is unhooked
                // either way.
                ObserveCheckState(false);
                if (_assignedCategories != null) ObserveAssignedCategories(false);
            }
            base.Dispose(disposing);
        }

        private void ObserveCheckState(bool start)
        {
            if (start)
                mainTree.AfterCheck += mainTree_AfterCheck;
            else
                mainTree.AfterCheck -= mainTree_AfterCheck;
        }

        private void ObserveAssignedCategories(bool start)
        {
            if (start)
                _assignedCategories.CollectionChanged += assignedCategories_CollectionChanged;
            else
                _assignedCategories.CollectionChanged -= assignedCategories_CollectionChanged;
        }

        protected override void OnProjectAllCategoriesChanged(ProjectCategoriesEventArgs e)
        {
            switch (e.CollectionChangedEventArgs.ChangeType)
            {
                case CollectionChangeType.Remove:
                    var removedCategories = new List<Category>();

                    foreach (var category in e.CollectionChangedEventArgs.Records.Select(record => record.Item))
                    {
                        removedCategories.Add(category);
                        removedCategories.AddRange(category.GetCategoriesDeep());
                    }

                    // A removed category takes its subtree with it, so all its descendants leave
                    // AssignedCategories too, which unchecks their nodes through
                    // assignedCategories_CollectionChanged.
                    AssignedCategories.RemoveAll(category => removedCategories.Contains(category));

                    break;
            }
            base.OnProjectAllCategoriesChanged(e);
        }

        protected override void OnProjectCategoryRepositioned(ProjectCategoriesEventArgs e)
        {
            base.OnProjectCategoryRepositioned(e);
            // Both the old and the new parent path may have gained or lost assigned descendants,
            // so bolding is rebuilt from each one's root.
            if (e.Parent is Category parentCategory) ChangeNodeFontTopDown(parentCategory.RootCategory);
            if (e.RepositionNewParent is Category repositionNewCategory) ChangeNodeFontTopDown(repositionNewCategory.RootCategory);
        }

        public override void Reset()
        {
            try
            {
                mainTree.BeginUpdate();
                // With events off, checking nodes below does not raise AfterCheck and write back
                // into the collection; finally turns events on again, also after the early return.
                mainTree.EventManager.AllEventsEnabled = false;
                mainTree.Override.NodeStyle = Infragistics.Win.UltraWinTree.NodeStyle.CheckBox;
                mainTree.CreationFilter = new TreeViewCreationFilter(UITreeNodeState.Selected);
                base.Reset();
                if (_assignedCategories == null) return;

                foreach (var category in _assignedCategories)
                {
                    var node = mainTree.GetNodeByKey(category.Id.ToString());
                    if (node == null) continue;
                    node.CheckedState = CheckState.Checked;
                    ChangeNodeFontBottomUp(node, true);
                }
            }
            finally
            {
                mainTree.EventManager.AllEventsEnabled = true;
                mainTree.EndUpdate();
            }
        }

        #region Event Handlers

        /// <summary>
        /// An empty tree is filled by Reset before Add or Remove is applied, and Clear is left
        /// wholly to Reset. Checking a node here can raise AfterCheck, whose Contains test keeps a
        /// category from being added twice.
        /// </summary>
        private void assignedCategories_CollectionChanged(object sender, CollectionChangedEventArgs<Category> e)
        {
            try
            {
                mainTree.BeginUpdate();
                switch (e.ChangeType)
                {
                    case Collections.CollectionChangeType.Add:
                        if (mainTree.Nodes.Count == 0)
                            Reset();
                        foreach (var item in e.Records.Select(item => item.Item))
                        {
                            var node = mainTree.GetNodeByKey(item.Id.ToString());
                            if (node == null) continue;
                            node.CheckedState = CheckState.Checked;
                            ChangeNodeFontBottomUp(node, true);
                        }
                        break;

                    case Collections.CollectionChangeType.Remove:
                        if (mainTree.Nodes.Count == 0)
                            Reset();
                        foreach (var item in e.Records.Select(item => item.Item))
                        {
                            var node = mainTree.GetNodeByKey(item.Id.ToString());
                            if (node == null) continue;
                            node.CheckedState = CheckState.Unchecked;
                            ChangeNodeFontBottomUp(node, false);
                        }
                        break;

                    case Collections.CollectionChangeType.Clear:
                        Reset();
                        break;
                }

            }
            finally { mainTree.EndUpdate(); }
        }

        /// <summary>
        /// Any state but Checked, indeterminate included, removes the category; nodes whose key
        /// matches no category are ignored.
        /// </summary>
        private void mainTree_AfterCheck(object sender, NodeEventArgs e)
        {
            var category = Project.AllCategories.FindId(new Guid(e.TreeNode.Key));

            if (category == null) return;

            if (e.TreeNode.CheckedState == CheckState.Checked)
            {
                if (!AssignedCategories.Contains(category)) AssignedCategories.Add(category);
            }
            else
            {
                AssignedCategories.Remove(category);
            }
        }

        #endregion
        #endregion
    }
}
