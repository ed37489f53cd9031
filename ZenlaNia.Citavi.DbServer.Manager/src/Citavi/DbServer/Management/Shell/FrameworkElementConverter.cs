using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace ZenlaNia.Citavi.DbServer.Management.Shell
{
    /// <summary>
    /// Shows any bound value as an element: an element stays as it is, any other value is put into a
    /// ContentControl (its data template decides the look). Back, the ContentControl gives its content.
    /// </summary>
    public class FrameworkElementConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null || value is FrameworkElement)
                return value;
            return new ContentControl { Content = value };
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is ContentControl contentControl ? contentControl.Content : value;
        }
    }
}
