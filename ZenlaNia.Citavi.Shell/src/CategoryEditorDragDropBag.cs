/*
 * Holds the state of one drag-and-drop over a category tree: the dragged categories, the nodes
 * around the pointer, the nearest drop position and the node being targeted. Assigning TargetNode
 * also resolves TargetCategory from the project.
 */
using Infragistics.Win.UltraWinTree;
using System;
using System.Collections.Generic;

namespace ZenlaNia.Citavi.Shell
{
    internal class CategoryEditorDragDropBag
    {
        private UltraTreeNode _targetNode;

        public enum DragOverTargetPosition
        {
            None,
            Above,
            Below,
            Exact
        }

        public List<Category> Categories { get; set; }
        public UltraTreeNode NodeAbove { get; set; }
        public UltraTreeNode NodeBelow { get; set; }
        public DragOverTargetPosition Nearest { get; set; }
        public Project Project { get; set; }
        public Category TargetCategory { get; private set; }

        public UltraTreeNode TargetNode
        {
            get
            {
                return _targetNode;
            }
            set
            {
                // Assigning the same node again skips the lookup. Project must already be set and
                // the node's Key must parse as a Guid, or the setter throws.
                if (value == _targetNode) return;
                _targetNode = value;
                if (_targetNode == null)
                    TargetCategory = null;
                else
                    TargetCategory = this.Project.AllCategories.FindId(new Guid(_targetNode.Key));
            }
        }
    }
}
