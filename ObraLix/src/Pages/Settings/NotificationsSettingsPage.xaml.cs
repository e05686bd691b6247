/*
 * Xamarin.Forms content page whose only code loads its XAML-defined layout at construction.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObraLix.Pages.Settings
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NotificationsSettingsPage : ContentPage
    {
        public NotificationsSettingsPage()
        {
            // Builds the XAML controls; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
