using System;
using System.Configuration;
using System.Drawing;
using System.IO;
using System.Net;
using ZenlaNia.ApplicationInsights;

namespace ZenlaNia.Citavi.DataExchange
{
	/// <summary>
	/// Fetches the cover image of a book by its ISBN from a cover service. The address comes from
	/// the application setting "CoverLookupUrl" ({0} stands for the ISBN); without it the Open
	/// Library cover service is asked. Any failure, or a service without a cover, gives null.
	/// </summary>
	public class CoverLookup
	{
		#region Fields

		const string DefaultUrl = "https://covers.openlibrary.org/b/isbn/{0}-L.jpg?default=false";

		#endregion

		#region Methods

		public Bitmap Run(Isbn isbn)
		{
			var isbnString = ((string)isbn)?.Replace("-", string.Empty).Trim();

			if (string.IsNullOrEmpty(isbnString))
				return null;

			var url = string.Format(ConfigurationManager.AppSettings["CoverLookupUrl"] ?? DefaultUrl, Uri.EscapeDataString(isbnString));

			try
			{
				using (var client = new WebClient())
				{
					var bytes = client.DownloadData(url);

					using (var stream = new MemoryStream(bytes))
					using (var image = Image.FromStream(stream))
						return new Bitmap(image);
				}
			}
			catch (WebException exception)
			{
				Telemetry.TrackException(exception, SeverityLevel.Information, ExceptionFlow.Eat);
			}
			catch (ArgumentException exception)
			{
				Telemetry.TrackException(exception, SeverityLevel.Information, ExceptionFlow.Eat);
			}

			return null;
		}

		#endregion
	}
}
