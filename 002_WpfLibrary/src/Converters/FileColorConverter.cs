/*
 * Picks a brush for a bound file item from its attributes and extension, in a fixed priority
 * order: system, hidden and directory come first, then the three extension lists in order, with
 * black as the fallback. The brushes and extension lists are static, so every binding that uses
 * this converter shares them, and a change to a list affects later conversions.
 */
using System.Windows.Data;
using System;
using System.Windows.Media;
using WpfLibrary.Models;
using System.Collections.Generic;
using System.IO;

namespace WpfLibrary.Converters {
    public class FileColorConverter : IValueConverter {

        public static class FileColor {
            public static SolidColorBrush NormalBrush = new SolidColorBrush(Colors.Black);
            public static SolidColorBrush SystemBrush = new SolidColorBrush(Colors.Purple);
            public static SolidColorBrush HiddenBrush = new SolidColorBrush(Colors.LightGray);
            public static SolidColorBrush DirectoryBrush = new SolidColorBrush(Colors.Green);
            public static SolidColorBrush Exe1Brush = new SolidColorBrush(Colors.Red);
            public static SolidColorBrush Exe2Brush = new SolidColorBrush(Colors.Blue);
            public static SolidColorBrush Exe3Brush = new SolidColorBrush(Colors.Maroon);

            /// <summary>
            /// Entries are compared with a lowercased extension that keeps its dot, so they must be
            /// stored the same way, for example ".exe".
            /// </summary>
            public static List<string> Exe1List = new List<string>();
            public static List<string> Exe2List = new List<string>();
            public static List<string> Exe3List = new List<string>();
        }


        public Object Convert(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture) {
            // The exact runtime type must be FileDataModel, so any other type, including a
            // subclass, gets NormalBrush.
            if (value.GetType() == typeof(FileDataModel)) {
                FileDataModel fDataModel = value as FileDataModel;

                // The order sets the winner when several match: a hidden system file is purple,
                // and a hidden directory is light gray, not green.
                if ((fDataModel.Attributes & FileAttributes.System) == FileAttributes.System) {
                    return FileColor.SystemBrush;
                }else if ((fDataModel.Attributes & FileAttributes.Hidden) == FileAttributes.Hidden) {
                    return FileColor.HiddenBrush;
                } else if ((fDataModel.Attributes & FileAttributes.Directory) == FileAttributes.Directory) {
                    return FileColor.DirectoryBrush;
                } else if (FileColor.Exe1List.Count != 0 && FileColor.Exe1List.Contains(Path.GetExtension(fDataModel.Filename).ToLower())) {
                    return FileColor.Exe1Brush;
                } else if (FileColor.Exe2List.Count != 0 && FileColor.Exe2List.Contains(Path.GetExtension(fDataModel.Filename).ToLower())) {
                    return FileColor.Exe2Brush;
                } else if (FileColor.Exe3List.Count != 0 && FileColor.Exe3List.Contains(Path.GetExtension(fDataModel.Filename).ToLower())) {
                    return FileColor.Exe3Brush;
                }
            }

            return FileColor.NormalBrush;
        }

        /// <summary>
        /// Only one-way bindings are supported, because a brush cannot be mapped back to a file.
        /// </summary>
        public Object ConvertBack(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture) {
            throw new NotSupportedException();
        }
    }
}
