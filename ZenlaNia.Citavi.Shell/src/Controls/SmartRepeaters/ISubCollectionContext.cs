/*
 * Icon or text sub-collection context; the generic form hides Item behind a typed T Item using
 * new.
 */
namespace ZenlaNia.Citavi.Shell.Controls.SmartRepeaters
{
    public enum SubCollectionContextType
    {
        Icon,
        Text
    }
    public interface ISubCollectionContext
    {
        SubCollectionContextType ContextType { get; }
        object Item { get; }
    }
    public interface ISubCollectionContext<T> : ISubCollectionContext
    {
        new T Item { get; }
    }
}
