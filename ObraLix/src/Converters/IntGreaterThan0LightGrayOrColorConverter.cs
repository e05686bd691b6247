using System;
using System.Globalization;
using Xamarin.Forms;

namespace ObraLix.Converters
{
    /// <summary>
    /// A count above zero shows the Color given as parameter; zero or less shows LightGrayColor.
    /// </summary>
    public class IntGreaterThan0LightGrayOrColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is int count && count > 0)
            {
                return (Color)parameter;
            }

            return (Color)Application.Current.Resources["LightGrayColor"];
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
