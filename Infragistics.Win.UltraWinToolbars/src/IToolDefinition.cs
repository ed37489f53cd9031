using System;

namespace Infragistics.Win.UltraWinToolbars
{
    #region IToolDefinition
	/// <summary>
	/// Internal interface to be used by designer types to accomodate shared functionality between WinForms and Wpf designers.
	/// </summary>
    internal interface IToolDefinition
    {
        /// <summary>
        /// Creates a new tool instance for this definition. The overload that takes a key assigns
        /// that key to the new tool.
        /// </summary>
        IToolBaseDesignerInfo CreateToolInstance();
        IToolBaseDesignerInfo CreateToolInstance( string key );
        /// <summary>
        /// Used as the prefix when the designer generates default keys for new instances of this
        /// tool.
        /// </summary>
        string InstanceNameBase { get; }
        bool IsCustom { get; }
        Guid ToolID { get; }
    }
    #endregion //IToolDefinition
}
