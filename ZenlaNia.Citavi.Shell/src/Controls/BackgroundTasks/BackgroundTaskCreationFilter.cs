/*
 * Customizes how an Infragistics grid of background tasks is built. After the grid creates a row's
 * child elements, it stretches the first cell of a footer row across the whole row and drops the
 * other cells. For a group-by header, it adds borderless icon buttons at the right edge, picking
 * the icon and tooltip from the status of the group's first task. A click looks up the group-by
 * row again from the button's ancestors and raises CancelOrCloseClicked or RetryAllClicked with
 * that row.
 */
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using ZenlaNia.Citavi.Shell.Properties;
using ZenlaNia.Resources;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;

namespace ZenlaNia.Citavi.Shell.Controls.BackgroundTasks
{
  internal class BackgroundTaskCreationFilter : IUIElementCreationFilter
  {
    #region Variable

    /// <summary>
    /// One Appearance instance is shared by every button this filter creates, so changing it
    /// restyles all of them at once.
    /// </summary>
    private Appearance _buttonAppearance;
    
    #endregion

    #region Events

    public event EventHandler<BackgroundTaskCreationFilterEventArgs> CancelOrCloseClicked;
    public event EventHandler<BackgroundTaskCreationFilterEventArgs> RetryAllClicked;

    #endregion

    #region Constructor

    public BackgroundTaskCreationFilter()
    {
      // A transparent back colour and border with a centred image and a hand cursor make each
      // button draw as a bare clickable icon.
      _buttonAppearance = new Appearance();
      _buttonAppearance.ThemedElementAlpha = Alpha.Opaque;
      _buttonAppearance.BackColor = Color.Transparent;
      _buttonAppearance.ImageHAlign = HAlign.Center;
      _buttonAppearance.ImageVAlign = VAlign.Middle;
      _buttonAppearance.BorderColor = Color.Transparent;
      _buttonAppearance.Cursor = KnownCursors.Hand;
    } 
    #endregion

    #region IUIElementCreationFilter Members

    public void AfterCreateChildElements(UIElement parent)
    {
      var rowCellAreaUIElement = parent as RowCellAreaUIElement;

      if (rowCellAreaUIElement != null && rowCellAreaUIElement.HasChildElements)
      {
        // A null Tag converts to false, so only rows whose Tag holds true are merged; the grid's
        // other rows keep their normal cells.
        bool isFooterRow = Convert.ToBoolean(rowCellAreaUIElement.Row.Tag);

        if (!isFooterRow)
          return;
        //Collect hidden cells
        var removableCells = new List<CellUIElement>();

        // The first child must be a CellUIElement or this cast throws; later children that are not
        // cells are skipped below.
        var firstCell = (CellUIElement)rowCellAreaUIElement.ChildElements[0];

        //Merge all cells to first
        for (int i = 1; i < rowCellAreaUIElement.ChildElements.Count; i++)
        {
          if (!(rowCellAreaUIElement.ChildElements[i] is CellUIElement))
            continue;

          var nextCell = (CellUIElement)rowCellAreaUIElement.ChildElements[i];

          // Widths add up: a first cell 100 wide followed by cells 50 and 30 wide ends up 180
          // wide, and the other two get an empty rectangle.
          Size rectSize = firstCell.Rect.Size;
          rectSize.Width += nextCell.Rect.Width;
          firstCell.Rect = new Rectangle(firstCell.Rect.Location, rectSize);
          nextCell.Rect = new Rectangle(0, 0, 0, 0);
          removableCells.Add(nextCell);
        }

        //Remove hidden cells
        foreach (var cell in removableCells)
          rowCellAreaUIElement.ChildElements.Remove(cell);
      }


      // This check runs for any parent element, not only after the footer branch, because group-by
      // description elements are never row cell areas.
      if (parent is GroupByRowDescriptionUIElement)
      {
        var image = new ImageAndTextButtonUIElement(parent);
        image.ElementClick += CancelOrCloseClick; ; 
        image.Style = UIElementButtonStyle.Borderless;
        image.Appearance = _buttonAppearance;
        var uiElementGroup = (UltraGridGroupByRow)image.GetAncestor(typeof(GroupByRowUIElement)).GetContext(typeof(UltraGridGroupByRow));
        // The status comes from the group's first child row only; with no rows, or a list object
        // of another type, no button is added.
        var row = uiElementGroup.Rows.FirstOrDefault()?.ListObject as BackgroundTaskDisplayItem;

        if (row == null)
          return;

        image.Image = Control2.ScaleBitmap(Properties.Resources.Cancel_16x);
        // The main button's left edge sits paddingRightX in from the parent's right edge and is
        // ScaleX(20) wide.
        var paddingRightX = Control2.ScaleX(8);

        switch (row.CurrentStatus)
        {
          case BackgroundTaskDisplayItem.Status.Faulted:
            image.Image = Control2.ScaleBitmap(Properties.Resources.Close_White_16x);
            image.ToolTipItem = new BackgroundTaskTooltipItem(BackgroundTaskTooltipItem.ToolTipContext.Close);
            var imageRetry = new ImageAndTextButtonUIElement(parent);
            imageRetry.ElementClick += RetryAllClick;
            imageRetry.Style = UIElementButtonStyle.Borderless;
            imageRetry.Appearance = _buttonAppearance;
            imageRetry.ToolTipItem = new BackgroundTaskTooltipItem(BackgroundTaskTooltipItem.ToolTipContext.Retry);
            imageRetry.Image = Control2.ScaleBitmap(Properties.Resources.Retry_White_16x);
            parent.ChildElements.Add(imageRetry);
            // The retry button sits a further ScaleX(22) to the left, so it lands just beside the
            // close button.
            imageRetry.Rect = new Rectangle(parent.Rect.Width - paddingRightX - Control2.ScaleX(22), parent.Rect.Y, Control2.ScaleX(20), Control2.ScaleY(20));
            break;

          case BackgroundTaskDisplayItem.Status.Suceeded:
            image.Image = Control2.ScaleBitmap(Properties.Resources.Close_White_16x);
            image.ToolTipItem = new BackgroundTaskTooltipItem(BackgroundTaskTooltipItem.ToolTipContext.Close);
            break;

          default:
            // Tasks in any other status get no button when they cannot be cancelled.
            if (!row.SourceItem.IsCancelable)
              return;
            image.Image = Control2.ScaleBitmap(Properties.Resources.Cancel_16x);
            // The cancel icon is moved ScaleX(3) further left than the close icon.
            paddingRightX += Control2.ScaleX(3);
            image.ToolTipItem = new BackgroundTaskTooltipItem(BackgroundTaskTooltipItem.ToolTipContext.Cancel);
            break;
        }
 
        // This is reached only when no case returned early, so the button is added only when it
        // has an icon and a tooltip.
        parent.ChildElements.Add(image);
        image.Rect = new Rectangle(parent.Rect.Width - paddingRightX, parent.Rect.Y, Control2.ScaleX(20), Control2.ScaleY(20));
      }
    }

    /// <summary>
    /// Returning false lets the grid create its default child elements, which
    /// AfterCreateChildElements then adjusts.
    /// </summary>
    public bool BeforeCreateChildElements(UIElement parent) 
    {
      return false;
    }

    #endregion

    #region Method

    private void CancelOrCloseClick(object sender, UIElementEventArgs e)
    {
      ImageAndTextButtonUIElement button = (ImageAndTextButtonUIElement)e.Element;
      // The row is looked up at click time from the clicked element's GroupByRowUIElement
      // ancestor.
      var row = (UltraGridGroupByRow)button.GetAncestor(typeof(GroupByRowUIElement)).GetContext(typeof(UltraGridGroupByRow));
        
      OnCancelOrCloseClicked(row);
    }

    private void RetryAllClick(object sender, UIElementEventArgs e)
    {
      ImageAndTextButtonUIElement button = (ImageAndTextButtonUIElement)e.Element;
      var row = (UltraGridGroupByRow)button.GetAncestor(typeof(GroupByRowUIElement)).GetContext(typeof(UltraGridGroupByRow));

      OnRetryAllClicked(row);
    }

    /// <summary>
    /// Handlers may be absent; the null-conditional invoke then does nothing.
    /// </summary>
    protected virtual void OnCancelOrCloseClicked(UltraGridGroupByRow row)
    {
      CancelOrCloseClicked?.Invoke(this, new BackgroundTaskCreationFilterEventArgs(row));
    }

    protected virtual void OnRetryAllClicked(UltraGridGroupByRow row)
    {
      RetryAllClicked?.Invoke(this, new BackgroundTaskCreationFilterEventArgs(row));
    }
    #endregion
  }
}
