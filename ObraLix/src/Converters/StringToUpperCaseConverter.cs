using System;
using System.Globalization;
using Xamarin.Forms;

namespace ObraLix.Converters
{
    /// <summary>
    /// The text in upper case, in the binding's culture. Null stays null.
    /// </summary>
    public class StringToUpperCaseConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value?.ToString().ToUpper(culture ?? CultureInfo.CurrentCulture);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
