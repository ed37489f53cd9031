using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using System.Web;
using ZenlaNia.Citavi.BackOffice;

namespace ZenlaNia.Citavi.DataExchange
{
	/// <summary>
	/// Represents one request that is sent to Amazon Web Service.
	/// </summary>
	internal class AmazonRequest
	{
		#region Compare

		private class ParamComparer : IComparer<string>
		{
			#region Methods

			public int Compare(string p1, string p2)
			{
				return string.CompareOrdinal(p1, p2);
			}
			#endregion
		}
		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets the name of the database.
		/// </summary>
		/// <value>The name of the database.</value>
		internal string DatabaseName { get; set; }
		/// <summary>
		/// Gets or sets the password (this is the secret id).
		/// </summary>
		/// <value>The password.</value>
		internal string Password { get; set; }
		/// <summary>
		/// Gets or sets the index of the page (needed for paging)
		/// </summary>
		/// <value>The index of the page.</value>
		internal int PageCount { get; set; }
		/// <summary>
		/// Gets or sets the search terms.
		/// </summary>
		/// <value>The search terms.</value>
		internal SearchTermCollection SearchTerms { get; set; }
		/// <summary>
		/// Gets or sets the server address.
		/// </summary>
		/// <value>The server address.</value>
		internal string ServerAddress { get; set; }
		/// <summary>
		/// Gets or sets the transformer id.
		/// </summary>
		/// <value>The transformer id.</value>
		internal string TransformerId { get; set; }
		/// <summary>
		/// Gets or sets the account key (this is the access key id).
		/// </summary>
		/// <value>The username.</value>
		internal string Username { get; set; }
		/// <summary>
		/// If true the Citavi webservice is used for online import from amazon.
		/// </summary>
		internal bool UseCitaviWebService { get; set; }
		#endregion

		#region Methods

		/// <summary>
		/// Builds the canonical query string from the sorted parameters.
		/// </summary>
		/// <returns>The canonical query string.</returns>
		string ConstructCanonicalQueryString(SortedDictionary<string, string> sortedParamMap)
		{
			StringBuilder builder = new StringBuilder();

			if (sortedParamMap.Count == 0)
			{
				builder.Append("");
				return builder.ToString();
			}

			foreach (KeyValuePair<string, string> kvp in sortedParamMap)
			{
				builder.Append(PercentEncodeRfc3986(kvp.Key));
				builder.Append("=");
				builder.Append(PercentEncodeRfc3986(kvp.Value));
				builder.Append("&");
			}
			string canonicalString = builder.ToString();
			canonicalString = canonicalString.Substring(0, canonicalString.Length - 1);

			return canonicalString;
		}

		/// <summary>
		/// Percent-encode (URL Encode) according to RFC 3986
		/// </summary>
		/// <param name="str">string need to be encoded</param>
		/// <returns>Encoded string according to RFC 3986</returns>
		string PercentEncodeRfc3986(string str)
		{
			str = HttpUtility.UrlEncode(str, Encoding.UTF8);
			str = str.Replace("'", "%27")
				.Replace("(", "%28")
				.Replace(")", "%29")
				.Replace("*", "%2A")
				.Replace("!", "%21")
				.Replace("%7e", "~")
				.Replace("+", "%20");

			StringBuilder sbuilder = new StringBuilder(str);

			for (int i = 0; i < sbuilder.Length; i++)
			{
				if (sbuilder[i] == '%')
				{
					if (Char.IsLetter(sbuilder[i + 1]) || Char.IsLetter(sbuilder[i + 2]))
					{
						sbuilder[i + 1] = Char.ToUpper(sbuilder[i + 1]);
						sbuilder[i + 2] = Char.ToUpper(sbuilder[i + 2]);
					}
				}
			}
			return sbuilder.ToString();
		}

		internal string CreateSignedRequestUrl()
		{
			if (UseCitaviWebService)
			{
				var serviceManager = new ServiceManager(ControllerType.DataExchange);
				var oInfoQuery = new OnlineSearchTermQueryInfo() { TransformerId = TransformerId, Argument = this.PageCount.ToString() };
				foreach (var searchTerm in SearchTerms)
				{
					oInfoQuery.SearchTerms.Add(new OnlineSearchTermInfo()
					{
						BeginGroup = searchTerm.BeginGroup,
						EndGroup = searchTerm.EndGroup,
						Operator = (int)searchTerm.Operator,
						SearchAttribute = (int)searchTerm.SearchAttributeType,
						Text = searchTerm.Text
					});
				}
				var serviceUrl = serviceManager.Post<string>("GetAmazonUrl", oInfoQuery);
				this.PageCount++;
				return serviceUrl;
			}
			var hmac = new HMACSHA256((new UTF8Encoding()).GetBytes(Password));

			IDictionary<string, string> m_requestMap = new Dictionary<string, string>();
			m_requestMap["Service"] = "AWSECommerceService";
			m_requestMap["Version"] = "2009-03-31";
			m_requestMap["ItemPage"] = (++this.PageCount).ToString();
			m_requestMap["Operation"] = "ItemSearch";
			m_requestMap["SearchIndex"] = DatabaseName;
			if (DatabaseName == "Books")
			{
				StringBuilder builder = new StringBuilder();
				int counter = 0;
				foreach (SearchTerm searchTerm in SearchTerms)
				{
					if (counter != 0)
						builder.AppendFormat(" {0} ", searchTerm.Operator.ToString().ToLowerInvariant());

					if (searchTerm.BeginGroup)
						builder.Append(" (");

					string searchAttributeType = "";
					switch (searchTerm.SearchAttributeType)
					{
						case SearchAttributeType.Author:
							searchAttributeType = "author";
							break;
						case SearchAttributeType.Title:
							searchAttributeType = "title";
							break;
						case SearchAttributeType.ISBN:
							searchAttributeType = "isbn";
							break;
						case SearchAttributeType.DateOfPublication:
							searchAttributeType = "pubdate";
							break;
						case SearchAttributeType.Publisher:
							searchAttributeType = "publisher";
							break;
						case SearchAttributeType.Custom1:
							searchAttributeType = "asin";
							break;
						default:
							searchAttributeType = "keywords";
							break;
					}

					builder.AppendFormat(" {0}:{1} ", searchAttributeType, searchTerm.Text);

					if (searchTerm.EndGroup)
						builder.Append(" )");
					counter++;
				}
				m_requestMap["Power"] = builder.ToString().Trim();
			}
			else
			{
				foreach (SearchTerm searchTerm in SearchTerms)
				{
					string searchAttribute = "";
					switch (searchTerm.SearchAttributeType)
					{
						case SearchAttributeType.Author:
							if (DatabaseName == "VideoGames")
								searchAttribute = "Manufacturer";
							else
								searchAttribute = "Artist";
							break;
						case SearchAttributeType.Title:
							searchAttribute = "Title";
							break;
						case SearchAttributeType.ISBN:
							if (DatabaseName == "VideoGames")
								searchAttribute = "Keywords";
							else
								searchAttribute = "isbn";
							break;
						case SearchAttributeType.DateOfPublication:
							searchAttribute = "pubdate";
							break;
						case SearchAttributeType.Publisher:
							searchAttribute = "publisher";
							break;
						case SearchAttributeType.Custom1:
							searchAttribute = "asin";
							break;
						default:
							searchAttribute = "Keywords";
							break;
					}
					m_requestMap[searchAttribute] = searchTerm.Text;
				}
			}
			m_requestMap["ResponseGroup"] = "Large, EditorialReview";
			m_requestMap["AssociateTag"] = "ws";

			var paramComparer = new ParamComparer();
			var sortedMap = new SortedDictionary<string, string>(m_requestMap, paramComparer);
			sortedMap["AWSAccessKeyId"] = Username;
			sortedMap["Timestamp"] = DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ssZ", CultureInfo.InvariantCulture);
			var canonicalQS = ConstructCanonicalQueryString(sortedMap);

			StringBuilder signBuilder = new StringBuilder();
			signBuilder.Append("GET")
				.Append("\n")
				.Append(ServerAddress)
				.Append("\n")
				.Append("/onca/xml")
				.Append("\n")
				.Append(canonicalQS);

			var toSign = signBuilder.ToString();

			byte[] toSignBytes = (new UTF8Encoding()).GetBytes(toSign);
			var hashBytes = hmac.ComputeHash(toSignBytes);
			var signature = Convert.ToBase64String(hashBytes);

			StringBuilder urlBuilder = new StringBuilder();
			urlBuilder.Append("http://")
				.Append(this.ServerAddress)
				.Append("/onca/xml")
				.Append("?")
				.Append(canonicalQS)
				.Append("&Signature=")
				.Append(this.PercentEncodeRfc3986(signature));

			return urlBuilder.ToString();
		}

		/// <summary>
		/// Downloads the xml results of the request from AmazonWebservice.
		/// </summary>
		/// <returns>string with xml result</returns>
		internal async Task<string> GetResponseXmlAsync()
		{
			var requestUrl = CreateSignedRequestUrl();
			var xmlStream = string.Empty;
			if (string.IsNullOrEmpty(requestUrl))
				return null;

			#region Download response

			var request = (HttpWebRequest)WebRequest.Create(requestUrl);
			using (var response = (HttpWebResponse)request.GetResponse())
			{
				using (var stream = new StreamReader(response.GetResponseStream()))
				{
					xmlStream = await stream.ReadToEndAsync();
				}
			}
			#endregion

			return xmlStream;
		} 
		#endregion
	}
}
