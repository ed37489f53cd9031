/*
 * Declares the managed view of the Windows shell drag-image helpers: three COM interfaces and the
 * structs they pass. These are IUnknown-based ComImport types, so calls are bound by vtable slot
 * rather than by name, and the methods must stay in their declared order. For the same reason,
 * IDragSourceHelper2 repeats the first interface's two methods before SetFlags.
 */
using System;
using System.Runtime.InteropServices;
using ComIDataObject = System.Runtime.InteropServices.ComTypes.IDataObject;

namespace DragDropLib
{
    /// <summary>
    /// The fixed size is 4 bytes for type plus two inline 260-character UTF-16 buffers: 4 + 520 +
    /// 520 = 1044.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 1044, CharSet = CharSet.Unicode)]
    public struct DropDescription
    {
        public int type;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        public string szMessage;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        public string szInsert;
    }

    [ComImport]
    [ComVisible(true)]
    [Guid("DE5BF786-477A-11D2-839D-00C04FD918D0")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDragSourceHelper
    {
        void InitializeFromBitmap(
            [In, MarshalAs(UnmanagedType.Struct)] ref ShDragImage dragImage,
            [In, MarshalAs(UnmanagedType.Interface)] ComIDataObject dataObject);

        void InitializeFromWindow(
            [In] IntPtr hwnd,
            [In] ref Win32Point pt,
            [In, MarshalAs(UnmanagedType.Interface)] ComIDataObject dataObject);
    }

    [ComImport]
    [ComVisible(true)]
    [Guid("83E07D0D-0C5F-4163-BF1A-60B274051E40")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDragSourceHelper2
    {
        void InitializeFromBitmap(
            [In, MarshalAs(UnmanagedType.Struct)] ref ShDragImage dragImage,
            [In, MarshalAs(UnmanagedType.Interface)] ComIDataObject dataObject);

        void InitializeFromWindow(
            [In] IntPtr hwnd,
            [In] ref Win32Point pt,
            [In, MarshalAs(UnmanagedType.Interface)] ComIDataObject dataObject);

        void SetFlags([In] int dwFlags);
    }

    [ComImport]
    [ComVisible(true)]
    [Guid("4657278B-411B-11D2-839A-00C04FD918D0")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDropTargetHelper
    {
        void DragEnter(
            [In] IntPtr hwndTarget,
            [In, MarshalAs(UnmanagedType.Interface)] ComIDataObject dataObject,
            [In] ref Win32Point pt,
            [In] int effect);

        void DragLeave();

        void DragOver(
            [In] ref Win32Point pt,
            [In] int effect);

        void Drop(
            [In, MarshalAs(UnmanagedType.Interface)] ComIDataObject dataObject,
            [In] ref Win32Point pt,
            [In] int effect);

        void Show([In] bool show);
    }

    /// <summary>
    /// Fields follow sequential layout in the order the native side reads them; hbmpDragImage is a
    /// bitmap handle carried as an IntPtr.
    /// </summary>
    public struct ShDragImage
    {
        public Win32Size sizeDragImage;
        public Win32Point ptOffset;
        public IntPtr hbmpDragImage;
        public int crColorKey;
    }

    /// <summary>
    /// Passed by ref to the helpers, so the field order fixes the native layout.
    /// </summary>
    public struct Win32Point
    {
        public int x;
        public int y;
    }

    public struct Win32Size
    {
        public int cx;
        public int cy;
    }
}
