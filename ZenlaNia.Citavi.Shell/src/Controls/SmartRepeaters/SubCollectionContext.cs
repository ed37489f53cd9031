/*
 * Pairs a linked item with its context type, both fixed at construction.
 */
namespace ZenlaNia.Citavi.Shell.Controls.SmartRepeaters
{
	public class SubCollectionContext<T> : ISubCollectionContext<T>, ISubCollectionContext
	{
		public SubCollectionContext(T linkedItem, SubCollectionContextType contextType)
		{
			Item = linkedItem;
			ContextType = contextType;
		}

		public SubCollectionContextType ContextType { get; private set; }
		public T Item { get; private set; }
		/// <summary>
		/// The explicit non-generic member lets callers read the item as object without knowing T.
		/// </summary>
		object ISubCollectionContext.Item { get { return Item; } }
	}
}
