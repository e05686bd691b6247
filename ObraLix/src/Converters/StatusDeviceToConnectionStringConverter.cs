using System;
using System.Globalization;
using ObraLix.Models.Devices;
using ObraLix.Strings;
using Xamarin.Forms;

namespace ObraLix.Converters
{
    /// <summary>
    /// Title of the Home banner's connection column: "Connection" for healthy devices, "Low signal" otherwise.
    /// </summary>
    public class StatusDeviceToConnectionStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is StatusDevice status && status == StatusDevice.Healthy
                ? AppResources.Connection
                : AppResources.LowSignal;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
