/*
 * Win32 LogonUser and CloseHandle imports; a token from LogonUser is released with CloseHandle,
 * and failures are read through Marshal.GetLastWin32Error.
 */
using System;
using System.Runtime.InteropServices;

namespace ZenlaNia.Security;

internal static class NativeMethods
{
    [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
    internal static extern bool LogonUser(string lpszUsername, string lpszDomain, string lpszPassword, int dwLogonType, int dwLogonProvider, out IntPtr phToken);

    [DllImport("kernel32.dll", SetLastError = true)]
    internal static extern bool CloseHandle(IntPtr handle);
}
