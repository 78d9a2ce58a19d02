/*
 * Two one-way WPF converters size the parts of a link row from LinkListView.LinkFileDataModel
 * values: one picks the icon size from the row type, the other turns a row width into a separator
 * length; ConvertBack is not supported.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using SoundBrowser.CustomControls;

namespace SoundBrowser.Converters
{
	// 値 : LinkTypes
	// 返り値 : アイコンの幅・高さ。区切り線の行はアイコンを出さない
	public class LinkIconSizeConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			if ((LinkListView.LinkFileDataModel.LinkTypes)value == LinkListView.LinkFileDataModel.LinkTypes.Border) {
				return 0.0;
			}
			return 16.0;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}

	// 値 : 行の幅 (LinkFileDataModel.Width、区切り線の行はリストの幅、それ以外は 0)
	// 返り値 : 区切り線の幅。行の余白とスクロールバーの分を除く
	public class LinkSeparatorWidthConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// A width of 300 gives 276; any width of 24 or less gives 0 rather than a negative
			// length.
			return Math.Max(0.0, (double)value - 24.0);
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
