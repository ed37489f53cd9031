/*
 * Supplies tooltip text for the grid's header buttons. Each instance is fixed to one context when
 * it is built. The grid calls GetToolTipInfo on hover, and the context selects the localized text
 * for cancel all, remove list, or retry all.
 */
using Infragistics.Win;
using System.Drawing;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Shell.Controls.BackgroundTasks
{
  internal class BackgroundTaskTooltipItem : IToolTipItem
  {
    #region Property

    public ToolTipContext Context { get; private set; } 
    #endregion

    #region Constructor

    public BackgroundTaskTooltipItem(ToolTipContext context)
    {
      this.Context = context;
    } 
    #endregion

    #region Method

    public ToolTipInfo GetToolTipInfo(Point mousePosition, UIElement element, UIElement previousToolTipElement, ToolTipInfo toolTipInfoDefault)
    {
      // A new ToolTipInfo at the mouse position is returned every time, and the default passed in
      // is ignored.
      var toolTipInfo = new ToolTipInfo(mousePosition);

      switch (this.Context)
      {
        case ToolTipContext.Cancel:
          toolTipInfo.ToolTipText = Strings.CancelAll;
          break;

        case ToolTipContext.Close:
          toolTipInfo.ToolTipText = Strings.RemoveBackgroundTaskList;
          break;

        case ToolTipContext.Retry:
          toolTipInfo.ToolTipText = Strings.RetryAll;
          break;
      }

      return toolTipInfo;
    } 
    #endregion

    #region Nested Types

    public enum ToolTipContext
    {
      Cancel,
      Close,
      Retry,
    } 
    #endregion
  }
}
