using System;
using System.Collections;
using System.Globalization;
using Xamarin.Forms;

namespace ObraLix.Converters
{
    /// <summary>
    /// True when the value is a list with at least one element; false for null or an empty list.
    /// </summary>
    public class ListWithElementsToVisibleConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is IEnumerable list && list.GetEnumerator().MoveNext();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
