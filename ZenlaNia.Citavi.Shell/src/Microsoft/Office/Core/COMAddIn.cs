#pragma warning disable 1591

namespace Microsoft.Office.Core
{
    /// <summary>
    /// Office's base dispatch interface, embedded by identity only (as COMAddIns is), so that
    /// COMAddIns can name it as its base.
    /// </summary>
    [global::System.Runtime.InteropServices.ComImport, global::System.Runtime.InteropServices.Guid("000C0300-0000-0000-C000-000000000046"), global::System.Runtime.InteropServices.TypeIdentifier]
    public interface _IMsoDispObj
    {
    }

    /// <summary>
    /// One add-in of an Office application, the item type of COMAddIns; embedded by identity only,
    /// since no member of it is called.
    /// </summary>
    [global::System.Runtime.InteropServices.ComImport, global::System.Runtime.InteropServices.Guid("000C033A-0000-0000-C000-000000000046"), global::System.Runtime.InteropServices.TypeIdentifier]
    public interface COMAddIn
    {
    }
}
#pragma warning restore 1591
