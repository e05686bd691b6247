/*
 * Fills the active-alarms page. The alarms come from the first IEnumerable<Event> parameter,
 * keeping only its Alarm items, or else from the service. They are sorted newest read first and
 * counted per criticity. Any failure sets the error state and leaves the counts as they were.
 */
using ObraLix.DataServices.Interfaces;
using ObraLix.Models.Alarms;
using ObraLix.ViewModels.Base;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace ObraLix.ViewModels
{
    /// <summary>
    /// Active alarms (the list given as parameter, or all the merchant's) with their counts by
    /// criticity.
    /// </summary>
    public class AlarmsActivedViewModel : ViewModelBase
    {
        private readonly IDevicesService _devicesService;

        public AlarmsActivedViewModel(IDevicesService devicesService)
        {
            _devicesService = devicesService;
            ShowDetailCommand = new Command<Event>(async alarm => await NavigationService.NavigateToAsync<AlarmDetailViewModel>(alarm));
        }

        public ICommand ShowDetailCommand { get; }

        private List<Alarm> _alarms;
        public List<Alarm> Alarms { get => _alarms; set => SetAndRaisePropertyChanged(ref _alarms, value); }

        private int _countOk, _countNotBlocking, _countBlocking;
        public int CountOk { get => _countOk; set => SetAndRaisePropertyChanged(ref _countOk, value); }
        public int CountNotBlocking { get => _countNotBlocking; set => SetAndRaisePropertyChanged(ref _countNotBlocking, value); }
        public int CountBlocking { get => _countBlocking; set => SetAndRaisePropertyChanged(ref _countBlocking, value); }

        public override async Task InitializeAsync(params object[] parameters)
        {
            IsBusy = true;
            try
            {
                // OfType<Alarm> drops plain events: a list of three events holding one alarm shows
                // one. A given list without alarms yields an empty sequence, not a fallback to the
                // service.
                var given = parameters?.OfType<IEnumerable<Event>>().FirstOrDefault()?.OfType<Alarm>();
                // If the service returns null, an empty list is used and all three counts become
                // zero.
                Alarms = (given ?? await _devicesService.GetActiveAlarms() ?? Enumerable.Empty<Alarm>())
                    .OrderByDescending(a => a.ReadDateTime).ToList();
                // Each count is a separate pass. An alarm whose criticity is none of the three is
                // listed but counted in none.
                CountOk = Alarms.Count(a => a.AlarmCriticity == Criticity.Ok);
                CountNotBlocking = Alarms.Count(a => a.AlarmCriticity == Criticity.NonBlocking);
                CountBlocking = Alarms.Count(a => a.AlarmCriticity == Criticity.Blocking);
            }
            catch (Exception)
            {
                ConnectedControlStatus = ConnectedControlStatus.Error;
            }
            finally
            {
                IsBusy = false;
            }
        }
    }
}
