/*
 * Card view that shows the card's items in its grid, but only when they form an observable
 * collection of banners.
 */
using System.Collections.ObjectModel;
using ObraLix.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObraLix.Pages.Cards
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GeneralInformationCard : BaseCard
    {
        public GeneralInformationCard()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The "as" cast gives null for any other collection type, which leaves the grid with no
        /// items.
        /// </summary>
        protected override void SetItems() => gridView.ItemsSource =
            ItemsSource as ObservableCollection<Banner>;
    }
}
