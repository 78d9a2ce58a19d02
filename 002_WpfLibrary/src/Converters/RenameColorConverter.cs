/*
 * Picks a rename row's brush. An edited RenameModel gets the red EditedBrush. A FileDataModel gets
 * the system, hidden or directory brush from FileColor, checked in that order. Everything else
 * gets the normal brush.
 */
using System;
using System.Globalization;
using System.IO;
using System.Windows.Data;
using System.Windows.Media;
using WpfLibrary.CustomControls;
using WpfLibrary.Models;
using FileColor = WpfLibrary.Converters.FileColorConverter.FileColor;

namespace WpfLibrary.Converters
{
    /// <summary>
    /// Colours a rename row: a renamed row stands out, the others take the file colours.
    /// </summary>
    public class RenameColorConverter : IValueConverter
    {
        public static SolidColorBrush EditedBrush = new SolidColorBrush(Colors.Red);

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            RenameListView.RenameModel rename = value as RenameListView.RenameModel;
            // An unedited rename row falls through to the attribute checks, which apply only if
            // the value is also a FileDataModel.
            if (rename != null && rename.IsEdited)
            {
                return EditedBrush;
            }

            FileDataModel model = value as FileDataModel;
            if (model != null)
            {
                // Order sets priority: a file that is both System and Hidden gets SystemBrush, and
                // a hidden directory gets HiddenBrush rather than DirectoryBrush.
                if ((model.Attributes & FileAttributes.System) == FileAttributes.System) return FileColor.SystemBrush;
                if ((model.Attributes & FileAttributes.Hidden) == FileAttributes.Hidden) return FileColor.HiddenBrush;
                if (model.IsDirectory) return FileColor.DirectoryBrush;
            }
            // Also reached for null and for values of any other type.
            return FileColor.NormalBrush;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
