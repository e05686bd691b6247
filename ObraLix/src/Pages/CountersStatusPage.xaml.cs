/*
 * Page whose layout comes entirely from compiled XAML; the constructor only loads it.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObraLix.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CountersStatusPage : ContentPage
    {
        public CountersStatusPage()
        {
            InitializeComponent();
        }
    }
}
