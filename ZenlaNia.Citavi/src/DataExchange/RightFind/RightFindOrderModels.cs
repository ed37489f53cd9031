using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace ZenlaNia.Citavi.DataExchange.RightFind
{
	// The RightFind API models the client reads and sends for citation search, order sources,
	// rights aliases and orders (https://developers.rightfind.com), in the style of the generated
	// models beside them: camel-case JSON names, "status" as APIResponseStatus, unknown members kept
	// in AdditionalProperties.

	/// <summary>
	/// The members every RightFind response has besides its result.
	/// </summary>
	public abstract class RightFindResponseBase
	{
		private IDictionary<string, object> _additionalProperties;

		[JsonProperty("status", Required = Required.Always)]
		[JsonConverter(typeof(StringEnumConverter))]
		public APIResponseStatus Status { get; set; }

		[JsonProperty("message", NullValueHandling = NullValueHandling.Ignore)]
		public string Message { get; set; }

		[JsonProperty("errors", NullValueHandling = NullValueHandling.Ignore)]
		public ICollection<ValidationError> Errors { get; set; }

		[JsonProperty("errorCode", NullValueHandling = NullValueHandling.Ignore)]
		public string ErrorCode { get; set; }

		[JsonExtensionData]
		public IDictionary<string, object> AdditionalProperties
		{
			get { return _additionalProperties ?? (_additionalProperties = new Dictionary<string, object>()); }
			set { _additionalProperties = value; }
		}
	}

	/// <summary>
	/// Paging of a search result.
	/// </summary>
	public class PagedInfo
	{
		[JsonProperty("totalRecordCount")]
		public int TotalRecordCount { get; set; }

		[JsonProperty("pageNumber", NullValueHandling = NullValueHandling.Ignore)]
		public int? PageNumber { get; set; }

		[JsonProperty("pageSize", NullValueHandling = NullValueHandling.Ignore)]
		public int? PageSize { get; set; }
	}

	/// <summary>
	/// A citation search hit: the content it refers to and, when the content can be ordered, the
	/// order URL.
	/// </summary>
	public class SearchMatch
	{
		[JsonProperty("contentId")]
		public int ContentId { get; set; }

		[JsonProperty("orderUrl", NullValueHandling = NullValueHandling.Ignore)]
		public string OrderUrl { get; set; }

		[JsonProperty("title", NullValueHandling = NullValueHandling.Ignore)]
		public string Title { get; set; }

		[JsonProperty("doi", NullValueHandling = NullValueHandling.Ignore)]
		public string Doi { get; set; }
	}

	public class SearchMatchIEnumerableSuccessPagedInfoResponse : RightFindResponseBase
	{
		[JsonProperty("result", NullValueHandling = NullValueHandling.Ignore)]
		public ICollection<SearchMatch> Result { get; set; } = new List<SearchMatch>();

		[JsonProperty("pagination", NullValueHandling = NullValueHandling.Ignore)]
		public PagedInfo Pagination { get; set; }
	}

	/// <summary>
	/// A source the content can be had from (subscription, open access…), with its links.
	/// </summary>
	public class ExtOrderSource
	{
		[JsonProperty("id")]
		public int Id { get; set; }

		[JsonProperty("name", NullValueHandling = NullValueHandling.Ignore)]
		public string Name { get; set; }

		[JsonProperty("links", NullValueHandling = NullValueHandling.Ignore)]
		public ICollection<string> Links { get; set; }
	}

	public class ExtOrderSourceIEnumerableSuccessResponse : RightFindResponseBase
	{
		[JsonProperty("result", NullValueHandling = NullValueHandling.Ignore)]
		public ICollection<ExtOrderSource> Result { get; set; } = new List<ExtOrderSource>();
	}

	/// <summary>
	/// A rights alias of the customer's licence.
	/// </summary>
	public class RightsAliasModel
	{
		[JsonProperty("aliasId")]
		public int AliasId { get; set; }

		[JsonProperty("name", NullValueHandling = NullValueHandling.Ignore)]
		public string Name { get; set; }

		[JsonProperty("aliasCopyright", NullValueHandling = NullValueHandling.Ignore)]
		public string AliasCopyright { get; set; }
	}

	public class RightsAliasModelIEnumerableSuccessResponse : RightFindResponseBase
	{
		[JsonProperty("result", NullValueHandling = NullValueHandling.Ignore)]
		public ICollection<RightsAliasModel> Result { get; set; } = new List<RightsAliasModel>();
	}

	/// <summary>
	/// The state of an order; Link is the document link once it is delivered.
	/// </summary>
	public class OrderInfo
	{
		[JsonProperty("orderId")]
		public int OrderId { get; set; }

		[JsonProperty("status", NullValueHandling = NullValueHandling.Ignore)]
		public string Status { get; set; }

		[JsonProperty("link", NullValueHandling = NullValueHandling.Ignore)]
		public string Link { get; set; }
	}

	public class Order
	{
		[JsonProperty("orderInfo", NullValueHandling = NullValueHandling.Ignore)]
		public OrderInfo OrderInfo { get; set; }
	}

	public class OrderSuccessResponse : RightFindResponseBase
	{
		[JsonProperty("result", NullValueHandling = NullValueHandling.Ignore)]
		public Order Result { get; set; }
	}

	/// <summary>
	/// Kind of item ordered (API integer codes).
	/// </summary>
	public enum OrderItemTypes
	{
		__0 = 0,
		__1 = 1,
		__2 = 2,
		__3 = 3
	}

	/// <summary>
	/// Special instruction flags of an order (API integer codes).
	/// </summary>
	[System.Flags]
	public enum SpecialInstructions
	{
		_0 = 0,
		_1 = 1,
		_2 = 2,
		_4 = 4,
		_8 = 8,
		_16 = 16,
		_32 = 32,
		_64 = 64,
		_128 = 128,
		_256 = 256,
		_512 = 512,
		_1024 = 1024,
		_2048 = 2048,
		_4096 = 4096,
		_8192 = 8192,
		_16384 = 16384,
		_32768 = 32768,
		_65536 = 65536
	}

	/// <summary>
	/// Whether the orderer already owns the original (API integer codes).
	/// </summary>
	public enum OrderOriginalPossession
	{
		_0 = 0,
		_1 = 1,
		_2 = 2
	}

	/// <summary>
	/// An order to place.
	/// </summary>
	public class NewOrder
	{
		[JsonProperty("useId")]
		public int UseId { get; set; }

		[JsonProperty("contentId")]
		public int ContentId { get; set; }

		[JsonProperty("allowSpecialOrder")]
		public bool AllowSpecialOrder { get; set; }

		[JsonProperty("quoteOnly")]
		public bool QuoteOnly { get; set; }

		[JsonProperty("orderItemType")]
		public OrderItemTypes OrderItemType { get; set; }

		[JsonProperty("specInstruct")]
		public SpecialInstructions SpecInstruct { get; set; }

		[JsonProperty("possession")]
		public OrderOriginalPossession Possession { get; set; }

		[JsonProperty("source", NullValueHandling = NullValueHandling.Ignore)]
		public string Source { get; set; }
	}

	public class NewOrderResult
	{
		[JsonProperty("orderId")]
		public int OrderId { get; set; }
	}

	public class NewOrderResultSuccessResponse : RightFindResponseBase
	{
		[JsonProperty("result", NullValueHandling = NullValueHandling.Ignore)]
		public NewOrderResult Result { get; set; }
	}
}
