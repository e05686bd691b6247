/*
 * Code-behind for a Xamarin.Forms view whose layout lives in compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObraLix.Pages.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NotHealthyDeviceTemplate : ContentView
    {
        public NotHealthyDeviceTemplate()
        {
            // Loads the XAML layout; named elements stay null until then.
            InitializeComponent();
        }
    }
}
