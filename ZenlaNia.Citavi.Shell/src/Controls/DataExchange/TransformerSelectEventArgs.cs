/*
 * Event data that carries a Transformer; the constructor stores the given instance, and the
 * property can still be replaced afterwards.
 */
using ZenlaNia.Citavi.DataExchange;
using System;

namespace ZenlaNia.Citavi.Shell.Controls.DataExchange;

public class TransformerSelectEventArgs : EventArgs
{
    #region Public Properties

    /// <summary>
    /// Holds the transfomer that has been selected.
    /// </summary>
    public Transformer Transformer { get; set; }

    #endregion Public Properties

    #region Public Constructors

    public TransformerSelectEventArgs(Transformer transformer) => Transformer = transformer;

    #endregion Public Constructors
}
