/*
 * The kind of proxy setting; CustomProxy, not NoProxy, is the zero default.
 */
namespace ZenlaNia.Citavi.DataExchange
{
    public enum WebProxyType
    {
        CustomProxy,
        NoProxy,
        SystemWebProxy
    }
}
