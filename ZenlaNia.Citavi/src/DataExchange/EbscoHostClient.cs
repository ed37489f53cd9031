/*
 * Finds a direct PDF link for an EBSCOhost or EBSCO link-resolver URL. The accession number and
 * database are read from the URL's query. If either is missing, they are read from the response
 * URI of a request to that URL. The database name selects the first enabled EBSCO online-import
 * transformer from the back-office service. An import that searches all fields for "AN=" plus the
 * number must report 1, and that record's electronic locations are then scanned for a
 * content.ebscohost.com link. Each step that finds nothing returns null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using ZenlaNia.Citavi.BackOffice;

namespace ZenlaNia.Citavi.DataExchange
{
	public class EbscoHostClient
	{
		public static bool IsEbscoHostUrl(string url)
		{
			// A case-insensitive substring test, so the host text can appear anywhere in the URL,
			// including its query.
			return url.ToLowerInvariant().Contains("ebscohost.com");
		}

		public static bool IsEbscoHostOrEbscoOpenUrlResolver(string url)
		{
			return url.ToLowerInvariant().Contains("ebscohost.com") || url.ToLowerInvariant().Contains("linksource.ebsco.com");
		}

		public async Task<string> GetPdfLinkAsync(string ebscoHostUrl, ITransformerRepository transformerRepository, CancellationToken cancellationToken)
		{
			if (!IsEbscoHostOrEbscoOpenUrlResolver(ebscoHostUrl))
			{
				return null;
			}

			// The parameter must follow an "&", so "?AN=" at the start of the query is not
			// matched. The lazy group stops at the next "&" or at the end. For example,
			// "...&db=a9h&AN=12345" gives AN "12345" and db "a9h".
			string accessionNumber = Regex.Match(ebscoHostUrl, "&AN=(?<AN>.+?)(&|$)", RegexOptions.Multiline).Groups["AN"].Value;
			string database = Regex.Match(ebscoHostUrl, "&db=(?<DB>.+?)(&|$)", RegexOptions.Multiline).Groups["DB"].Value;

			if (string.IsNullOrEmpty(accessionNumber) || string.IsNullOrEmpty(database))
			{
				string uriString;
				using (WebResponse webResponse = HttpWebRequestEx.Create(ebscoHostUrl, false).GetResponse())
				{
					uriString = webResponse.ResponseUri.ToString();
				}
				accessionNumber = Regex.Match(uriString, "&AN=(?<AN>.+?)(&|$)", RegexOptions.Multiline).Groups["AN"].Value;
				database = Regex.Match(uriString, "&db=(?<DB>.+?)(&|$)", RegexOptions.Multiline).Groups["DB"].Value;
			}

			if (string.IsNullOrEmpty(accessionNumber))
			{
				return null;
			}
			if (string.IsNullOrEmpty(database))
			{
				return null;
			}
			// The query is limited to enabled online-import transformers of the EBSCO provider for
			// this database. When several match, only the first is used.
			IEnumerable<TransformerInfo> transformerInfos = await new ServiceManager(ControllerType.Transformer).RunQueryAsync<TransformerInfo>(new TransformerInfoQuery
			{
				DatabaseName = database,
				InformationProvider = InformationProviderType.EBSCO,
				TransformerType = TransformerType.OnlineImport,
				Status = BackOfficeEntityStatus.Enabled
			}, cancellationToken);
			string transformerId = transformerInfos.FirstOrDefault()?.Id;
			if (string.IsNullOrEmpty(transformerId) || string.IsNullOrEmpty(accessionNumber))
			{
				return null;
			}
			Transformer transformer = await transformerRepository.GetByIdAsync(Guid.Parse(transformerId), CancellationToken.None);
			OnlineImportDataExchangeProperty property = new OnlineImportDataExchangeProperty();
			property.Transformer = transformer;
			// The accession number is sent as an any-field search term, so the import fetches the
			// record by that number.
			property.SearchTerms.Add(new SearchTerm
			{
				SearchAttributeType = SearchAttributeType.AnyField,
				Text = "AN=" + accessionNumber
			});
			IFetcher fetcher = new FetcherFactory().Create(transformer, property);
			using (Importer importer = new Importer(fetcher, (Project)null))
			{
				if (await importer.StartAsync(cancellationToken) != 1)
				{
					return null;
				}
				// Only the electronic location values of the record at index 0 are checked, and
				// the first one that points to content.ebscohost.com is returned.
				foreach (string item in await importer.GetImportFieldValueAsync(ImportFieldType.LocationElectronic, 0, cancellationToken))
				{
					if (item.Contains("content.ebscohost.com"))
					{
						return item;
					}
				}
			}
			return null;
		}
	}
}
