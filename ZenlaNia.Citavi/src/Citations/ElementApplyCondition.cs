namespace ZenlaNia.Citavi.Citations
{
	/// <summary>
	/// Defines the condition for a <see cref="Element"/> neighbor text insertion.
	/// </summary>
	public enum ElementApplyCondition
	{
		/// <summary>
		/// Always outputs the neighbor text.
		/// </summary>
		Always = 0,
		/// <summary>
		/// Outputs the neighbor text, if the previous <see cref="Element"/> has data
		/// </summary>
		PreviousElementHasData = 1,
		/// <summary>
		/// Outputs the neighbors text, if the following <see cref="Element"/> has data.
		/// If <see cref="ElementApplyCondition.NextElementHasData"/> is defined in the directly
		/// following <see cref="Element"/>, the current <see cref="Element"/> will be affected too.
		/// </summary>
		NextElementHasData = 2,
		/// <summary>
		/// Outputs the neighbor text, if the current, the previous and the following <see cref="Element"/>'s
		/// have data.
		/// </summary>
		PreviousAndNextElementsHaveData = 3,
		/// <summary>
		/// Outputs the neighbor text, if any other <see cref="Element"/> in the same <see cref="ComponentPart"/> has any data.
		/// </summary>
		AnyElementInComponentHasData = 4
	}
}
