using System;
using System.Globalization;
using Xamarin.Forms;

namespace ObraLix.Converters
{
    /// <summary>
    /// The filter icon's colour: the warning colour while a filter is applied, AlmostWhiteColor
    /// otherwise.
    /// </summary>
    public class IsFilteredToColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is bool isFiltered && isFiltered
                ? (Color)Application.Current.Resources["DevicesWarningColor"]
                : (Color)Application.Current.Resources["AlmostWhiteColor"];
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
