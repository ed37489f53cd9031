using System;
using System.Runtime.Serialization.Json;
using System.Text;

namespace ZenlaNia.Citavi.BackOffice
{
	public class BookstoreInfoQuery : CitaviResourceInfoQuery
	{
		#region Methods

		/// <summary>
		/// Only parameters that are set are added. Unknown area and blank name or culture are
		/// skipped, and the trailing '&amp;' is trimmed. Only the name is URL-encoded.
		/// </summary>
		internal override string BuildQueryString()
		{
			StringBuilder sb = new StringBuilder();
			// Add concentration area
			if (this.ConcentrationArea != ConcentrationArea.None)
				sb.AppendFormat("concentrationArea={0}&", ((int)this.ConcentrationArea).ToString());
			// Add name
			if (!string.IsNullOrWhiteSpace(this.Name))
				sb.AppendFormat("name={0}&", Uri.EscapeDataString(this.Name));
			// Add culture
			if (!string.IsNullOrWhiteSpace(this.Culture))
				sb.AppendFormat("culture={0}&", this.Culture);
			// Return string
			return sb.ToString().TrimEnd('&');
		}

		#endregion
	}
}
