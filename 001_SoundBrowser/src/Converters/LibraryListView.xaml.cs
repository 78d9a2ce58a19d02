/*
 * A one-way binding converter that shows a lock image for true and nothing for false. The shared
 * image is loaded by MainWindow when it starts, and converting back is not supported.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media.Imaging;
using System.Globalization;

namespace SoundBrowser.Converters
{
    public class LibraryListViewLockConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value must be a boxed bool; any other type makes this cast throw.
            if ((bool)value)
            {
                return LockImage;
            }
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        static public BitmapImage LockImage = new BitmapImage();
    }
}
