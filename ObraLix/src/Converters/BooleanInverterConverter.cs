/*
 * Negates a bound boolean in one direction only. A null or non-bool value throws at the cast.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace ObraLix.Converters
{
    public class BooleanInverterConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return !(bool)value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
