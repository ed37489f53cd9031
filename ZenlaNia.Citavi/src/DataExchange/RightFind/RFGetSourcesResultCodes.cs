namespace ZenlaNia.Citavi.DataExchange.RightFind
{
	/// <summary>
	///     <para>
	///         Represents the set of known result codes for the GetSources method.
	///     </para>
	/// </summary>
	public enum RFGetSourcesResultCodes
	{
		/// <summary>
		///     <para>
		///         The request was processed successfully.
		///     </para>
		/// </summary>
		Success = 0,

		/// <summary>
		///     <para>
		///         An undefined error occurred.
		///     </para>
		/// </summary>
		GeneralError = 1,

		/// <summary>
		///     <para>
		///         The client application is not authorized to perform the GetSources operation.
		///     </para>
		/// </summary>
		ClientNotAuthorized = 2,

		/// <summary>
		///     <para>
		///         The specified RightFind client identifier is not properly configured.
		///     </para>
		/// </summary>
		InvalidClientId = 3,

		/// <summary>
		///     <para>
		///         The email address parameter or the specified RightFind custom indentifier is not valid.
		///     </para>
		/// </summary>
		InvalidEmailOrCustomId = 4,

		/// <summary>
		///     <para>
		///         The specified RightFind user identifier is not valid or not properly invoked.
		///     </para>
		/// </summary>
		InvalidUseId = 5,

		/// <summary>
		///     <para>
		///         The specified RightFind citation identifier is not valid.
		///     </para>
		/// </summary>
		InvalidCitation = 6,

		/// <summary>
		///     <para>
		///         No matches found in RightFind.
		///     </para>
		/// </summary>
		ItemNotFound = 7,

		/// <summary>
		///     <para>
		///         Query returned more than one match.
		///     </para>
		/// </summary>
		MultipleMatches = 8
	}
}
