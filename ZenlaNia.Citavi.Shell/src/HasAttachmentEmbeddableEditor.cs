/*
 * Supplies a display-only Infragistics editor for boolean cell values: it never takes focus,
 * accepts no keys and reports a fixed value, so the cell is only drawn. GetEmbeddableElement gives
 * the grid a HasAttachmentUIElement. It reuses the previous element when that element is the one
 * being edited or still sits under the same parent, and otherwise builds a new one. GetSize gives
 * every cell the same scaled square size.
 */
using Infragistics.Win;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell
{
    class HasAttachmentEmbeddableEditor : Infragistics.Win.EmbeddableEditorBase
    {
        #region Static Properties

        /// <summary>
        /// Scaled once, when the type is initialized, from a 20 by 20 base; GetSize returns it for
        /// every cell and ignores the size info passed in.
        /// </summary>
        private static readonly Size IDEAL_SIZE = new Size(ZenlaNia.Controls.Control2.ScaleX(20), ZenlaNia.Controls.Control2.ScaleY(20));

        #endregion

        #region Constructors

        public HasAttachmentEmbeddableEditor() { }

        /// <summary>
        /// Used by Clone so the copy is bound to the given default owner.
        /// </summary>
        public HasAttachmentEmbeddableEditor(EmbeddableEditorOwnerBase defaultOwner) : base(defaultOwner) { }

        #endregion

        #region Public Methods

        public override bool CanFocus
        {
            get { return false; }
        }
        public override bool Focused
        {
            get { return false; }
        }

        public override bool Focus() => false;

        /// <summary>
        /// Only plain bool columns qualify; this exact type comparison rejects a nullable bool
        /// column as well as an int column.
        /// </summary>
        public override bool CanEditType(Type type) => (type == typeof(bool));

        public override bool CanRenderType(Type type) => (type == typeof(bool));

        public override EmbeddableUIElementBase GetEmbeddableElement(UIElement parentElement, EmbeddableEditorOwnerBase owner, object ownerContext, bool includeEditElements, bool reserveSpaceForEditElements, bool drawOuterBorders, bool isToolTip, EmbeddableUIElementBase previousElement)
        {
            HasAttachmentUIElement creatorUIEl = null;
            // The exact type check rejects subclasses of HasAttachmentUIElement, so only plain
            // instances become candidates for reuse.
            if (previousElement != null && previousElement.GetType() == typeof(HasAttachmentUIElement))
                creatorUIEl = previousElement as HasAttachmentUIElement;


            // An element the base editor is currently editing is reused whatever its type or
            // parent, after re-initializing it with the new owner and context.
            if (previousElement != null && base.ElementBeingEdited == previousElement)
            {
                previousElement.Initialize(owner, this, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip);
                return previousElement;
            }
            else if (creatorUIEl != null && creatorUIEl.Parent == parentElement && previousElement is HasAttachmentUIElement)
            {
                previousElement.Initialize(owner, this, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip);
                return previousElement;
            }
            return new HasAttachmentUIElement(parentElement, owner, this, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip);
        }

        public override Type GetEmbeddableElementType()
        {
            return typeof(HasAttachmentUIElement);
        }

        protected override Size GetSize(ref EditorSizeInfo sizeInfo)
        {
            return IDEAL_SIZE;
        }

        public override EmbeddableEditorBase Clone(EmbeddableEditorOwnerBase defaultOwner)
        {
            var ret = new HasAttachmentEmbeddableEditor(defaultOwner);
            // InitializeFrom copies this editor's settings, so the clone behaves the same but
            // answers to the new default owner.
            ret.InitializeFrom(this);
            return ret;
        }

        #endregion

        #region Properties

        public override string CurrentEditText
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Reads always yield 0 and writes are dropped; the drawn state comes from the owner's
        /// value in HasAttachmentUIElement.DrawForeground, not from this property.
        /// </summary>
        public override object Value
        {
            get { return 0; }
            set { }
        }
        public override bool IsValid
        {
            get { return true; }
        }
        #endregion Properties

        /// <summary>
        /// Returning false for every key leaves keyboard handling to the grid.
        /// </summary>
        public override bool IsInputKey(Keys keyData)
        {
            return false;
        }
    }
}
