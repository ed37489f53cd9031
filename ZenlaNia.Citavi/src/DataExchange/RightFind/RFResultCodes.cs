namespace ZenlaNia.Citavi.DataExchange.RightFind
{
	/// <summary>
	/// These numbers are the ordering service's own codes and must not be renumbered. Three values
	/// report success: Success (0) is a completed, billed order, while SuccessQuotedOnly (25) and
	/// SuccessSavedToCart (26) are not billed and carry a quote or cart content instead, so a check
	/// for Success alone treats them as failures. The numbering differs from
	/// RFGetSourcesResultCodes and RFSearchResultCodes: GeneralError is 1 here and in GetSources
	/// but 2 in search, and MultipleMatches is 5 here but 8 in GetSources. Convert between these
	/// enums by name, never by casting the number. This enum has no string converter, so
	/// Newtonsoft.Json reads and writes it as its number by default. A code the service adds later
	/// still casts to this type but matches no member, so switches over it need a default branch.
	/// </summary>
	public enum RFResultCodes
	{
		/// <summary>
		///     <para>
		///         Order was completed, transaction provided.
		///     </para>
		/// </summary>
		Success = 0,

		/// <summary>
		///     <para>
		///         An unexpected error occurred.  Details in Message.
		///     </para>
		/// </summary>
		GeneralError = 1,

		/// <summary>
		///     <para>
		///         A required parameter was missing.  Details in Message.
		///     </para>
		/// </summary>
		InvalidParameter = 2,

		/// <summary>
		///     <para>
		///         The notification email address was missing.
		///     </para>
		/// </summary>
		InvalidEmailParameter = 3,

		/// <summary>
		///     <para>
		///         The citation identifier was missing or invalid.
		///     </para>
		/// </summary>
		InvalidCitParameter = 4,

		/// <summary>
		///     <para>
		///         The query returned more than one match and cannot order.
		///     </para>
		/// </summary>
		MultipleMatches = 5,

		/// <summary>
		///     <para>
		///         Publication or article not found.
		///     </para>
		/// </summary>
		PubOrArticleNotFound = 6,

		/// <summary>
		///     <para>
		///         Invalid Location identifier provided.
		///     </para>
		/// </summary>
		InvalidLocation = 7,

		/// <summary>
		///     <para>
		///         Invalid Collection identifier provided.
		///     </para>
		/// </summary>
		InvalidCollection = 8,

		/// <summary>
		///     <para>
		///         Invalid Profile identifier provided.
		///     </para>
		/// </summary>
		InvalidProfile = 9,

		/// <summary>
		///     <para>
		///         Invalid User identifier provided.
		///     </para>
		/// </summary>
		InvalidUseId = 10,

		/// <summary>
		///     <para>
		///         Invalid billing reference provided.
		///     </para>
		/// </summary>
		InvalidBillRef = 11,

		/// <summary>
		///     <para>
		///         The purchase order number provided was invalid.
		///     </para>
		/// </summary>
		InvalidPO = 12,

		/// <summary>
		///     <para>
		///         Cost Center information was invalid or unauthorized.
		///     </para>
		/// </summary>
		InvalidCostCenter = 13,

		/// <summary>
		///     <para>
		///         Invalid Customer Order Number provided.
		///     </para>
		/// </summary>
		InvalidCustOrderNum = 14,

		/// <summary>
		///     <para>
		///         The copy count requested was invalid.
		///     </para>
		/// </summary>
		InvalidCopies = 15,

		/// <summary>
		///     <para>
		///         The delivery method provided was invalid.
		///     </para>
		/// </summary>
		InvalidDeliveryMethod = 16,

		/// <summary>
		///     <para>
		///         The shipping address was invalid.
		///     </para>
		/// </summary>
		InvalidAddress = 17,

		/// <summary>
		///     <para>
		///         The expiration information was invalid.
		///     </para>
		/// </summary>
		InvalidExpiration = 18,

		/// <summary>
		///     <para>
		///         The requested urgency was invalid.
		///     </para>
		/// </summary>
		InvalidUrgency = 19,

		/// <summary>
		///     <para>
		///         The billing method provided was invalid.
		///     </para>
		/// </summary>
		InvalidBillingMethod = 20,

		/// <summary>
		///     <para>
		///         The credit card provided was invalid.
		///     </para>
		/// </summary>
		InvalidCreditCardInfo = 21,

		/// <summary>
		///     <para>
		///         The credit/billing ref specified has no copies left.
		///     </para>
		/// </summary>
		CreditAmountExhausted = 22,

		/// <summary>
		///     <para>
		///         iTunes couldn't determine app tier.
		///     </para>
		/// </summary>
		ITunesTierDetermination = 23,

		/// <summary>
		///     <para>
		///         Specified fee was lower than the standard fee.
		///     </para>
		/// </summary>
		InvalidRequestedFee = 24,

		/// <summary>
		///     <para>
		///         Order not billed (Location Setting), response content is quote only.
		///     </para>
		/// </summary>
		SuccessQuotedOnly = 25,

		/// <summary>
		///     <para>
		///         Order not billed, response content is cart content.
		///     </para>
		/// </summary>
		SuccessSavedToCart = 26,

		/// <summary>
		///     <para>
		///         Test orders are not allowed.
		///     </para>
		/// </summary>
		TestOrdersNotAllowed = 27,

		/// <summary>
		///     <para>
		///         Source type only allow from IN To library.
		///     </para>
		/// </summary>
		InvalidSource = 28
	}
}
