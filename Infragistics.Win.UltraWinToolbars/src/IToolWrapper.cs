namespace Infragistics.Win.UltraWinToolbars
{
    /// <summary>
    /// Abstraction between a tool and its customizer listview item.
    /// </summary>
    internal interface IToolWrapper
    {
        /// <summary>
        /// Indicates whether this wrapper is a separator or really a tool instance.
        /// </summary>
        bool IsSeparator { get; }

        /// <summary>
        /// Resolved tool for which this wrapper refers to.
        /// </summary>
        IToolBaseDesignerInfo Tool { get; }
    }
}
