/*
 * Maps an alarm to a theme color, looked up by key in the application resources. Only Fault alarms
 * vary; alerts, other, unknown and unlisted groups all get the information color.
 */
using System;
using System.Globalization;
using ObraLix.Models.Alarms;
using Xamarin.Forms;

namespace ObraLix.Converters
{
    public class AlarmGroupToColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is Alarm detail)
            {
                switch (detail.AlarmGroup)
                {
                    case AlarmGroup.Fault:
                        // An inactive fault shows the OK color whatever its criticity. An active
                        // one is colored by criticity, and any criticity other than Blocking or
                        // NonBlocking falls back to the information color.
                        if (detail.IsActive)
                        {
                            if (detail.AlarmCriticity == Criticity.Blocking)
                            {
                                return (Color)Application.Current.Resources["DevicesErrorColor"];
                            }
                            else if (detail.AlarmCriticity == Criticity.NonBlocking)
                            {
                                return (Color)Application.Current.Resources["DevicesWarningColor"];
                            }
                            else
                            {
                                return (Color)Application.Current.Resources["InformationColor"];
                            }
                        }
                        else
                        {
                            return (Color)Application.Current.Resources["DevicesOkColor"];
                        }
                    case AlarmGroup.Unknown:
                    case AlarmGroup.Alert:
                    case AlarmGroup.Other:
                        return (Color)Application.Current.Resources["InformationColor"];
                    default:
                        return (Color)Application.Current.Resources["InformationColor"];
                }
            }

            // Values that are not Alarm instances, including null, get the information color
            // instead of throwing.
            return (Color)Application.Current.Resources["InformationColor"];
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
