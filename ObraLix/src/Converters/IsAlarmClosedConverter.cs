using System;
using System.Globalization;
using ObraLix.Models.Alarms;
using Xamarin.Forms;

namespace ObraLix.Converters
{
    /// <summary>
    /// True for an Alarm that is no longer active; false for an active alarm and any other value.
    /// </summary>
    public class IsAlarmClosedConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is Alarm alarm && !alarm.IsActive;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
