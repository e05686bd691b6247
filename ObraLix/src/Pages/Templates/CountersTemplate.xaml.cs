/*
 * Code-behind for a reusable view; its XAML-declared layout is compiled rather than parsed.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObraLix.Pages.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CountersTemplate : ContentView
    {
        public CountersTemplate()
        {
            InitializeComponent();
        }
    }
}
