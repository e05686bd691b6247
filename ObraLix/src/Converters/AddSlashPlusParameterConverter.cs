/*
 * Joins the bound value and the converter parameter into text such as "3 / 10". Both must be
 * non-null, because ToString is called on each.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace ObraLix.Converters
{
    public class AddSlashPlusParameterConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value.ToString() + " / " + parameter.ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
