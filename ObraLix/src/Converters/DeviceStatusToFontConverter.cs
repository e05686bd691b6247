/*
 * Maps a device status to an icon name string that a font-icon view can render.
 */
using System;
using ObraLix.Models.Devices;
using Xamarin.Forms;

namespace ObraLix.Converters
{
    public class DeviceStatusToFontConverter : IValueConverter
    {
        #region IValueConverter implementation

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Error and any other undefined status share the times icon. The cast throws on null.
            switch ((StatusDevice)(value))
            {
                case StatusDevice.Healthy:
                    return "fas-check";                
                case StatusDevice.Warning:
                    return "fas-exclamation-circle";
                case StatusDevice.Error:
                    return "fas-times";
                default:
                    return "fas-times";
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }

        #endregion
    }
}
