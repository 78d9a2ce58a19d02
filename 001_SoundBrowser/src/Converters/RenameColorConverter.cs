using System;
using System.Globalization;
using System.IO;
using System.Windows.Data;
using System.Windows.Media;
using SoundBrowser.CustomControls;
using WpfLibrary.Converters;
using WpfLibrary.Models;

namespace SoundBrowser.Converters
{
	// 値 : RenameModel ("Model")
	// 返り値 : 文字色。リネーム済みの行は赤、それ以外はファイル一覧と同じ属性の色
	public class RenameColorConverter : IValueConverter
	{
		public static SolidColorBrush EditedBrush = new SolidColorBrush(Colors.Red);

		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			RenameListView.RenameModel model = value as RenameListView.RenameModel;
			if (model == null) {
				return FileColorConverter.FileColor.NormalBrush;
			}
			if (model.IsEdited) {
				return EditedBrush;
			}
			if ((model.Attributes & FileAttributes.System) == FileAttributes.System) {
				return FileColorConverter.FileColor.SystemBrush;
			} else if ((model.Attributes & FileAttributes.Hidden) == FileAttributes.Hidden) {
				return FileColorConverter.FileColor.HiddenBrush;
			} else if (model.IsDirectory) {
				return FileColorConverter.FileColor.DirectoryBrush;
			}
			return FileColorConverter.FileColor.NormalBrush;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
