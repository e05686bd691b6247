/*
 * Page code-behind whose content all comes from its compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObraLix.Pages.Settings
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AboutPage : ContentPage
    {
        public AboutPage()
        {
            // Without this call the controls declared in the XAML are never created.
            InitializeComponent();
        }
    }
}
