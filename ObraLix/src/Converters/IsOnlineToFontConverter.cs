using System;
using System.Globalization;
using ObraLix.Resources;
using Xamarin.Forms;

namespace ObraLix.Converters
{
    /// <summary>
    /// Thumbs up for an online device, thumbs down for an offline one.
    /// </summary>
    public class IsOnlineToFontConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is bool isOnline && isOnline ? IconsStrings.ONLINE : IconsStrings.OFFLINE;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
