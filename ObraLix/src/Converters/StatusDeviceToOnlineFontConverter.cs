using System;
using System.Globalization;
using ObraLix.Models.Devices;
using ObraLix.Resources;
using Xamarin.Forms;

namespace ObraLix.Converters
{
    /// <summary>
    /// Icon of the Home banner's first column: thumbs up for healthy devices, thumbs down otherwise.
    /// </summary>
    public class StatusDeviceToOnlineFontConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is StatusDevice status && status == StatusDevice.Healthy
                ? IconsStrings.ONLINE
                : IconsStrings.OFFLINE;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
