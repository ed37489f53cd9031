namespace ZenlaNia.Citavi.Citations
{
	/// <summary>
	/// The default value 0 is FullStop, not None.
	/// </summary>
	public enum FinalCharacter
	{
		/// <summary>
		/// Defines a full stop as the final character
		/// </summary>
		FullStop = 0,
		/// <summary>
		/// Defines a semicolon as the final character
		/// </summary>
		Semicolon = 1,
		/// <summary>
		/// Defines no final character
		/// </summary>
		None = 2
	}
}
