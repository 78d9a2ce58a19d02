/*
 * Turns an edited flag into a marker for one-way binding: true gives "*" and false gives an empty
 * string; the value must be a boxed bool.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace WpfLibrary.Converters
{
    public class IsEditedConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if ((bool)value)
            {
                return "*";
            }
            else
            {
                return string.Empty;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
