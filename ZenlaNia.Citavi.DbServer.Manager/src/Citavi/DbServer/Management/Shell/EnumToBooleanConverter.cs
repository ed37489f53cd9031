using System;
using System.Globalization;
using System.Windows.Data;

namespace ZenlaNia.Citavi.DbServer.Management.Shell
{
    /// <summary>
    /// Checks a radio button when the bound enum value has the name given as parameter; checking it
    /// sets that value.
    /// </summary>
    public class EnumToBooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value != null && parameter is string name && value.ToString().Equals(name, StringComparison.OrdinalIgnoreCase);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is bool isChecked && isChecked && parameter is string name ? Enum.Parse(targetType, name, true) : Binding.DoNothing;
        }
    }
}
