namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// This interface is implemented by an UltraTool if a resizeable tool, like the UltraToolbarsManager.ProgressBarTool. If this interface isn't implemented by an UltraTool, or this interface returns false for resizing height or width, then those dimensions can't be resized.
	/// </summary>
	public interface IProvideToolElementResizeInfo
	{
		/// <summary>
		/// Indicates whether the UltraTool's height can be resized.
		/// </summary>
		bool CanResizeHeight { get; }

		/// <summary>
		/// Indicates whether the UltraTool's width can be resized.
		/// </summary>
		bool CanResizeWidth { get; }
	}
}
