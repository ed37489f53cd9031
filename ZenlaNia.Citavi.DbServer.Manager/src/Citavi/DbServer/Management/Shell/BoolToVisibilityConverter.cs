using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace ZenlaNia.Citavi.DbServer.Management.Shell
{
    /// <summary>
    /// Shows an element for true and collapses it for false; with Invert the other way round.
    /// </summary>
    public class BoolToVisibilityConverter : IValueConverter
    {
        public bool Invert { get; set; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return (value is bool flag && flag) != Invert ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return (value is Visibility visibility && visibility == Visibility.Visible) != Invert;
        }
    }
}
