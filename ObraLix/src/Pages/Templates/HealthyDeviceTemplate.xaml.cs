/*
 * A content view whose layout and bindings come entirely from its compiled XAML; the constructor
 * does nothing else.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObraLix.Pages.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HealthyDeviceTemplate : ContentView
    {
        public HealthyDeviceTemplate()
        {
            // The BindingContext is a HealthyDeviceStatus.
            InitializeComponent();
        }
    }
}
