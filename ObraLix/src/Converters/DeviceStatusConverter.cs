/*
 * Chooses an arrow image name from an integer performance value, adding the Assets/ folder prefix
 * when running on UWP.
 */
using System;
using Xamarin.Forms;

namespace ObraLix.Converters
{
    public class DeviceStatusConverter : IValueConverter
    {
        #region IValueConverter implementation

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var isUWP = Device.RuntimePlatform == "UWP";
            var performance = (int)value;
            
            // A value of 60 or more gives the up arrow, so 75 gives up_green.png. Values of 59 and
            // 5 both give down_red.png.
            if (performance >= 60)
            {
                return !isUWP ? "up_green.png" : "Assets/up_green.png";
            }
            else if (performance >= 20)
            {
                return !isUWP ? "down_red.png" : "Assets/down_red.png";
            }
            else
            {
                return !isUWP ? "down_red.png" : "Assets/down_red.png";
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }

        #endregion
    }
}
