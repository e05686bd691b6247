using System;
using System.Globalization;
using ObraLix.Models.Devices;
using ObraLix.Strings;
using Xamarin.Forms;

namespace ObraLix.Converters
{
    /// <summary>
    /// Title of the Home banner's first column: healthy devices count those online, the others those offline.
    /// </summary>
    public class StatusDeviceToOnlineStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is StatusDevice status && status == StatusDevice.Healthy
                ? AppResources.Online
                : AppResources.Offline;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
