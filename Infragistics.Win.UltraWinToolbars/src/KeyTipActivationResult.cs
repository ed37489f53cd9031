namespace Infragistics.Win.UltraWinToolbars
{
	#region KeyTipActivationResult
	/// <summary>
	/// Indicates the result of a <see cref="ItemWithKeyTipUIElement.Activate"/> call.
	/// </summary>
	internal enum KeyTipActivationResult
	{
		/// <summary>
		/// The activation succeeded.
		/// </summary>
		Succeeded,

		/// <summary>
		/// The activation failed.
		/// </summary>
		Failed,

		/// <summary>
		/// The activation will occur at some delayed point in the future.
		/// </summary>
		Delay
	}
	#endregion //KeyTipActivationResult
}
