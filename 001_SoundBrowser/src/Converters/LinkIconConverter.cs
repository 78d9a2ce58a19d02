/*
 * Chooses the icon image shown for an entry of a link list in a one-way WPF binding: playlist
 * entries get the shared playlist image, and other entries get their own icon, whose shell
 * information is fetched on first use.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media.Imaging;
using static SoundBrowser.CustomControls.LinkListView;

namespace SoundBrowser.Converters
{
    public class LinkIconConverter : IValueConverter
    {
        public static BitmapImage PlaylistImage { get { return ViewModels.PlaylistManager.PlaylistImage; } }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The cast needs a LinkFileDataModel; any other non-null value throws
            // InvalidCastException.
            LinkFileDataModel model = (LinkFileDataModel)value;

            if (model.Playlist != null)
            {
                return PlaylistImage;
            }
            else 
            {
                if (!model.HasShellInfo)
                {
                    model.GetShellInfo();
                }
                return model.Icon;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
