/*
 * Holds one tracked entity with its EntityChange, as OfKeyType yields them.
 */
namespace ZenlaNia.Citavi.Persistence
{
    class EntityChangePair<T>
    {
        public T Entity { get; set; }
        public EntityChange EntityChange { get; set; }
    }
}
