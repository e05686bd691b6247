using System;
using System.Globalization;
using ObraLix.Models.Devices;
using Xamarin.Forms;

namespace ObraLix.Converters
{
    /// <summary>
    /// Whether a device list shows for the selected status. The parameter is the list's status:
    /// Healthy shows only for Healthy; Warning or Error shows for both Warning and Error. A value
    /// that is not a StatusDevice hides both.
    /// </summary>
    public class StatusDeviceToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var isHealthyList = (StatusDevice)parameter == StatusDevice.Healthy;
            return value is StatusDevice status && (status == StatusDevice.Healthy) == isHealthyList;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
