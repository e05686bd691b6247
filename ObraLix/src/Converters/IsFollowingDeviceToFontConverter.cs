using System;
using System.Globalization;
using ObraLix.Resources;
using Xamarin.Forms;

namespace ObraLix.Converters
{
    /// <summary>
    /// The full star while the device is followed, the empty star otherwise.
    /// </summary>
    public class IsFollowingDeviceToFontConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is bool isFollowing && isFollowing ? IconsStrings.FAVORITE : IconsStrings.UNFAVORITE;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
