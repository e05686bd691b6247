using System;
using ObraLix.Strings;
using Plugin.Multilingual;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObraLix.Helpers
{
    /// <summary>
    /// XAML markup extension that looks Text up in AppResources for the device's culture. A
    /// missing key shows the key itself.
    /// </summary>
    [ContentProperty("Text")]
    public class TranslateExtension : IMarkupExtension
    {
        public string Text { get; set; }

        /// <summary>
        /// The service provider is not used, so code may pass null.
        /// </summary>
        public object ProvideValue(IServiceProvider serviceProvider)
        {
            if (Text == null)
            {
                return string.Empty;
            }

            return AppResources.ResourceManager.GetString(Text, CrossMultilingual.Current.DeviceCultureInfo) ?? Text;
        }
    }
}
