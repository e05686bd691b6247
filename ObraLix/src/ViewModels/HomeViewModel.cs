/*
 * Loads per-state device counts from the devices service and drives the home screen from them.
 * InitializeAsync fetches the headers, fills the three count strings and reapplies the current
 * selection. Unless the total is zero, it then fetches the healthy and not-healthy device lists
 * concurrently and groups them. The state buttons only call SelectStatus, which reads the cached
 * headers and makes no request. The fetched lists are kept in fields, so a change of SortType
 * regroups without reloading, and a refresh reruns the whole load.
 */
using ObraLix.DataServices.Base;
using ObraLix.DataServices.Interfaces;
using ObraLix.Enums;
using ObraLix.Models;
using ObraLix.Models.Devices;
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
    /// Home: the three state buttons with their counts, the banner of the selected state and the
    /// healthy or not-healthy devices grouped by their group.
    /// </summary>
    public class HomeViewModel : ViewModelBase
    {
        private readonly IDevicesService _devicesService;
        /// <summary>
        /// These hold the results of the last load. They start empty so that SelectStatus and
        /// GroupDevices can run before any data arrives.
        /// </summary>
        private List<HeaderDeviceStatus> _headers = new List<HeaderDeviceStatus>();
        private List<HealthyDeviceStatus> _healthy = new List<HealthyDeviceStatus>();
        private List<DeviceInfo> _notHealthy = new List<DeviceInfo>();

        public HomeViewModel(IDevicesService devicesService)
        {
            _devicesService = devicesService;
            DevicesHealthyButtonCommand = new Command(() => SelectStatus(StatusDevice.Healthy));
            DevicesWarningButtonCommand = new Command(() => SelectStatus(StatusDevice.Warning));
            DevicesErrorButtonCommand = new Command(() => SelectStatus(StatusDevice.Error));
            // Refresh passes no parameters, so the current StatusDeviceSelected and SortType carry
            // over into the reload.
            RefreshCommand = new Command(async () => await InitializeAsync());
            // CommonMonitorDetaiViewModel.DetailViewModelType picks the detail page type from the
            // device, and the same device is then passed as that page's parameter.
            ShowDetailCommand = new Command<DeviceBase>(async device =>
                await NavigationService.NavigateToAsync(CommonMonitorDetaiViewModel.DetailViewModelType(device), device));
        }

        public ICommand DevicesHealthyButtonCommand { get; }
        public ICommand DevicesWarningButtonCommand { get; }
        public ICommand DevicesErrorButtonCommand { get; }
        public ICommand RefreshCommand { get; }
        public ICommand ShowDetailCommand { get; }

        /// <summary>
        /// The counts are held as strings, built by Count from the headers.
        /// </summary>
        private string _devicesOk, _devicesWarning, _devicesError;
        public string DevicesOk { get => _devicesOk; set => SetAndRaisePropertyChanged(ref _devicesOk, value); }
        public string DevicesWarning { get => _devicesWarning; set => SetAndRaisePropertyChanged(ref _devicesWarning, value); }
        public string DevicesError { get => _devicesError; set => SetAndRaisePropertyChanged(ref _devicesError, value); }

        /// <summary>
        /// The online flag starts true while _statusDeviceSelected starts at the enum's default
        /// value. The SelectStatus call in InitializeAsync resets all three flags from the selected
        /// state.
        /// </summary>
        private bool _checkedDevicesOnline = true, _checkedDevicesWarning, _checkedDevicesError;
        public bool CheckedDevicesOnline { get => _checkedDevicesOnline; set => SetAndRaisePropertyChanged(ref _checkedDevicesOnline, value); }
        public bool CheckedDevicesWarning { get => _checkedDevicesWarning; set => SetAndRaisePropertyChanged(ref _checkedDevicesWarning, value); }
        public bool CheckedDevicesError { get => _checkedDevicesError; set => SetAndRaisePropertyChanged(ref _checkedDevicesError, value); }

        private StatusDevice _statusDeviceSelected;
        public StatusDevice StatusDeviceSelected { get => _statusDeviceSelected; set => SetAndRaisePropertyChanged(ref _statusDeviceSelected, value); }

        private HeaderDeviceStatus _headerDeviceSelected;
        public HeaderDeviceStatus HeaderDeviceSelected { get => _headerDeviceSelected; set => SetAndRaisePropertyChanged(ref _headerDeviceSelected, value); }

        private int _countOnlineOfflineSelected, _totalDevices;
        /// <summary>
        /// Online devices for the healthy state, offline ones for the others.
        /// </summary>
        public int CountOnlineOfflineSelected { get => _countOnlineOfflineSelected; set => SetAndRaisePropertyChanged(ref _countOnlineOfflineSelected, value); }
        public int TotalDevices { get => _totalDevices; set => SetAndRaisePropertyChanged(ref _totalDevices, value); }

        private List<Grouping<string, HealthyDeviceStatus>> _healthyDevices;
        public List<Grouping<string, HealthyDeviceStatus>> HealthyDevices { get => _healthyDevices; set => SetAndRaisePropertyChanged(ref _healthyDevices, value); }

        private List<Grouping<string, DeviceInfo>> _notHealthyDevices;
        public List<Grouping<string, DeviceInfo>> NotHealthyDevices { get => _notHealthyDevices; set => SetAndRaisePropertyChanged(ref _notHealthyDevices, value); }

        private bool _isHealthyLoading, _isNotHealthyLoading;
        public bool IsHealthyLoading { get => _isHealthyLoading; set => SetAndRaisePropertyChanged(ref _isHealthyLoading, value); }
        public bool IsNotHealthyLoading { get => _isNotHealthyLoading; set => SetAndRaisePropertyChanged(ref _isNotHealthyLoading, value); }

        private SortType _sortType;
        /// <summary>
        /// Name sorts by alias; Status puts the most critical first, then by alias. Each group
        /// stands where its first device falls.
        /// </summary>
        public SortType SortType
        {
            get => _sortType;
            set
            {
                // Regrouping happens only when the value actually changes, and it uses the cached
                // lists rather than a new fetch.
                if (SetAndRaisePropertyChanged(ref _sortType, value))
                    GroupDevices();
            }
        }

        public override async Task InitializeAsync(params object[] parameters)
        {
            // Every path below replaces Loading with another status: NoData, Normal, NoInternet or
            // Error.
            ConnectedControlStatus = ConnectedControlStatus.Loading;
            try
            {
                // A null result from the service is treated the same as an empty header list.
                _headers = (await _devicesService.GetHeadersDevicesStatus())?.ToList() ?? new List<HeaderDeviceStatus>();
                DevicesOk = Count(StatusDevice.Healthy);
                DevicesWarning = Count(StatusDevice.Warning);
                DevicesError = Count(StatusDevice.Error);
                // Reapplying the selection refreshes the banner and counts from the new headers
                // while keeping the state the user chose.
                SelectStatus(StatusDeviceSelected);
                // With no devices in any state, the lists are not requested, and the cached and
                // grouped lists keep their previous values.
                if (_headers.Sum(h => h.CountDevices) == 0)
                {
                    ConnectedControlStatus = ConnectedControlStatus.NoData;
                    return;
                }
                ConnectedControlStatus = ConnectedControlStatus.Normal;

                IsHealthyLoading = IsNotHealthyLoading = true;
                // Both requests start before either one is awaited, so they run concurrently.
                var healthy = _devicesService.GetHealthyDeviceStatus();
                var notHealthy = _devicesService.GetNotHealthyDeviceStatus();
                _healthy = (await healthy)?.ToList() ?? new List<HealthyDeviceStatus>();
                _notHealthy = (await notHealthy)?.ToList() ?? new List<DeviceInfo>();
                GroupDevices();
            }
            catch (NoInternetException)
            {
                ConnectedControlStatus = ConnectedControlStatus.NoInternet;
            }
            catch (Exception)
            {
                ConnectedControlStatus = ConnectedControlStatus.Error;
            }
            finally
            {
                // This runs on every exit, including the early NoData return, so the loading flags
                // never stay on.
                IsHealthyLoading = IsNotHealthyLoading = false;
            }
        }

        /// <summary>
        /// Adds up CountDevices over every header with the given criticity. For example, two
        /// warning headers with 3 and 2 devices give "5".
        /// </summary>
        private string Count(StatusDevice status) =>
            _headers.Where(h => h.Criticity == status).Sum(h => h.CountDevices).ToString();

        private void SelectStatus(StatusDevice status)
        {
            StatusDeviceSelected = status;
            CheckedDevicesOnline = status == StatusDevice.Healthy;
            CheckedDevicesWarning = status == StatusDevice.Warning;
            CheckedDevicesError = status == StatusDevice.Error;
            // Only the first header of the state feeds the banner. With no such header, the total
            // and the online or offline count both fall to 0.
            HeaderDeviceSelected = _headers.FirstOrDefault(h => h.Criticity == status);
            TotalDevices = HeaderDeviceSelected?.CountDevices ?? 0;
            // For example, a healthy header with CountOnline 7 gives 7, while a warning or error
            // header gives its CountOffline instead.
            CountOnlineOfflineSelected = status == StatusDevice.Healthy ? HeaderDeviceSelected?.CountOnline ?? 0 : HeaderDeviceSelected?.CountOffline ?? 0;
        }

        private void GroupDevices()
        {
            HealthyDevices = Group(_healthy);
            NotHealthyDevices = Group(_notHealthy);
        }

        /// <summary>
        /// Sorts the devices first, then groups them by Group, with a null group keyed as an empty
        /// string. GroupBy orders the groups by where their first element appears and keeps the
        /// sorted order inside each group. For example, sorting by name with A in group Y and B and
        /// C in group X gives Y [A] followed by X [B, C].
        /// </summary>
        private List<Grouping<string, T>> Group<T>(IEnumerable<T> devices) where T : DeviceBase
        {
            // Status sorting is descending by the numeric value of the Criticity enum, with ties
            // broken by ascending alias.
            var sorted = SortType == SortType.Status
                ? devices.OrderByDescending(d => d.Criticity).ThenBy(d => d.Alias)
                : devices.OrderBy(d => d.Alias);
            return sorted.GroupBy(d => d.Group ?? string.Empty)
                .Select(g => new Grouping<string, T>(g.Key, g))
                .ToList();
        }
    }
}
