/*
 * Defines a reusable view whose bindable IsAliasVisible flag controls whether its AliasLabel is
 * shown. Bindings or code set the flag, and the property-changed callback copies the new value
 * onto the label's IsVisible, so the label follows every change of the property.
 */
using ObraLix.Resources;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObraLix.Pages.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AlarmActivedTemplate : ContentView
    {
        public AlarmActivedTemplate()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Defaults to false and binds two-way, so a change made on the view can flow back to the
        /// bound source.
        /// </summary>
        public static readonly BindableProperty IsAliasVisibleProperty =
            BindableProperty
                .Create(
                    nameof(IsAliasVisible),
                    typeof(bool),
                    typeof(AlarmActivedTemplate),
                    false,
                    defaultBindingMode: BindingMode.TwoWay,
                    propertyChanged: OnIsAliasVisibleChanged
                );
        public bool IsAliasVisible
        {
            get => (bool)GetValue(IsAliasVisibleProperty);
            set => SetValue(IsAliasVisibleProperty, value);
        }

        private static void OnIsAliasVisibleChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (AlarmActivedTemplate)bindable;
            // The pattern match treats a null or non-boolean value as false, hiding the label
            // instead of throwing.
            control.AliasLabel.IsVisible = newValue is bool visible && visible;
        }
    }
}
