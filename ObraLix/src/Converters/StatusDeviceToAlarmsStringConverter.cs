using System;
using System.Globalization;
using ObraLix.Models.Devices;
using ObraLix.Strings;
using Xamarin.Forms;

namespace ObraLix.Converters
{
    /// <summary>
    /// Title of the Home banner's alarms column: "Alarms" for healthy devices, "Active alarms" otherwise.
    /// </summary>
    public class StatusDeviceToAlarmsStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is StatusDevice status && status == StatusDevice.Healthy
                ? AppResources.Alarms
                : AppResources.ActiveAlarms;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
