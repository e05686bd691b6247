using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObraLix.Pages.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [XamlFilePath("Pages/Templates/CountersTemplate.xaml")]
    public partial class CountersTemplate : ContentView
    {
        public CountersTemplate()
        {
            // The BindingContext must supply Name, CashItemString, Count and ValueString.
            InitializeComponent();
        }
    }
}
