/*
 * Carries a progress type and an optional detail text for data exchange progress events. The
 * one-argument constructor sets Details to an empty string rather than null.
 */
using System;

namespace ZenlaNia.Citavi.DataExchange
{
  public class DataExchangeProgressEventArgs : EventArgs
  {
    #region Constructors

    public DataExchangeProgressEventArgs(DataExchangeProgressType progressType) : this(progressType, string.Empty)
    {
    }
    public DataExchangeProgressEventArgs(DataExchangeProgressType progressType, string details)
    {
      ProgressType = progressType;
      Details = details;
    }

    #endregion
    #region Public Properties

    public DataExchangeProgressType ProgressType { get; set; }
    public string Details { get; set; }

    #endregion
  }
}
