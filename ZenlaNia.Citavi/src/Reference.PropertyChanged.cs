using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Collections;

namespace ZenlaNia.Citavi
{
	partial class Reference
	{
		#region Methods

		/// <summary>
		/// A change of a property that holds a collection (authors, keywords…), or of one with no
		/// old value to report, caused by the given collection change or by a change of a related entity.
		/// </summary>
		private void OnPropertyChanged(ReferencePropertyDescriptor property, ICollectionChangedEventArgs collectionEventArgs = null, IPropertyChangedEventArgs propertyEventArgs = null, bool track = true, bool updateModificationInfo = true)
		{
			OnPropertyChanged(property, null, collectionEventArgs, propertyEventArgs, track, updateModificationInfo);
		}

		#endregion
	}
}
