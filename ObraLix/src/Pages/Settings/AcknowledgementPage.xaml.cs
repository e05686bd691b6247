/*
 * Page code-behind with no logic of its own; its content is declared in compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObraLix.Pages.Settings
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AcknowledgementPage : ContentPage
    {
        public AcknowledgementPage()
        {
            InitializeComponent();
        }
    }
}
