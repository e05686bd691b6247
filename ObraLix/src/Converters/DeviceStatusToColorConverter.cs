/*
 * Maps a device status to a theme color from the application resources, with white for any status
 * not listed.
 */
using System;
using System.Globalization;
using ObraLix.Models.Devices;
using Xamarin.Forms;

namespace ObraLix.Converters
{
    public class DeviceStatusToColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Unboxing requires a boxed StatusDevice, so null throws. ConvertBack returns null
            // instead of converting.
            switch ((StatusDevice)(value))
            {
                case StatusDevice.Healthy:
                    return (Color)Application.Current.Resources["DevicesOkColor"];
                case StatusDevice.Warning:
                    return (Color)Application.Current.Resources["DevicesWarningColor"];
                case StatusDevice.Error:
                    return (Color)Application.Current.Resources["DevicesErrorColor"];
                default:
                    return Color.White;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
