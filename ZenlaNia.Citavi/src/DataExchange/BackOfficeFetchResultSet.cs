/*
 * Fetches records one at a time from a web service whose base address comes from the BackOfficeUrl
 * app setting, using the token and cookie container given at construction. Each GetRecordAsync
 * call builds a new HttpClient over a handler that shares those cookies and requests one record at
 * the given index. It then decodes the Raw field of the first JSON element from Base64 as UTF-8
 * text.
 */
using System;
using System.Configuration;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;

namespace ZenlaNia.Citavi.DataExchange
{
	internal class BackOfficeFetchResultSet : IFetchResultSet
	{
		#region Constructors

		internal BackOfficeFetchResultSet(int count, string token, CookieContainer cookies)
		{
			Count    = count;
			_token   = token;
			_cookies = cookies;
		}

		#endregion

		#region Properties

		private readonly string            _token;
		private readonly CookieContainer   _cookies;

		public int    Count { get; set; }

		#endregion

		#region Methods

		public async Task<string?> GetRecordAsync(int index, CancellationToken token)
		{
			//  Set a 20s timout for a get record request
			var url = $"{ConfigurationManager.AppSettings["BackOfficeUrl"]}/api/OnlineSearch/GetRecords?index={index}&count=1&token={_token}";

			var handler = new HttpClientHandler() { CookieContainer = _cookies };
			using (handler)
			{
				using (var client = new HttpClient(handler))
				{
					client.Timeout = TimeSpan.FromSeconds(20);
					var result     = await client.GetAsync(url);
					result.EnsureSuccessStatusCode();

					var json = await result.Content.ReadAsAsync<JArray>();
					// An empty array means there is no record and yields null. A present entry
					// whose Raw value is null or empty throws instead.
					if (json.Count == 0)
					{
						return null;
					}

					var fetchResult = json[0]["Raw"].Value<string>();
					if (string.IsNullOrEmpty(fetchResult))
					{
						throw new NullReferenceException();
					}

					var bytes = Convert.FromBase64String(fetchResult);
					return System.Text.Encoding.UTF8.GetString(bytes);
				}
			}
		}

		#endregion
	}
}
