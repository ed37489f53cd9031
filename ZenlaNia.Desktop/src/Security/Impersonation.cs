using Microsoft.Win32.SafeHandles;
using System;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Security.Principal;

namespace ZenlaNia.Security;

/// <summary>Allows code to impersonate a specific user</summary>
[PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
public class Impersonation : IImpersonation, IDisposable
{
    #region Variables
    private SafeTokenHandle _handle;
    private WindowsImpersonationContext _context;
    #endregion

    #region Constructor
    public Impersonation()
    {

    }
    #endregion

    #region Methods
    #region IImpersonation.LogonUser
    /// <summary>
    ///   Logs Microsoft Windows user on to the system.
    /// </summary>
    /// <param name="domain">The user domain</param>
    /// <param name="username">The user's name.</param>
    /// <param name="password">The user's password.</param>
    /// <permission cref="System.Security.Permissions.SecurityPermission">For execution to succeed.</permission>
    /// <exception cref="System.ApplicationException">Impersonation failed.</exception>
    public void LogonUser(string domain, string username, string password)
    {
        // NewCredentials keeps the local identity and uses the given credentials only for outbound
        // network access.
        this.LogonUser(domain, username, password, LogonType.NewCredentials);
    }
    /// <summary>
    ///   Logs Microsoft Windows user on to the system.
    /// </summary>
    /// <param name="domain">The user domain</param>
    /// <param name="username">The user's name.</param>
    /// <param name="password">The user's password.</param>
    /// <param name="logonType">Specifies the logon type.</param>
    /// <permission cref="System.Security.Permissions.SecurityPermission">For execution to succeed.</permission>
    /// <exception cref="System.ApplicationException">Impersonation failed.</exception>
    public void LogonUser(string domain, string username, string password, LogonType logonType)
    {
        // Call LogonUser to obtain a handle to an access token.
        var success = NativeMethods.LogonUser(username, domain, password, (int)logonType, 0, out var handle);
        // The error code must be read immediately after the failing native call, before any other
        // call can overwrite it.
        if (!success)
        {
            var errorCode = Marshal.GetLastWin32Error();
            throw new ApplicationException(string.Format("Could not impersonate the elevated user.  LogonUser returned error code {0}.", errorCode));
        }

        // Wrapping the raw token lets it be closed on Dispose or by the finalizer of the safe
        // handle.
        this._handle = new SafeTokenHandle(handle);

        // Impersonation stays active on this thread until Dispose undoes it.
        this._context = WindowsIdentity.Impersonate(this._handle.DangerousGetHandle());
    }
    #endregion

    #region IDisposable.Dispose implementation
    public void Dispose()
    {
        this.Dispose(true);
        GC.SuppressFinalize(this);
    }
    protected virtual void Dispose(bool disposing)
    {
        if (disposing)
        {
            // Undo must come before the token is closed so the thread reverts to its own identity
            // first.
            this._context?.Undo();
            this._context?.Dispose();
            this._handle?.Dispose();
        }
    }
    #endregion

    #endregion
}

/// <summary>
/// Zero and -1 count as invalid handles, so ReleaseHandle runs only for a real token.
/// </summary>
internal sealed class SafeTokenHandle : SafeHandleZeroOrMinusOneIsInvalid
{
    internal SafeTokenHandle(IntPtr handle) : base(true)
    {
        this.handle = handle;
    }
    protected override bool ReleaseHandle()
    {
        return NativeMethods.CloseHandle(this.handle);
    }
}
