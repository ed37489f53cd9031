/*
 * Looks up the DOI of an IEEE Xplore document by fetching its page and taking the first quoted
 * "doi" value that starts with "10". An exception is sent to telemetry and gives null, and a page
 * with no match gives an empty string.
 */
using ZenlaNia.ApplicationInsights;
using System;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace ZenlaNia.Citavi.DataExchange
{
	public class IEEEClient
	{
		public static async Task<string> GetDoi(string ieeeId)
		{
			try
			{
				using HttpClient httpClient = new HttpClient();
				HttpResponseMessage response = await httpClient.GetAsync("https://ieeexplore.ieee.org/document/" + ieeeId);
				string text = await response.Content.ReadAsStringAsync();
				Match match = Regex.Match(text, "\"doi\":\"(10.+?)\"");
				return match.Groups[1].Value;
			}
			catch (Exception ex)
			{
				Telemetry.TrackException(ex, SeverityLevel.Warning);
			}
			return null;
		}
	}
}
