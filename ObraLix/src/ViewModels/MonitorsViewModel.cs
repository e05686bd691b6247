/*
 * Loads the merchant's devices from the devices service, keeps them in a private list, and
 * publishes a filtered and grouped copy of that list for the view. InitializeAsync, which
 * RefreshCommand also runs, replaces the list and then calls ApplySearch. Changing TextToSearch or
 * running SearchCommand runs ApplySearch again over the list already held, without calling the
 * service. ShowDetailCommand navigates to the view model type that
 * CommonMonitorDetaiViewModel.DetailViewModelType picks for the tapped device, and passes the
 * device as the parameter.
 */
using ObraLix.DataServices.Interfaces;
using ObraLix.Models;
using ObraLix.Models.Devices;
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
    /// All the merchant's devices grouped by their group tag, narrowed by the search text.
    /// </summary>
    public class MonitorsViewModel : ViewModelBase
    {
        private readonly IDevicesService _devicesService;
        /// <summary>
        /// Starts empty, so a search before the first load gives an empty DevicesStatus rather than
        /// failing on null.
        /// </summary>
        private List<DeviceBase> _devices = new List<DeviceBase>();

        public MonitorsViewModel(IDevicesService devicesService)
        {
            _devicesService = devicesService;
            SearchCommand = new Command(ApplySearch);
            RefreshCommand = new Command(async () => await InitializeAsync());
            ShowDetailCommand = new Command<DeviceBase>(async device =>
                await NavigationService.NavigateToAsync(CommonMonitorDetaiViewModel.DetailViewModelType(device), device));
        }

        public ICommand SearchCommand { get; }
        public ICommand RefreshCommand { get; }
        public ICommand ShowDetailCommand { get; }

        private List<Grouping<string, DeviceBase>> _devicesStatus;
        public List<Grouping<string, DeviceBase>> DevicesStatus { get => _devicesStatus; set => SetAndRaisePropertyChanged(ref _devicesStatus, value); }

        private string _textToSearch;
        /// <summary>
        /// Matched against alias, serial and model; clearing it shows every device again.
        /// </summary>
        public string TextToSearch
        {
            get => _textToSearch;
            set
            {
                if (SetAndRaisePropertyChanged(ref _textToSearch, value))
                    ApplySearch();
            }
        }

        public override async Task InitializeAsync(params object[] parameters)
        {
            // A refresh that arrives while a load is still running returns at once, so two loads
            // never overwrite _devices at the same time.
            if (IsBusy)
                return;
            IsBusy = true;
            try
            {
                // Both requests start before either is awaited, so they run together. A null
                // result from either one counts as no devices.
                var healthy = _devicesService.GetHealthyDeviceStatus();
                var notHealthy = _devicesService.GetNotHealthyDeviceStatus();
                // Unhealthy devices are placed ahead of healthy ones. ApplySearch sorts by alias
                // with a stable sort, so this order only decides which comes first when two
                // aliases are equal.
                _devices = ((await notHealthy) ?? Enumerable.Empty<DeviceBase>()).Concat((await healthy) ?? Enumerable.Empty<DeviceBase>()).ToList();
                ApplySearch();
            }
            catch (Exception)
            {
                // After a failure, _devices and DevicesStatus keep their previous values.
                await DialogService.ShowAlertAsync(AppResources.ErrorGettingData, AppResources.Monitors, AppResources.Ok);
            }
            finally
            {
                IsBusy = false;
            }
        }

        private void ApplySearch()
        {
            // Text made only of whitespace trims to empty and counts as no filter.
            var text = TextToSearch?.Trim();
            // A device is kept when any of alias, serial or model contains the text, ignoring
            // case, and null fields never match. For example, "ab" keeps serial "XAB1". Sorting by
            // alias before GroupBy keeps each group in alias order, because GroupBy preserves
            // source order. Devices with a null Group go under the key "", which sorts first.
            DevicesStatus = _devices
                .Where(d => string.IsNullOrEmpty(text) || new[] { d.Alias, d.DeviceSerial, d.DeviceModel }.Any(s => s?.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0))
                .OrderBy(d => d.Alias)
                .GroupBy(d => d.Group ?? string.Empty)
                .OrderBy(g => g.Key)
                .Select(g => new Grouping<string, DeviceBase>(g.Key, g))
                .ToList();
        }
    }
}
