/*
 * Contract with one factory method returning an IImpersonation.
 */
using ZenlaNia.Security;

namespace ZenlaNia;

public interface IImpersonationService
{
    IImpersonation Create();
}
