/*
 * Reads an attachment file name from a response: a FileName header wins and is URL-decoded, else
 * the Content-Disposition filename is used; surrounding whitespace and double quotes are removed.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Web;
using ZenlaNia.ApplicationInsights;

namespace ZenlaNia.Citavi;

public static class HttpHelper
{
	#region Methods

	public static string GetFileNameHeaderValue(this HttpResponseMessage response)
	{
		if (response == null)
			return null;
		string result;
		if (!response.Headers.Contains("FileName"))
		{
			try
			{
				result = response.Content.Headers.ContentDisposition.FileName;
			}
			catch (Exception e)
			{
				// Failures such as a missing Content-Disposition are tracked and swallowed, giving
				// null.
				e.TrackException(SeverityLevel.Error, ExceptionFlow.Eat);
				return null;
			}
		}
		else
		{
			result = HttpUtility.UrlDecode(response.Headers.GetValues("FileName").First());
		}

		if (!string.IsNullOrEmpty(result))
		{
			result = result.Trim().Trim('"');
		}

		return result;
	}

	#endregion Methods
}
