/*
 * Page code-behind that only loads its XAML layout through InitializeComponent and adds no logic.
 */
using ObraLix.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObraLix.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TransactionsPage : ContentPage
    {
        public TransactionsPage()
        {
            InitializeComponent();
        }
    }
}
