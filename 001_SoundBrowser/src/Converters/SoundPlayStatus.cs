/*
 * Supplies shared text-colour brushes and a one-way WPF converter that turns a sound's play status
 * into one of three shared bitmap icons. The converter keeps no state of its own; it returns
 * whichever static image field matches the status, so every binding that uses it shows the same
 * image objects.
 */
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace SoundBrowser.Converters
{
	// 表示用の色
	public static class PlayColor
	{
		public static SolidColorBrush NormalBrush = new SolidColorBrush(Colors.Black);
		public static SolidColorBrush TitleBrush = new SolidColorBrush(Colors.Blue);
		public static SolidColorBrush TagBrush = new SolidColorBrush(Colors.Teal);
		public static SolidColorBrush PlayBrush = new SolidColorBrush(Colors.Red);
		public static SolidColorBrush InvalidBrush = new SolidColorBrush(Colors.LightGray);
	}

	// 値 : PlayStatus
	// 返り値 : アイコン
	public class PlayIconConverter : IValueConverter
	{
		#region common

		/// <summary>
		/// These images are static and shared by every converter instance, so assigning a source to
		/// one changes the icon in every bound row; here they are created without a source.
		/// </summary>
		public static BitmapImage PlayingImage = new BitmapImage();
		public static BitmapImage PlayedImage = new BitmapImage();
		public static BitmapImage InvalidImage = new BitmapImage();

		public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// Unboxing throws if the bound value is null or is not a PlayStatus.
			WpfLibrary.Models.SoundFileDataModel.PlayStatus status = (WpfLibrary.Models.SoundFileDataModel.PlayStatus)value;
			switch (status)
			{
				case WpfLibrary.Models.SoundFileDataModel.PlayStatus.PLAYING:
					return PlayingImage;
				case WpfLibrary.Models.SoundFileDataModel.PlayStatus.PLAYED:
					return PlayedImage;
				case WpfLibrary.Models.SoundFileDataModel.PlayStatus.INVALID:
					return InvalidImage;
			}
			// Any status other than the three handled above yields null, which leaves the bound
			// image empty.
			return null;
		}

		public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// Only one-way bindings are supported; a two-way binding would throw here.
			throw new System.NotSupportedException();
		}

		#endregion
	}
}
