/*
 * Shows a view supplied through the bindable NormalStateContent property inside this control. Each
 * change to that property runs OnContentChanged, which puts the new view into the inner element
 * named ContentView from the XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObraLix.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StateControl : ContentView
    {        
        public StateControl()
        {
            // This builds the XAML tree, including the inner ContentView that OnContentChanged
            // writes to.
            InitializeComponent();
        }

        public static readonly BindableProperty NormalStateContentProperty =
             BindableProperty.Create(
                propertyName: nameof(NormalStateContent),
                returnType: typeof(View),
                declaringType: typeof(StateControl),
                defaultValue: null,
                defaultBindingMode: BindingMode.TwoWay,
                propertyChanged: OnContentChanged);

        public View NormalStateContent
        {
            get => (View)GetValue(NormalStateContentProperty);
            set => SetValue(NormalStateContentProperty, value);
        }

        /// <summary>
        /// A new value that is not a View clears the inner content to null.
        /// </summary>
        static void OnContentChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as StateControl).ContentView.Content = newValue as View;
        }
    }
}
