/*
 * Carries the group-by row whose header button was clicked to subscribers of the creation filter's
 * click events; it is set once.
 */
using Infragistics.Win.UltraWinGrid;
using System;

namespace ZenlaNia.Citavi.Shell.Controls.BackgroundTasks
{
  internal class BackgroundTaskCreationFilterEventArgs : EventArgs
  {
    #region Property

    public UltraGridGroupByRow Row { get; private set; } 
    #endregion

    #region Constructor

    public BackgroundTaskCreationFilterEventArgs(UltraGridGroupByRow row)
    {
      this.Row = row;
    } 
    #endregion
  }
}
