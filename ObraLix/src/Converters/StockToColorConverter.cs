using System;
using System.Globalization;
using ObraLix.Models.Devices;
using Xamarin.Forms;

namespace ObraLix.Converters
{
    /// <summary>
    /// The colour of a device's stock criticity (see CriticityToColorConverter). Any value other
    /// than a DeviceInfo shows LightGrayColor.
    /// </summary>
    public class StockToColorConverter : IValueConverter
    {
        private readonly CriticityToColorConverter _criticityToColor = new CriticityToColorConverter();

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is DeviceInfo device)
            {
                return _criticityToColor.Convert(device.StockCriticity, targetType, parameter, culture);
            }

            return (Color)Application.Current.Resources["LightGrayColor"];
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
