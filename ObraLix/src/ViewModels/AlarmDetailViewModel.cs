/*
 * Loads one alarm or event for the detail page and, on command, opens the detail page of its
 * device. An Event passed as a parameter is used first; otherwise the first string parameter is
 * fetched as the alarm id. The device command looks the device up by id and leaves the choice
 * between the Cashlogy and Talronix view models to
 * CommonMonitorDetaiViewModel.DetailViewModelType. IsBusy is shared by loading and the command, so
 * neither starts while the other runs.
 */
using ObraLix.DataServices.Base;
using ObraLix.DataServices.Interfaces;
using ObraLix.Models.Alarms;
using ObraLix.Models.Devices;
using ObraLix.Strings;
using ObraLix.ViewModels.Base;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace ObraLix.ViewModels
{
    /// <summary>
    /// One alarm or event, given as parameter or by its id, and the way to its device.
    /// </summary>
    public class AlarmDetailViewModel : ViewModelBase
    {
        private readonly IDevicesService _devicesService;

        public AlarmDetailViewModel(IDevicesService devicesService)
        {
            _devicesService = devicesService;
            GoToDeviceDetailCommand = new Command(async () => await GoToDeviceDetailAsync());
        }

        public ICommand GoToDeviceDetailCommand { get; }

        private Event _alarm;
        public Event Alarm
        {
            get => _alarm;
            // ShowDetailDevice depends on Alarm, so its change is raised only when Alarm really
            // changes.
            set { if (SetAndRaisePropertyChanged(ref _alarm, value)) RaisePropertyChanged(nameof(ShowDetailDevice)); }
        }

        public bool ShowDetailDevice => !string.IsNullOrEmpty(Alarm?.DeviceId);

        public override async Task InitializeAsync(params object[] parameters)
        {
            IsBusy = true;
            ConnectedControlStatus = ConnectedControlStatus.Loading;
            try
            {
                var alarmId = parameters?.OfType<string>().FirstOrDefault();
                // A passed Event wins over an id. With neither, Alarm becomes null and the page
                // shows the no-data state.
                Alarm = parameters?.OfType<Event>().FirstOrDefault() ?? (alarmId == null ? null : await _devicesService.GetAlarmsDetails(alarmId));
                ConnectedControlStatus = Alarm == null ? ConnectedControlStatus.NoData : ConnectedControlStatus.Normal;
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
                IsBusy = false;
            }
        }

        private async Task GoToDeviceDetailAsync()
        {
            // A tap without a device id, or while a lookup still runs, is ignored.
            if (!ShowDetailDevice || IsBusy)
                return;
            IsBusy = true;
            try
            {
                // If the service returns null, a device built from the alarm's own id, alias and
                // model is used, so the detail page still opens.
                var device = await _devicesService.GetDeviceInfo(Alarm.DeviceId)
                    ?? new DeviceInfo { DeviceId = Alarm.DeviceId, Alias = Alarm.DeviceAlias, DeviceModel = Alarm.DeviceModel };
                await NavigationService.NavigateToAsync(CommonMonitorDetaiViewModel.DetailViewModelType(device), device);
            }
            catch (Exception)
            {
                await DialogService.ShowAlertAsync(AppResources.ErrorGettingData, AppResources.DeviceDetail, AppResources.Ok);
            }
            finally
            {
                IsBusy = false;
            }
        }
    }
}
