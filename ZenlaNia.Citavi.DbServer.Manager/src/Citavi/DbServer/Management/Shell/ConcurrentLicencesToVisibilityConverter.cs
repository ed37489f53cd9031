using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using ZenlaNia.Citavi.Licensing;

namespace ZenlaNia.Citavi.DbServer.Management.Shell
{
    /// <summary>
    /// Shows an element (the licence settings button) only while the database has a licence for
    /// concurrent users.
    /// </summary>
    public class ConcurrentLicencesToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is IEnumerable<DbServerLicense> licenses && licenses.Any(license => license.ConcurrentCount > 0) ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }
}
