/*
 * Maps an alarm Criticity to a colour taken from the application resources, for one-way bindings
 * only, since ConvertBack throws.
 */
using System;
using System.Globalization;
using ObraLix.Models.Alarms;
using Xamarin.Forms;

namespace ObraLix.Converters
{
    /// <summary>
    /// Ok, NonBlocking and Blocking give the OK, warning and error colours; anything else White.
    /// </summary>
    public class CriticityToColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value must be a boxed Criticity; a null makes the unboxing cast throw.
            switch ((Criticity)(value))
            {
                case Criticity.Ok:
                    // Each of these keys must be defined in Application.Current.Resources.
                    return (Color)Application.Current.Resources["DevicesOkColor"];
                case Criticity.NonBlocking:
                    return (Color)Application.Current.Resources["DevicesWarningColor"];
                case Criticity.Blocking:
                    return (Color)Application.Current.Resources["DevicesErrorColor"];
                default:
                    // Any other member of Criticity falls through to White instead of a resource
                    // colour.
                    return Color.White;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
