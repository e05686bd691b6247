using System;
using System.Globalization;
using Humanizer;
using Xamarin.Forms;

namespace ObraLix.Converters
{
    /// <summary>
    /// A date as relative text to the app's clock, e.g. "2 hours ago". Anything that is not a
    /// DateTime gives an empty string.
    /// </summary>
    public class HumanizerConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is DateTime date)
            {
                return date.Humanize(false, Helpers.TimeProvider.Current.Now);
            }

            return string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
