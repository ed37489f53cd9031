namespace ZenlaNia.Citavi.DataExchange
{
	/// <summary>
	/// Enum that defines the type of progress
	/// </summary>
	public enum DataExchangeProgressType
	{
      /// <summary>
      /// Members are alphabetical, so End is the default value 0.
      /// </summary>
      End,
      Error,
      Progress,
      Start,
	}
}
