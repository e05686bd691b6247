/*
 * Loads the merchant's active alarms once into a full list and derives the shown list from it by
 * the selected criticity, so changing the filter makes no new request. The filter entries are
 * built in the constructor; the first has no criticity and stands for all. FilterCommand sets the
 * selection, reapplies it and sends CloseFilterAlarms for the panel. The screen state follows the
 * filtered result, showing no data when it is empty.
 */
using ObraLix.DataServices.Base;
using ObraLix.DataServices.Interfaces;
using ObraLix.Models.Alarms;
using ObraLix.Strings;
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
    /// The merchant's active alarms, optionally narrowed to one criticity by the filter panel.
    /// </summary>
    public class AlarmsViewModel : ViewModelBase
    {
        private readonly IDevicesService _devicesService;
        /// <summary>
        /// Starts empty so a filter applied before loading yields an empty list instead of failing.
        /// </summary>
        private List<Alarm> _allAlarms = new List<Alarm>();

        public AlarmsViewModel(IDevicesService devicesService)
        {
            _devicesService = devicesService;
            FilterAlarmTypes = new List<FilterAlarmType>
            {
                new FilterAlarmType { Name = AppResources.All },
                new FilterAlarmType { Name = AppResources.Information, Criticity = Criticity.Ok },
                new FilterAlarmType { Name = AppResources.NonBlocking, Criticity = Criticity.NonBlocking },
                new FilterAlarmType { Name = AppResources.Blocking, Criticity = Criticity.Blocking }
            };
            // Set through the field so no change is raised during construction; the entry without
            // a criticity is the default.
            _selectedFilterAlarmType = FilterAlarmTypes[0];
            FilterCommand = new Command<FilterAlarmType>(Filter);
            ShowDetailCommand = new Command<Event>(async alarm => await NavigationService.NavigateToAsync<AlarmDetailViewModel>(alarm));
        }

        public List<FilterAlarmType> FilterAlarmTypes { get; }

        private FilterAlarmType _selectedFilterAlarmType;
        public FilterAlarmType SelectedFilterAlarmType { get => _selectedFilterAlarmType; set => SetAndRaisePropertyChanged(ref _selectedFilterAlarmType, value); }

        private List<Alarm> _alarms;
        public List<Alarm> Alarms { get => _alarms; set => SetAndRaisePropertyChanged(ref _alarms, value); }

        private bool _isFiltered;
        public bool IsFiltered { get => _isFiltered; set => SetAndRaisePropertyChanged(ref _isFiltered, value); }

        /// <summary>
        /// Applies the chosen filter (or the selected one when none is given) and closes the
        /// filter panel.
        /// </summary>
        public ICommand FilterCommand { get; }
        public ICommand ShowDetailCommand { get; }

        public override async Task InitializeAsync(params object[] parameters)
        {
            ConnectedControlStatus = ConnectedControlStatus.Loading;
            try
            {
                // Newest read first. A null answer becomes an empty list, which ApplyFilter turns
                // into the no-data state.
                _allAlarms = (await _devicesService.GetActiveAlarms())?.OrderByDescending(a => a.ReadDateTime).ToList() ?? new List<Alarm>();
                ApplyFilter();
            }
            catch (NoInternetException)
            {
                ConnectedControlStatus = ConnectedControlStatus.NoInternet;
            }
            catch (Exception)
            {
                ConnectedControlStatus = ConnectedControlStatus.Error;
            }
        }

        private void Filter(FilterAlarmType chosen)
        {
            // A null parameter keeps the current selection, and the first entry is the last
            // fallback.
            SelectedFilterAlarmType = chosen ?? SelectedFilterAlarmType ?? FilterAlarmTypes[0];
            ApplyFilter();
            // The selected entry is the sender, so only subscribers registered for FilterAlarmType
            // senders receive the message.
            MessagingCenter.Send(SelectedFilterAlarmType, "CloseFilterAlarms");
        }

        private void ApplyFilter()
        {
            var criticity = SelectedFilterAlarmType?.Criticity;
            // True for every entry except the one without a criticity.
            IsFiltered = criticity != null;
            // With no criticity every alarm passes; otherwise only alarms whose criticity equals
            // the chosen one remain.
            Alarms = _allAlarms.Where(a => criticity == null || a.AlarmCriticity == criticity).ToList();
            ConnectedControlStatus = Alarms.Count == 0 ? ConnectedControlStatus.NoData : ConnectedControlStatus.Normal;
        }
    }
}
