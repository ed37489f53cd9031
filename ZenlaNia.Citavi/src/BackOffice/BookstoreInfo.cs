using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.Serialization;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;

namespace ZenlaNia.Citavi.BackOffice
{
	/// <summary>
	/// A bookstore that can be checked for a book by ISBN through a URL template.
	/// </summary>
	[DataContract]
	public class BookstoreInfo : CitaviResourceInfo
	{
		/// <summary>
		/// Hypen is included if set to true. If it is false, the ISBN will be reduced by any hyphens. 
		/// </summary>
		/// <value>
		/// The stored value is <c>true</c> if ISBN hyphens are used, <c>false</c> otherwise.
		/// </value>
		[DataMember]
		public bool AcceptIsbnHyphen { get; set; }

		/// <summary>
		/// Gets or sets the nothing found pattern. This value is used to determine if a search found a corresponding book entity.
		/// </summary>
		/// <value>
		/// The 'Nothing found' pattern.
		/// </value>
		[DataMember]
		public string NothingFoundPattern { get; set; }

		/// <summary>
		/// Gets the the resource URL pattern.
		/// </summary>
		/// <value>
		/// The element's URL.
		/// </value>
		[DataMember]
		public string Url { get; set; }

		/// <summary>
		/// Gets the the Citavi Free resource URL pattern.
		/// </summary>
		/// <value>
		/// The element's URL.
		/// </value>
		[DataMember]
		public string UrlCitaviFree { get; set; }

		/// <summary>
		/// Finds the book from the respective ISBN details.
		/// </summary>
		/// <param name="isbn"></param>
		/// <param name="bookUrl"></param>
		/// <returns></returns>
		public bool FindBook(Isbn isbn, out string bookUrl)
		{
			// Stays empty whenever the method returns false.
			bookUrl = string.Empty;

			// Builds an ISBN without hyphens when the store does not accept them.
			if (!AcceptIsbnHyphen)
				isbn = new Isbn(isbn, true);

			// Every "$ISBN$" in the template is replaced. The string conversion comes from Isbn.
			var url = Url.Replace("$ISBN$", isbn).Trim();

			var request = WebRequest.Create(url);
			// Network or HTTP errors propagate to the caller.
			var response = request.GetResponse();

			// The page is always decoded as ISO-8859-1, whatever charset the server reports.
			using (var reader = new StreamReader(response.GetResponseStream(), Encoding.GetEncoding("iso-8859-1")))
			{
				var pageHtml = reader.ReadToEnd();
				//if NothingFoundPattern is found book is not available
				if (Regex.IsMatch(pageHtml, NothingFoundPattern, RegexOptions.IgnoreCase | RegexOptions.Singleline))
					return false;
			}

			// Any page that does not match the pattern counts as found, and the search URL itself
			// is returned.
			bookUrl = url;
			return true;
		}
	}
}
