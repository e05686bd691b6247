/*
 * Shows the first event collection found among the navigation parameters, sorted newest first by
 * read time. Tapping an event opens the alarm detail page and passes that event as its parameter.
 */
using ObraLix.Models.Alarms;
using ObraLix.ViewModels.Base;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace ObraLix.ViewModels
{
    /// <summary>
    /// Every event given as parameter, newest first; tapping one opens it.
    /// </summary>
    public class EventsTimelineViewModel : ViewModelBase
    {
        public EventsTimelineViewModel()
        {
            ItemSelectedCommand = new Command<Event>(async item => await NavigationService.NavigateToAsync<AlarmDetailViewModel>(item));
        }

        public ICommand ItemSelectedCommand { get; }

        private List<Event> _events;
        public List<Event> Events { get => _events; set => SetAndRaisePropertyChanged(ref _events, value); }

        public override Task InitializeAsync(params object[] parameters)
        {
            // Missing parameters fall back to an empty sequence before sorting, so Events is
            // always a list. Because the LINQ sort is stable, events with equal read times keep
            // their incoming order.
            Events = (parameters?.OfType<IEnumerable<Event>>().FirstOrDefault() ?? Enumerable.Empty<Event>())
                .OrderByDescending(e => e.ReadDateTime).ToList();
            ConnectedControlStatus = Events.Count == 0 ? ConnectedControlStatus.NoData : ConnectedControlStatus.Normal;
            return Task.CompletedTask;
        }
    }
}
