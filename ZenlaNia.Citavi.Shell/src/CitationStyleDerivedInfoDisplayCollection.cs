/*
 * Shows an observable collection of CitationStyleDerivedInfo objects in an UltraGrid as
 * CitationStyleDerivedInfoDisplayItem wrappers and disposes them with itself.
 */
using ZenlaNia.Citavi.BackOffice;
using ZenlaNia.Collections;
using ZenlaNia.Controls;

namespace ZenlaNia.Citavi.Shell
{
	internal sealed class CitationStyleDerivedInfoDisplayCollection : BindingCollectionWrapper<CitationStyleDerivedInfo, CitationStyleDerivedInfoDisplayItem>
	{
		#region Constructors
		public CitationStyleDerivedInfoDisplayCollection(ZenlaNia.Controls.UltraGrid ultraGrid, NotificationCollection<CitationStyleDerivedInfo> collection)
			: base(ultraGrid, collection, null)
		{
		}
		#endregion

		#region Methods

		#region Protected Methods
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				// Wrappers are disposed only on the explicit path (disposing true), and before the
				// base class disposes.
				foreach(var citationStyleDisplayItem in this)
					citationStyleDisplayItem.Dispose();
			}

			base.Dispose(disposing);
		}

		protected override bool ShouldIgnoreSourceCollectionChange(CollectionChangedEventArgs<CitationStyleDerivedInfo> e)
		{
			// Returns false for every change, so this override holds back no source change.
			return false;
		}
		#endregion

		#endregion
	}
}
