/*
 * Recognizes HAL archive URLs and derives the PDF link by making sure the URL ends in "/document".
 * GetAsync returns that link for the first matching electronic location of a reference, wrapped in
 * a completed task. When no location matches, it returns a null result.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using ZenlaNia.Citavi.BackOffice;

namespace ZenlaNia.Citavi.DataExchange
{
	public class HALRepo : IFullTextRepository
	{
		public static bool Matches(string url)
		{
			if (string.IsNullOrEmpty(url))
			{
				return false;
			}
			return url.ToLowerInvariant().Contains("archives-ouvertes.fr/");
		}

		public static string GetPdfLink(string url)
		{
			if (!Matches(url))
			{
				return null;
			}
			// For example, ".../hal-01/document" is returned unchanged and ".../hal-01" becomes
			// ".../hal-01/document". A trailing slash gives ".../hal-01//document".
			if (url.EndsWith("/document"))
			{
				return url;
			}
			return url + "/document";
		}

		public string Name => "HAL";

		public int MaxDegreeOfParallelism => -1;

		public bool IgnoreOpenAccessResults => false;

		public void BeforeLookupStarts()
		{
		}

		public Task<OpenUrlResolveResultInfo> GetAsync(Reference reference, OpenUrlFullTextHelper helper, bool downloadPdf, CancellationToken token, IProgress<PercentageAndTextProgressInfo> progress)
		{
			foreach (Location location in reference.Locations)
			{
				if (location.LocationType == LocationType.ElectronicAddress && location.Address != null)
				{
					string originalString = location.Address.OriginalString;
					if (Matches(originalString))
					{
						string pdfLink = GetPdfLink(originalString);
						if (!string.IsNullOrEmpty(pdfLink))
						{
							return Task.FromResult(new OpenUrlResolveResultInfo
							{
								URL = pdfLink,
								Source = FullTextProvider.HAL,
								IsDirectPDFLink = true
							});
						}
					}
				}
			}
			return Task.FromResult((OpenUrlResolveResultInfo)null);
		}
	}
}
