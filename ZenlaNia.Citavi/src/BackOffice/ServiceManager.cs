/*
 * Wraps calls to a back-office web API. Each request builds its URL from the BackOfficeUrl app
 * setting, the string form of _controllerType, a method name and the cached integer version, and
 * POST-style calls also add the auth token. Each request then creates a new HttpClient carrying
 * the default headers, sends a GET or a JSON POST, passes the response to ValidateResponse and
 * deserializes the body with Json.NET. ValidateResponse returns false for 404 and 407 and throws
 * for other failures, so methods with their own try/catch log the failure and return null, default
 * or 0, while the rest let it reach the caller. Instances share only the static version string and
 * the static ProxyAuthenticationRequired flag, which each validated response updates.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi;
using ZenlaNia.Citavi.BackOffice;
using ZenlaNia.Citavi.Licensing;

#endregion

namespace ZenlaNia.Citavi.BackOffice
{
	public partial class ServiceManager
	{
		//fields

		ControllerType _controllerType;
		/// <summary>
		/// Sent as the auth query parameter by the POST-style calls; the public constructor leaves
		/// it null, which String.Format renders as an empty value ("auth=").
		/// </summary>
		string _authenticationToken;
		/// <summary>
		/// Filled lazily by CitaviVersion and shared by all instances.
		/// </summary>
		static string _citaviVersion;

		//ctor

		public ServiceManager(ControllerType controllerType): this(controllerType, null)
		{
		}

		/// <summary>
		/// Read each time a client is created, so headers must be added before the request that
		/// needs them. A "ClientId" entry here replaces the default ClientId header.
		/// </summary>
		public Dictionary<string, string> CustomHeaders { get; } = new Dictionary<string, string>();
		/// <summary>
		/// The account key header is always on; the contact key header is on only for the AddOns
		/// controller.
		/// </summary>
		internal ServiceManager(ControllerType controllerType, string authenticationToken)
		{
			_controllerType = controllerType;
			_authenticationToken = authenticationToken;

			IncludeAccountKey = true;
			IncludeContactKey = _controllerType == ControllerType.AddOns;
		}

		//methods

		internal static string CitaviVersion
		{
			get
			{
				// Not synchronized, so concurrent first calls may each compute the value before
				// one of them stores it.
				if(_citaviVersion == null)
				{
					_citaviVersion = VersionConverter.ConvertVersionToInteger(Environment.InformationalVersion).ToString();
				}
				return _citaviVersion;
			}
		}

		private bool IncludeAccountKey { get; set; }

		private bool IncludeContactKey { get; set; }

		/// <summary>
		/// Shared by all instances and overwritten by ValidateResponse on every response except
		/// 404, so it reflects the most recent request from any controller.
		/// </summary>
		public static bool ProxyAuthenticationRequired { get; private set; }

		internal IEnumerable<CitationStyleDerivedInfo> AddOrUpdateDerivedCitationStyles(IEnumerable<CitationStyleDerivedInfo> infos)
		{
			// Shape:
			// {BackOfficeUrl}/api/{controller}/AddOrUpdateDerivedCitationStyles?citaviVersion={n}&auth={token}.
			var query = String.Format("{0}/api/{1}/{2}?citaviVersion={3}&auth={4}", ConfigurationManager.AppSettings["BackOfficeUrl"], _controllerType, "AddOrUpdateDerivedCitationStyles", CitaviVersion, _authenticationToken);
			using(var httpClient = GetDefaultHttpClient())
			{
				var content = new StringContent(JsonConvert.SerializeObject(infos), Encoding.UTF8, "application/json");
				// Blocks on the task. There is no catch here, so failures other than 404 or 407
				// thrown by ValidateResponse reach the caller; 404 and 407 give null.
				var response = httpClient.PostAsync(query, content).Result;
				return ValidateResponse(response) == false ? null : JsonConvert.DeserializeObject<IEnumerable<CitationStyleDerivedInfo>>(response.Content.ReadAsStringAsync().Result);
			}
		}

		internal async Task<CitationStyleDerivedInfo> AddOrUpdateDerivedCitationStyleAsync(CitationStyleDerivedInfo info, CancellationToken cancellationToken)
		{
            var query = String.Format("{0}/api/{1}/{2}?citaviVersion={3}&auth={4}", ConfigurationManager.AppSettings["BackOfficeUrl"], _controllerType, "AddOrUpdateDerivedCitationStyle", CitaviVersion, _authenticationToken);
			using(var client = GetDefaultHttpClient())
			{
				var content = new StringContent(JsonConvert.SerializeObject(info), Encoding.UTF8, "application/json");
				var response = await client.PostAsync(query, content, cancellationToken);
				if(ValidateResponse(response) == false)
				{
					// Reached only for 404 or 407; other failing statuses already threw inside
					// ValidateResponse.
					throw new ApplicationException(response.ReasonPhrase);
				}
				return JsonConvert.DeserializeObject<CitationStyleDerivedInfo>(response.Content.ReadAsStringAsync().Result);
			}
		}

		internal IEnumerable<CitationStyleDerivedInfo> DeleteDerivedCitationStyles(IEnumerable<CitationStyleDerivedInfo> infos)
		{
            var query = String.Format("{0}/api/{1}/{2}?citaviVersion={3}&auth={4}", ConfigurationManager.AppSettings["BackOfficeUrl"], _controllerType, "DeleteDerivedCitationStyles", CitaviVersion, _authenticationToken);
			using(var httpClient = GetDefaultHttpClient())
			{
				var content = new StringContent(JsonConvert.SerializeObject(infos), Encoding.UTF8, "application/json");
				// Same flow as the batch add: null on 404 or 407, an exception for any other
				// failure.
				var response = httpClient.PostAsync(query, content).Result;
				return ValidateResponse(response) == false ? null : JsonConvert.DeserializeObject<IEnumerable<CitationStyleDerivedInfo>>(response.Content.ReadAsStringAsync().Result);
			}
		}

		internal async Task<bool> DeleteDerivedCitationStyleAsync(CitationStyleDerivedInfo info, CancellationToken cancellationToken)
		{
            var query = String.Format("{0}/api/{1}/{2}?citaviVersion={3}&auth={4}", ConfigurationManager.AppSettings["BackOfficeUrl"], _controllerType, "DeleteDerivedCitationStyle", CitaviVersion, _authenticationToken);
			using(var client = GetDefaultHttpClient())
			{
				var content = new StringContent(JsonConvert.SerializeObject(info), Encoding.UTF8, "application/json");
				// A false result means only 404 or 407; other failing statuses surface as
				// exceptions from ValidateResponse.
				var response = await client.PostAsync(query, content, cancellationToken);
				if(ValidateResponse(response) == false)
				{
					return false;
                }
                return true;
			}
		}

		internal async Task<IEnumerable<CitationStyleDerivedInfo>> GetCitationStyleDerivedInfosAsync(string masterId, CancellationToken cancellationToken)
		{
            // Both guards return null without sending a request: an empty id, or any controller
            // other than CitationStyle.
            if (String.IsNullOrEmpty(masterId))
            {
                return null;
            }
            if (_controllerType != ControllerType.CitationStyle)
            {
                return null;
            }
			// Unlike the POST calls, this request carries no auth parameter.
			var url = String.Format("{0}/api/{1}/getDerivedInfosByMasterId?masterId={2}&citaviVersion={3}", ConfigurationManager.AppSettings["BackOfficeUrl"], _controllerType, masterId, CitaviVersion);
			try
			{
				using(var client = GetDefaultHttpClient())
				{
					var response = await client.GetAsync(url, cancellationToken);
					return ValidateResponse(response) == false ? null : JsonConvert.DeserializeObject<IEnumerable<CitationStyleDerivedInfo>>(await response.Content.ReadAsStringAsync());
				}
			}
			catch(Exception e)
			{
				// Failures, including those rethrown by ValidateResponse, are logged as errors and
				// end in the null below.
				Telemetry.TrackException(
					e,
					SeverityLevel.Error,
					ExceptionFlow.Eat,
					("url", url)
				);
			}
			return null;
		}

		HttpClient GetDefaultHttpClient()
		{
			var httpClient = new HttpClient();
			// Hunter keeps HttpClient's default timeout (100 seconds). Every other controller gets
			// 10 seconds, and a timeout surfaces as TaskCanceledException, which callers log only
			// as a verbose trace.
			if(_controllerType != ControllerType.Hunter)
			{
                httpClient.Timeout = TimeSpan.FromSeconds(10);
			}
			ApplyDefaultRequestHeaders(httpClient);
			return httpClient;
		}

		/// <summary>
		/// Used by the getById calls. It always sets a 10-second timeout, even for Hunter.
		/// </summary>
		HttpClient GetDefaultHttpClientWithGZipCompression()
		{
			HttpClient httpClient = null;
			var httpClientHandler = new HttpClientHandler();
			// check if the handler supports compression
			if(httpClientHandler.SupportsAutomaticDecompression)
			{
				// turn on decompression
				httpClientHandler.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;

				// create your client with the handler that has decompression turned on
				httpClient = new HttpClient(httpClientHandler);

				// Accept-Encoding is advertised only when the handler can decompress; otherwise a
				// compressed body could not be read.
				httpClient.DefaultRequestHeaders.AcceptEncoding.Add(StringWithQualityHeaderValue.Parse("gzip"));
				httpClient.DefaultRequestHeaders.AcceptEncoding.Add(StringWithQualityHeaderValue.Parse("deflate"));
			}
			else
			{
				httpClient = new HttpClient();
			}
			httpClient.Timeout = TimeSpan.FromSeconds(10);
			ApplyDefaultRequestHeaders(httpClient);
			return httpClient;
		}

		void ApplyDefaultRequestHeaders(HttpClient client)
		{
			// Without this, a POST could wait for a 100-continue reply before sending its body.
			client.DefaultRequestHeaders.ExpectContinue = false;

			// Two-letter code of the current thread's UI culture, for example "de" or "en".
			client.DefaultRequestHeaders.Add("Language", System.Threading.Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName);

			foreach (var customHeader in CustomHeaders)
			{
				client.DefaultRequestHeaders.Add(customHeader.Key, customHeader.Value);
			}

			// Key headers are added only for a logged-in account. If reading the keys fails, the
			// failure is logged as a warning and the request goes out without them.
			if (CitaviAccount.IsLoggedIn)
			{
				try
				{
					if (IncludeContactKey)
					{
						client.DefaultRequestHeaders.Add("ContactKey", CitaviAccount.ContactKey);
					}
					// Waits until license collection has finished. Only verified, valid account
					// licenses with a non-empty key count, and duplicate keys are removed before
					// they become one header value.
					if (IncludeAccountKey && CitaviEngine.LicenseManager.IsAccountLicenseCollectionFinished)
					{
						var accountKeys = CitaviEngine.LicenseManager.Licenses.OfType<AccountLicense>()
							.Where(lic => !string.IsNullOrEmpty(lic.AccountKey) && lic.IsVerified && lic.IsValid)
							.Select(lic => lic.AccountKey)
							.Distinct();

						var accountKeyString = accountKeys.ToString(";");
						client.DefaultRequestHeaders.Add("AccountKey", accountKeyString);
					}
				}
				catch (Exception ex)
				{
                    Telemetry.TrackException(
                        ex,
                        SeverityLevel.Warning,
                        ExceptionFlow.Eat
                    );
                }
			}

			// The check lets a ClientId set through CustomHeaders take precedence.
			if (!client.DefaultRequestHeaders.Contains("ClientId")){
				client.DefaultRequestHeaders.Add("ClientId", "CitaviDesktopClient");
			}
		}

		public T Get<T>(string method, ServiceInfoQuery query = null)
		{
			string url;
			if (query == null)
			{
				// Example: method "getAll" with no query gives
				// {BackOfficeUrl}/api/{controller}/getAll?citaviVersion={n}.
				url = String.Format("{0}/api/{1}/{2}?citaviVersion={3}", ConfigurationManager.AppSettings["BackOfficeUrl"], _controllerType, method, CitaviVersion);
            }
			else
			{
				url = String.Format("{0}/api/{1}/{2}?{3}&citaviVersion={4}", ConfigurationManager.AppSettings["BackOfficeUrl"], _controllerType, method, query.BuildQueryString(), CitaviVersion);
			}
			// A single string argument binds to the private Get<T>(string url), because C# prefers
			// the overload that leaves no optional parameter unfilled.
			return Get<T>(url);
		}

		public T Get<T>(string method, string query)
		{
			string url;
			// Null and empty strings both mean "no extra parameters".
			if (string.IsNullOrEmpty(query))
			{
				url = String.Format("{0}/api/{1}/{2}?citaviVersion={3}", ConfigurationManager.AppSettings["BackOfficeUrl"], _controllerType, method, CitaviVersion);
			}
			else
			{
				// The query text is inserted verbatim without its own "?", for example "a=1" gives
				// ...getAll?a=1&citaviVersion={n}.
				url = String.Format("{0}/api/{1}/{2}?{3}&citaviVersion={4}", ConfigurationManager.AppSettings["BackOfficeUrl"], _controllerType, method, query, CitaviVersion);
			}
			return Get<T>(url);
		}

		public async Task<T> GetAsync<T>(string method, CancellationToken cancellationToken, ServiceInfoQuery query = null)
		{
			if (query == null)
			{
				// The string argument selects the public string overload, so throwOnError stays
				// false.
				return await GetAsync<T>(method, cancellationToken, string.Empty);
			}
			return await GetAsync<T>(method, cancellationToken, query.BuildQueryString());
		}

		public async Task<T> GetAsync<T>(string method, CancellationToken cancellationToken, string query, bool throwOnError = false)
		{
			// With no network this returns default(T) at once, with no request and no telemetry.
			if (!ZenlaNia.Net.NetworkInformation.IsNetworkAvailable)
			{
				return default(T);
			}

			string url;
			if (string.IsNullOrEmpty(query))
			{
				url = String.Format("{0}/api/{1}/{2}?citaviVersion={3}", ConfigurationManager.AppSettings["BackOfficeUrl"], _controllerType, method, CitaviVersion);
			}
			else
			{
				url = String.Format("{0}/api/{1}/{2}?{3}&citaviVersion={4}", ConfigurationManager.AppSettings["BackOfficeUrl"], _controllerType, method, query, CitaviVersion);
			}

			try
			{
				Telemetry.TrackTrace("BackOffice GetAsync",
					SeverityLevel.Verbose,
					("url", url)
				);

				using (var client = GetDefaultHttpClient())
				{
					var response = await client.GetAsync(url, cancellationToken);
					if(!ValidateResponse(response))
                    {
						if(throwOnError)
						{
							// ValidateResponse returns false only for 404 or 407, so with
							// throwOnError these two become an HttpRequestException here.
							response.EnsureSuccessStatusCode();
						}
						return default(T);
					}
					return JsonConvert.DeserializeObject<T>(await response.Content.ReadAsStringAsync());
				}
			}
			catch (NotConnectedToCloudException) { /* Ignore */ }
			catch (HttpRequestException) when (throwOnError)
			{
				// Only with throwOnError. Otherwise an HttpRequestException, including one from
				// ValidateResponse, falls to the general handler and default(T) is returned.
				throw;
			}
			catch (TaskCanceledException e)
			{
				// Cancellation and timeouts are expected outcomes, so they are traced at verbose
				// level rather than recorded as exceptions.
				Telemetry.TrackTrace(e.Message, SeverityLevel.Verbose);
			}
			catch (Exception e)
			{
				Telemetry.TrackException(
					e,
					SeverityLevel.Warning,
					ExceptionFlow.Eat,
					("url", url)
				);
			}
			// For example null for a reference type or 0 for int; callers cannot tell a failure
			// from a real default value.
			return default(T);
		}

		/// <summary>
		/// Synchronous counterpart of the private GetAsync: it blocks on each task and swallows all
		/// failures after logging them.
		/// </summary>
		private T Get<T>(string url)
		{
			try
			{
				using(var client = GetDefaultHttpClient())
				{
				    var response = client.GetAsync(url).Result;
				    return ValidateResponse(response) == false ? default(T) : JsonConvert.DeserializeObject<T>(response.Content.ReadAsStringAsync().Result);
				}
			}
			catch (TaskCanceledException e)
			{
				Telemetry.TrackTrace(e.Message, SeverityLevel.Verbose);
			}
			catch (Exception e)
			{
				Telemetry.TrackException(
					e,
					SeverityLevel.Warning,
					ExceptionFlow.Eat,
					("url", url)
				);
			}
			return default(T);
		}

		private async Task<T> GetAsync<T>(string url, CancellationToken cancellationToken)
		{
			try
			{
				using(var client = GetDefaultHttpClient())
				{
					var response = await client.GetAsync(url, cancellationToken);
					return ValidateResponse(response) == false ? default(T) : JsonConvert.DeserializeObject<T>(await response.Content.ReadAsStringAsync());
				}
			}
			catch (TaskCanceledException e)
			{
				Telemetry.TrackTrace(e.Message, SeverityLevel.Verbose);
			}
			catch (Exception e)
			{
				Telemetry.TrackException(
					e,
					SeverityLevel.Warning,
					ExceptionFlow.Eat,
					("url", url)
				);
			}
			return default(T);
		}

		public T GetById<T>(string id)
		{
            // The response was already validated inside GetResponseById, so null here means a
            // failed or unsuccessful request.
            var response = GetResponseById(id);
            if (response == null)
			{
				return default(T);
			}
            try
            {
                return JsonConvert.DeserializeObject<T>(response.Content.ReadAsStringAsync().Result);
            }
            catch (TaskCanceledException e)
            {
                Telemetry.TrackTrace(e.Message, SeverityLevel.Verbose);
            }
            catch (Exception e)
            {
                Telemetry.TrackException(e, SeverityLevel.Warning, ExceptionFlow.Eat);
            }
            return default(T);
        }

		public async Task<T> GetByIdAsync<T>(string id, CancellationToken cancellationToken)
		{
			var response = await GetResponseByIdAsync(id, cancellationToken);
			// The response comes from GetResponseByIdAsync, which already validated it; checking
			// it here again also rewrites ProxyAuthenticationRequired.
			if (response == null || !ValidateResponse(response))
			{
				return default(T);
			}
			return JsonConvert.DeserializeObject<T>(await response.Content.ReadAsStringAsync());
		}

		internal HttpResponseMessage GetResponseById(string id, string args = "")
		{
			var url = String.Format("{0}/api/{1}/getById?id={2}&citaviVersion={3}", ConfigurationManager.AppSettings["BackOfficeUrl"], _controllerType, id, CitaviVersion);
			// args is appended as-is, so it must begin with "&": "&x=1" gives
			// ...citaviVersion={n}&x=1.
			if (!string.IsNullOrEmpty(args))
			{
				url = url + args;
			}

			// Logs the same "BackOffice GetAsync" trace message as the async query path, although
			// this call is synchronous.
			Telemetry.TrackTrace("BackOffice GetAsync",
				SeverityLevel.Verbose,
				("url", url)
			);

			try
			{
				using(var client = GetDefaultHttpClientWithGZipCompression())
				{
				    var task = client.GetAsync(url);
				    // Blocks the calling thread until the request finishes.
				    Task.WaitAll(task);
				    // Returns the whole response rather than a parsed body, so callers read its
				    // content themselves; null for 404 or 407.
				    return ValidateResponse(task.Result) == false ? null : task.Result;
				}
			}
			catch (TaskCanceledException e)
			{
				Telemetry.TrackTrace(e.Message, SeverityLevel.Verbose);
			}
			catch (Exception e)
			{
				Telemetry.TrackException(
					e,
					SeverityLevel.Warning,
					ExceptionFlow.Eat,
					("url", url)
				);
			}
			return null;
		}

		public async Task<HttpResponseMessage> GetResponseByIdAsync(string id, CancellationToken cancellationToken, string args = "")
		{
			var url = String.Format("{0}/api/{1}/getById?id={2}&citaviVersion={3}", ConfigurationManager.AppSettings["BackOfficeUrl"], _controllerType, id, CitaviVersion);
			if (!string.IsNullOrEmpty(args))
			{
				url = url + args;
			}
			try
			{
				using(var client = GetDefaultHttpClientWithGZipCompression())
				{
					var response = await client.GetAsync(url, cancellationToken);
					return ValidateResponse(response) == false ? null : response;
				}
			}
			catch (TaskCanceledException e)
			{
				Telemetry.TrackTrace(e.Message, SeverityLevel.Verbose);
			}
			catch (Exception e)
			{
				Telemetry.TrackException(
					e,
					SeverityLevel.Warning,
					ExceptionFlow.Eat,
					("url", url)
				);
			}
			return null;
		}

		public int GetCount(ServiceInfoQuery query = null)
		{
			string url;
			if (query == null)
			{
				url = String.Format("{0}/api/{1}/getCount?citaviVersion={2}", ConfigurationManager.AppSettings["BackOfficeUrl"], _controllerType, CitaviVersion);
			}
			else
			{
				url = String.Format("{0}/api/{1}/getCount?{2}&citaviVersion={3}", ConfigurationManager.AppSettings["BackOfficeUrl"], _controllerType, query.BuildQueryString(), CitaviVersion);
			}
			try
			{
				// Get<int> already catches its own failures and returns 0, so 404, 407 and
				// swallowed errors all give 0 here.
				return Get<int>(url);
			}
			catch (Exception e)
			{
				Telemetry.TrackException(
					e,
					SeverityLevel.Error,
					ExceptionFlow.Eat,
					("url", url)
				);
			}
			return 0;
		}

		public async Task<int> GetCountAsync(CancellationToken cancellationToken, ServiceInfoQuery query = null)
		{
			string url;
			if (query == null)
			{
				url = String.Format("{0}/api/{1}/getCount?citaviVersion={2}", ConfigurationManager.AppSettings["BackOfficeUrl"], _controllerType, CitaviVersion);
			}
			else
			{
				url = String.Format("{0}/api/{1}/getCount?{2}&citaviVersion={3}", ConfigurationManager.AppSettings["BackOfficeUrl"], _controllerType, query.BuildQueryString(), CitaviVersion);
			}
			try
			{
				// Binds to the private GetAsync(url, token), which fills no optional parameter, so
				// the prebuilt URL is used as-is rather than as a method name.
				return await GetAsync<int>(url, cancellationToken);
			}
			catch (Exception e)
			{
				Telemetry.TrackException(
					e,
					SeverityLevel.Error,
					ExceptionFlow.Eat,
					("url", url)
				);
			}
			return 0;
		}

		public async Task<IEnumerable<T>> GetUpdatesAsync<T>(IEnumerable<T> itemsToCheck, CancellationToken cancellationToken)
		{
			if (!ZenlaNia.Net.NetworkInformation.IsNetworkAvailable)
			{
				return null;
			}
			// An empty list returns null without a request. A null itemsToCheck makes Count()
			// throw here, outside the try.
			if (itemsToCheck.Count() == 0)
			{
				return null;
			}

			var url = String.Format("{0}/api/{1}/getUpdates?citaviVersion={2}", ConfigurationManager.AppSettings["BackOfficeUrl"], _controllerType, CitaviVersion);

			try
			{
				using (var client = GetDefaultHttpClient())
				{
					var jsonSerializer = JsonSerializer.Create(new JsonSerializerSettings());
					// The items are posted as one JSON array built with default serializer
					// settings, and the content type is set on the next line.
					var httpContent = new StringContent((JArray.FromObject(itemsToCheck, jsonSerializer)).ToString());
					httpContent.Headers.ContentType = new MediaTypeHeaderValue("application/json");

					var response = await client.PostAsync(url, httpContent, cancellationToken);
					return ValidateResponse(response) == false ? null : JsonConvert.DeserializeObject<IEnumerable<T>>(await response.Content.ReadAsStringAsync());
				}
			}
			catch (NotConnectedToCloudException) { /* Ignore */ }
			catch (TaskCanceledException e)
			{
				Telemetry.TrackTrace(e.Message, SeverityLevel.Verbose);
			}
			catch (Exception e)
			{
				Telemetry.TrackException(
					e,
					SeverityLevel.Warning,
					ExceptionFlow.Eat,
					("url", url)
				);
			}
			return null;
		}

		/// <summary>
		/// Sends the auth token, logs and swallows every failure and returns default(T) on failure,
		/// for example when ValidateResponse rejects 404 or 407 or throws.
		/// </summary>
		internal T Post<T>(string method, object postObject)
		{
			try
			{
                string url = String.Format("{0}/api/{1}/{2}?citaviVersion={3}&auth={4}", ConfigurationManager.AppSettings["BackOfficeUrl"], _controllerType, method, CitaviVersion, _authenticationToken);
                using(var client = GetDefaultHttpClient())
				{
					var content = new StringContent(JsonConvert.SerializeObject(postObject), Encoding.UTF8, "application/json");
					var response = client.PostAsync(url, content).Result;
					return ValidateResponse(response) == false ? default(T) : JsonConvert.DeserializeObject<T>(response.Content.ReadAsStringAsync().Result);
				}
			}
			catch (TaskCanceledException e)
			{
				Telemetry.TrackTrace(e.Message, SeverityLevel.Verbose);
			}
			catch (Exception e)
			{
				Telemetry.TrackException(e, SeverityLevel.Error, ExceptionFlow.Eat);
			}
			return default(T);
		}

		public async Task<IEnumerable<T>> RunQueryAsync<T>(ServiceInfoQuery query, CancellationToken cancellationToken)
		{
			// The query is required: a null query throws here, before the try.
			var url = String.Format("{0}/api/{1}/get?{2}&citaviVersion={3}", ConfigurationManager.AppSettings["BackOfficeUrl"], _controllerType, query.BuildQueryString(), CitaviVersion);
			try
			{
                using (var client = GetDefaultHttpClient())
				{
					var response = await client.GetAsync(url, cancellationToken);
					return ValidateResponse(response) == false ? null : JsonConvert.DeserializeObject<IEnumerable<T>>(await response.Content.ReadAsStringAsync());
				}
			}
			catch (TaskCanceledException e)
			{
				Telemetry.TrackTrace(e.Message, SeverityLevel.Verbose);
			}
			catch (Exception e)
			{
				Telemetry.TrackException(e, SeverityLevel.Warning, ExceptionFlow.Eat);
			}
			return null;
        }

		/// <summary>
		/// Returns true for 2xx and false for 404 or 407. It throws for any other status and for a
		/// null response, after logging the failure.
		/// </summary>
		bool ValidateResponse(HttpResponseMessage response)
		{
			try
			{
				// 404 is treated as "no result" and leaves ProxyAuthenticationRequired unchanged.
				if (response.StatusCode == HttpStatusCode.NotFound)
				{
					Telemetry.TrackTrace("HttpClient.Response: NotFound", SeverityLevel.Verbose);
					return false;
				}

				if (response.StatusCode == HttpStatusCode.ProxyAuthenticationRequired)
				{
					Telemetry.TrackTrace("HttpResponse. ProxyAuthenticationRequired",
						SeverityLevel.Verbose,
						("ReasonPhrase", response.ReasonPhrase)
					);
					// Lets other code learn that the proxy needs credentials, because the caller
					// only sees false or a default value.
					ProxyAuthenticationRequired = true;
					return false;
				}
				else
				{
					ProxyAuthenticationRequired = false;
				}

				// Throws HttpRequestException for any status outside 2xx that was not handled
				// above.
				response.EnsureSuccessStatusCode();
			}
			catch (Exception e)
			{
				Telemetry.TrackException(
					e,
					SeverityLevel.Error,
					ExceptionFlow.Eat
				);
				// A null response reaches this catch through the NullReferenceException raised
				// when its status is read; the trace is skipped and the exception is rethrown.
				if (response != null)
				{
					Telemetry.TrackTrace("HttpResponse failed",
						SeverityLevel.Verbose,
						("StatusCode", response.StatusCode),
						("ReasonPhrase", response.ReasonPhrase)
					);
				}
				// Rethrown so the failure leaves this method; callers with their own catch swallow
				// it, while callers without one pass it on.
				throw;
            }
			return true;
		}
    }
}
