using System;
using System.Globalization;
using ObraLix.Models.Alarms;
using ObraLix.Resources;
using Xamarin.Forms;

namespace ObraLix.Converters
{
    /// <summary>
    /// Icon of an event: a bell for an active alarm, a check for a closed one, an envelope for a
    /// notification. Any other value gets the bell.
    /// </summary>
    public class EventToFontConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is Alarm alarm)
            {
                return alarm.IsActive ? IconsStrings.ALARM : IconsStrings.ALARM_CLOSED;
            }

            if (value is Notification)
            {
                return IconsStrings.NOTIFICATION;
            }

            return IconsStrings.ALARM;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
