/*
 * Multi-value converter that is true when any bound non-null boolean equals the boolean given as
 * parameter; converting back is not supported.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace ZenlaNia.Citavi.DbServer.Setup
{
    public class MultiBoolToBooleanConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                // The result is false for an unparsable parameter, for all-null values, or for any
                // exception, such as a non-boolean value failing the cast; e.g. values false and
                // null with parameter "False" give true.
                if (!bool.TryParse(parameter.ToString(), out bool expectedValue))
                    return false;

                var items = values.Cast<bool?>().Where(b => b != null).ToList();

                if (!items.Any())
                    return false;

                return items.Any(b => b.Value == expectedValue);
            }
            catch (Exception)
            {

                return false;
            }
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
