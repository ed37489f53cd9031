/*
 * Builds the list of online-import transformers that match the databases this machine can reach on
 * several provider websites. GetTransformersForLicensedDatabases requests each provider's database
 * list page, pulls database names out of the HTML or text with regular expressions, and asks the
 * back office for an enabled transformer with that name. For each hit it loads the full
 * Transformer through the injected repository. The static helpers map between
 * InformationProviderType, fixed provider GUIDs, display names and icons. All back-office queries
 * go through one static ServiceManager shared by every instance.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.BackOffice;


namespace ZenlaNia.Citavi.DataExchange
{
	/// <summary>
	/// Instances need an ITransformerRepository to load transformers; the mapping helpers are
	/// static and need no instance.
	/// </summary>
	public class InformationProvider
	{
		#region Members

		#region ProviderIds

		/// <summary>
		/// Fixed provider ids used by GetProviderId and GetProviderById to convert between the enum
		/// and a Guid.
		/// </summary>
		internal static Guid CSA = new("00000000-0000-0000-0000-000000000001");
		internal static Guid DIMDI = new("00000000-0000-0000-0000-000000000002");
		internal static Guid EBSCO = new("00000000-0000-0000-0000-000000000003");
		internal static Guid Gale = new("00000000-0000-0000-0000-000000000004");
		internal static Guid OCLC = new("00000000-0000-0000-0000-000000000005");
		internal static Guid OvidSP = new("00000000-0000-0000-0000-000000000006");
		internal static Guid ProQuest = new("00000000-0000-0000-0000-000000000007");
		internal static Guid ThomsonReuters = new("00000000-0000-0000-0000-000000000009");
		internal static Guid WilsonWeb = new("00000000-0000-0000-0000-000000000010");

		#endregion ProviderIds

		/// <summary>
		/// One static query channel for transformer metadata, shared by all instances and used by
		/// every query helper below.
		/// </summary>
		private static ServiceManager _serviceManager = new(ControllerType.Transformer);

		#endregion Members

		#region Constructor

		/// <summary>
		/// The repository is used only to turn an id string returned by a back-office query into a
		/// full Transformer object.
		/// </summary>
		public InformationProvider(ITransformerRepository transformerManager)
		{
			TransformerManager = transformerManager;
		}

		#endregion Constructor

		#region Properties

		private ITransformerRepository TransformerManager { get; set; }

		#endregion Properties

		#region Methods

		#region Common InformationProvider methods

		/// <summary>
		/// Eight provider values get their own localized label; any other value falls back to the
		/// library label.
		/// </summary>
		public static string GetProviderDisplayName(InformationProviderType providerType)
		{
			switch (providerType)
			{
				case InformationProviderType.CSA:
					return Resources.Enums.InformationProviderType_CSA;

				case InformationProviderType.DIMDI:
					return Resources.Enums.InformationProviderType_DIMDI;

				case InformationProviderType.EBSCO:
					return Resources.Enums.InformationProviderType_EBSCO;

				case InformationProviderType.Gale:
					return Resources.Enums.InformationProviderType_Gale;

				case InformationProviderType.OCLC:
					return Resources.Enums.InformationProviderType_OCLC;

				case InformationProviderType.OvidSP:
					return Resources.Enums.InformationProviderType_OvidSP;

				case InformationProviderType.ProQuest:
					return Resources.Enums.InformationProviderType_ProQuest;

				case InformationProviderType.ThomsonReuters:
					return Resources.Enums.InformationProviderType_ThomsonReuters;

				default:
					return Resources.Enums.InformationProviderType_Library;
			}
		}

		/// <summary>
		/// DIMDI and every unlisted value return null, so callers must handle a missing icon.
		/// </summary>
		public static Bitmap GetProviderIcon(InformationProviderType providerType)
		{
			switch (providerType)
			{
				case InformationProviderType.CSA:
					return Resources.Icons.CSA;

				case InformationProviderType.EBSCO:
					return Resources.Icons.EBSCO;

				case InformationProviderType.Gale:
					return Resources.Icons.Gale;

				case InformationProviderType.OCLC:
					return Resources.Icons.OCLC;

				case InformationProviderType.OvidSP:
					return Resources.Icons.OvidSP;

				case InformationProviderType.ProQuest:
					return Resources.Icons.ProQuest;

				case InformationProviderType.ThomsonReuters:
					return Resources.Icons.ThomsonReuters;

				default:
					return null;
			}
		}

		/// <summary>
		/// Values without a case, such as Unknown or None, return Guid.Empty, which GetProviderById
		/// turns back into Unknown.
		/// </summary>
		public static Guid GetProviderId(InformationProviderType type)
		{
			switch (type)
			{
				case InformationProviderType.CSA:
					return CSA;

				case InformationProviderType.DIMDI:
					return DIMDI;

				case InformationProviderType.EBSCO:
					return EBSCO;

				case InformationProviderType.Gale:
					return Gale;

				case InformationProviderType.OCLC:
					return OCLC;

				case InformationProviderType.OvidSP:
					return OvidSP;

				case InformationProviderType.ProQuest:
					return ProQuest;

				case InformationProviderType.ThomsonReuters:
					return ThomsonReuters;

				default:
					return Guid.Empty;
			}
		}

		/// <summary>
		/// Inverse of GetProviderId: a Guid matching none of the eight tested ids, including
		/// Guid.Empty and the WilsonWeb id, yields Unknown.
		/// </summary>
		public static InformationProviderType GetProviderById(Guid id)
		{
			if (id == CSA) return InformationProviderType.CSA;
			if (id == DIMDI) return InformationProviderType.DIMDI;
			if (id == EBSCO) return InformationProviderType.EBSCO;
			if (id == Gale) return InformationProviderType.Gale;
			if (id == OCLC) return InformationProviderType.OCLC;
			if (id == OvidSP) return InformationProviderType.OvidSP;
			if (id == ProQuest) return InformationProviderType.ProQuest;
			if (id == ThomsonReuters) return InformationProviderType.ThomsonReuters;

			return InformationProviderType.Unknown;
		}

		#endregion Common InformationProvider methods

		#region Specialized InformationProvider methods

		/// <summary>
		/// providerType is fixed to None, so every provider section runs in order: EBSCO, OvidSP,
		/// OCLC, ProQuest, Thomson Reuters. Each section has its own try/catch, so a timeout or
		/// parse failure in one is logged and the next one still runs. A cancellation seen at a
		/// check returns null rather than the partial list. Progress reports the provider name with
		/// 25, 45, 70, 75 and 80 percent.
		/// </summary>
		public async Task<List<Transformer>> GetTransformersForLicensedDatabases(IProgress<PercentageAndTextProgressInfo> progress, CancellationToken cancellationToken)
		{
			// Collects results from all sections; only the ProQuest section checks for entries
			// already present before adding.
			var transformers = new List<Transformer>();

			var index = 0;

			// Used only by the OCLC section, so each database name repeated on that page is looked
			// up once.
			var checkedDBNames = new List<string>();

			var providerType = InformationProviderType.None; // InformationProviderType.None = All

			try
			{
				#region EBSCO

				if (providerType == InformationProviderType.EBSCO || providerType == InformationProviderType.None)
				{
					try
					{
						//Progress
						progress?.ReportSafe(GetProviderDisplayName(InformationProviderType.EBSCO), 25);
						index++;
						//Progress-End

						string uri = @"https://search.ebscohost.com/login.aspx?profile=ehost&authtype=ip";
						// The IP-authenticated login page answers with a script redirect rather
						// than an HTTP one, so the target path has to be read from the body.
						var webRequest = (HttpWebRequest)WebRequest.Create(uri);
						webRequest.Timeout = 10000;
						var body = string.Empty;

						using (var response = webRequest.GetResponse())
						{
							using (var reader = new System.IO.StreamReader(response.GetResponseStream()))
							{
								body = reader.ReadToEnd();

								// The dots match any character, so the two characters after
								// "replace" are skipped. For example,
								// window.location.replace('abc/xyz') gives R = abc/xyz. With no
								// match R is empty.
								var subscriptionPath = Regex.Match(body, @"window.location.replace..(?<R>.+?)'").Groups["R"].Value;

								uri = response.ResponseUri.Scheme + "://" + response.ResponseUri.Host + "/" + subscriptionPath;
								// Jumping out of both using blocks disposes the reader and the
								// response before the second request starts.
								goto LoadSearchResults;
							}
						}

					LoadSearchResults:

						webRequest = (HttpWebRequest)WebRequest.Create(uri);
						webRequest.Timeout = 10000;
						body = string.Empty;
						if (cancellationToken.IsCancellationRequested) return null;//check cancellationToken between end runs

						using (var response = webRequest.GetResponse())
						{
							using (var reader = new System.IO.StreamReader(response.GetResponseStream()))
							{
								body = reader.ReadToEnd();
								goto FindDatabase;
							}
						}

					FindDatabase:

						foreach (Match match in Regex.Matches(body, @"id=""(?<DBNAME>.+?)"".+?class=""db-title"""))
						{

							var databasename = match.Groups["DBNAME"].Value;

							// Null means the back office has no enabled online-import transformer
							// with this name for EBSCO.
							var query = await QueryTransformerByDatabaseNameAsync(databasename, InformationProviderType.EBSCO, CancellationToken.None);
							if (cancellationToken.IsCancellationRequested) return null;//check cancellationToken between end runs
							if (query != null)
							{
								// query.Id is a string; an id that does not parse as a Guid throws
								// and ends this section through the catch below.
								var trans = await TransformerManager.GetByIdAsync(new Guid(query.Id));
								if (trans != null)
									transformers.Add(trans);
							}
						}
					}
					catch (Exception ex)
					{
						// Errors are only logged, so a failed EBSCO lookup leaves whatever was
						// already added and the method goes on to OvidSP.
						Telemetry.TrackException(ex);
					}
				}

				#endregion EBSCO

				#region OVID

				if (providerType == InformationProviderType.OvidSP || providerType == InformationProviderType.None)
				{
					try
					{
						if (cancellationToken.IsCancellationRequested) return null;

						Telemetry.TrackTrace($"Start find licensed OVID-Databases", SeverityLevel.Information);

						//Progress
						progress?.ReportSafe(GetProviderDisplayName(InformationProviderType.OvidSP), 45);
						index++;
						//Progress-End

						var webRequest = (HttpWebRequest)WebRequest.Create(@"https://ovidsp.ovid.com/ovidweb.cgi?T=JS&PAGE=getdblist");
						webRequest.Timeout = 10000;
						webRequest.UserAgent = @"User-Agent: Mozilla/5.0 (compatible; MSIE 9.0; Windows NT 6.1)";

						var body = string.Empty;

						using (var response = webRequest.GetResponse())
						{
							using (var reader = new System.IO.StreamReader(response.GetResponseStream()))
							{
								body = reader.ReadToEnd();
								goto FindDatabase;
							}
						}

					FindDatabase:

						foreach (Match match in Regex.Matches(body, "^(?<DBNAME>.+?)\\|(?<DISPLAYNAME>.+?)\\|", RegexOptions.Multiline))
						{
							var databaseName = match.Groups["DBNAME"].Value;
							var displayName = match.Groups["DISPLAYNAME"].Value;
							Telemetry.TrackTrace($"Found licensed OvidSP-Database", SeverityLevel.Information, ("databaseName", databaseName), ("displayName", displayName));

							var query = await QueryTransformerByDatabaseNameAsync(databaseName, InformationProviderType.OvidSP, cancellationToken);
							if (cancellationToken.IsCancellationRequested) return null;

							if (query != null)
							{
								var trans = await TransformerManager.GetByIdAsync(new Guid(query.Id));
								if (trans != null)
									transformers.Add(trans);
							}
							else
							{
								Telemetry.TrackTrace($"OvidSP database not found:", SeverityLevel.Information, ("databaseName", databaseName));
							}
						}
					}
					catch (Exception ex)
					{
						Telemetry.TrackException(ex);
					}
				}

				#endregion OVID

				#region OCLC

				if (providerType == InformationProviderType.OCLC || providerType == InformationProviderType.None)
				{
					try
					{
						//Progress
						progress?.ReportSafe(GetProviderDisplayName(InformationProviderType.OCLC), 70);
						index++;
						//Progress-End

						if (cancellationToken.IsCancellationRequested) return null;

						Telemetry.TrackTrace($"Start find licensed OCLC-Databases", SeverityLevel.Information);

						var webRequest = (HttpWebRequest)WebRequest.Create(@"https://firstsearch.oclc.org/fsip?db=none&topic=all");
						webRequest.Timeout = 10000;
						webRequest.UserAgent = @"User-Agent: Mozilla/5.0 (compatible; MSIE 9.0; Windows NT 6.1)";

						var body = string.Empty;

						using (var response = webRequest.GetResponse())
						{
							using (var reader = new System.IO.StreamReader(response.GetResponseStream()))
							{
								body = reader.ReadToEnd();
								goto FindDatabase;
							}
						}

					FindDatabase:

						foreach (Match match in Regex.Matches(body, @"a href=.+?dbname=(?<DBNAME>(\w|\d)+)""", RegexOptions.IgnoreCase))
						{
							var databaseName = match.Groups["DBNAME"].Value;

							// The name is recorded after the lookup whether or not a transformer
							// was found, so a repeated link never triggers a second query.
							if (!checkedDBNames.Contains(databaseName))
							{

								Telemetry.TrackTrace($"Found licensed OCLC-Database", SeverityLevel.Information, ("databaseName", databaseName));

								if (cancellationToken.IsCancellationRequested) return null;

								var query = await QueryTransformerByDatabaseNameAsync(databaseName, InformationProviderType.OCLC, cancellationToken);

								if (query != null)
								{
									var trans = await TransformerManager.GetByIdAsync(new Guid(query.Id));

									if (trans != null)
										transformers.Add(trans);
								}
								else
								{
									Telemetry.TrackTrace($"OCLC database not found:", SeverityLevel.Information, ("databaseName", databaseName));
								}

								checkedDBNames.Add(databaseName);
							}
						}
					}
					catch (Exception ex)
					{
						Telemetry.TrackException(ex);
					}
				}

				#endregion OCLC

				#region ProQuest

				if (providerType == InformationProviderType.ProQuest || providerType == InformationProviderType.None)
				{
					// This check and the progress report sit outside the section's try, unlike the
					// other sections.
					if (cancellationToken.IsCancellationRequested) return null;

					//Progress
					progress?.ReportSafe(GetProviderDisplayName(InformationProviderType.ProQuest), 75);
					index++;
					//Progress-End

					try
					{
						Telemetry.TrackTrace($"Start find licensed ProQuest-Databases", SeverityLevel.Information);

						var body = string.Empty;

						// The first source is the advanced-search page, scraped by
						// GetLicensedProQuestTransformerAsync; its results are added before the
						// two page scrapes below.
						transformers.AddRange(await GetLicensedProQuestTransformerAsync(InformationProviderType.ProQuest, cancellationToken));

						var webRequestPQ = (HttpWebRequest)WebRequest.Create(@"https://collections.chadwyck.co.uk/");
						var cookiesPQ = new CookieContainer();
						webRequestPQ.Timeout = 10000;
						// A fresh cookie container lets cookies set during redirects be sent on
						// the following hops of this request.
						webRequestPQ.CookieContainer = cookiesPQ;
						webRequestPQ.UserAgent = @"User-Agent=Mozilla/5.0 (Windows; U; Windows NT 5.1; de; rv:1.9.2b5) Gecko/20091204 Firefox/3.6b5 (.NET CLR 3.5.30729)";

						using (var reader = new System.IO.StreamReader(webRequestPQ.GetResponse().GetResponseStream()))
						{
							body = reader.ReadToEnd();
						}

						// Takes the text of each element with class "product" up to the next tag,
						// then unescapes it as URI data.
						foreach (Match match in Regex.Matches(body, @"class=""product"".+?\>(?<DISPLAYNAME>.+?)\<"))
						{
							string databaseName = UriUtility.UnescapeDataString(match.Groups["DISPLAYNAME"].Value);
							// This works as an allow list. Four names are rewritten to the
							// spelling used for the back-office lookup, ten are kept as they are,
							// and any other name hits default, whose continue skips to the next
							// match without a query.
							switch (databaseName)
							{
								case "AFRICAN AMERICAN POETRY":
									databaseName = "African American Poetry";
									break;
								case "AMERICAN DRAMA 1714–1915":
									databaseName = "American Drama";
									break;
								case "ANNUAL BIBLIOGRAPHY OF ENGLISH LANGUAGE AND LITERATURE, 1920– (ABELL)":
									databaseName = "ABELL, Annual Bibiography of English Language and Literature";
									break;
								case "EARLY AMERICAN FICTION 1789–1850":
									databaseName = "ARLY AMERICAN FICTION 1789-1850";
									break;
								case "THE FABER POETRY LIBRARY":
								case "ENGLISH POETRY, SECOND EDITION":
								case "TWENTIETH-CENTURY ENGLISH POETRY":
								case "EARLY ENGLISH PROSE FICTION":
								case "EIGHTEENTH-CENTURY FICTION":
								case "NINETEENTH-CENTURY FICTION":
								case "ENGLISH DRAMA":
								case "ENGLISH POETRY":
								case "TWENTIETH-CENTURY AFRICAN AMERICAN POETRY":
								case "TWENTIETH-CENTURY AMERICAN POETRY":
									break;
								default:
									continue;
							}
							// Searches by name rather than by database name, so several
							// transformers may come back; the helper has already removed repeated
							// ids.
							var query = await QueryTransfromersAsync(TransformerType.OnlineImport, cancellationToken, name: databaseName, provider: InformationProviderType.ProQuest);

							if (query != null && query.Count() > 0)
							{
								foreach (var trans in query.ToList())
								{
									// This is a case-insensitive prefix test. For example,
									// "ENGLISH POETRY" becomes "english poetry", which accepts a
									// transformer named "English Poetry, Second Edition" as well
									// as "English Poetry".
									if (trans.Name.ToLowerInvariant().StartsWith(databaseName.ToLowerInvariant()))
									{
										var transform = await TransformerManager.GetByIdAsync(new Guid(trans.Id));
										if (transform != null && !transformers.Contains(transform))
											transformers.Add(transform);
									}
								}
							}
							else
							{
								// Logged when the name query returns nothing. Names left out by
								// the allow list are never queried or logged.
								Telemetry.TrackTrace($"ProQuest database not found:", SeverityLevel.Information, ("displayName", databaseName));
							}
						}

						//'''' Get from  'https://search.proquest.com/databases/index'
						webRequestPQ = (HttpWebRequest)WebRequest.Create(@"https://search.proquest.com/databases/index");
						// The second page scrape reads the databases index with its own fresh
						// cookie container and reuses the same body variable.
						cookiesPQ = new CookieContainer();
						webRequestPQ.Timeout = 10000;
						webRequestPQ.CookieContainer = cookiesPQ;
						webRequestPQ.UserAgent = @"User-Agent=Mozilla/5.0 (Windows; U; Windows NT 5.1; de; rv:1.9.2b5) Gecko/20091204 Firefox/3.6b5 (.NET CLR 3.5.30729)";

						using (var reader = new System.IO.StreamReader(webRequestPQ.GetResponse().GetResponseStream()))
						{
							body = reader.ReadToEnd();
						}

						foreach (Match match in Regex.Matches(body, @"https://search.proquest.com/(?<DBNAME>.+?)/.+?/fromDatabasesLayer?"))
						{
							var dbName = UriUtility.UnescapeDataString(match.Groups["DBNAME"].Value);
							if (cancellationToken.IsCancellationRequested) return null;

							var query = await QueryTransformerByDatabaseNameAsync(dbName, InformationProviderType.ProQuest, cancellationToken);

							if (query != null)
							{
								var trans = await TransformerManager.GetByIdAsync(new Guid(query.Id));
								// Entries already added by the earlier ProQuest sources are
								// skipped, as judged by Contains.
								if (trans != null && !transformers.Contains(trans))
									transformers.Add(trans);
							}
						}
					}
					catch (Exception ex)
					{
						Telemetry.TrackException(ex);
					}
				}

				#endregion ProQuest

				#region Thomson Reuters

				if (providerType == InformationProviderType.ThomsonReuters || providerType == InformationProviderType.None)
				{
					try
					{
						if (cancellationToken.IsCancellationRequested) return null;

						//Progress
						progress?.ReportSafe(GetProviderDisplayName(InformationProviderType.ThomsonReuters), 80);
						// index is incremented again further down for the same provider; its value
						// is not read anywhere in this method.
						index++;
						//Progress-End

						var addr = @"https://apps.webofknowledge.com/select_databases.do?highlighted_tab=select_databases&product=UA";

						//Progress
						progress?.ReportSafe(GetProviderDisplayName(InformationProviderType.ThomsonReuters), 80);
						index++;
						//Progress-End

						Telemetry.TrackTrace($"Start find licensed ThomsonReuters-Databases", SeverityLevel.Information);

						var webRequest = (HttpWebRequest)WebRequest.Create(addr);
						webRequest.UserAgent = "User-Agent: Mozilla/5.0 (compatible; MSIE 9.0; Windows NT 6.1)";
						webRequest.Timeout = 10000;
						var strResponse = string.Empty;

						using (var reader = new System.IO.StreamReader(webRequest.GetResponse().GetResponseStream()))
						{
							strResponse = reader.ReadToEnd();
							// The match spans lines and picks the last quoted argument after
							// EDITION-SELECTION that contains WOS. It yields a comma list of
							// database codes; with no match the list is empty.
							var match = Regex.Match(strResponse, @".+'EDITION-SELECTION'.+'(?<DBS>.+?WOS\..+?)'\)", RegexOptions.IgnoreCase | RegexOptions.Singleline).Groups["DBS"].Value;
							var strDBS = match.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
							foreach (var item in strDBS)
							{
								var databaseName = item;
								if (cancellationToken.IsCancellationRequested) return null;
								// Codes from the page use dots, while the back office is queried
								// with slashes. For example, WOS.SCI is looked up as WOS/SCI.
								var query = await QueryTransformerByDatabaseNameAsync(databaseName.Replace(".", "/"), InformationProviderType.ThomsonReuters, cancellationToken);

								if (query != null)
								{
									var trans = await TransformerManager.GetByIdAsync(new Guid(query.Id));
									if (trans != null)
										transformers.Add(trans);
								}
								else
								{
									Telemetry.TrackTrace($"ThomsonReuters database not found:", SeverityLevel.Information, ("db", databaseName));
								}
							}

							//'''' Get Web of Science generic transformer
							if (strDBS.Any())
							{
								// The general Web of Science transformer is loaded by a fixed id
								// once at least one code was parsed, even if no single code
								// matched. It is not checked against the list, so it can appear
								// twice if a code lookup returned the same transformer.
								var queryWOS = await TransformerManager.GetByIdAsync(new Guid("deccdb91-3265-456c-1254-931faab44b36"));

								if (queryWOS != null)
									transformers.Add(queryWOS);
							}

							// Thomson Reuters is the last section, so jumping to End gives the
							// same result as falling through.
							goto End;
						}
					}
					catch (Exception ex)
					{
						Telemetry.TrackException(ex);
						goto End;
					}
				}

				#endregion Thomson Reuters
			}
			catch (Exception ex)
			{
				// Catches anything thrown outside a section's own try, such as an exception in a
				// cancellation check or progress report. The list gathered so far is still
				// returned.
				Telemetry.TrackException(ex);
				//Unexpected Error 
			}

			// Every path that is not cancelled ends here and returns the list, which may be empty
			// but is never null.
			End:

			return transformers;
		}

		/// <summary>
		/// Scrapes the advanced-search page for database names, using the page's account id as a
		/// sign of access. It returns an empty list on an error redirect, on a missing account id
		/// or on any exception, and the list holds no repeated entries as judged by Contains.
		/// </summary>
		private async Task<List<Transformer>> GetLicensedProQuestTransformerAsync(InformationProviderType providerType, CancellationToken cancellationToken)
		{
			var proquestAdvancedSearch = @"http://search.proquest.com/databases/advanced";

			var transformers = new List<Transformer>();

			try
			{
				Telemetry.TrackTrace($"Start find licensed CSA/Proquest-Databases", SeverityLevel.Information);

				var webRequest = (HttpWebRequest)WebRequest.Create(proquestAdvancedSearch);
				var cookies = new CookieContainer();
				webRequest.Timeout = 10000;
				webRequest.CookieContainer = cookies;

				var body = string.Empty;

				// The response comes from HttpWebRequest, so webRequest.Address reports the final
				// address after redirects, which the Error test below relies on.
				using (WebResponse response = webRequest.GetResponse())
				{
					//Check GetErrorResult on result
					if (webRequest.Address.AbsolutePath.IndexOf("Error") > -1)
					{
						// A final path containing "Error" means there is no access, so the empty
						// list is returned through End.
						goto End;
					}

					string body2;
					string accountid;
					using (var reader = new System.IO.StreamReader(response.GetResponseStream()))
					{
						body2 = reader.ReadToEnd();
						// Digits after accountid= in the body. If it is empty, the database links
						// are not parsed and the list stays empty.
						accountid = Regex.Match(body2, @"accountid=(?<ACCOUNTID>\d+)", RegexOptions.IgnoreCase).Groups["ACCOUNTID"].Value;
					}

					// The response is closed before the awaits below, so the connection is not
					// held while the back office is queried; the outer using disposes it again
					// afterwards.
					response.Close();

					if (!string.IsNullOrEmpty(accountid))
					{
						// Captures the path segment before /advanced/ in links that lead on to
						// fromDatabasesLayer. For example,
						// href="/abc/advanced/x?fromDatabasesLayer" gives abc.
						foreach (Match match in Regex.Matches(body2, @".+href=""\/(?<DBNAME>.+?)\/advanced\/.+?fromDatabasesLayer", RegexOptions.IgnoreCase))
						{
							var dbName = match.Groups["DBNAME"].Value;
							// The page name medline is looked up under medlineprof1950date.
							if (dbName == "medline") dbName = "medlineprof1950date";
							Telemetry.TrackTrace($"ProQuest Database", SeverityLevel.Information, ("dbName", dbName));
							var query = await QueryTransformerByDatabaseNameAsync(dbName, InformationProviderType.ProQuest, cancellationToken);

							if (query == null)
							{
								// Second attempt with a "shell" suffix. For example, abc is not
								// found, so abcshell is queried.
								dbName += "shell";
								query = await QueryTransformerByDatabaseNameAsync(dbName, InformationProviderType.ProQuest, cancellationToken);
							}

							if (query != null)
							{
								var trans = await TransformerManager.GetByIdAsync(new Guid(query.Id));
								if (trans != null && !transformers.Contains(trans))
									transformers.Add(trans);
							}
							else
							{
								// The logged name has every "shell" substring removed, so it shows
								// the name as scraped.
								Telemetry.TrackTrace($"ProQuest database not found", SeverityLevel.Information, ("dbName", dbName.Replace("shell", string.Empty)));
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				Telemetry.TrackException(ex);
			}

		End:

			return transformers;
		}

		/// <summary>
		/// Returns the first enabled online-import transformer info for this database name and
		/// provider, or null when the query returns none.
		/// </summary>
		private async Task<TransformerInfo> QueryTransformerByDatabaseNameAsync(string databaseName, InformationProviderType provider, CancellationToken cancellationToken)
		{
			var response = await _serviceManager.RunQueryAsync<TransformerInfo>(new TransformerInfoQuery()
			{
				DatabaseName = databaseName,
				InformationProvider = provider,
				TransformerType = TransformerType.OnlineImport,
				Status = BackOfficeEntityStatus.Enabled
			}, cancellationToken);

			if (response.Any()) return response.First();

			return null;
		}

		/// <summary>
		/// Returns every enabled online-import transformer info for one provider, without removing
		/// repeated ids.
		/// </summary>
		private async Task<IEnumerable<TransformerInfo>> QueryTransformerByProvider(InformationProviderType provider, CancellationToken cancellationToken)
		{
			return await _serviceManager.RunQueryAsync<TransformerInfo>(new TransformerInfoQuery()
			{
				InformationProvider = provider,
				TransformerType = TransformerType.OnlineImport,
				Status = BackOfficeEntityStatus.Enabled
			}, cancellationToken);
		}

		/// <summary>
		/// Name, culture, area and provider are optional filters passed straight into the query.
		/// Type and enabled status are always set.
		/// </summary>
		private async Task<IEnumerable<TransformerInfo>> QueryTransfromersAsync(TransformerType transformerType, CancellationToken cancellationToken, string name = null, string culture = null, ConcentrationArea concentrationArea = ConcentrationArea.None, InformationProviderType provider = InformationProviderType.None)
		{
			var result = await _serviceManager.RunQueryAsync<TransformerInfo>(new TransformerInfoQuery()
			{
				Name = name,
				Culture = culture,
				ConcentrationArea = concentrationArea,
				InformationProvider = provider,
				TransformerType = transformerType,
				Status = BackOfficeEntityStatus.Enabled
			}, cancellationToken);

			// Keeps the first result for each Id, in the order each Id first appears. The result
			// is a lazy sequence, so it is evaluated again each time the caller enumerates it.
			return result
				.GroupBy(item => item.Id)
				.Select(group => group.First());
		}

		#endregion Specialized InformationProvider methods

		#endregion Methods
	}
}
