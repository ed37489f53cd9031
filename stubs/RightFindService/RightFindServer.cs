// Stands in for the RightFind REST API (restapi/v1) that RightFindClient calls: token, Search/citation
// and Orders/sources, answered from the accounts and content items in rightfind-data.json.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace RightFindService
{
	public class RightFindServer : IDisposable
	{
		readonly HttpListener _listener = new HttpListener();
		readonly JObject _data;
		readonly HashSet<string> _tokens = new HashSet<string>();
		Thread _thread;

		public RightFindServer(string prefix, string dataFile)
		{
			_data = JObject.Parse(File.ReadAllText(dataFile));
			_listener.Prefixes.Add(prefix);
		}

		public void Start()
		{
			_listener.Start();
			_thread = new Thread(() =>
			{
				while (_listener.IsListening)
				{
					HttpListenerContext context;
					try { context = _listener.GetContext(); }
					catch (HttpListenerException) { return; }
					catch (ObjectDisposedException) { return; }
					Answer(context);
				}
			}) { IsBackground = true };
			_thread.Start();
		}

		void Answer(HttpListenerContext context)
		{
			var path = context.Request.Url.AbsolutePath.TrimEnd('/');
			var query = context.Request.QueryString;
			object body;
			var status = 200;

			if (path.EndsWith("/token", StringComparison.OrdinalIgnoreCase))
			{
				var account = _data["accounts"].FirstOrDefault(a => string.Equals((string)a["email"], query["username"], StringComparison.OrdinalIgnoreCase) && (string)a["password"] == query["password"]);
				if (account == null)
				{
					status = 400;
					body = new { error = "invalid_grant", error_description = "The user name or password is incorrect." };
				}
				else
				{
					var token = Guid.NewGuid().ToString("N");
					// Each issued token is kept until the process ends, so a token never expires
					// here, even though the reply gives expires_in as 3600 seconds, the one-hour
					// lifetime that an OAuth 2.0 token response announces.
					lock (_tokens) _tokens.Add(token);
					body = new { access_token = token, token_type = "bearer", expires_in = 3600 };
				}
			}
			else if (!IsAuthorized(context.Request))
			{
				status = 401;
				body = new { status = "Error", message = "Authorization has been denied for this request." };
			}
			else if (path.EndsWith("/Search/citation", StringComparison.OrdinalIgnoreCase))
			{
				var matches = _data["contents"].Where(content => Matches(content, query)).ToList();
				body = new
				{
					status = "Success",
					result = matches.Select(content => new { contentId = (int)content["contentId"], title = (string)content["title"], orderUrl = "Orders?ContentId=" + content["contentId"] }),
					pagination = new { totalRecordCount = matches.Count, pageNumber = 1, pageSize = matches.Count }
				};
			}
			else if (path.EndsWith("/Orders/sources", StringComparison.OrdinalIgnoreCase))
			{
				var content = _data["contents"].FirstOrDefault(c => (string)c["contentId"] == query["ContentId"]);
				body = content == null
					? (object)new { status = "Error", message = "Unknown content." }
					: new { status = "Success", result = content["sources"] };
			}
			else
			{
				status = 404;
				body = new { status = "Error", message = "Not served by this stand-in." };
			}

			var bytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(body));
			context.Response.StatusCode = status;
			context.Response.ContentType = "application/json";
			context.Response.OutputStream.Write(bytes, 0, bytes.Length);
			context.Response.Close();
		}

		bool IsAuthorized(HttpListenerRequest request)
		{
			var header = request.Headers["Authorization"] ?? string.Empty;
			lock (_tokens) return header.StartsWith("Bearer ") && _tokens.Contains(header.Substring(7));
		}

		/// <summary>
		/// A DOI or PubMed id must match exactly; title data matches when every field sent is found in the item.
		/// </summary>
		static bool Matches(JToken content, NameValueCollection query)
		{
			if (query["doi"] != null) return query["doi"] != "" && string.Equals((string)content["doi"], query["doi"], StringComparison.OrdinalIgnoreCase);
			if (query["AltId"] != null) return query["AltId"] != "" && (string)content["altId"] == query["AltId"];

			var fields = new[] { "StdNum", "PubName", "Date", "Title" }.Where(field => !string.IsNullOrEmpty(query[field])).ToList();
			return fields.Count > 0 && fields.All(field =>
				((string)content[char.ToLowerInvariant(field[0]) + field.Substring(1)] ?? string.Empty).IndexOf(WebUtility.HtmlDecode(query[field]), StringComparison.OrdinalIgnoreCase) >= 0);
		}

		public void Dispose()
		{
			_listener.Close();
		}
	}
}
