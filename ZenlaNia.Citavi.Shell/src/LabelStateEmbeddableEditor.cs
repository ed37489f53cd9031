/*
 * An Infragistics embeddable editor that draws LabelState values and never edits them. It refuses
 * focus and input keys, reports a fixed size, an empty edit text and a constant value, and always
 * counts as valid. GetEmbeddableElement reuses the previous LabelStateUIElement when it is being
 * edited or still sits under the same parent, and otherwise builds a new one. Clone creates
 * another instance for a different owner and starts it from this editor's settings.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;

namespace ZenlaNia.Citavi.Shell
{
    class LabelStateEmbeddableEditor : EmbeddableEditorBase
    {
        #region Fields

        /// <summary>
        /// Width and height pass through Control2.ScaleX and ScaleY once, when the type is
        /// initialized. GetSize then returns this same size for every request, whatever sizeInfo
        /// contains.
        /// </summary>
        private static readonly Size IDEAL_SIZE = new Size(ZenlaNia.Controls.Control2.ScaleX(25), ZenlaNia.Controls.Control2.ScaleY(60));        
        #endregion Fields

        #region Constructors

        public LabelStateEmbeddableEditor() : base() { }

        public LabelStateEmbeddableEditor(EmbeddableEditorOwnerBase defaultOwner) : base(defaultOwner) { }

        #endregion Constructors

        #region Properties

        public override bool CanFocus => false;

        public override bool Focused => false;

        #endregion Properties

        #region Methods

        public override bool Focus() => false;

        /// <summary>
        /// The == comparison on Type accepts only LabelState itself, not types derived from it;
        /// CanRenderType uses the same rule.
        /// </summary>
        public override bool CanEditType(Type type)
        {
            return type == typeof(LabelState);
        }

        public override bool CanRenderType(Type type)
        {
            return type == typeof(LabelState);
        }

        public override EmbeddableUIElementBase GetEmbeddableElement(UIElement parentElement, EmbeddableEditorOwnerBase owner, object ownerContext, bool includeEditElements, bool reserveSpaceForEditElements, bool drawOuterBorders, bool isToolTip, EmbeddableUIElementBase previousElement)
        {
            LabelStateUIElement lastLabelElement = null;
            // The exact-type test excludes subclasses of LabelStateUIElement, so a derived element
            // is never reused by the second branch below.
            if (previousElement != null && previousElement.GetType() == typeof(LabelStateUIElement))
                lastLabelElement = previousElement as LabelStateUIElement;

            // An element that is currently being edited is reinitialized and reused even if its
            // parent has changed.
            if (previousElement != null && this.ElementBeingEdited == previousElement)
            {
                previousElement.Initialize(owner, this, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip);

                return previousElement;
            }
            else if (lastLabelElement != null && lastLabelElement.Parent == parentElement && previousElement is LabelStateUIElement)
            {
                previousElement.Initialize(owner, this, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip);

                return previousElement;
            }
            else
                return new LabelStateUIElement(parentElement, owner, this, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip);
        }

        public override Type GetEmbeddableElementType()
        {
            return typeof(LabelStateUIElement);
        }

        protected override Size GetSize(ref EditorSizeInfo sizeInfo)
        {
            return IDEAL_SIZE;
        }

        public override EmbeddableEditorBase Clone(EmbeddableEditorOwnerBase defaultOwner)
        {
            LabelStateEmbeddableEditor editor = new LabelStateEmbeddableEditor(defaultOwner);
            // InitializeFrom starts the clone from this editor's settings, while defaultOwner
            // gives it its own owner.
            editor.InitializeFrom(this);
            return editor;
        }

        public override string CurrentEditText => string.Empty;

        /// <summary>
        /// The getter always yields a boxed int 0 and the setter discards what it is given, so the
        /// cell's data never passes through this editor.
        /// </summary>
        public override object Value { get => 0; set { } }

        public override bool IsValid => true;

        /// <summary>
        /// Determines whether a key can be handled by the editor. If so, editing mode will be auto-entered when the key is pressed.
        /// </summary>
        /// <param name="keyData">The <see cref="Keys"/> value that represents the key.</param>
        /// <returns>True if the key is an input key; otherwise, false.</returns>
        public override bool IsInputKey(Keys keyData) => false;

        #endregion Methods
    }
}
