using System;
using System.Globalization;
using Xamarin.Forms;

namespace ObraLix.Converters
{
    /// <summary>
    /// The OK colour for an online device, the error colour for an offline one.
    /// </summary>
    public class IsOnlineToColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is bool isOnline && isOnline
                ? (Color)Application.Current.Resources["DevicesOkColor"]
                : (Color)Application.Current.Resources["DevicesErrorColor"];
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
