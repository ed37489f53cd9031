/*
 * Display row for a single reference, exposing its short title for binding.
 */
using ZenlaNia.Controls;

namespace ZenlaNia.Citavi.Shell
{
	internal class KeyedEntityListReferenceDisplayItem : IBindingCollectionWrapperItem<Reference>, IDisplayItem<Reference>
	{
		#region Properties

		#region Public

		public string ShortTitle => Reference.ShortTitle;

		#endregion

		#region Internal

		/// <summary>
		/// The private setter means only the explicit SourceItem setter can assign the reference;
		/// until then ShortTitle throws on the null reference.
		/// </summary>
		internal Reference Reference { get; private set; }

		#endregion

		#endregion

		#region Interface Implementations
		
		#region IBindingCollectionWrapperItem<Reference>

		Reference IBindingCollectionWrapperItem<Reference>.SourceItem
		{
			get => Reference;
			set => Reference = value;
		}

		#endregion

		#region IDisplayItem

		/// <summary>
		/// Read-only view of the same reference for display consumers.
		/// </summary>
		Reference IDisplayItem<Reference>.SourceItem => Reference;

		#endregion

		#endregion
	}
}
