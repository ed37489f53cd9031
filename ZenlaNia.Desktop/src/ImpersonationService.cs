/*
 * Create returns a new Impersonation on each call, so no two callers share its state.
 */
using ZenlaNia.Security;

namespace ZenlaNia;

/// <seealso cref="IImpersonationService" />
public class ImpersonationService : IImpersonationService
{

    #region IImpersonationService members

    public IImpersonation Create() => new Impersonation();
    #endregion
}
