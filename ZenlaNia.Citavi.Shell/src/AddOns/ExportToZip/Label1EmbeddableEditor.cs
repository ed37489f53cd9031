/*
 * Grid cell editor for bool columns that hands drawing and mouse handling to Label1UIElement. It
 * never takes focus, accepts no input keys, shows empty edit text, returns false as its Value and
 * ignores assigned values, so the element reads the cell value from its owner.
 * GetEmbeddableElement reuses a previous Label1UIElement when it is the one being edited or sits
 * under the same parent, and creates a new one otherwise. Cells get a fixed size of 20 by 20 after
 * scaling.
 */
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using ZenlaNia.Controls;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell.AddOns.ExportToZip
{
    class Label1EmbeddableEditor : EmbeddableEditorBase
    {
        #region Fields

        /// <summary>
        /// Computed once per type and returned by GetSize whatever size info is passed in.
        /// </summary>
        private static readonly Size IDEAL_SIZE = new Size(Control2.ScaleX(20), Control2.ScaleY(20));

        #endregion Fields

        #region Constructors

        public Label1EmbeddableEditor()
        { }

        public Label1EmbeddableEditor(EmbeddableEditorOwnerBase defaultOwner) : base(defaultOwner)
        { }
        #endregion Constructors

        #region Properties

        public override bool CanFocus => false;
        public override bool Focused => false;
        public override bool Focus()
        {
            return false;
        }

        public override bool CanEditType(Type type)
        {
            return type == typeof(bool);
        }

        public override bool CanRenderType(Type type)
        {
            return type == typeof(bool);
        }

        public override EmbeddableUIElementBase GetEmbeddableElement(UIElement parentElement, EmbeddableEditorOwnerBase owner, object ownerContext, bool includeEditElements, bool reserveSpaceForEditElements, bool drawOuterBorders, bool isToolTip, EmbeddableUIElementBase previousElement)
        {
            #region Check for valid previousElement

            Label1UIElement previousTypedElement = null;
            // Only an exact Label1UIElement type match is considered for reuse.
            if (previousElement != null && previousElement.GetType() == typeof(Label1UIElement))
                previousTypedElement = previousElement as Label1UIElement;

            // The element under edit is reinitialized and returned so the active edit keeps its
            // element.
            if (previousElement != null && this.ElementBeingEdited == previousElement)
            {
                previousElement.Initialize(owner, this, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip);
                return previousElement;
            }
            else if (previousTypedElement != null && previousTypedElement.Parent == parentElement && previousElement is Label1UIElement)
            {
                // An element of the right type with the same parent is reinitialized and reused
                // instead of replaced.
                previousElement.Initialize(owner, this, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip);
                return previousElement;
            }
            // Any other case, including a null previous element, gets a new element.
            return new Label1UIElement(parentElement, owner, this, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip);
            #endregion Check for valid previousElement
        }

        public override Type GetEmbeddableElementType()
        {
            return typeof(Label1UIElement);
        }
        protected override Size GetSize(ref EditorSizeInfo sizeInfo)
        {
            return IDEAL_SIZE;
        }

        public override EmbeddableEditorBase Clone(EmbeddableEditorOwnerBase defaultOwner)
        {
            // The copy is attached to the given owner before InitializeFrom copies this editor's
            // settings.
            var clone = new Label1EmbeddableEditor(defaultOwner);
            clone.InitializeFrom(this);
            return clone;
        }

        public override string CurrentEditText => string.Empty;

        public override object Value
        {
            get
            {
                // Always false. The drawn state comes from Owner.GetValue in Label1UIElement.
                return false;
            }
            set
            {

            }
        }

        public override bool IsValid => true;

        public override bool IsInputKey(Keys keyData)
        {
            return false;
        }



        #endregion Methods
    }
}
