/*
 * Gives the icon string of each menu entry type, mostly from IconsStrings, for one-way bindings
 * only, since ConvertBack throws.
 */
using System;
using System.Globalization;
using ObraLix.Models.Enums;
using ObraLix.Resources;
using Xamarin.Forms;

namespace ObraLix.Converters
{
    /// <summary>
    /// The icon of each menu entry. Unknown values get the home icon.
    /// </summary>
    public class MenuItemToFontConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value must be a boxed MenuItemType; a null makes the unboxing cast throw instead
            // of reaching the default branch.
            switch ((MenuItemType)(value))
            {
                case MenuItemType.Profile:
                    // Profile uses a literal icon name rather than an IconsStrings entry.
                    return "fas-user";
                case MenuItemType.Monitors:
                    return IconsStrings.SIGNAL;
                case MenuItemType.Events:
                    return IconsStrings.ALARM;
                case MenuItemType.Transactions:
                    return IconsStrings.TRANSACTIONS;
                case MenuItemType.Settings:
                    return IconsStrings.SETTINGS;
                case MenuItemType.Merchant:
                    return IconsStrings.MERCHANT;
                default:
                    // Reached by every MenuItemType member not listed above.
                    return IconsStrings.HOME;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
