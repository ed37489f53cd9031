// Stands in for the Windows preview-handler host: it finds no registered handler here (no Windows shell), so the
// program shows its "file type not supported" page.
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Windows.Forms;
using Microsoft.Win32;

namespace ZenlaNia.Citavi.Shell.Controls.Preview
{
    /// <summary>
    /// Shows a file through the preview handler that Windows has registered for its extension (the handlers of the
    /// Explorer preview pane), hosted in this control's window.
    /// </summary>
    public class WindowsPreviewControl : UserControl
    {
        /// <summary>
        /// Subkey under an extension or ProgID whose default value holds the handler's CLSID; its
        /// GUID is the same as IPreviewHandler's below. For "a.xyz" the first lookup opens
        /// ".xyz\ShellEx\{…}".
        /// </summary>
        private const string PreviewHandlerKey = "ShellEx\\{8895b1c6-b41f-4c1c-a562-0d564250836f}";

        /// <summary>
        /// The hosted handler. It is null when nothing is shown, and OnResize and Dispose check it.
        /// </summary>
        private IPreviewHandler _previewHandler;

        /// <summary>
        /// Unloads the file shown before and shows <paramref name="path"/>.
        /// </summary>
        public WindowsPreviewResult ShowPreview(string path)
        {
            // Unloading first means every failure return leaves the control empty, not showing the
            // previous file.
            UnloadPreview();

            if (string.IsNullOrEmpty(path) || !File.Exists(path))
                return WindowsPreviewResult.Failure;

            // GetExtension keeps the dot (".xyz"), which is the key name under HKEY_CLASSES_ROOT;
            // a path without an extension yields an empty string and so
            // PreviewHandlerNotInstalled.
            var handlerId = FindPreviewHandler(Path.GetExtension(path));
            if (handlerId == null)
                return WindowsPreviewResult.PreviewHandlerNotInstalled;

            try
            {
                // Creation errors surface as exceptions handled by the catch below.
                var handlerType = Type.GetTypeFromCLSID(handlerId.Value, true);
                var handler = Activator.CreateInstance(handlerType);

                // Initialization by path is preferred; otherwise the handler gets a stream on the
                // file. Mode 0 is read access.
                if (handler is IInitializeWithFile initializeWithFile)
                {
                    initializeWithFile.Initialize(path, 0);
                }
                else if (handler is IInitializeWithStream initializeWithStream)
                {
                    // The HRESULT is turned into an exception on failure, so the stream is used
                    // only when it was opened; create is false, so no file is made.
                    Marshal.ThrowExceptionForHR(SHCreateStreamOnFileEx(path, 0, 0, false, null, out var stream));
                    initializeWithStream.Initialize(stream, 0);
                }
                else
                {
                    // The object is not stored in the field, so it is released here or nothing
                    // would release it.
                    Marshal.FinalReleaseComObject(handler);
                    return WindowsPreviewResult.Failure;
                }

                // The field is set before SetWindow and DoPreview, so a failure in them is undone
                // by UnloadPreview in the catch.
                _previewHandler = (IPreviewHandler)handler;
                // Right and bottom are exclusive: a 400 × 300 client area gives 0, 0, 400, 300.
                var bounds = new RECT(ClientRectangle);
                // Reading Handle creates the window if needed; the handler draws into it.
                _previewHandler.SetWindow(Handle, ref bounds);
                _previewHandler.DoPreview();
                return WindowsPreviewResult.Success;
            }
            catch (Exception exception) when (exception is COMException || exception is InvalidCastException || exception is TypeLoadException || exception is NotSupportedException || exception is PlatformNotSupportedException)
            {
                UnloadPreview();
                return WindowsPreviewResult.Failure;
            }
        }

        /// <summary>
        /// The handler's CLSID, registered for the extension itself or for its file type.
        /// </summary>
        private static Guid? FindPreviewHandler(string extension)
        {
            if (string.IsNullOrEmpty(extension))
                return null;

            try
            {
                // The handler is looked up under the extension first. Failing that, the
                // extension's default value is taken as a ProgID and the same subkey is tried
                // under it.
                var value = Registry.ClassesRoot.OpenSubKey(extension + "\\" + PreviewHandlerKey)?.GetValue(null) as string;
                if (string.IsNullOrEmpty(value) && Registry.ClassesRoot.OpenSubKey(extension)?.GetValue(null) is string progId && !string.IsNullOrEmpty(progId))
                    value = Registry.ClassesRoot.OpenSubKey(progId + "\\" + PreviewHandlerKey)?.GetValue(null) as string;

                // A missing or unparsable value gives null, which callers report as no handler
                // installed.
                return Guid.TryParse(value, out var handlerId) ? handlerId : (Guid?)null;
            }
            catch (Exception exception) when (exception is System.Security.SecurityException || exception is UnauthorizedAccessException || exception is IOException)
            {
                return null;
            }
        }

        private void UnloadPreview()
        {
            if (_previewHandler == null)
                return;

            try
            {
                // Unload lets the handler let go of the file. A COMException from it is ignored,
                // so the release below always runs.
                _previewHandler.Unload();
            }
            catch (COMException)
            {
                // The handler is released below in any case.
            }
            // All references of the runtime wrapper are dropped; the field is cleared because the
            // object cannot be used afterwards.
            Marshal.FinalReleaseComObject(_previewHandler);
            _previewHandler = null;
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            if (_previewHandler == null)
                return;

            var bounds = new RECT(ClientRectangle);
            // Keeps the handler's drawing area matched to the control's new size.
            _previewHandler.SetRect(ref bounds);
        }

        protected override void Dispose(bool disposing)
        {
            // The handler is unloaded before base disposal destroys the window it draws into.
            UnloadPreview();
            base.Dispose(disposing);
        }

        [DllImport("shlwapi.dll", CharSet = CharSet.Unicode, ExactSpelling = true)]
        private static extern int SHCreateStreamOnFileEx(string fileName, uint mode, uint attributes, bool create, IStream template, out IStream stream);

        /// <summary>
        /// Sequential layout matches the Win32 RECT field order: left, top, right, bottom.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct RECT
        {
            public int Left, Top, Right, Bottom;

            public RECT(System.Drawing.Rectangle rectangle)
            {
                Left = rectangle.Left;
                Top = rectangle.Top;
                Right = rectangle.Right;
                Bottom = rectangle.Bottom;
            }
        }

        /// <summary>
        /// COM calls go by slot, so the methods must stay in this order. PreserveSig makes
        /// TranslateAccelerator return its HRESULT instead of throwing.
        /// </summary>
        [ComImport, Guid("8895b1c6-b41f-4c1c-a562-0d564250836f"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        private interface IPreviewHandler
        {
            void SetWindow(IntPtr hwnd, ref RECT rect);
            void SetRect(ref RECT rect);
            void DoPreview();
            void Unload();
            void SetFocus();
            void QueryFocus(out IntPtr phwnd);
            [PreserveSig] uint TranslateAccelerator(ref Message message);
        }

        [ComImport, Guid("b7d14566-0509-4cce-a71f-0a554233bd9b"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        private interface IInitializeWithFile
        {
            void Initialize([MarshalAs(UnmanagedType.LPWStr)] string filePath, uint mode);
        }

        [ComImport, Guid("b824b49d-22ac-4161-ac8a-9916e8fa3f7f"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        private interface IInitializeWithStream
        {
            void Initialize(IStream stream, uint mode);
        }
    }
}
