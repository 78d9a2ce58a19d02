using System;
using System.Globalization;
using System.Windows.Data;
using WpfLibrary.Models;

namespace WpfLibrary.Converters
{
    /// <summary>
    /// Gives a file row its shell icon. The shell info is fetched on first display and kept on the
    /// model.
    /// </summary>
    public class IconConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            FileDataModel model = value as FileDataModel;
            if (model == null)
            {
                return null;
            }
            if (!model.HasShellInfo)
            {
                model.GetShellInfo();
            }
            return model.Icon;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
