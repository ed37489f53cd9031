using System.Collections.Generic;

namespace Infragistics.Win.UltraWinToolbars
{
	#region IPopupGalleryToolDesignerInfo
	/// <summary>
	/// Internal interface to be used by designer types to accomodate shared functionality between WinForms and Wpf designers.
	/// </summary>
    internal interface IPopupGalleryToolDesignerInfo : IPopupMenuToolDesignerInfo
    {
        /// <summary>
        /// Returns a List of every group, separate from the Groups collection. Callers can change
        /// this list without changing the gallery.
        /// </summary>
        List<IGalleryToolItemGroupDesignerInfo> GetAllGroups();
        IGalleryToolItemGroupCollectionDesignerInfo Groups { get; }
        IGalleryToolItemCollectionDesignInfo Items { get; }
        IGalleryToolItemGroupFilterCollectionDesignerInfo GroupFilters { get; }
	}
	#endregion //IPopupGalleryToolDesignerInfo
}
