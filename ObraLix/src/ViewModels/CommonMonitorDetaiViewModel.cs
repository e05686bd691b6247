/*
 * Shared view model of the device detail pages; DetailViewModelType picks between its Cashlogy and
 * Talronix subclasses. InitializeAsync resolves the device, fetching it by id and falling back to
 * the passed object, then builds the general-information tiles. It then loads events, counters,
 * the alarms chart and the sales in sequence, each load setting bound properties. The period
 * selectors and the follow toggle go through RunForDeviceAsync, which does nothing until a device
 * is loaded and turns failures into the error state. Money texts use the current merchant's
 * currency, read from the authentication service on each use. The period, sales and banner helpers
 * are static and internal.
 */
using ObraLix.DataServices.Base;
using ObraLix.DataServices.Interfaces;
using ObraLix.Helpers;
using ObraLix.Models;
using ObraLix.Models.Alarms;
using ObraLix.Models.Counters;
using ObraLix.Models.Devices;
using ObraLix.Models.Merchants;
using ObraLix.Models.Transactions;
using ObraLix.Strings;
using ObraLix.ViewModels.Base;
using ObraLix.ViewModels.CustomDevices;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace ObraLix.ViewModels
{
    /// <summary>
    /// Everything the device detail pages show: general information, alarms and events, sales and
    /// counters of the device given as parameter (a DeviceBase, or its id).
    /// </summary>
    public abstract class CommonMonitorDetaiViewModel : ViewModelBase
    {
        private readonly IAuthenticationService _authenticationService;
        private readonly IDevicesService _devicesService;

        protected CommonMonitorDetaiViewModel(IAuthenticationService authenticationService, IDevicesService devicesService)
        {
            _authenticationService = authenticationService;
            _devicesService = devicesService;
            // The map receives DeviceInfo as it is at the tap, which is null before loading
            // finishes.
            MapCommand = new Command(async () => await NavigationService.NavigateToAsync<MapViewModel>(DeviceInfo));
            // Like the period commands, the toggle does nothing until a device is loaded.
            OnIsFollowingCommand = new Command(async () => await RunForDeviceAsync(ToggleFollowingAsync));
            // The selector's command parameter is passed on as the chosen period; a value that is
            // not a Period falls back to the current selection.
            OnSelectPeriodAlarmsCommand = new Command<object>(async p => await RunForDeviceAsync(() => LoadAlarmsChartAsync(p)));
            OnSelectPeriodSalesCommand = new Command<object>(async p => await RunForDeviceAsync(() => LoadSalesAsync(p)));
        }

        public ICommand MapCommand { get; }
        public ICommand OnIsFollowingCommand { get; }
        public ICommand OnSelectPeriodAlarmsCommand { get; }
        public ICommand OnSelectPeriodSalesCommand { get; }
        /// <summary>
        /// The Cashlogy page's single period selector drives the sales.
        /// </summary>
        public ICommand OnSelectPeriodCommand => OnSelectPeriodSalesCommand;

        private DeviceInfo _deviceInfo;
        public DeviceInfo DeviceInfo { get => _deviceInfo; set => SetAndRaisePropertyChanged(ref _deviceInfo, value); }

        private ObservableCollection<Banner> _generalInformationItems;
        public ObservableCollection<Banner> GeneralInformationItems { get => _generalInformationItems; set => SetAndRaisePropertyChanged(ref _generalInformationItems, value); }

        private bool _isFollowingDevice;
        public bool IsFollowingDevice { get => _isFollowingDevice; set => SetAndRaisePropertyChanged(ref _isFollowingDevice, value); }

        private List<Alarm> _activeAlarms;
        public List<Alarm> ActiveAlarms { get => _activeAlarms; set => SetAndRaisePropertyChanged(ref _activeAlarms, value); }

        private List<Event> _lastEvents;
        public List<Event> LastEvents { get => _lastEvents; set => SetAndRaisePropertyChanged(ref _lastEvents, value); }

        public List<Period> PeriodsAlarms { get; } = Period.CreateNewPeriods();

        private Period _periodAlarmsSelected;
        public Period PeriodAlarmsSelected { get => _periodAlarmsSelected; set => SetAndRaisePropertyChanged(ref _periodAlarmsSelected, value); }

        private bool _isAlarmsLoading;
        public bool IsAlarmsLoading { get => _isAlarmsLoading; set => SetAndRaisePropertyChanged(ref _isAlarmsLoading, value); }

        private List<AlarmPerDateTime> _alarmsPerDate;
        public List<AlarmPerDateTime> AlarmsPerDate { get => _alarmsPerDate; set => SetAndRaisePropertyChanged(ref _alarmsPerDate, value); }

        public List<Period> PeriodsSales { get; } = Period.CreateNewPeriods();

        private Period _periodSalesSelected;
        public Period PeriodSalesSelected { get => _periodSalesSelected; set => SetAndRaisePropertyChanged(ref _periodSalesSelected, value); }

        private bool _isSalesLoading;
        public bool IsSalesLoading { get => _isSalesLoading; set => SetAndRaisePropertyChanged(ref _isSalesLoading, value); }

        private ObservableCollection<Banner> _bannersSales;
        public ObservableCollection<Banner> BannersSales
        {
            get => _bannersSales;
            // Banners is only an alias, so its change is raised together with BannersSales.
            set { if (SetAndRaisePropertyChanged(ref _bannersSales, value)) RaisePropertyChanged(nameof(Banners)); }
        }
        /// <summary>
        /// The Cashlogy page's name for BannersSales.
        /// </summary>
        public ObservableCollection<Banner> Banners => BannersSales;

        private List<TransactionsPerDateTime> _salesPerDateTime;
        public List<TransactionsPerDateTime> SalesPerDateTime
        {
            get => _salesPerDateTime;
            // SalesPerDay is only an alias, so its change is raised together with
            // SalesPerDateTime.
            set { if (SetAndRaisePropertyChanged(ref _salesPerDateTime, value)) RaisePropertyChanged(nameof(SalesPerDay)); }
        }
        /// <summary>
        /// The Cashlogy page's name for SalesPerDateTime.
        /// </summary>
        public List<TransactionsPerDateTime> SalesPerDay => SalesPerDateTime;

        private ObservableCollection<Banner> _bannersCounters;
        public ObservableCollection<Banner> BannersCounters { get => _bannersCounters; set => SetAndRaisePropertyChanged(ref _bannersCounters, value); }

        private DateTime _readDateTimeCounters;
        public DateTime ReadDateTimeCounters { get => _readDateTimeCounters; set => SetAndRaisePropertyChanged(ref _readDateTimeCounters, value); }

        private List<Tube> _countersStatus;
        public List<Tube> CountersStatus { get => _countersStatus; set => SetAndRaisePropertyChanged(ref _countersStatus, value); }

        /// <summary>
        /// Read on every use, so formatting follows a merchant change made while the page is open.
        /// </summary>
        private Merchant Merchant => _authenticationService.CurrentMerchant;

        public override async Task InitializeAsync(params object[] parameters)
        {
            // A DeviceBase parameter supplies the id; without one, the first string parameter is
            // taken as the id.
            var device = parameters?.OfType<DeviceBase>().FirstOrDefault();
            var deviceId = device?.DeviceId ?? parameters?.OfType<string>().FirstOrDefault();
            ConnectedControlStatus = ConnectedControlStatus.Loading;
            try
            {
                // The service's answer wins. If it is null, a passed DeviceInfo is used as is, and
                // any other DeviceBase is copied by ToDeviceInfo. For example, a DeviceStatus with
                // no service answer becomes a DeviceInfo with its id, serial, model, criticity,
                // online flag, alias, group and audit time, but no manufacturer.
                DeviceInfo = (deviceId == null ? null : await _devicesService.GetDeviceInfo(deviceId)) ?? device as DeviceInfo ?? ToDeviceInfo(device);
                if (DeviceInfo == null)
                {
                    ConnectedControlStatus = ConnectedControlStatus.NoData;
                    return;
                }
                GeneralInformationItems = new ObservableCollection<Banner>
                {
                    new Banner { Title = AppResources.Serial, LeftText = DeviceInfo.DeviceSerial },
                    new Banner { Title = AppResources.Model, LeftText = DeviceInfo.DeviceModel },
                    new Banner { Title = AppResources.Manufacturer, LeftText = DeviceInfo.Manufacturer },
                    new Banner { Title = AppResources.Connection, LeftText = DeviceInfo.IsOnline ? AppResources.Online : AppResources.Offline },
                    new Banner { Title = AppResources.LastConnection, LeftText = DeviceInfo.LastAuditTimestamp.ToString("g") }
                };
                // Set before the sections load so the general information shows while they run.
                ConnectedControlStatus = ConnectedControlStatus.Normal;

                // One after the other: each load updates the page's views, which one thread at a
                // time may change.
                await LoadEventsAsync();
                // The loads share one try block, so an exception in any of them skips those after
                // it. A failing counters request, for instance, leaves both charts unloaded and
                // the page in the error or no-internet state.
                await LoadCountersAsync();
                // Null selects the current period, which on the first load is the first of the
                // list.
                await LoadAlarmsChartAsync(null);
                await LoadSalesAsync(null);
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

        private async Task LoadEventsAsync()
        {
            // Null answers from the service become empty lists, so the bound views never receive
            // null.
            IsFollowingDevice = await _authenticationService.GetCurrentMerchantIsFollowingDevice(DeviceInfo.DeviceId);
            ActiveAlarms = (await _devicesService.GetActiveAlarms(DeviceInfo.DeviceId))?.ToList() ?? new List<Alarm>();
            LastEvents = (await _devicesService.GetLastEvents(DeviceInfo.DeviceId))?.ToList() ?? new List<Event>();
        }

        private async Task LoadCountersAsync()
        {
            // A null answer becomes a default Counters, so the tiles show its default values.
            var counters = await _devicesService.GetCurrentCountersStatus(DeviceInfo.DeviceId) ?? new Counters();
            var color = ResourceColor("AccentColor");
            BannersCounters = new ObservableCollection<Banner>
            {
                new Banner { Title = AppResources.Bills, RightText = counters.BillValue.ToMerchantCurrencyString(Merchant), LeftText = counters.BillCount.ToString(), Color = color },
                new Banner { Title = AppResources.CoinBox, RightText = counters.CoinBoxValue.ToMerchantCurrencyString(Merchant), Color = color },
                new Banner { Title = AppResources.Tubes, RightText = counters.AllTubesValue.ToMerchantCurrencyString(Merchant), Color = color }
            };
            ReadDateTimeCounters = counters.Date;
            // Tubes can still be null inside a returned Counters; the views then get an empty
            // list.
            CountersStatus = counters.Tubes ?? new List<Tube>();
        }

        private async Task LoadAlarmsChartAsync(object parameter)
        {
            // The flag is reset in finally so a failed request does not leave the chart loading;
            // the exception still reaches the caller.
            IsAlarmsLoading = true;
            try
            {
                // The period is marked and stored before the request, so the selector shows the
                // choice even when the request fails.
                var period = PeriodAlarmsSelected = SelectPeriod(PeriodsAlarms, parameter, PeriodAlarmsSelected);
                // Hour-grouped periods read per-hour counts; every other group reads per-date
                // counts.
                var alarms = period.PeriodGroup == PeriodGroup.Hour
                    ? await _devicesService.GetAlarmsPerHour(DeviceInfo.DeviceId, period)
                    : await _devicesService.GetAlarmsPerDate(DeviceInfo.DeviceId, period);
                AlarmsPerDate = alarms?.ToList() ?? new List<AlarmPerDateTime>();
            }
            finally
            {
                IsAlarmsLoading = false;
            }
        }

        private async Task LoadSalesAsync(object parameter)
        {
            IsSalesLoading = true;
            try
            {
                var period = PeriodSalesSelected = SelectPeriod(PeriodsSales, parameter, PeriodSalesSelected);
                var sales = await GetSalesAsync(_devicesService, period, DeviceInfo.DeviceId, Merchant);
                // The totals and the chart use the same list, whose converted values GetSalesAsync
                // has already filled.
                BannersSales = SalesBanners(sales, Merchant);
                SalesPerDateTime = sales;
            }
            finally
            {
                IsSalesLoading = false;
            }
        }

        /// <summary>
        /// Runs a command on the loaded device; a failure shows the error state.
        /// </summary>
        private async Task RunForDeviceAsync(Func<Task> load)
        {
            try
            {
                // Before InitializeAsync has found a device, the command is a no-op.
                if (DeviceInfo != null)
                    await load();
            }
            catch (Exception)
            {
                // Any failure here, including no internet, switches the whole page to the error
                // state.
                ConnectedControlStatus = ConnectedControlStatus.Error;
            }
        }

        private async Task ToggleFollowingAsync()
        {
            // The flag flips only when the service reports success; a false result leaves it
            // unchanged.
            if (await _authenticationService.SetCurrentMerchantIsFollowingDevice(DeviceInfo.DeviceId, !IsFollowingDevice))
                IsFollowingDevice = !IsFollowingDevice;
        }

        /// <summary>
        /// A null device stays null so that InitializeAsync reports no data.
        /// </summary>
        private static DeviceInfo ToDeviceInfo(DeviceBase d) => d == null ? null : new DeviceInfo
        {
            DeviceId = d.DeviceId, DeviceSerial = d.DeviceSerial, DeviceModel = d.DeviceModel, Criticity = d.Criticity,
            IsOnline = d.IsOnline, Alias = d.Alias, Group = d.Group, LastAuditTimestamp = d.LastAuditTimestamp
        };

        /// <summary>
        /// The detail page of a device: Cashlogy when its model, type or manufacturer names
        /// Cashlogy, Talronix otherwise.
        /// </summary>
        public static Type DetailViewModelType(DeviceBase device) =>
            new[] { device?.DeviceModel, (device as DeviceStatus)?.DeviceType, (device as DeviceInfo)?.Manufacturer }
                .Any(s => s?.IndexOf("cashlogy", StringComparison.OrdinalIgnoreCase) >= 0)
                ? typeof(CashlogyMonitorDetailViewModel)
                : typeof(TalronixMonitorDetailViewModel);

        /// <summary>
        /// The period given by a selector (or the current one, or the first) becomes the only
        /// selected one.
        /// </summary>
        internal static Period SelectPeriod(List<Period> periods, object parameter, Period current)
        {
            // A Period parameter wins, then the current one, then the first in the list, which
            // throws if the list is empty.
            var selected = parameter as Period ?? current ?? periods.First();
            // Every entry not equal to the selected one is unselected; a period that is not in the
            // list leaves none selected.
            periods.ForEach(p => p.IsSelected = p == selected);
            return selected;
        }

        /// <summary>
        /// Sales per hour or per day by the period's group, with the decimal values the charts
        /// draw.
        /// </summary>
        internal static async Task<List<TransactionsPerDateTime>> GetSalesAsync(IDevicesService devicesService, Period period, string deviceId, Merchant merchant)
        {
            // A null answer becomes an empty list, so the sums in SalesBanners come out as zero.
            var sales = (period.PeriodGroup == PeriodGroup.Hour
                ? await devicesService.GetSalesPerHour(period, deviceId)
                : await devicesService.GetSalesPerDate(period, deviceId))?.ToList() ?? new List<TransactionsPerDateTime>();
            foreach (var sale in sales)
            {
                // The raw values stay as they are; the converted copies go into the WithDecimals
                // properties that the charts read.
                sale.SalesCashValueWithDecimals = sale.SalesCashValue.ToMerchantCurrency(merchant);
                sale.SalesCashlessValueWithDecimals = sale.SalesCashlessValue.ToMerchantCurrency(merchant);
                sale.RechargesValueWithDecimals = sale.RechargesValue.ToMerchantCurrency(merchant);
            }
            return sales;
        }

        /// <summary>
        /// Cash, cashless and recharges totals: the amount over the number of operations.
        /// </summary>
        internal static ObservableCollection<Banner> SalesBanners(List<TransactionsPerDateTime> sales, Merchant merchant) => new ObservableCollection<Banner>
        {
            new Banner { Title = AppResources.SalesCash, RightText = sales.Sum(s => s.SalesCashValue).ToMerchantCurrencyString(merchant), LeftText = sales.Sum(s => s.SalesCashCount).ToString(), Color = ResourceColor("SalesCashColor") },
            new Banner { Title = AppResources.SalesCashless, RightText = sales.Sum(s => s.SalesCashlessValue).ToMerchantCurrencyString(merchant), LeftText = sales.Sum(s => s.SalesCashlessCount).ToString(), Color = ResourceColor("SalesCashlessColor") },
            new Banner { Title = AppResources.Recharges, RightText = sales.Sum(s => s.RechargesValue).ToMerchantCurrencyString(merchant), LeftText = sales.Sum(s => s.RechargesCount).ToString(), Color = ResourceColor("RechargesColor") }
        };

        /// <summary>
        /// Falls back to Color.Default when no application is running, the key is missing or the
        /// resource is not a Color.
        /// </summary>
        private static Color ResourceColor(string key) =>
            Application.Current != null && Application.Current.Resources.TryGetValue(key, out var color) && color is Color c ? c : Color.Default;
    }
}
