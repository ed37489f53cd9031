namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// Defines common functionality for popup elements - i.e. PopupMenuUIElement and GalleryUIElement
	/// </summary>
    public interface IPopupElement
    {
        /// <summary>
        /// When delay is true, the dropdown is not shown immediately.
        /// </summary>
        void ShowDropdown(bool delay);
	}
}
