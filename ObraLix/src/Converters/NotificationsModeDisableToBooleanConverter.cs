using System;
using System.Globalization;
using ObraLix.Models.Users;
using Xamarin.Forms;

namespace ObraLix.Converters
{
    /// <summary>
    /// False when notifications are Disabled, true for any other mode. Takes the enum or its int.
    /// </summary>
    public class NotificationsModeDisableToBooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return (ReceiveNotificationsMode)System.Convert.ToInt32(value) != ReceiveNotificationsMode.Disabled;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
