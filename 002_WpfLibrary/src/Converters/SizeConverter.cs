using System;
using System.Globalization;
using System.Windows.Data;
using WpfLibrary.Components;

namespace WpfLibrary.Converters
{
    /// <summary>
    /// Shows a file size in bytes as KB, MB or GB text.
    /// </summary>
    public class SizeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is long)
            {
                return Utility.GetSizeString((long)value, false);
            }
            return string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
