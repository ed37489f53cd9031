// Stands in for the back-office web service (api/{controller}/{method}) that the desktop program's
// ServiceManager, BackOfficeFetcher and BackOfficeFetchResultSet call: import/export definitions
// (Transformer), citation styles (CitationStyle), online search (OnlineSearch) and setups
// (CitaviSetup), answered from the files of its data folder. Licence and account calls are refused.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BackOfficeService
{
	public class BackOfficeServer : IDisposable
	{
		readonly HttpListener _listener = new HttpListener();
		readonly string _dataFolder;
		readonly ConcurrentDictionary<string, List<string>> _searches = new ConcurrentDictionary<string, List<string>>();
		Thread _thread;

		public BackOfficeServer(string url, string dataFolder)
		{
			_dataFolder = dataFolder;
			_listener.Prefixes.Add(url.TrimEnd('/') + "/");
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
					ThreadPool.QueueUserWorkItem(_ => Answer(context));
				}
			}) { IsBackground = true };
			_thread.Start();
		}

		void Answer(HttpListenerContext context)
		{
			var request = context.Request;
			var segments = request.Url.AbsolutePath.Trim('/').Split('/');
			var controller = segments.Length == 3 && segments[0] == "api" ? segments[1].ToLowerInvariant() : string.Empty;
			var method = segments.Length == 3 ? segments[2].ToLowerInvariant() : string.Empty;
			var query = request.QueryString;
			var body = request.HasEntityBody ? new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd() : null;
			try
			{
				if (controller == "live" || request.Url.AbsolutePath.IndexOf("licen", StringComparison.OrdinalIgnoreCase) >= 0 || !string.IsNullOrEmpty(query["auth"]))
				{
					Send(context, 403, new { Message = "Licences and accounts are not handled by this service." });
				}
				else if ((controller == "transformer" || controller == "citationstyle") && method == "getbyid")
				{
					var item = Resources(controller).FirstOrDefault(i => string.Equals((string)i["Id"], query["id"], StringComparison.OrdinalIgnoreCase));
					if (item == null) Send(context, 404, new { Message = "Unknown id." });
					else SendFile(context, (string)item["FilePath"]);
				}
				else if ((controller == "transformer" || controller == "citationstyle") && (method == "get" || method == "getcount"))
				{
					var items = Resources(controller).Where(i => Matches(i, query)).Select(Info).ToList();
					Send(context, 200, method == "get" ? (object)items : items.Count);
				}
				else if ((controller == "transformer" || controller == "citationstyle") && method == "getupdates")
				{
					var asked = JArray.Parse(body);
					Send(context, 200, Resources(controller).Where(i => asked.Any(a => string.Equals((string)a["Id"], (string)i["Id"], StringComparison.OrdinalIgnoreCase) && (int)i["Version"] > ((int?)a["Version"] ?? 0))).Select(Info).ToList());
				}
				else if ((controller == "transformer" || controller == "citationstyle") && method == "getcultures")
				{
					Send(context, 200, Resources(controller).Select(i => (string)i["Culture"]).Where(c => !string.IsNullOrEmpty(c)).Distinct().ToList());
				}
				else if (controller == "citationstyle" && method == "getderivedinfosbymasterid")
				{
					Send(context, 200, Resources(controller).Where(i => string.Equals((string)i["MasterId"], query["masterId"], StringComparison.OrdinalIgnoreCase)).Select(Info).ToList());
				}
				else if (controller == "onlinesearch" && method == "fetch")
				{
					Fetch(context, JObject.Parse(body));
				}
				else if (controller == "onlinesearch" && method == "getrecords")
				{
					var index = int.Parse(query["index"]);
					var count = int.Parse(query["count"] ?? "1");
					if (!_searches.TryGetValue(query["token"] ?? string.Empty, out var records)) Send(context, 404, new { Message = "Unknown search." });
					else Send(context, 200, records.Skip(index).Take(count).Select(r => new { Raw = Convert.ToBase64String(Encoding.UTF8.GetBytes(r)) }).ToList());
				}
				else if (controller == "onlinesearch" && method == "close")
				{
					_searches.TryRemove(query["token"] ?? string.Empty, out _);
					Send(context, 200, true);
				}
				else if (controller == "citavisetup" && method == "get")
				{
					var setupType = int.Parse(query["SetupType"] ?? "0");
					Send(context, 200, Data("setups.json").Where(s => (int)s["SetupType"] >= setupType).ToList());
				}
				else
				{
					Send(context, 404, new { Message = "Not served by this stand-in." });
				}
			}
			catch (Exception exception)
			{
				Send(context, 400, new { Message = exception.Message });
			}
		}

		/// <summary>
		/// Runs a search over the records of online-search.json: each term is looked up in the record lines
		/// whose tags its search attribute names (any line for an attribute mapped to ""), and the terms are
		/// combined left to right with their operators (0 And, 1 Not, 3 Or).
		/// </summary>
		void Fetch(HttpListenerContext context, JObject termInfo)
		{
			var transformer = Resources("transformer").FirstOrDefault(i => string.Equals((string)i["Id"], (string)termInfo["TransformerId"], StringComparison.OrdinalIgnoreCase) && ((int)i["TransformerType"] & 2) != 0);
			if (transformer == null)
			{
				Send(context, 200, new { Token = (string)null, Count = 0, Status = 1 });
				return;
			}
			var search = JObject.Parse(File.ReadAllText(Path.Combine(_dataFolder, "online-search.json")));
			var attributes = (JObject)search["attributes"];
			var terms = (JArray)termInfo["SearchTerms"];
			if (terms.Count == 0 || terms.Any(t => attributes[(string)t["SearchAttribute"]] == null))
			{
				Send(context, 200, new { Token = (string)null, Count = 0, Status = 2 });
				return;
			}
			var records = search["records"].Select(r => (string)r).Where(record =>
			{
				var result = false;
				for (var i = 0; i < terms.Count; i++)
				{
					var tags = ((string)attributes[(string)terms[i]["SearchAttribute"]]).Split(',');
					var lines = record.Split('\n').Where(line => tags.Any(tag => line.StartsWith(tag)));
					var found = lines.Any(line => line.IndexOf(((string)terms[i]["Text"]).Trim(), StringComparison.OrdinalIgnoreCase) >= 0);
					var op = (int)terms[i]["Operator"];
					result = i == 0 ? found : op == 3 ? result || found : op == 1 ? result && !found : result && found;
				}
				return result;
			}).ToList();
			var token = Guid.NewGuid().ToString("N");
			_searches[token] = records;
			Send(context, 200, new { Token = token, Count = records.Count, Status = 3 });
		}

		/// <summary>
		/// The definitions (Transformers/*.CitaviTX) or styles (CitationStyles/*.ccs) of the data folder,
		/// with the facts read from each file that the queries filter on.
		/// </summary>
		IEnumerable<JObject> Resources(string controller)
		{
			var transformers = controller == "transformer";
			var folder = Path.Combine(_dataFolder, transformers ? "Transformers" : "CitationStyles");
			if (!Directory.Exists(folder)) yield break;
			foreach (var file in Directory.GetFiles(folder, transformers ? "*.CitaviTX" : "*.ccs"))
			{
				var root = XDocument.Load(file).Root;
				string Value(string name) => (string)root.Element(name);
				var item = new JObject { ["FilePath"] = file, ["FileName"] = Path.GetFileName(file), ["Culture"] = Value("Culture") };
				if (transformers)
				{
					// The kind as the engine works it out from the settings the definition holds.
					var type = root.Element("FileImportSettings") == null ? 0 : (string)root.Element("RecordLayout")?.Element("Format") == "Application" ? 16 : 8;
					if (root.Element("FileExportSettings") != null) type |= 1;
					if (root.Element("BibTeXExportSettings") != null) type |= 32;
					if (root.Element("OnlineImportSettings") != null) type |= 2;
					if (root.Element("OnlineExportSettings") != null) type = 4;
					item["Id"] = Value("Id");
					item["Name"] = Value("DisplayName");
					item["Version"] = int.Parse(Value("Version") ?? "1");
					item["Status"] = (int)Enum.Parse(typeof(Status), Value("Status") ?? "Enabled");
					item["Access"] = (int)Enum.Parse(typeof(Access), Value("Access") ?? "Free");
					item["TransformerType"] = type;
					item["InformationProvider"] = (int)Enum.Parse(typeof(Provider), Value("Provider") ?? "None");
					item["DatabaseName"] = (string)root.Element("OnlineImportSettings")?.Element("DatabaseName");
				}
				else
				{
					item["Id"] = (string)root.Attribute("id");
					item["Name"] = Value("Name");
					item["MasterId"] = Value("MasterId");
					item["Version"] = int.Parse(Value("ContentVersion") ?? "1");
					item["CitationSystem"] = (int)Enum.Parse(typeof(CitationSystem), Value("CitationSystem") ?? "None");
				}
				yield return item;
			}
		}

		static JObject Info(JObject item)
		{
			var info = (JObject)item.DeepClone();
			info.Remove("FilePath");
			info.Remove("MasterId");
			info.Remove("DatabaseName");
			return info;
		}

		/// <summary>
		/// The filters of TransformerInfoQuery and CitationStyleInfoQuery: a name part, a culture (its
		/// language), status, access, information provider, database, citation systems and the kinds of
		/// definition (any flag given).
		/// </summary>
		static bool Matches(JObject item, NameValueCollection query)
		{
			string Get(string key) => query.AllKeys.Where(k => string.Equals(k, key, StringComparison.OrdinalIgnoreCase)).Select(k => query[k]).FirstOrDefault();
			var name = Get("name");
			if (!string.IsNullOrEmpty(name) && ((string)item["Name"] ?? string.Empty).IndexOf(name, StringComparison.OrdinalIgnoreCase) < 0) return false;
			var culture = Get("culture");
			if (!string.IsNullOrEmpty(culture) && !((string)item["Culture"] ?? string.Empty).StartsWith(culture, StringComparison.OrdinalIgnoreCase)) return false;
			foreach (var key in new[] { "Status", "Access" })
			{
				if (Get(key) != null && item[key] != null && (int)item[key] != int.Parse(Get(key))) return false;
			}
			if (Get("provider") != null && (int)item["InformationProvider"] != int.Parse(Get("provider"))) return false;
			if (Get("databaseName") != null && !string.Equals((string)item["DatabaseName"], Get("databaseName"), StringComparison.OrdinalIgnoreCase)) return false;
			var citationSystems = Get("CitationSystem");
			if (citationSystems != null && !citationSystems.Split(',').Contains(((int)item["CitationSystem"]).ToString())) return false;
			var types = Get("transformerType")?.Split(',').Select(int.Parse).Where(t => t != 0).ToList();
			if (types != null && types.Count > 0 && !types.Any(t => ((int)item["TransformerType"] & t) != 0)) return false;
			return true;
		}

		IEnumerable<JToken> Data(string fileName) => JArray.Parse(File.ReadAllText(Path.Combine(_dataFolder, fileName)));

		static void Send(HttpListenerContext context, int status, object body)
		{
			var bytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(body));
			context.Response.StatusCode = status;
			context.Response.ContentType = "application/json";
			context.Response.OutputStream.Write(bytes, 0, bytes.Length);
			context.Response.Close();
		}

		static void SendFile(HttpListenerContext context, string path)
		{
			var bytes = File.ReadAllBytes(path);
			context.Response.ContentType = "application/octet-stream";
			context.Response.AddHeader("Content-Disposition", "attachment; filename=\"" + Path.GetFileName(path) + "\"");
			context.Response.OutputStream.Write(bytes, 0, bytes.Length);
			context.Response.Close();
		}

		public void Dispose()
		{
			_listener.Close();
		}

		// The names the files use for these values, with the numbers the program sends and reads.
		enum Status { Enabled, Disabled, Deleted, Internal, NotFound, None, NotCertified, WaitingForApproval }
		enum Access { Free, Protected, Free_DesktopOnly, Protected_DesktopOnly }
		enum Provider { None = 0, CSA = 1, DIMDI = 2, EBSCO = 3, Gale = 4, OCLC = 6, OvidSP = 7, ProQuest = 8, ThomsonReuters = 9, Unknown = 10, Library = 12, Chadwyck = 13 }
		enum CitationSystem { None, InTextCitation, InTextReferenceNumber, InTextCitationKey, FootnoteFullCitation, FootnoteCitation, FootnoteCitationKey, Other }
	}
}
