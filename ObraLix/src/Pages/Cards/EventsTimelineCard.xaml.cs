/*
 * Shows the five newest events from the card's items source and opens other views on demand. The
 * full sequence is kept in a field, so "show more" can pass every event to the timeline view
 * model, while picking a row opens alarm details for that item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObraLix.Models.Alarms;
using ObraLix.Services.Interfaces;
using ObraLix.ViewModels;
using ObraLix.ViewModels.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObraLix.Pages.Cards
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EventsTimelineCard : BaseCard
    {
        private IEnumerable<Event> _allEvents;

        public EventsTimelineCard()
        {
            InitializeComponent();
        }

        protected override void SetItems()
        {
            // A source that is not an IEnumerable<Event> gives null, so the list gets no items.
            _allEvents = ItemsSource as IEnumerable<Event>;
            // Newest first by ReadDateTime; three events show all three.
            timelineListView.ItemsSource = _allEvents?.OrderByDescending(c=>c.ReadDateTime).Take(5);
        }

        protected override void OnShowMoreButtonExecute()
        {
            ViewModelLocator.Instance.Resolve<INavigationService>().NavigateToAsync<EventsTimelineViewModel>(_allEvents);
        }

        private async void timelineListView_SelectedItemChanged(object sender, EventArgs e)
        {
            // A null selection navigates nowhere.
            if (timelineListView.SelectedItem != null)
            {
               await ViewModelLocator.Instance.Resolve<INavigationService>()
                .NavigateToAsync<AlarmDetailViewModel>(timelineListView.SelectedItem);
            }
        }
    }
}
