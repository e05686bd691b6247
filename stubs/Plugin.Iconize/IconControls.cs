// Stand-in for Plugin.Iconize (Xamarin.Forms controls that draw font icons such as "fas-filter").
// Only the controls and members ObraLix uses; there is no icon font here, so the icon key is kept as text.
using Xamarin.Forms;

namespace Plugin.Iconize
{
    /// <summary>
    /// A label whose Text is an icon key.
    /// </summary>
    public class IconLabel : Label
    {
    }

    /// <summary>
    /// A toolbar item shown as an icon named by its key, in IconColor.
    /// </summary>
    public class IconToolbarItem : ToolbarItem
    {
        /// <summary>
        /// The icon key, e.g. "fas-search". Hides MenuItem.IconProperty, which holds an image.
        /// Declared on IconKeyOwner: the XAML loader looks the property up on the declaring type,
        /// and on this type "Icon" names both this property and MenuItem's, which it cannot choose between.
        /// </summary>
        public static new readonly BindableProperty IconProperty =
            BindableProperty.Create(nameof(Icon), typeof(string), typeof(IconKeyOwner));

        public static readonly BindableProperty IconColorProperty =
            BindableProperty.Create(nameof(IconColor), typeof(Color), typeof(IconToolbarItem), Color.Default);

        public new string Icon
        {
            get => (string)GetValue(IconProperty);
            set => SetValue(IconProperty, value);
        }

        public Color IconColor
        {
            get => (Color)GetValue(IconColorProperty);
            set => SetValue(IconColorProperty, value);
        }

        sealed class IconKeyOwner
        {
            public string Icon { get; set; }
        }
    }

    /// <summary>
    /// A navigation page whose bar shows icon toolbar items.
    /// </summary>
    public class IconNavigationPage : NavigationPage
    {
        public IconNavigationPage()
        {
        }

        public IconNavigationPage(Page root) : base(root)
        {
        }
    }

    /// <summary>
    /// A tabbed page whose tabs and toolbar show icons.
    /// </summary>
    public class IconTabbedPage : TabbedPage
    {
    }
}
