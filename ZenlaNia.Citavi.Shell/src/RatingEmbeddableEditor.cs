using Infragistics.Win;
using ZenlaNia.Controls;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell
{
  /// <summary>
  /// Non-focusable editor for short rating cells that only supplies RatingUIElement, which does the
  /// star drawing and clicking.
  /// </summary>
  internal class RatingEmbeddableEditor : EmbeddableEditorBase
  {
    #region Variables

    /// <summary>
    /// Room for five stars in a row, 80 by 16, scaled for the display's DPI.
    /// </summary>
    private static readonly Size IDEAL_SIZE = new Size(Control2.ScaleX(80), Control2.ScaleY(16));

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
        return 0;
      }
      set
      {
      }
    }

    #endregion

    #region Constructors

    public RatingEmbeddableEditor()
    {
    }

    public RatingEmbeddableEditor(EmbeddableEditorOwnerBase defaultOwner)
      : base (defaultOwner)
    {
    }

    #endregion

    #region Methods

    public override bool Focus()
    {
      return false;
    }

    /// <summary>
    /// Only short columns are accepted, matching the short cast in RatingUIElement.DrawForeground.
    /// </summary>
    public override bool CanEditType(Type type)
    {
      return type == typeof(short);
    }

    public override bool CanRenderType(Type type)
    {
      return type == typeof(short);
    }

    public override EmbeddableUIElementBase GetEmbeddableElement(UIElement parentElement, EmbeddableEditorOwnerBase owner, object ownerContext, bool includeEditElements, bool reserveSpaceForEditElements, bool drawOuterBorders, bool isToolTip, EmbeddableUIElementBase previousElement)
    {
      // GetEmbeddableElement should try to reuse a previousElement so we won't get into an odd state where GetEmbeddableElement is being called 
      // mulitple times for the same content.
      RatingUIElement uiElement = null;
      if (previousElement != null
        && previousElement.GetType() == typeof(RatingUIElement))
        uiElement = previousElement as RatingUIElement;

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
              && previousElement is RatingUIElement)
      {
        // re-initialize before returning it
        previousElement.Initialize(owner, this, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip);
        return previousElement;
      }

      // there was no previous element to reuse so create a brand new one.
      return new RatingUIElement(parentElement, owner, this, ownerContext,
          includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip);
    }

    public override Type GetEmbeddableElementType()
    {
      return typeof(RatingUIElement);
    }

    protected override Size GetSize(ref EditorSizeInfo sizeInfo)
    {
      return IDEAL_SIZE;
    }

    public override EmbeddableEditorBase Clone(EmbeddableEditorOwnerBase defaultOwner)
    {
      RatingEmbeddableEditor copy = new RatingEmbeddableEditor(defaultOwner);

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
