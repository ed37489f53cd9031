namespace ZenlaNia.Citavi.DataExchange.RightFind
{
	/// <summary>
	/// GeneralError and ClientNotAuthorized swap numbers compared with RFGetSourcesResultCodes (2
	/// and 1 here, 1 and 2 there), so compare by name rather than by value.
	/// </summary>
	public enum RFSearchResultCodes
	{
		/// <summary>
		///     <para>
		///         Search was processed successfully.
		///     </para>
		/// </summary>
		Success = 0,

		/// <summary>
		///     <para>
		///         The client application is not authorized to perform the operation.
		///     </para>
		/// </summary>
		ClientNotAuthorized = 1,

		/// <summary>
		///     <para>
		///         An undefined error occurred.
		///     </para>
		/// </summary>
		GeneralError = 2,

		/// <summary>
		///     <para>
		///         Required parameter is missing.
		///     </para>
		/// </summary>
		InvalidParameter = 3,

		/// <summary>
		///     <para>
		///         The supplied keywords are invalid.
		///     </para>
		/// </summary>
		InvalidKeywords = 4
	}
}
