using Infragistics.Win;
using ZenlaNia.Controls;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell
{
  /// <summary>
  /// Non-focusable editor for boolean cells that only supplies Label1UIElement, which does all
  /// drawing and clicking.
  /// </summary>
  internal class Label1EmbeddableEditor : EmbeddableEditorBase
  {
    #region Variables

    /// <summary>
    /// Fixed size of 20 by 20, scaled for the display's DPI, whatever the cell holds.
    /// </summary>
    private static readonly Size IDEAL_SIZE = new Size(Control2.ScaleX(20), Control2.ScaleY(20));

    #endregion

    #region Properties

    public override bool CanFocus => false;
    public override bool Focused => false;

    public override string CurrentEditText => string.Empty;

    /// <summary>
    /// The editor keeps no value of its own; the element reads the cell through its owner and
    /// writes to the reference.
    /// </summary>
    public override object Value
    {
      get
      {
        return false;
      }
      set
      {
      }
    }

    #endregion

    #region Constructors

    public Label1EmbeddableEditor()
    {
    }

    public Label1EmbeddableEditor(EmbeddableEditorOwnerBase defaultOwner)
      : base(defaultOwner)
    {
    }

    #endregion

    #region Methods

    public override bool Focus()
    {
      return false;
    }

    /// <summary>
    /// Only bool columns are accepted, matching the bool cast in Label1UIElement.DrawForeground.
    /// </summary>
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
      // GetEmbeddableElement should try to reuse a previousElement so we won't get into an odd state where GetEmbeddableElement is being called 
      // mulitple times for the same content.
      Label1UIElement uiElement = null;
      if (previousElement!=null
        && previousElement.GetType() == typeof(Label1UIElement) )
          uiElement = previousElement as Label1UIElement;

      // The element currently being edited is reused as is, so it is not replaced while it is in
      // use.
      if (previousElement != null && this.ElementBeingEdited == previousElement)
      {
        // re-initialize before returning it
        previousElement.Initialize(owner, this, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip);
        return previousElement;
      }

      // cast the previous element to the right type and ensure that its a) Not null
      // and b) It hasn't been dended to a elements parentElement; if its already been
      // attached then returning it would cause exceptions as a result of it already
      // being in use
      if (uiElement != null
              && uiElement.Parent == parentElement
              && previousElement is Label1UIElement)
      {
        // re-initialize before returning it
        previousElement.Initialize(owner, this, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip);
        return previousElement;
      }

      // there was no previous element to reuse so create a brand new one.
      return new Label1UIElement(parentElement, owner, this, ownerContext, 
          includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip);
    }

    public override Type GetEmbeddableElementType()
    {
      return typeof(Label1UIElement);
    }

    /// <summary>
    /// GetSize ignores sizeInfo and always asks for the fixed ideal size.
    /// </summary>
    protected override Size GetSize(ref EditorSizeInfo sizeInfo)
    {
      return IDEAL_SIZE;
    }

    /// <summary>
    /// InitializeFrom copies this editor's settings to the clone, which gets the new default owner.
    /// </summary>
    public override EmbeddableEditorBase Clone(EmbeddableEditorOwnerBase defaultOwner)
    {
      Label1EmbeddableEditor copy = new Label1EmbeddableEditor(defaultOwner);

      copy.InitializeFrom(this);

      return copy;
    }

    public override bool IsValid
    {
      get
      {
        return true;
      }
    }

    /// <summary>
    /// No key is treated as input, so keyboard keys stay with the grid.
    /// </summary>
    public override bool IsInputKey(Keys keyData)
    {
      return false;
    }

    #endregion
  }
}
