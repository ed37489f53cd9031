/*
 * Builds the transformer lookup query string from the name, culture and concentration-area filters
 * plus the transformer-specific ones. Each set filter is appended as key=value followed by '&',
 * and the trailing separator is trimmed. The transformer type comes last: a nonzero value becomes
 * one parameter per flag it contains, while zero is still sent explicitly.
 */
using System;
using System.Text;

namespace ZenlaNia.Citavi.BackOffice
{
    public class TransformerInfoQuery : CitaviResourceInfoQuery
    {
        /// <summary>
        /// Null omits the Access parameter; any value, including the zero member, is sent.
        /// </summary>
        public TransformerAccess? Access { get; set; }

        public string DatabaseName { get; set; }

        public InformationProviderType InformationProvider { get; set; }

        public bool? SupportIsbnRequest { get; set; }

        public bool? SupportLocationRequest { get; set; }

        public BackOfficeEntityStatus? Status { get; set; }

        public TransformerType TransformerType { get; set; }

        /// <summary>
        /// Unset filters are omitted; name filters are escaped, other values are appended unescaped,
        /// and enums are sent as their integer values.
        /// </summary>
        internal override string BuildQueryString()
        {
            var queryStringBuilder = new StringBuilder();

            // A zero enum value counts as unset here and for the provider, unlike Access and
            // Status.
            if ((int)ConcentrationArea != 0)
            {
                queryStringBuilder.AppendFormat( "concentrationArea={0}&", ( (int)ConcentrationArea ).ToString() );
            }

            if (!string.IsNullOrWhiteSpace( Name ))
            {
                queryStringBuilder.AppendFormat( "name={0}&", Uri.EscapeDataString( Name ) );
            }

            if (!string.IsNullOrWhiteSpace( Culture ))
            {
                queryStringBuilder.AppendFormat( "culture={0}&", Culture );
            }

            if ((int)InformationProvider != 0)
            {
                queryStringBuilder.AppendFormat( "provider={0}&", ( (int)InformationProvider ).ToString() );
            }

            // Only true is sent, formatted as "True"; false and null both omit the parameter.
            if (SupportIsbnRequest.GetValueOrDefault())
            {
                queryStringBuilder.AppendFormat( "supportIsbnRequest={0}&", SupportIsbnRequest );
            }

            if (SupportLocationRequest.GetValueOrDefault())
            {
                queryStringBuilder.AppendFormat( "supportLocationRequest={0}&", SupportLocationRequest );
            }

            if (Access.HasValue)
            {
                queryStringBuilder.AppendFormat( "Access={0}&", ( (int)Access.Value ).ToString() );
            }

            if (Status.HasValue)
            {
                queryStringBuilder.AppendFormat( "Status={0}&", ( (int)Status.Value ).ToString() );
            }

            if (!string.IsNullOrWhiteSpace( DatabaseName ))
            {
                queryStringBuilder.AppendFormat( "databaseName={0}&", Uri.EscapeDataString( DatabaseName ) );
            }

            if ((int)TransformerType != 0)
            {
                // Every nonzero member whose bits are all set in TransformerType gets its own
                // parameter, including any combined member it covers; bits 1 and 4 set yield
                // transformerType=1&transformerType=4 when both are members.
                foreach (TransformerType transformerType in Enum.GetValues( typeof( TransformerType ) ))
                {
                    if ((int)transformerType != 0)
                    {
                        if (TransformerType.HasFlag( transformerType ))
                        {
                            queryStringBuilder.AppendFormat( "transformerType={0}&", ( (int)transformerType ).ToString() );
                        }
                    }
                }

                // Returning here keeps the zero case below from also being appended.
                return queryStringBuilder.ToString().TrimEnd( '&' );
            }

            // Reached only for a zero TransformerType, so transformerType=0 is always present; it
            // has no trailing '&', so no trimming is needed.
            queryStringBuilder.AppendFormat( "transformerType={0}", ( (int)TransformerType ).ToString() );

            return queryStringBuilder.ToString();
        }
    }
}
