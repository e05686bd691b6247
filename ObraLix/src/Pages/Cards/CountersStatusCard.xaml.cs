/*
 * Shows up to five counter tubes from the card's items, and its show-more action opens the counter
 * status page with the full list.
 */
using Xamarin.Forms.Xaml;
using ObraLix.Pages.Templates;
using ObraLix.ViewModels;
using System.Collections.Generic;
using ObraLix.Models.Counters;
using System.Linq;
using ObraLix.ViewModels.Base;
using ObraLix.Services.Interfaces;

namespace ObraLix.Pages.Cards
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CountersStatusCard : BaseCard
    {
        private List<Tube> _allCounterStatus;

		public CountersStatusCard()
		{
			InitializeComponent ();
        }

        protected override void SetItems()
        {
            // A source that is not a List<Tube> gives null, which clears the list view.
            _allCounterStatus = ItemsSource as List<Tube>;

            listCounters.ItemsSource = _allCounterStatus?.Take(5);
        }

        protected override void OnShowMoreButtonExecute()
        {
            // Passes the whole stored list, not only the five shown.
            ViewModelLocator.Instance.Resolve<INavigationService>().NavigateToAsync<CounterStatusViewModel>(_allCounterStatus);
        }
    }
}
