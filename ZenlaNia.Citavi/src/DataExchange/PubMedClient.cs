/*
 * Looks up PubMed identifiers through NCBI web services. The three converter methods send one
 * identifier (a DOI, a PMC ID or a PMID) to the same ID converter endpoint, differing only in the
 * idtype parameter, and read attributes from the first record element of the XML reply.
 * SearchPubMedId chains two E-utilities calls: a search that yields the first matching PMID, then
 * a MEDLINE text fetch of that PMID from which the title line is taken. Each lookup catches every
 * exception, passes it to Telemetry.TrackException and returns nulls, so callers see any failure
 * only as a null result.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using System.Net;
using System.Threading;
using System.Text.RegularExpressions;
using System.Net.Http;
using System.Threading.Tasks;
using ZenlaNia.ApplicationInsights;

namespace ZenlaNia.Citavi.DataExchange
{
	public static class PubMedClient
	{
		/// <summary>
		/// Kept so that code compiled against this signature still links; calling it can never
		/// yield data.
		/// </summary>
		[Obsolete("The PMC OA Web Service (oa.fcgi) was switched off by NLM on 2026-08-24, together with the /pub/pmc/oa_pdf and /pub/pmc/oa_package FTP trees it pointed at. This method now throws NotSupportedException. Use PmcFullTextClient.DownloadFromOpenAccessDataset instead (CTV-3755). Can be removed once no supported release links macros compiled against this signature.")]
		public static byte[] DownloadPDFFromPubmedCentral(string pmc, CancellationToken token)
		{
			// Checked first so that an already cancelled token surfaces as
			// OperationCanceledException rather than the NotSupportedException below.
			token.ThrowIfCancellationRequested();
			throw new NotSupportedException("PubMedClient.DownloadPDFFromPubmedCentral('" + pmc + "') is no longer supported. NLM switched off the PMC OA Web Service (oa.fcgi) on 2026-08-24 and removed the /pub/pmc/oa_pdf and /pub/pmc/oa_package FTP trees it downloaded from, so this method could only ever return null. Use PmcFullTextClient.DownloadFromOpenAccessDataset(pmcId, token), which retrieves the same PDFs from the PMC Open Access dataset on AWS Open Data over HTTPS. See CTV-3755.");
		}

		/// <summary>
		/// Returns both IDs from one request; pmid is null on any failure, and pmcid may be null
		/// even when pmid is set, since it is read only if the attribute exists.
		/// </summary>
		public static (string pmid, string pmcid) GetPubmedIdFromDOI(string doi)
		{
			try
			{
				// Escaping keeps DOI characters such as '/' and '(' from breaking the query
				// string, e.g. "10.1000/xyz" is sent as "10.1000%2Fxyz"; a null DOI throws here
				// and ends in the catch below.
				var escDoi = Uri.EscapeDataString(doi);

				//tools page: https://www.ncbi.nlm.nih.gov/pmc/tools/id-converter-api/
				var pubmedRequest = WebRequest.Create($"https://pmc.ncbi.nlm.nih.gov/tools/idconv/api/v1/articles/?ids={escDoi}&idtype=doi&tool=Citavi&email=support@vendor.example&format=xml");
				using (var pubmedResponse = pubmedRequest.GetResponse())
				using (var pubmedStream = pubmedResponse.GetResponseStream())
				{
					// This branch only traces and does not return, so control leaves the using
					// blocks and reaches the final (null, null).
					if (pubmedStream is null)
					{
						Telemetry.TrackTrace("GetPubmedIdFromDOI: Response stream was null.", SeverityLevel.Verbose, ("DOI", doi));
					}
					else
					{
						var doc = XDocument.Load(pubmedStream);
						// Only the first record is read, because the request carries exactly one
						// identifier.
						var record = doc.Descendants(XName.Get("record")).FirstOrDefault();
						//if first descendant is not record DOi could not be found
						if (record == null)
						{
							Telemetry.TrackTrace("GetPubmedIdFromDOI failed. XDocument contains no record element.", SeverityLevel.Verbose, ("DOI", doi));
							return (null, null);
						}

						if (record.Attribute(XName.Get("pmid")) == null)
						{
							Telemetry.TrackTrace("GetPubmedIdFromDOI failed. XElement contains no pmid attribute.", SeverityLevel.Verbose, ("DOI", doi));
							return (null, null);
						}

						var pmid = record.Attribute(XName.Get("pmid")).Value;
						// The null-conditional lets articles without a PMC copy still return their
						// PMID.
						var pmcid = record.Attribute(XName.Get("pmcid"))?.Value;

						return (pmid, pmcid);
					}
				}
			}
			catch (Exception e)
			{
				// Network errors, HTTP error statuses and malformed XML all end here and produce
				// (null, null).
				Telemetry.TrackException(e);
			}
			return (null, null);
		}

		/// <summary>
		/// Mirrors GetPubmedIdFromDOI with idtype=pmcid but returns only the PMID, or null.
		/// </summary>
		public static string GetPubmedIdFromPMCId(string pmcid)
		{
			try
			{
				// Sanitize data.
				var escPmc = Uri.EscapeDataString(pmcid);

				var request = WebRequest.Create($"https://pmc.ncbi.nlm.nih.gov/tools/idconv/api/v1/articles/?ids={escPmc}&idtype=pmcid&tool=Citavi&email=support@vendor.example&format=xml");
				using (var response = request.GetResponse())
				using (var responseStream = response.GetResponseStream())
				{
					if (responseStream is null)
					{
						Telemetry.TrackTrace("GetPubmedIdFromPMCId: Response stream was null.", SeverityLevel.Verbose, ("PMCID", pmcid));
						return null;
					}

					var doc  = XDocument.Load(responseStream);
					var record = doc.Descendants(XName.Get("record")).FirstOrDefault();
					if (record == null)
					{// PubMedId could not be retrieved from PMC.
						Telemetry.TrackTrace("GetPubmedIdFromPMCId failed. No record found.", SeverityLevel.Verbose, ("PMCID", pmcid));
						return null;
					}

					if (record.Attribute(XName.Get("pmid")) == null)
					{
						Telemetry.TrackTrace("GetPubmedIdFromPMCId failed. No pmid attribute.", SeverityLevel.Verbose, ("PMCID", pmcid));
						return null;
					}
					
					// Read again rather than cached; the check above guarantees the attribute
					// exists.
					return record.Attribute(XName.Get("pmid")).Value;
				}
			}
			catch (Exception e)
			{
				Telemetry.TrackException(e);
			}
			return null;
		}

		/// <summary>
		/// Reverse of GetPubmedIdFromPMCId; returns the pmcid attribute or null.
		/// </summary>
		public static string GetPMCIdFromPubMedId(string pubmedId)
		{
			try
			{
				// Unlike the other lookups, null or empty input returns before any request is made
				// and without a trace.
				if (string.IsNullOrEmpty(pubmedId))
				{
					return null;
				}

				// Sanitize data.
				var escPmid = Uri.EscapeDataString(pubmedId);

				var request = WebRequest.Create($"https://pmc.ncbi.nlm.nih.gov/tools/idconv/api/v1/articles/?ids={escPmid}&idtype=pmid&tool=Citavi&email=support@vendor.example&format=xml");
				using (var response = request.GetResponse())
				using (var responseStream = response.GetResponseStream())
				{
					if (responseStream is null)
					{
						Telemetry.TrackTrace("GetPMCIdFromPubMedId: Response stream was null.", SeverityLevel.Verbose, ("PMID", pubmedId));
						return null;
					}

					var doc = XDocument.Load(responseStream);
					var record = doc.Descendants(XName.Get("record")).FirstOrDefault();
					if (record == null)
					{// PMCId could not be found
						Telemetry.TrackTrace("GetPMCIdFromPubMedId failed. No record found.", SeverityLevel.Verbose, ("PMID", pubmedId));
						return null;
					}
					if (record.Attribute(XName.Get("pmcid")) == null)
					{
						Telemetry.TrackTrace("GetPMCIdFromPubMedId failed. No pmcid attribute.", SeverityLevel.Verbose, ("PMID", pubmedId));
						return null;
					}

					return record.Attribute(XName.Get("pmcid")).Value;
				}
			}
			catch (Exception e)
			{
				Telemetry.TrackException(e);
			}
			return null;
		}

		/// <summary>
		/// Searches for PubMed ID and Article Title using term in any field of PubMed
		/// </summary>
		/// <param name="term"></param>
		/// <returns>(PubMed ID, Article Title)</returns>
		public static async Task<(string pubMedId, string articleTitle)> SearchPubMedId(string term)
		{
			// The web requests run synchronously on the calling thread; only reading the fetch
			// body is awaited.
			try
			{
				// Sanitize data.
				var escTerm = Uri.EscapeDataString(term);

				string pubMedId;
				//first part: fetch PubMed ID
				using (WebResponse pubMedIdSearchResponse = WebRequest.Create($"https://eutils.ncbi.nlm.nih.gov/entrez/eutils/esearch.fcgi?db=pubmed&term={escTerm}&retmode=xml&tool=Citavi&email=support@vendor.example").GetResponse())
				using (Stream pubMedIdSearchResponseStream = pubMedIdSearchResponse.GetResponseStream())
				{
					if (pubMedIdSearchResponseStream is null)
					{
						Telemetry.TrackTrace("SearchPubMedId: Response stream was null.", SeverityLevel.Verbose, ("Term", term));
						return (null, null);
					}

					var doc = XDocument.Load(pubMedIdSearchResponseStream);
					// esearch lists matches as Id elements; only the first is used, so a broad
					// term returns just its top hit.
					var pubMedIdElement = doc.Descendants("Id").FirstOrDefault();

					if (pubMedIdElement == null)
					{// PubMedId could not be retrieved from search
						Telemetry.TrackTrace("SearchPubMedId: No results found.", SeverityLevel.Verbose, ("Term", term));
						return (null, null);
					}

					// Assigned inside the using block so the search response is disposed before
					// the second request starts.
					pubMedId = pubMedIdElement.Value;
				}

				//second part: fetch MEDLINE record to retrieve Article Title
				var fetchRequest = WebRequest.Create($"https://eutils.ncbi.nlm.nih.gov/entrez/eutils/efetch.fcgi?db=pubmed&id={pubMedId}&rettype=medline&retmode=text&tool=Citavi&email=support@vendor.example");

				using (var fetchResponse = fetchRequest.GetResponse())
				using (var stream = fetchResponse.GetResponseStream())
				{
					if (stream is null)
					{
						Telemetry.TrackTrace("SearchPubMedId: Fetch response stream was null.", SeverityLevel.Verbose, ("PMID", pubMedId));
						return (null, null);
					}

					using (var reader = new StreamReader(stream))
					{
						var content = await reader.ReadToEndAsync();
						// Multiline makes ^ and $ match at each line, so the first line starting
						// with "TI  - " is found; .+ stops at the line end, so only the title's
						// first line is captured.
						var match = Regex.Match(content, @"^TI  - (?<TITLE>.+)$", RegexOptions.Multiline);
						// When nothing matches, Value is an empty string, not null, so the method
						// then returns the PMID with an empty title.
						var articleTitle = match.Groups["TITLE"].Value;

						// A missing title is only traced; the PMID is still returned.
						if (string.IsNullOrEmpty(articleTitle))
						{
							Telemetry.TrackTrace("SearchPubMedId: No title found in MEDLINE.", SeverityLevel.Verbose, ("PMID", pubMedId));
						}

						return (pubMedId, articleTitle);
					}
				}
			}
			catch (Exception e)
			{
				// Any failure in either request discards a PMID already found, returning (null,
				// null).
				Telemetry.TrackException(e);
			}
			return (null, null);
		}
	}
}
