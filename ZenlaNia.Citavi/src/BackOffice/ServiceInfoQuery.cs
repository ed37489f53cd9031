/*
 * Abstract base whose concrete subclasses render their own filters as query-string text.
 */
namespace ZenlaNia.Citavi.BackOffice
{
    public abstract class ServiceInfoQuery
    {
        internal abstract string BuildQueryString();
    }
}
