/*
 * Reads one keyword's value out of a SQL Server connection string for display in a WPF binding,
 * with the converter parameter naming the keyword. Any input it cannot use, and any parsing or
 * lookup failure, returns the original value unchanged, so the bound text falls back to the whole
 * string.
 */
using System;
using System.Data.Common;
using System.Globalization;
using System.Windows.Data;
using Microsoft.Data.SqlClient;
using ZenlaNia.ApplicationInsights;

namespace ZenlaNia.Citavi.DbServer.Management.Shell
{
    public class ConnectionStringToStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (parameter is not string property) {
                return value;
            }

            if (value is not string connectionString) {
                return value;
            }
            
            if (string.IsNullOrEmpty(property)) {
                return value;
            }

            if (string.IsNullOrEmpty(connectionString)) {
                return value;
            }

            try
            {
                // The spaceless forms "DataSource" and "InitialCatalog" are rewritten to the
                // spaced keywords before the lookup, so XAML can pass either spelling in any
                // letter case.
                if (property.Equals("DataSource", StringComparison.OrdinalIgnoreCase))
                {
                    property = "Data Source";
                }
                
                if (property.Equals("InitialCatalog", StringComparison.OrdinalIgnoreCase))
                {
                    property = "Initial Catalog";
                }

                var builder = new SqlConnectionStringBuilder(connectionString);
                // For example, parameter "DataSource" with "Data Source=srv;Initial Catalog=db"
                // returns "srv". A malformed string or an unknown keyword throws here and ends up
                // in the catch.
                return builder[property];
            }
            catch (Exception ex)
            {
                Telemetry.TrackException(ex);
                return value;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
