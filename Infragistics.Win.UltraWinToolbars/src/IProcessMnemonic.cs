namespace Infragistics.Win.UltraWinToolbars
{
	#region IProcessMnemonic
	/// <summary>
	/// Represents an element that can handle exclusive mnemonic key processing.
	/// </summary>
	internal interface IProcessMnemonic
	{
		/// <summary>
		/// Indicates whether mnemonic processing has been activated and not
		/// yet been completed or aborted.
		/// </summary>
		bool IsActive{ get; }

		/// <summary>
		/// Activates the mnemonic mode processing.
		/// </summary>
		/// <remarks>
		/// Should only be called if <see cref="IsActive"/> is false.
		/// </remarks>
		/// <returns>Returns true if the mnemonic activation was successful, otherwise returns false.</returns>
		bool Activate();

		/// <summary>
		/// Processes the mnemonic.
		/// </summary>
		/// <returns>Returns true if the mnemonic was processed and the mnemonic mode has completed, otherwise returns false.</returns>
		bool ProcessMnemonic();
	}
	#endregion // IProcessMnemonic
}
