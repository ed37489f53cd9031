/*
 * Declares the COM interface for the Office COM add-ins collection. Warning 1591, which reports
 * missing XML documentation, is suppressed for this block and restored after it.
 */
#pragma warning disable 1591

namespace Microsoft.Office.Core
{
    /// <summary>
    /// ComImport with this Guid binds the interface to the existing COM interface, TypeIdentifier
    /// allows type equivalence, and DefaultMember makes Item the default member.
    /// </summary>
    [global::System.Runtime.InteropServices.ComImport, global::System.Runtime.InteropServices.Guid("000C0339-0000-0000-C000-000000000046"), global::System.Runtime.InteropServices.TypeIdentifier, global::System.Reflection.DefaultMember("Item")]
    public interface COMAddIns : _IMsoDispObj, global::System.Collections.IEnumerable
    {
        /// <summary>
        /// DispId 0 makes Item the default dispatch member, and the index is marshaled by reference
        /// as a VARIANT.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(0)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        COMAddIn Item([global::System.Runtime.InteropServices.In, global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)] ref object Index);

        /// <summary>
        /// DispId -4 is the standard new-enum member. The custom marshaler wraps the returned COM
        /// enumerator as an IEnumerator, and new hides IEnumerable.GetEnumerator.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(-4)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalCookie = "", MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=1.0.5000.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new global::System.Collections.IEnumerator GetEnumerator();
    }
}
#pragma warning restore 1591
