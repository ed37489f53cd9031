/*
 * Builds the OpenUrl lookup query string from the optional name and culture filters. Only the name
 * is URL-escaped.
 */
using System.Text;

namespace ZenlaNia.Citavi.BackOffice
{
    public class OpenUrlInfoQuery : CitaviResourceInfoQuery
    {
        internal override string BuildQueryString()
        {
            var queryStringBuilder = new StringBuilder();

            if (!string.IsNullOrWhiteSpace( Name ))
            {
                queryStringBuilder.AppendFormat( "name={0}&", System.Uri.EscapeDataString( Name ) );
            }

            if (!string.IsNullOrWhiteSpace( Culture ))
            {
                queryStringBuilder.AppendFormat( "culture={0}&", Culture );
            }
            // Trimming the last separator gives an empty string when neither filter is set; Name
            // "a b" with Culture "de" gives "name=a%20b&culture=de".
            return queryStringBuilder.ToString().TrimEnd( '&' );
        }
    }
}
