using System.Collections;

namespace ZenlaNia.Collections
{
	/// <summary>
	/// A collection change, whatever the item type.
	/// </summary>
	public interface ICollectionChangedEventArgs
	{
		CollectionChangeType ChangeType { get; }

		/// <summary>
		/// The <see cref="CollectionChangeRecord{T}"/>s of the change.
		/// </summary>
		IList Records { get; }

		bool HasRecords { get; }
	}
}
