/*
 * Converts a banner status into its theme color from the application resource dictionary, and
 * converts one way only.
 */
using System;
using System.Globalization;
using ObraLix.Models;
using Humanizer;
using Xamarin.Forms;

namespace ObraLix.Converters
{
    public class BannerStatusToColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The unboxing cast throws for null or for a value that is not a boxed BannerStatus.
            // An undefined numeric enum value reaches the default branch and becomes white.
            switch ((BannerStatus)(value))
            {
                case BannerStatus.Ok:
                    return (Color)Application.Current.Resources["DevicesOkColor"];
                case BannerStatus.Warning:
                    return (Color)Application.Current.Resources["DevicesWarningColor"];
                case BannerStatus.Error:
                    return (Color)Application.Current.Resources["DevicesErrorColor"];
                case BannerStatus.Information:
                    return (Color)Application.Current.Resources["InformationColor"];
                default:
                    return Color.White;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
