namespace System.Net
{
	/// <summary>
	/// A web request with the program's defaults (system proxy, time-out, automatic decompression) that can keep cookies
	/// across requests, e.g. for sign-on services that set a session cookie.
	/// </summary>
	public class HttpWebRequestEx
	{
		#region Fields

		readonly HttpWebRequest _request;

		#endregion

		#region Constructors

		HttpWebRequestEx(HttpWebRequest request) => _request = request;

		/// <summary>
		/// A GET request for <paramref name="url"/>; with <paramref name="useCookies"/> it starts with an empty cookie container.
		/// </summary>
		public static HttpWebRequestEx Create(string url, bool useCookies)
		{
			var request = (HttpWebRequest)WebRequest.Create(url);
			request.Proxy = WebRequest.DefaultWebProxy;
			request.Timeout = 30000;
			request.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;
			request.UserAgent = "Mozilla/5.0 (compatible; Citavi)";
			if (useCookies) request.CookieContainer = new CookieContainer();
			return new HttpWebRequestEx(request);
		}

		#endregion

		#region Properties

		public CookieContainer CookieContainer
		{
			get => _request.CookieContainer;
			set => _request.CookieContainer = value;
		}

		public string Method
		{
			get => _request.Method;
			set => _request.Method = value;
		}

		public int Timeout
		{
			get => _request.Timeout;
			set => _request.Timeout = value;
		}

		public Uri RequestUri => _request.RequestUri;

		#endregion

		#region Methods

		public WebResponse GetResponse() => _request.GetResponse();

		#endregion
	}
}
