/*
 * Three one-way WPF converters turn a row's SoundFileDataModel.PlayStatus into a text brush, each
 * passing its own PlayColor column brush to the shared SoundFileColor.GetBrush, and a fourth
 * formats a seconds value through WpfLibrary's GetTimeString. Every ConvertBack throws
 * NotSupportedException, so these suit one-way bindings only.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;
using WpfLibrary.Models;

namespace SoundBrowser.Converters
{
	// 値 : PlayStatus
	// 返り値 : 文字色。再生中の行は PlayBrush、ファイルの無い行は InvalidBrush、それ以外は列ごとの色
	// (タイトル列 TitleBrush、タグ列 TagBrush、その他の列 NormalBrush)
	public class SoundFileColorTitleConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return SoundFileColor.GetBrush(value, PlayColor.TitleBrush);
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}

	public class SoundFileColorTagConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return SoundFileColor.GetBrush(value, PlayColor.TagBrush);
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}

	public class SoundFileColorNormalConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return SoundFileColor.GetBrush(value, PlayColor.NormalBrush);
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}

	internal static class SoundFileColor
	{
		/// <summary>
		/// Status takes priority over column: PLAYING and INVALID return fixed brushes in every
		/// column, and any other status falls through to columnBrush. A value that is not a boxed
		/// PlayStatus, such as null, throws at the cast instead of picking a color.
		/// </summary>
		public static Brush GetBrush(object value, Brush columnBrush)
		{
			switch ((SoundFileDataModel.PlayStatus)value) {
				case SoundFileDataModel.PlayStatus.PLAYING:
					return PlayColor.PlayBrush;
				case SoundFileDataModel.PlayStatus.INVALID:
					return PlayColor.InvalidBrush;
			}
			return columnBrush;
		}
	}

	// 値 : 秒数 (double)
	// 返り値 : 表示用の時間文字列
	public class TimeConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// The value must be a boxed double; an int or null throws at the cast rather than
			// being converted.
			return WpfLibrary.Components.Utility.GetTimeString((double)value, false);
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
