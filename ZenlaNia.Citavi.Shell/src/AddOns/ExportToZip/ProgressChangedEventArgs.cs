using System;

namespace ZenlaNia.Citavi.Shell.AddOns.ExportToZip
{
  /// <summary>
  /// No constructor sets TotalCycles or CurrentCycle, so they must be assigned after construction
  /// and stay 0 otherwise.
  /// </summary>
  public class ProgressChangedEventArgs : EventArgs
  {
    #region Properties

    /// <summary>
    ///   Returns or sets number of total export cycle counts.
    /// </summary>
    public int TotalCycles { get; set; } = 0;

    /// <summary>
    ///   Returns or sets current active cycle of the export.
    /// </summary>
    public int CurrentCycle { get; set; } = 0;

    /// <summary>
    ///   Returns total progress a process can have (It's usually number of selected references).
    /// </summary>
    public int TotalProgress { get; private set; } = 0;

    /// <summary>
    ///   Returns sub progress a process can have (e.g. when some reference files are heavy in size).
    /// </summary>
    public int TotalSubProgress { get; private set; } = 0;

    /// <summary>
    ///   Returns or sets current progress of the total progress.
    /// </summary>
    public int CurrentProgressOfTotalProgress { get; private set; } = 0;

    /// <summary>
    ///   Returns or sets current progress of the total sub progress.
    /// </summary>
    public int CurrentProgressOfTotalSubProgress { get; private set; } = 0;

    /// <summary>
    ///   Returns or sets additional information text.
    /// </summary>
    public string Text { get; private set; } = string.Empty;

    #endregion

    public ProgressChangedEventArgs(int totalProgress)
      => TotalProgress = totalProgress;

    /// <summary>
    /// Each overload chains to the shorter one first and then sets only its own extra value. Any
    /// value not passed stays at 0, or empty for Text.
    /// </summary>
    public ProgressChangedEventArgs(int totalProgress, int currentProgressOfTotalProgress) : this(totalProgress)
      => CurrentProgressOfTotalProgress = currentProgressOfTotalProgress;

    public ProgressChangedEventArgs(int totalProgress, int currentProgressOfTotalProgress, string text) : this(totalProgress, currentProgressOfTotalProgress)
      => Text = text;

    /// <summary>
    /// Differs from the text overload only by the type of the third argument, an int instead of a
    /// string.
    /// </summary>
    public ProgressChangedEventArgs(int totalProgress, int currentProgressOfTotalProgress, int totalSubProgress) : this(totalProgress, currentProgressOfTotalProgress)
      => TotalSubProgress = totalSubProgress;

    public ProgressChangedEventArgs(int totalProgress, int currentProgressOfTotalProgress, int totalSubProgress, int currentProgressOfTotalSubProgress) : this(totalProgress, currentProgressOfTotalProgress, totalSubProgress)
      => CurrentProgressOfTotalSubProgress = currentProgressOfTotalSubProgress;

    public ProgressChangedEventArgs(int totalProgress, int currentProgressOfTotalProgress, int totalSubProgress, int currentProgressOfTotalSubProgress, string text) : this(totalProgress, currentProgressOfTotalProgress, totalSubProgress, currentProgressOfTotalSubProgress)
      => Text = text;

    /// <summary>
    /// Builds a new instance on every access, so a handler that sets TotalCycles or CurrentCycle on
    /// it never changes what other callers get. The name hides EventArgs.Empty, giving callers this
    /// type instead.
    /// </summary>
    public static ProgressChangedEventArgs Empty
    {
      get
        => new(0, 0, 0, 0, string.Empty);
    }
  }
}
