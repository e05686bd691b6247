/*
 * Maps a notifications mode to its localized text for display. Convert.ToInt32 accepts the enum
 * itself or any numeric value. Only AllDevices and Favorites have their own text; every other
 * value, including integers that are not defined in the enum, shows the Disabled text.
 */
using System;
using System.Globalization;
using ObraLix.Models.Users;
using ObraLix.Strings;
using Xamarin.Forms;

namespace ObraLix.Converters
{
    /// <summary>
    /// The text of a notifications mode. Takes the enum or its int; unknown values read as
    /// Disabled.
    /// </summary>
    public class NotificationsModeToStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            switch ((ReceiveNotificationsMode)System.Convert.ToInt32(value))
            {
                case ReceiveNotificationsMode.AllDevices:
                    return AppResources.AllDevices;
                case ReceiveNotificationsMode.Favorites:
                    return AppResources.Favorites;
                default:
                    return AppResources.Disabled;
            }
        }

        /// <summary>
        /// This converter only works one way, from mode to text.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
