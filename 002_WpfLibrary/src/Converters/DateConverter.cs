using System;
using System.Globalization;
using System.Windows.Data;

namespace WpfLibrary.Converters
{
    /// <summary>
    /// Shows a date as "yyyy/MM/dd HH:mm", the format of the status bar; an unset date shows
    /// nothing.
    /// </summary>
    public class DateConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is DateTime && (DateTime)value != DateTime.MinValue)
            {
                return ((DateTime)value).ToString("yyyy/MM/dd HH:mm");
            }
            return string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
