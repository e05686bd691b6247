using System;
using System.Globalization;
using ObraLix.Models.Devices;
using ObraLix.Strings;
using Xamarin.Forms;

namespace ObraLix.Converters
{
    /// <summary>
    /// Title of the Home banner's stock column: "Stock" for healthy devices, "Low stock" otherwise.
    /// </summary>
    public class StatusDeviceToStockStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is StatusDevice status && status == StatusDevice.Healthy
                ? AppResources.Stock
                : AppResources.LowStock;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
