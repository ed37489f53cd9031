/*
 * Presents a notifying collection of keywords as grid-bound display items and never filters any
 * source change.
 */
using ZenlaNia.Collections;
using ZenlaNia.Controls;

namespace ZenlaNia.Citavi.Shell
{
	internal class KeywordListDisplayCollection : BindingCollectionWrapper<Keyword, KeywordListDisplayItem>
	{
		#region Constructors

		public KeywordListDisplayCollection(UltraGrid ultraGrid, NotificationCollection<Keyword> collection) : base(ultraGrid, collection, null)
		{
		}

		#endregion
		#region Overrides

		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				// Each keyword item may own lazily built child collections, so they are disposed
				// before the base releases the wrapper.
				foreach(var item in this)
					item.Dispose();
			}

			base.Dispose(disposing);
		}

		protected override bool ShouldIgnoreSourceCollectionChange(CollectionChangedEventArgs<Keyword> e)
		{
			// Every change is passed on, whatever its type or property.
			return false;
		}

		#endregion
	}
}
