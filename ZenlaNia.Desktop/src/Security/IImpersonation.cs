/*
 * Disposable contract with two LogonUser overloads, one taking a LogonType.
 */
using System;

namespace ZenlaNia.Security;

public interface IImpersonation : IDisposable
{
    void LogonUser(string domain, string username, string password);
    void LogonUser(string domain, string username, string password, LogonType logonType);
}
