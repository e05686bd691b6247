/*
 * Yields true when the bound value is the same reference as the parameter view's binding context.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace ObraLix.Converters
{
    public class EqualsParameterContextConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Uses object reference equality. A parameter that is not a View throws at the cast.
            return value == ((View)parameter).BindingContext;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
