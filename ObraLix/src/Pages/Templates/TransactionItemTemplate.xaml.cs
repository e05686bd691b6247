/*
 * Reusable ContentView whose layout is declared in XAML; the code only loads that markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObraLix.Pages.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TransactionItemTemplate : ContentView
    {
        public TransactionItemTemplate()
        {
            InitializeComponent();
        }
    }
}
